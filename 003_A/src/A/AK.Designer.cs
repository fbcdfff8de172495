using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
	public class AK : Form
	{
		private HRM taxReturn;

		private ZP worksheet;

		private TabControl tabControl;

		private TabPage federalTabPage;

		private TabPage provincialTabPage;

		private Label federalLine1Label;

		private PictureBox federalLine1Rule;

		private PictureBox federalLine2Rule;

		private PictureBox federalLine3Rule;

		private PictureBox federalLine4Rule;

		private PictureBox federalLine5Rule;

		private PictureBox federalLine6Rule;

		private PictureBox federalLine7Rule;

		private Label federalLine2Label;

		private Label federalLine3Label;

		private Label federalLine4Label;

		private Label federalLine5Label;

		private Label federalLine6Label;

		private Label federalLine7Label;

		private Label federalLine1Number;

		private Label federalLine2Number;

		private Label federalLine3Number;

		private Label federalLine4Number;

		private Label federalLine5Number;

		private Label federalLine6Number;

		private Label federalLine7Number;

		private Label provincialLine7Number;

		private Label provincialLine6Number;

		private Label provincialLine5Number;

		private Label provincialLine4Number;

		private Label provincialLine3Number;

		private Label provincialLine2Number;

		private Label provincialLine1Number;

		private Label provincialLine7Label;

		private Label provincialLine6Label;

		private Label provincialLine5Label;

		private PictureBox provincialLine7Rule;

		private PictureBox provincialLine6Rule;

		private PictureBox provincialLine5Rule;

		private PictureBox provincialLine4Rule;

		private PictureBox provincialLine3Rule;

		private PictureBox provincialLine2Rule;

		private PictureBox provincialLine1Rule;

		private Label provincialLine1Label;

		private Label provincialLine2Label;

		private Label provincialLine3Label;

		private Label provincialLine4Label;

		private TextBox provincialRemainingTextBox;

		private TextBox provincialUsedTextBox;

		private TextBox provincialTotalTextBox;

		private TextBox provincialAdditionTextBox;

		private TextBox provincialSubtotalTextBox;

		private TextBox provincialAdjustmentTextBox;

		private TextBox provincialPriorAmountTextBox;

		private TextBox federalRemainingTextBox;

		private TextBox federalUsedTextBox;

		private TextBox federalTotalTextBox;

		private TextBox federalAdditionTextBox;

		private TextBox federalSubtotalTextBox;

		private TextBox federalAdjustmentTextBox;

		private TextBox federalPriorAmountTextBox;

		private Label provincialLine2Sign;

		private Label provincialLine4Sign;

		private Label provincialLine6Sign;

		private Label provincialLine7Sign;

		private Label provincialLine5Sign;

		private Label provincialLine3Sign;

		private Label federalLine2Sign;

		private Label federalLine4Sign;

		private Label federalLine3Sign;

		private Label federalLine5Sign;

		private Label federalLine7Sign;

		private Label federalLine6Sign;

		private GroupBox federalGroupBox;

		private GroupBox provincialGroupBox;

		private PictureBox federalCarryForwardRule;

		private Label federalCarryForwardLabel;

		private TextBox federalCarryForwardTextBox;

		private PictureBox provincialCarryForwardRule;

		private Label provincialCarryForwardLabel;

		private TextBox provincialCarryForwardTextBox;

		private FR buttonPanel;

		private CheckBox federalAdjustmentOverrideCheckBox;

		private CheckBox federalAdditionOverrideCheckBox;

		private CheckBox provincialAdditionOverrideCheckBox;

		private CheckBox provincialAdjustmentOverrideCheckBox;

		private Container components;

		public AK(HRM taxReturn, ZP worksheet, bool allowAdjustmentEdit)
		{
			this.taxReturn = taxReturn;
			this.worksheet = worksheet.R();
			InitializeComponent();
			ShowInTaskbar = false;
			LoadValues();
			if (!allowAdjustmentEdit)
			{
				federalAdjustmentTextBox.ReadOnly = true;
				provincialAdjustmentTextBox.ReadOnly = true;
				federalAdjustmentOverrideCheckBox.Enabled = false;
				provincialAdjustmentOverrideCheckBox.Enabled = false;
			}
		}

		private void LocalizeText()
		{
			Text = DO.M(307094);
			federalLine7Label.Text = DO.M(307232);
			federalLine6Label.Text = (provincialLine6Label.Text = DO.M(307335));
			federalLine5Label.Text = (provincialLine5Label.Text = DO.M(307477));
			federalLine1Label.Text = (provincialLine1Label.Text = DO.M(307518));
			federalLine2Label.Text = DO.M(307549) + HRM.A + DO.M(307670);
			federalLine3Label.Text = (provincialLine3Label.Text = DO.M(307872));
			federalLine4Label.Text = DO.M(307915);
			provincialLine7Label.Text = DO.M(308099);
			provincialLine2Label.Text = DO.M(307549) + HRM.A + DO.M(308503);
			provincialLine4Label.Text = DO.M(308805);
			provincialCarryForwardLabel.Text = (federalCarryForwardLabel.Text = DO.M(309013));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			tabControl = new TabControl();
			federalTabPage = new TabPage();
			federalGroupBox = new GroupBox();
			federalCarryForwardTextBox = new TextBox();
			federalCarryForwardLabel = new Label();
			federalCarryForwardRule = new PictureBox();
			federalLine7Number = new Label();
			federalLine6Number = new Label();
			federalLine5Number = new Label();
			federalLine4Number = new Label();
			federalLine3Number = new Label();
			federalLine2Number = new Label();
			federalLine1Number = new Label();
			federalLine7Label = new Label();
			federalLine6Label = new Label();
			federalLine5Label = new Label();
			federalLine7Rule = new PictureBox();
			federalLine6Rule = new PictureBox();
			federalLine5Rule = new PictureBox();
			federalLine4Rule = new PictureBox();
			federalLine3Rule = new PictureBox();
			federalLine2Rule = new PictureBox();
			federalLine1Rule = new PictureBox();
			federalRemainingTextBox = new TextBox();
			federalUsedTextBox = new TextBox();
			federalTotalTextBox = new TextBox();
			federalAdditionTextBox = new TextBox();
			federalSubtotalTextBox = new TextBox();
			federalAdjustmentTextBox = new TextBox();
			federalLine1Label = new Label();
			federalPriorAmountTextBox = new TextBox();
			federalLine2Label = new Label();
			federalLine3Label = new Label();
			federalLine4Label = new Label();
			federalLine2Sign = new Label();
			federalLine4Sign = new Label();
			federalLine3Sign = new Label();
			federalLine7Sign = new Label();
			federalLine5Sign = new Label();
			federalLine6Sign = new Label();
			federalAdjustmentOverrideCheckBox = new CheckBox();
			federalAdditionOverrideCheckBox = new CheckBox();
			provincialTabPage = new TabPage();
			provincialGroupBox = new GroupBox();
			provincialCarryForwardTextBox = new TextBox();
			provincialCarryForwardLabel = new Label();
			provincialCarryForwardRule = new PictureBox();
			provincialLine7Number = new Label();
			provincialLine6Number = new Label();
			provincialLine5Number = new Label();
			provincialLine4Number = new Label();
			provincialLine3Number = new Label();
			provincialLine2Number = new Label();
			provincialLine1Number = new Label();
			provincialLine7Label = new Label();
			provincialLine5Label = new Label();
			provincialLine7Rule = new PictureBox();
			provincialLine6Rule = new PictureBox();
			provincialLine5Rule = new PictureBox();
			provincialLine4Rule = new PictureBox();
			provincialLine3Rule = new PictureBox();
			provincialLine2Rule = new PictureBox();
			provincialLine1Rule = new PictureBox();
			provincialRemainingTextBox = new TextBox();
			provincialUsedTextBox = new TextBox();
			provincialTotalTextBox = new TextBox();
			provincialAdditionTextBox = new TextBox();
			provincialSubtotalTextBox = new TextBox();
			provincialAdjustmentTextBox = new TextBox();
			provincialLine1Label = new Label();
			provincialPriorAmountTextBox = new TextBox();
			provincialLine2Label = new Label();
			provincialLine3Label = new Label();
			provincialLine4Label = new Label();
			provincialLine6Label = new Label();
			provincialLine2Sign = new Label();
			provincialLine6Sign = new Label();
			provincialLine4Sign = new Label();
			provincialLine7Sign = new Label();
			provincialLine3Sign = new Label();
			provincialLine5Sign = new Label();
			provincialAdjustmentOverrideCheckBox = new CheckBox();
			provincialAdditionOverrideCheckBox = new CheckBox();
			buttonPanel = new FR();
			tabControl.SuspendLayout();
			federalTabPage.SuspendLayout();
			federalGroupBox.SuspendLayout();
			((ISupportInitialize)federalCarryForwardRule).BeginInit();
			((ISupportInitialize)federalLine7Rule).BeginInit();
			((ISupportInitialize)federalLine6Rule).BeginInit();
			((ISupportInitialize)federalLine5Rule).BeginInit();
			((ISupportInitialize)federalLine4Rule).BeginInit();
			((ISupportInitialize)federalLine3Rule).BeginInit();
			((ISupportInitialize)federalLine2Rule).BeginInit();
			((ISupportInitialize)federalLine1Rule).BeginInit();
			provincialTabPage.SuspendLayout();
			provincialGroupBox.SuspendLayout();
			((ISupportInitialize)provincialCarryForwardRule).BeginInit();
			((ISupportInitialize)provincialLine7Rule).BeginInit();
			((ISupportInitialize)provincialLine6Rule).BeginInit();
			((ISupportInitialize)provincialLine5Rule).BeginInit();
			((ISupportInitialize)provincialLine4Rule).BeginInit();
			((ISupportInitialize)provincialLine3Rule).BeginInit();
			((ISupportInitialize)provincialLine2Rule).BeginInit();
			((ISupportInitialize)provincialLine1Rule).BeginInit();
			SuspendLayout();
			tabControl.Alignment = TabAlignment.Bottom;
			tabControl.Anchor = AnchorStyles.Bottom;
			tabControl.Controls.Add(federalTabPage);
			tabControl.Controls.Add(provincialTabPage);
			tabControl.Font = new Font(DO.M(404), 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			tabControl.Location = new Point(0, 0);
			tabControl.Name = DO.M(32390);
			tabControl.SelectedIndex = 0;
			tabControl.Size = new Size(666, 528);
			tabControl.TabIndex = 3;
			federalTabPage.Controls.Add(federalGroupBox);
			federalTabPage.Location = new Point(4, 4);
			federalTabPage.Name = DO.M(309267);
			federalTabPage.Size = new Size(658, 500);
			federalTabPage.TabIndex = 0;
			federalTabPage.Text = DO.M(309290);
			federalGroupBox.Controls.Add(federalCarryForwardTextBox);
			federalGroupBox.Controls.Add(federalCarryForwardLabel);
			federalGroupBox.Controls.Add(federalCarryForwardRule);
			federalGroupBox.Controls.Add(federalLine7Number);
			federalGroupBox.Controls.Add(federalLine6Number);
			federalGroupBox.Controls.Add(federalLine5Number);
			federalGroupBox.Controls.Add(federalLine4Number);
			federalGroupBox.Controls.Add(federalLine3Number);
			federalGroupBox.Controls.Add(federalLine2Number);
			federalGroupBox.Controls.Add(federalLine1Number);
			federalGroupBox.Controls.Add(federalLine7Label);
			federalGroupBox.Controls.Add(federalLine6Label);
			federalGroupBox.Controls.Add(federalLine5Label);
			federalGroupBox.Controls.Add(federalLine7Rule);
			federalGroupBox.Controls.Add(federalLine6Rule);
			federalGroupBox.Controls.Add(federalLine5Rule);
			federalGroupBox.Controls.Add(federalLine4Rule);
			federalGroupBox.Controls.Add(federalLine3Rule);
			federalGroupBox.Controls.Add(federalLine2Rule);
			federalGroupBox.Controls.Add(federalLine1Rule);
			federalGroupBox.Controls.Add(federalRemainingTextBox);
			federalGroupBox.Controls.Add(federalUsedTextBox);
			federalGroupBox.Controls.Add(federalTotalTextBox);
			federalGroupBox.Controls.Add(federalAdditionTextBox);
			federalGroupBox.Controls.Add(federalSubtotalTextBox);
			federalGroupBox.Controls.Add(federalAdjustmentTextBox);
			federalGroupBox.Controls.Add(federalLine1Label);
			federalGroupBox.Controls.Add(federalPriorAmountTextBox);
			federalGroupBox.Controls.Add(federalLine2Label);
			federalGroupBox.Controls.Add(federalLine3Label);
			federalGroupBox.Controls.Add(federalLine4Label);
			federalGroupBox.Controls.Add(federalLine2Sign);
			federalGroupBox.Controls.Add(federalLine4Sign);
			federalGroupBox.Controls.Add(federalLine3Sign);
			federalGroupBox.Controls.Add(federalLine7Sign);
			federalGroupBox.Controls.Add(federalLine5Sign);
			federalGroupBox.Controls.Add(federalLine6Sign);
			federalGroupBox.Controls.Add(federalAdjustmentOverrideCheckBox);
			federalGroupBox.Controls.Add(federalAdditionOverrideCheckBox);
			federalGroupBox.Dock = DockStyle.Fill;
			federalGroupBox.FlatStyle = FlatStyle.System;
			federalGroupBox.ForeColor = Color.Blue;
			federalGroupBox.Location = new Point(0, 0);
			federalGroupBox.Name = DO.M(309323);
			federalGroupBox.Size = new Size(658, 500);
			federalGroupBox.TabIndex = 63;
			federalGroupBox.TabStop = false;
			federalCarryForwardTextBox.BorderStyle = BorderStyle.FixedSingle;
			federalCarryForwardTextBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalCarryForwardTextBox.ForeColor = Color.Black;
			federalCarryForwardTextBox.Location = new Point(488, 432);
			federalCarryForwardTextBox.Name = DO.M(309336);
			federalCarryForwardTextBox.ReadOnly = true;
			federalCarryForwardTextBox.Size = new Size(136, 21);
			federalCarryForwardTextBox.TabIndex = 65;
			federalCarryForwardTextBox.TextAlign = HorizontalAlignment.Right;
			federalCarryForwardLabel.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalCarryForwardLabel.ForeColor = Color.Black;
			federalCarryForwardLabel.Location = new Point(40, 416);
			federalCarryForwardLabel.Name = DO.M(309355);
			federalCarryForwardLabel.Size = new Size(432, 32);
			federalCarryForwardLabel.TabIndex = 64;
			federalCarryForwardLabel.Text = DO.M(309370);
			federalCarryForwardLabel.TextAlign = ContentAlignment.BottomLeft;
			federalCarryForwardRule.BorderStyle = BorderStyle.FixedSingle;
			federalCarryForwardRule.Location = new Point(40, 456);
			federalCarryForwardRule.Name = DO.M(309566);
			federalCarryForwardRule.Size = new Size(424, 1);
			federalCarryForwardRule.TabIndex = 63;
			federalCarryForwardRule.TabStop = false;
			federalLine7Number.Font = new Font(DO.M(404), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			federalLine7Number.ForeColor = Color.Black;
			federalLine7Number.Location = new Point(632, 360);
			federalLine7Number.Name = DO.M(309591);
			federalLine7Number.Size = new Size(16, 23);
			federalLine7Number.TabIndex = 27;
			federalLine7Number.Text = DO.M(5580);
			federalLine6Number.Font = new Font(DO.M(404), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			federalLine6Number.ForeColor = Color.Black;
			federalLine6Number.Location = new Point(632, 312);
			federalLine6Number.Name = DO.M(740);
			federalLine6Number.Size = new Size(16, 23);
			federalLine6Number.TabIndex = 26;
			federalLine6Number.Text = DO.M(5577);
			federalLine5Number.Font = new Font(DO.M(404), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			federalLine5Number.ForeColor = Color.Black;
			federalLine5Number.Location = new Point(632, 256);
			federalLine5Number.Name = DO.M(309606);
			federalLine5Number.Size = new Size(16, 23);
			federalLine5Number.TabIndex = 25;
			federalLine5Number.Text = DO.M(5574);
			federalLine4Number.Font = new Font(DO.M(404), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			federalLine4Number.ForeColor = Color.Black;
			federalLine4Number.Location = new Point(632, 216);
			federalLine4Number.Name = DO.M(1059);
			federalLine4Number.Size = new Size(16, 23);
			federalLine4Number.TabIndex = 24;
			federalLine4Number.Text = DO.M(5571);
			federalLine3Number.Font = new Font(DO.M(404), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			federalLine3Number.ForeColor = Color.Black;
			federalLine3Number.Location = new Point(632, 144);
			federalLine3Number.Name = DO.M(1033);
			federalLine3Number.Size = new Size(16, 23);
			federalLine3Number.TabIndex = 23;
			federalLine3Number.Text = DO.M(5568);
			federalLine2Number.Font = new Font(DO.M(404), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			federalLine2Number.ForeColor = Color.Black;
			federalLine2Number.Location = new Point(632, 104);
			federalLine2Number.Name = DO.M(1005);
			federalLine2Number.Size = new Size(16, 23);
			federalLine2Number.TabIndex = 22;
			federalLine2Number.Text = DO.M(5565);
			federalLine1Number.Font = new Font(DO.M(404), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			federalLine1Number.ForeColor = Color.Black;
			federalLine1Number.Location = new Point(632, 24);
			federalLine1Number.Name = DO.M(937);
			federalLine1Number.Size = new Size(16, 23);
			federalLine1Number.TabIndex = 21;
			federalLine1Number.Text = DO.M(5562);
			federalLine7Label.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalLine7Label.ForeColor = Color.Black;
			federalLine7Label.Location = new Point(40, 344);
			federalLine7Label.Name = DO.M(309621);
			federalLine7Label.Size = new Size(432, 32);
			federalLine7Label.TabIndex = 20;
			federalLine7Label.Text = DO.M(309634);
			federalLine7Label.TextAlign = ContentAlignment.BottomLeft;
			federalLine6Label.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalLine6Label.ForeColor = Color.Black;
			federalLine6Label.Location = new Point(40, 288);
			federalLine6Label.Name = DO.M(305219);
			federalLine6Label.Size = new Size(432, 40);
			federalLine6Label.TabIndex = 19;
			federalLine6Label.Text = DO.M(309723);
			federalLine6Label.TextAlign = ContentAlignment.BottomLeft;
			federalLine5Label.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalLine5Label.ForeColor = Color.Black;
			federalLine5Label.Location = new Point(40, 248);
			federalLine5Label.Name = DO.M(1279);
			federalLine5Label.Size = new Size(416, 23);
			federalLine5Label.TabIndex = 18;
			federalLine5Label.Text = DO.M(309846);
			federalLine5Label.TextAlign = ContentAlignment.BottomLeft;
			federalLine7Rule.BorderStyle = BorderStyle.FixedSingle;
			federalLine7Rule.Location = new Point(40, 381);
			federalLine7Rule.Name = DO.M(309883);
			federalLine7Rule.Size = new Size(424, 1);
			federalLine7Rule.TabIndex = 14;
			federalLine7Rule.TabStop = false;
			federalLine6Rule.BorderStyle = BorderStyle.FixedSingle;
			federalLine6Rule.Location = new Point(40, 333);
			federalLine6Rule.Name = DO.M(309906);
			federalLine6Rule.Size = new Size(424, 1);
			federalLine6Rule.TabIndex = 13;
			federalLine6Rule.TabStop = false;
			federalLine5Rule.BorderStyle = BorderStyle.FixedSingle;
			federalLine5Rule.Location = new Point(40, 277);
			federalLine5Rule.Name = DO.M(309929);
			federalLine5Rule.Size = new Size(424, 1);
			federalLine5Rule.TabIndex = 12;
			federalLine5Rule.TabStop = false;
			federalLine4Rule.BorderStyle = BorderStyle.FixedSingle;
			federalLine4Rule.Location = new Point(40, 237);
			federalLine4Rule.Name = DO.M(309952);
			federalLine4Rule.Size = new Size(424, 1);
			federalLine4Rule.TabIndex = 11;
			federalLine4Rule.TabStop = false;
			federalLine3Rule.BorderStyle = BorderStyle.FixedSingle;
			federalLine3Rule.Location = new Point(40, 165);
			federalLine3Rule.Name = DO.M(309975);
			federalLine3Rule.Size = new Size(424, 1);
			federalLine3Rule.TabIndex = 10;
			federalLine3Rule.TabStop = false;
			federalLine2Rule.BorderStyle = BorderStyle.FixedSingle;
			federalLine2Rule.Location = new Point(40, 125);
			federalLine2Rule.Name = DO.M(2419);
			federalLine2Rule.Size = new Size(424, 1);
			federalLine2Rule.TabIndex = 9;
			federalLine2Rule.TabStop = false;
			federalLine1Rule.BorderStyle = BorderStyle.FixedSingle;
			federalLine1Rule.Location = new Point(40, 42);
			federalLine1Rule.Name = DO.M(2184);
			federalLine1Rule.Size = new Size(424, 1);
			federalLine1Rule.TabIndex = 8;
			federalLine1Rule.TabStop = false;
			federalRemainingTextBox.BorderStyle = BorderStyle.FixedSingle;
			federalRemainingTextBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalRemainingTextBox.ForeColor = Color.Black;
			federalRemainingTextBox.Location = new Point(488, 360);
			federalRemainingTextBox.Name = DO.M(309998);
			federalRemainingTextBox.ReadOnly = true;
			federalRemainingTextBox.Size = new Size(136, 21);
			federalRemainingTextBox.TabIndex = 7;
			federalRemainingTextBox.TextAlign = HorizontalAlignment.Right;
			federalUsedTextBox.BackColor = Color.FromArgb(255, 247, 135);
			federalUsedTextBox.BorderStyle = BorderStyle.FixedSingle;
			federalUsedTextBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalUsedTextBox.ForeColor = Color.Black;
			federalUsedTextBox.Location = new Point(488, 312);
			federalUsedTextBox.Name = DO.M(310015);
			federalUsedTextBox.Size = new Size(136, 21);
			federalUsedTextBox.TabIndex = 6;
			federalUsedTextBox.TextAlign = HorizontalAlignment.Right;
			federalUsedTextBox.KeyPress += AmountTextBox_KeyPress;
			federalTotalTextBox.BorderStyle = BorderStyle.FixedSingle;
			federalTotalTextBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalTotalTextBox.ForeColor = Color.Black;
			federalTotalTextBox.Location = new Point(488, 256);
			federalTotalTextBox.Name = DO.M(310032);
			federalTotalTextBox.ReadOnly = true;
			federalTotalTextBox.Size = new Size(136, 21);
			federalTotalTextBox.TabIndex = 5;
			federalTotalTextBox.TextAlign = HorizontalAlignment.Right;
			federalAdditionTextBox.BackColor = SystemColors.Control;
			federalAdditionTextBox.BorderStyle = BorderStyle.FixedSingle;
			federalAdditionTextBox.ForeColor = Color.Black;
			federalAdditionTextBox.Location = new Point(488, 216);
			federalAdditionTextBox.Name = DO.M(310049);
			federalAdditionTextBox.ReadOnly = true;
			federalAdditionTextBox.Size = new Size(136, 21);
			federalAdditionTextBox.TabIndex = 4;
			federalAdditionTextBox.TextAlign = HorizontalAlignment.Right;
			federalAdditionTextBox.KeyPress += AmountTextBox_KeyPress;
			federalSubtotalTextBox.BorderStyle = BorderStyle.FixedSingle;
			federalSubtotalTextBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalSubtotalTextBox.ForeColor = Color.Black;
			federalSubtotalTextBox.Location = new Point(488, 144);
			federalSubtotalTextBox.Name = DO.M(310066);
			federalSubtotalTextBox.ReadOnly = true;
			federalSubtotalTextBox.Size = new Size(136, 21);
			federalSubtotalTextBox.TabIndex = 3;
			federalSubtotalTextBox.TextAlign = HorizontalAlignment.Right;
			federalAdjustmentTextBox.BackColor = SystemColors.Control;
			federalAdjustmentTextBox.BorderStyle = BorderStyle.FixedSingle;
			federalAdjustmentTextBox.ForeColor = Color.Black;
			federalAdjustmentTextBox.Location = new Point(488, 104);
			federalAdjustmentTextBox.Name = DO.M(310083);
			federalAdjustmentTextBox.ReadOnly = true;
			federalAdjustmentTextBox.Size = new Size(136, 21);
			federalAdjustmentTextBox.TabIndex = 2;
			federalAdjustmentTextBox.TextAlign = HorizontalAlignment.Right;
			federalAdjustmentTextBox.KeyPress += AmountTextBox_KeyPress;
			federalLine1Label.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalLine1Label.ForeColor = Color.Black;
			federalLine1Label.Location = new Point(40, 22);
			federalLine1Label.Name = DO.M(1419);
			federalLine1Label.Size = new Size(416, 23);
			federalLine1Label.TabIndex = 1;
			federalLine1Label.Text = DO.M(310100);
			federalPriorAmountTextBox.BorderStyle = BorderStyle.FixedSingle;
			federalPriorAmountTextBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalPriorAmountTextBox.ForeColor = Color.Black;
			federalPriorAmountTextBox.Location = new Point(488, 21);
			federalPriorAmountTextBox.Name = DO.M(310123);
			federalPriorAmountTextBox.ReadOnly = true;
			federalPriorAmountTextBox.Size = new Size(136, 21);
			federalPriorAmountTextBox.TabIndex = 0;
			federalPriorAmountTextBox.TextAlign = HorizontalAlignment.Right;
			federalLine2Label.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalLine2Label.ForeColor = Color.Black;
			federalLine2Label.Location = new Point(40, 72);
			federalLine2Label.Name = DO.M(1360);
			federalLine2Label.Size = new Size(424, 48);
			federalLine2Label.TabIndex = 15;
			federalLine2Label.Text = DO.M(310140);
			federalLine2Label.TextAlign = ContentAlignment.BottomLeft;
			federalLine3Label.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalLine3Label.ForeColor = Color.Black;
			federalLine3Label.Location = new Point(40, 136);
			federalLine3Label.Name = DO.M(1347);
			federalLine3Label.Size = new Size(416, 23);
			federalLine3Label.TabIndex = 16;
			federalLine3Label.Text = DO.M(310422);
			federalLine3Label.TextAlign = ContentAlignment.BottomLeft;
			federalLine4Label.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalLine4Label.ForeColor = Color.Black;
			federalLine4Label.Location = new Point(40, 192);
			federalLine4Label.Name = DO.M(1334);
			federalLine4Label.Size = new Size(432, 40);
			federalLine4Label.TabIndex = 17;
			federalLine4Label.Text = DO.M(310459);
			federalLine4Label.TextAlign = ContentAlignment.BottomLeft;
			federalLine2Sign.Font = new Font(DO.M(404), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			federalLine2Sign.ForeColor = Color.Black;
			federalLine2Sign.Location = new Point(488, 86);
			federalLine2Sign.Name = DO.M(310627);
			federalLine2Sign.Size = new Size(16, 23);
			federalLine2Sign.TabIndex = 57;
			federalLine2Sign.Text = DO.M(120554);
			federalLine4Sign.Font = new Font(DO.M(404), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			federalLine4Sign.ForeColor = Color.Black;
			federalLine4Sign.Location = new Point(488, 200);
			federalLine4Sign.Name = DO.M(310642);
			federalLine4Sign.Size = new Size(16, 23);
			federalLine4Sign.TabIndex = 58;
			federalLine4Sign.Text = DO.M(120554);
			federalLine3Sign.Font = new Font(DO.M(404), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			federalLine3Sign.ForeColor = Color.Black;
			federalLine3Sign.Location = new Point(488, 126);
			federalLine3Sign.Name = DO.M(310657);
			federalLine3Sign.Size = new Size(16, 23);
			federalLine3Sign.TabIndex = 59;
			federalLine3Sign.Text = DO.M(310672);
			federalLine7Sign.Font = new Font(DO.M(404), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			federalLine7Sign.ForeColor = Color.Black;
			federalLine7Sign.Location = new Point(488, 342);
			federalLine7Sign.Name = DO.M(310675);
			federalLine7Sign.Size = new Size(16, 23);
			federalLine7Sign.TabIndex = 61;
			federalLine7Sign.Text = DO.M(310672);
			federalLine5Sign.Font = new Font(DO.M(404), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			federalLine5Sign.ForeColor = Color.Black;
			federalLine5Sign.Location = new Point(488, 238);
			federalLine5Sign.Name = DO.M(310690);
			federalLine5Sign.Size = new Size(16, 23);
			federalLine5Sign.TabIndex = 60;
			federalLine5Sign.Text = DO.M(310672);
			federalLine6Sign.Font = new Font(DO.M(404), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			federalLine6Sign.ForeColor = Color.Black;
			federalLine6Sign.Location = new Point(488, 294);
			federalLine6Sign.Name = DO.M(310705);
			federalLine6Sign.Size = new Size(16, 23);
			federalLine6Sign.TabIndex = 62;
			federalLine6Sign.Text = DO.M(10012);
			federalAdjustmentOverrideCheckBox.AutoSize = true;
			federalAdjustmentOverrideCheckBox.BackColor = Color.FromArgb(255, 247, 135);
			federalAdjustmentOverrideCheckBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalAdjustmentOverrideCheckBox.ForeColor = Color.Black;
			federalAdjustmentOverrideCheckBox.Location = new Point(510, 86);
			federalAdjustmentOverrideCheckBox.Name = DO.M(310720);
			federalAdjustmentOverrideCheckBox.Size = new Size(117, 19);
			federalAdjustmentOverrideCheckBox.TabIndex = 66;
			federalAdjustmentOverrideCheckBox.Text = DO.M(310747);
			federalAdjustmentOverrideCheckBox.UseVisualStyleBackColor = false;
			federalAdjustmentOverrideCheckBox.CheckedChanged += FederalAdjustmentOverrideCheckBox_CheckedChanged;
			federalAdditionOverrideCheckBox.AutoSize = true;
			federalAdditionOverrideCheckBox.BackColor = Color.FromArgb(255, 247, 135);
			federalAdditionOverrideCheckBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			federalAdditionOverrideCheckBox.ForeColor = Color.Black;
			federalAdditionOverrideCheckBox.Location = new Point(507, 198);
			federalAdditionOverrideCheckBox.Name = DO.M(310778);
			federalAdditionOverrideCheckBox.Size = new Size(117, 19);
			federalAdditionOverrideCheckBox.TabIndex = 67;
			federalAdditionOverrideCheckBox.Text = DO.M(310747);
			federalAdditionOverrideCheckBox.UseVisualStyleBackColor = false;
			federalAdditionOverrideCheckBox.CheckedChanged += FederalAdditionOverrideCheckBox_CheckedChanged;
			provincialTabPage.Controls.Add(provincialGroupBox);
			provincialTabPage.Location = new Point(4, 4);
			provincialTabPage.Name = DO.M(310805);
			provincialTabPage.Size = new Size(658, 500);
			provincialTabPage.TabIndex = 1;
			provincialTabPage.Text = DO.M(310830);
			provincialGroupBox.Controls.Add(provincialCarryForwardTextBox);
			provincialGroupBox.Controls.Add(provincialCarryForwardLabel);
			provincialGroupBox.Controls.Add(provincialCarryForwardRule);
			provincialGroupBox.Controls.Add(provincialLine7Number);
			provincialGroupBox.Controls.Add(provincialLine6Number);
			provincialGroupBox.Controls.Add(provincialLine5Number);
			provincialGroupBox.Controls.Add(provincialLine4Number);
			provincialGroupBox.Controls.Add(provincialLine3Number);
			provincialGroupBox.Controls.Add(provincialLine2Number);
			provincialGroupBox.Controls.Add(provincialLine1Number);
			provincialGroupBox.Controls.Add(provincialLine7Label);
			provincialGroupBox.Controls.Add(provincialLine5Label);
			provincialGroupBox.Controls.Add(provincialLine7Rule);
			provincialGroupBox.Controls.Add(provincialLine6Rule);
			provincialGroupBox.Controls.Add(provincialLine5Rule);
			provincialGroupBox.Controls.Add(provincialLine4Rule);
			provincialGroupBox.Controls.Add(provincialLine3Rule);
			provincialGroupBox.Controls.Add(provincialLine2Rule);
			provincialGroupBox.Controls.Add(provincialLine1Rule);
			provincialGroupBox.Controls.Add(provincialRemainingTextBox);
			provincialGroupBox.Controls.Add(provincialUsedTextBox);
			provincialGroupBox.Controls.Add(provincialTotalTextBox);
			provincialGroupBox.Controls.Add(provincialAdditionTextBox);
			provincialGroupBox.Controls.Add(provincialSubtotalTextBox);
			provincialGroupBox.Controls.Add(provincialAdjustmentTextBox);
			provincialGroupBox.Controls.Add(provincialLine1Label);
			provincialGroupBox.Controls.Add(provincialPriorAmountTextBox);
			provincialGroupBox.Controls.Add(provincialLine2Label);
			provincialGroupBox.Controls.Add(provincialLine3Label);
			provincialGroupBox.Controls.Add(provincialLine4Label);
			provincialGroupBox.Controls.Add(provincialLine6Label);
			provincialGroupBox.Controls.Add(provincialLine2Sign);
			provincialGroupBox.Controls.Add(provincialLine6Sign);
			provincialGroupBox.Controls.Add(provincialLine4Sign);
			provincialGroupBox.Controls.Add(provincialLine7Sign);
			provincialGroupBox.Controls.Add(provincialLine3Sign);
			provincialGroupBox.Controls.Add(provincialLine5Sign);
			provincialGroupBox.Controls.Add(provincialAdjustmentOverrideCheckBox);
			provincialGroupBox.Controls.Add(provincialAdditionOverrideCheckBox);
			provincialGroupBox.Dock = DockStyle.Fill;
			provincialGroupBox.FlatStyle = FlatStyle.System;
			provincialGroupBox.ForeColor = Color.Black;
			provincialGroupBox.Location = new Point(0, 0);
			provincialGroupBox.Name = DO.M(310869);
			provincialGroupBox.Size = new Size(658, 500);
			provincialGroupBox.TabIndex = 62;
			provincialGroupBox.TabStop = false;
			provincialCarryForwardTextBox.BorderStyle = BorderStyle.FixedSingle;
			provincialCarryForwardTextBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialCarryForwardTextBox.ForeColor = Color.Black;
			provincialCarryForwardTextBox.Location = new Point(472, 448);
			provincialCarryForwardTextBox.Name = DO.M(310896);
			provincialCarryForwardTextBox.ReadOnly = true;
			provincialCarryForwardTextBox.Size = new Size(136, 21);
			provincialCarryForwardTextBox.TabIndex = 66;
			provincialCarryForwardTextBox.TextAlign = HorizontalAlignment.Right;
			provincialCarryForwardLabel.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialCarryForwardLabel.ForeColor = Color.Black;
			provincialCarryForwardLabel.Location = new Point(24, 432);
			provincialCarryForwardLabel.Name = DO.M(310917);
			provincialCarryForwardLabel.Size = new Size(432, 32);
			provincialCarryForwardLabel.TabIndex = 65;
			provincialCarryForwardLabel.Text = DO.M(309370);
			provincialCarryForwardLabel.TextAlign = ContentAlignment.BottomLeft;
			provincialCarryForwardRule.BorderStyle = BorderStyle.FixedSingle;
			provincialCarryForwardRule.Location = new Point(24, 472);
			provincialCarryForwardRule.Name = DO.M(310932);
			provincialCarryForwardRule.Size = new Size(424, 1);
			provincialCarryForwardRule.TabIndex = 62;
			provincialCarryForwardRule.TabStop = false;
			provincialLine7Number.Font = new Font(DO.M(404), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			provincialLine7Number.ForeColor = Color.Black;
			provincialLine7Number.Location = new Point(617, 370);
			provincialLine7Number.Name = DO.M(310957);
			provincialLine7Number.Size = new Size(16, 23);
			provincialLine7Number.TabIndex = 55;
			provincialLine7Number.Text = DO.M(5580);
			provincialLine6Number.Font = new Font(DO.M(404), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			provincialLine6Number.ForeColor = Color.Black;
			provincialLine6Number.Location = new Point(616, 304);
			provincialLine6Number.Name = DO.M(538);
			provincialLine6Number.Size = new Size(16, 23);
			provincialLine6Number.TabIndex = 54;
			provincialLine6Number.Text = DO.M(5577);
			provincialLine5Number.Font = new Font(DO.M(404), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			provincialLine5Number.ForeColor = Color.Black;
			provincialLine5Number.Location = new Point(617, 260);
			provincialLine5Number.Name = DO.M(310972);
			provincialLine5Number.Size = new Size(16, 23);
			provincialLine5Number.TabIndex = 53;
			provincialLine5Number.Text = DO.M(5574);
			provincialLine4Number.Font = new Font(DO.M(404), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			provincialLine4Number.ForeColor = Color.Black;
			provincialLine4Number.Location = new Point(617, 220);
			provincialLine4Number.Name = DO.M(310987);
			provincialLine4Number.Size = new Size(16, 23);
			provincialLine4Number.TabIndex = 52;
			provincialLine4Number.Text = DO.M(5571);
			provincialLine3Number.Font = new Font(DO.M(404), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			provincialLine3Number.ForeColor = Color.Black;
			provincialLine3Number.Location = new Point(617, 148);
			provincialLine3Number.Name = DO.M(311002);
			provincialLine3Number.Size = new Size(16, 23);
			provincialLine3Number.TabIndex = 51;
			provincialLine3Number.Text = DO.M(5568);
			provincialLine2Number.Font = new Font(DO.M(404), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			provincialLine2Number.ForeColor = Color.Black;
			provincialLine2Number.Location = new Point(617, 108);
			provincialLine2Number.Name = DO.M(311017);
			provincialLine2Number.Size = new Size(16, 23);
			provincialLine2Number.TabIndex = 50;
			provincialLine2Number.Text = DO.M(5565);
			provincialLine1Number.Font = new Font(DO.M(404), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			provincialLine1Number.ForeColor = Color.Black;
			provincialLine1Number.Location = new Point(617, 28);
			provincialLine1Number.Name = DO.M(311032);
			provincialLine1Number.Size = new Size(16, 23);
			provincialLine1Number.TabIndex = 49;
			provincialLine1Number.Text = DO.M(5562);
			provincialLine7Label.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialLine7Label.ForeColor = Color.Black;
			provincialLine7Label.Location = new Point(25, 336);
			provincialLine7Label.Name = DO.M(311047);
			provincialLine7Label.Size = new Size(432, 48);
			provincialLine7Label.TabIndex = 48;
			provincialLine7Label.Text = DO.M(311062);
			provincialLine7Label.TextAlign = ContentAlignment.BottomLeft;
			provincialLine5Label.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialLine5Label.ForeColor = Color.Black;
			provincialLine5Label.Location = new Point(25, 252);
			provincialLine5Label.Name = DO.M(311398);
			provincialLine5Label.Size = new Size(416, 23);
			provincialLine5Label.TabIndex = 46;
			provincialLine5Label.Text = DO.M(309846);
			provincialLine5Label.TextAlign = ContentAlignment.BottomLeft;
			provincialLine7Rule.BorderStyle = BorderStyle.FixedSingle;
			provincialLine7Rule.Location = new Point(25, 391);
			provincialLine7Rule.Name = DO.M(311413);
			provincialLine7Rule.Size = new Size(424, 1);
			provincialLine7Rule.TabIndex = 42;
			provincialLine7Rule.TabStop = false;
			provincialLine6Rule.BorderStyle = BorderStyle.FixedSingle;
			provincialLine6Rule.Location = new Point(24, 325);
			provincialLine6Rule.Name = DO.M(311436);
			provincialLine6Rule.Size = new Size(424, 1);
			provincialLine6Rule.TabIndex = 41;
			provincialLine6Rule.TabStop = false;
			provincialLine5Rule.BorderStyle = BorderStyle.FixedSingle;
			provincialLine5Rule.Location = new Point(25, 281);
			provincialLine5Rule.Name = DO.M(311459);
			provincialLine5Rule.Size = new Size(424, 1);
			provincialLine5Rule.TabIndex = 40;
			provincialLine5Rule.TabStop = false;
			provincialLine4Rule.BorderStyle = BorderStyle.FixedSingle;
			provincialLine4Rule.Location = new Point(25, 241);
			provincialLine4Rule.Name = DO.M(311484);
			provincialLine4Rule.Size = new Size(424, 1);
			provincialLine4Rule.TabIndex = 39;
			provincialLine4Rule.TabStop = false;
			provincialLine3Rule.BorderStyle = BorderStyle.FixedSingle;
			provincialLine3Rule.Location = new Point(25, 169);
			provincialLine3Rule.Name = DO.M(140573);
			provincialLine3Rule.Size = new Size(424, 1);
			provincialLine3Rule.TabIndex = 38;
			provincialLine3Rule.TabStop = false;
			provincialLine2Rule.BorderStyle = BorderStyle.FixedSingle;
			provincialLine2Rule.Location = new Point(25, 129);
			provincialLine2Rule.Name = DO.M(311509);
			provincialLine2Rule.Size = new Size(424, 1);
			provincialLine2Rule.TabIndex = 37;
			provincialLine2Rule.TabStop = false;
			provincialLine1Rule.BorderStyle = BorderStyle.FixedSingle;
			provincialLine1Rule.Location = new Point(25, 49);
			provincialLine1Rule.Name = DO.M(311534);
			provincialLine1Rule.Size = new Size(424, 1);
			provincialLine1Rule.TabIndex = 36;
			provincialLine1Rule.TabStop = false;
			provincialRemainingTextBox.BorderStyle = BorderStyle.FixedSingle;
			provincialRemainingTextBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialRemainingTextBox.ForeColor = Color.Black;
			provincialRemainingTextBox.Location = new Point(473, 370);
			provincialRemainingTextBox.Name = DO.M(311559);
			provincialRemainingTextBox.ReadOnly = true;
			provincialRemainingTextBox.Size = new Size(136, 21);
			provincialRemainingTextBox.TabIndex = 35;
			provincialRemainingTextBox.TextAlign = HorizontalAlignment.Right;
			provincialUsedTextBox.BorderStyle = BorderStyle.FixedSingle;
			provincialUsedTextBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialUsedTextBox.ForeColor = Color.Black;
			provincialUsedTextBox.Location = new Point(472, 304);
			provincialUsedTextBox.Name = DO.M(311578);
			provincialUsedTextBox.ReadOnly = true;
			provincialUsedTextBox.Size = new Size(136, 21);
			provincialUsedTextBox.TabIndex = 34;
			provincialUsedTextBox.TextAlign = HorizontalAlignment.Right;
			provincialTotalTextBox.BorderStyle = BorderStyle.FixedSingle;
			provincialTotalTextBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialTotalTextBox.ForeColor = Color.Black;
			provincialTotalTextBox.Location = new Point(473, 260);
			provincialTotalTextBox.Name = DO.M(311597);
			provincialTotalTextBox.ReadOnly = true;
			provincialTotalTextBox.Size = new Size(136, 21);
			provincialTotalTextBox.TabIndex = 33;
			provincialTotalTextBox.TextAlign = HorizontalAlignment.Right;
			provincialAdditionTextBox.BackColor = SystemColors.Control;
			provincialAdditionTextBox.BorderStyle = BorderStyle.FixedSingle;
			provincialAdditionTextBox.ForeColor = Color.Black;
			provincialAdditionTextBox.Location = new Point(473, 220);
			provincialAdditionTextBox.Name = DO.M(311616);
			provincialAdditionTextBox.ReadOnly = true;
			provincialAdditionTextBox.Size = new Size(136, 21);
			provincialAdditionTextBox.TabIndex = 32;
			provincialAdditionTextBox.TextAlign = HorizontalAlignment.Right;
			provincialAdditionTextBox.KeyPress += AmountTextBox_KeyPress;
			provincialSubtotalTextBox.BorderStyle = BorderStyle.FixedSingle;
			provincialSubtotalTextBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialSubtotalTextBox.ForeColor = Color.Black;
			provincialSubtotalTextBox.Location = new Point(473, 148);
			provincialSubtotalTextBox.Name = DO.M(311635);
			provincialSubtotalTextBox.ReadOnly = true;
			provincialSubtotalTextBox.Size = new Size(136, 21);
			provincialSubtotalTextBox.TabIndex = 31;
			provincialSubtotalTextBox.TextAlign = HorizontalAlignment.Right;
			provincialAdjustmentTextBox.BackColor = SystemColors.Control;
			provincialAdjustmentTextBox.BorderStyle = BorderStyle.FixedSingle;
			provincialAdjustmentTextBox.ForeColor = Color.Black;
			provincialAdjustmentTextBox.Location = new Point(473, 108);
			provincialAdjustmentTextBox.Name = DO.M(311654);
			provincialAdjustmentTextBox.ReadOnly = true;
			provincialAdjustmentTextBox.Size = new Size(136, 21);
			provincialAdjustmentTextBox.TabIndex = 30;
			provincialAdjustmentTextBox.TextAlign = HorizontalAlignment.Right;
			provincialAdjustmentTextBox.KeyPress += AmountTextBox_KeyPress;
			provincialLine1Label.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialLine1Label.ForeColor = Color.Black;
			provincialLine1Label.Location = new Point(25, 30);
			provincialLine1Label.Name = DO.M(3339);
			provincialLine1Label.Size = new Size(416, 23);
			provincialLine1Label.TabIndex = 29;
			provincialLine1Label.Text = DO.M(310100);
			provincialPriorAmountTextBox.BorderStyle = BorderStyle.FixedSingle;
			provincialPriorAmountTextBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialPriorAmountTextBox.ForeColor = Color.Black;
			provincialPriorAmountTextBox.Location = new Point(473, 28);
			provincialPriorAmountTextBox.Name = DO.M(311673);
			provincialPriorAmountTextBox.ReadOnly = true;
			provincialPriorAmountTextBox.Size = new Size(136, 21);
			provincialPriorAmountTextBox.TabIndex = 28;
			provincialPriorAmountTextBox.TextAlign = HorizontalAlignment.Right;
			provincialLine2Label.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialLine2Label.ForeColor = Color.Black;
			provincialLine2Label.Location = new Point(25, 64);
			provincialLine2Label.Name = DO.M(311692);
			provincialLine2Label.Size = new Size(424, 56);
			provincialLine2Label.TabIndex = 43;
			provincialLine2Label.Text = DO.M(311707);
			provincialLine2Label.TextAlign = ContentAlignment.BottomLeft;
			provincialLine3Label.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialLine3Label.ForeColor = Color.Black;
			provincialLine3Label.Location = new Point(25, 142);
			provincialLine3Label.Name = DO.M(312067);
			provincialLine3Label.Size = new Size(416, 23);
			provincialLine3Label.TabIndex = 44;
			provincialLine3Label.Text = DO.M(310422);
			provincialLine3Label.TextAlign = ContentAlignment.BottomLeft;
			provincialLine4Label.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialLine4Label.ForeColor = Color.Black;
			provincialLine4Label.Location = new Point(25, 196);
			provincialLine4Label.Name = DO.M(312082);
			provincialLine4Label.Size = new Size(432, 40);
			provincialLine4Label.TabIndex = 45;
			provincialLine4Label.Text = DO.M(312097);
			provincialLine4Label.TextAlign = ContentAlignment.BottomLeft;
			provincialLine6Label.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialLine6Label.ForeColor = Color.Black;
			provincialLine6Label.Location = new Point(24, 288);
			provincialLine6Label.Name = DO.M(312275);
			provincialLine6Label.Size = new Size(432, 32);
			provincialLine6Label.TabIndex = 47;
			provincialLine6Label.Text = DO.M(309723);
			provincialLine6Label.TextAlign = ContentAlignment.BottomLeft;
			provincialLine2Sign.Font = new Font(DO.M(404), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			provincialLine2Sign.ForeColor = Color.Black;
			provincialLine2Sign.Location = new Point(472, 88);
			provincialLine2Sign.Name = DO.M(312290);
			provincialLine2Sign.Size = new Size(16, 23);
			provincialLine2Sign.TabIndex = 56;
			provincialLine2Sign.Text = DO.M(120554);
			provincialLine6Sign.Font = new Font(DO.M(404), 18f, FontStyle.Bold, GraphicsUnit.Point, 0);
			provincialLine6Sign.ForeColor = Color.Black;
			provincialLine6Sign.Location = new Point(472, 282);
			provincialLine6Sign.Name = DO.M(312305);
			provincialLine6Sign.Size = new Size(16, 23);
			provincialLine6Sign.TabIndex = 58;
			provincialLine6Sign.Text = DO.M(10012);
			provincialLine4Sign.Font = new Font(DO.M(404), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			provincialLine4Sign.ForeColor = Color.Black;
			provincialLine4Sign.Location = new Point(472, 200);
			provincialLine4Sign.Name = DO.M(312320);
			provincialLine4Sign.Size = new Size(16, 23);
			provincialLine4Sign.TabIndex = 57;
			provincialLine4Sign.Text = DO.M(120554);
			provincialLine7Sign.Font = new Font(DO.M(404), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			provincialLine7Sign.ForeColor = Color.Black;
			provincialLine7Sign.Location = new Point(472, 352);
			provincialLine7Sign.Name = DO.M(312335);
			provincialLine7Sign.Size = new Size(16, 23);
			provincialLine7Sign.TabIndex = 59;
			provincialLine7Sign.Text = DO.M(310672);
			provincialLine3Sign.Font = new Font(DO.M(404), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			provincialLine3Sign.ForeColor = Color.Black;
			provincialLine3Sign.Location = new Point(472, 130);
			provincialLine3Sign.Name = DO.M(312350);
			provincialLine3Sign.Size = new Size(16, 23);
			provincialLine3Sign.TabIndex = 61;
			provincialLine3Sign.Text = DO.M(310672);
			provincialLine5Sign.Font = new Font(DO.M(404), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			provincialLine5Sign.ForeColor = Color.Black;
			provincialLine5Sign.Location = new Point(472, 240);
			provincialLine5Sign.Name = DO.M(312365);
			provincialLine5Sign.Size = new Size(16, 23);
			provincialLine5Sign.TabIndex = 60;
			provincialLine5Sign.Text = DO.M(310672);
			provincialAdjustmentOverrideCheckBox.AutoSize = true;
			provincialAdjustmentOverrideCheckBox.BackColor = Color.FromArgb(255, 247, 135);
			provincialAdjustmentOverrideCheckBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialAdjustmentOverrideCheckBox.ForeColor = Color.Black;
			provincialAdjustmentOverrideCheckBox.Location = new Point(494, 90);
			provincialAdjustmentOverrideCheckBox.Name = DO.M(312380);
			provincialAdjustmentOverrideCheckBox.Size = new Size(117, 19);
			provincialAdjustmentOverrideCheckBox.TabIndex = 67;
			provincialAdjustmentOverrideCheckBox.Text = DO.M(310747);
			provincialAdjustmentOverrideCheckBox.UseVisualStyleBackColor = false;
			provincialAdjustmentOverrideCheckBox.CheckedChanged += ProvincialAdjustmentOverrideCheckBox_CheckedChanged;
			provincialAdditionOverrideCheckBox.AutoSize = true;
			provincialAdditionOverrideCheckBox.BackColor = Color.FromArgb(255, 247, 135);
			provincialAdditionOverrideCheckBox.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			provincialAdditionOverrideCheckBox.ForeColor = Color.Black;
			provincialAdditionOverrideCheckBox.Location = new Point(494, 202);
			provincialAdditionOverrideCheckBox.Name = DO.M(312409);
			provincialAdditionOverrideCheckBox.Size = new Size(117, 19);
			provincialAdditionOverrideCheckBox.TabIndex = 68;
			provincialAdditionOverrideCheckBox.Text = DO.M(310747);
			provincialAdditionOverrideCheckBox.UseVisualStyleBackColor = false;
			provincialAdditionOverrideCheckBox.CheckedChanged += ProvincialAdditionOverrideCheckBox_CheckedChanged;
			buttonPanel.BackColor = Color.DeepSkyBlue;
			buttonPanel.BorderStyle = BorderStyle.FixedSingle;
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Location = new Point(0, 530);
			buttonPanel.Name = DO.M(3058);
			buttonPanel.Size = new Size(666, 46);
			buttonPanel.TabIndex = 4;
			buttonPanel.Z += ButtonPanel_Ok;
			buttonPanel.B += ButtonPanel_Cancel;
			base.AutoScaleBaseSize = new Size(5, 13);
			base.ClientSize = new Size(666, 576);
			base.Controls.Add(buttonPanel);
			base.Controls.Add(tabControl);
			base.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			base.Name = DO.M(312438);
			ShowInTaskbar = false;
			Text = DO.M(312493);
			base.Load += AK_Load;
			tabControl.ResumeLayout(false);
			federalTabPage.ResumeLayout(false);
			federalGroupBox.ResumeLayout(false);
			federalGroupBox.PerformLayout();
			((ISupportInitialize)federalCarryForwardRule).EndInit();
			((ISupportInitialize)federalLine7Rule).EndInit();
			((ISupportInitialize)federalLine6Rule).EndInit();
			((ISupportInitialize)federalLine5Rule).EndInit();
			((ISupportInitialize)federalLine4Rule).EndInit();
			((ISupportInitialize)federalLine3Rule).EndInit();
			((ISupportInitialize)federalLine2Rule).EndInit();
			((ISupportInitialize)federalLine1Rule).EndInit();
			provincialTabPage.ResumeLayout(false);
			provincialGroupBox.ResumeLayout(false);
			provincialGroupBox.PerformLayout();
			((ISupportInitialize)provincialCarryForwardRule).EndInit();
			((ISupportInitialize)provincialLine7Rule).EndInit();
			((ISupportInitialize)provincialLine6Rule).EndInit();
			((ISupportInitialize)provincialLine5Rule).EndInit();
			((ISupportInitialize)provincialLine4Rule).EndInit();
			((ISupportInitialize)provincialLine3Rule).EndInit();
			((ISupportInitialize)provincialLine2Rule).EndInit();
			((ISupportInitialize)provincialLine1Rule).EndInit();
			ResumeLayout(false);
		}

		private void AK_Load(object sender, EventArgs e)
		{
			if (taxReturn.AM.Equals(DO.M(24891)))
			{
				tabControl.TabPages.RemoveAt(1);
			}
		}

		private void LoadValues()
		{
			if (JRM.C == BLM.Z)
			{
				LocalizeText();
				federalAdjustmentOverrideCheckBox.Text = (federalAdditionOverrideCheckBox.Text = (provincialAdjustmentOverrideCheckBox.Text = (provincialAdditionOverrideCheckBox.Text = DO.M(312586))));
			}
			string text = taxReturn.AM + DO.M(312627);
			if (!text.Equals(DO.M(312634)))
			{
				provincialLine4Label.Text = provincialLine4Label.Text.Replace(DO.M(312634), text);
				provincialLine7Label.Text = provincialLine7Label.Text.Replace(DO.M(312634), text);
			}
			federalPriorAmountTextBox.Text = string.Format(DO.M(307), taxReturn.WA(DO.M(230922), DO.M(307054)));
			federalAdjustmentTextBox.Text = string.Format(DO.M(307), worksheet.M);
			federalSubtotalTextBox.Text = DO.M(300);
			federalAdditionTextBox.Text = string.Format(DO.M(307), worksheet.S);
			federalTotalTextBox.Text = DO.M(300);
			federalUsedTextBox.Text = string.Format(DO.M(307), worksheet.V);
			federalRemainingTextBox.Text = DO.M(300);
			if (taxReturn.AM.Equals(DO.M(120772)))
			{
				tabControl.Controls.Remove(provincialTabPage);
			}
			provincialPriorAmountTextBox.Text = string.Format(DO.M(307), taxReturn.WA(DO.M(230915), DO.M(307073)));
			provincialAdjustmentTextBox.Text = string.Format(DO.M(307), worksheet.C);
			provincialSubtotalTextBox.Text = DO.M(300);
			provincialAdditionTextBox.Text = string.Format(DO.M(307), worksheet.W);
			provincialTotalTextBox.Text = DO.M(300);
			provincialUsedTextBox.Text = string.Format(DO.M(307), worksheet.L);
			provincialRemainingTextBox.Text = DO.M(300);
			federalUsedTextBox.TextChanged += FederalAmount_TextChanged;
			federalAdditionTextBox.TextChanged += FederalAmount_TextChanged;
			federalAdjustmentTextBox.TextChanged += FederalAmount_TextChanged;
			provincialAdditionTextBox.TextChanged += ProvincialAmount_TextChanged;
			provincialAdjustmentTextBox.TextChanged += ProvincialAmount_TextChanged;
			provincialAdjustmentOverrideCheckBox.Checked = worksheet.N;
			provincialAdditionOverrideCheckBox.Checked = worksheet.Q;
			federalAdjustmentOverrideCheckBox.Checked = worksheet.A;
			federalAdditionOverrideCheckBox.Checked = worksheet.K;
			RecalculateFederal();
			RecalculateProvincial();
		}

		public ZP EP => worksheet;

		public double YP => (federalRemainingTextBox.Text.Length == 0) ? 0.0 : SG.W(federalCarryForwardTextBox.Text);

		public double MP
		{
			get
			{
				if (taxReturn.AM.Equals(DO.M(120772)))
				{
					return YP;
				}
				return (provincialRemainingTextBox.Text.Length == 0) ? 0.0 : SG.W(provincialCarryForwardTextBox.Text);
			}
		}

		private void AmountTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!(sender is TextBox textBox))
			{
				return;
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

		private void RecalculateFederal()
		{
			double remaining = 0.0;
			double priorAmount = 0.0;
			double subtotal = 0.0;
			double total = 0.0;
			if (federalPriorAmountTextBox.Text.Length != 0)
			{
				priorAmount = SG.W(federalPriorAmountTextBox.Text);
			}
			worksheet.M = ((federalAdjustmentTextBox.Text.Length != 0) ? SG.W(federalAdjustmentTextBox.Text) : 0.0);
			subtotal = priorAmount + worksheet.M;
			federalSubtotalTextBox.Text = string.Format(DO.M(307), subtotal);
			worksheet.S = ((federalAdditionTextBox.Text.Length != 0) ? SG.W(federalAdditionTextBox.Text) : 0.0);
			total = subtotal + worksheet.S;
			federalTotalTextBox.Text = string.Format(DO.M(307), total);
			if (federalUsedTextBox.Text.Length != 0)
			{
				worksheet.L = (worksheet.V = SG.W(federalUsedTextBox.Text));
			}
			else
			{
				worksheet.L = (worksheet.V = 0.0);
			}
			remaining = total - worksheet.V;
			if (remaining < 0.0)
			{
				remaining = 0.0;
			}
			federalRemainingTextBox.Text = string.Format(DO.M(307), remaining);
			if (remaining > subtotal)
			{
				federalCarryForwardTextBox.Text = string.Format(DO.M(307), subtotal);
			}
			else
			{
				federalCarryForwardTextBox.Text = string.Format(DO.M(307), remaining);
			}
			RecalculateProvincial();
		}

		private void RecalculateProvincial()
		{
			double remaining = 0.0;
			double priorAmount = 0.0;
			double subtotal = 0.0;
			double total = 0.0;
			if (provincialPriorAmountTextBox.Text.Length != 0)
			{
				priorAmount = SG.W(provincialPriorAmountTextBox.Text);
			}
			worksheet.C = ((provincialAdjustmentTextBox.Text.Length != 0) ? SG.W(provincialAdjustmentTextBox.Text) : 0.0);
			subtotal = priorAmount + worksheet.C;
			provincialSubtotalTextBox.Text = string.Format(DO.M(307), subtotal);
			worksheet.W = ((provincialAdditionTextBox.Text.Length != 0) ? SG.W(provincialAdditionTextBox.Text) : 0.0);
			total = subtotal + worksheet.W;
			provincialTotalTextBox.Text = string.Format(DO.M(307), total);
			provincialUsedTextBox.Text = string.Format(DO.M(307), worksheet.L);
			remaining = total - worksheet.L;
			if (remaining < 0.0)
			{
				remaining = 0.0;
			}
			provincialRemainingTextBox.Text = string.Format(DO.M(307), remaining);
			if (remaining > subtotal)
			{
				provincialCarryForwardTextBox.Text = string.Format(DO.M(307), subtotal);
			}
			else
			{
				provincialCarryForwardTextBox.Text = string.Format(DO.M(307), remaining);
			}
		}

		private void FederalAmount_TextChanged(object sender, EventArgs e)
		{
			RecalculateFederal();
		}

		private void ProvincialAmount_TextChanged(object sender, EventArgs e)
		{
			RecalculateProvincial();
		}

		private void ButtonPanel_Ok(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.OK;
			Hide();
		}

		private void ButtonPanel_Cancel(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			Hide();
		}

		private void ProvincialAdjustmentOverrideCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			provincialAdjustmentTextBox.ReadOnly = !provincialAdjustmentOverrideCheckBox.Checked;
			provincialAdjustmentTextBox.BackColor = (provincialAdjustmentOverrideCheckBox.Checked ? Color.Khaki : provincialSubtotalTextBox.BackColor);
			worksheet.N = provincialAdjustmentOverrideCheckBox.Checked;
		}

		private void ProvincialAdditionOverrideCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			provincialAdditionTextBox.ReadOnly = !provincialAdditionOverrideCheckBox.Checked;
			provincialAdditionTextBox.BackColor = (provincialAdditionOverrideCheckBox.Checked ? Color.Khaki : provincialSubtotalTextBox.BackColor);
			worksheet.Q = provincialAdditionOverrideCheckBox.Checked;
		}

		private void FederalAdjustmentOverrideCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			federalAdjustmentTextBox.ReadOnly = !federalAdjustmentOverrideCheckBox.Checked;
			federalAdjustmentTextBox.BackColor = (federalAdjustmentOverrideCheckBox.Checked ? Color.Khaki : provincialSubtotalTextBox.BackColor);
			worksheet.A = federalAdjustmentOverrideCheckBox.Checked;
		}

		private void FederalAdditionOverrideCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			federalAdditionTextBox.ReadOnly = !federalAdditionOverrideCheckBox.Checked;
			federalAdditionTextBox.BackColor = (federalAdditionOverrideCheckBox.Checked ? Color.Khaki : provincialSubtotalTextBox.BackColor);
			worksheet.K = federalAdditionOverrideCheckBox.Checked;
		}
	}
}
