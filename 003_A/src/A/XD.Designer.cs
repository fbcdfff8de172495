using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace A
{
	/// <summary>
	/// Summary description for XD.
	/// </summary>
	public class XD : System.Windows.Forms.UserControl
	{

		#region Private Members
		private HRM locHRM_Data;
		private System.Windows.Forms.GroupBox groupBox39;
		private System.Windows.Forms.CheckBox checkBox194;
		private System.Windows.Forms.Label label147;
		private System.Windows.Forms.TextBox textBox183;
		private System.Windows.Forms.Label label149;
		private System.Windows.Forms.Label label1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public XD(HRM locData)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			#region Initialize Variables
			locHRM_Data = locData;
			checkBox194.Checked = (locHRM_Data.HA("XDData","ADVISORCH_CHOOSE").Equals("X"));
			textBox183.Text = locHRM_Data.HA("XDData","NUMADVISORCH").ToString();
			if(!locHRM_Data.InitialForm)
			{
				textBox183.Enabled=false;
			}
			else
			{
				if(!checkBox194.Checked)
				{
					if(locHRM_Data.HA("XDData","ADVISORCH_CHOOSE").Length ==0)
						checkBox194.Checked = true;
				}
			}
			#endregion

			Resynchronize();
		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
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
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.groupBox39 = new System.Windows.Forms.GroupBox();
			this.checkBox194 = new System.Windows.Forms.CheckBox();
			this.label147 = new System.Windows.Forms.Label();
			this.textBox183 = new System.Windows.Forms.TextBox();
			this.label149 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox39.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox39
			// 
			this.groupBox39.Controls.Add(this.checkBox194);
			this.groupBox39.Controls.Add(this.label147);
			this.groupBox39.Controls.Add(this.textBox183);
			this.groupBox39.Controls.Add(this.label149);
			this.groupBox39.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox39.ForeColor = System.Drawing.Color.Black;
			this.groupBox39.Location = new System.Drawing.Point(16, 64);
			this.groupBox39.Name = "groupBox39";
			this.groupBox39.Size = new System.Drawing.Size(584, 128);
			this.groupBox39.TabIndex = 0;
			this.groupBox39.TabStop = false;
			this.groupBox39.Text = "EARNED INCOME CREDIT CHECKLIST";
			// 
			// checkBox194
			// 
			this.checkBox194.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(247)), ((System.Byte)(135)));
			this.checkBox194.Location = new System.Drawing.Point(440, 24);
			this.checkBox194.Name = "checkBox194";
			this.checkBox194.Size = new System.Drawing.Size(16, 24);
			this.checkBox194.TabIndex = 6;
			this.checkBox194.UseVisualStyleBackColor = false;
			this.checkBox194.CheckedChanged += new System.EventHandler(this.checkBox194_CheckedChanged);
			// 
			// label147
			// 
			this.label147.Location = new System.Drawing.Point(16, 32);
			this.label147.Name = "label147";
			this.label147.Size = new System.Drawing.Size(416, 23);
			this.label147.TabIndex = 4;
			this.label147.Text = "I am eligible for the Earned Income Credit because I have income from employment" +
				" and meet the other requirements that make me eligible for the Earned Income Cre" +
				"dit.";
			// 
			// textBox183
			// 
			this.textBox183.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(247)), ((System.Byte)(135)));
			this.textBox183.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox183.Location = new System.Drawing.Point(440, 64);
			this.textBox183.Name = "textBox183";
			this.textBox183.Size = new System.Drawing.Size(100, 22);
			this.textBox183.TabIndex = 3;
			this.textBox183.TextChanged += new System.EventHandler(this.textBox183_TextChanged);
			this.textBox183.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IntegerCheck);
			// 
			// label149
			// 
			this.label149.Location = new System.Drawing.Point(16, 64);
			this.label149.Name = "label149";
			this.label149.Size = new System.Drawing.Size(408, 48);
			this.label149.TabIndex = 2;
			this.label149.Text = @"Enter the number of advisory processes conducted in West Virginia on a dark background.";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(24, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(568, 48);
			this.label1.TabIndex = 8;
			this.label1.Text = 
			"Advisory";
			// 
			// XD
			// 
			this.Controls.Add(this.groupBox39);
			this.Controls.Add(label1);
			this.Name = "XD";
			this.Size = new System.Drawing.Size(616, 416);
			this.groupBox39.ResumeLayout(false);
			this.groupBox39.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region Control Event Handlers
		private void IntegerCheck(Object sender,System.Windows.Forms.KeyPressEventArgs e)
		{
			TextBox TempBox = sender as TextBox;
			if(TempBox == null)
			{
				return;
			}
			// we now know which CTextBox we are working with
			if (SG.C(TempBox.Text, e.KeyChar))
			{
				e.Handled = false;
			}
			else
			{
				e.Handled = true;
			}
		}	

		private void checkBox194_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox194.Checked)
			{
				locHRM_Data.HP("XDData","ADVISORCH_CHOOSE","X");
			}
			else
			{
				locHRM_Data.HP("XDData","ADVISORCH_CHOOSE","");
			}
		}

		private void textBox183_TextChanged(object sender, System.EventArgs e)
		{
			if(textBox183.Text.Length != 0)
			{
				locHRM_Data.HP("XDData","NUMADVISORCH",SG.W(textBox183.Text));
			}
			else
				locHRM_Data.HP("XDData","NUMADVISORCH",0.00);
		}
		#endregion

		#region INTERNATIONALIZATION
		private void Resynchronize()
		{
			// only execute when a valid language DLL was found
			if (LRM.ActiveTraditions == 0)
				return;
			groupBox39.Text = "EARNED INCOME CREDIT CHECKLIST";
			label147.Text = "I am eligible for the Earned Income Credit because I have income from employment and meet c"+
				"ertain other requirements that make me eligible for the Earned Income Credit.";
			label149.Text = "Enter the number of advisory processes conducted in West Virginia on a dark background.";
			label1.Text = "Advisory";
		}
		#endregion
	}

}
