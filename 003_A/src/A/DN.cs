/*
 * Shows four read-only path boxes, each next to a GL that opens one shared OpenFileDialog, and
 * keeps them in step with four members of PW.GY: UY, EY, YY and MY. On Load, each box shows its
 * PW.GY value. When that value is null or empty, the box shows the install directory joined to a
 * DO.M string instead; for three of the four boxes that string depends on whether JRM.C is
 * BLM.English. A click on a GL shows the dialog and, on OK, writes the chosen file first into the
 * box and then into the matching PW.GY member. The defaults shown on Load are never written back.
 * When JRM.C is not BLM.English, Load also replaces the layout text of the labels and GLs.
 */
namespace A
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ZenleRex.TaxEngine; // ApplicationStorage

    /// <summary>
    /// Besides the controls, the only state is in PW.GY. The path boxes are read-only, so only
    /// DN_Load and the four click handlers set their text, and each box shows what PW.GY held at
    /// Load or the last file accepted in the dialog.
    /// </summary>
    public class DN : UserControl
    {
        private IContainer _component = null;
        private GroupBox _groupBox1;
        private Label _label1;
        private Label _fileNoticeLabel;
        /// <summary>
        /// Each GL is wired in InitializeComponentState to the handler that fills the text box
        /// beside it, and that handler's name does not always match the GL's name. Check the Click
        /// wiring, not the field name, before changing which path a GL edits.
        /// </summary>
        private GL _fileNoticeButton;
        private TextBox _fileNoticeTextBox;
        private TextBox _consumerInformationTextBox;
        private TextBox _discrepancyRefundTextBox;
        private TextBox _certificationTextBox;
        private Label _label3;
        /// <summary>
        /// One OpenFileDialog serves all four handlers. Each handler sets CheckFileExists and
        /// Filter again before showing it, so the filter chosen on an earlier click never carries
        /// over to the next one.
        /// </summary>
        private OpenFileDialog _consInfoDlg;
        private Label _label4;
        private Label _copiesEtcLabel;
        private GL _certificationChangeButton;
        private GL _copiesEtcDefaultButton;
        private GL _consumerInformationDefaultButton;

        /// <summary>
        /// The constructor only builds and places controls. Paths and translated text are applied
        /// in the Load event, so PW.GY is read when the control is first loaded, not when it is
        /// constructed.
        /// </summary>
        public DN()
        {
            InitializeComponentState();
        }

        /// <summary>
        /// Overwrites the layout text of five labels. The unnumbered line below gives all four GLs
        /// one shared DO.M(9545) string, replacing the DO.M(9226) text each got in
        /// InitializeComponentState. DN_Load calls this only when JRM.C is not BLM.English, so the
        /// English case keeps the layout text.
        /// </summary>
        private void SetTextStrings()
        {
            _copiesEtcLabel.Text = DO.M(557360);
            _label3.Text = DO.M(557399);
            _label1.Text = DO.M(557464);
            _fileNoticeLabel.Text = DO.M(557527);
            _label4.Text = DO.M(557731);

            // Buttons
            _copiesEtcDefaultButton.Text = _certificationChangeButton.Text = _fileNoticeButton.Text = _consumerInformationDefaultButton.Text = DO.M(9545);
        }

        private void DN_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// For each of the four boxes, uses the stored PW.GY value when it is non-empty, otherwise
        /// installDir plus a DO.M suffix. The fallback appears only on screen. PW.GY keeps its
        /// empty value until the user accepts a file in the dialog.
        /// </summary>
        private void DN_Load(object sender, EventArgs e)
        {
            // Display file paths from settings, else defaults
            string installDir = ApplicationStorage.InstallDir ?? "";

            // Computed once and used twice: it picks the default suffix for three of the boxes and
            // decides whether SetTextStrings runs at the end.
            bool isEnglish = JRM.C == BLM.English;

            // ConsumerInformationTextBox
            if (string.IsNullOrEmpty(PW.GY.UY))
            {
                // This default uses the same DO.M(513574) suffix in both languages. Because
                // installDir falls back to an empty string, a null InstallDir with an empty UY
                // shows that suffix alone.
                _consumerInformationTextBox.Text = installDir + DO.M(513574);
            }
            else
            {
                // A stored value is shown as it is. Nothing here checks that the file still
                // exists; only the dialog enforces CheckFileExists.
                _consumerInformationTextBox.Text = PW.GY.UY;
            }

            // FileNoticeTextBox
            if (string.IsNullOrEmpty(PW.GY.EY))
            {
                _fileNoticeTextBox.Text = installDir + (isEnglish ? DO.M(511118) : DO.M(511063));
            }
            else
            {
                _fileNoticeTextBox.Text = PW.GY.EY;
            }

            // DiscrepancyRefundTextBox
            if (string.IsNullOrEmpty(PW.GY.YY))
            {
                _discrepancyRefundTextBox.Text = installDir + (isEnglish ? DO.M(513323) : DO.M(513256));
            }
            else
            {
                _discrepancyRefundTextBox.Text = PW.GY.YY;
            }

            // CertificationTextBox
            if (string.IsNullOrEmpty(PW.GY.MY))
            {
                _certificationTextBox.Text = installDir + (isEnglish ? DO.M(557942) : DO.M(557897));
            }
            else
            {
                _certificationTextBox.Text = PW.GY.MY;
            }

            // Runs after the paths are filled. SetTextStrings touches only labels and GLs, never
            // the path boxes, so the order of the two steps does not change the result.
            if (!isEnglish)
            {
                SetTextStrings();
            }
        }

        /// <summary>
        /// Attached to _fileNoticeButton, the GL placed level with the consumer information box at
        /// y 101. With CheckFileExists set, the dialog accepts only existing files. On OK, the path
        /// goes into _consumerInformationTextBox and then into PW.GY.UY; Cancel leaves both
        /// unchanged. This is the only handler that uses filter DO.M(557983); the other three use
        /// DO.M(558066).
        /// </summary>
        private void _consumerInformationChangeButton_Click(object sender, EventArgs e)
        {
            _consInfoDlg.CheckFileExists = true;
            _consInfoDlg.Filter = DO.M(557983);

            if (_consInfoDlg.ShowDialog(this) == DialogResult.OK)
            {
                _consumerInformationTextBox.Text = _consInfoDlg.FileName;
                // Saved as soon as OK is pressed, with no separate apply step. The value is read
                // back from the box just written, so the box and PW.GY.UY hold the same string.
                PW.GY.UY = _consumerInformationTextBox.Text;
            }
            _consInfoDlg.Dispose();
        }

        /// <summary>
        /// Fills _fileNoticeTextBox and PW.GY.EY. It is attached to _certificationChangeButton, the
        /// GL at y 176, level with the file notice box at y 179. Cancel changes nothing.
        /// </summary>
        private void _certificationChangeButton_Click(object sender, EventArgs e)
        {
            _consInfoDlg.CheckFileExists = true;
            _consInfoDlg.Filter = DO.M(558066);

            if (_consInfoDlg.ShowDialog(this) == DialogResult.OK)
            {
                _fileNoticeTextBox.Text = _consInfoDlg.FileName;
                PW.GY.EY = _fileNoticeTextBox.Text;
            }
            _consInfoDlg.Dispose();
        }

        /// <summary>
        /// Attached to _copiesEtcDefaultButton, the GL at y 238 beside the discrepancy refund box.
        /// On OK, it stores the chosen file in _discrepancyRefundTextBox and in PW.GY.YY.
        /// </summary>
        private void _discrepancyRefundChangeButton_Click(object sender, EventArgs e)
        {
            _consInfoDlg.CheckFileExists = true;
            _consInfoDlg.Filter = DO.M(558066);

            if (_consInfoDlg.ShowDialog(this) == DialogResult.OK)
            {
                _discrepancyRefundTextBox.Text = _consInfoDlg.FileName;
                PW.GY.YY = _discrepancyRefundTextBox.Text;
            }
            _consInfoDlg.Dispose();
        }

        /// <summary>
        /// Attached to _consumerInformationDefaultButton, the GL at y 302 beside the certification
        /// box at y 305. On OK, the chosen file goes into _certificationTextBox and PW.GY.MY.
        /// </summary>
        private void _copiesEtcChangeButton_Click(object sender, EventArgs e)
        {
            _consInfoDlg.CheckFileExists = true;
            _consInfoDlg.Filter = DO.M(558066);

            if (_consInfoDlg.ShowDialog(this) == DialogResult.OK)
            {
                _certificationTextBox.Text = _consInfoDlg.FileName;
                PW.GY.MY = _certificationTextBox.Text;
            }
            _consInfoDlg.Dispose();
        }

        /// <summary>
        /// Releases _component only when disposing is true. base.Dispose runs in both cases, and
        /// through it the group box and every control inside it are disposed.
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

        /// <summary>
        /// Every control is created before any property is set, so the Controls.Add calls below can
        /// refer to all of them. Layout stays suspended on the group box and on this control while
        /// sizes and positions are assigned, then is resumed once at the end.
        /// </summary>
        private void InitializeComponentState()
        {
            _groupBox1 = new GroupBox();
            _label3 = new Label();
            _discrepancyRefundTextBox = new TextBox();
            _label4 = new Label();
            _certificationTextBox = new TextBox();
            _label1 = new Label();
            _fileNoticeLabel = new Label();
            _fileNoticeTextBox = new TextBox();
            _fileNoticeButton = new GL();
            _copiesEtcLabel = new Label();
            _consInfoDlg = new OpenFileDialog();
            _consumerInformationTextBox = new TextBox();
            _consumerInformationDefaultButton = new GL();
            _certificationChangeButton = new GL();
            _copiesEtcDefaultButton = new GL();

            _groupBox1.SuspendLayout();
            this.SuspendLayout();

            // groupBox1
            _groupBox1.BackColor = SystemColors.Control;
            // Children go into _groupBox1, and only _groupBox1 is added to this control. All
            // Location values below are therefore relative to the group box, which sits at (19,
            // 26).
            _groupBox1.Controls.Add(_consumerInformationDefaultButton);
            _groupBox1.Controls.Add(_copiesEtcDefaultButton);
            _groupBox1.Controls.Add(_certificationTextBox);
            _groupBox1.Controls.Add(_discrepancyRefundTextBox);
            _groupBox1.Controls.Add(_certificationChangeButton);
            _groupBox1.Controls.Add(_fileNoticeTextBox);
            _groupBox1.Controls.Add(_fileNoticeButton);
            _groupBox1.Controls.Add(_consumerInformationTextBox);
            _groupBox1.Controls.Add(_label4);
            _groupBox1.Controls.Add(_copiesEtcLabel);
            _groupBox1.Controls.Add(_label3);
            _groupBox1.Controls.Add(_label1);
            _groupBox1.Controls.Add(_fileNoticeLabel);
            // Child controls take the group box's blue ForeColor unless they set their own, which
            // is why each label below sets SystemColors.ControlText.
            _groupBox1.ForeColor = Color.Blue;
            _groupBox1.Location = new Point(19, 26);
            _groupBox1.Name = DO.M(324);
            _groupBox1.Size = new Size(642, 441);
            _groupBox1.TabIndex = 0;
            _groupBox1.TabStop = false;

            // copiesEtcLabel
            _copiesEtcLabel.AutoSize = true;
            _copiesEtcLabel.ForeColor = SystemColors.ControlText;
            _copiesEtcLabel.Location = new Point(33, 289);
            _copiesEtcLabel.Name = DO.M(558125);
            _copiesEtcLabel.Size = new Size(109, 13);
            _copiesEtcLabel.TabIndex = 19;
            // This text holds only until DN_Load runs. SetTextStrings replaces it when JRM.C is
            // not BLM.English.
            _copiesEtcLabel.Text = DO.M(558150);

            // certificationTextBox
            _certificationTextBox.BackColor = SystemColors.Window;
            _certificationTextBox.BorderStyle = BorderStyle.FixedSingle;
            _certificationTextBox.Location = new Point(36, 305);
            _certificationTextBox.Name = DO.M(558193);
            // ReadOnly means the user cannot type a path. A value reaches this box only from
            // DN_Load or a dialog handler, and the same holds for the other three path boxes.
            _certificationTextBox.ReadOnly = true;
            _certificationTextBox.Size = new Size(495, 20);
            _certificationTextBox.TabIndex = 18;

            // label3
            _label3.AutoSize = true;
            _label3.ForeColor = SystemColors.ControlText;
            _label3.Location = new Point(33, 225);
            _label3.Name = DO.M(558222);
            _label3.Size = new Size(160, 13);
            _label3.TabIndex = 17;
            _label3.Text = DO.M(558253);

            // discrepancyRefundTextBox
            _discrepancyRefundTextBox.BackColor = SystemColors.Window;
            _discrepancyRefundTextBox.BorderStyle = BorderStyle.FixedSingle;
            _discrepancyRefundTextBox.Location = new Point(36, 241);
            _discrepancyRefundTextBox.Name = DO.M(558316);
            _discrepancyRefundTextBox.ReadOnly = true;
            _discrepancyRefundTextBox.Size = new Size(495, 20);
            _discrepancyRefundTextBox.TabIndex = 16;

            // fileNoticeTextBox
            _fileNoticeTextBox.BackColor = SystemColors.Window;
            _fileNoticeTextBox.BorderStyle = BorderStyle.FixedSingle;
            _fileNoticeTextBox.Location = new Point(36, 179);
            _fileNoticeTextBox.Name = DO.M(558351);
            _fileNoticeTextBox.ReadOnly = true;
            _fileNoticeTextBox.Size = new Size(495, 20);
            _fileNoticeTextBox.TabIndex = 14;

            // label1
            _label1.AutoSize = true;
            _label1.ForeColor = SystemColors.ControlText;
            _label1.Location = new Point(33, 163);
            _label1.Name = DO.M(1419);
            _label1.Size = new Size(126, 13);
            _label1.TabIndex = 13;
            _label1.Text = DO.M(558394);

            // consumerInformationTextBox
            _consumerInformationTextBox.BackColor = SystemColors.Window;
            _consumerInformationTextBox.BorderStyle = BorderStyle.FixedSingle;
            _consumerInformationTextBox.Location = new Point(36, 101);
            _consumerInformationTextBox.Name = DO.M(558449);
            _consumerInformationTextBox.ReadOnly = true;
            _consumerInformationTextBox.Size = new Size(495, 20);
            _consumerInformationTextBox.TabIndex = 11;

            // fileNoticeLabel
            _fileNoticeLabel.AutoSize = true;
            _fileNoticeLabel.ForeColor = SystemColors.ControlText;
            _fileNoticeLabel.Location = new Point(33, 85);
            _fileNoticeLabel.Name = DO.M(558472);
            _fileNoticeLabel.Size = new Size(498, 13);
            _fileNoticeLabel.TabIndex = 10;
            _fileNoticeLabel.Text = DO.M(558491);

            // label4
            _label4.AutoSize = true;
            _label4.ForeColor = SystemColors.ControlText;
            _label4.Location = new Point(33, 42);
            _label4.Name = DO.M(1360);
            _label4.Size = new Size(305, 13);
            _label4.TabIndex = 4;
            _label4.Text = DO.M(558699);

            // consInfoDlg (OpenFileDialog)
            _consInfoDlg.FileName = DO.M(558835);

            // consumerInformationDefaultButton
            _consumerInformationDefaultButton.XY = Color.FromArgb(0, 64, 64);
            _consumerInformationDefaultButton.KY = Color.Black;
            _consumerInformationDefaultButton.TY = Color.Red;
            _consumerInformationDefaultButton.VY = Color.White;
            _consumerInformationDefaultButton.Location = new Point(550, 302);
            _consumerInformationDefaultButton.Name = DO.M(558866);
            _consumerInformationDefaultButton.Size = new Size(75, 23);
            _consumerInformationDefaultButton.TabIndex = 21;
            _consumerInformationDefaultButton.Text = DO.M(9226);
            // The Click goes to _copiesEtcChangeButton_Click, which fills the certification box.
            // This GL sits at (550, 302), level with that box at y 305.
            _consumerInformationDefaultButton.Click += new EventHandler(_copiesEtcChangeButton_Click);

            // copiesEtcDefaultButton
            _copiesEtcDefaultButton.XY = Color.FromArgb(0, 64, 64);
            _copiesEtcDefaultButton.KY = Color.Black;
            _copiesEtcDefaultButton.TY = Color.Red;
            _copiesEtcDefaultButton.VY = Color.White;
            _copiesEtcDefaultButton.Location = new Point(550, 238);
            _copiesEtcDefaultButton.Name = DO.M(558903);
            _copiesEtcDefaultButton.Size = new Size(75, 23);
            _copiesEtcDefaultButton.TabIndex = 20;
            _copiesEtcDefaultButton.Text = DO.M(9226);
            // The Click goes to _discrepancyRefundChangeButton_Click. The GL sits at y 238, beside
            // _discrepancyRefundTextBox at y 241.
            _copiesEtcDefaultButton.Click += new EventHandler(_discrepancyRefundChangeButton_Click);

            // certificationChangeButton
            _certificationChangeButton.XY = Color.FromArgb(0, 64, 64);
            _certificationChangeButton.KY = Color.Black;
            _certificationChangeButton.TY = Color.Red;
            _certificationChangeButton.VY = Color.White;
            _certificationChangeButton.Location = new Point(550, 176);
            _certificationChangeButton.Name = DO.M(558946);
            _certificationChangeButton.Size = new Size(75, 23);
            _certificationChangeButton.TabIndex = 15;
            _certificationChangeButton.Text = DO.M(9226);
            // The Click goes to the handler that fills _fileNoticeTextBox, the box level with this
            // GL at y 176.
            _certificationChangeButton.Click += new EventHandler(_certificationChangeButton_Click);

            // fileNoticeButton
            _fileNoticeButton.XY = Color.FromArgb(0, 64, 64);
            _fileNoticeButton.KY = Color.Black;
            _fileNoticeButton.TY = Color.Red;
            _fileNoticeButton.VY = Color.White;
            _fileNoticeButton.Location = new Point(550, 101);
            _fileNoticeButton.Name = DO.M(558987);
            _fileNoticeButton.Size = new Size(75, 23);
            _fileNoticeButton.TabIndex = 12;
            _fileNoticeButton.Text = DO.M(9226);
            // The Click goes to _consumerInformationChangeButton_Click, matching
            // _consumerInformationTextBox, which sits at the same y of 101.
            _fileNoticeButton.Click += new EventHandler(_consumerInformationChangeButton_Click);

            // Font-based autoscaling against a 6 by 13 base lets the fixed pixel positions above
            // grow with a larger system font.
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            Controls.Add(_groupBox1);
            Name = DO.M(559008);
            Size = new Size(685, 499);
            // DN_Load is attached here, so no PW.GY value is read until the Load event fires.
            Load += new EventHandler(DN_Load);
            Leave += new EventHandler(DN_Leave);

            // ResumeLayout(false) resumes layout without laying out at once. PerformLayout then
            // lays out the group box's children in one pass, and the outer control is resumed
            // last.
            _groupBox1.ResumeLayout(false);
            _groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
