/*
 * A modal Windows form that validates the fields of one authorization record and then delivers it
 * in one of three ways. It can print two pages, save the same two pages as a PDF, or serialize the
 * record into a batch request and post it to a web endpoint. Printing and saving draw a barcode
 * built by BarcodeText onto the second page. Submitting shows the parsed response as HTML and
 * stores the returned confirmation value. Static fields carry state between the click handlers and
 * the page and watermark callbacks. After a successful output, SaveTemplate writes a copy of the
 * record with its identifying fields cleared.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using PdfSharp.Drawing;
using XFontStyle = PdfSharp.Drawing.XFontStyleEx;
using PdfSharp.Pdf;
using ZenleRex;
using ZenleRex.TaxEngine;
using ZenleRex.T1013;
namespace A
{
	/// <summary>
	/// A form whose button handlers all run the same guard sequence: a resubmission prompt, then
	/// the UE check, then ValidateEntries. They then hand off to the PDF, print or HTTP paths
	/// below.
	/// </summary>
	public class HN : Form
	{
		/// <summary>
		/// Cache shared by every instance of the form. MessagesTable fills it on first access and
		/// it is never reset, so the embedded resource is read only once per process.
		/// </summary>
		private static DataTable messagesTable;

		/// <summary>
		/// Set to true just before each print job. PrintPageHandler reads it to decide which of the
		/// two pages the current callback renders, then clears it after page one.
		/// </summary>
		private static bool printingFirstPage;

		/// <summary>
		/// Static because the DrawWatermark overloads are static. PrintOrSaveClicked sets it before
		/// any drawing, according to whether a stored confirmation value is non-empty.
		/// </summary>
		private static bool showSubmittedWatermark;

		/// <summary>
		/// Assembled in stages by ShowSubmissionResult and AppendMessage, and only then assigned to
		/// the browser in one step.
		/// </summary>
		private string resultHtml;

		private IContainer components;

		private FR dialogButtons;

		private SplitContainer splitContainer1;

		private GroupBox groupBox1;

		private TextBox filePathTextBox;

		private Label label1;

		private RadioButton printRadioButton;

		private RadioButton saveToFileRadioButton;

		private GL browseButton;

		private GroupBox submitGroupBox;

		private GL submitButton;

		private GL printOrSaveButton;

		private GL validateButton;

		private GL printResultButton;

		private WebBrowser resultBrowser;

		private TextBox confirmationTextBox;

		private Label confirmationLabel;

		private SaveFileDialog saveFileDialog;

		/// <summary>
		/// Format string that SubmitClicked fills with the two PW.GY credential values and the
		/// serialized XML, in that order.
		/// </summary>
		private string requestTemplate = DO.M(568848);

		public HN()
		{
			// InitializeComponent must run first, because every line below writes to controls it
			// creates.
			this.InitializeComponent();
			this.dialogButtons.O = true;
			object value = JRM.IY.HA(DO.M(26), DO.M(43));
			object value2 = JRM.IY.HA(DO.M(26), DO.M(65));
			// Each of the two values contributes at most 8 characters, and the cap keeps Substring
			// in range for shorter values. For example, values of 10 and 2 characters contribute 8
			// and 2, giving a 10-character stem.
			int firstLength = (value.ToString().Length <= 8) ? value.ToString().Length : 8;
			int secondLength = (value2.ToString().Length <= 8) ? value2.ToString().Length : 8;
			string text = value.ToString().Substring(0, firstLength) + value2.ToString().Substring(0, secondLength);
			// Two different substrings are both replaced by the same third string before the stem
			// is upper-cased. The result becomes the default path inside NetFileSaveDir.
			text = text.Replace(DO.M(62), DO.M(10009));
			text = text.Replace(DO.M(10012), DO.M(10009));
			this.filePathTextBox.Text = ApplicationStorage.NetFileSaveDir + text.ToUpper() + DO.M(570058);
			if (JRM.C == BLM.On)
			{
				this.ApplyAlternateTexts();
			}
			// DrawWatermarkHandler is subscribed here once per form instance. It then decides per
			// call which drawing surface to use.
			ERS.U += this.DrawWatermarkHandler;
		}

		private void ApplyAlternateTexts()
		{
			this.submitGroupBox.Text = DO.M(559558);
			this.groupBox1.Text = DO.M(559625);
			this.printRadioButton.Text = DO.M(9427);
			this.saveToFileRadioButton.Text = DO.M(9472);
			this.label1.Text = DO.M(559682);
			this.validateButton.Text = DO.M(37931);
			this.submitButton.Text = DO.M(9513);
			this.printOrSaveButton.Text = DO.M(9528);
			this.browseButton.Text = DO.M(9545);
			this.Text = DO.M(559753);
		}

		/// <summary>
		/// Loaded lazily. The first access opens a manifest resource named after the executing
		/// assembly plus a suffix, reads it into a DataSet, and keeps a single named table. Later
		/// accesses return the cached table.
		/// </summary>
		private static DataTable MessagesTable
		{
			get
			{
				if (HN.messagesTable == null)
				{
					string name = Assembly.GetExecutingAssembly().GetName().Name;
					Assembly executingAssembly = Assembly.GetExecutingAssembly();
					Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(name + DO.M(559808));
					DataSet dataSet = new DataSet();
					dataSet.ReadXml(manifestResourceStream);
					HN.messagesTable = dataSet.Tables[DO.M(559863)];
				}
				return HN.messagesTable;
			}
		}

		/// <summary>
		/// With the save-to-file option selected it passes R, otherwise Q. Each argument goes to
		/// whichever DrawWatermark overload matches its type.
		/// </summary>
		private void DrawWatermarkHandler(MDS args)
		{
			if (this.saveToFileRadioButton.Checked)
			{
				HN.DrawWatermark(args.R);
			}
			else
			{
				HN.DrawWatermark(args.Q);
			}
		}

		/// <summary>
		/// Hide rather than Close keeps the instance alive, so the caller can read DialogResult and
		/// show the form again.
		/// </summary>
		private void OkClicked(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.OK;
			base.Hide();
		}

		private void CancelClicked(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Hide();
		}

		/// <summary>
		/// Wired to CheckedChanged of the save option. The path box and browse button are usable
		/// only while saving to file, matching their disabled initial state.
		/// </summary>
		private void OutputOptionChanged(object sender, EventArgs e)
		{
			if (this.saveToFileRadioButton.Checked)
			{
				this.filePathTextBox.Enabled = true;
				this.browseButton.Enabled = true;
			}
			else
			{
				this.filePathTextBox.Enabled = false;
				this.browseButton.Enabled = false;
			}
		}

		/// <summary>
		/// Builds a two-page PDF on 612 by 792 point pages, which is US Letter at 72 points per
		/// inch. Page one is the first form image; page two is the barcode followed by the second
		/// form image. It then writes the template copy and confirms to the user.
		/// </summary>
		private static void SavePdf(string fileName)
		{
			int pageWidth = 612;
			int pageHeight = 792;
			bool isDk = JRM.C == BLM.DK;
			string firstPageFile = ApplicationStorage.InstallDir + DO.M(559872);
			string secondPageFile = ApplicationStorage.InstallDir + DO.M(559939);
			ORS firstPage = new ORS(JRM.IY, -1, pageWidth, pageHeight, 0, firstPageFile, true);
			ORS secondPage = new ORS(JRM.IY, -1, pageWidth, pageHeight, 0, secondPageFile, true);
			// FE is called on each renderer before its BE draw; the second renderer gets its call
			// at the matching spot below.
			firstPage.FE();
			PdfDocument document = new PdfDocument();
			PdfPage page = document.AddPage();
			XGraphics graphics = XGraphics.FromPdfPage(page);
			// ERS.M is true only for the duration of each BE call and reset immediately
			// afterwards.
			ERS.M = true;
			firstPage.BE(graphics, 0, 0);
			ERS.M = false;
			// The first page's graphics are disposed before the second page is added and gets its
			// own XGraphics.
			graphics.Dispose();
			page = document.AddPage();
			graphics = XGraphics.FromPdfPage(page);
			secondPage.FE();
			MD pageContext = new MD(graphics, page);
			YD layout = new YD(pageContext);
			// Scale is the layout's D measure divided by 1100. For example, D = 792 gives 0.72,
			// and EM becomes (int)(880 × 0.72 × 1.1) = 696. The 0.78-based width in the
			// initializer is replaced at the next step before the barcode is drawn.
			float scale = layout.D / 1100f;
			int barcodeSize = 880;
			AP barcode = new AP
			{
				VM = 4,
				JY = 50,
				CY = 90,
				SM = AP.PP.XD,
				PM = 10,
				KM = 2,
				XM = 1,
				EM = (int)(barcodeSize * scale * 0.78),
				YM = 400 - layout.N,
				AM = HN.BarcodeText
			};
			// Save and Restore bracket the 0.9 scale so that it applies only to the barcode. The
			// form image drawn afterwards is not shrunk.
			pageContext.M.Save();
			pageContext.M.ScaleTransform(0.9f, 0.9f);
			MP renderer = new PD(pageContext.M);
			barcode.EM = (int)(barcodeSize * scale * 1.1);
			barcode.YM = 400 - layout.N;
			barcode.IM(renderer, true);
			pageContext.M.Restore();
			ERS.M = true;
			secondPage.BE(graphics, 0, 0);
			ERS.M = false;
			document.Save(fileName);
			HN.SaveTemplate();
			MessageBox.Show(isDk ? DO.M(4926) : DO.M(4875), DO.M(560006), MessageBoxButtons.OK);
		}

		/// <summary>
		/// Print and save share their preconditions. They stop if the user declines to resend, if
		/// UE reports true, or if validation fails; validation runs without the unsupported-fields
		/// warning. Errors from saving or printing are passed to IS instead of propagating.
		/// </summary>
		private void PrintOrSaveClicked(object sender, EventArgs e)
		{
			if (this.IsResubmissionDeclined())
			{
				return;
			}
			bool isDk = JRM.C == BLM.DK;
			if (ApplicationStorage.UE())
			{
				MessageBox.Show(this, isDk ? DO.M(33507) : DO.M(33388), DO.M(218774), MessageBoxButtons.OK);
				return;
			}
			if (!HN.ValidateEntries(false))
			{
				return;
			}
			// The watermark state must be fixed before any page is drawn, because both drawing
			// paths read it through the static field.
			HN.showSubmittedWatermark = JRM.IY.GA(DO.M(218774), DO.M(4540)).Length > 0;
			if (this.saveToFileRadioButton.Checked)
			{
				try
				{
					// An existing file is deleted only after the user answers Yes. Any other
					// answer leaves the file in place and saves nothing.
					if (File.Exists(this.filePathTextBox.Text))
					{
						if (MessageBox.Show(isDk ? (DO.M(5685) + this.filePathTextBox.Text + DO.M(5696)) : (DO.M(5583) + this.filePathTextBox.Text + DO.M(5606)), DO.M(560025), MessageBoxButtons.YesNo) != DialogResult.Yes)
						{
							return;
						}
						File.Delete(this.filePathTextBox.Text);
					}
					HN.SavePdf(this.filePathTextBox.Text);
				}
				catch (Exception ex)
				{
					JRM.IY.IS(RBY.KDK, DBY.CA, ex.Message);
				}
			}
			else
			{
				PrintDocument printDocument = new PrintDocument();
				printDocument.PrintPage += new PrintPageEventHandler(HN.PrintPageHandler);
				PrintDialog printDialog = new PrintDialog();
				printDialog.Document = printDocument;
				printDialog.UseEXDialog = true;
				// Reset before each dialog so that every print job starts at page one, even after
				// an earlier job was cancelled or failed.
				HN.printingFirstPage = true;
				if (printDialog.ShowDialog() == DialogResult.OK)
				{
					try
					{
						printDocument.PrinterSettings.PrinterName = printDialog.PrinterSettings.PrinterName;
						printDocument.Print();
					}
					catch (Exception ex2)
					{
						JRM.IY.IS(RBY.KDK, DBY.CA, ex2.Message);
					}
				}
				printDialog.Dispose();
				// The template copy is written whenever the print path reaches this point,
				// including when the print dialog was cancelled.
				HN.SaveTemplate();
			}
		}

		/// <summary>
		/// Draws two grey bold lines rotated 45 degrees upward, starting 50 units right and 800
		/// units down. The second line is offset by (10, 80) in the rotated coordinates.
		/// ResetTransform afterwards clears every transform on the graphics, including any the
		/// caller had set.
		/// </summary>
		private static void DrawWatermark(Graphics graphics)
		{
			if (HN.showSubmittedWatermark)
			{
				PointF p = new PointF(0f, 0f);
				graphics.TranslateTransform(50f, 800f);
				graphics.RotateTransform(-45f);
				Font font = new Font(new FontFamily(DO.M(2207)), 50f, FontStyle.Bold, GraphicsUnit.Point);
				SolidBrush brush = new SolidBrush(Color.LightGray);
				if (JRM.C == BLM.DK)
				{
					graphics.DrawString(DO.M(560068), font, brush, p);
					p = new PointF(10f, 80f);
					graphics.DrawString(DO.M(560119), font, brush, p);
				}
				else
				{
					graphics.DrawString(DO.M(560164), font, brush, p);
					p = new PointF(10f, 80f);
					graphics.DrawString(DO.M(560225), font, brush, p);
				}
				font.Dispose();
				graphics.ResetTransform();
			}
		}

		/// <summary>
		/// Same layout as the GDI+ overload, but with its origin at a y of 600 instead of 800. It
		/// uses Save and Restore, so the caller's transform survives.
		/// </summary>
		private static void DrawWatermark(XGraphics graphics)
		{
			if (HN.showSubmittedWatermark)
			{
				graphics.Save();
				PointF p = new PointF(0f, 0f);
				graphics.TranslateTransform(50.0, 600.0);
				graphics.RotateTransform(-45.0);
				XFont font = new XFont(DO.M(2207), 50.0, XFontStyle.Bold, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
				XSolidBrush brush = new XSolidBrush(XColors.LightGray);
				if (JRM.C == BLM.DK)
				{
					graphics.DrawString(DO.M(560068), font, brush, p);
					p = new PointF(10f, 80f);
					graphics.DrawString(DO.M(560119), font, brush, p);
				}
				else
				{
					graphics.DrawString(DO.M(560164), font, brush, p);
					p = new PointF(10f, 80f);
					graphics.DrawString(DO.M(560225), font, brush, p);
				}
				graphics.Restore();
			}
		}

		/// <summary>
		/// Runs once per printed page and relies on printingFirstPage. The first call renders page
		/// one and sets HasMorePages; the second draws the barcode and page two and ends the job.
		/// Both pages are laid out in an 850 by 1100 unit space and scaled to the printable area.
		/// </summary>
		private static void PrintPageHandler(object sender, PrintPageEventArgs e)
		{
			YD layout = new YD(e);
			int pageWidth = 850;
			int pageHeight = 1100;
			ORS pageRenderer = null;
			if (HN.printingFirstPage)
			{
				e.HasMorePages = true;
				string firstPageFile = ApplicationStorage.InstallDir + DO.M(559872);
				pageRenderer = new ORS(JRM.IY, -1, pageWidth, pageHeight, 0, firstPageFile, true);
				HN.printingFirstPage = false;
			}
			else
			{
				// With D = 1100 the scale is 1, so EM = (int)(780 × 1 × 0.78) = 608. YM is 390
				// minus the layout's N offset.
				float scale = layout.D / 1100f;
				int barcodeSize = 780;
				AP barcode = new AP
				{
					VM = 4,
					JY = 50,
					CY = 90,
					SM = AP.PP.XD,
					PM = 10,
					KM = 2,
					XM = 1,
					EM = (int)(barcodeSize * scale * 0.78),
					YM = 390 - layout.N,
					AM = HN.BarcodeText
				};
				if (e != null)
				{
					// The barcode gets its own 1.28 by 1.36 stretch. It is reset before the page
					// scale below is applied, so the two transforms do not compound.
					e.Graphics.ScaleTransform(1.28f, 1.36f);
					MP renderer = new PD(e.Graphics);
					barcode.IM(renderer, true);
					e.Graphics.ResetTransform();
				}
				string secondPageFile = ApplicationStorage.InstallDir + DO.M(559939);
				pageRenderer = new ORS(JRM.IY, -1, pageWidth, pageHeight, 0, secondPageFile, true);
				e.HasMorePages = false;
			}
			// Maps the 850 by 1100 design space onto the page. For example, R = 680 and D = 880
			// give 0.8 on both axes.
			float scaleX = layout.R / 850f;
			float scaleY = layout.D / 1100f;
			e.Graphics.ScaleTransform(scaleX, scaleY);
			pageRenderer.FE();
			ERS.M = true;
			pageRenderer.TE(e.Graphics, 0, 0);
			ERS.M = false;
			e.Graphics.ResetTransform();
		}

		/// <summary>
		/// Copies the record table, blanks six fields in its first row (one set to 0, the rest to
		/// empty), and writes the copy as XML. These include the confirmation and timestamp keys
		/// read by IsResubmissionDeclined, so the saved copy never looks already submitted. Any
		/// exception, such as an empty table, is caught and ignored, so output itself is not
		/// affected.
		/// </summary>
		private static void SaveTemplate()
		{
			try
			{
				DataTable dataTable = ((DataTable)JRM.IY.MP.T1013).Copy();
				if (dataTable != null)
				{
					dataTable.Rows[0][DO.M(19147)] = 0;
					dataTable.Rows[0][DO.M(219422)] = "";
					dataTable.Rows[0][DO.M(219452)] = "";
					dataTable.Rows[0][DO.M(560272)] = "";
					dataTable.Rows[0][DO.M(4540)] = "";
					dataTable.Rows[0][DO.M(4565)] = "";
					dataTable.WriteXml(ApplicationStorage.TaxFileSaveDir + DO.M(219493));
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns true when the caller should stop. Stored values shorter than 4 characters mean
		/// no earlier submission and return false without asking. Otherwise the user sees the
		/// stored time and confirmation value, and any answer except Yes returns true.
		/// </summary>
		private bool IsResubmissionDeclined()
		{
			string confirmationNumber = JRM.IY.GA(DO.M(218774), DO.M(4540));
			string submittedAt = JRM.IY.GA(DO.M(218774), DO.M(4565));
			if (confirmationNumber.Length < 4)
			{
				return false;
			}
			string text = "";
			string caption = "";
			if (JRM.C == BLM.On)
			{
				caption = DO.M(6388);
				text = string.Concat(new string[]
				{
					text,
					DO.M(560285),
					submittedAt,
					DO.M(6514),
					confirmationNumber,
					DO.M(6593)
				});
			}
			else
			{
				caption = DO.M(6622);
				text = string.Concat(new string[]
				{
					text,
					DO.M(560382),
					submittedAt,
					DO.M(6752),
					confirmationNumber
				});
				text += DO.M(560479);
			}
			return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes;
		}

		/// <summary>
		/// Builds a batch request holding exactly one form, fills it from the record's fields,
		/// serializes it, checks that it parses, posts it, and shows the reply. Sections with no
		/// usable data are set to null so the serializer leaves them out of the XML.
		/// </summary>
		private void SubmitClicked(object sender, EventArgs e)
		{
			if (this.IsResubmissionDeclined())
			{
				return;
			}
			if (ApplicationStorage.UE())
			{
				bool isDk = JRM.C == BLM.DK;
				MessageBox.Show(this, isDk ? DO.M(33507) : DO.M(33388), DO.M(218774), MessageBoxButtons.OK);
				return;
			}
			if (!HN.ValidateEntries(true))
			{
				return;
			}
			HRM engine = JRM.IY;
			ZenleRex.T1013.BatchRequestType batchRequestType = new ZenleRex.T1013.BatchRequestType();
			batchRequestType.BatchDetail = new BatchDetailType();
			batchRequestType.BatchDetail.FormNumber = DO.M(218774);
			batchRequestType.BatchDetail.FormVersion = HRM.A;
			batchRequestType.BatchDetail.SoftwareVendorCodeReleaseDate = new SoftwareVendorCodeReleaseDateType();
			batchRequestType.BatchDetail.SoftwareVendorCodeReleaseDate.ReleaseDate = new ZenleRex.T1013.FormDateType();
			batchRequestType.BatchDetail.SoftwareVendorCodeReleaseDate.ReleaseDate.FormDateDay = DO.M(165615);
			batchRequestType.BatchDetail.SoftwareVendorCodeReleaseDate.ReleaseDate.FormDateMonth = DO.M(123186);
			batchRequestType.BatchDetail.SoftwareVendorCodeReleaseDate.ReleaseDate.FormDateYear = DO.M(560655);
			batchRequestType.BatchDetail.SoftwareVendorCodeReleaseDate.SoftwareVendorCode = DO.M(560664);
			T1013FormType form = new T1013FormType();
			batchRequestType.BatchDetail.BatchFormCount = DO.M(5562);
			batchRequestType.BatchForms = new T1013FormType[]
			{
				form
			};
			string givenName = engine.GA(DO.M(26), DO.M(560673)).Trim();
			string surname = engine.GA(DO.M(26), DO.M(65)).Trim();
			form.TaxpayerSection = new ZenleRex.T1013.ClientType();
			form.TaxpayerSection.ClientID = engine.GA(DO.M(218774), DO.M(19147));
			form.TaxpayerSection.ClientName = new IndividualNameType();
			form.TaxpayerSection.ClientName.GivenName = new PersonNameType();
			form.TaxpayerSection.ClientName.GivenName.Value = givenName;
			form.TaxpayerSection.ClientName.Surname = new PersonNameType();
			form.TaxpayerSection.ClientName.Surname.Value = surname;
			form.PreparerSection = new PreparerType();
			form.PreparerSection.PreparerID = JRM.VE;
			string value = engine.GA(DO.M(218774), DO.M(19147));
			DateTime now = DateTime.Now;
			// Pads the day of the year on the left with the DO.M(2461) string until it is three
			// characters long. BarcodeText pads the same way, so both build their document numbers
			// from one pattern.
			string dayOfYear = now.DayOfYear.ToString();
			while (dayOfYear.Length != 3)
			{
				dayOfYear = DO.M(2461) + dayOfYear;
			}
			// The document number joins the client identifier, a formatted date part, the padded
			// day and a second formatted time part. Two submissions therefore differ unless they
			// share the same moment at the precision of those formats.
			form.PreparerSection.UniqueDocumentNumber = value + now.ToString(DO.M(560690)) + dayOfYear + now.ToString(DO.M(560699));
			form.PreparerSection.SoftwareVendorCode = DO.M(560664);
			form.AuthorizationSection = new AuthorizationRequestType();
			form.AuthorizationSection.RegisteredRepresentativeAuthorization = new RegisteredAuthorizationType();
			form.AuthorizationSection.RegisteredRepresentativeAuthorization.RegisteredRepresentative = new RegisteredRepresentativeType();
			// Becomes true if any of the three identifiers has its exact expected length: 7, 6
			// including the prefix added below, or 9. Values of any other length are silently left
			// out of the request.
			bool hasRepresentative = false;
			value = engine.GA(DO.M(218774), DO.M(219482));
			if (value.Length == 7)
			{
				hasRepresentative = true;
				form.AuthorizationSection.RegisteredRepresentativeAuthorization.RegisteredRepresentative.RepresentativeID = value;
			}
			// The prefix is added before the length test. ValidateEntries treats a combined length
			// of 1 as no entry, so only an entry that brings the total to 6 is sent.
			value = DO.M(16779) + engine.GA(DO.M(218774), DO.M(560718));
			if (value.Length == 6)
			{
				hasRepresentative = true;
				form.AuthorizationSection.RegisteredRepresentativeAuthorization.RegisteredRepresentative.GroupID = value;
			}
			value = engine.GA(DO.M(218774), DO.M(560727));
			if (value.Length == 9)
			{
				hasRepresentative = true;
				form.AuthorizationSection.RegisteredRepresentativeAuthorization.RegisteredRepresentative.BusinessNumber = value;
			}
			if (!hasRepresentative)
			{
				// With no identifier, the representative element is dropped, while the
				// authorization block may still carry a permission level.
				form.AuthorizationSection.RegisteredRepresentativeAuthorization.RegisteredRepresentative = null;
			}
			value = engine.GA(DO.M(218774), DO.M(560736));
			// The permission level is used only if it is one character long and equals one of two
			// accepted values. Without a valid level and without an identifier, the whole
			// authorization is removed.
			if (value.Length == 1 && (value.Equals(DO.M(5562)) || value.Equals(DO.M(5565))))
			{
				form.AuthorizationSection.RegisteredRepresentativeAuthorization.AuthorizationLevelOfPermission = value;
			}
			else if (!hasRepresentative)
			{
				form.AuthorizationSection.RegisteredRepresentativeAuthorization = null;
			}
			value = engine.GA(DO.M(218774), DO.M(560751));
			// The eight characters are sliced as year, month, day. For example, 12345678 gives
			// year 1234, month 56 and day 78. Without a valid date and with no authorization left,
			// the entire section is removed.
			if (value.Length == 8)
			{
				form.AuthorizationSection.AuthorizationExpiryDate = new ZenleRex.T1013.FormDateType();
				form.AuthorizationSection.AuthorizationExpiryDate.FormDateDay = value.Substring(6, 2);
				form.AuthorizationSection.AuthorizationExpiryDate.FormDateMonth = value.Substring(4, 2);
				form.AuthorizationSection.AuthorizationExpiryDate.FormDateYear = value.Substring(0, 4);
			}
			else if (form.AuthorizationSection.RegisteredRepresentativeAuthorization == null)
			{
				form.AuthorizationSection = null;
			}
			// A cancel section exists only if at least one of the two cancel flags is set. Each
			// flag then fills its own part of the section independently.
			if (engine.ZY(DO.M(218774), DO.M(560764)) || engine.ZY(DO.M(218774), DO.M(560771)))
			{
				form.CancelSection = new ZenleRex.T1013.CancelRequestType();
				if (engine.ZY(DO.M(218774), DO.M(560764)))
				{
					form.CancelSection.CancelAll = DO.M(5562);
				}
				if (engine.ZY(DO.M(218774), DO.M(560771)))
				{
					form.CancelSection.CancelSpecific = new CancelSpecificDetailsType();
					form.CancelSection.CancelSpecific.CancelSpecificCheck = DO.M(5562);
					form.CancelSection.CancelSpecific.CancelRepresentativeName = new CancelRepresentativeNameType();
					string cancelGivenName = engine.GA(DO.M(218774), DO.M(560778));
					string cancelSurname = engine.GA(DO.M(218774), DO.M(563726));
					// A name is sent only when both parts are present. One part alone adds nothing
					// to the request, although ValidateEntries reports that case.
					if (cancelGivenName.Length > 0 && cancelSurname.Length > 0)
					{
						form.CancelSection.CancelSpecific.CancelRepresentativeName.ClientName = new IndividualNameType();
						form.CancelSection.CancelSpecific.CancelRepresentativeName.ClientName.GivenName = new PersonNameType();
						form.CancelSection.CancelSpecific.CancelRepresentativeName.ClientName.Surname = new PersonNameType();
						form.CancelSection.CancelSpecific.CancelRepresentativeName.ClientName.GivenName.Value = cancelGivenName;
						form.CancelSection.CancelSpecific.CancelRepresentativeName.ClientName.Surname.Value = cancelSurname;
					}
					string cancelBusinessName = engine.GA(DO.M(218774), DO.M(560793));
					if (cancelBusinessName.Length > 0)
					{
						form.CancelSection.CancelSpecific.CancelRepresentativeName.BusinessName = new FirmNameType();
						form.CancelSection.CancelSpecific.CancelRepresentativeName.BusinessName.Value = cancelBusinessName;
					}
					string cancelRepresentativeId = engine.GA(DO.M(218774), DO.M(560808));
					string cancelGroupId = engine.GA(DO.M(218774), DO.M(560819));
					string cancelBusinessNumber = engine.GA(DO.M(218774), DO.M(560828));
					// Cancel identifiers are copied whenever they are non-empty. Their length
					// rules are enforced only in ValidateEntries.
					if (cancelRepresentativeId.Length > 0 || cancelGroupId.Length > 0 || cancelBusinessNumber.Length > 0)
					{
						form.CancelSection.CancelSpecific.CancelRepresentative = new RegisteredRepresentativeType();
						if (cancelBusinessNumber.Length > 0)
						{
							form.CancelSection.CancelSpecific.CancelRepresentative.BusinessNumber = cancelBusinessNumber;
						}
						if (cancelGroupId.Length > 0)
						{
							form.CancelSection.CancelSpecific.CancelRepresentative.GroupID = cancelGroupId;
						}
						if (cancelRepresentativeId.Length > 0)
						{
							form.CancelSection.CancelSpecific.CancelRepresentative.RepresentativeID = cancelRepresentativeId;
						}
					}
				}
			}
			form.SignatureSection = new SignatureDetailsType();
			if (engine.ZY(DO.M(218774), DO.M(560837)))
			{
				form.SignatureSection.LegalRepresentativeSignature = DO.M(5562);
			}
			else
			{
				form.SignatureSection.LegalRepresentativeSignature = DO.M(2461);
			}
			value = engine.GA(DO.M(218774), DO.M(560272));
			if (value.Length == 8)
			{
				form.SignatureSection.SignatureDate = new ZenleRex.T1013.FormDateType();
				form.SignatureSection.SignatureDate.FormDateDay = value.Substring(6, 2);
				form.SignatureSection.SignatureDate.FormDateMonth = value.Substring(4, 2);
				form.SignatureSection.SignatureDate.FormDateYear = value.Substring(0, 4);
			}
			form.SignatureSection.PrintedName = new FirmNameType();
			value = engine.GA(DO.M(218774), DO.M(560848)).Trim();
			form.SignatureSection.PrintedName.Value = value;
			string encodingName = DO.M(560861);
			string xml = HN.FE(batchRequestType, Encoding.GetEncoding(encodingName));
			try
			{
				// Parses the XML only as a well-formedness check and discards the result. The
				// wrapped exception is thrown outside the try below, so it leaves the click
				// handler without the message box.
				HN.MY(xml);
			}
			catch (Exception ex)
			{
				throw new Exception(DO.M(404016) + ex.Message);
			}
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// SaveTemplate runs only after the post succeeded and the reply parsed, so a
				// failed submission leaves the previous template file untouched. The cursor is
				// restored on both paths.
				string request = string.Format(this.requestTemplate, PW.GY.S, PW.GY.V, xml);
				string url = DO.M(560872);
				this.ShowSubmissionResult(this.PostRequest(url, request));
				HN.SaveTemplate();
				this.Cursor = Cursors.Default;
			}
			catch (Exception ex2)
			{
				this.Cursor = Cursors.Default;
				string message = DO.M(561004) + ex2.Message;
				if (JRM.C == BLM.On)
				{
					message = DO.M(561178) + ex2.Message;
				}
				MessageBox.Show(message, DO.M(535278), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Serializes any object with two fixed namespace prefixes through a YDM writer set to
		/// 8-space indentation, then decodes the bytes with the same encoding. It then makes three
		/// plain-text replacements on the result, one of which deletes its match. The stream is
		/// read back through BaseStream of the writer.
		/// </summary>
		public static string FE(object U, Encoding M)
		{
			XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
			namespaces.Add(DO.M(561386), DO.M(561395));
			namespaces.Add(DO.M(533517), DO.M(533524));
			MemoryStream memoryStream = new MemoryStream();
			XmlSerializer serializer = new XmlSerializer(U.GetType());
			YDM writer = new YDM(memoryStream, M);
			((XmlTextWriter)writer).Formatting = Formatting.Indented;
			((XmlTextWriter)writer).Indentation = 8;
			serializer.Serialize(writer, U, namespaces);
			memoryStream = (MemoryStream)((XmlTextWriter)writer).BaseStream;
			string text = M.GetString(memoryStream.ToArray());
			text = text.Replace(DO.M(561478), DO.M(561515));
			text = text.Replace(DO.M(561705), "");
			text = text.Replace(DO.M(561782), DO.M(562192));
			return text;
		}

		/// <summary>
		/// With XmlResolver set to null, the parser does not resolve external resources named in
		/// the response. Success requires the first node of one tag to equal a fixed value. Only
		/// then is the confirmation read from a second tag, written into the record with the
		/// current time, and persisted through GM.
		/// </summary>
		private void ShowSubmissionResult(string response)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(response);
			bool isDk = JRM.C == BLM.DK;
			XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName(DO.M(562604));
			string confirmationNumber = "";
			string statusCode = DO.M(562653);
			if (elementsByTagName != null && elementsByTagName.Count > 0 && elementsByTagName[0].InnerText.Equals(DO.M(5562)))
			{
				elementsByTagName = xmlDocument.GetElementsByTagName(DO.M(562662));
				if (elementsByTagName != null && elementsByTagName.Count > 0)
				{
					confirmationNumber = elementsByTagName[0].InnerText;
					this.confirmationTextBox.Text = confirmationNumber;
					statusCode = DO.M(562711);
					JRM.IY.HP(DO.M(218774), DO.M(4540), confirmationNumber);
					DateTime now = DateTime.Now;
					string submittedAt = now.ToShortDateString() + DO.M(62) + now.ToShortTimeString();
					JRM.IY.HP(DO.M(218774), DO.M(4565), submittedAt);
					JRM.IY.GM();
				}
			}
			else
			{
				this.confirmationTextBox.Text = DO.M(529233);
			}
			// Message selection goes in order: every node of the message tag, else the status code
			// once a confirmation exists, else a plain confirmation line, else the raw response.
			// Everything is wrapped between NG.U and NG.M.
			this.resultHtml = NG.U;
			elementsByTagName = xmlDocument.GetElementsByTagName(DO.M(562720));
			if (elementsByTagName != null && elementsByTagName.Count > 0)
			{
				foreach (XmlNode xmlNode in elementsByTagName)
				{
					this.AppendMessage(isDk, xmlNode.InnerText, confirmationNumber);
				}
			}
			else if (confirmationNumber.Length > 0 && statusCode.Length > 0)
			{
				this.AppendMessage(isDk, statusCode, confirmationNumber);
			}
			else if (confirmationNumber.Length > 0)
			{
				this.resultHtml += string.Format(DO.M(562757), isDk ? DO.M(562893) : DO.M(562800));
				this.resultHtml += string.Format(DO.M(562970), confirmationNumber);
			}
			else
			{
				this.resultHtml += response;
			}
			this.resultHtml += NG.M;
			this.resultBrowser.DocumentText = this.resultHtml;
		}

		/// <summary>
		/// Looks up the code in the messages table. Single quotes are doubled so the code stays a
		/// literal inside the Select filter expression. Only the first matching row is used, and an
		/// unknown code adds nothing. One code gets the confirmation value substituted into its
		/// text through string.Format.
		/// </summary>
		private void AppendMessage(bool isDk, string code, string confirmationNumber)
		{
			DataTable table = HN.MessagesTable;
			DataRow[] array = table.Select(DO.M(563051) + code.Replace("'", "''") + DO.M(15908));
			if (array.Length >= 1)
			{
				string text = isDk ? ((string)array[0][DO.M(563065)]) : ((string)array[0][DO.M(563060)]);
				this.resultHtml += string.Format(DO.M(563070), code);
				if (code.Equals(DO.M(562711)))
				{
					text = string.Format(text, confirmationNumber);
				}
				this.resultHtml += string.Format(DO.M(562757), text);
			}
		}

		private string PostRequest(string url, string body)
		{
			string result;
			// Locking the form instance allows only one post from this form at a time. The
			// protocol setting is process-wide and is rewritten before every request.
			lock (this)
			{
				if (JRM.GE())
				{
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				}
				else
				{
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
				}
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
				UTF8Encoding uTF8Encoding = new UTF8Encoding();
				byte[] bytes = uTF8Encoding.GetBytes(body);
				req.Method = DO.M(531464);
				req.ContentType = DO.M(531473);
				req.Headers.Add(DO.M(531520), DO.M(563141));
				req.AllowAutoRedirect = true;
				req.ContentLength = (long)bytes.Length;
				req.Credentials = new NetworkCredential(PW.GY.S, PW.GY.V);
				Stream requestStream = req.GetRequestStream();
				requestStream.Write(bytes, 0, bytes.Length);
				requestStream.Close();
				HttpWebResponse response = (HttpWebResponse)req.GetResponse();
				Stream responseStream = response.GetResponseStream();
				// The buffer defaults to 8192 bytes and grows to the declared length, capped at
				// 65536. A length of 20000 gives 20000, a length of 100000 gives 65536, and an
				// unknown length of -1 keeps 8192.
				int count = (int)response.ContentLength;
				int bufferSize = 8192;
				if (count > bufferSize)
				{
					bufferSize = ((count <= 65536) ? count : 65536);
				}
				byte[] buffer = new byte[bufferSize];
				StringBuilder stringBuilder = new StringBuilder(bufferSize);
				while ((count = responseStream.Read(buffer, 0, buffer.Length)) != 0)
				{
					stringBuilder.Append(Encoding.UTF8.GetString(buffer, 0, count));
				}
				response.Close();
				result = stringBuilder.ToString();
			}
			return result;
		}

		/// <summary>
		/// Turns the string into UTF-8 bytes and loads them with external resolution disabled. A
		/// malformed document throws from Load.
		/// </summary>
		protected static XmlDocument MY(string U)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(U);
			MemoryStream stream = new MemoryStream(bytes);
			stream.Flush();
			stream.Position = 0L;
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(stream);
			return xmlDocument;
		}

		private void ValidateClicked(object sender, EventArgs e)
		{
			bool isDk = JRM.C == BLM.DK;
			// Passing true makes this the strictest check, including the unsupported-fields
			// warning. The success message appears only when no message was collected.
			if (HN.ValidateEntries(true))
			{
				MessageBox.Show(this, isDk ? DO.M(563231) : DO.M(563160), DO.M(563290), MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Rebuilt on every access from the current record and the current time, so the print and
		/// PDF barcodes carry a fresh timestamp. Each field is a tag, a value and the DO.M(3354)
		/// terminator, appended in a fixed order. Fields are included under the same length rules
		/// as the submission; names are cleaned and cut to 30 characters, business names to 60.
		/// </summary>
		private static string BarcodeText
		{
			get
			{
				HRM engine = JRM.IY;
				string text = DO.M(563323);
				string text2 = engine.GA(DO.M(218774), DO.M(19147));
				DateTime now = DateTime.Now;
				string dayOfYear = now.DayOfYear.ToString();
				while (dayOfYear.Length != 3)
				{
					dayOfYear = DO.M(2461) + dayOfYear;
				}
				text = string.Concat(new string[]
				{
					text,
					DO.M(563338),
					text2,
					now.ToString(DO.M(560690)),
					dayOfYear,
					now.ToString(DO.M(560699)),
					DO.M(3354)
				});
				text2 = engine.GA(DO.M(26), DO.M(560673));
				text = text + DO.M(563345) + HN.Truncate(HN.RemoveNameCharacters(text2), 30) + DO.M(3354);
				text2 = engine.GA(DO.M(26), DO.M(65));
				text = text + DO.M(563352) + HN.Truncate(HN.RemoveNameCharacters(text2), 30) + DO.M(3354);
				text2 = engine.GA(DO.M(218774), DO.M(19147));
				text = text + DO.M(563359) + text2 + DO.M(3354);
				text2 = engine.GA(DO.M(218774), DO.M(219482));
				if (text2.Length == 7)
				{
					text = text + DO.M(563390) + text2 + DO.M(3354);
				}
				text2 = DO.M(16779) + engine.GA(DO.M(218774), DO.M(560718));
				if (text2.Length == 6)
				{
					text = text + DO.M(563397) + text2 + DO.M(3354);
				}
				text2 = engine.GA(DO.M(218774), DO.M(560727));
				if (text2.Length == 9)
				{
					text = text + DO.M(563404) + text2 + DO.M(3354);
				}
				text2 = engine.GA(DO.M(218774), DO.M(560736));
				if (text2.Length == 1 && (text2.Equals(DO.M(5562)) || text2.Equals(DO.M(5565))))
				{
					text = text + DO.M(563411) + text2 + DO.M(3354);
				}
				text2 = engine.GA(DO.M(218774), DO.M(563418));
				if (text2.Length != 0)
				{
					text = text + DO.M(563433) + HN.Truncate(HN.RemoveNameCharacters(text2), 30) + DO.M(3354);
				}
				text2 = engine.GA(DO.M(218774), DO.M(563440));
				if (text2.Length != 0)
				{
					text = text + DO.M(563455) + HN.Truncate(HN.RemoveNameCharacters(text2), 30) + DO.M(3354);
				}
				text2 = engine.GA(DO.M(218774), DO.M(563462));
				if (text2.Length != 0)
				{
					text = text + DO.M(563479) + HN.Truncate(text2, 60) + DO.M(3354);
				}
				text2 = engine.GA(DO.M(218774), DO.M(563486));
				if (text2.Length != 0)
				{
					text = text + DO.M(563501) + HN.Truncate(HN.RemoveNameCharacters(text2), 30) + DO.M(3354);
				}
				text2 = engine.GA(DO.M(218774), DO.M(563508));
				if (text2.Length != 0)
				{
					text = text + DO.M(563523) + HN.Truncate(HN.RemoveNameCharacters(text2), 30) + DO.M(3354);
				}
				text2 = engine.GA(DO.M(218774), DO.M(563530));
				if (text2.Length != 0)
				{
					text = text + DO.M(563545) + HN.Truncate(HN.RemoveBusinessNameCharacters(text2), 60) + DO.M(3354);
				}
				// Four separator strings are removed first. The value is included only if exactly
				// 10 characters remain, and the field that follows is included only alongside it.
				text2 = engine.GA(DO.M(218774), DO.M(563552)).Replace(DO.M(10012), "").Replace(DO.M(141212), "").Replace(DO.M(17261), "").Replace(DO.M(62), "");
				if (text2.Length == 10)
				{
					text = text + DO.M(563561) + text2 + DO.M(3354);
					text2 = engine.GA(DO.M(218774), DO.M(563568));
					if (text2.Length == 6)
					{
						text = text + DO.M(563579) + HN.Truncate(text2, 6) + DO.M(3354);
					}
				}
				text2 = engine.GA(DO.M(218774), DO.M(563586)).Replace(DO.M(10012), "").Replace(DO.M(141212), "").Replace(DO.M(17261), "").Replace(DO.M(62), "");
				if (text2.Length == 10)
				{
					text = text + DO.M(563597) + text2 + DO.M(3354);
				}
				// Because of the else, only the first flag is considered when both are set.
				if (engine.ZY(DO.M(218774), DO.M(563604)))
				{
					text += DO.M(563611);
					text2 = engine.GA(DO.M(218774), DO.M(563622));
					if (text2.Length == 1)
					{
						text = text + DO.M(563637) + text2 + DO.M(3354);
					}
				}
				else if (engine.ZY(DO.M(218774), DO.M(563644)))
				{
					text += DO.M(563651);
					int lineNumber = 1;
					for (int i = 1; i <= 10; i++)
					{
						string year = engine.GA(DO.M(218774), DO.M(563662) + i);
						string level = engine.GA(DO.M(218774), DO.M(563669) + i);
						if (year.Length == 4 && (level.Equals(DO.M(5562)) || level.Equals(DO.M(5565))))
						{
							text = string.Concat(new object[]
							{
								text,
								DO.M(563676),
								year,
								DO.M(120554),
								lineNumber,
								DO.M(3354)
							});
							text = string.Concat(new object[]
							{
								text,
								DO.M(563683),
								level,
								DO.M(120554),
								lineNumber,
								DO.M(3354)
							});
							lineNumber++;
						}
					}
				}
				text2 = engine.GA(DO.M(218774), DO.M(560751));
				if (text2.Length == 8)
				{
					text = text + DO.M(563690) + text2 + DO.M(3354);
				}
				if (engine.ZY(DO.M(218774), DO.M(560764)))
				{
					text += DO.M(563697);
				}
				if (engine.ZY(DO.M(218774), DO.M(560771)))
				{
					text += DO.M(563708);
					text2 = engine.GA(DO.M(218774), DO.M(560778));
					if (text2.Length != 0)
					{
						text = text + DO.M(563719) + HN.Truncate(HN.RemoveNameCharacters(text2), 30) + DO.M(3354);
					}
					text2 = engine.GA(DO.M(218774), DO.M(563726));
					if (text2.Length != 0)
					{
						text = text + DO.M(563741) + HN.Truncate(HN.RemoveNameCharacters(text2), 30) + DO.M(3354);
					}
					text2 = engine.GA(DO.M(218774), DO.M(560793));
					if (text2.Length != 0)
					{
						text = text + DO.M(563748) + HN.Truncate(HN.RemoveBusinessNameCharacters(text2), 60) + DO.M(3354);
					}
				}
				text2 = engine.GA(DO.M(218774), DO.M(560808));
				if (text2.Length == 7)
				{
					text = text + DO.M(563755) + text2 + DO.M(3354);
				}
				text2 = DO.M(16779) + engine.GA(DO.M(218774), DO.M(560819));
				if (text2.Length == 6)
				{
					text = text + DO.M(563762) + text2 + DO.M(3354);
				}
				text2 = engine.GA(DO.M(218774), DO.M(560828));
				if (text2.Length == 9)
				{
					text = text + DO.M(563769) + text2 + DO.M(3354);
				}
				text2 = engine.GA(DO.M(218774), DO.M(560848));
				if (text2.Length != 0)
				{
					text = text + DO.M(563776) + HN.Truncate(HN.RemoveNameCharacters(text2), 60) + DO.M(3354);
				}
				if (engine.ZY(DO.M(218774), DO.M(560837)))
				{
					text += DO.M(563783);
				}
				else
				{
					text += DO.M(563794);
				}
				text2 = engine.GA(DO.M(218774), DO.M(560272));
				if (text2.Length != 0)
				{
					text = text + DO.M(563805) + HN.Truncate(text2, 60) + DO.M(3354);
				}
				text += DO.M(563812);
				return text;
			}
		}

		/// <summary>
		/// Collects one message per failed rule and returns true only when none are collected.
		/// Otherwise all messages go into a single UL dialog and the method returns false. Passing
		/// true also adds the unsupported-fields warning first.
		/// </summary>
		private static bool ValidateEntries(bool forSubmission)
		{
			HRM engine = JRM.IY;
			StringCollection messages = new StringCollection();
			DataTable table = engine.MP.T1013;
			bool isDk = JRM.C == BLM.DK;
			if (forSubmission)
			{
				HN.AddUnsupportedFieldsWarning(table, messages);
			}
			string text = engine.GA(DO.M(218774), DO.M(19147));
			if (text.Length != 9)
			{
				messages.Add(isDk ? DO.M(563880) : DO.M(563835));
			}
			text = engine.GA(DO.M(26), DO.M(560673));
			if (text.Length == 0)
			{
				messages.Add(isDk ? DO.M(564008) : DO.M(563933));
			}
			text = engine.GA(DO.M(26), DO.M(65));
			if (text.Length == 0)
			{
				messages.Add(isDk ? DO.M(564150) : DO.M(564081));
			}
			// Only the group ID and the business number increment this count. The 7-character
			// identifier is checked for length but not counted.
			int identifierCount = 0;
			text = engine.GA(DO.M(218774), DO.M(219482));
			if (text.Length > 0 && text.Length != 7)
			{
				messages.Add(isDk ? DO.M(564294) : DO.M(564221));
			}
			text = DO.M(16779) + engine.GA(DO.M(218774), DO.M(560718));
			if (text.Length > 1 && text.Length != 6)
			{
				messages.Add(isDk ? DO.M(564432) : DO.M(564353));
			}
			if (text.Length == 6)
			{
				identifierCount++;
			}
			text = engine.GA(DO.M(218774), DO.M(560727));
			if (text.Length > 0 && text.Length != 9)
			{
				messages.Add(isDk ? DO.M(564594) : DO.M(564495));
			}
			if (text.Length == 9)
			{
				identifierCount++;
				// A valid 9-character number also requires another field to be filled in.
				if (engine.GA(DO.M(218774), DO.M(563462)).Length == 0)
				{
					messages.Add(isDk ? DO.M(564794) : DO.M(564673));
				}
			}
			if (identifierCount > 1)
			{
				messages.Add(isDk ? DO.M(565147) : DO.M(564891));
			}
			text = engine.GA(DO.M(218774), DO.M(560736));
			// Once any counted identifier is present, the permission level must be one of the two
			// accepted single-character values.
			if (identifierCount != 0 && (text.Length != 1 || (!text.Equals(DO.M(5562)) && !text.Equals(DO.M(5565)))))
			{
				messages.Add(isDk ? DO.M(565669) : DO.M(565389));
			}
			text = engine.GA(DO.M(218774), DO.M(563552)).Replace(DO.M(10012), "").Replace(DO.M(141212), "").Replace(DO.M(17261), "").Replace(DO.M(62), "");
			if (text.Length > 0 && text.Length != 10)
			{
				messages.Add(isDk ? DO.M(566077) : DO.M(565911));
			}
			text = engine.GA(DO.M(218774), DO.M(563586)).Replace(DO.M(10012), "").Replace(DO.M(141212), "").Replace(DO.M(17261), "").Replace(DO.M(62), "");
			if (text.Length > 0 && text.Length != 10)
			{
				messages.Add(isDk ? DO.M(566363) : DO.M(566209));
			}
			text = engine.GA(DO.M(218774), DO.M(560751));
			if (text.Length > 0 && text.Length != 8)
			{
				messages.Add(isDk ? DO.M(566581) : DO.M(566490));
			}
			if (engine.ZY(DO.M(218774), DO.M(560771)))
			{
				string givenName = engine.GA(DO.M(218774), DO.M(560778));
				string surname = engine.GA(DO.M(218774), DO.M(563726));
				string businessName = engine.GA(DO.M(218774), DO.M(560793));
				string otherName = engine.GA(DO.M(218774), DO.M(566666));
				string representativeId = engine.GA(DO.M(218774), DO.M(560808));
				string groupId = DO.M(16779) + engine.GA(DO.M(218774), DO.M(560819));
				string businessNumber = engine.GA(DO.M(218774), DO.M(560828));
				// Every cancel field empty, with the group ID reduced to its prefix (length 1),
				// means the specific cancel has no target.
				if (givenName.Length == 0 && surname.Length == 0 && businessName.Length == 0 && otherName.Length == 0 && representativeId.Length == 0 && groupId.Length == 1 && businessNumber.Length == 0)
				{
					messages.Add(isDk ? DO.M(566841) : DO.M(566681));
				}
				if (givenName.Length != 0 || surname.Length != 0)
				{
					if (surname.Length == 0)
					{
						messages.Add(isDk ? DO.M(567070) : DO.M(566987));
					}
					if (givenName.Length == 0)
					{
						messages.Add(isDk ? DO.M(567264) : DO.M(567175));
					}
				}
				if (representativeId.Length > 0 && representativeId.Length != 7)
				{
					messages.Add(isDk ? DO.M(567444) : DO.M(567371));
				}
				if (groupId.Length > 1 && groupId.Length != 6)
				{
					messages.Add(isDk ? DO.M(567584) : DO.M(567505));
				}
				if (businessNumber.Length > 0 && businessNumber.Length != 9)
				{
					messages.Add(isDk ? DO.M(567748) : DO.M(567649));
				}
			}
			bool result;
			if (messages.Count == 0)
			{
				result = true;
			}
			else
			{
				string text9 = "";
				foreach (string current in messages)
				{
					text9 = text9 + current + DO.M(61418);
				}
				UL dialog = new UL(text9, DO.M(567991), SystemIcons.Error);
				dialog.ShowDialog();
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Adds at most one message, when any of the listed fields is filled or either flag is set.
		/// These are the same fields that only BarcodeText emits and the request does not.
		/// </summary>
		private static void AddUnsupportedFieldsWarning(DataTable table, StringCollection messages)
		{
			HRM engine = JRM.IY;
			bool isDk = JRM.C == BLM.DK;
			bool flag = false;
			string text = engine.GA(DO.M(218774), DO.M(563486));
			if (text.Length != 0)
			{
				flag = true;
			}
			text = engine.GA(DO.M(218774), DO.M(563508));
			if (text.Length != 0)
			{
				flag = true;
			}
			text = engine.GA(DO.M(218774), DO.M(563530));
			if (text.Length != 0)
			{
				flag = true;
			}
			text = engine.GA(DO.M(218774), DO.M(563552)).Replace(DO.M(10012), "").Replace(DO.M(141212), "").Replace(DO.M(17261), "").Replace(DO.M(62), "");
			if (text.Length == 10)
			{
				flag = true;
			}
			text = engine.GA(DO.M(218774), DO.M(563586)).Replace(DO.M(10012), "").Replace(DO.M(141212), "").Replace(DO.M(17261), "").Replace(DO.M(62), "");
			if (text.Length == 10)
			{
				flag = true;
			}
			if (engine.ZY(DO.M(218774), DO.M(563604)))
			{
				flag = true;
			}
			else if (engine.ZY(DO.M(218774), DO.M(563644)))
			{
				flag = true;
			}
			if (flag)
			{
				messages.Add(isDk ? DO.M(568192) : DO.M(568016));
			}
		}

		/// <summary>
		/// Longer values are cut to maxLength and then trimmed, so the result can be shorter than
		/// the limit. Values of 2 up to maxLength characters are trimmed. Values of 0 or 1
		/// characters pass through unchanged, so a single space stays a space.
		/// </summary>
		private static string Truncate(string value, int maxLength)
		{
			string result;
			if (value.Length > maxLength)
			{
				result = value.Substring(0, maxLength).Trim();
			}
			else if (value.Length > 1)
			{
				result = value.Trim();
			}
			else
			{
				result = value;
			}
			return result;
		}

		/// <summary>
		/// Deletes every match of a stored regex pattern. The business-name variant below uses its
		/// own pattern.
		/// </summary>
		private static string RemoveNameCharacters(string value)
		{
			string pattern = DO.M(568342);
			return Regex.Replace(value, pattern, string.Empty);
		}

		private static string RemoveBusinessNameCharacters(string value)
		{
			string pattern = DO.M(568417);
			return Regex.Replace(value, pattern, string.Empty);
		}

		private void BrowseClicked(object sender, EventArgs e)
		{
			this.saveFileDialog.Filter = DO.M(8073);
			// The dialog opens at the current path, and a cancel leaves the text box unchanged.
			this.saveFileDialog.FileName = this.filePathTextBox.Text;
			this.saveFileDialog.InitialDirectory = ApplicationStorage.NetFileSaveDir;
			if (this.saveFileDialog.ShowDialog() != DialogResult.Cancel)
			{
				this.filePathTextBox.Text = this.saveFileDialog.FileName;
			}
		}

		private void PrintResultClicked(object sender, EventArgs e)
		{
			this.resultBrowser.Print();
		}

		private void FormLoaded(object sender, EventArgs e)
		{
			// UE is the same check that blocks printing and submission. When it reports true, both
			// group captions get an extra suffix at load time.
			if (ApplicationStorage.UE())
			{
				this.submitGroupBox.Text += DO.M(568498);
				this.groupBox1.Text += DO.M(568498);
			}
		}

		private void Panel1Paint(object sender, PaintEventArgs e)
		{
		}

		/// <summary>
		/// Only the designer container is disposed here, and the finally block makes sure the base
		/// form is disposed even if that throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && this.components != null)
				{
					this.components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Builds the layout: a horizontal split whose fixed bottom panel holds the OK/Cancel
		/// strip. The print option starts checked, with the path box and browse button disabled to
		/// match OutputOptionChanged. All click and change handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.splitContainer1 = new SplitContainer();
			this.submitGroupBox = new GroupBox();
			this.resultBrowser = new WebBrowser();
			this.confirmationTextBox = new TextBox();
			this.confirmationLabel = new Label();
			this.groupBox1 = new GroupBox();
			this.printRadioButton = new RadioButton();
			this.saveToFileRadioButton = new RadioButton();
			this.filePathTextBox = new TextBox();
			this.label1 = new Label();
			this.saveFileDialog = new SaveFileDialog();
			this.validateButton = new GL();
			this.printResultButton = new GL();
			this.submitButton = new GL();
			this.printOrSaveButton = new GL();
			this.browseButton = new GL();
			this.dialogButtons = new FR();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.submitGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			base.SuspendLayout();
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.FixedPanel = FixedPanel.Panel2;
			this.splitContainer1.Location = new Point(0, 0);
			this.splitContainer1.Name = DO.M(33167);
			this.splitContainer1.Orientation = Orientation.Horizontal;
			this.splitContainer1.Panel1.Controls.Add(this.validateButton);
			this.splitContainer1.Panel1.Controls.Add(this.submitGroupBox);
			this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
			this.splitContainer1.Panel1.Paint += this.Panel1Paint;
			this.splitContainer1.Panel2.Controls.Add(this.dialogButtons);
			this.splitContainer1.Size = new Size(652, 515);
			this.splitContainer1.SplitterDistance = 473;
			this.splitContainer1.SplitterWidth = 1;
			this.splitContainer1.TabIndex = 3;
			this.submitGroupBox.Controls.Add(this.printResultButton);
			this.submitGroupBox.Controls.Add(this.resultBrowser);
			this.submitGroupBox.Controls.Add(this.confirmationTextBox);
			this.submitGroupBox.Controls.Add(this.confirmationLabel);
			this.submitGroupBox.Controls.Add(this.submitButton);
			this.submitGroupBox.ForeColor = SystemColors.ControlText;
			this.submitGroupBox.Location = new Point(12, 49);
			this.submitGroupBox.Name = DO.M(8262);
			this.submitGroupBox.Size = new Size(628, 285);
			this.submitGroupBox.TabIndex = 9;
			this.submitGroupBox.TabStop = false;
			this.submitGroupBox.Text = DO.M(568573);
			this.resultBrowser.Location = new Point(6, 57);
			this.resultBrowser.MinimumSize = new Size(20, 20);
			this.resultBrowser.Name = DO.M(8798);
			this.resultBrowser.Size = new Size(616, 222);
			this.resultBrowser.TabIndex = 11;
			this.confirmationTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.confirmationTextBox.Enabled = false;
			this.confirmationTextBox.Font = new Font(DO.M(404), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.confirmationTextBox.Location = new Point(267, 24);
			this.confirmationTextBox.Name = DO.M(568632);
			this.confirmationTextBox.Size = new Size(161, 22);
			this.confirmationTextBox.TabIndex = 10;
			this.confirmationTextBox.TextAlign = HorizontalAlignment.Center;
			this.confirmationLabel.AutoSize = true;
			this.confirmationLabel.Location = new Point(179, 28);
			this.confirmationLabel.Name = DO.M(1360);
			this.confirmationLabel.Size = new Size(82, 13);
			this.confirmationLabel.TabIndex = 9;
			this.confirmationLabel.Text = DO.M(542376);
			this.groupBox1.Controls.Add(this.printOrSaveButton);
			this.groupBox1.Controls.Add(this.browseButton);
			this.groupBox1.Controls.Add(this.printRadioButton);
			this.groupBox1.Controls.Add(this.filePathTextBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.saveToFileRadioButton);
			this.groupBox1.ForeColor = SystemColors.ControlText;
			this.groupBox1.Location = new Point(12, 340);
			this.groupBox1.Name = DO.M(324);
			this.groupBox1.Size = new Size(628, 123);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = DO.M(568665);
			this.printRadioButton.AutoSize = true;
			this.printRadioButton.Checked = true;
			this.printRadioButton.ForeColor = SystemColors.ControlText;
			this.printRadioButton.Location = new Point(6, 89);
			this.printRadioButton.Name = DO.M(8870);
			this.printRadioButton.Size = new Size(112, 17);
			this.printRadioButton.TabIndex = 2;
			this.printRadioButton.TabStop = true;
			this.printRadioButton.Text = DO.M(8895);
			this.printRadioButton.UseVisualStyleBackColor = true;
			this.saveToFileRadioButton.AutoSize = true;
			this.saveToFileRadioButton.ForeColor = SystemColors.ControlText;
			this.saveToFileRadioButton.Location = new Point(6, 42);
			this.saveToFileRadioButton.Name = DO.M(8957);
			this.saveToFileRadioButton.Size = new Size(105, 17);
			this.saveToFileRadioButton.TabIndex = 1;
			this.saveToFileRadioButton.Text = DO.M(8974);
			this.saveToFileRadioButton.UseVisualStyleBackColor = true;
			this.saveToFileRadioButton.CheckedChanged += this.OutputOptionChanged;
			this.filePathTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.filePathTextBox.Enabled = false;
			this.filePathTextBox.Location = new Point(143, 42);
			this.filePathTextBox.Name = DO.M(8934);
			this.filePathTextBox.Size = new Size(375, 20);
			this.filePathTextBox.TabIndex = 0;
			this.label1.AutoSize = true;
			this.label1.ForeColor = SystemColors.ControlText;
			this.label1.Location = new Point(140, 26);
			this.label1.Name = DO.M(1419);
			this.label1.Size = new Size(121, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = DO.M(568714);
			this.validateButton.XY = Color.FromArgb(0, 64, 64);
			this.validateButton.KY = Color.Black;
			this.validateButton.TY = Color.Red;
			this.validateButton.VY = Color.White;
			this.validateButton.Location = new Point(208, 12);
			this.validateButton.Name = DO.M(568761);
			this.validateButton.Size = new Size(206, 31);
			this.validateButton.TabIndex = 10;
			this.validateButton.Text = DO.M(24027);
			this.validateButton.Click += this.ValidateClicked;
			this.printResultButton.XY = Color.FromArgb(0, 64, 64);
			this.printResultButton.KY = Color.Black;
			this.printResultButton.TY = Color.Red;
			this.printResultButton.VY = Color.White;
			this.printResultButton.Location = new Point(461, 19);
			this.printResultButton.Name = DO.M(9092);
			this.printResultButton.Size = new Size(161, 31);
			this.printResultButton.TabIndex = 12;
			this.printResultButton.Text = DO.M(9121);
			this.printResultButton.Click += this.PrintResultClicked;
			this.submitButton.XY = Color.FromArgb(0, 64, 64);
			this.submitButton.KY = Color.Black;
			this.submitButton.TY = Color.Red;
			this.submitButton.VY = Color.White;
			this.submitButton.Location = new Point(6, 19);
			this.submitButton.Name = DO.M(9132);
			this.submitButton.Size = new Size(161, 31);
			this.submitButton.TabIndex = 8;
			this.submitButton.Text = DO.M(9157);
			this.submitButton.Click += this.SubmitClicked;
			this.printOrSaveButton.XY = Color.FromArgb(0, 64, 64);
			this.printOrSaveButton.KY = Color.Black;
			this.printOrSaveButton.TY = Color.Red;
			this.printOrSaveButton.VY = Color.White;
			this.printOrSaveButton.Location = new Point(416, 82);
			this.printOrSaveButton.Name = DO.M(9174);
			this.printOrSaveButton.Size = new Size(206, 31);
			this.printOrSaveButton.TabIndex = 8;
			this.printOrSaveButton.Text = DO.M(9121);
			this.printOrSaveButton.Click += this.PrintOrSaveClicked;
			this.browseButton.XY = Color.FromArgb(0, 64, 64);
			this.browseButton.Enabled = false;
			this.browseButton.KY = Color.Black;
			this.browseButton.TY = Color.Red;
			this.browseButton.VY = Color.White;
			this.browseButton.Location = new Point(533, 39);
			this.browseButton.Name = DO.M(9207);
			this.browseButton.Size = new Size(89, 23);
			this.browseButton.TabIndex = 7;
			this.browseButton.Text = DO.M(9226);
			this.browseButton.Click += this.BrowseClicked;
			this.dialogButtons.BackColor = Color.DeepSkyBlue;
			this.dialogButtons.BorderStyle = BorderStyle.FixedSingle;
			this.dialogButtons.Dock = DockStyle.Bottom;
			this.dialogButtons.Location = new Point(0, -5);
			this.dialogButtons.Name = DO.M(3058);
			this.dialogButtons.Size = new Size(652, 46);
			this.dialogButtons.TabIndex = 2;
			this.dialogButtons.Z += this.OkClicked;
			this.dialogButtons.B += this.CancelClicked;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(652, 515);
			base.Controls.Add(this.splitContainer1);
			base.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			base.Name = DO.M(568790);
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			this.Text = DO.M(568809);
			base.Load += this.FormLoaded;
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.submitGroupBox.ResumeLayout(false);
			this.submitGroupBox.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
