/*
 * Computes the Newfoundland and Labrador ("NL") provincial tax return for one return row (rowId),
 * by filling and deriving P428, P479 and several worksheet rows held in engMgr.DataCache.
 * HandleProvincialTax routes table names to ProcessP428 or ProcessP479. ProcessP428 runs the
 * worksheet, applies a three-bracket tax at 7.7%, 12.5% and 13.3%, adds up the non-refundable
 * amounts and takes 7.7% of the total as a credit. It then calls MIM for Line41 and LWM for the
 * reductions from Line51 to Line72, and LWM in turn calls GWM and CIM. The constructor seeds the
 * limits that the base class reads, and spouse values come from spouseEngMgr.
 */
using System;
using System.Collections.Specialized;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
	//*******************NEWFOUNDLAND &  LABRADOR******************
	public class NewfoundlandTaxProcessor : ProvincialTaxProcessor
	{
		/// <summary>
		/// FO is prorated into Line9, XO caps Line12, AO seeds Line10_1 and EO caps Line11 in
		/// ProcessP428. YN, FN, XN, AN, EN and KN are returned through the PWSLine overrides below.
		/// </summary>
		private double FO = 8578.0;
		private double XO = 7009.0;
		private double AO = 7711.0;
		private double EO = 7009.0;
		private double YN = 5476.0;
		private double FN = 30007.0;
		private double XN = 7711.0;
		private double AN = 8578.0;
		private double EN = 16037.0;
		private double KN = 5788.0;

        /// <summary>
        /// Fills the base-class tables before any processing runs. ProcessP428 caps Line17 at
        /// s2Value.line2Limit (1000). PWS.Line5844_M1 and Line5844_M2 set the bounds for Line19.
        /// </summary>
        public NewfoundlandTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber)
			: base(currentEngineMgr, rowNumber)
		{
			userTaxResult.Line479 = 0.0;

            // Limit, claim and column values of the political contribution table that the base
            // class uses. They are stored as given here.
            politicalContib.limitcontrib = 1150;
            politicalContib.limitclaim = 500;
            politicalContib.col12 = 0;
            politicalContib.col14 = 0.75;
            politicalContib.col16 = 0;

            politicalContib.col22 = 100;
            politicalContib.col24 = 0.50;
            politicalContib.col26 = 75;

            politicalContib.col32 = 550;
            politicalContib.col34 = 0.3333;
            politicalContib.col36 = 300;

            PWS.Line5808_5 = 0.15;

			line5820Limit = 2724.0;

			line5840Limit = 2724.0;

			PWS.Line5844_1 = 2724.0;
			PWS.Line5844_3 = 2315.0;
			PWS.Line5844_M1 = 5788.0;
			PWS.Line5844_M2 = 8512.0;

			// Line5872_2M is the 1868 ceiling that ProcessP428 applies to Line26, the 3% share of
			// net income.
			PWS.Line5872_2M = 1868.0;
			PWS.Line5872_3M = 100000000.0;

			s2Value.netIncomeLimit = 30007.0;
			s2Value.line1Limit = 5476.0;
			s2Value.line2Limit = 1000.0;

			s11Value.line3Base = 60.0;
			s11Value.line4Base = 200.0;
			s11Value.line17Max = 5000.0;

			userTaxResult.Line479 = 0.0;
		}

        /// <summary>
        /// Resets user overrides, dividend inputs and PS2 lines to their defaults. If the PS2 row
        /// is missing, the method returns before ClearT1163, so T1163 is then left as it was.
        /// </summary>
        public override void ClearInputFields()
        {
            P428.L5833Over = string.Empty;
            P428.L5820Over = string.Empty;
            P428.L5840Over = string.Empty;
            P428.L5848Over = string.Empty;

            P428.LowTax = "3044";
            P428.Line40_1 = 0;
            P428.Line41_1 = 0;
            P428.Line56 = 0;
            P428.Line58 = 0;
            P428.Line60 = 0;
            P428.Line63_1 = 0;

            P479.Line40MB0 = 0;
            P479.Addr1 = string.Empty;
            P479.Addr2 = string.Empty;
            P479.Addr3 = string.Empty;
            // Goes through the Line5860 property, so it zeroes P428.Line23.
            Line5860 = 0;
            TaxDataRep.PS2Row rowPS2 = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;
            if (rowPS2 == null) return;
            rowPS2.Line7 = rowPS2.Line6 = rowPS2.Line4 = rowPS2.Line3 = rowPS2.Line2 = rowPS2.Line1 = 0.0;
            rowPS2.Line9 = rowPS2.Line8 = rowPS2.Line5 = 0.0;

            ClearT1163();


        }

        protected override double AdoptionExpenseMax
        {
            get { return TaxGlobalContants.AdoptionExpNLMax; }
        }

        #region Taxfield Overrides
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

        override public double Line5860
        {
            get { return P428.Line23; }
            set { P428.Line23 = value; }
        }

        /// <summary>
        /// Adds the provincial bracket rate for P428.Line1 to the base rate. It relies on the
        /// Line3_3 and Line4_3 thresholds that ProcessP428 stores (34254 and 68508), so it must run
        /// after that. For example, with Line1 = 50000 the middle branch adds 12.5.
        /// </summary>
        protected override double MarginalRate(double netinc)
        {
            double bpa = base.MarginalRate(netinc);
            double m428 = 0;

            if (P428.Line1 <= P428.Line3_3)
            {
                m428 = 7.7;
            }
            else if (P428.Line1 <= P428.Line4_3 && P428.Line1 > P428.Line3_3)
            {
                m428 = 12.5;
            }
            else
            {
                m428 = 13.3;
            }
            return m428 + bpa;
        }
        override public string ProvSymbol
        {
            get { return "NL"; }
        }

        protected override string ProvNetfile
        {
            get { return "-NL"; }
        }

        /// <summary>
        /// Adds one error for each dividend inconsistency in the base list. Every check runs on its
        /// own, so one return can yield several messages. Line40_1 must not exceed Line120 -
        /// Line180 or Line120, and Line41_1 must not exceed Line180. The T1206 amounts L5572 and
        /// L5589 are checked against their T1206 limits and against the matching P428 amounts.
        /// </summary>
        protected override StringCollection NetfileErrors
        {
            get
            {
                TaxDataRep.P428Row p428Row = engMgr.DataCache.P428.Rows[rowId] as TaxDataRep.P428Row;
                StringCollection msgs = base.NetfileErrors;
                if (p428Row.Line40_1 > userIncome.Line120 - userIncome.Line180)
                {
                    msgs.Add(TaxEngineNLS.ErrorMessage(MSGID.NL6173_SANITY));
                }
                if (p428Row.Line40_1 > userIncome.Line120)
                {
                    msgs.Add(TaxEngineNLS.ErrorMessage(MSGID.NL6173_SANITY120));
                }
                if (p428Row.Line41_1 > userIncome.Line180)
                {
                    msgs.Add(TaxEngineNLS.ErrorMessage(MSGID.NL6168_SANITY180));
                }
                TaxDataRep.T1206Row childAmounts = engMgr.DataCache.T1206.Rows[rowId] as TaxDataRep.T1206Row;
                if (childAmounts.L5572 > childAmounts.Line1 - childAmounts.L6834)
                {
                    msgs.Add(TaxEngineNLS.ErrorMessage(MSGID.NL5572_SANITY));
                }
                if (childAmounts.L5572 > p428Row.Line40_1)
                {
                    msgs.Add(TaxEngineNLS.ErrorMessage(MSGID.NL6173_5572_SANITY));
                }
                if (childAmounts.L5589 > childAmounts.L6834)
                {
                    msgs.Add(TaxEngineNLS.ErrorMessage(MSGID.NL5589_SANITY));
                }
                if (childAmounts.L5589 > p428Row.Line41_1)
                {
                    msgs.Add(TaxEngineNLS.ErrorMessage(MSGID.NL6168_5589_SANITY));
                }
                // The combined check only applies when T1206 Line1 is above 0.99, so a zero or
                // sub-dollar Line1 adds no error.
                if (childAmounts.Line1 > 0.99)
                {
                    if (p428Row.Line41_1 + p428Row.Line40_1 > childAmounts.Line1)
                    {
                        msgs.Add(TaxEngineNLS.ErrorMessage(MSGID.NL5572_5589_SANITY));
                    }
                }
                return msgs;
            }
        }
        protected override StringCollection NetfileWarnings
        {
            get
            {
                StringCollection msgs = base.NetfileWarnings;
                // Warns when Line41 holds an amount while both dividend inputs it is computed from
                // are zero.
                if (Nzero(P428.Line41) && Zero(P428.Line40_1) && Zero(P428.Line41_1))
                {
                    msgs.Add(TaxEngineNLS.ErrorMessage(MSGID.NL_DIVIDENT));
                }
                return msgs;
            }
        }

        protected override double T1206LineCol2
        {
            get { return 0.133; }
        }

        protected override double T1206LineCol3
        {
            set { P428.Line38 = value; }
        }

        protected override double T1206LineCol4
        {
            get { return 0.11; }
        }

        protected override double T1206LineCol5
        {
            get { return 0.05; }
        }

        protected override double T1206LineCol6
        {
            get { return P428.Line50; }
        }

        protected override double T1206LineCol7
        {
            get { return P428.Line72; }
        }

        protected override double PoliticalContribution
        {
            get { return P428.Polit; }
        }

        protected override bool PromptForSPUCCB
        {
            get { return IsChecked(P428, TaxFieldsNS.provLowTax); }
        }


        /// <summary>
        /// Both this method and ClaimProvSpousalCredits write one of the same two LowTax codes.
        /// Whichever runs last decides the value.
        /// </summary>
        public override void ClaimCredits(bool claim)
        {
            if (claim)
            {
                P428.LowTax = "3044";
            }
            else
            {
                P428.LowTax = "6694";
            }
        }

        protected override double RC359_PROV_PER
        {
            get { return 42.3; }
        }

        protected override  double SpS2Line1()
        {
            // $CODE="spouse.ps2_1"
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxFieldsNS.L5166);
        }
        protected override double SpS2Line3()
        {
            // $CODE="spouse.ps2_3"
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxFieldsNS.Line3_3);
        }
        /// <summary>
        /// Compares the spouse's line260 with this return's Line3_3 threshold. Multiplying by
        /// 12.987012987012987 equals dividing by 0.077, the first-bracket rate. For a spouse Line37
        /// of about 4606.25 (income 50000), the result is about 59821.
        /// </summary>
        protected override double SpS2Line6()
        {
            // $CODE="spouse.ps2_6"
            double line260 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome, TaxFieldsNS.line260);
            if (line260 > P428.Line3_3)
            {
                return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxFieldsNS.Line37) /* taxable income */, 12.987012987012987);
            }
            return line260;
        }

        protected override double SpS2Line7()
        {
            // $CODE="userNetIncome.line236 + spouse.ps2_7"
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxFieldsNS.Line5712) +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxFieldsNS.Line5620) +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxFieldsNS.Line5607) +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxFieldsNS.Line5618) +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxFieldsNS.L5618) +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxFieldsNS.L5632) +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, TaxFieldsNS.L5523) +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, TaxFieldsNS.L5528) +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserNetIncome, TaxFieldsNS.line236) +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, TaxFieldsNS.RC310);
        }
        /// <summary>
        /// The loop adds the sX701 fields l9 through l20 (twelve fields, since i stops before 21).
        /// The extra amounts added after it are the ones ProcessP428 also includes in Line30.
        /// </summary>
        protected override double S11Line8()
        {
            double Result = 0;

            for (int i=9;i<21;i++)
            {
                Result += GetValue(TaxTables.sX701, TaxFieldsNS._l + Convert.ToString(i));
            }

            Result += P428.L5833;
            Result += GetValue(TaxTables.PS428, TaxFieldsNS.RC310);
            Result += userFederalTax.Line317;
            Result += userFederalTax.Line362;
            Result += userNetIncome.Line214;
            return Result;
        }

        override public void ClaimProvSpousalCredits(bool claim)
        {
            if (claim)
            {
                P428.LowTax = "3044";
            }
            else
            {
                P428.LowTax = "6694";
            }
        }

        /// <summary>
        /// Mirrors SpS2Line6 for this return. At or below the first threshold taxable income is
        /// returned as is; above it Line37 is scaled by 1/0.077.
        /// </summary>
        override protected double S11TaxOnTaxableIncome
        {
            get
            {
                if (userTaxableIncome.Line260 > P428.Line3_3)
                {
                    return DolMultiply(P428.Line37, 12.987012987012987);
                }
                return userTaxableIncome.Line260;
            }
        }

        /// <summary>
        /// Order matters: the worksheet runs first, then brackets and credits, then MIM for Line41,
        /// then LWM twice around the foreign tax step, and last T1206 or Line428 followed by
        /// ProcessTaxResult. The local P428 row hides the inherited P428 member for the rest of the
        /// method.
        /// </summary>
        protected override void ProcessP428()
        {
            ProcessWorkSheet();
            TaxDataRep.P428Row P428 = engMgr.DataCache.P428.Rows[rowId] as TaxDataRep.P428Row;
            if (P428 == null) return;

            // Wipe out the accumulated values for the tax rows.
            for (int r = 2; r < 5; ++r)
            {
                // Clears columns 2 to 8 of rows 2 to 4, except column 5. Line2_3 and Line2_7
                // therefore stay zero, so the first bracket is simply Line1 × 7.7%.
                for (int c = 2; c < 9; ++c)
                    if (c != 5)
                        P428["l" + r + "_" + c] = 0.0;
            }


            // Bracket thresholds and the fixed tax carried into each upper bracket. For example,
            // 34254 × 0.077 ≈ 2638, and 2638 + (68508 − 34254) × 0.125 ≈ 6919.
            P428.Line3_3 = 34254;
            P428.Line3_7 = 2638;
            P428.Line4_3 = 68508;
            P428.Line4_7 = 6919;

            bool Bankrupt = engMgr.IsBankrupt;
            double BankRuptFactor = 1;
            if (Bankrupt) BankRuptFactor = ProrateBankRuptFactor;

            float ProrateFact;
            ProrateFact = ProrateFactor;
            P428.Line9 = DolMultiply(FO, ProrateFact);

            double TempVal = 0;

            P428.Line1 = GetValue(TaxTables.T1, TaxFieldsNS.line260);
            P428.Line10 = PWS.Line5808_7;
            TempVal = PWS.Line5816_3;
            double TempVal2 = DolMultiply(XO, ProrateFact);
            // Line12 is the smaller of the worksheet amount and the prorated XO. It is then scaled
            // by BankRuptFactor, which is 1 unless the return is bankrupt.
            P428.Line12 = TempVal > TempVal2 ? TempVal2 : TempVal;
            P428.Line12 = DolMultiply(P428.Line12, BankRuptFactor);
            // When the box is unchecked, Line13 follows the worksheet value. When it is checked,
            // the user's value stands but is capped at the worksheet value. The cap is skipped
            // while engMgr.Loading, so values being loaded are not clipped. Line18 and Line20
            // below follow the same rule.
            if (!IsChecked(P428, TaxFieldsNS.provLow_tax_A))
            {
                if (!DblEqual(P428.Line13, PWS.Line5820_5))
                {
                    P428.Line13 = PWS.Line5820_5;
                }
            }
            else if (P428.Line13 > PWS.Line5820_5 && !engMgr.Loading)
            {
                P428.Line13 = PWS.Line5820_5;
            }
            if (!IsChecked(P428, TaxFieldsNS.provLow_tax_B))
            {
                if (!DblEqual(P428.Line18, PWS.Line5840_5))
                {
                    P428.Line18 = PWS.Line5840_5;
                }
            }
            else if (P428.Line18 > PWS.Line5840_5)
            {
                if (!engMgr.Loading)
                {
                    P428.Line18 = PWS.Line5840_5;
                }
            }
            // Under 18, Line19 is the T7801 amount plus 5788, capped at 8512, or 0 when there is
            // no T7801 amount. From 18 up, it is 5788 if federal Line316 is positive. Example:
            // 3000 + 5788 = 8788, capped to 8512.
            if (UserAge() < 18)
            {
                TempVal = GetValue(TaxTables.T7801, TaxFieldsNS.Line40047);

                if (TempVal > 0)
                {
                    TempVal += PWS.Line5844_M1;
                    P428.Line19 = (TempVal > PWS.Line5844_M2) ? PWS.Line5844_M2 : TempVal;
                }
                else
                {
                    P428.Line19 = 0;
                }
            }
            else if (userFederalTax.Line316 > 0)
            {
                P428.Line19 = PWS.Line5844_M1;
            }
            else
            {
                P428.Line19 = 0;
            }
            P428.Line19 = DolMultiply(P428.Line19, ProrateBankRuptFactor);

            if (!IsChecked(P428, TaxFieldsNS.provLow_tax_C))
            {
                if (!DblEqual(P428.Line20, PWS.Line5848_9))
                {
                    P428.Line20 = PWS.Line5848_9;
                }
            }

            else if (P428.Line20 > PWS.Line5848_9 && !engMgr.Loading)
            {
                P428.Line20 = PWS.Line5848_9;
            }

            P428.Line28 = PWS.Line5872_3;

            P428.Line14 = userFederalTax.Line308;
            P428.Line15 = userFederalTax.Line310;
            P428.Line16 = userFederalTax.Line312;
            P428.Line17 = userFederalTax.Line314;
            if (P428.Line17 > s2Value.line2Limit) P428.Line17 = s2Value.line2Limit;  //Guard against invalid claim; limit to 1000

            P428.Line21 = userFederalTax.Line319;
            P428.Line22 = GetValue(engMgr.DataCache.PS11, TaxFieldsNS.line4_4);
            P428.Line24 = DolMultiply(GetValue(engMgr.DataCache.PS2, TaxFieldsNS.line7), engMgr.IsBankrupt == false ? 1.0 : ProrateFact);
            P428.Line33_1 = GetValue(engMgr.DataCache.UserSchedule9, TaxFieldsNS.L6669DivNL);
            P428.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, TaxFieldsNS.L6672DivNL2);

            // Only the bracket row holding Line1 is filled; the other rows stay cleared by the
            // loop above. Example: Line1 = 50000 gives (50000 − 34254) × 0.125 = 1968.25, plus
            // 2638, so Line37 is about 4606.25.
            if (P428.Line1 <= P428.Line3_3)
            {
                P428.Line2_2 = P428.Line1;
                P428.Line2_4 = P428.Line2_2 - P428.Line2_3;
                P428.Line2_6 = DolMultiply(P428.Line2_4, 77.0 / 1000.0);
                P428.Line2_8 = P428.Line2_6 + P428.Line2_7;
                P428.Line37 = P428.Line2_8;
            }
            else if (P428.Line1 <= P428.Line4_3 && P428.Line1 > P428.Line3_3)
            {
                P428.Line3_2 = P428.Line1;
                P428.Line3_4 = P428.Line3_2 - P428.Line3_3;
                P428.Line3_6 = DolMultiply(P428.Line3_4, 125.0 / 1000.0);
                P428.Line3_8 = P428.Line3_6 + P428.Line3_7;
                P428.Line37 = P428.Line3_8;
            }
            else
            {
                P428.Line4_2 = P428.Line1;
                P428.Line4_4 = P428.Line4_2 - P428.Line4_3;
                P428.Line4_6 = DolMultiply(P428.Line4_4, 133.0 / 1000.0);
                P428.Line4_8 = P428.Line4_6 + P428.Line4_7;
                P428.Line37 = P428.Line4_8;
            }

            if (!Bankrupt)
                P428.Line10_1 = DolMultiply(AO /*col-nl-6a*/, ProrateFact);
            else
                P428.Line10_1 = AO; /*col_nl_6a */
            // The married amount is AO minus the spouse's federal Line303_4, floored at zero and
            // capped at EO. Example: 7711 − 1000 = 6711, which stays under 7009. It is zeroed when
            // the spouse amount is not claimed.
            if (IsMaried)
            {
                P428.Line10_2 = userFederalTax.Line303_4;
                TempVal = P428.Line10_1 - P428.Line10_2;
                TempVal = TempVal < 0 ? 0 : TempVal;

                P428.Line11_1 = TempVal;
                P428.Line11 = TempVal > EO /*col-nl-6b*/ ? EO /*col-nl-6b*/ : TempVal;
                if (Bankrupt) P428.Line11 = DolMultiply(P428.Line11, ProrateFact);
                if (!ClaimSpouseAmount)//spousalamount
                {
                    P428.Line11 = 0.0;
                }

            }

            else
            {
                P428.Line11 = P428.Line10_2 = P428.Line10_3 = 0;
            }

            // Only one of Line11 and Line12 survives. Line12 is kept only if it exceeds Line11 and
            // federal Line305 exceeds Line303; otherwise Line12 is zeroed.
            if (P428.Line12 > P428.Line11 && userFederalTax.Line305 > userFederalTax.Line303)
            {
                P428.Line11 = 0;
            }
            else
            {
                P428.Line12 = 0;
            }

            // Line26 is 3% of net income, capped at 1868. Example: net income 40000 gives 1200,
            // and the cap starts to apply at about 62267.
            TempVal = userNetIncome.Line236 * (3.0 / 100.0);
            P428.Line26 = TempVal < PWS.Line5872_2M ? TempVal : PWS.Line5872_2M;
            P428.Line25 = userFederalTax.Line330;
            P428.Line27 = Sub(P428.Line25, P428.Line26);
            P428.Line29 = P428.Line27 + P428.Line28;
            // Notifications are forced on while L5833 is set. The finally block restores the
            // previous setting even if SetL5833 throws.
            bool wasEnabled = engMgr.EnableInMemDbNotification;
            engMgr.EnableInMemDbNotification = true;
            try
            {
                if (!IsChecked(P428, TaxFieldsNS.provPerson_tax_4) || !IsMaried)
                {
                    SetL5833(P428, GetProvAdoptionExpenses());
                    if (engMgr.IsLinkedReturns)
                    {
                        if (!MyIncMoreSpInc) SetL5833(P428, 0);
                    }
                }
            }
            finally
            {
                engMgr.EnableInMemDbNotification = wasEnabled;
            }

            // Line30 adds up every non-refundable amount. Line32 is 7.7% of it, and the dividend
            // credits at 7.7% and 13.3% are added to give Line40.
            TempVal = P428.Line9;
            TempVal += P428.Line10;
            TempVal += P428.Line11;
            TempVal += P428.Line12;
            TempVal += P428.Line13;
            TempVal += P428.Line14;
            TempVal += P428.Line15;
            TempVal += P428.Line16;
            TempVal += P428.Line17;
            TempVal += P428.L5833;
            TempVal += userFederalTax.Line317;
            TempVal += userFederalTax.Line362;
            TempVal += userNetIncome.Line214;
            TempVal += P428.Line18;
            TempVal += P428.Line19;
            TempVal += P428.Line20;
            TempVal += P428.Line21;
            TempVal += P428.Line22;
            TempVal += P428.L5860_1;
            TempVal += P428.Line24;
            TempVal += P428.Line29;
            TempVal += GetValue(engMgr.DataCache.RC269, TaxFieldsNS.RC310);//Ref.rc269.rc310

            P428.Line30 = TempVal;
            P428.Line32 = DolMultiply(TempVal, 77.0 / 1000.0);
            P428.Line33 = DolMultiply(P428.Line33_1, 77.0 / 1000.0);
            P428.Line34 = DolMultiply(P428.Line34_1, 133.0 / 1000.0);
            P428.Line35 = P428.Line33 + P428.Line34;
            P428.Line36 = P428.Line40 = P428.Line32 + P428.Line35;
            P428.Line39 = P428.Line37 + P428.Line38;


            P428.Line42_1 = userNetFederalTax.Line426;
            P428.Line43_1 = userNetFederalTax.Line427;
            // MIM must run here: it fills Line41, which Line44 adds next.
            MIM();
            // Line42, Line43 and Line46 each take 51.3% of the federal amount on their _1 line.
            P428.Line42 = DolMultiply(P428.Line42_1, 513.0 / 1000.0);
            P428.Line43 = DolMultiply(P428.Line43_1, 513.0 / 1000.0);
            P428.Line44 = P428.Line40 + P428.Line41 + P428.Line42 + P428.Line43;
            P428.Line45 = Sub(P428.Line39, P428.Line44);

            if (Nzero(GetValue(engMgr.DataCache.T691, TaxFieldsNS.L5892)/*t691.5892!=0*/))
            {
                P428.Line46_1 = GetValue(engMgr.DataCache.T691, TaxFieldsNS.L6801);//t691.6801
            }
            else
            {
                P428.Line46_1 = 0;
            }
            P428.Line46 = DolMultiply(P428.Line46_1, 513.0 / 1000.0);
            P428.Line47 = P428.Line45 + P428.Line46;
            P428.Line50 = 0;
            // The first pass runs with Line50 = 0 so that Line72 exists for ProvincialForeignTax.
            // After Line50 is read from T2209, the second pass recomputes every line from Line51
            // onwards.
            LWM(P428);
            ProvincialForeignTax(P428.Line72);
            P428.Line50 = GetValue(engMgr.DataCache.T2209, TaxFieldsNS.L5523);//t2209.5523
            LWM(P428);

            // At age 17 or under, Line428 is left to ProcessT1206. Otherwise it is taken directly
            // from Line72.
            if (UserAge() <= 17)
            {
                ProcessT1206();
            }
            else
            {
                userTaxResult.Line428 = P428.Line72;
            }
            P428.Line76 = Sub(P428.Line71, P428.Line62_1);
            ProcessTaxResult();
        }

        /// <summary>
        /// Takes Line47 down to Line72 through successive reductions. GWM must run after Line57 and
        /// before Line59, because it reads Line57 and writes Line58. CIM reads Line59 and writes
        /// Line56_1. The P479 income it builds feeds Line66.
        /// </summary>
        private void LWM(TaxDataRep.P428Row C)
        {
            C.Line51 = Sub(C.Line47, C.Line50);
            C.Line53 = PWS.Line20;//pws.20
            C.Line54 = Sub(C.Line51, C.Line53);
            // Under 18 a positive Line56 is reported as an error and zeroed. For everyone, Line56
            // is capped at 2000.
            if (UserAge() < 18)
            {
                if (C.Line56 > 0)
                {
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.AgeLess18, TaxTables.P428Cache, TaxFieldsNS.GWM);
                    C.Line56 = 0;
                }
            }
            if (C.Line56 > 2000) C.Line56 = 2000;
            C.Line57 = Sub(C.Line54, C.Line56);

            GWM();
            C.Line59 = Sub(C.Line57, C.Line58);
            CIM();
            C.Line62_1 = Sub(C.Line59, C.Line56_1);
            C.Line69_1 = Sub(C.Line62_1, C.Line63_1);
            // On linked returns Line60 is copied from the spouse's l69_2. It is then zeroed for a
            // bankrupt return, and also when IsMariedNo5522 is false and the net5022 box is
            // unchecked.
            if (engMgr.IsLinkedReturns)
            {
                C.Line60 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, TaxFieldsNS.l69_2);
            }
            if (engMgr.IsBankrupt)
            {
                C.Line60 = 0;
            }
            if (!IsMariedNo5522 && Nzero(C.Line60))
            {
                if (!IsChecked(Netfile, TaxFieldsNS.net5022))//net5022
                    C.Line60 = 0;
            }
            C.Line61 = Sub(C.Line69_1, C.Line60);
            double line236 = userNetIncome.Line236;
            double G326 = S3Line124Offset;

            // + l1_1 = (userNetIncome.line236 - (nl_widow_offset + your_p428.rc310))
            double L1_1 = Sub(line236, G326 + P479.RC310);

            // + l2_1 = spouse.info.SpouceNetIncome-net.L5230-net.L5229
            P479.L2_1 = Sub(userInfo.SpouceNetIncome, Netfile.L5230 + Netfile.L5229);

            // + l2_2 = spouse.info.SpouceUCCR+spouse.info.SpouceRDSPR
            P479.L2_2 = userInfo.SpouceUCCR + userInfo.SpouceRDSPR;
            // + l2_3 = l2_1+l2_2
            P479.L2_3 = P479.L2_1 + P479.L2_2;
            // + l2_4 = spouse.info.SpouceUCCB+spouse.info.SpouceRDSPI
            P479.L2_4 = userInfo.SpouceUCCB + userInfo.SpouceRDSPI;
            // + l2_5 = l2_3-l2_4
            P479.L2_5 = Sub(P479.L2_3, P479.L2_4);
            // P479.inc combines the user's adjusted net income (L1_5) with the spouse's adjusted
            // net income (L2_5).
            P479.L1_1 = L1_1;
            P479.L1_2 = this.userNetIncome.Line213 + this.userNetIncome.Line232_9;

            // + l1_3 = l1_1+l1_2
            P479.L1_3 = P479.L1_1 + P479.L1_2;
            // + l1_4 = userIncome.l117+userIncome.l125
            P479.L1_4 = this.userIncome.Line117 + this.userIncome.Line125;
            // + l1_5 = l1_3-l1_4
            P479.L1_5 = Sub(P479.L1_3, P479.L1_4);
            // + inc = l2_5+l1_5
            P479.inc = P479.L2_5 + P479.L1_5;
            if (!IsMaried || (Zero(C.Line60) && IsChecked(C, TaxFieldsNS.provLowTax)))
            {
                if (!engMgr.IsBankrupt)
                {
                    // Base 683, plus 380 if married, plus 380 if Line12 is nonzero. The cap of
                    // 1063 binds only when both additions apply.
                    C.Line62 = 683.0;
                    if (IsMaried)
                    {
                        C.Line63 = 380.0;
                    }
                    else
                    {
                        C.Line63 = 0.0;
                    }
                    if (Nzero(C.Line12))
                    {
                        C.Line64 = 380.0;
                    }
                    else
                    {
                        C.Line64 = 0.0;
                    }
                    C.Line65 = C.Line62 + C.Line63 + C.Line64;
                    if (C.Line65 > 1063)
                    {
                        C.Line65 = 1063;
                    }
                    C.Line66 = P479.inc;
                    // The reduction is 16% of income above 31362, or above 18547 when neither
                    // addition applies. Example: single with inc = 20000 gives 683 − 0.16 × 1453 ≈
                    // 450.52 for Line71.
                    if (Nzero(C.Line63) || Nzero(C.Line64))
                    {
                        C.Line67 = 31362;
                    }
                    else
                    {
                        C.Line67 = 18547;
                    }
                    C.Line68 = Sub(C.Line66, C.Line67);
                    C.Line69 = DolMultiply(C.Line68, 160.0 / 1000.0);
                    C.Line71 = Sub(C.Line65, C.Line69);
                }
                else
                {
                    for (int crap = 62; crap <= 71; ++crap)
                    {
                        C[TaxFieldsNS._l + crap] = 0.0;
                    }
                }
            }
            else
            {
                for (int crap = 62; crap <= 71; ++crap)
                {
                    C[TaxFieldsNS._l + crap] = 0.0;
                }
            }
            C.Line72 = Sub(C.Line61, C.Line71);
        }

        private void GWM()
        {
            TaxDataRep.NLT1272Row GWM = engMgr.DataCache.NLT1272.Rows[rowId] as TaxDataRep.NLT1272Row;
            if (GWM == null) return;
            if (UserAge() < 18)
            {
                if (GWM.Line1 > 0)
                {
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.AgeLess18, TaxTables.TT366, TaxFieldsNS.OAS);
                    GWM.Line1 = 0;
                }
            }
            GWM.Line3 = GWM.Line1 + GWM.Line2;
            GWM.Line4 = GWM.Line3;

            if (GWM.Line4 > 50000) GWM.Line4 = 50000;
            GWM.Line5 = P428.Line57;

            GWM.Line6 = GWM.Line4;
            if (GWM.Line6 > GWM.Line5)
                GWM.Line6 = GWM.Line5;
            P428.Line58 = GWM.Line6;

            GWM.Line7 = GWM.Line3;

            GWM.Line8 = GWM.Line6;
            GWM.Line9 = Sub(GWM.Line7, GWM.Line8);

            GWM.Line13 = GWM.Line10 + GWM.Line11 + GWM.Line12;
            GWM.Line14 = Sub(GWM.Line9, GWM.Line13);
        }

        /// <summary>
        /// L6174 + Line2 is capped at 50000 and limited to P428.Line59, and the result goes to
        /// P428.Line56_1. Line9 is the unused part and Line13 subtracts L6183 to L6185 from it. A
        /// missing NLT1297 row leaves Line56_1 unchanged.
        /// </summary>
        private void CIM()
        {
            TaxDataRep.NLT1297Row CIM = engMgr.DataCache.NLT1297.Rows[rowId] as TaxDataRep.NLT1297Row;

            if (CIM == null) return;

            CIM.Line3 = CIM.L6174 + CIM.Line2;
            CIM.Line4 = CIM.Line3;

            if (CIM.Line4 > 50000) CIM.Line4 = 50000;
            CIM.Line5 = P428.Line59;

            CIM.Line6 = CIM.Line4;
            if (CIM.Line6 > CIM.Line5)
                CIM.Line6 = CIM.Line5;
            P428.Line56_1 = CIM.Line6;

            CIM.Line7 = CIM.Line3;


            CIM.Line8 = CIM.Line6;
            CIM.Line9 = Sub(CIM.Line7, CIM.Line8);

            CIM.Line12 = CIM.L6183 + CIM.L6184 + CIM.L6185;
            CIM.Line13 = Sub(CIM.Line9, CIM.Line12);
        }

        /// <summary>
        /// Line479 becomes 15% of NLT1129 Line1 plus Line3 and Line4. Example: 1000 gives 150, plus
        /// Line3 + Line4. A missing row leaves Line479 at its prior value.
        /// </summary>
        protected override void ProcessP479()
        {
            TaxDataRep.NLT1129Row NLT1129 = engMgr.DataCache.NLT1129.Rows[rowId] as TaxDataRep.NLT1129Row;

            if (NLT1129 == null) return;
            NLT1129.Line2 = DolMultiply(NLT1129.Line1, .15);
            NLT1129.Line5 = NLT1129.Line3 + NLT1129.Line4;
            NLT1129.Line6 = NLT1129.Line2 + NLT1129.Line5;
            userTaxResult.Line479 = NLT1129.Line6;
        }

        /// <summary>
        /// With Line120 present and Line180 zero, Line41 = 11% of Line40_1 + 5.4% of (Line120 −
        /// Line40_1); for example 10000 and 4000 give 440 + 324 = 764. Otherwise Line180 is split
        /// out and its parts are taxed at 5% (Line41_1) and 4.1% (the rest). Example: 10000, 3000,
        /// 4000, 1000 gives 440 + 162 + 50 + 82 = 734.
        /// </summary>
        private void MIM()
        {
            if (!Zero(userIncome.Line120))
            {
                if (Zero(userIncome.Line180))
                {
                    PWS.LinePad0 = Sub(userIncome.Line120, P428.Line40_1);
                    PWS.Line6152_1 = DolMultiply(P428.Line40_1, 11.0 / 100.0);
                    PWS.LinePad1 = DolMultiply(PWS.LinePad0, 5.4 / 100.0);
                    PWS.LinePad2 = PWS.Line6152_1 + PWS.LinePad1;
                    P428.Line41 = PWS.LinePad2;
                }
                else
                {
                    // Zeroes the single-rate pad lines so that no stale values from the other
                    // branch remain.
                    PWS.LinePad2 = PWS.LinePad1 = PWS.LinePad0 = PWS.Line6152_1 = 0.0;
                    PWS.Line6152_2 = Sub(userIncome.Line120, userIncome.Line180);
                    PWS.LinePad3 = Sub(PWS.Line6152_2, P428.Line40_1);
                    PWS.Line6152_3 = DolMultiply(P428.Line40_1, 11.0 / 100.0);
                    PWS.Line6152_4 = DolMultiply(PWS.LinePad3, 5.4 / 100.0);
                    PWS.Line6152_5 = PWS.Line6152_3 + PWS.Line6152_4;
                    PWS.LinePad4 = Sub(userIncome.Line180, P428.Line41_1);
                    PWS.LinePad5 = DolMultiply(P428.Line41_1, 5.0 / 100.0);
                    PWS.LinePad6 = DolMultiply(PWS.LinePad4, 4.1 / 100.0);
                    PWS.LinePad7 = PWS.Line6152_5 + PWS.LinePad5 + PWS.LinePad6;
                    P428.Line41 = PWS.LinePad7;
                }
            }
            else
            {
                PWS.LinePad2 = PWS.LinePad1 = PWS.LinePad0 = PWS.Line6152_1 = 0.0;
                PWS.Line6152_2 = Sub(userIncome.Line120, userIncome.Line180);
                PWS.LinePad3 = Sub(PWS.Line6152_2, P428.Line40_1);
                PWS.Line6152_3 = DolMultiply(P428.Line40_1, 11.0 / 100.0);
                PWS.Line6152_4 = DolMultiply(PWS.LinePad3, 5.4 / 100.0);
                PWS.Line6152_5 = PWS.Line6152_3 + PWS.Line6152_4;
                PWS.LinePad4 = Sub(userIncome.Line180, P428.Line41_1);
                PWS.LinePad5 = DolMultiply(P428.Line41_1, 5.0 / 100.0);
                PWS.LinePad6 = DolMultiply(PWS.LinePad4, 4.1 / 100.0);
                PWS.LinePad7 = PWS.Line6152_5 + PWS.LinePad5 + PWS.LinePad6;
                P428.Line41 = PWS.LinePad7;
            }
        }
        #endregion

        /// <summary>
        /// NL_4WS and PS428 both recompute the whole of P428, and PS479 recomputes NLT1129. Any
        /// other table goes to the base class, and true means the table was handled here.
        /// </summary>
        public override bool HandleProvincialTax(string tableName)
        {
            switch (tableName)
            {
                case TaxTables.NL_4WS:
                case TaxTables.PS428:
                    ProcessP428();
                    return true;
                case TaxTables.PS479:
                    ProcessP479();
                    return true;
            }
            return base.HandleProvincialTax(tableName);
        }
    }
}
