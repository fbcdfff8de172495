using System;
using MonoMac.Foundation;

namespace ElbeNor
{
	/// <summary>
	/// Sheet of the RRSP contributions: one row of RRSP1Details per contribution, which the engine
	/// sums into Schedule 7 (UserSchedule7).
	/// </summary>
	[Register("RRSPWindow")]
	public class RRSPWindow : EditAmountList
	{
		public RRSPWindow(IntPtr handle) : base(handle)
		{
		}

		public RRSPWindow() : base("RRSPWindow", "RRSP1Details")
		{
		}
	}
}
