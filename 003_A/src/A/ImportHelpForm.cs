/*
 * Shows import help in two ways. On load, the form puts one of two embedded HTML pages into its
 * browser. Its static helpers build HTML strings for a message or for one import column. Both
 * helpers wrap their body in HtmlHeader and HtmlFooter and return a fallback instead of throwing.
 * Column help for most codes comes from a table read from an embedded XML resource and cached for
 * all callers. Two special codes are composed from settings, the column name and the format
 * instead.
 */
using System;
using System.Drawing;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;

namespace A
{
    public class ImportHelpForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        private GroupBox grpHelp;
        private WebBrowser webBrowser;
        private Label lblInfo;
        private FR statusLabel = null;

        public ImportHelpForm()
        {
            InitializeComponent();
            statusLabel.O = true;
        }

        #region HTML functions

        public static string HtmlHeader = DO.M(656165);

        public static string HtmlFooter = DO.M(11792);

        static private DataTable importTable = null;

        /// <summary>
        /// A static lazy cache. The first access reads the embedded XML into a DataSet and keeps
        /// one named table. Later accesses return that table without reading the resource again.
        /// </summary>
        static private DataTable ImportTable
        {
            get
            {
                if (importTable != null)
                {
                    return importTable;
                }
                string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                Assembly assembly2 = Assembly.GetExecutingAssembly();
                System.IO.Stream assemblyStream = assembly2.GetManifestResourceStream(assemblyName + DO.M(652166));
                System.Data.DataSet dataSet = new System.Data.DataSet();
                XmlReadMode readMode = dataSet.ReadXml(assemblyStream);
                importTable = dataSet.Tables[DO.M(559863)];
                return importTable;
            }
        }


        /// <summary>
        /// Elite builds get their own title. Trial builds load a different embedded page from all
        /// other builds.
        /// </summary>
        private void ImportHelpForm_Load(object sender, System.EventArgs e)
        {
            if (JRM.C == BLM.Elite)
            {
                this.Text = DO.M(652221);
            }
            Assembly assembly = Assembly.GetExecutingAssembly();
            System.IO.Stream assemblyStream;
            string assemblyName = assembly.GetName().Name;
            if (JRM.C == BLM.Trial)
            {
                assemblyStream = assembly.GetManifestResourceStream(assemblyName + DO.M(652276));
            }
            else
            {
                assemblyStream = assembly.GetManifestResourceStream(assemblyName + DO.M(652337));
            }
            
            webBrowser.DocumentStream = assemblyStream;

            // Runs pending window messages, including the browser's, before Load returns.
            Application.DoEvents();
        }

        /// <summary>
        /// If formatting throws, the caller gets the raw message instead of HTML.
        /// </summary>
        public static string GetMessageHtml(string message)
        {
            try
            {
                string html = ImportHelpForm.HtmlHeader + string.Format(DO.M(652402), message);
                html += ImportHelpForm.HtmlFooter;
                return html;
            }
            catch (Exception)
            { }
            return message;
        }
        public static string GetHelpHtml(string code, string format, string column)
        {
            try
            {
                bool isTrial = JRM.C == BLM.Trial;

                string html = "";

                // For either special code, the heading and intro embed two settings from
                // JRM.IY.GA, followed by a column paragraph. One extra paragraph is added only
                // when format equals one of two values; any other format adds nothing.
                if (code.Equals(DO.M(109262)) || code.Equals(DO.M(183402)))
                {
                    string firstSetting = JRM.IY.GA(DO.M(26), DO.M(43));
                    string secondSetting = JRM.IY.GA(DO.M(26), DO.M(65));
                    // Heading
                    html = ImportHelpForm.HtmlHeader + string.Format(DO.M(563070), isTrial ? DO.M(652566) : DO.M(652473));
                    html += string.Format(DO.M(562757), isTrial ? DO.M(652995) + firstSetting + DO.M(62) + secondSetting + DO.M(653034) : DO.M(652631) + firstSetting + DO.M(62) + secondSetting + DO.M(652773));
                    html += DO.M(653284);

                    // Common columns
                    html += string.Format(DO.M(562970), column);
                    html += string.Format(DO.M(562757), isTrial ? DO.M(653859) : DO.M(653295));
                    if (format.Equals(DO.M(527302)))
                    {
                        html += string.Format(DO.M(562757), isTrial ? DO.M(654725) : DO.M(654311));
                    }
                    else if (format.Equals(DO.M(114313)))
                    {
                        html += string.Format(DO.M(562757), isTrial ? DO.M(655613) : DO.M(655105));
                    }
                    html += ImportHelpForm.HtmlFooter;
                    return html;
                }
                else
                {
                    DataTable table = ImportTable;
                    // Single quotes are doubled because they delimit the value in the DataTable
                    // filter expression. For example, a'b becomes a''b instead of ending the
                    // literal early.
                    DataRow[] rows = table.Select(DO.M(563051) + code.Replace("'", "''") + DO.M(15908));
                    // Only the first matching row is used. With no match the result stays ""
                    // rather than becoming a page with only header and footer.
                    if (rows.Length >= 1)
                    {
                        string title = isTrial ? (string)rows[0][DO.M(656058)] : (string)rows[0][DO.M(656045)];
                        string description = isTrial ? (string)rows[0][DO.M(563065)] : (string)rows[0][DO.M(563060)];

                        // Heading
                        html = ImportHelpForm.HtmlHeader + string.Format(DO.M(563070), title);
                        html += string.Format(DO.M(562757), description);
                        html += ImportHelpForm.HtmlFooter;
                    }

                    return html;
                }
            }
            catch (Exception)
            { }
            // Any failure here returns "". That includes a null code or format, since calling
            // Equals on null throws.
            return "";
        }
        #endregion HTML functions
        #region Windows Form Designer generated code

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

        private void InitializeComponent()
        {
            this.grpHelp = new System.Windows.Forms.GroupBox();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.lblInfo = new System.Windows.Forms.Label();
            this.statusLabel = new FR();
            this.grpHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpHelp
            // 
            this.grpHelp.Controls.Add(this.webBrowser);
            this.grpHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpHelp.Location = new System.Drawing.Point(0, 0);
            this.grpHelp.Name = DO.M(324);
            this.grpHelp.Size = new System.Drawing.Size(802, 602);
            this.grpHelp.TabIndex = 0;
            this.grpHelp.TabStop = false;
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(3, 16);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = DO.M(8798);
            this.webBrowser.Size = new System.Drawing.Size(796, 583);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(13, 24);
            this.lblInfo.Name = DO.M(1419);
            this.lblInfo.Size = new System.Drawing.Size(0, 13);
            this.lblInfo.TabIndex = 11;
            // 
            // statusLabel
            // 
            this.statusLabel.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.statusLabel.Location = new System.Drawing.Point(0, 556);
            this.statusLabel.Name = DO.M(3058);
            this.statusLabel.Size = new System.Drawing.Size(802, 46);
            this.statusLabel.TabIndex = 12;
            // 
            // ImportHelpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(802, 602);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.grpHelp);
            this.Name = DO.M(656071);
            this.Text = DO.M(656116);
            this.Load += new System.EventHandler(this.ImportHelpForm_Load);
            this.grpHelp.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows Form Designer generated code
    }//end of class
}
