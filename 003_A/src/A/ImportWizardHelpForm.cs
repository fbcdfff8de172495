/*
 * Shows a help window whose rich text box is filled on load. It gets a centred red heading and
 * then alternating regular and bold paragraphs, each chosen by whether the build is a trial.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace A
{
    public class ImportWizardHelpForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        private FR statusLabel;
        private System.Windows.Forms.RichTextBox rtbHelp;

        public ImportWizardHelpForm()
        {
            InitializeComponent();
            ShowInTaskbar = false;
        }

        /// <summary>
        /// Non-trial builds replace the designer title. Clear runs first, so a second load does not
        /// append another copy.
        /// </summary>
        private void ImportWizardHelpForm_Load(object sender, System.EventArgs e)
        {
            bool isTrial = (JRM.C == BLM.Trial);
            if (!isTrial)
            {
                Text = DO.M(657701);
            }
            this.statusLabel.O = true;
            rtbHelp.Clear();
            // Each Selection setting applies to the text inserted by the next SelectedText
            // assignment at the caret. Every format must therefore be set before its text, and
            // reordering these lines moves formats onto the wrong blocks.
            rtbHelp.SelectionFont = new System.Drawing.Font(DO.M(405139), 12, System.Drawing.FontStyle.Bold);
            rtbHelp.SelectionColor = Color.Red;
            rtbHelp.SelectionAlignment = HorizontalAlignment.Center;
            rtbHelp.SelectedText = isTrial ? DO.M(657827) : DO.M(657762);

            // Colour and alignment carry over to all later blocks, so only the font changes after
            // this point.
            rtbHelp.SelectionAlignment = HorizontalAlignment.Left;
            rtbHelp.SelectionColor = Color.Black;
            rtbHelp.SelectionFont = new System.Drawing.Font(DO.M(405139), 10, System.Drawing.FontStyle.Regular);
            rtbHelp.SelectedText = isTrial ? DO.M(658156) : DO.M(657904);

            rtbHelp.SelectionFont = new System.Drawing.Font(DO.M(405139), 10, System.Drawing.FontStyle.Bold);
            rtbHelp.SelectedText = isTrial ? DO.M(658576) : DO.M(658340);
            rtbHelp.SelectionFont = new System.Drawing.Font(DO.M(405139), 10, System.Drawing.FontStyle.Regular);
            rtbHelp.SelectedText = isTrial ? DO.M(659590) : DO.M(658766);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.statusLabel = new FR();
            this.rtbHelp = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            //
            //statusLabel
            //
            this.statusLabel.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.statusLabel.Location = new System.Drawing.Point(0, 242);
            this.statusLabel.Name = DO.M(3058);
            this.statusLabel.Size = new System.Drawing.Size(724, 46);
            this.statusLabel.TabIndex = 0;
            //
            //rtbHelp
            //
            this.rtbHelp.Location = new System.Drawing.Point(12, 12);
            this.rtbHelp.Name = DO.M(660320);
            this.rtbHelp.Size = new System.Drawing.Size(700, 223);
            this.rtbHelp.TabIndex = 1;
            this.rtbHelp.Text = "";
            //
            //ImportWizardHelpForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(724, 288);
            this.Controls.Add(this.rtbHelp);
            this.Controls.Add(this.statusLabel);
            this.Name = DO.M(660351);
            this.Text = DO.M(660378);
            this.Load += new System.EventHandler(this.ImportWizardHelpForm_Load);
            this.ResumeLayout(false);
        }
    }//end of class ImportWizardHelpForm
}//end of namespace
