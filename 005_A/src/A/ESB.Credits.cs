/*
 * Computes a chain of credit and reduction amounts for one return. It reads typed rows from the CD
 * and L.RQ data sets, keeps intermediate values in OD fields and writes final figures into FD.
 * Most methods copy inputs into OD, combine them through LU and PU, then clamp the result against
 * floors, caps or bracket bounds. The PGK getter is a larger pass that fills the TP_D462 row: it
 * calls DMK, XEK, SMK, NEK and NGK, and reads each one's output only after the call, so reading it
 * changes state. NI(string, string, int) routes change keys to the matching step methods, and EP
 * runs those steps in a fixed order.
 */
namespace A
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime;
	using System.Xml.Serialization;
	using System.Xml.Schema;
	using SeriousBit.Licensing;
	using System.Management;
	using System.Collections;
	using System.Data.Common;
	using System.Collections.Specialized;
	using ZenleRex.TaxEngine2014;
	
	
	public partial class ESB : MSB
	{
		
		/// <summary>
		/// Builds two running totals in OD: EQ from eight parts and JQ from four. It combines them
		/// into UQ and VQ, then derives OC as CC minus YC. DQ, GQ, MQ and NQ are not assigned here,
		/// so they add whatever values OD holds when this runs.
		/// </summary>
		private void AGK()
		{
			ZenleRex.TaxEngine2014.TaxQCDataRep.RXR d250Row = ((ZenleRex.TaxEngine2014.TaxQCDataRep.RXR)(this.CD.TP_D250.Rows[0]));
			ZenleRex.TaxEngine2014.TaxQCDataRep.OXR d297Row = ((ZenleRex.TaxEngine2014.TaxQCDataRep.OXR)(this.CD.TP_D297.Rows[0]));
			this.OD.QQ = this.FD.CB;
			this.OD.CQ = this.LU(this.OD.QQ, this.CY);
			this.OD.FQ = this.FD.GQ;
			this.OD.YQ = d250Row.N;
			this.OD.OQ = this.PU(this.FD.FC, this.FD.WC);
			this.OD.WQ = d297Row.B + d297Row.XK;
			this.OD.EQ = (((((((this.OD.CQ + this.OD.DQ) 
						+ this.OD.FQ) 
						+ this.OD.YQ) 
						+ this.OD.OQ) 
						+ this.OD.WQ) 
						+ this.OD.GQ) 
						+ this.OD.MQ);
			this.OD.AQ = this.FD.LZ;
			this.OD.HQ = (this.FD.PZ + this.FD.NZ);
			this.OD.SQ = this.PU(this.OD.AQ, this.OD.HQ);
			this.OD.TQ = this.LU(this.FD.OQ, this.RY);
			this.OD.LQ = this.DY;
			this.OD.JQ = ((((this.OD.SQ + this.OD.TQ) 
						+ this.OD.NQ) 
						+ this.OD.LQ));
			this.OD.UQ = this.PU(this.OD.EQ, this.OD.JQ);
			this.OD.VQ = this.LU(this.OD.UQ, this.FY);
			this.OD.XC = this.FD.ND;
			this.OD.KC = this.FD.PD;
			this.OD.ZC = this.PU(this.OD.XC, this.OD.KC);
			this.OD.CC = this.PU(this.OD.VQ, this.OD.ZC);
			this.OD.DC = this.FD.WF;
			this.OD.FC = this.FD.GF;
			this.OD.YC = this.PU(this.OD.DC, this.OD.FC);
			this.OD.OC = (this.OD.CC - this.OD.YC);
		}
		
		/// <summary>
		/// A month count from RC381 or FS8Q, taken as a fraction of a year (6 months gives 0.5),
		/// scales lineRow.KK into WC. A chain of caps and floors then produces OR and WR.
		/// </summary>
		private void HGK()
		{
			ZenleRex.TaxEngine2014.TaxQCDataRep.NUC le35Row = ((ZenleRex.TaxEngine2014.TaxQCDataRep.NUC)(this.CD.LE35.Rows[0]));
			ZenleRex.TaxEngine2014.TaxQCDataRep.TXR lineRow = ((ZenleRex.TaxEngine2014.TaxQCDataRep.TXR)(this.CD.TP_L.Rows[0]));
			ZenleRex.TaxEngine2014.TaxDataRep.GKQ rc381Row = ((ZenleRex.TaxEngine2014.TaxDataRep.GKQ)(this.L.RQ.RC381.Rows[this.U]));
			ZenleRex.TaxEngine2014.TaxDataRep.EVB fs8Row = ((ZenleRex.TaxEngine2014.TaxDataRep.EVB)(this.L.RQ.FS8Q.Rows[this.U]));
			double months = 0;
			if ((rc381Row.Q > 0))
			{
				months = rc381Row.Q;
			}
			// This check runs after the RC381 one, so a positive FS8Q value replaces the RC381
			// month count. If neither value is positive, months stays 0.
			if ((fs8Row.B > 0))
			{
				months = fs8Row.B;
			}
			this.OD.WC = this.LU(lineRow.KK, (months / 12));
			if ((this.OD.WC < 0))
			{
				this.OD.WC = 0;
			}
			this.OD.MC = le35Row.ZK;
			this.OD.EC = this.FD.HK;
			this.OD.HC = this.LU(this.OD.EC, this.YY);
			this.OD.SC = this.OY;
			this.OD.TC = (this.OD.HC + this.OD.SC);
			this.OD.NC = this.FD.IK;
			// BR is NC capped at TC, but only when NJ reports false for FD.HK. Otherwise it is
			// forced to 0.
			if (!this.NJ(this.FD.HK))
			{
				this.OD.BR = this.OD.NC;
				if ((this.OD.BR > this.OD.TC))
				{
					this.OD.BR = this.OD.TC;
				}
			}
			else
			{
				this.OD.BR = 0;
			}
			this.OD.QR = ((this.OD.WC + lineRow.DK) 
						+ (this.OD.MC + this.OD.BR));
			if (this.ZU(this.OD.QR, this.WY))
			{
				this.OD.QR = this.WY;
			}
			this.OD.CR = this.GY;
			this.OD.DR = this.PU(this.OD.QR, this.OD.CR);
			this.OD.FR = this.LU(this.OD.DR, this.MY);
			if ((this.OD.FR > this.EY))
			{
				this.OD.FR = this.EY;
			}
			this.OD.YR = this.LU(this.OD.EC, this.AY);
			this.OD.OR = this.PU(this.OD.FR, this.OD.YR);
			if ((this.OD.OR <= this.SY))
			{
				this.OD.OR = 0;
			}
			// The else branch repeats the QR to OR chain with lineRow.DK left out of the base, so
			// WR is built from a second, separate result in that case. The same caps apply: WY on
			// the base, EY on the reduction and the SY floor.
			if (this.NJ(lineRow.DK))
			{
				this.OD.WR = this.LU(this.OD.OR, this.HY);
			}
			else
			{
				double baseAmount = ((this.OD.WC + this.OD.MC) 
							+ this.OD.BR);
				if (this.ZU(baseAmount, this.WY))
				{
					baseAmount = this.WY;
				}
				double reduction = this.LU(this.PU(baseAmount, this.OD.CR), this.MY);
				if ((reduction > this.EY))
				{
					reduction = this.EY;
				}
				double credit = this.PU(reduction, this.LU(this.OD.EC, this.AY));
				if ((credit <= this.SY))
				{
					credit = 0;
				}
				this.OD.WR = this.LU(credit, this.HY);
			}
			if ((this.TJ(this.OD.GC) 
						&& (this.OD.OR > this.SY)))
			{
				this.FD.RY = DER.Z(390);
			}
			else
			{
				this.FD.RY = DER.Z(467);
			}
			// TQK runs only when JC matches the key and NJ reports true for PK or TK. KMK ends
			// with the same JC test.
			if ((this.NJ(this.AK.PK) 
						|| this.NJ(this.AK.TK)))
			{
				if (this.JC.Equals(DER.Z(15141)))
				{
					this.TQK();
				}
			}
		}
		
		/// <summary>
		/// Decides whether an exclusion applies, recording its code in FD.HY and setting FD.AY to
		/// 0. Otherwise it picks one of three income tiers on GD. All OD intermediates are zeroed
		/// first, so fields of the tiers not taken read 0 afterwards.
		/// </summary>
		private void SGK()
		{
			ZenleRex.TaxEngine2014.TaxQCDataRep.ZXR d148Row = ((ZenleRex.TaxEngine2014.TaxQCDataRep.ZXR)(this.CD.TP_D148.Rows[0]));
			this.OD.GD = this.FD.VQ;
			this.OD.ED = 18175;
			this.OD.ND = 40390;
			this.OD.ZF = 131260;
			this.OD.SD = 0;
			this.OD.VD = 100;
			this.OD.CF = 200;
			double maxCredit = 1000;
			this.OD.MD = (this.OD.AD = (this.OD.HD = (this.OD.TD = 0)));
			this.OD.PD = (this.OD.JD = (this.OD.UD = (this.OD.XF = 0)));
			this.OD.KF = (this.OD.BF = (this.OD.QF = (this.OD.RF = 0)));
			bool excluded = false;
			int age = this.OJ();
			// A previous HY code survives only in two cases: it is 33 with age above 65, or it is
			// 34 with age exactly 65. Every other value is reset to 0 before the checks below.
			if (((this.FD.HY != 33) 
						|| (age <= 65)))
			{
				if (((this.FD.HY != 34) 
							|| (age != 65)))
				{
					this.FD.HY = 0;
				}
			}
			if (!this.XV(this.FD, DER.Z(23980)))
			{
				this.FD.MY = (this.FD.WY + this.FD.GY);
			}
			if ((this.OD.GD <= this.OD.ED))
			{
				excluded = true;
				this.FD.HY = 10;
			}
			else if (!this.WWK)
			{
				double income = this.OD.GD;
				if (((this.FD.MY == 1) 
							&& (income <= 23880)))
				{
					excluded = true;
					this.FD.HY = 12;
				}
				else if (((this.FD.MY >= 2) 
							&& (income <= 27055)))
				{
					excluded = true;
					this.FD.HY = 14;
				}
				else if ((this.OJ() > 65))
				{
					if ((d148Row.W > 8555))
					{
						excluded = true;
						this.FD.HY = 27;
					}
				}
			}
			else
			{
				double familyIncome = (this.OD.GD + this.FD.DK);
				int spouseAge = this.WJ();
				if (((familyIncome <= 23880) 
							&& (this.FD.MY == 0)))
				{
					excluded = true;
					this.FD.HY = 16;
				}
				else if (((this.FD.MY == 1) 
							&& (familyIncome <= 27055)))
				{
					excluded = true;
					this.FD.HY = 18;
				}
				else if (((this.FD.MY >= 2) 
							&& (familyIncome <= 29985)))
				{
					excluded = true;
					this.FD.HY = 20;
				}
				else if ((((age > 65) 
								&& (spouseAge > 65)) 
								&& (d148Row.W > 5675)))
				{
					excluded = true;
					this.FD.HY = 28;
				}
				else if (((((age > 65) 
								&& (spouseAge > 59)) 
								&& (spouseAge < 65)) 
								&& (d148Row.W > 5238)))
				{
					excluded = true;
					this.FD.HY = 29;
				}
				else if ((((age > 65) 
								&& (spouseAge > 59)) 
								&& (d148Row.W > 7970)))
				{
					excluded = true;
					this.FD.HY = 31;
				}
			}
			if (excluded)
			{
				this.FD.AY = 0;
				return;
			}
			// The tiers are split at ND (40390) and ZF (131260). The first tier is capped at 100,
			// the second adds VD (100) and is capped at CF (200), and the third adds CF and is
			// capped at 1000. For example, if UD comes to 150, XF is 250 and is cut back to 200.
			if ((this.OD.GD < this.OD.ND))
			{
				this.OD.MD = this.OD.GD;
				this.OD.AD = this.PU(this.OD.MD, this.OD.ED);
				this.OD.HD = this.LU(this.OD.AD, 0.05D);
				if ((this.OD.HD > 100))
				{
					this.OD.TD = 100;
				}
				else
				{
					this.OD.TD = this.OD.HD;
				}
				this.FD.AY = this.OD.TD;
			}
			else if ((this.OD.GD < this.OD.ZF))
			{
				this.OD.PD = this.OD.GD;
				this.OD.JD = this.PU(this.OD.PD, this.OD.ND);
				this.OD.UD = this.LU(this.OD.JD, 0.05D);
				this.OD.XF = (this.OD.UD + this.OD.VD);
				if ((this.OD.XF > this.OD.CF))
				{
					this.OD.XF = this.OD.CF;
				}
				this.FD.AY = this.OD.XF;
			}
			else
			{
				this.OD.KF = this.OD.GD;
				this.OD.BF = this.PU(this.OD.KF, this.OD.ZF);
				this.OD.QF = this.LU(this.OD.BF, 0.04D);
				this.OD.RF = (this.OD.QF + this.OD.CF);
				if ((this.OD.RF > maxCredit))
				{
					this.OD.RF = maxCredit;
				}
				this.FD.AY = this.OD.RF;
			}
		}
		
		protected override double ZN
		{
			get
			{
				return this.JMR.O;
			}
		}
		
		/// <summary>
		/// Returns the code of the single flag that TJ reports set among XY, KY, ZY, BY, QY and CY
		/// (1 to 6). It returns 55 if two or more are set and 0 if none are. Once code is non-zero,
		/// any later set flag turns it into 55, and it stays 55.
		/// </summary>
		private int IGK
		{
			get
			{
				int code = 0;
				if (this.TJ(this.FD.XY))
				{
					code = 1;
				}
				if (this.TJ(this.FD.KY))
				{
					code = ((code == 0) 
								? 2 
								: 55);
				}
				if (this.TJ(this.FD.ZY))
				{
					code = ((code == 0) 
								? 3 
								: 55);
				}
				if (this.TJ(this.FD.BY))
				{
					code = ((code == 0) 
								? 4 
								: 55);
				}
				if (this.TJ(this.FD.QY))
				{
					code = ((code == 0) 
								? 5 
								: 55);
				}
				if (this.TJ(this.FD.CY))
				{
					code = ((code == 0) 
								? 6 
								: 55);
				}
				return code;
			}
		}
		
		/// <summary>
		/// Maps the single set credit flag on K to its code. For example, only Q set gives 2, while
		/// Q and C both set give 99. XZ set returns 99 at once, and no flag set returns 0. The
		/// codes skip 13, 14, 16, 17, 22 and 23.
		/// </summary>
		private int TGK(ZenleRex.TaxEngine2014.TaxQCDataRep.WXR K)
		{
			int code = 0;
			if (this.TJ(K.XZ))
			{
				return 99;
			}
			if (this.TJ(K.B))
			{
				code = 1;
			}
			if (this.TJ(K.Q))
			{
				code = ((code == 0) 
							? 2 
							: 99);
			}
			if (this.TJ(K.C))
			{
				code = ((code == 0) 
							? 3 
							: 99);
			}
			if (this.TJ(K.O))
			{
				code = ((code == 0) 
							? 4 
							: 99);
			}
			if (this.TJ(K.W))
			{
				code = ((code == 0) 
							? 5 
							: 99);
			}
			if (this.TJ(K.A))
			{
				code = ((code == 0) 
							? 6 
							: 99);
			}
			if (this.TJ(K.N))
			{
				code = ((code == 0) 
							? 7 
							: 99);
			}
			if (this.TJ(K.V))
			{
				code = ((code == 0) 
							? 8 
							: 99);
			}
			if (this.TJ(K.XK))
			{
				code = ((code == 0) 
							? 9 
							: 99);
			}
			if (this.TJ(K.KK))
			{
				code = ((code == 0) 
							? 10 
							: 99);
			}
			if (this.TJ(K.ZK))
			{
				code = ((code == 0) 
							? 11 
							: 99);
			}
			if (this.TJ(K.QK))
			{
				code = ((code == 0) 
							? 12 
							: 99);
			}
			if (this.TJ(K.CK))
			{
				code = ((code == 0) 
							? 15 
							: 99);
			}
			if (this.TJ(K.RK))
			{
				code = ((code == 0) 
							? 18 
							: 99);
			}
			if (this.TJ(K.DK))
			{
				code = ((code == 0) 
							? 19 
							: 99);
			}
			if (this.TJ(K.FK))
			{
				code = ((code == 0) 
							? 20 
							: 99);
			}
			if (this.TJ(K.YK))
			{
				code = ((code == 0) 
							? 21 
							: 99);
			}
			if (this.TJ(K.GK))
			{
				code = ((code == 0) 
							? 24 
							: 99);
			}
			if (this.TJ(K.MK))
			{
				code = ((code == 0) 
							? 25 
							: 99);
			}
			if (this.TJ(K.AK))
			{
				code = ((code == 0) 
							? 26 
							: 99);
			}
			if (this.TJ(K.HK))
			{
				code = ((code == 0) 
							? 27 
							: 99);
			}
			if (this.TJ(K.IK))
			{
				code = ((code == 0) 
							? 28 
							: 99);
			}
			return code;
		}
		
		/// <summary>
		/// Sums U over the dependant rows whose CB() is false. The explicit enumerator with Dispose
		/// in finally behaves like a foreach loop.
		/// </summary>
		private double DRK()
		{
			double total = 0D;
			IEnumerator rows = this.L.RQ.Dependant.Rows.GetEnumerator();
			try
			{
				while (rows.MoveNext())
				{
					DataRow row = ((DataRow)(rows.Current));
					ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant = ((ZenleRex.TaxEngine2014.TaxDataRep.KVB)(row));
					if (!dependant.CB())
					{
						total = (total + dependant.U);
					}
				}
			}
			finally
			{
				IDisposable disposable = rows as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			return total;
		}
		
		private double PGK
		{
			get
			{
				ZenleRex.TaxEngine2014.TaxQCDataRep.WXR creditRow = ((ZenleRex.TaxEngine2014.TaxQCDataRep.WXR)(this.CD.TP_D462.Rows[0]));
				double total = 0D;
				// Each helper call must come before the row reads that follow it, because those
				// reads take values the helper has just computed in AD, PD and HD.
				this.DMK();
				creditRow.B = this.AD.CZ;
				total = (total + creditRow.B);
				creditRow.GK = this.AD.WZ;
				this.XEK();
				creditRow.Q = (this.PD.VB + this.PD.QK);
				total = (total + creditRow.Q);
				this.SMK();
				creditRow.W = this.HD.RZ;
				total = (total + creditRow.W);
				// HQ is forced to true while the A limit and S are set. The finally block restores
				// the caller's value even if one of these calls throws.
				bool previousHQ = this.L.HQ;
				try
				{
					this.L.HQ = true;
					double dependantTotal = this.DRK();
					double limit = this.LU(this.ODK(), 0.5D);
					// When XV reports true, A is lowered only if it exceeds half of ODK().
					// Otherwise A is replaced by the limit whenever UJ reports false.
					if (this.XV(creditRow, DER.Z(24001)))
					{
						if ((creditRow.A > limit))
						{
							creditRow.A = limit;
						}
					}
					else
					{
						if (!this.UJ(creditRow.A, limit))
						{
							creditRow.A = limit;
						}
					}
					if (!this.UJ(creditRow.A, 0))
					{
						creditRow.S = dependantTotal;
					}
				}
				finally
				{
					this.L.HQ = previousHQ;
				}
				creditRow.ZK = this.LU(creditRow.BK, 0.5D);
				total = (total + creditRow.ZK);
				this.NEK();
				creditRow.YK = this.TD.XK;
				total = (total + creditRow.YK);
				creditRow.AK = this.ZFK();
				total = (total + creditRow.AK);
				creditRow.HK = this.PDK();
				total = (total + creditRow.HK);
				this.NGK(creditRow);
				// This credit applies only at age 70 or more with VQ at most 40000. It takes LU of
				// TK plus PK at 0.2, capped at 40. In every other case IK, NK and JK are all
				// zeroed.
				if ((this.OJ() >= 70))
				{
					if ((this.FD.VQ <= 40000))
					{
						double combined = (creditRow.TK + creditRow.PK);
						creditRow.IK = this.LU(combined, 0.2D);
						if ((creditRow.IK > 40))
						{
							creditRow.IK = 40;
						}
						// The combined credit is split between TK and PK by their share of the
						// total. If both are zero, combined is zero and both shares are set to 0.
						creditRow.NK = ((combined == 0) ? 0 : this.LU(creditRow.IK, (creditRow.TK / combined)));
						creditRow.JK = ((combined == 0) ? 0 : this.LU(creditRow.IK, (creditRow.PK / combined)));
					}
					else
					{
						creditRow.IK = 0;
						creditRow.NK = 0;
						creditRow.JK = 0;
					}
				}
				else
				{
					creditRow.IK = 0;
					creditRow.NK = 0;
					creditRow.JK = 0;
				}
				// B, Q, W, ZK, YK, AK and HK were already added one by one above, so this sum adds
				// only the remaining fields. Adding any of those seven here again would count it
				// twice.
				total = (total 
							+ (creditRow.C 
							+ creditRow.O 
							+ creditRow.A 
							+ creditRow.N 
							+ creditRow.V 
							+ creditRow.XK 
							+ creditRow.KK 
							+ creditRow.CK 
							+ creditRow.RK 
							+ creditRow.DK 
							+ creditRow.FK 
							+ creditRow.GK 
							+ creditRow.MK 
							+ creditRow.IK 
							+ creditRow.XZ));
				this.FD.DO = this.TGK(creditRow);
				return total;
			}
		}

		/// <summary>
		/// Computes MK, a credit from per-dependant amounts, and splits it into UK and VK. When VQ
		/// plus DK exceeds 131260, all three are zeroed and the dependant rows are never read.
		/// </summary>
		private void NGK(ZenleRex.TaxEngine2014.TaxQCDataRep.WXR K)
		{
			if (((this.FD.VQ + this.FD.DK) > 131260))
			{
				K.MK = 0;
				K.UK = 0;
				K.VK = 0;
				return;
			}
			// Taken together, these lines set allowed to VQ > DK when both UU and L.UZ are true,
			// and to true otherwise.
			bool allowed = ((this.UU 
						&& this.L.UZ) 
						&& (this.FD.VQ > this.FD.DK));
			if ((allowed || (this.UU && this.L.UZ)))
			{
				allowed = (this.FD.VQ > this.FD.DK);
			}
			else
			{
				allowed = true;
			}
			bool eligible = allowed;
			double total = 0;
			K.UK = 0;
			K.VK = 0;
			IEnumerator rows = this.L.RQ.Dependant.Rows.GetEnumerator();
			try
			{
				while (rows.MoveNext())
				{
					DataRow row = ((DataRow)(rows.Current));
					ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant = ((ZenleRex.TaxEngine2014.TaxDataRep.KVB)(row));
					// A dependant is counted only when WZ() is false and C has exactly 8
					// characters. The age is RMR.Z minus the year parsed from the first four
					// characters of C.
					if ((!dependant.WZ() 
								&& (dependant.C.Length == 8)))
					{
						int birthYear = System.Convert.ToInt32(dependant.C.Substring(0, 4));
						int age = ((RMR.Z - birthYear));
						double childTotal = 0;
						// In this branch each of CK and RK is capped at 200, and a positive amount
						// gets 200 more, and the child counts for at most 400. For example, CK 150
						// and RK 300 become 350 and 400, so childTotal is 750 but total gains only
						// 400.
						if ((!dependant.VZ() 
									&& (dependant.S.Equals(DER.Z(369)) 
										&& ((age <= 18) 
										&& (age >= 6)))))
						{
							if (!dependant.JB())
							{
								double amount = dependant.CK;
								if ((amount > 200))
								{
									amount = 200;
								}
								if ((amount > 0))
								{
									amount = (amount + 200);
								}
								// UK and VK gather the per-child amounts before the 400 or 200
								// cap. They are used only as weights when MK is split at the end.
								K.UK = (K.UK + amount);
								childTotal = (childTotal + amount);
							}
							if (!dependant.VB())
							{
								double amount = dependant.RK;
								if ((amount > 200))
								{
									amount = 200;
								}
								if ((amount > 0))
								{
									amount = (amount + 200);
								}
								K.VK = (K.VK + amount);
								childTotal = (childTotal + amount);
							}
							if ((childTotal <= 400))
							{
								total = (total + childTotal);
							}
							else
							{
								total = (total + 400);
							}
						}
						else
						{
							// Outside the first branch, a child aged 6 to 16 counts CK and RK
							// capped at 200 each, with no extra 200, and counts for at most 200 in
							// total.
							if (((age <= 16) 
										&& (age >= 6)))
							{
								if (!dependant.JB())
								{
									double amount = dependant.CK;
									if ((amount > 200))
									{
										amount = 200;
									}
									K.UK = (K.UK + amount);
									childTotal = (childTotal + amount);
								}
								if (!dependant.VB())
								{
									double amount = dependant.RK;
									if ((amount > 200))
									{
										amount = 200;
									}
									K.VK = (K.VK + amount);
									childTotal = (childTotal + amount);
								}
								if ((childTotal <= 200))
								{
									total = (total + childTotal);
								}
								else
								{
									total = (total + 200);
								}
							}
						}
					}
				}
			}
			finally
			{
				IDisposable disposable = rows as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			double credit = this.LU(total, 0.2D);
			if (!eligible)
			{
				credit = 0;
			}
			// When XV reports false, MK is set to the computed credit unless UJ reports true, with
			// HQ held true. In every case MK is then capped at that credit.
			if (!this.XV(K, DER.Z(24012)))
			{
				bool previousHQ = this.L.HQ;
				try
				{
					this.L.HQ = true;
					if (!this.UJ(K.MK, credit))
					{
						K.MK = credit;
					}
				}
				finally
				{
					this.L.HQ = previousHQ;
				}
			}
			if ((K.MK > credit))
			{
				K.MK = credit;
			}
			if (this.NJ(K.MK))
			{
				K.UK = 0;
				K.VK = 0;
			}
			else
			{
				// MK is split between UK and VK in proportion to their gathered amounts. For
				// example, UK 300 and VK 100 give UK three quarters of MK and VK one quarter.
				double combined = (K.UK + K.VK);
				K.UK = this.LU(K.MK, (K.UK / combined));
				K.VK = this.LU(K.MK, (K.VK / combined));
			}
		}
		
		/// <summary>
		/// Computes a three-bracket amount on LZ into FD.JD, then a second amount into FD.UD on the
		/// part of MR above 100970.
		/// </summary>
		private void LGK()
		{
			this.OD.LZ = this.FD.MR;
			this.OD.QB = 41495;
			// These base amounts match the brackets exactly: 6639.2 equals 41495 × 0.16, and
			// 14937.2 equals 6639.2 + (82985 − 41495) × 0.2.
			this.OD.DB = 6639.2D;
			this.OD.OB = 82985;
			this.OD.EB = 14937.2D;
			this.OD.JZ = 0;
			this.OD.ZB = 0;
			this.OD.XB = 0;
			this.OD.BB = 0;
			this.OD.CB = 0;
			this.OD.RB = 0;
			this.OD.FB = 0;
			this.OD.YB = 0;
			this.OD.WB = 0;
			this.OD.GB = 0;
			this.OD.HB = 0;
			if ((this.OD.LZ < this.OD.QB))
			{
				this.OD.JZ = this.OD.LZ;
				this.FD.JD = (this.OD.ZB = (this.OD.XB = this.LU(this.OD.JZ, 0.16D)));
			}
			else
			{
				if ((this.OD.LZ < this.OD.OB))
				{
					this.OD.BB = this.OD.LZ;
					this.OD.CB = this.PU(this.OD.BB, this.OD.QB);
					this.OD.RB = this.LU(this.OD.CB, 0.2D);
					this.FD.JD = (this.OD.FB = (this.OD.DB + this.OD.RB));
				}
				else
				{
					this.OD.YB = this.OD.LZ;
					this.OD.WB = this.PU(this.OD.YB, this.OD.OB);
					this.OD.GB = this.LU(this.OD.WB, 0.24D);
					this.FD.JD = (this.OD.HB = (this.OD.EB + this.OD.GB));
				}
			}
			this.OD.TZ = 100970;
			if ((this.FD.MR > 100970))
			{
				this.OD.IZ = this.FD.MR;
				this.OD.PZ = this.PU(this.OD.IZ, this.OD.TZ);
				this.FD.UD = (this.OD.NZ = this.LU(this.OD.PZ, 0.0175D));
			}
			else
			{
				// At or below 100970, all four fields are set to 0 so that no value left from an
				// earlier run remains.
				this.OD.IZ = (this.OD.PZ = (this.OD.NZ = (this.FD.UD = 0)));
			}
		}
		
		private void JGK()
		{
			ZenleRex.TaxEngine2014.TaxQCDataRep.SXR jRow = ((ZenleRex.TaxEngine2014.TaxQCDataRep.SXR)(this.CD.TP_J.Rows[0]));
			this.OD.GR = this.EU(this.CD.RL19, DER.Z(4914));
			// 0.08333333333333333 is 1/12.
			this.OD.MR = this.LU(jRow.CD, 0.08333333333333333D);
			this.OD.AR = this.PU(this.OD.GR, this.OD.MR);
			this.OD.HR = jRow.NQ;
			// HR falls back to UC when NJ reports true for NQ. VR, ZD and DD are not set in this
			// method, so their current OD values feed XD and FD.
			if (this.NJ(this.OD.HR))
			{
				this.OD.HR = jRow.UC;
			}
			this.OD.IR = this.LU(this.OD.HR, 0.32D);
			this.OD.NR = this.OD.MR;
			this.OD.JR = this.PU(this.OD.IR, this.OD.NR);
			this.OD.UR = this.PU(this.OD.AR, this.OD.JR);
			this.OD.XD = this.LU(this.OD.UR, this.OD.VR);
			this.OD.KD = this.OD.AR;
			this.OD.BD = this.LU(this.OD.ZD, 0.32D);
			this.OD.QD = this.OD.MR;
			this.OD.CD = this.PU(this.OD.BD, this.OD.QD);
			this.OD.RD = this.PU(this.OD.KD, this.OD.CD);
			this.OD.FD = this.LU(this.OD.RD, this.OD.DD);
			this.OD.YD = this.OD.XD;
			this.OD.OD = this.OD.FD;
			this.OD.WD = (this.OD.YD + this.OD.OD);
			this.FD.YO = this.OD.WD;
		}
		
		/// <summary>
		/// True as soon as one counted dependant aged 18 or under has NZ() true or an empty M. The
		/// early return still runs the finally block.
		/// </summary>
		private bool UGK
		{
			get
			{
				IEnumerator rows = this.L.RQ.Dependant.Rows.GetEnumerator();
				try
				{
					while (rows.MoveNext())
					{
						DataRow row = ((DataRow)(rows.Current));
						ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant = ((ZenleRex.TaxEngine2014.TaxDataRep.KVB)(row));
						if ((!dependant.WZ() 
									&& (dependant.C.Length == 8)))
						{
							int birthYear = System.Convert.ToInt32(dependant.C.Substring(0, 4));
							if (((RMR.Z - birthYear) 
										<= 18))
							{
								if ((dependant.NZ() 
											|| (dependant.M.Length == 0)))
								{
									return true;
								}
							}
						}
					}
				}
				finally
				{
					IDisposable disposable = rows as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				return false;
			}
		}
		
		/// <summary>
		/// Starts at column 1, so column 0 is never touched. Double columns are zeroed and string
		/// columns get DER.Z(9). A double column with the excluded name keeps its value, because it
		/// falls to the string test and fails it.
		/// </summary>
		private void VGK()
		{
			for (int column = 1; (column < this.CD.TP_P1.Columns.Count); column = (column + 1))
			{
				if ((!this.CD.TP_P1.Columns[column].ColumnName.Equals(DER.Z(23051)) 
							&& this.CD.TP_P1.Columns[column].DataType.Equals(typeof(double))))
				{
					this.GD[column] = 0D;
				}
				else
				{
					if (this.CD.TP_P1.Columns[column].DataType.Equals(typeof(string)))
					{
						this.GD[column] = DER.Z(9);
					}
				}
			}
		}
		
		/// <summary>
		/// True only when TJ reports true for all three of AK.PK, AK.TK and le35Row.HK.
		/// </summary>
		public bool XMK
		{
			get
			{
				ZenleRex.TaxEngine2014.TaxQCDataRep.NUC le35Row = ((ZenleRex.TaxEngine2014.TaxQCDataRep.NUC)(this.CD.LE35.Rows[0]));
				if ((this.TJ(this.AK.PK) 
							&& (this.TJ(this.AK.TK) 
							&& this.TJ(le35Row.HK))))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		
		private void KMK()
		{
			ZenleRex.TaxEngine2014.TaxQCDataRep.NUC row = ((ZenleRex.TaxEngine2014.TaxQCDataRep.NUC)(this.CD.LE35.Rows[0]));
			ZenleRex.TaxEngine2014.TaxDataRep.GKQ source = ((ZenleRex.TaxEngine2014.TaxDataRep.GKQ)(this.L.RQ.RC381.Rows[this.U]));
			ZenleRex.TaxEngine2014.TaxQCDataRep.TXR lineRow = ((ZenleRex.TaxEngine2014.TaxQCDataRep.TXR)(this.CD.TP_L.Rows[0]));
			row.B = source.C;
			row.Q = source.R;
			row.C = this.FD.EK;
			row.R = this.FD.IK;
			row.D = (row.C + row.R);
			// O is computed only when D exceeds 0.0001, which keeps the C/D division from running
			// on a zero or near-zero total.
			if ((row.D > 0.0001D))
			{
				row.O = this.LCK((row.C / row.D));
			}
			else
			{
				row.O = 0;
			}
			row.W = source.KK;
			row.M = (row.O * row.W);
			row.A = row.O;
			row.S = this.PU(row.B, row.W);
			row.N = (row.A * row.S);
			row.L = this.PU(row.C, row.M);
			row.U = row.N;
			// U, YK, IK and QZ below each take the smaller of two candidates. Each starts from one
			// value and is lowered to the other when that one is smaller.
			if ((row.U > row.L))
			{
				row.U = row.L;
			}
			row.V = this.LU(row.U, 0.0495D);
			// A negative lineRow.KK is floored at 0 before it enters BK and XZ.
			if ((lineRow.KK < 0))
			{
				row.XK = 0;
			}
			else
			{
				row.XK = lineRow.KK;
			}
			row.KK = lineRow.DK;
			row.BK = (((row.R + row.XK) 
						+ row.KK) 
						+ row.ZK);
			row.QK = source.WK;
			row.CK = this.PU(row.QK, row.M);
			row.RK = this.PU(row.BK, row.CK);
			row.DK = this.PU(row.Q, row.QK);
			row.FK = this.PU(row.DK, row.U);
			row.YK = row.RK;
			if ((row.YK > row.FK))
			{
				row.YK = row.FK;
			}
			row.WK = this.LU(row.YK, 0.05175D);
			row.GK = this.FD.MK;
			row.MK = this.FD.HK;
			row.EK = (row.GK + row.MK);
			row.AK = (row.V + row.WK);
			row.HK = this.PU(row.EK, row.AK);
			this.FD.UY = row.HK;
			row.IK = row.V;
			if ((row.IK > row.EK))
			{
				row.IK = row.EK;
			}
			row.TK = this.LU(row.IK, 20.2020202020202D);
			row.PK = this.PU(row.EK, row.IK);
			row.NK = this.LU(row.PK, 19.32367149758454D);
			row.JK = (row.TK + row.NK);
			row.UK = (row.JK + row.QK);
			row.VK = this.PU(row.UK, row.D);
			row.XZ = ((row.XK + row.KK) 
						+ row.ZK);
			row.KZ = this.PU(row.XZ, row.VK);
			row.BZ = this.PU(row.DK, row.JK);
			row.QZ = row.KZ;
			if ((row.QZ > row.BZ))
			{
				row.QZ = row.BZ;
			}
			row.CZ = this.LU(row.QZ, 0.1035D);
			row.RZ = this.LU(row.CZ, 0.5D);
			if (this.JC.Equals(DER.Z(15141)))
			{
				this.TQK();
			}
		}
		
		/// <summary>
		/// Rounds K to cents, away from zero, then multiplies by Z. Subtracting 0.001 before the
		/// second rounding sends exact half-cent products down. For example, 3.5 × 0.15 = 0.525
		/// becomes 0.524 and rounds to 0.52.
		/// </summary>
		private double ZMK(double K, double Z)
		{
			double product = ((Math.Round(K, 2, System.MidpointRounding.AwayFromZero) * Z));
			return Math.Round((product - 0.001D), 2, System.MidpointRounding.AwayFromZero);
		}
		
		public override void PI(bool K)
		{
		}
		
		protected override void HP()
		{
		}
		
		/// <summary>
		/// For each row that is a TVC and whose BK() is false, W becomes R plus O for one D key and
		/// R minus O for the other. Rows of any other type are skipped by the as cast.
		/// </summary>
		private void BMK()
		{
			DataRow firstRow = this.CD.TP_1_R_2.Rows[0];
			IEnumerator rows = this.CD.TP_1_R_2.Rows.GetEnumerator();
			try
			{
				while (rows.MoveNext())
				{
					DataRow row = ((DataRow)(rows.Current));
					ZenleRex.TaxEngine2014.TaxQCDataRep.TVC entry = row as ZenleRex.TaxEngine2014.TaxQCDataRep.TVC;
					if (((entry != null) 
								&& (!entry.BK() 
								&& entry.D.Equals(DER.Z(16346)))))
					{
						entry.W = (entry.R + entry.O);
					}
					else
					{
						if (((entry != null) 
									&& (!entry.BK() 
									&& entry.D.Equals(DER.Z(219)))))
						{
							entry.W = (entry.R - entry.O);
						}
					}
				}
			}
			finally
			{
				IDisposable disposable = rows as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		
		public override bool NI(string K)
		{
			// The single-argument overload always throws, so callers must use the three-argument
			// form.
			throw new ApplicationException(DER.Z(24023));
		}
		
		public override bool NI(string K, string Z, int B)
		{
			// IY is built on the first call and then reused, so keys must be added here before the
			// first call to take effect.
			if (this.IY == null)
			{
				this.IY = new StringCollection();
				this.IY.Add(DER.Z(23905));
				this.IY.Add(DER.Z(15108));
				this.IY.Add(DER.Z(20985));
				this.IY.Add(DER.Z(20899));
				this.IY.Add(DER.Z(20834));
				this.IY.Add(DER.Z(15793));
				this.IY.Add(DER.Z(20872));
				this.IY.Add(DER.Z(20843));
				this.IY.Add(DER.Z(20863));
				this.IY.Add(DER.Z(20926));
				this.IY.Add(DER.Z(20881));
				this.IY.Add(DER.Z(20890));
				this.IY.Add(DER.Z(15132));
				this.IY.Add(DER.Z(20908));
				this.IY.Add(DER.Z(20917));
				this.IY.Add(DER.Z(15141));
				this.IY.Add(DER.Z(20935));
				this.IY.Add(DER.Z(24070));
				this.IY.Add(DER.Z(20944));
				this.IY.Add(DER.Z(20953));
				this.IY.Add(DER.Z(20969));
				this.IY.Add(DER.Z(24081));
				this.IY.Add(DER.Z(4907));
				this.IY.Add(DER.Z(21537));
				this.IY.Add(DER.Z(21544));
				this.IY.Add(DER.Z(24090));
				this.IY.Add(DER.Z(23348));
				this.IY.Add(DER.Z(23277));
				this.IY.Add(DER.Z(24097));
				this.IY.Add(DER.Z(24104));
				this.IY.Add(DER.Z(22675));
				this.IY.Add(DER.Z(24111));
				this.IY.Add(DER.Z(23355));
				this.IY.Add(DER.Z(24120));
				this.IY.Add(DER.Z(21551));
				this.IY.Add(DER.Z(23306));
				this.IY.Add(DER.Z(24129));
				this.IY.Add(DER.Z(24138));
				this.IY.Add(DER.Z(20782));
				this.IY.Add(DER.Z(20795));
				this.IY.Add(DER.Z(20808));
				this.IY.Add(DER.Z(20821));
				this.IY.Add(DER.Z(22767));
				this.IY.Add(DER.Z(22799));
				this.IY.Add(DER.Z(22857));
				this.IY.Add(DER.Z(24159));
				this.IY.Add(DER.Z(22953));
				this.IY.Add(DER.Z(22994));
				this.IY.Add(DER.Z(22533));
				this.IY.Add(DER.Z(24174));
				this.IY.Add(DER.Z(20406));
				this.IY.Add(DER.Z(20226));
				this.IY.Add(DER.Z(24189));
				this.IY.Add(DER.Z(19836));
				this.IY.Add(DER.Z(24202));
				this.IY.Add(DER.Z(24213));
				this.IY.Add(DER.Z(24230));
				this.IY.Add(DER.Z(20284));
				this.IY.Add(DER.Z(24245));
				this.IY.Add(DER.Z(24258));
				this.IY.Add(DER.Z(24275));
				this.IY.Add(DER.Z(24292));
				this.IY.Add(DER.Z(20395));
				this.IY.Add(DER.Z(24307));
				this.IY.Add(DER.Z(20261));
				this.IY.Add(DER.Z(18880));
				this.IY.Add(DER.Z(24316));
				this.IY.Add(DER.Z(17401));
				this.IY.Add(DER.Z(24337));
			}
			// These four keys are also in IY. After their own step runs, the IY check below still
			// calls AP and returns true.
			if ((K.Equals(DER.Z(21537)) 
						&& Z.Equals(DER.Z(23315))))
			{
				this.BP();
			}
			if ((K.Equals(DER.Z(21544)) 
						&& Z.Equals(DER.Z(23315))))
			{
				this.FP();
			}
			if ((K.Equals(DER.Z(23348)) 
						&& Z.Equals(DER.Z(23315))))
			{
				this.OP();
			}
			if ((K.Equals(DER.Z(22675)) 
						&& Z.Equals(DER.Z(23315))))
			{
				this.YP();
			}
			// TY is raised around the AP call and then reset. Control returns here before the IY
			// check, so key 20944 also reaches AP a second time there.
			if ((!this.TY 
						&& K.Equals(DER.Z(20944))))
			{
				this.TY = true;
				this.AP();
				if (this.L.UZ)
				{
					this.L.XB.TQ(DER.Z(20944));
				}
			}
			this.TY = false;
			// Membership in IY is checked before the prefix tests. A key in IY that also matches a
			// prefix only gets AP.
			if (this.IY.Contains(K))
			{
				this.AP();
				return true;
			}
			if (K.StartsWith(DER.Z(24358)))
			{
				// If HR does not return an XGR, CSK is skipped, but AP still runs and the key
				// still counts as handled.
				XGR target = this.L.HR(DER.Z(40), B) as XGR;
				if ((target != null))
				{
					target.CSK();
				}
				this.AP();
				return true;
			}
			else
			{
				if (K.StartsWith(DER.Z(20852)))
				{
					this.RYK();
					return true;
				}
				else
				{
					if (K.StartsWith(DER.Z(24369)))
					{
						this.GFK();
						this.AP();
						return true;
					}
					else
					{
						if (K.Equals(DER.Z(24380)))
						{
							this.BMK();
							return true;
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Calls the nine step methods in a fixed order. NI calls BP, FP, OP and YP on their own
		/// for single keys.
		/// </summary>
		protected override void EP()
		{
			this.BP();
			this.QP();
			this.RP();
			this.DP();
			this.FP();
			this.YP();
			this.OP();
			this.WP();
			this.GP();
		}
		
		/// <summary>
		/// Reading this property rewrites every TP_A_C row before returning. It returns true if TJ
		/// reports true for any of FD.KD, ZD, BD or PD.
		/// </summary>
		public bool QMK
		{
			get
			{
				IEnumerator rows = this.CD.TP_A_C.Rows.GetEnumerator();
				try
				{
					while (rows.MoveNext())
					{
						DataRow row = ((DataRow)(rows.Current));
						ZenleRex.TaxEngine2014.TaxQCDataRep.LVC entry = ((ZenleRex.TaxEngine2014.TaxQCDataRep.LVC)(row));
						if (entry.WK())
						{
							entry.R = DER.Z(9);
						}
						else
						{
							// Q is split into its first 10 characters in R and up to 4 more in D.
							// Anything beyond 14 characters is dropped: 16 characters give a
							// 10-character R and a 4-character D. When WK() is true, D is left
							// unchanged.
							string firstValue = entry.Q;
							if ((firstValue.Length <= 10))
							{
								entry.R = firstValue;
								entry.D = DER.Z(9);
							}
							else
							{
								int firstExtra = (firstValue.Length - 10);
								if ((firstExtra > 4))
								{
									firstExtra = 4;
								}
								entry.R = firstValue.Substring(0, 10);
								entry.D = firstValue.Substring(10, firstExtra);
							}
						}
						if (entry.MK())
						{
							entry.O = DER.Z(9);
						}
						else
						{
							// C is split into O and W the same way. When MK() is true, W is left
							// unchanged.
							string secondValue = entry.C;
							if ((secondValue.Length <= 10))
							{
								entry.O = secondValue;
								entry.W = DER.Z(9);
							}
							else
							{
								int secondExtra = (secondValue.Length - 10);
								if ((secondExtra > 4))
								{
									secondExtra = 4;
								}
								entry.O = secondValue.Substring(0, 10);
								entry.W = secondValue.Substring(10, secondExtra);
							}
						}
					}
				}
				finally
				{
					IDisposable disposable = rows as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				if ((this.TJ(this.FD.KD) 
							|| (this.TJ(this.FD.ZD) 
							|| (this.TJ(this.FD.BD) || this.TJ(this.FD.PD)))))
				{
					return true;
				}
				return false;
			}
		}
	}
}
