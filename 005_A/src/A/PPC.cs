namespace A
{
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using ZenleRex.TaxEngine2014.TaxDataRep;

    public class PPC : MSB
    {
        public PPC(RMR K, int Z)
            : base(K, Z)
        {
            YK.D = 0.15;
            CR = 4530;
            DR = 4531.0;
            YK.TK = 4530;
            YK.NK = 2654.0;
            YK.VK = 12567.0;
            YK.XZ = 17097.0;
            YK.SZ = 2171.0;
            YK.IZ = 100000000.0;
            BR.K = 34873.0;
            BR.Z = 9425.0;
            BR.B = 2000.0;
            QR.K = 120.0;
            QR.Z = 400.0;
            QR.B = 5000.0;
        }

        private static double prorataBaseAmount = 12567.0;
        private static double creditBaseAmount = 12567.0;
        private static double cnAmount = 9425.0;
        private static double rnAmount = 34873.0;
        private static double dnAmount = 12567.0;
        private static double fnAmount = 10958.0;
        private static double ynAmount = 20003.0;
        private static double wnAmount = 12567.0;

        public override void VI()
        {
            WK.XK = "";
            WK.KK = "";
            WK.V = "";
            WK.LZ = 0.0;
            GK.ZB = "";
            GK.LZ = "";
            GK.JZ = "";
            GK.UZ = "";
            GK.JC = 0.0;
            GK.KR = "";
            GK.NZ = 0;
            WK.MZ = 0.0;
            WK.HB = 0.0;
            CKQ row = L.RQ.PS2.Rows[U] as CKQ;
            if (row == null) { return; }
            // When the row is missing, the WK and GK fields above have already been reset.
            row.B = row.Q = row.C = row.R = row.O = row.W = 0.0;
            row.D = row.M = row.A = row.N = 0.0;
            XT = 0.0;
            YZK();
        }

        protected override double CN { get { return cnAmount; } }
        protected override double RN { get { return rnAmount; } }
        protected override double DN { get { return dnAmount; } }
        protected override double FN { get { return fnAmount; } }
        protected override double YN { get { return ynAmount; } }
        protected override double WN { get { return wnAmount; } }
        public override double XT { get { return GK.UB; } set { GK.UB = value; } }

        protected override double II(double K)
        {
            double baseRate = base.II(K), rate = 0.0;
            // The bracket rates of 4, 7, 9 and 11.5 percent follow the same GK.N, GK.BK and GK.YK
            // cut points, with the base rate added on top.
            if (GK.B <= GK.N) { rate = 4; } else if (GK.B > GK.N && GK.B <= GK.BK) { rate = 7; } else if (GK.B > GK.BK && GK.B <= GK.YK) { rate = 9; } else { rate = 11.5; }
            return (rate + baseRate);
        }

        public override string WI { get { return DER.Z(7014); } }
        protected override string OI { get { return DER.Z(1213582); } }
        protected override double TT { get { return 0.115; } }
        protected override double LT { set { GK.LQ = value; } }
        protected override double JT { get { return 0.0551; } }
        protected override double VT { get { return 0.0305; } }
        protected override double XP { get { return GK.SC; } }
        protected override double KP { get { return GK.UC; } }
        protected override double IP { get { return GK.AD; } }
        protected override double WT { get { return 40.5; } }
        public override void PI(bool K) { }

        protected override StringCollection CI
        {
            get
            {
                StringCollection messages = base.CI;
                // The message is added only when both the VP line and GK.EB are present.
                if (TJ(HJ(DER.Z(4862), DER.Z(4037)))) { if (TJ(GK.EB)) { messages.Add(WPC.W(YPC.MY)); } }
                if (TJ(WK.LZ))
                {
                    // The message fires when WK.LZ has a value but none of the six CK entries is
                    // present.
                    if (!TJ(CK.ZK) && !TJ(CK.EK) && !TJ(CK.TK) && !TJ(CK.NK) && !TJ(CK.UK) && !TJ(CK.KZ)) { messages.Add(WPC.W(YPC.ME)); }
                }
                return messages;
            }
        }

        protected override StringCollection RI
        {
            get
            {
                StringCollection messages = new StringCollection();
                // When HDK is set and GK.NZ is zero, the FF message is returned.
                if (HDK) { if (GK.NZ == 0) { messages.Add(WPC.A(YPC.FF, DER.Z(81272), DER.Z(1213573))); } }
                return messages;
            }
        }

        protected override double PP() { return KZK.SC(KZK.RQ.P428, DER.Z(5166)); }

        protected override double NP() { return KZK.SC(KZK.RQ.P428, DER.Z(4513)); }

        protected override double JP()
        {
            double taxableIncome = KZK.SC(KZK.RQ.UserTaxableIncome, DER.Z(12168));
            // Above GK.N, 25% of the P428 line is used instead of the taxable income itself.
            if (taxableIncome > GK.N) { return LU(KZK.SC(KZK.RQ.P428, DER.Z(3676)), 25.0); }
            return taxableIncome;
        }

        protected override double UP() { return KZK.SC((DataTable)KZK.RQ.P428, DER.Z(7136)) + KZK.SC(KZK.RQ.P428, DER.Z(4422)) + KZK.SC(KZK.RQ.P428, DER.Z(3645)) + KZK.SC(KZK.RQ.P428, DER.Z(3658)) + KZK.SC(KZK.RQ.P428, DER.Z(7173)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14385)) + KZK.SC(KZK.RQ.RC269, DER.Z(12977)); }

        protected override void KN(CKQ K, bool Z)
        {
            // The factor of 1 copies the line unchanged. When Z is false, K.N is zeroed before the
            // base runs.
            if (Z) { float factor = (float)1; K.N = LU(KZK.SC(KZK.RQ.P428, DER.Z(38219)), factor); base.KN(K, Z); }
            else { K.N = 0.0; base.KN(K, Z); }
        }

        protected override double VP
        {
            get
            {
                return HJ(DER.Z(4862), DER.Z(4037));
            }
            set
            {
                TU(DER.Z(4862), DER.Z(4037), value);
            }
        }

        protected override double MN()
        {
            double total = 0;
            // These are lines 9 to 20 inclusive, since the upper bound is exclusive.
            for (int line = 9; line < 21; line++) { total += HJ(DER.Z(16349), DER.Z(7548) + Convert.ToString(line)); }
            total += GK.EB;
            total += HJ(DER.Z(7675), DER.Z(12977));
            total += XK.YZ;
            return total;
        }

        public override void UI(bool K) { }

        protected override double EN
        {
            get
            {
                // Above GK.N, 25% of GK.NQ is used instead of BK.EK.
                if (BK.EK > GK.N) { return LU(GK.NQ, 25.0); }
                return BK.EK;
            }
        }

        protected override void AN(QKQ K)
        {
            // QR.K (120) and QR.Z (400) are per-unit amounts, paired with the fixed 20 and 65 per
            // unit.
            K.R = K.C * QR.K;
            K.D = K.C * 20.0;
            K.O = K.R + K.D;
            K.M = K.W * QR.Z;
            K.A = K.W * 65.0;
            K.S = K.M + K.A;
        }

        protected override void HP()
        {
            JXQ row = L.RQ.P479.Rows[U] as JXQ;
            if (row == null) { return; }
            row.RK = V.YZ; row.DK = BK.O; row.FK = PU(row.RK, row.DK);
            if (!L.TZ) { row.YK = HJ(DER.Z(5452), DER.Z(80690)) + HJ(DER.Z(5412), DER.Z(4377)) * 0.15; } else { row.YK = 0.0; }
            row.GK = PU(row.FK, row.YK); row.MK = row.GK;
            // The first part is 2% of the amount, capped at 1200. That cap equals 2% of 60000,
            // which is the row.IK threshold set below.
            row.AK = LU(row.MK, 0.02); if (row.AK > 1200) { row.AK = 1200.0; }
            row.IK = 60000;
            // This is 2% of the amount above 60000, capped at 255.12. It applies only when the box
            // is flagged and the filer is full-year; otherwise all three lines are zero.
            if ((XV(row, DER.Z(37772))) && (!L.TZ)) { row.HK = row.GK; row.NK = PU(row.HK, row.IK); row.XZ = LU(row.NK, 0.02); if (row.XZ > 255.12) { row.XZ = 255.12; } } else { row.HK = row.NK = row.XZ = 0.0; }
            row.BZ = row.AK + row.XZ; GN(); row.OZ = row.BZ;
            row.YZ = GK.TC; row.WZ = PU(row.YZ, row.OZ);
            row.GZ = row.DZ; if (row.GZ > row.WZ) { row.GZ = row.WZ; }
            row.SZ = row.WZ; row.IZ = row.GZ; row.PZ = PU(row.SZ, row.IZ);
            // The entry is capped at 30000 first and then again at the remaining amount row.PZ.
            if (row.MZ > 30000) { row.MZ = 30000; } row.NZ = row.MZ; if (row.NZ > row.PZ) { row.NZ = row.PZ; }
            row.UZ = row.LZ + row.BZ + row.GZ; ZK.EK = row.UZ;
        }

        protected override void AP()
        {
            GN();
            LXQ row = L.RQ.P428.Rows[U] as LXQ;
            if (row == null) { return; }
            // Lines 2 to 5 are zeroed in every column except 5 before the bracket branch below
            // fills just one of them, so a bracket left over from an earlier run cannot remain.
            for (int line = 2; line <= 5; line++) { for (int column = 2; column < 9; column++) { if (column != 5) { row[DER.Z(7548) + line + DER.Z(12654) + column] = 0.0; } } }
            // These are the bracket thresholds with the cumulative tax due at each one. For
            // example, 41909 * 0.04 = 1676, and 1676 + (83818 - 41909) * 0.07 = 4610.
            double amount = 0.0; row.B = BK.EK; row.N = 41909; row.V = 1676; row.BK = 83818; row.RK = 4610; row.YK = 136270; row.MK = 9331;
            bool partYear = L.TZ; double ratio = 1.0;
            int exemptionCount = 0;
            if (partYear) { ratio = SZK; }
            float proration = IZK;
            row.GZ = LU(prorataBaseAmount, proration);

            row.MZ = YK.W;
            row.TZ = YK.N;
            row.TZ = LU(row.TZ, ratio);

            // When not flagged, the line is forced to YK.ZK unless UJ already accepts it. When
            // flagged, a larger entry is cut back to YK.ZK unless L.CQ is set.
            if (!XV(row, DER.Z(38035)))
            {
                if (!UJ(row.PZ, YK.ZK))
                {
                    row.PZ = YK.ZK;
                }
            }
            else if (row.PZ > YK.ZK)
            {
                if (!L.CQ) { row.PZ = YK.ZK; }
            }

            if (!XV(row, DER.Z(38054)))
            {
                if (!UJ(row.GB, YK.HK))
                {
                    row.GB = YK.HK;
                }
            }
            else if (row.GB > YK.HK)
            {
                if (!L.CQ) { row.GB = YK.HK; }
            }
            if (!XV(row, DER.Z(38073)))
            {
                if (!UJ(row.IB, YK.GZ))
                {
                    row.IB = YK.GZ;
                }
            }
            else if (row.IB > YK.GZ)
            {
                if (!L.CQ) { row.IB = YK.GZ; }
            }

            // Under 18, YK.UK plus YK.VK is used, limited to YK.XZ. When YK.UK is zero or less,
            // the line is zero.
            if (OJ() < 18)
            {
                amount = YK.UK;

                if (amount > 0) { amount += YK.VK; row.HB = (amount > YK.XZ ? YK.XZ : amount); }
                else { row.HB = 0.0; }
            }
            else if ((XK.KB > 0)) { row.HB = YK.VK; }
            else { row.HB = 0.0; }
            // The result of every branch is prorated by SZK.
            row.HB = LU(row.HB, SZK);

            row.FB = XK.RZ;
            row.YB = XK.DZ;
            row.OB = XK.FZ;
            row.WB = XK.VZ;
            // The line is limited to BR.B (2000).
            if (row.WB > BR.B) { row.WB = BR.B; }
            row.PB = XK.QB;

            row.JB = HJ(L.RQ.PS11, DER.Z(4672));

            row.XQ = LU(HJ(L.RQ.PS2, DER.Z(7136)), L.TZ ? proration : 1.0);
            row.WQ = HJ(L.RQ.UserSchedule9, DER.Z(78865));
            row.MQ = HJ(L.RQ.UserSchedule9, DER.Z(78880));

            // Only one bracket line is filled, and its result is always copied into row.NQ.
            if (row.B <= row.N) { row.C = row.B; row.D = row.C - row.R; row.O = LU(row.D, 0.04); row.M = row.O + row.W; row.NQ = row.M; }
            else if ((row.B > row.N) && (row.B <= row.BK)) { row.S = row.B; row.L = row.S - row.N; row.U = LU(row.L, 0.07); row.XK = row.U + row.V; row.NQ = row.XK; }
            else if ((row.B > row.BK) && (row.B <= row.YK)) { row.ZK = row.B; row.QK = row.ZK - row.BK; row.CK = LU(row.QK, 0.09); row.DK = row.CK + row.RK; row.NQ = row.DK; }
            else { row.FK = row.B; row.WK = row.FK - row.YK; row.GK = LU(row.WK, 0.115); row.EK = row.GK + row.MK; row.NQ = row.EK; }

            if (!partYear) { row.EZ = LU(creditBaseAmount, proration); }
            else { row.EZ = creditBaseAmount; }
            if (JU)
            {
                row.AZ = XK.IK;
                row.HZ = row.IZ = PU(row.EZ, row.AZ);
                if (partYear) { row.IZ = LU(row.HZ, proration); }
                if (!SQ) { row.IZ = 0.0; }
            }
            else { row.IZ = row.AZ = 0.0; }
            if (row.TZ > row.IZ)
            {
                if (XK.PK > XK.HK) { row.IZ = 0.0; }
                else { row.TZ = 0.0; }
            }
            else { row.TZ = 0.0; }
            // This is 3% of V.YZ, limited to YK.SZ (2171). For example, 50000 gives 1500, while
            // 100000 gives 3000, which is cut to 2171.
            amount = LU(V.YZ, 0.03);
            row.ZQ = (amount < YK.SZ) ? amount : YK.SZ; row.KQ = XK.WB; row.BQ = PU(row.KQ, row.ZQ);
            row.QQ = YK.HZ;
            row.CQ = row.BQ + row.QQ;
            exemptionCount = MDK(false);

            // Unless the box is flagged, the count is reset and filled only when L.UZ is off or
            // V.YZ is below QK.BZ. In every case it is then capped at the computed exemption
            // count.
            if (!XV(WK, DER.Z(7033))) { row.NZ = 0; if (!L.UZ || (L.UZ && V.YZ < QK.BZ)) { row.NZ = exemptionCount; } }
            if (row.NZ > exemptionCount) { row.NZ = exemptionCount; }
            // Each exemption is worth 1200, prorated. For example, 2 exemptions at a proration of
            // 0.5 give 1200.
            row.EB = LU(row.NZ * 1200.0, proration);

            amount = row.GZ;
            amount += row.MZ;
            amount += row.IZ;
            amount += row.TZ;
            amount += row.PZ;
            amount += row.EB;
            amount += row.FB;
            amount += row.YB;
            amount += row.OB;
            amount += XK.YZ;
            amount += row.WB;
            amount += row.GB;
            amount += row.HB;
            amount += row.IB;
            amount += row.PB;
            amount += row.JB;
            amount += row.RB;
            amount += row.XQ;
            amount += row.CQ;
            amount += HJ(L.RQ.RC269, DER.Z(12977));

            row.DQ = amount; row.OQ = LU(amount, 0.04); row.GQ = LU(row.WQ, 0.04); row.EQ = LU(row.MQ, 0.115);
            row.HQ = row.GQ + row.EQ; row.IQ = row.OQ + row.HQ; row.JQ = row.LQ + row.NQ;
            row.VQ = row.IQ;
            row.ZC = KK.O; row.DC = KK.W;

            row.KC = GDK(0.0551, 0.0305);
            row.CC = LU(row.ZC, 0.45);
            row.FC = LU(row.DC, 0.45);
            row.OC = row.VQ + row.KC + row.CC + row.FC;
            row.WC = PU(row.JQ, row.OC); if (TJ(HJ((DataTable)L.RQ.T691, DER.Z(5560)))) { row.MC = HJ((DataTable)L.RQ.T691, DER.Z(65953)); } else { row.MC = 0.0; }
            row.GC = LU(row.MC, 0.45); row.HC = row.WC + row.GC;
            YCK(row.HC);

            row.SC = HJ((DataTable)L.RQ.T2209, DER.Z(62981));

            row.TC = PU(row.HC, row.SC);
            // The fixed 553 applies only to full-year filers with the box flagged.
            if (XV(row, DER.Z(38483))) { if (!L.TZ) { row.JC = 553; } else { row.JC = 0.0; } }
            else { row.JC = 0.0; }
            row.UC = PU(row.TC, row.JC);
            // Filers aged 17 or under go through ECK; otherwise the final amount goes to ZK.R.
            if (OJ() <= 17) { ECK(); } else { ZK.R = row.UC; }

            JZK();
        }

        private void CalculateNut1317Amount()
        {
            SXQ row = L.RQ.NUT1317.Rows[U] as SXQ;
            if (row == null) { return; }
            // 10% is added to each base, the results are reduced, and then weighted 30% and 50%.
            row.O = LU(row.D, 0.1);
            row.W = row.R + row.O;
            row.A = PU(row.W, row.M);
            row.S = LU(row.A, 0.3);
            row.U = LU(row.L, 0.1);
            row.V = row.N + row.U;
            row.KK = PU(row.V, row.XK);
            row.ZK = LU(row.KK, 0.5);
            row.BK = row.S; row.QK = row.ZK; row.CK = row.BK + row.QK; row.DK = row.CK;
            // The sum is limited to row.RK, and then to 20000 whether it was copied or entered.
            if (row.DK > row.RK) { row.DK = row.RK; }
            if (!XV(row, DER.Z(37207))) { row.FK = row.DK; }
            if (row.FK > 20000) { row.FK = 20000; }
            // WK.LZ feeds the check in CI for missing entries.
            WK.LZ = row.FK;
        }

        protected override void GN()
        {
            base.GN();
            // Relief is the full amount up to 100, and then 100 plus half of the excess, reaching
            // 500 at 900 and staying flat above that. For example, 500 gives 100 + (500 - 100) *
            // 0.5 = 300.
            if (GK.AD <= 100) { WK.DZ = GK.AD; }
            else if (GK.AD > 900) { WK.DZ = 500; }
            else
            {
                YK.DB = GK.AD; YK.FB = 100; YK.YB = YK.DB - YK.FB; YK.OB = YK.YB * 0.5; YK.WB = 100; WK.DZ = YK.GB = YK.OB + YK.WB;
            }
        }

        public override bool NI(string K, string Z, int B)
        {
            if (K == DER.Z(27229))
            {
                // The amount is recomputed before AP so that WK.LZ is current in the same pass.
                CalculateNut1317Amount();
                AP();
                return true;
            }
            if (K == DER.Z(5051) || K == DER.Z(27060))
            {
                if (L.UZ)
                {
                    if (Z.Equals(DER.Z(7033)))
                    {
                        // L.HQ is forced on only while the field is rewritten, and then restored
                        // to its earlier value.
                        bool previousHQ = L.HQ;
                        L.HQ = true;
                        if (XV(WK, DER.Z(7033)))
                        {
                            // Flagging clears GK.NZ and zeroes the related line, so the count
                            // cannot stay in use.
                            L.XB.JQ(DER.Z(5051), DER.Z(7033), DER.Z(3044)); if (GK.NZ != 0) { GK.NZ = 0; }
                            L.XB.JQ(DER.Z(16349), DER.Z(38018), 0);
                        }
                        else
                        {
                            L.XB.JQ(DER.Z(5051), DER.Z(7033), DER.Z(6685));
                        }
                        L.HQ = previousHQ;
                    }
                }
                // Both keys recalculate under the DER.Z(16349) key.
                return base.NI(DER.Z(16349));
            }
            return base.NI(K);
        }

    }
}
