using ZenleRex.TaxEngine2014;

namespace ZenleRex
{
	/// <summary>
	/// What FormLinkHandler.GotoForm asks of the window that shows the forms (MainWindow implements it).
	/// </summary>
	public interface IFormLinkDriver
	{
		void AddTaxForm(string toForm);
		bool ConfirmClear(string form);
		bool ConfirmCopy(string form);
		void FileT1013();
		void HandleTSLIPButton(object sender);
		void ListSelection(ListSelectionType type, string tab, string col, int row);
		void MaritalStatusChange();
		int PickDependantId();
		void PrintForm(string tabName, string colName);
		void SetCursor(bool busy);
		void ShowCPT30();
		void ShowDEPS();
		void ShowDetailedAmount(string table, string msgE, string msgF);
		void ShowDonations();
		void ShowError(string error);
		void ShowError(string enMsg, string frMsg, TaxEngineSeverity sev);
		void ShowFS12Att();
		void ShowFS3Att();
		void ShowFT2042();
		void ShowFT2124(int type);
		void ShowFT776();
		void ShowFT777();
		void ShowHelpMessage(string title, string msg);
		void ShowLRCodes();
		void ShowLogging();
		void ShowMBL6130();
		void ShowMedicaExp();
		void ShowMovingExpenses();
		void ShowNLInsert();
		void ShowOntarioONBENHelp();
		void ShowPensionOptimizer(bool isT10132);
		void ShowRRSP();
		void ShowT1135_AT(string tabName);
		void ShowT1Line104();
		void ShowT1Line115();
		void ShowT1Line130();
		void ShowT1Line207();
		void ShowT1Line256();
		void ShowT1Line6802();
		void ShowTP128();
		void ShowTP1Line128();
		void ShowTslipForm(string form);
		void StartWizard();
		void StartWizard(bool isNew);
		void T1Page(int index);
		void gotoRL(int indx);
		void gotoTSlip(int indx);
	}
}
