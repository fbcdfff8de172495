/*
 * A list popup lets the user choose one value and passes it to JRM.IY.HP under the property name,
 * code and index given to the constructor. The HX argument decides how the list is filled and how
 * the chosen item becomes the value. HX.U lists a no-value entry plus a BP array picked by
 * language, and HX.M lists one row of text per table row loaded through HO.PUE. OnSelectControl,
 * raised by the bottom bar's Z event, does the conversion and hides the form; confirming with no
 * item selected passes nothing.
 */
using A;
using System;

using System.Data;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenleRex
{
using BLM = A.BLM;
    public class OptionsSelectPopup : System.Windows.Forms.Form
	{

		// -----------------------
		// Member Variables
		// -----------------------
		private string _propertyName;
		private string _propertyCode;
		/// <summary>
		/// With HX.U, -1 selects the HP overload without an index. HX.M always passes the index,
		/// even when it is -1.
		/// </summary>
		private int _index;
		private HX _optSel;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox4;
		private FR bottomBar;
		private System.Windows.Forms.ListBox optionsList;

		// -----------------------
		// Constructor
		// -----------------------

		public OptionsSelectPopup() 
		{
			// Leaves the fields unset and the list empty, so OnSelectControl can only take the
			// no-selection path.
			InitializeComponent();
		}


		public OptionsSelectPopup(HX the_opt_sel,string PropertyName,string PropertyCode,int UniqueKey)
		{

			// Required for Windows Form Designer support

			InitializeComponent();

			_propertyName = PropertyName;
			_propertyCode = PropertyCode;
			_index = UniqueKey;
			this._optSel = the_opt_sel;

			optionsList.Items.Clear();

			// Any HX value other than U and M leaves the list empty.
			switch (_optSel)
			{
                    case HX.U:

					// Add a special entry that stands for no value

					optionsList.Items.Add(DO.M(616505));

					if (JRM.C == BLM.English) 
					{
						optionsList.Items.AddRange((object[])BP.M);
					}
					else
					{
						optionsList.Items.AddRange((object[])BP.U);
					}
					break;

				case HX.M:

					optionsList.Items.AddRange(GetTransTable);
					break;
			}

		} // End of Constructor

		// -----------------------------------------
		// EVENT: OnSelectControl
		// -----------------------------------------

		private void OnSelectControl(object sender,EventArgs e)
		{

			if (optionsList.SelectedIndex == -1) 
			{
				Hide();
				return;
			}

			switch (_optSel)
			{
					case HX.U:

					string SelectedValue = optionsList.SelectedItem.ToString();

					// The no-value entry is recognised by its text and passed as an empty string.
					if (SelectedValue.Equals(DO.M(616505)))
					{
						SelectedValue = "";
					}
				
					if (_index == -1)
					{
						JRM.IY.HP(_propertyName,_propertyCode,SelectedValue);
					}
					else
					{
						JRM.IY.HP(_propertyName,_propertyCode,_index,SelectedValue);
					}
					break;

				case HX.M:

					string Elected = optionsList.SelectedItem.ToString();

					// Items without the DO.M(324226) text pass nothing, but the form still hides.
					// Otherwise the whole item is trimmed and then cut at its first ':'. For
					// example, "  A1 : Name" becomes "A1 : Name" and passes "A1 ", keeping the
					// space before the colon.
					if (Elected.Contains(DO.M(324226)))
					{
						string local = Elected.Trim();

						            string str;
            char[] chArray = new char[] { ':' };
            str = local.Split(chArray)[0];

                        JRM.IY.HP(_propertyName, _propertyCode, _index, str);
					}
					break;
			}

			Hide();

		} // End of OnSelectControl

		// -----------------------------------------------
		// Private Gets
		// -----------------------------------------------

		private string[] GetCodeTable
		{
			get
			{
				DataTable t;

				if (JRM.C == BLM.English)
				{
					t = HO.PUE(DO.M(616514));
				}
				else
				{
					t = HO.PUE(DO.M(616545));
				}

				int num_rows = t.Rows.Count;

				string[] Items = new string[num_rows];

				int i = 0;

				foreach (DataRow row in t.Rows)
				{
					if (i >= num_rows)
					{
						break;
					}

					if (row.IsNull(DO.M(616576)) || row[DO.M(616576)].ToString().Length == 0)
					{
						Items[i] = DO.M(616581) + row[DO.M(44434)].ToString();
					}
					else
					{
						Items[i] = DO.M(616594)+ row[DO.M(616576)].ToString() + DO.M(616627) + row[DO.M(44434)].ToString();
					}

					i++;
				}

				for( int j = i ; j < num_rows ; j++)
				{
					Items[j] = "";
				}

				return Items;
			}
		}

		private string[] GetTransTable
		{
			get
			{
				DataTable t;

				// Each item joins a prefix, the DO.M(616706) column, a separator and a text
				// column. The text column's name switches when JRM.C is French, and items keep the
				// table's row order.
				string field_name =DO.M(616638);

				if (JRM.C == BLM.French)
				{
					field_name = DO.M(616653);
				}

				t = HO.PUE(DO.M(616668));

				int num_rows = t.Rows.Count;

				string[] Items = new string[num_rows];

				int i = 0;

				foreach (DataRow row in t.Rows)
				{
					if (i >= num_rows)
					{
						break;
					}

					Items[i] = DO.M(616687)+ row[DO.M(616706)].ToString() + DO.M(616627) + row[field_name].ToString();

					i++;
				}

				for( int j = i ; j < num_rows ; j++)
				{
					Items[j] = "";
				}

				return Items;
			}
		}

		// -------------------------------
		// Method: Dispose
		// -------------------------------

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

		// -------------------------------
		// Windows Generated Code
		// -------------------------------

		private void InitializeComponent()
		{
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.bottomBar = new FR();
            this.optionsList = new System.Windows.Forms.ListBox();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.optionsList);
            this.groupBox4.Location = new System.Drawing.Point(12, 12);
            this.groupBox4.Name = DO.M(616715);
            this.groupBox4.Size = new System.Drawing.Size(468, 284);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            // 
            // bottomBar
            // 
            this.bottomBar.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.bottomBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bottomBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomBar.Location = new System.Drawing.Point(0, 313);
            this.bottomBar.Name = DO.M(3058);
            this.bottomBar.Size = new System.Drawing.Size(492, 46);
            this.bottomBar.TabIndex = 1;
            this.bottomBar.Z += new System.EventHandler(this.OnSelectControl);
            // 
            // optionsList
            // 
            this.optionsList.FormattingEnabled = true;
            this.optionsList.Location = new System.Drawing.Point(6, 19);
            this.optionsList.Name = DO.M(616732);
            this.optionsList.Size = new System.Drawing.Size(456, 251);
            this.optionsList.TabIndex = 0;
            // 
            // OptionsSelectPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 359);
            this.Controls.Add(this.bottomBar);
            this.Controls.Add(this.groupBox4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = DO.M(616749);
            this.Text = DO.M(616776);
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);

        }	
    
    } // End of Class OptionsSelectPopup

} // End of Namespace
