/*
 * Collects two numeric amounts in a dialog. The constructor pre-fills each box only with a
 * positive value, and a second amount of -1 disables that box and its label. The Z and B
 * properties read the boxes back, with B returning -1 while disabled, so the sentinel round-trips
 * to the caller. The button panel's Z event sets DialogResult to OK before hiding, so callers can
 * tell a confirmation from a dismissal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace A{
	public class PG : Form{	  		
		private double extraValue;		
		private System.Windows.Forms.GroupBox amountsGroupBox;
		private System.Windows.Forms.Label firstAmountLabel;
		private System.Windows.Forms.Label secondAmountLabel;
		private System.Windows.Forms.TextBox firstAmountTextBox;
		private System.Windows.Forms.TextBox secondAmountTextBox;
		private System.Windows.Forms.Label noteLabel;
		private System.Windows.Forms.Label noteMarkerLabel;
		private FR buttonPanel;

		private System.ComponentModel.Container components;

		public PG(double firstAmount,double secondAmount,double extraValue){
			InitializeComponent();
			
			ShowInTaskbar = false;
			
			this.extraValue = extraValue;

			if(firstAmount > 0)
				firstAmountTextBox.Text = Convert.ToString(firstAmount);
			if(secondAmount > 0)
				secondAmountTextBox.Text = Convert.ToString(secondAmount);
			if(secondAmount == -1){
				secondAmountTextBox.Enabled = false;
				secondAmountLabel.Enabled = false;
			}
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
		
			amountsGroupBox = new System.Windows.Forms.GroupBox();			
			noteLabel = new System.Windows.Forms.Label();			
			secondAmountTextBox = new System.Windows.Forms.TextBox();			
			firstAmountTextBox = new System.Windows.Forms.TextBox();			
			secondAmountLabel = new System.Windows.Forms.Label();			
			firstAmountLabel = new System.Windows.Forms.Label();			
			noteMarkerLabel = new System.Windows.Forms.Label();			
			buttonPanel = new FR();			
			amountsGroupBox.SuspendLayout();
			SuspendLayout();

			amountsGroupBox.Controls.Add(noteLabel );
			amountsGroupBox.Controls.Add(secondAmountTextBox );
			amountsGroupBox.Controls.Add(firstAmountTextBox );
			amountsGroupBox.Controls.Add(secondAmountLabel );
			amountsGroupBox.Controls.Add(firstAmountLabel );
			amountsGroupBox.Controls.Add(noteMarkerLabel );
			amountsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			amountsGroupBox.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			amountsGroupBox.ForeColor = System.Drawing.SystemColors.WindowText;
			amountsGroupBox.Location = new System.Drawing.Point(16, 16);
			amountsGroupBox.Name = DO.M(437552);
			amountsGroupBox.Size = new System.Drawing.Size(456, 176);
			amountsGroupBox.TabIndex = 0;
			amountsGroupBox.TabStop = false;
			amountsGroupBox.Text = DO.M(646423);
			
			noteLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			noteLabel.Font = new System.Drawing.Font(DO.M(404), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			noteLabel.Location = new System.Drawing.Point(48, 120);
			noteLabel.Name = DO.M(646532);
			noteLabel.Size = new System.Drawing.Size(360, 48);
			noteLabel.TabIndex = 4;
			noteLabel.Text = DO.M(646547) + HRM.A + DO.M(646755);
			
			secondAmountTextBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(247)), ((System.Byte)(135)));
			secondAmountTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			secondAmountTextBox.Location = new System.Drawing.Point(232, 88);
			secondAmountTextBox.MaxLength = 12;
			secondAmountTextBox.Name = DO.M(646846);
			secondAmountTextBox.Size = new System.Drawing.Size(120, 22);
			secondAmountTextBox.TabIndex = 3;
			secondAmountTextBox.KeyPress += new KeyPressEventHandler(OnAmountKeyPress);
			secondAmountTextBox.Leave += new System.EventHandler(OnAmountLeave);

			firstAmountTextBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(247)), ((System.Byte)(135)));
			firstAmountTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			firstAmountTextBox.Location = new System.Drawing.Point(232, 48);
			firstAmountTextBox.MaxLength = 12;
			firstAmountTextBox.Name = DO.M(646875);
			firstAmountTextBox.Size = new System.Drawing.Size(120, 22);
			firstAmountTextBox.TabIndex = 2;
			firstAmountTextBox.Leave += new System.EventHandler(OnAmountLeave);
			firstAmountTextBox.KeyPress += new KeyPressEventHandler(OnAmountKeyPress);
			
			secondAmountLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			secondAmountLabel.Location = new System.Drawing.Point(56, 88);
			secondAmountLabel.Name = DO.M(438268);
			secondAmountLabel.Size = new System.Drawing.Size(152, 23);
			secondAmountLabel.TabIndex = 1;
			secondAmountLabel.Text = DO.M(646898);
			
			firstAmountLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			firstAmountLabel.Location = new System.Drawing.Point(56, 48);
			firstAmountLabel.Name = DO.M(646939);
			firstAmountLabel.Size = new System.Drawing.Size(152, 23);
			firstAmountLabel.TabIndex = 0;
			firstAmountLabel.Text = DO.M(646960);
			
			noteMarkerLabel.Location = new System.Drawing.Point(40, 120);
			noteMarkerLabel.Name = DO.M(1419);
			noteMarkerLabel.Size = new System.Drawing.Size(16, 23);
			noteMarkerLabel.TabIndex = 5;
			noteMarkerLabel.Text = DO.M(3354);

			buttonPanel.BackColor = System.Drawing.Color.DeepSkyBlue;
			buttonPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			buttonPanel.Location = new System.Drawing.Point(0, 202);
			buttonPanel.Name = DO.M(3058);
			buttonPanel.Size = new System.Drawing.Size(496, 46);
			buttonPanel.TabIndex = 1;
			buttonPanel.Z += new EventHandler(OnOkClick);
			
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(496, 248);
			Controls.Add(buttonPanel);			
			Controls.Add(amountsGroupBox);			
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			Name = DO.M(646993);
			ShowInTaskbar = false;
			Text = DO.M(647024);
			Load += new System.EventHandler(OnFormLoad);
			amountsGroupBox.ResumeLayout(false);
			amountsGroupBox.PerformLayout();
			ResumeLayout(false);
		}

		private bool IsZero(double value){
			return value > (1E-06 * -1) && value < 1E-06;
		}

		private void OnAmountKeyPress(object sender,KeyPressEventArgs e){
			TextBox box = sender as TextBox;
			if(box == null)
				return;

			if(SG.C(box.Text,e.KeyChar))
				e.Handled = false;
			else
				e.Handled = true;
		}

		/// <summary>
		/// A box left empty first receives the DO.M(300) text; after that, DO.M(215003) is appended
		/// whenever the text lacks the DO.M(14832) string.
		/// </summary>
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

		public double Z{
			get{
				// An empty box yields 0, and unparsable text also yields 0 through SG.W.
				if(firstAmountTextBox.Text.Length != 0)
					return SG.W(firstAmountTextBox.Text);
				return 0;
			}
		}

		public double B{
			get{
				if(!secondAmountTextBox.Enabled)
					return -1;
				if(secondAmountTextBox.Text.Length != 0)
					return SG.W(secondAmountTextBox.Text);
				return 0;
			}
		}

		private void OnFormLoad(object sender,EventArgs e){
			// Replaces the texts set in InitializeComponent only when JRM.C equals BLM.M;
			// otherwise the defaults stay.
			if (JRM.C == BLM.M){
				amountsGroupBox.Text = DO.M(647083);
				secondAmountLabel.Text = DO.M(647227);
				firstAmountLabel.Text = DO.M(647268);
				Text = DO.M(647301);
				noteLabel.Text = DO.M(647384) + HRM.A + DO.M(647421);
			}
		}

		private void OnOkClick(object sender,EventArgs e){
			DialogResult = DialogResult.OK;
			Hide();
		}
	}
}
