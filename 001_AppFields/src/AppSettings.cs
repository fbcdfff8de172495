using System.Data;

namespace App.Fields
{
	/// <summary>The return the program has open: its data and its filing status.</summary>
	public static class AppSettings
	{
		public static FormHost IY = new FormHost(new DataSet());

		public static FilingStatus C = FilingStatus.Single;
	}
}
