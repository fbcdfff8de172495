/*
 * Keeps an in-memory typed DataSet (mZenleRexDB) in step with two outside objects: a BGR used to
 * load and save rows, and an RMR that receives pushed cell values and raises the U event. The full
 * constructor loads the inventory table through bgrTaxCalc, loads every table it lists, pushes
 * every non-null cell into rmrDatabase while recording which tables hold data, accepts all
 * changes, and only then subscribes ProcessFetchDatabaseRequest to U. Values arriving later
 * through U are written into local rows, and PopulateDatabaseTroughFetchDataRow can copy whole
 * rows back from an RMR. Saving goes either through SaveToDatabase, which writes every row, or
 * through SaveTransientChangesToDataBase, which writes only pending row states; both pass each row
 * to ReadRowIntoTransientStorage. The table-name lookups are static, are built once by the
 * TableMap getter, and are shared by every instance.
 */
namespace A {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Data;
    using System.Linq;
    using ZenleRex.TaxEngine2014;


    /// <summary>
    /// Each instance holds one user's DataSet, group ID and change tracking, while the static
    /// collections below are filled once on the first TableMap access and then only read.
    /// </summary>
    class MPC {

        /// <summary>
        /// Maps a local DataTable name to the name used when saving through bgrTaxCalc; several
        /// local names can share one target, and Hashtable.Add rejects duplicate keys, so each
        /// local name appears once.
        /// </summary>
        static Hashtable mHashtableTableMap;
        /// <summary>
        /// Inverse of mHashtableTableMap: a save-target name maps to its local names joined with
        /// DER.Z(1213014), and TieParentListToStringCollection later splits that joined string on
        /// ';'.
        /// </summary>
        static Hashtable mHashtableTableMapReverse;
        /// <summary>
        /// Read only in ReadRowIntoTransientStorage, where it names a companion table whose row at
        /// the same index is checked before an otherwise empty row is skipped.
        /// </summary>
        static Hashtable mHashtableFormColumn;
        /// <summary>
        /// Only the keys matter, since every value is null; tables listed here are never added to
        /// ChangedTables by PopulateLocalRowsTroughFetchDatabase.
        /// </summary>
        static Hashtable mHashtableFormControl;
        /// <summary>
        /// Key set whose members make IsEmptyCell treat non-numeric values as data during
        /// population and saving.
        /// </summary>
        static Hashtable mHashtableChangeForm;
        /// <summary>
        /// Maps a local table name to the name used when pushing to rmrDatabase; its 24 keys lead
        /// to only two targets, which are the two names held in
        /// mStringCollectionTablesWithGroupColumnName.
        /// </summary>
        static Hashtable mHashtableSchoolTransformationData;
        /// <summary>
        /// Tables listed here are handed to bgrTaxCalc as whole DataTables or rows
        /// (table_accessable true); all other tables are handled by name through the transient
        /// NameValue table.
        /// </summary>
        static StringCollection mStringCollectionDataTablesWithSchoolYearAndStateID;
        /// <summary>
        /// Table names arriving with the U event that must be renamed with rmrDatabase.CB before
        /// they are looked up locally.
        /// </summary>
        static StringCollection mStringCollectionTablesWithGroupColumnName;
        RMR rmrDatabase;
        BGR bgrTaxCalc;
        ZenleRexDB mZenleRexDB;
        ZenleRexDB.UserInventoryDataTable mUserInventory;
        TransientDb mTransientDb;
        /// <summary>
        /// One past the highest state ID in the loaded inventory; each inventory row created in
        /// ReadRowIntoTransientStorage takes this value and increments it.
        /// </summary>
        int mint32NextStateID;
        /// <summary>
        /// Current group ID, exposed as SchoolYear; -1 in the RMR-only constructor.
        /// </summary>
        int mint32UserInventory_GroupID;
        /// <summary>
        /// Group ID at the last completed save; SaveToTfhViaTransient compares it with
        /// mint32UserInventory_GroupID to choose a full or an incremental save.
        /// </summary>
        int mint32UserInventory_GroupID_OnUpdateComplete;
        /// <summary>
        /// Set to true only by ProcessFetchDatabaseRequest, and reset only by the constructors;
        /// once true, both save methods return false without writing anything.
        /// </summary>
        bool isDatabaseReadOnly;
        /// <summary>
        /// Names of tables that held a non-empty cell during the last population, with each table
        /// added at most once per run.
        /// </summary>
        StringCollection mStringCollectionChangedTables;
        /// <summary>
        /// Distinct DSB objects returned by rmrDatabase.HR while pushing cells, compared with ==.
        /// </summary>
        List<DSB> mListChangedDatabases;
        /// <summary>
        /// The order matters: the statics must exist before CreateUserInventory reads them, the
        /// inventory must be loaded before the next state ID is derived, and AcceptChanges must run
        /// after loading and pushing so that HasChanges starts out false.
        /// </summary>
        public MPC(RMR rmrDatabase, BGR bgrTaxCalc, int group_id) {
            Hashtable h = TableMap;
            isDatabaseReadOnly = false;
            this.rmrDatabase = rmrDatabase;
            this.bgrTaxCalc = bgrTaxCalc;
            this.mint32UserInventory_GroupID = group_id;
            this.mint32UserInventory_GroupID_OnUpdateComplete = group_id;
            mTransientDb = new TransientDb();
            mZenleRexDB = new ZenleRexDB();
            mUserInventory = mZenleRexDB.UserInventory;
            // The inventory rows scanned below are the ones present in mUserInventory after this
            // call.
            bgrTaxCalc.BK(mUserInventory, this.mint32UserInventory_GroupID);

            int max_state_id = 0;
            foreach (DataRow row in mUserInventory.Rows) {
                // The cast requires every inventory row to hold an int state ID; a DBNull value
                // throws an InvalidCastException.
                int id = (int)row[DER.Z(5275)];
                if (id > max_state_id) {
                    max_state_id = id;
                }
            }
            // Example: inventory state IDs 3, 7 and 5 give 8; an empty inventory gives 1.
            mint32NextStateID = max_state_id + 1;

            CreateUserInventory();

            mStringCollectionChangedTables = new StringCollection();
            mListChangedDatabases = new List<DSB>();
            // Pushes the loaded values into rmrDatabase before the U handler is attached below.
            PopulateLocalRowsTroughFetchDatabase();
            // Marks every loaded and created row Unchanged, so the save paths later see only the
            // user's edits.
            mZenleRexDB.AcceptChanges();

            this.rmrDatabase.U += ProcessFetchDatabaseRequest;
        }

        /// <summary>
        /// Builds an instance with no BGR: nothing is loaded, the group ID is -1, both save methods
        /// return true at once unless DatabaseLink is set, and mListChangedDatabases stays null, so
        /// ChangedTablesUpdate returns null.
        /// </summary>
        public MPC(RMR rmrDatabase) {
            isDatabaseReadOnly = false;
            this.rmrDatabase = rmrDatabase;
            this.bgrTaxCalc = null;
            this.mint32UserInventory_GroupID = -1;
            this.mint32UserInventory_GroupID_OnUpdateComplete = -1;
            mTransientDb = new TransientDb();
            mZenleRexDB = new ZenleRexDB();
            mUserInventory = mZenleRexDB.UserInventory;

            mint32NextStateID = 0;

            this.rmrDatabase.U += ProcessFetchDatabaseRequest;
            mStringCollectionChangedTables = new StringCollection();
            // Reading the property forces the static lookups to be built even though this
            // constructor loads no tables.
            Hashtable h = TableMap; // make sure static data is initialized
        }

        /// <summary>
        /// Create static data.
        /// </summary>
        static Hashtable TableMap {
            // The first call fills all seven static collections and later calls return the cached
            // map. The null check is on mHashtableTableMap alone, so any caller may read the other
            // statics only after some access to this property.
            get {
                if (mHashtableTableMap != null) return mHashtableTableMap;

                mHashtableTableMap = new Hashtable();
                mHashtableTableMapReverse = new Hashtable();
                mHashtableFormColumn = new Hashtable();
                mStringCollectionDataTablesWithSchoolYearAndStateID = new StringCollection();
                mHashtableFormControl = new Hashtable();
                mHashtableChangeForm = new Hashtable();
                mStringCollectionTablesWithGroupColumnName = new StringCollection();
                // These two names are also the only values stored in
                // mHashtableSchoolTransformationData.
                int test1 = mStringCollectionTablesWithGroupColumnName.Add(DER.Z(16349));
                int test2 = mStringCollectionTablesWithGroupColumnName.Add(DER.Z(5051));
                mHashtableSchoolTransformationData = new Hashtable();
                mHashtableSchoolTransformationData.Add(DER.Z(81109), DER.Z(16349));
                mHashtableSchoolTransformationData.Add(DER.Z(81131), DER.Z(16349));
                mHashtableSchoolTransformationData.Add(DER.Z(81153), DER.Z(16349));
                mHashtableSchoolTransformationData.Add(DER.Z(81184), DER.Z(16349));
                mHashtableSchoolTransformationData.Add(DER.Z(81206), DER.Z(16349));
                mHashtableSchoolTransformationData.Add(DER.Z(81228), DER.Z(16349));
                mHashtableSchoolTransformationData.Add(DER.Z(81272), DER.Z(16349));
                mHashtableSchoolTransformationData.Add(DER.Z(81250), DER.Z(16349));
                mHashtableSchoolTransformationData.Add(DER.Z(81294), DER.Z(16349));
                mHashtableSchoolTransformationData.Add(DER.Z(81316), DER.Z(16349));
                mHashtableSchoolTransformationData.Add(DER.Z(81368), DER.Z(16349));
                mHashtableSchoolTransformationData.Add(DER.Z(81709), DER.Z(16349));
                mHashtableSchoolTransformationData.Add(DER.Z(81120), DER.Z(5051));
                mHashtableSchoolTransformationData.Add(DER.Z(81142), DER.Z(5051));
                mHashtableSchoolTransformationData.Add(DER.Z(81164), DER.Z(5051));
                mHashtableSchoolTransformationData.Add(DER.Z(81195), DER.Z(5051));
                mHashtableSchoolTransformationData.Add(DER.Z(81217), DER.Z(5051));
                mHashtableSchoolTransformationData.Add(DER.Z(81239), DER.Z(5051));
                mHashtableSchoolTransformationData.Add(DER.Z(81283), DER.Z(5051));
                mHashtableSchoolTransformationData.Add(DER.Z(81261), DER.Z(5051));
                mHashtableSchoolTransformationData.Add(DER.Z(81305), DER.Z(5051));
                mHashtableSchoolTransformationData.Add(DER.Z(81327), DER.Z(5051));
                mHashtableSchoolTransformationData.Add(DER.Z(81379), DER.Z(5051));
                mHashtableSchoolTransformationData.Add(DER.Z(81720), DER.Z(5051));
                // Only this one key is present, so only tables named by it or mapped to it count
                // non-numeric text as data.
                mHashtableChangeForm.Add(DER.Z(3422), null);
                mHashtableFormControl.Add(DER.Z(799), null);
                mHashtableFormControl.Add(DER.Z(5666), null);
                mHashtableFormControl.Add(DER.Z(5609), null);
                mHashtableFormControl.Add(DER.Z(5452), null);
                mHashtableFormControl.Add(DER.Z(3180), null);
                mHashtableFormControl.Add(DER.Z(3066), null);
                mHashtableFormControl.Add(DER.Z(14198), null);
                mHashtableFormControl.Add(DER.Z(16492), null);
                mHashtableFormControl.Add(DER.Z(4122), null);
                mHashtableFormControl.Add(DER.Z(27746), null);
                mHashtableFormControl.Add(DER.Z(4066), null);
                mHashtableFormControl.Add(DER.Z(4405), null);
                mHashtableFormControl.Add(DER.Z(4459), null);
                mHashtableFormControl.Add(DER.Z(7266), null);
                mHashtableFormControl.Add(DER.Z(14115), null);
                mHashtableFormControl.Add(DER.Z(4018), null);
                mHashtableFormControl.Add(DER.Z(13765), null);
                mHashtableFormControl.Add(DER.Z(5412), null);
                mHashtableFormControl.Add(DER.Z(4350), null);
                mHashtableFormControl.Add(DER.Z(4277), null);
                mHashtableFormControl.Add(DER.Z(55), null);
                mHashtableFormControl.Add(DER.Z(11938), null);
                mHashtableFormControl.Add(DER.Z(27561), null);
                mHashtableFormControl.Add(DER.Z(1137), null);
                mHashtableFormControl.Add(DER.Z(40), null);
                mHashtableFormControl.Add(DER.Z(15035), null);
                mHashtableFormControl.Add(DER.Z(27591), null);
                mHashtableFormControl.Add(DER.Z(1111), null);
                mHashtableFormControl.Add(DER.Z(14), null);
                mHashtableFormControl.Add(DER.Z(27483), null);
                mHashtableFormControl.Add(DER.Z(6599), null);
                mHashtableFormControl.Add(DER.Z(70), null);
                mHashtableFormControl.Add(DER.Z(27632), null);

                // These tables are loaded and saved as whole DataTables; DER.Z(81682) in this list
                // is also the table that both save methods handle after all the others.
                int TID1 = mStringCollectionDataTablesWithSchoolYearAndStateID.Add(DER.Z(799));
                int TID2 = mStringCollectionDataTablesWithSchoolYearAndStateID.Add(DER.Z(3784));
                int TID3 = mStringCollectionDataTablesWithSchoolYearAndStateID.Add(DER.Z(26786));
                mStringCollectionDataTablesWithSchoolYearAndStateID.Add(DER.Z(81682));
                int TID4 = mStringCollectionDataTablesWithSchoolYearAndStateID.Add(DER.Z(1212657));
                int TID5 = mStringCollectionDataTablesWithSchoolYearAndStateID.Add(DER.Z(27658));
                int TID6 = mStringCollectionDataTablesWithSchoolYearAndStateID.Add(DER.Z(27683));
                // Several keys share one target; for example, four local tables map to
                // DER.Z(1212684), so their rows are all saved under that single name.
                mHashtableTableMap.Add(DER.Z(5666), DER.Z(1212684));
                mHashtableTableMap.Add(DER.Z(5609), DER.Z(1212684));
                mHashtableTableMap.Add(DER.Z(5452), DER.Z(1212684));
                mHashtableTableMap.Add(DER.Z(3180), DER.Z(1212684));
                mHashtableTableMap.Add(DER.Z(3066), DER.Z(1212705));
                mHashtableTableMap.Add(DER.Z(14198), DER.Z(1212705));
                mHashtableTableMap.Add(DER.Z(16492), DER.Z(1212705));
                mHashtableTableMap.Add(DER.Z(14), DER.Z(1212716));
                mHashtableTableMap.Add(DER.Z(27483), DER.Z(1212716));
                mHashtableTableMap.Add(DER.Z(6599), DER.Z(1212727));
                mHashtableTableMap.Add(DER.Z(27498), DER.Z(1212742));
                mHashtableTableMap.Add(DER.Z(27513), DER.Z(1212742));
                mHashtableTableMap.Add(DER.Z(55), DER.Z(1212753));
                mHashtableTableMap.Add(DER.Z(11938), DER.Z(1212753));
                mHashtableTableMap.Add(DER.Z(27561), DER.Z(1212753));
                mHashtableTableMap.Add(DER.Z(1137), DER.Z(1212753));
                mHashtableTableMap.Add(DER.Z(40), DER.Z(1212764));
                mHashtableTableMap.Add(DER.Z(15035), DER.Z(1212764));
                mHashtableTableMap.Add(DER.Z(27591), DER.Z(1212764));
                mHashtableTableMap.Add(DER.Z(1111), DER.Z(1212764));
                // Some names map to themselves, which gives their target a reverse entry that
                // lists the table's own name as a parent.
                mHashtableTableMap.Add(DER.Z(4639), DER.Z(4639));
                mHashtableTableMap.Add(DER.Z(20299), DER.Z(4639));
                mHashtableTableMap.Add(DER.Z(15675), DER.Z(1212775));
                mHashtableTableMap.Add(DER.Z(27606), DER.Z(1212775));
                mHashtableTableMap.Add(DER.Z(27619), DER.Z(1212775));
                mHashtableTableMap.Add(DER.Z(70), DER.Z(1212784));
                mHashtableTableMap.Add(DER.Z(27632), DER.Z(1212784));
                mHashtableTableMap.Add(DER.Z(21324), DER.Z(1212793));
                mHashtableTableMap.Add(DER.Z(16733), DER.Z(16733));
                mHashtableTableMap.Add(DER.Z(16740), DER.Z(16733));
                mHashtableTableMap.Add(DER.Z(1185), DER.Z(1212802));
                mHashtableTableMap.Add(DER.Z(1252), DER.Z(1212802));
                mHashtableTableMap.Add(DER.Z(27710), DER.Z(1212813));
                mHashtableTableMap.Add(DER.Z(4744), DER.Z(1212813));
                mHashtableTableMap.Add(DER.Z(5351), DER.Z(1212824));
                mHashtableTableMap.Add(DER.Z(4880), DER.Z(1212837));
                mHashtableTableMap.Add(DER.Z(11996), DER.Z(1212848));
                mHashtableTableMap.Add(DER.Z(4786), DER.Z(1212859));
                mHashtableTableMap.Add(DER.Z(13765), DER.Z(1212870));
                mHashtableTableMap.Add(DER.Z(5412), DER.Z(1212889));
                mHashtableTableMap.Add(DER.Z(4350), DER.Z(1212908));
                mHashtableTableMap.Add(DER.Z(27727), DER.Z(1212927));
                mHashtableTableMap.Add(DER.Z(4122), DER.Z(3623));
                mHashtableTableMap.Add(DER.Z(3961), DER.Z(1212938));
                mHashtableTableMap.Add(DER.Z(27746), DER.Z(1212945));
                mHashtableTableMap.Add(DER.Z(4066), DER.Z(1212956));
                mHashtableTableMap.Add(DER.Z(4405), DER.Z(1212969));
                mHashtableTableMap.Add(DER.Z(4459), DER.Z(1212978));
                mHashtableTableMap.Add(DER.Z(5702), DER.Z(1212985));
                mHashtableTableMap.Add(DER.Z(5299), DER.Z(3702));
                mHashtableTableMap.Add(DER.Z(7266), DER.Z(1212992));
                mHashtableTableMap.Add(DER.Z(14115), DER.Z(1213003));
                mHashtableTableMap.Add(DER.Z(4018), DER.Z(4055));
                mHashtableTableMap.Add(DER.Z(4585), DER.Z(1212793));
                // Builds the reverse map. The first key for a target is stored as is, and each
                // later key is appended after the separator; keys follow Hashtable enumeration
                // order, not the order of the Add calls.
                foreach (object key in mHashtableTableMap.Keys) {
                    string s = mHashtableTableMap[key] as string;
                    if (!mHashtableTableMapReverse.Contains(s)) {
                        mHashtableTableMapReverse.Add(s, key);
                    } else {
                        string r = (string)mHashtableTableMapReverse[s] + DER.Z(1213014) + (string)key;
                        mHashtableTableMapReverse[s] = r;
                    }
                }
                return mHashtableTableMap;
            }
        }

        /// <summary>
        /// Fills one local table: listed tables are passed directly to bgrTaxCalc.BK, and others go
        /// through the shared NameValue table and are then merged into parent rows. Any exception
        /// is caught and ignored, so CreateUserInventory continues with the next table.
        /// </summary>
        void CreateReferenceSheet(string tableName) {
            try {
                if (mStringCollectionDataTablesWithSchoolYearAndStateID.Contains(tableName)) {
                    DataTable dt = mZenleRexDB.Tables[tableName];
                    bgrTaxCalc.BK(dt, mint32UserInventory_GroupID);
                } else {
                    DataTable table = mTransientDb.NameValue;
                    // NameValue is reused for every table, so rows left from the previous table
                    // must be cleared before this one is loaded.
                    table.Rows.Clear();
                    bgrTaxCalc.BK(tableName, mint32UserInventory_GroupID, table);
                    // table is passed under its save-target name, so the reverse map can spread
                    // its values over several local tables.
                    TieTransientDataIntoSpecificDataTable(tableName, table);
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// When the filtered select finds at least one row, every inventory row's stored table name
        /// is loaded, not only the matching rows; otherwise every table in the DataSet is loaded.
        /// </summary>
        void CreateUserInventory() {
            DataRow[] rows = mUserInventory.Select(DER.Z(1213017));
            bool has_inventory = rows.GetLength(0) > 0;
            if (has_inventory) {
                foreach (DataRow row in mUserInventory.Rows) {
                    string table_name = row[DER.Z(96892)] as string;
                    CreateReferenceSheet(table_name);
                }
            } else {
                foreach (DataTable table in mZenleRexDB.Tables) {
                    CreateReferenceSheet(table.TableName);
                }
            }
        }

        /// <summary>
        /// Splits on ';' without trimming and keeps duplicates and empty parts; an empty string
        /// yields one empty entry.
        /// </summary>
        StringCollection TieParentListToStringCollection(string theParentList) {
            string[] parts;
            parts = theParentList.Split(';');
            StringCollection list = new StringCollection();
            foreach (string item in parts) {
                int index = list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Returns the row for the first listed table that exists and has column_name, creating and
        /// adding one when the filter matches nothing. Returns null only when no listed table has
        /// the column.
        /// </summary>
        DataRow FindParentRow(StringCollection parent_list, int school_year, int state_id, string column_name) {
            foreach (string table_name in parent_list) {
                DataTable dt = mZenleRexDB.Tables[table_name];
                if (dt != null) {
                    if (dt.Columns.Contains(column_name)) {
                        bool has_state_id = dt.Columns.Contains(DER.Z(5275));
                        // The state-ID condition is added whenever the table has that column, even
                        // for state_id -1, but a newly created row gets a state ID only when it is
                        // not -1.
                        string where = DER.Z(1213062) + school_year;
                        if (has_state_id) {
                            where = where + DER.Z(1213075) + state_id;
                        }
                        DataRow[] rows = dt.Select(where);
                        if (rows.GetLength(0) == 0) {
                            DataRow row = dt.NewRow();
                            row[DER.Z(7019)] = school_year;
                            if (has_state_id && (state_id != -1)) {
                                row[DER.Z(5275)] = state_id;
                            }
                            dt.Rows.Add(row);
                            return row;
                        } else {
                            // When several rows match, the first one returned by Select is used.
                            return rows[0];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Merges name/value rows into local rows. The parent tables come from the reverse map when
        /// table_name is a save target, and otherwise table_name is used alone.
        /// </summary>
        void TieTransientDataIntoSpecificDataTable(string table_name, DataTable TransientData) {
            StringCollection parent_list;
            if (mHashtableTableMapReverse.Contains(table_name)) {
                string s = mHashtableTableMapReverse[table_name] as string;
                parent_list = TieParentListToStringCollection(s);
            } else {
                parent_list = new StringCollection();
                int index = parent_list.Add(table_name);
            }
            foreach (TransientDb.VMR bit_row in TransientData.Rows) {
                // -1 means no state ID, both for the filter in FindParentRow and for the new row
                // it may create.
                int state_id = -1;
                if (!bit_row.U()) {
                    state_id = bit_row.C;
                }
                DataRow row = FindParentRow(parent_list, bit_row.Z, state_id, bit_row.B);
                if (row != null &&
                     !bit_row.N()) {
                    // Q picks the value kind. For example, Q = 2 with ZK() true stores 0.0 in the
                    // column, while a Q outside 1 to 3 writes nothing but still accepts the row.
                    switch (bit_row.Q) {
                        case 2:
                            if (!bit_row.ZK()) {
                                row[bit_row.B] = bit_row.D;
                            } else {
                                row[bit_row.B] = 0.0;
                            }
                            break;
                        case 1:
                            if (!bit_row.XK()) {
                                row[bit_row.B] = bit_row.R;
                            } else {
                                row[bit_row.B] = 0;
                            }
                            break;
                        case 3:
                            if (!bit_row.QK()) {
                                row[bit_row.B] = bit_row.O;
                            } else {
                                row[bit_row.B] = "";
                            }
                            break;
                    }
                    // Accepting the row keeps loaded values from counting as edits; a row created
                    // by FindParentRow and skipped because N() is true stays Added until the
                    // constructor's AcceptChanges.
                    row.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Pushes every non-null local cell into rmrDatabase and fills ChangedTables and
        /// ChangedTablesUpdate along the way.
        /// </summary>
        void PopulateLocalRowsTroughFetchDatabase() {
            // SQ is paired with the IQ call in the finally block, so IQ runs even when a push
            // throws.
            rmrDatabase.SQ();
            try {
                // Replaces the collection made by the constructor, so ChangedTables reflects only
                // this run.
                mStringCollectionChangedTables = new StringCollection();
                foreach (DataTable dt in mZenleRexDB.Tables) {
                    bool table_contain_statuid = dt.Columns.Contains(DER.Z(5275));
                    int statue_id = -1;
                    // Starts true for tables in mHashtableFormControl, so they are never recorded;
                    // for other tables it flips to true after the first recorded cell, so each
                    // table is added once.
                    bool table_accessable = mHashtableFormControl.Contains(dt.TableName);
                    string fetch_table_name = dt.TableName;
                    // Cells are pushed under the transformed name, while ChangedTables below keeps
                    // the local name.
                    if (mHashtableSchoolTransformationData.ContainsKey(fetch_table_name))
                        fetch_table_name = mHashtableSchoolTransformationData[fetch_table_name] as string;

                    // A null result means every column is pushed; otherwise only columns present
                    // in the returned table are pushed.
                    DataTable rowcheck_return = rmrDatabase.YQ(fetch_table_name);
                    foreach (DataRow row in dt.Rows) {
                        if (table_contain_statuid) {
                            // For tables without the column, statue_id stays -1 for every row.
                            statue_id = (int)row[DER.Z(5275)];
                        }
                        foreach (DataColumn column in dt.Columns) {
                            if (!row.IsNull(column.ColumnName)) {
                                if (rowcheck_return == null || rowcheck_return.Columns.Contains(column.ColumnName)) {
                                    if (table_contain_statuid) {
                                        rmrDatabase.JQ(fetch_table_name, column.ColumnName, statue_id, row[column.ColumnName]);
                                    } else {
                                        rmrDatabase.JQ(fetch_table_name, column.ColumnName, row[column.ColumnName]);
                                    }
                                    // HR is called after every pushed cell, and the loop below
                                    // keeps each returned DSB once.
                                    DSB changed_database = rmrDatabase.HR(fetch_table_name, statue_id);
                                    if (changed_database != null) {
                                        bool found = false;
                                        foreach (DSB item in mListChangedDatabases) {
                                            if (item == changed_database) {
                                                found = true;
                                            }
                                        }
                                        if (!found) {
                                            mListChangedDatabases.Add(changed_database);
                                        }
                                    }
                                    if (!table_accessable) {
                                        // Outside mHashtableChangeForm, IsEmptyCell treats every
                                        // non-numeric value as empty, so only a nonzero int or
                                        // double marks such a table as changed.
                                        if (!IsEmptyCell(row[column.ColumnName], mHashtableChangeForm.Contains(dt.TableName))) {
                                            mStringCollectionChangedTables.Add(dt.TableName);
                                            table_accessable = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } finally {
                rmrDatabase.IQ();
            }
        }

        /// <summary>
        /// Names of tables recorded by the last PopulateLocalRowsTroughFetchDatabase call.
        /// </summary>
        public StringCollection ChangedTables { get { return mStringCollectionChangedTables; } }

        /// <summary>
        /// DSB objects collected during population; null for instances built with the RMR-only
        /// constructor.
        /// </summary>
        public List<DSB> ChangedTablesUpdate { get { return mListChangedDatabases; } }

        /// <summary>
        /// Setting a value different from the last saved group ID rewrites the school-year column
        /// in every row where it is non-null. Those rows become Modified, so the next
        /// SaveToTfhViaTransient takes its group-change branch.
        /// </summary>
        public int SchoolYear {
            get { return mint32UserInventory_GroupID; }
            set {
                mint32UserInventory_GroupID = value;
                if (mint32UserInventory_GroupID_OnUpdateComplete != mint32UserInventory_GroupID) {
                    foreach (DataTable dt in mZenleRexDB.Tables) {
                        foreach (DataRow row in dt.Rows) {
                            if (!row.IsNull(DER.Z(7019))) {
                                row[DER.Z(7019)] = mint32UserInventory_GroupID;
                            }
                        }
                    }
                }
            }
        }

        public BGR DatabaseLink {
            get { return bgrTaxCalc; }
            set { bgrTaxCalc = value; }
        }

        /// <summary>
        /// Covers every table in the DataSet, not only the inventory.
        /// </summary>
        public bool UserInventoryChanged {
            get {
                return mZenleRexDB.HasChanges();
            }
        }

        /// <summary>
        /// Does nothing when no BGR is attached.
        /// </summary>
        public void ChangeUserGroup(int new_user_group_id) {
            if (bgrTaxCalc != null) {
                bgrTaxCalc.WK(new_user_group_id);
            }
        }

        /// <summary>
        /// Copies rows from the given RMR (the parameter, not the field) into local tables as new
        /// Added rows. Only rows with some non-empty cell outside the school-year column are
        /// copied, and the method always returns true.
        /// </summary>
        public bool PopulateDatabaseTroughFetchDataRow(RMR rmrDatabase) {
            foreach (DataTable thh_table in mZenleRexDB.Tables) {
                DataTable trmr_table = rmrDatabase.YQ(thh_table.TableName);
                if (trmr_table == null) {
                    string ch = rmrDatabase.CB;
                    // Fallback lookup: when the local name starts with rmrDatabase.CB, that prefix
                    // is replaced with DER.Z(1211541) and the lookup is tried again; otherwise the
                    // table is skipped.
                    if (!thh_table.TableName.Substring(0, 2).Equals(ch))
                        continue;
                    string strip_tablename = thh_table.TableName.Replace(ch, DER.Z(1211541));
                    trmr_table = rmrDatabase.YQ(strip_tablename);
                    if (trmr_table == null)
                        continue;
                }
                // row_is_unchanged ends up true when every cell except the school-year column is
                // empty, and such rows are not copied.
                foreach (DataRow thr_row in trmr_table.Rows) {
                    bool row_is_unchanged = true;
                    for (int c = 0; c < trmr_table.Columns.Count; c++) {
                        if (!trmr_table.Columns[c].ColumnName.Equals(DER.Z(7019)))
                            if (!IsEmptyCell(thr_row[c], true)) {
                                row_is_unchanged = false;
                                break;
                            }
                    }
                    if (!row_is_unchanged) {
                        DataRow add_row = thh_table.NewRow();
                        // The school year of a copied row always comes from rmrDatabase.TK, not
                        // from the source row.
                        add_row[DER.Z(7019)] = rmrDatabase.TK;
                        for (int c = 0; c < thh_table.Columns.Count; c++) {
                            // The state-ID cell is copied as it is, even when empty; other columns
                            // are copied only when the source has them and the value is non-empty,
                            // so the rest keep their defaults.
                            if (!thh_table.Columns[c].ColumnName.Equals(DER.Z(7019)))
                                if (thh_table.Columns[c].ColumnName.Equals(DER.Z(5275))) {
                                    add_row[c] = thr_row[thh_table.Columns[c].ColumnName];
                                } else if (thr_row.Table.Columns.Contains(thh_table.Columns[c].ColumnName))
                                    if (!IsEmptyCell(thr_row[thh_table.Columns[c].ColumnName], true)) {
                                        add_row[c] = thr_row[thh_table.Columns[c].ColumnName];
                                    }
                        }
                        thh_table.Rows.Add(add_row);
                    }
                }
            }
            
            return true;
        }

        /// <summary>
        /// Full write: every row is sent as Added whatever its row state. Returns true when there
        /// is nothing to do, false when read-only or when the last table throws, and otherwise true
        /// after updating the saved group ID.
        /// </summary>
        public bool SaveToDatabase(bool doacceptchanges) {
            if (bgrTaxCalc == null || !mZenleRexDB.HasChanges())
                return true;
            if (isDatabaseReadOnly)
                return false;
            bool table_written = false;
            foreach (DataTable dt in mZenleRexDB.Tables) {
                table_written = false;
                // DER.Z(81682) is skipped here and written after all other tables below.
                if (!dt.TableName.Equals(DER.Z(81682))) {
                    string parse_stripname = dt.TableName;
                    // The membership test uses the local name, before the mapping on the next line
                    // replaces it.
                    bool table_accessable = mStringCollectionDataTablesWithSchoolYearAndStateID.Contains(parse_stripname);
                    if (TableMap.ContainsKey(dt.TableName)) parse_stripname = (string)mHashtableTableMap[dt.TableName];
                    foreach (DataRow row in dt.Rows) {
                        // table_written is threaded through the rows, so bgrTaxCalc.RK runs at
                        // most once per table once it succeeds; it is reset for each table.
                        table_written = ReadRowIntoTransientStorage(row, table_written, parse_stripname, table_accessable, GPC.Added);
                    }
                }
            }
            DataTable last_table = mZenleRexDB.Tables[DER.Z(81682)];
            table_written = false;
            foreach (DataRow row in last_table.Rows) {
                try {
                    // Only exceptions from this last table turn into a false result; exceptions
                    // from earlier tables reach the caller.
                    table_written = ReadRowIntoTransientStorage(row, table_written, last_table.TableName, true, GPC.Added);
                } catch (Exception) {
                    return false;
                }
            }
            // With false, changes stay pending, so HasChanges remains true and a later save will
            // see them again.
            if (doacceptchanges) mZenleRexDB.AcceptChanges();
            mint32UserInventory_GroupID_OnUpdateComplete = mint32UserInventory_GroupID;
            return true;
        }

        /// <summary>
        /// Writes one row through bgrTaxCalc and returns the updated table_written flag. Empty rows
        /// are skipped when Added, turned into deletes when Modified, and still sent when Deleted;
        /// each written table also gets one inventory record.
        /// </summary>
        bool ReadRowIntoTransientStorage(DataRow row, bool table_written, string parse_stripname, bool table_accessable, GPC action_cause) {
            DataTable dt = row.Table;
            GPC action = action_cause;
            bool row_is_empty = true;
            // A row is empty when every cell except the school-year column is empty, with strings
            // counted as data.
            for (int c = 0; c < dt.Columns.Count; c++) {
                if (!dt.Columns[c].ColumnName.Equals(DER.Z(7019)))
                    if (!IsEmptyCell(row[c], true)) {
                        row_is_empty = false;
                        break;
                    }
            }
            if (row_is_empty) {
                if (mHashtableFormColumn.Contains(dt.TableName)) {
                    string form_table_name = (string)mHashtableFormColumn[dt.TableName];
                    int index = dt.Rows.IndexOf(row);
                    DataTable form_table = row.Table.DataSet.Tables[form_table_name];
                    // The companion row is the one at the same index in the form table, so both
                    // tables must stay aligned row by row.
                    DataRow form_row = form_table.Rows[index];
                    for (int c = 0; c < form_table.Columns.Count; c++) {
                        if (!form_table.Columns[c].ColumnName.Equals(DER.Z(7019)))
                            if (!IsEmptyCell(form_row[c], table_accessable || mHashtableChangeForm.Contains(parse_stripname))) {
                                row_is_empty = false;
                                break;
                            }
                    }
                }
                // Example: a Modified row cleared to zeros becomes a delete, while an empty Added
                // row returns early without touching RK or the inventory.
                if (row_is_empty) {
                    if (action == GPC.Modified)
                        action = GPC.Deleted;
                    else if (action_cause != GPC.Deleted)
                        return table_written;
                }
            }
            // If RK throws, table_written stays false, so the next row of the table tries RK
            // again.
            if (!table_written) {
                try {
                    if (table_accessable) {
                        bgrTaxCalc.RK(dt);
                    } else {
                        bgrTaxCalc.RK(parse_stripname);
                    }
                    table_written = true;
                } catch (Exception) {
                }
            }
            // Rows of the table whose save name is the inventory itself add no record; for any
            // other table, one inventory row per target name is created the first time.
            if (!parse_stripname.Equals(mUserInventory.TableName)) {
                // Create a record indicating changes on this table name.
                DataRow[] rows = mUserInventory.Select(DER.Z(1213098) + parse_stripname + DER.Z(7974));
                if (rows.GetLength(0) == 0) {
                    DataRow add_row = mUserInventory.NewRow();
                    add_row[DER.Z(7019)] = mint32UserInventory_GroupID;
                    add_row[DER.Z(96892)] = parse_stripname;
                    // Post-increment: with mint32NextStateID at 8, the record gets 8 and the
                    // counter moves to 9.
                    add_row[DER.Z(5275)] = mint32NextStateID++;
                    mUserInventory.Rows.Add(add_row);
                }
            }
            if (table_accessable) {
                switch (action) {
                    case GPC.Added:
                        bgrTaxCalc.DK(row);
                        break;
                    case GPC.Modified:
                        bgrTaxCalc.FK(row);
                        break;
                    case GPC.Deleted:
                        bgrTaxCalc.YK(row);
                        break;
                }
            } else {
                // Named tables are addressed by their save-target name rather than by the row's
                // own table.
                bool row_exists = false;
                switch (action) {
                    case GPC.Added:
                        bgrTaxCalc.DK(parse_stripname, row, out row_exists);
                        // An Added row that DK reports as already present is then written with FK.
                        if (row_exists) bgrTaxCalc.FK(parse_stripname, row);
                        break;
                    case GPC.Modified:
                        bgrTaxCalc.FK(parse_stripname, row);
                        break;
                    case GPC.Deleted:
                        bgrTaxCalc.YK(parse_stripname, row);
                        break;
                }
            }
            return table_written;
        }
        /// <summary>
        /// Chooses how to save. If there was no earlier save, or the group ID changed since the
        /// last one, it does a full SaveToDatabase; otherwise it saves only pending row states
        /// table by table. The DER.Z(81682) table is saved last in the finally block.
        /// </summary>
        public bool SaveToTfhViaTransient() {
            if (bgrTaxCalc == null || !mZenleRexDB.HasChanges()) return true;
            if (isDatabaseReadOnly) return false;
            bool saved = true;
            try {
                if (mint32UserInventory_GroupID_OnUpdateComplete == -1) {
                    return saved = SaveToDatabase(true);
                } else if (mint32UserInventory_GroupID_OnUpdateComplete != mint32UserInventory_GroupID) {
                    // ChangeUserGroup receives the group ID from the last completed save, not the
                    // current one, before the full rewrite.
                    ChangeUserGroup(mint32UserInventory_GroupID_OnUpdateComplete);
                    return saved = SaveToDatabase(true);
                } else {
                    foreach (DataTable dt in mZenleRexDB.Tables) {
                        if (!dt.TableName.Equals(DER.Z(81682))) SaveTransientChangesToDataBase(dt);
                    }
                }
            } finally {
                // After a successful SaveToDatabase(true) all changes are already accepted, so
                // this final pass finds no pending rows. A false result skips it and leaves the
                // saved group ID unchanged.
                if (saved) {
                    try {
                        // Exceptions from this last table are caught and ignored, and the saved
                        // group ID is still updated.
                        SaveTransientChangesToDataBase(mZenleRexDB.Tables[DER.Z(81682)]);
                    } catch (Exception) {
                    }
                    mint32UserInventory_GroupID_OnUpdateComplete = mint32UserInventory_GroupID;
                }
            }
            return true;
        }

        /// <summary>
        /// Sends this table's pending deletes first and then its added and modified rows, accepting
        /// each row so it is not sent twice.
        /// </summary>
        void SaveTransientChangesToDataBase(DataTable dt) {
            bool table_written = false;
            string parse_stripname = dt.TableName;
            bool table_accessable = mStringCollectionDataTablesWithSchoolYearAndStateID.Contains(parse_stripname);
            if (TableMap.ContainsKey(dt.TableName)) parse_stripname = (string)mHashtableTableMap[dt.TableName];
            // GetChanges returns a copy holding only the deleted rows, or null when there are
            // none.
            DataTable deleted_rows = dt.GetChanges(DataRowState.Deleted);
            if (deleted_rows != null) {
                foreach (DataRow row in deleted_rows.Rows) {
                    if (row.RowState != DataRowState.Unchanged) {
                        switch (row.RowState) {
                            case DataRowState.Deleted:
                                // A deleted row's current values cannot be read, so RejectChanges
                                // restores the copy to its original values before they are written
                                // as a delete.
                                row.RejectChanges();
                                table_written = ReadRowIntoTransientStorage(row, table_written, parse_stripname, table_accessable, GPC.Deleted);
                                break;
                        }
                        row.AcceptChanges();

                    }

                }
                // Select returns an array, so accepting the deletions, which removes the rows from
                // dt, does not disturb the loop; this also keeps the next loop from meeting
                // Deleted rows.
                foreach (DataRow row in dt.Select(null, null, DataViewRowState.Deleted)) {
                    row.AcceptChanges();
                }
            }
            foreach (DataRow row in dt.Rows) {
                if (row.RowState != DataRowState.Unchanged) {
                    switch (row.RowState) {
                        case DataRowState.Added:
                            table_written = ReadRowIntoTransientStorage(row, table_written, parse_stripname, table_accessable, GPC.Added);
                            break;
                        case DataRowState.Modified:
                            table_written = ReadRowIntoTransientStorage(row, table_written, parse_stripname, table_accessable, GPC.Modified);
                            break;
                        case DataRowState.Deleted:
                            table_written = ReadRowIntoTransientStorage(row, table_written, parse_stripname, table_accessable, GPC.Deleted);
                            break;
                    }
                    // AcceptChanges on Added or Modified rows keeps them in dt.Rows, so the
                    // enumeration goes on safely.
                    row.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Adds the row at once, so it is Added and will be sent by the next save; a status_id of
        /// -1 leaves the state-ID column unset.
        /// </summary>
        DataRow CreateNewRowTableRow(DataTable dt, int school_year, int status_id) {
            DataRow new_row = dt.NewRow();
            new_row[DER.Z(7019)] = school_year;
            if (status_id != -1) new_row[DER.Z(5275)] = status_id;
            dt.Rows.Add(new_row);
            return new_row;
        }

        /// <summary>
        /// Open interval of width 0.00001 on each side: 0.000005 against 0.0 is equal, while
        /// 0.00001 is not.
        /// </summary>
        bool CompareDoubleValues(double val, double target_val) {
            return val > (target_val - 0.00001) && val < (target_val + 0.00001);
        }

        /// <summary>
        /// Decides emptiness by runtime type name. An int-typed match is empty when it is zero, and
        /// a double-typed match is empty when it is within 0.00001 of zero. Other values are empty
        /// when allows_null is false, and otherwise empty when their string form is empty, as with
        /// DBNull. A null reference throws here.
        /// </summary>
        bool IsEmptyCell(object obj, bool allows_null) {
            string type_name = obj.GetType().ToString();
            if (type_name == DER.Z(12468)) {
                return (int)obj == 0;
            } else if (type_name == DER.Z(12441)) {
                return CompareDoubleValues((double)obj, 0.0);
            }
            if (allows_null == false) return true;
            return obj.ToString().Length == 0;
        }

        /// <summary>
        /// e.B of -1 selects the two-argument XR overload, which matches the convention used for
        /// rows without a state ID.
        /// </summary>
        void SetCellFromDatabase(DataRow row, RMR.UGR e) {
            if (e.B != -1)
                row[e.Z] = rmrDatabase.XR(e.K, e.Z, e.B);
            else row[e.Z] = rmrDatabase.XR(e.K, e.Z);
        }

        /// <summary>
        /// Handles the U event by copying one value from rmrDatabase into the matching local row,
        /// creating the row when none exists and the value is non-empty. A table or column unknown
        /// locally is ignored.
        /// </summary>
        void ProcessFetchDatabaseRequest(object sender, RMR.UGR e) {
            string table_name = e.K;
            // The rename affects only the local lookup; every call back to rmrDatabase still uses
            // the original e.K.
            if (mStringCollectionTablesWithGroupColumnName.Contains(table_name)) {
                table_name = table_name.Replace(DER.Z(1211541), rmrDatabase.CB);
            }
            if (mZenleRexDB.Tables.Contains(table_name)) {
                DataTable updated_table = mZenleRexDB.Tables[table_name];
                if (updated_table.Columns.Contains(e.Z)) {
                    // A school year that differs from the current group ID makes the instance
                    // read-only and drops the update, after which both save methods return false.
                    int sch_yea = rmrDatabase.VC(DER.Z(799), DER.Z(7019));
                    if (sch_yea != mint32UserInventory_GroupID) {
                        isDatabaseReadOnly = true;
                        return;
                    }
                    try {
                        // The emptiness test is used only when a new row would be created;
                        // existing rows are always overwritten.
                        bool value_is_empty = IsEmptyCell(rmrDatabase.XR(e.K, e.Z, e.B), true);
                        bool has_state_id = !(e.B == -1);
                        string filter = string.Format(DER.Z(1213125), sch_yea);
                        DataRow[] rows = updated_table.Select(filter);
                        // No row for this school year yet: an empty value creates nothing, and a
                        // non-empty one creates the row with that value.
                        if (rows.GetLength(0) == 0) {
                            if (value_is_empty) return;
                            DataRow new_row = CreateNewRowTableRow(updated_table, sch_yea, e.B);
                            if (has_state_id) new_row[e.Z] = rmrDatabase.XR(e.K, e.Z, e.B);
                            else new_row[e.Z] = rmrDatabase.XR(e.K, e.Z);
                            return;
                        }
                        // With a state ID, the row whose state-ID column equals e.B is updated;
                        // rows whose state ID is null are skipped.
                        if (has_state_id) {
                            foreach (DataRow row in rows) {
                                if (!row.IsNull(DER.Z(5275))) {
                                    if ((int)row[DER.Z(5275)] == e.B) {
                                        SetCellFromDatabase(row, e);
                                        return;
                                    }
                                }
                            }
                            if (value_is_empty) return;
                            DataRow added_row = CreateNewRowTableRow(updated_table, sch_yea, e.B);
                            added_row[e.Z] = rmrDatabase.XR(e.K, e.Z, e.B);
                            return;
                        }
                        // Without a state ID, exactly one school-year row must exist; two or more
                        // end in the exception below.
                        if (e.B == -1 && rows.GetLength(0) == 1) {
                            SetCellFromDatabase(rows[0], e);
                            return;
                        }
                        // The message names the table and column; the exception reaches whatever
                        // raised the U event.
                        throw new Exception(DER.Z(1213148) + e.K + DER.Z(1211139) + e.Z);
                    } catch (Exception Ex) {
                        throw Ex;
                    }
                }
            }
        }
        /// <summary>
        /// Write action passed to ReadRowIntoTransientStorage; only Modified can be changed there,
        /// becoming Deleted when the row is empty.
        /// </summary>
        private enum GPC : int {
            Added = 1,
            Modified = 2,
            Deleted = 3,
        }
    }
}
