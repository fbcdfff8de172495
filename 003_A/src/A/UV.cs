/*
 * Runs a wizard over the return held in taxReturn: it shows the return's errors, warnings, notices
 * and missing items, takes the user's output choices, and then prints, previews or saves the form
 * pages as a PDF. The constructor gathers the message lists and tags pages with a skip marker, and
 * the Next and Back handlers jump over any page carrying that marker. Entering the summary page
 * runs BuildSummary, which writes the summary text and fills the parallel pageFiles and
 * pageNumbers lists. Entering the save or print page runs Output, which sets startOfJob and drives
 * RenderPage one page per call, either through PrintDocument events or a PdfSharp page loop.
 * Between calls, RenderPage keeps its place in pageIndex, stampPage, electronicSection and the
 * electronic page counters.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PdfSharp.Drawing;
using XFontStyle = PdfSharp.Drawing.XFontStyleEx;
using PdfSharp.Pdf;
using Status = Crownwood.Magic.Controls.WizardControl.Status;

namespace A
{
	/// <summary>
	/// Summary description for frmOutputFormPreview.
	/// </summary>
	public class UV : System.Windows.Forms.Form
	{
		/// <summary>
		/// Rich edit rectangles are in twips, 1440 to the inch, and print bounds are in hundredths
		/// of an inch, so each bound is multiplied by 1440 / 100 = 14.4; a bound of 850 becomes
		/// 12240 twips.
		/// </summary>
		private const double TwipsPerHundredthInch = 14.4;
		/// <summary>
		/// Message id for EM_FORMATRANGE, sent to the summary rich text box so that BS can render
		/// its text onto a printer device context.
		/// </summary>
		private const int EmFormatRange = 1081;
		/// <summary>
		/// Agreement lines for each language, built once in the static constructor and written out
		/// by PageAgreement_Enter.
		/// </summary>
		private static string[] englishAgreement;
		private static string[] frenchAgreement;
		private TO forms;
		private HRM taxReturn;
		private StringCollection errorMessages;
		private StringCollection warningMessages;
		private StringCollection noticeMessages;
		private ArrayList missingItems;
		private B primaryForms;
		private Z secondaryForms;
		private string formsDirectory;
		private Crownwood.Magic.Controls.WizardControl wizard;
		private Crownwood.Magic.Controls.WizardPage pageErrors;
		private System.Windows.Forms.Label lblMustPrintNote;
		private Crownwood.Magic.Controls.WizardPage pageOptions;
		private Crownwood.Magic.Controls.WizardPage pageSummary;
		private System.Windows.Forms.Label lblErrors;
		private System.Windows.Forms.ListBox lstErrors;
		private Crownwood.Magic.Controls.WizardPage pageSave;
		private System.Windows.Forms.Label lblElectronicNote;
		private System.Windows.Forms.PictureBox picErrors;
		private System.Windows.Forms.CheckBox chkNoAdobe;
		private System.Windows.Forms.Label lblNoAdobe;
		private System.Windows.Forms.PrintDialog printDialog;
		private System.Drawing.Printing.PrintDocument printDocument;
		private System.Windows.Forms.RichTextBox rtbSummary;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox grpNoAdobe;
		private System.Windows.Forms.GroupBox grpOptions;
		private Crownwood.Magic.Controls.WizardPage pageAgreement;
		private System.Windows.Forms.RichTextBox rtbAgreement;
		private System.Windows.Forms.RadioButton rbApproveYes;
		private System.Windows.Forms.RadioButton rbApproveNo;
		private System.Windows.Forms.Label lblApprove;
		private System.Windows.Forms.Label lblReadAgreement;
		private Crownwood.Magic.Controls.WizardPage pageWarnings;
		private System.Windows.Forms.PictureBox picWarnings;
		private System.Windows.Forms.Label lblWarnings;
		private System.Windows.Forms.ListBox lstWarnings;
		private Crownwood.Magic.Controls.WizardPage pageMissingInfo;
		private System.Windows.Forms.PictureBox picMissingInfo;
		private System.Windows.Forms.Label lblMissingInfo;
		private System.Windows.Forms.Panel pnlMissingInfo;
		private bool previewOnly;
		private Crownwood.Magic.Controls.WizardPage pageMessages;
		private ER messageControl;
		private Crownwood.Magic.Controls.WizardPage pageAdjust;
		private Crownwood.Magic.Controls.WizardPage pageSelectForms;
		private System.Windows.Forms.GroupBox grpOutput;
		private System.Windows.Forms.RadioButton rbPreview;
		private System.Windows.Forms.RadioButton rbSave;
		private System.Windows.Forms.RadioButton rbPrint;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.PictureBox picPreview;
		private System.Windows.Forms.PictureBox picSave;
		private System.Windows.Forms.PictureBox picPrint;
		private System.Windows.Forms.Label lblSaveInfo;
		private System.Windows.Forms.Label lblPrintInfo;
		private System.Windows.Forms.Label lblPreviewInfo;
		private System.Windows.Forms.GroupBox grpAvailable;
		private System.Windows.Forms.DataGridView gridAvailable;
		private System.Windows.Forms.GroupBox grpSelected;
		private System.Windows.Forms.DataGridView gridSelected;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.DataGridViewTextBoxColumn colAvailableCode;
		private System.Windows.Forms.DataGridViewTextBoxColumn colAvailableTitle;
		private System.Windows.Forms.DataGridViewTextBoxColumn colAvailablePosition;
		private System.Windows.Forms.DataGridViewTextBoxColumn colSelectedCode;
		private System.Windows.Forms.DataGridViewTextBoxColumn colSelectedTitle;
		private System.Windows.Forms.DataGridViewTextBoxColumn colSelectedPosition;
		private System.Windows.Forms.GroupBox grpAgreement;
		private Crownwood.Magic.Controls.WizardPage pagePrint;
		private System.Windows.Forms.GroupBox grpPrintStatus;
		private System.Windows.Forms.Label lblPrintStatus;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.DataGridViewTextBoxColumn colFormCode1;
		private System.Windows.Forms.DataGridViewTextBoxColumn colTitle1;
		private System.Windows.Forms.DataGridViewTextBoxColumn colPosition1;
		private System.Windows.Forms.DataGridViewTextBoxColumn colFormCode;
		private System.Windows.Forms.DataGridViewTextBoxColumn colTitle;
		private System.Windows.Forms.DataGridViewTextBoxColumn colPosition;
		private System.Windows.Forms.Label lblSaveWarning;
		private System.Windows.Forms.LinkLabel lnkSaveHelp;
		private System.Windows.Forms.HelpProvider helpProvider;
		private Crownwood.Magic.Controls.WizardPage pageErrorsExtra;
		private Crownwood.Magic.Controls.WizardPage pageNotices;
		private Crownwood.Magic.Controls.WizardPage pageMissingInfoExtra;
		private System.Windows.Forms.PictureBox picNotices;
		private System.Windows.Forms.ListBox lstNotices;
		private System.Windows.Forms.Label lblNotices;
		private System.Windows.Forms.WebBrowser browserHelp;
		private System.Windows.Forms.GroupBox grpReturnFormat;
		private System.Windows.Forms.PictureBox picElectronic;
		private System.Windows.Forms.PictureBox picPaper;
		private System.Windows.Forms.RadioButton rbElectronicFiling;
		private System.Windows.Forms.RadioButton rbPaperForms;
		private System.Windows.Forms.GroupBox grpPrintOptions;
		private System.Windows.Forms.LinkLabel lnkPrintBack;
		private System.Windows.Forms.Label lblPrintNonTaxable;
		private System.Windows.Forms.RadioButton rbPrintNonTaxable;
		private System.Windows.Forms.PictureBox picPrintNonTaxable;
		private System.Windows.Forms.PictureBox picCreatePdf;
		private System.Windows.Forms.PictureBox picRetain;
		private System.Windows.Forms.Label lblCreatePdf;
		private System.Windows.Forms.RadioButton rbCreatePdf;
		private System.Windows.Forms.Label lblRetain;
		private System.Windows.Forms.RadioButton rbRetain;
		private System.Windows.Forms.GroupBox grpPrinterAdjust;
		private System.Windows.Forms.GroupBox grpScale;
		private System.Windows.Forms.Label lblVerticalScale;
		private System.Windows.Forms.TextBox txtVerticalScale;
		private System.Windows.Forms.Label lblHorizontalScale;
		private System.Windows.Forms.TextBox txtHorizontalScale;
		private System.Windows.Forms.Label lblAdjustInfo;
		private System.Windows.Forms.GroupBox grpOffset;
		private System.Windows.Forms.Label lblVerticalOffset;
		private System.Windows.Forms.TextBox txtVerticalOffset;
		private System.Windows.Forms.Label lblHorizontalOffset;
		private System.Windows.Forms.TextBox txtHorizontalOffset;
		private bool drawWatermark;
		/// <summary>
		/// Ordered list of form page entries for the current job; entry i is drawn with page number
		/// pageNumbers[i], so both lists must be extended together.
		/// </summary>
		private StringCollection pageFiles;
		/// <summary>
		/// Index into pageFiles of the next page to render; RenderPage advances it and resets it to
		/// 0 when a job ends or fails.
		/// </summary>
		private int pageIndex;
		/// <summary>
		/// Parallel to pageFiles; -1 marks entries that carry no form page number, such as the
		/// fixed primary pages, generated forms and the electronic section marker.
		/// </summary>
		private int[] pageNumbers;
		/// <summary>
		/// True before the first page of a job; Output sets it and RenderPage clears it once a page
		/// has gone out, which is how the one-time summary page and the per-job resets are
		/// triggered.
		/// </summary>
		private bool startOfJob;
		/// <summary>
		/// Set when a barcode was drawn on the current job's page or for generated form pages; it
		/// steers page skipping, the second barcode on page 1 and the call to primaryForms.EA.
		/// </summary>
		private bool stampPage;
		/// <summary>
		/// True once RenderPage has reached the electronic section marker in this job, so the
		/// embedded document is built only once per job.
		/// </summary>
		private bool electronicSection;
		private int electronicPageCount;
		private int electronicPageIndex;
		/// <summary>
		/// Forms gathered by the collector in BuildSummary; null when the chosen options produce
		/// none, which RenderPage uses to decide whether to skip fixed pages.
		/// </summary>
		private ArrayList generatedForms;
		/// <summary>
		/// Fractions taken from the adjust page, where typed percentages are divided by 100; they
		/// are applied only to printed pages.
		/// </summary>
		private float horizontalOffset;
		private float verticalOffset;

		[DllImport("USER32.dll", EntryPoint = "SendMessage")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Cleared when the return has blocking errors or when PDF creation is chosen; RenderPage
		/// draws barcodes only while it is true.
		/// </summary>
		private bool noBlockingErrors = true;
		/// <summary>
		/// Handle from XP.M for the embedded electronic document; IntPtr.Zero when none is open.
		/// RenderPage closes it with XP.A after its last page.
		/// </summary>
		private IntPtr electronicDocument = IntPtr.Zero;
		private float horizontalScale = 1f;
		private float verticalScale = 1f;

		/// <summary>
		/// Builds the controls, computes the message lists and decides which wizard pages stay and
		/// which are skipped. previewOnly locks the output choice to preview; saveOnly only
		/// preselects saving.
		/// </summary>
		public UV(HRM taxReturn, TO forms, Z secondaryForms, B primaryForms, bool previewOnly, bool saveOnly)
		{
			this.InitializeComponent();
			ShowInTaskbar = false;
			// The extra pages and the notices page start with the skip marker; the notices page is
			// cleared again below only when its list is empty, so it stays skipped in either case
			// until RbCreatePdf_CheckedChanged retags it.
			pageErrorsExtra.Tag = DO.M(16794);
			pageMissingInfoExtra.Tag = DO.M(16794);
			pageNotices.Tag = DO.M(16794);
			// The return format group is shown only when taxReturn.AM equals this value; otherwise
			// the printing options move up into its place.
			if (!taxReturn.AM.Equals(DO.M(24891)))
			{
				this.grpPrintOptions.Location = new Point(23, 32);
				grpReturnFormat.Visible = false;
			}
			this.primaryForms = primaryForms;
			this.secondaryForms = secondaryForms;
			this.forms = forms;
			this.taxReturn = taxReturn;
			errorMessages = new StringCollection();
			warningMessages = new StringCollection();
			missingItems = new ArrayList();
			this.previewOnly = previewOnly;
			if (this.previewOnly)
			{
				rbPreview.Checked = true;
			}
			else if (saveOnly)
			{
				rbSave.Checked = true;
			}
			// Zero margins make MarginBounds cover the full page, so BS starts from the page
			// rectangle and adds its own inset.
			// With no printer installed the page settings cannot be read; saving to a file needs
			// none, and printing reports its own error.
			try
			{
			this.printDocument.DefaultPageSettings.Margins.Bottom = 0;
			this.printDocument.DefaultPageSettings.Margins.Top = 0;
			this.printDocument.DefaultPageSettings.Margins.Left = 0;
			this.printDocument.DefaultPageSettings.Margins.Right = 0;
			}
			catch (InvalidPrinterException)
			{
			}
			if (JRM.C == BLM.French)
			{
				// The print job name joins two taxReturn fields with HRM.A, and the window title
				// reuses it with its leading text swapped, so both name the same return.
				this.printDocument.DocumentName = DO.M(421917) + this.taxReturn.GA(DO.M(26), DO.M(43)) + DO.M(62) + this.taxReturn.GA(DO.M(26), DO.M(65)) + DO.M(421940) + HRM.A;
				this.Text = this.printDocument.DocumentName.Replace(DO.M(421917), DO.M(421989));
			}
			else
			{
				this.printDocument.DocumentName = DO.M(421917) + this.taxReturn.GA(DO.M(26), DO.M(43)) + DO.M(62) + this.taxReturn.GA(DO.M(26), DO.M(65)) + DO.M(62) + HRM.A + DO.M(422014);
				this.Text = this.printDocument.DocumentName.Replace(DO.M(421917), DO.M(422037));
			}
			// Page file entries from pageFiles are appended to this directory when RenderPage
			// opens a form page.
			this.formsDirectory = ZenleRex.TaxEngine.ApplicationStorage.InstallDir + DO.M(41686);
			missingItems = ((HO)this.forms).RD();
			warningMessages = ((HO)this.forms).DD();
			noticeMessages = ((HO)this.forms).MG;
			// IP is set true around GD and ND while the lists are computed; RenderPage and
			// BuildSummary repeat the same wrap for each call that reads form data.
			this.taxReturn.IP = true;
			((HO)this.forms).GD();
			// rbElectronicFiling is still unchecked at this point, since the designer checks
			// rbPaperForms, so the second operand is false here.
			errorMessages = ((HO)this.forms).QD(taxReturn.AM.Equals(DO.M(24891)) && this.rbElectronicFiling.Checked);
			((HO)this.forms).ND();
			this.taxReturn.IP = false;
			// When TX.S reports false the messages page is dropped; otherwise messageControl gets
			// the return and its W event re-enables Next through OnMessagesAccepted.
			if (!global::A.TX.S(this.taxReturn))
			{
				this.wizard.WizardPages.Remove(pageMessages);
			}
			else
			{
				messageControl.L = taxReturn;
				messageControl.W += new ER.UR(this.OnMessagesAccepted);
			}
			if (errorMessages.Count != 0)
			{
				// The filing authorization message is dropped from the error list, so it never
				// appears on the errors page nor blocks barcodes in PageErrors_Enter.
				string ignoredMessage = OBY.W(DBY.FilingAuthorizationMissing);
				if (errorMessages.Contains(ignoredMessage))
				{
					errorMessages.Remove(ignoredMessage);
				}
			}
			// A page whose list is empty gets the skip marker, so Next and Back pass over it.
			if (errorMessages.Count == 0)
			{
				this.pageErrors.Tag = DO.M(16794);
			}
			if (warningMessages.Count == 0)
			{
				this.pageWarnings.Tag = DO.M(16794);
			}
			if (missingItems.Count == 0)
			{
				pageMissingInfo.Tag = DO.M(16794);
			}
			if (noticeMessages.Count == 0)
			{
				pageNotices.Tag = DO.M(16794);
			}
			// Only one of the save and print end pages is kept; SO.HE keeps the print page.
			if (SO.HE)
			{
				this.wizard.WizardPages.Remove(this.pageSave);
			}
			else
			{
				this.wizard.WizardPages.Remove(pagePrint);
			}
			// rbCreatePdf is unchecked after InitializeComponent, so the form selection page is
			// removed here and is put back only by RbCreatePdf_CheckedChanged.
			if (!this.rbCreatePdf.Checked)
			{
				this.wizard.WizardPages.Remove(pageSelectForms);
			}
			gridAvailable.Rows.Clear();
			foreach (U form in ((Z)primaryForms).VP)
			{
				AddAvailableRow(form);
			}
			foreach (U form in secondaryForms.VP)
			{
				AddAvailableRow(form);
			}
			gridSelected.Rows.Clear();
			// Column index 2 is the hidden Position column, so both grids list forms in position
			// order.
			gridAvailable.Sort(gridAvailable.Columns[2], ListSortDirection.Ascending);
			gridSelected.Sort(gridSelected.Columns[2], ListSortDirection.Ascending);
			try
			{
				Rectangle workingArea = Screen.FromControl(this).WorkingArea;
				// A dialog taller than the screen's working area is shrunk to 20 pixels less than
				// that area and moved to its top-left corner; with a 560 pixel area the height
				// becomes 540.
				if (Size.Height > workingArea.Height)
				{
					Size = new Size(this.Width, workingArea.Height - 20);
					this.Location = new Point(workingArea.X, workingArea.Y);
				}
			}
			catch (Exception)
			{
			}
			try
			{
				string helpPath = ZenleRex.TaxEngine.ApplicationStorage.InstallDir;
				if (JRM.C == BLM.English)
				{
					helpPath += DO.M(422052);
				}
				else
				{
					helpPath += DO.M(422105);
				}
				// Backslashes in the stored path are swapped for the platform's separator so the
				// same relative path resolves on systems that use '/'.
				helpPath = helpPath.Replace('\\', Path.DirectorySeparatorChar);
				this.browserHelp.Navigate(helpPath);
			}
			catch (Exception)
			{
			}
			// The watermark is drawn only when this value is longer than four characters. The
			// handler goes on the static ERS.U event, so every path that closes the wizard must
			// remove it, or the static event keeps this form reachable and its handler running.
			drawWatermark = JRM.IY.GA(DO.M(26), DO.M(4540)).Length > 4;
			if (drawWatermark)
			{
				ERS.U += new ERS.URS(this.DrawWatermark);
			}
		}

		/// <summary>
		/// Each agreement has 24 lines; the second line embeds HRM.A and HRM.M + 1, and the
		/// parentheses make the addition numeric before it is joined, so an M of 5 shows as 6.
		/// </summary>
		static UV()
		{
			englishAgreement = new string[]
			{
				DO.M(422158),
				DO.M(422316) + HRM.A + DO.M(422377) + (HRM.M + 1) + DO.M(422386),
				DO.M(422534),
				DO.M(422647),
				DO.M(422766),
				DO.M(422863),
				DO.M(423021),
				DO.M(423074),
				DO.M(423165),
				DO.M(423286),
				DO.M(423393),
				DO.M(423589),
				DO.M(423650),
				DO.M(423850),
				DO.M(423885),
				DO.M(424008),
				DO.M(424129),
				DO.M(424327),
				DO.M(424378),
				DO.M(424477),
				DO.M(424627),
				DO.M(424716),
				DO.M(424882),
				DO.M(425098)
			};
			frenchAgreement = new string[]
			{
				DO.M(425256),
				DO.M(425456) + HRM.A + DO.M(425527) + (HRM.M + 1) + DO.M(425536),
				DO.M(425738),
				DO.M(425863),
				DO.M(425990),
				DO.M(426182),
				DO.M(426342),
				DO.M(426391),
				DO.M(426518),
				DO.M(426625),
				DO.M(426781),
				DO.M(426989),
				DO.M(427108),
				DO.M(427322),
				DO.M(427437),
				DO.M(427567),
				DO.M(427763),
				DO.M(427812),
				DO.M(427982),
				DO.M(428160),
				DO.M(428322),
				DO.M(428439),
				DO.M(428607),
				DO.M(428813)
			};
		}

		/// <summary>
		/// Fills a new row through the column names given to gridAvailable in InitializeComponent;
		/// the hidden Position value is what FindInsertIndex, ColorRow and RebuildPageList later
		/// read from column index 2.
		/// </summary>
		private void AddAvailableRow(U form)
		{
			int index = gridAvailable.Rows.Add();
			DataGridViewRow row = gridAvailable.Rows[index];
			row.Cells["Code"].Value = form.QE;
			row.Cells[DO.M(44434)].Value = form.WE;
			row.Cells["Position"].Value = form.IE;
		}

		/// <summary>
		/// Replaces the designer's English texts with French ones; it runs from UV_Load, after the
		/// constructor, so text the constructor set for the title is overwritten here.
		/// </summary>
		private void ApplyFrenchText()
		{
			this.lblElectronicNote.Text = DO.M(388100);
			this.lblAdjustInfo.Text = DO.M(388476);
			this.lblHorizontalScale.Text = DO.M(388642);
			this.lblMustPrintNote.Text = DO.M(389022);
			// Under SO.HE the note gets a different French text, matching the English override in
			// UV_Load.
			if (SO.HE)
			{
				this.lblMustPrintNote.Text = DO.M(389228);
			}
			this.lblNoAdobe.Text = DO.M(389424);
			pageOptions.SubTitle = DO.M(389558);
			this.lblErrors.Text = DO.M(389609);
			pageAdjust.SubTitle = DO.M(390137);
			grpOutput.Text = DO.M(390208);
			this.grpPrintOptions.Text = DO.M(390289);
			this.lblCreatePdf.Text = DO.M(390364);
			this.rbCreatePdf.Text = DO.M(390794);
			this.lblRetain.Text = DO.M(390833);
			lnkPrintBack.Text = DO.M(391237);
			this.rbRetain.Text = DO.M(391316);
			lblSaveInfo.Text = DO.M(391359);
			this.lblPrintInfo.Text = DO.M(391537);
			lblPreviewInfo.Text = DO.M(391767);
			rbSave.Text = DO.M(9472);
			rbPrint.Text = DO.M(9528);
			rbPreview.Text = DO.M(391945);
			lblWarnings.Text = DO.M(391982);
			this.pageWarnings.SubTitle = DO.M(392330);
			pageMissingInfo.SubTitle = DO.M(326740);
			this.lblMissingInfo.Text = DO.M(392359);
			this.pageAgreement.SubTitle = DO.M(392771);
			this.pageErrors.SubTitle = DO.M(392848);
			this.pageSummary.SubTitle = DO.M(392863);
			this.pageSave.SubTitle = DO.M(392894);
			lblSaveWarning.Text = DO.M(392941);
			lnkSaveHelp.Text = DO.M(393319);
			this.Text = DO.M(393410);
			this.wizard.Title = DO.M(393410);
			this.wizard.NextButton.Text = DO.M(334864);
			this.wizard.CancelButton.Text = DO.M(68832);
			this.wizard.BackButton.Text = DO.M(334883);
			this.wizard.FinishButton.Text = DO.M(334906);
			lblApprove.Text = DO.M(393455);
			rbApproveNo.Text = DO.M(122197);
			rbApproveYes.Text = DO.M(122190);
			lblReadAgreement.Text = DO.M(393576);
			pageMessages.SubTitle = DO.M(393766);
			this.rbElectronicFiling.Text = DO.M(393821);
			this.rbPaperForms.Text = DO.M(393892);
			grpReturnFormat.Text = DO.M(393957);
			rbPrintNonTaxable.Text = DO.M(394008);
			lblPrintNonTaxable.Text = DO.M(394043);
			this.grpPrinterAdjust.Text = DO.M(394373);
			this.lblAdjustInfo.Text = DO.M(394436);
			this.grpScale.Text = DO.M(394610);
			this.grpScale.Text = DO.M(394625);
			this.lblHorizontalScale.Text = DO.M(394642);
			this.lblVerticalScale.Text = DO.M(394729);
			this.lblHorizontalOffset.Text = DO.M(394816);
			this.lblVerticalOffset.Text = DO.M(394962);
		}

		/// <summary>
		/// Draws a rotated light gray text across a page on either a GDI+ Graphics (args.Q) or a
		/// PdfSharp XGraphics (args.R); the first target found wins, and its state is saved and
		/// restored so the page's own transform is untouched.
		/// </summary>
		private void DrawWatermark(MDS args)
		{
			if (!drawWatermark)
			{
				return;
			}
			if (args.Q != null)
			{
				Graphics graphics = args.Q;
				GraphicsState state = graphics.Save();
				PointF position = new PointF(0f, 0f);
				if (JRM.C == BLM.English)
				{
					// Both paths rotate by -50 degrees after moving the origin; the GDI+ origin
					// sits 200 units lower than the PDF one, and French text starts further left
					// and lower.
					graphics.TranslateTransform(50f, 800f);
				}
				else
				{
					graphics.TranslateTransform(-85f, 850f);
				}
				graphics.RotateTransform(-50f);
				Font font = new Font(new FontFamily("Courier New"), 35f, FontStyle.Bold, GraphicsUnit.Point);
				SolidBrush brush = new SolidBrush(Color.LightGray);
				if (JRM.C == BLM.English)
				{
					position = new PointF(0f, 90f);
					graphics.DrawString(DO.M(5913), font, brush, position);
				}
				else
				{
					position = new PointF(0f, 120f);
					graphics.DrawString(DO.M(6115), font, brush, position);
				}
				font.Dispose();
				graphics.Restore(state);
				return;
			}
			if (args.R != null)
			{
				XGraphics graphics = args.R;
				graphics.Save();
				PointF position = new PointF(0f, 0f);
				if (JRM.C == BLM.English)
				{
					graphics.TranslateTransform(50d, 600d);
				}
				else
				{
					graphics.TranslateTransform(-85d, 650d);
				}
				graphics.RotateTransform(-50d);
				XFont font = new XFont("Courier New", 35d, XFontStyle.Bold, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
				XSolidBrush brush = new XSolidBrush(XColors.LightGray);
				if (JRM.C == BLM.English)
				{
					position = new PointF(0f, 90f);
					graphics.DrawString(DO.M(5913), font, brush, position);
				}
				else
				{
					position = new PointF(0f, 120f);
					graphics.DrawString(DO.M(6115), font, brush, position);
				}
				graphics.Restore();
			}
		}

		/// <summary>
		/// PageMessages_Enter disables Next; this handler for messageControl's W event is the only
		/// place here that enables it again, so the user cannot leave the messages page until the
		/// control raises W.
		/// </summary>
		private void OnMessagesAccepted(object sender)
		{
			this.wizard.EnableNextButton = Status.Yes;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup. The order of WizardPages.AddRange matters: Next and Back walk pages by
		/// index, and RbCreatePdf_CheckedChanged inserts pages at index 6. rbPaperForms gets its
		/// CheckedChanged handler before Checked is set, so that handler already runs during this
		/// method.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UV));
			System.Windows.Forms.DataGridViewCellStyle selectedAlternateStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle availableAlternateStyle = new System.Windows.Forms.DataGridViewCellStyle();
			this.wizard = new Crownwood.Magic.Controls.WizardControl();
			this.pageOptions = new Crownwood.Magic.Controls.WizardPage();
			this.grpOptions = new System.Windows.Forms.GroupBox();
			this.grpReturnFormat = new System.Windows.Forms.GroupBox();
			this.picElectronic = new System.Windows.Forms.PictureBox();
			this.picPaper = new System.Windows.Forms.PictureBox();
			this.rbElectronicFiling = new System.Windows.Forms.RadioButton();
			this.rbPaperForms = new System.Windows.Forms.RadioButton();
			this.grpPrintOptions = new System.Windows.Forms.GroupBox();
			this.lnkPrintBack = new System.Windows.Forms.LinkLabel();
			this.lblPrintNonTaxable = new System.Windows.Forms.Label();
			this.rbPrintNonTaxable = new System.Windows.Forms.RadioButton();
			this.picPrintNonTaxable = new System.Windows.Forms.PictureBox();
			this.picCreatePdf = new System.Windows.Forms.PictureBox();
			this.picRetain = new System.Windows.Forms.PictureBox();
			this.lblCreatePdf = new System.Windows.Forms.Label();
			this.rbCreatePdf = new System.Windows.Forms.RadioButton();
			this.lblRetain = new System.Windows.Forms.Label();
			this.rbRetain = new System.Windows.Forms.RadioButton();
			this.lblElectronicNote = new System.Windows.Forms.Label();
			this.lblMustPrintNote = new System.Windows.Forms.Label();
			this.pageAdjust = new Crownwood.Magic.Controls.WizardPage();
			this.grpPrinterAdjust = new System.Windows.Forms.GroupBox();
			this.grpOffset = new System.Windows.Forms.GroupBox();
			this.lblVerticalOffset = new System.Windows.Forms.Label();
			this.txtVerticalOffset = new System.Windows.Forms.TextBox();
			this.lblHorizontalOffset = new System.Windows.Forms.Label();
			this.txtHorizontalOffset = new System.Windows.Forms.TextBox();
			this.grpScale = new System.Windows.Forms.GroupBox();
			this.lblVerticalScale = new System.Windows.Forms.Label();
			this.txtVerticalScale = new System.Windows.Forms.TextBox();
			this.lblHorizontalScale = new System.Windows.Forms.Label();
			this.txtHorizontalScale = new System.Windows.Forms.TextBox();
			this.lblAdjustInfo = new System.Windows.Forms.Label();
			this.grpOutput = new System.Windows.Forms.GroupBox();
			this.lblSaveInfo = new System.Windows.Forms.Label();
			this.lblPrintInfo = new System.Windows.Forms.Label();
			this.lblPreviewInfo = new System.Windows.Forms.Label();
			this.picSave = new System.Windows.Forms.PictureBox();
			this.picPrint = new System.Windows.Forms.PictureBox();
			this.picPreview = new System.Windows.Forms.PictureBox();
			this.rbSave = new System.Windows.Forms.RadioButton();
			this.rbPrint = new System.Windows.Forms.RadioButton();
			this.rbPreview = new System.Windows.Forms.RadioButton();
			this.pageMessages = new Crownwood.Magic.Controls.WizardPage();
			this.messageControl = new A.ER();
			this.pageErrors = new Crownwood.Magic.Controls.WizardPage();
			this.picErrors = new System.Windows.Forms.PictureBox();
			this.lstErrors = new System.Windows.Forms.ListBox();
			this.lblErrors = new System.Windows.Forms.Label();
			this.pageErrorsExtra = new Crownwood.Magic.Controls.WizardPage();
			this.pageWarnings = new Crownwood.Magic.Controls.WizardPage();
			this.picWarnings = new System.Windows.Forms.PictureBox();
			this.lstWarnings = new System.Windows.Forms.ListBox();
			this.lblWarnings = new System.Windows.Forms.Label();
			this.pageNotices = new Crownwood.Magic.Controls.WizardPage();
			this.picNotices = new System.Windows.Forms.PictureBox();
			this.lstNotices = new System.Windows.Forms.ListBox();
			this.lblNotices = new System.Windows.Forms.Label();
			this.pageMissingInfo = new Crownwood.Magic.Controls.WizardPage();
			this.picMissingInfo = new System.Windows.Forms.PictureBox();
			this.lblMissingInfo = new System.Windows.Forms.Label();
			this.pnlMissingInfo = new System.Windows.Forms.Panel();
			this.pageMissingInfoExtra = new Crownwood.Magic.Controls.WizardPage();
			this.pageSelectForms = new Crownwood.Magic.Controls.WizardPage();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.grpSelected = new System.Windows.Forms.GroupBox();
			this.gridSelected = new System.Windows.Forms.DataGridView();
			this.colSelectedCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colSelectedTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colSelectedPosition = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.grpAvailable = new System.Windows.Forms.GroupBox();
			this.gridAvailable = new System.Windows.Forms.DataGridView();
			this.colAvailableCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colAvailableTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colAvailablePosition = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.pageAgreement = new Crownwood.Magic.Controls.WizardPage();
			this.grpAgreement = new System.Windows.Forms.GroupBox();
			this.lblApprove = new System.Windows.Forms.Label();
			this.rbApproveYes = new System.Windows.Forms.RadioButton();
			this.lblReadAgreement = new System.Windows.Forms.Label();
			this.rbApproveNo = new System.Windows.Forms.RadioButton();
			this.rtbAgreement = new System.Windows.Forms.RichTextBox();
			this.pageSummary = new Crownwood.Magic.Controls.WizardPage();
			this.rtbSummary = new System.Windows.Forms.RichTextBox();
			this.grpNoAdobe = new System.Windows.Forms.GroupBox();
			this.lblNoAdobe = new System.Windows.Forms.Label();
			this.chkNoAdobe = new System.Windows.Forms.CheckBox();
			this.pageSave = new Crownwood.Magic.Controls.WizardPage();
			this.browserHelp = new System.Windows.Forms.WebBrowser();
			this.lnkSaveHelp = new System.Windows.Forms.LinkLabel();
			this.lblSaveWarning = new System.Windows.Forms.Label();
			this.pagePrint = new Crownwood.Magic.Controls.WizardPage();
			this.grpPrintStatus = new System.Windows.Forms.GroupBox();
			this.lblPrintStatus = new System.Windows.Forms.Label();
			this.printDialog = new System.Windows.Forms.PrintDialog();
			this.printDocument = new System.Drawing.Printing.PrintDocument();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.colFormCode1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colTitle1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colPosition1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colFormCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colPosition = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.pageOptions.SuspendLayout();
			this.grpOptions.SuspendLayout();
			this.grpReturnFormat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picElectronic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picPaper)).BeginInit();
			this.grpPrintOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picPrintNonTaxable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picCreatePdf)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picRetain)).BeginInit();
			this.pageAdjust.SuspendLayout();
			this.grpPrinterAdjust.SuspendLayout();
			this.grpOffset.SuspendLayout();
			this.grpScale.SuspendLayout();
			this.grpOutput.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picSave)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picPrint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picPreview)).BeginInit();
			this.pageMessages.SuspendLayout();
			this.pageErrors.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picErrors)).BeginInit();
			this.pageWarnings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picWarnings)).BeginInit();
			this.pageNotices.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picNotices)).BeginInit();
			this.pageMissingInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picMissingInfo)).BeginInit();
			this.pageSelectForms.SuspendLayout();
			this.grpSelected.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridSelected)).BeginInit();
			this.grpAvailable.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridAvailable)).BeginInit();
			this.pageAgreement.SuspendLayout();
			this.grpAgreement.SuspendLayout();
			this.pageSummary.SuspendLayout();
			this.grpNoAdobe.SuspendLayout();
			this.pageSave.SuspendLayout();
			this.pagePrint.SuspendLayout();
			this.grpPrintStatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizard
			// 
			this.wizard.BackColor = System.Drawing.SystemColors.Window;
			this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizard.Location = new System.Drawing.Point(0, 0);
			this.wizard.Name = "wizard";
			this.wizard.Picture = ((System.Drawing.Image)(resources.GetObject("UE.Picture")));
			this.wizard.SelectedIndex = 1;
			this.wizard.ShowHelpButton = Status.Yes;
			this.wizard.Size = new System.Drawing.Size(640, 574);
			this.wizard.TabIndex = 0;
			this.wizard.Title = "PDF Version of ZenleRex Filing:";
			this.wizard.WizardPages.AddRange(new Crownwood.Magic.Controls.WizardPage[] {
            this.pageOptions,
            this.pageAdjust,
            this.pageMessages,
            this.pageErrors,
            this.pageErrorsExtra,
            this.pageWarnings,
            this.pageNotices,
            this.pageMissingInfo,
            this.pageMissingInfoExtra,
            this.pageSelectForms,
            this.pageAgreement,
            this.pageSummary,
            this.pageSave,
            this.pagePrint});
			this.wizard.CancelClick += new System.EventHandler(this.Wizard_CancelClick);
			this.wizard.FinishClick += new System.EventHandler(this.Wizard_FinishClick);
			this.wizard.NextClick += new System.ComponentModel.CancelEventHandler(this.Wizard_NextClick);
			this.wizard.BackClick += new System.ComponentModel.CancelEventHandler(this.Wizard_BackClick);
			this.wizard.Enter += new System.EventHandler(this.Wizard_Enter);
			this.wizard.Leave += new System.EventHandler(this.Wizard_Leave);
			// 
			// pageOptions
			// 
			this.pageOptions.AutoScroll = true;
			this.pageOptions.BackColor = System.Drawing.SystemColors.Control;
			this.pageOptions.CaptionTitle = "";
			this.pageOptions.Controls.Add(this.grpOptions);
			this.pageOptions.FullPage = false;
			this.pageOptions.IsActive = true;
			this.pageOptions.Location = new System.Drawing.Point(0, 0);
			this.pageOptions.Name = "pageOptions";
			this.pageOptions.Selected = false;
			this.pageOptions.Size = new System.Drawing.Size(640, 445);
			this.pageOptions.SubTitle = DO.M(395279);
			this.pageOptions.TabIndex = 3;
			((Crownwood.Magic.Controls.TabPage)this.pageOptions).Title = "";
			this.pageOptions.Leave += new System.EventHandler(this.PageOptions_Leave);
			// 
			// grpOptions
			// 
			this.grpOptions.Controls.Add(this.grpReturnFormat);
			this.grpOptions.Controls.Add(this.grpPrintOptions);
			this.grpOptions.Controls.Add(this.lblElectronicNote);
			this.grpOptions.Controls.Add(this.lblMustPrintNote);
			this.grpOptions.Location = new System.Drawing.Point(12, 16);
			this.grpOptions.Name = "grpOptions";
			this.grpOptions.Size = new System.Drawing.Size(604, 408);
			this.grpOptions.TabIndex = 15;
			this.grpOptions.TabStop = false;
			// 
			// grpReturnFormat
			// 
			this.grpReturnFormat.Controls.Add(this.picElectronic);
			this.grpReturnFormat.Controls.Add(this.picPaper);
			this.grpReturnFormat.Controls.Add(this.rbElectronicFiling);
			this.grpReturnFormat.Controls.Add(this.rbPaperForms);
			this.grpReturnFormat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpReturnFormat.Location = new System.Drawing.Point(6, 18);
			this.grpReturnFormat.Name = "grpReturnFormat";
			this.grpReturnFormat.Size = new System.Drawing.Size(594, 47);
			this.grpReturnFormat.TabIndex = 16;
			this.grpReturnFormat.TabStop = false;
			this.grpReturnFormat.Text = "Format of Returns";
			// 
			// picElectronic
			// 
			this.picElectronic.Image = ((System.Drawing.Image)(resources.GetObject("VP.Image")));
			this.picElectronic.Location = new System.Drawing.Point(325, 11);
			this.picElectronic.Name = "picElectronic";
			this.picElectronic.Size = new System.Drawing.Size(41, 29);
			this.picElectronic.TabIndex = 5;
			this.picElectronic.TabStop = false;
			// 
			// picPaper
			// 
			this.picPaper.Image = ((System.Drawing.Image)(resources.GetObject("JP.Image")));
			this.picPaper.Location = new System.Drawing.Point(27, 17);
			this.picPaper.Name = "picPaper";
			this.picPaper.Size = new System.Drawing.Size(45, 23);
			this.picPaper.TabIndex = 4;
			this.picPaper.TabStop = false;
			// 
			// rbElectronicFiling
			// 
			this.rbElectronicFiling.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbElectronicFiling.Location = new System.Drawing.Point(372, 10);
			this.rbElectronicFiling.Name = "rbElectronicFiling";
			this.rbElectronicFiling.Size = new System.Drawing.Size(216, 30);
			this.rbElectronicFiling.TabIndex = 2;
			this.rbElectronicFiling.Text = "Create for Electronic Filing";
			this.rbElectronicFiling.UseVisualStyleBackColor = true;
			// 
			// rbPaperForms
			// 
			this.rbPaperForms.CheckedChanged += new System.EventHandler(this.ReturnFormat_CheckedChanged);
			this.rbPaperForms.Checked = true;
			this.rbPaperForms.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbPaperForms.Location = new System.Drawing.Point(78, 14);
			this.rbPaperForms.Name = "rbPaperForms";
			this.rbPaperForms.Size = new System.Drawing.Size(218, 29);
			this.rbPaperForms.TabIndex = 0;
			this.rbPaperForms.TabStop = true;
			this.rbPaperForms.Text = "Forms for Taxpayer";
			this.rbPaperForms.UseVisualStyleBackColor = true;
			// 
			// grpPrintOptions
			// 
			this.grpPrintOptions.Controls.Add(this.lnkPrintBack);
			this.grpPrintOptions.Controls.Add(this.lblPrintNonTaxable);
			this.grpPrintOptions.Controls.Add(this.rbPrintNonTaxable);
			this.grpPrintOptions.Controls.Add(this.picPrintNonTaxable);
			this.grpPrintOptions.Controls.Add(this.picCreatePdf);
			this.grpPrintOptions.Controls.Add(this.picRetain);
			this.grpPrintOptions.Controls.Add(this.lblCreatePdf);
			this.grpPrintOptions.Controls.Add(this.rbCreatePdf);
			this.grpPrintOptions.Controls.Add(this.lblRetain);
			this.grpPrintOptions.Controls.Add(this.rbRetain);
			this.grpPrintOptions.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpPrintOptions.Location = new System.Drawing.Point(6, 81);
			this.grpPrintOptions.Name = "grpPrintOptions";
			this.grpPrintOptions.Size = new System.Drawing.Size(594, 201);
			this.grpPrintOptions.TabIndex = 15;
			this.grpPrintOptions.TabStop = false;
			this.grpPrintOptions.Text = "Printing Options";
			// 
			// lnkPrintBack
			// 
			this.lnkPrintBack.AutoSize = true;
			this.lnkPrintBack.Location = new System.Drawing.Point(213, 65);
			this.lnkPrintBack.Name = "lnkPrintBack";
			this.lnkPrintBack.Size = new System.Drawing.Size(243, 15);
			this.lnkPrintBack.TabIndex = 9;
			this.lnkPrintBack.TabStop = true;
			this.lnkPrintBack.Text = "Click here for Print back (PDF) to signature page.";
			// 
			// lblPrintNonTaxable
			// 
			this.lblPrintNonTaxable.Location = new System.Drawing.Point(213, 89);
			this.lblPrintNonTaxable.Name = "lblPrintNonTaxable";
			this.lblPrintNonTaxable.Size = new System.Drawing.Size(371, 50);
			this.lblPrintNonTaxable.TabIndex = 8;
			this.lblPrintNonTaxable.Text = "This option allows you to create tax forms using your printer. If you wish to cre" +
	"ate PDF files, use the Create PDF files option above.";
			// 
			// rbPrintNonTaxable
			// 
			this.rbPrintNonTaxable.AutoSize = true;
			this.rbPrintNonTaxable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbPrintNonTaxable.Location = new System.Drawing.Point(65, 94);
			this.rbPrintNonTaxable.Name = "rbPrintNonTaxable";
			this.rbPrintNonTaxable.Size = new System.Drawing.Size(129, 19);
			this.rbPrintNonTaxable.TabIndex = 7;
			this.rbPrintNonTaxable.Text = "Print Non-Taxable";
			this.rbPrintNonTaxable.UseVisualStyleBackColor = true;
			// 
			// picPrintNonTaxable
			// 
			this.picPrintNonTaxable.Image = ((System.Drawing.Image)(resources.GetObject("DP.Image")));
			this.picPrintNonTaxable.Location = new System.Drawing.Point(15, 94);
			this.picPrintNonTaxable.Name = "picPrintNonTaxable";
			this.picPrintNonTaxable.Size = new System.Drawing.Size(32, 32);
			this.picPrintNonTaxable.TabIndex = 6;
			this.picPrintNonTaxable.TabStop = false;
			// 
			// picCreatePdf
			// 
			this.picCreatePdf.Image = ((System.Drawing.Image)(resources.GetObject("GP.Image")));
			this.picCreatePdf.Location = new System.Drawing.Point(15, 153);
			this.picCreatePdf.Name = "picCreatePdf";
			this.picCreatePdf.Size = new System.Drawing.Size(32, 32);
			this.picCreatePdf.TabIndex = 5;
			this.picCreatePdf.TabStop = false;
			// 
			// picRetain
			// 
			this.picRetain.Image = ((System.Drawing.Image)(resources.GetObject("OP.Image")));
			this.picRetain.Location = new System.Drawing.Point(15, 28);
			this.picRetain.Name = "picRetain";
			this.picRetain.Size = new System.Drawing.Size(32, 32);
			this.picRetain.TabIndex = 4;
			this.picRetain.TabStop = false;
			// 
			// lblCreatePdf
			// 
			this.lblCreatePdf.Location = new System.Drawing.Point(210, 152);
			this.lblCreatePdf.Name = "lblCreatePdf";
			this.lblCreatePdf.Size = new System.Drawing.Size(371, 46);
			this.lblCreatePdf.TabIndex = 3;
			this.lblCreatePdf.Text = "This option allows you to create PDF files with a PDF \"Print Back\" of Form 1363 " +
	"(the field for a signature) that can be printed and provided to the IRS.  This i" +
	"s used for electronic filings.";
			// 
			// rbCreatePdf
			// 
			this.rbCreatePdf.AutoSize = true;
			this.rbCreatePdf.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbCreatePdf.Location = new System.Drawing.Point(65, 153);
			this.rbCreatePdf.Name = "rbCreatePdf";
			this.rbCreatePdf.Size = new System.Drawing.Size(127, 19);
			this.rbCreatePdf.TabIndex = 2;
			this.rbCreatePdf.Text = "Create PDF files";
			this.rbCreatePdf.UseVisualStyleBackColor = true;
			this.rbCreatePdf.CheckedChanged += new System.EventHandler(this.RbCreatePdf_CheckedChanged);
			// 
			// lblRetain
			// 
			this.lblRetain.Location = new System.Drawing.Point(213, 19);
			this.lblRetain.Name = "lblRetain";
			this.lblRetain.Size = new System.Drawing.Size(371, 50);
			this.lblRetain.TabIndex = 1;
			this.lblRetain.Text = "This option allows you to create PDF files for electronically filed tax returns o" +
	"nly.  The PDF files can then be printed using Adobe Reader.";
			// 
			// rbRetain
			// 
			this.rbRetain.AutoSize = true;
			this.rbRetain.Checked = true;
			this.rbRetain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbRetain.Location = new System.Drawing.Point(64, 32);
			this.rbRetain.Name = "rbRetain";
			this.rbRetain.Size = new System.Drawing.Size(149, 19);
			this.rbRetain.TabIndex = 0;
			this.rbRetain.TabStop = true;
			this.rbRetain.Text = "Retain for my records";
			this.rbRetain.UseVisualStyleBackColor = true;
			this.rbRetain.CheckedChanged += new System.EventHandler(this.RbRetain_CheckedChanged);
			// 
			// lblElectronicNote
			// 
			this.lblElectronicNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblElectronicNote.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblElectronicNote.Location = new System.Drawing.Point(13, 350);
			this.lblElectronicNote.Name = "lblElectronicNote";
			this.lblElectronicNote.Size = new System.Drawing.Size(588, 55);
			this.lblElectronicNote.TabIndex = 14;
			this.lblElectronicNote.Text = "If you select the electronic filing format, the electronic forms will be created " +
	"in plain English for your personal review, but the standard and alternate return" +
	" formats MUST be filed as directed in the partnership filing instructions.";
			// 
			// lblMustPrintNote
			// 
			this.lblMustPrintNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMustPrintNote.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblMustPrintNote.Location = new System.Drawing.Point(13, 294);
			this.lblMustPrintNote.Name = "lblMustPrintNote";
			this.lblMustPrintNote.Size = new System.Drawing.Size(581, 41);
			this.lblMustPrintNote.TabIndex = 12;
			this.lblMustPrintNote.Text = "A PDF of the dedicated state electronic filing version of 540NR and/or related for" +
	"ms MUST be printed and submitted to the IRS for EEF compliance.";
			// 
			// pageAdjust
			// 
			this.pageAdjust.AutoScroll = true;
			this.pageAdjust.BackColor = System.Drawing.SystemColors.Control;
			this.pageAdjust.CaptionTitle = "";
			this.pageAdjust.Controls.Add(this.grpPrinterAdjust);
			this.pageAdjust.Controls.Add(this.grpOutput);
			this.pageAdjust.FullPage = false;
			this.pageAdjust.IsActive = true;
			this.pageAdjust.Location = new System.Drawing.Point(0, 0);
			this.pageAdjust.Name = "pageAdjust";
			this.pageAdjust.Size = new System.Drawing.Size(640, 445);
			this.pageAdjust.SubTitle = DO.M(397501);
			this.pageAdjust.TabIndex = 16;
			this.pageAdjust.Enter += new System.EventHandler(this.PageAdjust_Enter);
			this.pageAdjust.Leave += new System.EventHandler(this.PageAdjust_Leave);
			// 
			// grpPrinterAdjust
			// 
			this.grpPrinterAdjust.Controls.Add(this.grpOffset);
			this.grpPrinterAdjust.Controls.Add(this.grpScale);
			this.grpPrinterAdjust.Controls.Add(this.lblAdjustInfo);
			this.grpPrinterAdjust.Location = new System.Drawing.Point(24, 241);
			this.grpPrinterAdjust.Name = "grpPrinterAdjust";
			this.grpPrinterAdjust.Size = new System.Drawing.Size(594, 172);
			this.grpPrinterAdjust.TabIndex = 1;
			this.grpPrinterAdjust.TabStop = false;
			this.grpPrinterAdjust.Text = DO.M(397556);
			// 
			// grpOffset
			// 
			this.grpOffset.Controls.Add(this.lblVerticalOffset);
			this.grpOffset.Controls.Add(this.txtVerticalOffset);
			this.grpOffset.Controls.Add(this.lblHorizontalOffset);
			this.grpOffset.Controls.Add(this.txtHorizontalOffset);
			this.grpOffset.Location = new System.Drawing.Point(303, 56);
			this.grpOffset.Name = "grpOffset";
			this.grpOffset.Size = new System.Drawing.Size(281, 110);
			this.grpOffset.TabIndex = 11;
			this.grpOffset.TabStop = false;
			this.grpOffset.Text = DO.M(394625);
			// 
			// lblVerticalOffset
			// 
			this.lblVerticalOffset.Location = new System.Drawing.Point(55, 67);
			this.lblVerticalOffset.Name = "lblVerticalOffset";
			this.lblVerticalOffset.Size = new System.Drawing.Size(199, 40);
			this.lblVerticalOffset.TabIndex = 3;
			this.lblVerticalOffset.Text = DO.M(397611);
			// 
			// txtVerticalOffset
			// 
			this.txtVerticalOffset.Location = new System.Drawing.Point(7, 67);
			this.txtVerticalOffset.Name = "txtVerticalOffset";
			this.txtVerticalOffset.Size = new System.Drawing.Size(42, 23);
			this.txtVerticalOffset.TabIndex = 2;
			// 
			// lblHorizontalOffset
			// 
			this.lblHorizontalOffset.Location = new System.Drawing.Point(55, 19);
			this.lblHorizontalOffset.Name = "lblHorizontalOffset";
			this.lblHorizontalOffset.Size = new System.Drawing.Size(199, 40);
			this.lblHorizontalOffset.TabIndex = 1;
			this.lblHorizontalOffset.Text = DO.M(397751);
			// 
			// txtHorizontalOffset
			// 
			this.txtHorizontalOffset.Location = new System.Drawing.Point(7, 23);
			this.txtHorizontalOffset.Name = "txtHorizontalOffset";
			this.txtHorizontalOffset.Size = new System.Drawing.Size(42, 23);
			this.txtHorizontalOffset.TabIndex = 0;
			// 
			// grpScale
			// 
			this.grpScale.Controls.Add(this.lblVerticalScale);
			this.grpScale.Controls.Add(this.txtVerticalScale);
			this.grpScale.Controls.Add(this.lblHorizontalScale);
			this.grpScale.Controls.Add(this.txtHorizontalScale);
			this.grpScale.Location = new System.Drawing.Point(15, 56);
			this.grpScale.Name = "grpScale";
			this.grpScale.Size = new System.Drawing.Size(272, 107);
			this.grpScale.TabIndex = 10;
			this.grpScale.TabStop = false;
			this.grpScale.Text = DO.M(397893);
			// 
			// lblVerticalScale
			// 
			this.lblVerticalScale.Location = new System.Drawing.Point(56, 70);
			this.lblVerticalScale.Name = "lblVerticalScale";
			this.lblVerticalScale.Size = new System.Drawing.Size(203, 34);
			this.lblVerticalScale.TabIndex = 3;
			this.lblVerticalScale.Text = DO.M(397904);
			// 
			// txtVerticalScale
			// 
			this.txtVerticalScale.Location = new System.Drawing.Point(8, 67);
			this.txtVerticalScale.Name = "txtVerticalScale";
			this.txtVerticalScale.Size = new System.Drawing.Size(42, 23);
			this.txtVerticalScale.TabIndex = 2;
			// 
			// lblHorizontalScale
			// 
			this.lblHorizontalScale.Location = new System.Drawing.Point(56, 26);
			this.lblHorizontalScale.Name = "lblHorizontalScale";
			this.lblHorizontalScale.Size = new System.Drawing.Size(199, 33);
			this.lblHorizontalScale.TabIndex = 1;
			this.lblHorizontalScale.Text = DO.M(398002);
			this.lblHorizontalScale.Click += new System.EventHandler(this.LblHorizontalScale_Click);
			// 
			// txtHorizontalScale
			// 
			this.txtHorizontalScale.Location = new System.Drawing.Point(7, 23);
			this.txtHorizontalScale.Name = "txtHorizontalScale";
			this.txtHorizontalScale.Size = new System.Drawing.Size(42, 23);
			this.txtHorizontalScale.TabIndex = 0;
			// 
			// lblAdjustInfo
			// 
			this.lblAdjustInfo.Location = new System.Drawing.Point(12, 30);
			this.lblAdjustInfo.Name = "lblAdjustInfo";
			this.lblAdjustInfo.Size = new System.Drawing.Size(576, 23);
			this.lblAdjustInfo.TabIndex = 9;
			this.lblAdjustInfo.Text = DO.M(398098);
			// 
			// grpOutput
			// 
			this.grpOutput.Controls.Add(this.lblSaveInfo);
			this.grpOutput.Controls.Add(this.lblPrintInfo);
			this.grpOutput.Controls.Add(this.lblPreviewInfo);
			this.grpOutput.Controls.Add(this.picSave);
			this.grpOutput.Controls.Add(this.picPrint);
			this.grpOutput.Controls.Add(this.picPreview);
			this.grpOutput.Controls.Add(this.rbSave);
			this.grpOutput.Controls.Add(this.rbPrint);
			this.grpOutput.Controls.Add(this.rbPreview);
			this.grpOutput.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpOutput.Location = new System.Drawing.Point(24, 33);
			this.grpOutput.Name = "grpOutput";
			this.grpOutput.Size = new System.Drawing.Size(594, 179);
			this.grpOutput.TabIndex = 0;
			this.grpOutput.TabStop = false;
			this.grpOutput.Text = DO.M(398257);
			// 
			// lblSaveInfo
			// 
			this.lblSaveInfo.Location = new System.Drawing.Point(213, 133);
			this.lblSaveInfo.Name = "lblSaveInfo";
			this.lblSaveInfo.Size = new System.Drawing.Size(371, 36);
			this.lblSaveInfo.TabIndex = 8;
			this.lblSaveInfo.Text = DO.M(398330);
			// 
			// lblPrintInfo
			// 
			this.lblPrintInfo.Location = new System.Drawing.Point(210, 33);
			this.lblPrintInfo.Name = "lblPrintInfo";
			this.lblPrintInfo.Size = new System.Drawing.Size(374, 36);
			this.lblPrintInfo.TabIndex = 7;
			this.lblPrintInfo.Text = DO.M(398494);
			// 
			// lblPreviewInfo
			// 
			this.lblPreviewInfo.Location = new System.Drawing.Point(213, 85);
			this.lblPreviewInfo.Name = "lblPreviewInfo";
			this.lblPreviewInfo.Size = new System.Drawing.Size(371, 37);
			this.lblPreviewInfo.TabIndex = 6;
			this.lblPreviewInfo.Text = DO.M(398688);
			// 
			// picSave
			// 
			this.picSave.Image = ((System.Drawing.Image)(resources.GetObject(DO.M(398811))));
			this.picSave.Location = new System.Drawing.Point(15, 126);
			this.picSave.Name = "picSave";
			this.picSave.Size = new System.Drawing.Size(32, 32);
			this.picSave.TabIndex = 5;
			this.picSave.TabStop = false;
			// 
			// picPrint
			// 
			this.picPrint.Image = ((System.Drawing.Image)(resources.GetObject(DO.M(398846))));
			this.picPrint.Location = new System.Drawing.Point(15, 25);
			this.picPrint.Name = "picPrint";
			this.picPrint.Size = new System.Drawing.Size(32, 32);
			this.picPrint.TabIndex = 4;
			this.picPrint.TabStop = false;
			// 
			// picPreview
			// 
			this.picPreview.Image = ((System.Drawing.Image)(resources.GetObject(DO.M(398881))));
			this.picPreview.Location = new System.Drawing.Point(15, 76);
			this.picPreview.Name = "picPreview";
			this.picPreview.Size = new System.Drawing.Size(32, 32);
			this.picPreview.TabIndex = 3;
			this.picPreview.TabStop = false;
			// 
			// rbSave
			// 
			this.rbSave.AutoSize = true;
			this.rbSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbSave.Location = new System.Drawing.Point(64, 133);
			this.rbSave.Name = "rbSave";
			this.rbSave.Size = new System.Drawing.Size(134, 19);
			this.rbSave.TabIndex = 2;
			this.rbSave.Text = DO.M(8974);
			this.rbSave.UseVisualStyleBackColor = true;
			this.rbSave.CheckedChanged += new System.EventHandler(this.RbSave_CheckedChanged);
			// 
			// rbPrint
			// 
			this.rbPrint.AutoSize = true;
			this.rbPrint.Checked = true;
			this.rbPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbPrint.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.rbPrint.ImageIndex = 0;
			this.rbPrint.Location = new System.Drawing.Point(64, 31);
			this.rbPrint.Name = "rbPrint";
			this.rbPrint.Size = new System.Drawing.Size(55, 19);
			this.rbPrint.TabIndex = 1;
			this.rbPrint.TabStop = true;
			this.rbPrint.Text = "Print";
			this.rbPrint.UseVisualStyleBackColor = true;
			// 
			// rbPreview
			// 
			this.rbPreview.AutoSize = true;
			this.rbPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbPreview.Location = new System.Drawing.Point(64, 79);
			this.rbPreview.Name = "rbPreview";
			this.rbPreview.Size = new System.Drawing.Size(105, 19);
			this.rbPreview.TabIndex = 0;
			this.rbPreview.Text = DO.M(398983);
			this.rbPreview.UseVisualStyleBackColor = true;
			this.rbPreview.CheckedChanged += new System.EventHandler(this.RbPreview_CheckedChanged);
			// 
			// pageMessages
			// 
			this.pageMessages.AutoScroll = true;
			this.pageMessages.BackColor = System.Drawing.SystemColors.Control;
			this.pageMessages.CaptionTitle = "";
			this.pageMessages.Controls.Add(this.messageControl);
			this.pageMessages.FullPage = false;
			this.pageMessages.IsActive = true;
			this.pageMessages.Location = new System.Drawing.Point(0, 0);
			this.pageMessages.Name = "pageMessages";
			this.pageMessages.Selected = false;
			this.pageMessages.Size = new System.Drawing.Size(640, 445);
			this.pageMessages.SubTitle = "Electronic Return Messages for Electronic Filing Authentication";
			this.pageMessages.TabIndex = 15;
			this.pageMessages.Enter += new System.EventHandler(this.PageMessages_Enter);
			// 
			// messageControl
			// 
			this.messageControl.Location = new System.Drawing.Point(6, 14);
			this.messageControl.Name = "messageControl";
			this.messageControl.Size = new System.Drawing.Size(631, 409);
			this.messageControl.TabIndex = 0;
			// 
			// pageErrors
			// 
			this.pageErrors.AutoScroll = true;
			this.pageErrors.BackColor = System.Drawing.SystemColors.Control;
			this.pageErrors.CaptionTitle = "";
			this.pageErrors.Controls.Add(this.picErrors);
			this.pageErrors.Controls.Add(this.lstErrors);
			this.pageErrors.Controls.Add(this.lblErrors);
			this.pageErrors.FullPage = false;
			this.pageErrors.IsActive = true;
			this.pageErrors.Location = new System.Drawing.Point(0, 0);
			this.pageErrors.Name = "pageErrors";
			this.pageErrors.Selected = false;
			this.pageErrors.Size = new System.Drawing.Size(640, 445);
			this.pageErrors.SubTitle = "Electronic filing securely files electronically and requires electronic filing au" +
	"thentication forms.";
			this.pageErrors.TabIndex = 6;
			this.pageErrors.Enter += new System.EventHandler(this.PageErrors_Enter);
			this.pageErrors.Leave += new System.EventHandler(this.PageErrors_Leave);
			// 
			// picErrors
			// 
			this.picErrors.Image = ((System.Drawing.Image)(resources.GetObject("JE.Image")));
			this.picErrors.Location = new System.Drawing.Point(8, 16);
			this.picErrors.Name = "picErrors";
			this.picErrors.Size = new System.Drawing.Size(32, 32);
			this.picErrors.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picErrors.TabIndex = 18;
			this.picErrors.TabStop = false;
			// 
			// lstErrors
			// 
			this.lstErrors.BackColor = System.Drawing.SystemColors.Window;
			this.lstErrors.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lstErrors.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstErrors.ItemHeight = 16;
			this.lstErrors.Location = new System.Drawing.Point(16, 72);
			this.lstErrors.Name = "lstErrors";
			this.lstErrors.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.lstErrors.Size = new System.Drawing.Size(608, 354);
			this.lstErrors.TabIndex = 3;
			// 
			// lblErrors
			// 
			this.lblErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblErrors.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblErrors.Location = new System.Drawing.Point(56, 8);
			this.lblErrors.Name = "lblErrors";
			this.lblErrors.Size = new System.Drawing.Size(552, 64);
			this.lblErrors.TabIndex = 17;
			this.lblErrors.Text = resources.GetString(DO.M(399196));
			// 
			// pageErrorsExtra
			// 
			this.pageErrorsExtra.CaptionTitle = "";
			this.pageErrorsExtra.FullPage = false;
			this.pageErrorsExtra.IsActive = true;
			this.pageErrorsExtra.Location = new System.Drawing.Point(0, 0);
			this.pageErrorsExtra.Name = "pageErrorsExtra";
			this.pageErrorsExtra.Selected = false;
			this.pageErrorsExtra.Size = new System.Drawing.Size(640, 445);
			this.pageErrorsExtra.SubTitle = "Electronic filing securely files electronically and requires electronic filing au" +
	"thentication forms.";
			this.pageErrorsExtra.TabIndex = 20;
			// 
			// pageWarnings
			// 
			this.pageWarnings.AutoScroll = true;
			this.pageWarnings.BackColor = System.Drawing.SystemColors.Control;
			this.pageWarnings.CaptionTitle = "";
			this.pageWarnings.Controls.Add(this.picWarnings);
			this.pageWarnings.Controls.Add(this.lstWarnings);
			this.pageWarnings.Controls.Add(this.lblWarnings);
			this.pageWarnings.FullPage = false;
			this.pageWarnings.IsActive = true;
			this.pageWarnings.Location = new System.Drawing.Point(0, 0);
			this.pageWarnings.Name = "pageWarnings";
			this.pageWarnings.Selected = false;
			this.pageWarnings.Size = new System.Drawing.Size(640, 445);
			this.pageWarnings.SubTitle = DO.M(399265);
			this.pageWarnings.TabIndex = 13;
			this.pageWarnings.Enter += new System.EventHandler(this.PageWarnings_Enter);
			this.pageWarnings.Leave += new System.EventHandler(this.PageWarnings_Leave);
			// 
			// picWarnings
			// 
			this.picWarnings.Image = ((System.Drawing.Image)(resources.GetObject(DO.M(399294))));
			this.picWarnings.Location = new System.Drawing.Point(12, 21);
			this.picWarnings.Name = "picWarnings";
			this.picWarnings.Size = new System.Drawing.Size(32, 32);
			this.picWarnings.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picWarnings.TabIndex = 21;
			this.picWarnings.TabStop = false;
			// 
			// lstWarnings
			// 
			this.lstWarnings.BackColor = System.Drawing.SystemColors.Window;
			this.lstWarnings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstWarnings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lstWarnings.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstWarnings.ItemHeight = 16;
			this.lstWarnings.Location = new System.Drawing.Point(20, 77);
			this.lstWarnings.Name = "lstWarnings";
			this.lstWarnings.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.lstWarnings.Size = new System.Drawing.Size(604, 354);
			this.lstWarnings.TabIndex = 19;
			// 
			// lblWarnings
			// 
			this.lblWarnings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblWarnings.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblWarnings.Location = new System.Drawing.Point(60, 13);
			this.lblWarnings.Name = "lblWarnings";
			this.lblWarnings.Size = new System.Drawing.Size(552, 64);
			this.lblWarnings.TabIndex = 20;
			this.lblWarnings.Text = DO.M(399352);
			// 
			// pageNotices
			// 
			this.pageNotices.CaptionTitle = "";
			this.pageNotices.Controls.Add(this.picNotices);
			this.pageNotices.Controls.Add(this.lstNotices);
			this.pageNotices.Controls.Add(this.lblNotices);
			this.pageNotices.FullPage = false;
			this.pageNotices.IsActive = true;
			this.pageNotices.Location = new System.Drawing.Point(0, 0);
			this.pageNotices.Name = "pageNotices";
			this.pageNotices.Selected = false;
			this.pageNotices.Size = new System.Drawing.Size(640, 445);
			this.pageNotices.SubTitle = DO.M(399265);
			this.pageNotices.TabIndex = 19;
			this.pageNotices.Enter += new System.EventHandler(this.PageNotices_Enter);
			this.pageNotices.Leave += new System.EventHandler(this.PageNotices_Leave);
			// 
			// picNotices
			// 
			this.picNotices.Image = ((System.Drawing.Image)(resources.GetObject(DO.M(140536))));
			this.picNotices.Location = new System.Drawing.Point(14, 21);
			this.picNotices.Name = "picNotices";
			this.picNotices.Size = new System.Drawing.Size(32, 32);
			this.picNotices.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picNotices.TabIndex = 24;
			this.picNotices.TabStop = false;
			// 
			// lstNotices
			// 
			this.lstNotices.BackColor = System.Drawing.SystemColors.Window;
			this.lstNotices.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstNotices.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lstNotices.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstNotices.ItemHeight = 16;
			this.lstNotices.Location = new System.Drawing.Point(22, 77);
			this.lstNotices.Name = "lstNotices";
			this.lstNotices.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.lstNotices.Size = new System.Drawing.Size(604, 354);
			this.lstNotices.TabIndex = 22;
			// 
			// lblNotices
			// 
			this.lblNotices.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNotices.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblNotices.Location = new System.Drawing.Point(62, 13);
			this.lblNotices.Name = "lblNotices";
			this.lblNotices.Size = new System.Drawing.Size(552, 64);
			this.lblNotices.TabIndex = 23;
			this.lblNotices.Text = DO.M(399352);
			// 
			// pageMissingInfo
			// 
			this.pageMissingInfo.AutoScroll = true;
			this.pageMissingInfo.BackColor = System.Drawing.SystemColors.Control;
			this.pageMissingInfo.CaptionTitle = "";
			this.pageMissingInfo.Controls.Add(this.picMissingInfo);
			this.pageMissingInfo.Controls.Add(this.lblMissingInfo);
			this.pageMissingInfo.Controls.Add(this.pnlMissingInfo);
			this.pageMissingInfo.FullPage = false;
			this.pageMissingInfo.IsActive = true;
			this.pageMissingInfo.Location = new System.Drawing.Point(0, 0);
			this.pageMissingInfo.Name = "pageMissingInfo";
			this.pageMissingInfo.Selected = false;
			this.pageMissingInfo.Size = new System.Drawing.Size(640, 445);
			this.pageMissingInfo.SubTitle = DO.M(399719);
			this.pageMissingInfo.TabIndex = 14;
			this.pageMissingInfo.Enter += new System.EventHandler(this.PageMissingInfo_Enter);
			this.pageMissingInfo.Leave += new System.EventHandler(this.PageMissingInfo_Leave);
			// 
			// picMissingInfo
			// 
			this.picMissingInfo.Image = ((System.Drawing.Image)(resources.GetObject(DO.M(362886))));
			this.picMissingInfo.Location = new System.Drawing.Point(4, 10);
			this.picMissingInfo.Name = "picMissingInfo";
			this.picMissingInfo.Size = new System.Drawing.Size(32, 40);
			this.picMissingInfo.TabIndex = 22;
			this.picMissingInfo.TabStop = false;
			// 
			// lblMissingInfo
			// 
			this.lblMissingInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMissingInfo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblMissingInfo.Location = new System.Drawing.Point(44, 10);
			this.lblMissingInfo.Name = "lblMissingInfo";
			this.lblMissingInfo.Size = new System.Drawing.Size(592, 48);
			this.lblMissingInfo.TabIndex = 21;
			this.lblMissingInfo.Text = DO.M(399794);
			// 
			// pnlMissingInfo
			// 
			this.pnlMissingInfo.AutoScroll = true;
			this.pnlMissingInfo.BackColor = System.Drawing.SystemColors.Window;
			this.pnlMissingInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlMissingInfo.Location = new System.Drawing.Point(20, 66);
			this.pnlMissingInfo.Name = "pnlMissingInfo";
			this.pnlMissingInfo.Size = new System.Drawing.Size(608, 368);
			this.pnlMissingInfo.TabIndex = 20;
			// 
			// pageMissingInfoExtra
			// 
			this.pageMissingInfoExtra.CaptionTitle = "";
			this.pageMissingInfoExtra.FullPage = false;
			this.pageMissingInfoExtra.IsActive = true;
			this.pageMissingInfoExtra.Location = new System.Drawing.Point(0, 0);
			this.pageMissingInfoExtra.Name = "pageMissingInfoExtra";
			this.pageMissingInfoExtra.Selected = false;
			this.pageMissingInfoExtra.Size = new System.Drawing.Size(640, 445);
			this.pageMissingInfoExtra.SubTitle = DO.M(399719);
			this.pageMissingInfoExtra.TabIndex = 21;
			// 
			// pageSelectForms
			// 
			this.pageSelectForms.AutoScroll = true;
			this.pageSelectForms.BackColor = System.Drawing.SystemColors.Control;
			this.pageSelectForms.CaptionTitle = "";
			this.pageSelectForms.Controls.Add(this.btnRemove);
			this.pageSelectForms.Controls.Add(this.btnAdd);
			this.pageSelectForms.Controls.Add(this.grpSelected);
			this.pageSelectForms.Controls.Add(this.grpAvailable);
			this.pageSelectForms.FullPage = false;
			this.pageSelectForms.IsActive = true;
			this.pageSelectForms.Location = new System.Drawing.Point(0, 0);
			this.pageSelectForms.Name = "pageSelectForms";
			this.pageSelectForms.Selected = false;
			this.pageSelectForms.Size = new System.Drawing.Size(640, 445);
			this.pageSelectForms.SubTitle = DO.M(400225);
			this.pageSelectForms.TabIndex = 17;
			// 
			// btnRemove
			// 
			this.btnRemove.Image = ((System.Drawing.Image)(resources.GetObject(DO.M(400308))));
			this.btnRemove.Location = new System.Drawing.Point(296, 246);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(46, 46);
			this.btnRemove.TabIndex = 3;
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.BtnRemove_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject(DO.M(400342))));
			this.btnAdd.Location = new System.Drawing.Point(296, 171);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(46, 46);
			this.btnAdd.TabIndex = 2;
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
			// 
			// grpSelected
			// 
			this.grpSelected.Controls.Add(this.gridSelected);
			this.grpSelected.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpSelected.Location = new System.Drawing.Point(348, 12);
			this.grpSelected.Name = "grpSelected";
			this.grpSelected.Size = new System.Drawing.Size(280, 430);
			this.grpSelected.TabIndex = 1;
			this.grpSelected.TabStop = false;
			this.grpSelected.Text = DO.M(400397);
			// 
			// gridSelected
			// 
			this.gridSelected.AllowUserToAddRows = false;
			selectedAlternateStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.gridSelected.AlternatingRowsDefaultCellStyle = selectedAlternateStyle;
			this.gridSelected.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridSelected.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSelectedCode,
            this.colSelectedTitle,
            this.colSelectedPosition});
			this.gridSelected.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.gridSelected.Location = new System.Drawing.Point(5, 30);
			this.gridSelected.Name = "gridSelected";
			this.gridSelected.RowHeadersVisible = false;
			this.gridSelected.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gridSelected.Size = new System.Drawing.Size(270, 394);
			this.gridSelected.TabIndex = 0;
			this.gridSelected.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
			this.gridSelected.DoubleClick += new System.EventHandler(this.GridSelected_DoubleClick);
			// 
			// colSelectedCode
			// 
			this.colSelectedCode.HeaderText = "Code";
			this.colSelectedCode.Name = DO.M(400462);
			this.colSelectedCode.Width = 110;
			// 
			// colSelectedTitle
			// 
			this.colSelectedTitle.HeaderText = "Title";
			this.colSelectedTitle.Name = DO.M(400473);
			this.colSelectedTitle.Width = 310;
			// 
			// colSelectedPosition
			// 
			this.colSelectedPosition.HeaderText = "Position";
			this.colSelectedPosition.Name = DO.M(400489);
			this.colSelectedPosition.Visible = false;
			// 
			// grpAvailable
			// 
			this.grpAvailable.Controls.Add(this.gridAvailable);
			this.grpAvailable.ForeColor = System.Drawing.SystemColors.ControlText;
			this.grpAvailable.Location = new System.Drawing.Point(12, 12);
			this.grpAvailable.Name = "grpAvailable";
			this.grpAvailable.Size = new System.Drawing.Size(280, 430);
			this.grpAvailable.TabIndex = 0;
			this.grpAvailable.TabStop = false;
			this.grpAvailable.Text = DO.M(400531);
			// 
			// gridAvailable
			// 
			this.gridAvailable.AllowUserToAddRows = false;
			availableAlternateStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.gridAvailable.AlternatingRowsDefaultCellStyle = availableAlternateStyle;
			this.gridAvailable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridAvailable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAvailableCode,
            this.colAvailableTitle,
            this.colAvailablePosition});
			this.gridAvailable.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.gridAvailable.Location = new System.Drawing.Point(5, 30);
			this.gridAvailable.Name = "gridAvailable";
			this.gridAvailable.RowHeadersVisible = false;
			this.gridAvailable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gridAvailable.Size = new System.Drawing.Size(270, 394);
			this.gridAvailable.TabIndex = 0;
			this.gridAvailable.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
			this.gridAvailable.DoubleClick += new System.EventHandler(this.GridAvailable_DoubleClick);
			// 
			// colAvailableCode
			// 
			this.colAvailableCode.HeaderText = "Code";
			this.colAvailableCode.Name = "Code";
			this.colAvailableCode.Width = 110;
			// 
			// colAvailableTitle
			// 
			this.colAvailableTitle.HeaderText = "Title";
			this.colAvailableTitle.Name = DO.M(44434);
			this.colAvailableTitle.Width = 310;
			// 
			// colAvailablePosition
			// 
			this.colAvailablePosition.HeaderText = "Position";
			this.colAvailablePosition.Name = "Position";
			this.colAvailablePosition.Visible = false;
			// 
			// pageAgreement
			// 
			this.pageAgreement.AutoScroll = true;
			this.pageAgreement.BackColor = System.Drawing.SystemColors.Control;
			this.pageAgreement.CaptionTitle = "";
			this.pageAgreement.Controls.Add(this.grpAgreement);
			this.pageAgreement.Controls.Add(this.rtbAgreement);
			this.pageAgreement.FullPage = false;
			this.pageAgreement.IsActive = true;
			this.pageAgreement.Location = new System.Drawing.Point(0, 0);
			this.pageAgreement.Name = "pageAgreement";
			this.pageAgreement.Selected = false;
			this.pageAgreement.Size = new System.Drawing.Size(640, 445);
			this.pageAgreement.SubTitle = "Preface to 540NR licensed electronic filer system.";
			this.pageAgreement.TabIndex = 12;
			this.pageAgreement.Enter += new System.EventHandler(this.PageAgreement_Enter);
			this.pageAgreement.Leave += new System.EventHandler(this.PageAgreement_Leave);
			// 
			// grpAgreement
			// 
			this.grpAgreement.Controls.Add(this.lblApprove);
			this.grpAgreement.Controls.Add(this.rbApproveYes);
			this.grpAgreement.Controls.Add(this.lblReadAgreement);
			this.grpAgreement.Controls.Add(this.rbApproveNo);
			this.grpAgreement.Location = new System.Drawing.Point(10, 3);
			this.grpAgreement.Name = "grpAgreement";
			this.grpAgreement.Size = new System.Drawing.Size(614, 100);
			this.grpAgreement.TabIndex = 12;
			this.grpAgreement.TabStop = false;
			// 
			// lblApprove
			// 
			this.lblApprove.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblApprove.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblApprove.Location = new System.Drawing.Point(6, 63);
			this.lblApprove.Name = "lblApprove";
			this.lblApprove.Size = new System.Drawing.Size(442, 24);
			this.lblApprove.TabIndex = 8;
			this.lblApprove.Text = "After reading, do you approve continuance with the electronic filing?";
			// 
			// rbApproveYes
			// 
			this.rbApproveYes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.rbApproveYes.Checked = true;
			this.rbApproveYes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbApproveYes.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbApproveYes.Location = new System.Drawing.Point(550, 63);
			this.rbApproveYes.Name = "rbApproveYes";
			this.rbApproveYes.Size = new System.Drawing.Size(58, 24);
			this.rbApproveYes.TabIndex = 10;
			this.rbApproveYes.TabStop = true;
			this.rbApproveYes.Text = "Yes";
			this.rbApproveYes.UseVisualStyleBackColor = false;
			// 
			// lblReadAgreement
			// 
			this.lblReadAgreement.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblReadAgreement.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblReadAgreement.Location = new System.Drawing.Point(6, 23);
			this.lblReadAgreement.Name = "lblReadAgreement";
			this.lblReadAgreement.Size = new System.Drawing.Size(594, 40);
			this.lblReadAgreement.TabIndex = 11;
			this.lblReadAgreement.Text = "As the next step, you must read the following instructions and Filing Agreement.";
			// 
			// rbApproveNo
			// 
			this.rbApproveNo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.rbApproveNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rbApproveNo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbApproveNo.Location = new System.Drawing.Point(486, 63);
			this.rbApproveNo.Name = "rbApproveNo";
			this.rbApproveNo.Size = new System.Drawing.Size(58, 24);
			this.rbApproveNo.TabIndex = 9;
			this.rbApproveNo.Text = "No";
			this.rbApproveNo.UseVisualStyleBackColor = false;
			// 
			// rtbAgreement
			// 
			this.rtbAgreement.BackColor = System.Drawing.SystemColors.Window;
			this.rtbAgreement.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.rtbAgreement.Location = new System.Drawing.Point(10, 109);
			this.rtbAgreement.Name = "rtbAgreement";
			this.rtbAgreement.Size = new System.Drawing.Size(616, 323);
			this.rtbAgreement.TabIndex = 0;
			this.rtbAgreement.Text = "";
			// 
			// pageSummary
			// 
			this.pageSummary.AutoScroll = true;
			this.pageSummary.BackColor = System.Drawing.SystemColors.Control;
			this.pageSummary.CaptionTitle = "";
			this.pageSummary.Controls.Add(this.rtbSummary);
			this.pageSummary.Controls.Add(this.grpNoAdobe);
			this.pageSummary.FullPage = false;
			this.pageSummary.IsActive = true;
			this.pageSummary.Location = new System.Drawing.Point(0, 0);
			this.pageSummary.Name = "pageSummary";
			this.pageSummary.Selected = false;
			this.pageSummary.Size = new System.Drawing.Size(640, 445);
			this.pageSummary.SubTitle = "To save to a file.";
			this.pageSummary.TabIndex = 8;
			this.pageSummary.Enter += new System.EventHandler(this.PageSummary_Enter);
			this.pageSummary.Leave += new System.EventHandler(this.PageSummary_Leave);
			// 
			// rtbSummary
			// 
			this.rtbSummary.BackColor = System.Drawing.SystemColors.Window;
			this.rtbSummary.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.rtbSummary.BulletIndent = 3;
			this.rtbSummary.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rtbSummary.Location = new System.Drawing.Point(16, 8);
			this.rtbSummary.Name = "rtbSummary";
			this.rtbSummary.ReadOnly = true;
			this.rtbSummary.Size = new System.Drawing.Size(608, 362);
			this.rtbSummary.TabIndex = 22;
			this.rtbSummary.Text = "";
			// 
			// grpNoAdobe
			// 
			this.grpNoAdobe.BackColor = System.Drawing.SystemColors.Control;
			this.grpNoAdobe.Controls.Add(this.lblNoAdobe);
			this.grpNoAdobe.Controls.Add(this.chkNoAdobe);
			this.grpNoAdobe.Location = new System.Drawing.Point(16, 376);
			this.grpNoAdobe.Name = "grpNoAdobe";
			this.grpNoAdobe.Size = new System.Drawing.Size(608, 64);
			this.grpNoAdobe.TabIndex = 25;
			this.grpNoAdobe.TabStop = false;
			// 
			// lblNoAdobe
			// 
			this.lblNoAdobe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNoAdobe.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblNoAdobe.Location = new System.Drawing.Point(45, 28);
			this.lblNoAdobe.Name = "lblNoAdobe";
			this.lblNoAdobe.Size = new System.Drawing.Size(557, 24);
			this.lblNoAdobe.TabIndex = 21;
			this.lblNoAdobe.Text = "Mark here if you do NOT have Adobe Reader (PDF Viewer) to directly print the form" +
	"s.";
			// 
			// chkNoAdobe
			// 
			this.chkNoAdobe.Location = new System.Drawing.Point(23, 25);
			this.chkNoAdobe.Name = "chkNoAdobe";
			this.chkNoAdobe.Size = new System.Drawing.Size(16, 24);
			this.chkNoAdobe.TabIndex = 20;
			// 
			// pageSave
			// 
			this.pageSave.AutoScroll = true;
			this.pageSave.BackColor = System.Drawing.SystemColors.Control;
			this.pageSave.CaptionTitle = "";
			this.pageSave.Controls.Add(this.browserHelp);
			this.pageSave.Controls.Add(this.lnkSaveHelp);
			this.pageSave.Controls.Add(this.lblSaveWarning);
			this.pageSave.FullPage = false;
			this.pageSave.IsActive = true;
			this.pageSave.Location = new System.Drawing.Point(0, 0);
			this.pageSave.Name = "pageSave";
			this.pageSave.Selected = false;
			this.pageSave.Size = new System.Drawing.Size(640, 445);
			this.pageSave.SubTitle = "Save to a file or disk  (If applicable, you may want to save in the HOME or MY DO" +
	"CUMENTS folder.)";
			this.pageSave.TabIndex = 11;
			this.pageSave.Enter += new System.EventHandler(this.PageSave_Enter);
			this.pageSave.Leave += new System.EventHandler(this.PageSave_Leave);
			// 
			// browserHelp
			// 
			this.browserHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.browserHelp.Location = new System.Drawing.Point(0, 0);
			this.browserHelp.MinimumSize = new System.Drawing.Size(20, 20);
			this.browserHelp.Name = "browserHelp";
			this.browserHelp.Size = new System.Drawing.Size(640, 367);
			this.browserHelp.TabIndex = 21;
			// 
			// lnkSaveHelp
			// 
			this.lnkSaveHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lnkSaveHelp.AutoSize = true;
			this.lnkSaveHelp.Font = new System.Drawing.Font("Courier New", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkSaveHelp.Location = new System.Drawing.Point(12, 422);
			this.lnkSaveHelp.Name = "lnkSaveHelp";
			this.lnkSaveHelp.Size = new System.Drawing.Size(320, 18);
			this.lnkSaveHelp.TabIndex = 20;
			this.lnkSaveHelp.TabStop = true;
			this.lnkSaveHelp.Text = "Click here for more about information about saving to a file.";
			this.lnkSaveHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkSaveHelp_LinkClicked);
			// 
			// lblSaveWarning
			// 
			this.lblSaveWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblSaveWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSaveWarning.ForeColor = System.Drawing.Color.Firebrick;
			this.lblSaveWarning.Location = new System.Drawing.Point(12, 370);
			this.lblSaveWarning.Name = "lblSaveWarning";
			this.lblSaveWarning.Size = new System.Drawing.Size(616, 52);
			this.lblSaveWarning.TabIndex = 19;
			this.lblSaveWarning.Text = DO.M(401441);
			this.lblSaveWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pagePrint
			// 
			this.pagePrint.AutoScroll = true;
			this.pagePrint.BackColor = System.Drawing.SystemColors.Control;
			this.pagePrint.CaptionTitle = "";
			this.pagePrint.Controls.Add(this.grpPrintStatus);
			this.pagePrint.FullPage = false;
			this.pagePrint.IsActive = true;
			this.pagePrint.Location = new System.Drawing.Point(0, 0);
			this.pagePrint.Name = "pagePrint";
			this.pagePrint.Selected = false;
			this.pagePrint.Size = new System.Drawing.Size(640, 445);
			this.pagePrint.SubTitle = "If your returns need to be printed for your records, you can do so by selecting t" +
	"he print button.";
			this.pagePrint.TabIndex = 18;
			this.pagePrint.Enter += new System.EventHandler(this.PagePrint_Enter);
			// 
			// grpPrintStatus
			// 
			this.grpPrintStatus.Controls.Add(this.lblPrintStatus);
			this.grpPrintStatus.ForeColor = System.Drawing.Color.Blue;
			this.grpPrintStatus.Location = new System.Drawing.Point(25, 89);
			this.grpPrintStatus.Name = "grpPrintStatus";
			this.grpPrintStatus.Size = new System.Drawing.Size(570, 175);
			this.grpPrintStatus.TabIndex = 0;
			this.grpPrintStatus.TabStop = false;
			// 
			// lblPrintStatus
			// 
			this.lblPrintStatus.AutoSize = true;
			this.lblPrintStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPrintStatus.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblPrintStatus.Location = new System.Drawing.Point(137, 75);
			this.lblPrintStatus.Name = "lblPrintStatus";
			this.lblPrintStatus.Size = new System.Drawing.Size(250, 16);
			this.lblPrintStatus.TabIndex = 0;
			this.lblPrintStatus.Text = DO.M(401811);
			// 
			// printDocument
			// 
			this.printDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.PrintDocument_BeginPrint);
			this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocument_PrintPage);
			this.printDocument.QueryPageSettings += new System.Drawing.Printing.QueryPageSettingsEventHandler(this.PrintDocument_QueryPageSettings);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(DO.M(32413))));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, DO.M(401886));
			this.imageList.Images.SetKeyName(1, DO.M(401915));
			this.imageList.Images.SetKeyName(2, DO.M(401950));
			// 
			// colFormCode1
			// 
			this.colFormCode1.HeaderText = "Code";
			this.colFormCode1.Name = "colFormCode1";
			this.colFormCode1.Width = 110;
			// 
			// colTitle1
			// 
			this.colTitle1.HeaderText = "Title";
			this.colTitle1.Name = "colTitle1";
			this.colTitle1.Width = 310;
			// 
			// colPosition1
			// 
			this.colPosition1.HeaderText = "Position";
			this.colPosition1.Name = "colPosition1";
			this.colPosition1.Visible = false;
			// 
			// colFormCode
			// 
			this.colFormCode.HeaderText = "Code";
			this.colFormCode.Name = "colFormCode";
			this.colFormCode.Width = 110;
			// 
			// colTitle
			// 
			this.colTitle.HeaderText = "Title";
			this.colTitle.Name = "colTitle";
			this.colTitle.Width = 310;
			// 
			// colPosition
			// 
			this.colPosition.HeaderText = "Position";
			this.colPosition.Name = "colPosition";
			this.colPosition.Visible = false;
			// 
			// UV
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(640, 574);
			this.Controls.Add(this.wizard);
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UV";
			this.helpProvider.SetShowHelp(this, true);
			this.Text = "PDF Version of ZenleRex Filing:";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.UV_Closing);
			this.Load += new System.EventHandler(this.UV_Load);
			this.pageOptions.ResumeLayout(false);
			this.grpOptions.ResumeLayout(false);
			this.grpReturnFormat.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picElectronic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picPaper)).EndInit();
			this.grpPrintOptions.ResumeLayout(false);
			this.grpPrintOptions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picPrintNonTaxable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picCreatePdf)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picRetain)).EndInit();
			this.pageAdjust.ResumeLayout(false);
			this.grpPrinterAdjust.ResumeLayout(false);
			this.grpOffset.ResumeLayout(false);
			this.grpOffset.PerformLayout();
			this.grpScale.ResumeLayout(false);
			this.grpScale.PerformLayout();
			this.grpOutput.ResumeLayout(false);
			this.grpOutput.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picSave)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picPrint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picPreview)).EndInit();
			this.pageMessages.ResumeLayout(false);
			this.pageErrors.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picErrors)).EndInit();
			this.pageWarnings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picWarnings)).EndInit();
			this.pageNotices.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picNotices)).EndInit();
			this.pageMissingInfo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picMissingInfo)).EndInit();
			this.pageSelectForms.ResumeLayout(false);
			this.grpSelected.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridSelected)).EndInit();
			this.grpAvailable.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridAvailable)).EndInit();
			this.pageAgreement.ResumeLayout(false);
			this.grpAgreement.ResumeLayout(false);
			this.pageSummary.ResumeLayout(false);
			this.grpNoAdobe.ResumeLayout(false);
			this.pageSave.ResumeLayout(false);
			this.pageSave.PerformLayout();
			this.pagePrint.ResumeLayout(false);
			this.grpPrintStatus.ResumeLayout(false);
			this.grpPrintStatus.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Both radio states set the same three skip markers, so switching the return format leaves
		/// the extra pages and the notices page skipped.
		/// </summary>
		private void ReturnFormat_CheckedChanged(object sender, EventArgs e)
		{
			if (this.rbPaperForms.Checked)
			{
				pageErrorsExtra.Tag = DO.M(16794);
				pageMissingInfoExtra.Tag = DO.M(16794);
				pageNotices.Tag = DO.M(16794);
				return;
			}
			pageErrorsExtra.Tag = DO.M(16794);
			pageMissingInfoExtra.Tag = DO.M(16794);
			pageNotices.Tag = DO.M(16794);
		}

		private void PageNotices_Leave(object sender, EventArgs e)
		{
		}

		private void PageNotices_Enter(object sender, EventArgs e)
		{
			this.FillMessageList(lstNotices, noticeMessages);
		}

		private void PrintDocument_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
		{
		}

		/// <summary>
		/// Runs messageControl.B on each visit and locks Next until OnMessagesAccepted runs.
		/// </summary>
		private void PageMessages_Enter(object sender, EventArgs e)
		{
			messageControl.B();
			this.wizard.EnableNextButton = Status.No;
		}

		/// <summary>
		/// In preview-only mode, picking any other output shows a message and re-checks preview;
		/// the re-check raises this event again, but with preview checked the condition fails, so
		/// it does not loop.
		/// </summary>
		private void RbPreview_CheckedChanged(object sender, EventArgs e)
		{
			if (previewOnly && !rbPreview.Checked)
			{
				if (JRM.C == BLM.English)
				{
					MessageBox.Show(this, DO.M(401988), DO.M(34070), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					MessageBox.Show(this, DO.M(402686), DO.M(34977), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				rbPreview.Checked = true;
			}
		}

		private void UV_Load(object sender, EventArgs e)
		{
			if (JRM.C == BLM.English)
			{
				if (SO.HE)
				{
					this.lblMustPrintNote.Text = DO.M(403782);
				}
			}
			if (JRM.C == BLM.French)
			{
				this.ApplyFrenchText();
			}
		}

		/// <summary>
		/// Wraps each message for the list box: while more than 80 characters remain, it cuts at
		/// the first split token found at or after index 80 and keeps the token at the start of the
		/// remainder. A 200 character message with tokens at 95 and 170 gives lines of 95, 75 and
		/// 30 characters. A remainder with no token after 80 is added whole. The first line and
		/// continuation lines get different prefixes, and a separator item follows each message.
		/// </summary>
		private void FillMessageList(ListBox list, StringCollection messages)
		{
			int maxLength = 80;
			list.Items.Clear();
			foreach (string message in messages)
			{
				string rest = message;
				bool continued = false;
				while (rest.Length > maxLength)
				{
					int split = rest.IndexOf(DO.M(62), maxLength);
					if (split == -1)
					{
						break;
					}
					string line = rest.Substring(0, split);
					rest = rest.Substring(split);
					list.Items.Add((continued ? DO.M(403941) : DO.M(403936)) + line);
					continued = true;
				}
				list.Items.Add((continued ? DO.M(403941) : DO.M(403936)) + rest);
				list.Items.Add(DO.M(62));
			}
		}

		/// <summary>
		/// Renders the summary text onto the printed page through EM_FORMATRANGE. Margins come from
		/// MarginBounds plus a 200 twip top and 150 twip left inset, and the page size from
		/// PageBounds; with zero margins set in the constructor, both start from the full page.
		/// wParam 1 asks the control to draw rather than only measure. The return value is the
		/// index of the first character that did not fit, and RenderPage ignores it, so only the
		/// text that fits one page is printed.
		/// </summary>
		public int BS(PrintPageEventArgs e)
		{
			Rect margins;
			margins.Top = (int)(e.MarginBounds.Top * TwipsPerHundredthInch) + 200;
			margins.Bottom = (int)(e.MarginBounds.Bottom * TwipsPerHundredthInch);
			margins.Left = (int)(e.MarginBounds.Left * TwipsPerHundredthInch) + 150;
			margins.Right = (int)(e.MarginBounds.Right * TwipsPerHundredthInch);
			Rect page;
			page.Top = (int)(e.PageBounds.Top * TwipsPerHundredthInch);
			page.Bottom = (int)(e.PageBounds.Bottom * TwipsPerHundredthInch);
			page.Left = (int)(e.PageBounds.Left * TwipsPerHundredthInch);
			page.Right = (int)(e.PageBounds.Right * TwipsPerHundredthInch);
			// The device context is borrowed from the Graphics and must be released before the
			// Graphics is used again, so ReleaseHdc follows the message.
			IntPtr hdc = e.Graphics.GetHdc();
			FormatRange range = default(FormatRange);
			range.Chars.Max = this.rtbSummary.Text.Length;
			range.Chars.Min = 0;
			range.Hdc = hdc;
			range.HdcTarget = hdc;
			range.Rc = margins;
			range.RcPage = page;
			IntPtr wParam = new IntPtr(1);
			// The structure is copied to unmanaged memory for the message; SendMessage returns
			// only after the control has finished, so the block can be freed straight away.
			IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(range));
			Marshal.StructureToPtr(range, lParam, false);
			IntPtr result = SendMessage(this.rtbSummary.Handle, EmFormatRange, wParam, lParam);
			Marshal.FreeCoTaskMem(lParam);
			e.Graphics.ReleaseHdc(hdc);
			return result.ToInt32();
		}

		/// <summary>
		/// Resets the blocking state from the form engine: it is true only when WD(false) returns
		/// an empty collection. PageErrors_Enter may then clear it again.
		/// </summary>
		private void PageOptions_Leave(object sender, EventArgs e)
		{
			noBlockingErrors = taxReturn.TE.WD(false).Count == 0;
		}

		/// <summary>
		/// Any error other than the two optional-information messages marks the return as blocked;
		/// a list made only of those two leaves noBlockingErrors as it was.
		/// </summary>
		private void PageErrors_Enter(object sender, EventArgs e)
		{
			if (errorMessages.Count != 0)
			{
				this.FillMessageList(this.lstErrors, errorMessages);
				for (int i = 0; i < errorMessages.Count; i++)
				{
					if (!errorMessages[i].Equals(OBY.W(DBY.OptionalInformationMissing)) && !errorMessages[i].Equals(OBY.W(DBY.OptionalInformationIncomplete)))
					{
						noBlockingErrors = false;
						return;
					}
				}
			}
		}

		private void PageErrors_Leave(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Builds the "part of total" label. Three name tokens fix the total at 4 and a fourth at
		/// 2. Otherwise it counts the pageFiles entries that contain this name without its last six
		/// characters; the name's own entry is among them, so three entries sharing that stem give
		/// a total of 3. A name shorter than six characters throws.
		/// </summary>
		private string GetPageLabel(int part, string pageFile)
		{
			int total = 0;
			if (pageFile.IndexOf(DO.M(403946)) != -1 || pageFile.IndexOf(DO.M(403957)) != -1 || pageFile.IndexOf(DO.M(403968)) != -1)
			{
				total = 4;
			}
			else if (pageFile.IndexOf(DO.M(218965)) != -1)
			{
				total = 2;
			}
			else
			{
				foreach (string file in this.pageFiles)
				{
					if (file.IndexOf(pageFile.Substring(0, pageFile.Length - 6)) != -1)
					{
						total++;
					}
				}
			}
			if (JRM.C == BLM.English)
			{
				return string.Format(DO.M(5089), part, total);
			}
			return string.Format(DO.M(5120), part, total);
		}

		private void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
		{
		}

		private void DrawText(PrintPageEventArgs e, string text, float size, PointF position)
		{
			this.DrawText(e, text, size, position, false);
		}

		/// <summary>
		/// The GDI+ overloads draw in Courier New at the given point size; the PDF overloads draw
		/// the same text with WinAnsi encoding. Both draw in black at the given position.
		/// </summary>
		private void DrawText(PrintPageEventArgs e, string text, float size, PointF position, bool bold)
		{
			SolidBrush brush = new SolidBrush(Color.Black);
			Font font = new Font(new FontFamily("Courier New"), size, bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			e.Graphics.DrawString(text, font, brush, position);
		}

		private void DrawText(MD page, string text, float size, PointF position)
		{
			this.DrawText(page, text, size, position, false);
		}

		private void DrawText(MD page, string text, float size, PointF position, bool bold)
		{
			XSolidBrush brush = new XSolidBrush(XColors.Black);
			XFont font = new XFont("Courier New", size, bold ? XFontStyle.Bold : XFontStyle.Regular, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
			page.M.DrawString(text, font, brush, position);
		}

		/// <summary>
		/// Stem of the temporary electronic file: up to 8 characters of the last name and up to 8
		/// of the first, with two tokens replaced, uppercased and placed in the network save folder
		/// with a fixed suffix. An 11 character last name and a 5 character first name give an 8 +
		/// 5 = 13 character stem.
		/// </summary>
		private string TempPdfPath
		{
			get
			{
				string lastName = taxReturn.HA(DO.M(26), DO.M(43)).ToString();
				string firstName = taxReturn.HA(DO.M(26), DO.M(65)).ToString();
				int lastLength = lastName.Length > 8 ? 8 : lastName.Length;
				int firstLength = firstName.Length > 8 ? 8 : firstName.Length;
				string path = lastName.Substring(0, lastLength) + firstName.Substring(0, firstLength);
				path = path.Replace(DO.M(62), DO.M(10009));
				path = path.Replace(DO.M(10012), DO.M(10009));
				path = ZenleRex.TaxEngine.ApplicationStorage.NetFileSaveDir + path.ToUpper() + DO.M(403988);
				return path;
			}
		}

		/// <summary>
		/// Takes object so one handler serves both the PrintDocument PrintPage event and the PDF
		/// loop in Output, which passes an MD. Scale and offset from the adjust page are applied to
		/// printed pages only, so PDF output is never shifted.
		/// </summary>
		private void PrintDocument_PrintPage(object sender, object e)
		{
			bool transformed = false;
			PrintPageEventArgs printArgs = null;
			try
			{
				if (e is PrintPageEventArgs)
				{
					printArgs = e as PrintPageEventArgs;
					// A typed "102" gives a scale of 1.02 in PageAdjust_Leave.
					if (this.horizontalScale != 1f || this.verticalScale != 1f)
					{
						printArgs.Graphics.ScaleTransform(this.horizontalScale, this.verticalScale);
						transformed = true;
					}
					if (horizontalOffset != 0f || this.verticalOffset != 0f)
					{
						// The offset is a fraction of bounds.Q and bounds.L. The translation is
						// given after the scale and GDI+ prepends it, so it runs in scaled units:
						// a 10 unit shift at scale 1.02 moves 10.2 device units.
						YD bounds = new YD(printArgs);
						printArgs.Graphics.TranslateTransform(bounds.Q * horizontalOffset, bounds.L * this.verticalOffset);
						transformed = true;
					}
				}
				RenderPage(sender, e);
			}
			finally
			{
				// Resetting in finally keeps one page's adjustment from stacking onto the next,
				// even when RenderPage throws.
				if (transformed)
				{
					printArgs.Graphics.ResetTransform();
				}
			}
		}

		/// <summary>
		/// Draws the single page at pageIndex on a printer page or a PDF page and tells the caller
		/// whether another page follows, through HasMorePages or pdfArgs.U. The order is: optional
		/// summary page, first-page barcode, page skipping, the electronic section, the second
		/// signature barcode, header and footer text, then the form page itself. Each call advances
		/// pageIndex. When the list ends or anything throws, it resets startOfJob and pageIndex so
		/// the next job starts from the top.
		/// </summary>
		private void RenderPage(object sender, object args)
		{
			PrintPageEventArgs printArgs = null;
			MD pdfArgs = null;
			if (args is PrintPageEventArgs)
			{
				printArgs = args as PrintPageEventArgs;
			}
			else if (args is MD)
			{
				pdfArgs = args as MD;
			}
			else
			{
				return;
			}
			// stampPage and electronicSection carry over from the previous call, so they are
			// cleared at the start of every job.
			if (this.startOfJob)
			{
				this.stampPage = false;
				electronicSection = false;
			}
			if (printArgs != null && this.startOfJob)
			{
				// With chkNoAdobe checked, a printed job starts with the summary text drawn by BS
				// on its own page; pageIndex stays 0, so the forms follow on the next call.
				if (this.chkNoAdobe.Checked)
				{
					BS(printArgs);
					this.startOfJob = false;
					printArgs.HasMorePages = true;
					return;
				}
			}
			try
			{
				YD bounds = null;
				if (printArgs != null)
				{
					bounds = new YD(printArgs);
				}
				else
				{
					bounds = new YD(pdfArgs);
				}
				// Ratio of bounds.D to 1100, used to size barcodes: 1100 gives 1.0 and 550 gives
				// 0.5.
				float heightRatio = bounds.D / 1100f;
				bool english = JRM.C == BLM.English;
				// Pages are drawn with ERS.M set only for paper forms when neither non-taxable
				// printing nor PDF creation is chosen.
				bool blankForms = !rbPrintNonTaxable.Checked && !this.rbCreatePdf.Checked && this.rbPaperForms.Checked;
				// The first-page barcode needs agreement not refused, no blocking errors, MZ true,
				// paper forms and no PDF creation; choosing PDF creation also clears
				// noBlockingErrors.
				bool printBarcode = !rbApproveNo.Checked && noBlockingErrors && ((HO)this.forms).MZ() && this.rbPaperForms.Checked && !this.rbCreatePdf.Checked;
				if (pageIndex == 0 && printBarcode)
				{
					taxReturn.IP = true;
					((HO)this.forms).GD();
					string barcodeData = ((HO)this.forms).KZ();
					((HO)this.forms).ND();
					taxReturn.IP = false;
					// Data under 668 characters takes the one-symbol branch; under 1336 it takes
					// the split branch, which can draw two parts; longer data draws nothing and
					// stampPage stays false. 700 characters take the split branch and 1400 draw
					// nothing.
					int capacity = 668;
					int rowCount = 60;
					int width = 750;
					if (barcodeData.Length < capacity)
					{
						AP barcode = new AP();
						barcode.VM = 4;
						barcode.JY = 50;
						barcode.CY = 90;
						barcode.SM = AP.PP.Normal;
						barcode.PM = 10;
						barcode.KM = 2;
						barcode.XM = 1;
						// Printed width is 750 × ratio × 0.78, which is 585 at ratio 1 and 760.5
						// once the 1.3 scale is applied. PDF width is 750 × 1.1 = 825 at scale
						// 0.9, or 742.5.
						barcode.EM = (int)(width * heightRatio * 0.78);
						barcode.YM = 350 - bounds.N;
						barcode.AM = barcodeData;
						if (printArgs != null)
						{
							GraphicsState state = printArgs.Graphics.Save();
							printArgs.Graphics.ScaleTransform(1.3f, 1.3f);
							MP target = new PD(printArgs.Graphics);
							barcode.IM(target, true);
							printArgs.Graphics.Restore(state);
						}
						else
						{
							pdfArgs.M.Save();
							pdfArgs.M.ScaleTransform(0.9f, 0.9f);
							MP target = new PD(pdfArgs.M);
							barcode.EM = (int)(width * heightRatio * 1.1);
							barcode.YM = 360 - bounds.N;
							barcode.IM(target, true);
							pdfArgs.M.Restore();
						}
						this.stampPage = true;
					}
					else if (barcodeData.Length < capacity * 2)
					{
						AP barcode = new AP();
						barcode.AM = barcodeData;
						barcode.VM = 4;
						barcode.SM = AP.PP.Normal;
						barcode.PM = 10;
						barcode.KM = 2;
						barcode.XM = 1;
						// In the split branch, IY and NY run before drawing; when TY comes back as
						// 2, a second part (LY 1) is drawn at YM 70 below the first.
						barcode.RY = new int[] { 1, 2, 3 };
						barcode.JY = 40;
						barcode.CY = rowCount;
						barcode.IY();
						barcode.NY();
						MP target = null;
						if (printArgs != null)
						{
							GraphicsState state = printArgs.Graphics.Save();
							printArgs.Graphics.ScaleTransform(1.3f, 1.3f);
							target = new PD(printArgs.Graphics);
							barcode.LY = 0;
							barcode.EM = (int)(width * heightRatio * 0.78);
							barcode.YM = 350 - bounds.N;
							barcode.IM(target, true);
							if (barcode.TY == 2)
							{
								barcode.LY = 1;
								barcode.EM = (int)(width * heightRatio * 0.78);
								barcode.YM = 70 - bounds.N;
								barcode.IM(target, false);
							}
							printArgs.Graphics.Restore(state);
						}
						else
						{
							pdfArgs.M.Save();
							pdfArgs.M.ScaleTransform(0.9f, 0.9f);
							target = new PD(pdfArgs.M);
							barcode.LY = 0;
							barcode.EM = (int)(width * heightRatio * 1.1);
							barcode.YM = 360 - bounds.N;
							barcode.IM(target, true);
							if (barcode.TY == 2)
							{
								barcode.LY = 1;
								barcode.EM = (int)(width * heightRatio * 1.1);
								barcode.YM = 70 - bounds.N;
								barcode.IM(target, false);
							}
							pdfArgs.M.Restore();
						}
						this.stampPage = true;
					}
				}
				// Page skipping applies only to printed paper forms with no generated forms,
				// before the electronic section. With stampPage set, index 3 moves to 4; without
				// it, index 1 moves to 3, so entries 1 and 2 are not printed.
				if (!this.rbCreatePdf.Checked && !electronicSection && this.generatedForms == null)
				{
					if (this.stampPage)
					{
						if (pageIndex == 3)
						{
							pageIndex = 4;
						}
					}
					else if (pageIndex == 1)
					{
						pageIndex = 3;
					}
				}
				string pageFile = this.pageFiles[pageIndex];
				// BuildSummary adds this marker entry before the electronic forms. On the first
				// arrival in a job it builds a temporary file, loads it through XP.M and counts
				// its pages with XP.S. Each later call draws one page until the count is passed,
				// then XP.A closes the handle and pageIndex moves past the marker.
				if (pageFile.Equals(DO.M(404007)))
				{
					bool handled = true;
					if (!electronicSection)
					{
						string tempPath = TempPdfPath;
						OO formEngine = taxReturn.TE;
						taxReturn.IP = true;
						bool created = true;
						try
						{
							try
							{
								formEngine.GD();
								formEngine.CD(tempPath, new g(), true);
							}
							catch (Exception ex)
							{
								created = false;
								string message = ex.Message;
								if (message.StartsWith(DO.M(404016)))
								{
									message = message.Replace(DO.M(404016), "");
									message = message.Replace(DO.M(404035), "");
									KG dialog = new KG(message);
									dialog.ShowDialog(this);
									dialog.Dispose();
								}
								this.electronicPageCount = 0;
								this.electronicPageIndex = 0;
								handled = false;
								pageIndex++;
								pageFile = this.pageFiles[pageIndex];
							}
						}
						finally
						{
							formEngine.ND();
							taxReturn.IP = false;
						}
						if (created)
						{
							// The whole file is read into memory before XP.M, so the temporary
							// file can be deleted below while the document stays open.
							Stream stream = File.Open(tempPath, FileMode.Open);
							BinaryReader reader = new BinaryReader(stream);
							byte[] data = reader.ReadBytes((int)stream.Length);
							reader.Close();
							stream.Close();
							try
							{
								bool flag = false;
								// Under SO.HE, the flag is true when either of two taxReturn
								// values tests true; otherwise it is false.
								if (SO.HE)
								{
									flag = taxReturn.ZY(DO.M(404102), DO.M(261236)) || taxReturn.ZY(DO.M(404102), DO.M(261488));
								}
								this.electronicDocument = global::A.XP.M(data, (uint)data.Length, !english, flag);
								if (this.electronicDocument != IntPtr.Zero)
								{
									this.electronicPageCount = global::A.XP.S(this.electronicDocument);
									this.electronicPageIndex = 1;
								}
								else
								{
									this.electronicPageCount = 0;
									this.electronicPageIndex = 0;
									handled = false;
									pageIndex++;
									pageFile = this.pageFiles[pageIndex];
								}
							}
							catch (Exception ex)
							{
								MessageBox.Show(DO.M(404111) + ex.Message);
								this.electronicPageCount = 0;
								this.electronicPageIndex = 0;
								handled = false;
								pageIndex++;
								pageFile = this.pageFiles[pageIndex];
							}
						}
						// Set even after a failure, so the document is not rebuilt on the next
						// call of this job.
						electronicSection = true;
						try
						{
							if (File.Exists(tempPath))
							{
								File.Delete(tempPath);
							}
						}
						catch (Exception)
						{
						}
					}
					// Counts run from 1. With 3 pages, three calls draw pages 1 to 3; the third
					// call moves the index to 4, which closes the document in that same call.
					if (this.electronicPageIndex <= this.electronicPageCount)
					{
						if (this.electronicDocument != IntPtr.Zero)
						{
							try
							{
								if (printArgs != null)
								{
									global::A.XP.K((short)this.electronicPageIndex, printArgs.Graphics, this.electronicDocument, (short)printArgs.Graphics.DpiX, (short)printArgs.Graphics.DpiY);
								}
								else
								{
									// PDF pages render the document at 300 dpi onto a white 2550 ×
									// 3300 pixel bitmap (8.5 × 300 by 11 × 300), which is then
									// stretched over the PDF page's width and height.
									int dpi = 300;
									Bitmap bitmap = new Bitmap((int)(8.5 * dpi), 11 * dpi);
									Graphics graphics = Graphics.FromImage(bitmap);
									graphics.Clear(Color.White);
									global::A.XP.K((short)this.electronicPageIndex, graphics, this.electronicDocument, (short)dpi, (short)dpi);
									Rectangle area = new Rectangle(0, 0, (int)(double)pdfArgs.A.Width, (int)(double)pdfArgs.A.Height);
									pdfArgs.M.DrawImage(XGraphicsGdi.FromGdiPlusImage(bitmap), area);
									graphics.Dispose();
									bitmap.Dispose();
								}
							}
							catch (Exception ex)
							{
								MessageBox.Show(DO.M(404160) + ex.Message);
							}
							// The index advances even after a draw error, so one bad page cannot
							// stall the job.
							this.electronicPageIndex++;
							if (printArgs != null)
							{
								printArgs.HasMorePages = true;
							}
							else
							{
								pdfArgs.U = true;
							}
							this.startOfJob = false;
						}
					}
					if (this.electronicPageIndex > this.electronicPageCount)
					{
						if (this.electronicDocument != IntPtr.Zero)
						{
							try
							{
								global::A.XP.A(this.electronicDocument);
							}
							catch (Exception ex)
							{
								MessageBox.Show(DO.M(404221) + ex.Message);
							}
							this.electronicDocument = IntPtr.Zero;
							pageIndex++;
						}
					}
					// When the electronic part was handled, this call is done; otherwise the
					// fallback entry chosen above is drawn as an ordinary page.
					if (handled)
					{
						return;
					}
				}
				// On page 1 after a stamped first page, up to PZ signature barcodes are drawn. If
				// either data string is longer than 800 characters, none is drawn; with a first of
				// 500 and a second of 900, neither appears.
				if (this.stampPage && !electronicSection && pageIndex == 1)
				{
					if (((HO)this.forms).MZ() && noBlockingErrors)
					{
						int barcodeCount = ((HO)this.forms).PZ;
						if (barcodeCount != 0)
						{
							if (!taxReturn.DY)
							{
								taxReturn.IP = true;
								((HO)this.forms).GD();
								string secondData = "";
								bool fits = true;
								string firstData = ((HO)this.forms).XZ(true);
								if (firstData.Length > 800)
								{
									fits = false;
								}
								if (barcodeCount == 2)
								{
									secondData = ((HO)this.forms).XZ(false);
									if (secondData.Length > 800)
									{
										fits = false;
									}
								}
								((HO)this.forms).ND();
								taxReturn.IP = false;
								if (fits)
								{
									DrawSignatureBarcode(printArgs, pdfArgs, bounds, heightRatio, firstData, 350, 360, true);
								}
								if (barcodeCount == 2)
								{
									if (fits)
									{
										DrawSignatureBarcode(printArgs, pdfArgs, bounds, heightRatio, secondData, 70, 70, false);
									}
								}
							}
						}
					}
				}
				float top = 11f;
				int pageHeight = bounds.D;
				// Pages whose name has this token get a number and date line only when printing
				// non-taxable forms. Under SO.HE, both come from another section and an 8
				// character number is blanked, and the line is drawn only when the number is
				// longer than 4 characters.
				if (pageFile.IndexOf(DO.M(404280)) != -1)
				{
					if (rbPrintNonTaxable.Checked)
					{
						string number = taxReturn.GA(DO.M(26), DO.M(4540));
						string date = taxReturn.GA(DO.M(26), DO.M(39281));
						if (SO.HE)
						{
							number = taxReturn.GA(DO.M(39298), DO.M(4540));
							if (number.Length == 8)
							{
								number = "";
							}
							date = taxReturn.GA(DO.M(39298), DO.M(4565));
						}
						if (number.Length > 4)
						{
							string text = "";
							if (JRM.C == BLM.French)
							{
								text += string.Format(DO.M(404295), number, date);
							}
							else
							{
								text += string.Format(DO.M(404400), number, date);
							}
							if (printArgs != null)
							{
								this.DrawText(printArgs, text, 9f, new PointF(35f, top));
							}
							else
							{
								this.DrawText(pdfArgs, text, 9f, new PointF(28f, 15f));
							}
						}
					}
				}
				else
				{
					// Other pages get a name and number header. Electronic pages put the first
					// name first and the others put the last name first; the middle name is added
					// only when present, and a failed read just leaves it out.
					PointF position = new PointF(40f, 0f);
					string middleName = "";
					try
					{
						if (taxReturn.HA(DO.M(26), DO.M(368884)).ToString().Length != 0)
						{
							middleName = " " + taxReturn.HA(DO.M(26), DO.M(368884)).ToString();
						}
					}
					catch (Exception)
					{
					}
					string header = english ? DO.M(404514) : DO.M(404503);
					if (electronicSection)
					{
						position = new PointF(40f, top);
						header = header + taxReturn.HA(DO.M(26), DO.M(65)).ToString().TrimEnd() + middleName + " " + taxReturn.HA(DO.M(26), DO.M(43)).ToString().TrimEnd();
					}
					else
					{
						header = header + taxReturn.HA(DO.M(26), DO.M(43)).ToString().TrimEnd() + middleName + " " + taxReturn.HA(DO.M(26), DO.M(65)).ToString().TrimEnd();
					}
					string socialNumber = taxReturn.HA(DO.M(26), DO.M(19147)).ToString();
					// Short numbers are padded with zeros and grouped 3-3-3, so "12345" prints as
					// "000 012 345".
					if (socialNumber.Length < 9)
					{
						socialNumber = socialNumber.PadLeft(9, '0');
					}
					header = header + (english ? DO.M(404544) : DO.M(404527)) + socialNumber.Substring(0, 3) + " " + socialNumber.Substring(3, 3) + " " + socialNumber.Substring(6, 3);
					if (printArgs != null)
					{
						if (electronicSection)
						{
							if (!pageFile.StartsWith(DO.M(404561)))
							{
								if (pageFile.Contains(DO.M(404568)))
								{
									top += 14f;
								}
								header = header + (english ? DO.M(404630) : DO.M(404577)) + taxReturn.HA(DO.M(17), DO.M(404679)).ToString().TrimEnd();
							}
							Font font = new Font(new FontFamily("Courier New"), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
							SizeF layout = new SizeF(1200f, 9f);
							SizeF measured = printArgs.Graphics.MeasureString(header, font, layout);
							// Electronic printed headers end at x = 820: a header measuring 300
							// wide starts at 520. Pages with one token move down 14 units.
							position = new PointF(820f - measured.Width, top);
						}
						this.DrawText(printArgs, header, 9f, position);
					}
					else
					{
						position = new PointF(30f, 10f);
						this.DrawText(pdfArgs, header, 9f, position);
					}
				}
				if (pageFile.IndexOf(DO.M(404694)) != -1)
				{
					// Footer text sits 20 units above the page bottom when printed and 40 on PDF
					// pages; French text starts 60 units further left.
					PointF position = new PointF(530f, (float)(pageHeight - 20));
					string text = DO.M(404709);
					if (JRM.C == BLM.French)
					{
						position = new PointF(470f, (float)(pageHeight - 20));
						text = DO.M(404772);
					}
					if (printArgs != null)
					{
						this.DrawText(printArgs, text, 9f, position);
					}
					else
					{
						position = new PointF(430f, (float)(pageHeight - 40));
						if (JRM.C == BLM.French)
						{
							position = new PointF(370f, (float)(pageHeight - 40));
						}
						this.DrawText(pdfArgs, text, 9f, position);
					}
					if (JRM.RE != FLM.None)
					{
						string province = taxReturn.AM;
						string setting = ZenleRex.TaxEngine.ApplicationStorage.Z(DO.M(404861));
						if (setting != null)
						{
							if (setting.Equals(DO.M(297)))
							{
								// The stored text is placed 125 units above the bottom, or 30
								// (print) and 55 (PDF) for one province; it is drawn only when
								// both stored settings allow it.
								int offset = 125;
								if (province.Equals(DO.M(37455)))
								{
									offset = printArgs != null ? 30 : 55;
								}
								setting = ZenleRex.TaxEngine.ApplicationStorage.Z(DO.M(404882));
								if (setting != null && setting.Length > 0)
								{
									if (printArgs != null)
									{
										position = new PointF(32f, (float)(pageHeight - offset));
										this.DrawText(printArgs, DO.M(404909), 10f, position, true);
										position = new PointF(40f, (float)(pageHeight - offset + 15));
										this.DrawText(printArgs, setting, 10f, position);
									}
									else
									{
										position = new PointF(28f, (float)(pageHeight - offset + 40));
										this.DrawText(pdfArgs, DO.M(404909), 10f, position, true);
										position = new PointF(38f, (float)(pageHeight - offset + 50));
										this.DrawText(pdfArgs, setting, 10f, position);
									}
								}
							}
						}
					}
				}
				if (JRM.RE != FLM.None)
				{
					if (pageFile.IndexOf(DO.M(404932)) != -1)
					{
						PointF position = new PointF(520f, (float)(pageHeight - 20));
						string setting = ZenleRex.TaxEngine.ApplicationStorage.Z(DO.M(404947));
						if (setting != null)
						{
							if (setting.Equals(DO.M(297)))
							{
								int offset = 210;
								setting = ZenleRex.TaxEngine.ApplicationStorage.Z(DO.M(404968));
								if (setting != null)
								{
									if (setting.Length > 0)
									{
										if (printArgs != null)
										{
											position = new PointF(32f, (float)(pageHeight - offset));
											this.DrawText(printArgs, DO.M(404909), 10f, position, true);
											position = new PointF(40f, (float)(pageHeight - offset + 15));
											this.DrawText(printArgs, setting, 10f, position);
										}
										else
										{
											position = new PointF(28f, (float)(pageHeight - offset + 15));
											this.DrawText(pdfArgs, DO.M(404909), 10f, position, true);
											position = new PointF(38f, (float)(pageHeight - offset + 25));
											this.DrawText(pdfArgs, setting, 10f, position);
										}
									}
								}
							}
						}
					}
				}
				// Pages without this token may get a part label. Parts 1 to 6 come from token
				// pairs in the name, and the label is drawn only outside the electronic section
				// and without PDF creation. stampPage is cleared for the next page.
				if (pageFile.IndexOf(DO.M(404995)) == -1)
				{
					int part = 0;
					if (pageFile.IndexOf(DO.M(405008)) != -1 || pageFile.IndexOf(DO.M(26264)) != -1)
					{
						part = 1;
					}
					else if (pageFile.IndexOf(DO.M(405013)) != -1 || pageFile.IndexOf(DO.M(26269)) != -1)
					{
						part = 2;
					}
					else if (pageFile.IndexOf(DO.M(405018)) != -1 || pageFile.IndexOf(DO.M(405023)) != -1)
					{
						part = 3;
					}
					else if (pageFile.IndexOf(DO.M(405028)) != -1 || pageFile.IndexOf(DO.M(405033)) != -1)
					{
						part = 4;
					}
					else if (pageFile.IndexOf(DO.M(405038)) != -1 || pageFile.IndexOf(DO.M(405043)) != -1)
					{
						part = 5;
					}
					else if (pageFile.IndexOf(DO.M(405048)) != -1 || pageFile.IndexOf(DO.M(405053)) != -1)
					{
						part = 6;
					}
					if (part != 0 && !electronicSection)
					{
						if (!this.rbCreatePdf.Checked)
						{
							PointF position = new PointF(350f, (float)(pageHeight - 20));
							if (printArgs != null)
							{
								this.DrawText(printArgs, GetPageLabel(part, pageFile), 9f, position);
							}
							else
							{
								position = new PointF(280f, (float)(pageHeight - 10));
								this.DrawText(pdfArgs, GetPageLabel(part, pageFile), 9f, position);
							}
						}
					}
					this.stampPage = false;
				}
				else if (this.generatedForms != null)
				{
					this.stampPage = true;
					if (pageFile.IndexOf(DO.M(404280)) != -1 && JRM.RE != FLM.None)
					{
						if (taxReturn.WA(DO.M(405058), DO.M(405067)) != 0d && JRM.V.UE.Length == 8)
						{
							string text = (JRM.C == BLM.French ? DO.M(405103) : DO.M(405078)) + JRM.V.UE;
							PointF position = new PointF(40f, 100f);
							if (printArgs != null)
							{
								this.DrawText(printArgs, text, 10f, position, true);
							}
							else
							{
								this.DrawText(pdfArgs, text, 10f, position, true);
							}
						}
					}
				}
				bool generated = false;
				ORS formPage = null;
				// Generated pages are named with the prefix from AppendGeneratedForms and an
				// index; the index is read from the sixth character on and selects the form in
				// generatedForms.
				if (pageFile.StartsWith(DO.M(405128)))
				{
					generated = true;
					int formIndex = Convert.ToInt32(pageFile.Substring(5));
					// PDF pages use 612 × 792 points, the Letter size in PdfSharp units; printed
					// pages use bounds.Q and bounds.L.
					if (printArgs == null)
					{
						formPage = new ORS(taxReturn, pageNumbers[pageIndex], 612, 792, 0, this.generatedForms[formIndex] as ERS, true);
					}
					else
					{
						formPage = new ORS(taxReturn, pageNumbers[pageIndex], bounds.Q, bounds.L, 0, this.generatedForms[formIndex] as ERS, true);
					}
				}
				else if (printArgs == null)
				{
					formPage = new ORS(taxReturn, pageNumbers[pageIndex], 612, 792, 0, this.formsDirectory + pageFile, true);
				}
				else
				{
					formPage = new ORS(taxReturn, pageNumbers[pageIndex], bounds.Q, bounds.L, 0, this.formsDirectory + pageFile, true);
				}
				if (this.stampPage)
				{
					this.primaryForms.EA(pageFile, formPage, !rbPrintNonTaxable.Checked);
				}
				if (generated)
				{
					taxReturn.IP = true;
					((HO)this.forms).GD();
				}
				// FE errors are swallowed so the page is still drawn. Generated pages get the IP
				// and GD/ND wrap around it.
				try
				{
					try
					{
						formPage.FE();
					}
					catch (Exception)
					{
					}
				}
				finally
				{
					if (generated)
					{
						((HO)this.forms).ND();
						taxReturn.IP = false;
					}
				}
				// pageIndex moves on before drawing, so a page that fails to draw is skipped
				// rather than retried.
				pageIndex++;
				try
				{
					try
					{
						if (generated)
						{
							VLS.U = true;
						}
						if (printArgs != null)
						{
							// Printed pages are scaled by bounds.R / 850 and bounds.D / 1100;
							// pages with KE set are turned 90 degrees after moving the origin
							// right by bounds.R so the rotated page stays in view.
							float scaleX = bounds.R / 850f;
							float scaleY = bounds.D / 1100f;
							GraphicsState state = printArgs.Graphics.Save();
							if (formPage.KE)
							{
								printArgs.Graphics.TranslateTransform((float)bounds.R, 0f);
								printArgs.Graphics.RotateTransform(90f);
							}
							printArgs.Graphics.ScaleTransform(scaleX, scaleY);
							// ERS.M and VLS.U are set only for the duration of this draw and
							// cleared after it, so they never leak into the next page.
							if (blankForms)
							{
								ERS.M = true;
							}
							formPage.TE(printArgs.Graphics, 0, 0);
							ERS.M = false;
							printArgs.Graphics.Restore(state);
						}
						else
						{
							if (formPage.KE)
							{
								pdfArgs.M.Save();
								pdfArgs.M.TranslateTransform((double)(float)bounds.R, 0d);
								pdfArgs.M.RotateTransform(90d);
							}
							if (blankForms)
							{
								ERS.M = true;
							}
							formPage.BE(pdfArgs.M, 0, 0);
							ERS.M = false;
							if (formPage.KE)
							{
								pdfArgs.M.Restore();
							}
						}
					}
					catch (Exception)
					{
					}
				}
				finally
				{
					VLS.U = false;
				}
				// Once the last entry is drawn, the job ends and the page state is reset so a
				// later preview or print starts again at entry 0.
				if (pageIndex < this.pageFiles.Count)
				{
					if (printArgs != null)
					{
						printArgs.HasMorePages = true;
					}
					else
					{
						pdfArgs.U = true;
					}
					this.startOfJob = false;
				}
				else
				{
					if (printArgs != null)
					{
						printArgs.HasMorePages = false;
					}
					else
					{
						pdfArgs.U = false;
					}
					this.startOfJob = true;
					pageIndex = 0;
				}
			}
			catch (Exception ex)
			{
				if (printArgs != null)
				{
					printArgs.HasMorePages = false;
				}
				else
				{
					pdfArgs.U = false;
				}
				this.startOfJob = true;
				pageIndex = 0;
				taxReturn.IS(RBY.Error, DBY.PrintingError, ex.Message);
			}
		}

		/// <summary>
		/// Draws one signature barcode at 600 × ratio units wide: on paper under a 1.22 scale at
		/// printTop, and on PDF at 660 × ratio under a 0.9 scale at pdfTop. The graphics state is
		/// restored afterwards.
		/// </summary>
		private void DrawSignatureBarcode(PrintPageEventArgs printArgs, MD pdfArgs, YD bounds, float heightRatio, string data, int printTop, int pdfTop, bool first)
		{
			AP barcode = new AP();
			barcode.JY = 50;
			barcode.CY = 90;
			barcode.AM = data;
			barcode.VM = 4;
			barcode.SM = AP.PP.Normal;
			barcode.PM = 10;
			barcode.KM = 2;
			barcode.XM = 1;
			barcode.EM = (int)(600f * heightRatio);
			barcode.YM = printTop - bounds.N;
			MP target = null;
			GraphicsState state = null;
			if (printArgs != null)
			{
				state = printArgs.Graphics.Save();
				printArgs.Graphics.ScaleTransform(1.22f, 1.22f);
				target = new PD(printArgs.Graphics);
			}
			else
			{
				pdfArgs.M.Save();
				pdfArgs.M.ScaleTransform(0.9f, 0.9f);
				barcode.EM = (int)(600f * heightRatio * 1.1);
				barcode.YM = pdfTop - bounds.N;
				target = new PD(pdfArgs.M);
			}
			barcode.IM(target, first);
			if (printArgs != null)
			{
				printArgs.Graphics.Restore(state);
			}
			else
			{
				pdfArgs.M.Restore();
			}
		}

		/// <summary>
		/// Appends the summary header by setting SelectionFont or SelectionColor and then
		/// SelectedText; after Clear the caret is at the end, so each assignment adds text in order
		/// with the font last set.
		/// </summary>
		private void WriteSummaryHeader()
		{
			bool english = JRM.C == BLM.English;
			bool electronic = this.rbElectronicFiling.Checked;
			string middleName = "";
			try
			{
				middleName = taxReturn.HA(DO.M(26), DO.M(368884)).ToString();
			}
			catch (Exception)
			{
			}
			// With no middle name, a single separator joins last and first names; otherwise the
			// middle name is wrapped in separators on both sides.
			if (middleName.Length == 0)
			{
				middleName = DO.M(62);
			}
			else
			{
				middleName = DO.M(62) + middleName + DO.M(62);
			}
			string fullName = taxReturn.HA(DO.M(26), DO.M(43)).ToString() + middleName + taxReturn.HA(DO.M(26), DO.M(65));
			this.rtbSummary.SelectionFont = new Font(DO.M(405139), 12f, FontStyle.Bold);
			this.rtbSummary.SelectedText = DO.M(405154);
			this.rtbSummary.SelectionFont = new Font(DO.M(405139), 12f);
			this.rtbSummary.SelectedText = PW.GY.AE + DO.M(61418);
			this.rtbSummary.SelectionFont = new Font(DO.M(405139), 12f, FontStyle.Bold);
			this.rtbSummary.SelectedText = english ? DO.M(404514) : DO.M(404503);
			this.rtbSummary.SelectionFont = new Font(DO.M(405139), 12f);
			this.rtbSummary.SelectedText = fullName + DO.M(61418);
			this.rtbSummary.SelectionFont = new Font(DO.M(405139), 12f, FontStyle.Bold);
			this.rtbSummary.SelectedText = DO.M(405175);
			this.rtbSummary.SelectionFont = new Font(DO.M(405139), 12f);
			this.rtbSummary.SelectedText = DateTime.Today.ToShortDateString() + DO.M(405188);
			this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
			// The amount shown comes from one field for paper forms and another for electronic
			// filing; the extra paragraph appears only when it is above zero.
			double amount = taxReturn.WA(DO.M(248298), DO.M(405195));
			if (electronic)
			{
				amount = taxReturn.WA(DO.M(17), DO.M(16741));
			}
			if (amount > 0d)
			{
				this.rtbSummary.SelectedText = english ? DO.M(405610) : DO.M(405210);
			}
			this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f, FontStyle.Underline);
			string returnKind = DO.M(406008);
			if (electronic)
			{
				returnKind = DO.M(406013);
			}
			this.rtbSummary.SelectedText = english ? DO.M(406263) + returnKind + DO.M(406364) : DO.M(406020) + returnKind + DO.M(406133);
			if (electronic)
			{
				if (english)
				{
					this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f, FontStyle.Bold);
					this.rtbSummary.SelectedText = DO.M(406471);
					this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
					this.rtbSummary.SelectedText = DO.M(406603);
				}
				else
				{
					this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f, FontStyle.Bold);
					this.rtbSummary.SelectedText = DO.M(406690);
					this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
					this.rtbSummary.SelectedText = DO.M(406787);
				}
			}
			this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
			if (!electronic)
			{
				this.rtbSummary.SelectedText = english ? DO.M(407291) : DO.M(406935);
			}
			this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
			if (!electronic)
			{
				this.rtbSummary.SelectedText = english ? DO.M(407833) : DO.M(407615);
			}
			else
			{
				this.rtbSummary.SelectedText = english ? DO.M(408263) : DO.M(408013);
			}
			this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
			this.rtbSummary.SelectionBullet = true;
			if (!electronic)
			{
				this.rtbSummary.SelectedText = english ? DO.M(408564) : DO.M(408455);
			}
			this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
			this.rtbSummary.SelectedText = english ? DO.M(408799) : DO.M(408649);
			if (taxReturn.WA(DO.M(19154), DO.M(408947)) != 0d)
			{
				this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
				this.rtbSummary.SelectedText = english ? DO.M(409190) : DO.M(408962);
			}
		}

		private void PageSummary_Leave(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The error and warning lists are emptied before the summary is built, so AV and SV return
		/// empty collections from then on.
		/// </summary>
		private void PageSummary_Enter(object sender, EventArgs e)
		{
			try
			{
				errorMessages.Clear();
				warningMessages.Clear();
				this.BuildSummary(sender, e);
			}
			catch (Exception ex)
			{
				taxReturn.IS(RBY.Error, DBY.PrintingError, ex.Message + DO.M(61418) + ex.StackTrace);
			}
		}

		/// <summary>
		/// form.VE appends the form's page entries to pageFiles and returns their numbers, which
		/// are copied into pageNumbers from count on. With 7 entries before and 3 added,
		/// numbers[0..2] fill slots count to count + 2, and count + 3 is returned.
		/// </summary>
		private int AppendFormPages(U form, int count)
		{
			int start = this.pageFiles.Count;
			int[] numbers = form.VE(this.pageFiles);
			for (int i = start, j = 0; i < this.pageFiles.Count; i++, j++)
			{
				pageNumbers[count++] = numbers[j];
			}
			return count;
		}

		/// <summary>
		/// Each generated form gets the prefix plus its index in generatedForms and page number -1,
		/// keeping both lists in step.
		/// </summary>
		private int AppendGeneratedForms(int count)
		{
			for (int i = 0; i < this.generatedForms.Count; i++)
			{
				pageNumbers[count] = -1;
				this.pageFiles.Add(DO.M(405128) + i);
				count++;
			}
			return count;
		}

		/// <summary>
		/// Rebuilds the summary text and the job's page lists from the current options. Order:
		/// fixed primary pages, then generated or non-taxable pages, then secondary forms whose
		/// names start with one token, then primary forms (electronic or other provinces), then the
		/// remaining secondary forms, and last the electronic marker with its forms. pageNumbers
		/// holds 300 slots, so one job has room for 300 entries.
		/// </summary>
		private void BuildSummary(object sender, EventArgs e)
		{
			bool english = JRM.C == BLM.English;
			bool electronic = this.rbElectronicFiling.Checked;
			this.pageFiles = new StringCollection();
			this.generatedForms = null;
			this.rtbSummary.Clear();
			this.rtbSummary.BulletIndent = 30;
			this.WriteSummaryHeader();
			pageNumbers = new int[300];
			int count = 0;
			StringCollection secondaryList = new StringCollection();
			U[] secondaryDescriptors = this.secondaryForms.VP;
			if (!this.rbElectronicFiling.Checked)
			{
				if (rbPrintNonTaxable.Checked)
				{
					this.pageFiles.Add(this.primaryForms.LP);
					this.pageFiles.Add(this.primaryForms.OP);
					this.pageFiles.Add(this.primaryForms.HP);
					// In non-taxable mode the five fixed entries all get -1; three are added here
					// and two just after, so both lists hold 5 entries.
					pageNumbers[0] = pageNumbers[1] = pageNumbers[2] = pageNumbers[3] = pageNumbers[4] = -1;
					count = 5;
					this.pageFiles.Add(this.primaryForms.DP);
					this.pageFiles.Add(this.primaryForms.GP);
					secondaryList = this.secondaryForms.NP(this.forms);
				}
				else
				{
					this.pageFiles.Add(this.primaryForms.LP);
					this.pageFiles.Add(this.primaryForms.OP);
					pageNumbers[0] = pageNumbers[1] = -1;
					count = 2;
					C collector = new C(taxReturn);
					taxReturn.IP = true;
					((HO)this.forms).GD();
					// Collector errors are swallowed, so generatedForms keeps whatever the
					// collector had gathered before the failure.
					try
					{
						try
						{
							this.secondaryForms.QP(this.forms, collector);
							((Z)this.primaryForms).QP(this.forms, collector);
						}
						catch (Exception)
						{
						}
					}
					finally
					{
						((HO)this.forms).ND();
						taxReturn.IP = false;
					}
					this.generatedForms = collector.JY;
					count = AppendGeneratedForms(count);
					this.pageFiles.Add(this.primaryForms.GP);
					pageNumbers[count] = -1;
					count++;
					secondaryList = this.secondaryForms.IP(this.forms);
				}
				foreach (string name in secondaryList)
				{
					// Names are matched to descriptors by M; a name with no matching descriptor
					// adds nothing, and each match adds a summary line and its pages.
					if (name.StartsWith(DO.M(412778)))
					{
						foreach (U form in secondaryDescriptors)
						{
							if (form.M.Equals(name))
							{
								this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
								this.rtbSummary.SelectedText = form.QE + DO.M(15775) + form.WE + DO.M(17846);
								count = AppendFormPages(form, count);
							}
						}
					}
				}
			}
			if (electronic)
			{
				StringCollection names = ((Z)this.primaryForms).JP;
				U[] descriptors = ((Z)this.primaryForms).VP;
				this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
				this.rtbSummary.SelectedText = english ? DO.M(412876) : DO.M(412783);
				foreach (string name in names)
				{
					foreach (U form in descriptors)
					{
						if (form.M.Equals(name))
						{
							this.rtbSummary.SelectedText = form.QE + DO.M(15775) + form.WE + DO.M(17846);
							count = AppendFormPages(form, count);
						}
					}
				}
			}
			if (!taxReturn.AM.Equals(DO.M(24891)))
			{
				StringCollection names;
				if (rbPrintNonTaxable.Checked)
				{
					names = ((Z)this.primaryForms).JP;
				}
				else
				{
					names = ((Z)this.primaryForms).NP(this.forms);
				}
				U[] descriptors = ((Z)this.primaryForms).VP;
				foreach (string name in names)
				{
					foreach (U form in descriptors)
					{
						if (form.M.Equals(name))
						{
							this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
							this.rtbSummary.SelectedText = form.QE + DO.M(15775) + form.WE + DO.M(17846);
							count = AppendFormPages(form, count);
						}
					}
				}
			}
			foreach (string name in secondaryList)
			{
				if (!name.StartsWith(DO.M(412778)))
				{
					foreach (U form in secondaryDescriptors)
					{
						if (form.M.Equals(name))
						{
							this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
							this.rtbSummary.SelectedText = form.QE + DO.M(15775) + form.WE + DO.M(17846);
							count = AppendFormPages(form, count);
						}
					}
				}
			}
			if (electronic && this.rbElectronicFiling.Checked)
			{
				StringCollection names = rbPrintNonTaxable.Checked ? ((Z)this.primaryForms).WP(this.forms) : ((Z)this.primaryForms).IP(this.forms);
				U[] descriptors = ((Z)this.primaryForms).VP;
				// The marker entry goes in just before the electronic forms; RenderPage turns it
				// into the embedded document's pages.
				this.pageFiles.Add(DO.M(404007));
				pageNumbers[count++] = -1;
				foreach (string name in names)
				{
					foreach (U form in descriptors)
					{
						if (form.M.Equals(name))
						{
							this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
							this.rtbSummary.SelectedText = form.QE + DO.M(15775) + form.WE + DO.M(17846);
							this.rtbSummary.SelectionBullet = true;
							count = AppendFormPages(form, count);
						}
					}
				}
				this.rtbSummary.SelectedText = english ? DO.M(413125) : DO.M(412945);
				this.rtbSummary.SelectedText = english ? DO.M(413467) : DO.M(413275);
				if (rbPrintNonTaxable.Checked)
				{
					C collector = new C(taxReturn);
					collector.SY();
					global::A.TS.UY(collector, taxReturn);
					this.generatedForms = collector.JY;
					count = AppendGeneratedForms(count);
				}
			}
			else if (rbPrintNonTaxable.Checked)
			{
				C collector = new C(taxReturn);
				collector.SY();
				global::A.TS.FE(collector, taxReturn);
				this.generatedForms = collector.JY;
				count = AppendGeneratedForms(count);
			}
			this.rtbSummary.SelectionBullet = false;
			this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f, FontStyle.Bold);
			if (JRM.C == BLM.English)
			{
				this.rtbSummary.SelectedText = DO.M(413629);
				this.rtbSummary.SelectionBullet = true;
				this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
				this.rtbSummary.SelectedText = DO.M(413682);
				if (!electronic)
				{
					this.rtbSummary.SelectedText = DO.M(413799);
					this.rtbSummary.SelectedText = DO.M(413955);
					this.rtbSummary.SelectedText = DO.M(414255);
					this.rtbSummary.SelectedText = DO.M(414465);
					this.rtbSummary.SelectedText = DO.M(414655);
				}
				else
				{
					this.rtbSummary.SelectedText = DO.M(414919);
					this.rtbSummary.SelectedText = DO.M(415053);
				}
				this.rtbSummary.SelectedText = DO.M(415259);
				this.rtbSummary.SelectionBullet = false;
				this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f, FontStyle.Bold);
				this.rtbSummary.SelectedText = DO.M(415519);
				this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
				this.rtbSummary.SelectedText = DO.M(415608);
			}
			else
			{
				this.rtbSummary.SelectedText = DO.M(415727);
				this.rtbSummary.SelectionBullet = true;
				this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
				this.rtbSummary.SelectedText = DO.M(415788);
				this.rtbSummary.SelectedText = DO.M(415907);
				this.rtbSummary.SelectedText = DO.M(416079);
				this.rtbSummary.SelectedText = DO.M(416263);
				this.rtbSummary.SelectedText = DO.M(416537);
				this.rtbSummary.SelectionBullet = false;
				this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f, FontStyle.Bold);
				this.rtbSummary.SelectedText = DO.M(416883);
				this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
				this.rtbSummary.SelectedText = DO.M(416984);
				this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f, FontStyle.Bold);
				this.rtbSummary.SelectedText = DO.M(417132);
				this.rtbSummary.SelectionColor = Color.Red;
				this.rtbSummary.SelectedText = DO.M(417151);
				this.rtbSummary.SelectionColor = Color.Black;
				this.rtbSummary.SelectedText = DO.M(417164) + (!electronic ? DO.M(417399) : DO.M(417370));
				this.rtbSummary.SelectionFont = new Font(DO.M(405139), 10f);
				if (!electronic)
				{
					this.rtbSummary.SelectedText = DO.M(417414);
					this.rtbSummary.SelectedText = DO.M(393319);
				}
				else
				{
					this.rtbSummary.SelectedText = DO.M(417580);
					this.rtbSummary.SelectedText = DO.M(417878);
				}
			}
			// Each new page list starts at its first entry.
			pageIndex = 0;
		}

		/// <summary>
		/// Navigation is hidden and Finish stays disabled while Output runs; Output enables Finish
		/// when it is done.
		/// </summary>
		private void PageSave_Enter(object sender, EventArgs e)
		{
			this.wizard.ShowBackButton = Status.No;
			this.wizard.ShowNextButton = Status.No;
			this.wizard.ShowCancelButton = Status.No;
			this.wizard.EnableFinishButton = Status.No;
			this.Output();
		}

		private void PagePrint_Enter(object sender, EventArgs e)
		{
			this.wizard.ShowBackButton = Status.No;
			this.wizard.ShowNextButton = Status.No;
			this.wizard.ShowCancelButton = Status.No;
			this.wizard.EnableFinishButton = Status.No;
			if (JRM.C == BLM.English)
			{
				if (rbPrint.Checked)
				{
					lblPrintStatus.Text = DO.M(418042);
				}
				else if (rbPreview.Checked)
				{
					lblPrintStatus.Text = DO.M(418113);
				}
			}
			else if (rbPrint.Checked)
			{
				lblPrintStatus.Text = DO.M(418188);
			}
			else if (rbPreview.Checked)
			{
				lblPrintStatus.Text = DO.M(418303);
			}
			this.Output();
		}

		/// <summary>
		/// Starts a job with startOfJob set and pageIndex at 0. Printing lets PrintDocument call
		/// PrintDocument_PrintPage per page; the LQ path is given the same document. Saving creates
		/// a PdfDocument and adds Letter pages until RenderPage clears pageArgs.U. Failures are
		/// recorded as printing errors on the return, and the page state is reset at the end either
		/// way.
		/// </summary>
		private void Output()
		{
			this.startOfJob = true;
			if (rbPrint.Checked)
			{
				printDialog.UseEXDialog = true;
				printDialog.Document = this.printDocument;
				DialogResult result = printDialog.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					try
					{
						this.printDocument.PrinterSettings.PrinterName = printDialog.PrinterSettings.PrinterName;
						this.printDocument.Print();
					}
					catch (Exception ex)
					{
						taxReturn.IS(RBY.Error, DBY.PrintingError, ex.Message);
					}
				}
				if (JRM.C == BLM.English)
				{
					lblPrintStatus.Text = DO.M(418406);
				}
				else
				{
					lblPrintStatus.Text = DO.M(418538);
				}
			}
			else if (rbPreview.Checked)
			{
				try
				{
					Rectangle workingArea = Screen.GetWorkingArea(this);
					LQ preview = new LQ();
					preview.Document = this.printDocument;
					preview.UseAntiAlias = true;
					// LQ is limited to 800 × 1000 within the working area; a 1366 × 728 area gives
					// 800 wide by 728 high.
					preview.Height = workingArea.Height < 1000 ? workingArea.Height : 1000;
					preview.Width = workingArea.Width < 800 ? workingArea.Width : 800;
					preview.Top = 0;
					preview.ShowDialog(this);
				}
				catch (Exception ex)
				{
					taxReturn.IS(RBY.Error, DBY.PrintingError, ex.Message);
				}
				if (JRM.C == BLM.English)
				{
					lblPrintStatus.Text = DO.M(418698);
				}
				else
				{
					lblPrintStatus.Text = DO.M(418832);
				}
			}
			else
			{
				try
				{
					try
					{
						string lastName = taxReturn.HA(DO.M(26), DO.M(43)).ToString();
						string firstName = taxReturn.HA(DO.M(26), DO.M(65)).ToString();
						int lastLength = lastName.Length > 8 ? 8 : lastName.Length;
						int firstLength = firstName.Length > 8 ? 8 : firstName.Length;
						// The file name follows the TempPdfPath rule with HRM.A added, plus a
						// marker for electronic filing.
						string fileName = lastName.Substring(0, lastLength) + firstName.Substring(0, firstLength);
						fileName = fileName.Replace(DO.M(62), DO.M(10009));
						fileName = fileName.Replace(DO.M(10012), DO.M(10009));
						fileName = fileName.ToUpper() + DO.M(10009) + HRM.A + (this.rbElectronicFiling.Checked ? DO.M(419020) : "") + DO.M(17802);
						// The filter is a hidden string; its token is no filter pattern, and then the
						// dialog lists every file.
						try
						{
							saveFileDialog.Filter = DO.M(8073);
						}
						catch (ArgumentException)
						{
						}
						saveFileDialog.FileName = fileName;
						saveFileDialog.InitialDirectory = ZenleRex.TaxEngine.ApplicationStorage.NetFileSaveDir;
						// A cancelled dialog enables Finish and returns before any page is drawn.
						if (saveFileDialog.ShowDialog(this) == DialogResult.Cancel)
						{
							this.wizard.EnableFinishButton = Status.Yes;
							if (JRM.C == BLM.English)
							{
								lblPrintStatus.Text = DO.M(419027);
							}
							else
							{
								lblPrintStatus.Text = DO.M(419118);
							}
							return;
						}
						fileName = saveFileDialog.FileName;
						this.Cursor = Cursors.WaitCursor;
						PdfDocument document = new PdfDocument();
						MD pageArgs = null;
						do
						{
							PdfPage page = document.AddPage();
							page.Size = PdfSharp.PageSize.Letter;
							pageArgs = new MD(XGraphics.FromPdfPage(page), page);
							this.PrintDocument_PrintPage(this, pageArgs);
						}
						while (pageArgs.U);
						document.Save(fileName);
					}
					catch (Exception ex)
					{
						taxReturn.IS(RBY.Error, DBY.PrintingError, ex.Message);
					}
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
				if (JRM.C == BLM.English)
				{
					lblPrintStatus.Text = DO.M(419237);
				}
				else
				{
					lblPrintStatus.Text = DO.M(419379);
				}
			}
			this.startOfJob = true;
			pageIndex = 0;
			this.wizard.EnableFinishButton = Status.Yes;
		}

		/// <summary>
		/// Removes the watermark handler from the static event before hiding, as every closing path
		/// in this class does.
		/// </summary>
		private void Wizard_FinishClick(object sender, EventArgs e)
		{
			if (drawWatermark)
			{
				ERS.U -= new ERS.URS(this.DrawWatermark);
			}
			this.DialogResult = DialogResult.Cancel; // as Hide() gives it; under Mono it also gives the owner back
			this.Hide();
		}

		/// <summary>
		/// Moves past pages tagged with the skip marker. From index 2 with pages 3 and 4 tagged,
		/// the loop stops at 5; since 5 is not 3, the default move is cancelled and page 5 is
		/// selected.
		/// </summary>
		private void Wizard_NextClick(object sender, CancelEventArgs e)
		{
			int index = this.wizard.SelectedIndex;
			while (index++ < this.wizard.WizardPages.Count - 1)
			{
				object tag = this.wizard.WizardPages[index].Tag;
				if (tag == null || !tag.Equals(DO.M(16794)))
				{
					break;
				}
			}
			if (index != this.wizard.SelectedIndex + 1)
			{
				e.Cancel = true;
				this.wizard.SelectedIndex = index;
			}
		}

		/// <summary>
		/// Mirror of Wizard_NextClick: it walks back over tagged pages and jumps to the first
		/// untagged one.
		/// </summary>
		private void Wizard_BackClick(object sender, CancelEventArgs e)
		{
			int index = this.wizard.SelectedIndex;
			while (index-- > 0)
			{
				object tag = this.wizard.WizardPages[index].Tag;
				if (tag == null || !tag.Equals(DO.M(16794)))
				{
					break;
				}
			}
			if (index != this.wizard.SelectedIndex - 1)
			{
				e.Cancel = true;
				this.wizard.SelectedIndex = index;
			}
		}

		private void Wizard_CancelClick(object sender, EventArgs e)
		{
			if (drawWatermark)
			{
				ERS.U -= new ERS.URS(this.DrawWatermark);
			}
			this.DialogResult = DialogResult.Cancel; // as Hide() gives it; under Mono it also gives the owner back
			this.Hide();
		}

		private void UV_Closing(object sender, CancelEventArgs e)
		{
			taxReturn.FA();
		}

		/// <summary>
		/// Lines that start with either of two markers get the marker replaced and no bullet; all
		/// other lines are bulleted. Each line ends with a line break token.
		/// </summary>
		private void PageAgreement_Enter(object sender, EventArgs e)
		{
			this.rtbAgreement.Clear();
			string[] lines;
			if (JRM.C == BLM.French)
			{
				lines = frenchAgreement;
			}
			else
			{
				lines = englishAgreement;
			}
			this.rtbAgreement.SelectionFont = new Font(DO.M(405139), 9f, FontStyle.Regular);
			foreach (string source in lines)
			{
				string line = source;
				if (line.StartsWith(DO.M(419691)))
				{
					this.rtbAgreement.SelectionBullet = false;
					line = line.Replace(DO.M(419691), DO.M(419694));
				}
				else if (line.StartsWith(DO.M(419701)))
				{
					this.rtbAgreement.SelectionBullet = false;
					line = line.Replace(DO.M(419701), DO.M(419704));
				}
				else
				{
					this.rtbAgreement.SelectionBullet = true;
				}
				this.rtbAgreement.SelectedText = line + DO.M(17846);
			}
		}

		private void PageAgreement_Leave(object sender, EventArgs e)
		{
		}

		private void PageSave_Leave(object sender, EventArgs e)
		{
		}

		private void Wizard_Enter(object sender, EventArgs e)
		{
		}

		private void Wizard_Leave(object sender, EventArgs e)
		{
		}

		private void PageWarnings_Enter(object sender, EventArgs e)
		{
			this.FillMessageList(lstWarnings, warningMessages);
		}

		private void PageWarnings_Leave(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The wizard is hidden before taxReturn.XS is called with the chosen key.
		/// </summary>
		private void OnMissingInfoSelected(object sender, string key)
		{
			if (drawWatermark)
			{
				ERS.U -= new ERS.URS(this.DrawWatermark);
			}
			this.DialogResult = DialogResult.Cancel; // as Hide() gives it; under Mono it also gives the owner back
			this.Hide();
			taxReturn.XS(this, key);
		}

		/// <summary>
		/// Rebuilds the panel on every visit, so revisiting does not duplicate rows. EDM entries
		/// whose C equals EDM.U become GR headings; others become OR links, built from K when V is
		/// null. Items are stacked by height, and items that are not EDM are ignored.
		/// </summary>
		private void PageMissingInfo_Enter(object sender, EventArgs e)
		{
			if (missingItems == null)
			{
				return;
			}
			pnlMissingInfo.Controls.Clear();
			FRM handler = new FRM(this.OnMissingInfoSelected);
			int top = 0;
			int left = 8;
			foreach (object item in missingItems)
			{
				EDM entry = item as EDM;
				if (entry != null)
				{
					if (entry.C == EDM.U)
					{
						GR heading = new GR(taxReturn);
						heading.ME = entry.M;
						heading.Location = new Point(left, top);
						pnlMissingInfo.Controls.Add(heading);
						top += heading.Height;
					}
					else
					{
						OR link = null;
						if (entry.V == null)
						{
							link = new OR(taxReturn, entry.A, entry.S, entry.N, entry.K);
						}
						else
						{
							link = new OR(taxReturn, entry.A, entry.S, entry.N, entry.V);
						}
						link.ME = entry.M;
						link.Location = new Point(left, top);
						link.N += handler;
						pnlMissingInfo.Controls.Add(link);
						top += link.Height;
					}
				}
			}
		}

		private void PageMissingInfo_Leave(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Copies each selected row into gridSelected at its position order, then removes the
		/// originals in a second loop, since removing rows while walking SelectedRows would change
		/// that collection mid-loop.
		/// </summary>
		private void BtnAdd_Click(object sender, EventArgs e)
		{
			ArrayList moved = new ArrayList();
			foreach (DataGridViewRow row in gridAvailable.SelectedRows)
			{
				int index = FindInsertIndex(gridSelected.Rows, Convert.ToInt32(row.Cells["Position"].Value.ToString()));
				gridSelected.Rows.Insert(index, 1);
				DataGridViewRow newRow = gridSelected.Rows[index];
				newRow.Cells[DO.M(400462)].Value = gridAvailable.Rows[row.Index].Cells["Code"].Value;
				newRow.Cells[DO.M(400473)].Value = gridAvailable.Rows[row.Index].Cells[DO.M(44434)].Value;
				newRow.Cells[DO.M(400489)].Value = gridAvailable.Rows[row.Index].Cells["Position"].Value;
				moved.Add(row);
			}
			foreach (object row in moved)
			{
				gridAvailable.Rows.Remove((DataGridViewRow)row);
			}
			this.RebuildPageList();
		}

		/// <summary>
		/// Returns the index of the first row whose position is larger, so equal positions go after
		/// existing ones and rows that do not parse are passed over. With positions 10, 20, 30,
		/// inserting 25 gives 2 and 40 gives 3.
		/// </summary>
		private int FindInsertIndex(DataGridViewRowCollection rows, int position)
		{
			foreach (DataGridViewRow row in rows)
			{
				int rowPosition = 0;
				if (int.TryParse(row.Cells[2].Value.ToString(), out rowPosition))
				{
					if (position < rowPosition)
					{
						return rows.IndexOf(row);
					}
				}
			}
			return rows.Count;
		}

		private void BtnRemove_Click(object sender, EventArgs e)
		{
			ArrayList moved = new ArrayList();
			foreach (DataGridViewRow row in gridSelected.SelectedRows)
			{
				int index = FindInsertIndex(gridAvailable.Rows, Convert.ToInt32(row.Cells[DO.M(400489)].Value.ToString()));
				gridAvailable.Rows.Insert(index, 1);
				DataGridViewRow newRow = gridAvailable.Rows[index];
				newRow.Cells["Code"].Value = gridSelected.Rows[row.Index].Cells[DO.M(400462)].Value;
				newRow.Cells[DO.M(44434)].Value = gridSelected.Rows[row.Index].Cells[DO.M(400473)].Value;
				newRow.Cells["Position"].Value = gridSelected.Rows[row.Index].Cells[DO.M(400489)].Value;
				moved.Add(row);
			}
			foreach (object row in moved)
			{
				gridSelected.Rows.Remove((DataGridViewRow)row);
			}
			this.RebuildPageList();
		}

		/// <summary>
		/// Rebuilds pageFiles and pageNumbers from gridSelected in row order; for a given position,
		/// secondary descriptors are checked before primary ones, and rows with no match add no
		/// pages.
		/// </summary>
		private void RebuildPageList()
		{
			pageNumbers = new int[300];
			int count = 0;
			this.pageFiles = new StringCollection();
			U[] secondaryDescriptors = this.secondaryForms.VP;
			U[] primaryDescriptors = ((Z)this.primaryForms).VP;
			foreach (DataGridViewRow row in gridSelected.Rows)
			{
				int position = Convert.ToInt32(row.Cells[2].Value);
				bool found = false;
				foreach (U form in secondaryDescriptors)
				{
					if (form.IE == position)
					{
						count = AppendFormPages(form, count);
						found = true;
						break;
					}
				}
				if (!found)
				{
					foreach (U form in primaryDescriptors)
					{
						if (form.IE == position)
						{
							count = AppendFormPages(form, count);
							found = true;
							break;
						}
					}
				}
			}
			pageIndex = 0;
		}

		private void GridAvailable_DoubleClick(object sender, EventArgs e)
		{
			BtnAdd_Click(null, null);
		}

		private void GridSelected_DoubleClick(object sender, EventArgs e)
		{
			this.BtnRemove_Click(null, null);
		}

		/// <summary>
		/// Positions 11 to 79 get pink shades and others blue; even rows get one shade and odd rows
		/// the other. Row 4 at position 50 turns (254, 210, 222), and row 3 at position 5 turns
		/// (222, 243, 255).
		/// </summary>
		private void ColorRow(DataGridView grid, int rowIndex)
		{
			if (rowIndex == -1)
			{
				return;
			}
			DataGridViewRow row = grid.Rows[rowIndex];
			int position = 0;
			if (!int.TryParse(row.Cells[2].Value.ToString(), out position))
			{
				return;
			}
			bool highlighted = position > 10 && position < 80;
			if (highlighted)
			{
				if (rowIndex % 2 == 0)
				{
					row.DefaultCellStyle.BackColor = Color.FromArgb(254, 210, 222);
					return;
				}
				row.DefaultCellStyle.BackColor = SRS.UE;
				return;
			}
			if (rowIndex % 2 == 0)
			{
				row.DefaultCellStyle.BackColor = SRS.B;
				return;
			}
			row.DefaultCellStyle.BackColor = Color.FromArgb(222, 243, 255);
		}

		private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// CellPainting also fires for the header row, where RowIndex is -1 and ColorRow
			// returns at once.
			ColorRow(sender as DataGridView, e.RowIndex);
		}

		/// <summary>
		/// RadioButton raises CheckedChanged when it is unchecked too, so both branches run as the
		/// options change. Turning PDF creation off restores the summary page at index 6 and retags
		/// the message pages by their list sizes. Turning it on swaps in form selection and skips
		/// the message and agreement pages.
		/// </summary>
		private void RbCreatePdf_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.rbCreatePdf.Checked)
			{
				noBlockingErrors = true;
				this.chkNoAdobe.Checked = true;
				this.wizard.WizardPages.Remove(pageSelectForms);
				if (!this.wizard.WizardPages.Contains(this.pageSummary))
				{
					this.wizard.WizardPages.Insert(6, this.pageSummary);
				}
				this.pageErrors.Tag = errorMessages.Count == 0 ? DO.M(16794) : "";
				this.pageWarnings.Tag = warningMessages.Count == 0 ? DO.M(16794) : "";
				pageMissingInfo.Tag = missingItems.Count == 0 ? DO.M(16794) : "";
				pageNotices.Tag = noticeMessages.Count == 0 ? DO.M(16794) : "";
				this.pageAgreement.Tag = "";
				return;
			}
			noBlockingErrors = false;
			this.chkNoAdobe.Checked = false;
			this.wizard.WizardPages.Insert(6, pageSelectForms);
			this.wizard.WizardPages.Remove(this.pageSummary);
			this.pageErrors.Tag = DO.M(16794);
			this.pageWarnings.Tag = DO.M(16794);
			pageMissingInfo.Tag = DO.M(16794);
			pageNotices.Tag = DO.M(16794);
			this.pageAgreement.Tag = DO.M(16794);
		}

		/// <summary>
		/// Shows the stored texts as typed; PageAdjust_Leave turns them into fractions.
		/// </summary>
		private void PageAdjust_Enter(object sender, EventArgs e)
		{
			this.txtHorizontalScale.Text = ZenleRex.TaxEngine.ApplicationStorage.Z(DO.M(419711));
			this.txtVerticalScale.Text = ZenleRex.TaxEngine.ApplicationStorage.Z(DO.M(419734));
			txtHorizontalOffset.Text = ZenleRex.TaxEngine.ApplicationStorage.Z(DO.M(419757));
			this.txtVerticalOffset.Text = ZenleRex.TaxEngine.ApplicationStorage.Z(DO.M(419782));
		}

		/// <summary>
		/// Each text is stored as typed and read as a percentage, so "102" becomes 1.02 and an
		/// offset of "25" becomes 0.25. A blank field stores "" and leaves the scale at 1 or the
		/// offset at 0; text that is no number leaves them so too.
		/// </summary>
		private void PageAdjust_Leave(object sender, EventArgs e)
		{
			this.horizontalScale = 1f;
			if (this.txtHorizontalScale.Text.Length != 0)
			{
				ZenleRex.TaxEngine.ApplicationStorage.B(DO.M(419711), this.txtHorizontalScale.Text);
				if (float.TryParse(this.txtHorizontalScale.Text, out this.horizontalScale))
				{
					this.horizontalScale /= 100f;
				}
				else
				{
					this.horizontalScale = 1f;
				}
			}
			else
			{
				ZenleRex.TaxEngine.ApplicationStorage.B(DO.M(419711), "");
			}
			this.verticalScale = 1f;
			if (this.txtVerticalScale.Text.Length != 0)
			{
				ZenleRex.TaxEngine.ApplicationStorage.B(DO.M(419734), this.txtVerticalScale.Text);
				if (float.TryParse(this.txtVerticalScale.Text, out this.verticalScale))
				{
					this.verticalScale /= 100f;
				}
				else
				{
					this.verticalScale = 1f;
				}
			}
			else
			{
				ZenleRex.TaxEngine.ApplicationStorage.B(DO.M(419734), "");
			}
			horizontalOffset = 0f;
			if (txtHorizontalOffset.Text.Length != 0)
			{
				ZenleRex.TaxEngine.ApplicationStorage.B(DO.M(419757), txtHorizontalOffset.Text);
				// float.TryParse sets the output to 0 when it fails, so unreadable offset text
				// leaves no shift.
				if (float.TryParse(txtHorizontalOffset.Text, out horizontalOffset))
				{
					horizontalOffset /= 100f;
				}
			}
			else
			{
				ZenleRex.TaxEngine.ApplicationStorage.B(DO.M(419757), "");
			}
			this.verticalOffset = 0f;
			if (this.txtVerticalOffset.Text.Length != 0)
			{
				ZenleRex.TaxEngine.ApplicationStorage.B(DO.M(419782), this.txtVerticalOffset.Text);
				if (float.TryParse(this.txtVerticalOffset.Text, out this.verticalOffset))
				{
					this.verticalOffset /= 100f;
				}
			}
			else
			{
				ZenleRex.TaxEngine.ApplicationStorage.B(DO.M(419782), "");
			}
		}

		private void LnkSaveHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (JRM.C == BLM.French)
			{
				Help.ShowHelp(this, DO.M(393319));
				return;
			}
			Help.ShowHelp(this, "Click here for more about information about saving to a file.");
		}

		/// <summary>
		/// Only for returns whose AM equals this value; there, the return format group is enabled
		/// only while "retain" is checked.
		/// </summary>
		private void RbRetain_CheckedChanged(object sender, EventArgs e)
		{
			if (!taxReturn.AM.Equals(DO.M(24891)))
			{
				return;
			}
			if (this.rbRetain.Checked)
			{
				grpReturnFormat.Enabled = true;
				return;
			}
			grpReturnFormat.Enabled = false;
		}

		/// <summary>
		/// Saving goes through the PDF path, which PrintDocument_PrintPage never scales or shifts,
		/// so the printer adjustments and the no-reader option are turned off while saving is
		/// chosen.
		/// </summary>
		private void RbSave_CheckedChanged(object sender, EventArgs e)
		{
			this.lblNoAdobe.Visible = this.chkNoAdobe.Visible = !rbSave.Checked;
			this.grpPrinterAdjust.Enabled = !rbSave.Checked;
		}

		private void LnkPrintBack_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (JRM.C == BLM.French)
			{
				Help.ShowHelp(this, DO.M(391237));
				return;
			}
			Help.ShowHelp(this, "Click here for Print back (PDF) to signature page.");
		}

		public StringCollection AV
		{
			get
			{
				return errorMessages;
			}
		}

		public StringCollection SV
		{
			get
			{
				return warningMessages;
			}
		}

		private void LblHorizontalScale_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Instance passed to formEngine.CD when RenderPage builds the temporary electronic file;
		/// its members do nothing.
		/// </summary>
		public class g : TRM
		{
			public g()
			{
			}

			public void KV()
			{
			}
		}

		/// <summary>
		/// Field order must match the native FORMATRANGE layout, because Marshal.StructureToPtr
		/// copies the fields in declared order: hdc, hdcTarget, rc, rcPage, chrg.
		/// </summary>
		private struct FormatRange
		{
			public IntPtr Hdc;
			public IntPtr HdcTarget;
			public Rect Rc;
			public Rect RcPage;
			public CharRange Chars;
		}

		private struct CharRange
		{
			public int Min;
			public int Max;
		}

		/// <summary>
		/// Left, top, right, bottom, in the order of the native RECT, with values in twips as set
		/// by BS.
		/// </summary>
		private struct Rect
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}
	}
}
