using System;
using System.Data;
using ZenleRex.Forms;
using ZenleRex.TaxEngine2014;

namespace ElbeNor
{
	/// <summary>
	/// Opens the forms of the return that hold data and closes the removable ones that hold none. A
	/// form's data is the engine table its page writes: T1135_AT1 to T1135_AT7 for the T1135
	/// attachment forms, else the table of its name.
	/// </summary>
	public class FormsChecker
	{
		private readonly TaxProcessor _processor;

		public FormsChecker(TaxProcessor processor)
		{
			_processor = processor;
		}

		private static TaxEngineManager Engine
		{
			get { return TaxApplication.CurrentEngineManager; }
		}

		/// <summary>True when a row of the form's table holds a value.</summary>
		public bool IsUsed(ZenleRexForm form)
		{
			DataTable t = Engine.FindTable(form is ZenleRexT1135AttachForm ? "T1135_AT" + form.name.Substring(form.name.IndexOf('_') + 1) : form.name);
			if (t == null)
				return false;
			foreach (DataRow row in t.Rows)
				foreach (DataColumn c in t.Columns)
				{
					object v = row[c];
					if (v == null || v == DBNull.Value || c.ColumnName == TaxEngineManager.ROW_COLUMN)
						continue;
					if (v is double ? (double)v != 0 : v.ToString().Trim().Length > 0 && v.ToString() != "0")
						return true;
				}
			return false;
		}

		public void OpenUnusedForms(ZenleRexForms federal, ZenleRexForms provincial)
		{
			foreach (ZenleRexForms set in new[] { federal, provincial })
				if (set != null)
					foreach (ZenleRexForm f in set.AllForms)
						if (f != null && !f.loaded && IsUsed(f))
							set.AddForm(f.name);
		}

		public void CloseUnusedForms(ZenleRexForms federal, ZenleRexForms provincial)
		{
			foreach (ZenleRexForms set in new[] { federal, provincial })
				if (set != null)
					foreach (ZenleRexForm f in set.AllForms)
						if (f != null && f.loaded && f.removable && !IsUsed(f))
							set.RemoveForm(f.name);
		}
	}
}
