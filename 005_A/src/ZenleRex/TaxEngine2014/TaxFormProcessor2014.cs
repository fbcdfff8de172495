/*
 * Checks return data for entries that need prompts or errors in the partial TaxFormProcessor. HX
 * tests one DataRow and, when it fails, builds a localized message naming the table label and row
 * number. GetCountryError scans a whole table and joins table-and-row labels for rows whose code
 * column is blank but still carry a positive scaled amount and tax. GetNetfilePrompts runs a fixed
 * series of checks over values the processor already holds, such as the user income, net income
 * and tax result records, the data cache tables and the province symbol. It returns one
 * NetfilePrompt per triggered check, in check order. None of the methods writes to the tax data,
 * and every reported row number is the stored integer plus one.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Data;
namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Absraction of a Tax Form in Tax Software.
    /// </summary>
    public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface
    {
        /// <summary>
        /// Returns true with a DividEntryError message when the amount column holds more than 1 but
        /// the check column is null or equal to zero. Otherwise it returns false with an empty
        /// message. For example, amount 250 with a null check column fails, while amount 1 or a
        /// null amount passes, because the comparison is strictly greater than 1.
        /// </summary>
        private bool HX(DataRow row, string amountCol, string checkCol, string tableLabel, string formName, string fieldName, out string message)
        {
            double amount = 0;
            if (!row.IsNull(amountCol))
                amount = (double)row[amountCol];
            if (amount > 1)
            {
                amount = 0;
                if (!row.IsNull(checkCol))
                    amount = (double)row[checkCol];
                // Both cases are tested because an amount still at 0 after a null column would
                // also satisfy DblEqual, so either a missing or a zero companion value triggers
                // the error.
                if (row.IsNull(checkCol) || DblEqual(amount, 0))
                {
                    // The stored row value plus one is what appears in the message, so a stored 0
                    // is reported as 1.
                    int lineNo = (int)row[global::A.FI.M(5275)] + 1;
                    string location = string.Concat(new object[]
                    {
                        tableLabel,
                        global::A.FI.M(5282),
                        lineNo,
                        global::A.FI.M(5285)
                    });
                    message = TaxEngineNLS.ErrorMessage3(MSGID.DividEntryError, location, formName, fieldName);
                    return true;
                }
            }
            // The out parameter is assigned on this path as well, so callers can read message
            // after a false result.
            message = string.Empty;
            return false;
        }

        /// <summary>
        /// Get the country error for county/country listed in table.
        /// </summary>
        /// <returns>
        /// Returns the message string if county/country code is
        /// blank but percentage and amount is listed.
        /// </returns>
        protected string GetCountryError(DataTable dt, string colName, string colNameT, string tname)
        {
            double factor = 1.0;
            string errors = string.Empty;
            if (dt == null)
            {
                return errors;
            }
            // The try wraps the whole loop, so an exception on any row, such as a failed cast,
            // ends the scan and returns only the labels gathered before it.
            try
            {
                foreach (DataRow dataRow in dt.Rows)
                {
                    // Only rows whose code column is null or an empty string are examined. Rows
                    // with any code are skipped entirely.
                    if (dataRow.IsNull(global::A.FI.M(5288)) || ((string)dataRow[global::A.FI.M(5288)]).Length == 0)
                    {
                        // The factor is reset for every row so that one row's percentage cannot
                        // carry over to the next. For the two table names tested below, no
                        // percentage is applied at all.
                        factor = 1.0;
                        if (!dt.TableName.Equals(global::A.FI.M(5299)) && !dt.TableName.Equals(global::A.FI.M(29)))
                        {
                            if (!dataRow.IsNull(global::A.FI.M(5316)))
                            {
                                // The percentage column is stored as a whole number, so 50 becomes
                                // a factor of 0.5.
                                factor = (double)dataRow[global::A.FI.M(5316)] / 100.0;
                            }
                            // The factor is clamped before use: a negative value becomes 0, and
                            // zero (per DblPercEqual) or anything above 1 becomes 1. A percentage
                            // of 0 is therefore treated as 100 percent, not as excluding the row.
                            if (factor < 0.0)
                            {
                                factor = 0.0;
                            }
                            else if (DblPercEqual(factor, 0.0) || factor > 1.0)
                            {
                                factor = 1.0;
                            }
                        }
                        // A row with either value null is skipped even if the other is large.
                        if (!dataRow.IsNull(colName) && !dataRow.IsNull(colNameT))
                        {
                            double amount = (double)dataRow[colName] * factor;
                            double taxAmount = (double)dataRow[colNameT] * factor;
                            // For example, percentage 50, amount 3 and tax 10 give 1.5 and 5,
                            // which meets amount >= 1 and tax > 0, so the row is reported. With
                            // amount 1.8 the scaled 0.9 would not be reported.
                            if (amount.CompareTo(1.0) >= 0 && taxAmount.CompareTo(0.0) > 0)
                            {
                                int lineNo = (int)dataRow[global::A.FI.M(5275)] + 1;
                                string current = errors;
                                errors = current + tname + global::A.FI.M(5325) + Convert.ToString(lineNo) + global::A.FI.M(5328);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return errors;
        }

        /// <summary>
        /// Get Prompts if applicable for the current tax form.
        /// </summary>
        /// <returns>
        /// Prompt list found.
        /// </returns>
        public ArrayList GetNetfilePrompts()
        {
            // The 6 is only an initial capacity. The list grows as more prompts are added.
            ArrayList list = new ArrayList(6);
            if (Nzero(userNetFederalTax.Line423))
            {
                // The FS1A row is read at this processor's rowId, and the prompt fires if any one
                // of its three lines is zero.
                TaxDataRep.FS1ARow fS1ARow = engMgr.DataCache.FS1A.Rows[rowId] as TaxDataRep.FS1ARow;
                if (Zero(fS1ARow.Line5_2) || Zero(fS1ARow.Line11_2) || Zero(fS1ARow.Line12_2))
                {
                    list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.FS1APromt),
                         global::A.FI.M(5333), global::A.FI.M(5342), 0, string.Empty));
                }
            }

            if (Nzero(this.userNetIncome.Line207))
            {
                if (Zero(userNetIncome.Line206))
                {
                    list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.WARNING_1), global::A.FI.M(5333), global::A.FI.M(5342), 0, string.Empty));
                }
            }
            // Each block that follows is independent, so several prompts can be returned together,
            // in the order the checks appear.
            if (HasNetfileL33)
            {
                list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.WARNING_2), global::A.FI.M(5333), global::A.FI.M(5342), 0, string.Empty));
            }
            if (Nzero(GetT3Value(global::A.FI.M(4000))))
            {
                list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.T3Box24), global::A.FI.M(5333), global::A.FI.M(5342), 0, string.Empty));
            }
            if (Nzero(userTaxResult.Line453))
            {
                // The student prompt fires only when the integer field is 0 and the box is
                // unchecked. Unlike most prompts here, it passes its own keys and a string in
                // place of 0.
                if (GetInt(global::A.FI.M(5351), global::A.FI.M(5380)) == 0 && !IsChecked(userTaxResult, global::A.FI.M(5395)))
                {
                    list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.Line453Student), global::A.FI.M(3180), global::A.FI.M(5395), global::A.FI.M(390), string.Empty));
                }
            }
            if (Nzero(GetValue(global::A.FI.M(5412), global::A.FI.M(5439))))
            {
                if (Zero(GetValue(global::A.FI.M(5452), global::A.FI.M(5487))))
                {
                    list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.ForeignPensionDeduc), global::A.FI.M(5333), global::A.FI.M(5342), 0, string.Empty));
                }
            }
            if (Nzero(this.userNetIncome.Line210))
            {
                list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.Line210Prompt), global::A.FI.M(5333), global::A.FI.M(5342), 0, string.Empty));
            }
            if (NzeroDol(GetValue(global::A.FI.M(4880), global::A.FI.M(4958))))
            {
                list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.DisabilityClaimWarning357), global::A.FI.M(5333), global::A.FI.M(5342), 0, string.Empty));
            }

            // This check and the next both apply only to a married filer whose return is not
            // linked, but they read different fields, so either or both prompts can appear.
            if (this.IsMaried)
            {
                if (!this.engMgr.IsLinkedReturns)
                {
                    if ((int)GetValue(global::A.FI.M(4880), global::A.FI.M(4650)) == 1)
                    {
                        list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.Line351IsNilPrompt), global::A.FI.M(5333), global::A.FI.M(5342), 0, string.Empty));
                    }
                }
            }
            if (this.IsMaried && !this.engMgr.IsLinkedReturns)
            {
                int value = (int)GetValue(global::A.FI.M(4862), global::A.FI.M(4650));
                // For the province matching this key, a different field of the same form replaces
                // the value read above.
                if (ProvSymbol.Equals(global::A.FI.M(4857)))
                {
                    value = (int)GetValue(global::A.FI.M(4862), global::A.FI.M(5166));
                }
                if (value == 1)
                {
                    list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.Line5912IsNilPrompt), global::A.FI.M(5333), global::A.FI.M(5342), 0, string.Empty));
                }
            }
            // Filers aged 65 or more get the Line113 check. The T4 and election checks below apply
            // only at ages 65 to 69, and only when Line114 is non-zero.
            int age = UserAge();
            if (age >= 65)
            {
                if (Zero(userIncome.Line113))
                {
                    list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.WARNING_4),
                         global::A.FI.M(5506), global::A.FI.M(5521), 7, string.Empty));
                }
                if (age < 70)
                {
                    if (Nzero(userIncome.Line114))
                    {
                        bool otherEarnings = false;
                        bool matchedProvinceEarnings = false;
                        bool hasSelfEmployment = HasSelfEmployment;
                        // The flags are derived from T4 rows that have a non-zero Line14 or
                        // Line26. A null Line10 or one whose provincial symbol differs from the
                        // key counts as other earnings, and a matching symbol sets
                        // matchedProvinceEarnings. One row can set only one flag, but different
                        // rows can set both.
                        DataTable dataTable = engMgr.FindTable(global::A.FI.M(1068));
                        if (dataTable != null)
                        {
                            int i = 0;
                            while (i < dataTable.Rows.Count)
                            {
                                // The try sits inside the loop, so a row that throws is skipped
                                // and the scan moves on to the next row.
                                try
                                {
                                    TaxDataRep.T4Row t4Row = dataTable.Rows[i] as TaxDataRep.T4Row;
                                    if (t4Row != null)
                                    {
                                        if ((!t4Row.IsLine14Null() && Nzero(t4Row.Line14)) || (!t4Row.IsLine26Null() && Nzero(t4Row.Line26)))
                                        {
                                            if (t4Row.IsLine10Null())
                                            {
                                                otherEarnings = true;
                                            }
                                            else if (ProvicialSymbol(t4Row.Line10).Equals(global::A.FI.M(1097)))
                                            {
                                                matchedProvinceEarnings = true;
                                            }
                                            else
                                            {
                                                otherEarnings = true;
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                i++;
                            }
                        }
                        // None of the election prompts appear when the filer's province matches
                        // the same key used for the T4 rows.
                        if (!ProvSymbol.Equals(global::A.FI.M(1097)))
                        {
                            int electionValue = GetInt(global::A.FI.M(3907), global::A.FI.M(3914));
                            string electionText = GetString(global::A.FI.M(3907), global::A.FI.M(5532));
                            if (electionValue != 0)
                            {
                                // Together the two nested conditions reduce to: no
                                // self-employment, or other earnings present. For example,
                                // self-employment with only matched-province earnings fails the
                                // outer test, and self-employment with no T4 earnings fails the
                                // inner one, so neither adds this prompt.
                                if (!matchedProvinceEarnings || otherEarnings || !hasSelfEmployment)
                                {
                                    if (!hasSelfEmployment || otherEarnings || matchedProvinceEarnings)
                                    {
                                        list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.Line372CPT30),
                                             global::A.FI.M(5333), global::A.FI.M(5342), 0, string.Empty));
                                    }
                                }
                            }
                            if (otherEarnings)
                            {
                                // The IncomeNoCPT30 prompt fires whenever the election text is not
                                // exactly 8 characters long, including when it is empty.
                                if (electionText.Length != 8)
                                {
                                    list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.IncomeNoCPT30),
                                         global::A.FI.M(5333), global::A.FI.M(5342), 0, string.Empty));
                                }
                            }
                            // With self-employment, the two branches cover opposite cases: an
                            // election made while other earnings exist, or no election made and no
                            // other earnings. Mixed cases add nothing here.
                            if (hasSelfEmployment)
                            {
                                if (electionValue != 0 && otherEarnings)
                                {
                                    list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.EarlySelfEmplCPT30),
                                        global::A.FI.M(5333), global::A.FI.M(5342), 0, string.Empty));
                                }
                                else if (electionValue == 0 && !otherEarnings)
                                {
                                    list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.SelfEmplNoCPT30),
                                         global::A.FI.M(5333), global::A.FI.M(5342), 0, string.Empty));
                                }
                            }
                        }
                    }
                }
            }

            // This check is not run for the EFILE_PLUS product version.
            if (TaxApplication.ProductVersion != ProductVersionType.EFILE_PLUS)
            {
                if (Nzero(userIncome.Line121))
                {
                    if (!IsChecked(Netfile, global::A.FI.M(5549)))
                    {
                        list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.WARNING_5),
                             global::A.FI.M(5506), global::A.FI.M(5549), global::A.FI.M(390), global::A.FI.M(5506)));
                    }
                }
            }

            // Both checks in this block apply only when the province symbol matches this key.
            if (ProvSymbol.Equals(global::A.FI.M(330)))
            {
                if (Nzero(P479.Line18))
                {
                    if (Zero(P479.Line19))
                    {
                        list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.WARNING_17), global::A.FI.M(5333), global::A.FI.M(5342), 0, string.Empty));
                    }
                }
                // This prompt uses the two-argument constructor with NetfilePromptInfoId in place
                // of the field keys used elsewhere.
                if (!R && Nzero(userIncome.Line145) && Nzero(userTaxResult.Line479) && GetString(P479, global::A.FI.M(5032)).Length == 0)
                {
                    list.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.WARNING_18), NetfilePrompt.NetfilePromptInfoId));
                }
            }
            return list;
        }
    }
}
