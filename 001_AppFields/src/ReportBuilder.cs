/*
 * Builds report pages as lists of positioned blocks. Initialize loads a template and keeps
 * selected band and label blocks as prototypes. Paginate, RenderSections, RenderRows and
 * RenderRowsWithSummary then append copies of those blocks to currentPage, shifting each copy to
 * the vertical cursor currentY. StartNewPageIfNeeded opens a fresh page in mlist whenever the
 * cursor reaches 1500. RenderRows adds to currentPage without creating one, so one of the other
 * render methods must run first. Pages returns every page and, on its first read, appends the
 * items of one more template file to the last page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.IO;

namespace App.Fields
{
	public partial class ReportBuilder
	{
		#region Declarations
		/// <summary>
		/// Page that receives new blocks; null until a render method creates one, then replaced
		/// each time StartNewPageIfNeeded opens a page.
		/// </summary>
		private IBlockList currentPage;

		/// <summary>
		/// Every page created so far, in creation order; returned by Pages.
		/// </summary>
		private ArrayList mlist;

		/// <summary>
		/// Host passed to every IY load and queried through WA and XP for field values and data
		/// tables.
		/// </summary>
		private FormHost formHost;

		/// <summary>
		/// Vertical cursor for the next row; -1 means nothing has been placed yet, so the first
		/// band placed keeps its template position.
		/// </summary>
		private int currentY;

		/// <summary>
		/// Set once Pages has appended the extra template items, so they are added only once.
		/// </summary>
		private bool additionalFormsAdded;

		/// <summary>
		/// Template loaded in Initialize; its bands and labels are sorted into the prototype fields
		/// below.
		/// </summary>
		private IBlockList templateList;

		/// <summary>
		/// Band prototypes, matched in Initialize by comparing GK with StringTable texts; a field
		/// stays null if the template has no matching band.
		/// </summary>
		private BandBlock bandTemplate0;
		private BandBlock bandTemplate1;
		private BandBlock bandTemplate2;
		private BandBlock bandTemplate3;
		private BandBlock bandTemplate4;
		private BandBlock bandTemplate5;
		private BandBlock bandTemplate6;
		/// <summary>
		/// Primary labels come from template labels whose IV is Single, secondary ones from all
		/// other labels; header or title is chosen by the label text HJ.
		/// </summary>
		private LabelBlock primaryHeaderLabel;
		private LabelBlock primaryTitleLabel;
		private LabelBlock secondaryHeaderLabel;
		private LabelBlock secondaryTitleLabel;
		private BandBlock bandTemplate7;
		private BandBlock bandTemplate8;
		private BandBlock bandTemplate9;
		private BandBlock bandTemplate10;
		private BandBlock bandTemplate11;
		private BandBlock bandTemplate12;
		private BandBlock bandTemplate13;
		private BandBlock bandTemplate14;
		//collection of all shapes which wiil be added to other page in our document
		private IBlockList pageHeaderBlocks;
		#endregion

		#region Constructors
		/// <summary>
		/// isFillable chooses which template file Initialize loads and whether low-placed labels
		/// are also collected into pageHeaderBlocks.
		/// </summary>
		public ReportBuilder(FormHost host, bool isFillable)
		{
			Initialize(host, isFillable);
		}

		/// <summary>
		/// Same as passing false for isFillable.
		/// </summary>
		public ReportBuilder(FormHost host)
		{
			Initialize(host, false);
		}
		#endregion

		#region GeneralDataSet property - set of definitoions for generation
		/// <summary>
		/// Prefix of the embedded resource name read by GeneralDataSet.
		/// </summary>
		protected static string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;

		// General config for creating new PDF
		private static DataSet generalDataSet = null;

		/// <summary>
		/// Lazily read from an embedded XML resource on first access and then cached in a static
		/// field, so all instances share one DataSet.
		/// </summary>
		private static DataSet GeneralDataSet
		{
			get
			{
				if (generalDataSet != null)
				{
					return generalDataSet;
				}

				Assembly assembly = Assembly.GetExecutingAssembly();
				Stream resName = assembly.GetManifestResourceStream(
					$"{assemblyName}.MWfddPWcgsC9LWIpgwn4.dqsUNrQiVLnYf7CMaB43");
				generalDataSet = new DataSet();
				generalDataSet.ReadXml(resName);

				return generalDataSet;
			}
		}

		/// <summary>
		/// Returns a copy of the named table from GeneralDataSet, or null when the set has no table
		/// of that name.
		/// </summary>
		private static DataTable LoadTable(string tableName)
		{
			try
			{
				DataTable resultReport = null;
				DataSet tmpDataSet = GeneralDataSet;

				DataTable tmpTable = tmpDataSet.Tables[tableName];
				if (tmpTable != null)
				{
					// Copying keeps the cached DataSet untouched, so the rows blanked below change
					// only this call's result.
					resultReport = tmpDataSet.Tables[tableName].Copy();
				}
				if (resultReport == null)
				{
					return null;
				}

				// Where a flag field of the return is 1, the lines below print as labels without a value.
				if (tableName.Equals("Schedule 1"))
				{
					if (AppSettings.IY.WA(@"221/105", @"A2") == 1.0)
					{
						// Select matches rows where both columns hold the given values, and both
						// columns are blanked in every match.
						DataRow[] rows = resultReport.Select(@"Parameter = 'x' and TATax = 'b11_tiv'");
						foreach (System.Data.DataRow tmpLinkrow in rows)
						{
							tmpLinkrow[@"TATax"] = @"";
							tmpLinkrow[@"Parameter"] = @"";
						}
					}
				}
				else if (tableName.Equals(@"Schedule G"))
				{
					if (AppSettings.IY.WA(@"Schedule G (8873)", @"BA13") == 1.0)
					{
						DataRow[] rows = resultReport.Select(@"Parameter = 'x' and TATax = 'f1040s9_25h_0'");
						foreach (System.Data.DataRow tmpLinkrow in rows)
						{
							tmpLinkrow[@"TATax"] = @"";
							tmpLinkrow[@"Parameter"] = @"";
						}
					}
				}
				else if (tableName.Equals(@"Schedule K-1"))
				{
					// The four flags are tested independently, so any combination of the four rows
					// can be blanked in one call.
					if (AppSettings.IY.WA(@"Schedule K-1", @"L102") == 1.0)
					{
						DataRow[] rows = resultReport.Select(@"Parameter = 'x' and TATax = 'f1041sK1_12a_0'");
						foreach (System.Data.DataRow tmpLinkrow in rows)
						{
							tmpLinkrow[@"TATax"] = @"";
							tmpLinkrow[@"Parameter"] = @"";
						}
					}

					if (AppSettings.IY.WA(@"Schedule K-1", @"U102") == 1.0)
					{
						DataRow[] rows = resultReport.Select(@"Parameter = 'x' and TATax = 'f1041sK1_13a_0'");
						foreach (System.Data.DataRow tmpLinkrow in rows)
						{
							tmpLinkrow[@"TATax"] = @"";
							tmpLinkrow[@"Parameter"] = @"";
						}
					}

					if (AppSettings.IY.WA(@"Schedule K-1", @"X102") == 1.0)
					{
						DataRow[] rows = resultReport.Select(@"Parameter = 'x' and TATax = 'f1041sK1_13b_0'");
						foreach (System.Data.DataRow tmpLinkrow in rows)
						{
							tmpLinkrow[@"TATax"] = @"";
							tmpLinkrow[@"Parameter"] = @"";
						}
					}

					if (AppSettings.IY.WA(@"Schedule K-1", @"AA102") == 1.0)
					{
						DataRow[] rows = resultReport.Select(@"Parameter = 'x' and TATax = 'f1041sK1_13c2_0'");
						foreach (System.Data.DataRow tmpLinkrow in rows)
						{
							tmpLinkrow[@"TATax"] = @"";
							tmpLinkrow[@"Parameter"] = @"";
						}
					}
				}

				return resultReport;
			}
			catch (Exception)
			{
				throw;
			}
		}
		#endregion

		#region Methods of creating new pdf files

		/// <summary>
		/// Resets the cursor and page, loads one of two template files, and sorts the template's
		/// items into the prototype fields and pageHeaderBlocks.
		/// </summary>
		private void Initialize(FormHost host, bool isFillable)
		{
			formHost = host;
			currentPage = null;
			currentY = -1;
			mlist = new ArrayList();
			// flag about adding asdictional forms
			additionalFormsAdded = false;

			templateList = new BlockList();
			if (isFillable)
			{
				templateList.IY(
					$"{ApplicationStorage.InstallDir}\\FormsManager\\jWyRh14a2EGealKhBIDS.dat",
					formHost, 0);
				pageHeaderBlocks = new BlockList();
			}
			else
			{
				templateList.IY(
					$"{ApplicationStorage.InstallDir}\\FormsManager\\ghykn5oW9j0RNGIlHtpl.dat",
					formHost, 0);
				pageHeaderBlocks = new BlockList();
			}

			// Assignments overwrite, so if two bands share a GK value, the later one in the
			// template is kept.
			foreach (ReportItem item in templateList)
			{
				if (item is BandBlock band)
				{
					string formName = band.GK;
					if (formName == StringTable.M(771))
					{
						bandTemplate0 = band;
					}
					else if (formName == StringTable.M(782))
					{
						bandTemplate1 = band;
					}
					else if (formName == StringTable.M(791))
					{
						bandTemplate2 = band;
					}
					else if (formName == StringTable.M(808))
					{
						bandTemplate3 = band;
					}
					else if (formName == StringTable.M(823))
					{
						bandTemplate4 = band;
					}
					else if (formName == StringTable.M(832))
					{
						bandTemplate5 = band;
					}
					else if (formName == StringTable.M(849))
					{
						bandTemplate6 = band;
					}
					else if (formName == StringTable.M(864))
					{
						bandTemplate7 = band;
					}
					else if (formName == StringTable.M(875))
					{
						bandTemplate8 = band;
					}
					else if (formName == StringTable.M(890))
					{
						bandTemplate9 = band;
					}
					else if (formName == StringTable.M(905))
					{
						bandTemplate10 = band;
					}
					else if (formName == StringTable.M(922))
					{
						bandTemplate11 = band;
					}
					else if (formName == StringTable.M(941))
					{
						bandTemplate12 = band;
					}
					else if (formName == StringTable.M(960))
					{
						bandTemplate13 = band;
					}
					else if (formName == StringTable.M(977))
					{
						bandTemplate14 = band;
					}
				}
				else if (item is LabelBlock tmpR)
				{
					// Example: in fillable mode, a Single label whose text matches neither the
					// header nor the title text and whose BJ is 100 joins pageHeaderBlocks; with
					// BJ 124 or more it is ignored.
					if (tmpR.IV == FilingStatus.Single)
					{
						if (tmpR.HJ.Equals(StringTable.M(986)))
						{
							primaryHeaderLabel = tmpR;
						}
						else if (tmpR.HJ.Equals(StringTable.M(999)))
						{
							primaryTitleLabel = tmpR;
						}
						else if (isFillable && tmpR.BJ < 124f)
						{
							pageHeaderBlocks.Add(tmpR);
						}
					}
					else if (tmpR.HJ.Equals(StringTable.M(986)))
					{
						secondaryHeaderLabel = tmpR;
					}
					else if (tmpR.HJ.Equals(StringTable.M(999)))
					{
						secondaryTitleLabel = tmpR;
					}
					else if (isFillable && tmpR.BJ < 124f)
					{
						pageHeaderBlocks.Add(tmpR);
					}
				}
				else if (item.TX(new Bounds(0, 0), new Bounds(1300, 130)))
				{
					pageHeaderBlocks.Add(item);
				}
			}
		}
		/// <summary>
		/// Checks whether a schedule is printed even when its value is zero.
		/// </summary>
		/// <param name="tableName"> TaxTable.TableName</param>
		/// <returns></returns>
		private bool IsJurisdictionSchedule(string tableName)
		{
			// Exact, case-sensitive comparison against these three names only.
			string[] jurisdSchedules = {@"Form 1120S-L Continuation"
				, "Form 1120S-L Balance Sheet",
				"Form 1120S-L Reconciliation" };
			foreach (string st in jurisdSchedules)
			{
				if (st.Equals(tableName))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Loads the block list in fileName and reorders its bands from top to bottom by position
		/// M. It then places them at the cursor, skipping bands whose host value is zero.
		/// </summary>
		public void Paginate(string fileName)
		{
			//create parser
			IBlockList tmpParser = new BlockList();
			// get content, path MUST BE STANDARD
			tmpParser.IY(fileName, formHost, 0);
			//we WILL PREPARE CONTENT ON THE NEXT PAGE
			IBlockList tmpContentForNewSchedul = new BlockList(tmpParser.BE,
				tmpParser.TE, tmpParser.EY);
			//find first B shape with predefined size and params
			Bounds tmpLocation;
			Bounds tmpSize;
			// Gap reserved before the first shape: 25 normally, 75 when the cursor is already near
			// the page end. Example: currentY 1450 gives 1475 ≥ 1425, so 75; 1525 ≥ 1500 opens a
			// new page at 50.
			int monitorDestLocationY = 25;
			if (currentY + monitorDestLocationY >= 1425) //if page will be new than more space is needed
			{
				monitorDestLocationY = 75;
			}

			// Skipped when nothing has been placed yet, so a first schedule keeps its template
			// positions.
			if (currentY != -1)
			{
				//check it we will have enough space to put first shape on current page or it's better to start new one
				if (!StartNewPageIfNeeded(currentY + monitorDestLocationY))
				{
					currentY += 25;
				}
			}

			// Each pass picks the remaining band with the smallest M, starting the comparison from
			// 10000. Ties keep the first band found. The loop ends once no band is left in
			// tmpParser.
			bool searchInProgress = true;
			while (searchInProgress == true)
			{
				searchInProgress = false;
				int closestLocation = 10000;
				tmpLocation = new Bounds();
				tmpSize = new Bounds();
				BandBlock currShape = null;

				foreach (ReportItem item in tmpParser)
				{
					if (item is BandBlock)
					{
						BandBlock tB = item as BandBlock;
						searchInProgress = true;
						tB.EK(ref tmpLocation, ref tmpSize);
						if (closestLocation > tmpLocation.M)
						{
							closestLocation = tmpLocation.M;
							currShape = tB;
						}
					}
				}

				if (!searchInProgress)
				{
					break;
				}

				// The copy's children are added before the copy itself, and the originals are
				// removed so the next pass cannot pick them again.
				BandBlock bandCopy = currShape.BX() as BandBlock;
				foreach (ReportItem item in bandCopy.PI)
				{
					tmpContentForNewSchedul.Add(item);
				}

				tmpContentForNewSchedul.Add(bandCopy);
				foreach (ReportItem item in currShape.PI)
				{
					tmpParser.Remove(item);
				}

				tmpParser.Remove(currShape);
			}

			// check if there are existing space for current shape using specified params
			if (currentPage == null)
			{
				// A new page takes its BE, TE and EY from the loaded file.
				currentPage = new BlockList(tmpParser.BE,
					tmpParser.TE, tmpParser.EY);
				mlist.Add(currentPage);
			}

			// prepare collections to add to tmpContentForNewSchedul new page
			// currentY - current Y value of our last added shape
			tmpLocation = new Bounds();
			tmpSize = new Bounds();
			// Only bands are handled here; their children reach the page through each band's PI,
			// not as loose items.
			foreach (ReportItem item in tmpContentForNewSchedul)
			{
				if (item is BandBlock)
				{
					BandBlock tB = item as BandBlock;
					// chane Y value for every object to
					if (string.IsNullOrEmpty(tB.GK) || String.IsNullOrEmpty(tB.AI))
					{
						foreach (ReportItem kVar in tB.PI)
						{
							currentPage.Add(kVar);
						}

						currentPage.Add(tB);
						tB.EK(ref tmpLocation, ref tmpSize);
						currentY = tmpLocation.M + 25;
					}
					else
					{
						// A band whose value is within 0.001 of zero is dropped unless its schedule
						// name is one of the schedules that must always print.
						if (IsZero(formHost.WA(tB.GK, tB.AI)) &&
						    !IsJurisdictionSchedule(
							    tB.GK))
						{
							continue;
						}

						tB.EK(ref tmpLocation, ref tmpSize);
						// The first placed band fixes the cursor at its own M, so its shift below
						// is zero.
						if (currentY == -1)
						{
							currentY = tmpLocation.M;
						}

						BandBlock bandCopy = tB.BX() as BandBlock;
						foreach (ReportItem tmpR in bandCopy.PI)
						{
							// The shift is always the non-negative gap between template M and
							// cursor. Example: M 300 and cursor 120 call HX(180); M 300 and cursor
							// 500 call OX(200).
							if (tmpLocation.M > this.currentY)
							{
								tmpR.HX(tmpLocation.M - this.currentY);
							}
							else
							{
								tmpR.OX(this.currentY - tmpLocation.M);
							}

							currentPage.Add(tmpR);
							// Each moved child that is a ChildItem is marked with DN set to true.
							if (tmpR is ChildItem)
							{
								(tmpR as ChildItem).DN = true;
							}
						}

						// Every placed band advances the cursor by 25, and a new page is opened
						// once that reaches 1500.
						currentY = currentY + 25;
						currentPage.Add(bandCopy);
						StartNewPageIfNeeded(currentY);
					}
				}
			}
		}

		/// <summary>
		/// Returns true after opening a page, so callers skip their own 25-step advance. Example:
		/// cursor 1490 checked at 1515 opens a page with the same BE, TE and EY and resets currentY
		/// to 50.
		/// </summary>
		private bool StartNewPageIfNeeded(int nCurrShapeY)
		{
			if (nCurrShapeY >= 1500) // our avaliable page size
			{
				currentPage = new BlockList(currentPage.BE,
					currentPage.TE, currentPage.EY);
				mlist.Add(currentPage);
				currentY = 50;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Takes its column layout from the Schedule G table and returns it renamed with no rows.
		/// </summary>
		public System.Data.DataTable CreateEmptyTable(string Name)
		{
			System.Data.DataTable tmpTable = LoadTable(@"Schedule G");
			System.Data.DataTable TableNew = tmpTable.Clone();
			TableNew.TableName = Name;
			TableNew.Rows.Clear();
			return TableNew;
		}

		public void AddLabelRow(System.Data.DataTable table, string Name, string Type, string PDFax, string Column)
		{
			System.Data.DataRow row = table.NewRow();
			row["Line"] = Name;
			row["TATax"] = Type;
			row["Parameter"] = PDFax;
			// All three columns first get the same default text; at most one is then overwritten,
			// and an unmatched Column leaves all three at the default.
			row[StringTable.M(1068)] = row[StringTable.M(1083)] = row[StringTable.M(1094)] = StringTable.M(1105);
			if (Column == StringTable.M(1116))
			{
				row[StringTable.M(1068)] = StringTable.M(1129);
			}
			else if (Column == StringTable.M(1123))
			{
				row[StringTable.M(1083)] = StringTable.M(1129);
			}
			else if (Column == StringTable.M(1126))
			{
				row[StringTable.M(1094)] = StringTable.M(1129);
			}

			table.Rows.Add(row);
		}

		public void AddTableRows(string tableName, string taxField, string width)
		{
			// LoadTable returns null when tableName is not in GeneralDataSet, and that null is
			// passed on as it is.
			this.AddScheduleRows(LoadTable(tableName), taxField, width);
		}

		/// <summary>
		/// Only for Schedule K-1, and only on an exact match with a listed name, is "_0" appended.
		/// Example: "b2S_a" becomes "b2S_a_0", while any other name comes back unchanged.
		/// </summary>
		private string GetSplitFieldName(string nameform, string paramForPDfName)
		{
			if (!nameform.Equals(@"Schedule K-1"))
			{
				return paramForPDfName;
			}

			var PDfname2split2 = new String[] {
				@"b1S_b",
				@"b1S_c",
				@"b2S_a",
				@"b2S_b",
				@"b3S_a",
				@"b4S_a",
				@"b5S_a",
				@"b7S_a",
				@"b7S_c",
				StringTable.M(1300),
				StringTable.M(1315),
				StringTable.M(1330),
				StringTable.M(1345),
				StringTable.M(1360)
			};

			foreach (var wordI in PDfname2split2)
			{
				if (wordI.Equals(paramForPDfName))
				{
					return paramForPDfName + @"_0";
				}
			}

			return paramForPDfName;
		}

		/// <summary>
		/// Counts rows whose value column is non-null and outside ±0.001; returns 0 when the host
		/// has no such table. The cast expects the column to hold doubles.
		/// </summary>
		private int CountFilledRows(string tableName)
		{
			int count = 0;
			DataTable table = formHost.XP(tableName);
			if (table == null)
			{
				return count;
			}

			foreach (DataRow row in table.Rows)
			{
				if (!row.IsNull(StringTable.M(1512)))
				{
					if (!IsZero((double)row[StringTable.M(1512)]))
					{
						count++;
					}
				}
			}

			return count;
		}

		/// <summary>
		/// Uses the same row filter as CountFilledRows. RenderSections calls it only after that
		/// count is non-zero, which also means XP returned a table.
		/// </summary>
		private void RenderTableRows(string tableName)
		{
			Bounds tmpLocation = new Bounds();
			Bounds tmpSize = new Bounds();
			bool withDetail = tableName.Equals(StringTable.M(1525));
			DataTable table = formHost.XP(tableName);
			foreach (DataRow row in table.Rows)
			{
				if (!row.IsNull(StringTable.M(1512)))
				{
					if (!IsZero((double)row[StringTable.M(1512)]))
					{
						// Each row gets its own copy of bandTemplate14, so setting the children
						// below leaves the prototype unchanged.
						BandBlock bandCopy = bandTemplate14.BX() as BandBlock;
						foreach (ReportItem item in bandCopy.PI)
						{
							if (item is ChildItem)
							{
								ChildItem child = item as ChildItem;
								child.GK = tableName;
								child.HK = StringTable.M(1512);
								child.FV = (int)row[StringTable.M(1546)];
							}
							else if (item is LabelBlock)
							{
								LabelBlock label = item as LabelBlock;
								if (label.HJ.StartsWith(StringTable.M(1553)))
								{
									// Labels whose text starts with the placeholder prefix take
									// the row's text column, or an empty string when it is null.
									// For the detail table, the second column is wrapped in two
									// fixed texts and appended.
									label.HJ = !row.IsNull(StringTable.M(1562)) ? row[StringTable.M(1562)].ToString() : "";
									if (withDetail)
									{
										if (!row.IsNull(StringTable.M(1571)))
										{
											label.HJ = label.HJ + StringTable.M(1576) + row[StringTable.M(1571)].ToString() + StringTable.M(1581);
										}
									}
								}
							}
						}

						// Children are shifted from the template's M to the cursor, as in
						// Paginate, and the cursor then advances by 25.
						bandCopy.EK(ref tmpLocation, ref tmpSize);
						if (currentY == -1)
						{
							currentY = tmpLocation.M;
						}

						foreach (ReportItem item in bandCopy.PI)
						{
							if (tmpLocation.M > this.currentY)
							{
								item.HX(tmpLocation.M - this.currentY);
							}
							else
							{
								item.OX(this.currentY - tmpLocation.M);
							}

							currentPage.Add(item);
						}

						currentPage.Add(bandCopy);
						currentY += 25;
						StartNewPageIfNeeded(currentY);
					}
				}
			}
		}

		/// <summary>
		/// Checks room for 75 units before placing. Example: cursor 1400 checks 1475, moves to
		/// 1425, places both labels there and ends at 1450. Cursor 1430 checks 1505, opens a page
		/// at 50 and ends at 75.
		/// </summary>
		private void AddHeaderRow(string leftText, string rightText)
		{
			Bounds tmpLocation = new Bounds();
			Bounds tmpSize = new Bounds();
			if (!StartNewPageIfNeeded(currentY + 25 + 50))
			{
				currentY += 25;
			}

			// Left and right labels are copies of the two header prototypes, both moved to the
			// same cursor value.
			LabelBlock leftLabel = primaryHeaderLabel.BX() as LabelBlock;
			leftLabel.HJ = leftText;
			leftLabel.EK(ref tmpLocation, ref tmpSize);
			if (tmpLocation.M > this.currentY)
			{
				leftLabel.HX(tmpLocation.M - this.currentY);
			}
			else
			{
				leftLabel.OX(this.currentY - tmpLocation.M);
			}

			currentPage.Add(leftLabel);
			LabelBlock rightLabel = secondaryHeaderLabel.BX() as LabelBlock;
			rightLabel.HJ = rightText;
			rightLabel.EK(ref tmpLocation, ref tmpSize);
			if (tmpLocation.M > this.currentY)
			{
				rightLabel.HX(tmpLocation.M - this.currentY);
			}
			else
			{
				rightLabel.OX(this.currentY - tmpLocation.M);
			}

			currentPage.Add(rightLabel);
			currentY += 25;
		}

		private void AddSectionTitle(string title)
		{
			// A null or empty title places nothing and leaves the cursor unchanged.
			if (!string.IsNullOrEmpty(title))
			{
				Bounds tmpLocation = new Bounds();
				Bounds tmpSize = new Bounds();
				// Checks room for 50 units; otherwise it works like AddHeaderRow, using the two
				// title prototypes.
				if (!StartNewPageIfNeeded(currentY + 50))
				{
					currentY += 25;
				}

				LabelBlock leftLabel = primaryTitleLabel.BX() as LabelBlock;
				leftLabel.HJ = title;
				leftLabel.EK(ref tmpLocation, ref tmpSize);
				if (tmpLocation.M > this.currentY)
				{
					leftLabel.HX(tmpLocation.M - this.currentY);
				}
				else
				{
					leftLabel.OX(this.currentY - tmpLocation.M);
				}

				currentPage.Add(leftLabel);
				LabelBlock rightLabel = secondaryTitleLabel.BX() as LabelBlock;
				rightLabel.HJ = title;
				rightLabel.EK(ref tmpLocation, ref tmpSize);
				if (tmpLocation.M > this.currentY)
				{
					rightLabel.HX(tmpLocation.M - this.currentY);
				}
				else
				{
					rightLabel.OX(this.currentY - tmpLocation.M);
				}

				currentPage.Add(rightLabel);
				currentY += 25;
			}
		}

		/// <summary>
		/// Adds the title prototypes themselves rather than copies, so their text is overwritten
		/// and they stay at their template positions. The cursor does not move.
		/// </summary>
		private void SetSectionTitle(string title)
		{
			if (!string.IsNullOrEmpty(title))
			{
				LabelBlock leftLabel = primaryTitleLabel;
				leftLabel.HJ = title;
				currentPage.Add(leftLabel);
				LabelBlock rightLabel = secondaryTitleLabel;
				rightLabel.HJ = title;
				currentPage.Add(rightLabel);
			}
		}

		/// <summary>
		/// Seven sections, printed in list order; the fifth and sixth texts append FormHost.A and
		/// FormHost.M + 1.
		/// </summary>
		private RecordList BuildSectionList()
		{
			RecordList sections = new RecordList();
			sections.Add(new Record(StringTable.M(1584), StringTable.M(1607), StringTable.M(1684), ""));
			sections.Add(new Record(StringTable.M(1769), StringTable.M(1792), StringTable.M(1877), ""));
			sections.Add(new Record(StringTable.M(1525), StringTable.M(1968), StringTable.M(2001), StringTable.M(2030)));
			sections.Add(new Record(StringTable.M(2037), StringTable.M(2060), StringTable.M(2107), ""));
			sections.Add(new Record(StringTable.M(2182), StringTable.M(2207) + FormHost.A, StringTable.M(2324) + FormHost.A, ""));
			sections.Add(new Record(StringTable.M(2425), StringTable.M(2450) + Convert.ToString(FormHost.M + 1), StringTable.M(2571) + Convert.ToString(FormHost.M + 1), ""));
			sections.Add(new Record(StringTable.M(2680), StringTable.M(2699), StringTable.M(2863), ""));
			return sections;
		}

		/// <summary>
		/// Creates a 1275 by 1650 page if none exists. The header row is added once, before the
		/// first section that has rows, and sections without rows add nothing.
		/// </summary>
		public void RenderSections()
		{
			bool headerAdded = false;
			// The header text depends on whether AppSettings.C is MarriedFilingJointly.
			string headerText = AppSettings.C == FilingStatus.MarriedFilingJointly ? StringTable.M(3116) : StringTable.M(3071);
			if (currentPage == null)
			{
				currentPage = new BlockList(true, 1275, 1650);
				mlist.Add(currentPage);
			}

			RecordList sections = BuildSectionList();
			foreach (Record section in sections)
			{
				if (CountFilledRows(section.Owner) != 0)
				{
					if (!headerAdded)
					{
						AddHeaderRow(headerText, headerText);
					}

					headerAdded = true;
					AddSectionTitle(section.Name);
					RenderTableRows(section.Owner);
				}
			}
		}

		/// <summary>
		/// Continues from the current cursor and page without resetting either; the header row is
		/// added only when leftHeader is non-empty.
		/// </summary>
		public void RenderRows(string leftHeader, string rightHeader, string title, EntryList entries)
		{
			Bounds tmpLocation = new Bounds();
			Bounds tmpSize = new Bounds();
			if (leftHeader.Length != 0)
			{
				AddHeaderRow(leftHeader, rightHeader);
			}

			AddSectionTitle(title);
			foreach (Entry entry in entries)
			{
				BandBlock bandCopy = null;
				string source = entry.Source;
				// Each entry's Source picks a band prototype, and two of the sources share
				// bandTemplate7.
				if (source == StringTable.M(3167))
				{
					bandCopy = bandTemplate7.BX() as BandBlock;
				}
				else if (source == StringTable.M(3170))
				{
					bandCopy = bandTemplate7.BX() as BandBlock;
				}
				else if (source == StringTable.M(3173))
				{
					bandCopy = bandTemplate9.BX() as BandBlock;
				}
				else if (source == StringTable.M(3176))
				{
					bandCopy = bandTemplate8.BX() as BandBlock;
				}
				else if (source == StringTable.M(3179))
				{
					bandCopy = bandTemplate12.BX() as BandBlock;
				}

				// An unmatched source leaves bandCopy null, and this line then throws.
				// RenderRowsWithSummary stops at such an entry instead.
				foreach (ReportItem item in bandCopy.PI)
				{
					if (item is FieldItem)
					{
						FieldItem child = item as FieldItem;
						child.GK = entry.Summary;
						child.HK = entry.Body;
						child.FV = entry.Year;
					}
					else if (item is LabelBlock)
					{
						LabelBlock label = item as LabelBlock;
						if (label.HJ.StartsWith(StringTable.M(1553)))
						{
							// Labels from the Single side show entry.Id, and all other labels show
							// entry.Title.
							label.HJ = label.IV == FilingStatus.Single ? entry.Id : entry.Title;
						}
						else if (label.HJ.StartsWith(StringTable.M(3182)))
						{
							label.HJ = entry.Author;
						}
					}
				}

				bandCopy.EK(ref tmpLocation, ref tmpSize);
				foreach (ReportItem item in bandCopy.PI)
				{
					if (tmpLocation.M > this.currentY)
					{
						item.HX(tmpLocation.M - this.currentY);
					}
					else
					{
						item.OX(this.currentY - tmpLocation.M);
					}

					currentPage.Add(item);
				}

				currentPage.Add(bandCopy);
				currentY += 25;
				StartNewPageIfNeeded(currentY);
			}
		}

		/// <summary>
		/// Restarts the cursor at 0 and adds the same pageHeaderBlocks instances to the page on
		/// every call. The first entry with an unmatched Source ends the loop, and later entries
		/// are not rendered.
		/// </summary>
		public void RenderRowsWithSummary(string leftHeader, string rightHeader, string title, EntryList entries)
		{
			Bounds tmpLocation = new Bounds();
			Bounds tmpSize = new Bounds();
			currentY = 0;
			if (currentPage == null)
			{
				currentPage = new BlockList(true, 1275, 1650);
				mlist.Add(currentPage);
			}

			foreach (ReportItem item in pageHeaderBlocks)
			{
				currentPage.Add(item);
			}

			if (leftHeader.Length != 0)
			{
				AddHeaderRow(leftHeader, rightHeader);
			}

			SetSectionTitle(title);
			// SetSectionTitle does not move the cursor, so this 55 is the only step taken for the
			// header area before the first row.
			currentY += 55;
			foreach (Entry entry in entries)
			{
				BandBlock bandCopy = null;
				string source = entry.Source;
				if (source == StringTable.M(3167))
				{
					bandCopy = bandTemplate7.BX() as BandBlock;
				}
				else if (source == StringTable.M(3179))
				{
					bandCopy = bandTemplate12.BX() as BandBlock;
				}
				else if (source == StringTable.M(3170) || source == StringTable.M(3191) || source == StringTable.M(3176))
				{
					bandCopy = bandTemplate8.BX() as BandBlock;
				}
				else if (source == StringTable.M(3194))
				{
					bandCopy = bandTemplate13.BX() as BandBlock;
				}
				else if (source == StringTable.M(3199) || source == StringTable.M(3204) || source == StringTable.M(3209) || source == StringTable.M(3173))
				{
					bandCopy = bandTemplate11.BX() as BandBlock;
				}

				if (bandCopy == null)
				{
					break;
				}

				foreach (ReportItem item in bandCopy.PI)
				{
					if (item is FieldItem)
					{
						FieldItem child = item as FieldItem;
						child.GK = entry.Summary;
						child.HK = entry.Body;
						child.FV = entry.Year;
						if (item is SummaryItem)
						{
							// Summary items get ZK set to a fixed prefix plus a suffix picked by
							// Source; sources without a suffix get the prefix alone.
							string suffix = "";
							if (source == StringTable.M(3199))
							{
								suffix = StringTable.M(3214);
							}
							else if (source == StringTable.M(3204))
							{
								suffix = StringTable.M(3223);
							}
							else if (source == StringTable.M(3209))
							{
								suffix = StringTable.M(3209);
							}
							else if (source == StringTable.M(3173))
							{
								suffix = StringTable.M(3232);
							}

							child.ZK = StringTable.M(3237) + suffix;
						}
					}
					else if (item is LabelBlock)
					{
						LabelBlock label = item as LabelBlock;
						if (label.HJ.StartsWith(StringTable.M(1553)))
						{
							label.HJ = label.IV == FilingStatus.Single ? entry.Id : entry.Title;
						}
						else if (label.HJ.StartsWith(StringTable.M(3182)))
						{
							// Here the author label gets a fixed prefix, unlike in RenderRows.
							label.HJ = StringTable.M(3246) + entry.Author;
						}
					}
				}

				bandCopy.EK(ref tmpLocation, ref tmpSize);
				foreach (ReportItem item in bandCopy.PI)
				{
					if (tmpLocation.M > this.currentY)
					{
						item.HX(tmpLocation.M - this.currentY);
					}
					else
					{
						item.OX(this.currentY - tmpLocation.M);
					}

					currentPage.Add(item);
				}

				currentPage.Add(bandCopy);
				// Rows advance by 30 here, and a new page is started when the cursor reaches the
				// page limit.
				currentY += 30;
				StartNewPageIfNeeded(currentY);
			}
		}

		/// <summary>
		/// Open interval: 0.0009 counts as zero, while 0.001 and -0.001 do not.
		/// </summary>
		protected bool IsZero(double d)
		{
			return d > -0.001 && d < 0.001;
		}

		/// <summary>
		/// On the first read with at least one page, the extra template's items are appended to the
		/// last page. Pages created after that read do not receive them. A null list fails the
		/// count test and is returned as it is.
		/// </summary>
		public ArrayList Pages
		{
			get
			{
				if (this.mlist?.Count >= 1 && !(this.additionalFormsAdded))
				{
					var lastShape = this.mlist[mlist.Count - 1] as IBlockList;
					IBlockList tmpParserE = new BlockList();
					tmpParserE.IY(
						$"{ApplicationStorage.InstallDir}\\FormsManager\\rHknLtY3kkhbXdO5UWXM.dat",
						formHost, 0);
					foreach (ReportItem additionalItem in tmpParserE)
					{
						lastShape.Add(additionalItem);
					}

					additionalFormsAdded = true;
				}

				return this.mlist;
			}
		}
		#endregion
	}
}
