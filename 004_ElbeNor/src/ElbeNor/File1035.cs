using System;
using MonoMac.Foundation;
using MonoMac.AppKit;

namespace ElbeNor
{
	/// <summary>
	/// Sheet that files the T1135 (foreign income verification) on paper: Print prints the T1135
	/// pages of the return through the print view.
	/// </summary>
	[Register("File1035")]
	public class File1035 : NSWindowController
	{
		public File1035(IntPtr handle) : base(handle)
		{
		}

		public File1035() : base("File1035")
		{
		}

		/// <summary>The print view, set up for the current return by the caller.</summary>
		public PrintHelperView _printHelperView { get; set; }

		public void ShowModal(NSWindow parent)
		{
			NSApplication.SharedApplication.BeginSheet(Window, parent);
			NSApplication.SharedApplication.RunModalForWindow(Window);
		}

		[Action("printClicked:")]
		public void PrintClicked(NSObject sender)
		{
			Close(sender);
			_printHelperView.PrintT1135();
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
