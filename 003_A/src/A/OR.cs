// Stand-in for OR, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class OR : System.Windows.Forms.Control {
      public OR(A.HRM taxReturn, object a, object s, object n, object k) {
      }
      public event FRM N;
      public object ME { get; set; }
   }
}
