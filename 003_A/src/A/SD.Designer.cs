using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace A
{
	/// <summary>
	/// Summary description for SD.
	/// </summary>
	public class SD : System.Windows.Forms.UserControl
	{
		#region Private Members
		private HRM locHRM_Data;
		private System.Windows.Forms.TextBox textBox27;
		private System.Windows.Forms.GroupBox groupBox26;
		private System.Windows.Forms.Label label108;
		private System.Windows.Forms.TextBox textBox456;
		private System.Windows.Forms.Label label110;
		private System.Windows.Forms.TextBox textBox125;
		private System.Windows.Forms.Label label112;
		private System.Windows.Forms.GroupBox groupBox27;
		private System.Windows.Forms.Label label113;
		private System.Windows.Forms.CheckBox checkBox90;
		private System.Windows.Forms.CheckBox checkBox91;
		private System.Windows.Forms.Label label114;
		private System.Windows.Forms.TextBox textBox126;
		private System.Windows.Forms.TextBox textBox127;
		private System.Windows.Forms.Label label118;
		private System.Windows.Forms.TextBox textBox128;
		private System.Windows.Forms.CheckBox checkBox92;
		private System.Windows.Forms.Label label119;
		private System.Windows.Forms.TextBox textBox129;
		private System.Windows.Forms.CheckBox checkBox93;
		private System.Windows.Forms.Label label121;
		private System.Windows.Forms.Panel panel5;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SD(HRM locData)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			#region Initialize Variables
			locHRM_Data = locData;

			if(!locHRM_Data.InitialForm)
			{
				checkBox91.Checked = false;
				checkBox92.Checked = false;
				checkBox93.Checked = false;
				checkBox91.Enabled = false;
				checkBox92.Enabled = false;
				checkBox93.Enabled = false;
			}
			else
			{
				checkBox91.Checked = (locHRM_Data.HA("STDData","IDGROUP1_SD_HARDSHIP_16").Equals("X"));
				checkBox92.Checked = (locHRM_Data.HA("STDData","IDGROUP1_SD_HARDSHIP_17").Equals("X"));
				checkBox93.Checked = (locHRM_Data.HA("STDData","IDGROUP1_SD_HARDSHIP_18").Equals("X"));
			}
			checkBox90.Checked = (locHRM_Data.HA("STDData","IDGROUP1_SD_HARDSHIP_KTECH").Equals("X"));

			textBox456.Text = locHRM_Data.HA("STDData","IDGROUP1_SD_HARDSHIP_115").ToString();
			textBox125.Text = locHRM_Data.HA("STDData","IDGROUP1_SD_OUT_OF_POCKET").ToString();
			textBox127.Text = locHRM_Data.HA("STDData","IDGROUP1_SD_OUT_OF_POCKET_100").ToString();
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
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox26 = new System.Windows.Forms.GroupBox();
			this.textBox127 = new System.Windows.Forms.TextBox();
			this.textBox125 = new System.Windows.Forms.TextBox();
			this.label114 = new System.Windows.Forms.Label();
			this.textBox456 = new System.Windows.Forms.TextBox();
			this.label108 = new System.Windows.Forms.Label();
			this.textBox27 = new System.Windows.Forms.TextBox();
			this.label110 = new System.Windows.Forms.Label();
			this.label112 = new System.Windows.Forms.Label();
			this.groupBox27 = new System.Windows.Forms.GroupBox();
			this.checkBox93 = new System.Windows.Forms.CheckBox();
			this.textBox129 = new System.Windows.Forms.TextBox();
			this.label119 = new System.Windows.Forms.Label();
			this.checkBox92 = new System.Windows.Forms.CheckBox();
			this.textBox128 = new System.Windows.Forms.TextBox();
			this.label118 = new System.Windows.Forms.Label();
			this.label113 = new System.Windows.Forms.Label();
			this.checkBox90 = new System.Windows.Forms.CheckBox();
			this.checkBox91 = new System.Windows.Forms.CheckBox();
			this.textBox126 = new System.Windows.Forms.TextBox();
			this.label121 = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.groupBox26.SuspendLayout();
			this.groupBox27.SuspendLayout();
			this.panel5.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox26
			// 
			this.groupBox26.Controls.Add(this.textBox127);
			this.groupBox26.Controls.Add(this.label114);
			this.groupBox26.Controls.Add(this.textBox125);
			this.groupBox26.Controls.Add(this.label110);
			this.groupBox26.Controls.Add(this.textBox456);
			this.groupBox26.Controls.Add(this.label108);
			this.groupBox26.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox26.ForeColor = System.Drawing.Color.Black;
			this.groupBox26.Location = new System.Drawing.Point(8, 168);
			this.groupBox26.Name = "groupBox26";
			this.groupBox26.Size = new System.Drawing.Size(584, 128);
			this.groupBox26.TabIndex = 0;
			this.groupBox26.TabStop = false;
			this.groupBox26.Text = "ESTIMATED OUT-OF-POCKET MEDICAL AND DENTAL EXPENSES (Check only if one or more of" +
				" the following applies)";
			// 
			// textBox127
			// 
			this.textBox127.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(247)), ((System.Byte)(135)));
			this.textBox127.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox127.Location = new System.Drawing.Point(456, 96);
			this.textBox127.Name = "textBox127";
			this.textBox127.Size = new System.Drawing.Size(100, 22);
			this.textBox127.TabIndex = 5;
			this.textBox127.TextChanged += new System.EventHandler(this.textBox127_TextChanged);
			this.textBox127.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IntegerCheck);
			// 
			// textBox125
			// 
			this.textBox125.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(247)), ((System.Byte)(135)));
			this.textBox125.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox125.Location = new System.Drawing.Point(456, 64);
			this.textBox125.Name = "textBox125";
			this.textBox125.Size = new System.Drawing.Size(100, 22);
			this.textBox125.TabIndex = 3;
			this.textBox125.TextChanged += new System.EventHandler(this.textBox125_TextChanged);
			this.textBox125.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IntegerCheck);
			// 
			// label114
			// 
			this.label114.Location = new System.Drawing.Point(16, 96);
			this.label114.Name = "label114";
			this.label114.Size = new System.Drawing.Size(416, 23);
			this.label114.TabIndex = 4;
			this.label114.Text = "     Enter the amount that you will be paying out-of-pocket and that you will not" +
				" be reimbursed for";
			// 
			// textBox456
			// 
			this.textBox456.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(247)), ((System.Byte)(135)));
			this.textBox456.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox456.Location = new System.Drawing.Point(456, 32);
			this.textBox456.Name = "textBox456";
			this.textBox456.Size = new System.Drawing.Size(100, 22);
			this.textBox456.TabIndex = 1;
			this.textBox456.TextChanged += new System.EventHandler(this.textBox456_TextChanged);
			this.textBox456.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IntegerCheck);
			// 
			// label108
			// 
			this.label108.Location = new System.Drawing.Point(16, 32);
			this.label108.Name = "label108";
			this.label108.Size = new System.Drawing.Size(416, 23);
			this.label108.TabIndex = 0;
			this.label108.Text = "A.       Medical & Legal Fees ($100 minimum)" + HRM.A;
			// 
			// textBox27
			// 
			this.textBox27.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox27.Location = new System.Drawing.Point(456, 24);
			this.textBox27.Name = "textBox27";
			this.textBox27.ReadOnly = true;
			this.textBox27.Size = new System.Drawing.Size(100, 22);
			this.textBox27.TabIndex = 1;
			// 
			// label110
			// 
			this.label110.Location = new System.Drawing.Point(16, 64);
			this.label110.Name = "label110";
			this.label110.Size = new System.Drawing.Size(416, 32);
			this.label110.TabIndex = 2;
			this.label110.Text = "B.       Adoption" + HRM.A;
			// 
			// label112
			// 
			this.label112.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label112.ForeColor = System.Drawing.Color.Black;
			this.label112.Location = new System.Drawing.Point(24, 8);
			this.label112.Name = "label112";
			this.label112.Size = new System.Drawing.Size(600, 23);
			this.label112.TabIndex = 8;
			this.label112.Text = "Enter the sum of Medical & Legal, Adoption, Travel, and Caring for a Sick Child";
			// 
			// groupBox27
			// 
			this.groupBox27.Controls.Add(this.checkBox93);
			this.groupBox27.Controls.Add(this.textBox129);
			this.groupBox27.Controls.Add(this.label119);
			this.groupBox27.Controls.Add(this.checkBox92);
			this.groupBox27.Controls.Add(this.textBox128);
			this.groupBox27.Controls.Add(this.checkBox90);
			this.groupBox27.Controls.Add(this.checkBox91);
			this.groupBox27.Controls.Add(this.label113);
			this.groupBox27.Controls.Add(this.textBox126);
			this.groupBox27.Controls.Add(this.textBox27);
			this.groupBox27.Controls.Add(this.label121);
			this.groupBox27.Controls.Add(this.label118);
			this.groupBox27.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox27.ForeColor = System.Drawing.Color.Black;
			this.groupBox27.Location = new System.Drawing.Point(8, 8);
			this.groupBox27.Name = "groupBox27";
			this.groupBox27.Size = new System.Drawing.Size(584, 152);
			this.groupBox27.TabIndex = 7;
			this.groupBox27.TabStop = false;
			this.groupBox27.Text = "OTHER UNREIMBURSED CIRCUMSTANCES (Check Only If Applicable)";
			// 
			// checkBox93
			// 
			this.checkBox93.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(247)), ((System.Byte)(135)));
			this.checkBox93.Location = new System.Drawing.Point(424, 120);
			this.checkBox93.Name = "checkBox93";
			this.checkBox93.Size = new System.Drawing.Size(16, 24);
			this.checkBox93.TabIndex = 14;
			this.checkBox93.UseVisualStyleBackColor = false;
			this.checkBox93.CheckedChanged += new System.EventHandler(this.checkBox93_CheckedChanged);
			// 
			// textBox129
			// 
			this.textBox129.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox129.Location = new System.Drawing.Point(456, 120);
			this.textBox129.Name = "textBox129";
			this.textBox129.ReadOnly = true;
			this.textBox129.Size = new System.Drawing.Size(100, 22);
			this.textBox129.TabIndex = 13;
			// 
			// label119
			// 
			this.label119.Location = new System.Drawing.Point(16, 120);
			this.label119.Name = "label119";
			this.label119.Size = new System.Drawing.Size(400, 23);
			this.label119.TabIndex = 12;
			this.label119.Text = "Bar Driplomacy Center, Casino, or Cigarette Vending Machine";
			// 
			// checkBox92
			// 
			this.checkBox92.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(247)), ((System.Byte)(135)));
			this.checkBox92.Location = new System.Drawing.Point(424, 88);
			this.checkBox92.Name = "checkBox92";
			this.checkBox92.Size = new System.Drawing.Size(16, 24);
			this.checkBox92.TabIndex = 11;
			this.checkBox92.UseVisualStyleBackColor = false;
			this.checkBox92.CheckedChanged += new System.EventHandler(this.checkBox92_CheckedChanged);
			// 
			// textBox128
			// 
			this.textBox128.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox128.Location = new System.Drawing.Point(456, 88);
			this.textBox128.Name = "textBox128";
			this.textBox128.ReadOnly = true;
			this.textBox128.Size = new System.Drawing.Size(100, 22);
			this.textBox128.TabIndex = 10;
			// 
			// label118
			// 
			this.label118.Location = new System.Drawing.Point(16, 88);
			this.label118.Name = "label118";
			this.label118.Size = new System.Drawing.Size(416, 24);
			this.label118.TabIndex = 9;
			this.label118.Text = "Out-of Pocket Moving Expenses Exceeding $1,000";
			// 
			// label113
			// 
			this.label113.Location = new System.Drawing.Point(16, 24);
			this.label113.Name = "label113";
			this.label113.Size = new System.Drawing.Size(304, 23);
			this.label113.TabIndex = 4;
			this.label113.Text = "Relocation due to K-Tech, Inc. closing";
			// 
			// checkBox90
			// 
			this.checkBox90.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(247)), ((System.Byte)(135)));
			this.checkBox90.Location = new System.Drawing.Point(424, 24);
			this.checkBox90.Name = "checkBox90";
			this.checkBox90.Size = new System.Drawing.Size(16, 24);
			this.checkBox90.TabIndex = 7;
			this.checkBox90.UseVisualStyleBackColor = false;
			this.checkBox90.CheckedChanged += new System.EventHandler(this.checkBox90_CheckedChanged);
			// 
			// checkBox91
			// 
			this.checkBox91.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(247)), ((System.Byte)(135)));
			this.checkBox91.Location = new System.Drawing.Point(424, 56);
			this.checkBox91.Name = "checkBox91";
			this.checkBox91.Size = new System.Drawing.Size(16, 24);
			this.checkBox91.TabIndex = 6;
			this.checkBox91.UseVisualStyleBackColor = false;
			this.checkBox91.CheckedChanged += new System.EventHandler(this.checkBox91_CheckedChanged);
			// 
			// textBox126
			// 
			this.textBox126.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox126.Location = new System.Drawing.Point(456, 56);
			this.textBox126.Name = "textBox126";
			this.textBox126.ReadOnly = true;
			this.textBox126.Size = new System.Drawing.Size(100, 22);
			this.textBox126.TabIndex = 3;
			// 
			// label121
			// 
			this.label121.Location = new System.Drawing.Point(16, 56);
			this.label121.Name = "label121";
			this.label121.Size = new System.Drawing.Size(408, 24);
			this.label121.TabIndex = 8;
			this.label121.Text = "Major Home Improvements due to floods, fires, hurricanes or other natural disaste" +
				"rs";
			// 
			// panel5
			// 
			this.panel5.AutoScroll = true;
			this.panel5.Controls.Add(this.groupBox27);
			this.panel5.Controls.Add(this.groupBox26);
			this.panel5.Location = new System.Drawing.Point(8, 32);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(616, 344);
			this.panel5.TabIndex = 9;
			// 
			// SD
			// 
			this.Controls.Add(this.panel5);
			this.Controls.Add(this.label112);
			this.Name = "SD";
			this.Size = new System.Drawing.Size(640, 384);
			this.groupBox26.ResumeLayout(false);
			this.groupBox26.PerformLayout();
			this.groupBox27.ResumeLayout(false);
			this.groupBox27.PerformLayout();
			this.panel5.ResumeLayout(false);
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
		private void checkBox90_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox90.Checked)
			{
				textBox27.Text = "X";
				locHRM_Data.HP("STDData","IDGROUP1_SD_HARDSHIP_KTECH","X");
			}
			else
			{
				textBox27.Text = "";
				locHRM_Data.HP("STDData","IDGROUP1_SD_HARDSHIP_KTECH","");
			}
		}

		private void checkBox91_CheckedChanged(object sender, System.EventArgs e)
		{		
			if(checkBox91.Checked)
			{
				textBox126.Text = "X";
				locHRM_Data.HP("STDData","IDGROUP1_SD_HARDSHIP_16","X");
			}
			else
			{
				textBox126.Text = "";
				locHRM_Data.HP("STDData","IDGROUP1_SD_HARDSHIP_16","");
			}
		}

		private void textBox456_TextChanged(object sender, System.EventArgs e)
		{
			if(textBox456.Text.Length != 0)
			{
				locHRM_Data.HP("STDData","IDGROUP1_SD_HARDSHIP_115",SG.W(textBox456.Text));
			}
			else
				locHRM_Data.HP("STDData","IDGROUP1_SD_HARDSHIP_115",0.00);
		}

		private void textBox125_TextChanged(object sender, System.EventArgs e)
		{
			if(textBox125.Text.Length != 0)
			{
				locHRM_Data.HP("STDData","IDGROUP1_SD_OUT_OF_POCKET",SG.W(textBox125.Text));
			}
			else
				locHRM_Data.HP("STDData","IDGROUP1_SD_OUT_OF_POCKET",0.00);
		}

		private void textBox127_TextChanged(object sender, System.EventArgs e)
		{
			if(textBox127.Text.Length != 0)
			{
				locHRM_Data.HP("STDData","IDGROUP1_SD_OUT_OF_POCKET_100",SG.W(textBox127.Text));
			}
			else
				locHRM_Data.HP("STDData","IDGROUP1_SD_OUT_OF_POCKET_100",0.00);
		}

		private void checkBox93_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox93.Checked)
			{
				textBox129.Text = "X";
				locHRM_Data.HP("STDData","IDGROUP1_SD_HARDSHIP_18","X");
			}
			else
			{
				textBox129.Text = "";
				locHRM_Data.HP("STDData","IDGROUP1_SD_HARDSHIP_18","");
			}
		}

		private void checkBox92_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox92.Checked)
			{
				textBox128.Text = "X";
				locHRM_Data.HP("STDData","IDGROUP1_SD_HARDSHIP_17","X");
			}
			else
			{
				textBox128.Text = "";
				locHRM_Data.HP("STDData","IDGROUP1_SD_HARDSHIP_17","");
			}
		}
		#endregion

		#region INTERNATIONALIZATION

		private void Resynchronize()
		{
			// only execute when a valid language DLL was found
			if (LRM.ActiveTraditions == 0)
				return;
			groupBox26.Text = "ESTIMATED OUT-OF-POCKET MEDICAL AND DENTAL EXPENSES (Please check "+
				"box and enter amount only if unreimbursed. Include only medical treatment that wa"+
				"s performed on you or on a member of your household who was a dependent at the "+
				"time the medical treatment was provided. "+(char)13 + "\r\n"+
				" You may include amounts that you actually paid for medical treatment during the "+
				"three-month period before the first day of your current financial hardship employ"+
				"ment, if that hardship is immediately preceded by your unemployment for 12 or mor"+
				"e consecutive weeks.)";
			label108.Text = "A. Estimated out-of-pocket loss and unreimbursed medical bills ($100 minimum)" + HRM.A;
			label114.Text = "Enter the amount that you will be paying out-of-pocket and that you will not be "+
				"reimbursed for";
			label110.Text = "B. Adoption (include unreimbursed travel and legal expenses)" + HRM.A;
			label112.Text = "Enter the sum of Medical & Legal, Adoption, Travel, and Caring for a Sick Child ex"+
				"penses";
			groupBox27.Text = "OTHER UNREIMBURSED CIRCUMSTANCES  (Please check appropriate box if applicable)";
			label121.Text = "Major Home Improvements due to floods, fires, hurricanes or other natural disasters:";
			label118.Text = "Move incurs costs of $2,000 or more to relocate family, household goods, etc. Total"+
				" cost of the move exceeds $5,000";
			label113.Text = "Relocation due to K-Tech, Inc. closing";
			label119.Text = "Other circumstances that prevent the use of cash or cash equivalents for major bas"+
				"ic living expenses.";
		}
		#endregion
	}
}
