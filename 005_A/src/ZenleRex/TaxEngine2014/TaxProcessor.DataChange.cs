/*
 * Reacts to a change in one table cell, identified by table name, column name and row id, by
 * running the recalculation steps that belong to that table. ProcessDataChange turns off engine
 * notifications and records the cell being processed. It then gets a dispatch key, either from the
 * T5013 path or from a form processor, and looks it up in a lazily built table of action codes,
 * each of which runs a fixed series of calls. Keys not found in the table go to provincial
 * handling instead. A finally block runs any deferred federal or provincial steps, clears the
 * recorded cell and restores the notification setting. EndLoadingCallBack recalculates once a
 * matching return has finished loading, and handlerCharacterSaid passes a string into process when
 * the engine is active.
 */
namespace ZenleRex.TaxEngine2014
{
    using System;
    using System.Collections.Generic;

    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        /// <summary>
        /// Entry point for one changed cell; the dispatch key starts as the table name and may be
        /// replaced before the lookup, so the table that changed and the action that runs can
        /// differ.
        /// </summary>
        private void ProcessDataChange(string tableName, string colName, int rowId)
        {
            // The previous notification setting is saved so the finally block can put it back; a
            // nested call then leaves notifications off for its caller instead of turning them on.
            bool oldDisableNotification = engMgr.DisableNotification;

            try
            {
                // Both flags are cleared on entry, so the deferred calls in the finally block run
                // only when a step during this call set them.
                WR = false;
                IR = false;

                // Notifications stay off for the whole dispatch, including the deferred calls in
                // the finally block, and are restored only at the very end.
                engMgr.DisableNotification = true;

                // Determine what functions should be called based on the specified table
                string processFunctionKey = tableName;
                // save the processing table and column and row id
                ProcessingTableName = tableName;
                ProcessingColName = colName;
                // Called routines can read these three properties while they run; the finally
                // block resets them to empty strings and -1 afterwards.
                ProcessingRowId = rowId;

                // For "t5013_all", ProcessT5013 returns the key to dispatch on, and
                // HandleT5013Change runs before that key is looked up.
                if (processFunctionKey.Equals("t5013_all"))
                {
                    processFunctionKey = ProcessT5013(colName, rowId);
                    HandleT5013Change();
                }
                else
                {
                    // handle the "special" processor first
                    TaxFormProcessor processor = engMgr.GetProcessor(processFunctionKey, rowId);
                    // When no form processor is registered for this table and row, the table name
                    // itself stays the key.
                    if (processor != null)
                    {
                        // The key the processor returns replaces the table name; it may point to a
                        // different action or be empty.
                        processFunctionKey = processor.ProcessForm(tableName, colName);
                    }
                }

                // An empty key ends processing here; the return still passes through the finally
                // block, so deferred steps run and state is restored.
                if (processFunctionKey.Length == 0)
                {
                    return;
                }

                // The lookup table is built once, on the first call that gets this far, and reused
                // by every later call.
                if (YR == null)
                {
                    // Add throws on a repeated key, so each table name may appear only once,
                    // although many names share one action code; for example "t1" and "t1q" both
                    // map to 2 and run the same case.
                    YR = new Dictionary<string, int>(73);

                    YR.Add("bio", 0);
                    YR.Add("user", 1);
                    YR.Add("t1", 2);
                    YR.Add("t1q", 2);
                    YR.Add("t1005", 3);
                    YR.Add("nexus", 4);
                    YR.Add("ontario", 5);
                    YR.Add("quebec", 5);
                    YR.Add("quebec_sep", 6);
                    YR.Add("quebec_1030_22", 6);
                    YR.Add("td", 6);
                    YR.Add("mb357", 7);
                    YR.Add("t1206", 8);
                    YR.Add("t1079", 8);
                    YR.Add("t2201", 9);
                    YR.Add("t106", 9);
                    YR.Add("t1229", 10);
                    YR.Add("t1206_recapture", 11);
                    YR.Add("t1ap3", 12);
                    YR.Add("t1ap3_p", 12);
                    YR.Add("t776", 13);
                    YR.Add("mb428", 14);
                    YR.Add("mb428_dlg", 14);
                    YR.Add("quebec_470", 15);
                    YR.Add("i50", 16);
                    YR.Add("i51", 17);
                    YR.Add("i52_pe", 18);
                    YR.Add("i53", 19);
                    YR.Add("t1136", 20);
                    YR.Add("t1229_change", 21);
                    YR.Add("psa", 22);
                    YR.Add("sk371", 23);
                    YR.Add("sk371_dlg", 23);
                    YR.Add("t1204_p", 24);
                    YR.Add("mr17", 25);
                    YR.Add("mr17_dlg", 25);
                    YR.Add("t1tfsa", 25);
                    YR.Add("t1032", 26);
                    YR.Add("t1_2006_p", 27);
                    YR.Add("breaking_event", 27);
                    YR.Add("income", 27);
                    YR.Add("credit", 27);
                    YR.Add("bc479_p", 27);
                    YR.Add("sk376", 27);
                    YR.Add("mb472", 27);
                    YR.Add("mb472_dlg", 27);
                    YR.Add("calike_main_p", 27);
                    YR.Add("t1219", 27);
                    YR.Add("t1219_annexe_cotisation", 27);
                    YR.Add("mr9", 27);
                    YR.Add("surtax", 27);
                    YR.Add("t1_2007", 28);
                    YR.Add("i54", 29);
                    YR.Add("t1228", 30);
                    YR.Add("t5", 31);
                    YR.Add("t5_1", 31);
                    YR.Add("t5_2", 31);
                    YR.Add("rl3", 32);
                    YR.Add("t4e", 33);
                    YR.Add("tfsa", 34);
                    YR.Add("gst_rate", 35);
                    YR.Add("mb476", 35);
                    YR.Add("sk_taxcredit", 36);
                    YR.Add("t3", 37);
                    YR.Add("t4rsp", 38);
                    YR.Add("t4ps", 39);
                    YR.Add("sk372", 40);
                    YR.Add("abatements", 41);
                    YR.Add("royalties", 41);
                    YR.Add("stmb", 41);
                    YR.Add("t1223_pension", 42);
                    YR.Add("t1223", 42);
                    YR.Add("b522_children", 43);
                }

                int actionKey;
                // A key found here selects one case of the switch; any other key, such as an
                // unlisted provincial table, goes to HandleProvincialTax in the else branch.
                if (YR.TryGetValue(processFunctionKey, out actionKey))
                {
                    switch (actionKey)
                    {
                        case 0:
                            // Any exception from processUserInfo is swallowed, so a failure here
                            // still reaches break and the finally block without reaching the
                            // caller.
                            try
                            {
                                processUserInfo(colName);
                            }
                            catch (Exception)
                            {
                            }
                            break;

                        case 1:
                            processTaxCredits();
                            recalc(false);
                            break;

                        case 2:
                            // Cases 2, 12 and 41 each run only recalc(false), and cases 5 and 39
                            // each run only ProcessTaxResult; these keys lead to the same work.
                            recalc(false);
                            break;

                        case 3:
                            processUserDefines();
                            recalc(false);
                            break;

                        case 4:
                            processDeductionAndCredits();
                            break;

                        case 5:
                            ProcessTaxResult();
                            break;

                        case 6:
                            ProcessFederalTax();
                            break;

                        case 7:
                            processT3j();
                            ProcessFederalTax();
                            break;

                        case 8:
                            // The income and capital gain step runs before updateT1231, and the
                            // status event fires last, once both have finished.
                            processInvestmentIncomeCapGainLoss();
                            updateT1231();
                            fireStatusUpdateEvent();
                            break;

                        case 9:
                            processT3wp();
                            fireStatusUpdateEvent();
                            break;

                        case 10:
                            ProcessBusLoss();
                            fireStatusUpdateEvent();
                            break;

                        case 11:
                            ProcessSchedule8();
                            fireStatusUpdateEvent();
                            break;

                        case 12:
                            recalc(false);
                            break;

                        case 13:
                            ProcessMovingExpenses();
                            break;

                        case 14:
                            processPensionAdjustment();
                            ProcessFederalTax();
                            break;

                        case 15:
                            fireStatusUpdateEvent();
                            break;

                        case 16:
                            SelfEmployRes();
                            ProcessFederalTax();
                            break;

                        case 17:
                            processT1212();
                            fireStatusUpdateEvent();
                            break;

                        case 18:
                            ProcessT1206();
                            recalc(false);
                            break;

                        case 19:
                            processT2222();
                            fireStatusUpdateEvent();
                            break;

                        case 20:
                            updateT1231();
                            fireStatusUpdateEvent();
                            break;

                        case 21:
                            updateIncomeHistory();
                            fireStatusUpdateEvent();
                            break;

                        case 22:
                            updateT1223();
                            ProcessFederalTax();
                            break;

                        case 23:
                            updateScC();
                            recalc(false);
                            break;

                        case 24:
                            processSchF();
                            break;

                        case 25:
                            // Case 25 runs only the combined federal step that the finally block
                            // also runs when IR is set.
                            ComputeEneryAndMinimunTaxFederal();
                            break;

                        case 26:
                            // Suspend and resume happen only for linked returns; an unlinked
                            // return runs the two T1032 steps directly.
                            if (engMgr.IsLinkedReturns)
                            {
                                // Suspend T1032 processing to avoid recursive calling on
                                // both TaxEngineManagers.
                                engMgr.SpouseEngineMgr.SuspendProcessing("t1032");
                            }

                            // PreProcessT1032 always runs before ProcessT1032.
                            PreProcessT1032();

                            ProcessT1032();

                            // Resume T1032 for the spouse.
                            if (engMgr.IsLinkedReturns)
                            {
                                engMgr.SpouseEngineMgr.ResumeProcessing("t1032");
                            }

                            // MR is true only for the duration of this one status event and is
                            // cleared right after it.
                            MR = true;
                            fireStatusUpdateEvent();

                            MR = false;

                            break;

                        case 27:
                            fireStatusUpdateEvent();
                            break;

                        case 28:
                            withdrawProvincialTax();
                            // Changing the spouse name column also reruns processT1Changes before
                            // the status event; other columns of this table skip it.
                            if (colName.Equals("_SPOUSE_NAME"))
                            {
                                processT1Changes();
                            }
                            fireStatusUpdateEvent();
                            break;

                        case 29:
                            HandleT5007Change();

                            // For the "_RECIPIENT_SOCIA_146" column, a province symbol of "SK"
                            // plus a value that passes Nzero opens the "t5007qmb" form; otherwise
                            // only the status event fires.
                            if (colName.Equals("_RECIPIENT_SOCIA_146"))
                            {
                                if (ProvSymbol.Equals("SK"))
                                {
                                    if (Nzero(GetMultiValue(engMgr.DataCache.UserT5007, "_RECIPIENT_SOCIA_146")))
                                    {
                                        engMgr.GotoForm(null, "t5007qmb");
                                    }
                                }
                            }

                            fireStatusUpdateEvent();
                            break;

                        case 30:
                            // The T5008 handler runs before processScC, and the status event fires
                            // after both.
                            HandleT5008Change();
                            processScC();
                            fireStatusUpdateEvent();
                            break;

                        case 31:
                            HandleRL2Update();
                            fireStatusUpdateEvent();
                            break;

                        case 32:
                            HandleT4EChange();
                            fireStatusUpdateEvent();
                            break;

                        case 33:
                            HandleT4PSChange();
                            fireStatusUpdateEvent();
                            break;

                        case 34:
                            processT1Changes();
                            fireStatusUpdateEvent();
                            break;

                        case 35:
                            // cProc020a receives the changed column name, and HandleT4AChange runs
                            // after it.
                            cProc020a(colName);
                            HandleT4AChange();
                            fireStatusUpdateEvent();
                            break;

                        case 36:
                            // This case runs the longest chain: the T3 handler, processScC,
                            // ProcessIncome(false) and updateT1231, then the status event.
                            HandleT3Change();
                            processScC();
                            ProcessIncome(false);
                            updateT1231();
                            fireStatusUpdateEvent();
                            break;

                        case 37:
                            HandleT5Change();
                            ProcessIncome(false);
                            updateT1231();
                            fireStatusUpdateEvent();
                            break;

                        case 38:
                            ProcessSchedule10();
                            ProcessFederalTax();
                            break;

                        case 39:
                            ProcessTaxResult();
                            break;

                        case 40:
                            ProcessRC71();
                            break;

                        case 41:
                            recalc(false);
                            break;

                        case 42:
                            cProc026();
                            break;

                        case 43:
                            ProcessT1223();
                            fireStatusUpdateEvent();
                            break;
                    }
                }
                else
                {
                    // Process Provincial-related code
                    if (HandleProvincialTax(processFunctionKey, colName, rowId))
                    {
                        // Federal tax is reprocessed only when HandleProvincialTax returns true;
                        // on false nothing more happens before the finally block.
                        ProcessFederalTax();
                    }
                }
            }
            finally
            {
                // Deferred steps run even after an early return or an exception, and the IR step
                // always runs before the WR step.
                if (IR)
                {
                    ComputeEneryAndMinimunTaxFederal();
                }

                if (WR)
                {
                    ProcessProvincialTax();
                }

                // Clearing the flags and the recorded cell here means the next call starts with no
                // leftover state from this one.
                IR = false;
                WR = false;
                ProcessingTableName = string.Empty;
                ProcessingColName = string.Empty;
                ProcessingRowId = -1;

                // Restoring the saved value, not forcing true, keeps an outer caller's disabled
                // setting intact.
                engMgr.DisableNotification = oldDisableNotification;
            }
        }

        /// <summary>
        /// Empty by default; derived classes may override it, and EndLoadingCallBack calls it with
        /// notifications disabled.
        /// </summary>
        protected virtual void OnEndLoading()
        {
        }

        /// <summary>
        /// Called when the other return has finished loading.
        /// If the return was recalculated while the spouse was loading, it may end-up be wrong,
        /// therefore the return is recalculated here.
        /// </summary>
        public void EndLoadingCallBack(object sender)
        {
            // A sender that is not a TaxEngineManager becomes null here and is rejected by the
            // check below.
            TaxEngineManager manager = sender as TaxEngineManager;

            // The callback does nothing when this processor is inactive, when the sender is not a
            // manager, or when the sender's SIN differs from this engine's SIN.
            if (isActive == false || manager == null || manager.SIN != engMgr.SIN)
            {
                return;
            }

            engMgr.DisableNotification = true;
            try
            {
                OnEndLoading();
                // The status event fires after OnEndLoading, so listeners see the state as it
                // stands after any override has run.
                fireStatusUpdateEvent();
            }
            finally
            {
                // Notifications are set to false on exit whatever their setting was before the
                // callback.
                engMgr.DisableNotification = false;
            }
        }

        /// <summary>
        /// Inactive processors ignore the event; otherwise the string goes to process together with
        /// "GeneralMessages" and 0.
        /// </summary>
        private void handlerCharacterSaid(object sender, string str)
        {
            if (!isActive)
            {
                return;
            }

            process(str, "GeneralMessages", 0);
        }
    }
}
