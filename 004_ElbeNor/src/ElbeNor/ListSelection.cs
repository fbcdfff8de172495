using System;
using MonoMac.Foundation;
using MonoMac.AppKit;
using ZenleRex.TaxEngine2014;

namespace ElbeNor
{
	/// <summary>
	/// Sheet that sets a code field of a form (a TPS or NAICS code): it shows the cell's code, and
	/// OK writes the code entered back to the cell.
	/// </summary>
	[Register("ListSelection")]
	public class ListSelection : NSWindowController
	{
		private readonly ZenleRex.ListSelectionType _type;
		private readonly string _table;
		private readonly string _column;
		private readonly int _row;

		[Outlet]
		NSTextField _code { get; set; }

		public ListSelection(IntPtr handle) : base(handle)
		{
		}

		public ListSelection(ZenleRex.ListSelectionType type, string table, string column, int row) : base("ListSelection")
		{
			_type = type;
			_table = table;
			_column = column;
			_row = row;
		}

		public void ShowModal(NSWindow parent)
		{
			NSWindow window = Window;	// loads the sheet's nib, which connects _code
			_code.StringValue = TaxApplication.CurrentEngineManager.GetString(_table, _column, _row);
			NSApplication.SharedApplication.BeginSheet(Window, parent);
			NSApplication.SharedApplication.RunModalForWindow(Window);
		}

		[Action("okClicked:")]
		public void OkClicked(NSObject sender)
		{
			TaxApplication.CurrentEngineManager.SetData(_table, _column, _row, _code.StringValue.Trim());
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
	}
}
