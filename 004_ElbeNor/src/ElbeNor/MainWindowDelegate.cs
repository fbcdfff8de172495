using MonoMac.Foundation;
using MonoMac.AppKit;

namespace ElbeNor
{
	/// <summary>
	/// Delegate of the editor window: it closes only once every open return was closed (each asks
	/// to be saved first).
	/// </summary>
	public class MainWindowDelegate : NSWindowDelegate
	{
		private readonly MainWindow _mainWindow;

		public MainWindowDelegate(MainWindow mainWindow)
		{
			_mainWindow = mainWindow;
		}

		public override bool WindowShouldClose(NSObject sender)
		{
			return _mainWindow.DoExit();
		}
	}
}
