using System.Drawing;
using System.Windows.Forms;

namespace A {
   /// <summary>
   /// The password change dialog, in its plainest form (its layout is not in the first commit):
   /// the new password (Z), "no password" (B), OK and Cancel.
   /// </summary>
   public partial class IL : Form {
      private readonly TextBox password = new TextBox();
      private readonly CheckBox none = new CheckBox();

      public IL() {
         FormBorderStyle = FormBorderStyle.FixedDialog;
         MinimizeBox = false;
         MaximizeBox = false;
         ShowInTaskbar = false;
         StartPosition = FormStartPosition.CenterParent;
         ClientSize = new Size(300, 100);
         password.UseSystemPasswordChar = true;
         password.Location = new Point(12, 12);
         password.Size = new Size(276, 20);
         none.Text = "No password";
         none.Location = new Point(12, 40);
         none.Size = new Size(276, 20);
         Button ok = new Button();
         ok.Text = "OK";
         ok.DialogResult = DialogResult.OK;
         ok.Location = new Point(132, 66);
         Button cancel = new Button();
         cancel.Text = "Cancel";
         cancel.DialogResult = DialogResult.Cancel;
         cancel.Location = new Point(213, 66);
         Controls.AddRange(new Control[] { password, none, ok, cancel });
         AcceptButton = ok;
         CancelButton = cancel;
      }

      public string Z { get { return password.Text; } set { password.Text = value; } }
      public bool B { get { return none.Checked; } set { none.Checked = value; } }
   }
}
