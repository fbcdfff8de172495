namespace A {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    public class UD : System.Windows.Forms.Form {
        public static string U = DO.M(392894);

        private FR cancelOKButtonUserControl1;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.ComponentModel.Container components = null;

        public UD() {
            this.InitializeComponent();
            this.ShowInTaskbar = false;
            this.cancelOKButtonUserControl1.O = true;
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            cancelOKButtonUserControl1 = new FR();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // cancelOKButtonUserControl1
            // 
            this.cancelOKButtonUserControl1.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.cancelOKButtonUserControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cancelOKButtonUserControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cancelOKButtonUserControl1.Location = new System.Drawing.Point(0, 472);
            this.cancelOKButtonUserControl1.Name = DO.M(3058);
            this.cancelOKButtonUserControl1.Size = new System.Drawing.Size(632, 46);
            this.cancelOKButtonUserControl1.TabIndex = 31;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = DO.M(629237);
            this.webBrowser1.Size = new System.Drawing.Size(632, 472);
            this.webBrowser1.TabIndex = 32;
            // 
            // UD
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(632, 518);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.cancelOKButtonUserControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = DO.M(629260);
            this.ShowInTaskbar = false;
            this.Text = DO.M(629275);
            this.Load += new System.EventHandler(this.FormHelp_Load);
            this.ResumeLayout(false);
        }
	    #endregion

        private void FormHelp_Load(object sender, System.EventArgs e) {
            this.cancelOKButtonUserControl1.O = true;
            try {
                string path = ZenleRex.TaxEngine.ApplicationStorage.InstallDir;
                if (JRM.C == BLM.U) {
                    path += DO.M(422052);
                } else {
                    path += DO.M(422105);
                }
                path = path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                this.webBrowser1.Navigate(path);
            } catch (System.Exception) {
            }
        }
    }
}
