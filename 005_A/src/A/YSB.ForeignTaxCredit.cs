/*
 * Computes several tax-form rows. Each method takes row this.U of one table and returns early when
 * that row is missing or of another type. XCK totals T4 slip columns, caps them, and writes
 * results both to its row and to shared XK, AK, ZK and V fields; KCK reads XK.TQ, NQ and LQ, so
 * XCK's results reach KCK only when XCK runs first. FCK calls ZCK on four slip tables to build a
 * category bitmask, then passes it to QCK, BCK, CCK and RCK, which total per-row income and tax.
 * YCK then reads the row FCK filled.
 */
using System;
using System.Data;
using SeriousBit.Licensing;
using ZenleRex.MainApplication;
using ZenleRex.TaxEngine2014;
namespace A
{
    public abstract partial class YSB : FSB
    {
        /// <summary>
        /// Fills the CVB row from T4 slips and the user's own figures. Three running totals are
        /// kept: pensionable, only for rows whose code column matches; pensionableAll, for every
        /// row; and insurable, for every row. The rest of the method clamps these against the three
        /// local limits and TZ, and publishes several results through XK, AK, ZK and V.
        /// </summary>
        protected void XCK()
        {
            ZenleRex.TaxEngine2014.TaxDataRep.CVB value = this.L.RQ.FS10.Rows[this.U] as ZenleRex.TaxEngine2014.TaxDataRep.CVB;
            if (value == null)
            {
                return;
            }
            // Returning here leaves XK.TQ, XK.NQ and XK.LQ as they were; KCK zeroes them itself
            // when RQ is false.
            if (!this.RQ)
            {
                return;
            }
            // Fixed ceilings used below: maxEarnings caps value.D and feeds value.A and value.WK,
            // maxInsurable caps value.L, and maxPremium caps value.U.
            double maxEarnings = 69000.0;
            double maxInsurable = 48600.0;
            double maxPremium = 743.58;
            value.R = (value.FK = maxEarnings);
            // Income starts from the user's own figure. In the loop, T4 rows whose code column is
            // null or differs add their 4422 column to it.
            double income = this.EU(this.L.RQ.UserT1Line104, DER.Z(15232));
            double pensionable = 0.0;
            double boxTotal = 0.0;
            double insurable = 0.0;
            double pensionableAll = 0.0;
            // XK.TQ is accumulated across rows, so it is reset here; without this, a second run
            // would add on top of the previous result.
            XK.TQ = 0.0;
            // A null T4 table skips the loop, leaving all three slip sums and boxTotal at zero and
            // income at the EU figure.
            System.Data.DataTable table = this.L.RQ.T4;
            if (table != null)
            {
                int rowIndex = 0;
                while (rowIndex < table.Rows.Count)
                {
                    try
                    {
                        System.Data.DataRow row = table.Rows[rowIndex];
                        // Rows whose code column is null, or whose GU result differs from the
                        // matching code, count as plain income; matching rows instead feed
                        // pensionable and XK.TQ.
                        if (row.IsNull(table.Columns[DER.Z(5166)]) || !this.GU(row[DER.Z(5166)].ToString()).Equals(DER.Z(1097)))
                        {
                            if (!row.IsNull(table.Columns[DER.Z(4422)]))
                            {
                                income += System.Convert.ToDouble(row[DER.Z(4422)]);
                            }
                        }
                        else
                        {
                            // A row flagged by XV adds nothing to pensionable. Otherwise column
                            // 5968 is used when it is non-null and JJ returns false for it, with
                            // column 4422 as the fallback.
                            bool exempt = base.XV(row, DER.Z(15247));
                            if (!exempt && !row.IsNull(table.Columns[DER.Z(5968)]) && !base.JJ(System.Convert.ToDouble(row[DER.Z(5968)])))
                            {
                                pensionable += System.Convert.ToDouble(row[DER.Z(5968)]);
                            }
                            else if (!exempt && !row.IsNull(table.Columns[DER.Z(4422)]))
                            {
                                pensionable += System.Convert.ToDouble(row[DER.Z(4422)]);
                            }
                            if (!row.IsNull(table.Columns[DER.Z(3711)]))
                            {
                                XK.TQ += System.Convert.ToDouble(row[DER.Z(3711)]);
                            }
                            // The cap is applied after every row, so XK.TQ never exceeds TZ once a
                            // row has been processed.
                            if (XK.TQ > TZ)
                            {
                                XK.TQ = TZ;
                            }
                        }
                        // The remaining sums run for every row, whatever its code.
                        if (!row.IsNull(table.Columns[DER.Z(4500)]))
                        {
                            boxTotal += System.Convert.ToDouble(row[DER.Z(4500)]);
                        }
                        // insurable prefers column 4000. Only when that column is null, or JJ
                        // returns true for it, does the row fall back to column 4422 plus column
                        // 1073.
                        if (!row.IsNull(table.Columns[DER.Z(4000)]) && !base.JJ(System.Convert.ToDouble(row[DER.Z(4000)])))
                        {
                            insurable += System.Convert.ToDouble(row[DER.Z(4000)]);
                        }
                        else if (!row.IsNull(table.Columns[DER.Z(4422)]))
                        {
                            insurable += System.Convert.ToDouble(row[DER.Z(4422)]);
                            if (!row.IsNull(table.Columns[DER.Z(1073)]))
                            {
                                insurable += System.Convert.ToDouble(row[DER.Z(1073)]);
                            }
                        }
                        // Same choice as for pensionable, but without the code filter, so
                        // pensionableAll covers every non-flagged row; it later feeds value.YK.
                        bool exemptAll = base.XV(row, DER.Z(15247));
                        if (!exemptAll && !row.IsNull(table.Columns[DER.Z(5968)]) && !base.JJ(System.Convert.ToDouble(row[DER.Z(5968)])))
                        {
                            pensionableAll += System.Convert.ToDouble(row[DER.Z(5968)]);
                        }
                        else if (!exemptAll && !row.IsNull(table.Columns[DER.Z(4422)]))
                        {
                            pensionableAll += System.Convert.ToDouble(row[DER.Z(4422)]);
                        }
                    }
                    catch (System.Exception ex)
                    {
                    }
                    rowIndex++;
                }
            }
            // AK.YB is provisional here: it is forced back to 0 further down when TJ accepts
            // XK.NQ.
            if (this.NJ(income) && this.TJ(CK.Q))
            {
                AK.YB = 2;
            }
            else
            {
                AK.YB = 0;
            }
            value.Q = income;
            value.W = pensionable;
            value.XK = boxTotal;
            // A B below 2000 is treated as nothing; for example, Q 1500 plus C 300 gives 1800, so
            // B becomes 0.
            value.B = value.Q + value.C;
            if (value.B < 2000.0)
            {
                value.B = 0.0;
            }
            // Example: W 50000 plus M 25000 gives 75000, which is cut to maxEarnings, 69000.
            value.D = value.W + value.M;
            if (value.D > maxEarnings)
            {
                value.D = maxEarnings;
            }
            bool zeroed = false;
            // Two paths decide whether D survives. When the XV flag is clear, the HJ amount plus
            // value.YK must reach 2000, or both DK and D are zeroed. value.YK here still holds
            // what the row stored before this call, because it is only reassigned near the end,
            // from pensionableAll.
            if (!base.XV(value, DER.Z(15264)))
            {
                double selfEmployed = this.HJ(DER.Z(15132), DER.Z(13604));
                if (selfEmployed + value.YK >= 2000.0)
                {
                    value.DK = selfEmployed;
                    value.CK = "";
                }
                else
                {
                    value.DK = 0.0;
                    value.D = 0.0;
                }
                // otherSum collects five CK fields. When the HJ amount is negative or NJ accepts
                // it, and TJ accepts otherSum, CK receives the DER.Z(390) value.
                double otherSum = 0.0;
                otherSum += CK.AK;
                otherSum += CK.PK;
                otherSum += CK.JK;
                otherSum += CK.VK;
                otherSum += CK.BZ;
                if (selfEmployed < 0.0 || this.NJ(selfEmployed))
                {
                    if (this.TJ(otherSum))
                    {
                        value.CK = DER.Z(390);
                    }
                }
            }
            else
            {
                // With the flag set, DK is taken as already stored; a combined total under 2000
                // zeroes D and marks zeroed, which later forces S to 0.
                if (value.DK + value.YK < 2000.0)
                {
                    value.D = 0.0;
                    zeroed = true;
                }
            }
            // O is lifted to 1 when NJ accepts it and TJ accepts CK.Q or AK.HZ. Any O under 2000,
            // that 1 included, clears XK.TQ at the end of the method.
            value.O = value.D;
            if (this.NJ(value.O))
            {
                if (this.TJ(CK.Q) || this.TJ(AK.HZ))
                {
                    value.O = 1.0;
                }
            }
            // QK mirrors DK, but a negative value, or one JJ accepts, becomes 1 when the XV flag
            // on the row is set.
            value.QK = value.DK;
            if (value.QK < 0.0 || this.JJ(value.QK))
            {
                if (base.XV(value, DER.Z(15279)))
                {
                    value.QK = 1.0;
                }
            }
            // XK.TQ, already capped at TZ in the loop, is cut again to the LU result on D and
            // 0.00559, which is itself capped at TZ.
            double premiumLimit = this.LU(value.D, 0.00559);
            if (premiumLimit > TZ)
            {
                premiumLimit = TZ;
            }
            if (XK.TQ > premiumLimit)
            {
                XK.TQ = premiumLimit;
            }
            value.V = value.XK + value.KK;
            // S is B limited by A, then forced to 0 when the flag-set branch above zeroed D, so N
            // is then computed from 0.
            value.A = this.PU(value.R, value.D);
            value.S = value.B;
            if (value.S > value.A)
            {
                value.S = value.A;
            }
            if (zeroed)
            {
                value.S = 0.0;
            }
            value.N = this.LU(value.S, 0.00559);
            if (value.N > TZ)
            {
                value.N = TZ;
            }
            // KCK adds XK.NQ into its credit total when RQ is true.
            XK.NQ = value.N;
            if (this.TJ(XK.NQ))
            {
                AK.YB = 0;
            }
            // An L below 2000 is dropped entirely; for example, insurable 1200 with C and M at
            // zero gives 0, not 1200.
            value.L = insurable + value.C + value.M;
            if (value.L > maxInsurable)
            {
                value.L = maxInsurable;
            }
            if (value.L < 2000.0)
            {
                value.L = 0.0;
            }
            // U comes from L and BB through LU and is capped at maxPremium; ZK, BK and XK.FZ all
            // follow from it.
            value.U = this.LU(value.L, BB);
            if (value.U > maxPremium)
            {
                value.U = maxPremium;
            }
            value.ZK = value.U;
            value.BK = this.PU(value.V, value.ZK);
            // ZK.ZK receives BK only while L.TZ is false; otherwise it is set to 0.
            if (!this.L.TZ)
            {
                ZK.ZK = value.BK;
            }
            else
            {
                ZK.ZK = 0.0;
            }
            // XK.FZ is U limited by V, the box total plus KK.
            XK.FZ = value.U;
            if (XK.FZ > value.V)
            {
                XK.FZ = value.V;
            }
            value.FK = maxEarnings;
            // YK is rebuilt here from pensionableAll plus C and M; the next call reads this value
            // in the self-employed test near the top.
            value.YK = pensionableAll + value.C + value.M;
            // GK is DK limited by WK and floored at 0, so a negative DK contributes nothing.
            value.WK = this.PU(value.FK, value.YK);
            value.GK = value.DK;
            if (value.GK > value.WK)
            {
                value.GK = value.WK;
            }
            if (value.GK < 0.0)
            {
                value.GK = 0.0;
            }
            // MK is capped at 685.17. EK comes from MK, and IK from both, before reaching XK.LQ,
            // which is capped at TZ.
            value.MK = this.LU(value.GK, 0.00993);
            if (value.MK > 685.17)
            {
                value.MK = 685.17;
            }
            value.EK = this.LU(value.MK, 0.43706);
            V.RK = value.EK;
            value.AK = value.MK;
            value.HK = value.EK;
            value.IK = this.PU(value.AK, value.HK);
            XK.LQ = value.IK;
            if (XK.LQ > TZ)
            {
                XK.LQ = TZ;
            }
            // This check runs last so that O, final by now, can clear XK.TQ whatever the loop and
            // the premium limit produced.
            if (value.O < 2000.0)
            {
                XK.TQ = 0.0;
            }
        }
        /// <summary>
        /// Fills the IQQ row. It caps two month counts, turns them into per-month amounts, totals
        /// the XK credit fields, and splits a limit between B and ZK, ending with the remaining
        /// figures EK, TK and NK.
        /// </summary>
        private void KCK()
        {
            ZenleRex.TaxEngine2014.TaxDataRep.IQQ value = this.L.RQ.UserSchedule11.Rows[this.U] as ZenleRex.TaxEngine2014.TaxDataRep.IQQ;
            if (value == null)
            {
                return;
            }
            // The month ceiling defaults to 12. When L.TZ is set, it comes from two characters
            // starting at index 4 of the SJ text, which must be at least six characters long and
            // numeric there; otherwise Substring or ToInt32 throws out of this method.
            int maxMonths = 12;
            value.M = this.AU(this.L.RQ.T2202, DER.Z(15294));
            value.O = value.W + value.M;
            value.L = this.AU(this.L.RQ.T2202, DER.Z(15305));
            value.S = value.N + value.L;
            if (this.L.TZ)
            {
                string dateText = this.SJ(DER.Z(799), DER.Z(7695));
                maxMonths = System.Convert.ToInt32(dateText.Substring(4, 2));
            }
            // When JC and UC match one of the listed pairs, NR is called with the ceiling and UC
            // is cleared, so the later pair checks in this method compare against the cleared UC.
            if (value.O > maxMonths)
            {
                if ((this.JC.Equals(DER.Z(15316)) && this.UC.Equals(DER.Z(15294))) || (this.JC.Equals(DER.Z(5351)) && this.UC.Equals(DER.Z(15327))))
                {
                    this.L.NR(DPC.B, YPC.EK, DER.Z(100), Convert.ToString(maxMonths));
                    this.UC = "";
                }
                value.O = maxMonths;
            }
            if (value.S > maxMonths)
            {
                if ((this.JC.Equals(DER.Z(15316)) && this.UC.Equals(DER.Z(15305))) || (this.JC.Equals(DER.Z(5351)) && this.UC.Equals(DER.Z(15342))))
                {
                    this.L.NR(DPC.B, YPC.EK, DER.Z(100), Convert.ToString(maxMonths));
                    this.UC = "";
                }
                value.S = maxMonths;
            }
            // Combined months cannot pass the ceiling, and O yields to S. Example: O 8 and S 7
            // with a ceiling of 12 give O = 5.
            if (value.O + value.S > maxMonths)
            {
                if ((this.JC.Equals(DER.Z(15316)) && this.UC.Equals(DER.Z(15294))) || (this.JC.Equals(DER.Z(5351)) && this.UC.Equals(DER.Z(15327))) || (this.JC.Equals(DER.Z(15316)) && this.UC.Equals(DER.Z(15305))) || (this.JC.Equals(DER.Z(5351)) && this.UC.Equals(DER.Z(15342))))
                {
                    this.L.IR(DPC.B, YPC.AK, Convert.ToString(maxMonths));
                    this.UC = "";
                }
                value.O = maxMonths - value.S;
            }
            value.C = this.EU(this.L.RQ.T2202, DER.Z(4925));
            value.Q = value.C + value.R;
            // A Q of 100 or less is treated as 0; for example, C 60 plus R 30 gives 90, so Q
            // becomes 0.
            if (value.Q <= 100.0)
            {
                value.Q = 0.0;
            }
            // Per-month rates: each O month gives 140 to U, and each S month gives 465 to KK.
            // Example: O 5 and S 7 give U 700 and KK 3255.
            value.D = value.O * 120.0;
            value.A = value.O * 20.0;
            value.U = value.D + value.A;
            value.V = value.S * 400.0;
            value.XK = value.S * 65.0;
            value.KK = value.V + value.XK;
            value.ZK = value.Q + value.U + value.KK;
            value.BK = value.B + value.ZK;
            // QK starts from BK.EK and, when it exceeds XK.S, is replaced by the LU result on XK.Q
            // and 6.666666666666667.
            value.QK = BK.EK;
            if (value.QK > XK.S)
            {
                value.QK = this.LU(XK.Q, 6.666666666666667);
            }
            // GN runs before the XK fields are summed, so the total reads them as they stand after
            // that call.
            this.GN();
            // Twenty-two XK fields plus one HJ amount form the credit total.
            double credits = XK.MK + XK.EK + XK.HK + XK.PK + XK.QZ + XK.CZ + XK.RZ + XK.DZ + XK.FZ + XK.EZ + XK.SZ + XK.NZ + XK.SQ + XK.LZ + XK.UZ + XK.VZ + XK.XB + XK.KB + XK.YZ + XK.OZ + XK.GZ + XK.ZB + this.HJ(this.L.RQ.RC269, DER.Z(12977));
            // XK.TQ, NQ and LQ are set by XCK. They count only when RQ is true and are zeroed
            // otherwise, matching XCK, which returns early when RQ is false.
            if (this.RQ)
            {
                credits += XK.TQ;
                credits += XK.NQ;
                credits += XK.LQ;
            }
            else
            {
                XK.TQ = 0.0;
                XK.NQ = 0.0;
                XK.LQ = 0.0;
            }
            value.CK = credits;
            // DK is the smaller of B and RK; YK is the smaller of ZK and FK, the PU result on RK
            // and DK. WK, their sum, also goes to XK.CB.
            value.RK = this.PU(value.QK, value.CK);
            value.DK = ((value.B > value.RK) ? value.RK : value.B);
            value.FK = this.PU(value.RK, value.DK);
            value.YK = ((value.FK > value.ZK) ? value.ZK : value.FK);
            value.WK = value.DK + value.YK;
            XK.CB = value.WK;
            value.GK = value.BK;
            value.MK = value.WK;
            // credits is reused as scratch here: first BK minus WK, floored at 0, gives EK.
            credits = value.GK - value.MK;
            value.EK = ((credits > 0.0) ? credits : 0.0);
            credits = value.ZK;
            // AK is ZK capped at NZ, and TK is how far AK exceeds YK, floored at 0. Example: ZK
            // 3000, NZ 2500 and YK 1000 give AK 2500 and TK 1500.
            value.AK = ((credits > NZ) ? NZ : credits);
            value.IK = value.YK;
            credits = value.AK - value.IK;
            value.TK = ((credits > 0.0) ? credits : 0.0);
            // TK times SZK limits PK only when L.CQ is false; NK then comes from EK and PK through
            // PU.
            credits = value.TK * this.SZK;
            if (!this.L.CQ && value.PK > credits)
            {
                value.PK = credits;
            }
            value.NK = this.PU(value.EK, value.PK);
        }
        /// <summary>
        /// Zero by default. FCK subtracts ST and IT from the KK sum that becomes value.D, so an
        /// override lowers that amount.
        /// </summary>
        protected virtual double ST
        {
            get
            {
                return 0.0;
            }
        }
        /// <summary>
        /// A second deduction alongside ST, also zero unless a derived class overrides it.
        /// </summary>
        protected virtual double IT
        {
            get
            {
                return 0.0;
            }
        }
        /// <summary>
        /// ORs a category bit into Q for each row of K whose Z amount, after the optional share,
        /// gets false from UJ against zero. The bit is GC when the code equals DER.Z(6990), MC for
        /// DER.Z(6997), and WC for any other code; a null code column adds no bit. Q is never
        /// cleared here, so bits from successive calls accumulate, and a null K leaves Q unchanged.
        /// </summary>
        private void ZCK(System.Data.DataTable K, string Z, bool B, ref uint Q)
        {
            double share = 1.0;
            double amount = 0.0;
            if (K == null)
            {
                return;
            }
            foreach (System.Data.DataRow dataRow in K.Rows)
            {
                try
                {
                    share = 1.0;
                    // With B set, column 5316 divided by 100 gives the share: a negative result
                    // becomes 0, and one above 1 or accepted by XU becomes 1. Example: 40 gives
                    // 0.4, 250 gives 1, and -10 gives 0.
                    if (B)
                    {
                        if (!dataRow.IsNull(DER.Z(5316)))
                        {
                            share = (double)dataRow[DER.Z(5316)] / 100.0;
                        }
                        if (share < 0.0)
                        {
                            share = 0.0;
                        }
                        else
                        {
                            if (this.XU(share, 0.0) || share > 1.0)
                            {
                                share = 1.0;
                            }
                        }
                    }
                    if (!dataRow.IsNull(Z))
                    {
                        // The (double) cast needs the column to hold a double; any other type
                        // throws, and the catch skips the row.
                        amount = (double)dataRow[Z] * share;
                        if (!this.UJ(amount, 0.0))
                        {
                            if (!dataRow.IsNull(DER.Z(5288)))
                            {
                                // The (string) cast on the code column also throws for a
                                // non-string value, which likewise skips the row.
                                string code = (string)dataRow[DER.Z(5288)];
                                if (code.Equals(DER.Z(6990)))
                                {
                                    Q = (Q | this.GC);
                                }
                                else
                                {
                                    if (code.Equals(DER.Z(6997)))
                                    {
                                        Q = (Q | this.MC);
                                    }
                                    else
                                    {
                                        Q = (Q | this.WC);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Totals UserT3 income into the return value and its tax into K. A row is considered when
        /// its tax column is non-null or its category bit is set in Z. With the bit set, a row
        /// counts even if its tax gets true from UJ, so a category flagged anywhere by ZCK pulls in
        /// all its rows here.
        /// </summary>
        private double BCK(out double K, uint Z)
        {
            double total = 0.0;
            double share = 1.0;
            double taxPaid = 0.0;
            double income = 0.0;
            // K is set before the null check, so callers get 0 back through it when the table is
            // missing.
            K = 0.0;
            System.Data.DataTable userT = this.L.RQ.UserT3;
            if (userT == null)
            {
                return 0.0;
            }
            int rowNumber = 0;
            foreach (System.Data.DataRow dataRow in userT.Rows)
            {
                try
                {
                    // rowNumber is 1-based and is counted before anything can throw, so it matches
                    // the row's position even after skipped rows.
                    rowNumber++;
                    share = 1.0;
                    if (!dataRow.IsNull(DER.Z(5316)))
                    {
                        share = (double)dataRow[DER.Z(5316)] / 100.0;
                    }
                    if (share < 0.0)
                    {
                        share = 0.0;
                    }
                    else
                    {
                        if (this.XU(share, 0.0) || share > 1.0)
                        {
                            share = 1.0;
                        }
                    }
                    // WC is the default category, used for a null code or for any code other than
                    // the two tested.
                    uint mask = this.WC;
                    if (!dataRow.IsNull(DER.Z(5288)))
                    {
                        string code = (string)dataRow[DER.Z(5288)];
                        if (code.Equals(DER.Z(6990)))
                        {
                            mask = this.GC;
                        }
                        else
                        {
                            if (code.Equals(DER.Z(6997)))
                            {
                                mask = this.MC;
                            }
                        }
                    }
                    if (!dataRow.IsNull(DER.Z(3610)) || (Z & mask) != 0u)
                    {
                        taxPaid = 0.0;
                        if (!dataRow.IsNull(DER.Z(3610)))
                        {
                            taxPaid = (double)dataRow[DER.Z(3610)] * share;
                        }
                        if ((Z & mask) != 0u || !this.UJ(taxPaid, 0.0))
                        {
                            income = 0.0;
                            if (!dataRow.IsNull(DER.Z(3597)))
                            {
                                income += (double)dataRow[DER.Z(3597)] * share;
                            }
                            if (!dataRow.IsNull(DER.Z(3628)))
                            {
                                income += (double)dataRow[DER.Z(3628)] * share;
                            }
                            // A row with tax but with income that UJ accepts against zero is not
                            // summed. Instead VK is set to a message holding its row number, and
                            // any later such row replaces it.
                            if (this.UJ(income, 0.0) && !this.UJ(taxPaid, 0.0))
                            {
                                this.VK = string.Concat(new object[]
                                {
                                    DER.Z(15357),
                                    rowNumber,
                                    DER.Z(5285)
                                });
                            }
                            else if (income >= 1.0)
                            {
                                // Only rows with at least 1 of income add their tax and income;
                                // for example, income 0.5 adds nothing.
                                K += taxPaid;
                                total += income;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
            return total;
        }
        /// <summary>
        /// Same selection as BCK, over T5 with the share applied, but income is a single column
        /// that is assigned rather than added.
        /// </summary>
        protected double QCK(out double K, uint Z)
        {
            double total = 0.0;
            double share = 1.0;
            double taxPaid = 0.0;
            double income = 0.0;
            K = 0.0;
            int rowNumber = 0;
            System.Data.DataTable table = this.L.RQ.T5;
            if (table == null)
            {
                return 0.0;
            }
            foreach (System.Data.DataRow dataRow in table.Rows)
            {
                try
                {
                    rowNumber++;
                    share = 1.0;
                    if (!dataRow.IsNull(DER.Z(5316)))
                    {
                        share = (double)dataRow[DER.Z(5316)] / 100.0;
                    }
                    if (share < 0.0)
                    {
                        share = 0.0;
                    }
                    else
                    {
                        if (this.XU(share, 0.0) || share > 1.0)
                        {
                            share = 1.0;
                        }
                    }
                    uint mask = this.WC;
                    if (!dataRow.IsNull(DER.Z(5288)))
                    {
                        string code = (string)dataRow[DER.Z(5288)];
                        if (code.Equals(DER.Z(6990)))
                        {
                            mask = this.GC;
                        }
                        else
                        {
                            if (code.Equals(DER.Z(6997)))
                            {
                                mask = this.MC;
                            }
                        }
                    }
                    if (!dataRow.IsNull(DER.Z(3658)) || (Z & mask) != 0u)
                    {
                        taxPaid = 0.0;
                        if (!dataRow.IsNull(DER.Z(3658)))
                        {
                            taxPaid = (double)dataRow[DER.Z(3658)] * share;
                        }
                        if ((Z & mask) != 0u || !this.UJ(taxPaid, 0.0))
                        {
                            income = 0.0;
                            if (!dataRow.IsNull(DER.Z(3645)))
                            {
                                income = (double)dataRow[DER.Z(3645)] * share;
                            }
                            if (this.UJ(income, 0.0) && !this.UJ(taxPaid, 0.0))
                            {
                                this.VK = string.Concat(new object[]
                                {
                                    DER.Z(15364),
                                    rowNumber,
                                    DER.Z(5285)
                                });
                            }
                            else
                            {
                                if (income >= 1.0)
                                {
                                    K += taxPaid;
                                    total += income;
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
            return total;
        }
        /// <summary>
        /// Same pattern over UserT4PS, with no share column: amounts are taken at full value.
        /// </summary>
        protected double CCK(out double K, uint Z)
        {
            double total = 0.0;
            double taxPaid = 0.0;
            double income = 0.0;
            K = 0.0;
            int rowNumber = 0;
            System.Data.DataTable userT4PS = this.L.RQ.UserT4PS;
            if (userT4PS == null)
            {
                return 0.0;
            }
            foreach (System.Data.DataRow dataRow in userT4PS.Rows)
            {
                try
                {
                    rowNumber++;
                    uint mask = this.WC;
                    if (!dataRow.IsNull(DER.Z(5288)))
                    {
                        string code = (string)dataRow[DER.Z(5288)];
                        if (code.Equals(DER.Z(6990)))
                        {
                            mask = this.GC;
                        }
                        else
                        {
                            if (code.Equals(DER.Z(6997)))
                            {
                                mask = this.MC;
                            }
                        }
                    }
                    if (!dataRow.IsNull(DER.Z(3689)) || (Z & mask) != 0u)
                    {
                        taxPaid = 0.0;
                        if (!dataRow.IsNull(DER.Z(3689)))
                        {
                            taxPaid = (double)dataRow[DER.Z(3689)];
                        }
                        if ((Z & mask) != 0u || !this.UJ(taxPaid, 0.0))
                        {
                            income = 0.0;
                            if (!dataRow.IsNull(DER.Z(3676)))
                            {
                                income = (double)dataRow[DER.Z(3676)];
                            }
                            if (this.UJ(income, 0.0) && !this.UJ(taxPaid, 0.0))
                            {
                                this.VK = string.Concat(new object[]
                                {
                                    DER.Z(15371),
                                    rowNumber,
                                    DER.Z(5285)
                                });
                            }
                            else if (income >= 1.0)
                            {
                                K += taxPaid;
                                total += income;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
            return total;
        }
        /// <summary>
        /// Same pattern over T5013, also without a share; its tax and income columns are 1073 and
        /// 3711.
        /// </summary>
        protected double RCK(out double K, uint Z)
        {
            double total = 0.0;
            double taxPaid = 0.0;
            double income = 0.0;
            K = 0.0;
            int rowNumber = 0;
            System.Data.DataTable table = this.L.RQ.T5013;
            if (table == null)
            {
                return 0.0;
            }
            foreach (System.Data.DataRow dataRow in table.Rows)
            {
                try
                {
                    rowNumber++;
                    uint mask = this.WC;
                    if (!dataRow.IsNull(DER.Z(5288)))
                    {
                        string code = (string)dataRow[DER.Z(5288)];
                        if (code.Equals(DER.Z(6990)))
                        {
                            mask = this.GC;
                        }
                        else
                        {
                            if (code.Equals(DER.Z(6997)))
                            {
                                mask = this.MC;
                            }
                        }
                    }
                    if (!dataRow.IsNull(DER.Z(1073)) || (Z & mask) != 0u)
                    {
                        taxPaid = 0.0;
                        if (!dataRow.IsNull(DER.Z(1073)))
                        {
                            taxPaid = (double)dataRow[DER.Z(1073)];
                        }
                        if ((Z & mask) != 0u || !this.UJ(taxPaid, 0.0))
                        {
                            income = 0.0;
                            if (!dataRow.IsNull(DER.Z(3711)))
                            {
                                income = (double)dataRow[DER.Z(3711)];
                            }
                            if (this.UJ(income, 0.0) && !this.UJ(taxPaid, 0.0))
                            {
                                this.VK = string.Concat(new object[]
                                {
                                    DER.Z(10766),
                                    rowNumber,
                                    DER.Z(5285)
                                });
                            }
                            else if (income >= 1.0)
                            {
                                K += taxPaid;
                                total += income;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
            return total;
        }
        /// <summary>
        /// Totals a second pair of UserT3 columns, 4487 as tax and 4000 as income, with the share
        /// applied but no category mask: only rows whose tax gets false from UJ against zero are
        /// considered.
        /// </summary>
        private double DCK(out double K)
        {
            double total = 0.0;
            double share = 1.0;
            double taxPaid = 0.0;
            double income = 0.0;
            K = 0.0;
            System.Data.DataTable userT = this.L.RQ.UserT3;
            if (userT == null)
            {
                return 0.0;
            }
            int rowNumber = 0;
            foreach (System.Data.DataRow dataRow in userT.Rows)
            {
                try
                {
                    rowNumber++;
                    share = 1.0;
                    if (!dataRow.IsNull(DER.Z(5316)))
                    {
                        share = (double)dataRow[DER.Z(5316)] / 100.0;
                    }
                    if (share < 0.0)
                    {
                        share = 0.0;
                    }
                    else
                    {
                        if (this.XU(share, 0.0) || share > 1.0)
                        {
                            share = 1.0;
                        }
                    }
                    if (!dataRow.IsNull(DER.Z(4487)))
                    {
                        taxPaid = (double)dataRow[DER.Z(4487)] * share;
                        if (!this.UJ(taxPaid, 0.0))
                        {
                            income = 0.0;
                            if (!dataRow.IsNull(DER.Z(4000)))
                            {
                                income += (double)dataRow[DER.Z(4000)] * share;
                            }
                            if (this.UJ(income, 0.0))
                            {
                                this.VK = string.Concat(new object[]
                                {
                                    DER.Z(15357),
                                    rowNumber,
                                    DER.Z(5285)
                                });
                            }
                            else
                            {
                                if (income >= 1.0)
                                {
                                    K += taxPaid;
                                    total += income;
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
            return total;
        }
        /// <summary>
        /// Builds the WBQ row from two groups. The slip tables read through QCK, BCK, CCK and RCK,
        /// plus three manual pairs, give Q and C; DCK plus three other pairs give M and A. Each
        /// slip total has its tax limited by LU on its income and 0.15 before it joins. The row is
        /// then prorated against R and the KK amounts, and the results are copied back into KK.
        /// </summary>
        private void FCK()
        {
            ZenleRex.TaxEngine2014.TaxDataRep.WBQ value = this.L.RQ.T2209.Rows[this.U] as ZenleRex.TaxEngine2014.TaxDataRep.WBQ;
            if (value == null)
            {
                return;
            }
            double taxPaid = 0.0;
            double credit = 0.0;
            double income = 0.0;
            // The mask starts empty and gathers category bits from all four tables before any
            // reader runs, so a category flagged in one table widens the selection in every
            // reader.
            uint mask = 0u;
            this.ZCK(this.L.RQ.UserT3, DER.Z(3610), true, ref mask);
            this.ZCK(this.L.RQ.T5, DER.Z(3658), true, ref mask);
            this.ZCK(this.L.RQ.UserT4PS, DER.Z(3689), false, ref mask);
            this.ZCK(this.L.RQ.T5013, DER.Z(1073), false, ref mask);
            // VK is cleared so that any row message left after this call comes from this pass.
            this.VK = "";
            income = this.QCK(out taxPaid, mask);
            credit = taxPaid;
            V.HK = 0.0;
            // T5 tax beyond the LU amount is the excess. When it is over 1 and V.XC() or the XV
            // test allows, V.HK keeps it, credit drops to part, and income is reduced by it. V.PK
            // receives excess either way, even when it is 1 or less.
            double part = this.LU(income, 0.15);
            double excess = this.PU(credit, part);
            if (excess > 1.0)
            {
                if (V.XC() || !this.XV(V.IK))
                {
                    V.HK = excess;
                    credit = part;
                    income = this.PU(income, excess);
                }
            }
            V.PK = excess;
            // A positive V.TK reduces both credit and income by V.TK plus V.NK before the final
            // cap.
            if (V.TK > 0.0)
            {
                credit = this.PU(credit, V.TK + V.NK);
                income = this.PU(income, V.TK + V.NK);
            }
            if (credit > this.LU(income, 0.15))
            {
                credit = this.LU(income, 0.15);
            }
            // Each remaining reader's tax is capped at LU on its own income and 0.15 before it is
            // added, so one table's excess cannot raise another's limit.
            part = this.BCK(out taxPaid, mask);
            if (taxPaid > this.LU(part, 0.15))
            {
                taxPaid = this.LU(part, 0.15);
            }
            income += part;
            credit += taxPaid;
            part = this.CCK(out taxPaid, mask);
            if (taxPaid > this.LU(part, 0.15))
            {
                taxPaid = this.LU(part, 0.15);
            }
            income += part;
            credit += taxPaid;
            part = this.RCK(out taxPaid, mask);
            if (taxPaid > this.LU(part, 0.15))
            {
                taxPaid = this.LU(part, 0.15);
            }
            income += part;
            credit += taxPaid;
            // AK and EK keep the slip-only totals; Q and C below also include the manual pairs.
            value.AK = credit;
            value.EK = income;
            // Each manual pair is added only when its tax side gets false from UJ against zero;
            // otherwise its income side is ignored, even if non-zero.
            if (!this.UJ(value.TK, 0.0))
            {
                income += value.IK;
                credit += value.TK;
            }
            if (!this.UJ(value.JK, 0.0))
            {
                income += value.NK;
                credit += value.JK;
            }
            if (!this.UJ(value.XZ, 0.0))
            {
                income += value.VK;
                credit += value.XZ;
            }
            value.Q = credit;
            value.C = income;
            // The second group starts fresh from DCK.
            credit = 0.0;
            income = 0.0;
            income = this.DCK(out taxPaid);
            credit = taxPaid;
            if (!this.UJ(value.SZ, 0.0))
            {
                income += value.HZ;
                credit += value.SZ;
            }
            if (!this.UJ(value.TZ, 0.0))
            {
                income += value.IZ;
                credit += value.TZ;
            }
            if (!this.UJ(value.NZ, 0.0))
            {
                income += value.PZ;
                credit += value.NZ;
            }
            value.M = credit;
            value.A = income;
            // Only when JC matches is B rebuilt. HK, PK and UK are joined, each when non-empty and
            // its flag method returns false, with the DER.Z(15382) separator between parts.
            if (this.JC.Equals(DER.Z(3586)))
            {
                value.B = "";
                if (!value.VC())
                {
                    if (value.HK.Length != 0)
                    {
                        value.B += value.HK;
                    }
                }
                if (!value.CR())
                {
                    if (value.PK.Length != 0)
                    {
                        if (value.B.Length != 0)
                        {
                            value.B += DER.Z(15382);
                        }
                        value.B += value.PK;
                    }
                }
                if (!value.GR())
                {
                    if (value.UK.Length != 0)
                    {
                        if (value.B.Length != 0)
                        {
                            value.B += DER.Z(15382);
                        }
                        value.B += value.UK;
                    }
                }
            }
            // KRK is called before R is built, so the BK fields subtracted below are read after
            // that call.
            if (!this.UJ(BK.KK, this.HJ(this.L.RQ.T657P1, DER.Z(15387))))
            {
                this.KRK();
            }
            value.S = (value.R = V.YZ + this.HJ(this.L.RQ.T1206, DER.Z(13375)) - BK.B - BK.Q - BK.C - BK.O - BK.KK - BK.ZK - BK.RK - BK.YK - BK.FK - BK.GK);
            // D is the KK sum less ST and IT; N further down uses the same KK sum without them.
            value.D = KK.S + KK.D + KK.O - this.ST - this.IT;
            // C is capped at R, so the C/R ratio cannot exceed 1 when both are non-negative, and
            // an R of 0 or less gives O = 0 instead of dividing. Example: C 10000, R 50000 and D
            // 8000 give O 1600.
            if (value.C > value.R)
            {
                value.C = value.R;
            }
            if (value.R > 0.0)
            {
                value.O = value.C / value.R * value.D;
            }
            else
            {
                value.O = 0.0;
            }
            // W is the smaller of Q and O, and never above KK.S.
            value.W = ((value.Q < value.O) ? value.Q : value.O);
            if (value.W > KK.S)
            {
                value.W = KK.S;
            }
            value.N = KK.S + KK.D + KK.O;
            // A is prorated the same way, against S (equal to R) and N. Example: A 5000, S 50000
            // and N 9000 give L 900.
            if (value.A > value.S)
            {
                value.A = value.S;
            }
            if (value.S > 0.0)
            {
                value.L = value.A / value.S * value.N;
            }
            else
            {
                value.L = 0.0;
            }
            value.V = value.L + value.U;
            value.XK = value.U + value.N;
            value.KK = value.W;
            value.ZK = this.PU(value.XK, value.KK);
            // BK is the smaller of M, V and ZK; QK adds W to it and is again capped at KK.S.
            value.BK = ((value.M < value.V) ? value.M : value.V);
            if (value.ZK < value.BK)
            {
                value.BK = value.ZK;
            }
            value.QK = value.W + value.BK;
            if (value.QK > KK.S)
            {
                value.QK = KK.S;
            }
            // The results are copied into KK: combined tax Q + M, combined income C + A, the final
            // QK, and R.
            KK.AK = value.Q + value.M;
            KK.HK = value.C + value.A;
            KK.TK = value.QK;
            KK.PK = value.R;
        }
        /// <summary>
        /// A second pass on the WBQ row that FCK filled, reading its Q, W, C and R, so FCK must
        /// have run on the same row first. K is the amount prorated by C over R.
        /// </summary>
        protected void YCK(double K)
        {
            ZenleRex.TaxEngine2014.TaxDataRep.WBQ value = this.L.RQ.T2209.Rows[this.U] as ZenleRex.TaxEngine2014.TaxDataRep.WBQ;
            if (value == null)
            {
                return;
            }
            value.CK = value.Q;
            // RK comes from T691 when TJ accepts its first HJ amount, and from W otherwise.
            if (this.TJ(this.HJ(this.L.RQ.T691, DER.Z(5560))))
            {
                value.RK = this.HJ(this.L.RQ.T691, DER.Z(15404));
            }
            else
            {
                value.RK = value.W;
            }
            value.DK = this.PU(value.CK, value.RK);
            value.YK = value.C;
            value.WK = value.R;
            value.GK = K;
            // An R of 0 or less gives FK = 0. Example: C 10000, R 50000 and K 3000 give FK 600; MK
            // is then DK limited to 600.
            if (value.WK > 0.0)
            {
                value.FK = value.YK / value.WK * value.GK;
            }
            else
            {
                value.FK = 0.0;
            }
            value.MK = value.DK;
            if (value.MK > value.FK)
            {
                value.MK = value.FK;
            }
        }
        /// <summary>
        /// Fills the AZQ row: B from CQ, C from the T4 total of one column, R as Q plus C, and O
        /// from R and D through PU.
        /// </summary>
        protected void OCK()
        {
            ZenleRex.TaxEngine2014.TaxDataRep.AZQ value = this.L.RQ.T1212.Rows[this.U] as ZenleRex.TaxEngine2014.TaxDataRep.AZQ;
            if (value == null)
            {
                return;
            }
            value.B = this.CQ;
            value.C = this.EU(this.L.RQ.T4, DER.Z(15411));
            value.R = value.Q + value.C;
            value.O = this.PU(value.R, value.D);
        }
        /// <summary>
        /// Fills the HZQ row by narrowing a limit in steps, then passes BK plus O to V.GK.
        /// </summary>
        protected void WCK()
        {
            ZenleRex.TaxEngine2014.TaxDataRep.HZQ value = this.L.RQ.T1223.Rows[this.U] as ZenleRex.TaxEngine2014.TaxDataRep.HZQ;
            if (value == null)
            {
                return;
            }
            // L is the larger of one third of M and 1000 per unit of S, the latter capped at
            // 10000. Example: M 9000 and S 4 give A 3000 and N 4000, so L is 4000; an S of 15
            // gives N 10000.
            value.A = value.M / 3.0;
            value.N = 1000.0 * value.S;
            if (value.N > 10000.0)
            {
                value.N = 10000.0;
            }
            value.L = value.A;
            if (value.L < value.N)
            {
                value.L = value.N;
            }
            value.XK = this.PU(value.U, value.V);
            // KK is L limited by XK, ZK is U limited by KK, and BK is M limited by ZK, so BK never
            // exceeds any of L, XK, U or M.
            value.KK = value.L;
            if (value.KK > value.XK)
            {
                value.KK = value.XK;
            }
            value.ZK = value.U;
            if (value.ZK > value.KK)
            {
                value.ZK = value.KK;
            }
            value.BK = value.M;
            if (value.BK > value.ZK)
            {
                value.BK = value.ZK;
            }
            V.GK = value.BK + value.O;
        }
        /// <summary>
        /// Sets JQ values on T1032 columns of L and KZK according to XV flags on the UKQ row and
        /// the QK.IK code; it does nothing when the row is missing or L.UZ is false.
        /// </summary>
        protected void GCK()
        {
            ZenleRex.TaxEngine2014.TaxDataRep.UKQ value = this.L.RQ.T1032.Rows[this.U] as ZenleRex.TaxEngine2014.TaxDataRep.UKQ;
            if (value == null)
            {
                return;
            }
            if (!this.L.UZ)
            {
                return;
            }
            // Leaves early when the 4288 flag is clear or QK.IK matches none of the three codes;
            // the third code also needs the SJ value on AK to equal DER.Z(390). In that case,
            // column 4343 on both objects and column 4288 on KZK get DER.Z(12938).
            if (!this.XV(value, DER.Z(4288)) || (!QK.IK.Equals(DER.Z(366)) && !QK.IK.Equals(DER.Z(369)) && (!QK.IK.Equals(DER.Z(372)) || !this.SJ(AK, DER.Z(1040)).Equals(DER.Z(390)))))
            {
                this.L.JQ(this.L.RQ.T1032, DER.Z(4343), DER.Z(12938));
                this.KZK.JQ(this.KZK.RQ.T1032, DER.Z(4288), DER.Z(12938));
                this.KZK.JQ(this.KZK.RQ.T1032, DER.Z(4343), DER.Z(12938));
                return;
            }
            if (this.XV(value, DER.Z(4288)))
            {
                // Column 4343 gets DER.Z(12938) when its flag is set and DER.Z(3044) when it is
                // clear.
                this.KZK.JQ(this.KZK.RQ.T1032, DER.Z(4288), DER.Z(3044));
                if (this.XV(value, DER.Z(4343)))
                {
                    this.KZK.JQ(this.KZK.RQ.T1032, DER.Z(4343), DER.Z(12938));
                }
                else
                {
                    this.KZK.JQ(this.KZK.RQ.T1032, DER.Z(4343), DER.Z(3044));
                }
            }
            // Column 15424 follows the opposite pairing: a set flag gives DER.Z(3044), and a clear
            // one gives DER.Z(12938).
            if (this.XV(value, DER.Z(15424)))
            {
                this.KZK.JQ(this.KZK.RQ.T1032, DER.Z(15424), DER.Z(3044));
                return;
            }
            this.KZK.JQ(this.KZK.RQ.T1032, DER.Z(15424), DER.Z(12938));
        }
    }
}
