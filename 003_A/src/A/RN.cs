/*
 * Shows a panel that edits three members of PW.GY: a folder path (RE), a checkbox flag (KE), and a
 * string (JE) typed twice into two boxes masked with '#'. RN_Load copies all three into the
 * controls and, when JRM.C is not BLM.English, replaces the layout text through SetTextStrings.
 * Each write-back has its own trigger. The flag is written on every CheckedChanged. The folder is
 * written only when the dialog returns OK with a rooted path. JE is written only when a click on
 * _goodButton finds both boxes equal. A separate checkbox switches masking of both boxes on or
 * off.
 */
namespace A
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Besides the controls, the only state is in PW.GY, and nothing is saved on Leave. Text typed
    /// into the two masked boxes reaches PW.GY.JE only through _goodButton.
    /// </summary>
    public class RN : UserControl
    {
        private IContainer _component = null;
        private GroupBox _groupBox1;
        private Label _label1;
        private TextBox _outFolderTextBox;
        private GL _outFolderButton;
        /// <summary>
        /// A CheckBox, not a GL, despite its name. Its Checked state maps directly onto PW.GY.KE.
        /// </summary>
        private CheckBox _xmlButton;
        private Label _label3;
        private Label _label4;
        private Label _label5;
        private Label _label6;
        private GroupBox _groupBox2;
        /// <summary>
        /// With _consumerText2Box, forms an entry-and-confirm pair. Both boxes start from PW.GY.JE,
        /// use the same mask character, and are toggled together by _hidePassword.
        /// </summary>
        private TextBox _consumerTextBox;
        private Label _label7;
        private Label _label8;
        private Label _label9;
        private Label _label10;
        private TextBox _consumerText2Box;
        private Label _label11;
        private GL _goodButton;
        private Label _label12;
        private Label _label13;
        private CheckBox _hidePassword;
        /// <summary>
        /// Created once in InitializeComponentState and shown by every click on _outFolderButton.
        /// </summary>
        private FolderBrowserDialog _outFolderDlg;

        public RN()
        {
            InitializeComponentState();
        }

        /// <summary>
        /// Creates all controls first, then suspends layout on both group boxes and on this control
        /// while their properties are set. _groupBox2 is nested inside _groupBox1, so its location
        /// (30, 260) is relative to the outer group, which sits at (19, 26) in this control.
        /// </summary>
        private void InitializeComponentState()
        {
            _groupBox1 = new GroupBox();
            _goodButton = new GL();
            _outFolderButton = new GL();
            _outFolderTextBox = new TextBox();
            _label1 = new Label();
            _xmlButton = new CheckBox();
            _label3 = new Label();
            _label4 = new Label();
            _label5 = new Label();
            _label6 = new Label();
            _groupBox2 = new GroupBox();
            _hidePassword = new CheckBox();
            _outFolderDlg = new FolderBrowserDialog();
            _consumerText2Box = new TextBox();
            _consumerTextBox = new TextBox();
            _label7 = new Label();
            _label8 = new Label();
            _label9 = new Label();
            _label10 = new Label();
            _label11 = new Label();
            _label12 = new Label();
            _label13 = new Label();

            _groupBox1.SuspendLayout();
            _groupBox2.SuspendLayout();
            this.SuspendLayout();

            // groupBox1
            _groupBox1.BackColor = SystemColors.Control;
            // _groupBox1 holds the nested _groupBox2 together with the folder picker, the flag
            // checkbox and the explanatory labels. The masked boxes and their confirm GL live
            // inside _groupBox2.
            _groupBox1.Controls.Add(_groupBox2);
            _groupBox1.Controls.Add(_label10);
            _groupBox1.Controls.Add(_label11);
            _groupBox1.Controls.Add(_label12);
            _groupBox1.Controls.Add(_label13);
            _groupBox1.Controls.Add(_label6);
            _groupBox1.Controls.Add(_xmlButton);
            _groupBox1.Controls.Add(_outFolderButton);
            _groupBox1.Controls.Add(_outFolderTextBox);
            _groupBox1.Controls.Add(_label1);
            _groupBox1.ForeColor = Color.Blue;
            _groupBox1.Location = new Point(19, 26);
            _groupBox1.Name = DO.M(324);
            _groupBox1.Size = new Size(642, 441);
            _groupBox1.TabIndex = 0;
            _groupBox1.TabStop = false;

            // groupBox2
            _groupBox2.Controls.Add(_hidePassword);
            _groupBox2.Controls.Add(_goodButton);
            _groupBox2.Controls.Add(_label3);
            _groupBox2.Controls.Add(_label4);
            _groupBox2.Controls.Add(_label5);
            _groupBox2.Controls.Add(_consumerText2Box);
            _groupBox2.Controls.Add(_label7);
            _groupBox2.Controls.Add(_label8);
            _groupBox2.Controls.Add(_label9);
            _groupBox2.Controls.Add(_consumerTextBox);
            _groupBox2.Location = new Point(30, 260);
            _groupBox2.Name = DO.M(8262);
            _groupBox2.Size = new Size(589, 166);
            _groupBox2.TabIndex = 9;
            _groupBox2.TabStop = false;
            _groupBox2.Text = DO.M(555654);

            // hidePassword
            _hidePassword.AutoSize = true;
            _hidePassword.ForeColor = SystemColors.ControlText;
            _hidePassword.Location = new Point(134, 128);
            _hidePassword.Name = DO.M(555717);
            _hidePassword.Size = new Size(108, 17);
            _hidePassword.TabIndex = 14;
            _hidePassword.Text = DO.M(555740);
            _hidePassword.UseVisualStyleBackColor = true;
            // Starts unchecked, so the '#' masks set below stay in place until the user checks
            // this box.
            _hidePassword.CheckedChanged += new EventHandler(_hidePassword_CheckedChanged);

            // goodButton
            _goodButton.XY = Color.FromArgb(0, 64, 64);
            _goodButton.KY = Color.Black;
            _goodButton.TY = Color.Red;
            _goodButton.VY = Color.White;
            _goodButton.Location = new Point(403, 99);
            _goodButton.Name = DO.M(555771);
            _goodButton.Size = new Size(75, 23);
            _goodButton.TabIndex = 10;
            _goodButton.Text = DO.M(23425);
            // This handler is the only code that writes PW.GY.JE.
            _goodButton.Click += new EventHandler(_goodButton_Click);

            // label3
            _label3.AutoSize = true;
            _label3.ForeColor = SystemColors.ControlText;
            _label3.Location = new Point(9, 150);
            _label3.Name = DO.M(309606);
            _label3.Size = new Size(479, 13);
            _label3.TabIndex = 13;
            _label3.Text = DO.M(555786);

            // label4
            _label4.AutoSize = true;
            _label4.ForeColor = SystemColors.ControlText;
            _label4.Location = new Point(400, 80);
            _label4.Name = DO.M(1059);
            _label4.Size = new Size(73, 13);
            _label4.TabIndex = 12;
            _label4.Text = DO.M(555990);

            // label5
            _label5.AutoSize = true;
            _label5.ForeColor = SystemColors.ControlText;
            _label5.Location = new Point(400, 67);
            _label5.Name = DO.M(1033);
            _label5.Size = new Size(122, 13);
            _label5.TabIndex = 11;
            _label5.Text = DO.M(556017);

            _consumerText2Box.BackColor = Color.FromArgb(255, 247, 135);
            _consumerText2Box.BorderStyle = BorderStyle.FixedSingle;
            _consumerText2Box.Location = new Point(134, 102);
            _consumerText2Box.Name = DO.M(556068);
            // Set at design time so the box starts masked. _hidePassword_CheckedChanged clears
            // this mask and restores it.
            _consumerText2Box.PasswordChar = '#';
            _consumerText2Box.Size = new Size(206, 20);
            _consumerText2Box.TabIndex = 4;

            _label7.AutoSize = true;
            _label7.ForeColor = SystemColors.ControlText;
            _label7.Location = new Point(12, 109);
            _label7.Name = DO.M(1005);
            _label7.Size = new Size(113, 13);
            _label7.TabIndex = 3;
            _label7.Text = DO.M(556093);

            _label8.AutoSize = true;
            _label8.ForeColor = SystemColors.ControlText;
            _label8.Location = new Point(12, 74);
            _label8.Name = DO.M(937);
            _label8.Size = new Size(91, 13);
            _label8.TabIndex = 2;
            _label8.Text = DO.M(556136);

            _label9.AutoSize = true;
            _label9.ForeColor = SystemColors.ControlText;
            _label9.Location = new Point(9, 29);
            _label9.Name = DO.M(309621);
            _label9.Size = new Size(388, 13);
            _label9.TabIndex = 1;
            _label9.Text = DO.M(556169);

            _consumerTextBox.BackColor = Color.FromArgb(255, 247, 135);
            _consumerTextBox.BorderStyle = BorderStyle.FixedSingle;
            _consumerTextBox.Location = new Point(134, 67);
            _consumerTextBox.Name = DO.M(556333);
            _consumerTextBox.PasswordChar = '#';
            _consumerTextBox.Size = new Size(206, 20);
            _consumerTextBox.TabIndex = 0;

            _label10.AutoSize = true;
            // Only _label10 and _label11 use this bold 9-point font, which is why their Size
            // heights are 15 rather than the 13 of the other labels.
            _label10.Font = new Font(DO.M(404), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _label10.ForeColor = SystemColors.ControlText;
            _label10.Location = new Point(36, 157);
            _label10.Name = DO.M(305219);
            _label10.Size = new Size(374, 15);
            _label10.TabIndex = 8;
            _label10.Text = DO.M(556358);

            _label11.AutoSize = true;
            _label11.Font = new Font(DO.M(404), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _label11.ForeColor = SystemColors.ControlText;
            _label11.Location = new Point(36, 142);
            _label11.Name = DO.M(1279);
            _label11.Size = new Size(555, 15);
            _label11.TabIndex = 7;
            _label11.Text = DO.M(556473);

            _label12.AutoSize = true;
            _label12.ForeColor = SystemColors.ControlText;
            _label12.Location = new Point(33, 113);
            _label12.Name = DO.M(1334);
            _label12.Size = new Size(162, 13);
            _label12.TabIndex = 6;
            _label12.Text = DO.M(556645);

            _label13.AutoSize = true;
            _label13.ForeColor = SystemColors.ControlText;
            _label13.Location = new Point(33, 100);
            _label13.Name = DO.M(1347);
            _label13.Size = new Size(590, 13);
            _label13.TabIndex = 5;
            _label13.Text = DO.M(556716);

            // label6
            _label6.AutoSize = true;
            _label6.ForeColor = SystemColors.ControlText;
            _label6.Location = new Point(30, 87);
            _label6.Name = DO.M(1360);
            _label6.Size = new Size(575, 13);
            _label6.TabIndex = 4;
            _label6.Text = DO.M(556974);

            // xmlButton
            _xmlButton.AutoSize = true;
            // Paired with UseVisualStyleBackColor set to false below, so the checkbox paints this
            // BackColor instead of the visual-style background.
            _xmlButton.BackColor = Color.FromArgb(255, 247, 135);
            _xmlButton.ForeColor = SystemColors.ControlText;
            _xmlButton.Location = new Point(30, 48);
            _xmlButton.Name = DO.M(215387);
            _xmlButton.Size = new Size(156, 17);
            _xmlButton.TabIndex = 3;
            _xmlButton.Text = DO.M(557222);
            _xmlButton.UseVisualStyleBackColor = false;
            // The handler writes PW.GY.KE at once, so a change to this flag has no cancel step.
            _xmlButton.CheckedChanged += new EventHandler(_xmlButton_CheckedChanged);

            // outFolderButton
            _outFolderButton.XY = Color.FromArgb(0, 64, 64);
            _outFolderButton.KY = Color.Black;
            _outFolderButton.TY = Color.Red;
            _outFolderButton.VY = Color.White;
            // Placed level with _outFolderTextBox at y 217, the box its handler fills.
            _outFolderButton.Location = new Point(544, 217);
            _outFolderButton.Name = DO.M(9207);
            _outFolderButton.Size = new Size(75, 23);
            _outFolderButton.TabIndex = 2;
            _outFolderButton.Text = DO.M(9226);
            _outFolderButton.Click += new EventHandler(_outFolderButton_Click);

            // outFolderTextBox
            _outFolderTextBox.BackColor = SystemColors.Window;
            _outFolderTextBox.BorderStyle = BorderStyle.FixedSingle;
            _outFolderTextBox.Location = new Point(30, 217);
            _outFolderTextBox.Name = DO.M(557277);
            // Read-only, so the only ways a folder enters this box are RN_Load and an accepted
            // dialog choice.
            _outFolderTextBox.ReadOnly = true;
            _outFolderTextBox.Size = new Size(495, 20);
            _outFolderTextBox.TabIndex = 0;

            // label1
            _label1.AutoSize = true;
            _label1.ForeColor = SystemColors.ControlText;
            _label1.Location = new Point(27, 201);
            _label1.Name = DO.M(1419);
            _label1.Size = new Size(90, 13);
            _label1.TabIndex = 1;
            _label1.Text = DO.M(557298);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            Controls.Add(_groupBox1);
            Name = DO.M(557333);
            Size = new Size(685, 499);
            // RN_Load is attached here, so PW.GY is first read on the Load event, not in the
            // constructor.
            Load += new EventHandler(RN_Load);
            Leave += new EventHandler(RN_Leave);

            // Layout resumes for the outer group, then the nested group, and finally this control.
            // Each group's PerformLayout lays out its children in one pass.
            _groupBox1.ResumeLayout(false);
            _groupBox1.PerformLayout();
            _groupBox2.ResumeLayout(false);
            _groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Replaces the text of every label, both checkboxes, the _groupBox2 caption and both GLs.
        /// _goodButton gets DO.M(553732), while _outFolderButton gets DO.M(9545), the same string
        /// DN gives its GLs. _groupBox1 has no text set here or in the layout.
        /// </summary>
        private void SetTextStrings()
        {
            _groupBox2.Text = DO.M(553576);
            _hidePassword.Text = DO.M(553681);
            _goodButton.Text = DO.M(553732);
            _label3.Text = DO.M(553755);
            _label4.Text = DO.M(553993);
            _label5.Text = DO.M(554026);
            _label7.Text = DO.M(554111);
            _label8.Text = DO.M(554162);
            _label9.Text = DO.M(554209);
            _label10.Text = DO.M(554377);
            _label11.Text = DO.M(554525);
            _label12.Text = DO.M(554731);
            _label13.Text = DO.M(554838);
            _label6.Text = DO.M(555138);
            _xmlButton.Text = DO.M(555502);
            _outFolderButton.Text = DO.M(9545);
            _label1.Text = DO.M(555601);
        }

        private void RN_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Both masked boxes receive JE, so they start equal, and an immediate _goodButton click
        /// stores JE unchanged. Setting _xmlButton.Checked raises CheckedChanged only when KE
        /// differs from the current state, and the handler then writes KE back to itself with no
        /// net change.
        /// </summary>
        private void RN_Load(object sender, EventArgs e)
        {
            _outFolderTextBox.Text = PW.GY.RE;
            _consumerTextBox.Text = _consumerText2Box.Text = PW.GY.JE;
            _xmlButton.Checked = PW.GY.KE;

            // Runs after the values are loaded. Neither step reads what the other sets, so their
            // order does not change the result.
            if (JRM.C != BLM.English)
                SetTextStrings();
        }

        /// <summary>
        /// string.Equals compares ordinally and is case-sensitive. For example, "abc" and "abC"
        /// differ, so the message OBY.W((DBY)467) is shown and PW.GY.JE keeps its previous value.
        /// Two empty boxes count as equal, so clicking with both cleared stores an empty string.
        /// </summary>
        private void _goodButton_Click(object sender, EventArgs e)
        {
            if (!_consumerTextBox.Text.Equals(_consumerText2Box.Text))
            {
                var result = MessageBox.Show(this, OBY.W((DBY)467), DO.M(15070) + HRM.A, MessageBoxButtons.OK);
                return;
            }
            // Stores the first box's text only; at this point it equals the second box.
            PW.GY.JE = _consumerTextBox.Text;
        }

        /// <summary>
        /// On OK, the chosen path must be rooted. A path like C:\Out passes; an empty SelectedPath
        /// fails, because Path.IsPathRooted returns false for it. A non-rooted choice shows
        /// OBY.W((DBY)468) and returns, leaving both the box and PW.GY.RE unchanged. Cancel also
        /// changes nothing.
        /// </summary>
        private void _outFolderButton_Click(object sender, EventArgs e)
        {
            // Lets the user create the target folder from inside the dialog.
            _outFolderDlg.ShowNewFolderButton = true;
            if (_outFolderDlg.ShowDialog(this) == DialogResult.OK)
            {
                if (!Path.IsPathRooted(_outFolderDlg.SelectedPath))
                {
                    MessageBox.Show(this, OBY.W((DBY)468), DO.M(15070) + HRM.A, MessageBoxButtons.OK);
                    return;
                }
                _outFolderTextBox.Text = _outFolderDlg.SelectedPath;
                // RE is read back from the box just set, so the box and PW.GY.RE hold the same
                // string.
                PW.GY.RE = _outFolderTextBox.Text;
            }
            _outFolderDlg.Dispose();
        }

        /// <summary>
        /// Runs both for user clicks and when RN_Load sets Checked. Either way, PW.GY.KE ends equal
        /// to the checkbox state.
        /// </summary>
        private void _xmlButton_CheckedChanged(object sender, EventArgs e)
        {
            PW.GY.KE = _xmlButton.Checked;
        }

        /// <summary>
        /// Checked means the text is shown: the mask becomes '\0', which TextBox treats as no
        /// masking. Unchecking restores '#'. Both boxes are always switched together, so their
        /// masking never differs.
        /// </summary>
        private void _hidePassword_CheckedChanged(object sender, EventArgs e)
        {
            if (!_hidePassword.Checked)
            {
                _consumerTextBox.PasswordChar = '#';
                _consumerText2Box.PasswordChar = '#';
            }
            else
            {
                _consumerTextBox.PasswordChar = '\0';
                _consumerText2Box.PasswordChar = '\0';
            }
        }

        /// <summary>
        /// Releases _component only when disposing is true. base.Dispose runs in both cases and
        /// disposes both group boxes and every control nested in them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_component != null)
                {
                    _component.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
