using System;
using static ZenleRex.TaxEngine2014.TaxDataRep;
using System.Data;
using System.Collections.Specialized;


namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Processor reported as YT; its overrides supply the constants, form lines and spouse lookups
    /// that the base class calls.
    /// </summary>
    public class YukonTaxProcessor : ProvincialTaxProcessor
    {
        // business constants
        static double PO = 11138; // Personal Amount
        /// <summary>
        /// Caps Line29 in ProcessP428 and is also copied into PWS.Line5872_2M by the constructor.
        /// </summary>
        static double VN = 2171;  // Value of Non-Refundable Tax Credit Deductions (for Line 29)

        /// <summary>
        /// Fills the tables the base class reads: the political contribution tiers, the PWS limits,
        /// the Schedule 2 limits and the Schedule 11 bases. ComputeS11Education multiplies by
        /// s11Value.line3Base and line4Base, which are set here.
        /// </summary>
        public YukonTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber)
            : base(currentEngineMgr, rowNumber) 
        {
            politicalContib.limitcontrib = 1150.00;
            politicalContib.limitclaim = 500.00;
            politicalContib.col12 = 0;
            politicalContib.col14 = 0.75;
            politicalContib.col16 = 0.00;

            politicalContib.col22 = 100;
            politicalContib.col24 = 0.50;
            politicalContib.col26 = 75;

            politicalContib.col32 = 550;
            politicalContib.col34 = 0.3333;
            politicalContib.col36 = 300;

            PWS.Line5872_2M = VN;
            PWS.Line5872_3M = 100000000d;

            PWS.Line5844_M1 = TaxProcessor.line316Max1;
            PWS.Line5844_M2 = TaxProcessor.line316Max2;

            s2Value.netIncomeLimit = 34873;
            s2Value.line1Limit = 6916;
            s2Value.line2Limit = 2000;

            s11Value.line3Base = 120;
            s11Value.line4Base = 400;
            s11Value.line17Max = 5000;

            P428.Line14 = 0d;
        }


        /// <summary>
        /// Resets the entered P428, P479 and Schedule 2 amounts to zero or empty. Line5860 is
        /// cleared through the property below, so P428.Line26 is the field that changes. If no PS2
        /// row exists for rowId, the method returns early and ClearT1163 is not reached.
        /// </summary>
        public override void ClearInputFields()
        {
            this.P428.L5838 = 0;
            this.P428.L5838Over = string.Empty;

            P479.Line5 = 0; P479.Line6 = 0; P479.Line12 = 0;
            P479.Line13 = 0; P479.Line14 = 0; P479.Line15 = 0; P479.Line16 = 0;
            P479.Line22 = 0; P479.Line23 = 0; P479.Line24 = 0; P479.Line26 = 0;
            P479.Line40MB0 = 0;
            P479.Addr1 = string.Empty; P479.Addr2 = string.Empty; P479.Addr3 = string.Empty;

            Line5860 = 0;

            PS2Row s2Row = engMgr.DataCache.PS2.Rows[rowId] as PS2Row;
            if (s2Row == null)
                return;

            s2Row.Line1 = s2Row.Line2 = s2Row.Line3 = s2Row.Line4 = s2Row.Line6 = s2Row.Line7 = 0;
            s2Row.Line5 = s2Row.Line8 = s2Row.Line9 = 0;

            this.ClearT1163();
        }

        /// <summary>
        /// Maps the base class's Line5860 onto P428.Line26 for both reads and writes.
        /// </summary>
        public override double Line5860
        {
            get { return P428.Line26; }
            set { P428.Line26 = value; }
        }

        /// <summary>
        /// Adds the Yukon bracket rate, in percent, to the base result, using the thresholds
        /// ProcessP428 stores in P428. Example: a Line1 of 50000 lies above 43953 and at or below
        /// 87907, so the rate is 9.68. If Line55 is positive it becomes 9.68 × 1.05 = 10.164 before
        /// the base value is added.
        /// </summary>
        protected override double MarginalRate(double netinc)
        {
            double val = base.MarginalRate(netinc);

            double lineRate = 0;
            if (P428.Line1 <= P428.Line3_3)
            {
                lineRate = 7.04;
            }
            else if (P428.Line1 <= P428.Line4_3 && P428.Line1 > P428.Line3_3)
            {
                lineRate = 9.68;
            }
            else if (P428.Line1 <= P428.Line5_3 && P428.Line1 > P428.Line4_3)
            {
                lineRate = 11.44;
            }
            else
            {
                lineRate = 12.76;
            }

            // ProcessP428 sets Line55 as 5% of Line50 above 6000; a positive value raises the
            // bracket rate by 5%.
            if (P428.Line55 > 0)
            {
                lineRate = lineRate * 1.05;
            }

            return lineRate + val;
        }

        /// <summary>
        /// The T1206 properties give the base class fixed rates and P428 fields. Col3 is write-only
        /// and stores into P428.Line41, which ProcessP428 adds to Line40 to form Line42. Col6 and
        /// Col7 read Line57 and Line71.
        /// </summary>
        protected override double T1206LineCol2
        {
            get { return 0.1276; }
        }

        protected override double T1206LineCol3
        {
            set { P428.Line41 = value; }
        }

        protected override double T1206LineCol4
        {
            get { return 0.1508; }
        }

        protected override double T1206LineCol5
        {
            get { return 0.0403; }
        }

        protected override double T1206LineCol6
        {
            get { return P428.Line57; }
        }

        protected override double T1206LineCol7
        {
            get { return P428.Line71; }
        }

        protected override double PoliticalContribution
        {
            get { return P428.Polit; }
        }

        protected override double RC359_PROV_PER
        {
            get { return 42.4; }
        }

        public override string ProvSymbol
        {
            get { return "YT"; }
        }

        protected override string ProvNetfile
        {
            get { return "14YT"; }
        }

        /// <summary>
        /// Adds Yukon checks to the base error list. Schedule 2 L5904 and federal Line367 cannot
        /// both be non-zero. T2091 Q5 must be answered, and it must not be No when a five-character
        /// First Nation ID is present. A Yes to Q5 also requires Q7.
        /// </summary>
        protected override System.Collections.Specialized.StringCollection NetfileErrors
        {
            get
            {
                StringCollection errors = base.NetfileErrors;
                if (Nzero(PS2.L5904))
                {
                    if (Nzero(userFederalTax.Line367))
                        errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.ERROR_5904_5825, "YT"));
                }

                // An empty Q5 raises the error on its own, whatever the ID; the ID length only
                // matters when Q5 is No.
                if ((GetString(userInfo, "FirstNationId").Length == 5 && GetString("T2091", "Q5").Equals("No"))
                    || GetString("T2091", "Q5").Length == 0)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.YukonFirstNationError));
                }

                if (GetString("T2091", "Q5").Equals("Yes"))
                {
                    if (GetString("T2091", "Q7").Length.Equals(0))
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage(MSGID.YukonFirstNationQuestion));
                    }
                }

                return errors;
            }
        }

        /// <summary>
        /// Empty override, so a call has no effect for this province.
        /// </summary>
        public override void ClaimCredits(bool claim)
        {
        }

        protected override double AdoptionExpenseMax
        {
            get { return TaxGlobalContants.AdoptionExpYTMax; }
        }

        protected override double SpS2Line1()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "L5822");
        }

        protected override double SpS2Line3()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "L5884");
        }

        /// <summary>
        /// Uses the spouse's L269 amount unless it exceeds this return's first threshold
        /// P428.Line3_3. In that case it scales the spouse's P428 L5908 by 156.25/11. Example: a
        /// spouse amount of 30000 is at or under 43953 and is returned as is.
        /// </summary>
        protected override double SpS2Line6()
        {
            double amount = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome, "L269");

            if (amount > P428.Line3_3)
            {
                return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "L5908"), 156.25 / 11.0);
            }
            else
            {
                return amount;
            }
        }

        /// <summary>
        /// Adds nine of the spouse's P428 lines, then the spouse's federal L370 and RC269 L5812,
        /// all read by key through spouseEngMgr.
        /// </summary>
        protected override double SpS2Line7()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "L5884")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "L5810")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "L5804")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "L5806")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "L5818")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "L5820")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "L5924")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "L5926")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "L5802")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L370")
                + spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, "L5812");
        }

        protected override double S11Line8()
        {
            double value = 0;

            for (int i = 9; i < 24; i++)
            {
                value += this.GetValue("PS11", "L" + Convert.ToString(i));
            }

            value += P428.L5838;
            value += P428.L5833;
            value += userFederalTax.Line370;
            value += userFederalTax.Line367;
            value += userFederalTax.Line317;

            value += this.GetValue("RC269", "L5812");

            return value;
        }

        /// <summary>
        /// Empty override, so spousal claims are not switched here.
        /// </summary>
        public override void ClaimProvSpousalCredits(bool claim)
        {
        }

        /// <summary>
        /// Applies the same rule as SpS2Line6 to the filer. Taxable income Line260 above Line3_3 is
        /// replaced by P428.Line40 × 156.25/11; otherwise Line260 itself is used.
        /// </summary>
        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                if (userTaxableIncome.Line260 > P428.Line3_3)
                {
                    return DolMultiply(P428.Line40, 156.25 / 11.0);
                    }
                else
                {
                    return userTaxableIncome.Line260;
                }
            }
        }

        protected override void ProcessP479()
        {
            P479Row row = engMgr.DataCache.P479.Rows[rowId] as P479Row;
            if (row == null)
                return;

            // A filer under 19 cannot keep a Line5 amount: it is zeroed and an AgeLess19 error is
            // reported.
            if (UserAge() < 19)
            {
                if (Nzero(row.Line5))
                {
                    row.Line5 = 0;
                    engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.AgeLess19);
                }
            }

            row.Line2 = this.PWS.Line20;

            row.Line8 = row.Line3 = this.userTaxResult.Line428;
            row.Line4 = row.Line2;
            if (row.Line4 > row.Line3)
            {
                row.Line4 = row.Line3;
            }

            row.Line7 = row.Line5 + row.Line6;

            row.Line9 = row.Line4;
            row.Line10 = row.Line8 - row.Line9;

            // Example: a Line428 of 2000 and a PWS.Line20 of 500 give Line4 500 and Line10 1500,
            // so a Line7 of 1800 is capped to 1500 here.
            row.Line11 = row.Line7;
            if (row.Line11 > row.Line10)
            {
                row.Line11 = row.Line10;
            }

            if (row.Line11 > 25000)
            {
                row.Line11 = 25000;
            }

            // A Line15 above 1250 is not capped but reset to zero, with a Min_To_Max error
            // carrying 1250 and 15.
            if (row.Line15 > 1250)
            {
                row.Line15 = 0;
                engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "1250", "15");
            }

            row.Line17 = row.Line15 + row.Line16;
            row.Line18 = this.userTaxResult.Line428;
            row.Line19 = row.Line4 + row.Line11;
            row.Line20 = row.Line18 - row.Line19;
            row.Line21 = row.Line17;
            if (row.Line21 > row.Line20)
            {
                row.Line21 = row.Line20;
            }

            row.Line27 = row.Line11 + row.Line21 + row.Line26;

            // PRM runs after Line27 is final because it copies Line27 into Line43. It runs before
            // Line28 because Line28 takes the Line45 that PRM computes.
            this.PRM();

            row.Line28 = row.Line45;
            row.Line29 = row.Line4 + row.Line27 + row.Line28;

            this.userTaxResult.Line479 = row.Line29;

            /// @RULE RL-EN-IT-0461
            /// Non-refundable credit for political contributions (Yukon), T2, S479, *
            /// @RULE RL-EN-IT-0462
            /// Non-refundable credit for dividends from taxable Canadian corporations, T2, S479, *            
            double availableS5 = row.Line7 - row.Line11;
            row.Line22A = availableS5;
            if (!engMgr.Loading)
            {
                if (row.Line12 > availableS5)
                {
                    row.Line12 = availableS5;
                    row.Line14 = row.Line13 = 0;
                }
                else
                {
                    availableS5 = availableS5 - row.Line12;
                    if (row.Line13 > availableS5)
                    {
                        row.Line13 = availableS5;
                        row.Line14 = 0;
                    }
                    else
                    {
                        availableS5 = availableS5 - row.Line13;

                        if (row.Line14 > availableS5)
                        {
                            row.Line14 = availableS5;
                        }
                    }
                }
            }

            availableS5 = row.Line17 - row.Line21;
            row.Line22B = availableS5;
            if (row.Line22 > availableS5)
            {
                row.Line22 = availableS5;
                row.Line24 = row.Line23 = 0;
            }
            else
            {
                availableS5 = availableS5 - row.Line22;
                if (row.Line23 > availableS5)
                {
                    row.Line23 = availableS5;
                    row.Line24 = 0;
                }
                else
                {
                    availableS5 = availableS5 - row.Line23;

                    if (row.Line24 > availableS5)
                    {
                        row.Line24 = availableS5;
                    }
                }
            }

            ProcessTaxResult();
        }


        /// <summary>
        /// Reads and writes L5904 on the PS2 row for rowId, fetched fresh from the data cache on
        /// each access.
        /// </summary>
        protected override double S2L5904
        {
            get
            {
                PS2Row row = engMgr.DataCache.PS2.Rows[rowId] as PS2Row;
                return row.L5904;
            }
            set
            {
                PS2Row row = engMgr.DataCache.PS2.Rows[rowId] as PS2Row;
                row.L5904 = value;
            }
        }

        /// <summary>
        /// When filling from the spouse, L5904 takes the spouse's federal L367 scaled by
        /// ProrateFactor; otherwise Line11 is zeroed. In both cases the base method runs after
        /// these assignments and so sees the new values.
        /// </summary>
        protected override void InitSchedule2FromSp(PS2Row row, bool setFromSp)
        {
            if (setFromSp)
            {
                float fac = ProrateFactor;
                row.L5904 = DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "L367"), fac);
                base.InitSchedule2FromSp(row, setFromSp);
            }
            else
            {
                row.Line11 = 0;
                base.InitSchedule2FromSp(row, setFromSp);
            }
        }

        /// <summary>
        /// Each count is priced at two amounts that are added together: Line3_1 times line3Base
        /// (120 from the constructor) plus 20, and Line4_1 times line4Base (400) plus 65. Example:
        /// a Line3_1 of 4 gives 480 + 80 = 560 in Line3, and a Line4_1 of 4 gives 1600 + 260 = 1860
        /// in Line4.
        /// </summary>
        protected override void ComputeS11Education(PS11Row row)
        {
            ////Line 1431 : 1 * 120
            row.Line5_1 = row.Line3_1 * this.s11Value.line3Base;

            ////Line 1432 : 1 * 20
            row.Line5_2 = row.Line3_1 * 20.00;

            ////Line 9360 : 1431 + 1432
            row.Line3 = row.Line5_1 + row.Line5_2;

            ////Line 1441 : 2 * 400
            row.Line8_1 = row.Line4_1 * this.s11Value.line4Base;

            ////Line 1442 : 2 * 65
            row.Line8_2 = row.Line4_1 * 65.00;

            ////Line 9364 : 1441 + 1442
            row.Line4 = row.Line8_1 + row.Line8_2;
        }

        protected override void ProcessP428()
        {
            P428Row row = engMgr.DataCache.P428.Rows[rowId] as P428Row;
            if (row == null) return;

            this.ProcessWorkSheet();

            // LINES 1 TO 5 

            // Bring cols 2 to 8 of lines 2 to 5 to 0. .
            // Because of the spouse, and because of the previous "A" version where each line used to show on the
            // input sheet (vs. now only the line containing the non-zero result.)
            for (int i = 2; i <= 5; i++)
            {
                // Column 5 is left alone. Columns 2 to 4 and 6 to 8 are zeroed so that only the
                // bracket chosen below holds values, and Line2_3 stays 0 so Line2_4 equals Line1.
                for (int j = 2; j < 9; j++)
                {
                    if (j != 5)
                    {
                        row["Line" + i + "_" + j] = 0d;
                    }
                }
            }

            // Each bracket row holds its lower threshold in column 3 and a fixed base amount in
            // column 7. The chosen row applies its rate to the amount above the threshold and adds
            // that base.
            row.Line1 = userTaxableIncome.Line260;
            row.Line3_3 = 43953;
            row.Line3_7 = 3094;

            row.Line4_3 = 87907;
            row.Line4_7 = 7349;

            row.Line5_3 = 136270;
            row.Line5_7 = 12882;

            if (row.Line1 <= row.Line3_3)
            {
                row.Line2_2 = row.Line1;
                row.Line2_4 = row.Line2_2 - row.Line2_3;
                row.Line2_6 = DolMultiply(row.Line2_4, 0.0704);
                row.Line2_8 = row.Line2_6 + row.Line2_7;
                row.Line40 = row.Line2_8;
            }
            else if (row.Line1 <= row.Line4_3 && row.Line1 > row.Line3_3)
            {
                // Example: a Line1 of 50000 gives Line3_4 = 6047. Times 0.0968 that is about
                // 585.35, and adding 3094 gives a Line40 of about 3679.35.
                row.Line3_2 = row.Line1;
                row.Line3_4 = row.Line3_2 - row.Line3_3;
                row.Line3_6 = DolMultiply(row.Line3_4, 0.0968);
                row.Line3_8 = row.Line3_6 + row.Line3_7;
                row.Line40 = row.Line3_8;
            }
            else if (row.Line1 <= row.Line5_3 && row.Line1 > row.Line4_3)
            {
                row.Line4_2 = row.Line1;
                row.Line4_4 = row.Line4_2 - row.Line4_3;
                row.Line4_6 = DolMultiply(row.Line4_4, 0.1144);
                row.Line4_8 = row.Line4_6 + row.Line4_7;
                row.Line40 = row.Line4_8;
            }
            else
            {
                row.Line5_2 = row.Line1;
                row.Line5_4 = row.Line5_2 - row.Line5_3;
                row.Line5_6 = DolMultiply(row.Line5_4, 0.1276);
                row.Line5_8 = row.Line5_6 + row.Line5_7;
                row.Line40 = row.Line5_8;
            }

            float prorateFactor = this.ProrateFactor;

            row.Line9 = DolMultiply(PO, prorateFactor);
            row.Line10 = userFederalTax.Line301;
            row.Line11 = userFederalTax.Line303;
            row.Line12 = userFederalTax.Line305;
            row.Line13 = userFederalTax.Line306;
            row.Line14 = userFederalTax.Line308;
            row.Line15 = userFederalTax.Line310;
            row.Line16 = userFederalTax.Line312;
            row.Line17 = userFederalTax.Line363;
            row.Line18 = userFederalTax.Line364;
            row.L5833 = userFederalTax.Line313;

            row.Line19 = row.L5833;
            row.Line20 = userFederalTax.Line314;
            row.Line21 = userFederalTax.Line315;
            row.Line22 = userFederalTax.Line316;
            row.Line23 = userFederalTax.Line318;
            row.Line24 = userFederalTax.Line319;
            row.Line25 = this.GetValue("PS6", "L2034");
            // Schedule 2 L954 is prorated only for a bankrupt filer; otherwise it is taken in
            // full.
            row.Line27 = DolMultiply(this.GetValue(this.engMgr.DataCache.PS2, "L954"), this.engMgr.IsBankrupt ? prorateFactor : 1d);

            // Only the larger of Line11 and Line12 is kept, and the other is zeroed before the
            // Line9 to Line25 sum below. On a tie, Line12 is dropped and Line11 is kept.
            if (row.Line12 > row.Line11)
            {
                row.Line11 = 0;
            }
            else
            {
                row.Line12 = 0;
            }

            row.Line28 = this.userFederalTax.Line330;

            // Line29 is 3% of net income Line236, capped at VN. Example: 50000 gives 1500, while
            // 100000 gives 3000, which is capped to 2171.
            double value = this.userNetIncome.Line236 * 0.03;
            row.Line29 = value < VN ? value : VN;
            row.Line30 = Sub(row.Line28, row.Line29);

            row.Line31 = this.userFederalTax.Line331;

            row.Line32 = row.Line30 + row.Line31;

            value = 0d;
            // Reads Line9 through Line25 from the row by name, seventeen lines in all, then adds
            // further credit amounts. L5838 is set from federal Line365 just before it is added.
            for (int i = 9; i <= 25; i++)
            {
                value += Convert.ToDouble(row["Line" + i]);
            }

            value += row.L5860_1;
            value += row.Line27;
            value += userFederalTax.Line317;
            value += userFederalTax.Line370;
            row.L5838 = userFederalTax.Line365;
            value += row.L5838;
            value += userFederalTax.Line367;
            value += row.Line32;
            value += this.GetValue("RC269", "L5812");

            row.Line33 = value;
            // Line35 and Line36 use the lowest bracket rate 0.0704, and Line37 uses the top rate
            // 0.1276.
            row.Line35 = DolMultiply(value, 0.0704);
            row.Line36 = DolMultiply(this.GetValue("S2", "L5818"), 0.0704);
            row.Line37 = DolMultiply(this.GetValue("S2", "L5820"), 0.1276);
            row.Line38 = row.Line36 + row.Line37;
            row.Line39 = row.Line35 + row.Line38;
            row.Line43 = row.Line39;
            row.Line42 = row.Line40 + row.Line41;
            // DoDividentTaxCredit gets the same two rates that T1206LineCol4 and T1206LineCol5
            // return.
            row.Line44 = DoDividentTaxCredit(0.1508, 0.0403);
            row.Line45 = DolMultiply(this.userNetFederalTax.Line426, 0.44);
            row.Line46 = DolMultiply(this.userNetFederalTax.Line427, 0.44);

            row.Line47 = row.Line43 + row.Line44 + row.Line45 + row.Line46;
            row.Line48 = Sub(row.Line42, row.Line47);
            // Line46_1 takes S12 L9933 only when S12 L107 is non-zero; Line49 is then 44% of it.
            if (Nzero(this.GetValue("S12", "L107")))
            {
                row.Line46_1 = this.GetValue("S12", "L9933");
            }
            else
            {
                row.Line46_1 = 0.00;
            }

            row.Line49 = DolMultiply(row.Line46_1, 0.44);
            row.Line50 = row.Line48 + row.Line49;

            row.Line51 = row.Line50;
            // Example: a Line50 of 8000 less this 6000 gives Line53 2000 and Line55 100.
            row.Line52 = 6000d;
            row.Line53 = Sub(row.Line51, row.Line52);
            this.PRM();

            row.Line55 = DolMultiply(row.Line53, 0.05);
            row.Line56 = row.Line50 + row.Line55;
            row.Line59 = userNetIncome.Line236;
            row.Line60 = userIncome.Line117;
            row.Line61 = Sub(row.Line59, row.Line60);

            row.Line64 = 15000;

            // The 300 in Line62 applies only when Line61 is under 25000 and the filer is either
            // unmarried or has the higher income of the couple; otherwise Line62 and Line63 are
            // zero.
            if (row.Line61 < 25000 && (!this.IsMaried || this.MyIncMoreSpInc))
            {
                row.Line62 = 300;
                row.Line63 = row.Line61;
            }
            else
            {
                row.Line62 = 0;
                row.Line63 = 0;
            }

            // Line57 is zeroed so that the GIM result passed to ProvincialForeignTax is based on
            // Line56 alone. Line57 is then filled from S3 L6180, and GIM runs again for Line71.
            row.Line57 = 0;

            this.ProvincialForeignTax(this.GIM(row));

            row.Line57 = this.GetValue("S3", "L6180");
            row.Line71 = GIM(row);

            // A filer aged 17 or under goes through ProcessT1206 instead of taking Line71 directly
            // as Line428.
            if (UserAge() <= 17)
            {
                this.ProcessT1206();
            }
            else
            {
                userTaxResult.Line428 = row.Line71;
            }

            this.ProcessP479();
        }

        double GIM(P428Row C)
        {
            C.Line58 = Sub(C.Line56, C.Line57);

            C.Line65 = Sub(C.Line63, C.Line64);
            C.Line67 = DolMultiply(C.Line65, 0.03);
            C.Line68 = Sub(C.Line62, C.Line67);

            C.Line69 = DolMultiply(C.Line58, 0.8);
            C.Line70 = C.Line68;
            if (C.Line70 > C.Line69)
            {
                C.Line70 = C.Line69;
            }

            return Sub(C.Line58, C.Line70);
        }

        /// <summary>
        /// Runs the S12 form first so that the S12 L107 read is current. Without an S12 L107
        /// amount, it reruns ProcessP428, whose PRM calls set Line441, and returns that value.
        /// Otherwise it returns Line429 times RRM's percentage, or 0 when RRM finds no First Nation
        /// ID.
        /// </summary>
        protected override double Line440NoMinimumTax
        {
            get
            {
                String fn = engMgr.GetProcessor("S12", 0).ProcessForm();

                if (Zero(this.GetValue("S12", "L107")))
                {
                    this.ProcessP428();
                    return this.userTaxResult.Line441;
                }
                else
                {
                    bool hasFirstNation = false;
                    double percentage = RRM(out hasFirstNation);
                    if (hasFirstNation)
                    {
                        return DolMultiply(this.userNetFederalTax.Line429, percentage / 100.0);
                    }
                }

                return 0;
            }
        }

        /// <summary>
        /// Returns the percentage for the user's First Nation ID: 95 for the first group of codes,
        /// 75 for the second and 0 otherwise. hasFirstNation is true for any non-empty ID, so an ID
        /// outside both groups returns true with 0. A null or empty ID gives false and 0. An
        /// exception is caught, and the values set up to that point are returned.
        /// </summary>
        private double RRM(out bool hasFirstNation)
        {
            double resourceRoyaltiesMultiplier = 0;
            hasFirstNation = false;

            try
            {
                if (!this.userInfo.IsFirstNationIdNull())
                {
                    #region First Nation Cases.
                    if (this.userInfo.FirstNationId.ToString().Length > 0)
                    {
                        hasFirstNation = true;

                        switch (this.userInfo.FirstNationId)
                        {
                            case "YEMEF":
                            case "YEKWL":
                            case "YEOHJ":
                            case "YEKVC":
                            case "YEVGC":
                            case "YESYC":
                            case "YEKRP":
                                resourceRoyaltiesMultiplier = 95;
                                break;

                            case "YEOJR":
                            case "YEKLC":
                            case "YENND":
                                resourceRoyaltiesMultiplier = 75;

                                break;
                        }
                    }
                    #endregion
                }
            }
            catch (Exception)
            {
            }

            return resourceRoyaltiesMultiplier;
        }

        void PRM()
        {

            TaxDataRep.P479Row row = engMgr.DataCache.P479.Rows[rowId] as P479Row;
            if (row == null) return;
            bool hasFirstNations;
            double resourceRoyaltiesMultiplier = this.RRM(out hasFirstNations);

            row.Line11_1 = (int)resourceRoyaltiesMultiplier;

            if (hasFirstNations)
            {
                if (Nzero(this.GetValue("S12", "L107")))
                {
                    row.Line40 = this.GetValue("S12", "L9948");
                }
                else
                {
                    row.Line40 = this.userNetFederalTax.Line429;
                }

                // Example: a Line40 of 1000 with a percentage of 75 gives Line41 750.
                row.Line41 = DolMultiply(row.Line40, resourceRoyaltiesMultiplier / 100.0);
                this.userTaxResult.Line441 = row.Line41;

                row.Line42 = P428.Line71;
                row.Line43 = row.Line27;
                row.Line44 = Sub(row.Line42, row.Line43);

                row.Line45 = DolMultiply(row.Line44, 0.95);

                row.Line46 = row.Line41 + row.Line45;

                userTaxResult.Line432 = row.Line46;
            }
            else
            {
                row.Line40 = row.Line41 = row.Line42 = row.Line43 = row.Line44 = row.Line45 = row.Line46 = 0;
                userTaxResult.Line441 = 0;
                userTaxResult.Line432 = 0;
            }
        }
    }
}
