using System;
using System.Data;
using System.Collections.Specialized;
using static ZenleRex.TaxEngine2014.TaxDataRep;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// This Provincial Tax Process class is for Northwest Territories
    /// </summary>
    public class NWTTaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// Constructor for NWT Tax Engine.
        /// </summary>
        /// <param name="currentEngineMgr">The <see cref="TaxEngineManager"/> object to be used for the processing.</param>
        public NWTTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber)
            : base(currentEngineMgr, rowNumber)
        {

            //*******************  WorkSheet Values ****************/
            this.PWS.Line5808_5 = 0.15;
            // These worksheet and schedule limits are set once per processor instance, so every
            // later calculation on this instance reads the territorial figures stored here.
            this.line5820Limit = 4.53E+03;
            this.line5840Limit = 4531;
            this.PWS.Line5844_1 = 4.53E+03;
            this.PWS.Line5844_3 = 2654;
            this.PWS.Line5844_M1 = 1.1084E+04;
            this.PWS.Line5844_M2 = 1.5614E+04;
            this.PWS.Line5872_2M = 2171;
            this.PWS.Line5872_3M = 5000;

            //************************* Schedule 2 perticular age values here ***************

            s2Value.netIncomeLimit = 34873;
            s2Value.line1Limit = 6686;
            s2Value.line2Limit = 1000;

            //************************* Schedule 11 perticular age values here ***************
            s11Value.line3Base = 120;
            s11Value.line4Base = 400;
            s11Value.line17Max = 5000;

            // Line38 starts at zero; the T1206LineCol3 setter may write it later, and ProcessP428
            // adds it to Line37 to form Line39.
            this.P428.Line38 = 0;
        }

        /// <summary>
        /// These static amounts are shared by every instance: the first feeds P428 Line9 through
        /// ProrateFactor, the second feeds Line10_1, and the rest are returned by the worksheet
        /// overrides below.
        /// </summary>
        private static double bppASEC1 = 13668;
        private static double bppASEC2 = 13668;
        private static double bppASEC3 = 6686;
        private static double bppASEC4 = 34873;
        private static double bppASEC5 = 13668;
        private static double bppASEC6 = 10958;
        private static double bppASEC7 = 20003;
        private static double bppASEC8 = 11084.0;


        /// <summary>
        /// Clears the provincial and reports input fields after the 
        /// Tax Engine clears its federal
        /// </summary>
        public override void ClearInputFields()
        {
            // The override flags are reset to empty strings here, while numeric inputs are zeroed.
            this.P428.L5833Over = string.Empty;
            this.P428.L5820Over = string.Empty;
            this.P428.L5840Over = string.Empty;
            this.P428.L5848Over = string.Empty;
            this.P428.Line23 = 0;
            this.P479.Line11 = 0;
            this.P479.Line40MB0 = 0;
            this.P479.Addr1 = string.Empty;
            this.P479.Addr2 = string.Empty;
            this.P479.Addr3 = string.Empty;

            // Line5860 is a wrapper over P428.Line23, so this clears the same field as the Line23
            // assignment above.
            this.Line5860 = 0;

            // When no PS2 row exists for rowId, the method returns early, which also skips
            // ClearT1163.
            PS2Row ps2 = engMgr.DataCache.PS2.Rows[rowId] as PS2Row;
            if (ps2 == null)
                return;
            ps2.Line7 = ps2.Line6 = ps2.Line4 = ps2.Line3 = ps2.Line2 = ps2.Line1 = 0;
            ps2.Line9 = ps2.Line8 = ps2.Line5 = 0;
            this.ClearT1163();

        }

        #region Worksheet's special values

        /// <summary>
        /// These overrides hand the static amounts to the base worksheet code in place of its
        /// defaults.
        /// </summary>
        protected override double PWSLine5808_1
        {
            get { return bppASEC3; }
        }

        protected override double PWSLine5808_3
        {
            get { return bppASEC4; }
        }


        protected override double PWSLine5816_1
        {
            get { return bppASEC5; }
        }


        protected override double PWSLine5820_1
        {
            get { return bppASEC6; }
        }

        protected override double PWSLine5840_1
        {
            get { return bppASEC7; }
        }

        protected override double PWSLine5848_1
        {
            get { return bppASEC8; }
        }

        #endregion

        /// <summary>
        /// Provincial tax payable (P428 Line 230)
        /// </summary>
        public override double Line5860
        {
            get
            {
                // Reads and writes go straight to P428.Line23, so both names always hold the same
                // value.
                return P428.Line23;
            }
            set
            {
                P428.Line23 = value;
            }
        }

        /// <summary>
        /// Calculates marginal tax rate based on the net taxable income.
        /// </summary>
        /// <param name="netinc">Net taxable income (P428 line 260)</param>
        /// <returns>Returns the marginal tax.</returns>
        protected override double MarginalRate(double netinc)
        {
            // The territorial bracket rate is added to the base result. It is picked from
            // P428.Line1, not from netinc, so ProcessP428 must already have set Line1 and the
            // thresholds. For example, Line1 = 50000 lies above Line3_3 (39808) and at or below
            // Line4_3 (79618), which adds 8.6.
            double mrgnl = base.MarginalRate(netinc);
            double mr = 0;
            if (this.P428.Line1 <= this.P428.Line3_3) mr = 5.9;
            else if (this.P428.Line1 <= this.P428.Line4_3 && this.P428.Line1 > this.P428.Line3_3) mr = 8.6;
            else if (this.P428.Line1 <= this.P428.Line5_3 && this.P428.Line1 > this.P428.Line4_3) mr = 12.2;
            else mr = 14.05;

            return mr + mrgnl;
        }

        /// <summary>
        /// Provincial Symbol NT
        /// </summary>
        public override string ProvSymbol
        {
            get { return "NT"; }
        }

        /// <summary>
        /// NWT Netfile
        /// </summary>
        protected override string ProvNetfile
        {
            get { return "NWT"; }
        }

        /// <summary>
        /// P428 Line 91
        /// </summary>
        protected override double PoliticalContribution
        {
            get { return this.P428.Polit; }
        }

        #region T1206 Table

        /// <summary>
        /// 0.1405 equals the top-bracket rate used in ProcessP428.
        /// </summary>
        protected override double T1206LineCol2
        {
            get { return 0.1405; }
        }

        protected override double T1206LineCol3
        {
            // Only a setter is provided; the written value lands in P428.Line38 and is picked up
            // when Line39 is computed.
            set { this.P428.Line38 = value; }
        }

        protected override double T1206LineCol4
        {
            // These two rates match the arguments ProcessP428 passes to DoDividentTaxCredit.
            get { return 0.115; }
        }

        protected override double T1206LineCol5
        {
            get { return 0.06; }
        }

        protected override double T1206LineCol6
        {
            // These expose the foreign-credit line and the post-credit tax line that ProcessP428
            // computes through PIM.
            get { return this.P428.Line48; }
        }

        protected override double T1206LineCol7
        {
            get { return this.P428.Line54; }
        }

        #endregion


        /// <summary>
        /// Provincial Personal Amount Percentage (Can Dependent Form) NWT
        /// </summary>
        protected override double RC359_PROV_PER
        {
            // The percentage is returned as a whole number, not as a fraction.
            get { return 43.05; }
        }

        /// <summary>
        /// NWT Warnings
        /// </summary>
        protected override StringCollection NetfileWarnings
        {
            get
            {
                // A fresh collection is built on each read. The single warning is added only when
                // the filer is married, P479.Line8 is nonzero and P479.Line11 is zero.
                StringCollection warnings = new StringCollection();

                //*************************************   Warning No 280 *********************************
                //Add the warnings that have been defined as per NWT To the Warning string
                if (this.IsMaried)
                {
                    if (this.Nzero(this.P479.Line8))
                    {
                        if (this.Zero(this.P479.Line11))
                        {
                            // 280
                            int stat = warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_20));
                        }
                    }
                }
                return warnings;
            }
        }

        protected override System.Collections.Specialized.StringCollection NetfileErrors
        {
            get
            {

                // The list starts from the base errors, so the territorial checks only add to
                // them.
                System.Collections.Specialized.StringCollection errors = base.NetfileErrors;
                string federalFirstNation = this.GetString("RC269", "FirstNation");

                string nwtFirstNationCode = this.GetString("RC269", "FirstNationCode");
                int nwtFirstNationVal = 0;

                // Any FirstNation value other than "QC - old QC" and "Empty" raises the first
                // error.
                if (!federalFirstNation.Equals("QC - old QC"))
                {
                    if (!federalFirstNation.Equals("Empty"))
                        errors.Add(TaxEngineNLS.ErrorMessage(MSGID.BC_NT_Tlicho_Empty));
                }

                if (federalFirstNation.Equals("QC - old QC"))
                {
                    // With "QC - old QC", the code must parse as an integer from 1 to 5. For
                    // example, "7" or "abc" adds the residency-code error.
                    if (!int.TryParse(nwtFirstNationCode, out nwtFirstNationVal) || nwtFirstNationVal < 1 || nwtFirstNationVal > 5)
                        errors.Add(TaxEngineNLS.ErrorMessage(MSGID.NWTFirstNationResidencyCode));
                }
                // With "Empty", a parsable code from 1 to 5 is itself an error, so a code may be
                // given only together with "QC - old QC".
                if (federalFirstNation.Equals("Empty") && int.TryParse(nwtFirstNationCode, out nwtFirstNationVal))
                {
                    if (nwtFirstNationVal >= 1 && nwtFirstNationVal <= 5)
                        errors.Add(TaxEngineNLS.ErrorMessage(MSGID.NWTFirstNationResidencyCode2));
                }
                return errors;
            }
        }

        #region Schedule 2
        protected override double SpS2Line1()
        {
            // These spouse lookups read named cells from the spouse's cached P428 table.
            return this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line_1");
        }

        protected override double SpS2Line3()
        {
            return this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line_3");
        }

        protected override double SpS2Line6()
        {
            double Line6_7373 = this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserTaxableIncome, "Line_250");
            if (Line6_7373 > this.P428.Line3_3)
                return DolMultiply(this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line_6"), (1 / .059));
            else
                return Line6_7373; //take Line 250 of user profile 1  
        }

        protected override double SpS2Line7()
        {
            return this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line_7")
                 + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line_40")
                 + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line_42")
                 + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line_44")
                 + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line_45")
                 + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line_317")
                 + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.RC269, "FirstNation");

        }
        #endregion Schedule2

        #region Schedule 11
        /// <summary>
        /// overriden for S11 Line 8
        /// </summary>
        /// <returns></returns>
        protected override double S11Line8()
        {
            double line8 = 0.00;
            for (int i = 9; i < 21; i++)
                line8 += this.GetValue("PWS", "Line_552" + i);

            line8 += this.GetValue("S11col3", "FirstNation");
            line8 += this.userFederalTax.Line317;
            return line8;
        }

        /// <summary>
        /// S11 Tax on taxable income to be used in calculations
        /// </summary>
        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                if (this.userTaxableIncome.Line260 > P428.Line3_3)
                    return DolMultiply(P428.Line37, (1 / .059));
                else
                    return this.userTaxableIncome.Line260;
            }
        }

        #endregion


        /// <summary>
        /// The body is empty, so the claim flag has no effect for this territory.
        /// </summary>
        public override void ClaimProvSpousalCredits(bool claim)
        {
        }


        #region P428

        protected override void ProcessP428()
        {
            // The worksheet runs before the P428 row lookup, so its results are already written
            // even when the row is missing and the method returns.
            this.ProcessWorkSheet();
            P428Row p428 = this.engMgr.DataCache.P428.Rows[rowId] as P428Row;
            if (p428 == null)
                return;

            int i;             // index for column
            int j;            // index for row
            // Clears columns 2 to 5 of bracket rows 2 to 8 while leaving row 5 alone. This leaves
            // the unused bracket rows at zero and keeps Line2_3 and Line2_7 at zero for the first
            // bracket.
            for (i = 2; i <= 5; i++)
            {
                for (j = 2; j < 9; j++)
                {
                    if (j != 5)
                    {
                        p428["Line_" + i + "_" + j] = 0d;
                    }
                }
            }

            // The bracket thresholds and base amounts are rewritten on every run, after the
            // clearing loop, so nothing the user entered survives in them.
            p428.Line3_3 = 39808;
            p428.Line3_7 = 2349;
            p428.Line4_3 = 79618;
            p428.Line4_7 = 5772;
            p428.Line5_3 = 129441;
            p428.Line5_7 = 11851;

            // BPro stays 1 unless the filer is bankrupt, when the bankruptcy proration factor
            // scales the spouse amount. PFv prorates the first static amount.
            bool BK = engMgr.IsBankrupt;
            double BPro = 1;

            if (BK)
                BPro = ProrateBankRuptFactor;

            float PFv = ProrateFactor;
            p428.Line9 = DolMultiply(bppASEC1, PFv);

            double dval = 0.00;

            //Line1 based on the condition put in the instructions 
            p428.Line1 = userTaxableIncome.Line260;

            // Line 10 Personal amount
            p428.Line10 = PWS.Line5808_7;

            #region Marital Status, we need to ignore this


            // Line 12
            // Eligible amount for amount for a spouse or common-law partner
            // (spouse amount) for the type of marriage declared
            p428.Line12 = DolMultiply(PWS.Line5816_3, BPro);

            #endregion

            // Line13 Eligible amount for an amount for an eligible dependant
            if (!IsChecked(p428, "ClaimAmt13"))
            {
                // When ClaimAmt13 is unchecked, the worksheet value always replaces Line13. When
                // it is checked, the user's figure is kept but cut back to the worksheet value,
                // except while the engine is loading.
                if (!DblEqual(p428.Line13, PWS.Line5820_5))
                    p428.Line13 = PWS.Line5820_5;
            }
            else if (p428.Line13 > PWS.Line5820_5)
                if (!engMgr.Loading)
                    p428.Line13 = PWS.Line5820_5;

            // Line18 Eligible amount for an amount for infirm dependants age 18 or older
            if (!IsChecked(p428, "Claim18"))
            {
                // Uses the same checkbox rule as Line13, driven by Claim18 and the 5840 worksheet
                // result.
                if (!DblEqual(p428.Line18, PWS.Line5840_5))
                    p428.Line18 = PWS.Line5840_5;
            }
            else if (p428.Line18 > PWS.Line5840_5)
                if (!engMgr.Loading)
                    p428.Line18 = PWS.Line5840_5;


            // Line19 Add the children's fitness amount (line 11 of Schedule 2) amounts you are can claim
            if (UserAge() < 18)
            {
                // Under 18, a positive worksheet amount gets 5844_M1 added and is capped at
                // 5844_M2. For example, 1000 becomes 12084, below 15614. The result is then scaled
                // by the bankruptcy factor below.
                dval = PWS.Line5844_5;
                if (dval > 0)
                {
                    dval += PWS.Line5844_M1;
                    p428.Line19 = dval > PWS.Line5844_M2 ? PWS.Line5844_M2 : dval;
                }
                else
                    p428.Line19 = 0;
            }
            else if (this.userFederalTax.Line316 > 0)
            {
                p428.Line19 = PWS.Line5844_M1;
            }
            else
            {
                p428.Line19 = 0;
            }

            p428.Line19 = DolMultiply(p428.Line19, ProrateBankRuptFactor);

            // Line20 Add the caregiver amount
            if (!IsChecked(p428, "L37Aggregate"))
            {
                // Uses the same checkbox rule, driven by L37Aggregate and the 5848 worksheet
                // result.
                if (!DblEqual(p428.Line20, PWS.Line5848_9))
                    p428.Line20 = PWS.Line5848_9;
            }
            else if (p428.Line20 > PWS.Line5848_9)
                if (!engMgr.Loading)
                    p428.Line20 = PWS.Line5848_9;


            //Add the dues you paid to a registered trade union or professional assication 
            //(from box 18 of your T4 slips, union dues you paid and did not deduct from your 
            //income, or other documents from your association)Line21 of Schedule 2
            // Add alimony and maintenance payments you were legally require to make (line 10 of schedule 2)up to $1100  /
            p428.Line28 = this.PWS.Line5872_3;

            // These lines copy federal amounts directly, and Line17 is then capped at
            // s2Value.line2Limit (1000).
            p428.Line14 = this.userFederalTax.Line308;
            p428.Line15 = this.userFederalTax.Line310;
            p428.Line16 = this.userFederalTax.Line312;
            p428.Line17 = this.userFederalTax.Line314;

            if (p428.Line17 > s2Value.line2Limit)
                p428.Line17 = s2Value.line2Limit;

            p428.Line21 = this.userFederalTax.Line319;



            // line 42, line 43
            p428.Line42_1 = this.userNetFederalTax.Line426;  // 11 J - col 1
            p428.Line43_1 = this.userNetFederalTax.Line427; // 11 K - col 1

            // line 22
            p428.Line22 = this.GetMultiValue(engMgr.DataCache.PS11, "Line_371");

            p428.Line24 = DolMultiply(this.GetValue(engMgr.DataCache.PS2, "Line_8"), (!engMgr.IsBankrupt ? 1 : PFv));

            p428.Line33_1 = this.GetValue(engMgr.DataCache.UserSchedule9, "Line_34_C"); // 11 S - col 1
            p428.Line34_1 = this.GetValue(engMgr.DataCache.UserSchedule9, "Line_35_C"); // 11 T - col 1


            // Exactly one bracket branch runs. For example, Line1 = 50000 takes the second: 50000
            // − 39808 = 10192, times 0.086 is about 876.51, plus 2349 gives a Line37 of about
            // 3225.51.
            if (p428.Line1 <= p428.Line3_3)
            {
                p428.Line2_2 = p428.Line1;
                p428.Line2_4 = p428.Line2_2 - p428.Line2_3;
                p428.Line2_6 = DolMultiply(p428.Line2_4, 0.059);
                p428.Line2_8 = p428.Line2_6 + p428.Line2_7;
                p428.Line37 = p428.Line2_8;
            }

            else if ((p428.Line1 <= p428.Line4_3) && (p428.Line1 > p428.Line3_3))
            {
                p428.Line3_2 = p428.Line1;
                p428.Line3_4 = p428.Line3_2 - p428.Line3_3;
                p428.Line3_6 = DolMultiply(p428.Line3_4, 0.086);
                p428.Line3_8 = p428.Line3_6 + p428.Line3_7;
                p428.Line37 = p428.Line3_8;
            }

            else if ((p428.Line1 <= p428.Line5_3) && (p428.Line1 > p428.Line4_3))
            {
                p428.Line4_2 = p428.Line1;
                p428.Line4_4 = p428.Line4_2 - p428.Line4_3;
                p428.Line4_6 = DolMultiply(p428.Line4_4, 0.122);
                p428.Line4_8 = p428.Line4_6 + p428.Line4_7;
                p428.Line37 = p428.Line4_8;
            }
            else
            {
                p428.Line5_2 = p428.Line1;
                p428.Line5_4 = p428.Line5_2 - p428.Line5_3;
                p428.Line5_6 = DolMultiply(p428.Line5_4, .1405);
                p428.Line5_8 = p428.Line5_6 + p428.Line5_7;
                p428.Line37 = p428.Line5_8;
            }

            // The spouse base is prorated up front when not bankrupt. When bankrupt, proration is
            // applied to Line11 after the subtraction instead.
            if (!BK)
                p428.Line10_1 = DolMultiply(bppASEC2, PFv);
            else
                p428.Line10_1 = bppASEC2;



            if (this.IsMaried)
            {
                p428.Line10_2 = this.userFederalTax.Line303_4;
                p428.Line11 = Sub(p428.Line10_1, p428.Line10_2);
                if (BK)
                    p428.Line11 = DolMultiply(p428.Line11, PFv);
                if (!ClaimSpouseAmount)
                    p428.Line11 = 0;
            }
            else
            {
                p428.Line10_3 = p428.Line10_2 = p428.Line11 = 0;
            }

            if ((p428.Line12 > p428.Line11))
            {
                if ((this.userFederalTax.Line305 > this.userFederalTax.Line303))
                    p428.Line11 = 0;
                else
                    p428.Line12 = 0;
            }
            else
                p428.Line12 = 0;

            // The threshold is 3% of net income, capped at 5872_2M. For example, 50000 gives 1500,
            // below 2171.
            dval = userNetIncome.Line236 * .03;
            p428.Line26 = dval < PWS.Line5872_2M ? dval : PWS.Line5872_2M;

            p428.Line25 = userFederalTax.Line330;
            p428.Line27 = Sub(p428.Line25, p428.Line26);
            p428.Line29 = p428.Line27 + p428.Line28;

            dval = p428.Line9; // Personal amount
            dval += p428.Line10;
            dval += p428.Line11;  //Spouse amount
            dval += p428.Line12;
            dval += p428.Line13; // Eligible amount for dependant  
            dval += p428.Line14;
            dval += p428.Line15;
            dval += userFederalTax.Line317;
            dval += p428.Line16;
            dval += p428.Line17;
            dval += p428.Line18; // amount for infirm dependants age 18 or older Line20 of Schedule 2
            dval += p428.Line19;
            dval += p428.Line20;
            dval += p428.Line21;
            dval += p428.Line22;
            dval += p428.L5860_1;
            dval += p428.Line24;
            dval += p428.Line29;

            dval += GetValue(engMgr.DataCache.RC269, "FirstNation");
            p428.Line30 = dval;

            // The credit base and the Line33 amount are taken at the lowest rate, and Line34 at
            // the top rate.
            p428.Line32 = DolMultiply(dval, 0.059);
            p428.Line33 = DolMultiply(p428.Line33_1, 0.059);
            p428.Line34 = DolMultiply(p428.Line34_1, .1405);
            p428.Line35 = p428.Line33 + p428.Line34;
            p428.Line40 = p428.Line36 = p428.Line32 + p428.Line35;
            p428.Line39 = p428.Line37 + p428.Line38;
            p428.Line41 = DoDividentTaxCredit(0.115, 0.06);
            p428.Line42 = DolMultiply(p428.Line42_1, 0.450);
            p428.Line43 = DolMultiply(p428.Line43_1, 0.450);
            p428.Line44 = p428.Line40 + p428.Line41 + p428.Line42 + p428.Line43;
            p428.Line45 = Sub(p428.Line39, p428.Line44);

            // The T691 amount is used only when its TotIttc total is nonzero.
            if (Nzero(GetValue(engMgr.DataCache.T691, "TotIttc")))
                p428.Line46_1 = GetValue(engMgr.DataCache.T691, "Line_78500");
            else
                p428.Line46_1 = 0;
            p428.Line46 = DolMultiply(p428.Line46_1, 0.450);


            p428.Line47 = p428.Line45 + p428.Line46;

            // The first PIM pass runs with Line48 at zero so that ProvincialForeignTax sees tax
            // before the foreign credit. The second pass applies the T2209 credit.
            p428.Line48 = 0;
            PIM(p428);

            ProvincialForeignTax(p428.Line54);

            p428.Line48 = GetValue(engMgr.DataCache.T2209, "TotItcPIT");

            PIM(p428);

            if (UserAge() <= 17)
            {
                // At 17 or under, the result goes through ProcessT1206, which reaches P428 through
                // the T1206 overrides; older filers post Line54 directly to the result.
                ProcessT1206();
            }
            else
                this.userTaxResult.Line428 = p428.Line54;

            // ProcessTaxResult runs last, after Line428 or the T1206 path has been set.
            ProcessTaxResult();
        }


        private void PIM(P428Row C)
        {
            // Each step builds on the previous one, and Line53 is capped at 30000 before the final
            // subtraction.
            C.Line49 = Sub(C.Line47, C.Line48);
            C.Line52 = Sub(C.Line49, C.Line51);
            if (C.Line53 > 30000)
                C.Line53 = 30000;
            C.Line54 = Sub(C.Line52, C.Line53); // Remittance (or refund)
        }
        #endregion


        #region P479

        /// <summary>
        /// Claim Credits checkbox on the form
        /// </summary>
        /// <param name="claim"></param>
        public override void ClaimCredits(bool claim)
        {
            // These string values are the same ones ProcessP479 writes to the spouse's CheckCredit
            // box.
            if (claim)
                this.P479.check1 = "checked";
            else
                this.P479.check1 = "normal";
        }
        protected override void ProcessP479()
        {

            P479Row p479 = this.engMgr.DataCache.P479.Rows[rowId] as P479Row;
            if (p479 == null)
                return;
            p479.Line1 = this.userNetIncome.Line236;
            p479.Line2 = userTaxableIncome.Line250 + userTaxableIncome.Line244;
            p479.Line4 = userTaxableIncome.Line256_5;
            p479.Line3 = Sub(p479.Line1, p479.Line2);
            p479.Line5 = Sub(p479.Line3, p479.Line4);
            this.ProcessWorkSheet();


            // Bankrupt
            if (engMgr.IsBankrupt)
            {
                // if taxpayer was bankrupt, then do not process this form it will auto null
                p479.Line6 = 0;
            }
            // When IsMariedNo5522 is false, the filer gets the 350 amount alone and the spouse
            // lines are zeroed.
            if (!this.IsMariedNo5522)
            {
                p479.Line7 = 350;
                p479.Line8 = p479.Line11 = 0;
            }
            else
            {
                // Checking the box here unchecks the spouse's box on linked returns. Otherwise the
                // spouse's box is checked unless the spouse is bankrupt, so only one return
                // claims.
                if (this.IsChecked(p479, "CheckCredit") && !engMgr.IsBankrupt)
                {
                    p479.Line7 = 350;
                    p479.Line8 = 350;
                    if (engMgr.IsLinkedReturns)
                        spouseEngMgr.SetData(spouseEngMgr.DataCache.P479, "CheckCredit", "normal");
                }
                else
                {
                    if (engMgr.IsLinkedReturns)
                        if (!engMgr.IsSpouceBankrupt)
                            spouseEngMgr.SetData(spouseEngMgr.DataCache.P479, "CheckCredit", "checked");
                    p479.Line7 = 0;
                    p479.Line8 = 0;
                    p479.Line11 = 0;
                }
            }

            p479.Line9 = p479.Line7 + p479.Line8;

            p479.Line10 = p479.Line6;
            // On linked returns, Line11 is replaced by the spouse's Line_8 after the branches
            // above.
            if (engMgr.IsLinkedReturns)
                p479.Line11 = this.spouseEngMgr.GetValue(spouseEngMgr.DataCache.P479, "Line_8");
            p479.Line12 = p479.Line10 + p479.Line11;
            p479.Line13 = Sub(p479.Line9, p479.Line12);
            p479.Line14 = p479.Line6 + p479.Line13;

            // Uses the same 942 cap as the worksheet. For example, Line6 400 with Line7 and Line8
            // at 350 gives Line13 300 and Line14 700, under the cap.
            if (p479.Line14 > 942)
                p479.Line14 = 942;

            this.userTaxResult.Line479 = p479.Line14;
        }
        #endregion


        /// <summary>
        /// Fill the additional values in the NWT Worksheet
        /// </summary>
        protected override void ProcessWorkSheet()
        {

            //Call for Generic Process worksheet in the base class.
            base.ProcessWorkSheet();

            //*************** Table for Political Contribution NWT ****************/ 
            ProvincialTaxProcessor.PoliticalContributionType constnt =
                new PoliticalContributionType();

            // Each band holds a start amount, a rate and a base amount: 0 with 0.026 and 0, then
            // 12000 with 0.0125 and 312, then 48000 with 0.01 and 762.
            constnt.col12 = 0;
            constnt.col14 = 0.026;
            constnt.col16 = 0;

            constnt.col22 = 12000;
            constnt.col24 = 0.0125;
            constnt.col26 = 312;

            constnt.col32 = 48000;
            constnt.col34 = 0.01;
            constnt.col36 = 762;


            // This reads P479.Line5, so ProcessP479 must fill it before calling this method.
            double netIncome = P479.Line5;


            // For example, 20000 falls in the middle band: 8000 × 0.0125 = 100, plus 312 gives
            // 412.
            if (netIncome <= constnt.col22)
            {
                this.PWS.Line20_1_1 = netIncome;
                this.PWS.Line20_1_2 = constnt.col12;
                this.PWS.Line20_1_3 = PWS.Line20_1_1 - PWS.Line20_1_2;
                this.PWS.Line20_1_4 = PWS.Line20_1_3 * constnt.col14;
                this.PWS.Line20_1_5 = constnt.col16;
                this.PWS.Line20_1_6 = PWS.Line20_1_4 + PWS.Line20_1_5;
                PWS.Line20 = PWS.Line20_1_6;

            }
            else if (netIncome > constnt.col22 && netIncome <= constnt.col32)
            {
                this.PWS.Line20_2_1 = netIncome;
                this.PWS.Line20_2_2 = constnt.col22;
                this.PWS.Line20_2_3 = PWS.Line20_2_1 - PWS.Line20_2_2;
                this.PWS.Line20_2_4 = PWS.Line20_2_3 * constnt.col24;
                this.PWS.Line20_2_5 = constnt.col26;
                this.PWS.Line20_2_6 = PWS.Line20_2_4 + PWS.Line20_2_5;
                PWS.Line20 = PWS.Line20_2_6;
            }
            else if (netIncome > constnt.col32)
            {
                this.PWS.Line20_3_1 = netIncome;
                this.PWS.Line20_3_2 = constnt.col32;
                this.PWS.Line20_3_3 = PWS.Line20_3_1 - PWS.Line20_3_2;
                this.PWS.Line20_3_4 = PWS.Line20_3_3 * constnt.col34;
                this.PWS.Line20_3_5 = constnt.col36;
                this.PWS.Line20_3_6 = PWS.Line20_3_4 + PWS.Line20_3_5;
                PWS.Line20 = PWS.Line20_3_6;
            }

            // The worksheet result is capped at 942 and then copied to P479.Line6.
            if (PWS.Line20 > 942)
                PWS.Line20 = 942;

            P479.Line6 = PWS.Line20;

            // NWT Calculation for Line 5836
            this.PWS.Line5836_1 = this.P428.Polit;
            // Below 100, the whole contribution becomes Line51. At 100 or more, half the excess is
            // added to 100 and capped at 500. For example, 500 gives 300 and 1000 is capped at
            // 500.
            this.PWS.Line5836_2 = 100;
            this.PWS.Line5836_6 = 100;

            if (this.PWS.Line5836_1 < 100)
            {
                this.P428.Line51 = this.P428.Polit;
                this.PWS.Line5836_7 = this.PWS.Line5836_5 = this.PWS.Line5836_3 = 0;
            }
            else
            {
                this.PWS.Line5836_3 = Sub(PWS.Line5836_1, PWS.Line5836_2);
                this.PWS.Line5836_5 = this.PWS.Line5836_3 * 0.50;
                this.PWS.Line5836_7 = this.PWS.Line5836_5 + this.PWS.Line5836_6;
                if (this.PWS.Line5836_7 > 500)
                    this.PWS.Line5836_7 = 500;
                this.P428.Line51 = this.PWS.Line5836_7;
            }
        }
    }
}
