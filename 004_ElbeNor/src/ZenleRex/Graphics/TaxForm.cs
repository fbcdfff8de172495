namespace ZenleRex.Graphics
{
	/// <summary>
	/// Names of the forms, tables and links the Mac forms raise and FormLinkHandler.GotoForm routes.
	/// A table is named as its form (FORM_X_TABLE is "X"), a link or button id by its own name.
	/// </summary>
	public static class TaxForm
	{
		public const string RECORD_T1 = "UserInfo";
		public const string FORM_T1C_TABLE = "T1C";
		public const string FORM_T1A_TABLE = "T1A";
		public const string T2201ScBoxF = "T2201ScBoxF";
		public const string PensionIncomeSplittingLink = "PensionIncomeSplittingLink";
		public const string FORM_T777_TABLE = "T777";
		public const string FORM_T2201_TABLE = "T2201";
		public const string TaxSlipLink = "TaxSlipLink";
		public const string Lines117and118 = "Lines117and118";
		public const string Line110link = "Line110link";
		public const string FS12ATT = "FS12Att";
		public const string FORM_t1163_TABLE = "t1163";
		public const string FORM_T776_TABLE = "T776";
		public const string FORM_T2201_COLUMN_Province = "Province";
		public const string FORM_T2201_COLUMN_PostCode = "PostCode";
		public const string FORM_T2124_TABLE = "T2124";
		public const string FORM_T2042_TABLE = "T2042";
		public const string FORM_T1163_TABLE = "T1163";
		public const string Wizard = "Wizard";
		public const string UnderpaymentOfInstalments = "UnderpaymentOfInstalments";
		public const string TsmpButton = "TsmpButton";
		public const string ToggleDependant = "ToggleDependant";
		public const string TaxablePension = "TaxablePension";
		public const string TPSCode = "TPSCode";
		public const string TP1Line128 = "TP1Line128";
		public const string TP128lineM = "TP128lineM";
		public const string TP128Line346 = "TP128Line346";
		public const string TP128Line25AGI = "TP128Line25AGI";
		public const string TP128Line246 = "TP128Line246";
		public const string TP128Form = "TP128Form";
		public const string TP128ForForeignAchievement = "TP128ForForeignAchievement";
		public const string T936_Line12_Up = "T936_Line12_Up";
		public const string T936_Line11_Up = "T936_Line11_Up";
		public const string T778EarnedIncomeLink = "T778EarnedIncomeLink";
		public const string T777Form = "T777Form";
		public const string T776Form = "T776Form";
		public const string T5_NR = "T5_NR";
		public const string T5013 = "T5013";
		public const string T5008 = "T5008";
		public const string T5007_NR = "T5007_NR";
		public const string T5007 = "T5007";
		public const string T5 = "T5";
		public const string T4RSP = "T4RSP";
		public const string T4RIF = "T4RIF";
		public const string T4PS_NR = "T4PS_NR";
		public const string T4PS = "T4PS";
		public const string T4FHSA = "T4FHSA";
		public const string T4E = "T4E";
		public const string T4A_NR = "T4A_NR";
		public const string T4APS = "T4APS";
		public const string T4AOAS = "T4AOAS";
		public const string T4A = "T4A";
		public const string T4 = "T4";
		public const string T3 = "T3";
		public const string T2202A = "T2202A";
		public const string T2042Form = "T2042Form";
		public const string T1_Line249_Up = "T1_Line249_Up";
		public const string T1Line251Form = "T1Line251Form";
		public const string T1Line232Form = "T1Line232Form";
		public const string T1Line230Lk = "T1Line230Lk";
		public const string T1Line129Form = "T1Line129Form";
		public const string T1ForeignIncomeForm = "T1ForeignIncomeForm";
		public const string T1ForeignBusIncomeForm = "T1ForeignBusIncomeForm";
		public const string T1CSP_TABLE = "T1CSP_TABLE";
		public const string T1BusIncomeForm = "T1BusIncomeForm";
		public const string T1135AT = "T1135AT";
		public const string T1013UpLink = "T1013UpLink";
		public const string T1013T1GstLink = "T1013T1GstLink";
		public const string T1013PeiUpLink = "T1013PeiUpLink";
		public const string T1013ItcUpLink = "T1013ItcUpLink";
		public const string SpouseIncome = "SpouseIncome";
		public const string ShowLogging = "ShowLogging";
		public const string ShowFT2124Pricing = "ShowFT2124Pricing";
		public const string ShowFT2124Part2 = "ShowFT2124Part2";
		public const string ShowFT2124Input = "ShowFT2124Input";
		public const string ShowFT2124Expense = "ShowFT2124Expense";
		public const string Schedule9 = "Schedule9";
		public const string Schedule7 = "Schedule7";
		public const string SKSpp = "SKSpp";
		public const string RRSPForm = "RRSPForm";
		public const string RL5 = "RL5";
		public const string RL3E = "RL3E";
		public const string RL31INC = "RL31INC";
		public const string RL31CG = "RL31CG";
		public const string RL30 = "RL30";
		public const string RL3 = "RL3";
		public const string RL24 = "RL24";
		public const string RL2 = "RL2";
		public const string RL1E = "RL1E";
		public const string RL18E = "RL18E";
		public const string RL18 = "RL18";
		public const string RL16 = "RL16";
		public const string RL15 = "RL15";
		public const string RL1 = "RL1";
		public const string PuorCapGainForm = "PuorCapGainForm";
		public const string PrintForm = "PrintForm";
		public const string OtherRRSPSource = "OtherRRSPSource";
		public const string OntarioONBenfitLK = "OntarioONBenfitLK";
		public const string NetFile = "NetFile";
		public const string NL_InsertForm = "NL_InsertForm";
		public const string NAICSCode = "NAICSCode";
		public const string MovingExpensesForm = "MovingExpensesForm";
		public const string MedicalExpense = "MedicalExpense";
		public const string MaritalStatus = "MaritalStatus";
		public const string MBL6130Form = "MBL6130Form";
		public const string ListSelection = "ListSelection";
		public const string Line130link = "Line130link";
		public const string Line115link = "Line115link";
		public const string Line110Form = "Line110Form";
		public const string Line104link = "Line104link";
		public const string LR18Pr30LK = "LR18Pr30LK";
		public const string L6835Form = "L6835Form";
		public const string FormT2042 = "FormT2042";
		public const string ForeignIncome = "ForeignIncome";
		public const string FS3ForLine256 = "FS3ForLine256";
		public const string FS3ForLine207 = "FS3ForLine207";
		public const string FS3ATT = "FS3ATT";
		public const string FS12 = "FS12";
		public const string FORM_t1163A_TABLE = "t1163A";
		public const string FORM_T4PS_TABLE = "T4PS";
		public const string FORM_T2FAPP_TABLE = "T2FAPP";
		public const string FORM_T2201_COLUMN_Address = "Address";
		public const string FORM_T1D = "FORM_T1D";
		public const string FORM_T1C = "FORM_T1C";
		public const string FORM_T1B = "FORM_T1B";
		public const string FORM_T1A = "FORM_T1A";
		public const string FORM_T1163 = "FORM_T1163";
		public const string FORM_OAS_TABLE = "OAS";
		public const string FORM_MARITAL_TABLE = "MARITAL";
		public const string FORM_FS1A_TABLE = "FS1A";
		public const string F1_cl_LastName = "LastName";
		public const string F1_cl_FirstName = "FirstName";
		public const string DonationsForm = "DonationsForm";
		public const string DisableDependant = "DisableDependant";
		public const string DisabilityExpense = "DisabilityExpense";
		public const string DEPS = "DEPS";
		public const string CopyIncome = "CopyIncome";
		public const string CopyAccountsReceivableTable = "CopyAccountsReceivableTable";
		public const string CodeFormLink = "CodeFormLink";
		public const string ClearButton = "ClearButton";
		public const string Claim1175 = "Claim1175";
		public const string CapitalGainDeferralLink = "CapitalGainDeferralLink";
		public const string BCPensionForm = "BCPensionForm";
		public const string AssetWindow = "AssetWindow";
		public const string Amount361F = "Amount361F";
		public const string AlimonyForm = "AlimonyForm";

		public static class t1163
		{
			public const string line161 = "Line161";
			public const string line179 = "Line179";
		}

		public static class ScBox
		{
			public const string AutoRulingNumberColumn = "AutoRulingNumber";
			public const string T1013_FILE_NAME = "/T1013.txt";
		}
	}
}
