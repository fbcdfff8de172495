// The designer half of MainForm (the return-setup wizard of another program, built into 003_A; no
// menu or command opens it): the first commit does not hold it. The wizard, its pages and their
// controls, typed from how MainForm.cs uses them, created in a plain InitializeComponent with the
// events wired to the handlers MainForm.cs holds; the state flags; and the few members MainForm.cs
// calls that no other file has. Its return (doc) is an open return of this program (HRM).
using System;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using Magic.Data;
using TaxSystem;
using FormsManager;

namespace AnnualReturns
{
    public partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        private A.HRM doc;

        private WizardControl TypeOfReturn_WI;
        private WizardPage spouseInfo_Page, spouseIncome_Page, coupledSpouse_Page, coupledSpouseFile_Page;
        private WizardPage residencyDates_Page, addStuff_Page, provincial_TabPage, remove_TabPage, tabPage_Id;
        private Panel RTP_Panel, spouseName_Panel, spouseSin_Panel, spouseBirthDate_Panel, spouseResidency_Panel;
        private PictureBox pictureBox1, pictureBox2;
        private TextBox hsTxBox, partTxBox, templateTxBox, firstName_TextBox, lastName_TextBox, birthYear_TextBox;
        private ComboBox maritalStatus_ComboBox, birthMonth_ComboBox, birthDay_ComboBox, province_ComboBox;
        private ComboBox costMethod_ComboBox, costBasis_ComboBox;
        private CheckBox cert_CheckBox, spouseFlag_CheckBox, TP_Load, siblings_OD, SixDigits_OD;
        private RadioButton simpli_Radio;
        private Button ok_Finish, remove_Button;
        private DateTimePicker datepicker_DateTimePicker, entry_DateTimePicker, departure_DateTimePicker;
        private CheckBox entry_CheckBox, departure_CheckBox;
        private TextBox residencyIncome1_TextBox, residencyIncome2_TextBox, spouseResidencyIncome1_TextBox, spouseResidencyIncome2_TextBox;
        private CheckBox residencyOption1_CheckBox, residencyOption2_CheckBox, spouseResidencyOption1_CheckBox, spouseResidencyOption2_CheckBox;
        private OpenFileDialog openFileDiag;

        // Each page's enter handler runs once per visit; its leave handler clears the flag.
        private bool m_bIsInitializeVersionChecked, m_bCoupledPageProcessed, m_bLinkPageProcessed;
        private bool m_bIdPageProcessed, m_bDatesPageProcessed;
        private bool m_bCoupleReturn, m_bHandleStatusChange, m_bDataChanged, m_bSpouseLinked;
        // Set once the window closes: the leave handlers then save nothing.
        private bool m_bIsClosing;
        private ProvincialReturn m_provincialReturn;
        private EMTaxIdentification_Page m_emtaxIdsPage;

        /// <summary>Set when the spouse's return may be certified (coupled) from this wizard.</summary>
        public bool Certified { get; set; }

        /// <summary>Set once a return file was imported (import_Data_FromFile).</summary>
        public bool ImportData { get; private set; }

        /// <summary>The residency page fills the spouse's columns only for a certified couple return.</summary>
        private bool SpouseResidencyEnabled
        {
            get { return this.cert_CheckBox.Checked; }
        }

        public MainForm(A.HRM doc)
        {
            this.doc = doc;
            InitializeComponent();
        }

        /// <summary>A name holds letters, spaces, hyphens, apostrophes and periods only.</summary>
        private bool IsValidName(string name)
        {
            foreach (char c in name)
            {
                if (!char.IsLetter(c) && c != ' ' && c != '-' && c != '\'' && c != '.')
                    return false;
            }
            return true;
        }

        /// <summary>Names the linked couple in the window's title.</summary>
        private void SetSpouseName(string firstName, string lastName)
        {
            this.Text = firstName + StringTable.Get(62) + lastName;
        }

        /// <summary>A date picker is used only while its check box is checked.</summary>
        private void residencyDates_Changed(object sender, EventArgs e)
        {
            entry_DateTimePicker.Enabled = entry_CheckBox.Checked;
            departure_DateTimePicker.Enabled = departure_CheckBox.Checked;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            m_bIsClosing = true;
            base.OnClosing(e);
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TypeOfReturn_WI = new WizardControl();
            this.spouseInfo_Page = new WizardPage();
            this.spouseIncome_Page = new WizardPage();
            this.coupledSpouse_Page = new WizardPage();
            this.coupledSpouseFile_Page = new WizardPage();
            this.residencyDates_Page = new WizardPage();
            this.addStuff_Page = new WizardPage();
            this.provincial_TabPage = new WizardPage();
            this.remove_TabPage = new WizardPage();
            this.tabPage_Id = new WizardPage();
            this.openFileDiag = new OpenFileDialog();

            // Spouse information page: status, certification, the spouse's name, SIN and birth date.
            Control page = this.spouseInfo_Page;
            this.maritalStatus_ComboBox = At(new ComboBox(), 8, 8, 200, page);
            this.maritalStatus_ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.maritalStatus_ComboBox.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6" });
            this.province_ComboBox = At(new ComboBox(), 216, 8, 120, page);
            this.province_ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.province_ComboBox.Items.AddRange(new object[] { "EMT", StringTable.Get(120742), StringTable.Get(120757),
                StringTable.Get(120747), StringTable.Get(120752), StringTable.Get(37465), StringTable.Get(25935) });
            this.datepicker_DateTimePicker = At(new DateTimePicker(), 344, 8, 140, page);
            this.cert_CheckBox = At(new CheckBox(), 8, 36, 200, page);
            this.spouseFlag_CheckBox = At(new CheckBox(), 216, 36, 120, page);
            this.simpli_Radio = At(new RadioButton(), 344, 36, 140, page);
            this.RTP_Panel = At(new Panel(), 8, 64, 476, page);
            this.RTP_Panel.Height = 28;
            this.pictureBox1 = At(new PictureBox(), 0, 0, 24, this.RTP_Panel);
            this.pictureBox2 = At(new PictureBox(), 32, 0, 24, this.RTP_Panel);
            this.spouseName_Panel = At(new Panel(), 8, 96, 476, page);
            this.spouseName_Panel.Height = 28;
            this.firstName_TextBox = At(new TextBox(), 0, 0, 200, this.spouseName_Panel);
            this.lastName_TextBox = At(new TextBox(), 208, 0, 200, this.spouseName_Panel);
            this.spouseSin_Panel = At(new Panel(), 8, 128, 476, page);
            this.spouseSin_Panel.Height = 28;
            this.hsTxBox = At(new TextBox(), 0, 0, 40, this.spouseSin_Panel);
            this.partTxBox = At(new TextBox(), 48, 0, 40, this.spouseSin_Panel);
            this.templateTxBox = At(new TextBox(), 96, 0, 40, this.spouseSin_Panel);
            this.spouseBirthDate_Panel = At(new Panel(), 8, 160, 476, page);
            this.spouseBirthDate_Panel.Height = 28;
            this.birthYear_TextBox = At(new TextBox(), 0, 0, 60, this.spouseBirthDate_Panel);
            this.birthYear_TextBox.MaxLength = 4;
            this.birthMonth_ComboBox = At(new ComboBox(), 68, 0, 60, this.spouseBirthDate_Panel);
            this.birthDay_ComboBox = At(new ComboBox(), 136, 0, 60, this.spouseBirthDate_Panel);
            this.birthMonth_ComboBox.DropDownStyle = this.birthDay_ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int i = 1; i <= 31; i++)
            {
                if (i <= 12)
                    this.birthMonth_ComboBox.Items.Add(i);
                this.birthDay_ComboBox.Items.Add(i);
            }
            this.ok_Finish = At(new Button(), 8, 196, 100, page);
            foreach (TextBox box in new TextBox[] { this.hsTxBox, this.partTxBox, this.templateTxBox })
            {
                box.MaxLength = 3;
                box.KeyPress += new KeyPressEventHandler(this.sin_TextBox_KeyPress);
                box.TextChanged += new EventHandler(this.sin_TextBox_TextChanged);
            }
            this.firstName_TextBox.TextChanged += new EventHandler(this.spouseInfo_Changed);
            this.lastName_TextBox.TextChanged += new EventHandler(this.spouseInfo_Changed);
            this.birthYear_TextBox.TextChanged += new EventHandler(this.spouseInfo_Changed);
            this.birthMonth_ComboBox.SelectedIndexChanged += new EventHandler(this.spouseInfo_Changed);
            this.birthDay_ComboBox.SelectedIndexChanged += new EventHandler(this.spouseInfo_Changed);
            this.maritalStatus_ComboBox.SelectedIndexChanged += new EventHandler(this.spouseInfo_Changed);
            this.cert_CheckBox.CheckedChanged += new EventHandler(this.spouseInfo_Changed);
            this.spouseInfo_Page.Enter += new EventHandler(this.Finish_CWDropDownOpening);
            this.spouseInfo_Page.Leave += new EventHandler(this.Finish_CWDropDownClosing);

            // Spouse income page: the cost method and basis.
            this.costMethod_ComboBox = At(new ComboBox(), 8, 8, 200, this.spouseIncome_Page);
            this.costBasis_ComboBox = At(new ComboBox(), 8, 36, 200, this.spouseIncome_Page);
            this.costMethod_ComboBox.SelectedIndexChanged += new EventHandler(this.costMethod_ComboBox_SelectedIndexChanged);

            this.coupledSpouse_Page.Enter += new EventHandler(this.coupledSpouse_Page_Enter);
            this.coupledSpouse_Page.Leave += new EventHandler(this.coupledSpouse_Page_Leave);
            this.coupledSpouseFile_Page.Enter += new EventHandler(this.coupledSpouseFile_Page_Enter);
            this.coupledSpouseFile_Page.Leave += new EventHandler(this.coupledSpouseFile_Page_Leave);

            // Residency dates page: entry and departure dates, incomes and options, the spouse's columns.
            page = this.residencyDates_Page;
            this.entry_CheckBox = At(new CheckBox(), 8, 8, 24, page);
            this.entry_DateTimePicker = At(new DateTimePicker(), 40, 8, 140, page);
            this.departure_CheckBox = At(new CheckBox(), 8, 36, 24, page);
            this.departure_DateTimePicker = At(new DateTimePicker(), 40, 36, 140, page);
            this.residencyIncome1_TextBox = At(new TextBox(), 8, 64, 120, page);
            this.residencyIncome2_TextBox = At(new TextBox(), 8, 92, 120, page);
            this.residencyOption1_CheckBox = At(new CheckBox(), 8, 120, 120, page);
            this.residencyOption2_CheckBox = At(new CheckBox(), 8, 148, 120, page);
            this.spouseResidency_Panel = At(new Panel(), 200, 64, 140, page);
            this.spouseResidency_Panel.Height = 112;
            this.spouseResidency_Panel.Visible = false;
            this.spouseResidencyIncome1_TextBox = At(new TextBox(), 0, 0, 120, this.spouseResidency_Panel);
            this.spouseResidencyIncome2_TextBox = At(new TextBox(), 0, 28, 120, this.spouseResidency_Panel);
            this.spouseResidencyOption1_CheckBox = At(new CheckBox(), 0, 56, 120, this.spouseResidency_Panel);
            this.spouseResidencyOption2_CheckBox = At(new CheckBox(), 0, 84, 120, this.spouseResidency_Panel);
            this.entry_CheckBox.CheckedChanged += new EventHandler(this.residencyDates_Changed);
            this.departure_CheckBox.CheckedChanged += new EventHandler(this.residencyDates_Changed);
            this.entry_DateTimePicker.ValueChanged += new EventHandler(this.residencyDates_Changed);
            this.departure_DateTimePicker.ValueChanged += new EventHandler(this.residencyDates_Changed);
            this.residencyDates_Page.Enter += new EventHandler(this.residencyDates_Page_Enter);

            // Load options page: load the taxpayer's data, or add siblings / six-digit codes; remove sample data.
            page = this.addStuff_Page;
            this.TP_Load = At(new CheckBox(), 8, 8, 200, page);
            this.siblings_OD = At(new CheckBox(), 8, 36, 200, page);
            this.SixDigits_OD = At(new CheckBox(), 8, 64, 200, page);
            this.remove_Button = At(new Button(), 8, 96, 100, page);
            this.TP_Load.Click += new EventHandler(this.TP_Load_Click);
            this.siblings_OD.CheckedChanged += new EventHandler(this.siblings_OD_CheckedChanged);
            this.SixDigits_OD.CheckedChanged += new EventHandler(this.SixDigits_OD_CheckedChanged);
            this.remove_Button.Click += new EventHandler(this.remove_Button_Click);
            this.addStuff_Page.Enter += new EventHandler(this.Load_AddStuff_Tp_Enter);

            this.provincial_TabPage.Enter += new EventHandler(this.provincial_TabPage_Enter);
            this.tabPage_Id.Enter += new EventHandler(this.Form_TabPageDelegate);
            this.tabPage_Id.Leave += new EventHandler(this.tabPage_Id_Leave);

            this.TypeOfReturn_WI.Dock = DockStyle.Fill;
            this.TypeOfReturn_WI.WizardPages.AddRange(new WizardPage[] {
                this.addStuff_Page, this.tabPage_Id, this.spouseInfo_Page, this.spouseIncome_Page,
                this.coupledSpouse_Page, this.coupledSpouseFile_Page, this.residencyDates_Page,
                this.provincial_TabPage, this.remove_TabPage });

            this.ClientSize = new Size(520, 380);
            this.Controls.Add(this.TypeOfReturn_WI);
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
