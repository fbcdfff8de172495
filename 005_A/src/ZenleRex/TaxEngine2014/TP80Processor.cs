/*
 * Computes the lines of one form instance, picked by the sequence number given to the constructor,
 * from rows of a TaxQCDataRep data set and from T2124P1 values. It then exports the results either
 * as carriage-return-terminated text records or as a filled XML declaration object. The
 * constructor caches the six rows that share that sequence number. LocalProcessForm then runs the
 * first-time column mapping, the class calculations in L200_L300_Process, the L300_L400_Process
 * and L500_Process steps, and the page totals in a fixed order, because later lines read totals
 * set by earlier steps. Both export methods read the values this calculation leaves in p1 to p4,
 * and static helpers check and fill the KEY80 summary table.
 */
#define TRACE
using System;
using System.Data;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Text;
using ZenleRex.TaxEngine2014.MRQXML;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Works on one sequence number, held in the row field passed to the base constructor. It keeps
    /// references to that sequence's rows, so every calculation writes straight into the shared
    /// data set.
    /// </summary>
    public  class TP80Processor : TaxFormT2124Processor
    {
        /// <summary>
        /// Data set taken from the engine manager's VM; every cached row below belongs to it.
        /// </summary>
        TaxQCDataRep qcRep;
        /// <summary>
        /// Rows of the four pages for this sequence; the calculation and export methods read and
        /// write their columns directly.
        /// </summary>
        TaxQCDataRep.TP80P1Row p1;
        TaxQCDataRep.TP80P2Row p2;
        TaxQCDataRep.TP80P3Row p3;
        TaxQCDataRep.TP80P4Row p4;
        /// <summary>
        /// Supplementary rows for this sequence. They stay null when their tables hold no rows,
        /// which the null checks in L200_L300_Process and GenerateQCXMLNetfileSFD allow for.
        /// </summary>
        TaxQCDataRep.TP1086_23_12_pRow tp1086;
        TaxQCDataRep.TP1086_23_12A_pRow tp1086A;
        /// <summary>
        /// False until commonProcess has copied every mapped column for this row; clearing it makes
        /// the next LocalProcessForm repeat the full copy.
        /// </summary>
        bool mapped;
        public TP80Processor(TaxEngineManager currentEngineMgr, int row)
            : base(currentEngineMgr, row)
        {
            // The VM is cast to TaxQCDataRep, and each loop that follows stops at the first row
            // whose Seq equals row.
            qcRep = currentEngineMgr.VM as TaxQCDataRep;
            foreach (DataRow r in qcRep.TP80P1.Rows)
            {
                p1 = r as TaxQCDataRep.TP80P1Row;
                if (p1.Seq == row)
                    break;
            }
            foreach (DataRow r in qcRep.TP80P2.Rows)
            {
                p2 = r as TaxQCDataRep.TP80P2Row;
                if (p2.Seq == row)
                    break;
            }
            foreach (DataRow r in qcRep.TP80P3.Rows)
            {
                p3 = r as TaxQCDataRep.TP80P3Row;
                if (p3.Seq == row)
                    break;
            }
            foreach (DataRow r in qcRep.TP80P4.Rows)
            {
                p4 = r as TaxQCDataRep.TP80P4Row;
                if (p4.Seq == row)
                    break;
            }

            foreach (DataRow r in qcRep.TP1086_23_12_p.Rows)
            {
                tp1086 = r as TaxQCDataRep.TP1086_23_12_pRow;
                if (tp1086.Seq == row)
                    break;
            }
            foreach (DataRow r in qcRep.TP1086_23_12A_p.Rows)
            {
                tp1086A = r as TaxQCDataRep.TP1086_23_12A_pRow;
                if (tp1086A.Seq == row)
                    break;
            }
            // Exactly one of L6, L7 and L8 gets the marker text and the other two are cleared,
            // with the types tested in the order business, professional, commission. When none of
            // the three types applies, the three lines are left as they were.
            if (IsBusiness)
            {
                p1.L6 = Strings.M(390);
                p1.L7 = string.Empty;
                p1.L8 = string.Empty;
            }
            else if (IsProfessional)
            {
                p1.L6 = string.Empty;
                p1.L7 = Strings.M(390);
                p1.L8 = string.Empty;
            }
            else if (IsCommission)
            {
                p1.L6 = string.Empty;
                p1.L7 = string.Empty;
                p1.L8 = Strings.M(390);
            }
            // Makes the first LocalProcessForm call run commonProcess.
            mapped = false;
        }

        /// <summary>
        /// Ends every text record written by GenerateNetfileSFD, writeD000 and WriteNetfileSFD;
        /// (char)13 is the carriage return.
        /// </summary>
        private const char SFDEndChar = (Char)13;
        /// <summary>
        /// Shared by every instance; it is loaded once on first use and reused after that.
        /// </summary>
        private static DataTable _columnMap = null;
        /// <summary>
        /// On first access, reads the mapping table from an XML resource embedded in this assembly
        /// and keeps a copy of the named table. Each row pairs a source table and column with a
        /// form table and column.
        /// </summary>
        private static DataTable ColumnMap
        {
            get
            {
                if (_columnMap != null)
                    return _columnMap;
                Assembly currentAsm = Assembly.GetExecutingAssembly();
                Stream inStream = currentAsm.GetManifestResourceStream(assemblyName + Strings.M(1287471));
                DataSet cacheDS = new DataSet();
                XmlReadMode xrm = cacheDS.ReadXml(inStream);
                _columnMap = cacheDS.Tables[Strings.M(1287530)].Copy();
                return _columnMap;
            }
        }

        /// <summary>
        /// True when either L130 or L264 on page 2 is nonzero; both zero gives false.
        /// </summary>
        public override bool HasSFDRecords
        {
            get
            {
                return !(Zero(p2.L130) && Zero(p2.L264));
            }
        }
        /// <summary>
        /// Copies every mapped source value for this row into its form column, then recomputes the
        /// page 2 sums. LocalProcessForm calls it only while mapped is false.
        /// </summary>
        private void commonProcess()
        {
            DataTable ctable = TP80Processor.ColumnMap;
            string srcTab = string.Empty;
            string tName = string.Empty;
            string fName = string.Empty;
            string tColName = string.Empty;
            foreach (DataRow r in ctable.Rows)
            {
                srcTab = (string)r["TabName"];
                tName = (string)r["ColumnName"];
                fName = (string)r["FormTable"];
                tColName = (string)r["FormColName"];
                // For the one source column named by Strings.M(59214), an empty source value is
                // skipped, so it does not overwrite what the form column already holds. Other
                // columns are copied even when empty.
                if (tName.Equals(Strings.M(59214)))
                {
                    if (engMgr.GetString(srcTab, tName, row).Length == 0)
                        continue;
                }
                engMgr.SetData(fName, tColName, row, engMgr.GetData(srcTab, tName, row));
            }
            // Runs after the copy so the sums below see the freshly mapped values.
            TP80P2Process();
        }

        /// <summary>
        /// Writes five sums into this row of the Strings.M(80593) table. Four of them add a pair of
        /// columns, and one adds a group of four, all read from the same row of the Strings.M(1111)
        /// table. ProcessForm also calls it on its own for columns with the two prefixes it checks.
        /// </summary>
        private void TP80P2Process()
        {
            engMgr.SetData(Strings.M(80593), Strings.M(91374), row, 
                engMgr.GetValue(Strings.M(1111), Strings.M(58612), row) + engMgr.GetValue(Strings.M(1111), Strings.M(58783), row));
            engMgr.SetData(Strings.M(80593), Strings.M(94700), row, 
                engMgr.GetValue(Strings.M(1111), Strings.M(58594), row) + engMgr.GetValue(Strings.M(1111), Strings.M(58765), row)
                + engMgr.GetValue(Strings.M(1111), Strings.M(58585), row) + engMgr.GetValue(Strings.M(1111), Strings.M(58756), row));
            engMgr.SetData(Strings.M(80593), Strings.M(1212739), row, 
                engMgr.GetValue(Strings.M(1111), Strings.M(58567), row) + engMgr.GetValue(Strings.M(1111), Strings.M(58738), row));
            engMgr.SetData(Strings.M(80593), Strings.M(1212752), row, 
                engMgr.GetValue(Strings.M(1111), Strings.M(58603), row) + engMgr.GetValue(Strings.M(1111), Strings.M(58774), row));
            engMgr.SetData(Strings.M(80593), Strings.M(94740), row, 
                engMgr.GetValue(Strings.M(1111), Strings.M(58687), row) + engMgr.GetValue(Strings.M(1111), Strings.M(58834), row));
        }

        /// <summary>
        /// Recalculates after a single edit to tabName.colName. The base calculation runs first,
        /// then either the page 2 sums or the one matching mapped column is refreshed, and
        /// LocalProcessForm finishes the form. The base result is returned unchanged.
        /// </summary>
        public override string ProcessForm(string tabName, string colName)
        {
            string result =  base.ProcessForm();
            // An edit in a table with this prefix clears mapped, so LocalProcessForm below repeats
            // the full commonProcess copy as well as the single-column update.
            if (tabName.StartsWith(Strings.M(1211542)))
            {
                mapped = false;
            }
            // Columns with either prefix feed only the page 2 sums, so those sums are recomputed
            // without scanning the map.
            if (colName.StartsWith(Strings.M(49030)) || colName.StartsWith(Strings.M(64290)))
            {
                TP80P2Process();
            }
            else
            {
                DataTable ctable = TP80Processor.ColumnMap;
                string srcTab = string.Empty;
                string tName = string.Empty;
                string fName = string.Empty;
                string tColName = string.Empty;
                // Copies only the first map entry that matches both table and column. An edit with
                // no entry copies nothing and still recalculates below.
                foreach (DataRow r in ctable.Rows)
                {
                    srcTab = (string)r["TabName"];
                    tName = (string)r["ColumnName"];
                    if (tName.Equals(colName) && srcTab.Equals(tabName))
                    {
                        fName = (string)r["FormTable"];
                        tColName = (string)r["FormColName"];
                        engMgr.SetData(fName, tColName, row, engMgr.GetData(srcTab, tName, row));
                        break;
                    }
                }
            }
            LocalProcessForm();
            return result;
        }
        /// <summary>
        /// Full recalculation without a specific edit: the base calculation first, then this form's
        /// lines.
        /// </summary>
        public override string ProcessForm()
        {
            string result =  base.ProcessForm();
            LocalProcessForm();
            return result;
        }


        /// <summary>
        /// Runs the class calculation for nine groups of page 3 columns. It then allocates the
        /// remaining total across L485, L486, L487 and page 4 L524, totals the supplementary row
        /// and caps p1.L38 at 100. LocalProcessForm relies on it to set p2.L240 and p2.L255 before
        /// the page 2 deduction total is summed.
        /// </summary>
        private void L200_L300_Process()
        {
            int baseIdx;
            string prefix;
            double L9, L400_2, net;
            bool _wasLoading;
            // baseIdx takes the values 1, 11, 21 and so on up to 81, nine passes in all. Each pass
            // builds a column-name prefix from baseIdx, with a different leading piece on the
            // first pass.
            for (baseIdx = 1; baseIdx < 90; baseIdx += 10)
            {
                prefix = Strings.M(1929) + baseIdx + Strings.M(11367);
                if (baseIdx == 1)
                {
                    prefix = Strings.M(7138) + baseIdx + Strings.M(11367);
                }
                L9 = (double)p3[prefix + Strings.M(366)];

                // The rate column comes from the class value read above, through percentForClass.
                // The next line adds two amounts and subtracts a third to get the base.
                p3[prefix + Strings.M(92)] = percentForClass(L9);
                p3[prefix + Strings.M(6351)] = (double)p3[prefix + Strings.M(369)] + (double)p3[prefix + Strings.M(372)] - (double)p3[prefix + Strings.M(1916)];
                L400_2 = Sub((double)p3[prefix + Strings.M(372)], (double)p3[prefix + Strings.M(1916)]);
                // When Is50PercentApply accepts this class and difference, half the difference is
                // set aside, so a difference of 8000 stores 4000; otherwise the column gets 0.
                if (Is50PercentApply(L9, L400_2))
                {
                    p3[prefix + Strings.M(1287545)] = L400_2 / 2d;
                }
                else
                {
                    p3[prefix + Strings.M(1287545)] = 0d;
                }
                //L450
                p3[prefix + Strings.M(19629)] = Sub((double)p3[prefix + Strings.M(6351)], (double)p3[prefix + Strings.M(1287545)]);
                // net is the base left after the half amount, times the rate as a fraction: a base
                // of 10000 at rate 30 gives DolMultiply(10000, 0.3).
                net = DolMultiply((double)p3[prefix + Strings.M(19629)], (double)p3[prefix + Strings.M(92)] / 100);
                // Unless the override box is checked, the claimed column follows net. Notification
                // is switched on for this write and then restored to its former state, and an
                // equal value is not rewritten.
                if (!IsChecked(p3, Strings.M(94749)))
                {
                    _wasLoading = engMgr.EnableInMemDbNotification;
                    engMgr.EnableInMemDbNotification = true;

                    if (!DblEqual(p3[prefix + Strings.M(19793)], net))
                    {
                        p3[prefix + Strings.M(19793)] = net;
                    }
                    engMgr.EnableInMemDbNotification = _wasLoading;
                }
                // Even with the box checked, a claim above net is cut back to net. An entered 4000
                // against a net of 3000 becomes 3000, while an entered 2000 is kept.
                if (net < (double)p3[prefix + Strings.M(19793)])
                {
                    p3[prefix + Strings.M(19793)] = net;
                }
                //L455
                p3[prefix + Strings.M(5179)] = (double)p3[prefix + Strings.M(6351)]-(double)p3[prefix + Strings.M(19793)];
            }
            // Totals the nine per-class columns ending in _9, then reduces the total by L458 to
            // get the amount available for allocation.
            p3.L457 = p3.L401_9 + p3.L411_9 + p3.L421_9 + p3.L431_9 + p3.L441_9 + p3.L451_9 + p3.L461_9 + p3.L471_9 + p3.L481_9;
            p3.L460 = Sub(p3.L457, p3.L458);
            // L398 holds what is still unallocated. Each of L485, L486, L487 and p4.L524 is capped
            // at that remainder and then subtracted from it. With 5000 available and L485 at 3000,
            // L486 is capped at Sub(5000, 3000). While engMgr.Loading is set no amount is reduced,
            // so stored values are kept as loaded.
            double L398 = p3.L460;
            _wasLoading = engMgr.Loading;
            if (p3.L485 > L398 && !_wasLoading)
            {
                p3.L485 = L398;
            }
            L398 = Sub(L398, p3.L485);
            if (p3.L486 > L398 && !_wasLoading)
            {
                p3.L486 = L398;
            }
            L398 = Sub(L398, p3.L486);
            if (p3.L487 > L398 && !_wasLoading)
            {
                p3.L487 = L398;
            }
            L398 = Sub(L398, p3.L487);
            if (p4.L524 > L398 && !_wasLoading)
            {
                p4.L524 = L398;
            }
            L398 = Sub(L398, p4.L524);
            // The three page 3 allocations feed p2.L255 and the final remainder becomes p2.L240.
            // L524 stays on page 4 and enters L530 in L500_Process.
            p3.L490 = p3.L485 + p3.L486 + p3.L487;
            p2.L255 = p3.L490;
            p2.L240 = L398;
            // The supplementary total adds Amt_1 to Amt_8 of its own row. When the A row also
            // exists, it adds Amt_3 to Amt_7 of that row, the same five columns HasTP1086_23_12A
            // sums.
            if (tp1086 != null)
            {
                tp1086.Amt_T = tp1086.Amt_1 + tp1086.Amt_2 + tp1086.Amt_3 + tp1086.Amt_4 + tp1086.Amt_5 + tp1086.Amt_6 + tp1086.Amt_7 + tp1086.Amt_8;
            }
            if (tp1086A != null && tp1086 != null)
            {
                tp1086.Amt_T += tp1086A.Amt_3 + tp1086A.Amt_4 + tp1086A.Amt_5 + tp1086A.Amt_6 + tp1086A.Amt_7;
            }
            // Caps the percentage at 100 before LocalProcessForm uses it for L252 and before the
            // exports read it.
            if (p1.L38 > 100)
            {
                p1.L38 = 100;
            }
        }
        /// <summary>
        /// Computes page 3 lines L301 to L330 and passes L330 to p2.L220, which LocalProcessForm
        /// includes in L248.
        /// </summary>
        private void L300_L400_Process()
        {
            // L301 is L300_1 as a percentage of L300_2: 30 of 120 gives DolMultiply(30, 1 / 120 *
            // 100), about 25. A zero L300_2 gives 0.
            if (Nzero(p3.L300_2))
            {
                //L301
                p3.L301 = DolMultiply(p3.L300_1, 1 / p3.L300_2 * 100);
            }
            else
            {
                p3.L301 = 0;
            }
            // L303 is computed only when L303_1 does not exceed NumberOfDaysInYear and L303_2
            // equals 8.33 or 10 by DblEqual. Any other rate, or a larger L303_1, gives 0.
            if (p3.L303_1 <= TaxFormProcessor.NumberOfDaysInYear
                && (DblEqual(p3.L303_2, 8.33) || DblEqual(p3.L303_2, 10)))
            {
            //L303

                p3.L303 = DolMultiply(p3.L303_1, p3.L303_2);
            }
            else
            {
                p3.L303 = 0;
            }
        // L304
            p3.L304 = p3.L302;
            // L304 ends up as the smaller of L302 and L303.
            if (p3.L304 > p3.L303)
            {
                p3.L304 = p3.L303;
            }
            p3.L306 = p3.L304 + p3.L305;
            p3.L316 = p3.L306;
            p3.L317 = p3.L317_1 + p3.L317_2;
            p3.L318_1 = p3.L314 + p3.L315 + p3.L316 + p3.L317;
            // The total is prorated by L301 percent. A ratio up to 100.001 is accepted, and
            // anything higher sets L318 to 0.
            if (p3.L301 < 100.001)
            {
                p3.L318 = DolMultiply(p3.L318_1, p3.L301 / 100);
            }
            else
            {
                p3.L318 = 0;
            }

            p3.L330 = p3.L318 + p3.L319;
            p2.L220 = p3.L330;

        }
        /// <summary>
        /// Recalculates every line of this form in order: mapping, page 1 income, class
        /// calculations, page 2 income and deductions, L300 lines, percentage share, L500 lines,
        /// summary totals and the L470 to L476 shares. Both ProcessForm overloads call it after the
        /// base calculation.
        /// </summary>
        public void LocalProcessForm()
        {
            if (!mapped)
            {
                commonProcess();
                mapped = true;
            }
            //L1_Process
            if (IsBusiness || IsCommission)
            {
                p1.L110 = T2124P1.La;
                // When the exclusion box is checked, L114 keeps the value already on the form
                // instead of taking Lb1.
                bool _mustExclude = IsChecked(p1, Strings.M(94407));
                if (!_mustExclude)
                {
                    p1.L114 = T2124P1.Lb1;
                }
                p1.L113 = T2124P1.Lb2;
            }
            else if(IsProfessional)
            {
                p1.L110 = T2124P1.LD;
                p1.L114 = T2124P1.LE1;
                p1.L116 = T2124P1.LE2;
                p2.L122 = T2124P1.LF2;
            }
            p1.L118 = (p1.L113 + p1.L114) +p1.L116;
            p1.L120 = Sub(p1.L110 ,p1.L118);

            //L2_Process
            L200_L300_Process();

            // Page 2 totals: L130 starts from the net page 1 income L120, L146 subtracts L144 from
            // L142, and L148 is L130 less L146.
            p2.L130 = p1.L120 + p2.L122 + p2.L124 + p2.L126 + p2.L128;
            p2.L142 = p2.L132 + p2.L134 + p2.L136 + p2.L138 + p2.L140;
            p2.L146 = Sub(p2.L142,p2.L144);
            p2.L148 = p2.L130 - p2.L146;

            //L3_Process
            p2.L218 = T2124P1.L8523;
            // A nonzero L218 taken from T2124P1.L8523 is capped by a limit based on L130. The
            // limit is 2% below 32500 (20000 gives 400), a flat 650 from 32500 up to just below
            // 52000, and 1.25% from 52000 up (60000 gives 750).
            if (Nzero(p2.L218))
            {
                double alt;
                alt = 0d;
                if (p2.L130 < 32500)
                {
                    alt = DolMultiply(p2.L130, .02);
                }
                else if (p2.L130 < 52000)
                {
                    alt = 650;
                }
                else
                {
                    alt = DolMultiply(p2.L130, .0125);
                }
                if (p2.L218 > alt)
                {
                    p2.L218 = alt;
                }
            }
            // Must run before the L248 sum because it sets p2.L220.
            L300_L400_Process();
            // L248 adds every deduction line from L200 to L246, including L218, L220 and L240 as
            // set above.
            p2.L248 = p2.L200 + p2.L202 + p2.L204 + p2.L206 + p2.L208 + p2.L210 
                + p2.L212 + p2.L214 + p2.L216 + p2.L218 + p2.L220 + p2.L222 
                + p2.L224 + p2.L226 + p2.L228 + p2.L230 + p2.L232 + p2.L234 + p2.L236 + p2.L238 + p2.L240 + p2.L242 + p2.L244 + p2.L246;
            p2.L250 = p2.L148 - p2.L248;
        //L4_Process
            if (Nzero(p1.L38))
            {
                p2.L252 = DolMultiply(p2.L250, p1.L38 / 100);
            }
            else
            {
                p2.L252 = p2.L250;
            }
            p2.L254 = p2.L252 + p2.L253;
            // L256 subtracts the page 3 allocation total set in L200_L300_Process. L500_Process
            // then reads L256 and sets L258, so L264 must come after that call.
            p2.L256 = p2.L254 - p2.L255;
        //L5_Process
            L500_Process();
            p2.L264 = p2.L256 - p2.L258;
            // The summary row is the first TP_L row. The business, commission or professional
            // lines are filled through GetValues from the TP80P2 rows, with first arguments 0, 6
            // and 12.
            TaxQCDataRep.TP_LRow dl = qcRep.TP_L.Rows[0] as TaxQCDataRep.TP_LRow;
            if (IsBusiness)
            {
                dl.Line12 = GetValues(0, qcRep.TP80P2.Rows, Strings.M(54376));
                dl.Line22 = GetValues(0, qcRep.TP80P2.Rows, Strings.M(1212730));
            }
            else if (IsCommission)
            {
                dl.Line16 = GetValues(6, qcRep.TP80P2.Rows, Strings.M(54376));
                dl.Line26 = GetValues(6, qcRep.TP80P2.Rows, Strings.M(1212730));
            }
            else if (IsProfessional)
            {
                dl.Line15_1 = GetValues(12, qcRep.TP80P2.Rows, Strings.M(54376));
                dl.Line25_1 = GetValues(12, qcRep.TP80P2.Rows, Strings.M(1212730));
            }
            // Each share L470, L472, L474 and L476 is L250 times the matching percentage in L471,
            // L473, L475 or L477. The exports write a share only when both it and its percentage
            // are nonzero.
            p3.L470 = DolMultiply(p2.L250,p3.L471/100);
            p3.L472 = DolMultiply(p2.L250, p3.L473 / 100);
            p3.L474 = DolMultiply(p2.L250, p3.L475 / 100);
            p3.L476 = DolMultiply(p2.L250, p3.L477/ 100);
        }

        /// <summary>
        /// Computes page 4 lines L500 to L536 and passes the allowed amount L536 to p2.L258.
        /// </summary>
        private void L500_Process()
        {
            // L502 is the HeatElec amount less the L501 reduction.
            p4.L500 = HeatElec; //L500
            double L501_Perc = HomePerc;
            p4.L502 = Sub(p4.L500, p4.L501); //L502
            p4.L514 = p4.L505 + p4.L506 + p4.L508 + p4.L510 + p4.L512;
            p4.L518 = Sub(p4.L514, p4.L516);
            // L521 is half of L518 by default, or all of it when the first checkbox is set: an
            // L518 of 3000 gives 1500 or 3000.
            double L521 = DolMultiply(p4.L518, 0.5);
            if (IsChecked(p4, Strings.M(80902)))
            {
                L521 = p4.L518;
            }
            // Without the override box, L522 follows L521. With it, the entered L522 is kept but
            // cut back to L521 when larger, except while the engine is loading.
            if (!IsChecked(p4, Strings.M(95667)))
            {
                p4.L522 = L521;
            }
            if (p4.L522 > L521 && !engMgr.Loading)
            {
                p4.L522 = L521;
            }
            p4.L530 = p4.L502 + p4.L522 + p4.L524 + p4.L526 + p4.L528;
            // L532 is the positive part of p2.L256, so a loss gives 0.
            if (p2.L256 > 0)
            {
                p4.L532 = p2.L256;
            }
            else
            {
                p4.L532 = 0;
            }
            // L536 is the smaller of the total L530 and L532, and L534 is the rest. A total of
            // 5000 against 3000 allows 3000 and leaves Sub(5000, 3000).
            p4.L534 = Sub(p4.L530, p4.L532);
            p4.L536 = p4.L530;
            if (p4.L536 > p4.L532)
            {
                p4.L536 = p4.L532;
            }

            p2.L258 = p4.L536;
        }
        /// <summary>
        /// Code written to both exports: business gives 2, commission 6 and professional 3, tested
        /// in that order. When none applies it gives 0, which makes GenerateNetfileSFD write
        /// nothing.
        /// </summary>
        int FormTypeCode
        {
            get
            {
                if (IsBusiness)
                    return 2;
                if (IsCommission)
                    return 6;
                if (IsProfessional)
                {
                    return 3;
                }
                return 0;
            }
        }

        /// <summary>
        /// Writes this form as carriage-return-terminated records and returns segCount raised by
        /// one for each record. Without isForMRQ, or for a fishing form, the base writer is used
        /// instead. A FormTypeCode of 0 returns segCount unchanged.
        /// </summary>
        public override int GenerateNetfileSFD(StreamWriter outStream, bool isForMRQ, int segCount, int nextSFDId)
        {
            if (!isForMRQ || IsFishing)
            {
                return base.GenerateNetfileSFD(outStream, segCount, nextSFDId);
            }
            string s1;

            int formType = FormTypeCode;
            if (formType == 0)
                return segCount;
            bool wasLoading;
            // Recalculates with notification off so the export sees current values, then restores
            // the former setting.
            wasLoading = engMgr.DisableNotification;
            engMgr.DisableNotification = true;
            ProcessForm();
            engMgr.DisableNotification = wasLoading;

            // The first two records are written unconditionally: one carries nextSFDId and the
            // other is fixed.
            string tmpStr = Convert.ToString(nextSFDId);
            outStream.Write(Strings.M(1287548) + tmpStr + SFDEndChar);
            segCount++;
            outStream.Write(Strings.M(1287577) + (char)SFDEndChar);
            segCount++;

            string abrevApp;

            // Records built from two parts, here and for L24, are written only when both parts are
            // non-null and nonempty; the parts are joined with a separator.
            if (!p1.IsL22_1Null() && !p1.IsL22_2Null() && p1.L22_1.Length != 0 && p1.L22_2.Length != 0)
            {
                abrevApp = GetString(p1, Strings.M(89603)) + Strings.M(16081) 
                    + GetString(p1, Strings.M(89636));
                outStream.Write(Strings.M(1287590) + abrevApp + SFDEndChar);
                segCount++;
            }
            outStream.Write(Strings.M(1287605) + p1.L34 + SFDEndChar);
            segCount++;
            if (!p1.IsL24_1Null() && !p1.IsL24_2Null() && p1.L24_1.Length != 0 && p1.L24_2.Length != 0)
            {
                abrevApp = GetString(p1, Strings.M(94264)) + Strings.M(83334) 
                    + GetString(p1, Strings.M(94275));
                outStream.Write(Strings.M(1287620) + abrevApp + SFDEndChar);
                segCount++;
            }
            // This record is written only when the T2125Row1 value is exactly 8 characters long.
            s1 = GetString(T2125Row1, Strings.M(59302));
            if (s1.Length == 8)
            {
                outStream.Write(Strings.M(1287635) + s1 + SFDEndChar);
                segCount++;
            }

            s1 = GetString(p1, Strings.M(14344));
            if (s1.Length != 0)
            {
                outStream.Write(Strings.M(1287650) + s1 + SFDEndChar);
                segCount++;
            }

            outStream.Write(Strings.M(1287667) + p1.L28 + (char)SFDEndChar);
            segCount++;
            outStream.Write(Strings.M(1287684) + p1.L30 + (char)SFDEndChar);
            segCount++;

            // The name falls back to userInfo.LastName when it is empty after MakeValidName, and
            // is cut to 50 characters when longer.
            s1 = MakeValidName(GetString(p1, Strings.M(23110)));
            if (s1.Length == 0)
            {
                s1 = userInfo.LastName;
            }
            else if (s1.Length > 50)
            {
                s1 = s1.Substring(0, 50);
            }
            outStream.Write(Strings.M(1287701) + s1 + SFDEndChar);
            segCount++;

            s1 = GetString(p1, Strings.M(89364));
            tmpStr = GetString(p1, Strings.M(89441));
            // The address record needs both parts. The second part is cut to 30 characters, and a
            // third part is appended when present.
            if (s1.Length != 0 && tmpStr.Length != 0)
            {
                if (tmpStr.Length > 30)
                {
                    tmpStr = tmpStr.Substring(0, 30);
                }
                outStream.Write(Strings.M(1287714) + s1 + Strings.M(116) + tmpStr);
                s1 = GetString(p1, Strings.M(89309));
                if (s1.Length != 0)
                {
                    outStream.Write(Strings.M(363) + s1);
                }
                outStream.Write(SFDEndChar);
                segCount++;
            }
            // This record is written even when all three of its values are empty.
            s1 = GetString(p1, Strings.M(28461));
            outStream.Write(Strings.M(1287721) + s1);
            s1 = GetString(p1, Strings.M(86782));
            outStream.Write(Strings.M(363) + s1);
            s1 = GetString(p1, Strings.M(28468));
            outStream.Write(Strings.M(363) + s1);
            outStream.Write(SFDEndChar);
            segCount++;

            int intRatio;
            string strRatio;

            // The percentage is written as L38 times 100 in whole units, padded at the front to 4
            // characters, and only if the result is exactly 4 long. For example, 75.5 gives 7550,
            // while the capped value 100 gives 10000 and writes no record.
            if (Nzero(p1.L38))
            {
                intRatio = (int)(p1.L38 * 100);
                strRatio = Convert.ToString(intRatio);
                for (; strRatio.Length < 4; strRatio = Strings.M(100) + strRatio)
                { }
                if (strRatio.Length == 4)
                {
                    outStream.Write(Strings.M(1287728) + strRatio + SFDEndChar);
                    segCount++;
                }
            }

            outStream.Write(Strings.M(1287753) + Convert.ToString(formType) + SFDEndChar);
            segCount++;

            // A fixed record marks the checked box.
            if (IsChecked(p1, Strings.M(28375)))
            {
                outStream.Write(Strings.M(1287772) + (char)SFDEndChar);
                segCount++;
            }
            // The count written next starts at 1 and adds one for each of the four share pairs
            // whose amount and percentage are both nonzero, so two such pairs give 3.
            int cnt = 1;
            if (Nzero(p3.L470))
            {
                if (Nzero(p3.L471))
                {
                    ++cnt;
                }
            }
            if (Nzero(p3.L472))
            {
                if (Nzero(p3.L473))
                {
                    ++cnt;
                }
            }
            if (Nzero(p3.L474))
            {
                if (Nzero(p3.L475))
                {
                    ++cnt;
                }
            }
            if (Nzero(p3.L476))
            {
                if (Nzero(p3.L477))
                {
                    ++cnt;
                }
            }
            outStream.Write(Strings.M(1287793) + cnt + SFDEndChar);
            segCount++;
            // The same pairs are written in the same order through writeD000. Indexes 1, 2, 3 and
            // 4 go only to pairs that qualify, so the indexes stay consecutive.
            cnt = 1;
            if (Nzero(p3.L470))
            {
                if (Nzero(p3.L471))
                {
                    segCount = writeD000(outStream, segCount, cnt++, p3.L470, p3.L471);
                }
            }
            if (Nzero(p3.L472))
            {
                if (Nzero(p3.L473))
                {
                    segCount = writeD000(outStream, segCount, cnt++, p3.L472, p3.L473);
                }
            }
            if (Nzero(p3.L474))
            {
                if (Nzero(p3.L475))
                {
                    segCount = writeD000(outStream, segCount, cnt++, p3.L474, p3.L475);
                }
            }
            if (Nzero(p3.L476))
            {
                if (Nzero(p3.L477))
                {
                    segCount = writeD000(outStream, segCount, cnt++, p3.L476, p3.L477);
                }
            }
            // A closing fixed record comes before the table-driven records that WriteNetfileSFD
            // writes from the shared QCNetfileDS.
            outStream.Write(Strings.M(1287810) + SFDEndChar);
            segCount++;

            QCNetfileDS netDs = QuebecTaxProcessor.DS;
            WriteNetfileSFD(netDs.TP80, outStream, ref segCount);

            return segCount;
        }

        /// <summary>
        /// Writes up to three records for one share group numbered lineIdx and returns segCount
        /// after them. The percent value is scaled by 100 and truncated to an int. The amount is
        /// scaled the same way and, when nonzero, padded at the front to 6 characters and then cut
        /// to its first 6.
        /// </summary>
        private int writeD000(StreamWriter outStream, int segCount, int lineIdx, double percent, double amount)
        { 
            string tmpStr;
            int tmpValue;
            tmpStr = Strings.M(132);
            outStream.Write(Strings.M(1287825) + lineIdx + Strings.M(8643) + tmpStr + SFDEndChar);
            ++segCount;
            tmpValue = (int)(percent * 100);
            outStream.Write(Strings.M(1287838) + lineIdx + Strings.M(363) + tmpValue + SFDEndChar);
            ++segCount;
            tmpValue = (int)(amount * 100);
            // A zero scaled amount writes only the first two records. For example, an amount of
            // 12.5 gives 1250, which is then padded to six characters.
            if (tmpValue != 0)
            {
                tmpStr = Convert.ToString(tmpValue);
                for (; tmpStr.Length < 6; tmpStr = Strings.M(100) + tmpStr) ;
                tmpStr = tmpStr.Substring(0, 6);
                outStream.Write(Strings.M(1287851) + lineIdx + Strings.M(363) + tmpStr + SFDEndChar);
                ++segCount;
            }
            return segCount;
        }
        /// <summary>
        /// Writes one record for each row of dt whose value is present. The row's table and column
        /// names are used to look up the value, and its element name labels the record. segCount is
        /// raised by one for each record written.
        /// </summary>
        void WriteNetfileSFD(DataTable dt, StreamWriter outStream, ref int segCount)
        {
            double _myDouble = 0d;
            int _myInt = 0;
            string _myString = string.Empty;

            foreach (DataRow dr in dt.Rows)
            {

                // Rows without a source table or column are skipped.
                if (dr.IsNull(Strings.M(4224)) || dr.IsNull(Strings.M(4168))
                    || dr[Strings.M(4224)].ToString().Length == 0 || dr[Strings.M(4168)].ToString().Length == 0)
                {
                    continue;
                }
                string separator = string.Empty;
                string docType = string.Empty;
                // The first type column wins and picks one separator. Rows where both type columns
                // are empty are skipped.
                if (!dr.IsNull(Strings.M(20834)) && dr[Strings.M(20834)].ToString().Length != 0)
                {
                    separator = Strings.M(363);
                    docType = dr[Strings.M(20834)].ToString();
                }
                else if (!dr.IsNull(Strings.M(20845)) && dr[Strings.M(20845)].ToString().Length !=0)
                {
                    separator = Strings.M(8643);
                    docType = dr[Strings.M(20845)].ToString();
                }
                else
                {
                    continue;
                }
                // Integer types are written only when nonzero, read at the row index that the
                // table row supplies.
                if (docType == Strings.M(20856) || docType == Strings.M(6694) || docType == Strings.M(60785))
                {
                    _myInt = GetInt((string)dr[Strings.M(4224)], (string)dr[Strings.M(4168)],
                        (int)dr[Strings.M(20929)]);

                    if (_myInt != 0)
                    {
                        outStream.Write(Strings.M(8634) + dr[Strings.M(20823)] 
                            + separator + Convert.ToString(_myInt) + SFDEndChar);
                        ++segCount;
                    }
                }
                else if (docType == Strings.M(4184) || docType == Strings.M(20866))
                {
                    // For amounts, a flagged row sums several values through GetMultiValue and
                    // other rows read one value. After rounding to 2 decimals, amounts within 0.02
                    // of zero are left out, so 0.02 is skipped and 0.03 is written.
                    if (dr[Strings.M(4194)].Equals(Strings.M(4215)))
                    {
                        _myDouble = GetMultiValue((string)dr[Strings.M(4224)], (string)dr[Strings.M(4168)]);
                    }
                    else
                    {
                        _myDouble = GetValue((string)dr[Strings.M(4224)], (string)dr[Strings.M(4168)],
                            (int)dr[Strings.M(20929)]);
                    }
                    _myDouble = Math.Round(_myDouble, 2);
                    if (Nzero( _myDouble))
                    {
                        if (_myDouble > 0.02 || _myDouble < -0.02)
                        {
                            outStream.Write(Strings.M(8634) + dr[Strings.M(20823)] 
                                + separator + ToDolCents(_myDouble) + SFDEndChar);
                            ++segCount;
                        }
                    }
                }
                else if (docType == Strings.M(366)) //boolType
                {
                    // A boolean row writes a fixed value only when its box is checked; unchecked
                    // rows produce no record.
                    if (IsChecked((string)dr[Strings.M(4224)], (string)dr[Strings.M(4168)]))
                    {
                        outStream.Write(Strings.M(8634) + dr[Strings.M(20823)] 
                            + separator + Strings.M(366) + SFDEndChar);
                        ++segCount;
                    }
                }
                else if (docType == Strings.M(7272)
                    || docType == Strings.M(14375)
                    || docType == Strings.M(20871)
                    || docType == Strings.M(20899)
                    || docType == Strings.M(20892)
                    || docType == Strings.M(20919))
                {
                    // Empty text writes nothing, and rows of any type not listed are skipped.
                    _myString = GetString((string)dr[Strings.M(4224)], (string)dr[Strings.M(4168)], 
                        (int)dr[Strings.M(20929)]);
                    if (_myString.Length != 0)
                    {
                        outStream.Write(Strings.M(8634) + dr[Strings.M(20823)] 
                            + separator + _myString + SFDEndChar);
                        ++segCount;
                    }
                }
            }

            return;
        }
        /// <summary>
        /// Fills the declaration object passed in and returns it. UG is set from nextSFDId, each
        /// other field is set only from values present on the form, and the
        /// Informations_financieres part is rebuilt from the QCNetfileDS TP80 table. It reads p1 to
        /// p4 as last calculated and does not call ProcessForm itself.
        /// </summary>
        public TP1DDeclarationFormulaire_TP1DTP_80 GenerateQCXMLNetfileSFD(TP1DDeclarationFormulaire_TP1DTP_80 tp80_in, byte nextSFDId)
        {
            TP1DDeclarationFormulaire_TP1DTP_80 tp80_1 = tp80_in;

            tp80_1.UG = nextSFDId;
            tp80_1.UGSpecified = true;

            // Optional fields are assigned only when their source is nonempty; otherwise the
            // object's current value is left in place.
            if (!p1.IsAbriNull() && p1.Abri.Length != 0)
            {
                tp80_1.U4 = p1.Abri;
            }
            tp80_1.U5 = Convert.ToString(FormTypeCode);
            string s1 = GetString(p1, Strings.M(14344));
            if (s1.Length != 0)
            {
                tp80_1.U121 = s1;
            }

            s1 = MakeValidName(GetString(p1, Strings.M(23110)));
            if (s1.Length == 0)
            {
                s1 = userInfo.LastName;
            }
            else if (s1.Length > 50)
            {
                s1 = s1.Substring(0, 50);
            }
            tp80_1.U14 = s1;

            s1 = GetString(p1, Strings.M(89364));
            string adr1 = GetString(p1, Strings.M(89441));
            // U16 joins the two address parts when both exist, and takes the second alone when the
            // first is empty. An empty second part leaves U16 as it was.
            if (s1.Length != 0 && adr1.Length != 0)
            {
                tp80_1.U16 = s1 + Strings.M(14188) + adr1;
            }
            else if (adr1.Length != 0)
            {
                tp80_1.U16 = adr1;
            }

            tp80_1.U18 = GetString(p1, Strings.M(28461));
            s1 = GetString(p1, Strings.M(89309));
            if (s1.Length != 0)
            {
                tp80_1.U181 = s1;
            }
            tp80_1.U19 = ProvForQC(GetString(p1, Strings.M(86782)));
            tp80_1.U20 = p1.L20;

            if (!p1.IsL22_1Null() && !p1.IsL22_2Null() && p1.L22_1.Length != 0 && p1.L22_2.Length != 0)
            {
                tp80_1.U22 = GetString(p1, Strings.M(89603)) + Strings.M(16081) 
                    + GetString(p1, Strings.M(89636));
            }
            if (!p1.IsL24_1Null() && !p1.IsL24_2Null() && p1.L24_1.Length != 0 && p1.L24_2.Length != 0)
            {
                tp80_1.U24 = GetString(p1, Strings.M(94264)) + Strings.M(83334) + GetString(p1, Strings.M(94275));
            }

            // Both dates are converted through ToQCDate.
            tp80_1.U28 = ToQCDate(p1.L28);
            tp80_1.U30 = ToQCDate(p1.L30);

            if (IsChecked(p1, Strings.M(28375)))
            {
                tp80_1.U32 = Strings.M(366);
            }
            uint uT80_PinProx = 0;
            // U34 is set only when the text parses as an unsigned integer; any other text leaves
            // it unset.
            if (UInt32.TryParse(GetString(p1, Strings.M(30556)), out uT80_PinProx))
            {
                tp80_1.U34 = uT80_PinProx;
            }
            // The object returned by AddNode is used from here on. Setting U38Specified marks the
            // value for serialization, as the Specified flags below do for theirs.
            if (Nzero(p1.L38))
            {
                tp80_1 = AddNode(tp80_1, Strings.M(1287864), p1.L38) as TP1DDeclarationFormulaire_TP1DTP_80;
                tp80_1.U38Specified = true;
            }

            // Each share pair is added only when its amount and percentage are both nonzero. Its
            // U46 number is copied only when nonzero and exactly 9 digits long, such as 123456789.
            int index = 1;
            if (Nzero(p3.L470))
            {
                if (Nzero(p3.L471))
                {
                    if (p3.U46A != 0 && Convert.ToString(p3.U46A).Length == 9)
                    {
                        tp80_1.U46A = Convert.ToString(p3.U46A);
                    }
                    tp80_1 = AddNode(tp80_1, Strings.M(1287871), p3.L470) as TP1DDeclarationFormulaire_TP1DTP_80;
                    tp80_1 = AddNode(tp80_1, Strings.M(1287880), p3.L471) as TP1DDeclarationFormulaire_TP1DTP_80;
                    ++index;
                    tp80_1.U470Specified = true;
                    tp80_1.U471Specified = true;
                }
            }
            if (Nzero(p3.L472))
            {
                if (Nzero(p3.L473))
                {
                    if (p3.U46B != 0 && Convert.ToString(p3.U46B).Length == 9)
                    {
                        tp80_1.U46B = Convert.ToString(p3.U46B);
                    }
                    tp80_1 = AddNode(tp80_1, Strings.M(1287889), p3.L472) as TP1DDeclarationFormulaire_TP1DTP_80;
                    tp80_1 = AddNode(tp80_1, Strings.M(1287898), p3.L473) as TP1DDeclarationFormulaire_TP1DTP_80;
                    tp80_1.U472Specified = true;
                    tp80_1.U473Specified = true;
                    ++index;
                }
            }
            if (Nzero(p3.L474))
            {
                if (Nzero(p3.L475))
                {
                    if (p3.U46C != 0 && Convert.ToString(p3.U46C).Length == 9)
                    {
                        tp80_1.U46C = Convert.ToString(p3.U46C);
                    }
                    tp80_1 = AddNode(tp80_1, Strings.M(1287907), p3.L474) as TP1DDeclarationFormulaire_TP1DTP_80;
                    tp80_1 = AddNode(tp80_1, Strings.M(1287916), p3.L475) as TP1DDeclarationFormulaire_TP1DTP_80;
                    tp80_1.U474Specified = true;
                    tp80_1.U475Specified = true;
                    ++index;
                }
            }
            if (Nzero(p3.L476))
            {
                if (Nzero(p3.L477))
                {
                    if (p3.U46D != 0 && Convert.ToString(p3.U46D).Length == 9)
                    {
                        tp80_1.U46D = Convert.ToString(p3.U46D);
                    }
                    tp80_1 = AddNode(tp80_1, Strings.M(1287925), p3.L476) as TP1DDeclarationFormulaire_TP1DTP_80;
                    tp80_1 = AddNode(tp80_1, Strings.M(1287934), p3.L477) as TP1DDeclarationFormulaire_TP1DTP_80;
                    tp80_1.U476Specified = true;
                    tp80_1.U477Specified = true;
                    ++index;
                }
            }

            // When the supplementary total is nonzero, V900 takes a value from 1 to 6 from the
            // first of six boxes found checked, in order. With no box checked, V900 keeps its
            // value.
            if (tp1086 != null)
            {
                if (Nzero(tp1086.Amt_T))
                {
                    if (IsChecked(tp1086, Strings.M(90000)))
                    {
                        tp1086.V900 = 1;
                    }
                    else if (IsChecked(tp1086, Strings.M(90020)))
                    {
                        tp1086.V900 = 2;
                    }
                    else if (IsChecked(tp1086, Strings.M(90044)))
                    {
                        tp1086.V900 = 3;
                    }
                    else if (IsChecked(tp1086, Strings.M(90053)))
                    {
                        tp1086.V900 = 4;
                    }
                    else if (IsChecked(tp1086, Strings.M(90062)))
                    {
                        tp1086.V900 = 5;
                    }
                    else if (IsChecked(tp1086, Strings.M(44781)))
                    {
                        tp1086.V900 = 6;
                    }
                    // Each of the eight TVQ pairs is joined with a separator only when both parts
                    // are non-null, and kept only if the result is 16 characters long; any other
                    // length clears it.
                    if (!tp1086.IsTVQ1_1Null() && !tp1086.IsTVQ2_1Null())
                    {
                        tp1086.TVQ_1 = tp1086.TVQ1_1 + Strings.M(16081) + tp1086.TVQ2_1;
                        if (tp1086.TVQ_1.Length != 16)
                        {
                            tp1086.TVQ_1 = string.Empty;
                        }
                    }

                    if (!tp1086.IsTVQ1_2Null() && !tp1086.IsTVQ2_2Null())
                    {
                        tp1086.TVQ_2 = tp1086.TVQ1_2 + Strings.M(16081) + tp1086.TVQ2_2;
                        if (tp1086.TVQ_2.Length != 16)
                        {
                            tp1086.TVQ_2 = string.Empty;
                        }
                    }

                    if (!tp1086.IsTVQ1_3Null() && !tp1086.IsTVQ2_3Null())
                    {
                        tp1086.TVQ_3 = tp1086.TVQ1_3 + Strings.M(16081) + tp1086.TVQ2_3;
                        if (tp1086.TVQ_3.Length != 16)
                        {
                            tp1086.TVQ_3 = string.Empty;
                        }
                    }

                    if (!tp1086.IsTVQ1_4Null() && !tp1086.IsTVQ2_4Null())
                    {
                        tp1086.TVQ_4 = tp1086.TVQ1_4 + Strings.M(16081) + tp1086.TVQ2_4;
                        if (tp1086.TVQ_4.Length != 16)
                        {
                            tp1086.TVQ_4 = string.Empty;
                        }
                    }

                    if (!tp1086.IsTVQ1_5Null() && !tp1086.IsTVQ2_5Null())
                    {
                        tp1086.TVQ_5 = tp1086.TVQ1_5 + Strings.M(16081) + tp1086.TVQ2_5;
                        if (tp1086.TVQ_5.Length != 16)
                        {
                            tp1086.TVQ_5 = string.Empty;
                        }
                    }

                    if (!tp1086.IsTVQ1_6Null() && !tp1086.IsTVQ2_6Null())
                    {
                        tp1086.TVQ_6 = tp1086.TVQ1_6 + Strings.M(16081) + tp1086.TVQ2_6;
                        if (tp1086.TVQ_6.Length != 16)
                        {
                            tp1086.TVQ_6 = string.Empty;
                        }
                    }

                    if (!tp1086.IsTVQ1_7Null() && !tp1086.IsTVQ2_7Null())
                    {
                        tp1086.TVQ_7 = tp1086.TVQ1_7 + Strings.M(16081) + tp1086.TVQ2_7;
                        if (tp1086.TVQ_7.Length != 16)
                        {
                            tp1086.TVQ_7 = string.Empty;
                        }
                    }

                    if (!tp1086.IsTVQ1_8Null() && !tp1086.IsTVQ2_8Null())
                    {
                        tp1086.TVQ_8 = tp1086.TVQ1_8 + Strings.M(16081) + tp1086.TVQ2_8;
                        if (tp1086.TVQ_8.Length != 16)
                        {
                            tp1086.TVQ_8 = string.Empty;
                        }
                    }
                }
            }

            // The A row's pairs 3 to 7 follow the same rule, and only when the main row's total is
            // nonzero.
            if (tp1086A != null && tp1086 != null)
            {
                if (Nzero(tp1086.Amt_T))
                {
                    if (!tp1086A.IsTVQ1_3Null() && !tp1086A.IsTVQ2_3Null())
                    {
                        tp1086A.TVQ_3 = tp1086A.TVQ1_3 + Strings.M(16081) + tp1086A.TVQ2_3;
                        if (tp1086A.TVQ_3.Length != 16)
                        {
                            tp1086A.TVQ_3 = string.Empty;
                        }
                    }

                    if (!tp1086A.IsTVQ1_4Null() && !tp1086A.IsTVQ2_4Null())
                    {
                        tp1086A.TVQ_4 = tp1086A.TVQ1_4 + Strings.M(16081) + tp1086A.TVQ2_4;
                        if (tp1086A.TVQ_4.Length != 16)
                        {
                            tp1086A.TVQ_4 = string.Empty;
                        }
                    }

                    if (!tp1086A.IsTVQ1_5Null() && !tp1086A.IsTVQ2_5Null())
                    {
                        tp1086A.TVQ_5 = tp1086A.TVQ1_5 + Strings.M(16081) + tp1086A.TVQ2_5;
                        if (tp1086A.TVQ_5.Length != 16)
                        {
                            tp1086A.TVQ_5 = string.Empty;
                        }
                    }

                    if (!tp1086A.IsTVQ1_6Null() && !tp1086A.IsTVQ2_6Null())
                    {
                        tp1086A.TVQ_6 = tp1086A.TVQ1_6 + Strings.M(16081) + tp1086A.TVQ2_6;
                        if (tp1086A.TVQ_6.Length != 16)
                        {
                            tp1086A.TVQ_6 = string.Empty;
                        }
                    }

                    if (!tp1086A.IsTVQ1_7Null() && !tp1086A.IsTVQ2_7Null())
                    {
                        tp1086A.TVQ_7 = tp1086A.TVQ1_7 + Strings.M(16081) + tp1086A.TVQ2_7;
                        if (tp1086A.TVQ_7.Length != 16)
                        {
                            tp1086A.TVQ_7 = string.Empty;
                        }
                    }
                }
            }

            // U50 is 2 when L38 lies strictly between 0 and 100, and 1 otherwise, including 0 and
            // exactly 100.
            int itemp = 1;
            if (p1.L38 > 0)
            {
                if (p1.L38 < 100)
                {
                    itemp = 2;
                }
            }
            tp80_1.U50 = Convert.ToString(itemp);

            // The financial section starts as a new empty object and is serialized into an
            // XmlDocument. One element is appended for each qualifying TP80 row, in table order,
            // and the document is read back into the typed object.
            var finCi = new TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres();
            tp80_1.Informations_financieres = finCi;
            QCNetfileDS netDs = QuebecTaxProcessor.DS;
            XmlDocument _myDoc = XmlDoc(SerializeObject(tp80_1.Informations_financieres));
            XmlElement root = _myDoc.DocumentElement;

            double _myDouble = 0d;
            int _myInt = 0;
            string _myString = string.Empty;
            foreach (DataRow dr in netDs.TP80.Rows)
            {

                if (dr.IsNull(Strings.M(4224)) || dr.IsNull(Strings.M(4168))
                    || dr[Strings.M(4224)].ToString().Length == 0 || dr[Strings.M(4168)].ToString().Length == 0)
                {
                    continue;
                }
                string docType = string.Empty;
                if (!dr.IsNull(Strings.M(20834)) 
                    && dr[Strings.M(20834)].ToString().Length != 0)
                {
                    docType = dr[Strings.M(20834)].ToString();
                }
                else if (!dr.IsNull(Strings.M(20845)) && dr[Strings.M(20845)].ToString().Length != 0)
                {
                    docType = dr[Strings.M(20845)].ToString();
                }
                else
                {
                    continue;
                }
                // Unlike WriteNetfileSFD, values here are read at this form's row rather than at a
                // row index from the table, and no separator is used.
                if (docType == Strings.M(20856) || docType == Strings.M(6694) || docType == Strings.M(60785))
                {
                    _myInt = GetInt((string)dr[Strings.M(4224)], (string)dr[Strings.M(4168)],row);

                    if (_myInt != 0)
                    {
                        // Insert new DOM element into the document 
                        XmlNode newElem = _myDoc.CreateElement((string)dr[Strings.M(20823)]);
                        newElem.InnerText = Convert.ToString(_myInt);
                        XmlNode newNode = root.AppendChild(newElem);
                    }
                }
                else if (docType == Strings.M(1287943))
                {
                    // For percentage rows, 10.1 becomes 101 and 8.1 becomes 81, and other values
                    // are truncated to an int, so 12.7 gives 12. A result of 0 adds no element.
                    _myDouble = GetValue((string)dr[Strings.M(4224)], (string)dr[Strings.M(4168)],row);
                    if (DblEqual(_myDouble, 10.1))
                    {
                        _myInt = 101;
                    }
                    else if (DblEqual(_myDouble, 8.1))
                    {
                        _myInt = 81;
                    }
                    else
                    {
                        _myInt = (int)_myDouble;
                    }
                    if (_myInt != 0)
                    {
                        // Insert new DOM element into the document 
                        XmlNode newElem = _myDoc.CreateElement((string)dr[Strings.M(20823)]);
                        newElem.InnerText = Convert.ToString(_myInt);
                        XmlNode newNode = root.AppendChild(newElem);
                    }
                }
                else if (docType == Strings.M(4184) || docType == Strings.M(20866)) //doubleType
                {
                    // Amounts follow the same 2-decimal rounding and 0.02 threshold as the text
                    // export, and are then formatted through String.Format.
                    _myDouble = GetValue((string)dr[Strings.M(4224)], (string)dr[Strings.M(4168)],row);
                    _myDouble = Math.Round(_myDouble, 2);
                    if (Nzero(_myDouble))
                    {
                        if (_myDouble > 0.02 || _myDouble < -0.02)
                        {
                            // Insert new DOM element into the document 
                            XmlNode newElem = _myDoc.CreateElement((string)dr[Strings.M(20823)]);
                            newElem.InnerText = String.Format(Strings.M(8841), _myDouble);
                            XmlNode newNode = root.AppendChild(newElem);
                        }
                    }
                }
                else if (docType == Strings.M(366)) //boolType
                {
                    // A checked box adds an element with a fixed value.
                    if (IsChecked((string)dr[Strings.M(4224)], (string)dr[Strings.M(4168)],row))
                    {
                        // Insert new DOM element into the document 
                        XmlNode newElem = _myDoc.CreateElement((string)dr[Strings.M(20823)]);
                        newElem.InnerText = Strings.M(366);
                        XmlNode newNode = root.AppendChild(newElem);
                    }
                }
                else if (docType == Strings.M(7272)
                    || docType == Strings.M(14375)
                    || docType == Strings.M(20871)
                    || docType == Strings.M(20892)
                    || docType == Strings.M(20899)
                    || docType == Strings.M(20919))
                {
                    // Text values are trimmed before being added.
                    _myString = GetString((string)dr[Strings.M(4224)], (string)dr[Strings.M(4168)],row);
                    if (_myString.Length != 0)
                    {
                        // Insert new DOM element into the document 
                        XmlNode newElem = _myDoc.CreateElement((string)dr[Strings.M(20823)]);
                        newElem.InnerText = _myString.Trim();
                        XmlNode newNode = root.AppendChild(newElem);
                    }
                }
            }
            // Element names come from the table rows. By default XmlSerializer ignores elements it
            // does not recognize, so names that match no member are dropped on the way back.
            tp80_1.Informations_financieres = DeserializeObject(_myDoc, new XmlSerializer(typeof(TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres))) as TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres;
            return tp80_1;
        }

        /// <summary>
        /// Extends the base error list with checks on the page 4 home amounts, the field tied to
        /// PROF_PROD, the two dates and the four address parts. Each failed check adds one message.
        /// </summary>
        protected override StringCollection NetfileErrors
        {
            get
            {
                StringCollection errors = base.NetfileErrors;
                // L500 or L514 without its matching reduction, L501 or L516, is reported only when
                // HomePerc differs from 1.
                if (Nzero(p4.L500))
                {
                    if (Zero(p4.L501))
                    {
                        if (!DblEqual(HomePerc, 1))
                        {
                            errors.Add(TaxEngineNLS.ErrorMessage(MSGID.PROF_HM1));
                        }
                    }
                }
                if (Nzero(p4.L514))
                {
                    if (Zero(p4.L516))
                    {
                        if (!DblEqual(HomePerc, 1))
                        {
                            errors.Add(TaxEngineNLS.ErrorMessage(MSGID.PROF_HM2));
                        }
                    }
                }

                if (GetString(p1, Strings.M(14344)).Length == 0)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.PROF_PROD));
                }

                // Because && binds tighter than ||, either date alone triggers PROF_FISCAL when it
                // is 8 characters long and its first four characters differ from TAX_YEARST. Null
                // dates and other lengths are not checked.
                if (!p1.IsL28Null() 
                    && p1.L28.Length==8 
                    && !p1.L28.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST)
                    ||
                    !p1.IsL30Null() 
                    && p1.L30.Length==8 
                    && !p1.L30.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.PROF_FISCAL));
                }
                string xtemp;
                xtemp = GetString(p1, Strings.M(89441));
                if (xtemp.Length == 0)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR1, Strings.M(1287948)));
                }
                if (GetString(p1, Strings.M(28461)).Length == 0)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR2, Strings.M(1287948)));
                }
                // Two address parts must have exact lengths of 2 and 6 characters; the other two
                // need only be nonempty.
                if (GetString(p1, Strings.M(86782)).Length != 2)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR3, Strings.M(1287948)));
                }
                if (GetString(p1, Strings.M(28468)).Length != 6)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR4, Strings.M(1287948)));
                }
                return errors;
            }
        }

        /// <summary>
        /// Hides the base method and resets every KEY80 row of the current engine's data set. Seq
        /// and L21 are set directly, then each column is set through SetData to 0.0, 0 or an empty
        /// string according to its type.
        /// </summary>
        public static new void ClearKeyingSummaryData()
        {
            TaxEngineManager currentEngMgr = TaxApplication.CurrentEngineManager;
            TaxQCDataRep currentVM = TaxApplication.CurrentEngineManager.VM as TaxQCDataRep;
            for (int i = 0; i < currentVM.KEY80.Rows.Count; ++i)
            {
                TaxQCDataRep.KEY80Row kr = currentVM.KEY80.Rows[i] as TaxQCDataRep.KEY80Row;
                kr.Seq = 0;
                kr.L21 = 0;
                foreach (DataColumn c in currentVM.KEY80.Columns)
                {
                    if (c.DataType == typeof(double))
                    {
                        currentEngMgr.SetData(currentVM.KEY80, c.ColumnName, i, 0.0);
                    }else
                        if (c.DataType == typeof(int))
                        {
                            currentEngMgr.SetData(currentVM.KEY80, c.ColumnName, i, 0);
                        }
                        else
                        {
                            currentEngMgr.SetData(currentVM.KEY80, c.ColumnName, i, string.Empty);
                        }
                }
            }
        }

        /// <summary>
        /// Returns true only when a row with that Seq exists and its total differs from zero by at
        /// least 0.0001. When no row matches, false is returned.
        /// </summary>
        public static bool HasTP1086_23_12(int idx)
        {
            TaxQCDataRep vm = TaxApplication.CurrentEngineManager.VM as TaxQCDataRep;
            TaxQCDataRep.TP1086_23_12_pRow rObj = null;
            foreach (DataRow r in vm.TP1086_23_12_p.Rows)
            {
                TaxQCDataRep.TP1086_23_12_pRow cand = r as TaxQCDataRep.TP1086_23_12_pRow;
                if (cand.Seq == idx)
                {
                    rObj = cand;
                    break;
                }
            }

            return ((rObj != null) && !(rObj.Amt_T > -0.0001 && rObj.Amt_T < 0.0001));
        }
        /// <summary>
        /// Sums Amt_3 to Amt_7 of the first row whose Seq equals idx, the same columns
        /// L200_L300_Process adds. With no matching row the sum is 0, so the result is false.
        /// </summary>
        public static bool HasTP1086_23_12A(int idx)
        {
            TaxQCDataRep vm = TaxApplication.CurrentEngineManager.VM as TaxQCDataRep;
            TaxQCDataRep.TP1086_23_12A_pRow rObj = null;
            foreach (DataRow r in vm.TP1086_23_12A_p.Rows)
            {
                TaxQCDataRep.TP1086_23_12A_pRow cand = r as TaxQCDataRep.TP1086_23_12A_pRow;
                if (cand.Seq == idx)
                {
                    rObj = cand;
                    break;
                }
            }
            double totAmt = 0;
            if (rObj != null)
                totAmt = rObj.Amt_3 + rObj.Amt_4 + rObj.Amt_5 + rObj.Amt_6 + rObj.Amt_7;
            return !(totAmt > -0.0001 && totAmt < 0.0001);
        }

        /// <summary>
        /// Returns false for any idx.
        /// </summary>
        public static bool HasTP80_1(int idx)
        {
            return false;
        }

        /// <summary>
        /// Copies this form's values into KEY80 row idx. Seq gets idx, the SIN column gets p1.SIN,
        /// and each other column takes its value from the first of p1, p2, p3 and p4 that has a
        /// column of the same name.
        /// </summary>
        public void SetKeyingSummaryData(int idx)
        {
            engMgr.SetData(qcRep.KEY80, Strings.M(5275), idx, idx);
            engMgr.SetData(qcRep.KEY80, Strings.M(28361), idx, p1.SIN);
            TaxQCDataRep.KEY80Row kRow = qcRep.KEY80.Rows[idx] as TaxQCDataRep.KEY80Row;
            foreach (DataColumn c in qcRep.KEY80.Columns)
            {
                // Seq, the Strings.M(7028) column and the SIN column are not copied from the
                // pages.
                if (c.ColumnName.Equals(Strings.M(5275)) || c.ColumnName.Equals(Strings.M(7028)))
                {
                    continue;
                }
                if (c.ColumnName.Equals(Strings.M(28361)))
                {
                    continue;
                }
                DataRow tDr = null;
                if (p1.Table.Columns.Contains(c.ColumnName))
                {
                    tDr = p1;
                }
                else if (p2.Table.Columns.Contains(c.ColumnName))
                {
                    tDr = p2;
                }
                else if (p3.Table.Columns.Contains(c.ColumnName))
                {
                    tDr = p3;
                }
                else if (p4.Table.Columns.Contains(c.ColumnName))
                {
                    tDr = p4;
                }
                // Columns found on no page keep their current value.
                if (tDr == null)
                    continue;
                // A null page value is written as 0.0, 0 or an empty string, according to the
                // KEY80 column type.
                if (!tDr.IsNull(c.ColumnName))
                {
                    engMgr.SetData(qcRep.KEY80, c.ColumnName, idx, tDr[c.ColumnName]);
                }
                else
                {
                    if (c.DataType == typeof(double))
                    {
                        engMgr.SetData(qcRep.KEY80, c.ColumnName, idx, 0.0);
                    }
                    else if (c.DataType == typeof(int))
                    {
                        engMgr.SetData(qcRep.KEY80, c.ColumnName, idx, 0);
                    }
                    else
                    {
                        engMgr.SetData(qcRep.KEY80, c.ColumnName, idx, string.Empty);
                    }
                }
            }
        }
    }
}
