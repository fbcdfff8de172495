using System;
using System.Drawing;
using System.Windows.Forms;

namespace A {
   /// <summary>
   /// The password dialog, in its plainest form (its layout is not in the first commit): the
   /// message W (why it asks again), the password box (L), OK and Cancel, and, when Q names a
   /// backup file to try instead, a button that answers Retry. N is the caption.
   /// </summary>
   public partial class WL : Form {
      private readonly Label message = new Label();
      private readonly TextBox password = new TextBox();
      private readonly Button backup = new Button();

      public WL() {
         FormBorderStyle = FormBorderStyle.FixedDialog;
         MinimizeBox = false;
         MaximizeBox = false;
         ShowInTaskbar = false;
         StartPosition = FormStartPosition.CenterParent;
         ClientSize = new Size(360, 130);
         message.Location = new Point(12, 12);
         message.Size = new Size(336, 40);
         password.UseSystemPasswordChar = true;
         password.Location = new Point(12, 56);
         password.Size = new Size(336, 20);
         backup.DialogResult = DialogResult.Retry;
         backup.Location = new Point(12, 92);
         backup.Size = new Size(168, 26);
         Button ok = new Button();
         ok.Text = "OK";
         ok.DialogResult = DialogResult.OK;
         ok.Location = new Point(192, 92);
         Button cancel = new Button();
         cancel.Text = "Cancel";
         cancel.DialogResult = DialogResult.Cancel;
         cancel.Location = new Point(273, 92);
         Controls.AddRange(new Control[] { message, password, backup, ok, cancel });
         AcceptButton = ok;
         CancelButton = cancel;
      }

      public string Q { get; set; } = "";
      public string W { get; set; } = "";
      public string L { get { return password.Text; } set { password.Text = value; } }
      public object N { get; set; }

      protected override void OnLoad(EventArgs e) {
         Text = N as string ?? "";
         message.Text = W;
         backup.Text = Q;
         backup.Visible = !string.IsNullOrEmpty(Q);
         base.OnLoad(e);
      }
   }
}
