/*
 * Shows a grid of per-employer earnings rows held in the "Earnings" table of the HRM store
 * returned by JRM.IY. CE loads the stored rows into the grid and UpdateTotals derives each row's
 * Taxable cell and the two totals, raising M afterwards. Cell edits in the Gross, Tax Superable
 * and Tax Free columns and row removals re-run UpdateTotals. Clicking the footer calls JE, which
 * writes the grid back to the store, and then hides the form.
 */
using System;

namespace A
{
	public class GD : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.DataGridView dataGridView;
		private System.Windows.Forms.Label labelTotalGross;
		private System.Windows.Forms.TextBox textBoxTotalGross;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnSpouse;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnNotes;
		private System.Windows.Forms.Label labelGross;
		private System.Windows.Forms.Label labelTaxable;
		private System.Windows.Forms.Label labelGrossTaxSuperable;
		private System.Windows.Forms.TextBox textBoxTotalTaxable;
		private FR footer;
		private System.Windows.Forms.TextBox textBoxRandom;
		private System.Windows.Forms.Button buttonRandom;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnYear;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnEmployerName;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnTaxYear;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnGross;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnTaxSuperable;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnTaxFree;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnTaxable;
		/// <summary>
		/// Table name used for every store read and write in this form.
		/// </summary>
		private string tableName = "Earnings";

		public GD()
		{
			InitializeComponent();
			buttonRandom.Visible=false;
			textBoxRandom.Visible=false;
			dataGridView.RowsAdded+=new System.Windows.Forms.DataGridViewRowsAddedEventHandler(OnRowsAdded);
		CE(0.00	);
		}

		/// <summary>
		/// M is raised at the end of each UpdateTotals run, with this form as the sender.
		/// </summary>
		public delegate void DD(Object sender);
		public event DD M;

		/// <summary>
		/// The Taxable column's style sets no back colour, so each new row gets the Window colour
		/// for that cell instead of the yellow used by the editable columns.
		/// </summary>
		private void OnRowsAdded(Object sender,System.Windows.Forms.DataGridViewRowsAddedEventArgs e){
			dataGridView.Rows[e.RowIndex].Cells["ColumnTaxable"].Style.BackColor=System.Drawing.SystemColors.Window;
		}

		/// <summary>
		/// Reads JRM.IY again on every access.
		/// </summary>
		private HRM Store{
			get{
				return JRM.IY;
			}
		}

		/// <summary>
		/// Calls LP, then resets every stored row to zero or empty, then copies the grid over it by
		/// row index. A cell that is null, or fails to parse as a number, keeps the reset value. RP
		/// and DP run in the finally block, so they are called even when an exception is rethrown.
		/// </summary>
		public void JE(){
			try{this.Store.LP();
			for(int n=0;n<this.Store.TP(this.tableName);n++){
				this.Store.HP(this.tableName,"Year",n,0.00);
				this.Store.HP(this.tableName,"EmployerName",n,"");
				this.Store.HP(this.tableName,"TaxYear",n,"");
				this.Store.HP(this.tableName,"Gross",n,0.00);
				this.Store.HP(this.tableName,"TaxSuperable",n,0.00);
				this.Store.HP(this.tableName,"TaxFree",n,0.00);
				this.Store.HP(this.tableName,"Taxable",n,0.00);
			}

				// Commits any cell still being edited so that its typed value is saved.
				bool ok=dataGridView.EndEdit();
				for(int n=0;n<dataGridView.Rows.Count;n++){
					System.Windows.Forms.DataGridViewRow DR=dataGridView.Rows[n];
					double d=0;
					if(DR.Cells[0].Value!=null){
						if(double.TryParse(DR.Cells[0].Value.ToString(),out d)){
							this.Store.HP(this.tableName,"Year",n,d);
						}
					}
					if(DR.Cells[1].Value!=null){
						this.Store.HP(this.tableName,"EmployerName",n,DR.Cells[1].Value.ToString());
					}
					if(DR.Cells[2].Value!=null){
						this.Store.HP(this.tableName,"TaxYear",n,DR.Cells[2].Value.ToString());
					}
					if(DR.Cells[3].Value!=null){
						if(double.TryParse(DR.Cells[3].Value.ToString(),out d)){
							this.Store.HP(this.tableName,"Gross",n,d);
						}
					}
					if(DR.Cells[4].Value!=null){
						if(double.TryParse(DR.Cells[4].Value.ToString(),out d)){
							this.Store.HP(this.tableName,"TaxSuperable",n,d);
						}
					}
					if(DR.Cells[5].Value!=null){
						if(double.TryParse(DR.Cells[5].Value.ToString(),out d)){
							this.Store.HP(this.tableName,"TaxFree",n,d);
						}
					}
					if(DR.Cells[6].Value!=null){
						if(double.TryParse(DR.Cells[6].Value.ToString(),out d)){
							this.Store.HP(this.tableName,"Taxable",n,d);
						}
					}
				}
			}catch(Exception E){
				throw;
			}
			finally{
				this.Store.RP();
				this.Store.DP(this.tableName);
			}
		}

		/// <summary>
		/// Rebuilds the grid from the store, with one six-cell row for each stored row. The Taxable
		/// cell is left out because UpdateTotals fills it.
		/// </summary>
		public void CE(double ABN){
			this.dataGridView.Rows.Clear();
			string[] row = new string[]{"","","","","",""};
			for(int n=0;n<this.Store.TP(tableName);n++){
				row[0]=this.Store.WA(tableName,"Year",n).ToString();
				row[1]=this.Store.GA(tableName,"EmployerName",n);
				row[2]=this.Store.GA(tableName,"TaxYear",n);
				row[3]=SG.N(this.Store.WA(tableName,"Gross",n));
				row[4]=SG.N(this.Store.WA(tableName,"TaxSuperable",n));
				row[5]=SG.N(this.Store.WA(tableName,"TaxFree",n));
				dataGridView.Rows.Add(row);
			}
			UpdateTotals();
		}

		/// <summary>
		/// For each row, Taxable is Gross minus (Tax Superable plus Tax Free), and any cell that is
		/// empty or does not parse counts as 0. For example, 1000, 200 and 50 give 750. The Total
		/// Taxable box shows the sum of the Taxable values.
		/// </summary>
		private void UpdateTotals(){
			double dgtsuper=0;double dgtgross=0;
			foreach(System.Windows.Forms.DataGridViewRow DR in this.dataGridView.Rows){
				double gross=0;double dsuper=0;
				double dfree=0;double dtaxable=0;
				if(DR.Cells[3].Value!=null){
					if(double.TryParse(DR.Cells[3].Value.ToString(),out gross)){}
				}
				if(DR.Cells[4].Value!=null){
					double.TryParse(DR.Cells[4].Value.ToString(),out dsuper);
				}
				if(DR.Cells[5].Value!=null){
					double.TryParse(DR.Cells[5].Value.ToString(),out dfree);
				}
				dgtgross+=gross;
				dtaxable=gross-(dsuper+dfree);
				dgtsuper+=dtaxable;
				// Writing column 6 raises CellValueChanged, but OnCellValueChanged only reacts to
				// columns 3 to 5, so this does not start another pass.
				DR.Cells[6].Value=SG.N(dtaxable);
			}
			textBoxTotalGross.Text=SG.N(dgtgross);
			textBoxTotalTaxable.Text=SG.N(dgtsuper);
			if(M!=null){
				M(this);
			}
		}

		private void OnCellValueChanged(Object sender, System.Windows.Forms.DataGridViewCellEventArgs e){
			if(e.ColumnIndex>=3 && e.ColumnIndex<=5){
				this.UpdateTotals();
			}
		}

		private void OnRowsRemoved(Object sender, System.Windows.Forms.DataGridViewRowsRemovedEventArgs e){
			this.UpdateTotals();
		}
		private void OnFooterClick(Object sender, System.EventArgs e){
			JE();
			this.Hide();
		}

		private void FormLoad(Object sender, System.EventArgs e)
		{
			// When JRM.C holds its default value, the designer title "Multiple Employers" is kept.
			if(JRM.C==default(BLM)){
				return;
			}
			this.Text="Australia";
		}
		/// <summary>
		/// The fixed seed of 1000 gives the same values on every click. If the count text does not
		/// parse, i stays 0 and the grid is only cleared.
		/// </summary>
		private void OnFillRandomClick(Object sender, System.EventArgs e){
			string[] row = new string[]{"","","","","",""};
			this.dataGridView.Rows.Clear();
			int i=0;
			int.TryParse(textBoxRandom.Text,out i);
			Random rand=new Random(1000);
			for(int n=0;n<i;n++){
				row[0]=(rand.NextDouble()*100).ToString();
				row[1]="Employer "+n;
				row[2]=Convert.ToString(1900+n);
				row[3]=(rand.NextDouble()*100).ToString();
				row[4]=(rand.NextDouble()*100).ToString();
				row[5]=(rand.NextDouble()).ToString();
				int rowIndex=this.dataGridView.Rows.Add(row);
			}
			UpdateTotals();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.textBoxRandom = new System.Windows.Forms.TextBox();
			this.buttonRandom = new System.Windows.Forms.Button();
			this.labelTaxable = new System.Windows.Forms.Label();
			this.labelGrossTaxSuperable = new System.Windows.Forms.Label();
			this.textBoxTotalTaxable = new System.Windows.Forms.TextBox();
			this.labelGross = new System.Windows.Forms.Label();
			this.labelTotalGross = new System.Windows.Forms.Label();
			this.textBoxTotalGross = new System.Windows.Forms.TextBox();
			this.dataGridView = new System.Windows.Forms.DataGridView();
			this.columnYear = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnEmployerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnTaxYear = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnGross = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnTaxSuperable = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnTaxFree = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnTaxable = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnSpouse = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnNotes = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.footer = new FR();
			this.groupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.groupBox.Controls.Add(this.textBoxRandom);
			this.groupBox.Controls.Add(this.buttonRandom);
			this.groupBox.Controls.Add(this.labelTaxable);
			this.groupBox.Controls.Add(this.labelGrossTaxSuperable);
			this.groupBox.Controls.Add(this.textBoxTotalTaxable);
			this.groupBox.Controls.Add(this.labelGross);
			this.groupBox.Controls.Add(this.labelTotalGross);
			this.groupBox.Controls.Add(this.textBoxTotalGross);
			this.groupBox.Controls.Add(this.dataGridView);
			this.groupBox.Location = new System.Drawing.Point(3, 3);
			this.groupBox.Name = "GBName";
			this.groupBox.Size = new System.Drawing.Size(882, 351);
			this.groupBox.TabIndex = 19;
			this.groupBox.TabStop = false;
			// 
			// textBoxRandom
			// 
			this.textBoxRandom.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxRandom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxRandom.Location = new System.Drawing.Point(107, 320);
			this.textBoxRandom.Name = "TBRandom";
			this.textBoxRandom.Size = new System.Drawing.Size(97, 20);
			this.textBoxRandom.TabIndex = 27;
			this.textBoxRandom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// buttonRandom
			// 
			this.buttonRandom.Location = new System.Drawing.Point(26, 317);
			this.buttonRandom.Name = "BTRandom";
			this.buttonRandom.Size = new System.Drawing.Size(75, 23);
			this.buttonRandom.TabIndex = 26;
			this.buttonRandom.Text = "Fill Random";
			this.buttonRandom.UseVisualStyleBackColor = true;
			this.buttonRandom.Click += new System.EventHandler(this.OnFillRandomClick);
			// 
			// labelTaxable
			// 
			this.labelTaxable.AutoSize = true;
			this.labelTaxable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelTaxable.Location = new System.Drawing.Point(728, 316);
			this.labelTaxable.Name = "LTGross";
			this.labelTaxable.Size = new System.Drawing.Size(31, 15);
			this.labelTaxable.TabIndex = 25;
			this.labelTaxable.Text = "Taxable";
			// 
			// labelGrossTaxSuperable
			// 
			this.labelGrossTaxSuperable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelGrossTaxSuperable.Location = new System.Drawing.Point(582, 316);
			this.labelGrossTaxSuperable.Name = "LTGrossTaxSuperable";
			this.labelGrossTaxSuperable.Size = new System.Drawing.Size(149, 16);
			this.labelGrossTaxSuperable.TabIndex = 24;
			this.labelGrossTaxSuperable.Text = "Gross(Inc. Tax Superable)";
			this.labelGrossTaxSuperable.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxTotalTaxable
			// 
			this.textBoxTotalTaxable.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxTotalTaxable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxTotalTaxable.Location = new System.Drawing.Point(765, 316);
			this.textBoxTotalTaxable.Name = "Taxable";
			this.textBoxTotalTaxable.ReadOnly = true;
			this.textBoxTotalTaxable.Size = new System.Drawing.Size(97, 20);
			this.textBoxTotalTaxable.TabIndex = 23;
			this.textBoxTotalTaxable.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelGross
			// 
			this.labelGross.AutoSize = true;
			this.labelGross.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelGross.Location = new System.Drawing.Point(417, 317);
			this.labelGross.Name = "MTAX";
			this.labelGross.Size = new System.Drawing.Size(31, 15);
			this.labelGross.TabIndex = 22;
			this.labelGross.Text = "Gross";
			// 
			// labelTotalGross
			// 
			this.labelTotalGross.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelTotalGross.Location = new System.Drawing.Point(308, 316);
			this.labelTotalGross.Name = "LTGROSS";
			this.labelTotalGross.Size = new System.Drawing.Size(112, 16);
			this.labelTotalGross.TabIndex = 21;
			this.labelTotalGross.Text = "Total Gross";
			this.labelTotalGross.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxTotalGross
			// 
			this.textBoxTotalGross.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxTotalGross.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxTotalGross.Location = new System.Drawing.Point(454, 316);
			this.textBoxTotalGross.Name = "Gross";
			this.textBoxTotalGross.ReadOnly = true;
			this.textBoxTotalGross.Size = new System.Drawing.Size(97, 20);
			this.textBoxTotalGross.TabIndex = 20;
			this.textBoxTotalGross.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// dataGridView
			// 
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.dataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.Format = "N2";
			dataGridViewCellStyle2.NullValue = null;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnYear,
            this.columnEmployerName,
            this.columnTaxYear,
            this.columnGross,
            this.columnTaxSuperable,
            this.columnTaxFree,
            this.columnTaxable});
			this.dataGridView.Location = new System.Drawing.Point(6, 13);
			this.dataGridView.Name = "DataGridView";
			this.dataGridView.RowHeadersWidth = 24;
			this.dataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dataGridView.RowTemplate.DefaultCellStyle.Format = "N2";
			this.dataGridView.RowTemplate.DefaultCellStyle.NullValue = null;
			this.dataGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.dataGridView.Size = new System.Drawing.Size(870, 293);
			this.dataGridView.TabIndex = 19;
			this.dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnCellValueChanged);
			this.dataGridView.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.OnRowsRemoved);
			// 
			// columnYear
			// 
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle3.Format = "D";
			dataGridViewCellStyle3.NullValue = "0";
			this.columnYear.DefaultCellStyle = dataGridViewCellStyle3;
			this.columnYear.FillWeight = 53.6758F;
			this.columnYear.HeaderText = "Year";
			this.columnYear.MaxInputLength = 20;
			this.columnYear.Name = "Year";
			this.columnYear.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// columnEmployerName
			// 
			dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
			dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
			this.columnEmployerName.DefaultCellStyle = dataGridViewCellStyle4;
			this.columnEmployerName.FillWeight = 239.4714F;
			this.columnEmployerName.HeaderText = "Employer Name/Description";
			this.columnEmployerName.MaxInputLength = 64;
			this.columnEmployerName.Name = "EmployerName";
			this.columnEmployerName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// columnTaxYear
			// 
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
			dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
			this.columnTaxYear.DefaultCellStyle = dataGridViewCellStyle5;
			this.columnTaxYear.FillWeight = 55.02107F;
			this.columnTaxYear.HeaderText = "Tax Year";
			this.columnTaxYear.MaxInputLength = 4;
			this.columnTaxYear.Name = "TaxYear";
			this.columnTaxYear.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// columnGross
			// 
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
			dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle6.Format = "N2";
			dataGridViewCellStyle6.NullValue = null;
			this.columnGross.DefaultCellStyle = dataGridViewCellStyle6;
			this.columnGross.FillWeight = 94.00516F;
			this.columnGross.HeaderText = "Gross (Inc Tax Superable)";
			this.columnGross.MaxInputLength = 20;
			this.columnGross.Name = "Gross";
			this.columnGross.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// columnTaxSuperable
			// 
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
			dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle7.Format = "N2";
			dataGridViewCellStyle7.NullValue = null;
			this.columnTaxSuperable.DefaultCellStyle = dataGridViewCellStyle7;
			this.columnTaxSuperable.FillWeight = 88.83249F;
			this.columnTaxSuperable.HeaderText = "Tax Superable";
			this.columnTaxSuperable.MaxInputLength = 20;
			this.columnTaxSuperable.Name = "TaxSuperable";
			this.columnTaxSuperable.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// columnTaxFree
			// 
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
			dataGridViewCellStyle8.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle8.Format = "N2";
			dataGridViewCellStyle8.NullValue = null;
			this.columnTaxFree.DefaultCellStyle = dataGridViewCellStyle8;
			this.columnTaxFree.FillWeight = 86.1897F;
			this.columnTaxFree.HeaderText = "Tax Free";
			this.columnTaxFree.MaxInputLength = 20;
			this.columnTaxFree.Name = "TaxFree";
			this.columnTaxFree.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// columnTaxable
			// 
			dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle9.Format = "N2";
			dataGridViewCellStyle9.NullValue = null;
			this.columnTaxable.DefaultCellStyle = dataGridViewCellStyle9;
			this.columnTaxable.FillWeight = 82.80441F;
			this.columnTaxable.HeaderText = "Taxable";
			this.columnTaxable.Name = "ColumnTaxable";
			this.columnTaxable.ReadOnly = true;
			this.columnTaxable.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// columnSpouse
			// 
			dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
			dataGridViewCellStyle10.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle10.Format = "N2";
			dataGridViewCellStyle10.NullValue = "0";
			this.columnSpouse.DefaultCellStyle = dataGridViewCellStyle10;
			this.columnSpouse.HeaderText = "SPOUSE";
			this.columnSpouse.Name = "DAULSPOUSEINC";
			// 
			// columnNotes
			// 
			dataGridViewCellStyle11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
			dataGridViewCellStyle11.ForeColor = System.Drawing.Color.Black;
			this.columnNotes.DefaultCellStyle = dataGridViewCellStyle11;
			this.columnNotes.HeaderText = "NOTES AND FEATURES";
			this.columnNotes.Name = "NOTES";
			this.columnNotes.Width = 360;
			// 
			// footer
			// 
			this.footer.BackColor = System.Drawing.Color.DeepSkyBlue;
			this.footer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.footer.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.footer.Location = new System.Drawing.Point(0, 366);
			this.footer.Name = "WC";
			this.footer.Size = new System.Drawing.Size(897, 46);
			this.footer.TabIndex = 20;
			this.footer.Z += new System.EventHandler(this.OnFooterClick);
			// 
			// GD
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(897, 412);
			this.Controls.Add(this.footer);
			this.Controls.Add(this.groupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Text = "Multiple Employers";
			this.Load += new System.EventHandler(this.FormLoad);
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
