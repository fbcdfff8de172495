using System;
using Mono.Data.Sqlite;

namespace A {
   /// <summary>
   /// A return file: the store (DLM) in an SQLite file, encrypted when it has a password (through
   /// libsqlcipher, see Mono.Data.Sqlite.dll.config beside the program).
   /// </summary>
   public partial class GLM : DLM {
      private readonly string path;
      private readonly string password;

      public GLM(string kE, string vM) {
         path = kE;
         UE = kE;
         password = vM ?? "";
      }

      public GLM(string kE) : this(kE, "") {
      }

      private string ConnectionString() {
         SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
         builder.DataSource = path;
         if (password.Length != 0) {
            builder.Password = password;
         }
         return builder.ConnectionString;
      }

      /// <summary>Creates the file (or opens it) with the tables of a return file, and leaves it open.</summary>
      public void HE() {
         Open(ConnectionString());
         using (SqliteCommand command = Connection().CreateCommand()) {
            command.CommandText = "CREATE TABLE IF NOT EXISTS Returns (Position INTEGER PRIMARY KEY, Number INTEGER NOT NULL UNIQUE);"
               + "CREATE TABLE IF NOT EXISTS Fields (Number INTEGER NOT NULL, FormName TEXT NOT NULL, FieldName TEXT NOT NULL, RowIndex INTEGER NOT NULL, Value TEXT)";
            command.ExecuteNonQuery();
         }
      }

      public void HE(bool p0) {
         HE();
      }

      /// <summary>
      /// Opens an existing file. A file that can't be read with the password given (none, or a
      /// wrong one) fails with the message the open path asks for a password on.
      /// </summary>
      public void YE() {
         try {
            Open(ConnectionString());
            using (SqliteCommand command = Connection().CreateCommand()) {
               command.CommandText = "SELECT count(*) FROM sqlite_master";
               command.ExecuteScalar();
            }
         } catch (SqliteException) {
            AE();
            throw new Exception(DO.M(233573));
         }
      }
   }
}
