/*
 * Works out Quebec schedule lines in a chain: MWM fills BP lines from the TP_L row at rowId,
 * helper tables from engMgr and userTaxResult; WWM fills the first TP_S row; RWM fills KP lines
 * and writes a sum back to YP.Line398. IWM and PWM check values that WWM and RWM write and add
 * error messages to the passed collection, so they read current results only when run after those
 * methods. RequireSS and RequireST report whether any of several stored amounts is non-zero.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;

namespace ZenleRex.TaxEngine2014
{
	#region main comment

	/// <summary>
	/// Aspect:     A class wrapper for all quebec Calculation process
	/// Usage:      We can used that class for all province calculate fuctions
	/// </summary>
	#endregion
	public partial class QuebecTaxProcessor : ProvincialTaxProcessor
	{
		#region Operations for Credit for Dependant Person (TP810.R, QC)

		#region  TP_R document
		/// <summary>
		/// Each BP line reads lines set earlier in this method, so the assignments must keep their
		/// order.
		/// </summary>
		private void MWM()
		{
			TaxQCDataRep.TP_LRow L = (TaxQCDataRep.TP_LRow)VP.TP_L.Rows[rowId];

			BP.Line10 = L.Line27;
			// A negative Line27 is clamped, so -50 gives Line10 = 0.
			if (BP.Line10 < 0)
			{
				BP.Line10 = 0;
			}
			// The marker text is set only when Line10 is strictly between 0 and FV; zero, or FV
			// and above, clears it.
			if ((BP.Line10 > 0) && (BP.Line10 < FV))
			{
				BP.L4391 = A.FI.M(390);
			}
			else
			{
				BP.L4391 = String.Empty;
			}
			System.Data.DataTable RLHlpTable = engMgr.FindTable(A.FI.M(1068));

			double L31_Sum = 0;
			// A missing table leaves the sum at 0.
			if (RLHlpTable != null)
			{
				for (int i = 0; i < RLHlpTable.Rows.Count; i++)
				{
					// A row counts when its symbol column is null or maps to a different symbol;
					// its amount is then added only if not null.
					if ((RLHlpTable.Rows[i].IsNull(RLHlpTable.Columns[A.FI.M(5166)])) ||
						!ProvicialSymbol(RLHlpTable.Rows[i][A.FI.M(5166)].ToString()).Equals(A.FI.M(1097)))
					{
						if (!RLHlpTable.Rows[i].IsNull(RLHlpTable.Columns[A.FI.M(4422)]))
						{
							L31_Sum += Convert.ToDouble(RLHlpTable.Rows[i][A.FI.M(4422)]);
						}
					}
				}
			}
			BP.Line30 = L31_Sum;

			BP.Line32 = BP.Line30 + BP.Line31;
			BP.Line33 = BV;

			double Line34_Sum = 0;

			System.Data.DataTable RLHlpTable_L1 = engMgr.DataCache.RL1;
			System.Data.DataTable T4HlpTable = engMgr.DataCache.T4;
			if ((RLHlpTable_L1 != null) && (T4HlpTable != null))
			{
				// T4 and RL1 rows are paired by index, and the loop stops at the shorter table.
				for (int i = 0; (i < T4HlpTable.Rows.Count) && (i < RLHlpTable_L1.Rows.Count); i++)
				{
					try
					{
						// For a row not flagged as other amount, only the first non-zero of three
						// columns, in this order, is added; continue skips the rest. Example: RL1
						// first column 0, T4 column 1200 adds 1200 and the third column is not
						// read.
						bool isOtherAmount = IsChecked(T4HlpTable.Rows[i], A.FI.M(14040));
						if ((!isOtherAmount) && (!RLHlpTable_L1.Rows[i].IsNull(RLHlpTable_L1.Columns[A.FI.M(1152)])) &&
							(!ZeroDol(Convert.ToDouble(RLHlpTable_L1.Rows[i][A.FI.M(1152)]))))
						{
							Line34_Sum += Convert.ToDouble(RLHlpTable_L1.Rows[i][A.FI.M(1152)]);
							continue;
						}
						if ((!isOtherAmount) && (!T4HlpTable.Rows[i].IsNull(T4HlpTable.Columns[A.FI.M(5968)])) &&
							(!ZeroDol(Convert.ToDouble(T4HlpTable.Rows[i][A.FI.M(5968)]))))
						{
							Line34_Sum += Convert.ToDouble(T4HlpTable.Rows[i][A.FI.M(5968)]);
							continue;
						}
						if ((!isOtherAmount) && (!RLHlpTable_L1.Rows[i].IsNull(RLHlpTable_L1.Columns[A.FI.M(4925)])) &&
							(!ZeroDol(Convert.ToDouble(RLHlpTable_L1.Rows[i][A.FI.M(4925)]))))
						{
							Line34_Sum += Convert.ToDouble(RLHlpTable_L1.Rows[i][A.FI.M(4925)]);
						}
					}
					catch (System.Exception) { }
				}
			}
			BP.Line34 = Line34_Sum;

			BP.Line35 = Sub(BP.Line33, BP.Line34);

			// Line36 is the smaller of Line32 and Line35.
			if (BP.Line32 < BP.Line35)
				BP.Line36 = BP.Line32;
			else
				BP.Line36 = BP.Line35;

			// Line37 is non-zero only when Line32 plus Line34 reaches FV.
			if ((BP.Line32 + BP.Line34) >= FV)
			{
				BP.Line37 = DolMultiply(BP.Line36, TV);
			}
			else
			{
				BP.Line37 = 0;
			}
			BP.Line38 = userTaxResult.Line450;
			BP.Line40 = userTaxResult.Line451;

			BP.Line42 = Sub(BP.Line38, BP.Line40);
			BP.Line44 = Sub(BP.Line37, BP.Line42);

			BP.Line11 = L.Line40;
			BP.Line12 = BP.Line10 + BP.Line11;
			BP.Line13 = XV;
			BP.Line14d = GetMultiValue(A.FI.M(4907), A.FI.M(1152));
			// Line14d falls back to the second column when the first gives zero.
			if (ZeroDol(BP.Line14d))
			{
				BP.Line14d = GetMultiValue(A.FI.M(4907), A.FI.M(4925));
			}
			BP.Line16 = BP.Line32;
			BP.Line18 = BP.Line14d + BP.Line16;
			BP.Line20 = Sub(BP.Line13, BP.Line18);

			bool useEq = false;
			// Line22 is the smaller of Line12 and Line20, ties taking Line12; useEq is set only on
			// that branch and only when Line11 is non-zero.
			if (BP.Line12 > BP.Line20)
			{
				BP.Line22 = BP.Line20;
			}
			else
			{
				BP.Line22 = BP.Line12;
				if (Nzero(BP.Line11))
					useEq = true;
			}
			if ((BP.Line12 + BP.Line18) >= FV)
			{
				BP.Line24 = DolMultiply(BP.Line22, AV);
			}
			else
			{
				BP.Line24 = 0;
			}
			if (DblGreater(BP.Line24, EV))
			{
				BP.Line24 = EV;
			}
			// With useEq, Line26 comes from Line22 less Line11 rather than from Line24, so the EV
			// cap on Line24 does not reach it.
			if (useEq)
			{
				BP.Line26 = DolMultiply(DolMultiply(Sub(BP.Line22, BP.Line11), AV), KV);
			}
			else
			{
				BP.Line26 = DolMultiply(BP.Line24, KV);
			}
			// Values at or below 0.02, negatives included, are dropped to 0.
			if (BP.Line26 <= 0.02)
				BP.Line26 = 0;

			// Line14 keeps Line14d only when Line26 is non-zero.
			if (Nzero(BP.Line26))
			{
				BP.Line14 = BP.Line14d;
			}
			else
			{
				BP.Line14 = 0;
			}
		}
		#endregion

		#endregion

		#region Operations for TP.ad (Pension revenue, QC)

		public bool RequireSS 
		{
			get 
			{
				// The last four values are summed before the test, so amounts of opposite sign can
				// cancel to zero.
				return ( Nzero(GetValue(VP.TP_S, A.FI.M(3658))) ||
							Nzero(GetValue(VP.TP_S, A.FI.M(7619)) + GetValue(VP.TP_S, A.FI.M(25270)) +
									GetValue(VP.TP_S, A.FI.M(25353)) + GetValue(VP.TP_S, A.FI.M(25370)))) ; 
			}
		}

		# region TP.ad document

		private void WWM()
		{
			TaxQCDataRep.TP_SRow S = (TaxQCDataRep.TP_SRow)VP.TP_S.Rows[0];

			S.Line2 = UV;
			S.Line1_1 = GV;
			S.Line4 = GetMultiValue(VP.RL8, A.FI.M(4925));
			// Line4 is capped at ZV.
			if (DblGreater(S.Line4, ZV))
			{
				S.Line4 = ZV;
			}

			// Line6 stays 0 unless Line4 is non-zero, even when Line2 is not.
			if (Nzero(S.Line4))
			{
				S.Line6 = S.Line2 + S.Line4;
			}
			else 
			{
				S.Line6 = 0;
			}

			// Line8 is filled only at age 18 with an eight-character DateOfBirth: the two
			// characters from index 4 are parsed as an integer and multiplied by Line1_1;
			// Convert.ToInt32 throws if they are not digits.
			if (UserAge() == 18)
			{
				if  (! userInfo.IsDateOfBirthNull())
				{
					if  (userInfo.DateOfBirth.Length == 8)
					{
						S.Line1_2 = userInfo.DateOfBirth.Substring(4,2);
						S.Line1_3 = ((double)S.Line1_1) * Convert.ToInt32(S.Line1_2);
						S.Line8 = S.Line1_3;
					}
					else
					{
						S.Line1_2 = string.Empty;
						S.Line1_3 = 0;
						S.Line8 = 0;
					}

				}
				else
				{
						S.Line1_2 = string.Empty;
						S.Line1_3 = 0;
						S.Line8 = 0;
				}			
				
			}
			else
			{
				S.Line1_2 = string.Empty;
				S.Line1_3 = 0;
				S.Line8 = 0;				
			}


			S.Line10 = DolMultiply(S.Line10_1, 5);
			S.Line9 = YP.Line358;
			S.Line11 = S.Line8 + S.Line9 + S.Line10;
			S.Line12 = Sub(S.Line6, S.Line11);
			S.Line13 = YP.Line299;
			S.Line14 = DolMultiply(S.Line13, 0.8);
			S.Line16 = Sub(S.Line12, S.Line14);

			//General validation for Part C
			if (! engMgr.Loading)
			{
				if (S.Line20_1 > S.Line16) 
				{
					S.Line20_1 = S.Line16;
				}
				if ((S.Line20_1 + S.Line20_2) > S.Line16) 
				{
					S.Line20_2 = Sub(S.Line16, S.Line20_1);
				}
				if ((S.Line20_1 + S.Line20_2 + S.Line20_3) > S.Line16) 
				{
					S.Line20_3 = Sub(S.Line16, S.Line20_1 + S.Line20_2);
				}
				if ((S.Line20_1 + S.Line20_2 + S.Line20_3 + S.Line20_4) > S.Line16) 
				{
					S.Line20_4 = Sub(S.Line16, S.Line20_1 + S.Line20_2 + S.Line20_3);
				}

			}
		}



		/// <summary>
		/// Adds a message when the first two Part C amounts together exceed Line16.
		/// </summary>
		private void IWM(System.Collections.Specialized.StringCollection messages)
		{
			TaxQCDataRep.TP_SRow S = (TaxQCDataRep.TP_SRow)VP.TP_S.Rows[0];
			if ((S.Line20_1 + S.Line20_2) > S.Line16) 
			{
				messages.Add(TaxEngineNLS.ErrorMessage(MSGID.ScheduleS_err1));
			}
		}

		#endregion

		#endregion

		#region Operations for AJQ.T (Child care expenses, QC)

		public bool RequireST 
		{
			get 
			{
				// True when any of six KP lines is non-zero.
				return (Nzero(KP.Line38) ||
						Nzero(KP.Line40) || Nzero(KP.Line46) ||
						Nzero(KP.Line48) || Nzero(KP.Line68) ||
						Nzero(KP.Line66))
					;
			}
		}

		// AJQ.T document
		#region T document

		private void RWM()
		{
			KP.Line41 = GetMultiValue(VP.RL8, A.FI.M(22349));
			// Amounts below 100.01 count as none, so 100 gives 0.
			if (KP.Line41 < 100.01)
			{
				KP.Line41 = 0;
			}
			KP.Line51 = KP.Line41;
			KP.Line52 = DolMultiply(KP.Line51, CN);

			KP.Line52_1 = KP.Line50 + KP.Line52;

			KP.Line53 = YP.Line401;

			KP.Line54 = YP.Line359 + YP.Line361 + YP.Line367 + YP.Line373 + YP.Line376 +
						YP.Line378 + YP.Line381;

			KP.Line56 = DolMultiply(KP.Line54, MN);

			KP.Line58 = YP.Line390 + YP.Line391 + YP.Line392 + YP.Line395;

			KP.Line60 = KP.Line56 + KP.Line58;

			KP.Line62 = Sub(KP.Line53, KP.Line60);

			KP.Line66 = Sub(KP.Line52_1, KP.Line62);

			// Line68 is capped at Line66.
			if (KP.Line68 > KP.Line66)
			{
				KP.Line68 = KP.Line66;
			}

			KP.Line37 = DolMultiply(KP.Line34, MN);
			// Unless the flag is checked, Line38 takes Line37; either way it ends no higher than
			// Line37. Line46 follows the same rule against Line45.
			if (! IsChecked(KP, A.FI.M(25387)))
			{
				KP.Line38 = KP.Line37;
			}

			if (KP.Line38 > KP.Line37)
			{
				KP.Line38 = KP.Line37;
			}

			KP.Line39 = Sub(KP.Line37, KP.Line38);
			KP.Line40 = DolMultiply(KP.Line39, 5);

			KP.Line42 = 0;
			KP.Line42 = DolMultiply(KP.Line68, 12.5);
			KP.Line43 = Sub(KP.Line41, KP.Line42);
			KP.Line44_1 = KP.Line43 + KP.Line44;
			KP.Line45 = DolMultiply(KP.Line44_1, 0.08);
			if (! IsChecked(KP, A.FI.M(25402)))
			{
				KP.Line46 = KP.Line45;
			}

			if (KP.Line46 > KP.Line45)
			{
				KP.Line46 = KP.Line45;
			}

			KP.Line47 = Sub(KP.Line45, KP.Line46);
			KP.Line48 = DolMultiply(KP.Line47, 12.5);

			YP.Line398 = KP.Line38 + KP.Line46;

			// Update cumulative values
			if (Zero(KP.Line68))
			{
				KP.T51 = 0;
				KP.T54 = 0;
				KP.T58 = 0;
				KP.T66 = 0;
			}
			else
			{
				KP.T51 = KP.Line51;
				KP.T54 = KP.Line54;
				KP.T58 = KP.Line58;
				KP.T66 = KP.Line66;
			}
		}

		private void PWM(System.Collections.Specialized.StringCollection messages)
		{
			// Checks run only when Line68 is non-zero.
			if (Nzero(KP.Line68))
			{
				if (KP.Line68 > KP.Line66)
				{
					messages.Add(TaxEngineNLS.ErrorMessage(MSGID.ScheduleTL66));
				}
				// The null tests come first, so Length is read only on non-null names and
				// relation.
				if ((KP.IsFnameNull()) || (KP.IsLnameNull()) ||
					(KP.IsRelNull()) || (KP.Fname.Length == 0) || (KP.Lname.Length == 0) ||
					(KP.Rel.Length == 0))
				{
					messages.Add(TaxEngineNLS.ErrorMessage(MSGID.ScheduleTL68));
				}
			}

		}

		#endregion
		#endregion
	}
}
