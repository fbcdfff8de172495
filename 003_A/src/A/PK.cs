/*
 * Edits the dependants of the return that CurrentReturn yields (JRM.IY), keeping an in-memory
 * dependants collection in step with a list box and a panel of detail controls. DM reads the rows
 * of table DO.M(30514) into that collection and attaches each row of DO.M(306774) as an expense,
 * then fills the list and selects the first entry. Each control's event handler writes its value
 * into the entry that SelectedDependant resolves from selectedIndex. LM writes every named entry
 * back, and when CurrentReturn.TY is true it also writes most fields into the return numbered
 * partnerReturn. The handlers share selectedIndex, modified and caregiverReset, so DM must run
 * before editing and LM after it for the edits to reach the return.
 */
using STUDIO32;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
	/// <summary>
	/// Entries are matched to list rows by the joined text A + DO.M(62) + S, not by position. DM
	/// lists only entries whose A and S are both non-empty, so a list index and a collection index
	/// can differ.
	/// </summary>
	public class PK : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListBox dependantsListBox;
		private System.Windows.Forms.GroupBox dependantsGroupBox;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button removeButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.ComboBox dayComboBox;
		private System.Windows.Forms.ComboBox monthComboBox;
		private System.Windows.Forms.Label monthLabel;
		private System.Windows.Forms.TextBox yearTextBox;
		private System.Windows.Forms.Label yearLabel;
		private System.Windows.Forms.Label dayLabel;
		/// <summary>
		/// The list-box index the handlers last acted on, or -1 when nothing is selected.
		/// DependantsSelectedIndexChanged updates it before it fills the detail controls.
		/// SelectedDependant reads this field, not the list box's own SelectedIndex.
		/// </summary>
		private int selectedIndex;
		/// <summary>
		/// Most edits set this. LM clears the stored rows before rewriting them, and calls BX.EE
		/// afterwards, only while it is true. DM resets it to false.
		/// </summary>
		private bool modified;
        /// <summary>
        /// Set to true after ClearCaregiver has dropped a dependant's caregiver data. While it is
        /// true, ticking caregiverCheckBox opens the caregiver details dialog before the amounts
        /// are recomputed. Selecting a dependant or closing that dialog sets it back to false.
        /// </summary>
        private bool caregiverReset;
        /// <summary>
        /// Return number taken from CurrentReturn.BY in DM. When CurrentReturn.TY is true, SetValue
        /// and LM pass it as the leading argument of a second HP call.
        /// </summary>
        private int partnerReturn;

        /// <summary>
        /// The working copy of all dependants. DM replaces it, the handlers change its entries in
        /// place, and LM writes it out. Until DM runs, it is the empty instance made in the
        /// constructor.
        /// </summary>
        private FP dependants;
        private System.Windows.Forms.GroupBox detailsGroupBox;
        private System.Windows.Forms.GroupBox birthDateGroupBox;
        private System.Windows.Forms.Label relationshipLabel;
        private System.Windows.Forms.Label netIncomeLabel;
        private System.Windows.Forms.TextBox netIncomeTextBox;
        private System.Windows.Forms.ComboBox relationshipComboBox;
        private System.Windows.Forms.Label sinLabel;
        private System.Windows.Forms.TextBox sinPart1TextBox;
        private System.Windows.Forms.TextBox sinPart2TextBox;
        private System.Windows.Forms.TextBox sinPart3TextBox;
        private System.Windows.Forms.GroupBox claimGroupBox;
        private System.Windows.Forms.RadioButton firstClaimRadioButton;
        private System.Windows.Forms.RadioButton secondClaimRadioButton;
        private System.Windows.Forms.RadioButton caregiverClaimRadioButton;
        private System.Windows.Forms.GroupBox identityGroupBox;
        private System.Windows.Forms.GroupBox addressGroupBox;
        private System.Windows.Forms.TextBox addressTextBox;
        private System.Windows.Forms.Button otherAmountsButton;
        private System.Windows.Forms.TextBox otherAmountsFederalTextBox;
        private System.Windows.Forms.TextBox otherAmountsProvincialTextBox;
        private System.Windows.Forms.Label otherAmountsFederalLabel;
        private System.Windows.Forms.Label otherAmountsProvincialLabel;
        private System.Windows.Forms.GroupBox expenseGroupBox;
        private System.Windows.Forms.TextBox expenseTextBox;
        private System.Windows.Forms.Label expenseLabel;
        private System.Windows.Forms.Button caregiverDetailsButton;
        private System.Windows.Forms.Label caregiverFederalLabel;
        private System.Windows.Forms.Label caregiverProvincialLabel;
        private System.Windows.Forms.TextBox caregiverFederalTextBox;
        private System.Windows.Forms.TextBox caregiverProvincialTextBox;
        private System.Windows.Forms.CheckBox caregiverCheckBox;
        private System.Windows.Forms.CheckBox differentAddressCheckBox;
        private System.Windows.Forms.Label addressLabel;
        private System.Windows.Forms.Button expensesButton;
        private System.Windows.Forms.GroupBox transferGroupBox;
        private System.Windows.Forms.TextBox transferProvincialTextBox;
        private System.Windows.Forms.Label transferProvincialLabel;
        private System.Windows.Forms.TextBox transferFederalTextBox;
        private System.Windows.Forms.Label transferFederalLabel;
        private System.Windows.Forms.GroupBox amountsGroupBox;
        private System.Windows.Forms.TextBox firstAmountTextBox;
        private System.Windows.Forms.Label firstAmountLabel;
        private System.Windows.Forms.Button netIncomeButton;
        private System.Windows.Forms.Button transferDetailsButton;
        private System.Windows.Forms.GroupBox netIncomeGroupBox;
        private System.Windows.Forms.TextBox netIncomeFederalTextBox;
        private System.Windows.Forms.TextBox netIncomeProvincialTextBox;
        private System.Windows.Forms.Label netIncomeProvincialLabel;
        private System.Windows.Forms.Label netIncomeFederalLabel;
        private System.Windows.Forms.TextBox expensesTotalTextBox;
        private System.Windows.Forms.Label expensesTotalLabel;
        private System.Windows.Forms.CheckBox transferFederalCheckBox;
        private System.Windows.Forms.CheckBox transferProvincialCheckBox;
        private System.Windows.Forms.Label transferCheckLabel;
        private System.Windows.Forms.TextBox secondAmountTextBox;
        private System.Windows.Forms.Label secondAmountLabel;
        private System.Windows.Forms.CheckBox claimCheckBox;
        private System.Windows.Forms.CheckBox netIncomeOptionCheckBox;

        /// <summary>
        /// Builds the controls, applies the language texts over the designer's values, and starts
        /// with no selection and an empty collection. Real data arrives only when DM is called.
        /// </summary>
        public PK()
        {
            this.InitializeComponent();
            // This call must follow InitializeComponent, because it replaces captions and combo
            // items on controls that InitializeComponent creates.
            this.ApplyLanguage();
            this.caregiverReset = false;

            // With -1 here, the text-change handlers have no entry to write into until a dependant
            // is selected.
            this.selectedIndex = -1;

            this.dependants = new FP();
        }

        private static System.Drawing.Color selectedColor = Color.LightSkyBlue;
        private static System.Drawing.Color normalColor = SystemColors.Window;

        /// <summary>
        /// Overwrites the designer's captions with DO.M strings. ApplyLanguage calls this only for
        /// a language other than English, so English keeps the texts set in InitializeComponent.
        /// The four federal labels share one string and the four provincial labels share another,
        /// each assigned in one chained statement.
        /// </summary>
        private void LocalizeTexts()
        {
            this.dependantsGroupBox.Text = DO.M(303613);
            this.removeButton.Text = DO.M(20519);
            this.addButton.Text = DO.M(303620);
            this.relationshipComboBox.Text = DO.M(303641);
            this.relationshipLabel.Text = DO.M(303666);
            this.netIncomeLabel.Text = DO.M(303675);
            this.netIncomeButton.Text = DO.M(303696);
            this.netIncomeOptionCheckBox.Text = DO.M(303723);
            this.sinLabel.Text = DO.M(303750);
            this.otherAmountsButton.Text = DO.M(303757);
            this.caregiverClaimRadioButton.Text = DO.M(303792);
            this.secondClaimRadioButton.Text = DO.M(303811);
            this.firstClaimRadioButton.Text = DO.M(303844);
            this.birthDateGroupBox.Text = DO.M(303853);
            this.yearLabel.Text = DO.M(303888);
            this.monthLabel.Text = DO.M(303901);
            this.monthComboBox.Text = DO.M(303641);
            this.dayComboBox.Text = DO.M(303641);
            this.dayLabel.Text = DO.M(303912);
            this.transferGroupBox.Text = DO.M(303923);
            this.expensesButton.Text = DO.M(213126);
            this.addressLabel.Text = DO.M(303976);
            this.differentAddressCheckBox.Text = DO.M(303993);
            this.otherAmountsFederalLabel.Text = this.netIncomeFederalLabel.Text = this.transferFederalLabel.Text = this.caregiverFederalLabel.Text = DO.M(304062);
            this.otherAmountsProvincialLabel.Text = this.netIncomeProvincialLabel.Text = this.transferProvincialLabel.Text = this.caregiverProvincialLabel.Text = DO.M(304079);
            this.transferDetailsButton.Text = DO.M(304102);
            this.Text = DO.M(304129);
            this.expensesTotalLabel.Text = DO.M(304216);
            this.expenseLabel.Text = DO.M(304229);
            this.transferCheckLabel.Text = this.caregiverCheckBox.Text = this.claimCheckBox.Text = DO.M(304262);
            this.caregiverDetailsButton.Text = DO.M(304279);
            this.expensesTotalLabel.Text = DO.M(304340);
            this.secondAmountLabel.Text = DO.M(304363);
            this.firstAmountLabel.Text = DO.M(304402);
        }

        /// <summary>
        /// Reads JRM.IY on every access and does not cache it. Every call in this control therefore
        /// works on whatever return JRM.IY refers to at that moment.
        /// </summary>
        private HRM CurrentReturn
        {
            get
            {
                return JRM.IY;
            }
        }




        	/// <summary>
        	/// When disposing explicitly, releases the designer container, then lets the base class
        	/// release the child controls.
        	/// </summary>
        	protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Creates the controls, nests them in group boxes and wires every event handler used
        /// below. Layout is suspended while the tree is built and resumed at the end. The handlers
        /// rely on these starting states: addressTextBox, caregiverCheckBox and
        /// caregiverDetailsButton start disabled, the display-only amount boxes are read-only, and
        /// firstClaimRadioButton starts checked. yearTextBox is capped at 4 characters and each SIN
        /// part at 3.
        /// </summary>
        private void InitializeComponent()
        {
            this.dependantsListBox = new System.Windows.Forms.ListBox();
            this.dependantsGroupBox = new System.Windows.Forms.GroupBox();
            this.removeButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.detailsGroupBox = new System.Windows.Forms.GroupBox();
            this.expensesTotalLabel = new System.Windows.Forms.Label();
            this.expensesTotalTextBox = new System.Windows.Forms.TextBox();
            this.netIncomeGroupBox = new System.Windows.Forms.GroupBox();
            this.netIncomeFederalTextBox = new System.Windows.Forms.TextBox();
            this.netIncomeProvincialTextBox = new System.Windows.Forms.TextBox();
            this.netIncomeProvincialLabel = new System.Windows.Forms.Label();
            this.netIncomeFederalLabel = new System.Windows.Forms.Label();
            this.netIncomeButton = new System.Windows.Forms.Button();
            this.netIncomeTextBox = new System.Windows.Forms.TextBox();
            this.netIncomeLabel = new System.Windows.Forms.Label();
            this.expensesButton = new System.Windows.Forms.Button();
            this.addressGroupBox = new System.Windows.Forms.GroupBox();
            this.differentAddressCheckBox = new System.Windows.Forms.CheckBox();
            this.addressTextBox = new System.Windows.Forms.TextBox();
            this.addressLabel = new System.Windows.Forms.Label();
            this.amountsGroupBox = new System.Windows.Forms.GroupBox();
            this.secondAmountTextBox = new System.Windows.Forms.TextBox();
            this.firstAmountTextBox = new System.Windows.Forms.TextBox();
            this.firstAmountLabel = new System.Windows.Forms.Label();
            this.secondAmountLabel = new System.Windows.Forms.Label();
            this.transferGroupBox = new System.Windows.Forms.GroupBox();
            this.transferProvincialCheckBox = new System.Windows.Forms.CheckBox();
            this.transferDetailsButton = new System.Windows.Forms.Button();
            this.transferFederalCheckBox = new System.Windows.Forms.CheckBox();
            this.transferProvincialTextBox = new System.Windows.Forms.TextBox();
            this.transferProvincialLabel = new System.Windows.Forms.Label();
            this.transferFederalTextBox = new System.Windows.Forms.TextBox();
            this.transferCheckLabel = new System.Windows.Forms.Label();
            this.transferFederalLabel = new System.Windows.Forms.Label();
            this.expenseGroupBox = new System.Windows.Forms.GroupBox();
            this.expenseTextBox = new System.Windows.Forms.TextBox();
            this.expenseLabel = new System.Windows.Forms.Label();
            this.claimGroupBox = new System.Windows.Forms.GroupBox();
            this.claimCheckBox = new System.Windows.Forms.CheckBox();
            this.caregiverCheckBox = new System.Windows.Forms.CheckBox();
            this.caregiverProvincialTextBox = new System.Windows.Forms.TextBox();
            this.caregiverFederalTextBox = new System.Windows.Forms.TextBox();
            this.caregiverProvincialLabel = new System.Windows.Forms.Label();
            this.caregiverFederalLabel = new System.Windows.Forms.Label();
            this.caregiverDetailsButton = new System.Windows.Forms.Button();
            this.otherAmountsProvincialTextBox = new System.Windows.Forms.TextBox();
            this.otherAmountsButton = new System.Windows.Forms.Button();
            this.otherAmountsFederalTextBox = new System.Windows.Forms.TextBox();
            this.caregiverClaimRadioButton = new System.Windows.Forms.RadioButton();
            this.secondClaimRadioButton = new System.Windows.Forms.RadioButton();
            this.firstClaimRadioButton = new System.Windows.Forms.RadioButton();
            this.otherAmountsFederalLabel = new System.Windows.Forms.Label();
            this.otherAmountsProvincialLabel = new System.Windows.Forms.Label();
            this.identityGroupBox = new System.Windows.Forms.GroupBox();
            this.sinPart1TextBox = new System.Windows.Forms.TextBox();
            this.sinPart2TextBox = new System.Windows.Forms.TextBox();
            this.sinPart3TextBox = new System.Windows.Forms.TextBox();
            this.relationshipComboBox = new System.Windows.Forms.ComboBox();
            this.relationshipLabel = new System.Windows.Forms.Label();
            this.sinLabel = new System.Windows.Forms.Label();
            this.birthDateGroupBox = new System.Windows.Forms.GroupBox();
            this.yearTextBox = new System.Windows.Forms.TextBox();
            this.monthComboBox = new System.Windows.Forms.ComboBox();
            this.dayComboBox = new System.Windows.Forms.ComboBox();
            this.dayLabel = new System.Windows.Forms.Label();
            this.monthLabel = new System.Windows.Forms.Label();
            this.yearLabel = new System.Windows.Forms.Label();
            this.netIncomeOptionCheckBox = new System.Windows.Forms.CheckBox();
            this.dependantsGroupBox.SuspendLayout();
            this.detailsGroupBox.SuspendLayout();
            this.netIncomeGroupBox.SuspendLayout();
            this.addressGroupBox.SuspendLayout();
            this.amountsGroupBox.SuspendLayout();
            this.transferGroupBox.SuspendLayout();
            this.expenseGroupBox.SuspendLayout();
            this.claimGroupBox.SuspendLayout();
            this.identityGroupBox.SuspendLayout();
            this.birthDateGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // dependantsListBox
            // 
            this.dependantsListBox.ItemHeight = 15;
            this.dependantsListBox.Location = new System.Drawing.Point(8, 24);
            this.dependantsListBox.Name = DO.M(304437);
            this.dependantsListBox.Size = new System.Drawing.Size(128, 289);
            this.dependantsListBox.TabIndex = 0;
            this.dependantsListBox.SelectedIndexChanged += new System.EventHandler(this.DependantsSelectedIndexChanged);
            // 
            // dependantsGroupBox
            // 
            this.dependantsGroupBox.Controls.Add(this.removeButton);
            this.dependantsGroupBox.Controls.Add(this.dependantsListBox);
            this.dependantsGroupBox.Controls.Add(this.addButton);
            this.dependantsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.dependantsGroupBox.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dependantsGroupBox.ForeColor = System.Drawing.Color.Blue;
            this.dependantsGroupBox.Location = new System.Drawing.Point(8, 16);
            this.dependantsGroupBox.Name = DO.M(304472);
            this.dependantsGroupBox.Size = new System.Drawing.Size(144, 360);
            this.dependantsGroupBox.TabIndex = 1;
            this.dependantsGroupBox.TabStop = false;
            this.dependantsGroupBox.Text = DO.M(176927);
            // 
            // removeButton
            // 
            this.removeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.removeButton.Location = new System.Drawing.Point(72, 320);
            this.removeButton.Name = DO.M(304501);
            this.removeButton.Size = new System.Drawing.Size(64, 23);
            this.removeButton.TabIndex = 3;
            this.removeButton.Text = DO.M(304540);
            this.removeButton.Click += new System.EventHandler(this.RemoveButtonClick);
            // 
            // addButton
            // 
            this.addButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.addButton.Location = new System.Drawing.Point(8, 320);
            this.addButton.Name = DO.M(304553);
            this.addButton.Size = new System.Drawing.Size(64, 23);
            this.addButton.TabIndex = 2;
            this.addButton.Text = DO.M(304586);
            this.addButton.Click += new System.EventHandler(this.AddButtonClick);
            // 
            // detailsGroupBox
            // 
            this.detailsGroupBox.Controls.Add(this.expensesTotalLabel);
            this.detailsGroupBox.Controls.Add(this.expensesTotalTextBox);
            this.detailsGroupBox.Controls.Add(this.netIncomeGroupBox);
            this.detailsGroupBox.Controls.Add(this.expensesButton);
            this.detailsGroupBox.Controls.Add(this.addressGroupBox);
            this.detailsGroupBox.Controls.Add(this.amountsGroupBox);
            this.detailsGroupBox.Controls.Add(this.transferGroupBox);
            this.detailsGroupBox.Controls.Add(this.expenseGroupBox);
            this.detailsGroupBox.Controls.Add(this.claimGroupBox);
            this.detailsGroupBox.Controls.Add(this.identityGroupBox);
            this.detailsGroupBox.Controls.Add(this.birthDateGroupBox);
            this.detailsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.detailsGroupBox.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.detailsGroupBox.ForeColor = System.Drawing.Color.Blue;
            this.detailsGroupBox.Location = new System.Drawing.Point(152, 16);
            this.detailsGroupBox.Name = DO.M(304599);
            this.detailsGroupBox.Size = new System.Drawing.Size(504, 360);
            this.detailsGroupBox.TabIndex = 6;
            this.detailsGroupBox.TabStop = false;
            // 
            // expensesTotalLabel
            // 
            this.expensesTotalLabel.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.expensesTotalLabel.ForeColor = System.Drawing.Color.Black;
            this.expensesTotalLabel.Location = new System.Drawing.Point(11, 156);
            this.expensesTotalLabel.Name = DO.M(304632);
            this.expensesTotalLabel.Size = new System.Drawing.Size(82, 19);
            this.expensesTotalLabel.TabIndex = 23;
            this.expensesTotalLabel.Text = DO.M(304655);
            // 
            // expensesTotalTextBox
            // 
            this.expensesTotalTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.expensesTotalTextBox.Location = new System.Drawing.Point(99, 154);
            this.expensesTotalTextBox.Name = DO.M(304676);
            this.expensesTotalTextBox.ReadOnly = true;
            this.expensesTotalTextBox.Size = new System.Drawing.Size(85, 21);
            this.expensesTotalTextBox.TabIndex = 25;
            this.expensesTotalTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // netIncomeGroupBox
            // 
            this.netIncomeGroupBox.Controls.Add(this.netIncomeFederalTextBox);
            this.netIncomeGroupBox.Controls.Add(this.netIncomeProvincialTextBox);
            this.netIncomeGroupBox.Controls.Add(this.netIncomeProvincialLabel);
            this.netIncomeGroupBox.Controls.Add(this.netIncomeFederalLabel);
            this.netIncomeGroupBox.Controls.Add(this.netIncomeButton);
            this.netIncomeGroupBox.Controls.Add(this.netIncomeTextBox);
            this.netIncomeGroupBox.Controls.Add(this.netIncomeLabel);
            this.netIncomeGroupBox.Controls.Add(this.netIncomeOptionCheckBox);
            this.netIncomeGroupBox.Location = new System.Drawing.Point(185, 80);
            this.netIncomeGroupBox.Name = DO.M(304707);
            this.netIncomeGroupBox.Size = new System.Drawing.Size(143, 101);
            this.netIncomeGroupBox.TabIndex = 24;
            this.netIncomeGroupBox.TabStop = false;
            // 
            // netIncomeFederalTextBox
            // 
            this.netIncomeFederalTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.netIncomeFederalTextBox.Location = new System.Drawing.Point(5, 57);
            this.netIncomeFederalTextBox.Name = DO.M(304726);
            this.netIncomeFederalTextBox.ReadOnly = true;
            this.netIncomeFederalTextBox.Size = new System.Drawing.Size(66, 21);
            this.netIncomeFederalTextBox.TabIndex = 22;
            this.netIncomeFederalTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // netIncomeProvincialTextBox
            // 
            this.netIncomeProvincialTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.netIncomeProvincialTextBox.Location = new System.Drawing.Point(73, 57);
            this.netIncomeProvincialTextBox.Name = DO.M(304751);
            this.netIncomeProvincialTextBox.ReadOnly = true;
            this.netIncomeProvincialTextBox.Size = new System.Drawing.Size(64, 21);
            this.netIncomeProvincialTextBox.TabIndex = 22;
            this.netIncomeProvincialTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // netIncomeProvincialLabel
            // 
            this.netIncomeProvincialLabel.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.netIncomeProvincialLabel.ForeColor = System.Drawing.Color.Black;
            this.netIncomeProvincialLabel.Location = new System.Drawing.Point(74, 40);
            this.netIncomeProvincialLabel.Name = DO.M(304778);
            this.netIncomeProvincialLabel.Size = new System.Drawing.Size(67, 23);
            this.netIncomeProvincialLabel.TabIndex = 22;
            this.netIncomeProvincialLabel.Text = DO.M(304079);
            // 
            // netIncomeFederalLabel
            // 
            this.netIncomeFederalLabel.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.netIncomeFederalLabel.ForeColor = System.Drawing.Color.Black;
            this.netIncomeFederalLabel.Location = new System.Drawing.Point(5, 40);
            this.netIncomeFederalLabel.Name = DO.M(304803);
            this.netIncomeFederalLabel.Size = new System.Drawing.Size(66, 23);
            this.netIncomeFederalLabel.TabIndex = 22;
            this.netIncomeFederalLabel.Text = DO.M(304826);
            // 
            // netIncomeButton
            // 
            this.netIncomeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.netIncomeButton.Location = new System.Drawing.Point(5, 14);
            this.netIncomeButton.Name = DO.M(304843);
            this.netIncomeButton.Size = new System.Drawing.Size(130, 23);
            this.netIncomeButton.TabIndex = 22;
            this.netIncomeButton.Text = DO.M(304868);
            this.netIncomeButton.Click += new System.EventHandler(this.NetIncomeButtonClick);
            // 
            // netIncomeTextBox
            // 
            this.netIncomeTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.netIncomeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.netIncomeTextBox.Location = new System.Drawing.Point(5, 44);
            this.netIncomeTextBox.Name = DO.M(304895);
            this.netIncomeTextBox.Size = new System.Drawing.Size(128, 21);
            this.netIncomeTextBox.TabIndex = 9;
            this.netIncomeTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.netIncomeTextBox.TextChanged += new System.EventHandler(this.NetIncomeTextChanged);
            this.netIncomeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NetIncomeKeyPress);
            // 
            // netIncomeLabel
            // 
            this.netIncomeLabel.ForeColor = System.Drawing.Color.Black;
            this.netIncomeLabel.Location = new System.Drawing.Point(9, 18);
            this.netIncomeLabel.Name = DO.M(304922);
            this.netIncomeLabel.Size = new System.Drawing.Size(88, 23);
            this.netIncomeLabel.TabIndex = 8;
            this.netIncomeLabel.Text = DO.M(304947);
            // 
            // expensesButton
            // 
            this.expensesButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.expensesButton.Location = new System.Drawing.Point(8, 124);
            this.expensesButton.Name = DO.M(304968);
            this.expensesButton.Size = new System.Drawing.Size(176, 30);
            this.expensesButton.TabIndex = 22;
            this.expensesButton.Text = DO.M(304997);
            this.expensesButton.Click += new System.EventHandler(this.ExpensesButtonClick);
            // 
            // addressGroupBox
            // 
            this.addressGroupBox.Controls.Add(this.differentAddressCheckBox);
            this.addressGroupBox.Controls.Add(this.addressTextBox);
            this.addressGroupBox.Controls.Add(this.addressLabel);
            this.addressGroupBox.ForeColor = System.Drawing.Color.Blue;
            this.addressGroupBox.Location = new System.Drawing.Point(8, 174);
            this.addressGroupBox.Name = DO.M(3077);
            this.addressGroupBox.Size = new System.Drawing.Size(320, 58);
            this.addressGroupBox.TabIndex = 8;
            this.addressGroupBox.TabStop = false;
            // 
            // differentAddressCheckBox
            // 
            this.differentAddressCheckBox.AutoSize = true;
            this.differentAddressCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.differentAddressCheckBox.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.differentAddressCheckBox.ForeColor = System.Drawing.Color.Black;
            this.differentAddressCheckBox.Location = new System.Drawing.Point(6, 13);
            this.differentAddressCheckBox.Name = DO.M(215387);
            this.differentAddressCheckBox.Size = new System.Drawing.Size(158, 19);
            this.differentAddressCheckBox.TabIndex = 22;
            this.differentAddressCheckBox.Text = DO.M(305042);
            this.differentAddressCheckBox.UseVisualStyleBackColor = false;
            this.differentAddressCheckBox.CheckedChanged += new System.EventHandler(this.DifferentAddressCheckedChanged);
            // 
            // addressTextBox
            // 
            this.addressTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.addressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.addressTextBox.Enabled = false;
            this.addressTextBox.Location = new System.Drawing.Point(62, 32);
            this.addressTextBox.Name = DO.M(305093);
            this.addressTextBox.Size = new System.Drawing.Size(252, 21);
            this.addressTextBox.TabIndex = 9;
            this.addressTextBox.TextChanged += new System.EventHandler(this.AddressTextChanged);
            // 
            // addressLabel
            // 
            this.addressLabel.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addressLabel.ForeColor = System.Drawing.Color.Black;
            this.addressLabel.Location = new System.Drawing.Point(6, 32);
            this.addressLabel.Name = DO.M(1419);
            this.addressLabel.Size = new System.Drawing.Size(70, 23);
            this.addressLabel.TabIndex = 23;
            this.addressLabel.Text = DO.M(305116);
            // 
            // amountsGroupBox
            // 
            this.amountsGroupBox.Controls.Add(this.secondAmountTextBox);
            this.amountsGroupBox.Controls.Add(this.firstAmountTextBox);
            this.amountsGroupBox.Controls.Add(this.firstAmountLabel);
            this.amountsGroupBox.Controls.Add(this.secondAmountLabel);
            this.amountsGroupBox.Location = new System.Drawing.Point(162, 238);
            this.amountsGroupBox.Name = DO.M(305133);
            this.amountsGroupBox.Size = new System.Drawing.Size(84, 116);
            this.amountsGroupBox.TabIndex = 11;
            this.amountsGroupBox.TabStop = false;
            // 
            // secondAmountTextBox
            // 
            this.secondAmountTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.secondAmountTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.secondAmountTextBox.Location = new System.Drawing.Point(6, 89);
            this.secondAmountTextBox.Name = DO.M(305152);
            this.secondAmountTextBox.Size = new System.Drawing.Size(67, 21);
            this.secondAmountTextBox.TabIndex = 5;
            this.secondAmountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.secondAmountTextBox.TextChanged += new System.EventHandler(this.SecondAmountTextChanged);
            this.secondAmountTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
            // 
            // firstAmountTextBox
            // 
            this.firstAmountTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.firstAmountTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.firstAmountTextBox.Location = new System.Drawing.Point(6, 42);
            this.firstAmountTextBox.Name = DO.M(305167);
            this.firstAmountTextBox.Size = new System.Drawing.Size(67, 21);
            this.firstAmountTextBox.TabIndex = 3;
            this.firstAmountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.firstAmountTextBox.TextChanged += new System.EventHandler(this.FirstAmountTextChanged);
            this.firstAmountTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
            // 
            // firstAmountLabel
            // 
            this.firstAmountLabel.ForeColor = System.Drawing.Color.Black;
            this.firstAmountLabel.Location = new System.Drawing.Point(6, 14);
            this.firstAmountLabel.Name = DO.M(1334);
            this.firstAmountLabel.Size = new System.Drawing.Size(72, 40);
            this.firstAmountLabel.TabIndex = 4;
            this.firstAmountLabel.Text = DO.M(305190);
            // 
            // secondAmountLabel
            // 
            this.secondAmountLabel.ForeColor = System.Drawing.Color.Black;
            this.secondAmountLabel.Location = new System.Drawing.Point(6, 62);
            this.secondAmountLabel.Name = DO.M(305219);
            this.secondAmountLabel.Size = new System.Drawing.Size(72, 40);
            this.secondAmountLabel.TabIndex = 6;
            this.secondAmountLabel.Text = DO.M(305232);
            // 
            // transferGroupBox
            // 
            this.transferGroupBox.Controls.Add(this.transferProvincialCheckBox);
            this.transferGroupBox.Controls.Add(this.transferDetailsButton);
            this.transferGroupBox.Controls.Add(this.transferFederalCheckBox);
            this.transferGroupBox.Controls.Add(this.transferProvincialTextBox);
            this.transferGroupBox.Controls.Add(this.transferProvincialLabel);
            this.transferGroupBox.Controls.Add(this.transferFederalTextBox);
            this.transferGroupBox.Controls.Add(this.transferCheckLabel);
            this.transferGroupBox.Controls.Add(this.transferFederalLabel);
            this.transferGroupBox.Font = new System.Drawing.Font(DO.M(2207), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transferGroupBox.Location = new System.Drawing.Point(8, 238);
            this.transferGroupBox.Name = DO.M(305255);
            this.transferGroupBox.Size = new System.Drawing.Size(154, 116);
            this.transferGroupBox.TabIndex = 23;
            this.transferGroupBox.TabStop = false;
            this.transferGroupBox.Text = DO.M(305274);
            // 
            // transferProvincialCheckBox
            // 
            this.transferProvincialCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.transferProvincialCheckBox.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transferProvincialCheckBox.ForeColor = System.Drawing.Color.Black;
            this.transferProvincialCheckBox.Location = new System.Drawing.Point(117, 86);
            this.transferProvincialCheckBox.Name = DO.M(305307);
            this.transferProvincialCheckBox.Size = new System.Drawing.Size(21, 24);
            this.transferProvincialCheckBox.TabIndex = 28;
            this.transferProvincialCheckBox.UseVisualStyleBackColor = false;
            this.transferProvincialCheckBox.CheckedChanged += new System.EventHandler(this.TransferProvincialCheckedChanged);
            // 
            // transferDetailsButton
            // 
            this.transferDetailsButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.transferDetailsButton.Location = new System.Drawing.Point(6, 87);
            this.transferDetailsButton.Name = DO.M(305336);
            this.transferDetailsButton.Size = new System.Drawing.Size(100, 23);
            this.transferDetailsButton.TabIndex = 23;
            this.transferDetailsButton.Text = DO.M(304102);
            this.transferDetailsButton.Click += new System.EventHandler(this.TransferDetailsButtonClick);
            // 
            // transferFederalCheckBox
            // 
            this.transferFederalCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.transferFederalCheckBox.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transferFederalCheckBox.ForeColor = System.Drawing.Color.Black;
            this.transferFederalCheckBox.Location = new System.Drawing.Point(117, 39);
            this.transferFederalCheckBox.Name = DO.M(305371);
            this.transferFederalCheckBox.Size = new System.Drawing.Size(21, 24);
            this.transferFederalCheckBox.TabIndex = 27;
            this.transferFederalCheckBox.UseVisualStyleBackColor = false;
            this.transferFederalCheckBox.CheckedChanged += new System.EventHandler(this.TransferFederalCheckedChanged);
            // 
            // transferProvincialTextBox
            // 
            this.transferProvincialTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.transferProvincialTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.transferProvincialTextBox.Location = new System.Drawing.Point(6, 89);
            this.transferProvincialTextBox.Name = DO.M(305402);
            this.transferProvincialTextBox.Size = new System.Drawing.Size(79, 20);
            this.transferProvincialTextBox.TabIndex = 24;
            this.transferProvincialTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.transferProvincialTextBox.TextChanged += new System.EventHandler(this.TransferProvincialTextChanged);
            this.transferProvincialTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
            // 
            // transferProvincialLabel
            // 
            this.transferProvincialLabel.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transferProvincialLabel.ForeColor = System.Drawing.Color.Black;
            this.transferProvincialLabel.Location = new System.Drawing.Point(3, 69);
            this.transferProvincialLabel.Name = DO.M(1347);
            this.transferProvincialLabel.Size = new System.Drawing.Size(76, 23);
            this.transferProvincialLabel.TabIndex = 26;
            this.transferProvincialLabel.Text = DO.M(304079);
            // 
            // transferFederalTextBox
            // 
            this.transferFederalTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.transferFederalTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.transferFederalTextBox.Location = new System.Drawing.Point(6, 42);
            this.transferFederalTextBox.Name = DO.M(305427);
            this.transferFederalTextBox.Size = new System.Drawing.Size(79, 20);
            this.transferFederalTextBox.TabIndex = 22;
            this.transferFederalTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.transferFederalTextBox.TextChanged += new System.EventHandler(this.TransferFederalTextChanged);
            this.transferFederalTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
            // 
            // transferCheckLabel
            // 
            this.transferCheckLabel.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transferCheckLabel.ForeColor = System.Drawing.Color.Black;
            this.transferCheckLabel.Location = new System.Drawing.Point(84, 23);
            this.transferCheckLabel.Name = DO.M(1279);
            this.transferCheckLabel.Size = new System.Drawing.Size(70, 23);
            this.transferCheckLabel.TabIndex = 29;
            this.transferCheckLabel.Text = DO.M(305450);
            // 
            // transferFederalLabel
            // 
            this.transferFederalLabel.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transferFederalLabel.ForeColor = System.Drawing.Color.Black;
            this.transferFederalLabel.Location = new System.Drawing.Point(3, 23);
            this.transferFederalLabel.Name = DO.M(1360);
            this.transferFederalLabel.Size = new System.Drawing.Size(80, 23);
            this.transferFederalLabel.TabIndex = 25;
            this.transferFederalLabel.Text = DO.M(304826);
            // 
            // expenseGroupBox
            // 
            this.expenseGroupBox.Controls.Add(this.expenseTextBox);
            this.expenseGroupBox.Controls.Add(this.expenseLabel);
            this.expenseGroupBox.Location = new System.Drawing.Point(248, 238);
            this.expenseGroupBox.Name = DO.M(68626);
            this.expenseGroupBox.Size = new System.Drawing.Size(80, 116);
            this.expenseGroupBox.TabIndex = 10;
            this.expenseGroupBox.TabStop = false;
            // 
            // expenseTextBox
            // 
            this.expenseTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.expenseTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.expenseTextBox.Location = new System.Drawing.Point(4, 64);
            this.expenseTextBox.Name = DO.M(305463);
            this.expenseTextBox.Size = new System.Drawing.Size(64, 21);
            this.expenseTextBox.TabIndex = 3;
            this.expenseTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.expenseTextBox.TextChanged += new System.EventHandler(this.ExpenseTextChanged);
            this.expenseTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
            // 
            // expenseLabel
            // 
            this.expenseLabel.ForeColor = System.Drawing.Color.Black;
            this.expenseLabel.Location = new System.Drawing.Point(4, 17);
            this.expenseLabel.Name = DO.M(305498);
            this.expenseLabel.Size = new System.Drawing.Size(80, 40);
            this.expenseLabel.TabIndex = 4;
            this.expenseLabel.Text = DO.M(305539);
            // 
            // claimGroupBox
            // 
            this.claimGroupBox.Controls.Add(this.claimCheckBox);
            this.claimGroupBox.Controls.Add(this.caregiverCheckBox);
            this.claimGroupBox.Controls.Add(this.caregiverProvincialTextBox);
            this.claimGroupBox.Controls.Add(this.caregiverFederalTextBox);
            this.claimGroupBox.Controls.Add(this.caregiverProvincialLabel);
            this.claimGroupBox.Controls.Add(this.caregiverFederalLabel);
            this.claimGroupBox.Controls.Add(this.caregiverDetailsButton);
            this.claimGroupBox.Controls.Add(this.otherAmountsProvincialTextBox);
            this.claimGroupBox.Controls.Add(this.otherAmountsButton);
            this.claimGroupBox.Controls.Add(this.otherAmountsFederalTextBox);
            this.claimGroupBox.Controls.Add(this.caregiverClaimRadioButton);
            this.claimGroupBox.Controls.Add(this.secondClaimRadioButton);
            this.claimGroupBox.Controls.Add(this.firstClaimRadioButton);
            this.claimGroupBox.Controls.Add(this.otherAmountsFederalLabel);
            this.claimGroupBox.Controls.Add(this.otherAmountsProvincialLabel);
            this.claimGroupBox.Location = new System.Drawing.Point(328, 101);
            this.claimGroupBox.Name = DO.M(324);
            this.claimGroupBox.Size = new System.Drawing.Size(176, 253);
            this.claimGroupBox.TabIndex = 15;
            this.claimGroupBox.TabStop = false;
            // 
            // claimCheckBox
            // 
            this.claimCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.claimCheckBox.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.claimCheckBox.ForeColor = System.Drawing.Color.Black;
            this.claimCheckBox.Location = new System.Drawing.Point(6, 221);
            this.claimCheckBox.Name = DO.M(305574);
            this.claimCheckBox.Size = new System.Drawing.Size(91, 24);
            this.claimCheckBox.TabIndex = 22;
            this.claimCheckBox.Text = DO.M(305601);
            this.claimCheckBox.UseVisualStyleBackColor = false;
            this.claimCheckBox.CheckedChanged += new System.EventHandler(this.ClaimCheckBoxCheckedChanged);
            // 
            // caregiverCheckBox
            // 
            this.caregiverCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.caregiverCheckBox.Enabled = false;
            this.caregiverCheckBox.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.caregiverCheckBox.ForeColor = System.Drawing.Color.Black;
            this.caregiverCheckBox.Location = new System.Drawing.Point(85, 52);
            this.caregiverCheckBox.Name = DO.M(305612);
            this.caregiverCheckBox.Size = new System.Drawing.Size(91, 24);
            this.caregiverCheckBox.TabIndex = 21;
            this.caregiverCheckBox.Text = DO.M(305601);
            this.caregiverCheckBox.UseVisualStyleBackColor = false;
            this.caregiverCheckBox.CheckedChanged += new System.EventHandler(this.CaregiverCheckedChanged);
            // 
            // caregiverProvincialTextBox
            // 
            this.caregiverProvincialTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.caregiverProvincialTextBox.Location = new System.Drawing.Point(89, 118);
            this.caregiverProvincialTextBox.Name = DO.M(305651);
            this.caregiverProvincialTextBox.ReadOnly = true;
            this.caregiverProvincialTextBox.Size = new System.Drawing.Size(78, 21);
            this.caregiverProvincialTextBox.TabIndex = 20;
            this.caregiverProvincialTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // caregiverFederalTextBox
            // 
            this.caregiverFederalTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.caregiverFederalTextBox.Location = new System.Drawing.Point(6, 118);
            this.caregiverFederalTextBox.Name = DO.M(305672);
            this.caregiverFederalTextBox.ReadOnly = true;
            this.caregiverFederalTextBox.Size = new System.Drawing.Size(80, 21);
            this.caregiverFederalTextBox.TabIndex = 19;
            this.caregiverFederalTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // caregiverProvincialLabel
            // 
            this.caregiverProvincialLabel.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.caregiverProvincialLabel.ForeColor = System.Drawing.Color.Black;
            this.caregiverProvincialLabel.Location = new System.Drawing.Point(86, 103);
            this.caregiverProvincialLabel.Name = DO.M(305691);
            this.caregiverProvincialLabel.Size = new System.Drawing.Size(76, 23);
            this.caregiverProvincialLabel.TabIndex = 18;
            this.caregiverProvincialLabel.Text = DO.M(304079);
            // 
            // caregiverFederalLabel
            // 
            this.caregiverFederalLabel.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.caregiverFederalLabel.ForeColor = System.Drawing.Color.Black;
            this.caregiverFederalLabel.Location = new System.Drawing.Point(8, 103);
            this.caregiverFederalLabel.Name = DO.M(305718);
            this.caregiverFederalLabel.Size = new System.Drawing.Size(80, 23);
            this.caregiverFederalLabel.TabIndex = 17;
            this.caregiverFederalLabel.Text = DO.M(304826);
            // 
            // caregiverDetailsButton
            // 
            this.caregiverDetailsButton.Enabled = false;
            this.caregiverDetailsButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.caregiverDetailsButton.Location = new System.Drawing.Point(6, 77);
            this.caregiverDetailsButton.Name = DO.M(305743);
            this.caregiverDetailsButton.Size = new System.Drawing.Size(166, 23);
            this.caregiverDetailsButton.TabIndex = 16;
            this.caregiverDetailsButton.Text = DO.M(305780);
            this.caregiverDetailsButton.Click += new System.EventHandler(this.CaregiverDetailsButtonClick);
            // 
            // otherAmountsProvincialTextBox
            // 
            this.otherAmountsProvincialTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.otherAmountsProvincialTextBox.Location = new System.Drawing.Point(89, 194);
            this.otherAmountsProvincialTextBox.Name = DO.M(305825);
            this.otherAmountsProvincialTextBox.ReadOnly = true;
            this.otherAmountsProvincialTextBox.Size = new System.Drawing.Size(78, 21);
            this.otherAmountsProvincialTextBox.TabIndex = 13;
            this.otherAmountsProvincialTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // otherAmountsButton
            // 
            this.otherAmountsButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.otherAmountsButton.Location = new System.Drawing.Point(6, 153);
            this.otherAmountsButton.Name = DO.M(305846);
            this.otherAmountsButton.Size = new System.Drawing.Size(163, 23);
            this.otherAmountsButton.TabIndex = 12;
            this.otherAmountsButton.Text = DO.M(305865);
            this.otherAmountsButton.Click += new System.EventHandler(this.OtherAmountsButtonClick);
            // 
            // otherAmountsFederalTextBox
            // 
            this.otherAmountsFederalTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.otherAmountsFederalTextBox.Location = new System.Drawing.Point(6, 194);
            this.otherAmountsFederalTextBox.Name = DO.M(305904);
            this.otherAmountsFederalTextBox.ReadOnly = true;
            this.otherAmountsFederalTextBox.Size = new System.Drawing.Size(80, 21);
            this.otherAmountsFederalTextBox.TabIndex = 10;
            this.otherAmountsFederalTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // caregiverClaimRadioButton
            // 
            this.caregiverClaimRadioButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.caregiverClaimRadioButton.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.caregiverClaimRadioButton.ForeColor = System.Drawing.Color.Black;
            this.caregiverClaimRadioButton.Location = new System.Drawing.Point(6, 51);
            this.caregiverClaimRadioButton.Name = DO.M(305923);
            this.caregiverClaimRadioButton.Size = new System.Drawing.Size(82, 24);
            this.caregiverClaimRadioButton.TabIndex = 2;
            this.caregiverClaimRadioButton.Text = DO.M(305952);
            this.caregiverClaimRadioButton.UseVisualStyleBackColor = false;
            this.caregiverClaimRadioButton.CheckedChanged += new System.EventHandler(this.ClaimCheckedChanged);
            // 
            // secondClaimRadioButton
            // 
            this.secondClaimRadioButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.secondClaimRadioButton.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secondClaimRadioButton.ForeColor = System.Drawing.Color.Black;
            this.secondClaimRadioButton.Location = new System.Drawing.Point(6, 32);
            this.secondClaimRadioButton.Name = DO.M(305969);
            this.secondClaimRadioButton.Size = new System.Drawing.Size(144, 24);
            this.secondClaimRadioButton.TabIndex = 1;
            this.secondClaimRadioButton.Text = DO.M(305994);
            this.secondClaimRadioButton.UseVisualStyleBackColor = false;
            this.secondClaimRadioButton.CheckedChanged += new System.EventHandler(this.ClaimCheckedChanged);
            // 
            // firstClaimRadioButton
            // 
            this.firstClaimRadioButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.firstClaimRadioButton.Checked = true;
            this.firstClaimRadioButton.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.firstClaimRadioButton.ForeColor = System.Drawing.Color.Black;
            this.firstClaimRadioButton.Location = new System.Drawing.Point(6, 12);
            this.firstClaimRadioButton.Name = DO.M(306007);
            this.firstClaimRadioButton.Size = new System.Drawing.Size(144, 24);
            this.firstClaimRadioButton.TabIndex = 0;
            this.firstClaimRadioButton.TabStop = true;
            this.firstClaimRadioButton.Text = DO.M(306034);
            this.firstClaimRadioButton.UseVisualStyleBackColor = false;
            this.firstClaimRadioButton.CheckedChanged += new System.EventHandler(this.ClaimCheckedChanged);
            // 
            // otherAmountsFederalLabel
            // 
            this.otherAmountsFederalLabel.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.otherAmountsFederalLabel.ForeColor = System.Drawing.Color.Black;
            this.otherAmountsFederalLabel.Location = new System.Drawing.Point(8, 179);
            this.otherAmountsFederalLabel.Name = DO.M(306049);
            this.otherAmountsFederalLabel.Size = new System.Drawing.Size(80, 23);
            this.otherAmountsFederalLabel.TabIndex = 14;
            this.otherAmountsFederalLabel.Text = DO.M(304826);
            // 
            // otherAmountsProvincialLabel
            // 
            this.otherAmountsProvincialLabel.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.otherAmountsProvincialLabel.ForeColor = System.Drawing.Color.Black;
            this.otherAmountsProvincialLabel.Location = new System.Drawing.Point(86, 179);
            this.otherAmountsProvincialLabel.Name = DO.M(306068);
            this.otherAmountsProvincialLabel.Size = new System.Drawing.Size(76, 23);
            this.otherAmountsProvincialLabel.TabIndex = 15;
            this.otherAmountsProvincialLabel.Text = DO.M(304079);
            // 
            // identityGroupBox
            // 
            this.identityGroupBox.Controls.Add(this.sinPart1TextBox);
            this.identityGroupBox.Controls.Add(this.sinPart2TextBox);
            this.identityGroupBox.Controls.Add(this.sinPart3TextBox);
            this.identityGroupBox.Controls.Add(this.relationshipComboBox);
            this.identityGroupBox.Controls.Add(this.relationshipLabel);
            this.identityGroupBox.Controls.Add(this.sinLabel);
            this.identityGroupBox.Location = new System.Drawing.Point(184, 12);
            this.identityGroupBox.Name = DO.M(8262);
            this.identityGroupBox.Size = new System.Drawing.Size(320, 62);
            this.identityGroupBox.TabIndex = 16;
            this.identityGroupBox.TabStop = false;
            // 
            // sinPart1TextBox
            // 
            this.sinPart1TextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.sinPart1TextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sinPart1TextBox.Location = new System.Drawing.Point(22, 34);
            this.sinPart1TextBox.MaxLength = 3;
            this.sinPart1TextBox.Name = DO.M(306089);
            this.sinPart1TextBox.Size = new System.Drawing.Size(32, 21);
            this.sinPart1TextBox.TabIndex = 12;
            this.sinPart1TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.sinPart1TextBox.TextChanged += new System.EventHandler(this.SinTextChanged);
            this.sinPart1TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SinKeyPress);
            // 
            // sinPart2TextBox
            // 
            this.sinPart2TextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.sinPart2TextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sinPart2TextBox.Location = new System.Drawing.Point(54, 34);
            this.sinPart2TextBox.MaxLength = 3;
            this.sinPart2TextBox.Name = DO.M(306106);
            this.sinPart2TextBox.Size = new System.Drawing.Size(32, 21);
            this.sinPart2TextBox.TabIndex = 13;
            this.sinPart2TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.sinPart2TextBox.TextChanged += new System.EventHandler(this.SinTextChanged);
            this.sinPart2TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SinKeyPress);
            // 
            // sinPart3TextBox
            // 
            this.sinPart3TextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.sinPart3TextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sinPart3TextBox.Location = new System.Drawing.Point(86, 34);
            this.sinPart3TextBox.MaxLength = 3;
            this.sinPart3TextBox.Name = DO.M(306123);
            this.sinPart3TextBox.Size = new System.Drawing.Size(32, 21);
            this.sinPart3TextBox.TabIndex = 14;
            this.sinPart3TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.sinPart3TextBox.TextChanged += new System.EventHandler(this.SinTextChanged);
            this.sinPart3TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SinKeyPress);
            // 
            // relationshipComboBox
            // 
            this.relationshipComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.relationshipComboBox.Items.AddRange(new object[] {
            DO.M(4306),
            DO.M(4323),
            DO.M(4330),
            DO.M(4357),
            DO.M(4374),
            DO.M(4385),
            DO.M(4398),
            DO.M(4411),
            DO.M(4426),
            DO.M(4435),
            DO.M(4446),
            DO.M(4459),
            DO.M(4472),
            DO.M(4495),
            DO.M(4518)});
            this.relationshipComboBox.Location = new System.Drawing.Point(150, 32);
            this.relationshipComboBox.Name = DO.M(306140);
            this.relationshipComboBox.Size = new System.Drawing.Size(128, 23);
            this.relationshipComboBox.TabIndex = 10;
            this.relationshipComboBox.Text = DO.M(3160);
            this.relationshipComboBox.SelectedValueChanged += new System.EventHandler(this.RelationshipSelectedValueChanged);
            // 
            // relationshipLabel
            // 
            this.relationshipLabel.ForeColor = System.Drawing.Color.Black;
            this.relationshipLabel.Location = new System.Drawing.Point(147, 16);
            this.relationshipLabel.Name = DO.M(306165);
            this.relationshipLabel.Size = new System.Drawing.Size(88, 23);
            this.relationshipLabel.TabIndex = 7;
            this.relationshipLabel.Text = DO.M(306188);
            // 
            // sinLabel
            // 
            this.sinLabel.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sinLabel.ForeColor = System.Drawing.Color.Black;
            this.sinLabel.Location = new System.Drawing.Point(19, 16);
            this.sinLabel.Name = DO.M(306213);
            this.sinLabel.Size = new System.Drawing.Size(40, 23);
            this.sinLabel.TabIndex = 11;
            this.sinLabel.Text = DO.M(19147);
            // 
            // birthDateGroupBox
            // 
            this.birthDateGroupBox.Controls.Add(this.yearTextBox);
            this.birthDateGroupBox.Controls.Add(this.monthComboBox);
            this.birthDateGroupBox.Controls.Add(this.dayComboBox);
            this.birthDateGroupBox.Controls.Add(this.dayLabel);
            this.birthDateGroupBox.Controls.Add(this.monthLabel);
            this.birthDateGroupBox.Controls.Add(this.yearLabel);
            this.birthDateGroupBox.Location = new System.Drawing.Point(8, 12);
            this.birthDateGroupBox.Name = DO.M(306226);
            this.birthDateGroupBox.Size = new System.Drawing.Size(176, 111);
            this.birthDateGroupBox.TabIndex = 6;
            this.birthDateGroupBox.TabStop = false;
            this.birthDateGroupBox.Text = DO.M(306239);
            // 
            // yearTextBox
            // 
            this.yearTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.yearTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.yearTextBox.Location = new System.Drawing.Point(78, 20);
            this.yearTextBox.MaxLength = 4;
            this.yearTextBox.Name = DO.M(306266);
            this.yearTextBox.Size = new System.Drawing.Size(86, 21);
            this.yearTextBox.TabIndex = 1;
            this.yearTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.yearTextBox.TextChanged += new System.EventHandler(this.YearTextChanged);
            this.yearTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.YearKeyPress);
            // 
            // monthComboBox
            // 
            this.monthComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.monthComboBox.Location = new System.Drawing.Point(78, 48);
            this.monthComboBox.Name = DO.M(306299);
            this.monthComboBox.Size = new System.Drawing.Size(86, 23);
            this.monthComboBox.TabIndex = 3;
            this.monthComboBox.Text = DO.M(3160);
            this.monthComboBox.SelectedIndexChanged += new System.EventHandler(this.MonthSelectedIndexChanged);
            this.monthComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BlockKeyPress);
            // 
            // dayComboBox
            // 
            this.dayComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.dayComboBox.Items.AddRange(new object[] {
            DO.M(5562),
            DO.M(5565),
            DO.M(5568),
            DO.M(5571),
            DO.M(5574),
            DO.M(5577),
            DO.M(5580),
            DO.M(306334),
            DO.M(171781),
            DO.M(123186),
            DO.M(169064),
            DO.M(150279),
            DO.M(113450),
            DO.M(104569),
            DO.M(113749),
            DO.M(143232),
            DO.M(143359),
            DO.M(113848),
            DO.M(165615),
            DO.M(143550),
            DO.M(158697),
            DO.M(114112),
            DO.M(113923),
            DO.M(114313),
            DO.M(161238),
            DO.M(110184),
            DO.M(109898),
            DO.M(144077),
            DO.M(144322),
            DO.M(110349),
            DO.M(102185)});
            this.dayComboBox.Location = new System.Drawing.Point(78, 78);
            this.dayComboBox.Name = DO.M(306337);
            this.dayComboBox.Size = new System.Drawing.Size(86, 23);
            this.dayComboBox.TabIndex = 5;
            this.dayComboBox.Text = DO.M(3160);
            this.dayComboBox.SelectedIndexChanged += new System.EventHandler(this.DaySelectedIndexChanged);
            this.dayComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BlockKeyPress);
            // 
            // dayLabel
            // 
            this.dayLabel.ForeColor = System.Drawing.Color.Black;
            this.dayLabel.Location = new System.Drawing.Point(14, 80);
            this.dayLabel.Name = DO.M(306368);
            this.dayLabel.Size = new System.Drawing.Size(58, 15);
            this.dayLabel.TabIndex = 4;
            this.dayLabel.Text = DO.M(306405);
            this.dayLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // monthLabel
            // 
            this.monthLabel.ForeColor = System.Drawing.Color.Black;
            this.monthLabel.Location = new System.Drawing.Point(14, 50);
            this.monthLabel.Name = DO.M(306414);
            this.monthLabel.Size = new System.Drawing.Size(58, 21);
            this.monthLabel.TabIndex = 2;
            this.monthLabel.Text = DO.M(306455);
            this.monthLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // yearLabel
            // 
            this.yearLabel.ForeColor = System.Drawing.Color.Black;
            this.yearLabel.Location = new System.Drawing.Point(11, 22);
            this.yearLabel.Name = DO.M(306468);
            this.yearLabel.Size = new System.Drawing.Size(61, 17);
            this.yearLabel.TabIndex = 0;
            this.yearLabel.Text = DO.M(306507);
            this.yearLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // netIncomeOptionCheckBox
            // 
            this.netIncomeOptionCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.netIncomeOptionCheckBox.Font = new System.Drawing.Font(DO.M(2207), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.netIncomeOptionCheckBox.ForeColor = System.Drawing.Color.Black;
            this.netIncomeOptionCheckBox.Location = new System.Drawing.Point(12, 77);
            this.netIncomeOptionCheckBox.Name = DO.M(306518);
            this.netIncomeOptionCheckBox.Size = new System.Drawing.Size(125, 24);
            this.netIncomeOptionCheckBox.TabIndex = 23;
            this.netIncomeOptionCheckBox.Text = DO.M(306551);
            this.netIncomeOptionCheckBox.UseVisualStyleBackColor = false;
            this.netIncomeOptionCheckBox.CheckedChanged += new System.EventHandler(this.NetIncomeOptionCheckedChanged);
            // 
            // PK
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.detailsGroupBox);
            this.Controls.Add(this.dependantsGroupBox);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = DO.M(306578);
            this.Size = new System.Drawing.Size(662, 398);
            this.Load += new System.EventHandler(this.PKLoad);
            this.dependantsGroupBox.ResumeLayout(false);
            this.detailsGroupBox.ResumeLayout(false);
            this.detailsGroupBox.PerformLayout();
            this.netIncomeGroupBox.ResumeLayout(false);
            this.netIncomeGroupBox.PerformLayout();
            this.addressGroupBox.ResumeLayout(false);
            this.addressGroupBox.PerformLayout();
            this.amountsGroupBox.ResumeLayout(false);
            this.amountsGroupBox.PerformLayout();
            this.transferGroupBox.ResumeLayout(false);
            this.transferGroupBox.PerformLayout();
            this.expenseGroupBox.ResumeLayout(false);
            this.expenseGroupBox.PerformLayout();
            this.claimGroupBox.ResumeLayout(false);
            this.claimGroupBox.PerformLayout();
            this.identityGroupBox.ResumeLayout(false);
            this.identityGroupBox.PerformLayout();
            this.birthDateGroupBox.ResumeLayout(false);
            this.birthDateGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }



        /// <summary>
        /// Writes one cell of a multi-row table through CurrentReturn.HP. When CurrentReturn.TY is
        /// true, it repeats the same write with partnerReturn as the leading argument, so both
        /// returns hold the same value. Fields whose two copies must differ are written with direct
        /// HP calls in LM instead.
        /// </summary>
        private void SetValue(string table, string field, int row, object value)
        {
            CurrentReturn.HP(table, field, row, value);

            if (CurrentReturn.TY)
            {
                CurrentReturn.HP(this.partnerReturn, table, field, row, value);
            }
        }

        /// <summary>
        /// Applies the same mirroring as the row form above, for a field addressed by table and
        /// field only. DM uses it to store the two row counts.
        /// </summary>
        private void SetValue(string table, string field, object value)
        {
            CurrentReturn.HP(table, field, value);

            if (CurrentReturn.TY)
            {
                CurrentReturn.HP(this.partnerReturn, table, field, value);
            }
        }

        /// <summary>
        /// Writes the collection back: one row of DO.M(30514) per named dependant, and that
        /// dependant's expenses into DO.M(306774). All writes sit between CurrentReturn.LP and
        /// CurrentReturn.RP. Rows are numbered by dependantRow and expenseIndex rather than by
        /// position in the collection, so entries with an empty A or S leave no gaps in the table.
        /// </summary>
        public void LM()
        {
            // Opens the bracket that the RP call at the end closes; every write below happens
            // between the two.
            CurrentReturn.LP();

            int rowCount;
            int row;
            int expenseRow;

            // Blanks every existing row first, so a removed dependant or expense does not leave
            // its old row after the rewritten ones. Text fields get empty strings and the four
            // expense amounts get 0.0. RemoveButtonClick sets modified, so a removal always
            // reaches this step.
            if (this.modified)
            {
                // The row count comes from TP on the table itself, so every row stored before this
                // save is covered, not only as many rows as the collection now has.
                rowCount = CurrentReturn.TP(DO.M(30514));

                for (row = 0; row < rowCount; ++row)
                {
                    this.SetValue(DO.M(30514), DO.M(306597), row, "");
                    this.SetValue(DO.M(30514), DO.M(231339), row, "");
                    this.SetValue(DO.M(30514), DO.M(231064), row, "");
                    this.SetValue(DO.M(30514), DO.M(231096), row, "");
                    this.SetValue(DO.M(30514), DO.M(231414), row, "");
                    this.SetValue(DO.M(30514), DO.M(231383), row, "");
                    this.SetValue(DO.M(30514), DO.M(306608), row, "");
                    this.SetValue(DO.M(30514), DO.M(306615), row, "");
                    this.SetValue(DO.M(30514), DO.M(231483), row, "");
                    // Fields written with a direct HP call here are the ones whose partner copy LM
                    // later sets to an inverted value. They are therefore cleared on the current
                    // return only.
                    CurrentReturn.HP(DO.M(30514), DO.M(306626), row, "");
                    this.SetValue(DO.M(30514), DO.M(306645), row, "");
                    CurrentReturn.HP(DO.M(30514), DO.M(306656), row, "");
                    this.SetValue(DO.M(30514), DO.M(306671), row, "");
                    this.SetValue(DO.M(30514), DO.M(306680), row, "");
                    this.SetValue(DO.M(30514), DO.M(306687), row, "");
                    this.SetValue(DO.M(30514), DO.M(306694), row, "");
                    this.SetValue(DO.M(30514), DO.M(306703), row, "");
                    this.SetValue(DO.M(30514), DO.M(306712), row, "");
                    this.SetValue(DO.M(30514), DO.M(306721), row, "");
                    this.SetValue(DO.M(30514), DO.M(306730), row, "");
                    this.SetValue(DO.M(30514), DO.M(231436), row, "");
                    this.SetValue(DO.M(30514), DO.M(306739), row, "");
                    this.SetValue(DO.M(30514), DO.M(306748), row, "");
                    this.SetValue(DO.M(30514), DO.M(231461), row, "");
                    CurrentReturn.HP(DO.M(30514), DO.M(306763), row, "");
                }

                // Expense rows are cleared as a separate table, with the count from their own TP
                // call.
                rowCount = CurrentReturn.TP(DO.M(306774));

                for (expenseRow = 0; expenseRow < rowCount; ++expenseRow)
                {
                    this.SetValue(DO.M(306774), DO.M(231064), expenseRow, "");
                    this.SetValue(DO.M(306774), DO.M(231096), expenseRow, "");
                    this.SetValue(DO.M(306774), DO.M(306793), expenseRow, 0.0);
                    this.SetValue(DO.M(306774), DO.M(306800), expenseRow, 0.0);
                    this.SetValue(DO.M(306774), DO.M(306813), expenseRow, 0.0);
                    this.SetValue(DO.M(306774), DO.M(306828), expenseRow, 0.0);
                    this.SetValue(DO.M(306774), DO.M(306843), expenseRow, "");
                    this.SetValue(DO.M(306774), DO.M(306852), expenseRow, "");
                    this.SetValue(DO.M(306774), DO.M(231339), expenseRow, "");
                }
            }

            // dependantRow and expenseIndex are the next free rows in the two tables.
            // limitReported keeps the too-many-expenses warning to one per save.
            int dependantRow = 0;
            int expenseIndex = 0;
            bool limitReported = false;
            int index = 0;

            while (index < this.dependants.Count)
            {
                // An entry is written only when both A and S are non-empty. DM and AddButtonClick
                // use the same test to decide what appears in the list.
                if (this.dependants[index].A.Length != 0)
                {
                    if (this.dependants[index].S.Length != 0)
                    {
                        // The first field receives the same joined text that the list box shows
                        // for this dependant.
                        this.SetValue(DO.M(30514), DO.M(306597), dependantRow, this.dependants[index].A + DO.M(62) + this.dependants[index].S);
                        this.SetValue(DO.M(30514), DO.M(231064), dependantRow, this.dependants[index].A);
                        this.SetValue(DO.M(30514), DO.M(231096), dependantRow, this.dependants[index].S);
                        this.SetValue(DO.M(30514), DO.M(231339), dependantRow, this.dependants[index].K);
                        this.SetValue(DO.M(30514), DO.M(231383), dependantRow, this.dependants[index].L);
                        this.SetValue(DO.M(30514), DO.M(231472), dependantRow, this.dependants[index].R);
                        // Booleans are stored as DO.M(6381) when true and DO.M(19347) when false.
                        // DM reads D back by comparing with DO.M(6381).
                        this.SetValue(DO.M(30514), DO.M(231390), dependantRow, this.dependants[index].D ? DO.M(6381) : DO.M(19347));
                        this.SetValue(DO.M(30514), DO.M(306608), dependantRow, this.dependants[index].V);
                        this.SetValue(DO.M(30514), DO.M(306615), dependantRow, this.dependants[index].C);
                        this.SetValue(DO.M(30514), DO.M(231483), dependantRow, this.dependants[index].YE);

                        // ME is written to this return as it is and to partnerReturn inverted. ME
                        // true gives DO.M(6381) here and DO.M(19347) on the partner; ME false
                        // gives the reverse. EE below follows the same pattern.
                        CurrentReturn.HP(DO.M(30514), DO.M(306626), dependantRow, this.dependants[index].ME ? DO.M(6381) : DO.M(19347));

                        if (CurrentReturn.TY)
                        {
                            CurrentReturn.HP(this.partnerReturn, DO.M(30514), DO.M(306626), dependantRow, this.dependants[index].ME ? DO.M(19347) : DO.M(6381));
                        }

                        this.SetValue(DO.M(30514), DO.M(231511), dependantRow, this.dependants[index].AE);
                        this.SetValue(DO.M(30514), DO.M(306645), dependantRow, this.dependants[index].UE);

                        CurrentReturn.HP(DO.M(30514), DO.M(306656), dependantRow, this.dependants[index].EE ? DO.M(6381) : DO.M(19347));

                        if (CurrentReturn.TY)
                        {
                            CurrentReturn.HP(this.partnerReturn, DO.M(30514), DO.M(306656), dependantRow, this.dependants[index].EE ? DO.M(19347) : DO.M(6381));
                        }

                        this.SetValue(DO.M(30514), DO.M(306671), dependantRow, this.dependants[index].SE);
                        this.SetValue(DO.M(30514), DO.M(306680), dependantRow, this.dependants[index].XE);
                        this.SetValue(DO.M(30514), DO.M(306687), dependantRow, this.dependants[index].O);
                        this.SetValue(DO.M(30514), DO.M(306694), dependantRow, this.dependants[index].Z);
                        this.SetValue(DO.M(30514), DO.M(306703), dependantRow, this.dependants[index].KE);
                        this.SetValue(DO.M(30514), DO.M(306712), dependantRow, this.dependants[index].VE);
                        this.SetValue(DO.M(30514), DO.M(306721), dependantRow, this.dependants[index].JE);
                        this.SetValue(DO.M(30514), DO.M(306730), dependantRow, this.dependants[index].CE);

                        // B is written here directly. The partner copy is touched only when B is
                        // true, and then set to DO.M(19347); a false B leaves the partner's field
                        // as it was.
                        CurrentReturn.HP(DO.M(30514), DO.M(306863), dependantRow, this.dependants[index].B ? DO.M(6381) : DO.M(19347));
                        
                        if (CurrentReturn.TY)
                        {
                            if (this.dependants[index].B)
                            {
                                CurrentReturn.HP(this.partnerReturn, DO.M(30514), DO.M(306863), dependantRow, DO.M(19347));
                            }
                        }

                        this.SetValue(DO.M(30514), DO.M(231414), dependantRow, this.dependants[index].Q);
                        this.SetValue(DO.M(30514), DO.M(231436), dependantRow, this.dependants[index].W);
                        this.SetValue(DO.M(30514), DO.M(306739), dependantRow, this.dependants[index].NE);
                        // WE goes through SetValue, so, unlike ME and EE, both returns get the
                        // same value.
                        this.SetValue(DO.M(30514), DO.M(231562), dependantRow, this.dependants[index].WE ? DO.M(6381) : DO.M(19347));
                        this.SetValue(DO.M(30514), DO.M(306748), dependantRow, this.dependants[index].QE);
                        this.SetValue(DO.M(30514), DO.M(231461), dependantRow, this.dependants[index].IE);

                        // RE.U decides whether the caregiver fields carry RE's values. When it is
                        // false, every amount is written as 0.0 and every flag as DO.M(19347), so
                        // no earlier caregiver data stays in the row. All of these RE fields go to
                        // this return only.
                        if (this.dependants[index].RE.U)
                        {
                            // The marker is set on this return and the opposite marker on
                            // partnerReturn, as with ME and EE.
                            CurrentReturn.HP(DO.M(30514), DO.M(306763), dependantRow, DO.M(6381));

                            if (CurrentReturn.TY)
                            {
                                CurrentReturn.HP(this.partnerReturn, DO.M(30514), DO.M(306763), dependantRow, DO.M(19347));
                            }

                            CurrentReturn.HP(DO.M(30514), DO.M(231126), dependantRow, this.dependants[index].RE.M);
                            CurrentReturn.HP(DO.M(30514), DO.M(306876), dependantRow, this.dependants[index].RE.A ? DO.M(6381) : DO.M(19347));
                            CurrentReturn.HP(DO.M(30514), DO.M(231156), dependantRow, this.dependants[index].RE.S);
                            CurrentReturn.HP(DO.M(30514), DO.M(306895), dependantRow, this.dependants[index].RE.K ? DO.M(6381) : DO.M(19347));
                            CurrentReturn.HP(DO.M(30514), DO.M(231186), dependantRow, this.dependants[index].RE.V);
                            CurrentReturn.HP(DO.M(30514), DO.M(231264), dependantRow, this.dependants[index].RE.C);
                            CurrentReturn.HP(DO.M(30514), DO.M(306914), dependantRow, this.dependants[index].RE.N ? DO.M(6381) : DO.M(19347));
                            CurrentReturn.HP(DO.M(30514), DO.M(231296), dependantRow, this.dependants[index].RE.W);
                            CurrentReturn.HP(DO.M(30514), DO.M(306933), dependantRow, this.dependants[index].RE.Q ? DO.M(6381) : DO.M(19347));
                            CurrentReturn.HP(DO.M(30514), DO.M(231328), dependantRow, this.dependants[index].RE.L);
                        }
                        else
                        {
                            CurrentReturn.HP(DO.M(30514), DO.M(306763), dependantRow, DO.M(19347));

                            if (CurrentReturn.TY)
                            {
                                CurrentReturn.HP(this.partnerReturn, DO.M(30514), DO.M(306763), dependantRow, DO.M(6381));
                            }

                            CurrentReturn.HP(DO.M(30514), DO.M(231126), dependantRow, 0.0);
                            CurrentReturn.HP(DO.M(30514), DO.M(306876), dependantRow, DO.M(19347));
                            CurrentReturn.HP(DO.M(30514), DO.M(231156), dependantRow, 0.0);
                            CurrentReturn.HP(DO.M(30514), DO.M(306895), dependantRow, DO.M(19347));
                            CurrentReturn.HP(DO.M(30514), DO.M(231186), dependantRow, 0.0);
                            CurrentReturn.HP(DO.M(30514), DO.M(231264), dependantRow, 0.0);
                            CurrentReturn.HP(DO.M(30514), DO.M(306914), dependantRow, DO.M(19347));
                            CurrentReturn.HP(DO.M(30514), DO.M(231296), dependantRow, 0.0);
                            CurrentReturn.HP(DO.M(30514), DO.M(306933), dependantRow, DO.M(19347));
                            CurrentReturn.HP(DO.M(30514), DO.M(231328), dependantRow, 0.0);
                        }

                        // This counter advances only after a row has been written, so a skipped
                        // entry uses no row. The expenses below are tied to the dependant by A, S
                        // and K, not by this row number.
                        ++dependantRow;

                        int expense = 0;

                        while (expense < this.dependants[index].DE.Count)
                        {
                            // Only expenses with a non-zero U are written, and only into rows 0 to
                            // 29, so the table holds at most 30 expense rows across all
                            // dependants. For example, if 25 rows are already used, a dependant
                            // with 8 non-zero expenses fills rows 25 to 29 and its last three
                            // expenses are not written.
                            if (this.dependants[index].DE[expense].U != 0.0 && expenseIndex <= 29)
                            {
                                // Each expense row carries its dependant's A and S. DM later
                                // reattaches expense rows to dependants by matching A.
                                this.SetValue(DO.M(306774), DO.M(231064), expenseIndex, this.dependants[index].A);
                                this.SetValue(DO.M(306774), DO.M(231096), expenseIndex, this.dependants[index].S);
                                this.SetValue(DO.M(306774), DO.M(306793), expenseIndex, this.dependants[index].DE[expense].U);
                                this.SetValue(DO.M(306774), DO.M(306800), expenseIndex, this.dependants[index].DE[expense].M);
                                this.SetValue(DO.M(306774), DO.M(306813), expenseIndex, this.dependants[index].DE[expense].A);
                                this.SetValue(DO.M(306774), DO.M(306843), expenseIndex, this.dependants[index].DE[expense].S);
                                this.SetValue(DO.M(306774), DO.M(306852), expenseIndex, this.dependants[index].DE[expense].K);
                                this.SetValue(DO.M(306774), DO.M(231339), expenseIndex, this.dependants[index].K);

                                ++expenseIndex;
                            }
                            else if (this.dependants[index].DE[expense].U != 0.0 && !limitReported)
                            {
                                // Reached for the first non-zero expense past the limit. After it,
                                // limitReported stops the same warning for each later expense that
                                // is not written.
                                CurrentReturn.VS(RBY.Warning, DBY.TooManyExpenses);

                                limitReported = true;
                            }

                            ++expense;
                        }
                    }
                }

                ++index;
            }

            // Closes the bracket opened by LP.
            CurrentReturn.RP();

            // BX.EE runs only after a save that followed an edit, while JRM.BY runs on every save.
            if (this.modified)
            {
                BX.EE();
            }

            JRM.BY();
        }

        private void ResetState()
        {

        }

        /// <summary>
        /// Rebuilds the control from the current return. It resets selection and flags, records
        /// both row counts, reads each DO.M(30514) row into a new entry, and attaches each
        /// DO.M(306774) row as an expense. It ends by selecting the first listed dependant and
        /// forcing the detail controls to refresh.
        /// </summary>
        public void DM()
        {
            // partnerReturn is captured here, so LM and SetValue mirror into the return that was
            // current when DM last ran.
            this.partnerReturn = CurrentReturn.BY;

            this.ResetState();
            // Details stay disabled until the end, where they are enabled only if at least one
            // dependant was listed.
            this.SetDetailsEnabled(false);
            this.dependantsListBox.Items.Clear();
            this.modified = false;
            this.removeButton.Enabled = false;

            int count = CurrentReturn.TP(DO.M(30514));

            // The row count is stored through SetValue, so when CurrentReturn.TY is true it also
            // reaches partnerReturn.
            this.SetValue(DO.M(230737), DO.M(306952), count);

            this.dependants = new FP();

            int i;

            // Empty entries are added first so the next loop can fill fields by index. An entry's
            // index equals its row number in DO.M(30514).
            for (i = 0; i < count; ++i)
            {
                this.dependants.U(new BP("", ""));
            }

            int index;

            for (index = 0; index < count; ++index)
            {
                this.dependants[index].A = CurrentReturn.HA(DO.M(30514), DO.M(231064), index).ToString();
                this.dependants[index].S = CurrentReturn.HA(DO.M(30514), DO.M(231096), index).ToString();
                this.dependants[index].L = CurrentReturn.WA(DO.M(30514), DO.M(231383), index);
                this.dependants[index].R = CurrentReturn.WA(DO.M(30514), DO.M(231472), index);
                // Flags read this way are true only when the stored text equals DO.M(6381). An
                // empty field gives false.
                this.dependants[index].D = CurrentReturn.GA(DO.M(30514), DO.M(231390), index).Equals(DO.M(6381));
                this.dependants[index].V = CurrentReturn.WA(DO.M(30514), DO.M(306608), index);
                this.dependants[index].C = CurrentReturn.WA(DO.M(30514), DO.M(306615), index);
                this.dependants[index].UE = CurrentReturn.WA(DO.M(30514), DO.M(306645), index);
                // EE and ME are read the other way round: any text other than DO.M(19347),
                // including an empty field, gives true.
                this.dependants[index].EE = !CurrentReturn.GA(DO.M(30514), DO.M(306656), index).Equals(DO.M(19347));
                this.dependants[index].YE = CurrentReturn.WA(DO.M(30514), DO.M(231483), index);
                this.dependants[index].ME = !CurrentReturn.GA(DO.M(30514), DO.M(306626), index).Equals(DO.M(19347));
                this.dependants[index].AE = CurrentReturn.WA(DO.M(30514), DO.M(231511), index);
                this.dependants[index].SE = CurrentReturn.WA(DO.M(30514), DO.M(306671), index);
                this.dependants[index].XE = CurrentReturn.WA(DO.M(30514), DO.M(306680), index);
                this.dependants[index].O = CurrentReturn.WA(DO.M(30514), DO.M(306687), index);
                this.dependants[index].Z = CurrentReturn.WA(DO.M(30514), DO.M(306694), index);
                this.dependants[index].KE = CurrentReturn.WA(DO.M(30514), DO.M(306703), index);
                this.dependants[index].VE = CurrentReturn.WA(DO.M(30514), DO.M(306712), index);
                this.dependants[index].JE = CurrentReturn.WA(DO.M(30514), DO.M(306721), index);
                this.dependants[index].CE = CurrentReturn.WA(DO.M(30514), DO.M(306730), index);
                this.dependants[index].B = CurrentReturn.GA(DO.M(30514), DO.M(306863), index).Equals(DO.M(6381));

                // RE's fields are loaded only when the marker equals DO.M(6381). Otherwise RE
                // keeps the state it had in the new BP entry.
                if (CurrentReturn.GA(DO.M(30514), DO.M(306763), index).Equals(DO.M(6381)))
                {
                    this.dependants[index].RE.U = true;
                    this.dependants[index].RE.M = CurrentReturn.WA(DO.M(30514), DO.M(231126), index);
                    this.dependants[index].RE.A = CurrentReturn.GA(DO.M(30514), DO.M(306876), index).Equals(DO.M(6381));
                    this.dependants[index].RE.S = CurrentReturn.WA(DO.M(30514), DO.M(231156), index);
                    this.dependants[index].RE.K = CurrentReturn.GA(DO.M(30514), DO.M(306895), index).Equals(DO.M(6381));
                    this.dependants[index].RE.V = CurrentReturn.WA(DO.M(30514), DO.M(231186), index);
                    this.dependants[index].RE.C = CurrentReturn.WA(DO.M(30514), DO.M(231264), index);
                    this.dependants[index].RE.N = CurrentReturn.GA(DO.M(30514), DO.M(306914), index).Equals(DO.M(6381));
                    this.dependants[index].RE.W = CurrentReturn.WA(DO.M(30514), DO.M(231296), index);
                    this.dependants[index].RE.Q = CurrentReturn.GA(DO.M(30514), DO.M(306933), index).Equals(DO.M(6381));
                    this.dependants[index].RE.L = CurrentReturn.WA(DO.M(30514), DO.M(231328), index);
                }

                this.dependants[index].Q = CurrentReturn.HA(DO.M(30514), DO.M(231414), index).ToString();

                // An empty claim code falls back to DO.M(2461), the code that selects
                // firstClaimRadioButton.
                if (this.dependants[index].Q.Length == 0)
                {
                    this.dependants[index].Q = DO.M(2461);
                }

                this.dependants[index].W = CurrentReturn.HA(DO.M(30514), DO.M(231436), index).ToString();

                string livesWithValue = CurrentReturn.HA(DO.M(30514), DO.M(231562), index).ToString();
                this.dependants[index].WE = livesWithValue.Length == 0 || livesWithValue.Equals(DO.M(6381));
                this.dependants[index].NE = CurrentReturn.HA(DO.M(30514), DO.M(306739), index).ToString();

                // The final WE follows NE alone: an empty NE gives true and any text gives false.
                if (this.dependants[index].NE.Length == 0)
                {
                    this.dependants[index].WE = true;
                }
                else
                {
                    this.dependants[index].WE = false;
                }

                this.dependants[index].QE = CurrentReturn.HA(DO.M(30514), DO.M(306748), index).ToString();
                this.dependants[index].K = CurrentReturn.HA(DO.M(30514), DO.M(231339), index).ToString();
                this.dependants[index].IE = CurrentReturn.HA(DO.M(30514), DO.M(231461), index).ToString();

                if (this.dependants[index].A.Length != 0)
                {
                    if (this.dependants[index].S.Length != 0)
                    {
                        // Listing a named dependant also enables the remove button. Unnamed
                        // entries stay in the collection but never appear in the list.
                        this.removeButton.Enabled = true;

                        int listIndex = this.dependantsListBox.Items.Add(this.dependants[index].A + DO.M(62) + this.dependants[index].S);

                        // Setting SelectedIndex here raises SelectedIndexChanged, so each listed
                        // dependant is selected in turn as it is added.
                        this.dependantsListBox.SelectedIndex = this.dependantsListBox.Items.Count - 1;
                    }
                }

                // For an 8-character K, characters 0-3 go to yearTextBox, and characters 4-5 and
                // 6-7 become month and day numbers minus one, used as combo indices. For example,
                // 12 in characters 4-5 and 31 in characters 6-7 select month index 11 and day
                // index 30. For the selected dependant, these values and the claim checkbox below
                // are set again by the forced refresh at the end of DM.
                if (this.dependants[index].K.Length == 8 && this.dependants[index].A.Length != 0 && this.dependants[index].S.Length != 0)
                {
                    int month = Convert.ToInt32(this.dependants[index].K.Substring(4, 2)) - 1;
                    int day = Convert.ToInt32(this.dependants[index].K.Substring(6, 2)) - 1;

                    this.yearTextBox.Text = this.dependants[index].K.Substring(0, 4);
                    this.monthComboBox.SelectedIndex = month;
                    this.dayComboBox.SelectedIndex = day;
                }

                if (this.dependants[index].A.Length != 0 && this.dependants[index].S.Length != 0)
                {
                    this.claimCheckBox.Checked = this.dependants[index].B;
                }
                // DE is emptied here because expenses are rebuilt from the expense table below,
                // not from the dependant rows.
                this.dependants[index].DE.Clear();
            }

            int expenseCount = CurrentReturn.TP(DO.M(306774));

            // Stored through SetValue, like the dependant count, so the partner return receives it
            // too.
            this.SetValue(DO.M(230737), DO.M(306971), expenseCount);

            for (int row = 0; row < expenseCount; ++row)
            {
                string firstName = CurrentReturn.HA(DO.M(306774), DO.M(231064), row).ToString();

                // An expense row goes to the first entry whose A equals the row's name text; only
                // A is compared.
                for (int dependant = 0; dependant < this.dependants.Count; ++dependant)
                {
                    if (firstName.Length != 0 && firstName.Equals(this.dependants[dependant].A))
                    {
                        double amount = CurrentReturn.WA(DO.M(306774), DO.M(306793), row);
                        double secondAmount = CurrentReturn.WA(DO.M(306774), DO.M(306800), row);
                        double thirdAmount = CurrentReturn.WA(DO.M(306774), DO.M(306813), row);

                        // A row whose first amount is 0.0 is dropped, and break ends the search so
                        // the row is not offered to any later entry either.
                        if (amount == 0.0)
                        {
                            break;
                        }

                        string description = CurrentReturn.HA(DO.M(306774), DO.M(306843), row).ToString();
                        int code = CurrentReturn.OA(DO.M(306774), DO.M(306852), row);

                        // The row's description, integer code and three amounts are passed to a
                        // new HP, which is appended to that entry's DE.
                        this.dependants[dependant].DE.U(new HP(description, code, amount, secondAmount, thirdAmount));
                        break;
                    }
                }
            }

            // Selects the first item again, because the loop above left the last one selected.
            if (this.dependantsListBox.Items.Count != 0)
            {
                this.dependantsListBox.SelectedIndex = 0;
                this.SetDetailsEnabled(true);
            }

            // A null sender makes DependantsSelectedIndexChanged refresh even when selectedIndex
            // already equals the list's index. With an empty list it returns at once and the
            // details stay disabled.
            this.DependantsSelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Turns the detail panel, the address group and the expenses button on or off together.
        /// removeButton is handled separately by its callers.
        /// </summary>
        private void SetDetailsEnabled(bool enabled)
        {
            this.detailsGroupBox.Enabled = enabled;
            this.addressGroupBox.Enabled = enabled;
            this.expensesButton.Enabled = enabled;
        }

        /// <summary>
        /// Accepts only digits and control characters such as backspace. With MaxLength 4, the box
        /// holds at most four typed digits.
        /// </summary>
        private void YearKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }  
        }

        private void DigitKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Cuts a number to two characters after the first DO.M(14832) separator. For a 7-character
        /// text with the separator at index 3, separator + 3 is 6; the length exceeds it, so the
        /// text becomes its first 6 characters. Assigning Text raises TextChanged again, but on
        /// that pass the length equals separator + 3 and nothing changes.
        /// </summary>
        private void LimitDecimals(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TextBox textBox = sender as System.Windows.Forms.TextBox;

            if (textBox != null)
            {
                if (textBox.Text.Length != 0)
                {
                    string text = textBox.Text;
                    int separator = text.IndexOf(DO.M(14832));

                    if (separator != -1)
                    {
                        if (text.Length > separator + 3)
                        {
                            text = textBox.Text.Substring(0, separator + 3);

                            try
                            {
                                double value = SG.W(text);
                            }
                            catch (System.Exception)
                            {
                                textBox.Text = "";
                            }

                            textBox.Text = text;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The result of SG.C, given the current text and the typed character, decides whether the
        /// key goes through. A false result marks the key handled, so it is never inserted.
        /// </summary>
        private void AmountKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            System.Windows.Forms.TextBox textBox = sender as System.Windows.Forms.TextBox;

            if (textBox == null)
            {
                e.Handled = true;
            }

            if (SG.C(textBox.Text, e.KeyChar))
            {
                e.Handled = false;

            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Asks RQ for a new dependant, passing it the text from CurrentReturn.HA(DO.M(26),
        /// DO.M(65)). An entry is added only when the dialog returns OK with non-empty Q and L and
        /// no existing entry has the same A and S pair. A duplicate pair is ignored without a
        /// message.
        /// </summary>
        private void AddButtonClick(object sender, System.EventArgs e)
        {
            RQ dialog = new RQ(CurrentReturn.HA(DO.M(26), DO.M(65)).ToString());

            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                if (dialog.Q.Length != 0)
                {
                    if (dialog.L.Length != 0)
                    {
                        int index;

                        for (index = 0; index < this.dependants.Count; ++index)
                        {
                            if (dialog.Q.Equals(this.dependants[index].A) && dialog.L.Equals(this.dependants[index].S))
                            {
                                break;
                            }
                        }

                        // index reaching Count means the loop above found no equal pair.
                        if (index == this.dependants.Count)
                        {
                            this.modified = true;
                            this.removeButton.Enabled = true;
                            // The entry is appended before the list item because selecting the new
                            // item raises SelectedIndexChanged, and that handler's lookup by
                            // joined text must already find the entry.
                            this.dependants.U(new BP(dialog.Q, dialog.L));

                            this.dependantsListBox.SelectedIndex = this.dependantsListBox.Items.Add(dialog.Q + DO.M(62) + dialog.L);
                        }
                    }
                }
            }

            // The dialog is disposed on every path, whether or not it returned OK.
            dialog.Dispose();

            // Details end up enabled exactly when an item is selected. RemoveButtonClick ends the
            // same way.
            if (this.dependantsListBox.Items.Count != 0)
            {
                if (this.dependantsListBox.SelectedIndex != -1)
                {
                    this.SetDetailsEnabled(true);
                    return;
                }
            }

            this.SetDetailsEnabled(false);
        }

        /// <summary>
        /// Removes the selected dependant from both the collection and the list, matching by the
        /// joined A and S text. It then selects the first remaining item, or clears the detail
        /// controls if none remain.
        /// </summary>
        private void RemoveButtonClick(object sender, System.EventArgs e)
        {
            this.selectedIndex = this.dependantsListBox.SelectedIndex;

            if (this.selectedIndex != -1)
            {
                string item = this.dependantsListBox.Items[this.selectedIndex].ToString();

                int found = -1;
                int i = 0;

                while (i < this.dependants.Count)
                {
                    if (item.Equals(this.dependants[i].A + DO.M(62) + this.dependants[i].S))
                    {
                        found = i;
                        break;
                    }

                    ++i;
                }

                this.dependants.RemoveAt(found);
                // Setting modified makes LM clear the old rows, so the removed dependant's row is
                // not left in the table.
                this.modified = true;
                this.dependantsListBox.Items.RemoveAt(this.selectedIndex);
            }

            this.dependantsListBox.SelectedIndex = this.dependantsListBox.Items.Count != 0 ? 0 : -1;

            // With nothing left, the visible fields are blanked and removeButton is disabled,
            // since no entry remains for the handlers to write into.
            if (this.dependantsListBox.SelectedIndex == -1)
            {
                this.monthComboBox.SelectedIndex = -1;
                this.dayComboBox.SelectedIndex = -1;
                this.yearTextBox.Text = "";
                this.claimCheckBox.Checked = false;
                this.transferProvincialCheckBox.Checked = false;
                this.transferFederalCheckBox.Checked = false;
                this.netIncomeOptionCheckBox.Checked = false;
                this.expenseTextBox.Text = "";
                this.firstAmountTextBox.Text = "";
                this.transferFederalTextBox.Text = "";
                this.transferProvincialTextBox.Text = "";
                this.expensesTotalTextBox.Text = "";
                this.netIncomeProvincialTextBox.Text = "";
                this.netIncomeTextBox.Text = "";
                this.removeButton.Enabled = false;
            }
            else
            {
                // Called with a null sender because the handler skips its refresh when
                // selectedIndex already matches. Removing item 0 from a three-item list leaves
                // selectedIndex at 0 and selects index 0 again. Without this call, the controls
                // would keep showing the removed dependant's values.
                this.DependantsSelectedIndexChanged(null, null);
            }

            if (this.dependantsListBox.Items.Count != 0)
            {
                if (this.dependantsListBox.SelectedIndex != -1)
                {
                    this.SetDetailsEnabled(true);
                    return;
                }
            }

            this.SetDetailsEnabled(false);
        }

        /// <summary>
        /// Maps selectedIndex to an index in dependants by comparing the list item's text with each
        /// entry's A + DO.M(62) + S; the first match wins. It returns -1 when nothing is selected,
        /// when selectedIndex is past the end of the list, or when no entry matches. Handlers that
        /// change an entry return early on -1.
        /// </summary>
        private int SelectedDependant
        {
            get
            {
                if (selectedIndex == -1 || selectedIndex >= dependantsListBox.Items.Count)
                {
                    return -1;
                }

                string item = dependantsListBox.Items[selectedIndex].ToString();

                int i = 0; 

                while (i < dependants.Count)
                {
                    if (item.Equals(dependants[i].A + DO.M(62) + dependants[i].S))
                    {
                        return i;
                    }

                    ++i;
                }

                return -1;
            }
        }

        /// <summary>
        /// Fills the detail controls from the newly selected dependant. It refreshes only when the
        /// list's index differs from selectedIndex or when called directly with a null sender, so a
        /// repeated event for the same item does nothing.
        /// </summary>
        private void DependantsSelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.dependantsListBox.SelectedIndex == -1)
            {
                return;
            }

            this.caregiverReset = false;

            if (this.selectedIndex != this.dependantsListBox.SelectedIndex || sender == null)
            {
                // selectedIndex is updated before the controls are filled. Filling them raises
                // their TextChanged and CheckedChanged handlers, which resolve SelectedDependant
                // and must write into the new entry, not the previous one.
                this.selectedIndex = this.dependantsListBox.SelectedIndex;

                int n = this.SelectedDependant;

                if (n == -1)
                {
                    return;
                }

                // A zero amount shows as an empty box and a non-zero one is formatted with
                // DO.M(307). The amounts below follow the same rule.
                this.expenseTextBox.Text = this.dependants[n].V != 0.0 ? string.Format(DO.M(307), this.dependants[n].V) : "";
                this.firstAmountTextBox.Text = this.dependants[n].SE != 0.0 ? string.Format(DO.M(307), this.dependants[n].SE) : "";
                this.secondAmountTextBox.Text = this.dependants[n].XE != 0.0 ? string.Format(DO.M(307), this.dependants[n].XE) : "";
                this.transferFederalTextBox.Text = this.dependants[n].UE != 0.0 ? string.Format(DO.M(307), this.dependants[n].UE) : "";
                this.transferProvincialTextBox.Text = this.dependants[n].YE != 0.0 ? string.Format(DO.M(307), this.dependants[n].YE) : "";

                // A K that is not exactly 8 characters clears the year and both combos, so no
                // partial date is shown.
                if (this.dependants[n].K.Length == 8)
                {
                    int month = Convert.ToInt32(this.dependants[n].K.Substring(4, 2)) - 1;
                    int day = Convert.ToInt32(this.dependants[n].K.Substring(6, 2)) - 1;

                    this.yearTextBox.Text = this.dependants[n].K.Substring(0, 4);
                    this.monthComboBox.SelectedIndex = month;
                    this.dayComboBox.SelectedIndex = day;
                }
                else
                {
                    this.yearTextBox.Text = "";
                    this.monthComboBox.SelectedIndex = this.dayComboBox.SelectedIndex = -1;
                }

                string sin;

                // W is shown only when it has exactly 9 characters, split 3-3-3 across the three
                // boxes. Any other length leaves all three boxes empty.
                if (this.dependants[n].W.Length == 9)
                {
                    sin = this.dependants[n].W;

                    this.sinPart1TextBox.Text = sin.Substring(0, 3);
                    this.sinPart2TextBox.Text = sin.Substring(3, 3);
                    this.sinPart3TextBox.Text = sin.Substring(6, 3);
                }
                else
                {
                    this.sinPart1TextBox.Text = "";
                    this.sinPart2TextBox.Text = "";
                    this.sinPart3TextBox.Text = "";
                }

                if (this.dependants[n].L != 0.0)
                {
                    this.netIncomeTextBox.Text = string.Format(DO.M(307), this.dependants[n].L);
                }
                else
                {
                    this.netIncomeTextBox.Text = "";
                }

                // The federal net-income box copies the editable box's text, so both show the same
                // formatted L.
                this.netIncomeFederalTextBox.Text = this.netIncomeTextBox.Text;

                if (this.dependants[n].R != 0.0)
                {
                    this.netIncomeProvincialTextBox.Text = string.Format(DO.M(307), this.dependants[n].R);
                }
                else
                {
                    this.netIncomeProvincialTextBox.Text = "";
                }

                if (this.dependants[n].O != 0.0)
                {
                    this.otherAmountsFederalTextBox.Text = string.Format(DO.M(307), this.dependants[n].O);
                }
                else
                {
                    this.otherAmountsFederalTextBox.Text = "";
                }

                if (this.dependants[n].Z != 0.0)
                {
                    this.otherAmountsProvincialTextBox.Text = string.Format(DO.M(307), this.dependants[n].Z);
                }
                else
                {
                    this.otherAmountsProvincialTextBox.Text = "";
                }

                this.claimCheckBox.Checked = this.dependants[n].B;
                // The caregiver checkbox is disabled and the caregiver radio button unchecked
                // first. Only a DO.M(5565) claim code turns them back on below.
                this.caregiverCheckBox.Enabled = false;
                this.caregiverClaimRadioButton.Checked = false;

                // When the checked button actually changes, ClaimCheckedChanged runs and rewrites
                // Q from it. Codes other than the three known ones select firstClaimRadioButton.
                if (this.dependants[n].Q.Equals(DO.M(2461)))
                {
                    this.firstClaimRadioButton.Checked = true;
                }
                else if (this.dependants[n].Q.Equals(DO.M(5562)))
                {
                    this.secondClaimRadioButton.Checked = true;
                }
                else if (this.dependants[n].Q.Equals(DO.M(5565)))
                {
                    this.caregiverClaimRadioButton.Checked = true;
                    this.caregiverCheckBox.Enabled = true;
                }
                else
                {
                    this.firstClaimRadioButton.Checked = true;
                }

                // Outside the caregiver claim, the caregiver checkbox is forced off. If it was
                // ticked, CaregiverCheckedChanged then clears the displayed caregiver amounts and
                // this entry's RE.U.
                if (!this.caregiverClaimRadioButton.Checked)
                {
                    this.caregiverCheckBox.Checked = false;
                }

                if (this.dependants[n].IE.Length != 0)
                {
                    // IndexOf returns -1 for a value that is not in the current item list, which
                    // leaves the combo with no selection.
                    this.relationshipComboBox.SelectedIndex = this.relationshipComboBox.Items.IndexOf(this.dependants[n].IE);
                }
                else
                {
                    this.relationshipComboBox.SelectedIndex = -1;
                }

                // The checkbox shows the inverse of WE. Its handler enables addressTextBox only
                // while a different address is ticked.
                this.differentAddressCheckBox.Checked = !this.dependants[n].WE;
                this.addressTextBox.Text = this.dependants[n].NE;
                // Recomputed from DE, which none of the fields above covers.
                this.UpdateExpensesTotal();
                this.transferProvincialCheckBox.Checked = this.dependants[n].ME;
                this.transferFederalCheckBox.Checked = this.dependants[n].EE;
                this.netIncomeOptionCheckBox.Checked = this.dependants[this.SelectedDependant].D;
            }
        }

        /// <summary>
        /// Trims decimals first, then stores the value from SG.W in both V and C, or 0.0 when the
        /// box is empty. The selectedIndex check stops text typed before any selection from
        /// reaching an entry.
        /// </summary>
        private void ExpenseTextChanged(object sender, System.EventArgs e)
        {
            this.LimitDecimals(sender, e);

            if (this.selectedIndex == -1)
            {
                return;
            }

            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            if (this.expenseTextBox.Text.Length != 0)
            {
                this.dependants[n].V = SG.W(this.expenseTextBox.Text);
            }
            else
            {
                this.dependants[n].V = 0.0;
            }

            this.dependants[n].C = this.dependants[n].V;
        }

        /// <summary>
        /// Rebuilds K as the 4-character year followed by a two-character month and day, taken from
        /// the combo indices plus one. An index below 9 gets the DO.M(2461) prefix so each part
        /// keeps two characters. For month index 10 and day index 4, the parts are 11 and
        /// DO.M(2461) followed by 5. K is left unchanged until the year has 4 characters and both
        /// combos have a selection.
        /// </summary>
        private void UpdateBirthDate()
        {
            if (this.selectedIndex != -1)
            {
                if (this.yearTextBox.Text.Length == 4)
                {
                    if (this.monthComboBox.SelectedIndex != -1 && this.dayComboBox.SelectedIndex != -1)
                    {
                        string month = (this.monthComboBox.SelectedIndex < 9 ? DO.M(2461) : "") + Convert.ToString(this.monthComboBox.SelectedIndex + 1);
                        string day = (this.dayComboBox.SelectedIndex < 9 ? DO.M(2461) : "") + Convert.ToString(this.dayComboBox.SelectedIndex + 1);
                        int n = this.SelectedDependant;

                        if (n == -1)
                        {
                            return;
                        }

                        this.dependants[n].K = this.yearTextBox.Text + month + day;
                    }
                }
            }
        }

        /// <summary>
        /// The year is written into K only once it has 4 characters. Any change sets modified and
        /// recomputes the caregiver amounts.
        /// </summary>
        private void YearTextChanged(object sender, System.EventArgs e)
        {
            if (this.yearTextBox.Text.Length == 4)
            {
                UpdateBirthDate();
            }

            this.modified = true;
            this.UpdateCaregiverAmounts();
        }

        /// <summary>
        /// The month and day combos both rebuild K through UpdateBirthDate, which waits until all
        /// three parts are complete.
        /// </summary>
        private void MonthSelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateBirthDate();
        }

        private void DaySelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateBirthDate();
        }

        /// <summary>
        /// Discards every typed character, so the month and day can only be set by picking from the
        /// combo lists.
        /// </summary>
        private void BlockKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Accepts digits and control characters only, as in YearKeyPress. Each part also has
        /// MaxLength 3.
        /// </summary>
        private void SinKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// W is replaced only when all three parts hold 3 characters, so a partly typed number
        /// leaves the previous W in place. modified is set either way.
        /// </summary>
        private void SinTextChanged(object sender, System.EventArgs e)
        {
            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            if (this.sinPart1TextBox.Text.Length == 3)
            {
                if (this.sinPart2TextBox.Text.Length == 3)
                {
                    if (this.sinPart3TextBox.Text.Length == 3)
                    {
                        this.dependants[n].W = this.sinPart1TextBox.Text + this.sinPart2TextBox.Text + this.sinPart3TextBox.Text;
                    }
                }
            }

            this.modified = true;
        }

        /// <summary>
        /// Applies the same SG.C test as AmountKeyPress to the net income box.
        /// </summary>
        private void NetIncomeKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            System.Windows.Forms.TextBox textBox = sender as System.Windows.Forms.TextBox;

            if (textBox == null)
            {
                e.Handled = true;
            }

            if (SG.C(textBox.Text, e.KeyChar))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores L from the box, or 0.0 when the box is empty, then recomputes the caregiver
        /// amounts and sets modified.
        /// </summary>
        private void NetIncomeTextChanged(object sender, System.EventArgs e)
        {
            if (this.selectedIndex == -1)
            {
                return;
            }

            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            if (this.netIncomeTextBox.Text.Length != 0)
            {
                this.dependants[n].L = SG.W(this.netIncomeTextBox.Text);

                this.UpdateCaregiverAmounts();
            }
            else
            {
                 this.dependants[n].L = 0.0;
                this.UpdateCaregiverAmounts();
           }

            this.modified = true;
        }

        private void DecimalKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            System.Windows.Forms.TextBox textBox = sender as System.Windows.Forms.TextBox;

            if (textBox == null)
            {
                e.Handled = true;
            }

            if (SG.C(textBox.Text, e.KeyChar))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// All three radio buttons raise this, including the one being unchecked, so it reads which
        /// button is checked now rather than using sender. The first and second claims store their
        /// codes and clear caregiver data. The caregiver claim stores DO.M(5565), then restores the
        /// caregiver amounts when RE.U is set, or clears them when it is not.
        /// </summary>
        private void ClaimCheckedChanged(object sender, System.EventArgs e)
        {
            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            if (this.firstClaimRadioButton.Checked)
            {
                this.dependants[n].Q = DO.M(2461);
                this.caregiverDetailsButton.Enabled = false;
                this.caregiverCheckBox.Checked = false;
                this.caregiverCheckBox.Enabled = false;
                this.ClearCaregiver();
            }
            else if (this.secondClaimRadioButton.Checked)
            {
                this.dependants[n].Q = DO.M(5562);
                this.caregiverDetailsButton.Enabled = false;
                this.caregiverCheckBox.Checked = false;
                this.caregiverCheckBox.Enabled = false;
                this.ClearCaregiver();
            }
            else if (this.caregiverClaimRadioButton.Checked)
            {
                this.dependants[n].Q = DO.M(5565);
                this.caregiverDetailsButton.Enabled = true;
                this.caregiverCheckBox.Enabled = true;

                if (this.dependants[n].RE.U)
                {
                    if (this.caregiverCheckBox.Checked)
                    {
                        this.UpdateCaregiverAmounts();
                    }
                    else
                    {
                        // Ticking the box raises CaregiverCheckedChanged, which recomputes the
                        // amounts, so no direct call is needed here.
                        this.caregiverCheckBox.Checked = true;
                    }
                }
                else
                {
                    this.caregiverCheckBox.Checked = false;
                    this.caregiverDetailsButton.Enabled = false;
                    this.ClearCaregiver();
                }
            }
        }

        /// <summary>
        /// Stores the selected item's text in IE, or an empty string when nothing is selected.
        /// DependantsSelectedIndexChanged looks this text up with IndexOf.
        /// </summary>
        private void RelationshipSelectedValueChanged(object sender, System.EventArgs e)
        {
            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            if (this.relationshipComboBox.SelectedIndex != -1)
            {
                this.dependants[n].IE = this.relationshipComboBox.SelectedItem.ToString();
            }
            else
            {
                this.dependants[n].IE = "";
            }

            this.modified = true;
        }

        /// <summary>
        /// NE follows the box as the user types. Unticking the different-address option clears the
        /// box, which empties NE too.
        /// </summary>
        private void AddressTextChanged(object sender, System.EventArgs e)
        {
            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            this.dependants[n].NE = this.addressTextBox.Text;
        }

        private void DependantChanged(object sender, System.EventArgs e)
        {
            int n = this.SelectedDependant;
        }

        /// <summary>
        /// Opens VK with the return and the entry's KE, VE, JE and CE. Cancel leaves the entry
        /// unchanged. Any other result copies the four values back, takes O and Z from ZE and TE,
        /// and shows O and Z in the read-only boxes.
        /// </summary>
        private void OtherAmountsButtonClick(object sender, System.EventArgs e)
        {
            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            VK dialog = new VK(CurrentReturn, this.dependants[n].KE, this.dependants[n].VE, this.dependants[n].JE, this.dependants[n].CE);

            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
            {
                dialog.Dispose();
                return;
            }

            this.dependants[n].KE = dialog.RE;
            this.dependants[n].VE = dialog.DE;
            this.dependants[n].JE = dialog.GE;
            this.dependants[n].CE = dialog.HE;
            this.dependants[n].O = dialog.ZE;
            this.dependants[n].Z = dialog.TE;
            this.otherAmountsFederalTextBox.Text = string.Format(DO.M(307), this.dependants[n].O);
            this.otherAmountsProvincialTextBox.Text = string.Format(DO.M(307), this.dependants[n].Z);

            dialog.Dispose();
        }

        /// <summary>
        /// For English, only the month list is filled, from WK.K, and the designer texts stay.
        /// Otherwise LocalizeTexts replaces the captions, and the month and relationship lists are
        /// refilled from WK.V and BP.U. Relationship values are stored as item text, so the
        /// language chosen here decides which strings IE can match.
        /// </summary>
        private void ApplyLanguage()
        {
            if (JRM.C == BLM.English)
            {
                this.monthComboBox.Items.Clear();
                this.monthComboBox.Items.AddRange(WK.K);
            }
            else
            {
                this.LocalizeTexts();
                this.monthComboBox.Items.Clear();
                this.monthComboBox.Items.AddRange(WK.V);
                this.relationshipComboBox.Items.Clear();
                this.relationshipComboBox.Items.AddRange(BP.U);
            }
        }
            
        /// <summary>
        /// Prepares RE for the AK dialog. With a 4-character year, it fills defaults from the
        /// return into fields whose matching flag is not set, and decides isMinor. On OK it takes
        /// the dialog's EP as the new RE and shows YP and MP.
        /// </summary>
        private void CaregiverDetailsButtonClick(object sender, System.EventArgs e)
        {
            bool isMinor = false;
            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            ZP details = this.dependants[n].RE;
            int year;

            if (this.yearTextBox.Text.Length == 4)
            {
                year = Convert.ToInt32(this.yearTextBox.Text);

                // isMinor holds when HRM.M exceeds the year by less than 18: a difference of 17
                // counts and 18 does not. Without a 4-character year, isMinor stays false and no
                // defaults are filled.
                if (HRM.M - year < 18)
                {
                    isMinor = true;
                }

                // Each default is taken only when its flag is false (K for S, Q for W, A for M, N
                // for C), so values already marked by their flag are kept.
                if (!details.K)
                {
                    details.S = CurrentReturn.WA(DO.M(230754), DO.M(306990));
                }

                if (!details.Q)
                {
                    details.W = CurrentReturn.WA(DO.M(307005), DO.M(171784));
                }

                if (isMinor)
                {
                    if (!details.A)
                    {
                        details.M = CurrentReturn.WA(DO.M(230922), DO.M(307014));
                    }

                    if (!details.N)
                    {
                        details.C = CurrentReturn.WA(DO.M(230915), DO.M(307033));
                    }
                }
                else
                {
                    // For a dependant who is not a minor, M and C are zeroed, so they add nothing
                    // to the maximums in UpdateCaregiverAmounts.
                    details.M = 0.0;
                    details.C = 0.0;
                }
            }

            AK dialog = new AK(CurrentReturn, details, isMinor);

            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                this.dependants[n].RE = dialog.EP;
                this.caregiverFederalTextBox.Text = string.Format(DO.M(307), dialog.YP);
                this.caregiverProvincialTextBox.Text = string.Format(DO.M(307), dialog.MP);
            }

            dialog.Dispose();

            // Reset here so that ticking the caregiver box later does not reopen this dialog.
            this.caregiverReset = false;
        }

        /// <summary>
        /// Blanks the caregiver amounts, drops RE.U for the selected entry, and sets caregiverReset
        /// so the next tick of the caregiver box asks for details again.
        /// </summary>
        private void ClearCaregiver()
        {
            this.caregiverFederalTextBox.Text = "";
            this.caregiverProvincialTextBox.Text = "";
            this.caregiverReset = true;

            if (this.SelectedDependant != -1)
            {
                this.dependants[this.SelectedDependant].RE.U = false;
            }
        }

        /// <summary>
        /// Computes the federal amount as a base value from the return plus RE.M, reduced by how
        /// far RE.V exceeds RE.S, and clamped between 0 and that maximum. For example, a base of
        /// 7000 and M of 2000 give a maximum of 9000, and with S of 16000 the limit is 25000. V of
        /// 20000 then yields 5000, V of 30000 yields 0, and V of 10000 yields 15000, which is cut
        /// to 9000.
        /// </summary>
        private void UpdateCaregiverAmounts()
        {
            double amount = 0.0;
            double maximum = 0.0;
            double limit = 0.0;

            if (this.SelectedDependant == -1)
            {
                this.caregiverFederalTextBox.Text = "";
                this.caregiverProvincialTextBox.Text = "";

                return;
            }

            ZP details = this.dependants[this.SelectedDependant].RE;

            // Without RE.U, the boxes are blanked and the checkbox is unticked; if it was ticked,
            // that runs CaregiverCheckedChanged and ClearCaregiver.
            if (!details.U)
            {
                this.caregiverFederalTextBox.Text = "";
                this.caregiverProvincialTextBox.Text = "";
                this.caregiverCheckBox.Checked = false;

                return;
            }

            // Ticking the box when it was off raises CaregiverCheckedChanged, which sets RE.U and
            // can call this method again before this call finishes. The nested call finds the box
            // already ticked, and both calls compute from the same RE.
            this.caregiverCheckBox.Checked = true;

            double baseAmount = CurrentReturn.WA(DO.M(230922), DO.M(307054));
            maximum = baseAmount + details.M;
            limit = maximum + details.S;
            amount = limit - details.V;

            if (amount < 0.0)
            {
                amount = 0.0;
            }

            if (amount > maximum)
            {
                amount = maximum;
            }

            this.caregiverFederalTextBox.Text = string.Format(DO.M(307), amount);

            // When AM equals DO.M(120772), the provincial amount is a copy of the federal text.
            // Otherwise it is computed the same way from its own base value and RE.C, RE.W and
            // RE.L.
            if (CurrentReturn.AM.Equals(DO.M(120772)))
            {
                this.caregiverProvincialTextBox.Text = this.caregiverFederalTextBox.Text;
            }
            else
            {
                baseAmount = CurrentReturn.WA(DO.M(230915), DO.M(307073));
                maximum = baseAmount + details.C;
                limit = maximum + details.W;
                amount = limit - details.L;

                if (amount < 0.0)
                {
                    amount = 0.0;
                }

                if (amount > maximum)
                {
                    amount = maximum;
                }

                this.caregiverProvincialTextBox.Text = string.Format(DO.M(307), amount);
            }

            details.U = true;
        }

        /// <summary>
        /// Ticking sets RE.U, enables the details button and, after a ClearCaregiver, opens the
        /// details dialog before the amounts are recomputed. Unticking clears RE.U and the
        /// caregiver amounts.
        /// </summary>
        private void CaregiverCheckedChanged(object sender, System.EventArgs e)
        {
            if (this.SelectedDependant == -1)
            {
                return;
            }

            if (this.caregiverCheckBox.Checked)
            {
                this.dependants[this.SelectedDependant].RE.U = true;
                this.caregiverDetailsButton.Enabled = true;

                if (this.caregiverReset)
                {
                    this.CaregiverDetailsButtonClick(sender, e);
                }

                this.UpdateCaregiverAmounts();
            }
            else
            {
                this.dependants[this.SelectedDependant].RE.U = false;
                this.caregiverDetailsButton.Enabled = false;
                this.ClearCaregiver();
            }
        }

        /// <summary>
        /// Enables addressTextBox only while the box is ticked; when unticked, the text is cleared
        /// and given the disabled colour. WE is stored as the inverse of the tick, matching how
        /// DependantsSelectedIndexChanged shows it.
        /// </summary>
        private void DifferentAddressCheckedChanged(object sender, System.EventArgs e)
        {
            this.addressTextBox.Enabled = this.differentAddressCheckBox.Checked;

            if (!this.differentAddressCheckBox.Checked)
            {
                // Clearing the text raises AddressTextChanged, which empties NE for the selected
                // entry.
                this.addressTextBox.Text = "";
                this.addressTextBox.BackColor = System.Drawing.SystemColors.Control;
            }
            else
            {
                this.addressTextBox.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
            }

            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }
            
            this.dependants[n].WE = !this.differentAddressCheckBox.Checked;
        }

        /// <summary>
        /// Sums U over the selected entry's DE and shows the total formatted with DO.M(307). Unlike
        /// the other amount boxes, a zero total is shown, not left blank.
        /// </summary>
        private void UpdateExpensesTotal()
        {
            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            double total = 0.0;

            int count = this.dependants[n].DE.Count;
            int i = 0;

            while (i < count)
            {
                total = total + this.dependants[n].DE[i].U;
                ++i;
            }

            this.expensesTotalTextBox.Text = string.Format(DO.M(307), total);
        }

        /// <summary>
        /// AM decides which expense dialog edits the dependant's DE list. modified is also set when
        /// the dialog's own flag is set.
        /// </summary>
        private void ExpensesButtonClick(object sender, System.EventArgs e)
        {
            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            // The same AM test in PKLoad decides which net-income controls are visible.
            if (CurrentReturn.AM.Equals(DO.M(24891)))
            {
                HQ provincialDialog = new HQ(this.dependants[n]);

                System.Windows.Forms.DialogResult dialogResult = provincialDialog.ShowDialog(this);
                // The dialog's flag is ORed in, so a dialog that reports no change does not undo
                // earlier edits.
                this.modified = this.modified || provincialDialog.O;

                provincialDialog.Dispose();
            }
            else
            {
                OQ dialog = new OQ(this.dependants[n]);
                System.Windows.Forms.DialogResult dialogResult = dialog.ShowDialog(this);

                this.modified = this.modified || dialog.D;
                dialog.Dispose();
            } 

            // The total is refreshed after either dialog, whatever its result.
            this.UpdateExpensesTotal();
        }

        /// <summary>
        /// Follows the same pattern as ExpenseTextChanged, storing YE. TransferDetailsButtonClick
        /// also writes YE.
        /// </summary>
        private void TransferProvincialTextChanged(object sender, System.EventArgs e)
        {
            this.LimitDecimals(sender, e);

            if (this.selectedIndex == -1)
            {
                return;
            }

            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            if (this.transferProvincialTextBox.Text.Length != 0)
            {
                this.dependants[n].YE = SG.W(this.transferProvincialTextBox.Text);
            }
            else
            {
                this.dependants[n].YE = 0.0;
            }
        }

        /// <summary>
        /// Stores UE from the federal transfer box, or 0.0 when the box is empty.
        /// </summary>
        private void TransferFederalTextChanged(object sender, System.EventArgs e)
        {
            this.LimitDecimals(sender, e);

            if (this.selectedIndex == -1)
            {
                return;
            }

            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            if (this.transferFederalTextBox.Text.Length != 0)
            {
                this.dependants[n].UE = SG.W(this.transferFederalTextBox.Text);
            }
            else
            {
                this.dependants[n].UE = 0.0;
            }
        }

        /// <summary>
        /// Stores SE from the first amount box, or 0.0 when the box is empty, after trimming
        /// decimals.
        /// </summary>
        private void FirstAmountTextChanged(object sender, System.EventArgs e)
        {
            this.LimitDecimals(sender, e);

            if (this.selectedIndex == -1)
            {
                return;
            }

            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            if (this.firstAmountTextBox.Text.Length != 0)
            {
                this.dependants[n].SE = SG.W(this.firstAmountTextBox.Text);
            }
            else
            {
                this.dependants[n].SE = 0.0;
            }
        }

        /// <summary>
        /// Seeds DQ with L and R. On OK, both are replaced and the read-only federal and provincial
        /// boxes are updated, blank for zero. modified is set only on OK.
        /// </summary>
        private void NetIncomeButtonClick(object sender, System.EventArgs e)
        {
            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            DQ dialog = new DQ();

            dialog.D = this.dependants[n].L;
            dialog.O = this.dependants[n].R;

            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                this.modified = true; 

                this.dependants[n].L = dialog.D;
                this.dependants[n].R = dialog.O;

                if (this.dependants[n].L != 0.0)
                {
                    this.netIncomeFederalTextBox.Text = string.Format(DO.M(307), this.dependants[n].L);
                }
                else
                {
                    this.netIncomeFederalTextBox.Text = "";
                }

                if (this.dependants[n].R != 0.0)
                {
                    this.netIncomeProvincialTextBox.Text = string.Format(DO.M(307), this.dependants[n].R);
                }
                else
                {
                    this.netIncomeProvincialTextBox.Text = "";
                }
            }

            dialog.Dispose();
        }

        /// <summary>
        /// When AM equals DO.M(24891), the single net-income box gives way to the button with
        /// separate read-only federal and provincial boxes, and the transfer details button is
        /// shown. In that case the provincial caregiver amount and the provincial transfer checkbox
        /// are hidden. Otherwise the single net-income box is used.
        /// </summary>
        private void PKLoad(object sender, System.EventArgs e)
        {
            if (CurrentReturn.AM.Equals(DO.M(24891)))
            {
                this.netIncomeLabel.Visible = false;
                this.netIncomeTextBox.Visible = false;
                this.netIncomeButton.Visible = true;
                this.netIncomeFederalLabel.Visible = true;
                this.netIncomeFederalTextBox.Visible = true;
                this.netIncomeProvincialLabel.Visible = true;
                this.netIncomeProvincialTextBox.Visible = true;
                this.transferDetailsButton.Visible = true;
                this.caregiverProvincialLabel.Visible = false;
                this.caregiverProvincialTextBox.Visible = false;
                this.transferProvincialCheckBox.Visible = false;
            }
            else
            {
                this.netIncomeLabel.Visible = true;
                this.netIncomeTextBox.Visible = true;
                this.netIncomeButton.Visible = false;
                this.netIncomeFederalLabel.Visible = false;
                this.netIncomeFederalTextBox.Visible = false;
                this.netIncomeProvincialLabel.Visible = false;
                this.netIncomeProvincialTextBox.Visible = false;
                this.transferDetailsButton.Visible = false;
            }
        }

        /// <summary>
        /// Seeds ZQ with YE and AE. On OK, both are replaced and modified is set.
        /// </summary>
        private void TransferDetailsButtonClick(object sender,System.EventArgs e)
        {
            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            ZQ dialog = new ZQ();

            dialog.D = this.dependants[n].YE;
            dialog.O = this.dependants[n].AE;

            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                this.modified = true;
                this.dependants[n].YE = dialog.D;
                this.dependants[n].AE = dialog.O;
            }

            dialog.Dispose();
        }

        /// <summary>
        /// EE follows the checkbox, and LM writes it to partnerReturn inverted.
        /// </summary>
        private void TransferFederalCheckedChanged(object sender, System.EventArgs e)
        {
            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            this.dependants[n].EE = this.transferFederalCheckBox.Checked;
        }

        /// <summary>
        /// ME follows the checkbox, and LM writes it to partnerReturn inverted, like EE.
        /// </summary>
        private void TransferProvincialCheckedChanged(object sender, System.EventArgs e)
        {
            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            this.dependants[n].ME = this.transferProvincialCheckBox.Checked;
        }

        /// <summary>
        /// Stores XE from the second amount box, or 0.0 when the box is empty, after trimming
        /// decimals.
        /// </summary>
        private void SecondAmountTextChanged(object sender, System.EventArgs e)
        {
            this.LimitDecimals(sender, e);

            if (this.selectedIndex == -1)
            {
                return;
            }

            int n = this.SelectedDependant;

            if (n == -1)
            {
                return;
            }

            if (this.secondAmountTextBox.Text.Length != 0)
            {
                this.dependants[n].XE = SG.W(this.secondAmountTextBox.Text);
            }
            else
            {
                this.dependants[n].XE = 0.0;
            }
        }

        /// <summary>
        /// B follows claimCheckBox. LM writes the partner's copy only when B is true.
        /// </summary>
        private void ClaimCheckBoxCheckedChanged(object sender, System.EventArgs e)
        {
            if (this.SelectedDependant == -1)
            {
                return;
            }

            this.dependants[this.SelectedDependant].B = this.claimCheckBox.Checked;
        }

        /// <summary>
        /// D follows netIncomeOptionCheckBox. LM stores it as DO.M(6381) or DO.M(19347).
        /// </summary>
        private void NetIncomeOptionCheckedChanged(object sender, System.EventArgs e)
        {
            if (this.SelectedDependant == -1)
            {
                return;
            }

            this.dependants[this.SelectedDependant].D = this.netIncomeOptionCheckBox.Checked;
        }
    }
}
