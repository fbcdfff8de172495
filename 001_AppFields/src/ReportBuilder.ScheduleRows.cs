using System.Data;
using System.Globalization;

namespace App.Fields
{
	public partial class ReportBuilder
	{
		/// <summary>
		/// Adds one row per line of a schedule layout (see CreateEmptyTable and AddLabelRow): a line
		/// whose Parameter is set prints its label and the value of field TATax of form taxField in the
		/// column its flag marks (the first, second or third band template); any other line prints its
		/// label alone (band template 0). width, when it is a number, is the width of the row label.
		/// Rows go down the current page 25 apart and continue on a new page at the page limit.
		/// </summary>
		public void AddScheduleRows(DataTable table, string taxField, string width)
		{
			if (currentPage == null)
			{
				currentPage = new BlockList(true, 1275, 1650);
				mlist.Add(currentPage);
			}

			int labelWidth;
			bool setWidth = int.TryParse(width, NumberStyles.Integer, CultureInfo.InvariantCulture, out labelWidth);
			Bounds tmpLocation = new Bounds();
			Bounds tmpSize = new Bounds();
			foreach (DataRow row in table.Rows)
			{
				string field = GetSplitFieldName(table.TableName, row["TATax"].ToString());
				BandBlock template = bandTemplate0;
				if (row["Parameter"].ToString().Length != 0 && field.Length != 0)
				{
					if (row[StringTable.M(1083)].Equals(StringTable.M(1129)))
					{
						template = bandTemplate2;
					}
					else if (row[StringTable.M(1094)].Equals(StringTable.M(1129)))
					{
						template = bandTemplate3;
					}
					else
					{
						template = bandTemplate1;
					}
				}

				BandBlock bandCopy = template.BX() as BandBlock;
				foreach (ReportItem item in bandCopy.PI)
				{
					if (item is ChildItem)
					{
						ChildItem child = item as ChildItem;
						child.GK = taxField;
						child.HK = field;
						child.FV = 0;
					}
					else if (item is LabelBlock)
					{
						LabelBlock label = item as LabelBlock;
						if (label.HJ.StartsWith(StringTable.M(1553)))
						{
							label.HJ = row["Line"].ToString();
							if (setWidth)
							{
								label.W = labelWidth;
							}
						}
					}
				}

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
