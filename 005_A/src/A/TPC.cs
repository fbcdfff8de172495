using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.OleDb;

using ZenleRex.TaxEngine2014.TaxDataRep;

namespace A
{
    public class TPC :
               MSB
    {
        public TPC(RMR owner, int index) : base(owner, index)
        {
            ZR.K = 0;
            ZR.Z = 0;
            ZR.B = 0;
            ZR.Q = 0;
            ZR.C = 0;
            ZR.R = 0;
            ZR.D = 0;
            ZR.O = 0;
            ZR.W = 0;
            ZR.M = 0;
            ZR.A = 0;

            YK.D = 0.15;


            CR = 2798;
            DR = 4898;

            YK.TK = 3449;
            YK.NK = 2346;
            YK.VK = 7341;
            YK.XZ = 10790;
            YK.SZ = 1637;
            YK.IZ = 100000000;

            BR.K = 30828;
            BR.Z = 4141;
            BR.B = 1173;

            QR.K = 60;
            QR.Z = 200;
            QR.B = 5000;
        }

        #region "Local Variables and Properties"

        private static double BasicAmount = 8481;
        private static double SpouseAmountBase = 9329;
        private static double SpouseAmountMax = 8481;
        private static double DependantAmountMax = 8481;
        private static double ChildMonthlyAmount = 100;
        private static double MedicalThresholdMax = 1637;
        private static double AgeAmount = 4141;
        private static double AgeThreshold = 30828;
        private static double SpouseBase = 9329;
        private static double SpouseMax = 8481;
        private static double ThresholdAmount = 18575;
        private static double DisabilityAmount = 7341;
        #endregion

        public override void VI()
        {
            GK.ZB = "";
            GK.LZ = "";
            GK.JZ = "";
            GK.UZ = "";
            GK.TB = 0;
            GK.DR = 0;
            GK.CD = 0;
            GK.QD = 0;
            GK.RD = 0;
            GK.DD = 0;
            GK.WD = 0;
            GK.GD = 0;
            GK.KR = "";
            WK.WK = 0;
            WK.EK = 0;
            WK.AK = 0;
            WK.BZ = 0;
            WK.QZ = 0;
            WK.DZ = 0;
            WK.SZ = 0;
            WK.IZ = 0;
            WK.NZ = 0;
            WK.LZ = 0;
            WK.HB = 0;
            WK.V = "";
            WK.XK = "";
            WK.KK = "";
            XT = 0;
            // The working fields are reset even when no PS2 row exists at index U. In that case
            // the method returns before YZK runs.
            CKQ row = L.RQ.PS2.Rows[U] as CKQ;
            if (row == null)
            {
                return;
            }
            row.B = row.Q = row.C = row.R = row.O = row.W = 0;
            row.D = row.M = row.A = 0;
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
                return AgeThreshold;
            }
        }
        protected override double DN
        {
            get
            {
                return SpouseBase;
            }
        }
        protected override double FN
        {
            get
            {
                return SpouseMax;
            }
        }
        protected override double YN
        {
            get
            {
                return ThresholdAmount;
            }
        }
        protected override double WN
        {
            get
            {
                return DisabilityAmount;
            }
        }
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

        protected override double II(double amount)
        {
            double baseValue = base.II(amount);
            double dblReturn = 0;
            switch (GK.B)
            {
                // Picks the marginal rate in percent for GK.B, using the same thresholds as the
                // bracket table, and adds it to the base result. Anything above GK.IK falls
                // through to 21.
                case var @case when @case <= GK.N:
                    {
                        dblReturn = 8.79;
                        break;
                    }

                case var case1 when case1 <= GK.BK && case1 > GK.N:
                    {
                        dblReturn = 14.95;
                        break;
                    }

                case var case2 when case2 <= GK.YK && case2 > GK.BK:
                    {
                        dblReturn = 16.67;
                        break;
                    }

                case var case3 when case3 <= GK.IK && case3 > GK.YK:
                    {
                        dblReturn = 17.50;
                        break;
                    }

                default:
                    {
                        dblReturn = 21;
                        break;
                    }
            }
            return dblReturn + baseValue;
        }

        #region "Provincial Calculations"

        public override string WI
        {
            get
            {
                return DER.Z(7004);
            }
        }
        protected override string OI
        {
            get
            {
                return DER.Z(1213546);
            }
        }
        protected override double IP
        {
            get
            {
                return GK.AD;
            }

        }
        protected override double TT
        {
            get
            {
                return 0.21;
            }
        }
        protected override double LT
        {
            set
            {
                GK.LQ = value;
            }
        }
        protected override double JT
        {
            get
            {
                return 0.0885;
            }
        }
        protected override double VT
        {
            get
            {
                return 0.0587;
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
        protected override double WT
        {
            get
            {
                return 50;
            }
        }
        protected override StringCollection CI
        {
            get
            {
                var ReturnValue = base.CI;
                return ReturnValue;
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
                        if (GK.BR > 0)
                        {
                            messages.Add(WPC.M(YPC.DF, DER.Z(81228)));
                        }
                    }
                }
                if (HDK && GK.NZ == 0)
                {
                    messages.Add(WPC.A(YPC.FF, DER.Z(81228), DER.Z(1213573)));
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
        public override void PI(bool value)
        {
            if (value)
            {
                GK.KR = DER.Z(3044);
            }
            else
            {
                GK.KR = DER.Z(6685);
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

        protected override double JP()
        {
            double taxable = KZK.SC(KZK.RQ.UserTaxableIncome, DER.Z(12168));
            if (taxable > GK.N)
            {
                // When taxable income passes the first threshold, the P428 value is scaled by
                // 11.376564277588168, which is 1 / 0.0879. Otherwise taxable income is returned as
                // it is.
                return LU(KZK.SC(KZK.RQ.P428, DER.Z(3676)), 11.376564277588168);
            }
            else
            {
                return taxable;
            }
        }
        protected override double UP()
        {
            return KZK.SC(KZK.RQ.P428, DER.Z(7136)) + KZK.SC(KZK.RQ.P428, DER.Z(4422)) + KZK.SC(KZK.RQ.P428, DER.Z(3645)) + KZK.SC(KZK.RQ.P428, DER.Z(3658)) + KZK.SC(KZK.RQ.P428, DER.Z(7173)) + KZK.SC(KZK.RQ.UserFederalTax, DER.Z(14385)) + KZK.SC(KZK.RQ.RC269, DER.Z(12977));
        }

        protected override double MN()
        {
            double dblReturn = 0;
            for (var i = 9; i <= 20; i++)
            {
                dblReturn += HJ(DER.Z(16349), DER.Z(7548) + Convert.ToString(i));
            }
            dblReturn += GK.EB;
            dblReturn += HJ(DER.Z(7675), DER.Z(12977));

            dblReturn += XK.YZ;

            return dblReturn;
        }
        public override void UI(bool value)
        {
            if (value)
            {
                GK.KR = DER.Z(3044);
            }
            else
            {
                GK.KR = DER.Z(6685);
            }
        }
        protected override double EN
        {
            get
            {
                if (BK.EK > GK.N)
                {
                    // Uses the same 1 / 0.0879 scaling as JP when BK.EK passes the first bracket
                    // threshold.
                    return LU(GK.NQ, 11.376564277588168);
                }
                return BK.EK;
            }
        }
        private double DependantChildrenCredit
        {
            get
            {
                double total = 0;
                foreach (DataRow row in L.RQ.Dependant.Rows)
                {
                    // The cast gives null for a row that is not a KVB, and the WZ call would then
                    // throw.
                    KVB dependant = row as KVB;
                    if (!dependant.WZ())
                    {
                        // Only dates of exactly eight characters are used, and the first four
                        // characters are read as the birth year. Any other length is skipped. Each
                        // dependant whose age in year RMR.Z is 18 or under adds 500.
                        if (dependant.C.Length == 8)
                        {
                            int iYear = Convert.ToInt32(dependant.C.Substring(0, 4));
                            if (RMR.Z - iYear <= 18)
                            {
                                total += 500;
                            }
                        }
                    }
                }
                return total;
            }
        }
        protected override void AP()
        {
            GN();

            LXQ row = L.RQ.P428.Rows[U] as LXQ;
            if (row == null)
            {
                return;
            }
            int i;
            int j;
            bool useRatio;
            double factor;
            float ratio;
            double amount;
            double limit;
            int months;
            string text;
            int monthLimit;

            // Clears the bracket worksheet fields for rows 2 to 6 and columns 2 to 8, except
            // column 5, before the brackets are worked out again. This keeps values from an
            // earlier run from staying in brackets that no longer apply.
            for (i = 2; i <= 6; i++)
            {
                for (j = 2; j <= 8; j++)
                {
                    if (j != 5)
                    {
                        row[DER.Z(7548) + i + DER.Z(12654) + j] = 0d;
                    }
                }
            }
            // Bracket table: each base tax is the tax on the full lower brackets. 29590 × 8.79% ≈
            // 2601; 2601 + (59180 − 29590) × 14.95% ≈ 7025; 7025 + (93000 − 59180) × 16.67% ≈
            // 12662; 12662 + (150000 − 93000) × 17.5% = 22637. If a threshold or rate changes, the
            // later base amounts must be worked out again.
            row.N = 29590;
            row.V = 2601;
            row.BK = 59180;
            row.RK = 7025;
            row.YK = 93000;
            row.MK = 12662;
            row.IK = 150000;
            row.NK = 22637;

            useRatio = L.TZ;
            factor = 1;
            if (useRatio)
            {
                factor = SZK;
            }
            ratio = IZK;

            row.GZ = BasicAmount * ratio;
            amount = 0;
            row.B = BK.EK;
            row.MZ = YK.W;
            amount = YK.N;
            limit = LU(DependantAmountMax, ratio);
            row.TZ = amount > limit ? limit : amount;
            row.TZ = LU(row.TZ, factor);

            // If the field is empty, it is filled with YK.ZK when UJ does not already accept it.
            // If the user entered a value above YK.ZK, it is cut back to YK.ZK unless L.CQ is set.
            // The same pattern follows for GB and IB.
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

            // Under 18: when YK.UK is positive, the amount is YK.UK plus YK.VK, capped at YK.XZ.
            // From 18 up, YK.VK applies only when XK.KB is positive. The result is then scaled by
            // SZK.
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

            row.FB = XK.RZ;
            row.YB = XK.DZ;
            row.OB = XK.FZ;
            row.WB = XK.VZ;
            // This amount is capped at BR.B.
            if (row.WB > BR.B)
            {
                row.WB = BR.B;
            }
            row.PB = XK.QB;
            row.ZC = KK.O;
            row.DC = KK.W;
            row.JB = HJ(L.RQ.PS11, DER.Z(4672));
            row.XQ = LU(HJ(L.RQ.PS2, DER.Z(7136)), L.TZ ? ratio : 1d);
            row.WQ = HJ(L.RQ.UserSchedule9, DER.Z(78865));
            row.MQ = HJ(L.RQ.UserSchedule9, DER.Z(78880));
            row.XC = CK.U;

            // Only the branch for the bracket holding row.B is filled, and each branch copies its
            // result into row.NQ. The fields of the other brackets keep the zeros set by the
            // clearing loop above.
            if (row.B <= row.N)
            {
                row.C = row.B;
                row.D = row.C - row.R;
                row.O = LU(row.D, 0.0879);
                row.M = row.O + row.W;
                row.NQ = row.M;
            }
            else if (row.B <= row.BK && row.B > row.N)
            {
                row.S = row.B;
                row.L = row.S - row.N;
                row.U = LU(row.L, 0.1495);
                row.XK = row.U + row.V;
                row.NQ = row.XK;
            }
            else if (row.B <= row.YK && row.B > row.BK)
            {
                row.ZK = row.B;
                row.QK = row.ZK - row.BK;
                row.CK = LU(row.QK, 0.1667);
                row.DK = row.CK + row.RK;
                row.NQ = row.DK;
            }
            else if (row.B <= row.IK && row.B > row.YK)
            {
                row.FK = row.B;
                row.WK = row.FK - row.YK;
                row.GK = LU(row.WK, 0.175);
                row.EK = row.GK + row.MK;
                row.NQ = row.EK;
            }
            else
            {
                row.HK = row.B;
                row.TK = row.HK - row.IK;
                row.PK = LU(row.TK, 0.21);
                row.JK = row.PK + row.NK;
                row.NQ = row.JK;
            }

            // Without proration, the spouse base amount is scaled by ratio here. With proration,
            // the final spouse amount is scaled later instead, so the ratio is applied only once
            // either way.
            if (!useRatio)
            {
                row.EZ = LU(SpouseAmountBase, ratio);
            }
            else
            {
                row.EZ = SpouseAmountBase;
            }

            if (JU)
            {
                row.AZ = XK.IK;
                amount = row.EZ - row.AZ;
                // A spouse income above the base amount gives zero, never a negative amount. The
                // result is then capped at SpouseAmountMax.
                amount = amount < 0 ? 0 : amount;
                row.HZ = amount;
                row.IZ = amount > SpouseAmountMax ? SpouseAmountMax : amount;
                if (useRatio)
                {
                    row.IZ = LU(row.IZ, ratio);
                }

                // When SQ is false, the spouse amount is dropped even though it was worked out
                // above.
                if (!SQ)
                {
                    row.IZ = 0;
                }
            }
            else
            {
                row.IZ = row.AZ = row.HZ = 0;
            }

            // The spouse amount and the dependant amount cannot both be claimed. The dependant
            // amount is kept only when it is larger and XK.PK is greater than XK.HK. In every
            // other case it is zeroed and the spouse amount stays.
            if (row.TZ > row.IZ && XK.PK > XK.HK)
            {
                row.IZ = 0;
            }
            else
            {
                row.TZ = 0;
            }

            // The medical threshold is 3% of net income, capped at 1637. Example: at net income
            // 40000, 3% is 1200, which is under the cap. From about 54567 of income upward, the
            // cap of 1637 applies.
            amount = V.YZ * 0.03;
            row.ZQ = amount < MedicalThresholdMax ? amount : MedicalThresholdMax;
            row.QQ = YK.HZ;
            row.KQ = XK.WB;
            row.BQ = PU(row.KQ, row.ZQ);
            row.CQ = row.BQ + row.QQ;

            months = MDK(true);
            if (!XV(WK, DER.Z(7033)))
            {
                row.NZ = 0;
                // Months are counted only when L.UZ is not set, or when it is set and net income
                // is below QK.BZ.
                if (!L.UZ || L.UZ && V.YZ < QK.BZ)
                {
                    row.NZ = months;
                }
            }
            // When L.TZ is set, the child months are capped by the number read from positions 4
            // and 5 of the UserInfo field. That text must have at least six characters and hold
            // digits at those positions, or the conversion throws.
            if (L.TZ)
            {
                text = L.UC(L.RQ.UserInfo, DER.Z(7695));
                monthLimit = Convert.ToInt32(text.Substring(4, 2));

                if (row.NZ > monthLimit)
                {
                    row.NZ = monthLimit;
                }
            }

            // Child amount is a flat 100 per qualifying month. Example: 7 months gives 700.
            row.EB = row.NZ * ChildMonthlyAmount;

            amount = row.GZ;
            amount += row.MZ;
            amount += row.IZ;
            amount += row.TZ;
            amount += row.PZ;
            amount += row.EB;
            amount += row.FB;
            amount += row.YB;
            amount += row.OB;
            amount += row.WB;
            amount += XK.YZ;
            amount += row.GB;
            amount += row.HB;
            amount += row.IB;
            amount += row.TB;
            amount += row.PB;
            amount += row.JB;
            amount += row.RB;
            amount += row.XQ;
            amount += row.CQ;
            amount += HJ(L.RQ.RC269, DER.Z(12977));
            row.DQ = amount;

            // Every non-refundable amount is credited at the lowest rate of 8.79%, except MQ,
            // which is credited at the top rate of 21%.
            row.OQ = LU(amount, 0.0879);
            row.GQ = LU(row.WQ, 0.0879);
            row.EQ = LU(row.MQ, 0.21);
            row.HQ = row.GQ + row.EQ;
            row.VQ = row.IQ = row.OQ + row.HQ;
            row.JQ = row.NQ + row.LQ;

            GK.KC = GDK(0.0885, 0.0587);

            // These three amounts are credited at 57.5% of their base.
            row.CC = LU(row.ZC, 0.575);
            row.FC = LU(row.DC, 0.575);
            row.OC = row.VQ + row.KC + row.CC + row.FC;
            row.WC = PU(row.JQ, row.OC);

            if (TJ(HJ(L.RQ.T691, DER.Z(5560))))
            {
                row.MC = HJ(L.RQ.T691, DER.Z(65953));
            }
            else
            {
                row.MC = 0;
            }
            row.GC = LU(row.MC, 0.575);
            row.HC = row.WC + row.GC;

            row.SC = 0;
            row.TC = row.HC + row.SC;

            // Net tax is worked out twice. The first pass runs with JC at zero, so YCK gets FD
            // before the T2209 amount is taken off. The second pass takes JC off and leaves the
            // final FD.
            row.JC = 0;
            CalculateNetTax(row);

            YCK(row.FD);

            row.JC = HJ(L.RQ.T2209, DER.Z(62981));
            CalculateNetTax(row);

            // Filers aged 17 or under go through ECK. Everyone else has the final net tax copied
            // into ZK.R.
            if (OJ() <= 17)
            {
                ECK();
            }
            else
            {
                ZK.R = row.FD;
            }

            // A positive WD is capped at 500 when UJ does not accept it, and it is always zeroed
            // when L.TZ is set.
            if (row.WD > 0)
            {
                if (!UJ(row.WD, 500))
                {
                    row.WD = 500;
                }
            }
            if (L.TZ)
            {
                row.WD = 0;
            }

            ZK.EK = row.WD;

            JZK();
        }
        private void CalculateNetTax(LXQ row)
        {
            row.UC = PU(row.TC, row.JC);
            double income = PU(V.YZ, SBK + WK.ER);
            WK.O = PU(QK.BZ, AK.LZ + AK.ZQ);
            WK.W = QK.CZ + QK.DZ;
            WK.M = WK.O + WK.W;
            WK.A = QK.QZ + QK.RZ;
            WK.S = PU(WK.M, WK.A);
            WK.B = income;
            WK.Q = V.L + V.QZ;
            WK.C = WK.B + WK.Q;
            WK.R = CK.N + CK.BK;
            WK.D = PU(WK.C, WK.R);
            WK.N = WK.S + WK.D;

            // Under 19: when neither XK.PK nor GK.TZ is accepted by TJ, the field is written back
            // through L.JQ.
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

            // The low-income block runs only when the row field is set and L.TZ is not set.
            // Otherwise every field of the block is zeroed, so no old amounts stay behind.
            if (XV(row, DER.Z(38483)) && !L.TZ)
            {
                row.XR = 300;
                if (JU && !XV(AK, DER.Z(17183)))
                {
                    row.BR = 300;
                }
                else
                {
                    row.BR = 0;
                }

                if (ET)
                {
                    row.CR = 300;
                    // When ET holds, CR replaces the spouse's 300 in BR, so the same 300 is never
                    // counted twice.
                    if (JU)
                    {
                        row.BR = 0;
                    }
                }
                else
                {
                    row.CR = 0;
                }

                int dependants = QT;
                // A negative count from QT leaves DR unchanged unless L.UZ is set, in which case
                // DR is set to zero.
                if (dependants >= 0)
                {
                    row.DR = dependants;
                }
                else if (L.UZ)
                {
                    row.DR = 0;
                }
                // Low-income reduction: 300 for the filer, 300 for a spouse or the ET case, and
                // 165 for each dependant. This total is then cut by 5% of net income over 15000.
                // Example: with 600 claimed and net income 20000, the cut is (20000 − 15000) ×
                // 0.05 = 250, leaving 350. PU keeps the result from going below zero when the cut
                // is larger.
                row.FR = row.DR * 165;
                row.OR = row.XR + row.BR + row.CR + row.FR;
                row.ER = WK.N;
                row.AR = 15000;
                row.HR = PU(row.ER, row.AR);
                row.NR = LU(row.HR, 0.05);
                row.UR = PU(row.OR, row.NR);
            }
            else
            {
                row.XR = row.BR = row.CR = row.FR = row.OR = row.ER = row.AR = row.HR = row.NR = row.UR = 0;
                row.DR = 0;
            }

            row.VR = PU(row.UC, row.UR);
            // This credit is 75% of AD, capped at 750, so AD amounts above 1000 add nothing more.
            row.XD = LU(row.AD, 0.75);
            if (row.XD > 750)
            {
                row.XD = 750;
            }
            row.KD = PU(row.VR, row.XD);
            // This credit is 20% of CD, capped at 2000, so CD amounts above 10000 add nothing
            // more.
            row.ZD = LU(row.CD, 0.2);
            if (row.ZD > 2000)
            {
                row.ZD = 2000;
            }
            row.BD = PU(row.KD, row.ZD);

            CalculateScheduleCredit();

            row.RD = PU(row.BD, row.QD);
            // A flat 1000 reduction applies only when the filer is 65 or older and BK.EK is below
            // 24000.
            if (OJ() >= 65 && BK.EK < 24000)
            {
                row.DD = 1000;
            }
            else
            {
                row.DD = 0;
            }
            row.FD = PU(row.RD, row.DD);
        }
        private void CalculateScheduleCredit()
        {
            HXQ schedule = L.RQ.NST1285.Rows[U] as HXQ;
            if (schedule == null)
            {
                return;
            }
            schedule.C = schedule.B + schedule.Q;
            schedule.R = schedule.C;
            // The combined amount is capped at 17500. The credit is then also limited to GK.BD,
            // the tax still left at that point, so it can never take that tax below zero.
            if (schedule.R > 17500)
            {
                schedule.R = 17500;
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
            schedule.A = PU(schedule.W, schedule.M);
            // When L.CQ is not set and ZU accepts the sum of S, N and L against the available
            // amount A, those three fields are reset to zero.
            if (!L.CQ)
            {
                if (ZU(schedule.S + schedule.N + schedule.L, schedule.A))
                {
                    schedule.S = schedule.N = schedule.L = 0;
                }
            }
            schedule.U = schedule.S + schedule.N + schedule.L;
            schedule.XK = PU(schedule.A, schedule.U);
        }
        protected override void HP()
        {
        }
        public override bool NI(string tableName, string fieldName, int rowIndex)
        {
            string text;
            text = tableName;
            if (text != null)
            {
                // A change in this table reruns the full provincial calculation.
                if (text == DER.Z(27214))
                {
                    AP();
                    return true;
                }
                if (text == DER.Z(5051) || text == DER.Z(27060))
                {
                    if (L.UZ)
                    {
                        if (fieldName.Equals(DER.Z(7033)))
                        {
                            // L.HQ is forced to true while the linked fields are written and is
                            // then put back to its earlier value. Because of this, the order of
                            // the save, the writes and the restore matters.
                            bool bln = L.HQ;
                            L.HQ = true;

                            if (XV(WK, DER.Z(7033)))
                            {
                                L.XB.JQ(DER.Z(5051), DER.Z(7033), DER.Z(3044));

                                // When the field is set, GK.NZ and the matching child-months field
                                // are both cleared, so no child amount is claimed with it.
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
                            L.HQ = bln;
                        }
                    }
                    return base.NI(DER.Z(16349));
                }
            }
            return base.NI(tableName);
        }
        #endregion
    }
}
