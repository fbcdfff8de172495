using System;
using System.Data;
using MonoMac.Foundation;
using MonoMac.AppKit;
using ZenleRex.TaxEngine2014;

namespace ElbeNor
{
	/// <summary>
	/// Sheet listing the rows of a detail table of the return (one amount each): rows can be added
	/// (with the amount typed) and removed when the list is editable. ShowModal is true when the
	/// sheet ended with OK. The amount goes to the column the engine sums in a detail table.
	/// </summary>
	[Register("EditAmountList")]
	public class EditAmountList : NSWindowController
	{
		private readonly string _table;
		private readonly bool _editable;
		private bool _ok;

		/// <summary>Column of a detail row's amount, the one the engine's detail sums read.</summary>
		private static readonly string AmountColumn = global::A.FI.M(29875);

		[Outlet]
		NSTableView _amountList { get; set; }

		[Outlet]
		NSTextField _amount { get; set; }

		public EditAmountList(IntPtr handle) : base(handle)
		{
		}

		public EditAmountList(string table, bool editable) : base("EditAmountList")
		{
			_table = table;
			_editable = editable;
		}

		/// <summary>A sheet of its own nib over the rows of a detail table.</summary>
		protected EditAmountList(string nibName, string table) : base(nibName)
		{
			_table = table;
			_editable = true;
		}

		public override void WindowDidLoad()
		{
			base.WindowDidLoad();
			_amountList.DataSource = new Rows(this);
		}

		private DataTable Table
		{
			get { return TaxApplication.CurrentEngineManager.FindTable(_table); }
		}

		public bool ShowModal(NSWindow parent)
		{
			_ok = false;
			NSWindow window = Window;	// loads the nib, which connects the list
			_amountList.ReloadData();
			NSApplication.SharedApplication.BeginSheet(Window, parent);
			NSApplication.SharedApplication.RunModalForWindow(Window);
			return _ok;
		}

		[Action("addClicked:")]
		public void AddClicked(NSObject sender)
		{
			if (_editable)
			{
				TaxEngineManager mgr = TaxApplication.CurrentEngineManager;
				mgr.SetData(_table, AmountColumn, mgr.AddRow(_table), AdditionInfo.ConvertToDouble(_amount.StringValue));
				FormRefresher.RefreshAll();
				_amountList.ReloadData();
			}
		}

		[Action("removeClicked:")]
		public void RemoveClicked(NSObject sender)
		{
			DataTable t = Table;
			int row = _amountList.SelectedRow;
			if (_editable && t != null && row >= 0 && row < t.Rows.Count)
			{
				t.Rows.RemoveAt(row);
				FormRefresher.RefreshAll();
				_amountList.ReloadData();
			}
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
			private readonly EditAmountList _owner;

			public Rows(EditAmountList owner) { _owner = owner; }

			public override int GetRowCount(NSTableView tableView)
			{
				DataTable t = _owner.Table;
				return t == null ? 0 : t.Rows.Count;
			}

			public override NSObject GetObjectValue(NSTableView tableView, NSTableColumn tableColumn, int row)
			{
				DataTable t = _owner.Table;
				string col = tableColumn == null ? null : tableColumn.Identifier;
				object v = col != null && t.Columns.Contains(col) ? t.Rows[row][col] : t.Rows[row][0];
				return new NSString(Convert.ToString(v));
			}
		}
	}
}
