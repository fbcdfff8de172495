/*
 * Handlers of the main wizard form that load and save spouse details, check the spouse SIN, import
 * a return file, build the provincial and identification tab pages, and manage the load, residency
 * and cost options. The spouse page's opening handler copies values from doc into the controls.
 * validate_SpouseInfo then sets the Next button, and the closing handler writes the controls back
 * to doc. When the certification box is checked, the closing handler also gets or creates a linked
 * spouse return, fills it, and calls copy_SpouseInfo. Several page handlers use a boolean flag
 * that is set on enter and cleared on leave, so their setup runs once per visit. The leave
 * handlers return early while m_bIsClosing is true, so nothing is written back. Page Tags are set
 * to StringTable entry 16794 or 297 from the same status and certification tests in each place.
 */
#region Using  directives

using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Drawing.Drawing2D;
using System.Collections.Specialized;

using System.Windows.Forms;
using Magic.Data;
using Microsoft.Win32;

using TaxSys = TaxSystem;
using TaxSystem;
using FormsManager;
using Crownwood.Magic.Controls;
using System.Collections.Generic;
using DLM = A.DLM;
using GLM = A.GLM;
using HRM = A.HRM;
using JRM = A.JRM;
using TaxReturn = A.HRM;
using MessageType = A.RBY;
using MessageCode = A.DBY;

#endregion

namespace AnnualReturns
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Event handler for the spouse information page's enter event.
        /// </summary>
        /// 
        private void Finish_CWDropDownOpening(object sender, EventArgs e)
        {
			// Guard against running twice: the controls are filled only once until
			// Finish_CWDropDownClosing clears this flag, so a repeated open does not overwrite
			// what the user has typed.
			if(m_bIsInitializeVersionChecked)
			{
				return;
			}

			// The flag is set before any control is changed, so if this handler is raised again
			// while it runs, the second call returns at the check above.
			m_bIsInitializeVersionChecked = true;

            this.RTP_Panel.Visible = false;

            // clear the text box.

			this.hsTxBox.Text = this.partTxBox.Text = this.templateTxBox.Text = "" ;

            // Only a one-character value counts as a chosen status. Any other length leaves the
            // combo unselected in the else branch below.
            string var = this.doc.HA(StringTable.Get(26), StringTable.Get(28562)).ToString();

            if( var.Length == 1 )
            {
                // The stored status is one-based and the combo index is zero-based, so "3" becomes
                // index 2. A non-digit character makes Convert.ToInt32 throw.
                int tmpI = System.Convert.ToInt32(var) -1;

                // Indexes 0 and 1 are the two statuses that take spouse details. Any other status
                // also takes them when doc.ZY returns true for these entries. Otherwise the spouse
                // page is tagged 16794, the certification box is disabled and unchecked, and
                // m_bCoupleReturn is cleared.
                if ( tmpI != 0 && tmpI != 1 && !this.doc.ZY(StringTable.Get(17849), StringTable.Get(369251)))
                {
                    ((Control)this.spouseInfo_Page).Tag = StringTable.Get(16794);
                    this.cert_CheckBox.Enabled = false;
                    this.cert_CheckBox.Checked = false;
                    m_bCoupleReturn = false;
                }
                else
                {
                    // The certification box can be used only while the form's Certified property
                    // is true.
                    if( this.Certified )
                        this.cert_CheckBox.Enabled = true;
                    else
                        this.cert_CheckBox.Enabled = false;

                    var = this.doc.HA(StringTable.Get(26), StringTable.Get(19303)).ToString();

                    // A "1" brings back the certified state: the box is checked and RTP_Panel is
                    // shown. When doc.BY is not -1, the two picture box colours are restored.
                    if( var.Equals("1"))
                    {
                        this.cert_CheckBox.Checked = true;
                        this.RTP_Panel.Visible = true;
                        int pDocIndex = this.doc.BY;
                        if(pDocIndex != -1)
                        {
                            // The colour from the return at pDocIndex goes to pictureBox1, and the
                            // colour from this.doc goes to pictureBox2. This is the same pairing
                            // the closing handler uses when it saves them. A zero value is
                            // skipped, so the default BackColor stays.
                            int nFormBgColor = JRM.DY(pDocIndex).NA(StringTable.Get(26), StringTable.Get(39266));
                            if(nFormBgColor != 0)
                            {
                                this.pictureBox1.BackColor = Color.FromArgb(nFormBgColor);
                            }

                            nFormBgColor = doc.NA(StringTable.Get(26), StringTable.Get(39266));
                            if(nFormBgColor != 0)
                            {
                                this.pictureBox2.BackColor = Color.FromArgb(nFormBgColor);
                            }
                        }
                    }
                    else if( var.Equals("0") || (!this.Certified && !this.doc.TY))
                    {
                        // The box is cleared for "0", or when neither Certified nor doc.TY is
                        // true. Any other value leaves the checkbox as it is.
                        this.cert_CheckBox.Checked = false;
                    }

                    // The spouse page Tag follows the checkbox: 16794 when checked, 297 when not.
                    // The closing handler uses the same two entries.
                    if( this.cert_CheckBox.Checked )
                        ((Control)this.spouseInfo_Page).Tag = StringTable.Get(16794);
                    else
                        ((Control)this.spouseInfo_Page).Tag = StringTable.Get(297);
                }

                // m_bHandleStatusChange is false only during this assignment. Anything that checks
                // it during the SelectedIndexChanged raised here sees the change as made by code,
                // not by the user.
                m_bHandleStatusChange = false;
                this.maritalStatus_ComboBox.SelectedIndex = tmpI;
                m_bHandleStatusChange = true;
                this.ok_Finish.Enabled = true;
            }
            else
            {
                // With no valid status, nothing is selected and ok_Finish is disabled.
                // validate_SpouseInfo, called at the end, then returns at once because the index
                // is -1.
                this.maritalStatus_ComboBox.SelectedIndex = -1;
                this.datepicker_DateTimePicker.Enabled = false;
                this.ok_Finish.Enabled = false;
            }

            var = this.doc.HA(StringTable.Get(26), StringTable.Get(369266)).ToString();
            // The spouse flag is checked only when the value equals StringTable entry 369363. An
            // empty value leaves it unchecked.
            this.spouseFlag_CheckBox.Checked = var.Length != 0 && var.Equals(StringTable.Get(369363));

            var = this.doc.HA(StringTable.Get(219366), StringTable.Get(374530)).ToString();
            this.simpli_Radio.Checked = var.Length != 0 && var.Equals("1");

            this.firstName_TextBox.Text = this.doc.HA(StringTable.Get(26), StringTable.Get(30309)).ToString();
            this.lastName_TextBox.Text = this.doc.HA(StringTable.Get(26), StringTable.Get(37415)).ToString();

            // An 8-character SIN value is prefixed with StringTable entry 2461, so it can reach
            // the 9 characters the split below needs.
            string sin = this.doc.HA(StringTable.Get(26), StringTable.Get(19328)).ToString();
            if (sin.Length == 8)
                sin = StringTable.Get(2461) + sin;

            // A 9-character SIN is split into three groups of three, e.g. "123456789" gives "123",
            // "456" and "789". Any other length leaves the boxes empty from the clear above.
            if (sin.Length == 9)
            {
                this.hsTxBox.Text = sin.Substring(0, 3);
                this.partTxBox.Text = sin.Substring(3, 3);
                this.templateTxBox.Text = sin.Substring(6, 3);
            }

            string birthDate = this.doc.HA(StringTable.Get(26), StringTable.Get(369046)).ToString();
            // The birth date is read as yyyyMMdd. For example, "19800315" gives year "1980", month
            // index 2 and day index 14. A non-digit month or day makes Convert.ToInt32 throw.
            if (birthDate.Length == 8)
            {
                this.birthYear_TextBox.Text = birthDate.Substring(0, 4);
                this.birthMonth_ComboBox.SelectedIndex = System.Convert.ToInt32(birthDate.Substring(4, 2)) - 1;
                this.birthDay_ComboBox.SelectedIndex = System.Convert.ToInt32(birthDate.Substring(6, 2)) - 1;
            }

            // Next is disabled first, and validate_SpouseInfo turns it back on only when the
            // entered data passes its checks.
            TypeOfReturn_WI.EnableNextButton = WizardControl.Status.No;
            validate_SpouseInfo();
        }

        /// <summary>
        /// Validates the spouse information and enables the Next button when it is complete.
        /// </summary>
        private void validate_SpouseInfo()
        {
            // With no status chosen, this returns and leaves Next as the caller set it.
            if (maritalStatus_ComboBox.SelectedIndex == -1)
                return;

            this.ok_Finish.Enabled = true;

            // Statuses other than the first two need no spouse data, unless doc.ZY returns true,
            // so Next is enabled at once.
            if (maritalStatus_ComboBox.SelectedIndex != 0 && maritalStatus_ComboBox.SelectedIndex != 1 &&
                !this.doc.ZY(StringTable.Get(17849), StringTable.Get(369251)))
            {
                TypeOfReturn_WI.EnableNextButton = WizardControl.Status.Yes;
                return;
            }

            int sin;
            bool invalid;

            // Without certification, the SIN is optional. It is checked only once all three boxes
            // hold three digits, and a partly filled SIN still lets the user go on at 195.
            if (!this.cert_CheckBox.Checked)
            {
                if (this.hsTxBox.Text.Length == 3 && this.partTxBox.Text.Length == 3 && this.templateTxBox.Text.Length == 3)
                {
                    // Nine digits at most, so the value fits in an int, e.g. "046454286" becomes
                    // 46454286.
                    sin = System.Convert.ToInt32(this.hsTxBox.Text + this.partTxBox.Text + this.templateTxBox.Text);
                    invalid = false;
                    // A SIN of zero, one that fails SinValidator.IsValid, or one equal to doc.GE
                    // is rejected.
                    if (sin == 0 || !SinValidator.IsValid(sin))
                    {
                        this.doc.VS(MessageType.Error, MessageCode.InvalidSin);
                        invalid = true;
                    }
                    else if (sin == this.doc.GE)
                    {
                        this.doc.VS(MessageType.Error, MessageCode.SinSameAsTaxpayer);
                        invalid = true;
                    }

                    if (invalid)
                    {
                        // An invalid SIN clears all three boxes and puts focus back on the first
                        // one, so the user types it again from the start.
                        this.hsTxBox.Text = this.partTxBox.Text = this.templateTxBox.Text = "";
                        this.hsTxBox.Focus();
                        return;
                    }
                }

                TypeOfReturn_WI.EnableNextButton = WizardControl.Status.Yes;
                // The spouse name, SIN and birth date panels are hidden when the return is not
                // certified.
                spouseName_Panel.Visible = spouseSin_Panel.Visible = spouseBirthDate_Panel.Visible = false;
                return;
            }

            // With certification, the panels are shown and every field is required. If any field
            // is missing, Next stays as it was last set.
            spouseName_Panel.Visible = spouseSin_Panel.Visible = spouseBirthDate_Panel.Visible = true;

            if (this.firstName_TextBox.Text.Length != 0 && this.lastName_TextBox.Text.Length != 0 &&
                this.hsTxBox.Text.Length == 3 && this.partTxBox.Text.Length == 3 && this.templateTxBox.Text.Length == 3 &&
                this.birthYear_TextBox.Text.Length == 4 &&
                this.birthMonth_ComboBox.SelectedIndex != -1 && this.birthDay_ComboBox.SelectedIndex != -1)
            {
                // The saved SIN is kept so that JRM.OY is consulted only for a SIN that differs
                // from it; re-entering the same SIN is not reported as already used. This check is
                // not chained to the ones above, so one SIN can produce two error reports.
                int savedSin = System.Convert.ToInt32(this.doc.HA(StringTable.Get(26), StringTable.Get(19328)));
                sin = System.Convert.ToInt32(this.hsTxBox.Text + this.partTxBox.Text + this.templateTxBox.Text);
                invalid = false;
                if (sin == 0 || !SinValidator.IsValid(sin))
                {
                    this.doc.VS(MessageType.Error, MessageCode.InvalidSin);
                    invalid = true;
                }
                else if (sin == this.doc.GE)
                {
                    this.doc.VS(MessageType.Error, MessageCode.SinSameAsTaxpayer);
                    invalid = true;
                }

                if (savedSin != sin && JRM.OY(sin) != -1)
                {
                    this.doc.VS(MessageType.Error, MessageCode.SinAlreadyUsed);
                    invalid = true;
                }

                if (invalid)
                {
                    // Unlike the non-certified path, a rejected SIN here also sets Next to No
                    // before the boxes are cleared.
                    TypeOfReturn_WI.EnableNextButton = WizardControl.Status.No;
                    this.hsTxBox.Text = this.partTxBox.Text = this.templateTxBox.Text = "";
                    this.hsTxBox.Focus();
                    return;
                }

                TypeOfReturn_WI.EnableNextButton = WizardControl.Status.Yes;
            }
        }

        /// <summary>
        /// Event handler for the SIN text boxes' key press event.
        /// Allows digits only and moves the focus on when a box is full.
        /// </summary>
        private void sin_TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits and control characters such as Backspace go through. Any other key is marked
            // Handled, so it is discarded.
            if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }

            // KeyPress is raised before the character is added to the box. A length of 2 therefore
            // means this key fills the third place, and focus moves on to the next box.
            if (sender.Equals(this.hsTxBox))
            {
                if (this.hsTxBox.Text.Length == 2)
                    this.partTxBox.Focus();
            }
            else if (sender.Equals(this.partTxBox))
            {
                if (this.partTxBox.Text.Length == 2)
                    this.templateTxBox.Focus();
            }
            else if (sender.Equals(this.templateTxBox))
            {
                if (this.templateTxBox.Text.Length == 2)
                    this.birthYear_TextBox.Focus();
            }

            // This check sees the text as it was before the key. The TextChanged handler checks
            // again once all three boxes hold three characters.
            validate_SpouseInfo();
        }

        /// <summary>
        /// Event handler for the SIN text boxes' text changed event.
        /// </summary>
        private void sin_TextBox_TextChanged(object sender, EventArgs e)
        {
            // Validation is run only when all three groups are full, so each keystroke in a
            // half-typed SIN raises no error.
            if (this.hsTxBox.Text.Length == 3 && this.partTxBox.Text.Length == 3 && this.templateTxBox.Text.Length == 3)
            {
                validate_SpouseInfo();
            }
        }

        /// <summary>
        /// Copies the taxpayer's details into the spouse's return.
        /// </summary>
        private void copy_SpouseInfo(TaxReturn spouseReturn)
        {
            // formKey is used as the form key for both returns throughout.
            string formKey = StringTable.Get(26);

            // The keys are crossed: this.doc's 43, 65, 19147 and 368933 go into the spouse
            // return's 30309, 37415, 19328 and 369046. These are the keys the closing handler
            // fills in the other direction at 449 to 454.
            spouseReturn.HP(formKey, StringTable.Get(30309), 0, this.doc.HA(formKey, StringTable.Get(43)));
            spouseReturn.HP(formKey, StringTable.Get(37415), 0, this.doc.HA(formKey, StringTable.Get(65)));
            spouseReturn.HP(formKey, StringTable.Get(19328), 0, this.doc.HA(formKey, StringTable.Get(19147)));
            spouseReturn.HP(formKey, StringTable.Get(369046), 0, this.doc.HA(formKey, StringTable.Get(368933)));

            // The remaining fields are copied only while Certified is true. A linked return, where
            // Certified has been cleared, gets only the four fields above.
            if (!this.Certified)
                return;

            spouseReturn.HP(formKey, StringTable.Get(19303), 0, "0");
            spouseReturn.HP(formKey, StringTable.Get(19303), 0, "1");
            spouseReturn.HP(formKey, StringTable.Get(369223), 0, "");

            // Each of these ten StringTable ids is copied under the same key from this.doc to the
            // spouse return.
            int[] sharedFields = { 369076, 369091, 369112, 369144, 369149, 369133, 17230, 17244, 16910, 219433 };
            foreach (int field in sharedFields)
            {
                spouseReturn.HP(formKey, StringTable.Get(field), 0, this.doc.HA(formKey, StringTable.Get(field)));
            }

            // The province is always copied. When it equals entry 25935, provincial forms are
            // enabled on the spouse return, the same entry the closing handler tests before
            // creating m_provincialReturn.
            string province = this.doc.HA(formKey, StringTable.Get(25516));
            spouseReturn.HP(formKey, StringTable.Get(25516), 0, province);
            if (province.Equals(StringTable.Get(25935)))
                spouseReturn.EnableProvincialForms();

            spouseReturn.HP(formKey, StringTable.Get(369173), 0, this.doc.HA(formKey, StringTable.Get(369173)));

            // When the status date holds 8 characters, it goes in under 374564 and the spouse
            // status is set to the int 1, and the method returns there. Otherwise the status is
            // copied as is and 374564 is cleared.
            string statusDate = this.doc.HA(formKey, StringTable.Get(374545));
            if (statusDate.Length == 8)
            {
                spouseReturn.HP(formKey, StringTable.Get(374564), 0, statusDate);
                spouseReturn.HP(formKey, StringTable.Get(28562), 0, 1);
                return;
            }

            spouseReturn.HP(formKey, StringTable.Get(28562), 0, this.doc.HA(formKey, StringTable.Get(28562)));
            spouseReturn.HP(formKey, StringTable.Get(374564), 0, "");
        }

        /// <summary>
        /// Event handler for the spouse information page's leave event.
        /// </summary>
        private void Finish_CWDropDownClosing(object sender, EventArgs e)
        {
            // Clearing this flag lets the next open reload the controls from doc.
            m_bIsInitializeVersionChecked = false;
            // While the form is closing, nothing is written back.
            if (m_bIsClosing)
                return;

            // The page Tags are set by three cases. A status without spouse data hides the spouse
            // pages. A certified spouse shows the coupled pages. An uncertified spouse shows the
            // spouse info and income pages.
            if (maritalStatus_ComboBox.SelectedIndex != 0 && maritalStatus_ComboBox.SelectedIndex != 1 &&
                !this.doc.ZY(StringTable.Get(17849), StringTable.Get(369251)))
            {
                ((Control)this.spouseInfo_Page).Tag = StringTable.Get(16794);
                ((Control)this.coupledSpouse_Page).Tag = StringTable.Get(16794);
                ((Control)this.coupledSpouseFile_Page).Tag = StringTable.Get(16794);
            }
            else if (this.cert_CheckBox.Checked)
            {
                ((Control)this.spouseInfo_Page).Tag = StringTable.Get(16794);
                ((Control)this.spouseIncome_Page).Tag = StringTable.Get(16794);
                ((Control)this.coupledSpouse_Page).Tag = StringTable.Get(297);
                // The coupled spouse file page is tagged 297 only before linking while Certified
                // is true. After coupledSpouseFile_Page_Leave sets m_bSpouseLinked and clears
                // Certified, the page gets 16794 and Back is enabled.
                if (!m_bSpouseLinked && this.Certified)
                {
                    ((Control)this.coupledSpouseFile_Page).Tag = StringTable.Get(297);
                }
                else
                {
                    ((Control)this.coupledSpouseFile_Page).Tag = StringTable.Get(16794);
                    TypeOfReturn_WI.EnableBackButton = WizardControl.Status.Yes;
                }
            }
            else
            {
                ((Control)this.spouseInfo_Page).Tag = StringTable.Get(297);
                ((Control)this.spouseIncome_Page).Tag = StringTable.Get(297);
                ((Control)this.coupledSpouseFile_Page).Tag = StringTable.Get(16794);
                ((Control)this.coupledSpouse_Page).Tag = StringTable.Get(16794);
            }

            // The combo index plus one is written back, the reverse of the opening handler's minus
            // one. Index 1 becomes "2". It is written only when it changed, and then
            // m_bDataChanged is set.
            if (maritalStatus_ComboBox.SelectedIndex != -1)
            {
                string oldStatus = this.doc.HA(StringTable.Get(26), StringTable.Get(28562)).ToString();
                string newStatus = System.Convert.ToString(maritalStatus_ComboBox.SelectedIndex + 1);
                if (!newStatus.Equals(oldStatus))
                {
                    this.doc.HP(StringTable.Get(26), StringTable.Get(28562), 0, newStatus);
                    m_bDataChanged = true;
                }
            }

            // For a status without spouse data, when both doc.ZY checks are false, the spouse
            // fields are reset to empty or zero, doc.TY is cleared, and the method returns before
            // anything else is saved.
            if (maritalStatus_ComboBox.SelectedIndex != 0 && maritalStatus_ComboBox.SelectedIndex != 1 &&
                !this.doc.ZY(StringTable.Get(17849), StringTable.Get(369251)) &&
                !this.doc.ZY(StringTable.Get(17849), StringTable.Get(28589)))
            {
                this.doc.HP(StringTable.Get(26), StringTable.Get(369266), 0, StringTable.Get(369303));
                this.doc.HP(StringTable.Get(26), StringTable.Get(19196), 0, 0d);
                this.doc.HP(StringTable.Get(26), StringTable.Get(30309), 0, "");
                this.doc.HP(StringTable.Get(26), StringTable.Get(37415), 0, "");
                this.doc.HP(StringTable.Get(26), StringTable.Get(19328), 0, 0);
                this.doc.HP(StringTable.Get(26), StringTable.Get(369046), 0, "");
                this.doc.HP(StringTable.Get(219366), StringTable.Get(374530), 0, "");
                this.doc.TY = false;
                return;
            }

            // An invalid name is reported through doc.IS, but it is still written on the next
            // line, so the report does not stop the save.
            if (this.firstName_TextBox.Text.Length != 0 && !this.IsValidName(this.firstName_TextBox.Text))
            {
                this.doc.IS(MessageType.Error, MessageCode.InvalidName, this.firstName_TextBox.Text);
            }
            this.doc.HP(StringTable.Get(26), StringTable.Get(30309), 0, this.firstName_TextBox.Text);

            if (this.lastName_TextBox.Text.Length != 0 && !this.IsValidName(this.lastName_TextBox.Text))
            {
                this.doc.IS(MessageType.Error, MessageCode.InvalidName, this.lastName_TextBox.Text);
            }
            this.doc.HP(StringTable.Get(26), StringTable.Get(37415), 0, this.lastName_TextBox.Text);

            // birthDate stays empty when any part is missing. That empty string is then what the
            // certified path writes to the spouse return at 454.
            string birthDate = "";
            if (this.birthYear_TextBox.Text.Length == 4 &&
                this.birthMonth_ComboBox.SelectedIndex != -1 && this.birthDay_ComboBox.SelectedIndex != -1)
            {
                // Indexes below 9 are one-digit numbers, so they get the entry 2461 prefix. For
                // example, year "1980", month index 2 and day index 14 give "1980" + prefix + "3"
                // + "15".
                birthDate = this.birthYear_TextBox.Text
                    + (this.birthMonth_ComboBox.SelectedIndex < 9 ? StringTable.Get(2461) : "")
                    + System.Convert.ToString(this.birthMonth_ComboBox.SelectedIndex + 1)
                    + (this.birthDay_ComboBox.SelectedIndex < 9 ? StringTable.Get(2461) : "")
                    + System.Convert.ToString(this.birthDay_ComboBox.SelectedIndex + 1);

                // Only a changed birth date is written. It sets m_bDataChanged and passes two
                // StringTable ids to doc.DP.
                if (!birthDate.Equals(this.doc.HA(StringTable.Get(26), StringTable.Get(369046)).ToString()))
                {
                    m_bDataChanged = true;
                    this.doc.HP(StringTable.Get(26), StringTable.Get(369046), 0, birthDate);
                    this.doc.DP(StringTable.Get(374587));
                    this.doc.DP(StringTable.Get(374594));
                }
            }

            // Any non-empty SIN box enters this branch. All three empty stores 0 at 473.
            if (this.hsTxBox.Text.Length != 0 || this.partTxBox.Text.Length != 0 || this.templateTxBox.Text.Length != 0)
            {
                string sinText = this.hsTxBox.Text + this.partTxBox.Text + this.templateTxBox.Text;
                // The text is parsed before its length is checked, so a partial "12345" still
                // parses. Only 9-character text is stored, and a shorter one reports InvalidSin
                // and puts focus on the first box.
                int sin = System.Convert.ToInt32(sinText);

                if (sinText.Length == 9)
                    this.doc.HP(StringTable.Get(26), StringTable.Get(19328), 0, sin);

                if (sinText.Length != 9)
                {
                    this.doc.VS(MessageType.Error, MessageCode.InvalidSin);
                    this.hsTxBox.Focus();
                }
                else if (this.cert_CheckBox.Checked)
                {
                    // The existing doc.BY index is reused. A new electronic document is added only
                    // when the spouse is not linked and doc.BY is -1.
                    int docIndex = this.doc.BY;
                    if (!m_bSpouseLinked && docIndex == -1)
                        docIndex = this.doc.AddElecDocument();
                    else
                        docIndex = this.doc.BY;

                    this.doc.HP(StringTable.Get(26), StringTable.Get(19303), 0, "1");
                    // pictureBox2's colour goes to this.doc and pictureBox1's colour to the return
                    // at docIndex, the pairing the opening handler reads back.
                    this.doc.HP(StringTable.Get(26), StringTable.Get(39266), 0, this.pictureBox2.BackColor.ToArgb());

                    // The spouse return gets the SIN under 19147 and in GE. Its names and birth
                    // date are then written through the doc.HP overload that takes docIndex.
                    TaxReturn spouseReturn = JRM.DY(docIndex);
                    spouseReturn.HP(StringTable.Get(26), StringTable.Get(19147), 0, sin);
                    spouseReturn.GE = sin;

                    this.doc.HP(docIndex, StringTable.Get(26), StringTable.Get(43), 0, this.firstName_TextBox.Text);
                    this.doc.HP(docIndex, StringTable.Get(26), StringTable.Get(65), 0, this.lastName_TextBox.Text);
                    this.doc.HP(docIndex, StringTable.Get(26), StringTable.Get(368933), 0, birthDate);
                    this.doc.HP(docIndex, StringTable.Get(26), StringTable.Get(39266), 0, this.pictureBox1.BackColor.ToArgb());

                    // copy_SpouseInfo then fills the spouse return with this.doc's own taxpayer
                    // values, under the crossed keys.
                    copy_SpouseInfo(spouseReturn);

                    // m_provincialReturn is created at most once, and only when Certified is true
                    // and the selected province equals entry 25935.
                    if (this.Certified && m_provincialReturn == null &&
                        province_ComboBox.SelectedItem.Equals(StringTable.Get(25935)))
                    {
                        m_provincialReturn = new ProvincialReturn(spouseReturn);
                    }
                }
                else
                {
                    // Not certified: doc.TY is cleared and "0" is stored, which the opening
                    // handler reads to leave the box unchecked.
                    this.doc.TY = false;
                    this.doc.HP(StringTable.Get(26), StringTable.Get(19303), 0, "0");
                }
            }
            else
            {
                this.doc.HP(StringTable.Get(26), StringTable.Get(19328), 0, 0);
            }

            // The radio's state is stored as "1" or "0" under the key the opening handler reads
            // for simpli_Radio.
            string option = this.simpli_Radio.Checked ? "1" : "0";
            this.doc.HP(StringTable.Get(219366), StringTable.Get(374530), 0, option);
            this.doc.DP(StringTable.Get(17849));
        }

        /// <summary>
        /// Event handler for the coupled spouse page's enter event.
        /// </summary>
        private void coupledSpouse_Page_Enter(object sender, EventArgs e)
        {
            // The flag limits this to once per visit: Next is disabled on entry and turned back on
            // by the leave handler when Certified is true.
            if (this.m_bCoupledPageProcessed)
                return;

            this.m_bCoupledPageProcessed = true;
            TypeOfReturn_WI.EnableNextButton = WizardControl.Status.No;
        }

        /// <summary>
        /// Event handler for the coupled spouse page's leave event.
        /// </summary>
        private void coupledSpouse_Page_Leave(object sender, EventArgs e)
        {
            // The flag is cleared first, so the next entry disables Next again even when closing
            // skips the rest.
            this.m_bCoupledPageProcessed = false;
            if (m_bIsClosing)
                return;

            if (this.Certified)
            {
                TypeOfReturn_WI.EnableNextButton = WizardControl.Status.Yes;
                this.doc.UpdateLinkedReturns();
            }
        }

        /// <summary>
        /// Event handler for the coupled spouse file page's enter event.
        /// </summary>
        private void coupledSpouseFile_Page_Enter(object sender, EventArgs e)
        {
            // Back and Finish are disabled once per visit while the spouse file is being linked.
            if (m_bLinkPageProcessed)
                return;

            m_bLinkPageProcessed = true;
            TypeOfReturn_WI.EnableBackButton = WizardControl.Status.No;
            TypeOfReturn_WI.EnableFinishButton = WizardControl.Status.No;
        }

        /// <summary>
        /// Event handler for the coupled spouse file page's leave event.
        /// </summary>
        private void coupledSpouseFile_Page_Leave(object sender, EventArgs e)
        {
            // After a certified link, the spouse name is shown from doc's 43 and 65,
            // m_bSpouseLinked is set, and Certified is cleared. The status and province combos are
            // locked. With Certified cleared, the closing handler tags this page 16794, and
            // copy_SpouseInfo copies only the four basic fields.
            m_bLinkPageProcessed = false;
            if (m_bIsClosing)
                return;

            if (this.Certified)
            {
                this.doc.UpdateLinkedReturns();
                this.SetSpouseName(this.doc.HA(StringTable.Get(26), StringTable.Get(43)),
                                   this.doc.HA(StringTable.Get(26), StringTable.Get(65)));
                m_bSpouseLinked = true;
                this.Certified = false;
                maritalStatus_ComboBox.Enabled = false;
                province_ComboBox.Enabled = false;
            }
        }

        /// <summary>
        /// Event handler for changes of the spouse information fields.
        /// </summary>
        private void spouseInfo_Changed(object sender, EventArgs e)
        {
            validate_SpouseInfo();
        }

		/// <summary>
		/// This method displays the file open dialog box and imports the taxdata into
		/// the data model.
		/// </summary>
		/// 
        public bool import_Data_FromFile()
        {
            // The first recent-file entry, when there is one, sets the dialog's starting folder
            // and file name. The part after the first StringTable entry 20287 is split at its last
            // directory separator.
            List<string> tmpRecentFiles = JRM.KY;

            if (tmpRecentFiles.Count != 0)
            {
                String tmpFilename = tmpRecentFiles[0];

                tmpFilename.Substring(0, tmpFilename.IndexOf(StringTable.Get(20287)));
                String pathFilename_and_FileExt = tmpFilename.Substring(tmpFilename.IndexOf(StringTable.Get(20287)) + 1);

                this.openFileDiag.InitialDirectory = pathFilename_and_FileExt.Substring(0, pathFilename_and_FileExt.LastIndexOf(Path.DirectorySeparatorChar));
                this.openFileDiag.FileName = pathFilename_and_FileExt.Substring(pathFilename_and_FileExt.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            }

            // The data filter depends on DOShared.EMTAX. Both filters also offer .TXF and .EF
            // files.
            if (DOShared.EMTAX)
                this.openFileDiag.Filter = "Data (*.EMTX; *.EMTXZ;)|*.EMTX; *.EMTXZ;" + "|Taxform Data (*.TXF;)|*.TXF;" + "|IRIS Data (*.EF;)|*.EF;";
            else
                this.openFileDiag.Filter = "Data (*.TXP;)|*.TXP;" + "|Taxform Data (*.TXF;)|*.TXF;" + "|IRIS Data (*.EF;)|*.EF;";
            
			// On Cancel, the dialog is disposed and false is returned without importing.
			DialogResult result = this.openFileDiag.ShowDialog(this);
            if (result != DialogResult.OK)
            {
                this.openFileDiag.Dispose();
                return false;
            }

            try
            {
                // A missing file is reported through doc.IS with its path, and the import stops.
                string s = this.openFileDiag.FileName;
                if (!File.Exists(s))
                {
                    this.doc.IS(MessageType.Error, MessageCode.FileNotFound, s);            // file not found
                    this.openFileDiag.Dispose();
                    return false;
                }
                // The last four characters of the name, in upper case, pick out .TXF files. A .TXF
                // whose first line starts with "<TransExtr>" is refused. An empty file makes
                // ReadLine return null, so StartsWith throws and the outer catch reports
                // ImportFailed.
                string strFileExt = s.Substring(s.Length - 4).ToUpper();
                if (strFileExt.Equals(".TXF"))
                {
                    // check if file is Transcript File
                    StreamReader readFromFile = File.OpenText(s);
                    if (readFromFile.ReadLine().StartsWith("<TransExtr>"))
                    {
                        this.doc.VS(MessageType.Error, MessageCode.TranscriptNotSupported);  // Error: Unable to process EFile Transition file (*.TXF)
                        this.openFileDiag.Dispose();
                        return false;
                    }
                }
				 
                // The first try uses an empty password. A password prompt appears only if that try
                // fails.
                string sPassword = "";
                try
                {
                    this.Cursor = Cursors.WaitCursor;

                    doc.DM((DLM)new GLM(this.openFileDiag.FileName, sPassword));
                    
                    this.Cursor = Cursors.Default;
                }
                catch (Exception excep1)
                {
                    this.Cursor = Cursors.Default;
                    // Only an exception whose Message is exactly "Invalid Password" leads to the
                    // prompt. Any other exception goes on to the outer catch.
                    if (!excep1.Message.Equals("Invalid Password"))
                        throw (excep1);

                    string oldPassword = "";
                    // The user gets up to three prompts. oldPassword carries the text passed to
                    // the next dialog's PWD: empty at first, then a message that depends on
                    // ReturnManager.ActivePerson. Cancel rethrows the first error.
                    for (int i = 0; i < 3; i++)
                    {
                        try
                        {
                            Import_Password passwdObj = new Import_Password();
                            passwdObj.PWD = oldPassword;
                            if (passwdObj.ShowDialog(this) == DialogResult.Cancel)
                            {
                                passwdObj.Dispose();
                                throw (excep1);
                            }
                                
                            sPassword = passwdObj.password;
                            this.Cursor = Cursors.WaitCursor;
                            doc.DM((DLM)new GLM(this.openFileDiag.FileName, sPassword));
                            this.Cursor = Cursors.Default;

                            passwdObj.Dispose();                            
                            break;
                        }
                        catch (Exception excep2)
                        {
                            // The attempt count is checked before the message, so any failure on
                            // the third attempt rethrows the first "Invalid Password" error.
                            if (i == 2) // last attempt?
                                throw (excep1);
                            if (excep2.Message.Equals("Invalid Password"))
                            {
                                if (ReturnManager.ActivePerson == PersonType.Taxpayer)
                                    oldPassword = "Invalid Password. Specify Taxpayer's Password";
                                else // Joint return
                                    oldPassword = "Invalid Password. Specify Spouse's Password";
                            }
                            else
                                throw (excep2);
                        } //endof... catch preparer pswd error
                    }//endof... for loop for 1 input + 2 retries...
                }//endof... catch transcript pswd error

                
				this.openFileDiag.Dispose();
            }//end of ... try importdata()
            catch (Exception excep)//catch any import error other than pswd error (already handled)
            {
                // Every failure ends here, including rethrown password errors. The cursor is
                // reset, ImportFailed is reported with the message, and false is returned.
                this.Cursor = Cursors.Default;
                this.doc.IS(MessageType.Error, MessageCode.ImportFailed, excep.Message);
                return false;
            }

            // On success, ImportData is set and the wizard moves forward one page.
            ImportData = true;
            TypeOfReturn_WI.SelectedIndex += 1;

            return true;
        }


        /// <summary>
        /// Event handler for Input Composite Weighted Avg Cost Method button's click event.
        /// </summary>
        /// 
        private void costMethod_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the cost method always clears the cost basis choice.
            costBasis_ComboBox.SelectedIndex = -1;
        }

        /// <summary>
        /// Initialize delegate
        /// </summary>
        /// 
        private void m_initializeTabPageEvent(Crownwood.Magic.Controls.TabPage parameter0, Crownwood.Magic.Controls.TabPage.Property update,
                                            Object deferredData)
        { 
            
        }

        /// <summary>
        /// Eventhandler for removing test data button's click event.
        /// </summary>
        /// 
        private void remove_Button_Click(object sender, EventArgs e)
        {
            // The remove tab is rebuilt with a new RemoveSampledata control bound to doc each time
            // the button is clicked.
            remove_TabPage.Controls.Clear();
            remove_TabPage.Controls.Add(new RemoveSampledata(this.doc));

			((Control) provincial_TabPage).Tag = StringTable.Get(16794);

            string province = this.doc.HA(StringTable.Get(26), StringTable.Get(25516));
			// The provincial tab is tagged 297 only for "EMT" and the five StringTable entries
			// listed. These are the same six values provincial_TabPage_Enter maps to pages. Any
			// other province keeps 16794.
			if( province == "EMT" || 
				province == StringTable.Get(120742) ||
				province == StringTable.Get(120757) ||
				province == StringTable.Get(120747) ||
				province == StringTable.Get(120752) ||
				province == StringTable.Get(37465) )
			{
				((Control) provincial_TabPage ).Tag = StringTable.Get(297);
			}
        }

        /// <summary>
        /// Event handler for the provincial tab page's enter event.
        /// </summary>
        private void provincial_TabPage_Enter(object sender, EventArgs e)
        {
            ((Control)provincial_TabPage).Controls.Clear();

            // The page is rebuilt on every entry. A province that matches none of the six values
            // leaves the tab empty.
            string province = this.doc.HA(StringTable.Get(26), StringTable.Get(25516));
            if (province == "EMT")
                ((Control)provincial_TabPage).Controls.Add(new Province1_Page(this.doc));
            else if (province == StringTable.Get(120742))
                ((Control)provincial_TabPage).Controls.Add(new Province2_Page(this.doc));
            else if (province == StringTable.Get(120757))
                ((Control)provincial_TabPage).Controls.Add(new Province3_Page(this.doc));
            else if (province == StringTable.Get(120747))
                ((Control)provincial_TabPage).Controls.Add(new Province4_Page(this.doc));
            else if (province == StringTable.Get(120752))
                ((Control)provincial_TabPage).Controls.Add(new Province5_Page(this.doc));
            else if (province == StringTable.Get(37465))
                ((Control)provincial_TabPage).Controls.Add(new Province6_Page(this.doc));
        }

        /// <summary>
        /// Event handler for the identification tabpage's enter event.
        /// </summary>
        /// 
        private void Form_TabPageDelegate(object sender ,EventArgs e)
        {
            // The identification page is built once per visit. A new EMTaxIdentification_Page
            // replaces the old one each time the flag is clear.
            if (this.m_bIdPageProcessed)
                return;

            this.m_bIdPageProcessed = true;

			tabPage_Id.Controls.Clear();
			m_emtaxIdsPage = new EMTaxIdentification_Page(this.doc);
			m_emtaxIdsPage.Location = new Point(0, 0);
			tabPage_Id.Controls.Add(m_emtaxIdsPage);
		}

        /// <summary>
        /// Event handler for the identification tabpage's leave event.
        /// </summary>
        private void tabPage_Id_Leave(object sender, EventArgs e)
        {
            // The flag is cleared before the closing check, so the page is rebuilt on the next
            // entry. Its data is saved only when not closing.
            this.m_bIdPageProcessed = false;
            if (m_bIsClosing)
                return;

            if (m_emtaxIdsPage != null)
                m_emtaxIdsPage.SaveData();
        }

        /// <summary>
        /// 
        /// </summary>
		private void Load_AddStuff_Tp_Enter(object sender, System.EventArgs e)
		{
            // While TP_Load is checked, the siblings and six digits options are cleared.
            if(this.TP_Load.Checked)
            {
                siblings_OD.Checked  = false;
                this.SixDigits_OD.Checked = false;
            }
		}

        /// <summary>
        /// Event handler for the load option's click event.
        /// </summary>
        private void TP_Load_Click(object sender, System.EventArgs e)
        {
            if (this.TP_Load.Checked)
            {
                siblings_OD.Checked = false;
                this.SixDigits_OD.Checked = false;
            }
        }

        /// <summary>
        /// Event handler for the siblings option's checked changed event.
        /// </summary>
        private void siblings_OD_CheckedChanged(object sender, System.EventArgs e)
        {
            // While TP_Load is checked, checking either option is undone at once. Setting Checked
            // to false raises this handler again, but both are then false, so the inner test fails
            // and it stops.
            if (this.TP_Load.Checked)
            {
                if (siblings_OD.Checked || this.SixDigits_OD.Checked)
                {
                    siblings_OD.Checked = false;
                    this.SixDigits_OD.Checked = false;
                }
            }
        }

        /// <summary>
        /// Event handler for the six digits option's checked changed event.
        /// </summary>
        private void SixDigits_OD_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same rule as the siblings handler, so either option can start the reset.
            if (this.TP_Load.Checked)
            {
                if (siblings_OD.Checked || this.SixDigits_OD.Checked)
                {
                    siblings_OD.Checked = false;
                    this.SixDigits_OD.Checked = false;
                }
            }
        }

        /// <summary>
        /// Event handler for the residency dates page's enter event.
        /// </summary>
        private void residencyDates_Page_Enter(object sender, System.EventArgs e)
        {
            // The dates are loaded once per visit.
            if (this.m_bDatesPageProcessed)
                return;

            this.m_bDatesPageProcessed = true;

            string date = this.doc.HA(StringTable.Get(26), StringTable.Get(374960)).ToString();
            // Dates are stored as MMdd in the tax year, e.g. "0315" gives March 15 of
            // HRM.M.
            if (date.Length == 4)
            {
                // A month and day that do not form a real date in HRM.M, such as "0230", make the
                // DateTime constructor throw.
                int month = System.Convert.ToInt32(date.Substring(0, 2));
                int day = System.Convert.ToInt32(date.Substring(2, 2));
                entry_CheckBox.Checked = true;
                entry_DateTimePicker.Value = new DateTime(HRM.M, month, day);
            }
            else
            {
                entry_CheckBox.Checked = false;
                entry_DateTimePicker.Enabled = false;
            }

            // The residency incomes and options are loaded only when a departure date is stored.
            // The incomes are formatted with StringTable entry 307, and an option is checked when
            // its value is "1".
            date = this.doc.HA(StringTable.Get(26), StringTable.Get(374987)).ToString();
            if (date.Length == 4)
            {
                int month = System.Convert.ToInt32(date.Substring(0, 2));
                int day = System.Convert.ToInt32(date.Substring(2, 2));
                departure_CheckBox.Checked = true;
                departure_DateTimePicker.Value = new DateTime(HRM.M, month, day);

                string incomeFormat = StringTable.Get(307);
                string residencyForm = StringTable.Get(26274);

                this.residencyIncome1_TextBox.Text = string.Format(incomeFormat, this.doc.HA(residencyForm, StringTable.Get(375006)).ToString());
                this.residencyIncome2_TextBox.Text = string.Format(incomeFormat, this.doc.HA(residencyForm, StringTable.Get(375017)).ToString());
                this.residencyOption1_CheckBox.Checked = this.doc.HA(residencyForm, StringTable.Get(375028)).ToString().Equals("1");
                this.residencyOption2_CheckBox.Checked = this.doc.HA(residencyForm, StringTable.Get(375045)).ToString().Equals("1");

                // The spouse figures are loaded only when SpouseResidencyEnabled is true.
                // Otherwise the spouse panel and text boxes are left as they were.
                if (SpouseResidencyEnabled)
                {
                    this.spouseResidency_Panel.Visible = true;
                    this.spouseResidency_Panel.Enabled = true;
                    this.spouseResidencyIncome1_TextBox.Text = string.Format(incomeFormat, this.doc.HA(residencyForm, StringTable.Get(369352)).ToString());
                    this.spouseResidencyIncome2_TextBox.Text = string.Format(incomeFormat, this.doc.HA(residencyForm, StringTable.Get(369341)).ToString());
                    this.spouseResidencyOption1_CheckBox.Checked = this.doc.HA(residencyForm, StringTable.Get(375062)).ToString().Equals("1");
                    this.spouseResidencyOption2_CheckBox.Checked = this.doc.HA(residencyForm, StringTable.Get(375079)).ToString().Equals("1");
                }
            }
            else
            {
                // With no departure date, all residency income boxes and option checkboxes are
                // cleared, for both taxpayer and spouse.
                departure_CheckBox.Checked = false;
                departure_DateTimePicker.Enabled = false;
                this.residencyIncome1_TextBox.Text = this.residencyIncome2_TextBox.Text =
                    this.spouseResidencyIncome1_TextBox.Text = this.spouseResidencyIncome2_TextBox.Text = "";
                this.residencyOption1_CheckBox.Checked = this.residencyOption2_CheckBox.Checked =
                    this.spouseResidencyOption1_CheckBox.Checked = this.spouseResidencyOption2_CheckBox.Checked = false;
            }

            // residencyDates_Changed is run with a null sender and null args once loading is done,
            // so it must not use either.
            residencyDates_Changed(null, null);
        }
	}
}
