/*
 * Computes a Saskatchewan provincial return by filling the P428, P479, SK479A, PS2, T1237 and
 * SKT1284 rows for one return, chosen by rowId, from the federal results and the user's inputs,
 * and extends ProvincialTaxProcessor. HandleProvincialTax routes a changed table to ProcessP428 or
 * ProcessP479. ProcessP428 runs the worksheet, fills the credit lines, works out bracket tax in
 * Line39, then calls ComputeT1237 and ComputeNetProvincialTax, which in turn runs ComputeT1284 and
 * ProcessP479. The results go back into shared engine state (userTaxResult.Line428 and Line479),
 * which later steps and the spouse's linked return read, so the order of these calls matters.
 */
using A;
using System;
using System.Collections.Specialized;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    public class SaskatchewanTaxProcessor
        : ProvincialTaxProcessor
    {
        /**
         * Constructor
         */
        public SaskatchewanTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber)
            : base(currentEngineMgr, rowNumber)
        {
            // Initialize the political contribution class;
            politicalContib.limitcontrib = 1275.0;
            // Political contribution parameters are passed to the base class unchanged; this class
            // never reads the col values itself.
            politicalContib.limitclaim = 650.0;
            politicalContib.col12 = 0.0;
            politicalContib.col14 = 0.75;
            politicalContib.col16 = 0.0;
            politicalContib.col22 = 400.0;
            politicalContib.col24 = 0.5;
            politicalContib.col26 = 300.0;
            politicalContib.col32 = 750.0;
            politicalContib.col34 = 0.3333;
            politicalContib.col36 = 475.0;

            // Several limits here match the static constants below: 9060 equals Line5848Base, 4684
            // equals Line5808Base, and 34873 equals Line5808Threshold. Changing one of a pair
            // without the other makes the worksheet disagree with the P428 and PS2 checks.
            PWS.Line5808_5 = .15;
            line5820Limit = 9060;
            line5840Limit = 9060;
            PWS.Line5844_1 = 9060;
            PWS.Line5844_3 = 2654;
            PWS.Line5844_M1 = 9060;
            // Line5844_M1 and Line5844_M2 are the caps used for P428.Line21 and PS2 Line5. The M2
            // cap applies when the person is under 18 and the M1 cap otherwise.
            PWS.Line5844_M2 = 18120;
            // Caps P428.Line28, which is the lesser of 3% of net income and this amount.
            PWS.Line5872_2M = 2171;
            s2Value.netIncomeLimit = 34873;
            s2Value.line1Limit = 4684;
            // line2Limit caps both P428.Line19 and PS2 Line4, and line1Limit caps PS2 Line2.
            s2Value.line2Limit = 1000;
            s11Value.line3Base = 120;
            s11Value.line4Base = 400;
            // line17Max is the ceiling for PS2 Line6 in ValidateSpouseTransfer. An amount above it
            // is set to zero, not cut down to the ceiling.
            s11Value.line17Max = 5000.0;
            // Starts Line479 at zero so that a processor built before ProcessP479 runs reports no
            // P479 amount.
            userTaxResult.Line479 = 0.0;
        }

        /// <summary>
        /// These overrides hand the class constants to the base worksheet (PWS), which computes the
        /// Line5808_7, Line5820_5, Line5840_5 and Line5848_9 values that ProcessP428 copies.
        /// </summary>
        protected override double PWSLine5808_1
        {
            get
            {
                return Line5808Base;
            }
        }

        protected override double PWSLine5808_3
        {
            get
            {
                return Line5808Threshold;
            }
        }

        protected override double PWSLine5816_1
        {
            get
            {
                return Line5816Base;
            }
        }

        protected override double PWSLine5820_1
        {
            get
            {
                return Line5820Base;
            }
        }

        protected override double PWSLine5840_1
        {
            get
            {
                return Line5840Base;
            }
        }

        protected override double PWSLine5848_1
        {
            get
            {
                return Line5848Base;
            }
        }

        /// <summary>
        /// SpouseAmountMax and DependantAmountMax both equal this value, so the spouse and
        /// dependant amounts can never be larger than the basic personal amount.
        /// </summary>
        private static double BasicPersonalAmount = 15378;

        private static double Line5808Base = 4684;

        private static double Line5808Threshold = 34873;

        /// <summary>
        /// SpouseAmountBase is the starting figure for the spouse amount. The spouse's net income
        /// is subtracted from it before the SpouseAmountMax cap is applied.
        /// </summary>
        private static double SpouseAmountBase = 16916;

        private static double SpouseAmountMax = 15378;

        private static double DependantAmountMax = 15378;

        private static double Line5816Base = 16916;

        private static double Line5820Base = 15488;

        /// <summary>
        /// Amount per eligible child: Line14 = Line14_1 × 5834, so 2 children give 11668 before any
        /// new-immigrant proration.
        /// </summary>
        private static double ChildAmount = 5834;

        /// <summary>
        /// Used both as the P428.Line15 amount for a user aged 65 or over and as the ceiling for
        /// the spouse's PS2 Line3.
        /// </summary>
        private static double SeniorSupplementAmount = 1237;

        private static double Line5840Base = 24533;

        private static double Line5848Base = 9060;

        /// <summary>
        /// Resets the P428 and P479 user inputs to their empty state. Line5860 is cleared through
        /// its setter, which writes P428.Line25.
        /// </summary>
        public override void ClearInputFields()
        {
            // Clear P428 table input fields
            P428.L5833Over = string.Empty;
            P428.L5820Over = string.Empty;
            P428.L5840Over = string.Empty;
            P428.L5848Over = string.Empty;

            P428.Line14_1 = 0;
            P428.Line33 = 0.0;
            P428.Line19_1 = 0.0;
            P428.Line54 = 0.0;
            P428.Line59 = 0.0;
            P428.Line60 = 0.0;
            P428.Line64 = 0.0;
            P428.Line71 = 0.0;
            P428.Line72 = 0.0;
            P428.Line76 = 0.0;
            P428.Line77 = 0.0;
            P428.Line78 = 0.0;
            P428.LowTax = A.FI.M(1212183);

            // Clear P479 table input fields
            P479.Line40MB0 = 0;
            P479.Addr1 = string.Empty;
            P479.Addr2 = string.Empty;
            P479.Addr3 = string.Empty;
            P479.check1 = A.FI.M(1212183);

            // Clear 5860 line
            Line5860 = 0.0;
            // Clear PS2
            TaxDataRep.PS2Row ps2 = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;
            // When there is no PS2 row the method returns here, so ClearT1163 does not run either.
            if (ps2 == null)
            {
                return;
            }

            // The chained assignment sets every listed PS2 line to 0.0 in one statement.
            ps2.Line9 = ps2.Line8 = ps2.Line6 = ps2.Line5 = ps2.Line4 = ps2.Line3 = ps2.Line2 = ps2.Line1 = 0.0;
            ps2.Line11 = ps2.Line10 = ps2.Line7 = 0.0;

            ClearT1163();
        }

        /**
         * Get function for Line5860 - 5860
         * 5860 is in P428
         */
        public override double Line5860
        {
            get
            {
                return P428.Line25;
            }
            set
            {
                P428.Line25 = value;
            }
        }

        /// <summary>
        /// Adds 11, 13 or 15 to the base marginal rate according to which bracket P428.Line1 falls
        /// in. The P428 thresholds (43292 and 123692) are set by ProcessP428, so this result
        /// depends on ProcessP428 having run. Example: Line1 = 50000 is above 43292 and at most
        /// 123692, so it adds 13.
        /// </summary>
        protected override double MarginalRate(double netinc)
        {
            double income = base.MarginalRate(netinc);
            double mr = 0.0;

            // See P428 input for line 3.3, 4.3, 5.3, 6.3, 7.3, 8.3
            if (P428.Line1 <= P428.Line3_3)
            {
                mr = 11;
            }
            else if (P428.Line1 <= P428.Line4_3 && P428.Line1 > P428.Line3_3)
            {
                mr = 13;
            }
            else
            {
                mr = 15;
            }
            return mr + income;
        }

        public override string ProvSymbol
        {
            get
            {
                return A.FI.M(4857);
            }
        }

        protected override string ProvNetfile
        {
            get
            {
                return A.FI.M(1287959);
            }
        }

        protected override double PoliticalContribution
        {
            get
            {
                // The political contribution amount is read straight from the P428 row's Polit
                // field.
                return P428.Polit;
            }
        }

        /// <summary>
        /// Builds the total by adding the values of columns formed from a fixed prefix plus the
        /// numbers 9 to 22, then one further value, P428.Line19_1 and federal Line317.
        /// </summary>
        protected override double S11Line8()
        {
            double line8 = 0.0;
            for (int i = 9; i <= 22; i++)
            {
                line8 += GetValue(A.FI.M(15155), A.FI.M(7557) + Convert.ToString(i));
            }
            line8 += GetValue(A.FI.M(7684), A.FI.M(11690));
            line8 += P428.Line19_1;
            line8 += userFederalTax.Line317;
            return line8;
        }

        /// <summary>
        /// T1206 rates: columns 4 and 5 (.11 and .034) are the same pair that ProcessP428 passes to
        /// DoDividentTaxCredit for Line45.
        /// </summary>
        protected override double T1206LineCol2
        {
            get
            {
                return .15;
            }
        }

        /// <summary>
        /// The base T1206 logic writes its result into P428.Line42, which ProcessP428 adds into
        /// Line43. Within one ProcessP428 pass, Line43 is computed before ProcessT1206 runs, so
        /// Line43 uses the Line42 value already stored at that point.
        /// </summary>
        protected override double T1206LineCol3
        {
            set
            {
                P428.Line42 = value;
            }
        }

        protected override double T1206LineCol4
        {
            get
            {
                return .11;
            }
        }

        protected override double T1206LineCol5
        {
            get
            {
                return .034;
            }
        }

        /// <summary>
        /// Columns 6 and 7 expose P428.Line52 (the T2209 amount) and Line74, both set during
        /// ProcessP428 and ComputeNetProvincialTax.
        /// </summary>
        protected override double T1206LineCol6
        {
            get
            {
                return P428.Line52;
            }
        }

        protected override double T1206LineCol7
        {
            get
            {
                return P428.Line74;
            }
        }

        protected override double RC359_PROV_PER
        {
            get
            {
                return 44;
            }
        }

        /// <summary>
        /// Empty override: calling ClaimCredits on this class changes nothing, whatever the flag.
        /// </summary>
        public override void ClaimCredits(bool claim)
        {
        }
        protected override double SpS2Line1()
        {
            return 0; // No line 1 for Sask spouse S2
        }

        protected override double SpS2Line3()
        {
            return 0; // No line 3 for Sask spouse S2
        }

        protected override double SpS2Line6()
        {
            return 0; // No line 6 for Sask spouse S2
        }

        protected override double SpS2Line7()
        {
            return 0; // No line 7 for Sask spouse S2
        }

        /// <summary>
        /// Empty override: calling ClaimProvSpousalCredits on this class changes nothing, whatever
        /// the flag.
        /// </summary>
        public override void ClaimProvSpousalCredits(bool claim)
        {
        }

        /// <summary>
        /// When taxable income is above the first threshold, bracket tax Line39 is multiplied by
        /// 9.0909…, which is the same as dividing by .11, turning the tax back into an income at
        /// the lowest rate. Example: income 50000 gives Line39 = 5634.04, and 5634.04 × 9.0909… is
        /// about 51218.55. At or below the threshold, the taxable income itself is returned.
        /// </summary>
        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                if (userTaxableIncome.Line260 > P428.Line3_3)
                {
                    return DolMultiply(P428.Line39, 9.090909090909092);
                }
                return userTaxableIncome.Line260;
            }
        }

        protected override StringCollection NetfileErrors
        {
            get
            {
                // The sk479a row is read without a null check before use.
                TaxDataRep.SK479ARow sk479a = engMgr.DataCache.SK479A.Rows[rowId] as TaxDataRep.SK479ARow;

                StringCollection sc = base.NetfileErrors;
                // For each of the three SK479A program slots (type, limit, amount) this test
                // passes when the slot has any entry. The inner test then reports the slot as
                // incomplete if its type is 0 or either amount is zero, so a partly filled slot
                // always produces a message.
                if (!(sk479a.L5970 == 0 && !Nzero(sk479a.L5972)) || (Nzero(sk479a.L5971)))
                {
                    if (sk479a.L5970 == 0 || (Zero(sk479a.L5972) || Zero(sk479a.L5971)))
                    {
                        sc.Add(TaxEngineNLS.ErrorMessage1(MSGID.SKEduRebateIncomple, A.FI.M(1287986)));
                    }
                }

                if (!(sk479a.L5973 == 0 && !Nzero(sk479a.L5975)) || (Nzero(sk479a.L5974)))
                {
                    if (sk479a.L5973 == 0 || (Zero(sk479a.L5975) || Zero(sk479a.L5974)))
                    {
                        sc.Add(TaxEngineNLS.ErrorMessage1(MSGID.SKEduRebateIncomple, A.FI.M(1288015)));
                    }
                }

                if (!(sk479a.L5976 == 0 && !Nzero(sk479a.L5978)) || (Nzero(sk479a.L5977)))
                {
                    if (sk479a.L5976 == 0 || (Zero(sk479a.L5978) || Zero(sk479a.L5977)))
                    {
                        sc.Add(TaxEngineNLS.ErrorMessage1(MSGID.SKEduRebateIncomple, A.FI.M(1288044)));
                    }
                }

                // Slots must be filled in order: a later slot with a type while an earlier slot's
                // type is 0 is reported as a conflict. Example: types 0, 2, 0 give the conflict
                // error.
                if ((sk479a.L5970 == 0 && (sk479a.L5973 != 0 || sk479a.L5976 != 0)) ||
                     (sk479a.L5973 == 0 && sk479a.L5976 != 0))
                {
                    sc.Add(TaxEngineNLS.ErrorMessage(MSGID.SKEduRebateProgConflict));
                }

                return sc;
            }
        }

        /// <summary>
        /// Returns true for a zero amount or for any program type other than 1 to 4. For types 1 to
        /// 4 the amount must equal 3000, 6400, 15000 or 20000 in turn. Otherwise the method reports
        /// SKEduRebateError with the expected text and returns false, and the caller then clears
        /// the amount.
        /// </summary>
        private bool IsRebateAmountValid(int programType, double amount, string lineName)
        {
            string expected = string.Empty;
            bool valid = true;

            if (DblEqual(amount, 0))
            {
                return true;
            }

            if (programType == 1 && !DblEqual(amount, 3000))
            {
                expected = A.FI.M(1288073);
                valid = false;
            }
            else if (programType == 2 && !DblEqual(amount, 6400))
            {
                expected = A.FI.M(1288084);
                valid = false;
            }
            else if (programType == 3 && !DblEqual(amount, 15000))
            {
                expected = A.FI.M(1288095);
                valid = false;
            }
            else if (programType == 4 && !DblEqual(amount, 20000))
            {
                expected = A.FI.M(1288108);
                valid = false;
            }

            if (!valid)
            {
                engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.SKEduRebateError, lineName, expected);
            }
            return valid;
        }

        protected override void ProcessP479()
        {
            // The P479 row from the data cache is used later without a null check; only the SK479A
            // row is checked before use.
            TaxDataRep.P479Row p479 = engMgr.DataCache.P479.Rows[rowId] as TaxDataRep.P479Row;

            TaxDataRep.SK479ARow t479 = engMgr.DataCache.SK479A.Rows[rowId] as TaxDataRep.SK479ARow;

            if (t479 == null)
            {
                return;
            }
            // A program type outside 0 to 4 is reset to 0 with an error. This runs before the
            // amount checks, so a reset slot is treated as type 0, whose amount
            // IsRebateAmountValid accepts.
            if (t479.L5970 < 0 || t479.L5970 > 4)
            {
                t479.L5970 = 0;
                engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.SKEduTypeError, A.FI.M(80316), A.FI.M(1288121));
            }
            if (t479.L5973 < 0 || t479.L5973 > 4)
            {
                t479.L5973 = 0;
                engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.SKEduTypeError, A.FI.M(80316), A.FI.M(1288130));
            }
            if (t479.L5976 < 0 || t479.L5976 > 4)
            {
                t479.L5976 = 0;
                engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.SKEduTypeError, A.FI.M(80316), A.FI.M(1288139));
            }

            if (!IsRebateAmountValid(t479.L5970, t479.L5972, A.FI.M(1288148)))
            {
                t479.L5972 = 0.0;
            }

            if (!IsRebateAmountValid(t479.L5973, t479.L5975, A.FI.M(1288157)))
            {
                t479.L5975 = 0.0;
            }

            if (!IsRebateAmountValid(t479.L5976, t479.L5978, A.FI.M(1288166)))
            {
                t479.L5978 = 0.0;
            }

            // Each usable amount is the lesser of the entered amount and the slot's limit field
            // (L5971, L5974, L5977).
            t479.Line4_1 = t479.L5972;
            if (t479.Line4_1 > t479.L5971)
            {
                t479.Line4_1 = t479.L5971;
            }
            t479.Line4_2 = t479.L5975;
            if (t479.Line4_2 > t479.L5974)
            {
                t479.Line4_2 = t479.L5974;
            }
            t479.Line4_3 = t479.L5978;
            if (t479.Line4_3 > t479.L5977)
            {
                t479.Line4_3 = t479.L5977;
            }

            // Each of the four Tot values is capped at 150, so p479.Line2 can reach at most 600.
            t479.Tot_1 = t479.L10_1;
            if (t479.Tot_1 > 150)
            {
                t479.Tot_1 = 150;
            }

            t479.Tot_2 = t479.L10_2;
            if (t479.Tot_2 > 150)
            {
                t479.Tot_2 = 150;
            }

            t479.Tot_3 = t479.L10_3;
            if (t479.Tot_3 > 150)
            {
                t479.Tot_3 = 150;
            }

            t479.Tot_4 = t479.L10_4;
            if (t479.Tot_4 > 150)
            {
                t479.Tot_4 = 150;
            }

            p479.Line2 = t479.Tot_1 + t479.Tot_2 + t479.Tot_3 + t479.Tot_4;

            t479.Line5 = t479.Line4_1 + t479.Line4_2 + t479.Line4_3;

            // Example: usable amounts 3000 and 6400 make Line5 = 9400 and Line7 = 940. With Line1
            // = 0, Line8 = 940. If P428.Line74 is 600, Line10 = 600 and Line11 = Sub(940, 600).
            t479.Line7 = DolMultiply(t479.Line5, .10);

            t479.Line8 = t479.Line1 + t479.Line7;

            // Line10 is the lesser of provincial tax (P428.Line74) and Line8.
            // ComputeNetProvincialTax subtracts it from Line74 to get Line428.
            t479.Line9 = P428.Line74;

            t479.Line10 = t479.Line9;

            if (t479.Line10 > t479.Line8)
            {
                t479.Line10 = t479.Line8;
            }

            t479.Line11 = Sub(t479.Line8, t479.Line10);

            // Line11 goes to p479.Line1 only when userTaxResult.Line428 is zero in dollars. This
            // method reads Line428 as it stands when called; in ComputeNetProvincialTax, Line428
            // is assigned right after this call returns.
            p479.Line1 = ZeroDol(userTaxResult.Line428) ? t479.Line11 : 0.0;

            p479.Line3 = p479.Line1 + p479.Line2;

            // Publishes the P479 total to the shared tax result.
            userTaxResult.Line479 = p479.Line3;
        }

        /// <summary>
        /// Main P428 computation. It runs the worksheet first because several P428 lines copy PWS
        /// results, and ends by calling ProcessTaxResult.
        /// </summary>
        protected override void ProcessP428()
        {
            ProcessWorkSheet();

            TaxDataRep.P428Row p428 = engMgr.DataCache.P428.Rows[rowId] as TaxDataRep.P428Row;
            if (p428 == null)
            {
                return;
            }

            // Clear hardcoded hidden inputs in P428
            int i, j;
            // The nested loop writes 0.0 to P428 columns whose names are built from a prefix, i (2
            // to 4), a separator and j (2 to 8, skipping 5). The four bracket values below are set
            // after the loop, so they survive it.
            for (i = 2; i < 5; i++)
            {
                for (j = 2; j < 9; j++)
                {
                    if (j != 5)
                    { p428[A.FI.M(7557) + i + A.FI.M(11367) + j] = 0.0; }
                }
            }

            // Bracket table: 43292 and 123692 are the thresholds, and 4762 and 15214 are the
            // amounts added for the second and third brackets. ComputeT1237 sets the same four
            // values on its own row.
            p428.Line3_3 = 43292.0;
            p428.Line3_7 = 4762.0;
            p428.Line4_3 = 123692.0;
            p428.Line4_7 = 15214.0;

            bool bankrupt = engMgr.IsBankrupt;
            double bankruptFactor = 1.0;
            if (bankrupt)
            {
                bankruptFactor = ProrateBankRuptFactor;
            }

            // prorate is a part-year factor applied to the basic personal amount, dependant cap,
            // child and senior amounts and spouse base. bankruptFactor stays 1.0 unless the return
            // is a bankruptcy.
            float prorate = ProrateFactor;

            p428.Line9 = DolMultiply(BasicPersonalAmount, prorate);

            double amount = 0.0;

            p428.Line1 = userTaxableIncome.Line260;

            amount = PWS.Line5816_3;

            double cap;

            cap = DolMultiply(DependantAmountMax, prorate);

            // The dependant amount is the worksheet value capped at the prorated 15378, then
            // scaled by bankruptFactor.
            p428.Line12 = (amount > cap) ? cap : amount;
            p428.Line12 = DolMultiply(p428.Line12, bankruptFactor);

            // Note : We're not concerned about user inserted value, if the data has been loaded from NetFile.
            // Only engine must handle scenario (line20 > Min(line134, eligible)
            if (!IsChecked(p428, A.FI.M(36753)))
            {
                if (!DblEqual(p428.Line13, PWS.Line5820_5))
                {
                    p428.Line13 = PWS.Line5820_5;
                }
            }
            else
            {
                if (p428.Line13 > PWS.Line5820_5) // Engine override with Min(136,eligible)
                {
                    if (!engMgr.Loading)
                    {
                        p428.Line13 = PWS.Line5820_5;
                    }
                }
            }

            int childCount = CountEligibleChildren();

            // Unless the P479 column (the same column HandleProvincialTax mirrors to the spouse)
            // is checked, the engine sets the child count. A single return gets every eligible
            // child; a linked return gets them only when the user's net income is lower than the
            // spouse's.
            if (!IsChecked(P479, A.FI.M(7042)))
            {
                p428.Line14_1 = 0;
                if ((!engMgr.IsLinkedReturns) || (engMgr.IsLinkedReturns && userNetIncome.Line236 < userInfo.SpouceNetIncome))
                {
                    p428.Line14_1 = childCount;
                }
            }

            // Whoever set Line14_1, it is never allowed to exceed the number of eligible children,
            // and a deceased person's count is always zero.
            if (p428.Line14_1 > childCount)
            {
                p428.Line14_1 = childCount;
            }

            bool deceased = engMgr.IsDeceased;
            if (deceased)
            {
                p428.Line14_1 = 0;
            }
            p428.Line14 = p428.Line14_1 * ChildAmount;
            p428.Line14 = DolMultiply(p428.Line14, IsNewImmigrant ? prorate : 1.0);

            // The senior supplement applies from age 65. For a bankrupt return it is scaled by
            // bankruptFactor; otherwise it is prorated only for a new immigrant.
            if (UserAge() >= 65)
            {
                if (bankrupt)
                {
                    p428.Line15 = DolMultiply(SeniorSupplementAmount, bankruptFactor);
                }
                else
                {
                    p428.Line15 = DolMultiply(SeniorSupplementAmount, IsNewImmigrant ? prorate : 1.0);
                }
            }
            else
            {
                p428.Line15 = 0.0;
            }

            p428.Line10 = PWS.Line5808_7;

            p428.Line16 = userFederalTax.Line308;
            p428.Line17 = userFederalTax.Line310;
            p428.Line18 = userFederalTax.Line312;
            p428.Line19 = userFederalTax.Line314;

            if (p428.Line19 > s2Value.line2Limit)
            {
                p428.Line19 = s2Value.line2Limit;
            }

            // Line19_1 is a user input capped here at 10000, and ClearInputFields clears it. It is
            // added into Line32.
            if (p428.Line19_1 > 10000)
            {
                p428.Line19_1 = 10000;
            }

            // Note : We're not concerned about user inserted value, if the data has been loaded from NetFile.
            // Only engine must handle scenario (line20 > Min(line134, eligible)
            if (!IsChecked(p428, A.FI.M(36772)))
            { // Not checked
                if (!DblEqual(p428.Line20, PWS.Line5840_5))
                {
                    p428.Line20 = PWS.Line5840_5;
                }
            }
            else
            {
                if (p428.Line20 > PWS.Line5840_5) // Engine override with Min(136,eligible)
                {
                    if (!engMgr.Loading)
                    {
                        p428.Line20 = PWS.Line5840_5;
                    }
                }
            }

            // Under 18, Line21 = worksheet amount + 9060, capped at 18120, but only if the
            // worksheet amount is positive. Example: 5000 gives 14060, and 12000 gives 21060,
            // which is capped at 18120. At 18 or over, Line21 is 9060 when federal Line316 is
            // positive.
            if (UserAge() < 18)
            {
                amount = PWS.Line5844_5;
                if (amount > 0.0)
                {
                    amount += PWS.Line5844_M1;
                    p428.Line21 = (amount > PWS.Line5844_M2) ? PWS.Line5844_M2 : amount;
                }
                else
                {
                    p428.Line21 = 0.0;
                }
            }
            else
            {
                if (userFederalTax.Line316 > 0.0)
                {
                    p428.Line21 = PWS.Line5844_M1;
                }
                else
                {
                    p428.Line21 = 0.0;
                }
            }
            // Take care of BT here, not in Form.K file
            p428.Line21 = DolMultiply(p428.Line21, ProrateBankRuptFactor);

            // Note : We're not concerned about user inserted value, if the data has been loaded from NetFile.
            // Only engine must handle scenario (line20 > Min(line134, eligible)
            if (!IsChecked(p428, A.FI.M(36791)))
            { // Not checked
                if (!DblEqual(p428.Line22, PWS.Line5848_9))
                {
                    p428.Line22 = PWS.Line5848_9;
                }
            }
            else
            {
                if (p428.Line22 > PWS.Line5848_9) // Engine override with Min(136,eligible)
                {
                    if (!engMgr.Loading)
                    {
                        p428.Line22 = PWS.Line5848_9;
                    }
                }
            }

            p428.Line23 = userFederalTax.Line319;
            p428.Line24 = GetMultiValue(engMgr.DataCache.PS11, A.FI.M(4672));
            // The PS2 amount counts in full for a non-bankrupt return and is prorated for a
            // bankrupt one.
            p428.Line26 = DolMultiply(GetValue(engMgr.DataCache.PS2, A.FI.M(4037)), !engMgr.IsBankrupt ? 1.0 : prorate);

            p428.Line35_1 = GetValue(engMgr.DataCache.UserSchedule9, A.FI.M(77802));

            p428.Line36_1 = GetValue(engMgr.DataCache.UserSchedule9, A.FI.M(77817));

            // Bracket tax: (income − threshold) × rate + the bracket's base amount. Example:
            // income 50000 falls in the 13% bracket: (50000 − 43292) × .13 = 872.04, and adding
            // 4762 gives Line39 = 5634.04. The first bracket subtracts Line2_3 and adds Line2_7,
            // which are not assigned in this method.
            if (p428.Line1 <= p428.Line3_3)
            {
                p428.Line2_2 = p428.Line1;
                p428.Line2_4 = p428.Line2_2 - p428.Line2_3;
                p428.Line2_6 = p428.Line2_4 * .11;
                p428.Line2_8 = p428.Line2_6 + p428.Line2_7;
                p428.Line39 = p428.Line2_8;
            }
            else if (p428.Line1 <= p428.Line4_3 && p428.Line1 > p428.Line3_3)
            {
                p428.Line3_2 = p428.Line1;
                p428.Line3_4 = p428.Line3_2 - p428.Line3_3;
                p428.Line3_6 = p428.Line3_4 * .13;
                p428.Line3_8 = p428.Line3_6 + p428.Line3_7;
                p428.Line39 = p428.Line3_8;
            }
            else
            {
                p428.Line4_2 = p428.Line1;
                p428.Line4_4 = p428.Line4_2 - p428.Line4_3;
                p428.Line4_6 = p428.Line4_4 * .15;
                p428.Line4_8 = p428.Line4_6 + p428.Line4_7;
                p428.Line39 = p428.Line4_8;
            }

            // The spouse base is prorated except in bankruptcy. For a bankrupt return, proration
            // is applied later to Line11 instead.
            if (!bankrupt)
            {
                p428.Line10_1 = DolMultiply(SpouseAmountBase, prorate);
            }
            else
            {
                p428.Line10_1 = SpouseAmountBase;
            }

            // Spouse amount = max(0, base − spouse net income), capped at 15378. Example: spouse
            // income 1000 gives 15916, capped at 15378; spouse income 5000 gives 11916.
            // ClaimSpouseAmount can still zero it.
            if (IsMaried)
            {
                p428.Line10_2 = userFederalTax.Line303_4;

                amount = p428.Line10_1 - p428.Line10_2;
                amount = (amount < 0.0) ? 0.0 : amount;
                p428.Line10_3 = amount;

                p428.Line11 = (amount > SpouseAmountMax) ? SpouseAmountMax : amount;

                if (bankrupt)
                {
                    p428.Line11 = DolMultiply(p428.Line11, prorate);
                }

                if (!ClaimSpouseAmount)
                {
                    p428.Line11 = 0.0;
                }
            }
            else
            {
                p428.Line10_3 = p428.Line10_2 = p428.Line11 = 0.0;
            }

            // The spouse and dependant amounts are not both kept when federal Line303 is positive.
            // The spouse amount is dropped only if the dependant amount is larger and federal
            // Line305 is above Line303; otherwise the dependant amount is dropped.
            if (p428.Line11 > 0.0)
            {
                if (userFederalTax.Line303 > 0.0)
                {
                    if (p428.Line12 > p428.Line11 && userFederalTax.Line305 > userFederalTax.Line303)
                    {
                        p428.Line11 = 0.0;
                    }
                    else
                    {
                        p428.Line12 = 0.0;
                    }
                }
            }

            p428.Line30 = userFederalTax.Line331;

            // Example: net income 50000 gives 1500; 100000 gives 3000, capped at 2171.
            amount = userNetIncome.Line236 * .03;
            p428.Line28 = (amount < PWS.Line5872_2M) ? amount : PWS.Line5872_2M;

            p428.Line27 = userFederalTax.Line330;

            p428.Line29 = Sub(p428.Line27, p428.Line28);
            p428.Line31 = p428.Line29 + p428.Line30;

            // Line32 sums every credit amount, including federal Line317 and an RC269 value that
            // are not stored in P428. Line34 applies the 11% rate to this total.
            amount = p428.Line9;
            amount += p428.Line10;
            amount += p428.Line11;
            amount += p428.Line12;
            amount += p428.Line13;
            amount += p428.Line14;
            amount += p428.Line15;
            amount += p428.Line16;
            amount += userFederalTax.Line317;
            amount += p428.Line17;
            amount += p428.Line18;
            amount += p428.Line19;
            amount += p428.Line19_1;
            amount += p428.Line20;
            amount += p428.Line21;
            amount += p428.Line22;
            amount += p428.Line23;
            amount += p428.Line24;
            amount += p428.L5860_1;
            amount += p428.Line26;
            amount += p428.Line31;
            amount += GetValue(engMgr.DataCache.RC269, A.FI.M(11690));
            p428.Line32 = amount;

            p428.Line34 = amount * .11;

            p428.Line35 = DolMultiply(p428.Line35_1, .11);
            p428.Line36 = DolMultiply(p428.Line36_1, .15);
            p428.Line37 = p428.Line35 + p428.Line36;

            p428.Line38 = p428.Line34 + p428.Line37;

            // ComputeT1237 writes P428.Line40, so it must run before Line41 is computed. If there
            // is no T1237 row, Line40 keeps its earlier value.
            ComputeT1237();

            p428.Line41 = p428.Line39 - p428.Line40;

            p428.Line43 = p428.Line41 + p428.Line42;

            p428.Line44 = p428.Line38;

            p428.Line45 = DoDividentTaxCredit(.11, .034);

            p428.Line46_1 = userNetFederalTax.Line426;
            p428.Line46 = DolMultiply(p428.Line46_1, .5);

            p428.Line47_1 = userNetFederalTax.Line427;
            p428.Line47 = DolMultiply(p428.Line47_1, .5);

            p428.Line48 = p428.Line44 + p428.Line45 + p428.Line46 + p428.Line47;

            p428.Line49 = Sub(p428.Line43, p428.Line48);

            // Line50_1 is the difference of two T691 values, and only when a third T691 value is
            // nonzero; half of it is added to the tax.
            if (Nzero(GetValue(engMgr.DataCache.T691, A.FI.M(5560))))
            {
                p428.Line50_1 = Sub(GetValue(engMgr.DataCache.T691, A.FI.M(64814)),
                                            GetValue(engMgr.DataCache.T691, A.FI.M(64832)));
            }
            else
            {
                p428.Line50_1 = 0.0;
            }

            p428.Line50 = DolMultiply(p428.Line50_1, .5);

            p428.Line51 = p428.Line49 + p428.Line50;

            // First pass: net tax is computed with Line52 at zero so that ProvincialForeignTax can
            // use the resulting Line428. The T2209 value is then placed in Line52 and the net tax
            // is computed again.
            p428.Line52 = 0;

            ComputeNetProvincialTax(p428);

            ProvincialForeignTax(userTaxResult.Line428);

            p428.Line52 = GetValue(engMgr.DataCache.T2209, A.FI.M(61763));

            ComputeNetProvincialTax(p428);

            // Under 18, try T1206
            if (UserAge() <= 17)
            {
                ProcessT1206();
            }

            ProcessTaxResult();
        }

        private void ComputeNetProvincialTax(TaxDataRep.P428Row p428)
        {
            p428.Line53 = Sub(p428.Line51, p428.Line52);

            p428.Line57 = PWS.Line20;

            p428.Line58 = Sub(p428.Line53, p428.Line57);

            // Line59 and Line60 are each capped at 1000, and their sum Line61 is also capped at
            // 1000.
            if (p428.Line59 > 1000)
            {
                p428.Line59 = 1000;
            }

            if (p428.Line60 > 1000)
            {
                p428.Line60 = 1000;
            }

            p428.Line61 = p428.Line59 + p428.Line60;

            if (p428.Line61 > 1000)
            {
                p428.Line61 = 1000;
            }

            p428.Line62 = Sub(p428.Line58, p428.Line61);

            ComputeT1284();

            p428.Line66 = p428.Line64 + p428.Line65;

            // A nonzero Line63 (set from SKT1284 Line1) replaces Line64 + Line65. Since
            // ComputeT1284 puts at most one of its two amounts above zero, Line65 counts only when
            // Line63 is zero.
            if (p428.Line63 == 0)
            {
                p428.Line67 = p428.Line66;
            }
            else
            {
                p428.Line67 = p428.Line63;
            }

            p428.Line68 = Sub(p428.Line62, p428.Line67);

            p428.Line73 = p428.Line71 + p428.Line72;

            p428.Line74 = Sub(p428.Line68, p428.Line73);

            // The SK479A row is read before ProcessP479 fills its Line10 and is used without a
            // null check.
            TaxDataRep.SK479ARow sk479a = engMgr.DataCache.SK479A.Rows[rowId] as TaxDataRep.SK479ARow;

            ProcessP479();

            userTaxResult.Line428 = Sub(p428.Line74, sk479a.Line10);

            p428.Line70 = p428.Line68;

            p428.Line75 = Sub(p428.Line73, p428.Line70);

            if (!engMgr.Loading)
            {
                double t;
                if ((p428.Line76 + p428.Line77 + p428.Line78) > p428.Line75)
                {
                    t = p428.Line75 - (p428.Line76 + p428.Line77);

                    if (t >= 0)
                    {
                        p428.Line78 = t;
                    }
                    else
                    {
                        p428.Line78 = 0;

                        t = p428.Line75 - p428.Line76;

                        if (t >= 0)
                        {
                            p428.Line77 = t;
                        }
                        else
                        {
                            p428.Line77 = 0;
                            p428.Line76 = p428.Line75;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts dependants who have both names, an 8-character dob whose first four characters
        /// give a year such that TAX_YEAR − year ≤ 18, and an empty address. The first four such
        /// children are written into numbered MBDep columns 1 to 4, but the count includes them
        /// all. Returns 0 when the MBDep or UserT778 row is missing.
        /// </summary>
        private int CountEligibleChildren()
        {
            TaxDataRep.MBDepRow mddr = engMgr.DataCache.MBDep.Rows[rowId] as TaxDataRep.MBDepRow;
            TaxDataRep.UserT778Row ut778r = engMgr.DataCache.UserT778.Rows[rowId] as TaxDataRep.UserT778Row;
            TaxDataRep.FS5Row fs5r = engMgr.DataCache.FS5.Rows[rowId] as TaxDataRep.FS5Row;

            if (ut778r == null || mddr == null)
            {
                return 0;
            }

            int sc = 0;
            int ypos = 1;

            foreach (DataRow dr in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dr2 = dr as TaxDataRep.DependantRow;

                if (dr2.IsfnameNull() || dr2.IslnameNull() || dr2.fname.Length == 0 || dr2.lname.Length == 0)
                {
                    continue;
                }

                // A dependant whose names match the two FS5 values is skipped when federal Line305
                // is nonzero.
                if (GetString(fs5r, A.FI.M(7566)).Equals(dr2.fname))
                {
                    if (GetString(fs5r, A.FI.M(7579)).Equals(dr2.lname))
                    {
                        if (Nzero(userFederalTax.Line305))
                        {
                            continue;
                        }
                    }
                }

                if (!dr2.IsdobNull())
                {
                    if (dr2.dob.Length == 8)
                    {
                        // Convert.ToInt32 throws a FormatException if the first four dob
                        // characters are not digits. Example: a child born in the year TAX_YEAR −
                        // 18 counts, and one born in TAX_YEAR − 19 does not.
                        int n = Convert.ToInt32(dr2.dob.Substring(0, 4));
                        if (TaxEngineManager.TAX_YEAR - n <= 18)
                        {
                            if (dr2.IsaddrNull() || dr2.addr.Length == 0)
                            {
                                if (ypos <= 4)
                                {
                                    string s = Convert.ToString(ypos++);
                                    mddr[A.FI.M(56006) + s] = dr2.child;
                                    mddr[A.FI.M(1212215) + s] = dr2.dob.Substring(0, 4);
                                    mddr[A.FI.M(1212220) + s] = dr2.dob.Substring(4, 2);
                                    mddr[A.FI.M(1212225) + s] = dr2.dob.Substring(6, 2);
                                    mddr[A.FI.M(1212230) + s] = !dr2.Issin_dNull() ? dr2.sin_d : string.Empty;
                                    mddr[A.FI.M(19991) + s] = !dr2.IsrelatNull() ? dr2.relat : string.Empty;
                                }
                                sc++;
                            }
                        }
                    }
                }
            }

            // Empties the slots that no child filled, so children left over from an earlier run do
            // not stay in MBDep.
            for (int i = ypos; i <= 4; i++)
            {
                string s = Convert.ToString(i); // This will produce column name like 1, 2, 3, 4
                mddr[A.FI.M(56006) + s] = string.Empty;
                mddr[A.FI.M(1212215) + s] = string.Empty;
                mddr[A.FI.M(1212220) + s] = string.Empty;
                mddr[A.FI.M(1212225) + s] = string.Empty;
                mddr[A.FI.M(19991) + s] = string.Empty;
                mddr[A.FI.M(1212230) + s] = string.Empty;
            }

            return sc;
        }

        private void TransferSpouseAmounts(TaxDataRep.PS2Row ps2, bool linked)
        {
            if (linked)
            {
                if (!IsChecked(engMgr.DataCache.UserSchedule2, A.FI.M(13015)))
                {
                    float factor = ProrateFactor;

                    ps2.Line4 = GetValue(A.FI.M(4880), A.FI.M(4869));
                    ps2.Line1 = DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, A.FI.M(4422)), factor);
                    ps2.Line2 = DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, A.FI.M(5166)), factor);
                    ps2.Line3 = DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, A.FI.M(3645)), factor);
                    ps2.Line5 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, A.FI.M(4087));
                    ps2.Line6 = SpS2Line4();
                    double mty = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome, A.FI.M(10881));
                    // The spouse's taxable income is compared with this return's P428.Line3_3, so
                    // the threshold comes from the user's own ProcessP428 run.
                    if (mty > P428.Line3_3)
                    {
                        mty = DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, A.FI.M(3689)), 9.090909090909092);
                    }
                    ps2.Line8 = mty;
                    ps2.Line9 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, A.FI.M(7145)) +
                    spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, A.FI.M(3658)) +
                    spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, A.FI.M(4474)) +
                    spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, A.FI.M(4500)) +
                    spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, A.FI.M(4000)) +
                    spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, A.FI.M(11690));
                    return;
                }
            }
            ps2.Line1 = ps2.Line3 = ps2.Line4 = ps2.Line2 = ps2.Line5 = ps2.Line6 = ps2.Line8 = ps2.Line9 = 0;
        }

        protected override double L5864
        {
            get
            {
                // Returns the same PS2 value that ProcessP428 puts into Line26, but without the
                // bankruptcy proration.
                return GetValue(engMgr.DataCache.PS2, A.FI.M(4037));
            }
        }

        protected override void ProcessS2()
        {
            TaxDataRep.PS2Row ps2 = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;
            if (ps2 == null)
            {
                return;
            }

            // Spouse amounts are pulled only for linked returns. Unlinked returns keep their typed
            // PS2 inputs, and both cases then go through validation.
            if (engMgr.IsLinkedReturns)
            {
                TransferSpouseAmounts(ps2, true);
            }

            ValidateSpouseTransfer(ps2);
        }

        private void ValidateSpouseTransfer(TaxDataRep.PS2Row ps2)
        {
            string message;

            // When the user is not married, or the NETFILE column is checked, every PS2 line is
            // zeroed and the method returns. The not-married error is raised only when that column
            // is unchecked and some input was nonzero, in English or French text.
            if (!IsMaried || (IsChecked(engMgr.DataCache.NETFILE, A.FI.M(13276)))) // Marital status changed by user
            {
                if (!IsChecked(engMgr.DataCache.NETFILE, A.FI.M(13276))) // Marital status changed by user
                {
                    // Clears spouse inputs if married status is changed by user.
                    // #380321 - Spouse info is not auto cleared.
                    if (Nzero(ps2.Line1 + ps2.Line2 + ps2.Line3 + ps2.Line4 + ps2.Line5 + ps2.Line6) || Nzero(ps2.Line8 + ps2.Line9))
                    {
                        message = A.FI.M(1288175);
                        if (TaxEngineNLS.IsFrensh)
                        {
                            message = A.FI.M(1288218);
                        }

                        engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.NotMarried, message);
                    }
                }

                ps2.Line9 = ps2.Line8 = ps2.Line6 = ps2.Line5 = ps2.Line4 = ps2.Line3 = ps2.Line2 = ps2.Line1 = 0.0;
                ps2.Line11 = ps2.Line10 = ps2.Line7 = 0.0;

                return;
            }

            if (SpouseAge() >= 65 || GetString(userInfo, A.FI.M(13363)).Length == 0)
            { // Can claim
                if (ps2.Line2 > s2Value.line1Limit)
                {
                    ps2.Line2 = 0;
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, A.FI.M(100),
                     Convert.ToString(s2Value.line1Limit));
                }

                if (ps2.Line3 > SeniorSupplementAmount)
                {
                    ps2.Line3 = 0;
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, A.FI.M(100),
                     Convert.ToString((int)SeniorSupplementAmount));
                }
            }
            else
            {
                ps2.Line3 = ps2.Line2 = 0.0;
            }

            // An unlinked return always takes Line4 from UserSchedule2. Unlike the other lines,
            // Line4 is capped at 1000 without an error.
            if (!engMgr.IsLinkedReturns)
            {
                ps2.Line4 = GetValue(engMgr.DataCache.UserSchedule2, A.FI.M(4869));
            }

            if (ps2.Line4 > s2Value.line2Limit)
            {
                ps2.Line4 = s2Value.line2Limit;
            }

            // SpouseAge() returning 0 is treated like 18 or over, so it uses the 9060 limit.
            if (SpouseAge() < 18 && SpouseAge() != 0)
            {
                if (ps2.Line5 > PWS.Line5844_M2)
                {
                    ps2.Line5 = 0;
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, A.FI.M(100),
                     Convert.ToString((int)PWS.Line5844_M2)); // 18120
                }
            }
            else
            {
                if (ps2.Line5 > PWS.Line5844_M1)
                {
                    ps2.Line5 = 0;
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, A.FI.M(100),
                     Convert.ToString((int)PWS.Line5844_M1)); // 9060
                }
            }

            if (ps2.Line6 > s11Value.line17Max)
            {
                ps2.Line6 = 0;
                engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, A.FI.M(100),
                 Convert.ToString((int)s11Value.line17Max));
            }

            // Line7 totals the transferable amounts, Line10 = Sub(Line8, Line9), and the claim
            // Line11 = Sub(Line7, Line10).
            ps2.Line7 = ps2.Line1 + ps2.Line2 + ps2.Line3 + ps2.Line4 + ps2.Line5 + ps2.Line6;

            ps2.Line10 = Sub(ps2.Line8, ps2.Line9);

            ps2.Line11 = Sub(ps2.Line7, ps2.Line10);

            // Without the spouse-transfer claim every line is zeroed after validation, so the
            // errors above are still reported even then.
            if (!ClaimSpouseTransfer)
            {
                // Reset all dynamic values
                ps2.Line9 = ps2.Line8 = ps2.Line6 = ps2.Line5 = ps2.Line4 = ps2.Line3 = ps2.Line2 = ps2.Line1 = 0.0;
                ps2.Line11 = ps2.Line10 = ps2.Line7 = 0.0;
            }
        }

        /// <summary>
        /// Fills the T1237 row and sets P428.Line40 = P428.Line39 − tax on the reduced income
        /// (Line17) − 11% of the excluded part (Line16). When Line16 ≤ 0, both Line17 and Line30
        /// are 0, so Line40 is 0 minus Line29. ProcessP428 calls this before it computes Line41.
        /// </summary>
        private void ComputeT1237()
        {
            TaxDataRep.T1237Row t1237r = engMgr.DataCache.T1237.Rows[rowId] as TaxDataRep.T1237Row;
            // The Schedule 3 row is used below without a null check.
            TaxDataRep.UserSchedule3Row t3 = engMgr.DataCache.UserSchedule3.Rows[rowId] as TaxDataRep.UserSchedule3Row;

            int i, j;

            if (t1237r == null)
            {
                return;
            }

            // Clear hardcoded hidden inputs in T1237
            for (i = 1; i < 4; i++)
            {
                for (j = 18; j < 25; j++)
                {
                    if (j != 21)
                    { t1237r[A.FI.M(7557) + i + A.FI.M(11367) + j] = 0.0; }
                }
            }

            t1237r.Line2_19 = 43292;
            t1237r.Line2_23 = 4762;
            t1237r.Line3_19 = 123692;
            t1237r.Line3_23 = 15214;

            t1237r.Line1 = userTaxableIncome.Line260;

            t1237r.Line2 = t3.Line107 + t3.Line110 + t3.Line124;

            t1237r.Line7 = t3.Line173;

            t1237r.Line3 = GetValue(engMgr.DataCache.T2017, A.FI.M(14446)) +
                           GetValue(engMgr.DataCache.T2017, A.FI.M(14457));

            t1237r.Line4 = t1237r.Line2 + t1237r.Line3;

            t1237r.Line6 = t1237r.Line4 * .5;

            t1237r.Line8 = t1237r.Line6 + t1237r.Line7;

            t1237r.Line9 = userIncome.Line127;

            t1237r.Line10 = t1237r.Line7;

            t1237r.Line11 = t1237r.Line9 + t1237r.Line10;

            t1237r.Line12 = userTaxableIncome.Line253;

            t1237r.Line13 = t1237r.Line11 - t1237r.Line12;

            // Line14 is the lesser of the amounts in Line8 and Line13. Line15 is then taken off it
            // to give the excluded part, Line16.
            t1237r.Line14 = (t1237r.Line8 < t1237r.Line13) ? t1237r.Line8 : t1237r.Line13;

            t1237r.Line15 = userTaxableIncome.Line254;

            t1237r.Line16 = Sub(t1237r.Line14, t1237r.Line15);

            if (t1237r.Line16 <= 0.0)
            {
                t1237r.Line17 = 0.0;
                t1237r.Line30 = 0.0;
            }
            else
            {
                t1237r.Line17 = Sub(t1237r.Line1, t1237r.Line16);
                t1237r.Line30 = P428.Line39;
            }

            t1237r.Line25 = 0.0;

            // Same three-bracket calculation as P428.Line39, applied to Line17. Example: Line17 =
            // 30000 is at most 43292, so Line25 = (30000 − Line1_19) × .11 + Line1_23.
            if (t1237r.Line17 <= t1237r.Line2_19)
            {
                t1237r.Line1_18 = t1237r.Line17;
                t1237r.Line1_20 = t1237r.Line1_18 - t1237r.Line1_19;
                t1237r.Line1_22 = t1237r.Line1_20 * .11;
                t1237r.Line1_24 = t1237r.Line1_22 + t1237r.Line1_23;
                t1237r.Line25 = t1237r.Line1_24;
            }
            else if (t1237r.Line17 <= t1237r.Line3_19 && t1237r.Line17 > t1237r.Line2_19)
            {
                t1237r.Line2_18 = t1237r.Line17;
                t1237r.Line2_20 = t1237r.Line2_18 - t1237r.Line2_19;
                t1237r.Line2_22 = t1237r.Line2_20 * .13;
                t1237r.Line2_24 = t1237r.Line2_22 + t1237r.Line2_23;
                t1237r.Line25 = t1237r.Line2_24;
            }
            else
            {
                t1237r.Line3_18 = t1237r.Line17;
                t1237r.Line3_20 = t1237r.Line3_18 - t1237r.Line3_19;
                t1237r.Line3_22 = t1237r.Line3_20 * .15;
                t1237r.Line3_24 = t1237r.Line3_22 + t1237r.Line3_23;
                t1237r.Line25 = t1237r.Line3_24;
            }

            t1237r.Line26 = t1237r.Line16;

            t1237r.Line28 = t1237r.Line26 * .11;

            t1237r.Line29 = t1237r.Line25 + t1237r.Line28;

            t1237r.Line31 = t1237r.Line29;

            t1237r.Line32 = t1237r.Line30 - t1237r.Line31;

            P428.Line40 = t1237r.Line32;
        }

        /// <summary>
        /// Fills SKT1284 with the user's name and address and picks at most one of two fixed
        /// amounts. Line1 comes from the P2G match when Clm1 is claimed, and Line2 comes from the
        /// same match only when Line1 was not claimed. The results go to P428.Line63 and Line65.
        /// The SKT1284 row is used without a null check.
        /// </summary>
        private void ComputeT1284()
        {
            TaxDataRep.SKT1284Row skt1284 = engMgr.DataCache.SKT1284.Rows[rowId] as TaxDataRep.SKT1284Row;

            string fname = GetString(userInfo, A.FI.M(15164));
            skt1284.Name = GetString(userInfo, A.FI.M(72174)) +
                           (fname.Length == 0 ? A.FI.M(116) : A.FI.M(116) + fname + A.FI.M(116)) +
                           GetString(userInfo, A.FI.M(72193));

            skt1284.Adress = string.Empty;
            if (!userInfo.IsStreetNoNull())
            {
                skt1284.Adress = skt1284.Adress + userInfo.StreetNo + A.FI.M(14188);
            }
            if (!userInfo.IsCityNull())
            {
                skt1284.Adress = skt1284.Adress + userInfo.City + A.FI.M(116);
            }
            if (!userInfo.IsProvTerrNull())
            {
                skt1284.Adress = skt1284.Adress + userInfo.ProvTerr + A.FI.M(14188);
            }
            if (!userInfo.IsPostalCodeNull())
            {
                skt1284.Adress = skt1284.Adress + userInfo.PostalCode;
            }

            // If Clm1 and Clm2 both hold the same claim value, both are reset and T1284_ERR1 is
            // reported, so the two claims never proceed together.
            if (!skt1284.IsClm2Null())
            {
                if (skt1284.Clm2.Equals(A.FI.M(3044)))
                {
                    if (!skt1284.IsClm1Null())
                    {
                        if (skt1284.Clm1.Equals(A.FI.M(3044)))
                        {
                            skt1284.Clm2 = A.FI.M(6694);
                            skt1284.Clm1 = A.FI.M(6694);
                            engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.T1284_ERR1);
                        }
                    }
                }
            }

            // Check by student program
            bool bFirstTime = false;

            // bFirstTime is true only when P3A to P3D all equal the same value. In that case the
            // Line1 amounts are skipped.
            if (!skt1284.IsP3ANull())
            {
                if (skt1284.P3A.Equals(A.FI.M(467)))
                {
                    if (!skt1284.IsP3BNull())
                    {
                        if (skt1284.P3B.Equals(A.FI.M(467)))
                        {
                            if (!skt1284.IsP3CNull())
                            {
                                if (skt1284.P3C.Equals(A.FI.M(467)))
                                {
                                    if (!skt1284.IsP3DNull())
                                    {
                                        bFirstTime = skt1284.P3D.Equals(A.FI.M(467));
                                    }
                                    else
                                    {
                                        bFirstTime = false;
                                    }
                                }
                                else
                                {
                                    bFirstTime = false;
                                }
                            }
                            else
                            {
                                bFirstTime = false;
                            }
                        }
                        else
                        {
                            bFirstTime = false;
                        }
                    }
                    else
                    {
                        bFirstTime = false;
                    }
                }
                else
                {
                    bFirstTime = false;
                }
            }
            else
            {
                bFirstTime = false;
            }

            bool bCalcSchedule = !bFirstTime;

            skt1284.Line1 = skt1284.Line2 = 0.0;

            bool bLine1Claimed = false;

            if (bCalcSchedule)
            {
                if (!skt1284.IsClm1Null())
                {
                    // bLine1Claimed becomes true once Clm1 is claimed, even if P2G matches none of
                    // the four values, and that blocks the Line2 path.
                    if (skt1284.Clm1.Equals(A.FI.M(3044)))
                    {
                        bLine1Claimed = true;
                        if (!skt1284.IsP2GNull())
                        {
                            if (skt1284.P2G.Equals(A.FI.M(1288257)))
                            {
                                skt1284.Line1 = 148.5;
                            }
                            else if (skt1284.P2G.Equals(A.FI.M(1288266)))
                            {
                                skt1284.Line1 = 550.0;
                            }
                            else if (skt1284.P2G.Equals(A.FI.M(1288275)))
                            {
                                skt1284.Line1 = 990.0;
                            }
                            else if (skt1284.P2G.Equals(A.FI.M(1288284)))
                            {
                                skt1284.Line1 = 1375.0;
                            }
                        }
                    }
                }
            }

            // Line2 follows the same pattern with P4A and P4B as the test and smaller amounts (33,
            // 110, 165, 275 against 148.5, 550, 990, 1375).
            if (!bLine1Claimed)
            {
                if (!skt1284.IsP4ANull())
                {
                    if (skt1284.P4A.Equals(A.FI.M(467)))
                    {
                        if (!skt1284.IsP4BNull())
                        {
                            bFirstTime = skt1284.P4B.Equals(A.FI.M(467));
                        }
                        else
                        {
                            bFirstTime = false;
                        }
                    }
                    else
                    {
                        bFirstTime = false;
                    }
                }
                else
                {
                    bFirstTime = false;
                }

                bCalcSchedule = !bFirstTime;
                if (bCalcSchedule)
                {
                    if (!skt1284.IsClm2Null())
                    {
                        if (skt1284.Clm2.Equals(A.FI.M(3044)))
                        {
                            if (!skt1284.IsP2GNull())
                            {
                                if (skt1284.P2G.Equals(A.FI.M(1288257)))
                                {
                                    skt1284.Line2 = 33.0;
                                }
                                else if (skt1284.P2G.Equals(A.FI.M(1288266)))
                                {
                                    skt1284.Line2 = 110.0;
                                }
                                else if (skt1284.P2G.Equals(A.FI.M(1288275)))
                                {
                                    skt1284.Line2 = 165.0;
                                }
                                else if (skt1284.P2G.Equals(A.FI.M(1288284)))
                                {
                                    skt1284.Line2 = 275.0;
                                }
                            }
                        }
                    }
                }
            }

            P428.Line63 = skt1284.Line1;

            P428.Line65 = skt1284.Line2;
        }

        /// <summary>
        /// Routes a changed table: two table names run ProcessP428 and one runs ProcessP479. For
        /// the P479 column change on a linked return, the checkbox is copied to the spouse's
        /// engine. Anything else goes to the base handler.
        /// </summary>
        public override bool HandleProvincialTax(string tableName, string colName, int row)
        {
            if (tableName == A.FI.M(26199))
            {
                ProcessP428();
                return true;
            }

            if (tableName == A.FI.M(4969))
            {
                ProcessP428();
                return true;
            }

            if (tableName == A.FI.M(26108))
            {
                ProcessP479();
                return true;
            }

            if (tableName == A.FI.M(5051))
            {
                if (engMgr.IsLinkedReturns)
                {
                    if (colName.Equals(A.FI.M(7042)))
                    {
                        // Notifications are switched on so the spouse's engine reacts to SetData,
                        // and the earlier setting is restored afterwards.
                        bool sp = engMgr.EnableInMemDbNotification;
                        engMgr.EnableInMemDbNotification = true;

                        // When the user checks the column, the spouse gets the same mark and the
                        // user's child count is cleared. A value of 0 is also written to a column
                        // of the spouse's data. Unchecking sends the other value.
                        if (IsChecked(P479, A.FI.M(7042)))
                        {
                            engMgr.SpouseEngineMgr.SetData(A.FI.M(5051), A.FI.M(7042), A.FI.M(3044));
                            if (P428.Line14_1 != 0)
                            {
                                P428.Line14_1 = 0;
                            }
                            engMgr.SpouseEngineMgr.SetData(A.FI.M(15155), A.FI.M(36736), 0);
                        }
                        else
                        {
                            engMgr.SpouseEngineMgr.SetData(A.FI.M(5051), A.FI.M(7042), A.FI.M(6694));
                        }

                        engMgr.EnableInMemDbNotification = sp;
                    }
                }

                // After the copy, this branch hands off to the base handler using a different
                // table name from the one received.
                return base.HandleProvincialTax(A.FI.M(15155));
            }

            return base.HandleProvincialTax(tableName);
        }
    }
}
