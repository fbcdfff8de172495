// Stand-in for B, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class B : Z {
      public string HP { get; set; } = "";
      public string OP { get; set; } = "";
      public void EA(string pageFile, A.ORS formPage, bool p2) {
      }
      public void ZP(A.Z gE) {
      }
      public string GP { get; set; } = "";
      public string DP { get; set; } = "";
      public string RP { get; set; } = "";
      public string LP { get; set; } = "";
   }
}
