using System.Globalization;

namespace A {
   /// <summary>
   /// The program's messages, by DBY number, in the language K selects. Their table is not part
   /// of the first commit, so each number gives a stable token made from it (the same number,
   /// the same token, in either language); the arguments are put into the message as it has
   /// placeholders for them.
   /// </summary>
   public static class OBY {
      /// <summary>Set while the second language is selected.</summary>
      public static bool K { get; set; }

      /// <summary>Loads the message table; there is none, so the tokens are used.</summary>
      public static void S() {
      }

      public static string W(DBY id) {
         return "S" + ((int)id).ToString(CultureInfo.InvariantCulture);
      }

      public static string Q(DBY id, string first) {
         return string.Format(CultureInfo.InvariantCulture, W(id), first);
      }

      public static string L(DBY id, string first, string second) {
         return string.Format(CultureInfo.InvariantCulture, W(id), first, second);
      }
   }
}
