using System.Drawing;
using System.Windows.Forms;

namespace A {
   /// <summary>
   /// The licence dialog (Help menu): the user enters a serial for this copy's licence JE. OK
   /// puts the serial on the licence; a serial the licence does not accept is refused with the
   /// notice the program shows wherever a licensed feature is refused, and the dialog stays open.
   /// </summary>
   public partial class LW : System.Windows.Forms.Form {
      private readonly TextBox serialBox = new TextBox();

      public LW() {
         Text = DO.M(15070) + HRM.A;
         FormBorderStyle = FormBorderStyle.FixedDialog;
         MinimizeBox = false;
         MaximizeBox = false;
         ShowInTaskbar = false;
         StartPosition = FormStartPosition.CenterParent;
         ClientSize = new Size(360, 100);
         serialBox.Location = new Point(12, 20);
         serialBox.Size = new Size(336, 20);
         Button ok = new Button();
         ok.Text = "OK";
         ok.Location = new Point(192, 64);
         ok.Click += new System.EventHandler(OnOk);
         Button cancel = new Button();
         cancel.Text = "Cancel";
         cancel.DialogResult = DialogResult.Cancel;
         cancel.Location = new Point(273, 64);
         Controls.Add(serialBox);
         Controls.Add(ok);
         Controls.Add(cancel);
         AcceptButton = ok;
         CancelButton = cancel;
      }

      public SeriousBit.Licensing.SerialsManager JE { get; set; }

      private void OnOk(object sender, System.EventArgs e) {
         JE.Serial = serialBox.Text.Trim();
         if (!JE.IsValid) {
            MessageBox.Show(this, JRM.C == BLM.A ? DO.M(33507) : DO.M(33388), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            serialBox.Focus();
            return;
         }
         DialogResult = DialogResult.OK;
      }
   }
}
