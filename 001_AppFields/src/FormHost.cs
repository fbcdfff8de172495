using System;
using System.Data;

namespace App.Fields
{
	/// <summary>
	/// The data of the return a report prints: one table per form, a column per field and a row
	/// per copy (the field index).
	/// </summary>
	public class FormHost
	{
		/// <summary>Text added to the carry-forward section titles.</summary>
		public static string A = "";

		/// <summary>Tax year of the return.</summary>
		public static int M;

		private readonly DataSet data;

		public FormHost(DataSet data)
		{
			this.data = data;
		}

		/// <summary>
		/// Value of a field of a form (its first copy); 0 when the form, the field or the value is absent.
		/// </summary>
		public double WA(string form, string field)
		{
			DataTable table = XP(form);
			if (table == null || table.Rows.Count == 0 || !table.Columns.Contains(field) || table.Rows[0].IsNull(field))
			{
				return 0;
			}

			return Convert.ToDouble(table.Rows[0][field], System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>The table of a form; null when the return has none.</summary>
		public DataTable XP(string tableName)
		{
			return data.Tables[tableName];
		}
	}
}
