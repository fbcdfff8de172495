// Stand-in for U, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class U {
      public U(int p0, string n, object lP, object p3, object p4, bool p5) {
      }
      public int[] VE(System.Collections.Specialized.StringCollection pageFiles) {
         return default(int[]);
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
