namespace A
{
	public partial class MK
	{
		/// <summary>
		/// Called once, a few seconds after start (a.TA). Which guidance table it raised is not in
		/// the first commit, so it raises none and leaves the zoom (a.DA) as it finds it.
		/// </summary>
		public static void IA(bool show)
		{
		}
	}
}
