using System;
using MonoMac.Foundation;
using MonoMac.AppKit;

namespace ElbeNor
{
	/// <summary>
	/// Sheet of the T1Line115 window: shown over the editor until OK or Cancel ends it.
	/// </summary>
	[Register("T1Line115")]
	public class T1Line115 : NSWindowController
	{
		public T1Line115(IntPtr handle) : base(handle)
		{
		}

		public T1Line115() : base("T1Line115")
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
