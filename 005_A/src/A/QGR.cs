/*
 * Wraps a password-protected SQLite database file. It can create the file with a one-row DTINFO
 * header table, or open an existing file, cache its table names and read the header values. It
 * then reads and writes DataRow contents in rows keyed by TaxIndex. Some methods use one database
 * column per DataColumn. Others keep one row per TaxIndex and ColumnName, with the value stored in
 * ColInt, ColDouble or ColString according to ColType. EK or KK must run first because they open
 * the connection the data methods use, and QK releases it. SQLite errors are rethrown as plain
 * exceptions whose message has "DatabaseCommonInterf." removed.
 */
using System;

using System.Text;

using System.Data;

using System.Data.Common;

using System.Data.SQLite;

using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// Each instance holds at most one open connection at a time, and that connection is reopened
	/// only after QK has cleared it.
	/// </summary>
	public class QGR : BGR
	{
		/// <summary>
		/// Null until OpenDatabase runs, and set back to null by QK.
		/// </summary>
		private KZ connection;

		private string fileName;

		private string password;

		/// <summary>
		/// Filled from the schema when the file is opened and extended by RK. RK uses it to skip
		/// existing tables, ZK checks it before querying, and WK loops over it.
		/// </summary>
		private System.Collections.Specialized.StringCollection tableNames;

		/// <summary>
		/// Stays 0 until an open reaches the counter step, so S reads "Group0" before that.
		/// </summary>
		private int groupNumber;

		/// <summary>
		/// Makes OpenDatabase a no-op on a second call and lets QK close only once.
		/// </summary>
		private bool isOpen;

		/// <summary>
		/// These four header values keep their defaults until an existing file's DTINFO row is
		/// read; -1 marks an id or index that was never read.
		/// </summary>
		private string creationDate = "";

		private string xType = "";

		private int userId = -1;

		private int taxTableIndex = -1;

		/// <summary>
		/// Only records settings; the file is not touched until EK or KK.
		/// </summary>
		public QGR(string fileName)
		{
			this.fileName = fileName;
			this.password = DefaultPassword;
			this.tableNames = new System.Collections.Specialized.StringCollection();
			this.isOpen = false;
		}

		public QGR(string fileName, string password)
		{
			this.fileName = fileName;
			// A null or empty password falls back to the same default as the one-argument
			// constructor.
			if (string.IsNullOrEmpty(password))
			{
				this.password = DefaultPassword;
			}
			else
			{
				this.password = password;
			}
			this.tableNames = new System.Collections.Specialized.StringCollection();
			this.isOpen = false;
		}

		/// <summary>
		/// Shared by all instances: the first open that reaches the counter step gets 1, the next
		/// gets 2, and so on.
		/// </summary>
		private static int groupCounter = 1;

		public string S
		{
			get
			{
				// For example, groupNumber 3 gives "Group3".
				return "Group" + this.groupNumber;
			}
		}

		public string XK
		{
			get
			{
				return this.fileName;
			}
		}

		private string DefaultPassword
		{
			get
			{
				return "DATABASE_PASSWORD_PLACEHOLDER";
			}
		}

		/// <summary>
		/// The three shorter overloads forward to EK(bool, OGR), using NGR.IK when no user type is
		/// given and false for defaultUser.
		/// </summary>
		public void EK()
		{
			this.EK(false, NGR.IK);
		}

		public void EK(bool defaultUser)
		{
			this.EK(defaultUser, NGR.IK);
		}

		public void EK(OGR userType)
		{
			this.EK(false, userType);
		}

		/// <summary>
		/// Only creates the file: an existing file is refused before anything is opened. The open
		/// runs with creating true so it skips reading DTINFO, because that table is only made
		/// here.
		/// </summary>
		public void EK(bool defaultUser, OGR userType)
		{
			if (System.IO.File.Exists(this.fileName))
			{
				throw new System.IO.IOException("File already exists");
			}
			this.OpenDatabase(true);
			// TaxTableIndex and MinEngVersion are not set by the insert below, so they take their
			// column defaults (0 and NULL).
			string cmdText = "CREATE TABLE DTINFO ( \r\n                            CreationDate CHAR(50),\r\n                            XType        INTEGER DEFAULT 3,\r\n                            UserID       INTEGER NOT NULL,\r\n                            TaxTableIndex   INTEGER DEFAULT 0,\r\n                            CustomName   CHAR(30),\r\n                            VersionAdded CHAR(30),\r\n                            MinEngVersion CHAR(30)\r\n                          )";
			System.Data.Common.DbCommand dbCommand;
			try
			{
				dbCommand = this.connection.FK();
				try
				{
					dbCommand.CommandText = cmdText;
					dbCommand.ExecuteNonQuery();
					// The user type is appended as a number; for example, a type value of 2 gives
					// DSB.ZJ + "UserID2". This text goes into the XType slot of the insert without
					// quotes.
					string userText = DSB.ZJ + "UserID" + System.Convert.ToString((int)userType);
					if (defaultUser)
					{
						// defaultUser overrides the userType argument with 3.
						userText = DSB.ZJ + "UserID" + System.Convert.ToString(3);
					}
					string versionText = "\"" + RMR.B + "\"";
					// The placeholders map in order to CreationDate, XType, UserID, CustomName and
					// VersionAdded. Only the date and the version text are wrapped in quotes here.
					// The date uses the current culture's short format.
					string commandText = string.Format("insert into DTINFO \r\n                      (CreationDate, XType, UserID, CustomName, VersionAdded) \r\n                       values \r\n                      (\"{0}\", {1}, {2}, {3}, {4})", new object[]
					{
						System.DateTime.Now.ToShortDateString(),
						userText,
						FGR.K,
						FGR.Z,
						versionText
					});
					dbCommand.CommandText = commandText;
					dbCommand.ExecuteNonQuery();
				}
				finally
				{
					// The command is disposed even when the insert fails; the connection stays
					// open either way.
					if (dbCommand != null)
					{
						((System.IDisposable)dbCommand).Dispose();
					}
				}
			}
			catch (System.Data.SQLite.SQLiteException ex)
			{
				// The IOException from the existence check is thrown before this try, so it
				// reaches the caller unchanged.
				string message = ex.Message;
				message = message.Replace("DatabaseCommonInterf.", "");
				throw new System.Exception(message);
			}
		}

		/// <summary>
		/// Opens an existing file and reads its DTINFO header; a missing file raises an IOException
		/// naming the path.
		/// </summary>
		public void KK()
		{
			if (!System.IO.File.Exists(this.fileName))
			{
				throw new System.IO.IOException("File '" + this.fileName + "' does not exist");
			}
			this.OpenDatabase(false);
		}

		/// <summary>
		/// Shared by EK and KK. It opens the connection, caches every table name (DTINFO included),
		/// then either reads the header row or stamps today's date as the creation date.
		/// </summary>
		private void OpenDatabase(bool creating)
		{
			if (this.isOpen)
			{
				return;
			}
			try
			{
				this.connection = new KZ();
				// For example, file "a.db" gives "Data Source=a.db;Password=" followed by the
				// password.
				this.connection.ConnectionString = "Data Source=" + this.fileName + ";Password=" + this.password;
				this.connection.Open();
				// isOpen is set right after Open, before the schema and DTINFO reads, so an error
				// in those reads still leaves the instance marked open.
				this.isOpen = true;
				DataTable schema = this.connection.GetSchema("Tables");
				if (schema != null)
				{
					foreach (DataRow dataRow in schema.Rows)
					{
						string tableName = (string)dataRow["TABLE_NAME"];
						this.tableNames.Add(tableName);
					}
				}
				if (!creating)
				{
					// Only the first row is read, and only its first four columns are stored.
					string commandText = "SELECT CreationDate, XType, UserID, TaxTableIndex, CustomName, VersionAdded FROM DTINFO";
					FZ command = new FZ(commandText, this.connection);
					UZ reader = command.BK();
					// An empty or missing header result returns before groupNumber is assigned, so
					// S stays "Group0".
					if (reader == null || !reader.HasRows)
					{
						return;
					}
					if (reader.Read())
					{
						this.creationDate = reader.GetString(0);
						this.xType = reader.GetString(1);
						this.userId = reader.GetInt32(2);
						this.taxTableIndex = reader.GetInt32(3);
					}
				}
				else
				{
					// When creating, only the date is set here; xType, userId and taxTableIndex
					// keep their defaults even though EK writes them to the file.
					this.creationDate = System.DateTime.Now.ToShortDateString();
				}
				// Post-increment: this instance takes the current counter value and the counter
				// moves on by one.
				this.groupNumber = QGR.groupCounter++;
			}
			catch (System.Data.SQLite.SQLiteException ex)
			{
				// A not-a-database error is turned into a message about another process. All other
				// errors keep their text without the prefix. The original exception is not
				// attached, so only the message survives.
				if (ex.ErrorCode == XB.NotADb)
				{
					throw new System.Exception("\r\nCannot open database\r\nPossible cause - another process: \r\n- is accessing the database\r\n- has crashed\r\n");
				}
				throw new System.Exception(ex.Message.Replace("DatabaseCommonInterf.", ""));
			}
			catch (System.Exception ex)
			{
				throw new System.Exception(ex.Message.Replace("DatabaseCommonInterf.", ""));
			}
		}

		/// <summary>
		/// Does nothing without a connection object. When the instance is not marked open, it opens
		/// the connection only for the switch and closes it again.
		/// </summary>
		public void CK(string databaseName)
		{
			if (this.connection != null)
			{
				bool opened = false;
				if (!this.isOpen)
				{
					this.connection.Open();
					opened = true;
				}
				this.connection.ChangeDatabase(databaseName);
				if (opened)
				{
					this.connection.Close();
				}
			}
		}

		public void QK()
		{
			// Runs only while open, so a second call does nothing. Clearing connection and isOpen
			// lets EK or KK open again.
			if (this.connection != null && this.isOpen)
			{
				this.connection.Close();
				this.connection.Dispose();
				this.connection = null;
				this.isOpen = false;
				System.GC.Collect();
			}
		}

		/// <summary>
		/// Returns the users in XUserNames, filtered to one Code when code is given. Group rights
		/// from XUserGroups are added when that table exists. Any exception is swallowed, so the
		/// caller gets whatever users were collected up to that point, possibly none.
		/// </summary>
		public System.Collections.Generic.List<RGR> ZK(string code)
		{
			System.Collections.Generic.List<RGR> list = new System.Collections.Generic.List<RGR>();
			// No cached tables means the file was never opened, so an empty list is returned
			// without touching the connection.
			if (this.tableNames.Count == 0)
			{
				return list;
			}
			try
			{
				if (this.connection.State == ConnectionState.Closed)
				{
					this.connection.Open();
				}
				string text = "SELECT UserName, Comment, Code, VersionRead, VersionReadWrite FROM XUserNames ";
				// A null or empty code means no WHERE clause; otherwise the single "?" is bound to
				// the Code parameter.
				bool hasCode = code != null && code.Length != 0;
				if (hasCode)
				{
					text = text + " WHERE Code= ?";
				}
				FZ command = new FZ(text, this.connection);
				if (hasCode)
				{
					OB codeParam = new OB(System.Data.DbType.String, 0, "Code");
					codeParam.Value = code;
					command.XK.Q(codeParam);
				}
				UZ reader = command.BK();
				if (reader == null)
				{
					return list;
				}
				while (reader.Read())
				{
					// NULL columns fall back to "", "", 0 and "0.0", and the read-write version
					// falls back to "".
					string userName = "";
					if (!reader.IsDBNull(0))
					{
						userName = reader.GetString(0);
					}
					string comment = "";
					if (!reader.IsDBNull(1))
					{
						comment = reader.GetString(1);
					}
					int userCode = 0;
					if (!reader.IsDBNull(2))
					{
						userCode = reader.GetInt32(2);
					}
					string versionRead = "0.0";
					if (!reader.IsDBNull(3))
					{
						versionRead = reader.GetString(3);
					}
					string versionReadWrite = "";
					if (!reader.IsDBNull(4))
					{
						versionReadWrite = reader.GetString(4);
					}
					RGR user = new RGR(userName, comment, userCode, versionRead, this);
					user.Q = versionReadWrite;
					list.Add(user);
				}
				reader.Close();
				reader.Dispose();
				command.Dispose();
				// Each group row copies its Read, Delete and Write text to every listed user whose
				// D equals that Code. When two group rows share a Code, the later one wins.
				if (this.tableNames.Contains("XUserGroups"))
				{
					command = new FZ("SELECT Code, Read, Delete, Write FROM XUserGroups ", this.connection);
					reader = command.BK();
					if (reader == null)
					{
						return list;
					}
					while (reader.Read())
					{
						int groupCode = reader.GetInt32(0);
						string readRights = "";
						string deleteRights = "";
						string writeRights = "";
						if (!reader.IsDBNull(1))
						{
							readRights = reader.GetString(1);
						}
						if (!reader.IsDBNull(2))
						{
							deleteRights = reader.GetString(2);
						}
						if (!reader.IsDBNull(3))
						{
							writeRights = reader.GetString(3);
						}
						foreach (RGR entry in list)
						{
							if (entry.D == groupCode)
							{
								entry.C = readRights;
								entry.R = deleteRights;
								entry.N = writeRights;
							}
						}
					}
					reader.Dispose();
					command.Dispose();
				}
			}
			catch (System.Exception)
			{
			}
			return list;
		}

		/// <summary>
		/// Ignores the name and returns 1 for every input.
		/// </summary>
		public int GK(string name)
		{
			return 1;
		}

		/// <summary>
		/// Creates a table whose columns mirror the DataTable. String becomes VARCHAR(1024), Int32
		/// becomes INTEGER and Double becomes DOUBLE, each with a default; other types get no type.
		/// The table must have a TaxIndex column, because the key constraint names it.
		/// </summary>
		public void RK(System.Data.DataTable table)
		{
			// A cached name means the table exists, so nothing is sent.
			if (this.tableNames.Contains(table.TableName))
			{
				return;
			}
			string text = "CREATE TABLE " + table.TableName + "(\r\n";
			foreach (System.Data.DataColumn dataColumn in table.Columns)
			{
				text = text + dataColumn.ColumnName + " ";
				string name = dataColumn.DataType.Name;
				if (name == "String")
				{
					text += "VARCHAR(1024) DEFAULT \"\",\r\n";
				}
				else if (name == "Int32")
				{
					text += "INTEGER DEFAULT 0,\r\n";
				}
				else if (name == "Double")
				{
					text += "DOUBLE DEFAULT 0.0,\r\n";
				}
				else
				{
					// Every column line ends with a comma, so the constraint clause that follows
					// closes the list. For example, TaxIndex (Int32) and Name (String) give
					// "TaxIndex INTEGER DEFAULT 0," then "Name VARCHAR(1024) DEFAULT "","" and
					// then the constraint.
					text += ",\r\n";
				}
			}
			// With a UserID column the key on TaxIndex is plain; without one it uses
			// AUTOINCREMENT.
			if (table.Columns.Contains("UserID"))
			{
				text += "CONSTRAINT PKEY_TAXINDEX PRIMARY KEY (TaxIndex)\r\n);";
			}
			else
			{
				text += " CONSTRAINT PKEY_TAXINDEX PRIMARY KEY (TaxIndex AUTOINCREMENT)\r\n);";
			}
			try
			{
				System.Data.Common.DbCommand dbCommand = this.connection.FK();
				try
				{
					dbCommand.CommandText = text;
					dbCommand.ExecuteNonQuery();
					// The name is cached only after the create succeeds, so a failed create can be
					// attempted again.
					this.tableNames.Add(table.TableName);
					dbCommand.Dispose();
				}
				finally
				{
					if (dbCommand != null)
					{
						((System.IDisposable)dbCommand).Dispose();
					}
				}
			}
			catch (System.Data.SQLite.SQLiteException ex)
			{
				string message = ex.Message;
				message = message.Replace("DatabaseCommonInterf.", "");
				throw new System.Exception(message);
			}
		}

		/// <summary>
		/// Creates a fixed three-column table (TaxIndex, GroupCode, Comment) unless the name is
		/// already cached.
		/// </summary>
		public void RK(string tableName)
		{
			if (this.tableNames.Contains(tableName))
			{
				return;
			}
			string text = "CREATE TABLE " + tableName + "(\r\nTaxIndex INTEGER DEFAULT 0,\r\nGroupCode INTEGER DEFAULT 0,\r\nComment VARCHAR(1024))";
			try
			{
				using (System.Data.Common.DbCommand dbCommand = this.connection.FK())
				{
					dbCommand.CommandText = text;
					dbCommand.ExecuteNonQuery();
					this.tableNames.Add(tableName);
					dbCommand.Dispose();
				}
			}
			catch (System.Data.SQLite.SQLiteException ex)
			{
				string message = ex.Message;
				message = message.Replace("DatabaseCommonInterf.", "");
				throw new System.Exception(message);
			}
		}

		/// <summary>
		/// Open interval around target: with target 0, 0.000009 counts as equal but 0.00001 does
		/// not.
		/// </summary>
		private bool IsNearlyEqual(double value, double target)
		{
			return value > target - 1E-05 && value < target + 1E-05;
		}

		/// <summary>
		/// Updates one stored row per non-empty column, matched by TaxIndex and ColumnName. The
		/// TaxIndex and UserID columns themselves are not written. Values treated as empty are
		/// skipped: a double within 1E-05 of zero, an integer equal to 0, or a string of length 0.
		/// Any update that does not change exactly one row throws, so a missing row is an error
		/// here. A constraint error sets duplicate instead of throwing.
		/// </summary>
		public void DK(string tableName, System.Data.DataRow row, out bool duplicate)
		{
			try
			{
				duplicate = false;
				System.Data.DataTable table = row.Table;
				// Without a TaxIndex column nothing is written and duplicate stays false.
				if (!table.Columns.Contains("TaxIndex"))
				{
					return;
				}
				string cmdText = "UPDATE " + tableName + " SET ColumnName = @ColumnName, ColType=@ColType, ColInt = @ColInt,\r\n                         ColDouble=@ColDouble, ColString=@ColString WHERE TaxIndex=@TaxIndex AND ColumnName=@ColumnName";
				FZ command = this.connection.FK();
				command.CommandText = cmdText;
				OB taxIndexParam = new OB(System.Data.DbType.Int32, 0, "TaxIndex");
				// The cast needs TaxIndex to hold a boxed Int32.
				taxIndexParam.Value = (int)row["TaxIndex"];
				command.XK.Q(taxIndexParam);
				OB columnNameParam = new OB(System.Data.DbType.String, 0, "ColumnName");
				command.XK.Q(columnNameParam);
				OB userIdParam = new OB(System.Data.DbType.Int32, 0, "UserID");
				if (table.Columns.Contains("UserID"))
				{
					if (row.IsNull("UserID"))
					{
						userIdParam.Value = 0;
					}
					else
					{
						userIdParam.Value = (int)row["UserID"];
					}
				}
				else
				{
					userIdParam.Value = 0;
				}
				command.XK.Q(userIdParam);
				OB colTypeParam = new OB(System.Data.DbType.Int32, 0, "ColType");
				command.XK.Q(colTypeParam);
				OB colIntParam = new OB(System.Data.DbType.Int32, 0, "ColInt");
				command.XK.Q(colIntParam);
				OB colDoubleParam = new OB(System.Data.DbType.Double, 0, "ColDouble");
				command.XK.Q(colDoubleParam);
				OB colStringParam = new OB(System.Data.DbType.String, 0, "ColString");
				command.XK.Q(colStringParam);
				foreach (System.Data.DataColumn dataColumn in table.Columns)
				{
					if (!row.IsNull(dataColumn.Ordinal))
					{
						if (!dataColumn.ColumnName.Equals("TaxIndex"))
						{
							if (!dataColumn.ColumnName.Equals("UserID"))
							{
								columnNameParam.Value = dataColumn.ColumnName;
								// Types are chosen by full type name: Int16, Int32 and Int64 are
								// stored as integers, and every other non-double type is stored as
								// its ToString text.
								if (dataColumn.DataType.ToString().Equals("System.Double"))
								{
									colTypeParam.Value = DGR.Z;
									if (this.IsNearlyEqual((double)row[dataColumn.Ordinal], 0.0))
									{
										continue;
									}
									// The parameters are reused for every column, so the two value
									// slots that do not apply are reset to DBNull. Without this, a
									// previous column's value would be written alongside.
									colDoubleParam.Value = row[dataColumn.Ordinal];
									colIntParam.Value = System.DBNull.Value;
									colStringParam.Value = System.DBNull.Value;
								}
								else if (dataColumn.DataType.ToString().Equals("System.Int32") || dataColumn.DataType.ToString().Equals("System.Int64") || dataColumn.DataType.ToString().Equals("System.Int16"))
								{
									colTypeParam.Value = DGR.K;
									if (System.Convert.ToInt64(row[dataColumn.Ordinal]) == 0)
									{
										continue;
									}
									colIntParam.Value = row[dataColumn.Ordinal];
									colDoubleParam.Value = System.DBNull.Value;
									colStringParam.Value = System.DBNull.Value;
								}
								else
								{
									colTypeParam.Value = DGR.B;
									if (row[dataColumn.Ordinal].ToString().Length == 0)
									{
										continue;
									}
									colStringParam.Value = row[dataColumn.Ordinal];
									colIntParam.Value = System.DBNull.Value;
									colDoubleParam.Value = System.DBNull.Value;
								}
								int result = command.ExecuteNonQuery();
								if (result != 1)
								{
									throw new System.Exception("Cannot update record in " + table.TableName + " table");
								}
							}
						}
					}
				}
				command.Dispose();
			}
			catch (System.Data.SQLite.SQLiteException ex)
			{
				string text = ex.Message;
				if (ex.ErrorCode == XB.Constraint)
				{
					duplicate = true;
					return;
				}
				text = text.Replace("DatabaseCommonInterf.", "");
				throw new System.Exception(text);
			}
		}

		/// <summary>
		/// N, L, U and V expose the header values read by OpenDatabase, or their defaults when no
		/// header was read.
		/// </summary>
		public string N
		{
			get
			{
				return this.creationDate;
			}
		}

		public string L
		{
			get
			{
				return this.xType;
			}
		}

		public int U
		{
			get
			{
				return this.userId;
			}
		}

		public int V
		{
			get
			{
				return this.taxTableIndex;
			}
		}

		public void BK(System.Data.DataTable table, int taxIndex)
		{
			this.BK(table.TableName, taxIndex, table);
		}

		/// <summary>
		/// Appends to table every stored row with the given TaxIndex. For example, "T" and 5 give
		/// "SELECT * FROM T WHERE TaxIndex = 5". Result columns the DataTable lacks are ignored,
		/// and NULL values leave the new row's column at its default.
		/// </summary>
		public void BK(string tableName, int taxIndex, System.Data.DataTable table)
		{
			string cmdText = string.Concat(new object[]
			{
				"SELECT * FROM ",
				tableName,
				" WHERE TaxIndex = ",
				taxIndex
			});
			FZ command = new FZ(cmdText, this.connection);
			UZ reader = command.BK();
			if (reader == null || !reader.HasRows)
			{
				return;
			}
			while (reader.Read())
			{
				System.Data.DataRow dataRow = table.NewRow();
				for (int i = 0; i < reader.FieldCount; i++)
				{
					string name = reader.GetName(i);
					if (table.Columns.Contains(name))
					{
						if (!reader.IsDBNull(i))
						{
							dataRow[name] = reader.GetValue(i);
						}
					}
				}
				table.Rows.Add(dataRow);
			}
			reader.Close();
			reader.Dispose();
			command.Dispose();
		}

		/// <summary>
		/// Inserts the row with one positional "?" per column, in column order. For example,
		/// columns TaxIndex and Name give "INSERT INTO T (TaxIndex, Name) VALUES(?, ?);".
		/// </summary>
		public void DK(System.Data.DataRow row)
		{
			try
			{
				System.Data.DataTable table = row.Table;
				string text = "INSERT INTO " + table.TableName + " (";
				string values = " VALUES(";
				foreach (System.Data.DataColumn dataColumn in table.Columns)
				{
					text = text + dataColumn.ColumnName + ", ";
					values += "?, ";
				}
				// TrimEnd removes the trailing ", " left by the loops.
				values = values.TrimEnd(new char[]
				{
					',',
					' '
				});
				text = text.TrimEnd(new char[]
				{
					',',
					' '
				});
				text += values;
				text += ");";
				FZ command = this.connection.FK();
				command.CommandText = text;
				// Parameters are added in the same column order as the placeholders, since "?"
				// binds by position. Int32 and Double keep their types; everything else is sent as
				// String.
				foreach (System.Data.DataColumn dataColumn in table.Columns)
				{
					System.Data.DbType dbType = System.Data.DbType.String;
					if (dataColumn.DataType.ToString().Equals("System.Int32"))
					{
						dbType = System.Data.DbType.Int32;
					}
					else if (dataColumn.DataType.ToString().Equals("System.Double"))
					{
						dbType = System.Data.DbType.Double;
					}
					OB parameter = new OB(dbType, 0, dataColumn.ColumnName);
					if (!row.IsNull(dataColumn.Ordinal))
					{
						parameter.Value = row[dataColumn.Ordinal];
					}
					command.XK.Q(parameter);
				}
				int result = command.ExecuteNonQuery();
				command.Dispose();
				if (result != 1)
				{
					throw new System.Exception("Cannot update record in " + table.TableName + " table");
				}
			}
			catch (System.Data.SQLite.SQLiteException ex)
			{
				string message = ex.Message;
				// A UNIQUE constraint failure is swallowed, so inserting a row that already exists
				// does nothing. Every other SQLite error is rethrown.
				if (!message.Contains("UNIQUE constraint failed"))
				{
					message = message.Replace("DatabaseCommonInterf.", "");
					throw new System.Exception(message);
				}
			}
		}

		/// <summary>
		/// Updates the row that matches TaxIndex, and UserID when that column exists, setting every
		/// other column. When nothing is updated and no row with that TaxIndex exists, the row is
		/// inserted through DK(DataRow).
		/// </summary>
		public void FK(System.Data.DataRow row)
		{
			try
			{
				System.Data.DataTable table = row.Table;
				bool hasUserId = table.Columns.Contains("UserID");
				string text = "UPDATE " + table.TableName + " SET ";
				foreach (System.Data.DataColumn dataColumn in table.Columns)
				{
					if (!dataColumn.ColumnName.Equals("TaxIndex"))
					{
						if (!dataColumn.ColumnName.Equals("UserID"))
						{
							// For example, columns TaxIndex, UserID and Amount give "UPDATE T SET
							// Amount = ? WHERE TaxIndex= ? AND UserID = ?".
							text = text + dataColumn.ColumnName + " = ?, ";
						}
					}
				}
				text = text.TrimEnd(new char[]
				{
					',',
					' '
				});
				text += " WHERE TaxIndex= ?";
				if (hasUserId)
				{
					text += " AND UserID = ?";
				}
				FZ command = this.connection.FK();
				command.CommandText = text;
				// The binding order must match the text: SET columns in table order, then
				// TaxIndex, then UserID. A null UserID binds as 0.
				foreach (System.Data.DataColumn dataColumn in table.Columns)
				{
					if (!dataColumn.ColumnName.Equals("TaxIndex"))
					{
						if (!dataColumn.ColumnName.Equals("UserID"))
						{
							System.Data.DbType dbType = System.Data.DbType.String;
							if (dataColumn.DataType.ToString().Equals("System.Int32"))
							{
								dbType = System.Data.DbType.Int32;
							}
							else if (dataColumn.DataType.ToString().Equals("System.Double"))
							{
								dbType = System.Data.DbType.Double;
							}
							OB parameter = new OB(dbType, 0, dataColumn.ColumnName);
							if (!row.IsNull(dataColumn.Ordinal))
							{
								parameter.Value = row[dataColumn.Ordinal];
							}
							else
							{
								parameter.Value = System.DBNull.Value;
							}
							command.XK.Q(parameter);
						}
					}
				}
				OB taxIndexParam = new OB(System.Data.DbType.Int32, 0, "TaxIndex");
				taxIndexParam.Value = row["TaxIndex"];
				command.XK.Q(taxIndexParam);
				if (hasUserId)
				{
					OB userIdParam = new OB(System.Data.DbType.Int32, 0, "UserID");
					if (row.IsNull("UserID"))
					{
						userIdParam.Value = 0;
					}
					else
					{
						userIdParam.Value = (int)row["UserID"];
					}
					command.XK.Q(userIdParam);
				}
				int result = command.ExecuteNonQuery();
				command.Dispose();
				if (result != 1)
				{
					// This existence check uses TaxIndex only. A row that exists under another
					// UserID, or a result above one, therefore ends in the exception instead of an
					// insert.
					string commandText = string.Concat(new object[]
					{
						"SELECT TaxIndex FROM ",
						table.TableName,
						" WHERE TaxIndex = ",
						row["TaxIndex"]
					});
					FZ selectCommand = new FZ(commandText, this.connection);
					UZ reader = selectCommand.BK();
					if (reader == null || !reader.HasRows)
					{
						if (reader != null)
						{
							reader.Close();
						}
						this.DK(row);
					}
					else
					{
						if (reader != null)
						{
							reader.Close();
						}
						throw new System.Exception("Cannot update record in " + table.TableName + " table");
					}
				}
			}
			catch (System.Data.SQLite.SQLiteException ex)
			{
				string message = ex.Message;
				message = message.Replace("DatabaseCommonInterf.", "");
				// A NOT NULL failure gets an extra line asking the user to upgrade the
				// installation.
				if (message.Contains("NOT NULL constraint failed:"))
				{
					message += "\n\n";
					message += "Please contact Example Tax Software to upgrade your tax engine installation";
				}
				throw new System.Exception(message);
			}
		}

		/// <summary>
		/// Writes each column except TaxIndex and UserID as its own stored row. Null or empty
		/// values (zero within 1E-05, integer 0, empty string) delete that column's row. Other
		/// values update the row and insert it when nothing matched. Unlike the DK overload with
		/// the same parameters, empty values are removed and missing rows are added.
		/// </summary>
		public void FK(string tableName, System.Data.DataRow row)
		{
			try
			{
				System.Data.DataTable table = row.Table;
				if (!table.Columns.Contains("TaxIndex"))
				{
					return;
				}
				string cmdText = "UPDATE " + tableName + " SET ColumnName = @ColumnName, ColType=@ColType, ColInt = @ColInt,\r\n                         ColDouble=@ColDouble, ColString=@ColString WHERE TaxIndex=@TaxIndex AND ColumnName=@ColumnName";
				FZ updateCommand = this.connection.FK();
				OB taxIndexParam = new OB(System.Data.DbType.Int32, 0, "TaxIndex");
				taxIndexParam.Value = (int)row["TaxIndex"];
				OB columnNameParam = new OB(System.Data.DbType.String, 0, "ColumnName");
				OB userIdParam = new OB(System.Data.DbType.Int32, 0, "UserID");
				if (table.Columns.Contains("UserID"))
				{
					if (row.IsNull("UserID"))
					{
						userIdParam.Value = 0;
					}
					else
					{
						userIdParam.Value = (int)row["UserID"];
					}
				}
				else
				{
					userIdParam.Value = 0;
				}
				OB colTypeParam = new OB(System.Data.DbType.Int32, 0, "ColType");
				OB colIntParam = new OB(System.Data.DbType.Int32, 0, "ColInt");
				OB colDoubleParam = new OB(System.Data.DbType.Double, 0, "ColDouble");
				OB colStringParam = new OB(System.Data.DbType.String, 0, "ColString");
				// The delete, update and insert commands share the same parameter objects. Their
				// values are set per column just before each command runs.
				FZ emptyValueCommand = this.connection.FK();
				emptyValueCommand.CommandText = "DELETE FROM " + tableName + " WHERE TaxIndex = ? AND ColumnName = ?";
				emptyValueCommand.XK.Clear();
				emptyValueCommand.XK.Q(taxIndexParam);
				emptyValueCommand.XK.Q(columnNameParam);
				emptyValueCommand.XK.Q(userIdParam);
				foreach (System.Data.DataColumn dataColumn in table.Columns)
				{
					if (!dataColumn.ColumnName.Equals("TaxIndex"))
					{
						if (!dataColumn.ColumnName.Equals("UserID"))
						{
							// For example, TaxIndex 7 with Amount 0.0 and Name "Bob" deletes the
							// Amount row for 7 and updates or inserts Name with ColString "Bob".
							columnNameParam.Value = dataColumn.ColumnName;
							if (row.IsNull(dataColumn.Ordinal))
							{
								emptyValueCommand.ExecuteNonQuery();
							}
							else
							{
								if (dataColumn.DataType.ToString().Equals("System.Double"))
								{
									colTypeParam.Value = DGR.Z;
									if (this.IsNearlyEqual((double)row[dataColumn.Ordinal], 0.0))
									{
										emptyValueCommand.ExecuteNonQuery();
										continue;
									}
									colDoubleParam.Value = row[dataColumn.Ordinal];
									colIntParam.Value = System.DBNull.Value;
									colStringParam.Value = System.DBNull.Value;
								}
								else if (dataColumn.DataType.ToString().Equals("System.Int32") || dataColumn.DataType.ToString().Equals("System.Int64") || dataColumn.DataType.ToString().Equals("System.Int16"))
								{
									colTypeParam.Value = DGR.K;
									if (System.Convert.ToInt64(row[dataColumn.Ordinal]) == 0)
									{
										emptyValueCommand.ExecuteNonQuery();
										continue;
									}
									colIntParam.Value = row[dataColumn.Ordinal];
									colDoubleParam.Value = System.DBNull.Value;
									colStringParam.Value = System.DBNull.Value;
								}
								else
								{
									colTypeParam.Value = DGR.B;
									if (row[dataColumn.Ordinal].ToString().Length == 0)
									{
										emptyValueCommand.ExecuteNonQuery();
										continue;
									}
									colStringParam.Value = row[dataColumn.Ordinal];
									colIntParam.Value = System.DBNull.Value;
									colDoubleParam.Value = System.DBNull.Value;
								}
								// The text and parameter list are set again on every column,
								// because the insert path below replaces both.
								updateCommand.CommandText = cmdText;
								updateCommand.XK.Clear();
								updateCommand.XK.Q(colTypeParam);
								updateCommand.XK.Q(colIntParam);
								updateCommand.XK.Q(colDoubleParam);
								updateCommand.XK.Q(colStringParam);
								updateCommand.XK.Q(taxIndexParam);
								updateCommand.XK.Q(columnNameParam);
								updateCommand.XK.Q(userIdParam);
								int result = updateCommand.ExecuteNonQuery();
								// When no row changed, the same parameter objects are bound again
								// and the value is inserted as a new row. A failed insert
								// throws.
								if (result != 1)
								{
									updateCommand.CommandText = "INSERT INTO " + tableName + " (TaxIndex, ColumnName, ColType, ColInt, ColDouble, ColString) VALUES (@TaxIndex, @ColumnName, @ColType, @ColInt, @ColDouble, @ColString)";
									updateCommand.XK.Clear();
									updateCommand.XK.Q(taxIndexParam);
									updateCommand.XK.Q(columnNameParam);
									updateCommand.XK.Q(userIdParam);
									updateCommand.XK.Q(colTypeParam);
									updateCommand.XK.Q(colIntParam);
									updateCommand.XK.Q(colDoubleParam);
									updateCommand.XK.Q(colStringParam);
									result = updateCommand.ExecuteNonQuery();
									if (result != 1)
									{
										throw new System.Exception("Cannot update record in " + table.TableName + " table");
									}
								}
							}
						}
					}
				}
				if (updateCommand != null)
				{
					updateCommand.Dispose();
				}
				if (emptyValueCommand != null)
				{
					emptyValueCommand.Dispose();
				}
			}
			catch (System.Data.SQLite.SQLiteException ex)
			{
				string text = ex.Message;
				text = text.Replace("DatabaseCommonInterf.", "");
				throw new System.Exception(text);
			}
		}

		/// <summary>
		/// Deletes the stored row for every column name except TaxIndex and UserID under this
		/// TaxIndex, whatever the row's values, issuing one DELETE per column. SQLite errors are
		/// not caught here, so they keep their original type.
		/// </summary>
		public void YK(string tableName, System.Data.DataRow row)
		{
			System.Data.DataTable table = row.Table;
			FZ command = this.connection.FK();
			command.CommandText = "DELETE FROM " + tableName + " WHERE TaxIndex = ? AND ColumnName = ?";
			OB taxIndexParam = new OB(System.Data.DbType.Int32, 0, "TaxIndex");
			taxIndexParam.Value = (int)row["TaxIndex"];
			OB columnNameParam = new OB(System.Data.DbType.String, 0, "ColumnName");
			OB userIdParam = new OB(System.Data.DbType.Int32, 0, "UserID");
			if (table.Columns.Contains("UserID"))
			{
				if (row.IsNull("UserID"))
				{
					userIdParam.Value = 0;
				}
				else
				{
					userIdParam.Value = (int)row["UserID"];
				}
			}
			else
			{
				userIdParam.Value = 0;
			}
			command.XK.Q(taxIndexParam);
			command.XK.Q(columnNameParam);
			command.XK.Q(userIdParam);
			foreach (System.Data.DataColumn dataColumn in table.Columns)
			{
				if (!dataColumn.ColumnName.Equals("TaxIndex"))
				{
					if (!dataColumn.ColumnName.Equals("UserID"))
					{
						columnNameParam.Value = dataColumn.ColumnName;
						command.ExecuteNonQuery();
					}
				}
			}
			if (command != null)
			{
				command.Dispose();
			}
		}

		/// <summary>
		/// Deletes the rows that match TaxIndex and, when the table has a UserID column, that
		/// UserID too; a null UserID matches 0.
		/// </summary>
		public void YK(System.Data.DataRow row)
		{
			System.Data.DataTable table = row.Table;
			FZ command = this.connection.FK();
			command.CommandText = "DELETE FROM " + table.TableName + " WHERE TaxIndex= ?";
			bool hasUserId = table.Columns.Contains("UserID");
			if (hasUserId)
			{
				command.CommandText += " AND UserID = ?";
			}
			OB taxIndexParam = new OB(System.Data.DbType.Int32, 0, "TaxIndex");
			taxIndexParam.Value = (int)row["TaxIndex"];
			command.XK.Q(taxIndexParam);
			if (hasUserId)
			{
				OB userIdParam = new OB(System.Data.DbType.Int32, 0, "UserID");
				if (table.Columns.Contains("UserID"))
				{
					if (row.IsNull("UserID"))
					{
						userIdParam.Value = 0;
					}
					else
					{
						userIdParam.Value = (int)row["UserID"];
					}
				}
				else
				{
					userIdParam.Value = 0;
				}
				command.XK.Q(userIdParam);
			}
			command.ExecuteNonQuery();
			command.Dispose();
		}

		/// <summary>
		/// Runs a TaxIndex-filtered SELECT on every cached table except DTINFO, reusing one command
		/// and parameter. Nothing is read from the results or returned.
		/// </summary>
		public void WK(int taxIndex)
		{
			FZ command = this.connection.FK();
			OB taxIndexParam = new OB(System.Data.DbType.Int32, 0, "TaxIndex");
			taxIndexParam.Value = taxIndex;
			command.XK.Q(taxIndexParam);
			foreach (string tableName in this.tableNames)
			{
				if (!tableName.Equals("DTINFO"))
				{
					command.CommandText = "SELECT * FROM " + tableName + " WHERE TaxIndex= ?";
					command.ExecuteNonQuery();
				}
			}
			command.Dispose();
		}
	}
}
