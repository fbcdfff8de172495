/*
 * Lets the user pick one entry from a fixed list and stores it in an HRM record under a fixed pair
 * of keys and the given index. The constructor reads the current value through GA, fills the list
 * with either the standard or the alternate set, and preselects the matching entry. Before
 * matching, it passes the value through ConvertItem so that a value saved from the other set still
 * finds its counterpart. OkButton_Click writes the selection back through HP and hides the form
 * rather than closing it, so the caller can still read R afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
    public class GS : Form
    {
        private HRM taxReturn;

        /// <summary>
        /// Slot passed to both GA and HP, so separate dialogs can edit separate slots under the
        /// same key pair.
        /// </summary>
        private int index;

        private Button okButton;

        private Panel buttonPanel;

        private GroupBox itemsGroupBox;

        private ListBox itemsListBox;

        private System.ComponentModel.Container components;

        public GS(HRM taxReturn, int index, bool alternate)
        {
            this.taxReturn = taxReturn;
            this.index = index;
            this.InitializeComponent();
            this.ShowInTaskbar = false;
            string text = this.taxReturn.GA(DO.M(24695), DO.M(140719), this.index);
            if (!alternate)
            {
                this.Text = DO.M(140732);
                this.itemsListBox.Items.AddRange(GS.standardItems);
            }
            else
            {
                this.Text = DO.M(140777);
                this.itemsListBox.Items.AddRange(GS.alternateItems);
            }
            if (text.Length != 0)
            {
                // IndexOf gives -1 when the converted text is not in the list, and a SelectedIndex
                // of -1 leaves nothing selected rather than failing.
                this.itemsListBox.SelectedIndex = this.itemsListBox.Items.IndexOf(this.ConvertItem(text, alternate));
            }
        }

        /// <summary>
        /// Entries at positions 0 to 3, 9 and 10 differ from alternateItems and are paired with
        /// them by ConvertItem; the rest are shared by both lists.
        /// </summary>
        private static object[] standardItems = new object[]
        {
            DO.M(25637),
            DO.M(25735),
            DO.M(25819),
            DO.M(25873),
            DO.M(25935),
            DO.M(25533),
            DO.M(25948),
            DO.M(25965),
            DO.M(25548),
            DO.M(25563),
            DO.M(25990),
            DO.M(26084),
            DO.M(26095),
            DO.M(120777)
        };

        private static object[] alternateItems = new object[]
        {
            DO.M(25688),
            DO.M(25776),
            DO.M(25842),
            DO.M(25900),
            DO.M(25935),
            DO.M(25533),
            DO.M(25948),
            DO.M(25965),
            DO.M(25548),
            DO.M(25596),
            DO.M(26033),
            DO.M(26084),
            DO.M(26095),
            DO.M(120777)
        };

        /// <summary>
        /// Maps an entry of the other list to its partner at the same position in the list being
        /// shown; for example, with alternate false, alternateItems[0] becomes standardItems[0].
        /// Any value without a pair, including the shared entries, comes back unchanged.
        /// </summary>
        private string ConvertItem(string value, bool alternate)
        {
            if (!alternate)
            {
                if (value == DO.M(25596))
                {
                    return DO.M(25563);
                }
                if (value == DO.M(25688))
                {
                    return DO.M(25637);
                }
                if (value == DO.M(25776))
                {
                    return DO.M(25735);
                }
                if (value == DO.M(25842))
                {
                    return DO.M(25819);
                }
                if (value == DO.M(25900))
                {
                    return DO.M(25873);
                }
                if (value == DO.M(26033))
                {
                    return DO.M(25990);
                }
            }
            else
            {
                if (value == DO.M(25563))
                {
                    return DO.M(25596);
                }
                if (value == DO.M(25637))
                {
                    return DO.M(25688);
                }
                if (value == DO.M(25735))
                {
                    return DO.M(25776);
                }
                if (value == DO.M(25819))
                {
                    return DO.M(25842);
                }
                if (value == DO.M(25873))
                {
                    return DO.M(25900);
                }
                if (value == DO.M(25990))
                {
                    return DO.M(26033);
                }
            }
            return value;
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

        private void InitializeComponent()
        {
            this.okButton = new Button();
            this.buttonPanel = new Panel();
            this.itemsGroupBox = new GroupBox();
            this.itemsListBox = new ListBox();
            this.buttonPanel.SuspendLayout();
            this.itemsGroupBox.SuspendLayout();
            this.SuspendLayout();
            this.okButton.FlatStyle = FlatStyle.System;
            this.okButton.Location = new Point(120, 16);
            this.okButton.Name = DO.M(140642);
            this.okButton.TabIndex = 1;
            this.okButton.Text = DO.M(140653);
            this.okButton.Click += new EventHandler(this.OkButton_Click);
            this.buttonPanel.BackColor = Color.SkyBlue;
            this.buttonPanel.BorderStyle = BorderStyle.FixedSingle;
            this.buttonPanel.Controls.Add(this.okButton);
            this.buttonPanel.Dock = DockStyle.Bottom;
            this.buttonPanel.Location = new Point(0, 312);
            this.buttonPanel.Name = DO.M(9079);
            this.buttonPanel.Size = new Size(346, 48);
            this.buttonPanel.TabIndex = 2;
            this.buttonPanel.Paint += new PaintEventHandler(this.ButtonPanel_Paint);
            this.itemsGroupBox.Controls.Add(this.itemsListBox);
            this.itemsGroupBox.Location = new Point(24, 16);
            this.itemsGroupBox.Name = DO.M(324);
            this.itemsGroupBox.Size = new Size(296, 280);
            this.itemsGroupBox.TabIndex = 3;
            this.itemsGroupBox.TabStop = false;
            this.itemsListBox.Dock = DockStyle.Fill;
            this.itemsListBox.Font = new Font(DO.M(404), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.itemsListBox.ItemHeight = 16;
            this.itemsListBox.Location = new Point(3, 16);
            this.itemsListBox.Name = DO.M(140658);
            this.itemsListBox.Size = new Size(290, 260);
            this.itemsListBox.TabIndex = 0;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(346, 360);
            this.Controls.Add(this.itemsGroupBox);
            this.Controls.Add(this.buttonPanel);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = DO.M(140675);
            this.ShowInTaskbar = false;
            this.Text = DO.M(140696);
            this.buttonPanel.ResumeLayout(false);
            this.itemsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Reads the list directly, so it reflects the current selection even if OK was never
        /// pressed; a non-empty selection is passed through XM on the record.
        /// </summary>
        public string R
        {
            get
            {
                if (this.itemsListBox.SelectedIndex == -1)
                {
                    return DO.M(22616);
                }
                return this.taxReturn.XM(this.itemsListBox.SelectedItem.ToString());
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            if (this.itemsListBox.SelectedIndex == -1)
            {
                // With no selection an empty string is stored, which the constructor's length
                // check later treats as no value.
                this.taxReturn.HP(DO.M(24695), DO.M(140719), this.index, "");
            }
            else
            {
                this.taxReturn.HP(DO.M(24695), DO.M(140719), this.index, this.itemsListBox.SelectedItem);
            }
            this.Hide();
        }

        private void ButtonPanel_Paint(object sender, PaintEventArgs e)
        {
            Rectangle bounds = new Rectangle(0, 0, this.buttonPanel.Size.Width, this.buttonPanel.Size.Height);
            // The panel's drawing is handed to SG.K with a rectangle covering the whole panel.
            SG.K(e.Graphics, bounds);
        }
    }
}
