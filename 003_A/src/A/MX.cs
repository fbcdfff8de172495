// Stand-in for MX, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class MX : System.Windows.Forms.ComboBox {
      public delegate void YX(object sender, int page, int row, bool selected);
      public MX(int pageno, int index, bool selected) {
      }
      public event A.MX.YX V;
   }
}
