// Stand-in for RK, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class RK : System.Windows.Forms.UserControl {
      public void HP() {
      }
      public void OP() {
      }
      public void GP() {
      }
      public void DP() {
      }
      public bool RP { get; set; }
      public int LP { get; set; }
      public event CO U;
   }
}
