using System;
using Mono.Data.Sqlite;

namespace A {
   /// <summary>
   /// Checks that an open file is a return file: it holds the tables the store writes. This
   /// program writes one format; the kinds of older versions' files are not in the tree, so
   /// every kind is checked against it.
   /// </summary>
   public static partial class TLM {
      public static void A(A.GLM driver, A.FLM endUser) {
         using (SqliteCommand command = driver.Connection().CreateCommand()) {
            command.CommandText = "SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name IN (@p0, @p1)";
            command.Parameters.AddWithValue("@p0", "Returns");
            command.Parameters.AddWithValue("@p1", "Fields");
            if (Convert.ToInt32(command.ExecuteScalar()) != 2) {
               throw new Exception("Not a return file.");
            }
         }
      }
   }
}
