using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// One return stored in a tax file: its owner's name, spouse link, SIN and return code.
    /// </summary>
    public class UserId
    {
        public string Name;
        /// <summary>SIN of the linked spouse return, "0" when not linked.</summary>
        public string Comment;
        public int SIN;
        /// <summary>Return code, e.g. "ON" or "QC".</summary>
        public string ReturnCode;

        public UserId(string name, string comment, int sin, string returnCode)
        {
            Name = name;
            Comment = comment;
            SIN = sin;
            ReturnCode = returnCode;
        }
    }

    /// <summary>
    /// The SQLite return store: a tax file holds the file information (DTINFO), its returns
    /// (XUserNames) and one table per data table, whose rows carry the owner's SIN (TaxIndex) and
    /// their row number. A password given to the driver encrypts the file (Mono.Data.Sqlite's
    /// Password=, on SQLCipher through the program's Mono.Data.Sqlite.dll.config); a file with none
    /// stays a plain SQLite file.
    /// </summary>
    public class SQLiteDbDriver
    {
        private SqliteConnection connection;
        private SqliteTransaction transaction;
        private readonly string fileName;
        private readonly string password;
        private readonly StringCollection tableNames = new StringCollection();
        private bool isOpen;
        private string creationDate = "";
        private string xType = "";
        private int userId = -1;
        private int taxTableIndex = -1;

        public SQLiteDbDriver(string fileName)
        {
            this.fileName = fileName;
            this.password = DefaultPassword;
        }

        public SQLiteDbDriver(string fileName, string password)
        {
            this.fileName = fileName;
            this.password = string.IsNullOrEmpty(password) ? DefaultPassword : password;
        }

        private string DefaultPassword
        {
            get { return "DATABASE_PASSWORD_PLACEHOLDER"; }
        }

        public string FileName
        {
            get { return fileName; }
        }

        public string Password
        {
            get { return password; }
        }

        public string CreationDate
        {
            get { return creationDate; }
        }

        public string XType
        {
            get { return xType; }
        }

        public int UserID
        {
            get { return userId; }
        }

        public int TaxTableIndex
        {
            get { return taxTableIndex; }
        }

        /// <summary>Creates a new tax file; an existing file is refused.</summary>
        public void CreateNewDb()
        {
            if (System.IO.File.Exists(fileName))
            {
                throw new System.IO.IOException("File already exists");
            }
            OpenDatabase(true);
            try
            {
                Execute("CREATE TABLE DTINFO ( \r\n                            CreationDate CHAR(50),\r\n                            XType        INTEGER DEFAULT 3,\r\n                            UserID       INTEGER NOT NULL,\r\n                            TaxTableIndex   INTEGER DEFAULT 0,\r\n                            CustomName   CHAR(30),\r\n                            VersionAdded CHAR(30),\r\n                            MinEngVersion CHAR(30)\r\n                          )");
                Execute("insert into DTINFO (CreationDate, XType, UserID, TaxTableIndex, CustomName, VersionAdded, MinEngVersion) values (?, ?, ?, ?, ?, ?, ?)",
                    creationDate, 3, 3, 0, "", TaxEngineManager.TAX_YEARST, TaxEngineManager.TAX_YEARST);
                Execute("CREATE TABLE XUserNames (UserName VARCHAR(1024) DEFAULT \"\", Comment VARCHAR(1024) DEFAULT \"\", Code INTEGER NOT NULL, VersionRead VARCHAR(1024) DEFAULT \"\", VersionReadWrite VARCHAR(1024) DEFAULT \"\", CONSTRAINT PKEY_CODE PRIMARY KEY (Code))");
                tableNames.Add("DTINFO");
                tableNames.Add("XUserNames");
            }
            catch (SqliteException ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>Opens an existing tax file.</summary>
        public void Open()
        {
            if (!System.IO.File.Exists(fileName))
            {
                throw new System.IO.IOException("File '" + fileName + "' does not exist");
            }
            OpenDatabase(false);
        }

        private void OpenDatabase(bool creating)
        {
            if (isOpen) return;
            try
            {
                connection = new SqliteConnection("Data Source=" + fileName + (password == DefaultPassword ? "" : ";Password=" + password));
                connection.Open();
                isOpen = true;
                tableNames.Clear();
                using (SqliteCommand command = new SqliteCommand("SELECT name FROM sqlite_master WHERE type = 'table'", connection))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read()) tableNames.Add(reader.GetString(0));
                }
                if (!creating)
                {
                    using (SqliteCommand command = new SqliteCommand("SELECT CreationDate, XType, UserID, TaxTableIndex, VersionAdded FROM DTINFO", connection))
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            creationDate = reader.IsDBNull(0) ? "" : reader.GetString(0);
                            xType = reader.IsDBNull(1) ? "" : Convert.ToString(reader.GetValue(1), CultureInfo.InvariantCulture);
                            userId = reader.IsDBNull(2) ? -1 : reader.GetInt32(2);
                            taxTableIndex = reader.IsDBNull(3) ? -1 : reader.GetInt32(3);
                        }
                    }
                }
                else
                {
                    creationDate = DateTime.Now.ToShortDateString();
                }
            }
            catch (SqliteException ex)
            {
                Close();
                if (ex.ErrorCode == SQLiteErrorCode.NotADatabase)
                {
                    throw new Exception(NotADatabase);
                }
                throw new Exception(ex.Message);
            }
        }

        /// <summary>Message of an open that fails on a file that is encrypted (or no database).</summary>
        public const string NotADatabase = "\r\nCannot open database\r\nPossible cause - another process: \r\n- is accessing the database\r\n- has crashed\r\n";

        public void Close()
        {
            if (connection != null)
            {
                connection.Close();
                connection.Dispose();
                connection = null;
            }
            transaction = null;
            isOpen = false;
        }

        public void BeginTransaction()
        {
            if (isOpen && transaction == null) transaction = connection.BeginTransaction();
        }

        public void CommitTransaction()
        {
            if (transaction == null) return;
            transaction.Commit();
            transaction = null;
        }

        private SqliteCommand Command(string text, object[] values)
        {
            SqliteCommand command = new SqliteCommand(text, connection);
            command.Transaction = transaction;
            foreach (object value in values)
            {
                command.Parameters.Add(new SqliteParameter { Value = value ?? DBNull.Value });
            }
            return command;
        }

        private int Execute(string text, params object[] values)
        {
            using (SqliteCommand command = Command(text, values))
            {
                return command.ExecuteNonQuery();
            }
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// File column names of a table's columns, in order. SQLite compares names without case,
        /// so a column whose name differs from an earlier one only in case gets its position added.
        /// </summary>
        private static string[] FileColumns(DataTable table)
        {
            string[] names = new string[table.Columns.Count];
            Dictionary<string, bool> seen = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            seen["TaxIndex"] = true;
            seen["RowNum"] = true;
            for (int c = 0; c < names.Length; c++)
            {
                string name = table.Columns[c].ColumnName;
                if (seen.ContainsKey(name)) name = name + "_" + c.ToString(CultureInfo.InvariantCulture);
                seen[name] = true;
                names[c] = name;
            }
            return names;
        }

        /// <summary>The returns the file holds; a code gives only the return of that SIN.</summary>
        public List<UserId> ListUsers(string code)
        {
            List<UserId> list = new List<UserId>();
            if (!tableNames.Contains("XUserNames")) return list;
            string text = "SELECT UserName, Comment, Code, VersionRead, VersionReadWrite FROM XUserNames ";
            bool hasCode = !string.IsNullOrEmpty(code);
            if (hasCode) text = text + " WHERE Code= ?";
            using (SqliteCommand command = Command(text, hasCode ? new object[] { Convert.ToInt32(code, CultureInfo.InvariantCulture) } : new object[0]))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    list.Add(new UserId(reader.IsDBNull(0) ? "" : reader.GetString(0),
                        reader.IsDBNull(1) ? "" : reader.GetString(1),
                        reader.IsDBNull(2) ? 0 : reader.GetInt32(2),
                        reader.IsDBNull(3) ? "" : reader.GetString(3)));
                }
            }
            return list;
        }

        /// <summary>Adds a return to the file, or updates the one of the same SIN.</summary>
        public void SaveUser(UserId user)
        {
            Execute("DELETE FROM XUserNames WHERE Code = ?", user.SIN);
            Execute("INSERT INTO XUserNames (UserName, Comment, Code, VersionRead, VersionReadWrite) VALUES (?, ?, ?, ?, ?)",
                user.Name, user.Comment, user.SIN, user.ReturnCode, TaxEngineManager.TAX_YEARST);
        }

        /// <summary>Creates the file table of a data table when the file has none.</summary>
        public void CreateTable(DataTable table)
        {
            if (tableNames.Contains(table.TableName)) return;
            string text = "CREATE TABLE " + Quote(table.TableName) + "(\r\nTaxIndex INTEGER DEFAULT 0,\r\nRowNum INTEGER DEFAULT 0,\r\n";
            string[] fileColumns = FileColumns(table);
            for (int c = 0; c < fileColumns.Length; c++)
            {
                text += Quote(fileColumns[c]) + " ";
                string name = table.Columns[c].DataType.Name;
                if (name == "Int32" || name == "Int16" || name == "Int64")
                {
                    text += "INTEGER DEFAULT 0,\r\n";
                }
                else if (name == "Double" || name == "Decimal" || name == "Single")
                {
                    text += "DOUBLE DEFAULT 0.0,\r\n";
                }
                else
                {
                    text += "VARCHAR(1024) DEFAULT \"\",\r\n";
                }
            }
            text += " CONSTRAINT PKEY_TAXINDEX PRIMARY KEY (TaxIndex, RowNum)\r\n);";
            try
            {
                Execute(text);
                tableNames.Add(table.TableName);
            }
            catch (SqliteException ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>Replaces the rows a return (by SIN) has in the file table of a data table.</summary>
        public void SaveTable(DataTable table, int sin)
        {
            CreateTable(table);
            Execute("DELETE FROM " + Quote(table.TableName) + " WHERE TaxIndex = ?", sin);
            string text = "INSERT INTO " + Quote(table.TableName) + " (TaxIndex, RowNum";
            string values = " VALUES(?, ?";
            foreach (string column in FileColumns(table))
            {
                text += ", " + Quote(column);
                values += ", ?";
            }
            text += ")" + values + ");";
            for (int row = 0; row < table.Rows.Count; row++)
            {
                object[] args = new object[table.Columns.Count + 2];
                args[0] = sin;
                args[1] = row;
                for (int c = 0; c < table.Columns.Count; c++) args[c + 2] = table.Rows[row][c];
                if (Execute(text, args) != 1)
                {
                    throw new Exception("Cannot update record in " + table.TableName + " table");
                }
            }
        }

        /// <summary>Appends to a data table the rows a return (by SIN) has in the file, in row order.</summary>
        public void LoadTable(DataTable table, int sin)
        {
            if (!tableNames.Contains(table.TableName)) return;
            using (SqliteCommand command = Command("SELECT * FROM " + Quote(table.TableName) + " WHERE TaxIndex = ? ORDER BY RowNum", new object[] { sin }))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                Dictionary<string, int> fields = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < reader.FieldCount; i++) fields[reader.GetName(i)] = i;
                string[] fileColumns = FileColumns(table);
                while (reader.Read())
                {
                    DataRow row = table.NewRow();
                    for (int c = 0; c < fileColumns.Length; c++)
                    {
                        int i;
                        if (fields.TryGetValue(fileColumns[c], out i) && !reader.IsDBNull(i))
                        {
                            row[c] = Convert.ChangeType(reader.GetValue(i), table.Columns[c].DataType, CultureInfo.InvariantCulture);
                        }
                    }
                    table.Rows.Add(row);
                }
            }
        }
    }
}
