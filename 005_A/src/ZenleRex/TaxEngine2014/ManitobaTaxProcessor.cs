/*
 * Computes provincial income tax and refundable credits for one return row. ProcessP428 taxes
 * taxable income across three brackets and totals the non-refundable amounts at the lowest rate.
 * NWM then walks the remaining tax down through TWM, BWM, KWM, AWM and EWM, in that order, into
 * userTaxResult.Line428. ProcessP479 builds the P479 and MB479A refundable credits into
 * userTaxResult.Line479, and reads the Line54 and Line56 values that TWM and KWM wrote during the
 * P428 pass. HandleProvincialTax routes table names to these two entry points, and the other
 * overrides feed rates, limits and spouse values to the base ProvincialTaxProcessor.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using static ZenleRex.TaxEngine2014.TaxDataRep;

namespace ZenleRex.TaxEngine2014
{
    public class ManitobaTaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// Each of these six overrides hands the base worksheet one of the static limits below. The
        /// pairing follows list order, not the digits in the names, so PWSLine5808_1 yields
        /// Line5820_1 (3728) and PWSLine5848_1 yields Line5872_1_1 (6180).
        /// </summary>
        protected override double PWSLine5808_1 { get { return Line5820_1; } }
        protected override double PWSLine5808_3 { get { return Line5840_1; } }
        protected override double PWSLine5816_1 { get { return Line5848_1; } }
        protected override double PWSLine5820_1 { get { return Line5872_1; } }
        protected override double PWSLine5840_1 { get { return Line5872_23; } }
        protected override double PWSLine5848_1 { get { return Line5872_1_1; } }

        /// <summary>
        /// Re-entry guard for the linked-return checkbox sync in ProcessP479. It is cleared while
        /// the spouse engine's SetData calls run, so a pass that reaches that block in the meantime
        /// does not push a change back to the spouse.
        /// </summary>
        private bool spCheckWork = true;

        //limits
        private static double Line5808_1 = 9134;
        /// <summary>
        /// Same 9134 as Line5808_1, which ProcessP428 prorates into P428.Line9. This one seeds
        /// P428.Line10_1, which is prorated by ProrateFactor only when the return is not bankrupt.
        /// </summary>
        private static double Line5808_3 = 9134;
        /// <summary>
        /// ProcessP428 caps the user-entered P428.Line64 at this 1800 before subtracting it for
        /// Line67.
        /// </summary>
        private static double Line5816_1 = 1800;
        private static double Line5820_1 = 3728;
        private static double Line5840_1 = 27749;
        private static double Line5848_1 = 9134;
        /// <summary>
        /// The fields from here on, together with Line5820_1 and Line5840_1 above, reach the
        /// calculation only through the PWS overrides at the top of the class.
        /// </summary>
        private static double Line5872_1 = 8720;
        private static double Line5872_23 = 15917;
        private static double Line5872_1_1 = 6180;


        /// <summary>
        /// Seeds the base class's political-contribution table, worksheet limits and schedule
        /// values with fixed figures before any processing runs. P428.Line38 starts at 0, so Line39
        /// equals Line37 until the T1206LineCol3 setter writes a value.
        /// </summary>
        public ManitobaTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber) : base(currentEngineMgr, rowNumber)
        {
            politicalContib.limitcontrib= 1275;
            politicalContib.limitclaim = 650;
            politicalContib.col12 = 0;
            politicalContib.col14 = 0.75;
            politicalContib.col16 = 0;
            politicalContib.col22 = 400;
            politicalContib.col24 = 0.5;
            politicalContib.col26 = 300;
            politicalContib.col32 = 750;
            politicalContib.col34 = 0.3333;
            politicalContib.col36 = 475;


            PWS.Line5808_5 = 0.15; //base credit percent
            line5820Limit = 3605;
            line5840Limit = 3605;
            PWS.Line5844_1 = 3605;
            PWS.Line5844_3 = 2112;
            // For filers under 18, a positive PWS.Line5844_5 is increased by M1 and capped at M2.
            // For example, 2000 gives 8180, while 5000 gives 11180, which is cut to 9785.
            PWS.Line5844_M1 = 6180;
            PWS.Line5844_M2 = 9785;
            // Cap on ProcessP428's Line26, which is otherwise 3% of net income. For example, 40000
            // gives 1200, while 80000 gives 2400, which is cut to 1728.
            PWS.Line5872_2M = 1728;
            PWS.Line5872_3M = 100000000;

            s2Value.netIncomeLimit = 27749;
            s2Value.line1Limit = 3728;            
            // line2Limit is also used by ProcessP428 to cap P428.Line17, copied from federal
            // Line314, at 1000.
            s2Value.line2Limit = 1000;

            s11Value.line3Base = 120;
            s11Value.line4Base = 400;
            s11Value.line17Max = 5000; //max cap

            P428.Line38 = 0;
        }


        /// <summary>
        /// clear all input fields for the province
        /// </summary>
        public override void ClearInputFields()
        {
            // Override strings are emptied and numeric user entries for P428 and P479 go back to
            // 0, so the next processing pass starts from computed values.
            P428.L5833Over = string.Empty;
            P428.L5820Over = string.Empty;
            P428.L5840Over = string.Empty;
            P428.L5848Over = string.Empty;

            //MB428 related
            P428.Line52_1 = 0;
            P428.Line53_1 = 0;
            P428.Line54_1 = 0;
            P428.Line64 = 0;
            P428.Line70 = 0;

            //MB479 related
            P479.check1 = NonString;
            P479.check2 = NonString;
            P479.check3 = NonString;
            P479.check4 = NonString;
            P479.Line11_1 = 0;
            P479.Line12_1 = 0;
            P479.Line13_1 = 0;
            P479.Line17_1 = 0;
            P479.Line18 = 0;
            P479.Line19 = 0;
            P479.Line30_1 = 0;
            P479.Line36 = 0;
            P479.Line42 = 0;
            P479.Line46 = 0;
            P479.Line47 = 0;
            // Resets to 1, not 0. ProcessP479 multiplies Line39 by this value for Line41, so 1
            // leaves Line41 equal to Line39, while 0 would zero Line41 and make Line40 read 101.
            P479.Line40MB0 = 1;
            P479.Line40MB1 = string.Empty;
            P479.Addr1 = string.Empty;
            P479.Addr2 = string.Empty;
            P479.Addr3 = string.Empty;
            P479.Line50 = 0.0;

            // Assigns through the Line5860 property, which clears P428.Line23.
            Line5860 = 0;

            // When no PS2 row exists for this row id, the PS2 lines and the T1163 clearing are
            // skipped; every field above has already been reset by then.
            PS2Row ps2 = engMgr.DataCache.PS2.Rows[rowId] as PS2Row;
            if (ps2 == null)
                return;
            ps2.Line7 = ps2.Line6 = ps2.Line4 = ps2.Line3 = ps2.Line2 = ps2.Line1 = 0;
            ps2.Line9 = ps2.Line8 = ps2.Line5 = 0;
            ClearT1163();
        }

        /// <summary>
        /// Picks the bracket percent by comparing P428.Line1 with the thresholds that ProcessP428
        /// stores (31000 and 67000), then adds the base class's rate for netinc. For example, a
        /// Line1 of 50000 gives 12.75 plus the base value. It reads whatever Line1 and the
        /// thresholds held after the last ProcessP428 run.
        /// </summary>
        protected override double MarginalRate(double netinc)
        {
            double taxRate,  bpaRate;
            if (P428.Line1 <= P428.Line3_3)
                taxRate = 10.8;
            else if (P428.Line1 <= P428.Line4_3)
            {
                if (P428.Line1 > P428.Line3_3)
                    taxRate = 12.75;
                else
                    taxRate = 17.4;
            }
            else
                taxRate = 17.4;
            bpaRate = base.MarginalRate(netinc);
            return taxRate + bpaRate;
        }

        public override double Line5860
        {
            get { return P428.Line23; }
            set { P428.Line23 = value; }
        }

        public override string ProvSymbol
        {
            get { return "mb"; }
        }

        protected override string ProvNetfile
        {
            get { return "06"; }
        }

        protected override double PoliticalContribution
        {
            get { return P428.Polit; }
        }

        /// <summary>
        /// Extends the base warning list. If P428.Line19 is non-zero while either P479.Line11_1 or
        /// the MB428A L6072 count is 0, it adds the disabled-credit warning. If P428.L5839 is zero
        /// while federal Line365 is not, it adds the fitness-credit warning.
        /// </summary>
        protected override StringCollection NetfileWarnings
        {
            get
            {
                MB428ARow mb428a = engMgr.DataCache.MB428A.Rows[rowId] as MB428ARow;
                StringCollection ret = base.NetfileWarnings;
                if (Nzero(P428.Line19))
                {
                    if (P479.Line11_1 == 0 || mb428a.L6072 == 0)
                        ret.Add(TaxEngineNLS.ErrorMessage(MSGID.MB479DisabledCredit));
                }
                if (Zero(P428.L5839))
                {
                        if (Nzero(userFederalTax.Line365))
                            ret.Add(TaxEngineNLS.ErrorMessage(MSGID.MB48FitnessCredit));
                }
                return ret;
            }
        }

        /// <summary>
        /// Extends the base error list with cross-checks. A non-zero L6145 clashes with a
        /// P428.Line76 amount, and L6145 may not exceed Schedule 11 Line2. A P479.Line52 amount
        /// needs some income on Line122, 135N or 137N. L6136 and L6132 need Line141N income, and
        /// L6136 is also accepted when Line122 is non-zero.
        /// </summary>
        protected override StringCollection NetfileErrors
        {
            get
            {
                MB479ARow MB479A = engMgr.DataCache.MB479A.Rows[rowId] as MB479ARow;
                MBT4164Row mbt4164 = engMgr.DataCache.MBT4164.Rows[rowId] as MBT4164Row;
                MBT1256_2Row mbt12562 = engMgr.DataCache.MBT1256_2.Rows[rowId] as MBT1256_2Row;
                StringCollection ret = base.NetfileErrors;
                if (Nzero(MB479A.L6145))
                {
                    if (Nzero(P428.Line76))
                        ret.Add(TaxEngineNLS.ErrorMessage(MSGID.MBL6145_6086_SANITY));
                }
                if (MB479A.L6145 > userSchedule11.Line2)
                    ret.Add(TaxEngineNLS.ErrorMessage(MSGID.MBL6145_SANITY));
                if (Nzero(P479.Line52))
                {
                    if (Zero(userIncome.Line122+userIncome.Line135N+userIncome.Line137N))
                        ret.Add(TaxEngineNLS.ErrorMessage(MSGID.MBL6148_SANITY));
                }
                if (MB479A.L6136 > 0)
                {
                    if (Zero(userIncome.Line122))
                    {
                        if(Zero(userIncome.Line141N))
                            ret.Add(TaxEngineNLS.ErrorMessage(MSGID.MBL6136));
                    }
                }
                if (mbt4164.L6132 > 0)
                {
                    if (Zero(userIncome.Line141N))
                        ret.Add(TaxEngineNLS.ErrorMessage(MSGID.MBL6132));
                }
                return ret;
            }
        }

        protected override double AdoptionExpenseMax
        {
            get { return TaxGlobalContants.AdoptionExpMBMax; }
        }

        protected override bool PromptForSPUCCB
        {
            get { return IsChecked(P479, "check13"); }
        }

        /// <summary>
        /// Touches only check1. Unclaiming writes an empty string, unlike ClaimProvSpousalCredits,
        /// which writes NonString.
        /// </summary>
        public override void ClaimCredits(bool claim)
        {
            if (claim)
                P479.check1 = "2";
            else
                P479.check1 = "";
        }

        /// <summary>
        /// The T1206 properties feed the base T1206 processing. 0.174 is the rate ProcessP428 uses
        /// for its third bracket, and Col4 and Col5 are the same 0.08 and 0.0083 passed to
        /// DoDividentTaxCredit. The Col3 setter lands in P428.Line38, which ProcessP428 adds to
        /// Line37 for Line39.
        /// </summary>
        protected override double T1206LineCol2
        {
            get { return 0.174; }
        }

        protected override double T1206LineCol3
        {
            set { P428.Line38 = value; }
        }

        protected override double T1206LineCol4
        {
            get { return 0.08; }
        }

        protected override double T1206LineCol5
        {
            get { return 0.0083; }
        }

        protected override double T1206LineCol6
        {
            get { return P428.Line68; }
        }
        protected override double T1206LineCol7
        {
            get { return userTaxResult.Line428; }
        }
        protected override double RC359_PROV_PER
        {
            get { return 46.4; }
        }
        /// <summary>
        /// Reads the spouse's P428 Line1 from the spouse engine, so the result reflects the
        /// spouse's last P428 pass.
        /// </summary>
        protected override double SpS2Line1()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428,
                P428Col.Line1);
        }

        protected override double SpS2Line3()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428,
                P428Col.Line4_3);
        }
        /// <summary>
        /// When the spouse's taxable income is above this return's first threshold, it returns the
        /// spouse's Line37 multiplied by 9.25925925925926. That factor undoes a 0.108
        /// multiplication: a Line37 of 3348 gives back 31000. Otherwise it returns the spouse's
        /// taxable income itself.
        /// </summary>
        protected override double SpS2Line6()
        {
            double spouseTax330 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome,
                UserTaxableIncomeCol.Line260);
            if (spouseTax330 > P428.Line3_3)
                return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line37"), 9.25925925925926);
            return spouseTax330;
        }

        /// <summary>
        /// Sums the spouse's provincial credit lines, the two string-named P428 columns taken as
        /// given, federal Line365 and Line317, and RC269 Line370, each read from the spouse engine.
        /// </summary>
        protected override double SpS2Line7()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "0011") +
                 spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, P428Col.Line19_L5848) +
                 spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, P428Col.Line13_L5840) +
                 spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, P428Col.Line20_L6846) +
                 spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, P428Col.L6870_L6846) +
                 spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, P428Col.L6870_L6847) +
            spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "0018") +
                 spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, UserFederalTaxCol.Line365) +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, UserFederalTaxCol.Line317) +
            spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, RC269Col.Line370);
        }
        /// <summary>
        /// Works on a freshly fetched P479 row. When both ClmIntr and pst hold values, checkbox 040
        /// alone decides: the four checks are set to "2" and pst is cleared, or the reverse. The
        /// claim argument is then ignored because of the early return. Only when either field is
        /// null does claim drive the four checks.
        /// </summary>
        public override void ClaimProvSpousalCredits(bool claim)
        {
            P479Row P479 = engMgr.DataCache.P479.Rows[rowId] as P479Row;
            if (!P479.IsClmIntrNull())
            {
                if (!P479.IspstNull())
                {
                    if (IsChecked(P479, "040"))
                    {
                        P479.check1 = "2";
                        P479.check2 = "2";
                        P479.check3 = "2";
                        P479.check4 = "2";
                        P479.pst = "";
                    }
                    else
                    {
                        P479.check1 = NonString;
                        P479.check2 = NonString;
                        P479.check3 = NonString;
                        P479.check4 = NonString;
                        P479.pst = "2";
                    }
                    return;
                }
            }
            if (claim)
            {
                P479.check1 ="2";
                P479.check2 = "2";
                P479.check3 = "2";
                P479.check4 = "2";
            }
            else
            {
                P479.check1 = NonString;
                P479.check2 = NonString;
                P479.check3 = NonString;
                P479.check4 = NonString;
            }
        }

        protected override double S11Line8()
        {
            double S11Line8 = 0;
            for (int i = 9; i <= 20; ++i)
                S11Line8 += GetValue("UserSchedule11", "Line" + i);
            S11Line8 += P428.L5833;
            S11Line8 += P428.L5839;
            S11Line8 += GetValue("UserFederalTax", "Line365");
            S11Line8 += userFederalTax.Line317;
            S11Line8 += userFederalTax.Line370;
            return S11Line8;
        }

        /// <summary>
        /// Above the 31000 threshold this returns Line37 × 9.25925925925926, the taxable income
        /// that would produce Line37 at 0.108. For example, Line260 of 40000 gives Line37 of
        /// 4495.5, which scales to about 41625. At or below the threshold it returns Line260
        /// unchanged.
        /// </summary>
        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                if (userTaxableIncome.Line260 > P428.Line3_3)
                    return DolMultiply(P428.Line37, 9.25925925925926);
                return userTaxableIncome.Line260;
            }
        }

        /// <summary>
        /// Builds the MB428A credit and leaves its result in P428.L6147 for ProcessP428. Four fixed
        /// 2065 amounts apply to the filer, a spouse, an eligible dependant and age 65 or over. Two
        /// worksheet-driven amounts fill L6070 and L6071. Counts in L6072, L6074 and L6076 are each
        /// multiplied by 2752.
        /// </summary>
        private void VWM()
        {
            MB428ARow MB428A = engMgr.DataCache.MB428A.Rows[rowId] as MB428ARow;
            if (MB428A == null) return;
            MB428A.Line1 = 2065;
            // The spouse amount needs marriage plus either the Netfile check or a non-zero
            // P428.Line11. Line11 comes from the current ProcessP428 pass, which has already set
            // it before calling VWM.
            if (IsMaried && (IsChecked(MB428A, CommonGui_MB.Netfile) || Nzero(P428.Line11)))
                MB428A.Line2 = 2065;
            else
                MB428A.Line2 = 0.0;
            if (CanClainEligibleDependant)
                MB428A.Line3 = 2065;
            else
                MB428A.Line3 = 0.0;
            if (UserAge() >= 65)
                MB428A.Line4 = 2065;
            else
                MB428A.Line4 = 0.0;
            //step 5
            double amount = GetMultiValue("UserFederalWorksheet", "cot4");
            // L6070 gets 2065 only when cot4 is positive and exceeds Line13200. A zero or negative
            // cot4 zeroes it.
            if (amount > 0)
            {
                if (amount > GetMultiValue("UserFederalWorksheet", "Line13200"))
                    MB428A.L6070 = 2065;
                else
                    MB428A.L6070 = 0.0;
            }
            else
                MB428A.L6070 = 0.0;
            //step 6
            amount = GetMultiValue("UserFederalWorksheet", "cot7");
            // L6071 gets 2752 only when cot7 is positive. The comparison that follows uses
            // Line8200 against caat9, not cot7 itself.
            if (amount > 0)
            {
                if (GetMultiValue("UserFederalWorksheet", "Line8200") > GetMultiValue("UserFederalWorksheet", "caat9"))
                    MB428A.L6071 = 2752;
                else
                    MB428A.L6071 = 0.0;
            }
            else
                MB428A.L6071 = 0.0;
            // L6076 is recounted from the dependant rows only on linked returns. Otherwise the
            // stored count is used as it is.
            if (engMgr.IsLinkedReturns)
                YWM(MB428A);
            // Counts become dollars, so an L6076 of 2 gives Line9 of 5504.
            MB428A.Line7 = DolMultiply(MB428A.L6072, 2752);
            MB428A.Line8 = DolMultiply(MB428A.L6074, 2752);
            MB428A.Line9 = DolMultiply(MB428A.L6076, 2752);
            MB428A.Line10 = MB428A.Line1 + MB428A.Line2 + MB428A.Line3 + MB428A.Line4 + MB428A.L6070 + MB428A.L6071 + MB428A.Line7 + MB428A.Line8 + MB428A.Line9;
            double netincome = userNetIncome.Line236;
            // For a bankrupt return, post-bankruptcy income joins net income before the 9%
            // reduction.
            if (engMgr.IsBankrupt)
                netincome += userInfo.PostBankruptInc;
            MB428A.Line11 = DolMultiply(netincome, 0.09);
            MB428A.Line12 = Sub(MB428A.Line10, MB428A.Line11);
            // Example: a single filer under 65 with nothing else claimed has Line10 of 2065. With
            // net income of 15000, Line11 is 1350 and Line12 is 715, before ProrateFactor is
            // applied.
            MB428A.Line12 *= ProrateFactor;
            P428.L6147 = MB428A.Line12;
        }
        /// <summary>
        /// Runs the base worksheet first, because the PWS values it fills feed the lines below. The
        /// bracket tax goes to Line37, the credit total to Line30, and the credits at 0.108 to
        /// Line32 onward. NWM runs twice, around the foreign tax calculation, and P428.Line68
        /// changes between the two passes. OWM and ProcessTaxResult run last.
        /// </summary>
        protected override void ProcessP428()
        {
            ProcessWorkSheet();
            P428Row P428 = engMgr.DataCache.P428.Rows[rowId] as P428Row;
            if (P428 == null)
                return;
            // Zeroes columns 2, 3, 4, 6, 7 and 8 of the three bracket rows; column 5 is left
            // alone. Only the bracket picked below then holds figures. The thresholds and base
            // taxes cleared here are written back straight after.
            for (int wsNum = 2; wsNum < 5; ++wsNum)
            {
                for (int lNum = 2; lNum < 9; ++lNum)
                {
                    if (lNum != 5)
                        P428["Line" + wsNum + "_" + lNum] = 0.0;
                }
            }

            // Thresholds and base taxes: 3348 is 31000 × 0.108, and 7938 is 3348 plus 36000 ×
            // 0.1275, the tax owed at each threshold.
            P428.Line3_3 = 31000;
            P428.Line3_7 = 3348;

            P428.Line4_3 = 67000;
            P428.Line4_7 = 7938;

            bool BankruptIsTrue = engMgr.IsBankrupt;
            double BankRuptyfactor = 1, Yearfactor = 1;
            // The bankruptcy factor stays 1 unless the return is bankrupt. Yearfactor is always
            // ProrateFactor.
            if (BankruptIsTrue) BankRuptyfactor = ProrateBankRuptFactor;
            Yearfactor = ProrateFactor;

            // Example: with a ProrateFactor of 0.5, the 9134 base amount becomes 4567.
            P428.Line9 = DolMultiply(Line5808_1, Yearfactor);
            double rs;
            double amount = 0.0;
            P428.Line1 = userTaxableIncome.Line260;
            P428.Line10 = PWS.Line5808_7;
            P428.Line12 = PWS.Line5816_3;
            P428.Line12 = DolMultiply(P428.Line12, BankRuptyfactor);
            //step 4
            if(!IsChecked(P428, "CHECK14"))
            {
                // While CHECK14 is unchecked, Line13 follows the worksheet value PWS.Line5820_5.
                // When checked, a user amount stands but is cut to that value, except while
                // engMgr.Loading, when the stored entry is kept.
                if (!DblEqual(P428.Line13, PWS.Line5820_5))
                    P428.Line13 = PWS.Line5820_5;
            }
            else
            {
               if (P428.Line13 > PWS.Line5820_5 && (! engMgr.Loading))
                        P428.Line13 = PWS.Line5820_5;
            }

            //step 5
            if (!IsChecked(P428, "CHECK24"))
            {
                // Same rule as Line13, here for Line18 with CHECK24 and PWS.Line5840_5.
                if (!DblEqual(P428.Line18, PWS.Line5840_5))
                    P428.Line18 = PWS.Line5840_5;
            }
            else
            {
                if (P428.Line18 > PWS.Line5840_5 && engMgr.Loading == false)
                    P428.Line18 = PWS.Line5840_5;
            }

            //step 7 
            if (UserAge() < 18)
            {
                // Under 18, a positive worksheet amount plus 6180 is capped at 9785. Zero or less
                // gives no amount.
                amount = PWS.Line5844_5;
                if (amount > 0)
                {
                    amount += PWS.Line5844_M1;
                    P428.Line19 = (amount > PWS.Line5844_M2 ? PWS.Line5844_M2 : amount);
                }
                else
                    P428.Line19 = 0.0;
            }
            else
            {
                // At 18 or older, the full 6180 applies whenever federal Line316 is positive.
                if (userFederalTax.Line316 > 0)
                    P428.Line19 = PWS.Line5844_M1;
                else
                    P428.Line19 = 0.0;
            }
            // Line19 is prorated by the bankruptcy factor in both age branches.
            P428.Line19 = DolMultiply(P428.Line19, ProrateBankRuptFactor);
            //step 8
            if (!IsChecked(P428, "CHECK43"))
            {
                // Same rule as Line13, here for Line20 with CHECK43 and PWS.Line5848_9.
                if (!DblEqual(P428.Line20, PWS.Line5848_9))
                    P428.Line20 = PWS.Line5848_9;
            }
            else
            {
                if ((P428.Line20 > PWS.Line5848_9) && (engMgr.Loading == false))
                    P428.Line20 = PWS.Line5848_9;
            }
            P428.Line28 = PWS.Line5872_3;

            P428.Line14 = userFederalTax.Line308;
            P428.Line15 = userFederalTax.Line310;
            P428.Line16 = userFederalTax.Line312;
            P428.Line17 = userFederalTax.Line314;
            // Federal Line314 is copied but capped at 1000; for example, 1500 becomes 1000.
            if (P428.Line17 > s2Value.line2Limit)
                P428.Line17 = s2Value.line2Limit;
            P428.Line21 = userFederalTax.Line319;
            P428.Line22 = GetValue(engMgr.DataCache.PS11, PS11Col.Line34);
            // PS2 Line7 is prorated by ProrateFactor only for bankrupt returns. Otherwise it is
            // multiplied by 1.
            P428.Line24 = DolMultiply(GetValue(engMgr.DataCache.PS2, PS2Col.Line7), (!engMgr.IsBankrupt?1:Yearfactor));

            P428.Line33_1 = GetValue(engMgr.DataCache.UserSchedule9, USchedule9Col.Line22N_7);
            P428.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, USchedule9Col.Line22N_13);

            // Examples: 20000 gives 2160 (Line2_3 and Line2_7 are 0 after the clearing loop).
            // 50000 gives 19000 × 0.1275 + 3348 = 5770.5. 80000 gives 13000 × 0.174 + 7938 =
            // 10200.
            if (P428.Line1 <= P428.Line3_3)
            {
                P428.Line2_2 = P428.Line1; 
                P428.Line2_4 = P428.Line2_2 - P428.Line2_3 ;
                P428.Line2_6 = DolMultiply(P428.Line2_4, 0.108);
                P428.Line2_8 = P428.Line2_6 + P428.Line2_7;
                P428.Line37 = P428.Line2_8;
            }
            else if (P428.Line1 <= P428.Line4_3)
            {
                if (P428.Line1 > P428.Line3_3)
                {
                    P428.Line3_2 = P428.Line1; 
                    P428.Line3_4 = P428.Line3_2 - P428.Line3_3;
                    P428.Line3_6 = DolMultiply(P428.Line3_4, 0.1275);
                    P428.Line3_8 = P428.Line3_6 + P428.Line3_7;
                    P428.Line37 = P428.Line3_8;
                }
                else
                {
                    P428.Line4_2 = P428.Line1; 
                    P428.Line4_4 = P428.Line4_2 - P428.Line4_3;
                    P428.Line4_6 = DolMultiply(P428.Line4_4, 0.174);
                    P428.Line4_8 = P428.Line4_6 + P428.Line4_7;
                    P428.Line37 = P428.Line4_8;
                }
            }
            else
            {
                P428.Line4_2 = P428.Line1;
                P428.Line4_4 = P428.Line4_2 - P428.Line4_3;
                P428.Line4_6 = DolMultiply(P428.Line4_4, 0.174);
                P428.Line4_8 = P428.Line4_6 + P428.Line4_7;
                P428.Line37 = P428.Line4_8;
            }

            // A bankrupt return keeps the full 9134 here and prorates Line11 after the spouse's
            // income is subtracted.
            if (!BankruptIsTrue)
                P428.Line10_1 = DolMultiply(Line5808_3, Yearfactor);
            else
                P428.Line10_1 = Line5808_3;
            if (IsMaried)
            {
                // The spouse's income from federal Line303_4 is subtracted from the 9134 base. For
                // example, 3000 leaves 6134. The result is zeroed when ClaimSpouseAmount is false.
                P428.Line10_2 = userFederalTax.Line303_4; 
                P428.Line11 = P428.Line10_3 = Sub(P428.Line10_1, P428.Line10_2);
                if (BankruptIsTrue)
                    P428.Line11 = DolMultiply(P428.Line10_3, Yearfactor);
                if (ClaimSpouseAmount == false)
                    P428.Line11 = 0.0;                
            }
            else
                P428.Line11 = P428.Line10_3 = P428.Line10_2 = 0.0;
            // The spouse amount (Line11) and the Line12 amount are kept mutually exclusive. Line11
            // is dropped only when Line12 is larger and federal Line305 exceeds Line303; in every
            // other case Line12 is dropped.
            if (P428.Line12 > P428.Line11 && userFederalTax.Line305 > userFederalTax.Line303)
                P428.Line11 = 0.0;
            else
                P428.Line12 = 0.0;

            amount = PWS.Line5872_2M;
            rs = userNetIncome.Line236 * 0.03;
            P428.Line26 = (rs < amount ? rs : amount);
            P428.Line25 = userFederalTax.Line330;
            P428.Line27 = Sub(P428.Line25, P428.Line26);
            P428.Line29 = P428.Line27 + P428.Line28;

            // Adoption expenses are set through SetL5833 with in-memory notifications forced on
            // and then restored. On linked returns, the partner whose income is not higher gets 0.
            if (!IsChecked(P428, P428Col.Chk43) || !IsMaried)
            {
                bool tmpEnableInMemDbNotification = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                SetL5833(P428, GetProvAdoptionExpenses());

                if (engMgr.IsLinkedReturns && MyIncMoreSpInc == false)
                    SetL5833(P428, 0.0);
                engMgr.EnableInMemDbNotification = tmpEnableInMemDbNotification;
            }

            // Unless Chk54 is checked, L5839 mirrors federal Line365, which the netfile warning
            // compares against.
            if (!IsChecked(P428, P428Col.Chk54))
                P428.L5839 = userFederalTax.Line365;

            // Line30 is the credit base. Every amount from Line9 onward, plus federal Line317 and
            // Line370 and Schedule 11 Line26, is added, and all are then credited at 0.108.
            amount = P428.Line9;
            amount += P428.Line10;
            amount += P428.Line11;
            amount += P428.Line12;
            amount += P428.Line13;
            amount += P428.Line14;
            amount += P428.Line15;
            amount += P428.Line16;
            amount += P428.L5833;
            amount += userFederalTax.Line317;
            amount += userFederalTax.Line370;
            amount += P428.L5839;
            amount += P428.Line17;
            amount += P428.Line18;
            amount += P428.Line19;
            amount += P428.Line20;
            amount += P428.Line21;
            amount += P428.Line22;
            amount += P428.L5860_1;
            amount += P428.Line24;
            amount += P428.Line29;
            // VWM must run before the next line, because it is what writes P428.L6147.
            VWM();
            amount += P428.L6147;
            amount += GetValue("UserSchedule11", "Line26");
            P428.Line30 = amount;
            // Line33_1 and Line34_1 come from Schedule 9 and are credited at the first and third
            // bracket rates, 0.108 and 0.174.
            P428.Line32 = DolMultiply(amount, 0.108);
            P428.Line33 = DolMultiply(P428.Line33_1, 0.108);
            P428.Line34 = DolMultiply(P428.Line34_1, 0.174);
            P428.Line35 = P428.Line33 + P428.Line34;
            P428.Line40 = P428.Line36 = P428.Line32 + P428.Line35;
            P428.Line39 = P428.Line37 + P428.Line38;
            P428.Line42_1 = userNetFederalTax.Line426;
            P428.Line43_1 = userNetFederalTax.Line427;
            // The dividend credit uses 0.08 and 0.0083, the same rates reported through
            // T1206LineCol4 and T1206LineCol5.
            P428.Line41 = DoDividentTaxCredit(0.08, 0.0083);
            P428.Line42 = DolMultiply(P428.Line42_1, 0.5);
            P428.Line43 = DolMultiply(P428.Line43_1, 0.5);
            P428.Line44 = P428.Line40 + P428.Line41 + P428.Line42 + P428.Line43;
            // Tax less all non-refundable credits. Line46 then adds half of the RC262 difference,
            // but only when RC262 L5473_6 is non-zero.
            P428.Line45 = Sub(P428.Line39, P428.Line44);
            if (Nzero(GetValue("RC262", RC262Col.L5473_6)))
                P428.Line46_1 = Sub(GetValue("RC262", RC262Col.L5404_9), GetValue("RC262", RC262Col.L5405_1));
            else
                P428.Line46_1 = 0.0;
            P428.Line46 = DolMultiply(P428.Line46_1, 0.5);
            P428.Line47 = P428.Line45 + P428.Line46;
            P428.Line62 = PWS.Line20;
            P428.Line63 = Sub(P428.Line47, P428.Line62);
            if (P428.Line64 > Line5816_1)
                P428.Line64 = Line5816_1;
            P428.Line67 = Sub(P428.Line63, P428.Line64);
            // Line68 is 0 on the first NWM pass. That pass gives Line77, which is passed to
            // ProvincialForeignTax unless RC262 L5473_6 is set, in which case 0 is passed.
            P428.Line68 = 0.0;
            NWM(P428);
            if (Nzero(GetValue("RC262", RC262Col.L5473_6)))
                ProvincialForeignTax(0);
            else
                ProvincialForeignTax(P428.Line77);
            // The second pass subtracts the T1206PROV L5404_3 amount as Line68 and recomputes
            // every later line and userTaxResult.Line428.
            P428.Line68 = GetValue("T1206PROV", T1206ProvCol.L5404_3);
            NWM(P428);
            // ProcessT1206 runs only for filers aged 17 or under, after Line428 is final, and can
            // set P428.Line38 through the T1206LineCol3 setter.
            if (UserAge() <= 17)
                ProcessT1206();

            OWM();
            ProcessTaxResult();
        }

        /// <summary>
        /// Each step subtracts a credit from the running balance. Every helper reads the balance
        /// left before its own credit (TWM reads Line69, BWM reads Line71, KWM reads Line73, AWM
        /// reads Line75, EWM reads Line77) and limits its credit to it. Reordering the calls would
        /// change every later line.
        /// </summary>
        private void NWM(P428Row C)
        {
            C.Line69 = Sub(C.Line67, C.Line68);
            TWM();
            // After TWM, Line70 is cut to 9000, and Line72 below is cut to 45000 after BWM.
            if (C.Line70 > 9000)
                C.Line70 = 9000;
            C.Line71 = Sub(C.Line69, C.Line70);
            BWM();
            if (C.Line72 > 45000)
                C.Line72 = 45000;
            C.Line73 = Sub(C.Line71, C.Line72);
            KWM();
            C.Line75 = Sub(C.Line73, C.Line74);

            AWM();
            C.Line77 = Sub(C.Line75, C.Line76);

            EWM();
            // The last balance, less the EWM credit, becomes the provincial tax result.
            userTaxResult.Line428 = Sub(C.Line77, C.Line78);
        }

        //fill in dependant children
        private void OWM()
        {
            // Copies up to four dependants into the MBDep slots 1 to 4. A dependant qualifies with
            // an eight-character dob whose first four characters, as a year, are within 18 years
            // of TAX_YEAR, and with no address. The slot number advances only when a child is
            // written, and children past the fourth are ignored.
            MBDepRow MBDep = engMgr.DataCache.MBDep.Rows[rowId] as MBDepRow;
            if (MBDep == null)
                return;
            int depIndex = 1;
            foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
            {
                DependantRow depend = row as DependantRow;
                if (depend.IsdobNull() == false)
                {
                    if (depend.dob.Length == 8)
                    {
                        int year = Convert.ToInt32(depend.dob.Substring(0, 4));
                        if ((TaxEngineManager.TAX_YEAR - year) <= 18)
                        {
                            if (depIndex <= 4)
                            {
                                if (depend.IsaddrNull() == false && depend.addr.Length != 0)
                                    continue; //if child has addr, then child parent should not be childcare

                                string suff = Convert.ToString(depIndex++);
                                MBDep["MBL6075_child_" + suff] = depend.child;
                                // The dob is split by position: characters 0–3, 4–5 and 6–7 go to
                                // three separate columns.
                                MBDep["MBL6003_" + suff] = depend.dob.Substring(0, 4);
                                MBDep["MBL6003I_" + suff] = depend.dob.Substring(4, 2);
                                MBDep["MBL6003J_" + suff] = depend.dob.Substring(6, 2);
                                MBDep["MBP1SINchild_" + suff] = depend.Issin_dNull() ? string.Empty : depend.sin_d;
                                MBDep["MBL6009_" + suff] = depend.IsrelatNull() ? string.Empty : depend.relat;
                            }
                        }
                    }
                }
            }
            // Slots left unused are blanked. With three qualifying children, depIndex ends at 4,
            // so only slot 4 is cleared, which removes any child written there by an earlier run.
            for (int i = depIndex; i <= 4; i++)
            {
                string suff = Convert.ToString(i);
                MBDep["MBL6075_child_" + suff] = string.Empty;
                MBDep["MBL6003_" + suff] = string.Empty;
                MBDep["MBL6003I_" + suff] = string.Empty;
                MBDep["MBL6003J_" + suff] = string.Empty;
                MBDep["MBL6009_" + suff] = string.Empty;
                MBDep["MBP1SINchild_" + suff] = string.Empty;
            }
        }

        /// <summary>
        /// Zeroes L6076 and P479.Line13_1, then recounts them when the filer is unmarried or the
        /// spouse's income exceeds the comparison income. The count uses the same age and
        /// no-address test as OWM but has no limit of four. VWM multiplies L6076 by 2752, and
        /// ProcessP479 multiplies Line13_1 by 26.
        /// </summary>
        private void YWM(MB428ARow C)
        {
            double mvspInc = GetValue(CommonGui_MB.L11300_3, UserIncomeCol.Line141_2);
            double minInc = GetValue(CommonGui_MB.L11130_3, UserFedWorkSheetCol.Line11108);
            C.L6076 = 0;
            P479.Line13_1 = 0;
            if (!IsMaried || mvspInc > minInc)
            {
                int depCnt = 0;
                foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
                {
                    DependantRow depend = row as DependantRow;
                    if (depend.IsdobNull() == false)
                    {
                        if (depend.dob.Length == 8)
                        {
                            int year = Convert.ToInt32(depend.dob.Substring(0, 4));
                            if ((TaxEngineManager.TAX_YEAR - year) <= 18)
                            {
                                if (depend.IsaddrNull() || depend.addr.Length == 0)
                                    depCnt++;
                            }
                        }
                    }
                }
                C.L6076 = depCnt;
                P479.Line13_1 = depCnt;
            }
        }

        /// <summary>
        /// True when any of the following holds: the filer is deceased; the filer is married with
        /// the Netfile C13 check; any of three P479 text fields is non-empty; or Netfile.L5527
        /// equals 1. ProcessP479 uses it to leave the spouse's income out of the P479 family
        /// income.
        /// </summary>
        private bool JWM
        {
            get
            {
                return engMgr.IsDeceased
                || (userInfo.MaritalStatus.Equals(TaxEngineManager.meritalMarriedString) && IsChecked(Netfile, "C13"))
                || GetString(P479, "L10_T11").Length != 0 || GetString(P479, "KeySpousMedSpu").Length != 0 || GetString(P479, "nameSpousRamq").Length != 0
                || Netfile.L5527 == 1;
            }
        }

        protected override void ProcessP479()
        {
            ProcessWorkSheet();
            P479Row P479 = engMgr.DataCache.P479.Rows[rowId] as P479Row;
            if (P479 == null) return;
            // Only when the column being edited is Chk1 or Chk2 of P479: checking one here sets
            // the four checks (to CheckedString for Chk1, to NonString for Chk2). The spouse's
            // copy then gets the opposite pair.
            if (engMgr.IsLinkedReturns && ProcessingTableName.Equals(P479Col.tableName))
            {
                if (ProcessingColName.Equals(P479Col.Chk1) || ProcessingColName.Equals(P479Col.Chk2))
                {
                    if (ProcessingColName.Equals(P479Col.Chk1))
                    {
                        if (IsChecked(P479, P479Col.Chk1))
                        {
                            P479.check1 = CheckedString;
                            P479.check2 = CheckedString;
                            P479.check3 = CheckedString;
                            P479.check4 = CheckedString;
                            // spCheckWork is cleared for the duration of the two spouse SetData
                            // calls and restored after them.
                            if (spCheckWork)
                            {
                                spCheckWork = false;
                                spouseEngMgr.SetData(P479Col.tableName, P479Col.Chk1, "");
                                spouseEngMgr.SetData(P479Col.tableName, P479Col.Chk2, CheckedString);
                                spCheckWork = true;
                            }
                        }
                    }
                    else if (ProcessingColName.Equals(P479Col.Chk2))
                    {
                        if (IsChecked(P479, P479Col.Chk2))
                        {
                            P479.check1 = NonString;
                            P479.check2 = NonString;
                            P479.check3 = NonString;
                            P479.check4 = NonString;
                            if (spCheckWork)
                            {
                                spCheckWork = false;
                                spouseEngMgr.SetData(P479Col.tableName, P479Col.Chk2, "");
                                spouseEngMgr.SetData(P479Col.tableName, P479Col.Chk1, CheckedString);
                                spCheckWork = true;
                            }
                        }
                    }
                }
            }
            // Net income less the S3Line124Offset amount starts the filer's income part.
            double taxableIncome = Sub(userNetIncome.Line236, S3Line124Offset);
            bool isIgnorePart = false;
            // The spouse's income, adjusted by the UCC and RDSP items, is added only when
            // Netfile.L5527 is 0 and JWM is false. Otherwise all five spouse lines are zeroed and
            // isIgnorePart is set.
            if (ModAnd(Netfile.L5527 == 0, !JWM))
            {
                P479.L2_1 = userInfo.SpouceNetIncome;
                P479.L2_2 = userInfo.SpouceUCCR + userInfo.SpouceRDSPR;
                P479.L2_3 = P479.L2_1 + P479.L2_2;
                P479.L2_4 = userInfo.SpouceUCCB + userInfo.SpouceRDSPI;
                P479.L2_5 = Sub(P479.L2_3, P479.L2_4);
            }
            else
            {
                isIgnorePart = true;
                P479.L2_1 = 0;
                P479.L2_2 = 0; P479.L2_3 = 0; P479.L2_4 = 0; P479.L2_5 = 0;
            }
            P479.L1_1 = taxableIncome;
            P479.L1_2 = userNetIncome.Line213 + userNetIncome.Line232_9;
            P479.L1_3 = P479.L1_1 + P479.L1_2;
            P479.L1_4 = userIncome.Line117 + userIncome.Line125;
            P479.L1_5 = Sub(P479.L1_3, P479.L1_4);
            P479.inc = P479.L2_5 + P479.L1_5;
            
            float factor = ProrateFactor;
            // An unmarried filer under 19 has Chk4 set through engMgr.SetData, so the block below
            // runs for them.
            if (!IsMaried)
            {
                if (UserAge() < 19)
                    engMgr.SetData(P479Col.tableName, P479Col.Chk4, "029");
            }
            if (IsChecked(P479, P479Col.Chk4))
            {
                // Example: a single filer aged 70 with an income of 20000 has Line4 195 + Line5
                // 113 = 308 and Line15 of 200, so Line16 is 108.
                P479.Line4 = 195;
                if (UserAge() >= 65)
                    P479.Line5 = 113;
                else
                    P479.Line5 = 0;
                if (P428.Line12 > 0)
                    P479.Line10 = 195;
                else
                    P479.Line10 = 0;
                bool myspIsTrue = ((userInfo.MaritalStatus.Equals(TaxEngineManager.meritalDivSeparatedString)
                    || (userInfo.MaritalStatus.Equals(TaxEngineManager.meritalMarriedString) && GetString(Netfile, "C13").Equals("14")))
                    || userInfo.MaritalStatus.Equals(TaxEngineManager.meritalCommonLawString));
                // Spouse amounts need a separated, common-law or C13-flagged married status,
                // Netfile.L5527 of 0, no Line10 amount and a spouse not in prison. The inner test
                // always passes here because myspIsTrue is already required.
                if (ModAnd(myspIsTrue,  Netfile.L5527 == 0, Zero(P479.Line10), !SpouceInPrison))
                {
                    if (isIgnorePart || myspIsTrue || !Zero(P428.Line11))
                    {
                        if (IsChecked(P479, P479Col.Chk17))
                            P479.Line6 = 195;
                        else P479.Line6 = 0;
                        if (IsChecked(P479, P479Col.Chk19))
                        {
                            if (SpouseAge() >= 65)
                                P479.Line7 = 113;
                            else P479.Line7 = 0;
                        }
                        else P479.Line7 = 0;
                        if (IsChecked(P479, P479Col.Chk18))
                        {
                            // On linked returns the 113 for Chk18 also needs the spouse's
                            // worksheet Col8061 to be checked. Unlinked returns take it from the
                            // checkbox alone.
                            if (engMgr.IsLinkedReturns)
                            {
                                if (!spouseEngMgr.GetString(spouseEngMgr.DataCache.UserFedWorkSheet, "Col8061")
                                    .Equals(CheckedString))
                                    P479.Line8 = 0;
                                else P479.Line8 = 113;
                            }
                            else
                                P479.Line8 = 113;
                        }
                        else P479.Line8 = 0;
                    }
                    else
                    {
                        P479.Line6 = 0; P479.Line7 = 0; P479.Line8 = 0;
                    }
                }
                else
                {
                    P479.Line6 = 0;
                    P479.Line7 = 0;
                    P479.Line8 = 0;
                }
                P479.Line9 = P479.Line6 + P479.Line7 + P479.Line8;
                // Counts become dollars: Line11_1 at 113 each, Line12_1 at 62 and Line13_1 at 26.
                // For example, 2 on Line12_1 gives 124.
                P479.Line11 = P479.Line11_1 * 113;
                P479.Line12 = P479.Line12_1 * 62;
                P479.Line13 = P479.Line13_1 * 26;
                P479.Line14 = P479.Line4 + P479.Line5 + P479.Line9 + P479.Line10 + P479.Line11 + P479.Line12 + P479.Line13;
                if (engMgr.IsBankrupt)
                    P479.inc += userInfo.PostBankruptInc;
                // Post-bankruptcy income is added to P479.inc first, so it also raises the 1%
                // reduction and the age-based test and reduction below.
                P479.Line15 = DolMultiply(P479.inc, 0.01);
                P479.Line16 = Sub(P479.Line14, P479.Line15);
            }
            else
            {
                // Without Chk4, every line from 4 through 16 is zeroed, so Line38 below becomes 0.
                for (int i = 4; i < 17; i++)
                    P479["Line" + i] = 0.0;
            }
            P479.Line38 = P479.Line16;
            // A Line19 above 700 is rejected outright, not capped: it becomes 0 and an error is
            // reported against the column.
            if (P479.Line19 > 700)
            {
                P479.Line19 = 0;
                engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, P479Col.tableName, P479Col.Line19);
            }
            P479.Line17 = DolMultiply(P479.Line17_1, 0.2);
            P479.Line20 = P479.Line17 + P479.Line18 + P479.Line19;
            // Example: Line17_1 of 2000 gives Line17 of 400. With Line18 and Line19 of 0, Line22
            // is 150.
            P479.Line21 = 250;
            P479.Line22 = Sub(P479.Line20, P479.Line21);
            P479.Line23 = 1100;
            int age = UserAge();
            // Under 65 the ceiling is 700. From 65 on it is 1100 less 1% of income, but never
            // below 700. For example, income of 30000 gives 800, while 50000 gives 600, which is
            // raised to 700.
            if (age < 65)
            {
                P479.Line24_1 = P479.Line24 = 0;
                P479.Line25 = 700;
            }
            else
            {
                P479.Line24_1 = DolMultiply(P479.inc, 0.01);
                P479.Line25 = P479.Line24 = Sub(P479.Line23, P479.Line24_1);
            }
            if (P479.Line25 < 700)
                P479.Line25 = 700;
            P479.Line26 = (P479.Line22 < P479.Line25 ? P479.Line22 : P479.Line25);
            P479.Line28 = Sub(P479.Line26, P479.Line19);
            // The extra amount needs age 55 or over, chk37 on P428 and income under 23800. Line34
            // is the least of the XWM result, Line30 less Line27_1, and the part of Line22 that
            // Line26 did not allow.
            if (age >= 55 && IsChecked(P428, "chk37")
                && DblLess(P479.inc, 23800))
            {
                P479.Line29 = XWM(P479);
                P479.Line30 = Sub(P479.Line30_1, 160);
                P479.Line28_1 = Sub(P479.Line30, P479.Line27_1);
                P479.Line31 = P479.Line22;
                P479.Line32 = P479.Line26;
                P479.Line33 = Sub(P479.Line31, P479.Line32);
                double amount = (P479.Line29 < P479.Line28_1 ? P479.Line29 : P479.Line28_1);
                P479.Line34 = (amount < P479.Line33 ? amount : P479.Line33);
            }
            else
            {
                P479.Line30_1 = 0;
                P479.Line34 = P479.Line33 = P479.Line32 = P479.Line31 = P479.Line30 = P479.Line29 = P479.Line28_1 = 0;
            }
            P479.Line35 = P479.Line28 + P479.Line34;
            P479.Line37 = Sub(P479.Line35, P479.Line36);
            P479.Line39 = P479.Line37 + P479.Line38; 
            P479.Line40 = 0;
            // With no Line145 income, the Line40 inputs reset to their defaults. Otherwise Line40
            // is 100 for a factor of 1, 101 for 0, and the factor × 100 for any other value.
            if (Zero(userIncome.Line145))
            {
                P479.Line40MB0 = 1;
                P479.Line40MB1 = string.Empty;
                P479.Line40 = 0;
            }
            else if (P479.Line40MB0 == 1)
                P479.Line40 = 100;
            else if (Zero(P479.Line40MB0))
                P479.Line40 = 101;
            else
                P479.Line40 = P479.Line40MB0 * 100;

            P479.Line41 = P479.Line39 * P479.Line40MB0;
            MB479ARow MB479A = engMgr.DataCache.MB479A.Rows[rowId] as MB479ARow;
            // Day counts above 365 are reset to 0. Each count then scales 1275 by days/365, so 73
            // days gives 255.
            if (MB479A.Day1 > 365)
                MB479A.Day1 = 0;
            if (MB479A.Day2 > 365)
                MB479A.Day2 = 0;
            if (MB479A.Day3 > 365)
                MB479A.Day3 = 0;
            MB479A.Line1 = (MB479A.Day1 / 365.0) * 1275;
            MB479A.Line2 = (MB479A.Day2 / 365.0) * 1275;
            MB479A.Line3 = (MB479A.Day3 / 365.0) * 1275;
            MB479A.L6125 = MB479A.Line1 + MB479A.Line2 + MB479A.Line3;
            MB479A.Tot2 = P479.Line41 + MB479A.L6125;
            // L6145 is credited at 5% up to 500, and L6146 at 40% (prorated for bankruptcy) up to
            // 8000. For example, 30000 on L6146 gives 12000, which is cut to 8000.
            MB479A.L6145_1 = DolMultiply(MB479A.L6145, 0.05);
            if (MB479A.L6145_1 > 500)
                MB479A.L6145_1 = 500;
            double bankruptFactor = ProrateBankRuptFactor;
            MB479A.L6146_1 = DolMultiply(MB479A.L6146, 0.4 * bankruptFactor);
            if (MB479A.L6146_1 > 8000)
                MB479A.L6146_1 = 8000;
            MB479A.L6145_2 = MB479A.Tot2 + MB479A.L6145_1;
            MB479A.L6146_2 = MB479A.L6145_2 + MB479A.L6146_1;
            P479.Line43 = MB479A.L6146_2 + P479.Line42;
            // FWM fills P479.Line44, which is added on the next line, so it must run first.
            FWM();
            P479.Line45 = P479.Line43 + P479.Line44;
            // L6136 is credited at 10%, scaled by the float copy of ProrateFactor.
            MB479A.L6136_1 = DolMultiply(MB479A.L6136, 0.1 * factor);
            MB479A.L6136_2 = MB479A.L6136_1 + P479.Line45;
            P479.Line48 = P479.Line46 + P479.Line47;

            P479.Line49 = MB479A.L6136_2 + P479.Line48;
            P479.Line51 = P479.Line49 + P479.Line50;
            P479.Line53 = P479.Line51 + P479.Line52;
            // The TWM and KWM amounts carried in Line54 and Line56 are each capped again at 27000
            // before entering the refundable total.
            if (P479.Line54 > 27000)
                P479.Line54 = 27000;
            P479.Line55 = P479.Line53 + P479.Line54;
            if (P479.Line56 > 27000)
                P479.Line56 = 27000;
            userTaxResult.Line479 = P479.Line55 + P479.Line56;
        }

        /// <summary>
        /// T4164 credit: 10% of L6132 plus Line1, handed to P479.Line44. For example, an L6132 of
        /// 5000 with Line1 of 0 gives 500.
        /// </summary>
        private void FWM()
        {
            MBT4164Row MBT4164 = engMgr.DataCache.MBT4164.Rows[rowId] as MBT4164Row;
            if (MBT4164 == null) return;
            MBT4164.Line4 = DolMultiply(MBT4164.L6132, 0.1);
            MBT4164.Line5 = MBT4164.Line1 + MBT4164.Line4;
            P479.Line44 = MBT4164.Line5;
        }

        /// <summary>
        /// Returns 175 up to an income of 15100 and 0 above 23800. In between, 175 drops by 2 for
        /// each full 100 above 15000. For example, 16000 gives 175 − 10 × 2 = 155, and 15150 gives
        /// 173 because the quotient is truncated.
        /// </summary>
        private double XWM(P479Row C)
        {
            double amount1;
            double amount2;
            double amount3;
            double taxationincome = C.inc;
            amount1 = 15100;
            amount2 = 23800;
            amount3 = 100;
            if (taxationincome <= amount1)
                return 175;
            else if (taxationincome > amount2)
                return 0;
            else
            {
                return 175 - ((int)((taxationincome - (amount1 - amount3)) / amount3) * 2);
            }
        }
        /// <summary>
        /// T1241 credit: Line1 plus 30% of Line2, limited to the balance in P428.Line75. With chk15
        /// checked, a user Line8 is kept but cut to that limit. Otherwise Line8 is forced to it,
        /// with notifications on. Line11 is the unused part, Line5 less Line8.
        /// </summary>
        private void AWM()
        {
            MBT1241Row MBT1241 = engMgr.DataCache.MBT1241.Rows[rowId] as MBT1241Row;
            if (MBT1241 == null) return;
            MBT1241.Line4 = DolMultiply(MBT1241.Line2, 0.3);
            MBT1241.Line5 = MBT1241.Line1 + MBT1241.Line4;
            MBT1241.Line6 = P428.Line75;
            MBT1241.Line7 = (MBT1241.Line5 < MBT1241.Line6 ? MBT1241.Line5 : MBT1241.Line6);
            if (IsChecked(MBT1241, "chk15"))
            {
                if (MBT1241.Line8 > MBT1241.Line7) MBT1241.Line8 = MBT1241.Line7;
            }
            else
            {
                bool tmpEnableInMemDbNotification = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (!DblEqual(MBT1241.Line8, MBT1241.Line7))
                    MBT1241.Line8 = MBT1241.Line7;
                engMgr.EnableInMemDbNotification = tmpEnableInMemDbNotification;
            }
            P428.Line76 = MBT1241.Line8;
            MBT1241.Line9 = MBT1241.Line5;
            MBT1241.Line10 = MBT1241.Line8;
            MBT1241.Line11 = Sub(MBT1241.Line9, MBT1241.Line10);
        }
        /// <summary>
        /// Validates L6084 as a number from 7 to TAX_YEAR − 2000; for a TAX_YEAR of 2014 that is 7
        /// to 14. Non-numeric text is cleared silently, while a value out of range is cleared and
        /// reported.
        /// </summary>
        private void EWM()
        {
            MBT1005Row MB1005 = engMgr.DataCache.MBT1005.Rows[rowId] as MBT1005Row;
            if (MB1005 == null) return;
            if (MB1005.IsL6084Null() == false)
            {
                if (MB1005.L6084.Length != 0)
                {
                    int checkYear = 0, maxYear;
                    if (!int.TryParse(MB1005.L6084, out checkYear))
                        MB1005.L6084 = string.Empty;
                    else
                    {
                        maxYear = TaxEngineManager.TAX_YEAR - 2000;
                        if (checkYear < 7 || checkYear > maxYear)
                        {
                            MB1005.L6084 = string.Empty;
                            engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.T1005L6084);
                        }
                    }
                }
            }
            bool isDeceased = engMgr.IsDeceased;
            // L6087 amounts are cleared and reported on a deceased return.
            if (ModAnd(isDeceased, Nzero(MB1005.L6087)))
            {
                MB1005.L6087 = 0;
                if (isDeceased)
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.DeceasedNoCredits, MB1005Col.tableName, MB1005Col.L6087);
            }
            // Example: Line3 of 10000 gives Line5 of 1000 and Line8 of 6000. With Line11 of 0,
            // Line12 is 6000. A Line13 balance of 800 limits Line14 to 800, leaving 5200 in
            // Line17.
            MB1005.Line3 = MB1005.Line1 + MB1005.L6087;
            MB1005.Line5 = DolMultiply(MB1005.Line3, 0.1);
            if (MB1005.Line5 > 2500)
                MB1005.Line5 = 2500;
            MB1005.Line6 = MB1005.Line3;
            MB1005.Line8 = DolMultiply(MB1005.Line6, 0.6);
            if (MB1005.Line8 > 25000)
                MB1005.Line8 = 25000;
            MB1005.Line11 = MB1005.Line9 + MB1005.Line10;
            MB1005.Line12 = Sub(MB1005.Line8, MB1005.Line11);
            MB1005.Line13 = P428.Line77;
            // For a deceased filer, the 10% and 2500 limit does not apply. Line14 takes all of
            // Line12, up to the tax balance.
            if (engMgr.IsDeceased)
            {
                MB1005.Line14 = MB1005.Line12;
                if (MB1005.Line14 > MB1005.Line13)
                    MB1005.Line14 = MB1005.Line13;
            }
            else
            {
                MB1005.Line14 = MB1005.Line5;
                if (MB1005.Line14 > MB1005.Line12)
                    MB1005.Line14 = MB1005.Line12;
                if (MB1005.Line14 > MB1005.Line13)
                    MB1005.Line14 = MB1005.Line13;
            }
            P428.Line78 = MB1005.Line14;
            // L6084N echoes L6084 only when an L6087 amount is present and L6084 is not null.
            // Otherwise it is empty.
            if (Zero(MB1005.L6087))
                MB1005.L6084N = string.Empty;
            else if (!MB1005.IsL6084Null())
                MB1005.L6084N = MB1005.L6084;
            else MB1005.L6084N = string.Empty;
            MB1005.Line17 = Sub(MB1005.Line12, MB1005.Line14);
        }
        /// <summary>
        /// T1256-2 credit. The capped Line1 and Line2 total gives up to 27000 as a refundable part
        /// (P479.Line56). The rest is non-refundable, limited by the remaining amount, by 67500
        /// less the refundable part, and by the Line73 balance. Example: Line1 of 50000 gives 27000
        /// refundable and Line8 of 23000; a balance of 10000 allows 10000, leaving 13000 in Line15.
        /// </summary>
        private void KWM()
        {
            MBT1256_2Row MBT1256_2 = engMgr.DataCache.MBT1256_2.Rows[rowId] as MBT1256_2Row;
            if (MBT1256_2 == null) return;
            if (MBT1256_2.Line1 > 202500)
                MBT1256_2.Line1 = 202500;
            if (MBT1256_2.Line2 > 27000)
                MBT1256_2.Line2 = 27000;
            MBT1256_2.L6094 = MBT1256_2.Line1 + MBT1256_2.Line2;
            MBT1256_2.Line4 = MBT1256_2.L6094;
            if (MBT1256_2.Line4 > 27000)
                MBT1256_2.Line4 = 27000;
            P479.Line56 = MBT1256_2.Line4;
            MBT1256_2.Line5 = P428.Line73;
            MBT1256_2.Line8 = MBT1256_2.L6094 - MBT1256_2.Line4;
            MBT1256_2.Line9 = 67500;
            MBT1256_2.Line11 = MBT1256_2.Line9 - MBT1256_2.Line4;
            MBT1256_2.Line12 = MBT1256_2.Line5;
            if (MBT1256_2.Line12 > MBT1256_2.Line8)
                MBT1256_2.Line12 = MBT1256_2.Line8;
            if (MBT1256_2.Line12 > MBT1256_2.Line11)
                MBT1256_2.Line12 = MBT1256_2.Line11;
            P428.Line74 = MBT1256_2.Line12;
            MBT1256_2.Line15 = MBT1256_2.Line8 - MBT1256_2.Line12;
        }
        
        /// <summary>
        /// T1256-1 credit: Line1 plus the capped L6093 and L6091, limited to 67500 and then to the
        /// P428.Line71 balance, giving P428.Line72. NWM later caps that result at 45000.
        /// </summary>
        private void BWM()
        {
            MBT1256_1Row MBT1256_1 = engMgr.DataCache.MBT1256_1.Rows[rowId] as MBT1256_1Row;
            if (MBT1256_1 == null) return;
            if (MBT1256_1.L6093 > 135000)
                MBT1256_1.L6093 = 135000;
            if (MBT1256_1.L6091 > 202500)
                MBT1256_1.L6091 = 202500;
            MBT1256_1.Line4 = MBT1256_1.Line1 + MBT1256_1.L6093 + MBT1256_1.L6091;
            MBT1256_1.Line5 = MBT1256_1.Line4;
            if (MBT1256_1.Line5 > 67500)
                MBT1256_1.Line5 = 67500;
            MBT1256_1.Line6 = P428.Line71;
            MBT1256_1.Line7 = MBT1256_1.Line5;
            if (MBT1256_1.Line7 > MBT1256_1.Line6)
                MBT1256_1.Line7 = MBT1256_1.Line6;
            P428.Line72 = MBT1256_1.Line7;
            // Line10 is the total less the balance (Line6), not less the amount actually used.
            MBT1256_1.Line10 = Sub(MBT1256_1.Line4, MBT1256_1.Line6);
        }

        /// <summary>
        /// T1256 credit. Line1 plus L6846 is capped at 9000 (Line3), and Line3 plus L6845 is capped
        /// at 27000. L6845 itself becomes the refundable part (P479.Line54). Whatever remains under
        /// 27000, up to the P428.Line69 balance, becomes P428.Line70. Example: L6846 of 5000 and
        /// L6845 of 25000 give Line5 of 27000 and Line7 of 2000. A balance of 10000 allows 2000,
        /// leaving 3000 in Line12.
        /// </summary>
        private void TWM()
        {
            MBT1256Row MBT1256 = engMgr.DataCache.MBT1256.Rows[rowId] as MBT1256Row;
            if (MBT1256 == null) return;
            if (MBT1256.L6846 > 9000)
                MBT1256.L6846 = 9000;
            MBT1256.Line3 = MBT1256.Line1 + MBT1256.L6846;
            if (MBT1256.Line3 > 9000)
                MBT1256.Line3 = 9000;
            MBT1256.Line5 = MBT1256.Line3;
            if (MBT1256.L6845 > 27000)
                MBT1256.L6845 = 27000;
            MBT1256.Line5 += MBT1256.L6845;
            if (MBT1256.Line5 > 27000)
                MBT1256.Line5 = 27000;
            MBT1256.Line6 = MBT1256.L6845;
            MBT1256.Line7 = Sub(MBT1256.Line5, MBT1256.Line6);
            MBT1256.Line8 = P428.Line69;
            MBT1256.Line9 = MBT1256.Line7;
            if (MBT1256.Line9 > MBT1256.Line8)
                MBT1256.Line9 = MBT1256.Line8;
            P428.Line70 = MBT1256.Line9;
            P479.Line54 = MBT1256.Line6;
            MBT1256.Line10 = MBT1256.Line3;
            MBT1256.Line11 = MBT1256.Line9;
            MBT1256.Line12 = Sub(MBT1256.Line10, MBT1256.Line11);
            MBT1256.Line16 = MBT1256.L6847 + MBT1256.L6848 + MBT1256.L6849;
            MBT1256.Line17 = Sub(MBT1256.Line12, MBT1256.Line16);
        }

        protected override void ProcessWorkSheet()
        {
            base.ProcessWorkSheet();
        }

        /// <summary>
        /// Both P479 names go to ProcessP479. The P428 and P428A names, their worksheet names and
        /// the literal MB428A all go to ProcessP428. Any other table falls through to the base
        /// handler.
        /// </summary>
        public override bool HandleProvincialTax(string tableName)
        {
            switch (tableName)
            {
                case P479Col.wkTableName12:
                case P479Col.tableName:
                    ProcessP479();
                    return true;
                case P428Col.tableName:
                case P428Col.wkTableName:
                case P428ACol.tableName:
                case P428ACol.wkTableName:
                case "MB428A":
                    ProcessP428();
                    return true;
            }
            return base.HandleProvincialTax(tableName);
        }
    }
}
