/*
 * Lists files from a chosen folder whose names match a search pattern and shows details of the
 * selected one. Browsing or a call to WE clears the list and details and then reloads the folder;
 * RE appends a single name. Selecting an entry rebuilds the file path and ShowFileDetails loads it
 * as XML, filling four read-only fields and two node counts. The two view buttons are enabled only
 * when their count is above zero, and they pass the path and the shown values to a VG that is
 * shown modally.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace A
{
    public class JG : UserControl
    {
        public JG()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the path the same way as the selection handler and copies the shown texts and the
        /// first count into the VG before ShowDialog. The flag goes through as ZE: true from the
        /// first count button and false from the second.
        /// </summary>
        private void ShowRecordViewer(bool firstRecords)
        {
            using (VG viewer = new VG())
            {
                // Needs a list selection; the view buttons are enabled only inside
                // ShowFileDetails, which runs after a selection.
                viewer.WE = folderPathTextBox.Text + DO.M(513564) + fileListBox.SelectedItem.ToString() + DO.M(649494);
                viewer.ZE = firstRecords;
                viewer.GE = fourthFieldTextBox.Text;
                viewer.QE = firstFieldTextBox.Text;
                viewer.DE = thirdFieldTextBox.Text;
                viewer.RE = secondFieldTextBox.Text;
                viewer.HE = firstCountTextBox.Text;
                viewer.ShowDialog();
            }
        }

        private void OnSecondCountViewButtonClick(object sender, EventArgs e)
        {
            ShowRecordViewer(false);
        }

        private void OnFirstCountViewButtonClick(object sender, EventArgs e)
        {
            ShowRecordViewer(true);
        }

        public bool VE
        {
            // Write-only; setting false hides the browse button, so the folder can only change
            // through JE, QE or PW.GY.QE.
            set { browseButton.Visible = value; }
        }

        public string JE
        {
            // Only replaces the folder text; the list is not reloaded until WE is called.
            set { folderPathTextBox.Text = value; }
        }

        public string QE
        {
            set { folderPathTextBox.Text = value; }
        }

        private void OnBrowseButtonClick(object sender, EventArgs e)
        {
            // Opens the dialog at the current folder.
            folderBrowserDialog.SelectedPath = folderPathTextBox.Text;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                folderPathTextBox.Text = folderBrowserDialog.SelectedPath;
                // The folder is reloaded only on OK; cancelling leaves both the list and the
                // details as they were.
                WE();
            }
            folderBrowserDialog.Dispose();
        }

        private void LoadFileList(string folder)
        {
            fileListBox.Items.Clear();
            DirectoryInfo directory = new DirectoryInfo(folder);
            // GetFiles throws for a missing folder, so WE checks Directory.Exists before calling
            // this.
            foreach (FileInfo file in directory.GetFiles(DO.M(650519)))
            {
                // Two substrings are stripped for display; the selection handler appends the
                // string removed here to rebuild the path.
                string name = file.Name.Replace(DO.M(649494), "");
                name = name.Replace(DO.M(534927), "");
                fileListBox.Items.Add(name);
            }
        }

        private void OnControlLoad(object sender, EventArgs e)
        {
            // Sets the starting folder but does not fill the list; only WE or a browse does that.
            folderPathTextBox.Text = PW.GY.QE;
            firstCountViewButton.Enabled = false;
            secondCountViewButton.Enabled = false;
        }

        public void WE()
        {
            ClearDetails();
            if (Directory.Exists(folderPathTextBox.Text))
                LoadFileList(folderPathTextBox.Text);
        }

        public void RE(string fileName)
        {
            // The check uses fileName as passed, and the entry is added without testing for a
            // duplicate already in the list.
            if (File.Exists(folderPathTextBox.Text + DO.M(513564) + fileName))
            {
                string name = fileName.Replace(DO.M(649494), "");
                name = name.Replace(DO.M(534927), "");
                fileListBox.Items.Add(name);
            }
        }

        private void OnFileListSelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem becomes null when the list is cleared, which raises this event.
            if (fileListBox.SelectedItem == null)
                return;
            string path = folderPathTextBox.Text + DO.M(513564) + fileListBox.SelectedItem.ToString() + DO.M(649494);
            if (File.Exists(path))
                ShowFileDetails(path);
        }

        private void ClearDetailFields()
        {
            fourthFieldTextBox.Text = "";
            firstFieldTextBox.Text = "";
            thirdFieldTextBox.Text = "";
            secondFieldTextBox.Text = "";
            firstCountTextBox.Text = "";
            secondCountTextBox.Text = "";
            firstCountViewButton.Enabled = false;
            secondCountViewButton.Enabled = false;
        }

        private void ClearDetails()
        {
            fileListBox.Items.Clear();
            ClearDetailFields();
        }

        private static string ReadNodeText(XmlDocument document, string xpath, XmlNamespaceManager namespaces)
        {
            XmlNode node = document.SelectSingleNode(xpath, namespaces);
            // Returns the first match's InnerText, or "" when nothing matches, so missing nodes
            // show as empty fields.
            return node != null ? node.InnerText : "";
        }

        private void ShowFileDetails(string path)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, loading does not fetch external resources named in the document.
            document.XmlResolver = null;
            try
            {
                // Any of the three caught failures clears the fields and returns, leaving the list
                // intact; other exceptions propagate.
                document.Load(path);
            }
            catch (XmlException)
            {
                ClearDetailFields();
                return;
            }
            catch (IOException)
            {
                ClearDetailFields();
                return;
            }
            catch (UnauthorizedAccessException)
            {
                ClearDetailFields();
                return;
            }
            XmlNamespaceManager namespaces = new XmlNamespaceManager(document.NameTable);
            // Registers the prefixes that the XPath strings below depend on; the queries can only
            // match with these in place.
            namespaces.AddNamespace(DO.M(649680), DO.M(649689));
            namespaces.AddNamespace(DO.M(533510), DO.M(456500));
            namespaces.AddNamespace(DO.M(533517), DO.M(533524));
            namespaces.AddNamespace(DO.M(533607), DO.M(534441));
            namespaces.AddNamespace(DO.M(533705), DO.M(534532));
            namespaces.AddNamespace(DO.M(533799), DO.M(533808));
            namespaces.AddNamespace(DO.M(533853), DO.M(534621));

            // Resets every field and disables both buttons, so values from the previously selected
            // file never remain.
            ClearDetailFields();

            string root = DO.M(649782);
            string headerPath = root + DO.M(650530);

            int firstCount = 0;
            // For example, three matching nodes give firstCount 3, the text "3" and an enabled
            // button, while zero matches give "0" and the button stays disabled.
            XmlNodeList firstRecords = document.SelectNodes(root + DO.M(649841), namespaces);
            if (firstRecords != null)
                firstCount = firstRecords.Count;

            int secondCount = 0;
            XmlNodeList secondRecords = document.SelectNodes(root + DO.M(649918), namespaces);
            if (secondRecords != null)
                secondCount = secondRecords.Count;

            string fourthValue = ReadNodeText(document, headerPath + DO.M(650726), namespaces);
            // The two replacements run in order, so the second sees the output of the first.
            fourthValue = fourthValue.Replace(DO.M(10012), DO.M(141215));
            fourthValue = fourthValue.Replace(DO.M(16809), DO.M(62));

            fourthFieldTextBox.Text = fourthValue;
            firstFieldTextBox.Text = ReadNodeText(document, headerPath + DO.M(650593), namespaces);
            thirdFieldTextBox.Text = ReadNodeText(document, headerPath + DO.M(650616), namespaces);
            secondFieldTextBox.Text = ReadNodeText(document, headerPath + DO.M(650671), namespaces);
            firstCountTextBox.Text = Convert.ToString(firstCount);
            secondCountTextBox.Text = Convert.ToString(secondCount);
            if (firstCount > 0)
                firstCountViewButton.Enabled = true;
            if (secondCount > 0)
                secondCountViewButton.Enabled = true;
        }

        // ----------------------------------------------------------------------------------------------------
        //                            Методы инициализации компонентов интерфейса

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Метод инициализации компонентов интерфейса
        private void InitializeComponent()
        {
            folderPathTextBox = new System.Windows.Forms.TextBox();
            folderLabel = new System.Windows.Forms.Label();
            fileListBox = new System.Windows.Forms.ListBox();
            fileListLabel = new System.Windows.Forms.Label();
            detailsGroupBox = new System.Windows.Forms.GroupBox();
            secondCountViewButton = new GL();
            firstCountViewButton = new GL();
            secondCountTextBox = new System.Windows.Forms.TextBox();
            secondCountLabel = new System.Windows.Forms.Label();
            firstCountTextBox = new System.Windows.Forms.TextBox();
            fourthFieldTextBox = new System.Windows.Forms.TextBox();
            thirdFieldTextBox = new System.Windows.Forms.TextBox();
            firstCountLabel = new System.Windows.Forms.Label();
            fourthFieldLabel = new System.Windows.Forms.Label();
            thirdFieldLabel = new System.Windows.Forms.Label();
            secondFieldTextBox = new System.Windows.Forms.TextBox();
            secondFieldLabel = new System.Windows.Forms.Label();
            firstFieldTextBox = new System.Windows.Forms.TextBox();
            firstFieldLabel = new System.Windows.Forms.Label();
            folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            browseButton = new GL();
            detailsGroupBox.SuspendLayout();
            SuspendLayout();
            // folderPathTextBox
            folderPathTextBox.BackColor = System.Drawing.SystemColors.Window;
            folderPathTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            folderPathTextBox.Location = new System.Drawing.Point(5, 22);
            folderPathTextBox.Name = DO.M(650885);
            folderPathTextBox.ReadOnly = true;
            folderPathTextBox.Size = new System.Drawing.Size(520, 20);
            folderPathTextBox.TabIndex = 0;
            // folderLabel
            folderLabel.AutoSize = true;
            folderLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            folderLabel.Location = new System.Drawing.Point(2, 6);
            folderLabel.Name = DO.M(1419);
            folderLabel.Size = new System.Drawing.Size(126, 13);
            folderLabel.TabIndex = 1;
            folderLabel.Text = DO.M(650906);
            // fileListBox
            fileListBox.FormattingEnabled = true;
            fileListBox.Location = new System.Drawing.Point(5, 78);
            fileListBox.Name = DO.M(650953);
            fileListBox.Size = new System.Drawing.Size(120, 238);
            fileListBox.TabIndex = 2;
            fileListBox.SelectedIndexChanged += new System.EventHandler(OnFileListSelectedIndexChanged);
            // fileListLabel
            fileListLabel.AutoSize = true;
            fileListLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            fileListLabel.Location = new System.Drawing.Point(2, 62);
            fileListLabel.Name = DO.M(1360);
            fileListLabel.Size = new System.Drawing.Size(107, 13);
            fileListLabel.TabIndex = 3;
            fileListLabel.Text = DO.M(650970);
            // detailsGroupBox
            detailsGroupBox.Controls.Add(this.secondCountViewButton);
            detailsGroupBox.Controls.Add(this.firstCountViewButton);
            detailsGroupBox.Controls.Add(this.secondCountTextBox);
            detailsGroupBox.Controls.Add(this.secondCountLabel);
            detailsGroupBox.Controls.Add(this.firstCountTextBox);
            detailsGroupBox.Controls.Add(this.fourthFieldTextBox);
            detailsGroupBox.Controls.Add(this.thirdFieldTextBox);
            detailsGroupBox.Controls.Add(this.firstCountLabel);
            detailsGroupBox.Controls.Add(this.fourthFieldLabel);
            detailsGroupBox.Controls.Add(this.thirdFieldLabel);
            detailsGroupBox.Controls.Add(this.secondFieldTextBox);
            detailsGroupBox.Controls.Add(this.secondFieldLabel);
            detailsGroupBox.Controls.Add(this.firstFieldTextBox);
            detailsGroupBox.Controls.Add(this.firstFieldLabel);
            detailsGroupBox.Location = new System.Drawing.Point(131, 62);
            detailsGroupBox.Name = DO.M(324);
            detailsGroupBox.Size = new System.Drawing.Size(473, 257);
            detailsGroupBox.TabIndex = 4;
            detailsGroupBox.TabStop = false;
            detailsGroupBox.Text = DO.M(651011);
            // secondCountViewButton
            this.secondCountViewButton.XY = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.secondCountViewButton.KY = System.Drawing.Color.Black;
            this.secondCountViewButton.TY = System.Drawing.Color.Red;
            this.secondCountViewButton.VY = System.Drawing.Color.White;
            this.secondCountViewButton.Location = new System.Drawing.Point(350, 229);
            this.secondCountViewButton.Name = DO.M(651062);
            this.secondCountViewButton.Size = new System.Drawing.Size(117, 24);
            this.secondCountViewButton.TabIndex = 17;
            this.secondCountViewButton.Text = DO.M(651105);
            this.secondCountViewButton.Click += new System.EventHandler(this.OnSecondCountViewButtonClick);
            // firstCountViewButton
            this.firstCountViewButton.XY = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.firstCountViewButton.KY = System.Drawing.Color.Black;
            this.firstCountViewButton.TY = System.Drawing.Color.Red;
            this.firstCountViewButton.VY = System.Drawing.Color.White;
            this.firstCountViewButton.Location = new System.Drawing.Point(350, 188);
            this.firstCountViewButton.Name = DO.M(651134);
            this.firstCountViewButton.Size = new System.Drawing.Size(117, 24);
            this.firstCountViewButton.TabIndex = 16;
            this.firstCountViewButton.Text = DO.M(651105);
            this.firstCountViewButton.Click += new System.EventHandler(this.OnFirstCountViewButtonClick);
            // secondCountTextBox
            this.secondCountTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.secondCountTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.secondCountTextBox.Location = new System.Drawing.Point(179, 229);
            this.secondCountTextBox.Name = DO.M(651171);
            this.secondCountTextBox.ReadOnly = true;
            this.secondCountTextBox.Size = new System.Drawing.Size(165, 20);
            this.secondCountTextBox.TabIndex = 15;
            this.secondCountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // secondCountLabel
            this.secondCountLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.secondCountLabel.Location = new System.Drawing.Point(12, 232);
            this.secondCountLabel.Name = DO.M(937);
            this.secondCountLabel.Size = new System.Drawing.Size(161, 13);
            this.secondCountLabel.TabIndex = 14;
            this.secondCountLabel.Text = DO.M(651214);
            this.secondCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // firstCountTextBox
            this.firstCountTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.firstCountTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.firstCountTextBox.Location = new System.Drawing.Point(179, 188);
            this.firstCountTextBox.Name = DO.M(651277);
            this.firstCountTextBox.ReadOnly = true;
            this.firstCountTextBox.Size = new System.Drawing.Size(165, 20);
            this.firstCountTextBox.TabIndex = 13;
            this.firstCountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // fourthFieldTextBox
            this.fourthFieldTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.fourthFieldTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fourthFieldTextBox.Location = new System.Drawing.Point(179, 146);
            this.fourthFieldTextBox.Name = DO.M(651314);
            this.fourthFieldTextBox.ReadOnly = true;
            this.fourthFieldTextBox.Size = new System.Drawing.Size(165, 20);
            this.fourthFieldTextBox.TabIndex = 12;
            this.fourthFieldTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // thirdFieldTextBox
            this.thirdFieldTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.thirdFieldTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.thirdFieldTextBox.Location = new System.Drawing.Point(179, 106);
            this.thirdFieldTextBox.Name = DO.M(651339);
            this.thirdFieldTextBox.ReadOnly = true;
            this.thirdFieldTextBox.Size = new System.Drawing.Size(165, 20);
            this.thirdFieldTextBox.TabIndex = 11;
            this.thirdFieldTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // firstCountLabel
            this.firstCountLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.firstCountLabel.Location = new System.Drawing.Point(28, 191);
            this.firstCountLabel.Name = DO.M(309621);
            this.firstCountLabel.Size = new System.Drawing.Size(145, 13);
            this.firstCountLabel.TabIndex = 10;
            this.firstCountLabel.Text = DO.M(651376);
            this.firstCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // fourthFieldLabel
            this.fourthFieldLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fourthFieldLabel.Location = new System.Drawing.Point(28, 149);
            this.fourthFieldLabel.Name = DO.M(305219);
            this.fourthFieldLabel.Size = new System.Drawing.Size(145, 13);
            this.fourthFieldLabel.TabIndex = 9;
            this.fourthFieldLabel.Text = DO.M(651431);
            this.fourthFieldLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // thirdFieldLabel
            this.thirdFieldLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.thirdFieldLabel.Location = new System.Drawing.Point(28, 109);
            this.thirdFieldLabel.Name = DO.M(1279);
            this.thirdFieldLabel.Size = new System.Drawing.Size(145, 13);
            this.thirdFieldLabel.TabIndex = 8;
            this.thirdFieldLabel.Text = DO.M(651486);
            this.thirdFieldLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // secondFieldTextBox
            this.secondFieldTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.secondFieldTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.secondFieldTextBox.Location = new System.Drawing.Point(179, 67);
            this.secondFieldTextBox.Name = DO.M(651519);
            this.secondFieldTextBox.ReadOnly = true;
            this.secondFieldTextBox.Size = new System.Drawing.Size(165, 20);
            this.secondFieldTextBox.TabIndex = 7;
            this.secondFieldTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // secondFieldLabel
            this.secondFieldLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.secondFieldLabel.Location = new System.Drawing.Point(28, 70);
            this.secondFieldLabel.Name = DO.M(1334);
            this.secondFieldLabel.Size = new System.Drawing.Size(145, 13);
            this.secondFieldLabel.TabIndex = 6;
            this.secondFieldLabel.Text = DO.M(651562);
            this.secondFieldLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // firstFieldTextBox
            this.firstFieldTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.firstFieldTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.firstFieldTextBox.Location = new System.Drawing.Point(179, 31);
            this.firstFieldTextBox.Name = DO.M(651601);
            this.firstFieldTextBox.ReadOnly = true;
            this.firstFieldTextBox.Size = new System.Drawing.Size(165, 20);
            this.firstFieldTextBox.TabIndex = 5;
            this.firstFieldTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // firstFieldLabel
            this.firstFieldLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.firstFieldLabel.Location = new System.Drawing.Point(28, 34);
            this.firstFieldLabel.Name = DO.M(1347);
            this.firstFieldLabel.Size = new System.Drawing.Size(145, 13);
            this.firstFieldLabel.TabIndex = 4;
            this.firstFieldLabel.Text = DO.M(651630);
            this.firstFieldLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // browseButton
            this.browseButton.XY = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.browseButton.KY = System.Drawing.Color.Black;
            this.browseButton.TY = System.Drawing.Color.Red;
            this.browseButton.VY = System.Drawing.Color.White;
            this.browseButton.Location = new System.Drawing.Point(531, 18);
            this.browseButton.Name = DO.M(651681);
            this.browseButton.Size = new System.Drawing.Size(73, 26);
            this.browseButton.TabIndex = 8;
            this.browseButton.Text = DO.M(9226);
            this.browseButton.Click += new System.EventHandler(this.OnBrowseButtonClick);
            // JG
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.detailsGroupBox);
            this.Controls.Add(this.fileListBox);
            this.Controls.Add(this.folderPathTextBox);
            this.Controls.Add(this.folderLabel);
            this.Controls.Add(this.fileListLabel);
            this.Name = DO.M(651712);
            this.Size = new System.Drawing.Size(612, 327);
            this.Load += new System.EventHandler(this.OnControlLoad);
            detailsGroupBox.ResumeLayout(false);
            detailsGroupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        // ----------------------------------------------------------------------------------------------------
        //                                   Структура класса


        private IContainer components;

        #region Компоненты элемента управления

        private TextBox folderPathTextBox;
        private Label folderLabel;
        private ListBox fileListBox;
        private Label fileListLabel;
        private GroupBox detailsGroupBox;
        private TextBox firstFieldTextBox;
        private Label firstFieldLabel;
        private GL browseButton;
        private TextBox secondCountTextBox;
        private Label secondCountLabel;
        private TextBox firstCountTextBox;
        private TextBox fourthFieldTextBox;
        private TextBox thirdFieldTextBox;
        private Label firstCountLabel;
        private Label fourthFieldLabel;
        private Label thirdFieldLabel;
        private TextBox secondFieldTextBox;
        private Label secondFieldLabel;
        private GL secondCountViewButton;
        private GL firstCountViewButton;
        private FolderBrowserDialog folderBrowserDialog;

        #endregion

    }
}
