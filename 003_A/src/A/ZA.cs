/*
 * Shows a resizable tool-window dialog with an anchored content panel above a button bar docked at
 * the bottom; any Z event from the bar closes it with OK.
 */
using System;
using System.Windows.Forms;
namespace A
{
	public class ZA : System.Windows.Forms.Form
	{
		private HA contentPanel;
		
		private FR buttonBar;
		
		private System.ComponentModel.Container components = null;
		public ZA()
		{
			this.InitializeComponent();
			this.ShowInTaskbar = false;
			this.contentPanel = new HA();
			this.contentPanel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.Controls.Add(this.contentPanel);
			this.buttonBar.Q = true;
			this.buttonBar.O = true;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.buttonBar = new FR();
			this.SuspendLayout();
			this.buttonBar.BackColor = System.Drawing.Color.DeepSkyBlue;
			this.buttonBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.buttonBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonBar.Location = new System.Drawing.Point(0, 402);
			this.buttonBar.Name = DO.M(3058);
			this.buttonBar.Size = new System.Drawing.Size(666, 46);
			this.buttonBar.TabIndex = 0;
			this.buttonBar.Z += new System.EventHandler(this.OnButtonBarClicked);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(666, 448);
			this.Controls.Add(this.buttonBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = DO.M(68751);
			this.ShowInTaskbar = false;
			this.Text = DO.M(60299);
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.ResumeLayout(false);
		}
		private void CloseDialog()
		{
			// OK is set before hiding so a ShowDialog caller reads OK; the form is hidden rather
			// than disposed.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Hide();
		}
		private void OnFormLoad(object sender, System.EventArgs e)
		{
			// The title set in InitializeComponent stays only when JRM.C equals BLM._; otherwise
			// it is replaced on load.
			if (JRM.C == BLM._)
			{
				return;
			}
			this.Text = DO.M(60248);
		}
		private void OnButtonBarClicked(object sender, System.EventArgs e)
		{
			this.CloseDialog();
		}
	}
}
