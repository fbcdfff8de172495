/*
 * Fills the federal tax row for one return and then the FS1A row that compares the user's and
 * spouse's taxes. ProcessFederalTax resets and refills a four-column bracket grid from taxable
 * income. It then gathers credit amounts from other cached forms, slips and helper methods, caps
 * several of them, sums them into Line335, takes 15% as Line338 and hands off to
 * ComputeEneryAndMinimunTaxFederal. ProcessS1A moves half the taxable-income gap between user and
 * spouse, reruns the same bracket arithmetic on both adjusted incomes, and writes the capped
 * difference to userNetFederalTax.Line423. For linked returns, both methods read the spouse
 * engine's computed rows, and many fields are recalculated only while a matching checkbox column
 * is unchecked.
 */
using System;
using System.Data;


namespace ZenleRex.TaxEngine2014 {
    public abstract partial class TaxProcessor:T5013ProcessorBase
    {
        protected void ProcessFederalTax()
        {
            // The "as" cast gives null when the row at rowId is not a UserFederalTaxRow, and the
            // method then leaves every federal field untouched.
            TaxDataRep.UserFederalTaxRow drUserFederalTax = engMgr.DataCache.UserFederalTax.Rows[rowId] as TaxDataRep.UserFederalTaxRow;
            if (drUserFederalTax == null) return;
            
            ProcessMaritalStatus();
            
            // Clears the bracket grid Linex_y for rows 2 through 8 in every bracket column 1 to
            // 4, skipping row 5. Row 5 is never cleared here, so any value it holds survives a
            // recalculation.
            for (int xIdx = 2; xIdx < 9; xIdx++)
            {
                for (int i = 1; i < 5; i++)
                {
                    if (xIdx != 5)
                    {
                        drUserFederalTax["Line" + xIdx + "_" + i] = 0;
                    }
                }
            }
            // Line1 is assigned only after the grid reset, so the bracket branch below always
            // starts from current taxable income.
            drUserFederalTax.Line1 = userTaxableIncome.Line260;
            
            // Lower bounds of brackets 2 to 4; the column-1 bound Line3_1 was just cleared to 0.
            // Each base in Line7 equals the tax on all income below that threshold: 43953 × 0.15 =
            // 6592.95 ≈ 6593, and 6593 + 43954 × 0.22 ≈ 16263. Changing a threshold means
            // recomputing the bases after it, or the tax will jump at the boundary.
            drUserFederalTax.Line3_2 = 43953;
            drUserFederalTax.Line3_3 = 87907;
            drUserFederalTax.Line3_4 = 136270;

            drUserFederalTax.Line7_2 = 6593;
            drUserFederalTax.Line7_3 = 16263;
            drUserFederalTax.Line7_4 = 28837;

            // Exactly one factor leaves 1. A bankrupt return prorates through temp2Factor, any
            // other return through tempFactor. The expression IsNewImmigrant ? tempFactor :
            // temp2Factor is therefore ProrateFactor for a non-bankrupt new immigrant,
            // ProrateBankRuptFactor for a bankrupt non-immigrant, and 1 otherwise.
            double tempFactor = 1;
            double temp2Factor = 1;
            if (engMgr.IsBankrupt)
            {
                temp2Factor = ProrateBankRuptFactor;
            }
            else
            {
                tempFactor = ProrateFactor;
            }
            
            processT3wp();
            
            drUserFederalTax.Line300 = (float)DolMultiply(LI_NON_BC, IsNewImmigrant ? tempFactor : temp2Factor);
            drUserFederalTax.Line301 = GetValue(engMgr.DataCache.UserFedWorkSheet, "Line310");
            drUserFederalTax.Line305 = this.GetValue(engMgr.DataCache.FS5, "L5039");
            drUserFederalTax.Line306 = GetValue(engMgr.DataCache.FS5, "L5052");
            
            double q3u = GetMultiValue(engMgr.DataCache.T4, "Box359");
            q3u += GetMultiValue(engMgr.DataCache.T4, "Box359");
            
            if (provinceFlag)
            {
                this.ProcessSchedule10();
                this.ProcessT2204(true);
            }
            else
            {
                this.GK();
                this.ProcessT2204(false);
            }
            
            // Line313 is recomputed from WT() when the AspOpeOpt box is unchecked or the user is
            // not married; otherwise the stored value stays. On linked returns it is forced to 0
            // unless MyIncMoreSpInc is set.
            if (!this.IsChecked(drUserFederalTax, "AspOpeOpt") || !this.IsMaried)
            {
                drUserFederalTax.Line313 = this.WT();
                if (engMgr.IsLinkedReturns)
                {
                    if (!MyIncMoreSpInc)
                    {
                        drUserFederalTax.Line313 = 0;
                    }
                }
            }
            
            this.ProcessT1032();
            
            drUserFederalTax.Line315 = GetValue(engMgr.DataCache.FS5, "L5084");
            drUserFederalTax.Line316 = GetValue(engMgr.DataCache.UserFedWorkSheet, "Line520");
            
            // While HO325_1 is checked, Line318 keeps the user's own entry instead of the
            // worksheet amount.
            if (!IsChecked(drUserFederalTax, "HO325_1"))
            {
                drUserFederalTax.Line318 = GetMultiValue(engMgr.DataCache.UserFedWorkSheet, "GetAmount530");
            }
            
            this.FA();
            
            if (DblGtEq(drUserFederalTax.Line305, drUserFederalTax.Line303))
            {
                drUserFederalTax.Line303 = 0.0;
            }
            else
            {
                drUserFederalTax.Line305 = 0.0;
            }
            
            // Line330_FS and Line330_PS come from the spouse engine's last computed row, so the
            // spouse return has to be computed first for them to be current.
            if (engMgr.IsLinkedReturns)
            {
                drUserFederalTax.Line330_FS = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "Line9");
                drUserFederalTax.Line330_PS = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "Line330_P");
            }
            
            double medA = TaxGlobalContants.MedicalExpAtt;
            double medV = TaxGlobalContants.MedicalExpVan;
            double medM = TaxGlobalContants.MedicalExpMov;
            bool isReach5 = IsChecked(userFederalTax, "Reach5");
            bool isReach52 = IsChecked(userFederalTax, "Reach52");
            
            // Each of the six expense amounts is capped separately at its constant before summing.
            // The two A amounts skip their cap when Reach5 or Reach52 is checked on
            // userFederalTax.
            drUserFederalTax.Line330 = ((drUserFederalTax.Line330_A > medA && !isReach5) ? medA : drUserFederalTax.Line330_A) +
                        ((drUserFederalTax.Line330_A2 > medA && !isReach52) ? medA : drUserFederalTax.Line330_A2);
            drUserFederalTax.Line330 += ((drUserFederalTax.Line330_V > medV) ? medV : drUserFederalTax.Line330_V) +
                             ((drUserFederalTax.Line330_V2 > medV) ? medV : drUserFederalTax.Line330_V2);
            drUserFederalTax.Line330 += ((drUserFederalTax.Line330_M > medM) ? medM : drUserFederalTax.Line330_M) +
                             ((drUserFederalTax.Line330_M2 > medM) ? medM : drUserFederalTax.Line330_M2);
            
            drUserFederalTax.Line330_O = GetDetailedAmount(engMgr.DataCache.MedDetails);
            drUserFederalTax.Line330 += drUserFederalTax.Line330_O;
            
            drUserFederalTax.Line330 += 
                GetMultiValue(engMgr.DataCache.T4, "Box359") 
                + GetMultiValue(engMgr.DataCache.UserT4A, "Box12");
            
            drUserFederalTax.Line330 += drUserFederalTax.Line330_FS;
            drUserFederalTax.Line330 += drUserFederalTax.Line330_D;
            drUserFederalTax.Line330 += drUserFederalTax.Line330QC;
            
            // Capping Line330_TF at the running total keeps the subtraction below from going under
            // zero because of it. The following check still floors the result at 0.
            if (drUserFederalTax.Line330_TF > drUserFederalTax.Line330)
            {
                drUserFederalTax.Line330_TF = drUserFederalTax.Line330;
            }
            
            drUserFederalTax.Line330 -= drUserFederalTax.Line330_TF;
            
            if (drUserFederalTax.Line330 < 0)
            {
                drUserFederalTax.Line330 = 0;
            }
            
            // q3u is reused here. Line330_1 is the smaller of 3% of net income and GST_BC_TN; for
            // example, a net income of 40000 gives 1200 when GST_BC_TN is larger.
            q3u = userNetIncome.Line236 * 0.03;
            drUserFederalTax.Line330_1 = q3u < GST_BC_TN ? q3u : GST_BC_TN;
            drUserFederalTax.Line330_2 = Sub(drUserFederalTax.Line330, drUserFederalTax.Line330_1);
            
            drUserFederalTax.Line331 = GetValue(engMgr.DataCache.FS5, "Line5110");
            drUserFederalTax.Line332 = drUserFederalTax.Line330_2 + drUserFederalTax.Line331;

            // Federal tax calculation
            if (drUserFederalTax.Line1 <= drUserFederalTax.Line3_2)
            {
                drUserFederalTax.Line2_1 = drUserFederalTax.Line1;
                drUserFederalTax.Line4_1 = drUserFederalTax.Line1 - drUserFederalTax.Line3_1;
                drUserFederalTax.Line6_1 = DolMultiply(drUserFederalTax.Line4_1, 0.15);
                drUserFederalTax.Line8_1 = drUserFederalTax.Line6_1 + drUserFederalTax.Line7_1;
                drUserFederalTax.Line8 = drUserFederalTax.Line8_1;
            }
            else if (drUserFederalTax.Line1 <= drUserFederalTax.Line3_3 && drUserFederalTax.Line1 > drUserFederalTax.Line3_2)
            {
                drUserFederalTax.Line2_2 = drUserFederalTax.Line1;
                drUserFederalTax.Line4_2 = drUserFederalTax.Line1 - drUserFederalTax.Line3_2;
                drUserFederalTax.Line6_2 = DolMultiply(drUserFederalTax.Line4_2, 0.22);
                drUserFederalTax.Line8_2 = drUserFederalTax.Line6_2 + drUserFederalTax.Line7_2;
                drUserFederalTax.Line8 = drUserFederalTax.Line8_2;
            }
            else if (drUserFederalTax.Line1 <= drUserFederalTax.Line3_4 && drUserFederalTax.Line1 > drUserFederalTax.Line3_3)
            {
                drUserFederalTax.Line2_3 = drUserFederalTax.Line1;
                drUserFederalTax.Line4_3 = drUserFederalTax.Line1 - drUserFederalTax.Line3_3;
                drUserFederalTax.Line6_3 = DolMultiply(drUserFederalTax.Line4_3, 0.26);
                drUserFederalTax.Line8_3 = drUserFederalTax.Line6_3 + drUserFederalTax.Line7_3;
                drUserFederalTax.Line8 = drUserFederalTax.Line8_3;
            }
            else
            {
                drUserFederalTax.Line2_4 = drUserFederalTax.Line1;
                drUserFederalTax.Line4_4 = drUserFederalTax.Line1 - drUserFederalTax.Line3_4;
                drUserFederalTax.Line6_4 = DolMultiply(drUserFederalTax.Line4_4, 0.29);
                drUserFederalTax.Line8_4 = drUserFederalTax.Line6_4 + drUserFederalTax.Line7_4;
                drUserFederalTax.Line8 = drUserFederalTax.Line8_4;
            }

            // When the box is unchecked, Line363 is replaced by Line101 + Line104. When it is
            // checked, the stored value is kept but may not exceed that total. Either way it is
            // then capped at GST_BC_ONE_TN.
            double totalIncome = userIncome.Line101 + userIncome.Line104;
            bool FlairBeforeCloseToDate = IsChecked(drUserFederalTax, "Line363_FlairBeforeCloseToDate");
            if (FlairBeforeCloseToDate)
            {
                if (drUserFederalTax.Line363 > totalIncome)
                {
                    drUserFederalTax.Line363 = totalIncome;
                }
            }
            else
            {
                drUserFederalTax.Line363 = totalIncome;
            }
            
            if (drUserFederalTax.Line363 > GST_BC_ONE_TN)
            {
                drUserFederalTax.Line363 = GST_BC_ONE_TN;
            }

            // Both Netfile lines are reset first, so only the one matching provinceFlag carries
            // Line308 and the other stays 0.
            this.Netfile.L308 = (this.Netfile.L5031 = 0.0);
            if (provinceFlag)
            {
                this.Netfile.L5031 = drUserFederalTax.Line308;
            }
            else
            {
                this.Netfile.L308 = drUserFederalTax.Line308;
                // When L5034 holds 0.01 and L308 came out as zero, L308 receives the same 0.01.
                if (this.Netfile.L5034 == 0.01 && this.Netfile.L308 == 0.0)
                {
                    this.Netfile.L308 = 0.01;
                }
            }

            // Unless UserSelfDefine is checked, a non-negative Line366Count replaces the stored
            // count. A negative count keeps the stored value, except on linked returns where it
            // becomes 0. The cap of 22 applies even to a self-defined count.
            if (!IsChecked(drUserFederalTax, "UserSelfDefine"))
            {
                int line366Cnt = Line366Count;
                if (line366Cnt >= 0)
                {
                    drUserFederalTax.Line366 = line366Cnt;
                }
                else if (engMgr.IsLinkedReturns)
                {
                    drUserFederalTax.Line366 = 0;
                }
            }
            
            if (drUserFederalTax.Line366 > 22)
            {
                drUserFederalTax.Line366 = 22;
            }
            
            // Same rule as Line366, using the HO352_1 checkbox and Line352Count, with the same cap
            // of 22.
            if (!IsChecked(drUserFederalTax, "HO352_1"))
            {
                int line352Cnt = this.Line352Count;
                if (line352Cnt >= 0)
                {
                    drUserFederalTax.Line352 = line352Cnt;
                }
                else if (engMgr.IsLinkedReturns)
                {
                    drUserFederalTax.Line352 = 0;
                }
            }
            
            if (drUserFederalTax.Line352 > 22)
            {
                drUserFederalTax.Line352 = 22;
            }

            ComputeFitness();
            ComputeArt();

            // Both counts are multiplied by per-unit constants, and their sum is prorated with the
            // same factor choice as Line300 to give Line367.
            drUserFederalTax.Line366_2 = drUserFederalTax.Line366 * GST_BC_THREE_PLUS_TB;

            drUserFederalTax.Line352_2 = drUserFederalTax.Line352 * GST_BC_THREE_PLUS_TN;

            drUserFederalTax.Line367 = DolMultiply(drUserFederalTax.Line366_2 + drUserFederalTax.Line352_2, IsNewImmigrant ? tempFactor : temp2Factor);
            
            if (drUserFederalTax.Line369 > GST_BC_MIN_IN)
            {
                drUserFederalTax.Line369 = GST_BC_MIN_IN;
            }
                    
            this.CB();
            
            // The two checkboxes are exclusive here. BE370_2 puts 3000 on Line362 and fills the
            // Line395_1 text from resource 6096. Otherwise HL370 puts 3000 on Line395. At most one
            // of Line362 and Line395 is ever 3000.
            if (IsChecked(drUserFederalTax, "BE370_2"))
            {
                drUserFederalTax.Line362 = 3000.0;
                drUserFederalTax.Line395 = 0.0;
                drUserFederalTax.Line395_1 = rd.GetString(6096);
            }
            else
            {
                drUserFederalTax.Line362 = 0;
                if (IsChecked(drUserFederalTax, "HL370"))
                {
                    drUserFederalTax.Line395 = 3000.0;
                }
                else
                {
                    drUserFederalTax.Line395 = 0;
                }
            }
            
            // q3u now accumulates every credit amount that goes into Line335; whatever it held
            // earlier is discarded.
            q3u = 0.0;
            q3u += drUserFederalTax.Line300;
            q3u += drUserFederalTax.Line301;
            q3u += drUserFederalTax.Line303;
            q3u += drUserFederalTax.Line305;
            q3u += drUserFederalTax.Line367;
            q3u += drUserFederalTax.Line306;
            q3u += drUserFederalTax.Line308;
            q3u += drUserFederalTax.Line310;
            q3u += drUserFederalTax.Line312;
            q3u += drUserFederalTax.Line317;
            q3u += drUserFederalTax.Line362;
            q3u += drUserFederalTax.Line395;
            
            if (provinceFlag)
            {
                q3u += drUserFederalTax.Line375;
                q3u += drUserFederalTax.Line376;
                q3u += drUserFederalTax.Line378;
            }
            else
            {
                drUserFederalTax.Line375 = (drUserFederalTax.Line376 = (drUserFederalTax.Line378 = 0.0));
            }
            
            ProcessTuitionTransferAmount(IsNewImmigrant ? tempFactor : temp2Factor);

            // Line326 uses temp2Factor directly, so it is prorated only on a bankrupt return,
            // whatever IsNewImmigrant says.
            drUserFederalTax.Line326 = DolMultiply(GetValue(engMgr.DataCache.UserSchedule2, "Line7"), temp2Factor);
            drUserFederalTax.Line364_1 = drUserFederalTax.Line364 + GetMultiValue(engMgr.DataCache.T4, "Box358");
            // Line364_3 may not exceed Line364_1, and Line364_2 is added before Line364_3 is taken
            // away. Example: Line364 500 plus Box358 100 gives 600; a Line364_3 of 800 is capped
            // to 600, adding 200 gives 800, and subtracting leaves 200. When not married, both
            // spouse-side fields are cleared.
            if ((this.IsMaried))
            {
                if (drUserFederalTax.Line364_3 > drUserFederalTax.Line364_1)
                {
                    drUserFederalTax.Line364_3 = drUserFederalTax.Line364_1;
                }
                drUserFederalTax.Line364_1 += drUserFederalTax.Line364_2;
                drUserFederalTax.Line364_1 = Sub(drUserFederalTax.Line364_1, drUserFederalTax.Line364_3);
            }
            else
            {
                drUserFederalTax.Line364_3 = (drUserFederalTax.Line364_2 = 0.0);
            }
            
            WB();

            q3u += drUserFederalTax.Line363;
            q3u += drUserFederalTax.Line364_1;
            q3u += drUserFederalTax.Line365;

            q3u += drUserFederalTax.Line370;
            q3u += drUserFederalTax.Line369;
            q3u += drUserFederalTax.Line313;
            q3u += drUserFederalTax.Line314;
            q3u += drUserFederalTax.Line315;
            q3u += drUserFederalTax.Line316;
            q3u += drUserFederalTax.Line318;
            q3u += drUserFederalTax.Line319;
            q3u += drUserFederalTax.Line323;
            q3u += drUserFederalTax.Line324_1;
            q3u += drUserFederalTax.Line326;
            q3u += drUserFederalTax.Line332;
            q3u += this.GetValue(engMgr.DataCache.RC269, "RC392");

            // Line335 holds the full credit total, Line338 is 15% of it, and Line350 adds Line349
            // before the energy and minimum tax step runs on these values.
            drUserFederalTax.Line335 = q3u;
            drUserFederalTax.Line338 = DolMultiply(q3u, 0.15);
            drUserFederalTax.Line350 = drUserFederalTax.Line338 + drUserFederalTax.Line349;
            ComputeEneryAndMinimunTaxFederal();
        }

        /// <summary>
        /// Compares the combined tax of user and spouse against their tax after moving half the
        /// taxable-income gap between them (at most 50000), and stores the saving, capped at 2000,
        /// in userNetFederalTax.Line423. It reads Line8, Line326 and the bracket thresholds from
        /// userFederalTax and Line350 from userNetFederalTax, so those rows need to be computed
        /// before this runs.
        /// </summary>
        protected void ProcessS1A()
        {
            TaxDataRep.FS1ARow userFS1A = engMgr.DataCache.FS1A.Rows[rowId] as TaxDataRep.FS1ARow;
            // q2u is the user's net income and q2v the spouse's as stored in userInfo; each is
            // later placed on the other party's L3_3.
            double q2u = userNetIncome.Line236;
            double q2v = userInfo.SpouceNetIncome;
            
            bool isLinkedReturns = engMgr.IsLinkedReturns;
            bool isUserFS1AOption = IsChecked(userFS1A, "UserChk");
            
            bool isSpouseOption = isLinkedReturns && IsChecked(spouseEngMgr.DataCache.FS1A, "UserChk");
            
            // The form is suppressed when T1032 is checked, the return is bankrupt, HO613_1 is
            // set, or Line1_1N is not checked. On linked returns it is also suppressed when the
            // user earns less than the spouse and the spouse has not ticked UserChk, so only the
            // higher earner keeps it by default.
            bool isZero = IsChecked(engMgr.DataCache.T1032, "t1032_1")
                          || engMgr.IsBankrupt || IsChecked(Netfile, "HO613_1") || !IsChecked(userFS1A, "Line1_1N")
                          || (isLinkedReturns
                          && q2u < q2v
                          && !isSpouseOption);
            
            // This exit also covers a user who ticked UserChk, an unmarried user, and a non-zero
            // T691 Line18. Every exit path ends with Line423 and the four N fields at 0.
            if (isZero || isUserFS1AOption || (!IsMaried || Nzero(GetValue(engMgr.DataCache.T691, "Line18"))))
            {
                if (isLinkedReturns || isUserFS1AOption)
                {
                    // Stored FS1A values are wiped only if one of these three lines still holds an
                    // amount. UserFormName and UserChk are kept so the form's identity and the
                    // user's choice survive. Any exception from SetData is swallowed and the
                    // zeroing below still runs.
                    if (Nzero(userFS1A.Line1_1) || Nzero(userFS1A.Line1_2) ||
                          Nzero(userFS1A.Line2_2))
                    {
                        try
                        {
                            foreach (DataColumn clFS1A in userFS1A.Table.Columns)
                            {
                                if (clFS1A.ColumnName.Equals("UserFormName") || clFS1A.ColumnName.Equals("UserChk"))
                                    continue;
                                engMgr.SetData("FS1A", clFS1A.ColumnName, 0d);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                userNetFederalTax.Line423 = 0;
                userFS1A.Line2_2N = 0;
                userFS1A.Line5_2N = 0;
                userFS1A.Line11_2N = 0;
                userFS1A.Line12_2N = 0;
                return;
            }
            // For linked returns, the spouse's columns are refreshed from the spouse engine.
            // Without a link, Line2_1, Line2_2, Line5_2, Line11_2 and Line12_2 keep whatever was
            // entered on the form.
            if (isLinkedReturns)
            {
                userFS1A.Line2_1 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "Line8");
                userFS1A.Line2_2 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserNetFederalTax, "Line350");
                userFS1A.Line5_2 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome, "Line260");

                userFS1A.Line11_2 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "Line326");
                userFS1A.Line12_2 = Sub(spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "Line329"),
                                                spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserSchedule2, "Line4"));
            }
            userFS1A.Line1_1 = userFederalTax.Line8;
            userFS1A.Line1_2 = userNetFederalTax.Line350;
            // Line1_3 and Line2_3 are each person's bracket tax minus their Line350, and Line4 is
            // their sum; Line4 becomes Line19, the figure compared at the end.
            userFS1A.Line1_3 = Sub(userFS1A.Line1_1, userFS1A.Line1_2);

            userFS1A.Line2_3 = Sub(userFS1A.Line2_1, userFS1A.Line2_2);

            userFS1A.Line4 = userFS1A.Line1_3 + userFS1A.Line2_3;
            userFS1A.Line5_1 = userTaxableIncome.Line260;
            // Half the gap moves from the higher to the lower income, clamped to ±50000. Example:
            // user 100000 and spouse 40000 give a 60000 gap, so 30000 moves and both end at 70000.
            // With 200000 and 0, half would be 100000, so only 50000 moves and the results are
            // 150000 and 50000.
            double splitAmt = userFS1A.Line5_1 - userFS1A.Line5_2;
            userFS1A.Line6 = splitAmt;

            splitAmt = DolMultiply(splitAmt, 0.5);
            
            if (splitAmt < -50000)
            {
                splitAmt = -50000;
            }
            else if (splitAmt > 50000)
            {
                splitAmt = 50000;
            }
            userFS1A.Line6_1 = -splitAmt;
            userFS1A.Line6_2 = splitAmt;

            userFS1A.Line7_1 = userFS1A.Line6_1 + userFS1A.Line5_1;
            userFS1A.Line7_2 = userFS1A.Line6_2 + userFS1A.Line5_2;

            // A negative side (possible when a taxable income is negative) is floored at 0 before
            // the bracket lookup.
            if (userFS1A.Line7_1 < 0)
            {
                userFS1A.Line7_1 = 0;
            }

            if (userFS1A.Line7_2 < 0)
            {
                userFS1A.Line7_2 = 0;
            }

            // Clears cells named Line{form}_{col}_{row} for rows 2 to 8 except row 5, in both
            // grids. The index order is column then row, the reverse of the federal grid's
            // Line{row}_{col}.
            for (int Col = 1; Col < 5; Col++)
            {
                for (int Row = 2; Row < 9; Row++)
                {
                    if (Row != 5)
                    {
                        userFS1A["Line1_" + Col + "_" + Row] = 0;
                    }
                }
            }

            for (int Col = 1; Col < 5; Col++)
            {
                for (int Row = 2; Row < 9; Row++)
                {
                    if (Row != 5)
                    {
                        userFS1A["Line2_" + Col + "_" + Row] = 0;
                    }
                }
            }
            
            // Thresholds and bases are copied from userFederalTax instead of repeating the
            // constants, so both grids follow any change made in ProcessFederalTax. The
            // first-column threshold L1_1_3/L2_1_3 and base L1_1_7/L2_1_7 are not assigned in this
            // method.
            userFS1A.L1_2_3 = userFS1A.L2_2_3 = userFederalTax.Line3_2;
            userFS1A.L1_3_3 = userFS1A.L2_3_3 = userFederalTax.Line3_3;
            userFS1A.L1_4_3 = userFS1A.L2_4_3 = userFederalTax.Line3_4;

            userFS1A.L1_2_7 = userFS1A.L2_2_7 = userFederalTax.Line7_2;
            userFS1A.L1_3_7 = userFS1A.L2_3_7 = userFederalTax.Line7_3;
            userFS1A.L1_4_7 = userFS1A.L2_4_7 = userFederalTax.Line7_4;

            // Same four-bracket logic and rates as the federal calculation, applied to the user's
            // adjusted income; only the matching column is filled, and Line8_1 takes its total.
            if (userFS1A.Line7_1 <= userFS1A.L1_2_3)
            {
                userFS1A.L1_1_2 = userFS1A.Line7_1;
                userFS1A.L1_1_4 = userFS1A.L1_1_2 - userFS1A.L1_1_3;
                userFS1A.L1_1_6 = DolMultiply(userFS1A.L1_1_4, 0.15);
                userFS1A.L1_1_8 = userFS1A.L1_1_6 + userFS1A.L1_1_7;
                userFS1A.Line8_1 = userFS1A.L1_1_8;
            }
            else if (userFS1A.Line7_1 <= userFS1A.L1_3_3 && userFS1A.Line7_1 > userFS1A.L1_2_3)
            {
                userFS1A.L1_2_2 = userFS1A.Line7_1;
                userFS1A.L1_2_4 = userFS1A.L1_2_2 - userFS1A.L1_2_3;
                userFS1A.L1_2_6 = DolMultiply(userFS1A.L1_2_4, 0.22);
                userFS1A.L1_2_8 = userFS1A.L1_2_6 + userFS1A.L1_2_7;
                userFS1A.Line8_1 = userFS1A.L1_2_8;
            }
            else if (userFS1A.Line7_1 <= userFS1A.L1_4_3 && userFS1A.Line7_1 > userFS1A.L1_3_3)
            {
                userFS1A.L1_3_2 = userFS1A.Line7_1;
                userFS1A.L1_3_4 = userFS1A.L1_3_2 - userFS1A.L1_3_3;
                userFS1A.L1_3_6 = DolMultiply(userFS1A.L1_3_4, 0.26);
                userFS1A.L1_3_8 = userFS1A.L1_3_6 + userFS1A.L1_3_7;
                userFS1A.Line8_1 = userFS1A.L1_3_8;
            }
            else
            {
                userFS1A.L1_4_2 = userFS1A.Line7_1;
                userFS1A.L1_4_4 = userFS1A.L1_4_2 - userFS1A.L1_4_3;
                userFS1A.L1_4_6 = DolMultiply(userFS1A.L1_4_4, 0.29);
                userFS1A.L1_4_8 = userFS1A.L1_4_6 + userFS1A.L1_4_7;
                userFS1A.Line8_1 = userFS1A.L1_4_8;
            }

            // The spouse's adjusted income goes through the identical bracket chain, giving
            // Line8_2.
            if (userFS1A.Line7_2 <= userFS1A.L2_2_3)
            {
                userFS1A.L2_1_2 = userFS1A.Line7_2;
                userFS1A.L2_1_4 = userFS1A.L2_1_2 - userFS1A.L2_1_3;
                userFS1A.L2_1_6 = DolMultiply(userFS1A.L2_1_4, 0.15);
                userFS1A.L2_1_8 = userFS1A.L2_1_6 + userFS1A.L2_1_7;
                userFS1A.Line8_2 = userFS1A.L2_1_8;
            }
            else if (userFS1A.Line7_2 <= userFS1A.L2_3_3 && userFS1A.Line7_2 > userFS1A.L2_2_3)
            {
                userFS1A.L2_2_2 = userFS1A.Line7_2;
                userFS1A.L2_2_4 = userFS1A.L2_2_2 - userFS1A.L2_2_3;
                userFS1A.L2_2_6 = DolMultiply(userFS1A.L2_2_4, 0.22);
                userFS1A.L2_2_8 = userFS1A.L2_2_6 + userFS1A.L2_2_7;
                userFS1A.Line8_2 = userFS1A.L2_2_8;
            }
            else if (userFS1A.Line7_2 <= userFS1A.L2_4_3 && userFS1A.Line7_2 > userFS1A.L2_3_3)
            {
                userFS1A.L2_3_2 = userFS1A.Line7_2;
                userFS1A.L2_3_4 = userFS1A.L2_3_2 - userFS1A.L2_3_3;
                userFS1A.L2_3_6 = DolMultiply(userFS1A.L2_3_4, 0.26);
                userFS1A.L2_3_8 = userFS1A.L2_3_6 + userFS1A.L2_3_7;
                userFS1A.Line8_2 = userFS1A.L2_3_8;
            }
            else
            {
                userFS1A.L2_4_2 = userFS1A.Line7_2;
                userFS1A.L2_4_4 = userFS1A.L2_4_2 - userFS1A.L2_4_3;
                userFS1A.L2_4_6 = DolMultiply(userFS1A.L2_4_4, 0.29);
                userFS1A.L2_4_8 = userFS1A.L2_4_6 + userFS1A.L2_4_7;
                userFS1A.Line8_2 = userFS1A.L2_4_8;
            }

            userFS1A.Line9_1 = userFS1A.Line1_2;
            userFS1A.Line9_2 = userFS1A.Line2_2;

            // Line10 for each person is the tax after the split minus that person's original
            // Line350 figure.
            userFS1A.Line10_1 = userFS1A.Line8_1 - userFS1A.Line9_1;
            userFS1A.Line10_2 = userFS1A.Line8_2 - userFS1A.Line9_2;

            userFS1A.L3_5 = Sub(userFS1A.L3_3, userFS1A.L3_4);

            userFS1A.L3_6 = Sub(userFS1A.L3_2, userFS1A.L3_5);
            userFS1A.L3_7 = Sub(userFS1A.L3_1, userFS1A.L3_6);
            userFS1A.L3_4 = 11138;
            userFS1A.L3_1 = 0;
            userFS1A.L3_2 = 0;
            userFS1A.L3_3 = 0;
            
            // The user's Line303 takes priority. Only when it is not positive on a linked return
            // does the spouse's Line326 drive this block, and then the user's own net income goes
            // to L3_3, mirroring the spouse's income in the first branch.
            if (userFederalTax.Line303 > 0)
            {
                TaxDataRep.FS5Row lfs5 = engMgr.DataCache.FS5.Rows[rowId] as TaxDataRep.FS5Row;
                userFS1A.L3_1 = userFederalTax.Line303;
                userFS1A.L3_2 = lfs5.L5109;
                
                // L3_3 is filled only when L3_2 is positive, L3_3O is not null, and L3_3O is
                // unchecked; otherwise it stays 0.
                if (userFS1A.L3_2 > 0 && !userFS1A.IsL3_3ONull())
                {
                    if (!IsChecked(userFS1A.L3_3O))
                    {
                        userFS1A.L3_3 = q2v;
                    }
                }
            }
            else if (isLinkedReturns)
            {
                double cvd = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "Line326");
                
                if (cvd > 0)
                {
                    userFS1A.L3_1 = cvd;
                    userFS1A.L3_2 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS5, "L5045");
                    
                    if (userFS1A.L3_2 > 0)
                    {
                        if (!userFS1A.IsL3_3ONull())
                        {
                            if (!IsChecked(userFS1A.L3_3O))
                            {
                                userFS1A.L3_3 = q2u;
                            }
                        }
                    }
                }
            }
            
            // Example with no negative steps: L3_1 2000, L3_2 5000, L3_3 14138 give L3_5 = 3000,
            // L3_6 = 2000 and L3_7 = 0.
            userFS1A.L3_5 = Sub(userFS1A.L3_3, userFS1A.L3_4);
            userFS1A.L3_6 = Sub(userFS1A.L3_2, userFS1A.L3_5);
            userFS1A.L3_7 = Sub(userFS1A.L3_1, userFS1A.L3_6);

            userFS1A.Line11_1 = userFS1A.L3_7;

            userFS1A.Line12_1 = Sub(userFederalTax.Line326, userSchedule2.Line4);

            userFS1A.Line13_1 = userFS1A.Line11_1 + userFS1A.Line12_1;
            userFS1A.Line13_2 = userFS1A.Line11_2 + userFS1A.Line12_2;

            // The 15% applies to each side's combined Line11 and Line12. Adding the Line10
            // difference and flooring at 0 keeps either side from contributing a negative amount
            // to Line18.
            userFS1A.Line15_1 = DolMultiply(userFS1A.Line13_1, 0.15);
            userFS1A.Line15_2 = DolMultiply(userFS1A.Line13_2, 0.15);

            userFS1A.Line16_1 = userFS1A.Line10_1;
            userFS1A.Line16_2 = userFS1A.Line10_2;
            userFS1A.Line17_1 = userFS1A.Line15_1 + userFS1A.Line16_1;
            
            if (userFS1A.Line17_1 < 0)
            {
                userFS1A.Line17_1 = 0;
            }
            
            userFS1A.Line17_2 = userFS1A.Line15_2 + userFS1A.Line16_2;
            
            if (userFS1A.Line17_2 < 0)
            {
                userFS1A.Line17_2 = 0;
            }
            
            userFS1A.Line18 = userFS1A.Line17_1 + userFS1A.Line17_2;
            userFS1A.Line19 = userFS1A.Line4;

            userFS1A.Line20 = userFS1A.Line18;
            // Line21 is the original combined tax figure (Line19) minus the recomputed one
            // (Line20).
            userFS1A.Line21 = Sub(userFS1A.Line19, userFS1A.Line20);

            //Set limit of 2000
            if (userFS1A.Line21 > 2000)
            {
                userFS1A.Line21 = 2000;
            }
            userNetFederalTax.Line423 = userFS1A.Line21;
            // When a saving remains, the spouse-side lines are copied into the N fields. A zero
            // Line5, Line11 or Line12 value is stored as 1 instead, while Line2_2N keeps a zero.
            // Without a saving all four are cleared, as on the early exit.
            if (NzeroDol(userNetFederalTax.Line423))
            {
                userFS1A.Line2_2N = userFS1A.Line2_2;

                userFS1A.Line5_2N = userFS1A.Line5_2;
                   if (ZeroDol(userFS1A.Line5_2N))
                    {
                    userFS1A.Line5_2N = 1;
                }
                userFS1A.Line11_2N = userFS1A.Line11_2;
                   if (ZeroDol(userFS1A.Line11_2N))
                    {
                    userFS1A.Line11_2N = 1;
                }
                userFS1A.Line12_2N = userFS1A.Line12_2;
                if (ZeroDol(userFS1A.Line12_2N))
                    {
                    userFS1A.Line12_2N = 1;
                }
            }
            else
            {
                userFS1A.Line2_2N = 0;
                userFS1A.Line5_2N = 0;
                userFS1A.Line11_2N = 0;
                userFS1A.Line12_2N = 0;
            }
        }
    }
}
