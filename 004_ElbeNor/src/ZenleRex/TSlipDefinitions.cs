using System.Data;
using ZenleRex.Forms;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine2014;

namespace ZenleRex
{
	/// <summary>
	/// The T slip and releve forms: each slip name is a table of the return, one row per slip, and
	/// its form shows one field per column of that table (the slip's boxes).
	/// </summary>
	public static class TSlipDefinitions
	{
		/// <summary>
		/// Federal slips shown and printed, with the tables the engine reads them from (T1OP: the T4
		/// slip; R62OP: RC62; T5008: t5008data, the table Schedule 3 sums).
		/// </summary>
		private static readonly string[,] Federal =
		{
			{ TaxFormMacAppStrings.TslipT1OP, "T4" },
			{ TaxFormMacAppStrings.TslipT3, "UserT3" },
			{ TaxFormMacAppStrings.TslipT5013, "T5013" },
			{ TaxFormMacAppStrings.TslipT4PS, "UserT4PS" },
			{ TaxFormMacAppStrings.TslipT4A, "UserT4A" },
			{ TaxFormMacAppStrings.TslipT4ASCP, "T4ARCA" },
			{ TaxFormMacAppStrings.TslipT4AOAS, "UserT4AOAS" },
			{ TaxFormMacAppStrings.TslipT4AP, "UserT4AP" },
			{ TaxFormMacAppStrings.TslipT4AOASourcePage1, "UserT4AOAS" },
			{ TaxFormMacAppStrings.TslipT4AOASourcePage2, "UserT4AOAS" },
			{ TaxFormMacAppStrings.TslipT4AOASourcePage3, "UserT4AOAS" },
			{ TaxFormMacAppStrings.TslipT4EDA, "UserT4E" },
			{ TaxFormMacAppStrings.TslipT4RSP, "UserT4RSP" },
			{ TaxFormMacAppStrings.TslipT4RIFSummary, "UserT4RIF" },
			{ TaxFormMacAppStrings.TslipT5007, "UserT5007" },
			{ TaxFormMacAppStrings.TslipT5008, "t5008data" },
			{ TaxFormMacAppStrings.TslipR62OP, "RC62" },
			{ TaxFormMacAppStrings.TslipBankingT5, "T5" },
		};

		/// <summary>Quebec releves, with their tables.</summary>
		private static readonly string[,] Quebec =
		{
			{ TaxFormMacAppStrings.ReleveSlip, "RL1" },
		};

		/// <summary>Table of a slip form, or null for a name that is no slip.</summary>
		public static string TableOf(string form)
		{
			foreach (string[,] set in new[] { Federal, Quebec })
				for (int i = 0; i < set.GetLength(0); i++)
					if (set[i, 0] == form)
						return set[i, 1];
			return null;
		}

		/// <summary>Adds the form of slip indx of a slip kind (nothing for an unknown slip).</summary>
		public static void AddTslipDisplayInfo(ZenleRexDynamicFormMgr mgr, TaxEngineManager engine, string form, int indx)
		{
			string table = TableOf(form);
			DataTable dt = table == null ? null : engine.FindTable(table);
			if (dt != null)
				mgr.FormList.Add(SlipForm(dt, indx));
		}

		/// <summary>Adds the form of every federal slip entered (a row with a value) for printing.</summary>
		public static void AddTslipPrintInfo(ZenleRexDynamicFormMgr mgr, TaxEngineManager engine)
		{
			AddPrinted(mgr, engine, Federal);
		}

		/// <summary>Adds the form of every releve entered for printing.</summary>
		public static void AddTslipPrintInfo_QC(ZenleRexDynamicFormMgr mgr, TaxEngineManager engine)
		{
			AddPrinted(mgr, engine, Quebec);
		}

		private static void AddPrinted(ZenleRexDynamicFormMgr mgr, TaxEngineManager engine, string[,] set)
		{
			for (int i = 0; i < set.GetLength(0); i++)
			{
				// A table shared by several slip names prints once, under its first name.
				if (TableOf(set[i, 0]) != set[i, 1] || IndexOfTable(set, set[i, 1]) != i)
					continue;
				DataTable dt = engine.FindTable(set[i, 1]);
				if (dt == null)
					continue;
				for (int row = 0; row < dt.Rows.Count; row++)
					if (HasValue(dt.Rows[row]))
						mgr.FormList.Add(SlipForm(dt, row));
			}
		}

		private static int IndexOfTable(string[,] set, string table)
		{
			for (int i = 0; i < set.GetLength(0); i++)
				if (set[i, 1] == table)
					return i;
			return -1;
		}

		private static bool HasValue(DataRow row)
		{
			foreach (DataColumn c in row.Table.Columns)
			{
				object v = row[c];
				if (v == null || v == System.DBNull.Value)
					continue;
				if (v is double ? (double)v != 0 : v.ToString().Trim().Length > 0 && v.ToString() != "0")
					return true;
			}
			return false;
		}

		private static TaxComponentWinCollection SlipForm(DataTable dt, int row)
		{
			TaxComponentWinCollection form = new TaxComponentWinCollection();
			foreach (DataColumn c in dt.Columns)
				form.Add(new TaxFormWinFormComponent { TableName = dt.TableName, ColumnName = c.ColumnName, Row = row, RowId = row });
			return form;
		}
	}
}
