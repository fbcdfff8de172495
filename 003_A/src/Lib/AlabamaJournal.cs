/*
 * Dialog form that shows one entry: an amount, two further decimal values, a description and a
 * whole-number month count. The second constructor fills the text boxes from its arguments, and
 * the read-only properties read them back, giving 0 for an empty box. Key-press handlers filter
 * what can be typed: the three decimal boxes ask A.SG.C, and the month box takes only digits and
 * control keys. On load, the labels and caption are replaced with resource strings unless the
 * language setting equals English.
 */
namespace Lib
{
    using System;
    using System.Windows.Forms;
    using OpusAida = ZenleRex.PrintEngine.JFButton;

    public class AlabamaJournal : Form
    {
        private System.Windows.Forms.GroupBox gbSchA;

        private System.Windows.Forms.TextBox tbMChargesPaid;

        private System.Windows.Forms.Label lblMChargesPaid;

        private System.Windows.Forms.TextBox tbMedExpId;

        private System.Windows.Forms.TextBox tbMedExpMedInsu;

        private System.Windows.Forms.Label lbMedExpAmt;

        private System.Windows.Forms.Label lbMedExpID;

        private OpusAida theJodi;

        private Label lblMedLow;

        private TextBox tbMedLimLow;

        private Label lblMedR;

        private TextBox tbMedLimMid;

        private System.ComponentModel.Container components;

        public AlabamaJournal()
        {
            this.InitializeComponent();
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// Each double is shown with two decimals, so 1234.5 becomes "1234.50" using the current
        /// culture's separator; the month count is shown as a plain integer.
        /// </summary>
        public AlabamaJournal(string tName, double AMRa, double AMRb, double AMRc, int NoOfMonths)
        {
            this.InitializeComponent();
            this.ShowInTaskbar = false;
            this.tbMedExpId.Text = tName;
            this.tbMedExpMedInsu.Text = string.Format("{0:0.00}", AMRa);
            this.tbMedLimLow.Text = string.Format("{0:0.00}", AMRb);
            this.tbMedLimMid.Text = string.Format("{0:0.00}", AMRc);
            this.tbMChargesPaid.Text = String.Format("{0}", NoOfMonths);
        }

        private void Rename()
        {
            this.lbMedExpAmt.Text = ResourceEngine.getString("TRACID_4564");
            this.lbMedExpID.Text = ResourceEngine.getString("TRACID_4669");
            this.lblMChargesPaid.Text = ResourceEngine.getString("TRACID_4612");
            this.Text = ResourceEngine.getString("TRACID_3465");
            this.lblMedLow.Text = ResourceEngine.getString("TRACID_4889");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gbSchA = new System.Windows.Forms.GroupBox();
            this.lblMedLow = new System.Windows.Forms.Label();
            this.tbMedLimLow = new System.Windows.Forms.TextBox();
            this.lblMChargesPaid = new System.Windows.Forms.Label();
            this.lbMedExpID = new System.Windows.Forms.Label();
            this.tbMChargesPaid = new System.Windows.Forms.TextBox();
            this.tbMedExpId = new System.Windows.Forms.TextBox();
            this.tbMedExpMedInsu = new System.Windows.Forms.TextBox();
            this.lbMedExpAmt = new System.Windows.Forms.Label();
            this.theJodi = new OpusAida();
            this.lblMedR = new System.Windows.Forms.Label();
            this.tbMedLimMid = new System.Windows.Forms.TextBox();
            this.gbSchA.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSchA
            // 
            this.gbSchA.Controls.Add(this.lblMedR);
            this.gbSchA.Controls.Add(this.tbMedLimMid);
            this.gbSchA.Controls.Add(this.lblMedLow);
            this.gbSchA.Controls.Add(this.tbMedLimLow);
            this.gbSchA.Controls.Add(this.lblMChargesPaid);
            this.gbSchA.Controls.Add(this.lbMedExpID);
            this.gbSchA.Controls.Add(this.tbMChargesPaid);
            this.gbSchA.Controls.Add(this.tbMedExpId);
            this.gbSchA.Controls.Add(this.tbMedExpMedInsu);
            this.gbSchA.Controls.Add(this.lbMedExpAmt);
            this.gbSchA.ForeColor = System.Drawing.Color.Blue;
            this.gbSchA.Location = new System.Drawing.Point(16, 16);
            this.gbSchA.Name = "gbSchA";
            this.gbSchA.Size = new System.Drawing.Size(728, 104);
            this.gbSchA.TabIndex = 0;
            this.gbSchA.TabStop = false;
            // 
            // lblMedLow
            // 
            this.lblMedLow.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMedLow.ForeColor = System.Drawing.Color.Black;
            this.lblMedLow.Location = new System.Drawing.Point(100, 24);
            this.lblMedLow.Name = "lblMedLow";
            this.lblMedLow.Size = new System.Drawing.Size(90, 48);
            this.lblMedLow.TabIndex = 10;
            this.lblMedLow.Text = "";
            // 
            // tbMedLimLow
            // 
            this.tbMedLimLow.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
            this.tbMedLimLow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbMedLimLow.Location = new System.Drawing.Point(100, 75);
            this.tbMedLimLow.Name = "tbMedLimLow";
            this.tbMedLimLow.Size = new System.Drawing.Size(73, 20);
            this.tbMedLimLow.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Float_KeyPress);
            this.tbMedLimLow.TabIndex = 9;
            // 
            // lblMChargesPaid
            // 
            this.lblMChargesPaid.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMChargesPaid.ForeColor = System.Drawing.Color.Black;
            this.lblMChargesPaid.Location = new System.Drawing.Point(593, 16);
            this.lblMChargesPaid.Name = "lblMChargesPaid";
            this.lblMChargesPaid.Size = new System.Drawing.Size(128, 56);
            this.lblMChargesPaid.TabIndex = 8;
            this.lblMChargesPaid.Text = "Months in 2018:";
            // 
            // lbMedExpID
            // 
            this.lbMedExpID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMedExpID.ForeColor = System.Drawing.Color.Black;
            this.lbMedExpID.Location = new System.Drawing.Point(270, 16);
            this.lbMedExpID.Name = "lbMedExpID";
            this.lbMedExpID.Size = new System.Drawing.Size(307, 56);
            this.lbMedExpID.TabIndex = 7;
            this.lbMedExpID.Text = "Description:";
            // 
            // tbMChargesPaid
            // 
            this.tbMChargesPaid.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
            this.tbMChargesPaid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbMChargesPaid.Location = new System.Drawing.Point(596, 75);
            this.tbMChargesPaid.Name = "tbMChargesPaid";
            this.tbMChargesPaid.Size = new System.Drawing.Size(80, 20);
            this.tbMChargesPaid.TabIndex = 6;
            this.tbMChargesPaid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Int_KeyPress);
            // 
            // tbMedExpId
            // 
            this.tbMedExpId.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
            this.tbMedExpId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbMedExpId.Location = new System.Drawing.Point(276, 75);
            this.tbMedExpId.Name = "tbMedExpId";
            this.tbMedExpId.Size = new System.Drawing.Size(299, 20);
            this.tbMedExpId.TabIndex = 5;
            // 
            // tbMedExpMedInsu
            // 
            this.tbMedExpMedInsu.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
            this.tbMedExpMedInsu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbMedExpMedInsu.Location = new System.Drawing.Point(11, 75);
            this.tbMedExpMedInsu.Name = "tbMedExpMedInsu";
            this.tbMedExpMedInsu.Size = new System.Drawing.Size(73, 20);
            this.tbMedExpMedInsu.TabIndex = 3;
            this.tbMedExpMedInsu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Float_KeyPress);
            // 
            // lbMedExpAmt
            // 
            this.lbMedExpAmt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMedExpAmt.ForeColor = System.Drawing.Color.Black;
            this.lbMedExpAmt.Location = new System.Drawing.Point(8, 24);
            this.lbMedExpAmt.Name = "lbMedExpAmt";
            this.lbMedExpAmt.Size = new System.Drawing.Size(90, 48);
            this.lbMedExpAmt.TabIndex = 4;
            this.lbMedExpAmt.Text = "Amount:";
            // 
            // theJodi
            // 
            this.theJodi.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.theJodi.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.theJodi.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.theJodi.Location = new System.Drawing.Point(0, 144);
            this.theJodi.Name = "theJodi";
            this.theJodi.Size = new System.Drawing.Size(756, 46);
            this.theJodi.TabIndex = 1;
            // 
            // lblMedR
            // 
            this.lblMedR.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMedR.ForeColor = System.Drawing.Color.Black;
            this.lblMedR.Location = new System.Drawing.Point(184, 24);
            this.lblMedR.Name = "lblMedR";
            this.lblMedR.Size = new System.Drawing.Size(90, 48);
            this.lblMedR.TabIndex = 12;
            this.lblMedR.Text = "LimitFactor:";
            // 
            // tbMedLimMid
            // 
            this.tbMedLimMid.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
            this.tbMedLimMid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbMedLimMid.Location = new System.Drawing.Point(187, 75);
            this.tbMedLimMid.Name = "tbMedLimMid";
            this.tbMedLimMid.Size = new System.Drawing.Size(73, 20);
            this.tbMedLimMid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Float_KeyPress);
            this.tbMedLimMid.TabIndex = 11;
            // 
            // AlabamaJournal
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(756, 190);
            this.Controls.Add(this.theJodi);
            this.Controls.Add(this.gbSchA);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "AlabamaJournal";
            this.ShowInTaskbar = false;
            this.Text = "2016 Schedule A";
            this.Load += new System.EventHandler(this.AlabamaJournal_Load);
            this.gbSchA.ResumeLayout(false);
            this.gbSchA.PerformLayout();
            this.ResumeLayout(false);
        }

        private void AlabamaJournal_Load(System.Object sender, System.EventArgs e)
        {
            // In English the designer texts stay as they are. Otherwise each label and the caption
            // are looked up by key in ResourceEngine. lblMedLow's designer text is empty, so in
            // English it shows nothing.
            if (global::A.JRM.C == global::A.BLM.English) return;
            this.lbMedExpAmt.Text = ResourceEngine.getString("TRACID_4564");
            this.lbMedExpID.Text = ResourceEngine.getString("TRACID_4669");
            this.lblMChargesPaid.Text = ResourceEngine.getString("TRACID_4612");
            this.Text = ResourceEngine.getString("TRACID_3465");
            this.lblMedLow.Text = ResourceEngine.getString("TRACID_MEDLOW");
            this.lblMedR.Text = ResourceEngine.getString("TRACID_4932");
        }

        /// <summary>
        /// Shared by the three decimal boxes. A key is let through only when A.SG.C returns true
        /// for the box's current text and the typed character; otherwise Handled = true discards
        /// it.
        /// </summary>
        private void Float_KeyPress(System.Object sender, KeyPressEventArgs MyArg)
        {
            var myTextBox = sender as TextBox;
            if (myTextBox == null)
            {
                MyArg.Handled = true;
            }
            if (global::A.SG.C(myTextBox.Text, MyArg.KeyChar))
            {
                MyArg.Handled = false;
                return;
            }
            MyArg.Handled = true;
        }

        /// <summary>
        /// Control keys such as Backspace pass, so the month box can still be edited, and any other
        /// non-digit is discarded. Pasted text does not raise KeyPress, so it is not filtered here.
        /// </summary>
        private void Int_KeyPress(System.Object sender, KeyPressEventArgs MyArg)
        {
            if (!(char.IsDigit(MyArg.KeyChar) || char.IsControl(MyArg.KeyChar)))
            {
                MyArg.Handled = true;
                return;
            }
            MyArg.Handled = false;
        }

        public double AMR
        {
            get
            {
                // Empty text gives 0 without calling A.SG.W, and any other text is passed to
                // A.SG.W.
                return this.tbMedExpMedInsu.Text.Length == 0 ? 0 : global::A.SG.W(this.tbMedExpMedInsu.Text);
            }
        }

        public double MLow
        {
            get
            {
                return this.tbMedLimLow.Text.Length == 0 ? 0 : global::A.SG.W(this.tbMedLimLow.Text);
            }
        }

        public double MMid
        {
            get
            {
                return this.tbMedLimMid.Text.Length == 0 ? 0 : global::A.SG.W(this.tbMedLimMid.Text);
            }
        }

        public int MHigh
        {
            get
            {
                int months;
                // Any text that int.TryParse rejects gives 0, such as an empty box or
                // "99999999999", which is beyond the Int32 range.
                return int.TryParse(this.tbMChargesPaid.Text, out months) ? months : 0;
            }
        }

        public string Description
        {
            get
            {
                // The text is returned as typed, with no trimming.
                return this.tbMedExpId.Text;
            }
        }
    }
}
