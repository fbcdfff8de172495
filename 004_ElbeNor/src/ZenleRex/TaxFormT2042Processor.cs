using System;
using System.Data;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine2014;

namespace ZenleRex
{
	/// <summary>
	/// The T2042 (farming income) statements, one row each: copy a statement to the linked spouse's
	/// return, or clear it, as the T776 statements do.
	/// </summary>
	public static class TaxFormT2042Processor
	{
		private static bool Kept(DataColumn c)
		{
			return c.ColumnName == DbConstant.INDEX_ID_STR || c.ColumnName == "SIN";
		}

		/// <summary>Copies statement row_id to the same statement of the spouse's return; false when the returns are not linked.</summary>
		public static bool CopyToSpouceReturn(TaxEngineManager engMgr, int row_id)
		{
			if (!engMgr.IsLinkedReturns)
			{
				engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.FormCopyLinkError);
				return false;
			}
			TaxEngineManager spouseEngMgr = TaxApplication.EngineForId(engMgr.SpouseReturnId);
			DataTable table = engMgr.FindTable(TaxForm.FORM_T2042_TABLE);
			if (spouseEngMgr == null || table == null || row_id >= table.Rows.Count)
				return false;
			try
			{
				spouseEngMgr.SuspendProcessing(TaxForm.FORM_T2042_TABLE);
				foreach (DataColumn c in table.Columns)
					if (!Kept(c))
						spouseEngMgr.SetData(TaxForm.FORM_T2042_TABLE, c.ColumnName, row_id, engMgr.GetData(TaxForm.FORM_T2042_TABLE, c.ColumnName, row_id));
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				spouseEngMgr.ResumeProcessing(TaxForm.FORM_T2042_TABLE);
			}
			spouseEngMgr.RefreshTable(TaxForm.FORM_T2042_TABLE);
			return true;
		}

		/// <summary>Blanks statement row_id (its row index stays).</summary>
		public static bool ClearForm(TaxEngineManager engMgr, int row_id)
		{
			DataTable table = engMgr.FindTable(TaxForm.FORM_T2042_TABLE);
			if (table == null || row_id >= table.Rows.Count)
				return false;
			try
			{
				engMgr.SuspendProcessing(TaxForm.FORM_T2042_TABLE);
				foreach (DataColumn c in table.Columns)
					if (c.ColumnName != DbConstant.INDEX_ID_STR)
						engMgr.SetData(TaxForm.FORM_T2042_TABLE, c.ColumnName, row_id, string.Empty);
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				engMgr.ResumeProcessing(TaxForm.FORM_T2042_TABLE);
			}
			engMgr.RefreshTable(TaxForm.FORM_T2042_TABLE);
			return true;
		}
	}
}
