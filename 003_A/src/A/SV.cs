/*
 * Shows a dialog that loads stored amounts from an HRM, works out a balance section and a column
 * of amounts summed into a total, and writes the values back. FormLoad fills every box from the
 * HRM. Each box wired in InitializeComponent filters keystrokes through AmountKeyPress, normalizes
 * its text on Leave, and reruns RecalculateTotals on every text change. The calculate button opens
 * a TQ dialog whose result goes into the calculated-amount box, which triggers a recalculation.
 * Clicking the bottom bar recalculates once more, saves through the HRM, checks the deductions
 * against the total and hides the form.
 */
using STUDIO32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using SWT = System.Windows.Forms.TextBox;

namespace A {
  public class SV : Form {
    /// <summary>
    /// Supplied by the caller through the constructor. It is read in FormLoad and written in
    /// NavBarClicked.
    /// </summary>
    private HRM returnData;
    private GroupBox mainGroupBox;
    private TextBox totalTextBox;
    private Label totalLabel;
    private TextBox firstAmountTextBox;
    private TextBox secondAmountTextBox;
    private Label secondAmountLabel;
    private Label firstAmountLabel;
    private TextBox thirdAmountTextBox;
    private Label thirdAmountLabel;
    private TextBox firstDeductionTextBox;
    private Label firstDeductionLabel;
    private Label secondDeductionLabel;
    private TextBox secondDeductionTextBox;
    private TextBox calculatedAmountTextBox;
    private GroupBox deductionsGroupBox;
    private FR navBar;
    private GlassButton calculateButton;
    private Label totalSignLabel;
    private Label remainingLabel;
    private TextBox remainingTextBox;
    private Label claimedLabel;
    /// <summary>
    /// Hidden in FormLoad when both flags it reads are zero. RecalculateTotals only uses the
    /// claimed value while this box is visible.
    /// </summary>
    private TextBox claimedTextBox;
    private Label appliedLabel;
    private TextBox appliedTextBox;
    private TextBox availableTextBox;
    private Label availableLabel;
    private Label firstSignLabel;
    private Label thirdSignLabel;
    private Label fourthSignLabel;
    private Label secondSignLabel;
    private GroupBox balanceGroupBox;
    private AA totalLine;
    private AA amountLine4;
    private AA amountLine3;
    private AA amountLine2;
    private AA amountLine1;
    private AA balanceLine1;
    private AA balanceLine2;
    private AA balanceLine3;
    private AA balanceLine4;
    private AA deductionLine1;
    private AA deductionLine2;
    private System.ComponentModel.Container components;
    /// <summary>
    /// InitializeComponent has to run first because it creates every control and attaches the
    /// handlers. The HRM is only read once Load fires, so storing it afterwards is enough.
    /// </summary>
    public SV(HRM returnData) {
      InitializeComponent();
      ShowInTaskbar = false;
      this.returnData = returnData;
    }
    /// <summary>
    /// Only called from FormLoad, when JRM.C equals (BLM)1. It overwrites texts set in
    /// InitializeComponent, so it must run after that method.
    /// </summary>
    private void ApplyLocalizedText() {
      deductionsGroupBox.Text = DO.M(443242);
      Text = DO.M(443323);
      firstAmountLabel.Text = DO.M(443382);
      secondAmountLabel.Text = DO.M(441845);
      thirdAmountLabel.Text = DO.M(441776);
      firstDeductionLabel.Text = DO.M(443481);
      secondDeductionLabel.Text = DO.M(443604);
      calculateButton.Text = DO.M(443663);
      totalLabel.Text = DO.M(142499);
      balanceGroupBox.Text = DO.M(443698);
      availableLabel.Text = DO.M(443862);
      appliedLabel.Text = DO.M(443923);
      claimedLabel.Text = DO.M(443972);
      remainingLabel.Text = DO.M(444027);
    }
    protected override void Dispose(bool disposing) {
      if(disposing) {
        if(components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// Layout is suspended while the controls are created, placed and nested, then resumed at the
    /// end. It attaches TextChanged, KeyPress and Leave to the claimed, deduction, amount and
    /// calculated boxes. It also attaches Click to the button, Z to the navigation bar, and the
    /// form's Load.
    /// </summary>
    private void InitializeComponent() {
      mainGroupBox = new GroupBox();
      balanceGroupBox = new GroupBox();
      availableLabel = new Label();
      availableTextBox = new TextBox();
      remainingLabel = new Label();
      appliedTextBox = new TextBox();
      remainingTextBox = new TextBox();
      appliedLabel = new Label();
      claimedLabel = new Label();
      claimedTextBox = new TextBox();
      totalSignLabel = new Label();
      calculateButton = new GlassButton();
      calculatedAmountTextBox = new TextBox();
      totalTextBox = new TextBox();
      totalLabel = new Label();
      thirdAmountTextBox = new TextBox();
      secondAmountTextBox = new TextBox();
      firstAmountTextBox = new TextBox();
      thirdAmountLabel = new Label();
      secondAmountLabel = new Label();
      firstAmountLabel = new Label();
      deductionsGroupBox = new GroupBox();
      firstDeductionLabel = new Label();
      firstDeductionTextBox = new TextBox();
      secondDeductionLabel = new Label();
      secondDeductionTextBox = new TextBox();
      firstSignLabel = new Label();
      thirdSignLabel = new Label();
      fourthSignLabel = new Label();
      secondSignLabel = new Label();
      navBar = new FR();
      deductionLine2 = new AA();
      deductionLine1 = new AA();
      amountLine1 = new AA();
      amountLine2 = new AA();
      amountLine3 = new AA();
      amountLine4 = new AA();
      balanceLine4 = new AA();
      balanceLine3 = new AA();
      balanceLine2 = new AA();
      balanceLine1 = new AA();
      totalLine = new AA();
      mainGroupBox.SuspendLayout();
      balanceGroupBox.SuspendLayout();
      deductionsGroupBox.SuspendLayout();
      SuspendLayout();
      mainGroupBox.Controls.Add(totalLine);
      mainGroupBox.Controls.Add(amountLine4);
      mainGroupBox.Controls.Add(amountLine3);
      mainGroupBox.Controls.Add(amountLine2);
      mainGroupBox.Controls.Add(amountLine1);
      mainGroupBox.Controls.Add(balanceGroupBox);
      mainGroupBox.Controls.Add(totalSignLabel);
      mainGroupBox.Controls.Add(calculateButton);
      mainGroupBox.Controls.Add(calculatedAmountTextBox);
      mainGroupBox.Controls.Add(totalTextBox);
      mainGroupBox.Controls.Add(totalLabel);
      mainGroupBox.Controls.Add(thirdAmountTextBox);
      mainGroupBox.Controls.Add(secondAmountTextBox);
      mainGroupBox.Controls.Add(firstAmountTextBox);
      mainGroupBox.Controls.Add(thirdAmountLabel);
      mainGroupBox.Controls.Add(secondAmountLabel);
      mainGroupBox.Controls.Add(firstAmountLabel);
      mainGroupBox.Controls.Add(deductionsGroupBox);
      mainGroupBox.Controls.Add(firstSignLabel);
      mainGroupBox.Controls.Add(thirdSignLabel);
      mainGroupBox.Controls.Add(fourthSignLabel);
      mainGroupBox.Controls.Add(secondSignLabel);
      mainGroupBox.ForeColor = Color.Black;
      mainGroupBox.Location = new Point(16, 8);
      mainGroupBox.Name = DO.M(324);
      mainGroupBox.Size = new Size(560, 413);
      mainGroupBox.TabIndex = 1;
      mainGroupBox.TabStop = false;
      balanceGroupBox.Controls.Add(balanceLine1);
      balanceGroupBox.Controls.Add(balanceLine2);
      balanceGroupBox.Controls.Add(balanceLine3);
      balanceGroupBox.Controls.Add(balanceLine4);
      balanceGroupBox.Controls.Add(availableLabel);
      balanceGroupBox.Controls.Add(availableTextBox);
      balanceGroupBox.Controls.Add(remainingLabel);
      balanceGroupBox.Controls.Add(appliedTextBox);
      balanceGroupBox.Controls.Add(remainingTextBox);
      balanceGroupBox.Controls.Add(appliedLabel);
      balanceGroupBox.Controls.Add(claimedLabel);
      balanceGroupBox.Controls.Add(claimedTextBox);
      balanceGroupBox.Font = new Font(DO.M(404), 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      balanceGroupBox.Location = new Point(0, 10);
      balanceGroupBox.Name = DO.M(8262);
      balanceGroupBox.Size = new Size(560, 135);
      balanceGroupBox.TabIndex = 3;
      balanceGroupBox.TabStop = false;
      balanceGroupBox.Text = DO.M(444062);
      availableLabel.Font = new Font(DO.M(404), 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      availableLabel.ForeColor = Color.Black;
      availableLabel.Location = new Point(6, 27);
      availableLabel.Name = DO.M(1419);
      availableLabel.Size = new Size(266, 23);
      availableLabel.TabIndex = 32;
      availableLabel.Text = DO.M(444181);
      availableTextBox.BackColor = SystemColors.Window;
      availableTextBox.BorderStyle = BorderStyle.FixedSingle;
      availableTextBox.Location = new Point(289, 27);
      availableTextBox.Name = DO.M(444220);
      availableTextBox.ReadOnly = true;
      availableTextBox.Size = new Size(120, 21);
      availableTextBox.TabIndex = 33;
      availableTextBox.Text = DO.M(300);
      availableTextBox.TextAlign = HorizontalAlignment.Right;
      remainingLabel.Font = new Font(DO.M(404), 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      remainingLabel.ForeColor = Color.Black;
      remainingLabel.Location = new Point(3, 105);
      remainingLabel.Name = DO.M(1334);
      remainingLabel.Size = new Size(266, 23);
      remainingLabel.TabIndex = 38;
      remainingLabel.Text = DO.M(444243);
      appliedTextBox.BackColor = SystemColors.Window;
      appliedTextBox.BorderStyle = BorderStyle.FixedSingle;
      appliedTextBox.Location = new Point(289, 82);
      appliedTextBox.Name = DO.M(444272);
      appliedTextBox.ReadOnly = true;
      appliedTextBox.Size = new Size(120, 21);
      appliedTextBox.TabIndex = 34;
      appliedTextBox.Text = DO.M(300);
      appliedTextBox.TextAlign = HorizontalAlignment.Right;
      remainingTextBox.BackColor = SystemColors.Window;
      remainingTextBox.BorderStyle = BorderStyle.FixedSingle;
      remainingTextBox.Location = new Point(414, 105);
      remainingTextBox.Name = DO.M(444299);
      remainingTextBox.ReadOnly = true;
      remainingTextBox.Size = new Size(120, 21);
      remainingTextBox.TabIndex = 37;
      remainingTextBox.Text = DO.M(300);
      remainingTextBox.TextAlign = HorizontalAlignment.Right;
      appliedLabel.Font = new Font(DO.M(404), 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      appliedLabel.ForeColor = Color.Black;
      appliedLabel.Location = new Point(6, 82);
      appliedLabel.Name = DO.M(1360);
      appliedLabel.Size = new Size(251, 23);
      appliedLabel.TabIndex = 35;
      appliedLabel.Text = DO.M(444324);
      claimedLabel.Font = new Font(DO.M(404), 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      claimedLabel.ForeColor = Color.Black;
      claimedLabel.Location = new Point(6, 56);
      claimedLabel.Name = DO.M(1347);
      claimedLabel.Size = new Size(237, 23);
      claimedLabel.TabIndex = 36;
      claimedLabel.Text = DO.M(444351);
      claimedTextBox.BackColor = Color.FromArgb(255, 247, 135);
      claimedTextBox.BorderStyle = BorderStyle.FixedSingle;
      claimedTextBox.Location = new Point(289, 56);
      claimedTextBox.Name = DO.M(444386);
      claimedTextBox.Size = new Size(120, 21);
      claimedTextBox.TabIndex = 12;
      claimedTextBox.Text = DO.M(300);
      claimedTextBox.TextAlign = HorizontalAlignment.Right;
      claimedTextBox.TextChanged += new EventHandler(RecalculateTotals);
      claimedTextBox.KeyPress += new KeyPressEventHandler(AmountKeyPress);
      claimedTextBox.Leave += new EventHandler(AmountLeave);
      totalSignLabel.Font = new Font(DO.M(404), 15.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      totalSignLabel.ForeColor = Color.Black;
      totalSignLabel.ImageAlign = ContentAlignment.TopCenter;
      totalSignLabel.Location = new Point(390, 380);
      totalSignLabel.Name = DO.M(309606);
      totalSignLabel.Size = new Size(18, 26);
      totalSignLabel.TabIndex = 46;
      totalSignLabel.Text = DO.M(310672);
      calculateButton.BackColor = Color.Gray;
      calculateButton.Font = new Font(DO.M(404), 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      calculateButton.ForeColor = Color.Black;
      calculateButton.GlowColor = Color.Red;
      calculateButton.Location = new Point(9, 241);
      calculateButton.Name = DO.M(444413);
      calculateButton.Size = new Size(189, 24);
      calculateButton.TabIndex = 31;
      calculateButton.Text = DO.M(444446);
      calculateButton.Click += new EventHandler(CalculateButtonClick);
      calculatedAmountTextBox.BackColor = SystemColors.Window;
      calculatedAmountTextBox.BorderStyle = BorderStyle.FixedSingle;
      calculatedAmountTextBox.Location = new Point(414, 247);
      calculatedAmountTextBox.Name = DO.M(440682);
      calculatedAmountTextBox.ReadOnly = true;
      calculatedAmountTextBox.Size = new Size(120, 20);
      calculatedAmountTextBox.TabIndex = 13;
      calculatedAmountTextBox.Text = DO.M(300);
      calculatedAmountTextBox.TextAlign = HorizontalAlignment.Right;
      calculatedAmountTextBox.TextChanged += new EventHandler(RecalculateTotals);
      calculatedAmountTextBox.KeyPress += new KeyPressEventHandler(AmountKeyPress);
      calculatedAmountTextBox.Leave += new EventHandler(AmountLeave);
      totalTextBox.BackColor = SystemColors.Window;
      totalTextBox.BorderStyle = BorderStyle.FixedSingle;
      totalTextBox.Location = new Point(414, 383);
      totalTextBox.Name = DO.M(440762);
      totalTextBox.ReadOnly = true;
      totalTextBox.Size = new Size(120, 20);
      totalTextBox.TabIndex = 7;
      totalTextBox.Text = DO.M(300);
      totalTextBox.TextAlign = HorizontalAlignment.Right;
      totalLabel.Font = new Font(DO.M(404), 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      totalLabel.ForeColor = Color.Black;
      totalLabel.Location = new Point(6, 383);
      totalLabel.Name = DO.M(315652);
      totalLabel.Size = new Size(288, 23);
      totalLabel.TabIndex = 6;
      totalLabel.Text = DO.M(142499);
      thirdAmountTextBox.BackColor = SystemColors.Window;
      thirdAmountTextBox.BorderStyle = BorderStyle.FixedSingle;
      thirdAmountTextBox.Location = new Point(414, 215);
      thirdAmountTextBox.Name = DO.M(442934);
      thirdAmountTextBox.ReadOnly = true;
      thirdAmountTextBox.Size = new Size(120, 20);
      thirdAmountTextBox.TabIndex = 5;
      thirdAmountTextBox.Text = DO.M(300);
      thirdAmountTextBox.TextAlign = HorizontalAlignment.Right;
      thirdAmountTextBox.TextChanged += new EventHandler(RecalculateTotals);
      thirdAmountTextBox.KeyPress += new KeyPressEventHandler(AmountKeyPress);
      thirdAmountTextBox.Leave += new EventHandler(AmountLeave);
      secondAmountTextBox.BackColor = SystemColors.Window;
      secondAmountTextBox.BorderStyle = BorderStyle.FixedSingle;
      secondAmountTextBox.Location = new Point(414, 183);
      secondAmountTextBox.Name = DO.M(444477);
      secondAmountTextBox.ReadOnly = true;
      secondAmountTextBox.Size = new Size(120, 20);
      secondAmountTextBox.TabIndex = 4;
      secondAmountTextBox.Text = DO.M(300);
      secondAmountTextBox.TextAlign = HorizontalAlignment.Right;
      secondAmountTextBox.TextChanged += new EventHandler(RecalculateTotals);
      secondAmountTextBox.KeyPress += new KeyPressEventHandler(AmountKeyPress);
      secondAmountTextBox.Leave += new EventHandler(AmountLeave);
      firstAmountTextBox.BackColor = SystemColors.Window;
      firstAmountTextBox.BorderStyle = BorderStyle.FixedSingle;
      firstAmountTextBox.Location = new Point(414, 151);
      firstAmountTextBox.Name = DO.M(441088);
      firstAmountTextBox.ReadOnly = true;
      firstAmountTextBox.Size = new Size(120, 20);
      firstAmountTextBox.TabIndex = 3;
      firstAmountTextBox.Text = DO.M(300);
      firstAmountTextBox.TextAlign = HorizontalAlignment.Right;
      firstAmountTextBox.TextChanged += new EventHandler(RecalculateTotals);
      firstAmountTextBox.KeyPress += new KeyPressEventHandler(AmountKeyPress);
      firstAmountTextBox.Leave += new EventHandler(AmountLeave);
      thirdAmountLabel.Font = new Font(DO.M(404), 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      thirdAmountLabel.ForeColor = Color.Black;
      thirdAmountLabel.Location = new Point(6, 215);
      thirdAmountLabel.Name = DO.M(442972);
      thirdAmountLabel.Size = new Size(288, 23);
      thirdAmountLabel.TabIndex = 2;
      thirdAmountLabel.Text = DO.M(442983);
      secondAmountLabel.Font = new Font(DO.M(404), 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      secondAmountLabel.ForeColor = Color.Black;
      secondAmountLabel.Location = new Point(6, 183);
      secondAmountLabel.Name = DO.M(444496);
      secondAmountLabel.Size = new Size(288, 23);
      secondAmountLabel.TabIndex = 1;
      secondAmountLabel.Text = DO.M(442880);
      firstAmountLabel.Font = new Font(DO.M(404), 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      firstAmountLabel.ForeColor = Color.Black;
      firstAmountLabel.Location = new Point(6, 151);
      firstAmountLabel.Name = DO.M(440995);
      firstAmountLabel.Size = new Size(288, 23);
      firstAmountLabel.TabIndex = 0;
      firstAmountLabel.Text = DO.M(444511);
      deductionsGroupBox.Controls.Add(deductionLine1);
      deductionsGroupBox.Controls.Add(deductionLine2);
      deductionsGroupBox.Controls.Add(firstDeductionLabel);
      deductionsGroupBox.Controls.Add(firstDeductionTextBox);
      deductionsGroupBox.Controls.Add(secondDeductionLabel);
      deductionsGroupBox.Controls.Add(secondDeductionTextBox);
      deductionsGroupBox.Font = new Font(DO.M(404), 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      deductionsGroupBox.Location = new Point(6, 271);
      deductionsGroupBox.Name = DO.M(444590);
      deductionsGroupBox.Size = new Size(440, 100);
      deductionsGroupBox.TabIndex = 3;
      deductionsGroupBox.TabStop = false;
      deductionsGroupBox.Text = DO.M(444615);
      firstDeductionLabel.Font = new Font(DO.M(404), 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      firstDeductionLabel.ForeColor = Color.Black;
      firstDeductionLabel.Location = new Point(8, 24);
      firstDeductionLabel.Name = DO.M(444680);
      firstDeductionLabel.Size = new Size(288, 32);
      firstDeductionLabel.TabIndex = 9;
      firstDeductionLabel.Text = DO.M(444697);
      firstDeductionTextBox.BackColor = Color.FromArgb(255, 247, 135);
      firstDeductionTextBox.BorderStyle = BorderStyle.FixedSingle;
      firstDeductionTextBox.Location = new Point(312, 34);
      firstDeductionTextBox.Name = DO.M(444794);
      firstDeductionTextBox.Size = new Size(120, 22);
      firstDeductionTextBox.TabIndex = 8;
      firstDeductionTextBox.Text = DO.M(300);
      firstDeductionTextBox.TextAlign = HorizontalAlignment.Right;
      firstDeductionTextBox.TextChanged += new EventHandler(RecalculateTotals);
      firstDeductionTextBox.KeyPress += new KeyPressEventHandler(AmountKeyPress);
      firstDeductionTextBox.Leave += new EventHandler(AmountLeave);
      secondDeductionLabel.Font = new Font(DO.M(404), 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      secondDeductionLabel.ForeColor = Color.Black;
      secondDeductionLabel.Location = new Point(8, 64);
      secondDeductionLabel.Name = DO.M(444819);
      secondDeductionLabel.Size = new Size(280, 23);
      secondDeductionLabel.TabIndex = 10;
      secondDeductionLabel.Text = DO.M(258124);
      secondDeductionTextBox.BackColor = Color.FromArgb(255, 247, 135);
      secondDeductionTextBox.BorderStyle = BorderStyle.FixedSingle;
      secondDeductionTextBox.Location = new Point(312, 64);
      secondDeductionTextBox.Name = DO.M(444838);
      secondDeductionTextBox.Size = new Size(120, 22);
      secondDeductionTextBox.TabIndex = 11;
      secondDeductionTextBox.Text = DO.M(300);
      secondDeductionTextBox.TextAlign = HorizontalAlignment.Right;
      secondDeductionTextBox.TextChanged += new EventHandler(RecalculateTotals);
      secondDeductionTextBox.KeyPress += new KeyPressEventHandler(AmountKeyPress);
      secondDeductionTextBox.Leave += new EventHandler(AmountLeave);
      firstSignLabel.Font = new Font(DO.M(404), 15.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      firstSignLabel.ForeColor = Color.Black;
      firstSignLabel.ImageAlign = ContentAlignment.TopCenter;
      firstSignLabel.Location = new Point(390, 145);
      firstSignLabel.Name = DO.M(937);
      firstSignLabel.Size = new Size(25, 29);
      firstSignLabel.TabIndex = 42;
      firstSignLabel.Text = DO.M(120554);
      thirdSignLabel.Font = new Font(DO.M(404), 15.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      thirdSignLabel.ForeColor = Color.Black;
      thirdSignLabel.ImageAlign = ContentAlignment.TopCenter;
      thirdSignLabel.Location = new Point(390, 209);
      thirdSignLabel.Name = DO.M(1033);
      thirdSignLabel.Size = new Size(25, 29);
      thirdSignLabel.TabIndex = 44;
      thirdSignLabel.Text = DO.M(120554);
      fourthSignLabel.Font = new Font(DO.M(404), 15.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      fourthSignLabel.ForeColor = Color.Black;
      fourthSignLabel.ImageAlign = ContentAlignment.TopCenter;
      fourthSignLabel.Location = new Point(390, 243);
      fourthSignLabel.Name = DO.M(1059);
      fourthSignLabel.Size = new Size(25, 29);
      fourthSignLabel.TabIndex = 45;
      fourthSignLabel.Text = DO.M(120554);
      secondSignLabel.Font = new Font(DO.M(404), 15.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      secondSignLabel.ForeColor = Color.Black;
      secondSignLabel.ImageAlign = ContentAlignment.TopCenter;
      secondSignLabel.Location = new Point(390, 177);
      secondSignLabel.Name = DO.M(1005);
      secondSignLabel.Size = new Size(25, 29);
      secondSignLabel.TabIndex = 43;
      secondSignLabel.Text = DO.M(120554);
      navBar.BackColor = Color.DeepSkyBlue;
      navBar.BorderStyle = BorderStyle.FixedSingle;
      navBar.Dock = DockStyle.Bottom;
      navBar.Location = new Point(0, 433);
      navBar.Name = DO.M(3058);
      navBar.Size = new Size(589, 46);
      navBar.TabIndex = 2;
      navBar.Z += new EventHandler(NavBarClicked);
      deductionLine2.S = Color.Black;
      deductionLine2.Location = new Point(11, 85);
      deductionLine2.Name = DO.M(433488);
      deductionLine2.Size = new Size(289, 1);
      deductionLine2.TabIndex = 42;
      deductionLine2.Text = DO.M(433488);
      deductionLine1.S = Color.Black;
      deductionLine1.Location = new Point(11, 55);
      deductionLine1.Name = DO.M(433612);
      deductionLine1.Size = new Size(289, 1);
      deductionLine1.TabIndex = 43;
      deductionLine1.Text = DO.M(433612);
      amountLine1.S = Color.Black;
      amountLine1.Location = new Point(6, 170);
      amountLine1.Name = DO.M(433581);
      amountLine1.Size = new Size(401, 1);
      amountLine1.TabIndex = 47;
      amountLine1.Text = DO.M(433581);
      amountLine2.S = Color.Black;
      amountLine2.Location = new Point(6, 202);
      amountLine2.Name = DO.M(434344);
      amountLine2.Size = new Size(401, 1);
      amountLine2.TabIndex = 48;
      amountLine2.Text = DO.M(434344);
      amountLine3.S = Color.Black;
      amountLine3.Location = new Point(6, 234);
      amountLine3.Name = DO.M(433798);
      amountLine3.Size = new Size(401, 1);
      amountLine3.TabIndex = 49;
      amountLine3.Text = DO.M(433798);
      amountLine4.S = Color.Black;
      amountLine4.Location = new Point(6, 266);
      amountLine4.Name = DO.M(433767);
      amountLine4.Size = new Size(401, 1);
      amountLine4.TabIndex = 50;
      amountLine4.Text = DO.M(433767);
      balanceLine4.S = Color.Black;
      balanceLine4.Location = new Point(6, 124);
      balanceLine4.Name = DO.M(433736);
      balanceLine4.Size = new Size(401, 1);
      balanceLine4.TabIndex = 48;
      balanceLine4.Text = DO.M(433736);
      balanceLine3.S = Color.Black;
      balanceLine3.Location = new Point(6, 101);
      balanceLine3.Name = DO.M(433550);
      balanceLine3.Size = new Size(271, 1);
      balanceLine3.TabIndex = 49;
      balanceLine3.Text = DO.M(433550);
      balanceLine2.S = Color.Black;
      balanceLine2.Location = new Point(6, 75);
      balanceLine2.Name = DO.M(433519);
      balanceLine2.Size = new Size(271, 1);
      balanceLine2.TabIndex = 50;
      balanceLine2.Text = DO.M(433519);
      balanceLine1.S = Color.Black;
      balanceLine1.Location = new Point(6, 46);
      balanceLine1.Name = DO.M(433455);
      balanceLine1.Size = new Size(271, 1);
      balanceLine1.TabIndex = 51;
      balanceLine1.Text = DO.M(433455);
      totalLine.S = Color.Black;
      totalLine.Location = new Point(6, 402);
      totalLine.Name = DO.M(433422);
      totalLine.Size = new Size(401, 1);
      totalLine.TabIndex = 51;
      totalLine.Text = DO.M(433422);
      AutoScaleBaseSize = new Size(5, 13);
      BackColor = SystemColors.Control;
      ClientSize = new Size(589, 479);
      Controls.Add(navBar);
      Controls.Add(mainGroupBox);
      FormBorderStyle = FormBorderStyle.SizableToolWindow;
      Name = DO.M(217996);
      ShowInTaskbar = false;
      Text = DO.M(444865);
      Load += new EventHandler(FormLoad);
      mainGroupBox.ResumeLayout(false);
      mainGroupBox.PerformLayout();
      balanceGroupBox.ResumeLayout(false);
      balanceGroupBox.PerformLayout();
      deductionsGroupBox.ResumeLayout(false);
      deductionsGroupBox.PerformLayout();
      ResumeLayout(false);
    }
    /// <summary>
    /// For example, available 100 and claimed 30 give applied 70 and remaining 30. Amounts 10, 20
    /// and 0 plus a calculated 5 then give a total of 65. Deductions never enter the total. Any
    /// parse failure is swallowed, leaving the boxes partly updated.
    /// </summary>
    private void RecalculateTotals(object sender, EventArgs e) {
      double amount = 0;
      double applied = 0;
      double claimed = 0;
      try {
        if(availableTextBox.Text.Length != 0) {
          amount = SG.W(availableTextBox.Text);
        }
        if(appliedTextBox.Text.Length != 0) {
          applied = SG.W(appliedTextBox.Text);
        }
        // When claimed is hidden, applied keeps the value already shown in appliedTextBox.
        if(claimedTextBox.Visible) {
          if(claimedTextBox.Text.Length != 0) {
            claimed = SG.W(claimedTextBox.Text);
          }
          applied = amount - claimed;
          if(applied < 0) {
            applied = 0;
          }
          // appliedTextBox has no TextChanged handler, so this write does not re-enter the method.
          this.appliedTextBox.Text = SG.N(applied);
        }
        amount -= applied;
        if(amount < 0) {
          amount = 0;
        }
        // Only the remaining balance carries into the total. applied is reset here and reused
        // below to hold the calculated amount.
        applied = 0;
        remainingTextBox.Text = SG.N(amount);
        if(firstAmountTextBox.Text.Length != 0) {
          amount += SG.W(firstAmountTextBox.Text);
        }
        if(secondAmountTextBox.Text.Length != 0) {
          amount += SG.W(secondAmountTextBox.Text);
        }
        if(thirdAmountTextBox.Text.Length != 0) {
          amount += SG.W(thirdAmountTextBox.Text);
        }
        if(calculatedAmountTextBox.Text.Length != 0) {
          applied = SG.W(calculatedAmountTextBox.Text);
          amount += applied;
        }
        totalTextBox.Text = amount.ToString();
        // Same suffix normalization that AmountLeave applies to the input boxes.
        if(totalTextBox.Text.IndexOf(DO.M(14832)) == -1) {
          totalTextBox.Text += DO.M(215003);
        }
      } catch(Exception) {
      }
    }
    /// <summary>
    /// The three amounts are written between NP(true) and WP() and are skipped when empty. The
    /// claimed value and both deductions are written afterwards as zero when empty.
    /// </summary>
    private void NavBarClicked(object sender, EventArgs e) {
      double amount = 0;
      try {
        RecalculateTotals(sender, e);
        amount = 0;
        this.returnData.NP(true);
        if(firstAmountTextBox.Text.Length != 0) {
          amount = SG.W(firstAmountTextBox.Text);
          this.returnData.HP(DO.M(258086), DO.M(441391), 0, amount);
        }
        if(secondAmountTextBox.Text.Length != 0) {
          amount = SG.W(secondAmountTextBox.Text);
          this.returnData.HP(DO.M(258086), DO.M(441404), 0, amount);
        }
        if(thirdAmountTextBox.Text.Length != 0) {
          amount = SG.W(thirdAmountTextBox.Text);
          this.returnData.HP(DO.M(258086), DO.M(441417), 0, amount);
        }
        this.returnData.WP();
        amount = 0;
        if(claimedTextBox.Text.Length != 0) {
          amount = SG.W(claimedTextBox.Text);
        }
        this.returnData.HP(DO.M(258086), DO.M(444918), 0, amount);
        amount = 0;
        if(firstDeductionTextBox.Text.Length != 0) {
          amount = SG.W(firstDeductionTextBox.Text);
        }
        this.returnData.HP(DO.M(258086), DO.M(258539), 0, amount);
        amount = 0;
        if(secondDeductionTextBox.Text.Length != 0) {
          amount = SG.W(secondDeductionTextBox.Text);
        }
        this.returnData.HP(DO.M(258086), DO.M(258113), 0, amount);
        if(totalTextBox.Text.Length != 0) {
          amount = SG.W(totalTextBox.Text);
          this.returnData.HP(DO.M(26274), DO.M(155783), 0, amount);
        }
        // amount holds the parsed total here when the total box is non-empty.
        double deductions = 0;
        if(firstDeductionTextBox.Text.Length != 0) {
          deductions += SG.W(firstDeductionTextBox.Text);
        }
        if(secondDeductionTextBox.Text.Length != 0) {
          deductions += SG.W(secondDeductionTextBox.Text);
        }
        // If the deductions are too large, a message is shown and the method returns before Hide,
        // so the form stays open for correction.
        if(deductions != 0 && deductions > amount) {
          MessageBox.Show(this, OBY.Q((DBY)59, Convert.ToString(amount)), DO.M(15070) + HRM.A, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          // The first deduction box gets focus when its text equals the string the boxes are
          // initialized with. Otherwise the second deduction box gets focus.
          if(firstDeductionTextBox.Text.Length != 0 && firstDeductionTextBox.Text.Equals(DO.M(300))) {
            firstDeductionTextBox.Focus();
            firstDeductionTextBox.SelectAll();
          } else {
            secondDeductionTextBox.Focus();
            secondDeductionTextBox.SelectAll();
          }
          return;
        }
      } catch(Exception) {
        // After any exception WP() is still called, and execution falls through to Hide.
        this.returnData.WP();
      }
      // Hide rather than Close keeps the form and its values alive.
      base.Hide();
    }
    /// <summary>
    /// SG.C decides from the current text and the typed character. Setting Handled to true drops
    /// the character.
    /// </summary>
    private void AmountKeyPress(object sender, KeyPressEventArgs e) {
      SWT textBox = sender as SWT;
      if(textBox == null) {
        return;
      }
      if(SG.C(textBox.Text, e.KeyChar)) {
        e.Handled = false;
        return;
      }
      e.Handled = true;
    }
    /// <summary>
    /// An empty box gets the initial string, and a suffix is appended when a marker is absent. Any
    /// change fires TextChanged and so RecalculateTotals.
    /// </summary>
    private void AmountLeave(object sender, EventArgs e) {
      SWT textBox = sender as SWT;
      if(textBox == null) {
        return;
      }
      if(textBox.Text.Length == 0) {
        textBox.Text += DO.M(300);
      }
      if(textBox.Text.IndexOf(DO.M(14832)) == -1) {
        if(textBox.Text.Length != 0) {
          textBox.Text += DO.M(215003);
        }
      }
    }
    private void FormLoad(object sender, EventArgs e) {
      if(JRM.C == (BLM)1) {
        ApplyLocalizedText();
      }
      SG.V(calculateButton);
      // Both flags must be zero for the claimed row to be hidden.
      int firstFlag = this.returnData.NA(DO.M(121064), DO.M(444931));
      int secondFlag = this.returnData.NA(DO.M(121064), DO.M(269589));
      if(firstFlag == 0 && secondFlag == 0) {
        claimedTextBox.Text = "";
        claimedTextBox.Visible = false;
        claimedLabel.Visible = false;
      }
      // The second key here is the same one read into remainingTextBox below.
      firstAmountTextBox.Text = SG.N(this.returnData.WA(DO.M(258086), DO.M(441391)) - this.returnData.WA(DO.M(258086), DO.M(444946)));
      secondAmountTextBox.Text = this.returnData.HA(DO.M(258086), DO.M(441404)).ToString();
      thirdAmountTextBox.Text = this.returnData.HA(DO.M(258086), DO.M(441417)).ToString();
      firstDeductionTextBox.Text = this.returnData.HA(DO.M(258086), DO.M(258539)).ToString();
      secondDeductionTextBox.Text = this.returnData.HA(DO.M(258086), DO.M(258113)).ToString();
      calculatedAmountTextBox.Text = this.returnData.HA(DO.M(258086), DO.M(441430)).ToString();
      // Available and applied are filled before claimed. That way, the recalculation fired by the
      // claimed assignment sees both values.
      availableTextBox.Text = this.returnData.HA(DO.M(258086), DO.M(444959)).ToString();
      appliedTextBox.Text = this.returnData.HA(DO.M(258086), DO.M(444968)).ToString();
      claimedTextBox.Text = this.returnData.HA(DO.M(258086), DO.M(444918)).ToString();
      remainingTextBox.Text = this.returnData.HA(DO.M(258086), DO.M(444946)).ToString();
    }
    private void CalculateButtonClick(object sender, EventArgs e) {
      // Seeds the dialog's K with the button caption, minus a fixed substring. On OK, the result
      // written into calculatedAmountTextBox fires RecalculateTotals.
      TQ calculator = new TQ(DO.M(444981));
      calculator.K = calculateButton.Text.Replace(DO.M(22616), "");
      if(calculator.ShowDialog(this) == DialogResult.OK) {
        calculatedAmountTextBox.Text = SG.N(calculator.S);
      }
    }
  }
}
