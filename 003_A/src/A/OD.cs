/*
 * Splash form that shows itself from its constructor. On load, it starts a thread that waits up to
 * 500 ms on an event, then fades the window out and closes it.
 */
namespace A
{
	using System;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
	using System.ComponentModel;

	public class OD : System.Windows.Forms.Form
	{
		private ManualResetEvent resetEvent;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Label labelStatus;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public OD()
		{
			InitializeComponent();
			Show();
		}	

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null) components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof (OD));
			this.labelTitle = new System.Windows.Forms.Label();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.labelStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.BackColor = System.Drawing.Color.Transparent;
			this.labelTitle.Font = new System.Drawing.Font("Times New Roman", 48F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTitle.ForeColor = System.Drawing.Color.MediumBlue;
			this.labelTitle.Location = new System.Drawing.Point(48, 40);
			this.labelTitle.Name = "MTAX";
			this.labelTitle.Size = new System.Drawing.Size(504, 72);
			this.labelTitle.TabIndex = 1;
			this.labelTitle.Text = "ZENLEREX "+HRM.A;
			// 
			// pictureBox
			// 
			this.pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox.ForeColor = System.Drawing.SystemColors.Window;
			this.pictureBox.Image = ((System.Drawing.Image) ( resources.GetObject ("invoke")));
			this.pictureBox.Location = new System.Drawing.Point(144, 120);
			this.pictureBox.Name = "IA";
			this.pictureBox.Size = new System.Drawing.Size(264, 144);
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			this.pictureBox.Click += new System.EventHandler(this.OnPictureClick);
			// 
			// labelStatus
			// 
			this.labelStatus.BackColor = System.Drawing.Color.Transparent;
			this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelStatus.ForeColor = System.Drawing.Color.MediumBlue;
			this.labelStatus.Location = new System.Drawing.Point(64, 280);
			this.labelStatus.Name = "LT";
			this.labelStatus.Size = new System.Drawing.Size(520, 23);
			this.labelStatus.TabIndex = 2;
			this.labelStatus.Text = "Compiling New Tax Collectables ...Please Wait.";
			// 
			// OD
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(600, 328);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.pictureBox);
			this.ForeColor = System.Drawing.SystemColors.Window;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FTR";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FTR";
			this.TransparencyKey = System.Drawing.Color.White;
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.ResumeLayout(false);

		}
		#endregion

		private void FadeOut()
		{
			resetEvent=new ManualResetEvent(false);
		 	// OnCancel's Set ends this wait early.
		 	bool signalled=resetEvent.WaitOne(500,true);
			// Opacity steps from 1.0 down to 0 by 0.05, which is 21 steps 100 ms apart, about 2.1
			// seconds.
			for(double z=100;z>=0;z-=5){
				double o=z/100;
				// Opacity is a control property, so the change is marshalled to the UI thread with
				// Invoke.
				Invoke(new MethodInvoker(delegate { Opacity=o; }));
				System.Threading.Thread.Sleep(100);
			}
			Invoke(new MethodInvoker(Close));
		}
		private void OnFormLoad(Object sender, System.EventArgs e)
		{
			ThreadStart start=new ThreadStart(FadeOut);
			Thread t=new Thread(start);
			t.Start();
		}
		private void OnCancel(Object sender, System.EventArgs e)
		{
			bool cancel = resetEvent.Set();
		}

		private void OnPictureClick(Object sender, System.EventArgs e)
		{
		}
	}
}
