/*
 * Computes a set of form schedules by reading and writing shared row objects (TP_C, UP, YP, GP,
 * TP_F and others), so one method's output becomes another's input. For example, GCM ends in
 * YP.Line455, IMM in YP.Line432 and HMM in YP.Line446. The Require* members then decide whether a
 * schedule is needed by testing those computed lines for nonzero values, so their answers are
 * current only after the matching computation has run. CMM adds validation messages to a caller's
 * list. MMM and PMM return annex mapping tables with selected rows blanked. SMM and DMM fill GP
 * from date ranges entered as month-day strings.
 */
namespace ZenleRex.TaxEngine2014
{
    using System;
    using System.Collections.Specialized;
    using System.Data;

    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// Sorts each dependant with a birth date, a first name and a nonzero DependExp amount into
        /// three per-head counts, turns them into capped dollar amounts, applies a rate looked up
        /// in XJ from a combined income figure, and leaves the credit in TP_C.L98 and YP.Line455.
        /// </summary>
        private void GCM()
        {
            // Requires VP.TP_C to hold at least one row; every write below goes to that first row.
            TaxQCDataRep.TP_CRow TP_C = VP.TP_C.Rows[0] as TaxQCDataRep.TP_CRow;
            // k counts dependants aged 6 or less, p those matching the infirm value, and q those
            // aged 7 to 16 (or 17 with a second infirm value) outside the excluded relations. num
            // counts every processed dependant under 18, whichever group they fall into.
            int k = 0, p = 0, q = 0, num = 0; //локальные переменные
            try
            {
                foreach (DataRow some in engMgr.DataCache.Dependant.Rows)
                {
                    var row = some as TaxDataRep.DependantRow;
                    if (some != null)
                    {
                        if (row.IsdobNull() || row.IsfnameNull()) continue;
                    }
                    else continue;
                    string dob = row.dob;
                    // A dependant whose DependExp amount is zero is not counted anywhere, not even
                    // in num.
                    double exp = DependExp(row.fname, true);
                    if (dob.Length != 0 && Nzero(exp))
                    {
                        // The first four characters of dob are read as the birth year; a shorter
                        // value throws and the empty catch ends the whole loop, while a row whose
                        // year is not numeric is skipped and the loop goes on with the next row.
                        int year;
                        if (!int.TryParse(dob.Substring(0, 4), out year)) continue; //год рождения
                        int age = TaxEngineManager.TAX_YEAR - year; //сколько лет
                        // num is bumped before the category tests, so a dependant aged under 18
                        // counts here even when a later branch skips them or routes them to p or
                        // k.
                        if (age < 18) ++num; //подсчет числа детей возрастом менее 18 лет
                        if (year <= TaxEngineManager.TAX_YEAR)
                        {
                            // The infirm match takes priority over age: such a dependant goes to p
                            // whatever their age, and continue keeps them out of k and q.
                            if (!row.IsinfirmNull())
                            {
                                if (row.infirm.Equals(global::A.FI.M(369)))
                                {
                                    ++p;
                                    continue;
                                }
                            }
                        }
                        if (age <= 6)
                        {
                            ++k;
                            continue;
                        }
                        // Worked cases: age 10 falls through to the relation test; age 17 falls
                        // through only when infirm equals the M(366) value; age 18 or more is
                        // always skipped here.
                        if (age > 16 && (age > 17 || row.IsinfirmNull() || !row.infirm.Equals(global::A.FI.M(366))))
                        {
                            continue;
                        }
                        // A dependant whose relation equals any of these eight values is left out
                        // of q, even inside the age range.
                        if (!row.IsrelatNull() &&
                            (row.relat.Equals(global::A.FI.M(14615)) || row.relat.Equals(global::A.FI.M(14637)) ||
                             row.relat.Equals(global::A.FI.M(14810)) || row.relat.Equals(global::A.FI.M(14833)) ||
                             row.relat.Equals(global::A.FI.M(14628)) ||
                             row.relat.Equals(global::A.FI.M(14650)) || row.relat.Equals(global::A.FI.M(14789)) ||
                             row.relat.Equals(global::A.FI.M(14856))))
                        {
                            continue;
                        }
                        ++q;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Unlike the per-row calls, DependExp gets a null name here. L41 is this amount less
            // L40, which adds the spouse's matching values when OP is set.
            TP_C.L39 = DependExp((string) null, true);
            TP_C.L40 = GetMultiValue(global::A.FI.M(21990), global::A.FI.M(21352)) + GetMultiValue(global::A.FI.M(4907), global::A.FI.M(22452));
            if (OP)
                TP_C.L40 += spouseEngMgr.GetMultiValue(global::A.FI.M(21990), global::A.FI.M(21352)) +
                                       spouseEngMgr.GetMultiValue(global::A.FI.M(4907), global::A.FI.M(22452));
            TP_C.L41 = Sub(TP_C.L39, TP_C.L40);
            YP.L448_3 = num;
            // Each count is priced per head: with p = 1, k = 2 and q = 0, L43 = 10000, L45 =
            // 18000, L47 = 0 and L50 = 28000.
            TP_C.L43 = p * 10000;
            TP_C.L45 = k * 9000;
            TP_C.L47 = q * 4000;
            TP_C.L42 = p;
            TP_C.L44 = k;
            TP_C.L46 = q;
            TP_C.L50 = TP_C.L43 + TP_C.L45 + TP_C.L47;
            // L85 is the lesser of L41 and L50; with L41 = 30000 and L50 = 28000 it becomes 28000.
            TP_C.L76 = YP.Line275 + YP.Line19;
            TP_C.L78 = YP.Line51;
            if (OP)
                TP_C.L78 += spouseEngMgr.GetValue(global::A.FI.M(13901), global::A.FI.M(4513));
            // L80 is the income figure that selects the rate. It adds YP.Line275, Line19 and
            // Line51, plus the spouse's value when OP is set.
            TP_C.L80 = TP_C.L76 + TP_C.L78;
            TP_C.L85 = TP_C.L41;
            if (TP_C.L85 > TP_C.L50)
                TP_C.L85 = TP_C.L50;
            // Reading XJ[len - 1, 0] requires XJ to have at least one row.
            int len = XJ.GetLength(0);
            // XJ is read as rows of [income bound, rate %], in ascending order. At or below the
            // first bound the rate is 75, at or above the last it is 26.
            if (TP_C.L80 <= XJ[0, 0]) //если L80 <= min, то L92 = max%
            {
                TP_C.L92 = 75;
            }
            else if (TP_C.L80 >= XJ[len - 1, 0]) //если L80 > max, то L92 = min%
            {
                TP_C.L92 = 26;
            }
            else //иначе поиск "вилки"
            {
                double tmp = TP_C.L80;
                // Takes the rate of the first row whose bound is the lowest one at or above L80.
                // With bounds 20000 and 40000, an L80 of 30000 lies in (20000, 40000], so i = 1
                // and that row's rate is used.
                for (int i = 1; i < len; i++)
                {
                    if (tmp > XJ[i - 1, 0] && tmp <= XJ[i, 0])
                    {
                        TP_C.L92 = XJ[i, 1];
                        break;
                    }
                }
            }
            // L92 is a percentage: an L85 of 28000 at rate 26 gives DolMultiply(28000, 0.26), that
            // is 7280.
            TP_C.L94 = DolMultiply(TP_C.L85, TP_C.L92 / 100.0);
            // A stored L96 above the new L94 is lowered to it. The test is skipped while
            // engMgr.Loading, so values read in during loading keep their saved amounts.
            if (TP_C.L96 > TP_C.L94)
                if (!engMgr.Loading)
                    TP_C.L96 = TP_C.L94;
            // With the M(23085) box clear, L96 is derived rather than entered. It becomes all of
            // L94 for a linked file not claiming the T778 credit, and 0 in every other case.
            if (!IsChecked((DataRow) TP_C, global::A.FI.M(23085)))
            {
                if (IsLinked) //если есть связанный файл
                    if (!ClaimingT778Credit)
                        TP_C.L96 = TP_C.L94;
                    else
                        TP_C.L96 = 0;
                else
                    TP_C.L96 = 0;
            }
            else
            {
                // With the box checked, the entered L96 stands. For a linked file, the partner's
                // NP.TP_C receives L96_1 when that column is the one being processed, and always
                // receives the remaining L94 less L96.
                if (IsLinked) //если есть связанный файл
                {
                    if (ProcessingColName.Equals(global::A.FI.M(23085)))
                    {
                        engMgr.SetData((DataTable) NP.TP_C, global::A.FI.M(23085), (object) TP_C.L96_1);
                    }
                    double outs = Sub(TP_C.L94, TP_C.L96);
                    SetValue((DataTable) NP.TP_C, global::A.FI.M(21673), outs);
                }
            }
            // L98 is the unclaimed part of L94 after L96; it is copied into YP.Line455 for use
            // outside this schedule.
            TP_C.L98 = Sub(TP_C.L94, TP_C.L96);
            YP.Line455 = TP_C.L98;
        }

        /// <summary>
        /// Appends at most two messages, and only when RequireSC holds. The first fires when none
        /// of the eight checkboxes on TP_C is set. The second fires once when any row with a
        /// nonblank name column and nonzero amount has a number column that fails validation.
        /// </summary>
        private void CMM(StringCollection errors)
        {
            if (!RequireSC) return;
            TaxQCDataRep.TP_CRow TP_C = VP.TP_C.Rows[0] as TaxQCDataRep.TP_CRow;
            if (
                !IsChecked((DataRow) TP_C, global::A.FI.M(23096)) &&
                !IsChecked((DataRow) TP_C, global::A.FI.M(7217)) &&
                !IsChecked((DataRow) TP_C, global::A.FI.M(14344)) &&
                !IsChecked((DataRow) TP_C, global::A.FI.M(23103)) &&
                !IsChecked((DataRow) TP_C, global::A.FI.M(23110)) &&
                !IsChecked((DataRow) TP_C, global::A.FI.M(23117)) &&
                !IsChecked((DataRow) TP_C, global::A.FI.M(5952)) &&
                !IsChecked((DataRow) TP_C, global::A.FI.M(23124)))
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ANNEXEC_ERROR1)); //если ни один чекбокс не отмечен
            }
            bool hasError = false; //флаг
            // The row count is read once at loop start. hasError only collects failures, so one
            // message stands for any number of bad rows.
            for (int k = engMgr.RowCount(global::A.FI.M(19807)), i = 0; i < k; i++)
            {
                string c0 = engMgr.GetString(global::A.FI.M(19807), global::A.FI.M(19826), i);
                string c1 = engMgr.GetString(global::A.FI.M(19807), global::A.FI.M(19844), i);
                double value = GetValue(global::A.FI.M(19807), global::A.FI.M(19855), i);
                if (c0.Trim().Length != 0 && NzeroDol(value)) //поле не пусто и сумма не нулевая
                {
                    ulong ul = 0;
                    string c2 = engMgr.GetString(global::A.FI.M(19807), global::A.FI.M(19870), i);
                    // Two strings are stripped from the number first. Whatever remains must parse
                    // as an unsigned integer above zero; an empty or non-numeric result marks the
                    // row as an error.
                    c2 = c2.Replace(global::A.FI.M(116), string.Empty);
                    c2 = c2.Replace(global::A.FI.M(219), string.Empty);
                    if (!ulong.TryParse(c2, out ul) || ul <= 0)
                    {
                        if (NzeroDol(value)) //ошибка!
                        {
                            hasError = true;
                        }
                    }
                }
            }
            if (hasError)
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ANNEXEC_ERROR2));
        }

        /// <summary>
        /// Nine UP lines are tested. UP.Line60 is written by RMM, so this reflects RMM's latest
        /// run.
        /// </summary>
        public bool RequireSE => Nzero(UP.Line402) || Nzero(UP.Line409) || Nzero(UP.Line411) || Nzero(UP.Line13) ||
                                 Nzero(UP.Line15) || Nzero(UP.Line17) || Nzero(UP.Line21) || Nzero(UP.Line22) ||
                                 Nzero(UP.Line60);

        /// <summary>
        /// UP.Line30_1 comes from the second block of RMM.
        /// </summary>
        public bool RequireSE_att => Nzero(UP.Line30_1);

        /// <summary>
        /// When TP_E.Line30_1 is positive, the caller gets back the very table it passed in.
        /// Otherwise it gets a copy in which the rows matched by the filter have _Table and Col
        /// cleared, so those mappings no longer point anywhere. Changes to the result therefore
        /// reach the caller's table only in the first case.
        /// </summary>
        private DataTable MMM(QCNetfileDS.AnnexeEDataTable paramAnnexeEDataTable)
        {
            TaxQCDataRep.TP_ERow some = (TaxQCDataRep.TP_ERow) VP.TP_E.Rows[0];
            if (some.Line30_1 > 0)
                return paramAnnexeEDataTable;
            DataTable dataTable = paramAnnexeEDataTable.Copy();
            DataRow[] arrayOfDataRow = dataTable.Select(global::A.FI.M(23131));
            foreach (DataRow dataRow in arrayOfDataRow)
            {
                QCNetfileDS.AnnexeERow annexeRow = (QCNetfileDS.AnnexeERow) dataRow;
                annexeRow._Table = string.Empty;
                annexeRow.Col = string.Empty;
            }
            // AcceptChanges marks the cleared rows as committed, so the copy reports them as
            // Unchanged rather than Modified.
            dataTable.AcceptChanges();
            return dataTable;
        }

        /// <summary>
        /// Builds UP.Line413 as Line401 + Line402 less the sum of Line399, Line409 and Line411,
        /// then copies it back into YP. For example, 1000 + 200 − (300 + 50 + 0) gives 850. MZ runs
        /// after Line405 and Line406 are set and before Line412 is summed. Line413 uses plain
        /// subtraction, not Sub.
        /// </summary>
        private void WMM()
        {
            UP.Line401 = YP.Line401;
            UP.Line405 = UP.Line401 + UP.Line402;
            UP.Line406 = YP.Line399;
            MZ();
            // E4092 records whether userNetFederalTax.Line429 is zero, picking one of two stored
            // strings.
            if (Zero(userNetFederalTax.Line429))
                UP.E4092 = global::A.FI.M(390);
            else
                UP.E4092 = global::A.FI.M(467);
            UP.Line412 = UP.Line406 + UP.Line409 + UP.Line411;
            UP.Line413 = UP.Line405 - UP.Line412;
            YP.Line413 = UP.Line413;
        }

        /// <summary>
        /// Derives UP.Line18 from YP.Line430 and Line431, takes the larger of the computed Line14
        /// and the entered Line15, subtracts Line17, and passes the result to YP.Line432.
        /// ProcessTP776_42 runs after Line14 is known and before the comparison.
        /// </summary>
        private void IMM()
        {
            UP.Line10 = YP.Line430;
            UP.Line11 = YP.Line431;
            UP.Line12 = Sub(UP.Line10, UP.Line11);
            UP.Line14 = Sub(UP.Line12, UP.Line13);
            ProcessTP776_42();
            // When the computed Line14 wins, the entered Line15 is overwritten with 0. For
            // example, Line12 = 500 and Line13 = 100 give Line14 = 400; an entered Line15 of 450
            // is kept and Line16 = 450.
            if (UP.Line14 > UP.Line15)
            {
                UP.Line16 = UP.Line14;
                UP.Line15 = 0;
            }
            else UP.Line16 = UP.Line15;
            UP.Line18 = Sub(UP.Line16, UP.Line17);
            // Line18_1 shows Line18 only when the steps changed it from Line12. In the example
            // above, 450 differs from 500, so Line18_1 = 450; when they are equal it is 0.
            if (!DblEqual(UP.Line12, UP.Line18))
            {
                UP.Line18_1 = UP.Line18;
            }
            else
            {
                UP.Line18_1 = 0;
            }

            YP.Line432 = UP.Line18;
        }

        /// <summary>
        /// Runs two parallel blocks. Each scales an amount by the ratio Line27 / Line28 and
        /// subtracts it, and the first block's scaled amount becomes the second block's deduction.
        /// Line60 is 85 % of the scaled amounts from blocks that leave a nonzero remainder.
        /// </summary>
        private void RMM()
        {
            UP.Line23 = UP.Line21 + UP.Line22;
            // Line24 is fixed at zero, so Line25 always equals Line23.
            UP.Line24 = 0;
            UP.Line25 = Sub(UP.Line23, UP.Line24);
            double num = 0.0;
            // The ratio is used only when Line28 is nonzero and at least Line27, which keeps it
            // between 0 and 1. Otherwise it stays 0. For example, 30 / 120 gives 0.25, so Line29 =
            // 25 and a Line26 of 4000 gives Line30 = 1000.
            if (Nzero(UP.Line28) && UP.Line28 >= UP.Line27)
            {
                num = UP.Line27 / UP.Line28;
            }
            UP.Line29 = DolMultiply(num, 100.0);
            UP.Line30 = DolMultiply(UP.Line26, num);
            UP.Line31 = Sub(UP.Line25, UP.Line30);
            // The first block's scaled amount is the deduction in the second block, so Line25_1 =
            // Line21 + Line22 − Line30.
            UP.Line24_1 = UP.Line30;
            UP.Line21_1 = UP.Line21;
            UP.Line22_1 = UP.Line22;
            UP.Line23_1 = UP.Line21_1 + UP.Line22_1;
            UP.Line25_1 = Sub(UP.Line23_1, UP.Line24_1);
            num = 0.0;
            if (Nzero(UP.Line28_1) && UP.Line28_1 >= UP.Line27_1)
            {
                num = UP.Line27_1 / UP.Line28_1;
            }
            UP.Line29_1 = DolMultiply(num, 100.0);
            UP.Line30_1 = DolMultiply(UP.Line26_1, num);
            UP.Line31_1 = Sub(UP.Line25_1, UP.Line30_1);
            UP.Line32 = 0;
            UP.Line60 = 0;
            // Only blocks whose remainder is nonzero add their scaled amount. With Line30 = 1000,
            // Line31 nonzero and the second block contributing nothing, Line32 = 1000 and Line60 =
            // 850.
            if (Nzero(UP.Line31))
                UP.Line32 = UP.Line30;
            if (Nzero(UP.Line31_1))
                UP.Line32 += UP.Line30_1;
            UP.Line60 = DolMultiply(UP.Line32, 0.85);
        }

        /// <summary>
        /// YP.Line446 is set by HMM, so this is only current after HMM has run.
        /// </summary>
        public bool RequireSF => Nzero(YP.Line446);

        /// <summary>
        /// False whenever YP.Line446 is zero. Otherwise true when any of ten TP_F lines is nonzero;
        /// some are entered and some, such as Line30 and Line45, are filled by HMM.
        /// </summary>
        public bool RequireSF_A
        {
            get
            {
                TaxQCDataRep.TP_FRow some = (TaxQCDataRep.TP_FRow) VP.TP_F.Rows[0];
                if (Zero(YP.Line446))
                    return false;
                return Nzero(some.Line20) || Nzero(some.Line30) || Nzero(some.Line31) || Nzero(some.Line33) ||
                       Nzero(some.Line41) || Nzero(some.Line42) || Nzero(some.Line44) || Nzero(some.Line45) ||
                       Nzero(some.Line60) || Nzero(some.Line62);
            }
        }

        /// <summary>
        /// Unlike MMM, always returns a copy. The filtered rows are blanked only when TP_F.Line80A
        /// exceeds UJ, as judged by DblGreater.
        /// </summary>
        private DataTable PMM(QCNetfileDS.AnnexeFDataTable paramAnnexeFDataTable)
        {
            TaxQCDataRep.TP_FRow some = (TaxQCDataRep.TP_FRow) VP.TP_F.Rows[0];
            DataTable dataTable = paramAnnexeFDataTable.Copy();
            if (DblGreater(some.Line80A, UJ))
            {
                DataRow[] arrayOfDataRow = dataTable.Select(global::A.FI.M(23317));
                foreach (DataRow dataRow in arrayOfDataRow)
                {
                    QCNetfileDS.AnnexeFRow annexeRow = (QCNetfileDS.AnnexeFRow) dataRow;
                    annexeRow._Table = string.Empty;
                    annexeRow.Col = string.Empty;
                }
            }
            dataTable.AcceptChanges();
            return dataTable;
        }

        /// <summary>
        /// Resets Line68, Line70 and both result columns so that a run ending early leaves no
        /// amounts from an earlier calculation.
        /// </summary>
        private void QMM(TaxQCDataRep.TP_FRow taxQCDataRep_TP_FRow)
        {
            taxQCDataRep_TP_FRow.Line68 = 0;
            taxQCDataRep_TP_FRow.Line70 = 0;
            taxQCDataRep_TP_FRow.Line76A = 0;
            taxQCDataRep_TP_FRow.Line78A = 0;
            taxQCDataRep_TP_FRow.Line80A = 0;
            taxQCDataRep_TP_FRow.Line82A = 0;
            taxQCDataRep_TP_FRow.Line76B = 0;
            taxQCDataRep_TP_FRow.Line78B = 0;
            taxQCDataRep_TP_FRow.Line80B = 0;
            taxQCDataRep_TP_FRow.Line82B = 0;
        }

        /// <summary>
        /// Fills TP_F from YP and the first TP_D250 row and reduces the amounts to Line70. It then
        /// computes YP.Line446 through one of two columns, A or B, chosen by comparing Line70 with
        /// AJ and EJ. Whichever column is used, the other is zeroed.
        /// </summary>
        private void HMM()
        {
            TaxQCDataRep.TP_FRow some = (TaxQCDataRep.TP_FRow) VP.TP_F.Rows[0];
            TaxQCDataRep.TP_D250Row some2 = (TaxQCDataRep.TP_D250Row) VP.TP_D250.Rows[0];
            some.Line10 = YP.Line199;
            // With the M(16025) box clear, Line12 follows YP.Line101. With it checked, the entered
            // value stays but is lowered to YP.Line101 outside loading.
            if (!IsChecked(some, global::A.FI.M(16025)))
                some.Line12 = YP.Line101;
            else if (some.Line12 > YP.Line101)
                if (!engMgr.Loading)
                    some.Line12 = YP.Line101;
            some.Line14 = YP.Line105;
            some.Line16 = some.Line12 + some.Line14;
            some.Line18 = Sub(some.Line10, some.Line16);
            some.Line22 = YP.Line114;
            some.Line23 = YP.Line128;
            some.Line24 = YP.Line166 + YP.Line167;
            some.Line25 = Sub(some.Line23, some.Line24);
            some.Line26 = YP.Line142;
            some.Line28 = YP.Line147;
            some.Line29 = YP.Line148;
            some.Line30 = YP.Line295_2;
            some.Line34 = some.Line20 + some.Line22 + some.Line25 + some.Line26 + some.Line28 + some.Line29 + some.Line30 +
                           some.Line31 + some.Line33;
            some.Line36 = Sub(some.Line18, some.Line34);
            // These four inputs are written before the early return, so they show even when no
            // amount results.
            some.Line77A = KJ;
            some.Line81B = TJ;
            some.Line81A = 0.0;
            some.Line77B = BJ;
            // When Line36 does not exceed AJ, the method stops here. Line446 becomes zero and QMM
            // clears the results, while Line43 to Line58 keep whatever they held before.
            if (!DblGreater(some.Line36, AJ))
            {
                YP.Line446 = 0;
                QMM(some);
                return;
            }
            some.Line43 = YP.Line248;
            some.Line45 = some2.L04 + some2.L05 + some2.L06 + some2.L11 + some2.L14 + some2.L15;
            some.Line46 = YP.Line245;
            some.Line54 = YP.Line225;
            some.Line56 = YP.Line231;
            some.Line58 = YP.Line234;
            some.Line68 = some.Line41 + some.Line42 + some.Line43 + some.Line44 + some.Line45 + some.Line46 + some.Line54 +
                           some.Line56 + some.Line58 + some.Line60 + some.Line62;
            some.Line70 = Sub(some.Line36, some.Line68);
            // Worked case for column A, with Line70 above AJ but not above EJ: a Line70 of KJ +
            // 20000 gives Line78A = 20000 and Line80A = 200. Line81A is 0, so Line82A = 200 unless
            // UJ is lower.
            if (DblGreater(some.Line70, AJ))
            {
                // In column B, 1 % of the excess over BJ is capped at GJ, then TJ is added and the
                // total is capped at ZJ.
                if (DblGreater(some.Line70, EJ))
                {
                    some.Line76B = some.Line70;
                    some.Line78B = Sub(some.Line76B, some.Line77B);
                    some.Line80B = DolMultiply(some.Line78B, 0.01);
                    if (some.Line80B > GJ)
                    {
                        some.Line80B = GJ;
                    }
                    some.Line82B = some.Line80B + some.Line81B;
                    if (DblGreater(some.Line82B, ZJ))
                    {
                        some.Line82B = ZJ;
                    }
                    YP.Line446 = some.Line82B;
                    some.Line76A = 0;
                    some.Line78A = 0;
                    some.Line80A = 0;
                    some.Line82A = 0;
                }
                else
                {
                    some.Line76A = some.Line70;
                    some.Line78A = Sub(some.Line76A, some.Line77A);
                    some.Line80A = DolMultiply(some.Line78A, 0.01);
                    some.Line82A = some.Line80A + some.Line81A;
                    if (DblGreater(some.Line82A, UJ))
                    {
                        some.Line82A = UJ;
                    }
                    YP.Line446 = some.Line82A;
                    some.Line76B = 0;
                    some.Line78B = 0;
                    some.Line80B = 0;
                    some.Line82B = 0;
                }
            }
            else
            {
                some.Line76A = 0;
                some.Line78A = 0;
                some.Line80A = 0;
                some.Line82A = 0;
                some.Line76B = 0;
                some.Line78B = 0;
                some.Line80B = 0;
                some.Line82B = 0;
                YP.Line446 = 0;
            }
        }

        /// <summary>
        /// GP.Line53 and GP.L84 are both written by SMM.
        /// </summary>
        public bool RequireSH => Nzero(GP.Line53) || Nzero(GP.L84);

        /// <summary>
        /// Reads two GP columns as four-character month-day strings, builds both dates in the given
        /// year, and returns the inclusive day count. For example, "0101" to "1231" in a 365-day
        /// year gives 364 + 1 = 365. Null columns, other lengths, non-numeric parts, month above 12
        /// or day above 31 give 0. Only an end date strictly after the start gives a nonzero count.
        /// </summary>
        private int JMM(int paramInt1, string paramString1, string paramString2)
        {
            int num1 = 0;
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            if (!GP.IsNull(paramString1) && !GP.IsNull(paramString2))
            {
                string str1 = (string) GP[paramString1];
                string str2 = (string) GP[paramString2];
                if ((str1.Length == 4) && (str2.Length == 4) && (int.TryParse(str1.Substring(0, 2), out num1)) &&
                    (int.TryParse(str1.Substring(2), out num2)) && (int.TryParse(str2.Substring(0, 2), out num3)) &&
                    (int.TryParse(str2.Substring(2), out num4)))
                {
                    TimeSpan timeSpan;
                    if ((num1 > 12) || (num2 > 31) || (num3 > 12) || (num4 > 31))
                        return 0;
                    try
                    {
                        // Values that pass the range test but form no real date, such as month 00
                        // or February 30, make the DateTime constructor throw, and the catch
                        // returns 0.
                        DateTime time1 = new DateTime(paramInt1, num1, num2);
                        DateTime time2 = new DateTime(paramInt1, num3, num4);
                        if (time2 > time1)
                        {
                            timeSpan = time2 - time1;
                            return timeSpan.Days + 1;
                        }
                    }
                    catch (Exception)
                    {
                        return 0;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Counts days for the prior, current and next year in up to three sets of date columns.
        /// The second and third sets are read only when GP.L10_1 and GP.L10_2, respectively, are
        /// nonblank. The counts are stored, then flag columns are set from them.
        /// </summary>
        private void DMM()
        {
            int i = JMM(TaxEngineManager.TAX_YEAR - 1, global::A.FI.M(23370), global::A.FI.M(23383));
            int j = JMM(TaxEngineManager.TAX_YEAR, global::A.FI.M(23396), global::A.FI.M(23409));
            int k = JMM(TaxEngineManager.TAX_YEAR + 1, global::A.FI.M(23422), global::A.FI.M(23435));
            int m = 0;
            int n = 0;
            int i1 = 0;
            if ((!GP.IsL10_1Null()) && (GP.L10_1.Length > 0))
            {
                m = JMM(TaxEngineManager.TAX_YEAR - 1, global::A.FI.M(23448), global::A.FI.M(23461));
                n = JMM(TaxEngineManager.TAX_YEAR, global::A.FI.M(23474), global::A.FI.M(23487));
                i1 = JMM(TaxEngineManager.TAX_YEAR + 1, global::A.FI.M(23500), global::A.FI.M(23513));
            }
            int i2 = 0;
            int i3 = 0;
            int i4 = 0;
            if ((!GP.IsL10_2Null()) && (GP.L10_2.Length > 0))
            {
                i2 = JMM(TaxEngineManager.TAX_YEAR - 1, global::A.FI.M(23526), global::A.FI.M(23539));
                i3 = JMM(TaxEngineManager.TAX_YEAR, global::A.FI.M(23552), global::A.FI.M(23565));
                i4 = JMM(TaxEngineManager.TAX_YEAR + 1, global::A.FI.M(23578), global::A.FI.M(23591));
            }
            GP.L64N_1 = i;
            GP.L66N_1 = j;
            GP.L68N_1 = k;
            GP.L24N_1 = m;
            GP.L26N_1 = n;
            GP.L28N_1 = i1;
            GP.L24N_2 = i2;
            GP.L26N_2 = i3;
            GP.L28N_2 = i4;
            // A full-year current count sets L76. More than 182 days (half a year) sets L74
            // instead. Anything shorter clears both.
            if (j == 365)
            {
                GP.L74 = string.Empty;
                GP.L76 = global::A.FI.M(390);
            }
            else
            {
                if (j > 182)
                {
                    GP.L74 = global::A.FI.M(390);
                    GP.L76 = string.Empty;
                }
                else
                {
                    GP.L74 = string.Empty;
                    GP.L76 = string.Empty;
                }
            }
            // L78 is set when two adjacent years together reach 365 days and the paired columns
            // hold the two expected values. For example, i = 100 and j = 270 give 370, which
            // qualifies when L64T_1 and L66F_1 match.
            if ((
                    (i + j >= 365)
                    &&
                    (!GP.IsL64T_1Null())
                    &&
                    (GP.L64T_1.Equals(global::A.FI.M(15965)))
                    &&
                    (!GP.IsL66F_1Null())
                    &&
                    (GP.L66F_1.Equals(global::A.FI.M(15951)))
                )
                ||
                (
                    (j + k >= 365)
                    &&
                    (!GP.IsL66T_1Null())
                    &&
                    (GP.L66T_1.Equals(global::A.FI.M(15965)))
                    &&
                    (!GP.IsL68F_1Null())
                    &&
                    (GP.L68F_1.Equals(global::A.FI.M(15951)))
                )
            )
            {
                GP.L78 = global::A.FI.M(390);
            }
            else
            {
                GP.L78 = string.Empty;
            }
            if (n == 365)
            {
                GP.L34_1 = string.Empty;
                GP.L36_1 = global::A.FI.M(390);
            }
            else
            {
                if (n > 182)
                {
                    GP.L34_1 = global::A.FI.M(390);
                    GP.L36_1 = string.Empty;
                }
                else
                {
                    GP.L34_1 = string.Empty;
                    GP.L36_1 = string.Empty;
                }
            }
            // For the additional sets, a full current year alone also sets the flag; otherwise the
            // same adjacent-year rule applies.
            if (
                (
                    (n == 365)
                    ||
                    (
                        (m + n >= 365)
                        &&
                        (!GP.IsL24T_1Null())
                        &&
                        (GP.L24T_1.Equals(global::A.FI.M(15965)))
                        &&
                        (!GP.IsL26F_1Null())
                        &&
                        (GP.L26F_1.Equals(global::A.FI.M(15951)))
                    )
                )
                ||
                (
                    (n + i1 >= 365)
                    &&
                    (!GP.IsL26T_1Null())
                    &&
                    (GP.L26T_1.Equals(global::A.FI.M(15965)))
                    &&
                    (!GP.IsL28F_1Null())
                    &&
                    (GP.L28F_1.Equals(global::A.FI.M(15951)))
                )
            )
            {
                GP.L38_1 = global::A.FI.M(390);
            }
            else
            {
                GP.L38_1 = string.Empty;
            }
            if (i3 == 365)
            {
                GP.L34_2 = string.Empty;
                GP.L36_2 = global::A.FI.M(390);
            }
            else
            {
                if (i3 > 182)
                {
                    GP.L34_2 = global::A.FI.M(390);
                    GP.L36_2 = string.Empty;
                }
                else
                {
                    GP.L34_2 = string.Empty;
                    GP.L36_2 = string.Empty;
                }
            }
            if (
                (
                    (i3 == 365)
                    ||
                    (
                        (i2 + i3 >= 365)
                        &&
                        (!GP.IsL24T_2Null())
                        &&
                        (GP.L24T_2.Equals(global::A.FI.M(15965)))
                        &&
                        (!GP.IsL26F_2Null())
                        &&
                        (GP.L26F_2.Equals(global::A.FI.M(15951)))
                    )
                )
                ||
                (
                    (i3 + i4 >= 365)
                    &&
                    (!GP.IsL26T_2Null())
                    &&
                    (GP.L26T_2.Equals(global::A.FI.M(15965)))
                    &&
                    (!GP.IsL28F_2Null())
                    &&
                    (GP.L28F_2.Equals(global::A.FI.M(15951)))
                )
            )
            {
                GP.L38_2 = global::A.FI.M(390);
            }
            else
            {
                GP.L38_2 = string.Empty;
            }
        }

        /// <summary>
        /// Sets Line41 and Line43 for both sets from MD and WD on every call. Everything else runs
        /// only while one of two tables is being processed: DMM's date flags, the address, L84, and
        /// two identical reduction blocks whose results sum into Line53.
        /// </summary>
        private void SMM()
        {
            GP.Line41_1 = MD;
            GP.Line43_1 = WD;
            GP.Line41_2 = MD;
            GP.Line43_2 = WD;
            if ((!ProcessingTableName.Equals(global::A.FI.M(19516))) && (!ProcessingTableName.Equals(global::A.FI.M(799))))
                return;
            DMM();
            // Unless the M(23604) box is checked, the address and postal code are refreshed from
            // userInfo on each pass.
            if (!IsChecked(GP, global::A.FI.M(23604)))
            {
                if (!userInfo.IsFullAddressNull())
                    GP.Adress = userInfo.FullAddress;
                if (!userInfo.IsPostalCodeNull())
                    GP.PC = userInfo.PostalCode;
            }
            // L84 gets CD only for a married filer whose spouse is 70 or older and who has at
            // least one of four boxes checked; every other case gives 0.
            if (IsQcMaried)
            {
                if (SpouseAge() >= 70)
                {
                    if (IsChecked(GP, global::A.FI.M(23615)) || IsChecked(GP, global::A.FI.M(23622)) ||
                        IsChecked(GP, global::A.FI.M(23629)) || IsChecked(GP, global::A.FI.M(23636)))
                    {
                        GP.L84 = CD;
                    }
                    else
                    {
                        GP.L84 = 0;
                    }
                }
                else
                {
                    GP.L84 = 0;
                }
            }
            else
            {
                GP.L84 = 0;
            }
            int folderNumber = 0;
            int num2 = 0;
            bool b;
            // A block is computed only when both of its identifying columns are nonblank and one
            // of its two boxes is checked; otherwise all its lines are zeroed.
            if ((!GP.IsL10_1Null()) && (!GP.IsL12_1Null()) && (GP.L10_1.Length > 0) && (GP.L12_1.Length > 0))
            {
                b = true;
            }
            else
            {
                b = false;
            }
            bool isRL = b;
            if (isRL && (IsChecked(GP, global::A.FI.M(13881)) || IsChecked(GP, global::A.FI.M(19888))))
            {
                GP.Line44_1 = Sub(GP.Line42_1, GP.Line43_1);
                // The excess of Line42 over Line43 is scaled by RD and capped at PD before being
                // taken from Line41.
                GP.Line46_1 = GP.Line44_1 * RD;
                if (GP.Line46_1 > PD)
                {
                    GP.Line47_1 = PD;
                }
                else
                {
                    GP.Line47_1 = GP.Line46_1;
                }
                GP.Line48_1 = Sub(GP.Line41_1, GP.Line47_1);
                GP.Line49_1 = 0;
                // L18_1 must be eight characters. Characters one to four are read as a year, which
                // must be exactly 18 years before TAX_YEAR, and the next two as a positive count.
                // For example, with Line48_1 = 1200 and a count of 04, Line49_1 = 1200 / 12 × 4 =
                // 400.
                if ((!GP.IsL18_1Null()) && (GP.L18_1.Length == 8))
                {
                    if (
                        (int.TryParse(GP.L18_1.Substring(0, 4), out folderNumber))
                        &&
                        (TaxEngineManager.TAX_YEAR - folderNumber == 18)
                       )
                    {
                        if (
                            (int.TryParse(GP.L18_1.Substring(4, 2), out num2))
                            &&
                            (num2 > 0)
                           )
                        {
                            GP.Line49_1 = GP.Line48_1 / 12.0 * num2;
                        }
                    }
                }
                GP.Line51_1 = GP.Line50_1 + GP.Line49_1;
                double num3 = Sub(GP.Line48_1, GP.Line51_1);
                // Line52 is recomputed when the override column holds an unchecked value. When
                // that column is null or checked, the entered Line52 stays but is capped at the
                // computed figure, except during loading.
                if ((!GP.IsL52Ov_1Null()) && (!IsChecked(GP.L52Ov_1)))
                {
                    GP.Line52_1 = num3;
                }
                else
                {
                    if ((GP.Line52_1 > num3) && (!engMgr.Loading))
                    {
                        GP.Line52_1 = num3;
                    }
                }
            }
            else
            {
                GP.Line44_1 = 0;
                GP.Line46_1 = 0;
                GP.Line47_1 = 0;
                GP.Line48_1 = 0;
                GP.Line49_1 = 0;
                GP.Line51_1 = 0;
                GP.Line52_1 = 0;
            }
            if ((!GP.IsL10_2Null()) && (!GP.IsL12_2Null()) && (GP.L10_2.Length > 0) && (GP.L12_2.Length > 0))
            {
                b = true;
            }
            else
            {
                b = false;
            }
            // Same steps as the first block, for the second set of columns.
            if (b && (IsChecked(GP, global::A.FI.M(23643)) || IsChecked(GP, global::A.FI.M(19948))))
            {
                GP.Line44_2 = Sub(GP.Line42_2, GP.Line43_2);
                GP.Line46_2 = GP.Line44_2 * RD;
                if (GP.Line46_2 > PD)
                {
                    GP.Line47_2 = PD;
                }
                else
                {
                    GP.Line47_2 = GP.Line46_2;
                }
                GP.Line48_2 = Sub(GP.Line41_2, GP.Line47_2);
                GP.Line49_2 = 0;
                if ((!GP.IsL18_2Null()) && (GP.L18_2.Length == 8))
                {
                    if (
                        (int.TryParse(GP.L18_2.Substring(0, 4), out folderNumber))
                        &&
                        (TaxEngineManager.TAX_YEAR - folderNumber == 18)
                       )
                    {
                        if (
                            (int.TryParse(GP.L18_2.Substring(4, 2), out num2))
                            &&
                            (num2 > 0)
                           )
                        {
                            GP.Line49_2 = GP.Line48_2 / 12.0 * num2;
                        }
                    }
                }
                GP.Line51_2 = GP.Line50_2 + GP.Line49_2;
                double num4 = Sub(GP.Line48_2, GP.Line51_2);
                if ((!GP.IsL52Ov_2Null()) && (!IsChecked(GP.L52Ov_2)))
                {
                    GP.Line52_2 = num4;
                }
                else
                {
                    if ((GP.Line52_2 > num4) && (!engMgr.Loading))
                    {
                        GP.Line52_2 = num4;
                    }
                }
            }
            else
            {
                GP.Line44_2 = 0;
                GP.Line46_2 = 0;
                GP.Line47_2 = 0;
                GP.Line48_2 = 0;
                GP.Line49_2 = 0;
                GP.Line51_2 = 0;
                GP.Line52_2 = 0;
            }
            GP.Line53 = GP.Line52_1 + GP.Line52_2;
        }

        /// <summary>
        /// This getter has a side effect. When YP.Line458 is nonzero and AdStr is nonblank, it
        /// strips a string from AdStr and splits the result into 15-character parts. A 40-character
        /// result puts characters 0–14 in AdStr1 and 15–29 in AdStr2, and drops the rest; a
        /// 20-character result leaves 5 characters in AdStr2.
        /// </summary>
        public bool RequireSJ
        {
            get
            {
                TaxQCDataRep.TP_JRow some = (TaxQCDataRep.TP_JRow) VP.TP_J.Rows[0];
                bool b = Nzero(YP.Line458);
                if (b)
                {
                    if ((!some.IsAdStrNull()) && (some.AdStr.Length > 0))
                    {
                        string s = some.AdStr.Replace(global::A.FI.M(23654), string.Empty);
                        if (s.Length <= 15)
                        {
                            some.AdStr1 = s;
                        }
                        else
                        {
                            some.AdStr1 = s.Substring(0, 15);
                            if (s.Length > 30)
                            {
                                some.AdStr2 = s.Substring(15, 15);
                            }
                            else
                            {
                                some.AdStr2 = s.Substring(15);
                            }
                        }
                    }
                }
                return b;
            }
        }

        /// <summary>
        /// An index at or beyond the row count returns false; otherwise the result is whether that
        /// row's Line19 is nonzero.
        /// </summary>
        public bool RequireTPZ1029MD5(int index)
        {
            if (VP.TPZ1029MD5.Rows.Count <= index) return false;
            TaxQCDataRep.TPZ1029MD5Row some = (TaxQCDataRep.TPZ1029MD5Row) VP.TPZ1029MD5.Rows[index];
            return Nzero(some.Line19);
        }
    }
}
