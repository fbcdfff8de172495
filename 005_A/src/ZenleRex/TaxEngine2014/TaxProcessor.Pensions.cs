/*
 * Computes several per-row forms against engMgr's data cache and writes the results into shared
 * return totals (userNetIncome, userIncome, userFederalTax, userNetFederalTax, userTaxResult).
 * ProcessT1032 builds a T1032 row from the user's data or the linked spouse's data. It caps the
 * amounts and prorates them by the MM month count. When returns are linked it writes the elected
 * amount to the spouse manager's T1032 L235, and the spouse's run of the same method reads that
 * value back. ProcessT1206 and ProcessBusLoss each fill a chain of lines where later lines read
 * earlier ones, so the order of statements matters. GetOASF, GetCPP and IsNoDB derive months,
 * flags and a benefit from FS8, T4, T4AP and T1096 rows, and every row-based method reads the row
 * at the shared rowId.
 */
using System;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        protected void ProcessT1032()
        {
            TaxDataRep.T1032Row dr = engMgr.DataCache.T1032.Rows[rowId] as TaxDataRep.T1032Row;
            // Returns without changing anything when the row at rowId is not a T1032Row or when MR
            // is set.
            if (dr == null || MR)
                return;

            // With box 170 unchecked, MM is forced to 12. The write is made with in-memory DB
            // notification enabled, and the previous setting is restored afterwards.
            if (!IsChecked(dr, "170"))
            {
                bool _fireDBNotification = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (dr.MM != 12) dr.MM = 12;
                engMgr.EnableInMemDbNotification = _fireDBNotification;
            }

            bool isLinked = engMgr.IsLinkedReturns;

            bool flagPrimary = !IsChecked(dr, "143");

            // Resets when box 142 is unchecked or the status is not "1" or "4" and is not a "5"
            // with Netfile L5050e equal to "0". Example: status "5" with L5050e "1" resets, while
            // status "5" with L5050e "0" goes on to the calculation.
            if (!IsChecked(dr, "142") || (!userInfo.MaritalStatus.Equals("1") &&
                !userInfo.MaritalStatus.Equals("4") &&
                (!userInfo.MaritalStatus.Equals("5") || !GetString(Netfile, "L5050e").Equals("0"))))
            {
                dr.L6802 = 0;
                dr.L_B = 0;
                dr.L_C = 0;
                dr.L_D = 0;
                dr.L_E = 0;
                dr.L_H = 0;
                dr.L_K = 0;
                dr.L_L = 0;
                dr.L6805 = 0;
                dr.L6803 = 0;
                dr.L6804 = 0;
                dr.P2Lname = dr.P2Fname = dr.P1Lname = dr.P1Fname = string.Empty;
                dr.P2SIN = dr.P1SIN = 0;

                userNetIncome.Line210 = 0;
                userIncome.Line116 = 0;
                userFederalTax.Line314 = userFedWorkSheet.Line314_8;
                if (userFederalTax.Line314 > GST_BC_TB)
                    userFederalTax.Line314 = GST_BC_TB;

                engMgr.SetData("Form 1", "143", LINEAGE.UNTAXED_ELIGIBLE_PENSION);

                return;
            }

            // Keeps L6803 within 0..MM, so the L6803/MM ratio used for L_B and L_K stays between 0
            // and 1.
            if (dr.L6803 > dr.MM) dr.L6803 = dr.MM;
            if (dr.L6803 < 0) dr.L6803 = 0;

            // With box 143 unchecked, the return's own person goes in the P1 slots and the spouse
            // in the P2 slots; otherwise the slots are swapped.
            if (flagPrimary)
            {
                dr.P1Fname = userInfo.FirstName;
                dr.P1Lname = userInfo.LastName;
                dr.P1SIN = userInfo.SIN;
                dr.P2Fname = string.Empty;
                if (!userInfo.IsSpouseFirstNameNull())
                    dr.P2Fname = userInfo.SpouseFirstName;
                if (!userInfo.IsSpouseLastNameNull())
                    dr.P2Lname = userInfo.SpouseLastName;
                dr.P2SIN = userInfo.SpouseSIN;
            }
            else
            {
                dr.P2Fname = !userInfo.IsFirstNameNull() ? userInfo.FirstName : string.Empty;
                dr.P2Lname = !userInfo.IsLastNameNull() ? userInfo.LastName : string.Empty;
                dr.P2SIN = userInfo.SIN;
                dr.P1Fname = string.Empty;
                if (!userInfo.IsSpouseFirstNameNull())
                    dr.P1Fname = userInfo.SpouseFirstName;
                if (!userInfo.IsSpouseLastNameNull())
                    dr.P1Lname = userInfo.SpouseLastName;
                dr.P1SIN = userInfo.SpouseSIN;
            }

            // For P1 the worksheet is recalculated first, so L6802 reads the Line320 it has just
            // produced. For a linked P2 every input is pulled from the spouse's engine manager.
            // For an unlinked P2 the entered amounts are kept, and L6806 is cleared only when the
            // spouse is under 65.
            if (flagPrimary)
            {
                CalculateLine314Worksheet();
                dr.L6802 = GetValue(engMgr.DataCache.UserFedWorkSheet, "Line320");
                if (UserAge() >= 65)
                    dr.L6806 = engMgr.GetMultiValue(engMgr.DataCache.T4ARCA, "L021");
                else
                    dr.L6806 = 0;
            }
            else if (isLinked)
            {
                TaxEngineManager engMgr4 = engMgr.SpouseEngineMgr;
                int ageSpouse = SpouseAge();

                dr.L6802 = engMgr4.GetValue(engMgr4.DataCache.UserFedWorkSheet, "Line320");
                dr.L6802_1 = engMgr4.GetMultiValue(engMgr4.DataCache.UserT4RIF, "L018")
                         + engMgr4.GetMultiValue(engMgr4.DataCache.UserT4RIF, "L022");
                dr.L6802_2 = engMgr4.GetMultiValue(engMgr4.DataCache.UserT4RSP, "L018");
                // L6802_3, L6802_4 and L6802_5 start at 0 and get the age-dependent amounts only
                // when the spouse is 65 or over. The T4A L117 and T5 L135 amounts are added at any
                // age.
                dr.L6802_3 = dr.L6802_4 = dr.L6802_5 = 0;
                if (ageSpouse >= 65)
                {
                    dr.L6802_3 = engMgr4.GetMultiValue(engMgr4.DataCache.UserT4A, "L012");
                    dr.L6802_4 = engMgr4.GetMultiValue(engMgr4.DataCache.UserT4A, "L016");
                    dr.L6802_5 = engMgr4.GetT5Value("L018");
                }

                dr.L6802_3 += engMgr4.GetMultiValue(engMgr4.DataCache.UserT4A, "L117");
                dr.L6802_5 += engMgr4.GetMultiValue(engMgr4.DataCache.T5, "L135");
                dr.L6804_1 = engMgr4.GetValue(engMgr4.DataCache.T1032, "L117");
                dr.L6804_2 = engMgr4.GetValue(engMgr4.DataCache.T1032, "L207");
                dr.L6804_3 = engMgr4.GetValue(engMgr4.DataCache.T1032, "L225");

                if (SpouseAge() >= 65)
                    dr.L6806 = engMgr4.GetMultiValue(engMgr4.DataCache.T4ARCA, "L021");
                else
                    dr.L6806 = 0;
            }
            else
            {
                if (SpouseAge() < 65)
                    dr.L6806 = 0;
            }

            // L6806_1 is Sub(96950, L6802), and L_BB is L6806 held at or below it; L_CC then adds
            // L_BB to L6802.
            double MAX_COR = 96950;
            dr.L6806_1 = Sub(MAX_COR, dr.L6802);
            dr.L_BB = dr.L6806;
            if (dr.L_BB > dr.L6806_1)
            {
                dr.L_BB = dr.L6806_1;
                // For P1, L6804_1 is workValue1 plus workValue2 scaled by the share of L6806 kept
                // after the cap, or plus all of workValue2 when nothing was capped. Example: L6806
                // 10000 capped to L_BB 6950 gives rt 0.695. The L6806 > 0 test keeps the division
                // defined.
                if (flagPrimary)
                {
                    if (dr.L6806 > 0)
                    {
                        double rt = dr.L_BB / dr.L6806;
                        dr.L6804_1 = workValue1 + workValue2 * rt;
                    }
                }
            }
            else if (flagPrimary)
            {
                dr.L6804_1 = workValue1 + workValue2;
            }

            dr.L_CC = dr.L6802 + dr.L_BB;
            dr.L6804 = Sub(dr.L6804_1, dr.L6804_2) + dr.L6804_3;
            // L_B prorates L_CC by L6803/MM; the float casts keep the ratio fractional even if
            // both columns hold integers. When L6803 is 0, L_C takes the whole L_CC instead of the
            // zero L_B, and L_D is half of L_C. Example: L6803 6 with MM 12 passes a ratio of 0.5.
            dr.L_B = DolMultiply(dr.L_CC, (float)dr.L6803 / (float)dr.MM);
            dr.L_C = dr.L6803 == 0 ? dr.L_CC : dr.L_B;
            dr.L_D = DolMultiply(dr.L_C, 0.5);

            // rtBBofCC is the share of L_CC that came from L_BB, and it is 0 unless both are
            // positive. L_JJ removes that share from L_E.
            double rtBBofCC = 0;
            if (dr.L_BB > 0 && dr.L_CC > 0)
                rtBBofCC = dr.L_BB / dr.L_CC;
            // L_E is adjusted only while the engine is not loading. With box 156 unchecked, L_E
            // follows L_D. With it checked, an entered L_E is capped at L_D. The exception is a
            // linked P2 return, where an L_E above L_D is kept only if it equals the spouse's
            // T1032 L235, which is written at the end of this method.
            if (!engMgr.Loading)
            {
                if (!IsChecked(dr, "156"))
                {
                    dr.L_E = dr.L_D;
                }else {
                    if (isLinked && dr.L_E > dr.L_D && IsChecked(dr, "143")) {
                        double r1032L034 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.T1032, "L235");
                        if (!DblEqual(r1032L034, dr.L_E))
                        {
                            dr.L_E = dr.L_D;
                        }
                    }else{
                            if (dr.L_E > dr.L_D) {
                                dr.L_E = dr.L_D;
                            }                            
                    }
                }
            }
            dr.L_JJ = Sub(dr.L_E, DolMultiply(dr.L_E, rtBBofCC));

            if (!IsChecked(dr, "143"))
            {
                userNetIncome.Line210 = dr.L_E;
                userIncome.Line116 = 0;
            }
            else
            {
                userIncome.Line116 = dr.L_E;
                userNetIncome.Line210 = 0;
            }
            if (!IsChecked(dr, "143"))
            {
                dr.L_H = Sub(dr.L_CC, dr.L_JJ);
                userFederalTax.Line314 = dr.L_H;
                if (userFederalTax.Line314 > GST_BC_TB)
                    userFederalTax.Line314 = GST_BC_TB;

                dr.L_L = 0;
                dr.L_J = 0;
                dr.L_K = 0;
            }
            else
            {
                dr.L_H = 0;

                if (Zero(userIncome.Line115) && Zero(userIncome.Line129))
                    dr.L_J = 0;
                else
                    dr.L_J = userFedWorkSheet.Line314_8;

                // L_K is recomputed only when L_J is under 2000, the user is under 65 and the
                // spouse is 65 or over; in every other case it equals L_JJ.
                if (dr.L_J < 2000 && UserAge() < 65 && SpouseAge() >= 65)
                {

                    // EHOPF is L6802 less the sum of the itemised L6802_1..L6802_6 amounts. Only
                    // when it is 4000 or less is L_K rebuilt from EHOPF plus L6806 capped at
                    // L6806_1.
                    double EHOPF = dr.L6802_1 + dr.L6802_2 + dr.L6802_3 + dr.L6802_4 + dr.L6802_5 + dr.L6802_6;
                    EHOPF = Sub(dr.L6802, EHOPF);
                    if (EHOPF <= 4000)
                    {
                        double OAS_X = dr.L6806;
                        if (OAS_X > dr.L6806_1)
                            OAS_X = dr.L6806_1;

                        // XSUBP = EHOPF + OAS_X
                        double XSUBP = EHOPF + OAS_X;

                        // L_K is half of XSUBP, prorated by L6803/MM when L6803 is nonzero. The
                        // L_BB share of L_E is then subtracted, and the result is held between 0
                        // and L_JJ. Example: XSUBP 3000 with L6803 0 gives 1500 before the
                        // subtraction.
                        if (dr.L6803 == 0)
                            dr.L_K = DolMultiply(XSUBP, 0.5);
                        else
                            dr.L_K = DolMultiply(DolMultiply(XSUBP, (float)dr.L6803 / (float)dr.MM), 0.5);

                        dr.L_K -= DolMultiply(dr.L_E, rtBBofCC);
                        if (dr.L_K < 0)
                            dr.L_K = 0;
                        if (dr.L_K > dr.L_JJ)
                            dr.L_K = dr.L_JJ;
                    }
                    else
                    {
                        dr.L_K = dr.L_JJ;
                    }
                }
                else
                {
                    dr.L_K = dr.L_JJ;
                }


                dr.L_L = dr.L_J + dr.L_K;

                userFederalTax.Line314 = dr.L_L;
                if (userFederalTax.Line314 > GST_BC_TB)
                    userFederalTax.Line314 = GST_BC_TB;
            }

            // L6805 applies to L6804 the ratio of L_E to L_CC. dRate stays 0 when L_CC is zero, so
            // no division by zero happens.
            double dRate = 0;
            if (Nzero(dr.L_CC))
                dRate = dr.L_E / dr.L_CC;

            dr.L6805 = DolMultiply(dr.L6804, dRate);

            // Publishes L_E to the spouse's T1032 L235, the value the spouse's run compares
            // against in the box 156 check.
            if (isLinked)
            {
                spouseEngMgr.SetData(spouseEngMgr.DataCache.T1032, "L235", dr.L_E);
            }
        }

        protected void ProcessT1206()
        {
            TaxDataRep.T1206Row dr = engMgr.DataCache.T1206.Rows[rowId] as TaxDataRep.T1206Row;
            if (dr == null)
                return;

            double P1050Line20 = T1206LineCol2 * 100;
            double P1050Line23 = T1206LineCol4 * 100;
            double P1050Line26 = T1206LineCol5 * 100;

            dr.Line20 = P1050Line20;
            dr.Line23 = P1050Line23;
            dr.Line26 = P1050Line26;

            int i;
            if (UserAge() > 17)
            {
                dr.Line1 = 0;
                dr.Line3 = 0;

                // Clears Line5..Line33 by column name, skipping Line20, Line23 and Line26 because
                // they hold the rates just written. Each other "Line" + i column must exist, or
                // the DataRow indexer throws.
                for (i = 5; i <= 33; i++)
                {
                    if (i == 20 || i == 23 || i == 26)
                        continue;

                    dr["Line" + System.Convert.ToString(i)] = 0;
                }

                userNetFederalTax.Line424 = 0;
                dr.L6838 = 0;
                dr.L6837 = 0;
                dr.L6836 = 0;
                dr.L6834 = 0;
                T1206LineCol3 = 0;
                return;
            }

            dr.L6836 = dr.Line1 + dr.Line3;

            dr.Line5 = DolMultiply(dr.L6836, 0.29);
            userNetFederalTax.Line424 = dr.Line5;

            dr.Line6 = dr.Line1;
            // Line7 and Line25 both take L6834. Line7 is scaled by BC_INTEREST_MULTIPLIER1, and
            // the remainder of Line1 (Line8) is scaled by BC_INTEREST_MULTIPLIER2.
            dr.Line7 = dr.Line25 = dr.L6834;

            dr.Line9 = DolMultiply(dr.Line7, BC_INTEREST_MULTIPLIER1);
            dr.Line8 = Sub(dr.Line6, dr.Line7);
            dr.Line10 = DolMultiply(dr.Line8, BC_INTEREST_MULTIPLIER2);

            dr.Line11 = dr.Line9 + dr.Line10;
            dr.Line12 = Sub(dr.Line5, dr.Line11);

            dr.Line13_1 = userNetFederalTax.Line405;
            // Line13 and Line30 scale their base by L6837 / L6838, or are 0 when L6838 is not
            // positive. Example: L6837 3 and L6838 12 gives a quarter of Line13_1.
            if (dr.L6838 > 0)
                dr.Line13 = dr.L6837 / dr.L6838 * dr.Line13_1;
            else
                dr.Line13 = 0;

            dr.Line14 = Sub(dr.Line12, dr.Line13);
            dr.Line15 = userNetFederalTax.Line406;
            dr.Line16 = userNetFederalTax.Line416;
            dr.Line17 = Sub(dr.Line15, dr.Line16);
            dr.Line18 = dr.Line14 > dr.Line17 ? dr.Line14 : dr.Line17;
            dr.Line19 = dr.L6836;

            dr.Line21 = dr.Line19 * T1206LineCol2;
            T1206LineCol3 = dr.Line21;

            // For "MB", Line8 and Line7 are split at P428 Line40_1 and Line41_1. The parts above
            // them (L5572 and L5589) are multiplied by 0.054 and 0.041, and Line25 is overwritten
            // with the part of Line7 at or below the split. For other provinces, Line22 is all of
            // Line8 and Line25 keeps L6834.
            if (ProvSymbol.Equals("MB"))
            {
                dr.L5572 = Sub(dr.Line8, P428.Line40_1);
                dr.Line22 = Sub(dr.Line8, dr.L5572);
                dr.Line24 = DolMultiply(dr.Line22, dr.Line23 / 100) + DolMultiply(dr.L5572, 0.054);
                dr.L5589 = Sub(dr.Line7, P428.Line41_1);

                dr.Line25 = Sub(dr.Line7, dr.L5589);
                dr.Line27 = DolMultiply(dr.Line25, dr.Line26 / 100) + DolMultiply(dr.L5589, 0.041);

            }
            else
            {
                dr.Line22 = dr.Line8;
                dr.Line24 = DolMultiply(dr.Line22, dr.Line23 / 100);
                dr.Line27 = DolMultiply(dr.Line25, dr.Line26 / 100);
            }

            dr.Line28 = dr.Line24 + dr.Line27;
            dr.Line29 = Sub(dr.Line21, dr.Line28);

            dr.Line30_1 = T1206LineCol6;
            if (dr.L6838 > 0)
                dr.Line30 = dr.L6837 / dr.L6838 * dr.Line30_1;
            else
                dr.Line30 = 0;

            dr.Line31 = Sub(dr.Line29, dr.Line30);
            dr.Line32 = T1206LineCol7;
            dr.Line33 = dr.Line31 > dr.Line32 ? dr.Line31 : dr.Line32;
            userTaxResult.Line428 = dr.Line33;
        }

        /// <summary>
        /// L1..L4 and L6 scale their inputs by fixed factors; for example, L1_1 of 100 gives L1 of
        /// 200. L5 divides L5_1 by L5_2, or is 0 when L5_2 is not positive.
        /// </summary>
        private void ProcessBusLoss()
        {
            TaxDataRep.BusLossRow dr = engMgr.DataCache.BusLoss.Rows[rowId] as TaxDataRep.BusLossRow;
            if (dr == null)
                return;

            dr.L1 = DolMultiply(dr.L1_1, 2);
            dr.L2 = DolMultiply(dr.L2_1, 1.5);
            dr.L3 = DolMultiply(dr.L3_1, 1.3333333333333333);
            dr.L4 = DolMultiply(dr.L4_1, 1.3333333333333333);
            if (dr.L5_2 > 0)
                dr.L5 = DolMultiply(dr.L5_1, 1 / dr.L5_2);
            else
                dr.L5 = 0;
            dr.L6 = dr.L6_1 * 2;

            dr.L7 = dr.L1 + dr.L2 + dr.L3 + dr.L4 + dr.L5 + dr.L6;
            dr.L13 = dr.L8 + dr.L9 + dr.L10 + dr.L11 + dr.L12;
            // L14 is the L7 total less the L8..L12 total. LC is LA less L14, and LD is half of LC.
            dr.L14 = Sub(dr.L7, dr.L13);

            dr.LB = dr.L14;
            dr.LC = Sub(dr.LA, dr.LB);
            dr.LD = dr.LC * 0.5;

            // L15 is L14 capped at LA and becomes LossForm's LossAmount.
            dr.L15 = dr.L14;
            if (dr.L15 > dr.LA)
                dr.L15 = dr.LA;

            SetValue("LossForm", "LossAmount", dr.L15);
            userNetIncome.Line228 = dr.LA;
            userNetIncome.Line217 = dr.LD;

            TaxFormProcessor processor = engMgr.GetProcessor("LossForm", 0);
            if (processor != null)
                processor.ProcessForm();

            recalc(false);
        }

        private double PensionBaseAmount
        {
            get
            {
                double rt = GST_BC_THREE_PLUS_AMT;

                return rt;
            }
        }

        /// <summary>
        /// Returns a month count and sets four outputs. It first handles a death in the tax year
        /// from UserInfo L1136, then takes the FS8 months nD01 and nD02 from L372/L374 or from the
        /// CPT30 dates. Months are then chosen by age band, a benefit is computed for ages 60..70
        /// without hasDb, and a T4AP-based count may replace the months. Any exception in the main
        /// block is swallowed, and the values set so far are returned.
        /// </summary>
        private int GetOASF(bool checkDb, bool hasDb, out bool qualified, out double benefit, out int qualifyingMonths, out bool startedBefore)
        {
            int months = 0;                  //qualifying months
            qualified = false;
            bool DED = engMgr.IsDeceased;        //deceased      
            int ndtbQM = 0;   //'月份数
            // qualifyingMonths defaults to 12 and benefit to GST_BC_THREE_PLUS_AMT; callers see
            // these defaults when no branch overrides them.
            qualifyingMonths = 12;
            int userAge = UserAge();
            startedBefore = false;

            if (DED)
            {
                string strAssessedYear = engMgr.GetData(engMgr.DataCache.UserInfo, "L1136").ToString();

                // L1136 is read as a YYYYMM-style string; assessed month N gives 12 - N months
                // after it, e.g. month 03 gives 9. A value shorter than six characters gives no
                // year, so it drops the deceased handling as a value from another year does.
                int nAssessedYear = strAssessedYear.Length < 6 ? 0 : System.Convert.ToInt32(strAssessedYear.Substring(0, 4));
                int nAssessedMonth = strAssessedYear.Length < 6 ? 0 : 12 - System.Convert.ToInt32(strAssessedYear.Substring(4, 2));

                if (nAssessedYear == TaxEngineManager.TAX_YEAR)
                {
                    // ndtbQM is the count of months after the assessed month. Example: month 03
                    // gives 9, so a deceased case later gets qualifyingMonths of 12 - 9 = 3.
                    ndtbQM = nAssessedMonth;
                }
                else
                    DED = false;
            }

            benefit = GST_BC_THREE_PLUS_AMT;
            // Characters 4..5 of UserInfo row 0 L1014 are read as a month number.
            string strProvince = engMgr.DataCache.UserInfo.Rows[0]["L1014"].ToString();

            try
            {
                TaxDataRep.FS8Row dr = engMgr.DataCache.FS8.Rows[rowId] as TaxDataRep.FS8Row;
                // Outside ages 65..70, or when provinceFlag is set, L372 and L374 are cleared
                // before they are read, so only the CPT30 dates can set nD01 and nD02.
                if (userAge < 65 || userAge > 70 || provinceFlag)
                {
                    dr.L372 = 0;
                    dr.L374 = 0;
                }

                this.SetF5565();

                int nD01 = -1;
                if (dr.L372 > 0)
                    nD01 = dr.L372;
                int nD02 = dr.L374;
                // A CPT30dt1 in the tax year gives its month as nD01, and a nonzero L372 below
                // that month wins; an L372 at or after the month is cleared. A year after 2010 but
                // before the tax year sets startedBefore, sets nD01 to 0 and clears L372.
                if (!dr.IsCPT30dt1Null())
                {
                    if (8 == dr.CPT30dt1.Length) // YYYYMMDD
                    {
                        if (dr.CPT30dt1.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))
                        {
                            nD01 = System.Convert.ToInt32(dr.CPT30dt1.Substring(4, 2));
                            if (dr.L372 > 0 && dr.L372 < nD01)
                                nD01 = dr.L372;
                            else if (dr.L372 > 0 && dr.L372 >= nD01)
                                dr.L372 = 0;
                        }
                        else
                        {
                            int year = -1;
                            if (int.TryParse(dr.CPT30dt1.Substring(0, 4), out year) && year < TaxEngineManager.TAX_YEAR && year > 2010)
                            {
                                startedBefore = true;
                                nD01 = 0;
                                dr.L372 = 0;
                            }
                        }
                    }
                }

                bool secondDateInYear = false;
                // A CPT30dt2 in the tax year gives its month plus one as nD02, so month 09 gives
                // 10. A nonzero L374 below that wins; otherwise L374 is cleared.
                if (!dr.IsCPT30dt2Null())
                {
                    if (8 == dr.CPT30dt2.Length) // YYYYMMDD
                    {
                        if (dr.CPT30dt2.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))
                        {
                            secondDateInYear = true;
                            nD02 = System.Convert.ToInt32(dr.CPT30dt2.Substring(4, 2)) + 1;
                            if (dr.L374 > 0 && dr.L374 < nD02)
                                nD02 = dr.L374;
                            else if (dr.L374 > 0 && dr.L374 >= nD02)
                                dr.L374 = 0;
                        }
                    }

                }

                // When the start was in an earlier year and no second date falls in this year,
                // L374 and nD02 are cleared.
                if (startedBefore && !secondDateInYear)
                {
                    if (dr.L374 != 0)
                    {
                        dr.L374 = 0;
                        nD02 = 0;
                    }
                }


                // nD01 becomes the month before. When there is no nD01 but nD02 is set, nD01
                // becomes 13 - nD02; for example, nD02 10 gives 3. Values outside -1..12 become
                // -1, meaning no month.
                if (nD01 >= 1)
                    nD01--;           //previous month
                else if (nD02 >= 1)
                    nD01 = 13 - nD02;           //previous month

                if (nD01 > 12 || nD01 < -1)
                    nD01 = -1;

                int MFD = 12;               // maximum full months
                // months starts as the L1014 month. Under 18 gives 0 and counts as qualified, and
                // exactly 18 gives 12 minus that month. Ages 65..70 with a month or startedBefore
                // take nD01, which also becomes MFD. Over 70 gives 0, a deceased case caps both
                // counts at 12 - ndtbQM, and any other age under 70 gives 0. Age 70 outside these
                // branches keeps the L1014 month.
                months = System.Convert.ToInt32(strProvince.Substring(4, 2));
                if (userAge < 18)
                {
                    qualifyingMonths = months = 0;    //no benefit if under 18
                    qualified = true;
                }
                else if (userAge == 18)
                    qualifyingMonths = months = 12 - months;     //special case which only for 18 yrs old
                else if (65 <= userAge && userAge <= 70 && (nD01 != -1 || startedBefore))
                {
                    months = nD01;
                    MFD = months;
                    qualified = true;
                }
                else if (userAge > 70)
                {
                    months = 0;
                    qualified = true;
                }
                else if (DED)
                {
                    qualifyingMonths = 12 - ndtbQM;
                    if (months < qualifyingMonths)
                        qualifyingMonths = months;
                    else
                        months = qualifyingMonths;
                    qualified = true;
                }
                else if (userAge < 70)
                    months = 0;

                // PR is (12 - L029 total - L012 total) / 12, using months instead of 12 when
                // deceased; for example, totals 0 and 3 give PR 0.75. If T4 L021 plus EK fits
                // within GST_BC_ONE_HIN_SHAREAMT * PR, the benefit is GST_BC_THREE_PLUS_AMT * PR.
                // Otherwise the excess z1 is added, capped at PRX, which uses the larger of 12 -
                // nD01 and jan1st.
                if (60 <= userAge && userAge <= 70 && !hasDb)
                {
                    double age = GetMultiInt(engMgr.DataCache.UserT4AP, "L012");
                    double age2 = GetMultiInt(engMgr.DataCache.UserT4AP, "L029");
                    double RN = 12 - age2;
                    if (DED)
                        RN = months - age2;
                    double jan1st = 0;

                    if (DED)
                        jan1st = ndtbQM;
                    else if (userAge == 70 && !hasDb)
                    {
                        int iJan1stAge = System.Convert.ToInt32(strProvince.Substring(4, 2));
                        jan1st = 12 - iJan1stAge;
                    }

                    double PR = (RN - age) / 12.00;
                    double T4A = GetMultiValue(engMgr.DataCache.T4, "L021");       //T4A Amount
                    double otherBenefit = EK;
                    if ((T4A + otherBenefit) <= GST_BC_ONE_HIN_SHAREAMT * PR)
                    {
                        benefit = GST_BC_THREE_PLUS_AMT * PR;
                    }
                    else
                    {
                        double janY01 = 0.0;
                        if (nD01 > -1)
                            janY01 = 12 - nD01;
                        double z1 = T4A + otherBenefit - (GST_BC_ONE_HIN_SHAREAMT * PR);
                        double bit = janY01;
                        if (janY01 < jan1st)
                            bit = jan1st;
                        double PRX = GST_BC_THREE_PLUS_AMT * ((age2 - bit) / 12.00);
                        double z2 = z1;
                        if (z1 > PRX)
                            z2 = PRX;
                        benefit = GST_BC_THREE_PLUS_AMT * PR + z2;
                    }

                    // The benefit is kept between zero and ZM: a negative factor (no months
                    // left) gives zero.
                    if (benefit > GST_BC_THREE_PLUS_AMT)
                        benefit = GST_BC_THREE_PLUS_AMT;
                    if (benefit < 0)
                        benefit = 0;
                }

                // Scans T4AP rows, keeping the largest L012 as maxAge and the largest L029 as
                // minAge. Null cells are skipped, and a row whose conversion throws is skipped by
                // the inner catch. Both values are stored on Netfile.
                int maxAge = 0, minAge = 0;
                System.Data.DataTable dt = engMgr.DataCache.UserT4AP;
                System.Data.DataColumn c1 = dt.Columns["L012"];
                System.Data.DataColumn c2 = dt.Columns["L029"];
                if (dt != null)
                {
                    for (int l = 0; l < dt.Rows.Count; l++)
                    {
                        try
                        {
                            if (!dt.Rows[l].IsNull(c1))
                            {
                                int value = System.Convert.ToInt32(dt.Rows[l][c1.Ordinal]);
                                if (value > maxAge)
                                    maxAge = value;
                            }
                            if (!dt.Rows[l].IsNull(c2))
                            {
                                int value = System.Convert.ToInt32(dt.Rows[l][c2.Ordinal]);
                                if (value > minAge)
                                    minAge = value;
                            }
                        }
                        catch (System.Exception) { }
                    }
                }

                Netfile.L5555 = maxAge;
                Netfile.L5540 = minAge;
                int age4 = maxAge;

                if (userAge >= 70 && !hasDb)
                {
                    age4 = maxAge;
                }

                // With a nonzero maxAge, if T4AP L021 + L018 is nonzero and either T4 L018 is
                // nonzero or checkDb is false, months becomes MFD - age4 floored at 0; for
                // example, MFD 12 and age4 4 give 8. Age 70 with nD01 0 and months not 12 keeps
                // its months. Otherwise the same test runs with L018 and T4 L021 swapped.
                if (age4 != 0)
                {
                    double t4ap1 = GetMultiValue(engMgr.DataCache.UserT4AP, "L021") + GetMultiValue(engMgr.DataCache.UserT4AP, "L018");
                    double t4rsp18 = GetMultiValue(engMgr.DataCache.T4, "L018");

                    if (Nzero(t4ap1) && (Nzero(t4rsp18) || !checkDb))
                    {
                        if (!(userAge == 70 && nD01 == 0 && months != 12))
                        {
                            qualifyingMonths = months = MFD - age4;
                            if (months < 0)
                                qualifyingMonths = months = 0;
                        }
                        qualified = true;
                    }
                    else
                    {
                        t4ap1 = GetMultiValue(engMgr.DataCache.UserT4AP, "L018");
                        t4rsp18 = GetMultiValue(engMgr.DataCache.T4, "L021");

                        if (Nzero(t4ap1) && (Nzero(t4rsp18) || !checkDb))
                        {
                            qualifyingMonths = months = MFD - age4;
                            if (months < 0)
                                qualifyingMonths = months = 0;
                            qualified = true;
                        }
                    }
                }
            }
            catch (System.Exception)
            { }

            return months;
        }

        /// <summary>
        /// Returns false at once when the T4AP L029 total is not positive and the user is under 70.
        /// With checkDb and hasDb both set it returns true. The remaining four tests combine the T4
        /// cells with socialAdjust and fs10Cell2 depending on checkDb.
        /// </summary>
        private bool GetCPP(bool checkDb, bool hasDb)
        {
            double maxAge = GetMultiValue(engMgr.DataCache.UserT4AP, "L029");
            if (maxAge <= 0)
                if (UserAge() < 70)
                    return false;

            if (checkDb) // check DB
                if (hasDb)
                    return true;

            // t4Cell1 also holds when Netfile L5030 equals Enum_BlindCheck.Primary.
            bool t4Cell1 = Nzero(GetMultiValue(engMgr.DataCache.T4, "L018")) || Netfile.L5030 == (int)Enum_BlindCheck.Primary;
            bool t4aCell18 = Nzero(GetMultiValue(engMgr.DataCache.T4, "L021"));
            bool fs8Cell2 = Nzero(GetValue(engMgr.DataCache.FS8, "L219"));
            bool socialAdjust = userIncome.Line135 + userIncome.Line137 + userIncome.Line139 + userIncome.Line141 + userIncome.Line143 > 1 ? true : fs8Cell2;
            bool fs10Cell2 = (GetValue(engMgr.DataCache.FS10, "L044") > 1) ? true : fs8Cell2;

            if (t4Cell1 && t4aCell18)
                return true;

            if (checkDb && t4aCell18)
                return true;

            if (!checkDb && t4aCell18 && socialAdjust)
                return true;

            if (checkDb && t4Cell1 && fs10Cell2)
                return true;

            return false;
        }

        /// <summary>
        /// Walks the T1096 rows, skipping any whose L021 + L598 is zero. flag is true only for a
        /// row whose L516 maps to "PR" and whose L018 is zero. noInsurance becomes true once any
        /// counted row has flag set, and noDB once any counted row lacks it; neither is reset.
        /// </summary>
        private bool IsNoDB
        {
            get
            {
                bool noInsurance = false;
                bool noDB = false;
                System.Data.DataRowCollection drs = GetRows("T1096"); ;
                foreach (System.Data.DataRow dr in drs)
                {
                    double sum = System.Convert.ToDouble(dr["L021"]) + System.Convert.ToDouble(dr["L598"]);
                    if (Zero(sum))
                        continue;
                    bool flaga = false;
                    if (ProvicialSymbol(dr["L516"].ToString()).Equals("PR"))
                        flaga = Zero(System.Convert.ToDouble(dr["L018"]));
                    bool flag = flaga;

                    if (!noInsurance)
                        noInsurance = flag;
                    if (!noDB)
                        noDB = !flag;
                }

                // The result is true when both were seen, when provinceFlag is set and noDB was
                // seen, or when provinceFlag is clear and noInsurance was seen.
                if (noDB && noInsurance)
                    return true;
                if (provinceFlag && noDB)
                    return true;
                if (!provinceFlag && noInsurance)
                    return true;
                else
                    return false;
            }
        }

    }
}
