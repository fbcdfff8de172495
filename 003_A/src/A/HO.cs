// Stand-in for HO, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class HO : TO {
      public string XZ(bool p0) {
         return "";
      }
      public int PZ { get; set; }
      public string KZ() {
         return "";
      }
      public bool MZ() {
         return default(bool);
      }
      public void ND() {
      }
      public System.Collections.Specialized.StringCollection QD(object p0) {
         return new System.Collections.Specialized.StringCollection();
      }
      public void GD() {
      }
      public System.Collections.Specialized.StringCollection MG { get; set; } = new System.Collections.Specialized.StringCollection();
      public System.Collections.Specialized.StringCollection DD() {
         return new System.Collections.Specialized.StringCollection();
      }
      public System.Collections.ArrayList RD() {
         return new System.Collections.ArrayList();
      }
      public static string C { get; set; } = "";
      public static string JT { get; set; } = "";
      public string AG { get; set; } = "";
      public static System.Data.DataTable PUE(object p0) {
         return new System.Data.DataTable();
      }
   }
}
