// Stand-in for FS, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class FS : System.Windows.Forms.TextBox {
      public delegate void BS(object sender, int page, int row, double value);
      public FS(int pageno, int index, double value, bool isCheckRequired, string p4) {
      }
      public double B { get; set; }
      public event A.FS.BS K;
      public bool R { get; set; }
   }
}
