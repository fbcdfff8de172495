/*
 * Routes link and button clicks on tax forms to the matching IFormLinkDriver action, keyed by the
 * form or link name string passed to GotoForm. Most names open a page, slip or input dialog with a
 * fixed index. Others first check the current return's engine data, copy values to the linked
 * spouse return, clear a table row, or build a help message. All engine access goes through the
 * application's current engine manager, read fresh on each use, and the spouse return is reached
 * through its SpouseEngineMgr. Names that match no case fall back to the shared additional-input
 * handler and then to adding the form by name.
 */
#region Using Directives

using System;
using System.Data;

using ZenleRex.Graphics;
using ZenleRex.TaxEngine2014;
using static ZenleRex.TaxEngine2014.TaxDataRep;

#endregion


namespace ZenleRex {
    public partial class FormLinkHandler
    {
        /// <summary>
        /// Reads TaxApplication.CurrentEngineManager on every access instead of caching it, so each
        /// use in GotoForm sees whichever return is current at that moment.
        /// </summary>
        private static TaxEngineManager EngineManager {
            get { return TaxApplication.CurrentEngineManager; }
        }

        /// <summary>
        /// A value counts as zero when it lies strictly between -0.000001 and 0.000001, so stored
        /// amounts with tiny floating point remainders still count as empty. For example, 0.0000005
        /// is zero but 0.000001 is not. The spouse income check in GotoForm uses it.
        /// </summary>
        private static bool IsZero(double d) {
            return d < 0.000001 && d > -0.000001;
        }

        /// <summary>
        /// Copies the FS12 attachment rows and the FS12 lines to the spouse return.
        /// </summary>
        /// <param name="engineMgr">the engine manager of the form being changed</param>
        public static void CopyFS12ToSpouceReturn(TaxEngineManager engineMgr) {
            // Any exception from here on is swallowed. A return with no spouse manager, or an
            // empty FS12 table, ends the copy without a message, and values written before the
            // failure stay in the spouse return.
            try {
                TaxEngineManager spouseMgr = engineMgr.SpouseEngineMgr;

                // Both returns are expected to hold their FS12 data in the first row of the table;
                // an empty table throws and is caught below.
                FS12Row mainFs12Row = engineMgr.DataCache.FS12.Rows[0] as FS12Row;
                FS12Row spouseFs12Row = spouseMgr.DataCache.FS12.Rows[0] as FS12Row;

                // Each attachment row is written to the spouse FS12ATT form under its own sequence
                // number, so rows line up by Seq rather than by their position in the table.
                foreach (FS12AttRow mainFs12AttRow in engineMgr.DataCache.FS12Att.Rows) {
                    int seq = -1;
                    // A row without a sequence number cannot be addressed on the spouse side, so
                    // it is skipped entirely.
                    if(mainFs12AttRow.IsSeqNull())  continue;
                    else seq = mainFs12AttRow.Seq;
                    
                    // The sequence and ID columns identify the row rather than carry values, so
                    // they are left out. Null cells are skipped so they never overwrite a value
                    // the spouse already has.
                    foreach (DataColumn dc in engineMgr.DataCache.FS12Att.Columns) {
                        if (dc.ColumnName.Equals(FS12.FS12AttRow.SEQColumn.ColumnName) ||
                            dc.ColumnName.Equals(ScBox.IDColumn.ColumnName)
                        ) continue;
                        if (mainFs12AttRow.IsNull(dc)) continue;
                        
                        // The value goes through the spouse manager's SetData with the form,
                        // column and sequence, rather than being written into the spouse's FS12Att
                        // rows directly.
                        spouseMgr.SetData(TaxForm.FS12ATT, dc.ColumnName, seq, mainFs12AttRow[dc]);
                    }
                }

                // The two FS12 lines are assigned directly on the spouse's first FS12 row, after
                // all attachment rows have been copied.
                spouseFs12Row.Line2 = mainFs12Row.Line2;
                spouseFs12Row.Line4 = mainFs12Row.Line5;
            }
            catch (Exception) { 
                //ignore this error
            }

        }

        /// <summary>
        /// Maps a component's row to a T2124 section label in bands of six rows, numbered from 1
        /// within each band: 0 to 5 furniture, 6 to 11 interest, 12 to 17 property taxes, 18 to 23
        /// cell phone and internet. For example, row 7 gives "Interest Expenses 2", and row 24 or
        /// above gives an empty string. The band starts match the offsets 0, 6, 12 and 18 passed to
        /// ShowFT2124.
        /// </summary>
        private static string GetRowName(TaxFormWinFormComponent comp) {
            if (comp.Row < 6) return "Furniture and equipment list " + (comp.Row + 1);
            else if (comp.Row < 12) return "Interest Expenses " + (comp.Row - 5);
            else if (comp.Row < 18) return "Property Taxes " + (comp.Row - 11);
            else if (comp.Row < 24) return "Cell Phone and Internet Costs " + (comp.Row - 17);
            else return string.Empty;
        }
        
        /// <summary>
        /// Handles one link click: toForm names the target and sender is the clicked control. The
        /// sender is cast to a component or button only in the cases that need its table, column or
        /// row. Every path ends by calling the driver, a static input manager or the engine
        /// manager, and nothing is returned.
        /// </summary>
        public static void GotoForm(IFormLinkDriver _driver, Object sender, String toForm) {
            // Title and text shared by the three row-copy cases, shown when their processor
            // returns true.
            string ERROR_TITLE = "Error";
            string MSG_NOT_SUPPORTED_ON_SPOQUSE_RETURN = "This function is not supported on the spouse return";
            
            switch (toForm) {
                    // T1 pages are indexed 0 to 3 in the order A, B, C, D.
                    case TaxForm.FORM_T1A:
                        _driver.T1Page(0);
                        break;
                    case TaxForm.FORM_T1B:
                        _driver.T1Page(1);
                        break;
                    case TaxForm.FORM_T1C:
                        _driver.T1Page(2);
                        break;
                    case TaxForm.FORM_T1D:
                        _driver.T1Page(3);
                        break;

                    // The wait cursor is set before the confirmation and always reset in the
                    // finally block, even if the copy throws.
                    case TaxForm.CopyAccountsReceivableTable:
                        try{
                        _driver.SetCursor(true);
                        // Without a component sender, the confirmation and copy are skipped, but
                        // the cursor is still toggled on and off.
                        TaxFormWinFormComponent comp20_2 = (sender as TaxFormWinFormComponent);
                        if(comp20_2 != null) {
                            int row = comp20_2.Row;
                            if(_driver.ConfirmCopy("Confirm to copy from Work Space Line " + (row + 1) + " to spouse T776")) 
                                if(TaxFormT776Processor.CopyToSpouceReturn(EngineManager, row)) 
                                _driver.ShowError(ERROR_TITLE, MSG_NOT_SUPPORTED_ON_SPOQUSE_RETURN, TaxEngineSeverity.INFO);
                        }
                        }finally{ _driver.SetCursor(false);}
                        break;
                    case TaxForm.CopyIncome:
                        try{
                        _driver.SetCursor(true);
                        TaxFormWinFormComponent comp20_3 = (sender as TaxFormWinFormComponent);
                        if(comp20_3 != null) {
                            // The confirmation text is the section label from GetRowName, so a row
                            // outside the four bands asks with an empty prompt.
                            if(_driver.ConfirmCopy(GetRowName(comp20_3))) 
                                if(TaxFormT2124Processor.CopyToSpouceReturn(EngineManager, comp20_3.Row)) 
                                _driver.ShowError(ERROR_TITLE, MSG_NOT_SUPPORTED_ON_SPOQUSE_RETURN, TaxEngineSeverity.INFO);
                        }
                        }finally{ _driver.SetCursor(false);}
                        break;
                    case TaxForm.FormT2042:
                         try{
                        _driver.SetCursor(true);
                        TaxFormWinFormComponent comp20_5 = (sender as TaxFormWinFormComponent);
                        if(comp20_5 != null) {
                            int row = comp20_5.Row;
                            // Same flow as the T776 copy, but using the T2042 processor and the
                            // one-based investment line number.
                            if(_driver.ConfirmCopy("Confirm to copy from Investment Line " + (row + 1) + " to spouce T2042"))
                                if(TaxFormT2042Processor.CopyToSpouceReturn(EngineManager, row)) 
                                    _driver.ShowError(ERROR_TITLE, MSG_NOT_SUPPORTED_ON_SPOQUSE_RETURN, TaxEngineSeverity.INFO);
                        }
                        }finally{ _driver.SetCursor(false);}
                        break;
                    case TaxForm.FS12:
                        try{
                        _driver.SetCursor(true);
                        // The prompt is replaced only when the form language is English; every
                        // other language keeps the first string.
                        string msg = "Confirm to copy all values to spouce return";
                        if(TaxApplication.taxFormLanguage == TaxFormLanguage.ENGLISH) msg = "Confirm to copy all values to spouce return ？";

                        // Unlike the row copies, FS12 copies the whole form and its attachments
                        // through CopyFS12ToSpouceReturn, which returns nothing and catches its
                        // own exceptions.
                        if(_driver.ConfirmCopy(msg))
                            CopyFS12ToSpouceReturn(EngineManager);
                        } finally{ _driver.SetCursor(false); }

                    break;
                // Clearing runs under the wait cursor like the copies, and does nothing when the
                // sender is not a component.
                case TaxForm.ClearButton:
                    try{
                        _driver.SetCursor(true);
                        TaxFormWinFormComponent comp26 = (sender as TaxFormWinFormComponent);
                        if(null != comp26) {
                            // The label for the clear prompt is chosen by table. An unlisted table
                            // keeps the empty label, and the second switch below clears nothing
                            // for it.
                            string formName = string.Empty;
                            switch(comp26.TableName) {
                                case TaxForm.FORM_T776_TABLE: formName = "T776 Statement of Real Estate Rentals ? " ; break;
                                case TaxForm.FORM_T777_TABLE: formName = TaxForm.FORM_T777_TABLE; break;
                                case TaxForm.FORM_T2124_TABLE: formName = GetRowName(comp26); break;
                                case TaxForm.FORM_T2042_TABLE: formName = "investment line " + (comp26.Row+1); break;
                                case TaxForm.FORM_T1163_TABLE: formName = "FS12 Net Federal Tax per Province or Territory"; break;
                            }
                            // Clearing happens only after the user confirms. Each processor clears
                            // the clicked component's row, except T1163, whose row 0 is always the
                            // one cleared.
                            if(_driver.ConfirmClear(formName)) {
                                switch(comp26.TableName) {
                                    case TaxForm.FORM_T776_TABLE:
                                    TaxFormT776Processor.ClearForm(EngineManager, comp26.Row);
                                    break;
                                    case TaxForm.FORM_T777_TABLE:
                                    TaxFormT777Processor.ClearForm(EngineManager, comp26.Row); 
                                    break;
                                    case TaxForm.FORM_T2124_TABLE:
                                    TaxFormT2124Processor.ClearForm(EngineManager, comp26.Row); 
                                    break;
                                    case TaxForm.FORM_T2042_TABLE:
                                    TaxFormT2042Processor.ClearForm(EngineManager, comp26.Row); 
                                    break;
                                    case TaxForm.FORM_T1163_TABLE:
                                    TaxFormT1163Processor.ClearForm(EngineManager, 0); 
                                    break;
                                }
                            }
                        }
                        }finally{ _driver.SetCursor(false);}
                        break;
                    case TaxForm.FS12ATT:
                        _driver.ShowFS12Att();
                        break;
                    case TaxForm.FS3ATT:
                        _driver.ShowFS3Att();
                        break;
                    case TaxForm.Schedule7:
                        // Schedules 7 and 9 open a detail list for a single amount column, in the
                        // T4PS and T2FAPP tables respectively.
                        _driver.ShowDetailedAmount(TaxForm.FORM_T4PS_TABLE, T4PS.ID, T4PS.L29Column.ColumnName);
                        break;
                    case TaxForm.Schedule9:
                        _driver.ShowDetailedAmount(TaxForm.FORM_T2FAPP_TABLE, T2FAPP.ID, T2FAPP.LN310.ColumnName);
                        break;
                    #region t-slip page
                    // T-slip pages are selected by position, 0 to 18 in the order of these cases;
                    // the driver maps each index to its page.
                    case TaxForm.T4:		
                        _driver.gotoTSlip(0);
                        break;
                    case TaxForm.T4A:
                        _driver.gotoTSlip(1);
                        break;
                    case TaxForm.T4AOAS:
                        _driver.gotoTSlip(2);
                        break;
                    case TaxForm.T4APS:
                        _driver.gotoTSlip(3);
                        break;
                    case TaxForm.T4E:
                        _driver.gotoTSlip(4);
                        break;
                    case TaxForm.T4FHSA:
                        _driver.gotoTSlip(5);
                        break;
                    case TaxForm.T4RIF:
                        _driver.gotoTSlip(6);
                        break;
                    case TaxForm.T4RSP:
                        _driver.gotoTSlip(7);
                        break;
                    case TaxForm.T4PS:
                        _driver.gotoTSlip(8);
                        break;
                    case TaxForm.T5:
                        _driver.gotoTSlip(9);
                        break;
                    case TaxForm.T5007:
                        _driver.gotoTSlip(10);
                        break;
                    case TaxForm.T2202A:
                        _driver.gotoTSlip(11);
                        break;
                    case TaxForm.OtherRRSPSource:
                        _driver.gotoTSlip(12);
                        break;
                    case TaxForm.Amount361F:
                        _driver.gotoTSlip(13);
                        break;
                    case TaxForm.TaxablePension:
                        _driver.gotoTSlip(14);
                        break;
                    case TaxForm.UnderpaymentOfInstalments:
                        _driver.gotoTSlip(15);
                        break;
                    case TaxForm.Claim1175:
                        _driver.gotoTSlip(16);
                        break;
                    case TaxForm.T5013:
                        _driver.gotoTSlip(17);
                        break;
                    case TaxForm.T5008:
                        _driver.gotoTSlip(18);
                        break;
                    #endregion
                    #region RL page
                    // RL and related slip pages go to gotoRL by index. The indices are not
                    // contiguous: 14 is unused here and the E variants take 97, 98 and 99.
                    case TaxForm.RL1:
	                    _driver.gotoRL(0);
	                    break;
                    case TaxForm.RL2:
       	                _driver.gotoRL(1);
    	                break;
                    case TaxForm.RL3:
					    _driver.gotoRL(2);
					    break;
                    case TaxForm.RL16:
                        _driver.gotoRL(3);
                        break;
                    case TaxForm.T3:
					    _driver.gotoRL(4);
					    break;
                    case TaxForm.T4A_NR:
					    _driver.gotoRL(5);
					    break;
                    case TaxForm.T4PS_NR:
                        _driver.gotoRL(6);
                        break;
                    case TaxForm.T5_NR:
                        _driver.gotoRL(7);
                        break;
                    case TaxForm.T5007_NR:
                        _driver.gotoRL(8);
                        break;
                    case TaxForm.RL15:
                        _driver.gotoRL(9);
                        break;
                    case TaxForm.RL31INC:
                        _driver.gotoRL(10);
                        break;
                    case TaxForm.RL18:
                        _driver.gotoRL(11);
                        break;
                    case TaxForm.RL24:
                        _driver.gotoRL(12);
                        break;
                    case TaxForm.RL31CG:
                        _driver.gotoRL(13);
                        break;
                    case TaxForm.RL30:
                        _driver.gotoRL(15);
                        break;
                    case TaxForm.RL5:
                        _driver.gotoRL(16);
                        break;
                    case TaxForm.RL18E:
                        _driver.gotoRL(97);
                        break;
                    case TaxForm.RL1E:
                        _driver.gotoRL(98);
                        break;
                    case TaxForm.RL3E:
                        _driver.gotoRL(99);
                        break;
                    case TaxForm.Wizard:
                        _driver.StartWizard();
                        break;
                    case TaxForm.Line104link:
                        _driver.ShowT1Line104();
                        break;
                    case TaxForm.TaxSlipLink:
                        _driver.ShowTslipForm(TaxForm.TaxSlipLink);
                        break;
                    case TaxForm.Line130link:
                        _driver.ShowT1Line130();
                        break;
                    case TaxForm.Line115link:
                        _driver.ShowT1Line115();
                        break;
                    case TaxForm.Line110link:
                        if(EngineManager.IsChecked(TaxForm.FORM_T1A_TABLE, T1A.BK)){
                            _driver.ShowT1Line6802();
                        }else if(EngineManager.IsLinkedReturns) {
                            gotoAssign(_driver, TaxForm.FORM_T1A_TABLE, TaxForm.Line110link);
                        }else{
                            _driver.AddTaxForm(TaxForm.Line110Form);
                        }
                        break;
                    #endregion

                    #region Universal Link Setups
                    // This and the other Show_ calls below go through T1AdditionalInputManager
                    // rather than the driver.
                    case TaxForm.FORM_T1163:
                        T1AdditionalInputManager.Show_T1163_L9896();
                        break;
                    case TaxForm.TP128ForForeignAchievement:
                        _driver.ShowCPT30();
                        break;
                    case TaxForm.TP128lineM:
                        T1AdditionalInputManager.Show_T1032LineM();
                        break;
                    case TaxForm.TP128Line25AGI:
                        T1AdditionalInputManager.Show_T777_Line25();
                        break;
                    case TaxForm.ForeignIncome:
                        T1AdditionalInputManager.Show_ForeignInc();
                        break;
                    // Both optimizer links need linked returns and otherwise show message 1100290.
                    // Capital gain deferral also needs CG0103 checked on T1A, and opens the
                    // optimizer with true.
                    case TaxForm.CapitalGainDeferralLink:
                        if(EngineManager.IsLinkedReturns) {
                            if(EngineManager.IsChecked(TaxForm.FORM_T1A_TABLE, T1A.CG0103)) {
                                _driver.ShowPensionOptimizer(true);
                            } else {
                                _driver.ShowError(TaxEngineNLS.ErrorMessage(MSGID.MSG_1100291));
                            }
                        } else {
                            _driver.ShowError(TaxEngineNLS.ErrorMessage(MSGID.MSG_1100290));
                        }
                        break;
                    case TaxForm.PensionIncomeSplittingLink:
                        if(EngineManager.IsLinkedReturns) {
                            // Pension splitting needs CG0301 checked and a positive BG amount, so
                            // a BG of 0 shows message 1100292; on success the optimizer opens with
                            // false.
                            if(EngineManager.IsChecked(TaxForm.FORM_T1A_TABLE, T1A.CG0301) &&  EngineManager.GetValue(TaxForm.FORM_T1A_TABLE, T1A.BG) > 0) {
                                _driver.ShowPensionOptimizer(false);
                            }else{
                                _driver.ShowError(TaxEngineNLS.ErrorMessage(MSGID.MSG_1100292));
                            }
                        } else {
                            _driver.ShowError(TaxEngineNLS.ErrorMessage(MSGID.MSG_1100290));
                        }
                        break;
                    case TaxForm.FS3ForLine207:
                        _driver.ShowT1Line207();
                        break;
                    case TaxForm.FS3ForLine256:
                        _driver.ShowT1Line256();
                        break;
                    case TaxForm.MedicalExpense:
                        _driver.ShowMedicaExp();
                        break;
                    case TaxForm.RRSPForm:
                        _driver.ShowRRSP();
                        break;
                    case TaxForm.DisabilityExpense:
                        T1AdditionalInputManager.Show_Line252();
                        break;
                    case TaxForm.DEPS:
                        _driver.ShowDEPS();
                        break;
                    case TaxForm.MovingExpensesForm:
                        _driver.ShowMovingExpenses();
                        break;
                    case TaxForm.T777Form:
                        _driver.ShowFT777();	
                        break;
                    case TaxForm.T776Form:
                        _driver.ShowFT776();
                        break;
                    case TaxForm.TP128Form:
                        _driver.ShowTP128();
                        break;
                    case TaxForm.T2042Form:
                        _driver.ShowFT2042();
                        break;
                    case TaxForm.ShowFT2124Input:
                        _driver.ShowFT2124(0);
                        break;
                    case TaxForm.ShowFT2124Expense:
                        _driver.ShowFT2124(6);
                        break;
                    case TaxForm.ShowFT2124Pricing:
                        _driver.ShowFT2124(12);
                        break;
                    case TaxForm.ShowFT2124Part2:
                        _driver.ShowFT2124(18);
                        break;
                    case TaxForm.ToggleDependant:
                        // A negative id means no dependant was picked, and nothing changes. A pick
                        // made without a component sender reports an internal error and leaves the
                        // method.
                        int personId = _driver.PickDependantId();
                        if(personId >= 0) {
                            TaxFormWinFormComponent comp79 = (sender as TaxFormWinFormComponent);
                            if(comp79 == null) {
                                _driver.ShowError("Internal Error", "Failed to signal dependant change", TaxEngineSeverity.ERROR);
                                return;
                            }
                            TaxFormBaseControlBindConverter.ToggleDependant(comp79, personId);
                        }
                        break;
                    case TaxForm.DisableDependant:
                        // Disabling needs only the clicked component and is skipped without a
                        // message when there is none.
                        TaxFormWinFormComponent comp80 = (sender as TaxFormWinFormComponent);
                        if(comp80 != null){
                            TaxFormBaseControlBindConverter.DisableDependant(comp80);
                        }
                        break;
                    case TaxForm.T778EarnedIncomeLink:
                        T1AdditionalInputManager.Show_T778EarnedIncome();
                        break;
                    case TaxForm.T1Line232Form:
                        T1AdditionalInputManager.Show_Line232();
                        break;
                    case TaxForm.T1Line251Form:
                        T1AdditionalInputManager.Show_Line251();
                        break;
                    case TaxForm.T1Line129Form:
                        T1AdditionalInputManager.Show_Line129();
                        break;
                    case TaxForm.DonationsForm:
                        _driver.ShowDonations();
                        break;
                    case TaxForm.TPSCode:
                        TaxFormWinFormComponent comp86 = (sender as TaxFormWinFormComponent);
                        // The TPS lookup keys the list by the component's RowId, while the NAICS
                        // lookup below uses its Row index.
                        _driver.ListSelection(ListSelectionType.TPS, comp86.TableName, comp86.ColumnName, comp86.RowId);
                        break;
                    case TaxForm.NAICSCode:
                        TaxFormWinFormComponent comp87 = (sender as TaxFormWinFormComponent);
                        _driver.ListSelection(ListSelectionType.NAICS, comp87.TableName, comp87.ColumnName, comp87.Row);
                        break;
                    case TaxForm.T1ForeignIncomeForm:
                        T1AdditionalInputManager.Show_ForeignInc();
                        break;
                    case TaxForm.T1ForeignBusIncomeForm:
                        T1AdditionalInputManager.Show_ForeignBInc();
                        break;
                    case TaxForm.ShowLogging:
                        _driver.ShowLogging();
                        break;
                    case TaxForm.PuorCapGainForm:
                        T1AdditionalInputManager.Show_PiorCapitalGains();
                        break;
                    case TaxForm.T1BusIncomeForm:
                        // These four links open a row-specific input for the clicked component's
                        // row, and do nothing when the sender is not a component.
                        TaxFormWinFormComponent comp92 = (sender as TaxFormWinFormComponent);
                        if(comp92 == null) break;
                        T1AdditionalInputManager.Show_BusInc(comp92.Row);
                        break;
                    case TaxForm.T1Line230Lk:
                        TaxFormWinFormComponent comp93 = (sender as TaxFormWinFormComponent);
                        if(comp93 == null) break;
                        T1AdditionalInputManager.Show_L8230(comp93.Row);
                        break;
                    case TaxForm.TP128Line246:
                        TaxFormWinFormComponent comp94 = (sender as TaxFormWinFormComponent);
                        if(comp94 == null) break;
                        T1AdditionalInputManager.Show_TP128L246(comp94.Row);
                        break;
                    case TaxForm.TP128Line346:
                        TaxFormWinFormComponent comp95 = (sender as TaxFormWinFormComponent);
                        if(comp95 == null) break;
                        T1AdditionalInputManager.Show_TP128L346(comp95.Row);
                        break;
                    case TaxForm.AlimonyForm:
                        T1AdditionalInputManager.Show_Line212();
                        break;
                    case TaxForm.T1_Line249_Up:
                        T1AdditionalInputManager.Show_Line249();
                        break;
                    case TaxForm.T936_Line11_Up:
                        T1AdditionalInputManager.Show_T936Line11();
                        break;
                    case TaxForm.T936_Line12_Up:
                        T1AdditionalInputManager.Show_T936Line12();
                        break;
                    case TaxForm.NL_InsertForm:
                        _driver.ShowNLInsert();
                        break;
                    case TaxForm.MaritalStatus:
                        _driver.MaritalStatusChange();
                        break;
                    case TaxForm.SpouseIncome:
                        // Both the spouse income dialog and the later refresh are skipped when T1C
                        // marks the return bankrupt with either of the two yes values.
                        bool shouldRefresh = true;
                        string statusValue = EngineManager.GetData(TaxForm.FORM_T1C_TABLE, T1C.Bankrupt).ToString();
                        if (statusValue.Equals(T1C.VALUE_Y) || statusValue.Equals(T1C.VALUE_YES))
                                shouldRefresh = false;
                        statusValue = EngineManager.GetData(TaxForm.FORM_MARITAL_TABLE, T1C.MaritalStatus).ToString();
                        // Only the common-law partner status value checked here opens the spouse
                        // income dialog; every other status goes straight to the refresh step.
                        if (statusValue.Equals(T1C.MaritalStatusValue.COMMON_LAW_PARTNER_2)) {
                            if (shouldRefresh) {
                                T1AdditionalInputManager.Show_SpouceInc();
                                // The dialog is shown again, after message 35729, for as long as
                                // L3007 stays zero and T1C_LN_42600_L12000 does not start with
                                // T1C_Line126_T2202_12000. The user cannot leave it until one of
                                // the two holds.
                                while (IsZero(EngineManager.GetValue(TaxForm.FORM_T1C_TABLE, T1C.L3007))
                                        && !EngineManager.GetData(TaxForm.FORM_T1C_TABLE, T1C.T1C_LN_42600_L12000).ToString().StartsWith(T1C.T1C_Line126_T2202_12000)) {
                                    _driver.ShowError(TaxEngineNLS.ErrorMessage(MSGID.MSG_35729));
                                    T1AdditionalInputManager.Show_SpouceInc();
                                }
                            }
                        }

                        // T1CSP is refreshed whenever the return is not bankrupt, whether or not
                        // the dialog was shown.
                        if (shouldRefresh)
                            EngineManager.RefreshTable(TaxForm.T1CSP_TABLE);
                        break;
                    case TaxForm.MBL6130Form:
                        _driver.ShowMBL6130();
                        break;
                    case TaxForm.TP1Line128:
                        _driver.ShowTP1Line128();
                        break;
                    case TaxForm.NetFile:
                        T1AdditionalInputManager.Show_Netfile5347();
                        break;
                    case TaxForm.ListSelection:
                        TaxFormWinFormComponent comp106 = (sender as TaxFormWinFormComponent);
                        // Generic list links show whichever help message gotoAssign picks for the
                        // clicked component's own table and column.
                        if(comp106 != null)
                            gotoAssign(_driver, comp106.TableName, comp106.ColumnName);
                        break;
                    case TaxForm.CodeFormLink:
                        // The code form link always passes the T1C table to gotoAssign, which maps
                        // it to the employment expenses message.
                        gotoAssign(_driver, TaxForm.FORM_T1C_TABLE, T1C.CPTRegion);
                        break;
                    case TaxForm.T1013UpLink:
                        T1AdditionalInputManager.Show_FS10Line1();
                        break;
                    case TaxForm.T1013T1GstLink:
                        T1AdditionalInputManager.Show_FS10Line3();
                        break;
                    case TaxForm.T1013ItcUpLink:
                        T1AdditionalInputManager.Show_FS10Line9();
                        break;
                    case TaxForm.T1013PeiUpLink:
                        T1AdditionalInputManager.Show_FS10Line379();
                        break;
                    case TaxForm.BCPensionForm:
                        T1AdditionalInputManager.Show_Line364();
                        break;
                    case TaxForm.SKSpp:
                        T1AdditionalInputManager.Show_SK_SPP();
                        break;
                    case TaxForm.L6835Form:
                        T1AdditionalInputManager.Show_L6835();
                        break;
                    case TaxForm.T2201ScBoxF:
                        TaxFormWinFormComponent comp115 = (sender as TaxFormWinFormComponent);
                        if (comp115 != null) {
                            // The clicked column decides what is filled in T2201ScBoxF. The
                            // address column copies province and postal code from T1C, the auto
                            // ruling number column imports the saved T1013 file, and the ID column
                            // asks the driver to file T1013.
                            if (comp115.ColumnName.Equals(TaxForm.FORM_T2201_COLUMN_Address)) {
                                EngineManager.SetData(TaxForm.T2201ScBoxF, TaxForm.FORM_T2201_COLUMN_Province,
                                                      EngineManager.GetData(TaxForm.FORM_T1C_TABLE, T1C.Part1_Address_Province));
                                EngineManager.SetData(TaxForm.T2201ScBoxF, TaxForm.FORM_T2201_COLUMN_PostCode,
                                                      EngineManager.GetData(TaxForm.FORM_T1C_TABLE, T1C.Part1_Address_PostalCode));
                            }
                            else if (comp115.ColumnName.Equals(TaxForm.ScBox.AutoRulingNumberColumn)) {
                                try {
                                    // The saved file is expected in the application's tax file
                                    // save directory under a fixed file name; when it is absent,
                                    // the click does nothing.
                                    string path = ApplicationStorage.TaxFileSaveDir + TaxForm.ScBox.T1013_FILE_NAME;
                                    if (System.IO.File.Exists(path)) {
                                        // DataTable.Clone copies only the T1013 schema, so ReadXml
                                        // loads the saved file into an empty table with matching
                                        // columns.
                                        DataTable t1013Table = EngineManager.DataCache.T1013.Clone();
                                        t1013Table.ReadXml(path);
                                        foreach(DataColumn col in t1013Table.Columns){
                                            // Identity, name, date, province, postal code and
                                            // highest-ID columns are not imported, so those values
                                            // on the current form are left as they are.
                                            if(
                                              col.ColumnName.Equals(ScBox.IDColumn.ColumnName) ||
                                              col.ColumnName.Equals(ScBox.NameColumn.ColumnName) ||
                                              col.ColumnName.Equals(ScBox.OriginalPartDateColumn.ColumnName) ||
                                              col.ColumnName.Equals(TaxForm.FORM_T2201_COLUMN_Province) ||
                                              col.ColumnName.Equals(TaxForm.FORM_T2201_COLUMN_PostCode) ||
                                              col.ColumnName.Equals(ScBox.HighestFedID.ColumnName))
                                              continue;

                                            // Only the first row of the file is used, and null
                                            // cells are skipped so they do not blank current
                                            // values. A file with no rows throws on Rows[0], and
                                            // that exception is swallowed below, like any read or
                                            // parse error.
                                            if(t1013Table.Rows[0].IsNull(col.ColumnName)) continue;
                                            EngineManager.SetData(TaxForm.T2201ScBoxF, col.ColumnName,
                                                                  t1013Table.Rows[0][col.ColumnName]);
                                        }
                                    }

                                }
                                catch (Exception) { }
                            } else if(comp115.ColumnName.Equals(ScBox.IDColumn.ColumnName)) {
                                _driver.FileT1013();
                            }
                        }
                        break;
                    case TaxForm.OntarioONBenfitLK:
                        _driver.ShowOntarioONBENHelp();
                        break;
                    case TaxForm.LR18Pr30LK:
                        HandleLR18Pr30(_driver);
                        break;
                    case TaxForm.TsmpButton:
                        _driver.HandleTSLIPButton(sender);
                        break;
                    case TaxForm.Lines117and118:
                        if (EngineManager.GetValue(TaxForm.FORM_t1163_TABLE, TaxForm.t1163.line179) > 0 ||
                            EngineManager.GetValue(TaxForm.FORM_t1163A_TABLE, TaxForm.t1163.line161) > 0)
                            _driver.AddTaxForm(TaxForm.FORM_t1163_TABLE);
                        else
                            _driver.AddTaxForm(TaxForm.Lines117and118);
                        break;
                    case TaxForm.AssetWindow:
                        _driver.ShowLRCodes();
                        break;
                    case TaxForm.PrintForm:
                        // Printing needs a button sender and uses its table and column to choose
                        // what to print; any other sender does nothing.
                        TaxFormBaseButton submitButton = (sender as TaxFormBaseButton);
                        if (submitButton != null) {
                            _driver.PrintForm(submitButton.TableName, submitButton.ColumnName);
                        }
                        break;
                    case TaxForm.T1135AT:
                        TaxFormBaseButton t1135_a = (sender as TaxFormBaseButton);
                        _driver.ShowT1135_AT(t1135_a.ColumnName);
                        break;
                    #endregion
                    default:
                        // Unmatched names go first to the shared additional-input handler; only
                        // when it returns false does the driver add a form named by toForm.
                        if(!T1AdditionalInputManager.ShowAdditionalInfo(toForm))        //New Button universal handling
                            _driver.AddTaxForm(toForm);
                        break;
            }
        }

        /// <summary>
        /// Builds the help text for the disability-related link by appending one message for each
        /// condition that holds for the current return, each wrapped in LINEFEED and LINE_APPEND.
        /// The text is shown under a T2201 title, in French or English. When no condition holds, a
        /// language-specific default replaces the empty text.
        /// </summary>
        private static void HandleLR18Pr30(IFormLinkDriver _driver) {
            // Reads the current engine manager directly, the same value the EngineManager property
            // returns.
            TaxEngineManager engineMgr = TaxApplication.CurrentEngineManager;
            FS1ARow fs1aRow = engineMgr.DataCache.FS1A.Rows[0] as FS1ARow;

            bool isLinked = engineMgr.IsLinkedReturns;
            TaxEngineManager spouseMgr = null;
            if (isLinked)
                spouseMgr = engineMgr.SpouseEngineMgr;

            double T1C_30 = engineMgr.GetValue(TaxForm.FORM_FS1A_TABLE, T1C.Amount_Claimed);
            double T1C_42 = engineMgr.GetValue(TaxForm.FORM_T1C_TABLE, T1C.L3007);
            
            bool F2201PartA = engineMgr.IsChecked(TaxForm.FORM_T2201_TABLE, T1C.F2201CBox);
            // The spouse check short-circuits on isLinked, so spouseMgr, which stays null for an
            // unlinked return, is never dereferenced.
            bool F2201PartA_Spouse = isLinked && spouseMgr.IsChecked(TaxForm.FORM_T2201_TABLE, T1C.F2201CBox);

            string help_form_name = string.Empty;
            string help_text = string.Empty;

            // Only French switches the title and default text; every other language gets the
            // English strings.
            bool isFrench = TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH;
            if (!isFrench)
                help_form_name = "T2201 Disability Tax Credit Certificate";
            else {
                help_form_name = help_form_name = "T2201 Certificat relatif aux crédits d'impôt pour invalidité";
            }

            if (isLinked) {
                // On linked returns, the spouse message is added when Amount_Claimed is below
                // L3007 and the spouse's F2201CBox is unchecked. For example, 0 against 500 adds
                // it unless the spouse box is set.
                if (T1C_30 < T1C_42 && !F2201PartA_Spouse) {
                    help_text += LINEFEED;
                    help_text += TaxEngineNLS.ErrorMessage(MSGID.MSG_1100295);
                    help_text += LINE_APPEND;
                }

            }

            // The remaining checks are independent of each other, so several messages can stack,
            // in the order written here.
            if (engineMgr.IsChecked(TaxForm.FORM_T1A_TABLE, T1A.CG0103)) {
                help_text += LINEFEED;
                help_text += TaxEngineNLS.ErrorMessage(MSGID.MSG_1100296);
                help_text += LINE_APPEND;
            }
            if (F2201PartA) {
                help_text += LINEFEED;
                help_text += TaxEngineNLS.ErrorMessage(MSGID.MSG_1100297);
                help_text += LINE_APPEND;   
            }
            if (!engineMgr.IsMaried) {
                help_text += LINEFEED;
                help_text += TaxEngineNLS.ErrorMessage(MSGID.MSG_1100298);
                help_text += LINE_APPEND;
            }
            if (engineMgr.IsBankrupt) {
                help_text += LINEFEED;
                help_text += TaxEngineNLS.ErrorMessage(MSGID.MSG_1100299);
                help_text += LINE_APPEND;
            }
            if (engineMgr.IsChecked(T1.ID, T1C.OptOutCharity)) {
                help_text += LINEFEED;
                help_text += TaxEngineNLS.ErrorMessage(MSGID.MSG_1100300);
                help_text += LINE_APPEND;
            }
            if (!engineMgr.IsChecked(TaxForm.FORM_T2201_TABLE, T1C.F2201PartB)) {
                help_text += LINEFEED;
                help_text += TaxEngineNLS.ErrorMessage(MSGID.MSG_1100301);
                help_text += LINE_APPEND;
            }
            if (engineMgr.GetValue(TaxForm.FORM_OAS_TABLE, T1C.F2201AoAS) > 0) {
                help_text += LINEFEED;
                help_text += TaxEngineNLS.ErrorMessage(MSGID.MSG_1100302);
                help_text += LINE_APPEND;
            }
            // With nothing appended, the default is chosen by language: message 1101421 for
            // French, 1100303 otherwise.
            if (help_text.Length == 0)
                help_text = isFrench ? TaxEngineNLS.ErrorMessage(MSGID.MSG_1101421) : TaxEngineNLS.ErrorMessage(MSGID.MSG_1100303);

            _driver.ShowHelpMessage(help_form_name, help_text);
        }

        /// <summary>
        /// Shows the refusal of the political contribution credit on marital status grounds.
        /// gotoAssign reaches it only for the T1 table with the LINE244_RESULT column.
        /// </summary>
        private static void ShowHelpMEssage_CPT(IFormLinkDriver _driver) {
            string title = string.Empty;
            string message = string.Empty;
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH) {
                title = "CPT30 - Résultat refusé";
                message = "Vous n'êtes pas admissible à recevoir le crédit politique fédéral car votre état matrimonial (situation au moment de rédaction) n'est ni \"Célibataire\" ? ni \"Veuf/Veuve\" ? ni \"Divorcé(e)\" ? ni \"Séparé(e)\" ?.";
            } else {
                title = "CPT30 - Credit for political contributions (2012 and later years)";
                message = "You cannot claim the federal political contribution credit because your current marital status is not single, widowed, separated or divorced.";
            }
            _driver.ShowHelpMessage(title, message);
        }

        private static void ShowHelpMEssage_Tp1Result(IFormLinkDriver _driver) {
            string title = string.Empty;
            string message = string.Empty;
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH) {
                title = "Calculateur sur le revenu net des affaires – T1 (TP-80 / TP-81.10 / TP-80-1)";
                message = "Le formulaire est invalide parce que vous habitez en Colombie-Britannique. Vous devriez utiliser le formulaire BC428 pour calculer votre impôt net.";
            } else {
                title = "Business net income calculator (T1) (TP-80 /TP-81.10 / TP-80-1)";
                message = "This form is not valid because you live in British Columbia. You should use BC428 form to calculate your net tax.";
            }
            _driver.ShowHelpMessage(title, message);
        }

        /// <summary>
        /// Shows the T2201 prerequisite note; gotoAssign reaches it for the TP1 table.
        /// </summary>
        private static void ShowHelpMessageT2201(IFormLinkDriver _driver) {
            string title = string.Empty;
            string message = string.Empty;
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH) {
                title = "T2201 Certificat relatif aux crédits d'impôt pour invalidité";
                message = "Cette fonctionnalité exige que vous remplissiez le T2201 afin de demander le crédit d'impôt pour invalidité. Ce formulaire peut être saisi dans l'auto-cotisation la plus riche pour le couple qui profitera probablement davantage de ce crédit.";
            } else {
                title = "T2201 Disability Tax Credit Certificate";
                message = "This function requires you to fill the certificate to apply for the disability tax credit. This form can be entered in the higher income spouse return which will likely benefit more from this credit.";
            }
            _driver.ShowHelpMessage(title, message);
        }

        /// <summary>
        /// Shows the T1135 reminder under the BENVOL title; gotoAssign reaches it for the FS3
        /// table.
        /// </summary>
        private static void ShowHelpMessageBenvol(IFormLinkDriver _driver) {
            string title = string.Empty;
            string message = string.Empty;
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH) {
                title = "BENVOL";
                message = "Vous devez remplir le formulaire sur la déclaration des fonds de pension (T1135) dans cette déclaration, si votre spouse vous a remplacé dans son auto-cotisation.";
            } else {
                title = "BENVOL";
                message = "You should fill the pension fund reporting form (T1135) in this return, if your spouse has submitted one in his/her submission";
            }
            _driver.ShowHelpMessage(title, message);
        }

        /// <summary>
        /// Shows the note that the view appears after confirming; gotoAssign reaches it for the
        /// table name taken from T1A.T1A_TABLE.
        /// </summary>
        private static void ShowHelpMessageTables(IFormLinkDriver _driver) {
            string title = string.Empty;
            string message = string.Empty;
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH) {
                title = "Tableaux";
                message = "Vous verrez cette vue après avoir confirmé l'opération.";
            } else {
                title = "Tables";
                message = "You will see the view after you confirm the operation.";
            }
            _driver.ShowHelpMessage(title, message);
        }

        /// <summary>
        /// Shows the note about the employment expenses box; gotoAssign reaches it for the T1C
        /// table, which covers the code form link.
        /// </summary>
        private static void ShowHelpMessageEmploymentExpenses(IFormLinkDriver _driver) {
            string title = string.Empty;
            string message = string.Empty;
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH) {
                title = "Frais d'emploi";
                message = "Cette fonctionnalité n'est activée que lorsque vous retirez la case \"Sous contrat n'ayant pas droit aux frais d'emploi\".";
            } else {
                title = "Employement Expenses";
                message = "This function will only be enabled when you uncheck the box labelled with \"Employed under contract who has no right to Employment expenses\".";
            }
            _driver.ShowHelpMessage(title, message);
        }

        /// <summary>
        /// Maps a table and column to one of the help messages. Only the table name matters, except
        /// for the T1 case, which also needs the LINE244_RESULT column. Any other table or column
        /// shows nothing.
        /// </summary>
        private static void gotoAssign(IFormLinkDriver _driver, string tableName, string columnName) {
            switch(tableName) {
                case T1.ID:
                    if(T1.LINE244_RESULT.Equals(columnName)) {
                        ShowHelpMEssage_CPT(_driver);
                    }
                    break;
                case TaxForm.FORM_T1A_TABLE:
                    ShowHelpMEssage_Tp1Result(_driver);
                    break;
                case TP1.ID:
                    ShowHelpMessageT2201(_driver);
                    break;
                case FS3.TABLE_NAME:
                    ShowHelpMessageBenvol(_driver);
                    break;
                case T1A.T1A_TABLE:
                    ShowHelpMessageTables(_driver);
                    break;
                case TaxForm.FORM_T1C_TABLE:
                    ShowHelpMessageEmploymentExpenses(_driver);
                    break;
            }
        }
    }
}
