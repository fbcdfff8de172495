// Stand-in for CX, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class CX {
      public CX(A.HRM dataManager, int oE, bool u, string[,] keyCollectionTable) {
      }
      public double SE { get; set; }
      public System.Windows.Forms.DialogResult ShowDialog(A.ZS p0) {
         return default(System.Windows.Forms.DialogResult);
      }
   }
}
