/*
 * Fills the per-record rows of several tables with amounts computed from fixed constants,
 * inherited state and values read from other tables. The constructor overwrites inherited
 * defaults, and the static fields are returned through property overrides so the base class reads
 * them. AP fills an LXQ row of P428 and HP fills a JXQ row of P479; both call GN, which computes a
 * banded amount into YK and WK.MK and a capped amount into GK.UC. II picks one of four rates by
 * comparing GK.B with three thresholds and adds it to the base result. VI clears inherited fields
 * and a PS2 row before calling YZK.
 */
using System;
using System.Collections.Specialized;
using NativeWindows2.Log;
using ZenleRex.Library;
using ZenleRex.TaxEngine2014.TaxDataRep;

namespace A
{
    public class NPC : MSB
    {
        /// <summary>
        /// The constructor passes K and Z to the base constructor, and then its assignments replace
        /// whatever defaults that constructor set.
        /// </summary>
        public NPC(RMR K, int Z)
            : base(K, Z)
        {
            base.YK.D = 0.15;
            base.CR = 4530.0;
            base.DR = 4531.0;
            base.YK.TK = 4530.0;
            base.YK.NK = 2654.0;
            base.YK.VK = 11084.0;
            // XZ equals VK plus TK (11084 + 4530 = 15614); AP uses XZ as the cap on row.HB.
            base.YK.XZ = 15614.0;
            base.YK.SZ = 2171.0;
            base.YK.IZ = 5000.0;
            // BR.K and BR.Z hold the same numbers as IncomeThreshold and DependantLimit below, and
            // AP caps row.WB at BR.B.
            base.BR.K = 34873.0;
            base.BR.Z = 6686.0;
            base.BR.B = 1000.0;
            base.QR.K = 120.0;
            base.QR.Z = 400.0;
            base.QR.B = 5000.0;
            base.GK.LQ = 0.0;
        }

        /// <summary>
        /// The fields are static and not readonly, so assigning one changes it for every instance.
        /// PersonalAmount, SpouseAmount and EquivalentAmount all hold 13668.
        /// </summary>
        private static double PersonalAmount = 13668.0;
        private static double SpouseAmount = 13668.0;
        private static double DependantLimit = 6686.0;
        private static double IncomeThreshold = 34873.0;
        private static double EquivalentAmount = 13668.0;
        private static double ReductionThreshold = 10958.0;
        private static double ReductionLimit = 20003.0;
        private static double InfirmAmount = 11084.0;

        /// <summary>
        /// Clears inherited strings and amounts, then zeroes nine fields of the PS2 row at index U.
        /// If that row is missing it returns before YZK, so YZK runs only when the row exists.
        /// </summary>
        public override void VI()
        {
            base.GK.ZB = "";
            base.GK.LZ = "";
            base.GK.JZ = "";
            base.GK.UZ = "";
            base.GK.UB = 0.0;
            base.WK.NK = 0.0;
            base.WK.HB = 0.0;
            base.WK.V = "";
            base.WK.XK = "";
            base.WK.KK = "";
            // XT's setter writes GK.UB, so this assignment and the one above it set the same
            // field.
            base.XT = 0.0;
            CKQ row = base.L.RQ.PS2.Rows[base.U] as CKQ;
            if (row == null)
            {
                return;
            }
            // The chained assignment stores 0.0 in B, Q, C, R, O and W.
            row.B = (row.Q = (row.C = (row.R = (row.O = (row.W = 0.0)))));
            row.D = (row.M = (row.A = 0.0));
            base.YZK();
        }

        /// <summary>
        /// CN, RN, DN, FN, YN and WN each return one of the static fields above.
        /// </summary>
        protected override double CN
        {
            get
            {
                return DependantLimit;
            }
        }

        protected override double RN
        {
            get
            {
                return IncomeThreshold;
            }
        }

        protected override double DN
        {
            get
            {
                return EquivalentAmount;
            }
        }

        protected override double FN
        {
            get
            {
                return ReductionThreshold;
            }
        }

        protected override double YN
        {
            get
            {
                return ReductionLimit;
            }
        }

        protected override double WN
        {
            get
            {
                return InfirmAmount;
            }
        }

        /// <summary>
        /// XT uses GK.UB as its storage, so reading or writing either one gives the same value.
        /// </summary>
        public override double XT
        {
            get
            {
                return base.GK.UB;
            }
            set
            {
                base.GK.UB = value;
            }
        }

        /// <summary>
        /// The band is chosen by comparing GK.B with GK.N, GK.BK and GK.YK in that order. The
        /// second half of each else-if test is already implied by the branch before it failing. For
        /// example, a GK.B above GK.N but not above GK.BK gives 8.6 plus base.II(K). Any value
        /// above GK.YK gets 14.05.
        /// </summary>
        protected override double II(double K)
        {
            double baseValue = base.II(K);
            double rate = 0.0;
            if (base.GK.B <= base.GK.N)
            {
                rate = 5.9;
            }
            else if (base.GK.B <= base.GK.BK && base.GK.B > base.GK.N)
            {
                rate = 8.6;
            }
            else if (base.GK.B <= base.GK.YK && base.GK.B > base.GK.BK)
            {
                rate = 12.2;
            }
            else
            {
                rate = 14.05;
            }
            return rate + baseValue;
        }

        public override string WI
        {
            get
            {
                return DER.Z(856);
            }
        }

        protected override string OI
        {
            get
            {
                return DER.Z(1213609);
            }
        }

        protected override double IP
        {
            get
            {
                return base.GK.AD;
            }
        }

        /// <summary>
        /// 0.1405 is the same multiplier AP uses for its top band.
        /// </summary>
        protected override double TT
        {
            get
            {
                return 0.1405;
            }
        }

        /// <summary>
        /// Has only a setter. It writes GK.LQ, which the constructor sets to 0.
        /// </summary>
        protected override double LT
        {
            set
            {
                base.GK.LQ = value;
            }
        }

        /// <summary>
        /// JT and VT return the same pair, 0.115 and 0.06, that AP passes to GDK.
        /// </summary>
        protected override double JT
        {
            get
            {
                return 0.115;
            }
        }

        protected override double VT
        {
            get
            {
                return 0.06;
            }
        }

        protected override double XP
        {
            get
            {
                return base.GK.SC;
            }
        }

        protected override double KP
        {
            get
            {
                return base.GK.CR;
            }
        }

        protected override double WT
        {
            get
            {
                return 43.05;
            }
        }

        /// <summary>
        /// Builds a new collection on each read. It holds one message only when JU is true and both
        /// TJ and NJ pass; otherwise it is empty.
        /// </summary>
        protected override StringCollection RI
        {
            get
            {
                StringCollection stringCollection = new StringCollection();
                if (base.JU && base.TJ(base.WK.AK) && base.NJ(base.WK.NK))
                {
                    stringCollection.Add(WPC.W(YPC.EQ));
                }
                return stringCollection;
            }
        }

        /// <summary>
        /// Appends up to three messages to the base list. A status equal to neither of the two
        /// compared values adds NP. A status equal to the first value adds AP unless count parses
        /// as an integer from 1 to 5. A status equal to the second value adds HP when count does
        /// parse in that range. For example, count "7" adds AP under the first status and nothing
        /// under the second, while "3" adds HP under the second.
        /// </summary>
        protected override StringCollection CI
        {
            get
            {
                StringCollection ci = base.CI;
                string status = base.SJ(DER.Z(799), DER.Z(816));
                string count = base.SJ(DER.Z(799), DER.Z(866));
                int number = 0;
                if (!status.Equals(DER.Z(390)))
                {
                    if (!status.Equals(DER.Z(467)))
                    {
                        ci.Add(WPC.W(YPC.NP));
                    }
                }
                if (status.Equals(DER.Z(390)) && (!int.TryParse(count, out number) || number < 1 || number > 5))
                {
                    ci.Add(WPC.W(YPC.AP));
                }
                if (status.Equals(DER.Z(467)) && int.TryParse(count, out number) && number >= 1 && number <= 5)
                {
                    ci.Add(WPC.W(YPC.HP));
                }
                return ci;
            }
        }

        protected override double PP()
        {
            return base.KZK.SC(base.KZK.RQ.P428, DER.Z(5166));
        }

        protected override double NP()
        {
            return base.KZK.SC(base.KZK.RQ.P428, DER.Z(4513));
        }

        /// <summary>
        /// When the taxable income read here is above GK.N, the result comes from LU applied to a
        /// different P428 value. Otherwise the income itself is returned. 16.949152542372882 equals
        /// 1 divided by 0.059, the first-band multiplier in AP.
        /// </summary>
        protected override double JP()
        {
            double taxableIncome = base.KZK.SC(base.KZK.RQ.UserTaxableIncome, DER.Z(12168));
            if (taxableIncome > base.GK.N)
            {
                return base.LU(base.KZK.SC(base.KZK.RQ.P428, DER.Z(3676)), 16.949152542372882);
            }
            return taxableIncome;
        }

        /// <summary>
        /// Sums seven lookups across P428, UserFederalTax and RC269. The RC269 key is the same one
        /// AP adds at the end of its DQ total.
        /// </summary>
        protected override double UP()
        {
            return base.KZK.SC(base.KZK.RQ.P428, DER.Z(7136)) + base.KZK.SC(base.KZK.RQ.P428, DER.Z(4422)) + base.KZK.SC(base.KZK.RQ.P428, DER.Z(3645)) + base.KZK.SC(base.KZK.RQ.P428, DER.Z(3658)) + base.KZK.SC(base.KZK.RQ.P428, DER.Z(7173)) + base.KZK.SC(base.KZK.RQ.UserFederalTax, DER.Z(14385)) + base.KZK.SC(base.KZK.RQ.RC269, DER.Z(12977));
        }

        /// <summary>
        /// i runs from 9 through 20, so twelve keys are built by appending the number to the same
        /// prefix. One more lookup and XK.YZ are then added.
        /// </summary>
        protected override double MN()
        {
            double total = 0.0;
            for (int i = 9; i < 21; i++)
            {
                total += base.HJ(DER.Z(16349), DER.Z(7548) + Convert.ToString(i));
            }
            total += base.HJ(DER.Z(7675), DER.Z(12977));
            return total + base.XK.YZ;
        }

        /// <summary>
        /// Has the same shape as JP, but compares BK.EK with GK.N and passes GK.NQ to LU.
        /// </summary>
        protected override double EN
        {
            get
            {
                if (base.BK.EK > base.GK.N)
                {
                    return base.LU(base.GK.NQ, 16.949152542372882);
                }
                return base.BK.EK;
            }
        }

        /// <summary>
        /// This override has an empty body, so calling UI on this class does nothing.
        /// </summary>
        public override void UI(bool K)
        {
        }

        protected override void AP()
        {
            // GN runs before the row lookup, so its results are refreshed even when the P428 row
            // is missing and AP returns early.
            GN();
            LXQ row = base.L.RQ.P428.Rows[base.U] as LXQ;
            if (row == null)
            {
                return;
            }
            // i from 2 to 5 and j from 2 to 8 with 5 skipped gives 24 cells. They are zeroed
            // before the band step so a band not chosen this run keeps no old values.
            for (int i = 2; i <= 5; i++)
            {
                for (int j = 2; j < 9; j++)
                {
                    if (j != 5)
                    {
                        row[DER.Z(7548) + i + DER.Z(12654) + j] = 0.0;
                    }
                }
            }
            // The base amounts match the band arithmetic rounded: 39808 × 0.059 ≈ 2349. Adding
            // 39810 × 0.086 gives ≈ 5772, and adding 49823 × 0.122 gives ≈ 11851.
            row.N = 39808.0;
            row.V = 2349.0;
            row.BK = 79618.0;
            row.RK = 5772.0;
            row.YK = 129441.0;
            row.MK = 11851.0;
            // factor is SZK only when L.TZ is set. proration is always IZK, so GZ is passed
            // through LU with it in either case.
            bool prorated = base.L.TZ;
            double factor = 1.0;
            if (prorated)
            {
                factor = base.SZK;
            }
            double proration = base.IZK;
            row.GZ = base.LU(NPC.PersonalAmount, proration);
            double amount = 0.0;
            row.B = base.BK.EK;
            row.MZ = base.YK.W;
            row.TZ = base.LU(base.YK.N, factor);
            // PZ, GB and IB follow the same rule. When XV passes for the key, the entered value is
            // kept unless it exceeds the YK limit while L.CQ is false. When XV fails, the value is
            // replaced by the limit unless UJ passes.
            if (base.XV(row, DER.Z(38035)))
            {
                if (row.PZ > base.YK.ZK && !base.L.CQ)
                {
                    row.PZ = base.YK.ZK;
                }
            }
            else if (!base.UJ(row.PZ, base.YK.ZK))
            {
                row.PZ = base.YK.ZK;
            }
            if (base.XV(row, DER.Z(38054)))
            {
                if (row.GB > base.YK.HK)
                {
                    if (!base.L.CQ)
                    {
                        row.GB = base.YK.HK;
                    }
                }
            }
            else if (!base.UJ(row.GB, base.YK.HK))
            {
                row.GB = base.YK.HK;
            }
            // In the first branch HB is VK or 0 depending on XK.KB. In the second it is UK plus
            // VK, capped at XZ. For example, UK 2000 gives 13084, while UK 6000 gives 17084, which
            // is capped to 15614. Either result then goes through LU with SZK even when L.TZ is
            // false.
            if (base.OJ() >= 18)
            {
                if (base.XK.KB > 0.0)
                {
                    row.HB = base.YK.VK;
                }
                else
                {
                    row.HB = 0.0;
                }
            }
            else
            {
                amount = base.YK.UK;
                if (amount > 0.0)
                {
                    amount += base.YK.VK;
                    row.HB = ((amount <= base.YK.XZ) ? amount : base.YK.XZ);
                }
                else
                {
                    row.HB = 0.0;
                }
            }
            row.HB = base.LU(row.HB, base.SZK);
            if (base.XV(row, DER.Z(38073)))
            {
                if (row.IB > base.YK.GZ && !base.L.CQ)
                {
                    row.IB = base.YK.GZ;
                }
            }
            else if (!base.UJ(row.IB, base.YK.GZ))
            {
                row.IB = base.YK.GZ;
            }
            row.QQ = base.YK.HZ;
            row.FB = base.XK.RZ;
            row.YB = base.XK.DZ;
            row.OB = base.XK.FZ;
            row.WB = base.XK.VZ;
            // WB is capped at BR.B, which is 1000 from the constructor.
            if (row.WB > base.BR.B)
            {
                row.WB = base.BR.B;
            }
            row.PB = base.XK.QB;
            row.ZC = base.KK.O;
            row.DC = base.KK.W;
            row.JB = base.EU(base.L.RQ.PS11, DER.Z(4672));
            row.XQ = base.LU(base.HJ(base.L.RQ.PS2, DER.Z(7136)), base.L.TZ ? proration : 1.0);
            row.WQ = base.HJ(base.L.RQ.UserSchedule9, DER.Z(78865));
            row.MQ = base.HJ(base.L.RQ.UserSchedule9, DER.Z(78880));
            // Only one of the four branches runs, chosen by row.B against N, BK and YK, and each
            // writes its own fields plus NQ. For example, B = 50000 takes the second branch: L =
            // 10192, U = LU(10192, 0.086), and XK = U + 2349.
            if (row.B <= row.N)
            {
                row.C = row.B;
                row.D = row.C - row.R;
                row.O = base.LU(row.D, 0.059);
                row.M = row.O + row.W;
                row.NQ = row.M;
            }
            else if (row.B <= row.BK && row.B > row.N)
            {
                row.S = row.B;
                row.L = row.S - row.N;
                row.U = base.LU(row.L, 0.086);
                row.XK = row.U + row.V;
                row.NQ = row.XK;
            }
            else if (row.B <= row.YK && row.B > row.BK)
            {
                row.ZK = row.B;
                row.QK = row.ZK - row.BK;
                row.CK = base.LU(row.QK, 0.122);
                row.DK = row.CK + row.RK;
                row.NQ = row.DK;
            }
            else
            {
                row.FK = row.B;
                row.WK = row.FK - row.YK;
                row.GK = base.LU(row.WK, 0.1405);
                row.EK = row.GK + row.MK;
                row.NQ = row.EK;
            }
            // When L.TZ is false, SpouseAmount goes through LU with proration here. When it is
            // true, the full amount is stored and LU with proration is applied to IZ after PU
            // instead.
            if (!prorated)
            {
                row.EZ = base.LU(NPC.SpouseAmount, proration);
            }
            else
            {
                row.EZ = NPC.SpouseAmount;
            }
            if (base.JU)
            {
                row.AZ = base.XK.IK;
                row.IZ = base.PU(row.EZ, row.AZ);
                if (prorated)
                {
                    row.IZ = base.LU(row.IZ, proration);
                }
                // IZ is forced to 0 whenever SQ is false, even after the steps above.
                if (!base.SQ)
                {
                    row.IZ = 0.0;
                }
            }
            else
            {
                row.IZ = (row.AZ = (row.HZ = 0.0));
            }
            // At most one of TZ and IZ stays nonzero. TZ is zeroed when it does not exceed IZ or
            // when XK.PK ≤ XK.HK; otherwise IZ is zeroed. For example, TZ 5000, IZ 3000 and PK
            // above HK keep TZ and clear IZ.
            if (row.TZ <= row.IZ || base.XK.PK <= base.XK.HK)
            {
                row.TZ = 0.0;
            }
            else
            {
                row.IZ = 0.0;
            }
            // ZQ is 3% of V.YZ capped at YK.SZ, which is 2171. For example, 50000 gives 1500, and
            // 100000 gives 3000, which is capped to 2171.
            amount = base.V.YZ * 0.03;
            row.ZQ = ((amount < base.YK.SZ) ? amount : base.YK.SZ);
            row.KQ = base.XK.WB;
            row.BQ = base.PU(row.KQ, row.ZQ);
            row.CQ = row.BQ + row.QQ;
            // DQ is the sum of nineteen terms: eighteen row and XK fields plus the RC269 value.
            amount = row.GZ;
            amount += row.MZ;
            amount += row.IZ;
            amount += row.TZ;
            amount += row.PZ;
            amount += row.FB;
            amount += row.YB;
            amount += base.XK.YZ;
            amount += row.OB;
            amount += row.WB;
            amount += row.GB;
            amount += row.HB;
            amount += row.IB;
            amount += row.PB;
            amount += row.JB;
            amount += row.RB;
            amount += row.XQ;
            amount += row.CQ;
            amount += base.HJ(base.L.RQ.RC269, DER.Z(12977));
            row.DQ = amount;
            // OQ and GQ use the first-band multiplier 0.059, and EQ uses the top-band 0.1405.
            row.OQ = base.LU(amount, 0.059);
            row.GQ = base.LU(row.WQ, 0.059);
            row.EQ = base.LU(row.MQ, 0.1405);
            row.HQ = row.GQ + row.EQ;
            // IQ and VQ both receive OQ plus HQ.
            row.IQ = (row.VQ = row.OQ + row.HQ);
            row.JQ = row.NQ + row.LQ;
            // KC, CC and FC are added to VQ to form OC, and WC is then PU of JQ and OC.
            row.KC = base.GDK(0.115, 0.06);
            row.CC = base.LU(row.ZC, 0.45);
            row.FC = base.LU(row.DC, 0.45);
            row.OC = row.VQ + row.KC + row.CC + row.FC;
            row.WC = base.PU(row.JQ, row.OC);
            // MC is read from T691 only when TJ passes for the other T691 value; otherwise it is
            // 0.
            if (base.TJ(base.HJ(base.L.RQ.T691, DER.Z(5560))))
            {
                row.MC = base.HJ(base.L.RQ.T691, DER.Z(65953));
            }
            else
            {
                row.MC = 0.0;
            }
            row.GC = base.LU(row.MC, 0.45);
            row.HC = row.WC + row.GC;
            // CR is computed twice. The first time uses SC = 0, and that CR is what YCK receives.
            // After SC is loaded from T2209, YHK runs again, so the final CR includes it.
            row.SC = 0.0;
            this.YHK(row);
            base.YCK(row.CR);
            row.SC = base.HJ(base.L.RQ.T2209, DER.Z(62981));
            this.YHK(row);
            // When OJ() is at most 17, ECK runs and ZK.R is not set here. Otherwise ZK.R takes the
            // final CR. JZK runs in both cases.
            if (base.OJ() <= 17)
            {
                base.ECK();
            }
            else
            {
                base.ZK.R = row.CR;
            }
            base.JZK();
        }

        /// <summary>
        /// Chains three PU steps from HC down to CR. BR is capped at 30000 in the row itself, so
        /// the second call in AP sees the already capped value.
        /// </summary>
        private void YHK(LXQ row)
        {
            row.TC = base.PU(row.HC, row.SC);
            row.XR = base.PU(row.TC, row.UC);
            if (row.BR > 30000.0)
            {
                row.BR = 30000.0;
            }
            row.CR = base.PU(row.XR, row.BR);
        }

        /// <summary>
        /// Stores one of two fixed strings in WK.ZK, chosen by K.
        /// </summary>
        public override void PI(bool K)
        {
            if (K)
            {
                base.WK.ZK = DER.Z(3044);
                return;
            }
            base.WK.ZK = DER.Z(6685);
        }

        /// <summary>
        /// Unlike AP, this returns before calling GN when the P479 row is missing. RK through GK
        /// are filled before GN runs. The code after the UU block repeats the non-UU case with EK
        /// fixed at 350 and AK at 0.
        /// </summary>
        protected override void HP()
        {
            JXQ row = base.L.RQ.P479.Rows[base.U] as JXQ;
            if (row == null)
            {
                return;
            }
            row.RK = base.V.YZ;
            row.DK = base.BK.O + base.BK.B;
            row.YK = base.BK.YK;
            row.FK = base.PU(row.RK, row.DK);
            row.GK = base.PU(row.FK, row.YK);
            this.GN();
            // With L.TZ set, MK is zeroed, and the UU branch also skips the 350 amounts.
            if (base.L.TZ)
            {
                row.MK = 0.0;
            }
            if (base.UU)
            {
                if (base.XV(row, DER.Z(7033)) && !base.L.TZ)
                {
                    row.EK = 350.0;
                    row.AK = 350.0;
                    if (base.L.UZ)
                    {
                        base.KZK.JQ(base.KZK.RQ.P479, DER.Z(7033), DER.Z(6685));
                    }
                }
                else
                {
                    // In this path the JQ write happens only when L.UZ is set and L.NZ is not. NK,
                    // zeroed here, is read again from P479 below whenever L.UZ is set.
                    if (base.L.UZ && !base.L.NZ)
                    {
                        base.KZK.JQ(base.KZK.RQ.P479, DER.Z(7033), DER.Z(3044));
                    }
                    row.EK = 0.0;
                    row.AK = 0.0;
                    row.NK = 0.0;
                }
                row.HK = row.EK + row.AK;
                row.IK = row.MK;
                if (base.L.UZ)
                {
                    row.NK = base.KZK.SC(base.KZK.RQ.P479, DER.Z(4535));
                }
                row.VK = row.IK + row.NK;
                row.XZ = base.PU(row.HK, row.VK);
                row.BZ = row.MK + row.XZ;
                // BZ is capped at 942, the same cap GN applies to YK.PZ, before being copied to
                // ZK.EK.
                if (row.BZ > 942.0)
                {
                    row.BZ = 942.0;
                }
                base.ZK.EK = row.BZ;
                return;
            }
            row.EK = 350.0;
            row.AK = 0.0;
            row.NK = 0.0;
            row.HK = row.EK + row.AK;
            row.IK = row.MK;
            if (base.L.UZ)
            {
                row.NK = base.KZK.SC(base.KZK.RQ.P479, DER.Z(4535));
            }
            row.VK = row.IK + row.NK;
            row.XZ = base.PU(row.HK, row.VK);
            row.BZ = row.MK + row.XZ;
            if (row.BZ > 942.0)
            {
                row.BZ = 942.0;
            }
            base.ZK.EK = row.BZ;
        }

        /// <summary>
        /// base.GN runs first, so the values set here replace any it wrote to the same fields. Both
        /// AP and HP call this method.
        /// </summary>
        protected override void GN()
        {
            base.GN();
            // The bands are 0.026 up to 12000, 0.0125 from 12000 to 48000 and 0.01 above. 312
            // equals 12000 × 0.026, and 762 equals 312 + 36000 × 0.0125. For example, income 30000
            // gives 18000 × 0.0125 + 312 = 537.
            MSB.OSB brackets = default(MSB.OSB);
            brackets.B = 0.0;
            brackets.Q = 0.026;
            brackets.C = 0.0;
            brackets.R = 12000.0;
            brackets.D = 0.0125;
            brackets.O = 312.0;
            brackets.W = 48000.0;
            brackets.M = 0.01;
            brackets.A = 762.0;
            double income = base.WK.GK;
            if (income <= brackets.R)
            {
                base.YK.NZ = income;
                base.YK.LZ = brackets.B;
                base.YK.JZ = base.YK.NZ - base.YK.LZ;
                base.YK.UZ = base.YK.JZ * brackets.Q;
                base.YK.VZ = brackets.C;
                base.YK.XB = (base.YK.PZ = base.YK.UZ + base.YK.VZ);
            }
            else if (income > brackets.R && income <= brackets.W)
            {
                base.YK.KB = income;
                base.YK.ZB = brackets.R;
                base.YK.BB = base.YK.KB - base.YK.ZB;
                base.YK.QB = base.YK.BB * brackets.D;
                base.YK.CB = brackets.O;
                base.YK.RB = (base.YK.PZ = base.YK.QB + base.YK.CB);
            }
            else if (income > brackets.W)
            {
                base.YK.DB = income;
                base.YK.FB = brackets.W;
                base.YK.YB = base.YK.DB - base.YK.FB;
                base.YK.OB = base.YK.YB * brackets.M;
                base.YK.WB = brackets.A;
                base.YK.GB = (base.YK.PZ = base.YK.OB + base.YK.WB);
            }
            // The 942 cap is reached above income 66000, because 762 + 18000 × 0.01 = 942.
            if (base.YK.PZ > 942.0)
            {
                base.YK.PZ = 942.0;
            }
            base.WK.MK = base.YK.PZ;
            base.YK.BK = base.GK.AD;
            base.YK.FK = (base.YK.QK = 100.0);
            // When GK.AD is below 100, UC takes AD directly and CK, DK and YK are zeroed.
            if (base.YK.BK < 100.0)
            {
                base.GK.UC = base.GK.AD;
                base.YK.YK = (base.YK.DK = (base.YK.CK = 0.0));
                return;
            }
            base.YK.CK = base.PU(base.YK.BK, base.YK.QK);
            // DK is half of CK and YK is DK plus 100, so the 500 cap applies once CK exceeds 800.
            base.YK.DK = base.YK.CK * 0.5;
            base.YK.YK = base.YK.DK + base.YK.FK;
            if (base.YK.YK > 500.0)
            {
                base.YK.YK = 500.0;
            }
            base.GK.UC = base.YK.YK;
        }
    }
}
