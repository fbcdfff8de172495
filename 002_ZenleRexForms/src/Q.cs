using System.Globalization;

namespace A
{
	/// <summary>
	/// The hidden string table of the form sets. The table is not shipped: each number gives a
	/// stable token made from it, so equal numbers give equal strings.
	/// </summary>
	public static class Q
	{
		public static string M(int n)
		{
			return "S" + n.ToString(CultureInfo.InvariantCulture);
		}
	}
}
