// Stand-in for MonoMac (MonoMac.AppKit): windows, panels and their controllers. Windows keep their state (title,
// visibility, frame, content view, delegate) and raise WillClose; nothing is shown. Nib names are loaded by NibLoader.
using System;
using MonoMac.Foundation;

namespace MonoMac.AppKit
{
	public class NSWindow : NSResponder
	{
		public NSWindow() { ContentView = new NSView(); }

		public NSWindow(IntPtr handle) : base(handle) { ContentView = new NSView(); }

		public NSWindow(NSCoder coder) : base(coder) { ContentView = new NSView(); }

		public string Title { get; set; }

		public bool IsVisible { get; set; }

		public NSView ContentView { get; set; }

		public NSColor BackgroundColor { get; set; }

		/// <summary>The controller whose Window this is.</summary>
		public NSWindowController WindowController { get; internal set; }

		NSWindowDelegate windowDelegate;
		EventHandler willClose;

		/// <summary>
		/// The window has one delegate, as in Cocoa: setting Delegate drops the handlers of the window's events, and
		/// adding an event handler replaces a Delegate set before (MonoMac's events live on a delegate of their own).
		/// </summary>
		public NSWindowDelegate Delegate
		{
			get { return windowDelegate; }
			set
			{
				windowDelegate = value;
				willClose = null;
			}
		}

		public event EventHandler WillClose
		{
			add
			{
				windowDelegate = null;
				willClose += value;
			}
			remove { willClose -= value; }
		}

		public void OrderOut(NSObject sender) { IsVisible = false; }

		public void MakeKeyAndOrderFront(NSObject sender) { IsVisible = true; }

		/// <summary>As the close button: asks the delegate's WindowShouldClose, then closes.</summary>
		public void PerformClose(NSObject sender)
		{
			if (Delegate != null && !Delegate.WindowShouldClose(this))
				return;
			Close();
		}

		public void Close()
		{
			if (windowDelegate != null)
				windowDelegate.WillClose(new NSNotification("NSWindowWillCloseNotification", this));
			else if (willClose != null)
				willClose(this, EventArgs.Empty);
			IsVisible = false;
		}
	}

	public class NSPanel : NSWindow
	{
		public bool FloatingPanel { get; set; }

		public bool HidesOnDeactivate { get; set; }
	}

	public class NSWindowDelegate : NSObject
	{
		public virtual bool WindowShouldClose(NSObject sender) { return true; }

		public virtual void WillClose(NSNotification notification) { }
	}

	public class NSWindowController : NSResponder
	{
		readonly string nibName;
		bool nibLoaded;
		NSWindow window;

		public NSWindowController(IntPtr handle) : base(handle) { }

		public NSWindowController(NSCoder coder) : base(coder) { }

		/// <summary>The nib is loaded when Window is first read, as Cocoa does.</summary>
		public NSWindowController(string windowNibName) { nibName = windowNibName; }

		public NSWindowController(NSWindow window) { Window = window; }

		/// <summary>
		/// The window. The first read loads the nib (see NibLoader): its window is the xib's, else an object of the
		/// NSWindow subclass registered under the nib's name, else a plain NSWindow; outlets are connected and
		/// AwakeFromNib sent before WindowDidLoad.
		/// </summary>
		public NSWindow Window
		{
			get
			{
				if (!nibLoaded && window == null && nibName != null)
				{
					nibLoaded = true;
					NSWindow w;
					NibLoader.Load(nibName, this, typeof(NSWindow), out w);
					if (window == null)
						Window = w;
					WindowDidLoad();
				}
				return window;
			}
			set
			{
				window = value;
				if (value != null)
					value.WindowController = this;
			}
		}

		public virtual void WindowDidLoad() { }

		public void Close() { if (Window != null) Window.Close(); }
	}

	public class NSViewController : NSResponder
	{
		readonly string nibName;
		NSView view;

		public NSViewController(IntPtr handle) : base(handle) { }

		/// <summary>The nib is loaded when View is first read, as Cocoa does.</summary>
		public NSViewController(string viewNibName, NSBundle bundle) { nibName = viewNibName; }

		/// <summary>The view. The first read loads the nib (see NibLoader): the xib's view outlet, else a new view; outlets connected, AwakeFromNib sent.</summary>
		public NSView View
		{
			get
			{
				if (view == null && nibName != null)
				{
					view = new NSView();
					NibLoader.Load(nibName, this);
				}
				return view;
			}
			set { view = value; }
		}
	}

	public class NSSavePanel : NSPanel
	{
		public static NSSavePanel SavePanel { get { return new NSSavePanel(); } }

		public string[] AllowedFileTypes { get; set; }

		public NSUrl DirectoryUrl { get; set; }

		public string NameFieldStringValue { get; set; }

		public bool CanHide { get; set; }

		/// <summary>The chosen file; set when RunModal answers OK.</summary>
		public NSUrl Url { get; set; }

		/// <summary>
		/// Shows the panel modally: a ModalSessionStarted handler plays the user and sets Url (choose) or leaves it null
		/// (cancel). Answers 1 when a file was chosen, 0 otherwise.
		/// </summary>
		public int RunModal()
		{
			NSApplication.SharedApplication.RunModalForWindow(this);
			IsVisible = false;
			return Url != null ? 1 : 0;
		}
	}

	public class NSOpenPanel : NSSavePanel
	{
		public static NSOpenPanel OpenPanel { get { return new NSOpenPanel(); } }

		public bool AllowsMultipleSelection { get; set; }
	}
}
