// Stand-in for IDM, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public static partial class IDM {
      public static double O { get; set; }
      public static double L { get; set; }
      public static double D { get; set; }
      public static double Q { get; set; }
      public static double R { get; set; }
      public static double W { get; set; }
   }
}
