// Stand-in for OX, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class OX {
      public OX(A.TO l) {
      }
      public void A(A.Z gE, A.B dE) {
      }
      public void M(A.Z gE, A.B dE) {
      }
   }
}
