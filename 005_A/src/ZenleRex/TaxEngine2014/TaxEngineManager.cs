using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Holds the data sets of one open return (the federal data cache and, for a Quebec return,
    /// the Quebec data set), raises the change events that drive the processors' recalculation,
    /// and reads and writes the return through the SQLite return store.
    /// </summary>
    public class TaxEngineManager
    {
        public const int TAX_YEAR = 2014;
        public const string TAX_YEARST = "2014";
        /// <summary>Table of the return header (names, SIN, address, marital status).</summary>
        public const string RETURN_ID = "UserInfo";
        /// <summary>Table of the assessment figures (tax, refund or balance owing).</summary>
        public const string ASSESS_ID = "UserTaxResult";

        public const string meritalMarriedString = "1";
        public const string meritalCommonLawString = "2";
        public const string meritalDivSeparatedString = "5";

        /// <summary>Row-index and year columns a table may carry.</summary>
        public const string ROW_COLUMN = "Seq";
        public const string YEAR_COLUMN = "TaxYear";

        public class ProcessColumnChangedEventArgs : EventArgs
        {
            public readonly string tableName;
            public readonly string columnName;
            public readonly int row;
            public readonly object value;

            public ProcessColumnChangedEventArgs(string tableName, string columnName, int row, object value)
            {
                this.tableName = tableName;
                this.columnName = columnName;
                this.row = row;
                this.value = value;
            }
        }

        public delegate void ProcessColumnChangedEventHandler(object sender, ProcessColumnChangedEventArgs args);
        public delegate void ProcessTableRefreshEventHandler(object sender, string tableName);
        public delegate void StartRefreshReturnEventHandler(object sender);
        public delegate void EndRefreshReturnEventHandler(object sender);
        public delegate void ProcessLinkChangedHandler();

        public event ProcessColumnChangedEventHandler ProcessColumnChanged;
        public event ProcessTableRefreshEventHandler ProcessTableRefresh;
        public event StartRefreshReturnEventHandler StartRefreshReturn;
        public event EndRefreshReturnEventHandler EndRefreshReturn;
        public event ProcessLinkChangedHandler ProcessLinkChanged;

        private TaxDataRep dataCache;
        private DataSet qcData;
        private string qcXml;
        private int id = -1;
        private int sin;
        private string provinceCode = "";
        private string password = string.Empty;
        private bool disableNotification;
        private bool enableInMemDbNotification = true;
        private bool loading;
        private bool linked;
        private int spouseSin;
        private bool dataSaved = true;
        private StringCollection excludedTables;
        private Dictionary<string, TaxFormProcessor> processors;
        private SQLiteDbDriver dbDriver;
        private string trackedTable = "";
        private bool trackedTableChanged;

        public DataTable PrintMappingTable;

        /// <summary>The provincial processor of the return, set by the processor itself.</summary>
        public ProvincialTaxProcessor ProvincialProcessor;


        public TaxEngineManager()
        {
            dataCache = new TaxDataRep();
            InitializeTables(dataCache);
        }

        #region identity

        public int ID
        {
            get { return id; }
            internal set { id = value; }
        }

        /// <summary>The taxpayer's SIN, kept in the SIN field of the return header.</summary>
        public int SIN
        {
            get
            {
                int value;
                if (dataCache.Tables[RETURN_ID].Columns.Contains("SIN")
                    && int.TryParse(GetString(RETURN_ID, "SIN"), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return value;
                }
                return sin;
            }
            set
            {
                sin = value;
                SetData(RETURN_ID, "SIN", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public string Password
        {
            get { return password; }
            set { password = value ?? string.Empty; }
        }

        /// <summary>Return code as stored with the return, e.g. "ON" or "QC".</summary>
        public string ProvinceCode
        {
            get { return provinceCode; }
            set { provinceCode = value ?? ""; }
        }

        public string ProvSymbol
        {
            get { return ProvicialSymbol(provinceCode); }
        }

        public string Title
        {
            get { return (GetString(RETURN_ID, "FirstName") + " " + GetString(RETURN_ID, "LastName")).Trim(); }
        }

        /// <summary>
        /// Key of the return in the recent-file list: both names, and for linked returns the two
        /// first names in ordinal order so that both spouses build the same key.
        /// </summary>
        public string ReturnName
        {
            get
            {
                string first = GetString(RETURN_ID, "FirstName");
                string last = GetString(RETURN_ID, "LastName");
                if (IsLinkedReturns && SpouseEngineMgr != null)
                {
                    string second = SpouseEngineMgr.GetString(RETURN_ID, "FirstName");
                    return string.CompareOrdinal(second, first) < 0 ? second + " & " + first : first + " & " + second;
                }
                return first + " " + last;
            }
        }

        public TaxDataRep DataCache
        {
            get { return dataCache; }
        }

        /// <summary>The Quebec data set of the return, null until NM gives it one.</summary>
        public DataSet VM
        {
            get { return qcData; }
        }

        /// <summary>
        /// Gives the return its Quebec data set. A new data set gets one zeroed row per table; else
        /// the Quebec data read with the return is loaded into it.
        /// </summary>
        public void NM(DataSet dataSet, int ownerSin, bool newDb)
        {
            if (newDb || string.IsNullOrEmpty(qcXml))
            {
                InitializeTables(dataSet);
            }
            else
            {
                dataSet.ReadXml(new StringReader(qcXml), XmlReadMode.IgnoreSchema);
                qcXml = null;
                PrepareTables(dataSet);
            }
            qcData = dataSet;
        }

        public NetfileEfileHandlerInterface NetfileEfileHandler
        {
            get
            {
                if (ProcessColumnChanged == null) return null;
                Delegate[] list = ProcessColumnChanged.GetInvocationList();
                for (int i = list.Length - 1; i >= 0; i--)
                {
                    if (list[i].Target is TaxProcessor) return (NetfileEfileHandlerInterface)list[i].Target;
                }
                return null;
            }
        }

        #endregion

        #region notification flags

        /// <summary>While set, data changes raise no column-changed events.</summary>
        public bool DisableNotification
        {
            get { return disableNotification; }
            set
            {
                disableNotification = value;
            }
        }

        public bool EnableInMemDbNotification
        {
            get { return enableInMemDbNotification; }
            set { enableInMemDbNotification = value; }
        }

        /// <summary>Set while a return is being loaded or its processor built.</summary>
        public bool Loading
        {
            get { return loading; }
            set { loading = value; }
        }

        /// <summary>
        /// While a return loads, amounts it was saved with are kept even above the limits the
        /// processors compute.
        /// </summary>
        public bool AllowOverride
        {
            get { return loading; }
        }

        public bool DataSaved
        {
            get { return dataSaved; }
            set { dataSaved = value; }
        }

        public void SuspendProcessing()
        {
            SuspendProcessing(false);
        }

        public void SuspendProcessing(bool calc)
        {
            enableInMemDbNotification = calc;
            DisableNotification = true;
        }

        /// <summary>
        /// Starts a suspended section that tracks one table; a nested call while already suspended
        /// is ignored. ResumeProcessing(table) ends it and refreshes the table once if it changed.
        /// </summary>
        public void SuspendProcessing(string tableName)
        {
            if (DisableNotification) return;
            enableInMemDbNotification = true;
            DisableNotification = true;
            trackedTableChanged = false;
            trackedTable = tableName;
        }

        public void ResumeProcessing()
        {
            enableInMemDbNotification = true;
            DisableNotification = false;
        }

        public void ResumeProcessing(string tableName)
        {
            if (string.IsNullOrEmpty(trackedTable)) return;
            enableInMemDbNotification = true;
            DisableNotification = false;
            if (trackedTableChanged && tableName.Equals(trackedTable))
            {
                RefreshTable(tableName);
            }
            trackedTableChanged = false;
            trackedTable = "";
        }

        #endregion

        #region tables

        private static bool HasRowColumn(DataTable table)
        {
            return table.Columns.Contains(ROW_COLUMN);
        }

        private static void ZeroRow(DataRow row)
        {
            foreach (DataColumn column in row.Table.Columns)
            {
                if (column.DataType == typeof(double)) row[column] = 0.0;
                else if (column.DataType == typeof(int)) row[column] = 0;
                else if (column.DataType == typeof(short)) row[column] = (short)0;
            }
            if (row.Table.Columns.Contains(YEAR_COLUMN)) row[YEAR_COLUMN] = TAX_YEAR;
        }

        /// <summary>Gives every table one zeroed row and attaches the change handler.</summary>
        private void InitializeTables(DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                if (table.Rows.Count == 0)
                {
                    DataRow row = table.NewRow();
                    ZeroRow(row);
                    if (HasRowColumn(table)) row[ROW_COLUMN] = 0;
                    table.Rows.Add(row);
                    table.AcceptChanges();
                }
                Attach(table);
            }
        }

        /// <summary>
        /// Normalises loaded tables: an empty table gets a zeroed row, null numeric cells become 0.
        /// Handlers are attached afterwards so that the zero-fill raises nothing.
        /// </summary>
        private void PrepareTables(DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                table.ColumnChanged -= OnColumnChanged;
                if (table.Rows.Count == 0)
                {
                    DataRow row = table.NewRow();
                    ZeroRow(row);
                    table.Rows.Add(row);
                }
                else
                {
                    foreach (DataRow row in table.Rows)
                    {
                        foreach (DataColumn column in table.Columns)
                        {
                            if (!row.IsNull(column)) continue;
                            if (column.DataType == typeof(double)) row[column] = 0.0;
                            else if (column.DataType == typeof(int)) row[column] = 0;
                        }
                    }
                }
                table.AcceptChanges();
            }
            foreach (DataTable table in dataSet.Tables) Attach(table);
        }

        private void Attach(DataTable table)
        {
            table.ColumnChanged -= OnColumnChanged;
            table.ColumnChanged += OnColumnChanged;
        }

        /// <summary>
        /// Raises ProcessColumnChanged for a changed cell unless notification is off or a return is
        /// loading; a tracked table only records that it changed.
        /// </summary>
        private void OnColumnChanged(object sender, DataColumnChangeEventArgs args)
        {
            if (disableNotification || loading)
            {
                if (disableNotification && trackedTable.Length != 0 && trackedTable.Equals(args.Row.Table.TableName))
                {
                    trackedTableChanged = true;
                }
                return;
            }
            int row = -1;
            if (HasRowColumn(args.Row.Table))
            {
                if (args.Row.IsNull(ROW_COLUMN)) return;
                row = Convert.ToInt32(args.Row[ROW_COLUMN]);
            }
            else if (args.Row.RowState != DataRowState.Detached)
            {
                row = args.Row.Table.Rows.IndexOf(args.Row);
            }
            dataSaved = false;
            ProcessColumnChangedEventHandler handler = ProcessColumnChanged;
            if (handler != null)
            {
                handler(this, new ProcessColumnChangedEventArgs(args.Row.Table.TableName, args.Column.ColumnName, row, args.ProposedValue));
            }
        }

        /// <summary>Finds a table of the return by name in the federal then the Quebec data set.</summary>
        public DataTable FindTable(string tableName)
        {
            if (tableName == null) return null;
            if (dataCache != null && dataCache.Tables.Contains(tableName)) return dataCache.Tables[tableName];
            if (qcData != null && qcData.Tables.Contains(tableName)) return qcData.Tables[tableName];
            return null;
        }

        public int RowCount(string tableName)
        {
            DataTable table = FindTable(tableName);
            return table == null ? 0 : table.Rows.Count;
        }

        /// <summary>Appends a zeroed row to a table and returns its index.</summary>
        public int AddRow(string tableName)
        {
            DataTable table = FindTable(tableName);
            bool old = disableNotification;
            disableNotification = true;
            try
            {
                DataRow row = table.NewRow();
                ZeroRow(row);
                int index = table.Rows.Count;
                if (HasRowColumn(table)) row[ROW_COLUMN] = index;
                table.Rows.Add(row);
                return index;
            }
            finally
            {
                disableNotification = old;
            }
        }

        /// <summary>Reads of an excluded table give a typed zero until the list is cleared.</summary>
        public void ExcludeTable(string tableName)
        {
            if (excludedTables == null) excludedTables = new StringCollection();
            if (!excludedTables.Contains(tableName)) excludedTables.Add(tableName);
        }

        public void ClearExcludeList()
        {
            excludedTables = null;
        }

        private bool IsExcluded(DataTable table)
        {
            return excludedTables != null && table != null && excludedTables.Contains(table.TableName);
        }

        #endregion

        #region set data

        public void SetData(string tableName, string columnName, object value)
        {
            SetData(FindTable(tableName), columnName, 0, value);
        }

        public void SetData(string tableName, string columnName, int row, object value)
        {
            SetData(FindTable(tableName), columnName, row, value);
        }

        public void SetData(DataTable table, string columnName, object value)
        {
            SetData(table, columnName, 0, value);
        }

        public void SetData(int returnId, string tableName, string columnName, object value)
        {
            TaxEngineManager target = TaxApplication.EngineForId(returnId);
            if (target != null) target.SetData(tableName, columnName, 0, value);
        }

        public void SetData(int returnId, string tableName, string columnName, int row, object value)
        {
            TaxEngineManager target = TaxApplication.EngineForId(returnId);
            if (target != null) target.SetData(tableName, columnName, row, value);
        }

        /// <summary>
        /// Converts and writes one field. A null value, table or unknown column writes nothing. An
        /// empty value becomes a typed zero for numeric columns, unparsable text also becomes 0.
        /// An unchanged value raises no event. A row past the end pads the table with zeroed rows.
        /// </summary>
        public void SetData(DataTable table, string columnName, int row, object newValue)
        {
            if (table == null || newValue == null || columnName == null || !table.Columns.Contains(columnName)) return;
            DataColumn column = table.Columns[columnName];
            object value = ConvertTo(column.DataType, newValue);
            if (row < 0) row = 0;
            if (row < table.Rows.Count && table.Rows[row][column].Equals(value)) return;
            if (row >= table.Rows.Count)
            {
                bool old = disableNotification;
                disableNotification = true;
                try
                {
                    for (int p = table.Rows.Count; p <= row; p++)
                    {
                        DataRow padding = table.NewRow();
                        ZeroRow(padding);
                        if (HasRowColumn(table)) padding[ROW_COLUMN] = p;
                        table.Rows.Add(padding);
                    }
                }
                finally
                {
                    disableNotification = old;
                }
            }
            dataSaved = false;
            table.Rows[row][column] = value;
            table.AcceptChanges();
        }

        private static object ConvertTo(Type type, object value)
        {
            string text = value as string;
            if (type == typeof(string)) return value.ToString().Trim();
            if (value is DBNull) return value;
            try
            {
                if (text != null)
                {
                    text = text.Replace(",", "").Trim();
                    if (type == typeof(double))
                    {
                        double d;
                        return double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0.0;
                    }
                    if (type == typeof(int))
                    {
                        int i;
                        return int.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out i) ? i : 0;
                    }
                    if (type == typeof(short))
                    {
                        short s;
                        return short.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out s) ? s : (short)0;
                    }
                }
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : value;
            }
        }

        #endregion

        #region get data

        /// <summary>
        /// Reads one cell. An excluded table gives a typed zero; an unknown table or column gives
        /// ""; a row past the end gives a typed zero.
        /// </summary>
        public object GetData(DataTable table, string columnName, int row)
        {
            if (table == null || columnName == null || !table.Columns.Contains(columnName)) return "";
            DataColumn column = table.Columns[columnName];
            if (IsExcluded(table) || row < 0 || row >= table.Rows.Count)
            {
                if (column.DataType == typeof(double)) return 0.0;
                if (column.DataType == typeof(int)) return 0;
                return "";
            }
            return table.Rows[row][column];
        }

        public object GetData(DataTable table, string columnName)
        {
            return GetData(table, columnName, 0);
        }

        public object GetData(string tableName, string columnName, int row)
        {
            return GetData(FindTable(tableName), columnName, row);
        }

        public object GetData(string tableName, string columnName)
        {
            return GetData(FindTable(tableName), columnName, 0);
        }

        public object GetData(int returnId, string tableName, string columnName)
        {
            TaxEngineManager target = TaxApplication.EngineForId(returnId);
            return target == null ? "" : target.GetData(tableName, columnName, 0);
        }

        public object GetData(int returnId, string tableName, string columnName, int row)
        {
            TaxEngineManager target = TaxApplication.EngineForId(returnId);
            return target == null ? "" : target.GetData(tableName, columnName, row);
        }

        private static double ToDouble(object value)
        {
            if (value == null || value is DBNull) return 0.0;
            if (value is double) return (double)value;
            double d;
            if (value is string)
            {
                return double.TryParse((string)value, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0.0;
            }
            try { return Convert.ToDouble(value, CultureInfo.InvariantCulture); } catch (Exception) { return 0.0; }
        }

        public double GetValue(DataTable table, string columnName, int row)
        {
            return ToDouble(GetData(table, columnName, row));
        }

        public double GetValue(DataTable table, string columnName)
        {
            return ToDouble(GetData(table, columnName, 0));
        }

        public double GetValue(string tableName, string columnName, int row)
        {
            return ToDouble(GetData(tableName, columnName, row));
        }

        public double GetValue(string tableName, string columnName)
        {
            return ToDouble(GetData(tableName, columnName, 0));
        }

        public double GetValue(int returnId, string tableName, string columnName)
        {
            return ToDouble(GetData(returnId, tableName, columnName));
        }

        public string GetString(DataTable table, string columnName, int row)
        {
            object value = GetData(table, columnName, row);
            return value == null || value is DBNull ? "" : value.ToString();
        }

        public string GetString(DataTable table, string columnName)
        {
            return GetString(table, columnName, 0);
        }

        public string GetString(string tableName, string columnName, int row)
        {
            return GetString(FindTable(tableName), columnName, row);
        }

        public string GetString(string tableName, string columnName)
        {
            return GetString(FindTable(tableName), columnName, 0);
        }

        public string GetString(int returnId, string tableName, string columnName)
        {
            object value = GetData(returnId, tableName, columnName);
            return value == null || value is DBNull ? "" : value.ToString();
        }

        public int GetInt(string tableName, string columnName, int row)
        {
            return (int)Math.Round(GetValue(tableName, columnName, row));
        }

        public int GetInt(string tableName, string columnName)
        {
            return GetInt(tableName, columnName, 0);
        }

        public int GetNumber(string tableName, string columnName)
        {
            return GetInt(tableName, columnName, 0);
        }

        /// <summary>Sum of a column over all rows of a table; an excluded table gives 0.</summary>
        public double GetMultiValue(DataTable table, string columnName)
        {
            if (table == null || IsExcluded(table) || !table.Columns.Contains(columnName)) return 0.0;
            double total = 0.0;
            foreach (DataRow row in table.Rows)
            {
                total += ToDouble(row[columnName]);
            }
            return total;
        }

        public double GetMultiValue(string tableName, string columnName)
        {
            return GetMultiValue(FindTable(tableName), columnName);
        }

        /// <summary>
        /// Sums a column over the T5 slips, each weighted by its percentage share: no share or a
        /// share of about 0 or above 100 counts fully, a negative share counts nothing.
        /// </summary>
        public double GetT5Value(string columnName)
        {
            DataTable table = dataCache.T5;
            double total = 0.0;
            foreach (DataRow row in table.Rows)
            {
                double share = 1.0;
                if (table.Columns.Contains("Perc") && !row.IsNull("Perc"))
                {
                    share = ToDouble(row["Perc"]) / 100.0;
                }
                if (share < 0.0) share = 0.0;
                else if (Math.Abs(share) < 0.00001 || share > 1.0) share = 1.0;
                if (table.Columns.Contains(columnName)) total += ToDouble(row[columnName]) * share;
            }
            return total;
        }

        /// <summary>A box counts as checked when it holds "X", "1" or its own column name.</summary>
        public bool IsChecked(string tableName, string columnName)
        {
            string value = GetString(tableName, columnName);
            return value.Equals("X") || value.Equals("1") || value.Equals(columnName);
        }

        public bool IsChecked(DataTable table, string columnName)
        {
            string value = GetString(table, columnName);
            return value.Equals("X") || value.Equals("1") || value.Equals(columnName);
        }

        #endregion

        #region taxpayer status

        private string InfoString(string columnName)
        {
            DataTable table = dataCache.UserInfo;
            return table.Columns.Contains(columnName) ? GetString(table, columnName) : "";
        }

        /// <summary>Married or common-law filer.</summary>
        public bool IsMaried
        {
            get
            {
                string status = InfoString("MaritalStatus");
                return status.Equals(meritalMarriedString) || status.Equals(meritalCommonLawString);
            }
        }

        /// <summary>A bankruptcy date (yyyymmdd) is entered.</summary>
        public bool IsBankrupt
        {
            get { return InfoString("BankruptcyDate").Length == 8; }
        }

        public bool IsSpouceBankrupt
        {
            get
            {
                TaxEngineManager spouse = SpouseEngineMgr;
                return spouse != null && spouse.IsBankrupt;
            }
        }

        /// <summary>A date of death (yyyymmdd) in the tax year.</summary>
        public bool IsDeceased
        {
            get
            {
                string value = InfoString("DateOfDeath");
                return value.Length == 8 && value.Substring(0, 4).Equals(TAX_YEARST);
            }
        }

        /// <summary>A date of death in the tax year or the year after.</summary>
        public bool IsDead
        {
            get
            {
                string value = InfoString("DateOfDeath");
                if (value.Length != 8) return false;
                string year = value.Substring(0, 4);
                return year.Equals(TAX_YEARST) || year.Equals((TAX_YEAR + 1).ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// The day before the bankruptcy date, in the tax year; the 1st of a month gives the last
        /// day of the month before, and January 1 stays January 1.
        /// </summary>
        public DateTime PreBankruptDate
        {
            get
            {
                string value = InfoString("BankruptcyDate");
                int month = Convert.ToInt32(value.Substring(4, 2));
                int day = Convert.ToInt32(value.Substring(6, 2));
                if (day > 1) day--;
                else if (month > 1)
                {
                    month--;
                    day = DateTime.DaysInMonth(TAX_YEAR, month);
                }
                return new DateTime(TAX_YEAR, month, day);
            }
        }

        /// <summary>
        /// Normalises a province name or code to the two-letter code; an unknown one is returned
        /// upper-cased.
        /// </summary>
        public string ProvicialSymbol(string code)
        {
            if (code == null) return "";
            string upper = code.Trim().ToUpperInvariant();
            string[,] prefixes = {
                { "NEWFOUNDLAND", "NL" }, { "TERRE", "NL" }, { "NF", "NL" }, { "NL", "NL" },
                { "PRINCE", "PE" }, { "PEI", "PE" }, { "PE", "PE" }, { "ILE", "PE" },
                { "NOVA", "NS" }, { "NOUVELLE", "NS" }, { "NS", "NS" },
                { "NEW BRUNSWICK", "NB" }, { "NOUVEAU", "NB" }, { "NB", "NB" },
                { "QU", "QC" }, { "QC", "QC" }, { "ON", "ON" },
                { "MANITOBA", "MB" }, { "MB", "MB" }, { "MN", "MB" },
                { "SASKATCHEWAN", "SK" }, { "SK", "SK" },
                { "ALBERTA", "AB" }, { "AB", "AB" },
                { "BRITISH", "BC" }, { "COLOMBIE", "BC" }, { "BC", "BC" },
                { "YUKON", "YT" }, { "YT", "YT" },
                { "NORTHWEST", "NT" }, { "TERRITOIRES", "NT" }, { "NT", "NT" },
                { "NUNAVUT", "NU" }, { "NU", "NU" }, { "FED", "FED" } };
            for (int i = 0; i < prefixes.GetLength(0); i++)
            {
                if (upper.StartsWith(prefixes[i, 0], StringComparison.Ordinal)) return prefixes[i, 1];
            }
            return upper;
        }

        #endregion

        #region linked returns

        public bool IsLinkedReturns
        {
            get { return linked; }
            set { linked = value; }
        }

        /// <summary>Id of the spouse's return, or -1 when not linked or not open.</summary>
        public int SpouseReturnId
        {
            get
            {
                TaxEngineManager spouse = SpouseEngineMgr;
                return spouse == null ? -1 : spouse.ID;
            }
        }

        public TaxEngineManager SpouseEngineMgr
        {
            get { return linked ? TaxApplication.Engine(spouseSin) : null; }
        }

        public int SpouseSIN
        {
            get { return linked ? spouseSin : 0; }
        }

        /// <summary>Links this return to the open return of the given SIN.</summary>
        public void LinkReturns(int otherSin)
        {
            spouseSin = otherSin;
            linked = true;
            ProcessLinkChangedHandler handler = ProcessLinkChanged;
            if (handler != null) handler();
        }

        /// <summary>Unlinks both returns of a pair and drops the pair's recent-file entry.</summary>
        public void UnlinkReturns()
        {
            RemoveFileFromHistory();
            TaxEngineManager spouse = SpouseEngineMgr;
            if (spouse != null) spouse.Unlink();
            Unlink();
        }

        private void Unlink()
        {
            linked = false;
            spouseSin = 0;
            dataSaved = false;
            ProcessLinkChangedHandler handler = ProcessLinkChanged;
            if (handler != null) handler();
        }

        #endregion

        #region refresh and messages

        public void RefreshTable(string tableName)
        {
            ProcessTableRefreshEventHandler handler = ProcessTableRefresh;
            if (handler != null) handler(this, tableName);
        }

        /// <summary>Raises ProcessColumnChanged for a cell as if it had just been written.</summary>
        public void RefreshTable(string tableName, string columnName, int row, object value)
        {
            ProcessColumnChangedEventHandler handler = ProcessColumnChanged;
            if (handler != null) handler(this, new ProcessColumnChangedEventArgs(tableName, columnName, row, value));
        }

        /// <summary>
        /// Recalculates the whole return: StartRefreshReturn opens the processors' batch, and
        /// EndRefreshReturn closes it, which recalculates the return from its slips and forms
        /// with notifications off (as a suspended return does), so the recalculation's own
        /// writes start no nested recalculation.
        /// </summary>
        public void RefreshReturn()
        {
            StartRefreshReturnEventHandler start = StartRefreshReturn;
            if (start != null) start(this);
            EndRefreshReturnEventHandler end = EndRefreshReturn;
            bool old = disableNotification;
            disableNotification = true;
            try
            {
                if (end != null) end(this);
            }
            finally
            {
                disableNotification = old;
            }
        }

        public void ReportError(TaxEngineSeverity severity, MSGID id)
        {
            TaxApplication.RaiseError(this, TaxEngineNLS.ErrorMessage(id), severity);
        }

        public void ReportError1(TaxEngineSeverity severity, MSGID id, string arg)
        {
            TaxApplication.RaiseError(this, TaxEngineNLS.ErrorMessage1(id, arg), severity);
        }

        public void ReportError2(TaxEngineSeverity severity, MSGID id, string arg1, string arg2)
        {
            TaxApplication.RaiseError(this, TaxEngineNLS.ErrorMessage2(id, arg1, arg2), severity);
        }

        public void GotoForm(object sender, string form)
        {
            TaxApplication.RaiseChangeForm(sender ?? this, form);
        }

        #endregion

        #region processors

        /// <summary>
        /// The form processor serving a table of the return, built on first request and kept per
        /// table and row; null when the table has no processor of its own.
        /// </summary>
        public TaxFormProcessor GetProcessor(string tableName, int row)
        {
            if (tableName == null) return null;
            if (processors == null) processors = new Dictionary<string, TaxFormProcessor>();
            string key = tableName.ToUpperInvariant() + "#" + row.ToString(CultureInfo.InvariantCulture);
            TaxFormProcessor processor;
            if (processors.TryGetValue(key, out processor)) return processor;
            // Events are off while a processor is built, so its constructor's writes (its rows, their
            // index) start no recalculation and leave the return's saved state as it was.
            bool suspended = disableNotification, saved = dataSaved;
            disableNotification = true;
            try
            {
                processor = TaxApplication.CreateFormProcessor(this, tableName, row);
            }
            finally
            {
                disableNotification = suspended;
                dataSaved = saved;
            }
            if (processor != null) processors[key] = processor;
            return processor;
        }

        /// <summary>Form processors named by number: 35 is the TP-80 of a row.</summary>
        public TaxFormProcessor GetProcessor(int form, int row)
        {
            return GetProcessor(form == 35 ? "TP80" : form.ToString(CultureInfo.InvariantCulture), row);
        }

        public void ClearProcessors()
        {
            processors = null;
        }

        #endregion

        #region returns, files and history

        public int Activate(int returnSin)
        {
            return TaxApplication.Activate(returnSin);
        }

        /// <summary>True when an open return has the SIN.</summary>
        public bool SinExists(int returnSin)
        {
            return TaxApplication.Engine(returnSin) != null;
        }

        public int NumberOfReturns()
        {
            return TaxApplication.NumberOfReturns;
        }

        public void AddFileToHistory(string fileName)
        {
            TaxApplication.AddRecentReturn(ReturnName, fileName);
        }

        public void RemoveFileFromHistory()
        {
            TaxApplication.RemoveRecentReturn(ReturnName);
        }

        /// <summary>File name the recent-file list holds for a return name, or "".</summary>
        public string FileName(string returnName)
        {
            return TaxApplication.RecentReturnFile(returnName);
        }

        /// <summary>Data sets written to the store: the federal one, then the Quebec one.</summary>
        private IEnumerable<DataSet> DataSets()
        {
            yield return dataCache;
            if (qcData != null) yield return qcData;
        }

        /// <summary>
        /// Writes the return into a store (a new file or the one it came from) under its SIN, and
        /// keeps the store as the return's file.
        /// </summary>
        public void SaveAsToDb(SQLiteDbDriver driver)
        {
            driver.Open();
            int ownSin = SIN;
            driver.SaveUser(new UserId(Title, spouseSin.ToString(CultureInfo.InvariantCulture), ownSin, provinceCode));
            foreach (DataSet dataSet in DataSets())
            {
                foreach (DataTable table in dataSet.Tables)
                {
                    driver.SaveTable(table, ownSin);
                }
            }
            dbDriver = driver;
            dataSaved = true;
        }

        /// <summary>Saves the return into the store it was read from or last saved to.</summary>
        public void Save()
        {
            if (dbDriver == null) throw new InvalidOperationException("The return has no file");
            SaveAsToDb(dbDriver);
        }

        /// <summary>
        /// Reads a return of the store into this manager: the federal tables, the Quebec tables
        /// (kept until NM gives the return its Quebec data set) and the spouse link.
        /// </summary>
        internal void LoadFromDb(SQLiteDbDriver driver, UserId user)
        {
            bool old = disableNotification;
            disableNotification = true;
            try
            {
                sin = user.SIN;
                provinceCode = user.ReturnCode;
                foreach (DataTable table in dataCache.Tables)
                {
                    table.Clear();
                    driver.LoadTable(table, sin);
                }
                PrepareTables(dataCache);
                if (ProvicialSymbol(provinceCode).Equals("QC"))
                {
                    TaxQCDataRep qc = new TaxQCDataRep();
                    foreach (DataTable table in qc.Tables) driver.LoadTable(table, sin);
                    StringWriter writer = new StringWriter(CultureInfo.InvariantCulture);
                    qc.WriteXml(writer, XmlWriteMode.IgnoreSchema);
                    qcXml = writer.ToString();
                }
                int otherSin;
                if (int.TryParse(user.Comment, NumberStyles.Integer, CultureInfo.InvariantCulture, out otherSin) && otherSin != 0)
                {
                    spouseSin = otherSin;
                    linked = true;
                }
                dbDriver = driver;
                dataSaved = true;
            }
            finally
            {
                disableNotification = old;
            }
        }

        /// <summary>Reloads the data of the return from its store.</summary>
        public void ReInitIODbFromMemory()
        {
            if (dbDriver == null) return;
            foreach (UserId user in dbDriver.ListUsers(null))
            {
                if (user.SIN == SIN)
                {
                    LoadFromDb(dbDriver, user);
                    return;
                }
            }
        }

        public void StartTransaction()
        {
            if (dbDriver != null) dbDriver.BeginTransaction();
        }

        public void CommitTransaction()
        {
            if (dbDriver != null) dbDriver.CommitTransaction();
        }

        public void CloseDriverDb()
        {
            if (dbDriver != null) dbDriver.Close();
        }

        public void CloseDb()
        {
            CloseDriverDb();
            dbDriver = null;
        }

        /// <summary>Closes the return: its processors go and it leaves the list of open returns.</summary>
        public void Close()
        {
            processors = null;
            TaxApplication.RemoveReturnById(id);
        }

        #endregion
    }
}
