using System;
using MonoMac.Foundation;
using MonoMac.AppKit;

namespace ElbeNor
{
	/// <summary>
	/// Sheet of the T1Lin6802 window: shown over the editor until OK or Cancel ends it.
	/// </summary>
	[Register("T1Lin6802")]
	public class T1Lin6802 : NSWindowController
	{
		public T1Lin6802(IntPtr handle) : base(handle)
		{
		}

		public T1Lin6802() : base("T1Lin6802")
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
