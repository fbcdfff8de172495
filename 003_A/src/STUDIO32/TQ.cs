/*
 * Dialog around an FQ panel that the constructors prepare. UE gets the name, EE optionally
 * receives two strings, and ME(0.0) is called last. The header's Z event runs YE on the panel
 * before hiding, while B only hides. Afterwards the caller reads S, which returns the panel's SE,
 * and can set the title through K.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using STUDIO32;
using A;
namespace STUDIO32 {
public class TQ : System.Windows.Forms.Form {
    private System.ComponentModel.IContainer components;
    private FR header;
    private FQ estimatePanel;
/// <summary>
/// This constructor leaves the panel's name unset and does not call ME.
/// </summary>
public TQ() {
        InitializeComponent();
        
        ShowInTaskbar = false;
    }

public TQ(string name) {
        InitializeComponent();
        
        ShowInTaskbar = false;

        this.estimatePanel.UE = name;
        this.estimatePanel.ME(0.0);
    }

public TQ(string name, string firstValue, string secondValue) {
        InitializeComponent();
        ShowInTaskbar = false;

        this.estimatePanel.UE = name;
        this.estimatePanel.EE(firstValue, secondValue);
        this.estimatePanel.ME(0.0);
    }

    public double S {
        get {
            return estimatePanel.SE;
        }
    }
    public string K {
    	set {
    	    Text = value;
        }
    }
    private void OnOkClicked(object sender, System.EventArgs e) {
        estimatePanel.YE();
        Hide();
    }
    private void OnCancelClicked(object sender, System.EventArgs e) {
        Hide();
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
    private void InitializeComponent() {
        this.header = new FR();
        this.estimatePanel = new FQ();
        this.SuspendLayout();
        // 
        // Header3
        // 
        this.header.BackColor = System.Drawing.Color.DeepSkyBlue;
        this.header.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.header.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.header.Location = new System.Drawing.Point(0, 228);
        this.header.Name = "Header3";
        this.header.Size = new System.Drawing.Size(516, 46);
        this.header.TabIndex = 0;
        this.header.Z += new System.EventHandler(this.OnOkClicked);
        this.header.B += new System.EventHandler(this.OnCancelClicked);
        // 
        // S
        // 
        this.estimatePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
        this.estimatePanel.Location = new System.Drawing.Point(12, 12);
        this.estimatePanel.Name = "S";
        this.estimatePanel.Size = new System.Drawing.Size(501, 204);
        this.estimatePanel.TabIndex = 1;
        // 
        // Screen3
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(516, 274);
        this.Controls.Add(this.estimatePanel);
        this.Controls.Add(this.header);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        this.Name = "Screen3";
        this.Text = "";
        this.ResumeLayout(false);

    }
    #endregion
}
}
