/*
 * Hosts a multi-page wizard inside a user control, and the radio-button choices decide which of
 * its pages are active. BuildPages rebuilds the active set from scratch whenever a choice changes.
 * When the user proceeds, SaveSelections stores those choices in ApplicationStorage and runs the
 * return checks. RunReturnChecks then removes pages that have nothing to show, or activates a stop
 * page when errors or blocking messages exist. The returnValidator must be released with ND after
 * GD has prepared it, and validationPrepared tracks that pairing. The web pages fill browser forms
 * with the two access codes that EnsureAccessCodes collects from dialogs.
 */
namespace A {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using ZenleRex.TaxEngine;

    public partial class AN : UserControl, TRM {
        internal const ushort CodeZero = 0;
        internal const ushort CodeSix = 6;
        internal const ushort CodeNine = 9;
        internal const ushort CodeAll = 65535;
        /// <summary>
        /// Set by RunReturnChecks from the engine's TE and reused by the release handlers, which
        /// call ND on this same instance.
        /// </summary>
        private OO returnValidator;
        /// <summary>
        /// True between the GD call in RunReturnChecks and the matching ND call in a release
        /// handler, so ND runs once for each preparation.
        /// </summary>
        private bool validationPrepared;
        /// <summary>
        /// Replaced by the result of returnValidator.WD; a non-empty collection sends the wizard to
        /// the stop or blocking page, and OnErrorsPageEnter lists its entries.
        /// </summary>
        private StringCollection errorMessages;
        private StringCollection blockingMessages;
        private StringCollection missingItems;
        /// <summary>
        /// Raw review items from returnValidator.RD; OnReviewPageEnter converts them one by one
        /// before showing them.
        /// </summary>
        private ArrayList reviewItems;
        private List<HLM> entries;
        /// <summary>
        /// Chooses the mode-specific radio buttons in BuildPages and RunReturnChecks, makes AW
        /// drive the Next button, and skips the access-code prompts.
        /// </summary>
        private bool professionalMode;
        /// <summary>
        /// Set while BuildPages switches pages so that RunReturnChecks returns at once instead of
        /// pruning a page set that is only half built.
        /// </summary>
        private bool updatingPages;
        private BG backgroundHelper;
        private bool optionPending;
        private StringDictionary valueMap;
        private bool optionEnabled;
        private IContainer components;
        private Crownwood.Magic.Controls.WizardControl wizard;
        private Crownwood.Magic.Controls.WizardPage startPage;
        private Crownwood.Magic.Controls.WizardPage errorsPage;
        private Crownwood.Magic.Controls.WizardPage missingItemsPage;
        private Crownwood.Magic.Controls.WizardPage blockingPage;
        private Crownwood.Magic.Controls.WizardPage confirmPage;
        private Crownwood.Magic.Controls.WizardPage filePage;
        private Crownwood.Magic.Controls.WizardPage altStartPage;
        private Crownwood.Magic.Controls.WizardPage altMethodPage;
        private Crownwood.Magic.Controls.WizardPage altDetailsPage;
        private Crownwood.Magic.Controls.WizardPage altDefaultPage;
        private Crownwood.Magic.Controls.WizardPage otherMethodPage;
        private GroupBox firstMethodGroupBox;
        private GroupBox methodGroupBox;
        private RadioButton secondMethodRadioButton;
        private RadioButton firstMethodRadioButton;
        private RadioButton directRadioButton;
        private Label methodLabel;
        private RadioButton fileRadioButton;
        private Label methodNoteLabel;
        private GroupBox secondMethodGroupBox;
        private Label secondMethodLabel;
        private Label secondMethodNoteLabel;
        private RadioButton altSummaryRadioButton;
        private GroupBox altOptionsGroupBox;
        private RadioButton altDetailsRadioButton;
        private RadioButton altOtherRadioButton;
        private Label altOptionsLabel;
        private LinkLabel altOptionsLinkLabel;
        private RadioButton altExtraRadioButton;
        private LinkLabel altLinkLabel;
        private Crownwood.Magic.Controls.WizardPage webPage;
        private SplitContainer webSplitContainer;
        private WebBrowser webBrowser;
        private Crownwood.Magic.Controls.WizardPage reviewPage;
        private Crownwood.Magic.Controls.WizardPage stopPage;
        private Panel stopPanel;
        private PictureBox stopPictureBox;
        private Label stopLabel;
        private TextBox fileNameTextBox;
        private Label fileNameLabel;
        private SaveFileDialog saveFileDialog;
        private TableLayoutPanel layoutTable;
        private Panel layoutPanel1;
        private Panel layoutPanel2;
        private Panel layoutPanel3;
        private Panel layoutPanel4;
        private Label listLabel;
        private ComboBox listComboBox;
        private DataGridView listGrid;
        private DataGridViewTextBoxColumn listColumn1;
        private DataGridViewTextBoxColumn listColumn2;
        private Panel statusPanel;
        private JW statusView;
        private Panel buttonPanel;
        private Button firstButton;
        private ImageList imageList;
        private Button secondButton;
        private SplitContainer resultsSplitContainer;
        private DataGridView resultsGrid;
        private GL resultsHeader;
        private GL resultsSubHeader;
        private TextBox detailsTextBox;
        private Label detailsLabel;
        private Panel detailsPanel;
        private Panel resultsPanel;
        private DataGridViewTextBoxColumn resultsColumn1;
        private DataGridViewTextBoxColumn resultsColumn2;
        private DataGridViewTextBoxColumn resultsColumn3;
        private DataGridViewButtonColumn resultsButtonColumn;
        private DataGridViewTextBoxColumn resultsColumn4;
        private DataGridViewTextBoxColumn resultsColumn5;
        private DataGridViewTextBoxColumn resultsColumn6;
        private DataGridViewTextBoxColumn resultsColumn7;
        private DataGridViewTextBoxColumn resultsColumn8;
        private GL confirmHeader;
        private BackgroundWorker backgroundWorker;
        private Label statusLabel;
        private Label confirmationLabel;
        private TextBox savePathTextBox;
        private Label savePathLabel;
        private TextBox confirmationTextBox;
        private SplitContainer netSplitContainer;
        private TextBox netTextBox1;
        private Label netLabel1;
        private TextBox netTextBox2;
        private Label netLabel2;
        private Label netStatusLabel;
        private WebBrowser netBrowser;
        private GroupBox fileOptionGroupBox;
        private RadioButton fileOptionRadioButton;
        private RadioButton separateFileRadioButton;
        private Crownwood.Magic.Controls.WizardPage finalPage;
        private TextBox finalTextBox;
        private Label finalLabel;
        private GroupBox finalGroupBox;
        private Label finalNoteLabel;
        private Label finalHintLabel;
        private GL finalHeader;
        private GroupBox confirmGroupBox;
        private GroupBox confirmDetailsGroupBox;
        private GL confirmDetailsHeader;
        private Label confirmNoteLabel;
        private Label confirmHintLabel;
        private TextBox confirmTextBox1;
        private TextBox confirmTextBox2;
        private Label confirmValueLabel;
        private TextBox confirmTextBox3;
        private GroupBox summaryGroupBox;
        private GroupBox summaryDetailsGroupBox;
        private GL summaryHeader;
        private GL summaryDetailsHeader;
        private TextBox summaryTextBox;
        private Label summaryLabel1;
        private Label summaryLabel2;
        private Label summaryLabel3;
        private GL summaryFooter;
        private TextBox summaryPathTextBox;
        private FolderBrowserDialog folderBrowserDialog;
        private JG fileView;
        private Label folderLabel;
        private Crownwood.Magic.Controls.WizardPage summaryPage;
        private Crownwood.Magic.Controls.WizardPage altSummaryPage;
        private TextBox summaryNoteTextBox;
        private Label summaryNoteLabel;
        private Label summaryTitleLabel;
        private Label summaryInfoLabel;
        private TextBox altTextBox;
        private Label altLabel1;
        private Label altLabel2;
        private Label altLabel3;
        private Label altLabel4;
        private Label altLabel5;
        private Label altLabel6;
        private LinkLabel altInfoLinkLabel;
        private GroupBox optionsGroupBox;
        private GroupBox modeGroupBox;
        private PictureBox modePictureBox1;
        private PictureBox modePictureBox2;
        private RadioButton standardModeRadioButton;
        private RadioButton otherModeRadioButton;
        private GroupBox modeHeaderGroupBox;
        private LinkLabel modeLinkLabel;
        private Label modeLabel1;
        private Label modeLabel2;
        private RadioButton separateModeRadioButton;
        private RadioButton directModeRadioButton;
        private GroupBox choiceGroupBox;
        private RadioButton choiceRadioButton1;
        private RadioButton choiceRadioButton2;
        private Label choiceLabel;
        private DataGridViewTextBoxColumn column1;
        private DataGridViewTextBoxColumn column2;
        private DataGridViewTextBoxColumn column3;
        private DataGridViewTextBoxColumn column4;
        private DataGridViewTextBoxColumn column5;
        private DataGridViewTextBoxColumn column6;
        private GroupBox reportGroupBox;
        private GroupBox reportOptionsGroupBox;
        private RadioButton reportRadioButton1;
        private RadioButton reportRadioButton2;
        private RadioButton reportRadioButton3;
        private RadioButton reportRadioButton4;
        private RadioButton reportRadioButton5;
        private Label reportLabel1;
        private Label reportLabel2;
        private Label reportLabel3;
        private DataGridView messagesGrid;
        private DataGridViewTextBoxColumn messagesColumn1;
        private DataGridViewTextBoxColumn messagesColumn2;
        private DataGridViewTextBoxColumn messagesColumn3;
        private DataGridViewTextBoxColumn messagesColumn4;
        private GroupBox browserGroupBox;
        private WebBrowser infoBrowser;
        private GL infoHeader;
        private Label infoLabel;
        private TextBox infoTextBox;
        private DataGridViewTextBoxColumn column7;
        private DataGridViewTextBoxColumn column8;
        private DataGridViewTextBoxColumn column9;
        private DataGridViewTextBoxColumn column10;
        private RichTextBox notesRichTextBox;
        private CheckBox confirmCheckBox;
        private Crownwood.Magic.Controls.GlassButton actionButton;
        /// <summary>
        /// Instance fallback for FirstAccessCode, used when the value held in PW.GY.V is null or
        /// empty.
        /// </summary>
        private string savedFirstCode = "";
        /// <summary>
        /// Re-entrancy guard for SaveSelections: it is false while a save is running, so a nested
        /// call returns without doing anything.
        /// </summary>
        private bool savingEnabled = true;
        private string lastMessage = "";
        private string firstText = DO.M(546829);
        private string secondText = DO.M(547893);
        private string thirdText = DO.M(548097);
        private string fourthText = DO.M(548295);
        /// <summary>
        /// Sets up the wizard picture, the first page set, the empty message collections and a
        /// default output path, then wires the page-enter and status-view events.
        /// </summary>
        public AN() {
            this.OW();
            Assembly assembly = Assembly.GetExecutingAssembly();
            string assemblyName = assembly.GetName().Name;
            Stream pictureStream = assembly.GetManifestResourceStream(assemblyName + DO.M(548445));
            // The picture is optional: when the named resource is missing, the wizard keeps its
            // default picture.
            if (pictureStream != null) {
                this.wizard.Picture = Image.FromStream(pictureStream);
            }
            // Builds the first page set from the radio buttons' states as they are at this point.
            this.BuildPages();
            // Starts with empty collections so that code reading them before RunReturnChecks has
            // run sees zero messages rather than null.
            this.errorMessages = new StringCollection();
            this.blockingMessages = new StringCollection();
            this.missingItems = new StringCollection();
            string firstPart = JRM.IY.HA(DO.M(26), DO.M(43)).ToString();
            string secondPart = JRM.IY.HA(DO.M(26), DO.M(65)).ToString();
            // Each part is capped at 10 characters; for example, a 14-character first part
            // contributes 10 characters and a 6-character second part contributes all 6, giving a
            // 16-character name.
            int firstLength = firstPart.Length > 10 ? 10 : firstPart.Length;
            int secondLength = secondPart.Length > 10 ? 10 : secondPart.Length;
            string fileName = firstPart.Substring(0, firstLength) + secondPart.Substring(0, secondLength);
            // Both replacements substitute the same string, so two different characters in the
            // joined parts end up identical in the file name.
            fileName = fileName.Replace(DO.M(62), DO.M(10009));
            fileName = fileName.Replace(DO.M(10012), DO.M(10009));
            string folder = global::A.PW.GY.NE;
            // A null or empty folder from PW.GY.NE falls back to
            // ApplicationStorage.NetFileSaveDir.
            if (folder == null || folder.Equals(string.Empty)) {
                folder = ApplicationStorage.NetFileSaveDir;
            }
            // Adds the suffix only when it is missing, so a folder that already ends with it is
            // not doubled.
            if (!folder.EndsWith(DO.M(513564))) {
                folder += DO.M(513564);
            }
            // Joins the folder, the upper-cased name, a separator string, HRM.A and a final fixed
            // string into one full path.
            fileName = string.Concat(folder, fileName.ToUpper(), DO.M(10009), HRM.A, DO.M(522901));
            // The same default path appears in both the file-name box and the save-path box.
            this.fileNameTextBox.Text = fileName;
            this.savePathTextBox.Text = fileName;
            this.entries = new List<HLM>();
            this.choiceRadioButton2.Checked = false;
            // In professional mode the Next button's state comes from AW; otherwise Next starts
            // out enabled.
            if (this.professionalMode) {
                this.wizard.EnableNextButton = this.AW;
            } else {
                this.wizard.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
            }
            // Every page entry goes through OnWizardPageEnter, which shows or hides the navigation
            // buttons.
            this.wizard.WizardPageEnter += new Crownwood.Magic.Controls.WizardControl.WizardPageHandler(this.OnWizardPageEnter);
            this.statusView.M += new JW.VW(this.DC);
        }
        internal static bool sharedFlag = false;
        /// <summary>
        /// This fallback is static, so every instance of the control shares it, unlike
        /// savedFirstCode, which belongs to one instance.
        /// </summary>
        private static string savedSecondCode = "";
        internal static ZenleRex.NavigationPane sharedContext = null;
        private static string firstStaticText = DO.M(548494);
        private static string secondStaticText = DO.M(550790);
        public static string WE = DO.M(10036);
        public static string QE = DO.M(11792);
        /// <summary>
        /// Replaces the text of labels, group boxes, radio buttons, headers and column headers with
        /// strings read through DO.M. AN_Load calls it only when JRM.C is BLM.French.
        /// </summary>
        private void ApplyLocalizedText() {
            this.modeHeaderGroupBox.Text = DO.M(516015);
            this.reportLabel1.Text = DO.M(516082);
            this.reportLabel2.Text = DO.M(516484);
            this.reportLabel3.Text = DO.M(516670);
            this.confirmCheckBox.Text = DO.M(517060);
            this.reportGroupBox.Text = DO.M(517159);
            this.reportOptionsGroupBox.Text = DO.M(517244);
            this.reportRadioButton1.Text = DO.M(517315);
            this.reportRadioButton2.Text = DO.M(517352);
            this.reportRadioButton3.Text = DO.M(517435);
            this.reportRadioButton4.Text = DO.M(517502);
            this.reportRadioButton5.Text = DO.M(517664);
            this.choiceLabel.Text = DO.M(517836);
            this.choiceRadioButton1.Text = DO.M(122190);
            this.choiceRadioButton2.Text = DO.M(122197);
            this.separateModeRadioButton.Text = DO.M(518034);
            this.directModeRadioButton.Text = DO.M(518111);
            this.modeLabel1.Text = DO.M(518178);
            this.modeLabel2.Text = DO.M(518297);
            this.modeGroupBox.Text = DO.M(518451);
            this.standardModeRadioButton.Text = DO.M(518524);
            this.otherModeRadioButton.Text = DO.M(518601);
            this.optionsGroupBox.Text = DO.M(518672);
            this.methodGroupBox.Text = DO.M(518713);
            this.secondMethodRadioButton.Text = DO.M(518746);
            this.firstMethodRadioButton.Text = DO.M(518783);
            this.altExtraRadioButton.Text = DO.M(518810);
            this.altOtherRadioButton.Text = DO.M(518887);
            this.firstMethodGroupBox.Text = DO.M(518964);
            this.fileOptionRadioButton.Text = DO.M(519007);
            this.fileRadioButton.Text = DO.M(518034);
            this.fileNameLabel.Text = DO.M(519074);
            this.summaryNoteLabel.Text = DO.M(519145);
            this.confirmationLabel.Text = DO.M(519204);
            this.savePathLabel.Text = DO.M(519251);
            this.statusLabel.Text = DO.M(519308);
            this.confirmGroupBox.Text = DO.M(519498);
            this.confirmDetailsGroupBox.Text = DO.M(519545);
            this.confirmNoteLabel.Text = DO.M(519624);
            this.confirmHintLabel.Text = DO.M(519784);
            this.confirmValueLabel.Text = DO.M(519839);
            this.listLabel.Text = DO.M(519886);
            this.altLabel5.Text = DO.M(519941);
            this.detailsLabel.Text = DO.M(519074);
            this.netLabel1.Text = DO.M(519972);
            this.netLabel2.Text = DO.M(520001);
            this.netStatusLabel.Text = DO.M(519308);
            this.altLabel1.Text = DO.M(520066);
            this.altLabel2.Text = DO.M(520125);
            this.finalGroupBox.Text = DO.M(519545);
            this.finalNoteLabel.Text = DO.M(520164);
            this.finalHintLabel.Text = DO.M(520304);
            this.finalLabel.Text = DO.M(520351);
            this.summaryGroupBox.Text = DO.M(520410);
            this.summaryDetailsGroupBox.Text = DO.M(520481);
            this.altLabel6.Text = DO.M(520574);
            this.summaryLabel3.Text = DO.M(520854);
            this.summaryLabel1.Text = DO.M(520923);
            this.summaryLabel2.Text = DO.M(521048);
            this.folderLabel.Text = DO.M(521123);
            this.resultsHeader.Text = DO.M(521210);
            this.confirmDetailsHeader.Text = DO.M(521307);
            this.resultsColumn1.HeaderText = DO.M(375850);
            this.resultsColumn2.HeaderText = DO.M(303613);
            this.resultsColumn3.HeaderText = DO.M(303750);
            this.resultsSubHeader.Text = DO.M(521210);
            this.confirmHeader.Text = DO.M(521330);
            this.finalHeader.Text = DO.M(521307);
        }
        public void KV() {
        }
        /// <summary>
        /// The last page in the wizard's collection and the stop page are treated as end points:
        /// all navigation buttons are hidden there. Entering any other page shows them again, which
        /// undoes an earlier hide.
        /// </summary>
        private void OnWizardPageEnter(Crownwood.Magic.Controls.WizardPage page, Crownwood.Magic.Controls.WizardControl control) {
            if (this.wizard.WizardPages.IndexOf(page) == this.wizard.WizardPages.Count - 1 || page == this.stopPage) {
                this.DisableNavigation();
                return;
            }
            this.wizard.ShowCancelButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
            this.wizard.ShowNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
            this.wizard.ShowBackButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
        }
        /// <summary>
        /// Exposes the hosted wizard control to callers.
        /// </summary>
        public Crownwood.Magic.Controls.WizardControl CV {
            get {
                return this.wizard;
            }
        }
        /// <summary>
        /// Runs when the control loads. It limits the size to the screen, localizes the text when
        /// needed, picks the mode radio buttons and restores the saved selections. The keys read
        /// here are the same keys that SaveSelections writes.
        /// </summary>
        private void AN_Load(object sender, EventArgs e) {
            // The maximum height is the primary screen's working-area height minus 20 pixels; the
            // maximum width is the full working-area width.
            this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height - 20);
            if (JRM.C == BLM.French) {
                this.ApplyLocalizedText();
            }
            string value;
            // When JRM.IY.AM does not match the expected string, only the other mode is offered:
            // the mode groups are hidden and the options group moves up to (3, 30).
            if (!JRM.IY.AM.Equals(DO.M(24891))) {
                this.otherModeRadioButton.Visible = true;
                this.otherModeRadioButton.Checked = true;
                this.modeGroupBox.Visible = false;
                this.optionsGroupBox.Location = new Point(3, 30);
                this.modeHeaderGroupBox.Visible = false;
            } else {
                this.standardModeRadioButton.Checked = true;
                value = ApplicationStorage.Z(DO.M(521421));
                // Each radio button is checked only on an exact match, so a stored value that
                // matches neither string leaves both unchecked.
                if (value != null) {
                    this.otherModeRadioButton.Checked = value.Equals(DO.M(521454));
                    this.standardModeRadioButton.Checked = value.Equals(DO.M(521461));
                }
                this.PW(null, null);
                if (this.professionalMode) {
                    value = ApplicationStorage.Z(DO.M(521468));
                    if (value != null) {
                        this.separateModeRadioButton.Checked = value.Equals(DO.M(521493));
                        this.directModeRadioButton.Checked = value.Equals(DO.M(521502));
                    }
                }
            }
            value = ApplicationStorage.Z(DO.M(521509));
            // A missing stored value (null) leaves the option unchecked rather than failing.
            this.secondMethodRadioButton.Checked = value != null && value.Equals(DO.M(521532));
            value = ApplicationStorage.Z(DO.M(521551));
            this.directRadioButton.Checked = value != null && value.Equals(DO.M(521574));
            value = ApplicationStorage.Z(DO.M(521589));
            this.separateFileRadioButton.Checked = value != null && value.Equals(DO.M(521614));
            value = ApplicationStorage.Z(DO.M(521627));
            this.altSummaryRadioButton.Checked = value != null && value.Equals(DO.M(521574));
            value = ApplicationStorage.Z(DO.M(521658));
            this.altDetailsRadioButton.Checked = value != null && value.Equals(DO.M(521614));
            // When SO.ZE is false, the second method is unchecked and disabled, whatever value was
            // restored above.
            if (!SO.ZE) {
                this.secondMethodRadioButton.Checked = this.secondMethodRadioButton.Enabled = false;
            }
            SG.V(this.actionButton);
        }
        /// <summary>
        /// Deactivates every optional page; BuildPages calls it so each rebuild starts from an
        /// empty page set.
        /// </summary>
        private void DeactivateAllPages() {
            this.DeactivatePage(this.errorsPage);
            this.DeactivatePage(this.missingItemsPage);
            this.DeactivatePage(this.reviewPage);
            this.DeactivatePage(this.blockingPage);
            this.DeactivatePage(this.confirmPage);
            this.DeactivatePage(this.filePage);
            this.DeactivatePage(this.altStartPage);
            this.DeactivatePage(this.altMethodPage);
            this.DeactivatePage(this.webPage);
            this.DeactivatePage(this.altDetailsPage);
            this.DeactivatePage(this.altDefaultPage);
            this.DeactivatePage(this.otherMethodPage);
            this.DeactivatePage(this.stopPage);
            this.DeactivatePage(this.summaryPage);
            this.DeactivatePage(this.altSummaryPage);
            this.DeactivatePage(this.finalPage);
        }
        /// <summary>
        /// Activates exactly one page sequence, chosen from the current radio buttons. For example,
        /// with professionalMode false, directRadioButton unchecked and separateFileRadioButton
        /// checked, the first method gets the common five pages followed by filePage.
        /// </summary>
        private void BuildPages() {
            // Layout is suspended so the many IsActive changes are applied together when
            // ResumeLayout runs at the end.
            this.wizard.SuspendLayout();
            this.updatingPages = true;
            this.DeactivateAllPages();
            if (this.firstMethodRadioButton.Checked) {
                // The direct branch uses directRadioButton outside professional mode and
                // directModeRadioButton inside it, and ends with summaryPage.
                if (!this.professionalMode && this.directRadioButton.Checked || this.professionalMode && this.directModeRadioButton.Checked) {
                    this.ActivatePage(this.errorsPage);
                    this.ActivatePage(this.missingItemsPage);
                    this.ActivatePage(this.reviewPage);
                    this.ActivatePage(this.blockingPage);
                    this.ActivatePage(this.confirmPage);
                    this.ActivatePage(this.summaryPage);
                } else if (this.separateFileRadioButton.Checked && (!this.professionalMode || !this.separateModeRadioButton.Checked)) {
                    this.ActivatePage(this.errorsPage);
                    this.ActivatePage(this.missingItemsPage);
                    this.ActivatePage(this.reviewPage);
                    this.ActivatePage(this.blockingPage);
                    this.ActivatePage(this.confirmPage);
                    this.ActivatePage(this.filePage);
                } else {
                    this.ActivatePage(this.errorsPage);
                    this.ActivatePage(this.missingItemsPage);
                    this.ActivatePage(this.reviewPage);
                    this.ActivatePage(this.blockingPage);
                    this.ActivatePage(this.confirmPage);
                    this.ActivatePage(this.finalPage);
                }
            } else if (this.secondMethodRadioButton.Checked) {
                if (this.altSummaryRadioButton.Checked) {
                    this.ActivatePage(this.altStartPage);
                    this.ActivatePage(this.altMethodPage);
                    this.ActivatePage(this.altSummaryPage);
                } else if (this.altDetailsRadioButton.Checked) {
                    this.ActivatePage(this.altStartPage);
                    this.ActivatePage(this.altMethodPage);
                    this.ActivatePage(this.webPage);
                    this.ActivatePage(this.altDetailsPage);
                } else {
                    this.ActivatePage(this.altStartPage);
                    this.ActivatePage(this.altMethodPage);
                    this.ActivatePage(this.altDefaultPage);
                }
            } else {
                this.ActivatePage(this.otherMethodPage);
            }
            this.updatingPages = false;
            this.wizard.ResumeLayout();
        }
        /// <summary>
        /// Prefers the value held in PW.GY.V and falls back to savedFirstCode when that is null or
        /// empty. The setter writes both places.
        /// </summary>
        private string FirstAccessCode {
            get {
                string value = global::A.PW.GY.V;
                if (string.IsNullOrEmpty(value)) {
                    return this.savedFirstCode;
                }
                return value;
            }
            set {
                this.savedFirstCode = value;
                global::A.PW.GY.V = value;
            }
        }
        /// <summary>
        /// Works like FirstAccessCode but uses PW.GY.S and the static savedSecondCode.
        /// </summary>
        private string SecondAccessCode {
            get {
                string value = global::A.PW.GY.S;
                if (string.IsNullOrEmpty(value)) {
                    return savedSecondCode;
                }
                return value;
            }
            set {
                savedSecondCode = value;
                global::A.PW.GY.S = value;
            }
        }
        /// <summary>
        /// Returns true when no prompt is needed or both codes are present. Outside professional
        /// mode it asks for each missing code in its own dialog. It returns false if the user
        /// cancels or enters an empty value, and each dialog is disposed on every path.
        /// </summary>
        private bool EnsureAccessCodes() {
            if (!this.professionalMode) {
                if (string.IsNullOrEmpty(this.FirstAccessCode)) {
                    WL firstDialog = new WL();
                    firstDialog.N = DO.M(521691);
                    if (firstDialog.ShowDialog(this) == DialogResult.Cancel) {
                        firstDialog.Dispose();
                        return false;
                    }
                    // The entered value is stored before the empty check, so an empty entry is
                    // written to FirstAccessCode before the method returns false.
                    this.FirstAccessCode = firstDialog.L;
                    if (string.IsNullOrEmpty(firstDialog.L)) {
                        firstDialog.Dispose();
                        return false;
                    }
                    firstDialog.Dispose();
                }
                if (string.IsNullOrEmpty(this.SecondAccessCode)) {
                    WL secondDialog = new WL();
                    secondDialog.N = DO.M(521742);
                    if (secondDialog.ShowDialog(this) == DialogResult.Cancel) {
                        secondDialog.Dispose();
                        return false;
                    }
                    this.SecondAccessCode = secondDialog.L;
                    if (string.IsNullOrEmpty(secondDialog.L)) {
                        secondDialog.Dispose();
                        return false;
                    }
                    secondDialog.Dispose();
                }
            }
            return true;
        }
        /// <summary>
        /// Enables only the group box that belongs to the selected method and disables both when
        /// neither method is selected, then rebuilds the pages to match.
        /// </summary>
        private void UpdateMethodGroups() {
            if (this.firstMethodRadioButton.Checked) {
                this.firstMethodGroupBox.Enabled = true;
                this.secondMethodGroupBox.Enabled = false;
            } else if (this.secondMethodRadioButton.Checked) {
                this.firstMethodGroupBox.Enabled = false;
                this.secondMethodGroupBox.Enabled = true;
            } else {
                this.firstMethodGroupBox.Enabled = false;
                this.secondMethodGroupBox.Enabled = false;
            }
            this.BuildPages();
        }
        /// <summary>
        /// Each of the three method radio-button handlers does the same thing: refresh the groups
        /// and pages.
        /// </summary>
        private void MethodOptionA_Changed(object sender, EventArgs e) {
            this.UpdateMethodGroups();
        }
        private void MethodOptionB_Changed(object sender, EventArgs e) {
            this.UpdateMethodGroups();
        }
        private void MethodOptionC_Changed(object sender, EventArgs e) {
            this.UpdateMethodGroups();
        }
        private void TransmitOptionA_Changed(object sender, EventArgs e) {
            this.UpdateFileOptionGroup();
        }
        private void TransmitOptionB_Changed(object sender, EventArgs e) {
            this.UpdateFileOptionGroup();
        }
        /// <summary>
        /// The alternative options apply only when the summary choice is not selected, so their
        /// group is disabled while it is.
        /// </summary>
        private void UpdateAltOptionsGroup() {
            if (this.altSummaryRadioButton.Checked) {
                this.altOptionsGroupBox.Enabled = false;
            } else {
                this.altOptionsGroupBox.Enabled = true;
            }
            this.BuildPages();
        }
        /// <summary>
        /// The file options do not apply to the direct choice, so their group is disabled while it
        /// is selected, and the pages are rebuilt.
        /// </summary>
        private void UpdateFileOptionGroup() {
            if (this.directRadioButton.Checked) {
                this.fileOptionGroupBox.Enabled = false;
            } else {
                this.fileOptionGroupBox.Enabled = true;
            }
            this.BuildPages();
        }
        private void AltOptionA_Changed(object sender, EventArgs e) {
            this.UpdateAltOptionsGroup();
        }
        private void AltOptionB_Changed(object sender, EventArgs e) {
            this.UpdateAltOptionsGroup();
        }
        /// <summary>
        /// Navigates the browser only after both access codes are present and UC reports success.
        /// The codes are checked first, so their prompts appear before UC runs.
        /// </summary>
        private void OnWebPageEnter(object sender, EventArgs e) {
            bool codesEntered = this.EnsureAccessCodes();
            if (!codesEntered) {
                return;
            }
            bool prepared = this.UC();
            if (!prepared) {
                return;
            }
            this.webBrowser.Navigate(global::A.PW.GY.D);
        }
        /// <summary>
        /// Handles three kinds of loaded page. A URL containing either marker gets its form filled;
        /// a title containing the confirmation marker has its results saved; a title containing the
        /// third marker hides the confirmation fields. Any exception inside the try block is shown
        /// in statusLabel.
        /// </summary>
        private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs args) {
            HtmlDocument document = this.webBrowser.Document;
            string title = document.Title;
            try {
                if (args.Url.AbsoluteUri.Contains(DO.M(521789)) || args.Url.AbsoluteUri.Contains(DO.M(521814))) {
                    HtmlElement firstField = document.All.GetElementsByName(DO.M(521845))[0];
                    firstField.InnerText = global::A.PW.GY.S;
                    HtmlElement secondField = document.All.GetElementsByName(DO.M(521862))[0];
                    secondField.InnerText = this.FirstAccessCode;
                    HtmlElement fileField = document.All.GetElementsByName(DO.M(521881))[0];
                    if (fileField != null) {
                        fileField.Focus();
                        // SendKeys types into whatever control has focus, so the file field is
                        // focused just before the path is sent.
                        SendKeys.Send(this.fileNameTextBox.Text);
                    }
                    this.confirmationTextBox.Visible = true;
                    this.confirmationLabel.Visible = true;
                    this.statusLabel.Text = DO.M(521908);
                } else if (title.Contains(DO.M(522354))) {
                    HtmlElement confirmationElement = document.All.GetElementsByName(DO.M(522371))[0];
                    string confirmation = confirmationElement.InnerHtml;
                    HtmlElement detailElement = document.All.GetElementsByName(DO.M(522394))[0];
                    this.confirmationTextBox.Text = confirmation;
                    JRM.IY.HP(DO.M(39298), DO.M(4540), confirmation + DO.M(19227) + detailElement.InnerHtml);
                    DateTime now = DateTime.Now;
                    // The timestamp is the short date and short time joined by a separator string,
                    // both taken from one DateTime.Now reading.
                    string submittedAt = now.ToShortDateString() + DO.M(62) + now.ToShortTimeString();
                    JRM.IY.HP(DO.M(39298), DO.M(4565), submittedAt);
                    // Called only after both values have been passed to HP.
                    JRM.IY.GM();
                    this.statusLabel.Text = DO.M(522401);
                } else if (title.Contains(DO.M(522551))) {
                    this.confirmationTextBox.Visible = false;
                    this.confirmationLabel.Visible = false;
                    this.statusLabel.Text = DO.M(522564);
                }
            } catch (Exception exception) {
                this.statusLabel.Text = DO.M(522830) + exception.Message;
            }
        }
        /// <summary>
        /// Returns the first element with non-empty OuterHtml whose Name exactly matches the
        /// trimmed argument, or null when none matches. Only the argument is trimmed, and the
        /// comparison is case-sensitive.
        /// </summary>
        private HtmlElement FindElementByName(string name, HtmlElementCollection elements) {
            foreach (HtmlElement element in elements) {
                if (!string.IsNullOrEmpty(element.OuterHtml)) {
                    if (element.Name == name.Trim()) {
                        return element;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Works like FindElementByName but matches on TagName.
        /// </summary>
        private HtmlElement FindElementByTag(string tagName, HtmlElementCollection elements) {
            foreach (HtmlElement element in elements) {
                if (!string.IsNullOrEmpty(element.OuterHtml)) {
                    if (element.TagName == tagName.Trim()) {
                        return element;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Refreshes the Next button from AW in professional mode; outside that mode it leaves the
        /// button alone.
        /// </summary>
        private void UpdateNextButton(object sender, EventArgs e) {
            if (this.professionalMode) {
                this.wizard.EnableNextButton = this.AW;
            }
        }
        private void DeactivatePage(Crownwood.Magic.Controls.WizardPage page) {
            page.IsActive = false;
        }
        private void ActivatePage(Crownwood.Magic.Controls.WizardPage page) {
            page.IsActive = true;
        }
        /// <summary>
        /// Saves every option to ApplicationStorage under the keys that AN_Load reads back, then
        /// prepares whichever method is selected. When neither method is selected, only the save
        /// happens.
        /// </summary>
        private void SaveSelections(object sender, EventArgs e) {
            if (!this.savingEnabled) {
                return;
            }
            this.savingEnabled = false;
            if (this.secondMethodRadioButton.Checked) {
                ApplicationStorage.B(DO.M(521509), DO.M(521532));
            } else {
                ApplicationStorage.B(DO.M(521509), DO.M(17864));
            }
            if (this.directRadioButton.Checked) {
                ApplicationStorage.B(DO.M(521551), DO.M(521574));
            } else {
                ApplicationStorage.B(DO.M(521551), DO.M(522865));
            }
            if (this.separateFileRadioButton.Checked) {
                ApplicationStorage.B(DO.M(521589), DO.M(521614));
            } else {
                ApplicationStorage.B(DO.M(521589), DO.M(522874));
            }
            if (this.altSummaryRadioButton.Checked) {
                ApplicationStorage.B(DO.M(521627), DO.M(521574));
            } else {
                ApplicationStorage.B(DO.M(521627), DO.M(522865));
            }
            if (this.altDetailsRadioButton.Checked) {
                ApplicationStorage.B(DO.M(521658), DO.M(521614));
            } else {
                ApplicationStorage.B(DO.M(521658), DO.M(522874));
            }
            if (this.secondMethodRadioButton.Checked) {
                this.PrepareSecondMethod();
            } else if (this.firstMethodRadioButton.Checked) {
                this.RunReturnChecks();
            }
            this.savingEnabled = true;
        }
        /// <summary>
        /// Asks the validator for errors, review items, missing items and blocking messages. It
        /// then trims the active pages so only the pages with content stay. For example, with 0
        /// errors, 2 blocking messages, 0 review items and 3 missing items, the errors page is
        /// hidden, the later pages are deactivated and the stop page is activated.
        /// </summary>
        private void RunReturnChecks() {
            // Skips the checks while BuildPages is still switching pages.
            if (this.updatingPages) {
                return;
            }
            HRM engine = JRM.IY;
            this.returnValidator = engine.TE;
            this.errorMessages = this.returnValidator.WD(this.professionalMode && this.directModeRadioButton.Checked);
            if (this.errorMessages.Count != 0) {
                // In professional direct mode, errors leave the blocking page as the only active
                // page. Otherwise the errors page stays active, the later pages are removed and
                // the stop page is added.
                if (this.professionalMode && this.directModeRadioButton.Checked) {
                    this.DeactivateAllPages();
                    this.ActivatePage(this.blockingPage);
                } else {
                    this.DeactivatePage(this.missingItemsPage);
                    this.DeactivatePage(this.reviewPage);
                    this.DeactivatePage(this.blockingPage);
                    this.DeactivatePage(this.confirmPage);
                    this.DeactivatePage(this.filePage);
                    this.DeactivatePage(this.finalPage);
                    this.ActivatePage(this.stopPage);
                }
            } else {
                this.DeactivatePage(this.errorsPage);
            }
            // The engine's IP flag is true only while GD, RD, DD and QD run, and is reset to false
            // right after them.
            engine.IP = true;
            this.returnValidator.GD();
            // Marks the validator as prepared so that one of the release handlers will later call
            // ND.
            this.validationPrepared = true;
            this.reviewItems = this.returnValidator.RD();
            this.missingItems = this.returnValidator.DD();
            this.blockingMessages = this.returnValidator.QD(this.professionalMode);
            engine.IP = false;
            if (this.blockingMessages.Count != 0) {
                this.DeactivatePage(this.missingItemsPage);
                this.DeactivatePage(this.reviewPage);
                this.DeactivatePage(this.confirmPage);
                this.DeactivatePage(this.filePage);
                this.DeactivatePage(this.finalPage);
                this.ActivatePage(this.stopPage);
            } else {
                this.DeactivatePage(this.blockingPage);
            }
            // Empty review or missing-item lists remove their pages, even when a stop page has
            // already been activated above.
            if (this.reviewItems.Count == 0) {
                this.DeactivatePage(this.reviewPage);
            }
            if (this.missingItems.Count == 0) {
                this.DeactivatePage(this.missingItemsPage);
            }
        }
        private void PrepareSecondMethod() {
        }
        /// <summary>
        /// Hides Cancel, Next and Back together; OnWizardPageEnter uses it on end pages.
        /// </summary>
        private void DisableNavigation() {
            this.wizard.ShowCancelButton = Crownwood.Magic.Controls.WizardControl.Status.No;
            this.wizard.ShowNextButton = Crownwood.Magic.Controls.WizardControl.Status.No;
            this.wizard.ShowBackButton = Crownwood.Magic.Controls.WizardControl.Status.No;
        }
        private void OnPageShown(object sender, EventArgs e) {
        }
        /// <summary>
        /// Calls ND only if GD was called before, then clears the flag, so a second leave or close
        /// event does nothing.
        /// </summary>
        private void ReleaseChecksOnLeave(object sender, EventArgs e) {
            if (this.validationPrepared) {
                HRM engine = JRM.IY;
                engine.IP = true;
                this.returnValidator.ND();
                this.validationPrepared = false;
                engine.IP = false;
            }
        }
        /// <summary>
        /// Does the same as ReleaseChecksOnLeave, so ND runs once whichever event arrives first.
        /// </summary>
        private void ReleaseChecksOnClose(object sender, EventArgs e) {
            if (this.validationPrepared) {
                HRM engine = JRM.IY;
                engine.IP = true;
                this.returnValidator.ND();
                this.validationPrepared = false;
                engine.IP = false;
            }
        }
        /// <summary>
        /// Rebuilds the page's list from the current errorMessages every time the page is entered,
        /// so it never shows an older run's messages.
        /// </summary>
        private void OnErrorsPageEnter(object sender, EventArgs e) {
            this.errorsPage.Controls.Clear();
            KO messageList = new KO();
            messageList.A(this.errorMessages);
            messageList.Dock = DockStyle.Fill;
            this.errorsPage.Controls.Add(messageList);
        }
        /// <summary>
        /// Rebuilds the review list on each entry by converting every review item through OJ. With
        /// at least one item, Next is disabled and the list's U event goes to HJ; with none, the
        /// page is left empty.
        /// </summary>
        private void OnReviewPageEnter(object sender, EventArgs e) {
            this.reviewPage.Controls.Clear();
            KO messageList = new KO();
            ArrayList items = new ArrayList();
            foreach (object item in this.reviewItems) {
                this.OJ(items, item);
            }
            if (items.Count != 0) {
                this.wizard.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.No;
                messageList.A(items);
                messageList.Dock = DockStyle.Fill;
                messageList.U += new KO.XO(this.HJ);
                this.reviewPage.Controls.Add(messageList);
            }
        }
    }
}
