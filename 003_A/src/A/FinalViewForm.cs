using System;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// Form to show the estimated tax for print in final view mode.
    /// </summary>
    public class FinalViewForm: Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Its Z event runs OnUserCommand, which only hides the form, so the instance stays alive
        /// and can be shown again.
        /// </summary>
        private FR m_Print;
        private System.Windows.Forms.RichTextBox m_rtbResults;

    	public FinalViewForm()
    	{
            // This constructor leaves the text empty and does not set m_Print.O.
            InitializeComponent();
		}

		/// <param name="text"></param>
		/// <param name="caption"></param>
		/// <param name="icon"></param>
		public FinalViewForm(string text,string caption, Icon icon)
		{
			// This must run first, because it creates m_rtbResults and m_Print, which are used
			// below.
			InitializeComponent();
			// set the form icon to the value of the main screen icon
			
			Icon = icon;
	
			// add the given text.
			m_rtbResults.SelectedText = DO.M(61418) + text;
			// set the window label text
			this.Text = caption;
			// indicate that printing is available.
			m_Print.O = true;

		}

        #region Events
        /// <param name="sender"></param>
        /// <param name="e"></param>
    	private void OnUserCommand(object sender, System.EventArgs e) 
        { 
            // close the form.
			Hide();
		}
		
        #endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_rtbResults = new System.Windows.Forms.RichTextBox();
			this.m_Print = new FR();
			this.SuspendLayout();
			// 
			// m_rtbResults
			// 
			this.m_rtbResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_rtbResults.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_rtbResults.Location = new System.Drawing.Point(0, 0);
			this.m_rtbResults.Name = DO.M(16021);
			this.m_rtbResults.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.m_rtbResults.Size = new System.Drawing.Size(609, 261);
			this.m_rtbResults.TabIndex = 1;
			this.m_rtbResults.Text = "";
			// 
			// m_Print
			// 
			this.m_Print.BackColor = System.Drawing.Color.DeepSkyBlue;
			this.m_Print.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_Print.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_Print.Location = new System.Drawing.Point(0, 261);
			this.m_Print.Name = DO.M(3058);
			this.m_Print.Size = new System.Drawing.Size(609, 46);
			this.m_Print.TabIndex = 0;
			this.m_Print.Z += new System.EventHandler(this.OnUserCommand);
			// 
			// FinalViewForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(609, 307);
			this.Controls.Add(this.m_rtbResults);
			this.Controls.Add(this.m_Print);
			this.Name = DO.M(598452);
			this.Text = DO.M(598469);
			this.ResumeLayout(false);
		}

		#endregion
    }
}
