/*
 * Computes Quebec worksheet lines for this part of QuebecTaxProcessor. KCM fills the LE35 form
 * from RC381, TP_L and YP values, UCM totals four dependant tables into YP lines, and ZCM fills
 * the TP credit and medical-expense lines, using LCM as one of its tests.
 * HandleProvincialTax(tableName, colName, rownumb) maps a changed table name to ProcessP428, a
 * slip handler, moving expenses, PZ or TCM, and reports whether it handled that table. RequireSA
 * and RequireSB only read totals that UCM and ZCM write, so they reflect the last run of those
 * methods. Values pass between methods through shared rows such as YP and TP.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;

namespace ZenleRex.TaxEngine2014 {

    public partial class QuebecTaxProcessor : ProvincialTaxProcessor {

        /// <summary>
        /// Fills LE35 in line order, because each line reads lines computed just above it. It ends
        /// by writing YP.Line452 and, for T1, running schedule 8.
        /// </summary>
        private void KCM() {
            TaxQCDataRep.LE35Row lE = (TaxQCDataRep.LE35Row)VP.LE35.Rows[0];
            TaxDataRep.RC381Row rc381Row = (TaxDataRep.RC381Row)engMgr.DataCache.RC381.Rows[rowId];
            TaxQCDataRep.TP_LRow tP_LRow = (TaxQCDataRep.TP_LRow)VP.TP_L.Rows[0];
            lE.Line1 = rc381Row.Line1_1;
            lE.Line2 = rc381Row.Line1_2;
            lE.Line3 = YP.Line96_1;
            lE.Line5 = YP.Line98_1;
            lE.Line6 = lE.Line3 + lE.Line5;
            // Line7 is Line3's share of Line3 + Line5. For example, Line3 = 300 and Line5 = 700
            // give Line6 = 1000 and a ratio of 0.3, so Line9 becomes 0.3 × Line8. When Line6 is
            // zero or negative, the ratio is 0, which avoids dividing by zero.
            lE.Line7 = lE.Line6 > 0.0001 ? Truncate5Decimal(lE.Line3 / lE.Line6) : 0.0;
            lE.Line8 = rc381Row.Line1_14;
            lE.Line9 = lE.Line7 * lE.Line8;
            lE.Line10 = lE.Line7;
            lE.Line13 = Sub(lE.Line1, lE.Line8);
            lE.Line14 = lE.Line10 * lE.Line13;
            lE.Line17 = Sub(lE.Line3, lE.Line9);
            lE.Line18 = lE.Line14;
            // Line18 is the smaller of Line14 and Line17.
            if (lE.Line18 > lE.Line17) {
                lE.Line18 = lE.Line17;
            }

            lE.Line19 = DolMultiply(lE.Line18, 0.0495);
            // A negative TP_L Line27 counts as zero here.
            lE.Line21 = ((tP_LRow.Line27 < 0.0) ? 0.0 : tP_LRow.Line27);
            lE.Line22 = tP_LRow.Line40;
            lE.Line23 = lE.Line5 + lE.Line21 + lE.Line22 + lE.Line22_1;
            lE.Line24 = rc381Row.Line1_23;
            lE.Line26 = Sub(lE.Line24, lE.Line9);
            lE.Line27 = Sub(lE.Line23, lE.Line26);
            lE.Line30 = Sub(lE.Line2, lE.Line24);
            lE.Line32 = Sub(lE.Line30, lE.Line18);
            lE.Line33 = lE.Line27;
            // Line33 is capped at Line32, so the 0.05175 rate applies to at most Line32.
            if (lE.Line33 > lE.Line32) {
                lE.Line33 = lE.Line32;
            }

            lE.Line34 = DolMultiply(lE.Line33, 0.05175);
            lE.Line35 = YP.Line96;
            lE.Line36 = YP.Line98;
            lE.Line37 = lE.Line35 + lE.Line36;
            lE.Line40 = lE.Line19 + lE.Line34;
            lE.Line41 = Sub(lE.Line37, lE.Line40);
            // The remainder after both rate amounts is written into YP.Line452 for use outside
            // this form.
            YP.Line452 = lE.Line41;
            lE.Line42 = lE.Line19;
            // Line42 is the smaller of Line19 and Line37.
            if (lE.Line42 > lE.Line37) {
                lE.Line42 = lE.Line37;
            }

            // 20.2020202… is 1 / 0.0495, so this turns the 0.0495-rate amount back into its base.
            // For example, 49.50 gives about 1000.00, subject to DolMultiply's rounding.
            lE.Line43 = DolMultiply(lE.Line42, 20.2020202020202);
            lE.Line46 = Sub(lE.Line37, lE.Line42);
            // 19.3236714… is 1 / 0.05175, which grosses up the remainder at the Line34 rate in the
            // same way.
            lE.Line47 = DolMultiply(lE.Line46, 19.32367149758454);
            lE.Line48 = lE.Line43 + lE.Line47;
            lE.Line50 = lE.Line48 + lE.Line24;
            lE.Line52 = Sub(lE.Line50, lE.Line6);
            lE.Line56 = lE.Line21 + lE.Line22 + lE.Line22_1;
            lE.Line58 = Sub(lE.Line56, lE.Line52);
            lE.Line61 = Sub(lE.Line30, lE.Line48);
            lE.Line62 = lE.Line58;
            // Line62 is capped at Line61.
            if (lE.Line62 > lE.Line61) {
                lE.Line62 = lE.Line61;
            }

            lE.Line63 = DolMultiply(lE.Line62, 0.1035);
            lE.Line64 = DolMultiply(lE.Line63, 0.5);
            if (ProcessingTableName.Equals("T1")) {
                ProcessSchedule8();
            }
        }

        /// <summary>
        /// Rounds C to cents, multiplies it by M, and then rounds again after taking off 0.001.
        /// That step makes an exact half cent go down. For example, C = 1.00 and M = 0.125 give
        /// 0.125, then 0.124, which rounds to 0.12 instead of 0.13.
        /// </summary>
        private double BCM(double C, double M) {
            double value = Math.Round(C, 2, MidpointRounding.AwayFromZero) * M;
            return Math.Round(value - 0.001, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Calling this has no effect for this processor.
        /// </summary>
        public override void ClaimCredits(bool claim) {
        }

        /// <summary>
        /// Has no effect for this processor.
        /// </summary>
        protected override void ProcessP479() {
        }

        /// <summary>
        /// Recomputes Total on each TP_1_R_2 row from OldAmt and Delta according to the row's
        /// AddMinus sign.
        /// </summary>
        private void TCM() {
            TaxQCDataRep.TP_1_R_2Row tP_1_R_2Row = (TaxQCDataRep.TP_1_R_2Row)VP.TP_1_R_2.Rows[0];
            IEnumerator enumerator = VP.TP_1_R_2.Rows.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    DataRow dataRow = (DataRow)enumerator.Current;
                    TaxQCDataRep.TP_1_R_2Row tP_1_R_2Row2 = dataRow as TaxQCDataRep.TP_1_R_2Row;
                    if (tP_1_R_2Row2 != null) {
                        // A null AddMinus, or any value other than "+" or "-", leaves that row's
                        // Total as it was.
                        switch (tP_1_R_2Row2.IsAddMinusNull() ? string.Empty : tP_1_R_2Row2.AddMinus) {
                            case "+":
                                tP_1_R_2Row2.Total = tP_1_R_2Row2.OldAmt + tP_1_R_2Row2.Delta;
                                break;
                            case "-":
                                tP_1_R_2Row2.Total = tP_1_R_2Row2.OldAmt - tP_1_R_2Row2.Delta;
                                break;
                        }
                    }
                }
            } finally {
                // Disposes the enumerator when it implements IDisposable, even if a row throws.
                IDisposable disposable;
                if ((disposable = (enumerator as IDisposable)) != null) {
                    disposable.Dispose();
                }
            }
        }

        public override bool HandleProvincialTax(string tableName) {
            // Every call to this overload throws; callers must use the overload that takes a
            // column and row.
            throw new ApplicationException("QCCalcException: Quebec tax calculations must be done at the worksheet level.");
        }

        public override bool HandleProvincialTax(string tableName, string colName, int rownumb) {
            // Exact table names whose change only needs ProcessP428. The array is typed string[]
            // so that the cast below succeeds.
            object[] items = new string[56]{ "TP_7", "TP_1", "TP_2", "TP_4", "TP_5", "LE23", "TP_9", "TP_8", "TP_10", "TP_11", "TP_12", "TP_13", "LE34", "TP_15", "TP_16", "TP_17", "TP_14", "TP_18_A", "TP_18_B", "TP_18_C", "TP_19_R", "LE35",
    "LE44", "TP_20", "LE46", "TP_22", "TP_24", "TP_21", "TP_25", "IH_CALC", "IH_I", "IH_II", "IH_III", "IH_IV", "V_V_CALC", "VSV_D", "LE54", "LE52", "VSV_CALC",
    "LE55", "VSV_CALC2", "TP_27", "VIP_CALC", "ITSREP", "LE_32_O", "LE_412", "TP_23", "HO_DE", "LE_29", "F_101", "ITSF_REP", "TP_20_R", "TP_21_R", "TP_26_R", "TP_2_R", "TP_3_R"};
            // BH is filled once, on the first call, and reused after that.
            if (BH == null) {
                BH = new StringCollection();
                BH.AddRange((string[])items);
            }
            // A change to the Source column of these slip tables runs the matching handler. On its
            // own this does not make the method return true.
            if (tableName.Equals("T4A")) {
                if (colName.Equals("Source")) {
                    HandleRL2Update();
                }
            }
            if (tableName.Equals("T5")) {
                if (colName.Equals("Source")) {
                    HandleT5Change();
                }
            }
            if (tableName.Equals("T5007")) {
                if (colName.Equals("Source")) {
                    HandleT5007Change();
                }
            }
            if (tableName.Equals("RelDep3")) {
                if (colName.Equals("Source")) {
                    HandleT3Change();
                }
            }
            // TH is true only while this block runs. A nested TP call made from inside ProcessP428
            // or the spouse refresh therefore skips the block, and that nested call then clears TH
            // itself at the next line.
            if (!TH && tableName.Equals("TP")) {
                TH = true;
                ProcessP428();
                if (engMgr.IsLinkedReturns) {
                    engMgr.SpouseEngineMgr.RefreshTable("TP");
                }
            }
            TH = false;
            // "TP" itself is not in BH and matches no prefix below, so after the block above it
            // returns false. Matching is exact, so "TP_3_R_2" does not hit the "TP_3_R" entry and
            // reaches TCM.
            if (BH.Contains(tableName)) {
                ProcessP428();
                return true;
            }
            // For any PA_ table, the form of the processor returned for id 35 and this row is
            // recomputed first, if that processor is a TP80Processor. ProcessP428 runs after it.
            if (tableName.StartsWith("PA_")) {
                (engMgr.GetProcessor(35, rownumb) as TP80Processor)?.LocalProcessForm();
                ProcessP428();
                return true;
            }
            // Checked after BH, so "TP_23" alone goes through BH, while "TP_23_…" tables recompute
            // moving expenses first.
            if (tableName.StartsWith("TP_23_")) {
                ComputeQuebecMovingExpenses();
                ProcessP428();
                return true;
            }
            if (tableName.StartsWith("SM_")) {
                PZ();
                return true;
            }
            if (tableName.Equals("TP_3_R_2")) {
                TCM();
                return true;
            }
            // False means none of the rules above recognised the table.
            return false;
        }

        /// <summary>
        /// Runs every slip handler once after loading, so derived values match the loaded data
        /// before any edit.
        /// </summary>
        protected override void OnEndLoading() {
            HandleRL2Update();
            HandleT4AChange();
            HandleT4EChange();
            HandleT4PSChange();
            HandleT5Change();
            HandleT3Change();
            HandleT5007Change();
            HandleT5008Change();
            HandleT5013Change();
        }

        /// <summary>
        /// Reading this property also rewrites the split-name fields of every TP_A_C row. It
        /// returns true when any of the four totals written by UCM is nonzero.
        /// </summary>
        public bool RequireSA {
            get {
                IEnumerator enumerator = VP.TP_A_C.Rows.GetEnumerator();
                try {
                    while (enumerator.MoveNext()) {
                        DataRow dataRow = (DataRow)enumerator.Current;
                        TaxQCDataRep.TP_A_CRow tP_A_CRow = (TaxQCDataRep.TP_A_CRow)dataRow;
                        if (tP_A_CRow.IsFnameNull()) {
                            tP_A_CRow.L31_1 = string.Empty;
                        }
                        else {
                            string text = tP_A_CRow.Fname;
                            // Names of up to 10 characters go into the first field, and the second
                            // field is cleared. A null name clears only the first field.
                            if (text.Length <= 10) {
                                tP_A_CRow.L31_1 = text;
                                tP_A_CRow.L31_2 = string.Empty;
                            }
                            else {
                                // Longer names are split into 10 characters plus at most 4 more,
                                // and the rest is dropped. For example, "ABCDEFGHIJKLMNOP" gives
                                // "ABCDEFGHIJ" and "KLMN".
                                int num = text.Length - 10;
                                if (num > 4) {
                                    num = 4;
                                }
                                tP_A_CRow.L31_1 = text.Substring(0, 10);
                                tP_A_CRow.L31_2 = text.Substring(10, num);
                            }
                        }
                        if (tP_A_CRow.IsLnameNull()) {
                            tP_A_CRow.L32_1 = string.Empty;
                        }
                        else {
                            string text2 = tP_A_CRow.Lname;
                            if (text2.Length <= 10) {
                                tP_A_CRow.L32_1 = text2;
                                tP_A_CRow.L32_2 = string.Empty;
                            }
                            else {
                                int num2 = text2.Length - 10;
                                if (num2 > 4) {
                                    num2 = 4;
                                }
                                tP_A_CRow.L32_1 = text2.Substring(0, 10);
                                tP_A_CRow.L32_2 = text2.Substring(10, num2);
                            }
                        }
                    }
                } finally {
                    IDisposable disposable;
                    if ((disposable = (enumerator as IDisposable)) != null) {
                        disposable.Dispose();
                    }
                }
                if (!Nzero(YP.L367_22) && !Nzero(YP.L367_29) && !Nzero(YP.L367_56)) {
                    return Nzero(YP.Line398_1);
                }
                return true;
            }
        }

        /// <summary>
        /// Rebuilds four YP totals from tables TP_A_A to TP_A_D. Each total is reset first and then
        /// summed only over rows with a first name, a last name and, for the first three tables, a
        /// Dob whose first four characters parse as a year.
        /// </summary>
        private void UCM() {
            YP.L367_22 = 0.0;
            IEnumerator enumerator = VP.TP_A_A.Rows.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    DataRow dataRow = (DataRow)enumerator.Current;
                    TaxQCDataRep.TP_A_ARow tP_A_ARow = (TaxQCDataRep.TP_A_ARow)dataRow;
                    // Line7 is capped at UH and written back to the row before any test, so the
                    // cap also applies to rows that are skipped.
                    if (tP_A_ARow.Line7 > UH) {
                        tP_A_ARow.Line7 = UH;
                    }
                    int num = -1;
                    // -1 marks a Dob that is missing, not 8 characters long, or whose year does
                    // not parse. The age is the tax year minus that year.
                    if (!tP_A_ARow.IsDobNull() && tP_A_ARow.Dob.Length == 8 && int.TryParse(tP_A_ARow.Dob.Substring(0, 4), out int result)) {
                        num = TaxEngineManager.TAX_YEAR - result;
                    }
                    // Rows with a missing name or unusable Dob, and people older than 18, are
                    // zeroed and left out. Age 18 itself still counts.
                    if (tP_A_ARow.IsFnameNull() || string.IsNullOrEmpty(tP_A_ARow.Fname) || tP_A_ARow.IsLnameNull() || string.IsNullOrEmpty(tP_A_ARow.Lname) || num == -1 || num > 18) {
                        tP_A_ARow.Line14 = 0.0;
                        tP_A_ARow.Line18 = 0.0;
                        tP_A_ARow.Line20 = 0.0;
                        tP_A_ARow.Line21 = 0.0;
                    }
                    else {
                        tP_A_ARow.Line14 = tP_A_ARow.Line10 + tP_A_ARow.Line12;
                        tP_A_ARow.Line18 = Sub(tP_A_ARow.Line14, tP_A_ARow.Line16);
                        // Line20 is 80% of Line18 and is taken off the capped Line7.
                        tP_A_ARow.Line20 = DolMultiply(tP_A_ARow.Line18, 0.8);
                        tP_A_ARow.Line21 = Sub(tP_A_ARow.Line7, tP_A_ARow.Line20);
                        YP.L367_22 += tP_A_ARow.Line21;
                    }
                }
            } finally {
                IDisposable disposable;
                if ((disposable = (enumerator as IDisposable)) != null) {
                    disposable.Dispose();
                }
            }
            YP.L367_29 = 0.0;
            YP.L448_2 = 0;
            IEnumerator enumerator2 = VP.TP_A_B.Rows.GetEnumerator();
            try {
                while (enumerator2.MoveNext()) {
                    DataRow dataRow2 = (DataRow)enumerator2.Current;
                    TaxQCDataRep.TP_A_BRow tP_A_BRow = (TaxQCDataRep.TP_A_BRow)dataRow2;
                    int num2 = -1;
                    // num2 is set only when the year parses. People under 18 are skipped, and so
                    // is an unparsed Dob at the next test because num2 stays -1.
                    if ((!tP_A_BRow.IsDobNull() && tP_A_BRow.Dob.Length == 8 && int.TryParse(tP_A_BRow.Dob.Substring(0, 4), out int result2)) && (num2 = TaxEngineManager.TAX_YEAR - result2) < 18) {
                        continue;
                    }
                    if (tP_A_BRow.IsFnameNull() || string.IsNullOrEmpty(tP_A_BRow.Fname) || tP_A_BRow.IsLnameNull() || string.IsNullOrEmpty(tP_A_BRow.Lname) || num2 == -1) {
                        continue;
                    }
                    YP.L367_29 += tP_A_BRow.Line28;
                    // L448_2 counts the counted rows whose Line28 is nonzero. Part C below only
                    // looks for name matches when this count is not 0.
                    if (Nzero(tP_A_BRow.Line28)) {
                        YP.L448_2++;
                    }
                }
            } finally {
                IDisposable disposable2;
                if ((disposable2 = (enumerator2 as IDisposable)) != null) {
                    disposable2.Dispose();
                }
            }
            YP.L367_56 = 0.0;
            IEnumerator enumerator3 = VP.TP_A_C.Rows.GetEnumerator();
            try {
                while (enumerator3.MoveNext()) {
                    DataRow dataRow3 = (DataRow)enumerator3.Current;
                    TaxQCDataRep.TP_A_CRow tP_A_CRow = (TaxQCDataRep.TP_A_CRow)dataRow3;
                    // Line37 is set on every row, including rows that are then zeroed.
                    tP_A_CRow.Line37 = DolMultiply(ZH, ProrateFactor);
                    int num3 = -1;
                    if (!tP_A_CRow.IsDobNull() && tP_A_CRow.Dob.Length == 8 && int.TryParse(tP_A_CRow.Dob.Substring(0, 4), out int result3)) {
                        num3 = TaxEngineManager.TAX_YEAR - result3;
                    }
                    // Here the age test is reversed from TP_A_A: people under 18 are excluded, and
                    // 18 or older qualify.
                    if (tP_A_CRow.IsFnameNull() || string.IsNullOrEmpty(tP_A_CRow.Fname) || tP_A_CRow.IsLnameNull() || string.IsNullOrEmpty(tP_A_CRow.Lname) || num3 == -1 || num3 < 18) {
                        tP_A_CRow.Line41 = 0.0;
                        tP_A_CRow.Line46 = 0.0;
                        tP_A_CRow.Line50 = 0.0;
                        tP_A_CRow.Line52 = 0.0;
                        tP_A_CRow.Line54 = 0.0;
                        continue;
                    }
                    if (YP.L448_2 != 0) {
                        bool flag = false;
                        IEnumerator enumerator4 = VP.TP_A_B.Rows.GetEnumerator();
                        try {
                            while (enumerator4.MoveNext()) {
                                DataRow dataRow4 = (DataRow)enumerator4.Current;
                                TaxQCDataRep.TP_A_BRow tP_A_BRow2 = (TaxQCDataRep.TP_A_BRow)dataRow4;
                                // A TP_A_C row whose first and last names exactly match any TP_A_B
                                // row with both names filled is zeroed and left out. Matching is
                                // case-sensitive, and that TP_A_B row's Line28 and age are not
                                // checked.
                                if (!tP_A_BRow2.IsFnameNull() && !string.IsNullOrEmpty(tP_A_BRow2.Fname) && !tP_A_BRow2.IsLnameNull() && !string.IsNullOrEmpty(tP_A_BRow2.Lname) && (tP_A_CRow.Fname.Equals(tP_A_BRow2.Fname) && tP_A_CRow.Lname.Equals(tP_A_BRow2.Lname))) {
                                    tP_A_CRow.Line41 = 0.0;
                                    tP_A_CRow.Line46 = 0.0;
                                    tP_A_CRow.Line50 = 0.0;
                                    tP_A_CRow.Line52 = 0.0;
                                    tP_A_CRow.Line54 = 0.0;
                                    flag = true;
                                    break;
                                }
                            }
                        } finally {
                            IDisposable disposable3;
                            if ((disposable3 = (enumerator4 as IDisposable)) != null) {
                                disposable3.Dispose();
                            }
                        }
                        if (flag) {
                            continue;
                        }
                    }
                    tP_A_CRow.Line40 = 0.0;
                    // Only at age exactly 18 are characters 5–6 of Dob read as a month. A month of
                    // "07" gives Line40 = 7 × GH, which is taken off Line37.
                    if (num3 == 18 && int.TryParse(tP_A_CRow.Dob.Substring(4, 2), out int result4)) {
                        tP_A_CRow.Line40 = (double)result4 * GH;
                    }
                    tP_A_CRow.Line41 = Sub(tP_A_CRow.Line37, tP_A_CRow.Line40);
                    tP_A_CRow.Line46 = tP_A_CRow.Line42 + tP_A_CRow.Line44;
                    tP_A_CRow.Line50 = Sub(tP_A_CRow.Line46, tP_A_CRow.Line48);
                    tP_A_CRow.Line52 = DolMultiply(tP_A_CRow.Line50, 0.8);
                    tP_A_CRow.Line54 = Sub(tP_A_CRow.Line41, tP_A_CRow.Line52);
                    YP.L367_56 += tP_A_CRow.Line54;
                }
            } finally {
                IDisposable disposable5;
                if ((disposable5 = (enumerator3 as IDisposable)) != null) {
                    disposable5.Dispose();
                }
            }
            YP.Line398_1 = 0.0;
            IEnumerator enumerator5 = VP.TP_A_D.Rows.GetEnumerator();
            try {
                while (enumerator5.MoveNext()) {
                    DataRow dataRow5 = (DataRow)enumerator5.Current;
                    TaxQCDataRep.TP_A_DRow tP_A_DRow = (TaxQCDataRep.TP_A_DRow)dataRow5;
                    // TP_A_D rows need both names but no Dob.
                    if (!tP_A_DRow.IsFnameNull() && !string.IsNullOrEmpty(tP_A_DRow.Fname) && !tP_A_DRow.IsLnameNull() && !string.IsNullOrEmpty(tP_A_DRow.Lname)) {
                        YP.Line398_1 += tP_A_DRow.Line65;
                    }
                }
            } finally {
                IDisposable disposable4;
                if ((disposable4 = (enumerator5 as IDisposable)) != null) {
                    disposable4.Dispose();
                }
            }
        }

        /// <summary>
        /// True when any of the five lines written by ZCM is nonzero.
        /// </summary>
        public bool RequireSB {
            get {
                if (!Nzero(TP.Line33) && !Nzero(TP.Line36) && !Nzero(TP.Line50) && !Nzero(YP.Line361)) {
                    return Nzero(YP.Line381);
                }
                return true;
            }
        }

        /// <summary>
        /// Fills the TP schedule in order: base amounts, the user and spouse parts 1 and 2, the
        /// credit total in Line34 (copied to YP.Line361), the medical lines up to Line40 (copied to
        /// YP.Line381), the Line41–50 credit, and the Line60–69 lines.
        /// </summary>
        private void ZCM() {
            TP.Line10 = YP.Line275;
            TP.Line12 = YP.Line51;
            TP.Line14 = TP.Line10 + TP.Line12;
            TP.Line16 = CJ;
            TP.Line18 = Sub(TP.Line14, TP.Line16);
            // When OP is true and RL_16 on TP is the field being processed, the spouse's TP is
            // refreshed before the values below are computed.
            if (OP && ProcessingTableName.Equals("TP") && ProcessingColName.Equals("RL_16")) {
                engMgr.SpouseEngineMgr.RefreshTable("TP");
            }
            bool isQcMaried = IsQcMaried;
            TP.Line21 = 0.0;
            // Line20 and Line21 apply only when L36_I is checked and the person is not married.
            // Line21 also needs L36_5.
            if (IsChecked(TP, "L36_I") && !isQcMaried) {
                TP.Line20 = MJ;
                if (IsChecked(TP, "L36_5") && !isQcMaried) {
                    TP.Line21 = Sub(WJ, IJ * TP.Line21_1);
                }
            }
            else {
                TP.Line20 = 0.0;
            }
            if (UserAge() >= 65) TP.Line22 = RJ;
            else TP.Line22 = 0.0;
            if (IsQcMaried) {
                if (SpouseAge() >= 65) TP.Line23 = PJ;
                else TP.Line23 = 0.0;
            }
            else {
                TP.Line23 = 0.0;
            }
            if (!IsQcMaried) {
                TP.Line33 = 0.0;
            }
            // Part 1 is computed only when YP.Line122 or Line123 is nonzero. Line1_2 is never set
            // here, so its stored value enters Line1_6.
            if (Nzero(YP.Line122) || Nzero(YP.Line123)) {
                TaxQCDataRep.TP_D250Row tP_D250Row = (TaxQCDataRep.TP_D250Row)VP.TP_D250.Rows[0];
                TaxQCDataRep.TP_D297Row tP_D297Row = (TaxQCDataRep.TP_D297Row)VP.TP_D297.Rows[0];
                TP.Line1_1 = YP.Line122 + YP.Line123;
                TP.Line1_3 = YP.Line293;
                TP.Line1_4 = tP_D297Row.Line9 + tP_D297Row.Line12 + tP_D297Row.Line18;
                TP.Line1_5 = YP.Line245;
                TP.Line1_6 = TP.Line1_2 + TP.Line1_3 + TP.Line1_4 + TP.Line1_5;
                TP.Line1_7 = Sub(TP.Line1_1, TP.Line1_6);
                // Line1_7 is capped at HJ.
                if (DblGreater(TP.Line1_7, HJ)) {
                    TP.Line1_7 = HJ;
                }
            }
            else {
                TP.Line1_1 = 0.0;
                TP.Line1_3 = 0.0;
                TP.Line1_4 = 0.0;
                TP.Line1_5 = 0.0;
                TP.Line1_6 = 0.0;
                TP.Line1_7 = 0.0;
            }
            // With OP, part 2 comes from the NP and FP rows. Without OP, it is cleared when not
            // married, and when married the stored Line2_1–Line2_5 are kept.
            if (OP) {
                if (Nzero(FP.Line122) || Nzero(FP.Line123)) {
                    TaxQCDataRep.TP_D250Row tP_D250Row2 = (TaxQCDataRep.TP_D250Row)NP.TP_D250.Rows[0];
                    TaxQCDataRep.TP_D297Row tP_D297Row2 = (TaxQCDataRep.TP_D297Row)NP.TP_D297.Rows[0];
                    TP.Line2_1 = FP.Line122 + FP.Line123;
                    TP.Line2_3 = FP.Line293;
                    TP.Line2_4 = tP_D297Row2.Line9 + tP_D297Row2.Line12 + tP_D297Row2.Line18;
                    TP.Line2_5 = FP.Line245;
                }
                else {
                    TP.Line2_1 = 0.0;
                    TP.Line2_3 = 0.0;
                    TP.Line2_4 = 0.0;
                    TP.Line2_5 = 0.0;
                    TP.Line2_6 = 0.0;
                    TP.Line2_7 = 0.0;
                }
            }
            else if (!IsQcMaried) {
                TP.Line2_1 = 0.0;
                TP.Line2_3 = 0.0;
                TP.Line2_4 = 0.0;
                TP.Line2_5 = 0.0;
                TP.Line2_6 = 0.0;
            }
            // Line2_6 and Line2_7 are recomputed here in every case, from whatever Line2_1–Line2_5
            // values the branches above left.
            TP.Line2_6 = TP.Line2_2 + TP.Line2_3 + TP.Line2_4 + TP.Line2_5;
            TP.Line2_7 = Sub(TP.Line2_1, TP.Line2_6);
            if (DblGreater(TP.Line2_7, HJ))
                TP.Line2_7 = HJ;
            TP.Line27 = TP.Line1_7;
            TP.Line28 = TP.Line2_7;
            TP.Line30 = TP.Line20 + TP.Line21 + TP.Line22 + TP.Line23 + TP.Line27 + TP.Line28;
            TP.Line31 = DolMultiply(TP.Line18, QJ);
            TP.Line32 = Sub(TP.Line30, TP.Line31);
            // If IsLinked is true and Laf is not checked, Line33 takes the SPValue value for TP,
            // LAF. Otherwise it keeps its value, or the 0 set earlier when not married.
            if (IsLinked && !IsChecked(TP, "Laf")) {
                TP.Line33 = SPValue("TP", "LAF");
            }

            TP.Line34 = Sub(TP.Line32, TP.Line33);
            YP.Line361 = TP.Line34;
            TP.L36_2 = GetMultiValue((DataTable)engMgr.DataCache.RL1, "RL1_33") + GetMultiValue((DataTable)VP.RL22, "Box30");
            TP.L36_1 = userFederalTax.Line330;
            double medicalExpAtt = TaxGlobalContants.MedicalExpAtt;
            double medicalExpVan = TaxGlobalContants.MedicalExpVan;
            double medicalExpMov = TaxGlobalContants.MedicalExpMov;
            bool attChecked = IsChecked(userFederalTax, "L330_SPEC60");
            bool attChecked2 = IsChecked(userFederalTax, "L330_SPEC_M");
            // Each attendant amount, each van amount and each moving amount is capped separately
            // at its own limit. The attendant caps are skipped when their SPEC box is checked. For
            // example, an entry of 1.5 × the cap counts as the cap.
            var l330 = (userFederalTax.Line330_A > medicalExpAtt && !attChecked) ? medicalExpAtt : userFederalTax.Line330_A;
            var l3302 = (userFederalTax.Line330_A2 > medicalExpAtt && !attChecked2) ? medicalExpAtt : userFederalTax.Line330_A2;
            TP.L36_1 = l330 + l3302;
            l330 = (userFederalTax.Line330_V > medicalExpVan) ? medicalExpVan : userFederalTax.Line330_V;
            l3302 = (userFederalTax.Line330_V2 > medicalExpVan) ? medicalExpVan : userFederalTax.Line330_V2;
            TP.L36_1 += l330 + l3302;
            var l330_3 = (userFederalTax.Line330_M > medicalExpMov) ? medicalExpMov : userFederalTax.Line330_M;
            var l3302_3 = (userFederalTax.Line330_M2 > medicalExpMov) ? medicalExpMov : userFederalTax.Line330_M2;
            TP.L36_1 += l330_3 + l3302_3;
            TP.L36_1 += userFederalTax.Line330_O;
            TP.L36_1 +=
                GetMultiValue((DataTable)engMgr.DataCache.T4, "Box28") +
                GetMultiValue((DataTable)engMgr.DataCache.UserT4A, "USERT4A_28");
            TP.Line36 = Sub(TP.L36_1 + TP.L36_2 + TP.L36_3 + ZP.Line98, TP.L36_4);
            TP.Line36 += userFederalTax.Line330_DP;
            TP.Line36 += userFederalTax.Line330_PS;
            // The cap writes back into the federal row, so Line330_TP itself is lowered there to
            // at most Line36.
            if (userFederalTax.Line330_TP > TP.Line36) {
                userFederalTax.Line330_TP = TP.Line36;
            }
            TP.Line36 -= userFederalTax.Line330_TP;

            // Line36 is never left negative.
            if (TP.Line36 < 0d) {
                TP.Line36 = 0d;
            }
            TP.Line37 = TP.Line14;
            TP.Line39 = DolMultiply(TP.Line37, JJ);
            TP.Line40 = Sub(TP.Line36, TP.Line39);
            YP.Line381 = TP.Line40;
            TP.Line36N = TP.Line36;
            TP.Line46 = OJ;
            if (IsChecked(TP, "L41_SPEC")) {
                TP.Line41 = 0.0; TP.Line43 = 0.0; TP.Line44 = 0.0; TP.Line45 = 0.0; TP.Line47 = 0.0; TP.Line48 = 0.0; TP.Line50 = 0.0;
            } else if (TP.Line14 > DJ || UserAge() < 18 || !Nzero(YP.Line381) || LCM <= SJ) {
                TP.Line41 = 0.0; TP.Line43 = 0.0; TP.Line44 = 0.0; TP.Line45 = 0.0; TP.Line47 = 0.0; TP.Line48 = 0.0; TP.Line50 = 0.0;
            } else {
                TP.Line41 = TP.Line40;
                TP.Line43 = TP.Line41 + TP.Line42;
                TP.Line44 = DolMultiply(TP.Line43, VJ);
                // Line44 is capped at NJ. It is then reduced by YJ times the part of Line14 above
                // OJ.
                if (DblGreater(TP.Line44, NJ)) TP.Line44 = NJ;
                TP.Line45 = TP.Line14;
                TP.Line47 = Sub(TP.Line45, TP.Line46);
                TP.Line48 = DolMultiply(TP.Line47, YJ);
                TP.Line50 = Sub(TP.Line44, TP.Line48);
            }
            // The N copies of Line41 and Line42 are kept only when the credit in Line50 is
            // nonzero.
            if (Nzero(TP.Line50)) {
                TP.Line41N = TP.Line41;
                TP.Line42N = TP.Line42;
            }
            else {
                TP.Line41N = 0.0;
                TP.Line42N = 0.0;
            }
            TP.Line62 = FJ;
            TP.Line64 = Sub(TP.Line60, TP.Line62);
            TP.Line67 = TP.Line64 + TP.Line66;
            // Line69 is 20% of Line67.
            TP.Line69 = DolMultiply(TP.Line67, 0.2);
        }

        private double LCM {
            get {
                TaxQCDataRep.TP_LRow tP_LRow = (TaxQCDataRep.TP_LRow)VP.TP_L.Rows[0];
                double num = Sub(YP.Line101, YP.Line102) + YP.Line105 + YP.Line107;
                double line107_ = YP.Line107_2;
                double num2 = YP.Line205 + YP.Line207;
                double num3 = line107_ + num2;
                double num4 = Sub(num, num3);
                double num5 = 0.0;
                // Negative TP_L lines are ignored. For example, 100, -40, 0, 25 and 0 add up to
                // 125.
                if (tP_LRow.Line22 > 0.0) {
                    num5 += tP_LRow.Line22;
                }
                if (tP_LRow.Line23 > 0.0) {
                    num5 += tP_LRow.Line23;
                }
                if (tP_LRow.Line24 > 0.0) {
                    num5 += tP_LRow.Line24;
                }
                if (tP_LRow.Line25 > 0.0) {
                    num5 += tP_LRow.Line25;
                }
                if (tP_LRow.Line26 > 0.0) {
                    num5 += tP_LRow.Line26;
                }
                double value = GetValue("LE_Sch8", "L143");
                double value2 = GetValue("LE_Sch8", "Line144");
                return num4 + num5 + value + value2;
            }
        }
        /// <summary>
        /// True when L98 on the first TP_C row is nonzero.
        /// </summary>
        public bool RequireSC {
            get {
                var TP_C = (TaxQCDataRep.TP_CRow)this.VP.TP_C.Rows[0];
                return this.Nzero(TP_C.L98);
            }
        }
    }
}
