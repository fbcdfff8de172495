/*
 * Dialog that keeps two text boxes in step with two double fields. Edits are parsed with SG.W, and
 * an empty box means 0. Setting D or O stores the value and writes it back formatted. The header's
 * Z event sets DialogResult to OK and hides the form, so callers check the result and then read D
 * and O.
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
public class ZQ : System.Windows.Forms.Form {
    private System.Windows.Forms.GroupBox amountsGroup;
    private System.Windows.Forms.Label firstLabel;
    private FR header;
    private System.Windows.Forms.TextBox firstAmountBox;
    private System.Windows.Forms.TextBox secondAmountBox;
    private System.Windows.Forms.Label secondLabel;
    private System.ComponentModel.Container components;
    private double firstAmount;
    private double secondAmount;
    public ZQ() {
        InitializeComponent();
        ShowInTaskbar = false;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
        if( disposing ) {
            if(components != null) {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }
    private void InitializeComponent() {
        this.amountsGroup = new System.Windows.Forms.GroupBox();
        this.firstLabel = new System.Windows.Forms.Label();
        this.header = new FR();
        this.firstAmountBox = new System.Windows.Forms.TextBox();
        this.secondLabel = new System.Windows.Forms.Label();
        this.secondAmountBox = new System.Windows.Forms.TextBox();
        this.amountsGroup.SuspendLayout();
        this.SuspendLayout();
        // 
        // Z
        // 
        this.amountsGroup.Controls.Add(this.secondAmountBox);
        this.amountsGroup.Controls.Add(this.secondLabel);
        this.amountsGroup.Controls.Add(this.firstAmountBox);
        this.amountsGroup.Controls.Add(this.firstLabel);
        this.amountsGroup.Location = new System.Drawing.Point(16, 12);
        this.amountsGroup.Name = "Z";
        this.amountsGroup.Size = new System.Drawing.Size(352, 124);
        this.amountsGroup.TabIndex = 0;
        this.amountsGroup.TabStop = false;
        // 
        // M
        // 
        this.firstLabel.Location = new System.Drawing.Point(16, 32);
        this.firstLabel.Name = "M";
        this.firstLabel.Size = new System.Drawing.Size(180, 18);
        this.firstLabel.TabIndex = 0;
        this.firstLabel.Text = "Submission #1 Deductions Amount";
        // 
        // Header3
        // 
        this.header.BackColor = System.Drawing.Color.DeepSkyBlue;
        this.header.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.header.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.header.Location = new System.Drawing.Point(0, 151);
        this.header.Name = "Header3";
        this.header.Size = new System.Drawing.Size(384, 46);
        this.header.TabIndex = 1;
        this.header.Z += new System.EventHandler(this.OnOkClicked);
        // 
        // S
        // 
        this.firstAmountBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(247)), ((System.Byte)(135)));
        this.firstAmountBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.firstAmountBox.Location = new System.Drawing.Point(223, 30);
        this.firstAmountBox.Name = "S";
        this.firstAmountBox.Size = new System.Drawing.Size(103, 20);
        this.firstAmountBox.TabIndex = 4;
        this.firstAmountBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.firstAmountBox.TextChanged += new System.EventHandler(this.OnFirstAmountChanged);
        // 
        // V
        // 
        this.secondLabel.Location = new System.Drawing.Point(16, 79);
        this.secondLabel.Name = "V";
        this.secondLabel.Size = new System.Drawing.Size(180, 18);
        this.secondLabel.TabIndex = 5;
        this.secondLabel.Text = "Submission #2 Deductions Amount";
        // 
        // K
        // 
        this.secondAmountBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(247)), ((System.Byte)(135)));
        this.secondAmountBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.secondAmountBox.Location = new System.Drawing.Point(223, 77);
        this.secondAmountBox.Name = "K";
        this.secondAmountBox.Size = new System.Drawing.Size(103, 20);
        this.secondAmountBox.TabIndex = 6;
        this.secondAmountBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.secondAmountBox.TextChanged += new System.EventHandler(this.OnSecondAmountChanged);
        // 
        // Screen4
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(384, 197);
        this.Controls.Add(this.header);
        this.Controls.Add(this.amountsGroup);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        this.Name = "Screen4";
        this.ShowInTaskbar = false;
        this.Text = "Estimated Taxes";
        this.Load += new System.EventHandler(this.OnFormLoad);
        this.amountsGroup.ResumeLayout(false);
        this.amountsGroup.PerformLayout();
        this.ResumeLayout(false);

    }
    /// <summary>
    /// When JRM.C equals BLM.EU nothing changes. Otherwise the labels are set to their designer
    /// texts again and the title is replaced.
    /// </summary>
    private void OnFormLoad(object sender, System.EventArgs e) {
        if(JRM.C == BLM.EU) {
            return;
        }
        this.firstLabel.Text = "Submission #1 Deductions Amount";
        this.secondLabel.Text = "Submission #2 Deductions Amount";
        this.Text = "Married Filing Separately";
    }
    private void OnOkClicked(object sender, System.EventArgs e) {
        DialogResult = System.Windows.Forms.DialogResult.OK;
        Hide();
    }
    public double D {
        get {
            return firstAmount;
        }
        set {
            firstAmount = value;
            // Zero clears the box. Any other value is rounded to whole units with separators, so
            // 98765.4 becomes "98,765". Writing Text raises TextChanged whenever the text differs,
            // so firstAmount then becomes SG.W of that formatted string.
            if(firstAmount != 0) {
                firstAmountBox.Text = String.Format("{0:#,###}", firstAmount);
            } else {
                firstAmountBox.Text = "";
            }
        }
    }
    public double O {
        get {
            return secondAmount;
        }
        set {
            secondAmount = value;
            if(secondAmount != 0) {
                secondAmountBox.Text = String.Format("{0:#,###}", secondAmount);
            } else {
                secondAmountBox.Text = "";
            }
        }
    }
    private void OnFirstAmountChanged(object sender, System.EventArgs e) {
        // Runs on every edit. An empty box gives 0 without calling SG.W.
        if(firstAmountBox.Text.Length != 0) {
            firstAmount = SG.W(firstAmountBox.Text);
        } else {
            firstAmount = 0;
        }
    }
    private void OnSecondAmountChanged(object sender, System.EventArgs e) {
        if(secondAmountBox.Text.Length != 0) {
            secondAmount = SG.W(secondAmountBox.Text);
        } else {
            secondAmount = 0;
        }
    }


}
}
