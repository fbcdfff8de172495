/*
 * Handles replies from a request/response exchange and the events of a wizard page in this user
 * control. ZN and TN build a request from settings and fields, pass it with a key to MN, and hand
 * the reply text to HN. HN parses the reply and looks for a result node. It either reports a
 * returned code, or re-serializes the node's inner XML with indentation into a file in the folder
 * shown in QS, then passes the file name to RS.RE. The remaining handlers keep folder settings,
 * help links and the wizard's Next button state in step with the checkboxes, using the AW
 * property.
 */
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace A
{
    public partial class AN : UserControl, TRM
    {
        /// <summary>
        /// Returns false with done left false only when the reply has no result node; every other
        /// completed path sets done to true. Parse failures in LoadXml or Convert.ToInt32 throw to
        /// the caller.
        /// </summary>
        private bool HN(string response, out bool done)
        {
            done = false;
            XmlDocument responseDocument = new XmlDocument();
            // With no resolver, loading does not fetch external resources referenced by the reply.
            responseDocument.XmlResolver = null;
            responseDocument.LoadXml(response);
            XmlNamespaceManager namespaces = new XmlNamespaceManager(responseDocument.NameTable);
            // These prefix/URI pairs are what let the XPath queries below match prefixed names.
            namespaces.AddNamespace(DO.M(533412), DO.M(533427));
            namespaces.AddNamespace(DO.M(533412), DO.M(533427));
            namespaces.AddNamespace(DO.M(533510), DO.M(456500));
            namespaces.AddNamespace(DO.M(533517), DO.M(533524));
            namespaces.AddNamespace(DO.M(533607), DO.M(533614));
            namespaces.AddNamespace(DO.M(533705), DO.M(533710));
            namespaces.AddNamespace(DO.M(533799), DO.M(533808));
            namespaces.AddNamespace(DO.M(533853), DO.M(533862));
            XmlNode resultNode = responseDocument.SelectSingleNode(DO.M(533955), namespaces);
            if (resultNode == null)
            {
                MessageBox.Show(DO.M(534052));
                return false;
            }
            string resultText = resultNode.InnerText;
            int errorCode;
            // A coded reply is fully handled here: no file is written and done is set so callers
            // stop.
            if (resultText.StartsWith(DO.M(534260)))
            {
                // The code is the text after the first six characters, trimmed. If that text is "
                // 17 ", the code is 17 and a message shows it. If it is 254, nothing is shown.
                // Non-numeric text throws.
                errorCode = Convert.ToInt32(resultText.Substring(6).Trim());
                if (errorCode != 254)
                {
                    MessageBox.Show(DO.M(534273) + resultText.Substring(6).Trim());
                }
                done = true;
                return true;
            }
            Encoding encoding = Encoding.GetEncoding(DO.M(525991));
            XmlDocument dataDocument = new XmlDocument();
            dataDocument.XmlResolver = null;
            // The prefixed string is placed before the result node's inner XML so that content
            // loads as a document of its own.
            dataDocument.Load(new StringReader(DO.M(534354) + resultNode.InnerXml));
            // The serializer writes the loaded document through the YDM writer into the memory
            // stream, indented by eight characters.
            XmlSerializer serializer = new XmlSerializer(dataDocument.GetType());
            MemoryStream stream = new MemoryStream();
            YDM writer = new YDM(stream, encoding);
            writer.Indentation = 8;
            writer.Formatting = Formatting.Indented;
            // For three prefixes the URI given here differs from the one used for the lookups
            // above, so the written output declares these pairs, not the lookup ones.
            XmlSerializerNamespaces serializerNamespaces = new XmlSerializerNamespaces();
            serializerNamespaces.Add(DO.M(533412), DO.M(533427));
            serializerNamespaces.Add(DO.M(533510), DO.M(456500));
            serializerNamespaces.Add(DO.M(533517), DO.M(533524));
            serializerNamespaces.Add(DO.M(533607), DO.M(534441));
            serializerNamespaces.Add(DO.M(533705), DO.M(534532));
            serializerNamespaces.Add(DO.M(533853), DO.M(534621));
            serializer.Serialize(writer, dataDocument, serializerNamespaces);
            // This query runs against the re-loaded data, not the original reply. If it finds
            // nothing, the user is told and the exchange ends without a file.
            XmlNode nameNode = dataDocument.SelectSingleNode(DO.M(534714), namespaces);
            if (nameNode == null)
            {
                MessageBox.Show(DO.M(534858));
                done = true;
                return true;
            }
            string prefix = global::A.PW.GY.S;
            // Path.GetFileName keeps only the last segment of the node text, so a value such as
            // "dir/x" gives setting S + "x" + the suffix.
            string fileName = prefix + Path.GetFileName(nameNode.InnerText) + DO.M(534927);
            string filePath = this.QS.Text + DO.M(513564) + fileName;
            // FileMode.Create replaces any existing file of the same name.
            FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            StreamWriter fileWriter = new StreamWriter(fileStream, encoding);
            // The serialized bytes are decoded with the same encoding they were written in, then
            // re-encoded by the StreamWriter.
            stream = (MemoryStream)writer.BaseStream;
            fileWriter.Write(encoding.GetString(stream.ToArray()));
            fileWriter.Flush();
            fileWriter.Close();
            // RS receives only the file name, not the full path.
            this.RS.RE(fileName);
            return true;
        }
        /// <summary>
        /// Repeats the exchange until HN reports done or the user declines to retry. The only
        /// non-done case is a reply with no result node.
        /// </summary>
        private void ZN(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                bool done = false;
                while (!done)
                {
                    // The key is setting Z with every occurrence of one substring removed.
                    string key = global::A.PW.GY.Z.Replace(DO.M(531254), "");
                    string request = string.Format(this.VE, global::A.PW.GY.S, this.QV) + this.IE;
                    this.HN(MN(key, request), out done);
                    if (!done)
                    {
                        // Answering No ends the loop; Yes sends the same request again.
                        if (MessageBox.Show(DO.M(534936), DO.M(535005), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            done = true;
                        }
                    }
                }
                this.Cursor = Cursors.Default;
            }
            catch (Exception)
            {
                string logPath = this.QS.Text + DO.M(535046);
                MessageBox.Show(DO.M(535122) + logPath, DO.M(535278), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Makes a single attempt with no retry prompt. The request tail is CE filled in with the
        /// text of VS rather than IE.
        /// </summary>
        private void TN(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                string key = global::A.PW.GY.Z.Replace(DO.M(531254), "");
                string request = string.Format(this.VE, global::A.PW.GY.S, this.QV) + string.Format(this.CE, this.VS.Text);
                bool done = false;
                bool handled = this.HN(MN(key, request), out done);
                this.Cursor = Cursors.Default;
            }
            catch (Exception)
            {
                string logPath = this.QS.Text + DO.M(535046);
                DialogResult result = MessageBox.Show(DO.M(535122) + logPath, DO.M(535278), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Cursor = Cursors.Default;
            }
        }
        private void FN(object sender, EventArgs e)
        {
            // The dialog opens at the current folder, and RS.JE is updated only when the user
            // confirms.
            this.LS.SelectedPath = this.QS.Text;
            if (this.LS.ShowDialog() == DialogResult.OK)
            {
                this.QS.Text = this.LS.SelectedPath;
                this.RS.JE = this.QS.Text;
            }
            this.LS.Dispose();
        }
        /// <summary>
        /// Restores PS and QS from settings Z and QE, clears RS.VE and keeps RS.JE equal to the
        /// restored folder.
        /// </summary>
        private void UW(object sender, EventArgs e)
        {
            this.PS.Text = global::A.PW.GY.Z;
            this.QS.Text = global::A.PW.GY.QE;
            this.RS.VE = false;
            this.RS.JE = this.QS.Text;
        }
        private void EW(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Which help target opens depends on whether JRM.C equals BLM.U.
            if (JRM.C == BLM.U)
            {
                Help.ShowHelp(this, DO.M(535319));
                return;
            }
            Help.ShowHelp(this, DO.M(535402));
        }
        private void YW(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (JRM.C == BLM.U)
            {
                Help.ShowHelp(this, DO.M(535485));
                return;
            }
            Help.ShowHelp(this, DO.M(535600));
        }
        private void MW(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Help.ShowHelp(this, DO.M(535600));
        }
        /// <summary>
        /// When IX is checked, KX is swapped for WX at (3,120) and Next follows the AW rules.
        /// Otherwise Next is always enabled.
        /// </summary>
        private void PW(object sender, EventArgs e)
        {
            this.D = this.IX.Checked;
            if (this.D)
            {
                this.KX.Visible = false;
                this.WX.Location = new System.Drawing.Point(3, 120);
                this.WX.Visible = true;
                this.DE.EnableNextButton = this.AW;
            }
            else
            {
                this.KX.Visible = true;
                this.WX.Visible = false;
                this.DE.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
            }
            this.GV();
        }
        /// <summary>
        /// Next is blocked unless ZX or HX is checked. When WA returns 2 or less, PK is hidden, CK
        /// and JK are cleared, and Next is allowed. Above 2, PK is shown, and Next needs CK with
        /// one of VK, KK or XK, or else JK. For example, at 3 with only CK checked it returns No.
        /// Reading AW also changes PK's visibility.
        /// </summary>
        private Crownwood.Magic.Controls.WizardControl.Status AW
        {
            get
            {
                if (!this.ZX.Checked)
                {
                    if (!this.HX.Checked)
                    {
                        return Crownwood.Magic.Controls.WizardControl.Status.No;
                    }
                }
                double version = JRM.IY.WA(DO.M(17), DO.M(16741));
                if (version <= 2d)
                {
                    this.PK.Visible = false;
                    this.CK.Checked = this.JK.Checked = false;
                    return Crownwood.Magic.Controls.WizardControl.Status.Yes;
                }
                this.PK.Visible = true;
                if (this.CK.Checked)
                {
                    if (this.VK.Checked || this.KK.Checked || this.XK.Checked)
                    {
                        return Crownwood.Magic.Controls.WizardControl.Status.Yes;
                    }
                }
                if (this.JK.Checked)
                {
                    return Crownwood.Magic.Controls.WizardControl.Status.Yes;
                }
                return Crownwood.Magic.Controls.WizardControl.Status.No;
            }
        }
        private void SW(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Help.ShowHelp(this, DO.M(535715));
        }
        private void XW(object sender, EventArgs e)
        {
            this.DE.EnableNextButton = this.AW;
        }
        private void KW(object sender, EventArgs e)
        {
            this.DE.EnableNextButton = this.AW;
        }
        private void VW(object sender, EventArgs e)
        {
            GV();
        }
        private void JW(object sender, EventArgs e)
        {
            // AK follows whether CK is enabled, not whether it is checked.
            this.AK.Enabled = this.CK.Enabled;
            this.DE.EnableNextButton = this.AW;
        }
        private void CW(object sender, EventArgs e)
        {
            this.DE.EnableNextButton = this.AW;
        }
        private void IW(object sender, EventArgs e)
        {
            // XV is usable only while VK is checked.
            this.XV.Enabled = this.VK.Checked;
            this.DE.EnableNextButton = this.AW;
        }
        private void NW(object sender, EventArgs e)
        {
            this.DE.EnableNextButton = this.AW;
        }
        private void WW(object sender, EventArgs e)
        {
            this.DE.EnableNextButton = this.AW;
        }
        /// <summary>
        /// Returns the W collection object itself, so changes made by callers affect this control's
        /// collection.
        /// </summary>
        public System.Collections.Specialized.StringCollection QW
        {
            get
            {
                return this.W;
            }
        }
        /// <summary>
        /// Returns the Q collection object itself, in the same way as QW.
        /// </summary>
        public System.Collections.Specialized.StringCollection LW
        {
            get
            {
                return this.Q;
            }
        }
        private void RW(object sender, EventArgs e)
        {
            this.TK.ShowPrintDialog();
        }
        private void DW(object sender, EventArgs e)
        {
        }
        private void GW(object sender, EventArgs e)
        {
            JA dialog = new JA(DO.M(16847), "");
            DialogResult result = dialog.ShowDialog();
        }
        protected override void Dispose(bool disposing)
        {
            // RE is released only on an explicit dispose, and only if it was created.
            if (disposing && (RE != null))
                RE.Dispose();
            base.Dispose(disposing);
        }
    }
}
