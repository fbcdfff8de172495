namespace A {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    public class FR : System.Windows.Forms.UserControl {
        private bool cancelHandled = false;
        private bool okHandled = false;
        private bool continueHandled;
        private bool continueMode;
        private System.ComponentModel.IContainer components = null;
        private TL panel;
        private GL bt_ok;
        private GL bt_cancel;
        private GL bt_continue;

       public FR() {
            okHandled = this.cancelHandled = this.continueHandled = false;
            this.InitializeComponent();
            if (JRM.C == BLM.M) {
                bt_cancel.Text = DO.M(68832);
            }
            if (!continueMode) {
                bt_continue.Visible = false;
                this.bt_ok.Visible = true;
                bt_cancel.Visible = true;
            } else {
                bt_continue.Visible = true;
                this.bt_ok.Visible = false;
                bt_cancel.Visible = false;
            }
        }

        public bool Q {
            set { okHandled = true; }
        }

        public bool L {
            set { this.bt_ok.Enabled = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string R {
            set { this.bt_ok.Text = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string D {
            set { bt_cancel.Text = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool O {
            set {
                continueMode = value;
                if (!continueMode) {
                    bt_continue.Visible = false;
                    this.bt_ok.Visible = true;
                    bt_cancel.Visible = true;
                } else {
                    bt_continue.Visible = true;
                    this.bt_ok.Visible = false;
                    bt_cancel.Visible = false;
                    if (JRM.C == BLM.M) {
                        bt_continue.Text = DO.M(68819);
                    }
                    else {
                        bt_continue.Text = DO.M(69441);
                    }
                }
            }
        }

        [System.ComponentModel.Browsable(true)]
        public event System.EventHandler Z {
            add {
                this.bt_ok.Click += value;
                okHandled = true;
            }
            remove { this.bt_ok.Click -= value; }
        }

        [System.ComponentModel.Browsable(true)]
        public event System.EventHandler B {
            add {
                bt_cancel.Click += value;
                cancelHandled = true;
            }
            remove { bt_cancel.Click -= value; }
        }

        private void bt_cancel_Click(object sender, System.EventArgs e) {
            System.Windows.Forms.Form form = this.Parent as System.Windows.Forms.Form;
            if (form != null) {
                form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                if (!this.cancelHandled) {
                    form.Hide();
                }
            }
        }

        private void bt_ok_Click(object sender, System.EventArgs e) {
            System.Windows.Forms.Form form = this.Parent as System.Windows.Forms.Form;
            if (form != null) {
                form.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            if (form != null && !this.okHandled) {
                form.Hide();
            }
        }

        private void bt_continue_Click(object sender, System.EventArgs e) {
            System.Windows.Forms.Form form = this.Parent as System.Windows.Forms.Form;
            if (form != null) {
                form.DialogResult = System.Windows.Forms.DialogResult.OK;
                form.Hide();
            }
            System.Windows.Forms.Control ancestor = this.Parent.Parent;
            System.Windows.Forms.Control control;
            while (ancestor != null && !(ancestor is System.Windows.Forms.Form)) {
                control = ancestor.Parent;
                ancestor = control;
            }
            if (ancestor != null) {
                System.Windows.Forms.Form ownerForm = ancestor as System.Windows.Forms.Form;
                if (ownerForm != null) {
                    ownerForm.DialogResult = System.Windows.Forms.DialogResult.OK;
                    ownerForm.Hide();
                }
            }
        }

        private void panel_Resize(object sender, System.EventArgs e) {
            bt_continue.Location = new System.Drawing.Point( (this.panel.Width / 2 - bt_continue.Width / 2), bt_continue.Location.Y);
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this.components != null) {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.panel = new TL();
            bt_continue = new GL();
            bt_cancel = new GL();
            this.bt_ok = new GL();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            this.panel.SY = System.Drawing.Color.DarkBlue;
            this.panel.Controls.Add(bt_continue);
            this.panel.Controls.Add(bt_cancel);
            this.panel.Controls.Add(this.bt_ok);
            this.panel.JY = 1;
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.HY = System.Drawing.Color.Black;
            this.panel.KY = System.Drawing.Color.Transparent;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = DO.M(629163);
            this.panel.Size = new System.Drawing.Size(455, 46);
            this.panel.TabIndex = 2;
            this.panel.Resize += new System.EventHandler(this.panel_Resize);
            // 
            // bt_continue
            // 
            bt_continue.Anchor = ((AnchorStyles) ((AnchorStyles.Left)));
            bt_continue.TY = System.Drawing.Color.Red;
            bt_continue.VY = System.Drawing.Color.Transparent;
            bt_continue.Location = new System.Drawing.Point(184, 9);
            bt_continue.Name = DO.M(629186);
            bt_continue.HY = System.Drawing.Color.Transparent;
            bt_continue.Size = new System.Drawing.Size(75, 28);
            bt_continue.TabIndex = 2;
            bt_continue.Text = DO.M(453261);
            bt_continue.Click += new System.EventHandler(this.bt_continue_Click);
            // 
            // bt_cancel
            // 
            bt_cancel.Anchor = ((AnchorStyles) ((AnchorStyles.Right)));
            bt_cancel.TY = System.Drawing.Color.Red;
            bt_cancel.VY = System.Drawing.Color.Transparent;
            bt_cancel.Location = new System.Drawing.Point(357, 9);
            bt_cancel.Name = DO.M(629201);
            bt_cancel.HY = System.Drawing.Color.Transparent;
            bt_cancel.Size = new System.Drawing.Size(75, 28);
            bt_cancel.TabIndex = 1;
            bt_cancel.Text = DO.M(69487);
            bt_cancel.Click += new System.EventHandler(this.bt_cancel_Click);
            // 
            // bt_ok
            // 
            this.bt_ok.Anchor = ((AnchorStyles) ((AnchorStyles.Left)));
            this.bt_ok.TY = System.Drawing.Color.Red;
            this.bt_ok.VY = System.Drawing.Color.Transparent;
            this.bt_ok.Location = new System.Drawing.Point(31, 9);
            this.bt_ok.Name = DO.M(140642);
            this.bt_ok.HY = System.Drawing.Color.Transparent;
            this.bt_ok.Size = new System.Drawing.Size(75, 28);
            this.bt_ok.TabIndex = 0;
            this.bt_ok.Text = DO.M(140653);
            this.bt_ok.Click += new System.EventHandler(this.bt_ok_Click);
            // 
            // FR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panel);
            this.Name = DO.M(629220);
            this.Size = new System.Drawing.Size(455, 46);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	    #endregion
    }
}
