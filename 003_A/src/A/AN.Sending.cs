/*
 * Turns e-filing responses into HTML pages and sends returns to an e-file web service from a
 * wizard page, either through a SOAP POST built from templates or through the ServicesPrep proxy.
 * OnSendClick picks the route from D; the SOAP route goes through SendWSRequest and then
 * PrintResponse, which reads the reply XML and fills UV, TK and the model. PrintResponse and PN
 * hand error nodes to the two PrintErrors overloads, and every piece of XML text goes through
 * HtmlText before it is put into the page. ST repeats the SOAP send for each entry in AE, waiting
 * 2.5 seconds between entries, and writes each resulting status into the grid. Page enter and
 * leave handlers share the NE flag so that setup runs only once each time the page is entered.
 */
#region Using Directives

using ZenleRex;
using ZenleRex.TaxEngine;
using ZenleRex.WCFH_ServicesPrep;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;

#endregion Using Directives

namespace A
{
    public partial class AN : UserControl, TRM
    {
        #region Methods

        #region Print an Efile Response as html
        /// <summary>
        /// Shows one e-file reply in TK and updates UV, ZK and HA. The branch is chosen by the text
        /// of the first FT:CodeStatutDossier element. When f is non-empty it names the entry whose
        /// model gets the recorded results; with null or empty f, JRM.IY is used.
        /// </summary>
        private void PrintResponse(String xml, String f)
        {
            // lb and done hold the same test; when it is true the French wording and the 800-pixel
            // table are used, and the first (French) child of each bilingual node is read.
            bool lb = (JRM.C == BLM.A);
            HRM model = JRM.IY;
            if (f != null && f.Length > 0)
            {
                // An entry matches when its U, the string from DO.M(62) and its M, joined
                // together, equal f in a case-insensitive comparison; the first match wins.
                foreach (HLM m in R)
                {
                    String sFN = m.U + DO.M(62) + m.M;
                    if (sFN.ToUpper().Equals(f.ToUpper()))
                    {
                        model = JRM.GY(m.C);
                        break;
                    }
                }
            }

            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(xml);
            bool done = (JRM.C == BLM.A);
            // A reply with no status element is either a file-name-only reply, which returns
            // early, or a fault list under TNS:code.
            XmlNodeList list = xDoc.GetElementsByTagName("FT:CodeStatutDossier");
            if (list == null || list.Count == 0)
            {
                string fName = "";
                list = xDoc.GetElementsByTagName("FT:NomFichier");
                if (list != null)
                {
                    if (list.Count == 1)
                    {
                        // Only a single FT:NomFichier element is handled; trailing spaces are
                        // trimmed so an all-blank name counts as empty and gets no highlighted row
                        // class.
                        fName = list[0].InnerText.TrimEnd(); 
                        string html = WE;
                        html += (lb) ? "<table style='width: 800px;'>" : "<table style='width: 465px;'>";
                        if (fName.Length>0)
                        {
                            html += (lb) ? "<tr class='rowBgColor'>" : "<tr class='rowBgColor2'>";  
                        }

                        // The encoded name is followed by a closing td even when no opening row
                        // was written, and DO.M(526234) is appended after it.
                        html += HtmlText(fName) + "</td>";
                        html += DO.M(526234);

                        if (lb)
                        {
                            html += "</tr><tr><td><a href='#' onclick='window.close();' style='color: blue'><font color='blue'>Fermer cette fenêtre.</font></a></td></tr>";
                        }
                        else
                        {
                            html += "</tr><tr><td><a href='#' onclick='window.close();' style='color: blue'><font color='blue'>Close this window.</font></a></td></tr>";
                        }

                        html += QE;
                        this.TK.DocumentText = html;
                        return;
                    }
                }

                // If neither a status nor a file name is found, SOAP-style fault codes are
                // rendered by the one-argument PrintErrors.
                list = xDoc.GetElementsByTagName("TNS:code");
                if (list != null)
                {
                    if (list.Count != 0)
                    {
                        UV.Text = (lb) ? ("Erreur EFile") : ("Efile Failure");
                        TK.DocumentText = PrintErrors(list);
                        return;
                    }
                }
            }

            // This point is reached only when the status list is non-empty, or when both fallbacks
            // above found nothing.
            String sStatus = list[0].InnerText;
            // The accepted branch also covers the status from DO.M(183402), which is the only
            // status that reads refusal reason codes below.
            if (sStatus.Equals("Accepté") || sStatus.Equals(DO.M(183402)))
            {
                this.ZK.Visible = true;
                this.HA.Visible = false;
                // The three reception fields are joined with the separator from DO.M(10012); each
                // lookup takes element [0], so all three elements must be present in the reply.
                list = xDoc.GetElementsByTagName("FT:CodeReception");
                UV.Text = list[0].InnerText;
                list = xDoc.GetElementsByTagName("FT:DateReception");
                UV.Text += DO.M(10012) + list[0].InnerText;
                list = xDoc.GetElementsByTagName("FT:NoNationalReception");
                UV.Text += DO.M(10012) + list[0].InnerText;
                // Results are stored through HP under the section key DO.M(39298) only when a
                // model was resolved; GM is called once, after all of the HP calls.
                if (model != null) model.HP(DO.M(39298), "Réponse du service", UV.Text);

                DateTime dt = DateTime.Now;
                String d = dt.ToShortDateString() + DO.M(62) + dt.ToShortTimeString();
                if (model != null) model.HP(DO.M(39298), "Tranmission Date", d);

                string RefusalReasonCodes = "";

                // REFUSAL REASONS
                if (sStatus.Equals(DO.M(183402)))
                {
                    // Look for refusal reason codes
                    list = xDoc.GetElementsByTagName("RefusalReasonCodes");
                    if (list != null)
                    {
                        if (list.Count == 1)
                        {
                            // Leading zeros are trimmed, so "0042" is stored as "42"; the
                            // code-specific message later needs at least two characters to remain.
                            RefusalReasonCodes = list[0].InnerText.TrimStart('0');
                            if (model != null) model.HP(DO.M(39298), "Refusal reasons", RefusalReasonCodes);
                        }
                    }
                }

                if (model != null) model.GM();

                XmlNodeList listProcessedFiles = xDoc.GetElementsByTagName("FT:FichiersTraites");

                String xInnerXML = (listProcessedFiles.Count > 0) ? listProcessedFiles[0].InnerXml : "";

                // FT:FichiersTraites is expected to have one element with two children, a French
                // one at index 0 and an English one at index 1; done picks between them.
                if (listProcessedFiles.Count == 1 && listProcessedFiles[0].ChildNodes.Count == 2)
                {
                    listProcessedFiles = listProcessedFiles[0].ChildNodes;
                    listProcessedFiles = listProcessedFiles[(done) ? 0 : 1].ChildNodes;
                    XmlNodeList list_t2file = listProcessedFiles[0].ChildNodes;
                    // The first grandchild's first node gives the message text; an optional second
                    // grandchild holds one category and one file, and the category text is wrapped
                    // in a link.
                    String html = WE + HtmlText(list_t2file[0].InnerText);

                    html += DO.M(526234);

                    if (listProcessedFiles.Count == 2)
                    {
                        list_t2file = listProcessedFiles[1].ChildNodes;

                        if (list_t2file.Count == 2)
                        {
                            XmlNodeList categories = list_t2file[0].ChildNodes;
                            XmlNodeList files = list_t2file[1].ChildNodes;

                            if (categories.Count == 1)
                            {
                                if (files.Count == 1)
                                {
                                    // Replace works on the already encoded HTML, so the encoded
                                    // category is searched for and every occurrence of it becomes
                                    // a link.
                                    html = html.Replace(
                                        HtmlText(categories[0].InnerText),
                                        string.Format("<a src='{0}'>{1}</a>", HtmlText(files[0].InnerText), HtmlText(categories[0].InnerText))
                                    );
                                }
                            }
                        }
                    }

                    // Only the first matching code adds a message: DO.M(527302) is checked first,
                    // then DO.M(114313), each with French and English text.
                    if (RefusalReasonCodes.Length >= 2)
                    {
                        if (RefusalReasonCodes.Contains(DO.M(527302)))
                        {
                            html += (done) ? DO.M(527739) : DO.M(527311);
                        }
                        else if (RefusalReasonCodes.Contains(DO.M(114313)))
                        {
                            html += (done) ? DO.M(528651) : DO.M(528133);
                        }
                    }

                    html += QE;
                    this.TK.DocumentText = html;
                }
            }
            else if (sStatus.Equals("Réponse_différée") || sStatus.Equals("Deferred_authorization"))
            {
                // A deferred reply is shown under the failure title, and the receipt details are
                // passed to PrintErrors instead of being written to UV.
                this.ZK.Visible = true;
                UV.Text = (lb) ? ("Erreur EFile") : ("Efile Failure");
                // When exactly one element with the tag from DO.M(529107) exists, the details go
                // to the three-argument PrintErrors along with the receipt summary.
                list = xDoc.GetElementsByTagName(DO.M(529107));
                if (list == null || (list.Count == 1))
                {
                    XmlNodeList listCodes = xDoc.GetElementsByTagName("TNS:codes");
                    if (list != null)
                    {
                        if (list.Count == 1)
                        {
                            String s = "";
                            // s joins reception code, date and national number with the
                            // DO.M(10012) separator, then a tab-separated deferred label and the
                            // local time; it becomes the "File:" line in PrintErrors.
                            list = xDoc.GetElementsByTagName("FT:CodeReception");
                            s = list[0].InnerText;
                            list = xDoc.GetElementsByTagName("FT:DateReception");
                            s = s + DO.M(10012) + list[0].InnerText;
                            list = xDoc.GetElementsByTagName("FT:NoNationalReception");
                            s = s + DO.M(10012) + list[0].InnerText;
                            DateTime dt = DateTime.Now;
                            String d = dt.ToShortDateString() + DO.M(62) + dt.ToShortTimeString();
                            s = s + "\t Efile Réponse Différée\t" + d;
                            // model is passed so that PrintErrors can record JRM.BE under "Num
                            // Lot" when an "Annexe B" document is listed.
                            TK.DocumentText = PrintErrors(listCodes, s, model);
                            return;
                        }
                    }
                    list = xDoc.GetElementsByTagName("TNS:code");
                    if (list != null && list.Count != 0)
                    {
                        TK.DocumentText = PrintErrors(list);
                    }
                }
            }
            else
            {
                // Any other status is shown as "Status: " or "Statut: " plus the raw status text,
                // followed by the matching language error list or a TNS:code fault list.
                this.HA.Visible = false;
                ZK.Visible = true;
                UV.Text = ((lb) ? ("Statut: ") : ("Status: ")) + sStatus;

                // When an FT:ListeErreurs element exists, the language-specific list replaces it;
                // if that list is empty, the fallback message below is shown.
                list = xDoc.GetElementsByTagName("FT:ListeErreurs");

                if (list != null && list.Count != 0)
                {
                    if (done)
                    {
                        list = xDoc.GetElementsByTagName("FT:ListeErreursFrancais");
                    }
                    else
                    {
                        list = xDoc.GetElementsByTagName("FT:ListeErreursAnglais");
                    }
                }
                else
                {
                    list = xDoc.GetElementsByTagName("TNS:code");
                    if (list != null)
                    {
                        if (list.Count != 0)
                        {
                            TK.DocumentText = PrintErrors(list);
                            return;
                        }
                    }
                }

                // This table uses the same layout as the accepted branch: the first child's first
                // node gives the text, and an optional second element with one category and one
                // file turns into a link.
                if (list != null && list.Count != 0)
                {
                    XmlNodeList nodes = list[0].ChildNodes;
                    String htmlTable = WE + HtmlText(nodes[0].InnerText);
                    htmlTable += DO.M(526234);

                    if (list.Count == 2)
                    {
                        nodes = list[1].ChildNodes;

                        if (nodes.Count == 2)
                        {
                            XmlNodeList categories = nodes[0].ChildNodes;
                            XmlNodeList files = nodes[1].ChildNodes;

                            if (categories.Count == 1)
                            {
                                if (files.Count == 1)
                                {
                                    htmlTable = htmlTable.Replace(
                                        HtmlText(categories[0].InnerText),
                                        string.Format("<a src='{0}'>{1}</a>", HtmlText(files[0].InnerText), HtmlText(categories[0].InnerText))
                                    );
                                }
                            }
                        }
                    }
                    htmlTable += QE;
                    this.TK.DocumentText = htmlTable;
                }
                else
                {
                    // The fallback shows the whole reply XML, encoded, under a title so that
                    // nothing in the reply is lost.
                    string failureTitle = "Erreurs encontrées durant changement de fichier. Aucune erreur trouvée dans la réponse.";
                    if (JRM.C == BLM.S) failureTitle = "Errors found while switching files: No errors in response.";

                    TK.DocumentText = WE + failureTitle + "<br/>" + HtmlText(xml) + QE;
                }
            }
        }

        // Browser: Failed documents list
        // Parameters : Error Nodes from wrapper response string, file path, application model
        private static string PrintErrors(XmlNodeList errors, string f, HRM m)
        {
            // Builds the failed-documents page from errors[0]. Its first child pair gives a
            // language-specific header, and its third child lists documents. f is printed after
            // "File:" or "Fichier:"; callers pass the reception summary there.
            bool lb = (JRM.C == BLM.A);

            try
            {
                // With fewer than two children there is no language pair, so the whole text of the
                // node is encoded and returned.
                XmlNodeList nodes = errors[0].ChildNodes;
                // File Name Node
                if (nodes.Count >= 2)
                {
                    // Picks the French child at index 0 or the English child at index 1; its first
                    // child holds the header text, and its optional second child holds the
                    // category and file used for the link.
                    nodes = nodes[(lb) ? 0 : 1].ChildNodes;
                }
                else
                {
                    string html1 = WE + HtmlText(errors[0].InnerText) + QE;
                    return html1;
                }

                XmlNodeList fName = nodes[0].ChildNodes;
                String html = WE;
                html += ((lb) ? ("<table style='width: 800px;'><tr><td>Fichier: ") : ("<table style='width: 465px;'><tr><td>File: ")) + HtmlText(f) + DO.M(526234);
                html += HtmlText(fName[0].InnerText);
                html += DO.M(526234);

                if (nodes.Count == 2)
                {
                    fName = nodes[1].ChildNodes;

                    if (fName.Count == 2)
                    {
                        XmlNodeList categories = fName[0].ChildNodes;
                        XmlNodeList files = fName[1].ChildNodes;

                        if (categories.Count == 1)
                        {
                            if (files.Count == 1)
                            {
                                html = html.Replace(
                                    HtmlText(categories[0].InnerText),
                                    string.Format("<a src='{0}'>{1}</a>", HtmlText(files[0].InnerText), HtmlText(categories[0].InnerText))
                                );
                            }
                        }
                    }
                }

                // Failed Documents Node
                nodes = errors[0].ChildNodes;

                // Without a third child there is no failed-document list, so the plain text of the
                // node is returned even though a header was already built.
                if (nodes.Count < 3)
                {
                    string html1 = WE + HtmlText(errors[0].InnerText) + QE;
                    return html1;
                }

                // failedDocs is read in groups of three: a document name, then French reasons,
                // then English reasons.
                XmlNodeList failedDocs = nodes[2].ChildNodes;
                if (failedDocs != null)
                {
                    if (failedDocs.Count > 0)
                    {
                        // With the loop's i++ and the i += 2 at the end, each pass moves by three.
                        // For six children, i is 0 and then 3, and reasons are read from child 1
                        // or 2, then from child 4 or 5.
                        for (int i = 0; i < failedDocs.Count; i++)
                        {
                            XmlNodeList docName = failedDocs[i].ChildNodes;
                            if (docName != null)
                            {
                                if (docName.Count == 1)
                                {
                                    html += "<br><br><b>Document: " + HtmlText(docName[0].InnerText) + "</b></br>";
                                    // An "Annexe B" document records JRM.BE as "Num Lot" in the
                                    // model and calls GM straight away, once for each such
                                    // document.
                                    if (docName[0].InnerText.Trim().Equals("Annexe B"))
                                    {
                                        if (m != null)
                                        {
                                            m.HP(DO.M(39298), "Num Lot", JRM.BE);
                                            m.GM();
                                        }
                                    }
                                }
                            }

                            // Reasons are read only when the whole group of three is present, so a
                            // trailing partial group prints just its name.
                            if ((i + 2) < failedDocs.Count)
                            {
                                // Each reason node adds a list item only when it has exactly one
                                // child node.
                                XmlNodeList refusalRes = failedDocs[(lb) ? i + 1 : i + 2].ChildNodes;

                                html += "<ul>";
                                foreach (XmlNode node in refusalRes)
                                {
                                    XmlNodeList reason = node.ChildNodes;
                                    if (reason != null)
                                    {
                                        if (reason.Count == 1)
                                        {
                                            html += "<li> Raison: " + HtmlText(reason[0].InnerText) + "</li>";
                                        }
                                    }
                                }

                                html += "</ul>";
                            }
                            i += 2;
                        }
                    }
                }

                html += QE;

                return html;
            }
            catch (System.Exception)
            {
                // Any exception while walking the nodes falls back to the encoded text of
                // errors[0], without the WE and QE wrapping.
                return (lb) ? ("<b>Fail Files List:</b><br/>" + HtmlText(errors[0].InnerText)) : ("<br/><b>Details:</b><br/>" + HtmlText(errors[0].InnerText));
            }
        }

        //Browser: Print Errors
        private static string PrintErrors(XmlNodeList errors)
        {
            // Renders a SOAP fault list in the same layout as the other tables; errors must hold
            // at least one node.
            bool lb = (JRM.C == BLM.A);
            XmlNodeList nodes = errors[0].ChildNodes;
            // With two or more children, the language-specific child supplies the message text and
            // an optional link; otherwise a fixed "failed returns" heading is returned and the
            // node text is dropped.
            if (nodes.Count >= 2)
            {
                nodes = nodes[(lb) ? 0 : 1].ChildNodes;
                XmlNodeList fName = nodes[0].ChildNodes;
                String html = WE + HtmlText(fName[0].InnerText);
                html += DO.M(526234);

                if (nodes.Count == 2)
                {
                    fName = nodes[1].ChildNodes;

                    if (fName.Count == 2)
                    {
                        XmlNodeList categories = fName[0].ChildNodes;
                        XmlNodeList files = fName[1].ChildNodes;

                        if (categories.Count == 1)
                        {
                            if (files.Count == 1)
                            {
                                html = html.Replace(
                                    HtmlText(categories[0].InnerText),
                                    string.Format("<a src='{0}'>{1}</a>", HtmlText(files[0].InnerText), HtmlText(categories[0].InnerText))
                                );
                            }
                        }
                    }
                }

                html += QE;
                return html;
            }
            else
            {
                string html = "";

                if (lb)
                {
                    html = WE + "<br/><b>Liste des fichiers envoyés qui ont échoué:</b></br>" + QE;
                }
                else
                {
                    html = WE + "<br/><b>List of Tax Returns Sent that Failed:</b></br>" + QE;
                }

                return html;
            }
        }

        /// <summary>
        /// Every piece of reply text passes through here before it is joined into HTML, so "A&amp;B
        /// &lt;x&gt;" becomes "A&amp;amp;B &amp;lt;x&amp;gt;".
        /// </summary>
        private static string HtmlText(string text)
        {
            return WebUtility.HtmlEncode(text);
        }

        #endregion Print an Efile Response as html

        #region Efile Functions

        // Buttons Click Events
        private void OnSendClick(object sender, EventArgs e)
        {
            // Efile Time
            if (File.Exists(this.TP.Text) == false) return;
            // TA is turned back on only in the failure paths of the two send methods, so after a
            // success it stays disabled.
            TA.Enabled = false;

            // D selects the ServicesPrep route; otherwise the SOAP template route is used.
            if (D)
            {
                SendEfileTedi();
            }
            else
            {
                SendEfilePrep();
            }
        }

        // Efile Status Query
        public static string PN(string postResult)
        {
            // Queries the status of a sent file and returns the HTML instead of showing it.
            // PW.GY.V is both the password and the content argument of the header builder.
            string passwd = global::A.PW.GY.V;

            // With no stored password, no request is sent; a message page in the current language
            // is returned.
            if (string.IsNullOrEmpty(passwd)) {
                string failureText = AN.WE;
                if (JRM.C == BLM.A)
                {
                    failureText += "<br/><b>Aucun mot de passe n'est enregistré pour votre service depôt. Visitez votre profil pour compléter cette information.</b></br>";
                }
                else
                {
                    failureText += "<br/><b>No password registered for your efile service. Visit your profil to add this information.</b></br>";
                }

                failureText += AN.QE;
                return failureText;
            }

            string url = DO.M(532196);
            string correlationCode = postResult;
            string header = BuildStatusQueryHeader(passwd);
            // The transmitter number is cut from the "<TransmitterNum" tag up to the marker from
            // DO.M(532338). The strings from DO.M(531173) and DO.M(115898) are then removed to
            // leave the value, so postResult must contain that tag or Substring throws.
            string transmitterNum = correlationCode.Substring(
                correlationCode.IndexOf("<TransmitterNum")
            );
            transmitterNum = transmitterNum.Substring(
                0,
                transmitterNum.IndexOf(DO.M(532338))
            );
            transmitterNum = transmitterNum.Replace(DO.M(531173), "");
            transmitterNum = transmitterNum.Replace(DO.M(115898), "");

            // The XE template is adapted for the status query by one string replacement; its four
            // format slots take the user, password, header and transmitter number.
            string template = XE.Replace(DO.M(532425), DO.M(532448));
            string arg = string.Format(
                template,
                global::A.PW.GY.S,
                passwd,
                header,
                transmitterNum
            );

            // SecurityProtocol is a process-wide setting. JRM.GE() chooses TLS 1.0 over TLS 1.2,
            // and the setting must be made before the request is created.
            if (JRM.GE())
            {
                ServicePointManager.SecurityProtocol =
                    SecurityProtocolType.Tls;
            }
            else
            {
                ServicePointManager.SecurityProtocol =
                    SecurityProtocolType.Tls12;
            }

            // The POST sends UTF-8 SOAP with an empty SOAPAction header and basic network
            // credentials for the same user and password that are in the body.
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            ServicePoint servPoint = ServicePointManager.FindServicePoint(new Uri(url));
            UTF8Encoding encoder = new UTF8Encoding();
            byte[] bytes = encoder.GetBytes(arg);
            webRequest.Method = "POST";
            webRequest.ContentType = "text/xml";
            webRequest.Headers.Add("SOAPAction", "\"\"");
            webRequest.AllowAutoRedirect = true;
            webRequest.ContentLength = bytes.Length;
            webRequest.Credentials = new NetworkCredential(global::A.PW.GY.S, passwd);
            Stream reqStr = webRequest.GetRequestStream();
            reqStr.Write(bytes, 0, bytes.Length);
            reqStr.Close();

            HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
            Stream responseStream = webResponse.GetResponseStream();

            // A missing length comes back as -1 and keeps the 8 KB buffer; 20000 gives a
            // 20000-byte buffer, and anything over 64 KB is capped at 65536.
            Int32 contentLength = (int)webResponse.ContentLength;
            Int32 bufferSize = 8192;
            if (contentLength > bufferSize)
            {
                bufferSize = (contentLength > (64 * 1024)) ? (64 * 1024) : contentLength;
            }
            Byte[] buf = new Byte[bufferSize];

            StringBuilder result = new StringBuilder(bufferSize);

            while ((contentLength = responseStream.Read(buf, 0, buf.Length)) != 0)
            {
                result.Append(Encoding.UTF8.GetString(buf, 0, contentLength));
            }

            webResponse.Close();

            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(result.ToString());

            bool lb = (JRM.C == BLM.A);
            // The checks mirror PrintResponse: the processed-files table first, then deferred
            // codes, then SOAP faults, then the language error list.
            XmlNodeList list = xDoc.GetElementsByTagName("FT:FichiersTraites");

            if (list != null && list.Count == 1)
            {
                if (list[0].ChildNodes.Count == 2)
                {
                    list = list[0].ChildNodes;
                    list = list[(lb) ? 0 : 1].ChildNodes;

                    XmlNodeList list_t2file = list[0].ChildNodes;
                    String html = WE + HtmlText(list_t2file[0].InnerText);
                    html += DO.M(526234);

                    if (list.Count == 2)
                    {
                        list_t2file = list[1].ChildNodes;

                        if (list_t2file.Count == 2)
                        {
                            XmlNodeList categories = list_t2file[0].ChildNodes;
                            XmlNodeList files = list_t2file[1].ChildNodes;
                            if (categories.Count == 1 && files.Count == 1)
                            {
                                html = html.Replace(HtmlText(categories[0].InnerText),
                                    string.Format("<a src='{0}'>{1}</a>", HtmlText(files[0].InnerText), HtmlText(categories[0].InnerText))
                                );
                            }
                        }
                    }
                    html += QE;
                    return html;
                }
            }

            // A single TNS:codes element is treated as a deferred reply and rendered with the
            // receipt summary; null is passed for the model, so nothing is recorded.
            list = xDoc.GetElementsByTagName("TNS:codes");
            if (list != null)
            {
                if (list.Count == 1)
                {
                    String s = "";
                    XmlNodeList list2 = xDoc.GetElementsByTagName("FT:CodeReception");
                    s = list2[0].InnerText;
                    list2 = xDoc.GetElementsByTagName("FT:DateReception");
                    s = s + DO.M(10012) + list2[0].InnerText;
                    list2 = xDoc.GetElementsByTagName("FT:NoNationalReception");
                    s = s + DO.M(10012) + list2[0].InnerText;
                    DateTime dt = DateTime.Now;
                    String st = dt.ToShortDateString() + DO.M(62) + dt.ToShortTimeString();
                    s = s + "\t Efile Réponse Différée\t" + st;
                    return PrintErrors(list, s, null);
                }
            }

            list = xDoc.GetElementsByTagName("TNS:code");
            if (list != null)
            {
                if (list.Count != 0)
                {
                    return PrintErrors(list);
                }
            }

            // If none of the earlier tags matched, FT:ListeErreurs is swapped for its language
            // list when present, and list[0] is read whatever it holds.
            list = xDoc.GetElementsByTagName("FT:ListeErreurs");
            if (list != null)
            {
                if (list.Count != 0)
                {
                    if (lb)
                    {
                        list = xDoc.GetElementsByTagName("FT:ListeErreursFrancais");
                    }
                    else
                    {
                        list = xDoc.GetElementsByTagName("FT:ListeErreursAnglais");
                    }
                }
            }

            XmlNodeList nodeList = list[0].ChildNodes;

            return WE + HtmlText(nodeList[0].InnerText) + QE;
        }

        // Soumission de l'envoi
        private void SendEfilePrep()
        {
            // Sends the return in OI through the SOAP template and shows the result. The wizard
            // buttons stay hidden after success and come back only if an exception is caught.
            String result = "";

            try
            {
                Cursor = Cursors.WaitCursor;
                DE.ShowCancelButton = Crownwood.Magic.Controls.WizardControl.Status.No;
                DE.ShowNextButton = Crownwood.Magic.Controls.WizardControl.Status.No;
                DE.ShowBackButton = Crownwood.Magic.Controls.WizardControl.Status.No;

                String s = OI;


                // Tax year and transmitter number are cut out of OI in the same way as in PN,
                // using the literal closing tags; a missing tag throws and lands in the outer
                // catch.
                String iTax = s.Substring(s.IndexOf("<TaxYear"));
                iTax = iTax.Substring(0, iTax.IndexOf(@"</TaxYear>"));
                iTax = iTax.Replace(DO.M(531173), "");
                iTax = iTax.Replace(DO.M(115898), "");

                String idFileSent = s.Substring(s.IndexOf("<TransmitterNum"));
                idFileSent = idFileSent.Substring(
                    0,
                    idFileSent.IndexOf(@"</TransmitterNum>")
                );
                idFileSent = idFileSent.Replace(DO.M(531173), "");
                idFileSent = idFileSent.Replace(DO.M(115898), "");

                // XE takes RV, QV, the tax year and the transmitter number, in that order.
                string arg = string.Format(XE, RV, QV, iTax, idFileSent);
                string netFileURLCommand = global::A.PW.GY.IE;

                // The empty RoleCertificat element is removed from the service URL setting before
                // use.
                netFileURLCommand = netFileURLCommand.Replace(@"<RoleCertificat> </RoleCertificat>", "");

                // PrintResponse gets null f, so results are recorded in JRM.IY.
                result = SendWSRequest(netFileURLCommand, arg);
                PrintResponse(result, null);

                Cursor = Cursors.Default;

                try
                {
                    // When the setting from DO.M(531265) equals DO.M(6381), the method returns
                    // early and the server clean-up is skipped; otherwise it starts in the
                    // background.
                    string UseSFTP = ApplicationStorage.Z(DO.M(531265));
                    if (UseSFTP != null)
                    {
                        if (UseSFTP.Equals(DO.M(6381)))
                        {
                            return;
                        }
                    }

                    // The task is not awaited, so the UI thread returns at once; any failure while
                    // starting it is ignored.
                    Task t = Task.Factory.StartNew(CheckIfFileExistOnServer);
                }
                catch (System.Exception)
                {
                }
            }
            catch (System.Exception ex7)
            {
                // On failure the message, and whatever reply text was received, are shown encoded;
                // the wizard buttons and TA are then restored so the user can retry.
                Cursor = Cursors.Default;
                string failureText = "Einvoi échoué (1): " + ex7.Message;

                if (JRM.C == BLM.S)
                {
                    failureText = "Efile failed (1): " + ex7.Message;
                }

                TK.DocumentText = WE + HtmlText(failureText) + "<br/>" + HtmlText(result) + QE;
                DE.ShowCancelButton = Crownwood.Magic.Controls.WizardControl.Status.Default;
                DE.ShowNextButton = Crownwood.Magic.Controls.WizardControl.Status.Default;
                DE.ShowBackButton = Crownwood.Magic.Controls.WizardControl.Status.Default;
                TA.Enabled = true;

            }
        }

        /// <summary>
        /// After a five-second delay, clears the locally stored sent files and notifies a remote
        /// clean-up endpoint. Every exception is swallowed, and the HTTP result is not checked.
        /// </summary>
        private static async void CheckIfFileExistOnServer()
        {
            try
            {
                await Task.Delay(5000);

                Storage.RemoveEfilesSentFiles();

                string txkey = "YOUR_AUTHZ_TOKEN";
                var client = new HttpClient();
                client.DefaultRequestHeaders.Add("AuthzToken", txkey);
                var cancellationTokenSource = new CancellationTokenSource();

                // The GET carries the AuthzToken header; the cancellation token is never
                // cancelled.
                var result = await client.GetAsync("https://efile-monitoring.example/api/RemoveEfilesSentClientFiles", cancellationTokenSource.Token);
            }
            catch (System.Exception)
            {
            }
        }

        // Efile through the preparer web service
        private void SendEfileTedi()
        {
            // Sends OI through the ServicesPrep proxy. Success is judged by the reception code and
            // error message that are passed back by ref.
            try
            {
                Cursor = Cursors.WaitCursor;
                DE.ShowCancelButton = Crownwood.Magic.Controls.WizardControl.Status.No;
                DE.ShowNextButton = Crownwood.Magic.Controls.WizardControl.Status.No;
                DE.ShowBackButton = Crownwood.Magic.Controls.WizardControl.Status.No;

                ServicesPrep service = new ServicesPrep();
                service.Q = DO.M(525557);
                service.RequestEncoding = Encoding.UTF8;

                string userName = global::A.PW.GY.K.TrimEnd();
                string password = global::A.PW.GY.C.TrimEnd();
                // The language argument defaults to DO.M(16776) and is switched to DO.M(185729)
                // when JRM.C equals BLM.A.
                string language = DO.M(16776);
                if (JRM.C == BLM.A)
                {
                    language = DO.M(185729);
                }

                string version = DO.M(531440);
                string receptionCode = "";
                string errorMessage = "";
                string response = service.TransmettreDeclarationPrepTedi(userName, password, language, version, OI, ref receptionCode, ref errorMessage);

                // Success needs a non-empty reception code that differs from DO.M(531449) and an
                // empty error message; only then are the code and timestamp stored in JRM.IY.
                if (receptionCode.Length > 0 && !receptionCode.Equals(DO.M(531449)) && errorMessage.Length == 0)
                {
                    UV.Text = receptionCode;
                    JRM.IY.HP(DO.M(39298), DO.M(39585), receptionCode);
                    DateTime dt = DateTime.Now;
                    String d = dt.ToShortDateString() + DO.M(62) + dt.ToShortTimeString();
                    JRM.IY.HP(DO.M(39298), DO.M(39604), d);
                }
                else
                {
                    if (JRM.C == BLM.A)
                    {
                        UV.Text = "Statut: " + errorMessage;
                    }
                    else
                    {
                        UV.Text = "Status: " + errorMessage;
                    }

                    // On rejection the service's response is put into TK exactly as received,
                    // without WE, QE or encoding.
                    TK.DocumentText = response;
                }

                Cursor = Cursors.Default;
            }
            catch (System.Exception ex)
            {
                // Exceptions restore the cursor, the wizard buttons and TA, and show the encoded
                // message.
                Cursor = Cursors.Default;
                string failureText = "Envoi échoué: " + ex.Message;
                if (JRM.C == BLM.S)
                {
                    failureText = "Efile failed: " + ex.Message;
                }
                TK.DocumentText = WE + HtmlText(failureText) + QE;
                DE.ShowCancelButton = Crownwood.Magic.Controls.WizardControl.Status.Default;
                DE.ShowNextButton = Crownwood.Magic.Controls.WizardControl.Status.Default;
                DE.ShowBackButton = Crownwood.Magic.Controls.WizardControl.Status.Default;
                TA.Enabled = true;
            }
        }

        // WebService Request handler
        private String SendWSRequest(String url, String arg)
        {
            // Locking on the control lets only one request at a time run through this instance,
            // for example when ST and a single send overlap.
            lock (this)
            {
                // Credentials come from PW.GY.S and QV, whatever credentials the caller put into
                // arg.
                String UName = global::A.PW.GY.S;
                String UPass = QV;

                if (JRM.GE())
                {
                    ServicePointManager.SecurityProtocol =
                        SecurityProtocolType.Tls;
                }
                else
                {
                    ServicePointManager.SecurityProtocol =
                        SecurityProtocolType.Tls12;
                }

                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                ServicePoint servPoint = ServicePointManager.FindServicePoint(new Uri(url));
                UTF8Encoding encoder = new UTF8Encoding();
                byte[] bytes = encoder.GetBytes(arg);

                req.Method = "POST";
                req.ContentType = "text/xml";
                req.Headers.Add("SOAPAction", "\"\"");
                req.AllowAutoRedirect = true;
                req.ContentLength = bytes.Length;
                req.Credentials = new NetworkCredential(UName, UPass);

                Stream s = req.GetRequestStream();
                s.Write(bytes, 0, bytes.Length);
                s.Close();

                HttpWebResponse res = (HttpWebResponse)req.GetResponse();
                Stream responseStream = res.GetResponseStream();
                // The response is read with the same buffer sizing as PN and decoded as UTF-8
                // chunk by chunk.
                Int32 contentLength = (int)res.ContentLength;
                Int32 bufferSize = 8192;
                if (contentLength > bufferSize)
                {
                    bufferSize = (contentLength > (64 * 1024)) ? (64 * 1024) : contentLength;
                }
                Byte[] buf = new Byte[bufferSize];
                StringBuilder result = new StringBuilder(bufferSize);

                while ((contentLength = responseStream.Read(buf, 0, buf.Length)) != 0)
                {
                    result.Append(Encoding.UTF8.GetString(buf, 0, contentLength));
                }

                res.Close();

                return result.ToString();
            }
        }

        // Efile preparation: replace sin, user name and password in requestNetFile.
        private static string BuildStatusQueryHeader(String content)
        {
            // Fills the KE template with content, the user name, the stored "Num Lot", an optional
            // SIN, the transmitter version and number, and the sender's names, then removes the
            // elements that were left empty.
            HRM BY = JRM.IY;
            string numLot = BY.GA(DO.M(39298), "Num Lot");

            string sinVal = "";
            // The SIN is included only when WA reports a non-zero value and JRM.V.UE is exactly 8
            // characters long.
            if (BY.WA(DO.M(405058), DO.M(405067)) != 0)
            {
                if (JRM.V.UE.Length == 8)
                {
                    sinVal = JRM.V.UE;
                }
            }

            string VersTransmettrice = "";
            string NumeroTransmettrice = "";
            if (BY.NA(DO.M(39298), DO.M(375159)) != 0)
            {
                VersTransmettrice = DO.M(5562);
                String numTrans = BY.GA(DO.M(39298), DO.M(375172));
                if (numTrans.Length == 8)
                {
                    // With S as the string from DO.M(10012), "12345678" becomes "123456S78" and
                    // then "1234S56S78"; inserting at 6 first keeps position 4 valid.
                    numTrans = numTrans.Insert(6, DO.M(10012));
                    NumeroTransmettrice = numTrans.Insert(4, DO.M(10012));
                }
            }

            // Expéditeur fields
            String NameExp = BY.GA(DO.M(39298), DO.M(375145));
            // A blank name, or one equal to DO.M(2461), is replaced by DO.M(5568), and the same
            // goes for the first name below.
            if (NameExp.Length == 0 || NameExp.Equals(DO.M(2461)))
            {
                NameExp = DO.M(5568);
            }

            String FirstNameExp = BY.GA(DO.M(39298), DO.M(375152));
            if (FirstNameExp.Length == 0 || FirstNameExp.Equals(DO.M(2461)))
            {
                FirstNameExp = DO.M(5568);
            }

            string sRetVal = "";
            sRetVal = string.Format( KE ,
                              content, global::A.PW.GY.S, numLot,
                              (string.IsNullOrEmpty(sinVal)) ? ("") : (sinVal),
                              (string.IsNullOrEmpty(VersTransmettrice)) ? ("") : (VersTransmettrice),
                              (string.IsNullOrEmpty(NumeroTransmettrice)) ? ("") : (NumeroTransmettrice),
                              (string.IsNullOrEmpty(NameExp)) ? ("") : (NameExp),
                              (string.IsNullOrEmpty(FirstNameExp)) ? ("") : (FirstNameExp));

            // Empty elements are removed so the header leaves out optional fields instead of
            // sending blank tags.
            sRetVal = sRetVal.Replace("<NumeroTransmettrice></NumeroTransmettrice>", "");
            sRetVal = sRetVal.Replace("<VersTransmettrice></VersTransmettrice>", "");
            sRetVal = sRetVal.Replace("<PrenomExpediteur></PrenomExpediteur>", "");
            sRetVal = sRetVal.Replace("<NomExpediteur></NomExpediteur>", "");
            sRetVal = sRetVal.Replace("<NAS></NAS>", "");

            return sRetVal;
        }

        /// <summary>
        /// Any cell click opens a new NG window without waiting for it to close.
        /// </summary>
        private void OnGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            NG d = new NG();
            d.Show();
        }

        // Efile One Letter
        private void EfileLetter(string s)
        {
        }

        // Efile all checked letters
        private void ST(object sender, EventArgs e)
        {
            // Sends every entry in AE one after another. For each one, HI builds the request text,
            // the status shown in UV is copied into the grid row with the same position, and the
            // loop pauses between entries.
            String errors = "";
            try
            {
                Cursor = Cursors.WaitCursor;
                int i = 0;

                // Row i must exist in QK for each entry; rows are paired with entries by order
                // only.
                foreach (DictionaryEntry pair in AE)
                {
                    UV.Text = "envoi en cours ...";
                    String s, netFileUrl, arg, result;
                    s = pair.Value.ToString();

                    // HI's result must contain TaxYear and TransmitterNum tags; they are cut out
                    // as in SendEfilePrep.
                    netFileUrl = HI(s);

                    String iTax = netFileUrl.Substring(
                        netFileUrl.IndexOf("<TaxYear")
                    );
                    iTax = iTax.Substring(0, iTax.IndexOf(@"</TaxYear>"));
                    iTax = iTax.Replace(DO.M(531173), "");
                    iTax = iTax.Replace(DO.M(115898), "");
                    String idFileSent = netFileUrl.Substring(
                        netFileUrl.IndexOf("<TransmitterNum")
                    );
                    idFileSent = idFileSent.Substring(
                        0,
                        idFileSent.IndexOf(@"</TransmitterNum>")
                    );
                    idFileSent = idFileSent.Replace(DO.M(531173), "");
                    idFileSent = idFileSent.Replace(DO.M(115898), "");

                    arg = string.Format(XE, global::A.PW.GY.S, QV, iTax, idFileSent);
                    String url = global::A.PW.GY.IE.Replace(@"<RoleCertificat> </RoleCertificat>", "");

                    // pair.Key is passed as f, so PrintResponse can choose the model whose joined
                    // U and M match the key.
                    result = SendWSRequest(url, arg);
                    PrintResponse(result, pair.Key.ToString());
                    String txt = UV.Text;
                    DataGridViewRow row = QK.Rows[i++];
                    row.Cells["efileregulart2ressult5"].Value = txt;
                    // DoEvents repaints UV and the grid before the 2.5-second pause, which keeps
                    // the UI showing progress while the loop runs on the UI thread.
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(2500);
                }
                Cursor = Cursors.Default;
            }
            catch (System.Exception ex)
            {
                // The first exception stops the loop; the full exception text is also written to
                // NetFileFailure.txt, and any failure while writing it is ignored.
                errors += ex.ToString();
                UV.Text = ex.Message;
                if (0 < errors.Length)
                {
                    try
                    {
                        // The folder is PW.GY.NE, or ApplicationStorage.NetFileSaveDir when that
                        // is empty, with a backslash appended if needed.
                        string path = global::A.PW.GY.NE;
                        if (path == null || path.Equals(String.Empty))
                        {
                            path = ApplicationStorage.NetFileSaveDir;
                        }

                        if (!path.EndsWith("\\"))
                        {
                            path += "\\";
                        }


                        string path2 = path+ "NetFileFailure.txt";

                        // Ensure that the target does not exist.
                        if (File.Exists(path2))
                        {
                            File.Delete(path2);
                        }

                        // Create a file to write to.
                        var nfile = File.CreateText(path2);
                        nfile.Write(errors);
                        nfile.Close();
                    }
                    catch (System.Exception)
                    {

                    }
                }
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs setup once each time the page is entered. If DV() fails, a message is shown and NE
        /// stays false, so the check runs again on the next entry.
        /// </summary>
        private void OnPageEnter(object sender, EventArgs e)
        {
            if (NE == false)
            {
                if (!DV())
                {
                    DialogResult dr = MessageBox.Show(DO.M(524921), DO.M(523584), MessageBoxButtons.OK);
                    return;
                }
                // NE is set before JI runs, so a repeated enter event does not run the setup
                // twice.
                NE = true;
                WA.Text = global::A.PW.GY.Z;

                JI();
            }
        }

        /// <summary>
        /// Clearing NE makes the next page entry re-validate and reload.
        /// </summary>
        private void OnPageLeave(object sender, EventArgs e)
        {
            NE = false;
        }

        /// <summary>
        /// The change handlers share GV for re-evaluation; this handler and the four below it all
        /// call GV.
        /// </summary>
        private void OnFieldChanged(object sender, EventArgs e)
        {
            GV();
        }

        private void OnOptionChanged(object sender, EventArgs e)
        {
            GV();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            GV();
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            GV();
        }

        private void OnStateChanged(object sender, EventArgs e)
        {
            GV();
        }

        private void OnCodeTextChanged(object sender, EventArgs e)
        {
            // XS is enabled once VS holds at least eight characters; this handler never disables
            // it again.
            if (this.VS.Text.Length >= 8)
            {
                this.XS.Enabled = true;
            }
        }

        #endregion Efile Functions
        #endregion
    }
}
