/*
 * A wizard page that edits one checkbox and two numeric text boxes whose values live in the HRM
 * object passed to the constructor. The constructor reads each value with HA under the
 * DO.M(307005) section key. Each control's change handler writes its value back with HP under the
 * same key pair. Both text boxes filter typed characters through SG.C, and SetLanguage swaps in
 * other label texts unless JRM.C is English.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using A;

namespace Wizards
{
	public class IncomeTaxWages : System.Windows.Forms.UserControl
	{
		private HRM _welcomePageManager;
		private Label lblIntro;
		private GroupBox groupBox1;
		private CheckBox chkApply;
		private Label lblApply;
		private TextBox txtEarnings;
		private Label lblEarnings;
		private GroupBox groupBox2;
		private TextBox txtWages;
		private Label lblWages;
		private System.ComponentModel.Container components = null;
		
				
		public IncomeTaxWages( HRM welcomePageManager )
		{
			InitializeComponent();
			// This must be set before the lines below, because assigning Checked or Text can raise
			// the change handlers, and they call HP on this field.
			this._welcomePageManager = welcomePageManager;
			this.chkApply.Checked = this._welcomePageManager.HA( DO.M(307005), DO.M(632459) ).Equals( DO.M(297) );
			this.txtEarnings.Text = this._welcomePageManager.HA( DO.M(307005), DO.M(176220) ).ToString();
			this.txtWages.Text = this._welcomePageManager.HA( DO.M(307005), DO.M(158702) ).ToString();
			// When the page is not editable, only the earnings box is disabled; the wages box and
			// the checkbox stay enabled.
			if( !this._welcomePageManager.IsEditable )
				this.txtEarnings.Enabled = false;
			else if( !this.chkApply.Checked ) {
				// An empty stored value counts as unset, so the box defaults to checked, and the
				// CheckedChanged handler then stores DO.M(297).
				if( this._welcomePageManager.HA( DO.M(307005), DO.M(632459) ).Length == 0 )
					this.chkApply.Checked = true;
			}
			this.SetLanguage();
		}
	
		
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkApply = new System.Windows.Forms.CheckBox();
            this.lblApply = new System.Windows.Forms.Label();
            this.txtEarnings = new System.Windows.Forms.TextBox();
            this.lblEarnings = new System.Windows.Forms.Label();
            this.lblIntro = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtWages = new System.Windows.Forms.TextBox();
            this.lblWages = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkApply);
            this.groupBox1.Controls.Add(this.lblApply);
            this.groupBox1.Controls.Add(this.txtEarnings);
            this.groupBox1.Controls.Add(this.lblEarnings);
            this.groupBox1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(16, 152);
            this.groupBox1.Name = DO.M(631819);
            this.groupBox1.Size = new System.Drawing.Size(584, 128);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = DO.M(636729);
            // 
            // chkApply
            // 
            this.chkApply.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.chkApply.Location = new System.Drawing.Point(440, 24);
            this.chkApply.Name = DO.M(631915);
            this.chkApply.Size = new System.Drawing.Size(16, 24);
            this.chkApply.TabIndex = 6;
            this.chkApply.UseVisualStyleBackColor = false;
            this.chkApply.CheckedChanged += new System.EventHandler(this.ApplyCheckBox_CheckedChanged);
            // 
            // lblApply
            // 
            this.lblApply.Location = new System.Drawing.Point(16, 32);
            this.lblApply.Name = DO.M(631938);
            this.lblApply.Size = new System.Drawing.Size(416, 23);
            this.lblApply.TabIndex = 4;
            this.lblApply.Text = DO.M(631967);
            // 
            // txtEarnings
            // 
            this.txtEarnings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.txtEarnings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEarnings.Location = new System.Drawing.Point(440, 64);
            this.txtEarnings.Name = DO.M(632054);
            this.txtEarnings.Size = new System.Drawing.Size(100, 22);
            this.txtEarnings.TabIndex = 3;
            this.txtEarnings.TextChanged += new System.EventHandler(this.SetEarningsSubjectToIncomeTax);
            this.txtEarnings.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DigitPress);
            // 
            // lblEarnings
            // 
            this.lblEarnings.Location = new System.Drawing.Point(16, 64);
            this.lblEarnings.Name = DO.M(632079);
            this.lblEarnings.Size = new System.Drawing.Size(408, 48);
            this.lblEarnings.TabIndex = 2;
            this.lblEarnings.Text = DO.M(632110);
            // 
            // lblIntro
            // 
            this.lblIntro.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.lblIntro.ForeColor = System.Drawing.Color.Black;
            this.lblIntro.Location = new System.Drawing.Point(24, 16);
            this.lblIntro.Name = DO.M(1347);
            this.lblIntro.Size = new System.Drawing.Size(568, 48);
            this.lblIntro.TabIndex = 8;
            this.lblIntro.Text = DO.M(636820);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtWages);
            this.groupBox2.Controls.Add(this.lblWages);
            this.groupBox2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.ForeColor = System.Drawing.Color.Blue;
            this.groupBox2.Location = new System.Drawing.Point(8, 56);
            this.groupBox2.Name = DO.M(324);
            this.groupBox2.Size = new System.Drawing.Size(584, 72);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            // 
            // txtWages
            // 
            this.txtWages.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.txtWages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtWages.Location = new System.Drawing.Point(448, 24);
            this.txtWages.Name = DO.M(636974);
            this.txtWages.Size = new System.Drawing.Size(100, 22);
            this.txtWages.TabIndex = 3;
            this.txtWages.TextChanged += new System.EventHandler(this.SetWages);
            this.txtWages.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DigitPress);
            // 
            // lblWages
            // 
            this.lblWages.ForeColor = System.Drawing.Color.Black;
            this.lblWages.Location = new System.Drawing.Point(16, 24);
            this.lblWages.Name = DO.M(1360);
            this.lblWages.Size = new System.Drawing.Size(408, 32);
            this.lblWages.TabIndex = 2;
            this.lblWages.Text = DO.M(636997);
            // 
            // IncomeTaxWages
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.lblIntro);
            this.Name = DO.M(637084);
            this.Size = new System.Drawing.Size(616, 416);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
		
		private void DigitPress( object sender, KeyPressEventArgs e )
		{
			TextBox textBox = sender as TextBox;
			if( textBox == null )
				return;
			// Setting Handled to true drops the key, so only characters SG.C accepts for the
			// current text reach the box.
			if( SG.C( textBox.Text, e.KeyChar ) )
				e.Handled = false;
			else
				e.Handled = true;
		}

		private void ApplyCheckBox_CheckedChanged( object sender, EventArgs e )
		{
			if( chkApply.Checked )
				this._welcomePageManager.HP( DO.M(307005), DO.M(632459), DO.M(297) );
			else
				this._welcomePageManager.HP( DO.M(307005), DO.M(632459), DO.M(342366) );
		}

		private void SetEarningsSubjectToIncomeTax( object sender, EventArgs e )
		{
			// Empty text stores 0 instead of passing an empty string to SG.W.
			if( txtEarnings.Text.Length != 0 )
				this._welcomePageManager.HP( DO.M(307005), DO.M(176220), SG.W( txtEarnings.Text ) );
			else
				this._welcomePageManager.HP( DO.M(307005), DO.M(176220), 0d );
		}

        private void SetLanguage()
		{
			if( JRM.C == global::A.BLM.English )
				return;
			
			groupBox1.Text = DO.M(637107);
			lblApply.Text = DO.M(632630);
			lblEarnings.Text = DO.M(632697);
			lblIntro.Text = DO.M(637277);
			lblWages.Text = DO.M(637505);
		}

		private void SetWages( object sender, EventArgs e )
		{
			if( txtWages.Text.Length != 0 )
				this._welcomePageManager.HP( DO.M(307005), DO.M(158702), SG.W( txtWages.Text ) );
			else
				this._welcomePageManager.HP( DO.M(307005), DO.M(158702), 0d );
		}

	}

}
