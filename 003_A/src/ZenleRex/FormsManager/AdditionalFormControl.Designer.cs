// The designer half of AdditionalFormControl (the batch check-and-save wizard of another program,
// built into 003_A; no menu or command opens it): the first commit does not hold it. The wizard,
// its pages and their controls, typed from how AdditionalFormControl.cs uses them, created in a
// plain InitializeComponent with the events wired to the handlers it holds; its state; and the few
// members it calls that no other file has.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using JRM = A.JRM;

namespace ZenleRex.FormsManager
{
    public partial class AdditionalFormControl
    {
        private IContainer components = null;

        private WizardControl wizardForms;
        private WizardPage selectPage, checkPage, savePage, m_filePage, f_SubTitle, checklistPage, submitPage;
        private ComboBox templateList;
        private Panel browserPanel, selectedPanel, checklistPanel, reviewPanel;
        private GroupBox selectedGroup;
        private ReturnBrowser m_returnBrowser;
        private DataGridView selectedReturnsGrid, checkResultsGrid, savedFilesGrid;
        private Label selectedCountLabel, itemsMessage, savedFileLabel, statusTitleLabel, statusLabel, statusDetailLabel;
        private Label batchPathLabel, batchFolderLabel, batchResultTitle, batchResultText;
        private Label submitInfoLabel, submitNoteLabel, submitFileLabel;
        private TextBox transmitFileName, txtNetFile, batchFileName;
        private CheckBox authorizeCheckBox, confirmCheckBox, primaryOptionCheckBox, secondaryOptionCheckBox;
        private RadioButton firstChoiceRadio, secondChoiceRadio;
        private Button addButton, removeButton, removeCheckedButton, nextStepButton, browseFileButton, browseBatchFileButton;
        private Button saveButton, sendButton, batchSaveButton, checklistButton, reviewButton, reportProgressButton;
        private SaveFileDialog saveDialog;
        private ImageList statusImages;
        private WebBrowser browser;
        private BackgroundWorker m_worker;

        // The returns chosen for the batch, in the order they are checked and saved.
        private List<ReturnEntry> m_returns = new List<ReturnEntry>();
        private ArrayList m_QChecklist = new ArrayList(), m_QReview = new ArrayList();
        private ReturnProcessor m_processor;
        private ProgressDialog m_progress;
        private StringDictionary m_savedFiles;
        private string m_workerErrors = "";
        private bool m_modified, m_skipSave, m_failedRequiredQC, m_isSaving;
        // Returns open in the program: a batch leaves them loaded (null: none are kept).
        private static List<int> s_openReturns;

        public AdditionalFormControl()
        {
            InitializeComponent();
            m_processor = JRM.IY.Processor;
        }

        /// <summary>The file to save to is named and its folder exists.</summary>
        private bool ValidateSettings()
        {
            string name = AppState.Mode == ReturnMode.Batch ? batchFileName.Text : transmitFileName.Text;
            if (name.Length == 0)
                return false;
            string folder = Path.GetDirectoryName(name);
            return string.IsNullOrEmpty(folder) || Directory.Exists(folder);
        }

        private void GoToPage(WizardPage page)
        {
            wizardForms.SelectedIndex = wizardForms.WizardPages.IndexOf(page);
        }

        private void RefreshPage(WizardPage page)
        {
            page.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private static T At<T>(T control, int x, int y, int width, Control parent) where T : Control
        {
            control.SetBounds(x, y, width, control.Height);
            parent.Controls.Add(control);
            return control;
        }

        private static DataGridView Grid(Control parent, int y, params DataGridViewColumn[] columns)
        {
            DataGridView grid = At(new DataGridView(), 8, y, 460, parent);
            grid.Height = 150;
            grid.AllowUserToAddRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.Columns.AddRange(columns);
            return grid;
        }

        private static DataGridViewColumn Column(int name)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.Name = column.HeaderText = Res.Get(name);
            return column;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.wizardForms = new WizardControl();
            this.selectPage = new WizardPage();
            this.checkPage = new WizardPage();
            this.savePage = new WizardPage();
            this.m_filePage = new WizardPage();
            this.f_SubTitle = new WizardPage();
            this.checklistPage = new WizardPage();
            this.submitPage = new WizardPage();
            this.saveDialog = new SaveFileDialog();
            this.statusImages = new ImageList(this.components);
            for (int i = 0; i < 6; i++)
                this.statusImages.Images.Add(new Bitmap(16, 16));
            this.m_worker = new BackgroundWorker();
            this.m_worker.WorkerReportsProgress = true;
            this.m_worker.WorkerSupportsCancellation = true;
            this.m_worker.DoWork += new DoWorkEventHandler(this.Worker_DoWork);
            this.m_worker.ProgressChanged += new ProgressChangedEventHandler(this.Worker_ProgressChanged);
            this.m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);

            // Selection page: a template, its returns, and the returns chosen for the batch.
            this.templateList = At(new ComboBox(), 8, 8, 220, this.selectPage);
            this.templateList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.browserPanel = At(new Panel(), 8, 36, 220, this.selectPage);
            this.browserPanel.Height = 220;
            this.m_returnBrowser = At(new ReturnBrowser(), 0, 0, 220, this.browserPanel);
            this.selectedGroup = At(new GroupBox(), 240, 36, 230, this.selectPage);
            this.selectedGroup.Height = 220;
            this.selectedPanel = At(new Panel(), 4, 16, 222, this.selectedGroup);
            this.selectedPanel.Height = 190;
            this.selectedReturnsGrid = Grid(this.selectedPanel, 0, Column(185101), Column(185216), Column(524069));
            this.selectedReturnsGrid.Width = 214;
            this.selectedCountLabel = At(new Label(), 240, 262, 100, this.selectPage);
            this.addButton = At(new Button(), 8, 262, 75, this.selectPage);
            this.removeButton = At(new Button(), 91, 262, 75, this.selectPage);
            this.templateList.SelectedIndexChanged += new EventHandler(this.TemplateList_SelectedIndexChanged);
            this.m_returnBrowser.ReturnPicked += new ReturnBrowser.ReturnPickedHandler(this.OnReturnPicked);
            this.browserPanel.Resize += new EventHandler(this.BrowserPanel_Resize);
            this.selectedPanel.Resize += new EventHandler(this.SelectedPanel_Resize);
            this.selectedGroup.Resize += new EventHandler(this.SelectedGroup_Resize);
            this.selectedReturnsGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.SelectedReturnsGrid_CellDoubleClick);
            this.addButton.Click += new EventHandler(this.AddSelectedReturns);
            this.removeButton.Click += new EventHandler(this.RemoveSelectedReturns);

            // Check page: one row per checked return, its status button first.
            DataGridViewButtonColumn statusColumn = new DataGridViewButtonColumn();
            statusColumn.Name = Res.Get(524556);
            this.checkResultsGrid = Grid(this.checkPage, 8, statusColumn, Column(524492), Column(524505),
                Column(19147), Column(524518), Column(524541));
            this.removeCheckedButton = At(new Button(), 8, 166, 75, this.checkPage);
            this.nextStepButton = At(new Button(), 91, 166, 75, this.checkPage);
            this.checkResultsGrid.CellClick += new DataGridViewCellEventHandler(this.CheckResultsGrid_CellClick);
            this.checkResultsGrid.CellPainting += new DataGridViewCellPaintingEventHandler(this.CheckResultsGrid_CellPainting);
            this.removeCheckedButton.Click += new EventHandler(this.RemoveCheckedRows);
            this.checkPage.Enter += new EventHandler(this.StartCheck);
            this.checkPage.Leave += new EventHandler(this.CheckPageLeave);

            // Batch save page: the folder, the saved files, and the help shown beside them.
            this.batchFileName = At(new TextBox(), 8, 8, 380, this.savePage);
            this.browseBatchFileButton = At(new Button(), 396, 8, 75, this.savePage);
            this.batchSaveButton = At(new Button(), 8, 36, 75, this.savePage);
            this.batchPathLabel = At(new Label(), 91, 36, 380, this.savePage);
            this.savedFilesGrid = Grid(this.savePage, 64, Column(524481), Column(37362));
            this.batchFolderLabel = At(new Label(), 8, 220, 460, this.savePage);
            this.batchResultTitle = At(new Label(), 8, 244, 460, this.savePage);
            this.batchResultText = At(new Label(), 8, 268, 460, this.savePage);
            this.browser = At(new WebBrowser(), 8, 292, 460, this.savePage);
            this.browseBatchFileButton.Click += new EventHandler(this.BrowseBatchFileButton_Click);
            this.batchSaveButton.Click += new EventHandler(this.BatchSaveButton_Click);
            this.savePage.Enter += new EventHandler(this.SavePage_Enter);
            this.savePage.Leave += new EventHandler(this.SavePageLeave);

            // File page: the e-file name, the authorisations and options, and the save's status.
            Control page = this.m_filePage;
            this.transmitFileName = At(new TextBox(), 8, 8, 380, page);
            this.browseFileButton = At(new Button(), 396, 8, 75, page);
            this.txtNetFile = At(new TextBox(), 8, 36, 380, page);
            this.txtNetFile.ReadOnly = true;
            this.authorizeCheckBox = At(new CheckBox(), 8, 64, 220, page);
            this.confirmCheckBox = At(new CheckBox(), 240, 64, 220, page);
            this.primaryOptionCheckBox = At(new CheckBox(), 8, 92, 220, page);
            this.secondaryOptionCheckBox = At(new CheckBox(), 240, 92, 220, page);
            this.firstChoiceRadio = At(new RadioButton(), 24, 120, 140, page);
            this.secondChoiceRadio = At(new RadioButton(), 172, 120, 140, page);
            this.saveButton = At(new Button(), 8, 148, 75, page);
            this.sendButton = At(new Button(), 91, 148, 75, page);
            this.savedFileLabel = At(new Label(), 8, 176, 460, page);
            this.statusTitleLabel = At(new Label(), 8, 200, 460, page);
            this.statusLabel = At(new Label(), 8, 224, 460, page);
            this.statusDetailLabel = At(new Label(), 8, 248, 460, page);
            this.browseFileButton.Click += new EventHandler(this.BrowseFileButton_Click);
            this.saveButton.Click += new EventHandler(this.SaveButton_Click);

            // Checklist and review pages.
            this.checklistButton = At(new Button(), 8, 8, 75, this.checklistPage);
            this.checklistPanel = At(new Panel(), 8, 36, 460, this.checklistPage);
            this.checklistPanel.Height = 240;
            this.reviewButton = At(new Button(), 8, 8, 75, this.f_SubTitle);
            this.reportProgressButton = At(new Button(), 91, 8, 75, this.f_SubTitle);
            this.itemsMessage = At(new Label(), 174, 8, 290, this.f_SubTitle);
            this.reviewPanel = At(new Panel(), 8, 36, 460, this.f_SubTitle);
            this.reviewPanel.Height = 240;
            this.checklistButton.Click += new EventHandler(this.ChecklistButton_Click);
            this.reviewButton.Click += new EventHandler(this.ReviewButton_Click);
            this.reportProgressButton.Click += new EventHandler(this.ReportProgressButton_Click);

            // Submit page: what was saved and where.
            this.submitInfoLabel = At(new Label(), 8, 8, 460, this.submitPage);
            this.submitNoteLabel = At(new Label(), 8, 32, 460, this.submitPage);
            this.submitFileLabel = At(new Label(), 8, 56, 460, this.submitPage);
            this.submitPage.Enter += new EventHandler(this.SubmitPage_Enter);
            this.submitPage.Leave += new EventHandler(this.SubmitPageLeave);

            this.wizardForms.Dock = DockStyle.Fill;
            this.wizardForms.WizardPages.AddRange(new WizardPage[] {
                this.selectPage, this.checkPage, this.savePage, this.checklistPage, this.f_SubTitle,
                this.m_filePage, this.submitPage });
            this.wizardForms.NextClick += new CancelEventHandler(this.NetfileNextPage);
            this.Load += new EventHandler(this.LoadTemplates);
            this.Controls.Add(this.wizardForms);
            this.Size = new Size(490, 420);
        }
    }
}
