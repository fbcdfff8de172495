using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace A
{
	/// <summary>
	/// Summary description for VD.
	/// </summary>
	public class VD : System.Windows.Forms.UserControl
	{

		#region Private Members
		private HRM locHRM_Data;
		private System.Windows.Forms.GroupBox groupBox38;
		private System.Windows.Forms.CheckBox checkBox194;
		private System.Windows.Forms.Label label147;
		private System.Windows.Forms.Label label1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public VD(HRM locData)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			#region Initialize Variables
			locHRM_Data = locData;
			checkBox194.Checked = (locHRM_Data.HA("XDData","ADVISORCH_CHOOSE").Equals("X"));
			if(locHRM_Data.InitialForm)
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
			this.groupBox38 = new System.Windows.Forms.GroupBox();
			this.checkBox194 = new System.Windows.Forms.CheckBox();
			this.label147 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox38.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox38
			// 
			this.groupBox38.Controls.Add(this.checkBox194);
			this.groupBox38.Controls.Add(this.label147);
			this.groupBox38.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox38.ForeColor = System.Drawing.Color.Black;
			this.groupBox38.Location = new System.Drawing.Point(16, 64);
			this.groupBox38.Name = "groupBox38";
			this.groupBox38.Size = new System.Drawing.Size(584, 127);
			this.groupBox38.TabIndex = 0;
			this.groupBox38.TabStop = false;
			this.groupBox38.Text = "VIRGINIA EARLY DETECTION CERTIFICATE";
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
			this.label147.Text = "I received a Virginia Early Detection Certificate.";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(24, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(568, 56);
			this.label1.TabIndex = 8;
			this.label1.Text = 
			"Virginia Early Detection Certificate";
			// 
			// VD
			// 
			this.Controls.Add(this.groupBox38);
			this.Controls.Add(label1);
			this.Name = "VD";
			this.Size = new System.Drawing.Size(616, 416);
			this.groupBox38.ResumeLayout(false);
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
		#endregion

		#region INTERNATIONALIZATION
		private void Resynchronize()
		{
			// only execute when a valid language DLL was found
			if (LRM.ActiveTraditions == 0)
				return;
			groupBox38.Text = "VIRGINIA EARLY DETECTION CERTIFICATE";
			label147.Text = "I received a Virginia Early Detection Certificate.";
			label1.Text = "Virginia Early Detection Certificate";
		}
		#endregion
	}

}
