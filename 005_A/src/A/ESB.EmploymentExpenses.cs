/*
 * Works out several amounts from single-row tables reached through CD. It stores the results back
 * into row fields and into FD. KYK, BYK, FYK and GYK each read one row's inputs and derive fields
 * in a fixed order, because later steps read fields that earlier steps wrote. KYK, FYK and GYK end
 * by writing FD.YC, FD.WQ and FD.CO, while BYK returns its result. ZYK, DYK and WYK pass those
 * stored values to TJ. FYK relies on YYK or OYK to fill the row's day counts before its arithmetic
 * runs. CYK picks one message from a chain of checks on the CD.TP_SD row, and QYK copies or clears
 * fields on that same row. AYK, HYK, MYK and EYK act on one indexed row of CD.TP59 or CD.TP64_3,
 * after checking the index against the row count.
 */
using System;

namespace A {
    public partial class ESB : MSB {
        /// <summary>
        /// Fills the WZR row from FD values and EU lookups. It writes an intermediate cap to
        /// summary.ZK and the final capped amount to FD.YC. O, V, XK, ZK, BK, YK, WK, EK and AK are
        /// read here but never assigned by this method, so they must already hold values on the
        /// row.
        /// </summary>
        private void KYK() {
            ZenleRex.TaxEngine2014.TaxQCDataRep.WZR calc = (ZenleRex.TaxEngine2014.TaxQCDataRep.WZR)CD.TP965_55.Rows[0];
            ZenleRex.TaxEngine2014.TaxQCDataRep.BXR summary = (ZenleRex.TaxEngine2014.TaxQCDataRep.BXR)CD.TP_D154.Rows[0];
            calc.B = FD.VQ;
            calc.Q = FD.KR;
            calc.C = FD.FB;
            calc.R = calc.Q + calc.C;
            calc.D = PU(calc.B, calc.R);
            calc.W = EU(CD.RL7, DER.Z(4925));
            calc.M = EU(CD.RL7, DER.Z(15294));
            calc.A = calc.O + calc.W + calc.M;
            calc.S = EU(CD.RL7, DER.Z(15305));
            calc.N = PU(calc.A, calc.S);
            calc.L = EU(CD.RL7, DER.Z(16406));
            calc.U = calc.S + calc.L;
            calc.KK = PU(calc.V, calc.XK);
            calc.QK = calc.L + calc.ZK + calc.BK;
            calc.CK = PU(calc.N, calc.QK);
            calc.RK = PU(calc.KK, calc.CK);
            calc.DK = calc.RK;
            // DK is RK capped at U: with RK 500 and U 300, DK becomes 300, and that value goes to
            // summary.ZK.
            if (calc.DK > calc.U) calc.DK = calc.U;
            summary.ZK = calc.DK;
            calc.FK = EU(CD.RL7, DER.Z(16406));
            calc.GK = calc.FK + calc.YK + calc.WK;
            calc.MK = PU(calc.N, calc.GK);
            calc.HK = calc.EK + calc.AK;
            calc.IK = PU(calc.MK, calc.HK);
            // TK is one tenth of D, so a D of 40000 gives TK 4000.
            calc.TK = calc.D * 0.1;
            // PK ends as the smallest of W, IK and TK. For example, W 5000, IK 4500 and TK 4000
            // give 4000.
            calc.PK = calc.W;
            if (calc.PK > calc.IK) calc.PK = calc.IK;
            if (calc.PK > calc.TK) calc.PK = calc.TK;
            FD.YC = calc.PK;
        }

        /// <summary>
        /// Reports on the IK field that BYK writes. Reading this before BYK runs sees whatever IK
        /// held before.
        /// </summary>
        public bool ZYK {
            get {
                ZenleRex.TaxEngine2014.TaxQCDataRep.XZR row = (ZenleRex.TaxEngine2014.TaxQCDataRep.XZR)CD.TP752_0_0_6.Rows[0];
                return TJ(row.IK);
            }
        }

        /// <summary>
        /// When JC doesn't equal the compared DER.Z value, nothing is recomputed and the stored IK
        /// is returned as it is.
        /// </summary>
        private double BYK() {
            ZenleRex.TaxEngine2014.TaxQCDataRep.XZR row = (ZenleRex.TaxEngine2014.TaxQCDataRep.XZR)CD.TP752_0_0_6.Rows[0];
            if (!JC.Equals(DER.Z(20261))) return row.IK;
            // O and DK are overwritten with 30.97 on every run, so anything entered in them is
            // replaced.
            row.O = 30.97;
            row.DK = 30.97;
            // Out-of-range inputs are reset to zero, not clamped. An R of 150 becomes 0, which
            // then makes ZK and GK 100.
            if (row.R > 100) row.R = 0;
            if (row.U > 100) row.U = 0;
            if (row.CK > 365) row.CK = 0;
            if (row.AK > 365) row.AK = 0;
            // ZK and GK hold the complement of R, so R 30 gives 70.
            row.ZK = 100 - row.R;
            row.GK = row.ZK;
            // B, M and N are divided by 365d, so the division is done in floating point.
            row.Q = row.B / 365d;
            row.C = LU(row.Q, 0.80);
            row.D = LU(row.C, row.R / 100d);
            row.W = LU(row.O, row.R / 100d);
            row.A = row.M / 365d;
            row.S = LU(row.A, 0.80);
            row.L = row.N / 365d;
            row.V = LU(row.L, row.U / 100d);
            row.XK = LU(row.V, 0.80);
            row.KK = PU(row.XK, row.D);
            row.BK = LU(row.KK, row.ZK / 100d);
            row.QK = PU(row.BK, row.S);
            // RK is QK multiplied by the day count CK, and it later serves as the ceiling for IK.
            row.RK = row.QK * row.CK;
            row.FK = LU(row.DK, row.U / 100d);
            row.YK = row.D;
            // YK is the smaller of D and W.
            if (row.YK > row.W) row.YK = row.W;
            row.WK = PU(row.FK, row.YK);
            row.MK = LU(row.GK, row.WK / 100d);
            row.EK = PU(row.MK, row.S);
            // AK takes CK's value before HK uses it, so HK and RK are built from the same day
            // count.
            row.AK = row.CK;
            row.HK = LU(row.EK, row.AK);
            row.IK = row.HK;
            // IK ends as the smaller of HK and RK, and that value is returned.
            if (row.IK > row.RK) row.IK = row.RK;
            return row.IK;
        }

        /// <summary>
        /// The getter changes the row, so reading it has side effects. When the XV check passes, B,
        /// Q, C and R are copied from QK unless row.QK() is false and B already equals QK.Q. When
        /// the check fails and row.QK() is false, a non-empty B clears B, Q and C to empty strings
        /// and R to 0. An empty B leaves the row alone.
        /// </summary>
        public bool QYK {
            get {
                ZenleRex.TaxEngine2014.TaxQCDataRep.ZKR row = (ZenleRex.TaxEngine2014.TaxQCDataRep.ZKR)CD.TP_SD.Rows[0];
                bool applies = XV(row, DER.Z(13349));
                if (applies) {
                    if (row.QK() || !row.B.Equals(QK.Q)) {
                        row.B = QK.Q;
                        row.Q = QK.B;
                        row.C = QK.FK;
                        row.R = QK.Z;
                    }
                } else {
                    if (!row.QK()) {
                        if (row.B.Length > 0) {
                            row.B = "";
                            row.Q = "";
                            row.C = "";
                            row.R = 0;
                        }
                    }
                }
                return applies;
            }
        }

        /// <summary>
        /// Returns an empty string when DYK is true or the XV check fails. Otherwise the checks run
        /// in order and the first match returns the WPC.W text for its YPC key, so reordering them
        /// changes which message wins.
        /// </summary>
        public string CYK {
            get {
                if (DYK) return string.Empty;
                ZenleRex.TaxEngine2014.TaxQCDataRep.ZKR row = (ZenleRex.TaxEngine2014.TaxQCDataRep.ZKR)CD.TP_SD.Rows[0];
                if (!XV(row, DER.Z(13349))) return string.Empty;
                // This fires when row.IK() is true, or when W equals neither DER.Z(390) nor
                // DER.Z(467).
                if (row.IK() || (!row.W.Equals(DER.Z(390)) && !row.W.Equals(DER.Z(467)))) return WPC.W(YPC.JS);
                if (row.W.Equals(DER.Z(390))) {
                    // Runs only when W equals DER.Z(390).
                    if (row.PK() || (!row.M.Equals(DER.Z(390)) && !row.M.Equals(DER.Z(467))) || row.KZ() || (!row.N.Equals(DER.Z(390)) && !row.N.Equals(DER.Z(467)))) return WPC.W(YPC.ZI);
                }
                if (row.JK() || (!row.A.Equals(DER.Z(390)) && !row.A.Equals(DER.Z(467)) || row.VK() || (!row.S.Equals(DER.Z(390)) && !row.S.Equals(DER.Z(467))))) return WPC.W(YPC.XI);
                if (row.W.Equals(DER.Z(467))) {
                    if (!row.PK() && (row.M.Equals(DER.Z(390)) || row.M.Equals(DER.Z(467))) || !row.KZ() && (row.N.Equals(DER.Z(390)) || row.N.Equals(DER.Z(467))) || !row.OZ() && (row.XK.Equals(DER.Z(390)) || row.XK.Equals(DER.Z(467)))) return WPC.W(YPC.KI);
                }
                // && binds tighter than ||, so the second group reads as (!VK() and S equals
                // DER.Z(390)) or (!KZ() and N equals DER.Z(390)).
                if ((row.QZ() || row.L.Length == 0 || row.L.Equals(DER.Z(12938))) && (!row.VK() && row.S.Equals(DER.Z(390)) || !row.KZ() && row.N.Equals(DER.Z(390)))) return WPC.W(YPC.BI);
                if (!row.QZ()) {
                    if ((row.L.Length > 0) && (!row.L.Equals(DER.Z(12938)))) {
                        if ((row.VK() || !row.S.Equals(DER.Z(390))) && (row.KZ() || !row.N.Equals(DER.Z(390)))) return WPC.W(YPC.QI);
                    }
                }
                // This block and the next both need RZ() false and a nonzero U. Because the CI
                // check runs first, RI is returned only when the CI condition fails.
                if (!row.RZ()) {
                    if (row.U != 0) {
                        if (row.QZ() || !row.L.Equals(DER.Z(390))) return WPC.W(YPC.CI);
                    }
                }
                if (!row.RZ()) {
                    if (row.U != 0) {
                        if (!row.JK()) {
                            if (row.A.Equals(DER.Z(390))) return WPC.W(YPC.RI);
                        }
                    }
                }
                if (!row.GZ()) {
                    if ((row.KK.Equals(DER.Z(390)) || row.KK.Equals(DER.Z(467))) && (row.FZ() || row.V.Length == 0 || row.V.Equals(DER.Z(12938)) || row.OZ() || row.XK.Length == 0 || row.XK.Equals(DER.Z(12938)))) return WPC.W(YPC.FI);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Stamps O with the current local time, formatted by DER.Z(274), when AK() is true. It
        /// also does so when O isn't 8 characters long and the XV check passes. An existing
        /// 8-character O is otherwise kept.
        /// </summary>
        private void RYK() {
            ZenleRex.TaxEngine2014.TaxQCDataRep.ZKR row = (ZenleRex.TaxEngine2014.TaxQCDataRep.ZKR)CD.TP_SD.Rows[0];
            if (row.AK() || (row.O.Length != 8 && XV(row, DER.Z(13349)))) row.O = DateTime.Now.ToString(DER.Z(274));
        }

        /// <summary>
        /// FD.WQ is the last value FYK writes.
        /// </summary>
        public bool DYK {
            get {
                return TJ(FD.WQ);
            }
        }

        /// <summary>
        /// When JC matches one of three DER.Z values, day counts are filled by YYK if the XV check
        /// fails and by OYK if it passes, and RK is then rebuilt. Otherwise RK keeps its previous
        /// value. Either way, YK becomes the smaller of FK and RK.
        /// </summary>
        private void FYK() {
            ZenleRex.TaxEngine2014.TaxDataRep.HKQ summary = (ZenleRex.TaxEngine2014.TaxDataRep.HKQ)L.RQ.RL1.Rows[0];
            ZenleRex.TaxEngine2014.TaxQCDataRep.PKR row = (ZenleRex.TaxEngine2014.TaxQCDataRep.PKR)CD.TP350_1.Rows[0];
            if (JC.Equals(DER.Z(20284)) || JC.Equals(DER.Z(4639)) || JC.Equals(DER.Z(20299))) {
                if (!XV(row, DER.Z(20316))) {
                    // HQ is forced on while YYK runs, and the caller's setting is put back
                    // afterwards.
                    bool saved = L.HQ;
                    L.HQ = true;
                    YYK(row);
                    L.HQ = saved;
                }
                else OYK(row);
                row.EB = LU((row.O + row.M) / 365d, 100d);
                // EB is capped at 100.
                if (row.EB > 100) row.EB = 100;
                // Each day count is multiplied by 8.25, so an O of 200 gives W 1650.
                row.W = row.O * 8.25;
                row.A = row.M * 8.25;
                row.S = row.W + row.A;
                row.L = PU(row.S, row.N);
                row.V = row.U * 8.25;
                row.KK = row.XK * 8.25;
                row.ZK = row.V + row.KK;
                // BK is half of ZK.
                row.BK = row.ZK * 0.5;
                row.CK = PU(row.BK, row.QK);
                row.RK = row.L + row.CK;
            }
            row.DK = FD.VQ;
            row.FK = LU(row.DK, 0.2);
            row.YK = row.FK;
            if (row.YK > row.RK) row.YK = row.RK;
            // Both summary fields are zeroed here, so after the four blocks they hold only this
            // run's amounts.
            summary.HK = 0;
            summary.IK = 0;
            // Each of the four blocks puts a capped amount into one field of a pair and sets the
            // other field to zero. The amount is the smallest of three fields: PK 900, VK 700 and
            // QZ 800 give 700. A second XV check decides whether it adds to summary.IK or
            // summary.HK.
            if (XV(row, DER.Z(20323))) {
                row.FZ = 0;
                row.GZ = row.PK;
                if (row.GZ > row.VK) row.GZ = row.VK;
                if (row.GZ > row.QZ) row.GZ = row.QZ;
                if (XV(row, DER.Z(20334)))
                    summary.IK += row.GZ;
                else
                    summary.HK += row.GZ;
            }
            else {
                row.GZ = 0;
                row.FZ = row.PK;
                if (row.FZ > row.VK) row.FZ = row.VK;
                if (row.FZ > row.QZ) row.FZ = row.QZ;
                if (XV(row, DER.Z(20334)))
                    summary.IK += row.FZ;
                else
                    summary.HK += row.FZ;
            }
            // Same pattern for the second group: NK capped by XZ and CZ, landing in MZ or YZ.
            if (XV(row, DER.Z(20341))) {
                row.YZ = 0;
                row.MZ = row.NK;
                if (row.MZ > row.XZ) row.MZ = row.XZ;
                if (row.MZ > row.CZ) row.MZ = row.CZ;
                if (XV(row, DER.Z(20352)))
                    summary.IK += row.MZ;
                else
                    summary.HK += row.MZ;
            }
            else {
                row.MZ = 0;
                row.YZ = row.NK;
                if (row.YZ > row.XZ) row.YZ = row.XZ;
                if (row.YZ > row.CZ) row.YZ = row.CZ;
                if (XV(row, DER.Z(20352)))
                    summary.IK += row.YZ;
                else
                    summary.HK += row.YZ;
            }
            if (XV(row, DER.Z(20359))) {
                row.OZ = 0;
                row.EZ = row.JK;
                if (row.EZ > row.KZ) row.EZ = row.KZ;
                if (row.EZ > row.RZ) row.EZ = row.RZ;
                if (XV(row, DER.Z(20370)))
                    summary.IK += row.EZ;
                else
                    summary.HK += row.EZ;
            }
            else {
                row.EZ = 0;
                row.OZ = row.JK;
                if (row.OZ > row.KZ) row.OZ = row.KZ;
                if (row.OZ > row.RZ) row.OZ = row.RZ;
                if (XV(row, DER.Z(20370)))
                    summary.IK += row.OZ;
                else
                    summary.HK += row.OZ;
            }
            if (XV(row, DER.Z(20377))) {
                row.WZ = 0;
                row.AZ = row.UK;
                if (row.AZ > row.BZ) row.AZ = row.BZ;
                if (row.AZ > row.DZ) row.AZ = row.DZ;
                if (XV(row, DER.Z(20388)))
                    summary.IK += row.AZ;
                else
                    summary.HK += row.AZ;
            }
            else {
                row.AZ = 0;
                row.WZ = row.UK;
                if (row.WZ > row.BZ) row.WZ = row.BZ;
                if (row.WZ > row.DZ) row.WZ = row.DZ;
                if (XV(row, DER.Z(20388)))
                    summary.IK += row.WZ;
                else
                    summary.HK += row.WZ;
            }
            // PZ sums the four else-branch fields and NZ the four if-branch fields. Only NZ passes
            // through LU with 0.5 before the three parts are added into XB.
            row.LZ = row.YK;
            row.PZ = row.FZ + row.YZ + row.OZ + row.WZ;
            row.NZ = row.GZ + row.MZ + row.EZ + row.AZ;
            row.JZ = row.PZ;
            row.UZ = row.NZ;
            row.VZ = LU(row.UZ, 0.5);
            row.XB = row.VZ + row.JZ + row.LZ;
            FD.WQ = row.XB;
        }

        /// <summary>
        /// Always copies O, M, U and XK from the source row at index U. R and D are copied only
        /// when CQ() or YQ() is false. If L.YQ returns a table, twenty slot fields are cleared and
        /// qualifying entries fill up to four slots in order.
        /// </summary>
        private void YYK(ZenleRex.TaxEngine2014.TaxQCDataRep.PKR row) {
            ZenleRex.TaxEngine2014.TaxDataRep.GBQ source = (ZenleRex.TaxEngine2014.TaxDataRep.GBQ)L.RQ.T2222.Rows[U];
            if (!source.CQ()) row.R = source.W;
            if (!source.YQ()) row.D = source.A;
            row.O = source.FZ;
            row.M = source.OZ;
            row.U = source.HZ;
            row.XK = source.IZ;
            System.Data.DataTable table = L.YQ(DER.Z(20299));
            int slot = 0;
            if (table != null) {
                try {
                    row.PK = 0;
                    row.VK = 0;
                    row.QZ = 0;
                    row.AK = "";
                    row.HZ = "";
                    row.NK = 0;
                    row.XZ = 0;
                    row.CZ = 0;
                    row.HK = "";
                    row.SZ = "";
                    row.JK = 0;
                    row.KZ = 0;
                    row.RZ = 0;
                    row.IK = "";
                    row.IZ = "";
                    row.UK = 0;
                    row.BZ = 0;
                    row.DZ = 0;
                    row.TK = "";
                    row.TZ = "";
                    // The loop count comes from the table's rows, but entries are read from
                    // T2222Att at the same index. The as cast gives null for a row of another
                    // type, and that row is skipped.
                    for (int i = 0; i < table.Rows.Count; i++) {
                        ZenleRex.TaxEngine2014.TaxDataRep.MBQ entry = L.RQ.T2222Att.Rows[i] as ZenleRex.TaxEngine2014.TaxDataRep.MBQ;
                        if (entry != null && TJ(entry.W)) {
                            switch (slot) {
                                case 0: {
                                    row.PK = entry.O;
                                    row.VK = entry.W;
                                    row.QZ = entry.M;
                                    // An entry found at index 8 or above gets DER.Z(390), and one
                                    // at a lower index gets DER.Z(467).
                                    if (i > 7)
                                        row.AK = DER.Z(390);
                                    else
                                        row.AK = DER.Z(467);
                                    // This field is set only when ZK() is false and C equals
                                    // DER.Z(6691). Otherwise it keeps the empty string from the
                                    // reset.
                                    if (!entry.ZK()) if ((entry.C.Equals(DER.Z(6691)))) row.HZ = DER.Z(390);
                                    break;
                                }
                                case 1: {
                                    row.NK = entry.O;
                                    row.XZ = entry.W;
                                    row.CZ = entry.M;
                                    if (i > 7) row.HK = DER.Z(390);
                                    else row.HK = DER.Z(467);
                                    if (!entry.ZK()) if ((entry.C.Equals(DER.Z(6691)))) row.SZ = DER.Z(390);
                                    break;
                                }
                                case 2: {
                                    row.JK = entry.O;
                                    row.KZ = entry.W;
                                    row.RZ = entry.M;
                                    if (i > 7) row.IK = DER.Z(390);
                                    else row.IK = DER.Z(467);
                                    if (!entry.ZK()) if ((entry.C.Equals(DER.Z(6691)))) row.IZ = DER.Z(390);
                                    break;
                                }
                                case 3: {
                                    row.UK = entry.O;
                                    row.BZ = entry.W;
                                    row.DZ = entry.M;
                                    if (i > 7) row.TK = DER.Z(390);
                                    else row.TK = DER.Z(467);
                                    if (!entry.ZK()) if ((entry.C.Equals(DER.Z(6691)))) row.TZ = DER.Z(390);
                                    break;
                                }
                                // A fifth qualifying entry reports YPC.CA through L.ER, sets row.B
                                // and returns. The four filled slots stay as they are.
                                default: {
                                    L.ER(DPC.B, YPC.CA);
                                    row.B = DER.Z(390);
                                    return;
                                }
                            }
                            slot++;
                        }
                    }
                }
                catch (Exception) {
                }
            }
        }

        /// <summary>
        /// Sets O to the inclusive day count between the 8-character dates R and D, clipped at the
        /// period end. O is zeroed first, so an early return leaves it at 0.
        /// </summary>
        private void OYK(ZenleRex.TaxEngine2014.TaxQCDataRep.PKR row) {
            row.O = 0;
            if (row.XQ() || row.ZQ() || row.R.Length != 8 || row.D.Length != 8) return;
            string start = row.R;
            string end = row.D;
            int year = RMR.Z;
            // The period end defaults to 31 December of RMR.Z and is replaced by L.PZ when L.TZ is
            // true.
            DateTime periodEnd = new DateTime(year, 12, 31);
            bool hasPeriodEnd = L.TZ;
            if (hasPeriodEnd) periodEnd = L.PZ;
            int days = 0;
            DateTime startDate = DateTime.Now;
            DateTime endDate = DateTime.Now;
            try {
                int startMonth, endMonth, day;
                int extraMonths = 0;
                // A start in another year adds months to extraMonths. A year before RMR.Z - 1 adds
                // 12. Otherwise it adds 12 minus the start month plus 1, so month 10 adds 3. The
                // start is then replaced.
                if (!(start.Substring(0, 4).Equals(RMR.B))) {
                    int startYear = Convert.ToInt32(start.Substring(0, 4));
                    if (startYear < RMR.Z - 1)
                        extraMonths = 12;
                    else
                        extraMonths = 12 - (Convert.ToInt32(start.Substring(4, 2))) + 1;
                    start = RMR.B + DER.Z(17118);
                }
                // Only an end year of RMR.Z + 1 adds its month and replaces the end. Any other
                // year keeps the end's month and day, and they are applied to RMR.Z below.
                if (!(end.Substring(0, 4).Equals(RMR.B))) {
                    int endYear = Convert.ToInt32(end.Substring(0, 4));
                    if (endYear == RMR.Z + 1) {
                        extraMonths += Convert.ToInt32(end.Substring(4, 2));
                        end = RMR.B + DER.Z(17132);
                    }
                }
                startMonth = Convert.ToInt32(start.Substring(4, 2));
                day = Convert.ToInt32(start.Substring(6, 2));
                // Both dates are built with RMR.Z as their year, whatever year their strings
                // carried.
                startDate = new DateTime(year, startMonth, day);
                try {
                    endMonth = Convert.ToInt32(end.Substring(4, 2));
                    day = Convert.ToInt32(end.Substring(6, 2));
                    endDate = new DateTime(year, endMonth, day);
                    // Days are counted only when the start comes before both the period end and
                    // the end date. 1 March to 31 March gives 31.
                    if (periodEnd > startDate) {
                        if (endDate > startDate) {
                            if (endDate > periodEnd) endDate = periodEnd;
                            days = (endDate - startDate).Days + 1;
                            // A span of under six months zeroes the days and reports YPC.SY. Start
                            // month 3 and end month 7 with no extra months give 5. Under the HQ
                            // flag, R is also cleared when D isn't empty and ZQ() is false.
                            if ((endMonth - startMonth + 1 + extraMonths) < 6) {
                                days = 0;
                                L.ER(DPC.B, YPC.SY);
                                bool saved = L.HQ;
                                L.HQ = true;
                                if (!row.ZQ())
                                    if (!row.D.Equals("")) row.R = "";
                                L.HQ = saved;
                            }
                        }
                    }
                }
                catch (Exception) {
                    // If the end date fails to parse or build, D is cleared. A failure on the
                    // start clears R instead, through the outer catch. Both paths report YPC.EZ.
                    days = 0;
                    row.D = "";
                    L.ER(DPC.B, YPC.EZ);
                }
            }
            catch (Exception) {
                days = 0;
                row.R = "";
                L.ER(DPC.B, YPC.EZ);
            }
            row.O = days;
        }

        /// <summary>
        /// FD.CO is written at the end of GYK.
        /// </summary>
        public bool WYK {
            get {
                return TJ(FD.CO);
            }
        }

        /// <summary>
        /// Runs only when JC equals DER.Z(20395). It builds the A and W texts and then adds
        /// seventeen PU pairings into FB.
        /// </summary>
        private void GYK() {
            if (!JC.Equals(DER.Z(20395))) return;
            ZenleRex.TaxEngine2014.TaxQCDataRep.MZR row = (ZenleRex.TaxEngine2014.TaxQCDataRep.MZR)CD.VD358.Rows[0];
            if (!row.JB()) {
                string text = row.C;
                if (!row.DQ()) text += DER.Z(116) + row.M;
                // Text of 68 characters or fewer is kept whole. A 75-character text is cut to its
                // first 68.
                if (text.Length < 69) row.A = text;
                else row.A = text.Substring(0, 68);
            }
            if (!row.KQ()) {
                if (!row.BQ()) row.W = row.D + DER.Z(17446) + row.O;
            }
            row.SZ = PU(row.BK, row.UK);
            row.IZ = PU(row.QK, row.VK);
            row.TZ = PU(row.CK, row.XZ);
            row.PZ = PU(row.RK, row.KZ);
            row.NZ = PU(row.DK, row.BZ);
            row.LZ = PU(row.FK, row.QZ);
            row.JZ = PU(row.YK, row.CZ);
            row.UZ = PU(row.WK, row.RZ);
            row.VZ = PU(row.GK, row.DZ);
            row.XB = PU(row.MK, row.FZ);
            row.KB = PU(row.EK, row.YZ);
            row.ZB = PU(row.AK, row.OZ);
            row.BB = PU(row.HK, row.WZ);
            row.QB = PU(row.IK, row.GZ);
            row.CB = PU(row.TK, row.MZ);
            row.RB = PU(row.PK, row.EZ);
            row.DB = PU(row.NK, row.AZ);
            row.FB = row.SZ + row.IZ + row.TZ + row.PZ + row.NZ + row.LZ + row.JZ + row.UZ + row.VZ + row.XB + row.KB + row.ZB + row.BB + row.QB + row.CB + row.RB + row.DB;
            // The eighteenth pairing, YB, is kept out of FB and travels separately through XK.
            row.YB = PU(row.JK, row.HZ);
            row.L = row.FB;
            row.XK = row.YB;
            row.U = row.N + row.L;
            // Both parts go through LU with 0.09070 before being added into FD.CO.
            row.V = LU(row.U, 0.09070);
            row.KK = LU(row.XK, 0.09070);
            row.ZK = row.V + row.KK;
            FD.CO = row.ZK;
        }

        /// <summary>
        /// Returns false when K is past the end of TP59. Otherwise the result depends on
        /// TJ(row.FK).
        /// </summary>
        public bool MYK(int K) {
            if (CD.TP59.Rows.Count <= K) return false;
            ZenleRex.TaxEngine2014.TaxQCDataRep.NKR row = (ZenleRex.TaxEngine2014.TaxQCDataRep.NKR)CD.TP59.Rows[K];
            if (!TJ(row.FK)) return TJ(row.FK);
            return true;
        }

        /// <summary>
        /// True only when K is in range, Q and C are non-empty, M is exactly 6 characters long, and
        /// XB(), ZB() and GB() are all false.
        /// </summary>
        public bool EYK(int K) {
            if (CD.TP64_3.Rows.Count <= K) return false;
            ZenleRex.TaxEngine2014.TaxQCDataRep.LKR row = (ZenleRex.TaxEngine2014.TaxQCDataRep.LKR)CD.TP64_3.Rows[K];
            if (row.XB() || (row.Q.Length == 0) || row.ZB() || (row.C.Length == 0) || row.GB() || (row.M.Length != 6)) return false;
            return true;
        }

        /// <summary>
        /// Runs only when JC equals DER.Z(20406) and the index is in range. Three parallel blocks
        /// each count half of an excess and cap a claimed amount at 30 percent, and the combined
        /// result is added to one of two totals.
        /// </summary>
        private void AYK(int index) {
            if (!JC.Equals(DER.Z(20406))) return;
            if (CD.TP59.Rows.Count <= index) return;
            ZenleRex.TaxEngine2014.TaxQCDataRep.NKR row = (ZenleRex.TaxEngine2014.TaxQCDataRep.NKR)CD.TP59.Rows[index];
            ZenleRex.TaxEngine2014.TaxQCDataRep.QXR totals = (ZenleRex.TaxEngine2014.TaxQCDataRep.QXR)CD.TP_D207.Rows[0];
            row.PZ = PU(row.WZ + row.EZ, row.SZ);
            // JZ is half the amount by which EZ exceeds SZ: EZ 1000 and SZ 600 give 200. It is 0
            // when there is no excess.
            if (row.EZ > row.SZ)
                row.JZ = (row.EZ - row.SZ) * 0.5;
            else
                row.JZ = 0;
            row.XB = PU(row.PZ, row.JZ);
            double limit = row.XB * 0.30;
            // With XB 1000 the limit is 300, so a BB of 450 becomes 300. When the XV check fails,
            // BB is set to the limit even if it was lower.
            if (!XV(row, DER.Z(20235)) || row.BB > limit) row.BB = limit;
            row.DB = row.PZ - row.BB;
            row.NZ = PU(row.GZ + row.AZ, row.IZ);
            if (row.AZ > row.IZ)
                row.UZ = (row.AZ - row.IZ) * 0.5;
            else
                row.UZ = 0;
            row.KB = PU(row.NZ, row.UZ);
            limit = row.KB * 0.30;
            if (!XV(row, DER.Z(20235)) || row.QB > limit) row.QB = limit;
            row.FB = row.NZ - row.QB;
            row.LZ = PU(row.MZ + row.HZ, row.TZ);
            if (row.HZ > row.TZ)
                row.VZ = (row.HZ - row.TZ) * 0.5;
            else
                row.VZ = 0;
            row.ZB = PU(row.LZ, row.VZ);
            limit = row.ZB * 0.30;
            if (!XV(row, DER.Z(20235)) || row.CB > limit) row.CB = limit;
            row.YB = row.LZ - row.CB;
            row.PK = row.BB + row.QB + row.CB;
            // A zero MK gives 0 instead of dividing. GK 3 and MK 4 give 75.
            if (row.MK != 0)
                row.EK = ((double)row.GK / row.MK) * 100;
            else
                row.EK = 0;
            row.XZ = row.AK + row.HK + row.IK + row.TK + row.PK + row.NK + row.JK + row.UK;
            // KZ scales the sum XZ by the same GK to MK ratio.
            if (row.MK != 0)
                row.KZ = row.XZ * ((double)row.GK / row.MK);
            else
                row.KZ = 0;
            row.QZ = PU(row.KZ, row.BZ);
            row.S = row.QZ;
            row.IB = row.OB + row.WB + row.GB + row.EB + row.SB;
            row.PB = PU(row.IB, row.TB);
            row.UB = row.PB + row.JB;
            row.M = row.A * 0.5;
            row.N = row.L * 0.5;
            row.RK = row.D + row.O + row.W + row.M + row.S + row.N + row.U + row.V + row.XK + row.KK + row.QK + row.CK;
            // XQ takes this run's RK, worked out just above.
            row.XQ = row.RK;
            row.ZQ = row.XQ + row.KQ;
            row.BQ = PU(row.VB, row.ZQ);
            row.QQ = row.UB;
            // QQ is the smaller of UB and BQ.
            if (row.QQ > row.BQ) row.QQ = row.BQ;
            row.CQ = PU(row.UB, row.QQ);
            row.DK = row.QQ;
            row.FK = row.RK + row.DK;
            // FK adds to totals.D when the XV check passes and to totals.A otherwise. The totals
            // aren't reset here, so they accumulate across calls.
            if (XV(row, DER.Z(4175))) {
                totals.D += row.FK;
                return;
            }
            totals.A += row.FK;
        }

        /// <summary>
        /// Builds the A and W texts on the indexed TP64_3 row, using the same rules as GYK,
        /// including the 68-character cut. An out-of-range index does nothing.
        /// </summary>
        private void HYK(int index) {
            if (CD.TP64_3.Rows.Count <= index) return;
            ZenleRex.TaxEngine2014.TaxQCDataRep.LKR row = (ZenleRex.TaxEngine2014.TaxQCDataRep.LKR)CD.TP64_3.Rows[index];
            if (!row.ZB()) {
                string text = row.C;
                if (!row.GB()) text += DER.Z(116) + row.M;
                if (text.Length < 69) row.A = text;
                else row.A = text.Substring(0, 68);
            }
            if (!row.RB()) {
                if (!row.FB()) row.W = row.D + DER.Z(17446) + row.O;
            }
        }

        /// <summary>
        /// FD.KR is the value KYK copies into calc.Q.
        /// </summary>
        public bool SYK {
            get {
                return TJ(FD.KR);
            }
        }
    }
}
