namespace ZenleRex.TaxEngine2014
{
    using System;
    using System.Collections.Specialized;
    using System.Data;
    public class NunavutTaxProcessor : ProvincialTaxProcessor
    {
        public NunavutTaxProcessor(TaxEngineManager K, int Z)
            : base(K, Z)
        {
            PWS.Line5808_5 = 0.15;
            line5820Limit = 4530;
            line5840Limit = 4531.0;
            PWS.Line5844_1 = 4530;
            PWS.Line5844_3 = 2654.0;
            PWS.Line5844_M1 = 12567.0;
            PWS.Line5844_M2 = 17097.0;
            PWS.Line5872_2M = 2171.0;
            PWS.Line5872_3M = 100000000.0;
            s2Value.netIncomeLimit = 34873.0;
            s2Value.line1Limit = 9425.0;
            s2Value.line2Limit = 2000.0;
            s11Value.line3Base = 120.0;
            s11Value.line4Base = 400.0;
            s11Value.line17Max = 5000.0;
        }

        private static double prorataBaseAmount = 12567.0;
        private static double creditBaseAmount = 12567.0;
        private static double cnAmount = 9425.0;
        private static double rnAmount = 34873.0;
        private static double dnAmount = 12567.0;
        private static double fnAmount = 10958.0;
        private static double ynAmount = 20003.0;
        private static double wnAmount = 12567.0;

        public override void ClearInputFields()
        {
            P479.Addr2 = "";
            P479.Addr3 = "";
            P479.Addr1 = "";
            P479.Line26 = 0.0;
            P428.L5833Over = "";
            P428.L5820Over = "";
            P428.L5840Over = "";
            P428.L5848Over = "";
            P428.Line50 = 0.0;
            P428.LowTax = "";
            P428.Line14_1 = 0;
            P479.Line21 = 0.0;
            P479.Line40MB0 = 0.0;
            TaxDataRep.PS2Row row = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;
            if (row == null) { return; }
            // When the row is missing, the P479 and P428 fields above have already been reset.
            row.Line1 = row.Line2 = row.Line3 = row.Line4 = row.Line6 = row.Line7 = 0.0;
            row.Line5 = row.Line8 = row.Line9 = row.Line11 = 0.0;
            Line5860 = 0.0;
            ClearT1163();
        }

        protected override double PWSLine5808_1 { get { return cnAmount; } }
        protected override double PWSLine5808_3 { get { return rnAmount; } }
        protected override double PWSLine5816_1 { get { return dnAmount; } }
        protected override double PWSLine5820_1 { get { return fnAmount; } }
        protected override double PWSLine5840_1 { get { return ynAmount; } }
        protected override double PWSLine5848_1 { get { return wnAmount; } }
        public override double Line5860 { get { return P428.Line23; } set { P428.Line23 = value; } }

        protected override double MarginalRate(double K)
        {
            double baseRate = base.MarginalRate(K), rate = 0.0;
            // The bracket rates of 4, 7, 9 and 11.5 percent follow the same P428.Line3_3, P428.Line4_3 and P428.Line5_3
            // cut points, with the base rate added on top.
            if (P428.Line1 <= P428.Line3_3) { rate = 4; } else if (P428.Line1 > P428.Line3_3 && P428.Line1 <= P428.Line4_3) { rate = 7; } else if (P428.Line1 > P428.Line4_3 && P428.Line1 <= P428.Line5_3) { rate = 9; } else { rate = 11.5; }
            return (rate + baseRate);
        }

        public override string ProvSymbol { get { return global::A.FI.M(7014); } }
        protected override string ProvNetfile { get { return global::A.FI.M(1213582); } }
        protected override double T1206LineCol2 { get { return 0.115; } }
        protected override double T1206LineCol3 { set { P428.Line38 = value; } }
        protected override double T1206LineCol4 { get { return 0.0551; } }
        protected override double T1206LineCol5 { get { return 0.0305; } }
        protected override double T1206LineCol6 { get { return P428.Line48; } }
        protected override double T1206LineCol7 { get { return P428.Line51; } }
        protected override double PoliticalContribution { get { return P428.Polit; } }
        protected override double RC359_PROV_PER { get { return 40.5; } }
        public override void ClaimCredits(bool K) { }

        protected override StringCollection NetfileErrors
        {
            get
            {
                StringCollection messages = base.NetfileErrors;
                // The message is added only when both the S2ExtraAmount1 line and P428.EB are present.
                if (Nzero(GetValue(global::A.FI.M(4862), global::A.FI.M(4037)))) { if (Nzero(P428.EB)) { messages.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_NU_5823_5900)); } }
                if (Nzero(P479.Line26))
                {
                    // The message fires when P479.Line26 has a value but none of the six userIncome entries is
                    // present.
                    if (!Nzero(userIncome.Line122) && !Nzero(userIncome.Line135) && !Nzero(userIncome.Line137) && !Nzero(userIncome.Line139) && !Nzero(userIncome.Line141) && !Nzero(userIncome.Line143)) { messages.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_NU_6399)); }
                }
                return messages;
            }
        }

        protected override StringCollection NetfileWarnings
        {
            get
            {
                StringCollection messages = new StringCollection();
                // When HasChildUnder7 is set and P428.Line14_1 is zero, the FF message is returned.
                if (HasChildUnder7) { if (P428.Line14_1 == 0) { messages.Add(TaxEngineNLS.ErrorMessage2(MSGID.YoungChildrenAmount, global::A.FI.M(81272), global::A.FI.M(1213573))); } }
                return messages;
            }
        }

        protected override double SpS2Line1() { return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(5166)); }

        protected override double SpS2Line3() { return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line101"); }

        protected override double SpS2Line6()
        {
            double taxableIncome = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome, global::A.FI.M(12168));
            // Above P428.Line3_3, 25% of the P428 line is used instead of the taxable income itself.
            if (taxableIncome > P428.Line3_3) { return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line37"), 25.0); }
            return taxableIncome;
        }

        protected override double SpS2Line7() { return spouseEngMgr.GetValue((DataTable)spouseEngMgr.DataCache.P428, global::A.FI.M(7136)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(4422)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(3645)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(3658)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, global::A.FI.M(7182)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, global::A.FI.M(14385)) + spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, "Line24"); }

        protected override void InitSchedule2FromSp(TaxDataRep.PS2Row K, bool Z)
        {
            // The factor of 1 copies the line unchanged. When Z is false, K.Line11 is zeroed before the
            // base runs.
            if (Z) { float factor = (float)1; K.Line11 = DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "L367"), factor); base.InitSchedule2FromSp(K, Z); }
            else { K.Line11 = 0.0; base.InitSchedule2FromSp(K, Z); }
        }

        protected override double S2ExtraAmount1
        {
            get
            {
                return GetValue(global::A.FI.M(4862), global::A.FI.M(4037));
            }
            set
            {
                SetValue(global::A.FI.M(4862), global::A.FI.M(4037), value);
            }
        }

        protected override double S11Line8()
        {
            double total = 0;
            // These are lines 9 to 20 inclusive, since the upper bound is exclusive.
            for (int line = 9; line < 21; line++) { total += GetValue(global::A.FI.M(15155), "Line" + Convert.ToString(line)); }
            total += P428.EB;
            total += GetValue("RC269", global::A.FI.M(12977));
            total += userFederalTax.Line317;
            return total;
        }

        public override void ClaimProvSpousalCredits(bool K) { }

        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                // Above P428.Line3_3, 25% of P428.Line37 is used instead of userTaxableIncome.Line260.
                if (userTaxableIncome.Line260 > P428.Line3_3) { return DolMultiply(P428.Line37, 25.0); }
                return userTaxableIncome.Line260;
            }
        }

        protected override void ComputeS11Education(TaxDataRep.PS11Row K)
        {
            // s11Value.line3Base (120) and s11Value.line4Base (400) are per-unit amounts, paired with the fixed 20 and 65 per
            // unit.
            K.Line5_1 = K.Line3_1 * s11Value.line3Base;
            K.Line5_2 = K.Line3_1 * 20.0;
            K.Line3 = K.Line5_1 + K.Line5_2;
            K.Line8_1 = K.Line4_1 * s11Value.line4Base;
            K.Line8_2 = K.Line4_1 * 65.0;
            K.Line4 = K.Line8_1 + K.Line8_2;
        }

        protected override void ProcessP479()
        {
            TaxDataRep.P479Row row = engMgr.DataCache.P479.Rows[rowId] as TaxDataRep.P479Row;
            if (row == null) { return; }
            row.Line1 = userNetIncome.Line236; row.Line2 = userTaxableIncome.Line250; row.Line3 = Sub(row.Line1, row.Line2);
            if (!engMgr.IsBankrupt) { row.Line4 = GetValue(global::A.FI.M(5452), global::A.FI.M(80690)) + GetValue(global::A.FI.M(5412), global::A.FI.M(4377)) * 0.15; } else { row.Line4 = 0.0; }
            row.Line5 = Sub(row.Line3, row.Line4); row.Line6 = row.Line5;
            // The first part is 2% of the amount, capped at 1200. That cap equals 2% of 60000,
            // which is the row.IK threshold set below.
            row.Line8 = DolMultiply(row.Line6, 0.02); if (row.Line8 > 1200) { row.Line8 = 1200.0; }
            row.Line10 = 60000;
            // This is 2% of the amount above 60000, capped at 255.12. It applies only when the box
            // is flagged and the filer is full-year; otherwise all three lines are zero.
            if ((IsChecked(row, "LowTax")) && (!engMgr.IsBankrupt)) { row.Line9 = row.Line5; row.Line8 = Sub(row.Line9, row.Line10); row.Line13 = DolMultiply(row.Line8, 0.02); if (row.Line13 > 255.12) { row.Line13 = 255.12; } } else { row.Line9 = row.Line8 = row.Line13 = 0.0; }
            row.Line14 = row.Line8 + row.Line13; ProcessWorkSheet(); row.Line18 = row.Line14;
            row.Line17 = P428.Line49; row.Line19 = Sub(row.Line17, row.Line18);
            row.Line20 = row.Line16; if (row.Line20 > row.Line19) { row.Line20 = row.Line19; }
            row.Line22 = row.Line19; row.Line23 = row.Line20; row.Line25 = Sub(row.Line22, row.Line23);
            // The entry is capped at 30000 first and then again at the remaining amount row.PZ.
            if (row.Line21 > 30000) { row.Line21 = 30000; } row.Line25 = row.Line21; if (row.Line25 > row.Line25) { row.Line25 = row.Line25; }
            row.UZ = row.Line26 + row.Line14 + row.Line20; userTaxResult.Line479 = row.UZ;
        }

        protected override void ProcessP428()
        {
            ProcessWorkSheet();
            TaxDataRep.P428Row row = engMgr.DataCache.P428.Rows[rowId] as TaxDataRep.P428Row;
            if (row == null) { return; }
            // Lines 2 to 5 are zeroed in every column except 5 before the bracket branch below
            // fills just one of them, so a bracket left over from an earlier run cannot remain.
            for (int line = 2; line <= 5; line++) { for (int column = 2; column < 9; column++) { if (column != 5) { row[global::A.FI.M(7548) + line + "_" + column] = 0.0; } } }
            // These are the bracket thresholds with the cumulative tax due at each one. For
            // example, 41909 * 0.04 = 1676, and 1676 + (83818 - 41909) * 0.07 = 4610.
            double amount = 0.0; row.Line1 = userTaxableIncome.Line260; row.Line3_3 = 41909; row.Line3_7 = 1676; row.Line4_3 = 83818; row.Line4_7 = 4610; row.Line5_3 = 136270; row.Line5_7 = 9331;
            bool partYear = engMgr.IsBankrupt; double ratio = 1.0;
            int exemptionCount = 0;
            if (partYear) { ratio = ProrateBankRuptFactor; }
            float proration = ProrateFactor;
            row.Line9 = DolMultiply(prorataBaseAmount, proration);

            row.Line10 = PWS.Line5808_7;
            row.Line12 = PWS.Line5816_3;
            row.Line12 = DolMultiply(row.Line12, ratio);

            // When not flagged, the line is forced to PWS.Line5820_5 unless DblEqual already accepts it. When
            // flagged, a larger entry is cut back to PWS.Line5820_5 unless engMgr.AllowOverride is set.
            if (!IsChecked(row, "Line13PH"))
            {
                if (!DblEqual(row.Line13, PWS.Line5820_5))
                {
                    row.Line13 = PWS.Line5820_5;
                }
            }
            else if (row.Line13 > PWS.Line5820_5)
            {
                if (!engMgr.AllowOverride) { row.Line13 = PWS.Line5820_5; }
            }

            if (!IsChecked(row, "Line18PH"))
            {
                if (!DblEqual(row.Line18, PWS.Line5840_5))
                {
                    row.Line18 = PWS.Line5840_5;
                }
            }
            else if (row.Line18 > PWS.Line5840_5)
            {
                if (!engMgr.AllowOverride) { row.Line18 = PWS.Line5840_5; }
            }
            if (!IsChecked(row, "Line20PH"))
            {
                if (!DblEqual(row.Line20, PWS.Line5848_9))
                {
                    row.Line20 = PWS.Line5848_9;
                }
            }
            else if (row.Line20 > PWS.Line5848_9)
            {
                if (!engMgr.AllowOverride) { row.Line20 = PWS.Line5848_9; }
            }

            // Under 18, PWS.Line5844_5 plus PWS.Line5844_M1 is used, limited to PWS.Line5844_M2. When PWS.Line5844_5 is zero or less,
            // the line is zero.
            if (UserAge() < 18)
            {
                amount = PWS.Line5844_5;

                if (amount > 0) { amount += PWS.Line5844_M1; row.Line19 = (amount > PWS.Line5844_M2 ? PWS.Line5844_M2 : amount); }
                else { row.Line19 = 0.0; }
            }
            else if ((userFederalTax.Line316 > 0)) { row.Line19 = PWS.Line5844_M1; }
            else { row.Line19 = 0.0; }
            // The result of every branch is prorated by ProrateBankRuptFactor.
            row.Line19 = DolMultiply(row.Line19, ProrateBankRuptFactor);

            row.Line14 = userFederalTax.Line308;
            row.Line15 = userFederalTax.Line310;
            row.Line16 = userFederalTax.Line312;
            row.Line17 = userFederalTax.Line314;
            // The line is limited to s2Value.line2Limit (2000).
            if (row.Line17 > s2Value.line2Limit) { row.Line17 = s2Value.line2Limit; }
            row.Line21 = userFederalTax.Line319;

            row.Line22 = GetValue(engMgr.DataCache.PS11, global::A.FI.M(4672));

            row.Line24 = DolMultiply(GetValue(engMgr.DataCache.PS2, "Line1"), engMgr.IsBankrupt ? proration : 1.0);
            row.Line33_1 = GetValue(engMgr.DataCache.UserSchedule9, global::A.FI.M(78865));
            row.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, global::A.FI.M(78880));

            // Only one bracket line is filled, and its result is always copied into row.Line37.
            if (row.Line1 <= row.Line3_3) { row.Line2_2 = row.Line1; row.Line2_4 = row.Line2_2 - row.Line2_3; row.Line2_6 = DolMultiply(row.Line2_4, 0.04); row.Line2_8 = row.Line2_6 + row.Line2_7; row.Line37 = row.Line2_8; }
            else if ((row.Line1 > row.Line3_3) && (row.Line1 <= row.Line4_3)) { row.Line3_2 = row.Line1; row.Line3_4 = row.Line3_2 - row.Line3_3; row.Line3_6 = DolMultiply(row.Line3_4, 0.07); row.Line3_8 = row.Line3_6 + row.Line3_7; row.Line37 = row.Line3_8; }
            else if ((row.Line1 > row.Line4_3) && (row.Line1 <= row.Line5_3)) { row.Line4_2 = row.Line1; row.Line4_4 = row.Line4_2 - row.Line4_3; row.Line4_6 = DolMultiply(row.Line4_4, 0.09); row.Line4_8 = row.Line4_6 + row.Line4_7; row.Line37 = row.Line4_8; }
            else { row.Line5_2 = row.Line1; row.Line5_4 = row.Line5_2 - row.Line5_3; row.Line5_6 = DolMultiply(row.Line5_4, 0.115); row.Line5_8 = row.Line5_6 + row.Line5_7; row.Line37 = row.Line5_8; }

            if (!partYear) { row.Line10_1 = DolMultiply(creditBaseAmount, proration); }
            else { row.Line10_1 = creditBaseAmount; }
            if (IsMaried)
            {
                row.Line10_2 = userFederalTax.Line303_4;
                row.Line10_3 = row.Line11 = Sub(row.Line10_1, row.Line10_2);
                if (partYear) { row.Line11 = DolMultiply(row.Line10_3, proration); }
                if (!ClaimSpouseAmount) { row.Line11 = 0.0; }
            }
            else { row.Line11 = row.Line10_2 = 0.0; }
            if (row.Line12 > row.Line11)
            {
                if (userFederalTax.Line305 > userFederalTax.Line303) { row.Line11 = 0.0; }
                else { row.Line12 = 0.0; }
            }
            else { row.Line12 = 0.0; }
            // This is 3% of userNetIncome.Line236, limited to PWS.Line5872_2M (2171). For example, 50000 gives 1500, while
            // 100000 gives 3000, which is cut to 2171.
            amount = DolMultiply(userNetIncome.Line236, 0.03);
            row.Line26 = (amount < PWS.Line5872_2M) ? amount : PWS.Line5872_2M; row.Line25 = userFederalTax.Line330; row.Line27 = Sub(row.Line25, row.Line26);
            row.Line28 = PWS.Line5872_3;
            row.Line29 = row.Line27 + row.Line28;
            exemptionCount = FillYoungChildSlots(false);

            // Unless the box is flagged, the count is reset and filled only when engMgr.IsLinkedReturns is off or
            // userNetIncome.Line236 is below userInfo.SpouceNetIncome. In every case it is then capped at the computed exemption
            // count.
            if (!IsChecked(P479, global::A.FI.M(7042))) { row.Line14_1 = 0; if (!engMgr.IsLinkedReturns || (engMgr.IsLinkedReturns && userNetIncome.Line236 < userInfo.SpouceNetIncome)) { row.Line14_1 = exemptionCount; } }
            if (row.Line14_1 > exemptionCount) { row.Line14_1 = exemptionCount; }
            // Each exemption is worth 1200, prorated. For example, 2 exemptions at a proration of
            // 0.5 give 1200.
            row.EB = DolMultiply(row.Line14_1 * 1200.0, proration);

            amount = row.Line9;
            amount += row.Line10;
            amount += row.Line11;
            amount += row.Line12;
            amount += row.Line13;
            amount += row.EB;
            amount += row.Line14;
            amount += row.Line15;
            amount += row.Line16;
            amount += userFederalTax.Line317;
            amount += row.Line17;
            amount += row.Line18;
            amount += row.Line19;
            amount += row.Line20;
            amount += row.Line21;
            amount += row.Line22;
            amount += row.L5860_1;
            amount += row.Line24;
            amount += row.Line29;
            amount += GetValue(engMgr.DataCache.RC269, "Line24");

            row.Line30 = amount; row.Line32 = DolMultiply(amount, 0.04); row.Line33 = DolMultiply(row.Line33_1, 0.04); row.Line34 = DolMultiply(row.Line34_1, 0.115);
            row.Line35 = row.Line33 + row.Line34; row.Line42 = row.Line32 + row.Line35; row.Line39 = row.Line38 + row.Line37;
            row.Line40 = row.Line42;
            row.Line42_1 = userNetFederalTax.Line426; row.Line43_1 = userNetFederalTax.Line427;

            row.Line41 = DoDividentTaxCredit(0.0551, 0.0305);
            row.Line42 = DolMultiply(row.Line42_1, 0.45);
            row.Line43 = DolMultiply(row.Line43_1, 0.45);
            row.Line44 = row.Line40 + row.Line41 + row.Line42 + row.Line43;
            row.Line45 = Sub(row.Line39, row.Line44); if (Nzero(GetValue((DataTable)engMgr.DataCache.T691, global::A.FI.M(5560)))) { row.Line46_1 = GetValue((DataTable)engMgr.DataCache.T691, global::A.FI.M(65953)); } else { row.Line46_1 = 0.0; }
            row.Line46 = DolMultiply(row.Line46_1, 0.45); row.Line47 = row.Line45 + row.Line46;
            ProvincialForeignTax(row.Line47);

            row.Line48 = GetValue((DataTable)engMgr.DataCache.T2209, global::A.FI.M(62981));

            row.Line49 = Sub(row.Line47, row.Line48);
            // The fixed 553 applies only to full-year filers with the box flagged.
            if (IsChecked(row, "LowTax")) { if (!engMgr.IsBankrupt) { row.Line50 = 553; } else { row.Line50 = 0.0; } }
            else { row.Line50 = 0.0; }
            row.Line51 = Sub(row.Line49, row.Line50);
            // Filers aged 17 or under go through ProcessT1206; otherwise the final amount goes to userTaxResult.Line428.
            if (UserAge() <= 17) { ProcessT1206(); } else { userTaxResult.Line428 = row.Line51; }

            ProcessTaxResult();
        }

        private void CalculateNut1317Amount()
        {
            TaxDataRep.NUT1317Row row = engMgr.DataCache.NUT1317.Rows[rowId] as TaxDataRep.NUT1317Row;
            if (row == null) { return; }
            // 10% is added to each base, the results are reduced, and then weighted 30% and 50%.
            row.O = DolMultiply(row.D, 0.1);
            row.W = row.R + row.O;
            row.A = Sub(row.W, row.M);
            row.S = DolMultiply(row.A, 0.3);
            row.U = DolMultiply(row.L, 0.1);
            row.V = row.Line3_3 + row.U;
            row.KK = Sub(row.V, row.XK);
            row.ZK = DolMultiply(row.KK, 0.5);
            row.Line4_3 = row.S; row.QK = row.ZK; row.CK = row.Line4_3 + row.QK; row.DK = row.CK;
            // The sum is limited to row.RK, and then to 20000 whether it was copied or entered.
            if (row.DK > row.RK) { row.DK = row.RK; }
            if (!IsChecked(row, global::A.FI.M(37207))) { row.FK = row.DK; }
            if (row.FK > 20000) { row.FK = 20000; }
            // P479.Line26 feeds the check in NetfileErrors for missing entries.
            P479.Line26 = row.FK;
        }

        protected override void ProcessWorkSheet()
        {
            base.ProcessWorkSheet();
            // Relief is the full amount up to 100, and then 100 plus half of the excess, reaching
            // 500 at 900 and staying flat above that. For example, 500 gives 100 + (500 - 100) *
            // 0.5 = 300.
            if (P428.Polit <= 100) { P479.Line16 = P428.Polit; }
            else if (P428.Polit > 900) { P479.Line16 = 500; }
            else
            {
                PWS.Line20_3_1 = P428.Polit; PWS.Line20_3_2 = 100; PWS.Line20_3_3 = PWS.Line20_3_1 - PWS.Line20_3_2; PWS.Line20_3_4 = PWS.Line20_3_3 * 0.5; PWS.Line20_3_5 = 100; P479.Line16 = PWS.Line20_3_6 = PWS.Line20_3_4 + PWS.Line20_3_5;
            }
        }

        public override bool HandleProvincialTax(string K, string Z, int B)
        {
            if (K == global::A.FI.M(26199))
            {
                // The amount is recomputed before ProcessP428 so that P479.Line26 is current in the same pass.
                CalculateNut1317Amount();
                ProcessP428();
                return true;
            }
            if (K == global::A.FI.M(5051) || K == global::A.FI.M(5051))
            {
                if (engMgr.IsLinkedReturns)
                {
                    if (Z.Equals(global::A.FI.M(7042)))
                    {
                        // engMgr.EnableInMemDbNotification is forced on only while the field is rewritten, and then restored
                        // to its earlier value.
                        bool previousHQ = engMgr.EnableInMemDbNotification;
                        engMgr.EnableInMemDbNotification = true;
                        if (IsChecked(P479, global::A.FI.M(7042)))
                        {
                            // Flagging clears P428.Line14_1 and zeroes the related line, so the count
                            // cannot stay in use.
                            engMgr.SpouseEngineMgr.SetData(global::A.FI.M(5051), global::A.FI.M(7042), global::A.FI.M(3044)); if (P428.Line14_1 != 0) { P428.Line14_1 = 0; }
                            engMgr.SpouseEngineMgr.SetData(global::A.FI.M(15155), global::A.FI.M(36736), 0);
                        }
                        else
                        {
                            engMgr.SpouseEngineMgr.SetData(global::A.FI.M(5051), global::A.FI.M(7042), global::A.FI.M(6694));
                        }
                        engMgr.EnableInMemDbNotification = previousHQ;
                    }
                }
                // Both keys recalculate under the global::A.FI.M(15155) key.
                return base.HandleProvincialTax(global::A.FI.M(15155));
            }
            return base.HandleProvincialTax(K);
        }

    }
}
