/*
 * Shows a dialog that sends the form PDFs chosen by the constructor argument either to a printer
 * or into one saved PDF file. The constructor fills the static list of form files, sets the form
 * kind and proposes a file name; the Print button first calls SetPrintInputs, then either builds a
 * PdfSharp document page by page or drives a PrintDocument whose handler renders one form per
 * page. For the EFN1100 kind, the printer path also draws two reference strings made by EFN1100
 * and NSNumber with GetCheckDigit, in an OCR font loaded from an embedded resource when it isn't
 * installed. The form list, page cursor, form kind and font memory pointer are static, so every
 * instance of the dialog shares them.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using ZenleRex.PrintEngine;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System.Reflection;
using System.ComponentModel;
using ZenleRex.TaxEngine;

namespace ZenleRex.FormsManager
{
    using ReturnManager = global::A.HRM;
    /// <summary>
    /// Modal print dialog; closing with Next or Cancel only hides it, so the caller reads
    /// DialogResult afterwards.
    /// </summary>
    public class StudioFEDPrintDialog : Form
    {
        #region Data

        private IContainer components;
        private JFButton fbtnNextClose;
        private GroupBox gbData;
        private TextBox txtFileName;
        private RadioButton rbPrintCurrForm;
        private RadioButton rbPrintToFile;
        private NVGraphicalButton btnBrowse;
        private NVGraphicalButton btnPrint;
        private SaveFileDialog saveFileDialog;
        private Panel pnlFields;
        /// <summary>
        /// Form file names, relative to ApplicationStorage.InstallDir, that are printed in order;
        /// set only by the two-argument constructor.
        /// </summary>
        private static String[] ars = null;
        /// <summary>
        /// Page cursor into ars, reset to 0 before each print run and advanced once per printed
        /// page.
        /// </summary>
        private static int form_index = 0;
        private enum FormType
        {
            Return,
            NetFile
        }

        /// <summary>
        /// Set together with ars in the constructor; selects whether the reference numbers are
        /// overlaid on the printed page.
        /// </summary>
        private static FormType formType;
        /// <summary>
        /// GDI call that registers font bytes held in memory for this process; the count of fonts
        /// added is written back through pcFonts.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "AddFontMemResourceEx")]
        static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [System.Runtime.InteropServices.In] ref uint pcFonts);
        /// <summary>
        /// Holds the unmanaged buffer from InstallFontFile until drawText frees it once a page has
        /// been drawn.
        /// </summary>
        private static IntPtr ocrFontPtr = IntPtr.Zero;
        #endregion // Data

        public StudioFEDPrintDialog()
        {
            InitializeComponent();
            fbtnNextClose.NextButton = true;
            if (ApplicationStorage.UE())
                DemoDisable();
        }

        public StudioFEDPrintDialog(string strFile, string strTaxYr)
        {
            InitializeComponent();
            fbtnNextClose.NextButton = true;
            // The two PT02 values form the default file name, e.g. "12-3456789" is cut to its
            // first 8 characters, "12-34567".
            string strIdPart1 = global::A.JRM.IY.HA("PT02", "EFN1100EICF").ToString();
            string strIdPart2 = global::A.JRM.IY.HA("PT02", "EFN1100PARTF").ToString();
            int iTrimPart1Len = strIdPart1.Length > 8 ? 8 : strIdPart1.Length;
            int iTrimPart2Len = strIdPart2.Length > 8 ? 8 : strIdPart2.Length;
            // Each part keeps at most 8 characters, so the ID is at most 16 characters before "-"
            // and "@" are replaced with "_" to keep the name usable.
            string strFileID = strIdPart1.Substring(0, iTrimPart1Len) + strIdPart2.Substring(0, iTrimPart2Len);
            strFileID = strFileID.Replace("-", "_");
            strFileID = strFileID.Replace("@", "_");
            // Reset so a previously interrupted print run doesn't start mid-list.
            form_index = 0;
            string strStart = "";
            // Any other strFile leaves strStart empty, so no default file name is set, and ars and
            // formType keep whatever a previous construction stored.
            switch (strFile)
            {
                case "f1040":
                    strStart = "f1040_";
                    formType = FormType.Return;
                    ars = new string[2]
                        {
                            "f1040.pdf",
                            "f1040sa.pdf"};
                    break;
                case "EFN1100":
                    strStart = "EFN1100_";
                    formType = FormType.NetFile;
                    ars = new string[1]
                        {
                            "EFN1100.pdf"};
                    break;
            }
            if (strStart.Length > 0)
            {
                // The ID is upper-cased and placed in front of the form prefix, e.g.
                // "12_3456798765432" gives "...12_3456798765432EFN1100_efileUS.pdf".
                txtFileName.Text = ApplicationStorage.NetFileSaveDir + strFileID.ToUpper() + strStart + "efileUS.pdf";
            }
            if (ApplicationStorage.UE())
                DemoDisable();
        }

        private static bool bOverrideOptInCheck = false;

        private void DemoDisable()
        {
            return;
        }

        private void btnNextClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Hide();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Hide();
        }

        // Radio button check event to enable/disable the file selection textbox
        private void rbPrintCurrForm_CheckedChanged(object sender, EventArgs e)
        {
            // Wired only to rbPrintToFile; because both radios share the group box, checking
            // either one changes rbPrintToFile and raises this event.
            if (rbPrintToFile.Checked)
            {
                txtFileName.Enabled = true;
                btnBrowse.Enabled = true;
            }
            else
            {
                txtFileName.Enabled = false;
                btnBrowse.Enabled = false;
            }
            return;
        }

        // The check digit is formed by multiplying each digit in the ten-digit identification number by its position 
        // from right to left, repetitively weighting from 2 through 7 and then adding all those products. The identification 
        // number is then divided by 11. The difference (remainder) between the nearest lower multiple of 11 and the product obtained 
        // by the addition and weighting process represents the check digit. (A difference of 10 is a legitimate check digit, 
        // but there are no EFIN's that require a check digit of 10; therefore, if a check digit equal to 10 is indicated, 
        // C, D, or E may be selected as alphanumeric check digits.)  
        private static int GetCheckDigit(string strKey)
        {
            // Each character must be a decimal digit, or Convert.ToInt32 throws FormatException.
            int length = strKey.Length;
            int[] astr = new int[length];
            int[] numArray = new int[length];
            for (int index = 0; index < length; ++index)
                astr[index] = Convert.ToInt32(strKey.Substring(index, 1));
            int num1 = 2;
            // Weights run 2,3,...,7 from the rightmost digit and then wrap back to 2, e.g. "12"
            // gives 1*3 + 2*2 = 7.
            for (int index = length - 1; index >= 0; --index)
            {
                numArray[index] = astr[index] * num1;
                ++num1;
                if (num1 > 7)
                    num1 = 2;
            }
            int num2 = 0;
            for (int index = 0; index < length; ++index)
                num2 += numArray[index];
            int num3 = num2 / 11;
            int num4 = num2 - num3 * 11;
            // A remainder of 0 gives 11, which is reduced to 1, and a remainder of 1 gives 10,
            // reduced to 0, so the result is always 0 to 9; for "12" the remainder 7 gives 4.
            int num5 = 11 - num4;
            if (num5 > 9)
                num5 -= 10;
            return num5;
        }

        // See Form 4419 instructions for this eFile Reference Number construction procedure.
        static string EFN1100
        {
            get
            {
                ReturnManager aphrm = global::A.JRM.IY;
                // Result layout: "0", the 9-character Efin with its check digit, SoftwareId, the
                // 13-character amount, then "-" and a final check digit.
                string str1 = "0{0}{1}{2}";
                string str2 = aphrm.Efin.ToString().TrimEnd();
                // An 8-character Efin gets a leading "1", so "12345678" becomes "112345678".
                if (str2.Length == 8)
                    str2 = "1" + str2;
                // Check digit over "1" plus the Efin; for "112345678" the weighted sum of
                // "1112345678" is 147, remainder 4, digit 7.
                string str3 = Convert.ToString(GetCheckDigit("1" + str2));
                double num = aphrm.WA("MOREMONEYRIC", "132");
                // The amount is formatted with two decimals in the invariant culture and only "."
                // is removed, so 123.45 becomes "0000000012345". The result must be digits apart
                // from "-", which is stripped before the final check digit, or GetCheckDigit throws.
                string str4 = String.Format(CultureInfo.InvariantCulture, "{0:0.00}", num);
                string str5 = str4.Replace(".", "");
                string str6 = str5.PadLeft(13, '0');
                string str7 = String.Format(str1, str2 + str3, ReturnManager.SoftwareId, str6);
                // Substring(2) leaves out the leading "0" and the first Efin character, so the
                // final digit covers the rest of the string with any "-" removed.
                return str7 + '-' + Convert.ToString(GetCheckDigit(str7.Replace("-", "").Substring(2)));
            }
        }

        static string NSNumber
        {
            get
            {
                // Indexed by ReturnManager.M - 2015, so only M from 2015 to 2036 maps to an entry;
                // other values throw IndexOutOfRangeException.
                string[] drivCodes = new string[22] {
                    "DMV","SOS","DMV","ND","NH","DMV","DEV","FTB","DOR","DMV",
                    "MSB","DMV","DMV","DMV","SOS","DMV","DMV","DMV","ACT","DMV",
                    "DER","DMV"};
                ReturnManager apphrm = global::A.JRM.IY;
                string strEFN = apphrm.Efin.ToString().TrimEnd();
                if (strEFN.Length == 8)
                    strEFN = "1" + strEFN;
                // With a 9-character Efin this is 14 digits, and its check digit is appended after
                // the code prefix is added.
                string strST = "0370" + strEFN + "0";
                string strLK = Convert.ToString(GetCheckDigit(strST));
                string driv = drivCodes[ReturnManager.M - 2015];
                strST = driv + strST + strLK;
                // The dashes are inserted at fixed positions in the prefixed string, and each
                // insert shifts the later ones, so with a 3-letter code the first dash follows the
                // code and the next two digits, while with a 2-letter code it follows the code and
                // three digits.
                strST = strST.Insert(5, "-");
                strST = strST.Insert(11, "-");
                strST = strST.Insert(17, "-");
                return strST;
            }
        }

        // Input fields on printouts
        static void SetPrintInputs()
        {
            // Must run before rendering, which is why btnPrint_Click calls it first, so the pages
            // drawn afterwards show these EFN1100 values.
            ReturnManager rm = global::A.JRM.IY;

            rm.HP("EFN1100", "EFN1100FORM3P", "FORM3P_TEXT");
            string strST = rm.HA("PT02", "PT02F");
            // A PT02F value starting with "ND" or "NH" selects the NDNH_TEXT pair; any other value
            // selects the _OTHER_TEXT pair.
            if (strST.StartsWith("ND") || strST.StartsWith("NH"))
            {
                rm.HP("EFN1100", "NDNHEFN1100", "NDNH_TEXT");
                rm.HP("EFN1100", "ND1NH2EFN1100", "ND1NH2_TEXT");
            }
            else
            {
                rm.HP("EFN1100", "NDNHEFN1100", "NDNH_OTHER_TEXT");
                rm.HP("EFN1100", "ND1NH2EFN1100", "ND1NH2_OTHER_TEXT");
            }
            rm.HP("EFN1100", "SSN1040", rm.HA("PT02", "SSNF"));
            rm.HP("EFN1100", "PTCN1040", rm.HA("PT02", "PrimaryPTINF") + " " + rm.HA("PT02", "FiduciaryTrusteeNameF") + " ");
            rm.HP("EFN1100", "DEFN1100EIC", rm.HA("PT02", "EFN1100PARTF") + "-" + rm.HA("PT02", "EFN1100EICF"));
        }

        static void drawText(XGraphics gfx) { XSolidBrush bkg = new XSolidBrush(XColors.Black);
}
        // Function to install private font file into Windows OS.
        private static void InstallFontFile(PrivateFontCollection aPrivateFontCollection, string fontFile)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            byte[] fontDataArray = LoadFontFileData(assembly, fontFile);
            // The font bytes are copied into unmanaged memory, which must stay allocated while GDI
            // and the PrivateFontCollection use the font.
            IntPtr fontPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(fontDataArray.Length);
            System.Runtime.InteropServices.Marshal.Copy(fontDataArray, 0, fontPtr, fontDataArray.Length);
            uint dummy = 0;
            IntPtr retPtr = AddFontMemResourceEx(fontPtr, (uint)fontDataArray.Length, System.IntPtr.Zero, ref dummy);
            aPrivateFontCollection.AddMemoryFont(fontPtr, fontDataArray.Length);
            // The pointer is kept so drawText can free the buffer after the collection is
            // disposed.
            ocrFontPtr = fontPtr;
        }

        private static byte[] LoadFontFileData(Assembly assembly, String resourceName)
        {
            // Resource names are the assembly's simple name, a dot and the file name, e.g.
            // "Assembly.OCRAEXT.TTF".
            string resName = assembly.GetName().Name;
            resName += '.' + resourceName;
            Stream stream = assembly.GetManifestResourceStream(resName);
            // A missing resource stops printing with an exception, which btnPrint_Click reports
            // through its catch block.
            if (stream == null)
                throw new Exception(String.Format("Missing barcode font resource file {0}", resourceName));
            byte[] fontDataArray = new byte[stream.Length];
            stream.Read(fontDataArray, 0, (int)stream.Length);
            stream.Close();
            return fontDataArray;
        }

        private static bool IsFontInstalled(String fontName)
        {
            Font fontTest = new Font(fontName, 8);
            try
            {
                // GDI+ substitutes another family when the name is not found, so a matching Name
                // shows the font is present.
                return fontName.Equals(fontTest.Name, StringComparison.InvariantCultureIgnoreCase);
            }
            finally
            {
                if (fontTest != null)
                    ((IDisposable)fontTest).Dispose();
            }
        }

        // Draws the eFile reference number and confirmation number onto the printed page.
        static void drawText(PrintPageEventArgs e)
        {
            PrivateFontCollection pfc = new PrivateFontCollection();
            FontFamily ocrFamily;
            FontFamily[] families;
            // The OCR font is taken from the system when present; otherwise it is loaded from the
            // embedded file, and Courier New is used if the collection doesn't hold exactly one
            // family.
            if (!IsFontInstalled("OCR A Extended"))
            {
                InstallFontFile(pfc, "OCRAEXT.TTF");
                families = pfc.Families;
                if (families.Length == 1)
                    ocrFamily = families[0];
                else
                    ocrFamily = new FontFamily("Courier New");
            }
            else
            {
                ocrFamily = new FontFamily("OCR A Extended");
            }
            SolidBrush brush = new SolidBrush(Color.Black);
            Font font = new Font(ocrFamily, 10f, FontStyle.Regular, GraphicsUnit.Point, 204);
            // Called before the caller resets its scale transform, so both positions are in the
            // 850 x 1100 page space.
            e.Graphics.DrawString(EFN1100, font, brush, new PointF(187f, 820f));
            font.Dispose();
            font = new Font(new FontFamily("Arial"), 10f, FontStyle.Bold, GraphicsUnit.Point, 204);
            e.Graphics.DrawString(NSNumber, font, brush, new PointF(613f, 875f));
            ocrFamily.Dispose();
            pfc.Dispose();
            // Freed only after the collection is disposed, and zeroed so a later page loads and
            // frees its own copy.
            if (ocrFontPtr != IntPtr.Zero)
            {
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(ocrFontPtr);
                ocrFontPtr = IntPtr.Zero;
            }
        }

        // Print event handler that prints the Form by rendering it to the Graphics object passed in via the event args.
        private static void PrintPageEventHandler(object sender, PrintPageEventArgs e)
        {
            // PrintPageEventHandler runs once per page; form_index picks the form and decides
            // whether another page follows.
            PrintParams pp = new PrintParams(e);


            int page_width = 850;
            int page_height = 1100;
            e.HasMorePages = true;

            // Create the Graphical State Manager and blit the form gfx graphical state into it with its shapes and text
            string assy_res_path = ApplicationStorage.InstallDir + ars[form_index];
            // Each page loads its form from disk and renders it at 850 x 1100 units.
            GraphicalStateManager gsm_blit = new GraphicalStateManager(global::A.JRM.IY, -1, page_width, page_height, 0, assy_res_path, true);

            // Scale the printed output to fit the printer page based on its rendering resolution and its physical resolution
            // Without scaling some printer drivers just clip the output
            float wscale = pp.Width / (float)page_width;
            // Stretches the 850 x 1100 layout to the printable area, e.g. a width of 1700 gives a
            // horizontal scale of 2.0.
            float hscale = pp.Height / (float)page_height;
            e.Graphics.ScaleTransform(wscale, hscale);

            // Display the form text fields and graphic elements onto the print Graphics device.
            gsm_blit.Create();
            gsm_blit.Blit(e.Graphics, 0, 0);

            // Drawn after the form so the reference numbers sit on top of it.
            if (formType == FormType.NetFile)
                drawText(e);

            // Reset the scaling
            e.Graphics.ResetTransform();

            // Increment the form index to print next, and determine if we are done with printing
            form_index++;
            // With two forms, the first call leaves index 1 and asks for another page, and the
            // second leaves index 2 and stops.
            e.HasMorePages = form_index < ars.Length ? true : false;
        }
        #region Private PDF Functions

        private void printToFile(string filename)
        {
            // PDF page size in points, 612 x 792, so forms render at this size instead of the
            // printer path's 850 x 1100.
            int form_width = 612;
            int form_height = 792;

            bool bPrinter = !ApplicationStorage.UE();

            PdfDocument document = new PdfDocument();
            XGraphics xgfx = null;

            PdfPage page;
            string assy_res_path;
            // Create the Pdf document to attach the pages to
            foreach (string aForm in ars)
            {
                // Create a PDF page
                page = document.AddPage();
                // The previous page's graphics are released before a new XGraphics is opened for
                // the next page.
                if (xgfx != null)
                {
                    xgfx.Dispose();
                }

                // Get an XGraphics object for drawing on this page
                xgfx = XGraphics.FromPdfPage(page);

                assy_res_path = ApplicationStorage.InstallDir + aForm;
                GraphicalStateManager gsm_blit = new GraphicalStateManager(global::A.JRM.IY, -1, form_width, form_height, 0, assy_res_path, true);
                gsm_blit.Create();

                // Display the form text fields and graphic elements onto the print Graphics device.
                gsm_blit.Blit(xgfx, 0, 0);
                if (formType == FormType.NetFile)
                    drawText(xgfx);

            }

            // Releases the last page's graphics before Save writes the document to filename.
            xgfx.Dispose();
            // Write the document to a buffer
            document.Save(filename);
            // When ApplicationStorage.UE() is true the second message is shown instead of the
            // reminder, though the file is saved either way.
            DialogResult d = MessageBox.Show(bPrinter ? "Please print the pdf form that you just saved.  Remember, the submission email must contain a paper printed copy of the Form 8453-OL as well as the Form 8879-EFO that is printed if you print this return." : "Saving to pdf is disabled in ZenleRex demo version.  You must upgrade to the paid  version in order to print a pdf copy for your records.", "", MessageBoxButtons.OK);
        }
        #endregion

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Puts the EFN1100 values in place before either output path renders the forms.
            SetPrintInputs();

            bool bPrinter = !ApplicationStorage.UE();

            // Both output paths read the static state, so the cursor restarts at the first form
            // each time.
            form_index = 0;
            if (rbPrintToFile.Checked)
            {
                try
                {
                    // An existing file is deleted only after the user answers Yes; any other
                    // answer returns without writing.
                    if (File.Exists(txtFileName.Text))
                    {
                        // Ask for overwrite permission
                        if (MessageBox.Show(bPrinter ? "The file " + txtFileName.Text + " already exist.  Do you want to overwrite it?" : "The file " + txtFileName.Text + " already exist.\n\nDo you want to overwrite it?", "", MessageBoxButtons.YesNo) != DialogResult.Yes)
                            return;
                        else File.Delete(txtFileName.Text);
                    }
                    // Errors from deleting, rendering or saving land in the catch below and are
                    // passed to IS with the PrintingError code.
                    printToFile(txtFileName.Text);
                }
                catch (Exception err)
                {
                    global::A.JRM.IY.IS(global::A.RBY.Error, global::A.DBY.PrintingError, err.Message);
                }
                return;
            }

            // Each PrintPage event renders one form until PrintPageEventHandler clears
            // HasMorePages.
            PrintDocument pd = new PrintDocument();

            pd.PrintPage += new PrintPageEventHandler(PrintPageEventHandler);
            PrintDialog pdlg = new PrintDialog();
            pdlg.Document = pd;
            pdlg.UseEXDialog = true;
            bOverrideOptInCheck = true;
            DialogResult r = pdlg.ShowDialog(this);
            if (r == DialogResult.OK)
            {
                try
                {
                    // Copies the chosen printer onto the document before Print raises the page
                    // events.
                    pd.PrinterSettings.PrinterName = pdlg.PrinterSettings.PrinterName;
                    pd.Print();
                }
                catch (Exception ex)
                {
                    global::A.JRM.IY.IS(global::A.RBY.Error, global::A.DBY.PrintingError, ex.Message);
                }
            }
            pdlg.Dispose();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            saveFileDialog.Filter = "Pdf files (*.pdf)|*.pdf|All files (*.*)|*.*";
            saveFileDialog.FileName = txtFileName.Text;
            saveFileDialog.InitialDirectory = ApplicationStorage.NetFileSaveDir;
            // Cancelling leaves the current file name unchanged.
            if (saveFileDialog.ShowDialog(this) == DialogResult.Cancel)
                return;
            txtFileName.Text = saveFileDialog.FileName;
        }

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Generated code
        /// <summary>
        /// Starts with rbPrintCurrForm checked and the file box and Browse button disabled, the
        /// same state the radio handler sets when file output is off.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbData = new System.Windows.Forms.GroupBox();
            this.btnPrint = new ZenleRex.PrintEngine.NVGraphicalButton();
            this.btnBrowse = new ZenleRex.PrintEngine.NVGraphicalButton();
            this.rbPrintCurrForm = new System.Windows.Forms.RadioButton();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.rbPrintToFile = new System.Windows.Forms.RadioButton();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.pnlFields = new System.Windows.Forms.Panel();
            this.fbtnNextClose = new ZenleRex.PrintEngine.JFButton();
            this.gbData.SuspendLayout();
            this.pnlFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbData
            // 
            this.gbData.Controls.Add(this.btnPrint);
            this.gbData.Controls.Add(this.btnBrowse);
            this.gbData.Controls.Add(this.rbPrintCurrForm);
            this.gbData.Controls.Add(this.txtFileName);
            this.gbData.Controls.Add(this.rbPrintToFile);
            this.gbData.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gbData.Location = new System.Drawing.Point(5, 12);
            this.gbData.Name = "gbData";
            this.gbData.Size = new System.Drawing.Size(628, 123);
            this.gbData.TabIndex = 1;
            this.gbData.TabStop = false;
            this.gbData.Text = "Federal 1040 Forms";
            // 
            // btnPrint
            // 
            this.btnPrint.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnPrint.BorderColor = System.Drawing.Color.Black;
            this.btnPrint.HighlightColor = System.Drawing.Color.Red;
            this.btnPrint.TextColor = System.Drawing.Color.White;
            this.btnPrint.Location = new System.Drawing.Point(190, 86);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(206, 31);
            this.btnPrint.TabIndex = 8;
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnBrowse.Enabled = false;
            this.btnBrowse.BorderColor = System.Drawing.Color.Black;
            this.btnBrowse.HighlightColor = System.Drawing.Color.Red;
            this.btnBrowse.TextColor = System.Drawing.Color.White;
            this.btnBrowse.Location = new System.Drawing.Point(533, 58);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(89, 23);
            this.btnBrowse.TabIndex = 7;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // rbPrintCurrForm
            // 
            this.rbPrintCurrForm.AutoSize = true;
            this.rbPrintCurrForm.Checked = true;
            this.rbPrintCurrForm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbPrintCurrForm.Location = new System.Drawing.Point(6, 29);
            this.rbPrintCurrForm.Name = "rbPrintCurrForm";
            this.rbPrintCurrForm.Size = new System.Drawing.Size(112, 17);
            this.rbPrintCurrForm.TabIndex = 2;
            this.rbPrintCurrForm.TabStop = true;
            this.rbPrintCurrForm.Text = "Current form only";
            this.rbPrintCurrForm.UseVisualStyleBackColor = true;
            // 
            // txtFileName
            // 
            this.txtFileName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFileName.Enabled = false;
            this.txtFileName.Location = new System.Drawing.Point(117, 58);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(410, 20);
            this.txtFileName.TabIndex = 0;
            // 
            // rbPrintToFile
            // 
            this.rbPrintToFile.AutoSize = true;
            this.rbPrintToFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbPrintToFile.Location = new System.Drawing.Point(6, 58);
            this.rbPrintToFile.Name = "rbPrintToFile";
            this.rbPrintToFile.Size = new System.Drawing.Size(105, 17);
            this.rbPrintToFile.TabIndex = 1;
            this.rbPrintToFile.Text = "Inch File Name:";
            this.rbPrintToFile.UseVisualStyleBackColor = true;
            this.rbPrintToFile.CheckedChanged += new System.EventHandler(this.rbPrintCurrForm_CheckedChanged);
            // 
            // pnlFields
            // 
            this.pnlFields.AutoScroll = true;
            this.pnlFields.Controls.Add(this.gbData);
            this.pnlFields.Location = new System.Drawing.Point(2, 12);
            this.pnlFields.Name = "pnlFields";
            this.pnlFields.Size = new System.Drawing.Size(641, 152);
            this.pnlFields.TabIndex = 4;
            // 
            // fbtnNextClose
            // 
            this.fbtnNextClose.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.fbtnNextClose.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fbtnNextClose.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fbtnNextClose.Location = new System.Drawing.Point(0, 170);
            this.fbtnNextClose.Name = "fbtnNextClose";
            this.fbtnNextClose.Size = new System.Drawing.Size(648, 46);
            this.fbtnNextClose.TabIndex = 2;
            this.fbtnNextClose.NextCloseClick += new System.EventHandler(this.btnNextClose_Click);
            this.fbtnNextClose.CancelClick += new System.EventHandler(this.btnCancel_Click);
            // 
            // StudioFEDPrintDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(648, 216);
            this.Controls.Add(this.fbtnNextClose);
            this.Controls.Add(this.pnlFields);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "StudioFEDPrintDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Close and Navigate to the Print Form";
            this.gbData.ResumeLayout(false);
            this.gbData.PerformLayout();
            this.pnlFields.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

}
