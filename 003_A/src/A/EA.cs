/*
 * Runs a Windows Forms dialog that previews a form in an embedded browser and prints it either to
 * a PDF file through PdfSharp or to a physical printer. Preview and print first ask the user to
 * confirm a signature when one is present, then stop if validation returns errors, which are
 * written as HTML into the browser. OnPrintClicked fills the static page list (pageForms with row
 * offsets in pageOffsets) from three fixed pages plus note pages; SaveToPdf or the PrintPage
 * handler OnPrintPage then walks that list, the latter using currentPage as its cursor. The
 * constructor subscribes OnFormRendered to ERS.U, which draws a watermark on the graphics of
 * whichever output is selected, and OK or Cancel unsubscribes it.
 */
namespace A {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using System.Collections.Specialized;
	using ZenleRex.TaxEngine;
	using PdfSharp.Pdf;
	using PdfSharp.Drawing;
	using XFontStyle = PdfSharp.Drawing.XFontStyleEx;
	using System.Drawing.Printing;
	using System.Drawing.Imaging;

	/// <summary>
	/// Summary description for PrintForm.
	/// </summary>
	public class EA : System.Windows.Forms.Form {
		/// <summary>
		/// Set once the agreement help has been opened; together with agreeCheckBox it decides
		/// previewButton.Enabled in UpdatePreviewButton.
		/// </summary>
		private bool helpViewed = false;
		/// <summary>
		/// Static so the static DrawWatermark overloads can read it; OnPrintClicked sets it before
		/// each print job.
		/// </summary>
		private static bool showWatermark = false;
		/// <summary>
		/// Parallel to pageOffsets: entry i names the layout file for page i. Both are static
		/// because SaveToPdf, GetPageLabel and OnPrintPage are static.
		/// </summary>
		private static string[] pageForms;
		/// <summary>
		/// -1 for the three fixed pages, otherwise the first note line of that page, a multiple of
		/// 47.
		/// </summary>
		private static int[] pageOffsets;
		/// <summary>
		/// Index of the next page OnPrintPage renders; it persists between jobs, so OnPrintClicked
		/// resets it to 0.
		/// </summary>
		private static int currentPage;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private FR buttonBar;
        private System.Windows.Forms.GroupBox printGroupBox;
        private System.Windows.Forms.TextBox fileNameTextBox;
        private RadioButton browserRadioButton;
        private RadioButton pdfRadioButton;
        private GL browseButton;
        private GroupBox reviewGroupBox;
        private GL previewButton;
        private GL printButton;
        private GL browserPrintButton;
        private WebBrowser previewBrowser;
        private SaveFileDialog saveFileDialog;
        private Label signatureLabel;
        private Panel contentPanel;
        private CheckBox agreeCheckBox;
        private LinkLabel agreementLinkLabel;
        private TextBox signatureTextBox;

		/// <summary>
		/// Starts the error HTML that HasNoErrors writes into the preview browser; C closes it.
		/// </summary>
		public static String V = "<html>" + "<body bgcolor='white'>" + "<p><font size='6'>Do Not Print</font></p>" + "<font size='4'>Please make selections above. The form will then be generated.</font></font>" + "</body></html>";
		public static String C = "<html>" + "<body bgcolor='white'>" + "<p><font size='6'>Do Not Print</font></p>" + "<font size='4'>A problem has occurred which prevents the form from being generated.</font></font>" + "</body></html>";

		/// <summary>
		/// Builds a default PDF path, fills the signature box, localizes when French and hooks the
		/// render event.
		/// </summary>
		public EA() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			buttonBar.O = true;


			string firstPart = JRM.IY.HA(DO.M(26), DO.M(43)).ToString();
			string secondPart = JRM.IY.HA(DO.M(26), DO.M(65)).ToString();

			// Each part is cut to at most 8 characters, so "123456789" gives "12345678" and "Ab"
			// stays "Ab"; the joined name has at most 16 characters before the replacements.
			int firstLength = firstPart.Length > 8 ? 8 : firstPart.Length;
			int secondLength = secondPart.Length > 8 ? 8 : secondPart.Length;

			string fileName = firstPart.Substring(0, firstLength) + secondPart.Substring(0, secondLength);
			fileName = fileName.Replace(DO.M(62), DO.M(10009));
			fileName = fileName.Replace(DO.M(10012), DO.M(10009));

			// The name is upper-cased and placed under NetFileSaveDir with the suffix from
			// DO.M(10015).
			fileNameTextBox.Text = ZenleRex.TaxEngine.ApplicationStorage.NetFileSaveDir + fileName.ToUpper() + DO.M(10015);


			ShowSignatureWarnings();

			if (JRM.C == BLM.French) {
				LocalizeText();
			}


			// Removed again only in OnOkClicked and OnCancelClicked.
			ERS.U += OnFormRendered;
		}

		/// <summary>
		/// Display the signature block warnings
		/// </summary>
		private void ShowSignatureWarnings() {
			// A signature shorter than 4 characters counts as absent and gets a fixed notice;
			// otherwise the box shows signer and signature joined by localized text. Also rerun
			// after each successful preview.
			bool isFrench = (JRM.C == BLM.French);

			string signature = JRM.IY.GA(DO.M(4529), DO.M(4540));
			string signer = JRM.IY.GA(DO.M(4529), DO.M(4565));
			if (signature.Length < 4) {
				if (isFrench) {
					signatureLabel.Text = DO.M(4582);
				}
				signatureTextBox.Text = isFrench ? DO.M(4664) : DO.M(4635);
			}
			else {

				signatureTextBox.Text = (isFrench ? DO.M(4787) + signer + DO.M(4820) + signature : DO.M(4701) + signer + DO.M(4730) + signature);
			}
		}

		private void OnOkClicked(Object sender, EventArgs e) {
			// Unsubscribe before hiding so this form stops drawing watermarks on later renders.
			ERS.U -= OnFormRendered;

			this.DialogResult = DialogResult.OK;
			this.Hide();
		}

		private void OnCancelClicked(Object sender, EventArgs e) {
			ERS.U -= OnFormRendered;
			this.DialogResult = DialogResult.Cancel;
			this.Hide();
		}

		/// <summary>
		/// The file name box and Browse are usable only while PDF output is selected.
		/// </summary>
		private void OnPdfCheckedChanged(Object sender, EventArgs e) {
			if (pdfRadioButton.Checked) {
				fileNameTextBox.Enabled = true;
				this.browseButton.Enabled = true;
			}
			else {
				fileNameTextBox.Enabled = false;
				this.browseButton.Enabled = false;
			}
		}


		private static void DrawFooter(XGraphics graphics, string text, float size, System.Drawing.PointF location) {
			XSolidBrush brush = new XSolidBrush(XColors.Black);

			XFont font = new XFont(DO.M(2207), size, XFontStyle.Regular, new XPdfFontOptions(PdfFontEncoding.WinAnsi));

			graphics.DrawString(text, font, brush, location);
		}


		/// <summary>
		/// Renders every entry of pageForms at 600 by 792 onto its own PdfPage and saves the
		/// document; the array must already be filled by OnPrintClicked.
		/// </summary>
		private static void SaveToPdf(string pdfFileName) {
			int pageWidth = 600;
			int pageHeight = 792;

			bool isEnglish = (JRM.C == BLM.English);

			PdfDocument document = new PdfDocument();

			XGraphics graphics = null;

			int pageNumber = 1;
			foreach (string formFile in pageForms) {
				PdfPage page = document.AddPage();

				// The previous page's XGraphics is disposed before the next is created, and the
				// last one after the loop, before Save.
				if (graphics != null) {
					graphics.Dispose();
				}
				graphics = XGraphics.FromPdfPage(page);

				string formPath = ZenleRex.TaxEngine.ApplicationStorage.InstallDir + formFile;

				ORS renderer = new ORS(JRM.IY, -1, pageWidth, pageHeight, 0, formPath, true);
				renderer.FE();

				// ERS.M is true only around the BE call that draws the page.
				ERS.M = true;
				renderer.BE(graphics, 0, 0);
				ERS.M = false;

				// Footer near the bottom of the 792-unit page; pageNumber is 1-based and
				// post-incremented, giving 1, 2, 3.
				DrawFooter(graphics, GetPageLabel(pageNumber++), 9, new System.Drawing.PointF(280, 780));
			}

			graphics.Dispose();
			document.Save(pdfFileName);

			System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(isEnglish ? DO.M(4926) : DO.M(4875), DO.M(4977), MessageBoxButtons.OK);
		}

		/// <summary>
		/// Determines the number of pages required to display the indicated string
		/// </summary>
		private int CountNotePages(String field) {
			// Ceiling of lines / 47: 100 lines give 2 + 1 = 3 pages, 94 give exactly 2, 0 give 0.
			int pages = 0;
			int lines = JRM.IY.TP(field);
			pages = pages + lines / 47;

			if (lines % 47 != 0) {
				pages = pages + 1;
			}
			return pages;
		}

		/// <summary>
		/// Adds the specified note to the note array
		/// </summary>
		private void AddNote(ref int index, string noteNumber) {
			// Adds entries only when the flag field for this note equals 1, one per 47-line page,
			// at offsets 0, 47, 94 and so on. index is passed by ref so consecutive calls fill
			// consecutive slots; pageForms must already have room for them.
			string section = DO.M(4529);
			string flagField = DO.M(4996) + noteNumber + DO.M(4999);
			if (JRM.IY.NA(section, flagField) == 1) {
				string noteField = DO.M(5006) + noteNumber;
				int notePages = CountNotePages(noteField);
				int page = 0;
				for (page = 0; page < notePages; page++) {
					pageForms[index] = DO.M(5023) + noteNumber + DO.M(5080);
					pageOffsets[index] = page * 47;
					index = index + 1;
				}
			}
		}

		/// <summary>
		/// Formats the page number with the total, pageForms.Length, e.g. 2 and 5 for the second of
		/// five pages.
		/// </summary>
		private static string GetPageLabel(int pageNumber) {
			int pageCount = pageForms.Length;

			if (JRM.C == BLM.English) {
				return string.Format(DO.M(5089), pageNumber, pageCount);
			}
			else {
				return string.Format(DO.M(5120), pageNumber, pageCount);
			}
		}

        /// <summary>
        /// Callback that prints the W-2 to a PDF file or a printer
        /// </summary>
        private void OnPrintClicked(Object sender, EventArgs e) {
			// Order matters: signature confirmation, then validation, then page list, then output.
			if (UserDeclinedSignature()) {
				return;
			}



            bool isEnglish = (JRM.C == BLM.English);
			if (!HasNoErrors()) {
				return;
			}

			// The watermark is on whenever the signature string is not empty, unlike the
			// 4-character rule in ShowSignatureWarnings.
			showWatermark = !(JRM.IY.GA(DO.M(4529), DO.M(4540)).Length == 0);
			// Three fixed pages, plus the note pages of every note whose flag equals 1.
			int pageCount = 3;

			if (JRM.IY.NA(DO.M(4529), DO.M(5151)) == 1) {
				pageCount = pageCount + CountNotePages(DO.M(5162));
			}
			if (JRM.IY.NA(DO.M(4529), DO.M(5181)) == 1) {
				pageCount = pageCount + CountNotePages(DO.M(5192));
			}
			if (JRM.IY.NA(DO.M(4529), DO.M(5211)) == 1) {
				pageCount = pageCount + CountNotePages(DO.M(5222));
			}
			if (JRM.IY.NA(DO.M(4529), DO.M(5241)) == 1) {
				pageCount = pageCount + CountNotePages(DO.M(5252));
			}
			if (JRM.IY.NA(DO.M(4529), DO.M(5271)) == 1) {
				pageCount = pageCount + CountNotePages(DO.M(5282));
			}
			if (JRM.IY.NA(DO.M(4529), DO.M(5301)) == 1) {
				pageCount = pageCount + CountNotePages(DO.M(5312));
			}
			if (JRM.IY.NA(DO.M(4529), DO.M(5331)) == 1) {
				pageCount = pageCount + CountNotePages(DO.M(5342));
			}


			// Arrays are sized exactly to the count so that HasMorePages and the page labels use
			// the same total.
			pageForms = new string[pageCount];
			pageOffsets = new int[pageCount];

			pageForms[0] = DO.M(5361);
			pageOffsets[0] = -1;
			pageForms[1] = DO.M(5428);
			pageOffsets[1] = -1;
			pageForms[2] = DO.M(5495);
			pageOffsets[2] = -1;

			// Note pages follow the fixed pages, starting at slot 3.
			int index = 3;
			AddNote(ref index, DO.M(5562));
			AddNote(ref index, DO.M(5565));
			AddNote(ref index, DO.M(5568));
			AddNote(ref index, DO.M(5571));
			AddNote(ref index, DO.M(5574));
			AddNote(ref index, DO.M(5577));
			AddNote(ref index, DO.M(5580));

			// Reset so OnPrintPage starts at the first page on every job.
			currentPage = 0;
			if (pdfRadioButton.Checked) {
				try {
					// An existing file is replaced only after the user answers Yes; any other
					// answer stops the job.
					if (File.Exists(fileNameTextBox.Text)) {
						if (MessageBox.Show(isEnglish ? DO.M(5685) + fileNameTextBox.Text + DO.M(5696) : DO.M(5583) + fileNameTextBox.Text + DO.M(5606), DO.M(5781), MessageBoxButtons.YesNo) != DialogResult.Yes) {
							return;
						}
						File.Delete(fileNameTextBox.Text);
					}

					SaveToPdf(fileNameTextBox.Text);
				}
				catch (System.Exception ex) {
					JRM.IY.IS(RBY.E, DBY.FATAL, ex.Message);
				}
			}
			else {
				// The PrintDocument calls OnPrintPage once per page until HasMorePages is false.
				PrintDocument printDocument = new PrintDocument();
				printDocument.PrintPage += OnPrintPage;

				PrintDialog printDialog = new PrintDialog();
				printDialog.Document = printDocument;
				printDialog.UseEXDialog = true;

				if (printDialog.ShowDialog(this) == DialogResult.OK) {
					try {
						printDocument.PrinterSettings.PrinterName = printDialog.PrinterSettings.PrinterName;
						printDocument.Print();
					}
					catch (System.Exception ex) {
						JRM.IY.IS(RBY.E, DBY.FATAL, ex.Message);
					}
				}
				printDialog.Dispose();
			}
		}

		private static void DrawFooter(System.Drawing.Printing.PrintPageEventArgs args, string text, float size, System.Drawing.PointF location) {
			SolidBrush brush = new SolidBrush(Color.Black);

			Font font = new Font(new FontFamily(DO.M(2207)), size, FontStyle.Regular, GraphicsUnit.Point, 0xCC);

			args.Graphics.DrawString(text, font, brush, location);
		}

		/// <summary>
		/// Overload resolution picks the XGraphics version for args.R and the Graphics version for
		/// args.Q.
		/// </summary>
		private void OnFormRendered(MDS args) {
			if (pdfRadioButton.Checked) {
				DrawWatermark(args.R);
			}
			else {
				DrawWatermark(args.Q);
			}
		}

		/// <summary>
		/// PDF watermark
		/// </summary>
		private static void DrawWatermark(XGraphics graphics) {
			// Returns at once when no watermark is wanted for this job.
			if (!showWatermark) {
				return;
			}

			// Saves the graphics state so Restore at the end undoes the translate and the -50
			// degree rotation.
			XGraphicsState state = graphics.Save();
			PointF location = new PointF(0, 0);
			if (JRM.C == BLM.English) {
				graphics.TranslateTransform(50, 600);
			}
			else {
				graphics.TranslateTransform(-85, 650);
			}

			graphics.RotateTransform(-50);
			// The kind defaults to DO.M(5824); a flag equal to 1 selects DO.M(5890) whatever the
			// text; otherwise a text longer than 5 characters selects DO.M(5875).
			String watermarkKind = DO.M(5824);
			bool isMarked = (JRM.IY.NA(DO.M(4529), DO.M(5839)) == 1);
			String markText = JRM.IY.GA(DO.M(4529), DO.M(5858));

			if (!isMarked) {
				if (markText.Length > 5) {
					watermarkKind = DO.M(5875);
				}
			}
			if (isMarked) {
				watermarkKind = DO.M(5890);
			}

			String signer = JRM.IY.GA(DO.M(4529), DO.M(4565));

			XFont font = new XFont(DO.M(2207), 35, XFontStyle.Bold, new XPdfFontOptions(PdfFontEncoding.WinAnsi));

			XSolidBrush brush = new XSolidBrush(XColors.LightGray);

			if (JRM.C == BLM.English) {
				if (watermarkKind == DO.M(5824)) {
					location = new PointF(0, 90);
					graphics.DrawString(DO.M(5913), font, brush, location);
				}
				else if (watermarkKind == DO.M(5875)) {
					location = new PointF(0, 90);
					graphics.DrawString(DO.M(5976) + signer, font, brush, location);
				}
				else if (watermarkKind == DO.M(5890)) {
					// This kind uses a 30-point font and two lines in English, three otherwise.
					font = new XFont(DO.M(2207), 30, XFontStyle.Bold, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
					location = new PointF(0, 60);
					graphics.DrawString(DO.M(5999), font, brush, location);

					location = new PointF(0, 110);
					graphics.DrawString(signer + DO.M(6070), font, brush, location);
				}
			}
			else {
				if (watermarkKind == DO.M(5824)) {
					location = new PointF(0, 120);
					graphics.DrawString(DO.M(6115), font, brush, location);
				}
				else if (watermarkKind == DO.M(5875)) {
					location = new PointF(20, 90);
					graphics.DrawString(DO.M(6194) + signer, font, brush, location);
				}
				else if (watermarkKind == DO.M(5890)) {
					font = new XFont(DO.M(2207), 30, XFontStyle.Bold, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
					location = new PointF(30, 90);
					graphics.DrawString(DO.M(6217), font, brush, location);

					location = new PointF(30, 140);
					graphics.DrawString(DO.M(6290) + signer, font, brush, location);

					location = new PointF(30, 190);
					graphics.DrawString(DO.M(6313), font, brush, location);
				}
			}


			graphics.Restore();
		}


		/// <summary>
		/// Same selection and text as the XGraphics overload, with translate y offsets 200 units
		/// larger for the 1100-unit printer page.
		/// </summary>
		private static void DrawWatermark(Graphics graphics) {
			if (!showWatermark) {
				return;
			}

			PointF location = new PointF(0, 0);
			if (JRM.C == BLM.English) {
				graphics.TranslateTransform(50, 800);
			}
			else {
				graphics.TranslateTransform(-85, 850);
			}

			graphics.RotateTransform(-50);
			String watermarkKind = DO.M(5824);
			bool isMarked = (JRM.IY.NA(DO.M(4529), DO.M(5839)) == 1);
			String markText = JRM.IY.GA(DO.M(4529), DO.M(5858));

			if (!isMarked) {
				if (markText.Length > 5) {
					watermarkKind = DO.M(5875);
				}
			}
			if (isMarked) {
				watermarkKind = DO.M(5890);
			}

			String signer = JRM.IY.GA(DO.M(4529), DO.M(4565));

			Font font = new Font(new FontFamily(DO.M(2207)), 35, FontStyle.Bold, GraphicsUnit.Point);

			SolidBrush brush = new SolidBrush(Color.LightGray);

			if (JRM.C == BLM.English) {
				if (watermarkKind == DO.M(5824)) {
					location = new PointF(0, 90);
					graphics.DrawString(DO.M(5913), font, brush, location);
				}
				else if (watermarkKind == DO.M(5875)) {
					location = new PointF(0, 90);
					graphics.DrawString(DO.M(5976) + signer, font, brush, location);
				}
				else if (watermarkKind == DO.M(5890)) {
					font = new Font(new FontFamily(DO.M(2207)), 30, FontStyle.Bold, GraphicsUnit.Point);
					location = new PointF(0, 60);
					graphics.DrawString(DO.M(5999), font, brush, location);

					location = new PointF(0, 110);
					graphics.DrawString(signer + DO.M(6070), font, brush, location);
				}
			}
			else {
				if (watermarkKind == DO.M(5824)) {
					location = new PointF(0, 120);
					graphics.DrawString(DO.M(6115), font, brush, location);
				}
				else if (watermarkKind == DO.M(5875)) {
					location = new PointF(20, 90);
					graphics.DrawString(DO.M(6194) + signer, font, brush, location);
				}
				else if (watermarkKind == DO.M(5890)) {
					font = new Font(new FontFamily(DO.M(2207)), 30, FontStyle.Bold, GraphicsUnit.Point);
					location = new PointF(30, 90);
					graphics.DrawString(DO.M(6217), font, brush, location);

					location = new PointF(30, 140);
					graphics.DrawString(DO.M(6290) + signer, font, brush, location);

					location = new PointF(30, 190);
					graphics.DrawString(DO.M(6313), font, brush, location);
				}
			}

			font.Dispose();

			// ResetTransform clears every transform on the Graphics, not only the ones applied
			// here.
			graphics.ResetTransform();
		}

		/// <summary>
		/// Callback that prints the W-2 to physical printer
		/// </summary>
		private static void OnPrintPage(object sender, PrintPageEventArgs args) {
			// Lays out each page at 850 by 1100 and scales it to pageBounds: with pageBounds.R of
			// 800, scaleX is 800 / 850, about 0.941.
			YD pageBounds = new YD(args);
			int pageWidth = 850;
			int pageHeight = 1100;

			args.HasMorePages = true;

			string formPath = ZenleRex.TaxEngine.ApplicationStorage.InstallDir + pageForms[currentPage];

			// Unlike SaveToPdf, passes the page's own offset, so note pages start at their 47-line
			// block.
			ORS renderer = new ORS(JRM.IY, pageOffsets[currentPage], pageWidth, pageHeight, 0, formPath, true);

			float scaleX = pageBounds.R / 850f;
			float scaleY = pageBounds.D / 1100f;

			args.Graphics.ScaleTransform(scaleX, scaleY);
			renderer.FE();
			ERS.M = true;
			renderer.TE(args.Graphics, 0, 0);
			ERS.M = false;

			int bottom = pageBounds.D;
			// Footer 30 units above pageBounds.D, drawn with the scale still applied.
			DrawFooter(args, GetPageLabel(currentPage + 1), 9, new System.Drawing.PointF(350, bottom - 30));

			args.Graphics.ResetTransform();

			// With 5 entries, after the page at index 4 currentPage becomes 5 and HasMorePages
			// becomes false.
			currentPage = currentPage + 1;

			args.HasMorePages = (currentPage < pageOffsets.Length);
		}

		/// <summary>
		/// Dipslay messages for warnings
		/// </summary>
		private bool UserDeclinedSignature() {

			// Returns false, letting the caller go on, when the signature is shorter than 4
			// characters or the confirmation field equals DO.M(6381); otherwise asks, and any
			// answer but Yes returns true.
			string signature = JRM.IY.GA(DO.M(4529), DO.M(4540));
			string signer = JRM.IY.GA(DO.M(4529), DO.M(4565));
			string confirmed = JRM.IY.GA(DO.M(4529), DO.M(6370));

			if (signature.Length < 4 || confirmed.Equals(DO.M(6381))) {
				return false;
			}

			string message = "";
			string caption = "";
			if (JRM.C == BLM.French) {
				caption = DO.M(6388);
				message = message + DO.M(6417) + signer + DO.M(6514) + signature + DO.M(6593);
			}
			else {
				caption = DO.M(6622);
				message = message + DO.M(6655) + signer + DO.M(6752) + signature;
				message += DO.M(6815);
			}

			if (MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Callback that previews the W-2 in a web browser control
		/// </summary>
		private void OnPreviewClicked(Object sender, EventArgs e) {
			if (UserDeclinedSignature()) {
				return;
			}

			// Data from forms.VD() is turned into HTML by AN.PN and shown in the browser, which
			// enables browser printing.
			HRM taxReturn = JRM.IY;

			if (!HasNoErrors()) {
				return;
			}

			try {
				this.Cursor = Cursors.WaitCursor;
				OO forms = taxReturn.TE;

				string formData = forms.VD();

				string html = AN.PN(formData);


				this.previewBrowser.DocumentText = html.ToString();

				browserPrintButton.Enabled = true;
				ShowSignatureWarnings();
				this.Cursor = Cursors.Default;
			}
			catch (System.Exception ex) {
				// The cursor is restored on failure too, before the error message.
				this.Cursor = Cursors.Default;
				string message = DO.M(7101) + ex.Message;
				if (JRM.C == BLM.French) {
					message = DO.M(7257) + ex.Message;
				}
				DialogResult result = MessageBox.Show(message, DO.M(7437), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Shows a confirmation only when there are no errors; errors are written into the browser
		/// by HasNoErrors.
		/// </summary>
		private void OnVerifyClicked(Object sender, EventArgs e) {
			bool isEnglish = (JRM.C == BLM.English);
			if (HasNoErrors()) {
				DialogResult result = System.Windows.Forms.MessageBox.Show(this, isEnglish ? DO.M(7527) : DO.M(7456), DO.M(7586), MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Determine if the double is essentially zero (i.e., very close to zero).
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static bool IsNearlyZero(double value) {
			// Open interval: 0.0009 is true, 0.001 and -0.001 are false.
			return (value > -0.001 && value < 0.001);
		}

		/// <summary>
		/// Returns true with no side effect when JD gives no errors; otherwise writes each error
		/// into the preview browser as HTML and returns false.
		/// </summary>
		private bool HasNoErrors() {
			HRM taxReturn = JRM.IY;

			OO forms = taxReturn.TE;


			StringCollection errors = forms.JD();
			if (errors.Count == 0) {
				return true;
			}

			bool isEnglish = (JRM.C == BLM.English);


			string html = V;
			html += DO.M(7619) + (isEnglish ? DO.M(7846) : DO.M(7662)) + DO.M(8002);
			html += DO.M(8017);
			foreach (string error in errors) {
				html = html + DO.M(8034) + error + DO.M(8043);
			}
			html += DO.M(8054);
			html += C;

			previewBrowser.DocumentText = html;

			return false;
		}

		private void OnBrowseClicked(Object sender, EventArgs e) {
			saveFileDialog.Filter = DO.M(8073);
			saveFileDialog.FileName = fileNameTextBox.Text;
			saveFileDialog.InitialDirectory = ZenleRex.TaxEngine.ApplicationStorage.NetFileSaveDir;

			// Cancel keeps the current path.
			if (saveFileDialog.ShowDialog(this) == DialogResult.Cancel) {
				return;
			}
			fileNameTextBox.Text = saveFileDialog.FileName;
		}


		private void OnBrowserPrintClicked(Object sender, EventArgs e) {
			// Prints whatever the browser holds; the button is enabled only after a successful
			// preview.
			previewBrowser.Print();
		}

		/// <summary>
		/// With the agreement controls hidden, their handlers never run, so previewButton keeps its
		/// designer default Enabled state.
		/// </summary>
		private void OnFormLoad(object sender, EventArgs e) {
			this.previewButton.Location = new System.Drawing.Point(200, 50);

			this.agreementLinkLabel.Visible = false;
			this.agreeCheckBox.Visible = false;
		}

		private void OnPanelPaint(object sender, System.Windows.Forms.PaintEventArgs e) {

		}

		private void OnAgreementLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			String helpFile = DO.M(8100);
			if (JRM.C == BLM.French) {
				helpFile = DO.M(8181);
			}
			// Set before showing help so the UpdatePreviewButton call after it can enable Preview.
			helpViewed = true;
			Help.ShowHelp(this, helpFile);
			UpdatePreviewButton();
		}

		private void UpdatePreviewButton() {
			previewButton.Enabled = (agreeCheckBox.Checked && helpViewed);
		}

		private void OnAgreeCheckedChanged(object sender, EventArgs e) {
			UpdatePreviewButton();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.reviewGroupBox = new GroupBox();
			this.agreeCheckBox = new CheckBox();
			this.agreementLinkLabel = new LinkLabel();
			this.previewBrowser = new WebBrowser();
			this.printGroupBox = new GroupBox();
			this.browserRadioButton = new RadioButton();
			this.fileNameTextBox = new System.Windows.Forms.TextBox();
			this.pdfRadioButton = new RadioButton();
			this.saveFileDialog = new SaveFileDialog();
			this.signatureTextBox = new System.Windows.Forms.TextBox();
			this.signatureLabel = new System.Windows.Forms.Label();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.buttonBar = new A.FR();
			this.browserPrintButton = new A.GL();
			this.previewButton = new A.GL();
			this.printButton = new A.GL();
			this.browseButton = new A.GL();
			this.reviewGroupBox.SuspendLayout();
			this.printGroupBox.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// GroupBox1
			// 
			this.reviewGroupBox.Controls.Add(this.signatureLabel);
			this.reviewGroupBox.Controls.Add(this.signatureTextBox);
			this.reviewGroupBox.Controls.Add(this.agreeCheckBox);
			this.reviewGroupBox.Controls.Add(this.agreementLinkLabel);
			this.reviewGroupBox.Controls.Add(this.browserPrintButton);
			this.reviewGroupBox.Controls.Add(this.previewBrowser);
			this.reviewGroupBox.Controls.Add(this.previewButton);
			this.reviewGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.reviewGroupBox.Location = new System.Drawing.Point(3, 12);
			this.reviewGroupBox.Name = "GroupBox1";
			this.reviewGroupBox.Size = new System.Drawing.Size(628, 322);
			this.reviewGroupBox.TabIndex = 9;
			this.reviewGroupBox.TabStop = false;
			this.reviewGroupBox.Text = "3. Review / Print Government Copy D";
			// 
			// AE
			// 
			this.agreeCheckBox.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
			this.agreeCheckBox.Location = new System.Drawing.Point(6, 66);
			this.agreeCheckBox.Name = "AE";
			this.agreeCheckBox.Size = new System.Drawing.Size(392, 30);
			this.agreeCheckBox.TabIndex = 14;
			this.agreeCheckBox.Text = "I HAVE PROVIDED THIS FORM TO THE EMPLOYEE AND HAVE ADVISED HIM OR HER THAT THE IN" +
    "FORMATION SHOWN IS AN ESTIMATE AND IS NOT BEING FURNISHED TO THE INTERNAL REVENUE" +
    " SERVICE.";
			this.agreeCheckBox.UseVisualStyleBackColor = false;
			this.agreeCheckBox.CheckedChanged += new System.EventHandler(this.OnAgreeCheckedChanged);
			// 
			// SE
			// 
			this.agreementLinkLabel.AutoSize = true;
			this.agreementLinkLabel.Location = new System.Drawing.Point(6, 50);
			this.agreementLinkLabel.Name = "SE";
			this.agreementLinkLabel.Size = new System.Drawing.Size(354, 13);
			this.agreementLinkLabel.TabIndex = 13;
			this.agreementLinkLabel.TabStop = true;
			this.agreementLinkLabel.Text = "To print Forms, you agree to the following (click here to view and print forms):";
			this.agreementLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAgreementLinkClicked);
			// 
			// YE
			// 
			this.previewBrowser.Location = new System.Drawing.Point(6, 102);
			this.previewBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.previewBrowser.Name = "YE";
			this.previewBrowser.Size = new System.Drawing.Size(616, 183);
			this.previewBrowser.TabIndex = 11;
			// 
			// GroupBox4
			// 
			this.printGroupBox.Controls.Add(this.printButton);
			this.printGroupBox.Controls.Add(this.browseButton);
			this.printGroupBox.Controls.Add(this.browserRadioButton);
			this.printGroupBox.Controls.Add(this.fileNameTextBox);
			this.printGroupBox.Controls.Add(this.pdfRadioButton);
			this.printGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.printGroupBox.Location = new System.Drawing.Point(3, 340);
			this.printGroupBox.Name = "GroupBox4";
			this.printGroupBox.Size = new System.Drawing.Size(628, 123);
			this.printGroupBox.TabIndex = 1;
			this.printGroupBox.TabStop = false;
			this.printGroupBox.Text = "4. Print";
			// 
			// Option2
			// 
			this.browserRadioButton.AutoSize = true;
			this.browserRadioButton.Checked = true;
			this.browserRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browserRadioButton.Location = new System.Drawing.Point(6, 29);
			this.browserRadioButton.Name = "Option2";
			this.browserRadioButton.Size = new System.Drawing.Size(112, 17);
			this.browserRadioButton.TabIndex = 2;
			this.browserRadioButton.TabStop = true;
			this.browserRadioButton.Text = "Print with Browser.";
			this.browserRadioButton.UseVisualStyleBackColor = true;
			// 
			// L
			// 
			this.fileNameTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.fileNameTextBox.Enabled = false;
			this.fileNameTextBox.Location = new System.Drawing.Point(117, 58);
			this.fileNameTextBox.Name = "L";
			this.fileNameTextBox.Size = new System.Drawing.Size(410, 20);
			this.fileNameTextBox.TabIndex = 0;
			// 
			// Option1
			// 
			this.pdfRadioButton.AutoSize = true;
			this.pdfRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this.pdfRadioButton.Location = new System.Drawing.Point(6, 58);
			this.pdfRadioButton.Name = "Option1";
			this.pdfRadioButton.Size = new System.Drawing.Size(105, 17);
			this.pdfRadioButton.TabIndex = 1;
			this.pdfRadioButton.Text = "Print with PDF to";
			this.pdfRadioButton.UseVisualStyleBackColor = true;
			this.pdfRadioButton.CheckedChanged += new System.EventHandler(this.OnPdfCheckedChanged);
			// 
			// XE
			// 
			this.signatureTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.signatureTextBox.Location = new System.Drawing.Point(145, 20);
			this.signatureTextBox.Name = "XE";
			this.signatureTextBox.ReadOnly = true;
			this.signatureTextBox.Size = new System.Drawing.Size(477, 20);
			this.signatureTextBox.TabIndex = 15;
			// 
			// KE
			// 
			this.signatureLabel.AutoSize = true;
			this.signatureLabel.Location = new System.Drawing.Point(42, 23);
			this.signatureLabel.Name = "KE";
			this.signatureLabel.Size = new System.Drawing.Size(97, 13);
			this.signatureLabel.TabIndex = 16;
			this.signatureLabel.Text = "Third Party Designee";
			// 
			// VE
			// 
			this.contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.contentPanel.AutoScroll = true;
			this.contentPanel.Controls.Add(this.reviewGroupBox);
			this.contentPanel.Controls.Add(this.printGroupBox);
			this.contentPanel.Location = new System.Drawing.Point(3, 12);
			this.contentPanel.Name = "VE";
			this.contentPanel.Size = new System.Drawing.Size(641, 473);
			this.contentPanel.TabIndex = 4;
			// 
			// FR1
			// 
			this.buttonBar.BackColor = System.Drawing.Color.DeepSkyBlue;
			this.buttonBar.BorderStyle = BorderStyle.FixedSingle;
			this.buttonBar.Dock = DockStyle.Bottom;
			this.buttonBar.Location = new System.Drawing.Point(0, 492);
			this.buttonBar.Name = "FR1";
			this.buttonBar.Size = new System.Drawing.Size(648, 46);
			this.buttonBar.TabIndex = 2;
			this.buttonBar.Z += new System.EventHandler(this.OnOkClicked);
			this.buttonBar.B += new System.EventHandler(this.OnCancelClicked);
			// 
			// btClear
			// 
			this.browserPrintButton.XY = System.Drawing.Color.FromArgb(0, 64, 64);
			this.browserPrintButton.Enabled = false;
			this.browserPrintButton.KY = System.Drawing.Color.Black;
			this.browserPrintButton.TY = System.Drawing.Color.Red;
			this.browserPrintButton.VY = System.Drawing.Color.White;
			this.browserPrintButton.Location = new System.Drawing.Point(212, 291);
			this.browserPrintButton.Name = "btClear";
			this.browserPrintButton.Size = new System.Drawing.Size(161, 31);
			this.browserPrintButton.TabIndex = 12;
			this.browserPrintButton.Text = "Print";
			this.browserPrintButton.Click += new System.EventHandler(this.OnBrowserPrintClicked);
			// 
			// Button1
			// 
			this.previewButton.XY = System.Drawing.Color.FromArgb(0, 64, 64);
			this.previewButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.previewButton.KY = System.Drawing.Color.Black;
			this.previewButton.TY = System.Drawing.Color.Red;
			this.previewButton.VY = System.Drawing.Color.White;
			this.previewButton.Location = new System.Drawing.Point(426, 54);
			this.previewButton.Name = "Button1";
			this.previewButton.Size = new System.Drawing.Size(196, 42);
			this.previewButton.TabIndex = 8;
			this.previewButton.Text = "Preview";
			this.previewButton.Click += new System.EventHandler(this.OnPreviewClicked);
			// 
			// btClear
			// 
			this.printButton.XY = System.Drawing.Color.FromArgb(0, 64, 64);
			this.printButton.KY = System.Drawing.Color.Black;
			this.printButton.TY = System.Drawing.Color.Red;
			this.printButton.VY = System.Drawing.Color.White;
			this.printButton.Location = new System.Drawing.Point(190, 86);
			this.printButton.Name = "btClear";
			this.printButton.Size = new System.Drawing.Size(206, 31);
			this.printButton.TabIndex = 8;
			this.printButton.Text = "Print";
			this.printButton.Click += new System.EventHandler(this.OnPrintClicked);
			// 
			// btFile
			// 
			this.browseButton.XY = System.Drawing.Color.FromArgb(0, 64, 64);
			this.browseButton.Enabled = false;
			this.browseButton.KY = System.Drawing.Color.Black;
			this.browseButton.TY = System.Drawing.Color.Red;
			this.browseButton.VY = System.Drawing.Color.White;
			this.browseButton.Location = new System.Drawing.Point(533, 58);
			this.browseButton.Name = "btFile";
			this.browseButton.Size = new System.Drawing.Size(89, 23);
			this.browseButton.TabIndex = 7;
			this.browseButton.Text = "Browse";
			this.browseButton.Click += new System.EventHandler(this.OnBrowseClicked);
			// 
			// PrintForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(648, 538);
			this.Controls.Add(this.buttonBar);
			this.Controls.Add(this.contentPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "PrintForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Review / Print Form W-2";
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.reviewGroupBox.ResumeLayout(false);
			this.reviewGroupBox.PerformLayout();
			this.printGroupBox.ResumeLayout(false);
			this.printGroupBox.PerformLayout();
			this.contentPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion



		/// <summary>
		/// Called from the constructor only for French; overwrites the designer texts, giving both
		/// print buttons the same label.
		/// </summary>
		private void LocalizeText() {
			reviewGroupBox.Text = DO.M(9303);
			printGroupBox.Text = DO.M(9370);
			browserRadioButton.Text = DO.M(9427);
			pdfRadioButton.Text = DO.M(9472);
			previewButton.Text = DO.M(9513);
			browserPrintButton.Text = printButton.Text = DO.M(9528);
			browseButton.Text = DO.M(9545);
			this.Text = DO.M(9568);

			this.agreementLinkLabel.Text = DO.M(9623);
			this.agreeCheckBox.Text = DO.M(9789);
		}
	}
}
