/*
 * Routes an edit in one tax-form table to the recalculation steps that depend on that table, and
 * holds two of those steps: totalling the T1135 attachments and copying RC rows into ReLeve1.
 * process first lets T5013 handling or the table's form processor name the table whose rules
 * should run. It then maps that name through a lookup built on first use to a case number and runs
 * that case's steps; names missing from the lookup go to HandleProvincialTax. While QR is true,
 * most follow-up federal recalculations and status events are skipped, and T1032, T4RSP and T5005
 * edits are queued in HR for stopSuspendFederalCalc to replay. process saves the engine's
 * DisableNotification flag and sets the Processing* properties for the steps it calls; its finally
 * block restores the flag and resets the properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        /// <summary>
        /// Fills the T1135 row at the instance field rowId, since the method takes no arguments,
        /// with totals for each of its seven sections. For each attachment table it sums the
        /// non-null detail columns over all rows and sets that section's Att flag. It then adds
        /// each sum to the four entered amounts of the matching line to give the _5 total column.
        /// An empty attachment table contributes 0 to every total, and its section flag comes out
        /// 0.
        /// </summary>
        private void processT1135()
        {
            // The cast expects the T1135 table to hold typed T1135Row rows, and rowId must be a
            // valid index; an index past the last row throws here, before anything is written.
            TaxDataRep.T1135Row row =
                (TaxDataRep.T1135Row)engMgr.DataCache.T1135.Rows[rowId];

            // Accumulators for the amount columns of one attachment table at a time. Two to four
            // are used, depending on how many summed columns that attachment has.
            double tmp = 0;
            double tmp2 = 0;
            double tmp3 = 0;
            double tmp4 = 0;
            double tmp5 = 0;
            // tmp5 holds 0 throughout, so each reset block like this one zeroes every accumulator
            // before the next attachment table is summed, and sums never carry from one section
            // into the next.
            tmp4 = tmp5;
            tmp3 = tmp5;

            tmp2 = tmp5;
            tmp = tmp5;

            // AT1 has two summed columns, Col2 and Col3. A null cell is skipped, which leaves the
            // sum as if that cell were 0.
            foreach (TaxDataRep.T1135_AT1Row row1 in engMgr.DataCache.T1135_AT1.Rows)
            {
                if (!row1.IsCol2Null())
                {
                    tmp = tmp + row1.Col2;
                }

                if (!row1.IsCol3Null())
                {
                    tmp2 = tmp2 + row1.Col3;
                }
            }

            // The section flag is 0 only when DblEqual reports every attachment sum equal to 0;
            // any sum that differs gives 1. A table with rows whose summed cells are all null or
            // zero therefore still gets flag 0.
            row.L1Att = ((DblEqual(tmp, 0) && DblEqual(tmp2, 0)) ? 0 : 1);

            // Example: L1_4_1 to L1_4_4 of 10, 20, 0 and 5, with AT1 Col2 cells of 15 and null,
            // give tmp 15. L1_4_5 is then 10 + 20 + 0 + 5 + 15 = 50, and L1Att is 1.
            row.L1_4_5 = row.L1_4_1 + row.L1_4_2 + row.L1_4_3 + row.L1_4_4 + tmp;
            row.L1_5_5 = row.L1_5_1 + row.L1_5_2 + row.L1_5_3 + row.L1_5_4 + tmp2;

            // tmp4 is reset here but stays 0 for every section except AT4, the only attachment
            // with a fourth summed column.
            tmp4 = tmp5;
            tmp3 = tmp5;
            tmp2 = tmp5;
            tmp = tmp5;

            // AT2 adds a third summed column, Col4, which goes into tmp3 and then into the _6_5
            // total.
            foreach (TaxDataRep.T1135_AT2Row row1 in engMgr.DataCache.T1135_AT2.Rows)
            {
                if (!row1.IsCol2Null())
                {
                    tmp = tmp + row1.Col2;
                }

                if (!row1.IsCol3Null())
                {
                    tmp2 = tmp2 + row1.Col3;
                }

                if (!row1.IsCol4Null())
                {
                    tmp3 = tmp3 + row1.Col4;
                }
            }

            // Unlike section 1, this flag also tests the Col4 sum, so a non-zero Col4 alone is
            // enough to set it to 1.
            row.L2Att = ((DblEqual(tmp, 0) && DblEqual(tmp2, 0) && DblEqual(tmp3, 0)) ? 0 : 1);

            row.L2_4_5 = row.L2_4_1 + row.L2_4_2 + row.L2_4_3 + row.L2_4_4 + tmp;
            row.L2_5_5 = row.L2_5_1 + row.L2_5_2 + row.L2_5_3 + row.L2_5_4 + tmp2;
            row.L2_6_5 = row.L2_6_1 + row.L2_6_2 + row.L2_6_3 + row.L2_6_4 + tmp3;

            tmp4 = tmp5;
            tmp3 = tmp5;
            tmp2 = tmp5;
            tmp = tmp5;

            // AT3 follows the same three-column pattern as AT2 and feeds L3_4_5, L3_5_5 and
            // L3_6_5.
            foreach (TaxDataRep.T1135_AT3Row row1 in engMgr.DataCache.T1135_AT3.Rows)
            {
                if (!row1.IsCol2Null())
                {
                    tmp = tmp + row1.Col2;
                }

                if (!row1.IsCol3Null())
                {
                    tmp2 = tmp2 + row1.Col3;
                }

                if (!row1.IsCol4Null())
                {
                    tmp3 = tmp3 + row1.Col4;
                }
            }

            row.L3Att = ((DblEqual(tmp, 0) && DblEqual(tmp2, 0) && DblEqual(tmp3, 0)) ? 0 : 1);

            row.L3_4_5 = row.L3_4_1 + row.L3_4_2 + row.L3_4_3 + row.L3_4_4 + tmp;
            row.L3_5_5 = row.L3_5_1 + row.L3_5_2 + row.L3_5_3 + row.L3_5_4 + tmp2;
            row.L3_6_5 = row.L3_6_1 + row.L3_6_2 + row.L3_6_3 + row.L3_6_4 + tmp3;

            tmp5 = 0;
            tmp4 = tmp5;
            tmp3 = tmp5;
            tmp2 = tmp5;
            tmp = tmp5;

            // AT4 is the one attachment with four summed columns. Col5 collects into tmp4 and then
            // into L4_7_5, and that sum also counts toward L4Att.
            foreach (TaxDataRep.T1135_AT4Row row1 in engMgr.DataCache.T1135_AT4.Rows)
            {
                if (!row1.IsCol2Null())
                {
                    tmp = tmp + row1.Col2;
                }

                if (!row1.IsCol3Null())
                {
                    tmp2 = tmp2 + row1.Col3;
                }

                if (!row1.IsCol4Null())
                {
                    tmp3 = tmp3 + row1.Col4;
                }

                if (!row1.IsCol5Null())
                {
                    tmp4 = tmp4 + row1.Col5;
                }
            }

            row.L4Att = ((DblEqual(tmp, 0) && DblEqual(tmp2, 0) && DblEqual(tmp3, 0) && DblEqual(tmp4, 0)) ? 0 : 1);

            row.L4_4_5 = row.L4_4_1 + row.L4_4_2 + row.L4_4_3 + row.L4_4_4 + tmp;
            row.L4_5_5 = row.L4_5_1 + row.L4_5_2 + row.L4_5_3 + row.L4_5_4 + tmp2;
            row.L4_6_5 = row.L4_6_1 + row.L4_6_2 + row.L4_6_3 + row.L4_6_4 + tmp3;
            row.L4_7_5 = row.L4_7_1 + row.L4_7_2 + row.L4_7_3 + row.L4_7_4 + tmp4;

            tmp5 = 0;
            tmp4 = tmp5;
            tmp3 = tmp5;
            tmp2 = tmp5;
            tmp = tmp5;

            // AT5, AT6 and AT7 each repeat the three-column pattern of AT2 and write their own L5,
            // L6 or L7 flag and totals.
            foreach (TaxDataRep.T1135_AT5Row row1 in engMgr.DataCache.T1135_AT5.Rows)
            {
                if (!row1.IsCol2Null())
                {
                    tmp = tmp + row1.Col2;
                }

                if (!row1.IsCol3Null())
                {
                    tmp2 = tmp2 + row1.Col3;
                }

                if (!row1.IsCol4Null())
                {
                    tmp3 = tmp3 + row1.Col4;
                }
            }

            row.L5Att = ((DblEqual(tmp, 0) && DblEqual(tmp2, 0) && DblEqual(tmp3, 0)) ? 0 : 1);

            row.L5_4_5 = row.L5_4_1 + row.L5_4_2 + row.L5_4_3 + row.L5_4_4 + tmp;
            row.L5_5_5 = row.L5_5_1 + row.L5_5_2 + row.L5_5_3 + row.L5_5_4 + tmp2;
            row.L5_6_5 = row.L5_6_1 + row.L5_6_2 + row.L5_6_3 + row.L5_6_4 + tmp3;

            tmp5 = 0;
            tmp4 = tmp5;
            tmp3 = tmp5;
            tmp2 = tmp5;
            tmp = tmp5;

            foreach (TaxDataRep.T1135_AT6Row row1 in engMgr.DataCache.T1135_AT6.Rows)
            {
                if (!row1.IsCol2Null())
                {
                    tmp = tmp + row1.Col2;
                }

                if (!row1.IsCol3Null())
                {
                    tmp2 = tmp2 + row1.Col3;
                }

                if (!row1.IsCol4Null())
                {
                    tmp3 = tmp3 + row1.Col4;
                }
            }

            row.L6Att = ((DblEqual(tmp, 0) && DblEqual(tmp2, 0) && DblEqual(tmp3, 0)) ? 0 : 1);

            row.L6_4_5 = row.L6_4_1 + row.L6_4_2 + row.L6_4_3 + row.L6_4_4 + tmp;
            row.L6_5_5 = row.L6_5_1 + row.L6_5_2 + row.L6_5_3 + row.L6_5_4 + tmp2;
            row.L6_6_5 = row.L6_6_1 + row.L6_6_2 + row.L6_6_3 + row.L6_6_4 + tmp3;

            tmp5 = 0;
            tmp4 = tmp5;
            tmp3 = tmp5;
            tmp2 = tmp5;
            tmp = tmp5;

            foreach (TaxDataRep.T1135_AT7Row row1 in engMgr.DataCache.T1135_AT7.Rows)
            {
                if (!row1.IsCol2Null())
                {
                    tmp = tmp + row1.Col2;
                }

                if (!row1.IsCol3Null())
                {
                    tmp2 = tmp2 + row1.Col3;
                }

                if (!row1.IsCol4Null())
                {
                    tmp3 = tmp3 + row1.Col4;
                }
            }

            row.L7Att = ((DblEqual(tmp, 0) && DblEqual(tmp2, 0) && DblEqual(tmp3, 0)) ? 0 : 1);

            // All results stay on the T1135 row; the method returns nothing, and no other table is
            // changed here.
            row.L7_4_5 = row.L7_4_1 + row.L7_4_2 + row.L7_4_3 + row.L7_4_4 + tmp;
            row.L7_5_5 = row.L7_5_1 + row.L7_5_2 + row.L7_5_3 + row.L7_5_4 + tmp2;
            row.L7_6_5 = row.L7_6_1 + row.L7_6_2 + row.L7_6_3 + row.L7_6_4 + tmp3;
        }

        /// <summary>
        /// Runs the ReLeve1 fill with this instance's engine and province symbol. process calls it
        /// whenever the routed table maps to the RC case.
        /// </summary>
        private void withdrawProvincialTax()
        {
            InitReLeve1(engMgr, ProvSymbol);
        }

        /// <summary>
        /// Copies per-person values from the RC table into the ReLeve1 table through
        /// engMgr.SetData, using the same index i for the source row and the target row. Being
        /// static, it takes the engine and province symbol as arguments. A null source cell leaves
        /// the matching ReLeve1 field untouched rather than writing null over it.
        /// </summary>
        public static void InitReLeve1(TaxEngineManager engMgr, string provSymb)
        {
            DataTable RC = engMgr.FindTable("RC");
            DataTable T1S = engMgr.FindTable("T1S");
            DataTable ReLeve1 = engMgr.FindTable("ReLeve1");
            // With RC or ReLeve1 missing there is nothing to copy from or into, so the method
            // returns without writing. T1S is used only for its row count below.
            if ((RC == null) || (ReLeve1 == null))
            {
                return;
            }

            // The loop runs to the larger of the two row counts. Example: RC with 2 rows and T1S
            // with 3 gives count 3. At i = 2, RC.Rows[2] throws, the catch absorbs it, and that
            // index writes nothing.
            int count = RC.Rows.Count;
            if (count < T1S.Rows.Count)
            {
                count = T1S.Rows.Count;
            }

            for (int i = 0; i < count; i++)
            {
                // The try covers the whole row. A failure on any field abandons the rest of that
                // row, keeps the fields already written, and moves on to the next index.
                try
                {
                    // When the return's province symbol is QC, every RC row is copied. Otherwise
                    // only rows whose ProvTaxNo maps to QC through ProvicialSymbol are copied, and
                    // the rest are skipped.
                    if (!provSymb.Equals("QC"))
                    {
                        if (!engMgr.ProvicialSymbol(RC.Rows[i]["ProvTaxNo"].ToString()).Equals("QC"))
                        {
                            continue;
                        }
                    }

                    // RCName1 goes to LastName and RCName2 to FirstName. The other copied columns
                    // keep the same name in both tables.
                    if (!RC.Rows[i].IsNull(RC.Columns["RCName1"]))
                    {
                        engMgr.SetData("ReLeve1", "LastName", i, RC.Rows[i]["RCName1"]);
                    }

                    if (!RC.Rows[i].IsNull(RC.Columns["RCName2"]))
                    {
                        engMgr.SetData("ReLeve1", "FirstName", i, RC.Rows[i]["RCName2"]);
                    }

                    // NASPSAmount is written for every copied row, even when the name fields are
                    // null. It is the sum of the T4 and UserT4A Amount values at index i, so rows
                    // of the T4, UserT4A and RC tables are matched by position, not by any key.
                    engMgr.SetData("ReLeve1", "NASPSAmount", i, engMgr.GetValue(engMgr.DataCache.T4, "Amount", i) + engMgr.GetValue(engMgr.DataCache.UserT4A, "Amount", i));
                    if (!RC.Rows[i].IsNull(RC.Columns["RCAmount1"]))
                    {
                        engMgr.SetData("ReLeve1", "RCAmount1", i, RC.Rows[i]["RCAmount1"]);
                    }

                    if (!RC.Rows[i].IsNull(RC.Columns["ChildCareExpense"]))
                    {
                        engMgr.SetData("ReLeve1", "ChildCareExpense", i, RC.Rows[i]["ChildCareExpense"]);
                    }

                    if (!RC.Rows[i].IsNull(RC.Columns["MedicalExpense"]))
                    {
                        engMgr.SetData("ReLeve1", "MedicalExpense", i, RC.Rows[i]["MedicalExpense"]);
                    }

                    if (!RC.Rows[i].IsNull(RC.Columns["UserAmount1"]))
                    {
                        engMgr.SetData("ReLeve1", "UserAmount1", i, RC.Rows[i]["UserAmount1"]);
                    }

                    if (!RC.Rows[i].IsNull(RC.Columns["ClaimcodeValue"]))
                    {
                        engMgr.SetData("ReLeve1", "ClaimcodeValue", i, RC.Rows[i]["ClaimcodeValue"]);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Starts a period in which QR is true. During it, process skips most federal
        /// recalculations and status events and queues T1032, T4RSP and T5005 edits in the new HR
        /// collection. Calling this again before stopSuspendFederalCalc replaces HR and drops any
        /// names already queued.
        /// </summary>
        private void startSuspendFederalCalc(object C)
        {
            QR = true;
            HR = new StringCollection();
        }

        /// <summary>
        /// Ends the period begun by startSuspendFederalCalc, which must run first so that HR
        /// exists. QR is cleared before the replay so the replayed process calls take their
        /// non-suspended branches.
        /// </summary>
        private void stopSuspendFederalCalc(object C)
        {
            QR = false;
            // With nothing queued, a single status update stands in for the ones skipped.
            // Otherwise each queued table is reprocessed with column BNGF_ and row -1, and each
            // replay fires its own status update. StringCollection keeps duplicates, so a table
            // queued twice is replayed twice.
            if (HR.Count == 0)
            {
                fireStatusUpdateEvent();
            }
            else
            {
                foreach (string smF in HR)
                {
                    process(smF, "BNGF_", -1);
                }
            }
        }

        /// <summary>
        /// Handles one edited cell, named by table, column and row, by running the recalculation
        /// chain that depends on its table. Engine notifications stay off for the whole call, and
        /// the finally block restores the caller's setting on every exit, including exceptions and
        /// the early return.
        /// </summary>
        private void process(string communTableName, string colName, int rowId)
        {
            // The caller's setting is saved first, so nested or repeated calls restore whatever
            // was in effect before them rather than simply false.
            bool disableNotification = engMgr.DisableNotification;
            try
            {
                // WR and IR are cleared at the start, so the finally block acts only on values
                // they take while this call runs.
                WR = false;
                IR = false;
                engMgr.DisableNotification = true;
                string tableName = communTableName;
                // These three properties expose the cell being processed to the steps called
                // below; case 7 reads ProcessingColName. The finally block resets them to empty
                // strings and -1.
                ProcessingTableName = communTableName;
                ProcessingColName = colName;
                ProcessingRowId = rowId;

                // T5013 edits are handled here rather than through a form processor. ProcessT5013
                // returns the table name to route on next, which need not be T5013.
                if (tableName.Equals("T5013"))
                {
                    tableName = ProcessT5013(colName, rowId);
                    HandleT5013Change();
                }
                else
                {
                    // For other tables, the table's form processor, when one exists, does its own
                    // work and returns the name to route on. With no processor, the original table
                    // name is routed unchanged.
                    TaxFormProcessor processor = engMgr.GetProcessor(tableName, rowId);
                    if (processor != null)
                    {
                        tableName = processor.ProcessForm(communTableName, colName);
                    }
                }

                // An empty name ends the call with no case, provincial handling or federal
                // recalculation. The finally block still runs its deferred steps.
                if (tableName.Length == 0)
                {
                    engMgr.DisableNotification = disableNotification;
                    return;
                }

                if (tableName != null)
                {
                    // Look up the dictionary
                    if (OR == null)
                    {
                        // Dictionary.Add throws ArgumentException on a duplicate key. Adding a
                        // name already in the list would make the first routed call fail before
                        // any case runs, so each name must appear once, though numbers may repeat.
                        Dictionary<string, int> ruleSets = new Dictionary<string, int>(87);
                        ruleSets.Add("P307", 0);
                        ruleSets.Add("NA", 1);
                        ruleSets.Add("UnknownForm1", 2);
                        ruleSets.Add("ChildCare", 2);
                        ruleSets.Add("UserDefines", 3);
                        ruleSets.Add("EA", 4);
                        ruleSets.Add("BN", 5);
                        ruleSets.Add("TxbleGains", 5);
                        ruleSets.Add("SdT1", 6);
                        ruleSets.Add("BR", 6);
                        ruleSets.Add("Class5Others", 6);
                        ruleSets.Add("EmployeeBenefits", 6);
                        ruleSets.Add("DividendsOnEligibleDiv", 7);
                        ruleSets.Add("T3j", 8);
                        ruleSets.Add("InvestmentIncomeCapGainLoss", 9);
                        ruleSets.Add("DividendsOnNonEligibleDiv", 9);
                        ruleSets.Add("AccumulatedIaAmounts", 10);
                        ruleSets.Add("T3wp", 10);
                        ruleSets.Add("DeductionsAndCredits", 11);
                        ruleSets.Add("ExpChildInDispute", 12);
                        ruleSets.Add("ExpDecSchedDAllocToCon", 12);
                        ruleSets.Add("ExpDecSchedDAllocToChild", 12);
                        ruleSets.Add("UserCapitalTransfers", 13);
                        ruleSets.Add("StockOptGainLoss", 13);
                        ruleSets.Add("T1204", 14);
                        ruleSets.Add("PensionAdjustmentAndHomebuyer", 15);
                        ruleSets.Add("ScD", 15);
                        ruleSets.Add("ShareholderLoans", 16);
                        ruleSets.Add("UnknownForm2", 16);
                        ruleSets.Add("T2209", 17);
                        ruleSets.Add("EmploymentDetailsAndT1212", 18);
                        ruleSets.Add("T1206", 19);
                        ruleSets.Add("ScSw", 20);
                        ruleSets.Add("T1231", 21);
                        ruleSets.Add("IncomeHistory", 22);
                        ruleSets.Add("T1223", 23);
                        ruleSets.Add("ScC", 24);
                        ruleSets.Add("UnknownForm3", 24);
                        ruleSets.Add("ScF", 25);
                        ruleSets.Add("NonNA", 26);
                        ruleSets.Add("UnknownForm4", 26);
                        ruleSets.Add("UnknownForm5", 26);
                        ruleSets.Add("T1032", 27);
                        ruleSets.Add("ForeignPensionInc", 28);
                        ruleSets.Add("ScP", 28);
                        ruleSets.Add("T3", 28);
                        ruleSets.Add("ScS", 28);
                        ruleSets.Add("NonEligibleSlips", 28);
                        ruleSets.Add("T4A", 28);
                        ruleSets.Add("UserT3", 28);
                        ruleSets.Add("T5", 28);
                        ruleSets.Add("AllYearExpenses", 28);
                        ruleSets.Add("BmInc", 28);
                        ruleSets.Add("BusinessIncome", 28);
                        ruleSets.Add("UserIncome", 28);
                        ruleSets.Add("UnknownForm6", 28);
                        ruleSets.Add("RC", 29);
                        ruleSets.Add("T5007", 30);
                        ruleSets.Add("T5008", 31);
                        ruleSets.Add("RL_2", 32);
                        ruleSets.Add("UnknownForm7", 32);
                        ruleSets.Add("UnknownForm8", 32);
                        ruleSets.Add("T4E", 33);
                        ruleSets.Add("NASPS", 34);
                        ruleSets.Add("T1", 35);
                        ruleSets.Add("T1S", 36);
                        ruleSets.Add("T4AP", 36);
                        ruleSets.Add("T4RSP", 37);
                        ruleSets.Add("T5005", 38);
                        ruleSets.Add("RL1", 39);
                        ruleSets.Add("TaDA", 40);
                        ruleSets.Add("TxInfo", 41);
                        ruleSets.Add("T776", 42);
                        ruleSets.Add("ScF777", 42);
                        ruleSets.Add("ScL", 42);
                        ruleSets.Add("RC383", 43);
                        ruleSets.Add("ScB", 44);
                        ruleSets.Add("UserT4A", 44);
                        ruleSets.Add("T1135", 45);
                        ruleSets.Add("T1135_AT1", 45);
                        ruleSets.Add("T1135_AT2", 45);
                        ruleSets.Add("T1135_AT3", 45);
                        ruleSets.Add("T1135_AT4", 45);
                        ruleSets.Add("T1135_AT5", 45);
                        ruleSets.Add("T1135_AT6", 45);
                        ruleSets.Add("T1135_AT7", 45);
                        ruleSets.Add("UserT5007", 46);
                        OR = ruleSets;
                    }

                    int num;
                    // Names found here are dispatched by number. Any name outside this list goes
                    // to HandleProvincialTax instead.
                    if (OR.TryGetValue(tableName, out num))
                    {
                        switch (num)
                        {
                            // Any exception from processUserInfo is swallowed, so a failure there
                            // still lets the finally block run its deferred work normally.
                            case 0:
                                {
                                    try
                                    {
                                        processUserInfo(colName);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    break;
                                }
                            // Cases 1 through 9 skip all their work while QR is true. In most
                            // later cases the table's own step runs regardless, and only the
                            // follow-up recalc, ProcessFederalTax or status update waits for QR to
                            // be false.
                            case 1:
                                {
                                    if (!QR)
                                    {
                                        processTaxCredits();
                                        recalc(false);
                                    }
                                    break;
                                }
                            case 2:
                                {
                                    if (!QR)
                                    {
                                        recalc(false);
                                    }
                                    break;
                                }
                            case 3:
                                {
                                    if (!QR)
                                    {
                                        processUserDefines();
                                        recalc(false);
                                    }
                                    break;
                                }
                            case 4:
                                {
                                    if (!QR)
                                    {
                                        processDeductionAndCredits();
                                    }
                                    break;
                                }
                            case 5:
                                {
                                    if (!QR)
                                    {
                                        ProcessTaxResult();
                                    }
                                    break;
                                }
                            case 6:
                                {
                                    if (!QR)
                                    {
                                        ProcessFederalTax();
                                    }
                                    break;
                                }
                            case 7:
                                {
                                    if (!QR)
                                    {
                                        ProcessFederalTax();
                                        // Only edits to T3Inc_5_5 or T3Inc_6_5 add a status update
                                        // after the federal recalculation; other columns routed
                                        // here get none from this case.
                                        if (ProcessingColName.Equals("T3Inc_5_5") || ProcessingColName.Equals("T3Inc_6_5"))
                                        {
                                            fireStatusUpdateEvent();
                                        }
                                    }
                                    break;
                                }
                            case 8:
                                {
                                    if (!QR)
                                    {
                                        processT3j();
                                        ProcessFederalTax();
                                    }
                                    break;
                                }
                            case 9:
                                {
                                    if (!QR)
                                    {
                                        // Investment income is recomputed before updateT1231, and
                                        // the status update comes last, after both steps have run.
                                        processInvestmentIncomeCapGainLoss();
                                        updateT1231();
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 10:
                                {
                                    processT3wp();
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 11:
                                {
                                    ProcessBusLoss();
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 12:
                                {
                                    ProcessSchedule8();
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 13:
                                {
                                    if (!QR)
                                    {
                                        recalc(false);
                                    }
                                    break;
                                }
                            case 14:
                                {
                                    // Cases 14, 25, 41, 43, 44 and 45 have no QR test. Their step
                                    // runs the same whether or not QR is true, and none of them
                                    // fires a status update.
                                    ProcessMovingExpenses();
                                    break;
                                }
                            case 15:
                                {
                                    processPensionAdjustment();
                                    if (!QR)
                                    {
                                        ProcessFederalTax();
                                    }
                                    break;
                                }
                            case 16:
                                {
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 17:
                                {
                                    SelfEmployRes();
                                    if (!QR)
                                    {
                                        ProcessFederalTax();
                                    }
                                    break;
                                }
                            case 18:
                                {
                                    processT1212();
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 19:
                                {
                                    ProcessT1206();
                                    if (!QR)
                                    {
                                        recalc(false);
                                    }
                                    break;
                                }
                            case 20:
                                {
                                    processT2222();
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 21:
                                {
                                    updateT1231();
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 22:
                                {
                                    updateIncomeHistory();
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 23:
                                {
                                    updateT1223();
                                    if (!QR)
                                    {
                                        ProcessFederalTax();
                                    }
                                    break;
                                }
                            case 24:
                                {
                                    updateScC();
                                    if (!QR)
                                    {
                                        recalc(false);
                                    }
                                    break;
                                }
                            case 25:
                                {
                                    processSchF();
                                    break;
                                }
                            case 26:
                                {
                                    if (!QR)
                                    {
                                        ComputeEneryAndMinimunTaxFederal();
                                    }
                                    break;
                                }
                            case 27:
                                {
                                    // While QR is true, the T1032 edit is only queued in HR, and
                                    // stopSuspendFederalCalc later replays it through this same
                                    // case with QR false.
                                    if (QR)
                                    {
                                        int num2 = HR.Add("T1032");
                                    }
                                    else
                                    {
                                        // For linked returns, the spouse engine's T1032 processing
                                        // is suspended while this return's T1032 is pre-processed
                                        // and processed, and resumed afterwards.
                                        if (engMgr.IsLinkedReturns)
                                        {
                                            engMgr.SpouseEngineMgr.SuspendProcessing("T1032");
                                        }
                                        PreProcessT1032();
                                        ProcessT1032();
                                        if (engMgr.IsLinkedReturns)
                                        {
                                            engMgr.SpouseEngineMgr.ResumeProcessing("T1032");
                                        }
                                        // MR is true only while this one status update runs and is
                                        // cleared as soon as it returns.
                                        MR = true;
                                        fireStatusUpdateEvent();
                                        MR = false;
                                    }
                                    break;
                                }
                            case 28:
                                {
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 29:
                                {
                                    // Any RC edit refreshes ReLeve1 from RC. Only a change to the
                                    // Relationship column also reruns processT1Changes.
                                    withdrawProvincialTax();
                                    if (colName.Equals("Relationship"))
                                    {
                                        processT1Changes();
                                    }
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 30:
                                {
                                    HandleT5007Change();
                                    // Only for the YearBenefit column on a QC return: when Nzero
                                    // accepts the value GetMultiValue gives for UserT5007
                                    // YearBenefit, the engine goes to form BN.
                                    if (colName.Equals("YearBenefit"))
                                    {
                                        if (ProvSymbol.Equals("QC"))
                                        {
                                            if (Nzero(GetMultiValue(engMgr.DataCache.UserT5007, "YearBenefit")))
                                            {
                                                engMgr.GotoForm(null, "BN");
                                            }
                                        }
                                    }
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 31:
                                {
                                    HandleT5008Change();
                                    processScC();
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 32:
                                {
                                    HandleRL2Update();
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 33:
                                {
                                    HandleT4EChange();
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 34:
                                {
                                    HandleT4PSChange();
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 35:
                                {
                                    processT1Changes();
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 36:
                                {
                                    // T1S and T4AP both come here. cProc020a receives the edited
                                    // column name, then HandleT4AChange runs; both run regardless
                                    // of QR.
                                    cProc020a(colName);
                                    HandleT4AChange();
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 37:
                                {
                                    // T4RSP edits are queued while QR is true. The replay
                                    // re-enters this case with QR false and runs the whole chain,
                                    // ending in a status update.
                                    if (QR)
                                    {
                                        int num3 = HR.Add("T4RSP");
                                    }
                                    else
                                    {
                                        HandleT3Change();
                                        processScC();
                                        ProcessIncome(false);
                                        updateT1231();
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 38:
                                {
                                    // Same queue-or-run pattern as case 37, using HandleT5Change
                                    // and without processScC.
                                    if (QR)
                                    {
                                        int num4 = HR.Add("T5005");
                                    }
                                    else
                                    {
                                        HandleT5Change();
                                        ProcessIncome(false);
                                        updateT1231();
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                            case 39:
                                {
                                    ProcessSchedule10();
                                    if (!QR)
                                    {
                                        ProcessFederalTax();
                                    }
                                    break;
                                }
                            case 40:
                                {
                                    if (!QR)
                                    {
                                        ProcessTaxResult();
                                    }
                                    break;
                                }
                            case 41:
                                {
                                    ProcessRC71();
                                    break;
                                }
                            case 42:
                                {
                                    if (!QR)
                                    {
                                        recalc(false);
                                    }
                                    break;
                                }
                            case 43:
                                {
                                    // RC383 is read at the instance field this.rowId, not at the
                                    // rowId argument of process.
                                    TaxDataRep.RC383Row row = (TaxDataRep.RC383Row)engMgr.DataCache.RC383.Rows[this.rowId];
                                    // Line3 and L5882 are plain sums. Line9 is the sum of the two
                                    // amounts that the check below holds to L5882.
                                    row.Line3 = row.L5875 + row.L5881;
                                    row.L5882 = row.Line4 + row.Line5;
                                    row.Line9 = row.L5883 + row.L5897;

                                    // When Line9 exceeds L5882, L5883 is first capped at L5882,
                                    // L5897 is reset from Sub(L5882, L5883), and Line9 is
                                    // recomputed. Example: L5875 100 and L5881 50 give Line3 150;
                                    // Line4 200 and Line5 100 give L5882 300. L5883 400 and L5897
                                    // 20 give Line9 420, which is over 300, so L5883 becomes 300
                                    // before L5897 and Line9 are refreshed.
                                    if (row.Line9 > row.L5882)
                                    {
                                        if (row.L5883 > row.L5882)
                                        {
                                            row.L5883 =
                                                row.L5882;
                                        }

                                        row.L5897 = Sub(row.L5882, row.L5883);
                                        row.Line9 = row.L5883 + row.L5897;
                                    }
                                    break;
                                }
                            case 44:
                                {
                                    cProc026();
                                    break;
                                }
                            case 45:
                                {
                                    processT1135();
                                    break;
                                }
                            case 46:
                                {
                                    // UserT5007 routes here, separately from the T5007 table
                                    // handled in case 30.
                                    ProcessT1223();
                                    if (!QR)
                                    {
                                        fireStatusUpdateEvent();
                                    }
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // Only when HandleProvincialTax returns true, and QR is false, is federal
                        // tax reprocessed; a false result ends the dispatch with nothing more run.
                        if (HandleProvincialTax(tableName, colName, rowId))
                        {
                            if (!QR)
                            {
                                ProcessFederalTax();
                            }
                        }
                    }
                }
            }
            finally
            {
                // Deferred steps run here once per call, however many steps set the flags, and
                // even after an exception. The federal minimum tax computation runs first, then
                // provincial tax.
                if (IR)
                {
                    ComputeEneryAndMinimunTaxFederal();
                }

                if (WR)
                {
                    ProcessProvincialTax();
                }

                // The flags and cell properties are reset only after the deferred steps, so
                // ComputeEneryAndMinimunTaxFederal and ProcessProvincialTax still see the cell
                // being processed.
                IR = false;
                WR = false;
                ProcessingTableName = string.Empty;
                ProcessingColName = string.Empty;
                ProcessingRowId = -1;
                // Restored last, after the deferred steps, so those steps also run with
                // notifications disabled.
                engMgr.DisableNotification = disableNotification;
            }
        }
    }
}
