/*
 * A popup form asks one of three question sets. The char set through EE picks which one before the
 * form is first shown: 'W' shows the UseTax group, 'M' shows the MetroSolar group with one
 * checkbox, and any other value shows that group with both checkboxes. OnLoadForm fills the
 * controls from JRM.IY, and the check handlers keep the controls consistent while the user edits.
 * OnSelectControl, raised by the bottom bar's Z event, passes the answers to the same object's HP
 * method and hides the form, so the instance survives for later showings.
 */
using A;
using System;

using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenleRex.TaxEngine;

namespace ZenleRex
{
using BLM = A.BLM;

    // -------------------------------
    // Class: MiscQuestionsPopup
    // -------------------------------

    public class AR : System.Windows.Forms.Form
    {

        // -----------------------
        // Member Variables
        // -----------------------

        private System.Windows.Forms.GroupBox MetroSolarGroup;
        private FR bottomBar;

        private System.Windows.Forms.CheckBox MetroSolarCheckBox;
        private System.Windows.Forms.Label MetroSolarLabel;

        private System.Windows.Forms.GroupBox UseTaxGroup;
        private System.Windows.Forms.Label UseTaxLabel;
        private System.Windows.Forms.CheckBox UseTaxCheckBox;
        private System.Windows.Forms.DateTimePicker UseTaxDatePicker;
        private System.Windows.Forms.Label UseTaxDateLabel;
        private System.Windows.Forms.Label SimpleLabel;
        private System.Windows.Forms.CheckBox MetroSolarEstimateBox;
        /// <summary>
        /// Starts hidden. It is shown only while UseTaxCheckBox is checked and HasTradeIns is true,
        /// and every change to its Checked state, including ones made in code, runs
        /// OnLeapYearChecked.
        /// </summary>
        private System.Windows.Forms.CheckBox DateAvoid;

        private System.ComponentModel.Container components;

        /// <summary>
        /// Read by OnLoadForm and OnSelectControl to pick a branch. It must be set through EE
        /// before the first Show, and the default '\0' falls into the final else branch of both.
        /// </summary>
        private char _questionType;

        // -----------------------
        // Constructor
        // -----------------------

        public AR()
        {
            InitializeComponent();
            ShowInTaskbar = false;
        }

        // -------------------------------
        // Method: Dispose
        // -------------------------------

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // ------------------------------------
        // Windows Generated Code
        // ------------------------------------

        private void InitializeComponent()
        {
            this.MetroSolarGroup = new System.Windows.Forms.GroupBox();
            this.SimpleLabel = new System.Windows.Forms.Label();
            this.MetroSolarEstimateBox = new System.Windows.Forms.CheckBox();
            this.MetroSolarLabel = new System.Windows.Forms.Label();
            this.MetroSolarCheckBox = new System.Windows.Forms.CheckBox();
            this.UseTaxGroup = new System.Windows.Forms.GroupBox();
            this.DateAvoid = new System.Windows.Forms.CheckBox();
            this.UseTaxLabel = new System.Windows.Forms.Label();
            this.UseTaxCheckBox = new System.Windows.Forms.CheckBox();
            this.UseTaxDatePicker = new System.Windows.Forms.DateTimePicker();
            this.UseTaxDateLabel = new System.Windows.Forms.Label();
            this.bottomBar = new FR();
            this.MetroSolarGroup.SuspendLayout();
            this.UseTaxGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // MetroSolarGroup
            // 
            this.MetroSolarGroup.Controls.Add(this.SimpleLabel);
            this.MetroSolarGroup.Controls.Add(this.MetroSolarEstimateBox);
            this.MetroSolarGroup.Controls.Add(this.MetroSolarLabel);
            this.MetroSolarGroup.Controls.Add(this.MetroSolarCheckBox);
            this.MetroSolarGroup.ForeColor = System.Drawing.SystemColors.WindowText;
            this.MetroSolarGroup.Location = new System.Drawing.Point(21, 12);
            this.MetroSolarGroup.Name = DO.M(616817);
            this.MetroSolarGroup.Size = new System.Drawing.Size(659, 118);
            this.MetroSolarGroup.TabIndex = 2;
            this.MetroSolarGroup.TabStop = false;
            // 
            // SimpleLabel
            // 
            this.SimpleLabel.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SimpleLabel.Location = new System.Drawing.Point(30, 63);
            this.SimpleLabel.Name = DO.M(616858);
            this.SimpleLabel.Size = new System.Drawing.Size(617, 48);
            this.SimpleLabel.TabIndex = 4;
            this.SimpleLabel.Text = DO.M(616887);
            // 
            // MetroSolarEstimateBox
            // 
            this.MetroSolarEstimateBox.AutoSize = true;
            this.MetroSolarEstimateBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.MetroSolarEstimateBox.Location = new System.Drawing.Point(6, 66);
            this.MetroSolarEstimateBox.Name = DO.M(617183);
            this.MetroSolarEstimateBox.Size = new System.Drawing.Size(29, 17);
            this.MetroSolarEstimateBox.TabIndex = 3;
            this.MetroSolarEstimateBox.Text = DO.M(62);
            this.MetroSolarEstimateBox.UseVisualStyleBackColor = false;
            // 
            // MetroSolarLabel
            // 
            this.MetroSolarLabel.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MetroSolarLabel.Location = new System.Drawing.Point(30, 19);
            this.MetroSolarLabel.Name = DO.M(617218);
            this.MetroSolarLabel.Size = new System.Drawing.Size(617, 48);
            this.MetroSolarLabel.TabIndex = 2;
            this.MetroSolarLabel.Text = DO.M(617243);
            // 
            // MetroSolarCheckBox
            // 
            this.MetroSolarCheckBox.AutoSize = true;
            this.MetroSolarCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.MetroSolarCheckBox.Location = new System.Drawing.Point(6, 20);
            this.MetroSolarCheckBox.Name = DO.M(617559);
            this.MetroSolarCheckBox.Size = new System.Drawing.Size(29, 17);
            this.MetroSolarCheckBox.TabIndex = 0;
            this.MetroSolarCheckBox.Text = DO.M(62);
            this.MetroSolarCheckBox.UseVisualStyleBackColor = false;
            // 
            // UseTaxGroup
            // 
            this.UseTaxGroup.Controls.Add(this.DateAvoid);
            this.UseTaxGroup.Controls.Add(this.UseTaxLabel);
            this.UseTaxGroup.Controls.Add(this.UseTaxCheckBox);
            this.UseTaxGroup.Controls.Add(this.UseTaxDatePicker);
            this.UseTaxGroup.Controls.Add(this.UseTaxDateLabel);
            this.UseTaxGroup.ForeColor = System.Drawing.SystemColors.WindowText;
            this.UseTaxGroup.Location = new System.Drawing.Point(15, 12);
            this.UseTaxGroup.Name = DO.M(617590);
            this.UseTaxGroup.Size = new System.Drawing.Size(659, 114);
            this.UseTaxGroup.TabIndex = 3;
            this.UseTaxGroup.TabStop = false;
            // 
            // DateAvoid
            // 
            this.DateAvoid.AutoSize = true;
            this.DateAvoid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.DateAvoid.Location = new System.Drawing.Point(15, 91);
            this.DateAvoid.Name = DO.M(617617);
            this.DateAvoid.Size = new System.Drawing.Size(212, 17);
            this.DateAvoid.TabIndex = 13;
            this.DateAvoid.Text = DO.M(617654);
            this.DateAvoid.UseVisualStyleBackColor = false;
            this.DateAvoid.Visible = false;
            this.DateAvoid.CheckedChanged += new System.EventHandler(this.OnLeapYearChecked);
            // 
            // UseTaxLabel
            // 
            this.UseTaxLabel.Font = new System.Drawing.Font(DO.M(404), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UseTaxLabel.Location = new System.Drawing.Point(36, 17);
            this.UseTaxLabel.Name = DO.M(617733);
            this.UseTaxLabel.Size = new System.Drawing.Size(587, 48);
            this.UseTaxLabel.TabIndex = 2;
            this.UseTaxLabel.Text = DO.M(617754);
            // 
            // UseTaxCheckBox
            // 
            this.UseTaxCheckBox.AutoSize = true;
            this.UseTaxCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.UseTaxCheckBox.Location = new System.Drawing.Point(15, 19);
            this.UseTaxCheckBox.Name = DO.M(618032);
            this.UseTaxCheckBox.Size = new System.Drawing.Size(29, 17);
            this.UseTaxCheckBox.TabIndex = 0;
            this.UseTaxCheckBox.Text = DO.M(62);
            this.UseTaxCheckBox.UseVisualStyleBackColor = false;
            this.UseTaxCheckBox.CheckedChanged += new System.EventHandler(this.UseTaxOptionChecked);
            // 
            // UseTaxDatePicker
            // 
            this.UseTaxDatePicker.CalendarForeColor = System.Drawing.Color.Black;
            this.UseTaxDatePicker.CalendarMonthBackground = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(135)))));
            this.UseTaxDatePicker.Enabled = false;
            this.UseTaxDatePicker.Font = new System.Drawing.Font(DO.M(2207), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UseTaxDatePicker.Location = new System.Drawing.Point(272, 60);
            this.UseTaxDatePicker.MaxDate = new System.DateTime(2015, 12, 31, 0, 0, 0, 0);
            this.UseTaxDatePicker.MinDate = new System.DateTime(2015, 1, 1, 0, 0, 0, 0);
            this.UseTaxDatePicker.Name = DO.M(351823);
            this.UseTaxDatePicker.Size = new System.Drawing.Size(244, 22);
            this.UseTaxDatePicker.TabIndex = 12;
            this.UseTaxDatePicker.Value = new System.DateTime(2015, 1, 1, 0, 0, 0, 0);
            // 
            // UseTaxDateLabel
            // 
            this.UseTaxDateLabel.Enabled = false;
            this.UseTaxDateLabel.Font = new System.Drawing.Font(DO.M(2207), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UseTaxDateLabel.Location = new System.Drawing.Point(15, 59);
            this.UseTaxDateLabel.Name = DO.M(351846);
            this.UseTaxDateLabel.Size = new System.Drawing.Size(235, 29);
            this.UseTaxDateLabel.TabIndex = 11;
            this.UseTaxDateLabel.Text = DO.M(618059);
            this.UseTaxDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bottomBar
            // 
            this.bottomBar.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.bottomBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bottomBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomBar.Location = new System.Drawing.Point(0, 136);
            this.bottomBar.Name = DO.M(3058);
            this.bottomBar.Size = new System.Drawing.Size(692, 46);
            this.bottomBar.TabIndex = 3;
            this.bottomBar.Z += new System.EventHandler(this.OnSelectControl);
            // 
            // MiscQuestionsPopup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(692, 182);
            this.Controls.Add(this.UseTaxGroup);
            this.Controls.Add(this.bottomBar);
            this.Controls.Add(this.MetroSolarGroup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = DO.M(618128);
            this.ShowInTaskbar = false;
            this.Text = DO.M(618167);
            this.Load += new System.EventHandler(this.OnLoadForm);
            this.MetroSolarGroup.ResumeLayout(false);
            this.MetroSolarGroup.PerformLayout();
            this.UseTaxGroup.ResumeLayout(false);
            this.UseTaxGroup.PerformLayout();
            this.ResumeLayout(false);

        } // End of InitializeComponent

        // ------------------------------
        // Private Property: HasTradeIns
        // ------------------------------

        private bool HasTradeIns
        {
            // Returns true at the first row of dl.MP.DependExp whose SE() is false and whose V is
            // above zero. An empty table, or one where no row passes, gives false. The table is
            // scanned again on every read.
            get
            {
                HRM dl = JRM.IY;

                foreach (DataRow row in dl.MP.DependExp.Rows)
                {
                    ZenleRex.TaxEngine.TaxDataRep.KME detail = row as ZenleRex.TaxEngine.TaxDataRep.KME;

                    if (detail.SE() == false && detail.V > 0.0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // ---------------------------------------------------
        // Event: UseTaxOptionChecked
        // ---------------------------------------------------

        private void UseTaxOptionChecked(Object sender, EventArgs e)
        {
            // Runs on every change of UseTaxCheckBox, including the assignment in OnLoadForm.
            // Unless the box is checked and trade-ins exist, DateAvoid is hidden and unchecked,
            // and unchecking it raises OnLeapYearChecked.
            UseTaxDatePicker.Enabled = UseTaxCheckBox.Checked;

            if (UseTaxCheckBox.Checked)
            {
                if (HasTradeIns == true)
                {
                    DateAvoid.Visible = true;
                    return;
                }
            }

            DateAvoid.Visible = false;
            DateAvoid.Checked = false;
        }

        // ---------------------------------------------------
        // Property: QuestionType
        // ---------------------------------------------------

        public char EE
        {
            get
            {
                return _questionType;
            }
            set
            {
                _questionType = value;
            } // End of Set
        }

        // ---------------------------------------------------
        // Event: OnLoadForm
        // ---------------------------------------------------

        private void OnLoadForm(object sender, EventArgs e)
        {
            HRM dl = JRM.IY;

            if (JRM.C == BLM.French)
            {
                Text = DO.M(618210);
            }

            if (_questionType == 'W')
            {
                MetroSolarGroup.Visible = false;
                UseTaxGroup.Visible = true;

                // Assigning Checked raises UseTaxOptionChecked only when the value changes, so the
                // picker and DateAvoid may already be adjusted before the code below runs.
                UseTaxCheckBox.Checked = dl.ZY(DO.M(17849), DO.M(369251));

                if (UseTaxCheckBox.Checked)
                {
                    // The value is read as year, month and day digits: characters 0-3 are the
                    // year, 4-5 the month and 6-7 the day. Any other length leaves the picker at
                    // its designer value and skips the DateAvoid setup.
                    string Sdate = dl.HA(DO.M(26), DO.M(374545)).ToString();

                    if (Sdate.Length == 8)
                    {

                        int month = Convert.ToInt32(Sdate.Substring(4, 2));
                        int day = Convert.ToInt32(Sdate.Substring(6, 2));
                        int year = Convert.ToInt32(Sdate.Substring(0, 4));

                        UseTaxDatePicker.Value = new DateTime(year, month, day);

                        // DateAvoid's checked state is loaded here from dl.ZY, replacing what
                        // UseTaxOptionChecked left it as.
                        if (HasTradeIns == true)
                        {
                            DateAvoid.Visible = true;
                            DateAvoid.Checked = dl.ZY(DO.M(230737), DO.M(618257));
                        }
                        else
                        {
                            DateAvoid.Visible = false;
                            DateAvoid.Checked = false;
                        }
                    }
                }

                if (JRM.C == BLM.French)
                {
                    UseTaxLabel.Text = DO.M(618270);
                }
                else
                {
                    UseTaxLabel.Text = DO.M(617754);
                }

                // Set again because no CheckedChanged fires when the loaded value equals the
                // checkbox's current state.
                UseTaxDatePicker.Enabled = UseTaxCheckBox.Checked;
            }
            else
            if (_questionType == 'M')
            {
                MetroSolarGroup.Visible = true;
                UseTaxGroup.Visible = false;
                SimpleLabel.Visible = false;
                MetroSolarEstimateBox.Visible = false;

                MetroSolarCheckBox.Checked = dl.ZY(DO.M(17849), DO.M(370633));

                if (JRM.C == BLM.French)
                {
                    MetroSolarLabel.Text = DO.M(618584);
                }
                else
                {
                    MetroSolarLabel.Text = DO.M(618920);
                }
            }
            else
            {
                MetroSolarGroup.Visible = true;
                UseTaxGroup.Visible = false;

                MetroSolarCheckBox.Checked = dl.ZY(DO.M(17849), DO.M(370648));
                MetroSolarEstimateBox.Checked = dl.ZY(DO.M(17849), DO.M(370663));

                if (JRM.C == BLM.French)
                {
                    MetroSolarLabel.Text = DO.M(619234);
                    SimpleLabel.Text = DO.M(619610) + HRM.A;
                }
                else
                {
                    MetroSolarLabel.Text = DO.M(617243);
                    SimpleLabel.Text = DO.M(619924) + HRM.A;
                }
            }
        } // End of OnLoad

        // ---------------------------------------
        // Event: OnSelectControl
        // ---------------------------------------

        private void OnSelectControl(Object sender, EventArgs e)
        {
            // Each branch passes DO.M(6381) for a checked box and DO.M(19347) otherwise. The
            // combined flag and Hide then run for every branch.
            HRM dl = JRM.IY;

            if (_questionType == 'W')
            {
                // Mode 'W' passes the unchecked string for the key pair that the default branch
                // takes from MetroSolarEstimateBox.
                dl.HP(DO.M(17849), DO.M(370663), DO.M(19347));
                dl.HP(DO.M(17849), DO.M(369251), (UseTaxCheckBox.Checked ? DO.M(6381) : DO.M(19347)));

                if (UseTaxCheckBox.Checked)
                {
                    // A date strictly after day 30 of month 6 in year HRM.M gives the checked
                    // string; that day itself gives the unchecked one.
                    dl.HP(DO.M(17849), DO.M(370618), (UseTaxDatePicker.Value > new DateTime(HRM.M, 6, 30) ? DO.M(6381) : DO.M(19347)));

                    bool isUsingTemporaryFix = dl.ZY(DO.M(17849), DO.M(370648));
                    dl.HP(DO.M(17849), DO.M(370648), (isUsingTemporaryFix ? DO.M(6381) : DO.M(19347)));

                    // Joins year, month and day digits in the order OnLoadForm parses, putting
                    // DO.M(2461) before a month or day below 10.
                    string date = Convert.ToString(UseTaxDatePicker.Value.Year) + (UseTaxDatePicker.Value.Month < 10 ? DO.M(2461) : "") + Convert.ToString(UseTaxDatePicker.Value.Month) + (UseTaxDatePicker.Value.Day < 10 ? DO.M(2461) : "") + Convert.ToString(UseTaxDatePicker.Value.Day);
                    dl.HP(DO.M(26), DO.M(374545), 0, date);
                }
                else
                {
                    dl.HP(DO.M(17849), DO.M(370618), DO.M(19347));
                    // The empty string fails OnLoadForm's length test, so the picker keeps its
                    // designer value on the next load.
                    dl.HP(DO.M(26), DO.M(374545), 0, "");
                }
            }
            else
            if (_questionType == 'M')
            {
                dl.HP(DO.M(17849), DO.M(370663), DO.M(19347));

                dl.HP(DO.M(17849), DO.M(370633), (MetroSolarCheckBox.Checked ? DO.M(6381) : DO.M(19347)));
            }
            else
            {
                dl.HP(DO.M(17849), DO.M(370648), (MetroSolarCheckBox.Checked ? DO.M(6381) : DO.M(19347)));
                dl.HP(DO.M(17849), DO.M(370663), (MetroSolarEstimateBox.Checked ? DO.M(6381) : DO.M(19347)));
            }

            // In 'W' mode MetroSolarCheckBox is never loaded, and in the other modes
            // UseTaxCheckBox is never loaded. Each one keeps its last state, which is false on a
            // first showing.
            dl.HP(DO.M(17849), DO.M(28589), (UseTaxCheckBox.Checked || MetroSolarCheckBox.Checked ? DO.M(6381) : DO.M(19347)));

            // The form stays alive after Hide, but Load fires only on the first Show, so a later
            // Show does not rerun OnLoadForm.
            Hide();
        } // End of OnSelectControl

        // ----------------------------------------------------
        // Event: OnLeapYearChecked
        // ----------------------------------------------------

        private void OnLeapYearChecked(Object sender, EventArgs e)
        {
            HRM dl = JRM.IY;
            // The value goes to dl.HP at once on every change, separately from OnSelectControl.
            dl.HP(DO.M(230737), DO.M(618257), (DateAvoid.Checked ? DO.M(6381) : DO.M(19347)));
        } // End of OnLeapYearChecked
    } // End of Class MiscQuestionsPopup

} // End of Namespace
