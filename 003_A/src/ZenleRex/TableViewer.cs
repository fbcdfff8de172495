/*
 * Shows one engine table in an editable grid and writes each user edit back to the engine.
 * LoadTable takes a string array whose row 0 describes the table and whose later rows each
 * describe one column, builds a typed grid column per row, then PopulateTable fills the cells from
 * the DataTable that engine.XP returns. The bIsFirst flag is raised for the whole load, so
 * grid_CellValueChanged and grid_RowsAdded ignore it. Afterwards grid_CellValueChanged converts
 * each edit by column type, sends it through engine.HP, and runs extra steps for two specific
 * tables. Click and key handlers act on columns marked Overlay, and the label or panel structure
 * read from JRM.C changes headers, tooltips, choice lists and messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ZenleRex
{
    using A;
    using BLM = global::A.BLM;
    /// <summary>
    /// Provides an environment for working with a ZenleRex table, and its label component if&#xD;
    /// it&apos;s a Panel-structure table.
    /// </summary>
    public class TableViewer : UserControl
    {
        /// <summary>
        /// Row 0 holds table-level data: field 2 is the caption used in row labels and field 3 the
        /// key passed to the engine. Each later row i describes grid column i: field 0 or 1 is its
        /// tooltip, 2 its header source, 3 its name and data key, 4 its type string, 5 an optional
        /// choice list, and 6 the Overlay marker.
        /// </summary>
        private string[,] table;

        /// <summary>
        /// Engine instance taken from JRM.IY at construction; every read (XP, GA, WA) and write
        /// (HP) in this control goes through it.
        /// </summary>
        private HRM engine;

        /// <summary>
        /// Column of the last cell entered, stored by grid_CellEnter because the arguments
        /// grid_KeyDown receives carry no cell position.
        /// </summary>
        private int m_columnIndex;

        /// <summary>
        /// Row of the last cell entered, used by grid_KeyDown to read that row's type code from the
        /// engine.
        /// </summary>
        private int m_rowIndex;

        private IContainer components;

        /// <summary>
        /// The cell-table grid.
        /// </summary>
        private DataGridView grid;

        private DataGridViewTextBoxColumn columnRow;

        private DataGridViewTextBoxColumn columnCaption;

        private DataGridViewTextBoxColumn columnDescription;

        private DataGridViewTextBoxColumn columnKey;

        private DataGridViewTextBoxColumn columnTableKey;

        private DataGridViewTextBoxColumn columnPostable;

        private DataGridViewTextBoxColumn columnType;

        private DataGridViewTextBoxColumn columnValidationChoices;

        private DataGridViewTextBoxColumn columnUta;

        private DataGridViewTextBoxColumn columnLtr;

        private DataGridViewTextBoxColumn columnStf;

        private DataGridViewTextBoxColumn columnWks;

        private DataGridViewButtonColumn columnFormula;

        private DataGridViewComboBoxColumn columnDataType;

        /// <summary>
        /// Prefix for column headers built from a column's description.
        /// </summary>
        private string sModText = "Panel Mod - ";

        /// <summary>
        /// Selects which definition field becomes a column's tooltip and its Tax Year header: field
        /// 0 while true, field 1 once the constructor finds a label structure.
        /// </summary>
        private bool bIsDeveloperMode = true;

        /// <summary>
        /// True while LoadTable and PopulateTable fill the grid. grid_CellValueChanged and
        /// grid_RowsAdded return early while it is set, so loaded values are not written back to
        /// the engine and loaded rows keep the labels PopulateTable gives them.
        /// </summary>
        private bool bIsFirst = true;

        /// <summary>
        /// Initialize a table-viewing page.
        /// </summary>
        public TableViewer()
        {
            // Must run first, because the lines below use grid and columnRow, which it creates.
            InitializeComponent();
            
            engine = JRM.IY;

            // CellContentClick and DataError are wired here; the other grid handlers are wired in
            // InitializeComponent.
            grid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(grid_CellContentClick);
            grid.DataError += new DataGridViewDataErrorEventHandler(grid_DataError);
            grid.RowsDefaultCellStyle.BackColor = Color.FromArgb(255, 250, 215);
            grid.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(255, 250, 190);
            // The structure is checked only here, so sModText and bIsDeveloperMode keep the value
            // JRM.C had when the control was built, even though IsLabelStructure itself is read
            // fresh elsewhere.
            if (IsLabelStructure)
            {
                sModText = "Label Mod - ";
                columnRow.HeaderText = "Data Item";
                bIsDeveloperMode = false;
            }
        }

        /// <summary>
        /// Reads JRM.C on every call, so headers, choice lists and messages built through it follow
        /// the current value at the time they are built.
        /// </summary>
        private bool IsLabelStructure
        {
            get
            {
                return JRM.C == BLM.label;
            }
        }

        /// <summary>
        /// Handle exceptions raised when engine inputs a value (TaxEngine.dll).
        /// </summary>
        private void grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            DialogResult d;
            
            // e.ColumnIndex indexes table directly, relying on grid column i matching definition
            // row i. Handling this event keeps the grid from showing its own default error dialog.
            if (table[e.ColumnIndex, 4] == "Dropdown")
            {
                d = MessageBox.Show(IsLabelStructure ? "Previous data item value causes a conflict. Make sure that\nthe Load Sources are present and supported if you are\nusing advanced reports. Also run the \"Check for Missing\nLoad Sources\" command." : "TaxEngine reports that the dropdown value you used in not\nvalid according to the drop-down values documented in the\n", "Table Viewer " + HRM.A, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                d = MessageBox.Show((IsLabelStructure ? "Previous entries caused a conflict in\ncolumn " : "TaxEngine reports that the data item in\ncolumn ") + e.ColumnIndex + ", row " + e.RowIndex + " is not valid.\n\nDeveloper Error Details: " + e.Exception.Message, "Table Viewer " + HRM.A, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // Clearing the cell raises grid_CellValueChanged with a null value once loading is
            // over. Null passes none of its type tests, so the engine value stays as it was,
            // though the per-table follow-up steps there still run.
            grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = null;
        }

        private void grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;
            DataGridViewColumn dataGridViewColumn = dataGridView.Columns[e.ColumnIndex];
            if (dataGridViewColumn is DataGridViewButtonColumn)
            {
                int rowIndex = e.RowIndex;
            }
        }

        /// <summary>
        /// Rebuilds every column from the definition array, then fills the cells. bIsFirst is
        /// raised before anything changes so events fired while building are ignored. Column 0 is a
        /// frozen, read-only label column named column0, and each later definition row adds one
        /// column chosen by its type string. A type with no case adds no column, which shifts every
        /// later grid column off its definition row, since the handlers index table by grid column.
        /// </summary>
        public void LoadTable(string[,] table)
        {
            bIsFirst = true;
            this.table = table;
            grid.Columns.Clear();
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = SystemColors.WindowFrame,
                Font = new Font("Segoe UI", 9f, FontStyle.Bold, GraphicsUnit.Point, 0),
                ForeColor = Color.DarkBlue
            };
            dataGridViewTextBoxColumn.DefaultCellStyle = defaultCellStyle;
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = dataGridViewTextBoxColumn;
            dataGridViewTextBoxColumn2.HeaderText = (IsLabelStructure ? "Caption" : "Data Item");
            dataGridViewTextBoxColumn2.Name = "column0";
            dataGridViewTextBoxColumn2.Width = 70;
            dataGridViewTextBoxColumn2.ReadOnly = true;
            dataGridViewTextBoxColumn2.Frozen = true;
            dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            grid.Columns.Add(dataGridViewTextBoxColumn2);
            // Starts at 1 because row 0 of table describes the table, not a column.
            for (int i = 1; i < this.table.GetLength(0); i++)
            {
                // Each type string picks a builder that sets the cell value type the handlers
                // expect for that same string. For example, Dropdown gets MakeDateColumn, so its
                // cells hold DateTime values, which is why grid_CellValueChanged accepts DateTime
                // for that type.
                switch (this.table[i, 4])
                {
                    case "Add 5":
                        grid.Columns.Add(MakeDollarColumn(i));
                        break;
                    case "Maximum 9":
                        grid.Columns.Add(MakeButtonColumn(i));
                        break;
                    case "Any 9":
                        grid.Columns.Add(MakeWholeNumberColumn(i));
                        break;
                    case "Maximum 16":
                        grid.Columns.Add(MakeLongColumn(i));
                        break;
                    case "Any 16":
                        grid.Columns.Add(MakeTwoDecimalColumn(i));
                        break;
                    case "Maximum 20":
                        grid.Columns.Add(MakeListColumn(i));
                        break;
                    case "Date":
                        grid.Columns.Add(MakeYesNoNaColumn(i));
                        break;
                    case "Data Indicator":
                        grid.Columns.Add(MakeDataIndicatorColumn(i));
                        break;
                    case "Dropdown":
                        grid.Columns.Add(MakeDateColumn(i));
                        break;
                    case "YesNo":
                        grid.Columns.Add(MakeTableModeYesNoColumn(i));
                        break;
                }
            }
            // Must follow column creation, because PopulateTable finds cells by the column names
            // set above.
            PopulateTable();
        }

        /// <summary>
        /// Tests whether two values are equal within a small tolerance.
        /// </summary>
        /// <param name="value">The value to be tested.</param>
        /// <param name="value2">The value to be tested against.</param>
        private bool IsNearlyEqual(double value, double value2)
        {
            // Both bounds are exclusive: with value2 at 0, 0.00005 counts as equal, but 0.0001
            // does not, since 0.0001 < 0.0001 is false.
            if (value > value2 - 0.0001)
            {
                return value < value2 + 0.0001;
            }
            return false;
        }

        /// <summary>
        /// Fetches the table's rows from engine.XP using the key in table[0, 3] and adds one grid
        /// row per data row. Each value goes into the grid row named by the row's HRM.sttable_row
        /// field, not by its position in the DataTable, converted per column type, with zero
        /// numbers left blank. Clearing bIsFirst at the end is what lets later edits reach the
        /// engine.
        /// </summary>
        private void PopulateTable()
        {
            double num;
            long num2;
            string value;
            DataTable screenTable = engine.XP(table[0, 3]);
            // Rows are added before any value is set so the indexes read from sttable_row already
            // exist; grid_RowsAdded ignores these additions because bIsFirst is still true.
            for (int i = 1; i <= screenTable.Rows.Count; i++)
            {
                grid.Rows.Add();
            }
            // flag turns false at the first non-null value in any row and is never reset, so from
            // then on every data row also labels the row after it.
            bool flag = true;
            int num3 = -1;
            foreach (DataRow row in screenTable.Rows)
            {
                // The cast needs the field to hold a boxed int; the target grid row comes from the
                // data, not from the loop order.
                num3 = (int)row[HRM.sttable_row];
                DataGridViewCell dataGridViewCell = grid.Rows[num3].Cells["column0"];
                // Labels are one-based: sttable_row 0 becomes caption Row 1 Data.
                dataGridViewCell.Value = table[0, 2] + " Row " + (num3 + 1) + " Data";
                for (int j = 1; j < table.GetLength(0); j++)
                {
                    // A null field leaves the cell empty and does not clear flag.
                    if (!row.IsNull(table[j, 3]))
                    {
                        flag = false;
                        switch (table[j, 4])
                        {
                            case "Add 5":
                                // Zero and near-zero amounts are not written, so they show as
                                // empty cells under the column's null display.
                                num = Convert.ToDouble(row[table[j, 3]]);
                                if (!IsNearlyEqual(num, 0.0))
                                {
                                    grid.Rows[num3].Cells[table[j, 3]].Value = num;
                                }
                                break;
                            case "Maximum 9":
                                num = Convert.ToDouble(row[table[j, 3]]);
                                if (!IsNearlyEqual(num, 0.0))
                                {
                                    grid.Rows[num3].Cells[table[j, 3]].Value = num;
                                }
                                break;
                            case "Any 9":
                                num = Convert.ToDouble(row[table[j, 3]]);
                                if (!IsNearlyEqual(num, 0.0))
                                {
                                    grid.Rows[num3].Cells[table[j, 3]].Value = num;
                                }
                                break;
                            case "Maximum 16":
                                // Integer column: only an exact 0 is skipped.
                                num2 = Convert.ToInt64(row[table[j, 3]]);
                                if (num2 != 0L)
                                {
                                    grid.Rows[num3].Cells[table[j, 3]].Value = num2;
                                }
                                break;
                            case "Any 16":
                                num = Convert.ToDouble(row[table[j, 3]]);
                                if (!IsNearlyEqual(num, 0.0))
                                {
                                    grid.Rows[num3].Cells[table[j, 3]].Value = num;
                                }
                                break;
                            case "Maximum 20":
                                value = Convert.ToString(row[table[j, 3]]);
                                // The grid shows IX.RE's result for this type, while
                                // grid_CellValueChanged sends the edited string for this type to
                                // the engine as it is.
                                grid.Rows[num3].Cells[table[j, 3]].Value = IX.RE(value);
                                break;
                            case "YesNo":
                                value = Convert.ToString(row[table[j, 3]]);
                                grid.Rows[num3].Cells[table[j, 3]].Value = value;
                                break;
                            case "Date":
                                value = Convert.ToString(row[table[j, 3]]);
                                grid.Rows[num3].Cells[table[j, 3]].Value = IX.RE(value);
                                break;
                            case "Data Indicator":
                                {
                                    value = Convert.ToString(row[table[j, 3]]);
                                    // Codes of four or more characters are left out of the grid;
                                    // shorter ones are matched by their prefix.
                                    if (value.Length >= 4)
                                    {
                                        break;
                                    }
                                    string value2 = "";
                                    // The code becomes display text matching the column's default
                                    // choices: the yes/no wording for label structures, the
                                    // descriptions otherwise. grid_CellValueChanged maps either
                                    // wording back to the code.
                                    if (value.StartsWith(RefConstants.TXC_DATA_INDICATOR_NO))
                                    {
                                        value2 = (IsLabelStructure ? RefConstants.TXC_SUPPORT_YESNO_NO : RefConstants.TXC_DATA_INDICATOR_NO_DESC);
                                    }
                                    else if (value.StartsWith(RefConstants.TXC_DATA_INDICATOR_YES))
                                    {
                                        value2 = (IsLabelStructure ? RefConstants.TXC_SUPPORT_YESNO_YES : RefConstants.TXC_DATA_INDICATOR_YES_DESC);
                                    }
                                    // A code matching neither prefix leaves the cell empty.
                                    if (value2.Length > 0)
                                    {
                                        grid.Rows[num3].Cells[table[j, 3]].Value = value2;
                                    }
                                    break;
                                }
                            case "Dropdown":
                                value = Convert.ToString(row[table[j, 3]]);
                                // Eight-character values get dashes after the fourth and sixth
                                // characters: ABCDEFGH becomes ABCD-EFGH, then ABCD-EF-GH. Values
                                // of any other length leave the cell empty.
                                if (value.Length == 8)
                                {
                                    value = value.Insert(4, "-");
                                    value = value.Insert(7, "-");
                                    grid.Rows[num3].Cells[table[j, 3]].Value = value;
                                }
                                break;
                        }
                    }
                }
                // Labels the grid row after the current data row, because grid_RowsAdded skipped
                // every row added during loading.
                if (!flag)
                {
                    DataGridViewCell dataGridViewCell2 = grid.Rows[num3 + 1].Cells["column0"];
                    dataGridViewCell2.Value = table[0, 2] + " Row " + (num3 + 2) + " Data";
                }
            }
            // Loading is over, so later value changes and added rows go through their handlers.
            bIsFirst = false;
        }

        /// <summary>
        /// Writes an edited cell back through engine.HP, using the table key, the column's name
        /// field and the grid row index as the engine row. The value is written only when its
        /// runtime type fits the column type; anything else, including null, is not written. After
        /// the switch, two tables get follow-up work that runs on every edit in them, whatever the
        /// column.
        /// </summary>
        private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (bIsFirst)
            {
                return;
            }
            object obj = grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

            switch (table[e.ColumnIndex, 4])
            {
                case "Maximum 20":
                case "YesNo":
                    if (!(obj is string))
                    {
                        break;
                    }
                    engine.HP(table[0, 3], table[e.ColumnIndex, 3], e.RowIndex, (string)obj);
                    break;
                case "Add 5":
                case "Any 9":
                case "Any 16":
                    // The dollar, whole-number and two-decimal builders all set decimal as the
                    // value type, so decimal is accepted here and converted to double.
                    if (!(obj is double) && !(obj is decimal))
                    {
                        break;
                    }
                    engine.HP(table[0, 3], table[e.ColumnIndex, 3], e.RowIndex, Convert.ToDouble(obj));
                    break;
                case "Maximum 16":
                    // Uses | rather than ||, so all three tests run, with the same result.
                    // Convert.ToInt64 rounds a double to the nearest even integer on ties: 2.5
                    // becomes 2 and 3.5 becomes 4.
                    if (!(obj is int |obj is long |obj is double))
                    {
                        break;
                    }
                    engine.HP(table[0, 3], table[e.ColumnIndex, 3], e.RowIndex, Convert.ToInt64(obj));
                    break;
                case "Dropdown":
                    if (obj is string)
                    {
                        // Dashes are removed and the value is written only if eight characters
                        // remain: ABCD-EF-GH becomes ABCDEFGH.
                        string text2 = obj.ToString().Replace("-", "");
                        if (text2.Length == 8)
                        {
                            engine.HP(table[0, 3], table[e.ColumnIndex, 3], e.RowIndex, text2);
                        }
                    }
                    else if (obj is DateTime)
                    {
                        DateTime dateTime = (DateTime)obj;
                        // A parsed DateTime, this column's value type, is written as yyyyMMdd so
                        // it matches the eight-character form PopulateTable reads back.
                        string value2 = dateTime.ToString("yyyyMMdd");
                        engine.HP(table[0, 3], table[e.ColumnIndex, 3], e.RowIndex, value2);
                    }
                    break;
                case "Data Indicator":
                    {
                        if (!(obj is string))
                        {
                            break;
                        }
                        // Both wordings map to the same code, so a choice made under either
                        // structure is stored the same way.
                        bool flag = ((string)obj).Equals(RefConstants.TXC_DATA_INDICATOR_NO_DESC) || ((string)obj).Equals(RefConstants.TXC_SUPPORT_YESNO_NO);
                        bool flag2 = ((string)obj).Equals(RefConstants.TXC_DATA_INDICATOR_YES_DESC) || ((string)obj).Equals(RefConstants.TXC_SUPPORT_YESNO_YES);
                        if (flag || flag2)
                        {
                            if (flag)
                                engine.HP(table[0, 3], table[e.ColumnIndex, 3], e.RowIndex, RefConstants.TXC_DATA_INDICATOR_NO);
                            else if (flag2)
                                engine.HP(table[0, 3], table[e.ColumnIndex, 3], e.RowIndex, RefConstants.TXC_DATA_INDICATOR_YES);
                        }
                        else
                        {
                            // Any other text, such as an entry from a list built by WX.V, is
                            // written as shown.
                            engine.HP(table[0, 3], table[e.ColumnIndex, 3], e.RowIndex, obj as string);
                        }
                        break;
                    }
                case "Date":
                    if (!(obj is string))
                    {
                        break;
                    }
                    // Strings for this type go through IX.QE before being written.
                    engine.HP(table[0, 3], table[e.ColumnIndex, 3], e.RowIndex, IX.QE((string)obj));
                    break;
            }
            // In a table whose key ends with F8958_REC_TABLE, any edit recomputes the row's total
            // from six engine values read with WA, stores it with HP, and shows it in the grid
            // column named F8958_PAYMENTS.
            if (table[0, 3].EndsWith(RefConstants.F8958_REC_TABLE))
            {
                double num8 = engine.WA(RefConstants.F8958_REC_TABLE, RefConstants.F8958_PAY_DATE1, e.RowIndex) + engine.WA(RefConstants.F8958_REC_TABLE, RefConstants.F8958_PAY_DATE2, e.RowIndex) + engine.WA(RefConstants.F8958_REC_TABLE, RefConstants.F8958_PAY_DATE3, e.RowIndex) + engine.WA(RefConstants.F8958_REC_TABLE, RefConstants.F8958_PAY_DATE4, e.RowIndex) + engine.WA(RefConstants.F8958_REC_TABLE, RefConstants.F8958_PAY_DATE5, e.RowIndex) + engine.WA(RefConstants.F8958_REC_TABLE, RefConstants.F8958_PAY_DATE6, e.RowIndex);
                engine.HP(RefConstants.F8958_REC_TABLE, RefConstants.F8958_PAYMENTS, e.RowIndex, num8);
                grid.Rows[e.RowIndex].Cells[RefConstants.F8958_PAYMENTS].Value = num8;
            }
            // Exact match here, unlike the suffix test above.
            if (table[0, 3].Equals(RefConstants.F1040_SCHED_8812_TABLE))
            {
                string text3 = engine.GA(RefConstants.F1040_SCHED_8812_TABLE, RefConstants.F1040_SCHED_8812_TABLE_1, e.RowIndex);
                // After each edit in this table, a row whose F1040_SCHED_8812_TABLE_1 value, read
                // with GA, is empty gets a warning; the edit itself is kept.
                if (text3.Length == 0)
                {
                    DialogResult dialogResult = MessageBox.Show(this, OBY.W(DBY.STR_F1040_SCHED_8812_TABLE_NO_NAME), RefConstants.STR_MSG_TITLE_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Right-aligned decimal column formatted N0, so 1234.5 shows as 1,235 under a
        /// comma-grouping culture while the cell keeps the full decimal.
        /// </summary>
        private DataGridViewTextBoxColumn MakeDollarColumn(int column)
        {
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleRight,
                BackColor = Color.FromArgb(255, 247, 135),
                ForeColor = Color.FromArgb(0, 0, 192),
                Format = "N0",
                NullValue = null
            };
            dataGridViewTextBoxColumn.ValueType = typeof(decimal);
            dataGridViewTextBoxColumn.DefaultCellStyle = defaultCellStyle;
            dataGridViewTextBoxColumn.HeaderText = ShortsAcronyms(column);
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = dataGridViewTextBoxColumn;
            dataGridViewTextBoxColumn2.ToolTipText = table[column, bIsDeveloperMode ? 0 : 1];
            // Every builder names its column after field 3, the data key, which is how
            // PopulateTable and the engine calls find the cell by table[j, 3].
            dataGridViewTextBoxColumn2.Name = table[column, 3];
            dataGridViewTextBoxColumn2.Width = 80;
            dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            return dataGridViewTextBoxColumn2;
        }

        /// <summary>
        /// Button column with no value type or width. Clicks on it reach grid_CellClick, which acts
        /// only when the column's field 6 is Overlay.
        /// </summary>
        private DataGridViewButtonColumn MakeButtonColumn(int column)
        {
            DataGridViewButtonColumn dataGridViewButtonColumn = new DataGridViewButtonColumn();
            dataGridViewButtonColumn.HeaderText = ShortsAcronyms(column);
            DataGridViewButtonColumn dataGridViewButtonColumn2 = dataGridViewButtonColumn;
            dataGridViewButtonColumn2.ToolTipText = table[column, bIsDeveloperMode ? 0 : 1];
            dataGridViewButtonColumn2.Name = table[column, 3];
            dataGridViewButtonColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            return dataGridViewButtonColumn2;
        }

        /// <summary>
        /// Cells hold long values, while the N9 format shows nine decimal places, so 42 appears as
        /// 42.000000000.
        /// </summary>
        private DataGridViewTextBoxColumn MakeLongColumn(int column)
        {
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle
            {
                Format = "N9",
                Alignment = DataGridViewContentAlignment.MiddleCenter,
                BackColor = Color.FromArgb(255, 247, 135),
                ForeColor = Color.FromArgb(0, 0, 192),
                NullValue = null
            };
            dataGridViewTextBoxColumn.ValueType = typeof(long);
            dataGridViewTextBoxColumn.DefaultCellStyle = defaultCellStyle;
            dataGridViewTextBoxColumn.HeaderText = ShortsAcronyms(column);
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = dataGridViewTextBoxColumn;
            dataGridViewTextBoxColumn2.ToolTipText = table[column, bIsDeveloperMode ? 0 : 1];
            dataGridViewTextBoxColumn2.Name = table[column, 3];
            dataGridViewTextBoxColumn2.Width = 60;
            dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            return dataGridViewTextBoxColumn2;
        }

        /// <summary>
        /// Same decimal storage as the dollar column but centred and narrower. N0 shows no
        /// decimals, so 7.6 appears as 8 while the cell keeps 7.6.
        /// </summary>
        private DataGridViewTextBoxColumn MakeWholeNumberColumn(int column)
        {
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle
            {
                Format = "N0",
                Alignment = DataGridViewContentAlignment.MiddleCenter,
                BackColor = Color.FromArgb(255, 247, 135),
                ForeColor = Color.FromArgb(0, 0, 192),
                NullValue = null
            };
            dataGridViewTextBoxColumn.ValueType = typeof(decimal);
            dataGridViewTextBoxColumn.DefaultCellStyle = defaultCellStyle;
            dataGridViewTextBoxColumn.HeaderText = ShortsAcronyms(column);
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = dataGridViewTextBoxColumn;
            dataGridViewTextBoxColumn2.ToolTipText = table[column, bIsDeveloperMode ? 0 : 1];
            dataGridViewTextBoxColumn2.Name = table[column, 3];
            dataGridViewTextBoxColumn2.Width = 70;
            dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            return dataGridViewTextBoxColumn2;
        }

        /// <summary>
        /// N2 shows two decimals, so 3.14159 appears as 3.14.
        /// </summary>
        private DataGridViewTextBoxColumn MakeTwoDecimalColumn(int column)
        {
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle
            {
                Format = "N2",
                Alignment = DataGridViewContentAlignment.MiddleCenter,
                BackColor = Color.FromArgb(255, 247, 135),
                ForeColor = Color.FromArgb(0, 0, 192),
                NullValue = null
            };
            dataGridViewTextBoxColumn.DefaultCellStyle = defaultCellStyle;
            dataGridViewTextBoxColumn.ValueType = typeof(decimal);
            dataGridViewTextBoxColumn.HeaderText = ShortsAcronyms(column);
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = dataGridViewTextBoxColumn;
            dataGridViewTextBoxColumn2.ToolTipText = table[column, bIsDeveloperMode ? 0 : 1];
            dataGridViewTextBoxColumn2.Width = 70;
            dataGridViewTextBoxColumn2.Name = table[column, 3];
            dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            return dataGridViewTextBoxColumn2;
        }

        /// <summary>
        /// DateTime column shown as yyyy-MM-dd. Typed text is parsed into a DateTime, which
        /// grid_CellValueChanged turns into yyyyMMdd; text that fails to parse raises DataError,
        /// handled by grid_DataError.
        /// </summary>
        private DataGridViewTextBoxColumn MakeDateColumn(int column)
        {
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle
            {
                Format = "yyyy-MM-dd",
                Alignment = DataGridViewContentAlignment.MiddleCenter,
                BackColor = Color.FromArgb(255, 247, 135),
                ForeColor = Color.FromArgb(0, 0, 192),
                NullValue = null
            };
            dataGridViewTextBoxColumn.ValueType = typeof(DateTime);
            dataGridViewTextBoxColumn.DefaultCellStyle = defaultCellStyle;
            dataGridViewTextBoxColumn.HeaderText = ShortsAcronyms(column);
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = dataGridViewTextBoxColumn;
            dataGridViewTextBoxColumn2.ToolTipText = table[column, bIsDeveloperMode ? 0 : 1];
            dataGridViewTextBoxColumn2.Name = table[column, 3];
            dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            return dataGridViewTextBoxColumn2;
        }

        /// <summary>
        /// Combo column with fourteen fixed choices. The label and panel lists share eight entries
        /// and differ in six. A cell value not among the items makes the grid raise DataError, so
        /// values PopulateTable writes for this type must match an item.
        /// </summary>
        private DataGridViewComboBoxColumn MakeListColumn(int column)
        {
            DataGridViewComboBoxColumn dataGridViewComboBoxColumn = new DataGridViewComboBoxColumn();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = Color.FromArgb(255, 247, 135),
                ForeColor = Color.FromArgb(0, 0, 192)
            };
            dataGridViewComboBoxColumn.DefaultCellStyle = defaultCellStyle;
            dataGridViewComboBoxColumn.HeaderText = ShortsAcronyms(column);
            DataGridViewComboBoxColumn dataGridViewComboBoxColumn2 = dataGridViewComboBoxColumn;
            dataGridViewComboBoxColumn2.ToolTipText = table[column, bIsDeveloperMode ? 0 : 1];
            dataGridViewComboBoxColumn2.Name = table[column, 3];
            dataGridViewComboBoxColumn2.Width = 80;
            dataGridViewComboBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // The structure is read when the column is built, so LoadTable must run again for a
            // changed structure to change this list.
            if (!IsLabelStructure)
            {
                dataGridViewComboBoxColumn2.Items.AddRange(new object[14]
                {
                    DO.M(25637),
                    DO.M(25735),
                    DO.M(25819),
                    DO.M(25873),
                    DO.M(25935),
                    "Dropdown",
                    "Percent Rate",
                    DO.M(25965),
                    "Flag",
                    DO.M(25563),
                    DO.M(25990),
                    DO.M(26084),
                    DO.M(26095),
                    DO.M(120777)
                });
            }
            else
            {
                dataGridViewComboBoxColumn2.Items.AddRange(new object[14]
                {
                    DO.M(25688),
                    DO.M(25776),
                    DO.M(25842),
                    DO.M(25900),
                    DO.M(25935),
                    "Dropdown",
                    "Percent Rate",
                    DO.M(25965),
                    "Flag",
                    DO.M(25596),
                    DO.M(26033),
                    DO.M(26084),
                    DO.M(26095),
                    DO.M(120777)
                });
            }
            return dataGridViewComboBoxColumn2;
        }

        private DataGridViewComboBoxColumn MakeDataIndicatorColumn(int column)
        {
            DataGridViewComboBoxColumn dataGridViewComboBoxColumn = new DataGridViewComboBoxColumn();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = Color.FromArgb(255, 247, 135),
                ForeColor = Color.FromArgb(0, 0, 192)
            };
            dataGridViewComboBoxColumn.DefaultCellStyle = defaultCellStyle;
            dataGridViewComboBoxColumn.HeaderText = ShortsAcronyms(column);
            DataGridViewComboBoxColumn dataGridViewComboBoxColumn2 = dataGridViewComboBoxColumn;
            dataGridViewComboBoxColumn2.ToolTipText = table[column, bIsDeveloperMode ? 0 : 1];
            dataGridViewComboBoxColumn2.Name = table[column, 3];
            dataGridViewComboBoxColumn2.Width = 60;
            dataGridViewComboBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // An empty field 5 gives two default choices worded the same way PopulateTable writes
            // codes for the current structure; otherwise WX.V supplies the list.
            if (table[column, 5].Length == 0)
            {
                if (IsLabelStructure)
                {
                    dataGridViewComboBoxColumn2.Items.AddRange(new object[2]
                    {
                        RefConstants.TXC_SUPPORT_YESNO_NO,
                        RefConstants.TXC_SUPPORT_YESNO_YES
                    });
                }
                else
                {
                    dataGridViewComboBoxColumn2.Items.AddRange(new object[2]
                    {
                        RefConstants.TXC_DATA_INDICATOR_NO_DESC,
                        RefConstants.TXC_DATA_INDICATOR_YES_DESC
                    });
                }
            }
            else
            {
                // The cast needs WX.V to return an object array, or an array of a reference type
                // such as string[], which C# array covariance allows.
                dataGridViewComboBoxColumn2.Items.AddRange((object[])WX.V(table[column, 5]));
            }
            return dataGridViewComboBoxColumn2;
        }

        /// <summary>
        /// Four choices including an empty one, so a cell can be set back to blank while staying
        /// within the item list.
        /// </summary>
        private DataGridViewComboBoxColumn MakeYesNoNaColumn(int column)
        {
            DataGridViewComboBoxColumn dataGridViewComboBoxColumn = new DataGridViewComboBoxColumn();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = Color.FromArgb(255, 247, 135),
                ForeColor = Color.FromArgb(0, 0, 192)
            };
            dataGridViewComboBoxColumn.DefaultCellStyle = defaultCellStyle;
            dataGridViewComboBoxColumn.HeaderText = ShortsAcronyms(column);
            DataGridViewComboBoxColumn dataGridViewComboBoxColumn2 = dataGridViewComboBoxColumn;
            dataGridViewComboBoxColumn2.ToolTipText = table[column, bIsDeveloperMode ? 0 : 1];
            dataGridViewComboBoxColumn2.Name = table[column, 3];
            dataGridViewComboBoxColumn2.Width = 60;
            dataGridViewComboBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // Label structures use two DO.M entries plus RefConstants.I_NA; panels use the three
            // description constants.
            if (IsLabelStructure)
            {
                dataGridViewComboBoxColumn2.Items.AddRange(new object[4]
                {
                    DO.M(141418),
                    DO.M(141425),
                    RefConstants.I_NA,
                    ""
                });
            }
            else
            {
                dataGridViewComboBoxColumn2.Items.AddRange(new object[4]
                {
                    RefConstants.TXC_SUPPORT_YESNO_YES_DESC,
                    RefConstants.TXC_SUPPORT_YESNO_NO_DESC,
                    RefConstants.TXC_SUPPORT_YESNO_NA_DESC,
                    ""
                });
            }
            return dataGridViewComboBoxColumn2;
        }

        /// <summary>
        /// Plain text column with no value type or width, so the string PopulateTable writes and
        /// the string grid_CellValueChanged sends are the same raw text.
        /// </summary>
        private DataGridViewTextBoxColumn MakeTableModeYesNoColumn(int column)
        {
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = Color.FromArgb(255, 247, 135),
                ForeColor = Color.FromArgb(0, 0, 192),
                NullValue = null
            };
            dataGridViewTextBoxColumn.DefaultCellStyle = defaultCellStyle;
            dataGridViewTextBoxColumn.HeaderText = ShortsAcronyms(column);
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = dataGridViewTextBoxColumn;
            dataGridViewTextBoxColumn2.ToolTipText = table[column, bIsDeveloperMode ? 0 : 1];
            dataGridViewTextBoxColumn2.Name = table[column, 3];
            dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            return dataGridViewTextBoxColumn2;
        }

        /// <summary>
        /// Once loading is over, labels each newly added row with its one-based number, such as the
        /// row the grid creates when the user starts typing in its new-row line.
        /// </summary>
        private void grid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (bIsFirst)
            {
                return;
            }
            int rowIndex = e.RowIndex;
            DataGridViewCell dataGridViewCell = grid.Rows[e.RowIndex].Cells["column0"];
            dataGridViewCell.Value = table[0, 2] + " Row " + (rowIndex + 1) + " Data";
        }

        /// <summary>
        /// Builds a header of at most 13 characters. Definitions whose field 2 contains Tax Year
        /// use the tooltip field; others get sModText plus field 2. sModText is 12 characters, so
        /// that form always exceeds 10 and is cut: Panel Mod - Wages becomes Panel Mod ... .
        /// </summary>
        private string ShortsAcronyms(int column)
        {
            string text = ((table[column, 2].Contains("Tax Year")) ? table[column, bIsDeveloperMode ? 0 : 1] : (sModText + table[column, 2]));
            if (text.Length > 10)
            {
                text = text.Substring(0, 10) + "...";
            }
            return text;
        }

        /// <summary>
        /// Respond to click on a button-styled cell.
        /// </summary>
        private void grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column index -1 is the row header, which has no definition row; only columns whose
            // field 6 is Overlay go further.
            if (e.ColumnIndex < 0 || !table[e.ColumnIndex, 6].Equals("Overlay"))
            {
                return;
            }
            bool flag = false;
            // In the four W2 entry tables, a row whose type code starts with Non opens nothing;
            // any other row sets flag, which is passed to RS.
            if (table[0, 3].Equals(RefConstants.F1040SS_W2_ENTRY) || table[0, 3].Equals(RefConstants.F1040SE_W2_ENTRY) || table[0, 3].Equals("F1040EZ W2 Entry") || table[0, 3].Equals("F1040 W2 Entry"))
            {
                string text = engine.GA(table[0, 3], RefConstants.W2_TYPE_CODE, e.RowIndex);
                if (text.StartsWith("Non"))
                {
                    return;
                }
                flag = true;
            }
            // The window opens for those W2 rows and for F8829 day tables, and its N receives the table key.
            if (flag || table[0, 3].StartsWith(RefConstants.F8829_DAY_TABLE_SC) || table[0, 3].EndsWith(RefConstants.F8829_DAY_TABLE_TABLE))
            {
                // Show opens the window modeless, so the grid stays usable while it is open.
                RS navigator = new RS(flag);
                navigator.N = table[0, 3];
                navigator.Show();
            }
        }

        /// <summary>
        /// Remembers the cell that was entered.
        /// </summary>
        /// <param name="sender">The DataGridView that raised the event.</param>
        /// <param name="e">Structure that describes where an event was raised.</param>
        private void grid_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            m_columnIndex = e.ColumnIndex;
            m_rowIndex = e.RowIndex;
        }

        /// <summary>
        /// Handles keyboard entry.  In overlay columns it swallows keys unless the row's type code starts with "Non".
        /// </summary>
        private void grid_KeyDown(object sender, KeyEventArgs e)
        {
            // Before any cell has been entered, m_columnIndex is 0, so row 0's field 6 is tested.
            if (!table[m_columnIndex, 6].Equals("Overlay"))
            {
                e.Handled = false;
                return;
            }
            // The type code is read for the current row of whatever table is loaded; setting
            // Handled to true marks the key as handled.
            string text = engine.GA(table[0, 3], RefConstants.W2_TYPE_CODE, m_rowIndex);
            e.Handled = !text.StartsWith("Non");
        }

        /// <summary>
        /// Disposes the designer components only when called through Dispose, not from a finalizer,
        /// then lets the base class dispose the grid and other child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: creates the grid with eight placeholder columns, one named column0, that
        /// LoadTable later discards with Columns.Clear. It blocks row deletion and multi-select,
        /// docks the grid to fill the control, and wires the CellClick, CellEnter,
        /// CellValueChanged, RowsAdded and KeyDown handlers.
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grid = new System.Windows.Forms.DataGridView();
            this.columnFormula = new System.Windows.Forms.DataGridViewButtonColumn();
            this.columnDataType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.columnRow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCaption = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnWks = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnTableKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPostable = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnValidationChoices = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnUta = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLtr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnStf = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowUserToDeleteRows = false;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnPostable,
            this.columnType,
            this.columnValidationChoices,
            this.columnUta,
            this.columnLtr,
            this.columnFormula,
            this.columnDataType,
            this.columnStf});
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(531, 329);
            this.grid.TabIndex = 0;
            this.grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellClick);
            this.grid.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellEnter);
            this.grid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellValueChanged);
            this.grid.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.grid_RowsAdded);
            this.grid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grid_KeyDown);
            // 
            // columnFormula
            // 
            this.columnFormula.HeaderText = "columnFormula";
            this.columnFormula.Name = "columnFormula";
            // 
            // columnDataType
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.columnDataType.DefaultCellStyle = dataGridViewCellStyle1;
            this.columnDataType.HeaderText = "Data Type";
            this.columnDataType.Items.AddRange(new object[] {
            "Dropdown",
            "Flag",
            "Percent Rate",
            "Raw Data"});
            this.columnDataType.Name = "columnDataType";
            // 
            // columnRow
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            this.columnRow.DefaultCellStyle = dataGridViewCellStyle2;
            this.columnRow.HeaderText = "Data Item";
            this.columnRow.Name = "columnRow";
            this.columnRow.ReadOnly = true;
            // 
            // columnCaption
            // 
            dataGridViewCellStyle3.Format = "Any 9";
            dataGridViewCellStyle3.NullValue = null;
            this.columnCaption.DefaultCellStyle = dataGridViewCellStyle3;
            this.columnCaption.HeaderText = "Caption";
            this.columnCaption.Name = "columnCaption";
            // 
            // columnDescription
            // 
            dataGridViewCellStyle4.Format = "N9";
            dataGridViewCellStyle4.NullValue = null;
            this.columnDescription.DefaultCellStyle = dataGridViewCellStyle4;
            this.columnDescription.HeaderText = "Description";
            this.columnDescription.Name = "columnDescription";
            // 
            // columnKey
            // 
            dataGridViewCellStyle5.Format = "N2";
            dataGridViewCellStyle5.NullValue = null;
            this.columnKey.DefaultCellStyle = dataGridViewCellStyle5;
            this.columnKey.HeaderText = "Key";
            this.columnKey.Name = "columnKey";
            // 
            // columnWks
            // 
            dataGridViewCellStyle6.Format = "N0";
            dataGridViewCellStyle6.NullValue = null;
            this.columnWks.DefaultCellStyle = dataGridViewCellStyle6;
            this.columnWks.HeaderText = "March Ltr";
            this.columnWks.Name = DO.M(141667);
            // 
            // columnTableKey
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle7.Format = "N0";
            dataGridViewCellStyle7.NullValue = null;
            this.columnTableKey.DefaultCellStyle = dataGridViewCellStyle7;
            this.columnTableKey.HeaderText = "Table Key";
            this.columnTableKey.Name = "columnTableKey";
            this.columnTableKey.Width = 80;
            // 
            // columnPostable
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.WindowFrame;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.White;
            this.columnPostable.DefaultCellStyle = dataGridViewCellStyle8;
            this.columnPostable.HeaderText = "Data Item";
            this.columnPostable.Name = "column0";
            this.columnPostable.ReadOnly = true;
            // 
            // columnType
            // 
            dataGridViewCellStyle9.Format = "Any 9";
            dataGridViewCellStyle9.NullValue = null;
            this.columnType.DefaultCellStyle = dataGridViewCellStyle9;
            this.columnType.HeaderText = "Caption";
            this.columnType.Name = "Caption";
            // 
            // columnValidationChoices
            // 
            dataGridViewCellStyle10.Format = "N9";
            dataGridViewCellStyle10.NullValue = null;
            this.columnValidationChoices.DefaultCellStyle = dataGridViewCellStyle10;
            this.columnValidationChoices.HeaderText = "Description";
            this.columnValidationChoices.Name = "Description";
            // 
            // columnUta
            // 
            dataGridViewCellStyle11.Format = "N2";
            dataGridViewCellStyle11.NullValue = null;
            this.columnUta.DefaultCellStyle = dataGridViewCellStyle11;
            this.columnUta.HeaderText = "Key";
            this.columnUta.Name = "Key";
            // 
            // columnLtr
            // 
            dataGridViewCellStyle12.Format = "N0";
            dataGridViewCellStyle12.NullValue = null;
            this.columnLtr.DefaultCellStyle = dataGridViewCellStyle12;
            this.columnLtr.HeaderText = "March Ltr";
            this.columnLtr.Name = "March Ltr";
            // 
            // columnStf
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            dataGridViewCellStyle13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle13.Format = "N0";
            dataGridViewCellStyle13.NullValue = "www";
            this.columnStf.DefaultCellStyle = dataGridViewCellStyle13;
            this.columnStf.HeaderText = "Table Key";
            this.columnStf.Name = "columnStf";
            this.columnStf.Width = 80;
            // 
            // TableViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Name = "TableViewer";
            this.Size = new System.Drawing.Size(531, 329);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
