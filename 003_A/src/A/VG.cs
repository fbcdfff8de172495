// Stand-in for VG, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class VG : System.Windows.Forms.Form {
      public string HE { get; set; } = "";
      public string RE { get; set; } = "";
      public string DE { get; set; } = "";
      public string QE { get; set; } = "";
      public string GE { get; set; } = "";
      public bool ZE { get; set; }
      public object WE { get; set; }
   }
}
