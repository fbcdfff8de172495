// Stand-in for KO, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class KO : System.Windows.Forms.UserControl {
      public delegate void XO(object sender, object item);
      public event XO U;
      public void A(System.Collections.ArrayList items) {
      }
      public void A(System.Collections.Specialized.StringCollection errorMessages) {
      }
   }
}
