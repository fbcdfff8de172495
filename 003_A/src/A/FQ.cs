// Stand-in for FQ, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class FQ : System.Windows.Forms.UserControl {
      public delegate void BQ(object sender);
      public event A.FQ.BQ V;
      public void YE() {
      }
      public double SE { get; set; }
      public void EE(string firstValue, string secondValue) {
      }
      public void ME(double p0) {
      }
      public string UE { get; set; } = "";
   }
}
