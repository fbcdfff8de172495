/*
 * Asks the user to confirm which of up to two IDs should be used: one from JRM.IY and, when its TY
 * flag is set, one from JRM.IY.FY. QS_Load fills the read-only boxes and group titles, and the
 * confirm check box drives buttonPanel.L. Pressing the FR bar's button raises Z, which runs
 * OnOkClicked: it sets DialogResult to OK, replaces each ID whose check box is clear with -1, and
 * hides the form. Callers then read the results through XE and KE.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
    public class QS : Form
    {
        private int primaryId;

        private int spouseId;

        private System.ComponentModel.IContainer components;

        private TextBox firstTextBox;

        private CheckBox optionCheckBox;

        private TextBox secondTextBox;

        private Label firstLabel;

        private Label secondLabel;

        private GroupBox extraGroupBox;

        private GroupBox idGroupBox;

        private TextBox idTextBox;

        private Label idLabel;

        private CheckBox confirmCheckBox;

        private GroupBox primaryGroupBox;

        private CheckBox primaryCheckBox;

        private TextBox primaryIdTextBox;

        private Label primaryIdLabel;

        private GroupBox spouseGroupBox;

        private CheckBox spouseCheckBox;

        private TextBox spouseIdTextBox;

        private Label spouseIdLabel;

        private FR buttonPanel;

        public QS()
        {
            this.InitializeComponent();
            this.ShowInTaskbar = false;
        }

        public int XE
        {
            get
            {
                return this.primaryId;
            }
        }

        public int KE
        {
            get
            {
                return this.spouseId;
            }
        }

        /// <summary>
        /// Returns true in every case; it does not depend on any state of the form.
        /// </summary>
        public bool VE
        {
            get
            {
                return true;
            }
        }

        private void OnOkClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            // With no second person, QS_Load ticks and hides primaryCheckBox, so the primary ID
            // always survives this step; spouseId is already -1 in that case.
            if (!this.primaryCheckBox.Checked)
            {
                this.primaryId = -1;
            }
            if (!this.spouseCheckBox.Checked)
            {
                this.spouseId = -1;
            }
            this.Hide();
        }

        private void QS_Load(object sender, EventArgs e)
        {
            // L starts false here and afterwards follows confirmCheckBox through
            // ConfirmCheckBox_CheckedChanged.
            this.buttonPanel.L = false;
            this.primaryGroupBox.Location = new Point(12, 74);
            this.idGroupBox.Visible = false;
            this.extraGroupBox.Visible = false;
            // Both IDs start at -1 so that spouseId keeps that value when there is no second
            // person.
            this.primaryId = -1;
            this.spouseId = -1;
            this.primaryId = JRM.IY.GE;
            // The chained assignment gives idGroupBox and primaryGroupBox the same title: two GA
            // values joined by DO.M(62).
            this.idGroupBox.Text = (this.primaryGroupBox.Text = JRM.IY.GA(DO.M(26), DO.M(43)) + DO.M(62) + JRM.IY.GA(DO.M(26), DO.M(65)));
            if (JRM.IY.TY)
            {
                this.spouseId = JRM.IY.FY.GE;
                this.spouseGroupBox.Text = JRM.IY.FY.GA(DO.M(26), DO.M(43)) + DO.M(62) + JRM.IY.GA(DO.M(26), DO.M(65));
            }
            else
            {
                this.spouseGroupBox.Visible = false;
                this.primaryCheckBox.Checked = true;
                this.primaryCheckBox.Visible = false;
            }
            this.idTextBox.Text = (this.primaryIdTextBox.Text = Convert.ToString(this.primaryId));
            this.spouseIdTextBox.Text = Convert.ToString(this.spouseId);
            // For English the designer texts stay; other languages replace the labels and the
            // title below.
            if (JRM.C == BLM.English)
            {
                return;
            }
            this.idLabel.Text = (this.primaryIdLabel.Text = (this.spouseIdLabel.Text = DO.M(137063)));
            this.confirmCheckBox.Text = DO.M(137072);
            this.primaryCheckBox.Text = (this.spouseCheckBox.Text = DO.M(137390));
            this.Text = DO.M(60248);
        }

        private void ConfirmCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.buttonPanel.L = this.confirmCheckBox.Checked;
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
            this.firstTextBox = new TextBox();
            this.optionCheckBox = new CheckBox();
            this.secondTextBox = new TextBox();
            this.firstLabel = new Label();
            this.secondLabel = new Label();
            this.extraGroupBox = new GroupBox();
            this.idGroupBox = new GroupBox();
            this.idTextBox = new TextBox();
            this.idLabel = new Label();
            this.confirmCheckBox = new CheckBox();
            this.primaryGroupBox = new GroupBox();
            this.primaryIdTextBox = new TextBox();
            this.primaryIdLabel = new Label();
            this.primaryCheckBox = new CheckBox();
            this.spouseGroupBox = new GroupBox();
            this.spouseCheckBox = new CheckBox();
            this.spouseIdTextBox = new TextBox();
            this.spouseIdLabel = new Label();
            this.buttonPanel = new FR();
            this.extraGroupBox.SuspendLayout();
            this.idGroupBox.SuspendLayout();
            this.primaryGroupBox.SuspendLayout();
            this.spouseGroupBox.SuspendLayout();
            this.SuspendLayout();
            this.firstTextBox.Location = new Point(54, 31);
            this.firstTextBox.Margin = new Padding(2);
            this.firstTextBox.Name = DO.M(137505);
            this.firstTextBox.Size = new Size(166, 20);
            this.firstTextBox.TabIndex = 0;
            this.optionCheckBox.AutoSize = true;
            this.optionCheckBox.Location = new Point(258, 47);
            this.optionCheckBox.Margin = new Padding(2);
            this.optionCheckBox.Name = DO.M(137534);
            this.optionCheckBox.Size = new Size(131, 17);
            this.optionCheckBox.TabIndex = 1;
            this.optionCheckBox.Text = DO.M(137559);
            this.optionCheckBox.UseVisualStyleBackColor = true;
            this.secondTextBox.Location = new Point(54, 64);
            this.secondTextBox.Margin = new Padding(2);
            this.secondTextBox.Name = DO.M(137604);
            this.secondTextBox.Size = new Size(166, 20);
            this.secondTextBox.TabIndex = 2;
            this.firstLabel.AutoSize = true;
            this.firstLabel.Location = new Point(9, 34);
            this.firstLabel.Margin = new Padding(2, 0, 2, 0);
            this.firstLabel.Name = DO.M(1419);
            this.firstLabel.Size = new Size(34, 13);
            this.firstLabel.TabIndex = 3;
            this.firstLabel.Text = DO.M(137633);
            this.secondLabel.AutoSize = true;
            this.secondLabel.Location = new Point(9, 68);
            this.secondLabel.Margin = new Padding(2, 0, 2, 0);
            this.secondLabel.Name = DO.M(1360);
            this.secondLabel.Size = new Size(34, 13);
            this.secondLabel.TabIndex = 4;
            this.secondLabel.Text = DO.M(137644);
            this.extraGroupBox.Controls.Add(this.firstTextBox);
            this.extraGroupBox.Controls.Add(this.optionCheckBox);
            this.extraGroupBox.Controls.Add(this.secondLabel);
            this.extraGroupBox.Controls.Add(this.secondTextBox);
            this.extraGroupBox.Controls.Add(this.firstLabel);
            this.extraGroupBox.Location = new Point(264, 166);
            this.extraGroupBox.Name = DO.M(137655);
            this.extraGroupBox.Size = new Size(398, 99);
            this.extraGroupBox.TabIndex = 6;
            this.extraGroupBox.TabStop = false;
            this.extraGroupBox.Text = DO.M(137680);
            this.idGroupBox.Controls.Add(this.idTextBox);
            this.idGroupBox.Controls.Add(this.idLabel);
            this.idGroupBox.Location = new Point(12, 74);
            this.idGroupBox.Name = DO.M(137705);
            this.idGroupBox.Size = new Size(245, 79);
            this.idGroupBox.TabIndex = 7;
            this.idGroupBox.TabStop = false;
            this.idGroupBox.Text = DO.M(137705);
            this.idTextBox.Location = new Point(57, 34);
            this.idTextBox.Margin = new Padding(2);
            this.idTextBox.Name = DO.M(137730);
            this.idTextBox.ReadOnly = true;
            this.idTextBox.Size = new Size(166, 20);
            this.idTextBox.TabIndex = 4;
            this.idLabel.AutoSize = true;
            this.idLabel.Location = new Point(25, 37);
            this.idLabel.Margin = new Padding(2, 0, 2, 0);
            this.idLabel.Name = DO.M(137751);
            this.idLabel.Size = new Size(28, 13);
            this.idLabel.TabIndex = 5;
            this.idLabel.Text = DO.M(137768);
            this.confirmCheckBox.BackColor = Color.FromArgb(255, 247, 135);
            this.confirmCheckBox.Location = new Point(13, 22);
            this.confirmCheckBox.Name = DO.M(137777);
            this.confirmCheckBox.Size = new Size(494, 46);
            this.confirmCheckBox.TabIndex = 8;
            this.confirmCheckBox.Text = DO.M(137810);
            this.confirmCheckBox.UseVisualStyleBackColor = false;
            this.confirmCheckBox.CheckedChanged += new EventHandler(this.ConfirmCheckBox_CheckedChanged);
            this.primaryGroupBox.Controls.Add(this.primaryCheckBox);
            this.primaryGroupBox.Controls.Add(this.primaryIdTextBox);
            this.primaryGroupBox.Controls.Add(this.primaryIdLabel);
            this.primaryGroupBox.Location = new Point(13, 159);
            this.primaryGroupBox.Name = DO.M(138060);
            this.primaryGroupBox.Size = new Size(245, 86);
            this.primaryGroupBox.TabIndex = 8;
            this.primaryGroupBox.TabStop = false;
            this.primaryGroupBox.Text = DO.M(138060);
            this.primaryIdTextBox.Location = new Point(42, 31);
            this.primaryIdTextBox.Margin = new Padding(2);
            this.primaryIdTextBox.Name = DO.M(138087);
            this.primaryIdTextBox.ReadOnly = true;
            this.primaryIdTextBox.Size = new Size(166, 20);
            this.primaryIdTextBox.TabIndex = 4;
            this.primaryIdLabel.AutoSize = true;
            this.primaryIdLabel.Location = new Point(10, 34);
            this.primaryIdLabel.Margin = new Padding(2, 0, 2, 0);
            this.primaryIdLabel.Name = DO.M(138110);
            this.primaryIdLabel.Size = new Size(28, 13);
            this.primaryIdLabel.TabIndex = 5;
            this.primaryIdLabel.Text = DO.M(137768);
            this.primaryCheckBox.AutoSize = true;
            this.primaryCheckBox.BackColor = Color.FromArgb(255, 247, 135);
            this.primaryCheckBox.Location = new Point(42, 60);
            this.primaryCheckBox.Name = DO.M(138129);
            this.primaryCheckBox.Size = new Size(201, 17);
            this.primaryCheckBox.TabIndex = 6;
            this.primaryCheckBox.Text = DO.M(138154);
            this.primaryCheckBox.UseVisualStyleBackColor = false;
            this.spouseGroupBox.Controls.Add(this.spouseCheckBox);
            this.spouseGroupBox.Controls.Add(this.spouseIdTextBox);
            this.spouseGroupBox.Controls.Add(this.spouseIdLabel);
            this.spouseGroupBox.Location = new Point(262, 74);
            this.spouseGroupBox.Name = DO.M(138231);
            this.spouseGroupBox.Size = new Size(245, 86);
            this.spouseGroupBox.TabIndex = 9;
            this.spouseGroupBox.TabStop = false;
            this.spouseGroupBox.Text = DO.M(324);
            this.spouseCheckBox.AutoSize = true;
            this.spouseCheckBox.BackColor = Color.FromArgb(255, 247, 135);
            this.spouseCheckBox.Location = new Point(42, 60);
            this.spouseCheckBox.Name = DO.M(138258);
            this.spouseCheckBox.Size = new Size(201, 17);
            this.spouseCheckBox.TabIndex = 6;
            this.spouseCheckBox.Text = DO.M(138154);
            this.spouseCheckBox.UseVisualStyleBackColor = false;
            this.spouseIdTextBox.Location = new Point(42, 31);
            this.spouseIdTextBox.Margin = new Padding(2);
            this.spouseIdTextBox.Name = DO.M(138283);
            this.spouseIdTextBox.ReadOnly = true;
            this.spouseIdTextBox.Size = new Size(166, 20);
            this.spouseIdTextBox.TabIndex = 4;
            this.spouseIdLabel.AutoSize = true;
            this.spouseIdLabel.Location = new Point(10, 34);
            this.spouseIdLabel.Margin = new Padding(2, 0, 2, 0);
            this.spouseIdLabel.Name = DO.M(138306);
            this.spouseIdLabel.Size = new Size(28, 13);
            this.spouseIdLabel.TabIndex = 5;
            this.spouseIdLabel.Text = DO.M(137768);
            this.buttonPanel.BackColor = Color.DeepSkyBlue;
            this.buttonPanel.BorderStyle = BorderStyle.FixedSingle;
            this.buttonPanel.Dock = DockStyle.Bottom;
            this.buttonPanel.Location = new Point(0, 171);
            this.buttonPanel.Name = DO.M(3058);
            this.buttonPanel.Size = new Size(523, 46);
            this.buttonPanel.TabIndex = 10;
            this.buttonPanel.Z += new EventHandler(this.OnOkClicked);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(523, 217);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.spouseGroupBox);
            this.Controls.Add(this.primaryGroupBox);
            this.Controls.Add(this.confirmCheckBox);
            this.Controls.Add(this.idGroupBox);
            this.Controls.Add(this.extraGroupBox);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Margin = new Padding(2);
            this.Name = DO.M(138325);
            this.Text = DO.M(60299);
            this.Load += new EventHandler(this.QS_Load);
            this.extraGroupBox.ResumeLayout(false);
            this.extraGroupBox.PerformLayout();
            this.idGroupBox.ResumeLayout(false);
            this.idGroupBox.PerformLayout();
            this.primaryGroupBox.ResumeLayout(false);
            this.primaryGroupBox.PerformLayout();
            this.spouseGroupBox.ResumeLayout(false);
            this.spouseGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
