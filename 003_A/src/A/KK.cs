/*
 * Shows a list of entries taken from a table returned by taxData.XP, and lets the user open a GQ
 * dialog to add more. The constructor builds the controls and then fills the list. W exposes the
 * current selection. On load, buttonBar.L is turned off, and any selection change turns it back
 * on.
 */
using TaxDataRep = ZenleRex.TaxEngine.TaxDataRep;
using STUDIO32;
using ZenleRex.TaxEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace A
{
	public class KK : Form
	{
		private GroupBox listGroupBox;

		private ListBox itemsListBox;

		private Button addButton;

		private HRM taxData;

		private GroupBox separatorGroupBox;

		private FR buttonBar;

		private System.ComponentModel.Container components;

		/// <summary>
		/// Passes through the ListBox SelectedIndex, so the value is -1 while nothing is selected.
		/// </summary>
		public int W
		{
			get
			{
				return this.itemsListBox.SelectedIndex;
			}
		}

		public KK(HRM data)
		{
			this.InitializeComponent();
			base.ShowInTaskbar = false;
			this.taxData = data;
			this.LoadItems();
		}

		private void Localize()
		{
			this.listGroupBox.Text = DO.M(313610);
			this.addButton.Text = DO.M(313649);
			this.Text = DO.M(313736);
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
			this.listGroupBox = new GroupBox();
			this.itemsListBox = new ListBox();
			this.addButton = new Button();
			this.separatorGroupBox = new GroupBox();
			this.buttonBar = new FR();
			this.listGroupBox.SuspendLayout();
			base.SuspendLayout();
			this.listGroupBox.Controls.Add(this.itemsListBox);
			this.listGroupBox.Location = new Point(24, 26);
			this.listGroupBox.Name = DO.M(313823);
			this.listGroupBox.Size = new Size(255, 184);
			this.listGroupBox.TabIndex = 0;
			this.listGroupBox.TabStop = false;
			this.listGroupBox.Text = DO.M(313846);
			this.itemsListBox.Location = new Point(16, 19);
			this.itemsListBox.Name = DO.M(313869);
			this.itemsListBox.Size = new Size(221, 147);
			this.itemsListBox.TabIndex = 0;
			this.itemsListBox.SelectedIndexChanged += new EventHandler(this.ItemsListBox_SelectedIndexChanged);
			this.addButton.FlatStyle = FlatStyle.System;
			this.addButton.Location = new Point(40, 231);
			this.addButton.Name = DO.M(313886);
			this.addButton.Size = new Size(221, 32);
			this.addButton.TabIndex = 1;
			this.addButton.Text = DO.M(313913);
			this.addButton.Click += new EventHandler(this.AddButton_Click);
			this.separatorGroupBox.Location = new Point(0, 288);
			this.separatorGroupBox.Name = DO.M(324);
			this.separatorGroupBox.Size = new Size(314, 8);
			this.separatorGroupBox.TabIndex = 4;
			this.separatorGroupBox.TabStop = false;
			this.buttonBar.BackColor = Color.DeepSkyBlue;
			this.buttonBar.BorderStyle = BorderStyle.FixedSingle;
			this.buttonBar.Dock = DockStyle.Bottom;
			this.buttonBar.Location = new Point(0, 298);
			this.buttonBar.Name = DO.M(3058);
			this.buttonBar.Size = new Size(314, 46);
			this.buttonBar.TabIndex = 5;
			this.AutoScaleBaseSize = new Size(5, 13);
			base.ClientSize = new Size(314, 344);
			base.Controls.Add(this.buttonBar);
			base.Controls.Add(this.separatorGroupBox);
			base.Controls.Add(this.addButton);
			base.Controls.Add(this.listGroupBox);
			base.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			base.Name = DO.M(313960);
			base.ShowInTaskbar = false;
			this.Text = DO.M(313991);
			base.Load += new EventHandler(this.OnFormLoad);
			this.listGroupBox.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Rebuilds the list from scratch each time. It adds the S text of each row that is an XME,
		/// whose KY() is false and whose S is non-empty, and skips every other row.
		/// </summary>
		private void LoadItems()
		{
			this.itemsListBox.Items.Clear();
			DataTable dataTable = this.taxData.XP(DO.M(30514));
			IEnumerator enumerator = dataTable.Rows.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					DataRow dataRow = (DataRow)enumerator.Current;
					TaxDataRep.XME entry = dataRow as TaxDataRep.XME;
					if (entry != null && !entry.KY() && entry.S.Length != 0)
					{
						this.itemsListBox.Items.Add(entry.S);
					}
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		private void AddButton_Click(object sender, EventArgs e)
		{
			GQ dialog = new GQ();
			// The list is reloaded whatever result the dialog returns, so entries added through GQ
			// show up even if the dialog was not confirmed.
			DialogResult dialogResult = dialog.ShowDialog(this);
			this.LoadItems();
			dialog.Dispose();
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			this.buttonBar.L = false;
			// When JRM.C equals BLM.W, Localize is skipped and the texts set in
			// InitializeComponent stay.
			if (JRM.C == BLM.W)
			{
				return;
			}
			this.Localize();
		}

		private void ItemsListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.buttonBar.L = true;
		}
	}
}
