// Stand-in for TO, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class TO : System.Windows.Forms.UserControl {
      public static void GXE(A.HRM uD, object p1) {
      }
      public int TYE { get; set; }
      public bool ZYE { get; set; }
      public void HYE() {
      }
      public void DG() {
      }
      public object MUE() {
         return default(object);
      }
      public void IG(bool p0) {
      }
      public bool IF { get; set; }
      public bool BYE { get; set; }
      public void NG(bool p0) {
      }
      public static bool UXE(A.HRM taxReturn, string firstName) {
         return default(bool);
      }
   }
}
