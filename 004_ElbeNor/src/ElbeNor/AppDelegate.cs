using System;
using MonoMac.Foundation;
using MonoMac.AppKit;
using MonoMac.ObjCRuntime;

namespace ElbeNor
{
	/// <summary>
	/// The application's delegate (created by the main nib): at launch it loads the main window, and
	/// it keeps the menu in step with the open returns and the recent files.
	/// </summary>
	[Register("AppDelegate")]
	public class AppDelegate : NSApplicationDelegate
	{
		private MainWindowController _mainWindowController;

		/// <summary>Menu items that act on an open return.</summary>
		[Outlet]
		NSMenuItem _saveMenuItem { get; set; }

		[Outlet]
		NSMenuItem _saveAsMenuItem { get; set; }

		[Outlet]
		NSMenuItem _closeMenuItem { get; set; }

		[Outlet]
		NSMenuItem _printMenuItem { get; set; }

		/// <summary>The four recent-return items of the File menu.</summary>
		[Outlet]
		NSMenuItem _recent1 { get; set; }

		[Outlet]
		NSMenuItem _recent2 { get; set; }

		[Outlet]
		NSMenuItem _recent3 { get; set; }

		[Outlet]
		NSMenuItem _recent4 { get; set; }

		public AppDelegate(IntPtr handle) : base(handle)
		{
		}

		public AppDelegate()
		{
		}

		public MainWindowController MainWindowController
		{
			get { return _mainWindowController; }
		}

		public override void FinishedLaunching(NSObject notification)
		{
			_mainWindowController = new MainWindowController();
			_mainWindowController.Window.MakeKeyAndOrderFront(this);
		}

		public override NSApplicationTerminateReply ApplicationShouldTerminate(NSApplication sender)
		{
			if (_mainWindowController == null || _mainWindowController.Window.DoExit())
				return NSApplicationTerminateReply.Now;
			return NSApplicationTerminateReply.Cancel;
		}

		/// <summary>The menu's commands: each item calls the main window's method it names.</summary>
		[Action("SetPassword:")]
		void SetPassword(NSObject sender)
		{
			_mainWindowController.Window.SetPassword();
		}

		[Action("LinkReturn:")]
		void LinkReturn(NSObject sender)
		{
			_mainWindowController.Window.LinkReturn();
		}

		[Action("UnLinkReturn:")]
		void UnLinkReturn(NSObject sender)
		{
			_mainWindowController.Window.UnLinkReturn();
		}

		[Action("SetOptions:")]
		void SetOptions(NSObject sender)
		{
			_mainWindowController.Window.SetOptions();
		}

		/// <summary>A zoom item's tag is its factor in percent.</summary>
		[Action("Zoom:")]
		void Zoom(NSObject sender)
		{
			_mainWindowController.Window.Zoom(((NSMenuItem)sender).Tag);
		}

		[Action("ShowAboutPanel:")]
		void ShowAboutPanel(NSObject sender)
		{
			_mainWindowController.Window.ShowAboutPanel();
		}

		[Action("OpenUsedForms:")]
		void OpenUsedForms(NSObject sender)
		{
			_mainWindowController.Window.OpenUsedForms();
		}

		[Action("CloseUnusedForms:")]
		void CloseUnusedForms(NSObject sender)
		{
			_mainWindowController.Window.CloseUnusedForms();
		}

		/// <summary>A recent item opens the recent return of its number (1 to 4).</summary>
		[Action("OpenRecentReturn:")]
		void OpenRecentReturn(NSObject sender)
		{
			_mainWindowController.Window.OpenRecentReturn(Array.IndexOf(RecentItems, sender) + 1);
		}

		private NSMenuItem[] ReturnItems
		{
			get { return new[] { _saveMenuItem, _saveAsMenuItem, _closeMenuItem, _printMenuItem }; }
		}

		private NSMenuItem[] RecentItems
		{
			get { return new[] { _recent1, _recent2, _recent3, _recent4 }; }
		}

		/// <summary>A return is open: its menu items apply.</summary>
		public void ReturnOpen()
		{
			foreach (NSMenuItem item in ReturnItems)
				if (item != null)
					item.Enabled = true;
		}

		/// <summary>No return is open.</summary>
		public void MenuNoReturns()
		{
			foreach (NSMenuItem item in ReturnItems)
				if (item != null)
					item.Enabled = false;
		}

		public void DisableRecentReturns()
		{
			foreach (NSMenuItem item in RecentItems)
				if (item != null)
					item.Hidden = true;
		}

		/// <summary>Shows recent file number (1 to 4) under a name.</summary>
		public void SetRencentTitle(int number, string name)
		{
			if (number < 1 || number > 4)
				return;
			NSMenuItem item = RecentItems[number - 1];
			if (item != null)
			{
				item.Title = name;
				item.Hidden = false;
				item.Action = new Selector("OpenRecentReturn:");
				item.Target = this;
			}
		}
	}
}
