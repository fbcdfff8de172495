/*
 * A resizable tool-window form that hosts a scrollable parameters panel above a docked button
 * panel. The panel's Z event runs OnOkClick, which sets the result to OK, calls GE on the
 * parameters panel and then hides the form rather than disposing it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace A
{
	public class ParametersDialog : System.Windows.Forms.Form
	{
        private IContainer components;
        private FR buttonPanel;
        private WQ parametersPanel;

		public ParametersDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            ShowInTaskbar = false; 
		}

        private void OnOkClick(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            parametersPanel.GE();
            Hide();
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // Adjust the screen height if form screen is not regular
            // This is useful for 800x600, etc.
            try
            {
                Rectangle workingArea = System.Windows.Forms.Screen.FromControl(this).WorkingArea;
                // Shrinks only when the form is taller than the screen's working area. For
                // example, a 600-pixel-high working area gives a height of 580, and the form moves
                // to the area's top-left corner.
                if (this.Size.Height > workingArea.Height)
                {
                    Size = new Size(Width, workingArea.Height - 20);
                    Location = new Point(workingArea.X, workingArea.Y);
                }
            }
            catch (Exception)
            {}

        }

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
            parametersPanel = new WQ();
            buttonPanel = new FR();
            SuspendLayout();
            // 
            // parameters
            // 
            parametersPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)));
            parametersPanel.AutoScroll = true;
            parametersPanel.Location = new Point(13, 13);
            parametersPanel.Name = DO.M(364571);
            parametersPanel.Size = new Size(511, 510);
            parametersPanel.TabIndex = 1;
            // 
            // pnlButton
            // 
            buttonPanel.BackColor = Color.DeepSkyBlue;
            buttonPanel.BorderStyle = BorderStyle.FixedSingle;
            buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            buttonPanel.Location = new Point(0, 525);
            buttonPanel.Name = DO.M(3058);
            buttonPanel.Size = new Size(524, 46);
            buttonPanel.TabIndex = 0;
            buttonPanel.Z += new System.EventHandler(OnOkClick);
            // 
            // ParametersDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new Size(524, 571);
            Controls.Add(parametersPanel);
            Controls.Add(buttonPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            Name = DO.M(648403);
            Text = DO.M(648422);
            Load += new EventHandler(OnLoad);
            ResumeLayout(false);

        }
		#endregion
	}
}
