using System.Drawing;
using System.Windows.Forms;

namespace A {
   /// <summary>The program's message box: an icon, the message (scrollable when long) and OK.</summary>
   public class UL : Form {
      public UL(string message, string caption, Icon icon) {
         Text = caption;
         FormBorderStyle = FormBorderStyle.FixedDialog;
         MinimizeBox = false;
         MaximizeBox = false;
         ShowInTaskbar = false;
         StartPosition = FormStartPosition.CenterParent;
         ClientSize = new Size(460, 190);

         PictureBox picture = new PictureBox();
         picture.Image = icon.ToBitmap();
         picture.Location = new Point(12, 12);
         picture.Size = new Size(32, 32);

         TextBox text = new TextBox();
         text.Multiline = true;
         text.ReadOnly = true;
         text.BorderStyle = BorderStyle.None;
         text.ScrollBars = ScrollBars.Vertical;
         text.Text = message;
         text.Location = new Point(56, 12);
         text.Size = new Size(392, 128);
         text.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

         Button ok = new Button();
         ok.Text = "OK";
         ok.DialogResult = DialogResult.OK;
         ok.Location = new Point(373, 152);
         ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

         Controls.Add(picture);
         Controls.Add(text);
         Controls.Add(ok);
         AcceptButton = ok;
         CancelButton = ok;
      }
   }
}
