// Stand-in for Z, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class Z {
      public System.Collections.Specialized.StringCollection WP(A.TO forms) {
         return new System.Collections.Specialized.StringCollection();
      }
      public System.Collections.Specialized.StringCollection JP { get; set; } = new System.Collections.Specialized.StringCollection();
      public System.Collections.Specialized.StringCollection IP(A.TO forms) {
         return new System.Collections.Specialized.StringCollection();
      }
      public void QP(A.TO forms, A.C collector) {
      }
      public System.Collections.Specialized.StringCollection NP(A.TO forms) {
         return new System.Collections.Specialized.StringCollection();
      }
      public void KP(bool p0) {
      }
      public void JA(object m) {
      }
      public void IA(object m) {
      }
      public bool XP(string u, ref bool changed) {
         return default(bool);
      }
      public void AP() {
      }
      public void XA() {
      }
      public void DA() {
      }
      public A.U[] VP { get; set; }
   }
}
