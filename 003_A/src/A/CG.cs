/*
 * Lets the user pick a database file path and builds an uploadable list from it. The path reaches
 * txtDatabase by browsing or from a value saved under a storage key, which ImportControl_Load
 * reads back. Setting that text enables the Add and Create buttons. Each button click creates a
 * new IP over the path, runs one call on it, passes it to QN.YE and saves the path under the same
 * key. ImportCodes holds a fixed set of named strings.
 */
using System;
using ZenleRex.TaxEngine;
using System.Windows.Forms;

namespace A
{
    public class ImportControl : System.Windows.Forms.UserControl
    {
        private bool createOnly = false;
        private bool addOnly = false;
        private System.ComponentModel.IContainer components = null;
        private TextBox txtDatabase;
        private GroupBox grpImport;
        private TextBox txtAccessCode;
        private Label lblConfirmAccessCode;
        private TextBox txtConfirmAccessCode;
        private Label lblAccessCode;
        private OpenFileDialog openFileDialog;
        private GL btnAdd;
        private GL btnCreate;
        private Label lblRegCode;
        private TextBox txtRegCode;
        private GroupBox grpFormat;
        private RadioButton rbImport;
        private GroupBox grpRegistration;
        private RadioButton rbExport;
        private ComboBox cmbFormat;
        private GL btnBrowse;

        //specify the uploadable list here
        private IP uploadableList = null;
        /// <summary>
        /// Both action buttons start disabled, so neither can run before a path exists.
        /// </summary>
        public ImportControl()
        {
            this.InitializeComponent();

            txtAccessCode.Text = "";
            txtConfirmAccessCode.Text = "";

            btnCreate.Enabled = false;
            btnAdd.Enabled = false;

        }

        /// <summary>
        /// Writing the stored path into txtDatabase raises txtDatabase_TextChanged, which can
        /// enable the buttons before the user acts.
        /// </summary>
        private void ImportControl_Load(object sender, System.EventArgs e)
        {
            // When ApplicationStorage.UE() is true, the whole control and its children are
            // disabled, and the group title is set. Otherwise the title is cleared.
            this.Enabled = !ApplicationStorage.UE();
            if (!this.Enabled)
            {
                grpImport.Text = DO.M(651731);
            }
            else
            {
                grpImport.Text = "";
            }

            
            string importDatabase = ApplicationStorage.Z(DO.M(651800));
            if (!String.IsNullOrEmpty(importDatabase))
            {
                 txtDatabase.Text = importDatabase;
            }

            // Trial builds stop here and keep the grpFormat and btnBrowse texts from
            // InitializeComponent.
            if (JRM.C == BLM.Trial)
            {
                return;
            }
            grpFormat.Text = DO.M(651817);
            btnBrowse.Text = DO.M(587584);
        }

        /// <summary>
        /// With both checks off, the dialog also accepts a file name that does not exist yet, so
        /// the user can choose where a new file goes.
        /// </summary>
        private void BrowseDatabase(object sender, System.EventArgs e)
        {
            this.openFileDialog.CheckPathExists = false;
            this.openFileDialog.CheckFileExists = false;
            this.openFileDialog.Filter = DO.M(651852);
            if (txtDatabase.Text != null)
            {
                this.openFileDialog.FileName = txtDatabase.Text;
            }

            // Only an OK result with a non-empty name changes the path and enables both buttons.
            // Cancel leaves everything unchanged.
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (openFileDialog.FileName != null && openFileDialog.FileName.Length > 0)
                {
                    btnCreate.Enabled = true;
                    btnAdd.Enabled = true;
                    txtDatabase.Text = openFileDialog.FileName;
                }
            }
            this.openFileDialog.Dispose();
        }
        /// <summary>
        /// Write-only. Setting true hides the confirm field and the Add button. Setting false shows
        /// nothing again.
        /// </summary>
        public bool CreateOnly
        {
            set
            {
                createOnly = value;
                if (createOnly)
                {
                    lblConfirmAccessCode.Visible = false;
                    txtConfirmAccessCode.Visible = false;
                    btnAdd.Visible = false;
                }
            }
        }
        /// <summary>
        /// Write-only. Setting true shows the confirm field, hides Create and moves Add into
        /// Create's place. Setting false restores none of this.
        /// </summary>
        public bool AddOnly
        {
            set
            {
                addOnly = value;
                if (addOnly)
                {
                    lblConfirmAccessCode.Visible = true;
                    txtConfirmAccessCode.Visible = true;
                    btnCreate.Visible = false;
                    btnAdd.Location = btnCreate.Location;
                }
            }
        }
        public DLM UploadableList
        {
            get
            {
                return uploadableList;
            }
        }
        public string DatabasePath
        {
            get
            {
                return txtDatabase.Text;
            }
        }
        public string AccessCode
        {
            get
            {
                return txtAccessCode.Text;
            }
        }

        /// <summary>
        /// Passes only when both fields are empty or the texts match. A typed code with an empty
        /// confirmation fails, and so does "abc" against "abd". A failure shows a message and sets
        /// e.Cancel, which keeps focus in the confirm box.
        /// </summary>
        private void txtConfirmAccessCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ((txtConfirmAccessCode.Text == null || txtConfirmAccessCode.Text.Length == 0) && (txtAccessCode.Text == null || txtAccessCode.Text.Length == 0))
            {
            }
            else if (((txtConfirmAccessCode.Text == null || txtConfirmAccessCode.Text.Length == 0) && (txtAccessCode.Text != null && txtAccessCode.Text.Length != 0))
                || !txtConfirmAccessCode.Text.Equals(txtAccessCode.Text))
            {
                DialogResult result = MessageBox.Show(this, DO.M(587768), DO.M(587845), MessageBoxButtons.OK);
                e.Cancel = true;
            }
        }

        private void txtAccessCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // If a file exists at the path, the user must agree to delete it. Answering No returns
            // before any list is built or any path is saved.
            if (System.IO.File.Exists(txtDatabase.Text))
            {
                if (MessageBox.Show(DO.M(587882), DO.M(570761), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    System.IO.File.Delete(txtDatabase.Text);
                }
                else
                {
                    return;
                }
            }
            // Same steps as btnCreate_Click except that HE() is called instead of YE(). The field
            // is replaced on each click.
            uploadableList = new IP(txtDatabase.Text);
            uploadableList.HE();
           QN.YE(uploadableList);
            
            //Save import database
            ApplicationStorage.B(DO.M(651800), txtDatabase.Text);
        }

        /// <summary>
        /// Unlike btnAdd_Click, this does not check for an existing file before building the list.
        /// </summary>
        private void btnCreate_Click(object sender, System.EventArgs e)
        {
            uploadableList = new IP(txtDatabase.Text);
            uploadableList.YE();
            QN.YE(uploadableList);
            //Save import database
            ApplicationStorage.B(DO.M(651800), txtDatabase.Text);
        }

        /// <summary>
        /// GetFullPath resolves a relative entry against the current directory. The buttons are
        /// enabled only when the result is rooted, and nothing here disables them again.
        /// </summary>
        private void txtDatabase_TextChanged(object sender, System.EventArgs e)
        {
            if (!System.IO.Path.IsPathRooted(System.IO.Path.GetFullPath(txtDatabase.Text)))
            {
                return;
            }
            btnCreate.Enabled = true;
            btnAdd.Enabled = true;
        }

        private void rbImport_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            BrowseDatabase(sender, e);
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

        /// <summary>
        /// txtDatabase, cmbFormat, rbImport and the three code boxes start disabled, and rbExport
        /// starts checked. Every event handler above is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtDatabase = new System.Windows.Forms.TextBox();
            this.grpImport = new System.Windows.Forms.GroupBox();
            this.grpFormat = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new GL();
            this.cmbFormat = new System.Windows.Forms.ComboBox();
            this.rbImport = new System.Windows.Forms.RadioButton();
            this.rbExport = new System.Windows.Forms.RadioButton();
            this.grpRegistration = new System.Windows.Forms.GroupBox();
            this.txtAccessCode = new System.Windows.Forms.TextBox();
            this.lblConfirmAccessCode = new System.Windows.Forms.Label();
            this.lblAccessCode = new System.Windows.Forms.Label();
            this.txtConfirmAccessCode = new System.Windows.Forms.TextBox();
            this.lblRegCode = new System.Windows.Forms.Label();
            this.txtRegCode = new System.Windows.Forms.TextBox();
            this.btnAdd = new GL();
            this.btnCreate = new GL();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.grpImport.SuspendLayout();
            this.grpFormat.SuspendLayout();
            this.grpRegistration.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtDatabase
            // 
            this.txtDatabase.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.txtDatabase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDatabase.Enabled = false;
            this.txtDatabase.Location = new System.Drawing.Point(6, 79);
            this.txtDatabase.Name = DO.M(651879);
            this.txtDatabase.Size = new System.Drawing.Size(265, 20);
            this.txtDatabase.TabIndex = 0;
            this.txtDatabase.TextChanged += new System.EventHandler(this.txtDatabase_TextChanged);
            // 
            // grpImport
            // 
            this.grpImport.Controls.Add(this.grpFormat);
            this.grpImport.Controls.Add(this.grpRegistration);
            this.grpImport.Controls.Add(this.btnAdd);
            this.grpImport.Controls.Add(this.btnCreate);
            this.grpImport.ForeColor = System.Drawing.Color.Blue;
            this.grpImport.Location = new System.Drawing.Point(15, 12);
            this.grpImport.Name = DO.M(324);
            this.grpImport.Size = new System.Drawing.Size(625, 200);
            this.grpImport.TabIndex = 2;
            this.grpImport.TabStop = false;
            // 
            // grpFormat
            // 
            this.grpFormat.Controls.Add(this.btnBrowse);
            this.grpFormat.Controls.Add(this.cmbFormat);
            this.grpFormat.Controls.Add(this.txtDatabase);
            this.grpFormat.Controls.Add(this.rbImport);
            this.grpFormat.Controls.Add(this.rbExport);
            this.grpFormat.Location = new System.Drawing.Point(6, 19);
            this.grpFormat.Name = DO.M(3077);
            this.grpFormat.Size = new System.Drawing.Size(337, 108);
            this.grpFormat.TabIndex = 15;
            this.grpFormat.TabStop = false;
            this.grpFormat.Text = DO.M(651894);
            // 
            // btnBrowse
            // 
            this.btnBrowse.XY = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnBrowse.KY = System.Drawing.Color.Black;
            this.btnBrowse.TY = System.Drawing.Color.Red;
            this.btnBrowse.VY = System.Drawing.Color.White;
            this.btnBrowse.Location = new System.Drawing.Point(275, 77);
            this.btnBrowse.Name = DO.M(9132);
            this.btnBrowse.Size = new System.Drawing.Size(59, 22);
            this.btnBrowse.TabIndex = 16;
            this.btnBrowse.Text = DO.M(9226);
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // cmbFormat
            // 
            this.cmbFormat.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.cmbFormat.Enabled = false;
            this.cmbFormat.FormattingEnabled = true;
            this.cmbFormat.Location = new System.Drawing.Point(6, 35);
            this.cmbFormat.Name = DO.M(651917);
            this.cmbFormat.Size = new System.Drawing.Size(265, 21);
            this.cmbFormat.TabIndex = 11;
            // 
            // rbImport
            // 
            this.rbImport.AutoSize = true;
            this.rbImport.Enabled = false;
            this.rbImport.ForeColor = System.Drawing.Color.Black;
            this.rbImport.Location = new System.Drawing.Point(6, 19);
            this.rbImport.Name = DO.M(651936);
            this.rbImport.Size = new System.Drawing.Size(176, 17);
            this.rbImport.TabIndex = 12;
            this.rbImport.TabStop = true;
            this.rbImport.Text = DO.M(651953);
            this.rbImport.UseVisualStyleBackColor = true;
            this.rbImport.CheckedChanged += new System.EventHandler(this.rbImport_CheckedChanged);
            // 
            // rbExport
            // 
            this.rbExport.AutoSize = true;
            this.rbExport.Checked = true;
            this.rbExport.ForeColor = System.Drawing.Color.Black;
            this.rbExport.Location = new System.Drawing.Point(6, 62);
            this.rbExport.Name = DO.M(652008);
            this.rbExport.Size = new System.Drawing.Size(142, 17);
            this.rbExport.TabIndex = 13;
            this.rbExport.TabStop = true;
            this.rbExport.Text = DO.M(652027);
            this.rbExport.UseVisualStyleBackColor = true;
            // 
            // grpRegistration
            // 
            this.grpRegistration.Controls.Add(this.txtAccessCode);
            this.grpRegistration.Controls.Add(this.lblConfirmAccessCode);
            this.grpRegistration.Controls.Add(this.lblAccessCode);
            this.grpRegistration.Controls.Add(this.txtConfirmAccessCode);
            this.grpRegistration.Controls.Add(this.lblRegCode);
            this.grpRegistration.Controls.Add(this.txtRegCode);
            this.grpRegistration.Location = new System.Drawing.Point(349, 19);
            this.grpRegistration.Name = DO.M(8262);
            this.grpRegistration.Size = new System.Drawing.Size(266, 108);
            this.grpRegistration.TabIndex = 14;
            this.grpRegistration.TabStop = false;
            this.grpRegistration.Text = DO.M(590166);
            // 
            // txtAccessCode
            // 
            this.txtAccessCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.txtAccessCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAccessCode.Enabled = false;
            this.txtAccessCode.Location = new System.Drawing.Point(123, 48);
            this.txtAccessCode.Name = DO.M(570823);
            this.txtAccessCode.Size = new System.Drawing.Size(130, 20);
            this.txtAccessCode.TabIndex = 3;
            this.txtAccessCode.Validating += new System.ComponentModel.CancelEventHandler(this.txtAccessCode_Validating);
            // 
            // lblConfirmAccessCode
            // 
            this.lblConfirmAccessCode.AutoSize = true;
            this.lblConfirmAccessCode.ForeColor = System.Drawing.Color.Black;
            this.lblConfirmAccessCode.Location = new System.Drawing.Point(3, 77);
            this.lblConfirmAccessCode.Name = DO.M(588292);
            this.lblConfirmAccessCode.Size = new System.Drawing.Size(114, 13);
            this.lblConfirmAccessCode.TabIndex = 6;
            this.lblConfirmAccessCode.Text = DO.M(588317);
            // 
            // lblAccessCode
            // 
            this.lblAccessCode.AutoSize = true;
            this.lblAccessCode.ForeColor = System.Drawing.Color.Black;
            this.lblAccessCode.Location = new System.Drawing.Point(61, 51);
            this.lblAccessCode.Name = DO.M(570863);
            this.lblAccessCode.Size = new System.Drawing.Size(56, 13);
            this.lblAccessCode.TabIndex = 4;
            this.lblAccessCode.Text = DO.M(652074);
            // 
            // txtConfirmAccessCode
            // 
            this.txtConfirmAccessCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.txtConfirmAccessCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtConfirmAccessCode.Enabled = false;
            this.txtConfirmAccessCode.Location = new System.Drawing.Point(123, 74);
            this.txtConfirmAccessCode.Name = DO.M(588273);
            this.txtConfirmAccessCode.Size = new System.Drawing.Size(130, 20);
            this.txtConfirmAccessCode.TabIndex = 5;
            this.txtConfirmAccessCode.Validating += new System.ComponentModel.CancelEventHandler(this.txtConfirmAccessCode_Validating);
            // 
            // lblRegCode
            // 
            this.lblRegCode.AutoSize = true;
            this.lblRegCode.ForeColor = System.Drawing.Color.Black;
            this.lblRegCode.Location = new System.Drawing.Point(56, 24);
            this.lblRegCode.Name = DO.M(1419);
            this.lblRegCode.Size = new System.Drawing.Size(61, 13);
            this.lblRegCode.TabIndex = 10;
            this.lblRegCode.Text = DO.M(652093);
            // 
            // txtRegCode
            // 
            this.txtRegCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.txtRegCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRegCode.Enabled = false;
            this.txtRegCode.Location = new System.Drawing.Point(123, 21);
            this.txtRegCode.Name = DO.M(652114);
            this.txtRegCode.Size = new System.Drawing.Size(130, 20);
            this.txtRegCode.TabIndex = 9;
            // 
            // btnAdd
            // 
            this.btnAdd.XY = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnAdd.KY = System.Drawing.Color.Black;
            this.btnAdd.TY = System.Drawing.Color.Red;
            this.btnAdd.VY = System.Drawing.Color.White;
            this.btnAdd.Location = new System.Drawing.Point(199, 152);
            this.btnAdd.Name = DO.M(588362);
            this.btnAdd.Size = new System.Drawing.Size(94, 32);
            this.btnAdd.TabIndex = 8;
            this.btnAdd.Text = DO.M(588381);
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.XY = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnCreate.KY = System.Drawing.Color.Black;
            this.btnCreate.TY = System.Drawing.Color.Red;
            this.btnCreate.VY = System.Drawing.Color.White;
            this.btnCreate.Location = new System.Drawing.Point(12, 152);
            this.btnCreate.Name = DO.M(570808);
            this.btnCreate.Size = new System.Drawing.Size(94, 32);
            this.btnCreate.TabIndex = 7;
            this.btnCreate.Text = DO.M(23335);
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = DO.M(558835);
            // 
            // ImportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.grpImport);
            this.Name = DO.M(652139);
            this.Size = new System.Drawing.Size(658, 250);
            this.Load += new System.EventHandler(this.ImportControl_Load);
            this.grpImport.ResumeLayout(false);
            this.grpFormat.ResumeLayout(false);
            this.grpFormat.PerformLayout();
            this.grpRegistration.ResumeLayout(false);
            this.grpRegistration.PerformLayout();
            this.ResumeLayout(false);

        }
    }//end of class ImportControl



    /// <summary>
    /// The values are resolved through DO.M when the class is first used. ClientCode and
    /// ClientCodeField are both read from id 649336.
    /// </summary>
    public static class ImportCodes
    {
        public static string ClientCode = DO.M(649336);

        public static string StateName = DO.M(543291);

        public static string StateNameImproved = DO.M(543312);

        public static string WithholdingCode = DO.M(650026);

        public static string FileId = DO.M(650125);

        public static string ClientCodeField = DO.M(649336);

        public static string DeceasedSsn = DO.M(650252);

        public static string SpouseSsn = DO.M(650341);

        public static string SpouseDateOfBirth = DO.M(650318);

        public static string NetWorth = DO.M(650388);

        public static string ExtraCode = DO.M(650454);
    }
}//end of namespace A 
