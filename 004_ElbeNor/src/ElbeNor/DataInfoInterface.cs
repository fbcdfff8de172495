using MonoMac.AppKit;

namespace ElbeNor
{
	/// <summary>
	/// A page that GenericDialog hosts: it reads the return on Init, and writes it on Commit or drops
	/// its changes on Cancel.
	/// </summary>
	public interface DataInfoInterface
	{
		void SetParent(NSWindow topWin);
		void Init();
		void Commit();
		void Cancel();
	}
}
