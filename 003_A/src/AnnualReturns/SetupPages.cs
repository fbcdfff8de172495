// Stand-ins for the pages and the password prompt of FormsManager that the return-setup wizard
// (MainForm) shows; the first commit does not hold them. The pages' own fields are not known, so
// each page is an empty panel on its return; the prompt asks for a password.
using System.Windows.Forms;

namespace FormsManager
{
    /// <summary>A page of the wizard that works on one return.</summary>
    public class ReturnPage : UserControl
    {
        public ReturnPage(A.HRM taxReturn)
        {
            TaxReturn = taxReturn;
        }

        public A.HRM TaxReturn { get; private set; }
    }

    public class Province1_Page : ReturnPage { public Province1_Page(A.HRM r) : base(r) { } }
    public class Province2_Page : ReturnPage { public Province2_Page(A.HRM r) : base(r) { } }
    public class Province3_Page : ReturnPage { public Province3_Page(A.HRM r) : base(r) { } }
    public class Province4_Page : ReturnPage { public Province4_Page(A.HRM r) : base(r) { } }
    public class Province5_Page : ReturnPage { public Province5_Page(A.HRM r) : base(r) { } }
    public class Province6_Page : ReturnPage { public Province6_Page(A.HRM r) : base(r) { } }
    public class RemoveSampledata : ReturnPage { public RemoveSampledata(A.HRM r) : base(r) { } }

    public class EMTaxIdentification_Page : ReturnPage
    {
        public EMTaxIdentification_Page(A.HRM r) : base(r) { }

        /// <summary>Writes the page's fields to the return; the page has none here.</summary>
        public void SaveData()
        {
        }
    }

    /// <summary>Asks for the password of a return file; PWD is the prompt shown above the box.</summary>
    public class Import_Password : Form
    {
        private readonly Label prompt = new Label();
        private readonly TextBox box = new TextBox();

        public Import_Password()
        {
            Button ok = new Button(), cancel = new Button();
            prompt.SetBounds(8, 8, 280, 32);
            box.SetBounds(8, 44, 280, 20);
            box.UseSystemPasswordChar = true;
            ok.SetBounds(132, 72, 75, 23);
            cancel.SetBounds(213, 72, 75, 23);
            ok.Text = "OK";
            cancel.Text = "Cancel";
            ok.DialogResult = DialogResult.OK;
            cancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { prompt, box, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(296, 104);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
        }

        public string PWD
        {
            get { return prompt.Text; }
            set { prompt.Text = value; }
        }

        public string password
        {
            get { return box.Text; }
        }
    }
}
