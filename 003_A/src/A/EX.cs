// Stand-in for EX, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class EX : System.Windows.Forms.TextBox {
      public delegate void UX(object E, int OE, int SE);
      public EX(int pageno, int index, double value) {
      }
      public EX(int pageno, int index, string text) {
      }
      public void O(object sE) {
      }
      public void Z(string r) {
      }
      public event A.EX.UX V;
   }
}
