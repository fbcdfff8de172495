/*
 * Shows a piece of content inside a scrolling panel above a docked FR button bar. The
 * parameterless constructor only builds the layout. The string constructor also sets the bar's O
 * flag and hands the content to a JX bound to JRM.IY and the panel through WE.
 */
using System.Drawing;
using System.Windows.Forms;

namespace A
{
    public class LS : Form
    {
        private System.ComponentModel.IContainer components;

        private Panel contentPanel;

        private FR buttonPanel;

        public LS()
        {
            this.InitializeComponent();
        }

        public LS(string content)
        {
            this.InitializeComponent();
            this.buttonPanel.O = true;
            JX viewer = new JX(JRM.IY, this.contentPanel);
            viewer.WE(false, content);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.contentPanel = new Panel();
            this.buttonPanel = new FR();
            this.SuspendLayout();
            this.contentPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.contentPanel.AutoScroll = true;
            this.contentPanel.Location = new Point(12, 12);
            this.contentPanel.Name = DO.M(138342);
            this.contentPanel.Size = new Size(673, 430);
            this.contentPanel.TabIndex = 6;
            this.buttonPanel.BackColor = Color.DeepSkyBlue;
            this.buttonPanel.BorderStyle = BorderStyle.FixedSingle;
            this.buttonPanel.Dock = DockStyle.Bottom;
            this.buttonPanel.Location = new Point(0, 448);
            this.buttonPanel.Name = DO.M(3058);
            this.buttonPanel.Size = new Size(697, 46);
            this.buttonPanel.TabIndex = 7;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(697, 494);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.contentPanel);
            this.Name = DO.M(138363);
            this.Text = DO.M(138363);
            this.ResumeLayout(false);
        }
    }
}
