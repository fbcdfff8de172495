/*
 * Sets up a YSB subclass against an RMR and fills dependant-driven rows and the Summery row, plus
 * the UserNetFederalTax row. The constructor links this object to its RMR K, subscribes stored
 * delegates to K's events and to NGR.RK, and CZK later detaches some of them. GKK counts
 * dependants by birth year and computes exactly one of the GSTC1/GSTC2/GSTC3 rows, zeroing the
 * other two. It then runs NKK, LKK and JKK or copies the partner's values, and copies partner
 * figures into the summary row. OZK fills the net row through a fixed sequence of helper calls.
 * KZK supplies the partner RMR, resolved lazily through BZK.
 */
using System;
using System.Collections.Specialized;
using System.Data;

namespace A
{
	public abstract partial class YSB : FSB
	{
		/// <summary>
		/// Set from the constructor's Z argument.
		/// </summary>
		private int BQ;

		private bool QQ;

		private string CQ;

		private bool RQ;

		private bool DQ;

		private int FQ;

		private bool YQ;

		/// <summary>
		/// Partner RMR cached by BZK; it is null when L.VZ is -1.
		/// </summary>
		protected RMR OQ;

		/// <summary>
		/// True exactly when BZK found a partner, that is when L.VZ is not -1.
		/// </summary>
		protected bool WQ;

		/// <summary>
		/// These delegates are kept in fields so that CZK can remove the same instances the
		/// constructor added.
		/// </summary>
		private NGR.PGR GQ;

		private RMR.VGR MQ;

		private RMR.KMR EQ;

		private RMR.ZMR AQ;

		private RMR.BMR HQ;

		protected double IQ;

		private bool UQ;

		private bool VQ;

		private double XC;

		private double KC;

		private double ZC;

		private bool CC;

		private double DC;

		private bool YC;

		private bool OC;

		private bool EC;

		protected bool SC;

		private bool TC;

		private bool NC;

		private bool XR;

		private StringCollection KR;

		public abstract void PI(bool K);

		public abstract bool NI(string K);

		public abstract void JI();

		public abstract void UI(bool K);

		public abstract double XT
		{
			get;
			set;
		}

		public abstract double KT
		{
			get;
		}

		protected abstract void HT(int K);

		protected abstract double TT
		{
			get;
		}

		protected abstract double LT
		{
			set;
		}

		protected abstract double JT
		{
			get;
		}

		protected abstract double VT
		{
			get;
		}

		protected abstract double XP
		{
			get;
		}

		protected abstract double KP
		{
			get;
		}

		protected bool SQ = true;

		private double TQ = -1.0;

		private string NQ = "";

		private string LQ = "";

		private string JQ = "";

		protected bool FC = true;

		private uint WC = 1u;

		private uint GC = 2u;

		private uint MC = 4u;

		protected int HC = 12;

		protected string JC = "";

		protected string UC = "";

		protected int VC = -1;

		public static double RZ = 71592.0;

		public static double DZ = 116103.0;

		public static double FZ = 6764.88;

		public static double YZ = 9172.8;

		private static double OZ = 11138.0;

		private static double WZ = 11138.0;

		private static double GZ = 2000.0;

		private static double MZ = 2171.0;

		private static double EZ = 2058.0;

		private static double AZ = 1127.0;

		private static double HZ = 2255.0;

		private static double SZ = 4313.0;

		private static double IZ = 5000.0;

		private static double TZ = 385.71;

		private static double PZ = 60750.0;

		private static double NZ = 5000.0;

		private static double LZ = 52500.0;

		private static double JZ = 3500.0;

		private static double UZ = 49000.0;

		private static double VZ = 48600.0;

		private static double XB = 2000.0;

		private static double KB = 0.0188;

		private static double ZB = 913.68;

		private static double BB = 0.0153;

		private static double QB = 743.58;

		private static double CB = 71592.0;

		private static double RB = 71592.0;

		private static double DB = 6916.0;

		private static double FB = 34873.0;

		private static double YB = 11138.0;

		private static double OB = 13196.0;

		private static double WB = 6589.0;

		private static double GB = 20002.0;

		private static double EB = 4530.0;

		private static double HB = 6588.0;

		private static double SB = 4530.0;

		private static double IB = 2654.0;

		protected static double TB = 7766.0;

		protected static double PB = 12296.0;

		private static double JB = 7766.0;

		private static double UB = 25506.0;

		private static double VB = 1152.0;

		private static double XQ = 3363.0;

		private static double KQ = 0.110169;

		private static double ZQ = 0.150198;

		/// <summary>
		/// Calls BZK on every access while OQ is null, so it still returns null when no partner is
		/// set; callers such as QZK need a partner to exist.
		/// </summary>
		protected RMR KZK
		{
			get
			{
				if (OQ == null)
				{
					BZK();
				}
				return OQ;
			}
		}

		/// <summary>
		/// K.MQ is forced true for the whole setup and restored in finally, so the saved value
		/// comes back even if a step throws.
		/// </summary>
		public YSB(RMR K, int Z)
			: base(K)
		{
			QQ = true;
			DQ = false;
			FQ = -1;
			YQ = true;

			bool saved = K.MQ;
			K.MQ = true;

			try
			{
				// L must be assigned before BZK, because BZK reads L.VZ and L.XB.
				L = K;
				BZK();

				// ZZK re-runs BZK whenever L raises BK, so the cached partner follows changes to
				// L.
				L.BK += ZZK;
				MQ = VRK;
				GQ = DDK;
				EQ = FDK;
				AQ = BDK;
				HQ = QDK;
				L.KK += AQ;
				L.ZK += HQ;
				L.L += MQ;
				NGR.RK += GQ;
				L.XK += EQ;
				BQ = Z;

				// For every WI value except one, ZK.O starts at zero; VI performs the same reset
				// later on request.
				if (!WI.Equals(DER.Z(789)))
				{
					ZK.O = 0.0;
				}

				CQ = Convert.ToString(RMR.Z);

				// Cached once here; OZK uses RQ to decide whether the XK/V pair and GK are kept.
				RQ = WI.Equals(DER.Z(1097));

				// Copies static values into HK at construction. Changing RB, SB, IB or UB affects
				// only instances built afterwards.
				HK.RK = RB;
				HK.OZ = SB;
				HK.GZ = IB;
				HK.YQ = UB;

				L.JQ(DER.Z(16926), DER.Z(17096), DER.Z(390));
				L.JQ(DER.Z(16926), DER.Z(17109), RMR.B + DER.Z(17118));
				L.JQ(DER.Z(16926), DER.Z(17127), RMR.B + DER.Z(17132));

				BJ();
			}
			finally
			{
				K.MQ = saved;
			}
		}

		/// <summary>
		/// Does nothing when the Summery row at index U is missing or is not an LKQ.
		/// </summary>
		private void GKK()
		{
			var summary = L.RQ.Summery.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.LKQ;
			bool hasMinor = false;

			if (summary == null)
			{
				return;
			}

			bool hasPartner = L.UZ;
			int childCount = 0;
			int qualifyingCount = 0;

			// Dependants for which WZ() is true are skipped. Birth dates must be eight characters,
			// and the first four are parsed as the year; Convert.ToInt32 throws if they are not
			// digits. For example, a year 17 below RMR.Z gives age 17, which is not counted as a
			// child but still sets hasMinor.
			foreach (DataRow dataRow in L.RQ.Dependant.Rows)
			{
				var dependant = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.KVB;

				if (!dependant.WZ())
				{
					if (dependant.C.Length == 8)
					{
						int birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));

						if (RMR.Z - birthYear < 17)
						{
							childCount++;
							if (!dependant.VZ() && dependant.S.Equals(DER.Z(369)))
							{
								qualifyingCount++;
							}
						}
						if (!hasMinor && RMR.Z - birthYear < 18)
						{
							hasMinor = true;
						}
					}
				}
			}
			L.JQ(L.RQ.FS1A, DER.Z(12023), hasMinor ? DER.Z(390) : DER.Z(467));

			// Chooses which row to compute. MKK zeroes all three rows, JU selects SKK, and
			// otherwise the child count picks IKK (none) or TKK (some). Each of these clears the
			// other two tables first.
			if (QK.ND() || !QK.MZ.Equals(DER.Z(12036)))
			{
				MKK();
			}
			else if (JU)
			{
				SKK(childCount);
			}
			else if (childCount == 0)
			{
				IKK(childCount);
			}
			else
			{
				TKK(childCount);
			}

			// Without a partner, or when PQK is false, this return's own benefits are computed and
			// the partner columns YZ through TZ are zeroed. Otherwise FZ through IZ are zeroed and
			// the partner's four values are used.
			if (!hasPartner || !PQK)
			{

				NKK(childCount);
				LKK(childCount);
				JKK(qualifyingCount);
				summary.YZ = 0.0;
				summary.AZ = 0.0;
				summary.SZ = 0.0;
				summary.TZ = 0.0;

				// For the DER.Z(7009) value of WI, IZ is left out of the sum before dividing by
				// 12.
				if (WI.Equals(DER.Z(7009)))
				{
					summary.PZ = (summary.FZ + summary.EZ + summary.HZ) / 12.0;
				}
				else
				{
					summary.PZ = (summary.FZ + summary.EZ + summary.HZ + summary.IZ) / 12.0;
				}
			}
			else
			{
				summary.FZ = 0.0;
				summary.EZ = 0.0;
				summary.HZ = 0.0;
				summary.IZ = 0.0;

				if (hasPartner)
				{
					// Read through KZK, so the partner RMR's own Summery table is the source.
					summary.YZ = KZK.SC(KZK.RQ.Summery, DER.Z(12049));
					summary.AZ = KZK.SC(KZK.RQ.Summery, DER.Z(12060));
					summary.SZ = KZK.SC(KZK.RQ.Summery, DER.Z(12071));
					summary.TZ = KZK.SC(KZK.RQ.Summery, DER.Z(12080));
					summary.PZ = (summary.YZ + summary.AZ + summary.SZ + summary.TZ) / 12.0;
				}
				else
				{
					summary.YZ = 0.0;
					summary.AZ = 0.0;
					summary.SZ = 0.0;
					summary.TZ = 0.0;
				}
			}
			summary.B = QK.B;
			summary.C = V.RZ + V.FZ;
			summary.R = HJ(L.RQ.ProfileNetIncY1, DER.Z(12089), 0) + HJ(L.RQ.ProfileNetIncY1, DER.Z(5651), 0);
			summary.D = HJ(L.RQ.ProfileNetIncY1, DER.Z(12089), 1) + HJ(L.RQ.ProfileNetIncY1, DER.Z(5651), 1);
			// This is a double division, so a zero BK.EK yields infinity or NaN instead of
			// throwing.
			ZK.BZ = ZK.W / BK.EK * 100.0;
			ZK.KZ = II(BK.EK);
			// Index 0 and 1 select the two columns of each Profile table. Without a partner, every
			// copied field is reset so that stale partner values do not remain.
			if (hasPartner)
			{
				var partner = L.XB;
				summary.Q = QK.UK;
				summary.W = partner.SC(partner.RQ.UserIncome, DER.Z(12104));
				summary.M = partner.SC(partner.RQ.Summery, DER.Z(12119));
				summary.A = partner.SC(partner.RQ.UserNetIncome, DER.Z(12138));
				summary.S = partner.SC(partner.RQ.UserTaxableIncome, DER.Z(12153));
				summary.N = partner.SC(partner.RQ.UserTaxableIncome, DER.Z(12168));
				summary.L = partner.SC(partner.RQ.UserTaxResult, DER.Z(12183));
				summary.U = partner.SC(partner.RQ.UserTaxResult, DER.Z(12198));
				summary.V = partner.SC(partner.RQ.UserTaxResult, DER.Z(12213));
				summary.XK = partner.SC(partner.RQ.UserTaxResult, DER.Z(12228));
				summary.KK = partner.SC(partner.RQ.UserTaxResult, DER.Z(12243));
				summary.ZK = partner.SC(partner.RQ.UserTaxResult, DER.Z(12258));
				summary.BK = partner.SC(partner.RQ.UserTaxResult, DER.Z(12273));
				summary.ZB = partner.SC(partner.RQ.UserTaxResult, DER.Z(12288));
				summary.BB = partner.SC(partner.RQ.UserTaxResult, DER.Z(12303));
				summary.QK = partner.SC(partner.RQ.ProfileIncY1, DER.Z(12104), 0);
				summary.CK = partner.SC(partner.RQ.Summery, DER.Z(12318));
				summary.RK = partner.SC(partner.RQ.ProfileNetIncY1, DER.Z(12138), 0);
				summary.DK = partner.SC(partner.RQ.ProfileTaxableIncY1, DER.Z(12153), 0);
				summary.FK = partner.SC(partner.RQ.ProfileTaxableIncY1, DER.Z(12168), 0);
				summary.YK = partner.SC(partner.RQ.ProfileResultY1, DER.Z(12183), 0);
				summary.WK = partner.SC(partner.RQ.ProfileResultY1, DER.Z(12198), 0);
				summary.GK = partner.SC(partner.RQ.ProfileResultY1, DER.Z(12213), 0);
				summary.MK = partner.SC(partner.RQ.ProfileResultY1, DER.Z(12228), 0);
				summary.EK = partner.SC(partner.RQ.ProfileResultY1, DER.Z(12243), 0);
				summary.AK = partner.SC(partner.RQ.ProfileResultY1, DER.Z(12258), 0);
				summary.HK = partner.SC(partner.RQ.ProfileResultY1, DER.Z(12273), 0);
				summary.IK = partner.SC(partner.RQ.ProfileIncY1, DER.Z(12104), 1);
				summary.TK = partner.SC(partner.RQ.Summery, DER.Z(12339));
				summary.PK = partner.SC(partner.RQ.ProfileNetIncY1, DER.Z(12138), 1);
				summary.NK = partner.SC(partner.RQ.ProfileTaxableIncY1, DER.Z(12153), 1);
				summary.JK = partner.SC(partner.RQ.ProfileTaxableIncY1, DER.Z(12168), 1);
				summary.UK = partner.SC(partner.RQ.ProfileResultY1, DER.Z(12183), 1);
				summary.VK = partner.SC(partner.RQ.ProfileResultY1, DER.Z(12198), 1);
				summary.XZ = partner.SC(partner.RQ.ProfileResultY1, DER.Z(12213), 1);
				summary.KZ = partner.SC(partner.RQ.ProfileResultY1, DER.Z(12228), 1);
				summary.BZ = partner.SC(partner.RQ.ProfileResultY1, DER.Z(12243), 1);
				summary.QZ = partner.SC(partner.RQ.ProfileResultY1, DER.Z(12258), 1);
				summary.CZ = partner.SC(partner.RQ.ProfileResultY1, DER.Z(12273), 1);
				summary.RZ = partner.UC(partner.RQ.UserInfo, DER.Z(12360));
				summary.DZ = partner.SC(partner.RQ.Summery, DER.Z(12379));
				summary.YZ = partner.SC(partner.RQ.Summery, DER.Z(12049));
			}
			else
			{
				summary.Q = DER.Z(12388);
				summary.W = 0.0;
				summary.M = 0.0;
				summary.A = 0.0;
				summary.S = 0.0;
				summary.N = 0.0;
				summary.L = 0.0;
				summary.U = 0.0;
				summary.V = 0.0;
				summary.XK = 0.0;
				summary.KK = 0.0;
				summary.ZK = 0.0;
				summary.BK = 0.0;
				summary.QK = 0.0;
				summary.CK = 0.0;
				summary.RK = 0.0;
				summary.DK = 0.0;
				summary.FK = 0.0;
				summary.YK = 0.0;
				summary.WK = 0.0;
				summary.GK = 0.0;
				summary.MK = 0.0;
				summary.EK = 0.0;
				summary.AK = 0.0;
				summary.HK = 0.0;
				summary.IK = 0.0;
				summary.TK = 0.0;
				summary.PK = 0.0;
				summary.NK = 0.0;
				summary.JK = 0.0;
				summary.UK = 0.0;
				summary.VK = 0.0;
				summary.XZ = 0.0;
				summary.KZ = 0.0;
				summary.BZ = 0.0;
				summary.QZ = 0.0;
				summary.CZ = 0.0;
				summary.ZB = 0.0;
				summary.BB = 0.0;
				summary.RZ = "";
				summary.DZ = 0.0;
				summary.YZ = 0.0;
			}
			// When NJ(summary.O) holds, DZ is used instead. For example, an amount of 24.99 goes
			// wholly into OZ with the other three set to zero; 25 or more puts the same LU(amount,
			// 0.25) value into all four.
			double amount = summary.O;

			if (NJ(amount))
				amount = summary.DZ;
			if (amount < 25.0)
			{
				summary.OZ = amount;
				summary.WZ = 0.0;
				summary.GZ = 0.0;
				summary.MZ = 0.0;
				return;
			}
			summary.OZ = LU(amount, 0.25);
			summary.WZ = LU(amount, 0.25);
			summary.GZ = LU(amount, 0.25);
			summary.MZ = LU(amount, 0.25);
		}

		/// <summary>
		/// The upper bound of each band is inclusive. For example, 43953 returns 15, 50000 returns
		/// 22, 136270 returns 26 and 136271 returns 29. The method is virtual, so subclasses can
		/// replace the bands.
		/// </summary>
		protected virtual double II(double K)
		{
			double firstLimit = 43953.0;
			double secondLimit = 87907.0;
			double thirdLimit = 136270.0;

			if (K <= firstLimit)
			{
				return 15.0;
			}
			if (K <= secondLimit && K > firstLimit)
			{
				return 22.0;
			}
			if (K <= thirdLimit && K > secondLimit)
			{
				return 26.0;
			}
			return 29.0;
		}

		private void MKK()
		{
			EKK();
			AKK();
			HKK();
		}

		/// <summary>
		/// Clears only the listed columns; B, Q and C keep their values. It returns quietly when
		/// the row at U is absent.
		/// </summary>
		private void EKK()
		{
			var row = L.RQ.GSTC1.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.HVB;

			if (row == null)
			{
				return;
			}
			row.R = 0.0;
			row.D = 0.0;
			row.O = 0.0;
			row.W = 0.0;
			row.M = 0.0;
			row.A = 0.0;
			row.N = 0.0;
			row.U = 0.0;
			row.V = 0.0;
		}

		private void AKK()
		{
			var row = L.RQ.GSTC2.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.SVB;

			if (row == null)
			{
				return;
			}
			row.Q = 0.0;
			row.R = 0.0;
			row.O = 0.0;
			row.W = 0.0;
			row.M = 0.0;
			row.A = 0.0;
			row.S = 0.0;
			row.N = 0.0;
			row.L = 0.0;
			row.V = 0.0;
			row.KK = 0.0;
			row.ZK = 0.0;
		}

		private void HKK()
		{
			var row = L.RQ.GSTC3.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.IVB;

			if (row == null)
			{
				return;
			}
			row.R = 0.0;
			row.O = 0.0;
			row.W = 0.0;
			row.M = 0.0;
			row.A = 0.0;
			row.S = 0.0;
			row.L = 0.0;
			row.XK = 0.0;
			row.V = 0.0;
		}

		/// <summary>
		/// K is the child count. For example, K = 2 gives R = 286 and D = 272 + 272 + 286 = 830. A
		/// is clamped at zero before the fixed 35465 threshold is passed to PU, and 5% of that
		/// result is set against D.
		/// </summary>
		private void SKK(int K)
		{
			var row = L.RQ.GSTC1.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.HVB;

			if (row == null)
			{
				return;
			}
			AKK();
			HKK();
			row.B = 272.0;
			row.Q = 272.0;
			row.C = K;
			row.R = K * 143.0;
			row.D = row.B + row.Q + row.R;
			row.O = PU(HJ(L.RQ.UserNetIncome, DER.Z(12138)), SBK + WK.ER) + PU(HJ(L.RQ.UserInfo, DER.Z(12395)), AK.LZ + AK.ZQ);
			row.W = CK.N + QK.QZ;
			row.M = QK.CZ + V.L;
			row.A = row.O - row.W + row.M;

			if (row.A < 0.0)
			{
				row.A = 0.0;
			}
			row.S = 35465.0;
			row.N = PU(row.A, row.S);
			row.U = row.N * 0.05;
			row.V = PU(row.D, row.U);
			// Written under the DER.Z(12379) key, which is the same key GKK reads from the
			// partner's Summery table for summary.DZ.
			TU(DER.Z(12426), DER.Z(12379), row.V);
		}

		/// <summary>
		/// Used only when there are no children. O is 2% of R, capped at 143 in W; for example, R =
		/// 10000 gives O = 200 and W = 143.
		/// </summary>
		private void IKK(int K)
		{
			var row = L.RQ.GSTC2.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.SVB;

			if (row == null)
			{
				return;
			}
			EKK();
			HKK();
			row.B = 272.0;
			row.Q = PU(HJ(L.RQ.UserNetIncome, DER.Z(12138)), SBK);
			row.C = 8833.0;
			row.R = PU(row.Q, row.C);
			row.O = row.R * 0.02;
			row.W = row.O;

			if (row.W > 143.0)
			{
				row.W = 143.0;
			}
			row.M = row.B + row.W;
			row.A = row.Q;
			row.S = CK.N;
			row.N = V.L;
			row.L = row.A - row.S + row.N;

			if (row.L < 0.0)
			{
				row.L = 0.0;
			}
			row.U = 35465.0;
			row.V = PU(row.L, row.U);
			row.KK = row.V * 0.05;
			row.ZK = PU(row.M, row.KK);
			TU(DER.Z(12426), DER.Z(12379), row.ZK);
		}

		/// <summary>
		/// Reached only with K of at least 1, so C = K - 1 is never negative. The first child is
		/// covered by the fixed D of 143. For example, K = 3 gives C = 2, R = 286 and O = 272 + 272
		/// + 286 + 143 = 973.
		/// </summary>
		private void TKK(int K)
		{
			var row = L.RQ.GSTC3.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.IVB;

			if (row == null)
			{
				return;
			}
			EKK();
			AKK();
			row.B = 272.0;
			row.Q = 272.0;
			row.C = K - 1;
			row.R = (K - 1) * 143.0;
			row.D = 143.0;
			row.O = row.B + row.Q + row.R + row.D;
			row.W = PU(HJ(L.RQ.UserNetIncome, DER.Z(12138)), SBK + WK.ER);
			row.M = CK.N;
			row.A = V.L;
			row.S = row.W - row.M + row.A;

			if (row.S < 0.0)
			{
				row.S = 0.0;
			}
			row.L = PU(row.S, 35465.0);
			row.V = row.L * 0.05;
			row.XK = PU(row.O, row.V);
			TU(DER.Z(12426), DER.Z(12379), row.XK);
		}

		/// <summary>
		/// Age comes from the year alone, and dependants aged 18 or over are ignored. For example,
		/// one dependant aged 5 and one aged 13 give (113.08 + 135.08) × 12 = 2977.92.
		/// </summary>
		private double PKK()
		{
			int under7 = 0;
			int under12 = 0;
			int under16 = 0;
			int under18 = 0;

			foreach (DataRow dataRow in L.RQ.Dependant.Rows)
			{
				var dependant = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.KVB;

				if (!dependant.WZ() && dependant.C.Length == 8)
				{
					int birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));
					int age = RMR.Z - birthYear;

					if (age < 7)
						under7++;
					else if (age < 12)
						under12++;
					else if (age < 16)
						under16++;
					else if (age < 18)
						under18++;
				}
			}
			return (under7 * 113.08 + under12 * 120.75 + under16 * 135.08 + under18 * 143.16) * 12.0;
		}

		private void NKK(int K)
		{
			// K is the under-17 child count from GKK. For the DER.Z(7009) value of WI, PKK
			// replaces this with its own age-banded count of the Dependant rows.
			double baseBenefit = K * 122.58 * 12.0;

			if (WI.Equals(DER.Z(7009)))
				baseBenefit = PKK();

			double extraBenefit = 0.0;

			// Each child beyond two adds 8.58 × 12 = 102.96. For example, K = 3 gives 4412.88 +
			// 102.96 = 4515.84 before the income reduction.
			if (K > 2)
				extraBenefit = (K - 2) * 8.58 * 12.0;

			double maxBenefit = baseBenefit + extraBenefit;
			double familyIncome = HJ(L.RQ.UserNetIncome, DER.Z(12138)) + HJ(L.RQ.UserInfo, DER.Z(12395));
			double threshold = 44701.0;
			double excess = PU(familyIncome, threshold);
			double reduction = LU(excess, 0.02);

			// The rate passed to LU is 0.02 for one child and 0.04 for two or more, applied to
			// income above 44701.
			if (K > 1)
				reduction = LU(excess, 0.04);

			double benefit = PU(maxBenefit, reduction);
			TU(DER.Z(12426), DER.Z(12049), benefit);
		}

		/// <summary>
		/// The rate passed to LU rises with the child count. K = 1 gives a maximum of 2278.92 at
		/// 0.122, K = 2 gives 4294.92 at 0.23, and K = 3 gives 6212.88 at 0.333. K = 0 leaves the
		/// maximum at 0.
		/// </summary>
		private void LKK(int K)
		{
			double firstChild = 0.0;
			double rate = 0.122;

			if (K > 0)
				firstChild = 2278.92;

			double secondChild = 0.0;

			if (K > 1)
			{
				secondChild = 2016.0;
				rate = 0.23;
			}
			double additional = 0.0;

			if (K > 2)
			{
				additional = (K - 2) * 159.83 * 12.0;
				rate = 0.333;
			}
			double maxBenefit = firstChild + secondChild + additional;
			double familyIncome = HJ(L.RQ.UserNetIncome, DER.Z(12138)) + HJ(L.RQ.UserInfo, DER.Z(12395));
			double threshold = 26021.0;
			double excess = PU(familyIncome, threshold);
			double reduction = LU(excess, rate);
			double benefit = PU(maxBenefit, reduction);
			TU(DER.Z(12426), DER.Z(12060), benefit);
		}

		/// <summary>
		/// K is the qualifying count from GKK, meaning children with VZ() false and a matching S.
		/// For example, K = 2 gives 5389.92 before the reduction, which uses the same rates as NKK.
		/// </summary>
		private void JKK(int K)
		{
			double maxBenefit = K * 224.58 * 12.0;
			double familyIncome = HJ(L.RQ.UserNetIncome, DER.Z(12138)) + HJ(L.RQ.UserInfo, DER.Z(12395));
			double excess = PU(familyIncome, 44701.0);
			double reduction = LU(excess, 0.02);

			if (K > 1)
				reduction = LU(excess, 0.04);

			double benefit = PU(maxBenefit, reduction);
			TU(DER.Z(12426), DER.Z(12071), benefit);
		}

		private double UKK(int K)
		{
			double credit = 0.0;
			double earnedIncome = CK.Q + HJ(L.RQ.UserInfo, DER.Z(12395));
			double familyIncome = HJ(L.RQ.UserNetIncome, DER.Z(12138)) + HJ(L.RQ.UserInfo, DER.Z(12395));

			// Steps are cumulative; for example, K = 3 gives 736 + 669 + 401 = 1806.
			if (K > 0)
				credit = credit + 736.0;
			if (K > 1)
				credit = credit + 669.0;
			if (K > 2)
				credit = credit + 401.0;
			if (K > 3)
				credit = credit + 134.0;

			// The credit is limited to 8% of the PU result on earned income, with that cap itself
			// held at 1940 or below.
			double cap = PU(earnedIncome, 2760.0) * 0.08;

			if (cap > 1940.0)
				cap = 1940.0;
			if (credit > cap)
				credit = cap;

			double reduction = PU(familyIncome, 35916.0) * 0.04;

			return PU(credit, reduction);
		}

		private double VKK(int K)
		{
			double result = 0.0;
			double earnedIncome = CK.Q + HJ(L.RQ.UserInfo, DER.Z(12395));
			double familyIncome = HJ(L.RQ.UserNetIncome, DER.Z(12138)) + HJ(L.RQ.UserInfo, DER.Z(12395));

			// Returns zero unless earned income is above 10000 and family income is below 21480.
			// Only children beyond two then count, at 33 each, so K = 4 gives 66.
			if (!(earnedIncome > 10000.0) || !(familyIncome < 21480.0))
			{
				return 0.0;
			}
			double extra = 0.0;
			if (K > 2)
			{
				extra = (K - 2) * 2.75 * 12.0;
			}
			return result + extra;
		}

		private void XZK(int K, int Z)
		{
			string province;

			// Only two WI values write anything: DER.Z(7009) writes UKK(K) and DER.Z(794) writes
			// VKK(K). A null WI or any other value returns without writing.
			if ((province = WI) != null)
			{
				if (!(province == DER.Z(7009)))
				{
					if (!(province == DER.Z(794)))
					{
						return;
					}
				}
				else
				{
					TU(DER.Z(12426), DER.Z(12080), UKK(K));
					return;
				}
				TU(DER.Z(12426), DER.Z(12080), VKK(K));
			}
		}

		private void ZZK()
		{
			BZK();
		}

		/// <summary>
		/// VU runs before the partner check on every call, including calls made through KZK and
		/// ZZK.
		/// </summary>
		public void BZK()
		{
			VU();

			if (L.VZ != -1)
			{
				WQ = true;
				OQ = L.XB;

				return;
			}
			WQ = false;
			OQ = null;
		}

		/// <summary>
		/// Both overloads go through KZK, so they trigger BZK when no partner is cached yet.
		/// </summary>
		protected double QZK(string K, string Z)
		{
			return KZK.SC(K, Z);
		}

		protected double QZK(string K, string Z, int B)
		{
			return KZK.SC(K, Z, B);
		}

		public virtual void TI(bool K)
		{
		}

		public override string ZI()
		{
			return "";
		}

		/// <summary>
		/// Removes the handlers stored in MQ, GQ and EQ and clears QQ.
		/// </summary>
		public void CZK()
		{
			L.L -= MQ;
			NGR.RK -= GQ;
			L.XK -= EQ;
			QQ = false;
		}

		public bool RZK
		{
			get
			{
				return DQ;
			}
			set
			{
				DQ = value;
			}
		}

		/// <summary>
		/// Starts at -1 from the constructor.
		/// </summary>
		public int DZK
		{
			get
			{
				return FQ;
			}
			set
			{
				FQ = value;
			}
		}

		public bool FZK
		{
			get
			{
				return YQ;
			}
			set
			{
				YQ = value;
			}
		}

		/// <summary>
		/// Z and B are ignored, and the call forwards to the single-argument NI.
		/// </summary>
		public virtual bool NI(string K, string Z, int B)
		{
			return NI(K);
		}

		public virtual void VI()
		{
			ZK.O = 0.0;
		}

		/// <summary>
		/// In each of the three T1163 rows, columns whose type name matches either DER string are
		/// set to 0.0 or integer 0; all other columns keep their values. The form from L.HR then
		/// gets ZI() only if it is not null.
		/// </summary>
		protected void YZK()
		{
			var partA1 = L.RQ.T1163P1.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.DZQ;
			var partA2 = L.RQ.T1163P2.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.FZQ;
			var partA3 = L.RQ.T1163P3.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.YZQ;

			foreach (DataColumn column in partA1.Table.Columns)
			{
				if (column.DataType.ToString().Equals(DER.Z(12441)))
				{
					partA1[column.ColumnName] = 0.0;
				}
				else if (column.DataType.ToString().Equals(DER.Z(12468)))
				{
					partA1[column.ColumnName] = 0;
				}
			}
			foreach (DataColumn column in partA2.Table.Columns)
			{
				if (column.DataType.ToString().Equals(DER.Z(12441)))
				{
					partA2[column.ColumnName] = 0.0;
				}
				else if (column.DataType.ToString().Equals(DER.Z(12468)))
				{
					partA2[column.ColumnName] = 0;
				}
			}
			foreach (DataColumn column in partA3.Table.Columns)
			{
				if (column.DataType.ToString().Equals(DER.Z(12441)))
				{
					partA3[column.ColumnName] = 0.0;
				}
				else if (column.DataType.ToString().Equals(DER.Z(12468)))
				{
					partA3[column.ColumnName] = 0;
				}
			}
			DSB form = L.HR(DER.Z(14), 0);

			if (form != null)
			{
				form.ZI();
			}
		}

		protected virtual void ZT()
		{
		}

		/// <summary>
		/// Returns early when the UserNetFederalTax row at U is absent. The order of calls matters,
		/// because later steps read columns written by earlier ones.
		/// </summary>
		private void OZK()
		{
			var row = L.RQ.UserNetFederalTax.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.EQQ;

			if (row == null)
			{
				return;
			}
			ECK();
			row.B = XK.Q;
			row.C = XK.Q + row.Q;
			row.R = XK.HQ;

			double amount = 0.0;
			// KQ and ZQ are the private static rates applied to CK.XK and to the PU result of CK.U
			// and CK.XK.
			row.D = LU(CK.XK, KQ) + LU(PU(CK.U, CK.XK), ZQ);
			amount = HJ(L.RQ.T691, DER.Z(12493));

			// L.HQ is held true only while W is adjusted, and finally restores it even on an
			// exception.
			bool savedFlag = L.HQ;
			L.HQ = true;

			try
			{
				// When XV holds, W is only lowered to the T691 amount, and not at all while L.CQ
				// is set. Otherwise W is replaced whenever UJ reports a mismatch.
				if (XV(row, DER.Z(12502)))
				{
					if (row.W > amount && !L.CQ)
					{
						row.W = amount;
					}
				}
				else if (!UJ(row.W, amount))
				{
					row.W = amount;
				}
			}
			finally
			{
				L.HQ = savedFlag;
			}
			VCK();
			LZK();
			amount = 0.0;
			amount += row.R;
			amount += row.B;
			amount += row.D;
			amount += row.O;
			amount += row.W;
			row.A = amount;
			amount = row.C - row.A;

			// Clamped so that a total above C gives 0, not a negative S. N is then the smaller of
			// AK and TK.
			row.S = (amount < 0.0 ? 0.0 : amount);
			FCK();
			row.N = (row.AK < row.TK ? row.AK : row.TK);
			row.L = PU(row.S, row.N);
			amount = LU(row.QK, 0.15);
			// The LU result on QK is capped at 750.
			row.CK = ((amount > 750.0) ? 750.0 : amount);
			if (TJ(KK.KK) || TJ(KK.ZK))
			{
				LBK();
			}
			UCK();
			row.DK = row.ZK + row.BK + row.CK;

			// When RQ is false and WI is not DER.Z(794), both XK and V are cleared before the
			// checks below.
			if (!RQ)
			{
				if (!WI.Equals(DER.Z(794)))
				{
					row.XK = 0.0;
					row.V = 0.0;
				}
			}

			// A set XK with V failing NJ clears XK and reports YPC.XZ. XK greater than V clears
			// both and reports YPC.KZ.
			if (TJ(row.XK) && NJ(row.V))
			{
				row.XK = 0.0;
				L.ER(DPC.B, YPC.XZ);
			}
			else if (row.XK > row.V)
			{
				row.V = (row.XK = 0.0);
				L.ER(DPC.B, YPC.KZ);
			}
			amount = LU(row.XK, 0.666667);

			double limit = LU(row.V, 0.066667);
			// U is the smaller of the two LU results on XK and V.
			row.U = ((amount < limit) ? amount : limit);
			amount = row.L - row.DK - row.U;
			ECK();

			// When TJ(row.Q) holds, the computed difference is discarded in favour of the T1206
			// value.
			if (TJ(row.Q))
				amount = HJ(L.RQ.T1206, DER.Z(4500));

			L.HR(DER.Z(4630), 0).ZI();

			// FK is only written when the NJ check passes, clamped at zero. Otherwise it keeps
			// whatever value it already had.
			if (NJ(HJ(L.RQ.T691, DER.Z(5560))))
				row.FK = ((amount < 0.0) ? 0.0 : amount);
			// GK is taken from UserT5006 only when RQ is set, the same flag cached in the
			// constructor.
			if (RQ)
				row.GK = EU(L.RQ.UserT5006, DER.Z(4037));
			else
				row.GK = 0.0;

			row.MK = row.YK + row.WK + row.GK + EU(L.RQ.UserT5006, DER.Z(12519));

			row.EK = row.RK + row.FK + row.MK + HJ(L.RQ.RC310, DER.Z(12536));
			// The total is published to ZK.B before JI and JZK run, so those see the new value.
			ZK.B = row.EK;
			JI();
			JZK();
		}

		/// <summary>
		/// When L.TZ is set, the static WZ is returned unchanged. Otherwise it goes through LU with
		/// IZK as the multiplier when TZK holds, or 1.0 when it does not.
		/// </summary>
		private double WZK
		{
			get
			{
				if (L.TZ)
				{
					return WZ;
				}

				double factor = IZK;

				double amount = WZ;
				double multiplier;

				if (TZK)
				{
					multiplier = factor;
				}
				else
				{
					multiplier = 1.0;
				}
				return LU(amount, multiplier);
			}
		}
	}
}
