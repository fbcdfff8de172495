using System;
using MonoMac.Foundation;
using MonoMac.AppKit;

namespace ElbeNor
{
	/// <summary>
	/// Sheet of the CPT30Info window: shown over the editor until OK or Cancel ends it.
	/// </summary>
	[Register("CPT30Info")]
	public class CPT30Info : NSWindowController
	{
		public CPT30Info(IntPtr handle) : base(handle)
		{
		}

		public CPT30Info() : base("CPT30Info")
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
