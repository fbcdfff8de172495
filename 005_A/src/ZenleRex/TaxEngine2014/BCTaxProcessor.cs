/*
 * Computes a province's tax and credit lines for the "BC" symbol by filling P428, P479 and related
 * data-cache rows and overriding hooks of ProvincialTaxProcessor. The constructor loads limits
 * into base-class structures, and the PWS-prefixed properties pass the static amounts to the base
 * worksheet code. HandleProvincialTax sends "CalcP428" to SWM and then ProcessP428. ProcessP428
 * picks a bracket, totals credits, runs HWM twice around the foreign-tax step and ends with
 * ProcessP479 and ProcessTaxResult. The S11, PS11, BPA and PS1 table names go straight to
 * ProcessP479, which calls DWM and writes its total back to the S11 table.
 */
using System;
using System.Collections.Specialized;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    public class BCTaxProcessor : ProvincialTaxProcessor
    {
        #region constants
        /// <summary>
        /// Fixed amounts read by ProcessP428: TN seeds row Line9 and UN seeds Line10_1, both scaled
        /// by ProrateFactor, while ZN caps Line11 and GN, after proration, caps Line12.
        /// </summary>
        private static double TN = 9869.00;
        private static double UN = 9295.00;
        private static double ZN = 8450.00;
        private static double GN = 8450.00;

        /// <summary>
        /// Returned unchanged by the PWSLine58xx_1 overrides below. YN and FN repeat
        /// s2Value.line1Limit and s2Value.netIncomeLimit, and KN repeats PWS.Line5844_M1, so a
        /// change to one of these amounts must be made in both places.
        /// </summary>
        private static double YN = 4426.00;
        private static double FN = 32943.00;
        private static double XN = 9295.00;
        private static double AN = 11197.00;
        private static double EN = 18933.00;

        private static double KN = 7402.00; 
        #endregion
        /// <summary>
        /// Every value set here is stored in base-class state (politicalContib, PWS, s2Value,
        /// s11Value and the two line limits), so it applies to whatever base code later reads those
        /// fields.
        /// </summary>
        public BCTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber)
            : base(currentEngineMgr, rowNumber)
        {
            //set limit for political contribution.
            this.politicalContib.limitcontrib = 1150.00;
            this.politicalContib.limitclaim = 500.00;
            this.politicalContib.col12 = 0.00;
            this.politicalContib.col14 = 0.75;
            this.politicalContib.col16 = 0.00;
            this.politicalContib.col22 = 100.00;
            this.politicalContib.col24 = 0.50;
            this.politicalContib.col26 = 75.00;
            this.politicalContib.col32 = 550.00;
            this.politicalContib.col34 = 0.3333;
            this.politicalContib.col36 = 300.00;

            //PWS calculation parameters;
            this.PWS.Line5808_5 = 0.15;//This is BC;
            // line5820Limit, line5840Limit and PWS.Line5844_1 all hold the same 4318 amount, so a
            // new claim limit has to be written to all three.
            this.line5820Limit = 4318.00;// use the line 13 limit ;
            this.line5840Limit = 4318.00;// use the line 18 limit;
            this.PWS.Line5844_1 = 4318.00;// use the line 19 Claim Limit;
            this.PWS.Line5844_3 = 2507.00;// use the line 19 minus amount;
            this.PWS.Line5844_M1 = 7402.00;// use the line 19 Amount;
            this.PWS.Line5844_M2 = 11720.00;// use the line 19 limit;
            this.PWS.Line5872_2M = 2052.00;// use the line 5872_2 MAX;
            this.PWS.Line5872_3M = 100000000.00;// no limit for line 5872_3;

            this.s2Value.netIncomeLimit = 32943.00;
            this.s2Value.line1Limit = 4426.00;
            this.s2Value.line2Limit = 1000.00;
            this.s11Value.line3Base = 60.00;
            this.s11Value.line4Base = 200.00;
            this.s11Value.line17Max = 5000.00;

        }

        /// <summary>
        /// Resets user-entered overrides and amounts on P428 and P479 to empty or zero, then zeroes
        /// PS2 lines and calls ClearT1163. If no PS2 row exists for rowId, the method returns early
        /// and ClearT1163 is skipped as well.
        /// </summary>
        public override void ClearInputFields()
        {
            this.P428.L5833Over = string.Empty;
            this.P428.L5820Over = string.Empty;
            this.P428.L5840Over = string.Empty;
            this.P428.L5848Over = string.Empty;
            this.P428.Line67 = 0.00;
            this.P428.Line68 = 0.00;
            this.P479.Line13 = 0.00;
            this.P479.Line14 = 0.00;
            this.P479.Line15 = 0.00;
            this.P479.Line17 = 0.00;
            this.P479.Line18 = 0.00;
            this.P479.Line40MB0 = 0.00;
            this.P479.Addr1 = string.Empty;
            this.P479.Addr2 = string.Empty;
            this.P479.Addr3 = string.Empty;
            this.P479.check1 = string.Empty;
            //For line 5860, clear the PS2 row directly since formula line does not have input code reference.
            this.Line5860 = 0.00;
            TaxDataRep.PS2Row ps2Row = (engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row);
            if (ps2Row == null) { return; }
            {
                // The chained assignment writes zero into each listed PS2 line. Only Line1 through
                // Line9 are cleared here; higher PS2 lines keep their values.
                double dd;
                ps2Row.Line7 = dd = 0.00;
                ps2Row.Line6 = dd;
                ps2Row.Line4 = dd;
                ps2Row.Line3 = dd;
                ps2Row.Line2 = dd;
                ps2Row.Line1 = dd;
            }
            {
                double dd;
                ps2Row.Line9 = dd = 0.0;
                ps2Row.Line8 = dd;
                ps2Row.Line5 = dd;
            }
            ClearT1163();
        }

        /// <summary>
        /// Each PWS getter returns its static field as is, with no proration applied at this level.
        /// </summary>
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

        protected override bool PromptForSPUCCB
        {
            get
            {
                return IsChecked(P479, "36490"); // line 5;
            }
        }
        /// <summary>
        /// Writes "2" to P479.pst only when claiming on a return that is neither deceased nor
        /// bankrupt; every other case writes "1". ProcessP479 treats pst "2" as the signal to
        /// compute Line8 and Line11.
        /// </summary>
        public override void ClaimCredits(bool claim)
        {
            if (claim && !engMgr.IsDeceased && !engMgr.IsBankrupt)
                P479.pst = "2";
            else
                P479.pst = "1";
        }

        #region property Line5860
        /// <summary>
        /// In BC a17 line 15% has to reset to 100% in BC line 21;
        /// </summary>
        public override double Line5860
        {
            // Reads and writes P428.Line23 directly, so the assignment of zero in ClearInputFields
            // also zeroes P428.Line23.
            get
            {
                return P428.Line23;
            }
            set
            {
                P428.Line23 = value;
            }
        }

        /// <summary>
        /// Adds a provincial percentage to the base rate, chosen with the bracket thresholds that
        /// ProcessP428 writes into P428. The percentages match the bracket rates used there (0.077
        /// there, 7.70 here), so both places must change together. Example: Line1 = 80000 is above
        /// Line4_3 (75213) and at or below Line5_3 (86354), so 10.50 is added. If the thresholds
        /// are still zero, any positive Line1 reaches the final 16.80 branch.
        /// </summary>
        protected override double MarginalRate(double netinc)
        {
            double dd = base.MarginalRate(netinc);
            double lrate = 0.00;
            if (P428.Line1 <= P428.Line3_3)
            {
                lrate = 5.06;
            }
            else if ((P428.Line1 <= P428.Line4_3) && (P428.Line1 > P428.Line3_3))
            {
                lrate = 7.70;
            }
            else if ((P428.Line1 <= P428.Line5_3) && (P428.Line1 > P428.Line4_3))
            {
                lrate = 10.50;
            }
            else if ((P428.Line1 <= P428.Line6_3) && (P428.Line1 > P428.Line5_3))
            {
                lrate = 12.29;
            }
            else if ((P428.Line1 <= P428.Line7_3) && (P428.Line1 > P428.Line6_3))
            {
                lrate = 14.70;
            }
            else
            {
                lrate = 16.80;
            }
            return (lrate + dd);
        }
        #endregion

        #region ProvSymbol
        public override string ProvSymbol
        {
            get { return "BC"; }
        }
        #endregion

        #region ProvNetfile
        /// <summary>
        /// Netfile prov
        /// </summary>
        protected override string ProvNetfile
        {
            get { return BCEfileProfile.ProvNetfileBC; }
        }
        #endregion

        #region PoliticalContribution
        /// <summary>
        /// Political Contributions
        /// </summary>
        protected override double PoliticalContribution
        {
            get { return P428.Polit; }
        }
        #endregion

        #region T1206 block
        /// <summary>
        /// Col2 equals the top bracket rate used in ProcessP428, and Col4 and Col5 equal the two
        /// rates passed to DoDividentTaxCredit there.
        /// </summary>
        protected override double T1206LineCol2
        {
            get { return 0.168; }
        }

        protected override double T1206LineCol3
        {//Both sides use the same field of BC;
            // The value written here lands in P428.Line38, which ProcessP428 adds to Line37 to
            // form Line39.
            set { P428.Line38 = value; }
        }

        protected override double T1206LineCol4
        {
            get { return 0.1000; }
        }

        protected override double T1206LineCol5
        {
            get { return 0.0259; }
        }

        protected override double T1206LineCol6
        {
            // Col6 returns P428.Line48, which ProcessP428 fills from T2209 Line42; Col7 returns
            // the final Line72 produced by HWM.
            get { return P428.Line48; }
        }

        protected override double T1206LineCol7
        {
            get { return P428.Line72; }
        }

        protected override double AdoptionExpenseMax
        {
            get { return TaxGlobalContants.AdoptionExpBCMax; }
        }

        protected override double RC359_PROV_PER
        {
            get { return 45.8; }
        }
        #endregion

        #region spouse net income

        /// <summary>
        /// for BC : take line199 from spose net income
        /// </summary>
        protected override double SpS2Line1()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "S2Line1");
        }
        /// <summary>
        /// for British Coloumbia take spouse Line 3
        /// </summary>
        /// <returns></returns>
        protected override double SpS2Line3()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line3");
        }

        /// <summary>
        /// Override : In BC a13 line 6 value is conditional on line 1;
        /// </summary>
        protected override double SpS2Line6()
        {
            // When the spouse's taxable income exceeds the first bracket threshold, the result is
            // the spouse's P428 Line36 times a fixed factor through DolMultiply; otherwise the
            // income itself is returned. The threshold used is this return's P428.Line3_3, not the
            // spouse's.
            double sp1 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome, "Line260");
            if (sp1 > P428.Line3_3)
                return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line36"), 19.76284584980237);
            else
                return sp1;
        }

        /// <summary>
        /// In BCL Line7 has differences;
        /// </summary>
        /// <returns></returns>
        protected override double SpS2Line7()
        {
            // Sums eight spouse amounts taken from the spouse's P428, federal tax and RC269
            // tables. Each GetValue call reads the spouse engine's cache, not this return's.
            return (spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line14") +
                    spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line42") +
                    spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line36") +
                    spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line5608") +
                    spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line22") +
                    spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "Line317") +
                    spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "Line22") +
                    spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, "Line23"));
        }

        #endregion

        #region S11Line8
        /// <summary>
        /// In BC.  Line 5 doesn't inclde line 21.
        /// </summary>
        /// <returns></returns>
        protected override double S11Line8()
        {
            // Adds PS2 Line9 through Line20 inclusive (twelve columns, named by string
            // concatenation), then PS2 Line5608, PS11 Line22, the federal Line317 and Line370
            // amounts and P428.L5838.
            double retval = 0.00;
            for (int lint = 9; lint <= 20; lint++)
            {
                retval += GetValue(TaxGlobalContants.TBL_PS2, "Line" + Convert.ToString(lint));
            }
            retval += GetValue(TaxGlobalContants.TBL_PS2, "Line5608");
            retval += GetValue(TaxGlobalContants.TBL_PS11, "Line22");
            retval += userFederalTax.Line317;
            retval += P428.L5838;// BC Fitness amount;
            retval += userFederalTax.Line370;
            return retval;
        }
        #endregion

        /// <summary>
        /// Spouse claim  checkbox method : prompt when click the spouse check box. The spouse is not applicable for credit if the spouse is bankrupted.
        /// </summary>
        public override void ClaimProvSpousalCredits(bool claim)
        {
            // Works like ClaimCredits but writes P479.ClmIntr. ProcessP479 looks at ClmIntr only
            // when pst is null.
            if (claim && !engMgr.IsDeceased && !engMgr.IsBankrupt)
                P479.ClmIntr = "2";//Yes;
            else
                P479.ClmIntr = "1";// NO;
        }
        #region GetNetfileErrors
        protected override StringCollection NetfileErrors
        {
            get
            {
                // Starts from the base class's list and appends province-specific messages. The
                // checks are independent, so one pass can add several errors.
                StringCollection errorColl = base.NetfileErrors;
                // A nonzero L6350 on either form adds an error only when HasSelfEmployment is
                // false. The second argument names the form line tied to the message.
                if (Nzero(GetValue(sid1_up_96821, "L6350")))
                {
                    if (!HasSelfEmployment)
                        errorColl.Add(TaxEngineNLS.ErrorMessage1(MSGID.T1014_1NeedSelEmpl, "96821_Line1"));
                }
                if (Nzero(GetValue(sid1_up_96840, "L6350")))
                {
                    if (!HasSelfEmployment)
                        errorColl.Add(TaxEngineNLS.ErrorMessage1(MSGID.T1014_1NeedSelEmpl, "96840_Line11"));
                }
                // ProcessP479 fills Line20 from the BCT1014_1 row and Line21 from the BCT1014_2
                // row. Both being nonzero produces a single error.
                if (Nzero(P479.Line20))
                {
                    if (Nzero(P479.Line21))
                    {
                        errorColl.Add(TaxEngineNLS.ErrorMessage(MSGID.L6055_L6063));
                    }
                }
                // LN4630 must be exactly "N" or "Y", and any other value, including empty, adds
                // one error. When it is "N", LN4690 must also be "N" or "Y". When it is "Y", only
                // an LN4690 of "N" is an error. Example: LN4630 "Y" with LN4690 empty adds
                // nothing.
                string tmpStr1 = GetString("FESR", "LN4630");

                string tmpStr2 = GetString("FESR", "LN4690");
                if (!tmpStr1.Equals("N") && !tmpStr1.Equals("Y"))
                {
                    errorColl.Add(TaxEngineNLS.ErrorMessage(MSGID.BC_NT_Tlicho_Empty));
                }
                else if (tmpStr1.Equals("N"))
                {
                    if (!tmpStr2.Equals("N") && !tmpStr2.Equals("Y"))
                    {
                        errorColl.Add(TaxEngineNLS.ErrorMessage(MSGID.BC_Tlicho2_Error1));
                    }
                }
                else if (tmpStr1.Equals("Y"))
                {
                    if (tmpStr2.Equals("N"))
                    {
                        errorColl.Add(TaxEngineNLS.ErrorMessage(MSGID.BC_Tlicho2_Error2));
                    }
                }

                return errorColl;
            }
        }
        #endregion GetNetfileErrors;

        #region S11TaxOnTaxableIncome
        /// <summary>
        /// In BC S11Line 2 is conditional;
        /// </summary>
        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                // Uses the same rule as SpS2Line6 on this return's own values. Example: taxable
                // income 30000 is at or below Line3_3 (37606), so 30000 is returned; above the
                // threshold, P428.Line37 times the factor is returned instead.
                if (userTaxableIncome.Line260 > P428.Line3_3)
                    return DolMultiply(P428.Line37, 19.76284584980237);
                else
                    return userTaxableIncome.Line260;
            }
        }

        #endregion S11TaxOnTaxableIncome;

        /// <summary>
        /// Recomputes the whole P428 row in order: bracket tax in Line37, credit amounts Line9 to
        /// Line29, their total Line30 and the credits up to Line44, then net tax in Line45 to
        /// Line47 and the rest in HWM. Later lines read earlier ones in the same row, so the steps
        /// cannot be reordered.
        /// </summary>
        protected override void ProcessP428()
        {
            double v = 0;
            TaxDataRep.P428Row row = (engMgr.DataCache.P428.Rows[rowId] as TaxDataRep.P428Row);
            // Without a P428 row, nothing further runs, including ProcessP479 and
            // ProcessTaxResult.
            if (row == null) { return; }
            // Zeroes every bracket cell Line2_2 to Line7_8 except column 5, so only the bracket
            // chosen below holds values and a move between brackets leaves no stale amounts.
            // Line2_3 and Line2_7 are never set afterwards, so the first bracket subtracts and
            // adds zero.
            for (int t = 2; t <= 7; t++)
                for (int c = 2; c < 9; c++)
                {
                    if (c != 5)
                    {
                        row["Line" + t + "_" + c] = 0d;
                    }
                }
            row.Line3_3 = 37606;
            row.Line4_3 = 75213;
            row.Line5_3 = 86354;
            row.Line6_3 = 104858;
            row.Line7_3 = 150000;

            // Each Line*_7 amount is added to that bracket's rate times the income above its
            // threshold (Line*_3).
            row.Line3_7 = 1903;
            row.Line4_7 = 4799;
            row.Line5_7 = 5969;
            row.Line6_7 = 8243;
            row.Line7_7 = 14879;

            bool isbk = engMgr.IsBankrupt;
            double bkrt = 1;
            // bkrt stays 1 unless the return is bankrupt. It is applied only to Line12 below.
            if (isbk) bkrt = ProrateBankRuptFactor;
            double proratefactor = ProrateFactor;

            row.Line9 = DolMultiply(TN, proratefactor);
            row.Line1 = GetValue(TaxGlobalContants.TBL_S2, "Line260");
            // Example: Line1 = 50000 falls in the second branch. Line3_4 = 50000 - 37606 = 12394,
            // times 0.077 gives about 954.34, and adding Line3_7 (1903) gives about 2857.34 in
            // Line37.
            if (row.Line1 <= row.Line3_3)
            {
                row.Line2_2 = row.Line1;
                row.Line2_4 = row.Line2_2 - row.Line2_3;
                row.Line2_6 = DolMultiply(row.Line2_4, 0.0506);
                row.Line2_8 = row.Line2_6 + row.Line2_7;
                row.Line37 = row.Line2_8;
            }
            else if ((row.Line1 <= row.Line4_3) && (row.Line1 > row.Line3_3))
            {
                row.Line3_2 = row.Line1;
                row.Line3_4 = row.Line3_2 - row.Line3_3;
                row.Line3_6 = DolMultiply(row.Line3_4, 0.077);
                row.Line3_8 = row.Line3_6 + row.Line3_7;
                row.Line37 = row.Line3_8;
            }
            else if ((row.Line1 <= row.Line5_3) && (row.Line1 > row.Line4_3))
            {
                row.Line4_2 = row.Line1;
                row.Line4_4 = row.Line4_2 - row.Line4_3;
                row.Line4_6 = DolMultiply(row.Line4_4, 0.105);
                row.Line4_8 = row.Line4_6 + row.Line4_7;
                row.Line37 = row.Line4_8;
            }
            else if ((row.Line1 <= row.Line6_3) && (row.Line1 > row.Line5_3))
            {
                row.Line5_2 = row.Line1;
                row.Line5_4 = row.Line5_2 - row.Line5_3;
                row.Line5_6 = DolMultiply(row.Line5_4, 0.1229);
                row.Line5_8 = row.Line5_6 + row.Line5_7;
                row.Line37 = row.Line5_8;
            }
            else if ((row.Line1 <= row.Line7_3) && (row.Line1 > row.Line6_3))
            {
                row.Line6_2 = row.Line1;
                row.Line6_4 = row.Line6_2 - row.Line6_3;
                row.Line6_6 = DolMultiply(row.Line6_4, 0.147);
                row.Line6_8 = row.Line6_6 + row.Line6_7;
                row.Line37 = row.Line6_8;
            }
            else
            {
                row.Line7_2 = row.Line1;
                row.Line7_4 = row.Line7_2 - row.Line7_3;
                row.Line7_6 = DolMultiply(row.Line7_4, 0.168);
                row.Line7_8 = row.Line7_6 + row.Line7_7;
                row.Line37 = row.Line7_8;
            }
            row.Line10 = PWS.Line5808_7;
            // UN is prorated only for a non-bankrupt return. For a bankrupt return, Line11 is
            // prorated after capping instead.
            if (isbk == false)
            {
                row.Line10_1 = DolMultiply(UN, proratefactor);
            }
            else
                row.Line10_1 = UN;
            // For a married user, Line11 is Line10_1 minus the federal Line303_4, capped at ZN,
            // and is forced to 0 when ClaimSpouseAmount is false. Example: 9295 - 500 = 8795 is
            // capped to 8450.
            if (IsMaried)
            {
                row.Line10_2 = userFederalTax.Line303_4;
                v = Sub(row.Line10_1, row.Line10_2);
                row.Line11 = (v > ZN) ? ZN : v;
                if (isbk) row.Line11 = DolMultiply(row.Line11, proratefactor);
                if(!ClaimSpouseAmount)
                  row.Line11 =0; 
            }
            else
                row.Line10_2 = row.Line11 = 0;
            v = PWS.Line5816_3;
            double ther2 = DolMultiply(GN, proratefactor);
            row.Line12 = (v > ther2) ? ther2 : v;
            // Only one of Line11 and Line12 survives. Line12 is kept only when it is larger and
            // federal Line305 exceeds Line303; otherwise Line12 is zeroed.
            if ((row.Line12 > row.Line11) && (userFederalTax.Line305 > userFederalTax.Line303))
            {
                row.Line11 = 0;
            }
            else
            {
                row.Line12 = 0;
            }
            row.Line12 = DolMultiply(row.Line12, bkrt);
            // While override box "36753" is unchecked, Line13 always follows PWS.Line5820_5. When
            // it is checked, the user's value is kept unless it is higher, and even then it is
            // clamped only outside loading, so stored values survive a load. Line18 ("36772") and
            // Line20 ("36791") follow the same pattern.
            if (!IsChecked(row, "36753"))
            {
                if (!DblEqual(row.Line13, PWS.Line5820_5))
                    row.Line13 = PWS.Line5820_5;
            }
            else
            {
                if (row.Line13 > PWS.Line5820_5)
                {
                    if (!engMgr.Loading)
                        row.Line13 = PWS.Line5820_5;
                }
            }
            row.Line14 = userFederalTax.Line308;
            row.Line15 = userFederalTax.Line310;
            row.Line16 = userFederalTax.Line312;
            row.Line17 = userFederalTax.Line314;
            row.L5833 = userFederalTax.Line313;
            // Line17 is capped at s2Value.line2Limit, which the constructor sets to 1000.
            if (row.Line17 > s2Value.line2Limit) row.Line17 = s2Value.line2Limit;
            if (!IsChecked(row, "36772"))
            {
                if (!DblEqual(row.Line18, PWS.Line5840_5))
                    row.Line18 = PWS.Line5840_5;
            }
            else
            {
                if (row.Line18 > PWS.Line5840_5)
                {
                    if (!engMgr.Loading)
                        row.Line18 = PWS.Line5840_5;
                }
            }
            if (UserAge() < 18)
            {
                // Under 18, a positive PWS.Line5844_5 is raised by Line5844_M1 and capped at
                // Line5844_M2. Example: 5000 + 7402 = 12402, capped to 11720. Otherwise the user
                // gets Line5844_M1 only when federal Line316 is positive.
                v = PWS.Line5844_5;
                if (v > 0)
                {
                    v += PWS.Line5844_M1;
                    row.Line19 = (v > PWS.Line5844_M2) ? PWS.Line5844_M2 : v;
                }
                else
                {
                    row.Line19 = 0;
                }
            }
            else
            {
                if (userFederalTax.Line316 > 0)
                    row.Line19 = PWS.Line5844_M1;
                else
                    row.Line19 = 0;
            }
            // Unlike Line12, Line19 is multiplied by ProrateBankRuptFactor whether or not the
            // return is bankrupt.
            row.Line19 = DolMultiply(row.Line19, ProrateBankRuptFactor);
            if (!IsChecked(row, "36791"))
            {
                if (!DblEqual(row.Line20, PWS.Line5848_9))
                    row.Line20 = PWS.Line5848_9;
            }
            else
            {
                if (row.Line20 > PWS.Line5848_9)
                {
                    if (!engMgr.Loading)
                        row.Line20 = PWS.Line5848_9;
                }
            }
            row.Line21 = userFederalTax.Line319;
            row.Line22 = GetValue(engMgr.DataCache.PS11, "Line202");
            // Line24 is prorated only for a bankrupt return.
            row.Line24 = DolMultiply(GetValue(engMgr.DataCache.PS2, "Line7145"), (!engMgr.IsBankrupt) ? 1 : proratefactor);
            row.Line25 = userFederalTax.Line330;
            // Line26 is 3% of net income capped at PWS.Line5872_2M. Example: 50000 gives 1500,
            // while 80000 gives 2400, which is capped to 2052.
            v = userNetIncome.Line236 * 0.03;
            row.Line26 = (v > PWS.Line5872_2M) ? PWS.Line5872_2M : v;
            row.Line27 = Sub(row.Line25, row.Line26);
            row.Line28 = PWS.Line5872_3;
            row.Line29 = row.Line27 + row.Line28;
            // Unless its override is checked, L5838 is set to Fitness500LimitAmount. On linked
            // married returns it is set only when this user's net income is strictly higher than
            // the spouse's, so equal incomes give this return 0.
            if (row.IsL5838OverNull() || !IsChecked(row.L5838Over))
            {
                bool visibleLine_5838 = true;
                if (IsMaried && engMgr.IsLinkedReturns)
                {
                    visibleLine_5838 = userNetIncome.Line236 > userInfo.SpouceNetIncome;
                }
                double newl5838 = Fitness500LimitAmount;
                // The notification flag is forced on while L5838 is written and then restored to
                // its prior value.
                bool spp = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (visibleLine_5838)
                {
                    if (!DblEqual(row.L5838, newl5838))
                    {
                        row.L5838 = newl5838;
                    }
                }
                else
                {
                    if (!DblEqual(row.L5838, 0))
                    {
                        row.L5838 = 0;
                    }
                }
                engMgr.EnableInMemDbNotification = spp;
            }
            else if (ProcessingColName.Equals(TaxGlobalContants.NS_Line_5838))
            {
                // When the overridden fitness column is the one being processed and holds a
                // positive amount, an INFO message is reported and ProcessingColName is cleared.
                if (row.L5838 > 0)
                {
                    engMgr.ReportError1(TaxEngineSeverity.INFO, MSGID.FitnessArtMaxClaimed, "L5838");
                    ProcessingColName = string.Empty;
                }
            }
            v = 0;
            // Sums columns Line9 to Line22 by name. Line10_1, Line10_2 and Line23 are not in that
            // range, and L5860_1 is added separately.
            for (int t = 9; t <= 22; t++)
            {
                v += Convert.ToDouble(row["Line" + t]);
            }
            v += row.L5860_1 + row.Line24 + userFederalTax.Line317 + row.L5838 + userFederalTax.Line370 + row.Line29 + row.L5833;
            v += GetValue(engMgr.DataCache.RC269, "Line23");

            row.Line30 = v;
            // The credit rate on Line30 equals the lowest bracket rate. The two Schedule9 amounts
            // use the lowest and fifth bracket rates.
            row.Line32 = DolMultiply(row.Line30, 0.0506);
            row.Line33_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line7500");
            row.Line33 = DolMultiply(row.Line33_1, 0.0506);
            row.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line7530");
            row.Line34 = DolMultiply(row.Line34_1, 0.147);
            row.Line35 = row.Line33 + row.Line34;
            row.Line36 = row.Line32 + row.Line35;
            row.Line39 = row.Line37 + row.Line38;
            row.Line40 = row.Line36;
            row.Line41 = DoDividentTaxCredit(0.1000, 0.0259);
            row.Line42_1 = userNetFederalTax.Line427;
            row.Line43 = DolMultiply(row.Line42_1, 0.337);
            row.Line73 = row.Line37 - row.Line40 - row.Line41;
            row.Line74 = userFederalTax.Line8 - userFederalTax.Line350 - userNetFederalTax.Line425;
            row.Line69_1 = userNetFederalTax.Line426;
            // Line42 is this return's share of federal Line426, in proportion Line73 over Line74.
            // Example: 2000 / 8000 * 400 = 100. The guard avoids dividing when Line74 is zero or
            // negative.
            if ((row.Line74 > 0))
            {
                row.Line42 = (row.Line73 / row.Line74) * row.Line69_1;
            }
            else
            {
                row.Line42 = 0;
            }
            row.Line44 = row.Line40 + row.Line41 + row.Line42 + row.Line43;
            v = (row.Line39 - row.Line44);
            row.Line45 = (v > 0) ? v : 0;
            // The T691 difference is used only when T691 Line23 is nonzero.
            if (Nzero(GetValue(engMgr.DataCache.T691, "Line23")))
            {
                row.Line46_1 = Sub(GetValue(engMgr.DataCache.T691, "Line44"), GetValue(engMgr.DataCache.T691, "Line46"));
            }
            else
            {
                row.Line46_1 = 0.00;
            }
            row.Line46 = DolMultiply(row.Line46_1, 0.337);
            row.Line47 = row.Line45 + row.Line46;
            // HWM first runs with Line48 at zero so that Line72 exists for ProvincialForeignTax.
            // Line48 is then loaded from T2209 and HWM reruns with it.
            row.Line48 = 0;
            HWM(row);
            ProvincialForeignTax(row.Line72);
            row.Line48 = GetValue(engMgr.DataCache.T2209, "Line42");
            HWM(row);
            // At 17 or younger, ProcessT1206 runs in place of copying Line72 to the tax result
            // Line428.
            if (UserAge() <= 17)
            {
                ProcessT1206();
            }
            else
            {
                userTaxResult.Line428 = row.Line72;
            }

            ProcessP479();
            ProcessTaxResult();
        }

        /// <summary>
        /// Derives Line49 to Line72 from Line47 and Line48 in a fixed order. Line71 comes from SWM,
        /// which reads the Line70 computed just before it.
        /// </summary>
        private void HWM(TaxDataRep.P428Row C)
        {
            C.Line49 = Sub(C.Line47, C.Line48);
            C.Line54 = DolMultiply(18200, ProrateFactor);

            // Below 30981 of net income, Line58 = prorated 409 minus 3.2% of (net income -
            // prorated 18200). Example with factor 1: 25000 - 18200 = 6800, times 0.032 = 217.6,
            // so Line58 = 191.4. At or above 30981, all five lines are zero.
            if (userNetIncome.Line236 < 30981)
            {
                C.Line52 = DolMultiply(409, ProrateFactor);
                C.Line53 = userNetIncome.Line236;
                C.Line55 = Sub(C.Line53, C.Line54);
                C.Line57 = DolMultiply(C.Line55, 0.032);
                C.Line58 = Sub(C.Line52, C.Line57);
            }
            else
            {
                C.Line58 = C.Line57 = C.Line55 = C.Line53 = C.Line52 = 0.00;
            }

            C.Line60 = userNetFederalTax.Line406_1 * 0.5;
            C.Line59 = Sub(C.Line49, C.Line58);
            C.Line61 = Sub(C.Line59, C.Line60);

            C.Line65 = PWS.Line20;
            C.Line66 = Sub(C.Line61, C.Line65);
            C.Line69 = C.Line67 + C.Line68;
            // The user-entered Line67 and Line68 are summed and capped at 2000.
            if (C.Line69 > 2000) C.Line69 = 2000;
            C.Line70 = Sub(C.Line66, C.Line69);

            // SWM must run after Line70 is set and before Line72, because it reads P428.Line70 and
            // writes P428.Line71.
            SWM();
            C.Line72 = Sub(C.Line70, C.Line71);
        }

        private bool JWM
        {
            get
            {
                // Returns true when any of P479 L5230, L5229 or L5227 is non-empty, Netfile.L5527
                // equals 1, "5547C1" is checked, or the return is deceased.
                return !((this.GetString(P479, "L5230") == "") && (this.GetString(P479, "L5229") == "") && (this.GetString(P479, "L5227") == "")
                && (this.Netfile.L5527 != 1) && !this.IsChecked(this.Netfile, "5547C1") && !engMgr.IsDeceased);
            }
        }
        /// <summary>
        /// Builds the P479 credit lines: adjusted family income, the Line8/Line9/Line11 credit,
        /// then the sums through Line23. It then writes Line23 into S11 Line20702.
        /// </summary>
        protected override void ProcessP479()
        {
            TaxDataRep.P479Row row = (engMgr.DataCache.P479.Rows[rowId] as TaxDataRep.P479Row);
            TaxDataRep.BCT1014_1Row rowBCT1014_1 = (engMgr.DataCache.BCT1014_1.Rows[rowId] as TaxDataRep.BCT1014_1Row);
            TaxDataRep.BCT1014_2Row rowBCT1014_2 = (engMgr.DataCache.BCT1014_2.Rows[rowId] as TaxDataRep.BCT1014_2Row);

            if (row == null) { return; }
            row.Line1 = Sub(userNetIncome.Line236, S3Line124Offset);
            double tmpValue;
            bool nogeneinsti = false;
            double tmpl1 = Sub(userNetIncome.Line236, S3Line124Offset);
            // Spouse lines are filled only when JWM is false and L5527 is 0. L2_5 = (spouse net
            // income - L5230) + UCCR + RDSPR - UCCB - RDSPI. In every other case they are zero and
            // nogeneinsti is set.
            if (!JWM && Netfile.L5527 == 0)
            {
                row.L2_1 = Sub(userInfo.SpouceNetIncome, Netfile.L5230);
                row.L2_2 = userInfo.SpouceUCCR + userInfo.SpouceRDSPR;
                row.L2_3 = row.L2_1 + row.L2_2;
                row.L2_4 = userInfo.SpouceUCCB + userInfo.SpouceRDSPI;
                row.L2_5 = Sub(row.L2_3, row.L2_4);
            }
            else
            {
                nogeneinsti = true;
                row.L2_1 = 0.00;
                row.L2_2 = 0.00;
                row.L2_3 = 0.00;
                row.L2_4 = 0.00;
                row.L2_5 = 0.00;
            }
            row.L1_1 = tmpl1;
            row.L1_2 = userNetIncome.Line213 + userNetIncome.Line232_9;
            row.L1_3 = row.L1_1 + row.L1_2;
            row.L1_4 = userIncome.Line117 + userIncome.Line125;
            row.L1_5 = Sub(row.L1_3, row.L1_4);
            row.Line5 = (row.L2_5 + row.L1_5);

            // A married user with spouse lines filled gets an 18000 deduction and a 75 spouse
            // amount; all others get 15000 and 0.
            if (IsMaried && nogeneinsti == false)
            {
                row.Line6 = 18000;
                row.Line9 = 75.00;
            }
            else
            {
                row.Line9 = 0.00;
                row.Line6 = 15000;
            }
            row.Line7 = Sub(row.Line5, row.Line6);
           
		     try
            {
                // A deceased or bankrupt return has pst "2" reset to "1", and an error is reported
                // for each condition that applies.
                if (engMgr.IsDeceased||engMgr.IsBankrupt)
                {
                   
                    if (!row.IspstNull())
                    {
                        if (row.pst.Equals("2"))
                        {
                            row.pst = "1";
                            if (engMgr.IsDeceased)
                                engMgr.ReportError2(TaxEngineSeverity.ERROR, 
                                 MSGID.DeceasedNoCredits, "MSG_DeceasedforAgedCredits", TaxGlobalContants.IS_DVA);
                            if (engMgr.IsBankrupt)
                                engMgr.ReportError2(TaxEngineSeverity.ERROR,
                                MSGID.BankruptNoCredits, "MSG_DeceasedforAgedCredits", TaxGlobalContants.IS_DVA);
                        }
                    }
                }
                // On linked returns, a pst of "2" sets the spouse's aged-parent claim in PS1 to
                // "1".
                if(engMgr.IsLinkedReturns)
                {
                    
                    if (!row.IspstNull())
                    {
                        if (row.pst.Equals("2"))
                        {
                            engMgr.SpouseEngineMgr.SetData(TaxGlobalContants.TBL_PS1, TaxGlobalContants.Claim_Agedparent, 0, "1");
                        }
                    }
                }
                int age = 19;

                // The credit is claimed when pst is "2", or when pst is null and ClmIntr is "2".
                if ((row.IspstNull() && !row.IsClmIntrNull() && row.ClmIntr.Equals("2")) ||
                    (!row.IspstNull() && row.pst.Equals("2"))
                    )
                {
                    age = UserAge();

                    // The credit requires age 14 or more, together with either age 19 or more or
                    // being married. Example: a married 16-year-old qualifies, a single
                    // 16-year-old does not, and a married 13-year-old does not. Line9 keeps the
                    // value set above.
                    if ((age >= 19 || IsMaried == true) && (age >= 14))
                    {
                        row.Line8 = 75;
                       
                        row.Line11 = row.Line7 * 0.02;
                    }
                    else
                    {
                        row.Line11 = row.Line9 = row.Line8 = 0.00;
                    }
                }
                else
                {
                    row.Line11 = row.Line9 = row.Line8 = 0.00;
                }
            }
            catch (Exception)
            {

                // Any exception in the claim block zeroes Line8, Line9 and Line11, so the credit
                // becomes 0.
                row.Line11 = row.Line9 = row.Line8 = 0.00;

                
            }
            // Line12 = Line8 + Line9 - Line11, floored at 0. Example: married with Line7 = 5000
            // gives Line11 = 100, Line10 = 150 and Line12 = 50.
            row.Line10 = (row.Line8 + row.Line9);
            tmpValue = (row.Line10 - row.Line11);
            row.Line12 = (tmpValue > 0) ? tmpValue : 0;
            // Line1 is replaced with the result of ProcessS12, and Line2 is 10% of that value.
            row.Line1 = ProcessS12();
            row.Line2 = DolMultiply(row.Line1, 0.1);

            row.Line16 = (row.Line13 + row.Line14 + row.Line15);
            // The sum of Line13 to Line15 is capped at 60000.
            if (row.Line16 > 60000) row.Line16 = 60000;
            row.Line17_1 = row.Line12 + row.Line2 + row.Line16 + row.Line17;

            //Child Care Credit:
            DWM();
            // DWM must run first because it sets P479.Line19, which is used in Line22. The chained
            // assignments write the same totals both to the form rows and to P479.
            row.Line20 = rowBCT1014_1.Line4 = rowBCT1014_1.L6347 + rowBCT1014_1.L6348 + rowBCT1014_1.L6349;
            row.Line21 = rowBCT1014_2.Line4 = rowBCT1014_2.Line1 + rowBCT1014_2.Line2 + rowBCT1014_2.Line3;
            row.Line22 = row.Line21 + row.Line19 + row.Line20;
            row.Line23 = row.Line17_1 + row.Line22;
            SetValue(TaxGlobalContants.TBL_S11, "Line20702", row.Line23);

        }

        /// <summary>
        /// In BC Child Care Credit;
        /// </summary>
        private void DWM()
        {
            // Each checked box contributes a fixed amount. Line9 and Line10 copy the totals only
            // when "11990" is checked. L6346 is half of Line12, which includes the user's Line11,
            // and Line18 goes to P479.Line19. Example: with "11870" and "11906" checked and
            // "11990" unchecked, Line18 = 1000 + 2000 + half of Line11.
            TaxDataRep.BCT1014Row row = (engMgr.DataCache.BCT1014.Rows[rowId] as TaxDataRep.BCT1014Row);
            if (row == null) { return; }
            if (IsChecked(row, "11870"))
            {
                row.Line1 = 1000;
            }
            else
            {
                row.Line1 = 0;
            }
            if (IsChecked(row, "11883"))
            {
                row.Line2 = 1000;
            }
            else
            {
                row.Line2 = 0;
            }
            row.L6343 = row.Line1 + row.Line2;
            if (IsChecked(row, "11906"))
            {
                row.L6344 = 2000;
            }
            else
            {
                row.L6344 = 0;
            }
            if (IsChecked(row, "11930"))
            {
                row.L6345_1 = 2500;
            }
            else
            {
                row.L6345_1 = 0;
            }
            if (IsChecked(row, "11960"))
            {
                row.L6345_2 = 2500;
            }
            else
            {
                row.L6345_2 = 0;
            }
            row.L6345 = row.L6345_1 + row.L6345_2;
            row.Line8 = row.L6344 + row.L6345;
            bool tm = IsChecked(row, "11990");
            if (tm)
            {
                row.Line9 = row.L6343;
            }
            else
            {
                row.Line9 = 0;
            }
            if (tm)
            {
                row.Line10 = row.Line8;
            }
            else
            {
                row.Line10 = 0;
            }
            row.Line12 = row.Line9 + row.Line10 + row.Line11;
            row.L6346 = DolMultiply(row.Line12, 0.5);
            row.Line15 = row.L6343;
            row.Line16 = row.Line8;
            row.Line17 = row.L6346;
            row.Line18 = row.Line15 + row.Line16 + row.Line17;
            P479.Line19 = row.Line18;
        }
        /// <summary>
        /// Safety Training Amount Line 17
        /// </summary>
        private void SWM()
        {
            // HandleProvincialTax runs this first on the Line70 left from the previous pass, and
            // HWM runs it again after Line70 is recomputed. Without a T1231 row, P428.Line71 is
            // left unchanged.
            TaxDataRep.T1231Row row = (engMgr.DataCache.T1231.Rows[rowId] as TaxDataRep.T1231Row);
            if (row == null) { return; }
            {
                row.Line3 = row.Line1 * 0.2;
                row.Line4 = row.Line3;
                row.Line6 = row.Line4 + row.Line5;
                row.Line7 = P428.Line70;
                row.Line8 = row.Line6;
                // Line8 is the smaller of Line6 and P428.Line70.
                if (row.Line8 > row.Line7) row.Line8 = row.Line7;
                // Line9 follows Line8 unless "REVISED_FLG" is checked. When it is checked, Line9
                // is clamped down to Line8 only when it is higher and not loading.
                if (!IsChecked(row, "REVISED_FLG") || (row.Line9 > row.Line8 && !engMgr.Loading))
                {
                    bool spp = engMgr.EnableInMemDbNotification;
                    engMgr.EnableInMemDbNotification = true;
                    row.Line9 = row.Line8;
                    engMgr.EnableInMemDbNotification = spp;
                }
                // This value reaches P428.Line71, which HWM subtracts from Line70 to form Line72.
                P428.Line71 = row.Line9;
                row.Line10 = row.Line6;
                row.Line11 = row.Line9;
                row.Line12 = Sub(row.Line10, row.Line11);
                row.Line16 = row.Line14 + row.Line15;
                // Outside loading, Line13 to Line15 are zeroed when Line14 plus Line15 exceeds
                // Line12.
                if (!engMgr.Loading)
                {
                    if (row.Line16 > row.Line12)
                    {
                        row.Line15 = row.Line14 = row.Line13 = 0;
                    }
                }
                row.Line17 = Sub(row.Line12, row.Line16);
            }
        }
        #region HandleProvincialTax
        public override bool HandleProvincialTax(string tableName)
        {
            // Handled table names return true. Any other name falls through to the base
            // implementation.
            switch (tableName)
            {
                case "CalcP428":
                    SWM();
                    ProcessP428();
                    return true;
                
                case "S11":
                case "PS11":
                case "BPA":
                case "PS1":
                    ProcessP479();
                    return true;
                default:
                    break;
            }
            return base.HandleProvincialTax(tableName);
        }
        #endregion
    }
}
