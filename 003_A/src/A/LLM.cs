// Stand-in for LLM, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class LLM : HO {
      public LLM(A.HRM gA, int m) {
      }
   }
}
