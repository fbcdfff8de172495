using System;
using MonoMac.Foundation;
using MonoMac.AppKit;

namespace ElbeNor
{
	/// <summary>
	/// Sheet of the Options window: shown over the editor until OK or Cancel ends it.
	/// </summary>
	[Register("Options")]
	public class Options : NSWindowController
	{
		public Options(IntPtr handle) : base(handle)
		{
		}

		public Options() : base("Options")
		{
		}

		public void ShowModal(NSWindow parent)
		{
			NSApplication.SharedApplication.BeginSheet(Window, parent);
			NSApplication.SharedApplication.RunModalForWindow(Window);
		}

		[Action("okClicked:")]
		void OkClicked(NSObject sender)
		{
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
