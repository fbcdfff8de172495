using System;
using MonoMac.Foundation;
using MonoMac.AppKit;

namespace ElbeNor
{
	/// <summary>
	/// Sheet of the RRSPWindow window: shown over the editor until OK or Cancel ends it.
	/// </summary>
	[Register("RRSPWindow")]
	public class RRSPWindow : NSWindowController
	{
		public RRSPWindow(IntPtr handle) : base(handle)
		{
		}

		public RRSPWindow() : base("RRSPWindow")
		{
		}

		private bool _ok;

		/// <summary>Shows the sheet; true when it ended with OK.</summary>
		public bool ShowModal(NSWindow parent)
		{
			_ok = false;
			NSApplication.SharedApplication.BeginSheet(Window, parent);
			NSApplication.SharedApplication.RunModalForWindow(Window);
			return _ok;
		}

		[Action("okClicked:")]
		void OkClicked(NSObject sender)
		{
			_ok = true;
			Close(sender);
		}

		[Action("cancelClicked:")]
		void CancelClicked(NSObject sender)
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
