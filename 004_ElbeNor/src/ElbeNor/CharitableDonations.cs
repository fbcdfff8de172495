using System;
using MonoMac.Foundation;

namespace ElbeNor
{
	/// <summary>
	/// Sheet of the charitable donations: one row of S9Details per receipt, which the engine sums into
	/// Schedule 9.
	/// </summary>
	[Register("CharitableDonations")]
	public class CharitableDonations : EditAmountList
	{
		public CharitableDonations(IntPtr handle) : base(handle)
		{
		}

		public CharitableDonations() : base("CharitableDonations", "S9Details")
		{
		}
	}
}
