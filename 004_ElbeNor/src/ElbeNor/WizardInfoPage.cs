/*
 * Shows and edits the taxpayer's name, title, date of birth and SIN, which are held in the T1
 * record of the current tax engine. PageResize fills the popups and sets the digit formatters once
 * the nib has loaded. PageEnter copies the engine values into the controls and remembers the name
 * and SIN it read. Each of the four action handlers calls PageUpdate, which checks the inputs and
 * raises EnableNext, and PageLeave writes changed values back. When returns are linked and a
 * spouse return exists, changes to the name, date of birth and SIN are also copied into the
 * spouse's fields, and m_HANDLINGSPOUSEPARTS carries the user's answer from PageUpdate's spouse
 * prompt into PageLeave, where it swaps the two SINs.
 */
using System;
using System.Data;
using System.Text;

using System.Xml.Serialization;

using ZenleRex.Graphics;
using ZenleRex.TaxEngine2014;

using System.Resources;

namespace ElbeNor
{
    public partial class WizardInfoPage : MonoMac.AppKit.NSViewController, WizardPageInterface
    {
        /// <summary>
        /// Raised with false on entry, on every SIN edit and whenever a check fails, and with true
        /// only when PageUpdate accepts every field.
        /// </summary>
        public event ProcessEnableNext EnableNext;
        public event ProcessEnableFinish EnableFinish;
        /// <summary>
        /// Raised from PageLeave when a different SIN or date of birth is stored.
        /// </summary>
        public event ProcessRequireRefresh RequireRefresh;

        /// <summary>
        /// Used for SIN_NOT_VALID; the SIN_EXISTS error goes through EngineManager.ReportError
        /// instead.
        /// </summary>
        public event ProcessReportError ReportError;
        public event ProcessReportError1 ReportError1;

        bool m_bIsNewReturn=false;
        bool m_bIsProcessingSpouseReturn=false;
        /// <summary>
        /// The SIN as PageEnter read it from the engine, updated by PageLeave after a new SIN is
        /// stored; PageLeave writes only when the entered number differs from it.
        /// </summary>
        int m_lastSinFormModel;
        /// <summary>
        /// Names read on entry; PageLeave compares against them so that unchanged names and their
        /// spouse copies are not rewritten.
        /// </summary>
        string m_lastFirstName, m_lastLastName;
        /// <summary>
        /// Set when the user agrees that the entered SIN is the linked spouse's; PageLeave then
        /// gives the spouse this return's previous SIN.
        /// </summary>
        bool m_HANDLINGSPOUSEPARTS = false;
        /// <summary>
        /// Owner window for the spouse question dialog; left null by the other constructors.
        /// </summary>
        MonoMac.AppKit.NSWindow tpWindow;

        public WizardInfoPage(IntPtr handle)
            : base(handle)
        {
        }

        public WizardInfoPage()
            : base("WizardInfoPage", null)
        {
        }

        public WizardInfoPage(MonoMac.AppKit.NSWindow win)
            : base("WizardInfoPage", null)
        {
            tpWindow = win;
        }
        /// <summary>
        /// Read from TaxApplication on every access, so each call uses whichever manager is current
        /// at that moment.
        /// </summary>
        TaxEngineManager EngineManager
        {
            get { return TaxApplication.CurrentEngineManager; }
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            // Done here because outlets are connected only by the time AwakeFromNib runs.
            PageResize();
        }

        public bool ProcessingSpouseReturn {
            set { m_bIsProcessingSpouseReturn = value; }
        }

        public bool IsNewReturn
        {
            set { m_bIsNewReturn = value; }
        }
        /// <summary>
        /// Items are removed first so that repeated calls do not duplicate entries.
        /// </summary>
        private void PageResize()
        {

            _titleList.RemoveAllItems();

            _dobMonth.RemoveAllItems();
            _dobDay.RemoveAllItems();

            // The English list has four titles and the French list three; a stored other title is
            // selected only if it matches an item in the current language.
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.ENGLISH)
            {
                _titleList.AddItems(new string[] { "Doctor", "Ms", "Mr", "Mrs" });
                _dobMonth.AddItems(WizardController.MonthsEn);
            
            }
            else
            {
                _titleList.AddItems(new string[] { "Dr", "Mlle", "M" });
                _dobMonth.AddItems(WizardController.MonthsFr);
            }
            // Day entries are "1" to "31" for every month, so index i - 1 always stands for day i.
            for (int i = 1; i <= 31; i++)
            {
                _dobDay.AddItem(Convert.ToString(i));
            }

            // An index of -1 leaves nothing selected, so PageUpdate treats month and day as
            // missing until the user picks them.
            _titleList.SelectItem(-1); _dobDay.SelectItem(-1); _dobMonth.SelectItem(-1);

            _dobYear.Formatter = new ZenleRexTextFormater(4, ZenleRexTextFormaterType.INT_ONLY);
            _sin1.Formatter = new ZenleRexTextFormater(3, ZenleRexTextFormaterType.INT_ONLY);
            _sin2.Formatter = new ZenleRexTextFormater(3, ZenleRexTextFormaterType.INT_ONLY);
            _sin3.Formatter = new ZenleRexTextFormater(3, ZenleRexTextFormaterType.INT_ONLY);
        }
        public string SubTitle
        {
            get
            {
                return "";
            }
        }
        public void PageEnter()
        {

            if (EnableNext != null)
                EnableNext(this, false);

            if (EnableFinish != null)
                EnableFinish(this, false);

            this._firstName.StringValue = m_lastFirstName = EngineManager.GetString(TaxForm.RECORD_T1, TaxForm.F1_cl_FirstName);
            this._lastName.StringValue = m_lastLastName = EngineManager.GetString(TaxForm.RECORD_T1, TaxForm.F1_cl_LastName);
            this._initial.StringValue = EngineManager.GetString(TaxForm.RECORD_T1, T1Constants.F1_cl_Initials); 

            string title = EngineManager.GetString(TaxForm.RECORD_T1, T1Constants.F1_cl_Title);

            // All radios are cleared first; a stored title other than the three leaves none on,
            // and PageLeave then writes "Mr".
            _radio1.State = _radio2.State = _radio3.State = MonoMac.AppKit.NSCellStateValue.Off;

            if (title.Equals("Mrs"))
                _radio2.State = MonoMac.AppKit.NSCellStateValue.On;
            else if (title.Equals("Ms"))
                _radio3.State = MonoMac.AppKit.NSCellStateValue.On;
            else if (title.Equals("Mr"))
                _radio1.State = MonoMac.AppKit.NSCellStateValue.On;

            title = EngineManager.GetString(TaxForm.RECORD_T1, T1Constants.F1_cl_TitleOther);
            if (!String.IsNullOrEmpty(title))
                _titleList.SelectItem(title);
            else
                _titleList.SelectItem(-1);



            // The SIN is stored as a number, so leading zeros are lost; 555555555 and 0 both leave
            // the fields blank.
            m_lastSinFormModel = Convert.ToInt32( EngineManager.GetData(TaxForm.RECORD_T1, T1Constants.F1_cl_SIN) );
            string curDate = EngineManager.GetString(TaxForm.RECORD_T1, T1Constants.F1_cl_DateOfBirth);

            
            if (m_lastSinFormModel == 555555555 || m_lastSinFormModel == 0)
                _sin1.StringValue = _sin2.StringValue = _sin3.StringValue = String.Empty;
            else
            {

                // Example: 12345678 is padded to "012345678" and split into "012", "345", "678";
                // any length other than 8 or 9 leaves the fields as they were.
                string SIN = Convert.ToString(m_lastSinFormModel);
                if (SIN.Length == 8)
                {
                    SIN = "0" + SIN;
                }
                if (SIN.Length == 9)
                {
                    _sin1.StringValue = SIN.Substring(0, 3);
                    _sin2.StringValue = SIN.Substring(3, 3);
                    _sin3.StringValue = SIN.Substring(6, 3);

                }
            }
            // The date is stored as yyyyMMdd; "19750312" gives year "1975", month index 2 and day
            // index 11.
            if (curDate.Length == 8)
            {
                _dobYear.StringValue = curDate.Substring(0, 4);

                int month = Convert.ToInt32(curDate.Substring(4, 2));
                int day = Convert.ToInt32(curDate.Substring(6, 2));
                this._dobMonth.SelectItem(month - 1);
                this._dobDay.SelectItem(day - 1);
            }
            else
            {
                _dobYear.StringValue = String.Empty;
                this._dobMonth.SelectItem(-1);
                this._dobDay.SelectItem(-1);
            }

            // The flag is cleared after the check so that each visit starts with no pending spouse
            // swap.
            PageUpdate();
            m_HANDLINGSPOUSEPARTS = false;

        }

        /// <summary>
        /// Works in two stages: first completeness (names non-empty, SIN parts of three digits, a
        /// four-digit year, month and day selected), then SIN validity and uniqueness.
        /// </summary>
        void PageUpdate()
        {
            if (this._firstName.StringValue.Length == 0 ||
                this._lastName.StringValue.Length == 0 ||
                this._sin1.StringValue.Length != 3 ||
                this._sin2.StringValue.Length != 3 ||
                this._sin3.StringValue.Length != 3 || this._dobYear.StringValue.Length != 4 ||
                this._dobMonth.IndexOfSelectedItem == -1 || _dobDay.IndexOfSelectedItem == -1)
            {

                if (this.EnableNext != null)
                    this.EnableNext(this, false);

            }
            else
            {

                // Example: "123" + "456" + "789" gives 123456789; nine digits always fit in an
                // int.
                String nsin = _sin1.StringValue + _sin2.StringValue + _sin3.StringValue;
                int num;
                // Cleared before every check, so only an answer given for the current number
                // counts.
                m_HANDLINGSPOUSEPARTS = false;

                if (!Int32.TryParse(nsin, out num) || nsin.Length != 9
                        || num == 0 || !TaxFormText.CheckMod10(num))
                {
                    if (ReportError != null)
                        ReportError(this, TaxEngineSeverity.ERROR, MSGID.SIN_NOT_VALID);

                    if (this.EnableNext != null)
                        this.EnableNext(this, false);
                    // Clearing all three parts makes the next completeness check fail until a new
                    // SIN is typed.
                    this._sin1.StringValue = this._sin2.StringValue = this._sin3.StringValue = String.Empty;
                }
                else
                {
                    // Compared with the engine's stored SIN, not with m_lastSinFormModel; an
                    // unchanged SIN skips the uniqueness check, so the page's own number is never
                    // reported as already existing.
                    int curSIN = Convert.ToInt32(EngineManager.GetData(TaxForm.RECORD_T1, T1Constants.F1_cl_SIN));
                    if (curSIN != num) {
                        if (EngineManager.SinExists(num))
                        {
                            bool bErrorCase = true;
                            // If the duplicate belongs to the linked spouse, the user is asked;
                            // Yes sets the flag and lets Next enable, while No or any other owner
                            // of the number is an error.
                            int curSpouseR = Convert.ToInt32(EngineManager.GetData(EngineManager.SpouseReturnId, TaxForm.RECORD_T1, T1Constants.F1_cl_SIN));
                            if (curSpouseR == num && EngineManager.IsLinkedReturns)
                            {
                                DialogResult rt = Utilities.ShowMessage(tpWindow, TaxEngineNLS.ErrorMessage(MSGID.SPOUSE_ABT_MSG), "SI " + TaxEngineManager.TAX_YEARST, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                m_HANDLINGSPOUSEPARTS = rt == DialogResult.Yes;
                                bErrorCase = !m_HANDLINGSPOUSEPARTS;
                            }
                            if (bErrorCase)
                            {
                                EngineManager.ReportError(TaxEngineSeverity.ERROR, MSGID.SIN_EXISTS);
                                this._sin1.StringValue = this._sin2.StringValue = this._sin3.StringValue = String.Empty;
                                if (this.EnableNext != null)
                                    this.EnableNext(this, false);
                                // Returning skips the EnableNext(true) below.
                                return;
                            }
                        }
                    }
                    if( this.EnableNext != null )
                        this.EnableNext(this, true);
                }
            }
        }
        /// <summary>
        /// Writes back only what changed. An invalid SIN is reported, but the name, initials, title
        /// and date are still saved.
        /// </summary>
        public void PageLeave()
        {
            if (this._sin1.StringValue.Length != 0 ||
                this._sin2.StringValue.Length != 0 ||
                this._sin3.StringValue.Length != 0)
            {
                String nsin = _sin1.StringValue + _sin2.StringValue + _sin3.StringValue;
                int num = Convert.ToInt32(nsin);

                if (nsin.Length != 9 || num == 0 || !TaxFormText.CheckMod10(num))
                {
                    if (ReportError != null)
                        ReportError(this, TaxEngineSeverity.ERROR, MSGID.SIN_NOT_VALID);
                }
                else if (m_lastSinFormModel != num)
                {
					if (RequireRefresh != null)
                        RequireRefresh(this);
					// Keeps the previous SIN for the spouse swap below.
					int savedSin=m_lastSinFormModel;

                    EngineManager.SIN = num;
                    
                    EngineManager.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_SIN, 0, num);
					EngineManager.SIN = num;
                    m_lastSinFormModel = num;

                    // The spouse's Spouse_SIN always gets the new number; with the flag set, this
                    // return's Spouse_SIN and the spouse's own SIN get the old one. Example: this
                    // return held A and the spouse held B; typing B and answering Yes leaves this
                    // return with B and the spouse with A.
                    if (EngineManager.IsLinkedReturns)
                    {
                        if (EngineManager.SpouseReturnId != -1)
                        {
                            TaxEngineManager spouseMgr = EngineManager.SpouseEngineMgr;
                            spouseMgr.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_Spouse_SIN, 0, num);

							if( m_HANDLINGSPOUSEPARTS )
							{
								EngineManager.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_Spouse_SIN, 0, savedSin );
								spouseMgr.SIN = savedSin;
                                spouseMgr.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_SIN, 0, savedSin);
								spouseMgr.SIN = savedSin;
							}


                            }
                    }
                }
            }

            // The spouse copy is written through the SpouseReturnId overload into the
            // Spouse_FirstName field.
            if (!m_lastFirstName.Equals(_firstName.StringValue))
            {
                EngineManager.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_FirstName , 0, this._firstName.StringValue);
                if (EngineManager.IsLinkedReturns)
                {
                    if (EngineManager.SpouseReturnId != -1)
                        EngineManager.SetData(EngineManager.SpouseReturnId, TaxForm.RECORD_T1, T1Constants.F1_cl_Spouse_FirstName, 0, this._firstName.StringValue);
                }
            }
            if (!m_lastLastName.Equals(_lastName.StringValue))
            {
                EngineManager.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_LastName , 0, this._lastName.StringValue);
                if (EngineManager.IsLinkedReturns)
                {
                    if (EngineManager.SpouseReturnId != -1)
                        EngineManager.SetData(EngineManager.SpouseReturnId, TaxForm.RECORD_T1, T1Constants.F1_cl_Spouse_LastName, 0, this._lastName.StringValue);
                }
            }
            // Initials are written on every leave, even when unchanged.
            EngineManager.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_Initials, 0, this._initial.StringValue);


            if (_radio2.State == MonoMac.AppKit.NSCellStateValue.On)
                EngineManager.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_Title , 0, "Mrs");
            else if (_radio3.State == MonoMac.AppKit.NSCellStateValue.On)
                EngineManager.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_Title , 0, "Ms");
            else
                EngineManager.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_Title , 0, "Mr");

            // Written only when an item is selected, so clearing the selection does not erase a
            // stored value.
            if (_titleList.IndexOfSelectedItem != -1)
            {
                EngineManager.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_TitleOther , 0, _titleList.SelectedItem.Title);
            }

            // Written only when all three parts are present. Example: month index 2 gives "03",
            // day index 11 gives "12", and year "1975" gives "19750312"; index 9 gives "10" with
            // no padding.
            if (this._dobYear.StringValue.Length == 4 && this._dobMonth.IndexOfSelectedItem != -1 && this._dobDay.IndexOfSelectedItem != -1)
            {
                String dobMonth = _dobMonth.IndexOfSelectedItem < 9 ? "0" : String.Empty;
                dobMonth += Convert.ToString(_dobMonth.IndexOfSelectedItem + 1);

                String dobDay = _dobDay.IndexOfSelectedItem < 9 ? "0" : String.Empty;
                dobDay += Convert.ToString(_dobDay.IndexOfSelectedItem + 1);

                String curDate = EngineManager.GetData(TaxForm.RECORD_T1, T1Constants.F1_cl_DateOfBirth).ToString();
                String newDate = this._dobYear.StringValue + dobMonth + dobDay;

                // Compared with the stored string, so only a real change raises RequireRefresh and
                // updates the spouse's copy.
                if (!newDate.Equals(curDate))
                {
                    EngineManager.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_DateOfBirth, 0, newDate);
                    if (RequireRefresh != null)
                        RequireRefresh(this);

                    if (EngineManager.IsLinkedReturns)
                    {
                        if (EngineManager.SpouseReturnId != -1)
                            EngineManager.SetData(EngineManager.SpouseReturnId, TaxForm.RECORD_T1, T1Constants.F1_cl_Spouse_DateOfBirth, 0, newDate);
                    }
                }
            }
        }


        public void Initialize()
        {
        }

        /// <summary>
        /// Each change to the date of birth runs the checks again so Next follows the current
        /// inputs.
        /// </summary>
        [MonoMac.Foundation.Action("_dobChanged:")]
        void doDobChange (MonoMac.Foundation.NSObject sender) {
            this.PageUpdate();
        }
        [MonoMac.Foundation.Action("InformationChanged:")]
        void doInfoChange (MonoMac.Foundation.NSObject sender) {
            this.PageUpdate();
        }
        [MonoMac.Foundation.Action("RadioChanged:")]
        void doRadioChange (MonoMac.Foundation.NSObject sender) {
            this.PageUpdate();
        }
        /// <summary>
        /// Next is disabled first; PageUpdate enables it again only if the new SIN passes every
        /// check.
        /// </summary>
        [MonoMac.Foundation.Action("SinChanged:")]
        void doSinChange (MonoMac.Foundation.NSObject sender) {
            if (EnableNext != null) this.EnableNext(this, false);
            this.PageUpdate();
        }	
    }
}
