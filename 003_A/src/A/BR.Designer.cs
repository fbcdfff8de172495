namespace A {
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    public class BR : System.Windows.Forms.UserControl {
        private System.Windows.Forms.PictureBox std_successfullimage;
        private System.Windows.Forms.Label lb_success;
        private System.Windows.Forms.PictureBox std_failureimage;
        private System.ComponentModel.Container components = null;

        public BR() {
            this.InitializeComponent();
        }

        public void K() {
            if (JRM.C == BLM.M) {
                lb_success.Text = DO.M(1864);
                this.std_successfullimage.Visible = true;
                this.std_failureimage.Visible = false;
            }
            else {
                this.std_successfullimage.Visible = false;
                this.std_failureimage.Visible = true;
                lb_success.Text = DO.M(2014);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BR));
            this.std_successfullimage = new System.Windows.Forms.PictureBox();
            lb_success = new System.Windows.Forms.Label();
            this.std_failureimage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.std_successfullimage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.std_failureimage)).BeginInit();
            this.SuspendLayout();
            // 
            // std_successfullimage
            // 
            this.std_successfullimage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(DO.M(2129))));
            this.std_successfullimage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.std_successfullimage.Location = new System.Drawing.Point(0, 26);
            this.std_successfullimage.Name = DO.M(2184);
            this.std_successfullimage.Size = new System.Drawing.Size(866, 333);
            this.std_successfullimage.TabIndex = 1;
            this.std_successfullimage.TabStop = false;
            // 
            // lb_success
            // 
            lb_success.Font = new Font(DO.M(2207), 14.25F, (FontStyle)((FontStyle.Bold)), GraphicsUnit.Point, ((byte)(0)));
            lb_success.ForeColor = System.Drawing.Color.Blue;
            lb_success.Location = new System.Drawing.Point(0, 0);
            lb_success.Name = DO.M(1419);
            lb_success.Size = new System.Drawing.Size(888, 23);
            lb_success.TabIndex = 2;
            lb_success.Text = DO.M(2218);
            // 
            // std_failureimage
            // 
            this.std_failureimage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(DO.M(2364))));
            this.std_failureimage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.std_failureimage.Location = new System.Drawing.Point(0, 26);
            this.std_failureimage.Name = DO.M(2419);
            this.std_failureimage.Size = new System.Drawing.Size(866, 338);
            this.std_failureimage.TabIndex = 3;
            this.std_failureimage.TabStop = false;
            // 
            // BR
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(lb_success);
            this.Controls.Add(this.std_successfullimage);
            this.Controls.Add(this.std_failureimage);
            this.Name = DO.M(629138);
            this.Size = new System.Drawing.Size(915, 419);
            ((System.ComponentModel.ISupportInitialize)(this.std_successfullimage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.std_failureimage)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
