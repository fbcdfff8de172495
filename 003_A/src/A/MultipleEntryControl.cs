using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace A
{
	using ProductVariation = global::A.BLM;

	/// <summary>
	/// User control to hold multiple data values.
	/// </summary>
	public class MultipleEntryControl : System.Windows.Forms.UserControl
	{
		#region Data member declarations
		/// <summary>
		/// document key
		/// </summary>
		private string documentKey;

		/// <summary>
		/// base value added to the total of all detail line items
		/// </summary>
		private double baseTotal;

		/// <summary>
		/// additional data column
		/// </summary>
		private DataGridViewTextBoxColumn additionalColumn;

		/// <summary>
		/// additional data column true
		/// </summary>
		private bool hasAdditionalColumn;

		/// <summary>
		/// additional data element key such as GA
		/// </summary>
		private string additionalKey;

		/// <summary>
		/// delegate for indicating that value has changed.
		/// </summary>
		/// <param name="sender"></param>
		public delegate void ValueChangedHandler(object sender);

		/// <summary>
		/// value changed event -  null initially so tests
		/// cannot be made against it being null without creating
		/// event handlers at the same time!
		/// </summary>
		private ValueChangedHandler valueChanged = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.DataGridView dataGrid1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox totalText;
		private System.Windows.Forms.DataGridViewTextBoxColumn amountColumnTemplate;
		private System.Windows.Forms.DataGridViewTextBoxColumn descriptionColumnTemplate;
		private System.Windows.Forms.DataGridViewTextBoxColumn amountColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn descriptionColumn;

		// end of data member declarations.
		#endregion

		public MultipleEntryControl()
		{
			// The parameterless constructor leaves documentKey null, so DocumentKey must be set
			// before the control loads, because OnControlLoad reads the store with that key.
			baseTotal = 0.0;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// check rfl variation then customize strings if required.
			if (JRM.C == ProductVariation.ReferenceFormsLibrary)
			{

				// payment variable header text


				amountColumn.HeaderText = DO.M(598437); 



			}

			// by default 
			hasAdditionalColumn = false;
		}
		/// <param name="documentKey"></param>
		public MultipleEntryControl(string documentKey)
		{
			this.documentKey = documentKey;
			baseTotal = 0.0;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// AddAdditionalElement must be called after construction and before loading, since
			// LoadValues sizes each row from this flag.
			hasAdditionalColumn = false;

			// check rfl variation then customize strings if required.
			if (JRM.C == ProductVariation.ReferenceFormsLibrary)
			{

				// payment variable header text


				amountColumn.HeaderText = DO.M(598437); 



			}
		}

		/// <summary>
		/// value changed event - add or remove event handler here so
		/// we can refer to the delegate within this class.
		/// we do this so that other classes don't need to refer to the
		/// delegate stuff - it all gets so confusing... :-)
		/// </summary>
		public event ValueChangedHandler ValueChanged
		{
			add
			{
				// Handlers are kept in the private valueChanged delegate so that UpdateTotal can
				// test it for null before raising it.
				valueChanged += value;
				

			}
			remove
			{
				valueChanged -= value;
				

			}

		}
		#region Properties
		/// <summary>
		/// Create a property accessor from the document outside this class.
		/// </summary>
		private HRM Document
		{
			get
			{
				return (JRM.IY);
			}
		}
		/// <summary>
		/// document key of the data element.
		/// </summary>
		public string DocumentKey
		{
			set
			{
				// There is no getter, and the key must be in place before Load fires.
				this.documentKey = value;

			}
		}
		#endregion
		
		/// <summary>
		/// define second data element for GA type elements
		/// where value is payment number then GA number.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="headerText"></param>
		public void AddAdditionalElement(string key, string headerText)
		{
			//add column for additional element

			// add the single column.
			additionalColumn = new DataGridViewTextBoxColumn();

			// set its properties equal to those of the standard
			// description column.
			additionalColumn.DefaultCellStyle = descriptionColumn.DefaultCellStyle;

			// Inserting at index 1 moves the description column to index 2. SaveValues and
			// LoadValues both rely on the order amount, additional value, description.
			additionalColumn.HeaderText = headerText;
			additionalColumn.Name = DO.M(598351);

			// put it after the amount column
			dataGrid1.Columns.Insert(1, additionalColumn);

			// remember these things.
			hasAdditionalColumn = true;
			additionalKey = key;
		}

		/// <summary>
		/// save the grid values as individual data elements.
		/// </summary>
		public void SaveValues()
		{
			// routine to save the values as individual data elements
			// to an RFL form - CS GG UIR.
			try
			{
				// Errors inside are swallowed, but RP still closes the operation started by LP,
				// and DP below still commits whatever was written before the failure.
				try
				{
					// start rfl operation.
					Document.LP();

					// set empty values for existing data 

					int existing = 0;
					// Every stored line is blanked first so that rows deleted from the grid do not
					// survive. Lines beyond the grid's row count stay as an empty description with
					// amount 0 rather than being removed.
					while (existing < Document.TP(documentKey))
					{
						// set any values that exist
						Document.HP(documentKey, DO.M(44434), existing, ""); 
						Document.HP(documentKey, DO.M(46630), existing, 0.0);
						if (hasAdditionalColumn) Document.HP(documentKey, additionalKey, existing, ""); 
						existing++;
					}

					// commit any edits that are in progress.
					dataGrid1.EndEdit();

					// loop through all grid rows writing them back to RFL.
					int rowIndex = 0;
					while (rowIndex < dataGrid1.Rows.Count)
					{
						// if no value in the row then it is skipped.
						DataGridViewRow row = dataGrid1.Rows[rowIndex];

						// principle value - if null just skip.
						if (row.Cells[0].Value != null)
						{


							// local value is valid.
							// get and convert key value
							string valueText = row.Cells[0].Value.ToString();
							// The symbol from DO.M(69578) is stripped so that an entry typed with
							// it still parses.
							valueText = valueText.Trim().Replace(DO.M(69578), ""); // remove basic leading currency symbol

							// now do value check - if not double then ignore this row and move on to next
							// if it is double then we can do the rest of the validity checks
							double amount = 0.0;
							// A row whose amount fails to parse is dropped entirely, including its
							// description and additional value.
							if (double.TryParse(valueText, out amount))
							{

								int descriptionIndex=1; // determines column index of third part of entry (main data column is second)
								// local value valid
								// there is an optional second column here being the 
								// GA value - support that also but only if the data column is of that type.
								if (hasAdditionalColumn)
								{
									if (row.Cells[1].Value != null)
									{
										// get second column value
										string additionalValue = row.Cells[1].Value.ToString();
										// The stored value is limited to 32 characters, so a
										// 40-character entry keeps only its first 32.
										if (additionalValue.Length > 32) additionalValue = additionalValue.Substring(0, 32); 
										// A null cell leaves the blank written by the clearing
										// loop.
										Document.HP(documentKey, additionalKey, rowIndex, additionalValue); 
									}
									descriptionIndex=2; // skip one column due to the additional one.
								}
								// get text description value from appropriate column
								if (row.Cells[descriptionIndex].Value != null)
								{
									string description = row.Cells[descriptionIndex].Value.ToString();
									// Descriptions are cut to 127 characters.
									if (description.Length > 127) description = description.Substring(0, 127);
									Document.HP(documentKey, DO.M(44434), rowIndex, description); 
								}
								// The amount is written even when the description is null, so an
								// amount-only row still keeps its line.
								Document.HP(documentKey, DO.M(46630), rowIndex, amount); // save the value in the database
							}
						}
						rowIndex++; // goto next line in grid.
					
					}
				}
				catch(Exception)
				{
					// errors while saving are ignored.
				}

			}
			finally
			{
				// finished.
				Document.RP();

			}
			// commit all updated values
			Document.DP(documentKey);

		}

		/// <summary>
		/// populate grid from given value
		/// </summary>
		/// <param name="baseValue"></param>
		public void LoadValues(double baseValue)
		{
			// add values from document and parm value.
			dataGrid1.Rows.Clear();
			// The base value is added to the grid rows in every UpdateTotal until the next load.
			baseTotal = baseValue;
			string[] values;
			int index;

			// row values are amount and description, plus
			// the additional value when that column is used.
			string[] twoValues = new string[2]; 
			twoValues[0] = "";
			twoValues[1] = "";
			values = twoValues;
			for (index = 0; index < Document.TP(this.documentKey); index++)
			{
				// get any additional data.
				if (this.hasAdditionalColumn)
				{
					string[] threeValues = new string[3];
					threeValues[0] = "";
					threeValues[1] = "";
					threeValues[2] = "";
					values = threeValues;
					// The array follows the grid's column order: amount, then additional value,
					// then description.
					values[1] = Document.GA(this.documentKey, this.additionalKey, index);
					values[2] = Document.GA(this.documentKey, DO.M(44434), index);
				}
				else
				{
					// GA not required.
					values[1] = Document.GA(this.documentKey, DO.M(44434), index);
				}
				// The stored amount is shown as text; UpdateTotal and SaveValues parse it back.
				values[0] = Document.WA(this.documentKey, DO.M(46630), index).ToString();
				dataGrid1.Rows.Add(values);

		
			}

			// show total.
			UpdateTotal();
		}

		/// <summary>
		/// calculate and show the total of all rows.
		/// </summary>
		private void UpdateTotal()
		{
			// show the total
			double total = baseTotal;
            double rowValue;
            foreach (DataGridViewRow row in dataGrid1.Rows)
            {
                if (row.Cells[0].Value != null)
                {
                    // A null amount is ignored. A non-numeric amount is blanked and left out of
                    // the total. For example, with base 100 and rows "20" and "x", the total is
                    // 120 and "x" becomes empty.
                    if (!double.TryParse(row.Cells[0].Value.ToString().Replace(DO.M(69578),""), out rowValue)) // only count valid entries
                    {
                        // not valid
                        row.Cells[0].Value = "";
                    }
                    else
                    {
                        total += rowValue;
                        
                    }
                }


            } // end of foreach statement

			// Value parses this text back, so the format must produce something double.TryParse
			// accepts, or Value reads 0.
			totalText.Text = string.Format(DO.M(307), total);

			
			// report the new value
			if (valueChanged != null) { valueChanged (this); }

		}

		/// <summary>
		/// value (read only!)
		/// </summary>
		public double Value
		{
			get
			{
				double result = 0.0;

				// This reads the displayed total, base included, rather than recomputing it. It
				// gives 0 before the first UpdateTotal, while the text is still empty.
				if (double.TryParse(totalText.Text, out result))
				{
					return (result);
				}
				return (0.0);
			}
		}


		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			// Edits to the description or additional column neither change the total nor raise
			// ValueChanged.
			if (e.ColumnIndex != 0)
			{
				// we are only interested if the value has been changed
				// not colors!
				return;
			}

			// value has changed so update the display
			UpdateTotal();
		}

		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnRowsRemoved(object sender, System.Windows.Forms.DataGridViewRowsRemovedEventArgs e)
		{
			// a row was removed so we need to update the
			// whole display
			UpdateTotal();
		}

		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnControlLoad(object sender, System.EventArgs e)
		{
			// on load do default operation.
			LoadValues(0.0);

		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose (disposing);
		}

		#region Component Designer generated code
		// since much of the contents of this function are
		// code automatically generated by the Visual Studio GUI
		// please ignore stylistic shortcomings due to this.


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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.totalText = new System.Windows.Forms.TextBox();
			this.dataGrid1 = new System.Windows.Forms.DataGridView();
			this.amountColumnTemplate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.descriptionColumnTemplate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.amountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.descriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.totalText);
			this.groupBox1.Controls.Add(this.dataGrid1);
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = DO.M(324);
			this.groupBox1.Size = new System.Drawing.Size(490, 188);
			this.groupBox1.TabIndex = 19;
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Anchor = AnchorStyles.Bottom|AnchorStyles.Left;
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(6, 161);
			this.label1.Name = DO.M(315652);
			this.label1.Size = new System.Drawing.Size(39, 16);
			this.label1.TabIndex = 21;
			this.label1.Text = DO.M(142499);
			// 
			// totalText
			// 
			this.totalText.Anchor = AnchorStyles.Bottom|AnchorStyles.Left;
			this.totalText.BackColor = System.Drawing.SystemColors.Window;
			this.totalText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.totalText.Location = new System.Drawing.Point(51, 161);
			this.totalText.Name = DO.M(598366);
			this.totalText.ReadOnly = true;
			this.totalText.Size = new System.Drawing.Size(97, 20);
			this.totalText.TabIndex = 20;
			this.totalText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// dataGrid1
			// 
			this.dataGrid1.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font(DO.M(404), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.Format = DO.M(46604);
			dataGridViewCellStyle1.NullValue = null;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGrid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGrid1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.amountColumn,
            this.descriptionColumn});
			this.dataGrid1.Location = new System.Drawing.Point(6, 13);
			this.dataGrid1.Name = DO.M(46609);
			this.dataGrid1.RowHeadersWidth = 24;
			this.dataGrid1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dataGrid1.RowTemplate.DefaultCellStyle.Format = DO.M(46604);
			this.dataGrid1.RowTemplate.DefaultCellStyle.NullValue = null;
			this.dataGrid1.Size = new System.Drawing.Size(477, 138);
			this.dataGrid1.TabIndex = 19;
			this.dataGrid1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnCellValueChanged);
			this.dataGrid1.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.OnRowsRemoved);
			// 
			// amountColumnTemplate
			// 
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.Format = DO.M(46604);
			dataGridViewCellStyle2.NullValue = DO.M(300);
			this.amountColumnTemplate.DefaultCellStyle = dataGridViewCellStyle2;
			this.amountColumnTemplate.HeaderText = DO.M(46630);
			this.amountColumnTemplate.Name = DO.M(46643);
			// 
			// descriptionColumnTemplate
			// 
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
			this.descriptionColumnTemplate.DefaultCellStyle = dataGridViewCellStyle3;
			this.descriptionColumnTemplate.HeaderText = DO.M(16199);
			this.descriptionColumnTemplate.Name = DO.M(46696);
			this.descriptionColumnTemplate.Width = 360;
			// 
			// amountColumn
			// 
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
			dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle5.Format = DO.M(46604);
			dataGridViewCellStyle5.NullValue = DO.M(300);
			this.amountColumn.DefaultCellStyle = dataGridViewCellStyle5;
			this.amountColumn.HeaderText = DO.M(46630);
			this.amountColumn.Name = DO.M(46630);
			// 
			// descriptionColumn
			// 
			dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
			dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
			this.descriptionColumn.DefaultCellStyle = dataGridViewCellStyle4;
			this.descriptionColumn.HeaderText = DO.M(16199);
			this.descriptionColumn.Name = DO.M(598377);
			this.descriptionColumn.Width = 360;
			// 
			// MultipleEntryControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = DO.M(598400);
			this.Size = new System.Drawing.Size(501, 202);
			this.Load += new System.EventHandler(this.OnControlLoad);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
