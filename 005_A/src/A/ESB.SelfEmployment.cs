/*
 * Computes the self-employment figures and adds validation messages. QAK reads the TP_L row at
 * index U, sums qualifying wage rows and the per-slip amounts from the RL-1 and T4 tables paired
 * by row index, and fills a chain of ED fields in which each value builds on earlier ones. RAK
 * fills the first TP_S row and, unless L.CQ is set, caps U, V, XK and KK in turn against L. YAK
 * fills MD from RL8 and FD values and writes FD.TD back. DAK and OAK append messages to the passed
 * collection, and CAK and FAK are flags over the same rows.
 */
using System;
using System.Data;
using ZenleRex;
using ZenleRex.TaxEngine2014;

namespace A
{
    public partial class ESB : MSB
    {
        // -------------------------------------------------------------------------------------
        private void QAK()
        {
            // Obtain Query Record: Tax Self-employment.

            TaxQCDataRep.TXR taxRecord = (TaxQCDataRep.TXR)this.CD.TP_L.Rows[this.U];
            ED.Q = taxRecord.KK;
            // Negative values are clamped to zero, so only zero or a positive amount reaches the
            // OM comparison below.
            if (ED.Q < 0) ED.Q = 0;

            if (ED.Q > 0 && (ED.Q < OM))
                ED.B = DER.Z(390);
            else
                ED.B = DER.Z(391);

            // Wages & Salaries.
            DataTable wages = L.YQ(DER.Z(1068));
            double wagesTotal = 0;
            if (wages != null)
            {
                // A row counts when its flag column is null or its GU text differs from the given
                // string; a row with a null amount adds nothing, so three rows with one matching
                // flag sum only the other two.
                for (int i = 0; i < wages.Rows.Count; i++)
                    if (wages.Rows[i].IsNull(wages.Columns[DER.Z(5166)]) || !GU(wages.Rows[i][DER.Z(5166)].ToString()).Equals(DER.Z(1097)))
                    {
                        if (!wages.Rows[i].IsNull(wages.Columns[DER.Z(4422)]))
                            wagesTotal += Convert.ToDouble(wages.Rows[i][DER.Z(4422)]);
                    }
            }
            ED.V = wagesTotal;

            ED.KK = ED.V + ED.XK;
            ED.ZK = HM;

            double employeeContributions = 0;
            DataTable rl1 = L.RQ.RL1;
            DataTable t4 = L.RQ.T4;
            // Both tables must exist, and rows are paired by index up to the shorter table, so any
            // extra rows in the longer table are ignored.
            if (rl1 != null && t4 != null)
            {
                for (int i = 0; i < t4.Rows.Count && i < rl1.Rows.Count; i++)
                {
                    // An exception while reading a pair ends that pair's contribution and the loop
                    // goes on to the next index.
                    try
                    {
                        // For a row that is not excluded, only the first usable amount is added:
                        // the RL-1 first column, then the T4 column, then the RL-1 second column;
                        // each continue stops a second amount being added for the same row.
                        bool excluded = XV(t4.Rows[i], DER.Z(15247));
                        // RL-1 slip.
                        if (!excluded && !rl1.Rows[i].IsNull(rl1.Columns[DER.Z(1152)]))
                            if (!JJ(Convert.ToDouble(rl1.Rows[i][DER.Z(1152)])))
                            {
                                employeeContributions += Convert.ToDouble(rl1.Rows[i][DER.Z(1152)]);
                                continue;
                            }

                        // T4 slip.
                        if (!excluded)
                        {
                            if (!t4.Rows[i].IsNull(t4.Columns[DER.Z(5968)]))
                                if (!JJ(Convert.ToDouble(t4.Rows[i][DER.Z(5968)])))
                                {
                                    employeeContributions += Convert.ToDouble(t4.Rows[i][DER.Z(5968)]);
                                    continue;
                                }
                        }

                        if (!excluded && !rl1.Rows[i].IsNull(rl1.Columns[DER.Z(4925)]))
                            if (!JJ(Convert.ToDouble(rl1.Rows[i][DER.Z(4925)])))
                                employeeContributions += Convert.ToDouble(rl1.Rows[i][DER.Z(4925)]);
                    }
                    catch (Exception) { }
                }
            }
            ED.BK = employeeContributions;

            ED.CK = PU(ED.ZK, ED.BK);

            // RK takes the smaller of KK and CK.
            if (ED.KK < ED.CK) ED.RK = ED.KK;
            else ED.RK = ED.CK;

            // DK is nonzero only when KK plus BK reaches OM; below that threshold it is forced to
            // 0.
            if ((ED.KK + ED.BK) >= OM) ED.DK = LU(ED.RK, SM);
            else ED.DK = 0;

            ED.FK = ZK.ZK;
            ED.YK = ZK.CK;
            ED.WK = PU(ED.FK, ED.YK);
            ED.GK = PU(ED.DK, ED.WK);

            ED.C = taxRecord.DK;

            ED.R = ED.Q + ED.C;

            ED.D = WM;

            ED.O = EU(DER.Z(4907), DER.Z(1152));
            // When the first RL8 column gives a JJ value, O falls back to the second column.
            if (JJ(ED.O)) ED.O = EU(DER.Z(4907), DER.Z(4925));

            ED.M = ED.KK;

            ED.A = ED.O + ED.M;

            ED.S = PU(ED.D, ED.A);

            ED.W = 0;
            bool useCredit = false;
            // N takes the smaller of R and S, and the credit path is chosen only when R does not
            // exceed S and TJ holds for C.
            if (ED.R > ED.S)
            {
                ED.N = ED.S;
            }
            else
            {
                ED.N = ED.R;
                if (TJ(ED.C))
                    useCredit = true;
            }

            if ((ED.R + ED.A) >= OM) ED.L = LU(ED.N, GM);
            else ED.L = 0;

            // When ZU holds for L against EM, L is replaced by EM.
            if (ZU(ED.L, EM)) ED.L = EM;

            if (useCredit)
                ED.U = LU(LU(PU(ED.N, ED.C), GM), AM);
            else
                ED.U = LU(ED.L, AM);

            // Amounts of 0.02 or less, such as 0.015, become 0, and W then copies O only if TJ
            // still holds for U.
            if (ED.U <= .02) ED.U = 0;

            if (TJ(ED.U))
                ED.W = ED.O;
            else
                ED.W = 0;
        }

        public bool CAK
        {
            get
            {
                // True when TJ holds for the first column alone, or for the sum of the other four
                // columns.
                if ((TJ(HJ(CD.TP_S, DER.Z(3658)))) ||
                     (TJ(HJ(CD.TP_S, DER.Z(7610)) + HJ(CD.TP_S, DER.Z(26628)) + HJ(CD.TP_S, DER.Z(26711)) + HJ(CD.TP_S, DER.Z(26728)))))
                    return true;
                return false;
            }
        }

        private void RAK()
        {
            // Self-Employment.
            TaxQCDataRep.KKR row = (TaxQCDataRep.KKR)CD.TP_S.Rows[0];

            row.B = IM;
            row.FK = PM;
            row.Q = EU(CD.RL8, DER.Z(4925));
            // When ZU holds for Q against TM, Q is replaced by TM.
            if (ZU(row.Q, TM)) row.Q = TM;

            if (TJ(row.Q))
                row.C = row.B + row.Q;
            else
                row.C = 0;

            // For an eight-character FK such as "19850715", characters 4 and 5 give "07", so WK is
            // FK times 7; in every other case the three fields are cleared.
            if (OJ() == 18 && !QK.YC() && QK.FK.Length == 8)
            {
                row.YK = QK.FK.Substring(4, 2); // DOB Month.
                row.WK = row.FK * Convert.ToInt32(row.YK);
                row.R = row.WK;
            }
            else
            {
                row.YK = "";
                row.WK = 0;
                row.R = 0;
            }

            row.W = LU(row.O, 5);

            row.D = FD.AR;

            row.M = row.R + row.D + row.W;

            row.A = PU(row.C, row.M);

            row.S = FD.MR;
            row.N = LU(row.S, .8);
            row.L = PU(row.A, row.N);

            // Each cap uses the running total of the fields before it, so the order U, V, XK, KK
            // decides which field is reduced first. The caps are skipped entirely when L.CQ is
            // set.
            if (!L.CQ)
            {
                if (row.U > row.L)
                    row.U = row.L;
                if (row.U + row.V > row.L)
                    row.V = PU(row.L, row.U);
                if (row.U + row.V + row.XK > row.L)
                    row.XK = PU(row.L, row.U + row.V);
                if (row.U + row.V + row.XK + row.KK > row.L)
                    row.KK = PU(row.L, (row.U + row.V + row.XK));
            }
        }

        private void DAK(System.Collections.Specialized.StringCollection K)
        {
            TaxQCDataRep.KKR row = (TaxQCDataRep.KKR)CD.TP_S.Rows[0];

            // Check Overlimit.
            if (row.U + row.V > row.L)
                K.Add(WPC.W(YPC.GL));
        }

        public bool FAK
        {
            get
            {
                // True when TJ holds for any one of the six MD fields.
                if ((TJ(MD.D)) ||
                     (TJ(MD.W)) ||
                     (TJ(MD.V)) ||
                     (TJ(MD.ZK)) ||
                     (TJ(MD.HK)) ||
                     (TJ(MD.AK)))
                    return true;
                return false;
            }
        }

        private void YAK()
        {
            MD.M = EU(CD.RL8, DER.Z(23707));
            // Amounts below 100.01, such as 100, are treated as 0.
            if (MD.M < 100.01) MD.M = 0;
            MD.CK = MD.M;
            MD.RK = LU(MD.CK, NM);
            MD.DK = MD.QK + MD.RK;
            MD.FK = FD.VD;
            MD.YK = FD.HR + FD.IR + FD.NR + FD.JR + FD.QD + FD.RD + FD.DD;
            MD.WK = LU(MD.YK, LM);
            MD.GK = FD.WD + FD.GD + FD.MD + FD.SD;
            MD.MK = MD.WK + MD.GK;
            MD.EK = PU(MD.FK, MD.MK);
            MD.AK = PU(MD.DK, MD.EK);

            // HK is brought down to AK when it is larger.
            if (MD.HK > MD.AK) MD.HK = MD.AK;

            MD.R = LU(MD.B, LM);
            // When the XV check is false, D is replaced by R; otherwise the entered D is kept but
            // limited to R. V below follows the same rule against U.
            if (!XV((System.Data.DataRow)MD, DER.Z(26745)))
                MD.D = MD.R;
            if (MD.D > MD.R)
                MD.D = MD.R;
            MD.O = PU(MD.R, MD.D);

            MD.W = LU(MD.O, 5);

            MD.A = 0;

            MD.A = LU(MD.HK, 12.5);
            MD.S = PU(MD.M, MD.A);

            MD.L = MD.S + MD.N;
            MD.U = LU(MD.L, .08);
            if (!XV((System.Data.DataRow)MD, DER.Z(26760)))
                MD.V = MD.U;
            if (MD.V > MD.U)
                MD.V = MD.U;
            MD.XK = PU(MD.U, MD.V);
            MD.ZK = LU(MD.XK, 12.5);

            // D and V are the two values written back to FD, through TD.
            FD.TD = MD.D + MD.V;

            // When NJ holds for HK, the four copied fields are zeroed; otherwise they mirror CK,
            // YK, GK and AK.
            if (NJ(MD.HK))
            {
                MD.TK = 0;
                MD.PK = 0;
                MD.NK = 0;
                MD.JK = 0;
            }
            else
            {
                MD.TK = MD.CK;
                MD.PK = MD.YK;
                MD.NK = MD.GK;
                MD.JK = MD.AK;
            }
        }

        private void OAK(System.Collections.Specialized.StringCollection K)
        {
            // Messages are added only when TJ holds for HK: UN when HK is above AK, and VN when
            // any of the three MD checks holds or any of the three strings is empty.
            if (TJ(MD.HK))
            {
                if (MD.HK > MD.AK)
                    K.Add(WPC.W(YPC.UN));

                if (MD.CC() || MD.KC() || MD.FC() ||
                    (MD.VK.Length == 0 || MD.UK.Length == 0 || MD.XZ.Length == 0))
                    K.Add(WPC.W(YPC.VN));
            }
        }

        // -------------------------------------------------------------------------------------
    }
}
