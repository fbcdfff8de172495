// Part stand-in: the pages this manager generates are drawn by the form renderer, which is a
// stand-in here (see Graphics/TaxFormPage.cs); it keeps the generated pages' component lists.
using System.Collections;
using ZenleRex.TaxEngine2014;

namespace ZenleRex.Forms
{
	/// <summary>
	/// Builds form pages at run time (slips, condensed and additional print pages) for one return;
	/// FormList holds one TaxComponentWinCollection per generated page.
	/// </summary>
	public class ZenleRexDynamicFormMgr
	{
		private readonly ArrayList formList = new ArrayList();

		public ZenleRexDynamicFormMgr(TaxEngineManager taxEngine) : this(taxEngine, false)
		{
		}

		/// <param name="display">true when the pages are shown on screen, false when they print.</param>
		public ZenleRexDynamicFormMgr(TaxEngineManager taxEngine, bool display)
		{
			TaxEngine = taxEngine;
			Display = display;
		}

		public TaxEngineManager TaxEngine { get; private set; }

		public bool Display { get; private set; }

		/// <summary>The generated pages, in print order.</summary>
		public ArrayList FormList
		{
			get { return formList; }
		}

		/// <summary>
		/// Adds the pages of additional information printed with the records copy; the renderer
		/// stand-in has no page definitions, so none are added.
		/// </summary>
		public void GenerateAdditionalPrintInfo()
		{
		}
	}
}
