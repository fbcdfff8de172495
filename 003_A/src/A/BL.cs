/*
 * Shows a dialog, kept out of the taskbar, with version, edition and runtime text and a support
 * link. InitializeComponent builds the layout. The constructor then fills the version and edition
 * labels and swaps in a bitmap read from an embedded resource. On Load the runtime version is
 * added and, unless JRM.C equals BLM.Unknown, the caption, web text and notes are replaced.
 * Clicking the link hands a fixed string to the shell.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.IO;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;

namespace A
{
	public class BL : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox expGroupBox;
        private System.Windows.Forms.Label labelWeb;
        private System.Windows.Forms.LinkLabel linkLiveSupport;
        private System.Windows.Forms.RichTextBox rtbNotes;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.PictureBox picBitmap;
        private FR footerPanel;
        private System.Windows.Forms.Label labelEdition;
        private System.Windows.Forms.Label labelRuntime;
        private System.ComponentModel.Container components;

        public BL()
        {
            InitializeComponent(); ShowInTaskbar = false;
            footerPanel.O = true;
            labelVersion.Text = DO.M(609189) + HO.JT;
            // The edition label prefix depends on whether JRM.C equals BLM.Unknown, and both
            // branches append HO.C.
            if (JRM.C == BLM.Unknown)
            {
                labelEdition.Text = DO.M(609228) + HO.C;
            }
            else
            {
                labelEdition.Text = DO.M(405175) + HO.C;
            }
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream stream;
            string name = assembly.GetName().Name;
            // The resource name is the assembly's simple name followed by a DO.M suffix, and the
            // bitmap read from it replaces the image InitializeComponent loaded from the form
            // resources.
            stream = assembly.GetManifestResourceStream(name + DO.M(609253));
            picBitmap.Image = (Image)(Bitmap)(Image.FromStream(stream));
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

        /// <summary> This method is required for the Windows Forms designer support. </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BL));
            expGroupBox = new System.Windows.Forms.GroupBox();
            this.labelRuntime = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.rtbNotes = new System.Windows.Forms.RichTextBox();
            this.linkLiveSupport = new System.Windows.Forms.LinkLabel();
            this.labelWeb = new System.Windows.Forms.Label();
            this.labelEdition = new System.Windows.Forms.Label();
            this.picBitmap = new System.Windows.Forms.PictureBox();
            this.footerPanel = new FR();
            expGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBitmap)).BeginInit();
            SuspendLayout();
            // 
            // expGroupBox
            // 
            this.expGroupBox.Controls.Add(this.labelRuntime);
            this.expGroupBox.Controls.Add(this.labelVersion);
            this.expGroupBox.Controls.Add(this.rtbNotes);
            this.expGroupBox.Controls.Add(this.linkLiveSupport);
            this.expGroupBox.Controls.Add(this.labelWeb);
            this.expGroupBox.Controls.Add(this.labelEdition);
            this.expGroupBox.Location = new System.Drawing.Point(-16, 80);
            this.expGroupBox.Name = DO.M(324);
            this.expGroupBox.Size = new System.Drawing.Size(608, 259);
            this.expGroupBox.TabIndex = 2;
            this.expGroupBox.TabStop = false;
            // 
            // labelRuntime
            // 
            this.labelRuntime.Location = new System.Drawing.Point(40, 99);
            this.labelRuntime.Name = DO.M(607165);
            this.labelRuntime.Size = new System.Drawing.Size(536, 23);
            this.labelRuntime.TabIndex = 5;
            this.labelRuntime.Text = DO.M(607200);
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new System.Drawing.Point(40, 67);
            this.labelVersion.Name = DO.M(607257);
            this.labelVersion.Size = new System.Drawing.Size(303, 22);
            this.labelVersion.TabIndex = 3;
            this.labelVersion.Text = DO.M(607278);
            // 
            // rtbNotes
            // 
            this.rtbNotes.BackColor = System.Drawing.SystemColors.Menu;
            this.rtbNotes.Location = new System.Drawing.Point(20, 125);
            this.rtbNotes.Name = DO.M(16021);
            this.rtbNotes.Size = new System.Drawing.Size(560, 128);
            this.rtbNotes.TabIndex = 2;
            this.rtbNotes.Text = resources.GetString(DO.M(607305));
            // 
            // linkLiveSupport
            // 
            this.linkLiveSupport.Location = new System.Drawing.Point(456, 34);
            this.linkLiveSupport.Name = DO.M(140373);
            this.linkLiveSupport.Size = new System.Drawing.Size(136, 23);
            this.linkLiveSupport.TabIndex = 1;
            this.linkLiveSupport.TabStop = true;
            this.linkLiveSupport.Text = DO.M(607340);
            this.linkLiveSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLiveSupport_LinkClicked);
            // 
            // labelWeb
            // 
            this.labelWeb.Font = new System.Drawing.Font(DO.M(2207), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelWeb.Location = new System.Drawing.Point(40, 32);
            this.labelWeb.Name = DO.M(1419);
            this.labelWeb.Size = new System.Drawing.Size(536, 23);
            this.labelWeb.TabIndex = 0;
            this.labelWeb.Text = DO.M(607383);
            // 
            // labelEdition
            // 
            this.labelEdition.Location = new System.Drawing.Point(349, 67);
            this.labelEdition.Name = DO.M(607506);
            this.labelEdition.Size = new System.Drawing.Size(227, 22);
            this.labelEdition.TabIndex = 4;
            this.labelEdition.Text = DO.M(607523);
            // 
            // picBitmap
            // 
            this.picBitmap.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.picBitmap.Image = (System.Drawing.Image)(resources.GetObject(DO.M(216681)));
            this.picBitmap.Location = new System.Drawing.Point(0, 0);
            this.picBitmap.Name = DO.M(2184);
            this.picBitmap.Size = new System.Drawing.Size(580, 96);
            this.picBitmap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBitmap.TabIndex = 0;
            this.picBitmap.TabStop = false;
            this.footerPanel.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.footerPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.footerPanel.Location = new System.Drawing.Point(0, 345);
            this.footerPanel.Name = DO.M(3058);
            this.footerPanel.Size = new System.Drawing.Size(576, 46);
            this.footerPanel.TabIndex = 3;
            // 
            // BL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(576, 391);
            this.Controls.Add(this.footerPanel);
            this.Controls.Add(this.picBitmap);
            this.Controls.Add(this.expGroupBox);
            this.Icon = (Icon)(resources.GetObject(DO.M(368418)));
            this.Name = DO.M(607568);
            this.Text = DO.M(607587);
            Load += new System.EventHandler(this.BL_Load);
            this.expGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBitmap)).EndInit();
            ResumeLayout(false);
        }

        private void BL_Load(object sender, System.EventArgs e)
        {
            // Appends the running common language runtime version, such as 4.0.30319.42, to the
            // same prefix the designer put in this label.
            labelRuntime.Text = DO.M(607200) + Environment.Version.ToString();
            // For BLM.Unknown the caption, web label and notes keep their designer text.
            if (JRM.C == BLM.Unknown)
            {
                return;
            }
            Text = DO.M(607628) + HRM.A;
            this.labelWeb.Text = DO.M(607673);
            rtbNotes.Text = DO.M(607796);
        }
        private void linkLiveSupport_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string s = DO.M(609132);
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = s;
                // Shell execution lets the system open the string with whatever handler it
                // associates with it, and the catch below swallows any exception from starting it.
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.RedirectStandardOutput = false;
                bool Result = process.Start();
            }
            catch (Exception) { }
        }
    }
}
