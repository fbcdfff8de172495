using System;
using MonoMac.Foundation;
using MonoMac.AppKit;

namespace ElbeNor
{
	/// <summary>
	/// Sheet of the Optimizer window: shown over the editor until OK or Cancel ends it.
	/// </summary>
	[Register("Optimizer")]
	public class Optimizer : NSWindowController
	{
		public Optimizer(IntPtr handle) : base(handle)
		{
		}

		public Optimizer() : base("Optimizer")
		{
		}

		/// <summary>The optimizer shares amounts between spouses: it needs the current return linked with its spouse's.</summary>
		public static bool CanInvoke
		{
			get
			{
				ZenleRex.TaxEngine2014.TaxEngineManager mgr = ZenleRex.TaxEngine2014.TaxApplication.CurrentEngineManager;
				return mgr != null && mgr.IsLinkedReturns;
			}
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
