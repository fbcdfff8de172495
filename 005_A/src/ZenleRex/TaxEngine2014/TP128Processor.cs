/*
 * Calculates one record of a Quebec rental-income form and prepares it for online filing. The
 * constructor finds the TP128, TP1086_23_12 and TP1086_23_12A rows whose Seq matches the record
 * and binds the single TP128T total row. Either ProcessForm overload runs the base T776 processing
 * and then LocalProcessForm. On the first pass of each instance, LocalProcessForm copies keyed
 * values by the embedded metadata table and scales them by the ownership share in L38; it then
 * fills the CCA rows of TPT4007CALC, the TP128 and TP128T totals and two TP_D lines.
 * GenerateQCXMLNetfileSFD reads the computed rows, so it should run after processing.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using ZenleRex.TaxEngine2014.MRQXML;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Quebec processor for one record, layered on the T776 processor. It reuses that processor's
    /// engMgr, row, row1 and _rowId and adds the TP128 rows bound in the constructor.
    /// </summary>
    public class TP128Processor : TaxFormT776Processor
    {
        #region instance variables
        /// <summary>
        /// Quebec view model taken from the engine manager; every table access in this class goes
        /// through it.
        /// </summary>
        private TaxQCDataRep qcData;
        /// <summary>
        /// TP128 row whose Seq equals the rowid given to the constructor. Nearly every calculation
        /// here reads or writes this row.
        /// </summary>
        private TaxQCDataRep.TP128Row tp128Row;

        /// <summary>
        /// First row of TP128T, the one totals row shared by every TP128 record.
        /// </summary>
        private TaxQCDataRep.TP128TRow tp128TotalRow;

        /// <summary>
        /// TP1086_23_12 row with the same Seq, or null when that table has no rows.
        /// </summary>
        private TaxQCDataRep.TP1086_23_12Row tp1086Row;

        /// <summary>
        /// TP1086_23_12A row with the same Seq, or null when that table has no rows.
        /// </summary>
        private TaxQCDataRep.TP1086_23_12ARow tp1086ARow;
        /// <summary>
        /// Set after LocalProcessForm first runs AggregateKeyBox, so the full copy and ownership
        /// scaling happen once per instance. A change to L38 in ProcessForm(tabName, colName) still
        /// calls AggregateKeyBox directly.
        /// </summary>
        private bool keyBoxAggregated;
        #endregion

        #region constructor
        /// <summary>
        /// The engine manager's VM must be a TaxQCDataRep, and TP128T must already hold at least
        /// one row, because Rows[0] is read without a check.
        /// </summary>
        public TP128Processor(TaxEngineManager currentEngineMgr, int rowid)
            : base(currentEngineMgr, rowid)
        {
            qcData = currentEngineMgr.VM as TaxQCDataRep;
            // Linear search by Seq. If no row matches, the field keeps the last row visited; if
            // the table is empty, it stays null.
            foreach (DataRow loopVarRow in qcData.TP128.Rows)
            {
                tp128Row = loopVarRow as TaxQCDataRep.TP128Row;

                if (tp128Row.Seq == rowid)
                    break;
            }
            foreach (DataRow loopVarRow in qcData.TP1086_23_12.Rows)
            {
                tp1086Row = loopVarRow as TaxQCDataRep.TP1086_23_12Row;

                if (tp1086Row.Seq == rowid)
                    break;
            }

            foreach (DataRow loopVarRow in qcData.TP1086_23_12A.Rows)
            {
                tp1086ARow = loopVarRow as TaxQCDataRep.TP1086_23_12ARow;

                if (tp1086ARow.Seq == rowid)
                    break;
            }

            // Later writes to L390 through L394 go to this shared row, so each record's processing
            // rewrites the same totals.
            tp128TotalRow = qcData.TP128T.Rows[0] as TaxQCDataRep.TP128TRow;

            keyBoxAggregated = false;
        }
        #endregion

        #region local methods

        /// <summary>
        /// Static and never reassigned, so every instance shares the same value.
        /// </summary>
        private static char carriageReturn = Convert.ToChar(13);

        /// <summary>
        /// Cache shared by all instances, filled on the first read of Metadata and kept for the
        /// life of the process.
        /// </summary>
        private static DataTable metadata = null;

        /// <summary>
        /// Columns whose change makes ProcessForm recompute TPT4007CALC L4009 as J1 + J3 + J5 from
        /// T776P1.
        /// </summary>
        private static string[] incomeKeys = new string[] {"J1", "J3",
			"J5"};

        /// <summary>
        /// Columns whose change makes ProcessForm recompute TPT4007CALC L4013 as K1 + K3 + K4 from
        /// T776P1.
        /// </summary>
        private static string[] expenseKeys = new string[] {"K1", "K3",
			"K4"};

        /// <summary>
        /// Columns whose change makes ProcessForm copy T776P1 M1 into TPT4007CALC L4017. A change
        /// to K2 or M2 still copies only M1.
        /// </summary>
        private static string[] otherKeys = new string[] {"M1", "K2",
			"M2"};

        /// <summary>
        /// Lazy loader for the mapping table. Each row names a source (tab_name, col_name) and a
        /// destination (from_key, to_key). It is read from an embedded XML resource only on the
        /// first access.
        /// </summary>
        private static DataTable Metadata
        {
            get
            {
                if (metadata != null)
                    return metadata;

                Assembly assembly = Assembly.GetExecutingAssembly();
                Stream qClassStream = assembly.GetManifestResourceStream(TaxFormProcessor.assemblyName + ".TaxEngine2014.TPDocumentProceessors.Quebec.TP128.TP128T2.xml");
                DataSet ds = new DataSet();
                var dsReadSchemaResult = ds.ReadXml(qClassStream);
                // The table is copied out of the temporary DataSet, and that copy is what the
                // cache keeps.
                metadata = ds.Tables["Metadata"].Copy();
                return metadata;


            }
        }

        #endregion

        #region process form methods
        /// <summary>
        /// Reports that this record produces filing data unless Zero holds for all three of L378
        /// (net result), L110 and L500 (total CCA claimed).
        /// </summary>
        public override bool HasSFDRecords
        {
            get
            {
                return !(Zero(tp128Row.L378) && Zero(tp128Row.L110) && Zero(tp128Row.L500));
            }
        }




        protected override bool IsQC
        {
            get
            {
                return true;
            }
        }
        private void AggregateKeyBox()
        {
            DataTable pDt = Metadata;

            string tabName = string.Empty;
            string fromKey = string.Empty;
            string toKey = string.Empty;
            string value = string.Empty;

            foreach (DataRow rw in pDt.Rows)
            {
                // The locals do not line up with the column names: toKey holds from_key and value
                // holds to_key. So SetData receives (from_key, to_key), the same table-then-column
                // order that ProcessForm uses.
                tabName = (string)rw["tab_name"];
                fromKey = (string)rw["col_name"];
                toKey = (string)rw["from_key"];
                value = (string)rw["to_key"];

                engMgr.SetData(toKey,value,row,
                    engMgr.GetData(tabName,fromKey,row));

            }
            // Same sums that ProcessForm rebuilds for single edits. Here they are rebuilt at once,
            // because all keyed values have just been recopied.
            engMgr.SetData("TPT4007CALC","L4009",row,
                GetValue(engMgr.DataCache.T776P1,"J1",row)+
                GetValue(engMgr.DataCache.T776P1, "J3", row)+
                GetValue(engMgr.DataCache.T776P1, "J5", row));
            engMgr.SetData("TPT4007CALC", "L4013", row,
                GetValue(engMgr.DataCache.T776P1, "K1", row) +
                GetValue(engMgr.DataCache.T776P1, "K3", row) +
                GetValue(engMgr.DataCache.T776P1, "K4", row));
            // Province
            string M = GetString(engMgr.DataCache.T776P1, "J2", row);
            // J2 of T776P1 is turned into a symbol by ProvicialSymbol and stored in TP128 L16_3.
            // NetfileErrors later requires that value to be exactly 2 characters.
            engMgr.SetData(qcData.TP128, "L16_3", row, ProvicialSymbol(M));

            if (!tp128Row.IsL16_1Null())
                if (tp128Row.L16_1.Length > 0)
                    if (!tp128Row.IsL16_2Null())
                        if (tp128Row.L16_2.Length > 0)
                            if (tp128Row.L16_2.Contains(tp128Row.L16_1))
                            {
                                tp128Row.L16_2 = tp128Row.L16_2.Replace(tp128Row.L16_1, string.Empty);
                                tp128Row.L16_2 = tp128Row.L16_2.Trim();
                                if (tp128Row.L16_2.StartsWith(","))
                                    tp128Row.L16_2 = tp128Row.L16_2.Replace(",", string.Empty);
                            }
            // Must follow the copies above: the scaling multiplies values in place, so it has to
            // act on freshly copied amounts and not on ones already scaled.
            ApplyOwnershipShare();
        }

        /// <summary>
        /// Multiplies the TP128 columns named by each metadata to_key by L38 / 100. This happens
        /// only when the share lies in (0, 1]. Only keys starting with "L" whose second character
        /// is 2, 3 or 4 are scaled. For example, with L38 = 50 and to_key "L210", 1000 becomes 500,
        /// while "L110" and "L500" are left alone.
        /// </summary>
        private void ApplyOwnershipShare()
        {
            DataTable pDt = Metadata;

            string toKey = string.Empty;
            double val = 0.0;
            if (Nzero(tp128Row.L38))
                val = (tp128Row.L38) / 100.0;
            if (val > 0.0 && val <= 1.0)
                foreach (DataRow rw in pDt.Rows)
                {
                    toKey = (string)rw["to_key"];

                    if (toKey.StartsWith("L"))
                    {
                        int iKey = 0;
                        // Substring(1, 1) requires every to_key that starts with "L" to have at
                        // least two characters.
                        if (int.TryParse(toKey.Substring(1, 1), out iKey))
                            if (iKey > 1 && iKey < 5)
                                SetValue(qcData.TP128,toKey, _rowId,
                                    GetValue(qcData.TP128, toKey, _rowId) * val);
                    }
                }
        }
        /// <summary>
        /// Incremental path for a single edited cell. After the base processing, it copies only the
        /// first metadata mapping whose col_name and tab_name match, scales that one value,
        /// refreshes the affected TPT4007CALC sums and the province, and then runs
        /// LocalProcessForm. It returns the base validation message.
        /// </summary>
        public override string ProcessForm(string tabName, string colName)
        {
            string validateError = base.ProcessForm();
            DataTable pDt = Metadata;
            string tabName1 = string.Empty;
            string colName1 = string.Empty;
            string fromKey = string.Empty;
            string toKey = string.Empty;

            foreach (DataRow rw in pDt.Rows)
            {
                tabName1 = (string)rw["tab_name"];
                colName1 = (string)rw["col_name"];
                if (colName1.Equals(colName))
                {
                    if (tabName1.Equals(tabName))
                    {
                        fromKey = (string)rw["from_key"];
                        toKey = (string)rw["to_key"];
                        engMgr.SetData(fromKey,toKey,row,
                            engMgr.GetData(tabName1, colName1, row));
                        // Scaling only the value just copied keeps it from being multiplied again
                        // on later edits. L38 itself is never scaled.
                        if (toKey.StartsWith("L") && !toKey.Equals("L38"))
                        {
                            double val = 0.0;
                            if (Nzero(tp128Row.L38))
                                val = (tp128Row.L38) / 100.0;
                            if (val > 0.0 && val <= 1.0)
                            {
                                int iKey = 0;
                                if (int.TryParse(toKey.Substring(1, 1), out iKey))
                                    if (iKey > 1 && iKey < 5)
                                        SetValue(qcData.TP128, toKey,_rowId,
                                            GetValue(qcData.TP128, toKey, _rowId) * val);
                            }
                        }
                        else if (toKey.Equals("L38"))
                        {
                            // A new ownership share invalidates every scaled amount, so all
                            // mappings are recopied and rescaled with the new L38.
                            AggregateKeyBox();
                        }
                        // Only the first matching metadata row is applied; any later duplicates
                        // are ignored.
                        break;
                    }
                }
            }
            // L110 is refreshed from row1.L8299 on every call of this overload, before the totals
            // in LocalProcessForm use it.
            tp128Row.L110 = row1.L8299;
            foreach (string str in incomeKeys)
                if (str.Equals(colName))
                {
                    engMgr.SetData("TPT4007CALC", "L4009", row,
                        GetValue(engMgr.DataCache.T776P1, "J1", row) +
                        GetValue(engMgr.DataCache.T776P1, "J3", row) +
                        GetValue(engMgr.DataCache.T776P1, "J5", row));
                    break;
                }
            foreach (string str in expenseKeys)
                if (str.Equals(colName))
                {
                    engMgr.SetData("TPT4007CALC", "L4013", row,
                        GetValue(engMgr.DataCache.T776P1, "K1", row) +
                        GetValue(engMgr.DataCache.T776P1, "K3", row) +
                        GetValue(engMgr.DataCache.T776P1, "K4", row));
                    break;
                }
            foreach (string str in otherKeys)
                if (str.Equals(colName))
                {
                    engMgr.SetData("TPT4007CALC", "L4017", row,
                    GetValue(engMgr.DataCache.T776P1, "M1", row));
                    break;
                }

            // Province
            if (colName.Equals("J2"))
            {
                // Same province handling as AggregateKeyBox, repeated here so that editing J2
                // alone updates L16_3.
                string loc = GetString(engMgr.DataCache.T776P1, "J2", row);
                engMgr.SetData(qcData.TP128, "L16_3", row, ProvicialSymbol(loc));
            }

            LocalProcessForm();
            return validateError;
        }

        /// <summary>
        /// Validates the business address for online filing.
        /// </summary>
        /// <returns></returns>
        protected override StringCollection NetfileErrors
        {
            get
            {
                // Adds four address checks to the base errors. ADDR1 is added when both address
                // lines are empty, ADDR2 when L16_2 is empty, ADDR3 when L16_3 is not exactly 2
                // characters, and ADDR4 when L17 is not exactly 6 characters. One record can get
                // several of these at once.
                StringCollection errors = base.NetfileErrors;
                string P = string.Empty;
                if (!tp128Row.IsL16_1Null())
                    if (tp128Row.L16_1.Length > 0)
                        P += tp128Row.L16_1 + ",";
                if (!tp128Row.IsL16_2Null())
                    if (tp128Row.L16_2.Length > 0)
                        P += tp128Row.L16_2;

                if (P.Length==0)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR1, "TP128"));
                }
                if(GetString(tp128Row,"L16_2").Length == 0)
                {                   
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR2, "TP128"));
                }
                if(GetString(tp128Row,"L16_3").Length != 2)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR3, "TP128"));
                }

                if(GetString(tp128Row,"L17").Length != 6)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR4, "TP128"));
                }
                return errors;
            }
        }
        /// <summary>
        /// Full recalculation without an edited cell: base processing, then LocalProcessForm,
        /// returning the base validation message.
        /// </summary>
        public override string ProcessForm()
        {
            string validateError = base.ProcessForm();
            LocalProcessForm();              
            return validateError;
        }
        /// <summary>
        /// Writes a CCA column of TPT4007CALC scaled by the ownership share. The share is 1.0 when
        /// L38 is zero and 0.0 when L38 / 100 falls outside [0, 1]. For example, L38 = 25 and val =
        /// 400 store 100, L38 = 0 stores 400, and L38 = 150 stores 0.
        /// </summary>
        protected override void SetCCACol3and4(string colName, double val)
        {
            double percInt = 1.0;
            if (Nzero(tp128Row.L38))
                percInt = (tp128Row.L38) / 100.0;
            if (percInt < 0.0 || percInt > 1.0)
                percInt = 0.0;
            LocalSetValue("TPT4007CALC", colName, val * percInt);
        }
        /// <summary>
        /// Main calculation pass, in this order: key box (first call only), CCA class rates, CCA
        /// amounts per row, TP128 income, expense and net lines, TP128T totals with their TP_D
        /// transfers, the L38 cap, and the TP1086 totals. Later sections read values that earlier
        /// sections write.
        /// </summary>
        public void LocalProcessForm()
        {
            if (!keyBoxAggregated)
            {
                // aggregate key box
                AggregateKeyBox();
                keyBoxAggregated = true;
            }

            #region CCA classes
            // Marks which entries of ClsNumbers were already claimed by an earlier CCA row in this
            // pass.
            bool[] ClassUsed = new bool[ClsNumbers.Length];

            for (int ClassIndex = 0; ClassIndex < ClsNumbers.Length; ClassIndex++)
            {
                ClassUsed[ClassIndex] = false;
            }

            double curClassNbr;
            // Column keys are built by appending the row number to the line code, so row 3 of
            // L1040 is "L10403". A row with no class gets a zero rate in L1050.
            for (int CCARow = 1; CCARow <= CCA_AREA_COL_CNT; CCARow++)
            {
                curClassNbr = LocalGetValue("TPT4007CALC", "L1040" + CCARow);
                if (Nzero(curClassNbr))
                {
                    for (int Class = 0; Class < ClsNumbers.Length; Class++)
                    {
                        // Classes equal to 1, has 3 values (4,10,100)
                        if (!ClassUsed[Class] && curClassNbr == ClsNumbers[Class])      
                        {
                            ClassUsed[Class] = true;
                            LocalSetValue("TPT4007CALC", "L1050" + CCARow, percentForClass(curClassNbr));
                        }
                        // Class if used previously(error)
                        else if (ClassUsed[Class] && curClassNbr == ClsNumbers[Class])
                        {
                            // A repeated class is reported and its class number is cleared in
                            // L1040. The break stops the search for that row, so its L1050 is not
                            // rewritten in this pass.
                            engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.CCA_CLASS_DUP, Convert.ToString(curClassNbr));
                            // clear incorrect value
                            LocalSetValue("TPT4007CALC", "L1040" + CCARow, 0.0);
                            break;
                        }
                    }
                }
                else
                {
                    LocalSetValue("TPT4007CALC", "L1050" + CCARow, 0.0);
                }
            }
            #endregion CCA classes
            // The table is also written directly below, which bypasses LocalSetValue so the
            // engine's notification flag can be controlled for those writes.
            DataTable oTable = engMgr.FindTable("TPT4007CALC");
            #region QC CCA section
            for (int qcCCARow = 1; qcCCARow <= CCA_AREA_COL_CNT; qcCCARow++)
            {
                // Per CCA row: L1380 = L1210 + L1220 − L1360. The half adjustment in L1390 is
                // Sub(L1220, L1360) / 2 when Is50PercentApply allows it, else 0. L1400 is
                // Sub(L1380, L1390).
                double Y161 = LocalGetValue("TPT4007CALC", "L1210" + qcCCARow);    
                double Y162 = LocalGetValue("TPT4007CALC", "L1220" + qcCCARow);    
                //deduction
                double Y181 = LocalGetValue("TPT4007CALC", "L1360" + qcCCARow);    
                LocalSetValue("TPT4007CALC", "L1380" + qcCCARow, Y161 + Y162 - Y181);
                double Y164 = Sub(Y162,Y181);
                if (Is50PercentApply(qcCCARow,Y164))
                {
                    LocalSetValue("TPT4007CALC", "L1390" + qcCCARow, Y164 / 2.0);
                }
                else
                {
                    LocalSetValue("TPT4007CALC", "L1390" + qcCCARow, 0.0);
                }
                LocalSetValue("TPT4007CALC", "L1400" + qcCCARow, Sub(LocalGetValue("TPT4007CALC", "L1380" + qcCCARow),
                    LocalGetValue("TPT4007CALC", "L1390" + qcCCARow)));
                // Maximum claim for the row: L1400 times the class rate in L1050, over 100. For
                // example, 10000 at a rate of 30 gives 3000.
                double Y175 = LocalGetValue("TPT4007CALC", "L1400" + qcCCARow) * LocalGetValue("TPT4007CALC", "L1050" + qcCCARow) / 100.0;
                // When L1460 is unchecked, the claim L1420 is forced to the maximum. The
                // notification flag is turned on for the write and restored in finally even if the
                // write throws. DblEqual skips the write when the value would not change.
                if (!IsChecked("TPT4007CALC", "L1460"))
                {
                    bool notification = engMgr.EnableInMemDbNotification;
                    try
                    {
                        engMgr.EnableInMemDbNotification = true;
                        if (!DblEqual(oTable.Rows[_rowId][("L1420" + qcCCARow)], Y175))
                            oTable.Rows[_rowId][("L1420" + qcCCARow)] = Y175;
                    }
                    finally
                    {
                        engMgr.EnableInMemDbNotification = notification;
                    }
                }
                if (oTable != null)
                {
                    // A claim entered above the maximum is lowered to it; a smaller entered claim
                    // is kept.
                    if (Y175 < LocalGetValue("TPT4007CALC", "L1420" + qcCCARow))
                    {
                        bool notification = engMgr.EnableInMemDbNotification;
                        try
                        {
                            engMgr.EnableInMemDbNotification = true;
                            if (!DblEqual(oTable.Rows[_rowId][("L1420" + qcCCARow)], Y175))
                                oTable.Rows[_rowId][("L1420" + qcCCARow)] = Y175;
                        }
                        finally
                        {
                            engMgr.EnableInMemDbNotification = notification;
                        }
                    }
                }
                // Balance left after the claim: L1380 minus the claim in L1420.
                LocalSetValue("TPT4007CALC", "L1450" + qcCCARow, LocalGetValue("TPT4007CALC", "L1380" + qcCCARow) - LocalGetValue("TPT4007CALC", "L1420" + qcCCARow));
            }
            // The claims of all CCA rows are totalled into TP128 L500, which HasSFDRecords and the
            // TP128T L393 total read.
            double accruedCCAAmount = 0.0;
            for (int qcCCARow = 1; qcCCARow <= CCA_AREA_COL_CNT; qcCCARow++)
            {
                accruedCCAAmount = accruedCCAAmount + LocalGetValue("TPT4007CALC", "L1420" + qcCCARow);
            }
            tp128Row.L500 = accruedCCAAmount;
            #endregion QC CCA section

            #region HC03
            // swith VC%transer total from removed CCA result and taxable BI result
            tp128Row.L246_T = tp128Row.L246 + tp128Row.L246_1;
            tp128Row.L346_T = tp128Row.L346 + tp128Row.L346_1;

            #region transfer to TP128 J
            // L250 totals the income lines, including both L246 parts; L350 below totals the
            // matching expense lines.
            tp128Row.L250 = tp128Row.L200 + tp128Row.L210 + tp128Row.L212 + tp128Row.L214 +
                        tp128Row.L216 + tp128Row.L228 + tp128Row.L230 + tp128Row.L234 +
                        tp128Row.L238 + tp128Row.L246 + tp128Row.L246_1;
            #endregion transfer to TP128 J
            #region transfer to TP128 K
            tp128Row.L350 = tp128Row.L300 + tp128Row.L310 + tp128Row.L312 + tp128Row.L314 +
                        tp128Row.L316 + tp128Row.L328 + tp128Row.L330 + tp128Row.L334 +
                        tp128Row.L338 + tp128Row.L346 + tp128Row.L346_1;
            #endregion transfer to TP128 K

            tp128Row.L370 = Sub(tp128Row.L250, tp128Row.L350);
            // L371 is L110 minus the net of income and expenses. It is scaled by the share only
            // when 0 < L38 ≤ 100. For example, L371 = 8000 and L38 = 50 give DolMultiply(8000,
            // 0.5); with L38 = 0 or 120, L372 is the full 8000.
            tp128Row.L371 = tp128Row.L110 - tp128Row.L370;
            if (tp128Row.L38 > 0 && tp128Row.L38 <= 100)
                tp128Row.L372 = DolMultiply(tp128Row.L371, (tp128Row.L38) / 100.0);
            else
                tp128Row.L372 = tp128Row.L371;
            tp128Row.L374 = tp128Row.L372 - tp128Row.L373;
            tp128Row.L376 = tp128Row.L374 + tp128Row.L375;
            tp128Row.L378 = tp128Row.L376 - tp128Row.L377;
            #endregion HC03

            #region HC04
            // GetMultiValue reads L378 over the TP128 table into the shared total row, so every
            // record's result feeds the same L390.
            tp128TotalRow.L390 = GetMultiValue(qcData.TP128, "L378");
            #region transfer to TP128T L390
            tp128TotalRow.L392 = tp128TotalRow.L390 + tp128TotalRow.L391;
            #endregion transfer to TP128T L390
            #region transfer to TP128T L393
            tp128TotalRow.L393 = GetMultiValue(qcData.TP128, "L500");  
            #region transfer to TP128T L393
            // L393 is forced into the range allowed by L392. When L392 is negative, L393 becomes
            // 0. Otherwise L393 is capped at L392: L392 = 5000 and L393 = 7000 give L393 = 5000
            // and L394 = 0. A negative L393 is left as is.
            if (tp128TotalRow.L392 < 0.0)
                tp128TotalRow.L393 = 0.0;
            else if (tp128TotalRow.L393 > tp128TotalRow.L392)
                tp128TotalRow.L393 = tp128TotalRow.L392;
            #endregion transfer to TP128T L393
            tp128TotalRow.L394 = tp128TotalRow.L392 - tp128TotalRow.L393;

            // Net total after deductions goes to TP_D L28. GetMultiValue of TP128 L4017 goes to
            // TP_D L210.
            SetValue(qcData.TP_D, "L28", tp128TotalRow.L394);
            #endregion transfer to TP128T L394
            #region transfer to TP128T L396
            SetValue(qcData.TP_D, "L210", GetMultiValue(qcData.TP128, "L4017"));
            #endregion transfer to TP128T L396
            #endregion HC04

            #region HC75 HC81
            // The cap runs after the calculations above, so this pass has already used the
            // uncapped value. For example, L38 = 120 gave L372 = L371, and the next pass sees L38
            // = 100.
            if (tp128Row.L38 > 100.00)
                tp128Row.L38 = 100.00;
            #endregion HC75 HC81

            #region HC86 HC91 HC68
            // Amt_T sums Amt_1 to Amt_8. When the A row exists, its Amt_3 to Amt_7 are added too.
            // HasTP1086_23_12 and GenerateQCXMLNetfileSFD test this total.
            if (tp1086Row != null)
                tp1086Row.Amt_T = tp1086Row.Amt_1 + tp1086Row.Amt_2 + tp1086Row.Amt_3 + tp1086Row.Amt_4 + tp1086Row.Amt_5 +
                    tp1086Row.Amt_6 + tp1086Row.Amt_7 + tp1086Row.Amt_8;
            if (tp1086ARow != null && tp1086Row != null)
                tp1086Row.Amt_T += (tp1086ARow.Amt_3 + tp1086ARow.Amt_4 + tp1086ARow.Amt_5 +
                    tp1086ARow.Amt_6 + tp1086ARow.Amt_7);
            #endregion HC86 HC91 
        }

        /// <summary>
        /// Fills the filing object from the calculated rows and returns it; AddNode may hand back a
        /// different instance, so callers must use the return value. It reads Amt_T and the TP128
        /// lines, so it expects LocalProcessForm to have run. It also writes L246_T, L246_T_1,
        /// L346_T, V900 and the TVQ fields back into the data rows.
        /// </summary>
        public ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_128
            GenerateQCXMLNetfileSFD(ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP_128 tp128, byte nextSFDId)
        {
            // Sequence number that the caller supplies for this form within the filing.
            tp128.ZG = nextSFDId;
            tp128.ZGSpecified = true;
            tp128.Z6 = "0";
            // Period start and end come from the T776 base row and are formatted by ToQCDate.
            tp128.Z8 = ToQCDate(row1.from);

            tp128.Z9 = ToQCDate(row1.to);


            // the whole address is given in one string in Z16
            string Adresse = string.Empty;
            if (!tp128Row.IsL16_1Null())
                if (tp128Row.L16_1.Length > 0)
                    Adresse += tp128Row.L16_1 + ",";
            if (!tp128Row.IsL16_2Null())
                if (tp128Row.L16_2.Length > 0)
                    Adresse += tp128Row.L16_2;
            tp128.Z16 = Adresse;
            if (!tp128Row.IsL18_1Null())
                if (tp128Row.L18_1.Length > 0)
                    tp128.Z18 = tp128Row.L18_1;

            if (!tp128Row.IsL16_3Null())
                if (tp128Row.L16_3.Length > 0)
                    tp128.Z181 = tp128Row.L16_3;

            if (!tp128Row.IsL18_2Null())
                if (tp128Row.L18_2.Length > 0)
                    tp128.Z19 = ProvForQC(tp128Row.L18_2);

            if (!tp128Row.IsL20Null())
                if (tp128Row.L20.Length > 0)
                    tp128.Z20 = tp128Row.L20;
            // A checked box is written as "0"; an unchecked box leaves the element unset.
            if (IsChecked(tp128Row, "L28"))
                tp128.Z32 = "0";
            if (IsChecked(tp128Row, "L30"))
                tp128.Z33 = "0";
            if (tp128Row.L34 > 0)
            {
                // The cast drops the fraction, so 12.7 becomes 12.
                tp128.Z34 = (ushort)(tp128Row.L34);
                tp128.Z34Specified = true;
            }
            if (Nzero(tp128Row.L36))
            {
                // Values added through AddNode also need their Specified flag set, or
                // XmlSerializer leaves the element out.
                tp128 = AddNode(tp128, "Z36", tp128Row.L36) as TP1DDeclarationFormulaire_TP1DTP_128;
                tp128.Z36Specified = true;
            }
            if (Nzero(tp128Row.L38))
            {
                tp128 = AddNode(tp128, "Z38", tp128Row.L38) as TP1DDeclarationFormulaire_TP1DTP_128;
                tp128.Z38Specified = true;
            }
            // Z40 is 2 when CommonQuebec equals "COMMON.UI.LETTER.Y". Otherwise it is 3 when the
            // first partner's percentage is strictly between 0 and 100, and 1 in every other case,
            // for example when P1Perc = 100.
            int eligibility = 1;
            bool sameForQcAndFederal = GetString(row1, "CommonQuebec").Equals("COMMON.UI.LETTER.Y");
            if (sameForQcAndFederal)
                eligibility = 2;
            else
                if (tp128Row.P1Perc > 0.0 && tp128Row.P1Perc < 100.0)
                    eligibility = 3;

            tp128.Z40 = Convert.ToString(eligibility);

            // Each of the four partners is written only when their percentage lies strictly
            // between 0 and 100. The identifier is included only when it is exactly 9 characters,
            // but the percentage is added either way.
            if (tp128Row.P1Perc > 0.0)
                if (tp128Row.P1Perc < 100.0)
                {
                    if (!tp128Row.IsP1SinNull())
                        if (tp128Row.P1Sin.Length == 9)
                            tp128.Z50 = tp128Row.P1Sin;
                    tp128 = AddNode(tp128, "Z51", tp128Row.P1Perc) as TP1DDeclarationFormulaire_TP1DTP_128;
                    tp128.Z51Specified = true;
                }
            if (tp128Row.P2Perc > 0.0)
                if (tp128Row.P2Perc < 100.0)
                {
                    if (!tp128Row.IsP2SinNull())
                        if (tp128Row.P2Sin.Length == 9)
                            tp128.Z55 = tp128Row.P2Sin;
                    tp128 = AddNode(tp128, "Z56", tp128Row.P2Perc) as TP1DDeclarationFormulaire_TP1DTP_128;
                    tp128.Z56Specified = true;
                }
            if (tp128Row.P3Perc > 0.0 && tp128Row.P3Perc < 100.0)
            {
                if (!tp128Row.IsP3SinNull())
                    if (tp128Row.P3Sin.Length == 9)
                        tp128.Z60 = tp128Row.P3Sin;
                tp128 = AddNode(tp128, "Z61", tp128Row.P3Perc) as TP1DDeclarationFormulaire_TP1DTP_128;
                tp128.Z61Specified = true;
            }
            if (tp128Row.P4Perc > 0.0 && tp128Row.P4Perc < 100.0)
            {
                if (!tp128Row.IsP4SinNull())
                    if (tp128Row.P4Sin.Length == 9)
                        tp128.Z65 = tp128Row.P4Sin;
                tp128 = AddNode(tp128, "Z66", tp128Row.P4Perc) as TP1DDeclarationFormulaire_TP1DTP_128;
                tp128.Z66Specified = true;
            }

            // Recomputed here as in LocalProcessForm. L246_T_1 takes L246_2 whenever L246_2 is not
            // null, whatever L246_1 holds.
            tp128Row.L246_T = tp128Row.L246 + tp128Row.L246_1;
            if (Nzero(tp128Row.L246_1))
            {
                if (!tp128Row.IsL246_2Null())
                    tp128Row.L246_T_1 = tp128Row.L246_2;
            }
            else
            {
                if (!tp128Row.IsL246_2Null())
                    tp128Row.L246_T_1 = tp128Row.L246_2;
            }

            tp128Row.L346_T = tp128Row.L346 + tp128Row.L346_1;

            // Runs only when the Amt_T total from LocalProcessForm is nonzero; V900 is then set to
            // 3. Each TVQ1_n and TVQ2_n pair is joined with ";" and kept only if the result is
            // exactly 16 characters, separator included; otherwise it is emptied. A pair with
            // either part null leaves TVQ_n unchanged.
            if (tp1086Row != null)
            {
                if (Nzero(tp1086Row.Amt_T))
                {
                    tp1086Row.V900 = 3;
                    if (!tp1086Row.IsTVQ1_1Null() && !tp1086Row.IsTVQ2_1Null())
                    {
                        tp1086Row.TVQ_1 = tp1086Row.TVQ1_1 + ";" + tp1086Row.TVQ2_1;
                        if (tp1086Row.TVQ_1.Length != 16)
                            tp1086Row.TVQ_1 = string.Empty;
                    }
                    if (!tp1086Row.IsTVQ1_2Null() && !tp1086Row.IsTVQ2_2Null())
                    {
                        tp1086Row.TVQ_2 = tp1086Row.TVQ1_2 + ";" + tp1086Row.TVQ2_2;
                        if (tp1086Row.TVQ_2.Length != 16)
                            tp1086Row.TVQ_2 = string.Empty;
                    }
                    if (!tp1086Row.IsTVQ1_3Null() && !tp1086Row.IsTVQ2_3Null())
                    {
                        tp1086Row.TVQ_3 = tp1086Row.TVQ1_3 + ";" + tp1086Row.TVQ2_3;
                        if (tp1086Row.TVQ_3.Length != 16)
                            tp1086Row.TVQ_3 = string.Empty;
                    }
                    if (!tp1086Row.IsTVQ1_4Null() && !tp1086Row.IsTVQ2_4Null())
                    {
                        tp1086Row.TVQ_4 = tp1086Row.TVQ1_4 + ";" + tp1086Row.TVQ2_4;
                        if (tp1086Row.TVQ_4.Length != 16)
                            tp1086Row.TVQ_4 = string.Empty;
                    }
                    if (!tp1086Row.IsTVQ1_5Null())
                        if (!tp1086Row.IsTVQ2_5Null())
                        {
                            tp1086Row.TVQ_5 = tp1086Row.TVQ1_5 + ";" + tp1086Row.TVQ2_5;
                            if (tp1086Row.TVQ_5.Length != 16)
                                tp1086Row.TVQ_5 = string.Empty;
                        }
                    if (!tp1086Row.IsTVQ1_6Null())
                        if (!tp1086Row.IsTVQ2_6Null())
                        {
                            tp1086Row.TVQ_6 = tp1086Row.TVQ1_6 + ";" + tp1086Row.TVQ2_6;
                            if (tp1086Row.TVQ_6.Length != 16)
                                tp1086Row.TVQ_6 = string.Empty;
                        }
                    if (!tp1086Row.IsTVQ1_7Null() && !tp1086Row.IsTVQ2_7Null())
                    {
                        tp1086Row.TVQ_7 = tp1086Row.TVQ1_7 + ";" + tp1086Row.TVQ2_7;
                        if (tp1086Row.TVQ_7.Length != 16)
                            tp1086Row.TVQ_7 = string.Empty;
                    }
                    if (!tp1086Row.IsTVQ1_8Null())
                        if (!tp1086Row.IsTVQ2_8Null())
                        {
                            tp1086Row.TVQ_8 = tp1086Row.TVQ1_8 + ";" + tp1086Row.TVQ2_8;
                            if (tp1086Row.TVQ_8.Length != 16)
                                tp1086Row.TVQ_8 = string.Empty;
                        }
                }
            }
            // Same joining rule for items 3 to 7 of the A row. It is gated by the main row's
            // Amt_T, and V900 is set to 3 again.
            if (tp1086ARow != null && tp1086Row != null)
            {
                if (Nzero(tp1086Row.Amt_T))
                {
                    tp1086Row.V900 = 3;
                    if (!tp1086ARow.IsTVQ1_3Null())
                        if (!tp1086ARow.IsTVQ2_3Null())
                        {
                            tp1086ARow.TVQ_3 = tp1086ARow.TVQ1_3 + ";" + tp1086ARow.TVQ2_3;
                            if (tp1086ARow.TVQ_3.Length != 16)
                                tp1086ARow.TVQ_3 = string.Empty;
                        }
                    if (!tp1086ARow.IsTVQ1_4Null() && !tp1086ARow.IsTVQ2_4Null())
                    {
                        tp1086ARow.TVQ_4 = tp1086ARow.TVQ1_4 + ";" + tp1086ARow.TVQ2_4;
                        if (tp1086ARow.TVQ_4.Length != 16)
                            tp1086ARow.TVQ_4 = string.Empty;
                    }
                    if (!tp1086ARow.IsTVQ1_5Null())
                        if (!tp1086ARow.IsTVQ2_5Null())
                        {
                            tp1086ARow.TVQ_5 = tp1086ARow.TVQ1_5 + ";" + tp1086ARow.TVQ2_5;
                            if (tp1086ARow.TVQ_5.Length != 16)
                                tp1086ARow.TVQ_5 = string.Empty;
                        }
                    if (!tp1086ARow.IsTVQ1_6Null() && !tp1086ARow.IsTVQ2_6Null())
                    {
                        tp1086ARow.TVQ_6 = tp1086ARow.TVQ1_6 + ";" + tp1086ARow.TVQ2_6;
                        if (tp1086ARow.TVQ_6.Length != 16)
                            tp1086ARow.TVQ_6 = string.Empty;
                    }
                    if (!tp1086ARow.IsTVQ1_7Null())
                        if (!tp1086ARow.IsTVQ2_7Null())
                        {
                            tp1086ARow.TVQ_7 = tp1086ARow.TVQ1_7 + ";" + tp1086ARow.TVQ2_7;
                            if (tp1086ARow.TVQ_7.Length != 16)
                                tp1086ARow.TVQ_7 = string.Empty;
                        }
                }
            }

            // Starts from an empty financial-information object and serialises it to XML, so that
            // elements named by the model can be appended by name and then deserialised back into
            // the typed object.
            TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres infMontants 
                = new TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres();

            tp128.Informations_financieres = infMontants;
            XmlDocument fulllAdjFormXmlDoc = XmlDoc(SerializeObject(tp128.Informations_financieres));
            XmlElement rootNode = fulllAdjFormXmlDoc.DocumentElement;
            double val = 0.0;
            int intVal = 0;
            string strVal;
            // Each row of the shared model table maps a data cell (ClassName, ColName) to an
            // output element DClassId, with a handling type taken from BaseColName or, failing
            // that, FullColName.
            QCNetfileDS DS = QuebecTaxProcessor.DS;
            foreach (DataRow drModel in DS.TP128.Rows)
            {

                // Model rows missing a class or column name, or with neither type column filled,
                // produce nothing.
                if (drModel.IsNull("ClassName") || drModel.IsNull("ColName") || drModel["ClassName"].ToString().Length == 0 || drModel["ColName"].ToString().Length == 0)
                    continue;

                string strColName = string.Empty;
                if (!drModel.IsNull("BaseColName") && drModel["BaseColName"].ToString().Length > 0)
                    strColName = drModel["BaseColName"].ToString();
                else if (!drModel.IsNull("FullColName") && drModel["FullColName"].ToString().Length > 0)
                    strColName = drModel["FullColName"].ToString();
                else
                    continue;

                int curRow = row;
                // This one class is read with row index -1 instead of this record's row.
                if (((string)drModel["ClassName"]).Equals("Cum_DPA_1988_Other_bldg"))
                    curRow = -1;

                switch (strColName)
                {
                    // Year element only when the value is nonzero.
                    case "ClassStartYear":
                        intVal = GetInt((string)drModel["ClassName"], (string)drModel["ColName"],curRow);
                        if (intVal != 0)
                        {
                            XmlNode primaryNode = fulllAdjFormXmlDoc.CreateElement((string)drModel["DClassId"]);
                            primaryNode.InnerText = Convert.ToString(intVal);
                            XmlNode secondryNode = rootNode.AppendChild(primaryNode);
                        }
                        break;
                    // Rounded to cents and written with two decimals only when its size exceeds
                    // 0.02. For example, 0.02 is skipped, 0.03 gives "0.03" and −5.456 gives
                    // "−5.46".
                    case "CurrClaim":
                        val = GetValue((string)drModel["ClassName"], (string)drModel["ColName"], curRow);
                        val = System.Math.Round(val, 2);
                        if (Nzero(val))
                        {
                            if (val > 0.02 || val < -0.02)
                            {
                                XmlNode primaryNode = fulllAdjFormXmlDoc.CreateElement((string)drModel["DClassId"]);
                                primaryNode.InnerText = string.Format("{0:F2}",val);
                                XmlNode secondryNode = rootNode.AppendChild(primaryNode);
                            }
                        }
                        break;
                    // A checked box becomes an element holding "0"; an unchecked one is omitted.
                    case "UCCategories":
                        if (IsChecked((string)drModel["ClassName"], (string)drModel["ColName"],curRow))
                        {
                            XmlNode primaryNode = fulllAdjFormXmlDoc.CreateElement((string)drModel["DClassId"]);
                            primaryNode.InnerText = "0";
                            XmlNode secondryNode = rootNode.AppendChild(primaryNode);
                        }
                        break;
                    // The empty check is made before Trim, so a text of only spaces still adds an
                    // element with empty content.
                    case "Description":
                        strVal = GetString((string)drModel["ClassName"], (string)drModel["ColName"],curRow);
                        if (strVal.Length > 0)
                        {
                            XmlNode primaryNode = fulllAdjFormXmlDoc.CreateElement((string)drModel["DClassId"]);
                            primaryNode.InnerText = strVal.Trim();
                            XmlNode secondryNode = rootNode.AppendChild(primaryNode);
                        }
                        break;
                }
            }
            // Deserialising the edited document replaces the empty object, so the appended
            // elements reach the returned tp128.
            tp128.Informations_financieres =
                DeserializeObject(fulllAdjFormXmlDoc, new XmlSerializer(typeof(TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres)))
                as TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres;


            return tp128;
        }


        #region static methods
        /// <summary>
        /// Uses the application's current engine manager, not an instance. The row is chosen by Seq
        /// with the same last-row fallback as the constructor. It returns true only when Amt_T lies
        /// outside ±0.0001: 0.00005 gives false and 0.01 gives true.
        /// </summary>
        public static bool HasTP1086_23_12(int idx)
        {
            TaxQCDataRep qdr = TaxApplication.CurrentEngineManager.VM as TaxQCDataRep;
            TaxQCDataRep.TP1086_23_12Row data = null;
            foreach (DataRow loopVarRow in qdr.TP1086_23_12.Rows)
            {
                data = loopVarRow as TaxQCDataRep.TP1086_23_12Row;

                if (data.Seq == idx)
                    break;
            }
            return data != null && !(data.Amt_T > -0.0001 && data.Amt_T < 0.0001);
        }
        /// <summary>
        /// Same lookup on the A table, testing the sum of Amt_3 to Amt_7 against ±0.0001. An empty
        /// table gives a sum of 0 and so false.
        /// </summary>
        public static bool HasTP1086_23_12A(int idx)
        {
            TaxQCDataRep qdr = TaxApplication.CurrentEngineManager.VM as TaxQCDataRep;
            TaxQCDataRep.TP1086_23_12ARow data = null;
            foreach (DataRow loopVarRow in qdr.TP1086_23_12A.Rows)
            {
                data = loopVarRow as TaxQCDataRep.TP1086_23_12ARow;

                if (data.Seq == idx)
                    break;
            }
            double summ = 0.0;
            if (data != null)
                summ = data.Amt_3 + data.Amt_4 + data.Amt_5 + 
                    data.Amt_6 + data.Amt_7;
            return !(summ > -0.0001 && summ < 0.0001);
        }
        /// <summary>
        /// Resets every KEY128 row. Seq and L11 are zeroed first, then every column is set through
        /// SetData to 0.0, 0 or an empty string according to its data type, Seq included.
        /// </summary>
        public static void ClearKeyingSummaryData()
        {
            TaxEngineManager mgr = TaxApplication.CurrentEngineManager;
            TaxQCDataRep qdr = mgr.VM as TaxQCDataRep;
            for (int I = 0; I < qdr.KEY128.Rows.Count; I++)
            {
                var rw = qdr.KEY128.Rows[I] as TaxQCDataRep.KEY128Row;
                rw.Seq = 0;
                rw.L11 = 0;
                foreach (DataColumn c in qdr.KEY128.Columns)
                {
                    if(c.DataType == typeof(double))
                        mgr.SetData(qdr.KEY128, c.ColumnName, I, 0.0);
                    else if (c.DataType == typeof(int))
                        mgr.SetData(qdr.KEY128, c.ColumnName, I, 0);
                    else
                        mgr.SetData(qdr.KEY128, c.ColumnName, I, string.Empty);

                }
            }
        }
        /// <summary>
        /// Fills KEY128 row idx, which must already exist, from this record. Seq gets idx and L10
        /// gets the TP128 SIN. Every other KEY128 column except L1 is copied from the TP128 column
        /// of the same name, with nulls replaced by 0.0, 0 or an empty string by type. Such names
        /// must therefore exist in TP128 too.
        /// </summary>
        public void SetKeyingSummaryData(int idx)
        {
            engMgr.SetData(qcData.KEY128, "Seq", idx, idx);
            engMgr.SetData(qcData.KEY128, "L10", idx, tp128Row.SIN);
            var data = qcData.KEY128.Rows[idx] as TaxQCDataRep.KEY128Row;
            foreach (DataColumn c in qcData.KEY128.Columns)
            {
                if (c.ColumnName.Equals("Seq"))
                    continue;
                if (c.ColumnName.Equals("L1") || c.ColumnName.Equals("L10"))
                    continue;
                
                if(!tp128Row.IsNull(c.ColumnName))
                    engMgr.SetData(qcData.KEY128,c.ColumnName, idx, tp128Row[c.ColumnName]);
                else
                {
                    if (c.DataType == typeof(double))
                        engMgr.SetData(qcData.KEY128, c.ColumnName, idx, 0.0);
                    else if (c.DataType == typeof(int))
                        engMgr.SetData(qcData.KEY128, c.ColumnName, idx, 0);
                    else
                        engMgr.SetData(qcData.KEY128, c.ColumnName, idx, string.Empty);
                }
            }
        }

        #endregion static methods
        #endregion
    }
}
