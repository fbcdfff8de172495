using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// The open returns of the application: creates, loads and activates returns, builds the
    /// tax processor of a return by its province, and carries the application-wide settings
    /// (form language, product version, e-file settings) and events.
    /// </summary>
    public static class TaxApplication
    {
        public delegate void ProcessEndLoadingEventHandler(object sender);
        public delegate void ProcessErrorEventHandler(object sender, string msg, TaxEngineSeverity sev);
        public delegate void ProcessChangeFormEventHandler(object sender, string toForm);

        /// <summary>Raised when a return becomes the current one, so its processor recalculates.</summary>
        public static event ProcessEndLoadingEventHandler ProcessEndLoading;
        public static event ProcessErrorEventHandler ProcessError;
        public static event ProcessChangeFormEventHandler ProcessChangeForm;

        /// <summary>Slot index equals the manager's ID; closed slots hold null so ids stay stable.</summary>
        private static readonly List<TaxEngineManager> engines = new List<TaxEngineManager>();
        private static TaxEngineManager current;
        private static StringCollection recentReturns;
        private static StringCollection listOfDependants = new StringCollection();

        private const string RecentSection = "RecentFiles";
        public const string RecentSeparator = "*";

        public static TaxFormLanguage taxFormLanguage = TaxFormLanguage.ENGLISH;
        public static ProductVersionType ProductVersion = ProductVersionType.NETFILE;
        public static EfileSettingsInterface EfileSettings = null;
        public static string QCPreparerNumber = "";
        public static string DCN_Number2 = "";
        public static string eFilerNumber = "";
        public static string eFilerPassword = "";
        public static bool SuspendUI = false;

        public static bool IsProductVersionNetfile
        {
            get { return ProductVersion == ProductVersionType.NETFILE; }
        }

        /// <summary>The current return; a blank one is made when none is open.</summary>
        public static TaxEngineManager CurrentEngineManager
        {
            get
            {
                if (current == null) current = NewReturn(true);
                return current;
            }
        }

        public static int NumberOfReturns
        {
            get
            {
                int count = 0;
                foreach (TaxEngineManager mgr in engines) if (mgr != null) count++;
                return count;
            }
        }

        private static int Add(TaxEngineManager mgr)
        {
            int index = engines.IndexOf(null);
            if (index == -1)
            {
                engines.Add(mgr);
                index = engines.Count - 1;
            }
            else
            {
                engines[index] = mgr;
            }
            mgr.ID = index;
            return index;
        }

        /// <summary>Creates a blank return; it becomes the current one when setCurrent is set.</summary>
        public static TaxEngineManager NewReturn(bool setCurrent)
        {
            TaxEngineManager mgr = new TaxEngineManager();
            Add(mgr);
            if (setCurrent) current = mgr;
            return mgr;
        }

        /// <summary>Reads a return of a store and adds it to the open returns; returns its id.</summary>
        public static int Load(SQLiteDbDriver driver, UserId user)
        {
            TaxEngineManager mgr = new TaxEngineManager();
            mgr.LoadFromDb(driver, user);
            return Add(mgr);
        }

        public static TaxEngineManager EngineForId(int id)
        {
            if (id < 0 || id >= engines.Count) return null;
            return engines[id];
        }

        /// <summary>The open return of a SIN, or null.</summary>
        public static TaxEngineManager Engine(int sin)
        {
            foreach (TaxEngineManager mgr in engines)
            {
                if (mgr != null && mgr.SIN == sin) return mgr;
            }
            return null;
        }

        /// <summary>
        /// Makes the return of a SIN the current one and raises ProcessEndLoading for it; returns
        /// its id, or -1 when no open return has that SIN.
        /// </summary>
        public static int Activate(int sin)
        {
            TaxEngineManager mgr = Engine(sin);
            if (mgr == null) return -1;
            current = mgr;
            ProcessEndLoadingEventHandler handler = ProcessEndLoading;
            if (handler != null) handler(mgr);
            return mgr.ID;
        }

        public static void RemoveReturnById(int id)
        {
            if (id < 0 || id >= engines.Count) return;
            if (engines[id] == current) current = null;
            engines[id] = null;
        }

        /// <summary>
        /// Builds the tax processor of a return from its province code; an unknown code throws.
        /// </summary>
        public static TaxProcessor CreateProcessor(TaxEngineManager mgr, bool isNew)
        {
            string code = mgr.ProvSymbol;
            TaxProcessor processor;
            bool loading = mgr.Loading;
            mgr.Loading = true;
            try
            {
                switch (code)
                {
                    case "ON": processor = new OntarioTaxProcessor(mgr, mgr.ID); break;
                    case "AB": processor = new AlbertaTaxProcessor(mgr, mgr.ID); break;
                    case "BC": processor = new BCTaxProcessor(mgr, mgr.ID); break;
                    case "NL": processor = new NewfoundlandTaxProcessor(mgr, mgr.ID); break;
                    case "PE": processor = new PEITaxProcessor(mgr, mgr.ID); break;
                    case "NS": processor = new NovascotiaTaxProcessor(mgr, mgr.ID); break;
                    case "NB": processor = new NewBrunswickTaxProcessor(mgr, mgr.ID); break;
                    case "QC": processor = new QuebecTaxProcessor(mgr, mgr.ID, isNew); break;
                    case "MB": processor = new ManitobaTaxProcessor(mgr, mgr.ID); break;
                    case "SK": processor = new SaskatchewanTaxProcessor(mgr, mgr.ID); break;
                    case "NT": processor = new NWTTaxProcessor(mgr, mgr.ID); break;
                    case "YT": processor = new YukonTaxProcessor(mgr, mgr.ID); break;
                    case "NU": processor = new NunavutTaxProcessor(mgr, mgr.ID); break;
                    default: throw new Exception("Unrecognized tax form '" + mgr.ProvinceCode + "' can not process returns");
                }
            }
            finally
            {
                mgr.Loading = loading;
            }
            InitListOfdependants(mgr);
            mgr.RefreshReturn();
            return processor;
        }

        /// <summary>
        /// The form processor of a table that has its own (by the table's form: T776P1 and T776P2
        /// are the T776); null for other tables. A Quebec return takes the TP-80 for the T2124 and
        /// the TP-128 for the T776, which extend them.
        /// </summary>
        internal static TaxFormProcessor CreateFormProcessor(TaxEngineManager mgr, string tableName, int row)
        {
            string form = tableName.ToUpperInvariant();
            bool quebec = mgr.VM != null;
            bool tp128 = form.StartsWith("TP128", StringComparison.Ordinal), tp80 = form.StartsWith("TP80", StringComparison.Ordinal);
            if ((tp128 || tp80) && !quebec) return null;
            // Forms the code also asks for by other names: the keys (FI.M 70 and 20955 the T776/TP-128,
            // 40 the T2124/TP-80, 83 the T777, 14 the T1163), "exp0" (the T2124 by slot), the NETFILE error check's names
            // (T4Data, T4PS, T5Data: the T2124, T1163 and T777), the barcode record count's hidden names (the 24-slot,
            // T776COUNT-slot and 3-slot forms: T2124, T776, T777) and 002's keys (Q.M 49245, 4042).
            string key = "|" + tableName + "|";
            if (tp128 || form.StartsWith("T776", StringComparison.Ordinal) || "|S70|S20955|S49245|VDc3Ng==|".Contains(key))
            {
                // Each instance gets its rows before it is built, padded for instances 1 to 11.
                Pad(mgr, row, "T776P1", "T776P2", DbConstant.T776P3);
                if (quebec) Pad(mgr, row, "TP128", "TP1086_23_12", "TP1086_23_12A", "TPT4007CALC");
                return quebec ? new TP128Processor(mgr, row) : new TaxFormT776Processor(mgr, row);
            }
            if (tp80 || form.StartsWith("T2124", StringComparison.Ordinal) || "|exp0|T4Data|S40|S4042|UzU0MQ==|".Contains(key))
            {
                // Each slot's rows carry its index in B, which the processor matches them by.
                foreach (string table in new string[] { "T2124P1", "T2124P2", "T2124P3", "T2124P4", "FCCA1972" })
                    for (int slot = 0; slot <= row; slot++) mgr.SetData(table, "B", slot, (double)slot);
                if (quebec) Pad(mgr, row, "TP80P1", "TP80P2", "TP80P3", "TP80P4", "TP1086_23_12_p", "TP1086_23_12A_p");
                return quebec ? new TP80Processor(mgr, row) : new TaxFormT2124Processor(mgr, row);
            }
            if (form.StartsWith("T777", StringComparison.Ordinal) || "|T5Data|S83|U1NF|".Contains(key))
            {
                Pad(mgr, row, "T777");
                return new TaxFormT777Processor(mgr, row);
            }
            if (form.StartsWith("T1163", StringComparison.Ordinal) || "|T4PS|S14|".Contains(key)) return new TaxFormT1163Processor(mgr);
            // Schedule 3 is also asked for as T1252F. A change in its
            // shares lines (UserCapitalGain) or T5008 slips runs it in full, as a change in UserSchedule3 does.
            if (form.Equals("S3") || form.Equals("USERSCHEDULE3") || form.Equals("T1252F") || form.Equals("USERCAPITALGAIN") || form.Equals("T5008DATA")) return new TaxFormS3Processor(mgr);
            // The T691 form is named by its hidden string (TaxFormKey.FORMT691).
            if (tableName.Equals(global::A.FI.M(4630)) || form.Equals("T691")) return new TaxFormT691Processor(mgr);
            return null;
        }

        /// <summary>Gives each table rows up to the instance's row (a Quebec table's row carries its index in Seq).</summary>
        private static void Pad(TaxEngineManager mgr, int row, params string[] tables)
        {
            foreach (string table in tables)
                while (mgr.RowCount(table) <= row) mgr.AddRow(table);
        }

        internal static void RaiseError(object sender, string msg, TaxEngineSeverity sev)
        {
            ProcessErrorEventHandler handler = ProcessError;
            if (handler != null) handler(sender, msg, sev);
        }

        internal static void RaiseChangeForm(object sender, string toForm)
        {
            ProcessChangeFormEventHandler handler = ProcessChangeForm;
            if (handler != null) handler(sender, toForm);
        }

        #region dependants

        /// <summary>Names of the current return's dependants, as the last InitListOfdependants found them.</summary>
        public static StringCollection ListOfDependants
        {
            get { return listOfDependants; }
        }

        public static void InitListOfdependants()
        {
            InitListOfdependants(CurrentEngineManager);
        }

        /// <summary>
        /// Rebuilds the list of dependants from the return's dependant rows that carry a name, and
        /// refreshes the dependant table.
        /// </summary>
        public static void InitListOfdependants(TaxEngineManager mgr)
        {
            StringCollection names = new StringCollection();
            DataTable table = mgr.DataCache.Dependant;
            for (int row = 0; row < table.Rows.Count; row++)
            {
                string name = (mgr.GetString(table, "fname", row) + " " + mgr.GetString(table, "lname", row)).Trim();
                if (name.Length != 0) names.Add(name);
            }
            listOfDependants = names;
            mgr.RefreshTable(table.TableName);
        }

        #endregion

        #region recent returns

        /// <summary>
        /// The four most recent returns, each "name*path", kept in the application settings.
        /// </summary>
        public static StringCollection RecentReturns
        {
            get
            {
                if (recentReturns != null) return recentReturns;
                recentReturns = new StringCollection();
                for (int i = 1; i < 5; i++)
                {
                    string path = ApplicationStorage.GetProperty(RecentSection + "Path" + i.ToString(CultureInfo.InvariantCulture));
                    string name = ApplicationStorage.GetProperty(RecentSection + "Name" + i.ToString(CultureInfo.InvariantCulture));
                    if (!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(name))
                    {
                        recentReturns.Add(name + RecentSeparator + path);
                    }
                }
                return recentReturns;
            }
        }

        private static int IndexOfRecent(string name)
        {
            StringCollection entries = RecentReturns;
            for (int i = 0; i < entries.Count; i++)
            {
                int sep = entries[i].IndexOf(RecentSeparator, StringComparison.Ordinal);
                if (sep >= 0 && entries[i].Substring(0, sep).Equals(name)) return i;
            }
            return -1;
        }

        internal static void AddRecentReturn(string name, string fileName)
        {
            int index = IndexOfRecent(name);
            if (index != -1) RecentReturns.RemoveAt(index);
            RecentReturns.Insert(0, name + RecentSeparator + fileName);
            SaveRecentReturns();
        }

        internal static void RemoveRecentReturn(string name)
        {
            int index = IndexOfRecent(name);
            if (index == -1) return;
            RecentReturns.RemoveAt(index);
            SaveRecentReturns();
        }

        internal static string RecentReturnFile(string name)
        {
            int index = IndexOfRecent(name);
            if (index == -1) return "";
            string entry = RecentReturns[index];
            return entry.Substring(entry.IndexOf(RecentSeparator, StringComparison.Ordinal) + 1);
        }

        private static void SaveRecentReturns()
        {
            StringCollection entries = RecentReturns;
            for (int i = 0; i < 4; i++)
            {
                string path = "";
                string name = "";
                if (i < entries.Count)
                {
                    int sep = entries[i].IndexOf(RecentSeparator, StringComparison.Ordinal);
                    name = entries[i].Substring(0, sep);
                    path = entries[i].Substring(sep + 1);
                }
                ApplicationStorage.SetProperty(RecentSection + "Path" + (i + 1).ToString(CultureInfo.InvariantCulture), path);
                ApplicationStorage.SetProperty(RecentSection + "Name" + (i + 1).ToString(CultureInfo.InvariantCulture), name);
            }
        }

        #endregion
    }
}
