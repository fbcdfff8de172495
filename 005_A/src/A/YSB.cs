/*
 * Computes a federal return's credit and tax fields from the user's data rows. NZK is the entry
 * point: it clears a grid of cells, sets bracket constants, then calls the helpers in a fixed
 * order, and finally sums the results into tax.MQ, tax.EQ and tax.HQ. The counters MZK, QT, RT and
 * DT and the accumulators EZK, AZK and HZK each walk the dependant rows again; where age matters,
 * it is RMR.Z minus the four-digit year at the start of an eight-character C value. PZK returns
 * the proration fraction behind SZK and IZK and also sets UQ, which TZK exposes, so a factor must
 * be fetched before TZK is read. PZK caches its fraction in TQ, keyed by the texts held in NQ, LQ
 * and JQ.
 */
namespace A {
    using System;
    using ZenleRex.TaxEngine2014.TaxDataRep;
    using DPC = ZenleRex.TaxEngine2014.TaxDataRep.RMR.YPC;
    using YPC = ZenleRex.TaxEngine2014.TaxDataRep.RMR.YPC;
    using DER = ZenleRex.TaxEngine2014.TaxDataRep.SFM;
    using RMR = ZenleRex.TaxEngine2014.TaxDataRep.RMR;
    using DSB = ZenleRex.TaxEngine2014.TaxDataRep.RMR.OPC;
    using System.Security;
    using System.Data;
    using SeriousBit.Licensing;

    /// <summary>
    /// Represents an abstract federal schedule, a base for implementations.
    /// </summary>
    public abstract partial class YSB : FSB {

        // checks eligibility condition to include federal public transit pass and current total
        private void GZK() {
            // SQ starts true here and is set back to false on every path that zeroes XK.HK.
            var fs5Row = L.RQ.FS5.Rows[U] as OVB;
            SQ = true;
            var departed = L.TZ;
            var residenceFactor = 1D;
            var departureFactor = 1D;
            // Exactly one factor comes from PZK: SZK when L.TZ is set, IZK otherwise, and the
            // other stays 1. Fetching it here also refreshes UQ, which the TZK tests below read.
            if (departed) {
                departureFactor = SZK;
            } else {
                residenceFactor = IZK;
            }
            // Q is refreshed from WZ before the sum below uses it.
            fs5Row.Q = WZ;
            // The amount is computed only when JU is true and ET is false; every other path falls
            // through to the reset at the end.
            if (JU) {
                if (!ET) {
                    // When XV is false for this row, C is chosen fresh: EZ if L.UZ holds and XV is
                    // true on the KZK worksheet, EZ again if NJ is false for the UserSchedule2
                    // value, otherwise 0.
                    if (!XV(fs5Row, DER.Z(12547))) {
                        if (L.UZ && XV(KZK.RQ.UserFedWorkSheet, DER.Z(12562))) {
                            fs5Row.C = EZ;
                        } else if (!NJ(L.SC(L.RQ.UserSchedule2, DER.Z(4958)))) {
                            fs5Row.C = EZ;
                        } else {
                            fs5Row.C = 0.0D;
                        }
                    } else if (!UJ(fs5Row.C, EZ)) {
                        if (!UJ(fs5Row.C, 0.0D)) {
                            fs5Row.C = 0.0D;
                        }
                    }
                    // C plus Q goes to LU with residenceFactor only when TZK is true, and with 1
                    // otherwise.
                    fs5Row.O = LU(fs5Row.C + fs5Row.Q, ((!TZK) ? 1D : residenceFactor));
                    // IK is built from QK.BZ and CK.OB when TZK holds, or from QK.BZ and 0
                    // otherwise. HK then combines O with IK and is passed through LU with the
                    // departure factor, which is 1 unless L.TZ is set.
                    XK.IK = PU(QK.BZ, ((TZK) ? CK.OB : 0D));
                    XK.HK = PU(fs5Row.O, XK.IK);
                    XK.HK = LU(XK.HK, departureFactor);
                    // Under L.UZ with PQK false, HK is zeroed when XV is false on UserFederalTax
                    // for the DER.Z(12577) key. The same key being true on XK zeroes HK in every
                    // case just below.
                    if (L.UZ) {
                        if (!PQK) {
                            if (!XV(KZK.RQ.UserFederalTax, DER.Z(12577))) {
                                SQ = false;
                                XK.HK = 0.0D;
                            }
                        }
                    }
                    if (XV(XK, DER.Z(12577))) {
                        SQ = false;
                        XK.HK = 0.0D;
                    }
                    // Returning here skips the fallback reset, so the computed HK survives.
                    return;
                }
            }
            SQ = false;
            XK.HK = 0.0D;
        }

        /// <summary>
        /// true if taxpayer has a dependant under six.
        /// </summary>
        protected bool MZK {
            get {
                // Age is a year difference only. A C year five below RMR.Z gives 5 < 6 and counts
                // whatever the birth month. Rows where WZ() is true or C is not eight characters
                // are skipped. A non-numeric year prefix makes Convert.ToInt32 throw, and nothing
                // here catches it.
                foreach (DataRow row in L.RQ.Dependant.Rows) {
                    var dependant = row as KVB;
                    if (!dependant.WZ()) {
                        if (dependant.C.Length == 8) {
                            var birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));
                            if (RMR.Z - birthYear < 6) {
                                // Returns on the first match, which also needs NZ() to be true or
                                // M to be empty.
                                if (dependant.NZ() || dependant.M.Length == 0) {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the number of dependants aged eighteen or under, or -1 if not applicable.
        /// </summary>
        protected virtual int QT {
            get {
                double netIncome = HJ(L.RQ.UserNetIncome, DER.Z(12138));
                double threshold = HJ(L.RQ.UserInfo, DER.Z(12395));
                // The result -1 means not applicable. It is returned when JU is true, unless L.UZ
                // holds and the UserNetIncome value exceeds the UserInfo value.
                if (!JU || (L.UZ && netIncome > threshold)) {
                    int count = 0;
                    string firstValue = SJ(DER.Z(3422), DER.Z(7557));
                    string secondValue = SJ(DER.Z(3422), DER.Z(7570));
                    foreach (DataRow row in L.RQ.Dependant.Rows) {
                        var dependant = row as KVB;
                        if (!dependant.WZ()) {
                            if (dependant.C.Length == 8) {
                                var birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));
                                // Ages up to and including 18 count, except when R equals the
                                // first SJ value and D equals the second; matching only one of the
                                // two still counts.
                                if (RMR.Z - birthYear <= 18) {
                                    if (!dependant.R.Equals(firstValue) || !dependant.D.Equals(secondValue)) {
                                        count++;
                                    }
                                }
                            }
                        }
                    }
                    return count;
                } else {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Gets the number of eligible dependants under eighteen, or -1 if not applicable.
        /// </summary>
        protected virtual int RT {
            get {
                var fs5Row = L.RQ.FS5.Rows[U] as OVB;
                double currentAmount = V.YZ;
                double baseAmount = QK.BZ;
                // Returns -1 only when L.UZ holds and V.YZ does not exceed QK.BZ.
                if (!L.UZ || (L.UZ && currentAmount > baseAmount)) {
                    int count = 0;
                    foreach (DataRow row in L.RQ.Dependant.Rows) {
                        var dependant = row as KVB;
                        if (!dependant.WZ()) {
                            if (dependant.C.Length == 8) {
                                var birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));
                                // matched is true only when TJ accepts fs5Row.QK, fs5Row.OZ() and
                                // dependant.MZ() are both false, and R equals fs5Row.M.
                                bool matched = false;
                                if (TJ(fs5Row.QK)) {
                                    if (!fs5Row.OZ()) {
                                        if (!dependant.MZ()) {
                                            if (dependant.R.Equals(fs5Row.M)) {
                                                matched = true;
                                            }
                                        }
                                    }
                                }
                                if (RMR.Z - birthYear < 18) {
                                    // A dependant under 18 that also passes the BB/GRK and NZ/M
                                    // tests is counted in exactly one of RT and DT. RT takes it if
                                    // it is matched, if VZ() is true, or if S equals neither
                                    // DER.Z(369) nor DER.Z(366); DT takes the rest.
                                    if (matched || dependant.VZ() || !dependant.S.Equals(DER.Z(369)) && !dependant.S.Equals(DER.Z(366))) {
                                        // Also requires BB() to be true or GRK to accept L, and
                                        // then NZ() to be true or M to be empty.
                                        if (dependant.BB() || GRK(dependant.L)) {
                                            if (dependant.NZ() || dependant.M.Length == 0) {
                                                count++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return count;
                } else {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Gets the number of other eligible dependants under eighteen, or -1 if not applicable.
        /// </summary>
        protected virtual int DT {
            get {
                var fs5Row = L.RQ.FS5.Rows[U] as OVB;
                double currentAmount = V.YZ;
                double baseAmount = QK.BZ;
                // Uses the same -1 rule as RT.
                if (!L.UZ || (L.UZ && currentAmount > baseAmount)) {
                    int count = 0;
                    foreach (DataRow row in L.RQ.Dependant.Rows) {
                        var dependant = row as KVB;
                        if (!dependant.WZ()) {
                            if (dependant.C.Length == 8) {
                                var birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));
                                // age less than 18
                                if (RMR.Z - birthYear < 18) {
                                    if (!dependant.VZ()) {
                                        // Only dependants where VZ() is false and S equals one of
                                        // the two keys are considered, and among those only the
                                        // ones that are not matched.
                                        if (dependant.S.Equals(DER.Z(369)) || dependant.S.Equals(DER.Z(366))) {
                                            if (dependant.BB() || GRK(dependant.L)) {
                                                if (dependant.NZ() || dependant.M.Length == 0) {
                                                    // This repeats RT's matched test exactly, so a
                                                    // dependant counted here is never also counted by
                                                    // RT.
                                                    bool matched = false;
                                                    if (TJ(fs5Row.QK)) {
                                                        if (!fs5Row.OZ()) {
                                                            if (!dependant.MZ()) {
                                                                if (dependant.R.Equals(fs5Row.M)) {
                                                                    matched = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    if (!matched) {
                                                        count++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return count;
                } else {
                    return -1;
                }
            }
        }

        private void EZK() {
            // IQ is cleared first so that both branches leave it set; it only accumulates inside
            // the loop.
            IQ = 0.0D;
            // When XV is true for XK, the entered NZ is kept but capped at 22000. A pending UC
            // equal to the DER.Z(3810) key triggers L.IR and is then cleared, and no dependant is
            // summed.
            if (XV(XK, DER.Z(12600))) {
                if (XK.NZ > 22000D) {
                    XK.NZ = 22000D;
                }
                if (UC.Equals(DER.Z(3810))) {
                    L.IR(DPC.K, YPC.FA, DER.Z(12619));
                    UC = "";
                }
                return;
            }
            // Eligibility is worked out before the loop, but it only decides at the end whether
            // total or 0 is written.
            bool eligible = !JU || !L.UZ || (L.UZ && V.YZ > QK.BZ);
            double total = 0.0D;
            foreach (DataRow row in L.RQ.Dependant.Rows) {
                var dependant = row as KVB;
                if (!dependant.WZ()) {
                    if (dependant.C.Length == 8) {
                        var birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));
                        if (!dependant.VZ()) {
                            // A dependant where VZ() is false, S equals DER.Z(369) and age is 18
                            // or under takes this path. Total gets CK capped at 1000, plus 500
                            // when CK is at least 100; IQ gets CK capped at 500, plus the same
                            // 500. For CK 1200, total gains 1500 and IQ gains 1000; for CK 80,
                            // both gain 80.
                            if (dependant.S.Equals(DER.Z(369)) && RMR.Z - birthYear <= 18) {
                                // Rows where JB() is true are skipped outright and add to neither
                                // sum.
                                if (dependant.JB()) {
                                    continue;
                                }
                                if (dependant.CK <= 1000D) {
                                    total += dependant.CK;
                                } else {
                                    total += 1000D;
                                }
                                if (dependant.CK >= 100D) {
                                    total += 500D;
                                }
                                if (dependant.CK <= 500D) {
                                    IQ += dependant.CK;
                                } else {
                                    IQ += 500D;
                                }
                                if (dependant.CK >= 100D) {
                                    IQ += 500D;
                                }
                                continue;
                            }
                        }
                        // Any other dependant counts only at age 16 or under, and without the 500
                        // bonus. For CK 1200 this adds 1000 to total and 500 to IQ. Dependants
                        // from the first path never reach this check because of its continue.
                        if (RMR.Z - birthYear <= 16) {
                            if (dependant.JB()) {
                                continue;
                            }
                            if (dependant.CK <= 1000D) {
                                total += dependant.CK;
                            } else {
                                total += 1000D;
                            }
                            if (dependant.CK <= 500D) {
                                IQ += dependant.CK;
                            } else {
                                IQ += 500D;
                            }
                        }
                    }
                }
            }
            // XK.NZ is written with L.HQ forced to true, and the previous value is restored
            // afterwards. The write is skipped when UJ accepts the current value against the
            // target.
            bool savedState = L.HQ;
            L.HQ = true;
            if (eligible) {
                if (!UJ(XK.NZ, total)) {
                    XK.NZ = total;
                }
            } else {
                if (!UJ(XK.NZ, 0.0D)) {
                    XK.NZ = 0.0D;
                }
            }
            L.HQ = savedState;
        }

        private void AZK() {
            // Same kept-value branch as in EZK, but it is also taken whenever L.CQ is set. Here SQ
            // is capped at 22000 and the DER.Z(3825) UC key raises L.IR.
            if (XV(XK, DER.Z(12628)) || L.CQ) {
                if (XK.SQ > 22000D) {
                    XK.SQ = 22000D;
                }
                if (UC.Equals(DER.Z(3825))) {
                    L.IR(DPC.K, YPC.FA, DER.Z(12647));
                    UC = "";
                }
                return;
            }
            bool eligible = !JU || !L.UZ || (L.UZ && V.YZ > QK.BZ);
            double total = 0.0D;
            foreach (DataRow row in L.RQ.Dependant.Rows) {
                var dependant = row as KVB;
                if (!dependant.WZ()) {
                    if (dependant.C.Length == 8) {
                        var birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));
                        // age less than 18
                        if (!dependant.VZ()) {
                            // Same two paths as EZK but using RK and a single cap of 500. The
                            // first path is strictly under 18, where EZK allows 18 or under, and
                            // adds RK up to 500 plus 500 when RK is at least 100, so RK 700 adds
                            // 1000. The second path adds RK up to 500 only, and rows where VB() is
                            // true are skipped.
                            if (dependant.S.Equals(DER.Z(369)) && RMR.Z - birthYear < 18) {
                                if (dependant.VB()) {
                                    continue;
                                }
                                if (dependant.RK <= 500D) {
                                    total += dependant.RK;
                                } else {
                                    total += 500D;
                                }
                                if (dependant.RK >= 100D) {
                                    total += 500D;
                                }
                                continue;
                            }
                        }
                        if (RMR.Z - birthYear <= 16) {
                            if (dependant.VB()) {
                                continue;
                            }
                            if (dependant.RK <= 500D) {
                                total += dependant.RK;
                            } else {
                                total += 500D;
                            }
                        }
                    }
                }
            }
            // Same guarded write as in EZK, this time targeting XK.SQ.
            bool savedState = L.HQ;
            L.HQ = true;
            if (eligible) {
                if (!UJ(XK.SQ, total)) {
                    XK.SQ = total;
                }
            } else {
                if (!UJ(XK.SQ, 0.0D)) {
                    XK.SQ = 0.0D;
                }
            }
            L.HQ = savedState;
        }

        private void HZK(double factor) {
            bool firstEligible = false;
            bool secondEligible = false;
            bool apply = true;
            double firstTotal = 0.0D;
            double secondTotal = 0.0D;
            foreach (DataRow row in L.RQ.Dependant.Rows) {
                var dependant = row as KVB;
                // Both flags are recomputed for each row, and there is no WZ(), age or C check, so
                // every dependant row is considered.
                firstEligible = (dependant.EB() || !dependant.ZK.Equals(DER.Z(467)));
                secondEligible = dependant.TB() || !dependant.QK.Equals(DER.Z(467));
                // firstTotal sums BK capped at NZ, for rows where TB() is true or QK differs from
                // DER.Z(467), and SB() is false. secondTotal sums KK capped at KT, for rows where
                // EB() is true or ZK differs from that key, and WB() is false. For example, BK 900
                // with NZ 600 adds 600.
                if (secondEligible) {
                    if (!dependant.SB()) {
                        if (dependant.BK <= NZ) {
                            firstTotal += dependant.BK;
                        } else {
                            firstTotal += NZ;
                        }
                    }
                }
                if (firstEligible) {
                    if (!dependant.WB()) {
                        if (dependant.KK <= KT) {
                            secondTotal += dependant.KK;
                        } else {
                            secondTotal += KT;
                        }
                    }
                }
            }
            bool savedState = L.HQ;
            L.HQ = true;
            if (apply) {
                // XK.YB keeps the raw firstTotal, while XK.RB gets it passed through LU with the
                // factor. secondTotal goes through LU before being stored in both XT and GK.RB.
                XK.YB = firstTotal;
                XK.RB = LU(firstTotal, factor);
            } else {
                XK.YB = 0.0D;
                XK.RB = 0.0D;
            }
            if (apply) {
                secondTotal = LU(secondTotal, factor);
                XT = secondTotal;
                GK.RB = secondTotal;
            } else {
                XT = 0.0D;
                GK.RB = 0.0D;
            }
            L.HQ = savedState;
        }

        /// <summary>
        /// Gets the proration factor of the year.
        /// </summary>
        protected float SZK {
            get {
                // In the departure-only form, PZK skips the start and end texts. The result is
                // therefore 1 unless L.TZ is set; otherwise the period runs from the first day of
                // year RMR.Z to L.PZ.
                return PZK(true);
            }
        }

        /// <summary>
        /// Gets the proration factor of the year.
        /// </summary>
        protected float IZK {
            get {
                // The full form reads the start and end texts from QK; along the way it rewrites
                // several CK pairs and AK.DQ and sets UQ.
                return PZK(false);
            }
        }

        protected bool TZK {
            get {
                // Returns UQ as the most recent PZK call left it, so it only has meaning after SZK
                // or IZK has been read.
                return UQ;
            }
        }

        private float PZK(bool departureOnly) {
            string startText;
            string endText;
            bool mostlyResident;
            DateTime startDate;
            // Any exception, such as a malformed month or day in the texts, makes the call return
            // 1.
            try {
                startText = "";
                endText = "";
                mostlyResident = false;
                startDate = new DateTime(RMR.Z, 1, 1);
                // UQ is cleared on every call and may be set again further down.
                UQ = false;
                if (!departureOnly) {
                    if (!QK.UD()) {
                        startText = SJ(QK, DER.Z(3047));
                        // Texts are read as two digits of month followed by two digits of day, in
                        // year RMR.Z. A start text shorter than four characters leaves the start
                        // at the beginning of the year and zeroes all four CK pairs.
                        if (startText.Length >= 4) {
                            var month = Convert.ToInt32(startText.Substring(0, 2));
                            var day = Convert.ToInt32(startText.Substring(2, 2));
                            startDate = new DateTime(RMR.Z, month, day);
                            // The chained assignments copy WB into TB and GB into PB; the share is
                            // then computed from those copies.
                            double firstAmount = CK.TB = CK.WB;
                            double secondAmount = CK.PB = CK.GB;
                            double percentage = 100D;
                            if (TJ(secondAmount)) {
                                // The percentage replaces 100 only when TJ accepts the second
                                // amount. For example, 45000 and 5000 give 90, which counts as
                                // mostly resident and stores the DER.Z(3044) text in AK.DQ; any
                                // value below 90 sets UQ instead.
                                percentage = firstAmount * 100D / (firstAmount + secondAmount);
                            }
                            if (percentage >= 90D) {
                                mostlyResident = true;
                                AK.DQ = DER.Z(3044);
                            } else {
                                UQ = true;
                            }
                            // After the percentage is taken, values whose integer part is 0, such
                            // as 0.4, are raised to 1.
                            if ((int)CK.TB == 0) {
                                CK.TB = 1D;
                            }
                            if ((int)CK.PB == 0) {
                                CK.PB = 1D;
                            }
                            // Under JU, YB and OB are copied into JB and UB with the same floor of
                            // 1; otherwise JB and UB are zeroed.
                            if (JU) {
                                CK.JB = CK.YB;
                                CK.UB = CK.OB;
                                if ((int)CK.JB == 0) {
                                    CK.JB = 1D;
                                }
                                if ((int)CK.UB == 0) {
                                    CK.UB = 1D;
                                }
                            } else {
                                CK.JB = 0.0D;
                                CK.UB = 0.0D;
                            }
                        } else {
                            CK.TB = CK.WB = 0.0D;
                            CK.PB = CK.GB = 0.0D;
                            CK.JB = CK.YB = 0.0D;
                            CK.UB = CK.OB = 0.0D;
                        }
                    } else {
                        CK.TB = CK.WB = 0.0D;
                        CK.PB = CK.GB = 0.0D;
                        CK.JB = CK.YB = 0.0D;
                        CK.UB = CK.OB = 0.0D;
                    }
                    // The end text is read only in the full form, and only when XF() is false.
                    if (!QK.XF()) {
                        endText = SJ(QK, DER.Z(7583));
                    }
                }
                // Returns 1 (no proration) when there is no start date or the user is mostly
                // resident, there is no end date, and L.TZ is false.
                if ((startText.Length == 0 || mostlyResident)) {
                    if (endText.Length == 0 && !L.TZ) {
                        return 1F;
                    }
                }
                var terminationText = SJ(QK, DER.Z(7695));
                // An end date with no start date and no termination text also sets UQ.
                if (endText.Length > 0) {
                    if (startText.Length == 0) {
                        if (terminationText.Length == 0) {
                            UQ = true;
                        }
                    }
                }
                // cache exists
                if ((TQ > 0D && NQ.Equals(startText))) {
                    if (LQ.Equals(endText)) {
                        if (JQ.Equals(terminationText)) {
                            return (float)TQ;
                        }
                    }
                }
                // NQ is stored before the computation, while LQ and JQ are stored only after it
                // finishes.
                NQ = startText;
                var endDate = new DateTime(RMR.Z, 12, 31);
                if (endText.Length > 0) {
                    var month = Convert.ToInt32(endText.Substring(0, 2));
                    var day = Convert.ToInt32(endText.Substring(2, 2));
                    endDate = new DateTime(RMR.Z, month, day);
                }
                var departureDate = new DateTime(RMR.Z, 12, 31);
                if (L.TZ) {
                    departureDate = L.PZ;
                }
                // Example: a start text of 0301 with no end text and no departure spans 305 days;
                // adding 1 gives 306, which is then divided by DSB.FU (about 0.838 for a DSB.FU of
                // 365).
                var period = endDate.Subtract(startDate);
                // A departure date strictly between start and end shortens the period; a departure
                // on or outside either bound is ignored.
                if (departureDate < endDate) {
                    if (departureDate > startDate) {
                        period = departureDate.Subtract(startDate);
                    }
                }
                float daysInYear = DSB.FU;
                var fraction = (period.Days + 1) / daysInYear;
                // A negative span, such as an end before the start, and any value above 1 both
                // fall back to 1.
                if ((fraction < 0F || fraction > 1F)) {
                    fraction = 1F;
                }
                // cached
                TQ = fraction;
                LQ = endText;
                JQ = terminationText;
                // Rechecks the end-without-start rule, this time against the stored values.
                if ((LQ.Length > 0 && startText.Length == 0)) {
                    if (JQ.Length == 0) {
                        UQ = true;
                    }
                }
                return fraction;
            } catch (Exception) {
                return 1F;
            }
        }

        /// <summary>
        /// Intialize all credit and deduction amounts.
        /// </summary>
        protected void NZK() {
            // Stops without changing anything when row U of UserFederalTax cast to YQQ gives null.
            var tax = L.RQ.UserFederalTax.Rows[U] as YQQ;
            if (tax == null) {
                return;
            }
            SRK();
            // Zeroes named cells for line indexes 2 through 8 except 5 and column indexes 1
            // through 4, which is 24 cells. Each name is DER.Z(7548), then the line, then
            // DER.Z(12654), then the column.
            for (var line = 2; line < 9; line++) {
                for (var column = 1; column < 5; column++) {
                    if (line != 5) {
                        tax[DER.Z(7548) + line + DER.Z(12654) + column] = 0D;
                    }
                }
            }
            tax.B = BK.EK;
            // The thresholds S, KK and DK agree with the base amounts U, QK and WK. 15% of 43953
            // rounds to 6593. Adding 22% of the 43954 up to 87907 gives 16263, and adding 26% of
            // the 48363 up to 136270 gives 28837.
            tax.S = 43953D;
            tax.KK = 87907D;
            tax.DK = 136270D;
            tax.U = 6593D;
            tax.QK = 16263D;
            tax.WK = 28837D;
            double residenceFactor = 1D;
            double departureFactor = 1D;
            // The factors are fetched before DQK and before the TZK tests below, which read the UQ
            // that PZK sets.
            if (L.TZ) {
                departureFactor = SZK;
            } else {
                residenceFactor = IZK;
            }
            DQK();
            // MK takes OZ through LU, with departureFactor when TZK is false and residenceFactor
            // when it is true, and the result is narrowed to float.
            tax.MK = ((float)(LU(OZ, ((!TZK) ? departureFactor : residenceFactor))));
            tax.EK = HJ(L.RQ.UserFedWorkSheet, DER.Z(12657));
            tax.PK = HJ(L.RQ.FS5, DER.Z(12676));
            tax.CZ = HJ(L.RQ.FS5, DER.Z(12689));
            double total = EU(L.RQ.T4, DER.Z(3658));
            total += EU(L.RQ.T4, DER.Z(4474));
            // RQ decides whether XCK or UQK runs and which flag is passed to PCK.
            if (RQ) {
                XCK();
                PCK(true);
            } else {
                UQK();
                PCK(false);
            }
            // DRK recomputes UZ unless JU is set and XV is true for the DER.Z(12700) key. Under
            // L.UZ with PQK false, UZ is then zeroed.
            if (!XV(tax, DER.Z(12700)) || !JU) {
                tax.UZ = DRK();
                if (L.UZ && !PQK) {
                    tax.UZ = 0.0D;
                }
            }
            MCK();
            tax.XB = HJ(L.RQ.FS5, DER.Z(12719));
            tax.KB = HJ(L.RQ.UserFedWorkSheet, DER.Z(12730));
            if (!XV(tax, DER.Z(3110))) {
                tax.ZB = EU(L.RQ.UserFedWorkSheet, DER.Z(3129));
            }
            // GZK has to run after the factors above have been fetched; it sets XK.HK and SQ.
            GZK();
            // Only one of PK and HK is kept: HK is zeroed when BU returns true, and PK otherwise.
            if (BU(tax.PK, tax.HK)) {
                tax.HK = 0.0D;
            } else {
                tax.PK = 0.0D;
            }
            if (L.UZ) {
                tax.CQ = KZK.SC(KZK.RQ.UserFederalTax, DER.Z(12749));
                tax.RQ = KZK.SC(KZK.RQ.UserFederalTax, DER.Z(12770));
            }
            double firstCap = JMR.W;
            double secondCap = JMR.M;
            double thirdCap = JMR.A;
            bool firstOverride = XV(XK, DER.Z(12791));
            bool secondOverride = XV(XK, DER.Z(12806));
            // HB and TB are each capped at JMR.W unless XV is true for their own key, in which
            // case the full amount is used. SB and PB are capped at JMR.M, and IB and JB at JMR.A,
            // with no override.
            tax.WB = ((tax.HB > firstCap) ? (firstOverride ? tax.HB : firstCap) : tax.HB) + ((tax.TB > firstCap) ? (secondOverride ? tax.TB : firstCap) : tax.TB);
            tax.WB += ((tax.SB > secondCap) ? (secondCap) : tax.SB) + ((tax.PB > secondCap) ? (secondCap) : tax.PB);
            tax.WB += ((tax.IB > thirdCap) ? (thirdCap) : tax.IB) + ((tax.JB > thirdCap) ? (thirdCap) : tax.JB);
            tax.DQ = SU(L.RQ.MedDetails);
            tax.WB += tax.DQ;
            tax.WB += EU(L.RQ.T4, DER.Z(12823)) + EU(L.RQ.UserT4A, DER.Z(12836));
            tax.WB += tax.CQ;
            tax.WB += tax.FQ;
            tax.WB += tax.UB;
            // BQ itself is reduced to the running WB, so the stored BQ never exceeds WB.
            if (tax.BQ > tax.WB) {
                tax.BQ = tax.WB;
            }
            tax.WB -= tax.BQ;
            // no negative amount
            if (tax.WB < 0D) {
                tax.WB = 0D;
            }
            // total is reused here: its earlier value is replaced by 3% of V.YZ, and GB takes the
            // smaller of that and MZ. For example, V.YZ 40000 gives 1200 unless MZ is lower.
            total = V.YZ * 0.03;
            tax.GB = total < MZ ? total : MZ;
            tax.EB = PU(tax.WB, tax.GB);
            tax.OQ = HJ(L.RQ.FS5, DER.Z(12851));
            tax.WQ = tax.EB + tax.OQ;
            // first tax bracket
            if (tax.B <= tax.S) {
                // Exactly one bracket block runs. Each writes its own set of fields and then
                // copies the result into Q. This lowest block subtracts tax.R and adds tax.W.
                tax.C = tax.B;
                tax.D = tax.B - tax.R;
                tax.O = LU(tax.D, 0.15);
                tax.M = tax.O + tax.W;
                tax.Q = tax.M;
            // second tax bracket
            } else if (tax.B <= tax.KK && tax.B > tax.S) {
                // Example: B 60000 falls in this range, so N is 16047, L is LU of 16047 with 0.22,
                // and U (6593) is then added.
                tax.A = tax.B;
                tax.N = tax.B - tax.S;
                tax.L = LU(tax.N, 0.22);
                tax.V = tax.L + tax.U;
                tax.Q = tax.V;
            // third tax bracket
            } else if (tax.B <= tax.DK && tax.B > tax.KK) {
                tax.XK = tax.B;
                tax.ZK = tax.B - tax.KK;
                tax.BK = LU(tax.ZK, 0.26);
                tax.CK = tax.BK + tax.QK;
                tax.Q = tax.CK;
            // top tax bracket
            } else {
                tax.RK = tax.B;
                tax.FK = tax.B - tax.DK;
                tax.YK = LU(tax.FK, 0.29);
                tax.GK = tax.YK + tax.WK;
                tax.Q = tax.GK;
            }
            // When XV is true for DER.Z(12862), EZ is only reduced to CK.Q plus CK.D; otherwise it
            // is set to that sum. In both cases it is then capped again at AZ.
            double maximumClaim = CK.Q + CK.D;
            if (XV(tax, DER.Z(12862))) {
                if (tax.EZ > maximumClaim) {
                    tax.EZ = maximumClaim;
                }
            } else {
                tax.EZ = maximumClaim;
            }
            if (tax.EZ > AZ) {
                tax.EZ = AZ;
            }
            AK.XZ = AK.VK = 0.0D;
            // RZ goes to AK.XZ or to AK.VK depending on RQ, and the other stays 0. When AK.JB is
            // exactly 0.01, a zero VK becomes 0.01.
            if (RQ) {
                AK.XZ = tax.RZ;
            } else {
                AK.VK = tax.RZ;
                if (AK.JB == 0.01) {
                    if (AK.VK == 0D) {
                        AK.VK = 0.01;
                    }
                }
            }
            // RT's count fills JK unless XV is true for the DER.Z(12881) key. A count of -1 leaves
            // the entered value in place unless L.UZ is set, which forces 0. Either way, JK ends
            // no higher than 22.
            if (!XV(tax, DER.Z(12881))) {
                int count = RT;
                if (count >= 0) {
                    tax.JK = count;
                } else if (L.UZ) {
                    tax.JK = 0;
                }
            }
            if (tax.JK > 22) {
                tax.JK = 22;
            }
            // Same handling for XZ, using DT's count.
            if (!XV(tax, DER.Z(12900))) {
                int count = DT;
                if (count >= 0) {
                    tax.XZ = count;
                } else if (L.UZ) {
                    tax.XZ = 0;
                }
            }
            if (tax.XZ > 22) {
                tax.XZ = 22;
            }
            // EZK and AZK run after the counts, and each walks the dependant rows again.
            EZK();
            AZK();
            // The counts are multiplied by HZ and SZ; for example, JK 2 gives VK equal to two HZ.
            // The sum of VK and BZ is then prorated into QZ using the same factor choice as MK.
            tax.VK = tax.JK * HZ;
            tax.BZ = tax.XZ * SZ;
            tax.QZ = LU(tax.VK + tax.BZ, ((!TZK) ? departureFactor : residenceFactor));
            if (tax.LZ > IZ) {
                tax.LZ = IZ;
            }
            VQK();
            // When XV is true for the DER.Z(12919) key, OZ is 3000, GZ is 0 and MZ receives a
            // text. Otherwise OZ is 0, and GZ is 3000 only when XV is true for the DER.Z(12945)
            // key, so at most one of the two is 3000.
            if (XV(tax, DER.Z(12919))) {
                tax.OZ = 3000D;
                tax.GZ = 0.0D;
                tax.MZ = DER.Z(12938);
            } else {
                tax.OZ = 0.0D;
                if (XV(tax, DER.Z(12945))) {
                    tax.GZ = 3000D;
                } else {
                    tax.GZ = 0.0D;
                }
            }
            total = 0.0D;
            total += tax.MK;
            total += tax.EK;
            total += tax.HK;
            total += tax.PK;
            total += tax.QZ;
            total += tax.CZ;
            total += tax.RZ;
            total += tax.DZ;
            total += tax.FZ;
            total += tax.YZ + tax.OZ + tax.GZ;
            // TQ, NQ and LQ count toward total only under RQ; otherwise they are set to 0 on the
            // row.
            if (RQ) {
                total += tax.TQ + tax.NQ + tax.LQ;
            } else {
                tax.TQ = tax.NQ = tax.LQ = 0.0D;
            }
            // HZK gets the same factor choice as MK and QZ.
            HZK(((!TZK) ? departureFactor : residenceFactor));
            // OB always uses the departure factor, which is 1 when L.TZ is false.
            tax.OB = LU(HJ(L.RQ.UserSchedule2, DER.Z(7136)), departureFactor);
            tax.SZ = tax.HZ + EU(L.RQ.T4, DER.Z(12964));
            // Under JU, TZ is capped at SZ, then IZ is added to SZ and SZ is combined with TZ
            // through PU. Without JU, TZ and IZ are zeroed and SZ keeps HZ plus the T4 amount.
            if (JU) {
                if (tax.TZ > tax.SZ) {
                    tax.TZ = tax.SZ;
                }
                tax.SZ += tax.IZ;
                tax.SZ = PU(tax.SZ, tax.TZ);
            } else {
                tax.TZ = tax.IZ = 0.0D;
            }
            KCK();
            // KCK runs just before this, and total already holds the amounts summed above. This
            // adds the remaining credit fields plus the RC269 amount.
            total += tax.EZ + tax.SZ + tax.NZ + tax.SQ + tax.LZ + tax.UZ + tax.VZ + tax.XB + tax.KB + tax.ZB + tax.QB + tax.CB + tax.RB + tax.OB + tax.WQ + HJ(L.RQ.RC269, DER.Z(12977));
            // MQ holds the grand total and EQ holds LU of it with 0.15. HQ adds AQ to EQ, and OZK
            // runs last, after every field has been set.
            tax.MQ = total;
            tax.EQ = LU(total, 0.15);
            tax.HQ = tax.EQ + tax.AQ;
            OZK();
        }
    }
}
