/*
 * Computes one provincial tax form. The constructor loads fixed amounts and rates into shared
 * objects. AP, which NI runs for two field names, fills the P428 row at index U step by step:
 * credit amounts first, then a three-bracket tax on form.B at 7.7%, 12.5% and 13.3%, then credit
 * and dividend figures. It ends by running CalculateProvincialTax twice, and that method calls the
 * two NLT credit helpers partway through its chain. Override properties pass rates and thresholds
 * to the base class MSB, CI and RI add validation messages, and HP totals a separate credit row
 * into ZK.EK.
 */
using System;
using ZenleRex.TaxEngine2014.TaxDataRep;
using System.Collections.Specialized;
using ZenleRex.TaxEngine2014;
using System.Runtime.CompilerServices;
namespace A
{
    public class IPC : MSB
    {
        /// <summary>
        /// AP passes this to LU with the year factor, and the result becomes form.GZ, the first
        /// item in the credit total.
        /// </summary>
        private double basicPersonalAmount = (double)8578;
        /// <summary>
        /// Caps the eligible dependant amount form.TZ in AP after LU scales it by the year factor.
        /// </summary>
        private double eligibleDependantAmount = (double)7009;
        /// <summary>
        /// Base from which XK.IK is taken to get the spouse amount in AP; it is scaled by the year
        /// factor only when proration is off.
        /// </summary>
        private double spouseNetIncomeBase = (double)7711;
        /// <summary>
        /// Upper limit on form.IZ, the spouse amount, in AP.
        /// </summary>
        private double spouseAmount = (double)7009;
        /// <summary>
        /// Base class reads this through CN; it has the same value as BR.Z set in the constructor.
        /// </summary>
        private double ageAmount = (double)5476;
        /// <summary>
        /// Base class reads this through RN; it has the same value as BR.K set in the constructor.
        /// </summary>
        private double ageIncomeThreshold = (double)30007;
        /// <summary>
        /// Base class reads this through DN; it has the same value as spouseNetIncomeBase.
        /// </summary>
        private double dependantNetIncomeBase = (double)7711;
        /// <summary>
        /// Base class reads this through FN; it has the same value as basicPersonalAmount.
        /// </summary>
        private double personalAmount = (double)8578;
        /// <summary>
        /// Base class reads this through YN.
        /// </summary>
        private double caregiverIncomeThreshold = (double)16037;
        /// <summary>
        /// Base class reads this through WN; it equals YK.VK, the amount AP gives form.HB.
        /// </summary>
        private double caregiverAmount = (double)5788;
        public IPC(RMR data, int index)
            : base(data, index)
        {
            // ZK.EK is also zeroed at the end of the constructor; HP later puts its credit total
            // there.
            ZK.EK = (double)0;
            ZR.K = (double)1150;
            ZR.Z = (double)500;
            ZR.B = (double)0;
            ZR.Q = 0.75;
            ZR.C = (double)0;
            ZR.R = (double)100;
            ZR.D = 0.5;
            ZR.O = (double)75;
            ZR.W = (double)550;
            ZR.M = 0.3333;
            ZR.A = (double)300;
            YK.D = 0.15;
            CR = (double)2724;
            DR = (double)2724;
            YK.TK = (double)2724;
            YK.NK = (double)2315;
            // YK.VK is the base for form.HB in AP, and YK.XZ is its upper limit for filers under
            // 18.
            YK.VK = (double)5788;
            YK.XZ = (double)8512;
            // YK.SZ caps the 3% of V.YZ used as the medical expense floor form.ZQ in AP.
            YK.SZ = (double)1868;
            YK.IZ = (double)100000000;
            BR.K = (double)30007;
            BR.Z = (double)5476;
            // BR.B caps form.WB in AP.
            BR.B = (double)1000;
            QR.K = (double)60;
            QR.Z = (double)200;
            QR.B = (double)5000;
            ZK.EK = (double)0;
        }
        /// <summary>
        /// Clears the GK and WK fields and XT, which writes through to GK.UB. It then zeroes the
        /// PS2 schedule row before YZK runs.
        /// </summary>
        public override void VI()
        {
            GK.ZB = "";
            GK.LZ = "";
            GK.JZ = "";
            GK.UZ = "";
            GK.KR = DER.Z(1213405);
            GK.UQ = (double)0;
            GK.XC = (double)0;
            GK.OR = (double)0;
            GK.GR = (double)0;
            GK.AR = (double)0;
            GK.JR = (double)0;
            WK.HB = (double)0;
            WK.V = "";
            WK.XK = "";
            WK.KK = "";
            XT = (double)0;
            CKQ schedule = L.RQ.PS2.Rows[U] as CKQ;
            // With no CKQ row at index U, the method returns early and YZK is not called.
            if (schedule == null)
            {
                return;
            }
            schedule.B = schedule.Q = schedule.C = schedule.R = schedule.O = schedule.W = (double)0;
            schedule.D = schedule.M = schedule.A = (double)0;
            YZK();
        }
        protected override double ZN
        {
            get
            {
                return JMR.R;
            }
        }
        protected override double CN
        {
            get
            {
                return ageAmount;
            }
        }
        protected override double RN
        {
            get
            {
                return ageIncomeThreshold;
            }
        }
        protected override double DN
        {
            get
            {
                return dependantNetIncomeBase;
            }
        }
        protected override double FN
        {
            get
            {
                return personalAmount;
            }
        }
        protected override double YN
        {
            get
            {
                return caregiverIncomeThreshold;
            }
        }
        protected override double WN
        {
            get
            {
                return caregiverAmount;
            }
        }
        /// <summary>
        /// Backed by GK.UB, so setting XT in VI clears that field.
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
        /// Adds a bracket percentage to the base result. GK.B is compared with GK.N and GK.BK, the
        /// same ordering AP uses for its three brackets. For example, GK.B = 70000 with the AP
        /// thresholds 34254 and 68508 goes past both and adds 13.3.
        /// </summary>
        protected override double II(double amount)
        {
            double baseRate = base.II(amount);
            double rate = (double)0;
            if (GK.B <= GK.N)
            {
                rate = 7.7;
            }
            else if (GK.B <= GK.BK && GK.B > GK.N)
            {
                rate = 12.5;
            }
            else
            {
                rate = 13.3;
            }
            return rate + baseRate;
        }
        public override string WI
        {
            get
            {
                return  DER.Z(861);
            }
        }
        protected override string OI
        {
            get
            {
                return DER.Z(1213503);
            }
        }
        /// <summary>
        /// Extends the base messages with checks across the P428 row (form) and the T1206 row
        /// (splitIncome). Each failed comparison adds one WPC message.
        /// </summary>
        protected override StringCollection CI
        {
            get
            {
                LXQ form = L.RQ.P428.Rows[U] as LXQ;
                StringCollection messages = base.CI;
                if (form.UQ > CK.U - CK.XK)
                {
                    messages.Add(WPC.W(YPC.HA));
                }
                if (form.UQ > CK.U)
                {
                    messages.Add(WPC.W(YPC.IA));
                }
                if (form.XC > CK.XK)
                {
                    messages.Add(WPC.W(YPC.TA));
                }
                EZQ splitIncome = L.RQ.T1206.Rows[U] as EZQ;
                if (splitIncome.C > splitIncome.B - splitIncome.D)
                {
                    messages.Add(WPC.W(YPC.PA));
                }
                if (splitIncome.C > form.UQ)
                {
                    messages.Add(WPC.W(YPC.JA));
                }
                if (splitIncome.R > splitIncome.D)
                {
                    messages.Add(WPC.W(YPC.NA));
                }
                if (splitIncome.R > form.XC)
                {
                    messages.Add(WPC.W(YPC.VA));
                }
                // The combined check runs only when splitIncome.B is above 0.99, so a zero or
                // near-zero B never raises XH.
                if (splitIncome.B > 0.99)
                {
                    if (form.XC + form.UQ > splitIncome.B)
                    {
                        messages.Add(WPC.W(YPC.XH));
                    }
                }
                return messages;
            }
        }
        /// <summary>
        /// Adds TL only when TJ accepts GK.KC and NJ accepts both GK.UQ and GK.XC. GK.KC is the
        /// value CalculateDividendTax assigns.
        /// </summary>
        protected override StringCollection RI
        {
            get
            {
                StringCollection messages = base.RI;
                if (TJ(GK.KC))
                {
                    if (NJ(GK.UQ))
                    {
                        if (NJ(GK.XC))
                        {
                            messages.Add(WPC.W(YPC.TL));
                        }
                    }
                }
                return messages;
            }
        }
        /// <summary>
        /// Equals the 13.3% top bracket rate that AP uses, written as a fraction.
        /// </summary>
        protected override double TT
        {
            get
            {
                return 0.133;
            }
        }
        /// <summary>
        /// Setter only; the value goes to GK.LQ.
        /// </summary>
        protected override double LT
        {
            set
            {
                GK.LQ = value;
            }
        }
        /// <summary>
        /// 0.11 and the 0.05 in VT match the 11% and 5% rates applied to GK.UQ and GK.XC in
        /// CalculateDividendTax.
        /// </summary>
        protected override double JT
        {
            get
            {
                return 0.11;
            }
        }
        protected override double VT
        {
            get
            {
                return 0.05;
            }
        }
        protected override double XP
        {
            get
            {
                return GK.JC;
            }
        }
        protected override double KP
        {
            get
            {
                return GK.FD;
            }
        }
        protected override double IP
        {
            get
            {
                return GK.AD;
            }
        }
        protected override bool DI
        {
            get
            {
                return XV(GK, DER.Z(38483));
            }
        }
        /// <summary>
        /// Stores one of two DER.Z strings in GK.KR depending on state; UI below does the same.
        /// </summary>
        public override void PI(bool state)
        {
            if (state)
            {
                GK.KR = DER.Z(3044);
                return;
            }
            GK.KR = DER.Z(6685);
        }
        protected override double WT
        {
            get
            {
                return 42.3;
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
        /// 12.987012987012987 is 100 / 7.7, the reciprocal of the lowest bracket rate. It is
        /// applied to a P428 value only when taxable income is above GK.N; otherwise taxable income
        /// is returned unchanged.
        /// </summary>
        protected override double JP()
        {
            double taxableIncome = KZK.SC(KZK.RQ.UserTaxableIncome, DER.Z(12168));
            if (taxableIncome > GK.N)
            {
                return LU(KZK.SC(KZK.RQ.P428, DER.Z(3676)), 12.987012987012987);
            }
            return taxableIncome;
        }
        protected override double UP()
        {
            // Sum of ten lookups: six from P428, two from UserFederalTax, one from UserNetIncome
            // and one from RC269.
            return KZK.SC(KZK.RQ.P428, DER.Z(7136)) + KZK.SC(KZK.RQ.P428, DER.Z(4422)) + KZK.SC(KZK.RQ.P428, DER.Z(3645)) + KZK.SC(KZK.RQ.P428, DER.Z(3658)) + KZK.SC(KZK.RQ.P428, DER.Z(38122)) + KZK.SC(KZK.RQ.P428, DER.Z(7173)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14385)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14400)) + KZK.SC(KZK.RQ.UserNetIncome, DER.Z(5636)) + KZK.SC(KZK.RQ.RC269, DER.Z(12977));
        }
        protected override double MN()
        {
            double total = (double)0;
            for (int line = 9; line < 21; line++)
            {
                total += HJ(DER.Z(16349), DER.Z(7548) + System.Convert.ToString(line));
            }
            total += GK.KB;
            total += HJ(DER.Z(7675), DER.Z(12977));
            // XK.YZ, XK.OZ and V.U are also added into the form.DQ credit total in AP.
            total += XK.YZ;
            total += XK.OZ;
            total += V.U;
            return total;
        }
        public override void UI(bool state)
        {
            if (state)
            {
                GK.KR = DER.Z(3044);
                return;
            }
            GK.KR = DER.Z(6685);
        }
        /// <summary>
        /// Uses the same 100 / 7.7 factor as JP. When BK.EK is above GK.N, the result comes from
        /// GK.NQ instead of BK.EK.
        /// </summary>
        protected override double EN
        {
            get
            {
                if (BK.EK > GK.N)
                {
                    return LU(GK.NQ, 12.987012987012987);
                }
                return BK.EK;
            }
        }
        /// <summary>
        /// Fills the P428 row in a fixed order: credit amounts, bracket tax, the credit total and
        /// its 7.7% rate, dividend and other additions, then two passes of CalculateProvincialTax.
        /// Later steps read fields that earlier steps write.
        /// </summary>
        protected override void AP()
        {
            GN();
            LXQ form = L.RQ.P428.Rows[U] as LXQ;
            if (form == null)
            {
                return;
            }
            for (int line = 2; line < 5; line++)
            {
                for (int column = 2; column < 9; column++)
                {
                    if (column != 5)
                    {
                        form[DER.Z(7548) + line + DER.Z(12654) + column] = (double)0;
                    }
                }
            }
            // Bracket thresholds and base taxes. 34254 × 7.7% ≈ 2638 and 2638 + (68508 − 34254) ×
            // 12.5% ≈ 6919, so V and RK are the tax already due below each threshold.
            form.N = 34254;
            form.V = 2638;
            form.BK = 68508;
            form.RK = 6919;
            // L.TZ selects proration. prorateFactor stays 1 unless it is set. yearFactor is
            // applied separately in several places below.
            bool prorate = L.TZ;
            double prorateFactor = (double)1;
            if (prorate)
            {
                prorateFactor = SZK;
            }
            float yearFactor = IZK;
            form.GZ = LU(basicPersonalAmount, yearFactor);
            form.B = HJ(DER.Z(5452), DER.Z(12168));
            form.MZ = YK.W;
            double amount = YK.N;
            double limit = LU(eligibleDependantAmount, yearFactor);
            // Takes the smaller of YK.N and the scaled limit, then scales that by prorateFactor.
            form.TZ = amount > limit ? limit : amount;
            form.TZ = LU(form.TZ, prorateFactor);
            // When XV does not accept the form for this name, PZ is reset to YK.ZK unless UJ
            // accepts the pair. Otherwise a PZ above YK.ZK is capped only when L.CQ is false. GB
            // and IB below follow the same pattern.
            if (!XV(form, DER.Z(38035)))
            {
                if (!UJ(form.PZ, YK.ZK))
                {
                    form.PZ = YK.ZK;
                }
            }
            else
            {
                if (form.PZ > YK.ZK)
                {
                    if (!L.CQ)
                    {
                        form.PZ = YK.ZK;
                    }
                }
            }
            if (!XV(form, DER.Z(38054)))
            {
                if (!UJ(form.GB, YK.HK))
                {
                    form.GB = YK.HK;
                }
            }
            else
            {
                if (form.GB > YK.HK)
                {
                    if (!L.CQ)
                    {
                        form.GB = YK.HK;
                    }
                }
            }
            // For filers under 18, a positive lookup gets YK.VK added and is capped at YK.XZ. For
            // example, 2000 gives 7788, while 4000 gives 9788, which becomes 8512.
            if (OJ() < 18)
            {
                amount = HJ(DER.Z(17374), DER.Z(41329));
                if (amount > (double)0)
                {
                    amount += YK.VK;
                    form.HB = amount > YK.XZ ? YK.XZ : amount;
                }
                else
                {
                    form.HB = (double)0;
                }
            }
            else
            {
                if (XK.KB > (double)0)
                {
                    form.HB = YK.VK;
                }
                else
                {
                    form.HB = (double)0;
                }
            }
            // This scaling always uses SZK, even though the dependant amount above uses
            // prorateFactor, which is SZK only when L.TZ is set.
            form.HB = LU(form.HB, SZK);
            if (!XV(form, DER.Z(38073)))
            {
                if (!UJ(form.IB, YK.GZ))
                {
                    form.IB = YK.GZ;
                }
            }
            else
            {
                if (form.IB > YK.GZ)
                {
                    if (!L.CQ)
                    {
                        form.IB = YK.GZ;
                    }
                }
            }
            form.QQ = YK.HZ;
            form.FB = XK.RZ;
            form.YB = XK.DZ;
            form.OB = XK.FZ;
            form.WB = XK.VZ;
            if (form.WB > BR.B)
            {
                form.WB = BR.B;
            }
            form.PB = XK.QB;
            form.JB = HJ(L.RQ.PS11, DER.Z(4672));
            double transferred = HJ(L.RQ.PS2, DER.Z(7136));
            // The PS2 transfer is scaled by yearFactor only when L.TZ is set.
            double transferredAmount = LU(transferred, L.TZ ? yearFactor : (double)1);
            form.XQ = transferredAmount;
            form.WQ = HJ(L.RQ.UserSchedule9, DER.Z(78865));
            form.MQ = HJ(L.RQ.UserSchedule9, DER.Z(78880));
            // Bracket choice. For example, B = 50000 is above N = 34254 and at most BK = 68508, so
            // L = 15746 is taxed at 12.5% and V = 2638 is added. Every branch stores its result in
            // NQ.
            if (form.B <= form.N)
            {
                form.C = form.B;
                form.D = form.C - form.R;
                form.O = LU(form.D, 7.7 * 0.01);
                form.M = form.O + form.W;
                form.NQ = form.M;
            }
            else if (form.B <= form.BK && form.B > form.N)
            {
                form.S = form.B;
                form.L = form.S - form.N;
                form.U = LU(form.L, 12.5 * 0.01);
                form.XK = form.U + form.V;
                form.NQ = form.XK;
            }
            else
            {
                form.ZK = form.B;
                form.QK = form.ZK - form.BK;
                form.CK = LU(form.QK, 13.3 * 0.01);
                form.DK = form.CK + form.RK;
                form.NQ = form.DK;
            }
            // With proration on, EZ stays unscaled and IZ is scaled later instead. With proration
            // off, EZ itself is scaled.
            if (prorate)
            {
                form.EZ = spouseNetIncomeBase;
            }
            else
            {
                form.EZ = LU(spouseNetIncomeBase, yearFactor);
            }
            if (JU)
            {
                form.AZ = XK.IK;
                // Spouse amount: the base minus XK.IK, kept at zero or above, then capped at
                // spouseAmount. For example, 7711 − 3000 = 4711, which is below 7009, so IZ =
                // 4711.
                double spouseBase = form.EZ - form.AZ;
                if (spouseBase < (double)0)
                {
                    spouseBase = (double)0;
                }
                form.SZ = spouseBase;
                form.IZ = spouseBase > spouseAmount ? spouseAmount : spouseBase;
                if (prorate)
                {
                    form.IZ = LU(form.IZ, yearFactor);
                }
                if (!SQ)
                {
                    form.IZ = (double)0;
                }
            }
            else
            {
                form.IZ = form.AZ = form.HZ = (double)0;
            }
            // Only one of TZ and IZ remains. IZ is zeroed when TZ is larger and XK.PK exceeds
            // XK.HK; in every other case TZ is zeroed, even if it is larger.
            if (form.TZ > form.IZ && XK.PK > XK.HK)
            {
                form.IZ = (double)0;
            }
            else
            {
                form.TZ = (double)0;
            }
            // Floor is 3% of V.YZ capped at 1868. For example, 50000 gives 1500, and 80000 gives
            // 2400, which is capped to 1868.
            amount = V.YZ * 0.03;
            form.ZQ = amount < YK.SZ ? amount : YK.SZ;
            double medicalExpenses = XK.WB;
            form.KQ = medicalExpenses;
            double allowableExpenses = PU(medicalExpenses, form.ZQ);
            form.BQ = allowableExpenses;
            form.CQ = allowableExpenses + form.QQ;
            // L.HQ is forced to true while YDK runs, and the finally block restores the saved
            // value even if YDK throws.
            bool savedFlag = L.HQ;
            L.HQ = true;
            try
            {
                if (!XV(form, DER.Z(38133)) || !JU)
                {
                    // YDK may run a second time with zero when L.UZ is set and PQK is false.
                    YDK(form, ODK());
                    if (L.UZ)
                    {
                        if (!PQK)
                        {
                            YDK(form, (double)0);
                        }
                    }
                }
            }
            finally
            {
                L.HQ = savedFlag;
            }
            // Sum of the credit amounts, plus XK.YZ, XK.OZ, V.U and an RC269 lookup. The 7.7% rate
            // is applied to it in OQ.
            double total = form.GZ;
            total += form.MZ;
            total += form.IZ;
            total += form.TZ;
            total += form.PZ;
            total += form.FB;
            total += form.YB;
            total += form.OB;
            total += form.WB;
            total += form.KB;
            total += XK.YZ;
            total += XK.OZ;
            total += V.U;
            total += form.GB;
            total += form.HB;
            total += form.IB;
            total += form.PB;
            total += form.JB;
            total += form.RB;
            total += form.XQ;
            total += form.CQ;
            total += HJ(L.RQ.RC269, DER.Z(12977));
            form.DQ = total;
            form.OQ = LU(total, 7.7 * 0.01);
            form.GQ = LU(form.WQ, 7.7 * 0.01);
            form.EQ = LU(form.MQ, 13.3 * 0.01);
            form.HQ = form.GQ + form.EQ;
            double credits = form.OQ + form.HQ;
            form.VQ = credits;
            form.IQ = credits;
            form.JQ = form.NQ + form.LQ;
            form.ZC = KK.O;
            form.DC = KK.W;
            // Runs after ZC and DC are set and before OC is summed. It writes GK.KC.
            CalculateDividendTax();
            form.CC = LU(form.ZC, 51.3 * 0.01);
            form.FC = LU(form.DC, 51.3 * 0.01);
            form.OC = form.VQ + form.KC + form.CC + form.FC;
            form.WC = PU(form.JQ, form.OC);
            // MC takes the T691 value only when TJ accepts another T691 field; otherwise it is
            // zero. Both feed GC at 51.3%.
            if (TJ(HJ(L.RQ.T691, DER.Z(5560))))
            {
                form.MC = HJ(L.RQ.T691, DER.Z(65953));
            }
            else
            {
                form.MC = (double)0;
            }
            form.GC = LU(form.MC, 51.3 * 0.01);
            form.HC = form.WC + form.GC;
            // The first pass runs with JC at zero so YCK gets an FD figure. The second pass
            // repeats the whole chain with the T2209 value in JC.
            form.JC = (double)0;
            CalculateProvincialTax(form);
            YCK(form.FD);
            form.JC = HJ(L.RQ.T2209, DER.Z(62981));
            CalculateProvincialTax(form);
            // The under-18 path calls ECK; older filers get FD copied into ZK.R.
            if (OJ() <= 17)
            {
                ECK();
            }
            else
            {
                ZK.R = form.FD;
            }
            form.GD = PU(form.DD, form.IR);
            JZK();
        }
        /// <summary>
        /// Builds a chain of fields in order: UC, CR, WR, ER, IR, CD, HR and finally FD. Each is
        /// computed with PU from the previous one. The NLT1272 and NLT1297 helpers run between the
        /// steps that produce WR and ER, and between ER and IR.
        /// </summary>
        private void CalculateProvincialTax(LXQ form)
        {
            form.UC = PU(form.HC, form.JC);
            form.BR = YK.PZ;
            form.CR = PU(form.UC, form.BR);
            // For filers under 18, a positive OR raises a message and is cleared. Any OR is then
            // capped at 2000.
            if (OJ() < 18)
            {
                if (form.OR > (double)0)
                {
                    L.NR(DPC.B, YPC.PK, DER.Z(1213530), DER.Z(81206));
                    form.OR = (double)0;
                }
            }
            if (form.OR > 2000.0)
            {
                form.OR = 2000.0;
            }
            form.WR = PU(form.CR, form.OR);
            ApplyNlt1272Credit();
            form.ER = PU(form.WR, form.GR);
            ApplyNlt1297Credit();
            form.IR = PU(form.ER, form.YR);
            form.CD = PU(form.IR, form.JR);
            // AR may come from a P428 lookup when L.UZ is set, but L.TZ clears it afterward. It is
            // also cleared when UU is false, TJ accepts AR and XV rejects AK for this name.
            if (L.UZ)
            {
                form.AR = KZK.SC(KZK.RQ.P428, DER.Z(38671));
            }
            if (L.TZ)
            {
                form.AR = (double)0;
            }
            if (!UU)
            {
                if (TJ(form.AR))
                {
                    if (!XV(AK, DER.Z(14248)))
                    {
                        form.AR = (double)0;
                    }
                }
            }
            form.HR = PU(form.CD, form.AR);
            // Fills the WK intermediate sums used below; WK.N becomes form.KD in the reduction
            // block.
            double netIncome = PU(V.YZ, SBK + WK.ER);
            WK.O = PU(QK.BZ, AK.LZ + AK.ZQ);
            WK.W = QK.CZ + QK.DZ;
            WK.M = WK.O + WK.W;
            WK.A = QK.QZ + QK.RZ;
            WK.S = PU(WK.M, WK.A);
            WK.B = netIncome;
            WK.Q = V.L + V.QZ;
            WK.C = WK.B + WK.Q;
            WK.R = CK.N + CK.BK;
            WK.D = PU(WK.C, WK.R);
            WK.N = WK.S + WK.D;
            // && binds tighter than ||, so the block runs when L.TZ is false and either JU is
            // false or both NJ(AR) and XV hold.
            if ((!JU || NJ(form.AR) && XV(form, DER.Z(38483))) && !L.TZ)
            {
                form.NR = (double)683;
                if (JU)
                {
                    form.UR = (double)380;
                }
                else
                {
                    form.UR = (double)0;
                }
                if (TJ(form.TZ))
                {
                    form.VR = (double)380;
                }
                else
                {
                    form.VR = (double)0;
                }
                // 683, plus 380 for JU and 380 for a dependant, capped at 1063. For example, 683 +
                // 380 + 380 = 1443, which becomes 1063.
                form.XD = form.NR + form.UR + form.VR;
                if (form.XD > 1063.0)
                {
                    form.XD = 1063.0;
                }
                form.KD = WK.N;
                // Threshold is 31362 when either added amount applies, otherwise 18547. The 16%
                // rate is applied to BD in QD.
                if (TJ(form.UR) || TJ(form.VR))
                {
                    form.ZD = (double)31362;
                }
                else
                {
                    form.ZD = (double)18547;
                }
                form.BD = PU(form.KD, form.ZD);
                form.QD = LU(form.BD, 16.0 * 0.01);
                form.DD = PU(form.XD, form.QD);
            }
            else
            {
                for (int line = 62; line <= 71; line++)
                {
                    form[DER.Z(7548) + line] = (double)0;
                }
            }
            form.FD = PU(form.HR, form.DD);
        }
        /// <summary>
        /// Combines B and Q, caps the total at 50000, and then limits it to GK.WR. The result goes
        /// to GK.GR and the rest is carried forward into V. For example, 30000 + 25000 caps to
        /// 50000, and with GK.WR = 4000, O = 4000.
        /// </summary>
        private void ApplyNlt1272Credit()
        {
            EXQ credit = L.RQ.NLT1272.Rows[U] as EXQ;
            if (credit == null)
            {
                return;
            }
            // For filers under 18, a positive B raises a message and is cleared before the sum.
            if (OJ() < 18)
            {
                if (credit.B > (double)0)
                {
                    L.NR(DPC.B, YPC.PK, DER.Z(366), DER.Z(1213535));
                    credit.B = (double)0;
                }
            }
            credit.C = credit.B + credit.Q;
            credit.R = credit.C;
            if (credit.R > 50000.0)
            {
                credit.R = 50000.0;
            }
            credit.D = GK.WR;
            credit.O = credit.R;
            if (credit.O > credit.D)
            {
                credit.O = credit.D;
            }
            GK.GR = credit.O;
            credit.W = credit.C;
            credit.M = credit.O;
            credit.A = PU(credit.W, credit.M);
            credit.U = credit.S + credit.N + credit.L;
            credit.V = PU(credit.A, credit.U);
        }
        /// <summary>
        /// Same steps as ApplyNlt1272Credit, limited by GK.ER and written to GK.YR, without the age
        /// check.
        /// </summary>
        private void ApplyNlt1297Credit()
        {
            AXQ credit = L.RQ.NLT1297.Rows[U] as AXQ;
            if (credit == null)
            {
                return;
            }
            credit.C = credit.B + credit.Q;
            credit.R = credit.C;
            if (credit.R > 50000.0)
            {
                credit.R = 50000.0;
            }
            credit.D = GK.ER;
            credit.O = credit.R;
            if (credit.O > credit.D)
            {
                credit.O = credit.D;
            }
            GK.YR = credit.O;
            credit.W = credit.C;
            credit.M = credit.O;
            credit.A = PU(credit.W, credit.M);
            credit.U = credit.S + credit.N + credit.L;
            credit.V = PU(credit.A, credit.U);
        }
        /// <summary>
        /// Works on the NLT1129 row: 15% of B, plus C and R. The total goes to ZK.EK, or nothing
        /// happens when the row is absent.
        /// </summary>
        protected override void HP()
        {
            MXQ credit = L.RQ.NLT1129.Rows[U] as MXQ;
            if (credit == null)
            {
                return;
            }
            credit.Q = LU(credit.B, 15.0 * 0.01);
            credit.D = credit.C + credit.R;
            credit.O = credit.Q + credit.D;
            ZK.EK = credit.O;
        }
        /// <summary>
        /// When NJ rejects CK.U and accepts CK.XK, only the FQ, BQ, YQ and OQ set is filled, at 11%
        /// and 5.4%. Otherwise that set is zeroed and a split of CK.U and CK.XK is taxed at 11%,
        /// 5.4%, 5% and 4.1%. Both paths put the result in GK.KC.
        /// </summary>
        private void CalculateDividendTax()
        {
            if (!NJ(CK.U))
            {
                if (NJ(CK.XK))
                {
                    double remaining = PU(CK.U, GK.UQ);
                    YK.FQ = remaining;
                    YK.BQ = LU(GK.UQ, 11.0 * 0.01);
                    YK.YQ = LU(remaining, 5.4 * 0.01);
                    double tax = YK.BQ + YK.YQ;
                    YK.OQ = tax;
                    GK.KC = tax;
                    return;
                }
            }
            YK.FQ = (double)0;
            YK.BQ = (double)0;
            YK.YQ = (double)0;
            YK.OQ = (double)0;
            double dividends = PU(CK.U, CK.XK);
            YK.QQ = dividends;
            YK.WQ = PU(dividends, GK.UQ);
            YK.CQ = LU(GK.UQ, 11.0 * 0.01);
            YK.RQ = LU(YK.WQ, 5.4 * 0.01);
            YK.DQ = YK.CQ + YK.RQ;
            YK.GQ = PU(CK.XK, GK.XC);
            YK.MQ = LU(GK.XC, 5.0 * 0.01);
            YK.EQ = LU(YK.GQ, 4.1 * 0.01);
            double totalTax = YK.DQ + YK.MQ + YK.EQ;
            YK.AQ = totalTax;
            GK.KC = totalTax;
        }
        /// <summary>
        /// AP runs for either of two field names and HP for a third, and each returns true. A null
        /// name or any other name falls through to the base class.
        /// </summary>
        public override bool NI(string fieldName)
        {
            if (fieldName != null)
            {
                if (fieldName == DER.Z(27184) || fieldName == DER.Z(27199))
                {
                    AP();
                    return true;
                }
                if (fieldName == DER.Z(27169))
                {
                    HP();
                    return true;
                }
            }
            return base.NI(fieldName);
        }
    }
}
