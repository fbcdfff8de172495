using System;
using MonoMac.Foundation;

namespace ElbeNor
{
	/// <summary>
	/// Sheet of the other income of line 130: one row of L130Details per amount, which the engine adds
	/// into line 130.
	/// </summary>
	[Register("T1Line130")]
	public class T1Line130 : EditAmountList
	{
		public T1Line130(IntPtr handle) : base(handle)
		{
		}

		public T1Line130() : base("T1Line130", "L130Details")
		{
		}
	}
}
