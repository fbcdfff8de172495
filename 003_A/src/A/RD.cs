/*
 * A form that edits a five-column grid of rows stored in the shared engine under this form's name.
 * The constructor and ME load every engine row whose A exceeds 15 into the grid. YE writes the
 * grid back, and the button bar calls it and then hides the form. UpdateTotal sums the last column
 * into the read-only total box and raises the M event, so listeners see every change to the total.
 */
using System.Windows.Forms;

using System;


namespace A
{
	public class RD : Form
	{
		public delegate void QD(object sender);

		private RD.QD totalChanged;

		private string formName = DO.M(217349);

		private System.ComponentModel.IContainer components;

		private GroupBox groupBox;

		private DataGridView grid;
    /// <summary>
    /// Adds and removes handlers without a lock: each pass reads the current delegate, builds the
    /// combined one and swaps it in only if the field still holds what was read, retrying when
    /// another thread changed it in between.
    /// </summary>
    public event QD M
		{
			add
			{
				RD.QD q;
				RD.QD q2 = this.totalChanged;
				do
				{
					q = q2;
					RD.QD value2 = (RD.QD)System.Delegate.Combine(q, value);
					q2 = System.Threading.Interlocked.CompareExchange<RD.QD>(ref this.totalChanged, value2, q);
				}
				while (q2 != q);
			}
			remove
			{
				RD.QD q;
				RD.QD q2 = this.totalChanged;
				do
				{
					q = q2;
					RD.QD value2 = (RD.QD)System.Delegate.Remove(q, value);
					q2 = System.Threading.Interlocked.CompareExchange<RD.QD>(ref this.totalChanged, value2, q);
				}
				while (q2 != q);
			}
		}

		private DataGridViewTextBoxColumn amountColumn;

		private DataGridViewTextBoxColumn descriptionColumn;

		private Label totalLabel;

		private TextBox totalTextBox;

		private FR buttonBar;

		private TextBox testRowCountTextBox;

		private Button fillTestRowsButton;

		private DataGridViewTextBoxColumn authorityCodeColumn;

		private DataGridViewTextBoxColumn organizationColumn;

		private DataGridViewTextBoxColumn positionTitleColumn;

		private DataGridViewTextBoxColumn payerNameControlColumn;

		private DataGridViewTextBoxColumn taxColumn;

		/// <summary>
		/// Reads JRM.IY on every access rather than keeping its own reference.
		/// </summary>
		private HRM Engine
		{
			get
			{
				return JRM.IY;
			}
		}

		public RD()
		{
			this.InitializeComponent();
			// The test-fill controls are hidden, so OnFillTestRowsClicked cannot be reached from
			// the form as shown.
			this.fillTestRowsButton.Visible = false;
			this.testRowCountTextBox.Visible = false;
			this.ME(0.0);
		}

		/// <summary>
		/// Every stored row above index 15 is blanked first, so rows deleted from the grid leave no
		/// stale values behind. Grid row i is then written to index i + 16, so row 0 goes to 16 and
		/// row 2 to 18. The finally block stores the total and calls DP even when a step throws.
		/// </summary>
		public void YE()
		{
			try
			{
				this.Engine.NP(true);
				foreach (ZenleRex.TaxEngine.TaxDataRep.NME nME in this.Engine.MP.FS12Att.Rows)
				{
					if (nME.A > 15)
					{
						int index = nME.A;
						this.Engine.HP(this.formName, DO.M(436332), index, "");
						this.Engine.HP(this.formName, DO.M(641358), index, "");
						this.Engine.HP(this.formName, DO.M(641369), index, "");
						this.Engine.HP(this.formName, DO.M(44434), index, "");
						this.Engine.HP(this.formName, DO.M(46630), index, 0.0);
					}
				}
				// Commits any cell still being edited, so its typed value is included in the save.
				bool flag = this.grid.EndEdit();
				for (int i = 0; i < this.grid.Rows.Count; i++)
				{
					DataGridViewRow dataGridViewRow = this.grid.Rows[i];
					int num = i + 16;
					if (dataGridViewRow.Cells[0].Value != null)
					{
						this.Engine.HP(this.formName, DO.M(436332), num, dataGridViewRow.Cells[0].Value.ToString());
					}
					if (dataGridViewRow.Cells[1].Value != null)
					{
						this.Engine.HP(this.formName, DO.M(641358), num, dataGridViewRow.Cells[1].Value.ToString());
					}
					if (dataGridViewRow.Cells[2].Value != null)
					{
						this.Engine.HP(this.formName, DO.M(641369), num, dataGridViewRow.Cells[2].Value.ToString());
					}
					if (dataGridViewRow.Cells[3].Value != null)
					{
						this.Engine.HP(this.formName, DO.M(44434), num, dataGridViewRow.Cells[3].Value.ToString());
					}
					if (dataGridViewRow.Cells[4].Value != null)
					{
						double value;
						// An amount that does not parse is skipped, so that index keeps the 0.0
						// written during the blanking pass.
						if (double.TryParse(dataGridViewRow.Cells[4].Value.ToString(), out value))
						{
							this.Engine.HP(this.formName, DO.M(46630), num, value);
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
			finally
			{
				this.Engine.WP();
				this.Engine.HP(DO.M(641378), DO.M(189133), SG.W(this.totalTextBox.Text));
				this.Engine.DP(this.formName);
			}
		}

		/// <summary>
		/// Rows are added in the order of FS12Att.Rows, and only for entries with A above 15.
		/// </summary>
		public void ME(double U)
		{
			this.grid.Rows.Clear();
			string[] values = new string[]
			{
				"",
				"",
				"",
				"",
				""
			};
			foreach (ZenleRex.TaxEngine.TaxDataRep.NME nME in this.Engine.MP.FS12Att.Rows)
			{
				if (nME.A > 15)
				{
					int index = nME.A;
					values[0] = this.Engine.GA(this.formName, DO.M(436332), index);
					values[1] = this.Engine.GA(this.formName, DO.M(641358), index);
					values[2] = this.Engine.GA(this.formName, DO.M(641369), index);
					values[3] = this.Engine.GA(this.formName, DO.M(44434), index);
					values[4] = SG.N(this.Engine.WA(this.formName, DO.M(46630), index));
					int index2 = this.grid.Rows.Add(values);
				}
			}
			this.UpdateTotal();
		}

		/// <summary>
		/// A null or unparsable amount counts as zero, so the cells 12.5, "abc" and empty give a
		/// total of 12.5.
		/// </summary>
		private void UpdateTotal()
		{
			double num = 0.0;
			foreach (DataGridViewRow dataGridViewRow in this.grid.Rows)
			{
				double num2 = 0.0;
				if (dataGridViewRow.Cells[4].Value != null)
				{
					double.TryParse(dataGridViewRow.Cells[4].Value.ToString(), out num2);
				}
				num += num2;
			}
			this.totalTextBox.Text = SG.N(num);
			if (this.totalChanged != null)
			{
				this.totalChanged(this);
			}
		}

		private void OnGridCellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == 4)
			{
				this.UpdateTotal();
			}
		}

		private void OnGridRowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			this.UpdateTotal();
		}

		private void OnButtonBarClicked(object sender, System.EventArgs e)
		{
			this.YE();
			this.Hide();
		}

		/// <summary>
		/// The title set in InitializeComponent is replaced only when JRM.C is nonzero.
		/// </summary>
		private void OnFormLoad(object sender, System.EventArgs e)
		{
			if (JRM.C == 0)
			{
				return;
			}
			this.Text = DO.M(641387);
		}

		private void OnFillTestRowsClicked(object sender, System.EventArgs e)
		{
			string[] values = new string[]
			{
				"",
				"",
				"",
				"",
				""
			};
			this.grid.Rows.Clear();
			int num = 0;
			// If the count does not parse, num stays 0, and the grid is left empty because it was
			// already cleared.
			bool flag = int.TryParse(this.testRowCountTextBox.Text, out num);
			// The fixed seed gives the same amounts, each in [0, 100), on every click.
			Random random = new Random(1000);
			for (int i = 0; i < num; i++)
			{
				values[0] = DO.M(641490);
				values[1] = DO.M(641515) + i;
				values[2] = System.Convert.ToString(1900 + i);
				values[3] = DO.M(641594);
				values[4] = SG.N(random.NextDouble() * 100.0);
				int index = this.grid.Rows.Add(values);
			}
			this.UpdateTotal();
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

		/// <summary>
		/// The order of the columns added to the grid fixes the Cells[0..4] indices that YE, ME and
		/// UpdateTotal use. Cells[4] is taxColumn. The CellValueChanged and RowsRemoved handlers
		/// keep the total current.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
			this.groupBox = new GroupBox();
			this.testRowCountTextBox = new TextBox();
			this.fillTestRowsButton = new Button();
			this.totalLabel = new Label();
			this.totalTextBox = new TextBox();
			this.grid = new DataGridView();
			this.amountColumn = new DataGridViewTextBoxColumn();
			this.descriptionColumn = new DataGridViewTextBoxColumn();
			this.buttonBar = new FR();
			this.authorityCodeColumn = new DataGridViewTextBoxColumn();
			this.organizationColumn = new DataGridViewTextBoxColumn();
			this.positionTitleColumn = new DataGridViewTextBoxColumn();
			this.payerNameControlColumn = new DataGridViewTextBoxColumn();
			this.taxColumn = new DataGridViewTextBoxColumn();
			this.groupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.grid).BeginInit();
			base.SuspendLayout();
			this.groupBox.Controls.Add(this.testRowCountTextBox);
			this.groupBox.Controls.Add(this.fillTestRowsButton);
			this.groupBox.Controls.Add(this.totalLabel);
			this.groupBox.Controls.Add(this.totalTextBox);
			this.groupBox.Controls.Add(this.grid);
			this.groupBox.Location = new System.Drawing.Point(3, 3);
			this.groupBox.Name = DO.M(324);
			this.groupBox.Size = new System.Drawing.Size(882, 351);
			this.groupBox.TabIndex = 19;
			this.groupBox.TabStop = false;
			this.testRowCountTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.testRowCountTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.testRowCountTextBox.Location = new System.Drawing.Point(107, 320);
			this.testRowCountTextBox.Name = DO.M(46556);
			this.testRowCountTextBox.Size = new System.Drawing.Size(97, 20);
			this.testRowCountTextBox.TabIndex = 27;
			this.testRowCountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.fillTestRowsButton.Location = new System.Drawing.Point(26, 317);
			this.fillTestRowsButton.Name = DO.M(23240);
			this.fillTestRowsButton.Size = new System.Drawing.Size(75, 23);
			this.fillTestRowsButton.TabIndex = 26;
			this.fillTestRowsButton.Text = DO.M(46587);
			this.fillTestRowsButton.UseVisualStyleBackColor = true;
			this.fillTestRowsButton.Click += new System.EventHandler(this.OnFillTestRowsClicked);
			this.totalLabel.Font = new System.Drawing.Font(DO.M(404), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.totalLabel.Location = new System.Drawing.Point(610, 317);
			this.totalLabel.Name = DO.M(641661);
			this.totalLabel.Size = new System.Drawing.Size(149, 16);
			this.totalLabel.TabIndex = 24;
			this.totalLabel.Text = DO.M(641680);
			this.totalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.totalTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.totalTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.totalTextBox.Location = new System.Drawing.Point(765, 316);
			this.totalTextBox.Name = DO.M(156052);
			this.totalTextBox.ReadOnly = true;
			this.totalTextBox.Size = new System.Drawing.Size(97, 20);
			this.totalTextBox.TabIndex = 23;
			this.totalTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
			this.grid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font(DO.M(404), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.Format = DO.M(46604);
			dataGridViewCellStyle2.NullValue = null;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grid.Columns.AddRange(new DataGridViewColumn[]
			{
				this.authorityCodeColumn,
				this.organizationColumn,
				this.positionTitleColumn,
				this.payerNameControlColumn,
				this.taxColumn
			});
			this.grid.Location = new System.Drawing.Point(6, 13);
			this.grid.Name = DO.M(46609);
			this.grid.RowHeadersWidth = 24;
			this.grid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.grid.RowTemplate.DefaultCellStyle.Format = DO.M(46604);
			this.grid.RowTemplate.DefaultCellStyle.NullValue = null;
			this.grid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.grid.Size = new System.Drawing.Size(870, 293);
			this.grid.TabIndex = 19;
			this.grid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnGridCellValueChanged);
			this.grid.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.OnGridRowsRemoved);
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle3.Format = DO.M(46604);
			dataGridViewCellStyle3.NullValue = DO.M(300);
			this.amountColumn.DefaultCellStyle = dataGridViewCellStyle3;
			this.amountColumn.HeaderText = DO.M(46630);
			this.amountColumn.Name = DO.M(46643);
			dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
			dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
			this.descriptionColumn.DefaultCellStyle = dataGridViewCellStyle4;
			this.descriptionColumn.HeaderText = DO.M(16199);
			this.descriptionColumn.Name = DO.M(46696);
			this.descriptionColumn.Width = 360;
			this.buttonBar.BackColor = System.Drawing.Color.DeepSkyBlue;
			this.buttonBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.buttonBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonBar.Location = new System.Drawing.Point(0, 366);
			this.buttonBar.Name = DO.M(3058);
			this.buttonBar.Size = new System.Drawing.Size(897, 46);
			this.buttonBar.TabIndex = 20;
			this.buttonBar.Z += new System.EventHandler(this.OnButtonBarClicked);
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
			dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle5.Format = DO.M(641697);
			dataGridViewCellStyle5.NullValue = DO.M(300);
			this.authorityCodeColumn.DefaultCellStyle = dataGridViewCellStyle5;
			this.authorityCodeColumn.FillWeight = 53.6758f;
			this.authorityCodeColumn.HeaderText = DO.M(641702);
			this.authorityCodeColumn.MaxInputLength = 20;
			this.authorityCodeColumn.Name = DO.M(141556);
			this.authorityCodeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.authorityCodeColumn.Width = 90;
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
			dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
			this.organizationColumn.DefaultCellStyle = dataGridViewCellStyle6;
			this.organizationColumn.FillWeight = 239.4714f;
			this.organizationColumn.HeaderText = DO.M(641763);
			this.organizationColumn.MaxInputLength = 64;
			this.organizationColumn.Name = DO.M(176927);
			this.organizationColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.organizationColumn.Width = 250;
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
			dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
			this.positionTitleColumn.DefaultCellStyle = dataGridViewCellStyle7;
			this.positionTitleColumn.FillWeight = 55.02107f;
			this.positionTitleColumn.HeaderText = DO.M(641818);
			this.positionTitleColumn.MaxInputLength = 12;
			this.positionTitleColumn.Name = DO.M(218654);
			this.positionTitleColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.positionTitleColumn.Width = 120;
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle8.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
			this.payerNameControlColumn.DefaultCellStyle = dataGridViewCellStyle8;
			this.payerNameControlColumn.HeaderText = DO.M(46821);
			this.payerNameControlColumn.Name = DO.M(44434);
			this.payerNameControlColumn.Width = 290;
			this.taxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle9.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
			dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle9.Format = DO.M(46604);
			dataGridViewCellStyle9.NullValue = null;
			this.taxColumn.DefaultCellStyle = dataGridViewCellStyle9;
			this.taxColumn.FillWeight = 82.80441f;
			this.taxColumn.HeaderText = DO.M(641885);
			this.taxColumn.Name = DO.M(46630);
			this.taxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(897, 412);
			base.Controls.Add(this.buttonBar);
			base.Controls.Add(this.groupBox);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Text = DO.M(641972);
			base.Load += new System.EventHandler(this.OnFormLoad);
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.grid).EndInit();
			base.ResumeLayout(false);
		}
	}
}
