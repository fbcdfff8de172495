using System;
using System.Collections.Generic;
using MonoMac.Foundation;
using MonoMac.AppKit;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine2014;

namespace ElbeNor
{
	/// <summary>
	/// The return wizard: the province of the return, then its pages (the taxpayer's information,
	/// and the spouse's income for a married taxpayer) with Back, Next, Finish and Cancel.
	/// CancelPressed tells the caller the wizard was left with Cancel; RequiresRefresh that a page
	/// changed what the forms show.
	/// </summary>
	[Register("WizardController")]
	public class WizardController : NSWindowController
	{
		public static readonly string[] MonthsEn = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };
		public static readonly string[] MonthsFr = { "janvier", "février", "mars", "avril", "mai", "juin", "juillet", "août", "septembre", "octobre", "novembre", "décembre" };
		public static readonly string[] months = MonthsEn;

		/// <summary>Provinces offered, as the return header keeps them.</summary>
		public static readonly string[] Provinces =
		{
			TaxFormMacAppStrings.AB, TaxFormMacAppStrings.BC, TaxFormMacAppStrings.MB, TaxFormMacAppStrings.NB,
			TaxFormMacAppStrings.NL, TaxFormMacAppStrings.NS, TaxFormMacAppStrings.NT, TaxFormMacAppStrings.NU,
			TaxFormMacAppStrings.ON, TaxFormMacAppStrings.PEI, TaxFormMacAppStrings.QC, TaxFormMacAppStrings.SK,
			TaxFormMacAppStrings.YT
		};

		/// <summary>Form set of each province (the codes TaxReturnsMgr.CreateTaxProcessor reads), in the order of Provinces.</summary>
		private static readonly string[] FormSets =
		{
			"AB2006", "BC2007", "MN2006", "NB2009", "NF2009", "NS2006", "NT2009", "NU2006", "ON2003", "PE2006", "QC2006", "SK2006", "YT2006"
		};

		private readonly List<WizardPageInterface> _pages = new List<WizardPageInterface>();
		private int _index;
		private bool _isNew;

		[Outlet]
		NSBox _pageBox { get; set; }

		[Outlet]
		NSTextField _subTitle { get; set; }

		[Outlet]
		NSPopUpButton _provinceList { get; set; }

		[Outlet]
		NSButton _backButton { get; set; }

		[Outlet]
		NSButton _nextButton { get; set; }

		[Outlet]
		NSButton _finishButton { get; set; }

		public WizardController(IntPtr handle) : base(handle)
		{
		}

		public WizardController(bool isNew) : base("WizardController")
		{
			_isNew = isNew;
		}

		public bool CancelPressed { get; private set; }

		public bool RequiresRefresh { get; private set; }

		public bool IsNewReturn
		{
			set { _isNew = value; }
		}

		/// <summary>The page shown.</summary>
		public WizardPageInterface CurrentPage
		{
			get { return _pages.Count == 0 ? null : _pages[_index]; }
		}

		private static TaxEngineManager Engine
		{
			get { return TaxApplication.CurrentEngineManager; }
		}

		/// <summary>Enables or disables every control in a box.</summary>
		public static void SetBoxEnable(NSBox box, bool enable)
		{
			foreach (NSView v in box.Subviews)
			{
				NSControl c = v as NSControl;
				if (c != null)
					c.Enabled = enable;
				NSBox inner = v as NSBox;
				if (inner != null)
					SetBoxEnable(inner, enable);
			}
		}

		public void SetTheme()
		{
			Window.BackgroundColor = Utilities.ThemeColor;
		}

		/// <summary>
		/// Takes the taxpayer of last year's tax file chosen by the user into the new return: name,
		/// SIN and province. False when no file was chosen or it holds no return.
		/// </summary>
		public bool ImportReturn()
		{
			NSOpenPanel panel = new NSOpenPanel();
			panel.AllowsMultipleSelection = false;
			if (panel.RunModal() != 1 || panel.Url == null)
				return false;
			SQLiteDbDriver drv = new SQLiteDbDriver(panel.Url.Path);
			try
			{
				drv.Open();
				List<UserId> users = drv.ListUsers(null);
				if (users.Count == 0)
					return false;
				UserId user = users[0];
				string name = (user.Name ?? string.Empty).Trim();
				int sp = name.IndexOf(' ');
				Engine.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_FirstName, 0, sp < 0 ? name : name.Substring(0, sp));
				Engine.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_LastName, 0, sp < 0 ? string.Empty : name.Substring(sp + 1).Trim());
				Engine.SetData(TaxForm.RECORD_T1, T1Constants.F1_cl_SIN, 0, user.SIN);
				Engine.SIN = user.SIN;
				// The file keeps the processor's code with the return ("03" for Ontario); its header
				// keeps the province as this wizard writes it.
				System.Data.DataTable header = Engine.FindTable(TaxFormCommon.HeaderTable).Clone();
				drv.LoadTable(header, user.SIN);
				int p = header.Rows.Count == 0 ? -1 : Array.IndexOf(Provinces, Convert.ToString(header.Rows[0][TaxFormCommon.HeaderTaxClientProvince]));
				if (p >= 0)
					SetProvince(p);
				return true;
			}
			finally
			{
				drv.Close();
			}
		}

		public void ShowModal(NSWindow parent)
		{
			CancelPressed = false;
			RequiresRefresh = false;
			if (_pages.Count == 0)
			{
				_provinceList.RemoveAllItems();
				_provinceList.AddItems(Provinces);
			}
			BuildPages();
			string prov = Engine.GetString(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderTaxClientProvince);
			_provinceList.SelectItem(Array.IndexOf(Provinces, prov));
			_index = 0;
			ShowPage();
			NSApplication.SharedApplication.BeginSheet(Window, parent);
			NSApplication.SharedApplication.RunModalForWindow(Window);
		}

		private void BuildPages()
		{
			foreach (WizardPageInterface p in _pages)
				Unhook(p);
			_pages.Clear();
			_pages.Add(new WizardInfoPage(Window));
			if (Engine.IsMaried)
				_pages.Add(new WizardSpouseIncome());
			foreach (WizardPageInterface p in _pages)
			{
				p.IsNewReturn = _isNew;
				p.ProcessingSpouseReturn = false;
				p.EnableNext += OnEnableNext;
				p.EnableFinish += OnEnableFinish;
				p.RequireRefresh += OnRequireRefresh;
				p.ReportError += OnReportError;
				p.ReportError1 += OnReportError1;
				// Reading the view loads the page's nib, which connects the outlets Initialize uses.
				NSView view = ((NSViewController)p).View;
				p.Initialize();
			}
		}

		private void Unhook(WizardPageInterface p)
		{
			p.EnableNext -= OnEnableNext;
			p.EnableFinish -= OnEnableFinish;
			p.RequireRefresh -= OnRequireRefresh;
			p.ReportError -= OnReportError;
			p.ReportError1 -= OnReportError1;
		}

		private void ShowPage()
		{
			NSViewController page = (NSViewController)_pages[_index];
			foreach (NSView v in _pageBox.Subviews)
				v.RemoveFromSuperview();
			_pageBox.AddSubview(page.View);
			_subTitle.StringValue = _pages[_index].SubTitle;
			_backButton.Enabled = _index > 0;
			_nextButton.Enabled = _index < _pages.Count - 1;
			_finishButton.Enabled = true;
			_pages[_index].PageEnter();
			// The last page can always finish once its own checks pass; Next only leads further.
			if (_index == _pages.Count - 1)
				_nextButton.Enabled = false;
		}

		private void OnEnableNext(object sender, bool enable)
		{
			bool last = _index == _pages.Count - 1;
			_nextButton.Enabled = enable && !last;
			_finishButton.Enabled = enable;
		}

		private void OnEnableFinish(object sender, bool enable)
		{
			_finishButton.Enabled = enable;
		}

		private void OnRequireRefresh(object sender)
		{
			RequiresRefresh = true;
		}

		private void OnReportError(object sender, TaxEngineSeverity severity, MSGID id)
		{
			Engine.ReportError(severity, id);
		}

		private void OnReportError1(object sender, string msgE, string msgF, TaxEngineSeverity severity)
		{
			Utilities.ShowMessage(Window, TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH ? msgF : msgE,
				"ZenleRex " + TaxEngineManager.TAX_YEARST, MessageBoxButtons.OK,
				severity == TaxEngineSeverity.ERROR ? MessageBoxIcon.Error : MessageBoxIcon.Information);
		}

		/// <summary>Writes the province chosen and its form set when they changed.</summary>
		private void LeaveProvince()
		{
			int p = _provinceList.IndexOfSelectedItem;
			if (p >= 0 && Engine.GetString(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderTaxClientProvince) != Provinces[p])
				SetProvince(p);
		}

		private void SetProvince(int p)
		{
			// The engine keeps the province code with the return (its processors follow it).
			Engine.ProvinceCode = Provinces[p];
			Engine.SetData(TaxFormCommon.HeaderTable, TaxFormCommon.HeaderTaxClientProvince, 0, Provinces[p]);
			Engine.SetData(TaxFormCommon.HeaderTable, ZenleRex.EngDataStorage2.DefaultRes, 0, FormSets[p]);
			RequiresRefresh = true;
		}

		[Action("backClicked:")]
		public void BackClicked(NSObject sender)
		{
			if (_index == 0)
				return;
			_pages[_index].PageLeave();
			_index--;
			ShowPage();
		}

		[Action("nextClicked:")]
		public void NextClicked(NSObject sender)
		{
			if (!_nextButton.Enabled || _index >= _pages.Count - 1)
				return;
			_pages[_index].PageLeave();
			if (_index == 0)
				LeaveProvince();
			_index++;
			ShowPage();
		}

		[Action("finishClicked:")]
		public void FinishClicked(NSObject sender)
		{
			if (!_finishButton.Enabled)
				return;
			_pages[_index].PageLeave();
			LeaveProvince();
			Close(sender);
		}

		[Action("cancelClicked:")]
		public void CancelClicked(NSObject sender)
		{
			CancelPressed = true;
			Close(sender);
		}

		private void Close(NSObject sender)
		{
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(Window);
			Window.OrderOut(sender);
		}
	}
}
