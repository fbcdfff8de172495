/*
 * Form that lists the HP entries in taxData.DE in three columns, using an XK dialog for Add and
 * Modify. Every handler changes DE first and then the ListView. Add and Modify rebuild the list
 * with RefreshList, while Delete removes the same index from both. Because of this, row i shows
 * DE[i], and the selected index serves as the DE index. The flag read through D records that a
 * change was made.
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
public class OQ : System.Windows.Forms.Form {
    private BP taxData;
    private bool modified;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox entriesGroup;
    private System.Windows.Forms.Button deleteButton;
    private System.Windows.Forms.Button modifyButton;
    private System.Windows.Forms.Button addButton;
    private System.Windows.Forms.ListView entriesList;
    private System.Windows.Forms.ColumnHeader amountColumn;
    private System.Windows.Forms.ColumnHeader sourceColumn;
    private System.Windows.Forms.ColumnHeader dateColumn;
    private FR header;
public OQ() {
        InitializeComponent();
        
        ShowInTaskbar = false;
        modified = false;
        taxData = null;
    }

public OQ(BP taxData) {
        InitializeComponent();
        
        ShowInTaskbar = false;
        this.taxData = taxData;

        modified = false;
        RefreshList();
        header.O = true;
    }

    /// <summary>
    /// Becomes true after any add, modify or delete goes through. Only the constructors set it to
    /// false.
    /// </summary>
    public bool D {
        get { return modified; }
    }
    private void OnAddClicked(object sender, System.EventArgs e) {
        // add a new one
        XK dialog = new XK();
        DialogResult result = dialog.ShowDialog(this);
        // On OK, an HP is built from UE, B and Z, with 0 for the last two arguments, and appended
        // with DE.U. Otherwise nothing changes. The dialog is disposed either way.
        if(dialog.DialogResult == DialogResult.OK) {
            this.taxData.DE.U(new HP(dialog.UE, dialog.B, dialog.Z, 0, 0));
            RefreshList();
            this.modified = true;
        }


        dialog.Dispose();
    }
    private void OnModifyClicked(object sender, System.EventArgs e) {
        // edit the selected one
        int index = (this.entriesList.SelectedIndices.Count > 0) ? this.entriesList.SelectedIndices[0] : -1;
        if(index == -1) {
            return;
        }
        // Only S, U and K pass through this dialog: UE goes to S, Z goes to U and B goes to K. The
        // entry's other values are left as they are.
        XK dialog = new XK(this.taxData.DE[index].S, this.taxData.DE[index].U, this.taxData.DE[index].K);
        DialogResult result = dialog.ShowDialog(this);
        if(dialog.DialogResult == DialogResult.OK) {
            this.taxData.DE[index].S = dialog.UE;
            this.taxData.DE[index].U = dialog.Z;
            this.taxData.DE[index].K = dialog.B;
            RefreshList();
            this.modified = true;
        }
        dialog.Dispose();
    }
    private void OnDeleteClicked(object sender, System.EventArgs e) {
        // delete the selected one
        int index = (this.entriesList.SelectedIndices.Count > 0) ? this.entriesList.SelectedIndices[0] : -1;
        if(index == -1) {
            return;
        }
        // Trimming DE and the list at the same index keeps rows and entries matched without a
        // rebuild.
        this.taxData.DE.RemoveAt(index);
        this.entriesList.Items.RemoveAt(index);
        this.modified = true;
    }
    private void OnSelectionChanged(object sender, System.EventArgs e) {
        // Any selection change enables both buttons while rows exist. Only RefreshList disables
        // them again.
        if(this.entriesList.Items.Count > 0) {
            this.deleteButton.Enabled = true;
            this.modifyButton.Enabled = true;
        }
    }

    private void RefreshList() {
        this.entriesList.Items.Clear();

        // Columns show U, S and K. A zero U or K shows blank; other amounts show as, for example,
        // 1500 → "1,500.00".
        string[] row = new string [] {"", "", ""
        };
 
        int count = this.taxData.DE.Count;
        for(int i = 0; i < count; i++) {
            row[0] = (this.taxData.DE[i].U != 0) ? (""+String.Format("{0:#,##0.00}", this.taxData.DE[i].U)) : "";
            row[1] = (this.taxData.DE[i].S);
            row[2] = (this.taxData.DE[i].K != 0) ? (System.Convert.ToString(this.taxData.DE[i].K)) : "";
            // add the line to the list
            ListViewItem item = this.entriesList.Items.Add(new ListViewItem(row));


        }
        this.deleteButton.Enabled = false;
        this.modifyButton.Enabled = false;

    }
    private void OnFormLoad(object sender, System.EventArgs e) {
        // When JRM.C equals BLM.EU the designer texts stay. Otherwise buttons, columns, title and
        // group get the texts below, some of them blank.
        if(JRM.C == BLM.EU) {
            return;
        }
        this.deleteButton.Text = "Delete";
        this.modifyButton.Text = "Modify";
        this.addButton.Text = "Add";
        amountColumn.Text = "";
        sourceColumn.Text = "Source";
        dateColumn.Text = "Date";
        this.Text = "";
        entriesGroup.Text = "";
    }
#region Windows Form Designer generated code
    protected override void Dispose( bool disposing ) {
		if( disposing ) {
			if(components != null) {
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
        this.entriesGroup = new System.Windows.Forms.GroupBox();
        this.deleteButton = new System.Windows.Forms.Button();
        this.modifyButton = new System.Windows.Forms.Button();
        this.addButton = new System.Windows.Forms.Button();
        this.entriesList = new System.Windows.Forms.ListView();
        this.amountColumn = new System.Windows.Forms.ColumnHeader();
        this.sourceColumn = new System.Windows.Forms.ColumnHeader();
        this.dateColumn = new System.Windows.Forms.ColumnHeader();
        this.header = new FR();
        this.entriesGroup.SuspendLayout();
        this.SuspendLayout();
        // 
        // S
        // 
        this.entriesGroup.Controls.Add(this.deleteButton);
        this.entriesGroup.Controls.Add(this.modifyButton);
        this.entriesGroup.Controls.Add(this.addButton);
        this.entriesGroup.Controls.Add(this.entriesList);
        this.entriesGroup.Font = new System.Drawing.Font("Helvetica", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
        this.entriesGroup.ForeColor = System.Drawing.Color.Black;
        this.entriesGroup.Location = new System.Drawing.Point(12, 12);
        this.entriesGroup.Name = "S";
        this.entriesGroup.Size = new System.Drawing.Size(428, 189);
        this.entriesGroup.TabIndex = 8;
        this.entriesGroup.TabStop = false;
        this.entriesGroup.Text = "Amount";
        // 
        // K
        // 
        this.deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.deleteButton.Location = new System.Drawing.Point(334, 160);
        this.deleteButton.Name = "K";
        this.deleteButton.Size = new System.Drawing.Size(75, 23);
        this.deleteButton.TabIndex = 14;
        this.deleteButton.Text = "Delete";
        this.deleteButton.Click += new System.EventHandler(this.OnDeleteClicked);
        // 
        // V
        // 
        this.modifyButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.modifyButton.Location = new System.Drawing.Point(159, 160);
        this.modifyButton.Name = "V";
        this.modifyButton.Size = new System.Drawing.Size(75, 23);
        this.modifyButton.TabIndex = 13;
        this.modifyButton.Text = "Modify";
        this.modifyButton.Click += new System.EventHandler(this.OnModifyClicked);
        // 
        // C
        // 
        this.addButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.addButton.Location = new System.Drawing.Point(6, 160);
        this.addButton.Name = "C";
        this.addButton.Size = new System.Drawing.Size(75, 23);
        this.addButton.TabIndex = 12;
        this.addButton.Text = "Add";
        this.addButton.Click += new System.EventHandler(this.OnAddClicked);
        // 
        // N
        // 
        this.entriesList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.entriesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                            this.amountColumn,
                                                                            this.sourceColumn,
                                                                            this.dateColumn});
        this.entriesList.ForeColor = System.Drawing.Color.Blue;
        this.entriesList.FullRowSelect = true;
        this.entriesList.GridLines = true;
        this.entriesList.Location = new System.Drawing.Point(6, 20);
        this.entriesList.MultiSelect = false;
        this.entriesList.Name = "N";
        this.entriesList.Size = new System.Drawing.Size(414, 134);
        this.entriesList.TabIndex = 11;
        this.entriesList.UseCompatibleStateImageBehavior = false;
        this.entriesList.View = System.Windows.Forms.View.Details;
        this.entriesList.SelectedIndexChanged += new System.EventHandler(this.OnSelectionChanged);
        // 
        // amountColumn
        // 
        this.amountColumn.Text = "Amount";
        this.amountColumn.Width = 80;
        // 
        // sourceColumn
        // 
        this.sourceColumn.Text = "Source";
        this.sourceColumn.Width = 249;
        // 
        // dateColumn
        // 
        this.dateColumn.Text = "Date";
        this.dateColumn.Width = 80;
        // 
        // Header3
        // 
        this.header.BackColor = System.Drawing.Color.DeepSkyBlue;
        this.header.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.header.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.header.Location = new System.Drawing.Point(0, 222);
        this.header.Name = "Header3";
        this.header.Size = new System.Drawing.Size(449, 46);
        this.header.TabIndex = 9;
        // 
        // Screen8
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(449, 268);
        this.Controls.Add(this.header);
        this.Controls.Add(this.entriesGroup);
        this.Name = "Screen8";
        this.Text = "Add/Modify/Delete Alimony";
        this.Load += new System.EventHandler(this.OnFormLoad);
        this.entriesGroup.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion
#endregion
}
}
