using ZenleRex.Graphics;
using ZenleRex.TaxEngine2014;

namespace ElbeNor
{
	/// <summary>Redraws every open form from the current return (after the dependants changed).</summary>
	public static class FormRefresher
	{
		public static void RefreshAll()
		{
			TaxApplication.CurrentEngineManager.RefreshReturn();
			TaxFormScrollableCanves.NeedsRefresh();
		}
	}
}
