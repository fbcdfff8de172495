/*
 * Shows a two-column credit worksheet bound to an HRM return object. Amounts typed for a first and
 * second entry on each row are capped and summed into an Eic column and a Credit column, then
 * reduced by the joint amounts to give subtotals. The constructor reads the return's status, locks
 * some total boxes and calls LoadData. LoadData fills every box from the return, and the shared
 * TextChanged handler sends each edit into Recalculate, which rebuilds both totals from scratch on
 * every call. JM writes the boxes back to the return, and the two buttons open dialogs whose
 * results flow into boxes or fields and then into Recalculate.
 */
using STUDIO32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace A {
	/// <summary>
	/// Text boxes come in row pairs: the ...First and ...Second boxes take typed input, while the
	/// ...EicTextBox and ...CreditTextBox boxes at x 502 and 590 are read-only results written by
	/// Recalculate.
	/// </summary>
	public class YV : System.Windows.Forms.UserControl {
private System.Windows.Forms.GroupBox mainGroupBox;
		private System.Windows.Forms.Label subtotalLabel;
		private System.ComponentModel.Container components = null;
private System.Windows.Forms.Label schoolLabel;
		private System.Windows.Forms.TextBox scheduleEicAmountTextBox;
		private System.Windows.Forms.TextBox schoolFirstTextBox;
		private System.Windows.Forms.TextBox addressAmountTextBox;
		private System.Windows.Forms.Label excessLabel;
		private System.Windows.Forms.TextBox excessFirstTextBox;
		private System.Windows.Forms.TextBox subtotalCreditTextBox;
		private System.Windows.Forms.TextBox earnedFirstTextBox;
		private System.Windows.Forms.Label earnedLabel;
private System.Windows.Forms.TextBox subtotalEicTextBox;
          private System.Windows.Forms.TextBox earnedEicTextBox;
		private System.Windows.Forms.TextBox earnedCreditTextBox;
          private System.Windows.Forms.TextBox excessEicTextBox;
          private System.Windows.Forms.TextBox excessCreditTextBox;
		private System.Windows.Forms.TextBox schoolEicTextBox;
          private System.Windows.Forms.TextBox schoolCreditTextBox;
		private System.Windows.Forms.TextBox addressEicTextBox;
		private System.Windows.Forms.TextBox addressCreditTextBox;
		private System.Windows.Forms.Label eicColumnLabel;
		private System.Windows.Forms.Label creditColumnLabel;
		private System.Windows.Forms.GroupBox headerGroupBox;
		private System.Windows.Forms.Label descriptionLabel;

		/// <summary>
		/// Return object that every load, recalculation and save reads from or writes to; it is
		/// only assigned after InitializeComponent has run.
		/// </summary>
		HRM taxReturn;
		private System.Windows.Forms.TextBox careCreditTextBox;
		private System.Windows.Forms.TextBox careEicTextBox;
		private System.Windows.Forms.Label careCreditLabel;
		private Crownwood.Magic.Controls.GlassButton addressButton;
		private System.Windows.Forms.TextBox jointEicTextBox;
		private System.Windows.Forms.TextBox jointCreditTextBox;
		private System.Windows.Forms.Label jointLabel;
		private System.Windows.Forms.Label otherStatusLabel;
		private System.Windows.Forms.TextBox otherStatusEicTextBox;
		private System.Windows.Forms.TextBox otherStatusCreditTextBox;
		private System.Windows.Forms.TextBox schoolSecondTextBox;
		private System.Windows.Forms.TextBox excessSecondTextBox;
		private System.Windows.Forms.TextBox earnedSecondTextBox;
		private System.Windows.Forms.CheckBox secondDisabledCheckBox;
		private System.Windows.Forms.CheckBox firstDisabledCheckBox;
		private System.Windows.Forms.TextBox firstChildTextBox;
		private System.Windows.Forms.Label childrenLabel;
		private System.Windows.Forms.TextBox secondChildTextBox;
		private System.Windows.Forms.Label earnedAlternateLabel;

          /// <summary>
          /// True when the status read from the return in the constructor equals DO.M(25533); in
          /// Recalculate it limits each row's Credit amount to the smaller caps IDM.R, IDM.D and
          /// IDM.O. It is a different test from the AM check that controls the schedule group.
          /// </summary>
          bool isPublic;
private System.Windows.Forms.GroupBox totalsGroupBox;
		private System.Windows.Forms.GroupBox scheduleEicGroupBox;
		private System.Windows.Forms.TextBox scheduleEicCreditTextBox;
		private Crownwood.Magic.Controls.GlassButton scheduleEicButton;
		private System.Windows.Forms.Label scheduleEicExcessLabel;
		private System.Windows.Forms.TextBox scheduleEicExcessTextBox;
		private System.Windows.Forms.TextBox otherCreditsCreditTextBox;
		private System.Windows.Forms.TextBox otherCreditsEicTextBox;
		private System.Windows.Forms.Label otherCreditsLabel;
		private AA separatorLine1;
		private AA separatorLine2;
		private AA separatorLine3;
		private AA separatorLine4;
		private AA separatorLine5;
		private AA separatorLine6;
		private AA separatorLine7;
		private AA separatorLine8;
		private AA separatorLine9;
		private AA separatorLine10;
		private AA separatorLine11;
		private AA separatorLine12;

		/// <summary>
		/// Held between the schedule dialog, Recalculate and JM, and loaded and saved only when AM
		/// equals DO.M(24891); otherwise they stay 0. Only scheduleEicLineAmount enters the Credit
		/// total directly.
		/// </summary>
		private double scheduleEicLineAmount;
		private double scheduleEicOtherAmount;
		private double scheduleEicAmount;

		/// <summary>
		/// isPublic and the handler removals must be in place before LoadData, because LoadData's
		/// box assignments already trigger recalculations.
		/// </summary>
		public YV( HRM taxReturn ) {
			InitializeComponent( );
			this.taxReturn = taxReturn;
               // HA's result is compared by its string form, so any value whose text matches
               // DO.M(25533) counts as public.
               string status = this.taxReturn.HA(DO.M(26), DO.M(25516)).ToString();
               isPublic = status.Equals(DO.M(25533));

			// On this path the two Credit total boxes become copies of the Eic boxes made in
			// Recalculate under the same condition. They are locked and their handlers detached,
			// so Recalculate's writes to them do not start a nested recalculation.
			if ( !isPublic && ( !taxReturn.AM.Equals( DO.M(24891) ) ) ) {
				jointCreditTextBox.ReadOnly = true;
                    // Window color replaces the entry color given in the designer, so a locked box
                    // looks like the other result boxes.
                    jointCreditTextBox.BackColor = System.Drawing.SystemColors.Window;
				jointCreditTextBox.TextChanged -= new System.EventHandler( AmountTextChanged );
				jointCreditTextBox.Leave -= new System.EventHandler( AmountLeave );
				jointCreditTextBox.KeyPress -= new System.Windows.Forms.KeyPressEventHandler( AmountKeyPress );

				otherStatusCreditTextBox.ReadOnly = true;
                    otherStatusCreditTextBox.BackColor = System.Drawing.SystemColors.Window;
				otherStatusCreditTextBox.TextChanged -= new System.EventHandler( AmountTextChanged );
				otherStatusCreditTextBox.Leave -= new System.EventHandler( AmountLeave );
				otherStatusCreditTextBox.KeyPress -= new System.Windows.Forms.KeyPressEventHandler( AmountKeyPress );

                    // With TY set, the other-status Eic box is locked too, leaving that row with
                    // no editable box.
                    if ( taxReturn.TY ) {
					otherStatusEicTextBox.ReadOnly = true;
                         otherStatusEicTextBox.BackColor = System.Drawing.SystemColors.Window;
				    otherStatusEicTextBox.TextChanged -= new System.EventHandler( AmountTextChanged );
				    otherStatusEicTextBox.Leave -= new System.EventHandler( AmountLeave );
				    otherStatusEicTextBox.KeyPress -= new System.Windows.Forms.KeyPressEventHandler( AmountKeyPress );
                    }
		     }
               else if ( taxReturn.TY ) {
                    // On the remaining paths, TY locks both other-status boxes while the joint
                    // boxes stay editable.
                    otherStatusEicTextBox.ReadOnly = true;
                    otherStatusEicTextBox.BackColor = System.Drawing.SystemColors.Window;
                    otherStatusEicTextBox.TextChanged -= new System.EventHandler( AmountTextChanged );
                    otherStatusEicTextBox.Leave -= new System.EventHandler( AmountLeave );
                    otherStatusEicTextBox.KeyPress -= new System.Windows.Forms.KeyPressEventHandler( AmountKeyPress );

                    otherStatusCreditTextBox.ReadOnly = true;
                    otherStatusCreditTextBox.BackColor = System.Drawing.SystemColors.Window;
                    otherStatusCreditTextBox.TextChanged -= new System.EventHandler( AmountTextChanged );
                    otherStatusCreditTextBox.Leave -= new System.EventHandler( AmountLeave );
                    otherStatusCreditTextBox.KeyPress -= new System.Windows.Forms.KeyPressEventHandler( AmountKeyPress );
               }

	          LoadData( );
		}

/// <summary>
/// Replaces the column, row and button captions with DO.M texts; LoadData calls it only when JRM.C
/// equals BLM._2012.
/// </summary>
private void LoadAlternateTexts( )
		{
               this.eicColumnLabel.Text = DO.M(431269);
               this.creditColumnLabel.Text = DO.M(431302);
			earnedLabel.Text = DO.M(431341);
                    earnedAlternateLabel.Text = DO.M(314139);
			excessLabel.Text = DO.M(431693);
			this.schoolLabel.Text = DO.M(431943);
			addressButton.Text = DO.M(432105);
			subtotalLabel.Text = DO.M(142499);
               this.descriptionLabel.Text = DO.M(432154);
               scheduleEicExcessLabel.Text = DO.M(432442);
			scheduleEicButton.Text = DO.M(432716);
			scheduleEicGroupBox.Text = DO.M(432862);
			this.careCreditLabel.Text = DO.M(432941);
			this.jointLabel.Text = DO.M(433044);
			otherStatusLabel.Text = DO.M(433169);
			otherCreditsLabel.Text = DO.M(433290);
		}

/// <summary>
/// Disposes the designer container only on an explicit dispose, then lets the base control release
/// its child controls.
/// </summary>
protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

/// <summary>
/// Designer layout: each amount box gets its "$0.00" Text before its handlers are attached, so
/// building the controls never calls Recalculate while taxReturn is still unset.
/// </summary>
private void InitializeComponent( )
		{
               this.mainGroupBox = new System.Windows.Forms.GroupBox();
               this.excessFirstTextBox = new System.Windows.Forms.TextBox();
               this.excessLabel = new System.Windows.Forms.Label();
               this.separatorLine1 = new A.AA();
               this.separatorLine2 = new A.AA();
               this.separatorLine3 = new A.AA();
               this.separatorLine4 = new A.AA();
               this.separatorLine5 = new A.AA();
               this.separatorLine6 = new A.AA();
               this.separatorLine7 = new A.AA();
               this.otherCreditsCreditTextBox = new System.Windows.Forms.TextBox();
               this.otherCreditsEicTextBox = new System.Windows.Forms.TextBox();
               this.totalsGroupBox = new System.Windows.Forms.GroupBox();
               this.separatorLine8 = new A.AA();
               this.separatorLine9 = new A.AA();
               this.separatorLine10 = new A.AA();
               this.jointLabel = new System.Windows.Forms.Label();
               this.subtotalLabel = new System.Windows.Forms.Label();
               this.subtotalCreditTextBox = new System.Windows.Forms.TextBox();
               this.subtotalEicTextBox = new System.Windows.Forms.TextBox();
               this.jointCreditTextBox = new System.Windows.Forms.TextBox();
               this.jointEicTextBox = new System.Windows.Forms.TextBox();
               this.otherStatusCreditTextBox = new System.Windows.Forms.TextBox();
               this.otherStatusEicTextBox = new System.Windows.Forms.TextBox();
               this.otherStatusLabel = new System.Windows.Forms.Label();
               this.scheduleEicGroupBox = new System.Windows.Forms.GroupBox();
               this.scheduleEicAmountTextBox = new System.Windows.Forms.TextBox();
               this.separatorLine11 = new A.AA();
               this.separatorLine12 = new A.AA();
               this.scheduleEicExcessTextBox = new System.Windows.Forms.TextBox();
               this.scheduleEicExcessLabel = new System.Windows.Forms.Label();
               this.scheduleEicCreditTextBox = new System.Windows.Forms.TextBox();
               this.scheduleEicButton = new Crownwood.Magic.Controls.GlassButton();
               this.secondChildTextBox = new System.Windows.Forms.TextBox();
               this.firstChildTextBox = new System.Windows.Forms.TextBox();
               this.childrenLabel = new System.Windows.Forms.Label();
               this.secondDisabledCheckBox = new System.Windows.Forms.CheckBox();
               this.firstDisabledCheckBox = new System.Windows.Forms.CheckBox();
               this.schoolSecondTextBox = new System.Windows.Forms.TextBox();
               this.excessSecondTextBox = new System.Windows.Forms.TextBox();
               this.earnedSecondTextBox = new System.Windows.Forms.TextBox();
               this.addressButton = new Crownwood.Magic.Controls.GlassButton();
               this.careCreditTextBox = new System.Windows.Forms.TextBox();
               this.careEicTextBox = new System.Windows.Forms.TextBox();
               this.careCreditLabel = new System.Windows.Forms.Label();
               this.creditColumnLabel = new System.Windows.Forms.Label();
               this.eicColumnLabel = new System.Windows.Forms.Label();
               this.addressCreditTextBox = new System.Windows.Forms.TextBox();
               this.addressEicTextBox = new System.Windows.Forms.TextBox();
               this.schoolCreditTextBox = new System.Windows.Forms.TextBox();
               this.schoolEicTextBox = new System.Windows.Forms.TextBox();
               this.excessCreditTextBox = new System.Windows.Forms.TextBox();
               this.excessEicTextBox = new System.Windows.Forms.TextBox();
               this.earnedCreditTextBox = new System.Windows.Forms.TextBox();
               this.earnedEicTextBox = new System.Windows.Forms.TextBox();
               this.schoolLabel = new System.Windows.Forms.Label();
               this.schoolFirstTextBox = new System.Windows.Forms.TextBox();
               this.addressAmountTextBox = new System.Windows.Forms.TextBox();
               this.earnedFirstTextBox = new System.Windows.Forms.TextBox();
               this.otherCreditsLabel = new System.Windows.Forms.Label();
               this.earnedLabel = new System.Windows.Forms.Label();
               this.earnedAlternateLabel = new System.Windows.Forms.Label();
               this.headerGroupBox = new System.Windows.Forms.GroupBox();
               this.descriptionLabel = new System.Windows.Forms.Label();
               this.mainGroupBox.SuspendLayout();
               this.totalsGroupBox.SuspendLayout();
               this.scheduleEicGroupBox.SuspendLayout();
               this.headerGroupBox.SuspendLayout();
               this.SuspendLayout();
               // 
               // mainGroupBox
               // 
               this.mainGroupBox.Controls.Add(this.excessFirstTextBox);
               this.mainGroupBox.Controls.Add(this.excessLabel);
               this.mainGroupBox.Controls.Add(this.separatorLine1);
               this.mainGroupBox.Controls.Add(this.separatorLine2);
               this.mainGroupBox.Controls.Add(this.separatorLine3);
               this.mainGroupBox.Controls.Add(this.separatorLine4);
               this.mainGroupBox.Controls.Add(this.separatorLine5);
               this.mainGroupBox.Controls.Add(this.separatorLine6);
               this.mainGroupBox.Controls.Add(this.separatorLine7);
               this.mainGroupBox.Controls.Add(this.otherCreditsCreditTextBox);
               this.mainGroupBox.Controls.Add(this.otherCreditsEicTextBox);
               this.mainGroupBox.Controls.Add(this.totalsGroupBox);
               this.mainGroupBox.Controls.Add(this.scheduleEicGroupBox);
               this.mainGroupBox.Controls.Add(this.secondChildTextBox);
               this.mainGroupBox.Controls.Add(this.firstChildTextBox);
               this.mainGroupBox.Controls.Add(this.childrenLabel);
               this.mainGroupBox.Controls.Add(this.secondDisabledCheckBox);
               this.mainGroupBox.Controls.Add(this.firstDisabledCheckBox);
               this.mainGroupBox.Controls.Add(this.schoolSecondTextBox);
               this.mainGroupBox.Controls.Add(this.excessSecondTextBox);
               this.mainGroupBox.Controls.Add(this.earnedSecondTextBox);
               this.mainGroupBox.Controls.Add(this.addressButton);
               this.mainGroupBox.Controls.Add(this.careCreditTextBox);
               this.mainGroupBox.Controls.Add(this.careEicTextBox);
               this.mainGroupBox.Controls.Add(this.careCreditLabel);
               this.mainGroupBox.Controls.Add(this.creditColumnLabel);
               this.mainGroupBox.Controls.Add(this.eicColumnLabel);
               this.mainGroupBox.Controls.Add(this.addressCreditTextBox);
               this.mainGroupBox.Controls.Add(this.addressEicTextBox);
               this.mainGroupBox.Controls.Add(this.schoolCreditTextBox);
               this.mainGroupBox.Controls.Add(this.schoolEicTextBox);
               this.mainGroupBox.Controls.Add(this.excessCreditTextBox);
               this.mainGroupBox.Controls.Add(this.excessEicTextBox);
               this.mainGroupBox.Controls.Add(this.earnedCreditTextBox);
               this.mainGroupBox.Controls.Add(this.earnedEicTextBox);
               this.mainGroupBox.Controls.Add(this.schoolLabel);
               this.mainGroupBox.Controls.Add(this.schoolFirstTextBox);
               this.mainGroupBox.Controls.Add(this.addressAmountTextBox);
               this.mainGroupBox.Controls.Add(this.earnedFirstTextBox);
               this.mainGroupBox.Controls.Add(this.otherCreditsLabel);
               this.mainGroupBox.Controls.Add(this.earnedLabel);
               this.mainGroupBox.Controls.Add(this.earnedAlternateLabel);
               this.mainGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
               this.mainGroupBox.Location = new System.Drawing.Point(13, 48);
               this.mainGroupBox.Name = "mainGroupBox";
               this.mainGroupBox.Size = new System.Drawing.Size(683, 450);
               this.mainGroupBox.TabIndex = 1;
               this.mainGroupBox.TabStop = false;
               // 
               // excessFirstTextBox
               // 
               this.excessFirstTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.excessFirstTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.excessFirstTextBox.Location = new System.Drawing.Point(334, 109);
               this.excessFirstTextBox.Name = "excessFirstTextBox";
               this.excessFirstTextBox.Size = new System.Drawing.Size(72, 20);
               this.excessFirstTextBox.TabIndex = 8;
               this.excessFirstTextBox.Text = "$0.00";
               this.excessFirstTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               this.excessFirstTextBox.TextChanged += new System.EventHandler(this.AmountTextChanged);
               this.excessFirstTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
               this.excessFirstTextBox.Leave += new System.EventHandler(this.AmountLeave);
               // 
               // excessLabel
               // 
               this.excessLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.excessLabel.ForeColor = System.Drawing.Color.Black;
               this.excessLabel.Location = new System.Drawing.Point(8, 82);
               this.excessLabel.Name = "excessLabel";
               this.excessLabel.Size = new System.Drawing.Size(329, 46);
               this.excessLabel.TabIndex = 9;
               this.excessLabel.Text = "Excess earned income loss credit taken in a prior year that must be subtracted fro" +
    "m earned income credit (H1)*";
               // 
               // separatorLine1
               // 
               this.separatorLine1.S = System.Drawing.Color.Black;
               this.separatorLine1.Location = new System.Drawing.Point(11, 199);
               this.separatorLine1.Name = "separatorLine1";
               this.separatorLine1.Size = new System.Drawing.Size(317, 1);
               this.separatorLine1.TabIndex = 55;
               this.separatorLine1.Text = "caLine1";
               // 
               // separatorLine2
               // 
               this.separatorLine2.S = System.Drawing.Color.Black;
               this.separatorLine2.Location = new System.Drawing.Point(11, 162);
               this.separatorLine2.Name = "separatorLine2";
               this.separatorLine2.Size = new System.Drawing.Size(317, 1);
               this.separatorLine2.TabIndex = 53;
               this.separatorLine2.Text = "caLine1";
               // 
               // separatorLine3
               // 
               this.separatorLine3.S = System.Drawing.Color.Black;
               this.separatorLine3.Location = new System.Drawing.Point(11, 128);
               this.separatorLine3.Name = "separatorLine3";
               this.separatorLine3.Size = new System.Drawing.Size(317, 1);
               this.separatorLine3.TabIndex = 54;
               this.separatorLine3.Text = "caLine1";
               // 
               // separatorLine4
               // 
               this.separatorLine4.S = System.Drawing.Color.Black;
               this.separatorLine4.Location = new System.Drawing.Point(11, 80);
               this.separatorLine4.Name = "separatorLine4";
               this.separatorLine4.Size = new System.Drawing.Size(317, 1);
               this.separatorLine4.TabIndex = 53;
               this.separatorLine4.Text = "caLine1";
               // 
               // separatorLine5
               // 
               this.separatorLine5.S = System.Drawing.Color.Black;
               this.separatorLine5.Location = new System.Drawing.Point(11, 29);
               this.separatorLine5.Name = "separatorLine5";
               this.separatorLine5.Size = new System.Drawing.Size(317, 1);
               this.separatorLine5.TabIndex = 52;
               this.separatorLine5.Text = "caLine1";
               // 
               // separatorLine6
               // 
               this.separatorLine6.S = System.Drawing.Color.Black;
               this.separatorLine6.Location = new System.Drawing.Point(9, 268);
               this.separatorLine6.Name = "separatorLine6";
               this.separatorLine6.Size = new System.Drawing.Size(473, 1);
               this.separatorLine6.TabIndex = 51;
               this.separatorLine6.Text = "caLine1";
               // 
               // separatorLine7
               // 
               this.separatorLine7.S = System.Drawing.Color.Black;
               this.separatorLine7.Location = new System.Drawing.Point(11, 235);
               this.separatorLine7.Name = "separatorLine7";
               this.separatorLine7.Size = new System.Drawing.Size(473, 1);
               this.separatorLine7.TabIndex = 50;
               this.separatorLine7.Text = "caLine1";
               // 
               // otherCreditsCreditTextBox
               // 
               this.otherCreditsCreditTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.otherCreditsCreditTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.otherCreditsCreditTextBox.Location = new System.Drawing.Point(590, 216);
               this.otherCreditsCreditTextBox.Name = "otherCreditsCreditTextBox";
               this.otherCreditsCreditTextBox.ReadOnly = true;
               this.otherCreditsCreditTextBox.Size = new System.Drawing.Size(80, 20);
               this.otherCreditsCreditTextBox.TabIndex = 49;
               this.otherCreditsCreditTextBox.Text = "$0.00";
               this.otherCreditsCreditTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // otherCreditsEicTextBox
               // 
               this.otherCreditsEicTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.otherCreditsEicTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.otherCreditsEicTextBox.Location = new System.Drawing.Point(502, 216);
               this.otherCreditsEicTextBox.Name = "otherCreditsEicTextBox";
               this.otherCreditsEicTextBox.ReadOnly = true;
               this.otherCreditsEicTextBox.Size = new System.Drawing.Size(80, 20);
               this.otherCreditsEicTextBox.TabIndex = 48;
               this.otherCreditsEicTextBox.Text = "$0.00";
               this.otherCreditsEicTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // totalsGroupBox
               // 
               this.totalsGroupBox.Controls.Add(this.separatorLine8);
               this.totalsGroupBox.Controls.Add(this.separatorLine9);
               this.totalsGroupBox.Controls.Add(this.separatorLine10);
               this.totalsGroupBox.Controls.Add(this.jointLabel);
               this.totalsGroupBox.Controls.Add(this.subtotalLabel);
               this.totalsGroupBox.Controls.Add(this.subtotalCreditTextBox);
               this.totalsGroupBox.Controls.Add(this.subtotalEicTextBox);
               this.totalsGroupBox.Controls.Add(this.jointCreditTextBox);
               this.totalsGroupBox.Controls.Add(this.jointEicTextBox);
               this.totalsGroupBox.Controls.Add(this.otherStatusCreditTextBox);
               this.totalsGroupBox.Controls.Add(this.otherStatusEicTextBox);
               this.totalsGroupBox.Controls.Add(this.otherStatusLabel);
               this.totalsGroupBox.Location = new System.Drawing.Point(0, 352);
               this.totalsGroupBox.Name = "totalsGroupBox";
               this.totalsGroupBox.Size = new System.Drawing.Size(683, 96);
               this.totalsGroupBox.TabIndex = 4;
               this.totalsGroupBox.TabStop = false;
               // 
               // separatorLine8
               // 
               this.separatorLine8.S = System.Drawing.Color.Black;
               this.separatorLine8.Location = new System.Drawing.Point(9, 86);
               this.separatorLine8.Name = "separatorLine8";
               this.separatorLine8.Size = new System.Drawing.Size(473, 1);
               this.separatorLine8.TabIndex = 53;
               this.separatorLine8.Text = "caLine1";
               // 
               // separatorLine9
               // 
               this.separatorLine9.S = System.Drawing.Color.Black;
               this.separatorLine9.Location = new System.Drawing.Point(11, 60);
               this.separatorLine9.Name = "separatorLine9";
               this.separatorLine9.Size = new System.Drawing.Size(473, 1);
               this.separatorLine9.TabIndex = 52;
               this.separatorLine9.Text = "caLine1";
               // 
               // separatorLine10
               // 
               this.separatorLine10.S = System.Drawing.Color.Black;
               this.separatorLine10.Location = new System.Drawing.Point(11, 34);
               this.separatorLine10.Name = "separatorLine10";
               this.separatorLine10.Size = new System.Drawing.Size(473, 1);
               this.separatorLine10.TabIndex = 51;
               this.separatorLine10.Text = "caLine1";
               // 
               // jointLabel
               // 
               this.jointLabel.AutoSize = true;
               this.jointLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.jointLabel.Location = new System.Drawing.Point(6, 41);
               this.jointLabel.Name = "jointLabel";
               this.jointLabel.Size = new System.Drawing.Size(297, 16);
               this.jointLabel.TabIndex = 33;
               this.jointLabel.Text = "a) Married filing jointly (essentially Column A plus Column C)";
               // 
               // subtotalLabel
               // 
               this.subtotalLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.subtotalLabel.ForeColor = System.Drawing.Color.Black;
               this.subtotalLabel.Location = new System.Drawing.Point(5, 64);
               this.subtotalLabel.Name = "subtotalLabel";
               this.subtotalLabel.Size = new System.Drawing.Size(288, 23);
               this.subtotalLabel.TabIndex = 6;
               this.subtotalLabel.Text = "Subtotal of Amout Listed Above";
               // 
               // subtotalCreditTextBox
               // 
               this.subtotalCreditTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.subtotalCreditTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.subtotalCreditTextBox.Location = new System.Drawing.Point(590, 67);
               this.subtotalCreditTextBox.Name = "subtotalCreditTextBox";
               this.subtotalCreditTextBox.ReadOnly = true;
               this.subtotalCreditTextBox.Size = new System.Drawing.Size(80, 20);
               this.subtotalCreditTextBox.TabIndex = 7;
               this.subtotalCreditTextBox.Text = "$0.00";
               this.subtotalCreditTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // subtotalEicTextBox
               // 
               this.subtotalEicTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.subtotalEicTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.subtotalEicTextBox.Location = new System.Drawing.Point(502, 67);
               this.subtotalEicTextBox.Name = "subtotalEicTextBox";
               this.subtotalEicTextBox.ReadOnly = true;
               this.subtotalEicTextBox.Size = new System.Drawing.Size(80, 20);
               this.subtotalEicTextBox.TabIndex = 16;
               this.subtotalEicTextBox.Text = "$0.00";
               this.subtotalEicTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // jointCreditTextBox
               // 
               this.jointCreditTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.jointCreditTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.jointCreditTextBox.Location = new System.Drawing.Point(590, 41);
               this.jointCreditTextBox.Name = "jointCreditTextBox";
               this.jointCreditTextBox.Size = new System.Drawing.Size(80, 20);
               this.jointCreditTextBox.TabIndex = 31;
               this.jointCreditTextBox.Text = "$0.00";
               this.jointCreditTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               this.jointCreditTextBox.TextChanged += new System.EventHandler(this.AmountTextChanged);
               this.jointCreditTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
               this.jointCreditTextBox.Leave += new System.EventHandler(this.AmountLeave);
               // 
               // jointEicTextBox
               // 
               this.jointEicTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.jointEicTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.jointEicTextBox.Location = new System.Drawing.Point(502, 41);
               this.jointEicTextBox.Name = "jointEicTextBox";
               this.jointEicTextBox.Size = new System.Drawing.Size(80, 20);
               this.jointEicTextBox.TabIndex = 32;
               this.jointEicTextBox.Text = "$0.00";
               this.jointEicTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               this.jointEicTextBox.TextChanged += new System.EventHandler(this.AmountTextChanged);
               this.jointEicTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
               this.jointEicTextBox.Leave += new System.EventHandler(this.AmountLeave);
               // 
               // otherStatusCreditTextBox
               // 
               this.otherStatusCreditTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.otherStatusCreditTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.otherStatusCreditTextBox.Location = new System.Drawing.Point(590, 15);
               this.otherStatusCreditTextBox.Name = "otherStatusCreditTextBox";
               this.otherStatusCreditTextBox.Size = new System.Drawing.Size(80, 20);
               this.otherStatusCreditTextBox.TabIndex = 34;
               this.otherStatusCreditTextBox.Text = "$0.00";
               this.otherStatusCreditTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               this.otherStatusCreditTextBox.TextChanged += new System.EventHandler(this.AmountTextChanged);
               this.otherStatusCreditTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
               this.otherStatusCreditTextBox.Leave += new System.EventHandler(this.AmountLeave);
               // 
               // otherStatusEicTextBox
               // 
               this.otherStatusEicTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.otherStatusEicTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.otherStatusEicTextBox.Location = new System.Drawing.Point(502, 15);
               this.otherStatusEicTextBox.Name = "otherStatusEicTextBox";
               this.otherStatusEicTextBox.Size = new System.Drawing.Size(80, 20);
               this.otherStatusEicTextBox.TabIndex = 35;
               this.otherStatusEicTextBox.Text = "$0.00";
               this.otherStatusEicTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               this.otherStatusEicTextBox.TextChanged += new System.EventHandler(this.AmountTextChanged);
               this.otherStatusEicTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
               this.otherStatusEicTextBox.Leave += new System.EventHandler(this.AmountLeave);
               // 
               // otherStatusLabel
               // 
               this.otherStatusLabel.AutoSize = true;
               this.otherStatusLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.otherStatusLabel.Location = new System.Drawing.Point(6, 15);
               this.otherStatusLabel.Name = "otherStatusLabel";
               this.otherStatusLabel.Size = new System.Drawing.Size(322, 16);
               this.otherStatusLabel.TabIndex = 36;
               this.otherStatusLabel.Text = "   b) All other filing statuses  (essentially Column A plus Column B)";
               // 
               // scheduleEicGroupBox
               // 
               this.scheduleEicGroupBox.Controls.Add(this.scheduleEicAmountTextBox);
               this.scheduleEicGroupBox.Controls.Add(this.separatorLine11);
               this.scheduleEicGroupBox.Controls.Add(this.separatorLine12);
               this.scheduleEicGroupBox.Controls.Add(this.scheduleEicExcessTextBox);
               this.scheduleEicGroupBox.Controls.Add(this.scheduleEicExcessLabel);
               this.scheduleEicGroupBox.Controls.Add(this.scheduleEicCreditTextBox);
               this.scheduleEicGroupBox.Controls.Add(this.scheduleEicButton);
               this.scheduleEicGroupBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.scheduleEicGroupBox.Location = new System.Drawing.Point(0, 270);
               this.scheduleEicGroupBox.Name = "scheduleEicGroupBox";
               this.scheduleEicGroupBox.Size = new System.Drawing.Size(683, 98);
               this.scheduleEicGroupBox.TabIndex = 5;
               this.scheduleEicGroupBox.TabStop = false;
               this.scheduleEicGroupBox.Text = "Schedule EIC";
               // 
               // scheduleEicAmountTextBox
               // 
               this.scheduleEicAmountTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.scheduleEicAmountTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.scheduleEicAmountTextBox.Location = new System.Drawing.Point(502, 20);
               this.scheduleEicAmountTextBox.Name = "scheduleEicAmountTextBox";
               this.scheduleEicAmountTextBox.ReadOnly = true;
               this.scheduleEicAmountTextBox.Size = new System.Drawing.Size(80, 21);
               this.scheduleEicAmountTextBox.TabIndex = 53;
               this.scheduleEicAmountTextBox.Text = "$0.00";
               this.scheduleEicAmountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // separatorLine11
               // 
               this.separatorLine11.S = System.Drawing.Color.Black;
               this.separatorLine11.Location = new System.Drawing.Point(9, 43);
               this.separatorLine11.Name = "separatorLine11";
               this.separatorLine11.Size = new System.Drawing.Size(571, 1);
               this.separatorLine11.TabIndex = 52;
               this.separatorLine11.Text = "caLine1";
               // 
               // separatorLine12
               // 
               this.separatorLine12.S = System.Drawing.Color.Black;
               this.separatorLine12.Location = new System.Drawing.Point(9, 79);
               this.separatorLine12.Name = "separatorLine12";
               this.separatorLine12.Size = new System.Drawing.Size(571, 1);
               this.separatorLine12.TabIndex = 51;
               this.separatorLine12.Text = "caLine1";
               // 
               // scheduleEicExcessTextBox
               // 
               this.scheduleEicExcessTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.scheduleEicExcessTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.scheduleEicExcessTextBox.Location = new System.Drawing.Point(590, 59);
               this.scheduleEicExcessTextBox.Name = "scheduleEicExcessTextBox";
               this.scheduleEicExcessTextBox.Size = new System.Drawing.Size(80, 21);
               this.scheduleEicExcessTextBox.TabIndex = 38;
               this.scheduleEicExcessTextBox.Text = "$0.00";
               this.scheduleEicExcessTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               this.scheduleEicExcessTextBox.TextChanged += new System.EventHandler(this.AmountTextChanged);
               this.scheduleEicExcessTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
               this.scheduleEicExcessTextBox.Leave += new System.EventHandler(this.AmountLeave);
               // 
               // scheduleEicExcessLabel
               // 
               this.scheduleEicExcessLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.scheduleEicExcessLabel.Location = new System.Drawing.Point(6, 47);
               this.scheduleEicExcessLabel.Name = "scheduleEicExcessLabel";
               this.scheduleEicExcessLabel.Size = new System.Drawing.Size(558, 29);
               this.scheduleEicExcessLabel.TabIndex = 37;
               this.scheduleEicExcessLabel.Text = "a is greater than line 92 subtract line 92 from line a";
               this.scheduleEicExcessLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
               // 
               // scheduleEicCreditTextBox
               // 
               this.scheduleEicCreditTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.scheduleEicCreditTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.scheduleEicCreditTextBox.Location = new System.Drawing.Point(590, 20);
               this.scheduleEicCreditTextBox.Name = "scheduleEicCreditTextBox";
               this.scheduleEicCreditTextBox.ReadOnly = true;
               this.scheduleEicCreditTextBox.Size = new System.Drawing.Size(80, 21);
               this.scheduleEicCreditTextBox.TabIndex = 32;
               this.scheduleEicCreditTextBox.Text = "$0.00";
               this.scheduleEicCreditTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // scheduleEicButton
               // 
               this.scheduleEicButton.BackColor = System.Drawing.Color.Gray;
               this.scheduleEicButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.scheduleEicButton.ForeColor = System.Drawing.Color.Blue;
               this.scheduleEicButton.GlowColor = System.Drawing.Color.Red;
               this.scheduleEicButton.Location = new System.Drawing.Point(9, 18);
               this.scheduleEicButton.Name = "scheduleEicButton";
               this.scheduleEicButton.Size = new System.Drawing.Size(484, 24);
               this.scheduleEicButton.TabIndex = 31;
               this.scheduleEicButton.Text = "(a) Earned Income Credit ( from line 72)";
               this.scheduleEicButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
               this.scheduleEicButton.Click += new System.EventHandler(this.ScheduleEicButtonClick);
               // 
               // secondChildTextBox
               // 
               this.secondChildTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.secondChildTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.secondChildTextBox.Location = new System.Drawing.Point(411, 10);
               this.secondChildTextBox.MaxLength = 31;
               this.secondChildTextBox.Name = "secondChildTextBox";
               this.secondChildTextBox.Size = new System.Drawing.Size(72, 20);
               this.secondChildTextBox.TabIndex = 45;
               // 
               // firstChildTextBox
               // 
               this.firstChildTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.firstChildTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.firstChildTextBox.Location = new System.Drawing.Point(333, 10);
               this.firstChildTextBox.MaxLength = 31;
               this.firstChildTextBox.Name = "firstChildTextBox";
               this.firstChildTextBox.Size = new System.Drawing.Size(72, 20);
               this.firstChildTextBox.TabIndex = 44;
               // 
               // childrenLabel
               // 
               this.childrenLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.childrenLabel.ForeColor = System.Drawing.Color.Black;
               this.childrenLabel.Location = new System.Drawing.Point(8, 10);
               this.childrenLabel.Name = "childrenLabel";
               this.childrenLabel.Size = new System.Drawing.Size(295, 16);
               this.childrenLabel.TabIndex = 42;
               this.childrenLabel.Text = "Qualifying Children:   Enter nmbr and checkbox if disabled";
               this.childrenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
               // 
               // secondDisabledCheckBox
               // 
               this.secondDisabledCheckBox.AutoSize = true;
               this.secondDisabledCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.secondDisabledCheckBox.Location = new System.Drawing.Point(468, 41);
               this.secondDisabledCheckBox.Name = "secondDisabledCheckBox";
               this.secondDisabledCheckBox.Size = new System.Drawing.Size(15, 14);
               this.secondDisabledCheckBox.TabIndex = 41;
               this.secondDisabledCheckBox.UseVisualStyleBackColor = false;
               this.secondDisabledCheckBox.CheckedChanged += new System.EventHandler(this.SecondDisabledCheckedChanged);
               // 
               // firstDisabledCheckBox
               // 
               this.firstDisabledCheckBox.AutoSize = true;
               this.firstDisabledCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.firstDisabledCheckBox.Location = new System.Drawing.Point(391, 41);
               this.firstDisabledCheckBox.Name = "firstDisabledCheckBox";
               this.firstDisabledCheckBox.Size = new System.Drawing.Size(15, 14);
               this.firstDisabledCheckBox.TabIndex = 40;
               this.firstDisabledCheckBox.UseVisualStyleBackColor = false;
               this.firstDisabledCheckBox.CheckedChanged += new System.EventHandler(this.FirstDisabledCheckedChanged);
               // 
               // schoolSecondTextBox
               // 
               this.schoolSecondTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.schoolSecondTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.schoolSecondTextBox.Location = new System.Drawing.Point(412, 143);
               this.schoolSecondTextBox.Name = "schoolSecondTextBox";
               this.schoolSecondTextBox.Size = new System.Drawing.Size(72, 20);
               this.schoolSecondTextBox.TabIndex = 39;
               this.schoolSecondTextBox.Text = "$0.00";
               this.schoolSecondTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               this.schoolSecondTextBox.TextChanged += new System.EventHandler(this.AmountTextChanged);
               this.schoolSecondTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
               this.schoolSecondTextBox.Leave += new System.EventHandler(this.AmountLeave);
               // 
               // excessSecondTextBox
               // 
               this.excessSecondTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.excessSecondTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.excessSecondTextBox.Location = new System.Drawing.Point(412, 109);
               this.excessSecondTextBox.Name = "excessSecondTextBox";
               this.excessSecondTextBox.Size = new System.Drawing.Size(72, 20);
               this.excessSecondTextBox.TabIndex = 38;
               this.excessSecondTextBox.Text = "$0.00";
               this.excessSecondTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               this.excessSecondTextBox.TextChanged += new System.EventHandler(this.AmountTextChanged);
               this.excessSecondTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
               this.excessSecondTextBox.Leave += new System.EventHandler(this.AmountLeave);
               // 
               // earnedSecondTextBox
               // 
               this.earnedSecondTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.earnedSecondTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.earnedSecondTextBox.Location = new System.Drawing.Point(412, 61);
               this.earnedSecondTextBox.Name = "earnedSecondTextBox";
               this.earnedSecondTextBox.Size = new System.Drawing.Size(72, 20);
               this.earnedSecondTextBox.TabIndex = 37;
               this.earnedSecondTextBox.Text = "$0.00";
               this.earnedSecondTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               this.earnedSecondTextBox.TextChanged += new System.EventHandler(this.AmountTextChanged);
               this.earnedSecondTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
               this.earnedSecondTextBox.Leave += new System.EventHandler(this.AmountLeave);
               // 
               // addressButton
               // 
               this.addressButton.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.addressButton.ForeColor = System.Drawing.Color.Blue;
               this.addressButton.GlowColor = System.Drawing.Color.Red;
               this.addressButton.Location = new System.Drawing.Point(9, 171);
               this.addressButton.Name = "addressButton";
               this.addressButton.Size = new System.Drawing.Size(298, 24);
               this.addressButton.TabIndex = 30;
               this.addressButton.Text = "taxpayer had more than 1 post 8/96 permanent addr (2)";
               this.addressButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
               this.addressButton.Click += new System.EventHandler(this.AddressButtonClick);
               // 
               // careCreditTextBox
               // 
               this.careCreditTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.careCreditTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.careCreditTextBox.Location = new System.Drawing.Point(590, 249);
               this.careCreditTextBox.Name = "careCreditTextBox";
               this.careCreditTextBox.ReadOnly = true;
               this.careCreditTextBox.Size = new System.Drawing.Size(80, 20);
               this.careCreditTextBox.TabIndex = 29;
               this.careCreditTextBox.Text = "$0.00";
               this.careCreditTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // careEicTextBox
               // 
               this.careEicTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.careEicTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.careEicTextBox.Location = new System.Drawing.Point(502, 249);
               this.careEicTextBox.Name = "careEicTextBox";
               this.careEicTextBox.ReadOnly = true;
               this.careEicTextBox.Size = new System.Drawing.Size(80, 20);
               this.careEicTextBox.TabIndex = 28;
               this.careEicTextBox.Text = "$0.00";
               this.careEicTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // careCreditLabel
               // 
               this.careCreditLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.careCreditLabel.ForeColor = System.Drawing.Color.Black;
               this.careCreditLabel.Location = new System.Drawing.Point(8, 249);
               this.careCreditLabel.Name = "careCreditLabel";
               this.careCreditLabel.Size = new System.Drawing.Size(312, 23);
               this.careCreditLabel.TabIndex = 27;
               this.careCreditLabel.Text = "(i) Child and dependent care credit (from line 82)";
               // 
               // creditColumnLabel
               // 
               this.creditColumnLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.creditColumnLabel.ForeColor = System.Drawing.Color.Black;
               this.creditColumnLabel.Location = new System.Drawing.Point(590, 23);
               this.creditColumnLabel.Name = "creditColumnLabel";
               this.creditColumnLabel.Size = new System.Drawing.Size(80, 32);
               this.creditColumnLabel.TabIndex = 26;
               this.creditColumnLabel.Text = "More than Line 1";
               this.creditColumnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
               // 
               // eicColumnLabel
               // 
               this.eicColumnLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.eicColumnLabel.ForeColor = System.Drawing.Color.Black;
               this.eicColumnLabel.Location = new System.Drawing.Point(502, 23);
               this.eicColumnLabel.Name = "eicColumnLabel";
               this.eicColumnLabel.Size = new System.Drawing.Size(80, 32);
               this.eicColumnLabel.TabIndex = 25;
               this.eicColumnLabel.Text = "Schedule 2-Line 1";
               this.eicColumnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
               // 
               // addressCreditTextBox
               // 
               this.addressCreditTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.addressCreditTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.addressCreditTextBox.Location = new System.Drawing.Point(590, 181);
               this.addressCreditTextBox.Name = "addressCreditTextBox";
               this.addressCreditTextBox.ReadOnly = true;
               this.addressCreditTextBox.Size = new System.Drawing.Size(80, 20);
               this.addressCreditTextBox.TabIndex = 24;
               this.addressCreditTextBox.Text = "$0.00";
               this.addressCreditTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // addressEicTextBox
               // 
               this.addressEicTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.addressEicTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.addressEicTextBox.Location = new System.Drawing.Point(502, 181);
               this.addressEicTextBox.Name = "addressEicTextBox";
               this.addressEicTextBox.ReadOnly = true;
               this.addressEicTextBox.Size = new System.Drawing.Size(80, 20);
               this.addressEicTextBox.TabIndex = 23;
               this.addressEicTextBox.Text = "$0.00";
               this.addressEicTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // schoolCreditTextBox
               // 
               this.schoolCreditTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.schoolCreditTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.schoolCreditTextBox.Location = new System.Drawing.Point(590, 143);
               this.schoolCreditTextBox.Name = "schoolCreditTextBox";
               this.schoolCreditTextBox.ReadOnly = true;
               this.schoolCreditTextBox.Size = new System.Drawing.Size(80, 20);
               this.schoolCreditTextBox.TabIndex = 22;
               this.schoolCreditTextBox.Text = "$0.00";
               this.schoolCreditTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // schoolEicTextBox
               // 
               this.schoolEicTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.schoolEicTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.schoolEicTextBox.Location = new System.Drawing.Point(502, 143);
               this.schoolEicTextBox.Name = "schoolEicTextBox";
               this.schoolEicTextBox.ReadOnly = true;
               this.schoolEicTextBox.Size = new System.Drawing.Size(80, 20);
               this.schoolEicTextBox.TabIndex = 21;
               this.schoolEicTextBox.Text = "$0.00";
               this.schoolEicTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // excessCreditTextBox
               // 
               this.excessCreditTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.excessCreditTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.excessCreditTextBox.Location = new System.Drawing.Point(590, 109);
               this.excessCreditTextBox.Name = "excessCreditTextBox";
               this.excessCreditTextBox.ReadOnly = true;
               this.excessCreditTextBox.Size = new System.Drawing.Size(80, 20);
               this.excessCreditTextBox.TabIndex = 20;
               this.excessCreditTextBox.Text = "$0.00";
               this.excessCreditTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // excessEicTextBox
               // 
               this.excessEicTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.excessEicTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.excessEicTextBox.Location = new System.Drawing.Point(502, 109);
               this.excessEicTextBox.Name = "excessEicTextBox";
               this.excessEicTextBox.ReadOnly = true;
               this.excessEicTextBox.Size = new System.Drawing.Size(80, 20);
               this.excessEicTextBox.TabIndex = 19;
               this.excessEicTextBox.Text = "$0.00";
               this.excessEicTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // earnedCreditTextBox
               // 
               this.earnedCreditTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.earnedCreditTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.earnedCreditTextBox.Location = new System.Drawing.Point(590, 61);
               this.earnedCreditTextBox.Name = "earnedCreditTextBox";
               this.earnedCreditTextBox.ReadOnly = true;
               this.earnedCreditTextBox.Size = new System.Drawing.Size(80, 20);
               this.earnedCreditTextBox.TabIndex = 18;
               this.earnedCreditTextBox.Text = "$0.00";
               this.earnedCreditTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // earnedEicTextBox
               // 
               this.earnedEicTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.earnedEicTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.earnedEicTextBox.Location = new System.Drawing.Point(502, 61);
               this.earnedEicTextBox.Name = "earnedEicTextBox";
               this.earnedEicTextBox.ReadOnly = true;
               this.earnedEicTextBox.Size = new System.Drawing.Size(80, 20);
               this.earnedEicTextBox.TabIndex = 17;
               this.earnedEicTextBox.Text = "$0.00";
               this.earnedEicTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               // 
               // schoolLabel
               // 
               this.schoolLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.schoolLabel.ForeColor = System.Drawing.Color.Black;
               this.schoolLabel.Location = new System.Drawing.Point(6, 130);
               this.schoolLabel.Name = "schoolLabel";
               this.schoolLabel.Size = new System.Drawing.Size(312, 32);
               this.schoolLabel.TabIndex = 15;
               this.schoolLabel.Text = "taxpayer was enrolled in school less than full time taking less than 12 credits per" +
    " semester";
               // 
               // schoolFirstTextBox
               // 
               this.schoolFirstTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.schoolFirstTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.schoolFirstTextBox.Location = new System.Drawing.Point(334, 143);
               this.schoolFirstTextBox.Name = "schoolFirstTextBox";
               this.schoolFirstTextBox.Size = new System.Drawing.Size(72, 20);
               this.schoolFirstTextBox.TabIndex = 14;
               this.schoolFirstTextBox.Text = "$0.00";
               this.schoolFirstTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               this.schoolFirstTextBox.TextChanged += new System.EventHandler(this.AmountTextChanged);
               this.schoolFirstTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
               this.schoolFirstTextBox.Leave += new System.EventHandler(this.AmountLeave);
               // 
               // addressAmountTextBox
               // 
               this.addressAmountTextBox.BackColor = System.Drawing.SystemColors.Window;
               this.addressAmountTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.addressAmountTextBox.Location = new System.Drawing.Point(334, 180);
               this.addressAmountTextBox.Name = "addressAmountTextBox";
               this.addressAmountTextBox.ReadOnly = true;
               this.addressAmountTextBox.Size = new System.Drawing.Size(150, 20);
               this.addressAmountTextBox.TabIndex = 13;
               this.addressAmountTextBox.Text = "$0.00";
               this.addressAmountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               this.addressAmountTextBox.Click += new System.EventHandler(this.AddressAmountClick);
               this.addressAmountTextBox.TextChanged += new System.EventHandler(this.AmountTextChanged);
               this.addressAmountTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
               this.addressAmountTextBox.Leave += new System.EventHandler(this.AmountLeave);
               // 
               // earnedFirstTextBox
               // 
               this.earnedFirstTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
               this.earnedFirstTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.earnedFirstTextBox.Location = new System.Drawing.Point(334, 61);
               this.earnedFirstTextBox.Name = "earnedFirstTextBox";
               this.earnedFirstTextBox.Size = new System.Drawing.Size(72, 20);
               this.earnedFirstTextBox.TabIndex = 5;
               this.earnedFirstTextBox.Text = "$0.00";
               this.earnedFirstTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
               this.earnedFirstTextBox.TextChanged += new System.EventHandler(this.AmountTextChanged);
               this.earnedFirstTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AmountKeyPress);
               this.earnedFirstTextBox.Leave += new System.EventHandler(this.AmountLeave);
               // 
               // otherCreditsLabel
               // 
               this.otherCreditsLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.otherCreditsLabel.ForeColor = System.Drawing.Color.Black;
               this.otherCreditsLabel.Location = new System.Drawing.Point(8, 216);
               this.otherCreditsLabel.Name = "otherCreditsLabel";
               this.otherCreditsLabel.Size = new System.Drawing.Size(459, 23);
               this.otherCreditsLabel.TabIndex = 47;
               this.otherCreditsLabel.Text = "Other credits  Schedule 2-Line 12 + 18  and from Income tax return:  Line 26, Line" +
    " 50";
               // 
               // earnedLabel
               // 
               this.earnedLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.earnedLabel.ForeColor = System.Drawing.Color.Black;
               this.earnedLabel.Location = new System.Drawing.Point(8, 32);
               this.earnedLabel.Name = "earnedLabel";
               this.earnedLabel.Size = new System.Drawing.Size(329, 49);
               this.earnedLabel.TabIndex = 2;
               this.earnedLabel.Text = "(*) taxpayer maintained a home at some time in the year for more than 6 months of " +
    "children other than children listed in 1-3";
               this.earnedLabel.Visible = false;
               // 
               // earnedAlternateLabel
               // 
               this.earnedAlternateLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.earnedAlternateLabel.ForeColor = System.Drawing.Color.Black;
               this.earnedAlternateLabel.Location = new System.Drawing.Point(8, 61);
               this.earnedAlternateLabel.Name = "earnedAlternateLabel";
               this.earnedAlternateLabel.Size = new System.Drawing.Size(329, 16);
               this.earnedAlternateLabel.TabIndex = 46;
               this.earnedAlternateLabel.Text = "(4)  Amount earned taken from Line 11and Item 6a tax return";
               this.earnedAlternateLabel.Visible = false;
               // 
               // headerGroupBox
               // 
               this.headerGroupBox.Controls.Add(this.descriptionLabel);
               this.headerGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
               this.headerGroupBox.Location = new System.Drawing.Point(13, 3);
               this.headerGroupBox.Name = "headerGroupBox";
               this.headerGroupBox.Size = new System.Drawing.Size(683, 48);
               this.headerGroupBox.TabIndex = 3;
               this.headerGroupBox.TabStop = false;
               // 
               // descriptionLabel
               // 
               this.descriptionLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
               this.descriptionLabel.ForeColor = System.Drawing.Color.Black;
               this.descriptionLabel.Location = new System.Drawing.Point(8, 10);
               this.descriptionLabel.Name = "descriptionLabel";
               this.descriptionLabel.Size = new System.Drawing.Size(669, 32);
               this.descriptionLabel.TabIndex = 3;
               this.descriptionLabel.Text = "This credit is allowed to a qualified taxpayer who qualifies for the IRS earned inc" +
    "ome credit.";
               // 
               // YV
               // 
               this.BackColor = System.Drawing.SystemColors.Control;
               this.Controls.Add(this.headerGroupBox);
               this.Controls.Add(this.mainGroupBox);
               this.Name = "YV";
               this.Size = new System.Drawing.Size(720, 514);
               this.mainGroupBox.ResumeLayout(false);
               this.mainGroupBox.PerformLayout();
               this.totalsGroupBox.ResumeLayout(false);
               this.totalsGroupBox.PerformLayout();
               this.scheduleEicGroupBox.ResumeLayout(false);
               this.scheduleEicGroupBox.PerformLayout();
               this.headerGroupBox.ResumeLayout(false);
               this.ResumeLayout(false);

		}
/// <summary>
/// Shared TextChanged handler for every editable amount box; it cleans and validates the text, then
/// recalculates all totals.
/// </summary>
private void AmountTextChanged( object sender, System.EventArgs e ) {
			try {
				if ( sender != null ) {
					TextBox textBox = sender as TextBox;
					if ( textBox == null )
                                   return;
                         
                         // When removing DO.M(69578) changes the text, the assignment raises
                         // TextChanged again, so a nested call handles the stripped value first.
                         textBox.Text = textBox.Text.Replace(DO.M(69578), "");

                         double value;
					// Text that still fails to parse is replaced with DO.M(300), and no totals are
					// computed in this call; that assignment raises TextChanged again when it
					// changes the text.
					if ( !double.TryParse( textBox.Text, out value ) ) {
						textBox.Text = DO.M(300);
						return;
					}
				}
				// Reached directly when sender is null, which is how JM forces a recalculation.
				// Any exception is swallowed, leaving the boxes as they were last written.
				Recalculate( );
			}
			catch ( System.Exception ) {
			}
		}

		/// <summary>
		/// newEIC accumulates the Eic column and taxCredits the Credit column. TempT and TempN hold
		/// the current row's two displayed values and are reset for each row, so every call starts
		/// from zero and can safely repeat.
		/// </summary>
		private void Recalculate( ) {
			double newEIC = 0;
			double taxCredits = 0;
			double N = 0, TempT = 0, TempN = 0;

			try {
				// Earned income row.
				TempT = 0;
				TempN = 0;

				// An empty box skips its entry; SG.W turns the box text into a number.
				if ( earnedFirstTextBox.Text.Length != 0 ) {
					N = SG.W( earnedFirstTextBox.Text );

                              // Eic side is capped at IDM.W. For example, with caps W=3000 and
                              // R=2000 and N=5000 on a public worksheet: unchecked gives Eic 3000
                              // and Credit 2000, while checked gives 5000 in both.
                              double SS = N > IDM.W ? IDM.W : N;

					TempN = SS;
					TempT = SS;

					// When checked, the full amount is used.
					if ( firstDisabledCheckBox.Checked ) {
						TempT = TempN = N;
					}

					if ( isPublic ) {
						// Public, if not checked, can't take more than the normal
                              // amount.
                              if (!firstDisabledCheckBox.Checked) {
                                   TempN = N > IDM.R ? IDM.R : N;
                              } else {
                                   TempN = N;
                              }
					}

					taxCredits += TempN;
					newEIC += TempT;
				}

				// The second entry follows the same rules but adds into TempT and TempN, so the
				// row shows the sum of both entries.
				if ( earnedSecondTextBox.Text.Length != 0 ) {
					N = SG.W( earnedSecondTextBox.Text );

                              double T = N > IDM.W ?
						IDM.W : N;

					// When checked, the full amount is used.
					if ( secondDisabledCheckBox.Checked )
						T = N;

					double TC = T;

					if ( isPublic ) {
						// Public, if not checked, can't take more than the normal
						// amount.
						if ( !secondDisabledCheckBox.Checked )
							TC = N > IDM.R ? IDM.R : N;
						else
							TC = N;
					}

					TempT += T;
					TempN += TC;

					taxCredits += TC;
					newEIC += T;
				}

				earnedEicTextBox.Text = SG.N( TempT );
				earnedCreditTextBox.Text = SG.N( TempN );

				// Excess credit row.
				TempT = 0;
				TempN = 0;

				if ( excessFirstTextBox.Text.Length != 0 ) {
					// Excess row: Eic is capped at IDM.Q, and public worksheets cap Credit at
					// IDM.D instead. No checkbox override applies here.
					N = SG.W( excessFirstTextBox.Text );

                              double SS = N > IDM.Q ? IDM.Q : N;

					TempN = SS;
					TempT = SS;

					if ( isPublic )
						// For public, not more than the normal amount.
						TempN = N > IDM.D ?
							IDM.D : N;

					taxCredits += TempN;
					newEIC += TempT;
				}

				if ( excessSecondTextBox.Text.Length != 0 ) {
					N = SG.W( excessSecondTextBox.Text );

                              double T = N > IDM.Q ? IDM.Q : N;

					double TC = T;

					if ( isPublic )
						// For public, not more than the normal amount.
						TC = N > IDM.D ?
							IDM.D : N;

					TempT += T;
					TempN += TC;

					taxCredits += TC;
					newEIC += T;
				}

				excessEicTextBox.Text = SG.N( TempT );
				this.excessCreditTextBox.Text = SG.N( TempN );

				// School enrollment row.
				TempT = 0;
				TempN = 0;

				if ( this.schoolFirstTextBox.Text.Length != 0 ) {
					// School row: Eic is capped at IDM.L, and public worksheets cap Credit at
					// IDM.O.
					N = SG.W( this.schoolFirstTextBox.Text );

                              double SS = N > IDM.L ? IDM.L : N;

					TempN = SS;
					TempT = SS;

					if ( isPublic )
						// For public, not more than the normal amount.
						TempN = N > IDM.O ?
							IDM.O : N;

					taxCredits += TempN;
					newEIC += TempT;
				}

				if ( this.schoolSecondTextBox.Text.Length != 0 ) {
					N = SG.W( this.schoolSecondTextBox.Text );

                              double T = N > IDM.L ? IDM.L : N;

					double TC = T;

					if ( isPublic )
						// For public, not more than the normal amount.
                                        TC = N > IDM.O ? IDM.O : N;

					TempT += T;
					TempN += TC;

					taxCredits += TC;
					newEIC += T;
				}

				this.schoolEicTextBox.Text = SG.N( TempT );
				this.schoolCreditTextBox.Text = SG.N( TempN );

				// Address row.
				if ( this.addressAmountTextBox.Text.Length != 0 ) {
					// The address amount enters both columns uncapped. When its box is empty, the
					// two address result boxes keep their previous text.
					TempT = SG.W( this.addressAmountTextBox.Text );
					newEIC += TempT;
					taxCredits += TempT;

					this.addressCreditTextBox.Text = addressEicTextBox.Text = SG.N( TempT );
				}

				// isPub comes from AM, not from the HA status behind isPublic, so the two flags
				// can differ.
				bool isPub = this.taxReturn.AM.Equals( DO.M(24891) );
				// Care amounts from two other parts of the return go into both columns. LoadData
				// shows the same sum in the care boxes, but this reads the return rather than
				// those boxes.
				TempN = this.taxReturn.YS( DO.M(24695), DO.M(149315) ) + this.taxReturn.YS( DO.M(19234), DO.M(156819) );
				newEIC += TempN;
				taxCredits += TempN;

				// Other credits, first column.
				TempN = this.taxReturn.WA( DO.M(230754), DO.M(435969) );
				newEIC += TempN;

				// Other credits, second column.
				TempN = this.taxReturn.WA( DO.M(230754), DO.M(435988) );
				taxCredits += TempN;

				// If this isn't a pub worksheet, assume the opposite column is the
				// same.
				if ( !isPublic && !this.taxReturn.AM.Equals( DO.M(24891) ) ) {
					// The copy is taken before the joint Eic value is clamped below, so the Credit
					// copy is clamped on its own against taxCredits.
					this.jointCreditTextBox.Text = this.jointEicTextBox.Text;
					this.otherStatusCreditTextBox.Text = otherStatusEicTextBox.Text;
				}

				// Add the filing status amounts.
				newEIC += SG.W( otherStatusEicTextBox.Text );
				taxCredits += SG.W( this.otherStatusCreditTextBox.Text );

				// Was this a public return?
				if ( isPub ) {
					// For example, a Credit total of 400 with N of 100 and a schedule excess of
					// 700 gives 400 + 100 - 700 = -200, which is floored to 0.
					N = this.taxReturn.WA( DO.M(285775), DO.M(298753) ) +
						scheduleEicLineAmount + this.taxReturn.WA( DO.M(299062), DO.M(299071) );

					taxCredits += N;

					taxCredits -= SG.W( scheduleEicExcessTextBox.Text );

					// Not less than 0
					if ( taxCredits < 0 )
						taxCredits = 0;

					// Eic side takes the schedule amount box, written by LoadData or by the
					// schedule dialog.
					newEIC += SG.W( scheduleEicAmountTextBox.Text );
				}

				// Subtract the amount already used from the first column.
				if ( this.jointEicTextBox.Text.Length != 0 ) {
					// Example: a balance of 800 with 1000 typed rewrites the box to 800 and leaves
					// a balance of 0. That rewrite raises TextChanged on this box, so a nested
					// Recalculate runs with the clamped value before this one finishes.
					N = SG.W( this.jointEicTextBox.Text );

					// Not more than the balance.
					if ( N > newEIC ) {
						this.jointEicTextBox.Text = SG.N( newEIC );
						N = newEIC;
					}

					newEIC -= N;

					// Don't let the balance go below 0
					if ( newEIC < 0 )
						newEIC = 0;
				}

				// Subtract the amount already used from the second column.
				if ( this.jointCreditTextBox.Text.Length != 0 ) {
					N = SG.W( this.jointCreditTextBox.Text );

					// Not more than the balance.
					if ( N > taxCredits ) {
						// When this box's handlers were detached in the constructor, the rewrite
						// does not start a nested pass.
						this.jointCreditTextBox.Text = SG.N( taxCredits );
						N = taxCredits;
					}

					// Subtract credit amounts from credit balance.
					taxCredits -= N;

					// Don't let the balance go below 0
					if ( taxCredits < 0 )
						taxCredits = 0;
				}

				// Display the totals.
				subtotalEicTextBox.Text = SG.N( newEIC );
				// Subtotals are what remains after the joint amounts are taken from each column.
				subtotalCreditTextBox.Text = SG.N( taxCredits );
			}
			catch ( System.Exception ) {
			}
		}

		/// <summary>
		/// Saves the worksheet to the return. It recalculates first so the clamped joint values are
		/// what get stored, then writes each box under section DO.M(230754), entry 0. WP runs on
		/// both the normal and the exception path, so it always pairs with NP(true).
		/// </summary>
		public void JM( ) {
			double N = 0;

			try {
				AmountTextChanged( null, null );
				this.taxReturn.NP( true );

				N = SG.W( earnedFirstTextBox.Text );
				this.taxReturn.HP( DO.M(230754), DO.M(436009), 0, N );
				N = SG.W( excessFirstTextBox.Text );
				this.taxReturn.HP( DO.M(230754), DO.M(436028), 0, N );
				N = SG.W( this.schoolFirstTextBox.Text );
				this.taxReturn.HP( DO.M(230754), DO.M(436047), 0, N );
				N = SG.W( earnedSecondTextBox.Text );
				this.taxReturn.HP( DO.M(230754), DO.M(436066), 0, N );
				N = SG.W( excessSecondTextBox.Text );
				this.taxReturn.HP( DO.M(230754), DO.M(436087), 0, N );
				N = SG.W( this.schoolSecondTextBox.Text );
				this.taxReturn.HP( DO.M(230754), DO.M(436108), 0, N );
                    // Checkbox state is stored as DO.M(6381) or DO.M(19347). LoadData tests only
                    // for DO.M(6381), so any other stored value loads as unchecked.
                    this.taxReturn.HP(DO.M(230754), DO.M(436129), 0, firstDisabledCheckBox.Checked ? DO.M(6381) : DO.M(19347));
                    this.taxReturn.HP(DO.M(230754), DO.M(436144), 0, secondDisabledCheckBox.Checked ? DO.M(6381) : DO.M(19347));
                    // Entry texts are stored unparsed; their boxes limit input to 31 characters.
                    this.taxReturn.HP(DO.M(230754), DO.M(436161), 0, this.firstChildTextBox.Text);
                    this.taxReturn.HP(DO.M(230754), DO.M(436174), 0, secondChildTextBox.Text);
				N = SG.W( this.addressAmountTextBox.Text );
				this.taxReturn.HP( DO.M(230754), DO.M(436189), 0, N );

				// Total boxes are saved as currently shown, after the clamping done by the
				// Recalculate call above.
				N = SG.W( this.jointEicTextBox.Text );
				this.taxReturn.HP( DO.M(230754), DO.M(436208), 0, N );
				N = SG.W( this.jointCreditTextBox.Text );
				this.taxReturn.HP( DO.M(230754), DO.M(436229), 0, N );
				N = SG.W( otherStatusEicTextBox.Text );
				this.taxReturn.HP( DO.M(230754), DO.M(436250), 0, N );
				N = SG.W( this.otherStatusCreditTextBox.Text );
				this.taxReturn.HP( DO.M(230754), DO.M(436271), 0, N );

				// If this was pub, store some details.
                    if (this.taxReturn.AM.Equals(DO.M(24891)))
                    {
                        // Schedule values go to section DO.M(285775), except scheduleEicAmount,
                        // which stays with the worksheet section; LoadData reads them back from
                        // the same keys.
                        N = SG.W(scheduleEicExcessTextBox.Text);
                        this.taxReturn.HP(DO.M(285775), DO.M(299978), 0, N);
                        this.taxReturn.HP(DO.M(285775), DO.M(299817), 0, scheduleEicLineAmount);
                        this.taxReturn.HP(DO.M(285775), DO.M(299562), 0, scheduleEicOtherAmount);
                        this.taxReturn.HP(DO.M(230754), DO.M(436292), 0, scheduleEicAmount);
                    }

				this.taxReturn.WP( );
				// After WP, DP is given the section, and with TY set the same happens on FY.
				this.taxReturn.DP( DO.M(230754) );

				if ( this.taxReturn.TY )
					this.taxReturn.FY.DP( DO.M(230754) );
			}
			catch ( Exception ) {
				// On failure only WP runs, so DP is skipped.
				this.taxReturn.WP( );
			}
		}

		/// <summary>
		/// Filters typed characters: SG.C is given the current text and the key, and a false result
		/// marks the key handled so it is dropped. Pasted text raises no KeyPress and is checked
		/// only by the parse in AmountTextChanged.
		/// </summary>
		private void AmountKeyPress( object sender, System.Windows.Forms.KeyPressEventArgs e ) {
			TextBox textBox = sender as TextBox;
			if ( textBox == null )
				e.Handled = true;

			if ( SG.C( textBox.Text, e.KeyChar ) )
				e.Handled = false;
			else
				e.Handled = true;
		}

		/// <summary>
		/// On focus loss, an empty box gets DO.M(300), the same value used for unparsable text.
		/// Text without DO.M(14832) then gets DO.M(215003) appended, and each change raises
		/// TextChanged and so a recalculation.
		/// </summary>
		private void AmountLeave( object sender, System.EventArgs e ) {
			TextBox textBox = sender as TextBox;
			if ( textBox == null )
				return;

			if ( textBox.Text.Length == 0 )
                         textBox.Text += DO.M(300);

                    if (textBox.Text.IndexOf(DO.M(14832)) == -1) {
				if ( textBox.Text.Length != 0 )
                              textBox.Text += DO.M(215003);
                    }
		}

		/// <summary>
		/// Sets the layout for the return's kind, then fills every box from the return and finishes
		/// with one recalculation.
		/// </summary>
		private void LoadData( ) {
			SG.V( addressButton );
			SG.V( scheduleEicButton );

			// If this is not taxpayer pub, remove all the pub data
			if ( !this.taxReturn.AM.Equals( DO.M(24891) ) ) {
				// Without the AM match, the schedule group is hidden and the totals group moves to
				// y 270, the schedule group's own position. The main group and the control are
				// shortened to match.
				scheduleEicGroupBox.Visible = false;
				totalsGroupBox.Location = new System.Drawing.Point(
					totalsGroupBox.Location.X, 270 );
				this.mainGroupBox.Size = new System.Drawing.Size(
					this.mainGroupBox.Size.Width, 370 );
                         this.Size = new System.Drawing.Size(this.Size.Width, 430);
                    }
                    else
                    {
                        // Schedule fields are loaded, and the credit box shows the same three-part
                        // sum that Recalculate adds to the Credit total.
                        scheduleEicLineAmount = this.taxReturn.WA(DO.M(285775), DO.M(299817));
                        scheduleEicOtherAmount = this.taxReturn.WA(DO.M(285775), DO.M(299562));
                        scheduleEicAmount = this.taxReturn.WA(DO.M(230754), DO.M(436292));
                        double N = this.taxReturn.WA(DO.M(285775), DO.M(298753)) +
                            this.taxReturn.WA(DO.M(285775), DO.M(299817)) +
                            this.taxReturn.WA(DO.M(299062), DO.M(299071));
                        this.scheduleEicCreditTextBox.Text = SG.N(N);
                        // The schedule excess box keeps its handlers, so this assignment already
                        // recalculates.
                        scheduleEicExcessTextBox.Text = SG.N(this.taxReturn.WA(DO.M(285775), DO.M(299978)));
                        scheduleEicAmountTextBox.Text = SG.N(scheduleEicAmount);
                    }

			// When JRM.C equals BLM._2012, the captions are swapped for the DO.M texts.
			if ( JRM.C == BLM._2012 ) {
				this.Text = DO.M(314030);
				childrenLabel.Text = DO.M(303613);
				LoadAlternateTexts( );
			}

			// IsPrior is always true, so earnedLabel and both checkboxes always show and
			// earnedAlternateLabel stays hidden.
			bool IsPrior = true;

			earnedLabel.Visible = IsPrior;
			earnedAlternateLabel.Visible = !IsPrior;
                    firstDisabledCheckBox.Visible = IsPrior;
                    secondDisabledCheckBox.Visible = IsPrior;

			// Now load the data.
			earnedFirstTextBox.Text = SG.N( this.taxReturn.WA( DO.M(230754), DO.M(436009) ) );
			excessFirstTextBox.Text = SG.N( this.taxReturn.WA( DO.M(230754), DO.M(436028) ) );
			this.schoolFirstTextBox.Text = SG.N( this.taxReturn.WA( DO.M(230754), DO.M(436047) ) );
			earnedSecondTextBox.Text = SG.N( this.taxReturn.WA( DO.M(230754), DO.M(436066) ) );
			excessSecondTextBox.Text = SG.N( this.taxReturn.WA( DO.M(230754), DO.M(436087) ) );
			this.schoolSecondTextBox.Text = SG.N( this.taxReturn.WA( DO.M(230754), DO.M(436108) ) );
			this.addressAmountTextBox.Text = SG.N( this.taxReturn.WA( DO.M(230754), DO.M(436189) ) );
			// Care boxes have no handlers, so they change only here.
			this.careEicTextBox.Text = this.careCreditTextBox.Text = SG.N( this.taxReturn.YS( DO.M(24695), DO.M(149315) ) +
				this.taxReturn.YS( DO.M(19234), DO.M(156819) ) );
			otherStatusEicTextBox.Text = SG.N( this.taxReturn.WA( DO.M(230754), DO.M(436250) ) );
			this.otherStatusCreditTextBox.Text = SG.N( this.taxReturn.WA( DO.M(230754), DO.M(436271) ) );
                    this.firstChildTextBox.Text = this.taxReturn.GA( DO.M(230754), DO.M(436161) );
                    secondChildTextBox.Text = this.taxReturn.GA(DO.M(230754), DO.M(436174));
                    // Changing Checked raises CheckedChanged, which also recalculates.
                    firstDisabledCheckBox.Checked = this.taxReturn.GA(DO.M(230754), DO.M(436129)).Equals(DO.M(6381));
                    secondDisabledCheckBox.Checked = this.taxReturn.GA(DO.M(230754), DO.M(436144)).Equals(DO.M(6381));
			otherCreditsEicTextBox.Text = SG.N( this.taxReturn.WA( DO.M(230754), DO.M(435969) ) );
			otherCreditsCreditTextBox.Text = SG.N( this.taxReturn.WA( DO.M(230754), DO.M(435988) ) );
			// The joint boxes last: setting them recalculates and clamps them to the balance,
			// which needs the checkboxes and other-status amounts loaded.
			this.jointEicTextBox.Text = SG.N( this.taxReturn.WA( DO.M(230754), DO.M(436208) ) );
			this.jointCreditTextBox.Text = SG.N( this.taxReturn.WA( DO.M(230754), DO.M(436229) ) );

			// Final pass covers boxes without handlers and assignments that did not change the
			// text.
			Recalculate( );
		}

		/// <summary>
		/// Opens a TQ dialog to enter the address amount; the amount box itself is read-only.
		/// </summary>
		private void AddressButtonClick( object sender, System.EventArgs e ) {
			TQ iForm = new TQ( DO.M(436311), DO.M(436332), DO.M(141556) );
			// K receives the button caption with DO.M(22616) removed.
			iForm.K = addressButton.Text.Replace( DO.M(22616), "" );

			// Only OK updates the box; the assignment raises TextChanged, which recalculates.
			// Cancel leaves the old amount.
			if ( iForm.ShowDialog( this ) == System.Windows.Forms.DialogResult.OK )
                         this.addressAmountTextBox.Text = SG.N(iForm.S);

			// Forms shown with ShowDialog are not disposed when closed, so the dialog is disposed
			// here.
			iForm.Dispose( );
		}

		/// <summary>
		/// The checkbox affects only the earned row, but the whole worksheet is recalculated.
		/// </summary>
		private void FirstDisabledCheckedChanged( object sender, System.EventArgs e ) {
			Recalculate( );
		}

		private void SecondDisabledCheckedChanged( object sender, System.EventArgs e ) {
			Recalculate( );
		}

		/// <summary>
		/// Seeds an MV dialog with the three schedule fields and two values read from the return.
		/// </summary>
		private void ScheduleEicButtonClick( object sender, System.EventArgs e ) {
			MV iForm = new MV( );
			iForm.SE = this.taxReturn.WA( DO.M(285775), DO.M(298753) );
			iForm.YE = scheduleEicLineAmount;
			iForm.ME = scheduleEicOtherAmount;
			iForm.XE = this.taxReturn.WA( DO.M(299062), DO.M(299071) );
			iForm.AE = scheduleEicAmount;

			if ( iForm.ShowDialog( this ) == System.Windows.Forms.DialogResult.OK ) {
                         // Only YE, ME and AE are read back; SE and XE are reread from the return
                         // whenever they are needed.
                         scheduleEicLineAmount = iForm.YE; scheduleEicOtherAmount = iForm.ME; scheduleEicAmount = iForm.AE;
				double N = this.taxReturn.WA( DO.M(285775), DO.M(298753) ) +
                              scheduleEicLineAmount +
                              this.taxReturn.WA(DO.M(299062), DO.M(299071));
				this.scheduleEicCreditTextBox.Text = SG.N( N );
				scheduleEicAmountTextBox.Text = SG.N( scheduleEicAmount );
				// Both schedule boxes are read-only and have no handlers, so Recalculate must be
				// called explicitly.
				Recalculate( );
			}

			iForm.Dispose( );
		}

/// <summary>
/// Clicking the read-only address box opens the same dialog as the address button.
/// </summary>
private void AddressAmountClick( object sender, System.EventArgs e ) {
		   AddressButtonClick( null, null );
		}
	}
}
