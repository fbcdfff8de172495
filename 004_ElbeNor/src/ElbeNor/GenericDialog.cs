using System;
using MonoMac.Foundation;
using MonoMac.AppKit;

namespace ElbeNor
{
	/// <summary>
	/// Sheet with OK and Cancel that hosts one DataInfoInterface page (an NSViewController's view).
	/// OK commits the page, Cancel drops its changes.
	/// </summary>
	[Register("GenericDialog")]
	public class GenericDialog : NSWindowController
	{
		private DataInfoInterface _client;
		private bool _ok;

		public GenericDialog(IntPtr handle) : base(handle)
		{
		}

		public GenericDialog() : base("GenericDialog")
		{
		}

		public void SetClient(DataInfoInterface client)
		{
			_client = client;
			NSViewController controller = client as NSViewController;
			if (controller != null)
				Window.ContentView.AddSubview(controller.View);
		}

		/// <summary>Shows the page as a sheet of parent; true when it ended with OK.</summary>
		public bool ShowModal(NSWindow parent)
		{
			_ok = false;
			_client.SetParent(Window);
			_client.Init();
			NSApplication.SharedApplication.BeginSheet(Window, parent);
			NSApplication.SharedApplication.RunModalForWindow(Window);
			return _ok;
		}

		[Action("okClicked:")]
		public void OkClicked(NSObject sender)
		{
			_client.Commit();
			_ok = true;
			Close(sender);
		}

		[Action("cancelClicked:")]
		public void CancelClicked(NSObject sender)
		{
			_client.Cancel();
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
