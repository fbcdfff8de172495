// Stand-in for MonoMac (MonoMac.Foundation.NSObject): a managed object with a made-up handle; no Objective-C runtime.
using System;
using System.Threading;

namespace MonoMac.Foundation
{
	public class NSObject : IDisposable
	{
		static long lastHandle;

		public NSObject()
		{
			Handle = new IntPtr(Interlocked.Increment(ref lastHandle));
		}

		public NSObject(IntPtr handle)
		{
			Handle = handle == IntPtr.Zero ? new IntPtr(Interlocked.Increment(ref lastHandle)) : handle;
		}

		public NSObject(NSCoder coder) : this() { }

		public IntPtr Handle { get; private set; }

		/// <summary>Called by the nib stand-in once the outlets of a loaded object are connected.</summary>
		public virtual void AwakeFromNib() { }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) { }
	}

	/// <summary>Archive reader handed to (NSCoder) constructors; holds nothing.</summary>
	public class NSCoder : NSObject
	{
	}

	public class NSNotification : NSObject
	{
		public NSNotification(string name, NSObject obj) { Name = name; Object = obj; }
		public string Name { get; private set; }
		public NSObject Object { get; private set; }
	}
}
