using System;
using ZenleRex.TaxEngine2014;

namespace ZenleRex
{
	/// <summary>
	/// The kinds of tax file schema a program version writes (the engine's own
	/// ZenleRex.TaxEngine2014.ProductVersionType names the filing edition instead).
	/// </summary>
	public enum ProductVersionType
	{
		/// <summary>Desktop program: file type 3.</summary>
		Desktop = 3,
		/// <summary>Enterprise web service version: file type 5.</summary>
		EnterpriseWebService = 5,
		/// <summary>Enterprise desktop version, with its administration section: file type 6.</summary>
		EnterpriseDesktop = 6
	}

	/// <summary>
	/// Checks that an opened tax file has the schema of a program kind (the file type kept in the
	/// file's information table).
	/// </summary>
	public static class SchemaVersion
	{
		/// <summary>Throws when the file is not of the kind asked.</summary>
		public static void VersionCheck(SQLiteDbDriver drv, ProductVersionType kind)
		{
			string expected = ((int)kind).ToString(System.Globalization.CultureInfo.InvariantCulture);
			if (drv.XType != expected)
				throw new Exception("The file schema (type " + drv.XType + ") is not the " + kind + " schema (type " + expected + ")");
		}
	}
}
