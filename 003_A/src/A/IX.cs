// Stand-in for IX, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class IX : System.Windows.Forms.UserControl {
      public void BE(bool value) {
      }
      public void IE() {
      }
      public void VE(A.HRM currentData, string[,] schema, System.Drawing.Point _p, int height, bool p4) {
      }
      public string JE { get; set; } = "";
   }
}
