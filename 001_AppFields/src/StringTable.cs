using System.Globalization;

namespace App.Fields
{
	/// <summary>
	/// The hidden string table of this part. The table itself is not shipped: each number gives a
	/// stable token made from it, so equal numbers give equal strings.
	/// </summary>
	public static class StringTable
	{
		public static string M(int n)
		{
			return "S" + n.ToString(CultureInfo.InvariantCulture);
		}
	}
}
