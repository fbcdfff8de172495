/*
 * Builds the list of advisory netfile warnings for the current return by running a long, fixed
 * sequence of independent checks over this return's tables and rows and, when returns are linked,
 * over the spouse's return read through engMgr. Each check that fires appends one localized
 * message from TaxEngineNLS, so messages come out in the order the checks appear. Most checks read
 * single values through GetValue, GetMultiValue or the typed row fields and test them with Zero,
 * Nzero, ZeroDol or NzeroDol. The same partial class also exposes a static IsMAC flag backed by
 * the static field R, and TED_XSD, which builds a schema set from embedded resources.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Linq;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Base class for the Tax form processor. Each province processor should inherit from this class. 
    /// Every Tax form processor in TaxEngine should inherit from this general identical interface.
    /// </summary>
    public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface
    {
        /// <summary>
        /// Collects the netfile warnings for the current return.
        /// </summary>
        /// <returns>Combined messages from all layer</returns>
        /// <example>
        /// StringCollection netwarnings = taxProcessorObj.GetNetfileWarnings();
        /// </example>
        public StringCollection GetNetfileWarnings()
        {
            // Every check below adds to this collection and the same object is returned at the
            // end; nothing here clears it first.
            StringCollection netfileWarnings = this.NetfileWarnings;
            
            // The cast to int truncates, so a value of 1.9 becomes 1 and does not fire; the value
            // must reach at least 2.
            if ((int)GetValue(US.TBL_NETINCOME, US.ROW_NETINCOME.COL_LINE_235) > 1)
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.MINIMUM_TAX));

            // Null is tested first so that ForeignProperty is only read when the column actually
            // holds a value.
            if (!userIncome.IsForeignPropertyNull())
            {
                if (userIncome.ForeignProperty.Equals(US.OPT_Y))
                {
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.ForeignPropYes));
                }
            }

            // Fires when the T5 amount column reads nonzero while the code column reads zero,
            // meaning an amount was entered without its code.
            if (Nzero(GetMultiValue(US.TBL_T5_SLIP, US.ROW_T5_SLIP.COL_AMOUNT)) == true)
            {
                if (Zero(GetMultiValue(US.TBL_T5_SLIP, US.ROW_T5_SLIP.COL_CODE)) == true)
                {
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.AGENCY_INC_NO_CODE));
                }
            }

            // When YX is set, the married branch is skipped, so at most one of the two UCCB
            // messages can be added.
            if(this.YX)
            {                
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.UCCB_NOT_PROVIDED));
            }
            else if(IsMaried == true)
            {
                // The spouse message needs all three conditions: married, spouse UCCB zero, and
                // PromptForSPUCCB set.
                if (Zero(userInfo.SpouceUCCB) == true)
                {
                    if (this.PromptForSPUCCB == true)
                    {
                        netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.SPOUSE_UCCB_NOT_PROVIDED));  
                    }
                }
            }
            
            // The newcomer checks run only when the header postal code has at least four
            // characters. Each nonzero line adds its own message and passes its column id, so up
            // to six messages can come from this block; for example, Line113 and Line119 nonzero
            // give two.
            if (GetString(US.TBL_HEADER, US.ROW_HEADER.COL_POSTAL_CODE).Length >= 4)
            {
                if(Nzero(userIncome.Line113) == true)
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage1(MSGID.NewComerPartialInc, US.ROW_USER_INCOME.COL_LINE_113));
                if (Nzero(userIncome.Line114) == true)
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage1(MSGID.NewComerPartialInc, US.ROW_USER_INCOME.COL_LINE_114));
                if (Nzero(userIncome.Line115) == true)
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage1(MSGID.NewComerPartialInc, US.ROW_USER_INCOME.COL_LINE_115));
                if (Nzero(userIncome.Line119) == true)
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage1(MSGID.NewComerPartialInc, US.ROW_USER_INCOME.COL_LINE_119));
                if (Nzero(userIncome.Line126) == true)
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage1(MSGID.NewComerPartialInc, US.ROW_USER_INCOME.COL_LINE_126));
                if (Nzero(userIncome.Line129) == true)
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage1(MSGID.NewComerPartialInc, US.ROW_USER_INCOME.COL_LINE_129));
            }
            
            if (IsMaried)
            {
                // spouceBoarding stays 0 unless the returns are linked, so for an unlinked return
                // the spouse net income is compared unadjusted.
                double spouceBoarding = 0;
                // This return's adjustment before Line117 is added: (Line214 − Line235) + Line145.
                double curLine236 = Sub(userNetIncome.Line214, userNetIncome.Line235) + userIncome.Line145;

                if (engMgr.IsLinkedReturns == true)
                {
                    // The spouse's adjustment is read from the spouse return by SpouseReturnId:
                    // (Line214 − Line232) + Line117.
                    spouceBoarding = Sub(engMgr.GetValue(engMgr.SpouseReturnId, US.TBL_NETINCOME, US.ROW_NETINCOME.COL_LINE_214), engMgr.GetValue(engMgr.SpouseReturnId, US.TBL_NETINCOME, US.ROW_NETINCOME.COL_LINE_232)) +
                              engMgr.GetValue(engMgr.SpouseReturnId, US.TBL_USER_INCOME, US.ROW_USER_INCOME.COL_LINE_117);
                }

                if(Nzero(userIncome.Line145) == true)
                {
                    // Compares adjusted incomes. For example, with Line236 = 40000, Line214 =
                    // 1000, Line235 = 0 and Line145 = 500, curLine236 is 1500 and this side is
                    // 38500; an unlinked spouse net income of 45000 is greater, so the warning is
                    // added.
                    if (userInfo.SpouceNetIncome - spouceBoarding > (userNetIncome.Line236 - curLine236))
                    {
                        netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.F145_NOT_ON_Higher_INC));
                    }
                }

                // Line117 is added only after the Line145 check, so that check uses a figure
                // without it while the UCCB check below includes it; moving this line would change
                // both results.
                curLine236 += userIncome.Line117;

                // The spouse's UCCB is folded into the spouse adjustment only for linked returns.
                if (engMgr.IsLinkedReturns == true)                
                    spouceBoarding += userInfo.SpouceUCCB;                
                
                // Fires in either direction: this return reports Line117 while the spouse's
                // adjusted income is lower, or the spouse reports UCCB while the spouse's adjusted
                // income is higher.
                if ((Nzero(userIncome.Line117) == true && userInfo.SpouceNetIncome - spouceBoarding < userNetIncome.Line236 - curLine236) ||
                    (Nzero(userInfo.SpouceUCCB) == true && userInfo.SpouceNetIncome - spouceBoarding > userNetIncome.Line236 - curLine236))
                {
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.UCCB_NOT_ON_LOWER_INC));
                }

                // Both conditions are needed: Line364 above 10, and this return's Line236 more
                // than 1000 below the spouse's net income.
                if (userFederalTax.Line364 > 10)
                {
                    if (userNetIncome.Line236 < userInfo.SpouceNetIncome - 1000)
                    {
                        netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.SpouseLine236));
                    }
                }
            }
            
            if (Zero(userNetFederalTax.Line420) == true)
            {
                if (Nzero(userFederalTax.Line319) == true)
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.Line319NotNeeded));

                if (Nzero(userFederalTax.Line324) == true)
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.Line324NotNeeded));
            }
            
            // The summary type is read at index 6, and both values must be nonzero.
            if (Nzero(GetValue(US.TBL_T3_SLIP, US.ROW_T3_SLIP.COL_BOX_23_CAP_COL)) == true)
            {
                if (Nzero(GetValue(US.TBL_SUMMARY, US.ROW_SUMMARY.COL_TYPE, 6)) == true)
                {
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_3));
                }
            }
            

            // Compares against the value UserAge returns for this return.
            if (UserAge() < 5)
            {
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.AGE_WARNING));
            }         
            if (Nzero(GetMultiValue(US.TBL_OTHER_INCOME, US.ROW_OTHER_INCOME.COL_AMOUNT)) == true)
            {
                if (Zero(GetMultiValue(US.TBL_OTHER_INCOME, US.ROW_OTHER_INCOME.COL_CODE)) == true)
                {
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_9));
                }
            }
            
            // Needs Line115 nonzero, the T1032 share box unchecked, and a married filer.
            if (Nzero(userIncome.Line115) == true)
            {
                if (IsChecked(US.TBL_T1032, US.ROW_T1032.COL_SHARE) == false && IsMaried == true)
                {
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.SavingT1032));
                }
            }

            // This check only runs for the EFILE_PLUS product version.
            if (TaxApplication.ProductVersion == ProductVersionType.EFILE_PLUS)
            {
                if (Nzero(userIncome.Line121) == true)
                {
                    if (IsChecked(Netfile, US.ROW_NETFILE.COL_L5351) == false)
                    {
                        netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_5));
                    }
                }
            }
            
            if (NzeroDol(userIncome.Line125) == true)
            {
                netfileWarnings.Add((TaxEngineNLS.ErrorMessage(MSGID.DisabilityClaimWarning125)));
            }

            // The Line152 message is an else branch, so it is added only when Line316 tests zero
            // in dollars.
            if (NzeroDol(userFederalTax.Line316) == true)
            {               
                netfileWarnings.Add((TaxEngineNLS.ErrorMessage(MSGID.DisabilityClaimWarning316)));
            }
            else if (NzeroDol(userIncome.Line152) == true)
            {
                netfileWarnings.Add((TaxEngineNLS.ErrorMessage(MSGID.DisabilityLine152_316)));
            }
            
            // Read by rowId from the cache; the same index is used for the FS6 row further down.
            TaxDataRep.UserSchedule11Row schedule11Row = engMgr.DataCache.UserSchedule11.Rows[rowId] as TaxDataRep.UserSchedule11Row;

            if (Nzero(GetValue(US.TBL_T4_SLIP, US.ROW_T4_SLIP.COL_STATE_PROV_CODE_IGNORED)) == true)
            {
                if (Zero(GetValue(US.TBL_T4_SLIP, US.ROW_T4_SLIP.COL_PENSION_INC)) == true)
                {
                    if (schedule11Row.Line6_1 != 0 || schedule11Row.Line3_1 != 0)
                    {
                        netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.T778_S11));
                    }
                }
            }
            
           
            // An index loop is used because rIndex is passed to engMgr.GetString to read DOB and
            // category from the same dependant row.
            for (int rIndex = 0; rIndex < engMgr.DataCache.Dependant.Rows.Count; rIndex++)
            {
                TaxDataRep.DependantRow Dependant = engMgr.DataCache.Dependant.Rows[rIndex] as TaxDataRep.DependantRow;

                if (Dependant == null)
                    continue;

                // Any exception raised while checking one dependant is discarded and the loop
                // moves on to the next dependant.
                try
                {
                    if (!Dependant.IsMedClmNull())
                    {
                        if (Dependant.MedClm.Equals(US.OPT_Y) == true)
                        {
                            // A dependant only counts when MedClm equals OPT_Y and Line331 is
                            // nonzero in dollars.
                            if (NzeroDol(userFederalTax.Line331) == true)
                            {
                                String dob = engMgr.GetString(US.TBL_DEPEND, US.ROW_DEPEND.COL_DOB, rIndex);
                                int age = 0;

                                // A DOB of eight characters has its first four parsed as a year,
                                // and age becomes TAX_YEAR minus that year. If the length differs
                                // or the parse fails, TryParse leaves age at 0, so the dependant
                                // is treated as under 18.
                                if (dob.Length == 8)
                                {
                                    if (int.TryParse(dob.Substring(0, 4), out age) == true)
                                    {
                                        age = TaxEngineManager.TAX_YEAR - age;
                                    }
                                }

                                if (age < 18)
                                {
                                    bool bError = false;
                                    // Only the listed categories set bError; any other category
                                    // string produces no message even when the age is under 18.
                                    switch (engMgr.GetString(US.TBL_DEPEND, US.ROW_DEPEND.COL_CATEGORY, rIndex))
                                    {
                                        case US.OPT_DEP_CHILD:
                                        case US.OPT_DEP_CHILD_18_21:
                                        case US.OPT_DEP_BROTER:
                                        case US.OPT_DEP_BROTHER_18:
                                        case US.OPT_DEP_SISTER:
                                        case US.OPT_DEP_SISTER_18:
                                        case US.OPT_DEP_GC:
                                        case US.OPT_DEP_ONLY_FAMILY_GC:
                                        case US.OPT_DEP_GC_18:
                                            bError = true;
                                            break;
                                    }

                                    if (bError == true)
                                    {
                                        // One message is added for each matching dependant, so two
                                        // qualifying children give two identical entries.
                                        netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.DEPEND331LS18));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception) { }
            }

            // The loop stops at the first row that qualifies, so this message is added at most
            // once. Example: board 5 and exp 600 exceed 100 × 5 = 500, so it fires.
            foreach (DataRow row in engMgr.DataCache.DependExp.Rows)
            {
                TaxDataRep.DependExpRow dependentExpense = row as TaxDataRep.DependExpRow;

                // Both columns are tested for null before their typed values are read.
                if (!dependentExpense.IsboardNull())
                {
                    if (!dependentExpense.IsexpNull())
                    {
                        if (dependentExpense.board > 0)
                        {
                            if (dependentExpense.exp > (100 * dependentExpense.board))
                            {
                                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.DEPENDBORDING_INC));
                                break;
                            }
                        }
                    }
                }
            }

            if (NzeroDol(GetValue(US.TBL_T3_SLIP, US.ROW_T3_SLIP.COL_BOX_42_CAP_GAINS_ELIG)))
            {
                netfileWarnings.Add((TaxEngineNLS.ErrorMessage(MSGID.T3Box42)));
            }

            if (NzeroDol(userFederalTax.Line318) == true)
            {              
                netfileWarnings.Add((TaxEngineNLS.ErrorMessage(MSGID.DisabilityClaimWarning318)));
            }
            
            // When the T1032 share box is checked, a zero shared amount gives one message. For
            // linked returns with a valid spouse id (not −1), a mismatch with the spouse's shared
            // amount under DblEqual gives another.
            if (IsChecked(US.TBL_T1032, US.ROW_T1032.COL_SHARE) == true)
            {
                if (Zero(GetValue(US.TBL_T1032, US.ROW_T1032.COL_LINE_22_SHARED_AMT)) == true)
                {
                    netfileWarnings.Add((TaxEngineNLS.ErrorMessage(MSGID.T1032L6804)));
                }

                if (engMgr.IsLinkedReturns == true)
                {
                    int spouseId = engMgr.SpouseReturnId;

                    if (spouseId != -1)
                    {
                        double spouceValue = engMgr.GetValue(spouseId, US.TBL_T1032, US.ROW_T1032.COL_LINE_22_SHARED_AMT);

                        if (DblEqual(spouceValue, GetValue(US.TBL_T1032, US.ROW_T1032.COL_LINE_22_SHARED_AMT)) == false)
                        {
                            netfileWarnings.Add((TaxEngineNLS.ErrorMessage(MSGID.T1032L6804LNK)));
                        }
                    }
                }
            }
            
            // Needs T4A box 50 to be zero in dollars, box 16 to be nonzero, and a province other
            // than OPT_ON.
            if (ZeroDol(GetMultiValue(US.TBL_T4A_SLIP, US.ROW_T4A_SLIP.COL_PREMIUM_BOX_50)) == true)
            {
                if (NzeroDol(GetMultiValue(US.TBL_T4A_SLIP, US.ROW_T4A_SLIP.COL_PENSION_BOX_16)) == true)
                {
                    if (ProvSymbol.Equals(US.OPT_ON) == false)
                    {
                        netfileWarnings.Add((TaxEngineNLS.ErrorMessage
                        (MSGID.ERROR_31_1)));
                    }
                }
            }
            
            // Fires when L5349 is nonzero but below 1% of L5350. For example, with L5350 = 10000
            // the threshold is 100, so L5349 = 50 warns.
            if (ProvSymbol.Equals(US.OPT_ON) == false)
            {
                if (Nzero(Netfile.L5349) == true)
                {
                    if (Netfile.L5349 < (Netfile.L5350) * 0.01)
                    {
                        netfileWarnings.Add((TaxEngineNLS.ErrorMessage(MSGID.F5349_F5350)));
                    }
                }
            }
            
            if (Nzero(GetValue(US.TBL_T1M, US.ROW_T1M.COL_LINE_3_ELIG_LOSS, 0)) == true ||
                Nzero(GetValue(US.TBL_T1M, US.ROW_T1M.COL_LINE_2_REMS_TAX, 0)) == true)
            {
                if (Zero(GetValue(US.TBL_T1M, US.ROW_T1M.COL_LINE_9_EI_ON_REMS, 0)) == true)
                {
                    netfileWarnings.Add((TaxEngineNLS.ErrorMessage(MSGID.T1MNotCompleted)));
                }
            }
            
            // Inside this block the age test already holds, so the combined condition below
            // depends only on qInc being 3 or less or the FS6 incarceration box being checked,
            // together with L5424 being unchecked.
            if (UserAge() >= 19)
            {
                if (IsChecked(US.TBL_S7, US.ROW_S7.COL_RECORD_OF_EMPLOYMENT) == false)
                {
                    // Only reached when the S7 record-of-employment box is unchecked and Line236
                    // is below 24500.
                    if (userNetIncome.Line236 < 24500)
                    {
                        TaxDataRep.FS6Row s6UIDataRow = engMgr.DataCache.FS6.Rows[rowId] as TaxDataRep.FS6Row;
                        bool iserror = false;
                        int qInc = GetInt(US.TBL_QUESTN, US.ROW_QUESTN.COL_Q_INCARCERATION);

                        if (((UserAge() >= 19 || IsMaried == true) && (qInc <= 3 || IsChecked(s6UIDataRow, US.ROW_UI.COL_INCARCERATION) == true))
                            && (IsChecked(Netfile, US.ROW_NETFILE.COL_L5424) == false))
                        {
                            iserror = true;
                        }
                        else
                        {
                            iserror = false;
                        }

                        if (iserror)
                        {
                            netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.SavingS6));
                        }
                    }
                }
            }

            if (HasSelfEmployment)
            {
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_6));
            }

            // Two age brackets: under 65 with any other-income code, or under 60 with the UNDER60
            // column; either one adds the same single message.
            if ((UserAge() < 65 && Nzero(GetMultiValue(US.TBL_OTHERINCDEDU, US.ROW_OTHERINCDEDU.COL_CODE))) ||
                (UserAge() < 60 && Nzero(GetMultiValue(US.TBL_OTHERINCDEDU, US.ROW_OTHERINCDEDU.COL_UNDER60))))
            {
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_7));
            }
            
            if (Nzero(userIncome.Line141) == true)
            {
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_8));
            }
            
            // Line221 also drives WARNING_13 below, so a nonzero Line221 can produce both messages
            // when L9913 is 0.
            if (Nzero(userNetIncome.Line221) == true)
            {
                if (Netfile.L9913 == 0)
                {
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_10));
                }
            }

            // Applies to a filer who is not married and has Line303 and Line305 both zero.
            if (IsMaried == false)
            {
                
                if (Zero(userFederalTax.Line303) == true)
                {
                    if (Zero(userFederalTax.Line305) == true)
                    {
                        int depCount = 0;
                        // Counts dependants that have both DOB and first name; a single such
                        // dependant is enough to add the message.
                        foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
                        {
                            TaxDataRep.DependantRow dependantRow = row as TaxDataRep.DependantRow;

                            if (row == null)
                                continue;

                            if (dependantRow.IsdobNull() == false && dependantRow.IsfnameNull() == false)
                            {
                                depCount++;
                            }
                        }

                        if (depCount != 0)
                        {
                            netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.EligDependSaving));
                        }
                    }
                }            
            }
            
            // This overload takes the cached T4 table directly instead of a table id.
            if (Nzero(GetMultiValue(engMgr.DataCache.T4, US.ROW_T4_SLIP.COL_OTHER_TAXABLE)) == true)
            {
                if (Zero(GetValue(US.TBL_S7, US.ROW_S7.COL_LINE_565_APPREN)) == true)
                {
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.S7Transfers));
                }
            }

            
            if (Nzero(userIncome.Line122) == true)
            {
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_11));
            }
            
            if (Nzero(userIncome.Line126) == true)
            {
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_12));
            }
            
            if (Nzero(userNetIncome.Line221) == true)
            {
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_13));
            }
            
            if (Nzero(userNetIncome.Line224) == true)
            {
                if (Zero(GetValue(US.TBL_USER_INFO, US.ROW_USER_INFO.COL_MONTH_ON_ASSIST)) == true)
                {
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_14));
                }
            }

            if (Nzero(userNetIncome.Line232) == true)
            {
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_15));
            }
            
            // Outside OPT_ON, fires when exactly one of Line364 and the medical expenses column is
            // nonzero and the other is zero.
            if (ProvSymbol.Equals(US.OPT_ON) == false)
            {
                if ((Nzero(GetValue(US.TBL_USER_FEDERALTAX, US.ROW_USER_FEDERALTAX.COL_LINE_364)) == true &&
                    Zero(GetValue(US.TBL_USER_INCOME, US.ROW_USER_INCOME.COL_MED_EXPENSES)) == true) ||
                    (Zero(GetValue(US.TBL_USER_FEDERALTAX, US.ROW_USER_FEDERALTAX.COL_LINE_364)) == true &&
                    Nzero(GetValue(US.TBL_USER_INCOME, US.ROW_USER_INCOME.COL_MED_EXPENSES)) == true))
                {
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_16));
                }
            }
            
            // Line130 nonzero with either the T2200 description or the study area left zero.
            if (Nzero(userIncome.Line130) == true)
            {
                if (Zero(GetValue(US.TBL_T2200, US.ROW_T2200.COL_DESCRIPTION)) == true ||
                    Zero(GetValue(US.TBL_T2200, US.ROW_T2200.COL_STUDY_AREA)) == true)
                {
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_21));
                }
            }
            
            // The fitness and arts checks below both fire only for a married filer whose returns
            // are not linked.
            if (Nzero(userFederalTax.Line365) == true)
            {
                if (IsMaried == true)
                {
                    if (engMgr.IsLinkedReturns == false)
                    {
                        netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.FitnessClaimed));
                    }
                }
            }

            if (Nzero(userFederalTax.Line370) == true)
            {
                if (IsMaried == true)
                {
                    if (engMgr.IsLinkedReturns == false)
                    {
                        netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.ArtsClaimed));
                    }
                }
            }
            // For linked returns, the spouse net income stored on this return must be nonzero in
            // dollars.
            if (engMgr.IsLinkedReturns == true)
            {
                if (ZeroDol(userInfo.SpouceNetIncome) == true)
                {
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.LinkSpouceNetIncome));
                }
            }
            
            // Fires when exactly one of the T2202 and user-income tuition exemption values is
            // nonzero, and only outside OPT_ON.
            if ((Nzero(GetValue(US.TBL_T2202, US.ROW_T2202.COL_TUITION_EXEMPTION)) == true && 
                Zero(GetValue(US.TBL_USER_INCOME, US.ROW_USER_INCOME.COL_TUITION_EXEMPTION)) == true) ||
                (Zero(GetValue(US.TBL_T2202, US.ROW_T2202.COL_TUITION_EXEMPTION)) == true
                && Nzero(GetValue(US.TBL_USER_INCOME, US.ROW_USER_INCOME.COL_TUITION_EXEMPTION)) == true))
            {
                if (ProvSymbol.Equals(US.OPT_ON) == false)
                {
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.TUITION_CARRYFORWARD));
                }
            }
            
            if (GetInt(US.TBL_T1032, US.ROW_T1032.COL_RELATION_STYLE) == 0)
            {
                if (Nzero(GetValue(US.TBL_T1032, US.ROW_T1032.COL_LINE_15_SPOUSE_AMOUNT)) == true)
                {
                    if (Netfile.L5522 == 1)
                    {
                        netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.L6803_6802));
                    }
                }
            }
            
            // FindTable may return null, and the checks below are skipped in that case.
            DataTable t5Table = engMgr.FindTable(US.TBL_T5_SLIP);

            // The scan only sets flags, so each of the four messages below is added at most once
            // however many rows match.
            bool bT5Slip22_23 = false;
            bool bT4SLIPProvTax = false;
            bool bT4SLIPCPPExempt = false;
            bool bT4SLIPEIExempt = false;

            if (t5Table != null)
            {
                for (int i = 0; i < t5Table.Rows.Count; i++)
                {
                    // Convert.ToInt32 or the double unboxing throws on a DBNull or non-double
                    // cell; the rest of that row is skipped, but flags already set from it remain
                    // set.
                    try
                    {
                        DataRow t5 = t5Table.Rows[i];
                        int code = Convert.ToInt32(t5Table.Rows[i][US.ROW_T5_SLIP.COL_CODE]);

                        // A code of 11 with a zero amount sets the flag.
                        if (code == 11)
                        {
                            if (Zero((double)t5Table.Rows[i][US.ROW_T5_SLIP.COL_AMOUNT]) == true)
                            {
                                bT5Slip22_23 = true;
                            }
                        }

                        double d = (double)t5Table.Rows[i][US.ROW_T5_SLIP.COL_TAX_PAID];
                        if (Nzero(d) == true)
                        {
                            // Tax paid is only flagged when the row's province code maps to a
                            // symbol other than OPT_ON.
                            if (ProvicialSymbol(t5Table.Rows[i][US.ROW_T5_SLIP.COL_PROV_CODE].ToString()).Equals(US.OPT_ON) == false)
                            {
                                bT4SLIPProvTax = true;
                            }
                        }

                        d = (double)t5Table.Rows[i][US.ROW_T5_SLIP.COL_CPP_EXEMPTION];

                        // The exemption value must be nonzero and IsChecked must also report the
                        // same column checked on this row.
                        if (Nzero(d) == true)
                        {
                            if (IsChecked(t5, US.ROW_T5_SLIP.COL_CPP_EXEMPTION) == true)
                            {
                                bT4SLIPCPPExempt = true;
                            }
                        }

                        d = (double)t5Table.Rows[i][US.ROW_T5_SLIP.COL_EI_EXEMPTION];

                        if (Nzero(d) == true)
                        {
                            if (IsChecked(t5, US.ROW_T5_SLIP.COL_EI_EXEMPTION) == true)
                            {
                                bT4SLIPEIExempt = true;
                            }
                        }
                    }
                    catch (Exception) { }
                }
            }

            if (bT5Slip22_23 == true)
            {
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_22));
            }

            if (bT4SLIPProvTax == true)
            {
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.T4PROVOK));
            }

            if (bT4SLIPCPPExempt == true)
            {
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.T4CPPExempt));
            }

            if (bT4SLIPEIExempt == true)
            {
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.T4EIExempt));
            }

            if (IsChecked(this.Netfile, US.ROW_NETFILE.COL_L488) == true)
            {
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.L488_CHECKED));
            }

            // Fires when Line424_1 is less than Line428 and Line364_1 is nonzero in dollars.
            if ((userNetFederalTax.Line424_1 - userNetFederalTax.Line428) < 0)
            {
                if (NzeroDol(userFederalTax.Line364_1))
                {
                    netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.TRANSIT_NOT_NEEDED));
                }
            }

            // Strictly greater than 200, so a value of exactly 200 does not warn.
            if (userNetIncome.Line232_2_1 > 200)
            {
                netfileWarnings.Add(TaxEngineNLS.ErrorMessage(MSGID.L232ForTaxExcessWarning));            
            }
            
            return netfileWarnings;
        }

        /// <summary>
        /// Static, so the flag held in R is shared by every processor instance rather than kept per
        /// return.
        /// </summary>
        public static bool IsMAC
        {
            get
            {
                return TaxFormProcessor.R;
            }
            set
            {
                TaxFormProcessor.R = value;
            }
        }


        /// <summary>
        /// TED supported XSD schema
        /// </summary>
        public static XmlSchemaSet TED_XSD
        {
            // Each get builds a new XmlSchemaSet and adds ten embedded resources whose names are
            // assemblyName followed by a path. Passing null as the namespace lets each schema keep
            // its own targetNamespace, and the set is returned as loaded.
            get
            {
                Assembly asmLocal = Assembly.GetExecutingAssembly();
                XmlSchemaSet schemaSet = new XmlSchemaSet();

                System.IO.Stream schemaStream = asmLocal.GetManifestResourceStream(assemblyName+ "Core.quobjectinfo.xsd");
                XmlTextReader compReader = new XmlTextReader(schemaStream);
                schemaSet.Add(null, compReader);

                schemaStream = asmLocal.GetManifestResourceStream(assemblyName + "Core.quentity.xsd");
                compReader = new XmlTextReader(schemaStream);
                XmlSchema quentitySchema = schemaSet.Add(null, compReader);

                schemaStream = asmLocal.GetManifestResourceStream(assemblyName + "Core.baseentity.xsd");
                compReader = new XmlTextReader(schemaStream);
                XmlSchema baseentitySchema = schemaSet.Add(null, compReader);

                schemaStream = asmLocal.GetManifestResourceStream(assemblyName + "Core.pdsearch.xsd");
                compReader = new XmlTextReader(schemaStream);
                schemaSet.Add(null, compReader);

                schemaStream = asmLocal.GetManifestResourceStream(assemblyName + "Core.ReturnForms.ReturnForms.xsd");
                compReader = new XmlTextReader(schemaStream);
                XmlSchema rfSchema = schemaSet.Add(null, compReader);

                schemaStream = asmLocal.GetManifestResourceStream(assemblyName + "Core.GenericEN.genericen.xsd");
                compReader = new XmlTextReader(schemaStream);
                XmlSchema gernericSchema = schemaSet.Add(null, compReader);

                schemaStream = asmLocal.GetManifestResourceStream(assemblyName + "Core.formcat.xsd");
                compReader = new XmlTextReader(schemaStream);
                schemaSet.Add(null, compReader);

                schemaStream = asmLocal.GetManifestResourceStream(assemblyName + "Core.note.xsd");
                compReader = new XmlTextReader(schemaStream);
                XmlSchema noteSchema = schemaSet.Add(null, compReader);

                schemaStream = asmLocal.GetManifestResourceStream(assemblyName + "Core.pdsenvel.xsd");
                compReader = new XmlTextReader(schemaStream);
                XmlSchema pdsenvSchema = schemaSet.Add(null, compReader);

                schemaStream = asmLocal.GetManifestResourceStream(assemblyName + "Core.Profile.pubprofile.xsd");
                compReader = new XmlTextReader(schemaStream);
                XmlSchema pubprofSchema = schemaSet.Add(null, compReader);

                return schemaSet;
            }

        }        
    }
}
