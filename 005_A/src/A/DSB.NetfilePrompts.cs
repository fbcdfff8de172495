/*
 * Validation prompts for a return are built here. EL and HL scan DataRows for pairs of numeric
 * fields and build message text that names a one-based row number. JS runs a fixed sequence of
 * independent checks against rows and flags held by the RSB-derived instance (L, V, CK, ZK, WK,
 * AK, WI, JU, FV, Q, OU). Each failing check appends one GMR to an ArrayList, so the order of the
 * checks sets the order of the prompts.
 */
using System;
using System.Collections;
using System.Data;
using ZenleRex.TaxEngine2014.TaxDataRep;

namespace A
{
    public abstract partial class DSB : RSB
    {
        /// <summary>
        /// Flags a row when the first field is above 1 and the second field is null or satisfies UJ
        /// against zero. For example, first 2.5 and second null returns true; first exactly 1
        /// returns false. The out parameter is assigned on both paths.
        /// </summary>
        private bool EL(System.Data.DataRow dataRow, string fieldName, string secondFieldName, string message, string income, string val, out string errorMessage)
        {
            // A null first field leaves result at 0, so that row can never be flagged.
            double result = 0;
            bool isDBNullObject = dataRow.IsNull(fieldName);
            if (!isDBNullObject)
            {
                result = (double)dataRow[fieldName];
            }

            // The comparison is strict, so a value of exactly 1 does not lead on to the
            // second-field test.
            if (result > 1)
            {
                result = 0;
                isDBNullObject = dataRow.IsNull(secondFieldName);
                if (!isDBNullObject)
                {
                    result = (double)dataRow[secondFieldName];
                }
                // A null second value and UJ(result, 0d) lead to the same message.
                if (isDBNullObject || UJ(result, 0d))
                {
                    // The stored index is zero-based; adding one makes stored 0 appear as row 1.
                    int rowIndex = (int)dataRow[DER.Z(5275)] + 1;
                    string msg = string.Empty;
                    object[] messageParam = new object[]{message,
                                            DER.Z(5282), 
                                            rowIndex,
                                            DER.Z(5285)};
                    msg = string.Concat(messageParam);

                    errorMessage = WPC.S(YPC.EL, msg, income, val);
                    return true;
                }
            }
            errorMessage = string.Empty;
            return false;
        }

        /// <summary>
        /// Returns the concatenated messages for every qualifying row, or an empty string when the
        /// table is null or no row qualifies. Rows with a non-empty value in the DER.Z(5288) column
        /// are skipped.
        /// </summary>
        protected string HL(System.Data.DataTable dataTable, string fieldName, string secondFieldName, string message)
        {
            // The scaling factor defaults to 1 when the percentage column is missing or the table
            // is excluded.
            double val = 1;
            string errorMessage = string.Empty;
            if (dataTable == null)
            {
                return errorMessage;
            }
            // Any exception, such as an invalid cast, ends the scan quietly and returns the text
            // built up to that point.
            try
            {
                foreach (System.Data.DataRow dataRow in dataTable.Rows)
                {
                    if (dataRow.IsNull(DER.Z(5288)) || ((string)dataRow[DER.Z(5288)]).Length == 0)
                    {
                        // The factor is reset for each row, so one row's percentage never carries
                        // into the next.
                        val = 1;
                        // Tables with either of the two excluded names keep a factor of 1. For all
                        // other tables the percentage column is scaled and clamped below.
                        if (!dataTable.TableName.Equals(DER.Z(5299)))
                        {
                            if (!dataTable.TableName.Equals(DER.Z(29)))
                            {
                                if (!dataRow.IsNull(DER.Z(5316)))
                                {
                                    // A stored percentage is turned into a fraction: 50 becomes
                                    // 0.5 and 250 becomes 2.5, which the clamp then lowers to 1.
                                    val = ((double)dataRow[DER.Z(5316)]) / 100;
                                }
                                // Negative fractions become 0, which later keeps r1 below 1 and
                                // suppresses the message. A fraction that XU matches to zero is
                                // raised to 1.
                                if (val < 0)
                                {
                                    val = 0;
                                }
                                else if (XU(val, 0d) || val > 1)
                                {
                                    val = 1;
                                }
                            }
                        }

                        // Both fields must be present; a null in either skips the row without any
                        // message.
                        if (!dataRow.IsNull(fieldName) && !dataRow.IsNull(secondFieldName))
                        {
                            double r1 = ((double)dataRow[fieldName]) * val;
                            double r2 = ((double)dataRow[secondFieldName]) * val;

                            // Example: fields 3 and 4 with factor 0.5 give r1 = 1.5 and r2 = 2, so
                            // the row is reported. With factor 0, r1 is 0 and nothing is added.
                            if (r1 >= 1 && r2 > 0)
                            {
                                int rowIndex = (int)dataRow[DER.Z(5275)] + 1;
                                errorMessage = errorMessage + message + DER.Z(5325) + System.Convert.ToString(rowIndex) + DER.Z(5328);
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            return errorMessage;
        }

        /// <summary>
        /// Runs each check in turn and returns every triggered prompt. An empty list means no check
        /// fired.
        /// </summary>
        public ArrayList JS()
        {
            // The value 6 is only the initial capacity; the list grows if more checks fire.
            ArrayList errors = new ArrayList(6);

            if (TJ(KK.B))
            {
                // The investment row is taken from FS1A at the current index U.
                ZenleRex.TaxEngine2014.TaxDataRep.YVB investmentRow = L.RQ.FS1A.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.YVB;
                if (NJ(investmentRow.L) || NJ(investmentRow.MK) || NJ(investmentRow.HK))
                {
                    // Most prompts share the same DER.Z(5333)/DER.Z(5342) arguments and a 0 value;
                    // only the message key differs.
                    errors.Add(new GMR(WPC.W(YPC.WL), DER.Z(5333), DER.Z(5342), 0, string.Empty));
                }
            }

            if (TJ(V.C))
            {
                if (NJ(V.Q))
                {
                    errors.Add(new GMR(WPC.W(YPC.TB), DER.Z(5333), DER.Z(5342), 0, string.Empty));
                }
            }

            // FV alone is enough to add this prompt, with no further field test.
            if (FV)
            {
                errors.Add(new GMR(WPC.W(YPC.PB), DER.Z(5333), DER.Z(5342), 0, string.Empty));
            }

            if (TJ(GJ(DER.Z(4000))))
            {
                errors.Add(new GMR(WPC.W(YPC.YW), DER.Z(5333), DER.Z(5342), 0, string.Empty));
            }

            if (TJ(ZK.DK))
            {
                if (IJ(DER.Z(5351), DER.Z(5380)) == 0)
                {
                    if (!XV((DataRow)ZK, DER.Z(5395)))
                    {
                        errors.Add(new GMR(WPC.W(YPC.AE), DER.Z(3180), DER.Z(5395), DER.Z(390), string.Empty));
                    }
                }
            }

            if (TJ(HJ(DER.Z(5412), DER.Z(5439))))
            {
                if (NJ(HJ(DER.Z(5452), DER.Z(5487))))
                {
                    errors.Add(new GMR(WPC.W(YPC.GM), DER.Z(5333), DER.Z(5342), 0, string.Empty));
                }
            }
            if (TJ(V.W))
            {
                errors.Add(new GMR(WPC.W(YPC.AA), DER.Z(5333), DER.Z(5342), 0, string.Empty));
            }

            if (PJ(HJ(DER.Z(4880), DER.Z(4958))))
            {
                errors.Add(new GMR(WPC.W(YPC.UM), DER.Z(5333), DER.Z(5342), 0, string.Empty));
            }

            if (JU)
            {
                if (!L.UZ)
                {
                    // This block and the next share the JU and !L.UZ guard but test different
                    // counts, so both prompts can be added.
                    if ((int)HJ(DER.Z(4880), DER.Z(4650)) == 1)
                    {
                        errors.Add(new GMR(WPC.W(YPC.VM), DER.Z(5333), DER.Z(5342), 0, string.Empty));
                    }
                }
            }
            if (JU)
            {
                if (!L.UZ)
                {
                    // The count comes from one column, and is read from a second column instead
                    // when WI equals DER.Z(4857).
                    int dependantCount = (int)HJ(DER.Z(4862), DER.Z(4650));
                    if (WI.Equals(DER.Z(4857)))
                    {
                        dependantCount = (int)HJ(DER.Z(4862), DER.Z(5166));
                    }
                    if (dependantCount == 1)
                    {
                        errors.Add(new GMR(WPC.W(YPC.XE), DER.Z(5333), DER.Z(5342), 0, string.Empty));
                    }
                }
            }

            // Checks below run only for an age of 65 or more; the language checks are limited
            // further to ages 65 through 69.
            int taxPayerAge = OJ();
            if (taxPayerAge >= 65)
            {
                if (NJ(CK.O))
                {
                    errors.Add(new GMR(WPC.W(YPC.UB), DER.Z(5506), DER.Z(5521), 7, string.Empty));
                }

                if (taxPayerAge < 70)
                {
                    if (TJ(CK.W))
                    {
                        // The scan sets foundEnglish or foundFrench for each qualifying parameter
                        // row. foundLanguage starts from OU and is never changed by the scan.
                        bool foundFrench = false;
                        bool foundEnglish = false;
                        bool foundLanguage = OU;
                        DataTable dataTable2 = L.YQ(DER.Z(1068));
                        if (dataTable2 != null)
                        {
                            for (int i = 0; i < dataTable2.Rows.Count; i++)
                            {
                                try
                                {
                                    ZenleRex.TaxEngine2014.TaxDataRep.EBQ parameterRow = dataTable2.Rows[i] as ZenleRex.TaxEngine2014.TaxDataRep.EBQ;
                                    if (parameterRow != null)
                                    {
                                        // A row qualifies when R is set while TZ() is false, or
                                        // when S is set while CB() is false.
                                        if ((!parameterRow.TZ() && TJ(parameterRow.R))
                                            || (!parameterRow.CB() && TJ(parameterRow.S)))
                                        {
                                            if (!parameterRow.SZ())
                                            {
                                                // A matching code with SZ() false counts as English,
                                                // and continue stops it from also setting
                                                // foundFrench. Every other qualifying row sets
                                                // foundFrench.
                                                if (GU(parameterRow.C).Equals(DER.Z(1097)))
                                                {
                                                    foundEnglish = true;
                                                    continue;
                                                }
                                            }
                                            foundFrench = true;
                                        }
                                    }
                                }
                                catch (System.Exception)
                                {
                                }
                            }
                        }
                        if (!WI.Equals(DER.Z(1097)))
                        {
                            int TUNational = IJ(DER.Z(3907), DER.Z(3914));
                            string qpRQPNumber = SJ(DER.Z(3907), DER.Z(5532));
                            if (TUNational != 0)
                            {
                                // Together the two conditions add KE whenever TUNational is
                                // non-zero and either foundFrench is true or foundLanguage is
                                // false. For example, foundLanguage true with only English rows
                                // adds nothing.
                                if (!foundEnglish || foundFrench || !foundLanguage)
                                {
                                    if (!foundLanguage || foundFrench || foundEnglish)
                                    {
                                        errors.Add(new GMR(WPC.W(YPC.KE), DER.Z(5333), DER.Z(5342), 0, string.Empty));
                                    }
                                }
                            }
                            if (foundFrench)
                            {
                                // The value from SJ must be exactly 8 characters long whenever a
                                // French row was found.
                                if (qpRQPNumber.Length != 8)
                                {
                                    errors.Add(new GMR(WPC.W(YPC.ZE), DER.Z(5333), DER.Z(5342), 0, string.Empty));
                                }
                            }

                            if (foundLanguage)
                            {
                                // With a non-zero TUNational and foundFrench, BE is added here on
                                // top of KE above.
                                if (TUNational != 0 && foundFrench != false)
                                {
                                    errors.Add(new GMR(WPC.W(YPC.BE), DER.Z(5333), DER.Z(5342), 0, string.Empty));
                                }
                                else if (TUNational == 0 && !foundFrench)
                                {
                                    errors.Add(new GMR(WPC.W(YPC.QE), DER.Z(5333), DER.Z(5342), 0, string.Empty));
                                }
                            }
                        }
                    }
                }
            }

            if (NGR.HK != OGR.B)
            {
                if (TJ(CK.KK))
                {
                    if (!XV((DataRow)AK, DER.Z(5549)))
                    {
                        // Unlike the other prompts, this one passes DER.Z(5506) as its last
                        // argument instead of an empty string.
                        errors.Add(new GMR(WPC.W(YPC.VB), DER.Z(5506), DER.Z(5549), DER.Z(390), DER.Z(5506)));
                    }
                }
            }

            if (WI.Equals(DER.Z(330)))
            {
                if (TJ(WK.OZ))
                {
                    if (NJ(WK.WZ))
                    {
                        errors.Add(new GMR(WPC.W(YPC.WQ), DER.Z(5333), DER.Z(5342), 0, string.Empty));
                    }
                }
                // This check applies only when Q is false, and only inside the DER.Z(330) branch
                // of WI.
                if (!Q)
                {
                    if (TJ(CK.CZ))
                    {
                        if (TJ(ZK.EK))
                        {
                            if (SJ((DataRow)WK, DER.Z(5032)).Length == 0)
                            {
                                // This prompt uses the two-argument GMR constructor with GMR.K.
                                errors.Add(new GMR(WPC.W(YPC.GQ), GMR.K));
                            }
                        }
                    }
                }
            }
            return errors;
        }

    }
}
