/*
 * An input form for a description, an amount and a count. The parameterless constructor leaves the
 * boxes empty, while the three-argument constructor formats the given values into them. Key
 * handlers filter characters as they are typed. Z, B and UE read the boxes back, and empty amount
 * or count boxes yield zero. On load, Localize runs unless JRM.C equals BLM.W.
 */
using ZenleRex.TaxEngine;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
	public class XK : Form
	{
		private GroupBox groupBox;

		private TextBox amountTextBox;

		private Label amountLabel;

		private TextBox descriptionTextBox;

		private TextBox countTextBox;

		private Label descriptionLabel;

		private Label countLabel;

		private FR buttonBar;

		private Container components;

		public XK()
		{
			this.InitializeComponent();
			base.ShowInTaskbar = false;
		}

		public XK(string description, double amount, int count)
		{
			this.InitializeComponent();
			base.ShowInTaskbar = false;
			this.descriptionTextBox.Text = description;
			this.amountTextBox.Text = string.Format(DO.M(307), amount);
			this.countTextBox.Text = string.Format(DO.M(313603), count);
		}

		private void Localize()
		{
			this.amountLabel.Text = DO.M(312645);
			this.descriptionLabel.Text = DO.M(312668);
			this.countLabel.Text = DO.M(312928);
			this.Text = DO.M(213126);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.groupBox = new GroupBox();
			this.countLabel = new Label();
			this.descriptionLabel = new Label();
			this.countTextBox = new TextBox();
			this.descriptionTextBox = new TextBox();
			this.amountTextBox = new TextBox();
			this.amountLabel = new Label();
			this.buttonBar = new FR();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			this.groupBox.Controls.Add(this.countLabel);
			this.groupBox.Controls.Add(this.descriptionLabel);
			this.groupBox.Controls.Add(this.countTextBox);
			this.groupBox.Controls.Add(this.descriptionTextBox);
			this.groupBox.Controls.Add(this.amountTextBox);
			this.groupBox.Controls.Add(this.amountLabel);
			this.groupBox.ForeColor = Color.Blue;
			this.groupBox.Location = new Point(16, 16);
			this.groupBox.Name = DO.M(324);
			this.groupBox.Size = new Size(640, 104);
			this.groupBox.TabIndex = 0;
			this.groupBox.TabStop = false;
			this.countLabel.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.countLabel.ForeColor = Color.Black;
			this.countLabel.Location = new Point(504, 16);
			this.countLabel.Name = DO.M(1347);
			this.countLabel.Size = new Size(128, 48);
			this.countLabel.TabIndex = 8;
			this.countLabel.Text = DO.M(313058);
			this.descriptionLabel.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.descriptionLabel.ForeColor = Color.Black;
			this.descriptionLabel.Location = new Point(120, 16);
			this.descriptionLabel.Name = DO.M(1360);
			this.descriptionLabel.Size = new Size(360, 48);
			this.descriptionLabel.TabIndex = 7;
			this.descriptionLabel.Text = DO.M(313169);
			this.countTextBox.BackColor = Color.FromArgb(255, 247, 135);
			this.countTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.countTextBox.Location = new Point(504, 64);
			this.countTextBox.Name = DO.M(313435);
			this.countTextBox.Size = new Size(80, 20);
			this.countTextBox.TabIndex = 6;
			this.countTextBox.KeyPress += new KeyPressEventHandler(this.CountTextBox_KeyPress);
			this.descriptionTextBox.BackColor = Color.FromArgb(255, 247, 135);
			this.descriptionTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.descriptionTextBox.Location = new Point(120, 64);
			this.descriptionTextBox.Name = DO.M(313452);
			this.descriptionTextBox.Size = new Size(360, 20);
			this.descriptionTextBox.TabIndex = 5;
			this.amountTextBox.BackColor = Color.FromArgb(255, 247, 135);
			this.amountTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.amountTextBox.Location = new Point(8, 64);
			this.amountTextBox.Name = DO.M(313467);
			this.amountTextBox.Size = new Size(88, 20);
			this.amountTextBox.TabIndex = 3;
			this.amountTextBox.KeyPress += new KeyPressEventHandler(this.AmountTextBox_KeyPress);
			this.amountLabel.Font = new Font(DO.M(404), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.amountLabel.ForeColor = Color.Black;
			this.amountLabel.Location = new Point(8, 24);
			this.amountLabel.Name = DO.M(1419);
			this.amountLabel.Size = new Size(100, 48);
			this.amountLabel.TabIndex = 4;
			this.amountLabel.Text = DO.M(313482);
			this.buttonBar.BackColor = Color.DeepSkyBlue;
			this.buttonBar.BorderStyle = BorderStyle.FixedSingle;
			this.buttonBar.Dock = DockStyle.Bottom;
			this.buttonBar.Location = new Point(0, 144);
			this.buttonBar.Name = DO.M(3058);
			this.buttonBar.Size = new Size(672, 46);
			this.buttonBar.TabIndex = 1;
			this.AutoScaleBaseSize = new Size(5, 13);
			base.ClientSize = new Size(672, 190);
			base.Controls.Add(this.buttonBar);
			base.Controls.Add(this.groupBox);
			base.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			base.Name = DO.M(313531);
			base.ShowInTaskbar = false;
			this.Text = DO.M(313564);
			base.Load += new EventHandler(this.OnFormLoad);
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			base.ResumeLayout(false);
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			if (JRM.C == BLM.W)
			{
				return;
			}
			this.Localize();
		}

		/// <summary>
		/// The key is accepted only when SG.C, given the current text and the typed character,
		/// returns true; otherwise the key is swallowed.
		/// </summary>
		private void AmountTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			if (textBox == null)
			{
				e.Handled = true;
			}
			if (SG.C(textBox.Text, e.KeyChar))
			{
				e.Handled = false;
				return;
			}
			e.Handled = true;
		}

		/// <summary>
		/// Only digits and control characters such as Backspace get through, so typing can never
		/// add signs, separators or spaces to the count.
		/// </summary>
		private void CountTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar))
			{
				e.Handled = false;
				return;
			}
			e.Handled = true;
		}

		/// <summary>
		/// Empty text gives 0.0; any other text is converted by SG.W.
		/// </summary>
		public double Z
		{
			get
			{
				if (this.amountTextBox.Text.Length == 0)
				{
					return 0.0;
				}
				return SG.W(this.amountTextBox.Text);
			}
		}

		/// <summary>
		/// Empty text gives 0; otherwise Convert.ToInt32 parses the digits, which throws
		/// OverflowException for values beyond int range, for example "3000000000".
		/// </summary>
		public int B
		{
			get
			{
				if (this.countTextBox.Text.Length == 0)
				{
					return 0;
				}
				return Convert.ToInt32(this.countTextBox.Text);
			}
		}

		public string UE
		{
			get
			{
				return this.descriptionTextBox.Text;
			}
		}
	}
}
