/*
 * A user control that edits exemption, withdrawal and member-filer fields held in an HRM object.
 * The constructor builds the controls and then calls UY, which reads each stored value into a
 * checkbox, radio button or text box. Each change handler writes its edited value straight back
 * through HP. Some handlers also raise JE so a listener can re-read FE, which tells whether the
 * required choices have been made.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace A
{
    public class HK : UserControl
    {
        /// <summary>
        /// The store that UY and FE read and that every handler writes to. It is set once, from the
        /// constructor argument.
        /// </summary>
        private HRM returnData;
        private System.Windows.Forms.GroupBox mainGroup;
        private System.Windows.Forms.CheckBox filingExemptionCheck;
        private System.Windows.Forms.GroupBox entityTypeGroup;
        private System.Windows.Forms.RadioButton notExemptRadio;
        private System.Windows.Forms.RadioButton exemptRadio;
        private System.Windows.Forms.GroupBox withdrawalGroup;
        private System.Windows.Forms.Label withdrawalAmountLabel;
        private System.Windows.Forms.Label withdrawalClaimLabel;
        private System.Windows.Forms.Label withdrawalNoteLabel;
        private System.Windows.Forms.CheckBox claimWithdrawalCheck;
        private System.Windows.Forms.TextBox withdrawalAmountText;
        private System.Windows.Forms.GroupBox smallBusinessGroup;
        private System.Windows.Forms.CheckBox smallBusinessExemptCheck;
        private System.Windows.Forms.GroupBox reportingOptionsGroup;
        private System.Windows.Forms.CheckBox includeCreditsCheck;
        private System.Windows.Forms.CheckBox allMembersExemptCheck;
        private System.Windows.Forms.Label withdrawalRequiredMark;
        private System.Windows.Forms.Label entityTypeRequiredMark;
        private System.Windows.Forms.Label smallBusinessNoteLabel;
        private System.Windows.Forms.GroupBox memberFilersGroup;
        private System.Windows.Forms.TextBox memberFilersText;
        private Crownwood.Magic.Controls.GlassButton memberFilersButton;
        private System.Windows.Forms.Label memberFilersNoteLabel;
        private System.ComponentModel.Container components;

        #region Initialize
        /// <summary>
        /// InitializeComponent must run first because it creates the controls and wires their
        /// handlers. As a result, when UY assigns values, the handlers fire and write those values
        /// back into returnData. JE has no subscriber yet, since the constructor has not returned.
        /// </summary>
        public HK(HRM returnData)
        {
            InitializeComponent();
            this.returnData = returnData;
            UY();
        }
        /// <summary>
        /// Replaces the designer captions with DO.M strings. UY calls it only when JRM.C is
        /// BLM.French.
        /// </summary>
        void LoadTranslatedText()
        {
            mainGroup.Text = DO.M(384072);
            reportingOptionsGroup.Text = DO.M(384193);
            includeCreditsCheck.Text = DO.M(384331);
            allMembersExemptCheck.Text = DO.M(384543);
            smallBusinessGroup.Text = DO.M(384681);
            smallBusinessExemptCheck.Text = DO.M(384742);
            claimWithdrawalCheck.Text = DO.M(384857);
            withdrawalAmountLabel.Text = DO.M(384956);
            entityTypeGroup.Text = DO.M(385126);
            filingExemptionCheck.Text = DO.M(385169);
            smallBusinessNoteLabel.Text = DO.M(385290);
            withdrawalNoteLabel.Text = DO.M(385558);
            notExemptRadio.Text = DO.M(385938);
            exemptRadio.Text = DO.M(385949);
            memberFilersGroup.Text = DO.M(385960);
            memberFilersNoteLabel.Text = DO.M(386001);
            memberFilersButton.Text = DO.M(340790);
            withdrawalClaimLabel.Text = DO.M(324160);
        }
        #endregion Initialize

        #region Events
        /// <summary>
        /// JE is raised only after changes to the withdrawal claim, the withdrawal amount or either
        /// entity radio button, which are the inputs FE depends on.
        /// </summary>
        public delegate void GK(HK sender);
        public event GK JE;
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while child controls are added and resumed at the end. The event
        /// wiring here means any later change to Checked or Text writes through to returnData.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainGroup = new System.Windows.Forms.GroupBox();
            this.memberFilersGroup = new System.Windows.Forms.GroupBox();
            this.memberFilersNoteLabel = new System.Windows.Forms.Label();
            this.memberFilersButton = new Crownwood.Magic.Controls.GlassButton();
            this.memberFilersText = new System.Windows.Forms.TextBox();
            this.reportingOptionsGroup = new System.Windows.Forms.GroupBox();
            this.includeCreditsCheck = new System.Windows.Forms.CheckBox();
            this.allMembersExemptCheck = new System.Windows.Forms.CheckBox();
            this.smallBusinessGroup = new System.Windows.Forms.GroupBox();
            this.smallBusinessNoteLabel = new System.Windows.Forms.Label();
            this.smallBusinessExemptCheck = new System.Windows.Forms.CheckBox();
            this.withdrawalGroup = new System.Windows.Forms.GroupBox();
            this.withdrawalRequiredMark = new System.Windows.Forms.Label();
            this.withdrawalClaimLabel = new System.Windows.Forms.Label();
            this.claimWithdrawalCheck = new System.Windows.Forms.CheckBox();
            this.withdrawalAmountText = new System.Windows.Forms.TextBox();
            this.withdrawalNoteLabel = new System.Windows.Forms.Label();
            this.withdrawalAmountLabel = new System.Windows.Forms.Label();
            this.entityTypeGroup = new System.Windows.Forms.GroupBox();
            this.entityTypeRequiredMark = new System.Windows.Forms.Label();
            this.notExemptRadio = new System.Windows.Forms.RadioButton();
            this.exemptRadio = new System.Windows.Forms.RadioButton();
            this.filingExemptionCheck = new System.Windows.Forms.CheckBox();
            this.mainGroup.SuspendLayout();
            this.memberFilersGroup.SuspendLayout();
            this.reportingOptionsGroup.SuspendLayout();
            this.smallBusinessGroup.SuspendLayout();
            this.withdrawalGroup.SuspendLayout();
            this.entityTypeGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainGroup
            // 
            this.mainGroup.Controls.Add(this.memberFilersGroup);
            this.mainGroup.Controls.Add(this.reportingOptionsGroup);
            this.mainGroup.Controls.Add(this.smallBusinessGroup);
            this.mainGroup.Controls.Add(this.withdrawalGroup);
            this.mainGroup.Controls.Add(this.entityTypeGroup);
            this.mainGroup.Controls.Add(this.filingExemptionCheck);
            this.mainGroup.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainGroup.ForeColor = System.Drawing.Color.Black;
            this.mainGroup.Location = new System.Drawing.Point(16, 3);
            this.mainGroup.Name = DO.M(386253);
            this.mainGroup.Size = new System.Drawing.Size(676, 398);
            this.mainGroup.TabIndex = 0;
            this.mainGroup.TabStop = false;
            this.mainGroup.Text = DO.M(386276);
            // 
            // memberFilersGroup
            // 
            this.memberFilersGroup.Controls.Add(this.memberFilersNoteLabel);
            this.memberFilersGroup.Controls.Add(this.memberFilersButton);
            this.memberFilersGroup.Controls.Add(this.memberFilersText);
            this.memberFilersGroup.Location = new System.Drawing.Point(7, 223);
            this.memberFilersGroup.Name = DO.M(3077);
            this.memberFilersGroup.Size = new System.Drawing.Size(658, 73);
            this.memberFilersGroup.TabIndex = 23;
            this.memberFilersGroup.TabStop = false;
            this.memberFilersGroup.Text = DO.M(386335);
            // 
            // memberFilersNoteLabel
            // 
            this.memberFilersNoteLabel.Font = new System.Drawing.Font(DO.M(2207), 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.memberFilersNoteLabel.Location = new System.Drawing.Point(6, 42);
            this.memberFilersNoteLabel.Name = DO.M(1347);
            this.memberFilersNoteLabel.Size = new System.Drawing.Size(637, 27);
            this.memberFilersNoteLabel.TabIndex = 25;
            this.memberFilersNoteLabel.Text = DO.M(386362);
            this.memberFilersNoteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // memberFilersButton
            // 
            this.memberFilersButton.AlternativeFocusBorderColor = System.Drawing.Color.DodgerBlue;
            this.memberFilersButton.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.memberFilersButton.ForeColor = System.Drawing.Color.Black;
            this.memberFilersButton.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.memberFilersButton.InnerBorderColor = System.Drawing.Color.Khaki;
            this.memberFilersButton.Location = new System.Drawing.Point(9, 19);
            this.memberFilersButton.Name = DO.M(9132);
            this.memberFilersButton.ShineColor = System.Drawing.Color.Snow;
            this.memberFilersButton.Size = new System.Drawing.Size(318, 22);
            this.memberFilersButton.TabIndex = 24;
            this.memberFilersButton.Text = DO.M(344517);
            this.memberFilersButton.Click += new System.EventHandler(this.MemberFilersButton_Click);
            // 
            // memberFilersText
            // 
            this.memberFilersText.BackColor = System.Drawing.SystemColors.Control;
            this.memberFilersText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.memberFilersText.Location = new System.Drawing.Point(333, 19);
            this.memberFilersText.MaxLength = 80;
            this.memberFilersText.Name = DO.M(344588);
            this.memberFilersText.ReadOnly = true;
            this.memberFilersText.Size = new System.Drawing.Size(241, 22);
            this.memberFilersText.TabIndex = 23;
            this.memberFilersText.TextChanged += new System.EventHandler(this.MemberFilersText_TextChanged);
            // 
            // reportingOptionsGroup
            // 
            this.reportingOptionsGroup.Controls.Add(this.includeCreditsCheck);
            this.reportingOptionsGroup.Controls.Add(this.allMembersExemptCheck);
            this.reportingOptionsGroup.Location = new System.Drawing.Point(195, 47);
            this.reportingOptionsGroup.Name = DO.M(8262);
            this.reportingOptionsGroup.Size = new System.Drawing.Size(470, 89);
            this.reportingOptionsGroup.TabIndex = 2;
            this.reportingOptionsGroup.TabStop = false;
            this.reportingOptionsGroup.Text = DO.M(386566);
            // 
            // includeCreditsCheck
            // 
            this.includeCreditsCheck.AutoSize = true;
            this.includeCreditsCheck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.includeCreditsCheck.Enabled = false;
            this.includeCreditsCheck.Font = new System.Drawing.Font(DO.M(2207), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.includeCreditsCheck.Location = new System.Drawing.Point(6, 57);
            this.includeCreditsCheck.Name = DO.M(386691);
            this.includeCreditsCheck.Size = new System.Drawing.Size(432, 20);
            this.includeCreditsCheck.TabIndex = 6;
            this.includeCreditsCheck.Text = DO.M(386732);
            this.includeCreditsCheck.UseVisualStyleBackColor = false;
            this.includeCreditsCheck.CheckedChanged += new System.EventHandler(this.IncludeCreditsCheck_CheckedChanged);
            // 
            // allMembersExemptCheck
            // 
            this.allMembersExemptCheck.AutoSize = true;
            this.allMembersExemptCheck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.allMembersExemptCheck.Font = new System.Drawing.Font(DO.M(2207), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.allMembersExemptCheck.Location = new System.Drawing.Point(6, 27);
            this.allMembersExemptCheck.Name = DO.M(386882);
            this.allMembersExemptCheck.Size = new System.Drawing.Size(304, 20);
            this.allMembersExemptCheck.TabIndex = 5;
            this.allMembersExemptCheck.Text = DO.M(386917);
            this.allMembersExemptCheck.UseVisualStyleBackColor = false;
            this.allMembersExemptCheck.CheckedChanged += new System.EventHandler(this.AllMembersExemptCheck_CheckedChanged);
            // 
            // smallBusinessGroup
            // 
            this.smallBusinessGroup.Controls.Add(this.smallBusinessNoteLabel);
            this.smallBusinessGroup.Controls.Add(this.smallBusinessExemptCheck);
            this.smallBusinessGroup.Location = new System.Drawing.Point(7, 142);
            this.smallBusinessGroup.Name = DO.M(324);
            this.smallBusinessGroup.Size = new System.Drawing.Size(658, 75);
            this.smallBusinessGroup.TabIndex = 2;
            this.smallBusinessGroup.TabStop = false;
            this.smallBusinessGroup.Text = DO.M(387018);
            // 
            // smallBusinessNoteLabel
            // 
            this.smallBusinessNoteLabel.Font = new System.Drawing.Font(DO.M(2207), 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.smallBusinessNoteLabel.Location = new System.Drawing.Point(3, 40);
            this.smallBusinessNoteLabel.Name = DO.M(1360);
            this.smallBusinessNoteLabel.Size = new System.Drawing.Size(637, 32);
            this.smallBusinessNoteLabel.TabIndex = 22;
            this.smallBusinessNoteLabel.Text = DO.M(387061);
            // 
            // smallBusinessExemptCheck
            // 
            this.smallBusinessExemptCheck.AutoSize = true;
            this.smallBusinessExemptCheck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.smallBusinessExemptCheck.Font = new System.Drawing.Font(DO.M(2207), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.smallBusinessExemptCheck.Location = new System.Drawing.Point(6, 18);
            this.smallBusinessExemptCheck.Name = DO.M(387277);
            this.smallBusinessExemptCheck.Size = new System.Drawing.Size(311, 20);
            this.smallBusinessExemptCheck.TabIndex = 3;
            this.smallBusinessExemptCheck.Text = DO.M(387300);
            this.smallBusinessExemptCheck.UseVisualStyleBackColor = false;
            this.smallBusinessExemptCheck.CheckedChanged += new System.EventHandler(this.SmallBusinessExemptCheck_CheckedChanged);
            // 
            // withdrawalGroup
            // 
            this.withdrawalGroup.Controls.Add(this.withdrawalRequiredMark);
            this.withdrawalGroup.Controls.Add(this.withdrawalClaimLabel);
            this.withdrawalGroup.Controls.Add(this.claimWithdrawalCheck);
            this.withdrawalGroup.Controls.Add(this.withdrawalAmountText);
            this.withdrawalGroup.Controls.Add(this.withdrawalNoteLabel);
            this.withdrawalGroup.Controls.Add(this.withdrawalAmountLabel);
            this.withdrawalGroup.Location = new System.Drawing.Point(7, 295);
            this.withdrawalGroup.Name = DO.M(352205);
            this.withdrawalGroup.Size = new System.Drawing.Size(658, 103);
            this.withdrawalGroup.TabIndex = 29;
            this.withdrawalGroup.TabStop = false;
            // 
            // withdrawalRequiredMark
            // 
            this.withdrawalRequiredMark.Font = new System.Drawing.Font(DO.M(2207), 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.withdrawalRequiredMark.ForeColor = System.Drawing.Color.Firebrick;
            this.withdrawalRequiredMark.Location = new System.Drawing.Point(628, 43);
            this.withdrawalRequiredMark.Name = DO.M(1419);
            this.withdrawalRequiredMark.Size = new System.Drawing.Size(24, 23);
            this.withdrawalRequiredMark.TabIndex = 23;
            this.withdrawalRequiredMark.Text = DO.M(3354);
            // 
            // withdrawalClaimLabel
            // 
            this.withdrawalClaimLabel.AutoSize = true;
            this.withdrawalClaimLabel.Location = new System.Drawing.Point(6, 40);
            this.withdrawalClaimLabel.Name = DO.M(352718);
            this.withdrawalClaimLabel.Size = new System.Drawing.Size(28, 16);
            this.withdrawalClaimLabel.TabIndex = 6;
            this.withdrawalClaimLabel.Text = DO.M(352749);
            // 
            // claimWithdrawalCheck
            // 
            this.claimWithdrawalCheck.AutoSize = true;
            this.claimWithdrawalCheck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.claimWithdrawalCheck.Font = new System.Drawing.Font(DO.M(2207), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.claimWithdrawalCheck.Location = new System.Drawing.Point(40, 40);
            this.claimWithdrawalCheck.Name = DO.M(352246);
            this.claimWithdrawalCheck.Size = new System.Drawing.Size(432, 20);
            this.claimWithdrawalCheck.TabIndex = 2;
            this.claimWithdrawalCheck.Text = DO.M(387403);
            this.claimWithdrawalCheck.UseVisualStyleBackColor = false;
            this.claimWithdrawalCheck.CheckedChanged += new System.EventHandler(this.ClaimWithdrawalCheck_CheckedChanged);
            // 
            // withdrawalAmountText
            // 
            this.withdrawalAmountText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.withdrawalAmountText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.withdrawalAmountText.Location = new System.Drawing.Point(528, 18);
            this.withdrawalAmountText.Name = DO.M(353083);
            this.withdrawalAmountText.Size = new System.Drawing.Size(115, 22);
            this.withdrawalAmountText.TabIndex = 1;
            this.withdrawalAmountText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.withdrawalAmountText.TextChanged += new System.EventHandler(this.WithdrawalAmountText_TextChanged);
            this.withdrawalAmountText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.WithdrawalAmountText_KeyPress);
            // 
            // withdrawalNoteLabel
            // 
            this.withdrawalNoteLabel.Font = new System.Drawing.Font(DO.M(2207), 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.withdrawalNoteLabel.Location = new System.Drawing.Point(6, 65);
            this.withdrawalNoteLabel.Name = DO.M(352754);
            this.withdrawalNoteLabel.Size = new System.Drawing.Size(637, 34);
            this.withdrawalNoteLabel.TabIndex = 21;
            this.withdrawalNoteLabel.Text = DO.M(352769);
            // 
            // withdrawalAmountLabel
            // 
            this.withdrawalAmountLabel.Location = new System.Drawing.Point(6, 15);
            this.withdrawalAmountLabel.Name = DO.M(352472);
            this.withdrawalAmountLabel.Size = new System.Drawing.Size(516, 22);
            this.withdrawalAmountLabel.TabIndex = 0;
            this.withdrawalAmountLabel.Text = DO.M(387543);
            this.withdrawalAmountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // entityTypeGroup
            // 
            this.entityTypeGroup.Controls.Add(this.entityTypeRequiredMark);
            this.entityTypeGroup.Controls.Add(this.notExemptRadio);
            this.entityTypeGroup.Controls.Add(this.exemptRadio);
            this.entityTypeGroup.Location = new System.Drawing.Point(7, 47);
            this.entityTypeGroup.Name = DO.M(387709);
            this.entityTypeGroup.Size = new System.Drawing.Size(165, 89);
            this.entityTypeGroup.TabIndex = 1;
            this.entityTypeGroup.TabStop = false;
            this.entityTypeGroup.Text = DO.M(387738);
            // 
            // entityTypeRequiredMark
            // 
            this.entityTypeRequiredMark.Font = new System.Drawing.Font(DO.M(2207), 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.entityTypeRequiredMark.ForeColor = System.Drawing.Color.Firebrick;
            this.entityTypeRequiredMark.Location = new System.Drawing.Point(126, 23);
            this.entityTypeRequiredMark.Name = DO.M(310657);
            this.entityTypeRequiredMark.Size = new System.Drawing.Size(24, 23);
            this.entityTypeRequiredMark.TabIndex = 23;
            this.entityTypeRequiredMark.Text = DO.M(3354);
            // 
            // notExemptRadio
            // 
            this.notExemptRadio.AutoSize = true;
            this.notExemptRadio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.notExemptRadio.Location = new System.Drawing.Point(27, 57);
            this.notExemptRadio.Name = DO.M(387775);
            this.notExemptRadio.Size = new System.Drawing.Size(72, 20);
            this.notExemptRadio.TabIndex = 1;
            this.notExemptRadio.TabStop = true;
            this.notExemptRadio.Text = DO.M(387798);
            this.notExemptRadio.UseVisualStyleBackColor = false;
            this.notExemptRadio.CheckedChanged += new System.EventHandler(this.NotExemptRadio_CheckedChanged);
            // 
            // exemptRadio
            // 
            this.exemptRadio.AutoSize = true;
            this.exemptRadio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.exemptRadio.Location = new System.Drawing.Point(27, 26);
            this.exemptRadio.Name = DO.M(387811);
            this.exemptRadio.Size = new System.Drawing.Size(56, 20);
            this.exemptRadio.TabIndex = 0;
            this.exemptRadio.TabStop = true;
            this.exemptRadio.Text = DO.M(387830);
            this.exemptRadio.UseVisualStyleBackColor = false;
            this.exemptRadio.CheckedChanged += new System.EventHandler(this.ExemptRadio_CheckedChanged);
            // 
            // filingExemptionCheck
            // 
            this.filingExemptionCheck.AutoSize = true;
            this.filingExemptionCheck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.filingExemptionCheck.Location = new System.Drawing.Point(13, 21);
            this.filingExemptionCheck.Name = DO.M(387839);
            this.filingExemptionCheck.Size = new System.Drawing.Size(342, 20);
            this.filingExemptionCheck.TabIndex = 0;
            this.filingExemptionCheck.Text = DO.M(387878);
            this.filingExemptionCheck.UseVisualStyleBackColor = false;
            this.filingExemptionCheck.CheckedChanged += new System.EventHandler(this.FilingExemptionCheck_CheckedChanged);
            // 
            // HK
            // 
            this.Controls.Add(this.mainGroup);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = DO.M(388003);
            this.Size = new System.Drawing.Size(703, 416);
            this.mainGroup.ResumeLayout(false);
            this.mainGroup.PerformLayout();
            this.memberFilersGroup.ResumeLayout(false);
            this.memberFilersGroup.PerformLayout();
            this.reportingOptionsGroup.ResumeLayout(false);
            this.reportingOptionsGroup.PerformLayout();
            this.smallBusinessGroup.ResumeLayout(false);
            this.smallBusinessGroup.PerformLayout();
            this.withdrawalGroup.ResumeLayout(false);
            this.withdrawalGroup.PerformLayout();
            this.entityTypeGroup.ResumeLayout(false);
            this.entityTypeGroup.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Dispose

        #region Events Handlers
        /// <summary>
        /// SG.C decides from the current text and the typed character whether the key is accepted.
        /// Setting Handled drops the character. A sender that is not a TextBox leaves the key
        /// unfiltered.
        /// </summary>
        void WithdrawalAmountText_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            TextBox oldText = sender as TextBox;
            if (oldText == null)
            {
                return;   // Not valid textbox
            }
            if (SG.C(oldText.Text, e.KeyChar) == true)
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
        }

        void ClaimWithdrawalCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            // Stores DO.M(297) when checked and an empty string when unchecked. The other checkbox
            // handlers use the same pattern, and UY compares against the same marker.
            this.returnData.HP(DO.M(17), DO.M(388026), (claimWithdrawalCheck.Checked) ? DO.M(297) : "");
            if (JE != null)
                JE(this);
        }

        void WithdrawalAmountText_TextChanged(object sender, System.EventArgs e)
        {
            // Empty text stores 0.0 rather than passing an empty string to SG.W.
            if (withdrawalAmountText.Text.Length > 0)
                this.returnData.HP(DO.M(17), DO.M(176220), SG.W(withdrawalAmountText.Text));
            else
                this.returnData.HP(DO.M(17), DO.M(176220), 0.0);
            if (JE != null)
                JE(this);
        }

        void SmallBusinessExemptCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            this.returnData.HP(DO.M(388035), DO.M(305601), (smallBusinessExemptCheck.Checked) ? DO.M(297) : "");
        }

        void IncludeCreditsCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            this.returnData.HP(DO.M(285775), DO.M(287338), (includeCreditsCheck.Checked) ? DO.M(297) : "");
        }

        void AllMembersExemptCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            this.returnData.HP(DO.M(285775), DO.M(388046), (allMembersExemptCheck.Checked) ? DO.M(297) : "");
            // includeCreditsCheck is usable only while allMembersExemptCheck is checked.
            // Unchecking clears it, which fires its own handler and stores an empty value for that
            // field.
            includeCreditsCheck.Enabled = allMembersExemptCheck.Checked;
            if (!includeCreditsCheck.Enabled)
                includeCreditsCheck.Checked = false;
        }

        void NotExemptRadio_CheckedChanged(object sender, System.EventArgs e)
        {
            // This handler fires for the button losing its check as well as the one gaining it.
            // Only the checked one writes, so a switch stores the value once but raises JE twice.
            if (notExemptRadio.Checked)
            {
                this.returnData.HP(DO.M(17), DO.M(388057), DO.M(5565));
            }
            if (JE != null)
                JE(this);
        }

        void ExemptRadio_CheckedChanged(object sender, System.EventArgs e)
        {
            if (exemptRadio.Checked)
            {
                this.returnData.HP(DO.M(17), DO.M(388057), DO.M(5562));
            }
            if (JE != null)
                JE(this);
        }

        private void FilingExemptionCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            // Writes DO.M(5562), the same marker exemptRadio stores, which is the value UY
            // compares against when loading.
            this.returnData.HP(DO.M(17), DO.M(388064), filingExemptionCheck.Checked ? DO.M(5562) : "");
        }

        /// <summary>
        /// Returns true when the magnitude is at least 0.000001. For example, 0.0000005 counts as
        /// zero and 0.01 as nonzero. NaN fails both comparisons and so counts as nonzero.
        /// </summary>
        bool IsNonZero(double value)
        {
            return !(value > -0.000001) || !(value < 0.000001);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns false until one entity radio button is checked. When the withdrawal section
        /// applies (WY true and TY false, the same test UY uses to keep withdrawalGroup visible), a
        /// zero amount makes the result depend on claimWithdrawalCheck. For example, with a radio
        /// checked, WY true, TY false and text "0", the result is claimWithdrawalCheck.Checked.
        /// Otherwise the result is true.
        /// </summary>
        public bool FE
        {
            get
            {
                if ((notExemptRadio.Checked == true) || (exemptRadio.Checked == true))
                {
                    if (this.returnData.WY && !this.returnData.TY)
                    {
                        if (!IsNonZero(SG.W(withdrawalAmountText.Text)))
                        {
                            return claimWithdrawalCheck.Checked;
                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion

        #region Custom Methods
        public void UY()
        {
            // Hidden under the same condition in which FE skips the withdrawal check.
            if (!this.returnData.WY || this.returnData.TY)
                this.withdrawalGroup.Visible = false;

            filingExemptionCheck.Checked = (this.returnData.HA(DO.M(17), DO.M(388064)).ToString().Equals(DO.M(5562)));
            exemptRadio.Checked = (this.returnData.HA(DO.M(17), DO.M(388057)).ToString().Equals(DO.M(5562)));
            notExemptRadio.Checked = (this.returnData.HA(DO.M(17), DO.M(388057)).ToString().Equals(DO.M(5565)));
            allMembersExemptCheck.Checked = (this.returnData.HA(DO.M(285775), DO.M(388046)).ToString().Equals(DO.M(297)));
            includeCreditsCheck.Checked = (this.returnData.HA(DO.M(285775), DO.M(287338)).ToString().Equals(DO.M(297)));
            // This field is matched with StartsWith, whereas the other fields use Equals.
            smallBusinessExemptCheck.Checked = (this.returnData.HA(DO.M(388035), DO.M(305601)).ToString().StartsWith(DO.M(297)));
            // Setting the text fires WithdrawalAmountText_TextChanged, which stores the value
            // parsed back by SG.W.
            withdrawalAmountText.Text = SG.N(this.returnData.WA(DO.M(17), DO.M(176220)));
            claimWithdrawalCheck.Checked = (this.returnData.HA(DO.M(17), DO.M(388026)).ToString().Equals(DO.M(297)));
            memberFilersText.Text = this.returnData.GA(DO.M(17), DO.M(388071));
            if (JRM.C == BLM.French)
                LoadTranslatedText();
            // If the stored field set neither radio button, the choice is taken from another
            // field. Two values map to exempt, and any other non-empty value maps to not exempt.
            // An empty value leaves both unchecked, so FE stays false.
            if (!this.exemptRadio.Checked)
            {
                if (!this.notExemptRadio.Checked)
                {
                    string oldCheckPet = this.returnData.GA(DO.M(26), DO.M(368922));
                    if (oldCheckPet.Length != 0)
                    {
                        this.exemptRadio.Checked = (oldCheckPet.Equals(DO.M(344155)) || oldCheckPet.Equals(DO.M(320168)));
                        this.notExemptRadio.Checked = !this.exemptRadio.Checked;
                    }
                }
            }
        }

        #endregion	//Custom Methods

        /// <summary>
        /// Opens JL with the current text and two flags decoded from DO.M(6381). Only on OK are the
        /// text and both flags written back, the flags as DO.M(6381) or DO.M(19347). Disposal is
        /// explicit because a form shown with ShowDialog is not disposed when it closes.
        /// </summary>
        private void MemberFilersButton_Click(object sender, System.EventArgs e)
        {
            JL formList = new JL();
            formList.EmailAddress = memberFilersText.Text;
            formList.FirstOption = (this.returnData.GA(DO.M(17), DO.M(388082)).Equals(DO.M(6381)));
            formList.SecondOption = (this.returnData.GA(DO.M(17), DO.M(388091)).Equals(DO.M(6381)));
            if (formList.ShowDialog(this) == DialogResult.OK)
            {
                memberFilersText.Text = formList.EmailAddress;
                this.returnData.HP(DO.M(17), DO.M(388071), memberFilersText.Text);
                this.returnData.HP(DO.M(17), DO.M(388082), (formList.FirstOption) ? DO.M(6381) : DO.M(19347));
                this.returnData.HP(DO.M(17), DO.M(388091), (formList.SecondOption) ? DO.M(6381) : DO.M(19347));
            }
            formList.Dispose();
        }

        private void MemberFilersText_TextChanged(object sender, System.EventArgs e)
        {
        }
    }
}
