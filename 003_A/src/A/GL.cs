using System.Drawing;
using System.Windows.Forms;
using Crownwood.Magic.Controls;

namespace A {
   /// <summary>
   /// The program's glass button (toolbar buttons, code buttons, headers): a GlassButton with
   /// the program's names for its colours (SG.V sets the same six for both) and a tooltip.
   /// </summary>
   public class GL : GlassButton {
      /// <summary>Look of the button; the code buttons use M.</summary>
      public enum RL {
         U,
         M
      }

      private readonly ToolTip tip = new ToolTip();
      private string tipText;

      public Color OY { get { return AlternativeFocusBorderColor; } set { AlternativeFocusBorderColor = value; } }
      public Color KY { get { return ForeColor; } set { ForeColor = value; } }
      public Color XY { get { return BackColor; } set { BackColor = value; } }
      public Color ZY { get { return ShineColor; } set { ShineColor = value; } }
      public Color VY { get { return InnerBorderColor; } set { InnerBorderColor = value; } }
      public Color TY { get { return GlowColor; } set { GlowColor = value; } }
      // The next five are kept for the button's look; the library's glass painting does not
      // read them.
      public Color HY { get; set; }
      public int CY { get; set; }
      public bool EY { get; set; }
      public bool NY { get; set; }
      public RL DY { get; set; }
      /// <summary>Tooltip text.</summary>
      public string IY {
         get { return tipText; }
         set { tipText = value; tip.SetToolTip(this, value); }
      }
   }
}
