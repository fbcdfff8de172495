/*
 * Validates a Quebec return by adding an error message to the caller's collection for each rule
 * that fails. It also supplies the Quebec-specific values and overrides that the provincial engine
 * calls. CheckQcErrors checks T4 and RL1 slip rows, the user's address and contact fields, and
 * values from YP, BP, VP and LM_3_M. When OP has been set by LinkSpouseReturn, it also compares
 * the spouse data in NP and FP. NetfileQCWarnings builds a fresh collection of warnings in the
 * same way, and both read IsQcMaried, IsQppReductionEligible and RequireSD, so they apply the same
 * marital and QPP rules. processUserInfo runs the base handling and then UpdateFromUserInfo, which
 * copies user data into YP fields, including a statement number that StatementId generates once
 * and saves in ApplicationStorage.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine2014
{
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// Fairly self explanatory. It checks if there are any information entry errors or "soft errors" for Quebec returns.
        /// </summary>
        /// <param name="transMessages"></param>
        private void CheckQcErrors(StringCollection transMessages)
        {
            // T4 slip rows are checked first. When the cache has no T4 table the slip checks are
            // skipped, and the checks after the loop still run.
            DataTable T4 = engMgr.DataCache.T4;
            if (T4 != null)
            {
                // An exception on any row ends the slip scan for all later rows without adding a
                // message. The checks after the loop still run.
                try
                {
                    for (int row = 0; row < T4.Rows.Count; row++)
                    {
                        // True only when the province column A.FI.M(5166) is null or empty and the
                        // amount column A.FI.M(4422) holds a nonzero value. A slip with a
                        // province, or with no amount, falls through. A matching slip gets T4PROV
                        // and skips the RL1 comparison below.
                        if (((!(T4.Rows[row].IsNull(T4.Columns[global::A.FI.M(5166)]))) && T4.Rows[row][global::A.FI.M(5166)].ToString().Length > 0) ? false : ((!(T4.Rows[row].IsNull(T4.Columns[global::A.FI.M(4422)])))
                            && Nzero(((double)(T4.Rows[row][global::A.FI.M(4422)])))))
                        {
                            transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.T4PROV));
                            continue;
                        }
                        if (!(T4.Rows[row].IsNull(T4.Columns[global::A.FI.M(5166)])))
                        {
                            // Only slips whose province maps to the same code that ProvSymbol
                            // returns are compared with RL1.
                            if (ProvicialSymbol(T4.Rows[row][global::A.FI.M(5166)].ToString()).Equals(global::A.FI.M(1097)))
                            {
                                DataTable RL1 = engMgr.DataCache.RL1;
                                // RL1 rows are paired with T4 rows by index, so T4 row 2 is
                                // compared with RL1 row 2, and a T4 row past the end of RL1 is not
                                // checked. The message fires if RL1 column A.FI.M(4925) is null,
                                // or if it is zero while T4 column A.FI.M(4422) is nonzero and
                                // either A.FI.M(4474) or A.FI.M(3711) on the T4 row is nonzero.
                                if ((RL1.Rows.Count > row) && (RL1.Rows[row].IsNull(RL1.Columns[global::A.FI.M(4925)]) ||
                                    (Zero(((double)(RL1.Rows[row][global::A.FI.M(4925)]))) && ((!T4.Rows[row].IsNull(T4.Columns[global::A.FI.M(4422)])) &&
                                    Nzero(((double)(T4.Rows[row][global::A.FI.M(4422)]))) && ((!T4.Rows[row].IsNull(T4.Columns[global::A.FI.M(4474)]))
                                        && Nzero(((double)(T4.Rows[row][global::A.FI.M(4474)]))) || ((!T4.Rows[row].IsNull(T4.Columns[global::A.FI.M(3711)]))
                                        && Nzero(((double)(T4.Rows[row][global::A.FI.M(3711)])))))))))
                                {
                                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.T4RL1PROV));
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // E adds two values and F is a third. The mismatch message is added when exactly one
            // side is nonzero, for example E = 120 and F = 0; both zero or both nonzero pass.
            double E = engMgr.GetMultiValue(global::A.FI.M(21317), global::A.FI.M(21326)) + engMgr.GetMultiValue(global::A.FI.M(21317), global::A.FI.M(21339));
            double F = engMgr.GetMultiValue(global::A.FI.M(21317), global::A.FI.M(21352));
            if ((Nzero(E) && Zero(F)) || (Zero(E) && Nzero(F)))
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.RL16DataMismatch));
            }

            if (userInfo.IsStreetNumbNull() || userInfo.StreetNumb.Length == 0)
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDR_STRNUM));
            }

            // Add error Lack of Postal Box, street and road info.
            string address = string.Empty;
            // address only collects text so that the emptiness test at the end can run. Its
            // content is not used for anything else.
            if (GetString(userInfo, global::A.FI.M(3411)).Length > 0)
            {
                address = GetString(userInfo, global::A.FI.M(3411));
            }
            // A street number counts only together with a street name. A number with no name adds
            // nothing, so StreetNumb "12" with no other part still leads to ADDR_MISS, while
            // ADDR_STRNUM stays silent.
            if (!userInfo.IsStreetNumbNull())
            {
                if (userInfo.StreetNumb.Length > 0)
                {
                    if ((!userInfo.IsStreetNameNull()) && userInfo.StreetName.Length > 0)
                    {
                        address += userInfo.StreetNumb;
                        address += userInfo.StreetName;
                    }
                }
                else
                {
                    if ((!userInfo.IsStreetNameNull()) && userInfo.StreetName.Length > 0)
                    {
                        address += userInfo.StreetName;
                    }
                }
            }
            else
            {
                if ((!userInfo.IsStreetNameNull()) && userInfo.StreetName.Length > 0)
                {
                    address += userInfo.StreetName;
                }
            }
            if (!userInfo.IsCareOfNull())
            {
                if (userInfo.CareOf.Length > 0)
                {
                    // Only what MakeValidAddress returns is appended, so the final check depends
                    // on its result rather than on the raw care-of or rural route entry.
                    address += MakeValidAddress(userInfo.CareOf);
                }
            }
            if (!userInfo.IsRRNull())
            {
                if (userInfo.RR.Length > 0)
                {
                    address += MakeValidAddress(userInfo.RR);
                }
            }
            if (string.IsNullOrEmpty(address))
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDR_MISS));
            }

            if (string.IsNullOrEmpty(userInfo.City))
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDR_CITY));
            }

            // The postal code must be exactly six characters, so a value stored with a separating
            // space (seven characters) is reported.
            if (string.IsNullOrEmpty(userInfo.PostalCode) || (userInfo.PostalCode.Length != 6))
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDR_CP));
            }

            // Uses the same code as ProvSymbol, so any residence province other than this one is
            // reported.
            if (!userInfo.ProvTerr.Equals(global::A.FI.M(1097)))
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.NOT_QC_RES));
            }

            // The phone error needs both numbers to fail. A single home or work number of exactly
            // ten characters is enough to pass.
            if ((userInfo.IsPhoneHomeNull() || userInfo.PhoneHome.Length != 10) && (userInfo.IsPhoneWorkNull() || userInfo.PhoneWork.Length != 10))
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.PHONE_REQ));
            }

            int year;
            // Line13 is read as eight characters whose first four are the year. A non-numeric
            // prefix makes TryParse fail, and both that case and a year other than TAX_YEAR add
            // MART_ST_CHG_ERR. Values of any other length are not checked.
            if (((!YP.IsLine13Null())) && (YP.Line13.Length == 8))
            {
                year = 0;
                if (!Int32.TryParse(YP.Line13.Substring(0, 4), out year) || (year != TaxEngineManager.TAX_YEAR))
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.MART_ST_CHG_ERR));
                }
            }

            // Any four-character EntryDate adds EMIGRATED. UpdateFromUserInfo applies a similar
            // four-character test when it fills Line18_1.
            if (((!userInfo.IsEntryDateNull()) && (userInfo.EntryDate.Length == 4)))
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.EMIGRATED));
            }

            // Spouse checks run only when IsQcMaried is true.
            if (IsQcMaried)
            {
                if (userInfo.IsSpouseDOBNull() || userInfo.SpouseDOB.Length != 8)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.DOB_SP_REQ));
                }
                // Both spouse names must be present and each at least two characters long.
                if (userInfo.IsSpouseFirstNameNull() || userInfo.IsSpouseLastNameNull() || (userInfo.SpouseFirstName.Length < 2) || (userInfo.SpouseLastName.Length < 2))
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.NAME_SP_REQ));
                }
                // A zero YP.Line51 passes only when the YP box A.FI.M(21363) is checked.
                if (Zero(YP.Line51))
                {
                    if (!IsChecked(YP, global::A.FI.M(21363)))
                    {
                        transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.INC_SP_NIL));
                    }
                }
                // ComputeAlimony sets YP.Line224 from the SIN on the first alimony row, so this
                // flags a spouse SIN equal to that SIN. A zero spouse SIN is never compared.
                if (userInfo.SpouseSIN != 0 && userInfo.SpouseSIN == YP.Line224)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.SP_SIN_SUP_SIN));
                }
            }

            if (YP.IsSexNull() || YP.Sex.Length == 0)
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_SEX));
            }

            // RL3_ERR1 fires when the A.FI.M(14087) total is nonzero while both the A.FI.M(20593)
            // and A.FI.M(21372) totals are zero.
            if (Nzero(GetMultiValue(global::A.FI.M(20186), global::A.FI.M(14087))) && Zero(GetMultiValue(global::A.FI.M(20186), global::A.FI.M(20593)))
                && Zero(GetMultiValue(global::A.FI.M(20186), global::A.FI.M(21372))))
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.RL3_ERR1));
            }

            // L94_L31 needs all four conditions at once: the YP box checked, BP.Line31 zero,
            // YP.Line97 different from KR, and the BP box A.FI.M(21398) unchecked.
            if (IsChecked(YP, global::A.FI.M(21385)))
            {
                if (Zero(BP.Line31))
                {
                    if (!DblEqual(YP.Line97, KR))
                    {
                        if (!IsChecked(BP, global::A.FI.M(21398)))
                        {
                            transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.L94_L31));
                        }
                    }
                }
            }

            // Each block in this run ties a code entered on a YP line to a companion text field,
            // which must not be empty when that code is chosen.
            if (YP.Line106 == 5 || YP.Line106 == 09)
            {
                if (YP.IsLine1071Null() || YP.Line1071.Length == 0)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.Line1071));
                }
            }

            if (YP.Line149 == 19)
            {
                if (GetString(global::A.FI.M(21409), global::A.FI.M(21424)).Length == 0)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.Line1481));
                }
            }
            if (YP.Line153 == 15 || YP.Line153 == 66)
            {
                if (GetString(global::A.FI.M(21441), global::A.FI.M(21456)).Length == 0)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.L1541));
                }
            }
            if (YP.Line206 == 13 || YP.Line206 == 22)
            {
                if (GetString(global::A.FI.M(21467), global::A.FI.M(21482)).Length == 0)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.Line2071));
                }
            }
            if (YP.Line249 == 16 || YP.Line249 == 77)
            {
                if (GetString(global::A.FI.M(21499), global::A.FI.M(21514)).Length == 0)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.L2501));
                }
            }
            if (YP.Line277 == 28)
            {
                if (GetString(global::A.FI.M(21525), global::A.FI.M(21540)).Length == 0)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.L2761));
                }
            }
            if (YP.Line286 == 80)
            {
                if (GetString(global::A.FI.M(13901), global::A.FI.M(21551)).Length == 0)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.L2871));
                }
            }
            // When YP.Line292 exceeds YP.Line139, a zero in the TP_G field adds a message built
            // from three extra arguments.
            if (YP.Line292 > YP.Line139)
            {
                if (Zero(GetValue(VP.TP_G, global::A.FI.M(21562))))
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage3(MSGID.Line127_253, global::A.FI.M(21575), global::A.FI.M(21588), global::A.FI.M(10590)));
                }
            }
            if (YP.Line296 == 88)
            {
                if (GetString(global::A.FI.M(21595), global::A.FI.M(21610)).Length == 0)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.L2971));
                }
            }
            // These five codes on Line296 are reported whatever the other fields hold.
            if (YP.Line296 == 0x07 || YP.Line296 == 0x0b || YP.Line296 == 0x0f || YP.Line296 == 0x12 || YP.Line296 == 0x14)
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.C0296T));
            }
            // Line437 must be filled when the YP box A.FI.M(21621) is checked or Line438 is
            // nonzero.
            if (IsChecked(YP, global::A.FI.M(21621)) || Nzero(YP.Line438))
            {
                if (YP.IsLine437Null() || YP.Line437.Length == 0)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.QCLine436));
                }
            }
            // Code 20 on Line449 is allowed only for a return that IsQcMaried treats as married.
            if (YP.Line449 == 20)
            {
                if (!IsQcMaried)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.QLine449));
                }
            }
            if (YP.Line461 == 99)
            {
                if (GetString(global::A.FI.M(21636), global::A.FI.M(21651)).Length == 0)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.L4611));
                }
            }
            if (YP.Line461 == 3)
            {
                if (GetString(global::A.FI.M(21636), global::A.FI.M(21662)).Length == 0)
                {
                    if (GetString(global::A.FI.M(21636), global::A.FI.M(21662)).Length == 0)
                    {
                        transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.L4621));
                    }
                }
            }

            // Add Error Missing alimony or maintenance recipient name, address, or SIN
            int count;
            double amount;
            int row2;
            int recipientSin;
            string recipientName;
            string recipientAddress;
            // count is read once, before the loop. Every alimony row with a nonzero amount must
            // have a nonzero SIN, a name and an address. Each failing row adds its own QCAlimony
            // message, so two incomplete rows give two copies.
            for (count = engMgr.RowCount(global::A.FI.M(15283)), row2 = 0; row2 < count; row2++)
            {
                amount = GetValue(global::A.FI.M(15283), global::A.FI.M(4869), row2);
                if (NzeroDol(amount))
                {
                    recipientSin = GetInt(global::A.FI.M(15283), global::A.FI.M(19784), row2);
                    recipientName = engMgr.GetString(global::A.FI.M(15283), global::A.FI.M(19762), row2);
                    recipientAddress = engMgr.GetString(global::A.FI.M(15283), global::A.FI.M(19773), row2);
                    if ((recipientSin != 0) && (recipientName.Length > 0) && (recipientAddress.Length > 0))
                    {
                        continue;
                    }
                    else
                    {
                        transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.QCAlimony));
                    }
                }
            }

            if (YP.Line249 == 16 || YP.Line249 == 77)
            {
                if (GetString(global::A.FI.M(21499), global::A.FI.M(21514)).Length == 0)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.L2501));
                }
            }
            // Dependants' information
            int dependantRows = engMgr.RowCount(global::A.FI.M(19959));
            int dependantCount = 0;
            int dependantRow;
            string dependantName;
            // Only rows with a name are counted. The first named row whose code
            // MapQCProvisonalCode maps to empty adds QCT778List once and stops the scan, so
            // dependantCount then covers only the rows before it. Seven named rows that all map
            // give a count of 7 and QCDepsCNT.
            for (dependantRow = 0; dependantRow < dependantRows; dependantRow++)
            {
                dependantName = engMgr.GetString(global::A.FI.M(19959), global::A.FI.M(19976), dependantRow);
                if (dependantName.Length > 0)
                {
                    if (MapQCProvisonalCode(engMgr.GetString(global::A.FI.M(19959), global::A.FI.M(19991), dependantRow)).Length == 0)
                    {
                        transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.QCT778List));
                        break;
                    }
                    dependantCount += 1;
                }
            }
            // dependent count exceeds maximum of six
            if (dependantCount > 6)
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.QCDepsCNT));
            }
            // Reads the first LM_3_M row. When box A.FI.M(12139) is checked, L515 must be five
            // characters, L516 three and L517 non-empty. When the box is unchecked, any filled
            // field among the three is reported instead.
            TaxQCDataRep.LM_3_MRow LM_3_M = VP.LM_3_M.Rows[0] as TaxQCDataRep.LM_3_MRow;
            if (IsChecked(LM_3_M, global::A.FI.M(12139)))
            {
                if (LM_3_M.IsL515Null() || LM_3_M.L515.Length != 5 || LM_3_M.IsL516Null() || LM_3_M.L516.Length != 3 || LM_3_M.IsL517Null() || LM_3_M.L517.Length == 0)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.QCLM_3_M));
                }
            }
            else if ((!LM_3_M.IsL515Null() && LM_3_M.L515.Length != 0) || (!LM_3_M.IsL516Null() && LM_3_M.L516.Length != 0) || (!LM_3_M.IsL517Null() && LM_3_M.L517.Length != 0))
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.QCLM_L515));
            }
            // Add errors for Québec Pension Plan contributions.
            string sdError = ValidSD;
            string sdMessage = TaxEngineNLS.ErrorMessage1(MSGID.ANN_D_ANS, sdError);
            // With RequireTP350_1, only the ValidSD text is reported. Otherwise, RequireSD for a
            // taxpayer whom IsQppReductionEligible rejects gives ANN_D_NOT, which then takes the
            // place of the ValidSD text.
            if (RequireTP350_1)
            {
                if (!(sdError.Equals(string.Empty)))
                {
                    transMessages.Add(sdMessage);
                }
            }
            else
            {
                if (RequireSD && !IsQppReductionEligible)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.ANN_D_NOT));
                }
                else if (!(sdError.Equals(string.Empty)))
                {
                    transMessages.Add(sdMessage);
                }
            }
            // ANND_46_52 fires when TP_SD Line46 equals the code A.FI.M(390) and Line52 is
            // positive. The first TP_SD row is read directly.
            if (RequireSD)
            {
                TaxQCDataRep.TP_SDRow tpSd = VP.TP_SD.Rows[0] as TaxQCDataRep.TP_SDRow;
                if (!tpSd.IsLine46Null())
                {
                    if (tpSd.Line46.Equals(global::A.FI.M(390)))
                    {
                        if (!(tpSd.IsLine52Null()))
                        {
                            if (tpSd.Line52 > 0)
                            {
                                transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.ANND_46_52));
                            }
                        }
                    }
                }
            }
            // OP is set by LinkSpouseReturn once NP and its TP_D row FP are loaded, so these
            // checks compare each return's figures with the other's. The first two are exclusive:
            // QC_AN_C_L96_2 is checked only when the first comparison matches.
            if (OP)
            {
                if (!DblEqual(GetValue(VP.TP_C, global::A.FI.M(21673)), FP.Line455))
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_AN_C_L96_1));
                }
                else if (!DblEqual(GetValue(NP.TP_C, global::A.FI.M(21673)), YP.Line455))
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_AN_C_L96_2));
                }
                // Both spouses must have the same information
                if (!DblEqual(GetValue(VP.TP_B, global::A.FI.M(4487)), FP.Line361) || !DblEqual(GetValue(NP.TP_B, global::A.FI.M(4487)), YP.Line361))
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_AN_B_L33_1));
                }
                if (!DblEqual(GetValue(NP.TP_P, global::A.FI.M(21680)), GetValue(VP.TP_P1, global::A.FI.M(21693))))
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_AN_P_L86_89));
                }
                // QC_AQ_DUPLICATE fires only when the same TP_Q box is checked on both returns.
                if (IsChecked(VP.TP_Q, global::A.FI.M(21714)) == true && IsChecked(NP.TP_Q, global::A.FI.M(21714)) == true)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_AQ_DUPLICATE));
                }
            }
            // Line37 follows the same eight-character rule as Line13, but its first four
            // characters are compared as text with TAX_YEARST.
            if (!YP.IsLine37Null())
            {
                if (YP.Line37.Length == 8)
                {
                    if (!YP.Line37.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))
                    {
                        transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_SpouseDD));
                    }
                }
            }
            // RequireTP59 and HasTP64_3 are queried separately for index 0 and index 1. Each
            // failing index adds TP59_TP64_3 with its own argument.
            if (RequireTP59(0) == true && HasTP64_3(0) == false)
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage1(MSGID.TP59_TP64_3, global::A.FI.M(366)));
            }
            if (RequireTP59(1) == true && HasTP64_3(1) == false)
            {
                transMessages.Add(TaxEngineNLS.ErrorMessage1(MSGID.TP59_TP64_3, global::A.FI.M(369)));
            }
            // If Form VD-358 needs to be used, then required we need to have GST/HST registration number
            if (RequireVD358 == true)
            {
                // VD358 is read from row 0, like the other single-row tables above.
                TaxQCDataRep.VD358Row vd358 = VP.VD358.Rows[0] as TaxQCDataRep.VD358Row;
                if (vd358.IsGstNull() || vd358.Gst.Length == 0)
                {
                    transMessages.Add(TaxEngineNLS.ErrorMessage(MSGID.VD358Error));
                }
            }
            // These checks run last and add to the same collection, so their messages follow all
            // of the ones above.
            IWM(transMessages);
            PWM(transMessages);
            AMM(transMessages);
            CMM(transMessages);
            ValidateEcoRenov(transMessages);
            ValidateTP1029_LR(transMessages);
            ValidateTP75_2Dates(transMessages);
        }

        /// <summary>
        /// Returns true if QC Taxpayer is eligible for the QPP SD Deduction which will reduce their required contributions
        /// </summary>
        private bool IsQppReductionEligible
        {
            get
            {
                // The birth value is read as yyyymmdd. A short string, a non-numeric part or an
                // impossible date throws, and any exception makes the property false.
                string birth = System.Convert.ToString(engMgr.DataCache.UserInfo.Rows[rowId][global::A.FI.M(14321)]);
                int year, month, day;
                DateTime birthDate, referenceDate;
                int months, age;
                try
                {
                    year = System.Convert.ToInt32(birth.Substring(0, 4));
                    month = System.Convert.ToInt32(birth.Substring(4, 2));
                    day = System.Convert.ToInt32(birth.Substring(6, 2));
                    birthDate = new DateTime(year, month, day);
                    referenceDate = new DateTime(TaxEngineManager.TAX_YEAR + 2, 5, 31);
                    // Age counts whole months and ignores the day. With the reference year 18
                    // years after the birth year and a birth month of 6, months = 12 × 18 + (5 −
                    // 6) = 215, so age = 17 and the taxpayer is not eligible.
                    months = ((12 * (referenceDate.Year - birthDate.Year)) + (referenceDate.Month - birthDate.Month));
                    age = (months / 12);
                    if (age < 18)
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }

                // The threshold is 2015 for each unit on YP.Line448_1, plus a base that depends on
                // IsQcMaried. For example, Line448_1 = 2 and not married gives 4030 + 51420 =
                // 55450, and eligibility holds when YP.Line275 + YP.Line51 is at most that.
                double threshold = (YP.Line448_1 * 2015.0);
                if (IsQcMaried)
                {
                    threshold += 55960.0;
                }
                else
                {
                    threshold += 51420.0;
                }
                double income = (YP.Line275 + YP.Line51);
                return (income <= threshold);
            }
        }

        /// <summary>
        /// Reads the same LM_3_M box as CheckQcErrors, so the warnings and the error checks agree
        /// on whether that schedule is in use.
        /// </summary>
        public bool RequiredLM
        {
            get
            {
                TaxQCDataRep.LM_3_MRow LM_3_M = VP.LM_3_M.Rows[0] as TaxQCDataRep.LM_3_MRow;
                return IsChecked(LM_3_M, global::A.FI.M(12139));
            }
        }


        /// <summary>
        /// Each read builds a new collection, so warnings from earlier reads are not kept. Unlike
        /// CheckQcErrors, it returns its messages rather than appending to a caller's list.
        /// </summary>
        public override StringCollection NetfileQCWarnings
        {
            get
            {

                StringCollection warnings = new StringCollection();

                // Fires when the summed T4 column A.FI.M(11536) exceeds 1 and Line449 is not 14.
                if (GetMultiValue(engMgr.DataCache.T4, global::A.FI.M(11536)) > 1d && YP.Line449 != 14)
                {
                    int idx = warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.TP_K_Line14Required));
                }

                // Add warning for missing Line 454 when slips from outside Quebec carry an amount
                if (Zero(YP.Line454))
                {
                    // Sums column A.FI.M(7182) over slip rows whose province differs from the
                    // ProvSymbol code. A row that fails to read or convert is skipped by the inner
                    // catch while the other rows still count. If the table is absent, total stays
                    // 0 and no warning is added.
                    double total = 0.0;
                    System.Data.DataTable slips = engMgr.FindTable(global::A.FI.M(1068));
                    if (slips != null)
                    {
                        try
                        {
                            for (int row = 0; row < slips.Rows.Count; row++)
                            {
                                try
                                {
                                    if (!slips.Rows[row].IsNull(slips.Columns[global::A.FI.M(7182)]))
                                    {
                                        if (!(ProvicialSymbol(slips.Rows[row][global::A.FI.M(5166)].ToString()).Equals(global::A.FI.M(1097))))
                                        {
                                            total += System.Convert.ToDouble(slips.Rows[row][global::A.FI.M(7182)]);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (Nzero(total))
                    {
                        warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.TP_D_Line454));
                    }
                }

                // Compare the sum of the RL-5 amounts vs. amount entered into UserT5007
                double rl5Total = GetMultiValue(VP.RL5, global::A.FI.M(14098));
                double t5007Total = GetMultiValue(engMgr.DataCache.UserT5007, global::A.FI.M(5166));
                // The warning needs at least one nonzero total and a difference between them: 500
                // against 0 warns, 0 against 0 does not.
                if (Nzero(rl5Total) || Nzero(t5007Total))
                {
                    if (false == DblEqual(rl5Total, t5007Total))
                    {
                        warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.T5007_RL5));
                    }
                }

                if (Nzero(YP.Line122))
                {
                    if (Nzero(GetValue(global::A.FI.M(19579), global::A.FI.M(5225))))
                    {
                        warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.ANN_Q_RL2));
                    }
                }

                // Warns when the two RL10 amounts together are nonzero but userNetIncome.Line208
                // is zero.
                if (Nzero(GetMultiValue(VP.RL10, global::A.FI.M(20593)) + GetMultiValue(VP.RL10, global::A.FI.M(21372))))
                {
                    if (Zero(userNetIncome.Line208))
                    {
                        warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_RRSP_WRN));
                    }
                }
                // RL10_WRN fires when exactly one side is nonzero: the A.FI.M(20593) plus
                // A.FI.M(21372) sum, or A.FI.M(14087).
                if ((Nzero(GetMultiValue(VP.RL10, global::A.FI.M(20593)) + GetMultiValue(VP.RL10, global::A.FI.M(21372))) && Zero(GetMultiValue(VP.RL10, global::A.FI.M(14087))))
                    || (Nzero(GetMultiValue(VP.RL10, global::A.FI.M(14087))) && Zero(GetMultiValue(VP.RL10, global::A.FI.M(20593)) + GetMultiValue(VP.RL10, global::A.FI.M(21372)))))
                {
                    warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.RL10_WRN));
                }
                if (Nzero(GetMultiValue(VP.RL10, global::A.FI.M(20593)) + GetMultiValue(VP.RL10, global::A.FI.M(21372))) && Zero(userNetFederalTax.Line413))
                {
                    warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.RL10_L413));
                }

                // QPP Contribution
                if (false == RequireSD)
                {
                    if (IsQppReductionEligible)
                    {
                        warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.ANN_D_WRN));
                    }
                }
                if (RequireSD)
                {
                    if (false == RequiredLM)
                    {
                        warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.ANN_D_WRN2));
                    }
                }
                if (Zero(YP.Line293))
                {
                    if (Nzero(GetMultiValue(engMgr.DataCache.RL1, global::A.FI.M(21725))))
                    {
                        warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.L293_RL1_WARNING));
                    }
                }
                // Repeats the missing street number test from CheckQcErrors as a warning, so a
                // return without one gets both messages.
                if (userInfo.IsStreetNumbNull() || userInfo.StreetNumb.Length == 0)
                {
                    warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDRESS_STNUMB_WARNING));
                }
                if (Zero(YP.Line241_2))
                {
                    if (Nzero(YP.Line241))
                    {
                        warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.TP_D_L241_WARNING));
                    }
                }

                // Taxpayers aged 70 or more are warned when both TP.Line60 and TP.Line66 are zero.
                if (UserAge() >= 70)
                {
                    if (Zero(TP.Line60))
                    {
                        if (Zero(TP.Line66))
                        {
                            warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.TP_B_LINE60));
                        }
                    }
                }
                return warnings;
            }
        }

        /// <summary>
        /// Always returns an empty list; the capacity of 5 only presizes it.
        /// </summary>
        public ArrayList QCNetfilePrompts()
        {
            ArrayList prompts = new ArrayList(5);

            return prompts;
        }

        /// <summary>
        /// Returns true if Married.
        /// </summary>
        public bool IsQcMaried
        {
            // True for either of the first two marital codes, or for the third code only when box
            // A.FI.M(375) in A.FI.M(6748) is checked. A null status gives false.
            get
            {
                return ((!userInfo.IsMaritalStatusNull()) && (userInfo.MaritalStatus.Equals(global::A.FI.M(366)) ||
                    userInfo.MaritalStatus.Equals(global::A.FI.M(369)) ||
                    (userInfo.MaritalStatus.Equals(global::A.FI.M(372)) && IsChecked(global::A.FI.M(6748), global::A.FI.M(375)))))
                    ? true
                    : false;
            }
        }

        /// <summary>
        /// If this is a linked return, obtains the spouse's data rep in NP and marks the return as linked (OP).
        /// </summary>
        private void LinkSpouseReturn()
        {
            // Links only while NP is still null. Once NP is loaded, later calls change nothing as
            // long as the returns stay linked.
            if (null == NP && true == engMgr.IsLinkedReturns)
            {
                NP = engMgr.SpouseEngineMgr.VM as TaxQCDataRep;
                // If the spouse engine's VM is not a TaxQCDataRep, the method returns with FP and
                // OP left unchanged.
                if (null == NP) return;
                FP = NP.TP_D.Rows[rowId] as TaxQCDataRep.TP_DRow;
                OP = true;
                // When neither return has box A.FI.M(18484) checked, TP.L33_1 is assigned with
                // in-memory notifications switched on. The finally block restores the previous
                // flag even if the assignment throws.
                if (IsChecked(TP, global::A.FI.M(18484)) == false && IsChecked(NP.TP_B, global::A.FI.M(18484)) == false)
                {
                    bool oldVal = engMgr.EnableInMemDbNotification;
                    engMgr.EnableInMemDbNotification = true;
                    try
                    {
                        TP.L33_1 = global::A.FI.M(3044);
                    }
                    finally
                    {
                        engMgr.EnableInMemDbNotification = oldVal;
                    }
                }
            }
            else
            {
                // Unlinking clears OP but leaves NP and FP as they were.
                if (!engMgr.IsLinkedReturns)
                {
                    OP = false;
                }
            }
        }

        protected override void ComputeAlimony()
        {
            // Line230 and Line220 are totals over every alimony row, while YP.Line224 takes the
            // SIN from row 0 only. CheckQcErrors compares that SIN with the spouse SIN.
            userNetIncome.Line230 = GetMultiValue(engMgr.DataCache.Alimony, global::A.FI.M(4709));
            userNetIncome.Line220 = GetMultiValue(engMgr.DataCache.Alimony, global::A.FI.M(4869));
            YP.Line224 = GetInt(engMgr.DataCache.Alimony, global::A.FI.M(19784), 0);
        }

        protected override void processUserInfo(string colName)
        {
            // The base handling runs first, so UpdateFromUserInfo derives its YP fields from user
            // data that has already been through it.
            base.processUserInfo(colName);
            UpdateFromUserInfo();
        }

        public override string ProvSymbol
        {
            get
            {
                // CheckQcErrors and the warnings compare slip and residence provinces against this
                // code.
                return (global::A.FI.M(1097));
            }
        }
        /// <summary>
        /// Gets the Network SDID. This computes the value if there is not one, adds it in and returns the value;
        /// </summary>
        private string StatementId
        {
            get
            {
                // The identifier is generated only when the stored property is empty and is then
                // saved under the same key, so later reads return the saved value.
                string id = ApplicationStorage.GetProperty(global::A.FI.M(21738));
                if (String.IsNullOrEmpty(id))
                {
                    // Built from the hash of the SIN plus the current time in one format, followed
                    // by the hash of the current time in another, each made non-negative. The
                    // result is cut or padded with '0' to 13 characters: 14 digits lose the last
                    // one, and 10 digits gain three zeros.
                    string seed = System.Convert.ToString(YP.SIN);
                    seed += System.DateTime.Now.ToString(global::A.FI.M(291));
                    int hash = seed.GetHashCode();
                    if (hash < 0)
                    {
                        hash *= -1;
                    }
                    id = System.Convert.ToString(hash);
                    hash = System.DateTime.Now.ToString(global::A.FI.M(274)).GetHashCode();
                    if (hash < 0)
                    {
                        hash *= -1;
                    }
                    id += System.Convert.ToString(hash);
                    if (id.Length > 13)
                    {
                        id = id.Substring(0, 13);
                    }
                    else
                    {
                        id = id.PadRight(13, '0');
                    }

                    ApplicationStorage.SetProperty(global::A.FI.M(21738), id);
                }
                return id;
            }
        }
        /// <summary>
        /// Prov marginal
        /// </summary>
        /// <param name="netinc"></param>
        /// <returns></returns>
        protected override double MarginalRate(double netinc)
        {
            // The provincial part is added to the base rate. XP.L401_1 is compared first with BQ
            // and then with KQ, selecting ZQ, UQ or TQ multiplied by 100, so a factor of 0.2 gives
            // 20. When YP.Line299 exceeds XP.L4001_2, the fixed 25.75 replaces that choice rather
            // than adding to it.
            double MS = base.MarginalRate(netinc);
            double DX = 0.0;
            if (XP.L401_1 > BQ)
            {
                DX = (ZQ * 100.0);
            }
            else
                if (XP.L401_1 > KQ)
                {
                    DX = (UQ * 100.0);
                }
                else
                {
                    DX = (TQ * 100.0);
                }
            if (YP.Line299 > XP.L4001_2)
            {
                DX = 25.75;
            }
            return DX + MS;
        }

        /// <summary>
        /// Fills the TP_D fields that are derived from the user information.
        /// </summary>
        private void UpdateFromUserInfo()
        {
            // Lg is set only for the two recognised language codes; any other value leaves Lg as
            // it was.
            if (!userInfo.IsLanguageNull())
            {
                if (userInfo.Language.Equals(global::A.FI.M(531)))
                {
                    YP.Lg = global::A.FI.M(369);
                }
                else
                {
                    if (userInfo.Language.Equals(global::A.FI.M(21763)))
                    {
                        YP.Lg = global::A.FI.M(366);
                    }
                }
            }
            if (!userInfo.IsSpouseFirstNameNull())
            {
                if (!userInfo.IsSpouseLastNameNull())
                {
                    // Line31 is written, as last name, separator and first name, only when both
                    // spouse names are non-null; otherwise it keeps its previous value.
                    YP.Line31 = userInfo.SpouseLastName + global::A.FI.M(14188) + userInfo.SpouseFirstName;
                }
            }
            // SP follows IsQcMaried, so it uses the same marital rule as the error checks.
            if (IsQcMaried)
            {
                YP.SP = global::A.FI.M(369);
            }
            else
            {
                YP.SP = global::A.FI.M(366);
            }
            // Reading StatementId here generates and stores the identifier on the first call.
            YP.SN = StatementId;
            if (TaxApplication.ProductVersion == ProductVersionType.EFILE_PLUS)
            {
                YP.AuthNum = global::A.FI.M(21780);
            }
            else
            {
                YP.AuthNum = global::A.FI.M(21799);
            }
            // Line18_1 and Line18_2 are the tax-year text followed by a four-character value. Any
            // other length clears the field, and a null source leaves it untouched.
            if (!userInfo.IsEntryDateNull())
            {
                string A = GetString(userInfo, global::A.FI.M(3047));
                if (A.Length == 4)
                {
                    YP.Line18_1 = TaxEngineManager.TAX_YEARST + A;
                }
                else
                {
                    YP.Line18_1 = string.Empty;
                }
            }
            if (!userInfo.IsDepartureDateNull())
            {
                string Y = GetString(userInfo, global::A.FI.M(7592));
                if (Y.Length == 4)
                {
                    YP.Line18_2 = TaxEngineManager.TAX_YEARST + Y;
                }
                else
                {
                    YP.Line18_2 = string.Empty;
                }
            }
        }

        /// <summary>
        /// In case we are recalculating, we need to clear all the related tp_d fields
        /// </summary>
        private void ResetComputedLines()
        {
            // Zeroes the two result lines and clears T1163 data, then runs each slip handler in
            // turn, with SetLine95 called last.
            userTaxResult.Line428 = 0;
            userTaxResult.Line479 = 0;
            ClearT1163();
            HandleT4EChange();
            HandleT4PSChange();
            HandleT4AChange();
            HandleT3Change();
            HandleT5Change();
            HandleT5007Change();
            HandleT5008Change();
            HandleT5013Change();
            SetLine95();
        }
        /// <summary>
        /// Left empty, so no input fields are cleared for this province.
        /// </summary>
        public override void ClearInputFields()
        {
        }

        /// <summary>
        /// Dummy
        /// </summary>
        public override double Line5860
        {
            // The getter always returns -1 and the setter discards whatever is assigned.
            get { return -1; }
            set { }
        }

        protected override double PoliticalContribution
        {
            // Always 0.
            get { return 0; }
        }


        /// <summary>
        /// S11 15.2
        /// </summary>
        /// <returns></returns>
        protected override double SpS2Line1()
        {
            // Returns 0, as do the other schedule and T1206 overrides that follow.
            return 0;
        }

        /// <summary>
        /// S11 15.2
        /// </summary>
        /// <returns></returns>
        protected override double SpS2Line3()
        {
            return 0;
        }

        /// <summary>
        /// S11 15.2
        /// </summary>
        /// <returns></returns>
        protected override double SpS2Line6()
        {
            return 0;
        }

        /// <summary>
        /// S11 15.2
        /// </summary>
        /// <returns></returns>
        protected override double SpS2Line7()
        {
            return 0;
        }

        /// <summary>
        /// S11 15.2
        /// </summary>
        /// <returns></returns>
        protected override double S11Line8()
        {
            return 0;
        }

        protected override double S11TaxOnTaxableIncome
        {
            get { return 0; }
        }

        protected override double T1206LineCol2
        {
            get { return 0; }
        }

        protected override double T1206LineCol3
        {
            // The setter ignores the value assigned.
            set { }
        }

        protected override double T1206LineCol4
        {
            get { return 0; }
        }

        protected override double T1206LineCol5
        {
            get { return 0; }
        }

        protected override double T1206LineCol6
        {
            get { return 0; }
        }

        protected override double T1206LineCol7
        {
            get { return 0; }
        }

        protected override double RC359_PROV_PER
        {
            // Returns a fixed 29.
            get { return 29; }
        }

        protected override string ProvNetfile
        {
            get { return global::A.FI.M(21818); }
        }
    }
}
