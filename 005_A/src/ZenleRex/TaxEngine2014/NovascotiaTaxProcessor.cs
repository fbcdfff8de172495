using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.OleDb;
namespace ZenleRex.TaxEngine2014
{
    public class NovascotiaTaxProcessor :
               ProvincialTaxProcessor
    {
        public NovascotiaTaxProcessor(TaxEngineManager owner, int index) : base(owner, index)
        {
            politicalContib.limitcontrib = 0;
            politicalContib.limitclaim = 0;
            politicalContib.col12 = 0;
            politicalContib.col14 = 0;
            politicalContib.col16 = 0;
            politicalContib.col22 = 0;
            politicalContib.col24 = 0;
            politicalContib.col26 = 0;
            politicalContib.col32 = 0;
            politicalContib.col34 = 0;
            politicalContib.col36 = 0;

            PWS.Line5808_5 = 0.15;


            line5820Limit = 2798;
            line5840Limit = 4898;

            PWS.Line5844_1 = 3449;
            PWS.Line5844_3 = 2346;
            PWS.Line5844_M1 = 7341;
            PWS.Line5844_M2 = 10790;
            PWS.Line5872_2M = 1637;
            PWS.Line5872_3M = 100000000;

            s2Value.netIncomeLimit = 30828;
            s2Value.line1Limit = 4141;
            s2Value.line2Limit = 1173;

            s11Value.line3Base = 60;
            s11Value.line4Base = 200;
            s11Value.line17Max = 5000;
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

        public override void ClearInputFields()
        {
            P428.L5833Over = "";
            P428.L5820Over = "";
            P428.L5840Over = "";
            P428.L5848Over = "";
            P428.TB = 0;
            P428.DR = 0;
            P428.Line69_1 = 0;
            P428.Line69 = 0;
            P428.Line70 = 0;
            P428.Line71 = 0;
            P428.Line75 = 0;
            P428.Line76 = 0;
            P428.LowTax = "";
            P479.Line4_1 = 0;
            P479.Line7 = 0;
            P479.Line8 = 0;
            P479.Line14 = 0;
            P479.Line15 = 0;
            P479.Line16 = 0;
            P479.Line22 = 0;
            P479.Line23 = 0;
            P479.Line25 = 0;
            P479.Line26 = 0;
            P479.Line40MB0 = 0;
            P479.Addr1 = "";
            P479.Addr2 = "";
            P479.Addr3 = "";
            Line5860 = 0;
            // The working fields are reset even when no PS2 row exists at index rowId. In that case
            // the method returns before ClearT1163 runs.
            TaxDataRep.PS2Row row = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;
            if (row == null)
            {
                return;
            }
            row.Line1 = row.Line2 = row.Line3 = row.Line4 = row.Line6 = row.Line7 = 0;
            row.Line5 = row.Line8 = row.Line9 = 0;
            ClearT1163();
        }
        protected override double PWSLine5808_1
        {
            get
            {
                return AgeAmount;
            }
        }
        protected override double PWSLine5808_3
        {
            get
            {
                return AgeThreshold;
            }
        }
        protected override double PWSLine5816_1
        {
            get
            {
                return SpouseBase;
            }
        }
        protected override double PWSLine5820_1
        {
            get
            {
                return SpouseMax;
            }
        }
        protected override double PWSLine5840_1
        {
            get
            {
                return ThresholdAmount;
            }
        }
        protected override double PWSLine5848_1
        {
            get
            {
                return DisabilityAmount;
            }
        }
        public override double Line5860
        {
            get
            {
                return P428.Line23;
            }
            set
            {
                P428.Line23 = value;
            }
        }

        protected override double MarginalRate(double amount)
        {
            double baseValue = base.MarginalRate(amount);
            double dblReturn = 0;
            switch (P428.Line1)
            {
                // Picks the marginal rate in percent for P428.Line1, using the same thresholds as the
                // bracket table, and adds it to the base result. Anything above P428.Line6_3 falls
                // through to 21.
                case var @case when @case <= P428.Line3_3:
                    {
                        dblReturn = 8.79;
                        break;
                    }

                case var case1 when case1 <= P428.Line4_3 && case1 > P428.Line3_3:
                    {
                        dblReturn = 14.95;
                        break;
                    }

                case var case2 when case2 <= P428.Line5_3 && case2 > P428.Line4_3:
                    {
                        dblReturn = 16.67;
                        break;
                    }

                case var case3 when case3 <= P428.Line6_3 && case3 > P428.Line5_3:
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

        public override string ProvSymbol
        {
            get
            {
                return global::A.FI.M(7004);
            }
        }
        protected override string ProvNetfile
        {
            get
            {
                return global::A.FI.M(1213546);
            }
        }
        protected override double PoliticalContribution
        {
            get
            {
                return P428.Polit;
            }

        }
        protected override double T1206LineCol2
        {
            get
            {
                return 0.21;
            }
        }
        protected override double T1206LineCol3
        {
            set
            {
                P428.Line38 = value;
            }
        }
        protected override double T1206LineCol4
        {
            get
            {
                return 0.0885;
            }
        }
        protected override double T1206LineCol5
        {
            get
            {
                return 0.0587;
            }
        }
        protected override double T1206LineCol6
        {
            get
            {
                return P428.Line50;
            }
        }
        protected override double T1206LineCol7
        {
            get
            {
                return P428.Line72;
            }
        }
        protected override double RC359_PROV_PER
        {
            get
            {
                return 50;
            }
        }
        protected override StringCollection NetfileErrors
        {
            get
            {
                var ReturnValue = base.NetfileErrors;
                return ReturnValue;
            }
        }
        protected override StringCollection NetfileWarnings
        {
            get
            {
                StringCollection messages = new StringCollection();
                if (IsMaried)
                {
                    if (!IsChecked(Netfile, "LowTax"))
                    {
                        if (P428.Line53 > 0)
                        {
                            messages.Add(TaxEngineNLS.ErrorMessage1(MSGID.WARNING_23, global::A.FI.M(81228)));
                        }
                    }
                }
                if (HasChildUnder7 && P428.Line14_1 == 0)
                {
                    messages.Add(TaxEngineNLS.ErrorMessage2(MSGID.YoungChildrenAmount, global::A.FI.M(81228), global::A.FI.M(1213573)));
                }
                return messages;
            }
        }
        protected override bool PromptForSPUCCB
        {
            get
            {
                return IsChecked(P428, "LowTax");
            }
        }
        public override void ClaimCredits(bool value)
        {
            if (value)
            {
                P428.LowTax = global::A.FI.M(3044);
            }
            else
            {
                P428.LowTax = global::A.FI.M(6694);
            }
        }
        protected override double SpS2Line1()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(5166));
        }

        protected override double SpS2Line3()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line101");
        }

        protected override double SpS2Line6()
        {
            double taxable = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome, global::A.FI.M(12168));
            if (taxable > P428.Line3_3)
            {
                // When taxable income passes the first threshold, the P428 value is scaled by
                // 11.376564277588168, which is 1 / 0.0879. Otherwise taxable income is returned as
                // it is.
                return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line37"), 11.376564277588168);
            }
            else
            {
                return taxable;
            }
        }
        protected override double SpS2Line7()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line1") + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(4422)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(3645)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(3658)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(7182)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14385)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, "Line24");
        }

        protected override double S11Line8()
        {
            double dblReturn = 0;
            for (var i = 9; i <= 20; i++)
            {
                dblReturn += GetValue(global::A.FI.M(15155), "Line" + Convert.ToString(i));
            }
            dblReturn += P428.EB;
            dblReturn += GetValue("RC269", global::A.FI.M(12977));

            dblReturn += userFederalTax.Line317;

            return dblReturn;
        }
        public override void ClaimProvSpousalCredits(bool value)
        {
            if (value)
            {
                P428.LowTax = global::A.FI.M(3044);
            }
            else
            {
                P428.LowTax = global::A.FI.M(6694);
            }
        }
        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                if (userTaxableIncome.Line260 > P428.Line3_3)
                {
                    // Uses the same 1 / 0.0879 scaling as SpS2Line6 when userTaxableIncome.Line260 passes the first bracket
                    // threshold.
                    return DolMultiply(P428.Line37, 11.376564277588168);
                }
                return userTaxableIncome.Line260;
            }
        }
        private double DependantChildrenCredit
        {
            get
            {
                double total = 0;
                foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
                {
                    // The cast gives null for a row that is not a TaxDataRep.DependantRow, and the WZ call would then
                    // throw.
                    TaxDataRep.DependantRow dependant = row as TaxDataRep.DependantRow;
                    if (!dependant.IsdobNull())
                    {
                        // Only dates of exactly eight characters are used, and the first four
                        // characters are read as the birth year. Any other length is skipped. Each
                        // dependant whose age in year TaxEngineManager.TAX_YEAR is 18 or under adds 500.
                        if (dependant.dob.Length == 8)
                        {
                            int iYear = Convert.ToInt32(dependant.dob.Substring(0, 4));
                            if (TaxEngineManager.TAX_YEAR - iYear <= 18)
                            {
                                total += 500;
                            }
                        }
                    }
                }
                return total;
            }
        }
        protected override void ProcessP428()
        {
            ProcessWorkSheet();

            TaxDataRep.P428Row row = engMgr.DataCache.P428.Rows[rowId] as TaxDataRep.P428Row;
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
                        row[global::A.FI.M(7548) + i + "_" + j] = 0d;
                    }
                }
            }
            // Bracket table: each base tax is the tax on the full lower brackets. 29590 × 8.79% ≈
            // 2601; 2601 + (59180 − 29590) × 14.95% ≈ 7025; 7025 + (93000 − 59180) × 16.67% ≈
            // 12662; 12662 + (150000 − 93000) × 17.5% = 22637. If a threshold or rate changes, the
            // later base amounts must be worked out again.
            row.Line3_3 = 29590;
            row.Line3_7 = 2601;
            row.Line4_3 = 59180;
            row.Line4_7 = 7025;
            row.Line5_3 = 93000;
            row.Line5_7 = 12662;
            row.Line6_3 = 150000;
            row.Line6_7 = 22637;

            useRatio = engMgr.IsBankrupt;
            factor = 1;
            if (useRatio)
            {
                factor = ProrateBankRuptFactor;
            }
            ratio = ProrateFactor;

            row.Line9 = BasicAmount * ratio;
            amount = 0;
            row.Line1 = userTaxableIncome.Line260;
            row.Line10 = PWS.Line5808_7;
            amount = PWS.Line5816_3;
            limit = DolMultiply(DependantAmountMax, ratio);
            row.Line12 = amount > limit ? limit : amount;
            row.Line12 = DolMultiply(row.Line12, factor);

            // If the field is empty, it is filled with PWS.Line5820_5 when DblEqual does not already accept it.
            // If the user entered a value above PWS.Line5820_5, it is cut back to PWS.Line5820_5 unless engMgr.AllowOverride is set.
            // The same pattern follows for GB and IB.
            if (!IsChecked(row, "Line13PH"))
            {
                if (!DblEqual(row.Line13, PWS.Line5820_5))
                {
                    row.Line13 = PWS.Line5820_5;
                }
            }
            else if (row.Line13 > PWS.Line5820_5 && !engMgr.AllowOverride)
            {
                row.Line13 = PWS.Line5820_5;
            }

            if (!IsChecked(row, "Line18PH"))
            {
                if (!DblEqual(row.Line18, PWS.Line5840_5))
                {
                    row.Line18 = PWS.Line5840_5;
                }
            }
            else if (row.Line18 > PWS.Line5840_5 && !engMgr.AllowOverride)
            {
                row.Line18 = PWS.Line5840_5;
            }

            // Under 18: when PWS.Line5844_5 is positive, the amount is PWS.Line5844_5 plus PWS.Line5844_M1, capped at PWS.Line5844_M2.
            // From 18 up, PWS.Line5844_M1 applies only when userFederalTax.Line316 is positive. The result is then scaled by
            // ProrateBankRuptFactor.
            if (UserAge() < 18)
            {
                amount = PWS.Line5844_5;
                if (amount > 0)
                {
                    amount += PWS.Line5844_M1;
                    row.Line19 = amount > PWS.Line5844_M2 ? PWS.Line5844_M2 : amount;
                }
                else
                {
                    row.Line19 = 0;
                }
            }
            else if (userFederalTax.Line316 > 0)
            {
                row.Line19 = PWS.Line5844_M1;
            }
            else
            {
                row.Line19 = 0;
            }

            row.Line19 = DolMultiply(row.Line19, ProrateBankRuptFactor);

            if (!IsChecked(row, "Line20PH"))
            {
                if (!DblEqual(row.Line20, PWS.Line5848_9))
                {
                    row.Line20 = PWS.Line5848_9;
                }
            }
            else if (row.Line20 > PWS.Line5848_9)
            {
                if (!engMgr.AllowOverride)
                {
                    row.Line20 = PWS.Line5848_9;
                }
            }

            row.Line14 = userFederalTax.Line308;
            row.Line15 = userFederalTax.Line310;
            row.Line16 = userFederalTax.Line312;
            row.Line17 = userFederalTax.Line314;
            // This amount is capped at s2Value.line2Limit.
            if (row.Line17 > s2Value.line2Limit)
            {
                row.Line17 = s2Value.line2Limit;
            }
            row.Line21 = userFederalTax.Line319;
            row.Line42_1 = userNetFederalTax.Line426;
            row.Line43_1 = userNetFederalTax.Line427;
            row.Line22 = GetValue(engMgr.DataCache.PS11, global::A.FI.M(4672));
            row.Line24 = DolMultiply(GetValue(engMgr.DataCache.PS2, "Line1"), engMgr.IsBankrupt ? ratio : 1d);
            row.Line33_1 = GetValue(engMgr.DataCache.UserSchedule9, global::A.FI.M(78865));
            row.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, global::A.FI.M(78880));
            row.Line41_1 = userIncome.Line120;

            // Only the branch for the bracket holding row.Line1 is filled, and each branch copies its
            // result into row.Line37. The fields of the other brackets keep the zeros set by the
            // clearing loop above.
            if (row.Line1 <= row.Line3_3)
            {
                row.Line2_2 = row.Line1;
                row.Line2_4 = row.Line2_2 - row.Line2_3;
                row.Line2_6 = DolMultiply(row.Line2_4, 0.0879);
                row.Line2_8 = row.Line2_6 + row.Line2_7;
                row.Line37 = row.Line2_8;
            }
            else if (row.Line1 <= row.Line4_3 && row.Line1 > row.Line3_3)
            {
                row.Line3_2 = row.Line1;
                row.Line3_4 = row.Line3_2 - row.Line3_3;
                row.Line3_6 = DolMultiply(row.Line3_4, 0.1495);
                row.Line3_8 = row.Line3_6 + row.Line3_7;
                row.Line37 = row.Line3_8;
            }
            else if (row.Line1 <= row.Line5_3 && row.Line1 > row.Line4_3)
            {
                row.Line4_2 = row.Line1;
                row.Line4_4 = row.Line4_2 - row.Line4_3;
                row.Line4_6 = DolMultiply(row.Line4_4, 0.1667);
                row.Line4_8 = row.Line4_6 + row.Line4_7;
                row.Line37 = row.Line4_8;
            }
            else if (row.Line1 <= row.Line6_3 && row.Line1 > row.Line5_3)
            {
                row.Line5_2 = row.Line1;
                row.Line5_4 = row.Line5_2 - row.Line5_3;
                row.Line5_6 = DolMultiply(row.Line5_4, 0.175);
                row.Line5_8 = row.Line5_6 + row.Line5_7;
                row.Line37 = row.Line5_8;
            }
            else
            {
                row.Line6_2 = row.Line1;
                row.Line6_4 = row.Line6_2 - row.Line6_3;
                row.Line6_6 = DolMultiply(row.Line6_4, 0.21);
                row.Line6_8 = row.Line6_6 + row.Line6_7;
                row.Line37 = row.Line6_8;
            }

            // Without proration, the spouse base amount is scaled by ratio here. With proration,
            // the final spouse amount is scaled later instead, so the ratio is applied only once
            // either way.
            if (!useRatio)
            {
                row.Line10_1 = DolMultiply(SpouseAmountBase, ratio);
            }
            else
            {
                row.Line10_1 = SpouseAmountBase;
            }

            if (IsMaried)
            {
                row.Line10_2 = userFederalTax.Line303_4;
                amount = row.Line10_1 - row.Line10_2;
                // A spouse income above the base amount gives zero, never a negative amount. The
                // result is then capped at SpouseAmountMax.
                amount = amount < 0 ? 0 : amount;
                row.Line10_3 = amount;
                row.Line11 = amount > SpouseAmountMax ? SpouseAmountMax : amount;
                if (useRatio)
                {
                    row.Line11 = DolMultiply(row.Line11, ratio);
                }

                // When ClaimSpouseAmount is false, the spouse amount is dropped even though it was worked out
                // above.
                if (!ClaimSpouseAmount)
                {
                    row.Line11 = 0;
                }
            }
            else
            {
                row.Line11 = row.Line10_2 = row.Line10_3 = 0;
            }

            // The spouse amount and the dependant amount cannot both be claimed. The dependant
            // amount is kept only when it is larger and userFederalTax.Line305 is greater than userFederalTax.Line303. In every
            // other case it is zeroed and the spouse amount stays.
            if (row.Line12 > row.Line11 && userFederalTax.Line305 > userFederalTax.Line303)
            {
                row.Line11 = 0;
            }
            else
            {
                row.Line12 = 0;
            }

            // The medical threshold is 3% of net income, capped at 1637. Example: at net income
            // 40000, 3% is 1200, which is under the cap. From about 54567 of income upward, the
            // cap of 1637 applies.
            amount = userNetIncome.Line236 * 0.03;
            row.Line26 = amount < MedicalThresholdMax ? amount : MedicalThresholdMax;
            row.Line28 = PWS.Line5872_3;
            row.Line25 = userFederalTax.Line330;
            row.Line27 = Sub(row.Line25, row.Line26);
            row.Line29 = row.Line27 + row.Line28;

            months = FillYoungChildSlots(true);
            if (!IsChecked(P479, global::A.FI.M(7042)))
            {
                row.Line14_1 = 0;
                // Months are counted only when engMgr.IsLinkedReturns is not set, or when it is set and net income
                // is below userInfo.SpouceNetIncome.
                if (!engMgr.IsLinkedReturns || engMgr.IsLinkedReturns && userNetIncome.Line236 < userInfo.SpouceNetIncome)
                {
                    row.Line14_1 = months;
                }
            }
            // When engMgr.IsBankrupt is set, the child months are capped by the number read from positions 4
            // and 5 of the UserInfo field. That text must have at least six characters and hold
            // digits at those positions, or the conversion throws.
            if (engMgr.IsBankrupt)
            {
                text = engMgr.GetString(engMgr.DataCache.UserInfo, global::A.FI.M(7695));
                monthLimit = Convert.ToInt32(text.Substring(4, 2));

                if (row.Line14_1 > monthLimit)
                {
                    row.Line14_1 = monthLimit;
                }
            }

            // Child amount is a flat 100 per qualifying month. Example: 7 months gives 700.
            row.EB = row.Line14_1 * ChildMonthlyAmount;

            amount = row.Line9;
            amount += row.Line10;
            amount += row.Line11;
            amount += row.Line12;
            amount += row.Line13;
            amount += row.EB;
            amount += row.Line14;
            amount += row.Line15;
            amount += row.Line16;
            amount += row.Line17;
            amount += userFederalTax.Line317;
            amount += row.Line18;
            amount += row.Line19;
            amount += row.Line20;
            amount += row.TB;
            amount += row.Line21;
            amount += row.Line22;
            amount += row.L5860_1;
            amount += row.Line24;
            amount += row.Line29;
            amount += GetValue(engMgr.DataCache.RC269, "Line24");
            row.Line30 = amount;

            // Every non-refundable amount is credited at the lowest rate of 8.79%, except MQ,
            // which is credited at the top rate of 21%.
            row.Line32 = DolMultiply(amount, 0.0879);
            row.Line33 = DolMultiply(row.Line33_1, 0.0879);
            row.Line34 = DolMultiply(row.Line34_1, 0.21);
            row.Line35 = row.Line33 + row.Line34;
            row.Line40 = row.Line42 = row.Line32 + row.Line35;
            row.Line39 = row.Line37 + row.Line38;

            P428.Line41 = DoDividentTaxCredit(0.0885, 0.0587);

            // These three amounts are credited at 57.5% of their base.
            row.Line42 = DolMultiply(row.Line42_1, 0.575);
            row.Line43 = DolMultiply(row.Line43_1, 0.575);
            row.Line44 = row.Line40 + row.Line41 + row.Line42 + row.Line43;
            row.Line45 = Sub(row.Line39, row.Line44);

            if (Nzero(GetValue(engMgr.DataCache.T691, global::A.FI.M(5560))))
            {
                row.Line46_1 = GetValue(engMgr.DataCache.T691, "Line_78500");
            }
            else
            {
                row.Line46_1 = 0;
            }
            row.Line46 = DolMultiply(row.Line46_1, 0.575);
            row.Line47 = row.Line45 + row.Line46;

            row.Line48 = 0;
            row.Line49 = row.Line47 + row.Line48;

            // Net tax is worked out twice. The first pass runs with ProcessingTableName at zero, so ProvincialForeignTax gets FD
            // before the T2209 amount is taken off. The second pass takes ProcessingTableName off and leaves the
            // final FD.
            row.Line50 = 0;
            CalculateNetTax(row);

            ProvincialForeignTax(row.Line72);

            row.Line50 = GetValue(engMgr.DataCache.T2209, "Line19");
            CalculateNetTax(row);

            // Filers aged 17 or under go through ProcessT1206. Everyone else has the final net tax copied
            // into userTaxResult.Line428.
            if (UserAge() <= 17)
            {
                ProcessT1206();
            }
            else
            {
                userTaxResult.Line428 = row.Line72;
            }

            // A positive WD is capped at 500 when DblEqual does not accept it, and it is always zeroed
            // when engMgr.IsBankrupt is set.
            if (row.Line75 > 0)
            {
                if (!DblEqual(row.Line75, 500))
                {
                    row.Line75 = 500;
                }
            }
            if (engMgr.IsBankrupt)
            {
                row.Line75 = 0;
            }

            userTaxResult.Line479 = row.Line75;

            ProcessTaxResult();
        }
        private void CalculateNetTax(TaxDataRep.P428Row row)
        {
            row.Line51 = Sub(row.Line49, row.Line50);
            double income = Sub(userNetIncome.Line236, S3Line124Offset + P479.RC310);
            P479.L2_1 = Sub(userInfo.SpouceNetIncome, Netfile.L5230 + Netfile.L5229);
            P479.L2_2 = userInfo.SpouceUCCR + userInfo.SpouceRDSPR;
            P479.L2_3 = P479.L2_1 + P479.L2_2;
            P479.L2_4 = userInfo.SpouceUCCB + userInfo.SpouceRDSPI;
            P479.L2_5 = Sub(P479.L2_3, P479.L2_4);
            P479.L1_1 = income;
            P479.L1_2 = userNetIncome.Line213 + userNetIncome.Line232_9;
            P479.L1_3 = P479.L1_1 + P479.L1_2;
            P479.L1_4 = userIncome.Line117 + userIncome.Line125;
            P479.L1_5 = Sub(P479.L1_3, P479.L1_4);
            P479.inc = P479.L2_5 + P479.L1_5;

            // Under 19: when neither userFederalTax.Line305 nor P428.Line12 is accepted by Nzero, the field is written back
            // through engMgr.SetData.
            if (UserAge() < 19)
            {
                if (!Nzero(userFederalTax.Line305))
                {
                    if (!Nzero(P428.Line12))
                    {
                        engMgr.SetData(global::A.FI.M(15155), "LowTax", global::A.FI.M(12938));
                    }
                }
            }

            // The low-income block runs only when the row field is set and engMgr.IsBankrupt is not set.
            // Otherwise every field of the block is zeroed, so no old amounts stay behind.
            if (IsChecked(row, "LowTax") && !engMgr.IsBankrupt)
            {
                row.Line52 = 300;
                if (IsMaried && !IsChecked(Netfile, "LowTax"))
                {
                    row.Line53 = 300;
                }
                else
                {
                    row.Line53 = 0;
                }

                if (CanClainEligibleDependant)
                {
                    row.Line54 = 300;
                    // When CanClainEligibleDependant holds, line5820Limit replaces the spouse's 300 in BR, so the same 300 is never
                    // counted twice.
                    if (IsMaried)
                    {
                        row.Line53 = 0;
                    }
                }
                else
                {
                    row.Line54 = 0;
                }

                int dependants = YoungDependantCount;
                // A negative count from YoungDependantCount leaves line5840Limit unchanged unless engMgr.IsLinkedReturns is set, in which case
                // line5840Limit is set to zero.
                if (dependants >= 0)
                {
                    row.DR = dependants;
                }
                else if (engMgr.IsLinkedReturns)
                {
                    row.DR = 0;
                }
                // Low-income reduction: 300 for the filer, 300 for a spouse or the CanClainEligibleDependant case, and
                // 165 for each dependant. This total is then cut by 5% of net income over 15000.
                // Example: with 600 claimed and net income 20000, the cut is (20000 − 15000) ×
                // 0.05 = 250, leaving 350. Sub keeps the result from going below zero when the cut
                // is larger.
                row.Line55 = row.DR * 165;
                row.Line56 = row.Line52 + row.Line53 + row.Line54 + row.Line55;
                row.Line59 = P479.inc;
                row.Line60 = 15000;
                row.Line61 = Sub(row.Line59, row.Line60);
                row.Line62 = DolMultiply(row.Line61, 0.05);
                row.Line63 = Sub(row.Line56, row.Line62);
            }
            else
            {
                row.Line52 = row.Line53 = row.Line54 = row.Line55 = row.Line56 = row.Line59 = row.Line60 = row.Line61 = row.Line62 = row.Line63 = 0;
                row.DR = 0;
            }

            row.Line64 = Sub(row.Line51, row.Line63);
            // This credit is 75% of AD, capped at 750, so AD amounts above 1000 add nothing more.
            row.Line65 = DolMultiply(row.Polit, 0.75);
            if (row.Line65 > 750)
            {
                row.Line65 = 750;
            }
            row.Line66 = Sub(row.Line64, row.Line65);
            // This credit is 20% of CD, capped at 2000, so CD amounts above 10000 add nothing
            // more.
            row.Line67 = DolMultiply(row.Line69_1, 0.2);
            if (row.Line67 > 2000)
            {
                row.Line67 = 2000;
            }
            row.Line68 = Sub(row.Line66, row.Line67);

            CalculateScheduleCredit();

            row.Line70 = Sub(row.Line68, row.Line69);
            // A flat 1000 reduction applies only when the filer is 65 or older and userTaxableIncome.Line260 is below
            // 24000.
            if (UserAge() >= 65 && userTaxableIncome.Line260 < 24000)
            {
                row.Line71 = 1000;
            }
            else
            {
                row.Line71 = 0;
            }
            row.Line72 = Sub(row.Line70, row.Line71);
        }
        private void CalculateScheduleCredit()
        {
            TaxDataRep.NST1285Row schedule = engMgr.DataCache.NST1285.Rows[rowId] as TaxDataRep.NST1285Row;
            if (schedule == null)
            {
                return;
            }
            schedule.C = schedule.B + schedule.Q;
            schedule.R = schedule.C;
            // The combined amount is capped at 17500. The credit is then also limited to P428.Line68,
            // the tax still left at that point, so it can never take that tax below zero.
            if (schedule.R > 17500)
            {
                schedule.R = 17500;
            }
            schedule.D = P428.Line68;
            schedule.O = schedule.R;
            if (schedule.O > schedule.D)
            {
                schedule.O = schedule.D;
            }
            P428.Line69 = schedule.O;
            schedule.W = schedule.C;
            schedule.M = schedule.O;
            schedule.A = Sub(schedule.W, schedule.M);
            // When engMgr.AllowOverride is not set and DblGreater accepts the sum of S, N and engMgr against the available
            // amount A, those three fields are reset to zero.
            if (!engMgr.AllowOverride)
            {
                if (DblGreater(schedule.S + schedule.N + schedule.L, schedule.A))
                {
                    schedule.S = schedule.N = schedule.L = 0;
                }
            }
            schedule.U = schedule.S + schedule.N + schedule.L;
            schedule.XK = Sub(schedule.A, schedule.U);
        }
        protected override void ProcessP479()
        {
        }
        public override bool HandleProvincialTax(string tableName, string fieldName, int rowIndex)
        {
            string text;
            text = tableName;
            if (text != null)
            {
                // A change in this table reruns the full provincial calculation.
                if (text == global::A.FI.M(26199))
                {
                    ProcessP428();
                    return true;
                }
                if (text == global::A.FI.M(5051) || text == global::A.FI.M(5051))
                {
                    if (engMgr.IsLinkedReturns)
                    {
                        if (fieldName.Equals(global::A.FI.M(7042)))
                        {
                            // engMgr.EnableInMemDbNotification is forced to true while the linked fields are written and is
                            // then put back to its earlier value. Because of this, the order of
                            // the save, the writes and the restore matters.
                            bool bln = engMgr.EnableInMemDbNotification;
                            engMgr.EnableInMemDbNotification = true;

                            if (IsChecked(P479, global::A.FI.M(7042)))
                            {
                                engMgr.SpouseEngineMgr.SetData(global::A.FI.M(5051), global::A.FI.M(7042), global::A.FI.M(3044));

                                // When the field is set, P428.Line14_1 and the matching child-months field
                                // are both cleared, so no child amount is claimed with it.
                                if (P428.Line14_1 != 0)
                                {
                                    P428.Line14_1 = 0;
                                }
                                engMgr.SpouseEngineMgr.SetData(global::A.FI.M(15155), global::A.FI.M(36736), 0);
                            }
                            else
                            {
                                engMgr.SpouseEngineMgr.SetData(global::A.FI.M(5051), global::A.FI.M(7042), global::A.FI.M(6694));
                            }
                            engMgr.EnableInMemDbNotification = bln;
                        }
                    }
                    return base.HandleProvincialTax(global::A.FI.M(15155));
                }
            }
            return base.HandleProvincialTax(tableName);
        }
        #endregion
    }
}
