// Stand-in for EDM, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class EDM {
      public object K { get; set; }
      public object N { get; set; }
      public object S { get; set; }
      public object A { get; set; }
      public object V { get; set; }
      public object M { get; set; }
      public static object U { get; set; }
      public object C { get; set; }
   }
}
