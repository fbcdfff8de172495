/*
 * A dialog that shows an ND panel above a button bar. Clicking the bar closes the dialog with an
 * OK result, but only when the panel's SY check passes.
 */
using System.Windows.Forms;

using System;

namespace A
{
	public class WD : Form
	{
		private ND panel;

		private FR buttonBar;

		private System.ComponentModel.Container components = null;

		public WD()
		{
			this.InitializeComponent();
			base.ShowInTaskbar = false;
			this.panel = new ND();
			// YY runs before the panel is added to the form, and XY runs after.
			this.panel.YY();
			base.Controls.Add(this.panel);
			this.panel.XY();
			this.buttonBar.Q = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.buttonBar = new FR();
			base.SuspendLayout();
			this.buttonBar.BackColor = System.Drawing.Color.DeepSkyBlue;
			this.buttonBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.buttonBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonBar.Location = new System.Drawing.Point(0, 402);
			this.buttonBar.Name = DO.M(3058);
			this.buttonBar.Size = new System.Drawing.Size(666, 46);
			this.buttonBar.TabIndex = 0;
			this.buttonBar.Z += new System.EventHandler(this.OnButtonBarClicked);
			base.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			base.ClientSize = new System.Drawing.Size(666, 448);
			base.Controls.Add(this.buttonBar);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			base.Name = DO.M(68751);
			base.ShowInTaskbar = false;
			this.Text = DO.M(641144);
			base.Load += new System.EventHandler(this.OnFormLoad);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// If SY returns false, the form stays open and DialogResult is left unchanged.
		/// </summary>
		private void AcceptAndHide()
		{
			if (this.panel.SY())
			{
				base.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Hide();
			}
		}

		private void OnFormLoad(object sender, System.EventArgs e)
		{
			if (JRM.C == 0)
			{
				return;
			}
			this.Text = DO.M(641233);
		}

		private void OnButtonBarClicked(object sender, System.EventArgs e)
		{
			this.AcceptAndHide();
		}
	}
}
