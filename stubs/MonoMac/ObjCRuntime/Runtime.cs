// Stand-in for MonoMac (MonoMac.ObjCRuntime): no Objective-C runtime; dlopen finds nothing and selectors are names.
using System;

namespace MonoMac.ObjCRuntime
{
	public static class Dlfcn
	{
		/// <summary>No native libraries are loaded by the stand-in: always IntPtr.Zero, as dlopen gives for a library it cannot load.</summary>
		public static IntPtr dlopen(string path, int mode) { return IntPtr.Zero; }
	}

	/// <summary>An action selector such as "okClicked:"; controls send it to their target.</summary>
	public class Selector
	{
		public Selector(string name) { Name = name; }

		public string Name { get; private set; }

		public override string ToString() { return Name; }
	}
}
