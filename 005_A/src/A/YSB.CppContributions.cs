/*
 * Computes worksheet lines for one row index U. Most routines take row U of a table under L.RQ as
 * its typed row and return early when that row is missing. They derive each line from other lines
 * on the same row and from shared totals (CK, BK, KK, V, ZK, XK, AK), then write results back to
 * those totals or post them with TU. JCK links two month-prorated parts and an election flag that
 * it keeps in user info. The dependant helpers scan L.RQ.Dependant for a matching id and work out
 * an age from a stored eight-character value. Some routines add to a shared total and later read
 * it back (UCK adds to KK.L, then uses KK.L), so results depend on earlier calls.
 */
using System;
using System.Data;

namespace A 
{ 
	public abstract partial class YSB : FSB
	{
		/// <summary>
		/// With summaryOnly false, this fills the full set of lines and returns at the end of that
		/// block. With summaryOnly true, it posts ZK.KK through TU, skips that block and runs the
		/// tail from selfAdjustment onward. rc381 and fs8 are used without a null check.
		/// </summary>
		private void JCK(bool summaryOnly)
		{
			ZenleRex.TaxEngine2014.TaxDataRep.GKQ rc381= L.RQ.RC381.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.GKQ;
			ZenleRex.TaxEngine2014.TaxDataRep.MVB fs8= L.RQ.FS8.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.MVB;
			bool election= OU;
			bool storedElection;
			
				// Keeps the stored user-info value in step with OU. It writes DER.Z(647) when the
				// election is on but not stored, and DER.Z(15150) when the election is off but
				// stored. Nothing is written when the two already match.
				if (L.UZ)
				{
					storedElection = KZK.UC(KZK.RQ.UserInfo, DER.Z(610)).Equals(DER.Z(647));
					if (election && !storedElection)
					{
						KZK.JQ(KZK.RQ.UserInfo, DER.Z(610), DER.Z(647));
					}
					else if (!election)
					{
						if (storedElection)
						{
							KZK.JQ(KZK.RQ.UserInfo, DER.Z(610), DER.Z(15150));
						}
					}
				}
			
			// The election also counts as on when TJ holds for CK.ZK; this widened value, not OU
			// alone, drives every later branch.
			election |= TJ(CK.ZK);
			int age= OJ();
			bool engineFlag= L.HZ;
			bool hasPartialYear = false;
			double exemption= JZ;
			int secondMonths = 12;
			bool unusedFlag = false;
			// SCK fills the month counts for both parts. If it returns 0 months and no partial
			// year, both parts keep the full 12 months set below.
			int months= SCK(false, summaryOnly, out hasPartialYear, out exemption, out secondMonths, out unusedFlag);
			rc381.B = 12;
			rc381.Q = 12;
			if (months != 0 || hasPartialYear)
			{
				rc381.B = months;
				rc381.Q = secondMonths;
			}
			// Each part is prorated by its month share; for B = 6 the factor passed to LU is 6 /
			// 12.0 = 0.5.
			rc381.C = LU(LZ, rc381.B / 12.0);
			rc381.R = LU(LZ, rc381.Q / 12.0);
			double earnings1= 0;
			double earnings2= 0;
			NCK(age, rc381.B, rc381.Q, out earnings1, out earnings2);
			rc381.D = earnings1;
			rc381.O = earnings2;
			rc381.W = rc381.D + rc381.O;
			rc381.M = rc381.D;
			rc381.A = rc381.W;
			// The 0.0001 threshold keeps the ratio M / A from being taken when the combined amount
			// is zero or close to it; S is then 0.
			if (rc381.A > 0.0001)
			{
				rc381.S = LCK(rc381.M / rc381.A);
			}
			else
			{
				rc381.S = 0;
			}
			rc381.N = rc381.C;
			rc381.L = LU(rc381.N, rc381.S);
			rc381.U = rc381.C;
			// U is the smaller of C and L, and V is then capped at U, so later lines never see
			// more than either bound.
			if (rc381.U > rc381.L)
			{
				rc381.U = rc381.L;
			}
			rc381.V = rc381.D;
			if (rc381.V > rc381.U)
			{
				rc381.V = rc381.U;
			}
			rc381.KK = LU(JZ, rc381.B / 12.0);
			rc381.ZK = LU(rc381.KK, rc381.S);
			rc381.BK = PU(rc381.V, rc381.ZK);
			rc381.QK = LU(rc381.BK, 0.0495);
			// CK is read from T4 and copied to AK.JB in the same statement, so both hold the same
			// value.
			AK.JB= rc381.CK= L.DR(L.RQ.T4, DER.Z(3658));
			rc381.RK = rc381.R;
			rc381.DK = rc381.U;
			rc381.FK = PU(rc381.RK, rc381.DK);
			rc381.YK = rc381.O;
			if (rc381.YK > rc381.FK)
			{
				rc381.YK = rc381.FK;
			}
			rc381.WK = LU(JZ, rc381.Q / 12.0);
			rc381.GK = rc381.ZK;
			rc381.MK = PU(rc381.WK, rc381.GK);
			rc381.EK = PU(rc381.YK, rc381.MK);
			rc381.AK = LU(rc381.EK, 0.05175);
			AK.PB= rc381.HK= L.DR(L.RQ.T4, DER.Z(4474));
			rc381.IK = rc381.CK;
			rc381.TK = rc381.HK;
			rc381.PK = rc381.IK + rc381.TK;
			rc381.NK = rc381.QK;
			rc381.JK = rc381.AK;
			rc381.UK = rc381.NK + rc381.JK;
			rc381.VK = PU(rc381.PK, rc381.UK);
			XK.RZ = rc381.PK;
			// XK.RZ is capped at UK only when the election is off; with the election on, the full
			// PK carries through.
			if (XK.RZ > rc381.UK && !election)
			{
				XK.RZ = rc381.UK;
			}
			if (!L.TZ && !election)
			{
				ZK.KK = rc381.VK;
			}
			else
			{
				ZK.KK = 0;
			}

			// Any result under 0.02, including a negative one, is treated as zero.
			if (ZK.KK < 0.02)
			{
				ZK.KK = 0;
			}
			if (summaryOnly)
			{
				TU(DER.Z(15108), DER.Z(15117), ZK.KK);
			}
			if (!summaryOnly)
			{
				// Income is the sum of six CK totals minus the T4 adjustment. AK.RZ keeps that
				// income only when the adjustment is negative and income is still above 1;
				// otherwise it is 0.
				double income= CK.ZK + CK.EK + CK.TK + CK.NK + CK.UK + CK.KZ;
				double adjustment= EU(L.RQ.T4, DER.Z(1073));
				income -= adjustment;
				AK.RZ = 0;
				if (adjustment < 0 && income > 1)
				{
					AK.RZ = income;
				}
				rc381.KZ = LU(income, rc381.B / 12.0);
				// RZ is computed by LQK only when AK.YZ equals 5. For any other value RZ is 0 and
				// NQK runs instead.
				if (AK.YZ == 5)
				{
					rc381.RZ = LQK(rc381.B, engineFlag);
				}
				else
				{
					rc381.RZ = 0;
					NQK();
				}
				AK.DZ = fs8.Q;
				AK.FZ = rc381.RZ;
				// FZ combines the prorated income, fs8.Q and the RZ amount from the branch above.
				rc381.FZ = rc381.KZ + fs8.Q + rc381.RZ;
				rc381.OZ = rc381.CK;
				rc381.GZ = rc381.OZ;
				rc381.EZ = rc381.QK;
				rc381.HZ = PU(rc381.GZ, rc381.EZ);
				rc381.SZ = PU(rc381.OZ, rc381.HZ);
				rc381.IZ = LU(rc381.SZ, 20.202);
				rc381.TZ = rc381.HK;
				rc381.PZ = rc381.TZ;
				rc381.NZ = rc381.AK;
				rc381.LZ = PU(rc381.PZ, rc381.NZ);
				rc381.JZ = PU(rc381.TZ, rc381.LZ);
				rc381.UZ = LU(rc381.JZ, 19.3237);
				rc381.VZ = rc381.IZ + rc381.UZ;
				rc381.XB = rc381.C;
				rc381.KB = rc381.KK;
				rc381.ZB = PU(rc381.XB, rc381.KB);
				rc381.BB = rc381.VZ;
				rc381.QB = PU(rc381.ZB, rc381.BB);
				rc381.CB = rc381.FZ;
				// CB is FZ capped at QB.
				if (rc381.CB > rc381.QB)
				{
					rc381.CB = rc381.QB;
				}
				rc381.RB = PU(rc381.KK, rc381.W);
				rc381.DB = rc381.FZ;
				rc381.FB = rc381.ZB;
				rc381.YB = PU(rc381.DB, rc381.FB);
				rc381.OB = PU(rc381.RB, rc381.YB);
				rc381.WB = PU(rc381.CB, rc381.OB);
				rc381.GB = LU(rc381.WB, 0.099);
				rc381.EB = LU(rc381.VK, 2);
				rc381.HB = PU(rc381.GB, rc381.EB);
				// On the elected path, ZK.KK is replaced by LU of PU(EB, GB) and 0.5. When that is
				// positive, it is also applied to XK.RZ through PU.
				if (!L.TZ)
				{
					if (election)
					{
						ZK.KK = LU(PU(rc381.EB, rc381.GB), 0.5);
						if (ZK.KK > 0)
						{
							XK.RZ = PU(XK.RZ, ZK.KK);
						}
					}
				}
				// HB goes to ZK.Q, and its value through LU with 0.5 goes to both V.CK and XK.DZ.
				rc381.SB = LU(rc381.HB, 0.5);
				ZK.Q = rc381.HB;
				V.CK = rc381.SB;
				XK.DZ = rc381.SB;
				return;
			}
			// This tail only runs in summary mode. It rebuilds the second part's income from HJ
			// values prorated by Q / 12.0 and floors it at zero. It then stores the split amounts
			// in fs8.B and fs8.Q and in AK.RZ and AK.DZ.
			double selfAdjustment= EU(L.RQ.T4, DER.Z(1073));
			rc381.IB = LU(HJ(DER.Z(15132), DER.Z(13604)) - selfAdjustment, rc381.Q / 12.0);
			if (rc381.IB < 0)
			{
				rc381.IB = 0;
			}
			rc381.TB = HJ(DER.Z(15141), DER.Z(7285));
			rc381.PB = rc381.IB + rc381.TB;
			fs8.B = rc381.IB;
			fs8.Q = rc381.TB;
			AK.RZ = fs8.B;
			AK.DZ = rc381.TB;
			rc381.JB = rc381.CK;
			rc381.UB = rc381.JB;
			rc381.VB = rc381.QK;
			rc381.XQ = PU(rc381.UB, rc381.VB);
			rc381.KQ = PU(rc381.JB, rc381.XQ);
			rc381.ZQ = LU(rc381.KQ, 20.202);
			rc381.BQ = rc381.HK;
			rc381.QQ = rc381.BQ;
			rc381.CQ = rc381.AK;
			rc381.RQ = PU(rc381.QQ, rc381.CQ);
			rc381.DQ = PU(rc381.BQ, rc381.RQ);
			rc381.FQ = LU(rc381.DQ, 19.3237);
			rc381.YQ = rc381.ZQ + rc381.FQ;
			rc381.OQ = rc381.R;
			rc381.WQ = rc381.WK;
			rc381.GQ = PU(rc381.OQ, rc381.WQ);
			rc381.MQ = rc381.YQ;
			rc381.EQ = PU(rc381.GQ, rc381.MQ);
			rc381.AQ = rc381.PB;
			// AQ is PB capped at EQ, following the same pattern as CB in the full path.
			if (rc381.AQ > rc381.EQ)
			{
				rc381.AQ = rc381.EQ;
			}
			rc381.HQ = PU(rc381.WK, rc381.W);
			rc381.SQ = rc381.PB;
			rc381.IQ = rc381.GQ;
			rc381.TQ = PU(rc381.SQ, rc381.IQ);
			rc381.NQ = PU(rc381.HQ, rc381.TQ);
			rc381.LQ = PU(rc381.AQ, rc381.NQ);
			rc381.JQ = LU(rc381.LQ, 0.1035);
			rc381.UQ = LU(rc381.VK, 2);
			rc381.VQ = PU(rc381.JQ, rc381.UQ);
			// In summary mode the elected refund is both posted through TU and applied to XK.RZ,
			// mirroring the full path.
			if (!L.TZ && election)
			{
				double refund= LU(PU(rc381.UQ, rc381.JQ), 0.5);
				TU(DER.Z(15108), DER.Z(15117), refund);
				XK.RZ = PU(XK.RZ, refund);
			}
			rc381.XC = LU(rc381.VQ, 0.5);
			V.CK = rc381.XC;
			XK.DZ = rc381.XC;
		}

		/// <summary>
		/// Fills the lines of row U of T2038. A missing row leaves everything unchanged, including
		/// KK.
		/// </summary>
		private void UCK()
		{
			ZenleRex.TaxEngine2014.TaxDataRep.XBQ t2038= L.RQ.T2038.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.XBQ;
			if (t2038 == null)
			{
				return;
			}
			t2038.N = t2038.S * 0.15;
			t2038.U = t2038.L * 0.15;
			t2038.XK = t2038.V * 0.1;
			t2038.XB = t2038.KB * 0.05;
			t2038.KK = t2038.N + t2038.U + t2038.ZB + t2038.XK + t2038.XB;
			t2038.BK = t2038.ZK * 0.15;
			// Each of the four amounts MK, EK, AK and HK is capped at 20000 before any of them is
			// added.
			if (t2038.MK > 20000)
			{
				t2038.MK = 20000;
			}
			if (t2038.EK > 20000)
			{
				t2038.EK = 20000;
			}
			if (t2038.AK > 20000)
			{
				t2038.AK = 20000;
			}
			if (t2038.HK > 20000)
			{
				t2038.HK = 20000;
			}
			t2038.IK = 0;
			
				// An amount is counted only when the named column is non-null and its paired text
				// field is non-empty. For example, MK = 25000 with QK filled in adds the capped
				// 20000 to IK.
				if (!t2038.IsNull(DER.Z(15569)) && t2038.QK.Length != 0)
				{
					t2038.IK += t2038.MK;
				}
			
			
				if (!t2038.IsNull(DER.Z(15576)) && t2038.CK.Length != 0)
				{
					t2038.IK += t2038.EK;
				}
			
			
				if (!t2038.IsNull(DER.Z(15583)) && t2038.RK.Length != 0)
				{
					t2038.IK += t2038.AK;
				}
			
			
				if (!t2038.IsNull(DER.Z(15590)) && t2038.DK.Length != 0)
				{
					t2038.IK += t2038.HK;
				}
			
			t2038.TK = t2038.IK * 0.1;
			// JK is UK times 40000.0, so UK = 2 gives 80000.
			t2038.JK = t2038.UK * 40000.0;
			t2038.VK = t2038.NK + t2038.JK;
			t2038.XZ = t2038.VK * 0.25;
			t2038.RZ = t2038.QZ;
			// RZ is QZ capped at CZ.
			if (t2038.RZ > t2038.CZ)
			{
				t2038.RZ = t2038.CZ;
			}
			t2038.DZ = t2038.BZ + t2038.RZ;
			t2038.KZ = t2038.BK + t2038.TK + t2038.XZ;
			t2038.YZ = t2038.BB * 0.15;
			t2038.WZ = t2038.OZ * 0.2;
			t2038.MZ = t2038.YZ + t2038.WZ;
			t2038.GZ = t2038.DZ + t2038.MZ;
			// GZ is added to the shared KK.L before EZ reads KK.L back, so a second call on the
			// same data adds it again.
			KK.L += t2038.GZ;
			t2038.PB = t2038.KK;
			t2038.JB = t2038.KZ;
			t2038.VB = PU(t2038.TB + t2038.PB + t2038.JB, t2038.UB);
			t2038.IZ = t2038.KQ = 0;
			t2038.EZ = PU(KK.L, KK.ZK);
			t2038.AZ = PU(t2038.EZ, KK.CK);
			// The limit is the smaller of VB and AZ.
			double limit= t2038.VB;
			if (limit > t2038.AZ)
			{
				limit = t2038.AZ;
			}
			// UJ is called with L.HQ forced to true, and the previous value is restored
			// afterwards. When XV is false, or when HZ exceeds the limit and L.CQ is false, HZ is
			// replaced by the limit if UJ returns false.
			if (!XV(t2038, DER.Z(15597)))
			{
				bool savedState= L.HQ;
				L.HQ = true;
				if (!UJ(t2038.HZ, limit))
				{
					t2038.HZ = limit;
				}
				L.HQ = savedState;
			}
			if (t2038.HZ > limit && !L.CQ)
			{
				bool savedState= L.HQ;
				L.HQ = true;
				if (!UJ(t2038.HZ, limit))
				{
					t2038.HZ = limit;
				}
				L.HQ = savedState;
			}
			t2038.XQ = t2038.HZ;
			KK.BK = t2038.HZ;
			// This runs on the DER.Z(4630) form before the T691 value is read into limit.
			L.HR(DER.Z(4630), 0).ZI();
			limit = HJ(L.RQ.T691, DER.Z(5560));
			// When TJ holds for the T691 value, the XQ line is cleared. The amount then goes to KQ
			// instead, capped at IZ, and KK.BK follows KQ rather than HZ.
			if (TJ(limit))
			{
				t2038.XQ = 0;
				t2038.TZ = KK.N + t2038.AZ;
				t2038.IZ = PU(t2038.TZ, HJ(L.RQ.T691, DER.Z(15612)));
				limit = t2038.VB;
				if (limit > t2038.IZ)
				{
					limit = t2038.IZ;
				}
				t2038.KQ = limit;
				KK.BK = limit;
			}
			t2038.PZ = PU(t2038.VB, t2038.TB);
			t2038.NZ = PU(t2038.XQ + t2038.KQ, t2038.TB);
			t2038.LZ = PU(t2038.PZ, t2038.NZ);
			t2038.QB = t2038.JZ + t2038.UZ + t2038.VZ;
			// QB is the sum JZ + UZ + VZ capped at LZ.
			if (t2038.QB > t2038.LZ)
			{
				t2038.QB = t2038.LZ;
			}
			t2038.RB = PU(t2038.PB, t2038.UB);
			t2038.DB = PU(t2038.XQ + t2038.KQ, t2038.TB);
			t2038.FB = t2038.QB;
			t2038.YB = t2038.DB + t2038.FB;
			t2038.OB = t2038.JB;
			t2038.WB = PU(t2038.YB, t2038.OB);
			t2038.GB = PU(t2038.RB, t2038.WB);
			t2038.EB = t2038.GB;
			if (!XV(t2038, DER.Z(15619)))
			{
				bool savedState= L.HQ;
				L.HQ = true;
				if (!UJ(t2038.HB, t2038.GB))
				{
					t2038.HB = t2038.GB;
				}
				L.HQ = savedState;
			}
			// This second cap sets HB to GB directly, without the UJ check used in the block
			// above.
			if (t2038.HB > t2038.GB && !L.CQ)
			{
				t2038.HB = t2038.GB;
			}
			t2038.IB = t2038.HB * 0.4;
			ZK.YK = t2038.IB;
			t2038.ZQ = t2038.QB + t2038.IB;
			// BQ is what is left of VB after XQ, KQ and ZQ, floored at zero.
			t2038.BQ = t2038.VB - t2038.XQ - t2038.KQ - t2038.ZQ;
			if (t2038.BQ < 0)
			{
				t2038.BQ = 0;
			}
		}

		/// <summary>
		/// Fills row U of T626 and writes the resulting amount to KK.O.
		/// </summary>
		private void VCK()
		{
			ZenleRex.TaxEngine2014.TaxDataRep.PBQ t626= L.RQ.T626.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.PBQ;
			if (t626 == null)
			{
				return;
			}
			// The day count is held within 0 to 365: any value below 1 becomes 0, and anything
			// above 365 becomes 365.
			if (t626.Q < 1)
			{
				t626.Q = 0;
			}
			if (t626.Q > 365)
			{
				t626.Q = 365;
			}
			double rate= 0.8;
			// When XV holds, the yearly base is 80000 and the rate stays 0.8; otherwise the base
			// is 40000 and the rate is 0.4.
			if (XV(t626, DER.Z(4448)))
			{
				t626.C = 80000;
				t626.U = DER.Z(15630);
			}
			else
			{
				t626.C = 40000;
				t626.U = DER.Z(15635);
				rate = 0.4;
			}
			// The base is spread over the days; for Q = 73 and C = 80000, R = 73 * 80000 / 365 =
			// 16000.
			t626.R = t626.Q * t626.C / 365;
			t626.S = t626.O + t626.W + t626.M;
			t626.N = PU(t626.D, t626.S);
			t626.L = LU(t626.N, rate);
			t626.V = V.YZ;
			t626.XK = BK.Q;
			t626.KK = BK.C;
			t626.ZK = BK.KK;
			t626.BK = BK.ZK;
			t626.QK = BK.O + BK.QK;
			t626.CK = t626.XK + t626.KK + t626.ZK + t626.BK + t626.QK;
			t626.RK = PU(t626.V, t626.CK);
			t626.DK = KK.C;
			t626.FK = KK.R;
			t626.YK = PU(t626.DK, t626.FK);
			t626.GK = t626.R;
			if (t626.GK > t626.L)
			{
				t626.GK = t626.L;
			}
			// WK is YK scaled by the ratio GK / RK, where GK is R capped at L. When TJ does not
			// hold for RK, the division is skipped and WK is 0.
			if (TJ(t626.RK))
			{
				t626.WK = LU(t626.YK, t626.GK / t626.RK);
			}
			else
			{
				t626.WK = 0;
			}
			KK.O = t626.WK;
		}

		/// <summary>
		/// Fills row U of T929 and writes the result to V.V.
		/// </summary>
		private void XRK()
		{
			ZenleRex.TaxEngine2014.TaxDataRep.BQQ t929= L.RQ.T929.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.BQQ;
			if (t929 == null)
			{
				return;
			}
			t929.ZK = t929.U + t929.V + t929.XK + t929.KK;
			// When NJ holds for both ZK and QK, V.V and seven lines are set to 0 in one chained
			// assignment, and the rest is skipped.
			if (NJ(t929.ZK) && NJ(t929.QK))
			{
				V.V = 0;
				t929.EK = (t929.CK = (t929.QK = (t929.DK = (t929.FK = (t929.WK = (t929.MK = 0.0))))));
				return;
			}
			t929.QK = PU(t929.ZK, t929.BK);
			t929.CK = CK.Q + CK.D + CK.ZK + CK.HK + CK.EK + CK.TK + CK.NK + CK.UK + CK.KZ;
			t929.RK = V.YZ;
			t929.DK = t929.CK;
			t929.FK = PU(t929.RK, t929.DK);
			// For GK = 50, YK is 18750. WK is the smaller of FK and YK, then capped at 15000. With
			// FK = 20000 that gives 15000.
			t929.YK = t929.GK * 375.0;
			double limit;
			if (t929.FK < t929.YK)
			{
				limit = t929.FK;
			}
			else
			{
				limit = t929.YK;
			}
			t929.WK = limit;
			if (t929.WK > 15000)
			{
				t929.WK = 15000;
			}
			t929.MK = t929.CK + t929.WK;
			t929.EK = t929.QK;
			// EK, the value that goes to V.V, is QK capped at MK, the CK total plus WK.
			if (t929.EK > t929.MK)
			{
				t929.EK = t929.MK;
			}
			V.V = t929.EK;
		}

		/// <summary>
		/// Fills row U of T936 from the user schedule row and from shared totals, then runs ZI on
		/// the DER.Z(15675) form if it exists. Only t936 is checked for null.
		/// </summary>
		private void KRK()
		{
			ZenleRex.TaxEngine2014.TaxDataRep.PQQ schedule3= L.RQ.UserSchedule3.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.PQQ;
			ZenleRex.TaxEngine2014.TaxDataRep.QQQ t936= L.RQ.T936.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.QQQ;
			if (t936 == null)
			{
				return;
			}
			t936.WK = schedule3.RD;
			t936.GK = schedule3.JR;
			t936.MK = t936.WK + t936.GK;
			// MK is floored at zero. EK is WK with a negative value replaced by 0.
			if (t936.MK < 0)
			{
				t936.MK = 0;
			}
			t936.EK = ((t936.WK < 0) ? 0 : t936.WK);
			t936.AK = schedule3.BK + schedule3.KZ + schedule3.PZ;
			// The two T2017 values are included only when TJ holds for schedule3.QD.
			if (TJ(schedule3.QD))
			{
				t936.HK = HJ(L.RQ.T2017, DER.Z(15640)) + HJ(L.RQ.T2017, DER.Z(15651));
			}
			else
			{
				t936.HK = 0;
			}
			t936.IK = t936.AK + t936.HK;
			if (t936.IK < 0)
			{
				t936.IK = 0;
			}
			// NK is MK capped at PK, where PK is PU of EK and half of IK.
			t936.TK = t936.IK * 0.5;
			t936.PK = PU(t936.EK, t936.TK);
			t936.NK = t936.MK;
			if (t936.NK > t936.PK)
			{
				t936.NK = t936.PK;
			}
			t936.JK = GJ(DER.Z(4087));
			t936.UK = GJ(DER.Z(13083)) + GJ(DER.Z(15658));
			t936.VK = PU(t936.JK, t936.UK);
			t936.XZ = t936.VK * 0.5;
			t936.KZ = PU(t936.NK, t936.XZ);
			t936.B = V.QK;
			// Q and C hold CK.QK and CK.ZK as positive amounts only when they are negative. S and
			// N below hold them only when they are positive, so each total lands on exactly one
			// side.
			t936.Q = ((CK.QK < 0) ? (0 - CK.QK) : 0);
			t936.C = ((CK.ZK < 0) ? (0 - CK.ZK) : 0);
			t936.R = BK.M;
			t936.D = V.DK * 0.5;
			t936.W = t936.KZ;
			// W is KZ capped at BK.KK.
			if (t936.W > BK.KK)
			{
				t936.W = BK.KK;
			}
			t936.A = t936.B + t936.Q + t936.C + t936.R + t936.D + t936.O + t936.W;
			t936.M = CK.U + CK.KK;
			t936.S = ((CK.QK > 0) ? CK.QK : 0);
			t936.N = ((CK.ZK > 0) ? CK.ZK : 0);
			t936.KK = t936.KZ;
			t936.V = HJ(L.RQ.UserT1Line130, DER.Z(13805)) + t936.XK;
			t936.L = HJ(L.RQ.UserT1Line130, DER.Z(13816)) + t936.U;
			t936.ZK = t936.M + t936.S + t936.N + t936.L + t936.V + t936.KK;
			t936.BK = t936.A;
			t936.CK = t936.BK + t936.QK;
			t936.RK = t936.ZK;
			t936.FK = t936.RK + t936.DK;
			t936.BZ = t936.JK;
			t936.QZ = t936.VK;
			// QZ is set to 1 when JJ holds for QZ and PJ holds for BZ.
			if (JJ(t936.QZ) && PJ(t936.BZ))
			{
				t936.QZ = 1;
			}
			t936.YK = PU(t936.CK, t936.FK);
			DSB form= L.HR(DER.Z(15675), 0);
			if (form != null)
			{
				form.ZI();
			}
		}

		/// <summary>
		/// Fills row U of TL2 from seven numbered columns on TL2 and on TL2_1. tl2Part1 is used
		/// without a null check.
		/// </summary>
		private void ZRK()
		{
			ZenleRex.TaxEngine2014.TaxDataRep.CQQ tl2= L.RQ.TL2.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.CQQ;
			ZenleRex.TaxEngine2014.TaxDataRep.RQQ tl2Part1= L.RQ.TL2_1.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.RQQ;
			if (tl2 == null)
			{
				return;
			}
			tl2.B = CQ;
			double total= 0;
			// Column names are built by appending the index 1 to 7 to a fixed prefix. The TL2_1
			// loops add DER.Z(366) after the index as well.
			for (int i= 1; i <= 7; i++)
			{
				total += KV(tl2[DER.Z(15688) + i]);
			}
			tl2.HB = total;
			total = 0;
			for (int j= 1; j <= 7; j++)
			{
				total += KV(tl2Part1[DER.Z(15688) + j + DER.Z(366)]);
			}
			tl2.RQ = total;
			tl2.GB = tl2.HB;
			tl2.JB = tl2.RQ;
			total = 0;
			for (int k= 1; k <= 7; k++)
			{
				total += KV(tl2[DER.Z(15693) + k]);
			}
			tl2.KQ = tl2.SB = total;
			total = 0;
			for (int l= 1; l <= 7; l++)
			{
				total += KV(tl2Part1[DER.Z(15693) + l + DER.Z(366)]);
			}
			tl2.ZQ = tl2.DQ = total;
			tl2.TB = PU(tl2.GB, tl2.IB);
			// The three parts are combined: PB comes from TB with 0.5, XQ from VB with 0.8, and EB
			// is taken unscaled. CQ is their sum.
			tl2.PB = LU(tl2.TB, 0.5);
			tl2.VB = PU(tl2.JB, tl2.UB);
			tl2.XQ = LU(tl2.VB, 0.8);
			tl2.BQ = tl2.KQ + tl2.ZQ;
			tl2.EB = PU(tl2.BQ, tl2.QQ);
			tl2.CQ = tl2.PB + tl2.XQ + tl2.EB;
		}

		/// <summary>
		/// Combines the differences on row U of T2017 into EK and posts it with TU; a missing row
		/// posts nothing.
		/// </summary>
		private void BRK()
		{
			ZenleRex.TaxEngine2014.TaxDataRep.VZQ t2017= L.RQ.T2017.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.VZQ;
			if (t2017 == null)
			{
				return;
			}
			t2017.C = PU(t2017.B, t2017.Q);
			t2017.A = t2017.R - t2017.D;
			t2017.O = t2017.C + t2017.A;
			t2017.N = PU(t2017.W, t2017.M);
			t2017.L = t2017.XK - t2017.KK;
			t2017.U = t2017.N + t2017.L;
			t2017.V = t2017.BK - t2017.QK;
			// YK is DK minus FK, and WK sums the four group results O, U, V and YK.
			t2017.YK = t2017.DK - t2017.FK;
			t2017.WK = t2017.O + t2017.U + t2017.V + t2017.YK;
			t2017.EK = t2017.WK + t2017.GK;
			TU(DER.Z(1252), DER.Z(15698), t2017.EK);
		}

		/// <summary>
		/// Fills row U of T1170 in seven groups of three fields each, posts the totals through TU,
		/// then runs ZI on two forms.
		/// </summary>
		private void QRK()
		{
			ZenleRex.TaxEngine2014.TaxDataRep.OZQ t1170= L.RQ.T1170.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.OZQ;
			if (t1170 == null)
			{
				return;
			}
			t1170.WK = PU(t1170.KK, t1170.QK + t1170.DK);
			t1170.GK = PU(t1170.ZK, t1170.CK + t1170.FK);
			t1170.MK = PU(t1170.BK, t1170.RK + t1170.YK);
			// Each share is the group's PU result times its own factor, divided by its base. The
			// division only runs when TJ holds for the base; otherwise the share is 0. For
			// example, WK = 1000, EK = 30 and KK = 100 give IK = 300.
			if (TJ(t1170.KK))
			{
				t1170.IK = t1170.WK * t1170.EK / t1170.KK;
			}
			else
			{
				t1170.IK = 0;
			}
			if (TJ(t1170.ZK))
			{
				t1170.TK = t1170.GK * t1170.AK / t1170.ZK;
			}
			else
			{
				t1170.TK = 0;
			}
			if (TJ(t1170.BK))
			{
				t1170.PK = t1170.MK * t1170.HK / t1170.BK;
			}
			else
			{
				t1170.PK = 0;
			}
			t1170.NK = PU(t1170.WK, t1170.IK);
			t1170.JK = PU(t1170.GK, t1170.TK);
			t1170.UK = PU(t1170.MK, t1170.PK);
			t1170.R = t1170.IK + t1170.TK + t1170.PK;
			t1170.B = t1170.NK + t1170.JK + t1170.UK;
			t1170.C = t1170.KK + t1170.ZK + t1170.BK;
			t1170.XB = PU(t1170.EZ, t1170.IZ + t1170.LZ);
			t1170.KB = PU(t1170.AZ, t1170.TZ + t1170.JZ);
			t1170.ZB = PU(t1170.HZ, t1170.PZ + t1170.UZ);
			t1170.BB = PU(t1170.SZ, t1170.NZ + t1170.VZ);
			if (TJ(t1170.EZ))
			{
				t1170.FB = t1170.XB * t1170.QB / t1170.EZ;
			}
			else
			{
				t1170.FB = 0;
			}
			if (TJ(t1170.AZ))
			{
				t1170.YB = t1170.KB * t1170.CB / t1170.AZ;
			}
			else
			{
				t1170.YB = 0;
			}
			if (TJ(t1170.HZ))
			{
				t1170.OB = t1170.ZB * t1170.RB / t1170.HZ;
			}
			else
			{
				t1170.OB = 0;
			}
			if (TJ(t1170.SZ))
			{
				t1170.WB = t1170.BB * t1170.DB / t1170.SZ;
			}
			else
			{
				t1170.WB = 0;
			}
			t1170.GB = PU(t1170.XB, t1170.FB);
			t1170.EB = PU(t1170.KB, t1170.YB);
			t1170.HB = PU(t1170.ZB, t1170.OB);
			t1170.SB = PU(t1170.BB, t1170.WB);
			t1170.O = t1170.FB + t1170.YB + t1170.OB + t1170.WB;
			t1170.Q = t1170.GB + t1170.EB + t1170.HB + t1170.SB;
			t1170.D = t1170.EZ + t1170.AZ + t1170.HZ + t1170.SZ;
			// B and C are posted only when B is positive; otherwise both posted values are zero. Q
			// and D follow the same rule below.
			if (t1170.B > 0)
			{
				TU(DER.Z(1185), DER.Z(15713), t1170.B);
				TU(DER.Z(1185), DER.Z(15734), t1170.C);
			}
			else
			{
				TU(DER.Z(1185), DER.Z(15713), 0);
				TU(DER.Z(1185), DER.Z(15734), 0);
			}
			if (t1170.Q > 0)
			{
				TU(DER.Z(1252), DER.Z(15755), t1170.Q);
				TU(DER.Z(1252), DER.Z(15774), t1170.D);
			}
			else
			{
				TU(DER.Z(1252), DER.Z(15755), 0);
				TU(DER.Z(1252), DER.Z(15774), 0);
			}
			DSB form= L.HR(DER.Z(1252), 0);
			if (form != null)
			{
				form.ZI();
			}
			form = L.HR(DER.Z(4630), 0);
			if (form != null)
			{
				form.ZI();
			}
		}

		/// <summary>
		/// Runs ZI on the DER.Z(1252) form when L.HR returns it.
		/// </summary>
		private void CRK()
		{
			DSB form= L.HR(DER.Z(1252), 0);
			if (form != null)
			{
				form.ZI();
			}
		}

		/// <summary>
		/// Fills row U of T1172 and sets KK.YK; later assignments to KK.YK replace earlier ones.
		/// </summary>
		private void RRK()
		{
			ZenleRex.TaxEngine2014.TaxDataRep.WZQ t1172= L.RQ.T1172.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.WZQ;
			if (t1172 == null)
			{
				return;
			}
			string text= DER.Z(116);
			// The SJ value is wrapped in DER.Z(116) on both sides only when it is non-empty. B is
			// written only when QK.YQ() is false.
			if (SJ(QK, DER.Z(3411)).Length != 0)
			{
				text = DER.Z(116) + SJ(QK, DER.Z(3411)) + DER.Z(116);
			}
			if (!QK.YQ())
			{
				t1172.B = QK.L + text + QK.ZK + DER.Z(15382) + QK.BK + DER.Z(116) + QK.QK;
			}
			// D is fixed at 50000. Worked case: Q = 30000, C = 40000, O = 35000 gives R = 30000, W
			// = 15000, M = 15000, A = 15000 and S = 3000.
			t1172.D = 50000;
			t1172.R = t1172.Q;
			if (t1172.R > t1172.C)
			{
				t1172.R = t1172.C;
			}
			t1172.W = t1172.D - t1172.O;
			t1172.M = t1172.R;
			if (t1172.M > t1172.W)
			{
				t1172.M = t1172.W;
			}
			t1172.A = t1172.Q - t1172.M;
			t1172.S = t1172.A * 0.2;
			KK.YK = t1172.S;
			// When NJ holds for S, KK.YK is taken from L, which is N times 0.2, instead.
			if (NJ(t1172.S))
			{
				t1172.L = t1172.N * 0.2;
				KK.YK = t1172.L;
			}
			// When RQ is set, the chosen S or L is multiplied by 0.6 into V, and that becomes the
			// final KK.YK.
			if (RQ)
			{
				if (!NJ(t1172.S))
				{
					t1172.U = t1172.S;
				}
				else
				{
					t1172.U = t1172.L;
				}
				t1172.V = t1172.U * 0.6;
				KK.YK = t1172.V;
			}
		}

		/// <summary>
		/// Adds up V over dependants for which DB() is false, taking each one at most JMR.K. With a
		/// cap of 5000, values 3000 and 8000 add up to 8000.
		/// </summary>
		private double DRK()
		{
			double result= 0;
			foreach (DataRow row in L.RQ.Dependant.Rows)
			{
				ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant= row as ZenleRex.TaxEngine2014.TaxDataRep.KVB;
				if (!dependant.DB())
				{
					result = ((dependant.V > JMR.K) ? (result + JMR.K) : (result + dependant.V));
				}
			}
			return result;
		}

		private bool FRK(string dependantId)
		{
			int age= 0;
			return FRK(dependantId, out age);
		}

		/// <summary>
		/// Only the first row with a matching id whose MZ() is false is used. If no row matches,
		/// the result is false and age is 0.
		/// </summary>
		private bool FRK(string dependantId, out int age)
		{
			age = 0;
			foreach (DataRow row in L.RQ.Dependant.Rows)
			{
				ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant= row as ZenleRex.TaxEngine2014.TaxDataRep.KVB;
				if (!dependant.MZ() && dependant.R.Equals(dependantId))
				{
					// Age is RMR.Z minus the first four characters of C, read as an integer. It is
					// worked out only when C is exactly eight characters and WZ() is false. If
					// parsing fails, age stays 0.
					if (!dependant.WZ() && dependant.C.Length == 8)
					{
						try
						{
							age = RMR.Z - Convert.ToInt32(dependant.C.Substring(0, 4));
						}
						catch (Exception)
						{
						}
					}
					return dependant.NZ() || dependant.M.Length == 0;
				}
			}
			return false;
		}

		/// <summary>
		/// Searches for a row with a matching id whose MZ() is false. A matching row that passes
		/// neither test does not end the search, so a later row with the same id can still decide
		/// the result.
		/// </summary>
		protected bool YRK(string dependantId)
		{
			foreach (DataRow row in L.RQ.Dependant.Rows)
			{
				ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant= row as ZenleRex.TaxEngine2014.TaxDataRep.KVB;
				if (!dependant.MZ() && dependant.R.Equals(dependantId))
				{
					int age= 0;
					if (!dependant.WZ() && dependant.C.Length == 8)
					{
						try
						{
							age = RMR.Z - Convert.ToInt32(dependant.C.Substring(0, 4));
						}
						catch (Exception)
						{
						}
					}
					if (!dependant.BB() && ERK(dependant.L))
					{
						// An age that was never worked out stays 0 and so also passes this test.
						if (age <= 18)
						{
							return true;
						}
						if (!dependant.VZ() && (dependant.S.Equals(DER.Z(369)) || dependant.S.Equals(DER.Z(366))))
						{
							return true;
						}
						return false;
					}
					if (dependant.BB() || MRK(dependant.L))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Both overloads pass false as the middle argument to the full ORK.
		/// </summary>
		protected double ORK(string key, out double amount)
		{
			return ORK(key, false, out amount);
		}

		protected double ORK(string key)
		{
			return ORK(key, false);
		}
	}
}
