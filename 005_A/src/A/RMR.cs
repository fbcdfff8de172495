/*
 * Holds one return's data set and calculator and gives typed, row-aware access to their cells.
 * Constructors fill every table with a seed row whose numeric columns are zero, then attach
 * column-change handlers. Writes go through JQ into SetValue, which coerces the value, skips
 * unchanged writes, sets the repository's KY flag and can append missing indexed rows. Reads go
 * through XR, UC, SC, VC and HC into GetValue, which returns typed zeros or empty strings instead
 * of throwing. Handler output is gated by the suspension and file-action flags that EQ/AQ, SQ/IQ
 * and MQ set, and other instances are reached through NGR's registry.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;

using ZenleRex.TaxEngine2014;

namespace A 
{
    public class RMR {


        /// <summary>
        /// Enum used for worksheet to set Property value
        /// </summary>
        public enum CMR : int
        {
            K = 0,
            Z = 1
        }


        /// <summary>
        /// Describes one cell change: K is the table, Z the column, B the row-index (-1 for tables
        /// without a row-index column) and Q the cell's value after the change. The same instance
        /// is passed to both the U and L events.
        /// </summary>
        public class UGR : EventArgs {
            public readonly string K;
            public readonly string Z;
            public readonly int B;
            public readonly object Q;
            public UGR(string tableName, string columnName, int row, object value) {
                this.K = tableName;
                this.Z = columnName;
                this.B = row;
                this.Q = value;
            }
        }
        /// <summary>
        /// Signatures for the public events below: cell changes, per-table notifications,
        /// before/after hooks and a parameterless notice raised around linking.
        /// </summary>
        public delegate void VGR(object sender, UGR args);
        public delegate void XMR(object sender, string tableName);
        public delegate void KMR(object sender, string tableName);
        public delegate void ZMR(object sender);
        public delegate void BMR(object sender);
        public delegate void QMR();
        /// <summary>
        /// Static, so shared by every instance. Z is the year used by PZ, RB and SZ (SZ also
        /// accepts Z + 1, which is 2015). B is compared with the first four characters of
        /// eight-character values in HZ, SZ and IZ.
        /// </summary>
        public static bool K = false;
        public static int Z = 2014;
        public static string B = DER.Z(17141);

        /// <summary>
        /// Set through CQ; while true, the change handlers raise nothing unless calcOnChange is
        /// also true.
        /// </summary>
        private bool fileActionActive;
        private ReturnData data;
        /// <summary>
        /// Row position used by single-row reads and writes; every constructor sets it to 0 and
        /// nothing else changes it.
        /// </summary>
        private int baseRow;
        /// <summary>
        /// Read and written through MQ, and saved and restored around bulk writes so that writes
        /// made by the class itself do not raise change events.
        /// </summary>
        private bool eventsSuspended;
        /// <summary>
        /// When true, change handlers still raise U while events are suspended or a file action is
        /// active; L is still held back.
        /// </summary>
        private bool calcOnChange;
        /// <summary>
        /// M is the year exposed by TK and A is the index exposed by PK. Both are -1 after the
        /// private constructor or VB; the blank-set constructor sets only M to -1.
        /// </summary>
        public int M;
        public int A;
        /// <summary>
        /// Form-name-to-template map that HR builds on first use; AR and VB discard it so the next
        /// HR call rebuilds it.
        /// </summary>
        private Hashtable templates;
        private RSB attachedSummary;
        /// <summary>
        /// Cache for XB, and linkedIndex below is the cache for VZ. Unlink clears both; nothing
        /// else resets them.
        /// </summary>
        private RMR linkedReturn;
        /// <summary>
        /// Together with trackedTable, set by EQ(string) and read by AQ(string). Only
        /// OnColumnChanged sets this flag, so changes to indexed tables never mark a tracked table.
        /// </summary>
        private bool trackedTableChanged;
        /// <summary>
        /// Guard for UQ so that a call made while a linked save is already under way returns at
        /// once.
        /// </summary>
        private bool savingLinked;
        private DataTable lookupTable;
        /// <summary>
        /// Names of tables whose reads are forced to typed zeros or empty strings; BR adds names
        /// and QR drops the whole list.
        /// </summary>
        private StringCollection suppressedTables;
        private int linkedIndex = -1;
        private string returnCode = "";
        private string trackedTable = "";

        /// <summary>
        /// Pairs the table repository with the calculator; Table looks tables up through the
        /// repository's QY.
        /// </summary>
        private class ReturnData {
            public LGR Rep;
            public MPC Calculator;
            public ReturnData() {
                this.Rep = new LGR();
                this.Calculator = null;
            }
            public DataTable Table(string tableName) {
                return this.Rep.QY(tableName);
            }
        }
        
        /// <summary>
        /// Each row is a table name and a column name; LQ reports true when a requested table and
        /// column match both entries of any row exactly.
        /// </summary>
        private static String[,] fixedColumns = new string[,] { 
        { DER.Z(6756), DER.Z(36666) }, 
        { DER.Z(6756), DER.Z(36681) }, 
        { DER.Z(11996), DER.Z(1295987) }, 
        { DER.Z(4585), DER.Z(7489) }, 
        { DER.Z(6560), DER.Z(15538) }, 
        { DER.Z(16548), DER.Z(29936) }, 
        { DER.Z(15132), DER.Z(89412) }, 
        { DER.Z(15132), DER.Z(7147) }, 
        { DER.Z(22675), DER.Z(4925) }, 
        { DER.Z(1185), DER.Z(68973) }, 
        { DER.Z(1185), DER.Z(69066) }, 
        { DER.Z(1185), DER.Z(69159) }, 
        { DER.Z(1185), DER.Z(69252) }, 
        { DER.Z(1185), DER.Z(69345) }, 
        { DER.Z(1185), DER.Z(69438) }, 
        { DER.Z(1185), DER.Z(69531) }, 
        { DER.Z(1252), DER.Z(75484) }, 
        { DER.Z(1252), DER.Z(75507) }, 
        { DER.Z(1252), DER.Z(75839) }, 
        { DER.Z(1252), DER.Z(75862) }, 
        { DER.Z(1252), DER.Z(76209) }, 
        { DER.Z(1252), DER.Z(76232) }, 
        { DER.Z(1252), DER.Z(76625) }, 
        { DER.Z(1252), DER.Z(76648) }, 
        { DER.Z(1252), DER.Z(76671) }, 
        { DER.Z(1252), DER.Z(76694) }, 
        { DER.Z(1252), DER.Z(77152) }, 
        { DER.Z(1252), DER.Z(77175) }, 
        { DER.Z(1252), DER.Z(77442) }, 
        { DER.Z(1252), DER.Z(77465) }, 
        { DER.Z(1111), DER.Z(4925) }, 
        { DER.Z(1111), DER.Z(15294) }, 
        { DER.Z(16911), DER.Z(57078) } 
        };


        #region constructors and destructors

        /// <summary>
        /// Leaves data null, so XQ reports false, YQ returns null and UZ reports false; IK is the
        /// only shown caller.
        /// </summary>
        private RMR() {
            this.baseRow = 0;
            this.fileActionActive = this.eventsSuspended = this.calcOnChange = false;
            this.M = -1;
            this.A = -1;
        }

        /// <summary>
        /// Order matters: InitializeTables adds seed rows before the linked flag is stored, and the
        /// calculator is created last so it sees populated tables. M is set to -1, but A keeps its
        /// default of 0 and the calculator's MK is not set.
        /// </summary>
        public RMR(bool linked) // used for blank data sets (e.g. to read a tax file into)
        {
            this.baseRow = 0;
            this.fileActionActive = this.eventsSuspended = this.calcOnChange = false;
            this.data = new ReturnData();
            this.InitializeTables();
            this.data.Rep.XY = linked;
            this.M = -1;
            this.data.Calculator = new MPC(this);
        }// ctor 3

        public RMR(BGR engine, RGR info)
        {
            this.baseRow = 0;
            this.fileActionActive = this.eventsSuspended = this.calcOnChange = false;
            data = new ReturnData();
            // When info.B both starts and ends with the two marker strings, the repository gets a
            // new, empty data set in blank mode for year info.D and the return code is fixed. Any
            // other value is normalized through DB.
            if (info.B.StartsWith(DER.Z(1295002)) == true && info.B.EndsWith(DER.Z(1295007)) == true) {
                OZ(new ZenleRex.TaxEngine2014.TaxQCDataRep(), info.D, true);
                returnCode = DER.Z(1097);
            } else {
                returnCode = DB(info.B);
            }
            // Runs after OZ, so the blank data set already exists when seed rows are added to the
            // ZY tables.
            InitializeTables();
            // With a null engine no calculator is created and M keeps its default of 0, so TK
            // reads 0 until it is set.
            if(engine != null) {
                engine.KK();
                data.Calculator = new MPC(this, engine, info.D);
                // Convert.ToInt32 accepts any numeric cell type here, unlike the direct (int)
                // casts used elsewhere.
                M = System.Convert.ToInt32(YQ(DER.Z(799)).Rows[baseRow][DER.Z(7019)]);
                // The ZY tables already have handlers from InitializeTables. PrepareTables removes
                // each handler before adding it, so every table keeps one subscription.
                PrepareTables(data.Rep.ZY());
                PrepareTables(data.Rep.BY());
                data.Calculator.MK = M;
            }

        }// ctor 4
        #endregion

        # region public events

        public event VGR L;

        public event VGR U;

        public event XMR V;

        public event KMR XK;

        public event ZMR KK;

        public event BMR ZK;

        public event QMR BK;

        #endregion public events

        #region protected invokers

        /// <summary>
        /// Raises L, which the handlers reach only when events are neither suspended nor blocked by
        /// a file action.
        /// </summary>
        protected virtual void EK(UGR args) {
            if (this.L != null)
            {
                this.L(this, args);
            }
        }

        /// <summary>
        /// Raises U, which the handlers reach before L, including while suspended, as long as
        /// calcOnChange is true.
        /// </summary>
        protected virtual void AK(UGR args) {
            if (this.U != null)
            {
                this.U(this, args);
            }
        }
        #endregion protected invokers

        #region public ctors

        /// <summary>
        /// The only way to reach the private constructor; the result has no data.
        /// </summary>
        public static RMR IK() {
            return new RMR();
        }

        public int TK {
            get {
                return M;
            }
            // Compares the new year with the one stored on the base row of the DER.Z(799) table
            // and rewrites every row only when they differ. The (int) cast needs that cell to hold
            // a boxed int, or it throws InvalidCastException.
            set {
                M = value;
                int storedYear = (int)YQ(DER.Z(799)).Rows[baseRow][DER.Z(7019)];
                if (storedYear != M) {
                    SetYearOnAllRows(M);
                }
                // An existing calculator only gets the new year. Otherwise one is created and
                // initialized with IK(this), the same steps as WB.
                if (data.Calculator != null) {
                    data.Calculator.MK = M;
                } else {
                    data.Calculator = new MPC(this);
                    data.Calculator.MK = M;
                    data.Calculator.IK(this);
                }
            }
        }// TY property

        public int PK {
            get {
                return A;
            }
            internal set {
                A = value;
            }
        }

        /// <summary>
        /// Reads and writes the calculator's engine. Without a calculator the getter returns null
        /// and the setter does nothing.
        /// </summary>
        public BGR NK {
            get {
                if (data.Calculator != null) {
                    return data.Calculator.EK;
                }
                return null;
            }
            set {
                if (data.Calculator != null) {
                    data.Calculator.EK = value;
                }
            }
        }

        public RSB JK {
            get {
                return this.attachedSummary;
            }
            set {
                this.attachedSummary = value;
            }
        }

        /// <summary>
        /// True once data has been released by VB. Otherwise it negates the calculator's AK, so a
        /// live instance needs a calculator here or the property throws NullReferenceException.
        /// </summary>
        public bool UK {
            get {
                if (data == null) {
                    return true;
                }
                return data.Calculator.AK == false;
            }
        }

        /// <summary>
        /// Looks up the registered instance at that index through NGR.PZ and returns its UK.
        /// </summary>
        public bool VK(int index) {
            return NGR.PZ(index).UK;
        }
        #endregion public ctors

        #region apOrganizerCallbacks

        /// <summary>
        /// Each NGR.YZ entry is a key, the separator DER.Z(1294430) and a file name; every entry
        /// must contain the separator or Substring throws. The first entry with this instance's key
        /// is removed, and a new entry is inserted at position 0. Example: entries
        /// [k1&lt;sep&gt;f1, k2&lt;sep&gt;f2] with key k2 become [k2&lt;sep&gt;fileName,
        /// k1&lt;sep&gt;f1].
        /// </summary>
        public void XZ(string fileName) {
            StringCollection entries = NGR.YZ;
            string key = this.BZ;
            foreach (String entry in entries) {
                String entryKey = entry.Substring(0, entry.IndexOf(DER.Z(1294430)));
                if (entryKey.Equals(key)) {
                    // The break is required because changing a StringCollection during foreach
                    // makes the enumerator throw on its next step.
                    entries.Remove(entry);
                    break;
                }
            }
            entries.Insert(0, key + DER.Z(1294430) + fileName);
            // NGR.WZ is called only after the list is in its final order.
            NGR.WZ();
        }

        /// <summary>
        /// Same removal as XZ with no new entry; the break again avoids enumerating a changed
        /// collection.
        /// </summary>
        public void KZ() {
            StringCollection entries = NGR.YZ;
            string key = this.BZ;
            foreach (String entry in entries) {
                String entryKey = entry.Substring(0, entry.IndexOf(DER.Z(1294430)));
                if (entryKey.Equals(key)) {
                    entries.Remove(entry);
                    break;
                }
            }
            NGR.WZ();
        }

        /// <summary>
        /// Unlinked, the key is the base row's DER.Z(73237) and DER.Z(73256) values joined by
        /// DER.Z(116).
        /// </summary>
        public string BZ {
            get {
                DataTable table = YQ(DER.Z(799));
                string first = table.Rows[this.baseRow][DER.Z(73237)].ToString();
                string second = table.Rows[this.baseRow][DER.Z(73256)].ToString();
                string result = first + DER.Z(116) + second;
                // Linked, DER.Z(73256) is replaced by DER.Z(397), and the two parts are joined by
                // DER.Z(8660) in CompareTo order, so either input order gives the same key.
                // Example: first "b" and other "a" give "a" + DER.Z(8660) + "b".
                if (this.UZ) { // is it linked
                    second = table.Rows[this.baseRow][DER.Z(397)].ToString();
                    if (second.CompareTo(first) < 0) {
                        result = second + DER.Z(8660) + first;
                    } 
                    else {
                        result = first + DER.Z(8660) + second;
                    }
                }
                return result;
            }
        }

        public void CZ() {
        }

        public void RZ(string value) {
        }
        #endregion  apOrganizeerCallbacks


        #region public props and methods


        /// <summary>
        /// Returns the text that starts one character after the separator's position in the first
        /// entry whose key matches, or "" when no entry matches.
        /// </summary>
        public string DZ(string key) {
            foreach (String entry in NGR.YZ) {
                string entryKey = entry.Substring(0, entry.IndexOf(DER.Z(1294430)));
                if (entryKey.Equals(key)) {
                    string fileName = entry.Substring(entry.IndexOf(DER.Z(1294430)) + 1);
                    return fileName;
                }
            }
            return "";
        }

        internal DataSet FZ {
            get {
                return data.Rep.SF;
            }
        }


        /// <summary>
        /// Creates a blank data set for the current TK year only when the repository has none.
        /// </summary>
        public void YZ() {
            if (FZ == null) {
                OZ(new ZenleRex.TaxEngine2014.TaxQCDataRep(), this.TK, true);
            }
        }


        /// <summary>
        /// With blank set, every table of the given data set gets one seed row carrying the year,
        /// the handlers are attached, and the set is stored without any XML being read.
        /// </summary>
        internal void OZ(DataSet dataSet, int year, bool blank) {
            if (blank == true) {
                foreach (DataTable table in dataSet.Tables) {
                    DataRow newRow = table.NewRow();
                    foreach (DataColumn column in table.Columns) {
                        // Columns of the two numeric type names start at 0.0 and 0; other columns
                        // stay null.
                        if (column.DataType.ToString().Equals(DER.Z(12441))) {
                            newRow[column.ColumnName] = 0.0;
                        }// set null double values to zero
                        else if (column.DataType.ToString().Equals(DER.Z(12468))) {
                            newRow[column.ColumnName] = 0;
                        }// set null integer values to zero
                    }
                    // Every table must have the DER.Z(7019) column, or this assignment throws.
                    newRow[DER.Z(7019)] = year;
                    table.Rows.Add(newRow);// add the extra row to the datatable
                    if (HasRowColumn(table)) { // has myrow column
                        // Tables with the row-index column also get the row-deleted handler on
                        // this path only. Removing the handler before adding it keeps a repeated
                        // call from subscribing twice, because a new delegate for the same target
                        // and method compares equal.
                        DataColumnChangeEventHandler columnHandler = new DataColumnChangeEventHandler(OnIndexedColumnChanged);
                        try {
                            table.ColumnChanged -= columnHandler;
                        } catch (Exception) { }
                        table.ColumnChanged += columnHandler;
                        DataRowChangeEventHandler rowHandler = new DataRowChangeEventHandler(OnRowDeleted);
                        try {
                            table.RowDeleted -= rowHandler;
                        } catch (Exception) { }
                        table.RowDeleted += rowHandler;
                    } 
                    else {
                        DataColumnChangeEventHandler plainHandler = new DataColumnChangeEventHandler(OnColumnChanged);
                        try {
                            table.ColumnChanged -= plainHandler;
                        } catch (Exception) { }
                        table.ColumnChanged += plainHandler;
                    }
                }
                this.data.Rep.SF = dataSet;
                return;
            }

            // The non-blank path needs XML text in Rep.IF; it is read once and then cleared, so a
            // second call without new text throws.
            if (this.data.Rep.IF == null || this.data.Rep.IF.Length == 0) {
                throw new ApplicationException(DER.Z(1295109));
            }

            dataSet.ReadXml(this.data.Rep.IF, XmlReadMode.IgnoreSchema);
            this.data.Rep.IF = null;
            foreach (DataTable table in dataSet.Tables) {
                // An empty table gets a seed row, and AcceptChanges leaves that row with no
                // pending changes.
                if (table.Rows.Count == 0) { // table would be empty if old version
                    DataRow row0 = table.NewRow();
                    foreach (DataColumn row0c in table.Columns) {
                        if (row0c.DataType.ToString().Equals(DER.Z(12441))) {
                            row0[row0c.ColumnName] = 0.0;
                        }// set null double values to zero
                        if (row0c.DataType.ToString().Equals(DER.Z(12468))) {
                            row0[row0c.ColumnName] = 0;
                        }// set null integer values to zero
                    }
                    row0[DER.Z(7019)] = year;
                    table.Rows.Add(row0);// add the extra row to the datatable
                    table.AcceptChanges();
                } 
                else {
                    // Existing null cells in the two numeric column types are set to zero. An
                    // InvalidCastException raised during the null test is handled by writing zero
                    // as well.
                    foreach (DataRow row in table.Rows) {
                        foreach (DataColumn column in table.Columns) {
                            if (column.DataType.ToString().Equals(DER.Z(12441))) {
                                try {
                                    if (row.IsNull(column.ColumnName)) {
                                        row[column.ColumnName] = 0.0;
                                    }
                                } catch (System.InvalidCastException) {
                                    row[column.ColumnName] = 0.0;
                                }
                                continue;
                            }// is double and null test
                            if (column.DataType.ToString().Equals(DER.Z(12468))) {
                                try {
                                    if (row.IsNull(column.ColumnName)) {
                                        row[column.ColumnName] = 0;
                                    }
                                } catch (System.InvalidCastException) {
                                    row[column.ColumnName] = 0;
                                }
                                continue;
                            }// is row is null test
                        }
                    }
                }
                // V is raised per table after its rows are filled, while no change handlers are
                // attached yet, so the zero-filling above raises no change events.
                RaiseTableLoaded(table.TableName);
            }// Tables loop
            // Handlers are attached only after all tables are loaded; this path does not attach
            // the row-deleted handler.
            foreach (DataTable table in dataSet.Tables) {
                if (HasRowColumn(table)) { // has myrow column
                    DataColumnChangeEventHandler columnHandler = new DataColumnChangeEventHandler(OnIndexedColumnChanged);
                    try {
                        table.ColumnChanged -= columnHandler;
                    } catch (Exception) { }
                    table.ColumnChanged += columnHandler;
                } 
                else {
                    DataColumnChangeEventHandler plainHandler = new DataColumnChangeEventHandler(OnColumnChanged);
                    try {
                        table.ColumnChanged -= plainHandler;
                    } catch (Exception) { }
                    table.ColumnChanged += plainHandler;
                }
            }
            data.Rep.SF = dataSet;
        }// OZ
        /// <summary>
        ///  checks to see if this DataTable has a MyRow column
        /// </summary>
        private bool HasRowColumn(DataTable table) {
            return table.Columns.Contains(DER.Z(5275));
        }

        /// <summary>
        /// Adds one zeroed seed row to each ZY table, without setting the year, and attaches the
        /// right change handler. Each call adds another row, so it runs once per constructor.
        /// </summary>
        private void InitializeTables() {
            DataRow newRow;
            foreach (DataTable table in DQ) {
                newRow = table.NewRow();
                foreach (DataColumn column in table.Columns) {
                    if (column.DataType.ToString().Equals(DER.Z(12441))) {
                        newRow[column.ColumnName] = 0.0;
                    }// set null double values to zero
                    else if (column.DataType.ToString().Equals(DER.Z(12468))) {
                        newRow[column.ColumnName] = 0;
                    }// set null integer values to zero
                }
                table.Rows.Add(newRow);// add the extra row to the datatable
                if (HasRowColumn(table)) {
                    DataColumnChangeEventHandler columnHandler = new DataColumnChangeEventHandler(OnIndexedColumnChanged);
                    try {
                        table.ColumnChanged -= columnHandler;
                    } catch (Exception) { }
                    table.ColumnChanged += columnHandler;
                } 
                else {
                    DataColumnChangeEventHandler plainHandler = new DataColumnChangeEventHandler(OnColumnChanged);
                    try {
                        table.ColumnChanged -= plainHandler;
                    } catch (Exception) { }
                    table.ColumnChanged += plainHandler;
                }
            }
        }

        /// <summary>
        /// Sets this repository's linked flag, creates a blank linked instance and hands it to
        /// NGR.EZ. It returns whatever index that instance holds afterwards.
        /// </summary>
        public int MZ() {
            data.Rep.XY = true;
            RMR linked = new RMR(true);
            NGR.EZ(linked);
            return linked.PK;
        }


        /// <returns>true if table is present in the RMR object.</returns>
        public bool EZ(string tableName) {
            return data.Rep.CY(tableName);
        }


        /// <summary>
        /// True when the DER.Z(5506) value equals DER.Z(390). Otherwise the DER.Z(799) value counts
        /// as true when it equals DER.Z(366) or DER.Z(369), and as false for anything else,
        /// including "" from a suppressed table.
        /// </summary>
        public bool AZ {
            get {
                if (UC(DER.Z(5506), DER.Z(1040)).Equals(DER.Z(390))) {
                    return true;
                }
                string value = UC(DER.Z(799), DER.Z(73542));
                if (!value.Equals(DER.Z(366))) {
                    return value.Equals(DER.Z(369));
                }
                return true;
            }
        }

        public bool HZ {
            get {
                // Only an eight-character value is checked, by its first four characters. Missing
                // tables or columns yield a sentinel string and usually give false.
                string value = XR(DER.Z(799), DER.Z(15050)).ToString();
                if (value.Length == 8) {
                    return value.Substring(0, 4).Equals(B);
                }
                return false;
            }
        }

        public bool SZ {
            get {
                string value = XR(DER.Z(799), DER.Z(15050)).ToString();
                if (value.Length == 8) {
                    if (value.Substring(0, 4).Equals(B)) {
                        return true;
                    }
                    // Also accepts the year after Z: Convert.ToString(2014 + 1) gives "2015".
                    return value.Substring(0, 4).Equals(System.Convert.ToString(Z + 1));
                }
                return false;
            }
        }

        public bool IZ {
            get {
                // Same test as HZ, but against the linked instance at VZ; unlinked, VZ is -1 and
                // the lookup goes to NGR.TZ(-1).
                string value = XR(VZ, DER.Z(799), DER.Z(15050)).ToString();
                if (value.Length == 8) {
                    return value.Substring(0, 4).Equals(B);
                }
                return false;
            }
        }

        /// <summary>
        /// Reports whether the DER.Z(7695) value has the eight characters that PZ needs to parse.
        /// </summary>
        public bool TZ {
            get {
                string value = XR(DER.Z(799), DER.Z(7695)).ToString();
                return value.Length == 8;
            }
        }

        public DateTime PZ {
            get {
                // Reads the month at characters 4-5 and the day at 6-7, then returns the previous
                // day within year Z, ignoring the value's own first four characters. Example: a
                // value ending "0301" gives 2014-02-28, because DaysInMonth(2014, 2) is 28. A
                // January 1 value stays January 1 rather than moving to the year before. Short or
                // non-digit values throw.
                string value = XR(DER.Z(799), DER.Z(7695)).ToString();
                int month = System.Convert.ToInt32(value.Substring(4, 2));
                int day = System.Convert.ToInt32(value.Substring(6, 2));
                if (day > 1) {
                    day--;
                } else if (month > 1) {
                    month--;
                    day = DateTime.DaysInMonth(Z, month);
                } else {
                    month = 1;
                    day = 1;
                }
                return new DateTime(Z, month, day);
            }
        }

        public bool NZ {
            get {
                // Same length test as TZ, applied to the linked instance.
                string value = XR(VZ, DER.Z(799), DER.Z(7695)).ToString();
                return value.Length == 8;
            }
        }

        /// <returns>
        /// the index of the dependant among the dependants.
        /// </returns>
        public int LZ(string name, string number) {
            // Counts only dependant rows for which both AZ() and MZ() are false, giving a 1-based
            // position among them; 0 means no counted row matched. Example: an excluded row
            // followed by A/1 and B/2 gives B/2 the position 2.
            int index = 1;
            foreach (DataRow row in RQ.Dependant.Rows) {
                TaxDataRep.KVB dependant = row as TaxDataRep.KVB;
                if (row != null) {
                    if (!dependant.AZ() && !dependant.MZ()) {
                        if (name.Equals(dependant.R)) {
                            if (number.Equals(dependant.D)) {
                                return index;
                            }
                        }
                        index++;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// True when the value equals DER.Z(3044), DER.Z(390) or the column's own name; any
        /// exception while reading gives false.
        /// </summary>
        public bool JZ(string tableName, string columnName) {
            try {
                string value = UC(tableName, columnName);
                if (value.Equals(DER.Z(3044))) {
                    return true;
                }
                if (value.Equals(DER.Z(390))) {
                    return true;
                }
                if (value.Equals(columnName)) {
                    return true;
                }
            } catch (Exception) { }
            return false;
        }
        #endregion public props and methods

        #region public orgnzr props and methods

        /// <summary>
        /// Stored in the repository's XY flag; reads false and ignores writes once VB has released
        /// the data.
        /// </summary>
        public bool UZ {
            get {
                if (data == null) {
                    return false;
                }
                return data.Rep.XY;
            }
            set {
                if (data == null) {
                    return;
                }
                data.Rep.XY = value;
            }
        }


        //-------------------------------------------

        public int VZ {
            get {
                if (this.UZ == false) {
                    return -1;
                }
                if (linkedIndex != -1) {
                    return linkedIndex;
                }
                int fileIndex = VC(DER.Z(799), DER.Z(73609));
                RMR linked = NGR.PZ(fileIndex);
                if (linked != null) {
                    linkedIndex = linked.PK;
                    return linkedIndex;
                }
                return -1; // error
            }
        }

        /// <summary>
        /// Resolves the partner the same way as VZ but caches the instance; a failed lookup leaves
        /// the cache null and is retried on the next call.
        /// </summary>
        public RMR XB {
            get {
                if (this.UZ == false) {
                    return null;
                }
                if (linkedReturn == null) {
                    int fileIndex = VC(DER.Z(799), DER.Z(73609));
                    linkedReturn = NGR.PZ(fileIndex);
                }
                return this.linkedReturn;
            }
        }

        /// <summary>
        /// BK is raised before the linked flag is set, so its handlers still see the earlier UZ
        /// value.
        /// </summary>
        public void KB(int index) {
            if (this.BK != null) {
                this.BK();
            }
            this.UZ = true;
        }


        public void ZB() {
            StringCollection entries = NGR.YZ;
            // The key is taken while still linked, so the linked form of the key is removed; after
            // Unlink BZ would produce the unlinked form.
            string key = BZ;
            foreach (string entry in entries) {
                string entryKey = entry.Substring(0, entry.IndexOf(DER.Z(1294430)));
                if (entryKey.Equals(key)) {
                    entries.Remove(entry);
                    break;
                }
            }
            // The partner is unlinked before this instance, while the stored file index is still
            // readable.
            int fileIndex = VC(DER.Z(799), DER.Z(73609));
            RMR linked = NGR.PZ(fileIndex);
            if (linked != null) {
                linked.Unlink();
            }
            this.Unlink();
        }


        /// <summary>
        /// Writes DER.Z(467) into the DER.Z(799) link column through JQ, then clears the linked
        /// flag, sets KY, clears both partner caches and raises BK last.
        /// </summary>
        private void Unlink() {
            JQ(DER.Z(799), DER.Z(73584), DER.Z(467));
            data.Rep.XY = false;
            data.Rep.KY = true;
            linkedReturn = null;
            linkedIndex = -1;
            if (this.BK != null) {
                this.BK();
            }
        }

        /// <summary>
        /// Appends a row whose row-index equals the previous row count and returns it. Example: a
        /// table with 3 rows gets row-index 3. The year comes from the base row of DER.Z(799), and
        /// the earlier suspension state is restored afterwards.
        /// </summary>
        public int QB(string tableName) {
            DataTable table = this.YQ(tableName);
            bool suspended = this.eventsSuspended;
            this.eventsSuspended = true;
            DataRow newRow = table.NewRow();
            int index = table.Rows.Count;
            int year = System.Convert.ToInt32(YQ(DER.Z(799)).Rows[baseRow][DER.Z(7019)]);
            foreach (DataColumn column in table.Columns) {
                if (column.DataType.ToString().Equals(DER.Z(12441))) {
                    newRow[column.ColumnName] = 0.0;
                } else if (column.DataType.ToString().Equals(DER.Z(12468))) {
                    newRow[column.ColumnName] = 0;
                }
            }
            newRow[DER.Z(7019)] = year;
            newRow[DER.Z(5275)] = index; // the index value for this table is the new row index count
            table.Rows.Add(newRow);
            this.eventsSuspended = suspended;
            return index;
        }



        #endregion
        #region min indx info methods

        /// <summary>
        /// A non-empty DER.Z(6345) value on the base row takes precedence and is normalized by DB;
        /// the stored returnCode is used only when that cell is empty. The setter changes only the
        /// stored code.
        /// </summary>
        public string CB {
            get {
                string value = UC(DER.Z(799), DER.Z(6345));
                if (value.Length == 0) {
                    return returnCode;
                }
                return DB(value);
            }
            set {
                returnCode = value;
            }
        }

        /// <summary>
        /// Subtracts the year in the first four characters of the DER.Z(15515) value from Z.
        /// Example: a value starting "1980" gives 34. A negative difference or any parse failure
        /// gives 0.
        /// </summary>
        public int RB() {
            try {
                string value = UC(DER.Z(799), DER.Z(15515));
                int years = Z - System.Convert.ToInt32(value.Substring(0, 4));
                if (years < 0) {
                    return 0;
                }
                return years;
            } catch (Exception) { }
            return 0;
        }

        public string DB(string code) {
            string[] codes = new string[] {
    DER.Z(7009),
    DER.Z(794),
    DER.Z(330),
    DER.Z(4989),
    DER.Z(861),
    DER.Z(7004),
    DER.Z(856),
    DER.Z(7014),
    DER.Z(4994),
    DER.Z(4984),
    DER.Z(1097),
    DER.Z(4857),
    DER.Z(789),
    DER.Z(1295160)};
            // Uppercases the code (culture-sensitive) and returns it unchanged when it is one of
            // the known codes.
            string upper = code.ToUpper();
            foreach (String known in codes) {
                if (upper.Equals(known)) {
                    return upper;
                }
            }       
            // Otherwise the first matching prefix test chooses the canonical code, so the order of
            // these tests decides overlaps. One later test checks for containment anywhere rather
            // than a prefix, and no match returns DER.Z(95).
            if (upper.StartsWith(DER.Z(4994)))
                return DER.Z(4994);
            if (upper.StartsWith(DER.Z(1295165)))
                return DER.Z(7009);
            if (upper.StartsWith(DER.Z(1295174)))
                return DER.Z(794);
            if (upper.StartsWith(DER.Z(1295185)))
                return DER.Z(330);
            if (upper.StartsWith(DER.Z(1295196)) || upper.StartsWith(DER.Z(1295205)))
                return DER.Z(4989);
            if (upper.StartsWith(DER.Z(1295216)) || upper.StartsWith(DER.Z(1295225)))
                return DER.Z(861);
            if (upper.StartsWith(DER.Z(1295236)))
                return DER.Z(7004);
            if (upper.StartsWith(DER.Z(1295245)))
                return DER.Z(856);
            if (upper.StartsWith(DER.Z(1295256)))
                return DER.Z(7014);
            if (upper.StartsWith(DER.Z(1295265)))
                return DER.Z(4984);
            if (upper.StartsWith(DER.Z(1295276)))
                return DER.Z(1097);
            if (upper.StartsWith(DER.Z(1295281)))
                return DER.Z(4857);
            if (upper.StartsWith(DER.Z(1295288)))
                return DER.Z(789);
            if (upper.StartsWith(DER.Z(1295295)))
                return DER.Z(861);
            if (upper.IndexOf(DER.Z(1295265)) != -1)
                return DER.Z(4984);
            if (upper.StartsWith(DER.Z(1295306)))
                return DER.Z(7004);
            if (upper.StartsWith(DER.Z(1295323)))
                return DER.Z(4989);
            if (upper.StartsWith(DER.Z(1295338)))
                return DER.Z(794);
            if (upper.StartsWith(DER.Z(1295349)))
                return DER.Z(856);
            return DER.Z(95);
        }

        /// <summary>
        /// Stored in the repository's ExtendedProperties under one key. The getter returns "" when
        /// the key is absent, and its cast throws if a non-string is stored there; the setter adds
        /// the key or replaces its value.
        /// </summary>
        public string YB {
            get {
                if (data.Rep.ExtendedProperties.ContainsKey(DER.Z(1295360))) {
                    return (string)data.Rep.ExtendedProperties[DER.Z(1295360)];
                }
                return "";
            }
            set {
                if (data.Rep.ExtendedProperties.ContainsKey(DER.Z(1295360))) {
                    data.Rep.ExtendedProperties[DER.Z(1295360)] = value;
                } else {
                    data.Rep.ExtendedProperties.Add(DER.Z(1295360), value);
                }
            }
        }


        public void OB(string first, string second) { }
        #endregion

        #region public sub methods

        /// <summary>
        /// Creates a calculator without an engine only when none exists, using the same steps as
        /// the TK setter.
        /// </summary>
        internal void WB() {
            if (data.Calculator == null) {
                data.Calculator = new MPC(this);
                data.Calculator.MK = this.M;
                data.Calculator.IK(this);
            }
        }

        /// <summary>
        /// Does nothing without a calculator. Otherwise the engine is refreshed with KK and WK(M),
        /// then a fresh calculator replaces the old one while keeping the engine. NK runs only when
        /// an engine is present, and its result is not checked here.
        /// </summary>
        public void GB() {
            if (data.Calculator != null) {
                if (data.Calculator.EK != null) {
                    data.Calculator.EK.KK();
                    data.Calculator.EK.WK(M);
                }

                MPC calculator = new MPC(this);
                calculator.MK = M;
                calculator.IK(this);

                calculator.EK = data.Calculator.EK;
                data.Calculator = calculator;

                if (data.Calculator.EK != null) {
                    data.Calculator.NK();
                }
            }
        }

        /// <summary>
        /// A missing calculator is created first. An engine is stored when none is present, even if
        /// the argument is null. A different non-null engine first gets QK on the old one before
        /// the swap, and a null argument keeps the current engine.
        /// </summary>
        public void EB(BGR engine) {

            if (data.Calculator == null) {
                data.Calculator = new MPC(this);
                data.Calculator.MK = this.M;
                data.Calculator.IK(this);
            }

            if (data.Calculator.EK == null) {
                data.Calculator.EK = engine;

            } else {
                if (engine != null) {
                    if (data.Calculator.EK != engine) {
                        data.Calculator.EK.QK();
                        data.Calculator.EK = engine;
                    }
                }
            }

            // With an engine, KK then NK runs, and a false NK result raises an exception. With no
            // engine at all the method returns without running anything.
            if (data.Calculator.EK != null) {
                data.Calculator.EK.KK();
                bool succeeded = data.Calculator.NK();
                if (!succeeded) {
                    throw new System.Exception(DER.Z(1295377));
                }
            }
        }

        /// <summary>
        /// Runs NK on a calculator built only for this call, with the given engine, leaving
        /// data.Calculator untouched. The result and any exception are discarded.
        /// </summary>
        public void HB(BGR engine) {
            try {
                MPC calculator = new MPC(this);
                calculator.MK = this.M;
                calculator.IK(this);
                calculator.EK = engine;
                calculator.NK();
            } catch (Exception) { }
        }

        /// <summary>
        /// Calls QK on the engine and drops the calculator, so WB or EB must create a new one
        /// before calculating.
        /// </summary>
        public void SB() {
            if (data != null) {
                if (data.Calculator != null) {
                    if (data.Calculator.EK != null) {
                        data.Calculator.EK.QK();
                    }
                    data.Calculator = null;
                }
            }
        }

        /// <summary>
        /// Calls QK on the engine but keeps the calculator and its engine reference.
        /// </summary>
        public void IB() {
            if (data != null) {
                if (data.Calculator != null) {
                    if (data.Calculator.EK != null) {
                        data.Calculator.EK.QK();
                    }
                }
            }
        }

        /// <summary>
        /// After QK and dropping the calculator, EB creates a new calculator and attaches the given
        /// engine; a null engine leaves it with none.
        /// </summary>
        public void TB(BGR engine) {
            CZ();
            if (data.Calculator != null) {
                if (data.Calculator.EK != null) {
                    data.Calculator.EK.QK();
                }
                data.Calculator = null;
            }
            EB(engine);
        }

        /// <summary>
        /// Needs both a calculator and an engine, or it throws with DER.Z(1295400). A false NK
        /// result throws like EB.
        /// </summary>
        public void PB() {
            CZ();
            if (data.Calculator == null || data.Calculator.EK == null) {
                throw new Exception(DER.Z(1295400));
            }
            data.Calculator.EK.KK();
            if (!data.Calculator.NK()) {
                throw new System.Exception(DER.Z(1295377));
            }
        }

        /// <summary>
        /// A null collection is ignored. Empty tables get a seed row carrying the year from the
        /// base row of DER.Z(799), which must already have a row, and AcceptChanges clears its
        /// pending state.
        /// </summary>
        private void PrepareTables(DataTableCollection tables) {
            if (tables == null) {
                return;
            }
            foreach (DataTable table in tables) {
                if (table.Rows.Count == 0) { // dataset might be out-of-date
                    DataRow newRow = table.NewRow();
                    int year = System.Convert.ToInt32(YQ(DER.Z(799)).Rows[baseRow][DER.Z(7019)]);
                    foreach (DataColumn column in table.Columns) {
                        if (column.DataType.ToString().Equals(DER.Z(12441))) { // is a double
                            newRow[column.ColumnName] = 0.0;
                        }// set null double values to zero
                        if (column.DataType.ToString().Equals(DER.Z(12468))) { // is an integer
                            newRow[column.ColumnName] = 0;
                        }// set null integer values to zero
                    }
                    newRow[DER.Z(7019)] = year;
                    table.Rows.Add(newRow);
                    table.AcceptChanges();
                }
                else {
                    // Existing rows have null cells of the two numeric column types set to zero,
                    // tested by column ordinal.
                    foreach (DataRow row in table.Rows) {
                        foreach (DataColumn column in table.Columns) {
                            if (row.IsNull(column.Ordinal)) { // is the row null?
                                if (column.DataType.ToString().Equals(DER.Z(12441))) {
                                    row[column.ColumnName] = 0.0;
                                } else if (column.DataType.ToString().Equals(DER.Z(12468))) {
                                    row[column.ColumnName] = 0;
                                }
                            }
                        }
                    }
                }
                RaiseTableLoaded(table.TableName);
            }
            // Handlers are removed and added again so that tables already subscribed by
            // InitializeTables keep a single subscription each.
            foreach (DataTable table in tables) {
                if (this.HasRowColumn(table)) { // has myrow column
                    DataColumnChangeEventHandler columnHandler = new DataColumnChangeEventHandler(OnIndexedColumnChanged);
                    try {
                        table.ColumnChanged -= columnHandler;
                    } catch (Exception) { }
                    table.ColumnChanged += columnHandler;
                } 
                else {
                    DataColumnChangeEventHandler plainHandler = new DataColumnChangeEventHandler(OnColumnChanged);
                    try {
                        table.ColumnChanged -= plainHandler;
                    } catch (Exception) { }
                    table.ColumnChanged += plainHandler;
                }
            }
        }//PrepareTables


        /// <param name="year">the yr of return, e.g, 2012</param>
        private void SetYearOnAllRows(int year) {
            // Events are suspended so rewriting the year on every row raises no change events. FQ
            // may be null and is skipped.
            bool suspended = eventsSuspended;
            eventsSuspended = true;
            foreach (DataTable table in DQ) {
                foreach (DataRow row in table.Rows) {
                    row[DER.Z(7019)] = year;
                }
            }
            if (FQ != null) {
                foreach (DataTable table in FQ) {
                    foreach (DataRow row in table.Rows) {
                        row[DER.Z(7019)] = year;
                    }
                }
            }
            eventsSuspended = suspended;
        }

        /// <summary>
        /// Releases the instance. It discards templates, lets NGR.AZ drop the linked partner's
        /// index (when linked) and this one's, resets M and A to -1, disposes the repository and
        /// clears data. Afterwards XQ is false, and UZ, YQ and SetValue guard against the null
        /// data.
        /// </summary>
        public void VB() {
            if (this.templates != null) {
                this.templates.Clear();
                this.templates = null;
            }
            if (data != null) {
                if (data.Rep.XY == true) {
                    int fileIndex = this.VC(DER.Z(799), DER.Z(73609));
                    NGR.AZ(fileIndex);
                }
                NGR.AZ(A);
                M = -1;
                A = -1;
                data.Rep.SF = null;
                data.Rep.Dispose();
                data.Rep = null;
                data = null;
            }
            // Written as System.GC because this class declares its own method named GC, which
            // would otherwise hide the framework type.
            System.GC.Collect();
        }


        public bool XQ {
            get {
                return data != null;
            }
        }

        public int KQ() {
            return NGR.SZ();
        }

        public int ZQ(int index) {
            return NGR.NZ(index);
        }

        /// <summary>
        /// Only for a linked instance: passes the partner's stored file index to NGR.NZ and ignores
        /// the result.
        /// </summary>
        public void BQ() {
            if (data.Rep.XY == false) {
                return;
            }
            int fileIndex = this.VC(DER.Z(799), DER.Z(73609));
            NGR.NZ(fileIndex);
        }

        public bool QQ(int index) {
            return NGR.IZ(index);
        }


        public bool CQ
        {
            get {
                return this.fileActionActive;
            }
            set {
                this.fileActionActive = value;
            }
        }

       // ty objects
        public TaxDataRep RQ {
            get {
                return this.data.Rep;
            }
        }

        /// <summary>
        /// DQ is the main table collection from the repository's ZY; FQ is the BY collection, which
        /// callers treat as possibly null.
        /// </summary>
        public DataTableCollection DQ {
            get {
                return this.data.Rep.ZY();
            }
        }

        public DataTableCollection FQ {
            get {
                return this.data.Rep.BY();
            }
        }

        // _/ Methods for dataset handling

        public DataTable YQ(string tableName) {
            if (data == null) {
                return null;
            }
            return data.Table(tableName);
        }

        /// <summary>
        /// Handles tables without the row-index column, so the change always reports row -1. While
        /// events are suspended or a file action is active, nothing is raised unless calcOnChange
        /// is true; while suspended, a change to the tracked table also sets the
        /// trackedTableChanged flag.
        /// </summary>
        private void OnColumnChanged(object sender, DataColumnChangeEventArgs args) {
            if (this.eventsSuspended == true || this.fileActionActive == true) {
                if (this.eventsSuspended == true) {
                    if (String.IsNullOrEmpty(this.trackedTable) == false) {
                        if (this.trackedTable.Equals(args.Row.Table.TableName) == true) {
                            this.trackedTableChanged = true;
                        }
                    }
                }
                if (this.calcOnChange == false) {
                    return;
                }
            }

            // The value is read from the row after the change. U receives it first, which happens
            // even while suspended when calcOnChange is true.
            UGR change = new UGR(args.Row.Table.TableName, args.Column.ColumnName, -1, args.Row[args.Column.ColumnName]);
            AK(change);

            // KY is set and L raised only when events are neither suspended nor blocked by a file
            // action.
            if (this.eventsSuspended == true || this.fileActionActive == true) {
                return;
            }

            this.data.Rep.KY = true;

            EK(change);
        }


        /// <summary>
        /// Unlike OnColumnChanged, this handler does no tracked-table bookkeeping, and it reports
        /// the row's row-index instead of -1.
        /// </summary>
        private void OnIndexedColumnChanged(object sender, DataColumnChangeEventArgs args) {
            if (this.eventsSuspended == true || this.fileActionActive == true) {
                if (this.calcOnChange == false) {
                    return;
                }
            }
            // Rows without a row-index or year are ignored. Example: AddNamedRow adds its row
            // before filling it, so its year write is skipped while the row-index is still null,
            // but the later name write is reported.
            if (args.Row.IsNull(DER.Z(5275)) || args.Row.IsNull(DER.Z(7019))) {
                return;
            }

            UGR change = new UGR(
                args.Row.Table.TableName
                , args.Column.ColumnName
                , System.Convert.ToInt32(args.Row[DER.Z(5275)])
                , args.Row[args.Column.ColumnName]);

            AK(change);

            if (this.eventsSuspended == true) {
                return;
            }
            if (this.fileActionActive == true) {
                return;
            }

            this.data.Rep.KY = true;
            EK(change);
        }//OnIndexedColumnChanged


        private void OnRowDeleted(object sender, DataRowChangeEventArgs args) {
        }

        public bool MQ {
            get {
                return eventsSuspended;
            }
            // Only clearing the flag calls NGR.BZ(this); setting it does not.
            set {
                eventsSuspended = value;
                if (eventsSuspended == false) {
                    NGR.BZ(this);
                }
            }
        }


        /// <summary>
        /// enables the event handlers
        /// </summary>
        public void EQ() {
            // Suspends change events with calcOnChange false, so the handlers raise nothing.
            this.EQ(false);
        }


        /// <param name="calc">true to calc</param>
        public void EQ(bool calc) {
            // calcOnChange is set before MQ suspends, so the handlers see the final mode.
            calcOnChange = calc;
            MQ = true;
        }

        /// <summary>
        /// Resumes through MQ, which calls NGR.BZ, and leaves calcOnChange true.
        /// </summary>
        public void AQ() {
            this.calcOnChange = true;
            this.MQ = false;
        }

        /// <summary>
        /// Starts tracking one table only when events are not already suspended, so tracking never
        /// nests.
        /// </summary>
        public void EQ(string tableName) {
            if (MQ == true) {
                return;
            }
            calcOnChange = true;
            MQ = true;
            trackedTableChanged = false;
            trackedTable = tableName;
        }

        /// <summary>
        /// Does nothing unless a table is being tracked. It always resumes events and ends
        /// tracking, but raises XK only when the tracked table changed and the name matches.
        /// Example: EQ("T"), then a change to T, then AQ("T") raises XK for T; AQ("U") raises
        /// nothing.
        /// </summary>
        public void AQ(string tableName) {
            if (String.IsNullOrEmpty(trackedTable) == true) {
                return;
            }
            calcOnChange = true;
            MQ = false;
            if (this.trackedTableChanged == true) { // only go here if changed
                if (tableName.Equals(this.trackedTable) == true) {
                    this.TQ(tableName);
                }
            }
            trackedTableChanged = false;
            trackedTable = "";
        }

        public bool HQ {
            get {
                return this.calcOnChange;
            }
            set {
                calcOnChange = value;
            }
        }

        /// <summary>
        /// Suspends with calcOnChange true and passes the call to the linked partner. The early
        /// return also ends the mutual calls when the partner links back to this instance.
        /// </summary>
        public void SQ() {
            if (this.eventsSuspended == true) {
                return;
            }
            calcOnChange = true;
            eventsSuspended = true;

            if (this.UZ && this.VZ != -1) {
                RMR linked = NGR.TZ(this.VZ);
                linked.SQ();
            }
        }

        /// <summary>
        /// Calls NGR.XZ before clearing the flags, sets calcOnChange false (unlike AQ) and passes
        /// the call to the partner. The early return ends mutual calls.
        /// </summary>
        public void IQ() {
            if (this.eventsSuspended == false) {
                return;
            }
            NGR.XZ(this);
            calcOnChange = false;
            eventsSuspended = false;
            if (this.UZ) {
                if (this.VZ != -1) {
                    RMR linked = NGR.TZ(this.VZ);
                    linked.IQ();

                }
            }
        }


        public void TQ(string tableName) {
            if (this.XK != null) {
                this.XK(this, tableName);
            }
        }

        /// <summary>
        /// Raises L directly, without the suspension checks and without setting KY.
        /// </summary>
        public void TQ(string tableName, string columnName, int row, string value) {
            UGR change = new UGR(tableName, columnName, row, value);
            EK(change);
        }


        /// <summary>
        /// Does nothing without a calculator. KK is raised, then XK for each table name in the
        /// calculator's WK, then XK for each template table while events are suspended, then ZK.
        /// </summary>
        public void NQ() {
            if (data.Calculator != null) {

                if (this.KK != null) {
                    this.KK(this);
                }
                foreach (string changedTable in data.Calculator.WK) {
                    TQ(changedTable);
                }
                if (data.Calculator.GK != null) {
                    // Names are collected before any event is raised, so handlers cannot change GK
                    // while it is being enumerated.
                    StringCollection tableNames = new StringCollection();
                    this.eventsSuspended = true;
                    foreach (DSB template in data.Calculator.GK) {
                        tableNames.Add(template.ZI());
                    }
                    foreach (string templateTable in tableNames) {
                        TQ(templateTable);
                    }
                    // Sets suspension back to false, not to its earlier value, so events are
                    // resumed after this call.
                    this.eventsSuspended = false;
                }
                if (this.ZK != null) {
                    this.ZK(this);
                }
            }
        }

        public bool LQ(string tableName, string columnName) {
            // Linear scan with case-sensitive, ordinal string equality.
            for (int i = 0; i < fixedColumns.GetLength(0); i++) {
                if (fixedColumns[i, 0].Equals(tableName)) {
                    if (fixedColumns[i, 1].Equals(columnName)) {
                        return true;
                    }
                }
            }
            // Also true for any column of table DER.Z(16926) whose name begins with one of the
            // listed prefixes.
            if (tableName.Equals(DER.Z(16926))) {
                if (columnName.StartsWith(DER.Z(14977)) || columnName.StartsWith(DER.Z(31711)) || columnName.StartsWith(DER.Z(7686)) || columnName.StartsWith(DER.Z(31040))
                || columnName.StartsWith(DER.Z(31049)) || columnName.StartsWith(DER.Z(1295503)) || columnName.StartsWith(DER.Z(1295512)) || columnName.StartsWith(DER.Z(1295521))
                || columnName.StartsWith(DER.Z(1295530)) || columnName.StartsWith(DER.Z(1295539)) || columnName.StartsWith(DER.Z(1295548)) || columnName.StartsWith(DER.Z(1295557))) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The overloads without a row write row 0, which SetValue treats as the base row.
        /// </summary>
        public void JQ(string tableName, string columnName, object value) {
            this.SetValue(this.data, tableName, columnName, 0, value);
        }

        public void JQ(string tableName, string columnName, int row, object value) {
            this.SetValue(this.data, tableName, columnName, row, value);
        }

        public void JQ(DataTable table, string columnName, int row, object value) {
            this.SetValue(this.data, table, columnName, row, value);
        }

        public void JQ(DataTable table, string columnName, object value) {
            this.SetValue(this.data, table, columnName, 0, value);
        }

        /// <summary>
        /// Writes into another registered instance through NGR.TZ. This overload does not check the
        /// index, while the next one returns at once when it is negative.
        /// </summary>
        public void JQ(int index, string tableName, string columnName, int row, object value) {
            RMR target = NGR.TZ(index);
            target.JQ(tableName, columnName, row, value);
        }

        public void JQ(int index, string tableName, string columnName, object value) {
            if (index < 0) {
                return;
            }
            RMR target = NGR.TZ(index);
            target.JQ(tableName, columnName, 0, value);
        }

        /// <summary>
        /// Any exception, such as one from a missing table, is caught and the write is skipped.
        /// </summary>
        private void SetValue(ReturnData returnData, string tableName, string columnName, int row, object value) {
            try {
                if (returnData == null) {
                    return;
                }
                DataTable table = returnData.Table(tableName);
                SetValue(returnData, table, columnName, row, value);
            } catch (Exception) {
            }
        }

        private void SetValue(ReturnData returnData, DataTable table, string columnName, int row, object newValue) {
            object current;
            object value = newValue;
            // A null value, missing data or a missing table writes nothing and leaves KY
            // unchanged.
            if (returnData == null || newValue == null) {
                return;
            }
            if (table == null) {
                return;
            }
            string tableName = table.TableName;
            string typeName = "";
            try {
                // An unknown column raises NullReferenceException here, which returns without
                // writing. An empty value becomes the zero of the column's numeric type.
                typeName = table.Columns[columnName].DataType.ToString();
                if (value.ToString().Length == 0) {
                    if (typeName.Equals(DER.Z(12441))) {
                        value = 0.0;
                    } else if (typeName.Equals(DER.Z(12468))) {
                        value = 0;
                    } else if (typeName.Equals(DER.Z(1292088))) {
                        value = (short)0;
                    }
                }
            } catch (Exception) {
                return;
            }
            // Columns of the DER.Z(16236) type name receive trimmed text. For other columns, a
            // string value has DER.Z(25012) removed and is parsed with the current culture into
            // the column's type, and unparseable text becomes zero.
            if (typeName.Equals(DER.Z(16236))) {
                value = value.ToString().Trim();
            } else if (value.GetType().ToString().Equals(DER.Z(16236))) {
                string text = value.ToString().Replace(DER.Z(25012), "");
                if (typeName.Equals(DER.Z(12441))) {
                    double doubleValue = 0.0;
                    if (!double.TryParse(text, out doubleValue)) {
                        value = 0.0;
                    } else {
                        value = doubleValue;
                    }
                } else if (typeName.Equals(DER.Z(12468))) {
                    int intValue = 0;
                    if (!int.TryParse(text, out intValue)) {
                        value = 0;
                    } else {
                        value = intValue;
                    }
                } else if (typeName.Equals(DER.Z(1292088))) {
                    short shortValue = 0;
                    if (!short.TryParse(text, out shortValue)) {
                        value = (short)0;
                    } else {
                        value = shortValue;
                    }
                }
            }
            // Equals on boxed values also compares types, so an int 5 does not match a double 5.0.
            // A matching value returns before KY is set or any event fires.
            current = GetValue(returnData, table, columnName, row);
            if (current.Equals(value)) {
                return;
            }
            data.Rep.KY = true;
            if (table != null) {
                if (table.Columns[columnName] != null) {
                    // The year column of DER.Z(799) is written to the base row of every table in
                    // both collections with events suspended, which keeps the years in step.
                    if (columnName.Equals(DER.Z(7019)) && tableName.Equals(DER.Z(799))) {
                        bool suspended = eventsSuspended;
                        eventsSuspended = true;
                        DataTableCollection mainTables = returnData.Rep.ZY();
                        foreach (DataTable mainTable in mainTables) {
                            mainTable.Rows[baseRow][DER.Z(7019)] = value;
                        }
                        DataTableCollection extraTables = returnData.Rep.BY();
                        if (extraTables != null) {
                            foreach (DataTable extraTable in extraTables) {
                                extraTable.Rows[baseRow][DER.Z(7019)] = value;
                            }
                        }
                        eventsSuspended = suspended;
                    } else if (row > 0) {
                        bool found = false;
                        // A row is first looked for at the position equal to its row-index;
                        // otherwise every row with that index is written.
                        if (row < table.Rows.Count && row == (int)table.Rows[row][DER.Z(5275)]) {
                            found = true;
                            table.Rows[row][columnName] = value;
                        } else {
                            foreach (DataRow dataRow in table.Rows) {
                                if (row == (int)dataRow[DER.Z(5275)]) {
                                    found = true;
                                    dataRow[columnName] = value;
                                }
                            }
                        }
                        if (!found) {
                            try {
                                bool suspended = eventsSuspended;
                                eventsSuspended = true;
                                DataRow newRow = null;
                                // Missing rows are appended from the current count up to the
                                // requested index, each with zeros, the first row's year and its
                                // own row-index, and only the last gets the value. Example: rows
                                // indexed 0 and 1 with row 4 append indexes 2, 3 and 4, then write
                                // row 4.
                                for (int p = table.Rows.Count; p <= row; p++) {
                                    newRow = table.NewRow();
                                    foreach (DataColumn column in table.Columns) {
                                        if (column.DataType.ToString().Equals(DER.Z(12441))) {
                                            newRow[column.ColumnName] = 0.0;
                                        }
                                        if (column.DataType.ToString().Equals(DER.Z(12468))) {
                                            newRow[column.ColumnName] = 0;
                                        }
                                    }
                                    newRow[DER.Z(7019)] = table.Rows[0][DER.Z(7019)];
                                    newRow[DER.Z(5275)] = p;
                                    table.Rows.Add(newRow);
                                }
                                // Suspension is restored before the final write, so that write
                                // reaches the change handlers.
                                eventsSuspended = suspended;
                                if (newRow != null) {
                                    newRow[columnName] = value;
                                }
                            } catch (Exception) {
                                return;
                            }
                        }
                    } else {
                        table.Rows[baseRow][columnName] = value;
                    }
                    // Every successful write ends with AcceptChanges, so the table is left with no
                    // pending row changes.
                    table.AcceptChanges();
                }
            }
        }// SetValue


        /// <summary>
        /// Runs only for a linked instance, when the file name equals DER.Z(4277), and not during
        /// an earlier call. savingLinked is cleared on both success and failure, and exceptions are
        /// rethrown.
        /// </summary>
        public void UQ(string fileName) {
            if (this.savingLinked == true) {
                return;
            }
            if (!this.UZ) {
                return;
            }
            if (!fileName.Equals(DER.Z(4277))) {
                return;
            }
            try {
                this.savingLinked = true;
                NGR.QZ(this);
                NGR.FZ(fileName);
                NGR.CZ(this);
            } catch (Exception) {
                this.savingLinked = false;
                throw;
            }

            savingLinked = false;
        }

        /// <summary>
        /// This method yields the number of rows in the named Table.
        /// </summary>
        /// <param name="tableName">The name of the Table about which a count of rows is sought</param>
        public int VQ(string tableName) {
            int count = 0;

            DataTable table = YQ(tableName);
            if (table == null) {
                return count;
            }

            // Counts only rows whose year equals the year on the base row of UserInfo. The (int)
            // casts require year cells to hold boxed ints.
            int year = (int)data.Rep.UserInfo.Rows[baseRow][DER.Z(7019)];
            foreach (DataRow row in table.Rows) {
                if (year == (int)row[DER.Z(7019)]) {
                    count++;
                }
            }

            return count;
        }

        public int VQ(DataTable table) {
            int count = 0;

            if (table == null) {
                return count;
            }

            int year = (int)data.Rep.UserInfo.Rows[baseRow][DER.Z(7019)];
            foreach (DataRow row in table.Rows) {
                if (year == (int)row[DER.Z(7019)]) {
                    ++count;
                }
            }

            return count;
        }

        /// <summary>
        /// Stops at the first row with the name, and finds the largest row-index among the rows
        /// checked before it. A new row gets year M, that row-index plus one and the name; its
        /// numeric columns stay null. Example: indexes 0, 2 and 5 with no match give 6.
        /// </summary>
        private void AddNamedRow(string name, string tableName) {
            bool found = false;
            DataTable table = YQ(tableName);
            int maxRow = 0;
            foreach (DataRow row in table.Rows) {
                if (row[DER.Z(11822)].ToString().Equals(name)) {
                    found = true;
                    break;
                }
                int rowIndex = System.Convert.ToInt32(row[DER.Z(5275)]);
                if (rowIndex > maxRow) {
                    maxRow = rowIndex;
                }
            }
            if (found == false) {
                DataRow newRow = table.NewRow();
                table.Rows.Add(newRow);
                newRow[DER.Z(7019)] = this.M;
                newRow[DER.Z(5275)] = maxRow + 1;
                newRow[DER.Z(11822)] = name;
                table.AcceptChanges();
            }
        }

        /// <summary>
        /// Clears the name, removes the first matching row and stops, because removing while
        /// enumerating would make the next step throw.
        /// </summary>
        private void RemoveNamedRow(string name, string tableName) {
            DataTable table = YQ(tableName);
            foreach (DataRow row in table.Rows) {
                if (row[DER.Z(11822)].ToString().Equals(name)) {
                    row[DER.Z(11822)] = "";
                    table.Rows.Remove(row);
                    table.AcceptChanges();
                    break;
                }
            }
        }

        public void ZC(string name) {
            this.AddNamedRow(name, DER.Z(27658));
        }

        public void CC(string name) {
            this.AddNamedRow(name, DER.Z(27683));
        }

        public void DC(string name) {
            this.AddNamedRow(name, DER.Z(27765));
        }

        public void FC(string name) {
            this.RemoveNamedRow(name, DER.Z(27658));
        }

        public void YC(string name) {
            this.RemoveNamedRow(name, DER.Z(27683));
        }

        public void OC(string name) {
            this.RemoveNamedRow(name, DER.Z(27765));
        }

        // throws Exception if tableName is not a table in the dataset.
        public StringCollection WC(string tableName) {
            StringCollection names = new StringCollection();
            DataTable table = YQ(tableName);
            foreach (DataRow row in table.Rows) {
                names.Add(row[DER.Z(11822)].ToString());
            }
            return names;
        }

        public StringCollection GC() {
            return this.WC(DER.Z(27658));
        }

        public StringCollection MC() {
            return this.WC(DER.Z(27683));
        }

        public StringCollection EC() {
            return this.WC(DER.Z(27765));
        }

        /// <summary>
        /// A cell that is not a boxed int fails the cast and goes through SC, whose result is
        /// truncated. Example: 3.7 gives 3.
        /// </summary>
        public int HC(string tableName, string columnName) {
            try {
                return (int)this.XR(tableName, columnName);
            } catch (Exception) {
                return (int)this.SC(tableName, columnName);
            }
        }

        public int HC(DataTable table, string columnName) {
            try {
                return (int)this.XR(table, columnName);
            } catch (Exception) {
                return (int)this.SC(table, columnName);
            }
        }

        public int HC(string tableName, string columnName, int row) {
            try {
                return (int)this.XR(tableName, columnName, row);
            } catch (Exception) {
                return (int)this.SC(tableName, columnName, row);
            }
        }

        /// <summary>
        /// On a failed cast the value's text is parsed instead, and unparseable text gives 0.
        /// </summary>
        public double SC(string tableName, string columnName) {
            try {
                if (this.IsSuppressed(tableName) == true) {
                    return 0d;
                }
                return (double)this.XR(tableName, columnName);
            } catch (Exception) {
                double doubleValue = 0.00;
                double.TryParse(this.XR(tableName, columnName).ToString(), out doubleValue);
                return doubleValue;
            }
        }

        public double SC(DataTable table, string columnName) {
            try {
                return (double)XR(table, columnName);
            } catch (Exception) {
                return 0d;
            }
        }

        public double SC(int index, string tableName, string columnName) {
            try {
                return (double)XR(index, tableName, columnName);
            } catch (Exception) {
                return 0d;
            }
        }

        /// <summary>
        /// Sums DER.Z(29875) for row-index values 0 up to VQ's count minus one. Example: a count of
        /// 3 reads indexes 0, 1 and 2, where 0 means the first row.
        /// </summary>
        public double TC(string tableName) {
            double total = 0d;
            int count = VQ(tableName);
            for (int row = 0; row < count; ++row) {
                total += SC(tableName, DER.Z(29875), row);
            }
            return total;
        }

        public double TC(DataTable table) {
            double total = 0d;
            int count = VQ(table);
            for (int row = 0; row < count; ++row) {
                total += SC(table, DER.Z(29875), row);
            }
            return total;
        }

        /// <summary>
        /// The enum value is the row-index, so K reads the base row and Z the row whose row-index
        /// is 1.
        /// </summary>
        public string NC(CMR property) {
            return this.UC(this.RQ.Properties, DER.Z(40465), (int)property);
        }

        public void JC(CMR property, string value) {
            this.JQ(this.RQ.Properties, DER.Z(40465), (int)property, value);
        }

        public string UC(int index, string tableName, string columnName) {
            try {
                return this.XR(index, tableName, columnName).ToString();
            } catch (Exception) {
                return "";
            }
        }

        public double SC(string tableName, string columnName, int row) {
            try {
                if (this.IsSuppressed(tableName) == true) {
                    return 0d;
                }
                return (double)GetValue(data, tableName, columnName, row);
            } catch (Exception) {
                return 0d;
            }
        }

        public double SC(DataTable table, string columnName, int row) {
            try {
                return (double)GetValue(data, table, columnName, row);
            } catch (Exception) {
                return 0d;
            }
        }

        /// <summary>
        /// Convert.ToInt32 rounds doubles to the nearest even integer at halves, so 2.5 gives 2 and
        /// 3.5 gives 4. Failures give 0.
        /// </summary>
        public int VC(string tableName, string columnName, int row) {
            try {
                if (this.IsSuppressed(tableName) == true) {
                    return 0;
                }
                return System.Convert.ToInt32(GetValue(data, tableName, columnName, row));
            } catch (Exception) {
                return 0;
            }
        }

        public int VC(string tableName, string columnName) {
            try {
                if (this.IsSuppressed(tableName) == true) {
                    return 0;
                }
                return System.Convert.ToInt32(GetValue(data, tableName, columnName));
            } catch (Exception) {
                return 0;
            }
        }

        public int VC(int index, string tableName, string columnName) {
            RMR target = NGR.TZ(index);
            return target.VC(tableName, columnName);
        }

        public string UC(string tableName, string columnName, int row) {
            try {
                if (this.IsSuppressed(tableName) == true) {
                    return "";
                }
                return this.GetValue(data, tableName, columnName, row).ToString();
            } catch (Exception) {
                return "";
            }
        }

        public string UC(DataTable table, string columnName, int row) {
            try {
                if (this.IsSuppressed(table) == true) {
                    return "";
                }
                return GetValue(data, table, columnName, row).ToString();
            } catch (Exception) {
                return "";
            }
        }

        /// <summary>
        /// No try block here; GetValue already returns fallback values instead of throwing.
        /// </summary>
        public string UC(string tableName, string columnName) {
            if (this.IsSuppressed(tableName) == true) {
                return "";
            }
            return GetValue(data, tableName, columnName).ToString();
        }

        /// <summary>
        /// The suppression check happens here because XR(DataTable, string) does not check it.
        /// </summary>
        public string UC(DataTable table, string columnName) {
            if (this.IsSuppressed(table) == true) {
                return "";
            }
            return XR(table, columnName).ToString();
        }

        public object XR(int index, string tableName, string columnName, int row) {
            RMR target = NGR.TZ(index);
            return target.XR(tableName, columnName, row);
        }

        public object XR(int index, string tableName, string columnName) {
            RMR target = NGR.TZ(index);
            return target.XR(tableName, columnName);
        }

        private object GetValue(ReturnData returnData, string tableName, string columnName, int row) {
            try {
                return GetValue(returnData, returnData.Table(tableName), columnName, row);
            } catch (Exception) {
                return "";
            }
        }


        /// <summary>
        /// this sets up row access for data available in dataset
        /// </summary>
        private object GetValue(ReturnData returnData, DataTable table, string columnName, int row) {
            // Row-index -1 or 0 reads the first row. Other indexes try the row at that position
            // first and then scan for the matching row-index. Example: indexes 0, 1, 3 with
            // request 3 miss Rows[3] and find the third row.
            try {
                if (table == null) {
                    return "";
                }
                if (row == -1 || row == 0) {
                    return table.Rows[0][columnName];
                }
                if (row < table.Rows.Count && row == (int)table.Rows[row][DER.Z(5275)]) {
                    return table.Rows[row][columnName];
                }
                foreach (DataRow dataRow in table.Rows) {
                    if (row == (int)dataRow[DER.Z(5275)]) {
                        return dataRow[columnName];
                    }
                }
                // An index with no row gives the zero of the column's numeric type, or "". Any
                // exception, including a missing column, gives "".
                if (table.Columns[columnName].DataType == typeof(double)) {
                    return 0.0;
                }
                if (table.Columns[columnName].DataType == typeof(int)) {
                    return 0;
                }
                return "";
            } catch (Exception) {
                return "";
            }
        }

        public DataTable KR
        {
            set {
                this.lookupTable = value;
            }
        }

        /// <summary>
        /// Looks up the row whose DER.Z(4235) cell equals the key and reads the table and column
        /// named in that row. Object.Equals makes only a string cell match. No lookup table or no
        /// match gives 0.0.
        /// </summary>
        public object ZR(string section, string key) {
            if (lookupTable == null) {
                return 0.0;
            }
            foreach (DataRow row in lookupTable.Rows) {
                if (row[DER.Z(4235)].Equals(key)) {
                    return this.XR(row[DER.Z(4224)].ToString(), row[DER.Z(4168)].ToString());
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Duplicate names are not added twice; the list is created on first use.
        /// </summary>
        public void BR(string tableName) {
            if (this.suppressedTables == null) {
                this.suppressedTables = new StringCollection();
            }
            if (this.suppressedTables.Contains(tableName) == false) {
                this.suppressedTables.Add(tableName);
            }
        }

        public void QR() {
            this.suppressedTables = null;
        }

        private bool IsSuppressed(string tableName) {
            if (this.suppressedTables != null) {
                if (this.suppressedTables.Contains(tableName) == true) {
                    return true;
                }
            }
            return false;
        }

        private bool IsSuppressed(DataTable table) {
            if (this.suppressedTables != null) {
                if (this.suppressedTables.Contains(table.TableName) == true) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A suppressed table gives the zero of the column's type, or "" for other types and
        /// missing columns, without reading the cell.
        /// </summary>
        public object XR(string tableName, string columnName, int row) {
            if (this.suppressedTables != null) {
                if (this.suppressedTables.Contains(tableName) == true) {
                    DataTable table = this.data.Table(tableName);
                    if (table.Columns.Contains(columnName)) {
                        DataColumn column = table.Columns[columnName];
                        if (column.DataType == typeof(double)) {
                            return 0d;
                        }
                        if (column.DataType == typeof(int)) {
                            return 0;
                        }
                        return "";
                    }
                    return "";
                }
            }
            return GetValue(this.data, tableName, columnName, row);
        }

        public object XR(DataTable table, string columnName, int row) {
            if (this.suppressedTables != null) {
                if (this.suppressedTables.Contains(table.TableName)) {
                    if (table.Columns.Contains(columnName)) {
                        DataColumn column = table.Columns[columnName];
                        if (column.DataType == typeof(double)) {
                            return 0d;
                        }
                        if (column.DataType == typeof(int)) {
                            return 0;
                        }
                        return "";
                    }
                    return "";
                }
            }
            return GetValue(data, table, columnName, row);
        }

        public object XR(DataTable table, string columnName) {
            return GetValue(data, table, columnName);
        }

        public object XR(string tableName, string columnName) {
            if (this.suppressedTables != null) {
                if (this.suppressedTables.Contains(tableName) == true) {
                    DataTable table = this.data.Table(tableName);
                    if (table.Columns.Contains(columnName)) {
                        DataColumn column = table.Columns[columnName];
                        if (column.DataType == typeof(double)) {
                            return 0d;
                        }
                        if (column.DataType == typeof(int)) {
                            return 0;
                        }
                        return "";
                    }
                    return "";
                }
            }
            return GetValue(this.data, tableName, columnName);
        }

        private object GetValue(ReturnData returnData, DataTable table, string columnName) {
            try {
                // Reads the base row; any failure returns the sentinel DER.Z(100) rather than "".
                return table.Rows[baseRow][columnName];
            } catch (Exception) {
                return DER.Z(100);
            }
        }

        private object GetValue(ReturnData returnData, string tableName, string columnName) {
            try {
                // Released data gives "", while a missing table gives the sentinel.
                if (returnData == null) {
                    return "";
                }
                DataTable table = returnData.Table(tableName);
                if (table == null) {
                    return DER.Z(100);
                }
                return this.GetValue(returnData, table, columnName);
            } catch (Exception) {
            }
            return DER.Z(100);
        }


        //taxtype element total
        public double DR(DataTable table, string columnName) {
            double total = 0d;
            // Null cells are skipped, and a cell that cannot be cast to double is skipped by the
            // catch, so a missing column sums to 0.
            for (int i = 0; i < table.Rows.Count; i++) {
                try {
                    if (table.Rows[i].IsNull(table.Columns[columnName]) != true) {
                        total += (double)table.Rows[i][columnName];
                    }
                } catch (Exception) {
                }
            }
            return total;
        }

        public double DR(string tableName, string columnName) {
            if (this.IsSuppressed(tableName) == true) {
                return 0d;
            }
            DataTable table = this.YQ(tableName);
            if (table == null) {
                return 0d;
            }
            return this.DR(table, columnName);
        }


        /// <summary>
        /// True when the column's type name contains any of the four fragments; a missing table or
        /// column gives false.
        /// </summary>
        public bool FR(string tableName, string columnName) {
            DataTable table = this.YQ(tableName);
            if (table != null) {
                if (table.Columns[columnName] != null) {
                    string typeName = table.Columns[columnName].DataType.ToString();
                    if (typeName.Contains(DER.Z(1291403)) || typeName.Contains(DER.Z(1295566)) || typeName.Contains(DER.Z(1295573)) || typeName.Contains(DER.Z(1295588))) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Equality within an open band of 0.001; OR below uses 0.00001. Example: YR(1.0004, 1.0)
        /// is true and YR(1.002, 1.0) is false.
        /// </summary>
        protected bool YR(double first, double second) {
            return first > second - 0.001 && first < second + 0.001;
        }

        protected bool OR(double first, double second) {
            return first > second - 0.00001 && first < second + 0.00001;
        }

        /// <summary>
        /// Each T5 row adds its column value multiplied by its DER.Z(5316) percentage divided by
        /// 100. A null percentage, one near zero or one above 100 counts as 1, and a negative one
        /// as 0. Example: 40 and 1000 add 400. Rows that fail to cast are skipped.
        /// </summary>
        public double WR(string columnName) {
            double total = 0.0;
            double share = 1.0;
            DataTable table = this.RQ.T5;
            if (table == null) {
                return 0.0;
            }
            foreach (DataRow row in table.Rows) {
                try {
                    share = 1.0;
                    if (row.IsNull(DER.Z(5316)) == false) {
                        share = (double)row[DER.Z(5316)] / 100.0;
                    }
                    if (share < 0.0) {
                        share = 0.0;
                    } else if (OR(share, 0.0) == true || share > 1.0) {
                        share = 1.0;
                    }
                    if (row.IsNull(columnName) == false) {
                        total += (double)row[columnName] * share;
                    }
                } catch (Exception) { }
            }
            return total;
        }

        public void GR(object source, string name) {
            NGR.RZ(source, name);
        }

        #endregion public sub methods

        #region RBP Remote Methods

        private void RaiseTableLoaded(string tableName) {
            if (this.V != null) {
                this.V(this, tableName);
            }
        }

        public void ER(DPC target, YPC info) {
            NGR.DZ(target, info);
        }


        /// <summary>
        /// Drops the template map so the next HR call rebuilds it from the current return code.
        /// </summary>
        public void AR() {
            if (this.templates != null) {
                this.templates.Clear();
                this.templates = null;
            }
        }


        /// <summary>
        /// Returns the template registered for the specified tax form.
        /// </summary>
        public DSB HR(string formName, int instance) {
            // Events are suspended while building, because the JQ calls below write row-index
            // values into rows 1 and up. SetValue appends any missing rows, so those tables end up
            // holding every instance row.
            if (this.templates == null) {
                this.templates = new Hashtable();
                bool suspended = this.eventsSuspended;
                this.eventsSuspended = true;

                // One template instance is shared by several form names, and later instances are
                // keyed by a base name plus the instance number. Hashtable.Add throws on a
                // duplicate key, so each key is registered once.
                DSB summaryTemplate = new EMR(this);
                this.templates.Add(DER.Z(1252), summaryTemplate);
                this.templates.Add(DER.Z(1185), summaryTemplate);
                this.templates.Add(DER.Z(26786), summaryTemplate);

                IMR personTemplate = new IMR(this, 0);
                this.templates.Add(DER.Z(55), personTemplate);
                this.templates.Add(DER.Z(11938), personTemplate);
                this.templates.Add(DER.Z(27561), personTemplate);
                this.templates.Add(DER.Z(1137), personTemplate);
                this.templates.Add(DER.Z(27576), personTemplate);
                for (int i = 1; i < 6; ++i) {
                    this.JQ(DER.Z(55), DER.Z(5275), i, i);
                    this.JQ(DER.Z(11938), DER.Z(5275), i, i);
                    this.JQ(DER.Z(27561), DER.Z(5275), i, i);
                    this.JQ(DER.Z(1137), DER.Z(5275), i, i);
                    this.JQ(DER.Z(27576), DER.Z(5275), i, i);
                    personTemplate = new IMR(this, i);
                    this.templates.Add(DER.Z(1295599) + i, personTemplate);
                    this.templates.Add(DER.Z(1295616) + i, personTemplate);
                    this.templates.Add(DER.Z(1295633) + i, personTemplate);
                    this.templates.Add(DER.Z(1295650) + i, personTemplate);
                    this.templates.Add(DER.Z(1295667) + i, personTemplate);
                }

                // A return code equal to DER.Z(1097) selects the XGR and ORR templates, which are
                // held in VWR and YRR variables, and fills extra tables.
                bool extendedForms = this.CB.Equals(DER.Z(1097));
                VWR entryTemplate;
                if (extendedForms == true) {
                    entryTemplate = new XGR(this, 0);
                    this.templates.Add(DER.Z(81630), entryTemplate);
                    this.templates.Add(DER.Z(81643), entryTemplate);
                    this.templates.Add(DER.Z(81656), entryTemplate);
                    this.templates.Add(DER.Z(81669), entryTemplate);
                    this.templates.Add(DER.Z(81509), entryTemplate);
                } else {
                    entryTemplate = new VWR(this, 0);
                }
                this.templates.Add(DER.Z(40), entryTemplate);
                this.templates.Add(DER.Z(15035), entryTemplate);
                this.templates.Add(DER.Z(27591), entryTemplate);
                this.templates.Add(DER.Z(1111), entryTemplate);

                // Entry instances run from 1 to 23. Instances 18 and up also fill DER.Z(26867) and
                // get one more key, and extended forms apply only below 18.
                for (int i = 1; i < 24; ++i) {
                    this.JQ(DER.Z(40), DER.Z(5275), i, i);
                    this.JQ(DER.Z(15035), DER.Z(5275), i, i);
                    this.JQ(DER.Z(27591), DER.Z(5275), i, i);
                    this.JQ(DER.Z(1111), DER.Z(5275), i, i);
                    if (i >= 18) {
                        this.JQ(DER.Z(26867), DER.Z(5275), i, i);
                    }

                    if (extendedForms == true && i < 18) {
                        this.JQ(DER.Z(81630), DER.Z(5275), i, i);
                        this.JQ(DER.Z(81643), DER.Z(5275), i, i);
                        this.JQ(DER.Z(81656), DER.Z(5275), i, i);
                        this.JQ(DER.Z(81669), DER.Z(5275), i, i);
                        this.JQ(DER.Z(1213764), DER.Z(5275), i, i);
                        this.JQ(DER.Z(81509), DER.Z(5275), i, i);
                        entryTemplate = new XGR(this, i);
                        this.templates.Add(DER.Z(1295684) + i, entryTemplate);
                        this.templates.Add(DER.Z(1295699) + i, entryTemplate);
                        this.templates.Add(DER.Z(1295714) + i, entryTemplate);
                        this.templates.Add(DER.Z(1295729) + i, entryTemplate);
                        this.templates.Add(DER.Z(1295744) + i, entryTemplate);
                        this.templates.Add(DER.Z(1295759) + i, entryTemplate);
                    } else {
                        entryTemplate = new VWR(this, i);
                    }
                    this.templates.Add(DER.Z(1295790) + i, entryTemplate);
                    this.templates.Add(DER.Z(1295807) + i, entryTemplate);
                    this.templates.Add(DER.Z(1295824) + i, entryTemplate);
                    this.templates.Add(DER.Z(1295841) + i, entryTemplate);
                    if (i >= 18) {
                        this.templates.Add(DER.Z(1295858) + i, entryTemplate);
                    }
                }

                AMR generalTemplate = new AMR(this);
                this.templates.Add(DER.Z(14), generalTemplate);
                this.templates.Add(DER.Z(27483), generalTemplate);
                this.templates.Add(DER.Z(6599), generalTemplate);
                this.templates.Add(DER.Z(27498), generalTemplate);
                this.templates.Add(DER.Z(27513), generalTemplate);

                YRR itemTemplate;
                if (extendedForms == true) {
                    itemTemplate = new ORR(this, 0);
                    this.templates.Add(DER.Z(22313), itemTemplate);
                    this.templates.Add(DER.Z(81484), itemTemplate);
                    this.templates.Add(DER.Z(81538), itemTemplate);
                } else {
                    itemTemplate = new YRR(this, 0);
                }
                this.templates.Add(DER.Z(70), itemTemplate);
                this.templates.Add(DER.Z(27632), itemTemplate);

                // Item instances run from 1 to 11, and the list template below has instances 1 and
                // 2.
                for (int i = 1; i < 12; ++i) {
                    this.JQ(DER.Z(70), DER.Z(5275), i, i);
                    this.JQ(DER.Z(27632), DER.Z(5275), i, i);
                    if (extendedForms == true) {
                        this.JQ(DER.Z(22313), DER.Z(5275), i, i);
                        this.JQ(DER.Z(81484), DER.Z(5275), i, i);
                        this.JQ(DER.Z(81538), DER.Z(5275), i, i);
                        itemTemplate = new ORR(this, i);
                        this.templates.Add(DER.Z(1295877) + i, itemTemplate);
                        this.templates.Add(DER.Z(1295890) + i, itemTemplate);
                        this.templates.Add(DER.Z(1295917) + i, itemTemplate);
                    } else {
                        itemTemplate = new YRR(this, i);
                    }
                    this.templates.Add(DER.Z(1295946) + i, itemTemplate);
                    this.templates.Add(DER.Z(1295961) + i, itemTemplate);
                }

                LMR listTemplate = new LMR(this, 0);
                this.templates.Add(DER.Z(83), listTemplate);

                for (int i = 1; i < 3; ++i) {
                    this.JQ(DER.Z(83), DER.Z(5275), i, i);
                    listTemplate = new LMR(this, i);
                    this.templates.Add(DER.Z(1295976) + i, listTemplate);
                }

                PMR pmrTemplate = new PMR(this);
                this.templates.Add(DER.Z(15675), pmrTemplate);
                this.templates.Add(DER.Z(27606), pmrTemplate);
                this.templates.Add(DER.Z(27619), pmrTemplate);

                DMR dmrTemplate = new DMR(this);
                this.templates.Add(DER.Z(26908), dmrTemplate);
                this.templates.Add(DER.Z(26954), dmrTemplate);
                this.templates.Add(DER.Z(26973), dmrTemplate);
                this.templates.Add(DER.Z(26992), dmrTemplate);

                NMR nmrTemplate = new NMR(this);
                this.templates.Add(DER.Z(4630), nmrTemplate);

                TMR tmrTemplate = new TMR(this);
                this.templates.Add(DER.Z(4639), tmrTemplate);
                this.templates.Add(DER.Z(20299), tmrTemplate);

                HMR hmrTemplate = new HMR(this);
                this.templates.Add(DER.Z(27528), hmrTemplate);

                SMR smrTemplate = new SMR(this);
                this.templates.Add(DER.Z(13281), smrTemplate);

                this.eventsSuspended = suspended;
            }
            // A non-zero instance is looked up first as the form name, DER.Z(12654) and the
            // number. If that key is absent, the plain form name is used, and null is returned
            // when neither exists.
            DSB template = null;
            if (instance != 0) {
                template = this.templates[formName + DER.Z(12654) + instance] as DSB;
            }
            if (template == null) {
                template = this.templates[formName] as DSB;
            }
            return template;
        }

        /// <summary>
        /// Builds content through WPC.M and hands it to NGR.DZ with the target; NR does the same
        /// using WPC.A with an extra argument.
        /// </summary>
        public void IR(DPC target, YPC info, string name) {
            string content = WPC.M(info, name);
            NGR.DZ(content, target);
        }

        public void NR(DPC target, YPC info, string name, string extra) {
            string content = WPC.A(info, name, extra);
            NGR.DZ(content, target);
        }

        #endregion RBP Remote Methods
    }
}
