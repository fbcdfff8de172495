/*
 * Dialog that collects a code and a PIN, exposed through the Code and Pin properties so the caller
 * can preset them and read them back after the dialog closes. The PIN box is masked by default and
 * the checkbox toggles the mask. OK and Cancel from the FR button bar set DialogResult without
 * checking the input.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace A
{
	public class CodeEntryForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
        private FR buttonBar;
		
		private System.Windows.Forms.GroupBox groupBox;
		private System.Windows.Forms.Label pinLabel;
		private System.Windows.Forms.TextBox pinTextBox;
		private System.Windows.Forms.Label codeLabel;
		private System.Windows.Forms.TextBox codeTextBox;
		private System.Windows.Forms.CheckBox maskPinCheckBox;
		
		
		public CodeEntryForm()
		{
			InitializeComponent();
		}


		private void ApplySpanishText()
		{
            maskPinCheckBox.Text = DO.M(579961);
            pinLabel.Text = DO.M(580032);
            codeLabel.Text = DO.M(580121);
            Text = DO.M(580198);
		}
		
		/// <summary>
		/// Reads the text box directly; the box upper-cases typed input and limits it to 5
		/// characters.
		/// </summary>
		public string Code
		{
			get
			{
				return this.codeTextBox.Text;
			}
			set
			{
				this.codeTextBox.Text = value;
			}
		}
		
		/// <summary>
		/// Limited to 7 characters; masking changes only how the PIN is displayed, not the text
		/// returned here.
		/// </summary>
		public string Pin
		{
			get
			{
				return this.pinTextBox.Text;
			}
			set
			{
				this.pinTextBox.Text = value;
			}
		}
		
		private void OkClicked(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
            Hide();
		}
		
		private void CancelClicked(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Hide();
		}
		
		private void FormLoad(object sender, System.EventArgs e)
		{
            if (JRM.C == BLM.Spanish)
				ApplySpanishText();
		}
		
		private void MaskPinCheckedChanged(object sender, System.EventArgs e)
		{
			// A PasswordChar of '\0' turns masking off, so unchecking the box shows the PIN in
			// plain text.
			pinTextBox.PasswordChar = (maskPinCheckBox.Checked ? '#' : '\0');
		}		
		
		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			buttonBar = new FR();
            groupBox = new System.Windows.Forms.GroupBox();
            maskPinCheckBox = new System.Windows.Forms.CheckBox();
            pinLabel = new System.Windows.Forms.Label();
            pinTextBox = new System.Windows.Forms.TextBox();
            codeLabel = new System.Windows.Forms.Label();
            codeTextBox = new System.Windows.Forms.TextBox();
            groupBox.SuspendLayout();
            SuspendLayout();

            buttonBar.BackColor = System.Drawing.Color.DeepSkyBlue;
            buttonBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            buttonBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            buttonBar.Location = new System.Drawing.Point(0, 145);
            buttonBar.Name = DO.M(3058);
            buttonBar.Size = new System.Drawing.Size(492, 36);
            buttonBar.TabIndex = 2;
            buttonBar.B += new System.EventHandler(CancelClicked);
            buttonBar.Z += new EventHandler(OkClicked);

            this.groupBox.Controls.Add((System.Windows.Forms.Control) maskPinCheckBox);
            this.groupBox.Controls.Add((System.Windows.Forms.Control) pinLabel);
			this.groupBox.Controls.Add((System.Windows.Forms.Control) this.pinTextBox);
			this.groupBox.Controls.Add((System.Windows.Forms.Control) this.codeLabel);
			this.groupBox.Controls.Add((System.Windows.Forms.Control) this.codeTextBox);
			this.groupBox.ForeColor = System.Drawing.Color.Blue;
			this.groupBox.Location = new System.Drawing.Point(12, 12);
			this.groupBox.Name = DO.M(324);
			this.groupBox.Size = new System.Drawing.Size(460, 121);
			this.groupBox.TabIndex = 1;
			this.groupBox.TabStop = false;

            this.maskPinCheckBox.AutoSize = true;
			this.maskPinCheckBox.Checked = true;
			this.maskPinCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.maskPinCheckBox.ForeColor = System.Drawing.Color.Black;
			this.maskPinCheckBox.Location = new System.Drawing.Point(214, 85);
			this.maskPinCheckBox.Name = DO.M(575526);
			this.maskPinCheckBox.Size = new System.Drawing.Size(174, 17);
			this.maskPinCheckBox.TabIndex = 10;
            this.maskPinCheckBox.Text = DO.M(580299);
			this.maskPinCheckBox.UseVisualStyleBackColor = true;
			this.maskPinCheckBox.CheckedChanged += new System.EventHandler(this.MaskPinCheckedChanged);

            this.pinLabel.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pinLabel.ForeColor = System.Drawing.Color.Black;
            this.pinLabel.Location = new System.Drawing.Point(30, 59);
            this.pinLabel.Name = DO.M(1347);
            this.pinLabel.Size = new System.Drawing.Size(178, 16);
            this.pinLabel.TabIndex = 8;
            this.pinLabel.Text = DO.M(580358);
            this.pinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.pinTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.pinTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pinTextBox.Location = new System.Drawing.Point(214, 59);
            this.pinTextBox.MaxLength = 7;
            this.pinTextBox.Name = DO.M(575472);
            this.pinTextBox.PasswordChar = '#';
            this.pinTextBox.Size = new System.Drawing.Size(146, 20);
            this.pinTextBox.TabIndex = 7;
            this.pinTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.codeLabel.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codeLabel.ForeColor = System.Drawing.Color.Black;
            this.codeLabel.Location = new System.Drawing.Point(24, 24);
            this.codeLabel.Name = DO.M(1419);
            this.codeLabel.Size = new System.Drawing.Size(184, 16);
            this.codeLabel.TabIndex = 6;
            this.codeLabel.Text = DO.M(580427);
            this.codeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.codeTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.codeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.codeTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.codeTextBox.Location = new System.Drawing.Point(214, 24);
            this.codeTextBox.MaxLength = 5;
            this.codeTextBox.Name = DO.M(575121);
            this.codeTextBox.Size = new System.Drawing.Size(146, 20);
            this.codeTextBox.TabIndex = 5;
            this.codeTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
           
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 181);
            this.Controls.Add((System.Windows.Forms.Control) groupBox);
            this.Controls.Add((System.Windows.Forms.Control) buttonBar);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = DO.M(580486);
			ShowIcon = false;
			ShowInTaskbar = false;
			this.Text = DO.M(580515);
            Load += new System.EventHandler(this.FormLoad);
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
            ResumeLayout(false);
		}
	}
}
