/*
 * Fills form rows at index U of the shared tables in L.RQ, as a subclass of MSB that supplies its
 * own fixed amounts, rates and settings through the constructor and overrides. AP builds the P428
 * row, including a three-bracket progressive amount at 11%, 13% and 15%. It then runs
 * ComputeTaxPayable twice, with YCK called between the passes. ComputeTaxPayable re-runs HP on
 * each pass to refresh the capped SK479A credit totals, while ComputeWorksheetAdjustment and
 * ComputeLevyAmounts fill GK fields that AP and ComputeTaxPayable combine. QN and ValidateSchedule
 * fill and limit the PS2 schedule, VI clears state, and NI picks a recalculation by key.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using ZenleRex.TaxEngine2014;
using ZenleRex.TaxEngine2014.TaxDataRep;

namespace A
{
    public class KGR : MSB
    {
        /// <summary>
        /// Fixed amounts for this class. CnAmount, RnAmount, DnAmount, FnAmount, YnAmount and
        /// WnAmount are handed to the base class through the CN, RN, DN, FN, YN and WN overrides.
        /// The others feed AP, and AgeAmount also feeds ValidateSchedule.
        /// </summary>
        private static double BasicAmount = 15378;
        private static double CnAmount = 4684;
        private static double RnAmount = 34873;
        private static double SpouseBaseAmount = 16916;
        private static double SpouseMaxAmount = 15378;
        private static double DependantMaxAmount = 15378;
        private static double DnAmount = 16916;
        private static double FnAmount = 15488;
        private static double ChildAmount = 5834;
        private static double AgeAmount = 1237;
        private static double YnAmount = 24533;
        private static double WnAmount = 9060;

        /// <summary>
        /// Sets the parameters that MSB and the methods below read. YK.XZ is twice YK.VK (18120 = 2
        /// × 9060), and it is the cap used for PB and schedule.D when the age is under 18. BR.K and
        /// BR.Z hold the same values as RnAmount and CnAmount. ZK.EK starts at 0 until HP runs.
        /// </summary>
        public KGR(RMR K, int Z)
            : base(K, Z)
        {
            ZR.K = 1275;
            ZR.Z = 650;
            ZR.B = 0;
            ZR.Q = 3 / 4.0;
            ZR.C = 0;
            ZR.R = 400;
            ZR.D = 1 / 2.0;
            ZR.O = 300;
            ZR.W = 750;
            ZR.M = 0.3333;
            ZR.A = 475;
            YK.D = 0.15;
            CR = 9060;
            DR = 9060;
            YK.TK = 9060;
            YK.NK = 2654;
            YK.VK = 9060;
            YK.XZ = 18120;
            YK.SZ = 2171;
            BR.K = 34873;
            BR.Z = 4684;
            BR.B = 1000;
            QR.K = 120;
            QR.Z = 400;
            QR.B = 5000;
            ZK.EK = 0;
        }

        protected override double CN
        {
            get { return CnAmount; }
        }

        protected override double RN
        {
            get { return RnAmount; }
        }

        protected override double DN
        {
            get { return DnAmount; }
        }

        protected override double FN
        {
            get { return FnAmount; }
        }

        protected override double YN
        {
            get { return YnAmount; }
        }

        protected override double WN
        {
            get { return WnAmount; }
        }

        /// <summary>
        /// Clears the GK and WK fields and XT, which writes GK.KQ, then zeroes every amount on the
        /// PS2 schedule row. When that row is missing the method returns early, so YZK is not
        /// called in that case.
        /// </summary>
        public override void VI()
        {
            GK.ZB = "";
            GK.LZ = "";
            GK.JZ = "";
            GK.UZ = "";
            GK.NZ = 0;
            GK.GQ = 0;
            GK.SB = 0;
            GK.CR = 0;
            GK.ER = 0;
            GK.AR = 0;
            GK.VR = 0;
            GK.DD = 0;
            GK.FD = 0;
            GK.GD = 0;
            GK.MD = 0;
            GK.ED = 0;
            GK.KR = DER.Z(1213405);
            WK.HB = 0;
            WK.V = "";
            WK.XK = "";
            WK.KK = "";
            WK.ZK = DER.Z(1213405);
            XT = 0;
            CKQ schedule = L.RQ.PS2.Rows[U] as CKQ;
            if (schedule == null) return;
            schedule.B = schedule.Q = schedule.C = schedule.R = schedule.D = schedule.O = schedule.M = schedule.A = 0;
            schedule.W = schedule.S = schedule.N = 0;
            YZK();
        }

        /// <summary>
        /// Backed by GK.KQ, so setting XT to 0 in VI clears that field.
        /// </summary>
        public override double XT { get { return GK.KQ; } set { GK.KQ = value; } }

        /// <summary>
        /// Adds a rate step to the base result, chosen by where GK.B falls against the thresholds
        /// GK.N and GK.BK. For example, a base value of 2 with GK.B above GK.BK gives 2 + 15 = 17.
        /// </summary>
        protected override double II(double K)
        {
            double baseValue = base.II(K);
            double rate = 0;
            if (GK.B<=GK.N)
            {
                rate = 11;
            }
            else if (GK.B<=GK.BK)
            {
                rate = 13;
            }
            else
            {
                rate = 15;
            }
            return rate+baseValue;
        }

        public override string WI
        {
            get { return DER.Z(4857); }
        }

        protected override string OI
        {
             get { return DER.Z(1289807); }
        }

        protected override double IP { get { return GK.AD; } }

        protected override double MN()
        {
            double total = 0;
            for (int line = 9; line <= 22; line++)
            {
                total = total+HJ(DER.Z(16349),DER.Z(7548)+Convert.ToString(line));
            }
            total = total+HJ(DER.Z(7675),DER.Z(12977));
            total = total+GK.SB;
            total = total+XK.YZ;
            return total;
        }

        /// <summary>
        /// TT, JT and VT are fixed fractions; VT matches the 0.034 that AP passes to GDK with 0.11.
        /// </summary>
        protected override double TT { get { return 15 / 100.0; } }

        protected override double LT { set { GK.CC = value; } }

        protected override double JT { get { return 11 / 100.0; } }

        protected override double VT { get { return 0.034; } }

        protected override double XP { get { return GK.XR; } }

        protected override double KP { get { return GK.OD; } }

        protected override double WT { get { return 44; } }

        /// <summary>
        /// The overrides from here to UP have no effect: PI and UI do nothing, and PP, NP, JP and
        /// UP each return 0.
        /// </summary>
        public override void PI(bool K)
        {
        }

        protected override double PP()
        {
            return 0;
        }

        protected override double NP()
        {
            return 0;
        }

        protected override double JP()
        {
            return 0;
        }

        protected override double UP()
        {
            return 0;
        }

        public override void UI(bool K)
        {
        }

        /// <summary>
        /// When BK.EK exceeds the first threshold GK.N, the value is rebuilt from GK.JQ with the
        /// factor 100/11 instead of being taken from BK.EK directly. FillScheduleFromReturn uses
        /// the same factor for schedule.M.
        /// </summary>
        protected override double EN
        {
            get { if (BK.EK>GK.N) { return LU(GK.JQ, 100 / 11.0); } return BK.EK; }
        }

        /// <summary>
        /// Adds messages to the base list for the three credit groups on SK479A: (Q, C, R), (D, O,
        /// W) and (M, A, S). A group gets a message when its count is non-zero or one of its
        /// amounts passes TJ, and also either its count is zero or one of its amounts passes NJ.
        /// The last check flags groups filled out of order, for example Q=1, D=0, M=2.
        /// </summary>
        protected override StringCollection CI
        {
            get
            {
                StringCollection messages = base.CI;
                PKQ credits = L.RQ.SK479A.Rows[U] as PKQ;
                if ((credits.Q != 0 || TJ(credits.C) || TJ(credits.R)) && (credits.Q == 0 || NJ(credits.C) || NJ(credits.R)))
                {
                    messages.Add(WPC.M(YPC.OG,DER.Z(1289834)));
                }
                if ((credits.D != 0 || TJ(credits.O) || TJ(credits.W)) && (credits.D == 0 || NJ(credits.O) || NJ(credits.W)))
                {
                    messages.Add(WPC.M(YPC.OG,DER.Z(1289863)));
                }
                if ((credits.M != 0 || TJ(credits.A) || TJ(credits.S)) && (credits.M == 0 || NJ(credits.A) || NJ(credits.S)))
                {
                    messages.Add(WPC.M(YPC.OG,DER.Z(1289892)));
                }
                if (((credits.Q == 0 && (credits.D != 0 || credits.M != 0)) || (credits.D == 0 && credits.M != 0)))
                {
                    messages.Add(WPC.W(YPC.WG));
                }
                return messages;
            }
        }

        /// <summary>
        /// Returns true at once when UJ matches the amount against 0. Otherwise the limit depends
        /// on count: 3000 for 1, 6400 for 2, 15000 for 3 and 20000 for 4. A failing amount records
        /// a note through L.NR for the given line and returns false. Any other count, including 0,
        /// is accepted whatever the amount.
        /// </summary>
        private bool ValidateCreditAmount(int count, double amount, string line)
        {
            string message = "";
            bool valid = false;
            if (UJ(amount, 0))
            {
                return true;
            }

            if (count == 1 && !UJ(amount, 3000))
            {
                message = DER.Z(1289921);
            }
            else if (count == 2 && !UJ(amount, 6400))
            {
                message = DER.Z(1289932);
            }
            else if (count == 3 && !UJ(amount, 15000))
            {
                message = DER.Z(1289943);
            }
            else if (count == 4 && !UJ(amount, 20000))
            {
                message = DER.Z(1289956);
            }
            else
            {
                valid = true;
            }
            if (!valid)
            {
                L.NR(DPC.B, YPC.YG, line, message);
            }
            return valid;
        }

        /// <summary>
        /// Works out the SK479A credit totals and stores the final sum in ZK.EK. ComputeTaxPayable
        /// calls this after form.OD has been derived and then reads credits.BK, so this method has
        /// to run before that read. The method stops when the credits row is missing.
        /// </summary>
        protected override void HP()
        {
            JXQ form = L.RQ.P479.Rows[U] as JXQ;
            PKQ credits = L.RQ.SK479A.Rows[U] as PKQ;
            if (credits == null) return;
            // Each count must lie in 0 to 4; an out-of-range count is reset to 0 with a note, so
            // ValidateCreditAmount then sees count 0 and accepts the amount.
            if (credits.Q<0||credits.Q>4)
            {
                credits.Q = 0; L.NR(DPC.B, YPC.FG, DER.Z(81379), DER.Z(1289969));
            }
            if (credits.D<0||credits.D>4)
            {
                credits.D = 0; L.NR(DPC.B, YPC.FG, DER.Z(81379), DER.Z(1289978));
            }
            if (credits.M<0||credits.M>4)
            {
                credits.M = 0; L.NR(DPC.B, YPC.FG, DER.Z(81379), DER.Z(1289987));
            }
            if (!ValidateCreditAmount(credits.Q,credits.C,DER.Z(1289996)))
            {
                credits.C = 0;
            }
            if (!ValidateCreditAmount(credits.D,credits.O,DER.Z(1290005)))
            {
                credits.O = 0;
            }
            if (!ValidateCreditAmount(credits.M,credits.A,DER.Z(1290014)))
            {
                credits.A = 0;
            }
            // Each group's claimed amount is limited by its second amount, so N = min(C, R), L =
            // min(O, W) and U = min(A, S).
            credits.N = credits.C;
            if (credits.N>credits.R)
            {
                credits.N = credits.R;
            }
            credits.L = credits.O;
            if (credits.L>credits.W)
            {
                credits.L = credits.W;
            }
            credits.U = credits.A;
            if (credits.U>credits.S)
            {
                credits.U = credits.S;
            }
            // Each of the four amounts is capped at 150, so form.DK can be at most 600.
            credits.BZ = credits.UK;
            if (credits.BZ>150)
            {
                credits.BZ = 150;
            }
            credits.QZ = credits.VK;
            if (credits.QZ>150)
            {
                credits.QZ = 150;
            }
            credits.CZ = credits.XZ;
            if (credits.CZ>150)
            {
                credits.CZ = 150;
            }
            credits.RZ = credits.KZ;
            if (credits.RZ>150)
            {
                credits.RZ = 150;
            }
            form.DK = credits.BZ+credits.QZ+credits.CZ+credits.RZ;
            credits.V = credits.N+credits.L+credits.U;
            // KK adds the B field to XK, which LU derives from the three-group total V with 0.1.
            // BK is GK.OD limited to KK, and QK comes from PU applied to KK and BK.
            credits.XK = LU(credits.V, (0.1));
            credits.KK = credits.B+credits.XK;
            credits.ZK = GK.OD;
            credits.BK = credits.ZK;
            if (credits.BK>credits.KK)
            {
                credits.BK = credits.KK;
            }
            credits.QK = PU(credits.KK, credits.BK);
            // RK is used only when JJ accepts ZK.R; FK, the sum of RK and DK, becomes ZK.EK.
            form.RK = JJ(ZK.R)?credits.QK:0;
            form.FK = form.RK+form.DK;
            ZK.EK = form.FK;
        }

        /// <summary>
        /// Fills the P428 row from scratch; when the row is missing, only GN has run. The order of
        /// the later steps matters. ComputeWorksheetAdjustment writes GK.VQ before KC is derived.
        /// The first ComputeTaxPayable pass, with XR set to 0, produces ZK.R for YCK. The second
        /// pass then uses XR read from T2209.
        /// </summary>
        protected override void AP()
        {
            GN();

            LXQ form = L.RQ.P428.Rows[U] as LXQ;
            if (form==null)
            {
                return;
            }
            // Zeroes the grid cells in rows 2 to 4 and columns 2 to 8, but leaves column 5, so
            // that bracket fields from an earlier run do not remain.
            for (int i = 2; i < 5; i++)
            {
                for (int q = 2; q < 9; q++)
                {
                    if (q != 5)
                    {
                        form[DER.Z(7548) + i + DER.Z(12654) + q] = 0;
                    }
                }
            }
            // These are the bracket thresholds N and BK, with the base amounts V and RK added in
            // the upper brackets. V is 11% of N (43292 × 0.11 ≈ 4762). RK is V plus 13% of the
            // middle band (4762 + 80400 × 0.13 = 15214), so the three branches below meet without
            // a jump.
            form.N = 43292;
            form.V = 4762;
            form.BK = 123692;
            form.RK = 15214;
            // factor is SZK only when L.TZ is set, and 1 otherwise; ratio is always IZK.
            bool applyFactor = L.TZ;
            double factor = 1;
            double amount = 0;
            if (applyFactor)
            {
                factor = SZK;
            }
            float ratio = IZK;
            form.GZ = LU(BasicAmount, ratio);
            form.B = BK.EK;
            amount = YK.N;
            // TZ is YK.N capped at DependantMaxAmount after LU with ratio, and is then passed
            // through LU with factor.
            double cap = LU(DependantMaxAmount, ratio);
            form.TZ = amount>cap?cap:amount;
            form.TZ = LU(form.TZ, factor);
            // PZ is overwritten with YK.ZK when the XV flag is not set and UJ does not match them.
            // When the flag is set, PZ is kept unless it exceeds YK.ZK while L.CQ is false. IB
            // with YK.HK and JB with YK.GZ follow the same pattern below.
            if (!XV(form, DER.Z(38035)))
            {
                if (!UJ(form.PZ, YK.ZK))
                    { form.PZ = YK.ZK; }
            }
            else if (form.PZ > YK.ZK)
            {
                if (!L.CQ)
                    { form.PZ = YK.ZK; }
            }
            // CountQualifyingChildren is called in every case, because it also refreshes the four
            // dependant slots on MBDep.
            int childCount = CountQualifyingChildren();
            // NZ is set only when the WK flag is not set. It becomes the child count unless L.UZ
            // is set and V.YZ is at least QK.BZ, in which case it stays 0. Whatever the path, NZ
            // never exceeds the count, and L.HZ forces it to 0.
            if (!XV(WK, DER.Z(7033)))
            {
                form.NZ = 0;
                if (!L.UZ || (L.UZ && (V.YZ<QK.BZ)))
                {
                    form.NZ = childCount;
                }
            }
            if (form.NZ>childCount)
            {
                form.NZ = childCount;
            }
            bool excludeChildren = L.HZ;
            if (excludeChildren)
            {
                form.NZ = 0;
            }
            // Two children give 2 × 5834 = 11668, which is scaled by ratio only when TZK is set.
            form.FB = form.NZ*ChildAmount;
            form.FB = LU(form.FB, (!TZK?1.0:ratio));
            if (OJ() >= 65)
            {
                if (applyFactor)
                {
                    form.YB = LU(AgeAmount, factor);
                }
                else
                {
                    form.YB = LU(AgeAmount, (!TZK?1.0:ratio));
                }
            }
            else
            {
                form.YB = 0;
            }
            form.MZ = YK.W;
            form.OB = XK.RZ;
            form.WB = XK.DZ;
            form.GB = XK.FZ;
            form.HB = XK.VZ;
            // HB is capped at BR.B, which is 1000, and SB is capped at 10000.
            if (form.HB>BR.B)
                { form.HB = BR.B; }
            if (form.SB>10000)
                { form.SB = 10000; }
            if (!XV(form, DER.Z(38054)))
            {
                if (!UJ(form.IB, YK.HK))
                    { form.IB = YK.HK; }
            }
            else if (form.IB>YK.HK)
            {
                if (!L.CQ)
                    { form.IB = YK.HK; }
            }
            // Under 18, PB is YK.UK plus YK.VK when YK.UK is positive, capped at YK.XZ; for
            // example, 12000 + 9060 = 21060 is capped to 18120. From 18 on, PB is YK.VK when XK.KB
            // is positive. Either way PB then goes through LU with SZK, whether or not L.TZ is
            // set.
            if (OJ() < 18)
            {
                amount = YK.UK;
                if (amount > 0)
                {
                    amount += YK.VK;
                    form.PB = amount > YK.XZ ? YK.XZ : amount;
                }
                else
                {
                    form.PB = 0;
                }
            }
            else
            {
                if (XK.KB > 0)
                {
                    form.PB = YK.VK;
                }
                else
                {
                    form.PB = 0;
                }
            }
            form.PB = LU(form.PB, SZK);
            if (!XV(form, DER.Z(38073)))
            {
                if (!UJ(form.JB, YK.GZ))
                    { form.JB = YK.GZ; }
            }
            else if (form.JB>YK.GZ)
            {
                if (!L.CQ)
                    { form.JB = YK.GZ; }
            }
            form.UB = XK.QB;
            form.XQ = EU(L.RQ.PS11, DER.Z(4672));
            form.ZQ = LU(HJ(L.RQ.PS2, DER.Z(4037)), L.TZ?ratio:1.0);
            form.AQ = HJ(L.RQ.UserSchedule9, DER.Z(78865));
            form.SQ = HJ(L.RQ.UserSchedule9, DER.Z(78880));
            // Only the branch that is taken writes its fields, and JQ takes its result. For
            // example, B = 50000 falls in the middle band: 50000 − 43292 = 6708, then 6708 × 0.13
            // = 872.04, and 872.04 + 4762 = 5634.04.
            if (form.B<=form.N)
            {
                form.C = form.B;
                form.D = form.C-form.R;
                form.O = form.D*0.11;
                form.M = form.O+form.W;
                form.JQ = form.M;
            }
            else if (form.B <= form.BK)
            {
                form.S = form.B;
                form.L = form.S-form.N;
                form.U = form.L*0.13;
                form.XK = form.U+form.V;
                form.JQ = form.XK;
            }
            else
            {
                form.ZK = form.B;
                form.QK = form.ZK-form.BK;
                form.CK = form.QK*0.15;
                form.DK = form.CK+form.RK;
                form.JQ = form.DK;
            }
            // When L.TZ is set, the spouse base stays unscaled here, and ratio is applied to IZ
            // instead.
            if (!applyFactor)
            {
                form.EZ = LU(SpouseBaseAmount, ratio);
            }
            else
            {
                form.EZ = SpouseBaseAmount;
            }
            // When JU is true, IZ is the base less AZ, floored at 0 and capped at SpouseMaxAmount.
            // For example, 16916 − 3000 = 13916 stays under 15378. IZ is then zeroed when SQ is
            // false.
            if (JU)
            {
                form.AZ = XK.IK;
                amount = form.EZ-form.AZ;
                amount = amount<0?0:amount;
                form.HZ = amount;
                form.IZ = amount>SpouseMaxAmount?SpouseMaxAmount:amount;
                if (applyFactor)
                {
                    form.IZ = LU(form.IZ, ratio);
                }
                if (!SQ)
                {
                    form.IZ = 0;
                }
            }
            else
            {
                form.IZ = form.AZ = form.HZ = 0;
            }

            // When XK.HK is positive, only one of IZ and TZ is kept. TZ is kept, and IZ zeroed,
            // only when TZ exceeds IZ and XK.PK exceeds XK.HK; otherwise TZ is zeroed.
            if (form.IZ>0)
            {
                if (XK.HK>0)
                {
                    if (form.TZ>form.IZ && XK.PK>XK.HK)
                    {
                        form.IZ = 0;
                    }
                    else
                    {
                        form.TZ = 0;
                    }
                }
            }
            form.DQ = XK.OQ;
            // QQ is 3% of V.YZ, capped at YK.SZ; for example, 50000 gives 1500, which is under the
            // 2171 cap.
            amount = V.YZ*0.03;
            form.QQ = amount<YK.SZ?amount:YK.SZ;
            form.BQ = XK.WB;
            form.CQ = PU(form.BQ, form.QQ);
            form.YQ = form.CQ+form.DQ;
            // OQ sums the amounts above with XK.YZ and an RC269 field, and EQ is 11% of that sum.
            amount = form.GZ;
            amount = amount+form.MZ;
            amount = amount+form.IZ;
            amount = amount+form.TZ;
            amount = amount+form.PZ;
            amount = amount+form.FB;
            amount = amount+form.YB;
            amount = amount+form.OB;
            amount = amount+XK.YZ;
            amount = amount+form.WB;
            amount = amount+form.GB;
            amount = amount+form.HB;
            amount = amount+form.SB;
            amount = amount+form.IB;
            amount = amount+form.PB;
            amount = amount+form.JB;
            amount = amount+form.UB;
            amount = amount+form.XQ;
            amount = amount+form.RB;
            amount = amount+form.ZQ;
            amount = amount+form.YQ;
            amount = amount+HJ(L.RQ.RC269, DER.Z(12977));
            form.OQ = amount;
            form.EQ = amount*0.11;
            form.HQ = LU(form.AQ, 0.11);
            form.IQ = LU(form.SQ, 0.15);
            form.NQ = form.HQ+form.IQ;
            form.LQ = form.EQ+form.NQ;
            // Runs before KC is derived, because it writes GK.VQ.
            ComputeWorksheetAdjustment();
            form.KC = form.JQ-form.VQ;
            form.FC = form.KC+form.CC;
            form.OC = form.LQ;
            form.WC = GDK(0.11, 0.034);
            form.MC = KK.O;
            form.GC = LU(form.MC, 0.5);
            form.EC = KK.W;
            form.HC = LU(form.EC, 0.5);
            form.SC = form.OC+form.WC+form.GC+form.HC;
            form.TC = PU(form.FC, form.SC);
            // NC comes from T691 only when TJ accepts that table's flag field; JC is half of NC.
            if (TJ(HJ(L.RQ.T691, DER.Z(5560))))
            {
                form.NC = PU(HJ(L.RQ.T691, DER.Z(65877)), HJ(L.RQ.T691, DER.Z(65895)));
            }
            else
            {
                form.NC = 0;
            }
            form.JC = LU(form.NC, 0.5);
            form.UC = form.TC+form.JC;
            form.XR = 0;
            // The first pass runs with XR at 0, so YCK receives the ZK.R that pass produces. The
            // pass is then repeated with XR read from T2209.
            ComputeTaxPayable(form);
            YCK(ZK.R);
            form.XR = HJ(L.RQ.T2209, DER.Z(62981));
            ComputeTaxPayable(form);
            if (OJ() <= 17)
            {
                ECK();
            }
            JZK();
        }

        /// <summary>
        /// Carries form.UC down to form.OD and sets ZK.R from form.OD and the credits produced by
        /// HP. It then brings GD, MD and ED back within WD.
        /// </summary>
        private void ComputeTaxPayable(LXQ form)
        {
            form.BR = PU(form.UC, form.XR);
            form.WR = YK.PZ;
            form.GR = PU(form.BR, form.WR);
            // ER and AR are each capped at 1000, and so is their sum HR; for example, 800 + 600 =
            // 1400 becomes 1000.
            if (form.ER > 1000)
            {
                form.ER = 1000;
            }
            if (form.AR > 1000)
            {
                form.AR = 1000;
            }
            form.HR = form.ER + form.AR;
            if (form.HR > 1000)
            {
                form.HR = 1000;
            }
            form.NR = PU(form.GR, form.HR);
            // Refreshes GK.UR and GK.XD from the SKT1284 row. ZD then takes UR when UR is
            // non-zero, and otherwise KD, which is VR plus XD.
            ComputeLevyAmounts();
            form.KD = form.VR+form.XD;
            if (form.UR==0)
            {
                form.ZD = form.KD;
            }
            else
            {
                form.ZD = form.UR;
            }
            form.BD = PU(form.NR, form.ZD);
            form.YD = form.DD+form.FD;
            form.OD = PU(form.BD, form.YD);
            PKQ credits = L.RQ.SK479A.Rows[U] as PKQ;
            HP();
            ZK.R = PU(form.OD, credits != null ? credits.BK : 0);
            form.RD = form.BD;
            form.WD = PU(form.YD, form.RD);
            // When L.CQ is false and GD + MD + ED exceeds WD, the excess is removed from ED first,
            // then MD, then GD. For example, with WD=100, GD=80, MD=40 and ED=30, ED becomes 0 and
            // MD becomes 100 − 80 = 20. With GD=120, MD becomes 0 and GD becomes 100.
            if (!L.CQ)
            {
                if ((form.GD+form.MD+form.ED)>form.WD)
                {
                    double remaining = form.WD-(form.GD+form.MD);
                    if (remaining >= 0)
                    {
                        form.ED = remaining; return;
                    }
                    else
                    {
                        form.ED = 0; remaining = form.WD-form.GD;
                    }
                    if (remaining >= 0)
                    {
                        form.MD = remaining; return;
                    }
                    else
                    {
                        form.MD = 0; form.GD = form.WD;
                    }
                }
            }
        }

        /// <summary>
        /// Counts dependants who pass every check. The first four such dependants are copied into
        /// slots 1 to 4 on MBDep, and the remaining slots are cleared. The count keeps growing past
        /// four. The method returns 0 without touching the slots when MBDep or UserT778 is missing.
        /// </summary>
        private int CountQualifyingChildren()
        {
            BXQ depRow = L.RQ.MBDep.Rows[U] as BXQ;
            ACQ userRow = L.RQ.UserT778.Rows[U] as ACQ;
            OVB filerRow = L.RQ.FS5.Rows[U] as OVB;
            if (userRow == null || depRow == null)
            {
                return 0;
            }
            int count = 0;
            int slot = 1;
            foreach (DataRow row in L.RQ.Dependant.Rows)
            {
                KVB dependant = row as KVB;

                if (dependant.MZ() == false)
                {
                    if (dependant.MZ() == false)
                    {
                        if (dependant.R.Length > 0)
                        {
                            if (dependant.D.Length > 0)
                            {
                                // A dependant is excluded only when both R and D match the filer
                                // row's fields and TJ accepts XK.PK.
                                if (!SJ(filerRow, DER.Z(7557)).Equals(dependant.R) || !SJ(filerRow, DER.Z(7570)).Equals(dependant.D) || !TJ(XK.PK))
                                {
                                    if (dependant.WZ() == false)
                                    {
                                        // C is read as eight characters with a four-digit year, a
                                        // two-digit part and another two-digit part. A dependant
                                        // qualifies when RMR.Z minus that year is 18 or less, so a
                                        // gap of 18 passes and 19 does not. Non-numeric first
                                        // characters make Convert.ToInt32 throw FormatException.
                                        if (dependant.C.Length == 8)
                                        {
                                            int birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));
                                            if (RMR.Z - birthYear <= 18)
                                            {
                                                if (dependant.NZ() || dependant.M.Length == 0)
                                                {
                                                    if (slot <= 4)
                                                    {
                                                        string slotText = Convert.ToString(slot++);
                                                        depRow[DER.Z(17280) + slotText] = dependant.Q;
                                                        depRow[DER.Z(17285) + slotText] = dependant.C.Substring(0, 4);
                                                        depRow[DER.Z(17290) + slotText] = dependant.C.Substring(4, 2);
                                                        depRow[DER.Z(17295) + slotText] = dependant.C.Substring(6, 2);
                                                        depRow[DER.Z(1213437) + slotText] = dependant.SZ()?"":dependant.O;
                                                        depRow[DER.Z(17300) + slotText] = dependant.BB()? "":dependant.L;
                                                    }
                                                    count++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Starts at the first unused slot, so slots left over from an earlier run with more
            // dependants are blanked.
            for (int i = slot; i <= 4; i++)
            {
                string slotText = Convert.ToString(i);
                depRow[DER.Z(17280) + slotText] = "";
                depRow[DER.Z(17285) + slotText] = "";
                depRow[DER.Z(17290) + slotText] = "";
                depRow[DER.Z(17295) + slotText] = "";
                depRow[DER.Z(1213437) + slotText] = "";
                depRow[DER.Z(17300) + slotText] = "";
            }
            return count;

        }

        /// <summary>
        /// When fill is true and the UserSchedule2 flag is not set, the schedule is loaded from
        /// P428 and other tables, and the method returns. In every other case the eight input
        /// amounts are zeroed, while W, S and N are left for ValidateSchedule to recompute.
        /// </summary>
        private void FillScheduleFromReturn(CKQ schedule, bool fill)
        {
            if (fill)
            {
                if (!XV(L.RQ.UserSchedule2, DER.Z(14263)))
                {
                    float factor = IZK;
                    schedule.R = HJ(DER.Z(4880), DER.Z(4869));
                    schedule.B = LU(KZK.SC(KZK.RQ.P428, DER.Z(4422)), factor);
                    schedule.Q = LU(KZK.SC(KZK.RQ.P428, DER.Z(5166)), factor);
                    schedule.C = LU(KZK.SC(KZK.RQ.P428, DER.Z(3645)), factor);
                    schedule.D = KZK.SC(KZK.RQ.P428, DER.Z(4087));
                    schedule.O = LP();
                    double taxableIncome = KZK.SC(KZK.RQ.UserTaxableIncome, DER.Z(12168));
                    // Above the first threshold GK.N, taxable income is replaced by a P428 field
                    // scaled with 100/11, the same factor EN uses.
                    if (taxableIncome > GK.N)
                    {
                        taxableIncome = LU(KZK.SC(KZK.RQ.P428, DER.Z(3689)), 100 / 11.0);
                    }
                    schedule.M = taxableIncome;
                    schedule.A = KZK.SC(KZK.RQ.P428, DER.Z(7136)) + KZK.SC(KZK.RQ.P428, DER.Z(3658)) + KZK.SC(KZK.RQ.P428, DER.Z(4474)) + KZK.SC(KZK.RQ.P428, DER.Z(4500)) + KZK.SC(KZK.RQ.P428, DER.Z(4000)) + KZK.SC(KZK.RQ.RC269, DER.Z(12977));
                    return;
                }
            }
            schedule.B = 0;
            schedule.C = 0;
            schedule.R = 0;
            schedule.Q = 0;
            schedule.D = 0;
            schedule.O = 0;
            schedule.M = 0;
            schedule.A = 0;
        }
        protected override double MT { get { return HJ(L.RQ.PS2, DER.Z(4037)); } }

        /// <summary>
        /// QN does nothing when the PS2 row is missing. Otherwise it fills the schedule when L.UZ
        /// is set and always validates it.
        /// </summary>
        protected override void QN()
        {
            CKQ schedule = L.RQ.PS2.Rows[U] as CKQ;
            if (schedule == null)
            {
                return;
            }
            if (L.UZ)
            {
                FillScheduleFromReturn(schedule, true);
            }
            ValidateSchedule(schedule);
        }

        /// <summary>
        /// When JU is false or the NETFILE flag is set, every schedule amount is cleared. A message
        /// is added only when the NETFILE flag is not set and some amount passes TJ. Otherwise,
        /// each input that exceeds its limit is reset to 0 with a note, except R, which is clamped
        /// to BR.B. The totals W, S and N are then recomputed, and everything is cleared again when
        /// FC is false.
        /// </summary>
        private void ValidateSchedule(CKQ schedule)
        {
            if (!JU || XV(L.RQ.NETFILE, DER.Z(14524)))
            {
                if (!XV(L.RQ.NETFILE, DER.Z(14524)))
                {
                    if (TJ(schedule.B+schedule.Q+schedule.C+schedule.R+schedule.D+schedule.O) || TJ(schedule.M+schedule.A))
                    {
                        string message = DER.Z(17198);
                        if (WPC.C)
                        {
                            message = DER.Z(17241);
                        }
                        L.IR(DPC.B, YPC.IK, message);
                    }
                }
                schedule.B = schedule.Q = schedule.C = schedule.R = schedule.D = schedule.O = schedule.M = schedule.A = 0;
                schedule.W = schedule.S = schedule.N = 0;
                return;
            }
            // Q and C are allowed only when WJ() is 65 or more, or the QK field is empty. Q above
            // BR.Z (4684) or C above AgeAmount (1237) is reset to 0.
            if (WJ() >= 65 || SJ(QK, DER.Z(14611)).Length == 0)
            {
                if (schedule.Q>BR.Z)
                {
                    schedule.Q = 0;
                    L.NR(DPC.B, YPC.EK, DER.Z(100), Convert.ToString(BR.Z));
                }
                if (schedule.C>AgeAmount)
                {
                    schedule.C = 0;
                    L.NR(DPC.B, YPC.EK, DER.Z(100), Convert.ToString((int)AgeAmount));
                }
            }
            else
            {
                schedule.Q = schedule.C = 0;
            }
            if (!L.UZ)
            {
                schedule.R = HJ((DataTable)L.RQ.UserSchedule2, DER.Z(4869));
            }
            if (schedule.R>BR.B)
            {
                schedule.R = BR.B;
            }
            // The YK.XZ limit (18120) applies only for an age from 1 to 17. An age of 0 falls to
            // the YK.VK limit (9060).
            if (WJ() < 18 && WJ() != 0)
            {
                if (schedule.D>YK.XZ)
                {
                    schedule.D = 0;
                    L.NR(DPC.B, YPC.EK, DER.Z(100),Convert.ToString((int)YK.XZ));
                }
            }
            else
            {
                if (schedule.D>YK.VK)
                {
                    schedule.D = 0;
                    L.NR(DPC.B, YPC.EK, DER.Z(100),Convert.ToString((int)YK.VK));
                }
            }
            if (schedule.O>QR.B)
            {
                schedule.O = 0;
                L.NR(DPC.B, YPC.EK, DER.Z(100),Convert.ToString((int)QR.B));
            }
            schedule.W = schedule.B+schedule.Q+schedule.C+schedule.R+schedule.D+schedule.O;
            schedule.S = PU(schedule.M, schedule.A);
            schedule.N = PU(schedule.W, schedule.S);
            if (!FC)
            {
                schedule.B = schedule.Q = schedule.C = schedule.R = schedule.D = schedule.O = schedule.M = schedule.A = 0;
                schedule.W = schedule.S = schedule.N = 0;
            }
        }

        /// <summary>
        /// Rebuilds the T1237 worksheet and stores its final difference, QZ − BZ, in GK.VQ. AP then
        /// subtracts it from JQ to form KC. The method does nothing when the worksheet row is
        /// missing.
        /// </summary>
        private void ComputeWorksheetAdjustment()
        {
            TZQ worksheet = L.RQ.T1237.Rows[U] as TZQ;
            PQQ schedule3 = L.RQ.UserSchedule3.Rows[U] as PQQ;
            if (worksheet ==null)
            {
              return;
            }
            // Clears rows 1 to 3 and columns 18 to 24, but leaves column 21, before the bracket
            // fields are recomputed.
            for (int i = 1; i < 4; i++)
            {
                for (int j = 18; j < 25; j++)
                {
                    if (j!=21)
                    {
                        worksheet[DER.Z(7548)+i+DER.Z(12654)+j] = 0;
                    }
                }
            }
            // These are the same thresholds and base amounts that AP sets on the P428 row.
            worksheet.WK = 43292;
            worksheet.EK = 4762;
            worksheet.IK = 123692;
            worksheet.NK = 15214;
            worksheet.B = BK.EK;
            worksheet.Q = schedule3.BK+schedule3.KZ+schedule3.PZ;
            worksheet.W = schedule3.JR;
            worksheet.C = HJ(L.RQ.T2017,DER.Z(15640))+HJ(L.RQ.T2017,DER.Z(15651));
            worksheet.R = worksheet.Q+worksheet.C;
            worksheet.O = worksheet.R*0.5;
            worksheet.M = worksheet.O+worksheet.W;
            worksheet.A = CK.RK;
            worksheet.S = worksheet.W;
            worksheet.N = worksheet.A+worksheet.S;
            worksheet.L = BK.KK;
            worksheet.U = worksheet.N-worksheet.L;
            // V is the smaller of M and U.
            worksheet.V = worksheet.M<worksheet.U?worksheet.M:worksheet.U;
            worksheet.XK = BK.ZK;
            worksheet.KK = PU(worksheet.V, worksheet.XK);
            // When KK is 0 or less, ZK and QZ are both 0. Otherwise ZK comes from PU applied to B
            // and KK, and QZ copies GK.JQ, the bracket result from AP.
            if (worksheet.KK<=0)
            {
                worksheet.ZK = 0;
                worksheet.QZ = 0;
            }
            else
            {
                worksheet.ZK = PU(worksheet.B, worksheet.KK);
                worksheet.QZ = GK.JQ;
            }
            worksheet.UK = 0;
            // Runs the same three-bracket calculation as AP on ZK, with the result in UK. For
            // example, ZK = 50000 gives 6708 × 0.13 + 4762 = 5634.04.
            if (worksheet.ZK<=worksheet.WK)
            {
                worksheet.BK = worksheet.ZK;
                worksheet.CK = worksheet.BK-worksheet.QK;
                worksheet.RK = worksheet.CK*0.11;
                worksheet.FK = worksheet.RK+worksheet.DK;
                worksheet.UK = worksheet.FK;
            }
            else if (worksheet.ZK <= worksheet.IK)
            {
                worksheet.YK = worksheet.ZK;
                worksheet.GK = worksheet.YK-worksheet.WK;
                worksheet.MK = worksheet.GK*0.13;
                worksheet.AK = worksheet.MK+worksheet.EK;
                worksheet.UK = worksheet.AK;
            }
            else
            {
                worksheet.HK = worksheet.ZK;
                worksheet.TK = worksheet.HK-worksheet.IK;
                worksheet.PK = worksheet.TK*0.15;
                worksheet.JK = worksheet.PK+worksheet.NK;
                worksheet.UK = worksheet.JK;
            }
            worksheet.VK = worksheet.KK;
            worksheet.KZ = worksheet.VK*0.11;
            worksheet.BZ = worksheet.UK+worksheet.KZ;
            worksheet.CZ = worksheet.BZ;
            worksheet.RZ = worksheet.QZ-worksheet.CZ;
            GK.VQ = worksheet.RZ;

        }


        /// <summary>
        /// Fills the SKT1284 row and sets GK.UR and GK.XD. At most one of the two is non-zero,
        /// because M and N are set in exclusive branches.
        /// </summary>
        private void ComputeLevyAmounts()
        {
            NKQ row = L.RQ.SKT1284.Rows[U] as NKQ;
            string middle = SJ(QK, DER.Z(16358));
            // The three QK name parts are joined with the DER.Z(116) separator. When the middle
            // part is empty, only one separator is placed between the other two.
            row.B = SJ(QK, DER.Z(73237))+(middle.Length!=0?DER.Z(116)+middle+DER.Z(116):DER.Z(116))+SJ(QK, DER.Z(73256));
            row.Q = "";
            if (!QK.MQ())
            {
                row.Q = row.Q+QK.V+DER.Z(15382);
            }
            if (!QK.TQ())
            {
                row.Q = row.Q+QK.ZK+DER.Z(116);
            }
            if (!QK.LQ())
            {
                row.Q = row.Q+QK.BK+DER.Z(15382);
            }
            if (!QK.UQ())
            {
                row.Q = row.Q+QK.QK;
            }
            // When U and L both equal DER.Z(3044), both are rewritten to DER.Z(6685) and L.ER logs
            // it. This happens before the first branch below compares L, so after a rewrite that
            // branch is not taken.
            if (!row.BZ())
            {
                if (row.U.Equals(DER.Z(3044)))
                {
                    if (!row.XZ())
                    {
                        if (row.L.Equals(DER.Z(3044)))
                        {
                            row.U = DER.Z(6685);
                            row.L = DER.Z(6685);
                            L.ER(DPC.B, YPC.AY);
                        }
                    }
                }
            }
            // hasFirst is false only when each of R, D, O and W equals DER.Z(467) and its check
            // returns false.
            bool hasFirst = (!row.DK() && row.R.Equals(DER.Z(467)) && !row.YK() && row.D.Equals(DER.Z(467)) && !row.GK() && row.O.Equals(DER.Z(467)) && !row.EK() && row.W.Equals(DER.Z(467)))==false;

            row.M = 0;
            row.N = 0;
            // M gets one of four fixed amounts chosen by the code in C. The else branch gives N
            // its own four amounts, chosen by the same codes, when hasSecond holds and U equals
            // DER.Z(3044).
            if (hasFirst && !row.XZ() && row.L.Equals(DER.Z(3044)))
            {
                if (!row.CK())
                {
                    if (row.C.Equals(DER.Z(1290023)))
                    {
                        row.M = 148.5;
                    }
                    else if (row.C.Equals(DER.Z(1290032)))
                    {
                        row.M = 550;
                    }
                    else if (row.C.Equals(DER.Z(1290041)))
                    {
                        row.M = 990;
                    }
                    else if (row.C.Equals(DER.Z(1290050)))
                    {
                        row.M = 1375;
                    }
                }
            }
            else
            {
                bool hasSecond = (!row.TK() && row.A.Equals(DER.Z(467)) && !row.NK() && row.S.Equals(DER.Z(467)))==false;

                if (hasSecond)
                {
                    if (!row.BZ())
                    {
                        if (row.U.Equals(DER.Z(3044)) && !row.CK())
                        {
                            if (row.C.Equals(DER.Z(1290023)))
                            {
                                row.N = 33;
                            }
                            else if (row.C.Equals(DER.Z(1290032)))
                            {
                                row.N = 110;
                            }
                            else if (row.C.Equals(DER.Z(1290041)))
                            {
                                row.N = 165;
                            }
                            else if (row.C.Equals(DER.Z(1290050)))
                            {
                                row.N = 275;
                            }
                        }
                    }
                }
            }
            GK.UR = row.M;
            GK.XD = row.N;
        }
        /// <summary>
        /// Chooses a recalculation by key K. Two keys run AP and one runs HP, and those return
        /// true. For the DER.Z(5051) key with L.UZ set and Z equal to DER.Z(7033), values are
        /// written through L.XB.JQ while L.HQ is held true. L.HQ is restored afterwards, and the
        /// call is then delegated as DER.Z(16349).
        /// </summary>
        public override bool NI(string K, string Z, int B)
        {
            if (K == DER.Z(27550))
            {
                AP();
                return true;
            }
            if (K == DER.Z(4969))
            {
                AP();
                return true;
            }
            if (K == DER.Z(27459))
            {
                HP();
                return true;
            }
            if (K == DER.Z(5051))
            {
                if (L.UZ)
                {
                    if (Z.Equals(DER.Z(7033)))
                    {
                        bool saved = L.HQ;
                        L.HQ = true;
                        if (XV(WK, DER.Z(7033)))
                        {
                            L.XB.JQ(DER.Z(5051), DER.Z(7033), DER.Z(3044));
                            // GK.NZ is cleared when the WK flag is set, as AP does not recompute
                            // it in that case.
                            if (GK.NZ!=0)
                            {
                                GK.NZ = 0;
                            }
                            L.XB.JQ(DER.Z(16349), DER.Z(38018), 0);
                        }
                        else
                        {
                            L.XB.JQ(DER.Z(5051), DER.Z(7033), DER.Z(6685));
                        }
                        L.HQ = saved;
                    }
                }
                return base.NI(DER.Z(16349));
            }
            return base.NI(K);
        }
    }

}
