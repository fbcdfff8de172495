/*
 * Partial-class methods that fill in computed lines on several form rows held in engMgr.DataCache,
 * plus helpers that look up dependants by first name and classify relationship codes. Each Process
 * method reads the row at this.rowId and returns early when the first row it checks is absent. It
 * then derives lines in form order and writes results back into that row and into shared summary
 * rows such as userNetIncome and userNetFederalTax, or into other forms through SetValue. Some
 * methods finish by running another form's processor. Inputs from the summary rows are read as
 * they stand at call time, so these methods see only what earlier steps have already stored there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ZenleRex.TaxEngine2014
{
	/// <summary>
	/// Summary description for TaxProcessor.
	/// </summary>
	public abstract partial class TaxProcessor : T5013ProcessorBase
	{
		#region TaxCalc.exe.Form.ProcessT778
		private void ProcessT626()
		{
			TaxDataRep.T626Row t626Row = this.engMgr.DataCache.T626.Rows[this.rowId] as TaxDataRep.T626Row;
			if (t626Row == null)
			{
				return;
			}
			// Clamps the day count to 0..365 so LineF below never exceeds its full-year amount; a
			// value under 1 becomes 0.
			if (t626Row.L6770 < 1)
			{
				t626Row.L6770 = 0;
			}
			if (t626Row.L6770 > 365)
			{
				t626Row.L6770 = 365;
			}
			// Rate paired with the checkbox: 0.8 with the 80000 amount, 0.4 with the 40000 amount.
			double num = 0.8;
			if (base.IsChecked(t626Row, "z778202"))
			{
				t626Row.LineF1 = 80000.0;
				t626Row.LineG_1 = "a_";
			}
			else
			{
				t626Row.LineF1 = 40000.0;
				t626Row.LineG_1 = "b_";
				num = 0.4;
			}
			// Prorates the annual amount by days, e.g. 73 days with the box checked gives 73 *
			// 80000 / 365 = 16000.
			t626Row.LineF = (double)t626Row.L6770 * t626Row.LineF1 / 365.0;
			t626Row.Line6 = t626Row.Line3 + t626Row.Line4 + t626Row.Line5;
			t626Row.L6772 = base.Sub(t626Row.Line2, t626Row.Line6);
			t626Row.LineG = base.DolMultiply(t626Row.L6772, num);
			t626Row.Line8 = this.userNetIncome.Line236;
			t626Row.Line9 = this.userTaxableIncome.Line248;
			t626Row.Line10 = this.userTaxableIncome.Line249;
			t626Row.Line11 = this.userTaxableIncome.Line253;
			t626Row.Line12 = this.userTaxableIncome.Line254;
			t626Row.Line13 = this.userTaxableIncome.Line250 + this.userTaxableIncome.Line256;
			t626Row.L6773 = t626Row.Line9 + t626Row.Line10 + t626Row.Line11 + t626Row.Line12 + t626Row.Line13;
			t626Row.LineH = base.Sub(t626Row.Line8, t626Row.L6773);
			t626Row.Line15 = this.userNetFederalTax.Line424_1;
			t626Row.Line16 = this.userNetFederalTax.Line350;
			t626Row.LineI = base.Sub(t626Row.Line15, t626Row.Line16);
			// Line17_1 ends up as the smaller of LineF and LineG.
			t626Row.Line17_1 = t626Row.LineF;
			if (t626Row.Line17_1 > t626Row.LineG)
			{
				t626Row.Line17_1 = t626Row.LineG;
			}
			// LineH is the divisor of the ratio, so a zero LineH yields 0 instead of dividing by
			// zero. Example: LineI 5000, Line17_1 16000, LineH 40000 gives 5000 * 0.4 = 2000.
			if (this.Nzero(t626Row.LineH))
			{
				t626Row.L6774 = base.DolMultiply(t626Row.LineI, t626Row.Line17_1 / t626Row.LineH);
			}
			else
			{
				t626Row.L6774 = 0.0;
			}
			// The result feeds the net federal tax summary, overwriting whatever Line426 held.
			this.userNetFederalTax.Line426 = t626Row.L6774;
		}
		#endregion
		
		#region TaxCalc.exe.Form.ProcessT929
		private void ProcessT929()
		{
			TaxDataRep.T929Row t929Row = this.engMgr.DataCache.T929.Rows[this.rowId] as TaxDataRep.T929Row;
			if (t929Row == null)
			{
				return;
			}
			t929Row.Line1 = t929Row.amt1 + t929Row.amt2 + t929Row.amt3 + t929Row.amt4;
			// Line3 is tested here before it is recomputed below, so this uses the value stored by
			// an earlier run. When both are zero, every derived line and the net income line are
			// reset and the method stops.
			if (this.Zero(t929Row.Line1) && this.Zero(t929Row.Line3))
			{
				this.userNetIncome.Line215 = 0.0;
				t929Row.Line10 = 0.0;
				t929Row.Line9 = 0.0;
				t929Row.Line7 = 0.0;
				t929Row.Line6 = 0.0;
				t929Row.Line3 = 0.0;
				t929Row.Line4 = 0.0;
				t929Row.Line11 = 0.0;
				return;
			}
			t929Row.Line3 = this.Sub(t929Row.Line1, t929Row.Line2);
			t929Row.Line4 = this.userIncome.Line101 + this.userIncome.Line104 + this.userIncome.Line122 + this.userIncome.Line130 + this.userIncome.Line135 + this.userIncome.Line137 + this.userIncome.Line139 + this.userIncome.Line141 + this.userIncome.Line143;
			t929Row.Line5 = this.userNetIncome.Line236;
			t929Row.Line6 = t929Row.Line4;
			t929Row.Line7 = this.Sub(t929Row.Line5, t929Row.Line6);
			// Line8 is 375 per unit of Line8_1, e.g. 52 gives 19500.
			t929Row.Line8 = t929Row.Line8_1 * 375.0;
			// Takes the smaller of Line7 and Line8 and then caps it at 15000. With Line7 20000 and
			// Line8 19500, the result is 19500, capped to 15000.
			t929Row.Line9 = ((t929Row.Line7 < t929Row.Line8) ? t929Row.Line7 : t929Row.Line8);
			if (t929Row.Line9 > 15000.0)
			{
				t929Row.Line9 = 15000.0;
			}
			t929Row.Line10 = t929Row.Line4 + t929Row.Line9;
			// The amount claimed is Line3, limited to Line10, and is passed to net income Line215.
			t929Row.Line11 = t929Row.Line3;
			if (t929Row.Line11 > t929Row.Line10)
			{
				t929Row.Line11 = t929Row.Line10;
			}
			this.userNetIncome.Line215 = t929Row.Line11;
		}
		#endregion
		
		#region TaxCalc.exe.Form.Wage
		private void ProcessT936()
		{
			TaxDataRep.UserSchedule3Row userSchedule3Row = this.engMgr.DataCache.UserSchedule3.Rows[this.rowId] as TaxDataRep.UserSchedule3Row;
			TaxDataRep.T936Row t936Row = this.engMgr.DataCache.T936.Rows[this.rowId] as TaxDataRep.T936Row;
			if (t936Row == null)
			{
				return;
			}
			t936Row.LA1 = userSchedule3Row.Line199;
			t936Row.LA2 = userSchedule3Row.Line173;
			// The combined amount is floored at zero, and LA4 keeps only a non-negative LA1.
			t936Row.LA3 = t936Row.LA1 + t936Row.LA2;
			if (t936Row.LA3 < 0.0)
			{
				t936Row.LA3 = 0.0;
			}
			t936Row.LA4 = ((!(t936Row.LA1 >= 0.0)) ? 0.0 : t936Row.LA1);
			t936Row.LA5 = userSchedule3Row.Line107 + userSchedule3Row.Line110 + userSchedule3Row.Line124;
			// LA6 draws two values from the T2017 table only when Schedule 3 Line192 is non-zero.
			if (this.Nzero(userSchedule3Row.Line192))
			{
				t936Row.LA6 = this.GetValue(this.engMgr.DataCache.T2017, "l2962") + this.GetValue(this.engMgr.DataCache.T2017, "l3224");
			}
			else
			{
				t936Row.LA6 = 0.0;
			}
			t936Row.LA7 = t936Row.LA5 + t936Row.LA6;
			if (t936Row.LA7 < 0.0)
			{
				t936Row.LA7 = 0.0;
			}
			// Half of the floored LA7 total is taken off LA4 to give LA9, and LA10 is then the
			// smaller of LA3 and LA9.
			t936Row.LA8 = t936Row.LA7 * 0.5;
			t936Row.LA9 = this.Sub(t936Row.LA4, t936Row.LA8);
			t936Row.LA10 = t936Row.LA3;
			if (t936Row.LA10 > t936Row.LA9)
			{
				t936Row.LA10 = t936Row.LA9;
			}
			// LA11 through LA13 come from T3 slips; LA15 deducts half of LA13 from LA10.
			t936Row.LA11 = this.GetT3Value("l2800");
			t936Row.LA12 = this.GetT3Value("l3350b1") + this.GetT3Value("l3400");
			t936Row.LA13 = this.Sub(t936Row.LA11, t936Row.LA12);
			t936Row.LA14 = t936Row.LA13 * 0.5;
			t936Row.LA15 = this.Sub(t936Row.LA10, t936Row.LA14);
			t936Row.Line1 = this.userNetIncome.Line221;
			t936Row.Line2 = ((!(this.userIncome.Line126 < 0.0)) ? 0.0 : (0.0 - this.userIncome.Line126));
			t936Row.Line3 = ((!(this.userIncome.Line122 < 0.0)) ? 0.0 : (0.0 - this.userIncome.Line122));
			t936Row.Line4 = this.userTaxableIncome.Line251;
			t936Row.Line5 = this.userNetIncome.Line224 * 0.5;
			// Line7 is LA15 capped at taxable income Line253; Line13 below takes LA15 uncapped.
			t936Row.Line7 = t936Row.LA15;
			if (t936Row.Line7 > this.userTaxableIncome.Line253)
			{
				t936Row.Line7 = this.userTaxableIncome.Line253;
			}
			t936Row.LineA = t936Row.Line1 + t936Row.Line2 + t936Row.Line3 + t936Row.Line4 + t936Row.Line5 + t936Row.Line6 + t936Row.Line7;
			t936Row.Line8 = this.userIncome.Line120 + this.userIncome.Line121;
			t936Row.Line9 = ((!(this.userIncome.Line126 > 0.0)) ? 0.0 : this.userIncome.Line126);
			t936Row.Line10 = ((!(this.userIncome.Line122 > 0.0)) ? 0.0 : this.userIncome.Line122);
			t936Row.Line13 = t936Row.LA15;
			t936Row.Line12 = this.GetValue(this.engMgr.DataCache.UserT1Line130, "Line130_e13") + t936Row.Line12_1;
			t936Row.Line11 = this.GetValue(this.engMgr.DataCache.UserT1Line130, "Line130_ae13") + t936Row.Line11_1;
			t936Row.LineB = t936Row.Line8 + t936Row.Line9 + t936Row.Line10 + t936Row.Line11 + t936Row.Line12 + t936Row.Line13;
			t936Row.Line14 = t936Row.LineA;
			t936Row.Line16 = t936Row.Line14 + t936Row.Line15;
			t936Row.Line17 = t936Row.LineB;
			t936Row.Line19 = t936Row.Line17 + t936Row.Line18;
			t936Row.L5334 = t936Row.LA11;
			t936Row.L5365 = t936Row.LA13;
			// When LA13 rounds to zero but LA11 does not, L5365 is forced to 1.0.
			if (this.ZeroDol(t936Row.L5365) && this.NzeroDol(t936Row.L5334))
			{
				t936Row.L5365 = 1.0;
			}
			t936Row.LineC = this.Sub(t936Row.Line16, t936Row.Line19);
			// Runs the T936 form processor after the row is filled; its returned string is not
			// used.
			TaxFormProcessor procByForm = this.engMgr.GetProcessor("T936", 0);
			if (procByForm != null)
			{
				string text = procByForm.ProcessForm();
			}
		}
		#endregion

		#region TaxCalc.exe.Form.ProcessTL2
		private void ProcessTL2()
		{
			TaxDataRep.TL2Row tl2Row = this.engMgr.DataCache.TL2.Rows[this.rowId] as TaxDataRep.TL2Row;
			TaxDataRep.TL2_1Row tl2_1Row = this.engMgr.DataCache.TL2_1.Rows[this.rowId] as TaxDataRep.TL2_1Row;
			if (tl2Row == null)
			{
				return;
			}
			// The TL2 row reads TL2_1 at the same rowId for its second and fourth sums.
			tl2Row.year = taxYearText;
			double num = 0.0;
			// Sums seven columns whose names are built from the loop index, e.g. i = 3 reads
			// "L853". The later loops read "L85x3", "L853t" and "L85x3t".
			for (int i = 1; i <= 7; i++)
			{
				num += this.ToDbl(tl2Row["L85"+i]);
			}
			tl2Row.L_i = num;
			num = 0.0;
			for (int j = 1; j <= 7; j++)
			{
				num += this.ToDbl(tl2_1Row["L85"+j+"t"]);
			}
			tl2Row.L_iii = num;
			tl2Row.L8523 = tl2Row.L_i;
			tl2Row.L8528 = tl2Row.L_iii;
			num = 0.0;
			for (int k = 1; k <= 7; k++)
			{
				num += this.ToDbl(tl2Row["L85x"+k]);
			}
			// The chained assignment stores the same sum in both L_ii and Line7, and likewise in
			// L_iv and Line8 below.
			tl2Row.L_ii = (tl2Row.Line7 = num);
			num = 0.0;
			for (int l = 1; l <= 7; l++)
			{
				num += this.ToDbl(tl2_1Row["L85x"+l+"t"]);
			}
			tl2Row.L_iv = (tl2Row.Line8 = num);
			tl2Row.Line3_1 = this.Sub(tl2Row.L8523, tl2Row.Line2);
			// Half of the first remainder and 80% of the second are kept; Line12 adds both to
			// L9200.
			tl2Row.Line3 = this.DolMultiply(tl2Row.Line3_1, 0.5);
			tl2Row.Line6_1 = this.Sub(tl2Row.L8528, tl2Row.Line5);
			tl2Row.Line6 = this.DolMultiply(tl2Row.Line6_1, 0.8);
			tl2Row.Line9 = tl2Row.Line7 + tl2Row.Line8;
			tl2Row.L9200 = this.Sub(tl2Row.Line9, tl2Row.Line10);
			tl2Row.Line12 = tl2Row.Line3 + tl2Row.Line6 + tl2Row.L9200;
		}
		#endregion
		
		#region TaxCalc.exe.Form.ProcessT2017
		private void ProcessT2017()
		{
			TaxDataRep.T2017Row t2017Row = this.engMgr.DataCache.T2017.Rows[this.rowId] as TaxDataRep.T2017Row;
			if (t2017Row == null)
			{
				return;
			}
			t2017Row.L_A = this.Sub(t2017Row.L6680, t2017Row.L6681);
			// L_B and L_E use plain subtraction and may go negative, unlike the lines computed
			// with Sub.
			t2017Row.L_B = t2017Row.L6708 - t2017Row.L6684;
			t2017Row.L6683 = t2017Row.L_A + t2017Row.L_B;
			t2017Row.L_D = this.Sub(t2017Row.L6687, t2017Row.L6688);
			t2017Row.L_E = t2017Row.L6709 - t2017Row.L6685;
			t2017Row.L_F = t2017Row.L_D + t2017Row.L_E;
			t2017Row.L_G = t2017Row.L6691 - t2017Row.L6692;
			t2017Row.L6701 = t2017Row.L6696 - t2017Row.L6699;
			t2017Row.L6702 = t2017Row.L6683 + t2017Row.L_F + t2017Row.L_G + t2017Row.L6701;
			t2017Row.L6706 = t2017Row.L6702 + t2017Row.L6703;
			// The total is copied into the T1252F form's L6706 field.
			this.SetValue("T1252F", "L6706", t2017Row.L6706);
		}
		#endregion
		
		#region TaxCalc.exe.Form.ProcessT1170andT1252
		private void ProcessT1170T1252()
		{
			TaxDataRep.T1170Row t1170Row = this.engMgr.DataCache.T1170.Rows[this.rowId] as TaxDataRep.T1170Row;
			if (t1170Row == null)
			{
				return;
			}
			// Part A has three columns and part B four. Each column's LA5 is LA2 reduced by LA3 +
			// LA4 through Sub.
			t1170Row.LA5_1 = this.Sub(t1170Row.LA2_1, t1170Row.LA3_1 + t1170Row.LA4_1);
			t1170Row.LA5_2 = this.Sub(t1170Row.LA2_2, t1170Row.LA3_2 + t1170Row.LA4_2);
			t1170Row.LA5_3 = this.Sub(t1170Row.LA2_3, t1170Row.LA3_3 + t1170Row.LA4_3);
			// Prorates each column by LA6 / LA2, with 0 used when LA2 is zero. Example: LA5 800,
			// LA6 250, LA2 1000 gives LA7 = 200.
			if (this.Nzero(t1170Row.LA2_1))
			{
				t1170Row.LA7_1 = t1170Row.LA5_1 * t1170Row.LA6_1 / t1170Row.LA2_1;
			}
			else
			{
				t1170Row.LA7_1 = 0.0;
			}
			if (this.Nzero(t1170Row.LA2_2))
			{
				t1170Row.LA7_2 = t1170Row.LA5_2 * t1170Row.LA6_2 / t1170Row.LA2_2;
			}
			else
			{
				t1170Row.LA7_2 = 0.0;
			}
			if (this.Nzero(t1170Row.LA2_3))
			{
				t1170Row.LA7_3 = t1170Row.LA5_3 * t1170Row.LA6_3 / t1170Row.LA2_3;
			}
			else
			{
				t1170Row.LA7_3 = 0.0;
			}
			t1170Row.LA8_1 = this.Sub(t1170Row.LA5_1, t1170Row.LA7_1);
			t1170Row.LA8_2 = this.Sub(t1170Row.LA5_2, t1170Row.LA7_2);
			t1170Row.LA8_3 = this.Sub(t1170Row.LA5_3, t1170Row.LA7_3);
			// L6823 totals the prorated parts, Line1 totals the remainders, and L6822 totals the
			// column amounts.
			t1170Row.L6823 = t1170Row.LA7_1 + t1170Row.LA7_2 + t1170Row.LA7_3;
			t1170Row.Line1 = t1170Row.LA8_1 + t1170Row.LA8_2 + t1170Row.LA8_3;
			t1170Row.L6822 = t1170Row.LA2_1 + t1170Row.LA2_2 + t1170Row.LA2_3;
			t1170Row.LB5_1 = this.Sub(t1170Row.LB2_1, t1170Row.LB3_1 + t1170Row.LB4_1);
			t1170Row.LB5_2 = this.Sub(t1170Row.LB2_2, t1170Row.LB3_2 + t1170Row.LB4_2);
			t1170Row.LB5_3 = this.Sub(t1170Row.LB2_3, t1170Row.LB3_3 + t1170Row.LB4_3);
			t1170Row.LB5_4 = this.Sub(t1170Row.LB2_4, t1170Row.LB3_4 + t1170Row.LB4_4);
			if (this.Nzero(t1170Row.LB2_1))
			{
				t1170Row.LB7_1 = t1170Row.LB5_1 * t1170Row.LB6_1 / t1170Row.LB2_1;
			}
			else
			{
				t1170Row.LB7_1 = 0.0;
			}
			if (this.Nzero(t1170Row.LB2_2))
			{
				t1170Row.LB7_2 = t1170Row.LB5_2 * t1170Row.LB6_2 / t1170Row.LB2_2;
			}
			else
			{
				t1170Row.LB7_2 = 0.0;
			}
			if (this.Nzero(t1170Row.LB2_3))
			{
				t1170Row.LB7_3 = t1170Row.LB5_3 * t1170Row.LB6_3 / t1170Row.LB2_3;
			}
			else
			{
				t1170Row.LB7_3 = 0.0;
			}
			if (this.Nzero(t1170Row.LB2_4))
			{
				t1170Row.LB7_4 = t1170Row.LB5_4 * t1170Row.LB6_4 / t1170Row.LB2_4;
			}
			else
			{
				t1170Row.LB7_4 = 0.0;
			}
			t1170Row.LB8_1 = this.Sub(t1170Row.LB5_1, t1170Row.LB7_1);
			t1170Row.LB8_2 = this.Sub(t1170Row.LB5_2, t1170Row.LB7_2);
			t1170Row.LB8_3 = this.Sub(t1170Row.LB5_3, t1170Row.LB7_3);
			t1170Row.LB8_4 = this.Sub(t1170Row.LB5_4, t1170Row.LB7_4);
			t1170Row.L6825 = t1170Row.LB7_1 + t1170Row.LB7_2 + t1170Row.LB7_3 + t1170Row.LB7_4;
			t1170Row.Line2 = t1170Row.LB8_1 + t1170Row.LB8_2 + t1170Row.LB8_3 + t1170Row.LB8_4;
			t1170Row.L6824 = t1170Row.LB2_1 + t1170Row.LB2_2 + t1170Row.LB2_3 + t1170Row.LB2_4;
			// Only a positive net total is pushed to T1170F; otherwise both target fields are
			// zeroed. The column total L6822 is written into the field named L6823.
			if (t1170Row.Line1 > 0.0)
			{
				this.SetValue("T1170F", "L6115", t1170Row.Line1);
				this.SetValue("T1170F", "L6823", t1170Row.L6822);
			}
			else
			{
				this.SetValue("T1170F", "L6115", 0.0);
				this.SetValue("T1170F", "L6823", 0.0);
			}
			if (t1170Row.Line2 > 0.0)
			{
				this.SetValue("T1252F", "L6155", t1170Row.Line2);
				this.SetValue("T1252F", "L6825", t1170Row.L6824);
			}
			else
			{
				this.SetValue("T1252F", "L6155", 0.0);
				this.SetValue("T1252F", "L6825", 0.0);
			}
			// T1252F is processed before T1170F, each only when a processor exists, and the
			// results are discarded.
			TaxFormProcessor procByForm = this.engMgr.GetProcessor("T1252F", 0);
			if (procByForm != null)
			{
				string text = procByForm.ProcessForm();
			}
			procByForm = this.engMgr.GetProcessor("T1170F", 0);
			if (procByForm != null)
			{
				string text2 = procByForm.ProcessForm();
			}
		}
		#endregion

		#region TaxCalc.exe.Form.EntrRes1252
		private void EntrRes1252()
		{
			// Reruns the T1252F processor alone, with no row work of its own.
			TaxFormProcessor procByForm = this.engMgr.GetProcessor("T1252F", 0);
			if (procByForm != null)
			{
				string text = procByForm.ProcessForm();
			}
		}
		#endregion

		#region TaxCalc.exe.Form.SelfEmployRes
		private void SelfEmployRes()
		{
			TaxDataRep.T1172Row t1172Row = this.engMgr.DataCache.T1172.Rows[this.rowId] as TaxDataRep.T1172Row;
			if (t1172Row == null)
			{
				return;
			}
			// With a full name, the name sits on its own line between the street address and the
			// city. Without one, a single line break separates them. The address is only rebuilt
			// when FullAddress is set.
			string text = "\r\n";
			if (this.GetString(this.userInfo, "FullName").Length != 0)
			{
				text = "\r\n" + this.GetString(this.userInfo, "FullName") + "\r\n";
			}
			if (!this.userInfo.IsFullAddressNull())
			{
				t1172Row.Adress = this.userInfo.FullAddress + text + this.userInfo.City + "  " + this.userInfo.ProvTerr + "\r\n" + this.userInfo.PostalCode;
			}
			// Line7 is Line1 limited first by Line2 and then by the 50000 room left after Line5.
			// Example: Line1 60000, Line2 70000, Line5 0 gives Line7 50000, Line8 10000, Line10
			// 2000.
			t1172Row.Line4 = 50000.0;
			t1172Row.Line3 = t1172Row.Line1;
			if (t1172Row.Line3 > t1172Row.Line2)
			{
				t1172Row.Line3 = t1172Row.Line2;
			}
			t1172Row.Line6 = t1172Row.Line4 - t1172Row.Line5;
			t1172Row.Line7 = t1172Row.Line3;
			if (t1172Row.Line7 > t1172Row.Line6)
			{
				t1172Row.Line7 = t1172Row.Line6;
			}
			t1172Row.Line8 = t1172Row.Line1 - t1172Row.Line7;
			t1172Row.Line10 = t1172Row.Line8 * 0.2;
			this.userNetFederalTax.Line418_1 = t1172Row.Line10;
			// When Line10 is zero, the 20% of Line11 replaces it as the federal amount.
			if (this.Zero(t1172Row.Line10))
			{
				t1172Row.Line13 = t1172Row.Line11 * 0.2;
				this.userNetFederalTax.Line418_1 = t1172Row.Line13;
			}
			// With provinceFlag set, the federal line is overwritten with 60% of whichever amount
			// was used above.
			if (provinceFlag)
			{
				if (!this.Zero(t1172Row.Line10))
				{
					t1172Row.Line14 = t1172Row.Line10;
				}
				else
				{
					t1172Row.Line14 = t1172Row.Line13;
				}
				t1172Row.Line16 = t1172Row.Line14 * 0.6;
				this.userNetFederalTax.Line418_1 = t1172Row.Line16;
			}
		}
		#endregion

		#region TaxCalc.exe.Form.ExpAllMax
		private double ExpAllMax()
		{
			double num = 0.0;
			// Each dependant's Adp is capped separately at AdoptionExpFedMax before being added; a
			// null Adp is skipped.
			foreach (DataRow dataRow in this.engMgr.DataCache.Dependant.Rows)
			{
				TaxDataRep.DependantRow dependantRow = dataRow as TaxDataRep.DependantRow;
				if (!dependantRow.IsAdpNull())
				{
					if (dependantRow.Adp > TaxGlobalContants.AdoptionExpFedMax)
					{
						num += TaxGlobalContants.AdoptionExpFedMax;
					}
					else
					{
						num += dependantRow.Adp;
					}
				}
			}
			return num;
		}
		#endregion

		#region TaxCalc.exe.Form.IsDependAge
		/// <summary>
		/// Wrapper for callers that do not need the age.
		/// </summary>
		private bool IsDependAge(string C)
		{
			int M = 0;
			return this.IsDependAge(C, out M);
		}
		/// <summary>
		/// Only the first dependant whose fname matches is examined. Age is TAX_YEAR minus the
		/// first four characters of an eight-character dob. A missing, short or unparsable dob
		/// leaves M at 0. Returns true when that dependant has no address (null or empty), and
		/// false when no name matches.
		/// </summary>
		private bool IsDependAge(string C, out int M)
		{
			M = 0;
			foreach (DataRow dataRow in this.engMgr.DataCache.Dependant.Rows)
			{
				TaxDataRep.DependantRow dependantRow = dataRow as TaxDataRep.DependantRow;
				if (!dependantRow.IsfnameNull() && dependantRow.fname.Equals(C))
				{
					if (!dependantRow.IsdobNull() && dependantRow.dob.Length == 8)
					{
						try
						{
							M = TaxEngineManager.TAX_YEAR - Convert.ToInt32(dependantRow.dob.Substring(0, 4));
						}
						catch (Exception)
						{
						}
					}
					return dependantRow.IsaddrNull() || dependantRow.addr.Length == 0;
				}
			}
			return false;
		}
		#endregion

		#region TaxCalc.exe.Form.EligibleDepend
		/// <summary>
		/// A dependant that passes neither test below does not end the search, so a later dependant
		/// with the same name can still qualify.
		/// </summary>
		protected bool EligibleDepend(string fname)
		{
			foreach (DataRow dataRow in engMgr.DataCache.Dependant.Rows)
			{
				TaxDataRep.DependantRow drow = dataRow as TaxDataRep.DependantRow;
				if (!drow.IsfnameNull() && drow.fname.Equals(fname))
				{
					int age = 0;
					if (!drow.IsdobNull() && drow.dob.Length == 8)
					{
						try
						{
							age = TaxEngineManager.TAX_YEAR - Convert.ToInt32(drow.dob.Substring(0, 4));
						}
						catch (System.Exception)
						{
						}
					}
					// out if relationship is student, age less then 18
					// and OR age grater than 18 and infirm
					if (!drow.IsrelatNull() && IsStudent(drow.relat))
					{
						// A missing or unparsable dob leaves age 0, which passes this test.
						if (age <= 18)
							return true;
						if (!drow.IsinfirmNull() && (drow.infirm.Equals("Yes") || drow.infirm.Equals("1")))
						{
							return true;
						}
						else
							return false;
					}
					// out if relationship is other
					// or relationship is not filled
					if (drow.IsrelatNull() || IsNS(drow.relat))
					{
						return true;
					}
				}
			}
			return false;
		}
		#endregion

		#region TaxCalc.exe.Form.DependExp
		protected double DependExp(string fname, out double L6794)
		{
			return DependExp(fname, false, out L6794);
		}
		protected double DependExp(string fname)
		{
			return DependExp(fname, false);
		}
		/// <summary>
		/// Returns the age of the first matching dependant whose dob parses, searching on past any
		/// that do not, and 0 if none do.
		/// </summary>
		protected int DependAge(string fname)
		{
			foreach(DataRow dataRow in engMgr.DataCache.Dependant.Rows)
			{
				TaxDataRep.DependantRow drow = dataRow as TaxDataRep.DependantRow;
				if (!drow.IsfnameNull() && drow.fname.Equals(fname))
				{
					if (!drow.IsdobNull() && drow.dob.Length == 8)
					{
						try
						{
							return TaxEngineManager.TAX_YEAR - Convert.ToInt32(drow.dob.Substring(0, 4));
						}
						catch (System.Exception)
						{
						}
					}
				}
			}
			return 0;
		}

		protected double DependExp(string fname, bool ForQC)
		{
			double L6794;
			return DependExp(fname, ForQC, out L6794);
		}
		/// <summary>
		/// A null fname totals every expense row whose dependant has no address, and also adds rows
		/// for dependants aged 6 or under (including age 0 from a missing dob) into L6794. A given
		/// fname totals only that name's rows and skips the address test. ForQC selects the exp
		/// minus exp_qc total, which is also stored per row in exp_qcT.
		/// </summary>
		protected double DependExp(string fname, bool ForQC, out double L6794)
		{
			double currentYearDependExp = 0.0;
			double firstYearDependExp = 0.0;
			double currentYearDependExpQC = 0.0;
			L6794 = 0.0;

			bool isNewBrunswick = this.ProvSymbol.Equals("NB");
			int row = 0;

			foreach (DataRow dataRow in this.engMgr.DataCache.DependExp.Rows)
			{
				TaxDataRep.DependExpRow dependExpRow = dataRow as TaxDataRep.DependExpRow;
				// Rows without a name or amount are skipped before the row counter advances, so
				// they do not count toward the eight below.
				if (dependExpRow == null || dependExpRow.IsfnameNull() || dependExpRow.IsexpNull())
				{
					continue;
				}
				int num2 = 0;
				if (fname == null)
				{
					if (this.IsDependAge(dependExpRow.fname, out num2))
					{
						currentYearDependExp += dependExpRow.exp;
						if (num2 <= 6)
						{
							L6794 += dependExpRow.exp;
						}
						dependExpRow.exp_qcT = this.Sub(dependExpRow.exp, dependExpRow.exp_qc);
						currentYearDependExpQC += dependExpRow.exp_qcT;
					}
				}
				else if (fname.Equals(dependExpRow.fname))
				{
					currentYearDependExp += dependExpRow.exp;
					dependExpRow.exp_qcT = this.Sub(dependExpRow.exp, dependExpRow.exp_qc);
					currentYearDependExpQC += dependExpRow.exp_qcT;
				}
				// row++ is evaluated first, so the counter advances for every counted row in any
				// province. For NB, firstYearDependExp holds the QC total after the eighth counted
				// row, whether or not those rows matched.
				if (row++ <= 7 && isNewBrunswick)
				{
					firstYearDependExp = currentYearDependExpQC;
				}
			}
			if (isNewBrunswick)
			{
				// Stores the QC amounts from counted rows beyond the eighth. Example: ten matching
				// rows of 100 each give 1000 - 800 = 200.
				this.engMgr.SetData("UserSchedule1", "N18530", currentYearDependExpQC - firstYearDependExp);
			}
			if (ForQC)
			{
				return currentYearDependExpQC;
			}
			return currentYearDependExp;
		}
		#endregion

		#region TaxCalc.exe.Spouse.IsO
		/// <summary>
		/// Returns false only for the listed codes and true for anything else, null included. The
		/// table is built once and cached in JR, and every value is 0, so any key found satisfies
		/// the check.
		/// </summary>
		private bool IsO(string C)
		{
			if (C != null)
			{
				Dictionary<string, int> dictionary = JR;
				if (dictionary == null)
				{
					dictionary = new Dictionary<string, int>(15);
					dictionary.Add("01", 0);
					dictionary.Add("05", 0);
					dictionary.Add("23", 0);
					dictionary.Add("24", 0);
					dictionary.Add("25", 0);
					dictionary.Add("34", 0);
					dictionary.Add("47", 0);
					dictionary.Add("48", 0);
					dictionary.Add("49", 0);
					dictionary.Add("56", 0);
					dictionary.Add("57", 0);
					dictionary.Add("67", 0);
					dictionary.Add("79", 0);
					dictionary.Add("81", 0);
					dictionary.Add("89", 0);
					JR = dictionary;
				}
				int num;
				if (JR.TryGetValue(C, out num) && num == 0)
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		#region TaxCalc.exe.Spouse.IsNull
		/// <summary>
		/// True for null, empty, or any of the four listed codes.
		/// </summary>
		private bool IsNull(string C)
		{
			if (string.IsNullOrEmpty(C))
			{
				return true;
			}
			return C == "50" || C == "60" || C == "61" || C == "63";
		}
		#endregion

		#region TaxCalc.exe.Spouse.IsNS
		/// <summary>
		/// Same pattern as IsO with a smaller set cached in DR: listed codes give false, others and
		/// null give true.
		/// </summary>
		private bool IsNS(string C)
		{
			if (C != null)
			{
				Dictionary<string, int> dictionary = DR;
				if (dictionary == null)
				{
					dictionary = new Dictionary<string, int>(7);
					dictionary.Add("25", 0);
					dictionary.Add("34", 0);
					dictionary.Add("56", 0);
					dictionary.Add("57", 0);
					dictionary.Add("79", 0);
					dictionary.Add("81", 0);
					dictionary.Add("89", 0);
					DR = dictionary;
				}
				int num;
				if (DR.TryGetValue(C, out num) && num == 0)
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		#region TaxCalc.exe.Spouse.IsStudent
		/// <summary>
		/// The reverse pattern, using the set cached in VR: true only for a listed code, false for
		/// null or anything else.
		/// </summary>
		private bool IsStudent(string C)
		{
			if (C != null)
			{
				Dictionary<string, int> dictionary = VR;
				if (dictionary == null)
				{
					dictionary = new Dictionary<string, int>(16);
					dictionary.Add("01", 0);
					dictionary.Add("05", 0);
					dictionary.Add("23", 0);
					dictionary.Add("24", 0);
					dictionary.Add("25", 0);
					dictionary.Add("34", 0);
					dictionary.Add("47", 0);
					dictionary.Add("48", 0);
					dictionary.Add("49", 0);
					dictionary.Add("57", 0);
					dictionary.Add("63", 0);
					dictionary.Add("67", 0);
					dictionary.Add("79", 0);
					dictionary.Add("81", 0);
					dictionary.Add("89", 0);
					dictionary.Add("97", 0);
					VR = dictionary;
				}
				int num;
				if (VR.TryGetValue(C, out num) && num == 0)
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#region TaxCalc.exe.Form.IsMarriedForT778
		public bool IsMariedForT778
		{
			get
			{
				// True for linked returns or a MaritalStatus of "1" or "2"; any other status gives
				// false.
				if (this.engMgr.IsLinkedReturns || this.userInfo.MaritalStatus.Equals("1") || this.userInfo.MaritalStatus.Equals("2"))
				{
					return true;
				}
				return false;
			}
		}
		#endregion
	}
}
