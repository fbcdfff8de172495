using ZenleRex.TaxEngine2014;

namespace ZenleRex
{
	/// <summary>
	/// The list of open returns as TaxReturnsMgr and MainWindow see it (TaxExplorer implements it).
	/// </summary>
	public interface ITaxExplorer
	{
		int ReturnsCount { get; }
		void AddReturn(string name, int sin, TaxProcessor proc);
		void LinkReturn(string returnName, string name, int sin, TaxProcessor proc);
		bool SinExists(int sin);
		void Select(int index);
	}
}
