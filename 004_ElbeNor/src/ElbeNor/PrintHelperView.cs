/*
 * Prints tax return pages on macOS by running an AppKit print operation over this custom view.
 * Print, PrintT1135 and PrintForm each reset static flags, build an ordered list of form names
 * with a parallel array of page indexes, and then run the operation. For each page, RectForPage
 * builds a TaxFormPage from the matching list entry and adds it as a subview. DrawRect then prints
 * that page and overlays reference text, PDF417 bar codes and, through a static event handled by
 * WaterMarkPrint, a watermark. The form list, window form list, current page and page index are
 * instance state shared by these callbacks, so the list must be resolved before the operation
 * runs.
 */
using System;
using MonoMac.Foundation;
using MonoMac.AppKit;
using System.Drawing;
using ZenleRex.Forms;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine2014;
using System.Collections.Specialized;
using System.Collections;

namespace ElbeNor
{
	/// <summary>
	/// Registered with the Objective-C runtime under this name, so native code can create the view
	/// through the IntPtr constructor.
	/// </summary>
	[Register ("PrintHelperView")]
	public class PrintHelperView : NSView
	{
		#region Constructor
		/// <summary>
		/// Each instance subscribes WaterMarkPrint to the static PrintWaterMark event of the
		/// component collection, so watermark drawing is requested from the page rendering code
		/// rather than called directly.
		/// </summary>
		public PrintHelperView (IntPtr handle) : base (handle)
		{
			// The 554 by 760 pair sizes this view and is also passed to every TaxFormPage built in
			// globalCreatePrintPage.
			SetFrameSize (new SizeF(PrintHelperView._pageWidth8Half1,PrintHelperView._pageHeight11));
			this.SingleForm = false;
			TaxComponentCollection.PrintWaterMark += new TaxComponentCollection.PrintWaterMarkEventHandler(WaterMarkPrint);
		}
		#endregion
		#region Variables
		/// <summary>
		/// Replaced by each entry point with a new operation on this view; DrawRect reads its print
		/// info while a page is drawn.
		/// </summary>
		private NSPrintOperation _printOperation = null;
		/// <summary>
		/// Dimensions in points. The 760 value named as a width is used in AddPageRequiredText as a
		/// y coordinate near the far edge of the page.
		/// </summary>
		static private float _pageWidth8Half = 760f;
		static private float _pageWidth8Half1 = 554f;
		static private float _pageHeight8 = 554f;
		static private float _pageHeight11 = 760f;
		/// <summary>
		/// The page currently laid out. RectForPage removes it from the view and replaces it for
		/// every page, and DrawRect prints it.
		/// </summary>
		private TaxFormPage _page = null;
		/// <summary>
		/// Runs parallel to _printFormList: entry k is the page index handed to TaxFormPage for
		/// list entry k, and -1 marks fixed pages and generated window pages.
		/// </summary>
		private int[] _formPageIndex;
		/// <summary>
		/// Ordered names, one per printed page, so AppKit page n uses entry n-1. An entry
		/// "T1KFS&lt;k&gt;" refers to item k of _t1kfsWindowFormList, and any other entry names a
		/// file whose .bin form is loaded from the install folder.
		/// </summary>
		private StringCollection _printFormList;
		/// <summary>
		/// Generated window form collections from the dynamic form manager. Only the condensed and
		/// for-records paths set it, and a non-null value also changes page handling in
		/// AddPageRequiredText.
		/// </summary>
		private ArrayList _t1kfsWindowFormList;
		/// <summary>
		/// Set per page by globalCreatePrintPage, only for the first five list entries, and also
		/// set by the bar code methods. AddPageRequiredText reads it to pick which entry names the
		/// overlay and clears or sets it after drawing.
		/// </summary>
		private bool _isQCForm = false;
		/// <summary>
		/// Becomes true once Add2DBarCode paints a symbol; AddPageRequiredText requires it before
		/// adding the extra bar codes on page index 1.
		/// </summary>
		private bool _2DBarCodeAdded = false;
		/// <summary>
		/// Recomputed at the start of every WaterMarkPrint call from whether payerSIN is non-empty.
		/// </summary>
		private bool _t1995BarCodeGenerated = false;
		/// <summary>
		/// These fields are hidden from the debugger's variable views. They back the mode
		/// properties that callers set before starting a print.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _printPartial = false;
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _printProvOnly = false;
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _forRecords = false;
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _print2DBar = false;
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _printNetfileExclYes = false;
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _printSingleForm = false;
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _printT1135=false;
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private TaxProcessor _taxProcessor;
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private ZenleRexForms _federalForms;
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private ZenleRexProvForms _provincialForms;
		/// <summary>
		/// Zero-based index into _printFormList for the page being laid out or drawn. RectForPage
		/// sets it from the AppKit page number, and AddPageRequiredText may move it for the current
		/// draw.
		/// </summary>
		private int _printPageNumberCount=0;
		#endregion
		#region Fields
		/// <summary>
		/// Reads TaxApplication's current engine manager on every access instead of caching it, so
		/// every lookup in this class uses whichever manager is current at that moment.
		/// </summary>
		private ZenleRex.TaxEngine2014.TaxEngineManager engineManager
		{
			get
			{
				return TaxApplication.CurrentEngineManager;
			}
		}

		/// <summary>
		/// Draws text in bold Arial at the given size in light gray, at a point in the current
		/// graphics context. Callers rotate that context first, so the point is in rotated
		/// coordinates. The attributed string is disposed right after drawing.
		/// </summary>
		private void drawWatermarkText(string text,System.Drawing.PointF point, int fontSize)
		{
			NSMutableAttributedString s = new NSMutableAttributedString(text); 
			NSRange r = new NSRange(0,text.Length);
			NSFont font=NSFontManager.SharedFontManager.FontWithFamily("Arial",NSFontTraitMask.Bold,2,(float)fontSize);					
			NSMutableParagraphStyle st = new NSMutableParagraphStyle(); 
			st.SetParagraphStyle(NSParagraphStyle.DefaultParagraphStyle);
            st.Alignment = NSTextAlignment.Natural;

			s.AddAttribute (NSAttributedString.FontAttributeName, font, r);
			s.AddAttribute (NSAttributedString.ForegroundColorAttributeName, NSColor.LightGray, r);
			s.AddAttribute (NSAttributedString.ParagraphStyleAttributeName,st ,r);
			s.DrawString(point);
			s.Dispose();
		}

        /// <summary>
        /// Picks one of three watermark texts for the T1135 print and draws nothing when payerSIN
        /// is empty. With nonResident equal to 1 it draws the two-line "THIS IS NOT A" text.
        /// Otherwise a SIN longer than 5 characters, such as a 9-character one, selects the
        /// correction text with the tax year, and a shorter SIN leaves "DRAFT".
        /// </summary>
        private void prtWaterMark(ZenleRex.Graphics.TaxFormMacDrawContext drawContext)
        {
            if (engineManager.GetString("T1", "payerSIN").Length == 0)
			{
				return;
			}
			String corrType = "WatermarkPrint";
			bool statementFlag = engineManager.GetInt("T1", "nonResident") == 1;
			string sin = engineManager.GetString("T1", "SIN");
			if (!statementFlag)
			{
				if (sin.Length > 5)
				{
					corrType = "NetfileCorrection";
				}
			}
			if (statementFlag)
			{
				corrType = "ConvertedStat";
			}
            string taxYear = engineManager.GetString("T1", "taxYear");
			// Saving the state makes the rotation below affect only the watermark text. It is
			// undone by RestoreState after the text is drawn.
			drawContext.context.SaveState();
			// Rotates the coordinate system by 0.785398 radians, a quarter of pi, so the text runs
			// diagonally across the page. The points passed to drawWatermarkText are measured
			// along the rotated axes.
			drawContext.context.RotateCTM(7.85398E-1f);
			if (corrType!=null && corrType=="WatermarkPrint")
			{
			drawWatermarkText("DRAFT",new PointF(125,80),40);
			}else if(corrType!=null && corrType=="NetfileCorrection")
			{
				drawWatermarkText("Netfile Correction "+taxYear,new PointF(125,80),40);
			}
			else if(corrType!=null && corrType=="ConvertedStat")
			{
				drawWatermarkText("THIS IS NOT A",new PointF(135,105),35);
				drawWatermarkText(taxYear+" T1135",new PointF(135,70),35);
			}
			drawContext.context.RestoreState();
		}

		/// <summary>
		/// Draw context of the current page. It only exists after RectForPage has built _page for
		/// this page.
		/// </summary>
		private TaxFormMacDrawContext _printContrxt
		{
			get
			{
				return _page._printCtxt;
			}
		}

		#endregion
		#region Print framework related method
		/// <summary>
		/// AppKit calls this after RectForPage for each printed page. It returns at once when
		/// drawing to the screen, so the view only draws while printing.
		/// </summary>
		public override void DrawRect(System.Drawing.RectangleF dirtyRect)
		{
			if (NSGraphicsContext.CurrentContext.IsDrawingToScreen)
                return; 
            try{
			float pageBottomMargin = _printOperation.PrintInfo.BottomMargin;
			float pageLeftMargin = _printOperation.PrintInfo.LeftMargin;
			float pageRightMargin = _printOperation.PrintInfo.RightMargin;
			float pageTopMargin = _printOperation.PrintInfo.TopMargin;
			float scaleX = (float)_printOperation.PrintInfo.PaperSize.Width/850f;
			float scaleY = (float)_printOperation.PrintInfo.PaperSize.Height/1100f;
			// WaterMarkNeeded is raised only while _page.Print runs and is lowered before the
			// overlay text and bar codes are drawn on top.
			TaxComponentCollection.WaterMarkNeeded = true;
			_page.Print();
			TaxComponentCollection.WaterMarkNeeded=false;
			// Partial returns get no overlay, which also leaves out the bar codes and reference
			// lines that AddPageRequiredText adds.
			if(!_printPartial)
			{
				AddPageRequiredText();
			}
            }catch(Exception){
            }finally{
                // globalCreatePrintPage sets IsT1KFS for each page, so it is cleared after every
                // page, including one whose drawing threw.
                ZenleRex.Graphics.TaxFormComponent.IsT1KFS = false;
            }
		}
		#endregion
		#region Properties
		/// <summary>
		/// The mode properties below are read by ResolveFormList, globalCreatePrintPage,
		/// AddPageRequiredText and WaterMarkPrint. Of them, Print itself resets only SingleForm and
		/// IsT1135, so the others must be set before calling it.
		/// </summary>
		public bool PartialReturn
		{
			set
			{
				this._printPartial = value;
			}
			get
			{
				return this._printPartial;
			}
		}
		public bool PrintProvOnly
		{
			set
			{
				this._printProvOnly = value;
			}
			get
			{
				return this._printProvOnly;
			}
		}
		public bool ForRecords
		{
			set
			{
				this._forRecords = value;
			}
			get
			{
				return this._forRecords;
			}
		}
		public bool Print2DBar
		{
			set
			{
				this._print2DBar = value;
			}
			get
			{
				return this._print2DBar;
			}
		}
		public bool NetfileExclYes
		{
			set
			{
				this._printNetfileExclYes = value;
			}
			get
			{
				return this._printNetfileExclYes;
			}
		}
		/// <summary>
		/// PrintForm and PrintT1135 set this true, while Print and the constructor set it false.
		/// When true it keeps the DRAFT watermark off unless IsT1135, stops the main bar code, and
		/// stops the header line on forms whose name lacks "T1".
		/// </summary>
		public bool SingleForm
		{
			set
			{
				this._printSingleForm = value;
			}
			get
			{
				return this._printSingleForm;
			}
		}
		public bool IsT1135
		{
			set
			{
				this._printT1135 = value;
			}
			get
			{
				return this._printT1135;
			}
		}
		/// <summary>
		/// Must be set before printing: list resolution, bar code generation and the netfile line
		/// processing around generated pages all call it.
		/// </summary>
		public TaxProcessor taxProcessor
		{
			set
			{
				this._taxProcessor = value;
			}
			get
			{
				return this._taxProcessor;
			}
		}
		public ZenleRexForms federalForms
		{
			set
			{
				this._federalForms = value;
			}
			get
			{
				return this._federalForms;
			}
		}
		public ZenleRexProvForms provincialForms
		{
			set
			{
				this._provincialForms = value;
			}
			get
			{
				return this._provincialForms;
			}
		}
		/// <summary>
		/// True whenever a window form list exists from the condensed or for-records path of the
		/// current print.
		/// </summary>
		private bool printWindowMode
		{
			get
			{
				return this._t1kfsWindowFormList !=null;
			}
		}

		/// <summary>
		/// True when the form language is English. It decides whether the bilingual header text
		/// starts with English or French.
		/// </summary>
		private bool enCOmode
		{
			get
			{
				return TaxApplication.taxFormLanguage == TaxFormLanguage.ENGLISH;
			}
		}
		#endregion
		#region Print helper method
		/// <summary>
		/// Builds bar code data while netfile-only lines are processed and notifications are off,
		/// then paints PDF417 at top 566. Data shorter than 668 characters gives one symbol at left
		/// 334. Data shorter than 1336 gives a two-segment macro PDF417, with segment 0 at left 334
		/// and segment 1 at left 54. Longer data paints nothing and leaves both flags unchanged.
		/// For example, 900 characters is at least 668 but under 1336, so two segments are drawn.
		/// </summary>
		public void Add2DBarCode()
		{
			// Notifications stay off from ProcessNetfileOnlyLines through PostProcessNetfile, and
			// the bar code data is read between those two calls.
			this.engineManager.DisableNotification = true;
			this.taxProcessor.ProcessNetfileOnlyLines();
			string barData = this.taxProcessor.GenBarCodeData();
			this.taxProcessor.PostProcessNetfile();
			this.engineManager.DisableNotification = false;
			int maxDataLength = 668;
			int maxRows = 60;
			int fixedColumns = 750;
			ZenleRex.Graphics.TaxFormMacGraphics.GraphicsWrapper gw = new ZenleRex.Graphics.TaxFormMacGraphics.GraphicsWrapper(this._printContrxt);
			// Single-symbol case: error correction level 4, 10 columns, 50 rows up to 90, alpha
			// compaction.
			if (barData.Length < maxDataLength)
			{
				BarCode.RPDF417 pdf417 = new BarCode.RPDF417();
				pdf417.PDFECLevel = 4;
				pdf417.PDFRows = 50;
				pdf417.PDFMaxRows = 90;
				pdf417.PDFMode = BarCode.RPDF417.tCompaction.Alpha;
				pdf417.PDFColumns = 10;
				pdf417.PDFBarHeight = 2;
				pdf417.PDFBarWidth = 1;	
				pdf417.PDFTopMargin = 566;
				pdf417.PDFLeftMargin = 334;
				pdf417.PDFCode = barData;
				gw.SaveState();
				pdf417.paintBarCode(gw,true);
				gw.RestoreState();
				// Both flags are set together. _2DBarCodeAdded later allows the extra bar codes on
				// page index 1.
				this._2DBarCodeAdded = this._isQCForm = true;
			}
			else if (barData.Length < maxDataLength*2)
			{				
				// Two-segment case: the macro file ID and a segment count of 2 are given before
				// resetMacroPDF and prepareMacroPDF. Each segment is then selected through
				// PDFMacroSegment and positioned before it is painted.
				BarCode.RPDF417 pdf417 = new BarCode.RPDF417();
				pdf417.PDFCode = barData;
				pdf417.PDFECLevel = 4;
				pdf417.PDFMode = BarCode.RPDF417.tCompaction.Alpha;
				pdf417.PDFColumns = 10;
				pdf417.PDFBarHeight = 2;
				pdf417.PDFBarWidth = 1;
				pdf417.PDFMacroFileId = new int[]{1,2,3};
				int st = 2;
				pdf417.PDFMacroSegmentCount =st;
				pdf417.PDFRows = 40;
				pdf417.PDFMaxRows = maxRows;
				pdf417.resetMacroPDF();
				pdf417.prepareMacroPDF();
				gw.SaveState();
					pdf417.PDFMacroSegment = 0;
					pdf417.PDFTopMargin = 566;
					pdf417.PDFLeftMargin = 334;
					pdf417.paintBarCode(gw,true);
					// The second segment is painted only when the segment count still reads 2
					// after preparation.
					if (pdf417.PDFMacroSegmentCount == 2)
					{
						
						pdf417.PDFMacroSegment = 1;
						pdf417.PDFTopMargin = 566;
						pdf417.PDFLeftMargin = 54;
						pdf417.paintBarCode(gw,false);
						gw.RestoreState();
					}
					this._2DBarCodeAdded = this._isQCForm = true;
			}
		}
		/// <summary>
		/// Paints one or two extra PDF417 symbols for page index 1, as many as SFDBarCodeCount
		/// says. It returns without drawing when that count is 0 or the return is marked bankrupt.
		/// If either data string is longer than 800 characters, neither symbol is painted. For
		/// example, with a count of 2, a 700-character first string and an 850-character second
		/// string, nothing is drawn.
		/// </summary>
		public void AddSFD2DBarCode()
		{
			int sfdBCNumber = this.taxProcessor.SFDBarCodeCount;
			if (sfdBCNumber == 0)
			{
				return;
			}
			if (engineManager.IsBankrupt)
			{
				return;
			}
			this.engineManager.DisableNotification = true;
			this.taxProcessor.ProcessNetfileOnlyLines();
			string barData2 = string.Empty;
			bool barCodeEnableFlag = true;
			// The true argument asks for the first symbol's data and false for the second. Both
			// are generated inside the window with notifications off.
			string barData1 = this.taxProcessor.GenBarCodeDataForSFD(true);
			if (barData1.Length > 800)
			{
				barCodeEnableFlag = false;
			}
			if (sfdBCNumber == 2)
			{
				barData2 = this.taxProcessor.GenBarCodeDataForSFD(false);
				if (barData2.Length > 800)
				{
					barCodeEnableFlag = false;
				}
			}
			// Processing is undone and notifications turned back on before any painting, so this
			// happens even when the length check disables the bar codes.
			this.taxProcessor.PostProcessNetfile();
			this.engineManager.DisableNotification = false;
			if (barCodeEnableFlag)
			{
				// The first symbol uses the same position as the single or first macro symbol in
				// Add2DBarCode: left 334, top 566.
				BarCode.RPDF417 bar1 = new BarCode.RPDF417();
				bar1.PDFRows = 50;
				bar1.PDFMaxRows = 90;				
				bar1.PDFCode = barData1;
				bar1.PDFECLevel = 4;
				bar1.PDFMode = BarCode.RPDF417.tCompaction.Alpha;
				bar1.PDFColumns = 10;
				bar1.PDFBarHeight = 2;
				bar1.PDFBarWidth = 1;
				bar1.PDFTopMargin = 566;
				bar1.PDFLeftMargin = 334; 
				ZenleRex.Graphics.TaxFormMacGraphics.GraphicsWrapper gw = new ZenleRex.Graphics.TaxFormMacGraphics.GraphicsWrapper(this._printContrxt);
				gw.SaveState();
				bar1.paintBarCode(gw, true);
				gw.RestoreState();

			}
			if(sfdBCNumber == 2)
			{
				if (barCodeEnableFlag)
				{
					// The second symbol goes at left 54 with the same top, matching the second
					// macro segment's position.
					BarCode.RPDF417 bar2 = new BarCode.RPDF417();
					bar2.PDFRows = 50;
					bar2.PDFMaxRows = 90;					
					bar2.PDFCode = barData2;
					bar2.PDFECLevel = 4;
					bar2.PDFMode = BarCode.RPDF417.tCompaction.Alpha;
					bar2.PDFColumns = 10;
					bar2.PDFBarHeight = 2;
					bar2.PDFBarWidth = 1;
					bar2.PDFTopMargin = 566;
					bar2.PDFLeftMargin = 54; 
					ZenleRex.Graphics.TaxFormMacGraphics.GraphicsWrapper gw = new ZenleRex.Graphics.TaxFormMacGraphics.GraphicsWrapper(this._printContrxt);
					gw.SaveState();
					bar2.paintBarCode(gw,false);
					gw.RestoreState ();
				}
			}
		}

		/// <summary>
		/// Applies 9-point regular Arial, black, with a copy of the default paragraph style and
		/// natural alignment, to range r. Both drawString overloads rely on it, so every overlay
		/// line gets this font and color.
		/// </summary>
		internal void setParagraphStyle(NSMutableAttributedString s, NSRange r)
		{
			NSFont font=NSFontManager.SharedFontManager.FontWithFamily("Arial",NSFontTraitMask.Unbold,2,9);					
			NSMutableParagraphStyle st = new NSMutableParagraphStyle(); 
			st.SetParagraphStyle(NSParagraphStyle.DefaultParagraphStyle);
			st.Alignment = NSTextAlignment.Natural;
			s.AddAttribute (NSAttributedString.FontAttributeName, font, r);
			s.AddAttribute (NSAttributedString.ForegroundColorAttributeName, NSColor.Black, r);
			s.AddAttribute (NSAttributedString.ParagraphStyleAttributeName,st ,r);
		}

		/// <summary>
		/// Draws one overlay line at a point in the print view's coordinates and disposes the
		/// attributed string afterwards.
		/// </summary>
		void drawString(String text,float fontsize,PointF point)
		{
			NSMutableAttributedString s = new NSMutableAttributedString(text); 
			NSRange r = new NSRange(0,text.Length);
			setParagraphStyle(s,r);
			s.DrawString(point);
			s.Dispose();
		}

		/// <summary>
		/// Draws the same way as the overload above; AddPageRequiredText uses it for the discounter
		/// number line.
		/// </summary>
		void drawString(String text,float fontsize,PointF point, bool underlined)
		{
			NSMutableAttributedString s = new NSMutableAttributedString(text);
			NSRange r = new NSRange (0, text.Length);
			setParagraphStyle(s,r);
			s.DrawString(point);
			s.Dispose();
		}

		/// <summary>
		/// Builds the attachment label "&lt;id&gt; T1-&lt;n&gt; Attachment", or the French form
		/// "&lt;id&gt; FPC-&lt;n&gt; Annexe" when the language is French. n is 4 for the three
		/// spouse sheets. Otherwise n counts the print list entries that contain tabName without
		/// its last 6 characters. For example, id 1 with two matching entries gives "1 T1-2
		/// Attachment". tabName must have at least 6 characters for the Substring call.
		/// </summary>
		private string getAttachTabNameString(int id,string tabName)
		{
			int idNumber = 0;
			if (tabName.IndexOf("spouseIncomeSheet") != -1 || tabName.IndexOf("spouseCapitalGainsSheet") != -1 ||tabName.IndexOf("spouseFedTaxWorkSheet") != -1)
			{
				idNumber = 4;
			}
			else
			{
				foreach (string oneStr in this._printFormList)
				{
					if (oneStr.IndexOf(tabName.Substring(0, tabName.Length - 6)) != -1)
					{
						idNumber++;
					}
				}
			}
			if(TaxApplication.taxFormLanguage ==TaxFormLanguage.ENGLISH)
			{
			return string.Format("{0} T1-{1} Attachment",id,idNumber);
			}else
			{
				return string.Format("{0} FPC-{1} Annexe",id,idNumber);
			}
		}

		/// <summary>
		/// Builds _page for the list entry at _printPageNumberCount and returns true only for
		/// generated "T1KFS" pages. RectForPage uses that result to run netfile line processing
		/// around the reload. On an exception it writes the message and stack trace to a log file
		/// and returns false.
		/// </summary>
		private bool globalCreatePrintPage() 
		{
			bool addNewFlag;
			try 
			{
				bool originalPageNeeded;
				if (!this.NetfileExclYes && this.Print2DBar && this.taxProcessor.canGenBarCode() && !this.PrintProvOnly)
				{
					// Same test as in AddPageRequiredText except SingleForm. The result is kept in
					// _isQCForm only for list entries 0 to 4.
					originalPageNeeded = true;
				}
				else
				{
					originalPageNeeded = false;
				}
				this._isQCForm = this._printPageNumberCount < 5 ? originalPageNeeded : false;
				String currentFormName = this._printFormList[this._printPageNumberCount];
				addNewFlag = false;
				if (currentFormName.StartsWith("T1KFS"))
				{
					addNewFlag = true;
					ZenleRex.Graphics.TaxFormComponent.IsT1KFS = true;
					// The window list index follows the five-character prefix, so "T1KFS12" gives
					// Substring(5) = "12", which selects item 12.
					int t1kfsIndex = Convert.ToInt32(currentFormName.Substring(5));
					this._page = new TaxFormPage(this.engineManager, this._formPageIndex[this._printPageNumberCount], (int)_pageWidth8Half1, (int)_pageHeight11, 0, this._t1kfsWindowFormList[t1kfsIndex] as ZenleRex.Graphics.TaxComponentWinCollection, true);
				}
				else
				{
					ZenleRex.Graphics.TaxFormComponent.IsT1KFS = false;
					this._page = new TaxFormPage(this.engineManager, this._formPageIndex[this._printPageNumberCount], (int)_pageWidth8Half1, (int)_pageHeight11, 0, ZenleRex.TaxEngine2014.ApplicationStorage.InstallDir + "/" + currentFormName.Replace(".tfc", ".bin"), true);
				}
				// The provincial forms adjust the page only when _isQCForm is set, and !ForRecords
				// is passed as their flag.
				if (this._isQCForm)
				{
					this.provincialForms.TouchUpPage(currentFormName, this._page, !this.ForRecords);
				}
				// PrePrint runs here, before RectForPage calls Reload on the same page.
				this._page.PrePrint();
				return addNewFlag;
			}
			catch(Exception ex0) 
			{
				string errMessage = ex0.Message+"\r\n";
				errMessage += ex0.StackTrace;
                System.DateTime dt = System.DateTime.Now;
                // The name joins day, hour, minute and second with no separators. For example, day
                // 3 at 14:05:09 gives "tax_error31459.log" in the Documents folder, so two errors
                // in the same second write to the same file name.
                string debugFile = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)+System.IO.Path.DirectorySeparatorChar+"tax_error"+dt.Day+dt.Hour+dt.Minute+dt.Second+".log";
				System.IO.StreamWriter sw = System.IO.File.CreateText(debugFile);
				sw.Write(errMessage);
				sw.Close();
			}
            return false;
		}

		/// <summary>
		/// Draws text and bar codes over the printed page for the current list entry. It adds the
		/// main bar code on page 0, the extra bar codes on page index 1, reference lines that
		/// depend on the form name and mode, the excluded-forms heading, attachment labels and the
		/// discounter number. Any exception is logged to a file the same way as in
		/// globalCreatePrintPage.
		/// </summary>
		public void AddPageRequiredText()
		{
			try
			{
				bool originalPagePrintNeeded;
				if (!NetfileExclYes && Print2DBar && taxProcessor.canGenBarCode() && !PrintProvOnly && !SingleForm)
				{
					originalPagePrintNeeded = true;
				}
				else
				{
					originalPagePrintNeeded = false;
				}
				// The main bar code is drawn only on the first page. _2DBarCodeAdded is cleared
				// first, so it reflects only this print run.
				if (this._printPageNumberCount == 0)
				{
					if (originalPagePrintNeeded)
					{
						this._2DBarCodeAdded = false;
						this.Add2DBarCode();
					}
				}
				// For a full return that is not provincial-only and has no window list, the index
				// moves from 3 to 4 when _isQCForm is set, or from 1 to 3 when it is not. The
				// moved index only chooses which list entry names this page's overlay, because
				// RectForPage sets it again from the next page number.
				if (!this.PartialReturn)
				{
					if (!this.PrintProvOnly && this._t1kfsWindowFormList == null)
					{
						if (this._isQCForm)
						{
							if (this._printPageNumberCount == 3)
							{
								this._printPageNumberCount = 4;
							}
						}
						else if (this._printPageNumberCount == 1)
						{
							this._printPageNumberCount = 3;
						}
					}
				}
				String currentFormName = this._printFormList[this._printPageNumberCount];
				// The extra bar codes need the main bar code already added and the index still at
				// 1. When _isQCForm was false, the step above has already moved index 1 to 3, so
				// they are not drawn.
				if (this._2DBarCodeAdded)
				{
					if (!this.PrintProvOnly && this._printPageNumberCount == 1)
					{
						if (this.taxProcessor.canGenBarCode())
						{
							if (this.Print2DBar)
							{
								this.AddSFD2DBarCode();								
							}
						}
					}
				}
				float autoReferencePageNumberStartingPositionY = 11f;
				float autoReferencePageNumberStartingPositionX = _pageWidth8Half;
				// For forms whose name contains "T1" and only when printing for records, a payer
				// reference line is drawn at x 25 and y 745 (760 - 15), provided payerSIN is
				// longer than 4 characters.
				if (currentFormName.IndexOf("T1") != -1)
				{
					if (this.ForRecords)
					{
						string payerSIN = this.engineManager.GetString("T1", "payerSIN");
						string payerAccNo = this.engineManager.GetString("T1", "payerAccNo");
						if (payerSIN.Length > 4)
						{
							string sinStr = string.Empty;
							if(TaxApplication.taxFormLanguage==TaxFormLanguage.FRENCH)
							{
								sinStr += string.Format("de votre État et revenu annuels{0}  {1}",payerSIN,payerAccNo);
							}
							else
							{
								sinStr += string.Format("of your Statement and Annual Income{0}  {1}",payerSIN,payerAccNo);
							}
							drawString(sinStr,9f, new PointF(25, autoReferencePageNumberStartingPositionX - 15));
						}
					}
				}
				else if (!this.SingleForm)
				{
					System.Drawing.PointF printPoint = new System.Drawing.PointF(30, autoReferencePageNumberStartingPositionX - 10);
					String extraPostalCode = string.Empty;
					try
					{
						// Any exception from this lookup is swallowed and leaves extraPostalCode
						// empty, so the header still prints without it.
						if (this.engineManager.GetData("T1", "l98200").ToString().Length != 0)
						{
							extraPostalCode = " " + this.engineManager.GetData("T1","l98200").ToString();
						}
					}
					catch (Exception)
					{
					}
					String sinStr = (!this.enCOmode ? "Relevé d'emploi / Record of Employment - " : "Record of Employment / Relevé d'emploi - ");	
					// Provincial-only output puts the name before the address and starts at y 11.
					// Otherwise the address comes first and the line sits at (30, 750).
					if (this.PrintProvOnly)
					{
						printPoint = new System.Drawing.PointF(40, autoReferencePageNumberStartingPositionY);
						sinStr = sinStr + this.engineManager.GetData("T1", "senderName").ToString().TrimEnd(new char[0]) + extraPostalCode + ' ' + this.engineManager.GetData("T1", "senderAddres").ToString().TrimEnd(new char[0]);
					}
					else
					{
						sinStr = sinStr + this.engineManager.GetData("T1", "senderAddres").ToString().TrimEnd(new char[0]) + extraPostalCode + ' ' + this.engineManager.GetData("T1", "senderName").ToString().TrimEnd(new char[0]);
					}
					String senderSIN = this.engineManager.GetData("T1", "senderSIN").ToString();
					// The number is left-padded with zeros to 9 digits and split into three
					// groups. For example, "12345" becomes "000012345" and prints as "000 012
					// 345".
					if (senderSIN.Length < 9)
					{
						senderSIN = senderSIN.PadLeft(9, '0');
					}
					sinStr = sinStr + (!this.enCOmode ? " - NE " : " - BN ") + senderSIN.Substring(0, 3) + ' ' + senderSIN.Substring(3, 3) + ' ' + senderSIN.Substring(6, 3);
					// In provincial-only output, non-receipt forms get " - Page " plus the page
					// count from the source, and T12SLI forms move down 14 points to y 25. The
					// line is then right-aligned by estimating 4.5 points per character, so a
					// 100-character line starts at x 820 - 450 = 370.
					if (this.PrintProvOnly)
					{
						if (!currentFormName.StartsWith("T1Receipt"))
						{
							if(currentFormName.Contains("T12SLI"))
							{
								autoReferencePageNumberStartingPositionY += 14;
							}
							sinStr = sinStr + (!this.enCOmode ? " - Page " : " - Page ") + this.engineManager.GetData("source", "pageCount").ToString().TrimEnd(new char[0]);
						}
						System.Drawing.Font font = new System.Drawing.Font(new FontFamily("Arial"), 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
						System.Drawing.SizeF textSize=new System.Drawing.SizeF(1200f,9f);
						System.Drawing.SizeF textSize2=new System.Drawing.SizeF(sinStr.Length*4.5f,9f);
						printPoint = new System.Drawing.PointF(820-textSize2.Width,autoReferencePageNumberStartingPositionY);
					}
					drawString(sinStr,9f, printPoint);
				}
				// Forms whose name contains "T1-R1" get a heading at (420, 10), or at (360, 10)
				// with the longer French text.
				if (currentFormName.IndexOf("T1-R1") != -1)
				{
					System.Drawing.PointF pageLocation = new System.Drawing.PointF(420, 10);
					string remainderPageStr = "Net File Excluded Forms";
					if(TaxApplication.taxFormLanguage==TaxFormLanguage.FRENCH)
					{
						pageLocation = new System.Drawing.PointF(360, 10);
						remainderPageStr = "Formulaires exclus pour la déclaration électronique";
					}
					drawString(remainderPageStr,9, pageLocation);
				}
				// Except on T12SLI netfile forms, a label type from 1 to 6 is chosen by the first
				// matching pair of name fragments, in the order tested. The label is drawn at
				// (250, 5) only for full returns that are not provincial-only, and then _isQCForm
				// is cleared.
				if (currentFormName.IndexOf("T1NetFileT12SLI") == -1)
				{
					int attachTabNameMark = 0;
					if (currentFormName.IndexOf("RequiredStatement") != -1||currentFormName.IndexOf("IncompleteStatement") != -1)
					{
						attachTabNameMark = 1;
					}
					else if (currentFormName.IndexOf("IncompleteQCIncomeSheet") != -1||currentFormName.IndexOf("IncompleteQCVJISheet") != -1)
					{
						attachTabNameMark = 2;
					}
					else if (currentFormName.IndexOf("SpouseInfoStatement") != -1||currentFormName.IndexOf("SpouseInfoQCVJISheet") != -1)
					{
						attachTabNameMark = 3;
					}
					else if (currentFormName.IndexOf("EFilingOverflowSheet") != -1 || currentFormName.IndexOf("EFilingOverflowQCVJISheet") != -1)
					{
						attachTabNameMark = 4;
					}
					else if (currentFormName.IndexOf("SpouseQCVJISheet") != -1||currentFormName.IndexOf("SpouseSLI") != -1)
					{
						attachTabNameMark = 5;
					}
					else if (currentFormName.IndexOf("SpouseSA21") != -1||currentFormName.IndexOf("T1Slip") != -1)
					{
						attachTabNameMark = 6;
					}
					if (attachTabNameMark != 0 && !this.PrintProvOnly)
					{
						if (!this.PartialReturn)
						{
							System.Drawing.PointF tabLocation = new System.Drawing.PointF(250, 5);
							String attachTabName = getAttachTabNameString(attachTabNameMark, currentFormName);
							drawString(attachTabName,9, tabLocation);
						}
					}					
					this._isQCForm = false;
				}
				else if (this._t1kfsWindowFormList != null)
				{
					this._isQCForm = true;
					if (currentFormName.IndexOf("T1") != -1)
					{
						if (TaxApplication.ProductVersion != ProductVersionType.NETFILE)
						{
							if (this.engineManager.GetValue("EFileWindow", "is_EFW_user") != 0.0d)
							{
								if (TaxApplication.EfileSettings.DiscounterNumber.Length == 8)
								{
                                    string discounterNumber = TaxApplication.taxFormLanguage != ZenleRex.TaxEngine2014.TaxFormLanguage.FRENCH ? "Discounter Number: " + TaxApplication.EfileSettings.DiscounterNumber : "Numéro d'escompteur : " + TaxApplication.EfileSettings.DiscounterNumber;
									System.Drawing.PointF leaveFramePoint = new System.Drawing.PointF(280, 125);
									this.drawString(discounterNumber, 10, leaveFramePoint,true);
								}
							}
						}
					}
				}
			}
			catch(Exception ex0) 
			{
				string errMessage = ex0.Message+"\r\n";
				errMessage += ex0.StackTrace;
				System.DateTime dt = DateTime.Now;
				string debugFile = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)+System.IO.Path.DirectorySeparatorChar+"tax_error"+dt.Day+dt.Hour+dt.Minute+dt.Second+".log";
				System.IO.StreamWriter sw = System.IO.File.CreateText(debugFile);
				sw.Write(errMessage);
				sw.Close();
			}
		}
		/// <summary>
		/// Builds the provincial-only list from an empty list: early print forms first, then the
		/// "T1_1" entry, then record or regular print forms, and for records the generated window
		/// pages. formCount advances with every appended name, so _formPageIndex[k] stays paired
		/// with _printFormList[k]. The array from ResolveFormList holds 300 entries, and writing
		/// past that throws.
		/// </summary>
		public void ResolveQCFormList()
		{

			StringCollection qcEarlyForms = this.provincialForms.PrintForms;
			ZenleRexForm[] allQCForms = this.provincialForms.AllForms;
			int formCount = 0;
			foreach (string qcEarlyFormName in qcEarlyForms)
			{
				foreach (ZenleRexForm oneQCForm in allQCForms)
				{
					if (oneQCForm.name.Equals(qcEarlyFormName))
					{
						int lastCount = this._printFormList.Count;
						// AddPrintForms appends names to the list and returns their page indexes.
						// The loop copies one returned index for each name added.
						int[] resolvedIdList = oneQCForm.AddPrintForms(this._printFormList);
						for (int i = lastCount; i < this._printFormList.Count; i++)
						{
							this._formPageIndex[formCount++] = resolvedIdList[i - lastCount];
						}
					}
				}
			}
			qcEarlyForms = this.ForRecords ? this.provincialForms.GetRecordPrintForms(this.taxProcessor) : this.provincialForms.GetPrintForms(this.taxProcessor);
			// "T1_1" is placed between the early forms and the later ones, with page index -1.
			int receiptStringCount = this._printFormList.Add("T1_1");
			this._formPageIndex[formCount] = -1;
			formCount++;
			foreach (string qcFormName in qcEarlyForms)
			{
				foreach (ZenleRexForm oneQCForm in allQCForms)
				{
					if (oneQCForm.name.Equals(qcFormName))
					{
						int lastCount = this._printFormList.Count;
						int[] resolvedIdList = oneQCForm.AddPrintForms(this._printFormList);
						for (int i = lastCount; i < this._printFormList.Count; i++)
						{
							this._formPageIndex[formCount++] = resolvedIdList[i - lastCount];
						}
					}
				}
			}

			// Only record printing adds generated window pages, each named "T1KFS<k>" with index
			// -1 and numbered from 0 in list order.
			if (this.ForRecords)
			{
				ZenleRexDynamicFormMgr formMgr = new ZenleRexDynamicFormMgr(this.engineManager);
				formMgr.GenerateAdditionalPrintInfo();
				ZenleRex.TSlipDefinitions.AddTslipPrintInfo_QC(formMgr, this.engineManager);
				this._t1kfsWindowFormList = formMgr.FormList;
				int t1kfsWindowFormCount = 0;
				foreach (object allReceiptsT1 in this._t1kfsWindowFormList)
				{
					this._formPageIndex[formCount] = -1;
					int receiptStringCount2 = this._printFormList.Add(string.Concat("T1KFS", t1kfsWindowFormCount));
					formCount++;
					t1kfsWindowFormCount++;
				}
			}
		}
		/// <summary>
		/// Fills _printFormList and _formPageIndex for a full return; provincial-only printing is
		/// handed to ResolveQCFormList instead. The non-condensed mode is used for records, when no
		/// 2D bar code is wanted, or when netfile is excluded; otherwise the condensed mode runs.
		/// After the fixed pages, federal forms whose names start with "T1" come first, then
		/// provincial forms unless ProvSymbol is "C", then the remaining federal forms. For
		/// example, a federal list {"T1A", "B"} puts T1A before the provincial forms and B after
		/// them.
		/// </summary>
		public void ResolveFormList()
		{
			this._formPageIndex = new int[300];
			int formCount = 0;
			if (PrintProvOnly)
			{
				//QC prov return
				ResolveQCFormList();
				return;
			}
			StringCollection qcCForms = new StringCollection();
			ZenleRexForm[] federalAllForms = this.federalForms.AllForms;
			if (ForRecords || (!Print2DBar || NetfileExclYes))
			{				
				this._printFormList.Add(this.provincialForms.T1P1);
				if (Print2DBar)
				{
					if (!NetfileExclYes)
					{
						this._printFormList.Add(this.provincialForms.T1PD2);
						this._printFormList.Add(this.provincialForms.T1PD3);
						this._formPageIndex[0] = (this._formPageIndex[1] =(this._formPageIndex[2] =(this._formPageIndex[3] =(this._formPageIndex[4] = -1))));
						formCount = 5;
					}
				}
				if (this.NetfileExclYes)
				{
					this._printFormList.Add(this.provincialForms.T1P2);
					this._formPageIndex[5] = -1;
					formCount = 6;
				}
				this._printFormList.Add(this.provincialForms.T1P3);
				this._printFormList.Add(this.provincialForms.T1P4);
				// formCount is taken from the list's count, so the forms appended next get array
				// positions equal to their list positions.
				formCount = this._printFormList.Count;
				qcCForms = this.federalForms.GetNonCondensedPrintForms(this.taxProcessor);
			}
			else
			{
				//the condensed mode
				int receiptStringCount = this._printFormList.Add(this.provincialForms.T1P1);
				int page1F = this._printFormList.Add(this.provincialForms.T1PD2);
				this._formPageIndex[0] = (this._formPageIndex[1] = -1);
				formCount = 2;
				//do condensing here
				ZenleRexDynamicFormMgr formMgr = new ZenleRexDynamicFormMgr(this.engineManager);
				// Condensing runs with netfile-only lines processed and notifications off. The
				// finally block undoes both even if condensing throws.
				this.engineManager.DisableNotification = true;
				this.taxProcessor.ProcessNetfileOnlyLines();
				try
				{
					this.federalForms.BuildCondensedPrintForms(this.taxProcessor, formMgr);
					this.provincialForms.BuildCondensedPrintForms(this.taxProcessor, formMgr);
				}
				catch (Exception)
				{

				}
				finally
				{
					this.taxProcessor.PostProcessNetfile();
                    this.engineManager.DisableNotification = false;
				}
				this._t1kfsWindowFormList = formMgr.FormList;
				
				int t1kfsWindowFormCount = 0;
				foreach (object oneT1KFSFormField in this._t1kfsWindowFormList)
				{
					this._formPageIndex[formCount] = -1;
					this._printFormList.Add(string.Concat("T1KFS", t1kfsWindowFormCount));
					formCount++;
					t1kfsWindowFormCount++;
				}
				// The last fixed page follows the generated window pages and comes before the
				// federal forms.
				this._printFormList.Add(this.provincialForms.T1P4);
				this._formPageIndex[formCount] = -1;
				formCount = formCount + 1;
				qcCForms = this.federalForms.GetPrintForms(this.taxProcessor);
			}
			foreach (string oneQCForm in qcCForms)
			{
				if (oneQCForm.StartsWith("T1"))
				{
					foreach (ZenleRexForm oneC in federalAllForms)
					{
						// Null slots in the federal form array are skipped.
						if (oneC != null)
							if (oneC.name.Equals(oneQCForm))
							{
								int lastCount = this._printFormList.Count;
								int[] resolvedIdList = oneC.AddPrintForms(this._printFormList);
								for (int i = lastCount; i < this._printFormList.Count; i++)
								{
									this._formPageIndex[formCount++] = resolvedIdList[i - lastCount];
								}
							}
					}
				}
			}
			if (!this.engineManager.ProvSymbol.Equals("C"))
			{
				StringCollection qcEarlyForms;
				// The same test as the mode choice above: non-condensed output takes the
				// provincial PrintForms, and condensed output takes the non-condensed provincial
				// list.
				if (this.ForRecords || (!this.Print2DBar || NetfileExclYes))
				{
					qcEarlyForms = this.provincialForms.PrintForms;
				}
				else
				{
					qcEarlyForms = this.provincialForms.GetNonCondensedPrintForms(this.taxProcessor);
				}
				ZenleRexForm[] allQCForms = this.provincialForms.AllForms;
				foreach (string qcEarlyFormName in qcEarlyForms)
				{
					foreach (ZenleRexForm oneQCForm in allQCForms)
					{
						if (oneQCForm.name.Equals(qcEarlyFormName))
						{
							int lastCount = this._printFormList.Count;
							int[] resolvedIdList = oneQCForm.AddPrintForms(this._printFormList);
							for (int i = lastCount; i < this._printFormList.Count; i++)
							{
								this._formPageIndex[formCount++] = resolvedIdList[i - lastCount];
							}
						}
					}
				}
			}
			foreach (string oneQCForm in qcCForms)
			{
				if (!oneQCForm.StartsWith("T1"))
				{
					foreach (ZenleRexForm oneC in federalAllForms)
					{
						if (oneC != null)
							if (oneC.name.Equals(oneQCForm))
							{
								int lastCount = this._printFormList.Count;
								int[] resolvedIdList = oneC.AddPrintForms(this._printFormList);
								for (int i = lastCount; i < this._printFormList.Count; i++)
								{
									this._formPageIndex[formCount++] = resolvedIdList[i - lastCount];
								}
							}
					}
				}
			}
			// For records the window list is built here from additional print info and slip
			// definitions, because the non-condensed branch did not create one.
			if (this.ForRecords)
			{
				ZenleRexDynamicFormMgr formMgr = new ZenleRexDynamicFormMgr(this.engineManager);
				formMgr.GenerateAdditionalPrintInfo();
				ZenleRex.TSlipDefinitions.AddTslipPrintInfo(formMgr, this.engineManager);
				this._t1kfsWindowFormList = formMgr.FormList;
				int t1kfsWindowFormCount = 0;
				foreach (object oneT1KFSFormField in this._t1kfsWindowFormList)
				{
					this._formPageIndex[formCount] = -1;
					int receiptStringCount2 = this._printFormList.Add(string.Concat("T1KFS", t1kfsWindowFormCount));
					formCount++;
					t1kfsWindowFormCount++;
				}
				return;
			}
		}
		/// <summary>
		/// Prints the full return. The mode properties other than SingleForm and IsT1135 come from
		/// the caller. ScaleFactor is held at 100 during the run and restored in the finally block,
		/// which also clears IsPrinting.
		/// </summary>
		public void Print()
        {
			int originalScale = ZenleRex.Graphics.TaxFormComponent.ScaleFactor;
			try
			{
            ZenleRex.Graphics.TaxFormComponent.ScaleFactor = 100;
			this.SingleForm = false;
			this.IsT1135 = false;
			ZenleRex.Graphics.TaxFormPage.IsPrinting = true;
            ZenleRex.TaxEngine2014.TaxFormProcessor.IsMAC = true;
            // A new list must exist before ResolveFormList, which only appends to it, and the
            // window form list of an earlier print is dropped. The mode properties must be set
            // before Print is called.
            this._printFormList = new StringCollection();
            this._t1kfsWindowFormList = null;
			if (this._page != null)
			{
				this._page.RemoveFromSuperview();
			}
			this._page = null;
            this.ResolveFormList();
            // The operation prints this view on 584 by 802 paper, with fit pagination, 10-point
            // margins, a scale of 1 and a selection option in the panel. RunOperation drives
            // RectForPage and DrawRect for each page before it returns.
            this._printOperation = NSPrintOperation.FromView(this);
            this._printOperation.PrintInfo.PaperSize = new System.Drawing.SizeF(584f,802f);
            this._printOperation.PrintInfo.HorizontalPagination  = NSPrintingPaginationMode.Fit;
			this._printOperation.PrintInfo.VerticalPagination = NSPrintingPaginationMode.Fit;
			this._printOperation.PrintInfo.TopMargin = 10.0f;
			this._printOperation.PrintInfo.RightMargin = 10.0f;
			this._printOperation.PrintInfo.BottomMargin = 10.0f;
			this._printOperation.PrintInfo.LeftMargin = 10.0f;
			this._printOperation.PrintInfo.ScalingFactor = 1.0f;
			this._printOperation.PrintPanel.Options = (NSPrintPanelOptions)(NSPrintPanelOptions.ShowsPrintSelection);
			bool result = this._printOperation.RunOperation();		
			ZenleRex.Graphics.TaxFormComponent.IsT1KFS = false;
			}
			finally
			{
				ZenleRex.Graphics.TaxFormPage.IsPrinting = false;
			ZenleRex.Graphics.TaxFormComponent.ScaleFactor = originalScale;
			}
		}

		/// <summary>
		/// Counts the T1135 pages: 2 plus one for each of the seven flags equal to 1. For example,
		/// with two flags set it returns 4.
		/// </summary>
		private static int getPage()
		{
			int form = 2;
			if (TaxApplication.CurrentEngineManager.GetInt("T1","foreignPropFlag") == 1)
			{
				form++;
			}
			if (TaxApplication.CurrentEngineManager.GetInt("T1", "domesticPropFlag") == 1)
			{
				form++;
			}
			if (TaxApplication.CurrentEngineManager.GetInt("T1", "formalTrustFlag") == 1)
			{
				form++;
			}
			if (TaxApplication.CurrentEngineManager.GetInt("T1", "informalTrustFlag") == 1)
			{
				form++;
			}
			if (TaxApplication.CurrentEngineManager.GetInt("T1", "financeDataFlag") == 1)
			{
				form++;
			}
			if (TaxApplication.CurrentEngineManager.GetInt("T1", "costAmountDataFlag") == 1)
			{
				form++;
			}
			if (TaxApplication.CurrentEngineManager.GetInt("T1", "capitalGainDataFlag") == 1)
			{
				form++;
			}
			return form;
		}
	 
	 /// <summary>
	 /// Prints the T1135 pages. SingleForm and IsT1135 both set true make WaterMarkPrint use
	 /// prtWaterMark instead of the plain DRAFT text.
	 /// </summary>
	 public void PrintT1135()
        {
			int originalScale = ZenleRex.Graphics.TaxFormComponent.ScaleFactor;
         try
			{
				ZenleRex.Graphics.TaxFormComponent.ScaleFactor = 100;
			this.SingleForm = true;//IgnoreWatermark
			ZenleRex.Graphics.TaxFormPage.IsPrinting = true;
			this.IsT1135 = true;
            ZenleRex.TaxEngine2014.TaxFormProcessor.IsMAC = true;
            this._printFormList = new StringCollection();
			if (this._page != null)
			{
				this._page.RemoveFromSuperview();
			}
			this._page = null;

				// The first three pages are always listed, and each set flag adds one page in a
				// fixed order from P4 to P10.
				int T1PAGE1 = this._printFormList.Add("T1T1135PDFP1");
				int T1PAGE2 = this._printFormList.Add("T1T1135PDFP2");
				this._printFormList.Add("T1T1135PDFP3");
				
				int pageTotalCount = getPage();
				// getPage() + 1 equals 3 plus the number of set flags, which is the number of list
				// entries. For example, two set flags give a 5-entry array for pages P1 to P3 plus
				// two more, all with index -1.
				this._formPageIndex = new int[pageTotalCount+1];
				for (int i = 0; i <= pageTotalCount; i++)
				{
					this._formPageIndex[i] = -1;
				}
				
				if (TaxApplication.CurrentEngineManager.GetInt("T1","foreignPropFlag")==1)
				{
				this._printFormList.Add("T1T1135PDFP4");
				}
				if (TaxApplication.CurrentEngineManager.GetInt("T1", "domesticPropFlag") == 1)
				{
					int T1PAGE5 = this._printFormList.Add("T1T1135PDFP5");
				}
				if (TaxApplication.CurrentEngineManager.GetInt("T1", "formalTrustFlag") == 1)
				{
					this._printFormList.Add("T1T1135PDFP6");
				}
				if (TaxApplication.CurrentEngineManager.GetInt("T1", "informalTrustFlag") == 1)
				{
				   this._printFormList.Add("T1T1135PDFP7");
				}
				if (TaxApplication.CurrentEngineManager.GetInt("T1", "financeDataFlag") == 1)
				{
					 int T1PAGE8 = this._printFormList.Add("T1T1135PDFP8");
				}
				if (TaxApplication.CurrentEngineManager.GetInt("T1", "costAmountDataFlag") == 1)
				{
					int T1PAGE9 = this._printFormList.Add("T1T1135PDFP9");
				}
				if (TaxApplication.CurrentEngineManager.GetInt("T1", "capitalGainDataFlag") == 1)
				{
					 this._printFormList.Add("T1T1135PDFP10");
				}
	
            this._printOperation = NSPrintOperation.FromView(this);
			this._printOperation.PrintInfo.PaperSize = new System.Drawing.SizeF(584f,802f);
			this._printOperation.PrintInfo.HorizontalPagination  = NSPrintingPaginationMode.Fit;
			this._printOperation.PrintInfo.VerticalPagination = NSPrintingPaginationMode.Fit;
			this._printOperation.PrintInfo.TopMargin = 10.0f;
			this._printOperation.PrintInfo.RightMargin = 10.0f;
			this._printOperation.PrintInfo.BottomMargin = 10.0f;
			this._printOperation.PrintInfo.LeftMargin = 10.0f;
			this._printOperation.PrintInfo.ScalingFactor = 1.0f;
			this._printOperation.PrintPanel.Options = (NSPrintPanelOptions)(NSPrintPanelOptions.ShowsPrintSelection);
			bool result = this._printOperation.RunOperation();		
			ZenleRex.Graphics.TaxFormComponent.IsT1KFS = false;
			}
			finally
			{
			ZenleRex.Graphics.TaxFormPage.IsPrinting = false;
			ZenleRex.Graphics.TaxFormComponent.ScaleFactor = originalScale;
			}
		}
		
        /// <summary>
        /// Prints the single page "T1PDP1" with page index -1. SingleForm true and IsT1135 false
        /// keep the watermark off, and the run keeps the same scale and flag handling as Print.
        /// </summary>
        public void PrintForm(string tabName, string colName)
        {
			int originalScale = ZenleRex.Graphics.TaxFormComponent.ScaleFactor;
			try
			{
				ZenleRex.Graphics.TaxFormComponent.ScaleFactor = 100;
			this.SingleForm = true;//IgnoreWatermark
			this.IsT1135 = false;
			ZenleRex.Graphics.TaxFormPage.IsPrinting = true;
            ZenleRex.TaxEngine2014.TaxFormProcessor.IsMAC = true;
            this._printFormList = new StringCollection();
			if (this._page != null)
			{
				this._page.RemoveFromSuperview();
			}
			this._page = null;
			int page1 = this._printFormList.Add("T1PDP1");
			this._formPageIndex = new int[2];
			this._formPageIndex[0] = -1;
			this._formPageIndex[1] = -1;
            this._printOperation = NSPrintOperation.FromView(this);
            this._printOperation.PrintInfo.PaperSize = new System.Drawing.SizeF(584f,802f);
            this._printOperation.PrintInfo.HorizontalPagination  = NSPrintingPaginationMode.Fit;
			this._printOperation.PrintInfo.VerticalPagination = NSPrintingPaginationMode.Fit;
			this._printOperation.PrintInfo.TopMargin = 10.0f;
			this._printOperation.PrintInfo.RightMargin = 10.0f;
			this._printOperation.PrintInfo.BottomMargin = 10.0f;
			this._printOperation.PrintInfo.LeftMargin = 10.0f;
			this._printOperation.PrintInfo.ScalingFactor = 1.0f;
			this._printOperation.PrintPanel.Options = (NSPrintPanelOptions)(NSPrintPanelOptions.ShowsPrintSelection);
			bool result = this._printOperation.RunOperation();		
			ZenleRex.Graphics.TaxFormComponent.IsT1KFS = false;
			}
			finally
			{
			ZenleRex.Graphics.TaxFormPage.IsPrinting = false;
			ZenleRex.Graphics.TaxFormComponent.ScaleFactor = originalScale;
			}
		}
		
		/// <summary>
		/// AppKit's page numbers start at 1, so page 3 uses list entry 2. The previous page view is
		/// removed and a new one is built for this entry.
		/// </summary>
		public override RectangleF RectForPage(int pageNumber)
		{
		   if (this._page != null)
		   {
			this._page.RemoveFromSuperview();
		   }
		    this._printPageNumberCount = pageNumber - 1;
			bool receiptIndex = globalCreatePrintPage();
			// Generated window pages reload with netfile-only lines processed and notifications
			// off. The finally block restores both even if Reload throws.
			if(receiptIndex){
				 this.engineManager.DisableNotification = true;
				 this.taxProcessor.ProcessNetfileOnlyLines();
			}
			try{
             this._page.Reload();
			}catch(Exception){}finally{
				if(receiptIndex){
					this.taxProcessor.PostProcessNetfile();
				this.engineManager.DisableNotification = false;
				}
			}
		    // The new page becomes a subview so it is part of this view when DrawRect prints it.
		    this.AddSubview(this._page);
            // Every page reports the same 576 by 792 rectangle in this view's coordinates.
            return new System.Drawing.RectangleF(0, 0,576f,792f);
        }

		/// <summary>
		/// Handles the static PrintWaterMark event. It draws nothing when payerSIN is empty, when
		/// printing for records, or for a single form that is not T1135. T1135 prints go to
		/// prtWaterMark, and any other print gets "DRAFT" at (120, 80) after the same rotation,
		/// inside a saved graphics state.
		/// </summary>
		private void WaterMarkPrint(TaxFormMacDrawContext printCtxt)			 
		{
			this._t1995BarCodeGenerated = !(engineManager.GetString("T1", "payerSIN").Length == 0);
			if (!this._t1995BarCodeGenerated || ForRecords||(SingleForm&&!IsT1135)) 
			{
				return;	
			}
			if (IsT1135)
			{
				prtWaterMark(printCtxt);
				return;
			}
			printCtxt.context.SaveState();
			String  WaterMarkText="DRAFT";
			NSMutableAttributedString s = new NSMutableAttributedString(WaterMarkText); 
			NSRange r = new NSRange(0,WaterMarkText.Length);
			NSFont font=NSFontManager.SharedFontManager.FontWithFamily("Arial",NSFontTraitMask.Bold,2,40);					
			NSMutableParagraphStyle st = new NSMutableParagraphStyle(); 
			st.SetParagraphStyle(NSParagraphStyle.DefaultParagraphStyle);
			st.Alignment = NSTextAlignment.Natural;
			s.AddAttribute (NSAttributedString.FontAttributeName, font, r);
			s.AddAttribute (NSAttributedString.ForegroundColorAttributeName, NSColor.LightGray, r);
			s.AddAttribute (NSAttributedString.ParagraphStyleAttributeName,st ,r);
			printCtxt.context.RotateCTM(7.85398E-1f);
			s.DrawString(new PointF(120,80));
			s.Dispose();
			 
			printCtxt.context.RestoreState();
			}        
		#endregion

	}
}
