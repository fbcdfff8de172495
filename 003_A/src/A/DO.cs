using System.Globalization;

namespace A {
   /// <summary>
   /// The program's hidden strings, by number. Their table is not part of the first commit, so
   /// each number gives a stable token made from it: the same number, the same token.
   /// </summary>
   public static class DO {
      public static string M(int n) {
         return "S" + n.ToString(CultureInfo.InvariantCulture);
      }
   }
}
