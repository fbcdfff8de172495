/*
 * A wizard page controller that shows and edits the spouse's income data held by the tax engine
 * manager. PageEnter reads wages, the no-wages and self-employed flags, four amounts and an
 * optional month-day entry date from the spouse return into the controls. It then calls
 * UpdateFromUI to decide whether Next is enabled. While the page is shown, edits to the income
 * field or the no-income checkbox rerun that check, and PageLeave writes every control back to the
 * same tags, raising RequireRefresh only when the wage amount changed.
 */
using System;
using System.Linq;
using MonoMac.AppKit;
using MonoMac.CoreGraphics;
using MonoMac.Foundation;

using ZenleRex;
using ZenleRex.TaxEngine2014;

using MonoMac.ObjCRuntime;

namespace ElbeNor
{
    [Register("WizardSpouseIncome")]
    public class WizardSpouseIncome : NSViewController, WizardPageInterface
    {
        #region Constructors
        // Called when created from unmanaged code
        public WizardSpouseIncome(IntPtr handle) : base(handle)
        {
        }
        // Call to load from the XIB/NIB file
        public WizardSpouseIncome() : base("WizardSpouseIncome", NSBundle.MainBundle)
        {
        }
        #endregion

        /// <summary>
        /// Resolved on every access rather than cached, so reads and writes always go to whatever
        /// manager TaxApplication.CurrentEngineManager holds at that moment.
        /// </summary>
        ZenleRex.TaxEngine2014.TaxEngineManager SpouseResultEngineManager
        {
            get
            {
                return ZenleRex.TaxEngine2014.TaxApplication.CurrentEngineManager;
            }
        }
        bool m_bIsNewReturn;
        public bool IsNewReturn
        {
            set { m_bIsNewReturn = value; }
        }
        bool m_bProcessingSpouseReturn;
        public bool ProcessingSpouseReturn
        {
            set { m_bProcessingSpouseReturn = value; }
        }
		public string SubTitle
		{
			get
			{
				return "Spouse Incomes";
			}
		}

		/// <summary>
		/// Each raise in this class checks for a null handler first, so the page works with no
		/// subscribers attached.
		/// </summary>
		public event ProcessEnableNext EnableNext;
		public event ProcessEnableFinish EnableFinish;
		public event ProcessRequireRefresh RequireRefresh;
		public event ProcessReportError ReportError;
        public event ProcessReportError1 ReportError1;

        public void PageEnter()
        {
            // disable Finish button if previously enabled
            if (EnableFinish != null) EnableFinish (this, false);

            #region >> WAGES
            double iAmount = SpouseResultEngineManager.GetValue(TagType.SpouseReturn, Tag.Wages);
			_incomeTxt.StringValue = AdditionInfo.AmountToString (iAmount);
            
            // True for zero and for any negative or tiny amount, e.g. -5 or 0.00005, so such wages
            // show as a blank field.
            if (iAmount == 0 || iAmount < 0.0001) {
				_incomeTxt.StringValue = "";
				string sNoIncome = SpouseResultEngineManager.GetData (TagType.SpouseReturn, Tag.NoWagesIncome).ToString ();
				// Any non-empty flag other than the exact text "False" checks the box, which
				// matches the "True"/"False" text PageLeave writes; if the flag is empty or
				// "False", the checkbox keeps the state it already had.
				if (sNoIncome.Length > 0 && !sNoIncome.Equals ("False"))
					_incomeNilLbl.State = NSCellStateValue.On;
            } else _incomeNilLbl.State = NSCellStateValue.Off;

            string sSelfEmployedIncome = SpouseResultEngineManager.GetData (TagType.SpouseReturn, Tag.SelfEmployedIncome).ToString ();
            // Only the exact text "YES" checks the box; PageLeave writes "YES" or "NO".
            _selfEmployedLbl.State = sSelfEmployedIncome.Equals ("YES") ? NSCellStateValue.On : NSCellStateValue.Off;
            #endregion

            #region >> Exemption Claimed
            iAmount = SpouseResultEngineManager.GetValue(TagType.SpouseReturn, Tag.UCCB);
			// Zero shows as an empty field; any other amount, negatives included, is shown in the
			// current culture's currency format, e.g. 250 as $250.00 under en-US.
			if (iAmount != 0) {
                _uccbTxt.StringValue = string.Format ("{0:C}", iAmount);
			} else _uccbTxt.StringValue = string.Empty;

			iAmount = SpouseResultEngineManager.GetValue(TagType.SpouseReturn, Tag.UCCBR);
			if (iAmount != 0) {
                _uccbrTxt.StringValue = string.Format("{0:C}", iAmount);
			} else _uccbrTxt.StringValue = string.Empty;

			iAmount = SpouseResultEngineManager.GetValue(TagType.SpouseReturn, Tag.RDSP);
			if (iAmount != 0) {
                _rdspTxt.StringValue = string.Format("{0:C}", iAmount);
			} else _rdspTxt.StringValue = string.Empty;

			iAmount = SpouseResultEngineManager.GetValue(TagType.SpouseReturn, Tag.RDSPR);
			if (iAmount != 0) {
                _rdsprTxt.StringValue = string.Format("{0:C}", iAmount);
			} else _rdsprTxt.StringValue = string.Empty;
            #endregion

			// Entry date of the deduction
			string dtEntryDate = SpouseResultEngineManager.GetData (TagType.SpouseReturn, Tag.EntryDate).ToString();
			// The date is stored as four characters MMDD, e.g. "0315" gives month 3, day 15 in
			// TaxEngineManager.TAX_YEAR; any other length, including empty, unchecks the box.
			// Non-numeric parts throw from Convert.ToInt32, and an impossible month or day throws
			// from the DateTime constructor.
			if (dtEntryDate.Length == 4) {
				int iMonth = Convert.ToInt32 (dtEntryDate.Substring (0, 2));
				int iDay = Convert.ToInt32 (dtEntryDate.Substring (2, 2));
				_entryDateCheck.State = NSCellStateValue.On;
				_entryDate.DateValue = (NSDate)new DateTime (TaxEngineManager.TAX_YEAR, iMonth, iDay);
			} else _entryDateCheck.State = NSCellStateValue.Off;

			// Update the "Next" action
			UpdateFromUI ();
        }

        public void PageLeave()
        {
            // Self Employed?
			string sValue = _selfEmployedLbl.State == NSCellStateValue.On ? "YES" : "NO";
			SpouseResultEngineManager.SetData (TagType.SpouseReturn, Tag.SelfEmployedIncome, 0, sValue);

            // Income Exist?
            sValue = _incomeNilLbl.State == NSCellStateValue.On ? "True" : "False";
			SpouseResultEngineManager.SetData (TagType.SpouseReturn, Tag.NoWagesIncome, 0, sValue);

            // Income
            double fValue = 0;
			if (_incomeTxt.StringValue.Length > 0) {
				try {
					fValue = AdditionInfo.ConvertToDouble(_incomeTxt.StringValue);
				} catch (Exception) {

				}
			}

			// Compared with the stored value before writing, so RequireRefresh is raised, ahead of
			// the write, only on a change: stored 40000 with a field parsing to 40000 raises
			// nothing, while a blank field against 40000 raises it and stores 0.
			if (SpouseResultEngineManager.GetValue (TagType.SpouseReturn, Tag.Wages) != fValue) {
				if (RequireRefresh != null) RequireRefresh (this);
				SpouseResultEngineManager.SetData (TagType.SpouseReturn, Tag.Wages, 0, fValue);			
			}

            // UCCB
            if (_uccbTxt.StringValue.Length > 0) {
                fValue = 0;
				try {
                    fValue = AdditionInfo.ConvertToDouble(_uccbTxt.StringValue);
					SpouseResultEngineManager.SetData (TagType.SpouseReturn, Tag.UCCB, 0, fValue);					
				} catch (Exception) {

				}
			} else SpouseResultEngineManager.SetData (TagType.SpouseReturn, Tag.UCCB, 0, 0.0);

            // UCCBR
            if (_uccbrTxt.StringValue.Length > 0) {
                fValue = 0;
				try {
                    fValue = AdditionInfo.ConvertToDouble(_uccbrTxt.StringValue);
					SpouseResultEngineManager.SetData (TagType.SpouseReturn, Tag.UCCBR, 0, fValue);					
				} catch (Exception) {

				}
			} else SpouseResultEngineManager.SetData (TagType.SpouseReturn, Tag.UCCBR, 0, 0.0);

            // RDSP
            if (_rdspTxt.StringValue.Length > 0) {
                fValue = 0;
				try {
                    fValue = AdditionInfo.ConvertToDouble(_rdspTxt.StringValue);
					SpouseResultEngineManager.SetData (TagType.SpouseReturn, Tag.RDSP, 0, fValue);					
				} catch (Exception) {

				}
			} else SpouseResultEngineManager.SetData (TagType.SpouseReturn, Tag.RDSP, 0, 0.0);

            // RDSPR
            if (_rdsprTxt.StringValue.Length > 0) {
                fValue = 0;
				try {
                    fValue = AdditionInfo.ConvertToDouble(_rdsprTxt.StringValue);
					SpouseResultEngineManager.SetData (TagType.SpouseReturn, Tag.RDSPR, 0, fValue);					
				} catch (Exception) {

				}
			} else SpouseResultEngineManager.SetData (TagType.SpouseReturn, Tag.RDSPR, 0, 0.0);

			// Entry Date
			if (_entryDateCheck.State == NSCellStateValue.On) {
				// The kind is reset to Unspecified after the NSDate conversion. Only month and day
				// are kept, each zero-padded to two digits, e.g. 5 March becomes "0305", the form
				// PageEnter parses back.
				DateTime mDate = DateTime.SpecifyKind ((DateTime)_entryDate.DateValue, DateTimeKind.Unspecified);
				string sDate = (mDate.Month < 10 ? "0" : "") + Convert.ToString (mDate.Month) + (mDate.Day < 10 ? "0" : "") + Convert.ToString (mDate.Day);
				SpouseResultEngineManager.SetData (TagType.SpouseReturn, Tag.EntryDate, 0, sDate);
			} else SpouseResultEngineManager.SetData (TagType.SpouseReturn, Tag.EntryDate, 0, "");
        }

        /// <summary>
        /// Subscribes the managed Changed event so each edit of the income text reruns the Next
        /// check.
        /// </summary>
        public void Initialize()
        {
			_incomeTxt.Changed += IncomeChanged;
        }

		/// <summary>
		/// Next is enabled when the parsed income is at least 1 or the no-income box is checked,
		/// and disabled otherwise. For example, a value of 0.5 is below 1, so Next stays off unless
		/// the box is on. Unparseable text counts as 0.
		/// </summary>
		private void UpdateFromUI()
		{
			double fData = 0;
			if (_incomeTxt.StringValue.Length > 0) {
				try {
					fData = AdditionInfo.ConvertToDouble (_incomeTxt.StringValue);
				} catch (Exception) {
					fData = 0;
				}
			}

			if (fData < 1) {
				if (_incomeNilLbl.State != NSCellStateValue.On) {
					if (EnableNext != null) EnableNext (this, false);
					return;
				}
			}

			if (EnableNext != null) EnableNext (this, true);
		}

		/// <summary>
		/// The date picker is editable only while the entry-date checkbox is on.
		/// </summary>
		[Action("EntryDateCheck:")]
		private void EntryDateCheck(MonoMac.Foundation.NSObject sender)
		{
			_entryDate.Enabled = _entryDateCheck.State == NSCellStateValue.On;
		}

		/// <summary>
		/// Objective-C action target connected from the nib; the managed overload further down
		/// handles the Changed event wired in Initialize, and both rerun the same check.
		/// </summary>
		[Action("IncomeChanged:")]
		private void IncomeChanged(MonoMac.Foundation.NSObject sender)
		{
			UpdateFromUI ();
		}

		/// <summary>
		/// Toggling the no-income box can enable Next even when the income field is empty or below
		/// 1.
		/// </summary>
		[Action("IncomeNilChanged:")]
		private void IncomeNilChanged(MonoMac.Foundation.NSObject sender)
		{
			UpdateFromUI ();
		}

		/// <summary>
		/// PageEnter, PageLeave and UpdateFromUI use these outlets without null checks, so they
		/// must only run after the view has loaded.
		/// </summary>
		[Outlet]
		MonoMac.AppKit.NSDatePicker _entryDate { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _entryDateCheck { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _income1Lbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _income2Lbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _income3Lbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSBox _incomeBox { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _incomeNilLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _incomeTxt { get; set; }

		[Outlet]
		MonoMac.AppKit.NSBox _rdspBox { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _rdspLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _rdsprLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _rdsprTxt { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _rdspTxt { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButton _selfEmployedLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSBox _UccbBox { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _uccbLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _uccbrLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _uccbrTxt { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _uccbTxt { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField UCCBChanged { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField UCCBRChanged { get; set; }

		/// <summary>
		/// Disposes each non-null outlet and sets it to null, so a repeated call skips those
		/// already released; page methods that touch a released outlet would then throw
		/// NullReferenceException.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (_income1Lbl != null) {
				_income1Lbl.Dispose ();
				_income1Lbl = null;
			}

			if (_income2Lbl != null) {
				_income2Lbl.Dispose ();
				_income2Lbl = null;
			}

			if (_income3Lbl != null) {
				_income3Lbl.Dispose ();
				_income3Lbl = null;
			}

			if (_incomeBox != null) {
				_incomeBox.Dispose ();
				_incomeBox = null;
			}

			if (_incomeNilLbl != null) {
				_incomeNilLbl.Dispose ();
				_incomeNilLbl = null;
			}

			if (_incomeTxt != null) {
				_incomeTxt.Dispose ();
				_incomeTxt = null;
			}

			if (_rdspBox != null) {
				_rdspBox.Dispose ();
				_rdspBox = null;
			}

			if (_rdspLbl != null) {
				_rdspLbl.Dispose ();
				_rdspLbl = null;
			}

			if (_rdsprLbl != null) {
				_rdsprLbl.Dispose ();
				_rdsprLbl = null;
			}

			if (_rdsprTxt != null) {
				_rdsprTxt.Dispose ();
				_rdsprTxt = null;
			}

			if (_rdspTxt != null) {
				_rdspTxt.Dispose ();
				_rdspTxt = null;
			}

			if (_selfEmployedLbl != null) {
				_selfEmployedLbl.Dispose ();
				_selfEmployedLbl = null;
			}

			if (_UccbBox != null) {
				_UccbBox.Dispose ();
				_UccbBox = null;
			}

			if (_uccbLbl != null) {
				_uccbLbl.Dispose ();
				_uccbLbl = null;
			}

			if (_uccbrLbl != null) {
				_uccbrLbl.Dispose ();
				_uccbrLbl = null;
			}

			if (_uccbrTxt != null) {
				_uccbrTxt.Dispose ();
				_uccbrTxt = null;
			}

			if (_uccbTxt != null) {
				_uccbTxt.Dispose ();
				_uccbTxt = null;
			}

			if (UCCBChanged != null) {
				UCCBChanged.Dispose ();
				UCCBChanged = null;
			}

			if (UCCBRChanged != null) {
				UCCBRChanged.Dispose ();
				UCCBRChanged = null;
			}

			if (_entryDateCheck != null) {
				_entryDateCheck.Dispose ();
				_entryDateCheck = null;
			}

			if (_entryDate != null) {
				_entryDate.Dispose ();
				_entryDate = null;
			}
		}

		/// <summary>
		/// Handler for the managed Changed event attached in Initialize.
		/// </summary>
		private void IncomeChanged(object sender, EventArgs e)
		{
			UpdateFromUI ();
		}
	}
}
