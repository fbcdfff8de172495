// Stand-in for IX, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class IX : System.Windows.Forms.UserControl {
      public void BE(bool value) {
      }
      public void IE() {
      }
      public void VE(A.HRM currentData, string[,] schema, System.Drawing.Point _p, int height, bool p4) {
      }
      public string JE { get; set; } = "";
      /// <summary>The text shown for a stored value: stored and shown alike, without surrounding blanks.</summary>
      public static string RE(string stored) {
         return stored.Trim();
      }
      /// <summary>The value stored for a shown text (see RE).</summary>
      public static string QE(string shown) {
         return shown.Trim();
      }
   }
}
