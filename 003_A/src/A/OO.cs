// Stand-in for OO, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class OO {
      public void CD(string tempPath, A.UV.g p1, bool p2) {
      }
      public void ND() {
      }
      public System.Collections.Specialized.StringCollection QD(bool professionalMode) {
         return new System.Collections.Specialized.StringCollection();
      }
      public System.Collections.Specialized.StringCollection DD() {
         return new System.Collections.Specialized.StringCollection();
      }
      public System.Collections.ArrayList RD() {
         return new System.Collections.ArrayList();
      }
      public void GD() {
      }
      public System.Collections.Specialized.StringCollection WD(bool p0) {
         return new System.Collections.Specialized.StringCollection();
      }
      public System.Collections.Specialized.StringCollection JD() {
         return new System.Collections.Specialized.StringCollection();
      }
      public string VD() {
         return "";
      }
   }
}
