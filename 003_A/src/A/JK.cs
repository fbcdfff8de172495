// Stand-in for JK, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class JK : System.Windows.Forms.Form {
      public double AE { get; set; }
      public double ME { get; set; }
      public double YE { get; set; }
      public int SE { get; set; }
      public string XE { get; set; } = "";
      public JK() {
      }
      public JK(string s, double u, double m, double a, int k) {
      }
   }
}
