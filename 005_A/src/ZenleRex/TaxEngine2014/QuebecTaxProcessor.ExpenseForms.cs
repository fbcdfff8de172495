/*
 * Computes several Quebec expense and credit worksheets for a return. Each routine reads entry
 * rows from the VP tables or the engine's data cache, derives the form's lines in order, and
 * writes results into YP, XP, UP and CQ values or into other form rows such as TP_D207 and
 * TP_D154. Each Require member tests a stored result or input line and computes nothing;
 * RequireTP75_2 also rebuilds TQS. Moving expenses are summed per T1M row into YP.Line228 before
 * the base provincial step. ProcessTP776_42 reads YP.Line234, set by ProcessTP232_1, so that value
 * is current only if ProcessTP232_1 has run first.
 */
namespace ZenleRex.TaxEngine2014 {
    using System;
    using System.Collections.Specialized;
    using A;

    public partial class QuebecTaxProcessor
      : ProvincialTaxProcessor {

        /// <summary>
        /// Fills row rowId of TP_V from the UserSchedule9 row at the same index. A short path runs
        /// only when the FI.M(18380) box is unchecked and every entry line tested below is zero; it
        /// writes the XP.L395 lines. Any other case falls through to the full worksheet after the
        /// nested block, which clears those XP lines.
        /// </summary>
        private void ProcessTPScheduleV() {
            var tpV = VP.TP_V.Rows[rowId] as TaxQCDataRep.TP_VRow;
            var sched9 = engMgr.DataCache.UserSchedule9.Rows[rowId] as TaxDataRep.UserSchedule9Row;
            // total is Schedule 9 Line1 plus NonElig, reduced through Sub by YP.Line393_1. The
            // full path stores the same expression in tpV.Line1.
            var total = Sub(sched9.Line1 + sched9.NonElig, YP.Line393_1);
            if (!IsChecked(tpV, FI.M(18380))) {
                if (Zero(sched9.Line2)) {
                    if (Zero(sched9.Line334)) {
                        if (Zero(tpV.Line3)) {
                            if (Zero(tpV.Line6)) {
                                if (Zero(tpV.Line8)) {
                                    if (Zero(tpV.Line10)) {
                                        if (Zero(tpV.Line12)) {
                                            if (Zero(tpV.Line17)) {
                                                if (Zero(tpV.Line21)) {
                                                    if (Zero(tpV.Line22) && Zero(tpV.Line23)) {
                                                        if (Zero(tpV.Line25)) {
                                                            if (Zero(tpV.Line27) && Zero(tpV.Line29) && Zero(tpV.Line41)) {
                                                                if (Zero(tpV.Line43)) {
                                                                    if (Zero(tpV.Line51)) {
                                                                        // The TP_V result lines are cleared so that values
                                                                        // left from an earlier full-path run do not stay on
                                                                        // the form.
                                                                        tpV.Line1 = 0d;
                                                                        tpV.Line63 = tpV.Line34 = tpV.Line33 = 0d;
                                                                        XP.L395_1 = total;
                                                                        YP.Line393 = total;
                                                                        // Splits total at 200. For example, 350 gives 200 in
                                                                        // L395_2 and 150 in L395_4, while 150 gives 150 and
                                                                        // 0.
                                                                        if (total > 200d) {
                                                                            XP.L395_2 = 200d;
                                                                            XP.L395_4 = total - 200d;
                                                                        }
                                                                        else {
                                                                            XP.L395_2 = total;
                                                                            XP.L395_4 = 0d;
                                                                        }
                                                                        // The first part is scaled by 1/5 and the remainder
                                                                        // by 0.24. Their sum, L395_6, becomes YP.Line395.
                                                                        XP.L395_3 = DolMultiply(XP.L395_2, 1.0 / 5.0);
                                                                        XP.L395_5 = DolMultiply(XP.L395_4, 0.24);
                                                                        XP.L395_6 = XP.L395_3 + XP.L395_5;
                                                                        YP.Line395 = XP.L395_6;
                                                                        // Returning here skips the full worksheet, so none
                                                                        // of the TP_V lines below are recomputed.
                                                                        return;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // On the full path, the short-path XP.L395 lines are zeroed so that only the TP_V
            // lines carry the result.
            XP.L395_1 = XP.L395_2 = XP.L395_6 = XP.L395_5 = XP.L395_4 = XP.L395_3 = 0d;
            tpV.Line1 = Sub(sched9.Line1 + sched9.NonElig, YP.Line393_1);
            tpV.Line2 = sched9.Line2;
            tpV.Line4 = sched9.Line334;
            tpV.Line7 = DolMultiply(tpV.Line6, 1.50);
            tpV.Line9 = DolMultiply(tpV.Line8, 1.25);
            tpV.Line11 = DolMultiply(tpV.Line10, 1.25);
            tpV.Line13 = DolMultiply(tpV.Line12, 1.25);
            tpV.Line14 = tpV.Line1 + tpV.Line2 + tpV.Line3 + tpV.Line4 + tpV.Line7 + tpV.Line9 + tpV.Line11 + tpV.Line13;
            tpV.Line15 = YP.Line275;
            // Line16 is 75% of YP.Line275 (40,000 gives 30,000). It caps Line20 here through
            // Line18 and caps Line42 later.
            tpV.Line16 = DolMultiply(tpV.Line15, 0.75);
            // With the FI.M(18391) box unchecked, Line20 is Line14 capped by both Line15 and
            // Line18 (Line16 plus Line17). When the box is checked, Line18 is cleared and only the
            // Line15 cap applies. For example, Line14 of 50,000 with Line15 of 40,000 and Line18
            // of 30,000 gives 30,000 unchecked and 40,000 checked.
            if (!IsChecked(tpV, FI.M(18391))) {
                tpV.Line18 = tpV.Line16 + tpV.Line17;
                tpV.Line20 = tpV.Line14;
                if (tpV.Line20 > tpV.Line15) {
                    tpV.Line20 = tpV.Line15;
                }
                if (tpV.Line20 > tpV.Line18) {
                    tpV.Line20 = tpV.Line18;
                }
            }
            else {
                tpV.Line18 = 0d;
                tpV.Line20 = tpV.Line14;
                if (tpV.Line20 > tpV.Line15) {
                    tpV.Line20 = tpV.Line15;
                }
            }
            tpV.Line26 = DolMultiply(tpV.Line25, 1.5);
            tpV.Line28 = DolMultiply(tpV.Line27, 1.25);
            tpV.Line30 = DolMultiply(tpV.Line29, 1.25);
            tpV.Line31 = tpV.Line21 + tpV.Line22 + tpV.Line23 + tpV.Line26 + tpV.Line28 + tpV.Line30;
            // When unchecked, Line33 follows Line20. When checked, the entered Line33 is kept but
            // lowered to Line20; this lowering is skipped while engMgr.Loading is set.
            if (!IsChecked(tpV, FI.M(18406))) {
                tpV.Line33 = tpV.Line20;
            }
            else {
                if (tpV.Line33 > tpV.Line20) {
                    if (!engMgr.Loading) {
                        tpV.Line33 = tpV.Line20;
                    }
                }
            }
            // Line34 follows the same rule as Line33, against Line31 instead of Line20.
            if (!IsChecked(tpV, FI.M(18423))) {
                tpV.Line34 = tpV.Line31;
            }
            else {
                if (tpV.Line34 > tpV.Line31 && !engMgr.Loading) {
                    tpV.Line34 = tpV.Line31;
                }
            }
            tpV.Line35 = tpV.Line33 + tpV.Line34;
            // Line35 is published as YP.Line393 before the credit split, as the short path does
            // with total.
            YP.Line393 = tpV.Line35;

            // Uses the same 200 split as the short path. Line36 is Line35 capped at 200 and Line38
            // is the remainder through Sub; they are scaled by 1/5 and 0.24 and summed into
            // Line40.
            tpV.Line36 = tpV.Line35;
            if (tpV.Line36 > 200d) {
                tpV.Line36 = 200d;
            }
            tpV.Line38 = Sub(tpV.Line35, tpV.Line36);
            tpV.Line37 = DolMultiply(tpV.Line36, 1.0 / 5.0);
            tpV.Line39 = DolMultiply(tpV.Line38, 0.24);
            tpV.Line40 = tpV.Line37 + tpV.Line39;
            tpV.Line60 = tpV.Line40;
            
            // Line41 outside the range 5,000 to 25,000 is discarded to zero; the bounds themselves
            // are kept. For example, 4,999 becomes 0 while 25,000 stays.
            if (tpV.Line41 < 5000d || tpV.Line41 > 25000d) {
                tpV.Line41 = 0d;
            }
            // Line42 is the larger of Line41 and Line43, then capped at Line16. For example,
            // Line41 of 0, Line43 of 8,000 and Line16 of 6,000 give 6,000. Line44 takes 25% of
            // that.
            tpV.Line42 = tpV.Line41;
            if (tpV.Line42 < tpV.Line43) {
                tpV.Line42 = tpV.Line43;
            }
            if (tpV.Line42 > tpV.Line16) {
                tpV.Line42 = tpV.Line16;
            }
            tpV.Line44 = DolMultiply(tpV.Line42, 0.25);
            // Line49 is YP.Line401 less Line48. Line48 is 20% of YP.Line359 plus YP.Line381, added
            // to the other YP amounts in Line47. Line50 is Line44 limited to that remaining room.
            tpV.Line45 = YP.Line401;
            tpV.Line46_1 = YP.Line359 + YP.Line381;
            tpV.Line46 = DolMultiply(tpV.Line46_1, 0.2);
            tpV.Line47 = YP.Line390 + YP.Line391 + YP.Line392 + YP.Line398_1;
            tpV.Line48 = tpV.Line46 + tpV.Line47;
            tpV.Line49 = Sub(tpV.Line45, tpV.Line48);
            tpV.Line50 = tpV.Line44;
            if (tpV.Line50 > tpV.Line49) {
                tpV.Line50 = tpV.Line49;
            }
            tpV.Line61 = tpV.Line50;
            // A Line51 under 25,000 is reset to zero along with every line derived from it, so
            // Line62 contributes nothing. At 25,000 or more, Line57 is Line51 capped at Line55
            // (75% of YP.Line275 less Line33), and 30% of Line57 is taken.
            if (tpV.Line51 < 25000d) {
                tpV.Line51 = 0d;
                tpV.Line59 = tpV.Line57 = tpV.Line55 = tpV.Line54 = tpV.Line53 = tpV.Line53_1 = 0d;
            }
            else {
                tpV.Line53_1 = YP.Line275;
                tpV.Line53 = DolMultiply(tpV.Line53_1, 0.75);
                tpV.Line54 = tpV.Line33;
                tpV.Line55 = Sub(tpV.Line53, tpV.Line54);
                tpV.Line57 = tpV.Line51;
                if (tpV.Line57 > tpV.Line55) {
                    tpV.Line57 = tpV.Line55;
                }
                tpV.Line59 = DolMultiply(tpV.Line57, 0.3);
            }
            tpV.Line62 = tpV.Line59;
            tpV.Line63 = tpV.Line60 + tpV.Line61 + tpV.Line62;
            YP.Line395 = tpV.Line63;
        }

        /// <summary>
        /// Row 0 of TP232_1 is needed when its Line3 or Line22 is nonzero. Both are stored results
        /// that ProcessTP232_1 writes.
        /// </summary>
        public bool RequireTP232_1 {
            get {
                var row = VP.TP232_1.Rows[0] as TaxQCDataRep.TP232_1Row;
                return Nzero(row.Line3) || Nzero(row.Line22);
            }
        }

        /// <summary>
        /// Works on row 0 only. Columns A, B and C each total four entries; Line1 is A plus B
        /// reduced by C, and Line3 (Line1 plus Line2) is published as YP.Line233.
        /// </summary>
        public void ProcessTP232_1() {
            var tp232 = VP.TP232_1.Rows[0] as TaxQCDataRep.TP232_1Row;
            tp232.AT = tp232.A1 + tp232.A2 + tp232.A3 + tp232.A4;
            tp232.BT = tp232.B1 + tp232.B2 + tp232.B3 + tp232.B4;
            tp232.CT = tp232.C1 + tp232.C2 + tp232.C3 + tp232.C4;
            tp232.Line1 = Sub(tp232.AT + tp232.BT, tp232.CT);
            tp232.Line3 = tp232.Line1 + tp232.Line2;
            YP.Line233 = tp232.Line3;
            tp232.Line30 = tp232.Line30_1 * 2.0;
            tp232.Line31 = DolMultiply(tp232.Line31_1, 1.50);
            tp232.Line32 = DolMultiply(tp232.Line32_1, 4.0 / 3.0);
            tp232.Line33 = DolMultiply(tp232.Line33_1, 4.0 / 3.0);
            tp232.Line34 = DolMultiply(tp232.Line34_1, 4.0 / 3);
            tp232.Line35 = DolMultiply(tp232.Line35_1, tp232.Line35_2);
            tp232.Line36 = tp232.Line36_1 * 2.0;
            tp232.Line37 = tp232.Line30 + tp232.Line31 + tp232.Line32 + tp232.Line33 + tp232.Line34 + tp232.Line35 + tp232.Line36;
            tp232.Line39 = Sub(tp232.Line37, tp232.Line38);
            tp232.Line20 = tp232.Line39;
            // Line20 is Line39 capped at Line3, so Line21 is the part of Line3 that Line39 does
            // not cover. For example, Line3 of 1,000 with Line39 of 1,400 gives a Line20 of 1,000,
            // while a Line39 of 400 gives 400.
            if (tp232.Line20 > tp232.Line3) {
                tp232.Line20 = tp232.Line3;
            }
            tp232.Line21 = Sub(tp232.Line3, tp232.Line20);
            // Half of Line21 is published as YP.Line234, which ProcessTP776_42 reads into CQ.L166.
            tp232.Line22 = DolMultiply(tp232.Line21, 0.5);
            YP.Line234 = tp232.Line22;
        }

        /// <summary>
        /// Returns false for an index beyond the TP348 rows instead of reading a row that is not
        /// there. Otherwise the row is needed when its Line24 is nonzero.
        /// </summary>
        public bool RequireTP348(int index) {
            if (VP.TP348.Rows.Count <= index) return false;
            var row = VP.TP348.Rows[index] as TaxQCDataRep.TP348Row;
            return Nzero(row.Line24);
        }

        /// <summary>
        /// The Quebec moving amounts are totalled into YP.Line228 before the base provincial
        /// processing runs.
        /// </summary>
        protected override void ProcessMovingExpenses() {
            ComputeQuebecMovingExpenses();
            base.ProcessMovingExpenses();
        }

        /// <summary>
        /// While FR is set, nothing is recomputed and YP.Line228 keeps its previous value.
        /// Otherwise the total is reset and rebuilt from one TP348 computation per T1M row, pairing
        /// TP348 and T1M rows by index.
        /// </summary>
        private void ComputeQuebecMovingExpenses() {
            if (FR) {
                return;
            }
            YP.Line228 = 0.0;
            for (int i = 0; i < engMgr.DataCache.T1M.Rows.Count; i++) {
                YP.Line228 += ProcessTP348Row(i);
            }
        }

        /// <summary>
        /// Returns the amount for one T1M row index. If TP348 has no row at that index,
        /// engMgr.SetData is called for it with FR set during the call. FR is cleared afterwards in
        /// either case, before the row is read.
        /// </summary>
        private double ProcessTP348Row(int index) {
            if (VP.TP348.Rows.Count <= index) {
                FR = true;
                engMgr.SetData(VP.TP348, FI.M(7028), index, engMgr.SIN);
            }
            FR = false;
            var tp348 = VP.TP348.Rows[index] as TaxQCDataRep.TP348Row;
            var t1m = engMgr.DataCache.T1M.Rows[index] as TaxDataRep.T1MRow;
            t1m.Dst3 = Sub(t1m.Dst1, t1m.Dst2);
            // A Dst3 under 40 ends the row: T1M Line18 and Line20 are zeroed and the row adds 0.
            // The TP348 lines keep whatever they held.
            if (t1m.Dst3 < 40.0) {
                t1m.Line20 = 0.0;
                t1m.Line18 = 0.0;
                return 0.0;
            }
            double sum = 0.0;
            for (int i = 1; i <= 15; i++) {
                sum += GetValue(engMgr.DataCache.T1M, FI.M(7557) + i, index);
            }
            sum += tp348.Line13;
            sum += tp348.Line17;
            tp348.Line18 = sum;
            tp348.Line19 = Sub(tp348.LD + tp348.LE, tp348.LG);
            tp348.Line21 = tp348.Line19 + tp348.Line20;
            // Line22 is Line18 less Line21 (Line19 plus Line20). Line24 caps it at T1M Line19 for
            // the same index, so 6,000 against a cap of 4,500 returns 4,500.
            tp348.Line22 = Sub(tp348.Line18, tp348.Line21);
            tp348.Line24 = tp348.Line22;
            if (tp348.Line24 > t1m.Line19) {
                tp348.Line24 = t1m.Line19;
            }
            return tp348.Line24;
        }

        /// <summary>
        /// Reads UP.Line15, which ProcessTP776_42 sets from CQ.L34, so it reflects that method's
        /// last run.
        /// </summary>
        public bool RequireTP776_42 {
            get {
                return Nzero(UP.Line15);
            }
        }


        /// <summary>
        /// Fills the CQ worksheet from TP_G row 0, TP_N row 0 and many YP lines, and writes its
        /// results to UP.Line15 and UP.Line13. The steps must stay in this order because later
        /// lines reuse earlier CQ values such as L86, L88, L117, L131 and L163_2.
        /// </summary>
        private void ProcessTP776_42() {
            var tpG = VP.TP_G.Rows[0] as TaxQCDataRep.TP_GRow;
            var tpN = VP.TP_N.Rows[0] as TaxQCDataRep.TP_NRow;
            // L23 is reset to 40,000 on every run and is the amount taken off L22 to get L24.
            CQ.L23 = 40000d;
            CQ.L86 = tpG.Line98 + CQ.L85;
            // A negative TP_G Line98 still counts in full in L86 but contributes nothing to L87.
            if (tpG.Line98 < 0.0) {
                CQ.L87 = 0.0;
            }
            else {
                CQ.L87 = tpG.Line98;
            }
            CQ.L88 = Sub(CQ.L86, CQ.L87);
            CQ.L97 = Sub(CQ.L95, CQ.L96);
            CQ.L101 = CQ.L99 + CQ.L100;
            CQ.L102 = Sub(CQ.L98, CQ.L101);
            CQ.L104 = CQ.L97 + CQ.L102 + CQ.L103;
            CQ.L109 = CQ.L107 + CQ.L108;
            CQ.L117 = CQ.L112 + CQ.L113 + CQ.L116;
            CQ.L119 = Sub(CQ.L117, CQ.L118);
            CQ.L127 = CQ.L122 + YP.Line241 + GetValue(VP.TP_D250, FI.M(18440)) + CQ.L126;
            CQ.L130 = CQ.L128 + CQ.L129;
            CQ.L131 = Sub(CQ.L127, CQ.L130);
            CQ.L137 = CQ.L135 + CQ.L136;
            CQ.L139 = Sub(CQ.L137, CQ.L138);
            CQ.L155 = CQ.L150 + CQ.L151 + CQ.L153 + CQ.L154;
            CQ.L158 = DolMultiply(CQ.L158_1, 0.5);
            CQ.L159 = CQ.L156 + CQ.L158;
            CQ.L160 = YP.Line287_1 + YP.Line287_2 + CQ.L155 + CQ.L159;
            CQ.L163_1 = YP.Line166 + YP.Line167;
            // L163_2, L170, L201, L209_2, L213 and L224 use plain subtraction rather than Sub, so
            // each can come out negative.
            CQ.L163_2 = YP.Line128 - CQ.L163_1;
            CQ.L166 = YP.Line234 + YP.Line290;
            CQ.L170 = CQ.L166 - CQ.L168;
            CQ.L171 = DolMultiply(CQ.L170, 0.6);
            CQ.L172 = CQ.L162 + CQ.L163_2 + CQ.L171;
            CQ.L182 = tpN.Line18 + tpN.Line54;
            CQ.L189 = CQ.L117;
            // L189 is L117 capped at L119, and L194 below is L192 capped at L131.
            if (CQ.L189 > CQ.L119) {
                CQ.L189 = CQ.L119;
            }
            CQ.L192 = tpN.Line14 + CQ.L122;
            CQ.L194 = CQ.L192;
            if (CQ.L194 > CQ.L131) {
                CQ.L194 = CQ.L131;
            }
            CQ.L198 = tpN.Line52 + CQ.L168;
            CQ.L199 = DolMultiply(CQ.L198, 0.6);
            CQ.L200 = CQ.L104 + CQ.L109 + CQ.L189 + CQ.L194 + CQ.L154 + CQ.L199;
            CQ.L201 = CQ.L182 - CQ.L200;
            CQ.L209 = tpN.Line34 + CQ.L88;
            CQ.L209_2 = CQ.L209 - CQ.L209_1;
            CQ.L210 = DolMultiply(CQ.L209_2, 0.6);
            CQ.L211 = tpN.Line36 + CQ.L88 + CQ.L210;
            CQ.L213 = CQ.L211 - CQ.L163_2;
            CQ.L215 = Sub(CQ.L201, CQ.L213);
            CQ.L222 = tpN.Line40 + tpN.Line64;
            CQ.L224 = CQ.L222 - CQ.L215;
            // L233 compares the same two values as L215 in the opposite order. L235 caps L233 at
            // the entered L234 and at YP.Line252, and L244 is what remains of YP.Line252. For
            // example, L233 of 3,000, L234 of 2,000 and YP.Line252 of 1,500 give an L235 of 1,500
            // and an L244 of 0.
            CQ.L233 = Sub(CQ.L213, CQ.L201);
            CQ.L235 = CQ.L233;
            if (CQ.L235 > CQ.L234) {
                CQ.L235 = CQ.L234;
            }
            if (CQ.L235 > YP.Line252) {
                CQ.L235 = YP.Line252;
            }
            CQ.L244 = YP.Line252 - CQ.L235;
            CQ.L1 = YP.Line299;
            CQ.L8 = CQ.L86;
            CQ.L10 = DolMultiply(CQ.L8, 0.6);
            // L18 adds the income pieces. L21 (L172 plus L224) is then removed with plain
            // subtraction, and L23 through Sub, to reach L24.
            CQ.L18 = CQ.L1 + CQ.L88 + CQ.L104 + CQ.L109 + CQ.L119 + CQ.L131 + CQ.L139 + CQ.L10 + CQ.L244 + CQ.L16 + CQ.L160;
            CQ.L21 = CQ.L172 + CQ.L224;
            CQ.L22 = CQ.L18 - CQ.L21;
            CQ.L24 = Sub(CQ.L22, CQ.L23);
            // L30 is 16% of L24 less L27. L31 is forced to 100 unless the FI.M(18447) box is
            // checked, and L32 scales L30 by L31/100, so an L30 of 2,000 with an L31 of 50 gives
            // 1,000.
            CQ.L26 = DolMultiply(CQ.L24, 0.16);
            CQ.L26_2 = YP.Line398_1;
            CQ.L27 = YP.Line399 - CQ.L26_2;
            CQ.L30 = Sub(CQ.L26, CQ.L27);
            if (!IsChecked(CQ, FI.M(18447))) {
                CQ.L31 = 100.0;
            }
            CQ.L32 = (CQ.L30 * CQ.L31) / 100.0;
            CQ.L34 = Sub(CQ.L32, UP.Line409);
            // L34 becomes UP.Line15, the value that RequireTP776_42 tests.
            UP.Line15 = CQ.L34;
            CQ.L40 = YP.Line430;
            // A negative YP.Line430 is treated as zero before YP.Line431 is taken off.
            if (CQ.L40 < 0.0) {
                CQ.L40 = 0.0;
            }
            CQ.L42 = Sub(CQ.L40, YP.Line431);
            CQ.L43 = UP.Line405;
            CQ.L47 = YP.Line399 + UP.Line411 + YP.Line415 + YP.Line431 + CQ.L30;
            CQ.L47_1 = Sub(CQ.L43, CQ.L47);
            CQ.L48 = (CQ.L47_1 * CQ.L31) / 100.0;
            // L50 is the smallest of L42, L48 and the entered L49, and it is published as
            // UP.Line13.
            CQ.L50 = CQ.L42;
            if (CQ.L50 > CQ.L48) {
                CQ.L50 = CQ.L48;
            }
            if (CQ.L50 > CQ.L49) {
                CQ.L50 = CQ.L49;
            }
            UP.Line13 = CQ.L50;
            // L51 through L63 are computed after UP.Line13 is set, and none of them feeds a UP or
            // YP value in this method.
            CQ.L51 = CQ.L32;
            CQ.L56 = CQ.L42 + UP.Line409 + YP.Line414 + YP.Line422 + YP.Line424;
            CQ.L58 = Sub(CQ.L56, CQ.L50);
            CQ.L59 = Sub(CQ.L51, CQ.L58);
            CQ.L60 = Sub(CQ.L49, CQ.L50);
            CQ.L61 = CQ.L59 + CQ.L60;
            CQ.L63 = CQ.L61 + CQ.L62;
        }


        /// <summary>
        /// Row 0 of TP78_4 is needed when its Line12 is nonzero.
        /// </summary>
        public bool RequireTP78_4 {
            get {
                var row = VP.TP78_4.Rows[0] as TaxQCDataRep.TP78_4Row;
                return Nzero(row.Line12);
            }
        }

        /// <summary>
        /// Processes row 0 of TP78_4 and passes Line12 to TP_D207 Line3. The three groups L8_1,
        /// L8_2 and L8_3 repeat the same steps. The single FI.M(18458) box decides, for all three
        /// groups, whether Line9 is only capped or recomputed.
        /// </summary>
        private void ProcessTP78_4() {
            var tp78_4 = VP.TP78_4.Rows[0] as TaxQCDataRep.TP78_4Row;
            var d207 = VP.TP_D207.Rows[0] as TaxQCDataRep.TP_D207Row;
            tp78_4.Line4 = tp78_4.Line1 + tp78_4.Line2;
            var flag = IsChecked(tp78_4, FI.M(18458));
            tp78_4.L8_1_5 = Sub(tp78_4.L8_1_2 + tp78_4.L8_1_3, tp78_4.L8_1_4);
            if (tp78_4.L8_1_3 > tp78_4.L8_1_4)
                tp78_4.L8_1_6 = Sub(tp78_4.L8_1_3 , tp78_4.L8_1_4) * 0.5;
            else tp78_4.L8_1_6 = 0d;
            tp78_4.L8_1_7 = Sub(tp78_4.L8_1_5, tp78_4.L8_1_6);
            if (flag) {
                // With the box checked, an entered Line9 of 500 against a Line7 of 2,000 is
                // lowered to 400. With the box unchecked, Line9 is set to 400 regardless of what
                // was entered.
                if (tp78_4.L8_1_9 > tp78_4.L8_1_7 * 0.2) {
                    tp78_4.L8_1_9 = tp78_4.L8_1_7 * 0.2;
                }
            }
            else {
                tp78_4.L8_1_9 = tp78_4.L8_1_7 * 0.2;
            }
            tp78_4.L8_1_10 = Sub(tp78_4.L8_1_5, tp78_4.L8_1_9);
            tp78_4.L8_2_5 = Sub(tp78_4.L8_2_2 + tp78_4.L8_2_3, tp78_4.L8_2_4);
            if (tp78_4.L8_2_3 > tp78_4.L8_2_4) 
                tp78_4.L8_2_6 = Sub(tp78_4.L8_2_3 , tp78_4.L8_2_4) * 0.5;
            else tp78_4.L8_2_6 = 0d;
            tp78_4.L8_2_7 = Sub(tp78_4.L8_2_5, tp78_4.L8_2_6);
            if (flag) {
                if (tp78_4.L8_2_9 > tp78_4.L8_2_7 * 0.2) {
                    tp78_4.L8_2_9 = tp78_4.L8_2_7 * 0.2;
                }
            }
            else {
                tp78_4.L8_2_9 = tp78_4.L8_2_7 * 0.2;
            }
            tp78_4.L8_2_10 = Sub(tp78_4.L8_2_5, tp78_4.L8_2_9);
            tp78_4.L8_3_5 = Sub(tp78_4.L8_3_2 + tp78_4.L8_3_3, tp78_4.L8_3_4);
            if (tp78_4.L8_3_3 > tp78_4.L8_3_4) {
                tp78_4.L8_3_6 = Sub(tp78_4.L8_3_3, tp78_4.L8_3_4) * 0.5;
            }
            else {
                tp78_4.L8_3_6 = 0d;
            }
            tp78_4.L8_3_7 = Sub(tp78_4.L8_3_5, tp78_4.L8_3_6);
            if (flag) {
                if (tp78_4.L8_3_9 > tp78_4.L8_3_7 * 0.2) {
                    tp78_4.L8_3_9 = tp78_4.L8_3_7 * 0.2;
                }
            }
            else {
                tp78_4.L8_3_9 = tp78_4.L8_3_7 * 0.2;
            }
            tp78_4.L8_3_10 = Sub(tp78_4.L8_3_5, tp78_4.L8_3_9);
            // Only the Line9 amounts of the three groups enter Line8. The Line10 remainders are
            // stored but not added anywhere here.
            tp78_4.Line8 = tp78_4.L8_1_9 + tp78_4.L8_2_9 + tp78_4.L8_3_9;
            tp78_4.Line9 = tp78_4.Line5 + tp78_4.Line6 + tp78_4.Line7 + tp78_4.Line8;
            tp78_4.Line11 = Sub(tp78_4.Line9, tp78_4.Line10);
            tp78_4.Line12 = tp78_4.Line11;
            // Line12 is Line11 capped at Line4 (Line1 plus Line2), so 3,000 against 2,500 gives
            // 2,500.
            if (tp78_4.Line12 > tp78_4.Line4) {
                tp78_4.Line12 = tp78_4.Line4;
            }
            d207.Line3 = tp78_4.Line12;
        }

        /// <summary>
        /// TP75_2 is needed when TP_D207 Line6 or TP_D154 Line13 is nonzero. When it is needed and
        /// both Id1 and Id2 are non-null and non-empty, TQS is rebuilt as Id1, the FI.M(16081)
        /// text, then Id2; in every other case TQS is left untouched.
        /// </summary>
        public bool RequireTP75_2 {
            get {
                var d207 = VP.TP_D207.Rows[0] as TaxQCDataRep.TP_D207Row;
                var d154 = VP.TP_D154.Rows[0] as TaxQCDataRep.TP_D154Row;
                var tp75 = VP.TP75_2.Rows[0] as TaxQCDataRep.TP75_2Row;
                bool flag = Nzero(d207.Line6) || Nzero(d154.Line13);
                if (flag) {
                    if (!tp75.IsId1Null()) {
                        if (!tp75.IsId2Null()) {
                            if (tp75.Id1.Length > 0) {
                                if (tp75.Id2.Length > 0) {
                                    tp75.TQS = tp75.Id1 + FI.M(16081) + tp75.Id2;
                                }
                            }
                        }
                    }
                }
                return flag;
            }
        }

        /// <summary>
        /// Works on row 0 only. Results go to TP_D207 Line6_1 and Line6_2 and to TP_D154 Line13,
        /// which RequireTP75_2 tests.
        /// </summary>
        private void ProcessTP75_2() {
            var tp75 = VP.TP75_2.Rows[0] as TaxQCDataRep.TP75_2Row;
            var d207 = VP.TP_D207.Rows[0] as TaxQCDataRep.TP_D207Row;
            var d154 = VP.TP_D154.Rows[0] as TaxQCDataRep.TP_D154Row;
            // The address and Q23 fields are refreshed only when the table being processed equals
            // FI.M(18471). The amounts below are computed on every call.
            if (ProcessingTableName.Equals(FI.M(18471))) {
                if (!tp75.IsAddrNull()) {
                    // Pc, when present, is appended after the FI.M(116) text. Q23 gets FI.M(390)
                    // when Q23c holds any text and is cleared otherwise.
                    tp75.Addr1 = tp75.Addr + (tp75.IsPcNull() ? string.Empty : (FI.M(116) + tp75.Pc));
                }
                if (!tp75.IsQ23cNull() && tp75.Q23c.Length != 0) {
                    tp75.Q23 = FI.M(390);
                }
                else {
                    tp75.Q23 = string.Empty;
                }
            }
            // Line4 is set to 1,120 on every run, so any entered value is overwritten.
            tp75.Line4 = 1120.0;
            tp75.Line20 = YP.Line275;
            // Line3 is the smaller of Line1 and Line2. Line5 is Line3 less Line4 through Sub, and
            // Line6 caps Line5 at 500.
            tp75.Line3 = tp75.Line1;
            if (tp75.Line3 > tp75.Line2) {
                tp75.Line3 = tp75.Line2;
            }
            tp75.Line5 = Sub(tp75.Line3, tp75.Line4);
            tp75.Line6 = tp75.Line5;
            if (tp75.Line6 > 500.0) {
                tp75.Line6 = 500.0;
            }
            d207.Line6_1 = tp75.Line6;
            // Line29 is 5% of Line22 with a floor of 1,610. For example, a Line22 of 20,000 gives
            // 1,000, which is raised to 1,610, while 40,000 gives 2,000.
            tp75.Line24 = tp75.Line22 * 0.05;
            tp75.Line29 = tp75.Line24;
            if (tp75.Line29 < 1610.0) {
                tp75.Line29 = 1610.0;
            }
            tp75.Line30 = Sub(tp75.Line21, tp75.Line29);
            tp75.Line32 = tp75.Line30 + tp75.Line31;
            // Line20_1 and Line29_1 copy Line20 and Line29 only while Line32 is nonzero; otherwise
            // they are 0.
            tp75.Line20_1 = Nzero(tp75.Line32) ? tp75.Line20 : 0.0;
            tp75.Line29_1 = Nzero(tp75.Line32) ? tp75.Line29 : 0.0;
            // When the FI.M(18484) box is unchecked, Line33 follows Line32; when checked, the
            // entered Line33 is kept. Either way it is then capped at Line20, which holds
            // YP.Line275.
            if (!IsChecked(tp75, FI.M(18484))) {
                tp75.Line33 = tp75.Line32;
            }
            if (tp75.Line33 > tp75.Line20) {
                tp75.Line33 = tp75.Line20;
            }
            d207.Line6_2 = tp75.Line33;
            tp75.Line34 = Sub(tp75.Line32, tp75.Line33);
            // The proration lines are cleared first so that only the branch taken below leaves a
            // value.
            tp75.Line50 = tp75.Line51 = tp75.Line52 = 0.0;
            tp75.Line52_1 = 0.0;
            tp75.Line52_2 = 0.0;
            // Line41 is prorated by one of three shares. Line42 is overwritten only when a branch
            // computes it; otherwise it keeps its entered value. Each branch requires its
            // denominator to exceed 1 before dividing.
            if (Nzero(tp75.Line41)) {
                // When both Line6 and Line30 are nonzero, the share is their sum over the smaller
                // of Line1 and Line21. For example, Line41 of 900, Line52_1 of 1,000 and Line52_2
                // of 3,000 give 300.
                if (Nzero(tp75.Line6) && Nzero(tp75.Line30)) {
                    tp75.Line52_1 = tp75.Line6 + tp75.Line30;
                    tp75.Line52_2 = tp75.Line1;
                    if (tp75.Line52_2 > tp75.Line21) {
                        tp75.Line52_2 = tp75.Line21;
                    }
                    if (tp75.Line52_2 > 1.0) {
                        tp75.Line52 = tp75.Line41 * tp75.Line52_1 / tp75.Line52_2;
                        tp75.Line42 = tp75.Line52;
                    }
                }
                else if (Nzero(tp75.Line6) && tp75.Line1 > 1.0) {
                    tp75.Line50 = tp75.Line41 * tp75.Line6 / tp75.Line1;
                    tp75.Line42 = tp75.Line50;
                }
                else if (Nzero(tp75.Line30)) {
                    if (tp75.Line21 > 1.0) {
                        tp75.Line51 = tp75.Line41 * tp75.Line30 / tp75.Line21;
                        tp75.Line42 = tp75.Line51;
                    }
                }
            }
            // Line43 is Line41 less Line42, Line44 is Line40 less Line43, and Line44 becomes
            // TP_D154 Line13.
            tp75.Line43 = Sub(tp75.Line41, tp75.Line42);
            tp75.Line44 = Sub(tp75.Line40, tp75.Line43);
            d154.Line13 = tp75.Line44;
        }

        /// <summary>
        /// Adds one message to ocol for each of Dt, DTo and DFrom that is non-null, longer than one
        /// character, and does not start with TaxEngineManager.TAX_YEARST. Values of zero or one
        /// character are not checked.
        /// </summary>
        private void ValidateTP75_2Dates(StringCollection ocol) {
            var tp75 = VP.TP75_2.Rows[0] as TaxQCDataRep.TP75_2Row;
            // The template takes the entered date as {0} and the tax year as {1}. When the French
            // form language is selected, the FI.M(18651) template is used instead.
            string str = "Dates for client 1 :  You have entered a date in {0} for credits purchased in {1}.";
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH) {
                str = FI.M(18651);
            }
            if (!tp75.IsDtNull()) {
                if (tp75.Dt.Length > 1) {
                    // Only the first four characters are compared with the tax year; a value of 2
                    // or 3 characters is reported as not matching.
                    if (!tp75.Dt.StartsWith(TaxEngineManager.TAX_YEARST, StringComparison.Ordinal)) {
                        ocol.Add(string.Format(str, tp75.Dt, TaxEngineManager.TAX_YEARST));
                    }
                }
            }
            if (!tp75.IsDToNull() && tp75.DTo.Length > 1) {
                if (!tp75.DTo.StartsWith(TaxEngineManager.TAX_YEARST, StringComparison.Ordinal)) {
                    ocol.Add(string.Format(str, tp75.DTo, TaxEngineManager.TAX_YEARST));
                }
            }
            if (!tp75.IsDFromNull()) {
                if (tp75.DFrom.Length > 1) {
                    if (!tp75.DFrom.StartsWith(TaxEngineManager.TAX_YEARST, StringComparison.Ordinal)) {
                        ocol.Add(string.Format(str, tp75.DFrom, TaxEngineManager.TAX_YEARST));
                    }
                }
            }
        }

        /// <summary>
        /// Row 0 of TP78 is needed when its Line42 is nonzero.
        /// </summary>
        public bool RequireTP78 {
            get {
                var row = VP.TP78.Rows[0] as TaxQCDataRep.TP78Row;
                return Nzero(row.Line42);
            }
        }

        /// <summary>
        /// Processes row 0 of TP78 and passes the result to TP_D207 Line1. As in ProcessTP75_2, the
        /// address and Q23 fields are refreshed only when the table being processed equals
        /// FI.M(18861).
        /// </summary>
        private void ProcessTP78() {
            var tp78 = VP.TP78.Rows[0] as TaxQCDataRep.TP78Row;
            var d207 = VP.TP_D207.Rows[0] as TaxQCDataRep.TP_D207Row;
            if (ProcessingTableName.Equals(FI.M(18861))) {
                if (!tp78.IsAdrsNull()) {
                    tp78.Adrs1 = tp78.Adrs + (tp78.IsPCNull() ? string.Empty : (FI.M(116) + tp78.PC));
                }
                if (!tp78.IsQ23cNull() && tp78.Q23c.Length != 0) {
                    tp78.Q23 = FI.M(390);
                }
                else {
                    tp78.Q23 = string.Empty;
                }
            }
            tp78.Line6 = tp78.Line1 + tp78.Line2 + tp78.Line3 + tp78.Line4 + tp78.Line5;
            tp78.Line9 = Sub(tp78.Line7, tp78.Line8);
            tp78.Line10 = tp78.Line6 + tp78.Line9;
            tp78.Line12 = Sub(tp78.Line10, tp78.Line11);
            tp78.Line17 = tp78.Line14 + tp78.Line15 + tp78.Line16;
            tp78.Line19 = Sub(tp78.Line17, tp78.Line18);
            // ratio is Line27 over Line28, or 0 when Line28 fails the Nzero test, so Line29 and
            // Line39 become 0 instead of dividing by zero. For example, 30 over 120 gives 0.25,
            // shown as 25 in Line29 and applied as 0.25 to Line38.
            double ratio = 0.0;
            if (Nzero(tp78.Line28)) {
                ratio = tp78.Line27 / tp78.Line28;
            }
            tp78.Line29 = ratio * 100.0;
            var flag = IsChecked(tp78, FI.M(18870));
            // The three groups work as in ProcessTP78_4, except that Line9 of each is limited to
            // 30% of Line7 instead of 20%. The FI.M(18870) box decides whether an entered Line9 is
            // kept under that cap or replaced by it.
            tp78.L34_5_1 = Sub(tp78.L34_2_1 + tp78.L34_3_1, tp78.L34_4_1);
            if (tp78.L34_3_1 > tp78.L34_4_1)
                tp78.L34_6_1 = Sub(tp78.L34_3_1, tp78.L34_4_1) * 0.5;
            else tp78.L34_6_1 = 0d;
            tp78.L34_7_1 = Sub(tp78.L34_5_1, tp78.L34_6_1);
            if (flag) {
                if (tp78.L34_9_1 > tp78.L34_7_1 * 0.3) {
                    tp78.L34_9_1 = tp78.L34_7_1 * 0.3;
                }
            }
            else {
                tp78.L34_9_1 = tp78.L34_7_1 * 0.3;
            }
            tp78.L34_10_1 = Sub(tp78.L34_5_1, tp78.L34_9_1);
            tp78.L34_5_2 = Sub(tp78.L34_2_2 + tp78.L34_3_2, tp78.L34_4_2);
            if (tp78.L34_3_2 > tp78.L34_4_2) 
                tp78.L34_6_2 = Sub(tp78.L34_3_2, tp78.L34_4_2) * 0.5;
            else tp78.L34_6_2 = 0d;
            tp78.L34_7_2 = Sub(tp78.L34_5_2, tp78.L34_6_2);
            if (flag) {
                if (tp78.L34_9_2 > tp78.L34_7_2 * 0.3) {
                    tp78.L34_9_2 = tp78.L34_7_2 * 0.3;
                }
            }
            else {
                tp78.L34_9_2 = tp78.L34_7_2 * 0.3;
            }
            tp78.L34_10_2 = Sub(tp78.L34_5_2, tp78.L34_9_2);
            tp78.L34_5_3 = Sub(tp78.L34_2_3 + tp78.L34_3_3, tp78.L34_4_3);
            if (tp78.L34_3_3 > tp78.L34_4_3) 
                tp78.L34_6_3 = Sub(tp78.L34_3_3, tp78.L34_4_3) * 0.5;
            else tp78.L34_6_3 = 0d;
            tp78.L34_7_3 = Sub(tp78.L34_5_3, tp78.L34_6_3);
            if (flag) {
                if (tp78.L34_9_3 > tp78.L34_7_3 * 0.3) {
                    tp78.L34_9_3 = tp78.L34_7_3 * 0.3;
                }
            }
            else {
                tp78.L34_9_3 = tp78.L34_7_3 * 0.3;
            }
            tp78.L34_10_3 = Sub(tp78.L34_5_3, tp78.L34_9_3);
            tp78.Line34 = tp78.L34_9_1 + tp78.L34_9_2 + tp78.L34_9_3;
            tp78.Line38 = tp78.Line30 + tp78.Line31 + tp78.Line32 + tp78.Line33 + tp78.Line34 + tp78.Line35 + tp78.Line36 + tp78.Line37;
            tp78.Line39 = tp78.Line38 * ratio;
            tp78.Line41 = Sub(tp78.Line39, tp78.Line40);
            // Line42 totals the three sections and becomes TP_D207 Line1; it is also the line
            // RequireTP78 tests.
            tp78.Line42 = tp78.Line12 + tp78.Line19 + tp78.Line41;
            d207.Line1 = tp78.Line42;
        }

        /// <summary>
        /// Row 0 of TP772 is needed when its Line90 or Line95 is nonzero.
        /// </summary>
        public bool RequireTP772 {
            get {
                var row = VP.TP772.Rows[0] as TaxQCDataRep.TP772Row;
                return Nzero(row.Line90) || Nzero(row.Line95);
            }
        }
    }
}
