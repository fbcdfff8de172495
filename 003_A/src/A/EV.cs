using System.Drawing;
using System.Windows.Forms;

namespace A {
   /// <summary>
   /// Asked on closing while this copy is not licensed: OK goes on closing, Cancel keeps the
   /// program open.
   /// </summary>
   public class EV : Form {
      public EV() {
         Text = DO.M(15070) + HRM.A;
         FormBorderStyle = FormBorderStyle.FixedDialog;
         MinimizeBox = false;
         MaximizeBox = false;
         ShowInTaskbar = false;
         StartPosition = FormStartPosition.CenterParent;
         ClientSize = new Size(360, 110);

         Label message = new Label();
         // The notice the program shows for this copy wherever a licensed feature is refused.
         message.Text = JRM.C == BLM.A ? DO.M(33507) : DO.M(33388);
         message.Location = new Point(12, 12);
         message.Size = new Size(336, 50);

         Button ok = new Button();
         ok.Text = "OK";
         ok.DialogResult = DialogResult.OK;
         ok.Location = new Point(192, 74);
         Button cancel = new Button();
         cancel.Text = "Cancel";
         cancel.DialogResult = DialogResult.Cancel;
         cancel.Location = new Point(273, 74);

         Controls.Add(message);
         Controls.Add(ok);
         Controls.Add(cancel);
         AcceptButton = ok;
         CancelButton = cancel;
      }
   }
}
