using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace A
{
	/// <summary>
	/// Summary description for KD.
	/// </summary>
	public class KD : System.Windows.Forms.UserControl
	{

		#region Private Members
		private HRM locHRM_Data;
		private System.Windows.Forms.GroupBox groupBox48;
		private System.Windows.Forms.CheckBox checkBox194;
		private System.Windows.Forms.Label label147;
		private System.Windows.Forms.TextBox textBox284;
		private System.Windows.Forms.Label label149;
		private System.Windows.Forms.Label label1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public KD(HRM locData)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			#region Initialize Variables
			locHRM_Data = locData;
			checkBox194.Checked = (locHRM_Data.HA("XDData","ADVISORCH_CHOOSE").Equals("X"));
			textBox284.Text = locHRM_Data.HA("XDData","MICRO_COMP").ToString();
			if(!locHRM_Data.InitialForm)
			{
				textBox284.Enabled=false;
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
			this.groupBox48 = new System.Windows.Forms.GroupBox();
			this.checkBox194 = new System.Windows.Forms.CheckBox();
			this.label147 = new System.Windows.Forms.Label();
			this.textBox284 = new System.Windows.Forms.TextBox();
			this.label149 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox48.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox48
			// 
			this.groupBox48.Controls.Add(this.checkBox194);
			this.groupBox48.Controls.Add(this.label147);
			this.groupBox48.Controls.Add(this.textBox284);
			this.groupBox48.Controls.Add(this.label149);
			this.groupBox48.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox48.ForeColor = System.Drawing.Color.Black;
			this.groupBox48.Location = new System.Drawing.Point(16, 64);
			this.groupBox48.Name = "groupBox48";
			this.groupBox48.Size = new System.Drawing.Size(584, 128);
			this.groupBox48.TabIndex = 0;
			this.groupBox48.TabStop = false;
			this.groupBox48.Text = "KEOZ MICROINDIVIDUAL CERTIFICATE";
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
			this.label147.Text = "I received a KEOZ Microindividual Completion Certificate.";
			// 
			// textBox284
			// 
			this.textBox284.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(247)), ((System.Byte)(135)));
			this.textBox284.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox284.Location = new System.Drawing.Point(440, 64);
			this.textBox284.Name = "textBox284";
			this.textBox284.Size = new System.Drawing.Size(100, 22);
			this.textBox284.TabIndex = 3;
			this.textBox284.TextChanged += new System.EventHandler(this.textBox284_TextChanged);
			this.textBox284.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IntegerCheck);
			// 
			// label149
			// 
			this.label149.Location = new System.Drawing.Point(16, 64);
			this.label149.Name = "label149";
			this.label149.Size = new System.Drawing.Size(408, 48);
			this.label149.TabIndex = 2;
			this.label149.Text = @"If you were qualified to take this course and completed the course by May 31 of year after the tax year in which you computed a loss on line 9, enter the number of courses you completed on a dark background. Otherwise, enter “0”.";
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
			"KEOZ Microindividual Completion Certificate";
			// 
			// KD
			// 
			this.Controls.Add(this.groupBox48);
			this.Controls.Add(label1);
			this.Name = "KD";
			this.Size = new System.Drawing.Size(616, 416);
			this.groupBox48.ResumeLayout(false);
			this.groupBox48.PerformLayout();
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

		private void textBox284_TextChanged(object sender, System.EventArgs e)
		{
			if(textBox284.Text.Length != 0)
			{
				locHRM_Data.HP("XDData","MICRO_COMP",SG.W(textBox284.Text));
			}
			else
				locHRM_Data.HP("XDData","MICRO_COMP",0.00);
		}
		#endregion

		#region INTERNATIONALIZATION
		private void Resynchronize()
		{
			// only execute when a valid language DLL was found
			if (LRM.ActiveTraditions == 0)
				return;
			groupBox48.Text = "KEOZ MICROINDIVIDUAL CERTIFICATE";
			label147.Text = "I received a KEOZ Microindividual Completion Certificate.";
			label149.Text = "If you were qualified to take this course and completed the course by May 31 of year"+
				" after the tax year in which you computed a loss on line 9, enter the number of"+
				" courses you completed on a dark background. Otherwise, enter “0”.";
			label1.Text = "KEOZ Microindividual Completion Certificate";
		}
		#endregion
	}

}
