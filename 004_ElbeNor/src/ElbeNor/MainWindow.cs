/*
 * Runs the application's two windows: the start window, which is this NSWindow, and the
 * _ZenleRexEditor window, which shows one tax return at a time as four T1 pages, federal and
 * provincial form tab groups, T slip pages and a summary. AwakeFromNib wires the explorers and
 * engine events, works out the form size from screen density and loads the button art. After that,
 * the new, open, recent, save, link and wizard actions create or change returns through
 * TaxApplication and TaxReturnsMgr, then rebuild the editor through CreateReturnUI. Every data
 * read and write goes through _taxMgrProcessor, the engine manager TaxApplication currently holds,
 * and the code calls Activate(sin) to move between returns before touching them. Helper dialogs
 * run modally with _parentWindow set to their window, so messages raised meanwhile attach to them
 * through CurrentWindow. A stored attempts counter limits how many saves may create a new file or
 * carry a changed SIN.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.Data;

using MonoMac.Foundation;
using MonoMac.AppKit;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Net.Http;
using ZenleRex;
using TaxEngine = ZenleRex.TaxEngine2014;

namespace ElbeNor
{
    /// <summary>
    /// Registered under the name MainWindow so the XIB can create this class. The same object is
    /// also the ITaxReturnsMgr and IFormLinkDriver that the engine and the form links call back
    /// into.
    /// </summary>
    [Register("MainWindow")]
    public class MainWindow : NSWindow, ITaxReturnsMgr, IFormLinkDriver
    {
        /// <summary>
        /// Path of the CoreGraphics framework binary, used by the DllImport of CGDisplayScreenSize
        /// below.
        /// </summary>
        public const string CoreGraphicsLibrary = "/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics";
        #region Variables    
		/// <summary>
		/// Name of this assembly. Every embedded image is looked up as this name, a dot, and the
		/// resource file name.
		/// </summary>
		public static string assemblyName =  Assembly.GetExecutingAssembly ().GetName ().Name;

        /// <summary>
        /// Created in AwakeFromNib with this window and set as the editor window's delegate.
        /// </summary>
        private MainWindowDelegate _delegate;

        /// <summary>
        /// Left-panel tree of open returns. Its SelectionChanged event leads to SelectReturn, and
        /// CloseCurrent and NewReturn ask it for the return count and select its first entry.
        /// </summary>
        private TaxExplorer _taxFileExplorer;
        /// <summary>
        /// Left-panel tree of forms and T slips. CreateReturnUI clears and refills it for each
        /// return, and its SelectionChanged event switches tabs in FormsSelectionChanged.
        /// </summary>
        private FormsExplorer _taxFormsExplorer;
        /// <summary>
        /// Calculation processor of the current return. It is replaced whenever a return is opened,
        /// selected, created or rebuilt, and it is handed to the print helper before printing or
        /// filing.
        /// </summary>
        private TaxEngine.TaxProcessor _taxProcessor;

        /// <summary>
        /// Set in AwakeFromNib to 8.5 times _ppi, e.g. 816 at 96 pixels per inch. Every T1 page,
        /// form set and T slip page is built at this width.
        /// </summary>
        private int _width;	// width of forms
        /// <summary>
        /// Set to 11 times _ppi, e.g. 1056 at 96 pixels per inch.
        /// </summary>
        private int _height;	// height of forms
        /// <summary>
        /// Set to true by SaveReturn after an in-place save that carried a SIN change.
        /// </summary>
        private bool _sinChangeSaved;
        /// <summary>
        /// Install directory followed by the forms folder. Layout file names are appended to it
        /// directly, with no separator added in between.
        /// </summary>
        private string _formsPath;   // Folder of the form layouts
        /// <summary>
        /// Created on first use by NewReturn or StartWizard and reused afterwards, with SetTheme
        /// called on each reuse.
        /// </summary>
        private WizardController _wizardController;
        /// <summary>
        /// Engine id of the active return. NewReturn keeps the previous value so that a cancelled
        /// wizard can restore it.
        /// </summary>
        private int _currentReturnId;  // Id of the return in the engine manager
        /// <summary>
        /// Forms of the return's province, chosen by CreateProvTabGroup. It is disposed and set to
        /// null when the last return closes.
        /// </summary>
        private ZenleRex.Forms.ZenleRexProvForms _provinceForms;
        /// <summary>
        /// Federal schedules built in CreateFedSchedulesTabGroup. It is disposed and set to null
        /// together with the provincial forms.
        /// </summary>
        private ZenleRex.Forms.ZenleRexForms _federalForms;
        /// <summary>
        /// Last additional-information window opened for the T1AdditionalInputManager events.
        /// </summary>
        private AdditionInfo _additionalInfo;

        /// <summary>
        /// Saves left that may create a file or carry a SIN change. AwakeFromNib reads it from
        /// storage, defaulting to kMaxAttempts, and SaveReturnAs and SaveReturn lower it and store
        /// it again. At zero or below, Save As, new returns and SIN-changing saves are refused.
        /// </summary>
        private int _attempts;
		/// <summary>
		/// Tab group manager of the federal schedules. AddTaxForm and FormsSelectionChanged use it
		/// to go to a federal form by name.
		/// </summary>
		private TabGroupManager _federalS;		// Federal schedules
        /// <summary>
        /// Tab group manager of the provincial forms, rebuilt by CreateProvTabGroup for each
        /// return.
        /// </summary>
        private TabGroupManager _provincial;		// Provincial Forms
        /// <summary>
        /// Paths of returns saved or opened in this session. SaveReturnAs adds to it, CloseCurrent
        /// removes the closed return's path, and open and new pass it through TaxReturnsMgr and
        /// take it back.
        /// </summary>
        private StringCollection _loadedFiles;
        /// <summary>
        /// File name handed to TaxReturnsMgr.NewReturn and read back from it afterwards.
        /// </summary>
        private string _newFileName;

        /// <summary>
        /// Storage property that turns the update check off when it holds "0". A missing property
        /// leaves the check on.
        /// </summary>
        private const string kCheckVerUpdatesKey = "CheckVerUpdates";
        /// <summary>
        /// Address fetched by CheckReleaseVersion.
        /// </summary>
        private const string kCheckVerUpdatesUrl = "http://updates.example/ver15/CheckVerUpdatesMC.txt";
        /// <summary>
        /// Starting and fallback value of _attempts. It is also the number shown in the
        /// no-more-attempts messages.
        /// </summary>
        private const int kMaxAttempts = 20;

        /// <summary>
        /// Window of the helper dialog shown modally at the moment, or null. CurrentWindow gives it
        /// first so that messages appear over it, and each place that sets it clears it again in a
        /// finally block.
        /// </summary>
        private NSWindow _parentWindow;

        /// <summary>
        /// When true, netfiling, printing and T1135 filing show the demo message and return, and
        /// the certified image is not loaded at start.
        /// </summary>
        private bool _trial;
        /// <summary>
        /// Set to true by PassGetOKClicked and to false by PassGetCancelClicked. GetPassword
        /// returns it, so true means the sheet was closed with OK.
        /// </summary>
        private bool _cancelClicked;
        /// <summary>
        /// Empty while the current return has no file yet. SaveReturn then goes to SaveReturnAs,
        /// and LinkReturn, UnLinkReturn and NewReturn empty it so that the next save asks for a
        /// file.
        /// </summary>
        private string _fileName = string.Empty;   // File name of curent return
        /// <summary>
        /// Pixels per inch of the main screen. It stays 96 until AwakeFromNib measures the display.
        /// </summary>
        private float _ppi = 96f;
        /// <summary>
        /// btn_1 to btn_4 hold the paths behind the four recent-return buttons.
        /// UpdateLastReturnOpenedMenu fills them and OpenRecentReturn(int) reads them; an empty
        /// path opens nothing.
        /// </summary>
        private string btn_1 = string.Empty;
        private string btn_2 = string.Empty;
        private string btn_3 = string.Empty;
        private string btn_4 = string.Empty;

        /// <summary>
        /// CoreGraphics call that gives the physical size of a display in millimetres. AwakeFromNib
        /// divides the pixel width by it to get density.
        /// </summary>
        [DllImport(CoreGraphicsLibrary, EntryPoint = "CGDisplayScreenSize")]
        private static extern SizeF CGDisplayScreenSize(uint display);
        #endregion
      
        #region Constructors

        // Called when created from unmanaged code
        public MainWindow(IntPtr handle) : base(handle)
        {
            // Both constructors share Initialize, which does nothing. Outlets are not connected
            // yet at construction, so all real setup waits for AwakeFromNib.
            Initialize();
        }
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public MainWindow(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
        }
        
        #endregion
        
        #region UI initialisation and load functions
        /// <summary>
        /// Shows About panel and sets build information
        /// </summary>
        public void ShowAboutPanel()
        {
            // Fills the build date and version labels each time, before the panel is shown.
            _buildDate.StringValue = ZenleRex.Graphics.TaxFormMacAppStrings.BuildDate;

            _softwareVersion.StringValue = ZenleRex.Graphics.TaxFormMacAppStrings.xmlVersion;
            // The about panel is attached as a sheet to whichever window CurrentWindow gives.
            NSApplication.SharedApplication.BeginSheet(_aboutPanel, CurrentWindow);
			// Blocks here in a modal loop until CloseAboutBox calls StopModal.
			int ret = NSApplication.SharedApplication.RunModalForWindow(_aboutPanel);

		}

		/// <summary>
		/// Initialize app after loading UI from XIB file
		/// </summary>
        public override void AwakeFromNib ()
        {
            // Any exception in this setup ends in the outer catch, which writes the message and
            // stack trace to a crash file instead of showing them.
            try
            {
                base.AwakeFromNib();
                // The explorers wrap the two outline views from the XIB, so they can be made only
                // here, once the outlets are connected.
                _taxFileExplorer = new TaxExplorer(taxExplorerRetTreeView);
                _taxFormsExplorer = new FormsExplorer(taxExplorerFormsTree);
                // Selecting a return or a form in the left panel goes to TaxSelectionChanged or
                // FormsSelectionChanged.
                _taxFileExplorer.SelectionChanged += TaxSelectionChanged;
                _taxFormsExplorer.SelectionChanged += FormsSelectionChanged;
                // Errors raised through the engine's static ProcessError event are shown through
                // the three-argument DisplayError.
                TaxEngine.TaxApplication.ProcessError += ProcessError;
                // Closing either the start window or the editor window terminates the application.
                WillClose += MainFormClosing;
                _ZenleRexEditor.WillClose += EditorFormClosing;

                _delegate = new MainWindowDelegate(this);
                _ZenleRexEditor.Delegate = _delegate;

                // Resolution of the main screen
                NSScreen screen = NSScreen.MainScreen;
                // The screen's device description gives the size in points under NSDeviceSize and
                // the display number under NSScreenNumber.
                NSDictionary description = screen.DeviceDescription;
                NSObject value = description.ObjectForKey((NSString)"NSDeviceSize");
                SizeF size = ((NSValue)value).SizeFValue;
                value = description.ObjectForKey((NSString)"NSScreenNumber");
                // The display number is read as a pointer value and narrowed to the uint display
                // id that CGDisplayScreenSize takes.
                uint displayId = (uint)((NSValue)value).PointerValue.ToInt32();
                SizeF screenSize = SizeF.Empty;	// off a Mac the framework is absent: the default resolution applies
                try { screenSize = CGDisplayScreenSize(displayId); } catch (DllNotFoundException) { }
                // Pixels per inch from pixels over millimetres: e.g. 1440 pixels across a 286 mm
                // display gives 1440 / 286 * 25.4, about 127.9, which falls in range and is kept.
                _ppi = size.Width / screenSize.Width * 25.4f;
                // Densities below 72 or above 140 fall back to 96. A zero physical width with a
                // nonzero pixel width makes the quotient infinite, so that case gets 96 as well.
                if (_ppi < 72f)
                    _ppi = 96f;
                else if (_ppi > 140f)
                    _ppi = 96f;

				// A letter page of 8.5 by 11 inches, truncated to whole pixels: 816 by 1056 at 96
				// pixels per inch, 1087 by 1406 at about 127.9.
				_width = (int)(8.5 * _ppi);            // width of forms
				_height = (int)(11 * _ppi);            // height of forms

                // A stored zoom replaces the scale of every form component. A missing property or
                // one that does not parse as an integer keeps the current scale.
                string prop = TaxEngine.ApplicationStorage.GetProperty(ZenleRex.Graphics.TaxFormMacAppStrings.Zoom);
                if (!string.IsNullOrEmpty(prop))
                {
                    int zoom = 100;
                    if (int.TryParse(prop, out zoom))
                        ZenleRex.Graphics.TaxFormComponent.ScaleFactor = zoom;
                }
                _formsPath = TaxEngine.ApplicationStorage.InstallDir + ZenleRex.Graphics.TaxFormMacAppStrings.FormsFolder;

                // The T slip number list starts empty; ShowTslip fills it when a slip form is
                // first shown.
                _tslipIdList.RemoveAllItems();
                // The default is set first, so a missing property leaves 20, and a stored value
                // that does not parse also falls back to 20. A parsed value is used as it is, even
                // zero or negative.
                _attempts = kMaxAttempts;
                prop = TaxEngine.ApplicationStorage.GetProperty(ZenleRex.Graphics.TaxFormMacAppStrings.Attempts);
                if (!string.IsNullOrEmpty(prop))
                {
                    if (!int.TryParse(prop, out _attempts))
                        _attempts = kMaxAttempts;
                }
                // Subscribes to the engine's form-link event and the two additional-input events.
                InitializeEventHandling();

                try
                {
					// If any image or button title fails to load, the application's run loop is
					// stopped.
					LoadMainWindowButtonImages();
			        LoadProgramNavigationTutorialImages();
	                LoadMainWindowAboutBoxImage();
                }
                catch (Exception)
                {
                    NSApplication.SharedApplication.Stop(this);
                }
                // The page refresh option is set before any form page is built.
                InitFormsRefresh();

                try
                {
                    // The update check starts on a separate task unless the stored property is
                    // "0"; any failure while starting it is ignored.
                    string check = TaxEngine.ApplicationStorage.GetProperty(kCheckVerUpdatesKey);
                    if (check == null || !check.Equals("0"))
                    {
                        // The task only starts the async method, so it completes when that method
                        // reaches its first await, not when the download ends.
                        Task task = new Task(CheckReleaseVersion);
                        task.Start();
                    }
				} catch (Exception)
				{ }
            }
            catch (Exception e)
            {
                // Message and stack trace are written as plain text; nothing is shown to the user.
                string s = e.Message + " Stack:\n";
                s += e.StackTrace;
                DateTime now = DateTime.Now;
                // The crash file goes to the Personal folder, named from day, hour, minute and
                // second without padding, e.g. the 5th at 14:03:09 gives
                // ApplicationCrash51439.txt.
                string crashPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar +
                    "ApplicationCrash" + now.Day + now.Hour + now.Minute + now.Second + ".txt";
                StreamWriter sw = File.CreateText(crashPath);
                sw.Write(s);
                sw.Close();
            }
		}

        /// <summary>
        /// Reads the release information of the software from the update server
        /// </summary>
        private static async void CheckReleaseVersion()
        {
            // Every failure, network or otherwise, is swallowed, so a missing connection never
            // reaches the user.
            try
            {
                HttpClient client = new HttpClient();
                HttpResponseMessage response = await client.GetAsync(kCheckVerUpdatesUrl);
                HttpContent content = response.Content;
                string rsp = await content.ReadAsStringAsync();
            }
            catch (Exception)
            { }
        }
        #endregion
        
        #region Private functions

        /// <summary>
        /// Gets the parent window
        /// </summary>
        /// <value>The parent window.</value>
        private NSWindow CurrentWindow
        {
            get
            {
                // Gives the window that sheets and messages attach to: the helper window in
                // _parentWindow when one is up, else the editor when it is visible, else this
                // start window.
                if (_parentWindow != null)
                    return _parentWindow;
                else if (_ZenleRexEditor.IsVisible)
                    return _ZenleRexEditor;
                else
                    return this;
            }
        }

        /// <summary>
        /// Converts Image from stream to NSImage 
        /// </summary>
        /// <returns>The N image.</returns>
        /// <param name="st">Stream.</param>
        /// <param name="size">Size.</param>
        private NSImage ConvertStreamToNSImage(Stream st, SizeF size)
        {
            // The display size is set to the requested size whatever the pixel size of the
            // resource, so each button gets art of a fixed size.
            NSImage image = NSImage.FromStream(st);
            image.Size = size;
            return image;
        }

        /// <summary>
        /// Closes the about box.
        /// </summary>
        /// <param name="sender">sender object.</param>
		[Action("CloseAboutBox:")]
        void CloseAboutBox(NSObject sender)
        {
            // StopModal ends the modal loop started in ShowAboutPanel; only then is the sheet
            // ended and the panel hidden.
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_aboutPanel);
            _aboutPanel.OrderOut(sender);
        }

        /// <summary>
        /// Sets the button title with the given colour and font size
        /// </summary>
        void SetTitleBarTheme(NSButton btn, string title, NSColor colFG, float sz)
        {
            // The title is centred, given the foreground colour and set in bold Arial of size sz,
            // each attribute over the whole length of the text.
            NSMutableParagraphStyle style = new NSMutableParagraphStyle();
            style.Alignment = NSTextAlignment.Center;
            NSMutableAttributedString attrtitle = new NSMutableAttributedString(title);
            int titleLength = title.Length;
            attrtitle.AddAttribute(NSAttributedString.ForegroundColorAttributeName,
                                   colFG, new NSRange(0, titleLength));
            attrtitle.AddAttribute(NSAttributedString.ParagraphStyleAttributeName,
                                   style, new NSRange(0, titleLength));
            try
            {
                // Weight 2 of the 0 to 15 scale. sz is the point size: 12 for toolbar buttons and
                // 20 for the large help buttons.
                NSFont font = NSFontManager.SharedFontManager.FontWithFamily("Arial",
                                                         NSFontTraitMask.Bold,
                                                         2,     // value of 0 - 15
                                                         sz);
                attrtitle.AddAttribute(NSAttributedString.FontAttributeName,
                                       font, new NSRange(0, titleLength));
            }
            catch (Exception)
            {
                // The failure is shown and then rethrown, so the image loaders in AwakeFromNib
                // stop the application.
                bool b = ShowMessage (string.Empty, "Study Tax Exception at SetTitleBarTheme in MainWindow.cs");
                throw;
            }
            btn.AttributedTitle = attrtitle;
        }

        /// <summary>
        /// Initialize custom event handling
        /// </summary>
        private void InitializeEventHandling()
        {
            // The engine raises ProcessChangeForm for links between forms; FormLink passes them to
            // FormLinkHandler with this window as driver.
            TaxEngine.TaxApplication.ProcessChangeForm += FormLink;
            // The additional-input manager asks for an information window through these two
            // events; each handler opens a new AdditionInfo over the editor.
            T1AdditionalInputManager.ProcessShowInfo += T1AdditionalInputManager_ProcessShowInfo;
            T1AdditionalInputManager.ProcessShowInfo2 += T1AdditionalInputManager_ProcessShowInfo2;
        }
        #endregion
       
        #region Functions to save /open tax returns
        /// <summary>
        /// Saves the current returns, if needed. Confirm save if any information has changed
        /// </summary>
        /// <returns>Result of operation</returns>
        public DialogResult ConfirmSave()
        {
            // Yes is the result when nothing needs saving, so callers such as StartNetfile and
            // PrintReturn treat an already saved return as ready to go on.
            DialogResult res = DialogResult.Yes;
			if (!_taxMgrProcessor.DataSaved)
            {
				// A first or last name of "-" returns Yes at once, without asking and without
				// saving.
				string fName = _taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderFirstName).ToString();
				string lName = _taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderLastName).ToString();
                if (fName.Equals("-") || lName.Equals("-"))
                    return res;
				// Three-way question: Cancel aborts the caller, No leaves the changes unsaved and
				// goes on, Yes saves first.
				res = Utilities.ShowMessage(CurrentWindow, TaxEngine.TaxEngineNLS.ErrorMessage(TaxEngine.MSGID.ERROR_RETURN_NOT_SAVED), "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Cancel)
                    return DialogResult.Cancel;
                else if (res == DialogResult.Yes)
                {
                    // With a file name the return is saved in place; without one Save As runs. If
                    // that panel is cancelled this method still returns Yes, which is why
                    // StartNetfile and PrintReturn check DataSaved again.
                    if ((_fileName != null) && (_fileName.Length > 0))
                        SaveReturn();
                    else
                        SaveAsReturn();
                }
            }
            return res;
        }

        /// <summary>
        /// Proposed name for Save As: first name, last name and .sti, with spaces then double
        /// dashes turned into underscores. E.g. "X Y" and "Z" give X_YZ.sti, and "-" and "-" give
        /// "--.sti", which becomes "_.sti".
        /// </summary>
        string BaseName
        {
            get
            {
				string fName = _taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderFirstName).ToString();
				string lName = _taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderLastName).ToString();
                // For linked returns the header's primary contributor name takes the place of the
                // last name.
                if (_taxMgrProcessor.IsLinkedReturns)
                {
                    // We link so we know the name of the main tax return
					lName = _taxMgrProcessor.GetString(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderPrimaryContributorName);
                }
                string bn = fName + lName + ".sti";
                bn = bn.Replace(" ", "_");
                bn = bn.Replace("--", "_");
                return bn;
            }
        }

        /// <summary>
        /// Saves the return under a new name.
        /// </summary>
        /// <param name="sender">sender object.</param>
        void SaveReturnAs(NSObject sender)
        {
            SaveReturnAs();
        }

        /// <summary>
        /// Saves the return under a new name.
        /// </summary>
        void SaveReturnAs()
        {
            // fName keeps the chosen path so that the error message in the catch can name it.
            string fName = string.Empty;
            try
            {
                // A floating save panel limited to the sti type, opening in the last save
                // directory when it still exists and proposing BaseName as the file name.
                NSSavePanel panel = NSSavePanel.SavePanel;
                panel.FloatingPanel = true;
                panel.AllowedFileTypes = new string[] { "sti" };

				string path = TaxEngine.ApplicationStorage.TaxFileSaveDir;
                try
                {
                    // A failure while setting the start directory is ignored and the panel opens
                    // in its default place.
                    if (path != null && Directory.Exists(path))
                    {
                        panel.DirectoryUrl = new NSUrl(path);
                    }
                }
                catch (Exception) { };
                panel.NameFieldStringValue = BaseName;
				// RunModal gives 1 for OK; any other result skips the whole save and leaves the
				// panel undisposed here.
				if (panel.RunModal() == 1)      // return if cancel was hit
                {
                    string sPath = panel.Url.Path;
                    if (sPath != null && sPath.Length > 0)
                    {
                        // The last four characters, upper-cased, are compared with STCO: e.g.
                        // /d/ret.stco is refused with an error and nothing is written.
                        string ext = sPath.Substring(sPath.Length - 4).ToUpper();
                        if (ext.Equals("STCO"))
                        {
                            DisplayError(this, "Double extention or extention STCO not allowed ", "Double extention or extention STCO not allowed ", TaxEngine.TaxEngineSeverity.ERROR);
                            panel.Dispose();
                            return;
                        }
                        // .sti is appended only when the path holds no .sti anywhere, e.g. /d/ret
                        // becomes /d/ret.sti while /d/ret.sti.old stays as it is.
                        if (sPath.IndexOf(".sti") == -1)
                        {
                            if (!sPath.EndsWith(".sti", StringComparison.Ordinal))
                                sPath += ".sti";
                        }
                        bool check = false;
                        // With no attempts left the save is refused with the localized limit
                        // message, before any file is touched.
                        if (_attempts <= 0)
                        {
                            string str1 = TaxEngine.TaxEngineNLS.ErrorMessage1(TaxEngine.MSGID.MSG_CHECK_ATTEMPTS,
                                                                                          Convert.ToString(kMaxAttempts));
                            // The localized text is moved into the slot DisplayError shows for the
                            // forms language: the French slot when forms are in French, the
                            // English one otherwise.
                            string str2 = string.Empty;
                            if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.FRENCH)
                            {
                                str2 = str1;
                                str1 = string.Empty;
                            }
                            DisplayError(this, str1, str2, TaxEngine.TaxEngineSeverity.ERROR);
                            panel.Dispose();
                            return;
                        }

                        // An existing file at the path is deleted, then a new SQLite file is made
                        // with the return's password and the return is written into it.
                        fName = sPath;
                        if (File.Exists(sPath))
                            File.Delete(sPath);
                        TaxEngine.SQLiteDbDriver dbDriver = new TaxEngine.SQLiteDbDriver(sPath, _taxMgrProcessor.Password);
                        dbDriver.CreateNewDb();
                        _taxMgrProcessor.SaveAsToDb(dbDriver);

                        // An attempt is spent when the return had no file before or its SIN
                        // changed, and a linked pair spends two: e.g. with 20 left, the first save
                        // of a linked pair stores 18.
                        if (string.IsNullOrEmpty(_fileName) || _taxProcessor.SinChanged)
                        {
                            --_attempts;
                            if (_taxMgrProcessor.IsLinkedReturns)
                            {
                                --_attempts;
                            }
							TaxEngine.ApplicationStorage.SetProperty(ZenleRex.Graphics.TaxFormMacAppStrings.Attempts, Convert.ToString(_attempts));
                            _taxProcessor.SinChanged = false;
                            check = true;
                        }

                        // From here on the return belongs to the new path, so later saves go in
                        // place through SaveReturn.
                        _fileName = sPath;

                        // The spouse return, when linked and found, is written into the same
                        // database file and its driver closed.
                        if (_taxMgrProcessor.IsLinkedReturns)
                        {
                            int id = _taxMgrProcessor.SpouseReturnId;
                            if ( id != -1)
                            {
                                TaxEngine.TaxEngineManager mgr = TaxEngine.TaxApplication.EngineForId(id);
                                mgr.SaveAsToDb(dbDriver);
                                mgr.CloseDriverDb();
                            }
                        }

                        // Save the return name in the app settings
                        if (_loadedFiles == null)
                        {
                            _loadedFiles = new StringCollection();
                        }
                        // The path is remembered for this session, and its folder, everything
                        // before the last separator, becomes the next start directory: e.g.
                        // /d/ret.sti gives /d.
                        _loadedFiles.Add(_fileName);
                        TaxEngine.ApplicationStorage.TaxFileSaveDir = _fileName.Substring(0, _fileName.LastIndexOf(Path.DirectorySeparatorChar));

                        string fnam = _taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderFirstName).ToString();
                        string lnam = _taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderLastName).ToString();

                        // The title shows the year, the first-last name pair and the new path.
                        _ZenleRexEditor.Title = "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST + " - " + fnam + "-" + lnam + " - " + _fileName;
                        // The path is also added to the engine's file history, which feeds the
                        // recent-return list.
                        _taxMgrProcessor.AddFileToHistory(_fileName);
                        // When an attempt was spent, the number left is shown as information in
                        // the forms language.
                        if (check)
                        {
                            // Update the number of attempts left
                            int attempt = 0;
                            attempt = _attempts;
                            string s1 = TaxEngine.TaxEngineNLS.ErrorMessage1(TaxEngine.MSGID.MSG_ATTEMPTS,
                                                                                      Convert.ToString(attempt));
                            string s2 = string.Empty;
							if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.FRENCH)
                            {
                                s2 = s1;
                                s1 = string.Empty;
                            }
                            DisplayError(this, s1, s2, TaxEngine.TaxEngineSeverity.INFO);
                        }
					}
                    panel.Dispose();
				}
            }
            catch (Exception ex)
            {
                // Any failure shows the path, the exception message, the version and the build
                // date, with the same text in both language slots.
                DisplayError(this, "An error occured while saving the file : " + fName + "\n" +
                                                    ex.Message + "\nVersion : " + TaxEngine.TaxFormProcessor.CurrentVersion + "(" +
                                                    TaxEngine.TaxFormProcessor.BuildDate + " - " +
                                                    Environment.Version,
                          "An error occured while saving the file : " + fName + "\n" +
                                                            ex.Message + "\nVersion : " + TaxEngine.TaxFormProcessor.CurrentVersion + "(" +
                                                            TaxEngine.TaxFormProcessor.BuildDate + " - " +
                                                            Environment.Version,
                          TaxEngine.TaxEngineSeverity.ERROR);
            }
        }

        /// <summary>
        /// Opens the return.
        /// </summary>
        public void OpenReturn()
        {
            
            // A floating open panel for a single sti file, hidden when the application
            // deactivates.
            NSOpenPanel panel = NSOpenPanel.OpenPanel;
            panel.FloatingPanel = true;
            panel.AllowedFileTypes = new string[] { "sti" };
            panel.AllowsMultipleSelection = false;
            panel.HidesOnDeactivate = true;
            // The picked path stays apart from _fileName, which OpenReturn(string) sets only
            // once the file is open: a cancel or a failed open keeps the current return's file.
            string fileName = string.Empty;
            // RunModal gives 1 for OK; on Cancel fileName stays empty and nothing below runs.
            if (panel.RunModal() == 1)     // return if cancel was hit
            {
                fileName = panel.Url.Path;
                panel.CanHide = true;
            }
            if ((fileName.Length > 0))
            {
                try
                {
                    // The busy spinner runs while the file loads and is stopped in finally, even
                    // when opening throws.
                    SetCursor(true);
                    // On success the start window hides, the editor shows and the application
                    // delegate switches its menus to the open-return state; a false result changes
                    // nothing.
                    if (OpenReturn(fileName))
                    {
                        IsVisible = false;
                        _ZenleRexEditor.IsVisible = true;

                        AppDelegate del = NSApplication.SharedApplication.WeakDelegate as AppDelegate;
                        if (del != null)
                        {
                            del.ReturnOpen();
                        }
                    }
                }
                catch (Exception ex)
                {
                    DisplayError(this, "An error occured while opening the file :\n" +
                                                        ex.Message + "\nVersion : " + TaxEngine.TaxFormProcessor.CurrentVersion + "(" +
						                                TaxEngine.TaxFormProcessor.BuildDate + " - " +
                                                        Environment.Version,
                              "An error occured while opening the file :\n" +
                                                                ex.Message + "\nVersion : " + TaxEngine.TaxFormProcessor.CurrentVersion + "(" +
						                                        TaxEngine.TaxFormProcessor.BuildDate + " - " +
                                                                Environment.Version,
                              TaxEngine.TaxEngineSeverity.ERROR);
                }
                finally
                {
                    SetCursor(false);
                }
            }
        }

        /// <summary>
        /// Opens the return.
        /// </summary>
        /// <returns><c>true</c>, if return was opened, <c>false</c> otherwise.</returns>
        /// <param name="filePath">File path.</param>
        public bool OpenReturn(string filePath)
        {
            // TaxReturnsMgr gets a copy of this window's return state and opens the file. Only on
            // success is its updated state copied back, so a failed open leaves every field as it
            // was.
            ZenleRex.TaxReturnsMgr returnMgr = new ZenleRex.TaxReturnsMgr(this);
            returnMgr.CurrentReturnId = _currentReturnId;
            returnMgr.taxProcessor = _taxProcessor;
            returnMgr.FileName = filePath;
            returnMgr.LoadedFiles = _loadedFiles;
            if (returnMgr.OpenFile(filePath) == false)
                return false;
            _currentReturnId = returnMgr.CurrentReturnId;
            _taxProcessor = returnMgr.taxProcessor;
            filePath = returnMgr.FileName;
            _loadedFiles = returnMgr.LoadedFiles;
            _fileName = returnMgr.FileName;
            return true;
        }

        /// <summary>
        /// Import Button Clicked, Do import from last year's return
        /// </summary>
        /// <param name="sender"></param>
        [Action("ImportBnt:")]
        void ImportReturn(NSObject sender)
        {
            // Import starts the new-return wizard with ImportReturn run before it is shown.
            NewReturn(true);
        }

        /// <summary>
        /// Handles when a tax return has been selected in the Tax Returns panel
        /// </summary>
        /// <param name="taxReturn">Tax return.</param>
        private void SelectReturn(TaxPayer taxReturn)
        {
            // A missing return, or one without a processor, is ignored.
            if (taxReturn == null || taxReturn.Processor == null)
            {
                return;
            }
            _taxProcessor = taxReturn.Processor;
            // Activate by SIN makes this return the engine's current one, and the id it gives
            // becomes _currentReturnId.
            _currentReturnId = _taxMgrProcessor.Activate(taxReturn.SIN);
            try
            {
                SetCursor(true);
                // The whole editor is rebuilt for the return, the last T slip is shown again, and
                // the first T1 page is selected.
                CreateReturnUI();
				RefreshTslipForm();
                _mainTabGroup.Select(_t1TabView);
                NSTabViewItem t1tab = _t1GeneralTabGroup.Items[0];
                if (t1tab != null)
                    _t1GeneralTabGroup.Select(t1tab);
                // The file name comes from the engine for this return's name, then the title is
                // rebuilt with it.
                _fileName = _taxMgrProcessor.FileName(_taxMgrProcessor.ReturnName);
                SetTitle();
            } finally {
                SetCursor(false);
            }
        }

        /// <summary>
        /// Select Return By Id
        /// </summary>
        /// <param name="sin"></param>
        /// <param name="taxProc"></param>
        private void SelectReturn(int sin, TaxEngine.TaxProcessor taxProc)
        {   
			// Rebuilds the editor like the other overload but without the T slip refresh, tab
			// selection, file name or title.
			_taxProcessor = taxProc;
            _currentReturnId = _taxMgrProcessor.Activate(sin);
            CreateReturnUI();
        }

        /// <summary>
        /// Applies the theme colour to the editor window
        /// </summary>
        private void UpdateTitleBarThemes()
        {
			try {
                // Any failure to set the theme colour is shown as a message, not thrown.
                _ZenleRexEditor.BackgroundColor = Utilities.ThemeColor;
			} catch (Exception e) {
                bool b = ShowMessage (string.Empty, "Exception at updating theme in MailWindow - " + e.Message);
			}
         }

        public void CloseReturn()
        {
            bool b = CloseCurrent();
        }

        /// <summary>
        /// Closes the current tax return
        /// </summary>
        /// <returns><c>true</c>, if current was closed, <c>false</c> otherwise.</returns>
        public bool CloseCurrent()
        {
            // A Cancel in the save question aborts the close; No and Yes both go on to close the
            // return.
            if (ConfirmSave() == DialogResult.Cancel)
                return false;
            try
            {
                SetCursor(true);
                int sin = _taxMgrProcessor.SIN;
                // For linked returns the spouse's processor, found by the linked id in the header,
                // is deactivated as well.
                if (_taxMgrProcessor.IsLinkedReturns)
                {
                    int spouseSin = _taxMgrProcessor.GetInt(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderLinkedReturnId);
                    TaxPayer tp = _taxFileExplorer.TPforSIN(spouseSin);
                    TaxEngine.TaxProcessor proc = tp.Processor;
                    if (proc != null)
                        proc.Deactivate();
                }
                // The engine return is closed and its processor deactivated before it leaves the
                // explorer, and its path leaves _loadedFiles.
                _taxMgrProcessor.Close();
                _taxProcessor.Deactivate();
                _taxFileExplorer.RemoveReturn(sin);
                if (_loadedFiles != null && _loadedFiles.Contains(_fileName))
                {
                    _loadedFiles.Remove(_fileName);
                }

                // With no return left, the editor hides, the start window comes back with the
                // plain title, both form sets are disposed and the menus return to the no-return
                // state. Otherwise the first return in the explorer is selected.
                if (_taxMgrProcessor.NumberOfReturns() == 0 || TaxFileExplorer.ReturnsCount == 0)
                {
                    _ZenleRexEditor.IsVisible = false;
                    this.IsVisible = true;
                    this.Title = "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST;

                    _fileName = string.Empty;
                    if (_federalForms != null)
                    {
                        _federalForms.Dispose();
                    }
                    _federalForms = null;
                    if (_provinceForms != null)
                    {
                        _provinceForms.Dispose();
                    }
                    _provinceForms = null;
                    AppDelegate del = NSApplication.SharedApplication.WeakDelegate as AppDelegate;
                    if (del != null)
                    {
                        del.MenuNoReturns();
                    }
                }
                else
                {
                    TaxFileExplorer.Select(0);
                }
            } finally {
                SetCursor(false);
            }
            return true;
        }

        /// <summary>
        /// Do the closing of the forms and return
        /// </summary>
        /// <returns><c>true</c>, if exit was done, <c>false</c> otherwise.</returns>
        public bool DoExit()
        {
            // Closes returns one at a time until none is left. Each CloseCurrent removes one, so
            // the loop ends unless the user cancels a save question, which stops the exit with
            // false.
            while (TaxFileExplorer != null && TaxFileExplorer.ReturnsCount > 0)
            {
                if (CloseCurrent() == false)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the return under a new name.
        /// </summary>
        public void SaveAsReturn()
        {
            SaveReturnAs();
        }

        /// <summary>
        /// Zoom the file editor.
        /// </summary>
        /// <param name="factor">Zoom factor.</param>
        public void Zoom(int factor)
        {
            // The scale applies to every form component, pages are told to refresh, and the factor
            // is stored so that AwakeFromNib applies it again on the next start.
            ZenleRex.Graphics.TaxFormComponent.ScaleFactor = factor;
            ZenleRex.Graphics.TaxFormScrollableCanves.NeedsRefresh();
            TaxEngine.ApplicationStorage.SetProperty(ZenleRex.Graphics.TaxFormMacAppStrings.Zoom, Convert.ToString(factor));
        }
        #endregion

        #region Create provincial tab group and federal tab group
        protected void CreateProvTabGroup()
        {
			// Builds the provincial tab group and form set from the province in the header. The
			// French spellings of BC, NL, PEI, NS, NB and NT use the same class as their English
			// spelling.
			string prov = _taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderTaxClientProvince).ToString();
            _provincial = new TabGroupManager(_provincialTabGroup, _taxFormsExplorer, false);
            ZenleRex.Forms.ZenleRexProvForms provForms = null;
            if (prov != null)
            {
				switch(prov)
				{
					case ZenleRex.Graphics.TaxFormMacAppStrings.ON:
						provForms = new ZenleRex.Forms.ZenleRexOnForms(_taxMgrProcessor, _provincial, _width, _height);
						break;
					case ZenleRex.Graphics.TaxFormMacAppStrings.AB:
						provForms = new ZenleRex.Forms.ZenleRexABForms(_taxMgrProcessor, _provincial, _width, _height);
						break;
					case ZenleRex.Graphics.TaxFormMacAppStrings.BC:
					case ZenleRex.Graphics.TaxFormMacAppStrings.BCFr:
						provForms = new ZenleRex.Forms.ZenleRexBCForms(_taxMgrProcessor, _provincial, _width, _height);
						break;
					case ZenleRex.Graphics.TaxFormMacAppStrings.NL:
					case ZenleRex.Graphics.TaxFormMacAppStrings.NLFr:
						provForms = new ZenleRex.Forms.ZenleRexNLForms(_taxMgrProcessor, _provincial, _width, _height);
						break;
					case ZenleRex.Graphics.TaxFormMacAppStrings.PEI:
					case ZenleRex.Graphics.TaxFormMacAppStrings.PEIFr:
						provForms = new ZenleRex.Forms.ZenleRexPEIForms(_taxMgrProcessor, _provincial, _width, _height);
						break;
					case ZenleRex.Graphics.TaxFormMacAppStrings.NS:
					case ZenleRex.Graphics.TaxFormMacAppStrings.NSFr:
						provForms = new ZenleRex.Forms.ZenleRexNSForms(_taxMgrProcessor, _provincial, _width, _height);
						break;
					case ZenleRex.Graphics.TaxFormMacAppStrings.NB:
					case ZenleRex.Graphics.TaxFormMacAppStrings.NBFr:
						provForms = new ZenleRex.Forms.ZenleRexNBForms(_taxMgrProcessor, _provincial, _width, _height);
						break;
					case ZenleRex.Graphics.TaxFormMacAppStrings.QC:
						provForms = new ZenleRex.Forms.ZenleRexQCForms(_taxMgrProcessor, _provincial, _width, _height);
						break;
					case ZenleRex.Graphics.TaxFormMacAppStrings.MB:
						provForms = new ZenleRex.Forms.ZenleRexMBForms(_taxMgrProcessor, _provincial, _width, _height);
						break;
					case ZenleRex.Graphics.TaxFormMacAppStrings.SK:
						provForms = new ZenleRex.Forms.ZenleRexSKForms(_taxMgrProcessor, _provincial, _width, _height);
						break;
					case ZenleRex.Graphics.TaxFormMacAppStrings.NT:
					case ZenleRex.Graphics.TaxFormMacAppStrings.NTFr:
						provForms = new ZenleRex.Forms.ZenleRexNWTForms(_taxMgrProcessor, _provincial, _width, _height);
						break;
					case ZenleRex.Graphics.TaxFormMacAppStrings.YT:
						provForms = new ZenleRex.Forms.ZenleRexYTForms(_taxMgrProcessor, _provincial, _width, _height);
						break;
					case ZenleRex.Graphics.TaxFormMacAppStrings.NU:
						provForms = new ZenleRex.Forms.ZenleRexNUForms(_taxMgrProcessor, _provincial, _width, _height);
						break;
				}
			}
            if (provForms == null)
            {
                // An unmatched value that starts with QC and ends with -R still gets the Quebec
                // forms; any other value shows the install error.
                if (prov.StartsWith("QC") && prov.EndsWith("-R"))
                    provForms = new ZenleRex.Forms.ZenleRexQCForms(_taxMgrProcessor, _provincial, _width, _height);  
                else
                    DisplayError(this, "Program cannot be installed for province = " + prov + ". Contact Examplesoft at 1-800-555-0100.",
                        "Impossible d'installer le programme, province = " + prov + ". Communiquez avec Examplesoft au 1-800-555-0100.",
                        TaxEngine.TaxEngineSeverity.ERROR);
            }
            // When no set was built, _provinceForms keeps the set of an earlier return, if any,
            // and that set is initialized and added again.
            if (provForms != null)
                _provinceForms = provForms;
            if (_provinceForms != null)
            {
                _provinceForms.InitForms();
                _provinceForms.AddForms();
            }
        }

        /// <summary>
        /// Creates the feds schedules tab group.
        /// </summary>
        protected void CreateFedSchedulesTabGroup()
        {
            // The federal schedules get their own tab group manager over the federal tab view.
            _federalS = new TabGroupManager(_federalFormsTabGroup, _taxFormsExplorer, true);
            _federalForms = new ZenleRex.Forms.ZenleRexFedForms(_taxMgrProcessor, _federalS, _width, _height);
            _federalForms.InitForms();
            ZenleRex.Forms.ZenleRexForm[] forms = _federalForms.AllForms;
            // The first four federal forms are marked loaded and listed in the explorer before
            // AddForms runs. AllForms must hold at least four entries; null ones among them are
            // skipped.
            for (int i = 0; i < 4; i++)
            {
                if (forms[i] != null)
                {
                    forms[i].loaded = true;
                    _taxFormsExplorer.AddFedForm(forms[i].name, forms[i].ShortDesc);
                }
            }
            _federalForms.AddForms();
            // The provincial set then takes over some federal forms, so CreateProvTabGroup must
            // have run first.
            if (_provinceForms != null)
            {
                _provinceForms.ReplaceFedForms(_federalForms);
            }
        }
        #endregion


        /// <summary>
        /// Report any errors to the user in the language being used (note that both are supplied)
        /// </summary>
        /// <param name="sender">Sender of the error</param>
        /// <param name="msgE">English error message</param>
        /// <param name="msgF">French error message</param>
        /// <param name="sev">Severity (used for the icon)</param>
        private void DisplayError(object sender, string msgE, string msgF, TaxEngine.TaxEngineSeverity sev)
        {
            // English shows msgE with the caption variable, any other language msgF with caption2.
            // INFO and WARNING change the icon and both captions; every other severity keeps the
            // error icon.
            MessageBoxIcon icone = MessageBoxIcon.Error;
            string caption = "Erreur";
            string caption2 = "Error";
            switch (sev)
            {
                case TaxEngine.TaxEngineSeverity.INFO:
                    icone = MessageBoxIcon.Information;
                    caption = "Information";
                    caption2 = "Information";
                    break;
                case TaxEngine.TaxEngineSeverity.WARNING:
                    icone = MessageBoxIcon.Warning;
                    caption = "Attention";
                    caption2 = "Warning";
                    break;
            }
            if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.ENGLISH)
            {
                    // The caption is appended to the product name and year with no separator
                    // between them.
                    Utilities.ShowMessage(CurrentWindow, msgE, "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST + caption,
                    MessageBoxButtons.Close, icone);
            }
            else
            {
                DialogResult result = Utilities.ShowMessage(CurrentWindow, msgF, "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST + caption2,
                    MessageBoxButtons.Close, icone);
            }
        }

        /// <summary>
        /// Report an error message to the user
        /// </summary>
        /// <param name="sender">Sender of the error</param>
        /// <param name="msg">Message</param>
        /// <param name="sev">Severity (used for the icon)</param>
        private void DisplayError(object sender, string msg, TaxEngine.TaxEngineSeverity sev)
        {
            // The caption starts from the forms language, then INFO and WARNING both replace it
            // with Information.
            MessageBoxIcon icone = MessageBoxIcon.Error;
            string caption = "Erreur";
            if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.FRENCH)
                caption = "Error";
            switch (sev)
            {
                case TaxEngine.TaxEngineSeverity.INFO:
                    icone = MessageBoxIcon.Information;
                    caption = "Information";
                    break;
                case TaxEngine.TaxEngineSeverity.WARNING:
                    icone = MessageBoxIcon.Warning;
                    caption = "Information";
                    break;
            }
            // The same message is shown whatever the forms language.
            Utilities.ShowMessage(CurrentWindow, msg, "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST + caption,
                MessageBoxButtons.Close, icone);
        }

        /// <summary>
        /// Shows the options window
        /// </summary>
        public void SetOptions()
        {
            // The options window runs modally over CurrentWindow.
            Options options = new Options();
            options.ShowModal(CurrentWindow);
        }

        /// <summary>
        /// Shows the window to file the T1135 form
        /// </summary>
        public void FileT1135Form()
        {
            // In trial mode filing is refused with the demo message.
            if (_trial)
            {
                NoNetFileWarning();
                return;
            }
            // The print helper is set up for a partial return covering federal and provincial
            // forms, then handed to the T1135 window.
            File1035 helper = new File1035();
            _printHelperView.taxProcessor = _taxProcessor;
            _printHelperView.federalForms = _federalForms;
            _printHelperView.provincialForms = _provinceForms;
            _printHelperView.PrintProvOnly = false;
            _printHelperView.PartialReturn = true;
            helper._printHelperView = _printHelperView;
            helper.ShowModal(CurrentWindow);
        }

        /// <summary>
        /// Sets how the form pages are refreshed
        /// </summary>
        private void InitFormsRefresh()
        {
            // The value 2 is given to every form page through the static FormsRefreshOption.
            int option = 2;
            ZenleRex.Graphics.TaxFormPage.FormsRefreshOption = option;
        }

        /// <summary>
        /// Exposes the returns explorer to the engine side through its interface.
        /// </summary>
        public ITaxExplorer TaxFileExplorer
        {
            get
            {
                return _taxFileExplorer;
            }
        }

        /// <summary>
        /// This window reports both feature flags, Enterprise and DBServicesEnabled, as false.
        /// </summary>
        public bool Enterprise
        {
            get
            {
                return false;
            }
        }

        public bool DBServicesEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Starts or stops the busy indicator of the visible window
        /// </summary>
        /// <param name="busy">If set to <c>true</c> busy.</param>
        public void SetCursor(bool busy)
        {
            // Only the spinner of the window visible at the time starts or stops, so a start and
            // its stop must happen while the same window stays visible.
            if (busy)
            {
                if (_ZenleRexEditor.IsVisible)
                    _spinnerEdt.StartAnimation(_ZenleRexEditor);
                else
                    _spinner.StartAnimation(this);
            }
            else if (_ZenleRexEditor.IsVisible)
            {
                _spinnerEdt.StopAnimation(_ZenleRexEditor);
            }
            else
            {
                _spinner.StopAnimation(this);
            }
        }

        /// <summary>
        /// Report an error in the language being used
        /// </summary>
        /// <param name="msgE">English error message</param>
        /// <param name="msgF">French error message</param>
        /// <param name="sev">Severity</param>
        public void ReportError(string msgE, string msgF, TaxEngine.TaxEngineSeverity sev)
        {
            // English shows msgE under the English error title; any other language shows msgF
            // under the French one.
            if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.ENGLISH)
            {
                DialogResult result = Utilities.ShowMessage(CurrentWindow, msgE, ZenleRex.Graphics.TaxFormMacAppStrings.ErrorTitle, MessageBoxButtons.Close, MessageBoxIcon.Error);
            }
            else
            {
                Utilities.ShowMessage(CurrentWindow, msgF, ZenleRex.Graphics.TaxFormMacAppStrings.ErrorTitleFr, MessageBoxButtons.Close, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows an information message
        /// </summary>
        /// <returns>Always <c>true</c>.</returns>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        public bool ShowMessage(string title, string message)
        {
            // Always the information icon and an OK button, over CurrentWindow.
            Utilities.ShowMessage(CurrentWindow, message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        public void ShowHelpMessage(string title, string msg)
        {
            bool b = ShowMessage(title, msg);
        }

        /// <summary>
        /// Asks the password of a return
        /// </summary>
        /// <returns>The password.</returns>
        /// <param name="errMsg">Message.</param>
        /// <param name="backupLink">Backup link.</param>
        /// <param name="ret">1 if a password was entered, 0 otherwise.</param>
        public string GetPassword(string errMsg, string backupLink, out int ret)
        {
            // ret is 1 with the typed password when the sheet was closed with OK, and 0 with an
            // empty string otherwise.
            string pass = string.Empty;
            if (GetPassword(errMsg, out pass))
            {
                ret = 1;
                return pass;
            }
            ret = 0;
            return string.Empty;
        }

        /// <summary>
        /// Every read and write of return data here goes through this property: whatever engine
        /// manager TaxApplication holds at the moment, so after an Activate call it reaches the
        /// activated return.
        /// </summary>
        private TaxEngine.TaxEngineManager _taxMgrProcessor
        {
            get
            {
                return TaxEngine.TaxApplication.CurrentEngineManager;
            }
        }
        #region ITaxReturnMgr implementation
        /// <summary>
        /// Create all forms of the current return
        /// </summary>
        public void CreateReturnUI()
        {
            // Any failure while building is shown as a message, and the editor is left as far as
            // it got.
            try
            {

				// The header table is refreshed first. The provincial set must be built before the
				// T1 pages, because their layout files come from it.
				_taxMgrProcessor.RefreshTable(ZenleRex.Graphics.TaxFormCommon.HeaderTable);
				_taxFormsExplorer.Clear();
				CreateProvTabGroup();

                ZenleRex.Graphics.TaxFormPage page;
				ZenleRex.Graphics.TaxFormPage page2;
				ZenleRex.Graphics.TaxFormPage page3;
				ZenleRex.Graphics.TaxFormPage page4;
				// The four T1 pages, each _width by _height, become the views of the four T1 tabs
				// in order: client information, income, credits and data entry.
				page = new ZenleRex.Graphics.TaxFormPage(_taxMgrProcessor, -1, _width, _height, 0, _formsPath + _provinceForms.T1P1, true);
				page2 = new ZenleRex.Graphics.TaxFormPage(_taxMgrProcessor, -1, _width, _height, 0, _formsPath + _provinceForms.T1P2, true);
				page3 = new ZenleRex.Graphics.TaxFormPage(_taxMgrProcessor, -1, _width, _height, 0, _formsPath + _provinceForms.T1P3, true);
				page4 = new ZenleRex.Graphics.TaxFormPage(_taxMgrProcessor, -1, _width, _height, 0, _formsPath + _provinceForms.T1P4, true);

				// Define Client Information tab
				_t1GeneralTabGroup.Items[0].View = new ZenleRex.Graphics.TaxFormScrollableCanves(page);

				// Define Income Tab
				_t1GeneralTabGroup.Items[1].View = new ZenleRex.Graphics.TaxFormScrollableCanves(page2);

				// Define Credits tab
				_t1GeneralTabGroup.Items[2].View = new ZenleRex.Graphics.TaxFormScrollableCanves(page3);

				// Define Data Entry tab
				_t1GeneralTabGroup.Items[3].View = new ZenleRex.Graphics.TaxFormScrollableCanves(page4);

				// The four T1 pages are listed first in the forms explorer; the federal schedules
				// follow them.
				_taxFormsExplorer.AddFedForm("Info", "Info");
				_taxFormsExplorer.AddFedForm("Income", "Income");
				_taxFormsExplorer.AddFedForm("Credits", "Credits");
				_taxFormsExplorer.AddFedForm("Data Entry", "Data Entry");

				this.CreateFedSchedulesTabGroup();

				ZenleRex.Graphics.TaxFormPage sumPage;
				// The summary page has a fixed 600 by 770 size, refreshes itself, and sits at (3,
				// -475) inside the summary view.
				sumPage = new ZenleRex.Graphics.TaxFormPage(_taxMgrProcessor, -1, 600, 770, 0, _formsPath + ZenleRex.Graphics.TaxFormMacAppStrings.Summary, false);
                sumPage.SetAutoRefresh();
                sumPage.SetFrameOrigin(new PointF(3f, -475f));
                taxExplorerSummaryView.AddSubview(sumPage);

				// T slips are listed in the explorer, and the theme colour is applied last.
				InitializeTslipsManagedDictionary();
				UpdateTitleBarThemes();

			}
            catch (Exception e)
            {
                bool b = ShowMessage("Error at CreateReturnUI", e.Message);
            }
        }

        /// <summary>
        /// Adds the T slips to the forms explorer
        /// </summary>
		private void InitializeTslipsManagedDictionary()
		{
			// Each T slip goes into the forms explorer with a display name equal to its key,
			// except the three T4A-OAS source pages, which have names of their own.
			_taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT1OP, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT1OP);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT3, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT3);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT5013, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT5013);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4PS, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4PS);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4A, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4A);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4ASCP, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4ASCP);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOAS, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOAS);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AP, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AP);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOASourcePage1, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOASourcePage1Name);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOASourcePage2, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOASourcePage2Name);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOASourcePage3, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOASourcePage3Name);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4EDA, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4EDA);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4RSP, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4RSP);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4RIFSummary, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4RIFSummary);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT5007, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT5007);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT5008, ZenleRex.Graphics.TaxFormMacAppStrings.TslipT5008);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipR62OP, ZenleRex.Graphics.TaxFormMacAppStrings.TslipR62OP);
            _taxFormsExplorer.AddTslip(ZenleRex.Graphics.TaxFormMacAppStrings.TslipBankingT5, ZenleRex.Graphics.TaxFormMacAppStrings.TslipBankingT5);
        }

        /// <summary>
        /// Setting of the window title
        /// </summary>
        /// <param name="title">Title.</param>
        public void SetTitle(string title)
        {
            _ZenleRexEditor.Title = title;
        }

        /// <summary>
        /// Set full window title from the return information
        /// </summary>
        public void SetTitle()
        {
			// The title is product and year, then first-last name, then the file path, which is
			// empty for a return not saved yet.
			string fName = _taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderFirstName).ToString();
			string lName = _taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderLastName).ToString();
            _ZenleRexEditor.Title = "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST + " - " + fName + "-" + lName + " - " + _fileName;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="isNewRet">If set to <c>true</c> is new ret.</param>
        public void ReturnLoaded(bool isNewRet)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sin">Sin.</param>
        /// <param name="proc">Proc.</param>
        public void ReturnSelected(int sin, TaxEngine.TaxProcessor proc)
        {
        }

        public void InitT183()
        {
        }
        #endregion

        #region Help files
        [Action("HelpBnt:")]
        private void HelpBnt(NSObject sender)
        {
            // Opens the user manual PDF from the install directory in Preview; the path is quoted
            // so that spaces in it survive.
            Process process = Process.Start("open", "-a Preview \"" +
			                                TaxEngine.ApplicationStorage.InstallDir +
                                            ZenleRex.Graphics.TaxFormMacAppStrings.prefixMAC +
                                            "UsermanualMAC.pdf\"");
        }

        /// <summary>
        /// Toolbar the help.
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("ToolBarHelp:")]
        private void ToolBarHelp(NSObject sender)
        {
            Process process = Process.Start("open", "-a Preview \"" +
                                            TaxEngine.ApplicationStorage.InstallDir +
			                                ZenleRex.Graphics.TaxFormMacAppStrings.prefixMAC +
                                            "UsermanualMAC.pdf\"");
        }
        /// <summary>
        /// Do the Tutoriels Bnt.
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("TutorielsBnt:")]
        private void TutorielsBnt(NSObject sender)
        {
            // The tutorials PDF lives in the tutorials folder under the install directory.
            Process process = Process.Start("open", "-a Preview \"" +
			                                TaxEngine.ApplicationStorage.InstallDir +
                                            ZenleRex.Graphics.TaxFormMacAppStrings.TutorielsMenuFolder + Path.DirectorySeparatorChar +
			                                ZenleRex.Graphics.TaxFormMacAppStrings.prefixMAC +
                                            "Tutoriels.pdf\""); 
        }

        /// <summary>
        /// Do the work when the howtobnt is clicked, that is open preview
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("HowToBnt:")]
        private void HowToBnt(NSObject sender)
        {
            Process process = Process.Start("open", "-a Preview \"" +
			                                TaxEngine.ApplicationStorage.InstallDir +
                                            ZenleRex.Graphics.TaxFormMacAppStrings.PepHowTo + "\"");
        }
        #endregion
        
        #region Outlets
        /// <summary>
        /// The outlets below are connected from the XIB when it loads; ReleaseDesignerOutlets
        /// disposes each one and sets it to null.
        /// </summary>
        [Outlet]
        NSImageView _aboutImage { get; set; }

        [Outlet]
        NSPanel _aboutPanel { get; set; }

        [Outlet]
        NSImageView _backgroundImage { get; set; }

        [Outlet]
        NSTextField _buildDate { get; set; }

        [Outlet]
        NSImageView _certifiedImg { get; set; }

        [Outlet]
        NSButton _donateBnt { get; set; }

        [Outlet]
        NSImageView _donateImg { get; set; }

        [Outlet]
        NSTextField _donateLbl { get; set; }

        [Outlet]
        NSView _explorerView { get; set; }

        [Outlet]
        NSButton _facebookBnt { get; set; }

        [Outlet]
        NSImageView _facebookImg { get; set; }

        [Outlet]
        NSTextField _facebookLbl { get; set; }

        [Outlet]
        NSTabView _federalFormsTabGroup { get; set; }

        [Outlet]
        NSTabViewItem _fedTabView { get; set; }

        [Outlet]
        NSView _fedTslipSplitView { get; set; }

        [Outlet]
        NSTabViewItem _fedTslipTab { get; set; }

        [Outlet]
        NSView _fedTslipView { get; set; }

        [Outlet]
        NSView _formsListSplitView { get; set; }

        [Outlet]
        NSView _formsSplitView { get; set; }

        [Outlet]
        NSView _formsView { get; set; }

        [Outlet]
        NSButton _helpBnt { get; set; }

        [Outlet]
        NSButton _howToBnt { get; set; }

        [Outlet]
        NSButton _importBnt { get; set; }

        [Outlet]
        NSView _infoSplitView { get; set; }

        [Outlet]
        NSImageView _logoImage { get; set; }

        [Outlet]
        NSTabView _mainTabGroup { get; set; }

        [Outlet]
        NSTextView _messagesTextView { get; set; }

        [Outlet]
        NSImageView _netfileTreeImage { get; set; }

        [Outlet]
        NSButton _newBnt { get; set; }

        [Outlet]
        NSButton _openBnt { get; set; }

        [Outlet]
        NSScrollView _outputTextView { get; set; }

        [Outlet]
        NSButton _passCheckReset { get; set; }

        [Outlet]
        NSTextField _passGetMsg { get; set; }

        [Outlet]
        NSSecureTextField _passGetText { get; set; }

        [Outlet]
        NSSecureTextField _passText1 { get; set; }

        [Outlet]
        NSSecureTextField _passText2 { get; set; }

        [Outlet]
        NSPanel _passwordGetPanel { get; set; }

        [Outlet]
        NSPanel _passwordSetPanel { get; set; }

        /// <summary>
        /// Print helper shared by printing and T1135 filing. Each caller sets its processor, form
        /// sets and flags before use.
        /// </summary>
        [Outlet]
        PrintHelperView _printHelperView { get; set; }

        [Outlet]
        NSTabView _provincialTabGroup { get; set; }

        [Outlet]
        NSTabViewItem _provTabView { get; set; }

        /// <summary>
        /// Pop-up of releve slip numbers, filled by ShowRLform and read by RleveIndexChanged.
        /// </summary>
        [Outlet]
        NSPopUpButton _qcReleveList { get; set; }

        [Outlet]
        NSView _qcReleveListSplitView { get; set; }

        [Outlet]
        NSView _qcReleveSplitView { get; set; }

        [Outlet]
        NSView _qcReleveView { get; set; }

        [Outlet]
        NSButton _rc62SlipBnt { get; set; }

        [Outlet]
        NSButton _return1Bnt { get; set; }

        [Outlet]
        NSButton _return2Bnt { get; set; }

        [Outlet]
        NSButton _return3Bnt { get; set; }

        [Outlet]
        NSButton _return4Bnt { get; set; }

        [Outlet]
        NSView _returnsSplitView { get; set; }

        [Outlet]
        NSTextField _softwareVersion { get; set; }

        [Outlet]
        NSProgressIndicator _spinner { get; set; }

        [Outlet]
        NSProgressIndicator _spinnerEdt { get; set; }

        [Outlet]
        NSProgressIndicator _spinnerR { get; set; }

        /// <summary>
        /// Second window, which shows the open return. Most dialogs and sheets attach to it, and
        /// its visibility decides which spinner and which parent window are used.
        /// </summary>
        [Outlet]
        NSWindow _ZenleRexEditor { get; set; }

        [Outlet]
        NSView _summarySplitView { get; set; }

        [Outlet]
        NSButton _t10SlipBnt { get; set; }

        [Outlet]
        NSTabView _t1GeneralTabGroup { get; set; }

        [Outlet]
        NSTabViewItem _t1TabView { get; set; }

        [Outlet]
        NSButton _t3SlipBnt { get; set; }

        [Outlet]
        NSButton _t4a_rcaSlipBNt { get; set; }

        [Outlet]
        NSButton _t4aoasSlipBNt { get; set; }

        [Outlet]
        NSButton _t4apSlipBnt { get; set; }

        [Outlet]
        NSButton _t4aSlipBnt { get; set; }

        [Outlet]
        NSButton _t4eSlipBnt { get; set; }

        [Outlet]
        NSButton _t4psSlipBnt { get; set; }

        [Outlet]
        NSButton _t4rifSlipBnt { get; set; }

        [Outlet]
        NSButton _t4rspSlipBnt { get; set; }

        [Outlet]
        NSButton _t4SlipBnt { get; set; }

        [Outlet]
        NSButton _t5007SlipBnt { get; set; }

        [Outlet]
        NSButton _T5008SlipBnt { get; set; }

        [Outlet]
        NSButton _t5013SlipBnt { get; set; }

        [Outlet]
        NSButton _t5SlipBnt { get; set; }

        [Outlet]
        NSScrollView _taxExplorerBgrnd { get; set; }

        [Outlet]
        NSButton _toolBarDepend { get; set; }

        [Outlet]
        NSButton _toolBarForms { get; set; }

        [Outlet]
        NSButton _toolBarHelp { get; set; }

        [Outlet]
        NSImageView _toolBarImage { get; set; }

        [Outlet]
        NSButton _toolbarImport { get; set; }

        [Outlet]
        NSButton _toolBarNetfile { get; set; }

        [Outlet]
        NSButton _toolBarNew { get; set; }

        [Outlet]
        NSButton _toolBarOpen { get; set; }

        [Outlet]
        NSButton _toolBarOptimizer { get; set; }

        [Outlet]
        NSButton _toolBarPrint { get; set; }

        [Outlet]
        NSButton _toolBarRRSP { get; set; }

        [Outlet]
        NSButton _toolBarSave { get; set; }

        [Outlet]
        NSButton _toolBarValidate { get; set; }

        [Outlet]
        NSButton _toolBarWizard { get; set; }

        [Outlet]
        NSButton _toolBnt1New { get; set; }

        [Outlet]
        NSButton _toolBnt1Open { get; set; }

        [Outlet]
        NSImageView _toolImage1 { get; set; }

        [Outlet]
        NSPanel _tslipCountryIdPanel { get; set; }

        [Outlet]
        NSPopUpButton _tslipCountryList { get; set; }

        [Outlet]
        NSBox _tslipFedBox { get; set; }

        /// <summary>
        /// Pop-up of T slip numbers. ShowTslip fills it and TslipIndexChanged reads its selected
        /// index as the slip row.
        /// </summary>
        [Outlet]
        NSPopUpButton _tslipIdList { get; set; }

        [Outlet]
        NSTabView _tslipsTabGroup { get; set; }

        [Outlet]
        NSPopUpButton _tslipT4ProvList { get; set; }

        [Outlet]
        NSPanel _tslipT4ProvPanel { get; set; }

        [Outlet]
        NSTabViewItem _tslipTabView { get; set; }

        [Outlet]
        NSTextField _tslipTitle { get; set; }

        [Outlet]
        NSButtonCell _tslipYesNo_No { get; set; }

        [Outlet]
        NSButtonCell _tslipYesNo_Yes { get; set; }

        [Outlet]
        NSPanel _tslipYesNoPanel { get; set; }

        [Outlet]
        NSButton _tutorielsBnt { get; set; }

        [Outlet]
        NSOutlineView taxExplorerFormsTree { get; set; }

        [Outlet]
        NSOutlineView taxExplorerRetTreeView { get; set; }

        [Outlet]
        NSView taxExplorerSummaryView { get; set; }
        #endregion

        #region Functions to release the outlets
        /// <summary>
        /// Disposes each connected outlet and sets it to null. Outlets already null are skipped, so
        /// a second call does nothing more.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (_aboutImage != null)
            {
                _aboutImage.Dispose();
                _aboutImage = null;
            }
            if (_aboutPanel != null)
            {
                _aboutPanel.Dispose();
                _aboutPanel = null;
            }
            if (_backgroundImage != null)
            {
                _backgroundImage.Dispose();
                _backgroundImage = null;
            }
            if (_buildDate != null)
            {
                _buildDate.Dispose();
                _buildDate = null;
            }
            if (_certifiedImg != null)
            {
                _certifiedImg.Dispose();
                _certifiedImg = null;
            }
            if (_donateBnt != null)
            {
                _donateBnt.Dispose();
                _donateBnt = null;
            }
            if (_donateImg != null)
            {
                _donateImg.Dispose();
                _donateImg = null;
            }
            if (_donateLbl != null)
            {
                _donateLbl.Dispose();
                _donateLbl = null;
            }
            if (_explorerView != null)
            {
                _explorerView.Dispose();
                _explorerView = null;
            }
            if (_facebookBnt != null)
            {
                _facebookBnt.Dispose();
                _facebookBnt = null;
            }
            if (_facebookImg != null)
            {
                _facebookImg.Dispose();
                _facebookImg = null;
            }
            if (_facebookLbl != null)
            {
                _facebookLbl.Dispose();
                _facebookLbl = null;
            }
            if (_federalFormsTabGroup != null)
            {
                _federalFormsTabGroup.Dispose();
                _federalFormsTabGroup = null;
            }
            if (_fedTabView != null)
            {
                _fedTabView.Dispose();
                _fedTabView = null;
            }
            if (_fedTslipSplitView != null)
            {
                _fedTslipSplitView.Dispose();
                _fedTslipSplitView = null;
            }
            if (_fedTslipTab != null)
            {
                _fedTslipTab.Dispose();
                _fedTslipTab = null;
            }
            if (_fedTslipView != null)
            {
                _fedTslipView.Dispose();
                _fedTslipView = null;
            }
            if (_formsListSplitView != null)
            {
                _formsListSplitView.Dispose();
                _formsListSplitView = null;
            }
            if (_formsSplitView != null)
            {
                _formsSplitView.Dispose();
                _formsSplitView = null;
            }
            if (_formsView != null)
            {
                _formsView.Dispose();
                _formsView = null;
            }
            if (_helpBnt != null)
            {
                _helpBnt.Dispose();
                _helpBnt = null;
            }
            if (_howToBnt != null)
            {
                _howToBnt.Dispose();
                _howToBnt = null;
            }
            if (_importBnt != null)
            {
                _importBnt.Dispose();
                _importBnt = null;
            }
            if (_infoSplitView != null)
            {
                _infoSplitView.Dispose();
                _infoSplitView = null;
            }
            if (_logoImage != null)
            {
                _logoImage.Dispose();
                _logoImage = null;
            }
            if (_mainTabGroup != null)
            {
                _mainTabGroup.Dispose();
                _mainTabGroup = null;
            }
            if (_messagesTextView != null)
            {
                _messagesTextView.Dispose();
                _messagesTextView = null;
            }
            if (_netfileTreeImage != null)
            {
                _netfileTreeImage.Dispose();
                _netfileTreeImage = null;
            }
            if (_newBnt != null)
            {
                _newBnt.Dispose();
                _newBnt = null;
            }
            if (_openBnt != null)
            {
                _openBnt.Dispose();
                _openBnt = null;
            }
            if (_outputTextView != null)
            {
                _outputTextView.Dispose();
                _outputTextView = null;
            }
            if (_passCheckReset != null)
            {
                _passCheckReset.Dispose();
                _passCheckReset = null;
            }
            if (_passGetMsg != null)
            {
                _passGetMsg.Dispose();
                _passGetMsg = null;
            }
            if (_passGetText != null)
            {
                _passGetText.Dispose();
                _passGetText = null;
            }
            if (_passText1 != null)
            {
                _passText1.Dispose();
                _passText1 = null;
            }
            if (_passText2 != null)
            {
                _passText2.Dispose();
                _passText2 = null;
            }
            if (_passwordGetPanel != null)
            {
                _passwordGetPanel.Dispose();
                _passwordGetPanel = null;
            }
            if (_passwordSetPanel != null)
            {
                _passwordSetPanel.Dispose();
                _passwordSetPanel = null;
            }
            if (_printHelperView != null)
            {
                _printHelperView.Dispose();
                _printHelperView = null;
            }
            if (_provincialTabGroup != null)
            {
                _provincialTabGroup.Dispose();
                _provincialTabGroup = null;
            }
            if (_provTabView != null)
            {
                _provTabView.Dispose();
                _provTabView = null;
            }
            if (_qcReleveList != null)
            {
                _qcReleveList.Dispose();
                _qcReleveList = null;
            }
            if (_qcReleveListSplitView != null)
            {
                _qcReleveListSplitView.Dispose();
                _qcReleveListSplitView = null;
            }
            if (_qcReleveSplitView != null)
            {
                _qcReleveSplitView.Dispose();
                _qcReleveSplitView = null;
            }
            if (_qcReleveView != null)
            {
                _qcReleveView.Dispose();
                _qcReleveView = null;
            }
            if (_rc62SlipBnt != null)
            {
                _rc62SlipBnt.Dispose();
                _rc62SlipBnt = null;
            }
            if (_return1Bnt != null)
            {
                _return1Bnt.Dispose();
                _return1Bnt = null;
            }
            if (_return2Bnt != null)
            {
                _return2Bnt.Dispose();
                _return2Bnt = null;
            }
            if (_return3Bnt != null)
            {
                _return3Bnt.Dispose();
                _return3Bnt = null;
            }
            if (_return4Bnt != null)
            {
                _return4Bnt.Dispose();
                _return4Bnt = null;
            }
            if (_returnsSplitView != null)
            {
                _returnsSplitView.Dispose();
                _returnsSplitView = null;
            }
            if (_softwareVersion != null)
            {
                _softwareVersion.Dispose();
                _softwareVersion = null;
            }
            if (_spinner != null)
            {
                _spinner.Dispose();
                _spinner = null;
            }
            if (_spinnerEdt != null)
            {
                _spinnerEdt.Dispose();
                _spinnerEdt = null;
            }
            if (_spinnerR != null)
            {
                _spinnerR.Dispose();
                _spinnerR = null;
            }
            if (_ZenleRexEditor != null)
            {
                _ZenleRexEditor.Dispose();
                _ZenleRexEditor = null;
            }
            if (_summarySplitView != null)
            {
                _summarySplitView.Dispose();
                _summarySplitView = null;
            }
            if (_t10SlipBnt != null)
            {
                _t10SlipBnt.Dispose();
                _t10SlipBnt = null;
            }
            if (_t1GeneralTabGroup != null)
            {
                _t1GeneralTabGroup.Dispose();
                _t1GeneralTabGroup = null;
            }
            if (_t1TabView != null)
            {
                _t1TabView.Dispose();
                _t1TabView = null;
            }
            if (_t3SlipBnt != null)
            {
                _t3SlipBnt.Dispose();
                _t3SlipBnt = null;
            }
            if (_t4a_rcaSlipBNt != null)
            {
                _t4a_rcaSlipBNt.Dispose();
                _t4a_rcaSlipBNt = null;
            }
            if (_t4aoasSlipBNt != null)
            {
                _t4aoasSlipBNt.Dispose();
                _t4aoasSlipBNt = null;
            }
            if (_t4apSlipBnt != null)
            {
                _t4apSlipBnt.Dispose();
                _t4apSlipBnt = null;
            }
            if (_t4aSlipBnt != null)
            {
                _t4aSlipBnt.Dispose();
                _t4aSlipBnt = null;
            }
            if (_t4eSlipBnt != null)
            {
                _t4eSlipBnt.Dispose();
                _t4eSlipBnt = null;
            }
            if (_t4psSlipBnt != null)
            {
                _t4psSlipBnt.Dispose();
                _t4psSlipBnt = null;
            }
            if (_t4rifSlipBnt != null)
            {
                _t4rifSlipBnt.Dispose();
                _t4rifSlipBnt = null;
            }
            if (_t4rspSlipBnt != null)
            {
                _t4rspSlipBnt.Dispose();
                _t4rspSlipBnt = null;
            }
            if (_t4SlipBnt != null)
            {
                _t4SlipBnt.Dispose();
                _t4SlipBnt = null;
            }
            if (_t5007SlipBnt != null)
            {
                _t5007SlipBnt.Dispose();
                _t5007SlipBnt = null;
            }
            if (_T5008SlipBnt != null)
            {
                _T5008SlipBnt.Dispose();
                _T5008SlipBnt = null;
            }
            if (_t5013SlipBnt != null)
            {
                _t5013SlipBnt.Dispose();
                _t5013SlipBnt = null;
            }
            if (_t5SlipBnt != null)
            {
                _t5SlipBnt.Dispose();
                _t5SlipBnt = null;
            }
            if (_toolBarDepend != null)
            {
                _toolBarDepend.Dispose();
                _toolBarDepend = null;
            }
            if (_toolBarForms != null)
            {
                _toolBarForms.Dispose();
                _toolBarForms = null;
            }
            if (_toolBarHelp != null)
            {
                _toolBarHelp.Dispose();
                _toolBarHelp = null;
            }
            if (_toolBarImage != null)
            {
                _toolBarImage.Dispose();
                _toolBarImage = null;
            }
            if (_toolbarImport != null)
            {
                _toolbarImport.Dispose();
                _toolbarImport = null;
            }
            if (_toolBarNetfile != null)
            {
                _toolBarNetfile.Dispose();
                _toolBarNetfile = null;
            }
            if (_toolBarNew != null)
            {
                _toolBarNew.Dispose();
                _toolBarNew = null;
            }
            if (_toolBarOpen != null)
            {
                _toolBarOpen.Dispose();
                _toolBarOpen = null;
            }
            if (_toolBarOptimizer != null)
            {
                _toolBarOptimizer.Dispose();
                _toolBarOptimizer = null;
            }
            if (_toolBarPrint != null)
            {
                _toolBarPrint.Dispose();
                _toolBarPrint = null;
            }
            if (_toolBarRRSP != null)
            {
                _toolBarRRSP.Dispose();
                _toolBarRRSP = null;
            }
            if (_toolBarSave != null)
            {
                _toolBarSave.Dispose();
                _toolBarSave = null;
            }
            if (_toolBarValidate != null)
            {
                _toolBarValidate.Dispose();
                _toolBarValidate = null;
            }
            if (_toolBarWizard != null)
            {
                _toolBarWizard.Dispose();
                _toolBarWizard = null;
            }
            if (_toolBnt1New != null)
            {
                _toolBnt1New.Dispose();
                _toolBnt1New = null;
            }
            if (_toolBnt1Open != null)
            {
                _toolBnt1Open.Dispose();
                _toolBnt1Open = null;
            }
            if (_toolImage1 != null)
            {
                _toolImage1.Dispose();
                _toolImage1 = null;
            }
            if (_tslipCountryIdPanel != null)
            {
                _tslipCountryIdPanel.Dispose();
                _tslipCountryIdPanel = null;
            }
            if (_tslipCountryList != null)
            {
                _tslipCountryList.Dispose();
                _tslipCountryList = null;
            }
            if (_tslipFedBox != null)
            {
                _tslipFedBox.Dispose();
                _tslipFedBox = null;
            }
            if (_tslipIdList != null)
            {
                _tslipIdList.Dispose();
                _tslipIdList = null;
            }
            if (_tslipsTabGroup != null)
            {
                _tslipsTabGroup.Dispose();
                _tslipsTabGroup = null;
            }
            if (_tslipT4ProvList != null)
            {
                _tslipT4ProvList.Dispose();
                _tslipT4ProvList = null;
            }
            if (_tslipT4ProvPanel != null)
            {
                _tslipT4ProvPanel.Dispose();
                _tslipT4ProvPanel = null;
            }
            if (_tslipTabView != null)
            {
                _tslipTabView.Dispose();
                _tslipTabView = null;
            }
            if (_tslipTitle != null)
            {
                _tslipTitle.Dispose();
                _tslipTitle = null;
            }
            if (_tslipYesNo_No != null)
            {
                _tslipYesNo_No.Dispose();
                _tslipYesNo_No = null;
            }
            if (_tslipYesNo_Yes != null)
            {
                _tslipYesNo_Yes.Dispose();
                _tslipYesNo_Yes = null;
            }
            if (_tslipYesNoPanel != null)
            {
                _tslipYesNoPanel.Dispose();
                _tslipYesNoPanel = null;
            }
            if (_tutorielsBnt != null)
            {
                _tutorielsBnt.Dispose();
                _tutorielsBnt = null;
            }
            if (taxExplorerFormsTree != null)
            {
                taxExplorerFormsTree.Dispose();
                taxExplorerFormsTree = null;
            }
            if (taxExplorerRetTreeView != null)
            {
                taxExplorerRetTreeView.Dispose();
                taxExplorerRetTreeView = null;
            }
            if (taxExplorerSummaryView != null)
            {
                taxExplorerSummaryView.Dispose();
                taxExplorerSummaryView = null;
            }
            if (_taxExplorerBgrnd != null)
            {
                _taxExplorerBgrnd.Dispose();
                _taxExplorerBgrnd = null;
            }
        }
        #endregion

        #region Functions to move dynamic tslips onto form area
        /// <summary>
        /// Goto T slip selected.
        /// </summary>
        /// <param name="indx">Indx.</param>
        public void gotoTSlip(int indx)
        {
            // Maps an index to a slip key and shows that slip on the T slip tab. An index with no
            // case, such as 12, does nothing.
            switch (indx)
            {
				case 0:     // T1OP
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT1OP);
					break;
				case 1:     // T3
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT3);
					break;
				case 2:     // T5013
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT5013);
					break;
				case 3:     // T4PS
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4PS);
					break;
				case 4:     // T4A
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4A);
					break;
				case 5:     // T4A-CPP
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4ASCP);
					break;
				case 6:     // T4A-OAS
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOAS);
					break;
				case 7:     // T4A-P
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AP);
					break;
				case 8:     // T4A-OAS (source page1)
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOASourcePage1);
					break;
				case 9:     // T4A-OAS (source page2)
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOASourcePage2);
					break;
				case 10:     // T4A-OAS (source page3)
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOASourcePage3);
					break;
				case 11:     // T4EDA
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4EDA);
					break;
				case 13:     // T4RSP
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4RSP);
					break;
				case 14:     // T4RIF
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4RIFSummary);
					break;
				case 15:     // T5007
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT5007);
					break;
				case 16:     // T5008
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipT5008);
					break;
				case 17:     // R62
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipR62OP);
					break;
				case 18:     // T5s
					ShowTslipForm(ZenleRex.Graphics.TaxFormMacAppStrings.TslipBankingT5);
					break;
            }
        }

        public void gotoRL(int indx)
        {
        }

        public void ShowLRCodes()
        {
        }
        #endregion
       
        #region Move to forms
        /// <summary>
        /// Shows a page of the T1 general.
        /// </summary>
        /// <param name="index">Index.</param>
        public void T1Page(int index)
        {
            // index counts from 0, as the form links pass it: 0 selects the first T1 tab (T1 A).
            _mainTabGroup.Select(_t1TabView);
            NSTabViewItem tab = _t1GeneralTabGroup.Items[index];
            if (tab != null)
                _t1GeneralTabGroup.Select(tab);
        }

        /// <summary>
        /// Confirms the copy to the linked return
        /// </summary>
        /// <returns><c>true</c>, if copy was confirmed, <c>false</c> otherwise.</returns>
        /// <param name="form">Form.</param>
        public bool ConfirmCopy(string form)
        {
            // Without linked returns the copy is refused without asking.
            if (!_taxMgrProcessor.IsLinkedReturns)
            {
                return false;
            }
			DialogResult dr = Utilities.ShowMessage(CurrentWindow, TaxEngine.TaxEngineNLS.ErrorMessage1(TaxEngine.MSGID.MSG_CONFIRM_LINKING, form),
			                                        "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            return (dr == DialogResult.Yes);
        }

        /// <summary>
        /// Confirms the clear of a form
        /// </summary>
        /// <returns><c>true</c>, if clear was confirmed, <c>false</c> otherwise.</returns>
        /// <param name="form">Form.</param>
        public bool ConfirmClear(string form)
        {
			DialogResult dr = Utilities.ShowMessage(CurrentWindow, TaxEngine.TaxEngineNLS.ErrorMessage1(TaxEngine.MSGID.MSG_CONFIRM_CLEAR, form),
			                                        "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            return (dr == DialogResult.Yes);
        }
        #endregion

        #region Form display, retreives the form from feds or provincials forms
        public void ShowFS12Att()
        {
        }

        /// <summary>
        /// Shows the FS3 attachment.
        /// </summary>
        public void ShowFS3Att()
        {
            AddTaxForm(ZenleRex.Graphics.TaxFormMacAppStrings.Schedule21Form);
        }

        /// <summary>
        /// Shows the detailed amounts of a table
        /// </summary>
        /// <param name="table">Table.</param>
        /// <param name="msgE">English message.</param>
        /// <param name="msgF">French message.</param>
        public void ShowDetailedAmount(string table, string msgE, string msgF)
        {
            // The amount list for the table opens modally over the editor, titled with the message
            // of the forms language.
            EditAmountList list = new EditAmountList(table, true);
            NSWindow winParent = list.Window;
            string title;
			if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.ENGLISH)
            {
                title = msgE;
            }
            else
            {
                title = msgF;
            }
            winParent.Title = title;
            bool b = list.ShowModal(_ZenleRexEditor);
        }

        /// <summary>
        /// Show T1 Line 104 Extra Info
        /// </summary>
        public void ShowT1Line104()
        {
            T1Line104 helper = new T1Line104();
            helper.ShowModal(_ZenleRexEditor);
        }

        /// <summary>
        /// Shows a T slip on the main window
        /// </summary>
        /// <param name="form">Form shortname.</param>
        public void ShowTslipForm(string form)
        {
            // Switches to the T slip tab and shows row 0 of the form.
            _mainTabGroup.Select(_tslipTabView);
            ShowTslip(form, 0);
        }

        /// <summary>
        /// T1 Form cotisation syndicale
        /// </summary>
        public void ShowT1Line130()
        {
            T1Line130 helper = new T1Line130();
            helper.ShowModal(_ZenleRexEditor);
        }

        /// <summary>
        /// Shows T1 line 115 attchment information.
        /// </summary>
        public void ShowT1Line115()
        {
            T1Line115 helper = new T1Line115();
            helper.ShowModal(_ZenleRexEditor);
        }
        #endregion

        /// <summary>
        /// Loads a form based on a link, and goes there
        /// </summary>
        /// <param name="toForm">To form.</param>
        public void AddTaxForm(string toForm)
        {
            // refresh is set by whichever GoToForms call matched. Federal forms are tried first,
            // so a name known to both sets goes to the federal tab.
            bool refresh = false;
            string fullName = string.Empty;
            if (_federalForms.GoToForms(toForm, out refresh))
            {
                _mainTabGroup.Select(_fedTabView);
                ZenleRex.Forms.ZenleRexForm sForm = _federalForms.FindForm(toForm);
                if (sForm != null)
                    fullName = sForm.ShortDesc;
                _federalS.GoToControl(toForm);
            }
            else if (_provinceForms.GoToForms(toForm, out refresh))
            {
                _mainTabGroup.Select(_provTabView);
                ZenleRex.Forms.ZenleRexForm sForm = _provinceForms.FindForm(toForm);
                if (sForm != null)
                    fullName = sForm.ShortDesc;
                _provincial.GoToControl(toForm);
            }
            // The returns explorer is refreshed only when GoToForms asked for it.
            if (refresh == true)
            {
                _taxFileExplorer.Refresh();
            }
        }

        #region These are called from tslip and menu to show forms and help
        /// <summary>
        /// Shows the T1 line 6802 window
        /// </summary>
        public void ShowT1Line6802()
        {
            T1Lin6802 helper = new T1Lin6802();
            helper.ShowModal(_ZenleRexEditor);
        }

        /// <summary>
        /// Shows form help
        /// </summary>
        /// <param name="tab">Form index.</param>
        /// <param name="col">Component Column.</param>
		public void ShowFormHelp(string tab, string col)
		{
		}
		#endregion
        
       #region Help Windows/Dialogs
        public DateTime PickDate(DateTime maxDate, DateTime dateVal, out bool isClear)
        {
            isClear = true;
            return new DateTime();
        }
        #endregion
        
        #region Additional T1 Attachment Input
        /// <summary>
        /// T7-T1-007
        /// </summary>
        public void ShowT1Line207()
        {
            T1AdditionalInputManager.Show_Line207();
        }

        /// <summary>
        /// T7-T1-008
        /// </summary>
        public void ShowT1Line256()
        {
            T1AdditionalInputManager.Show_Line256();
        }

        #endregion

        #region Toolbar Managment
        /// <summary>
        /// Shows the medical expenses.
        /// </summary>
        public void ShowMedicaExp()
        {
			this.MedicalExpenses();
        }

        /// Shows the T7 rrsp.
        /// 
        public void ShowRRSP()
        {
            RRSP();
        }

        /// Shows the dependants window
        /// 
        public void ShowDEPS()
        {
            ToolBarDependants(null);
        }

        /// <summary>
        /// Shows the moving expenses form.
        /// </summary>
        public void ShowMovingExpenses()
        {
            AddTaxForm(ZenleRex.Graphics.TaxFormMacAppStrings.Schedule10Form);
        }

        /// <summary>
        /// Shows the T777 form.
        /// </summary>
        public void ShowFT777()
        {
            AddTaxForm(ZenleRex.Graphics.TaxFormMacAppStrings.Schedule2Form);
        }

        public void ShowFT776()
        {
            AddTaxForm(ZenleRex.Graphics.TaxFormMacAppStrings.Schedule1Form);
        }

        public void ShowTP128()
        {
        }
        /// <summary>
        /// Show Form T2042
        /// </summary>
        public void ShowFT2042()
        {
            AddTaxForm(ZenleRex.Graphics.TaxFormMacAppStrings.Schedule432Form);
        }
        /// <summary>
        /// Shows the 2124.
        /// </summary>
        public void ShowFT2124(int type)
        {
            // Only types 0, 6, 12 and 18 open a form, each its own copy of the form; any other
            // type does nothing.
            switch (type)
            {
                case 0:
                    AddTaxForm(ZenleRex.Graphics.TaxFormMacAppStrings.Schedule34Form);
                    break;
                case 6:
                    AddTaxForm(ZenleRex.Graphics.TaxFormMacAppStrings.Schedule34Form1);
                    break;
                case 12:
                    AddTaxForm(ZenleRex.Graphics.TaxFormMacAppStrings.Schedule34Form2);
                    break;
                case 18:
                    AddTaxForm(ZenleRex.Graphics.TaxFormMacAppStrings.Schedule34Form3);
                    break;
            }
        }
        /// <summary>
        /// Brings up the Resolve unclaimed dependant window
        /// </summary>
        /// <returns>The dependant identifier.</returns>
        public int PickDependantId()
        {
            // Returns the T778Index the picker holds once its modal dialog closes.
            DependantPicker helper = new DependantPicker();
            helper.ShowModal(_ZenleRexEditor);
            return helper.T778Index;
        }

        /// <summary>
        /// T7-T1-004
        /// </summary>
		public void ShowDonations()
		{
			this.CharitableDonations();
		}

        /// <summary>
        /// Brings up the Multiple list window with the delete and modify button active
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="tab">Tab.</param>
        /// <param name="col">Col.</param>
        /// <param name="row">Row.</param>
        public void ListSelection(ListSelectionType type, string tab, string col, int row)
        {
            ListSelection helper = new ListSelection(type, tab, col, row);
            helper.ShowModal(_ZenleRexEditor);
        }
        #endregion

        #region Life Event Handling, Show Status Change and Common Error Handling Functions
        /// <summary>
        /// T1-T7-001
        /// </summary>
        public void MaritalStatusChange()
        {
            // The header's marital status maps to M for both married codes, W for widowed and S
            // otherwise; the dialog may change MStatus.
            MaritalStatusChange helper = new MaritalStatusChange();
            string value = _taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderMaritalStatus).ToString();
            if (value.Equals(ZenleRex.Graphics.TaxFormCommon.MarryDepartment) ||
                value.Equals(ZenleRex.Graphics.TaxFormCommon.MarryMarried))
                helper.MStatus = 'M';
            else if (value.Equals(ZenleRex.Graphics.TaxFormCommon.MarryWidowed))
                helper.MStatus = 'W';
            else
                helper.MStatus = 'S';
            helper.ShowModal(_ZenleRexEditor);
            // When the result is S and the dependant-income box is checked, the spouse income
            // window keeps coming back with an error while the income is within 0.001 of zero and
            // the spouse SIN does not start with 9.
            if (helper.MStatus == 'S')
            {
				if (_taxMgrProcessor.IsChecked(ZenleRex.Graphics.TaxFormCommon.FormHeaderTable, ZenleRex.Graphics.TaxFormCommon.IncomeDependantBox) == true)
                {
                    T1AdditionalInputManager.Show_SpouceInc();
					double d = _taxMgrProcessor.GetValue(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSpouseIncome);
					while (-0.001 < d && d < 0.001 && !_taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSpouseSIN).ToString().StartsWith("9"))
                    {
						ShowError(TaxEngine.TaxEngineNLS.ErrorMessage(TaxEngine.MSGID.MSG_INVALID_SPOUSE_INCOME));
                        T1AdditionalInputManager.Show_SpouceInc();
						d = _taxMgrProcessor.GetValue(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSpouseIncome);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the error dialog.
        /// </summary>
        /// <param name="error">Error.</param>
        public void ShowError(string error)
        {
            DisplayError(this, error, TaxEngine.TaxEngineSeverity.ERROR);
        }

        /// <summary>
        /// Shows error dialog
        /// </summary>
        /// <param name="enMsg">English errorr message.</param>
        /// <param name="frMsg">French error message.</param>
        /// <param name="sev">Severity.</param>
        public void ShowError(string enMsg, string frMsg, TaxEngine.TaxEngineSeverity sev)
        {
            ReportError(enMsg, frMsg, sev);
        }
        #endregion

        #region Other forms
        public void ShowNLInsert()
        {
        }

        /// <summary>
        /// Show Logging Inc
        /// </summary>
        public void ShowLogging()
        {
            // Only a processor whose province symbol is FormQC or FormHQ gets the logging income
            // window; others do nothing.
            if (_taxProcessor.ProvSymbol.Equals(TaxEngine.TaxFormProcessor.FormQC) || _taxProcessor.ProvSymbol.Equals(TaxEngine.TaxFormProcessor.FormHQ))
            {
                T1AdditionalInputManager.Show_LoggingInc();
            }
        }

        /// <summary>
        /// Shows the MBL 6130 Window
        /// </summary>
        public void ShowMBL6130()
        {
            MBL6130Info helper = new MBL6130Info();
            helper.ShowModal(_ZenleRexEditor);
        }

        public void ShowTP1Line128()
        {
        }

        public void FileT1013()
        {
        }

        public void ShowOntarioONBENHelp ()
        {
        }

        /// <summary>
        /// Shows the CPT30 Form
        /// </summary>
        public void ShowCPT30()
        {
            CPT30Info helper = new CPT30Info();
            helper.ShowModal(_ZenleRexEditor);
        }
        #endregion

        /// <summary>
        /// Shows Optimizer, GIS Window
        /// </summary>
        /// <param name="isT10132">If set to <c>true</c> is t10132.</param>
        public void ShowPensionOptimizer(bool isT10132)
        {
            // Opens the same optimizer as the toolbar button, whatever isT10132 holds.
            ToolBarOptimizer(null);
        }

        /// <summary>
        /// Prints a form
        /// </summary>
        /// <param name="tabName">Tab name - Tabgroup (usually federal or provincial).</param>
        /// <param name="colName">Col name - form component name.</param>
        public void PrintForm(string tabName, string colName)
        {
            _printHelperView.PrintForm(tabName, colName);
        }

        /// <summary>
        /// Shows T1135 Foreign Assets Attachment
        /// </summary>
        /// <param name="tabName">Tab name.</param>
        public void ShowT1135_AT(string tabName)
        {
            // The second character of tabName is appended to the schedule 30 form name, so tabName
            // must have at least two characters: e.g. A2 opens Schedule30Form followed by 2.
            string desc = tabName.Substring(1, 1);
			AddTaxForm(ZenleRex.Graphics.TaxFormMacAppStrings.Schedule30Form + desc);
        }
        #region Init_UI, Load all graphics (loads all images from resources and into UI objects)
        private void LoadMainWindowButtonImages()
        {
            // Each toolbar button gets a white 12-point title and an image from an embedded
            // resource; stream is reassigned before each image is made.
            Assembly Assembly_forms = Assembly.GetExecutingAssembly ();
            Stream stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.ToolImage1Png);
            // The first image serves both toolbar backgrounds, sized to the bounds of _toolImage1.
            NSImage toolimage1 = _toolImage1.Image = _toolBarImage.Image = ConvertStreamToNSImage (stream, new SizeF (_toolImage1.Bounds.Width, _toolImage1.Bounds.Height));
			stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.ImportPng);
            SetTitleBarTheme(_toolBnt1New, ZenleRex.Graphics.TaxFormMacAppStrings.NewReturnButton, NSColor.White, 12f);
            SetTitleBarTheme(_toolBarNew, ZenleRex.Graphics.TaxFormMacAppStrings.NewReturnButton, NSColor.White, 12f);
			NSButton button = _toolBarNew;
			// New and Open each share one 60 by 40 image object between the start-window button
			// and the editor toolbar button.
			toolimage1 = _toolBnt1New.Image = ConvertStreamToNSImage (stream, new SizeF (60f, 40f));
			button.Image = toolimage1;
			stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.OpenPng);
			SetTitleBarTheme(_toolBnt1Open, ZenleRex.Graphics.TaxFormMacAppStrings.OpenReturnButton, NSColor.White, 12f);
			SetTitleBarTheme(_toolBarOpen, ZenleRex.Graphics.TaxFormMacAppStrings.OpenReturnButton, NSColor.White, 12f);
			button = _toolBarOpen;
			toolimage1 = _toolBnt1Open.Image = ConvertStreamToNSImage (stream, new SizeF (60f, 40f));
			button.Image = toolimage1;
			stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.SavePng);
			SetTitleBarTheme(_toolBarSave, ZenleRex.Graphics.TaxFormMacAppStrings.SaveReturnButton, NSColor.White, 12f);
			_toolBarSave.Image = ConvertStreamToNSImage (stream, new SizeF (60f, 40f));
			stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.PrintToolBarPng);
			SetTitleBarTheme (_toolBarPrint, ZenleRex.Graphics.TaxFormMacAppStrings.PrintReturnButton, NSColor.White, 12f);
            _toolBarPrint.Image = ConvertStreamToNSImage(stream, new SizeF(60f, 40f));
			stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.ImportPng);
			SetTitleBarTheme (_toolBarWizard, ZenleRex.Graphics.TaxFormMacAppStrings.WizardButton, NSColor.White, 12f);
            _toolBarWizard.Image = ConvertStreamToNSImage(stream, new SizeF(60f, 40f));
			stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.DependPng);
			SetTitleBarTheme (_toolBarDepend, ZenleRex.Graphics.TaxFormMacAppStrings.DependButton, NSColor.White, 12f);
            _toolBarDepend.Image = ConvertStreamToNSImage(stream, new SizeF(60f, 40f));
			stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.RrspPng);
			SetTitleBarTheme (_toolBarRRSP, ZenleRex.Graphics.TaxFormMacAppStrings.RRSPButton, NSColor.White, 12f);
            _toolBarRRSP.Image = ConvertStreamToNSImage(stream, new SizeF(60f, 40f));
			stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.OptimizerToolBarPng);
			SetTitleBarTheme (_toolBarOptimizer, ZenleRex.Graphics.TaxFormMacAppStrings.OptimButton, NSColor.White, 12f);
            _toolBarOptimizer.Image = ConvertStreamToNSImage(stream, new SizeF(60f, 40f));
			stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.ValidateToolBarPng);
			SetTitleBarTheme (_toolBarValidate, ZenleRex.Graphics.TaxFormMacAppStrings.ValidateButton, NSColor.White, 12f);
            _toolBarValidate.Image = ConvertStreamToNSImage(stream, new SizeF(60f, 40f));
			stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.FormsToolBarPng);
			SetTitleBarTheme (_toolBarForms, ZenleRex.Graphics.TaxFormMacAppStrings.FormsButton, NSColor.White, 12f);
            _toolBarForms.Image = ConvertStreamToNSImage(stream, new SizeF(60f, 40f));
			stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.NetFilePng);
			SetTitleBarTheme (_toolBarNetfile, ZenleRex.Graphics.TaxFormMacAppStrings.NetFileCapitalized, NSColor.White, 12f);
            _toolBarNetfile.Image = ConvertStreamToNSImage(stream, new SizeF(60f, 40f));
			stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.HelpToolBarPng);
			SetTitleBarTheme (_toolBarHelp, ZenleRex.Graphics.TaxFormMacAppStrings.HelpButton, NSColor.White, 12f);
            _toolBarHelp.Image = ConvertStreamToNSImage(stream, new SizeF(60f, 40f));
			stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.ImportOneClickPng);
			SetTitleBarTheme (_toolbarImport, ZenleRex.Graphics.TaxFormMacAppStrings.ImportOneClickButton, NSColor.White, 12f);
            _toolbarImport.Image = ConvertStreamToNSImage(stream, new SizeF(60f, 40f));

			stream = Assembly_forms.GetManifestResourceStream (assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.BackgroundPng);
            // The background art is sized 800 by 810.
            _backgroundImage.Image = ConvertStreamToNSImage(stream, new SizeF(800f, 810f));
            
        }

        /// <summary>
        /// Displays the program navigation tutorial images (images like buttons with text on them) in the main about window
        /// </summary>
        private void LoadProgramNavigationTutorialImages()
        {
            // The help, tutorials and how-to buttons get 20-point titles and 100 by 100 images.
            Assembly Assembly_forms = Assembly.GetExecutingAssembly();
			Stream stream = Assembly_forms.GetManifestResourceStream(assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.HelpBntPng);
            SetTitleBarTheme(_helpBnt, ZenleRex.Graphics.TaxFormMacAppStrings.HelpButton, NSColor.White, 20f);
            _helpBnt.Image = ConvertStreamToNSImage(stream, new SizeF(100f, 100f));
			stream = Assembly_forms.GetManifestResourceStream(assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.TutorielsPng);
            SetTitleBarTheme(_tutorielsBnt, ZenleRex.Graphics.TaxFormMacAppStrings.TutorialsButton, NSColor.White, 20f);
            _tutorielsBnt.Image = ConvertStreamToNSImage(stream, new SizeF(100f, 100f));
			stream = Assembly_forms.GetManifestResourceStream(assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.PcwTutorielsPng);
            SetTitleBarTheme(_howToBnt, ZenleRex.Graphics.TaxFormMacAppStrings.HowToSendCalculationsButton, NSColor.White, 20f);
            _howToBnt.Image = ConvertStreamToNSImage(stream, new SizeF(100f, 100f));
        }

        /// <summary>
        /// Loads the main about window image.
        /// </summary>
        private void LoadMainWindowAboutBoxImage()
        {
            // The about image is 580 by 96 and the large start-window buttons 420 by 100. The
            // certified image is loaded only outside trial mode.
            Assembly Assembly_forms = Assembly.GetExecutingAssembly();
			Stream stream = Assembly_forms.GetManifestResourceStream(assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.AboutOSXBntPng);
            _aboutImage.Image = ConvertStreamToNSImage(stream, new SizeF(580f, 96f));
            stream = Assembly_forms.GetManifestResourceStream(assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.OpenPng);
            _openBnt.Image = ConvertStreamToNSImage(stream, new SizeF(420f, 100f));
			stream = Assembly_forms.GetManifestResourceStream(assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.NewPng);
            _newBnt.Image = ConvertStreamToNSImage(stream, new SizeF(420f, 100f));
			stream = Assembly_forms.GetManifestResourceStream(assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.ImportPng);
            _importBnt.Image = ConvertStreamToNSImage(stream, new SizeF(420f, 100f));
			stream = Assembly_forms.GetManifestResourceStream(assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.FacebookBntPng);
            _facebookBnt.Image = ConvertStreamToNSImage(stream, new SizeF(48f, 48f));
			stream = Assembly_forms.GetManifestResourceStream(assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.OfferingPng);
            _donateBnt.Image = ConvertStreamToNSImage(stream, new SizeF(130f, 55f));
            if (!_trial)
            {
				stream = Assembly_forms.GetManifestResourceStream(assemblyName + "." + ZenleRex.Graphics.TaxFormMacAppStrings.VerifiePng);
                _certifiedImg.Image = ConvertStreamToNSImage(stream, new SizeF(130f, 55f));
            }
            // The two labels become clickable links.
            Utilities.MakeLink(_facebookLbl, "http://www.facebook.com/example-page");
            Utilities.MakeLink(_donateLbl, "http://shop.example/produit.php?categorie=P_COMLOGS");

			// Ends by filling the recent-return buttons and menu.
			this.UpdateLastReturnOpenedMenu ();
        }

        /// <summary>
        /// Do the work when the donate bnt is selected, Open safari with the right page
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("Donate:")]
        void Donate(NSObject sender)
        {
            // Opens the shop page with the system's default handler.
            Process.Start("http://shop.example/produit.php?categorie=P_COMLOGS");
        }

        /// <summary>
        /// Do the work when the Facebook bnt is selected, Open safari with the right page
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("FaceBook:")]
        void FaceBook(NSObject sender)
        {
            Process process = Process.Start("http://www.facebook.com/example-page");
        }
        
		void UpdateLastReturnOpenedMenu() {
            // All four buttons are hidden and their paths cleared first, and the delegate's
            // recent-return menu is disabled, so only entries found below appear again.
            NSButton[] buttons = { _return1Bnt, _return2Bnt, _return3Bnt, _return4Bnt };
        
            int i = 0;
            while (i < 4)
                buttons [i++].Hidden = true;
            btn_1 = string.Empty;
            btn_2 = string.Empty;
            btn_3 = string.Empty;
            btn_4 = string.Empty;

            AppDelegate del = NSApplication.SharedApplication.WeakDelegate as AppDelegate;
            if (del != null)
            {
                del.DisableRecentReturns();
                del.MenuNoReturns();
            }
            
            // Each recent entry holds a display name and a path, split at the first StarPsn; the
            // path starts one character after that position.
            StringEnumerator enumerator = TaxEngine.TaxApplication.RecentReturns.GetEnumerator ();
            int ct = 0;
            while (enumerator.MoveNext()) {
                string item = enumerator.Current;
                string name = item.Substring(0, item.IndexOf(ZenleRex.Graphics.TaxFormMacAppStrings.StarPsn, StringComparison.Ordinal));
                string path = item.Substring(item.IndexOf(ZenleRex.Graphics.TaxFormMacAppStrings.StarPsn, StringComparison.Ordinal) + 1);
                // The stored separator in the name is replaced by the English or French one,
                // following the forms language.
                if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.ENGLISH)
                {
                    name = name.Replace(ZenleRex.Graphics.TaxFormMacAppStrings.xmlSeparator, ZenleRex.Graphics.TaxFormMacAppStrings.SepatatorEN);
                }
                else
                {
                    name = name.Replace(ZenleRex.Graphics.TaxFormMacAppStrings.xmlSeparator, ZenleRex.Graphics.TaxFormMacAppStrings.SepatatorFR);
                }
                // Entries whose file no longer exists are skipped and take no button. ct counts
                // only existing files, so the first four existing files are shown in stored order
                // and the rest are ignored.
                if (!File.Exists(path))
                    continue;

				switch ((++ct)) {
				case 1:
					_return1Bnt.Hidden = false;
					_return1Bnt.Title = name;
					btn_1 = path;
					_return1Bnt.ToolTip = path;
					if (del != null)
						del.SetRencentTitle(1, name);
					break;
				case 2:
					_return2Bnt.Hidden = false;
					_return2Bnt.Title = name;
					btn_2 = path;
					_return2Bnt.ToolTip = path;
					if (del != null)
						del.SetRencentTitle(2, name);
					break;
				case 3:
					_return3Bnt.Hidden = false;
					_return3Bnt.Title = name;
					btn_3 = path;
					_return3Bnt.ToolTip = path;
					if (del != null)
						del.SetRencentTitle(3, name);
					break;
				case 4:
					_return4Bnt.Hidden = false;
					_return4Bnt.Title = name;
					btn_4 = path;
					_return4Bnt.ToolTip = path;
					if (del != null)
						del.SetRencentTitle(4, name);
					break;
				}
			}	
		}
        #endregion
        
        #region Function to open returns
        /// <summary>
        /// Recent return button clicked
        /// </summary>
        /// <param name="sender">sender object.</param>
        [Action("RecentReturnClick:")]
        void RecentReturnClick(NSObject sender)
        {
            // The button's Tag, 1 to 4, picks the stored path; a sender that is not a button does
            // nothing.
            NSButton button = sender as NSButton;
            if (button != null)
            {
                OpenRecentReturn(button.Tag);
            }
        }

        /// <summary>
        /// Open recent return
        /// </summary>
        /// <param name="id">Identifier.</param>
        public void OpenRecentReturn(int id)
        {
            // Any other id does nothing.
            switch (id)
            {
                case 1:
                    OpenRecentReturn(btn_1);
                    break;
                case 2:
                    OpenRecentReturn(btn_2);
                    break;
                case 3:
                    OpenRecentReturn(btn_3);
                    break;
                case 4:
                    OpenRecentReturn(btn_4);
                    break;
            }
        }

        /// <summary>
        /// Opens the recent return.
        /// </summary>
        /// <param name="fielName">Fiel name.</param>
        public void OpenRecentReturn(string fielName)
        {
            // An empty path, as an unused button holds, opens nothing.
            if ((fielName.Length > 0))
            {
                try
                {
                    SetCursor(true);
                    // SuspendUI stays true while the file opens and is reset in finally, whether
                    // the open succeeds, fails or throws.
                    TaxEngine.TaxApplication.SuspendUI = true;
                    if (OpenReturn(fielName))
                    {
                        IsVisible = false;
                        _ZenleRexEditor.IsVisible = true;
                        AppDelegate del = NSApplication.SharedApplication.WeakDelegate as AppDelegate;
                        if (del != null)
                        {
                            del.ReturnOpen();
                        }
                    }
                    return;
                }
                catch (Exception ex)
                {
                    DisplayError(this, "An error occured while opening the file :\n" +
                                                        ex.Message + "\nVersion : " + TaxEngine.TaxFormProcessor.CurrentVersion + "(" +
                                                        TaxEngine.TaxFormProcessor.BuildDate + " - " +
                                                        Environment.Version,
                              "An error occured while opening the file :\n" +
                                                                ex.Message + "\nVersion : " + TaxEngine.TaxFormProcessor.CurrentVersion + "(" +
                                                                TaxEngine.TaxFormProcessor.BuildDate + " - " +
                                                                Environment.Version,
                              TaxEngine.TaxEngineSeverity.ERROR);
                }
                finally
                {
                    SetCursor(false);
                    TaxEngine.TaxApplication.SuspendUI = false;
                }
            }
        }
        #endregion
        
        #region Toolbar buttons handling
        /// <summary>
        /// On click open the dependants wizard/helper
        /// </summary>
        /// <param name="sender">sender object.</param>
        [Action("ToolBarDependants:")]
        void ToolBarDependants(NSObject sender)
        {
            // Dependants are edited in a GenericDialog over the editor; the finally clears
            // _parentWindow.
            DependantInfo info = new DependantInfo();
            GenericDialog dialog = new GenericDialog();
            dialog.SetClient(info);
            try
            {
                bool b = dialog.ShowModal(_ZenleRexEditor);
            }
            finally
            {
                _parentWindow = null;
            }
        }

        /// <summary>
        /// On click open the Forms window
        /// </summary>
        /// <param name="sender">sender object.</param>
        [Action("ToolBarForms:")]
        void ToolBarForms(NSObject sender)
        {
            // The forms picker shows both form sets; changes are applied only when it closes with
            // OK.
            bool isRefresh = false;
			TaxForms taxForms = new TaxForms(_federalForms, _provinceForms);
            try
            {
                // While the picker is up, messages attach to its window through CurrentWindow.
                _parentWindow = taxForms.Window;
                if (taxForms.ShowModal(_ZenleRexEditor))
                {
                    _parentWindow = null;
                    ZenleRex.Forms.ZenleRexForm[] array;
                    array = _federalForms.AllForms;    // Load them if necessary
                    // A changed form that was not loaded is added; a changed loaded form is
                    // removed from its set and from the explorer. changed is cleared so the next
                    // run starts fresh.
                    for (int i = 0; i < array.Length; i++)
                    {
                        if ((array[i] != null) && (array[i].changed == true))
                        {
                            if (array[i].loaded == false)
                            {
                                _federalForms.AddForm(array[i].name);
                            }
                            else
                            {
                                _federalForms.RemoveForm(array[i].name);
                                _taxFormsExplorer.RemoveFedForm(array[i].name);
                            }
                            array[i].changed = false;
                            isRefresh = true;
                        }
                    }

                    array = _provinceForms.AllForms;    // Load them if necessary
                    for (int i = 0; i < array.Length; i++)
                    {
                        if ((array[i] != null) && (array[i].changed == true))
                        {
                            if (array[i].loaded == false)
                            {
                                _provinceForms.AddForm(array[i].name);
                            }
                            else
                            {
                                _provinceForms.RemoveForm(array[i].name);
                                _taxFormsExplorer.RemoveProvForm(array[i].name);
                            }
                            array[i].changed = false;
                            isRefresh = true;
                        }
                    }
                }
            }
            finally
            {
                _parentWindow = null;
            }
            // The forms explorer is refreshed once when anything changed.
            if (isRefresh)
            {
                _taxFormsExplorer.Refresh();
            }
        }

        /// <summary>
        /// Warns that the feature is not available in the demonstration version
        /// </summary>
        private void NoNetFileWarning()
        {
            // Shown instead of netfiling and T1135 filing in trial mode.
            DialogResult res = Utilities.ShowMessage(CurrentWindow, ZenleRex.Graphics.TaxFormMacAppStrings.DemoVersionMessage, "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST, MessageBoxButtons.Close, MessageBoxIcon.Information);
        }

        /// <summary>
        /// On click to start the NetFile Wizard
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("ToolBarNetfile:")]
        void ToolBarNetfile(NSObject sender)
        {
            StartNetfile();
        }

        /// <summary>
        /// Confirms the personal information before using NetFiling
        /// </summary>
        public void StartNetfile()
        {
            // Trial mode, a save question not answered Yes, or a Save As that left the data
            // unsaved each stops netfiling.
            if (_trial)
            {
                NoNetFileWarning();
                return;
            }
            if (ConfirmSave() != DialogResult.Yes)
            {
                return;
            }
            if (!_taxMgrProcessor.DataSaved)
            {
                return;
            }
			// SIN and postal code come from the header. For Quebec, the spouse SIN and postal code
			// are read from the form header table as well.
			string sin = _taxMgrProcessor.GetString (ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSIN);
			string postCode = _taxMgrProcessor.GetString (ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderTaxClientPostalCode);
			string spouseSin = string.Empty;
			string spousePostCode = string.Empty;
            bool isNotQuebec = true;
			if (_taxMgrProcessor.ProvSymbol.Equals (ZenleRex.Graphics.TaxFormMacAppStrings.ProvinceTaxFormQC)) {
                isNotQuebec = false;
				spouseSin = _taxMgrProcessor.GetString (ZenleRex.Graphics.TaxFormCommon.FormHeaderTable, ZenleRex.Graphics.TaxFormCommon.SpouseSin);
				spousePostCode = _taxMgrProcessor.GetString (ZenleRex.Graphics.TaxFormCommon.FormHeaderTable, ZenleRex.Graphics.TaxFormCommon.PostalCode);
			}

            // Ask the user to confirm the SIN and postal code
			if (sin.Length > 4) {
				// The confirmation appears only when the SIN has more than four characters and,
				// for Quebec, the spouse SIN too; shorter values skip it and go straight to the
				// wizard.
				if (isNotQuebec || spouseSin.Length > 4) {
					string message = string.Empty;
					string captionSuffix = string.Empty;
					if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.FRENCH) {
						captionSuffix = ZenleRex.Graphics.TaxFormMacAppStrings.MessageYourPerInfo;
						if (isNotQuebec) {
							message = message + ZenleRex.Graphics.TaxFormMacAppStrings.PreMiddleTwice
							+ postCode + ZenleRex.Graphics.TaxFormMacAppStrings.MiddleTwice + sin + ZenleRex.Graphics.TaxFormMacAppStrings.PostPlease;
						} else {
							message = message + ZenleRex.Graphics.TaxFormMacAppStrings.Pre
							+ postCode + ZenleRex.Graphics.TaxFormMacAppStrings.Mid1 + sin + ZenleRex.Graphics.TaxFormMacAppStrings.Mid2Middle + spousePostCode + ZenleRex.Graphics.TaxFormMacAppStrings.Mid3 + spouseSin + ZenleRex.Graphics.TaxFormMacAppStrings.PostPlease;
						}
					} else {
						// The English message ends with the reminder question; the French one does
						// not.
						captionSuffix = ZenleRex.Graphics.TaxFormMacAppStrings.MessageYourPerInfo;
						if (isNotQuebec) {
							message = message + ZenleRex.Graphics.TaxFormMacAppStrings.PreHelloDialogFootnote2
							+ postCode + ZenleRex.Graphics.TaxFormMacAppStrings.InsertPostalCodePrefix + sin;
						} else {
							message = message + ZenleRex.Graphics.TaxFormMacAppStrings.PreForFrenchPartFirst
							+ postCode + ZenleRex.Graphics.TaxFormMacAppStrings.InsertPostalCodePrefix + sin + ZenleRex.Graphics.TaxFormMacAppStrings.MiddleHelloDialog + spousePostCode + ZenleRex.Graphics.TaxFormMacAppStrings.PostHelloDialog + spouseSin;
						}
						message += ZenleRex.Graphics.TaxFormMacAppStrings.DoYouWantReminder;
					}
					DialogResult res = Utilities.ShowMessage(CurrentWindow, message, "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST 
					                                         + captionSuffix, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					// Any answer but Yes stops before the wizard opens.
					if (res != DialogResult.Yes) {
						return;
					}
				}
			}
            // NetfileWizard(false) runs modally over the editor, with _parentWindow set to its
            // window until it closes.
            NetfileWizard netfileWizard = new NetfileWizard(false);
            try
            {
                _parentWindow = netfileWizard.Window;
                netfileWizard.ShowModal(_ZenleRexEditor);
            }
            finally
            {
                _parentWindow = null;
            }
        }

        /// <summary>
        /// Toolbar the netile.
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("ToolBarNetile:")]
        void ToolBarNetile(NSObject sender)
        {
            StartNetfile();
        }

        /// <summary>
        /// Toolbar the new.
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("ToolBarNew:")]
        void ToolBarNew(NSObject sender)
        {
            NewReturn(false);
        }

        /// <summary>
        /// Toolbar the open.
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("ToolBarOpen:")]
        void ToolBarOpen(NSObject sender)
        {
            OpenReturn();
        }

        /// <summary>
        /// Handles Optimizer Dialog Calls
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("ToolBarOptimizer:")]
        void ToolBarOptimizer(NSObject sender)
        {
            // When Optimizer.CanInvoke is false, an information message is shown over the editor
            // instead of the optimizer.
            if (!Optimizer.CanInvoke)
            {
				DialogResult dres = Utilities.ShowMessage(_ZenleRexEditor, TaxEngine.TaxEngineNLS.ErrorMessage(TaxEngine.MSGID.MSG_NO_DEPENDANT_OAS), "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Optimizer optimizer = new Optimizer();
            optimizer.ShowModal(_ZenleRexEditor);
        }

        /// <summary>
        /// Toolbar the print.
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("ToolBarPrint:")]
        void ToolBarPrint(NSObject sender)
        {
            PrintReturn();
        }

        /// <summary>
        /// Prints the return.
        /// </summary>
        public void PrintReturn()
        {
            // Trial mode shows the print demo message. A save question not answered Yes, or data
            // still unsaved after it, stops printing.
            if (_trial)
            {
				DialogResult res = Utilities.ShowMessage(CurrentWindow, ZenleRex.Graphics.TaxFormMacAppStrings.DemoPrintMessage, "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST, MessageBoxButtons.Close, MessageBoxIcon.Information);
                return;
            }
            if (ConfirmSave() != DialogResult.Yes)
            {
                return;
            }
            if (!_taxMgrProcessor.DataSaved)
            {
                return;
            }
            // The print helper gets the full return, federal and provincial, then goes to
            // NetfileWizard(true).
            _printHelperView.taxProcessor = _taxProcessor;
            _printHelperView.federalForms = _federalForms;
            _printHelperView.provincialForms = _provinceForms;
            _printHelperView.PrintProvOnly = false;
            _printHelperView.PartialReturn = false;
            NetfileWizard netfileWizard = new NetfileWizard(true);
            try
            {
                netfileWizard._printHelperView = _printHelperView;
                _parentWindow = netfileWizard.Window;
                netfileWizard.ShowModal(_ZenleRexEditor);
            }
            finally
            {
                _parentWindow = null;
            }
        }

        /// <summary>
        /// Toolbar the RR.
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("ToolBarRRSP:")]
        void ToolBarRRSP(NSObject sender)
        {
            RRSPWindow helper = new RRSPWindow();
            try
            {
                _parentWindow = helper.Window;
                bool b = helper.ShowModal(_ZenleRexEditor);
            }
            finally
            {
                _parentWindow = null;
            }
        }

        /// <summary>
        /// Shows T7 RRSP Helper Window
        /// </summary>
        public void RRSP()
        {
            ToolBarRRSP(null);
        }

        /// <summary>
        /// Toolbar the save.
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("ToolBarSave:")]
        void ToolBarSave(NSObject sender)
        {
            SaveReturn();
        }

		/// <summary>
		/// Saves the return.
		/// </summary>
		public void SaveReturn()
		{
			// Saves in place when the return has a file, else goes to SaveReturnAs. Any exception
			// is shown with version details.
			try {
				if ((_fileName != null) && (_fileName.Length > 0)) {
					bool check = false;
					TaxEngine.TaxProcessor procSpouse = null;
					// For linked returns the spouse's processor is found through the spouse
					// manager's SIN.
					if (_taxMgrProcessor.IsLinkedReturns) {
						TaxPayer tp = _taxFileExplorer.TPforSIN (_taxMgrProcessor.SpouseEngineMgr.SIN);
						procSpouse = tp.Processor;
					}
					// With no attempts left a SIN change cannot be saved, unless the spouse's SIN
					// changed too; that case goes on to the rebuild below.
					if (_taxProcessor.SinChanged && _attempts <= 0)		// NO more attempts allowed
					{
						if (procSpouse == null || !procSpouse.SinChanged) {
							string str1 = TaxEngine.TaxEngineNLS.ErrorMessage1 (TaxEngine.MSGID.MSG_CHECK_ATTEMPTS,
								                     Convert.ToString (kMaxAttempts));
							string str2 = string.Empty;
							if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.FRENCH) {
								str2 = str1;
								str1 = string.Empty;
							}
							DisplayError (this, str1, str2, TaxEngine.TaxEngineSeverity.ERROR);
							return;
						}
					}
					// When both linked returns changed SIN, the file is rebuilt in place holding
					// both returns. Once it is, both SinChanged flags are cleared and OldSIN is reset
					// to -1 on each processor; a failed rebuild throws into the catch below. This
					// path returns before the counter is touched, so it costs no attempt and shows
					// no count.
					if (_taxProcessor.SinChanged && procSpouse != null && procSpouse.SinChanged) {
						SaveAndChangeFileNames ();
						_taxProcessor.SinChanged = false;
						procSpouse.SinChanged = false;
						_taxProcessor.OldSIN = procSpouse.OldSIN = -1;
						return;
					}
					// The normal path saves into the open database and closes its driver, then
					// spends one attempt if the SIN changed and stores the count.
					_taxMgrProcessor.Save ();
					_taxMgrProcessor.CloseDriverDb ();
					if (_taxProcessor.SinChanged) {
						--_attempts;
						TaxEngine.ApplicationStorage.SetProperty (ZenleRex.Graphics.TaxFormMacAppStrings.Attempts, Convert.ToString (_attempts));
						_taxProcessor.SinChanged = false;
						_sinChangeSaved = true;
						check = true;
					}
					// The spouse manager, when linked and found, is saved into its database the
					// same way.
					if (_taxMgrProcessor.IsLinkedReturns) {
						int id = _taxMgrProcessor.SpouseReturnId;
						if (id != -1) {
							// Save other engine, no need for attempts update it's done linked
							TaxEngine.TaxEngineManager mgr = TaxEngine.TaxApplication.EngineForId (id);
							mgr.Save ();
							mgr.CloseDriverDb ();
						}
					}
					// Update the number of attempts left
					if (check) {
						string s1 = TaxEngine.TaxEngineNLS.ErrorMessage1 (TaxEngine.MSGID.MSG_ATTEMPTS,
							            Convert.ToString (_attempts));
						string s2 = string.Empty;
						if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.FRENCH) {
							s2 = s1;
							s1 = string.Empty;
						}
						DisplayError (this, s1, s2, TaxEngine.TaxEngineSeverity.INFO);
					}
				} else {
					SaveReturnAs ();
				}
			} catch (Exception ex) {
				DisplayError (this, "An error occured while saving the file :\n" +
					ex.Message + "\nVersion : " + TaxEngine.TaxFormProcessor.CurrentVersion + "(" +
					TaxEngine.TaxFormProcessor.BuildDate + " - " +
					Environment.Version,
					"An error occured while saving the file :\n" +
					ex.Message + "\nVersion : " + TaxEngine.TaxFormProcessor.CurrentVersion + "(" +
					TaxEngine.TaxFormProcessor.BuildDate + " - " +
					Environment.Version,
					TaxEngine.TaxEngineSeverity.ERROR);
			}
		}
		/// <summary>
		/// Recreates the return file with the current data, keeping a backup copy until done
		/// </summary>
		private void SaveAndChangeFileNames()
		{
			// finalFile is the return path plus the backup extension; the finally deletes it
			// whichever way the method ends.
			string finalFile = _fileName + ZenleRex.Graphics.TaxFormMacAppStrings.BackupFileExtenstion;
			TaxEngine.SQLiteDbDriver dbDriver = null;
			try {
				// The database is closed so that the file can be copied and deleted; a new file is
				// then made at the same path with the same password.
				_taxMgrProcessor.CloseDb ();
				System.IO.File.Copy(_fileName, finalFile, true);
				System.IO.File.Delete(_fileName);

				dbDriver = new TaxEngine.SQLiteDbDriver (_fileName, _taxMgrProcessor.Password);
				dbDriver.CreateNewDb ();
				// The current return and then the spouse return are written into the one new file.
				_taxMgrProcessor.SaveAsToDb (dbDriver);
				_taxMgrProcessor.CloseDriverDb ();
				if (_taxMgrProcessor.IsLinkedReturns) {
					int id = _taxMgrProcessor.SpouseReturnId;
					if (id != -1) {
						// Save other engine with same name
						TaxEngine.TaxEngineManager mgr = TaxEngine.TaxApplication.EngineForId (id);
						mgr.SaveAsToDb (dbDriver);
						mgr.CloseDriverDb ();
                        // Keep the same password for the spouse return
                        mgr.Password = _taxMgrProcessor.Password;
					}
				}
			}
			catch (Exception) {
				// On failure, the backup is copied back when no file exists at the original path
				// or a new file was begun there, and the error goes on to the caller.
				if (!File.Exists (_fileName) || dbDriver != null)
					if (File.Exists (finalFile))
						File.Copy (finalFile, _fileName,true);
				throw;
			} finally {
				if (finalFile != null && finalFile.Length > 0 && File.Exists (finalFile))
					File.Delete (finalFile);
			}
		}
        /// <summary>
        /// Toolbar the validat.
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("ToolBarValidate:")]
        void ToolBarValidat(NSObject sender)
        {
            Validate();
        }

        /// <summary>
        /// Validate the current tax return
        /// </summary>
        public void Validate()
        {
            // Netfile validation runs with engine notifications off. PostProcessNetfile always
            // follows ProcessNetfileOnlyLines, either in the try or, after a failure, in finally.
            StringCollection errors = new StringCollection();
            TaxEngine.NetfileEfileHandlerInterface netfileHandler = _taxMgrProcessor.NetfileEfileHandler;
            bool doPostProcessNetfull = false;
            try
            {
                _taxMgrProcessor.DisableNotification = true;
                netfileHandler.ProcessNetfileOnlyLines();
                doPostProcessNetfull = true;
				// Quebec returns are validated with the Quebec flag set.
				errors = netfileHandler.ValidateForNetfile(_taxProcessor.ProvSymbol.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.ProvinceTaxFormQC));
                netfileHandler.PostProcessNetfile();
                doPostProcessNetfull = false;
                _taxMgrProcessor.DisableNotification = false;
                // Errors are listed in red and end validation; with no errors, netfile warnings
                // are listed in blue.
                if (errors.Count != 0)
                {
                    GenerateNetfileMessages(errors, true);
                    return;
                }
                else
                {
                    errors = _taxProcessor.GetNetfileWarnings();
                    if (errors.Count != 0)
                    {
                        GenerateNetfileMessages(errors, false);
                        return;
                    }
                }
            }
            catch (Exception)
            { }
            finally
            {
                if (doPostProcessNetfull)
                    netfileHandler.PostProcessNetfile();
                if (_taxMgrProcessor.DisableNotification)
                    _taxMgrProcessor.DisableNotification = false;
            }
            // Reached after an exception or when there are neither errors nor warnings. An empty
            // list shows the no-problem message.
            GenerateNetfileMessages(errors, false);
        }

        /// <summary>
        /// Generates the netfile messages.
        /// </summary>
        /// <param name="messages">Messages.</param>
        /// <param name="isErrors">If set to <c>true</c> is errors.</param>
        private void GenerateNetfileMessages(StringCollection messages, bool isErrors)
        {
            try
            {
                string msg = string.Empty;
                NSColor color = NSColor.Blue;
                // The messages view is cleared, then a bold 12-point heading is inserted: red for
                // errors, blue for warnings and for the empty case.
                _messagesTextView.TextStorage.SetString(new NSMutableAttributedString(string.Empty));
                if (messages.Count == 0)
                {
                    msg = "\n" + TaxEngine.TaxEngineNLS.ErrorMessage(TaxEngine.MSGID.MSG_NONETFILE);
                }
                else if (isErrors)
                {
                    msg = TaxEngine.TaxEngineNLS.ErrorMessage(TaxEngine.MSGID.MSG_ERRORS);
                    color = NSColor.Red;
                }
                else
                {
                    msg = TaxEngine.TaxEngineNLS.ErrorMessage(TaxEngine.MSGID.MSG_WARNINGS);
                }
                NSMutableAttributedString attrtitle = new NSMutableAttributedString(msg);

                int titleLength = msg.Length;
                attrtitle.AddAttribute(NSAttributedString.ForegroundColorAttributeName,
                                       color, new NSRange(0, titleLength));

                NSFont font = NSFontManager.SharedFontManager.FontWithFamily("Arial",
                                                         NSFontTraitMask.Bold,
                                                         2,     // value of 0 - 15
                                                         12f);
                attrtitle.AddAttribute(NSAttributedString.FontAttributeName,
                                       font, new NSRange(0, titleLength));
                _messagesTextView.InsertText(attrtitle);
                color = NSColor.Black;
                // Each message follows in black regular type, between the ErrorText2 prefix and a
                // new line.
                foreach (string s in messages)
                {
                    msg = ZenleRex.Graphics.TaxFormMacAppStrings.ErrorText2 + s + ZenleRex.Graphics.TaxFormMacAppStrings.MessageNewLine;
                    attrtitle = new NSMutableAttributedString(msg);
                    titleLength = msg.Length;
                    attrtitle.AddAttribute(NSAttributedString.ForegroundColorAttributeName,
                                           color, new NSRange(0, titleLength));

                    font = NSFontManager.SharedFontManager.FontWithFamily("Arial",
                                                             NSFontTraitMask.Unbold,
                                                             2,     // value of 0 - 15
                                                             12f);
                    attrtitle.AddAttribute(NSAttributedString.FontAttributeName,
                                           font, new NSRange(0, titleLength));
                    _messagesTextView.InsertText(attrtitle);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Toolbar the wizard.
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("ToolBarWizard:")]
        void StartWizard(NSObject sender)
        {
            // The toolbar runs the wizard for an existing return; StartWizard() with no argument
            // runs it as a new one.
            StartWizard(false);
        }

        /// <summary>
        /// Starts the wizard.
        /// </summary>
        public void StartWizard()
        {
            StartWizard(true);
        }
        
        /// <summary>
        /// Shows the wizard and reloads the forms when the return requires it
        /// </summary>
        /// <param name="isNew">If set to <c>true</c> is new.</param>
        public void StartWizard(bool isNew)
        {
			// Province, SIN, married state and the linked spouse's SIN are read before the wizard,
			// so that changes can be detected afterwards.
			string prov = _taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderTaxClientProvince).ToString();
			int sin = Convert.ToInt32(_taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSIN));
            bool isMarried = _taxMgrProcessor.IsMaried;
            int spouseSin = -1;
            if (_taxMgrProcessor.IsLinkedReturns)
            {
				spouseSin = Convert.ToInt32 (_taxMgrProcessor.GetData (_taxMgrProcessor.SpouseReturnId, ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSIN));
            }
            // The wizard controller is made once and reused, with its theme set again on reuse.
            if (_wizardController == null)
            {
                _wizardController = new WizardController(isNew);
            }
            else
            {
                _wizardController.SetTheme();
            }
            _wizardController.IsNewReturn = isNew;
            NSWindow parentWindow;
            try
            {
                // CurrentWindow is taken before _parentWindow is set, so the wizard is shown over
                // the window that was current.
                parentWindow = CurrentWindow;
                _parentWindow = _wizardController.Window;
                _wizardController.ShowModal(parentWindow);
                UpdateTitleBarThemes();
            }
            finally
            {
                _parentWindow = null;
            }
			int newsin = Convert.ToInt32(_taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSIN));
            // A changed SIN marks the processor and updates the explorer. If the new SIN is the
            // spouse's old one, the spouse return is marked too, keeps that SIN as OldSIN and
            // takes the old SIN in the explorer: e.g. SINs A and B, changed to B, gives the spouse
            // A.
            if (sin != newsin)
            {
                _taxProcessor.SinChanged = true;
                _taxFileExplorer.UpdateCurrentReturnSin(newsin);
                if (newsin == spouseSin)
                {
                    TaxPayer tp = _taxFileExplorer.TPforSIN(spouseSin);
                    TaxEngine.TaxProcessor proc = tp.Processor;
                    proc.SinChanged = true;
                    proc.OldSIN = spouseSin;
                    _taxFileExplorer.UpdateSin(spouseSin, sin);
                }
            }
            // When the return was married before the wizard and is not now, spouse income, RRSP,
            // deductions, names and link id are cleared.
            if (isMarried)
            {
                // Remove the spouse information when the return is no longer married
                if (!_taxMgrProcessor.IsMaried)
                {
					_taxMgrProcessor.SetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSpouseIncome, 0.0);
					_taxMgrProcessor.SetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSpouseRRSP, 0.0);
					_taxMgrProcessor.SetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSpouseDeductions, 0.0);
					_taxMgrProcessor.SetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderPrimaryContributorName, string.Empty);
					_taxMgrProcessor.SetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSpouseName, string.Empty);
					_taxMgrProcessor.SetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderLinkedReturnId, string.Empty);
                }
            }
            // When the wizard asks for a refresh, a province change that is more than a language
            // variant rebuilds the processor and the whole editor; otherwise only the form header
            // is refreshed again.
            if (_wizardController.RequiresRefresh)
            {
                GC.Collect();
                try
                {
					_taxMgrProcessor.RefreshTable(ZenleRex.Graphics.TaxFormCommon.FormHeaderTable);
					if (!ValidateFormsExistingFormLoadingChange(prov, _taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderTaxClientProvince).ToString()))
                    {
						ShowMessage("ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST, TaxEngine.TaxEngineNLS.ErrorMessage(TaxEngine.MSGID.MSG_WIZARD));
                        SetCursor(true);
                        // The old processor is deactivated and all processors are cleared before
                        // the rebuild.
                        _taxProcessor.Deactivate();
                        _taxProcessor = null;
                        _taxMgrProcessor.ClearProcessors();
                        // For linked returns the spouse's processor is rebuilt and selected first.
                        // The spouse's net income is read while the spouse is active, then the
                        // current return is activated again by its SIN and that value is written
                        // as its spouse income.
                        if (_taxMgrProcessor.IsLinkedReturns)
                        {
                            int spouseid = _taxMgrProcessor.SpouseReturnId;
							int tsin = Convert.ToInt32(_taxMgrProcessor.GetData(spouseid, ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSIN));
                            int spouseId = _taxMgrProcessor.Activate(tsin);
                            ZenleRex.TaxReturnsMgr mgr = new ZenleRex.TaxReturnsMgr(this);
                            _taxProcessor = mgr.CreateTaxProcessor(true, spouseid, true);
                            _taxMgrProcessor.DisableNotification = true;
                            string symbol = _taxProcessor.ProvSymbol;
                            // Outside the four listed provinces, schedule 21 is removed from the
                            // federal set.
                            if (!symbol.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.ONForCC)
                            && !symbol.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.NLForCC)
                            && !symbol.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.PEIForCC)
                            && !symbol.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.NSForCC))
                            {
                                _federalForms.RemoveForm(ZenleRex.Graphics.TaxFormMacAppStrings.Schedule21Form);
                            }
                            _taxMgrProcessor.DisableNotification = false;
                            _taxFileExplorer.UpdateCurrentReturn(tsin, _taxProcessor);
                            SelectReturn(tsin, _taxProcessor);
							double bv = _taxMgrProcessor.GetValue(ZenleRex.Graphics.TaxFormCommon.SpouseTable, ZenleRex.Graphics.TaxFormCommon.SpouseNetIncome);
                            // Activate the new current return
                            int id = _taxMgrProcessor.Activate(newsin);
							_taxMgrProcessor.SetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSpouseIncome, bv);
                        }
                        // RefreshReturn rebuilds the current return's processor and editor.
                        RefreshReturn();
                    }
                    else
                    {
						_taxMgrProcessor.RefreshTable(ZenleRex.Graphics.TaxFormCommon.FormHeaderTable);
                    }
                }
                finally
                {
                    SetCursor(false);
                }
            }
            else
            {
                GC.Collect();
            }
            // Pages are refreshed whichever path was taken.
            ZenleRex.Graphics.TaxFormScrollableCanves.NeedsRefresh();
        }

        private void RefreshReturn()
        {
            // A new processor is built for the current id, its provincial netfile table becomes
            // the print mapping, and outside the four listed provinces the T183 form is dropped.
            // The engine's IO database is then reloaded from memory with notifications off.
            ZenleRex.TaxReturnsMgr mgr = new ZenleRex.TaxReturnsMgr(this);
            _taxProcessor = mgr.CreateTaxProcessor(true, _currentReturnId, true);
			_taxMgrProcessor.PrintMappingTable = _taxProcessor.GetProvNetFileTable();
			_taxMgrProcessor.DisableNotification = true;
            string symbol = _taxProcessor.ProvSymbol;
            if (!symbol.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.ONForCC)
                && !symbol.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.NLForCC)
                && !symbol.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.PEIForCC)
                && !symbol.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.NSForCC))
            {
                _federalForms.RemoveForm(ZenleRex.Graphics.TaxFormMacAppStrings.T183Form);
            }
            _taxMgrProcessor.ReInitIODbFromMemory();
            _taxMgrProcessor.DisableNotification = false;
			// The explorer gets the new processor under the header's SIN, and SelectReturn
			// rebuilds the editor.
			int sin = Convert.ToInt32(_taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSIN));
            _taxFileExplorer.UpdateCurrentReturn(sin, _taxProcessor);
            SelectReturn(sin, _taxProcessor);
        }
        /// <summary>
        /// Checks whether the new province is the old one, possibly named in the other language.
        /// If it is not, the forms must be reloaded after the wizard dialog has closed
        /// </summary>
        /// <returns><c>true</c>, if the loaded forms can stay, <c>false</c> otherwise.</returns>
        /// <param name="oldProv">Old Province.</param>
        /// <param name="prov">Province.</param>
        private bool ValidateFormsExistingFormLoadingChange(string oldProv, string prov)
        {
            // The same value, or the other-language spelling of the same province, keeps the
            // loaded forms: e.g. BCFr then BC gives true, ON then QC gives false.
            if (oldProv.Equals(prov))
                return true;
            if (oldProv != null)
            {
                switch (oldProv)
                {
                    case ZenleRex.Graphics.TaxFormMacAppStrings.BCFr:
                        return prov.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.BC);
                    case ZenleRex.Graphics.TaxFormMacAppStrings.NLFr:
                        return prov.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.NL);
                    case ZenleRex.Graphics.TaxFormMacAppStrings.PEIFr:
                        return prov.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.PEI);
                    case ZenleRex.Graphics.TaxFormMacAppStrings.NSFr:
                        return prov.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.NS);
                    case ZenleRex.Graphics.TaxFormMacAppStrings.NBFr:
                        return prov.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.NB);
                    case ZenleRex.Graphics.TaxFormMacAppStrings.NTFr:
                        return prov.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.NT);
                    case ZenleRex.Graphics.TaxFormMacAppStrings.BC:
                        return prov.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.BCFr);
                    case ZenleRex.Graphics.TaxFormMacAppStrings.NL:
                        return prov.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.NLFr);
                    case ZenleRex.Graphics.TaxFormMacAppStrings.PEI:
                        return prov.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.PEIFr);
                    case ZenleRex.Graphics.TaxFormMacAppStrings.NS:
                        return prov.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.NSFr);
                    case ZenleRex.Graphics.TaxFormMacAppStrings.NB:
                        return prov.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.NBFr);
                    case ZenleRex.Graphics.TaxFormMacAppStrings.NT:
                        return prov.Equals(ZenleRex.Graphics.TaxFormMacAppStrings.NTFr);
                }
            }
            return false;
        }
        
        /// <summary>
        /// Toolbuttones the new click Event 
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("ToolButtonNew:")]
        void ToolButtonNewClick(NSObject sender)
        {
            try
            {
                // Errors while starting a new return are shown as a message.
                NewReturn(false);
            }
            catch (Exception e)
            {
                bool b = ShowMessage ("Error at CreateNewReturn", e.Message);
            }
        }

        /// <summary>
        /// Handle an open request from first timers
        /// </summary>
        /// <param name="sender"></param>
        [Action("ToolButtonOpen:")]
        void ToolButtonOpenClick(NSObject sender)
        {
            OpenReturn();
        }

        /// <summary>
        /// Opens a new return
        /// </summary>
        /// <param name="import">If set to <c>true</c> import.</param>
        public void NewReturn(bool import)
        {
			// With no attempts left no new return can be made; the message names kMaxAttempts.
			if (_attempts <= 0)
			{
				string al = Convert.ToString(kMaxAttempts);
				DisplayError(this, "Vous avez dépasser le nombre d'attempts de " + al,
				          "You have exceeded the maximum attempts of  " + al, TaxEngine.TaxEngineSeverity.ERROR);
				return;
			}
            if (ConfirmSave() == DialogResult.Cancel)
            {
                return;
            }

            ZenleRex.TaxReturnsMgr retMgr = new ZenleRex.TaxReturnsMgr(this);
            // The current id and SIN are kept when a return is open, so a cancelled wizard can go
            // back to it; with no return open they stay -1 and 0.
            int currentId = -1;
			int sin = 0;
            if (_taxMgrProcessor.NumberOfReturns() != 0)
            {
                currentId = _currentReturnId;
				sin = Convert.ToInt32(_taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderSIN));
            }
            // The new return is created in the engine before the wizard opens, so the wizard fills
            // it.
            _currentReturnId = TaxEngine.TaxApplication.NewReturn(true).ID;
            if (_wizardController == null)
            {
                _wizardController = new WizardController(true);
            }
            else
            {
                _wizardController.SetTheme();
            }
            _wizardController.IsNewReturn = true;
            // Import runs before the wizard is shown.
            if (import)
            {
                bool b = _wizardController.ImportReturn();
            }
            try
            {
                NSWindow parentWindow = CurrentWindow;
                _parentWindow = _wizardController.Window;
                _wizardController.ShowModal(parentWindow);
                UpdateTitleBarThemes();
            }
            finally
            {
                _parentWindow = null;
            }
            // On Cancel the new engine return is removed, the previous one is activated again by
            // SIN with its id restored, and the first explorer entry is selected.
            if (_wizardController.CancelPressed == true)
            {
                // Remove the new return and go back to the previous one
                TaxEngine.TaxApplication.RemoveReturnById(_currentReturnId);
                if (sin != 0 && currentId != -1)
                {
                    int id = _taxMgrProcessor.Activate(sin);
					_currentReturnId = currentId;
                    if (_taxMgrProcessor.NumberOfReturns() != 0)
                    {
                        if (TaxFileExplorer != null && TaxFileExplorer.ReturnsCount > 0)
                        {
                            TaxFileExplorer.Select(0);
                        }
                    }
                }
                GC.Collect();
                return;
            }
            GC.Collect();
            // The editor is shown the first time a return exists.
            if (!_ZenleRexEditor.IsVisible)
            {
                IsVisible = false;
                _ZenleRexEditor.IsVisible = true;
                AppDelegate del = NSApplication.SharedApplication.WeakDelegate as AppDelegate;
                if (del != null)
                {
                    del.ReturnOpen();
                }
            }
            // TaxReturnsMgr builds the return from this window's state and hands back the id,
            // processor, file name and loaded files. _fileName is emptied so the first save asks
            // for a path.
            retMgr.CurrentReturnId = _currentReturnId;
            retMgr.taxProcessor = _taxProcessor;
            retMgr.FileName = _newFileName;
            retMgr.LoadedFiles = _loadedFiles;
            retMgr.NewReturn();
            _currentReturnId = retMgr.CurrentReturnId;
            _taxProcessor = retMgr.taxProcessor;
            _newFileName = retMgr.FileName;
            _loadedFiles = retMgr.LoadedFiles;
            _taxMgrProcessor.RefreshTable(ZenleRex.Graphics.TaxFormCommon.HeaderTable);
            _fileName = string.Empty;
        }
        
		/// <summary>
		/// Medicals the expenses.
		/// </summary>
		public void MedicalExpenses()
		{
			// The medical expenses helper runs in a GenericDialog whose window is the parent for
			// messages while it is up.
			MedicalExpense helper = new MedicalExpense();
			GenericDialog dialog = new GenericDialog();
			dialog.SetClient(helper);
			try {
				_parentWindow = dialog.Window;
				bool b = dialog.ShowModal(_ZenleRexEditor);
			} finally {
				_parentWindow = null;
			}
		}

		/// <summary>
		/// Charitables the donations.
		/// </summary>
		public void CharitableDonations()
		{
			CharitableDonations helper = new CharitableDonations();
			helper.ShowModal(_ZenleRexEditor);
		}
		
		/// <summary>
		/// Links the return.
		/// </summary>
		public void LinkReturn()
		{
            // Linking needs a married return whose header link id is not 0 and names an existing
            // engine return.
            if (!_taxMgrProcessor.IsMaried)
            {
                return;
            }
			int id = Convert.ToInt32(_taxMgrProcessor.GetData(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderLinkedReturnId));
			if (id == 0)
				return;
            TaxEngine.TaxEngineManager mgr = TaxEngine.TaxApplication.Engine(id);
			if (mgr == null || mgr.ID == -1)			// doesn't exist
			{
				DisplayError(this, "La déclaration que vous voulez lier avec n'existe pas." + "\n Vous devez creer une déclaration valide avec la date de naissance de votre époux dans le wizard. Pour le Québec un numeric d'assurance social invalid peut etre soumis. \n Si vous vezlier les deux déclarations, assurez vous que les deux date de naissance sont correctes.", "The return you want to link doesn't exist.", TaxEngine.TaxEngineSeverity.ERROR);
				return;
			}
            // Both returns must be for the same province, and the other return must be married
            // with its link id equal to this return's SIN; each failure shows its own message.
            if (!_taxMgrProcessor.ProvSymbol.Equals(mgr.ProvSymbol))
            {
                DisplayError(this, "Les deux déclarations ne sont pas pour la même province. Pour pouvoir les lier, elle doivent etre pour la meme province." + "\n Assurez vous que les deux déclarations sont pour la meme province.  ",
                          "Les deux déclarations n'ont pas la meme province. Assurez vous que la date de naissance du conjoint est correct et essayez de nouveau. Pour lier les deux déclarations, elles doivent etre pour la même province.", TaxEngine.TaxEngineSeverity.ERROR);
                return;
            }
			int spouseSin = mgr.GetNumber(ZenleRex.Graphics.TaxFormCommon.HeaderTable, ZenleRex.Graphics.TaxFormCommon.HeaderLinkedReturnId);
			if (!mgr.IsMaried || spouseSin != _taxMgrProcessor.SIN)
			{
				DisplayError(this, "Les deux déclarations ne sont pas liés par le statummatrimonial/maritales." + "\nAssurez vous que les deux déclarations sont liées par l'état matrimeniale. \n Vérifier que la date de naissance est correcte et essayez de nouveau ",
					"Les deux déclarations ne sont pas liés par le statummatrimonial/marital" + "\n Vérifier que les informations du conjoint sont correctes et essayez de nouveau", TaxEngine.TaxEngineSeverity.ERROR);
				return;
			}
			// Both managers link to each other, the explorer shows the link, both form headers
			// refresh, and the file name is cleared so the next save asks for a new file holding
			// both returns.
			_taxMgrProcessor.LinkReturns(id);
			mgr.LinkReturns(_taxMgrProcessor.SIN);
			_taxFileExplorer.LinkReturn(mgr.ReturnName, id);
			mgr.RefreshTable(ZenleRex.Graphics.TaxFormCommon.FormHeaderTable);
			_taxMgrProcessor.RefreshTable(ZenleRex.Graphics.TaxFormCommon.FormHeaderTable);
			_fileName = string.Empty;
			_ZenleRexEditor.Title = "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST + " - ";
			int bCt = mgr.RowCount(ZenleRex.Graphics.TaxFormCommon.BankTable);
			int bCt1 = _taxMgrProcessor.RowCount(ZenleRex.Graphics.TaxFormCommon.BankTable);
			// If either return has bank rows, a not-yet-available message is shown after linking.
			if (bCt != 0 || bCt1 != 0)
			{
				bool b = ShowMessage(string.Empty, ZenleRex.Graphics.TaxFormMacAppStrings.NotyetImplemented);
			}
		}

		/// <summary>
		/// Uns the link return.
		/// </summary>
		public void UnLinkReturn()
		{
			// Unlinks in the explorer and the engine, refreshes the form header, and clears the
			// file name and title so the next save asks for a file.
			_taxFileExplorer.UnlinkReturns();
			_taxMgrProcessor.UnlinkReturns();
			_taxMgrProcessor.RefreshTable(ZenleRex.Graphics.TaxFormCommon.FormHeaderTable);
			_fileName = string.Empty;
			_ZenleRexEditor.Title = "ZenleRex " + TaxEngine.TaxEngineManager.TAX_YEARST + " - ";
		}

        /// <summary>
        /// Gets the password.
        /// </summary>
        /// <returns><c>true</c>, if password was gotten, <c>false</c> otherwise.</returns>
        /// <param name="msg">Message.</param>
        /// <param name="pass">Pass.</param>
        private bool GetPassword(string msg, out string pass)
        {
            // An empty msg keeps the panel's previous text.
            if (msg.Length > 0)
            {
				_passGetMsg.StringValue = msg;
            }
            // The sheet attaches to CurrentWindow and a modal loop runs for that window until an
            // OK or Cancel handler calls StopModal; the typed text is read afterwards.
            NSApplication.SharedApplication.BeginSheet(_passwordGetPanel, CurrentWindow);
            int res = NSApplication.SharedApplication.RunModalForWindow(CurrentWindow);
			pass = _passGetText.StringValue;
            return _cancelClicked;
        }

        /// <summary>
        /// Passes the get cancel clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("PassGetCancelClicked:")]
        void PassGetCancelClicked(NSObject sender)
        {
            // Cancel stores false and OK stores true; both then end the modal loop and the sheet
            // and hide the panel.
            _cancelClicked = false;
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_passwordGetPanel);
            _passwordGetPanel.OrderOut(sender);
        }

        /// <summary>
        /// Passes the get OK clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("PassGetOKClicked:")]
        void PassGetOKClicked(NSObject sender)
        {
            _cancelClicked = true;
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_passwordGetPanel);
            _passwordGetPanel.OrderOut(sender);
        }

        /// <summary>
        /// Shows the panel to set the password.
        /// </summary>
        private void ShowPasswordPanel()
        {
            // The set-password sheet attaches to the editor; PassOKClicked or PassCancelClicked
            // end its modal loop.
            NSApplication.SharedApplication.BeginSheet(_passwordSetPanel, _ZenleRexEditor);
            int res = NSApplication.SharedApplication.RunModalForWindow(_ZenleRexEditor);
        }

        /// <summary>
        /// Passes the cancel clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("PassCancelClicked:")]
        void PassCancelClicked(NSObject sender)
        {
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_passwordSetPanel);
            _passwordSetPanel.OrderOut(sender);
        }

        /// <summary>
        /// Passes the OK clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        [Action("PassOKClicked:")]
        void PassOKClicked(NSObject sender)
        {
            // Temporary copy of the return file, kept while the file is rebuilt with the new
            // password.
            string fileNameTemp = _fileName + ".tmp";
            // A first field without a confirmation, or two fields that differ, shows a message,
            // clears both fields and returns before the try, so the sheet stays open for another
            // entry.
            if (_passText1.StringValue.Length != 0)
            {
                if (_passText2.StringValue.Length == 0)
                {
					if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.ENGLISH)
                    {
                        bool b = ShowMessage(ZenleRex.Graphics.TaxFormMacAppStrings.MessagePass, ZenleRex.Graphics.TaxFormMacAppStrings.ConfirmPass);
                    }
                    else
                    {
                        bool b = ShowMessage(ZenleRex.Graphics.TaxFormMacAppStrings.MessagePass, ZenleRex.Graphics.TaxFormMacAppStrings.ConfirmPassFR);
                    }
                    _passText1.StringValue = string.Empty;
                    _passText2.StringValue = string.Empty;
                    return;
                }
            }
            if (!_passText1.StringValue.Equals(_passText2.StringValue))
            {
				if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.ENGLISH)
                {
                    bool b = ShowMessage(ZenleRex.Graphics.TaxFormMacAppStrings.MessagePass, ZenleRex.Graphics.TaxFormMacAppStrings.MessagePassMatch);
                }
                else
                {
                    ShowMessage(ZenleRex.Graphics.TaxFormMacAppStrings.MessagePass, ZenleRex.Graphics.TaxFormMacAppStrings.MessagePassMatchFR);
                }
                _passText1.StringValue = string.Empty;
                _passText2.StringValue = string.Empty;
                return;
            }
            // The old password is kept so that it can be restored if rebuilding fails.
            string str = _taxMgrProcessor.Password;
            TaxEngine.SQLiteDbDriver dbDriver = null;
            try
            {
                bool changePasswd = false;
                // With Reset checked and a password set, the password is cleared. Otherwise a
                // non-empty entry different from the old password replaces it; an equal entry or
                // empty fields change nothing.
                if (_passCheckReset.State == NSCellStateValue.On && str.Length != 0)
                {
					_taxMgrProcessor.Password = string.Empty;
                    changePasswd = true;
                }
                else if (_passText1.StringValue.Length != 0)
                {
                    if (!_passText1.StringValue.Equals(str))
                    {
						_taxMgrProcessor.Password = _passText1.StringValue;
                        changePasswd = true;
                    }
                }
                // Only a return with an existing file is rebuilt: it is saved, closed, copied to
                // the temporary file, deleted and written again into a new database under the new
                // password, spouse return included.
                if (changePasswd && _fileName != null)
                {
                    if (_fileName.Length != 0)
                    {
                        if (File.Exists(_fileName))
                        {
                            // Copy and delete current return
							_taxMgrProcessor.Save();
							_taxMgrProcessor.CloseDb();
                            File.Copy(_fileName, fileNameTemp, true);
                            File.Delete(_fileName);

                            dbDriver = new TaxEngine.SQLiteDbDriver(_fileName, _taxMgrProcessor.Password);
                            dbDriver.CreateNewDb();
                            _taxMgrProcessor.SaveAsToDb(dbDriver);
                            _taxMgrProcessor.CloseDriverDb();
                            // Set the password and save the spouse return to the new saved returns
							if (_taxMgrProcessor.IsLinkedReturns)
                            {
								int id = _taxMgrProcessor.SpouseReturnId;
                                if ( id != -1)
                                {
                                    TaxEngine.TaxEngineManager mgr = TaxEngine.TaxApplication.EngineForId(id);
                                    mgr.SaveAsToDb(dbDriver);
                                    mgr.CloseDriverDb();
                                    // The spouse manager takes the typed entry as its password.
                                    mgr.Password = _passText1.StringValue;
                                }
                            }
                        }
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                // copy back the Temp file if it exists and no current file is there or a new one
                // was begun, keep the old password and show the error
                if (!File.Exists(_fileName) || dbDriver != null)
                    if (File.Exists(fileNameTemp))
                        File.Copy(fileNameTemp, _fileName, true);
                // On failure the old password is restored and the error shown.
                _taxMgrProcessor.Password = str;
                DisplayError(this, ex.Message, TaxEngine.TaxEngineSeverity.ERROR);
                return;
            }
            finally
            {
                // The temporary copy is always deleted and the sheet always dismissed, also after
                // an error. Before that, the catch copies the temporary file back when the return
                // file is missing or was begun anew.
                if (fileNameTemp != null && fileNameTemp.Length > 0)
                    if (File.Exists(fileNameTemp))
                        File.Delete(fileNameTemp);
                NSApplication.SharedApplication.StopModal();
                NSApplication.SharedApplication.EndSheet(_passwordSetPanel);
                _passwordSetPanel.OrderOut(sender);
            }
        }

        /// <summary>
        /// Sets the password.
        /// </summary>
        public void SetPassword()
        {
            ShowPasswordPanel();
        }

        /// <summary>
        /// Opens the used forms. Called from the menu
        /// </summary>
        public void OpenUsedForms()
        {
            // Both checks look at the current processor and act on the federal and provincial form
            // sets.
            FormsChecker checker = new FormsChecker(_taxProcessor);
            checker.OpenUnusedForms(_federalForms, _provinceForms);
        }

        /// <summary>
        /// Closes the unused forms. Called from menu
        /// </summary>
        public void CloseUnusedForms()
        {
            FormsChecker checker = new FormsChecker(_taxProcessor);
            checker.CloseUnusedForms(_federalForms, _provinceForms);
        }
        #endregion

        #region Tslips Buttons Controller
        /// <summary>
        /// Action controller for the tab.
        /// </summary>
        /// <param name="sender">sender object.</param>
        [Action("TslipButton:")]
		void TslipButton(NSObject sender)
		{
			// Button tags 1 to 17 pick a slip key; any other tag leaves the name empty.
			string name = string.Empty;
			NSButton ret = sender as NSButton;
			switch (ret.Tag)
			{
				case 1:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT5007;
					break;
				case 2:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT1OP;
					break;
				case 3:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4EDA;
					break;
				case 4:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipR62OP;
					break;
				case 5:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4RSP;
					break;
				case 6:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4RIFSummary;
					break;
				case 7:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT5008;
					break;
				case 8:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT5013;
					break;
				case 9:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOASourcePage2;
					break;
				case 10:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOASourcePage1;
					break;
				case 11:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOASourcePage3;
					break;
				case 12:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4PS;
					break;
				case 13:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4ASCP;
					break;
				case 14:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AOAS;
					break;
				case 15:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4AP;
					break;
				case 16:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipT3;
					break;
				case 17:
					name = ZenleRex.Graphics.TaxFormMacAppStrings.TslipBankingT5;
					break;
			}
			// Row 0 of the chosen slip form is shown.
			ShowTslip(name, 0);
		}

		/// <summary>
		/// Rls the button.
		/// </summary>
		/// <param name="sender">Sender.</param>
		[Action("ReleveButton:")]
		void RlButton(NSObject sender)
		{
			string name = string.Empty;
			NSButton ret = sender as NSButton;
			// Only tag 1 names a slip. ShowRLform then runs with that name or an empty one, and
			// the cache takes the name even when nothing was shown.
			int tag = ret.Tag;
			if (tag == 1)
			{
				name = ZenleRex.Graphics.TaxFormMacAppStrings.ReleveSlip;
			}
			ShowRLform(name, 0);
			relevetslipcache = name;
		}

		/// <summary>
		/// Show the releve dynamic form
		/// </summary>
		/// <param name="form">Form.</param>
		/// <param name="indx">Indx.</param>
		private void ShowRLform(string form, int indx)
		{
			// Showing the same form and row again does nothing; otherwise a dynamic form manager
			// builds the slip's controls for row indx.
			if (relevetslipcache.Equals(form) && indx == _indxrlcache)
				return;
			ZenleRex.Forms.ZenleRexDynamicFormMgr tMgr = new ZenleRex.Forms.ZenleRexDynamicFormMgr(_taxMgrProcessor, true);
			TSlipDefinitions.AddTslipDisplayInfo(tMgr, _taxMgrProcessor, form, indx);
			// Nothing changes when the manager built no form.
			if (tMgr.FormList.Count >= 1)
			{
				_indxrlcache = indx;
				if (spanel != null)
				{
					spanel.RemoveFromSuperview();
				}
				// The 20-entry number list is rebuilt only when the form changes.
				if (!relevetslipcache.Equals(form))
				{
					_qcReleveList.RemoveAllItems();
					int limit = 20;
					for (int i = 1; i <= limit; ++i)
					{
						_qcReleveList.AddItem (form + ZenleRex.Graphics.TaxFormMacAppStrings.full + i + ZenleRex.Graphics.TaxFormMacAppStrings.T4ASlip_BOX);
					}
					_qcReleveList.Enabled = true;
				}
				ZenleRex.Graphics.TaxComponentWinCollection painters = tMgr.FormList[0] as ZenleRex.Graphics.TaxComponentWinCollection;
				painters.isTransparent = true;
				// The page uses the first built collection, made transparent, for row indx, inside
				// a canvas 20 narrower and 10 shorter than the T slip box, placed 5 up and
				// resizing with its view: e.g. a 600 by 400 box gives 580 by 390.
				ZenleRex.Graphics.TaxFormPage page = new ZenleRex.Graphics.TaxFormPage(_taxMgrProcessor, indx, _width, _height, 0, painters, true);
				spanel = new ZenleRex.Graphics.TaxFormScrollableCanves(page);
				spanel.SetFrameSize(new System.Drawing.SizeF(_tslipFedBox.Frame.Width - 20, _tslipFedBox.Frame.Height - 10));
				spanel.SetFrameOrigin(new System.Drawing.PointF(0, 5));
				spanel.AutoresizingMask = NSViewResizingMask.HeightSizable | NSViewResizingMask.WidthSizable;
				_qcReleveView.AddSubview(spanel);
				// Button titles are filled from stored values, then the form name is cached.
				HasFormTitle(painters);
				relevetslipcache = form;
			}
		}

		/// <summary>
		/// Shows again the last T slip of the return
		/// </summary>
		private void RefreshTslipForm()
		{
			// Called after a return is selected. The row cache is reset to -1 so ShowTslip
			// rebuilds the last slip for the new return instead of returning early.
			if (tslipcache == null)
				return;
			_indxtslipcache = -1;
			ShowTslip(tslipcache, 0);
		}

		/// <summary>
		/// Show the tslips dynamic form
		/// </summary>
		/// <param name="form">Form.</param>
		/// <param name="indx">Indx.</param>
		private void ShowTslip(string form, int indx)
		{
			// Same early return as ShowRLform when form and row match the cache.
			if (tslipcache.Equals(form) && indx == _indxtslipcache)
				return;
			ZenleRex.Forms.ZenleRexDynamicFormMgr tMgr = new ZenleRex.Forms.ZenleRexDynamicFormMgr(_taxMgrProcessor, true);
			TSlipDefinitions.AddTslipDisplayInfo(tMgr, _taxMgrProcessor, form, indx);
			if (tMgr.FormList.Count >= 1)
			{
				_indxtslipcache = indx;
				if (panel != null)
				{
					panel.RemoveFromSuperview();
				}
				if (!tslipcache.Equals(form))
				{
					_tslipIdList.RemoveAllItems();
					// The number list holds 1 entry for T3, 60 for the T4RIF summary, T4EDA and
					// T5007, and 20 otherwise. It is rebuilt only when the form changes and row 0
					// is shown.
					int limit = 20;
					if (form == ZenleRex.Graphics.TaxFormMacAppStrings.TslipT3)
						limit = 1;
					else if (form == ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4RIFSummary
						|| form == ZenleRex.Graphics.TaxFormMacAppStrings.TslipT4EDA
						|| form == ZenleRex.Graphics.TaxFormMacAppStrings.TslipT5007)
						limit = 60;
					if (indx == 0)
					{
						for (int i = 1; i <= limit; ++i)
						{
							_tslipIdList.AddItem (form + ZenleRex.Graphics.TaxFormMacAppStrings.full + i + ZenleRex.Graphics.TaxFormMacAppStrings.T4ASlip_BOX);
						}
						_tslipIdList.Enabled = true;
					}
				}
				ZenleRex.Graphics.TaxComponentWinCollection painters = tMgr.FormList[0] as ZenleRex.Graphics.TaxComponentWinCollection;
				painters.isTransparent = true;
				ZenleRex.Graphics.TaxFormPage page = new ZenleRex.Graphics.TaxFormPage(_taxMgrProcessor, indx, _width, _height, 0, painters, true);
				// Same canvas layout as the releve page, added to the federal T slip view.
				panel = new ZenleRex.Graphics.TaxFormScrollableCanves(page);
				panel.SetFrameSize(new System.Drawing.SizeF(_tslipFedBox.Frame.Width - 20, _tslipFedBox.Frame.Height - 10));
				panel.SetFrameOrigin(new System.Drawing.PointF(0, 5));
				panel.AutoresizingMask = NSViewResizingMask.HeightSizable | NSViewResizingMask.WidthSizable;
				_fedTslipView.AddSubview(panel);
				HasFormTitle(painters);
				tslipcache = form;
			}
		}

		/// <summary>
		/// Sets the titles of the slip buttons from their values
		/// </summary>
		/// <param name="collection">Collection.</param>
		private void HasFormTitle(ZenleRex.Graphics.TaxComponentWinCollection collection)
		{
			// Only buttons with a non-empty stored value get a title, chosen by the button's
			// function name.
			foreach (ZenleRex.Graphics.TaxFormComponent context in collection)
			{
				if (!(context is ZenleRex.Graphics.TaxFormButton))
				{
					continue;
				}
				var cell = context as ZenleRex.Graphics.TaxFormButton;
				string val = _taxMgrProcessor.GetString (cell.TableName, cell.ColumnName, cell.Row);
				if (val.Length > 0)
				{
					string title = cell.FunctionName;
					switch (title) {
					case ZenleRex.Graphics.TaxFormMacAppStrings.UICStateChanged:
						// Province buttons show the stored province in the spelling of the forms
						// language.
						cell.Title = TslipType(val);
						break;
					case ZenleRex.Graphics.TaxFormMacAppStrings.UICToolTipdetails:
						// Short values starting with InvoCode show No, and those starting with
						// ZeroStr show Yes, as the yes/no sheet stores them. Values of four or more
						// characters leave the title alone.
						if (val.Length < 4)
						{
							if (val.StartsWith(ZenleRex.Graphics.TaxFormMacAppStrings.InvoCode))
								cell.Title = (TaxEngine.TaxApplication.taxFormLanguage != TaxEngine.TaxFormLanguage.FRENCH) ? ZenleRex.Graphics.TaxFormMacAppStrings.No : ZenleRex.Graphics.TaxFormMacAppStrings.Non;
							else if (val.StartsWith(ZenleRex.Graphics.TaxFormMacAppStrings.ZeroStr))
								cell.Title = (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.FRENCH) ? ZenleRex.Graphics.TaxFormMacAppStrings.Oui : ZenleRex.Graphics.TaxFormMacAppStrings.Yes;
						}
						break;
					case ZenleRex.Graphics.TaxFormMacAppStrings.UICStatechangetest:
						// Country buttons show the country name for the stored code, or an empty
						// title for an unknown code.
						cell.Title = TslipType3a(val);
						break;
					}
				}
			}
		}

		/// <summary>
		/// RLs the index changed.
		/// </summary>
		/// <param name="sender">sender object.</param>
		[Action("ReleveIdList:")]
		void RleveIndexChanged(NSObject sender)
		{
			// The selected index becomes the row shown, so the first entry, numbered 1, is row 0.
			NSPopUpButton list = sender as NSPopUpButton;
			ShowRLform(relevetslipcache, list.IndexOfSelectedItem);
		}

		/// <summary>
		/// Tslips the index changed.
		/// </summary>
		/// <param name="sender">sender object.</param>
		[Action("TslipIdList:")]
		void TslipIndexChanged(NSObject sender)
		{
			// The selected index becomes the T slip row, so the first entry, numbered 1, is row 0.
			NSPopUpButton list = sender as NSPopUpButton;
			ShowTslip(tslipcache, list.IndexOfSelectedItem);
		}

		/// <summary>
		/// Canvases of the T slip page and of the releve page shown at the moment; each is removed
		/// from its view before a new one is added.
		/// </summary>
		private ZenleRex.Graphics.TaxFormScrollableCanves panel;
		private ZenleRex.Graphics.TaxFormScrollableCanves spanel;
		/// <summary>
		/// Slip button whose value an open sheet edits; the OK handlers write to its table, column
		/// and row.
		/// </summary>
		private ZenleRex.Graphics.TaxFormButton buttoncache;
		/// <summary>
		/// Row and form of the T slip and releve pages shown; -1 and empty before any is shown.
		/// </summary>
		private int _indxtslipcache = -1;
		private string tslipcache = string.Empty;
		private int _indxrlcache = -1;
		private string relevetslipcache = string.Empty;

		/// <summary>
		/// Handles theT slip button.
		/// </summary>
		/// <param name="sender">sender object.</param>
		public void HandleTSLIPButton(object sender)
		{
			// Slip buttons call here; the function name chooses the province, yes/no or country
			// sheet.
			ZenleRex.Graphics.TaxFormButton button = sender as ZenleRex.Graphics.TaxFormButton;
			if (button == null)
				return;
			string s = button.FunctionName;
			switch (s)
			{
				case ZenleRex.Graphics.TaxFormMacAppStrings.UICStateChanged:
						TslipT4Controller(button);
					break;
				case ZenleRex.Graphics.TaxFormMacAppStrings.UICToolTipdetails:
						TslipYesNoController(button);
					break;
				case ZenleRex.Graphics.TaxFormMacAppStrings.UICStatechangetest:
						TslipCountryController(button);
					break;
			}
		}

		/// <summary>
		/// Gets the T slip province list.
		/// </summary>
		/// <value>The T slip province list.</value>
		private string[] TSlipProvList
		{
			// Fourteen choices in the forms language: the French spelling for BC, NL, PEI, NS, NB
			// and NT, the same values for the others, plus non-resident.
			get
			{
				if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.ENGLISH)
				{
					string[] arr = { ZenleRex.Graphics.TaxFormMacAppStrings.NL, ZenleRex.Graphics.TaxFormMacAppStrings.PEI, ZenleRex.Graphics.TaxFormMacAppStrings.NS, ZenleRex.Graphics.TaxFormMacAppStrings.NB, ZenleRex.Graphics.TaxFormMacAppStrings.QC,
						ZenleRex.Graphics.TaxFormMacAppStrings.ON, ZenleRex.Graphics.TaxFormMacAppStrings.MB, ZenleRex.Graphics.TaxFormMacAppStrings.SK, ZenleRex.Graphics.TaxFormMacAppStrings.AB, ZenleRex.Graphics.TaxFormMacAppStrings.BC, 
						ZenleRex.Graphics.TaxFormMacAppStrings.NT, ZenleRex.Graphics.TaxFormMacAppStrings.YT, ZenleRex.Graphics.TaxFormMacAppStrings.NU, ZenleRex.Graphics.TaxFormMacAppStrings.Nonresident };
					return arr;
				}
				else
				{
					string[] arr = { ZenleRex.Graphics.TaxFormMacAppStrings.NLFr, ZenleRex.Graphics.TaxFormMacAppStrings.PEIFr, ZenleRex.Graphics.TaxFormMacAppStrings.NSFr, ZenleRex.Graphics.TaxFormMacAppStrings.NBFr, ZenleRex.Graphics.TaxFormMacAppStrings.QC,
						ZenleRex.Graphics.TaxFormMacAppStrings.ON, ZenleRex.Graphics.TaxFormMacAppStrings.MB, ZenleRex.Graphics.TaxFormMacAppStrings.SK, ZenleRex.Graphics.TaxFormMacAppStrings.AB, ZenleRex.Graphics.TaxFormMacAppStrings.BCFr,
						ZenleRex.Graphics.TaxFormMacAppStrings.NTFr, ZenleRex.Graphics.TaxFormMacAppStrings.YT, ZenleRex.Graphics.TaxFormMacAppStrings.NU, ZenleRex.Graphics.TaxFormMacAppStrings.Nonresident };
					return arr;
				}
			}
		}

        private string[] TSlipCountryList
        {
            get
            {
				// Three country names and an empty entry, in the forms language.
				if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.ENGLISH)
                {
					string[] arr = { ZenleRex.Graphics.TaxFormMacAppStrings.Country1, ZenleRex.Graphics.TaxFormMacAppStrings.Country2, ZenleRex.Graphics.TaxFormMacAppStrings.Country3, string.Empty };
                    return arr;
                }
                else
                {
					string[] arr = { ZenleRex.Graphics.TaxFormMacAppStrings.Country1Fr, ZenleRex.Graphics.TaxFormMacAppStrings.Country2Fr, ZenleRex.Graphics.TaxFormMacAppStrings.Country3Fr, string.Empty };
                    return arr;
                }
            }
        }

		/// <summary>
		/// Gives the province name in the language of the forms
		/// </summary>
		/// <returns>The province name.</returns>
		/// <param name="val">Value.</param>
		private string TslipType(string val)
		{
			// Converts a stored province to the spelling of the forms language, e.g. BCFr becomes
			// BC in English and BC becomes BCFr in French; any other value passes through
			// unchanged.
			if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.ENGLISH)
			{
				switch (val)
				{
					case ZenleRex.Graphics.TaxFormMacAppStrings.BCFr:
						return ZenleRex.Graphics.TaxFormMacAppStrings.BC;
					case ZenleRex.Graphics.TaxFormMacAppStrings.NLFr:
						return ZenleRex.Graphics.TaxFormMacAppStrings.NL;
					case ZenleRex.Graphics.TaxFormMacAppStrings.PEIFr:
						return ZenleRex.Graphics.TaxFormMacAppStrings.PEI;
					case ZenleRex.Graphics.TaxFormMacAppStrings.NSFr:
						return ZenleRex.Graphics.TaxFormMacAppStrings.NS;
					case ZenleRex.Graphics.TaxFormMacAppStrings.NBFr:
						return ZenleRex.Graphics.TaxFormMacAppStrings.NB;
					case ZenleRex.Graphics.TaxFormMacAppStrings.NTFr:
						return ZenleRex.Graphics.TaxFormMacAppStrings.NT;
				}
			}
			else
			{
				switch (val)
				{
					case ZenleRex.Graphics.TaxFormMacAppStrings.BC:
						return ZenleRex.Graphics.TaxFormMacAppStrings.BCFr;
					case ZenleRex.Graphics.TaxFormMacAppStrings.NL:
						return ZenleRex.Graphics.TaxFormMacAppStrings.NLFr;
					case ZenleRex.Graphics.TaxFormMacAppStrings.PEI:
						return ZenleRex.Graphics.TaxFormMacAppStrings.PEIFr;
					case ZenleRex.Graphics.TaxFormMacAppStrings.NS:
						return ZenleRex.Graphics.TaxFormMacAppStrings.NSFr;
					case ZenleRex.Graphics.TaxFormMacAppStrings.NB:
						return ZenleRex.Graphics.TaxFormMacAppStrings.NBFr;
					case ZenleRex.Graphics.TaxFormMacAppStrings.NT:
						return ZenleRex.Graphics.TaxFormMacAppStrings.NTFr;
				}
			}
			return val;
		}

        /// <summary>
        /// Gives the code stored for a country name
        /// </summary>
        /// <returns>The country code.</returns>
        /// <param name="val">Country name.</param>
        private string TslipType2a(string val)
        {
			// Turns a displayed country name into its stored code. An unknown name, the empty
			// entry included, is returned unchanged.
			if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.ENGLISH)
            {
                switch (val)
                {
					case ZenleRex.Graphics.TaxFormMacAppStrings.Country1:
                        return ZenleRex.Graphics.TaxFormMacAppStrings.CountryCode1;
					case ZenleRex.Graphics.TaxFormMacAppStrings.Country2:
                        return ZenleRex.Graphics.TaxFormMacAppStrings.CountryCode2;
					case ZenleRex.Graphics.TaxFormMacAppStrings.Country3:
                        return ZenleRex.Graphics.TaxFormMacAppStrings.CountryCode3;
                }
            }
            else
            {
                switch (val)
                {
					case ZenleRex.Graphics.TaxFormMacAppStrings.Country1Fr:
						return ZenleRex.Graphics.TaxFormMacAppStrings.CountryCode1;
					case ZenleRex.Graphics.TaxFormMacAppStrings.Country2Fr:
						return ZenleRex.Graphics.TaxFormMacAppStrings.CountryCode2;
					case ZenleRex.Graphics.TaxFormMacAppStrings.Country3Fr:
						return ZenleRex.Graphics.TaxFormMacAppStrings.CountryCode3;
                }
            }
            return val;
        }

        /// <summary>
        /// Gives the country name for a stored code
        /// </summary>
        /// <returns>The country name.</returns>
        /// <param name="val">Country code.</param>
        private string TslipType3a(string val)
        {
			// Turns a stored code into the country name of the forms language; an unknown code
			// gives an empty string.
			if (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.ENGLISH)
            {
                switch (val)
                {
					case ZenleRex.Graphics.TaxFormMacAppStrings.CountryCode1:
                        return ZenleRex.Graphics.TaxFormMacAppStrings.Country1;
					case ZenleRex.Graphics.TaxFormMacAppStrings.CountryCode2:
                        return ZenleRex.Graphics.TaxFormMacAppStrings.Country2;
                    case ZenleRex.Graphics.TaxFormMacAppStrings.CountryCode3:
                        return ZenleRex.Graphics.TaxFormMacAppStrings.Country3;
                }
                return string.Empty;
            }
            switch (val)
            {
				case ZenleRex.Graphics.TaxFormMacAppStrings.CountryCode1:
					return ZenleRex.Graphics.TaxFormMacAppStrings.Country1Fr;
				case ZenleRex.Graphics.TaxFormMacAppStrings.CountryCode2:
					return ZenleRex.Graphics.TaxFormMacAppStrings.Country2Fr;
				case ZenleRex.Graphics.TaxFormMacAppStrings.CountryCode3:
					return ZenleRex.Graphics.TaxFormMacAppStrings.Country3Fr;
            }
            return string.Empty;
        }

		/// <summary>
		/// Province selection for T4 slips
		/// </summary>
		/// <param name="sender">Sender.</param>
		private void TslipT4Controller(ZenleRex.Graphics.TaxFormButton sender)
		{
			// The list is refilled and the stored province selected in the current spelling, or
			// nothing selected; the sheet then runs modally over the editor until OK or Cancel.
			_tslipT4ProvList.RemoveAllItems();
			_tslipT4ProvList.AddItems(TSlipProvList);
			string name = _taxMgrProcessor.GetString(sender.TableName, sender.ColumnName, sender.Row);
			name = TslipType(name);
			if (name.Length != 0)
			{
				_tslipT4ProvList.SelectItem(name);
			}
			else
			{
				_tslipT4ProvList.SelectItem(-1);
			}
			buttoncache = sender;
			NSApplication.SharedApplication.BeginSheet(_tslipT4ProvPanel, _ZenleRexEditor);
			int res = NSApplication.SharedApplication.RunModalForWindow(_tslipT4ProvPanel);
		}

		/// <summary>
		/// Tslips the T4 province cancel.
		/// </summary>
		/// <param name="sender">Sender.</param>
		[Action("TslipT4ProvCancel:")]
		void TslipT4ProvCancel(NSObject sender)
		{
			buttoncache = null;
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(_tslipT4ProvPanel);
			_tslipT4ProvPanel.OrderOut(sender);
		}

		/// <summary>
		/// User Pressed OK on the Tslip T4 Province dialog
		/// </summary>
		/// <param name="sender">Sender.</param>
		[Action("TslipT4ProvOKPressed:")]
		void TslipT4ProvOKPressed(NSObject sender)
		{
			// With a selection, the displayed province name, not a code, is stored and shown on
			// the button.
			if (_tslipT4ProvList.IndexOfSelectedItem != -1)
			{
				_taxMgrProcessor.SetData(buttoncache.TableName, buttoncache.ColumnName, buttoncache.Row, _tslipT4ProvList.Title);
				buttoncache.Title = _tslipT4ProvList.Title;
			}
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(_tslipT4ProvPanel);
			_tslipT4ProvPanel.OrderOut(sender);
		}

		/// <summary>
		/// Yes/No selection for T slips
		/// </summary>
		/// <param name="sender">Sender.</param>
		private void TslipYesNoController(ZenleRex.Graphics.TaxFormButton sender)
		{
			// Values shorter than four characters preset the radio buttons: ZeroStr means Yes,
			// InvoCode means No, anything else clears both. Longer values leave them as they were.
			string name = _taxMgrProcessor.GetString(sender.TableName, sender.ColumnName, sender.Row);
			if (name.Length < 4)
			{
				if (name.StartsWith(ZenleRex.Graphics.TaxFormMacAppStrings.ZeroStr))
				{
					_tslipYesNo_Yes.State = NSCellStateValue.On;
				}
				else if (name.StartsWith(ZenleRex.Graphics.TaxFormMacAppStrings.InvoCode))
				{
					_tslipYesNo_No.State = NSCellStateValue.On;
				}
				else
				{
					_tslipYesNo_Yes.State = NSCellStateValue.Off;
					_tslipYesNo_No.State = NSCellStateValue.Off;
				}
			}
			buttoncache = sender;
			NSApplication.SharedApplication.BeginSheet(_tslipYesNoPanel, _ZenleRexEditor);
			int res = NSApplication.SharedApplication.RunModalForWindow(_tslipYesNoPanel);
		}

		[Action("TslipYesNo_Cancel:")]
		void TslipYesNoCancel(NSObject sender)
		{
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(_tslipYesNoPanel);
			_tslipYesNoPanel.OrderOut(sender);
		}

		/// <summary>
		/// T slip yes no ok.
		/// </summary>
		/// <param name="sender">sender object.</param>
		[Action("TslipYesNo_OK:")]
		void TslipYesNoOK(NSObject sender)
		{
			// The title follows the selected button. The stored value is ZeroStr when Yes is on
			// and InvoCode otherwise, including when neither is on.
			if (_tslipYesNo_Yes.State == NSCellStateValue.On)
			{
				buttoncache.Title = (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.FRENCH) ? ZenleRex.Graphics.TaxFormMacAppStrings.Oui : ZenleRex.Graphics.TaxFormMacAppStrings.Yes;
			}
			else if (_tslipYesNo_No.State == NSCellStateValue.On)
			{
				buttoncache.Title = (TaxEngine.TaxApplication.taxFormLanguage == TaxEngine.TaxFormLanguage.FRENCH) ? ZenleRex.Graphics.TaxFormMacAppStrings.Non : ZenleRex.Graphics.TaxFormMacAppStrings.No;
			}
			_taxMgrProcessor.SetData(buttoncache.TableName, buttoncache.ColumnName, buttoncache.Row, (_tslipYesNo_Yes.State == NSCellStateValue.On) ? ZenleRex.Graphics.TaxFormMacAppStrings.ZeroStr : ZenleRex.Graphics.TaxFormMacAppStrings.InvoCode);
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(_tslipYesNoPanel);
			_tslipYesNoPanel.OrderOut(sender);
		}

		/// <summary>
		/// Country selection for T slips
		/// </summary>
		/// <param name="sender">sender object.</param>
		private void TslipCountryController(ZenleRex.Graphics.TaxFormButton sender)
		{
			// Filled with the country list; the stored code is selected by its name, and an
			// unknown code selects nothing.
			_tslipCountryList.RemoveAllItems();
			_tslipCountryList.AddItems(TSlipCountryList);
			string name = _taxMgrProcessor.GetString(sender.TableName, sender.ColumnName, sender.Row);
			name = TslipType3a(name);
			if (name.Length != 0)
			{
				_tslipCountryList.SelectItem(name);
			}
			else
			{
				_tslipCountryList.SelectItem(-1);
			}
			buttoncache = sender;
			NSApplication.SharedApplication.BeginSheet(_tslipCountryIdPanel, _ZenleRexEditor);
			int res = NSApplication.SharedApplication.RunModalForWindow(_tslipCountryIdPanel);
		}

		/// <summary>
		/// Tslips the country cancel.
		/// </summary>
		/// <param name="sender">sender object.</param>
		[Action("TslipCountryCancel:")]
		void TslipCountryCancel(NSObject sender)
		{
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(_tslipCountryIdPanel);
			_tslipCountryIdPanel.OrderOut(sender);
		}

		/// <summary>
		/// Handle Tslip T slip Country ok click
		/// </summary>
		/// <param name="sender">sender object.</param>
		[Action("TslipCountryOK:")]
		void TslipCountryOK(NSObject sender)
		{
			// The displayed name is stored as its code through TslipType2a, and the button shows
			// the name.
			if (_tslipCountryList.IndexOfSelectedItem != -1)
			{
				_taxMgrProcessor.SetData(buttoncache.TableName, buttoncache.ColumnName, buttoncache.Row, TslipType2a(_tslipCountryList.Title));
				buttoncache.Title = _tslipCountryList.Title;
			}
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(_tslipCountryIdPanel);
			_tslipCountryIdPanel.OrderOut(sender);
		}

		#endregion

		#region Event Handling for left panel
		private void TaxSelectionChanged(object sender, TaxPayer tax)
		{
            SelectReturn(tax);
		}

		private void FormsSelectionChanged(object sender, Form form)
		{
			// A null form is ignored.
			if (form == null)
				return;
			FormType type = form.Type;
			switch (type)		// perform when we click on item
			{
				case FormType.FEDERAL:
					// For names starting with T1GeneralTaxName, the ninth character is read as a
					// page number counted from 1, e.g. 3 selects the third T1 tab; other federal
					// forms go to the federal tab by name.
					if (form.FormName.StartsWith (ZenleRex.Graphics.TaxFormMacAppStrings.T1GeneralTaxName)) {
						_mainTabGroup.Select (_t1TabView);
						int taxtabno = 0;
						int.TryParse (form.FormName.Substring (8, 1), out taxtabno);
						NSTabViewItem tab = _t1GeneralTabGroup.Items [taxtabno - 1];
						if (tab != null)
							_t1GeneralTabGroup.Select (tab);
					} else {
						_mainTabGroup.Select (_fedTabView);
						_federalS.GoToControl (form.FormName);
					}
					break;
				case FormType.PROVINCIAL:
					_mainTabGroup.Select(_provTabView);
					_provincial.GoToControl(form.FormName);
					break;
				case FormType.TSLIP:
					_mainTabGroup.Select(_tslipTabView);
					ShowTslip(form.FormName, 0);
					break;
			}
			// Reset the culture of the thread
			System.Globalization.CultureInfo cult = System.Globalization.CultureInfo.CreateSpecificCulture(ZenleRex.Graphics.TaxFormMacAppStrings.StEfLang);
			// After every selection the thread's UI and formatting culture are set to the culture
			// named by StEfLang.
			System.Threading.Thread.CurrentThread.CurrentUICulture = cult;
			System.Threading.Thread.CurrentThread.CurrentCulture = cult;
		}

		private void ProcessError(object sender, string msg, TaxEngine.TaxEngineSeverity sev)
		{
			DisplayError(sender, msg, sev);
		}

		#endregion

		#region Event Handling

		private void MainFormClosing(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.Terminate(this);
        }

        private void EditorFormClosing(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.Terminate(this);
        }

        private void FormLink(object sender, string msg)
        {
            ZenleRex.FormLinkHandler.GotoForm(this, sender, msg);
        }

        void T1AdditionalInputManager_ProcessShowInfo(string[,] info)
        {
			// Each request makes a new AdditionInfo from the info table, shown modally over the
			// editor; the second handler also passes side.
			_additionalInfo = new AdditionInfo();
			_additionalInfo.Initialize(info);
			_additionalInfo.ShowModal(_ZenleRexEditor);
        }
        void T1AdditionalInputManager_ProcessShowInfo2(string[,] info, int side)
        {
			_additionalInfo = new AdditionInfo();
			_additionalInfo.Initialize(info, side);
			_additionalInfo.ShowModal(_ZenleRexEditor);
        }
		#endregion
   	}
}
