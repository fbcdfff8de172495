// Stand-in for WX, which the program uses but the first commit does not hold: the choice lists of
// table columns (TableViewer). A column's descriptor holds its choices in one text, separated by '|'.
namespace A {
   public static class WX {
      /// <summary>The choices of a descriptor's choice list, in order.</summary>
      public static object[] V(string list) {
         string[] items = list.Split('|');
         object[] choices = new object[items.Length];
         for (int i = 0; i < items.Length; i++) {
            choices[i] = items[i].Trim();
         }
         return choices;
      }
   }
}
