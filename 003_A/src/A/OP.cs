using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace A {
	public	class OP : Form {
		private	IContainer			components		= null;
		private	FR					buttonBar;

		private	GroupBox			billingGroup;
		private	ComboBox			billingDayCombo;
		private	ComboBox			billingMonthCombo;
		private	TextBox				billingYearText;
		private	Label				billingYearLabel;
		private	Label				billingMonthLabel;
		private	Label				billingDayLabel;
		private	Label				billingSlashLabel;
		private	GroupBox			paymentGroup;
		private	ComboBox			paymentDayCombo;
		private	ComboBox			paymentMonthCombo;
		private	TextBox				paymentYearText;
		private	Label				paymentYearLabel;
		private	Label				paymentMonthLabel;
		private	Label				paymentDayLabel;
		private	Label				paymentSlashLabel;
		private	Label				noteLabel;

		public	OP() {
			this.InitializeComponent();
		}

		/// <summary>
		/// Index 0 is empty, so a combo's SelectedIndex equals the month number from 1 to 12. U is
		/// used for English and M for any other language.
		/// </summary>
		internal	static	Object[] U={"",DO.M(3785),DO.M(3800),DO.M(3817),DO.M(3828),DO.M(3839),DO.M(3846),DO.M(3855),DO.M(3864),DO.M(3877),DO.M(3896),DO.M(3911),DO.M(3928)};
		internal	static	Object[] M={"",DO.M(3945),DO.M(3960),DO.M(3975),DO.M(3984),DO.M(3995),DO.M(4002),DO.M(4011),DO.M(4026),DO.M(4035),DO.M(4054),DO.M(4069),DO.M(4086)};

		private	static	HRM		DataStore	{get{return JRM.IY;}}

		/// <summary>
		/// Each date is stored with a fixed layout: year at positions 0-3, month at 4-5 and day at
		/// 6-7. It becomes an empty string unless the year has four characters and both month and
		/// day are selected.
		/// </summary>
		private	void SaveDates(Object sender,EventArgs e) {
			String	s="";

			if(billingYearText.Text.Length==4) {
				if(this.billingMonthCombo.SelectedIndex!=-1) {
					if(this.billingDayCombo.SelectedIndex!=-1) {
						String	sC=(billingMonthCombo.SelectedIndex<10?DO.M(2461):"")+Convert.ToString(billingMonthCombo.SelectedIndex);
						String	sV=(billingDayCombo.SelectedIndex<10?DO.M(2461):"")+Convert.ToString(billingDayCombo.SelectedIndex);
						s=billingYearText.Text+sC+sV;
					}
				}
			}
			// The empty string is written as well, so clearing any part of a date erases the
			// stored value.
			DataStore.HP(DO.M(2464),DO.M(2471),0,s);

			s="";
			if(paymentYearText.Text.Length==4) {
				if(this.paymentMonthCombo.SelectedIndex!=-1) {
					if(this.paymentDayCombo.SelectedIndex!=-1) {
						String	sC=(paymentMonthCombo.SelectedIndex<10?DO.M(2461):"")+Convert.ToString(paymentMonthCombo.SelectedIndex);
						String	sO=(paymentDayCombo.SelectedIndex<10?DO.M(2461):"")+Convert.ToString(paymentDayCombo.SelectedIndex);
						s=paymentYearText.Text+sC+sO;
					}
				}
			}
			DataStore.HP(DO.M(2464),DO.M(2488),0,s);
		}

		private	void LoadDates(Object sender,EventArgs e) {
			// Only the non-English branch relabels the controls; English keeps the texts set in
			// InitializeComponent. The month lists must be filled before the stored month index is
			// selected below.
			if(JRM.C==BLM.English) {
				this.billingMonthCombo.Items.Clear();this.billingMonthCombo.Items.AddRange(OP.U);
				this.paymentMonthCombo.Items.Clear();this.paymentMonthCombo.Items.AddRange(OP.U);
			}
			else {
				this.billingMonthCombo.Items.Clear();this.billingMonthCombo.Items.AddRange(OP.M);
				this.paymentMonthCombo.Items.Clear();this.paymentMonthCombo.Items.AddRange(OP.M);

				this.paymentMonthCombo.Text=this.paymentDayCombo.Text=this.billingMonthCombo.Text=this.billingDayCombo.Text=DO.M(2505);
				this.paymentDayLabel.Text=billingDayLabel.Text=DO.M(2526);
				this.paymentMonthLabel.Text=billingMonthLabel.Text=DO.M(2565);
				this.paymentYearLabel.Text=billingYearLabel.Text=DO.M(2604);
				this.billingGroup.Text=DO.M(2641);
				this.paymentGroup.Text=DO.M(2706);
				this.noteLabel.Text=DO.M(2781);

				this.Text=DO.M(3047);
			}
			this.billingDayCombo.Items.Clear();
			this.paymentDayCombo.Items.Clear();

			// The placeholder at index 0 keeps SelectedIndex equal to the day number from 1 to 31.
			this.billingDayCombo.Items.Add(DO.M(62));
			this.paymentDayCombo.Items.Add(DO.M(62));
			for(Int32 n=1;n<=31;n++) {
				Int32 i=this.billingDayCombo.Items.Add(n);
				Int32 j=this.paymentDayCombo.Items.Add(n);
			}

			String	s=DataStore.GA(DO.M(2464),DO.M(2471));
			// Only an 8-character value is parsed. A non-numeric part makes Convert.ToInt32 throw.
			// A month above 12 or a day above 31 makes SelectedIndex throw.
			if(s.Length==8) {
				this.billingYearText.Text		="" + s.Substring(0,4);
				this.billingMonthCombo.SelectedIndex=Convert.ToInt32(s.Substring(4,2));
				this.billingDayCombo.SelectedIndex=Convert.ToInt32(s.Substring(6,2));
			}
			s=DataStore.GA(DO.M(2464),DO.M(2488));
			if(s.Length==8) {
				this.paymentYearText.Text="" +s.Substring(0,4);
				this.paymentMonthCombo.SelectedIndex=Convert.ToInt32(s.Substring(4,2));
				this.paymentDayCombo.SelectedIndex=Convert.ToInt32(s.Substring(6,2));
			}
		}

		/// <summary>
		/// Keeps typed year text numeric. Together with MaxLength 4, this is what the Length==4
		/// check in SaveDates expects.
		/// </summary>
		private	void DigitsOnly(Object sender,KeyPressEventArgs e) {
			if(Char.IsDigit(e.KeyChar)==true || Char.IsControl(e.KeyChar)==true)	e.Handled=false;
			else																	e.Handled=true;
		}

		protected override void Dispose(bool disposing) {
			if(disposing==true) {
				if(this.components!=null) this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	
		/// <summary>
		/// Builds the layout only. The Load event runs LoadDates afterwards, and buttonBar's Z
		/// event runs SaveDates.
		/// </summary>
		private	void InitializeComponent() {

			this.buttonBar			= new FR();
			this.billingGroup		= new GroupBox();
			this.billingDayCombo	= new ComboBox();
			this.billingMonthCombo	= new ComboBox();
			this.billingYearText	= new TextBox();
			this.billingYearLabel	= new Label();
			this.billingMonthLabel	= new Label();
			this.billingDayLabel	= new Label();
			this.billingSlashLabel	= new Label();
			this.paymentGroup		= new GroupBox();
			this.paymentDayCombo	= new ComboBox();
			this.paymentMonthCombo	= new ComboBox();
			this.paymentYearText	= new TextBox();
			this.paymentYearLabel	= new Label();
			this.paymentMonthLabel	= new Label();
			this.paymentDayLabel	= new Label();
			this.paymentSlashLabel	= new Label();
			this.noteLabel			= new Label();
			
			this.billingGroup.SuspendLayout();
			this.paymentGroup.SuspendLayout();
			this.SuspendLayout();

			this.buttonBar.BackColor	= Color.DeepSkyBlue;
			this.buttonBar.BorderStyle	= BorderStyle.FixedSingle;
			this.buttonBar.Dock			= DockStyle.Bottom;
			this.buttonBar.Location		= new Point(0,205);
			this.buttonBar.Name			= DO.M(3058);
			this.buttonBar.Size			= new Size(550,46);
			this.buttonBar.TabIndex		= 0;
			this.buttonBar.Z			+= new EventHandler(this.SaveDates);

			this.billingGroup.Controls.Add(this.billingDayCombo);
			this.billingGroup.Controls.Add(this.billingMonthCombo);
			this.billingGroup.Controls.Add(this.billingYearText);
			this.billingGroup.Controls.Add(this.billingYearLabel);
			this.billingGroup.Controls.Add(this.billingMonthLabel);
			this.billingGroup.Controls.Add(this.billingDayLabel);
			this.billingGroup.Controls.Add(this.billingSlashLabel);
			this.billingGroup.Font		= new Font(DO.M(2207),9.75f,FontStyle.Regular,GraphicsUnit.Point,0);
			this.billingGroup.ForeColor	= Color.Black;
			this.billingGroup.Location	= new Point(15,57);
			this.billingGroup.Name		= DO.M(3077);
			this.billingGroup.Size		= new Size(246,132);
			this.billingGroup.TabIndex	= 23;
			this.billingGroup.TabStop	= false;
			this.billingGroup.Text		= DO.M(3096);

			this.billingDayCombo.BackColor	= Color.FromArgb(255,247,135);
			this.billingDayCombo.FlatStyle	= FlatStyle.System;
			this.billingDayCombo.Location	= new Point(113,101);
			this.billingDayCombo.Name		= DO.M(3145);
			this.billingDayCombo.Size		= new Size(109,24);
			this.billingDayCombo.TabIndex	= 14;
			this.billingDayCombo.Text		= DO.M(3160);

			this.billingMonthCombo.BackColor	= Color.FromArgb(255,247,135);
			this.billingMonthCombo.FlatStyle	= FlatStyle.System;
			this.billingMonthCombo.Font			= new Font(DO.M(2207),9.75f,FontStyle.Regular,GraphicsUnit.Point,0);
			this.billingMonthCombo.ItemHeight	= 16;
			this.billingMonthCombo.Location		= new Point(113,65);
			this.billingMonthCombo.Name			= DO.M(3173);
			this.billingMonthCombo.Size			= new Size(109,24);
			this.billingMonthCombo.TabIndex		= 13;
			this.billingMonthCombo.Text			= DO.M(3160);

			this.billingYearText.BackColor	= Color.FromArgb(255,247,135);
			this.billingYearText.BorderStyle	= BorderStyle.FixedSingle;
			this.billingYearText.Location	= new Point(113,31);
			this.billingYearText.MaxLength	= 4;
			this.billingYearText.Name		= DO.M(3192);
			this.billingYearText.Size		= new Size(109,22);
			this.billingYearText.TabIndex	= 12;
			this.billingYearText.TextAlign	= HorizontalAlignment.Center;
			this.billingYearText.KeyPress	+= new KeyPressEventHandler(this.DigitsOnly);

			this.billingYearLabel.Font		= new Font(DO.M(2207),9.75f,FontStyle.Regular,GraphicsUnit.Point,0);
			this.billingYearLabel.Location	= new Point(11,27);
			this.billingYearLabel.Name		= DO.M(3209);
			this.billingYearLabel.Size		= new Size(95,30);
			this.billingYearLabel.TabIndex	= 23;
			this.billingYearLabel.Text		= DO.M(3230);
			this.billingYearLabel.TextAlign	= ContentAlignment.MiddleRight;

			this.billingMonthLabel.Font		= new Font(DO.M(2207),9.75f,FontStyle.Regular,GraphicsUnit.Point,0);
			this.billingMonthLabel.ForeColor	= Color.Black;
			this.billingMonthLabel.Location	= new Point(13,57);
			this.billingMonthLabel.Name		= DO.M(3253);
			this.billingMonthLabel.Size		= new Size(93,38);
			this.billingMonthLabel.TabIndex	= 25;
			this.billingMonthLabel.Text		= DO.M(3270);
			this.billingMonthLabel.TextAlign	= ContentAlignment.MiddleRight;

			this.billingDayLabel.Font		= new Font(DO.M(2207),9.75f,FontStyle.Regular,GraphicsUnit.Point,0);
			this.billingDayLabel.Location	= new Point(13,95);
			this.billingDayLabel.Name		= DO.M(3297);
			this.billingDayLabel.Size		= new Size(94,34);
			this.billingDayLabel.TabIndex	= 27;
			this.billingDayLabel.Text		= DO.M(3316);
			this.billingDayLabel.TextAlign	= ContentAlignment.MiddleRight;

			this.billingSlashLabel.Font		= new Font(DO.M(2207),20.25f,FontStyle.Regular,GraphicsUnit.Point,0);
			this.billingSlashLabel.ForeColor	= Color.Firebrick;
			this.billingSlashLabel.Location	= new Point(619,18);
			this.billingSlashLabel.Name		= DO.M(3339);
			this.billingSlashLabel.Size		= new Size(24,23);
			this.billingSlashLabel.TabIndex	= 29;
			this.billingSlashLabel.Text		= DO.M(3354);

			this.paymentGroup.Controls.Add(this.paymentDayCombo);
			this.paymentGroup.Controls.Add(this.paymentMonthCombo);
			this.paymentGroup.Controls.Add(this.paymentYearText);
			this.paymentGroup.Controls.Add(this.paymentYearLabel);
			this.paymentGroup.Controls.Add(this.paymentMonthLabel);
			this.paymentGroup.Controls.Add(this.paymentDayLabel);
			this.paymentGroup.Controls.Add(this.paymentSlashLabel);
			this.paymentGroup.Font		= new Font(DO.M(2207),9.75f,FontStyle.Regular,GraphicsUnit.Point,0);
			this.paymentGroup.ForeColor	= Color.Black;
			this.paymentGroup.Location	= new Point(294,57);
			this.paymentGroup.Name		= DO.M(324);
			this.paymentGroup.Size		= new Size(246,132);
			this.paymentGroup.TabIndex	= 24;
			this.paymentGroup.TabStop	= false;
			this.paymentGroup.Text		= DO.M(3357);

			this.paymentDayCombo.BackColor	= Color.FromArgb(255,247,135);
			this.paymentDayCombo.FlatStyle	= FlatStyle.System;
			this.paymentDayCombo.Location	= new Point(113,101);
			this.paymentDayCombo.Name		= DO.M(3410);
			this.paymentDayCombo.Size		= new Size(109,24);
			this.paymentDayCombo.TabIndex	= 14;
			this.paymentDayCombo.Text		= DO.M(3160);

			this.paymentMonthCombo.BackColor	= Color.FromArgb(255,247,135);
			this.paymentMonthCombo.FlatStyle	= FlatStyle.System;
			this.paymentMonthCombo.Font			= new Font(DO.M(2207),9.75f,FontStyle.Regular,GraphicsUnit.Point,0);
			this.paymentMonthCombo.ItemHeight	= 16;
			this.paymentMonthCombo.Location		= new Point(113,65);
			this.paymentMonthCombo.Name			= DO.M(3427);
			this.paymentMonthCombo.Size			= new Size(109,24);
			this.paymentMonthCombo.TabIndex		= 13;
			this.paymentMonthCombo.Text			= DO.M(3160);

			this.paymentYearText.BackColor	= Color.FromArgb(255,247,135);
			this.paymentYearText.BorderStyle	= BorderStyle.FixedSingle;
			this.paymentYearText.Location	= new Point(113,31);
			this.paymentYearText.MaxLength	= 4;
			this.paymentYearText.Name		= DO.M(3448);
			this.paymentYearText.Size		= new Size(109,22);
			this.paymentYearText.TabIndex	= 12;
			this.paymentYearText.TextAlign	= HorizontalAlignment.Center;
			this.paymentYearText.KeyPress	+= new KeyPressEventHandler(this.DigitsOnly);

			this.paymentYearLabel.Font		= new Font(DO.M(2207),9.75f,FontStyle.Regular,GraphicsUnit.Point,0);
			this.paymentYearLabel.Location	= new Point(11,27);
			this.paymentYearLabel.Name		= DO.M(1419);
			this.paymentYearLabel.Size		= new Size(95,30);
			this.paymentYearLabel.TabIndex	= 23;
			this.paymentYearLabel.Text		= DO.M(3230);
			this.paymentYearLabel.TextAlign	= ContentAlignment.MiddleRight;

			this.paymentMonthLabel.Font		= new Font(DO.M(2207),9.75f,FontStyle.Regular,GraphicsUnit.Point,0);
			this.paymentMonthLabel.ForeColor	= Color.Black;
			this.paymentMonthLabel.Location	= new Point(13,57);
			this.paymentMonthLabel.Name		= DO.M(1360);
			this.paymentMonthLabel.Size		= new Size(93,38);
			this.paymentMonthLabel.TabIndex	= 25;
			this.paymentMonthLabel.Text		= DO.M(3270);
			this.paymentMonthLabel.TextAlign	= ContentAlignment.MiddleRight;

			this.paymentDayLabel.Font		= new Font(DO.M(2207),9.75f,FontStyle.Regular,GraphicsUnit.Point,0);
			this.paymentDayLabel.Location	= new Point(13,95);
			this.paymentDayLabel.Name		= DO.M(1347);
			this.paymentDayLabel.Size		= new Size(94,34);
			this.paymentDayLabel.TabIndex	= 27;
			this.paymentDayLabel.Text		= DO.M(3316);
			this.paymentDayLabel.TextAlign	= ContentAlignment.MiddleRight;

			this.paymentSlashLabel.Font		= new Font(DO.M(2207),20.25f,FontStyle.Regular,GraphicsUnit.Point,0);
			this.paymentSlashLabel.ForeColor	= Color.Firebrick;
			this.paymentSlashLabel.Location	= new Point(619,18);
			this.paymentSlashLabel.Name		= DO.M(1334);
			this.paymentSlashLabel.Size		= new Size(24,23);
			this.paymentSlashLabel.TabIndex	= 29;
			this.paymentSlashLabel.Text		= DO.M(3354);

			this.noteLabel.Font		= new Font(DO.M(404),9f,FontStyle.Regular,GraphicsUnit.Point,0);
			this.noteLabel.Location	= new Point(12,13);
			this.noteLabel.Name		= DO.M(1279);
			this.noteLabel.Size		= new Size(528,34);
			this.noteLabel.TabIndex	= 25;
			this.noteLabel.Text		= DO.M(3467);

			this.AutoScaleDimensions= new SizeF(6f,13f);
			this.AutoScaleMode		= AutoScaleMode.Font;
			this.ClientSize			= new Size(550,251);
			this.Controls.Add(this.noteLabel);
			this.Controls.Add(this.paymentGroup);
			this.Controls.Add(this.billingGroup);
			this.Controls.Add(this.buttonBar);
			this.Name				= DO.M(3731);
			this.Text				= DO.M(3750);

			this.Load 				+= new EventHandler(this.LoadDates);
			this.billingGroup.ResumeLayout(false);
			this.billingGroup.PerformLayout();
			this.paymentGroup.ResumeLayout(false);
			this.paymentGroup.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
