/*
 * Base class for a row-by-row calculation in which derived classes supply the input amounts
 * through abstract and virtual hooks, and this class writes the results into rows of L.RQ tables
 * taken at index U. JI runs the full pass in a fixed order: GN fills the PWS row, including a
 * banded amount based on IP; QN fills and checks the PS2 row; AP runs; HN fills the PS11 row; AP
 * runs again; then HP. NI recomputes only the part matching a given name, then calls AP and ECK.
 * The parameter structs ZR, BR and QR and the caps CR and DR are only read in this class, never
 * assigned.
 */
using System;
using System.Data;
using ZenleRex.SysRules;
using ZenleRex.TaxData;
using ZenleRex.TaxDataRep;
using ZenleRex.TaxXmlFiles;
using ZenleRex.TaxEngine2014.TaxDataRep;
using ZenleRex.TaxEngine2014.Utility;

namespace A
{
    /// <summary>
    /// Derived classes must implement AP, HP, IP, PP, NP, JP, UP, MN and EN, and may override the
    /// zero-returning virtual amounts to feed GN, HBK, KN, ODK and XQK.
    /// </summary>
    public abstract class MSB : YSB
    {

        /// <summary>
        /// Band limits, rates and fixed additions for the banded result at the end of GN; the field
        /// roles are described on OSB.
        /// </summary>
        protected OSB ZR;
        /// <summary>
        /// Limits used by XQK: BR.Z is the limit for qr.B and BR.B is the cap for qr.Q.
        /// </summary>
        protected WSB BR;
        /// <summary>
        /// QR.B is returned by KT, is the limit for qr.R in XQK and caps qr.FK in HN; QR.K and QR.Z
        /// are the multipliers in AN.
        /// </summary>
        protected GSB QR;
        /// <summary>
        /// Upper cap for each row's qr.XK in the FS5List loop of GN.
        /// </summary>
        protected double CR;
        /// <summary>
        /// Upper cap for each row's q.EK in the second FS5List loop of GN.
        /// </summary>
        protected double DR;
        protected double FR;

        /// <summary>
        /// The constructor registers this instance on rmr.JK and copies WI into L.CB, so both must
        /// be reachable once the base constructor returns.
        /// </summary>
        public MSB(RMR rmr, int iType) : base(rmr, iType)
        {
            rmr.JK = this;
            L.CB = WI;
        }

        public override double KT
        {
            get
            {
                return QR.B;
            }
        }

        /// <summary>
        /// Passes straight through to PI with the same flag.
        /// </summary>
        public override void TI(bool flag)
        {
            PI(flag);
        }
        protected abstract void AP();
        protected abstract void HP();

        /// <summary>
        /// With flag set, TU writes a value read through HJ; otherwise it writes 0.0 to the same
        /// target, so a skipped calculation never leaves an old value behind.
        /// </summary>
        protected virtual void TP(bool flag)
        {
            if (flag)
            {
                TU(DER.Z(4862), DER.Z(4869), HJ(DER.Z(4880), DER.Z(4869)));
            }
            else
            {
                TU(DER.Z(4862), DER.Z(4869), 0.0d);
            }
        }

        /// <summary>
        /// Returns the numeric value from the PS11 row only when the related string field equals
        /// DER.Z(3044); any other string gives 0.
        /// </summary>
        protected virtual double LP()
        {
            string s = KZK.UC(KZK.RQ.PS11, DER.Z(7610));
            if (s.Equals(DER.Z(3044)))
            {
                return KZK.SC(KZK.RQ.PS11, DER.Z(3976));
            }
            return 0;
        }

        /// <summary>
        /// The base getter returns 0 and the setter discards its value; overrides that keep a value
        /// have it added into qr.D and reset to 0 by XQK when FC is false.
        /// </summary>
        protected virtual double VP
        {
            get { return 0; }
            set { }
        }

        protected virtual double XN
        {
            get { return 0; }
            set { }
        }

        protected abstract double IP { get; }

        protected abstract double PP();

        protected abstract double NP();

        protected abstract double JP();

        protected abstract double UP();

        protected abstract double MN();

        protected abstract double EN { get; }

        /// <summary>
        /// Fills the PS2 row from the hooks only when calculate is true and the XV check on
        /// UserSchedule2 fails; in every other case TP(false) runs and the five fields are cleared
        /// to 0, so the row never keeps values from an earlier pass.
        /// </summary>
        protected virtual void KN(CKQ qr, bool calculate)
        {
            if (calculate)
            {
                if (!XV(L.RQ.UserSchedule2, DER.Z(14263)))
                {
                    TP(true);
                    // Only qr.B is passed through LU together with IZK; the other four fields take
                    // the hook results unchanged.
                    double t = IZK;
                    qr.B = LU(PP(), t);
                    qr.C = NP();
                    qr.R = LP();
                    qr.O = JP();
                    qr.W = UP();
                    return;
                }
            }
            TP(false);
            qr.B = 0;
            qr.C = 0;
            qr.R = 0;
            qr.O = 0;
            qr.W = 0;
        }

        /// <summary>
        /// The new amount is written only when UJ reports false for the current r.KB and dAmount.
        /// </summary>
        protected void YDK(LXQ r, double dAmount)
        {
            if (!UJ(r.KB, dAmount))
            {
                r.KB = dAmount;
            }
        }

        /// <summary>
        /// Per-row cap used by ODK; because the base returns 0, ODK totals 0 unless this is
        /// overridden.
        /// </summary>
        protected virtual double ZN {
            get {
                return 0;
            }
        }

        /// <summary>
        /// Sums U over dependant rows where CB() is false, taking at most ZN from each row; for
        /// example, with ZN = 500 and rows of 300 and 800 the total is 300 + 500 = 800. Each row is
        /// cast to KVB.
        /// </summary>
        protected double ODK()
        {
            double dbTotal = 0;

            foreach (DataRow row in L.RQ.Dependant.Rows)
            {
                KVB peR = row as KVB;

                if (!peR.CB())
                {
                    if (peR.U > ZN)
                    {
                        dbTotal += ZN;

                    }
                    else
                    {
                        dbTotal += peR.U;
                    }
                }
            }
            return dbTotal;
        }

        /// <summary>
        /// Stops when the PS2 row at index U is missing. The hook values are recomputed only when
        /// L.UZ is set, but XQK validates the row in either case, so stored values are also
        /// clamped.
        /// </summary>
        protected virtual void QN()
        {
            CKQ qr = L.RQ.PS2.Rows[U] as CKQ;
            if (qr == null)
            {
                return;
            }
            if (L.UZ)
            {
                KN(qr, true);

            }
            XQK(qr);
        }

        protected bool WDK
        {
            get
            {
                return XV(AK, DER.Z(17183));
            }
        }

        /// <summary>
        /// When NJ(CK.U) is false and NJ(CK.XK) is true, only YK.BQ is set and returned. Otherwise
        /// BQ is cleared and the result is built in steps: CQ from CK.XK and the second argument,
        /// QQ from PU(CK.U, CK.XK), RQ from QQ and the first argument, and DQ = CQ + RQ.
        /// </summary>
        protected double GDK(double dbRefundableCR, double dbTAMTCredit)
        {
            if (!NJ(CK.U))
            {
                if (NJ(CK.XK))
                {
                    YK.BQ = LU(CK.U, dbRefundableCR);
                    return YK.BQ;
                }
            }
            YK.BQ = 0;
            YK.CQ = LU(CK.XK, dbTAMTCredit);
            YK.QQ = PU(CK.U, CK.XK);
            YK.RQ = LU(YK.QQ, dbRefundableCR);
            YK.DQ = YK.CQ + YK.RQ;
            return YK.DQ;
        }

        private void XQK(CKQ qr)
        {
            // Computed once up front, because the allocation flag changes how qr.B, qr.Q and qr.C
            // are handled below.
            bool bStudentLoanInterestAllocation = WI.Equals(DER.Z(4984)) && XV(WK, DER.Z(7033));

            // When JU is false, or the NETFILE check is true, every field of the row is zeroed and
            // the method returns. A message is raised through L.IR only when the NETFILE check is
            // false and at least one amount passes the TJ test.
            if (!JU || XV(L.RQ.NETFILE, DER.Z(14524)))
            {
                if (!XV(L.RQ.NETFILE, DER.Z(14524)))
                {
                    if (TJ(qr.B + qr.Q + qr.C + qr.R) || TJ(qr.O + qr.W))
                    {
                        string catName = DER.Z(17198);
                        // WPC.C selects between the two category names passed to L.IR.
                        if (WPC.C)
                        {
                            catName = DER.Z(17241);

                        }
                        L.IR(DPC.B, YPC.IK, catName);
                    }
                }
                qr.B = qr.Q = qr.C = qr.R = qr.D = qr.O = qr.W = qr.M = qr.A = 0;
                return;
            }
            // qr.B is kept only when WJ() is at least 65 or the SJ string is empty; otherwise it
            // is zeroed. In the first case, the allocation flag replaces B with an HJ value, and
            // without the flag a B above BR.Z is set to 0 rather than cut down to BR.Z.
            if (WJ() >= 65 || SJ(QK, DER.Z(14611)).Length == 0)
            {
                if (bStudentLoanInterestAllocation)
                {
                    qr.B = HJ(DER.Z(4880), DER.Z(4709));
                }
                else if (qr.B > BR.Z)
                {
                    qr.B = 0;
                }
            }
            else
            {
                qr.B = 0;
            }
            // qr.Q is reread through HJ only when L.UZ is false; when L.UZ is set it keeps the
            // value KN left, which is always 0 since KN does not write Q.
            if (!L.UZ)
            {
                qr.Q = HJ(DER.Z(4880), DER.Z(4869));
            }
            // Unlike B, C and R, qr.Q is cut down to the BR.B limit instead of being zeroed, and
            // only without the allocation flag.
            if (qr.Q > BR.B && !bStudentLoanInterestAllocation)
            {
                qr.Q = BR.B;
            }
            // Without the allocation flag, the limit for qr.C depends on WJ(): YK.VK applies when
            // WJ() is 18 or more or exactly 0, and YK.XZ applies otherwise; a value over the limit
            // becomes 0.
            if (bStudentLoanInterestAllocation)
            {
                qr.C = HJ(DER.Z(4880), DER.Z(4958));
            }
            else if (WJ() >= 18 || WJ() == 0)
            {
                if (qr.C > YK.VK)
                {
                    qr.C = 0;
                }
            }
            else if (qr.C > YK.XZ)
            {
                qr.C = 0;
            }
            if (qr.R > QR.B)
            {
                qr.R = 0;
            }
            // The total includes the VP and XN hook values as well as the four checked amounts; M
            // and A are then derived with PU from O, W and this total.
            qr.D = qr.B + qr.Q + qr.C + qr.R + VP + XN;
            qr.M = PU(qr.O, qr.W);
            qr.A = PU(qr.D, qr.M);
            // When FC is false, all results and both hook values are cleared after they have been
            // computed, so nothing from this pass stays on the row.
            if (!FC)
            {
                qr.A = 0;
                VP = 0;
                XN = 0;
                qr.B = qr.Q = qr.C = qr.R = qr.D = qr.O = qr.W = qr.M = qr.A = 0;
            }
        }

        /// <summary>
        /// Delegates to L.LZ; GN treats the result as a 1-based position and subtracts 1 before
        /// using it as a row index.
        /// </summary>
        private int YJ(string first, string second)
        {
            return L.LZ(first, second);
        }

        /// <summary>
        /// Copies up to four qualifying dependants into numbered slots 1 to 4 of the MBDep row and
        /// returns a count. Slots are numbered by n, which advances only when a slot is filled, and
        /// slots left unused are filled with DER.Z(9586) after the loop. Returns 0 if either the
        /// MBDep or the UserT778 row is missing.
        /// </summary>
        protected int MDK(bool IsShow)
        {
            BXQ r = L.RQ.MBDep.Rows[U] as BXQ;
            ACQ rsTX = L.RQ.UserT778.Rows[U] as ACQ;
            DataRow rsTX12 = L.RQ.FS5.Rows[U];
            if (rsTX == null || r == null)
            {
                return 0;
            }
            int iNoOfAttachIndividuals = 0;
            int n = 1;
            string iPosSuffix;
            foreach (DataRow peDR in L.RQ.Dependant.Rows)
            {
                KVB peR = peDR as KVB;
                if (peR.MZ())
                {
                    continue;
                }
                // A dependant qualifies only if it is not MZ, has non-empty R and D, is not WZ,
                // has an 8-character C whose first four characters as a number are within 6 of
                // RMR.Z, a slot is still free, and either NZ() is true or M is empty.
                if (!(peR.R.Length == 0 || peR.D.Length == 0))
                {
                    if (!peR.WZ())
                    {
                        if (peR.C.Length == 8)
                        {
                            int childAge = System.Convert.ToInt32(peR.C.Substring(0, 4));
                            if (RMR.Z - childAge <= 6 && n <= 4)
                            {
                                if (peR.NZ() || peR.M.Length == 0)
                                {
                                    iPosSuffix = System.Convert.ToString(n++);
                                    r[DER.Z(17280) + iPosSuffix] = peR.Q;
                                    // C is split into a 4-character part and two 2-character
                                    // parts, which are written to three separate slot columns.
                                    r[DER.Z(17285) + iPosSuffix] = peR.C.Substring(0, 4);
                                    r[DER.Z(17290) + iPosSuffix] = peR.C.Substring(4, 2);
                                    r[DER.Z(17295) + iPosSuffix] = peR.C.Substring(6, 2);
                                    r[DER.Z(17300) + iPosSuffix] = peR.BB() ? DER.Z(9586) : peR.L;
                                    // In display mode the stored slot count is checked rather than
                                    // written. The limit is 12, except when the first part of C
                                    // equals RMR.Z, where it is 12 minus the middle part plus 1;
                                    // for example, a middle part of 04 gives 9.
                                    if (IsShow)
                                    {
                                        // Any conversion or lookup failure in this block skips the
                                        // remaining steps for this slot only; the loop continues.
                                        try
                                        {
                                            int yearNo = 12;
                                            if (RMR.Z == childAge)
                                            {
                                                yearNo = 12 - System.Convert.ToInt32(peR.C.Substring(4, 2)) + 1;
                                            }
                                            int noOfBenefit = 0;
                                            if (!r.IsNull(DER.Z(17307) + iPosSuffix))
                                            {
                                                noOfBenefit = System.Convert.ToInt32(r[DER.Z(17307) + iPosSuffix]);
                                            }

                                            if (yearNo > 12)
                                            {
                                                yearNo = 12;
                                            }
                                            // A stored count over the limit raises a message
                                            // through L.NR with the limit and resets the slot to
                                            // 0, but the value read is still added to the returned
                                            // total.
                                            if (noOfBenefit > yearNo)
                                            {
                                                L.NR(DPC.B, YPC.EK, DER.Z(100), System.Convert.ToString(yearNo));
                                                r[DER.Z(17307) + iPosSuffix] = 0;
                                            }
                                            iNoOfAttachIndividuals = iNoOfAttachIndividuals + noOfBenefit;
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                    else
                                    {
                                        // Outside display mode the slot receives O, or DER.Z(9586)
                                        // when SZ() is true, and each filled slot adds exactly 1
                                        // to the count.
                                        r[DER.Z(17307) + iPosSuffix] = peR.SZ() ? DER.Z(9586) : peR.O;
                                        iNoOfAttachIndividuals++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            for (int i = n; i <= 4; i++)
            {
                iPosSuffix = System.Convert.ToString(i);
                r[DER.Z(17280) + iPosSuffix] = DER.Z(9586);
                r[DER.Z(17285) + iPosSuffix] = DER.Z(9586);
                r[DER.Z(17290) + iPosSuffix] = DER.Z(9586);
                r[DER.Z(17295) + iPosSuffix] = DER.Z(9586);
                r[DER.Z(17300) + iPosSuffix] = DER.Z(9586);
                r[DER.Z(17307) + iPosSuffix] = DER.Z(9586);
            }
            return iNoOfAttachIndividuals;
        }


        /// <summary>
        /// Counts non-VZ dependants whose S equals DER.Z(369), but only when JU is false or both
        /// L.UZ and PQK hold; otherwise it returns -1 as a marker for not computed.
        /// </summary>
        protected int EDK
        {
            get
            {
                if (!JU || (L.UZ && PQK))
                {
                    int dependantCount = 0;
                    foreach (DataRow row in L.RQ.Dependant.Rows)
                    {
                        KVB peR = row as KVB;
                        if (peR.VZ())
                        {
                            continue;
                        }
                        if (peR.S.Equals(DER.Z(369)))
                        {
                            dependantCount++;
                        }
                    }
                    return dependantCount;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Same gate and -1 result as EDK, but also counts S equal to DER.Z(366), so when both are
        /// computed ADK is never smaller than EDK.
        /// </summary>
        protected int ADK
        {
            get
            {
                if (!JU || (L.UZ && PQK))
                {
                    int dependantCount = 0;
                    foreach (DataRow row in L.RQ.Dependant.Rows)
                    {
                        KVB peR = row as KVB;
                        if (peR.VZ())
                        {
                            continue;
                        }
                        if (peR.S.Equals(DER.Z(369)) || peR.S.Equals(DER.Z(366)))
                        {
                            dependantCount++;
                        }
                    }
                    return dependantCount;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Works on entry number - 1. The first three amounts are capped at 10000, 5000 and 2000,
        /// the fourth is not capped, and the sum is written back; for example, 12000, 3000, 2500
        /// and 100 give 10000 + 3000 + 2000 + 100 = 15100.
        /// </summary>
        protected override void HT(int number)
        {
            int iloop = number - 1;
            double amount0 = HJ(DER.Z(3442), DER.Z(17314), iloop);
            double amount1 = HJ(DER.Z(3442), DER.Z(17323), iloop);
            double amount2 = HJ(DER.Z(3442), DER.Z(17332), iloop);
            double amount3 = HJ(DER.Z(3442), DER.Z(17341), iloop);
            if (amount0 > 10000)
            {
                amount0 = 10000;
            }
            if (amount1 > 5000)
            {
                amount1 = 5000;
            }
            if (amount2 > 2000)
            {
                amount2 = 2000;
            }

            TU(DER.Z(3442), DER.Z(17350), iloop, amount0 + amount1 + amount2 + amount3);
        }

        /// <summary>
        /// Builds q.GZ from zero as a sum over qualifying dependants. q.QZ is first set from WN,
        /// combined through LU with IZK only when TZK is set and L.TZ is false.
        /// </summary>
        private void HBK(RKQ q)
        {
            DataRow rsTX = L.RQ.UserT778.Rows[U];
            q.GZ = 0;
            double taxExemptions, exemptionsOver, z3, z6, z7, z8, z9, z10;
            double iSplit = 1;
            double iSplit1 = 1;
            // Only one of the two split values moves away from 1: with L.TZ, iSplit1 becomes SZK
            // and is applied to each dependant's amount; without it, iSplit becomes IZK and is
            // applied only to q.QZ.
            if (L.TZ)
            {
                iSplit1 = SZK;
            }
            else
            {
                iSplit = IZK;
            }
            q.QZ = LU(WN, !TZK ? 1 : iSplit);
            taxExemptions = q.QZ;
            foreach (DataRow row in L.RQ.Dependant.Rows)
            {
                KVB dR = row as KVB;
                if (dR != null)
                {
                    // A dependant counts only if it is not AZ, MZ, VZ or KB, S equals DER.Z(369)
                    // and N equals DER.Z(390).
                    if (!dR.AZ() && !dR.MZ() && !dR.VZ())
                    {
                        if (dR.S.Equals(DER.Z(369)))
                        {
                            if (!dR.KB())
                            {
                                if (dR.N.Equals(DER.Z(390)))
                                {
                                    double cpDep = dR.VK;
                                    z6 = dR.KZ;
                                    z8 = dR.QZ;
                                    // cpDep is dropped to 0 when the dependant is not WZ and the
                                    // first four characters of C, as a number, are 18 or more
                                    // below RMR.Z.
                                    if (!dR.WZ())
                                    {
                                        if (dR.C.Length > 4)
                                        {
                                            int dob = System.Convert.ToInt32(dR.C.Substring(0, 4));
                                            if ((RMR.Z - dob) >= 18)
                                            {
                                                cpDep = 0;
                                            }
                                        }
                                    }

                                    // The amount for each dependant is the smaller of z3 and
                                    // max(z3 + KZ - QZ, 0); for example, with QZ total 1000, cpDep
                                    // 500, KZ 200 and the dependant's QZ 1400, z3 = 1500 and z9 =
                                    // 300, so 300 is added.
                                    z3 = taxExemptions + cpDep;
                                    z7 = z3 + z6;
                                    z10 = z7 - z8;
                                    z9 = z10 > 0 ? z10 : 0;
                                    exemptionsOver = z3 < z9 ? z3 : z9;
                                    q.GZ = q.GZ + LU(exemptionsOver, iSplit1);
                                    // These detail fields are overwritten on every match, so
                                    // afterwards they hold only the last qualifying dependant's
                                    // figures, while GZ holds the sum.
                                    q.CZ = cpDep;
                                    q.RZ = z3;
                                    q.DZ = z6;
                                    q.FZ = z7;
                                    q.YZ = z8;
                                    q.OZ = z9;
                                    q.WZ = exemptionsOver;
                                }
                            }
                        }
                    }
                }
            }
        }

        protected virtual double CN
        {
            get { return 0; }
        }

        protected virtual double RN
        {
            get { return 0; }
        }

        protected virtual double DN
        {
            get { return 0; }
        }

        protected virtual double FN
        {
            get { return 0; }
        }

        protected virtual double YN
        {
            get { return 0; }
        }

        protected virtual double WN
        {
            get { return 0; }
        }

        /// <summary>
        /// Fills the PWS row in stages: base amounts, a 65-and-over adjustment, matching amounts
        /// from the FS5 row, two loops over FS5List, a conditional group for under-18 cases, the
        /// dependant sum from HBK, and finally the banded result. It returns early if the PWS row
        /// is missing.
        /// </summary>
        protected virtual void GN()
        {
            OVB fs = L.RQ.FS5.Rows[U] as OVB;
            RKQ q = L.RQ.PWS.Rows[U] as RKQ;
            if (q == null)
            {
                return;
            }
            double iSplit = HJ(DER.Z(5609), DER.Z(12138));
            double dbTemp = 0;
            double iSplit1 = 1;
            double iSplit2 = 1;
            bool b = L.TZ;
            // As in HBK, L.TZ decides whether SZK is applied at the end (iSplit2) or IZK is
            // applied to each input (iSplit1); each split takes effect only where TZK is set or,
            // for iSplit2, where b is true.
            if (b)
            {
                iSplit2 = SZK;
            }
            else
            {
                iSplit1 = IZK;
            }

            q.B = LU(CN, (!TZK ? 1 : iSplit1));
            q.C = LU(RN, (!TZK ? 1 : iSplit1));
            q.Q = q.O = q.W = 0;
            // Q, O and W stay 0 unless OJ() is 65 or more. In that case R = max(Q - C, 0), O = R
            // times the stored q.D, and W = max(B - O, 0) passed through LU with iSplit2. q.R is
            // written only on this path.
            if (OJ() >= 65)
            {
                q.Q = PU(V.YZ + QK.AK, SBK);
                dbTemp = q.Q - q.C;
                q.R = dbTemp < 0 ? 0 : dbTemp;
                q.O = q.R * q.D;

                dbTemp = q.B - q.O;
                q.W = LU(dbTemp < 0 ? 0 : dbTemp, iSplit2);

            }

            // S and N are cleared before the try, so if the block throws they remain 0; they take
            // the FS5 values only when fs is not OZ, fs.M is set, ET holds and YRK accepts fs.M.
            q.S = q.N = 0;
            try
            {
                q.A = LU(DN, (!TZK ? 1 : iSplit1));
                if (!fs.OZ() && fs.M.Length != 0 && ET)
                {
                    if (YRK(fs.M))
                    {
                        q.S = fs.N;
                        q.N = PU(q.A, q.S);
                    }
                    else
                    {
                        q.S = 0;
                        q.N = 0;
                    }
                }
                else
                {
                    q.S = 0;
                    q.N = 0;
                }
            }
            catch (Exception ex)
            {
            }
            try
            {
                if (!b)
                {
                    q.U = LU(FN, (!TZK ? 1 : iSplit1));
                }
                else
                {
                    q.U = FN;
                }
                q.V = q.XK = q.KK = q.ZK = 0;
                // For each usable FS5List row, the matching Dependant value V is looked up, and XK
                // = U - V is clamped to the range 0 to CR. XK minus KK (q.N on the row that
                // matches fs.M and fs.W) is added to ZK when positive; for example, U 3000, V
                // 1000, CR 1500 and KK 400 adds 1100.
                for (int i = 0; i < L.RQ.FS5List.Rows.Count; i++)
                {
                    WVB row = L.RQ.FS5List.Rows[i] as WVB;
                    if (row == null)
                    {
                        continue;
                    }
                    if (!row.XZ() && !row.UK())
                    {
                        if (row.C.Length != 0 && row.Q.Length != 0)
                        {

                            int index = YJ(row.C, row.Q);

                            int index1 = index - 1;

                            q.V = L.SC(L.RQ.Dependant, DER.Z(3461), index1);
                            q.KK = 0;
                            try
                            {
                                if (row.C.Equals(fs.M) && row.Q.Equals(fs.W))
                                {
                                    q.KK = q.N;
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                            dbTemp = q.U - q.V;
                            dbTemp = (dbTemp > CR) ? CR : dbTemp;

                            q.XK = dbTemp < 0 ? 0 : dbTemp;
                            dbTemp = q.XK - q.KK;
                            q.ZK += dbTemp < 0 ? 0 : dbTemp;


                        }
                    }
                }
                // With L.TZ set, SZK is applied once to the accumulated total rather than to each
                // row.
                if (b)
                {
                    q.ZK = LU(q.ZK, iSplit2);
                }
            }
            catch (Exception ex)
            {
            }

            try
            {
                q.GK = YN;
                q.MK = q.EK = q.AK = q.HK = 0;

                // GK is compared with each qualifying row's YK: EK = min(max(GK - MK, 0), DR),
                // adjusted with iSplit1 when TZK is set, and the positive part of PU(EK, AK) is
                // added to HK. AK is q.N only on the row matching the FS5 entry.
                for (int i = 0; i < L.RQ.FS5List.Rows.Count; i++)
                {
                    WVB row2 = L.RQ.FS5List.Rows[i] as WVB;
                    if (row2 == null)
                    {
                        continue;
                    }
                    if (!row2.VZ() && row2.XK.Length != 0 && !row2.JZ() && !row2.NZ())
                    {
                        if (row2.V.Length != 0 && row2.U.Length != 0)
                        {
                            q.MK = row2.YK;
                            q.AK = 0;
                            try
                            {
                                if (!fs.OZ() && !fs.FZ() && row2.V.Equals(fs.M) && row2.U.Equals(fs.W))
                                {
                                    q.AK = q.N;
                                }
                            }
                            catch (Exception ex)
                            {
                            }

                            dbTemp = q.GK - q.MK;
                            dbTemp = dbTemp < 0 ? 0 : dbTemp;
                            q.EK = dbTemp > DR ? DR : dbTemp;
                            q.EK = LU(q.EK, (!TZK ? 1 : iSplit1));

                            dbTemp = PU(q.EK, q.AK);
                            q.HK += dbTemp < 0 ? 0 : dbTemp;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }



            try
            {
                string sraEF = SJ(DER.Z(16492), DER.Z(12562)).ToString();
                // JK and UK are derived from the stored PK, NK and TK only when the SJ string
                // equals DER.Z(3044) and OJ() is under 18; in every other case all three are
                // zeroed.
                if (sraEF.Equals(DER.Z(3044)))
                {
                    if (OJ() < 18)
                    {
                        dbTemp = q.PK - q.NK;
                        q.JK = dbTemp < 0 ? 0 : dbTemp;
                        dbTemp = q.TK - q.JK;
                        q.UK = dbTemp < 0 ? 0 : dbTemp;
                    }
                    else
                    {
                        q.PK = q.JK = q.UK = 0;
                    }
                }
                else
                {
                    q.PK = q.JK = q.UK = 0;
                }



            }
            catch (Exception ex)
            {
            }
            // HBK runs after the earlier stages and before the banded step, and it writes only its
            // own group of fields.
            HBK(q);

            double dbEIC0 = IP;
            // Clears 18 numbered fields, i from 1 to 3 and j from 1 to 6, before one band is
            // filled.
            for (int i = 1; i < 4; i++)
            {
                for (int j = 1; j < 7; j++)
                {

                    q[DER.Z(17359) + i + DER.Z(12654) + j] = 0d;
                }
            }
            // Picks one band for IP. Up to ZR.R the base is ZR.B with rate ZR.Q and addition ZR.C;
            // up to ZR.W the base is ZR.R with ZR.D and ZR.O; up to ZR.K the base is ZR.W with
            // ZR.M and ZR.A; above that PZ is the flat ZR.Z. For example, with ZR.R = 100, ZR.D =
            // 0.2, ZR.O = 50 and IP = 150, PZ = 50 × 0.2 + 50 = 60.
            if (dbEIC0 <= ZR.R)
            {
                q.NZ = dbEIC0;
                q.LZ = ZR.B;
                q.JZ = q.NZ - q.LZ;
                q.UZ = q.JZ * ZR.Q;
                q.VZ = ZR.C;
                q.PZ = q.XB = q.UZ + q.VZ;
                return;
            }
            if (dbEIC0 > ZR.R && dbEIC0 <= ZR.W)
            {
                q.KB = dbEIC0;
                q.ZB = ZR.R;
                q.BB = q.KB - q.ZB;
                q.QB = q.BB * ZR.D;
                q.CB = ZR.O;
                q.PZ = q.RB = q.QB + q.CB;
                return;
            }
            else if (dbEIC0 > ZR.W && dbEIC0 <= ZR.K)
            {
                q.DB = dbEIC0;
                q.FB = ZR.W;
                q.YB = q.DB - q.FB;
                q.OB = q.YB * ZR.M;
                q.WB = ZR.A;
                q.PZ = q.GB = q.OB + q.WB;
                return;
            }
            q.PZ = ZR.Z;
        }

        /// <summary>
        /// Overridable step of HN that derives O and S from C and W using the QR multipliers; the
        /// base version is a plain multiplication.
        /// </summary>
        protected virtual void AN(QKQ qr)
        {
            qr.O = qr.C * QR.K;
            qr.S = qr.W * QR.Z;
        }

        /// <summary>
        /// Copies three inputs from UserSchedule11 into the PS11 row, then sets off amounts against
        /// the limit XK = max(EN - MN(), 0), using B first and then N for what remains. For
        /// example, with XK 800, B 500 and N 400: KK = 500, BK = 300, QK = 800, and with L = 900,
        /// DK = 100.
        /// </summary>
        protected virtual void HN()
        {
            QKQ qr = L.RQ.PS11.Rows[U] as QKQ;
            IQQ sr = L.RQ.UserSchedule11.Rows[U] as IQQ;
            if (qr == null)
            {
                return;
            }
            // Only qr is checked for null; sr is read without a check.
            qr.Q = sr.Q;
            qr.C = sr.O;
            qr.W = sr.S;
            AN(qr);
            qr.N = qr.Q + qr.O + qr.S;
            qr.L = qr.B + qr.N;
            qr.U = EN;
            qr.V = MN();
            double dbTemp = qr.U - qr.V;
            qr.XK = dbTemp > 0 ? dbTemp : 0;
            qr.KK = qr.B > qr.XK ? qr.XK : qr.B;
            dbTemp = qr.XK - qr.KK;
            qr.ZK = dbTemp > 0 ? dbTemp : 0;
            qr.BK = qr.ZK > qr.N ? qr.N : qr.ZK;

            qr.QK = qr.KK + qr.BK;
            qr.CK = qr.L;
            qr.RK = qr.QK;
            dbTemp = qr.CK - qr.RK;
            qr.DK = dbTemp > 0 ? dbTemp : 0;
            dbTemp = qr.N;
            // FK is N capped at QR.B, and WK is what remains of FK after BK; GK may not exceed WK
            // passed through LU with SZK unless L.CQ is set.
            qr.FK = dbTemp > QR.B ? QR.B : dbTemp;
            qr.YK = qr.BK;
            dbTemp = qr.FK - qr.YK;
            qr.WK = dbTemp > 0 ? dbTemp : 0;
            dbTemp = LU(qr.WK, SZK);
            if (!L.CQ)
            {
                if (qr.GK > dbTemp)
                {
                    qr.GK = dbTemp;
                }
            }
            qr.MK = PU(qr.DK, qr.GK);

        }


        /// <summary>
        /// True if at least one dependant that is not WZ has an 8-character C whose first four
        /// characters are within 6 of RMR.Z. Unlike MDK, there are no R, D, MZ or NZ filters and no
        /// limit of four.
        /// </summary>
        protected bool HDK
        {
            get
            {
                int t = 0;
                foreach (DataRow row in L.RQ.Dependant.Rows)
                {
                    KVB peR = row as KVB;
                    if (!peR.WZ())
                    {
                        if (peR.C.Length == 8)
                        {
                            int childAge = System.Convert.ToInt32(peR.C.Substring(0, 4));
                            if (RMR.Z - childAge <= 6)
                            {
                                t++;
                            }
                        }
                    }
                }
                return t > 0;
            }
        }

        /// <summary>
        /// The order matters: GN fills the PWS row before the PS2 and PS11 rows are handled, and AP
        /// runs both before and after HN, so its second run sees the PS11 values HN has just
        /// written; HP runs last.
        /// </summary>
        public override void JI()
        {
            GN();
            QN();
            AP();
            HN();
            AP();
            HP();
        }

        /// <summary>
        /// Returns 0 if the FS12 row is missing. Otherwise Q sums O over all FS12Att rows, B sums O
        /// over those with B above 15, and R = PU(Q, C) is capped at 10000 before O = PU(R, D) is
        /// stored and returned.
        /// </summary>
        protected double SDK()
        {
            RVB ftyxwQr = L.RQ.FS12.Rows[U] as RVB;
            if (ftyxwQr == null)
            {
                return 0;
            }
            double dbTemp = 0, dbTemp2 = 0;
            foreach (DVB fs12dA in L.RQ.FS12Att.Rows)
            {
                dbTemp = dbTemp + fs12dA.O;
                if (fs12dA.B > 15)
                {
                    dbTemp2 = dbTemp2 + fs12dA.O;
                }
            }
            ftyxwQr.B = dbTemp2;
            ftyxwQr.Q = dbTemp;
            ftyxwQr.R = PU(ftyxwQr.Q, ftyxwQr.C);
            if (ftyxwQr.R > 10000)
            {
                ftyxwQr.R = 10000;
            }
            ftyxwQr.O = PU(ftyxwQr.R, ftyxwQr.D);
            return ftyxwQr.O;
        }

        /// <summary>
        /// Maps a name to a partial recalculation and, only when one matches, runs AP and ECK
        /// afterwards; an unknown name changes nothing and returns false. The last two names rerun
        /// GN and HP but not HN.
        /// </summary>
        public override bool NI(string name)
        {
            bool handled = false;

            if (name == DER.Z(16349))
            {
                GN();
                handled = true;
            }
            else if (name == DER.Z(4862))
            {
                QN();
                handled = true;
            }
            else if (name == DER.Z(5959))
            {
                HN();
                handled = true;
            }
            else if (name == DER.Z(5051) || name == DER.Z(17374))
            {
                GN();
                HP();
                handled = true;
            }
            if (handled == true)
            {
                AP();
                ECK();
            }
            return handled;
        }
        /// <summary>
        /// Band parameters read at the end of GN: R, W and K are the upper limits of the first
        /// three bands; B, R and W are their bases; Q, D and M are their rates; C, O and A are
        /// their fixed additions; Z is the flat result above K.
        /// </summary>
        protected struct OSB
        {
            public double K;

            public double Z;

            public double B;

            public double Q;

            public double C;

            public double R;

            public double D;

            public double O;

            public double W;

            public double M;

            public double A;
        }
        /// <summary>
        /// Limits read by XQK; Z limits qr.B and B caps qr.Q.
        /// </summary>
        protected struct WSB
        {
            public double K;

            public double Z;

            public double B;
        }
        /// <summary>
        /// QR.B serves as KT and as a limit in XQK and HN; K and Z are the multipliers used in AN.
        /// </summary>
        protected struct GSB
        {
            public double K;

            public double Z;

            public double B;
        }
    }
}
