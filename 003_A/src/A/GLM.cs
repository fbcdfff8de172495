// Stand-in for GLM, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class GLM : DLM {
      public GLM(string kE, string vM) {
      }
      public GLM(string kE) {
      }
      public void HE() {
      }
      public void HE(bool p0) {
      }
      public System.Collections.Generic.List<A.HLM> SE(string p0) {
         return new System.Collections.Generic.List<A.HLM>();
      }
      public void AE() {
      }
      public void YE() {
      }
   }
}
