/*
 * Edits two amounts held in an HRM object and shows values derived from them. On load it sums six
 * HRM values into a base figure, scaling the first two by 1.38 and 1.18. It then fills the two
 * editable boxes from HRM. Every text change recomputes the scaled amounts and a total from that
 * base. Key presses are filtered through SG.C, and leaving a box fills in default text. The button
 * panel's Z event writes both amounts back into HRM and then hides the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace A{
	public class MG : Form{
		HRM returnData;
		/// <summary>
		/// Computed once in OnFormLoad and read by every OnAmountChanged call; it stays 0 until the
		/// form has loaded.
		/// </summary>
		double baseIncome;
		private System.Windows.Forms.GroupBox mainGroupBox;
		private System.Windows.Forms.TextBox totalTextBox;
		private System.Windows.Forms.Label totalLabel;
		private System.Windows.Forms.Label eligibleAmountLabel;
		private System.Windows.Forms.TextBox eligibleAmountTextBox;
		private System.Windows.Forms.TextBox baseIncomeTextBox;
		private System.Windows.Forms.Label baseIncomeLabel;
		private FR buttonPanel;
		private System.Windows.Forms.GroupBox eligibleGroupBox;
		private System.Windows.Forms.GroupBox otherGroupBox;
		private System.Windows.Forms.TextBox otherTaxableTextBox;
		private System.Windows.Forms.Label otherTaxableLabel;
		private System.Windows.Forms.Label otherAmountLabel;
		private System.Windows.Forms.TextBox otherAmountTextBox;
		private System.Windows.Forms.TextBox eligibleTaxableTextBox;
		private System.Windows.Forms.Label emptyLabel;
		private System.Windows.Forms.Label eligibleTaxableLabel;

		private System.ComponentModel.Container components;

		public MG(HRM returnData){
			InitializeComponent();
			
			ShowInTaskbar = false;
			this.returnData = returnData;
		}

		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent(){ 
			mainGroupBox = new System.Windows.Forms.GroupBox();			
			otherGroupBox = new System.Windows.Forms.GroupBox();			
			otherTaxableTextBox = new System.Windows.Forms.TextBox();			
			otherTaxableLabel = new System.Windows.Forms.Label();			
			otherAmountLabel = new System.Windows.Forms.Label();			
			otherAmountTextBox = new System.Windows.Forms.TextBox();			
			eligibleGroupBox = new System.Windows.Forms.GroupBox();			
			eligibleTaxableTextBox = new System.Windows.Forms.TextBox();			
			emptyLabel = new System.Windows.Forms.Label();			
			eligibleTaxableLabel = new System.Windows.Forms.Label();			
			eligibleAmountLabel = new System.Windows.Forms.Label();			
			eligibleAmountTextBox = new System.Windows.Forms.TextBox();			
			totalTextBox = new System.Windows.Forms.TextBox();			
			totalLabel = new System.Windows.Forms.Label();			
			baseIncomeTextBox = new System.Windows.Forms.TextBox();			
			baseIncomeLabel = new System.Windows.Forms.Label();			
			buttonPanel = new FR();			
			mainGroupBox.SuspendLayout();
			otherGroupBox.SuspendLayout();
			eligibleGroupBox.SuspendLayout();
			SuspendLayout();

			mainGroupBox.Controls.Add(otherGroupBox );
			mainGroupBox.Controls.Add(eligibleGroupBox );
			mainGroupBox.Controls.Add(totalTextBox );
			mainGroupBox.Controls.Add(totalLabel );
			mainGroupBox.Controls.Add(baseIncomeTextBox );
			mainGroupBox.Controls.Add(baseIncomeLabel );
			mainGroupBox.ForeColor = Color.Blue;
			mainGroupBox.Location = new System.Drawing.Point(16, 8);
			mainGroupBox.Name = DO.M(324);
			mainGroupBox.Size =new System.Drawing.Size(612, 245);
			mainGroupBox.TabIndex = 1;
			mainGroupBox.TabStop = false;			
			
			otherGroupBox.Controls.Add(otherTaxableTextBox);
			otherGroupBox.Controls.Add(otherTaxableLabel);
			otherGroupBox.Controls.Add(otherAmountLabel);
			otherGroupBox.Controls.Add(otherAmountTextBox);
			otherGroupBox.Location = new System.Drawing.Point(9, 124);
			otherGroupBox.Name = DO.M(3077);
			otherGroupBox.Size = new System.Drawing.Size(597, 72);
			otherGroupBox.TabIndex = 16;
			otherGroupBox.TabStop = false;			
			
			otherTaxableTextBox.BackColor = System.Drawing.SystemColors.Window;
			otherTaxableTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			otherTaxableTextBox.Location = new System.Drawing.Point(465, 45);
			otherTaxableTextBox.Name = DO.M(645470);
			otherTaxableTextBox.ReadOnly = true;
			otherTaxableTextBox.Size = new System.Drawing.Size(120, 20);
			otherTaxableTextBox.TabIndex = 15;
			otherTaxableTextBox.Text = DO.M(300);
			otherTaxableTextBox.TextAlign = HorizontalAlignment.Right;			
			
			otherTaxableLabel.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			otherTaxableLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			otherTaxableLabel.Location = new System.Drawing.Point(7, 46);
			otherTaxableLabel.Name = DO.M(1334);
			otherTaxableLabel.Size = new System.Drawing.Size(305, 23);
			otherTaxableLabel.TabIndex = 14;
			otherTaxableLabel.Text = DO.M(645527);						
			
			otherAmountLabel.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			otherAmountLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			otherAmountLabel.Location = new System.Drawing.Point(6, 16);
			otherAmountLabel.Name = DO.M(1279);
			otherAmountLabel.Size = new System.Drawing.Size(305, 23);
			otherAmountLabel.TabIndex = 12;
			otherAmountLabel.Text = DO.M(645600);
			
			otherAmountTextBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
			otherAmountTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			otherAmountTextBox.Location = new System.Drawing.Point(345, 15);
			otherAmountTextBox.Name = DO.M(645649);
			otherAmountTextBox.Size = new System.Drawing.Size(120, 20);
			otherAmountTextBox.TabIndex = 13;
			otherAmountTextBox.Text = DO.M(300);
			otherAmountTextBox.TextAlign = HorizontalAlignment.Right;			
			otherAmountTextBox.TextChanged += new System.EventHandler(OnAmountChanged);
			otherAmountTextBox.KeyPress += new KeyPressEventHandler(OnAmountKeyPress);
			otherAmountTextBox.Leave += new System.EventHandler(OnAmountLeave);
						
			eligibleGroupBox.Controls.Add(eligibleTaxableTextBox);
			eligibleGroupBox.Controls.Add(emptyLabel);
			eligibleGroupBox.Controls.Add(eligibleTaxableLabel);
			eligibleGroupBox.Controls.Add(eligibleAmountLabel);
			eligibleGroupBox.Controls.Add(eligibleAmountTextBox);
			eligibleGroupBox.Location = new System.Drawing.Point(9, 46);
			eligibleGroupBox.Name = DO.M(8262);
			eligibleGroupBox.Size = new System.Drawing.Size(597, 72);
			eligibleGroupBox.TabIndex = 14;
			eligibleGroupBox.TabStop = false;			
			
			eligibleTaxableTextBox.BackColor = System.Drawing.SystemColors.Window;
			eligibleTaxableTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			eligibleTaxableTextBox.Location = new System.Drawing.Point(465, 45);
			eligibleTaxableTextBox.Name = DO.M(645692);
			eligibleTaxableTextBox.ReadOnly = true;
			eligibleTaxableTextBox.Size = new System.Drawing.Size(120, 20);
			eligibleTaxableTextBox.TabIndex = 15;
			eligibleTaxableTextBox.Text = DO.M(300);
			eligibleTaxableTextBox.TextAlign = HorizontalAlignment.Right;						
			
			emptyLabel.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			emptyLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			emptyLabel.Location = new System.Drawing.Point(399, 46);
			emptyLabel.Name = DO.M(1360);
			emptyLabel.Size = new System.Drawing.Size(66, 23);
			emptyLabel.TabIndex = 15;			
			
			eligibleTaxableLabel.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			eligibleTaxableLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			eligibleTaxableLabel.Location = new System.Drawing.Point(7, 46);
			eligibleTaxableLabel.Name = DO.M(1419);
			eligibleTaxableLabel.Size = new System.Drawing.Size(305, 23);
			eligibleTaxableLabel.TabIndex = 14;
			eligibleTaxableLabel.Text = DO.M(163787);
			
			eligibleAmountLabel.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			eligibleAmountLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			eligibleAmountLabel.Location = new System.Drawing.Point(6, 16);
			eligibleAmountLabel.Name = DO.M(442923);
			eligibleAmountLabel.Size = new System.Drawing.Size(305, 23);
			eligibleAmountLabel.TabIndex = 12;
			eligibleAmountLabel.Text = DO.M(645741);
			
			eligibleAmountTextBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
			eligibleAmountTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			eligibleAmountTextBox.Location = new System.Drawing.Point(345, 15);
			eligibleAmountTextBox.Name = DO.M(645790);
			eligibleAmountTextBox.Size = new System.Drawing.Size(120, 20);
			eligibleAmountTextBox.TabIndex = 13;
			eligibleAmountTextBox.Text = DO.M(300);
			eligibleAmountTextBox.TextAlign = HorizontalAlignment.Right;
			eligibleAmountTextBox.TextChanged += new System.EventHandler(OnAmountChanged);
			eligibleAmountTextBox.KeyPress += new KeyPressEventHandler(OnAmountKeyPress);
			eligibleAmountTextBox.Leave += new System.EventHandler(OnAmountLeave);			
			
			totalTextBox.BackColor = System.Drawing.SystemColors.Window;
			totalTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			totalTextBox.Location = new System.Drawing.Point(474, 210);
			totalTextBox.Name = DO.M(440762);
			totalTextBox.ReadOnly = true;
			totalTextBox.Size = new System.Drawing.Size(120, 20);
			totalTextBox.TabIndex = 7;
			totalTextBox.Text = DO.M(300);
			totalTextBox.TextAlign = HorizontalAlignment.Right;			
			
			totalLabel.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			totalLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			totalLabel.Location = new System.Drawing.Point(15, 210);
			totalLabel.Name = DO.M(315652);
			totalLabel.Size = new System.Drawing.Size(288, 23);
			totalLabel.TabIndex = 6;
			totalLabel.Text = DO.M(142499);			
			
			baseIncomeTextBox.BackColor = System.Drawing.SystemColors.Window;
			baseIncomeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			baseIncomeTextBox.Location = new System.Drawing.Point(474, 23);
			baseIncomeTextBox.Name = DO.M(445176);
			baseIncomeTextBox.ReadOnly = true;
			baseIncomeTextBox.Size = new System.Drawing.Size(120, 20);
			baseIncomeTextBox.TabIndex = 3;
			baseIncomeTextBox.Text = DO.M(300);
			baseIncomeTextBox.TextAlign = HorizontalAlignment.Right;
			baseIncomeTextBox.TextChanged += new System.EventHandler(OnAmountChanged);
			baseIncomeTextBox.KeyPress += new KeyPressEventHandler(OnAmountKeyPress);
			baseIncomeTextBox.Leave += new System.EventHandler(OnAmountLeave);			
			
			baseIncomeLabel.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			baseIncomeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			baseIncomeLabel.Location = new System.Drawing.Point(16, 20);
			baseIncomeLabel.Name = DO.M(445205);
			baseIncomeLabel.Size = new System.Drawing.Size(288, 23);
			baseIncomeLabel.TabIndex = 0;
			baseIncomeLabel.Text = DO.M(645833);
			
			buttonPanel.BackColor = System.Drawing.Color.DeepSkyBlue;
			buttonPanel.BorderStyle = BorderStyle.FixedSingle;
			buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			buttonPanel.Location = new System.Drawing.Point(0, 272);
			buttonPanel.Name = DO.M(3058);
			buttonPanel.Size = new System.Drawing.Size(640, 46);
			buttonPanel.TabIndex = 2;
			buttonPanel.Z +=new EventHandler(OnOkClick);
			
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			BackColor = System.Drawing.SystemColors.Control;
			ClientSize = new System.Drawing.Size(640, 318);
			Controls.Add(buttonPanel );
			Controls.Add(mainGroupBox );
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			Name = DO.M(218601);
			ShowInTaskbar = false;
			Text = DO.M(645878);
			Load += new System.EventHandler(OnFormLoad);
			mainGroupBox.ResumeLayout(false);
			mainGroupBox.PerformLayout();
			otherGroupBox.ResumeLayout(false);
			otherGroupBox.PerformLayout();
			eligibleGroupBox.ResumeLayout(false);
			eligibleGroupBox.PerformLayout();
			ResumeLayout(false);
		}

		/// <summary>
		/// Shared TextChanged handler that parses both editable boxes, whichever one changed. For
		/// example, eligible 100 and other 50 give 138 and 59, and a total of baseIncome + 197.
		/// </summary>
		private void OnAmountChanged(object sender,EventArgs e){
			double eligibleAmount = 0;
			double otherAmount = 0;
					
			try{	
				if(eligibleAmountTextBox.Text.Length != 0)
					eligibleAmount = SG.W(eligibleAmountTextBox.Text);
				if(otherAmountTextBox.Text.Length != 0)
					otherAmount = SG.W(otherAmountTextBox.Text);
				
				eligibleTaxableTextBox.Text = SG.N(eligibleAmount * 1.38);
				otherTaxableTextBox.Text = SG.N(otherAmount * 1.18);
				// The products are recomputed from the parsed doubles instead of being read back
				// from the formatted boxes, so display formatting never feeds into the total.
				totalTextBox.Text = SG.N(baseIncome + eligibleAmount * 1.38 + otherAmount * 1.18);
			}catch(Exception){}
		}

		private void OnAmountKeyPress(object sender,KeyPressEventArgs e){
			TextBox box = sender as TextBox;
			if(box == null)
				return;

			// SG.C decides whether the key is accepted; setting Handled to true suppresses a
			// rejected key so it never reaches the box.
			if(SG.C(box.Text,e.KeyChar))
				e.Handled = false;
			else
				e.Handled = true;
		}

		private void OnAmountLeave(object sender,EventArgs e){
			TextBox box = sender as TextBox;
			if(box == null)
				return;

			if(box.Text.Length == 0)			
				box.Text += DO.M(300);
			
			if(box.Text.IndexOf(DO.M(14832)) == -1)
				if(box.Text.Length != 0)
					box.Text += DO.M(215003);
		}

		private void OnFormLoad(object sender,EventArgs e){
			if (JRM.C == BLM.M){
				Text = DO.M(645989);
				baseIncomeLabel.Text = DO.M(646112);
				eligibleAmountLabel.Text = DO.M(646171);
				eligibleTaxableLabel.Text = DO.M(163860);
				otherAmountLabel.Text = DO.M(646228);
				otherTaxableLabel.Text = DO.M(646285);
				emptyLabel.Text = DO.M(646372);
				totalLabel.Text = DO.M(142499);
			}
			
			// This must run before the amount boxes are filled below, because setting their Text
			// raises OnAmountChanged, which adds this field into the total. For example, YS values
			// of 100 and 50 here give 138 + 59 = 197 before the four unscaled values are added.
			baseIncome = returnData.YS(DO.M(24903),DO.M(206352)) * 1.38;
			baseIncome += returnData.YS(DO.M(24903),DO.M(206518)) * 1.18;
			baseIncome += returnData.YS(DO.M(24954),DO.M(186952));
			baseIncome += returnData.YS(DO.M(25008),DO.M(186167));
			baseIncome += returnData.YS(DO.M(24849),DO.M(146846));
			baseIncome += returnData.YS(DO.M(24849),DO.M(176220));

			baseIncomeTextBox.Text = SG.N(baseIncome);
			
			double eligibleAmount = returnData.WA(DO.M(17),DO.M(646385));
			double otherAmount = returnData.WA(DO.M(17),DO.M(646404));

			eligibleAmountTextBox.Text = SG.N(eligibleAmount);
			otherAmountTextBox.Text = SG.N(otherAmount);

			eligibleTaxableTextBox.Text = SG.N(eligibleAmount * 1.38);
			otherTaxableTextBox.Text = SG.N(otherAmount * 1.18);
		}

		private void OnOkClick(object sender,EventArgs e){
			double amount = 0;
					
			try{						
				// Refreshes the derived boxes first; if parsing or writing back throws, HRM.WP is
				// called instead, and the form still hides.
				OnAmountChanged(sender,e);
				amount = SG.W(eligibleAmountTextBox.Text);
				returnData.HP(DO.M(17),DO.M(646385),0,amount);
				amount = SG.W(otherAmountTextBox.Text);
				returnData.HP(DO.M(17),DO.M(646404),0,amount);
			}catch(Exception){
				returnData.WP();
			}
			
			Hide();
		}
	}
}
