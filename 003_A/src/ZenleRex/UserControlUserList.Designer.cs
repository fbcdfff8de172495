namespace ZenleRex
{
partial class UserControlUserList
{
	private System.ComponentModel.IContainer components = null;

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		System.Windows.Forms.DataGridViewCellStyle alternatingCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
		System.Windows.Forms.DataGridViewCellStyle rowHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
		this.groupBoxSearch = new System.Windows.Forms.GroupBox();
		this.comboBoxSearchType = new System.Windows.Forms.ComboBox();
		this.btnSearch = new ColorButton();
		this.comboBoxCondition = new System.Windows.Forms.ComboBox();
		this.textBoxKey = new System.Windows.Forms.TextBox();
		this.label4 = new System.Windows.Forms.Label();
		this.label5 = new System.Windows.Forms.Label();
		this.label3 = new System.Windows.Forms.Label();
		this.dataGridViewUserList = new System.Windows.Forms.DataGridView();
		this.columnUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.columnEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.columnPval = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.columnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.columnExpire = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.groupBoxSearch.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.dataGridViewUserList)).BeginInit();
		this.SuspendLayout();
		// 
		// groupBoxSearch
		// 
		this.groupBoxSearch.Controls.Add(this.comboBoxSearchType);
		this.groupBoxSearch.Controls.Add(this.btnSearch);
		this.groupBoxSearch.Controls.Add(this.comboBoxCondition);
		this.groupBoxSearch.Controls.Add(this.textBoxKey);
		this.groupBoxSearch.Controls.Add(this.label4);
		this.groupBoxSearch.Controls.Add(this.label5);
		this.groupBoxSearch.Controls.Add(this.label3);
		this.groupBoxSearch.ForeColor = System.Drawing.SystemColors.ControlText;
		this.groupBoxSearch.Location = new System.Drawing.Point(4, 3);
		this.groupBoxSearch.Name = "groupBoxSearch";
		this.groupBoxSearch.Size = new System.Drawing.Size(438, 64);
		this.groupBoxSearch.TabIndex = 8;
		this.groupBoxSearch.TabStop = false;
		this.groupBoxSearch.Text = "Filter";
		// 
		// comboBoxSearchType
		// 
		this.comboBoxSearchType.FormattingEnabled = true;
		this.comboBoxSearchType.Items.AddRange(new object[] {
			"Equals",
			"Not equal",
			"Contains",
			"Does not contain",
			"Starts with",
			"Ends with"});
		this.comboBoxSearchType.Location = new System.Drawing.Point(133, 33);
		this.comboBoxSearchType.Name = "comboBoxSearchType";
		this.comboBoxSearchType.Size = new System.Drawing.Size(121, 21);
		this.comboBoxSearchType.TabIndex = 6;
		// 
		// btnSearch
		// 
		this.btnSearch.StartColor = System.Drawing.Color.FromArgb(0, 64, 64);
		this.btnSearch.EndColor = System.Drawing.Color.Black;
		this.btnSearch.HighlightColor = System.Drawing.Color.Red;
		this.btnSearch.TextColor = System.Drawing.Color.White;
		this.btnSearch.Location = new System.Drawing.Point(366, 33);
		this.btnSearch.Name = "btnSearch";
		this.btnSearch.Size = new System.Drawing.Size(52, 23);
		this.btnSearch.TabIndex = 5;
		this.btnSearch.Text = "Search";
		this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
		// 
		// comboBoxCondition
		// 
		this.comboBoxCondition.FormattingEnabled = true;
		this.comboBoxCondition.Items.AddRange(new object[] {
			"User Name",
			"Email",
			"Status",
			resUserCol.colPvalName,
			resUserCol.colExpName});
		this.comboBoxCondition.Location = new System.Drawing.Point(6, 33);
		this.comboBoxCondition.Name = "comboBoxCondition";
		this.comboBoxCondition.Size = new System.Drawing.Size(121, 21);
		this.comboBoxCondition.TabIndex = 1;
		// 
		// textBoxKey
		// 
		this.textBoxKey.Location = new System.Drawing.Point(260, 33);
		this.textBoxKey.Name = "textBoxKey";
		this.textBoxKey.Size = new System.Drawing.Size(100, 20);
		this.textBoxKey.TabIndex = 3;
		// 
		// label4
		// 
		this.label4.AutoSize = true;
		this.label4.Location = new System.Drawing.Point(135, 16);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(100, 13);
		this.label4.TabIndex = 7;
		this.label4.Text = "Find options";
		// 
		// label5
		// 
		this.label5.AutoSize = true;
		this.label5.Location = new System.Drawing.Point(3, 16);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(126, 13);
		this.label5.TabIndex = 2;
		this.label5.Text = "Match field";
		// 
		// label3
		// 
		this.label3.AutoSize = true;
		this.label3.Location = new System.Drawing.Point(257, 17);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(64, 13);
		this.label3.TabIndex = 4;
		this.label3.Text = "Keyword";
		// 
		// dataGridViewUserList
		// 
		this.dataGridViewUserList.AllowUserToAddRows = false;
		this.dataGridViewUserList.AllowUserToDeleteRows = false;
		alternatingCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
		this.dataGridViewUserList.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
		this.dataGridViewUserList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
		this.dataGridViewUserList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.dataGridViewUserList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.columnUserName,
			this.columnEmail,
			this.columnPval,
			this.columnStatus,
			this.columnExpire});
		this.dataGridViewUserList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
		this.dataGridViewUserList.Location = new System.Drawing.Point(4, 73);
		this.dataGridViewUserList.Name = "dataGridViewUserList";
		this.dataGridViewUserList.ReadOnly = true;
		rowHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		rowHeadersCellStyle.BackColor = System.Drawing.SystemColors.Highlight;
		rowHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		rowHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
		rowHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
		rowHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
		rowHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
		this.dataGridViewUserList.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
		this.dataGridViewUserList.RowHeadersVisible = false;
		this.dataGridViewUserList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
		this.dataGridViewUserList.Size = new System.Drawing.Size(510, 260);
		this.dataGridViewUserList.TabIndex = 7;
		this.dataGridViewUserList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewUserList_CellDoubleClick);
		this.dataGridViewUserList.DoubleClick += new System.EventHandler(this.dataGridViewUserList_DoubleClick);
		// 
		// columnUserName
		// 
		this.columnUserName.FillWeight = 100.6071F;
		this.columnUserName.HeaderText = "User Name";
		this.columnUserName.Name = resUserCol.colNmName;
		this.columnUserName.ReadOnly = true;
		// 
		// columnEmail
		// 
		this.columnEmail.FillWeight = 100.6071F;
		this.columnEmail.HeaderText = "Email";
		this.columnEmail.Name = resUserCol.coleMailName;
		this.columnEmail.ReadOnly = true;
		// 
		// columnPval
		// 
		this.columnPval.FillWeight = 100.6071F;
		this.columnPval.HeaderText = resUserCol.colPvalName;
		this.columnPval.Name = resUserCol.colPvalName;
		this.columnPval.ReadOnly = true;
		// 
		// columnStatus
		// 
		this.columnStatus.FillWeight = 100.6071F;
		this.columnStatus.HeaderText = "Status";
		this.columnStatus.Name = "columnStatus";
		this.columnStatus.ReadOnly = true;
		// 
		// columnExpire
		// 
		this.columnExpire.FillWeight = 100.6071F;
		this.columnExpire.HeaderText = resUserCol.colExpName;
		this.columnExpire.Name = resUserCol.colExpName;
		this.columnExpire.ReadOnly = true;
		// 
		// dataGridViewTextBoxColumn1
		// 
		this.dataGridViewTextBoxColumn1.FillWeight = 100.6071F;
		this.dataGridViewTextBoxColumn1.HeaderText = "User Name";
		this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
		this.dataGridViewTextBoxColumn1.ReadOnly = true;
		this.dataGridViewTextBoxColumn1.Width = 101;
		// 
		// dataGridViewTextBoxColumn2
		// 
		this.dataGridViewTextBoxColumn2.FillWeight = 100.6071F;
		this.dataGridViewTextBoxColumn2.HeaderText = "Email";
		this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
		this.dataGridViewTextBoxColumn2.ReadOnly = true;
		this.dataGridViewTextBoxColumn2.Width = 102;
		// 
		// dataGridViewTextBoxColumn3
		// 
		this.dataGridViewTextBoxColumn3.FillWeight = 100.6071F;
		this.dataGridViewTextBoxColumn3.HeaderText = resUserCol.colPvalName;
		this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
		this.dataGridViewTextBoxColumn3.ReadOnly = true;
		this.dataGridViewTextBoxColumn3.Width = 101;
		// 
		// dataGridViewTextBoxColumn4
		// 
		this.dataGridViewTextBoxColumn4.FillWeight = 100.6071F;
		this.dataGridViewTextBoxColumn4.HeaderText = "Status";
		this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
		this.dataGridViewTextBoxColumn4.ReadOnly = true;
		this.dataGridViewTextBoxColumn4.Width = 102;
		// 
		// dataGridViewTextBoxColumn5
		// 
		this.dataGridViewTextBoxColumn5.FillWeight = 100.6071F;
		this.dataGridViewTextBoxColumn5.HeaderText = "Expire";
		this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
		this.dataGridViewTextBoxColumn5.ReadOnly = true;
		this.dataGridViewTextBoxColumn5.Width = 101;
		// 
		// UserControlUserList
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.groupBoxSearch);
		this.Controls.Add(this.dataGridViewUserList);
		this.Name = "UserControlUserList";
		this.Size = new System.Drawing.Size(520, 340);
		this.Resize += new System.EventHandler(this.UserControlUserList_Resize);
		this.groupBoxSearch.ResumeLayout(false);
		this.groupBoxSearch.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.dataGridViewUserList)).EndInit();
		this.ResumeLayout(false);
	}

	private System.Windows.Forms.GroupBox groupBoxSearch;
	private System.Windows.Forms.Label label3;
	private ColorButton btnSearch;
	private System.Windows.Forms.ComboBox comboBoxCondition;
	private System.Windows.Forms.Label label5;
	private System.Windows.Forms.TextBox textBoxKey;
	private System.Windows.Forms.DataGridView dataGridViewUserList;
	private System.Windows.Forms.ComboBox comboBoxSearchType;
	private System.Windows.Forms.Label label4;
	private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
	private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
	private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
	private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
	private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
	private System.Windows.Forms.DataGridViewTextBoxColumn columnUserName;
	private System.Windows.Forms.DataGridViewTextBoxColumn columnEmail;
	private System.Windows.Forms.DataGridViewTextBoxColumn columnPval;
	private System.Windows.Forms.DataGridViewTextBoxColumn columnStatus;
	private System.Windows.Forms.DataGridViewTextBoxColumn columnExpire;
}
}
