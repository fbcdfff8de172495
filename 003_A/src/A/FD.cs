using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace A
{
	/// <summary>
	/// Dialog for editing two Z packets side by side. Each VP entry with V set is listed under
	/// "available" or "selected" according to NE. Moving a row between the two lists updates that
	/// entry's S flag.
	/// </summary>
	public class FD : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBoxTop;
		private System.Windows.Forms.GroupBox groupBoxBottom;
		private System.Windows.Forms.Button buttonAddLeft;
		private System.Windows.Forms.Button buttonAddRight;
		private System.Windows.Forms.Button buttonRemoveRight;
		private System.Windows.Forms.Button buttonRemoveLeft;
		private System.Windows.Forms.Label labelLeftAvailable;
		private System.Windows.Forms.Label labelRightAvailable;
		private System.Windows.Forms.Label labelLeftSelected;
		private System.Windows.Forms.Label labelRightSelected;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// These packets' VP arrays are the ones the caller passed in. The Add and Remove handlers
		/// write S into their entries in place.
		/// </summary>
		private Z leftPacket;
		private System.Windows.Forms.ListView listLeftAvailable;
		private System.Windows.Forms.ColumnHeader columnLeftAvailableCode;
		private System.Windows.Forms.ColumnHeader columnLeftAvailableDesc;
		private System.Windows.Forms.ListView listLeftSelected;
		private System.Windows.Forms.ColumnHeader columnLeftSelectedCode;
		private System.Windows.Forms.ColumnHeader columnLeftSelectedDesc;
		private System.Windows.Forms.ListView listRightAvailable;
		private System.Windows.Forms.ColumnHeader columnRightAvailableCode;
		private System.Windows.Forms.ColumnHeader columnRightAvailableDesc;
		private System.Windows.Forms.ListView listRightSelected;
		private System.Windows.Forms.ColumnHeader columnRightSelectedCode;
		private System.Windows.Forms.ColumnHeader columnRightSelectedDesc;
		private FR enterExitPanel;
		private Z rightPacket;
		public FD(Z left,Z right)
		{
			this.InitializeComponent();
			ShowInTaskbar = false;
			leftPacket = left;
			rightPacket = right;
			// One two-cell array is reused for every row, which works because each ListViewItem
			// builds its own subitems from the strings when it is constructed.
			String[] row = { "", "" };
			bool showAll = false;
			// showAll is set only when the right packet has more than one entry and the first
			// entry's QE contains one of four DO.M strings. When it is false, left entries whose
			// QE equals DO.M(218974) are left out of both left lists.
			if (rightPacket.VP.Length>1)
			{
				String firstCode = rightPacket.VP[0].QE;
				if (firstCode.IndexOf(DO.M(312634))!=-1 || firstCode.IndexOf(DO.M(645281))!=-1 || firstCode.IndexOf(DO.M(645292))!=-1 || firstCode.IndexOf(DO.M(645303))!=-1)
				{
					showAll = true;
				}
			}
			for(int i=0;i<leftPacket.VP.Length;i++)
			{
				// Null entries are skipped here and in the Add and Remove handlers.
				if(leftPacket.VP[i]!=null)
				{
					if(leftPacket.VP[i].V)
					{
						if(showAll || !leftPacket.VP[i].QE.Equals(DO.M(218974)))
						{
							row[0]=leftPacket.VP[i].QE;
							row[1]=leftPacket.VP[i].WE;
							if(!leftPacket.VP[i].NE)
							{
								listLeftAvailable.Items.Add(new System.Windows.Forms.ListViewItem(row));
							}
							else{
								listLeftSelected.Items.Add(new System.Windows.Forms.ListViewItem(row));
							}
						}
					}
				}
			}
			// count is normally the whole right array. When JRM.IY.AM equals DO.M(24891), it
			// becomes WE.GY, so only the first WE.GY right entries are considered.
			U[] rightItems=rightPacket.VP;
			int count=rightItems.Length;
			if(JRM.IY.AM.Equals(DO.M(24891)))
			{
				count=WE.GY;
			}
			for(int j=0;j<count;j++)
			{
				if(rightItems[j].V)
				{
					row[0]=rightItems[j].QE;
					row[1]=rightItems[j].WE;
					if(!rightItems[j].NE)
					{
						listRightAvailable.Items.Add(new System.Windows.Forms.ListViewItem(row));
					}
					else{
						listRightSelected.Items.Add(new System.Windows.Forms.ListViewItem(row));
					}
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components!=null)
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FD));
			this.groupBoxTop = new System.Windows.Forms.GroupBox();
			this.listRightAvailable = new System.Windows.Forms.ListView();
			columnRightAvailableCode = new System.Windows.Forms.ColumnHeader();
			this.columnRightAvailableDesc = new System.Windows.Forms.ColumnHeader();
			listLeftAvailable = new System.Windows.Forms.ListView();
			this.columnLeftAvailableCode = new System.Windows.Forms.ColumnHeader();
			this.columnLeftAvailableDesc = new System.Windows.Forms.ColumnHeader();
			labelRightAvailable = new System.Windows.Forms.Label();
			this.labelLeftAvailable = new System.Windows.Forms.Label();
			buttonAddRight = new System.Windows.Forms.Button();
			this.buttonAddLeft = new System.Windows.Forms.Button();
			groupBoxBottom = new System.Windows.Forms.GroupBox();
			this.listRightSelected = new System.Windows.Forms.ListView();
			this.columnRightSelectedCode = new System.Windows.Forms.ColumnHeader();
			this.columnRightSelectedDesc = new System.Windows.Forms.ColumnHeader();
			this.listLeftSelected = new System.Windows.Forms.ListView();
			this.columnLeftSelectedCode = new System.Windows.Forms.ColumnHeader();
			this.columnLeftSelectedDesc = new System.Windows.Forms.ColumnHeader();
			labelRightSelected = new System.Windows.Forms.Label();
			labelLeftSelected = new System.Windows.Forms.Label();
			this.buttonRemoveLeft = new System.Windows.Forms.Button();
			this.buttonRemoveRight = new System.Windows.Forms.Button();
			this.enterExitPanel = new FR();
			this.groupBoxTop.SuspendLayout();
			groupBoxBottom.SuspendLayout();
			this.SuspendLayout();
			this.groupBoxTop.Controls.Add(this.listRightAvailable);
			this.groupBoxTop.Controls.Add(listLeftAvailable);
			this.groupBoxTop.Controls.Add(labelRightAvailable);
			this.groupBoxTop.Controls.Add(this.labelLeftAvailable);
			this.groupBoxTop.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxTop.Location = new System.Drawing.Point(16, 8);
			this.groupBoxTop.Name = DO.M(644315);
			this.groupBoxTop.Size = new System.Drawing.Size(664, 256);
			this.groupBoxTop.TabIndex = 0;
			this.groupBoxTop.TabStop = false;
			this.groupBoxTop.Text = DO.M(644352);
			System.Windows.Forms.ListView.ColumnHeaderCollection rightAvailableColumns=listRightAvailable.Columns;
			System.Windows.Forms.ColumnHeader[] rightAvailableHeaders=new System.Windows.Forms.ColumnHeader[] {columnRightAvailableCode,columnRightAvailableDesc};
			rightAvailableColumns.AddRange(rightAvailableHeaders);
			listRightAvailable.FullRowSelect = true;
			listRightAvailable.GridLines = true;
			listRightAvailable.Location = new System.Drawing.Point(336, 48);
			listRightAvailable.MultiSelect = false;
			listRightAvailable.Name = DO.M(644383);
			listRightAvailable.Size = new System.Drawing.Size(312, 192);
			listRightAvailable.Sorting = System.Windows.Forms.SortOrder.Ascending;
			listRightAvailable.TabIndex = 7;
			listRightAvailable.UseCompatibleStateImageBehavior = false;
			listRightAvailable.View = System.Windows.Forms.View.Details;
			listRightAvailable.DoubleClick += new System.EventHandler(this.listRightAvailable_DoubleClick);
			columnRightAvailableCode.Text = DO.M(400453);
			columnRightAvailableCode.Width = 80;
			columnRightAvailableDesc.Text = DO.M(16199);
			columnRightAvailableDesc.Width = 512;
			System.Windows.Forms.ListView.ColumnHeaderCollection leftAvailableColumns=listLeftAvailable.Columns;
			System.Windows.Forms.ColumnHeader[] leftAvailableHeaders=new System.Windows.Forms.ColumnHeader[] {columnLeftAvailableCode,columnLeftAvailableDesc};
			leftAvailableColumns.AddRange(leftAvailableHeaders);
			listLeftAvailable.FullRowSelect = true;
			listLeftAvailable.GridLines = true;
			listLeftAvailable.Location = new System.Drawing.Point(16, 48);
			listLeftAvailable.Name = DO.M(644420);
			listLeftAvailable.Size = new System.Drawing.Size(312, 192);
			listLeftAvailable.TabIndex = 6;
			listLeftAvailable.UseCompatibleStateImageBehavior = false;
			listLeftAvailable.View = System.Windows.Forms.View.Details;
			listLeftAvailable.DoubleClick += new EventHandler(listLeftAvailable_DoubleClick);
			columnLeftAvailableCode.Text = DO.M(400453);
			columnLeftAvailableCode.Width = 80;
			columnLeftAvailableDesc.Text = DO.M(16199);
			columnLeftAvailableDesc.Width = 500;
			labelRightAvailable.Location = new System.Drawing.Point(336, 30);
			labelRightAvailable.Name = DO.M(644455);
			labelRightAvailable.Size = new System.Drawing.Size(192, 23);
			labelRightAvailable.TabIndex = 5;
			labelRightAvailable.Text = DO.M(32689);
			this.labelLeftAvailable.Location = new System.Drawing.Point(16, 30);
			this.labelLeftAvailable.Name = DO.M(644490);
			this.labelLeftAvailable.Size = new System.Drawing.Size(205, 23);
			this.labelLeftAvailable.TabIndex = 4;
			this.labelLeftAvailable.Text = DO.M(32574);
			buttonAddRight.Image = (System.Drawing.Image)(resources.GetObject(DO.M(644523)));
			buttonAddRight.Location = new System.Drawing.Point(464, 272);
			buttonAddRight.Name = DO.M(644574);
			buttonAddRight.Size = new System.Drawing.Size(32, 23);
			buttonAddRight.TabIndex = 3;
			buttonAddRight.Click += new System.EventHandler(this.buttonAddRight_Click);
			this.buttonAddLeft.Image = (System.Drawing.Image)(resources.GetObject(DO.M(644613)));
			this.buttonAddLeft.Location = new System.Drawing.Point(144, 272);
			this.buttonAddLeft.Name = DO.M(644662);
			this.buttonAddLeft.Size = new System.Drawing.Size(32, 23);
			this.buttonAddLeft.TabIndex = 2;
			this.buttonAddLeft.Click += new System.EventHandler(buttonAddLeft_Click);
			groupBoxBottom.Controls.Add(this.listRightSelected);
			groupBoxBottom.Controls.Add(this.listLeftSelected);
			groupBoxBottom.Controls.Add(labelRightSelected);
			groupBoxBottom.Controls.Add(labelLeftSelected);
			groupBoxBottom.FlatStyle = System.Windows.Forms.FlatStyle.System;
			groupBoxBottom.Location = new System.Drawing.Point(16, 296);
			groupBoxBottom.Name = DO.M(644699);
			groupBoxBottom.Size = new System.Drawing.Size(664, 216);
			groupBoxBottom.TabIndex = 1;
			groupBoxBottom.TabStop = false;
			groupBoxBottom.Text = DO.M(644728);
			System.Windows.Forms.ListView.ColumnHeaderCollection rightSelectedColumns=listRightSelected.Columns;
			System.Windows.Forms.ColumnHeader[] rightSelectedHeaders=new System.Windows.Forms.ColumnHeader[] {columnRightSelectedCode,columnRightSelectedDesc};
			rightSelectedColumns.AddRange(rightSelectedHeaders);
			listRightSelected.FullRowSelect = true;
			listRightSelected.GridLines = true;
			listRightSelected.Location = new System.Drawing.Point(336, 32);
			listRightSelected.MultiSelect = false;
			listRightSelected.Name = DO.M(644751);
			listRightSelected.Size = new System.Drawing.Size(312, 168);
			listRightSelected.Sorting = System.Windows.Forms.SortOrder.Ascending;
			listRightSelected.TabIndex = 8;
			listRightSelected.UseCompatibleStateImageBehavior = false;
			listRightSelected.View = System.Windows.Forms.View.Details;
			listRightSelected.DoubleClick += new System.EventHandler(this.listRightSelected_DoubleClick);
			columnRightSelectedCode.Text = DO.M(400453);
			columnRightSelectedCode.Width = 80;
			columnRightSelectedDesc.Text = DO.M(16199);
			columnRightSelectedDesc.Width = 512;
			System.Windows.Forms.ListView.ColumnHeaderCollection leftSelectedColumns=listLeftSelected.Columns;
			System.Windows.Forms.ColumnHeader[] leftSelectedHeaders=new System.Windows.Forms.ColumnHeader[] {columnLeftSelectedCode,columnLeftSelectedDesc};
			leftSelectedColumns.AddRange(leftSelectedHeaders);
			listLeftSelected.FullRowSelect = true;
			listLeftSelected.GridLines = true;
			listLeftSelected.Location = new System.Drawing.Point(16, 32);
			listLeftSelected.MultiSelect = false;
			listLeftSelected.Name = DO.M(644788);
			listLeftSelected.Size = new System.Drawing.Size(312, 168);
			listLeftSelected.Sorting = System.Windows.Forms.SortOrder.Ascending;
			listLeftSelected.TabIndex = 7;
			listLeftSelected.UseCompatibleStateImageBehavior = false;
			listLeftSelected.View = System.Windows.Forms.View.Details;
			listLeftSelected.DoubleClick += new EventHandler(listLeftSelected_DoubleClick);
			columnLeftSelectedCode.Text = DO.M(400453);
			columnLeftSelectedCode.Width = 80;
			columnLeftSelectedDesc.Text = DO.M(16199);
			columnLeftSelectedDesc.Width = 512;
			labelRightSelected.Location = new System.Drawing.Point(344, 16);
			labelRightSelected.Name = DO.M(644823);
			labelRightSelected.Size = new System.Drawing.Size(264, 23);
			labelRightSelected.TabIndex = 6;
			labelRightSelected.Text = DO.M(32689);
			labelLeftSelected.Location = new System.Drawing.Point(16, 16);
			labelLeftSelected.Name = DO.M(644858);
			labelLeftSelected.Size = new System.Drawing.Size(274, 23);
			labelLeftSelected.TabIndex = 5;
			labelLeftSelected.Text = DO.M(32574);
			this.buttonRemoveLeft.Image = (System.Drawing.Image)(resources.GetObject(DO.M(644891)));
			this.buttonRemoveLeft.Location = new System.Drawing.Point(192, 272);
			this.buttonRemoveLeft.Name = DO.M(644946);
			this.buttonRemoveLeft.Size = new System.Drawing.Size(32, 23);
			this.buttonRemoveLeft.TabIndex = 4;
			this.buttonRemoveLeft.Click += new System.EventHandler(this.buttonRemoveLeft_Click);
			this.buttonRemoveRight.Image = (System.Drawing.Image)(resources.GetObject(DO.M(644989)));
			this.buttonRemoveRight.Location = new System.Drawing.Point(512, 272);
			this.buttonRemoveRight.Name = DO.M(645046);
			this.buttonRemoveRight.Size = new System.Drawing.Size(32, 23);
			this.buttonRemoveRight.TabIndex = 3;
			this.buttonRemoveRight.Click += new System.EventHandler(this.buttonRemoveRight_Click);
			this.enterExitPanel.BackColor = System.Drawing.Color.DeepSkyBlue;
			this.enterExitPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.enterExitPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.enterExitPanel.Location = new System.Drawing.Point(0, 527);
			this.enterExitPanel.Name = DO.M(3058);
			this.enterExitPanel.Size = new System.Drawing.Size(704, 46);
			this.enterExitPanel.TabIndex = 5;
			this.enterExitPanel.B += new EventHandler(enterExitPanel_Cancel);
			this.enterExitPanel.Z += new EventHandler(enterExitPanel_Ok);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(704, 573);
			this.Controls.Add(this.enterExitPanel);
			this.Controls.Add(this.groupBoxTop);
			this.Controls.Add(groupBoxBottom);
			this.Controls.Add(this.buttonAddLeft);
			this.Controls.Add(this.buttonRemoveLeft);
			this.Controls.Add(this.buttonRemoveRight);
			this.Controls.Add(buttonAddRight);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = DO.M(645091);
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = DO.M(645114);
			this.Load += new System.EventHandler(FD_Load);
			this.groupBoxTop.ResumeLayout(false);
			groupBoxBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// A row matches an entry when its first cell equals QE and its second equals WE. The
		/// handlers stop at the first match, so two entries with the same code and description both
		/// resolve to the earlier one.
		/// </summary>
		private bool ItemMatches(System.Windows.Forms.ListViewItem item,U form)
		{
			if(item.SubItems[0].Text.Equals(form.QE))
			{
				return item.SubItems[1].Text.Equals(form.WE);
			}
			return false;
		}
		/// <summary>
		/// Add sets S to the opposite of NE, and Remove sets S equal to NE, so S is true exactly
		/// when an entry sits in a different list than it started in. For example, an entry with NE
		/// false that is added gets S true, and removing it again gives S false.
		/// </summary>
		private void buttonAddLeft_Click(Object sender,System.EventArgs e)
		{
			if (listLeftAvailable.SelectedItems == null || listLeftAvailable.SelectedItems.Count==0)
				return;
			// Only the first selected row is moved. The left available list does not turn off
			// MultiSelect, so any extra selected rows there are ignored.
			int index=listLeftAvailable.SelectedIndices[0];
			if (index!=-1)
			{
				String[] row={"",""};
				for(int i=0;i<leftPacket.VP.Length;i++)
				{
					if(leftPacket.VP[i]!=null && leftPacket.VP[i].V)
					{
						if (ItemMatches(listLeftAvailable.Items[index],leftPacket.VP[i]))
						{
							row[0]=leftPacket.VP[i].QE;
							row[1]=leftPacket.VP[i].WE;
							listLeftSelected.Items.Add(new System.Windows.Forms.ListViewItem(row) );
							// The row is added to the other list before RemoveAt. This leaves
							// index valid, because it refers only to the list being removed from.
							listLeftAvailable.Items.RemoveAt(index);
							if(leftPacket.VP[i].NE)
							{
								leftPacket.VP[i].S = false;
							}
							else
							{
								leftPacket.VP[i].S = true;
							}
							// Returning here stops after the first match. If no entry matches,
							// both lists and all S flags stay as they were.
							return;
						}
					}
				}
			}
		}

		private void buttonAddRight_Click(Object sender,System.EventArgs e)
		{
			if (listRightAvailable.SelectedItems == null || listRightAvailable.SelectedItems.Count==0)
				return;
			// MultiSelect is off for this list, so SelectedIndices holds at most one index.
			int index=listRightAvailable.SelectedIndices[0];
			if (index!=-1)
			{
				String[] row={"",""};
				for(int i=0;i<rightPacket.VP.Length;i++)
				{
					// This loop covers the whole right array, not the shorter count the
					// constructor may have used, so a row can match any entry with V set.
					if(rightPacket.VP[i].V)
					{
						if (ItemMatches(listRightAvailable.Items[index],rightPacket.VP[i]))
						{
							row[0]=rightPacket.VP[i].QE;
							row[1]=rightPacket.VP[i].WE;
							listRightSelected.Items.Add(new System.Windows.Forms.ListViewItem(row) );
							listRightAvailable.Items.RemoveAt(index);
							if(rightPacket.VP[i].NE)
							{
								rightPacket.VP[i].S = false;
							}
							else
							{
								rightPacket.VP[i].S = true;
							}
							return;
						}
					}
				}
			}
		}

		private void buttonRemoveLeft_Click(Object sender,System.EventArgs e)
		{
			if (listLeftSelected.SelectedItems == null || listLeftSelected.SelectedItems.Count==0)
				return;
				int index=listLeftSelected.SelectedIndices[0];
			if (index!=-1)
			{
				String[] row={"",""};
				for(int i=0;i<leftPacket.VP.Length;i++)
				{
					if(leftPacket.VP[i]!=null && leftPacket.VP[i].V)
					{
						if (ItemMatches(listLeftSelected.Items[index],leftPacket.VP[i]))
						{
							row[0]=leftPacket.VP[i].QE;
							row[1]=leftPacket.VP[i].WE;
							// The left available list has no Sorting, so a returned row is
							// appended at the end. The lists with ascending Sorting place new rows
							// in order.
							listLeftAvailable.Items.Add(new System.Windows.Forms.ListViewItem(row) );
							listLeftSelected.Items.RemoveAt(index);
							if(!leftPacket.VP[i].NE)
							{
								leftPacket.VP[i].S = false;
							}
							else
							{
								leftPacket.VP[i].S = true;
							}
							return;
						}
					}
				}
			}
		}

		private void buttonRemoveRight_Click(Object sender,System.EventArgs e)
		{
			if (listRightSelected.SelectedItems == null || listRightSelected.SelectedItems.Count==0)
				return;
			int index=listRightSelected.SelectedIndices[0];
			if (index!=-1)
			{
				String[] row={"",""};
				for(int i=0;i<rightPacket.VP.Length;i++)
				{
					// The row cells are filled for every entry before the V test, but they are
					// only used once an entry matches.
					row[0]=rightPacket.VP[i].QE;
					row[1]=rightPacket.VP[i].WE;
					if(rightPacket.VP[i].V)
					{
						if (ItemMatches(listRightSelected.Items[index],rightPacket.VP[i]))
						{
							listRightAvailable.Items.Add(new System.Windows.Forms.ListViewItem(row) );
							listRightSelected.Items.RemoveAt(index);
							if(!rightPacket.VP[i].NE)
							{
								rightPacket.VP[i].S = false;
							}
							else{
								rightPacket.VP[i].S = true;
							}
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Each double-click reuses its button handler with null arguments. This is fine because
		/// the handlers read only the lists and packets, never sender or e.
		/// </summary>
		private void listLeftAvailable_DoubleClick(Object sender,System.EventArgs e)
		{
			buttonAddLeft_Click((Object)null,(System.EventArgs)null);
		}

		private void listLeftSelected_DoubleClick(Object sender,System.EventArgs e)
		{
			buttonRemoveLeft_Click((Object)null,(System.EventArgs)null);
		}

		private void listRightAvailable_DoubleClick(Object sender,System.EventArgs e)
		{
			buttonAddRight_Click((Object)null,(System.EventArgs)null);
		}

		private void listRightSelected_DoubleClick(Object sender,System.EventArgs e)
		{
			buttonRemoveRight_Click((Object)null,(System.EventArgs)null);
		}

		/// <summary>
		/// OK and Cancel both just set DialogResult and hide the form. The S flags were already
		/// written as rows were moved, and Cancel does not reset them.
		/// </summary>
		private void enterExitPanel_Ok(Object sender,System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Hide();
		}

		private void enterExitPanel_Cancel(Object sender,System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Hide();
		}

		/// <summary>
		/// When JRM.C is BLM.French, Load replaces the captions set in InitializeComponent. The
		/// description headers get DO.M(16199) again, the same string used before.
		/// </summary>
		private void FD_Load(Object sender,System.EventArgs e)
		{
			if(JRM.C==BLM.French)
			{
				groupBoxTop.Text=DO.M(645133);
				// One chained assignment gives all four code column headers the same text.
				this.columnLeftSelectedCode.Text=this.columnRightSelectedCode.Text=this.columnLeftAvailableCode.Text=columnRightAvailableCode.Text=DO.M(645180);
				this.columnLeftSelectedDesc.Text=this.columnRightSelectedDesc.Text=this.columnLeftAvailableDesc.Text=this.columnRightAvailableDesc.Text=DO.M(16199);
				// Each side's available and selected labels share one caption, just as in
				// InitializeComponent.
				labelRightSelected.Text=labelRightAvailable.Text=DO.M(38922);
				labelLeftSelected.Text=this.labelLeftAvailable.Text=DO.M(38881);
				this.groupBoxBottom.Text=DO.M(645201);
				Text=DO.M(645242);
			}
		}
	}
}
