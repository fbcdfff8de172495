/*
 * A Windows Forms dialog that takes four amounts, shows each one split into two capped columns,
 * and keeps a total for each column; callers read the results back through six numeric properties.
 * The constructor reads two flags from the HRM object and then fills the four input boxes.
 * InitializeComponent has already wired TextChanged to RecalculateAmounts, so each new text
 * recalculates. Keystrokes are filtered by AmountTextBox_KeyPress, text is normalized on focus
 * loss by AmountTextBox_Leave, and every change rebuilds all derived boxes from scratch. Form_Load
 * may swap the captions for an alternate set.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using A;

namespace A
{
    public class VK : Form 
    {
        /// <summary>
        /// Source of the two flags below; the shown code reads it only in the constructor.
        /// </summary>
        private HRM taxReturn;
        /// <summary>
        /// When true, the second column of the first three rows is capped by its own limit instead
        /// of sharing the first column's cap.
        /// </summary>
        private bool useAlternateLimits;
        /// <summary>
        /// When true, the second column gets zero for the first three rows and the fourth amount is
        /// left out of the second total.
        /// </summary>
        private bool noSecondColumnCredit;
        private System.Windows.Forms.GroupBox amountsGroupBox;
        private System.Windows.Forms.Label totalLabel;
        private System.Windows.Forms.Label thirdAmountLabel;
        private System.Windows.Forms.TextBox thirdAmountTextBox;
        private System.Windows.Forms.TextBox fourthAmountTextBox;
        private System.Windows.Forms.Label fourthAmountLabel;
        private System.Windows.Forms.Label secondAmountLabel;
        private System.Windows.Forms.TextBox secondAmountTextBox;
        private System.Windows.Forms.TextBox secondColumnTotalTextBox;
        private System.Windows.Forms.TextBox firstAmountTextBox;
        private System.Windows.Forms.Label firstAmountLabel;
        private System.Windows.Forms.TextBox firstColumnTotalTextBox;
        private System.Windows.Forms.TextBox firstAmountFirstColumnTextBox;
        private System.Windows.Forms.TextBox firstAmountSecondColumnTextBox;
        private System.Windows.Forms.TextBox secondAmountFirstColumnTextBox;
        private System.Windows.Forms.TextBox secondAmountSecondColumnTextBox;
        private System.Windows.Forms.TextBox thirdAmountFirstColumnTextBox;
        private System.Windows.Forms.TextBox thirdAmountSecondColumnTextBox;
        private System.Windows.Forms.TextBox fourthAmountFirstColumnTextBox;
        private System.Windows.Forms.TextBox fourthAmountSecondColumnTextBox;
        private System.Windows.Forms.Label firstColumnHeaderLabel;
        private System.Windows.Forms.Label secondColumnHeaderLabel;
        private System.Windows.Forms.GroupBox descriptionGroupBox;
        private System.Windows.Forms.Label descriptionLabel;
        private FR buttonPanel;
        /// <summary>
        /// Stays null unless something assigns it, which is why Dispose checks it before disposing.
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// InitializeComponent must run first so the controls exist and their handlers are attached
        /// before any Text is assigned.
        /// </summary>
        public VK(HRM taxReturn, double firstAmount, double secondAmount, double thirdAmount, double fourthAmount)
        {
            InitializeComponent();
            ShowInTaskbar = false;
            this.taxReturn = taxReturn;
            // Looks up a value on the return object by two keys and turns it into a string, so a
            // non-string result is compared by its text form.
            string value = this.taxReturn.HA( DO.M(26), DO.M(25516)).ToString();
            this.useAlternateLimits = value.Equals(DO.M(25533));
            this.noSecondColumnCredit = (this.taxReturn.AM.Equals(DO.M(24891)));
            // Both flags must already be set here, because an assignment that changes a box's text
            // raises TextChanged and runs RecalculateAmounts with them.
            firstAmountTextBox.Text = firstAmount.ToString();
            secondAmountTextBox.Text = secondAmount.ToString();
            this.thirdAmountTextBox.Text = thirdAmount.ToString();
            fourthAmountTextBox.Text = fourthAmount.ToString();
        }

        /// <summary>
        /// Replaces the captions set in InitializeComponent; it is called only from Form_Load, so
        /// it runs after construction.
        /// </summary>
        private void ApplyAlternateLanguageTexts()
        {
            this.Text = DO.M(314030);
            this.firstColumnHeaderLabel.Text = DO.M(314059);
            this.secondColumnHeaderLabel.Text = DO.M(314096);
            this.firstAmountLabel.Text = DO.M(314139);
            secondAmountLabel.Text = DO.M(314192);
            this.thirdAmountLabel.Text = DO.M(314448);
            fourthAmountLabel.Text = DO.M(314618);
            this.totalLabel.Text = DO.M(142499);
            this.descriptionLabel.Text = DO.M(314661);
        }

        /// <summary>
        /// Any exception from the parser becomes 0.0, so a bad entry counts as zero in the
        /// properties and totals instead of failing.
        /// </summary>
        private double ParseAmount(string text)
        {
            double result;
            try
            {
                result = SG.W(text);
            }
            catch (Exception)
            {
                result = 0.0;
            }
            return result;
        }

        /// <summary>
        /// First input amount; empty text gives 0 without calling the parser.
        /// </summary>
        public double RE
        {
            get
            {
                return (firstAmountTextBox.Text.Length == 0) ? 0 : this.ParseAmount(firstAmountTextBox.Text);
            }
        }

        /// <summary>
        /// Second input amount, with the same empty-text rule.
        /// </summary>
        public double DE
        {
            get
            {
                return (secondAmountTextBox.Text.Length == 0) ? 0 : this.ParseAmount(secondAmountTextBox.Text);
            }
        }

        /// <summary>
        /// Third input amount, with the same empty-text rule.
        /// </summary>
        public double GE
        {
            get
            {
                return (this.thirdAmountTextBox.Text.Length == 0) ? 0 : this.ParseAmount(this.thirdAmountTextBox.Text);
            }
        }

        /// <summary>
        /// Fourth input amount, with the same empty-text rule.
        /// </summary>
        public double HE
        {
            get
            {
                return (fourthAmountTextBox.Text.Length == 0) ? 0 : this.ParseAmount(fourthAmountTextBox.Text);
            }
        }

        /// <summary>
        /// First-column total, parsed from the read-only box, which may carry the suffix appended
        /// by RecalculateAmounts; a parse failure yields 0.
        /// </summary>
        public double ZE
        {
            get
            {
                return (this.firstColumnTotalTextBox.Text.Length == 0) ? 0 : this.ParseAmount(this.firstColumnTotalTextBox.Text);
            }
        }

        /// <summary>
        /// Second-column total, read the same way as the first.
        /// </summary>
        public double TE
        {
            get
            {
                return (secondColumnTotalTextBox.Text.Length == 0) ? 0 : this.ParseAmount(secondColumnTotalTextBox.Text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the description group sits on top, the amounts group below, and the
        /// button panel is docked at the bottom. The four highlighted input boxes get the
        /// TextChanged, Leave and KeyPress handlers. The eight per-row column boxes and the two
        /// totals are read-only and are written only by RecalculateAmounts.
        /// </summary>
        private void InitializeComponent()
        {
            amountsGroupBox = new System.Windows.Forms.GroupBox();
            secondColumnHeaderLabel = new System.Windows.Forms.Label();
            firstColumnHeaderLabel = new System.Windows.Forms.Label();
            fourthAmountSecondColumnTextBox = new System.Windows.Forms.TextBox();
            fourthAmountFirstColumnTextBox = new System.Windows.Forms.TextBox();
            thirdAmountSecondColumnTextBox = new System.Windows.Forms.TextBox();
            thirdAmountFirstColumnTextBox = new System.Windows.Forms.TextBox();
            secondAmountSecondColumnTextBox = new System.Windows.Forms.TextBox();
            secondAmountFirstColumnTextBox = new System.Windows.Forms.TextBox();
            firstAmountSecondColumnTextBox = new System.Windows.Forms.TextBox();
            firstAmountFirstColumnTextBox = new System.Windows.Forms.TextBox();
            firstColumnTotalTextBox = new System.Windows.Forms.TextBox();
            thirdAmountLabel = new System.Windows.Forms.Label();
            thirdAmountTextBox = new System.Windows.Forms.TextBox();
            fourthAmountTextBox = new System.Windows.Forms.TextBox();
            fourthAmountLabel = new System.Windows.Forms.Label();
            secondAmountLabel = new System.Windows.Forms.Label();
            secondAmountTextBox = new System.Windows.Forms.TextBox();
            secondColumnTotalTextBox = new System.Windows.Forms.TextBox();
            totalLabel = new System.Windows.Forms.Label();
            firstAmountTextBox = new System.Windows.Forms.TextBox();
            firstAmountLabel = new System.Windows.Forms.Label();
            descriptionGroupBox = new System.Windows.Forms.GroupBox();
            descriptionLabel = new System.Windows.Forms.Label();
            buttonPanel = new FR();
            amountsGroupBox.SuspendLayout();
            descriptionGroupBox.SuspendLayout();
            SuspendLayout();
            amountsGroupBox.Controls.Add(secondColumnHeaderLabel);
            amountsGroupBox.Controls.Add(firstColumnHeaderLabel);
            amountsGroupBox.Controls.Add(fourthAmountSecondColumnTextBox);
            amountsGroupBox.Controls.Add(fourthAmountFirstColumnTextBox);
            amountsGroupBox.Controls.Add(thirdAmountSecondColumnTextBox);
            amountsGroupBox.Controls.Add(thirdAmountFirstColumnTextBox);
            amountsGroupBox.Controls.Add(secondAmountSecondColumnTextBox);
            amountsGroupBox.Controls.Add(secondAmountFirstColumnTextBox);
            amountsGroupBox.Controls.Add(firstAmountSecondColumnTextBox);
            amountsGroupBox.Controls.Add(firstAmountFirstColumnTextBox);
            amountsGroupBox.Controls.Add(firstColumnTotalTextBox);
            amountsGroupBox.Controls.Add(thirdAmountLabel);
            amountsGroupBox.Controls.Add(thirdAmountTextBox);
            amountsGroupBox.Controls.Add(fourthAmountTextBox);
            amountsGroupBox.Controls.Add(fourthAmountLabel);
            amountsGroupBox.Controls.Add(secondAmountLabel);
            amountsGroupBox.Controls.Add(secondAmountTextBox);
            amountsGroupBox.Controls.Add(secondColumnTotalTextBox);
            amountsGroupBox.Controls.Add(totalLabel);
            amountsGroupBox.Controls.Add(firstAmountTextBox);
            amountsGroupBox.Controls.Add(firstAmountLabel);
            amountsGroupBox.FlatStyle = FlatStyle.System;
            amountsGroupBox.Location = new Point(16, 64);
            amountsGroupBox.Name = DO.M(324);
            amountsGroupBox.Size = new Size(592, 248);
            amountsGroupBox.TabIndex = 1;
            amountsGroupBox.TabStop = false;
            secondColumnHeaderLabel.Font = new Font(DO.M(404), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            secondColumnHeaderLabel.ForeColor = Color.Black;
            secondColumnHeaderLabel.Location = new Point(520, 16);
            secondColumnHeaderLabel.Name = DO.M(314819);
            secondColumnHeaderLabel.Size = new Size(64, 32);
            secondColumnHeaderLabel.TabIndex = 26;
            secondColumnHeaderLabel.Text = DO.M(314840);
            firstColumnHeaderLabel.Font = new Font(DO.M(404), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            firstColumnHeaderLabel.ForeColor = Color.Black;
            firstColumnHeaderLabel.Location = new Point(424, 16);
            firstColumnHeaderLabel.Name = DO.M(314873);
            firstColumnHeaderLabel.Size = new Size(56, 32);
            firstColumnHeaderLabel.TabIndex = 25;
            firstColumnHeaderLabel.Text = DO.M(314892);
            fourthAmountSecondColumnTextBox.BorderStyle = BorderStyle.FixedSingle;
            fourthAmountSecondColumnTextBox.Location = new Point(504, 176);
            fourthAmountSecondColumnTextBox.Name = DO.M(314919);
            fourthAmountSecondColumnTextBox.ReadOnly = true;
            fourthAmountSecondColumnTextBox.Size = new Size(80, 20);
            fourthAmountSecondColumnTextBox.TabIndex = 24;
            fourthAmountSecondColumnTextBox.Text = DO.M(300);
            fourthAmountFirstColumnTextBox.BorderStyle = BorderStyle.FixedSingle;
            fourthAmountFirstColumnTextBox.Location = new Point(416, 176);
            fourthAmountFirstColumnTextBox.Name = DO.M(314944);
            fourthAmountFirstColumnTextBox.ReadOnly = true;
            fourthAmountFirstColumnTextBox.Size = new Size(80, 20);
            fourthAmountFirstColumnTextBox.TabIndex = 23;
            fourthAmountFirstColumnTextBox.Text = DO.M(300);
            thirdAmountSecondColumnTextBox.BorderStyle = BorderStyle.FixedSingle;
            thirdAmountSecondColumnTextBox.Location = new Point(504, 136);
            thirdAmountSecondColumnTextBox.Name = DO.M(314967);
            thirdAmountSecondColumnTextBox.ReadOnly = true;
            thirdAmountSecondColumnTextBox.Size = new Size(80, 20);
            thirdAmountSecondColumnTextBox.TabIndex = 22;
            thirdAmountSecondColumnTextBox.Text = DO.M(300);
            thirdAmountFirstColumnTextBox.BorderStyle = BorderStyle.FixedSingle;
            thirdAmountFirstColumnTextBox.Location = new Point(416, 136);
            thirdAmountFirstColumnTextBox.Name = DO.M(314990);
            thirdAmountFirstColumnTextBox.ReadOnly = true;
            thirdAmountFirstColumnTextBox.Size = new Size(80, 20);
            thirdAmountFirstColumnTextBox.TabIndex = 21;
            thirdAmountFirstColumnTextBox.Text = DO.M(300);
            secondAmountSecondColumnTextBox.BorderStyle = BorderStyle.FixedSingle;
            secondAmountSecondColumnTextBox.Location = new Point(504, 96);
            secondAmountSecondColumnTextBox.Name = DO.M(315011);
            secondAmountSecondColumnTextBox.ReadOnly = true;
            secondAmountSecondColumnTextBox.Size = new Size(80, 20);
            secondAmountSecondColumnTextBox.TabIndex = 20;
            secondAmountSecondColumnTextBox.Text = DO.M(300);
            secondAmountFirstColumnTextBox.BorderStyle = BorderStyle.FixedSingle;
            secondAmountFirstColumnTextBox.Location = new Point(416, 96);
            secondAmountFirstColumnTextBox.Name = DO.M(315032);
            secondAmountFirstColumnTextBox.ReadOnly = true;
            secondAmountFirstColumnTextBox.Size = new Size(80, 20);
            secondAmountFirstColumnTextBox.TabIndex = 19;
            secondAmountFirstColumnTextBox.Text = DO.M(300);
            firstAmountSecondColumnTextBox.BorderStyle = BorderStyle.FixedSingle;
            firstAmountSecondColumnTextBox.Location = new Point(504, 56);
            firstAmountSecondColumnTextBox.Name = DO.M(315051);
            firstAmountSecondColumnTextBox.ReadOnly = true;
            firstAmountSecondColumnTextBox.Size = new Size(80, 20);
            firstAmountSecondColumnTextBox.TabIndex = 18;
            firstAmountSecondColumnTextBox.Text = DO.M(300);
            firstAmountFirstColumnTextBox.BorderStyle = BorderStyle.FixedSingle;
            firstAmountFirstColumnTextBox.Location = new Point(416, 56);
            firstAmountFirstColumnTextBox.Name = DO.M(315078);
            firstAmountFirstColumnTextBox.ReadOnly = true;
            firstAmountFirstColumnTextBox.Size = new Size(80, 20);
            firstAmountFirstColumnTextBox.TabIndex = 17;
            firstAmountFirstColumnTextBox.Text = DO.M(300);
            firstColumnTotalTextBox.BorderStyle = BorderStyle.FixedSingle;
            firstColumnTotalTextBox.Location = new Point(416, 216);
            firstColumnTotalTextBox.Name = DO.M(315103);
            firstColumnTotalTextBox.ReadOnly = true;
            firstColumnTotalTextBox.Size = new Size(80, 20);
            firstColumnTotalTextBox.TabIndex = 16;
            firstColumnTotalTextBox.Text = DO.M(300);
            thirdAmountLabel.Font = new Font(DO.M(404), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            thirdAmountLabel.ForeColor = Color.Black;
            thirdAmountLabel.Location = new Point(16, 136);
            thirdAmountLabel.Name = DO.M(315120);
            thirdAmountLabel.Size = new Size(312, 32);
            thirdAmountLabel.TabIndex = 15;
            thirdAmountLabel.Text = DO.M(315141);
            thirdAmountTextBox.BackColor = Color.FromArgb(255, 247, 135);
            thirdAmountTextBox.BorderStyle = BorderStyle.FixedSingle;
            thirdAmountTextBox.Location = new Point(336, 136);
            thirdAmountTextBox.Name = DO.M(315275);
            thirdAmountTextBox.Size = new Size(72, 20);
            thirdAmountTextBox.TabIndex = 14;
            thirdAmountTextBox.Text = DO.M(300);
            thirdAmountTextBox.TextChanged += new EventHandler(RecalculateAmounts);
            thirdAmountTextBox.Leave += new EventHandler(AmountTextBox_Leave);
            thirdAmountTextBox.KeyPress += new KeyPressEventHandler(AmountTextBox_KeyPress);
            fourthAmountTextBox.BackColor = Color.FromArgb(255, 247, 135);
            fourthAmountTextBox.BorderStyle = BorderStyle.FixedSingle;
            fourthAmountTextBox.Location = new Point(336, 176);
            fourthAmountTextBox.Name = DO.M(315290);
            fourthAmountTextBox.Size = new Size(72, 20);
            fourthAmountTextBox.TabIndex = 13;
            fourthAmountTextBox.Text = DO.M(300);
            fourthAmountTextBox.TextChanged += new EventHandler(RecalculateAmounts);
            fourthAmountTextBox.Leave += new EventHandler(AmountTextBox_Leave);
            fourthAmountTextBox.KeyPress += new KeyPressEventHandler(AmountTextBox_KeyPress);
            fourthAmountLabel.Font = new Font(DO.M(404), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            fourthAmountLabel.ForeColor = Color.Black;
            fourthAmountLabel.Location = new Point(16, 176);
            fourthAmountLabel.Name = DO.M(315307);
            fourthAmountLabel.Size = new Size(312, 23);
            fourthAmountLabel.TabIndex = 12;
            fourthAmountLabel.Text = DO.M(315324);
            secondAmountLabel.Font = new Font(DO.M(404), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            secondAmountLabel.ForeColor = Color.Black;
            secondAmountLabel.Location = new Point(16, 96);
            secondAmountLabel.Name = DO.M(315369);
            secondAmountLabel.Size = new Size(320, 32);
            secondAmountLabel.TabIndex = 9;
            secondAmountLabel.Text = DO.M(315388);
            secondAmountTextBox.BackColor = Color.FromArgb(255, 247, 135);
            secondAmountTextBox.BorderStyle = BorderStyle.FixedSingle;
            secondAmountTextBox.Location = new Point(336, 96);
            secondAmountTextBox.Name = DO.M(315620);
            secondAmountTextBox.Size = new Size(72, 20);
            secondAmountTextBox.TabIndex = 8;
            secondAmountTextBox.Text = DO.M(300);
            secondAmountTextBox.TextChanged += new EventHandler(RecalculateAmounts);
            secondAmountTextBox.Leave += new EventHandler(AmountTextBox_Leave);
            secondAmountTextBox.KeyPress += new KeyPressEventHandler(AmountTextBox_KeyPress);
            secondColumnTotalTextBox.BorderStyle = BorderStyle.FixedSingle;
            secondColumnTotalTextBox.Location = new Point(504, 216);
            secondColumnTotalTextBox.Name = DO.M(315633);
            secondColumnTotalTextBox.ReadOnly = true;
            secondColumnTotalTextBox.Size = new Size(80, 20);
            secondColumnTotalTextBox.TabIndex = 7;
            secondColumnTotalTextBox.Text = DO.M(300);
            totalLabel.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            totalLabel.ForeColor = Color.Black;
            totalLabel.Location = new Point(16, 216);
            totalLabel.Name = DO.M(315652);
            totalLabel.Size = new Size(288, 23);
            totalLabel.TabIndex = 6;
            totalLabel.Text = DO.M(142499);
            firstAmountTextBox.BackColor = Color.FromArgb(255, 247, 135);
            firstAmountTextBox.BorderStyle = BorderStyle.FixedSingle;
            firstAmountTextBox.Location = new Point(336, 56);
            firstAmountTextBox.Name = DO.M(315669);
            firstAmountTextBox.Size = new Size(72, 20);
            firstAmountTextBox.TabIndex = 5;
            firstAmountTextBox.Text = DO.M(300);
            firstAmountTextBox.TextChanged += new EventHandler(RecalculateAmounts);
            firstAmountTextBox.Leave += new EventHandler(AmountTextBox_Leave);
            firstAmountTextBox.KeyPress += new KeyPressEventHandler(AmountTextBox_KeyPress);
            firstAmountLabel.Font = new Font(DO.M(404), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            firstAmountLabel.ForeColor = Color.Black;
            firstAmountLabel.Location = new Point(16, 64);
            firstAmountLabel.Name = DO.M(315688);
            firstAmountLabel.Size = new Size(312, 23);
            firstAmountLabel.TabIndex = 2;
            firstAmountLabel.Text = DO.M(315707);
            descriptionGroupBox.Controls.Add(descriptionLabel);
            descriptionGroupBox.FlatStyle = FlatStyle.System;
            descriptionGroupBox.Location = new Point(16, 16);
            descriptionGroupBox.Name = DO.M(8262);
            descriptionGroupBox.Size = new Size(592, 56);
            descriptionGroupBox.TabIndex = 3;
            descriptionGroupBox.TabStop = false;
            descriptionLabel.Font = new Font(DO.M(404), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            descriptionLabel.ForeColor = Color.Black;
            descriptionLabel.Location = new Point(8, 16);
            descriptionLabel.Name = DO.M(315754);
            descriptionLabel.Size = new Size(576, 32);
            descriptionLabel.TabIndex = 3;
            descriptionLabel.Text = DO.M(315769);
            buttonPanel.BackColor = Color.DeepSkyBlue;
            buttonPanel.BorderStyle = BorderStyle.FixedSingle;
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Location = new Point(0, 322);
            buttonPanel.Name = DO.M(3058);
            buttonPanel.Size = new Size(634, 46);
            buttonPanel.TabIndex = 4;
            AutoScaleBaseSize = new Size(5, 13);
            BackColor = SystemColors.Control;
            ClientSize = new Size(634, 368);
            Controls.Add(buttonPanel);
            Controls.Add(descriptionGroupBox);
            Controls.Add(amountsGroupBox);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = DO.M(315899);
            ShowInTaskbar = false;
            Text = DO.M(315936);
            Load += new EventHandler(Form_Load);
            amountsGroupBox.ResumeLayout(false);
            amountsGroupBox.PerformLayout();
            descriptionGroupBox.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Recomputes every derived box. Totals start at zero on each call, so nothing carries over
        /// between edits, while a row whose input box is empty keeps its previous column text.
        /// </summary>
        private void RecalculateAmounts(object sender, EventArgs e)
        {
            double firstColumnTotal = 0.0;
            double secondColumnTotal = 0.0;
            double firstColumnAmount = 0.0;
            double secondColumnAmount = 0.0;
            double amount = 0.0;
            try
            {
                // Only a TextBox sender proceeds; any other sender, including null, returns before
                // anything is recomputed.
                TextBox textBox = sender as TextBox;
                if (textBox == null)
                {
                    return;
                }
                // Strips a fixed substring from the edited text before it is validated.
                textBox.Text = textBox.Text.Replace(DO.M(69578), "");
                double parsedValue;
                // TryParse uses the current culture; text it rejects is reset to the default text
                // and the recalculation stops there.
                if (!double.TryParse(textBox.Text, out parsedValue))
                {
                    textBox.Text = DO.M(300);
                    return;
                }
                if (firstAmountTextBox.Text.Length != 0)
                {
                    amount = this.ParseAmount(firstAmountTextBox.Text);
                    // First column takes the amount up to a cap. With a cap of 300, an entry of
                    // 500 shows 300 while an entry of 200 passes through unchanged.
                    double cappedAmount = (amount <= IDM.W) ? amount : IDM.W;
                    // Both columns start from the same capped value; the alternate limit or the
                    // no-credit flag may then override the second one.
                    secondColumnAmount = (firstColumnAmount = cappedAmount);
                    if (this.useAlternateLimits)
                    {
                        secondColumnAmount = ((amount <= IDM.R) ? amount : IDM.R);
                    }
                    if (this.noSecondColumnCredit)
                    {
                        secondColumnAmount = 0.0;
                    }
                    secondColumnTotal += secondColumnAmount;
                    firstColumnTotal += firstColumnAmount;
                    firstAmountFirstColumnTextBox.Text = firstColumnAmount.ToString();
                    // Appends a fixed suffix whenever the formatted number lacks a marker string,
                    // so whole numbers and numbers with the marker are shown in the same form.
                    if (firstAmountFirstColumnTextBox.Text.IndexOf(DO.M(14832)) == -1)
                    {
                        firstAmountFirstColumnTextBox.Text += DO.M(215003);
                    }
                    firstAmountSecondColumnTextBox.Text = secondColumnAmount.ToString();
                    if (firstAmountSecondColumnTextBox.Text.IndexOf(DO.M(14832)) == -1)
                    {
                        firstAmountSecondColumnTextBox.Text += DO.M(215003);
                    }
                }
                if (secondAmountTextBox.Text.Length != 0)
                {
                    amount = this.ParseAmount(secondAmountTextBox.Text);
                    // Second row follows the same pattern as the first, with its own pair of caps.
                    double cappedAmount = (amount <= IDM.Q) ? amount : IDM.Q;
                    secondColumnAmount = (firstColumnAmount = cappedAmount);
                    if (this.useAlternateLimits)
                    {
                        secondColumnAmount = ((amount <= IDM.D) ? amount : IDM.D);
                    }
                    if (this.noSecondColumnCredit)
                    {
                        secondColumnAmount = 0.0;
                    }
                    secondColumnTotal += secondColumnAmount;
                    firstColumnTotal += firstColumnAmount;
                    secondAmountFirstColumnTextBox.Text = firstColumnAmount.ToString();
                    if (secondAmountFirstColumnTextBox.Text.IndexOf(DO.M(14832)) == -1)
                    {
                        secondAmountFirstColumnTextBox.Text += DO.M(215003);
                    }
                    secondAmountSecondColumnTextBox.Text = secondColumnAmount.ToString();
                    if (secondAmountSecondColumnTextBox.Text.IndexOf(DO.M(14832)) == -1)
                    {
                        secondAmountSecondColumnTextBox.Text += DO.M(215003);
                    }
                }
                if (this.thirdAmountTextBox.Text.Length != 0)
                {
                    amount = this.ParseAmount(this.thirdAmountTextBox.Text);
                    // Third row follows the same pattern, with its own pair of caps.
                    double cappedAmount = (amount <= IDM.L) ? amount : IDM.L;
                    secondColumnAmount = (firstColumnAmount = cappedAmount);
                    if (this.useAlternateLimits)
                    {
                        secondColumnAmount = ((amount <= IDM.O) ? amount : IDM.O);
                    }
                    if (this.noSecondColumnCredit)
                    {
                        secondColumnAmount = 0.0;
                    }
                    secondColumnTotal += secondColumnAmount;
                    firstColumnTotal += firstColumnAmount;
                    thirdAmountFirstColumnTextBox.Text = firstColumnAmount.ToString();
                    if (thirdAmountFirstColumnTextBox.Text.IndexOf(DO.M(14832)) == -1)
                    {
                        thirdAmountFirstColumnTextBox.Text += DO.M(215003);
                    }
                    thirdAmountSecondColumnTextBox.Text = secondColumnAmount.ToString();
                    if (thirdAmountSecondColumnTextBox.Text.IndexOf(DO.M(14832)) == -1)
                    {
                        thirdAmountSecondColumnTextBox.Text += DO.M(215003);
                    }
                }
                if (fourthAmountTextBox.Text.Length != 0)
                {
                    // Fourth row has no cap. It always adds to the first total, and adds to the
                    // second total only when the no-credit flag is off.
                    secondColumnAmount = this.ParseAmount(fourthAmountTextBox.Text);
                    firstColumnTotal += secondColumnAmount;
                    if (!this.noSecondColumnCredit)
                    {
                        secondColumnTotal += secondColumnAmount;
                    }
                    fourthAmountFirstColumnTextBox.Text = fourthAmountTextBox.Text;
                    // The column boxes copy the raw input text rather than a reformatted number,
                    // and the second column is blanked when there is no second-column credit.
                    fourthAmountSecondColumnTextBox.Text = (this.noSecondColumnCredit ? "" : fourthAmountTextBox.Text);
                }
                // Totals are written last, after every non-empty row has been added in.
                firstColumnTotalTextBox.Text = firstColumnTotal.ToString();
                if (firstColumnTotalTextBox.Text.IndexOf(DO.M(14832)) == -1)
                {
                    firstColumnTotalTextBox.Text += DO.M(215003);
                }
                secondColumnTotalTextBox.Text = secondColumnTotal.ToString();
                if (secondColumnTotalTextBox.Text.IndexOf(DO.M(14832)) == -1)
                {
                    secondColumnTotalTextBox.Text += DO.M(215003);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each keystroke is accepted only if SG.C approves the current text together with the new
        /// character; otherwise Handled suppresses the key.
        /// </summary>
        private void AmountTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null)
            {
                e.Handled = true;
            }
            if (SG.C(textBox.Text, e.KeyChar))
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// On focus loss, empty text becomes the default text and the marker suffix is appended if
        /// it is missing. Changing the text here raises TextChanged, which triggers another
        /// recalculation.
        /// </summary>
        private void AmountTextBox_Leave(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }
            if (textBox.Text.Length == 0)
            {
                textBox.Text += DO.M(300);
            }
            if (textBox.Text.IndexOf(DO.M(14832)) == -1 && textBox.Text.Length != 0)
            {
                textBox.Text += DO.M(215003);
            }
        }

        /// <summary>
        /// The alternate captions are applied only when JRM.C equals BLM.F; otherwise the captions
        /// set in InitializeComponent stay.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            if (JRM.C == BLM.F)
            {
                this.ApplyAlternateLanguageTexts();
            }
            RecalculateAmounts(null, null);
        }
    }
}
