using System;
using System.Data;
using ZenleRex.TaxEngine2014.TaxDataRep;
using ZenleRex.TaxEngine2014.Operations;
using TaxTablesRep;
using ZenleRex.Exceptions;
using System.Collections.Specialized;
using ZenleRex.TaxEngine2014;

namespace A
{
	public class JPC : MSB
	{
		private double basicAmount = 7708;

		private double spouseAmountBase = 7201;

		private double spouseAmountCap = 6546;

		private double secondaryAmountBase = 6294;

		private double medicalThreshold = 1678;

		private double surtaxThreshold = 12500;

		private double cnValue = 3764;

		private double rnValue = 28019;

		private double dnValue = 6923;

		private double fnValue = 7412;

        private double ynValue = 14399;


        private double wnValue = 6890;

		/// <summary>
		/// The ZR, YK, BR and QR figures set here are the inputs the base class reads. CR and DR
		/// start out equal.
		/// </summary>
		public JPC(RMR K, int Z)
             : base(K, Z)
		{
			ZR.K = 1150;
			ZR.Z = 500;
			ZR.B = 0;
			ZR.Q = 0.750;
			ZR.C = 0;
			ZR.R = 100;
			ZR.D = 0.5000;
			ZR.O = 75;
			ZR.W = 550;
			ZR.M = 0.3333;
			ZR.A = 300;

            YK.D = 0.1500;

			CR = 2446;
            DR = 2446;
			YK.TK = 4019;
			YK.NK = 2354;
            YK.VK = 6890;
			YK.XZ = 10909;
			YK.SZ = 1678;
			YK.IZ = 100000000;
			BR.K = 28019;
			BR.Z = 3764;
			BR.B = 1000;

			QR.K = 120;
			QR.Z = 400;
			QR.B = 5000;
			GK.JQ = 0;
			ZK.EK = 0;


		}

		override public void VI()
		{
			// The tax row is reset before the credit row is checked. A missing credit row returns
			// with only the tax row cleared.
			LXQ taxRow = L.RQ.P428.Rows[U] as LXQ;
			taxRow.PZ = 0;
			taxRow.GB = 0;
			taxRow.IB = 0;
			taxRow.PB = 0;
			taxRow.UC = 0;
			taxRow.KR = DER.Z(1213405);
			taxRow.PB = 0;
			taxRow.BD = taxRow.FD = 0;
			CKQ creditRow = L.RQ.PS2.Rows[U] as CKQ;
			if (creditRow == null)
			{
				return;
			}

			creditRow.B = creditRow.Q = creditRow.C = creditRow.R = creditRow.O = creditRow.W = 0;
			creditRow.D = creditRow.M = creditRow.A = 0;
			GK.ZB = "";
			GK.LZ = "";
			GK.JZ = "";
			GK.UZ = "";
			WK.V = "";
			WK.XK = "";
			WK.KK = "";
			WK.ZK = "";
			XT = 0;
		}
		override protected double CN
		{
			get
			{
				return cnValue;
			}
		}
		override protected double RN
		{
			get
			{
				return rnValue;
			}
		}
		override protected double DN
		{
			get
			{
				return dnValue;
			}
		}
		override protected double FN
		{
			get
			{
				return fnValue;
			}
		}
		override protected double YN
		{
			get
			{
				return ynValue;
			}
		}
		override protected double WN
		{
			get
			{
				return wnValue;
			}
		}

		override public double XT
		{
			get
			{
				return GK.XQ;
			}
			set
			{
				GK.XQ = value;
			}
		}

		override protected double II(double K)
		{
			double baseValue = base.II(K);
			double rate = 0;
			// The rate rises with GK.B across the GK.N and GK.BK boundaries and is added to the
			// base value.
			if (GK.B <= GK.N)
			{
				rate = 9.8;
			}
			else if (GK.B <= GK.BK)
			{
				if (GK.B > GK.N)
				{
					rate = 13.8;
				}
				else
				{
					rate = 16.7;
				}
			}
			else
			{
				rate = 16.7;
			}
			return rate + baseValue;
		}
        public override string WI
        {
            get
            {
                return DER.Z(4984);
            }
        }
		override protected double MN()
		{
			double total = 0;
			for (int line = 9; line <= 21; line = line + 1)
			{
				total += HJ(DER.Z(16349), DER.Z(7548) + Convert.ToString(line));
			}
			total += GK.EB;
			total += HJ(DER.Z(7675), DER.Z(12977));
			total = total + XK.YZ;
			return total;
		}
		override protected string OI
		{
			get
            {
				return DER.Z(1213700);
			}
		}

		override protected double IP
		{
			get
			{
				return GK.AD;
			}
		}
		override protected double TT
		{
			get
			{
				return .1670;
			}
		}
		override protected double LT
		{
			set
			{
				GK.JQ = value;
			}
		}
		override protected double JT
		{
			get
			{
				return .1050;
			}
		}
		override protected double VT
		{
			get
			{
				return .0320;
			}
		}
		override protected double XP
		{
			get
			{
				return GK.VR;
			}
		}
		override protected double KP
		{
			get
			{
				return GK.ZD;
			}
		}
		override protected double WT
		{
			get
			{
				return 47.37;
			}
		}

		protected override StringCollection RI
		{
			get
			{
				StringCollection messages = new StringCollection();
				if (JU)
				{

					if (!XV(AK, DER.Z(17183)))
					{
						if (GK.CR > 0)
						{
							messages.Add(WPC.M(YPC.DF, DER.Z(81316)));
						}
					}
				}
				if (HDK)
				{
					if (GK.NZ == 0)
					{
						messages.Add(WPC.A(YPC.FF, DER.Z(81316), DER.Z(1213573)));
					}
				}
				return messages;
			}
		}

		protected override bool DI
		{
			get
			{
				return XV(GK, DER.Z(38483));
			}
		}
		override public void PI(bool K)
		{
			if (K)
			{
				GK.KR = DER.Z(3044);
			}
			else
			{
				GK.KR = DER.Z(6685);
			}
		}

		override protected double PP()
		{
			return KZK.SC(KZK.RQ.P428, DER.Z(5166));
		}
		override protected double NP()
		{
			return KZK.SC(KZK.RQ.P428, DER.Z(4513));
		}
		override protected double JP()
		{
			double value = KZK.SC(DER.Z(5452), DER.Z(12168));
			// Above GK.N, the tax-row amount is scaled by 10.204081632653061 instead of the raw
			// value being returned.
			if (value > GK.N)
			{
				return LU(KZK.SC(KZK.RQ.P428, DER.Z(13233)), 10.204081632653061);
			}
		    return value;
		}
		override protected double UP()
		{
			double amount1 = KZK.SC(KZK.RQ.P428,DER.Z(7136));
            double amount4 = KZK.SC(KZK.RQ.P428, DER.Z(4422));
            double amount5 = KZK.SC(KZK.RQ.P428, DER.Z(3645));
            double amount6 = KZK.SC(KZK.RQ.P428, DER.Z(3658));
            double amount7 = KZK.SC(KZK.RQ.P428, DER.Z(4435));
            double amount2 = KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14385));
            double amount3 = KZK.SC(KZK.RQ.RC269, DER.Z(12977));
			return amount1 + amount4 + amount5 + amount6 + amount7 + amount2 + amount3;
		}
		override public void UI(bool K)
		{
		}

		override protected double EN
		{
			get
			{
				if (BK.EK > GK.N)
				{
					return LU(GK.LQ, 10.204081632653061);
				}
		        return BK.EK;
			}
		}
		override protected void HP()
		{
			// WK.RK is 500 when XK.OZ is positive, otherwise 0. It is mirrored into ZK.EK.
			if (XK.OZ > 0)
			{
				WK.RK = 500;
			}
			else
			{
				WK.RK = 0;
			}
			ZK.EK = WK.RK;
		}

	    override protected void AP()
		{
			GN();
			LXQ row = L.RQ.P428.Rows[U] as LXQ;
			if (row == null)
			{
				return;
			}

            int line, column;
            double amount;
            bool prorate;
            double prorationFactor;
            float residencyFactor;
            double cappedAmount;
            int maxCount;
            bool excluded;
            int childCount;

            // This clears grid cells on lines 2–4, columns 2–8. Column 5 is skipped and keeps its
            // value.
            for (line = 2; line < 5; line++)
            {
                for (column = 2; column < 9; column++)
                {
                    if (column != 5)
                        row[DER.Z(7548) + line + DER.Z(12654) + column] = 0d;
                }
            }
			amount = 0;
		    row.B = HJ(DER.Z(5452), DER.Z(12168));
			row.N = 31984;
			row.V = 3134;
			row.BK = 63969;
			row.RK = 7548;
		    prorate = L.TZ;
			prorationFactor = 1;
			if (prorate)
			{
				prorationFactor = SZK;
			}
			residencyFactor = IZK;
			row.GZ = basicAmount * residencyFactor;
			row.MZ = YK.W;
			amount = YK.N;
			cappedAmount = LU(secondaryAmountBase, residencyFactor);
			// TZ takes the smaller of YK.N and the residency-scaled secondary base, then applies
			// the proration factor.
			row.TZ = LU(amount > cappedAmount ? cappedAmount : amount, prorationFactor);
			// When the field is not flagged, it is forced to the YK value. When it is flagged,
			// only a larger value is cut back, and only while L.CQ is false.
			if (!XV(row, DER.Z(38035)))
			{
				if (!UJ(row.PZ, YK.ZK))
				{
					row.PZ = YK.ZK;
				}
			}
			else if (row.PZ > YK.ZK && !L.CQ)
			{
				row.PZ = YK.ZK;
			}
			if (!XV(row, DER.Z(38054)))
			{
				if (!UJ(row.GB, YK.HK))
				{
					row.GB = YK.HK;
				}
			}
			else if (row.GB > YK.HK && !L.CQ)
			{
				row.GB = YK.HK;
			}
			// Under 18, HB is YK.UK plus YK.VK held to YK.XZ, and only when UK is positive.
			// Otherwise the flat VK applies only when XK.KB is positive.
			if (OJ() < 18)
			{
				amount = YK.UK;
				if (amount > 0)
				{
					amount += YK.VK;
					row.HB = amount > YK.XZ ? YK.XZ : amount;
				}
				else
				{
					row.HB = 0;
				}
			}
			else if (XK.KB > 0)
			{
				row.HB = YK.VK;
			}
			else
			{
				row.HB = 0;
			}
			row.HB = LU(row.HB, SZK);
			if (!XV(row, DER.Z(38073)))
			{
				if (!UJ(row.IB, YK.GZ))
				{
					row.IB = YK.GZ;
				}
			}
            else if (row.IB > YK.GZ)
            {
                if (!L.CQ)
                {
                    row.IB = YK.GZ;
                }
            }
			row.CQ = YK.HZ;
			row.FB = XK.RZ;
			row.YB = XK.DZ;
			row.OB = XK.FZ;
			row.WB = XK.VZ;
			// WB is held to BR.B (1000).
			if (row.WB > BR.B)
			{
				row.WB = BR.B;
			}
			row.JB = XK.QB;
			row.UB = EU(L.RQ.PS11,DER.Z(4672));
			row.KQ = LU(HJ(L.RQ.PS2, DER.Z(7136)), L.TZ ? residencyFactor : 1);
			row.MQ = HJ(L.RQ.UserSchedule9, DER.Z(78865));
			row.AQ = HJ(L.RQ.UserSchedule9, DER.Z(78880));
			// PB is held to 500.
			if (row.PB > 500)
			{
				row.PB = 500;
			}
			// A single bracket applies. The threshold's tax (row.W, row.V or row.RK) is added to
			// the rate times the income above that threshold. For example, B = 40000 falls in the
			// middle bracket: (40000 − 31984) × 0.138 ≈ 1106.21, plus 3134 gives 4240.21.
			if (row.B <= row.N)
			{
				row.C = row.B;
				row.D = row.C - row.R;
				row.O = LU(row.D, .098);
				row.M = row.O + row.W;
				row.LQ = row.M;
			}
			else if ((row.B <= row.BK))
			{
				if ((row.B > row.N))
				{
					row.S = row.B;
					row.L = row.S - row.N;
					row.U = LU(row.L, .138);
					row.XK = row.U + row.V;
					row.LQ = row.XK;
				}
			}
			else
			{
				row.ZK = row.B;
				row.QK = row.ZK - row.BK;
				row.CK = LU(row.QK, .167);
				row.DK = row.CK + row.RK;
				row.LQ = row.DK;
			}
			// Without proration the spouse base is scaled by residency before the cap. With
			// proration it is scaled after the cap, at the step below.
			if (!prorate)
			{
				row.EZ = LU(spouseAmountBase, residencyFactor);
			}
			else
			{
				row.EZ = spouseAmountBase;
			}
			if (JU)
			{
				row.AZ = XK.IK;
				row.HZ = PU(row.EZ, row.AZ);
				row.IZ = row.HZ > spouseAmountCap ? spouseAmountCap : row.HZ;
				if (prorate)
				{
					row.IZ = LU(row.IZ, residencyFactor);
				}
				if (!SQ)
				{
					row.IZ = 0;
				}
			}
			else
			{
                row.IZ = row.AZ = 0;
			}
			// Only one of the spouse amount (IZ) and the secondary amount (TZ) survives. If TZ is
			// larger, XK.PK versus XK.HK decides which one is zeroed; otherwise TZ is dropped.
			if (row.TZ > row.IZ)
			{
				if (XK.PK > XK.HK)
				{
					row.IZ = 0;
				}
				else
				{
					row.TZ = 0;
				}
			}
			else
			{
				row.TZ = 0;
			}
			// The medical threshold is the lesser of 3% of V.YZ and medicalThreshold. For example,
			// V.YZ = 40000 gives 1200; 60000 gives 1800, which is held to 1678.
			amount = V.YZ * .030;
			row.BQ = amount < medicalThreshold ? amount : medicalThreshold;
			row.ZQ = XK.WB;
			row.QQ = PU(row.ZQ, row.BQ);
			row.DQ = row.QQ + row.CQ;
			maxCount = MDK(true);
			if (!XV(WK, DER.Z(7033)))
			{
				row.NZ = 0;
				if (!L.UZ || (L.UZ && V.YZ <= QK.BZ))
                {
                    row.NZ = maxCount;
                }
			}
			// NZ may come from the user when the WK flag is set, so it is always held to
			// MDK(true). It is then worth 100 each.
			if (row.NZ > maxCount)
			{
				row.NZ = maxCount;
			}
			row.EB = row.NZ * 100;
			amount = row.GZ;
			amount += row.MZ;
			amount += row.IZ;
			amount += row.TZ;
			amount += row.PZ;
			amount += row.EB;
			amount += row.FB;
			amount += row.YB;
			amount += row.OB;
			amount = amount + XK.YZ;
			amount += row.WB;
			amount += row.GB;
			amount += row.HB;
			amount += row.IB;
			amount += row.PB;
			amount += row.JB;
			amount += row.UB;
			amount += row.RB;
			amount += row.KQ;
			amount += row.DQ;
			amount += HJ(L.RQ.RC269, DER.Z(12977));
			row.YQ = amount;
			// Credits are valued at 9.8%, except AQ, which is valued at 16.7%.
			row.GQ = LU(amount, .098);
			row.EQ = LU(row.MQ, .098);
			row.HQ = LU(row.AQ, .167);
			row.IQ = row.EQ + row.HQ;
			row.NQ = row.GQ + row.IQ;
			row.VQ = row.JQ + row.LQ;
			row.KC = row.NQ;
			row.DC = KK.O;
			row.YC = KK.W;
			row.CC = GDK(.105, .032);
			// DC, YC and EC each enter at 57.5%.
			row.FC = LU(row.DC, .575);
			row.OC = LU(row.YC, .575);
			row.WC = row.KC + row.CC + row.FC + row.OC;
			row.GC = PU(row.VQ, row.WC);
			if (TJ(HJ(L.RQ.T691, DER.Z(5560))))
            {
				row.EC = HJ(L.RQ.T691, DER.Z(65953));
			}
			else
			{
				row.EC = 0;
			}
			row.HC = LU(row.EC, .575);
			row.SC = row.GC + row.HC;
			// Surtax is 10% of SC above surtaxThreshold. For example, SC = 14000 gives (14000 −
			// 12500) × 0.1 = 150. Below the threshold PU yields the difference it is given, so
			// check PU before relying on it being zero there.
			row.TC = LU(PU(row.SC, surtaxThreshold), .1);
			row.JC = row.SC + row.TC;
			// UC is only allowed when JU holds. Otherwise it is cleared and a message is raised.
			// The L.UZ and L.TZ checks then override it in that order.
			if (TJ(row.UC) && !JU)
			{
				row.UC = 0;
				L.NR(DPC.B, YPC.TK, DER.Z(16214), DER.Z(81316));
			}
			if (L.UZ)
			{
                row.UC = KZK.SC(KZK.RQ.P428, DER.Z(22467));
			}
			if (L.TZ)
			{
				row.UC = 0;
			}
			row.XR = PU(row.JC, row.UC);
			WK.O = PU(QK.BZ, AK.LZ);
			WK.W = QK.CZ;
			WK.M = WK.O + WK.W;
			WK.A = QK.QZ;
			WK.S = PU(WK.M, WK.A);
			WK.B = PU(V.YZ, SBK);
			WK.Q = V.L;
			WK.C = WK.B + WK.Q;
			WK.R = CK.N;
			WK.D = PU(WK.C, WK.R);
			WK.N = WK.S + WK.D;
            // Before OJ 19, an empty XK.PK and GK.TZ clears the named field.
            if (OJ() < 19)
            {
                if (!TJ(XK.PK))
                {
                    if (!TJ(GK.TZ))
                    {
                        L.JQ(DER.Z(16349), DER.Z(38483), DER.Z(12938));
                    }
                }
            }
			if (XV(row, DER.Z(38483)))
			{
				excluded = L.HZ || L.TZ;
				if (!excluded)
				{
					row.BR = 250;
				}
				else
				{
					row.BR = 0;
				}

				if (JU)
				{
					if (XV(AK, DER.Z(17183)))
					{
						row.CR = 0;
					}
					else if (excluded)
					{
						row.CR = 0;
					}
					else
					{
						row.CR = 250;
					}
				}
				else
				{
					row.CR = 0;
				}
				// Any TZ amount adds FR, and this also removes the CR set above when JU holds.
				if (TJ(row.TZ))
				{
					if (!excluded)
					{
						row.FR = 250;
					}
					else
					{
						row.FR = 0;
					}
					if (JU)
					{
						row.CR = 0;
					}
				}
				else
				{
					row.FR = 0;
				}
				row.DR = row.BR + row.CR + row.FR;
				row.YR = 0;
				childCount = QT;
				// A negative child count leaves YR at zero. L.TZ always zeroes it. Each young
				// dependant adds 200.
				if (childCount >= 0)
				{
					row.YR = childCount;
				}
				else if (L.UZ)
				{
					row.YR = 0;
				}
				if (L.TZ)
				{
					row.YR = 0;
				}
				row.OR = row.YR * 200;
				row.WR = row.DR + row.OR;
			}
			else
			{
				row.BR = row.CR = row.FR = row.DR = row.OR = row.WR = 0;
			}
			row.GR = WK.N;
			row.ER = 15000;
			// The low-income reduction WR is cut by 5% of GR above 15000. For example, GR = 20000
			// takes off 250. NR then feeds the final UR.
			row.AR = PU(row.GR, row.ER);
			row.HR = LU(row.AR, .05);
			row.NR = PU(row.WR, row.HR);
			row.UR = PU(row.XR, row.NR);
			row.KD = YK.PZ;
			row.XD = row.UR;
			// ZD is computed and passed to YCK before VR is read. XD and ZD are then recomputed
			// with VR taken off. Keep this order, because the first ZD must not include VR.
			row.ZD = PU(row.XD, row.KD);
			YCK(row.ZD);
            row.VR = HJ(DER.Z(3586), DER.Z(62981));
			row.XD = PU(row.UR, row.VR);
			row.ZD = PU(row.XD, row.KD);
			row.YD = row.BD + row.FD;
			// The sum of BD and FD is capped at 7000.
			if (row.YD > 7000)
			{
				row.YD = 7000;
			}
			row.QD = PU(row.ZD, row.YD);
			// Up to OJ 17, ECK handles the result. Later, QD is stored in ZK.R.
			if (OJ() <= 17)
			{
				ECK();
			}
			else
			{
				ZK.R = row.QD;
			}
			row.RD = PU(row.NR, row.JC);
			JZK();
		}
		/// <summary>
		/// This counts dependants with an 8-character C whose first four characters give a year at
		/// most 18 before RMR.Z. They must also pass the NZ/M test, and they are excluded when both
		/// name parts match the filer's own. Convert.ToInt32 throws if those four characters are
		/// not digits.
		/// </summary>
		override protected int QT
		{
			get
			{
                int count = 0;
                string ownNamePart1 = L.UC(L.RQ.FS5, DER.Z(7557));
                string ownNamePart2 = L.UC(L.RQ.FS5, DER.Z(7570));
                foreach (System.Data.DataRow dataRow in L.RQ.Dependant.Rows)
				{
                    KVB dependant = dataRow as KVB;
					if (!dependant.WZ())
					{
                        if (dependant.C.Length == 8)
                        {
                            int birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));
                            if (RMR.Z - birthYear <= 18)
                            {
								if (dependant.NZ() || dependant.M.Length == 0)
								{
									if (!dependant.R.Equals(ownNamePart1) || !dependant.D.Equals(ownNamePart2))
									{
										count ++;
									}
								}
							}
						}
					}
				}
				return count;
			}
		}

        public override bool NI(string K, string Z, int B)
        {
            bool previousFlag;
            if (K == DER.Z(5051) || K == DER.Z(27060))
			{
				HP();
				if (L.UZ)
				{
                    if (Z.Equals(DER.Z(7033)))
					{
						// L.HQ is set only for the duration of these updates and is restored
						// afterwards, even when it was already true.
						previousFlag = L.HQ;
						L.HQ = true;
                        if (XV(WK, DER.Z(7033)))
						{
                            // Setting the WK flag clears GK.NZ and the dependant-count field, so
                            // the count is recomputed rather than kept.
                            L.XB.JQ(DER.Z(5051), DER.Z(7033), DER.Z(3044));
							if (GK.NZ != 0)
							{
								GK.NZ = 0;
							}
                            L.XB.JQ(DER.Z(16349), DER.Z(38018), 0);
						}
						else
						{
                            L.XB.JQ(DER.Z(5051), DER.Z(7033), DER.Z(6685));
						}
						L.HQ = previousFlag;
					}
				}
                // Both handled keys re-enter the base through the same key after HP has refreshed
                // WK.RK.
                return base.NI(DER.Z(16349));
			}
            return base.NI(K);
        }
	}
}
