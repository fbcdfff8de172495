/*
 * Computes dependent fields on the PD record, on rows of the CD tables and on the SD, FD and OD
 * objects, working from fields the rest of the class already holds. VMK derives three groups of
 * counts for RMR.Z−1, RMR.Z and RMR.Z+1 and turns them into flag strings. XEK calls VMK, then runs
 * two parallel amount chains whose results add into PD.VB. BEK builds a six-by-twelve grid of row
 * and column totals, caps each column, reads QEK (which rewrites every TPZ1029MD5 row) and writes
 * its final amount to FD.QO, which KEK then tests. REK chooses a code in FD.SY, fills SD around a
 * call to WEK, and leaves SD.ZC for CEK.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using System.Data.Common;
using ZenleRex.TaxEngine2014;
namespace A
{
    public partial class ESB : MSB
    {
        /// <summary>
        /// Calls UMK once for each of three years in each of three groups, stores the nine results
        /// on PD, and then derives flags for each group from the results. The second and third
        /// groups stay at 0 when their PD test is true or their key string is empty, so all of
        /// their flags fall through to the empty-string branches.
        /// </summary>
        private void VMK()
        {
            // The first group is always computed; no PD test guards it.
            int firstPrior = UMK(RMR.Z - 1, DER.Z(24728), DER.Z(24741));
            int firstCurrent = UMK(RMR.Z, DER.Z(24754), DER.Z(24767));
            int firstNext = UMK(RMR.Z + 1, DER.Z(24780), DER.Z(24793));
            int secondPrior = 0;
            int secondCurrent = 0;
            int secondNext = 0;
            // Both conditions must pass, a false DR() and a non-empty WK, or all three
            // second-group counts stay 0.
            if (PD.DR() == false)
            {
                if (PD.WK.Length != 0)
                {
                    secondPrior = UMK(RMR.Z - 1, DER.Z(24806), DER.Z(24819));
                    secondCurrent = UMK(RMR.Z, DER.Z(24832), DER.Z(24845));
                    secondNext = UMK(RMR.Z + 1, DER.Z(24858), DER.Z(24871));
                }
            }
            int thirdPrior = 0;
            int thirdCurrent = 0;
            int thirdNext = 0;
            if (PD.MD() == false)
            {
                if (PD.KZ.Length != 0)
                {
                    thirdPrior = UMK(RMR.Z - 1, DER.Z(24884), DER.Z(24897));
                    thirdCurrent = UMK(RMR.Z, DER.Z(24910), DER.Z(24923));
                    thirdNext = UMK(RMR.Z + 1, DER.Z(24936), DER.Z(24949));
                }
            }
            // The fields are assigned only after every UMK call has returned, so PD is never left
            // with a mix of old and new counts.
            PD.M = firstPrior;
            PD.N = firstCurrent;
            PD.V = firstNext;
            PD.IK = secondPrior;
            PD.NK = secondCurrent;
            PD.VK = secondNext;
            PD.FZ = thirdPrior;
            PD.WZ = thirdCurrent;
            PD.EZ = thirdNext;
            // Three-way split on the current count: exactly 365 sets KK only; anything else above
            // 182 sets XK only, including a value above 365; 182 or less clears both. For example,
            // 200 sets XK and clears KK.
            if (firstCurrent == 365)
            {
                PD.XK = "";
                PD.KK = DER.Z(390);
            }
            else if (firstCurrent > 182)
            {
                PD.XK = DER.Z(390);
                PD.KK = "";
            }
            else
            {
                PD.XK = "";
                PD.KK = "";
            }
            // ZK is set when either two-year sum reaches 365, prior plus current or current plus
            // next, and each side also needs its own two PD tests false and two fields equal to
            // fixed strings. Example: prior 200 and current 170 give 370. Unlike the other two
            // groups, a current count of 365 alone does not set ZK.
            if ((firstPrior + firstCurrent >= 365 && PD.EQ() == false && PD.W.Equals(DER.Z(17132)) && PD.IQ() == false && PD.A.Equals(DER.Z(17118))) || (firstCurrent + firstNext >= 365 && PD.NQ() == false && PD.S.Equals(DER.Z(17132)) && PD.VQ() == false && PD.L.Equals(DER.Z(17118))))
            {
                PD.ZK = DER.Z(390);
            }
            else
            {
                PD.ZK = "";
            }
            if (secondCurrent == 365)
            {
                PD.AZ = "";
                PD.HZ = DER.Z(390);
            }
            else if (secondCurrent > 182)
            {
                PD.AZ = DER.Z(390);
                PD.HZ = "";
            }
            else
            {
                PD.AZ = "";
                PD.HZ = "";
            }
            // In this group a current count of exactly 365 is enough by itself, before either
            // two-year sum is checked.
            if (secondCurrent == 365 || (secondPrior + secondCurrent >= 365 && PD.IR() == false && PD.HK.Equals(DER.Z(17132)) && PD.VR() == false && PD.TK.Equals(DER.Z(17118))) || (secondCurrent + secondNext >= 365 && PD.KD() == false && PD.PK.Equals(DER.Z(17132)) && PD.CD() == false && PD.JK.Equals(DER.Z(17118))))
            {
                PD.SZ = DER.Z(390);
            }
            else
            {
                PD.SZ = "";
            }
            if (thirdCurrent == 365)
            {
                PD.TZ = "";
                PD.PZ = DER.Z(390);
            }
            else if (thirdCurrent > 182)
            {
                PD.TZ = DER.Z(390);
                PD.PZ = "";
            }
            else
            {
                PD.TZ = "";
                PD.PZ = "";
            }
            // Same rule as the second group, using the third group's counts and its own PD tests
            // and fields.
            if (thirdCurrent == 365 || (thirdPrior + thirdCurrent >= 365 && PD.VD() == false && PD.DZ.Equals(DER.Z(17132)) && PD.BF() == false && PD.YZ.Equals(DER.Z(17118))) || (thirdCurrent + thirdNext >= 365 && PD.CF() == false && PD.OZ.Equals(DER.Z(17132)) && PD.YF() == false && PD.GZ.Equals(DER.Z(17118))))
            {
                PD.NZ = DER.Z(390);
            }
            else
            {
                PD.NZ = "";
            }
        }

        /// <summary>
        /// Copies UO and VO into both chains' inputs before the JC check, so those four fields are
        /// refreshed even when the method returns early.
        /// </summary>
        private void XEK()
        {
            PD.JZ = UO;
            PD.VZ = VO;
            PD.YB = UO;
            PD.WB = VO;
            // On the early return, VMK does not run and every amount field below keeps the value
            // from an earlier call.
            if (!JC.Equals(DER.Z(20881)) && !JC.Equals(DER.Z(799)))
            {
                return;
            }
            // Refreshes the count and flag fields before the amount chains below run.
            VMK();
            // Copies from QK only when this XV check is false. Each field is copied only when QK's
            // matching test is false, so a field whose test is true keeps its current PD value.
            if (XV(PD, DER.Z(24962)) == false)
            {
                if (QK.YQ() == false) PD.RK = QK.L;
                if (QK.UQ() == false) PD.DK = QK.QK;
            }
            // PD.QK gets JO only when WWK holds, WJ() is at least 70 and any one of the four XV
            // checks passes. Every other path sets 0.0.
            if (WWK) 
            { 
                if (WJ() >= 70 && (XV(PD, DER.Z(24973)) || XV(PD, DER.Z(24980)) || XV(PD, DER.Z(24987)) || XV(PD, DER.Z(24994)))) 
                { 
                    PD.QK = JO;
                } else
                {
                    PD.QK = 0.0;
                } 
            }
            else
            {
                PD.QK = 0.0;
            }
            // Both blocks reuse these variables. TryParse overwrites them before each use, so no
            // value leaks from one block into the next.
            int birthYear = 0;
            int birthMonth = 0;
            // The first chain needs DR() and YR() both false and both WK and GK non-empty.
            // Otherwise, like the XV failure below, all seven of its fields are zeroed.
            bool eligible = !PD.DR() && !PD.YR() && PD.WK.Length > 0 && PD.GK.Length > 0;
            if (eligible)
            {
                if (XV(PD, DER.Z(15088)) || XV(PD, DER.Z(21253)))
                {
                    // Chain: XB from PU, KB = XB × XW, ZB = KB capped at KW, BB from PU on JZ and
                    // ZB. Example: XB 1000 and XW 0.5 give KB 500; with KW 300, ZB becomes 300.
                    PD.XB = PU(PD.UZ, PD.VZ);
                    PD.KB = PD.XB * XW;
                    if (PD.KB > KW)
                    {
                        PD.ZB = KW;
                    }
                    else
                    {
                        PD.ZB = PD.KB;
                    }
                    PD.BB = PU(PD.JZ, PD.ZB);
                    // QB is reset so it stays 0 unless every one of the date checks below passes.
                    PD.QB = 0.0;
                    if (PD.MR() == false)
                    {
                        // EK must be exactly 8 characters: the first four parse as a year and the
                        // next two as a month. QB prorates only when RMR.Z minus that year is
                        // exactly 18. Example: BB 1200 and month 5 give 1200 / 12 × 5 = 500.
                        if (PD.EK.Length == 8)
                        {
                            if (int.TryParse(PD.EK.Substring(0, 4), out birthYear) && RMR.Z - birthYear == 18)
                            {
                                if (int.TryParse(PD.EK.Substring(4, 2), out birthMonth) && birthMonth > 0)
                                {
                                    PD.QB = PD.BB / 12.0 * birthMonth;
                                }
                            }
                        }
                    }
                    // RB adds the prorated QB to CB, and firstLimit comes from PU on BB and RB.
                    PD.RB = PD.CB + PD.QB;
                    double firstLimit = PU(PD.BB, PD.RB);
                    // DB is replaced outright when QO() and XV(FB) are both false. Otherwise an
                    // existing DB is kept and only lowered to firstLimit when it exceeds it and
                    // L.CQ is false, so a DB at or below the limit survives.
                    if (!PD.QO() && !XV(PD.FB))
                    {
                        PD.DB = firstLimit;
                    }
                    else if (PD.DB > firstLimit && L.CQ == false)
                    {
                        PD.DB = firstLimit;
                    }
                }
                else
                {
                    PD.XB = 0.0;
                    PD.KB = 0.0;
                    PD.ZB = 0.0;
                    PD.BB = 0.0;
                    PD.QB = 0.0;
                    PD.RB = 0.0;
                    PD.DB = 0.0;
                }
            }
            else
            {
                PD.XB = 0.0;
                PD.KB = 0.0;
                PD.ZB = 0.0;
                PD.BB = 0.0;
                PD.QB = 0.0;
                PD.RB = 0.0;
                PD.DB = 0.0;
            }
            // Mirrors the first chain using KZ, BZ, CZ and the GB–JB fields. The eligibility test
            // and the XV check share one condition here, which gives the same outcome as the
            // nested form above.
            eligible = !PD.MD() && !PD.AD() && PD.KZ.Length > 0 && PD.BZ.Length > 0;
            if (eligible && (XV(PD, DER.Z(25001)) || XV(PD, DER.Z(21313))))
            {
                PD.GB = PU(PD.OB, PD.WB);
                PD.EB = PD.GB * XW;
                if (PD.EB > KW)
                {
                    PD.HB = KW;
                }
                else
                {
                    PD.HB = PD.EB;
                }
                PD.SB = PU(PD.YB, PD.HB);
                PD.IB = 0.0;
                if (PD.PD() == false)
                {
                    // Same 18-year proration as the first chain, read from CZ.
                    if (PD.CZ.Length == 8)
                    {
                        if (int.TryParse(PD.CZ.Substring(0, 4), out birthYear) && RMR.Z - birthYear == 18)
                        {
                            if (int.TryParse(PD.CZ.Substring(4, 2), out birthMonth) && birthMonth > 0)
                            {
                                PD.IB = PD.SB / 12.0 * birthMonth;
                            }
                        }
                    }
                }
                PD.PB = PD.TB + PD.IB;
                double secondLimit = PU(PD.SB, PD.PB);
                // Same keep-or-lower rule as for DB, applied to JB with BW() and UB.
                if (!PD.BW() && !XV(PD.UB))
                {
                    PD.JB = secondLimit;
                }
                else if (PD.JB > secondLimit && L.CQ == false)
                {
                    PD.JB = secondLimit;
                }
            }
            else
            {
                PD.GB = 0.0;
                PD.EB = 0.0;
                PD.HB = 0.0;
                PD.SB = 0.0;
                PD.IB = 0.0;
                PD.PB = 0.0;
                PD.JB = 0.0;
            }
            // A zeroed chain contributes 0, so VB equals the other chain's amount alone.
            PD.VB = PD.DB + PD.JB;
        }
        /// <summary>
        /// Returns TJ(FD.QO), which BEK sets. When that is true, XF() is false and M is non-empty,
        /// the getter also writes back to the row: it removes every occurrence of a fixed substring
        /// from M and splits the rest into A (the first 15 characters) and S (up to the next 15).
        /// TP_J must hold at least one row, because row 0 is read unconditionally.
        /// </summary>
        public bool KEK
        {
            get
            {
                TaxQCDataRep.SXR row = (TaxQCDataRep.SXR) CD.TP_J.Rows[0];
                bool ret = TJ(FD.QO);
                if (ret == true) 
                {
                    if (row.XF() == false)
                    {
                        if (row.M.Length > 0)
                        {
                            string tmp = row.M.Replace(DER.Z(25012), "");
                            // Fifteen characters or fewer go entirely into A, and S is left
                            // unwritten, keeping whatever it held before.
                            if (tmp.Length <= 15)
                            {
                                row.A = tmp;
                            }
                            else
                            {
                                row.A = tmp.Substring(0, 15);
                                // Over 30 characters: S takes characters 15–29 and the rest is
                                // dropped. For 16 to 30 characters S takes the remainder, so
                                // length 20 gives S five characters.
                                if (tmp.Length > 30)
                                {
                                    row.S = tmp.Substring(15, 15);
                                }
                                else
                                {
                                    row.S = tmp.Substring(15);
                                }
                            }
                        }
                    }
                }
                return ret;
            }
        }
        /// <summary>
        /// Returns false without touching the table when K is at or past the row count. Otherwise
        /// it tests that row's ZK, which QEK computes.
        /// </summary>
        public bool ZEK(int K)
        {
            if (CD.TPZ1029MD5.Rows.Count <= K) return false;
            TaxQCDataRep.GZR row = (TaxQCDataRep.GZR) CD.TPZ1029MD5.Rows[K];
            return TJ(row.ZK);
        }
        /// <summary>
        /// Builds a grid of 72 row fields as six rows of twelve columns. OC through HC are the row
        /// totals. NQ through YC are column totals, each capped from its own per-column field times
        /// factor. The method then counts matches among the columns, derives a chain of amounts and
        /// writes the result to FD.QO.
        /// </summary>
        private void BEK()
        {
            TaxQCDataRep.SXR row = (TaxQCDataRep.SXR)CD.TP_J.Rows[0];
            // Factor choice: BW when JU is false and the key check passes, which wins even when
            // both ages are 70 or more. Otherwise QW when OJ() and WJ() are both at least 70,
            // upgraded to CW by either key. ZW covers every remaining case.
            double factor = ZW;
            if (JU == false && XV(row, DER.Z(25015)))
            {
                factor = BW;
            }
            else if (OJ() >= 70 && WJ() >= 70)
            {
                factor = QW;
                if (XV(row, DER.Z(25015)) || XV(row, DER.Z(25022)))
                {
                    factor = CW;
                }
            }
            int matchCount = 0;
            bool firstMissing = false;
            double reference = 0.0;
            int referenceCount = 0;
            bool needReference = true;
            // JC and KR are capped at OW before they feed UC and ZR further down.
            if (row.JC > OW)
            {
                row.JC = OW;
            }
            if (row.KR > OW)
            {
                row.KR = OW;
            }
            row.OC = row.PK + row.NK + row.JK + row.UK + row.VK + row.XZ + row.KZ + row.BZ + row.QZ + row.CZ + row.RZ + row.DZ;
            row.WC = row.FZ + row.YZ + row.OZ + row.WZ + row.GZ + row.MZ + row.EZ + row.AZ + row.HZ + row.SZ + row.IZ + row.TZ;
            row.GC = row.PZ + row.NZ + row.LZ + row.JZ + row.UZ + row.VZ + row.XB + row.KB + row.ZB + row.BB + row.QB + row.CB;
            row.MC = row.RB + row.DB + row.FB + row.YB + row.OB + row.WB + row.GB + row.EB + row.HB + row.SB + row.IB + row.TB;
            row.EC = row.PB + row.JB + row.UB + row.VB + row.XQ + row.KQ + row.ZQ + row.BQ + row.QQ + row.CQ + row.RQ + row.DQ;
            row.HC = row.FQ + row.YQ + row.OQ + row.WQ + row.GQ + row.MQ + row.EQ + row.AQ + row.HQ + row.SQ + row.IQ + row.TQ;
            // Each column total takes one field from each of the six rows. When ZU holds for the
            // total against its cap, the cap value replaces the total.
            row.NQ = row.PK + row.FZ + row.PZ + row.RB + row.PB + row.FQ;
            if (ZU(row.NQ, row.RK * factor))
            {
                row.NQ = row.RK * factor;
            }
            // A first column that passes PJ starts matchCount at 1. Each later column for which
            // UJ(NQ, column) holds adds one. If PJ fails, matchCount stays 0 for the whole pass.
            firstMissing = PJ(row.NQ) == false;
            if (firstMissing == false)
            {
                matchCount = 1;
            }
            row.LQ = row.NK + row.YZ + row.NZ + row.DB + row.JB + row.YQ;
            if (ZU(row.LQ, row.DK * factor))
            {
                row.LQ = row.DK * factor;
            }
            // A column that does not match NQ and passes PJ becomes the reference, with
            // referenceCount 1. needReference is still true at this point, so the guard used in
            // later columns is not needed here.
            if (firstMissing == false && UJ(row.NQ, row.LQ))
            {
                matchCount++;
            }
            else if (PJ(row.LQ))
            {
                reference = row.LQ;
                needReference = false;
                referenceCount = 1;
            }
            row.JQ = row.JK + row.OZ + row.LZ + row.FB + row.UB + row.OQ;
            if (ZU(row.JQ, row.FK * factor))
            {
                row.JQ = row.FK * factor;
            }
            // Same three-way test in every later column. A match against NQ takes priority, the
            // first PJ-passing non-match becomes the reference, and once a reference exists, a
            // column for which UJ(reference, column) holds adds to referenceCount only when
            // TJ(reference) holds. Example: if UJ holds for NQ against LQ, matchCount is 2. If JQ
            // then fails that test but passes PJ, JQ becomes the reference.
            if (firstMissing == false && UJ(row.NQ, row.JQ))
            {
                matchCount++;
            }
            else if (needReference == true && PJ(row.JQ))
            {
                reference = row.JQ;
                needReference = false;
                referenceCount = 1;
            }
            else if (UJ(reference, row.JQ))
            {
                if (TJ(reference))
                {
                    referenceCount++;
                }
            }
            row.UQ = row.UK + row.WZ + row.JZ + row.YB + row.VB + row.WQ;
            if (ZU(row.UQ, row.YK * factor))
            {
                row.UQ = row.YK * factor;
            }
            if (firstMissing == false && UJ(row.NQ, row.UQ))
            {
                matchCount++;
            }
            else if (needReference == true && PJ(row.UQ))
            {
                reference = row.UQ;
                needReference = false;
                referenceCount = 1;
            }
            else if (UJ(reference, row.UQ))
            {
                if (TJ(reference))
                {
                    referenceCount++;
                }
            }
            row.VQ = row.VK + row.GZ + row.UZ + row.OB + row.XQ + row.GQ;
            if (ZU(row.VQ, row.WK * factor))
            {
                row.VQ = row.WK * factor;
            }
            if (firstMissing == false && UJ(row.NQ, row.VQ))
            {
                matchCount++;
            }
            else if (needReference == true && PJ(row.VQ))
            {
                reference = row.VQ;
                needReference = false;
                referenceCount = 1;
            }
            else if (UJ(reference, row.VQ))
            {
                if (TJ(reference))
                {
                    referenceCount++;
                }
            }
            row.XC = row.XZ + row.MZ + row.VZ + row.WB + row.KQ + row.MQ;
            if (ZU(row.XC, row.GK * factor))
            {
                row.XC = row.GK * factor;
            }
            if (firstMissing == false && UJ(row.NQ, row.XC))
            {
                matchCount++;
            }
            else if (needReference == true && PJ(row.XC))
            {
                reference = row.XC;
                needReference = false;
                referenceCount = 1;
            }
            else if (UJ(reference, row.XC))
            {
                if (TJ(reference))
                {
                    referenceCount++;
                }
            }
            row.KC = row.KZ + row.EZ + row.XB + row.GB + row.ZQ + row.EQ;
            if (ZU(row.KC, row.MK * factor))
            {
                row.KC = row.MK * factor;
            }
            if (firstMissing == false && UJ(row.NQ, row.KC))
            {
                matchCount++;
            }
            else if (needReference == true && PJ(row.KC))
            {
                reference = row.KC;
                needReference = false;
                referenceCount = 1;
            }
            else if (UJ(reference, row.KC))
            {
                if (TJ(reference))
                {
                    referenceCount++;
                }
            }
            row.ZC = row.BZ + row.AZ + row.KB + row.EB + row.BQ + row.AQ;
            if (ZU(row.ZC, row.EK * factor))
            {
                row.ZC = row.EK * factor;
            }
            if (firstMissing == false && UJ(row.NQ, row.ZC))
            {
                matchCount++;
            }
            else if (needReference == true && PJ(row.ZC))
            {
                reference = row.ZC;
                needReference = false;
                referenceCount = 1;
            }
            else if (UJ(reference, row.ZC))
            {
                if (TJ(reference))
                {
                    referenceCount++;
                }
            }
            row.CC = row.QZ + row.HZ + row.ZB + row.HB + row.QQ + row.HQ;
            if (ZU(row.CC, row.AK * factor))
            {
                row.CC = row.AK * factor;
            }
            if (firstMissing == false && UJ(row.NQ, row.CC))
            {
                matchCount++;
            }
            else if (needReference == true && PJ(row.CC))
            {
                reference = row.CC;
                needReference = false;
                referenceCount = 1;
            }
            else if (UJ(reference, row.CC))
            {
                if (TJ(reference))
                {
                    referenceCount++;
                }
            }
            row.DC = row.CZ + row.SZ + row.BB + row.SB + row.CQ + row.SQ;
            if (ZU(row.DC, row.HK * factor))
            {
                row.DC = row.HK * factor;
            }
            if (firstMissing == false && UJ(row.NQ, row.DC))
            {
                matchCount++;
            }
            else if (needReference == true && PJ(row.DC))
            {
                reference = row.DC;
                needReference = false;
                referenceCount = 1;
            }
            else if (UJ(reference, row.DC))
            {
                if (TJ(reference))
                {
                    referenceCount++;
                }
            }
            row.FC = row.RZ + row.IZ + row.QB + row.IB + row.RQ + row.IQ;
            if (ZU(row.FC, row.IK * factor))
            {
                row.FC = row.IK * factor;
            }
            if (firstMissing == false && UJ(row.NQ, row.FC))
            {
                matchCount++;
            }
            else if (needReference == true && PJ(row.FC))
            {
                reference = row.FC;
                needReference = false;
                referenceCount = 1;
            }
            else if (UJ(reference, row.FC))
            {
                if (TJ(reference))
                {
                    referenceCount++;
                }
            }
            row.YC = row.DZ + row.TZ + row.CB + row.TB + row.DQ + row.TQ;
            if (ZU(row.YC, row.TK * factor))
            {
                row.YC = row.TK * factor;
            }
            if (firstMissing == false && UJ(row.NQ, row.YC))
            {
                matchCount++;
            }
            else if (needReference == true && PJ(row.YC))
            {
                reference = row.YC;
                needReference = false;
                referenceCount = 1;
            }
            else if (UJ(reference, row.YC))
            {
                if (TJ(reference))
                {
                    referenceCount++;
                }
            }
            // Publishes the reference value and both counts on OD after all twelve columns have
            // been checked.
            OD.ZD = reference;
            OD.VR = matchCount;
            OD.DD = referenceCount;
            row.SC = row.NQ + row.LQ + row.JQ + row.UQ + row.VQ + row.XC + row.KC + row.ZC + row.CC + row.DC + row.FC + row.YC;
            // TC is zeroed when WWK is false. When WWK is true it keeps its existing value.
            if (!WWK)
            {
                row.TC = 0.0;
            }
            row.NC = row.SC + row.TC;
            // UC and ZR scale the capped JC and KR by RW, and are then multiplied by VC and BR. CR
            // adds the two products.
            row.UC = row.JC * RW;
            row.XR = row.UC * row.VC;
            row.ZR = row.KR * RW;
            row.QR = row.ZR * row.BR;
            row.CR = row.XR + row.QR;
            // Reading QEK recalculates and rewrites every TPZ1029MD5 row as a side effect, so this
            // line is what refreshes those rows during BEK.
            row.DR = QEK;
            row.NR = row.FR + row.YR + row.OR + row.WR;
            row.JR = row.NC + row.CR + row.DR + row.NR;
            // The second part comes from FD.DK only when WWK holds. The sum XD then goes through
            // PU with DW.
            row.UR = FD.VQ;
            if (WWK)
            {
                row.VR = FD.DK;
            }
            else
            {
                row.VR = 0.0;
            }
            row.XD = row.UR + row.VR;
            row.KD = DW;
            row.ZD = PU(row.XD, row.KD);
            row.BD = row.JR;
            row.QD = LU(row.BD, FW);
            // Either key forces RD to 0, so CD becomes LU(0, YW) instead of being based on ZD.
            if (XV(row, DER.Z(25015)) || XV(row, DER.Z(25022)))
            {
                row.RD = 0.0;
            }
            else
            {
                row.RD = row.ZD;
            }
            row.CD = LU(row.RD, YW);
            row.DD = PU(row.QD, row.CD);
            // FD.QO first takes DD. It is then replaced by x when TJ(x) holds and each of three
            // row flag pairs has its test false and its field equal to the same fixed string. Any
            // failed link keeps DD.
            FD.QO = row.DD;
            double x = EU(CD.RL19, DER.Z(16406));
            if (TJ(x))
            {
                if (row.OD() == false)
                {
                    if (row.B.Equals(DER.Z(390)))
                    {
                        if (row.GD() == false)
                        {
                            if (row.Q.Equals(DER.Z(390)))
                            {
                                if (row.ED() == false)
                                {
                                    if (row.C.Equals(DER.Z(390)))
                                    {
                                        FD.QO = x;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Recomputes every TPZ1029MD5 row on each read and returns the sum of the rows' ZK values.
        /// Rows whose ZK passes TJ also get R and M rebuilt; other rows keep their old R and M.
        /// </summary>
        private double QEK
        {
            get
            {
                double ret = 0.0;
                for (int i = 0; i < CD.TPZ1029MD5.Rows.Count; i++)
                {
                    TaxQCDataRep.GZR row = (TaxQCDataRep.GZR) CD.TPZ1029MD5.Rows[i];
                    // The 0.001 threshold avoids dividing by zero or near zero, and sets KK to 0
                    // instead. Example: V 30 and XK 120 give KK 25, and ZK is then LU(U, 0.25).
                    if (row.XK > 0.001)
                    {
                        row.KK = row.V / row.XK * 100.0;
                    }
                    else
                    {
                        row.KK = 0.0;
                    }
                    row.ZK = LU(row.U, row.KK / 100.0);
                    ret += row.ZK;
                    if (TJ(row.ZK))
                    {
                        // R joins D, O and W, appending the fixed separator after D and after O
                        // only when each is present. Example: D "a", O empty and W "c" give "a",
                        // then the separator, then "c". Skipped parts leave no extra separator.
                        row.R = "";
                        string s = "";
                        if (row.EK() == false)
                        {
                            if (row.D.Length > 0)
                            {
                                s = row.D + DER.Z(15382);
                            }
                        }
                        if ((row.HK() == false) && row.O.Length > 0)
                        {
                            s = s + row.O + DER.Z(15382);
                        }
                        if (row.TK() == false)
                        {
                            if (row.W.Length > 0)
                            {
                                s = s + row.W;
                            }
                        }
                        row.R = s;
                        // M is built the same way from A and S, with the separator after A only.
                        s = "";
                        if (row.UK() == false)
                        {
                            if (row.A.Length > 0)
                            {
                                s = row.A + DER.Z(15382);
                            }
                        }
                        if (row.XZ() == false)
                        {
                            if (row.S.Length > 0)
                            {
                                s = s + row.S;
                            }
                        }
                        row.M = s;
                    }
                }
                return ret;
            }
        }
        /// <summary>
        /// True when SD.ZC, which REK sets, passes TJ. When it fails, the result depends on
        /// NJ(FD.YY) only when FD.SY is 0; any other code gives false.
        /// </summary>
        public bool CEK
        {
            get
            {
                if (!TJ(SD.ZC))
                {
                    if (FD.SY == 0)
                    {
                        return NJ(FD.YY);
                    }
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Picks or keeps a code in FD.SY, then fills SD: base amounts, counters, a banded amount
        /// in QQ, and two capped parts that add into SD.ZC. It finishes by setting FD.IY from ZC.
        /// </summary>
        private void REK()
        {
            TaxQCDataRep.ZXR row = (TaxQCDataRep.ZXR) CD.TP_D148.Rows[0];
            bool includeSecond = WWK && XV(SD, DER.Z(25029));
            int code = FD.SY;
            // An existing code is kept when it is 1–21, 23–26, 33 or 35. Anything at or below 0,
            // 22, or 27 and above (other than 33 and 35) is recomputed from scratch. Example: 28
            // is recomputed, while 33 stays.
            if (code <= 0 || ((code >= 27 || code == 22) && code != 33 && code != 35))
            {
                code = 0;
                int firstAge = OJ();
                int secondAge = WJ();
                if (WWK)
                {
                    // The age limits are strict: a first age of exactly 65, or a second age of
                    // exactly 60 or 65, matches none of the three codes.
                    if (firstAge > 65 && secondAge > 65 && row.W > GW)
                    {
                        code = 28;
                    }
                    else if (firstAge > 65 && row.W > MW && secondAge > 60 && secondAge < 65)
                    {
                        code = 29;
                    }
                    else
                    {
                        if (firstAge > 65)
                        {
                            if (row.W > EW && secondAge < 60)
                            {
                                code = 31;
                            }
                        }
                    }
                    // This test runs after the age checks and replaces any code they set,
                    // including 28, 29 and 31.
                    if (FD.VQ + FD.DK <= HW)
                    {
                        code = 34;
                    }
                }
                else
                {
                    if (firstAge < 18)
                    {
                        code = 22;
                    }
                    else
                    {
                        if (firstAge > 65)
                        {
                            if (row.W > WW)
                            {
                                code = 27;
                            }
                        }
                        // Only a code that is still 0 is tested here, so 27 takes precedence over
                        // 32. This is the reverse of the WWK branch, where 34 always wins.
                        if (code == 0)
                        {
                            if (FD.VQ + FD.DK <= AW)
                            {
                                code = 32;
                            }
                        }
                    }
                }
            }
            // The code is stored before it is used below, so every later FD.SY test sees the value
            // chosen here.
            FD.SY = code;
            if (WWK)
            {
                SD.R = SW;
            }
            else
            {
                SD.R = IW;
            }
            // A level of 1 or more adds D when WWK holds and O otherwise. A level of 0 or below
            // leaves both at 0.
            int level = YEK;
            SD.D = SD.O = 0.0;
            if (WWK)
            {
                if (level == 1)
                {
                    SD.D = TW;
                }
                else if (level > 1)
                {
                    SD.D = PW;
                }
            }
            else
            {
                if (level == 1)
                {
                    SD.O = NW;
                }
                else if (level > 1)
                {
                    SD.O = LW;
                }
            }
            // Codes of 14 and above zero B, Q, R and O unless includeSecond holds. D is not
            // cleared, so with WWK a level-based D still reaches SD.W.
            if (FD.SY >= 14 && includeSecond == false)
            {
                SD.B = 0.0;
                SD.Q = 0.0;
                SD.R = 0.0;
                SD.O = 0.0;
            }
            else
            {
                SD.B = FD.VQ;
                SD.Q = FD.DK;
            }
            // C and W feed PU to give M. Every step from here depends on M.
            SD.C = SD.B + SD.Q;
            SD.W = SD.R + SD.D + SD.O;
            SD.M = PU(SD.C, SD.W);
            // When NJ(SD.M) holds, the counters are cleared. Otherwise the counting branches below
            // run.
            if (NJ(SD.M))
            {
                SD.TZ = 0;
                SD.TK = 0;
                SD.PK = 0;
                SD.PZ = 0;
                SD.NZ = 0;
            }
            else
            {
                // When any of ten key checks passes, IK and TK each count up to six further
                // checks, giving 0–6 each, and PK is their sum, 0–12.
                if (XV(SD, DER.Z(5225)) || XV(SD, DER.Z(14707)) || XV(SD, DER.Z(5248)) || XV(SD, DER.Z(15411)) || XV(SD, DER.Z(25040)) || XV(SD, DER.Z(3711)) || XV(SD, DER.Z(5968)) || XV(SD, DER.Z(14733)) || XV(SD, DER.Z(14720)) || XV(SD, DER.Z(14746)))
                {
                    SD.IK = 0;
                    if (XV(SD, DER.Z(25053))) SD.IK += 1;
                    if (XV(SD, DER.Z(25062))) SD.IK += 1;
                    if (XV(SD, DER.Z(25071))) SD.IK += 1;
                    if (XV(SD, DER.Z(25080))) SD.IK += 1;
                    if (XV(SD, DER.Z(25089))) SD.IK += 1;
                    if (XV(SD, DER.Z(25098))) SD.IK += 1;
                    SD.TK = 0;
                    if (XV(SD, DER.Z(25107))) SD.TK += 1;
                    if (XV(SD, DER.Z(25116))) SD.TK += 1;
                    if (XV(SD, DER.Z(25125))) SD.TK += 1;
                    if (XV(SD, DER.Z(25134))) SD.TK += 1;
                    if (XV(SD, DER.Z(25143))) SD.TK += 1;
                    if (XV(SD, DER.Z(25152))) SD.TK += 1;
                    SD.PK = SD.IK + SD.TK;
                }
                else
                {
                    SD.IK = 0;
                    SD.TK = 0;
                    SD.PK = 0;
                }
                // The second set of counters is filled only when includeSecond holds, using the
                // same pattern with different keys.
                if (includeSecond)
                {
                    if (XV(SD, DER.Z(23950)) || XV(SD, DER.Z(20415)) || XV(SD, DER.Z(5939)) || XV(SD, DER.Z(13752)) || XV(SD, DER.Z(25161)) || XV(SD, DER.Z(25174)) || XV(SD, DER.Z(22467)) || XV(SD, DER.Z(14072)) || XV(SD, DER.Z(25187)) || XV(SD, DER.Z(25200)))
                    {
                        SD.TZ = 0;
                        if (XV(SD, DER.Z(25213))) SD.TZ += 1;
                        if (XV(SD, DER.Z(25222))) SD.TZ += 1;
                        if (XV(SD, DER.Z(25231))) SD.TZ += 1;
                        if (XV(SD, DER.Z(25240))) SD.TZ += 1;
                        if (XV(SD, DER.Z(25249))) SD.TZ += 1;
                        if (XV(SD, DER.Z(25258))) SD.TZ += 1;
                        SD.PZ = 0;
                        if (XV(SD, DER.Z(25267))) SD.PZ += 1;
                        if (XV(SD, DER.Z(25276))) SD.PZ += 1;
                        if (XV(SD, DER.Z(25285))) SD.PZ += 1;
                        if (XV(SD, DER.Z(25294))) SD.PZ += 1;
                        if (XV(SD, DER.Z(25303))) SD.PZ += 1;
                        if (XV(SD, DER.Z(25312))) SD.PZ += 1;
                        SD.NZ = SD.TZ + SD.PZ;
                    }
                    else
                    {
                        SD.TZ = 0;
                        SD.PZ = 0;
                        SD.NZ = 0;
                    }
                }
                else
                {
                    SD.TZ = 0;
                    SD.PZ = 0;
                    SD.NZ = 0;
                }
            }
            // Seeds the band constants and starts XB and GB at 0.0 before WEK runs. The band
            // arithmetic below reads XB, GB, RB and PB.
            SD.RB = JW;
            SD.PB = UW;
            SD.YB = QG;
            SD.VB = CG;
            SD.XB = 0.0;
            SD.GB = 0.0;
            WEK();
            // Four cases: M at or below GG, or above it, each split by WWK. Each computes a chain
            // and caps the result at EG into QQ. The low band adds 0.0, while the high band adds
            // QG for single or CG for joint. Example (high band, single): OB = LU(PU(M, RB), XG) +
            // QG, capped at EG.
            if (SD.M <= GG)
            {
                if (!WWK)
                {
                    SD.VZ = SD.M;
                    SD.KB = PU(SD.VZ, SD.XB);
                    SD.ZB = LU(SD.KB, VW);
                    SD.QB = SD.ZB + 0.0;
                    if (SD.QB > EG)
                    {
                        SD.QB = EG;
                    }
                    SD.QQ = SD.QB;
                    SD.LZ = SD.XB;
                    SD.JZ = VW * 100.0;
                    SD.UZ = 0.0;
                }
                else
                {
                    SD.WB = SD.M;
                    SD.EB = PU(SD.WB, SD.GB);
                    SD.HB = LU(SD.EB, KG);
                    SD.IB = SD.HB + 0.0;
                    if (SD.IB > EG)
                    {
                        SD.IB = EG;
                    }
                    SD.QQ = SD.IB;
                    SD.JZ = 0.0;
                    SD.KQ = SD.GB;
                    SD.ZQ = KG * 100.0;
                    SD.BQ = 0.0;
                }
            }
            else if (!WWK)
            {
                SD.CB = SD.M;
                SD.DB = PU(SD.CB, SD.RB);
                SD.FB = LU(SD.DB, XG);
                SD.UZ = QG;
                SD.OB = SD.FB + SD.UZ;
                if (SD.OB > EG)
                {
                    SD.OB = EG;
                }
                SD.QQ = SD.OB;
                SD.LZ = SD.RB;
                SD.JZ = XG * 100.0;
            }
            else
            {
                SD.TB = SD.M;
                SD.JB = PU(SD.TB, SD.PB);
                SD.UB = LU(SD.JB, BG);
                SD.XQ = SD.UB + CG;
                if (SD.XQ > EG)
                {
                    SD.XQ = EG;
                }
                SD.QQ = SD.XQ;
                SD.JZ = 0.0;
                SD.KQ = SD.PB;
                SD.ZQ = BG * 100.0;
                SD.BQ = CG;
            }
            // Only code 0 produces EQ, which is the smaller of RQ and MQ, with RQ chosen on a tie.
            // The 12.0 divisor keeps the fraction: a PK of 6 gives 0.5.
            if (FD.SY == 0)
            {
                SD.CQ = LU(SD.QQ, SD.PK / 12.0);
                SD.RQ = PU(SD.QQ, SD.CQ);
                SD.DQ = RG;
                SD.WQ = LU(SD.IK, DG);
                SD.GQ = LU(SD.TK, FG);
                SD.OQ = SD.WQ + SD.GQ;
                SD.MQ = PU(SD.DQ, SD.OQ);
                if (SD.RQ > SD.MQ)
                {
                    SD.EQ = SD.MQ;
                }
                else
                {
                    SD.EQ = SD.RQ;
                }
                SD.TQ = YG;
            }
            else
            {
                SD.EQ = 0.0;
                SD.TQ = 0.0;
            }
            // The second part reuses QQ and takes the smaller of IQ and XC, with XC chosen on a
            // tie. XC uses TQ, which is 0 for any code other than 0.
            if (includeSecond == true)
            {
                SD.HQ = SD.QQ;
                SD.SQ = LU(SD.HQ, SD.NZ / 12.0);
                SD.IQ = PU(SD.HQ, SD.SQ);
                SD.UQ = LU(SD.TZ, OG);
                SD.VQ = LU(SD.PZ, WG);
                SD.JQ = SD.UQ + SD.VQ;
                SD.XC = PU(SD.TQ, SD.JQ);
                if (SD.IQ < SD.XC)
                {
                    SD.KC = SD.IQ;
                }
                else
                {
                    SD.KC = SD.XC;
                }
                if (WQ == true) KZK.JQ(DER.Z(15108), DER.Z(25321), (object) 20);
            } 
            else
            {
                SD.HQ = 0.0;
                SD.SQ = 0.0;
                SD.IQ = 0.0;
                SD.JQ = 0.0;
                SD.XC = 0.0;
                SD.KC = 0.0;
                SD.UQ = 0.0;
                SD.VQ = 0.0;
            }
            // ZQ is cleared after the bands for high codes without includeSecond, replacing any
            // rate the joint band wrote. FD.IY becomes 0 when ZC passes TJ; otherwise it copies
            // FD.SY.
            SD.ZC = SD.EQ + SD.KC;
            if (FD.SY >= 14 && includeSecond == false)
            {
                SD.ZQ = 0.0;
            }
            if (TJ(SD.ZC))
            {
                FD.IY = 0;
            }
            else 
            {
                FD.IY = FD.SY;
            }
        }
    }
}
