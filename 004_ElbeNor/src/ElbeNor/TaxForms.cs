using System;
using System.Collections.Generic;
using MonoMac.Foundation;
using MonoMac.AppKit;
using ZenleRex.Forms;
using ZenleRex.TaxEngine2014;

namespace ElbeNor
{
	/// <summary>
	/// Sheet listing the federal and provincial forms with their state: clicking a form marks it to
	/// be added (not loaded) or removed (loaded); OK hands the marks to the caller.
	/// </summary>
	[Register("TaxForms")]
	public class TaxForms : NSWindowController
	{
		private readonly List<ZenleRexForm> _forms = new List<ZenleRexForm>();
		private bool _ok;

		[Outlet]
		NSTableView _formList { get; set; }

		public TaxForms(IntPtr handle) : base(handle)
		{
		}

		public TaxForms(ZenleRexForms federal, ZenleRexForms provincial) : base("TaxForms")
		{
			foreach (ZenleRexForms set in new[] { federal, provincial })
				if (set != null)
					foreach (ZenleRexForm f in set.AllForms)
						if (f != null && (f.removable || !f.loaded))
							_forms.Add(f);
		}

		public override void WindowDidLoad()
		{
			base.WindowDidLoad();
			_formList.DataSource = new Rows(this);
		}

		public IList<ZenleRexForm> Forms
		{
			get { return _forms.AsReadOnly(); }
		}

		public bool ShowModal(NSWindow parent)
		{
			_ok = false;
			_formList.ReloadData();
			NSApplication.SharedApplication.BeginSheet(Window, parent);
			NSApplication.SharedApplication.RunModalForWindow(Window);
			return _ok;
		}

		/// <summary>A click on a form toggles its mark.</summary>
		[Action("formClicked:")]
		public void FormClicked(NSObject sender)
		{
			int row = _formList.SelectedRow;
			if (row >= 0 && row < _forms.Count)
				_forms[row].changed = !_forms[row].changed;
		}

		[Action("okClicked:")]
		public void OkClicked(NSObject sender)
		{
			_ok = true;
			Close(sender);
		}

		[Action("cancelClicked:")]
		public void CancelClicked(NSObject sender)
		{
			foreach (ZenleRexForm f in _forms)
				f.changed = false;
			Close(sender);
		}

		private void Close(NSObject sender)
		{
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(Window);
			Window.OrderOut(sender);
		}

		private class Rows : NSTableViewDataSource
		{
			private readonly TaxForms _owner;

			public Rows(TaxForms owner) { _owner = owner; }

			public override int GetRowCount(NSTableView tableView)
			{
				return _owner._forms.Count;
			}

			public override NSObject GetObjectValue(NSTableView tableView, NSTableColumn tableColumn, int row)
			{
				ZenleRexForm f = _owner._forms[row];
				bool shown = f.loaded != f.changed;
				return new NSString((shown ? "[x] " : "[ ] ") + (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH ? f.Description : f.ShortDesc));
			}
		}
	}
}
