/*
 * A tool-window form that shows an error message in a multiline, scrollable text box, with a
 * caption label, an icon area and a docked button panel. Each constructor calls
 * InitializeComponent before touching any control. The message constructor then fills the text
 * box. On load, OnLoad may swap the caption and the window title.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace A
{
    public class ErrorDialog : System.Windows.Forms.Form
    {
        private PictureBox pictureBox1;
        private FR buttonPanel;
        private TextBox ipanel1;
        private Label label1;

        private System.ComponentModel.Container components = null;

        public ErrorDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ShowInTaskbar = false;
            buttonPanel.O = true;
        }

        /// <summary>
        /// ipanel1 and buttonPanel are null until InitializeComponent creates them, so it must run
        /// before the message is assigned.
        /// </summary>
        public ErrorDialog(string message)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            ipanel1.Text = message;
            buttonPanel.O = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            buttonPanel = new FR();
            this.pictureBox1 = new PictureBox();
            ipanel1 = new TextBox();
            label1 = new Label();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            // 
            // pnlButton
            // 
            buttonPanel.BackColor = Color.DeepSkyBlue;
            buttonPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            buttonPanel.Location = new System.Drawing.Point(0, 200);
            buttonPanel.Name = DO.M(3058);
            buttonPanel.Size = new System.Drawing.Size(706, 46);
            buttonPanel.TabIndex = 56;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(8, 8);
            this.pictureBox1.Name = DO.M(140573);
            this.pictureBox1.Size = new System.Drawing.Size(26, 28);
            this.pictureBox1.TabIndex = 55;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            ipanel1.Location = new System.Drawing.Point(12, 51);
            ipanel1.Multiline = true;
            ipanel1.Name = DO.M(591703);
            ipanel1.ScrollBars = ScrollBars.Both;
            ipanel1.Size = new System.Drawing.Size(682, 133);
            ipanel1.TabIndex = 57;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font(DO.M(404), 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            label1.Location = new System.Drawing.Point(40, 21);
            label1.Name = DO.M(1419);
            label1.Size = new System.Drawing.Size(444, 15);
            label1.TabIndex = 58;
            label1.Text = DO.M(648463);
            // 
            // ErrorDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(706, 246);
            this.Controls.Add(label1);
            this.Controls.Add(ipanel1);
            this.Controls.Add(buttonPanel);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = DO.M(648631);
            this.ShowInTaskbar = false;
            this.Text = DO.M(648656);
            this.Load += new System.EventHandler(this.OnLoad);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void OnLoad(object sender, EventArgs e)
        {
            // Only the BLM.E case changes text; any other value keeps the strings set in
            // InitializeComponent.
            switch (JRM.C)
            {
                case BLM.E:
                    label1.Text = DO.M(648699);
                    Text = DO.M(648931);
                    break;
            }
        }
    }
}
