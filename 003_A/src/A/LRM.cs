// Stand-in for LRM, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public static partial class LRM {
      /// <summary>Number of language libraries loaded (0: none; the pages keep their designer captions).</summary>
      public static int ActiveTraditions { get; set; }
   }
}
