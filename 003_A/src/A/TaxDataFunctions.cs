namespace A
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;
    using ZenleRex.TaxEngine;
    using SystemEnviroment = System.Environment;

    class TaxDataFunctions
    {
        private static RandomNumberGenerator random = RandomNumberGenerator.Create();
        private static string nonceCharacters = Strings.NonceCharacters;
        private static int clockOffset = 0;
        private static bool clockOffsetChecked = false;
        private static string ntpServerStatus = Strings.FunctionsNTPServerName;

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetWindowText")]
        private static extern int GetWindowText(int hWnd, System.Text.StringBuilder text, int maxCount);

        public delegate void TaxDataHandler(JS[] taxDataArray);
        public static event TaxDataHandler TaxDataReceived;

        private static bool NetfileInstalled
        {
            get
            {
                try
                {
                    return System.IO.File.Exists(ZenleRex.TaxEngine.ApplicationStorage.InstallDir + Strings.UDataPath);
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
        }
        public static void DownloadTaxData(System.ComponentModel.BackgroundWorker worker, bool eFile, bool test, int firstId, int secondId)
        {
            string fileNamePrefix = Strings.WDHFileNamePrefix;
            if (JRM.GE())
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
            }
            else
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            }
            bool webBuild = (JRM.C == BLM.Standard);
            string submissionId = "";
            ZenleRex.TDD_SOAP.TDDService service = CreateService(eFile, test);
            int count = 1;
            if (secondId != -1)
            {
                count = 2;
            }
            string[] ids = new string[count];
            ids[0] = System.Convert.ToString(firstId);
            if (secondId != -1)
            {
                ids[1] = System.Convert.ToString(secondId);
            }
            try
            {
                if (eFile)
                {
                    service.stageTDDEFile(HRM.A, ids, out submissionId);
                }
                else
                {
                    service.stageTDDNetfile(HRM.A, ids, out submissionId);
                }
            }
            catch (System.Exception ex)
            {
                worker.ReportProgress(10, (webBuild ? Strings.ConnectionFailedString : Strings.LocalFileConnectionFailedString) + ex.Message);
                return;
            }
            if (worker.CancellationPending)
            {
                return;
            }
            LaunchNetfile(submissionId, eFile ? Strings.TDD_TDDProductID : test ? Strings.TDD_TESTProductID : Strings.TDD_SANDBOXProductID, eFile ? Strings.TDD_TDDPartnerID : test ? Strings.TDD_TESTPartnerID : Strings.TDD_SANDBOXPartnerID, fileNamePrefix, webBuild ? Strings.WebDilefHeader : Strings.XMLDataHeader);
            worker.ReportProgress(0, webBuild ? Strings.MSGConfirmWDHFAvailability : Strings.MSGLaunchWDHFProcess);
            System.Threading.Thread.Sleep(20000);
            string transferHandle = "";
            for (int attempt = 0; attempt < 44; attempt++)
            {
                if (worker.CancellationPending)
                {
                    return;
                }
                transferHandle = FindTransferHandle();
                if (transferHandle.Length != 0)
                {
                    break;
                }
                System.Threading.Thread.Sleep(5000);
            }
            if (transferHandle.Length == 0)
            {
                worker.ReportProgress(10, webBuild ? Strings.ProcessWDHFFailedString : Strings.ProcessXMLDataFailedString);
                return;
            }
            worker.ReportProgress(0, webBuild ? Strings.MSGProcessWDHF : Strings.MSGProcessXMLData);
            int returnCode = 0;
            ZenleRex.TDD_SOAP.EFileTaxDataDelivery delivery = new ZenleRex.TDD_SOAP.EFileTaxDataDelivery();
            try
            {
                for (int retry = 0; retry < 3 && returnCode == 0; retry++)
                {
                    if (worker.CancellationPending)
                    {
                        return;
                    }
                    System.Threading.Thread.Sleep(4000);
                    service = CreateService(eFile, test);
                    returnCode = service.getTDDEFile(ref transferHandle, HRM.A, out delivery);
                }
                if (returnCode == 20)
                {
                    FA taxData = new FA(delivery);
                    if (TaxDataReceived != null)
                    {
                        TaxDataReceived(taxData.RE);
                    }
                    return;
                }
                if (returnCode == 10)
                {
                    worker.ReportProgress(10, webBuild ? Strings.WDHFLimitReachedString : Strings.XMLDataLimitReachedString);
                    return;
                }
                string message = webBuild ? Strings.ReturnCodeWDHFFailedStr : Strings.ReturnCodeXMLDataFailedStr;
                message += Strings.ReturnCodeString + System.Convert.ToString(returnCode);
                switch (returnCode)
                {
                    case 201:
                        message = webBuild ? Strings.WDHFXMLFileContentErrorString : Strings.XMLFileContentErrorString;
                        break;
                    case 202:
                        message = webBuild ? Strings.UnknownWDHFFileTypeString : Strings.UnknownXmlDataFileTypeString;
                        break;
                    case 203:
                        message = webBuild ? Strings.UnknownWDHFFileFormatString : Strings.UnknownXmlDataFileFormatString;
                        break;
                    case 204:
                        message = webBuild ? Strings.WDHFFileContentErrorString : Strings.XMLDataFileContentErrorString;
                        break;
                    case 205:
                        message = webBuild ? Strings.WDHFFileSizeExceededString : Strings.XMLDataFileSizeExceededString;
                        break;
                    case 501:
                        message = webBuild ? Strings.WDHFNetzipErrorString : Strings.NetzipErrorString;
                        break;
                    case 502:
                        message = webBuild ? Strings.WDHFLinuxExecutionErrorString : Strings.LinuxExecutionErrorString;
                        break;
                    case 503:
                        message = webBuild ? Strings.WDHFRetentionServiceErrorString : Strings.RetentionServiceErrorString;
                        break;
                }
                worker.ReportProgress(10, (webBuild ? Strings.DownloadWDHFFailedString : Strings.DownloadXMLDataFailedString) + message);
            }
            catch (System.Exception ex)
            {
                worker.ReportProgress(10, (webBuild ? Strings.RetrieveWDHFFailedString : Strings.RetrieveXMLDataFailedString) + ex.Message);
            }
        }

        private static int ClockOffset
        {
            get
            {
                if (clockOffsetChecked)
                {
                    return clockOffset;
                }
                try
                {
                    SntpClient client = new SntpClient(Strings.FunctionsNTPServerName);
                    client.Connect();
                    clockOffset = client.LocalClockOffset;
                }
                catch (System.Exception)
                {
                    ntpServerStatus = Strings.PrimaryNTPServerFailedString;
                }
                clockOffsetChecked = true;
                return clockOffset;
            }
        }
        public static string RandomString(int length)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            byte[] buffer = new byte[1];
            for (int i = 0; i < length; i++)
            {
                random.GetBytes(buffer);
                builder.Append(nonceCharacters[buffer[0] % 25]);
            }
            return builder.ToString();
        }
        private static ZenleRex.TDD_SOAP.TDDService CreateService(bool eFile, bool test)
        {
            string serviceUrl = Strings.TDD_SERVICE_URL;
            int offset = ClockOffset;
            System.DateTime created = System.DateTime.UtcNow;
            if (offset >= 0)
            {
                created += new System.TimeSpan(0, 0, 0, 0, offset);
            }
            else
            {
                created -= new System.TimeSpan(0, 0, 0, 0, -offset);
            }
            string nonce = RandomString(20);
            string createdText = created.ToString(Strings.ISO8601UTCDateTimeString);
            string productId = Strings.TDD_TDDProductID;
            if (!eFile)
            {
                productId = test ? Strings.TDD_TESTProductID : Strings.TDD_SANDBOXProductID;
            }
            byte[] digest = System.Security.Cryptography.SHA1.Create().ComputeHash(Concat(System.Text.Encoding.ASCII.GetBytes(nonce), System.Text.Encoding.ASCII.GetBytes(createdText), System.Text.Encoding.ASCII.GetBytes(productId)));
            string password = System.Convert.ToBase64String(digest);
            ZenleRex.TDD_SOAP.TDDService service = new ZenleRex.TDD_SOAP.TDDService();
            service.Url = serviceUrl;
            CustomAssertion.CustomHeaders.ClientOutputFilter.ProductID = eFile ? Strings.TDD_TDDPartnerID : test ? Strings.TDD_TESTPartnerID : Strings.TDD_SANDBOXPartnerID;
            CustomAssertion.CustomHeaders.ClientOutputFilter.Password = password;
            CustomAssertion.CustomHeaders.ClientOutputFilter.Nonce = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(nonce));
            CustomAssertion.CustomHeaders.ClientOutputFilter.Created = createdText;
            service.SetPolicy(Strings.ClientPolicyPathString);
            service.Timeout = 10000;
            return service;
        }
        private static string FindTransferHandle()
        {
            System.Diagnostics.Process netfileProcess = null;
            System.Text.StringBuilder windowText = new System.Text.StringBuilder(256);
            System.Diagnostics.Process[] processes;
            if (NetfileInstalled)
            {
                processes = System.Diagnostics.Process.GetProcessesByName(Strings.NetfileProcessName);
            }
            else
            {
                processes = System.Diagnostics.Process.GetProcesses();
            }
            foreach (System.Diagnostics.Process process in processes)
            {
                try
                {
                    GetWindowText((int)process.MainWindowHandle, windowText, 256);
                    if (windowText.ToString().Contains(Strings.NetfileSearchText))
                    {
                        netfileProcess = process;
                    }
                }
                catch
                {
                }
            }
            if (netfileProcess != null)
            {
                GetWindowText((int)netfileProcess.MainWindowHandle, windowText, 256);
                netfileProcess.CloseMainWindow();
                string title = windowText.ToString();
                if (title.Contains(Strings.NetfileHandleTransferText))
                {
                    char[] braces = new char[2];
                    braces[0] = '{';
                    braces[1] = '}';
                    return title.Split(braces)[1];
                }
            }
            return "";
        }
        private static void LaunchNetfile(string submissionId, string key, string pairingId, string prefix, string trackingSet)
        {
            int offset = ClockOffset;
            System.DateTime now = System.DateTime.UtcNow;
            if (offset >= 0)
            {
                now += new System.TimeSpan(0, 0, 0, 0, offset);
            }
            else
            {
                now -= new System.TimeSpan(0, 0, 0, 0, -offset);
            }
            System.TimeSpan sinceEpoch = now - new System.DateTime(1970, 1, 1);
            string epoch = ((int)sinceEpoch.TotalSeconds).ToString();
            System.Security.Cryptography.HMACSHA256 hmac = new System.Security.Cryptography.HMACSHA256(System.Text.Encoding.ASCII.GetBytes(key));
            string token = prefix;
            string uri = Strings.TDD_APPROVALS;
            string message = pairingId;
            message += UrlEncode(token);
            message += epoch;
            message += UrlEncode(uri);
            message += trackingSet;
            message += UrlEncode(submissionId);
            string signature = UrlEncode(System.Convert.ToBase64String(hmac.ComputeHash(System.Text.Encoding.ASCII.GetBytes(message))));
            string arguments = token;
            arguments = arguments + Strings.SessionTokenPairingKey + pairingId;
            arguments = arguments + Strings.SessionTokenEpochKey + epoch;
            arguments = arguments + Strings.SessionTokenURIKey + uri;
            arguments = arguments + Strings.SessionTokenSignatureKey + signature;
            arguments = arguments + Strings.SessionTokenSubmissionIDKey + UrlEncode(submissionId);
            arguments = arguments + Strings.SessionTokenTrackingSetKey + trackingSet;
            if (NetfileInstalled)
            {
                System.Diagnostics.Process.Start(Strings.NetfilePath, Strings.DLLInstructionPrefix + arguments);
                return;
            }
            System.Diagnostics.Process.Start(Strings.DLLInstructionPrefix + arguments);
        }
        private static byte[] Concat(byte[] first, byte[] second, byte[] third)
        {
            byte[] result = new byte[first.Length + second.Length + third.Length];
            System.Array.Copy(first, 0, result, 0, first.Length);
            System.Array.Copy(second, 0, result, first.Length, second.Length);
            System.Array.Copy(third, 0, result, first.Length + second.Length, third.Length);
            return result;
        }
        public static string UrlEncode(string value)
        {
            string escaped = System.Uri.EscapeDataString(value);
            string pattern = Strings.HexEscapeMatchString;
            return System.Text.RegularExpressions.Regex.Replace(escaped, pattern, match => match.Value.ToUpper());
        }
    }
}
