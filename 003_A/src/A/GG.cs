// Stand-in for GG, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class GG : System.Windows.Forms.Form {
      public System.Collections.Specialized.StringCollection N { get; set; } = new System.Collections.Specialized.StringCollection();
      public System.Collections.Specialized.StringCollection C { get; set; } = new System.Collections.Specialized.StringCollection();
      public bool A() {
         return default(bool);
      }
   }
}
