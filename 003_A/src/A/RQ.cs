/*
 * A small modal prompt with two text boxes. The caller passes the second box's starting text,
 * shows the form, and after an OK reads both boxes back through Q and L. Confirmation comes from
 * the FR strip's Z event. On load, the labels and caption are replaced unless JRM.C is BLM.Magic7.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using Crownwood.Magic.Common;
using Crownwood.Magic.Docking;

namespace A
{
	/// <summary>
	/// Summary description for Prompt.
	/// </summary>
	public class RQ : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox gb;
		private System.Windows.Forms.Label lbl1;
		private System.Windows.Forms.Label lbl2;
		private System.Windows.Forms.TextBox txt1;
		private System.Windows.Forms.TextBox txt2;
        private FR _btnOkCancel;
		private System.ComponentModel.Container components;

		/// <summary>
		/// Initializes a new instance of the <see cref="RQ"/> class.
		/// </summary>
		/// <param name="t">The initial text of the second text box</param>
		public RQ(string t)
		{
			InitializeComponent();
			
			ShowInTaskbar = false;

			// Must follow InitializeComponent, which is where txt2 is created.
			txt2.Text = t;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.gb = new System.Windows.Forms.GroupBox();
            this.txt2 = new System.Windows.Forms.TextBox();
            this.txt1 = new System.Windows.Forms.TextBox();
            this.lbl2 = new System.Windows.Forms.Label();
            this.lbl1 = new System.Windows.Forms.Label();
            this._btnOkCancel = new FR();
            this.gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb
            // 
            this.gb.Controls.Add(this.txt2);
            this.gb.Controls.Add(this.txt1);
            this.gb.Controls.Add(this.lbl2);
            this.gb.Controls.Add(this.lbl1);
            this.gb.Location = new System.Drawing.Point(16, 24);
            this.gb.Name = DO.M(324);
            this.gb.Size = new System.Drawing.Size(352, 112);
            this.gb.TabIndex = 0;
            this.gb.TabStop = false;
            // 
            // txt2
            // 
            this.txt2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.txt2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt2.Location = new System.Drawing.Point(88, 64);
            this.txt2.Name = DO.M(596448);
            this.txt2.Size = new System.Drawing.Size(248, 20);
            this.txt2.TabIndex = 3;
            // 
            // txt1
            // 
            this.txt1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.txt1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt1.Location = new System.Drawing.Point(88, 32);
            this.txt1.Name = DO.M(596475);
            this.txt1.Size = new System.Drawing.Size(248, 20);
            this.txt1.TabIndex = 2;
            // 
            // lbl2
            // 
            this.lbl2.Location = new System.Drawing.Point(16, 64);
            this.lbl2.Name = DO.M(596504);
            this.lbl2.Size = new System.Drawing.Size(72, 23);
            this.lbl2.TabIndex = 1;
            this.lbl2.Text = DO.M(344337);
            // 
            // lbl1
            // 
            this.lbl1.Location = new System.Drawing.Point(16, 32);
            this.lbl1.Name = DO.M(596537);
            this.lbl1.Size = new System.Drawing.Size(72, 23);
            this.lbl1.TabIndex = 0;
            this.lbl1.Text = DO.M(344291);
            // 
            // _btnOkCancel
            // 
            this._btnOkCancel.BackColor = System.Drawing.Color.DeepSkyBlue;
            this._btnOkCancel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._btnOkCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._btnOkCancel.Location = new System.Drawing.Point(0, 151);
            this._btnOkCancel.Name = DO.M(3058);
            this._btnOkCancel.Size = new System.Drawing.Size(384, 46);
            this._btnOkCancel.TabIndex = 1;
            this._btnOkCancel.Z += new System.EventHandler(this._btnOkCancel_Confirmed);
            // 
            // RQ
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(384, 197);
            this.Controls.Add(this._btnOkCancel);
            this.Controls.Add(this.gb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = DO.M(596572);
            this.ShowInTaskbar = false;
            this.Text = DO.M(596591);
            this.Load += new System.EventHandler(this.PromptForm_Load);
            this.gb.ResumeLayout(false);
            this.gb.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		private void PromptForm_Load(object sender, System.EventArgs e)
		{
			if(JRM.C!=BLM.Magic7)
			{
				lbl2.Text = DO.M(322605);
				lbl1.Text = DO.M(322590);
				Text = DO.M(596620);
			}
		}

        public string Q
        {
            get { return txt1.Text; }
        }

        public string L
        {
            get { return txt2.Text; }
        }

		private void _btnOkCancel_Confirmed(object sender, System.EventArgs e)
		{
			// Setting DialogResult ends a modal ShowDialog with OK; hiding rather than disposing
			// keeps the text boxes readable through Q and L.
			DialogResult = DialogResult.OK;
			this.Hide();
		}
	}
}
