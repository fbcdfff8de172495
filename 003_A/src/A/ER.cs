/*
 * Hosts an opt-in panel: a rich text area of instructions above two radio buttons that share one
 * frame. The instructions are written on Load from the HRM model, which comes from the constructor
 * or the L setter. Their wording, and on one branch the frame and button labels, depend on whether
 * JRM.C equals BLM.Unknown. Picking either button passes a different last string to the model's HP
 * call with the same first three arguments and then raises W, and the credit-union choice also
 * shows a message box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;

namespace A
{
    /// <summary>
	/// express return user control
	/// </summary>
	public class ER : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Null after the parameterless constructor until L is set, in which case FillInstructions
        /// writes nothing, while the opt-in handlers call HP on it directly.
        /// </summary>
        private HRM documentModel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RichTextBox rtbExpressReturn;
        private System.Windows.Forms.RadioButton radOptInCreditUnion;
        private System.Windows.Forms.RadioButton rbOptInDataExc;
        private System.Windows.Forms.Label lblInstructions;
        private System.Windows.Forms.GroupBox grpIndicator;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// W passes only this control as sender, so the chosen option is not carried in the call.
        /// </summary>
        public delegate void UR(object sender);
        /// <summary>
        /// raised when the user changes the opt-in choice
        /// </summary>
        public event UR W;

        /// <summary>
        /// construct new instance with no access to "Return"
        /// </summary>
        public ER()
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
        /// <summary>
        /// contruct new instance with access to // documentmodel
        /// </summary>
        /// <param name="documentModel"></param>
        public ER( HRM documentModel )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            this.documentModel = documentModel;

		}
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
        /// <summary> Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rtbExpressReturn = new System.Windows.Forms.RichTextBox();
            this.grpIndicator = new System.Windows.Forms.GroupBox();
            this.rbOptInDataExc = new System.Windows.Forms.RadioButton();
            this.radOptInCreditUnion = new System.Windows.Forms.RadioButton();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.grpIndicator.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this.groupBox1.Controls.Add(this.grpIndicator);
            this.groupBox1.Controls.Add(this.rtbExpressReturn);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.Blue;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = DO.M(611171);
            this.groupBox1.Size = new System.Drawing.Size(625, 403);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = DO.M(611198);
            // 
            // rtbExpressReturn
            // 
            this.rtbExpressReturn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.rtbExpressReturn.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbExpressReturn.Location = new System.Drawing.Point(6, 22);
            this.rtbExpressReturn.Name = DO.M(16021);
            this.rtbExpressReturn.Size = new System.Drawing.Size(613, 253);
            this.rtbExpressReturn.TabIndex = 0;
            this.rtbExpressReturn.Text = "";
            // 
            // grpIndicator
            // 
            this.grpIndicator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.grpIndicator.Controls.Add(this.rbOptInDataExc);
            this.grpIndicator.Controls.Add(this.radOptInCreditUnion);
            this.grpIndicator.Controls.Add(this.lblInstructions);
            this.grpIndicator.Location = new System.Drawing.Point(6, 281);
            this.grpIndicator.Name = DO.M(324);
            this.grpIndicator.Size = new System.Drawing.Size(613, 105);
            this.grpIndicator.TabIndex = 4;
            this.grpIndicator.TabStop = false;
            // 
            // rbOptInDataExc
            // 
            this.rbOptInDataExc.AutoSize = true;
            this.rbOptInDataExc.BackColor = System.Drawing.Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(128)));
            this.rbOptInDataExc.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbOptInDataExc.Location = new System.Drawing.Point(11, 42);
            this.rbOptInDataExc.Name = DO.M(611263);
            this.rbOptInDataExc.Size = new System.Drawing.Size(302, 20);
            this.rbOptInDataExc.TabIndex = 2;
            this.rbOptInDataExc.TabStop = true;
            this.rbOptInDataExc.Text = DO.M(611290);
            this.rbOptInDataExc.UseVisualStyleBackColor = false;
            this.rbOptInDataExc.CheckedChanged += new System.EventHandler(this.rbOptInDataExc_CheckedChanged);
            // 
            // radOptInCreditUnion
            // 
            this.radOptInCreditUnion.AutoSize = true;
            this.radOptInCreditUnion.BackColor = System.Drawing.Color.FromArgb(((Byte)(255)), ((Byte)(255)), ((Byte)(128)));
            this.radOptInCreditUnion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radOptInCreditUnion.Location = new System.Drawing.Point(11, 68);
            this.radOptInCreditUnion.Name = DO.M(611391);
            this.radOptInCreditUnion.Size = new System.Drawing.Size(188, 20);
            this.radOptInCreditUnion.TabIndex = 3;
            this.radOptInCreditUnion.TabStop = true;
            this.radOptInCreditUnion.Text = DO.M(611422);
            this.radOptInCreditUnion.UseVisualStyleBackColor = false;
            this.radOptInCreditUnion.CheckedChanged += new System.EventHandler(this.radOptInCreditUnion_CheckedChanged);
            // 
            // lblInstructions
            // 
            this.lblInstructions.AutoSize = true;
            this.lblInstructions.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblInstructions.Location = new System.Drawing.Point(8, 23);
            this.lblInstructions.Name = DO.M(1419);
            this.lblInstructions.Size = new System.Drawing.Size(169, 16);
            this.lblInstructions.TabIndex = 1;
            this.lblInstructions.Text = DO.M(611473);
            // 
            // ER
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = DO.M(611528);
            this.Size = new System.Drawing.Size(631, 409);
            this.Load += new System.EventHandler(this.ER_Load);
            this.groupBox1.ResumeLayout(false);
            this.grpIndicator.ResumeLayout(false);
            this.grpIndicator.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
        /// <summary>
        /// this is used to access the model from inside this usercontrol
        /// </summary>
        public HRM L
        {
            // Write-only. FillInstructions runs only from the Load handler, so a model set after
            // Load does not change the instructions already shown.
            set { this.documentModel = value; }
        }

        /// <summary>
        /// fill in the "express return" instructions
        /// </summary>
        private void FillInstructions()
        {
            if (this.documentModel == null) return;

            // The count picks one of three phrasings: 0 gives a fixed text, 1 gives "1" followed
            // by one suffix, and any other value, such as 3 or a negative number, gives the number
            // followed by another suffix.
            int count = TX.A(this.documentModel);
            
            if (JRM.C == BLM.Unknown)
            {
                // Each SelectionFont assignment sets the font of the text inserted by the next
                // SelectedText assignment at the caret, so the runs appear in this order, each in
                // the style set just before it, and moving a line changes which run gets which
                // font.
                this.rtbExpressReturn.SelectionFont = new Font(DO.M(405139), 10);
                this.rtbExpressReturn.SelectedText = DO.M(611563);
                this.rtbExpressReturn.SelectionFont = new Font(DO.M(405139), 10);
                this.rtbExpressReturn.SelectedText = DO.M(612377);
                this.rtbExpressReturn.SelectionFont = new Font(DO.M(405139), 10, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline);
                if (count == 0)
                    this.rtbExpressReturn.SelectedText = DO.M(612657);
                else if (count == 1)
                    this.rtbExpressReturn.SelectedText = System.Convert.ToString(count) + DO.M(612682);
                else
                    this.rtbExpressReturn.SelectedText = System.Convert.ToString(count) + DO.M(612697);
                // No font change comes after the bold, italic and underlined font, so this run
                // keeps that style as well.
                this.rtbExpressReturn.SelectedText = DO.M(612718);
                this.rtbExpressReturn.SelectionFont = new Font(DO.M(405139), 10);
                this.rtbExpressReturn.SelectedText = DO.M(612765);
                // Bold applies only to the closing run that follows.
                this.rtbExpressReturn.SelectionFont = new Font(DO.M(405139), 10, FontStyle.Bold);
                this.rtbExpressReturn.SelectedText = DO.M(613017);
            }
            else
            {
                // Outside BLM.Unknown the frame, button and instruction labels from
                // InitializeComponent are replaced first, then the same run pattern is written
                // with other strings.
                this.groupBox1.Text = DO.M(613231);
                this.rbOptInDataExc.Text = DO.M(613316);
                this.radOptInCreditUnion.Text = DO.M(613427);
                this.lblInstructions.Text = DO.M(613474);

                this.rtbExpressReturn.SelectionFont = new Font(DO.M(405139), 10);
                this.rtbExpressReturn.SelectedText = DO.M(613519);
                this.rtbExpressReturn.SelectionFont = new Font(DO.M(405139), 10);
                this.rtbExpressReturn.SelectedText = DO.M(614509);
                this.rtbExpressReturn.SelectionFont = new Font(DO.M(405139), 10, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline);
                if (count == 0)
                    this.rtbExpressReturn.SelectedText = DO.M(614797);
                else if (count == 1)
                    this.rtbExpressReturn.SelectedText = System.Convert.ToString(count) + DO.M(614824);
                else
                    this.rtbExpressReturn.SelectedText = System.Convert.ToString(count) + DO.M(614841);
                this.rtbExpressReturn.SelectedText = DO.M(614860);
                this.rtbExpressReturn.SelectionFont = new Font(DO.M(405139), 10);
                this.rtbExpressReturn.SelectedText = DO.M(614901);
                this.rtbExpressReturn.SelectionFont = new Font(DO.M(405139), 10, FontStyle.Bold);
                this.rtbExpressReturn.SelectedText = DO.M(615227);
            }

        }
        /// <summary>
        /// user opt into the data exchage program
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbOptInDataExc_CheckedChanged(object sender, System.EventArgs e)
        {
            // The buttons share grpIndicator, so WinForms unchecks one when the other is checked,
            // and both raise CheckedChanged. Only the newly checked side goes on, so each pick
            // calls HP once.
            if (!this.rbOptInDataExc.Checked) return;
            // Only the last argument differs from the credit-union handler's call.
            this.documentModel.HP(DO.M(26), DO.M(219388), 0, DO.M(230794));
            // W is raised only after HP has returned.
            if (this.W != null)
            {
                this.W(this);
            }
        }
        /// <summary>
        /// user opt inot to have his data exchange to his creidt union
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radOptInCreditUnion_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.radOptInCreditUnion.Checked) return;
            this.documentModel.HP(DO.M(26), DO.M(219388), 0, DO.M(615342));
            if (this.W != null)
            {
                this.W(this);
            }
            string message = "";
            string caption = "";
            // The caption and message pair is chosen by the same edition test as the instructions.
            // MessageBox.Show is modal, so this handler returns only after the user dismisses the
            // box.
            if (JRM.C == BLM.Unknown)
            {
                caption = DO.M(615353);
                message = DO.M(615368);
            }
            else
            {
                caption = DO.M(615842);
                message = DO.M(615857);
            }
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// happens after the usercontrol has been loaded
        /// to fill in the instructions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ER_Load(object sender, System.EventArgs e)
        {
            // Load fires once, before the control is first shown, so the model has to be in place
            // by then for any instructions to appear.
            FillInstructions();
        }

        /// <summary>
        /// Clearing a checked button raises its CheckedChanged. Its handler then returns without
        /// writing to the model, raising W or showing the message.
        /// </summary>
        public void B()
        {
            // The chained assignment clears the credit-union button first, then the data-exchange
            // one.
            this.rbOptInDataExc.Checked = this.radOptInCreditUnion.Checked = false;
        }
	}
}
