/*
 * Computes a bracketed income tax and its credits for row U of the P428 table, with side schedules
 * in the PS2 and NBT1258 tables. The constructor loads rate and limit tables into the inherited
 * ZR, YK, BR, QR and ZK objects. AP is the main pass, and NI runs it when given a matching key. AP
 * sums credit amounts into DQ, derives the tax from the bracket, and calls ComputeTaxPayable
 * twice: once with TC at zero, to feed YCK, and again with TC loaded. ComputeTaxPayable calls
 * ComputeNbt1258Credit to set GK.QD before the final RD is taken.
 */
namespace A
{
    using A;
    using ZenleRex.TaxEngine2014.TaxDataRep;
    using System;
    using System.Collections.Specialized;
    using System.Runtime.CompilerServices;

    public class SPC : MSB
    {
        /// <summary>
        /// Static amounts read by AP and ComputeTaxPayable. Several are scaled by the residence
        /// ratio before use, and six of them are returned through the overridden CN, RN, DN, FN, YN
        /// and WN properties.
        /// </summary>
        private static double BasicPersonalAmount = 9472.0;
        private static double SpouseAmountBase = 8848.0;
        private static double SpouseAmountMax = 8043.0;
        private static double EligibleDependantMax = 8043.0;
        private static double MedicalExpenseThresholdMax = 2143.0;
        private static double LowIncomeBasicReduction = 614.0;
        private static double LowIncomeReductionMax = 1228.0;
        private static double LowIncomeReductionThreshold = 15808.0;
        private static double CreditLimit = 2000.0;
        private static double LowIncomeSpouseReduction = 614.0;
        private static double LowIncomeDependantReduction = 614.0;
        private static double AgeAmount = 4625.0;
        private static double AgeAmountThreshold = 34431.0;
        private static double SpouseEquivalentBase = 8848.0;
        private static double CaregiverIncomeThreshold = 10820.0;
        private static double InfirmDependantThreshold = 19750.0;
        private static double DisabilityAmount = 7668.0;

        /// <summary>
        /// Fills the inherited parameter objects after the base constructor has run. Some of these
        /// values repeat the static fields: BR.K and BR.Z match AgeAmountThreshold and AgeAmount,
        /// YK.VK matches DisabilityAmount, and YK.SZ matches MedicalExpenseThresholdMax.
        /// </summary>
        public SPC(RMR K, int Z) : base(K, Z)
        {
            this.ZR.K = 1075.0;
            this.ZR.Z = 500.0;
            this.ZR.B = 0.0;
            this.ZR.Q = 0.75;
            this.ZR.C = 0.0;
            this.ZR.R = 200.0;
            this.ZR.D = 0.5;
            this.ZR.O = 150.0;
            this.ZR.W = 550.0;
            this.ZR.M = 0.3333;
            this.ZR.A = 325.0;
            this.YK.D = 0.15;
            // The chained assignment gives CR, DR and YK.TK the same value, 4473.
            this.CR = this.DR = this.YK.TK = 4473.0;
            this.YK.NK = 2620.0;
            this.YK.VK = 7668.0;
            this.YK.XZ = 12141.0;
            this.YK.SZ = 2143.0;
            this.YK.IZ = 100000000.0;
            this.BR.K = 34431.0;
            this.BR.Z = 4625.0;
            // AP uses BR.B as the ceiling for form.WB.
            this.BR.B = 1000.0;
            this.QR.K = 120.0;
            this.QR.Z = 400.0;
            this.QR.B = 5000.0;
            this.ZK.EK = 0.0;
        }

        /// <summary>
        /// Clears the GK text and amount fields, and sets GK.KR from DER.Z. It then zeroes the PS2
        /// schedule row for index U before running YZK.
        /// </summary>
        public override void VI()
        {
            GK.ZB = "";
            GK.LZ = "";
            GK.JZ = "";
            GK.UZ = "";
            GK.KR = DER.Z(1213405);
            GK.UC = 0.0;
            GK.ZD = 0.0;
            GK.QD = 0.0;
            WK.HB = 0.0;
            WK.V = "";
            WK.XK = "";
            WK.KK = "";
            // XT writes through to GK.UB, so this line clears GK.UB.
            XT = 0.0;
            CKQ schedule = L.RQ.PS2.Rows[U] as CKQ;
            // If row U of PS2 is missing or not a CKQ, the method stops here, and YZK is not
            // called.
            if (schedule == null)
            {
                return;
            }
            schedule.B = schedule.Q = schedule.C = schedule.R = schedule.O = schedule.W = 0.0;
            schedule.D = schedule.M = schedule.A = 0.0;
            YZK();
        }

        protected override double CN
        {
            get
            {
                return AgeAmount;
            }
        }

        protected override double RN
        {
            get
            {
                return AgeAmountThreshold;
            }
        }

        protected override double DN
        {
            get
            {
                return SpouseEquivalentBase;
            }
        }

        protected override double FN
        {
            get
            {
                return CaregiverIncomeThreshold;
            }
        }

        protected override double YN
        {
            get
            {
                return InfirmDependantThreshold;
            }
        }

        protected override double WN
        {
            get
            {
                return DisabilityAmount;
            }
        }

        /// <summary>
        /// A pass-through to GK.UB, with no state of its own.
        /// </summary>
        public override double XT
        {
            get
            {
                return GK.UB;
            }
            set
            {
                GK.UB = value;
            }
        }

        /// <summary>
        /// Adds a bracket figure to the base result, chosen by where GK.B falls against GK.N, GK.BK
        /// and GK.YK. A value exactly on a threshold takes the lower bracket. For example, if GK.B
        /// equals GK.N, 9.68 is added.
        /// </summary>
        protected override double II(double K)
        {
            double baseRate = base.II(K);
            double rate;
            if (GK.B <= GK.N)
            {
                rate = 9.68;
            }
            else if (GK.B <= GK.BK)
            {
                rate = 14.82;
            }
            else if (GK.B <= GK.YK)
            {
                rate = 16.52;
            }
            else
            {
                rate = 17.84;
            }
            return rate + baseRate;
        }

        public override string WI
        {
            get
            {
                return DER.Z(4989);
            }
        }

        protected override string OI
        {
            get
            {
                return DER.Z(1213471);
            }
        }

        /// <summary>
        /// Equals the top bracket rate that AP applies above form.YK.
        /// </summary>
        protected override double TT
        {
            get
            {
                return 0.1784;
            }
        }

        protected override double LT
        {
            set
            {
                GK.LQ = value;
            }
        }

        /// <summary>
        /// The same pair of values appears as the literal arguments to GDK in AP.
        /// </summary>
        protected override double JT
        {
            get
            {
                return 0.12;
            }
        }

        protected override double VT
        {
            get
            {
                return 0.053;
            }
        }

        protected override double XP
        {
            get
            {
                return GK.TC;
            }
        }

        protected override double KP
        {
            get
            {
                return GK.RD;
            }
        }

        protected override double IP
        {
            get
            {
                return GK.AD;
            }
        }

        protected override double WT
        {
            get
            {
                return 46.84;
            }
        }

        protected override double PP()
        {
            return KZK.SC(KZK.RQ.P428, DER.Z(5166));
        }

        protected override double NP()
        {
            return KZK.SC(KZK.RQ.P428, DER.Z(4513));
        }

        /// <summary>
        /// Returns the taxable income read from UserTaxableIncome while it does not exceed GK.N.
        /// Above GK.N it instead returns a P428 value passed through LU with a fixed factor.
        /// </summary>
        protected override double JP()
        {
            double taxableIncome = KZK.SC(KZK.RQ.UserTaxableIncome, DER.Z(12168));
            if (taxableIncome > GK.N)
            {
                return LU(KZK.SC(KZK.RQ.P428, DER.Z(3676)), 10.330578512396695);
            }
            return taxableIncome;
        }

        /// <summary>
        /// Adds five P428 values, one UserFederalTax value and one RC269 value.
        /// </summary>
        protected override double UP()
        {
            return KZK.SC(KZK.RQ.P428, DER.Z(7136))
                + KZK.SC(KZK.RQ.P428, DER.Z(4422))
                + KZK.SC(KZK.RQ.P428, DER.Z(3645))
                + KZK.SC(KZK.RQ.P428, DER.Z(3658))
                + KZK.SC(KZK.RQ.P428, DER.Z(7173))
                + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14385))
                + KZK.SC(KZK.RQ.RC269, DER.Z(12977));
        }

        /// <summary>
        /// Adds one extra message to the base list, but only when L.UZ holds and both the XV check
        /// on GK and the KZK.JZ check succeed.
        /// </summary>
        protected override StringCollection CI
        {
            get
            {
                StringCollection messages = base.CI;
                if (L.UZ && XV(GK, DER.Z(38483)) && KZK.JZ(DER.Z(16349), DER.Z(38483)))
                {
                    messages.Add(WPC.W(YPC.OP));
                }
                return messages;
            }
        }

        /// <summary>
        /// The loop covers the twelve keys built from suffixes 9 through 20. It then adds one more
        /// HJ value and XK.YZ.
        /// </summary>
        protected override double MN()
        {
            double total = 0.0;
            for (int line = 9; line < 21; line++)
            {
                total += HJ(DER.Z(16349), DER.Z(7548) + Convert.ToString(line));
            }
            total += HJ(DER.Z(7675), DER.Z(12977));
            total += XK.YZ;
            return total;
        }

        protected override bool DI
        {
            get
            {
                return XV(GK, DER.Z(38483));
            }
        }

        public override void UI(bool K)
        {
        }

        /// <summary>
        /// Mirrors JP: below or at GK.N it returns BK.EK unchanged. Above GK.N it derives the value
        /// from GK.NQ using the same factor.
        /// </summary>
        protected override double EN
        {
            get
            {
                if (BK.EK > GK.N)
                {
                    return LU(GK.NQ, 10.330578512396695);
                }
                return BK.EK;
            }
        }

        /// <summary>
        /// Computes the full P428 row. The order of steps matters: the bracket tax NQ and the
        /// credit total VQ must exist before KC, and TC must be zero for the first
        /// ComputeTaxPayable pass.
        /// </summary>
        protected override void AP()
        {
            GN();
            LXQ form = L.RQ.P428.Rows[U] as LXQ;
            // Without a P428 row for U, nothing below runs; only GN has been called.
            if (form == null)
            {
                return;
            }
            for (int line = 2; line <= 5; line++)
            {
                for (int column = 2; column < 9; column++)
                {
                    if (column != 5)
                    {
                        form[DER.Z(7548) + line + DER.Z(12654) + column] = 0.0;
                    }
                }
            }
            double amount = 0.0;
            form.B = HJ(DER.Z(5452), DER.Z(12168));
            // These are the bracket upper limits. The three amounts set below (V, RK, MK) are the
            // fixed tax added in the second, third and fourth brackets.
            form.N = 39305.0;
            form.BK = 78609.0;
            form.YK = 127802.0;
            form.V = 3805.0;
            form.RK = 9630.0;
            form.MK = 17756.0;
            // prorationRatio stays 1.0 unless L.TZ is set, so the scaling of TZ below then changes
            // nothing.
            bool isProrated = L.TZ;
            double prorationRatio = 1.0;
            if (isProrated)
            {
                prorationRatio = SZK;
            }
            float residenceRatio = IZK;
            form.GZ = LU(BasicPersonalAmount, residenceRatio);
            form.B = BK.EK;
            // Only one bracket branch runs, and it writes its own group of fields. For example,
            // with B = 50000 the second branch runs: S = 50000, L = 50000 − 39305 = 10695, U =
            // LU(10695, 0.1482), and NQ = U + 3805.
            if (form.B <= form.N)
            {
                form.C = form.B;
                form.D = form.C - form.R;
                form.O = LU(form.D, 0.0968);
                form.M = form.O + form.W;
                form.NQ = form.M;
            }
            else if (form.B <= form.BK)
            {
                form.S = form.B;
                form.L = form.S - form.N;
                form.U = LU(form.L, 0.1482);
                form.XK = form.U + form.V;
                form.NQ = form.XK;
            }
            else if (form.B <= form.YK)
            {
                form.ZK = form.B;
                form.QK = form.ZK - form.BK;
                form.CK = LU(form.QK, 0.1652);
                form.DK = form.CK + form.RK;
                form.NQ = form.DK;
            }
            else
            {
                form.FK = form.B;
                form.WK = form.FK - form.YK;
                form.GK = LU(form.WK, 0.1784);
                form.EK = form.GK + form.MK;
                form.NQ = form.EK;
            }
            form.MZ = YK.W;
            amount = YK.N;
            // TZ takes the smaller of YK.N and the scaled EligibleDependantMax, and is then scaled
            // by prorationRatio.
            double dependantLimit = LU(EligibleDependantMax, residenceRatio);
            form.TZ = amount > dependantLimit ? dependantLimit : amount;
            form.TZ = LU(form.TZ, prorationRatio);
            // The same pattern holds for PZ, GB and IB. When XV reports false for the field key,
            // the field is set to its YK value unless UJ accepts the current value. When XV
            // reports true, a value above the YK limit is lowered to it, unless L.CQ is set.
            if (!XV(form, DER.Z(38035)))
            {
                if (!UJ(form.PZ, YK.ZK))
                {
                    form.PZ = YK.ZK;
                }
            }
            else if (form.PZ > YK.ZK && !L.CQ)
            {
                form.PZ = YK.ZK;
            }
            if (!XV(form, DER.Z(38054)))
            {
                if (!UJ(form.GB, YK.HK))
                {
                    form.GB = YK.HK;
                }
            }
            else if (form.GB > YK.HK && !L.CQ)
            {
                form.GB = YK.HK;
            }
            // When OJ() is under 18, a positive HJ amount plus YK.VK is capped at YK.XZ. For
            // example, 6000 + 7668 = 13668 becomes 12141. At 18 or over, HB is YK.VK only if XK.KB
            // is positive.
            if (OJ() < 18)
            {
                amount = HJ(DER.Z(17374), DER.Z(41329));
                if (amount > 0.0)
                {
                    amount += YK.VK;
                    form.HB = amount > YK.XZ ? YK.XZ : amount;
                }
                else
                {
                    form.HB = 0.0;
                }
            }
            else if (XK.KB > 0.0)
            {
                form.HB = YK.VK;
            }
            else
            {
                form.HB = 0.0;
            }
            // HB is scaled by SZK directly, whatever the value of L.TZ.
            form.HB = LU(form.HB, SZK);
            if (!XV(form, DER.Z(38073)))
            {
                if (!UJ(form.IB, YK.GZ))
                {
                    form.IB = YK.GZ;
                }
            }
            else if (form.IB > YK.GZ && !L.CQ)
            {
                form.IB = YK.GZ;
            }
            form.QQ = EU(DER.Z(17374), DER.Z(41698));
            form.FB = XK.RZ;
            form.YB = XK.DZ;
            form.OB = XK.FZ;
            form.WB = XK.VZ;
            if (form.WB > BR.B)
            {
                form.WB = BR.B;
            }
            form.PB = XK.QB;
            form.JB = HJ(DER.Z(5959), DER.Z(4672));
            // The PS2 value is scaled by residenceRatio only when L.TZ is set.
            form.XQ = LU(HJ(L.RQ.PS2, DER.Z(7136)), L.TZ ? residenceRatio : 1.0);
            form.WQ = HJ(DER.Z(4786), DER.Z(78865));
            form.MQ = HJ(DER.Z(4786), DER.Z(78880));
            // When not prorated, the base amount is scaled here. When prorated, the capped result
            // IZ is scaled further down instead.
            if (!isProrated)
            {
                form.EZ = LU(SpouseAmountBase, residenceRatio);
            }
            else
            {
                form.EZ = SpouseAmountBase;
            }
            // HZ = max(EZ − AZ, 0), and IZ is capped at SpouseAmountMax. For example, 8848 − 500 =
            // 8348 is capped to 8043. IZ is then cleared when SQ is false.
            if (JU)
            {
                form.AZ = XK.IK;
                amount = form.EZ - form.AZ;
                amount = amount < 0.0 ? 0.0 : amount;
                form.HZ = amount;
                form.IZ = amount > SpouseAmountMax ? SpouseAmountMax : amount;
                if (isProrated)
                {
                    form.IZ = LU(form.IZ, residenceRatio);
                }
                if (!SQ)
                {
                    form.IZ = 0.0;
                }
            }
            else
            {
                form.IZ = form.AZ = form.HZ = 0.0;
            }
            // At most one of IZ and TZ survives: TZ is kept only if it is larger and XK.PK exceeds
            // XK.HK; otherwise TZ is zeroed.
            if (form.TZ > form.IZ && XK.PK > XK.HK)
            {
                form.IZ = 0.0;
            }
            else
            {
                form.TZ = 0.0;
            }
            // The threshold is 3% of V.YZ, capped. For example, 50000 gives 1500, while 80000
            // gives 2400, which is cut to 2143.
            amount = V.YZ * 0.03;
            form.ZQ = amount < MedicalExpenseThresholdMax ? amount : MedicalExpenseThresholdMax;
            form.KQ = XK.WB;
            form.BQ = PU(form.KQ, form.ZQ);
            form.CQ = form.BQ + form.QQ;
            // DQ gathers every credit amount set above, plus XK.YZ and one HJ value.
            amount = form.GZ;
            amount += form.MZ;
            amount += form.IZ;
            amount += form.TZ;
            amount += form.PZ;
            amount += form.FB;
            amount += form.YB;
            amount += form.OB;
            amount += form.WB;
            amount += form.GB;
            amount += XK.YZ;
            amount += form.HB;
            amount += form.IB;
            amount += form.PB;
            amount += form.JB;
            amount += form.RB;
            amount += form.XQ;
            amount += form.CQ;
            amount += HJ(DER.Z(7675), DER.Z(12977));
            form.DQ = amount;
            form.OQ = LU(amount, 0.0968);
            form.GQ = LU(form.WQ, 0.0968);
            form.EQ = LU(form.MQ, 0.1795);
            form.HQ = form.GQ + form.EQ;
            // VQ and IQ both hold the credit at 0.0968 plus the two separately rated amounts.
            form.VQ = form.IQ = form.OQ + form.HQ;
            form.ZC = CK.U;
            form.DC = KK.O;
            form.YC = KK.W;
            // The bracket tax plus LQ, which the LT setter writes through GK.LQ.
            form.JQ = form.NQ + form.LQ;
            form.KC = PU(form.JQ, form.VQ);
            form.CC = GDK(0.12, 0.053);
            form.FC = LU(form.DC, 0.57);
            form.OC = LU(form.YC, 0.57);
            form.WC = form.CC + form.FC + form.OC;
            form.GC = PU(form.KC, form.WC);
            // EC is set only when TJ accepts the HJ flag; otherwise it is zero.
            if (TJ(HJ(DER.Z(4630), DER.Z(5560))))
            {
                form.EC = PU(HJ(DER.Z(4630), DER.Z(65877)), HJ(DER.Z(4630), DER.Z(65895)));
            }
            else
            {
                form.EC = 0.0;
            }
            form.HC = LU(form.EC, 0.57);
            form.SC = form.GC + form.HC;
            // A UC value is dropped, with a call to L.NR, when JU is false. If L.UZ is set, UC is
            // then reloaded from KZK regardless.
            if (TJ(form.UC) && !JU)
            {
                form.UC = 0.0;
                L.NR(DPC.B, YPC.TK, DER.Z(1213498), DER.Z(81184));
            }
            if (L.UZ)
            {
                form.UC = KZK.SC(KZK.RQ.P428, DER.Z(14072));
            }
            // The first pass runs with TC at zero, so the RD handed to YCK does not include TC.
            // The second pass, with TC loaded, produces the final figures.
            form.TC = 0.0;
            ComputeTaxPayable(form);
            YCK(form.RD);
            form.TC = HJ(DER.Z(3586), DER.Z(62981));
            ComputeTaxPayable(form);
            // For OJ() of 17 or less, ECK runs instead of copying RD into ZK.R.
            if (OJ() <= 17)
            {
                ECK();
            }
            else
            {
                ZK.R = form.RD;
            }
            // DD is computed from NR and JC as left by the second ComputeTaxPayable pass.
            form.DD = PU(form.NR, form.JC);
            JZK();
        }

        /// <summary>
        /// Sets GK.KR to one of two DER.Z strings, depending on the flag.
        /// </summary>
        public override void PI(bool K)
        {
            if (K)
            {
                GK.KR = DER.Z(3044);
                return;
            }
            GK.KR = DER.Z(6685);
        }

        /// <summary>
        /// Continues the tax from SC through to RD, and also refills the WK worksheet fields from
        /// QK, AK, V and CK. It relies on the earlier AP steps having set SC, TC, UC and TZ.
        /// </summary>
        private void ComputeTaxPayable(LXQ form)
        {
            form.JC = form.SC - form.TC;
            form.XR = PU(form.JC, form.UC);
            double adjustedIncome = PU(V.YZ, SBK + WK.ER);
            WK.O = PU(QK.BZ, AK.LZ + AK.ZQ);
            WK.W = QK.CZ + QK.DZ;
            WK.M = WK.O + WK.W;
            WK.A = QK.QZ + QK.RZ;
            WK.S = PU(WK.M, WK.A);
            WK.B = adjustedIncome;
            WK.Q = V.L + V.QZ;
            WK.C = WK.B + WK.Q;
            WK.R = CK.N + CK.BK;
            WK.D = PU(WK.C, WK.R);
            WK.N = WK.S + WK.D;
            if (XV(form, DER.Z(38483)) && NJ(form.UC))
            {
                form.BR = LowIncomeBasicReduction;
                if (JU)
                {
                    form.CR = LowIncomeSpouseReduction;
                }
                else
                {
                    form.CR = 0.0;
                }
                if (form.TZ > 0.0)
                {
                    form.FR = LowIncomeDependantReduction;
                }
                else
                {
                    form.FR = 0.0;
                }
                // With L.TZ set, all three parts are zeroed, so OR and the reduction come out
                // zero.
                if (L.TZ)
                {
                    form.BR = form.CR = form.FR = 0.0;
                }
                // Each part is 614 and the sum is capped at 1228. For example, all three parts
                // together give 1842, which becomes 1228.
                form.OR = form.BR + form.CR + form.FR;
                if (form.OR > LowIncomeReductionMax)
                {
                    form.OR = LowIncomeReductionMax;
                }
                form.WR = WK.N;
                form.GR = LowIncomeReductionThreshold;
                // HR is 3% of the value computed by PU from WK.N and the 15808 threshold.
                form.ER = PU(form.WR, form.GR);
                form.HR = form.ER * 0.03;
                form.NR = PU(form.OR, form.HR);
            }
            else
            {
                for (int line = 53; line <= 62; line++)
                {
                    form[DER.Z(7548) + Convert.ToString(line)] = 0.0;
                }
                form.WR = 0.0;
                form.GR = LowIncomeReductionThreshold;
            }
            form.UR = PU(form.XR, form.NR);
            form.XD = YK.PZ;
            form.KD = PU(form.UR, form.XD);
            // ZD is capped at CreditLimit before BD is computed.
            if (form.ZD > CreditLimit)
            {
                form.ZD = CreditLimit;
            }
            form.BD = PU(form.KD, form.ZD);
            // Must run between BD and RD, because it reads GK.BD and writes GK.QD.
            ComputeNbt1258Credit();
            form.RD = PU(form.BD, form.QD);
        }

        /// <summary>
        /// Fills the NBT1258 row for index U and writes its capped amount into GK.QD. If the row is
        /// missing, GK.QD keeps its current value.
        /// </summary>
        private void ComputeNbt1258Credit()
        {
            WXQ schedule = L.RQ.NBT1258.Rows[U] as WXQ;
            if (schedule == null)
            {
                return;
            }
            // C = B + Q is capped at 75000 to give R. O is then the smaller of R and GK.BD. For
            // example, 60000 + 20000 = 80000 gives R = 75000, and with GK.BD = 3000, O = 3000.
            schedule.C = schedule.B + schedule.Q;
            schedule.R = schedule.C;
            if (schedule.R > 75000.0)
            {
                schedule.R = 75000.0;
            }
            schedule.D = GK.BD;
            schedule.O = schedule.R;
            if (schedule.O > schedule.D)
            {
                schedule.O = schedule.D;
            }
            GK.QD = schedule.O;
            schedule.W = schedule.C;
            schedule.M = schedule.O;
            // The carry-forward figures use PU on the uncapped total C less the amount O that was
            // used.
            schedule.A = PU(schedule.W, schedule.M);
            schedule.N = schedule.U + schedule.S + schedule.V;
            schedule.L = PU(schedule.A, schedule.N);
        }

        protected override void HP()
        {
        }

        /// <summary>
        /// Runs AP and reports the key as handled when it matches the DER.Z key. Any other key,
        /// null included, goes to the base class.
        /// </summary>
        public override bool NI(string K)
        {
            if (K != null && K == DER.Z(27154))
            {
                AP();
                return true;
            }
            return base.NI(K);
        }
    }
}
