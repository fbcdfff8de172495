using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace A {
	public	class GP : UserControl	{
		private	PictureBox		primaryPicture;
		private	Label			titleLabel;
		private	PictureBox		secondaryPicture;
		private	Container		components		= null;

		public	GP()	{
			this.InitializeComponent();
		}

		/// <summary>
		/// Shows one picture per interface language. French gets primaryPicture and any other
		/// language gets secondaryPicture. Call again after the language changes.
		/// </summary>
		public	void K() {
			if(JRM.C==BLM.French) {
				this.titleLabel.Text			= DO.M(1864);
				this.primaryPicture.Visible		= true;
				this.secondaryPicture.Visible	= false;
			}
			else {
				this.primaryPicture.Visible		= false;
				this.secondaryPicture.Visible	= true;
				this.titleLabel.Text			= DO.M(2014);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing == true) {
				if(this.components != null)
					this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private	void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GP));

			this.primaryPicture = new System.Windows.Forms.PictureBox();
			this.titleLabel = new System.Windows.Forms.Label();
			this.secondaryPicture = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.primaryPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.secondaryPicture)).BeginInit();
			this.SuspendLayout();
			this.primaryPicture.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(DO.M(2129))));
			this.primaryPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.primaryPicture.Location = new System.Drawing.Point(0, 26);
			this.primaryPicture.Name = DO.M(2184);
			this.primaryPicture.Size = new System.Drawing.Size(866, 333);
			this.primaryPicture.TabIndex = 1;
			this.primaryPicture.TabStop = false;
			this.titleLabel.Font = new System.Drawing.Font(DO.M(2207), 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.ForeColor = System.Drawing.Color.Blue;
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Name = DO.M(1419);
			this.titleLabel.Size = new System.Drawing.Size(888, 23);
			this.titleLabel.TabIndex = 2;
			this.titleLabel.Text = DO.M(2218);
			this.secondaryPicture.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(DO.M(2364))));
			this.secondaryPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.secondaryPicture.Location = new System.Drawing.Point(0, 26);
			this.secondaryPicture.Name = DO.M(2419);
			this.secondaryPicture.Size = new System.Drawing.Size(866, 338);
			this.secondaryPicture.TabIndex = 3;
			this.secondaryPicture.TabStop = false;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.secondaryPicture);
			this.Controls.Add(this.primaryPicture);
			this.Name = DO.M(2442);
			this.Size = new System.Drawing.Size(915, 419);
			((System.ComponentModel.ISupportInitialize)(this.primaryPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.secondaryPicture)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
