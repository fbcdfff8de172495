/*
 * Subclass of ESB that fixes base arguments and ignores GT calls.
 */
namespace A
{
	public class UWR : ESB
	{
		public UWR(RMR owner) : base(owner, 0, false)
		{ }
		/// <summary>
		/// Empty body, so any value passed here has no effect.
		/// </summary>
		protected override void GT(bool value)
		{}
	}
}
