/*
 * Form that hosts a PK panel above an FR header docked at the bottom. The header's Z event
 * confirms and its B event cancels. The panel is created and added after InitializeComponent, and
 * DM is called on it before the form is shown. OK runs LM on the panel and then hides, while
 * Cancel only hides.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using STUDIO32;
using A;
namespace STUDIO32 {
using BLM = A.BLM;
public class GQ : System.Windows.Forms.Form {
    private PK estimatorPanel;
    private FR header;
    private System.ComponentModel.Container components;
	public GQ() {
        InitializeComponent();
        
        ShowInTaskbar = false;
        this.estimatorPanel = new PK();
        Controls.Add(this.estimatorPanel);
        
        
        
        estimatorPanel.DM();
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
///  Required method for Designer support - do not modify
///  the contents of this method with the code editor.
/// </summary>
    private void InitializeComponent() {
        this.header = new FR();
        this.SuspendLayout();
        // 
        // Header3
        // 
        this.header.BackColor = System.Drawing.Color.DeepSkyBlue;
        this.header.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.header.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.header.Location = new System.Drawing.Point(0, 402);
        this.header.Name = "Header3";
        this.header.Size = new System.Drawing.Size(666, 46);
        this.header.TabIndex = 0;
        this.header.B += new System.EventHandler(this.OnCancelClicked);
        this.header.Z += new System.EventHandler(this.OnOkClicked);
        // 
        // Screen14
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(666, 448);
        this.Controls.Add(this.header);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        this.Name = "Screen14";
        this.ShowInTaskbar = false;
        this.Text = "Tax Estimator";
        this.Load += new System.EventHandler(this.OnFormLoad);
        this.ResumeLayout(false);

    }
    private void OnFormLoad(object sender, System.EventArgs e) {
        // The title keeps its designer text when JRM.C equals BLM.EU and is replaced otherwise.
        if(JRM.C == BLM.EU) {
            return;
        }
        this.Text = "Taxes paid previous year";
    }
#endregion
    private void OnOkClicked(object sender, System.EventArgs e) {
        this.estimatorPanel.LM();
        Hide();
    }
    private void OnCancelClicked(object sender, System.EventArgs e) {
        Hide();
    }
}
}
