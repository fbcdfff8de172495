/*
 * Computes and exports one KQQ row taken from the RMR passed to the constructor. ZI derives a
 * chain of amounts on that row, each step reading fields set by earlier steps, and BI then reports
 * whether the final total BK passes TJ. KI, AI and HI each walk the static lineCodes table in
 * order, read the row column named in each entry and emit its code with the value truncated to an
 * integer: KI as one string, AI as lines on a stream, HI as return lines on a
 * SelectedFinancialDataType. IHK is a static helper that runs JQ over a row's columns between
 * EQ(true) and AQ.
 */
namespace A {
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.IO;
    using ZenleRex.TaxEngine2014;
    using ZenleRex.TaxEngine2014.CRAXML;
    using ZenleRex.TaxEngine2014.TaxDataRep;

    /// <summary>
    /// Works on a single row fixed at construction; every member below reads or writes that row,
    /// and only ZI checks it for null before use.
    /// </summary>
    public class LMR : DSB {
        /// <summary>
        /// Set once by the constructor; because the cast uses as, it is null when the indexed row
        /// is not a KQQ.
        /// </summary>
        private ZenleRex.TaxEngine2014.TaxDataRep.KQQ row;
        /// <summary>
        /// Fifteen entries, each holding a code, a row column name and a third text; KI, AI and HI
        /// read the first two and keep this order in their output.
        /// </summary>
        private static string[,] lineCodes;

        /// <summary>
        /// The row is looked up through L after base(study) has run, using rindex as a position in
        /// T777's rows.
        /// </summary>
        public LMR(RMR study, int rindex)
            : base(study) {
            this.row = L.RQ.T777.Rows[rindex] as ZenleRex.TaxEngine2014.TaxDataRep.KQQ;
        }

        /// <summary>
        /// Runs once before LMR is first used, so lineCodes is filled before any instance method
        /// reads it.
        /// </summary>
        static LMR() {
            var s = new string[15, 3];
            s[0, 0] = "303";
            s[0, 1] = "UB";
            s[0, 2] = "V";
            s[1, 0] = "304";
            s[1, 1] = "CQ";
            s[1, 2] = "V";
            s[2, 0] = "305";
            s[2, 1] = "RQ";
            s[2, 2] = "V";
            s[3, 0] = "306";
            s[3, 1] = "DQ";
            s[3, 2] = "V";
            s[4, 0] = "307";
            s[4, 1] = "KQ";
            s[4, 2] = "V";
            s[5, 0] = "308";
            s[5, 1] = "ZQ";
            s[5, 2] = "V";
            s[6, 0] = "309";
            s[6, 1] = "BQ";
            s[6, 2] = "V";
            s[7, 0] = "310";
            s[7, 1] = "XQ";
            s[7, 2] = "V";
            s[8, 0] = "311";
            s[8, 1] = "QQ";
            s[8, 2] = "V";
            s[9, 0] = "312";
            s[9, 1] = "GK";
            s[9, 2] = "V";
            s[10, 0] = "313";
            s[10, 1] = "IK";
            s[10, 2] = "V";
            s[11, 0] = "314";
            s[11, 1] = "TK";
            s[11, 2] = "V";
            s[12, 0] = "315";
            s[12, 1] = "NK";
            s[12, 2] = "V";
            s[13, 0] = "316";
            s[13, 1] = "QZ";
            s[13, 2] = "V";
            s[14, 0] = "318";
            s[14, 1] = "RZ";
            s[14, 2] = "V";

            lineCodes = s;
        }

        /// <summary>
        /// Fills the row's derived fields in a fixed order, because later steps read amounts set by
        /// earlier ones; it returns an empty string on every path.
        /// </summary>
        public override string ZI() {
            if (row == null) {
                return "";
            }

            // Net amount floored at zero: EZ 1000, HZ 200 and IZ 1500 give -300, which is stored
            // as 0.
            row.PZ  = row.EZ + row.HZ - row.IZ;
            if (row.PZ < 0) {
                row.PZ = 0;
            }
            // Looked up once and reused by both capping blocks below.
            var IsQUE = XV(row, "65");
            // 50.0 / 100.0 is the double 0.5, so LZ is half of PU(HZ, IZ); UZ is what remains of
            // PZ after it.
            row.LZ = PU(row.HZ, row.IZ) * (50.0 / 100.0);
            row.UZ = row.PZ - row.LZ;
            // Cap of 20 percent of UZ: PZ 1200 with LZ 100 gives UZ 1100 and max 220.
            var max = row.UZ * (20.0 / 100.0);
            // When XV is false, KB is overwritten with the cap. When it is true, the stored KB is
            // kept and is cut back only while L.CQ is false, so a KB of 300 against a max of 220
            // stays 300 if L.CQ is true.
            if (!IsQUE) {
                row.KB = max;
            }
            if (row.KB > max) {
                if (!L.CQ) {
                    row.KB = max;
                }
            }
            // BB is taken after KB has been settled, so it reflects the capped value.
            row.BB = row.PZ - row.KB;

            // Same steps as the block above, applied to AZ, SZ and TZ, except that the cap is 30
            // percent of VZ and the results go to ZB and QB.
            row.NZ = row.AZ + row.SZ - row.TZ;
            if (row.NZ < 0) {
                row.NZ = 0;
            }
            row.JZ = PU(row.SZ, row.TZ) * (50.0 / 100.0);
            row.VZ = row.NZ - row.JZ;
            max = row.VZ * (30.0 / 100.0);
            if (!IsQUE) {
                row.ZB = max;
            }
            if (row.ZB > max) {
                if (!L.CQ) {
                    row.ZB = max;
                }
            }
            row.QB = row.NZ - row.ZB;

            // The next three blocks repeat one pattern on separate fields: UB, KQ and CQ from CB,
            // TB, HB and WB; then VB, ZQ and RQ from RB, PB, SB and GB; then XQ, BQ and DQ from
            // DB, JB, IB and EB.
            var strTemp = "";
            var Flag = false;
            row.UB = 0;
            // When RO() is true, the stored CB is ignored and an empty code is compared instead.
            if (row.RO()) {
                strTemp = "";
            } else {
                strTemp = row.CB;
            }

            // An eight-character code is cut to its first four characters before the comparison;
            // codes of any other length are compared whole.
            if (strTemp.Length == 8) {
                strTemp = strTemp.Substring(0, 4);
            }

            // A match with RMR.B takes half of HB, but only when NJ(TB) holds, and sets Flag;
            // otherwise UB stays 0. Without a match, UB is the full WB when NJ(TB) holds, or half
            // of WB when both WB and TB pass TJ.
            if (strTemp.Equals(RMR.B)) {
                if (NJ(row.TB)) {
                    Flag = true;
                    row.UB = row.HB * (50.0 / 100.0);
                }
            } else {
                if (NJ(row.TB)) {
                    row.UB = row.WB;
                } else if (TJ(row.WB)) {
                    if (TJ(row.TB)) {
                        // 50 / 100.0 divides an int by a double, so the factor is 0.5 rather than
                        // the 0 that 50 / 100 would give.
                        row.UB = row.WB * (50 / 100.0);
                    }
                }
            }

            // KQ is cut to 30 percent of UB even when UB is 0, which forces any positive KQ to 0;
            // with UB 1000, a KQ of 450 becomes 300.
            max = row.UB * (30.0 / 100.0);
            if (row.KQ > max) {
                row.KQ = max;
            }

            // TJ(TB) takes priority and zeroes CQ. Otherwise CQ is HB less KQ when Flag is set, or
            // WB less KQ when it is not.
            if (TJ(row.TB))
            {
                row.CQ = 0;
            } else if (Flag)
            {
                row.CQ = row.HB - row.KQ;
            } else {
                row.CQ = row.WB - row.KQ;
            }

            // Flag is reset so the match from the previous block does not carry into this one.
            Flag = false;
            row.VB = 0;
            if (row.FO()) {
                strTemp = "";
            } else {
                strTemp = row.RB;
            }

            if (strTemp.Length == 8) {
                strTemp = strTemp.Substring(0, 4);
            }

            if (strTemp.Equals(RMR.B)) {
                if (NJ(row.PB)) {
                    Flag = true;
                    row.VB = row.SB * (50.0 / 100.0);
                }
            } else {
                if (NJ(row.PB)) {
                    row.VB = row.GB;
                } else if (TJ(row.GB)) {
                    if (TJ(row.PB)) {
                        row.VB = row.GB * (50 / 100.0);
                    }
                }
            }

            max = row.VB * (30.0 / 100.0);
            if (row.ZQ > max) {
                row.ZQ = max;
            }

            if (TJ(row.PB))
            {
                row.RQ = 0;
            } else if (Flag)
            {
                row.RQ = row.SB - row.ZQ;
            } else {
                row.RQ = row.GB - row.ZQ;
            }

            Flag = false;
            row.XQ = 0;
            if (row.OO()) {
                strTemp = "";
            } else {
                strTemp = row.DB;
            }

            if (strTemp.Length == 8) {
                strTemp = strTemp.Substring(0, 4);
            }

            if (strTemp.Equals(RMR.B)) {
                if (NJ(row.JB)) {
                    Flag = true;
                    row.XQ = row.IB * (50.0 / 100.0);
                }
            } else {
                if (NJ(row.JB)) {
                    row.XQ = row.EB;
                } else if (TJ(row.EB)) {
                    if (TJ(row.JB)) {
                        row.XQ = row.EB * (50 / 100.0);
                    }
                }
            }

            max = row.XQ * (30.0 / 100.0);
            if (row.BQ > max) {
                row.BQ = max;
            }

            if (TJ(row.JB))
            {
                row.DQ = 0;
            } else if (Flag)
            {
                row.DQ = row.IB - row.BQ;
            } else {
                row.DQ = row.EB - row.BQ;
            }

            // These totals read all three capped amounts, so they must follow the three blocks
            // above.
            row.QQ = row.KQ + row.ZQ + row.BQ;
            row.GK = row.ZB + row.QQ;
            row.IK = row.DK + row.FK + row.YK + row.WK + row.GK + row.MK + row.EK + row.AK;
            // TK scales IK by CK / RK only when TJ(RK) holds, and is 0 otherwise; CK 1, RK 4 and
            // IK 800 give TK 200.
            if (TJ(row.RK)) {
                row.TK = (row.CK / row.RK) * row.IK;
            } else {
                row.TK = 0;
            }
            row.NK = PU(row.TK, row.PK);
            row.QZ = row.JK + row.UK + row.VK + row.XZ + row.KZ;
            row.RZ = PU(row.QZ, row.CZ);
            row.FZ = row.DZ + row.RZ;
            row.R = row.NK;
            // D is half of O; R reuses NK, and XK reuses the KB settled in the first block.
            row.D = row.O * (50.0 / 100.0);
            row.XK = row.KB;
            // QK adds thirteen row fields, among them R, D and XK, so those must be assigned
            // first.
            row.QK = row.Q + row.C + row.R + row.D + row.W + row.M + row.A + row.S + row.L + row.U + row.V + row.XK + row.KK;
            row.GZ = row.QK + row.WZ;
            row.YZ = PU(row.OZ, row.GZ);
            row.MZ = PU(row.FZ, row.YZ);
            // ZK is FZ limited to YZ, so FZ 500 with YZ 300 gives 300; BK is then QK plus that
            // amount.
            row.ZK = row.FZ;
            if (row.ZK > row.YZ) {
                row.ZK = row.YZ;
            }
            row.BK = row.QK + row.ZK;

            return "";
        }

        /// <summary>
        /// True when the BK total computed by ZI passes TJ; AI writes nothing when this is false.
        /// </summary>
        public override bool BI {
            get {
                return TJ(row.BK);
            }
        }

        /// <summary>
        /// Returns a new, empty collection whether or not BI holds.
        /// </summary>
        protected override StringCollection CI {
            get {
                var coll = new StringCollection();
                if (!this.BI)
                    return coll;

                return coll;
            }
        }

        /// <summary>
        /// Builds the whole output as one string: a fixed header, QK.Z, IV pieces and three repeats
        /// of fixed text, followed by one entry per nonzero lineCodes value.
        /// </summary>
        public override string KI() {
            string strOut;
            strOut = "<Subform Name =\"S" + ("34") + ".2\" ";
            strOut += "Scenario =\"";
            strOut += "\"";
            strOut += "><Variables";
            strOut += QK.Z.ToString();
            strOut += IV("", 30);
            strOut += IV("", 30);
            strOut += "<Year VariableName = ";
            strOut += "<ProductName VariableName = \"";
            strOut += "<ProductName VariableName = \"";
            strOut += " RepetitionValue =\"1\"";
            strOut += " UsedOnRepetitions=\"1\">";
            strOut += "<Variable ";
            strOut += "\"";
            strOut += IV("", 15);
            strOut += "Type=\"string\">";
            strOut += IV("", 96);
            strOut += IV("", 96);
            strOut += "</Variable>";
            for (var i = 0; i < 3; i++) {
                strOut += IV("", 30);
                strOut += IV("", 30);
                strOut += "<ProductName VariableName = \"";
                strOut += "><Variables";
            }
            // start keeps the separator off the first entry; every later entry is preceded by
            // <variable>.
            var start = true;
            for (var i = 0; i < lineCodes.GetLength(0); i++) {
                var d = KV(row[lineCodes[i, 1]]);
                if (TJ(d)) {
                    // The value is rounded to two places and then truncated toward zero by the int
                    // cast, so 0.4 is skipped and -12.7 for code 303 yields 303-12.
                    d = Math.Round((double)d, 2);
                    if (((int)d) != 0) {
                        if (!start)
                            strOut += "<variable>";
                        else
                            start = false;
                        var iabs = Convert.ToString((int)(Math.Abs(d)));
                        strOut += (lineCodes[i, 0]) + (d < 0 ? "-" : "") + iabs;
                    }
                }
            }
            strOut += "</Variables></Subform>";
            return strOut;
        }

        /// <summary>
        /// Writes one stream line per element and returns lastElement raised by the number of lines
        /// written. Four header lines plus two nonzero values turn 10 into 16.
        /// </summary>
        public override int AI(StreamWriter sw, int lastElement, int uniqueid) {
            // Carriage return, character 13, ends each written line.
            var nl = Convert.ToChar(13);
            // With BI false, nothing is written and lastElement is returned unchanged.
            if (!this.BI) {
                return lastElement;
            }

            var id = Convert.ToString(uniqueid);
            sw.Write(("<Subform Name =\"S") + id + nl);
            lastElement++;
            sw.Write((".2\" " + "Scenario=") + nl);
            lastElement++;
            sw.Write(("><Variables" + "<Year VariableName =") + nl);
            lastElement++;
            sw.Write(("<ProductName VariableName =\"") + nl);
            lastElement++;

            for (var i = 0; i < lineCodes.GetLength(0); i++) {
                var d = KV(row[lineCodes[i, 1]]);
                // Here the nonzero test uses the unrounded value and the written value keeps its
                // sign: 250.8 writes 250, and -3.2 writes -3.
                if ((int)d != 0) {
                    d = Math.Round((double)d, 2);
                    var iabs = Convert.ToString((int)d);
                    sw.Write(("<Variable Type=\"decimal\" Precision=\"0\" Scale =\"0\">")
                        + (lineCodes[i, 0]) + ("</Variable>") + iabs + nl);
                    lastElement++;
                }
            }
            return lastElement;
        }

        /// <summary>
        /// Makes two passes over lineCodes with the same nonzero test. The first sizes the array
        /// exactly, the second fills it in table order, so j never runs past numratio; when every
        /// value is zero, ReturnLine is an empty array.
        /// </summary>
        public override void HI(SelectedFinancialDataType selectedFinancialDataType, int uniqueid) {
            var empExp = new EmploymentExpenseDataType();
            var numratio = 0;
            for (var i = 0; i < lineCodes.GetLength(0); i++) {
                var dd = KV(row[lineCodes[i, 1]]);
                if ((int)dd != 0) {
                    numratio++;
                }
            }

            var returnData = new GenericReturnLineType[numratio];
            var j = 0;
            for (var i = 0; i < lineCodes.GetLength(0); i++) {
                var dd = KV(row[lineCodes[i, 1]]);
                if ((int)dd != 0) {
                    // Rounding happens after the test, so 0.996 is skipped even though it would
                    // round to 1.
                    dd = Math.Round((double)dd, 2);
                    returnData[j++] = CXK(lineCodes[i, 0], (int)dd);
                }
            }
            // Replaces whatever Item held and marks the choice as EmploymentExpenseData.
            empExp.ReturnLine = returnData;
            selectedFinancialDataType.Item = empExp;
            selectedFinancialDataType.ItemElementName = ItemChoiceType.EmploymentExpenseData;
        }

        /// <summary>
        /// Returns true when JQ ran over every column except the two excluded ones without
        /// throwing, and false otherwise.
        /// </summary>
        public static bool IHK(RMR wrk, int rindex) {
            // Looked up outside the try, so any exception here reaches the caller. A row that is
            // not a KQQ leaves record null; the record.Table access then throws inside the try and
            // yields false.
            ZenleRex.TaxEngine2014.TaxDataRep.KQQ record = wrk.RQ.T777.Rows[rindex] as ZenleRex.TaxEngine2014.TaxDataRep.KQQ;
            try {
                wrk.EQ(true);
                foreach (DataColumn dc in record.Table.Columns) {
                    // Columns named VQ.T148 and VQ.T126 are skipped; every other column gets a JQ
                    // call with an empty string.
                    if (!dc.ColumnName.Equals(VQ.T148) && !dc.ColumnName.Equals(VQ.T126))
                        wrk.JQ(VQ.T070, dc.ColumnName, rindex, "");
                }
            } catch (Exception) {
                // Any exception ends the loop early, and the finally block still runs before false
                // is returned.
                return false;
            }
            finally {
                // AQ follows the EQ(true) call on every path, and TQ then runs with key "65" for
                // the same row, whether the loop succeeded or failed.
                wrk.AQ();
                wrk.TQ(VQ.T070, "65", rindex, "");
            }
            return true;
        }

    }
}
