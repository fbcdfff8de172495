using System;
using MonoMac.Foundation;

namespace ElbeNor
{
	/// <summary>
	/// Sheet of the other employment income of line 104: one row of L104Details per amount, which the
	/// engine adds into line 104.
	/// </summary>
	[Register("T1Line104")]
	public class T1Line104 : EditAmountList
	{
		public T1Line104(IntPtr handle) : base(handle)
		{
		}

		public T1Line104() : base("T1Line104", "L104Details")
		{
		}
	}
}
