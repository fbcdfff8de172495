using System;
using MonoMac.Foundation;
using MonoMac.AppKit;
namespace ElbeNor
{
	[Register("MainWindowController")]
	public class MainWindowController : NSWindowController
	{
		#region Constructors
		
		// Called when created from unmanaged code
		public MainWindowController (nint handle) : base(handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public MainWindowController (NSCoder coder) : base(coder)
		{
			Initialize ();
		}
		
		// Call to load from the XIB/NIB file
		public MainWindowController () : base ("MainWindow")
		{
			Initialize ();
		}
		
		// Shared initialization code
		void Initialize ()
		{
		}
		#endregion
		
		//strongly typed window accessor
		public new MainWindow Window {
			get {
				// Throws InvalidCastException if the loaded window is not a MainWindow.
				return (MainWindow)base.Window;
			}
		}
		
		public override void WindowDidLoad ()
		{
			base.WindowDidLoad ();
		}
	}
}
