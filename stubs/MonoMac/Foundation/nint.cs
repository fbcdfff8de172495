// Stand-in for MonoMac: the native-sized integer some handle constructors take; converts to and from IntPtr and int.
using System;

namespace MonoMac.Foundation
{
	public struct nint
	{
		readonly long value;

		public nint(long value) { this.value = value; }

		public static implicit operator nint(int v) { return new nint(v); }
		public static implicit operator nint(long v) { return new nint(v); }
		public static implicit operator nint(IntPtr v) { return new nint(v.ToInt64()); }
		public static implicit operator IntPtr(nint v) { return new IntPtr(v.value); }
		public static explicit operator int(nint v) { return (int)v.value; }
		public static implicit operator long(nint v) { return v.value; }

		public override string ToString() { return value.ToString(); }
	}
}
