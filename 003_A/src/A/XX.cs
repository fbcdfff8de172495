// Stand-in for XX, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class XX : System.Windows.Forms.CheckBox {
      public delegate void SX(object sender, int page, int row, int selectedIndex);
      public XX(int pageno, int index, int selectedIndex, bool isSelectionRequired) {
      }
      public event A.XX.SX S;
   }
}
