/*
 * Shows a message whose text depends on the interface language and on the name of a document. The
 * caller may set the name through N and choose through the constructor whether a note is added.
 * Both values are read only once, in RS_Load, so N has to be set before the form loads. Both
 * constructors set the FR bar's O flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
    public class RS : Form
    {
        private string documentName;

        private bool showNote;

        private System.ComponentModel.IContainer components;

        private FR buttonPanel;

        private Label messageLabel;

        private LinkLabel linkLabel;

        private PictureBox iconPictureBox;

        public RS()
        {
            this.InitializeComponent();
            this.buttonPanel.O = true;
            this.documentName = "";
        }

        public RS(bool showNote)
        {
            this.InitializeComponent();
            this.buttonPanel.O = true;
            this.documentName = "";
            this.showNote = showNote;
        }

        public string N
        {
            set
            {
                this.documentName = value;
            }
        }

        private void LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// In English, a name ending in DO.M(138382) replaces the message, hides the link and sets
        /// the title; otherwise showNote appends a note to the designer message. Other languages
        /// check a prefix first, then the same suffix; when neither matches, the designer texts
        /// stay and showNote has no effect.
        /// </summary>
        private void RS_Load(object sender, EventArgs e)
        {
            if (JRM.C == BLM.English)
            {
                if (this.documentName.EndsWith(DO.M(138382)))
                {
                    this.messageLabel.Text = DO.M(138391);
                    this.linkLabel.Visible = false;
                    this.Text = DO.M(138833);
                    return;
                }
                if (this.showNote)
                {
                    this.messageLabel.Text += DO.M(138872);
                    return;
                }
            }
            else
            {
                if (this.documentName.StartsWith(DO.M(139028)))
                {
                    this.messageLabel.Text = DO.M(139033);
                    if (this.showNote)
                    {
                        this.messageLabel.Text += DO.M(139387);
                    }
                    // Only the link's text changes here; its visibility is left as it was.
                    this.linkLabel.Text = DO.M(139575);
                    this.Text = DO.M(139765);
                    return;
                }
                if (this.documentName.EndsWith(DO.M(138382)))
                {
                    this.messageLabel.Text = DO.M(139826);
                    this.linkLabel.Visible = false;
                    this.Text = DO.M(140074);
                }
            }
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
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(RS));
            this.messageLabel = new Label();
            this.linkLabel = new LinkLabel();
            this.iconPictureBox = new PictureBox();
            this.buttonPanel = new FR();
            ((System.ComponentModel.ISupportInitialize)this.iconPictureBox).BeginInit();
            this.SuspendLayout();
            this.messageLabel.Font = new Font(DO.M(404), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.messageLabel.Location = new Point(59, 34);
            this.messageLabel.Name = DO.M(1419);
            this.messageLabel.Size = new Size(568, 112);
            this.messageLabel.TabIndex = 1;
            this.messageLabel.Text = DO.M(140123);
            this.linkLabel.AutoSize = true;
            this.linkLabel.Font = new Font(DO.M(404), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.linkLabel.Location = new Point(13, 113);
            this.linkLabel.Name = DO.M(140373);
            this.linkLabel.Size = new Size(498, 20);
            this.linkLabel.TabIndex = 2;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = DO.M(140394);
            this.linkLabel.Visible = false;
            this.linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabel_LinkClicked);
            this.iconPictureBox.Image = (Image)componentResourceManager.GetObject(DO.M(140536));
            this.iconPictureBox.Location = new Point(5, 34);
            this.iconPictureBox.Name = DO.M(140573);
            this.iconPictureBox.Size = new Size(48, 50);
            this.iconPictureBox.TabIndex = 56;
            this.iconPictureBox.TabStop = false;
            this.buttonPanel.BackColor = Color.DeepSkyBlue;
            this.buttonPanel.BorderStyle = BorderStyle.FixedSingle;
            this.buttonPanel.Dock = DockStyle.Bottom;
            this.buttonPanel.Location = new Point(0, 149);
            this.buttonPanel.Name = DO.M(3058);
            this.buttonPanel.Size = new Size(639, 46);
            this.buttonPanel.TabIndex = 0;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(639, 195);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.iconPictureBox);
            this.Controls.Add(this.linkLabel);
            this.Controls.Add(this.buttonPanel);
            this.Name = DO.M(140598);
            this.Text = DO.M(140619);
            this.Load += new EventHandler(this.RS_Load);
            ((System.ComponentModel.ISupportInitialize)this.iconPictureBox).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
