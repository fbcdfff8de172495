// Stand-in for MonoMac (MonoMac.AppKit.NSApplication): runs the launch as the main nib would, then returns; modal
// sessions return at once (no event loop, no window server).
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.ExceptionServices;
using MonoMac.Foundation;
using MonoMac.ObjCRuntime;

namespace MonoMac.AppKit
{
	public class NSApplication : NSResponder
	{
		/// <summary>Answer of RunModalForWindow when the session was stopped with StopModal.</summary>
		public const int StoppedResponse = -1000;

		static NSApplication shared;
		int? stopCode;

		public static NSApplication SharedApplication
		{
			get
			{
				if (shared == null)
					shared = new NSApplication();
				return shared;
			}
		}

		public static void Init()
		{
			if (shared == null)
				shared = new NSApplication();
		}

		/// <summary>
		/// Runs the launch as the main nib would: loads MainMenu (see NibLoader) with the application as owner; when that
		/// gives no delegate, creates the class registered as "AppDelegate" and connects its outlets. Then sends the
		/// delegate FinishedLaunching. There is no event loop: it then returns.
		/// </summary>
		public static void Main(string[] args)
		{
			Init();
			NSApplication app = shared;
			app.Delegate = null; // each call is a new launch (tests may launch more than once in a process)
			NibLoader.Load("MainMenu", app);
			if (app.Delegate == null)
			{
				Type type = NibLoader.FindRegistered("AppDelegate", typeof(NSApplicationDelegate));
				if (type != null)
				{
					NSApplicationDelegate d = (NSApplicationDelegate)NibLoader.Create(type);
					app.Delegate = d;
					NibLoader.Load(null, d);
				}
			}
			if (app.Delegate != null)
				app.Delegate.FinishedLaunching(new NSNotification("NSApplicationDidFinishLaunchingNotification", app));
		}

		public NSApplicationDelegate Delegate { get; set; }

		public NSObject WeakDelegate
		{
			get { return Delegate; }
			set { Delegate = (NSApplicationDelegate)value; }
		}

		/// <summary>The window of the modal session running now, or null.</summary>
		NSWindow modalWindow;

		/// <summary>
		/// Raised (stand-in only) when a modal session starts, with the modal window (or the NSAlert) as sender: there is
		/// no user, so a handler plays one (fills controls, sends actions, calls StopModal). Without one the session
		/// returns at once.
		/// </summary>
		public event EventHandler ModalSessionStarted;

		/// <summary>Shows the sheet on the document window (the sheet becomes visible).</summary>
		public void BeginSheet(NSWindow sheet, NSWindow docWindow)
		{
			sheet.IsVisible = true;
		}

		/// <summary>Ends the sheet's attachment; as in Cocoa, OrderOut hides it.</summary>
		public void EndSheet(NSWindow sheet)
		{
		}

		/// <summary>Runs a modal session: returns the code given to StopModalWithCode, StoppedResponse after StopModal or when nothing stops it.</summary>
		public int RunModalForWindow(NSWindow window)
		{
			return RunModalSession(window, window, StoppedResponse);
		}

		/// <summary>
		/// A modal session with no event loop: raises ModalSessionStarted (sender: the window, or the alert) and returns the
		/// code a handler stopped the session with, else defaultCode.
		/// </summary>
		internal int RunModalSession(NSObject subject, NSWindow window, int defaultCode)
		{
			NSWindow outer = modalWindow;
			int? outerCode = stopCode;
			modalWindow = window;
			stopCode = null;
			window.IsVisible = true;
			try
			{
				EventHandler h = ModalSessionStarted;
				if (h != null)
					h(subject, EventArgs.Empty);
				return stopCode ?? defaultCode;
			}
			finally
			{
				modalWindow = outer;
				stopCode = outerCode;
			}
		}

		public void StopModal() { StopModalWithCode(StoppedResponse); }

		public void StopModalWithCode(int code)
		{
			if (modalWindow != null)
				stopCode = code;
		}

		/// <summary>Stops the event loop; there is none here, so Main has returned or will return.</summary>
		public void Stop(NSObject sender) { }

		/// <summary>Asks the delegate whether the application may end. The process is not ended here: Main returns.</summary>
		public void Terminate(NSObject sender)
		{
			if (Delegate != null)
				Delegate.ApplicationShouldTerminate(this);
		}

		/// <summary>Sends an action to a target: calls the target's method exported under that selector.</summary>
		public bool SendAction(Selector action, NSObject target, NSObject sender)
		{
			if (action == null || target == null)
				return false;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ExportAttribute e = (ExportAttribute)Attribute.GetCustomAttribute(m, typeof(ExportAttribute), false);
					if (e == null || e.Selector != action.Name)
						continue;
					try
					{
						m.Invoke(target, m.GetParameters().Length == 0 ? new object[0] : new object[] { sender });
					}
					catch (TargetInvocationException ex)
					{
						ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
					}
					return true;
				}
			return false;
		}
	}

	public enum NSApplicationTerminateReply
	{
		Cancel = 0,
		Now = 1,
		Later = 2,
	}

	public class NSApplicationDelegate : NSObject
	{
		public NSApplicationDelegate() { }

		public NSApplicationDelegate(IntPtr handle) : base(handle) { }

		public virtual void FinishedLaunching(NSObject notification) { }

		public virtual NSApplicationTerminateReply ApplicationShouldTerminate(NSApplication sender) { return NSApplicationTerminateReply.Now; }
	}

	public class NSResponder : NSObject
	{
		public NSResponder() { }

		public NSResponder(IntPtr handle) : base(handle) { }

		public NSResponder(NSCoder coder) : base(coder) { }
	}

	/// <summary>The one screen of the stand-in: 1440 x 900 points, display number 1.</summary>
	public class NSScreen : NSObject
	{
		static readonly NSScreen main = new NSScreen();
		readonly NSDictionary description = new NSDictionary();

		NSScreen()
		{
			description["NSDeviceSize"] = NSValue.FromSizeF(new SizeF(1440, 900));
			description["NSScreenNumber"] = NSValue.ValueFromPointer(new IntPtr(1));
		}

		public static NSScreen MainScreen { get { return main; } }

		public NSDictionary DeviceDescription { get { return description; } }
	}
}
