/*
 * A wizard page that shows a group of labels and keeps the HRM object passed to the constructor.
 * Several label texts are literals set in InitializeComponent, and SetLanguage replaces all of
 * them with DO.M texts unless JRM.C is English.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using A;

namespace Wizards
{
	public class WP_Wzp_Ersatzbemessung : System.Windows.Forms.UserControl
	{
		private HRM _welcomePageManager;
		private Label lblName;
		private GroupBox groupBox1;
		private Label lblTaxNo;
		private Label lblConfirmation;
		private Label label1;
		private Label lblDescription;
		private Label lblElsterName;
		private Label lblNotice;
		private System.ComponentModel.Container components = null;
		
				
		public WP_Wzp_Ersatzbemessung( HRM welcomePageManager )
		{
			InitializeComponent();
			this._welcomePageManager = welcomePageManager;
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
		private void InitializeComponent() {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblNotice = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblElsterName = new System.Windows.Forms.Label();
            this.lblConfirmation = new System.Windows.Forms.Label();
            this.lblTaxNo = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblNotice);
            this.groupBox1.Controls.Add(this.lblDescription);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lblElsterName);
            this.groupBox1.Controls.Add(this.lblConfirmation);
            this.groupBox1.Controls.Add(this.lblTaxNo);
            this.groupBox1.Controls.Add(this.lblName);
            this.groupBox1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(16, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(584, 353);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Grunddaten";
            // 
            // lblNotice
            // 
            this.lblNotice.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblNotice.ForeColor = System.Drawing.Color.Maroon;
            this.lblNotice.Location = new System.Drawing.Point(10, 276);
            this.lblNotice.Name = DO.M(1334);
            this.lblNotice.Size = new System.Drawing.Size(568, 61);
            this.lblNotice.TabIndex = 9;
            this.lblNotice.Text = DO.M(634519);
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(24, 207);
            this.lblDescription.Name = DO.M(1360);
            this.lblDescription.Size = new System.Drawing.Size(541, 34);
            this.lblDescription.TabIndex = 6;
            this.lblDescription.Text = DO.M(634833);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.label1.ForeColor = System.Drawing.Color.Maroon;
            this.label1.Location = new System.Drawing.Point(10, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(568, 61);
            this.label1.TabIndex = 8;
            this.label1.Text = "Bitte prüfen Sie Ihre Daten, welche Sie bei Ihrer Registrierung hinterlegt haben." +
    " Bei falschen Angaben, kommt es zu rechtlichen Konsequenzen durch den Datenschut" +
    "z.";
            // 
            // lblElsterName
            // 
            this.lblElsterName.Location = new System.Drawing.Point(24, 175);
            this.lblElsterName.Name = "lblElsterName";
            this.lblElsterName.Size = new System.Drawing.Size(304, 23);
            this.lblElsterName.TabIndex = 5;
            this.lblElsterName.Text = "Elster Name:";
            // 
            // lblConfirmation
            // 
            this.lblConfirmation.Location = new System.Drawing.Point(24, 241);
            this.lblConfirmation.Name = DO.M(635341);
            this.lblConfirmation.Size = new System.Drawing.Size(541, 23);
            this.lblConfirmation.TabIndex = 4;
            this.lblConfirmation.Text = DO.M(635366);
            // 
            // lblTaxNo
            // 
            this.lblTaxNo.Location = new System.Drawing.Point(24, 142);
            this.lblTaxNo.Name = DO.M(629605);
            this.lblTaxNo.Size = new System.Drawing.Size(304, 23);
            this.lblTaxNo.TabIndex = 2;
            this.lblTaxNo.Text = "Sonstige Steuernummer:";
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(24, 105);
            this.lblName.Name = DO.M(629714);
            this.lblName.Size = new System.Drawing.Size(304, 23);
            this.lblName.TabIndex = 0;
            this.lblName.Text = DO.M(635458);
            // 
            // WP_Wzp_Ersatzbemessung
            // 
            this.Controls.Add(this.groupBox1);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "WP_Wzp_Ersatzbemessung";
            this.Size = new System.Drawing.Size(616, 416);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		

		/// <summary>
		/// Setting Handled to true drops the key, so a TextBox sender only receives characters SG.C
		/// accepts for its current text; other senders are left untouched.
		/// </summary>
		private void DigitPress( object sender, KeyPressEventArgs e )
		{
			TextBox textBox = sender as TextBox;
			if( textBox == null )
				return;
			if( SG.C( textBox.Text, e.KeyChar ) )
				e.Handled = false;
			else
				e.Handled = true;
		}

		private void SetEarningsSubjectToIncomeTax( object sender, EventArgs e )
		{
		
		}

        private void TaxAssessmentNo_Changed( object sender, EventArgs e )
		{
		}

        private void Lblname1_BT_Click(object sender, EventArgs e)
        {
  
        }


        private void SetLanguage()
		{
			// In English the designer texts stay; otherwise every label and the group box get
			// replacement texts, including the ones given as literals.
			if( JRM.C == global::A.BLM.English )
				return;

			groupBox1.Text = DO.M(635522);
			lblConfirmation.Text = DO.M(635623);
			lblTaxNo.Text = DO.M(635666);
			lblName.Text = DO.M(635725);
			lblElsterName.Text = DO.M(635768);
			lblDescription.Text = DO.M(635799);
			lblNotice.Text = DO.M(635957);
			label1.Text = DO.M(636317);
		}

	}

}
