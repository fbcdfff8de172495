/*
 * Recomputes values that depend on the current record after edits, writing results into the
 * record's fields and into other tables. MP is the per-change entry point: K names the changed
 * column and decides which follow-up steps run, with GT called for some columns. XDK totals seven
 * sets of detail rows into the form row at index U. ZDK copies selected columns from one table
 * into another, row by row at matching indexes. BDK and QDK bracket a batch: BDK sets XR and
 * creates a fresh KR collection, and QDK clears XR and then calls GT or runs CDK for each entry in
 * KR, so QDK depends on BDK having run first.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.Specialized;

using SeriousBit.Licensing;
using NativeDatabase;

using Microsoft.Win32;

using ZenleRex.TaxEngine2014.TaxDataRep;

#pragma warning disable 1591

namespace A
{
    public abstract partial class YSB : FSB
    {
        /// <summary>
        /// Order matters here because later steps read fields that earlier steps write: V is stored
        /// before the U prefix is added, N is stored after the prefix, and L is stored after the ZK
        /// and BK suffixes. K is only ever compared with column names to pick optional steps.
        /// </summary>
        protected virtual void MP(string K)
        {
            VU();
            if (this.WI.Equals(DER.Z(789)))
            {
                string text = this.SJ((System.Data.DataRow)this.QK, DER.Z(829));
                if (text.Length > 0)
                {
                    // The lookup set is built once and kept in the static CER.A, so every instance
                    // shares it. Only whether text is a key decides the branch; the mapped numbers
                    // 0 to 10 are not read.
                    if (CER.A == null)
                    {
                        Dictionary<string, int> knownValues = new Dictionary<string, int>(11);
                        knownValues.Add(DER.Z(6373), 0);
                        knownValues.Add(DER.Z(6384), 1);
                        knownValues.Add(DER.Z(6395), 2);
                        knownValues.Add(DER.Z(6406), 3);
                        knownValues.Add(DER.Z(6417), 4);
                        knownValues.Add(DER.Z(6428), 5);
                        knownValues.Add(DER.Z(6439), 6);
                        knownValues.Add(DER.Z(6450), 7);
                        knownValues.Add(DER.Z(6461), 8);
                        knownValues.Add(DER.Z(6472), 9);
                        knownValues.Add(DER.Z(6483), 10);
                        CER.A = knownValues;
                    }
                    int index;
                    // A known value sets LZ unless K is one particular column. An unknown value
                    // clears NZ and reports DPC.B / YPC.BZ through L.ER.
                    if (CER.A.TryGetValue(text, out index))
                    {
                        if (!K.Equals(DER.Z(816)))
                        {
                            this.QK.LZ = DER.Z(390);
                        }
                    }
                    else
                    {
                        this.QK.NZ = "";
                        this.L.ER(DPC.B, YPC.BZ);
                    }
                }
                this.L.TQ(DER.Z(16349));
            }
            // C is rebuilt from B, a separator and the value SJ reads from the record's own row.
            this.QK.C = this.QK.B + DER.Z(116) + this.SJ((System.Data.DataRow)this.QK, DER.Z(16358));
            if (this.QK.MQ())
            {
                this.QK.V = "";
            }
            if (this.QK.CQ())
            {
                this.QK.S = "";
            }
            // Parts whose check method returns true or which are empty are skipped. With A="a",
            // M="m" and S="s", text2 becomes "a", then the Z(219) separator, then "m", then the
            // Z(116) separator, then "s". That value goes to V.
            string text2 = "";
            if (!this.QK.BQ() && this.QK.A.Length > 0)
            {
                text2 = text2 + this.QK.A + DER.Z(219);
            }
            if (!this.QK.KQ() && this.QK.M.Length > 0)
            {
                text2 = text2 + this.QK.M + DER.Z(116);
            }
            text2 += this.QK.S;
            this.QK.V = text2;
            if (!this.QK.WQ() && this.QK.U.Length != 0)
            {
                // The U prefix goes in front of what is already in text2, so V keeps the version
                // without U.
                text2 = DER.Z(16373) + this.QK.U + DER.Z(116) + text2;
            }
            // N is trimmed and holds the U prefix but neither suffix. L, set below, is untrimmed
            // and adds ZK and then BK, each after a Z(116) separator.
            this.QK.N = text2.Trim();
            if (!this.QK.TQ() && this.QK.ZK.Length != 0)
            {
                text2 = text2 + DER.Z(116) + this.QK.ZK;
            }
            if (!this.QK.LQ() && this.QK.BK.Length != 0)
            {
                text2 = text2 + DER.Z(116) + this.QK.BK;
            }
            this.QK.L = text2;
            // Runs only for one WI value. It builds a line from S, then the normalised XK, then
            // KK, and hands it to L.JQ.
            if (this.WI.Equals(DER.Z(1097)))
            {
                string text3 = this.QK.S;
                if (!this.QK.AQ() && this.QK.XK.Length != 0)
                {
                    string text4 = this.NV(this.QK.XK);
                    // The prefix is added only when the upper-cased NV result holds none of the
                    // three markers. NGR.D decides which of the two prefixes is used.
                    if (!text4.ToUpper().Contains(DER.Z(433)) && !text4.ToUpper().Contains(DER.Z(440)) && !text4.ToUpper().Contains(DER.Z(6699)))
                    {
                        if (this.NGR.D == YGR.Z)
                        {
                            text4 = DER.Z(445) + text4;
                        }
                        else
                        {
                            text4 = DER.Z(452) + text4;
                        }
                    }
                    // This separator is added even when S is empty, so the line can start with it.
                    text3 = text3 + DER.Z(15382) + text4;
                }
                if (!this.QK.SQ() && this.QK.KK.Length != 0)
                {
                    // The KK separator is dropped when text3 is still empty. With S="" and no XK,
                    // KK="k" gives "k". With S="s" it gives "s", the separator, then "k".
                    string text5 = DER.Z(15382);
                    if (text3.Length == 0)
                    {
                        text5 = "";
                    }
                    text3 = text3 + text5 + this.QK.KK;
                }
                this.L.JQ(DER.Z(15108), DER.Z(16382), text3);
            }
            // All the KZK work needs L.UZ set and both KZK and KZK.RQ present.
            if (this.L.UZ && this.KZK != null && this.KZK.RQ != null)
            {
                if (!this.QK.ND() && this.QK.MZ.Equals(DER.Z(12036)) && this.KZK.UC(this.KZK.RQ.UserInfo, DER.Z(12360)).Equals(DER.Z(12036)))
                {
                    this.KZK.JQ(DER.Z(799), DER.Z(12360), DER.Z(16395));
                }
                if (this.TJ(this.CK.N) && this.TJ(this.QK.QZ))
                {
                    // L.HQ is forced to true only for the UJ comparison. The saved value is put
                    // back afterwards, so the setting the rest of the code sees stays unchanged.
                    bool hq = this.L.HQ;
                    this.L.HQ = true;
                    // CK.N is reset to 0.0 only when UJ reports that it does not match 0.0.
                    if (!this.UJ(this.CK.N, 0.0))
                    {
                        this.CK.N = 0.0;
                    }
                    this.L.HQ = hq;
                    this.L.ER(DPC.B, YPC.HF);
                }
                // Once the checks above have run, QZ is copied into KZK's UserIncome table.
                this.KZK.JQ(this.KZK.RQ.UserIncome, DER.Z(13647), this.QK.QZ);
            }
            // A change to any of these spouse columns, or to two further named columns, triggers
            // GT.
            if (K.Equals(this.L.RQ.UserInfo.SpouceNetIncomeColumn.ColumnName) || (K.Equals(this.L.RQ.UserInfo.SpouceUCCBColumn.ColumnName) || K.Equals(this.L.RQ.UserInfo.SpouceUCCRColumn.ColumnName) || K.Equals(this.L.RQ.UserInfo.SpouceRDSPIColumn.ColumnName) || K.Equals(this.L.RQ.UserInfo.SpouceRDSPRColumn.ColumnName) || K.Equals(DER.Z(7583)) || K.Equals(DER.Z(3047))))
            {
                this.GT();
            }
            if (!this.QK.HD() && !this.QK.WZ.Equals(DER.Z(702)))
            {
                this.QK.GZ = "";
            }
            if ((int)this.NGR.HK != 0)
            {
                this.JRK();
            }
            // When JU is false and either amount passes TJ, both amounts are zeroed together,
            // never just one.
            if (!this.JU && (this.TJ(this.QK.QZ) || this.TJ(this.QK.CZ)))
            {
                this.QK.QZ = 0.0;
                this.QK.CZ = 0.0;
            }
            // A 10-character YK is split 3/3/4. For example, "1234567890" gives UK="123", VK="456"
            // and XZ="7890". WK is used only when YK fails its check or is not 10 characters long.
            // If neither qualifies, the ZK fields are left as they were.
            if (!this.QK.WC() && this.QK.YK.Length == 10)
            {
                this.ZK.UK = this.QK.YK.Substring(0, 3);
                this.ZK.VK = this.QK.YK.Substring(3, 3);
                this.ZK.XZ = this.QK.YK.Substring(6, 4);
            }
            else
            {
                if (!this.QK.MC() && this.QK.WK.Length == 10)
                {
                    this.ZK.UK = this.QK.WK.Substring(0, 3);
                    this.ZK.VK = this.QK.WK.Substring(3, 3);
                    this.ZK.XZ = this.QK.WK.Substring(6, 4);
                }
            }
            if (K.Equals(DER.Z(12360)))
            {
                this.GT();
            }
        }

        /// <summary>
        /// For each detail table, values are summed only from rows whose check method returns
        /// false. The flag is 0 when every sum passes UJ against 0.0 and 1 otherwise. Each total is
        /// four form fields plus the matching detail sum. For example, QK=10, CK=0, RK=5, DK=0 and
        /// detail D values adding up to 20 give FK=35.
        /// </summary>
        private void XDK()
        {
            // The target is the T1135 row at index U, and every total below is written into it.
            VKQ form = this.L.RQ.T1135.Rows[U] as VKQ;
            double num = 0.0;
            double num2 = 0.0;
            double num3 = 0.0;
            double num4 = 0.0;
            foreach (DataRow item in this.L.RQ.T1135_AT1.Rows)
            {
                XZQ detail = (XZQ)item;
                if (!detail.ZK())
                {
                    num += detail.D;
                }
                if (!detail.QK())
                {
                    num2 += detail.O;
                }
            }
            form.AK = ((this.UJ(num, 0.0) && this.UJ(num2, 0.0)) ? 0 : 1);
            form.FK = form.QK + form.CK + form.RK + form.DK + num;
            form.EK = form.YK + form.WK + form.GK + form.MK + num2;
            // The chained assignment resets all four accumulators, so sums from one table never
            // carry into the next. num4 is only added to for T1135_AT4.
            num4 = num3 = (num2 = (num = 0.0));
            foreach (DataRow item in this.L.RQ.T1135_AT2.Rows)
            {
                KZQ detail = (KZQ)item;
                if (!detail.BK())
                {
                    num += detail.D;
                }
                if (!detail.CK())
                {
                    num2 += detail.O;
                }
                if (!detail.DK())
                {
                    num3 += detail.W;
                }
            }
            form.PZ = ((this.UJ(num, 0.0) && this.UJ(num2, 0.0) && this.UJ(num3, 0.0)) ? 0 : 1);
            form.YZ = form.CZ + form.RZ + form.DZ + form.FZ + num;
            form.EZ = form.OZ + form.WZ + form.GZ + form.MZ + num2;
            form.TZ = form.AZ + form.HZ + form.SZ + form.IZ + num3;
            num4 = num3 = (num2 = (num = 0.0));
            foreach (DataRow item in this.L.RQ.T1135_AT3.Rows)
            {
                ZZQ detail = (ZZQ)item;
                if (!detail.BK())
                {
                    num += detail.D;
                }
                if (!detail.CK())
                {
                    num2 += detail.O;
                }
                if (!detail.DK())
                {
                    num3 += detail.W;
                }
            }
            form.XQ = ((this.UJ(num, 0.0) && this.UJ(num2, 0.0) && this.UJ(num3, 0.0)) ? 0 : 1);
            form.WB = form.DB + form.FB + form.YB + form.OB + num;
            form.IB = form.GB + form.EB + form.HB + form.SB + num2;
            form.VB = form.TB + form.PB + form.JB + form.UB + num3;
            num4 = num3 = (num2 = (num = 0.0));
            // T1135_AT4 rows are enumerated as object and cast straight to BZQ. This table alone
            // feeds four sums, so its flag and totals cover four columns.
            foreach (object item in this.L.RQ.T1135_AT4.Rows)
            {
                BZQ detail = (BZQ)item;
                if (!detail.QK())
                {
                    num += detail.D;
                }
                if (!detail.RK())
                {
                    num2 += detail.O;
                }
                if (!detail.FK())
                {
                    num3 += detail.W;
                }
                if (!detail.WK())
                {
                    num4 += detail.M;
                }
            }
            form.WC = ((this.UJ(num, 0.0) && this.UJ(num2, 0.0) && this.UJ(num3, 0.0) && this.UJ(num4, 0.0)) ? 0 : 1);
            form.SQ = form.MQ + form.EQ + form.AQ + form.HQ + num;
            form.JQ = form.IQ + form.TQ + form.NQ + form.LQ + num2;
            form.ZC = form.UQ + form.VQ + form.XC + form.KC + num3;
            form.OC = form.CC + form.DC + form.FC + form.YC + num4;
            num4 = num3 = (num2 = (num = 0.0));
            foreach (DataRow item in this.L.RQ.T1135_AT5.Rows)
            {
                QZQ detail = (QZQ)item;
                if (!detail.BK())
                {
                    num += detail.D;
                }
                if (!detail.CK())
                {
                    num2 += detail.O;
                }
                if (!detail.DK())
                {
                    num3 += detail.W;
                }
            }
            form.NR = ((this.UJ(num, 0.0) && this.UJ(num2, 0.0) && this.UJ(num3, 0.0)) ? 0 : 1);
            form.DR = form.ZR + form.BR + form.QR + form.CR + num;
            form.GR = form.FR + form.YR + form.OR + form.WR + num2;
            form.IR = form.MR + form.ER + form.AR + form.HR + num3;
            num4 = num3 = (num2 = (num = 0.0));
            foreach (DataRow item in this.L.RQ.T1135_AT6.Rows)
            {
                CZQ detail = (CZQ)item;
                if (!detail.BK())
                {
                    num += detail.D;
                }
                if (!detail.CK())
                {
                    num2 += detail.O;
                }
                if (!detail.DK())
                {
                    num3 += detail.W;
                }
            }
            form.XF = ((this.UJ(num, 0.0) && this.UJ(num2, 0.0) && this.UJ(num3, 0.0)) ? 0 : 1);
            form.MD = form.YD + form.OD + form.WD + form.GD + num;
            form.TD = form.ED + form.AD + form.HD + form.SD + num2;
            form.VD = form.PD + form.ND + form.JD + form.UD + num3;
            num4 = num3 = (num2 = (num = 0.0));
            foreach (DataRow item in this.L.RQ.T1135_AT7.Rows)
            {
                RZQ detail = (RZQ)item;
                if (!detail.BK())
                {
                    num += detail.D;
                }
                if (!detail.CK())
                {
                    num2 += detail.O;
                }
                if (!detail.DK())
                {
                    num3 += detail.W;
                }
            }
            form.CY = ((this.UJ(num, 0.0) && this.UJ(num2, 0.0) && this.UJ(num3, 0.0)) ? 0 : 1);
            form.IF = form.MF + form.AF + form.HF + form.SF + num;
            form.VF = form.TF + form.PF + form.JF + form.UF + num2;
            form.QY = form.XY + form.KY + form.ZY + form.BY + num3;
        }

        /// <summary>
        /// Applies the static copy to this instance's L, using its WI as the filter value.
        /// </summary>
        private void KDK()
        {
            A.YSB.ZDK(this.L, this.WI);
        }

        /// <summary>
        /// Static so it can run against any RMR. It fetches three tables by name and does nothing
        /// when the first or third table is missing.
        /// </summary>
        public static void ZDK(RMR K, string Z)
        {
            DataTable dataTable = K.YQ(DER.Z(1068));
            DataTable dataTable2 = K.YQ(DER.Z(3961));
            DataTable dataTable3 = K.YQ(DER.Z(4907));
            if (dataTable == null || dataTable3 == null)
            {
                return;
            }
            // The row count is the larger of the first two tables' counts. Indexes past the end of
            // the first table therefore throw inside the try.
            int num = dataTable.Rows.Count;
            if (num < dataTable2.Rows.Count)
            {
                num = dataTable2.Rows.Count;
            }
            for (int i = 0; i < num; i++)
            {
                // Any exception for one row is swallowed, and the loop goes on with the next
                // index.
                try
                {
                    // When Z is not the special value, only rows whose DB lookup of one column
                    // equals that value are copied.
                    if (!Z.Equals(DER.Z(1097)))
                    {
                        if (!K.DB(dataTable.Rows[i][DER.Z(5166)].ToString()).Equals(DER.Z(1097)))
                        {
                            continue;
                        }
                    }
                    // Null source cells are skipped, so the matching target cells at the same
                    // index keep their current values.
                    if (!dataTable.Rows[i].IsNull(dataTable.Columns[DER.Z(4474)]))
                    {
                        K.JQ(DER.Z(4907), DER.Z(15294), i, dataTable.Rows[i][DER.Z(4474)]);
                    }
                    if (!dataTable.Rows[i].IsNull(dataTable.Columns[DER.Z(4500)]))
                    {
                        K.JQ(DER.Z(4907), DER.Z(15305), i, dataTable.Rows[i][DER.Z(4500)]);
                    }
                    // This target column is always written. It is the sum of the SC lookups at the
                    // same index in T4 and UserT4A.
                    K.JQ(DER.Z(4907), DER.Z(16406), i, K.SC(K.RQ.T4, DER.Z(3976), i) + K.SC(K.RQ.UserT4A, DER.Z(5189), i));
                    if (!dataTable.Rows[i].IsNull(dataTable.Columns[DER.Z(13314)]))
                    {
                        K.JQ(DER.Z(4907), DER.Z(16417), i, dataTable.Rows[i][DER.Z(13314)]);
                    }
                    if (!dataTable.Rows[i].IsNull(dataTable.Columns[DER.Z(5895)]))
                    {
                        K.JQ(DER.Z(4907), DER.Z(16428), i, dataTable.Rows[i][DER.Z(5895)]);
                    }
                    if (!dataTable.Rows[i].IsNull(dataTable.Columns[DER.Z(15157)]))
                    {
                        K.JQ(DER.Z(4907), DER.Z(16439), i, dataTable.Rows[i][DER.Z(15157)]);
                    }
                    if (!dataTable.Rows[i].IsNull(dataTable.Columns[DER.Z(3711)]))
                    {
                        K.JQ(DER.Z(4907), DER.Z(16450), i, dataTable.Rows[i][DER.Z(3711)]);
                    }
                    if (!dataTable.Rows[i].IsNull(dataTable.Columns[DER.Z(12823)]))
                    {
                        K.JQ(DER.Z(4907), DER.Z(16461), i, dataTable.Rows[i][DER.Z(12823)]);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// K is not read. KR is replaced with an empty collection here, and QDK depends on that.
        /// </summary>
        private void BDK(object K)
        {
            this.XR = true;
            this.KR = new System.Collections.Specialized.StringCollection();
        }

        /// <summary>
        /// XR goes back to false before any work is done. An empty KR means only GT runs. Otherwise
        /// CDK is called with the same Z(16470) argument and -1 for each entry, in collection
        /// order.
        /// </summary>
        private void QDK(object K)
        {
            this.XR = false;
            if (this.KR.Count == 0)
            {
                this.GT();
                return;
            }
            System.Collections.Specialized.StringEnumerator enumerator = this.KR.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    string path = enumerator.Current;
                    this.CDK(path, DER.Z(16470), -1);
                }
            }
            finally
            {
                // The enumerator is disposed in finally only if it implements IDisposable.
                System.IDisposable disposable = enumerator as System.IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
    }
}
