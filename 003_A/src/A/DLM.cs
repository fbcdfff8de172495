using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

namespace A {
   /// <summary>
   /// A return store: the returns it holds (table Returns, by number) and every field of each
   /// (table Fields: form table, field column, row and value, as text). GLM is the store in an
   /// SQLite file; HRM.DM writes a return into it, JRM.ZY reads one back.
   /// </summary>
   public partial class DLM {
      private SqliteConnection connection;
      private string connectionString;

      /// <summary>The store's name: a return file's path (GLM).</summary>
      public string UE { get; set; } = "";

      /// <summary>
      /// The open connection; the store must have been opened once (GLM.HE or YE). A store closed
      /// since (AE) is opened again, as a coupled return that shares it still writes to it.
      /// </summary>
      internal SqliteConnection Connection() {
         if (connectionString == null) {
            throw new InvalidOperationException("The return store is not open.");
         }
         Open(connectionString);
         return connection;
      }

      /// <summary>Opens the connection with the given connection string (once).</summary>
      protected void Open(string connectionString) {
         if (connection == null) {
            connection = new SqliteConnection(connectionString);
            connection.Open();
            this.connectionString = connectionString;
         }
      }

      /// <summary>Closes the store.</summary>
      public void AE() {
         if (connection != null) {
            connection.Dispose();
            connection = null;
         }
      }

      private int Execute(string sql, params object[] values) {
         using (SqliteCommand command = Connection().CreateCommand()) {
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++) {
               command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return command.ExecuteNonQuery();
         }
      }

      /// <summary>Removes a return (by number) and its fields from the store.</summary>
      public void DE(int sin) {
         Execute("DELETE FROM Fields WHERE Number = @p0", sin);
         Execute("DELETE FROM Returns WHERE Number = @p0", sin);
      }

      /// <summary>The returns the store holds, in the order they were first written.</summary>
      public List<HLM> SE(string p0) {
         List<HLM> entries = new List<HLM>();
         using (SqliteCommand command = Connection().CreateCommand()) {
            command.CommandText = "SELECT Number FROM Returns ORDER BY Position";
            using (SqliteDataReader reader = command.ExecuteReader()) {
               while (reader.Read()) {
                  HLM entry = new HLM();
                  entry.C = Convert.ToInt32(reader.GetValue(0), CultureInfo.InvariantCulture);
                  entries.Add(entry);
               }
            }
         }
         return entries;
      }

      /// <summary>Writes every field of a return under its number, in place of what the store held for it.</summary>
      internal void Write(int number, DataSet data) {
         using (SqliteTransaction transaction = Connection().BeginTransaction()) {
            object position = null;
            using (SqliteCommand command = Connection().CreateCommand()) {
               command.CommandText = "SELECT Position FROM Returns WHERE Number = @p0";
               command.Parameters.AddWithValue("@p0", number);
               position = command.ExecuteScalar();
            }
            DE(number);
            if (position == null) {
               Execute("INSERT INTO Returns (Number) VALUES (@p0)", number);
            } else {
               Execute("INSERT INTO Returns (Position, Number) VALUES (@p0, @p1)", position, number);
            }
            foreach (DataTable table in data.Tables) {
               for (int row = 0; row < table.Rows.Count; row++) {
                  foreach (DataColumn column in table.Columns) {
                     object value = table.Rows[row][column];
                     if (value != DBNull.Value) {
                        Execute("INSERT INTO Fields (Number, FormName, FieldName, RowIndex, Value) VALUES (@p0, @p1, @p2, @p3, @p4)",
                           number, table.TableName, column.ColumnName, row, Convert.ToString(value, CultureInfo.InvariantCulture));
                     }
                  }
               }
            }
            transaction.Commit();
         }
      }

      /// <summary>Reads every field of the return with this number back into a return.</summary>
      internal void Read(int number, HRM taxReturn) {
         using (SqliteCommand command = Connection().CreateCommand()) {
            command.CommandText = "SELECT FormName, FieldName, RowIndex, Value FROM Fields WHERE Number = @p0";
            command.Parameters.AddWithValue("@p0", number);
            using (SqliteDataReader reader = command.ExecuteReader()) {
               while (reader.Read()) {
                  taxReturn.HP(reader.GetString(0), reader.GetString(1), Convert.ToInt32(reader.GetValue(2)), reader.GetString(3));
               }
            }
         }
      }
   }
}
