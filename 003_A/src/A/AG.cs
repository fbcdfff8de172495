/*
 * Shows a caller-supplied message in a read-only text box, beside fixed labels and an icon loaded
 * from resources. The OK button only hides the form; it does not close it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace A{
	public class AG : Form{
		private System.Windows.Forms.RichTextBox messageTextBox;
		private System.Windows.Forms.Label headerLabel;
		private System.Windows.Forms.Label warningLabel;
		private System.Windows.Forms.Label secondWarningLabel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.PictureBox warningPictureBox;
		private System.ComponentModel.Container components;
		
		public AG(string message){
			InitializeComponent();			
			ShowInTaskbar = false;
			// This is set after InitializeComponent so that the caller's message replaces the
			// default text assigned there.
			messageTextBox.Text = message;
		}

		protected override void Dispose( bool disposing ){
			if( disposing )
				if( components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent(){
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AG));
			messageTextBox = new System.Windows.Forms.RichTextBox();			
			headerLabel = new System.Windows.Forms.Label();			
			warningLabel = new System.Windows.Forms.Label();			
			secondWarningLabel = new System.Windows.Forms.Label();			
			okButton = new System.Windows.Forms.Button();			
			warningPictureBox = new System.Windows.Forms.PictureBox();			
			SuspendLayout();
			
			messageTextBox.Location = new System.Drawing.Point(16, 32);
			messageTextBox.Name = DO.M(647691);
			messageTextBox.ReadOnly = true;
			messageTextBox.Size = new System.Drawing.Size(512, 232);
			messageTextBox.TabIndex = 0;
			messageTextBox.Text = DO.M(647712);
			
			headerLabel.Location = new System.Drawing.Point(16, 16);
			headerLabel.Name = DO.M(1419);
			headerLabel.TabIndex = 1;
			headerLabel.Text = DO.M(647741);
			
			warningLabel.Font = new System.Drawing.Font(DO.M(404), 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			warningLabel.ForeColor = System.Drawing.Color.Red;
			warningLabel.Location = new System.Drawing.Point(48, 280);
			warningLabel.Name = DO.M(1360);
			warningLabel.Size = new System.Drawing.Size(480, 23);
			warningLabel.TabIndex = 2;
			warningLabel.Text = DO.M(647778);
		
			secondWarningLabel.Font = new System.Drawing.Font(DO.M(404), 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			secondWarningLabel.ForeColor = System.Drawing.Color.Red;
			secondWarningLabel.Location = new System.Drawing.Point(48, 304);
			secondWarningLabel.Name = DO.M(1347);
			secondWarningLabel.Size = new System.Drawing.Size(504, 23);
			secondWarningLabel.TabIndex = 3;
			secondWarningLabel.Text = DO.M(647893);
			
			okButton.Location = new System.Drawing.Point(208, 336);
			okButton.Name = DO.M(648027);
			okButton.TabIndex = 4;
			okButton.Text = DO.M(69441);
			okButton.Click += new EventHandler(OnOkClick);
			
			warningPictureBox.Image = ((System.Drawing.Image)(resources.GetObject(DO.M(216681))));
			warningPictureBox.Location = new System.Drawing.Point(8, 288);
			warningPictureBox.Name = DO.M(2184);
			warningPictureBox.Size = new System.Drawing.Size(32, 32);
			warningPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			warningPictureBox.TabIndex = 5;
			warningPictureBox.TabStop = false;
			
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(544, 373);
			Controls.Add(warningPictureBox);
			Controls.Add(okButton);
			Controls.Add(secondWarningLabel);
			Controls.Add(warningLabel);
			Controls.Add(messageTextBox);
			Controls.Add(headerLabel);
			Icon = ((System.Drawing.Icon)(resources.GetObject(DO.M(368418))));
			Name = DO.M(648044);
			Text = DO.M(648091);
			ResumeLayout(false);
		}

		private void OnOkClick(object sender,EventArgs e){
			Hide();
		}
	}
}
