/*
 * Computes several tax form rows held in typed tables under L.RQ, and most methods pick the row at
 * index U and write line amounts into its columns. Results are also pushed into shared objects
 * such as V, XK, ZK, AK and CK. TQK is the hub. When TCK holds it sets OC, calls JCK and clears
 * the FS8 rows through SQK. Otherwise it clears RC381 through IQK, fills FS8 and FS8Q, and either
 * hands off to EQK or runs the standard FS8 lines, which call LQK or NQK for CPT20. MQK, JQK, UQK
 * and VQK fill or reset Schedule 7, Schedule 9, FS10 and FS13 on their own.
 */
using System;
using System.Data;
using DER = ZenleRex.TaxEngine2014.DER;
using CNA = ZenleRex.TaxEngine2014.ContentProvider;
using RMR = ZenleRex.TaxEngine2014.TaxDataRep;

namespace A
{
	public abstract partial class YSB
	{
        #region "Supporting Methods"

        /// <summary>
        /// Calculates Schedule 7
        /// </summary>
        private void MQK()
        {

            #region "Define variables"

            //Create a Data Row
            RMR.LQQ colRow = L.RQ.UserSchedule7.Rows[U] as RMR.LQQ;
            // A missing Schedule 7 row at index U ends the method before anything is written, so
            // CK.WK, CK.GK and V.O keep their previous values.
            if (colRow == null)
            {
                return;
            }
            double vAmount = 0.0;
            #endregion

            #region "Additional Eligibility for Continuation or Deferred Pension Benefits"

            //Line 1 Employee's RRSP contribution deducted by employer
            if (OJ() <= 71 || (JU && WJ() <= 71) || TJ(colRow.V))
            {
                colRow.Q = SU(L.RQ.RRSP1Details);

                //Line 3 Spouse’s or Common-Law  Partner’s RRSP Contributions Deducted by Employer
                colRow.C = SU(L.RQ.RRSP2Details);

            }
            else
            {
                colRow.Q = 0;
                colRow.C = 0;
            }

            //Line 2 Personal Contributions to an RRSP (Mun. Minister’s and M.P.’s Exemption)

            //Line 4 Personal Contributions to an RRSP (Municipal Officer’s Exemption)

            if (colRow.R > 2500)
            {
                // Example: R = 3000 and D = 1800 give vAmount = 2500 + 1800 = 4300.
                vAmount += 2500;
            }
            else
            {
                vAmount += colRow.R;
            }
            if (colRow.D > 2500)
            {
                vAmount += 2500;
            }
            else
            {
                vAmount += colRow.D;
            }

            //Line 5 Total exemptions (add lines 1 to 4)
            colRow.O = colRow.Q + colRow.C + vAmount;

            //Line 6
            colRow.W = colRow.B + colRow.O;

            //Line 7
            colRow.M = colRow.B + colRow.Q + colRow.C;

            //Line 8 Municipal Officer’s Expenses (amount is limited to amount in line 7)
            if (colRow.A > colRow.M)
            {
                colRow.A = (colRow.M);
            }


            //Line 9 Other Expenses
            colRow.N = colRow.A + colRow.S;

            //Final Line 9 Minus Line 7

            if (colRow.N > colRow.M)
            {
                colRow.S = PU(colRow.M, colRow.A);
                colRow.N = colRow.A + colRow.S;
            }

            //Final Line 7 Minus Line 8
            CK.WK = PU(colRow.AK, colRow.A);

            //Final Line 7 Minus Line 9
            CK.GK = PU(colRow.HK, colRow.S);

            //Line 11
            double vNetIncome = colRow.M - colRow.N;
            colRow.L = vNetIncome > 0 ? vNetIncome : 0;

            //Line 12
            colRow.WK = PU(colRow.YK, V.B);

            //Final Line 12 Minus Line 11
            if (colRow.U > colRow.L)
            {
                if (!L.CQ)
                {
                    colRow.U = colRow.L;
                }

            }

            //Line 13
            colRow.XK = colRow.U + colRow.V;

            //Line 14 (Line 13 or Line 11, whichever is less)
            colRow.KK = colRow.XK < colRow.L ? colRow.XK : colRow.L;

            //Final Line 13 Minus Line 14
            if (colRow.V > colRow.KK)
            {
                bool vSuspended = L.HQ;
                L.HQ = true;
                colRow.V = 0;
                L.HQ = vSuspended;
                colRow.XK = colRow.U + colRow.V;
                colRow.KK = colRow.XK < colRow.L ? colRow.XK : colRow.L;
                L.ER(DPC.B, YPC.YZ);

            }

            //Line 15
            colRow.KK += vAmount;

            //Line 16
            V.O = colRow.KK;

            //Line 17 (line 11 minus line 15)
            colRow.ZK = (colRow.L - colRow.KK);

            // Line 17 can go negative when line 15 exceeds line 11; it is floored at zero here.
            if (colRow.ZK < 0)
            {
                colRow.ZK = 0;
            }

            // BK and CK are refilled from the T4RSP table on every run through two different keys.
            // Nothing above depends on them.
            colRow.BK = EU(L.RQ.UserT4RSP, DER.Z(13604));

            colRow.CK = EU(L.RQ.UserT4RSP, DER.Z(3597));
            #endregion

        }

        /// <summary>
        /// Fills the FS8Q row and sets XK.RZ, ZK.KK, the AK fields, V.CK and XK.DZ. TQK calls this
        /// after it has set FS8Q.B, R and D, and passes its vDisabled flag as K. K lifts the cap on
        /// XK.RZ, forces ZK.KK to zero, and enables the vAddTax1 posting in the second branch.
        /// </summary>
        protected void EQK(bool K)
        {
            RMR.EVB colRow = L.RQ.FS8Q.Rows[U] as RMR.EVB;

            //Line 13 (Lesser of line 7 amount and line 8 amount)
            colRow.O = colRow.R;

            // O becomes the lesser of R and D. For example, R = 15000 and D = 12000 give O =
            // 12000.
            if (colRow.O > colRow.D)
            {
                colRow.O = colRow.D;
            }

            //Line 15

            colRow.W = LU(JZ, colRow.B / 12.0);
            colRow.M = PU(colRow.O, colRow.W);

            //Line 16
            AK.PB = colRow.A = L.DR(L.RQ.T4, DER.Z(4474));

            //Line 17

            colRow.S = LU(colRow.M, 0.05175);
            colRow.N = PU(colRow.A, colRow.S);

            //Line 18
            XK.RZ = colRow.A;
            // XK.RZ starts at A and is lowered to S only when K is false, so with K true the full
            // A stands.
            if (XK.RZ > colRow.S)
            {
                if (!K)
                {
                    XK.RZ = colRow.S;
                }
            }



            // ZK.KK takes N only when both L.TZ and K are false. Any other combination sets it to
            // zero.
            if (!L.TZ && !K)
            {
                ZK.KK = colRow.N;
            }
            //If Electronic file, set the total income tax deducted to zero
            else
            {
                ZK.KK = 0;
            }

            // Amounts below 0.02 count as zero, so 0.01 becomes 0 before TU receives the value.
            if (ZK.KK < 0.02)
            {
                ZK.KK = 0;
            }

            TU(DER.Z(15108), DER.Z(15117), ZK.KK);



            //Line 22 Total income tax deducted
            double vT4 = EU(L.RQ.T4, DER.Z(1073));

            //Line 23 - All Salary

            colRow.Q = LU(HJ(DER.Z(15132), DER.Z(13604)) - vT4, colRow.B / 12.0);

            // Q is floored at zero when subtracting the T4 amount makes it negative.
            if (colRow.Q < 0)
            {
                colRow.Q = 0;
            }

            colRow.C = HJ(DER.Z(15141), DER.Z(7285));

            //23 Salary
            AK.RZ = colRow.Q;

            //23 c Employment Insurance
            AK.DZ = colRow.C;

            // When NJ(D) holds, this short branch fills L, U, V, XK and KK, posts KK to V.CK and
            // XK.DZ, and returns. The columns ZK through PK used by the other branch are left as
            // they were.
            if (NJ(colRow.D))
            {
                #region"Income Tax calculation for OK"

                //d. Total Salary and Employment Insurance

                colRow.L = colRow.Q + colRow.C;

                //e. Maximum Salary for Calculation of Credit

                double vSalary = LU(LZ, colRow.B / 12.0);

                // L is capped at the LZ amount scaled by the same B/12 factor used for U, so both
                // sides of g use the same period.
                if (colRow.L > vSalary)
                {
                    colRow.L = vSalary;
                }


                //f. Minimum Wage
                colRow.U = LU(JZ, colRow.B / 12.0);

                //g. (d minus e but not less than zero)
                colRow.V = PU(colRow.L, colRow.U);

                colRow.XK = LU(colRow.V, 0.1035);

                colRow.KK = LU(colRow.XK, 0.50);
                V.CK = colRow.KK;

                XK.DZ = colRow.KK;

                #endregion

                return;
            }

            #region "Income Tax calculation for All Other Provinces"

            // From here on the other branch runs. It ends by writing PK to the same two outputs,
            // V.CK and XK.DZ, that the short branch sets from KK.
            colRow.ZK = colRow.Q + colRow.C;

            //l. basic claim
            colRow.BK = colRow.A;

            //n
            colRow.QK = PU(colRow.A, colRow.S);

            colRow.CK = PU(colRow.BK, colRow.QK);

            //q. Multiply line p by 19.3237
            colRow.FK = colRow.RK = LU(colRow.CK, 19.3237);

            //r.
            colRow.DK = PU(colRow.R, colRow.W);

            //s.
            colRow.YK = PU(colRow.DK, colRow.FK);

            //t.

            colRow.WK = colRow.ZK;

            // WK becomes the lesser of ZK and YK.
            if (colRow.WK > colRow.YK)
            {
                colRow.WK = colRow.YK;
            }

            //u.
            colRow.GK = PU(colRow.W, colRow.D);

            //w.
            colRow.MK = PU(colRow.ZK, colRow.DK);

            //x
            colRow.EK = PU(colRow.GK, colRow.MK);

            //y.
            colRow.AK = PU(colRow.WK, colRow.EK);

            //z.
            colRow.HK = LU(colRow.AK, 0.1035);

            //aa.
            colRow.IK = LU(colRow.N, 2);

            //ab
            colRow.TK = PU(colRow.HK, colRow.IK);

            double vAddTax1;

            // vAddTax1 is computed and posted only when L.TZ is false and K is true. XK.RZ is then
            // reduced with it through PU. Otherwise the declared variable stays unassigned and
            // unused.
            if (!L.TZ)
            {
                if (K)
                {
                    vAddTax1 = LU(PU(colRow.IK, colRow.HK), 0.50);
                    TU(DER.Z(15108), DER.Z(15117), vAddTax1);


                    XK.RZ = PU(XK.RZ, vAddTax1);
                }
            }

            colRow.PK = LU(colRow.TK, 0.50);

            V.CK = colRow.PK;

            XK.DZ = colRow.PK;

            #endregion

        }
        private double AQK
        {
            get
            {
                // Recomputed on every read as the sum of six CK fields minus the T4 amount. This
                // is the same expression TQK builds inline as vAmountForCredit.
                double vT4 = EU(L.RQ.T4, DER.Z(1073));

                return CK.ZK + CK.EK + CK.TK + CK.NK + CK.UK + CK.KZ - vT4;
            }
        }
        /// <summary>
        /// Whether or not using T2204 method on the Basic Personal Amount.
        /// </summary>
        public bool HQK
        {
            get
            {
                // OC is set by TQK, true when TCK holds and false otherwise, so this reflects the
                // most recent TQK run.
                return OC;
            }
        }

        /// <summary>
        /// Resets the FS8 and FS8Q rows if they hold amounts.
        /// </summary>
        private void SQK()
        {

            // Both rows are read at index U. A row is cleared only when one of its three checked
            // columns is positive. Clearing sets every column to 0 except the one whose name
            // equals DER.Z(7019).
            RMR.MVB colRow = L.RQ.FS8.Rows[U] as RMR.MVB;
            RMR.EVB colRowQ = L.RQ.FS8Q.Rows[U] as RMR.EVB;

            if (colRow.RK > 0 || colRow.V > 0 || colRow.KK > 0)
            {
                foreach (DataColumn dc in L.RQ.FS8.Columns)
                {
                    if (!dc.ColumnName.Equals(DER.Z(7019)))
                        colRow[dc] = 0;
                }
            }

            if (colRowQ.D > 0 || colRowQ.Q > 0 || colRowQ.C > 0)
            {
                foreach (DataColumn dc in L.RQ.FS8Q.Columns)
                {
                    if (!dc.ColumnName.Equals(DER.Z(7019)))
                        colRowQ[dc] = 0;
                }
            }

        }

        /// <summary>
        /// Reset the columns of table RC381 to zero. 
        /// </summary>
        private void IQK()
        {
            RMR.GKQ colRow = L.RQ.RC381.Rows[U] as RMR.GKQ;
            // The RC381 row is left untouched when D, O, FZ and PB are all zero or below. If any
            // one is positive, every column except DER.Z(7019) is zeroed.
            if (colRow.D <= 0 && colRow.O <= 0 && colRow.FZ <= 0 && colRow.PB <= 0)
            {
                return;
            }

            foreach (DataColumn dc in L.RQ.RC381.Columns)
            {
                if (!dc.ColumnName.Equals(DER.Z(7019)))
                    colRow[dc] = 0;
            }
        }

        /// <summary>
        /// Calculates the provincial FS8 credit
        /// </summary>       
        protected void TQK()
        {
            // When TCK holds, OC is set before JCK runs. SQK then clears FS8 and FS8Q, and nothing
            // below executes.
            if (TCK)
            {
                OC = true;
                JCK(RQ);

                SQK();
                return;
            };

            // OC is false from here on. Because of this, LQK, if it is reached, reads FS8.FK
            // instead of RC381.KK.
            OC = false;
            IQK();
            RMR.MVB colRow = L.RQ.FS8.Rows[U] as RMR.MVB;
            RMR.EVB colRowQ = L.RQ.FS8Q.Rows[U] as RMR.EVB;

            bool vDisabled = OU;

            if (L.UZ)
            {
                // When L.UZ is set, the UserInfo value under DER.Z(610) is kept in step with
                // vDisabled. It is written as DER.Z(647) when disabled and not yet set. It is
                // switched to DER.Z(15150) when not disabled and currently DER.Z(647).
                bool vHasT2201d = KZK.UC(KZK.RQ.UserInfo, DER.Z(610)).Equals(DER.Z(647));

                if (vDisabled && !vHasT2201d)
                {
                    KZK.JQ(KZK.RQ.UserInfo, DER.Z(610), DER.Z(647));
                }
                else if (!vDisabled)
                {
                    if (vHasT2201d)
                    {
                        KZK.JQ(KZK.RQ.UserInfo, DER.Z(610), DER.Z(15150));
                    }
                }
            }

            // The TJ test on CK.ZK is added after the UserInfo sync, so that sync reflects OU
            // alone.
            vDisabled |= TJ(CK.ZK);

            // Determine if the basic personal amount should be pro-rated
            bool vAbove = RQ;
            int vAge = OJ();
            bool vSame = L.HZ;

            // vSame is forced false outside ages 18 to 70 (0x12 is 18). For example, 71 and 17
            // both clear it, while 18 and 70 keep L.HZ.
            if (vAge > 70 || vAge < 0x12)
                vSame = false;

            bool vProv02 = false;
            double vMinimumWage = JZ;
            int vMonths = 12;
            bool vProRate = false;
            // The starting values are placeholders only, because out parameters must be assigned
            // by SCK before it returns.
            int vPeriod = SCK(false, vAbove, out vProv02, out vMinimumWage, out vMonths, out vProRate);

            // Both period fields start at a full 12 months. They change only when SCK returns a
            // nonzero period or sets vProv02.
            colRow.QK = colRowQ.B = 12;

            if (vPeriod != 0 || vProv02)
            {
                // When vSame is false, the minimum wage from SCK is discarded and JZ is used
                // instead.
                if (!vSame)
                    vMinimumWage = JZ;

                colRow.QK = vPeriod;

                if (vAbove)
                    colRowQ.B = vMonths;
            }

            if (vAbove)
            {
                // Only one of FS8Q.R or FS8.CK is filled, each as LZ scaled by months over 12. For
                // example, 6 months passes 0.5.
                colRowQ.R = LU(LZ, colRowQ.B / 12.0);
            }
            else
            {
                colRow.CK = LU(LZ, colRow.QK / 12.0);
            }

            double vAdditional = 0, vOtherCredits = 0;

            DataRowCollection vRows = IU(DER.Z(1068));
            // Each row starts with the credit column value. If NJ holds, XV is false and OJ is
            // between 18 and 70, the credit is replaced by the sum of two other columns, capped at
            // LZ. Rows where XV holds end at 0. GU equal to DER.Z(1097) routes a row to
            // vOtherCredits, and all other rows go to vAdditional.
            foreach (DataRow dr in vRows)
            {
                double vCredit = Convert.ToDouble(dr[DER.Z(5981)]);
                bool vLabour = GU(dr[DER.Z(5166)].ToString()).Equals(DER.Z(1097));

                if (NJ(vCredit))
                {
                    if (!XV(dr, DER.Z(5994)))
                    {
                        if (OJ() >= 18 && OJ() <= 70)
                        {
                            vCredit = Convert.ToDouble(dr[DER.Z(4422)]);
                            vCredit += Convert.ToDouble(dr[DER.Z(1073)]);

                            if (vCredit > LZ)
                                vCredit = LZ;
                        }
                    }
                }

                if(XV(dr, DER.Z(5994)))
                {
                    vCredit = 0;
                }

                if (vLabour)
                    vOtherCredits += vCredit;
                else
                    vAdditional += vCredit;
            }

            double vDisCons, vNonDisCons;

            // NCK reads the periods settled above, so it must run after them. Its two out values
            // become FS8.RK and FS8Q.D, which EQK and the standard lines then read.
            NCK(vAge, colRow.QK, colRowQ.B, out vDisCons, out vNonDisCons);

            colRow.RK = vDisCons;
            colRowQ.D = vNonDisCons;

            if (vOtherCredits > LZ)
                vOtherCredits = LZ;

            if (vAdditional > LZ)
                vAdditional = LZ;

            // On the EQK path, the standard FS8 lines below are skipped entirely.
            if (vAbove)
            {
                // Calculate using the schedule 11 method
                EQK(vDisabled);
                return;
            }

            // otherwise standard calculation...
            colRow.DK = colRow.CK;

            // DK becomes the lesser of CK and RK.
            if (colRow.DK > colRow.RK)
            {
                colRow.DK = colRow.RK;
            }

            //Line 14

            colRow.FK = LU(vMinimumWage, colRow.QK / 12.0);

            colRow.YK = PU(colRow.DK, colRow.FK);

            AK.JB = colRow.WK = L.DR(L.RQ.T4, DER.Z(3658));

            // AK.JB is replaced by 0.01 only when NJ(AK.JB) holds, AK.PK exceeds 1 and the filer
            // is disabled. colRow.WK keeps the T4 amount.
            if (NJ(AK.JB))
            {
                if (AK.PK > 1)
                {
                    if (vDisabled)
                    {
                        AK.JB = 0.01;
                    }
                }
            }

            // Line 15: 4.95% of line 14
            colRow.GK = LU(colRow.YK, 0.0495);

            colRow.MK = PU(colRow.WK, colRow.GK);

            XK.RZ = colRow.WK;

            // When disabled, XK.RZ keeps the full WK amount.
            if (XK.RZ > colRow.GK && !vDisabled)
            {
                XK.RZ = colRow.GK;
            }

            // ZK.KK takes MK only when L.TZ is false and either the filer is not disabled or QK is
            // 0. When QK is 0, XK.RZ is also zeroed.
            if (!L.TZ)
            {
                //If Paper File, set Income Tax Row 45        
                if (!vDisabled || colRow.QK == 0)
                {
                    ZK.KK = colRow.MK;

                    if (colRow.QK == 0)
                    {
                        XK.RZ = 0;
                    }
                }
                else
                {
                    ZK.KK = 0;
                }
            }
            else
            {
                //If Electronic file, set the Income Tax Row 45 to zero
                ZK.KK = 0;
            }

            if (ZK.KK < 0.02)
            {
                ZK.KK = 0;
            }

            double vAmountForCredit = CK.ZK + CK.EK + CK.TK + CK.NK + CK.UK + CK.KZ;
            double vT4 = EU(L.RQ.T4, DER.Z(1073));
            vAmountForCredit -= vT4;

            AK.RZ = 0;
            // AK.RZ receives the amount only when the T4 value is negative and the amount exceeds
            // 1. In all other cases it stays 0.
            if (vT4 < 0 && vAmountForCredit > 1)
            {
                AK.RZ = vAmountForCredit;
            }
            // These outputs are cleared before the branch so that whichever path runs writes them
            // from zero.
            AK.DZ = 0;
            AK.FZ = 0;
            V.CK = 0;
            XK.DZ = 0;

            if (NJ(colRow.RK))
            {
                colRow.NK = 0;
                // The period factor is 1 when vSame holds without pro-rating, and QK/12 otherwise.
                // For example, QK = 6 with vSame false gives 0.5. On this path the second-branch
                // columns are zeroed before returning.
                colRow.EK = LU(vAmountForCredit, (vSame && !vProRate ? 12 : colRow.QK) / 12.0);

                AK.DZ = colRow.V;

                colRow.AK = colRow.EK + colRow.V;
                double vSalary = LU(LZ, (vSame && !vProRate ? 12 : colRow.QK) / 12.0);
                if (colRow.AK > vSalary)
                {
                    colRow.AK = vSalary;
                }

                colRow.HK = LU(vMinimumWage, (vSame && !vProRate ? 12 : colRow.QK) / 12.0);

                colRow.IK = PU(colRow.AK, colRow.HK);
                colRow.TK = LU(colRow.IK, 0.099);
                colRow.PK = LU(colRow.TK, 0.50);
                ZK.Q = colRow.TK;
                V.CK = colRow.PK;
                XK.DZ = colRow.PK;
                colRow.NK = colRow.KK = colRow.JK = colRow.UK = colRow.VK = colRow.XZ = colRow.KZ = colRow.BZ = colRow.QZ = 0;
                colRow.CZ = colRow.RZ = colRow.DZ = colRow.FZ = colRow.YZ = colRow.OZ = colRow.WZ = colRow.GZ = colRow.MZ = 0;
                return;
            }

            colRow.NK = LU(vAmountForCredit, (vSame && !vProRate ? 12 : colRow.QK) / 12.0);

            AK.DZ = colRow.V;

            // When AK.YZ is 5, LQK fills CPT20 and returns KK. It reads AK.DZ, which is set just
            // above, and FS8.FK from earlier. Any other value leaves KK at 0 and clears CPT20
            // through NQK.
            if (AK.YZ == 0x5)
            {
                AK.FZ = colRow.KK = LQK(colRow.QK, vSame);
            }
            else
            {
                //Additional Personal Amount
                AK.FZ = colRow.KK = 0;
                NQK();
            }

            colRow.JK = colRow.NK + colRow.V + colRow.KK;

            colRow.UK = colRow.WK;

            colRow.VK = PU(colRow.UK, colRow.GK);

            colRow.XZ = PU(colRow.UK, colRow.VK);

            colRow.KZ = LU(colRow.XZ, 20.202);

            colRow.BZ = PU(colRow.CK, colRow.FK);

            colRow.QZ = PU(colRow.BZ, colRow.KZ);

            colRow.CZ = colRow.JK;

            // CZ becomes the lesser of JK and QZ.
            if (colRow.CZ > colRow.QZ)
            {
                colRow.CZ = colRow.QZ;
            }

            colRow.RZ = PU(colRow.FK, colRow.RK);

            colRow.DZ = PU(colRow.JK, colRow.BZ);

            colRow.FZ = PU(colRow.RZ, colRow.DZ);

            colRow.YZ = PU(colRow.CZ, colRow.FZ);

            colRow.OZ = LU(colRow.YZ, 0.099);

            colRow.WZ = LU(colRow.VK, 2);

            colRow.GZ = PU(colRow.OZ, colRow.WZ);

            if (!L.TZ)
            {
                if (vDisabled)
                {
                    if (colRow.QK != 0)
                    {
                        // This runs only when L.TZ is false, the filer is disabled and QK is
                        // nonzero. ZK.KK is then overwritten, and XK.RZ is reduced by it only when
                        // the result is positive.
                        ZK.KK = LU(PU(colRow.WZ, colRow.OZ), 0.50);

                        if (ZK.KK > 0)
                        {
                            XK.RZ = PU(XK.RZ, ZK.KK);
                        }
                    }
                }
            }
            colRow.MZ = LU(colRow.GZ, 0.50);

            ZK.Q = colRow.GZ;

            V.CK = colRow.MZ;

            XK.DZ = colRow.MZ;

            // The NJ-branch columns EK through PK are zeroed so they hold no values from an
            // earlier run.
            colRow.EK = colRow.AK = colRow.HK = colRow.IK = colRow.TK = colRow.PK = 0;
        }

        /// <summary>
        /// Determine whether or not the basic personal amount
        /// should be pro-rated by checking certain provincial conditions
        /// met by the client.
        /// </summary>
        protected bool PQK
        {
            get
            {
                // True when QK.BZ is below V.YZ, or when the two are equal and QK.Z exceeds QK.JK.
                // For example, BZ 10 and YZ 12 give true, while BZ 13 gives false.
                if (QK.BZ < V.YZ)
                {
                    return true;
                }

                if (QK.BZ == V.YZ)
                {
                    if (QK.Z > QK.JK)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Resets rows pertinent to the CPT-20 tax form.
        /// </summary>
        private void NQK()
        {
            // Zeroes the 17 CPT20 columns listed below. Columns such as DK, FK, WK, GK, MK, HK, IK
            // and NK, which LQK only reads, keep their values.
            RMR.VUB colRow = L.RQ.CPT20.Rows[U] as RMR.VUB;

            colRow.RK = 0;

            colRow.AK = 0;

            colRow.B = colRow.YK = 0;

            colRow.Q = colRow.EK = 0;

            colRow.TK = 0;

            colRow.C = 0;

            colRow.R = 0;

            colRow.D = 0;

            colRow.O = 0;

            colRow.W = 0;

            colRow.S = 0;

            colRow.M = 0;

            colRow.L = 0;

            colRow.U = 0;

            colRow.V = 0;
        }

        /// <summary>
        /// Calculates provinces CPT-20
        /// </summary>
        /// <returns>Additional personal amount</returns>
        private double LQK(int K, bool Z)
        {
            // Builds the CPT20 row from the AK fields, the T4 table and either RC381 or FS8,
            // depending on OC. The total in D is capped and scaled, and the result is reduced by
            // the personal amount and AK.DZ.
            RMR.VUB colRow = L.RQ.CPT20.Rows[U] as RMR.VUB;
            
            RMR.MVB colRowFS8 = L.RQ.FS8.Rows[U] as RMR.MVB;

            RMR.GKQ colRowRC381 = L.RQ.RC381.Rows[U] as RMR.GKQ;

            //Calculate Provincial Overall Exemptions Part A
            colRow.RK = AK.PK + AK.TK;

            colRow.AK = EU(L.RQ.T4, DER.Z(3658));

            colRow.B = colRow.YK = colRow.RK + colRow.DK + colRow.FK;

            //Calculate Provincial Overall Exemptions Part B
            colRow.Q = colRow.EK = colRow.WK + colRow.GK + colRow.MK;

            //Calculate Provincial Overall Exemptions Part C
            colRow.TK = colRow.AK + colRow.HK + colRow.IK;

            //Calculate Provincial Overall Exemptions Part D
            colRow.C = colRow.NK;

            //Calculate Total of Parts B to D
            colRow.R = colRow.Q + colRow.C;

            //Calculate Total Overall Exemptions
            colRow.D = colRow.B + colRow.R;

            // D is capped at LZ and then scaled. When Z is true the factor is 1. When Z is false
            // and K is 6, the factor is 0.5.
            if (colRow.D > LZ)
            {
                colRow.D = LZ;
            }

            colRow.D = LU(colRow.D, (Z ? 12.0 : K) / 12.0);

            // O comes from RC381.KK when OC holds and from FS8.FK otherwise. It is then capped at
            // B.
            if (OC)
            {
                colRow.O = colRowRC381.KK;
            }
            else
            {
                colRow.O = colRowFS8.FK;
            }


            //Calculate personal Amount
            if (colRow.O > colRow.B)
            {
                colRow.O = colRow.B;
            }

            colRow.W = PU(colRow.D, colRow.O);

            colRow.S = colRow.TK;

            colRow.M = LU(colRow.S, 20.2020202020202);

            colRow.N = EU(L.RQ.T4, DER.Z(4474));

            colRow.A = LU(colRow.N, 19.32367149758454);

            colRow.L = PU(colRow.W, colRow.M + (colRow.A));

            colRow.U = AK.DZ;

            //Calculate Additional Personal Amount
            colRow.V = PU(colRow.L, colRow.U);

            // TQK stores this value in both colRow.KK and AK.FZ.
            return colRow.V;
        }

        /// <summary>
        /// Calculates Schedule 9
        /// </summary>
        private void JQK()
        {
            //Create a Data Row
            RMR.JQQ colRow = L.RQ.UserSchedule9.Rows[U] as RMR.JQQ;
            // A missing Schedule 9 row ends the method, and nothing is posted through TU.
            if (colRow == null)
            {
                return;
            }

            double vBasicPersonalAmount = V.YZ;

            // NK is forced to zero unless RQ holds, so it only reduces IK in that case.
            if (!RQ)
            {
                colRow.NK = 0;
            }

            //Line 8
            colRow.Q = EU(L.RQ.T4, DER.Z(15157)) + EU(L.RQ.UserT4A, DER.Z(15157)) + EU(L.RQ.T5013, DER.Z(15170));

            double vGetSum = SU(L.RQ.S9Details);

            //Line 8 Total
            colRow.C = vGetSum;

            vGetSum = colRow.Q + vGetSum + HJ(L.RQ.UserSchedule9, DER.Z(15185)) + HJ(L.RQ.UserSchedule9, DER.Z(15198));

            if (colRow.TK > vGetSum)
            {
                if (!L.CQ)
                {
                    colRow.TK = vGetSum;
                }
            }

            vGetSum = PU(vGetSum, colRow.TK);

            if (colRow.PK > vGetSum)
            {
                if (!L.CQ)
                {
                    colRow.PK = vGetSum;
                }
            }

            colRow.IK = PU(vGetSum, colRow.PK + colRow.NK);

            colRow.B = colRow.IK;

            // When L.UZ is set, the possibly capped TK is written back to UserSchedule9.
            if (L.UZ) //Disability
            {
                KZK.JQ(KZK.RQ.UserSchedule9, DER.Z(15185), colRow.TK);
            }

            // These three are cleared so that the branch taken when U is below V leaves them at
            // zero.
            colRow.KK = colRow.ZK = colRow.XK = 0;

            colRow.U = colRow.B + colRow.O + colRow.W + colRow.M;

            colRow.V = LU(vBasicPersonalAmount, 0.75);

            // When U is below V, BK is simply U. Otherwise ZK is KK plus V, capped at V.YZ, and BK
            // is that value capped at U.
            if (colRow.U < colRow.V) //Line 8
            {
                colRow.BK = colRow.U; //Line 9
            }
            else
            {
                colRow.XK = colRow.A + colRow.S;

                colRow.KK = LU(colRow.XK, 0.25);

                colRow.ZK = colRow.KK + colRow.V;

                if (colRow.ZK > vBasicPersonalAmount)
                {
                    colRow.ZK = vBasicPersonalAmount;
                }

                colRow.BK = colRow.ZK;

                if (colRow.BK > colRow.U) //Line 10
                {
                    colRow.BK = colRow.U;
                }
            }

            //Line 11
            colRow.CK = colRow.BK + colRow.QK;

            //Line 12 (lesser of line 11 and 200)
            colRow.RK = (colRow.CK < 200) ? colRow.CK : 200;

            //Line 13 (Line 11 minus 12)
            colRow.DK = colRow.CK - colRow.RK;

            //LIne 14 Line 12 X 15 % 
            colRow.FK = LU(colRow.RK, 0.15);

            //Line 15 LINE 13 X 29%
            colRow.YK = LU(colRow.DK, 0.29);

            // WK is capped at 1000 and the capped value is stored back into the row.
            if (colRow.WK > 1000)
            {
                colRow.WK = 1000;
            }

            //Line 16 25%
            colRow.MK = LU(colRow.WK, 0.25);

            //Line 17
            colRow.EK = colRow.FK + colRow.YK + colRow.MK;

            TU(DER.Z(3066), DER.Z(15217), colRow.EK);
        }

        /// <summary>
        /// Resets the FS10 amounts
        /// </summary>
        private void UQK()
        {

            //Create a Data Row
            RMR.CVB colRow = L.RQ.FS10.Rows[U] as RMR.CVB;

            // Returns without touching the AK or XK fields when the FS10 row is missing. Otherwise
            // it zeroes AK.YB, XK.TQ, XK.NQ, XK.LQ and three row columns.
            if (colRow == null)
            {
                return;
            }

            AK.YB = 0;
            XK.TQ = 0;
            XK.NQ = 0;

            colRow.B = 0;
            colRow.O = 0;
            colRow.QK = 0;
            XK.LQ = 0;


        }

        /// <summary>
        /// Calculates the FS13 credit
        /// </summary>
        private void VQK()
        {
            // Every exit from this method calls PCK(vFWI), whether it is the early reset, the
            // T2204 limit, or the full calculation.
            RMR.FVB colRow = L.RQ.FS13.Rows[U] as RMR.FVB;

            RMR.ZCQ colRowT2204 = L.RQ.UserT2204.Rows[U] as RMR.ZCQ;

            AK.IZ = 0;

            // vFWI chooses between QB and ZB for the T2204 limit, and between BB and KB for the
            // final step.
            bool vFWI = WI.Equals(DER.Z(1097));

            // When XV on DER.Z(13400) is false, the amounts and the XK.YZ and ZK.D outputs are
            // zeroed, and the calculation is skipped.
            if (!XV(colRow, DER.Z(13400)))
            {
                //Reset everything to zero.
                colRow.R = 0;
                colRow.W = 0;
                colRow.N = 0;
                colRow.L = 0;
                colRow.U = 0;
                XK.YZ = 0;
                ZK.D = 0;

                colRow.D = colRow.O = AK.IZ = 0;
                PCK(vFWI);

                return;
            }

            colRow.M = VZ;

            double vSum = 0;
            vSum += CK.ZK;
            vSum += CK.EK;
            vSum += CK.TK;
            vSum += CK.NK;
            vSum += CK.UK;
            vSum += CK.KZ;

            colRow.Q = vSum;

            colRow.R = PU(colRow.Q, colRow.C);

            //Calculate 45a 
            colRow.W = colRow.R + colRow.D + colRow.O;

            AK.IZ = colRow.O;

            vSum = vFWI ? QB : ZB;

            // Above the limit, only L, U, XK.YZ and ZK.D are zeroed. Q, R, W and AK.IZ keep the
            // values computed above.
            if (colRowT2204.RK > vSum)
            {
                //Line 45b
                colRow.L = 0;
                //Line 45c
                colRow.U = 0;

                XK.YZ = 0;
                ZK.D = 0;

                PCK(vFWI);

                return;
            }

            colRow.S = ZK.BK + colRow.A;
            // S is capped at VZ, the same value placed in M, so N is measured against the full VZ.
            if (colRow.S > VZ)
            {
                colRow.S = VZ;
            }

            //Calculate 46a 
            colRow.N = PU(colRow.M, colRow.S);

            //Calculate 45b
            colRow.L = colRow.W;
            // L becomes the lesser of W and N.
            if (colRow.L > colRow.N)
            {
                colRow.L = colRow.N;
            }

            vSum = vFWI ? BB : KB;

            //Calculate 45c
            colRow.U = LU(colRow.L, vSum);

            // U is written to both XK.YZ and ZK.D before PCK runs.
            XK.YZ = colRow.U;

            ZK.D = colRow.U;

            PCK(vFWI);
        }
        #endregion
    }
}
