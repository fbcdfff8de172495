/*
 * Runs a modal wizard sheet that takes a tax return through the NETFILE steps or, in print mode,
 * through a shorter flow that ends by printing forms. Each page is an NSView kept in m_PageList
 * and recognised by its ToolTip string; BeforePageChange, AfterPageChange and SubTitleString
 * switch on that string to set up a page, save its answers and title it. InitialSetups builds a
 * fixed prefix of pages ending at the exclusion page. Leaving the exclusion page runs the
 * eligibility checks, which append error, prompt, file, terms, transmission and payment pages to
 * suit the result. ProcessNetfileOnlyLines is paired with PostProcessNetfile through
 * m_PostProcessPerformed. Terms and transmission go through CRAWebServiceHandler on the shared
 * Worker, with results arriving through its events.
 */
namespace ElbeNor
{
    using System;
    using MonoMac.Foundation;
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Drawing;
    using MonoMac.AppKit;
    using System.Diagnostics;
    using System.CodeDom;
    using MonoMac.ObjCRuntime;
    using MonoMac.CoreAnimation;
    using MonoMac.CoreGraphics;
    using System.Threading.Tasks;
    using System.IO;
    using System.Net.Http;
    using ZenleRex;
    using ZenleRex.TaxEngine2014;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Registers the controller with the Objective-C runtime as "NetfileWizard" so the NIB can bind
    /// to it; the class also implements NetfileProgress, which is why it passes itself to
    /// GenNetFile and GenQCNetFile.
    /// </summary>
    [MonoMac.Foundation.Register("NetfileWizard")]
    public class NetfileWizard : MonoMac.AppKit.NSWindowController, NetfileProgress {
        #region field

        /// <summary>
        /// These strings are set as each page's ToolTip in InitialSetups and are the keys the page
        /// switches match on, so a page's tooltip text and its behaviour are tied together;
        /// NF_TERM_COND_PAGE is also shown as that page's subtitle.
        /// </summary>
        const string NF_INST_PAGE = "Instructions";
        const string NF_OPTION_PAGE = "Transmission Options";
        const string NF_INFO_CHANGE_PAGE = "Information Changes";
        const string NF_INCOME_HIGHER_PAGE = "GST/HST Credit";
        const string NF_NETFILE_EXCLUSION_PAGE = "NETFILE Exclusions";
        const string NF_ERRORS_PAGE = "Errors";
        const string NF_PROMPTS_PAGE = "Prompts";
        const string NF_ENTER_FILE_PAGE = "NETFILE File Name";
        const string NF_TERM_COND_PAGE = "Terms and Conditions";
        const string NF_TERM_WEBSERV_PAGE = "CRA Web Service";
        const string NF_REMOTE_TRANS_PAGE = "NETFILE Ready";
        const string NF_PAYMENT_PAGE = "Payment";
        const string NF_LAST_ERROR_PAGE = "Last Error";

        /// <summary>
        /// Blocking reasons shown on the errors page: either the single exclusion message added in
        /// AfterProgressPage or the list returned by EligibleForNetfile, which replaces this
        /// collection.
        /// </summary>
        StringCollection m_NetfileErrors;
        /// <summary>
        /// Validation results from ValidateForNetfile; when non-empty they stop the filing flow,
        /// and their count also picks the errors page subtitle in SubTitleString.
        /// </summary>
        StringCollection m_NetfileWarnings;
        /// <summary>
        /// Warnings fetched before processing that do not stop the flow; DisplayNetfileWarnings
        /// shows them on the errors page and the filing pages still follow.
        /// </summary>
        StringCollection m_NetfileCompleteWarnings;
        /// <summary>
        /// Prompts returned after ProcessNetfileOnlyLines; only items that are NetfilePrompt are
        /// shown, and only the first five get a box.
        /// </summary>
        ArrayList m_NetfilePrompts;
        /// <summary>
        /// True while ProcessNetfileOnlyLines has run and the matching PostProcessNetfile is still
        /// owed; each finally block checks it so the undo step runs at most once per processing.
        /// </summary>
        bool m_PostProcessPerformed = false;
        NetfileEfileHandlerInterface m_NetfileEfileHandler;

        /// <summary>
        /// Index of the page on screen in m_PageList; -1 until InitialSetups shows the first page.
        /// </summary>
        int m_PageIndex = -1;
        /// <summary>
        /// Ordered pages of the current flow; AfterProgressPage appends to it and
        /// BeforeProgressPage trims it back to the fixed prefix.
        /// </summary>
        List<NSView> m_PageList;

        /// <summary>
        /// Set by CancelClicked and cleared on each ShowModal; the caller reads it through
        /// CancelPressed once the modal loop ends.
        /// </summary>
        bool m_CancelPressed;
        /// <summary>
        /// Chooses the print flow over the filing flow; it changes the page set, the texts loaded
        /// and what AfterProgressPage appends.
        /// </summary>
        bool m_ForPrint;

        // for thread support
        static WorkerThread Worker;

        #endregion
        #region constructor
		/// <summary>
		/// Used by the runtime when it wraps a native instance; no flow flag is set here, so
		/// m_ForPrint stays false.
		/// </summary>
		public NetfileWizard (IntPtr handle) : base (handle)
		{
		}

        /// <summary>
        /// Constructor for print.
        /// </summary>
        /// <param name="forprint"></param>
        public NetfileWizard(bool forprint) : base ("NetfileWizard")
        {
            // The base constructor names the NIB; InitialSetups, run from AwakeFromNib, reads this
            // flag to build either the print or the filing pages.
            this.m_ForPrint = forprint;
        }
        #endregion 
		#region Props
		/// <summary>
		/// Print target used only in print mode: leaving Instructions sets ForRecords,
		/// AfterProgressPage sets Print2DBar and NetfileExclYes, and arriving on Payment calls
		/// Print, so it must be assigned before those pages are reached.
		/// </summary>
		public PrintHelperView _printHelperView {
			get;
			set;
		}
		#endregion
        #region method


		/// <summary>
        /// Move stage for a NetFile
        /// </summary>
        public void NewStep()
        {
        }


        /// <summary>
        /// Current TaxEngineManager
        /// </summary>
        TaxEngineManager tEngine { get { return TaxApplication.CurrentEngineManager; } }
        /// <summary>
        /// Override when the NIB is loaded
        /// </summary>
        public override void AwakeFromNib()
        {
            // The base call comes first so outlets are connected before InitialSetups reads them.
            base.AwakeFromNib();

            // Builds the page list, fills the static texts and puts the first page on screen.
            InitialSetups();
        }

        /// <summary>
        /// Override when the Window is loaded
        /// </summary>
        public override void WindowDidLoad()
        {
            // Runs after the window loads; BeforePageChange resets the same colour on every page
            // change.
            base.WindowDidLoad();
			// Paints the header box with the application's theme colour.
			_titleBox.FillColor = Utilities.ThemeColor;
        }

        /// <summary>
        /// Show the Window as Sheet for main window
        /// </summary>
        /// <param name="NewParent">the parent window</param>
        public void ShowModal(NSWindow NewParent)
        {
            // A fresh WorkerThread is made on each opening; it is static, so it is shared by every
            // wizard instance, and the transmission callbacks call Stop on it.
            Worker = new WorkerThread();
            // Reopening after a page other than the first puts the wizard back on the first page,
            // with its subtitle and buttons. -1 means InitialSetups has not placed a page yet.
            if (m_PageIndex > 0)
            {
                m_PageList[m_PageIndex].RemoveFromSuperview();
                m_PageIndex = 0;
                // Running the first page's setup hook again keeps the reopen path the same as a
                // normal page change.
                BeforePageChange(m_PageList[m_PageIndex]);
                _contentView.AddSubview(m_PageList[m_PageIndex]);
                _subtitleLbl.StringValue = SubTitleString(m_PageList[m_PageIndex]);
                // Later pages hide Back, Cancel or Next and show Finish, so all buttons are put
                // back to their first-page state here.
                _nextButton.Hidden = _backButton.Hidden = _cancelButton.Hidden = false;
                _finishButton.Hidden = true;
                _nextButton.Enabled = true;
                _backButton.Enabled = false;
            }
            // InitialSetups normally leaves the index at 0; this guard covers a wizard whose setup
            // has not placed a page.
            if (m_PageIndex == -1)
                m_PageIndex = 0;
            // Print mode replaces the wizard title; the filing title comes from the NIB.
            if (m_ForPrint)
                _wizardTitle.StringValue = "Form(s) ready to print";
            // Cleared before the sheet runs so a cancel from an earlier opening is not reported
            // again.
            m_CancelPressed = false;
            // The window is attached as a sheet on the parent, then RunModalForWindow blocks here
            // until CancelClicked or FinishClicked calls StopModal, so ShowModal returns only once
            // the wizard is closed.
            NSApplication.SharedApplication.BeginSheet(Window, NewParent);
            NSApplication.SharedApplication.RunModalForWindow(Window);
        }

        #region action

        /// <summary>
        /// Runs the current page's leave hook first, so a choice such as the print-for-records
        /// option is still saved on cancel, then records the cancel. StopModal ends the loop
        /// started in ShowModal before EndSheet detaches the sheet and OrderOut hides it.
        /// </summary>
        [Export("CancelClicked:")]
        void CancelClicked(NSObject sender)
        {
            if (m_PageIndex != -1 && m_PageList != null)
                AfterPageChange(m_PageList[m_PageIndex]);
            
            m_CancelPressed = true;
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(Window);
            Window.OrderOut(sender);
        }

        /// <summary>
        /// Same close sequence as Cancel without setting the cancel flag; the leave hook of the
        /// last page still runs.
        /// </summary>
        [Export("FinishClicked:")]
        void FinishClicked(NSObject sender)
        {
            if (m_PageIndex != -1 && m_PageList != null)
                AfterPageChange(m_PageList[m_PageIndex]);
            
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(Window);
            Window.OrderOut(sender);
        }

        /// <summary>
        /// The leave hook runs before the bounds check because leaving the exclusion page is what
        /// appends the later pages. Example in print mode with no GST page: the list is [print
        /// instructions, exclusions]; on index 1 AfterProgressPage appends Payment, the count
        /// becomes 3, 1 &gt;= 2 is false, and the wizard moves to Payment.
        /// </summary>
        [Export("NextClicked:")]
        void NextClicked(NSObject sender)
        {
            AfterPageChange(m_PageList[m_PageIndex]);

            if (m_PageIndex >= m_PageList.Count - 1)
                return;

            // The old view is removed and the setup hook runs before the new view is added, so
            // button states are set before the page is seen.
            m_PageList[m_PageIndex].RemoveFromSuperview();
            m_PageIndex++;
            BeforePageChange(m_PageList[m_PageIndex]);

            _contentView.AddSubview(m_PageList[m_PageIndex]);
            _subtitleLbl.StringValue = SubTitleString(m_PageList[m_PageIndex]);
            // Slides the new page in from the right edge of the content view.
            AnimatePageChange(m_PageList[m_PageIndex], _contentView.Bounds, true);

            // Any page past the first can go back.
            _backButton.Enabled = true;
            if(m_PageIndex == m_PageList.Count)
                _nextButton.Enabled = false;
        }

        /// <summary>
        /// The leave hook runs on Back too; if the current page is the exclusion page,
        /// AfterProgressPage appends pages that BeforeProgressPage removes again the next time that
        /// page is entered.
        /// </summary>
        [Export("BackClicked:")]
        void BackClicked(NSObject sender)
        {
            AfterPageChange(m_PageList[m_PageIndex]);

            if (m_PageIndex <= 0)
                return;

            m_PageList[m_PageIndex].RemoveFromSuperview();
            m_PageIndex--;
            BeforePageChange(m_PageList[m_PageIndex]);

            _contentView.AddSubview(m_PageList[m_PageIndex]);
            _subtitleLbl.StringValue = SubTitleString(m_PageList[m_PageIndex]);
            // Slides the page in from the left for backward moves.
            AnimatePageChange(m_PageList[m_PageIndex], _contentView.Bounds, false);

            // Returning to the first page re-enables Next, which a later page such as Information
            // Changes may have turned off.
            if (m_PageIndex == 0)
            {
                _backButton.Enabled = false;
                _nextButton.Enabled = true;
            }
            else
                _backButton.Enabled = true;

        }

        /// <summary>
        /// Page setup keyed on ToolTip: it loads data, runs engine work, and hides or shows
        /// navigation buttons for pages that must not be left the usual way. Unknown tooltips fall
        /// to default and only reset the header colour.
        /// </summary>
        void BeforePageChange(NSView aView)
        {
            switch (aView.ToolTip)
            {
                case NF_INST_PAGE:
                    break;
                case NF_OPTION_PAGE:
                    BeforeOptionPage();
                    break;
                case NF_INFO_CHANGE_PAGE:
                    // Next stays off until the confirmation checkbox is ticked in
                    // InfoChgConfirmCheck.
                    _nextButton.Enabled = false;
                    break;
                case NF_INCOME_HIGHER_PAGE:
                    BeforeGstIncHighPage();
                    break;
                case NF_NETFILE_EXCLUSION_PAGE:
                    BeforeProgressPage();
                    break;
                case NF_ERRORS_PAGE:
                    break;
                case NF_PROMPTS_PAGE:
                    break;
                case NF_ENTER_FILE_PAGE:
                    break;
                case NF_TERM_COND_PAGE:
                    BeforeTermAndCondtPage();
                    break;
                case NF_TERM_WEBSERV_PAGE:
                    // Back, Cancel and Finish are hidden before the file is generated; if
                    // generation fails, BeforeEnterFilePage shows Finish in place of Next.
                    _backButton.Hidden = true;
                    _cancelButton.Hidden = true;
                    _finishButton.Hidden = true;
                    BeforeEnterFilePage();
                    break;
                case NF_REMOTE_TRANS_PAGE:
                    // Same lock as the web service page, here before the file is written for the
                    // generate-only path.
                    _backButton.Hidden = true;
                    _cancelButton.Hidden = true;
                    _finishButton.Hidden = true;
                    BeforeCraNetfileReadyPage();
                    break;
                case NF_PAYMENT_PAGE:
                    // In print mode printing starts as soon as Payment is reached, with the
                    // options set on earlier pages; this page then allows only Finish.
                    if (m_ForPrint)
                        _printHelperView.Print();
                    _finishButton.Hidden = false;
                    _finishButton.Enabled = true;
                    _nextButton.Hidden = true;
                    _backButton.Hidden = true;
                    _cancelButton.Hidden = true;
                    break;
                case NF_LAST_ERROR_PAGE:
                    // The last error page is a dead end: Finish is the only way out.
                    _finishButton.Hidden = false;
                    _finishButton.Enabled = true;
                    _nextButton.Hidden = true;
                    _backButton.Hidden = true;
                    _cancelButton.Hidden = true;
                    break;
                default:
                    break;
            }
            // The header colour is reset on every page change.
            _titleBox.FillColor = Utilities.ThemeColor;
        }

        /// <summary>
        /// Leave hook keyed on ToolTip; it runs on Next, Back, Cancel and Finish, so work placed
        /// here runs whichever way the page is left.
        /// </summary>
        void AfterPageChange(NSView aView)
        {
            switch (aView.ToolTip)
            {
                case NF_INST_PAGE:
                    // In print mode the print-for-records choice is copied to the print view when
                    // the first page is left.
                    if (m_ForPrint)
                        _printHelperView.ForRecords = _printForRecords.State == NSCellStateValue.On;
                    break;
                case NF_OPTION_PAGE:
                    break;
                case NF_INFO_CHANGE_PAGE:
                    break;
                case NF_ENTER_FILE_PAGE:
                    break;
                case NF_NETFILE_EXCLUSION_PAGE:
                    // Leaving the exclusion page runs the eligibility checks and extends the page
                    // list.
                    AfterProgressPage();
                    break;
                case NF_TERM_COND_PAGE:
                    break;
                case NF_PAYMENT_PAGE:
                    break;
                case NF_LAST_ERROR_PAGE:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Wizard subtitle per page; an unknown tooltip yields an empty subtitle.
        /// </summary>
        string SubTitleString(NSView aView)
        {
            switch (aView.ToolTip)
            {
                // The same tooltip serves both flows, so the first-step text depends on
                // m_ForPrint.
                case NF_INST_PAGE:
                    if (m_ForPrint)
                        return "Step 1: Choose print options";
                    else
                        return "Step 1: Choose filing options";
                case NF_OPTION_PAGE:
                    return "Step 2: Select Payment Option";
                case NF_INFO_CHANGE_PAGE:
                    return "Step 3: Review your tax information";
                case NF_INCOME_HIGHER_PAGE:
                    return "Review your GST/HST credit";
                case NF_NETFILE_EXCLUSION_PAGE:
                    return "Review the NETFILE exclusions";
                case NF_ERRORS_PAGE:
                    // The errors page can show blocking validation issues or non-blocking
                    // warnings; a non-empty m_NetfileWarnings picks the stronger heading.
                    // InitialSetups creates the collection, so it is never null here.
                    if (m_NetfileWarnings.Count != 0)
                        return "Issues were found with the data on your tax return";
                    else
                        return "Review all message(s) from eFile and click [Next >] to proceed";
                case NF_PROMPTS_PAGE:
                    return "Answer the following question(s)";
                case NF_ENTER_FILE_PAGE:
                    return "Step 4: Create your netfile";
                case NF_TERM_COND_PAGE:
                    return NF_TERM_COND_PAGE;
                case NF_TERM_WEBSERV_PAGE:
                    return "Step 5: Transmit your return";
                case NF_REMOTE_TRANS_PAGE:
                    return "Your NETFILE is ready";
                case NF_PAYMENT_PAGE:
                    return "Step 6: Print your records";
                case NF_LAST_ERROR_PAGE:
                    return "Step 7: Print your Authorization Form";
                default:
                    return string.Empty;
            }
        }

        [Export("InfoChgConfirmCheck:")]
        void InfoChgConfirmCheck(NSObject sender)
        {
            // The Next button follows the confirmation checkbox, both ways.
            _nextButton.Enabled = (_infoChgConfirmCheck.State == NSCellStateValue.On);
        }

        /// <summary>
        /// Slides a layer-backed page horizontally into place over half a second. Example with a
        /// 500-wide content view at X 0: forward starts at 500 and ends at 0, backward starts at
        /// -500. The page needs WantsLayer, set in InitialSetups, or aView.Layer would not exist.
        /// </summary>
        void AnimatePageChange(NSView aView, RectangleF contentBoard, bool isForward)
        {
            var animation = CABasicAnimation.FromKeyPath("frameOrigin.x");
            animation.To = NSNumber.FromFloat(contentBoard.X);
            animation.From = NSNumber.FromFloat(isForward ? contentBoard.Width : -contentBoard.Width);

            animation.Duration = 0.5;
            animation.AutoReverses = false;
            // Keeping the animation after completion and snapping the layer frame in
            // AnimationStopped leaves the page at the content bounds when the slide ends.
            animation.RemovedOnCompletion = false;
            // Backwards fill holds the From position before the animation starts; Forwards holds
            // the To position after it ends.
            animation.FillMode = isForward ? CAFillMode.Backwards : CAFillMode.Forwards;

            animation.AnimationStopped += (object sender, CAAnimationStateEventArgs e) =>
            {
                aView.Layer.Frame = contentBoard;
            };

            // The "slide" key means a new slide on the same layer replaces one still running.
            aView.Layer.AddAnimation(animation, "slide");
        }

        /// <summary>
        /// One-time setup from AwakeFromNib: resets state, suggests a file name, builds the fixed
        /// page prefix, tags pages, loads the static texts and shows page 0.
        /// </summary>
        void InitialSetups()
        {
            _nextButton.Enabled = true;
            _backButton.Enabled = false;
            _finishButton.Enabled = true;
            _finishButton.Hidden = true;
            // The handler is taken from the current engine once, and every later NETFILE call goes
            // through it.
            m_NetfileEfileHandler = tEngine.NetfileEfileHandler;

            // Fresh collections ensure the errors page code can enumerate them before any check
            // has run.
            m_NetfileErrors = new System.Collections.Specialized.StringCollection();
            m_NetfileWarnings = new System.Collections.Specialized.StringCollection();
            m_NetfileCompleteWarnings = new System.Collections.Specialized.StringCollection();
            m_PostProcessPerformed = false;

            // check netfile
            string fnameStr = tEngine.GetData(TaxEngineManager.RETURN_ID, TaxFormsLonnField.FNAME).ToString();
            string snameStr = tEngine.GetData(TaxEngineManager.RETURN_ID, TaxFormsLonnField.SNAME).ToString();

            // Each name part is capped at eight characters before joining, so Substring never runs
            // past the end. Example: first name "Abcdefghij" and surname "Xy" give "AbcdefghXy",
            // then "ABCDEFGHXY" plus the tax year and ".xml", under the NETFILE save directory.
            int fnameLen = fnameStr.Length > 8 ? 8 : fnameStr.Length;
            int snameLen = snameStr.Length > 8 ? 8 : snameStr.Length;
            string suggestName = fnameStr.Substring(0, fnameLen) + snameStr.Substring(0, snameLen);
            // Exclamation marks and the typographic apostrophe are stripped from the joined name
            // before it is upper-cased.
            suggestName = suggestName.Replace("!", "");
            suggestName = suggestName.Replace("’", "");
            suggestName = ApplicationStorage.NetFileSaveDir + suggestName.ToUpper() + TaxEngineManager.TAX_YEARST + ".xml";
            _filePathText.StringValue = suggestName;

            // Filing starts with Instructions, Transmission Options and Information Changes; print
            // starts with its own instructions. The exclusion page is added last, so it always
            // ends the prefix and AfterProgressPage appends after it.
            m_PageList = new List<NSView>();
            if (!m_ForPrint)
            {
	            m_PageList.Add(_instructionPage);
	            m_PageList.Add(_transOptionPage);
	            m_PageList.Add(_infoChgPage);
            }
            else
            {
                m_PageList.Add(_printInstView);
            }
            // The GST/HST page is included only when the credit check returns true; its text is
            // filled before the page is added.
            if (global::A.GstCredit.HasCredits(tEngine))
            {
                UpdateGSTand2TaxRow();
                m_PageList.Add(_gstIncHighPage);
            }
            m_PageList.Add(_netfileExclusionPage);

            // Filing-only pages get tooltips only in filing mode; AfterProgressPage adds those
            // pages only when m_ForPrint is false, so an untagged page is never shown.
            if (!m_ForPrint)
            {
	            // Layer backing is needed for AnimatePageChange to animate the page layer.
	            _instructionPage.WantsLayer = true;
	            _instructionPage.ToolTip = NF_INST_PAGE;
	            _transOptionPage.WantsLayer = true;
	            _transOptionPage.ToolTip = NF_OPTION_PAGE;
	            _infoChgPage.WantsLayer = true;
	            _infoChgPage.ToolTip = NF_INFO_CHANGE_PAGE;
	            _filePage.WantsLayer = true;
	            _filePage.ToolTip = NF_ENTER_FILE_PAGE;
	            _termCndPage.WantsLayer = true;
	            _termCndPage.ToolTip = NF_TERM_COND_PAGE;
	            _craWebServPage.WantsLayer = true;
	            _craWebServPage.ToolTip = NF_TERM_WEBSERV_PAGE;
	            _craNetfileReadPage.WantsLayer = true;
	            _craNetfileReadPage.ToolTip = NF_REMOTE_TRANS_PAGE;
	            _lastErrorPage.WantsLayer = true;
	            _lastErrorPage.ToolTip = NF_LAST_ERROR_PAGE;
            }
            else
                {
                _printInstView.WantsLayer = true;
                _printInstView.ToolTip = NF_INST_PAGE;
            }

            // Pages used by both flows are tagged whatever the mode, including those added later
            // by AfterProgressPage.
            _gstIncHighPage.WantsLayer = true;
            _gstIncHighPage.ToolTip = NF_INCOME_HIGHER_PAGE;
            _netfileExclusionPage.WantsLayer = true;
            _netfileExclusionPage.ToolTip = NF_NETFILE_EXCLUSION_PAGE;
            _errorsPage.WantsLayer = true;
            _errorsPage.ToolTip = NF_ERRORS_PAGE;
            _paymentPage.WantsLayer = true;
            _paymentPage.ToolTip = NF_PAYMENT_PAGE;
            _prmtPage.WantsLayer = true;
            _prmtPage.ToolTip = NF_PROMPTS_PAGE;

            // The payment text is read from the install directory and parsed into an attributed
            // string before insertion into the payment view.
            using (StreamReader reader = new StreamReader(ApplicationStorage.InstallDir +
                "Resources/Data/Lang/en/NetfilePayment.txt"))
            {
                string txtStr = reader.ReadToEnd();
                NSData myData = NSData.FromString(txtStr);
                NSDictionary attributes;
                NSAttributedString attributedRTFString = new NSAttributedString(myData,
                    new NSUrl("/"), out attributes);
                _paymentTextView.InsertText(attributedRTFString);
            }

            _netfileExclusionText.RichText = true;
            {
                // The exclusion page loads a different text in print mode.
                string netfileExcl = "Resources/Data/Lang/en/NetfileExclusionFC.txt";
                if (m_ForPrint)
                    netfileExcl = "Resources/Data/Lang/en/NetfileExclusionPrint.txt";
                using (StreamReader reader = new StreamReader(ApplicationStorage.InstallDir + netfileExcl))
                {
                    string txtStr = reader.ReadToEnd();
                    NSData myData = NSData.FromString(txtStr);
                    NSDictionary attributes;
                    NSAttributedString attributedRTFString = new NSAttributedString(myData,
                        new NSUrl("/"), out attributes);
                    _netfileExclusionText.InsertText(attributedRTFString);
                    // After the insertion the view is scrolled back to the top so the text is read
                    // from its start.
                    _netfileExclusionText.ScrollPoint(new PointF(0, 0));
                }

                // Each label is made into a link that uses its own text as the target.
                Utilities.MakeLink(_craNetfileReadyLink, _craNetfileReadyLink.StringValue);
                Utilities.MakeLink(_infoChgMyAccountLink, _infoChgMyAccountLink.StringValue);
                Utilities.MakeLink(_taxSavingPrtLink, _taxSavingPrtLink.StringValue);

                // The first page of the list goes on screen and the index leaves its -1 start
                // value.
                m_PageIndex = 0;
                _contentView.AddSubview(m_PageList[m_PageIndex]);

                // The busy indicator stays hidden until ShowProgressing(true).
                _craWebServBusy.Hidden = true;
            }
        }

        /// <summary>
        /// Meaningful only after ShowModal returns.
        /// </summary>
        public bool CancelPressed { get { return m_CancelPressed; } }

        /// <summary>
        /// Shows and spins, or stops and hides, the one busy indicator that every long step and web
        /// service callback shares.
        /// </summary>
        void ShowProgressing(bool visible)
        {
            if (visible)
            {
                _craWebServBusy.Hidden = false;
                _craWebServBusy.StartAnimation(this);
            }
            else
            {
                _craWebServBusy.StopAnimation(this);
                _craWebServBusy.Hidden = true;
            }
        }

        /// <summary>
        /// Before the netfile exclusion page is displayed
        /// </summary>
        void BeforeProgressPage()
        {
            // just in case.
            if (m_PageList.Contains(_errorsPage))
                m_PageList.Remove(_errorsPage);
            // Every page AfterProgressPage may append is removed first, so entering the exclusion
            // page again after Back starts from the fixed prefix and the checks rebuild the rest;
            // each page is appended at most once per pass, so one Remove clears it.
            if (m_PageList.Contains(_prmtPage))
                m_PageList.Remove(_prmtPage);
            if (m_PageList.Contains(_filePage))
                m_PageList.Remove(_filePage);
            if (m_PageList.Contains(_termCndPage))
                m_PageList.Remove(_termCndPage);
            if (m_PageList.Contains(_craWebServPage))
                m_PageList.Remove(_craWebServPage);
            if (m_PageList.Contains(_craNetfileReadPage))
                m_PageList.Remove(_craNetfileReadPage);
            if (m_PageList.Contains(_paymentPage))
                m_PageList.Remove(_paymentPage);
            if (m_PageList.Contains(_lastErrorPage))
                m_PageList.Remove(_lastErrorPage);

            // get previous net file exclusion state.
            if (!m_ForPrint && tEngine.GetData(TaxEngineManager.RETURN_ID, TaxFormsLonnField.INCLUDE_IN_NETFILE_ELSEWHERE)
                .Equals(TaxFormsLonnField.YES))
            {
                // Filing mode restores the stored exclusion answer; in print mode the No radio is
                // always selected on entry.
                _netfileExclusionRadioYes.State = NSCellStateValue.On;
                _netfileExclusionRadioNO.State = NSCellStateValue.Off;
            }
            else
            {
                _netfileExclusionRadioYes.State = NSCellStateValue.Off;
                _netfileExclusionRadioNO.State = NSCellStateValue.On;
            }
        }

        /// <summary>
        /// Decides the rest of the flow. A filing-mode Yes on exclusions, or any EligibleForNetfile
        /// error or ValidateForNetfile issue, appends the errors page and an ending page and
        /// returns. Otherwise prompts, warnings and filing or payment pages are appended in that
        /// order. An exception is swallowed and leaves whatever was appended; the finally block
        /// still undoes processing and hides the spinner.
        /// </summary>
        void AfterProgressPage()
        {
            try
            {
                ShowProgressing(true);
                // Yes stores the YES value; No stores a single space.
                if (_netfileExclusionRadioYes.State == NSCellStateValue.On)
                    tEngine.SetData(TaxEngineManager.RETURN_ID, TaxFormsLonnField.INCLUDE_IN_NETFILE_ELSEWHERE, TaxFormsLonnField.YES);
                else
                    tEngine.SetData(TaxEngineManager.RETURN_ID, TaxFormsLonnField.INCLUDE_IN_NETFILE_ELSEWHERE, " ");

                // Print defaults: print the 2D bar and do not mark the forms as excluded; the
                // error branches below reverse both.
                if (m_ForPrint)
                {
                    _printHelperView.Print2DBar = true;
                    _printHelperView.NetfileExclYes = false;
                }

                // A filing-mode exclusion skips the engine checks: a fixed message becomes the
                // only error and the flow ends on Last Error.
                if (!m_ForPrint && _netfileExclusionRadioYes.State == NSCellStateValue.On)
                {
                    int count = m_NetfileErrors.Add("<<11>> Your forms have been excluded from NETFILE."
                        + " You can print and mail your return, making sure to send only the pages your local tax "
                        + "centre requires. The top right box of your printed return must indicate that your return "
                        + "has been prepared electronically. ");
                    m_PageList.Add(_errorsPage);
                    m_PageList.Add(_lastErrorPage);
                    DisplayErrorsAndWarnings();
                    return;
                }

                // The eligibility result replaces the error collection, so the exclusion message
                // from an earlier pass is not kept.
                m_NetfileErrors = m_NetfileEfileHandler.EligibleForNetfile(false);
                if (m_NetfileErrors.Count != 0)
                {
                    m_PageList.Add(_errorsPage);
                    // Filing ends on Last Error; print marks the forms excluded, turns off the 2D
                    // bar and ends on Payment, where printing happens.
                    if (!m_ForPrint)
                        m_PageList.Add(_lastErrorPage);
                    else
                    {
                        _printHelperView.NetfileExclYes = true;
                        _printHelperView.Print2DBar = false;
                        m_PageList.Add(_paymentPage);
                    }
                    DisplayErrorsAndWarnings();
                    return;
                }

                // Complete warnings are read before ProcessNetfileOnlyLines runs.
                m_NetfileCompleteWarnings = m_NetfileEfileHandler.GetNetfileWarnings();

                // Notifications are off while the processing runs; setting the flag straight after
                // means the finally block undoes it if anything later throws or returns.
                tEngine.DisableNotification = true;
                m_NetfileEfileHandler.ProcessNetfileOnlyLines();
                m_NetfilePrompts = m_NetfileEfileHandler.GetNetfilePrompts();
                m_PostProcessPerformed = true;
                tEngine.DisableNotification = false;
                // The validation runs on the processed return, in quick calc mode when
                // m_NetfileQuickCalc is set.
                m_NetfileWarnings = m_NetfileEfileHandler.ValidateForNetfile(m_NetfileQuickCalc);
                if (m_NetfileWarnings.Count != 0)
                {
                    m_PageList.Add(_errorsPage);
                    if (!m_ForPrint)
                        m_PageList.Add(_lastErrorPage);
                    else
                    {
                        _printHelperView.NetfileExclYes = true;
                        _printHelperView.Print2DBar = false;
                        m_PageList.Add(_paymentPage);
                    }
                    DisplayErrorsAndWarnings();
                    return;
                }

                // if there are prmts, ask user to input
                if (m_NetfilePrompts.Count != 0)
                {
                    // Processing is undone before the prompts are shown, so the answers written
                    // through SetData go to the unprocessed return; clearing the flag stops the
                    // finally block from undoing twice, and the generation pages redo the
                    // processing later.
                    tEngine.DisableNotification = true;
                    m_NetfileEfileHandler.PostProcessNetfile();
                    tEngine.DisableNotification = false;
                    m_PostProcessPerformed = false;
                    DisplayPrompts();
                    m_PageList.Add(_prmtPage);
                }

                // if has warnings.
                if (m_NetfileCompleteWarnings.Count != 0)
                {
                    // Warnings do not stop the flow: the errors page sits before the filing pages
                    // and Next continues past it.
                    DisplayNetfileWarnings();
                    m_PageList.Add(_errorsPage);
                }

                // if no errors, add the filing pages to page list.
                if (!m_ForPrint)
                {
                    // Example for filing with no prompts or warnings and Generate and Transmit
                    // chosen: the list becomes Instructions, Options, Information Changes,
                    // Exclusions, File Name, Terms and Conditions, CRA Web Service, Payment.
                    m_PageList.Add(_filePage);
                    // "Generate only" (Transmission Options) ends on the NETFILE Ready page instead of the transmit pages.
                    if (_transOptRadioGenOnly.State == NSCellStateValue.On)
                        m_PageList.Add(_craNetfileReadPage);
                    else
                    {
                        m_PageList.Add(_termCndPage);
                        m_PageList.Add(_craWebServPage);
                    }
                    m_PageList.Add(_paymentPage);
                }
                else
                    m_PageList.Add(_paymentPage);
                return;
            }
            catch (Exception)
            {
                // Any failure in the checks ends the method without another message; Next then
                // moves on only if pages were appended.
                return;
            }
            finally
            {
                // if didn't postprocess, postprocess
                if (m_PostProcessPerformed)
                {
                    // Owed processing is undone here on the success path without prompts and on
                    // any exception.
                    tEngine.DisableNotification = true;
                    m_NetfileEfileHandler.PostProcessNetfile();
                    m_PostProcessPerformed = false;
                    tEngine.DisableNotification = false;
                }
                ShowProgressing(false);
            }
        }

        /// <summary>
        /// Chooses which balance box to show from two assessment values, with 2.00 as a strict
        /// threshold. Example: BALANCE1 1.50 and BALANCE2 10 hide the balance box and show the
        /// direct deposit box; BALANCE1 5 shows the balance box moved to the direct deposit box's
        /// vertical position and hides the other; both at or below 2.00 hide both.
        /// </summary>
        void BeforeOptionPage()
        {
            double balance1 = TaxApplication.CurrentEngineManager.GetValue(
                            TaxEngineManager.ASSESS_ID, TaxFormsLonnField.BALANCE1);
            double balance2 = TaxApplication.CurrentEngineManager.GetValue(
                            TaxEngineManager.ASSESS_ID, TaxFormsLonnField.BALANCE2);
            if (balance1 > 2.00)
            {
                _transOptionsBalanceBox.Hidden = false;
                _transDDbox.Hidden = true;
                _transOptionsBalanceBox.SetFrameOrigin(new PointF(_transOptionsBalanceBox.Frame.X,
                    _transDDbox.Frame.Y));
            }
            else
            {
                _transDDbox.Hidden = !(balance2 > 2.00);
                _transOptionsBalanceBox.Hidden = true;
            }
        }

        /// <summary>
        /// Fills up to five prompt boxes in order and marks each shown prompt as unanswered; Next
        /// stays off until PrmtYes or PrmtNo has marked them all answered.
        /// </summary>
        void DisplayPrompts()
        {
            // For the number of prmts set-up prmtboxes
            ArrayList PrmtBoxes = new ArrayList(m_NetfilePrompts.Count);

            int i = PrmtBoxes.Add(_prmtBox1);

            // One slot per prompt: 1 means awaiting an answer, 0 means answered; slots left at the
            // array default of 0 never block Next.
            m_PrmtInputs = new int[m_NetfilePrompts.Count];
            _nextButton.Enabled = false;

            // cur advances only for items that are NetfilePrompt, so box n shows the n-th such
            // prompt; a prompt past the fifth gets no box and its slot stays 0.
            int cur = 1;
            foreach (object oPrmt in m_NetfilePrompts)
            {
                NetfilePrompt thisPrmt = oPrmt as NetfilePrompt;
                if (thisPrmt != null)
                {
                    if (cur == 1)
                    {
                        _prmtBox1.Hidden = false;
                        _prmtMsg1.StringValue = thisPrmt.Prompt;
                        m_PrmtInputs[0] = 1;
                    }
                    else if (cur == 2)
                    {
                        _prmtBox2.Hidden = false;
                        _prmtMsg2.StringValue = thisPrmt.Prompt;
                        m_PrmtInputs[1] = 1;
                    }
                    else if (cur == 3)
                    {
                        _prmtBox3.Hidden = false;
                        _prmtMsg3.StringValue = thisPrmt.Prompt;
                        m_PrmtInputs[2] = 1;
                    }
                    else if (cur == 4)
                    {
                        _prmtBox4.Hidden = false;
                        _prmtMsg4.StringValue = thisPrmt.Prompt;
                        m_PrmtInputs[3] = 1;
                    }
                    else if (cur == 5)
                    {
                        _prmtBox5.Hidden = false;
                        _prmtMsg5.StringValue = thisPrmt.Prompt;
                        m_PrmtInputs[4] = 1;
                    }

                cur++;
                }
            }
        }

        /// <summary>
        /// tick 'NO'
        /// save its value in Engine
        /// </summary>
        /// <param name="sender"></param>
        [Export("PrmtNo:")]
        void PrmtNo( NSObject sender){
            bool old = tEngine.DisableNotification;
            tEngine.DisableNotification = true;
            NSMatrix thisMatrix = sender as NSMatrix;
            if (thisMatrix == null || thisMatrix.SelectedCell.Tag < 1 || thisMatrix.SelectedCell.Tag > m_NetfilePrompts.Count)
                return;

            NetfilePrompt thisPrmt = m_NetfilePrompts[(int)(thisMatrix.SelectedCell.Tag - 1)] as NetfilePrompt;
            m_PrmtInputs[(int)(thisMatrix.SelectedCell.Tag - 1)] = (thisMatrix.SelectedCell.State == NSCellStateValue.On ? 0 : 1);
            if (thisPrmt.StrVal == null)
            {
                if (thisMatrix.SelectedCell.State == NSCellStateValue.On)
                    tEngine.SetData(thisPrmt.TabName, thisPrmt.ColName, 0, 0);
                else
                    tEngine.SetData(thisPrmt.TabName, thisPrmt.ColName, 0, thisPrmt.Val);
            }
            else
            {
                if (thisMatrix.SelectedCell.State == NSCellStateValue.On)
                    tEngine.SetData(thisPrmt.TabName, thisPrmt.ColName, 0, " ");
                else
                    tEngine.SetData(thisPrmt.TabName, thisPrmt.ColName, 0, thisPrmt.StrVal);
            }
            tEngine.DisableNotification = old;
            int i;
            // if all inputs are answered, go to the next page
            for (i = 0; i < m_NetfilePrompts.Count; i++)
            {
                if (m_PrmtInputs[i] == 1)
                    break;
            }
            // The loop reaches the count only when no slot is 1. Example with three prompts and
            // slots {0, 0, 1}: it breaks at i = 2, so Next stays off.
            if (i >= m_NetfilePrompts.Count)
                _nextButton.Enabled = true;
        }
        /// <summary>
        /// tick 'YES'
        /// save its value in Engine
        /// </summary>
        /// <param name="sender"></param>
        [Export("PrmtYes:")]
        void PrmtYes(NSObject sender)
        {
            // Mirror of PrmtNo: turning Yes on writes the prompt's Val or StrVal and marks it
            // answered; turning it off writes 0 or a space and marks it unanswered.
            bool old = tEngine.DisableNotification;
            tEngine.DisableNotification = true;
            NSMatrix thisMatrix = sender as NSMatrix;
            if (thisMatrix == null || thisMatrix.SelectedCell.Tag < 1 || thisMatrix.SelectedCell.Tag > m_NetfilePrompts.Count)
                return;

            NetfilePrompt thisPrmt = m_NetfilePrompts[(int)(thisMatrix.SelectedCell.Tag - 1)] as NetfilePrompt;
            m_PrmtInputs[(int)(thisMatrix.SelectedCell.Tag - 1)] = (thisMatrix.SelectedCell.State == NSCellStateValue.On ? 0 : 1);
            if (thisPrmt.StrVal == null)
            {
                if (thisMatrix.SelectedCell.State == NSCellStateValue.On)
                    tEngine.SetData(thisPrmt.TabName, thisPrmt.ColName, 0, thisPrmt.Val);
                else
                    tEngine.SetData(thisPrmt.TabName, thisPrmt.ColName, 0, 0);
            }
            else
            {
                if (thisMatrix.SelectedCell.State == NSCellStateValue.On)
                    tEngine.SetData(thisPrmt.TabName, thisPrmt.ColName, 0, thisPrmt.StrVal);
                else
                    tEngine.SetData(thisPrmt.TabName, thisPrmt.ColName, 0, " ");
            }
            tEngine.DisableNotification = old;
            int i;
            // if all inputs are answered, go to the next page
            for (i = 0; i < m_NetfilePrompts.Count; i++)
            {
                if (m_PrmtInputs[i] == 1)
                    break;
            }
            if (i >= m_NetfilePrompts.Count)
                _nextButton.Enabled = true;
        }

        /// <summary>
        /// Builds one bullet line per error, then per validation issue, and inserts the text into
        /// the errors view. Example: errors {"A"} and issues {"B"} give "• A\n• B\n". The panel
        /// heading here is separate from the wizard subtitle chosen in SubTitleString.
        /// </summary>
        void DisplayErrorsAndWarnings()
        {
            // set content

            string stringToShow = string.Empty;
            
            foreach (string netfileErr in m_NetfileErrors)
            {
                stringToShow += "• " + netfileErr + "\n";
            }

            foreach (string netfileWarn in m_NetfileWarnings)
            {
                stringToShow += "• " + netfileWarn + "\n";
            }

            NSAttributedString mutAttrRTFString = new NSAttributedString(stringToShow);
            _errorsPgTextView.InsertText(mutAttrRTFString);

            _errorsPgSubTitle.StringValue = "We were unable to electronically prepare your form for the following reason(s)";
        }

        /// <summary>
        /// Same view and bullet format, but only for the non-blocking warnings, with a heading that
        /// lets the user go back or continue.
        /// </summary>
        void DisplayNetfileWarnings()
        {
            // set content
            string stringToShow = string.Empty;

            foreach (string netfileWarn in m_NetfileCompleteWarnings)
            {
                stringToShow += "• " + netfileWarn + "\n";
            }

            NSAttributedString mutAttrRTFString = new NSAttributedString(stringToShow);
            _errorsPgTextView.InsertText(mutAttrRTFString);

            _errorsPgSubTitle.StringValue = "Your can click [< Back ] to return your information to fix the warning(s) if necessary, or "
                + "click [Next >] to proceed with Netfile.";
        }

        #region CRA_WEB_SERVICE

        /// <summary>
        /// A new handler is made on each visit and the link-opened flag is reset, so Next needs
        /// both the link opened and the acknowledgement ticked again. Handlers are attached before
        /// the request starts on Worker; OnTermCondRequestComplete fills the page and
        /// OnTermAndCondException reports failures. An exception thrown while starting the request
        /// is shown in a message box and followed by the OS version check.
        /// </summary>
        void BeforeTermAndCondtPage()
        {
            try
            {
                m_CraWebSer = new CRAWebServiceHandler();
                m_TermCondWSDislayed = false;

                _nextButton.Enabled = false;
                _TermCondLinkBnt.ResetCursorRects();
                // The link button shows a pointing-hand cursor over its whole bounds.
                _TermCondLinkBnt.AddCursorRect(_TermCondLinkBnt.Bounds, NSCursor.PointingHandCursor);
                ShowProgressing(true);

                m_CraWebSer.TasKCompleted += new CRAWebServiceHandler.TasKCompletedEventHandler(OnTermCondRequestComplete);
                m_CraWebSer.TaskException += new CRAWebServiceHandler.TaskExceptionEventHandler(OnTermAndCondException);
                CRAWebServiceHandler.RequestTermAndCondition(m_CraWebSer, Worker);
            }
            catch (Exception ex)
            {
                ShowProgressing(false);
                DialogResult result = Utilities.ShowMessage(this.Window, "Requesting the CRA Web Service Terms and Conditions has failed.\n\n"
                    + ex.Message, "Request Terms and Conditions", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bool isTrue = Utilities.CheckOsVersion(this.Window);
            }
            finally
            {
            }
        }

        [Export("TermCndCheck:")]
        void TermCondCheckClicked(NSObject sender)
        {
            // Next needs both the acknowledgement tick and a prior open of the terms link.
            _nextButton.Enabled = (_termCondAckCheck.State == NSCellStateValue.On) && m_TermCondWSDislayed;
        }

        [Export("LinkPressBnt:")]
        void TermCndLinkPress(NSObject sender)
        {
            // Opens the stored terms link, which holds a default site until
            // OnTermCondRequestComplete replaces it, then re-evaluates Next the same way as
            // TermCondCheckClicked.
            Process.Start(m_TermCondLink);
            m_TermCondWSDislayed = true;
            _nextButton.Enabled = (_termCondAckCheck.State == NSCellStateValue.On) && m_TermCondWSDislayed;
        }

        [Export("TermAndCondClicked:")]
        void TermAndCondLink(NSObject sender)
        {
            // Marks the terms as opened without re-evaluating Next; the next checkbox click picks
            // the flag up.
            m_TermCondWSDislayed = true;
        }

        /// <summary>
        /// Called when the CRA Web Service page is entered: copies the chosen path and the names
        /// onto that page, then generates the NETFILE there. On failure the cleaned message goes
        /// into the page's text view, Transmit is disabled and Finish replaces Next. Owed
        /// processing is undone in finally whatever the outcome.
        /// </summary>
        void BeforeEnterFilePage()
        {
            // The file is written to the path chosen on the file page, and CraWebServTransmit
            // later sends this same field's path.
            _craWebServFileText.StringValue = _filePathText.StringValue;

            string fnameStr = tEngine.GetData(TaxEngineManager.RETURN_ID,
                TaxFormsLonnField.FNAME).ToString();
            string snameStr = tEngine.GetData(TaxEngineManager.RETURN_ID,
                TaxFormsLonnField.SNAME).ToString();

            _craWebserviceFname.StringValue = fnameStr;
            _craWebserviceLname.StringValue = snameStr;

            // The flag is set before generation and the spinner shows during it.
            TaxFormProcessor.IsMAC = true;
            ShowProgressing(true);

            try
            {
                // Processing runs here only if it is not still in place from AfterProgressPage.
                if (!m_PostProcessPerformed)
                {
                    tEngine.DisableNotification = true;
                    m_NetfileEfileHandler.ProcessNetfileOnlyLines();
                    m_PostProcessPerformed = true;
                    tEngine.DisableNotification = false;
                }

                // The quick calc flag picks which generator writes the file; both receive this
                // wizard as the progress sink.
                if (m_NetfileQuickCalc)
                    m_NetfileEfileHandler.GenQCNetFile(_craWebServFileText.StringValue, this, false);
                else
                    m_NetfileEfileHandler.GenNetFile(_craWebServFileText.StringValue, this);
            }
            catch (Exception ex)
            {
                tEngine.DisableNotification = false;
                string msg = ex.Message;
                // Common exception prefixes are stripped before display. Example: "Exception: bad
                // value" becomes "bad value".
                msg = msg.Replace("Exception occurred: ", string.Empty);
                msg = msg.Replace("Exception: ", string.Empty);

                NSData myData = NSData.FromString(msg);
                NSDictionary attributes;
                NSAttributedString attributedRTFString = new NSAttributedString(myData,
                    new NSUrl("/"), out attributes);
                _craWebServMsgTextView.InsertText(attributedRTFString);

                _craWebServTrsmtBnt.Enabled = false;
                _nextButton.Hidden = true;
                _finishButton.Hidden = false;
            }
            finally
            {
                if (m_PostProcessPerformed)
                {
                    tEngine.DisableNotification = true;
                    m_NetfileEfileHandler.PostProcessNetfile();
                    m_PostProcessPerformed = false;
                    tEngine.DisableNotification = false;
                }
                ShowProgressing(false);
            }
        }

        /// <summary>
        /// Before Gst/Hst page displayed
        /// </summary>
        void BeforeGstIncHighPage()
        {
            // Both radios are cleared and Next is off on each entry, so one answer must be chosen
            // before moving on.
            _nextButton.Enabled = false;
            _gstIncHighNoRadio.State = NSCellStateValue.Off;
            _gstIncHighApplyRadio.State = NSCellStateValue.Off;
        }

        /// <summary>
        /// Choosing No clears CANT_INC_GST, enables Next and shows an information box in the form
        /// language.
        /// </summary>
        [Export("GstIncHighNoRadio:")]
        void GstIncHighNo(NSObject sender)
        {
            // clear answer message in LONs
            tEngine.SetData(TaxEngineManager.RETURN_ID, TaxFormsLonnField.CANT_INC_GST, 0, "");

            _nextButton.Enabled = true;

            string msg = string.Empty;
            string caption = string.Empty;
            // indicate No is selected so that User will decide whether to check the other netfile inhbitors
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.ENGLISH)
            {
                caption = "Change in Tax Reporting";
                msg = "By selecting NO, you must note that effective January 1, 2017 "
                    + "the GST/HST credit will include a Working Income Tax Benefit (WITB) credit. These credits "
                    + "replace the Work Bonus Administration (WBA), advance of "
                    + "the  Disability Amount Supplement (DAS) and the Child Disability Benefit (CDB) in the GST/HST "
                    + "credit. The WBA is redeemable from as early as January 1, 2012. Therefore it is imperative that your tax "
                    + "software be up-to-date and able to detect the WBA in the GST/HST credit for the 2012 or prior year GST/HST credit payments.\n\n"
                    + "Check with the CRA if the proper identifying third line inscription is assigned to your tax software."
                    + "If you take advantage of this risk free upgrade, Click OK and increase your "
                    + "Net Income On Your Return and HST Credits by Clicking the YES Radio Button to the right.";
            }
            else
            {
                caption = "Changements dans la déclaration des revenus";
                msg = "Avis : Pour l'année d'imposition 2016, en sélectionnant NON, vous allez perdre un montant de crédits dans votre Net à payer total jusqu'à concurence de $347,60. **"
                    + "\nTennez-vous au courant sur le site web de l'ARC pour les mises à jour.";
            }

            DialogResult result = Utilities.ShowMessage(this.Window, msg, caption,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        [Export("GstIncHighApplyRadio:")]
        void GstIncHighApply(NSObject sender)
        {
            // Choosing Apply stores "yes" in CANT_INC_GST and enables Next without a message.
            tEngine.SetData(TaxEngineManager.RETURN_ID, TaxFormsLonnField.CANT_INC_GST, 0, "yes");
            _nextButton.Enabled = true;
        }
        #endregion

        #endregion

        /// <summary>
        /// Completion event of the terms request: shows the returned label and link title, makes
        /// the label a link, and stores the target for TermCndLinkPress.
        /// </summary>
        void OnTermCondRequestComplete(CRAWebServiceHandler Caller)
        {
            _termCndLabel.StringValue = Caller.TermAndConditionLabel;
            _termCndLink.StringValue = Caller.TermAndConditionLinkTitle;

            Utilities.MakeLink(_termCndLink, Caller.TermAndConditionLinkHTTP);
            m_TermCondLink = Caller.TermAndConditionLinkHTTP;
            ShowProgressing(false);
        }

        /// <summary>
        /// Error event of the terms request: stops the spinner, shows the message in a box, then
        /// runs the OS version check.
        /// </summary>
        void OnTermAndCondException(string errorMsg)
        {
            ShowProgressing(false);
            DialogResult result = Utilities.ShowMessage(this.Window, "Requesting the CRA Web Service Terms and Conditions has failed.\n\n"
                + errorMsg, "Request Terms and Conditions", MessageBoxButtons.OK, MessageBoxIcon.Error);
            bool isTrue = Utilities.CheckOsVersion(this.Window);
        }

        [Export("CRAWebServFirstFilerCheck:")]
        void CraWebServFirstTimeChecked(NSObject sender)
        {
            // The name fields box appears only while the first-time filer check is on.
            _craWebServNameBox.Hidden = (_craWebServFirstTimeCheck.State == NSCellStateValue.Off);
        }

        [Export("CRAWebServPrint:")]
        void CraWebServPrint(NSObject sender)
        {
            // Prints the CRA message view on a 576 by 792 point page (8 by 11 inches at 72 points
            // per inch), with 10-point margins and fit pagination in both directions.
            NSPrintOperation printOp = NSPrintOperation.FromView(_craWebServMsgTextView);
            printOp.PrintInfo.PaperSize = new SizeF(576, 792);
            printOp.PrintInfo.HorizontalPagination = NSPrintingPaginationMode.Fit;
            printOp.PrintInfo.VerticalPagination = NSPrintingPaginationMode.Fit;
            printOp.PrintInfo.TopMargin = 10;
            printOp.PrintInfo.RightMargin = 10;
            printOp.PrintInfo.BottomMargin = 10;
            printOp.PrintInfo.LeftMargin = 10;
            printOp.PrintInfo.ScalingFactor = 1;

            // RunOperation shows the print panel and blocks until printing ends or is cancelled.
            bool isSuccess = printOp.RunOperation();
        }

        /// <summary>
        /// Starts the transmission with a new handler: the completed event treats a non-empty
        /// TransmissionException as a failure and otherwise shows the confirmation; the error event
        /// reports a failure. Both write their text through showResultInTraitTable, stop Worker
        /// and, on failure, swap Next for Finish. The finally block disables Transmit once the
        /// request is started, so a second transmission can't be started from this page.
        /// </summary>
        [Export("CRAWebServTransmitBnt:")]
        void CraWebServTransmit(NSObject sender)
        {
            try
            {
                ShowProgressing(true);
                m_CraWebSer = new CRAWebServiceHandler();
                string craWebServMsg = string.Empty;
                m_CraWebSer.TasKCompleted += new CRAWebServiceHandler.TasKCompletedEventHandler((CRAWebServiceHandler caller) =>
                {
                    try
                    {
                        // An empty TransmissionException means success; otherwise the retry notice
                        // is shown in the form language.
                        if (m_CraWebSer.TransmissionException.Length > 0)
                        {
                            _craWebServConfIdText.StringValue = TaxApplication.taxFormLanguage == TaxFormLanguage.ENGLISH ?
                                TaxFormsLonnField.TAXFORMS_CRA_WEBSERVICE_RESPONSE_RETRY
                                : TaxFormsLonnField.TAXFORMS_CRA_WEBSERVICE_RESPONSE_RETRY_FRENCH;
                            craWebServMsg = m_CraWebSer.TransmissionException;
                            _nextButton.Hidden = true;
                            _finishButton.Hidden = false;
                        }
                        else
                        {
                            _craWebServConfirmText.StringValue = m_CraWebSer.Confirmation;
                            craWebServMsg = m_CraWebSer.CraMessage;
                        }
                        // Success and failure both end by writing the service text to the message
                        // view.
                        showResultInTraitTable(craWebServMsg);

                        ShowProgressing(false);
                        Worker.Stop();
                    }
                    catch (Exception ex)
                    {
                        showResultInTraitTable("Transmission failure - " + ex.Message);
                    }
                });
                m_CraWebSer.TaskException += new CRAWebServiceHandler.TaskExceptionEventHandler((string errMsg) =>
                {
                    try
                    {
                        ShowProgressing(false);
                        _craWebServConfIdText.StringValue = TaxApplication.taxFormLanguage == TaxFormLanguage.ENGLISH ?
                                TaxFormsLonnField.TAXFORMS_CRA_WEBSERVICE_RESPONSE_RETRY
                                : TaxFormsLonnField.TAXFORMS_CRA_WEBSERVICE_RESPONSE_RETRY_FRENCH;
                        showResultInTraitTable("Transmission failure -" + errMsg);
                        _nextButton.Hidden = true;
                        _finishButton.Hidden = false;
                        Worker.Stop();
                    }
                    catch (Exception)
                    {
                        showResultInTraitTable("Error In Web Service Processing");
                    }
                });
                // Sends the generated file path, the pay option, the first-time flag and the three
                // name fields on Worker.
                m_CraWebSer.TransmitReturn(_craWebServFileText.StringValue, _transOptionsPayCheck.State == NSCellStateValue.On,
                    _craWebServFirstTimeCheck.State == NSCellStateValue.On, _craWebserviceFname.StringValue,
                    _craWebserviceSname.StringValue, _craWebserviceLname.StringValue, Worker);
            }
            finally
            {
                _craWebServTrsmtBnt.Enabled = false;
            }
        }

        /// <summary>
        /// Writes service text into the CRA message view, then may start the account-page fetch.
        /// Empty text returns early, but finally still stops the spinner and disables Transmit. A
        /// property value of "Y" for NetFileQuickCalc skips the fetch.
        /// </summary>
        void showResultInTraitTable(string strToInsert)
        {
            try
            {
                if (strToInsert.Length == 0)
                    return;

                Encoding src = Encoding.Default;
                Encoding dest = Encoding.UTF8;
                byte[] srcBytes;
                byte[] destBytes;

                // The text is encoded with the default encoding and then converted to UTF-8 before
                // display.
                srcBytes = src.GetBytes(strToInsert);
                destBytes = Encoding.Convert(src, dest, srcBytes);
                strToInsert = dest.GetString(destBytes);

                // Replace works on non-overlapping pairs left to right, so "a\r\r\rb" becomes
                // "a\r\rb".
                strToInsert = strToInsert.Replace("\r\r", "\r");
                NSData myData = NSData.FromString(strToInsert);
                NSDictionary attributes;
                NSAttributedString attributedRTFString = new NSAttributedString(myData,
                    new NSUrl("/"), out attributes);
                _craWebServMsgTextView.InsertText(attributedRTFString);

                try
                {
                    string promptDisplay = ApplicationStorage.GetProperty("NetFileQuickCalc");
                    if (promptDisplay != null && promptDisplay.Equals("Y"))
                        return;

                    // The fetch runs on a pool task so the UI thread is not held waiting on the
                    // network.
                    Task t = new Task(whatWouldLikeDo);
                    t.Start();
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                ShowProgressing(false);
                _craWebServTrsmtBnt.Enabled = false;
            }
        }

        /// <summary>
        /// Fetches the account page and, when it mentions the availability page but not the S=1
        /// variant, sets msg to the text from the marker up to the next double quote.
        /// </summary>
        async static void whatWouldLikeDo()
        {
            string msg = "Would you like to go to your client's CRA My Account ?";
            string caption = "Netfiling Submission";
            System.Net.Http.HttpClient client;
            // A fetch that fails, on the network or with a non-success status, leaves the default
            // message; nothing may escape this async void method on the pool thread.
            try
            {
                client = new System.Net.Http.HttpClient();
                System.Net.Http.HttpResponseMessage response;
                response = await client.GetAsync("http://www.cra-arc.gc.ca/myaccount/");
                response.EnsureSuccessStatusCode();
                if (response.IsSuccessStatusCode)
                {
                    System.Net.Http.HttpContent responseContent = response.Content;

                    string responseString = await responseContent.ReadAsStringAsync();
                    // In this pattern the "p" and the lazy tail are optional and "." matches any
                    // character, so it succeeds on the marker followed by any character and "as".
                    Match match = Regex.Match(responseString, @"State_of_Service_Availability.asp?.*?");
                    if (match.Success)
                    {
                        string myValue = match.Value;
                        Regex regexC = new Regex(@"(?:.+?)State_of_Service_Availability\.aspx\?S=1(?:.+?)");
                        Match matchC = regexC.Match(responseString);
                        if (!matchC.Success)
                        {
                            // Example: a page containing State_of_Service_Availability.aspx?S=2"
                            // gives msg "State_of_Service_Availability.aspx?S=2".
                            int idxFrom = responseString.IndexOf(@"State_of_Service_Availability");
                            int idxNext = responseString.IndexOf(@"""", idxFrom);
                            msg = responseString.Substring(idxFrom, idxNext - idxFrom);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #region CraNetfileReadyHandler

        /// <summary>
        /// Runs on entering the NETFILE Ready page of the generate-only path: shows SIN and date of
        /// birth, generates the file at the chosen path, and shows that path only when generation
        /// succeeds. On failure the message goes into a dialog and Finish replaces Next; owed
        /// processing is undone in finally.
        /// </summary>
        void BeforeCraNetfileReadyPage()
        {
            ShowProgressing(true);
            _craNetfileReadyFilePath.StringValue = string.Empty;
            _craNetfileReadSINText.StringValue = tEngine.GetData(TaxEngineManager.RETURN_ID,
                TaxFormsLonnField.SIN).ToString();
            //DOB: 19831004  y-m-d
            string dobStr = tEngine.GetData(TaxEngineManager.RETURN_ID,
                TaxFormsLonnField.DOB).ToString();
            // Expects an eight-character year-month-day value, for example "20000115" splits into
            // "2000", "01" and "15".
            _craNetfileReadyDOBYY.StringValue = dobStr.Substring(0, 4);
            _craNetfileReadyDOBMM.StringValue = dobStr.Substring(4, 2);
            _craNetfileReadyDOBDD.StringValue = dobStr.Substring(6, 2);

            TaxFormProcessor.IsMAC = true;

            try
            {
                if (!m_PostProcessPerformed)
                {
                    tEngine.DisableNotification = true;
                    m_NetfileEfileHandler.ProcessNetfileOnlyLines();
                    m_PostProcessPerformed = true;
                    tEngine.DisableNotification = false;
                }

                // This path writes straight to the file page's path, not the CRA web service
                // field.
                if (m_NetfileQuickCalc)
                    m_NetfileEfileHandler.GenQCNetFile(_filePathText.StringValue, this, false);
                else
                    m_NetfileEfileHandler.GenNetFile(_filePathText.StringValue, this);

                // show the path where Netfile xml stores
                _craNetfileReadyFilePath.StringValue = _filePathText.StringValue;
            }
            catch (Exception ex)
            {
                // Notifications are turned back on in case the exception was thrown while they
                // were off.
                tEngine.DisableNotification = false;
                string msg = ex.Message;
                msg = msg.Replace("Exception occurred: ", string.Empty);
                msg = msg.Replace("Exception: ", string.Empty);

                _nextButton.Hidden = true;
                _finishButton.Hidden = false;

                DialogResult result = Utilities.ShowMessage(this.Window, msg,
                    "NetFile Creation Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (m_PostProcessPerformed)
                {
                    tEngine.DisableNotification = true;
                    m_NetfileEfileHandler.PostProcessNetfile();
                    m_PostProcessPerformed = false;
                    tEngine.DisableNotification = false;
                }
                ShowProgressing(false);
            }
        }

        /// <summary>
        /// Brows the target directroy and file name
        /// </summary>
        /// <param name="sender"></param>
        [Export("_fileBrowse:")]
        void BrowseDirAndFilename(NSObject sender)
        {
            // Opens a save panel limited to xml files, started in the tax file save directory when
            // that exists; a failure while setting the directory is ignored.
            NSSavePanel saveFileDialog = NSSavePanel.SavePanel;
            saveFileDialog.FloatingPanel = true;
            saveFileDialog.AllowedFileTypes = new String[] { "xml" };

			string savedDir = ApplicationStorage.TaxFileSaveDir;
			try
			{
				if( savedDir != null && Directory.Exists(savedDir))
				{
					saveFileDialog.DirectoryUrl = new NSUrl( savedDir );	
				}
			}
			catch (Exception)
			{
			}
			// Pre-fills the name with the text after the last "/". Example: "/a/b/NAME.xml" gives
			// "NAME.xml"; with no slash LastIndexOf returns -1, so the whole string is used.
			saveFileDialog.NameFieldStringValue = _filePathText.StringValue.Substring(_filePathText.StringValue.LastIndexOf("/") + 1);
			// A RunModal result of 1 is the OK button; only then does the chosen path replace the
			// file field.
			if (saveFileDialog.RunModal() == 1)
			{
				_filePathText.StringValue = saveFileDialog.Url.Path;
			}
        }
        #endregion
        /// <summary>
        /// Picks GenQCNetFile over GenNetFile and is passed to ValidateForNetfile; no assignment in
        /// this class, so it keeps the bool default false.
        /// </summary>
        bool m_NetfileQuickCalc;
        /// <summary>
        /// Set once the terms link is opened, and required with the acknowledgement tick before
        /// Next turns on.
        /// </summary>
        bool m_TermCondWSDislayed;

        /// <summary>
        /// Answer state per prompt, sized by DisplayPrompts and updated by PrmtYes and PrmtNo.
        /// </summary>
        int[] m_PrmtInputs;

        /// <summary>
        /// Replaced by a new handler for each terms request and each transmission, so events from a
        /// handler are attached only once.
        /// </summary>
        CRAWebServiceHandler m_CraWebSer;
		/// <summary>
		/// Default target for TermCndLinkPress until the terms request returns a link.
		/// </summary>
		String m_TermCondLink = "http://www.cra-arc.gc.ca/";

        /// <summary>
        /// Builds the GST/HST answer text with the credit count. Example: 0 gives "$0", 1 gives "1
        /// credit", 3 gives "3 credits".
        /// </summary>
        void UpdateGSTand2TaxRow()
        {
            string gstAnswer = "This year, I increased my net income and my tax payable by receiving the GST/HST credit. \r\n"
                + "Use the following values (specific to each spouse): Spouse 1, ";
            int eq = global::A.GstCredit.CreditCount(tEngine);

            if (eq == 0)
                gstAnswer += "$0";
            else if (eq == 1)
                gstAnswer += Convert.ToString(eq) + " credit";
            else
                gstAnswer += Convert.ToString(eq) + " credits";
            gstAnswer += " Spouse 2, credits  .\r\n";
            gstAnswer += "This information is required for each return ";
            gstAnswer += "regardless of which GST/HST credit calculation method was used. \r\n";
            NSAttributedString attributedRTFString = new NSAttributedString(gstAnswer);
            _gstIncHighTextView.InsertText(attributedRTFString);
        }
        #endregion

		/// <summary>
		/// Outlets from here down are bound from the NIB by name; each is an auto-property so
		/// ReleaseDesignerOutlets can dispose and null it.
		/// </summary>
		[Outlet]
		NSButton _backButton {
			get;
			set;
		}

		[Outlet]
		NSButton _cancelButton {
			get;
			set;
		}

		[Outlet]
		NSView _contentView {
			get;
			set;
		}

		[Outlet]
		NSView _craNetfileReadPage {
			get;
			set;
		}

		[Outlet]
		NSTextField _craNetfileReadSINText {
			get;
			set;
		}

		[Outlet]
		NSTextField _craNetfileReadyDOBDD {
			get;
			set;
		}

		[Outlet]
		NSTextField _craNetfileReadyDOBMM {
			get;
			set;
		}

		[Outlet]
		NSTextField _craNetfileReadyDOBYY {
			get;
			set;
		}

		[Outlet]
		NSTextField _craNetfileReadyFilePath {
			get;
			set;
		}

		[Outlet]
		NSTextField _craNetfileReadyLink {
			get;
			set;
		}

		[Outlet]
		NSProgressIndicator _craWebServBusy {
			get;
			set;
		}

		/// <summary>
		/// This outlet is a cell, not a field; the transmission callbacks write the retry notice
		/// into it.
		/// </summary>
		[Outlet]
		NSTextFieldCell _craWebServConfIdText {
			get;
			set;
		}

		[Outlet]
		NSTextField _craWebServConfirmText {
			get;
			set;
		}

		/// <summary>
		/// Holds the path that both file generation and TransmitReturn use on the web service page.
		/// </summary>
		[Outlet]
		NSTextField _craWebServFileText {
			get;
			set;
		}

		[Outlet]
		NSButton _craWebServFirstTimeCheck {
			get;
			set;
		}

		[Outlet]
		NSTextField _craWebserviceFname {
			get;
			set;
		}

		[Outlet]
		NSTextField _craWebserviceLname {
			get;
			set;
		}

		[Outlet]
		NSTextField _craWebserviceSname {
			get;
			set;
		}

		[Outlet]
		NSTextView _craWebServMsgTextView {
			get;
			set;
		}

		[Outlet]
		NSBox _craWebServNameBox {
			get;
			set;
		}

		[Outlet]
		NSView _craWebServPage {
			get;
			set;
		}

		[Outlet]
		NSButton _craWebServTrsmtBnt {
			get;
			set;
		}

		[Outlet]
		NSView _errorsPage {
			get;
			set;
		}

		[Outlet]
		NSTextField _errorsPgSubTitle {
			get;
			set;
		}

		[Outlet]
		NSTextView _errorsPgTextView {
			get;
			set;
		}

		[Outlet]
		NSView _filePage {
			get;
			set;
		}

		/// <summary>
		/// Holds the suggested or browsed NETFILE path; BeforeEnterFilePage copies it and
		/// BeforeCraNetfileReadyPage writes to it.
		/// </summary>
		[Outlet]
		NSTextField _filePathText {
			get;
			set;
		}

		[Outlet]
		NSButton _finishButton {
			get;
			set;
		}

		/// <summary>
		/// The GST/HST answers are radio cells; BeforeGstIncHighPage turns both off on entry.
		/// </summary>
		[Outlet]
		NSButtonCell _gstIncHighApplyRadio {
			get;
			set;
		}

		[Outlet]
		NSButtonCell _gstIncHighNoRadio {
			get;
			set;
		}

		[Outlet]
		NSView _gstIncHighPage {
			get;
			set;
		}

		[Outlet]
		NSTextView _gstIncHighTextView {
			get;
			set;
		}

		[Outlet]
		NSButton _infoChgConfirmCheck {
			get;
			set;
		}


		[Outlet]
		NSTextField _infoChgMyAccountLink {
			get;
			set;
		}

		[Outlet]
		NSView _infoChgPage {
			get;
			set;
		}

		[Outlet]
		NSView _instructionPage {
			get;
			set;
		}

		[Outlet]
		NSView _lastErrorPage {
			get;
			set;
		}

		[Outlet]
		NSView _netfileExclusionPage {
			get;
			set;
		}

		/// <summary>
		/// The exclusion answer radios; AfterProgressPage reads only the Yes cell's state.
		/// </summary>
		[Outlet]
		NSButtonCell _netfileExclusionRadioNO {
			get;
			set;
		}

		[Outlet]
		NSButtonCell _netfileExclusionRadioYes {
			get;
			set;
		}

		[Outlet]
		NSTextView _netfileExclusionText {
			get;
			set;
		}

		[Outlet]
		NSWindow _netfileWizardWindow {
			get;
			set;
		}

		[Outlet]
		NSButton _nextButton {
			get;
			set;
		}

		[Outlet]
		NSView _paymentPage {
			get;
			set;
		}

		[Outlet]
		NSTextView _paymentTextView {
			get;
			set;
		}

		[Outlet]
		NSButtonCell _printForGovernment {
			get;
			set;
		}

		/// <summary>
		/// Read when Instructions is left in print mode to set the print view's ForRecords option.
		/// </summary>
		[Outlet]
		NSButtonCell _printForRecords {
			get;
			set;
		}

		[Outlet]
		NSView _printInstView {
			get;
			set;
		}

		/// <summary>
		/// The five prompt boxes and the messages below them limit DisplayPrompts to five shown
		/// prompts.
		/// </summary>
		[Outlet]
		NSBox _prmtBox1 {
			get;
			set;
		}

		[Outlet]
		NSBox _prmtBox2 {
			get;
			set;
		}

		[Outlet]
		NSBox _prmtBox3 {
			get;
			set;
		}

		[Outlet]
		NSBox _prmtBox4 {
			get;
			set;
		}

		[Outlet]
		NSBox _prmtBox5 {
			get;
			set;
		}

		[Outlet]
		NSTextField _prmtMsg1 {
			get;
			set;
		}

		[Outlet]
		NSTextField _prmtMsg2 {
			get;
			set;
		}

		[Outlet]
		NSTextField _prmtMsg3 {
			get;
			set;
		}

		[Outlet]
		NSTextField _prmtMsg4 {
			get;
			set;
		}

		[Outlet]
		NSTextField _prmtMsg5 {
			get;
			set;
		}

		[Outlet]
		NSView _prmtPage {
			get;
			set;
		}

		[Outlet]
		NSTextField _subtitleLbl {
			get;
			set;
		}

		[Outlet]
		NSTextField _taxSavingLink {
			get;
			set;
		}

		[Outlet]
		NSTextField _taxSavingPrtLink {
			get;
			set;
		}

		[Outlet]
		NSButton _termCndCheck {
			get;
			set;
		}

		[Outlet]
		NSTextField _termCndLabel {
			get;
			set;
		}

		[Outlet]
		NSTextField _termCndLink {
			get;
			set;
		}

		[Outlet]
		NSView _termCndPage {
			get;
			set;
		}

		[Outlet]
		NSButton _termCondAckCheck {
			get;
			set;
		}

		[Outlet]
		NSButton _TermCondLinkBnt {
			get;
			set;
		}

		/// <summary>
		/// Header box whose fill colour is reset on window load and on every page change.
		/// </summary>
		[Outlet]
		NSBox _titleBox {
			get;
			set;
		}

		[Outlet]
		NSBox _transDDbox{
			get;
			set;
		}

		[Outlet]
		NSTextField _transDDlink{
			get;
			set;
		}

		[Outlet]
		NSView _transOptionPage {
			get;
			set;
		}

		[Outlet]
		NSBox _transOptionsBalanceBox {
			get;
			set;
		}

		[Outlet]
		NSButton _transOptionsPayCheck {
			get;
			set;
		}

		[Outlet]
		NSButtonCell _transOptRadioGenAndTrsm {
			get;
			set;
		}

		/// <summary>
		/// When this cell is on, the flow ends on the NETFILE Ready page instead of the terms and
		/// transmission pages.
		/// </summary>
		[Outlet]
		NSButtonCell _transOptRadioGenOnly {
			get;
			set;
		}

		[Outlet]
		NSTextField _wizardTitle {
			get;
			set;
		}

		/// <summary>
		/// Disposes each outlet that is still set and nulls it; the null checks let a second call
		/// pass over outlets that are already released.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (_backButton != null) {
				_backButton.Dispose ();
				_backButton = null;
			}

			if (_cancelButton != null) {
				_cancelButton.Dispose ();
				_cancelButton = null;
			}

			if (_contentView != null) {
				_contentView.Dispose ();
				_contentView = null;
			}

			if (_craNetfileReadPage != null) {
				_craNetfileReadPage.Dispose ();
				_craNetfileReadPage = null;
			}

			if (_craNetfileReadSINText != null) {
				_craNetfileReadSINText.Dispose ();
				_craNetfileReadSINText = null;
			}

			if (_craNetfileReadyDOBDD != null) {
				_craNetfileReadyDOBDD.Dispose ();
				_craNetfileReadyDOBDD = null;
			}

			if (_craNetfileReadyDOBMM != null) {
				_craNetfileReadyDOBMM.Dispose ();
				_craNetfileReadyDOBMM = null;
			}

			if (_craNetfileReadyDOBYY != null) {
				_craNetfileReadyDOBYY.Dispose ();
				_craNetfileReadyDOBYY = null;
			}

			if (_craNetfileReadyFilePath != null) {
				_craNetfileReadyFilePath.Dispose ();
				_craNetfileReadyFilePath = null;
			}

			if (_craNetfileReadyLink != null) {
				_craNetfileReadyLink.Dispose ();
				_craNetfileReadyLink = null;
			}

			if (_craWebServBusy != null) {
				_craWebServBusy.Dispose ();
				_craWebServBusy = null;
			}

			if (_craWebServConfIdText != null) {
				_craWebServConfIdText.Dispose ();
				_craWebServConfIdText = null;
			}

			if (_craWebServConfirmText != null) {
				_craWebServConfirmText.Dispose ();
				_craWebServConfirmText = null;
			}

			if (_craWebServFileText != null) {
				_craWebServFileText.Dispose ();
				_craWebServFileText = null;
			}

			if (_craWebServFirstTimeCheck != null) {
				_craWebServFirstTimeCheck.Dispose ();
				_craWebServFirstTimeCheck = null;
			}

			if (_craWebserviceFname != null) {
				_craWebserviceFname.Dispose ();
				_craWebserviceFname = null;
			}

			if (_craWebserviceLname != null) {
				_craWebserviceLname.Dispose ();
				_craWebserviceLname = null;
			}

			if (_craWebserviceSname != null) {
				_craWebserviceSname.Dispose ();
				_craWebserviceSname = null;
			}

			if (_craWebServMsgTextView != null) {
				_craWebServMsgTextView.Dispose ();
				_craWebServMsgTextView = null;
			}

			if (_craWebServNameBox != null) {
				_craWebServNameBox.Dispose ();
				_craWebServNameBox = null;
			}

			if (_craWebServPage != null) {
				_craWebServPage.Dispose ();
				_craWebServPage = null;
			}

			if (_craWebServTrsmtBnt != null) {
				_craWebServTrsmtBnt.Dispose ();
				_craWebServTrsmtBnt = null;
			}

			if (_errorsPage != null) {
				_errorsPage.Dispose ();
				_errorsPage = null;
			}

			if (_errorsPgSubTitle != null) {
				_errorsPgSubTitle.Dispose ();
				_errorsPgSubTitle = null;
			}

			if (_errorsPgTextView != null) {
				_errorsPgTextView.Dispose ();
				_errorsPgTextView = null;
			}

			if (_filePage != null) {
				_filePage.Dispose ();
				_filePage = null;
			}

			if (_filePathText != null) {
				_filePathText.Dispose ();
				_filePathText = null;
			}

			if (_finishButton != null) {
				_finishButton.Dispose ();
				_finishButton = null;
			}

			if (_gstIncHighApplyRadio != null) {
				_gstIncHighApplyRadio.Dispose ();
				_gstIncHighApplyRadio = null;
			}

			if (_gstIncHighNoRadio != null) {
				_gstIncHighNoRadio.Dispose ();
				_gstIncHighNoRadio = null;
			}

			if (_gstIncHighPage != null) {
				_gstIncHighPage.Dispose ();
				_gstIncHighPage = null;
			}

			if (_gstIncHighTextView != null) {
				_gstIncHighTextView.Dispose ();
				_gstIncHighTextView = null;
			}

			if (_infoChgConfirmCheck != null) {
				_infoChgConfirmCheck.Dispose ();
				_infoChgConfirmCheck = null;
			}


			if (_infoChgMyAccountLink != null) {
				_infoChgMyAccountLink.Dispose ();
				_infoChgMyAccountLink = null;
			}

			if (_infoChgPage != null) {
				_infoChgPage.Dispose ();
				_infoChgPage = null;
			}

			if (_instructionPage != null) {
				_instructionPage.Dispose ();
				_instructionPage = null;
			}

			if (_lastErrorPage != null) {
				_lastErrorPage.Dispose ();
				_lastErrorPage = null;
			}

			if (_netfileExclusionPage != null) {
				_netfileExclusionPage.Dispose ();
				_netfileExclusionPage = null;
			}

			if (_netfileExclusionRadioNO != null) {
				_netfileExclusionRadioNO.Dispose ();
				_netfileExclusionRadioNO = null;
			}

			if (_netfileExclusionRadioYes != null) {
				_netfileExclusionRadioYes.Dispose ();
				_netfileExclusionRadioYes = null;
			}

			if (_netfileExclusionText != null) {
				_netfileExclusionText.Dispose ();
				_netfileExclusionText = null;
			}

			// The window outlet is released like the views; the controller's own Window property
			// is not touched here.
			if (_netfileWizardWindow != null) {
				_netfileWizardWindow.Dispose ();
				_netfileWizardWindow = null;
			}

			if (_nextButton != null) {
				_nextButton.Dispose ();
				_nextButton = null;
			}

			if (_paymentPage != null) {
				_paymentPage.Dispose ();
				_paymentPage = null;
			}

			if (_paymentTextView != null) {
				_paymentTextView.Dispose ();
				_paymentTextView = null;
			}

			if (_printForGovernment != null) {
				_printForGovernment.Dispose ();
				_printForGovernment = null;
			}

			if (_printForRecords != null) {
				_printForRecords.Dispose ();
				_printForRecords = null;
			}

			if (_printInstView != null) {
				_printInstView.Dispose ();
				_printInstView = null;
			}

			if (_prmtBox1 != null) {
				_prmtBox1.Dispose ();
				_prmtBox1 = null;
			}

			if (_prmtBox2 != null) {
				_prmtBox2.Dispose ();
				_prmtBox2 = null;
			}

			if (_prmtBox3 != null) {
				_prmtBox3.Dispose ();
				_prmtBox3 = null;
			}

			if (_prmtBox4 != null) {
				_prmtBox4.Dispose ();
				_prmtBox4 = null;
			}

			if (_prmtBox5 != null) {
				_prmtBox5.Dispose ();
				_prmtBox5 = null;
			}

			if (_prmtMsg1 != null) {
				_prmtMsg1.Dispose ();
				_prmtMsg1 = null;
			}

			if (_prmtMsg2 != null) {
				_prmtMsg2.Dispose ();
				_prmtMsg2 = null;
			}

			if (_prmtMsg3 != null) {
				_prmtMsg3.Dispose ();
				_prmtMsg3 = null;
			}

			if (_prmtMsg4 != null) {
				_prmtMsg4.Dispose ();
				_prmtMsg4 = null;
			}

			if (_prmtMsg5 != null) {
				_prmtMsg5.Dispose ();
				_prmtMsg5 = null;
			}

			if (_prmtPage != null) {
				_prmtPage.Dispose ();
				_prmtPage = null;
			}

			if (_subtitleLbl != null) {
				_subtitleLbl.Dispose ();
				_subtitleLbl = null;
			}

			if (_taxSavingLink != null) {
				_taxSavingLink.Dispose ();
				_taxSavingLink = null;
			}

			if (_taxSavingPrtLink != null) {
				_taxSavingPrtLink.Dispose ();
				_taxSavingPrtLink = null;
			}

			if (_termCndCheck != null) {
				_termCndCheck.Dispose ();
				_termCndCheck = null;
			}

			if (_termCndLabel != null) {
				_termCndLabel.Dispose ();
				_termCndLabel = null;
			}

			if (_termCndLink != null) {
				_termCndLink.Dispose ();
				_termCndLink = null;
			}

			if (_termCndPage != null) {
				_termCndPage.Dispose ();
				_termCndPage = null;
			}

			if (_termCondAckCheck != null) {
				_termCondAckCheck.Dispose ();
				_termCondAckCheck = null;
			}

			if (_TermCondLinkBnt != null) {
				_TermCondLinkBnt.Dispose ();
				_TermCondLinkBnt = null;
			}

			if (_transDDbox != null) {
				_transDDbox.Dispose ();
				_transDDbox = null;
			}

			if (_transDDlink != null) {
				_transDDlink.Dispose ();
				_transDDlink = null;
			}

			if (_transOptionPage != null) {
				_transOptionPage.Dispose ();
				_transOptionPage = null;
			}

			if (_transOptionsBalanceBox != null) {
				_transOptionsBalanceBox.Dispose ();
				_transOptionsBalanceBox = null;
			}

			if (_transOptionsPayCheck != null) {
				_transOptionsPayCheck.Dispose ();
				_transOptionsPayCheck = null;
			}

			if (_transOptRadioGenAndTrsm != null) {
				_transOptRadioGenAndTrsm.Dispose ();
				_transOptRadioGenAndTrsm = null;
			}

			if (_transOptRadioGenOnly != null) {
				_transOptRadioGenOnly.Dispose ();
				_transOptRadioGenOnly = null;
			}

			if (_wizardTitle != null) {
				_wizardTitle.Dispose ();
				_wizardTitle = null;
			}

			// The header box is released last, after the outlets listed in alphabetical order.
			if (_titleBox != null) {
				_titleBox.Dispose ();
				_titleBox = null;
			}
		}
    }
}
