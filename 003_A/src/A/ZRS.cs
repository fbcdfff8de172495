// Stand-in for ZRS, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class ZRS : System.Windows.Forms.Panel {
      public bool NE { get; set; }
      public object XE { get; set; }
      public System.Drawing.Icon ZE { get; set; }
      public bool TE { get; set; }
      public System.Drawing.Color ME { get; set; }
      public System.Drawing.Color AE { get; set; }
      public System.Drawing.Drawing2D.LinearGradientMode SE { get; set; }
      public System.Drawing.Color HE { get; set; }
      public System.Drawing.StringAlignment CE { get; set; }
      public string WE { get; set; } = "";
      public int RE { get; set; }
      public System.Drawing.Drawing2D.LinearGradientMode IE { get; set; }
      public System.Drawing.Color GE { get; set; }
      public System.Drawing.Color DE { get; set; }
      public bool QE { get; set; }
      public int KE { get; set; }
      public System.Drawing.Color JE { get; set; }
      public bool VE { get; set; }
   }
}
