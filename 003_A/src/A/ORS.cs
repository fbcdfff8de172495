// Stand-in for ORS, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public partial class ORS : System.Windows.Forms.Control {
      public ORS(object iY, int p1, int width_px, int height_px, int p4, object p5, bool p6) {
      }
      public bool KE { get; set; }
      public void TE(System.Drawing.Graphics graphics, int p1, int p2) {
      }
      public void BE(PdfSharp.Drawing.XGraphics graphics, int p1, int p2) {
      }
      public void FE() {
      }
      public void VE() {
      }
      public System.Drawing.Size ZE { get; set; }
   }
}
