/*
 * Fetches an XML document over HTTP and copies four values from it into string properties. L picks
 * one of two static URLs by JRM.C and sends the request with the current user's default
 * credentials. It loads the response stream straight into an XmlDocument and reads four nodes, in
 * fixed order, into C, N, W and Q. Any failure, from the network to a missing node, makes L return
 * false, and properties assigned before the failure keep their new values.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Xml;

namespace A
{
    public class QQ
    {
        public QQ()
        {
        }
        /// <summary>
        /// Both endpoints are read once, when the type is initialised; L uses studioUrl only when
        /// JRM.C equals BLM.Studio8.
        /// </summary>
        static string defaultUrl = DO.M(596204);
        static string studioUrl = DO.M(596295);

        private string _latestVersion = null;
        public string C
        {
            get { return _latestVersion; }
            set { _latestVersion = value; }
        }

        private string _downloadLink = null;
        public string N
        {
            get { return _downloadLink; }
            set { _downloadLink = value; }
        }

        private string _upgradeType = null;
        public string W
        {
            get { return _upgradeType; }
            set { _upgradeType = value; }
        }

        private string _notes = null;
        public string Q
        {
            get { return _notes; }
            set { _notes = value; }
        }

        public bool L()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // A null resolver stops Load from fetching any external DTD or entity that the
                // response refers to.
                doc.XmlResolver = null;
                HttpWebResponse resp;
                HttpWebRequest req;
                if (JRM.C == BLM.Studio8)
                {
                    req = (HttpWebRequest) WebRequest.Create(studioUrl);
                }
                else
                {
                    req = (HttpWebRequest)WebRequest.Create(defaultUrl);
                }

                req.Headers.Add(DO.M(596067));
                req.KeepAlive = false;
                req.AllowAutoRedirect = true;
                req.Credentials = CredentialCache.DefaultCredentials;

                resp = (HttpWebResponse)req.GetResponse();

                Stream s = null;
                s = resp.GetResponseStream();
                
                string str = s.ToString();

                doc.Load(s);

                // SelectSingleNode returns null when nothing matches, so InnerText then throws and
                // the catch turns that into false.
                XmlNode node = doc.SelectSingleNode(DO.M(596092));
                this.C = node.InnerText;

                XmlNode node2 = doc.SelectSingleNode(DO.M(596125));
                this.N = node2.InnerText;

                XmlNode node3 = doc.SelectSingleNode(DO.M(596152));
                this.W = node3.InnerText;

                XmlNode node4 = doc.SelectSingleNode(DO.M(596177));
                this.Q = node4.InnerText;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

    }

}
