using MonoMac.Foundation;

namespace ElbeNor
{
	[Register ("WizardInfoPage")]
	partial class WizardInfoPage
	{
		[Outlet]
		MonoMac.AppKit.NSPopUpButton _dobDay { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _dobDayLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _dobLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSPopUpButton _dobMonth { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _dobMonthLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _dobYear { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _dobYearLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _firstName { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _firstNameLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _initial { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _initialLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _lastName { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _lastNameLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButtonCell _radio1 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButtonCell _radio2 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSButtonCell _radio3 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _sin1 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _sin2 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _sin3 { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _sinLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSTextField _titleLbl { get; set; }

		[Outlet]
		MonoMac.AppKit.NSPopUpButton _titleList { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (_titleList != null) {
				_titleList.Dispose ();
				_titleList = null;
			}

			if (_titleLbl != null) {
				_titleLbl.Dispose ();
				_titleLbl = null;
			}

			if (_firstNameLbl != null) {
				_firstNameLbl.Dispose ();
				_firstNameLbl = null;
			}

			if (_lastNameLbl != null) {
				_lastNameLbl.Dispose ();
				_lastNameLbl = null;
			}

			if (_initialLbl != null) {
				_initialLbl.Dispose ();
				_initialLbl = null;
			}

			if (_sinLbl != null) {
				_sinLbl.Dispose ();
				_sinLbl = null;
			}

			if (_dobLbl != null) {
				_dobLbl.Dispose ();
				_dobLbl = null;
			}

			if (_dobYearLbl != null) {
				_dobYearLbl.Dispose ();
				_dobYearLbl = null;
			}

			if (_dobMonthLbl != null) {
				_dobMonthLbl.Dispose ();
				_dobMonthLbl = null;
			}

			if (_dobDayLbl != null) {
				_dobDayLbl.Dispose ();
				_dobDayLbl = null;
			}

			if (_firstName != null) {
				_firstName.Dispose ();
				_firstName = null;
			}

			if (_lastName != null) {
				_lastName.Dispose ();
				_lastName = null;
			}

			if (_initial != null) {
				_initial.Dispose ();
				_initial = null;
			}

			if (_radio1 != null) {
				_radio1.Dispose ();
				_radio1 = null;
			}

			if (_radio2 != null) {
				_radio2.Dispose ();
				_radio2 = null;
			}

			if (_radio3 != null) {
				_radio3.Dispose ();
				_radio3 = null;
			}

			if (_sin1 != null) {
				_sin1.Dispose ();
				_sin1 = null;
			}

			if (_sin2 != null) {
				_sin2.Dispose ();
				_sin2 = null;
			}

			if (_sin3 != null) {
				_sin3.Dispose ();
				_sin3 = null;
			}

			if (_dobYear != null) {
				_dobYear.Dispose ();
				_dobYear = null;
			}

			if (_dobMonth != null) {
				_dobMonth.Dispose ();
				_dobMonth = null;
			}

			if (_dobDay != null) {
				_dobDay.Dispose ();
				_dobDay = null;
			}
		}
	}
}
