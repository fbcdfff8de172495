using ZenleRex.TaxEngine2014;

namespace ZenleRex
{
	/// <summary>
	/// Callbacks of TaxReturnsMgr into the window that shows the returns (MainWindow implements it).
	/// </summary>
	public interface ITaxReturnsMgr
	{
		ITaxExplorer TaxFileExplorer { get; }
		bool Enterprise { get; }
		bool DBServicesEnabled { get; }
		void SetCursor(bool busy);
		void ReportError(string msgE, string msgF, TaxEngineSeverity sev);
		string GetPassword(string errMsg, string backupLink, out int ret);
		void CreateReturnUI();
		void SetTitle(string title);
		void ReturnLoaded(bool isNewRet);
		void ReturnSelected(int sin, TaxProcessor proc);
		void InitT183();
	}
}
