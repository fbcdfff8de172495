using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace A {
   /// <summary>
   /// Header and toolbar panel: a vertical gradient from KY (white when KY is transparent) down
   /// to SY, framed by a JY-pixel border in HY.
   /// </summary>
   public class TL : Panel {
      private Color top = Color.Transparent;
      private Color bottom = Color.LightSkyBlue;
      private Color border = Color.Transparent;
      private int borderWidth;

      public TL() {
         SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
      }

      public Color KY { get { return top; } set { top = value; Invalidate(); } }
      public Color SY { get { return bottom; } set { bottom = value; Invalidate(); } }
      public Color HY { get { return border; } set { border = value; Invalidate(); } }
      public int JY { get { return borderWidth; } set { borderWidth = value; Invalidate(); } }

      protected override void OnPaintBackground(PaintEventArgs e) {
         if (BackgroundImage != null || Width <= 0 || Height <= 0) {
            base.OnPaintBackground(e);
         } else {
            Color start = top.A == 0 ? Color.White : top;
            using (Brush brush = new LinearGradientBrush(ClientRectangle, start, bottom, LinearGradientMode.Vertical)) {
               e.Graphics.FillRectangle(brush, ClientRectangle);
            }
         }
         if (borderWidth > 0 && border.A != 0) {
            using (Pen pen = new Pen(border, borderWidth)) {
               e.Graphics.DrawRectangle(pen, 0, 0, Width - borderWidth, Height - borderWidth);
            }
         }
      }
   }
}
