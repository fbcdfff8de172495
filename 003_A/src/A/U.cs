using System.Collections.Specialized;

namespace A {
   /// <summary>
   /// One page of a form set (see Z): its page number IE, code QE (also its tab's name), key M
   /// (the page file), description WE in the program's language; V when the user may add or
   /// remove it, NE while it is in the return, S while the forms dialog has moved it.
   /// </summary>
   public partial class U {
      public U(int p0, string n, object lP, object p3, object p4, bool p5) {
         IE = p0;
         QE = n;
         M = lP;
         WE = System.Convert.ToString(JRM.C == BLM.French ? p4 : p3);
         V = p5;
      }

      /// <summary>Adds the page's file to the pages to print and gives its page number.</summary>
      public int[] VE(StringCollection pageFiles) {
         pageFiles.Add((string)M);
         return new int[] { IE };
      }

      public int IE { get; set; }
      public string WE { get; set; } = "";
      public string QE { get; set; } = "";
      public object M { get; set; }
      public bool S { get; set; }
      public bool NE { get; set; }
      public bool V { get; set; }
   }
}
