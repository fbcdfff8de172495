using System;

namespace A {
   /// <summary>
   /// Layouts of the slip and schedule tables: row 0 holds the English and French headings,
   /// every later row one field (English and French label, column, value kind). The layout rows
   /// are data of the tax year and are not part of this program; each table holds its heading
   /// row only, so the views that use them show an empty table.
   /// </summary>
   public static class TS {
      public static readonly string[,] U = Empty();
      public static readonly string[,] A = Empty();
      public static readonly string[,] S = Empty();
      public static readonly string[,] V = Empty();
      public static readonly string[,] C = Empty();
      public static readonly string[,] N = Empty();
      public static readonly string[,] W = Empty();
      public static readonly string[,] Q = Empty();
      public static readonly string[,] B = Empty();
      public static readonly string[,] R = Empty();
      public static readonly string[,] Z = Empty();
      public static readonly string[,] UE = Empty();
      public static readonly string[,] AE = Empty();
      public static readonly string[,] XE = Empty();
      public static readonly string[,] WE = Empty();
      public static readonly string[,] QE = Empty();
      public static readonly string[,] VE = Empty();
      public static readonly string[,] JE = Empty();
      public static readonly string[,] CE = Empty();
      public static readonly string[,] IE = Empty();
      public static readonly string[,] RE = Empty();
      public static readonly string[,] DE = Empty();
      public static readonly string[,] GE = Empty();
      public static readonly string[,] HE = Empty();
      public static readonly string[,] ZE = Empty();
      public static readonly string[,] KE = Empty();
      public static readonly string[,] NE = Empty();
      public static readonly string[,] TE = Empty();
      public static readonly string[,] SE = Empty();
      public static readonly string[,] K = Empty();
      public static readonly string[,] O = Empty();
      public static readonly string[,] D = Empty();
      public static readonly string[,] EE = Empty();
      public static readonly string[,] YE = Empty();
      public static readonly string[,] M = Empty();
      public static readonly string[,] ME = Empty();
      public static readonly string[,] L = Empty();

      private static string[,] Empty() {
         return new string[,] { { "", "", "", "", "" } };
      }

      // The two generators below belong to the tax engine, which this program does not hold
      // (see HRM): they add no slips, so the collector keeps what it already has.

      /// <summary>Adds the slips generated for a return with taxable entries.</summary>
      public static void UY(C collector, HRM taxReturn) {
      }

      /// <summary>Adds the slips generated for a return without taxable entries.</summary>
      public static void FE(C collector, HRM taxReturn) {
      }
   }
}
