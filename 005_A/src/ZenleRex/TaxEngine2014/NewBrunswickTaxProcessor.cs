/*
 * Computes the provincial tax form rows for one return row, filling P428 line by line from federal
 * results, worksheet values and the bracket table that ProcessP428 sets. HandleProvincialTax
 * routes "RC428" to ProcessP428, which runs the worksheet first, fills the tax-on-income and
 * credit lines, and then calls UWM twice: once with Line49 at zero so ProvincialForeignTax can
 * read a Line70, and again with the T2209 credit in Line49. UWM builds the P479 family income, the
 * low-income reduction and the NBT1258 step in ZWM, ending at Line70. Linked returns read the
 * spouse's P428 through spouseEngMgr, and the constructor loads the fixed limits that the
 * inherited worksheet code reads.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using System.Xml.Schema;
using System.Xml.Serialization;

using static ZenleRex.TaxEngine2014.TaxDataRep;

namespace ZenleRex.TaxEngine2014
{
    public class NewBrunswickTaxProcessor : ProvincialTaxProcessor
    {
        public NewBrunswickTaxProcessor(TaxEngineManager currentEngineMgr, Int32 rowNumber) :
            base(currentEngineMgr, rowNumber) 
        {
            // Fixed political contribution table for the inherited credit code; col22 works out to
            // (8-6)*100 = 200 and col26 to (8-6)*50 + 50 = 150.
            politicalContib.limitcontrib = 1075.0;
            politicalContib.limitclaim = 500.0;
            politicalContib.col12 = 0.0;
            politicalContib.col14 = 0.75;
            politicalContib.col16 = 0.0;
            politicalContib.col22 = (8 - 6) * 100;
            politicalContib.col24 = 0.50;
            politicalContib.col26 = (8 - 6) * 50 + 1 * 50;
            politicalContib.col32 = 550.0;
            politicalContib.col34 = 0.3333;
            politicalContib.col36 = 325.0;

            PWS.Line5808_5 = 0.15;

            line5820Limit = 4473.0;
            line5840Limit = 4473.0;
            PWS.Line5844_1 = 4473.0;
            PWS.Line5844_3 = 2620.0;
            PWS.Line5844_M1 = 7668.0;
            PWS.Line5844_M2 = 12141.0;
            PWS.Line5872_2M = 2143.0;
            PWS.Line5872_3M = 100000000.0;

            // netIncomeLimit and line1Limit hold the same values as FN and YN below, which
            // PWSLine5808_3 and PWSLine5808_1 return.
            s2Value.netIncomeLimit = 34431.0;
            s2Value.line1Limit = 4625.0;
            s2Value.line2Limit = 1000.0;

            s11Value.line3Base = 120.0;
            s11Value.line4Base = 400.0;
            s11Value.line17Max = 5000.0;
            userTaxResult.Line479 = 0.0;
        }

        /// <summary>
        /// Fixed amounts used in ProcessP428 and UWM: PO feeds Line9, QO feeds Line10_1, HO caps
        /// Line11, and JO caps Line12, each prorated by ProrateFactor where the code multiplies
        /// them.
        /// </summary>
        private static double PO = 9472.0;
        private static double QO = 8848.0;
        private static double HO = 8043.0;
        private static double JO = 8043.0;

        /// <summary>
        /// VN caps Line26; DO, SO and VO are the parts of Line56 and NO is its cap; OO is the
        /// income subtracted at Line58; YO caps Line67.
        /// </summary>
        private static double VN = 2143.0;
        private static double DO = 614.0;
        private static double SO = 614.0;
        private static double VO = 614.0;
        private static double NO = 1228.0;
        private static double OO = 15808.0;
        private static double YO = 2000.0;

        /// <summary>
        /// Values returned by the PWSLine overrides below; the base worksheet reads them through
        /// those properties, not through the fields.
        /// </summary>
        private static double YN = 4625.0;
        private static double FN = 34431.0;
        private static double XN = 8848.0;
        private static double AN = 10820.0;
        private static double EN = 19750.0;
        private static double KN = 7668.0;

        public override void ClearInputFields()
        {
            P428.L5833Over = string.Empty;
            P428.L5820Over = string.Empty;
            P428.L5840Over = string.Empty;
            P428.L5848Over = string.Empty;

            // Resets LowTax to a label that is different from both labels ClaimCredits writes.
            P428.LowTax = "prov_25_NB_low_income_credit";
            P428.Line51 = 0.0;
            P428.Line67 = 0.0;
            P428.Line69 = 0.0;

            P479.Line40MB0 = 0.0;
            P479.Addr1 = string.Empty;
            P479.Addr2 = string.Empty; ;
            P479.Addr3 = string.Empty; ;

            // Goes through the Line5860 override, so this zeroes P428.Line23.
            this.Line5860 = 0.0;

            // The PS2 fields and T1163 are reset only when a PS2Row exists at rowId; otherwise
            // those fields keep their values.
            if (engMgr.DataCache.PS2.Rows[rowId] is PS2Row currentRow)
            {
                // -- PS2 --
                currentRow.Line1 =
                currentRow.Line2 =
                currentRow.Line3 =
                currentRow.Line4 =
                currentRow.Line6 =
                currentRow.Line7 = 0.0;
                currentRow.Line5 =
                currentRow.Line8 =
                currentRow.Line9 = 0.0;

                ClearT1163();
            }
        }

        protected override double PWSLine5808_1
        {
            get { return YN; }
        }

        protected override double PWSLine5808_3
        {
            get { return FN; }
        }

        protected override double PWSLine5816_1
        {
            get { return XN; }
        }

        protected override double PWSLine5820_1
        {
            get { return AN; }

        }

        protected override double PWSLine5840_1
        {
            get { return EN; }
        }
        protected override double PWSLine5848_1
        {
            get { return KN; }
        }

        /// <summary>
        /// Line5860 is stored in P428.Line23, so any read or write of either one sees the same
        /// value.
        /// </summary>
        public override double Line5860
        {
            get { return P428.Line23; }
            set { P428.Line23 = value; }
        }

        /// <summary>
        /// Ignores netinc except to pass it to the base rate; the provincial part depends on the
        /// P428.Line1 that ProcessP428 last stored and on its thresholds. For example, Line1 =
        /// 50000 is above 39305 and not above 78609, so 14.82 is added to the base rate.
        /// </summary>
        protected override double MarginalRate(double netinc)
        {
            var basic = base.MarginalRate(netinc);
            var rate = 0.0;
            if (P428.Line1 <= P428.Line3_3)
            {
                rate = 9.68;
            }
            else if (P428.Line1 <= P428.Line4_3 && P428.Line1 > P428.Line3_3)
            {
                rate = 14.82;
            }
            else if (P428.Line1 <= P428.Line5_3 && P428.Line1 > P428.Line4_3)
            {
                rate = 16.52;
            }
            else
            {
                rate = 17.84;
            }

            return rate + basic;
        }


        public override string ProvSymbol
        {
            get
            {
                return "NB";
            }
        }

        protected override string ProvNetfile
        {
            get
            {
                return "AC-NB";
            }
        }

        /// <summary>
        /// Matches the top bracket rate used for Line5_6 in ProcessP428.
        /// </summary>
        protected override double T1206LineCol2
        {
            get { return 0.1784; }
        }
        /// <summary>
        /// Setter only: T1206 writes its result into Line38, which ProcessP428 adds into Line39.
        /// </summary>
        protected override double T1206LineCol3
        {
            set { P428.Line38 = value; }
        }
        /// <summary>
        /// Same two rates that ProcessP428 passes to DoDividentTaxCredit for Line42.
        /// </summary>
        protected override double T1206LineCol4
        {
            get { return 0.12; }
        }
        protected override double T1206LineCol5
        {
            get { return 0.053; }
        }
        protected override double T1206LineCol6
        {
            get { return P428.Line49; }
        }
        protected override double T1206LineCol7
        {
            get { return P428.Line70; }
        }
        protected override double PoliticalContribution
        {
            get { return P428.Polit; }
        }

        protected override double RC359_PROV_PER
        {
            get { return 46.84; }
        }

        protected override double SpS2Line1()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line7");
        }

        protected override double SpS2Line3()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line25");
        }

        /// <summary>
        /// Compares the spouse's Line260 with this return's Line3_3 threshold, not the spouse's;
        /// above it the spouse's Line37 is multiplied by the fixed factor, otherwise Line260 is
        /// returned as is.
        /// </summary>
        protected override double SpS2Line6()
        {
            var val = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome, "Line260");
            if (val > P428.Line3_3)
            {
                return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line37"), 10.330578512396695);
            }
            else
            {
                return val;
            }
        }

        protected override double SpS2Line7()
        {
            return
                  spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line68")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line28")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line15")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line16")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line74_2")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "Line317")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, "Line24");
        }

        /// <summary>
        /// On linked returns, adds the NBLowIncomeCredit message when both this return and the
        /// spouse's return have LowTax checked.
        /// </summary>
        protected override StringCollection NetfileErrors
        {
            get
            {
                var sc = base.NetfileErrors;
                if (engMgr.IsLinkedReturns)
                {
                    if (IsChecked(P428, "LowTax"))
                    {
                        if (spouseEngMgr.IsChecked(spouseEngMgr.DataCache.P428, "LowTax"))
                        {
                            sc.Add(TaxEngineNLS.ErrorMessage(MSGID.NBLowIncomeCredit));
                        }
                    }
                }
                return sc;
            }
        }
        /// <summary>
        /// The loop reads RC269 Line9 through Line20 (twelve lines); RC331 Line24 and federal
        /// Line317 are then added.
        /// </summary>
        protected override double S11Line8()
        {
            var base8 = 0.0;
            for(int i=9; i < 21; i++)
            {
                base8 += GetValue("RC269", "Line" + Convert.ToString(i));
            }
            base8 += GetValue("RC331", "Line24");
            base8 += userFederalTax.Line317;

            return base8;
        }
        /// <summary>
        /// The prompt depends only on the LowTax check on P428.
        /// </summary>
        protected override bool PromptForSPUCCB
        {
            get
            {
                return IsChecked(P428, "LowTax");
            }
        }

        public override void ClaimProvSpousalCredits(bool claim)
        {
        }

        /// <summary>
        /// Same rule as SpS2Line6 but for this return: above the Line3_3 threshold, Line37 times
        /// the fixed factor; otherwise taxable income Line260.
        /// </summary>
        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                if (userTaxableIncome.Line260 > P428.Line3_3)
                {
                    return DolMultiply(P428.Line37, 10.330578512396695);
                }
                else
                {
                    return userTaxableIncome.Line260;
                }
            }
        }

        
        protected override void ProcessP428()
        {
            // The worksheet must run first, because Line10, Line12, Line13, Line18, Line20 and
            // Line65 below read PWS results.
            this.ProcessWorkSheet();

            if (engMgr.DataCache.P428.Rows[rowId] is P428Row C)
            { //P428
                for (Int32 linenum = 2; linenum <= 5; linenum++)
                {
                    for (Int32 colnum = 2; colnum < 9; colnum++)
                    {
                        if (colnum != 5)
                        {
                            C["Line" + linenum + "_" + colnum] = 0.0;
                        }
                    }
                }

                Double bal = 0.0;

                Double netincome = GetValue("RC1", "Line260");
                C.Line1 = netincome;

                // Bracket thresholds (column 3) and base tax amounts (column 7) are set again
                // after the loop zeroed them. MarginalRate reads the same thresholds.
                C.Line3_3 = 39305.0;
                C.Line4_3 = 78609.0;
                C.Line5_3 = 127802.0;

                C.Line3_7 = 3805.0;
                C.Line4_7 = 9630.0;
                C.Line5_7 = 17756.0;

                Boolean bankRupt = engMgr.IsBankrupt;
                Double prorate = 1.0;
                // prorate stays 1.0 unless the return is bankrupt; it is applied only to Line12
                // here.
                if (bankRupt)
                {
                    prorate = this.ProrateBankRuptFactor;
                }
                float line9factor = ProrateFactor;
                C.Line9 = DolMultiply(PO, line9factor);

                // The bracket lines use taxable income Line260 and replace the RC1 value stored
                // just above.
                C.Line1 = userTaxableIncome.Line260;
                // Only the bracket row that holds Line1 is filled. Example: Line1 = 50000 gives
                // Line3_4 = 50000 - 39305 = 10695, Line3_6 = 10695 * 0.1482 = about 1585.00, and
                // Line37 = 1585.00 + 3805 = 5390.00.
                if (C.Line1 <= C.Line3_3)
                {
                    C.Line2_2 = C.Line1; C.Line2_4 = C.Line2_2 - C.Line2_3; C.Line2_6 = DolMultiply(C.Line2_4, 0.0968); C.Line2_8 = C.Line2_6 + C.Line2_7; C.Line37 = C.Line2_8;
                }
                else if (C.Line1 <= C.Line4_3 && C.Line1 > C.Line3_3)
                {
                    C.Line3_2 = C.Line1; C.Line3_4 = C.Line3_2 - C.Line3_3; C.Line3_6 = DolMultiply(C.Line3_4, 0.1482); C.Line3_8 = C.Line3_6 + C.Line3_7; C.Line37 = C.Line3_8;
                }
                else if (C.Line1 <= C.Line5_3 && C.Line1 > C.Line4_3)
                {
                    C.Line4_2 = C.Line1; C.Line4_4 = C.Line4_2 - C.Line4_3; C.Line4_6 = DolMultiply(C.Line4_4, 0.1652); C.Line4_8 = C.Line4_6 + C.Line4_7; C.Line37 = C.Line4_8;
                }
                else
                {
                    C.Line5_2 = C.Line1; C.Line5_4 = C.Line5_2 - C.Line5_3; C.Line5_6 = DolMultiply(C.Line5_4, 0.1784); C.Line5_8 = C.Line5_6 + C.Line5_7; C.Line37 = C.Line5_8;
                }

                C.Line10 = PWS.Line5808_7;
                bal = PWS.Line5816_3;
                // Line12 is the worksheet amount capped at JO times the prorate factor (8043 when
                // the factor is 1), then scaled by prorate.
                Double limitAmount = DolMultiply(JO, line9factor);
                C.Line12 = (bal > limitAmount) ? limitAmount : bal;
                C.Line12 = DolMultiply(C.Line12, prorate);

                // When the Line13PH box is unchecked, Line13 follows the worksheet. When it is
                // checked, the entered value is kept unless it is above the worksheet amount, and
                // then it is capped, but not while the engine is loading. Line18 and Line20 follow
                // the same rule.
                if (!IsChecked(C, "Line13PH"))
                {
                    if (!DblEqual(C.Line13, PWS.Line5820_5))
                    {
                        C.Line13 = PWS.Line5820_5;
                    }
                }
                else if (C.Line13 > PWS.Line5820_5)
                {
                    if (!engMgr.Loading) C.Line13 = PWS.Line5820_5;
                }

                if (!IsChecked(C, "Line18PH"))
                {
                    if (!DblEqual(C.Line18, PWS.Line5840_5))
                    {
                        C.Line18 = PWS.Line5840_5;
                    }
                }
                else if (C.Line18 > PWS.Line5840_5)
                {
                    if (!engMgr.Loading) C.Line18 = PWS.Line5840_5;
                }
                // Under 18, Line19 is the eligible sum plus Line5844_M1, capped at Line5844_M2. A
                // sum of 3000 gives 3000 + 7668 = 10668, below 12141. With no eligible sum it is
                // zero.
                if (UserAge() < 18)
                {
                    bal = GetValue("sp_ca_child_fitness_eligible", "sum_eligible_amount");
                    if (bal > 0.0)
                    {
                        bal += PWS.Line5844_M1;
                        C.Line19 = (bal > PWS.Line5844_M2) ? PWS.Line5844_M2 : bal;
                    }
                    else
                    {
                        C.Line19 = 0.0;
                    }
                }
                else
                {
                    // From 18 up, the full Line5844_M1 amount is given only when federal Line316
                    // is positive.
                    if (userFederalTax.Line316 > 0.0)
                    {
                        C.Line19 = PWS.Line5844_M1;
                    }
                    else
                    {
                        C.Line19 = 0.0;
                    }
                }

                // Unlike Line12, which is scaled only when bankrupt, Line19 is multiplied by
                // ProrateBankRuptFactor on every pass.
                C.Line19 = DolMultiply(C.Line19, this.ProrateBankRuptFactor);

                if (!IsChecked(C, "Line20PH"))
                {
                    if (!DblEqual(C.Line20, PWS.Line5848_9))
                    {
                        C.Line20 = PWS.Line5848_9;
                    }
                }
                else if (C.Line20 > PWS.Line5848_9)
                {
                    if (!engMgr.Loading) C.Line20 = PWS.Line5848_9;
                }

                C.Line28 = GetMultiValue("sp_ca_child_fitness_eligible", "Addition_1");

                C.Line14 = userFederalTax.Line308;

                C.Line15 = userFederalTax.Line310;

                C.Line16 = userFederalTax.Line312;

                C.Line17 = userFederalTax.Line314;

                // Line17 is federal Line314 capped at s2Value.line2Limit (1000).
                if (C.Line17 > s2Value.line2Limit)
                {
                    C.Line17 = s2Value.line2Limit;
                }

                C.Line21 = userFederalTax.Line319;

                C.Line22 = GetValue("RC310", "Line31");

                // The PS2 Line1 amount is prorated only on a bankrupt return.
                C.Line24 = DolMultiply(GetValue(engMgr.DataCache.PS2, "Line1"), engMgr.IsBankrupt ? line9factor : 1.0);

                C.Line33_1 = GetValue("sp_cc_inv", "Line77802");
                C.Line34_1 = GetValue("sp_cc_inv", "Line77817");

                // When bankrupt, Line10_1 stays at the full QO; Line11 is prorated instead below.
                if (!bankRupt)
                {
                    C.Line10_1 = DolMultiply(QO, line9factor);
                }
                else
                {
                    C.Line10_1 = QO;
                }

                // Line11 = min(max(Line10_1 - Line10_2, 0), HO). With a factor of 1 and Line10_2 =
                // 1000: 8848 - 1000 = 7848, below 8043, so Line11 = 7848. Unmarried returns, or
                // those not claiming the spouse amount, get zero.
                if (IsMaried)
                {
                    C.Line10_2 = userFederalTax.Line303_4;

                    bal = C.Line10_1 - C.Line10_2;
                    bal = (bal < 0.0) ? 0.0 : bal;

                    C.Line10_3 = bal;
                    C.Line11 = (bal > HO) ? HO : bal;

                    if (bankRupt)
                    {
                        C.Line11 = DolMultiply(C.Line11, line9factor);
                    }
                    if (!ClaimSpouseAmount)
                    {
                        C.Line11 = 0.0;
                    }
                }
                else
                {
                    C.Line11 = C.Line10_3 = C.Line10_2 = 0.0;
                }

                // Afterwards at most one of Line11 and Line12 is non-zero. Line12 survives only if
                // it is larger and federal Line305 exceeds Line303; otherwise Line12 is zeroed.
                if (C.Line12 > C.Line11)
                {
                    if (userFederalTax.Line305 > userFederalTax.Line303)
                    {
                        C.Line11 = 0.0;
                    }
                    else { C.Line12 = 0.0; }
                }
                else
                {
                    C.Line12 = 0.0;
                }

                // Line26 is 3% of net income Line236, capped at VN. Net income 50000 gives 1500;
                // 80000 gives 2400, capped to 2143.
                bal = userNetIncome.Line236 * 0.03;
                C.Line26 = (bal < VN) ? bal : VN;
                C.Line25 = userFederalTax.Line330;
                C.Line27 = Sub(C.Line25, C.Line26);
                C.Line29 = C.Line27 + C.Line28;

                // Line30 adds the credit lines to federal Line317, L5860_1 and RC331 Line24;
                // Line23 is not included.
                bal = C.Line9;
                bal += C.Line10;
                bal += C.Line11;
                bal += C.Line12;
                bal += C.Line13;
                bal += C.Line14;
                bal += C.Line15;
                bal += C.Line16;
                bal += C.Line17;
                bal += C.Line18;
                bal += userFederalTax.Line317;
                bal += C.Line19;
                bal += C.Line20;
                bal += C.Line21;
                bal += C.Line22;
                bal += C.L5860_1;
                bal += C.Line24;
                bal += C.Line29;
                bal += GetValue("RC331", "Line24");
                C.Line30 = bal;

                // Non-refundable credits at 9.68%, except Line34, which uses 17.95% on its
                // sp_cc_inv base.
                C.Line32 = DolMultiply(bal, 0.0968);
                C.Line33 = DolMultiply(C.Line33_1, 0.0968);
                C.Line34 = DolMultiply(C.Line34_1, 0.1795);
                C.Line35 = C.Line33 + C.Line34;
                C.Line36 = C.Line40 = C.Line32 + C.Line35;
                C.Line42_1 = userIncome.Line120;
                C.Line43_1 = userNetFederalTax.Line426;
                C.Line44_1 = userNetFederalTax.Line427;
                // Line38 is the value T1206 wrote through T1206LineCol3 on an earlier call,
                // because ProcessT1206 runs later in this method.
                C.Line39 = C.Line37 + C.Line38;
                C.Line41 = Sub(C.Line39, C.Line40);
                C.Line42 = DoDividentTaxCredit(0.12, 0.053);
                C.Line43 = DolMultiply(C.Line43_1, 0.5700);
                C.Line44 = DolMultiply(C.Line44_1, 0.5700);
                C.Line45 = C.Line42 + C.Line43 + C.Line44;
                C.Line46 = Sub(C.Line41, C.Line45);
                if (Nzero(GetValue("T1171EnergyWaste", "Line10")))
                {
                    C.Line47_1 = Sub(GetValue("T1171EnergyWaste", "Box680"),
                        GetValue("T1171EnergyWaste", "Box682"));
                }
                else
                {
                    C.Line47_1 = 0.0;
                }
                C.Line47 = DolMultiply(C.Line47_1, 0.5700);
                C.Line48 = C.Line46 + C.Line47;
                // A spouse transfer on Line51 is cleared, with an error reported, when the return
                // is not married. On linked returns, Line51 is then replaced by the spouse's
                // Line50 whatever was entered.
                if (Nzero(C.Line51))
                {
                    if (!IsMaried)
                    {
                        C.Line51 = 0.0;

                        engMgr.ReportError2(
                            TaxEngineSeverity.ERROR,
                            MSGID.NotMarriedField,
                            "prov_16_NB_basic_spouse_amount",
                            "age_to_check_for_spouse_amount"
                            );
                    }
                }

                if (engMgr.IsLinkedReturns)
                {
                    C.Line51 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line50");
                }
                // First pass with no foreign tax credit, so ProvincialForeignTax sees a Line70
                // computed without it. The second pass applies the T2209 result. Both passes must
                // run in this order for Line70 to be final.
                C.Line49 = 0.0;
                UWM(C);
                ProvincialForeignTax(C.Line70);

                C.Line49 = GetValue("T2209", "Line19"); // forgein tax credit
                UWM(C);

                // Editable for 17 and below, calculated for 18 and above : Set a default value
                if (UserAge() <= 17)
                {
                    ProcessT1206();
                }
                else
                {
                    // For T1206 purpose
                    userTaxResult.Line428 = C.Line70;
                }

                // Uses the Line62 and Line50 values from the last UWM pass.
                C.Line71 = Sub(C.Line62, C.Line50);

                ProcessTaxResult();
            }

        }

        public override void ClaimCredits(bool claim)
        {

            if (claim)
            {
                P428.LowTax = "prov_27_NB_low_income_credit";
            }
            else
            {
                P428.LowTax = "prov_24_NB_low_income_credit";
            }

        }
        
        /// <summary>
        /// Runs the part of P428 from Line50 to Line70, and recomputes the P479 family income on
        /// every call. It depends on Line48, Line49, Line51 and Line12 already being set by
        /// ProcessP428.
        /// </summary>
        private void UWM(P428Row C)
        {
            C.Line50 = C.Line48 - C.Line49;
            C.Line52 = Sub(C.Line50, C.Line51);

            // Family income is the user's adjusted net income (L1 rows) plus the spouse's net
            // income after the Netfile and benefit adjustments (L2 rows), and feeds Line57.
            Double income = Sub(userNetIncome.Line236, S3Line124Offset + P479.RC310);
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

            // The reduction is computed only when LowTax is checked and no spouse amount sits on
            // Line51. Single with Line12 at zero: Line56 = 614; family income 20000 gives Line59 =
            // 4192, Line61 = 125.76, and Line62 = 614 - 125.76 = 488.24.
            if (IsChecked(C, "LowTax") && Zero(C.Line51))
            {
                C.Line53 = DO;
                if (IsMaried)
                {
                    C.Line54 = SO;
                }
                else
                {
                    C.Line54 = 0.0;
                }
                if (C.Line12 > 0.0)
                {
                    C.Line55 = VO;
                }
                else
                {
                    C.Line55 = 0.0;
                }

                // On a bankrupt return Line53 to Line55 are all zero, so Line56 is zero.
                if (engMgr.IsBankrupt)
                {
                    C.Line55 = C.Line54 = C.Line53 = 0.0;
                }

                C.Line56 = C.Line53 + C.Line54 + C.Line55;

                // Two or more parts add to at least 1228 and are capped at NO; married gives 614 +
                // 614 = 1228.
                if (C.Line56 > NO)
                {
                    C.Line56 = NO;
                }

                C.Line57 = P479.inc;
                C.Line58 = OO;
                C.Line59 = Sub(C.Line57, C.Line58);
                C.Line61 = C.Line59 * 0.03;
                C.Line62 = Sub(C.Line56, C.Line61);
            }
            else
            {
                // Otherwise Line53 to Line62 are zeroed, but Line58 still shows OO.
                for (int linenum = 53; linenum <= 62; linenum++)
                {
                    C["Line" + Convert.ToString(linenum)] = 0.0;
                }
                C.Line57 = 0.0;
                C.Line58 = OO;
            }

            C.Line63 = Sub(C.Line52, C.Line62);

            C.Line65 = PWS.Line20;
            C.Line66 = Sub(C.Line63, C.Line65);

            // An entered Line67 above YO (2000) is cut to 2000; a smaller value is kept.
            if (C.Line67 > YO)
            {
                C.Line67 = YO;
            }

            C.Line68 = Sub(C.Line66, C.Line67);

            // ZWM reads Line68 and sets Line69, so it must run after Line68 and before Line70.
            ZWM();

            C.Line70 = Sub(C.Line68, C.Line69);
        }

        /// <summary>
        /// Does nothing unless an NBT1258Row exists at rowId, in which case Line69 keeps its
        /// earlier value.
        /// </summary>
        private void ZWM()
        {
            if (engMgr.DataCache.NBT1258.Rows[rowId] is NBT1258Row currentRow)
            { //NBT1258
                // Line4 caps the Line3 total at 75000, and Line6 caps that at P428.Line68.
                // Example: 50000 + 40000 = 90000 → Line4 = 75000; with Line68 = 3000, Line69 =
                // 3000 and Line9 = 90000 - 3000 = 87000.
                currentRow.Line3 = currentRow.L6169 + currentRow.Line2;
                currentRow.Line4 = currentRow.Line3;
                if (currentRow.Line4 > 75000)
                {
                    currentRow.Line4 = 75000;
                }
                currentRow.Line5 = P428.Line68;
                currentRow.Line6 = currentRow.Line4;
                if (currentRow.Line6 > currentRow.Line5)
                {
                    currentRow.Line6 = currentRow.Line5;
                }
                P428.Line69 = currentRow.Line6;
                currentRow.Line7 = currentRow.Line3;
                currentRow.Line8 = currentRow.Line6;
                currentRow.Line9 = Sub(currentRow.Line7, currentRow.Line8);
                // Line13 is Line9 less the sum of L6170, L6171 and L6172.
                currentRow.Line12 = currentRow.L6170 + currentRow.L6171 + currentRow.L6172;
                currentRow.Line13 = Sub(currentRow.Line9, currentRow.Line12);
            }

        }

        protected override void ProcessP479()
        {
        }

        /// <summary>
        /// Only "RC428" is handled here; every other table name goes to the base class, and its
        /// result is returned.
        /// </summary>
        public override bool HandleProvincialTax(string tableName)
        {
            switch (tableName)
            {
                case "RC428":
                    ProcessP428();
                    return true;
            }

            return base.HandleProvincialTax(tableName);
        }
    }
}
