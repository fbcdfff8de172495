/*
 * Turns stored slip rows and schedule inputs into the UserSchedule3 row's totals, and then into
 * userIncome.Line127 as half of the net amount. ProcessForm(bool) drives everything. A full run
 * calls FRM, which totals t5008data rows and the UserCapitalGain row, and then XRM, which fills
 * the per-category subtotals of the UserSchedule3 row. A partial run skips both steps. Both runs
 * then add in T3 amounts and may reprocess the "t1" form, copy values to a linked spouse return,
 * and process "s4". Every step reads and writes the rows at index rowId in engMgr.DataCache.
 */
using System;
using System.Data;
using ZenleRex;

namespace ZenleRex.TaxEngine2014
{
	public class TaxFormS3Processor : TaxFormProcessor
	{
		public TaxFormS3Processor(TaxEngineManager currentEngineMgr) : base(currentEngineMgr)
		{
		}

		/// <summary>
		/// Sums Amount34On5008, Amount32 and Amount30 over the qualifying t5008data rows into
		/// 5008Line18, 5008Line20 and 5008Line21, and their net into 5008Line19. The empty catch
		/// swallows conversion errors, so a row stops adding at the field that fails to convert.
		/// </summary>
		public void GetT5008Amounts()
		{
			double fromBox3;
			double fromBox25;
			double fromBox26;

			double result = 0;

			fromBox3 = 0;
			fromBox25 = 0;
			fromBox26 = 0;

			DataTable t5008Table = engMgr.FindTable("t5008data");

			// With no table, only Line18 and Line19 are written, both as zero. Line20 and Line21
			// keep whatever they held before.
			if (t5008Table == null)
			{
				SetValue("UserCapitalGain", "5008Line18", fromBox3);
				SetValue("UserCapitalGain", "5008Line19", result);
				return;
			}

			foreach (DataRow row in t5008Table.Rows)
			{
				try
				{
					// A row counts when FinalFlag is null or contains "Final". For example,
					// "Draft" is skipped, while "Final copy" is summed.
					if (row.IsNull("FinalFlag") || row["FinalFlag"].ToString().Contains("Final"))
					{
						//1) calculate sum of box34/40
						fromBox3 = fromBox3 + Convert.ToDouble(row["Amount34On5008"]);

						//2) calculate sum of box32
						fromBox25 = fromBox25 + Convert.ToDouble(row["Amount32"]);

						//3) calculate sum of box30
						fromBox26 = fromBox26 + Convert.ToDouble(row["Amount30"]);

						//4) calculate sum of box34/40 - sum of box32 - sum of box30
						result = result + Convert.ToDouble(row["Amount34On5008"]) - Convert.ToDouble(row["Amount32"]) - Convert.ToDouble(row["Amount30"]);
					}
				}
				catch (Exception)
				{
				}
			}

			SetValue("UserCapitalGain", "5008Line20", fromBox25);
			SetValue("UserCapitalGain", "5008Line21", fromBox26);
			SetValue("UserCapitalGain", "5008Line18", fromBox3);
			SetValue("UserCapitalGain", "5008Line19", result);
		}

		/// <summary>
		/// Checks the t5008data rows, runs GetT5008Amounts, then derives the per-line nets of the
		/// UserCapitalGain row. Returns the sum of Line11 through Line110, which is the value
		/// stored in Line132.
		/// </summary>
		private double FRM()
		{
			TaxDataRep.UserCapitalGainRow cgRow = engMgr.DataCache.UserCapitalGain.Rows[rowId] as TaxDataRep.UserCapitalGainRow;

			if (cgRow == null)
				return 0;

			DataTable t5008DataTable = engMgr.DataCache.Tables["t5008data"];
			double totalOfT5008Box3 = 0;
			double totalOfT5008Box19 = 0;
			int i;
			double iAmt;

			//validate t5008 data
			if (t5008DataTable != null)
			{
				for (i = 0; i < t5008DataTable.Rows.Count; i++)
				{
					try
					{
						//if box 3 is not null
						if (!t5008DataTable.Rows[i].IsNull(t5008DataTable.Columns["Line131"]))
						{
							//if box 25 is not null
							if (!t5008DataTable.Rows[i].IsNull(t5008DataTable.Columns["Amount25"]))
							{
								//if box 26 is not null
								if (!t5008DataTable.Rows[i].IsNull(t5008DataTable.Columns["Amount26"]))
								{
									//to calculate nominal T5008 capital gain amount
									iAmt = Convert.ToDouble(t5008DataTable.Rows[i]["Line131"]);
									// Only rows with Line131, Amount25 and Amount26 all non-null
									// are counted. Each such row gets its own net written back
									// into its Line132 column.
									totalOfT5008Box3 = totalOfT5008Box3 + iAmt;
									//keep data for future needs
									iAmt = iAmt - Convert.ToDouble(t5008DataTable.Rows[i]["Amount25"]) - Convert.ToDouble(t5008DataTable.Rows[i]["Amount26"]);
									totalOfT5008Box19 += iAmt;
									t5008DataTable.Rows[i]["Line132"] = iAmt;
								}
							}
						}
					}
					catch (Exception)
					{
					}
				} //end for
			}

			SetValue("UserCapitalGain", "5008Line22", totalOfT5008Box3);
			SetValue("UserCapitalGain", "5008Line26", totalOfT5008Box19);

			//process T5008 data
			GetT5008Amounts();

			//process the line 131 - line 140
			for (i = 1; i <= 8; i++)
			{
				// Only slots 1 to 8 are derived here. For i=3, Line13 = Line1313 - Line1413 -
				// Line1423. Line19 and Line110 are summed below exactly as stored.
				cgRow["Line1" + i] = Convert.ToDouble(cgRow["Line131" + i]) - Convert.ToDouble(cgRow["Line141" + i]) - Convert.ToDouble(cgRow["Line142" + i]);
			}

			double result = 0;
			for (i = 1; i <= 10; i++)
			{
				result += Convert.ToDouble(cgRow["Line131" + i]);
			}
			cgRow["Line131"] = result;

			result = 0;
			for (i = 1; i <= 10; i++)
			{
				result += Convert.ToDouble(cgRow["Line1" + i]);
			}
			cgRow["Line132"] = result;

			//5000 rule
			if (cgRow.Line131 > 0)
			{
				// If Line131 is positive but Line132 comes out zero, Line132 is set to a tiny
				// non-zero value so that later checks do not treat it as zero. The returned result
				// is the total from before this adjustment.
				if (Zero(cgRow.Line132))
					cgRow.Line132 = 0.000005D;				
			}

			return result;

		}

		/// <summary>
		/// Each category follows the same pattern. Its total is the sum of the per-column inputs,
		/// and each column's net is that input minus its AC and OE amounts. The category total then
		/// adds the column nets.
		/// </summary>
		private void XRM()
		{
			TaxDataRep.UserSchedule3Row s3Row = engMgr.DataCache.UserSchedule3.Rows[rowId] as TaxDataRep.UserSchedule3Row;

			if (s3Row == null)
				return;

			//process Line 106
			s3Row.Line106 = s3Row.Line106_1 + s3Row.Line106_2;
			s3Row.Line107_1 = s3Row.Line106_1 - s3Row.Line107AC_1 - s3Row.Line107OE_1;
			s3Row.Line107_2 = s3Row.Line106_2 - s3Row.Line107AC_2 - s3Row.Line107OE_2;
			// Line107 and Line110 also add the T3 amounts read under these keys. Line124 adds no
			// T3 amount.
			s3Row.Line107_t = GetT3Value("3258");
			s3Row.Line107 = s3Row.Line107_1 + s3Row.Line107_2 + s3Row.Line107_t;

			//process Line 109
			s3Row.Line109 = s3Row.Line109_1 + s3Row.Line109_2;
			s3Row.Line110_1 = s3Row.Line109_1 - s3Row.Line110AC_1 - s3Row.Line110OE_1;
			s3Row.Line110_2 = s3Row.Line109_2 - s3Row.Line110AC_2 - s3Row.Line110OE_2;
			s3Row.Line110_t = GetT3Value("5544");
			s3Row.Line110 = s3Row.Line110_1 + s3Row.Line110_2 + s3Row.Line110_t;

			//process Line 123
			s3Row.Line123 = s3Row.Line123_1 + s3Row.Line123_2;
			s3Row.Line124_1 = s3Row.Line123_1 - s3Row.Line124AC_1 - s3Row.Line124OE_1;
			s3Row.Line124_2 = s3Row.Line123_2 - s3Row.Line124AC_2 - s3Row.Line124OE_2;
			s3Row.Line124 = s3Row.Line124_1 + s3Row.Line124_2;

			//process Line G
			s3Row.LineG = s3Row.Line107 + s3Row.Line110 + s3Row.Line124;

			//process Line 136
			s3Row.Line136 = s3Row.Line136_1 + s3Row.Line136_2 + s3Row.Line136_3 + s3Row.Line136_4;
			s3Row.Line138_1 = s3Row.Line136_1 - s3Row.Line138AC_1 - s3Row.Line138OE_1;
			s3Row.Line138_2 = s3Row.Line136_2 - s3Row.Line138AC_2 - s3Row.Line138OE_2;
			s3Row.Line138_3 = s3Row.Line136_3 - s3Row.Line138AC_3 - s3Row.Line138OE_3;
			s3Row.Line138_4 = s3Row.Line136_4 - s3Row.Line138AC_4 - s3Row.Line138OE_4;
			s3Row.Line138 = s3Row.Line138_1 + s3Row.Line138_2 + s3Row.Line138_3 + s3Row.Line138_4;

			//process Line 151
			s3Row.Line151 = s3Row.Line151_1 + s3Row.Line151_2 + s3Row.Line151_3;
			s3Row.Line153_1 = s3Row.Line151_1 - s3Row.Line151AC_1 - s3Row.Line151OE_1;
			s3Row.Line153_2 = s3Row.Line151_2 - s3Row.Line151AC_2 - s3Row.Line151OE_2;
			// Line153_3 is not derived here, so it is added as stored.
			s3Row.Line153 = s3Row.Line153_1 + s3Row.Line153_2 + s3Row.Line153_3;

			//Process Line 154
			s3Row.Line154 = s3Row.Line154_1 + s3Row.Line154_2;
			s3Row.Line155_1 = s3Row.Line154_1 - s3Row.Line155AC_1 - s3Row.Line155OE_1;
			s3Row.Line155_2 = s3Row.Line154_2 - s3Row.Line155AC_2 - s3Row.Line155OE_2;
			s3Row.Line155 = s3Row.Line155_1 + s3Row.Line155_2;
			
			//process Line 158
			s3Row.Line158 = s3Row.Line158_1 = s3Row.Line158Pd - s3Row.Line158Ac - s3Row.Line158Oe;
			// The chained assignment puts the same net into both Line158_1 and Line158, but only
			// Line158 is floored. For example, Pd 100, Ac 150, Oe 0 gives Line158_1 = -50 and
			// Line158 = 0.
			if (s3Row.Line158 < 0) s3Row.Line158 = 0;

			//process Line 159
			s3Row.Line159_1 = s3Row.Line159Pd - s3Row.Line159Ac - s3Row.Line159Oe;
			s3Row.Line159 = s3Row.Line159_1 - s3Row.Line159_2;
			if (s3Row.Line159 < 0) s3Row.Line159 = 0;

			//process Line H
			s3Row.LineH = GetValue("UserCapitalGain", "Line132") + s3Row.Line138 + s3Row.Line153 + s3Row.Line155 + s3Row.Line158 + s3Row.Line159;
		}

		/// <summary>
		/// The base entry point always does a full run.
		/// </summary>
		public override string ProcessForm()
		{
			return ProcessForm(false);
		}

		/// <summary>
		/// partial=true reuses the values already stored by an earlier full run and does not
		/// recompute them.
		/// </summary>
		public string ProcessForm(bool partial)
		{
			TaxDataRep.UserSchedule3Row s3Row = engMgr.DataCache.UserSchedule3.Rows[rowId] as TaxDataRep.UserSchedule3Row;

			if (s3Row == null)
				return "S3:NotReqForS3";

			double line26 = 0;
			if (!partial)
			{
				line26 = FRM();
				XRM();
			}
			else
			{
				line26 = GetValue("UserCapitalGain", "Line132");
			}

			s3Row.LineJ = s3Row.LineG + s3Row.LineH;
			s3Row.LineL = s3Row.LineJ - s3Row.Line161;

			//process line 174 - line 176
			s3Row.Line174 = GetMultiValue("154", "155") + GetT5Value("13424") + GetMultiValue("12200", "49");
	
			DataTable t3Table = engMgr.DataCache.UserT3;

			double line21 = 0;
			double line30 = 0;
			double line37 = 0;

			bool t3Not0 = false;


			// A row's Perc becomes a factor that is clamped before use. Perc 40 gives 0.4. A null,
			// zero or above-100 Perc gives 1, and a negative Perc gives 0. Line30 and Line30_1 are
			// both summed into line30.
			if (t3Table != null)
			{
				double factor = 1;
				double tmp = 0;
				foreach (DataRow row in t3Table.Rows)
				{
					try
					{
						TaxDataRep.UserT3Row t3Row = (TaxDataRep.UserT3Row)row;

						factor = 1;
						if (!t3Row.IsPercNull())
							factor = t3Row.Perc / 100;
						if (factor < 0)
							factor = 0;
						else if (DblEqual(factor, 0) || factor > 1)
							factor = 1;

						if (!t3Row.IsLine21Null())
						{
							tmp = t3Row.Line21 * factor;
							// t3Not0 latches to true once any scaled amount is non-zero at dollar
							// precision. After that it is never reset.
							if (!t3Not0) t3Not0 = !ZeroDol(tmp);
							line21 = line21 + tmp;
						}

						if (!t3Row.IsLine30Null())
						{
							tmp = t3Row.Line30 * factor;
							if (!t3Not0) t3Not0 = !ZeroDol(tmp);
							line30 = line30 + tmp;
						}

						if (!t3Row.IsLine30_1Null())
						{
							tmp = t3Row.Line30_1 * factor;
							if (!t3Not0) t3Not0 = !ZeroDol(tmp);
							line30 = line30 + tmp;
						}

						if (!t3Row.IsLine37Null())
						{
							tmp = t3Row.Line37 * factor;
							if (!t3Not0) t3Not0 = !ZeroDol(tmp);
							line37 = line37 + tmp;
						}
					}
					catch (Exception)
					{
					}
				}
			}

			// Both fields receive the same net. Line176N then acts as a marker: if Line21 is 100
			// and Line30 is 100, Line176 is zero but Line176N becomes 1.
			s3Row.Line176 = s3Row.Line176N = line21 - line30 - line37;
			//force line 176 nonzero if one T3/NR3 field is not 0
			if (ZeroDol(s3Row.Line176))
			{
				if (t3Not0)
					s3Row.Line176N = 1;
			}

			//process Line R
			s3Row.LineR = s3Row.LineL + s3Row.Line174 + s3Row.Line176;
			s3Row.Line191 = s3Row.LineR - s3Row.Line178;

			s3Row.Line197 = s3Row.Line191 + s3Row.Line192;

			// Line199 is half of Line197, computed through DolMultiply.
			s3Row.Line199 = DolMultiply(s3Row.Line197, 0.5);

			//use line 199 if it is positive or the person is deceased
			if ((s3Row.Line199 > 0 || engMgr.IsDeceased))
			{
				userIncome.Line127 = s3Row.Line199;
			}
			else
			{
				userIncome.Line127 = 0;
			} 

			TaxDataRep.T1ARow t1ARow = (TaxDataRep.T1ARow)engMgr.DataCache.T1A.Rows[rowId];

			//process line 125 - 130, 156, 159
			if (!DblEqual(userIncome.Line127, t1ARow.Inc10) || (s3Row.Line199 < 0 && !DblEqual(s3Row.Line199, -t1ARow.LK)))
			{
				TaxFormProcessor t1Processor = engMgr.GetProcessor("t1", 0);
				if (t1Processor != null)
					t1Processor.ProcessForm();
			}

			//transfer the necessary data to the corresponding linked returns
			if (engMgr.IsLinkedReturns)
			{
				// For linked returns, Line127, Line124 and Line155 are copied to the spouse return
				// under these keys.
				engMgr.SetData(engMgr.SpouseReturnId, "userIncome", "2400", userIncome.Line127);
				engMgr.SetData(engMgr.SpouseReturnId, "userIncome", "2800", s3Row.Line124);
				engMgr.SetData(engMgr.SpouseReturnId, "userIncome", "4800", s3Row.Line155);
			}

			// s4 is processed last, after Line127 and any t1 rerun are final.
			TaxFormProcessor s4Processor = engMgr.GetProcessor("s4", 0);
			if (s4Processor != null)
				s4Processor.ProcessForm();

			return "OK";
		}
	}
}
