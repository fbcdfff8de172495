using ZenleRex.TaxEngine2014;

namespace ZenleRex.Graphics
{
	/// <summary>
	/// A form component bound to one cell of the return: table, column and row. Links and buttons of
	/// the forms hand themselves to FormLinkHandler.GotoForm as the sender.
	/// </summary>
	public class TaxFormWinFormComponent : TaxFormComponent
	{
		public string TableName { get; set; }
		public string ColumnName { get; set; }
		public int Row { get; set; }
		/// <summary>Id of the row in its table (the row index for tables without their own id).</summary>
		public int RowId { get; set; }
	}

	/// <summary>A button of a form.</summary>
	public class TaxFormBaseButton : TaxFormWinFormComponent
	{
		public string Title { get; set; }
		/// <summary>The link or action id the button raises.</summary>
		public string FunctionName { get; set; }
	}

	/// <summary>A button of a Mac form page: may show an image and carries a tag.</summary>
	public class TaxFormButton : TaxFormBaseButton
	{
		public MonoMac.AppKit.NSImage Image { get; set; }
		public int Tag { get; set; }
	}

	/// <summary>Writes a component's choices back to its cell.</summary>
	public static class TaxFormBaseControlBindConverter
	{
		/// <summary>Binds the dependant to the component's cell, or frees the cell when it already holds that dependant.</summary>
		public static void ToggleDependant(TaxFormWinFormComponent comp, int personId)
		{
			TaxEngineManager mgr = TaxApplication.CurrentEngineManager;
			string current = mgr.GetData(comp.TableName, comp.ColumnName, comp.Row).ToString();
			mgr.SetData(comp.TableName, comp.ColumnName, comp.Row, current == personId.ToString() ? string.Empty : personId.ToString());
		}

		/// <summary>Frees the component's cell of any dependant.</summary>
		public static void DisableDependant(TaxFormWinFormComponent comp)
		{
			TaxApplication.CurrentEngineManager.SetData(comp.TableName, comp.ColumnName, comp.Row, string.Empty);
		}
	}
}
