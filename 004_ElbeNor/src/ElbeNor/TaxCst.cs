namespace ElbeNor
{
	/// <summary>
	/// Tables, columns and values of the return that the dependant and disability windows read and
	/// write through the engine manager.
	/// </summary>
	public static class TaxCst
	{
		public const string FORMAT_DOUBLE = "{0:F2}";
		public const string XML_TRUE = "1";
		public const string XML_FALSE = "0";
		public const string TEXT_HIGH_LIGHT = "*";
		public const string strAmountMark = "$";
		public const string strAmountSuffix = ".00";
		public const string strAlphabet = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
		public const string TAX_BOX_VALUE_HEALTHY = "0";
		public const string TAX_BOX_VALUE_INFIRM = "1";
		public const string TAX_BOX_VALUE_DISABLED = "2";
		public const string TAX_BOX_VALUE_MARRIED = "1";
		public const string _QC = "QC";
		public const string _Info = "UserInfo";

		public static class TaxFormXMLList
		{
			public const string DEPENDANT_INFO = "Dependant";
			public const string DEPENDANT_INFO_EXP = "DependExp";
			public const string FEEDBACK = "Feedback";
			public const string FEDERAL_SCHEDULE_A = "P428";
			public const string PROVINCIAL_TAX_FORM = "P428";
			public const string TOTAL_DISABILITY_AMOUNT = "UserFedWorkSheet";
			public const string TOTAL_QC_DISABILITY_AMOUNT = "UserFedWorkSheet";
		}

		public static class TaxFormXMLElements
		{
			public const string CHILD_FIRST_NAME = "fname";
			public const string CHILD_LAST_NAME = "lname";
			public const string CHILD_FULL_NAME = "fullname";
			public const string CHILD_ADDRESS = "addr";
			public const string CHILD_BIRTH_DATE = "dob";
			public const string CHILD_RELATIONSHIP = "relat";
			public const string CHILD_SIN = "sin_d";
			public const string CHILD_INFIRM = "infirm";
			public const string CHILD_INFIRM_DESC = "infirmDesc";
			public const string CHILD_WITH_TP = "withTP";
			public const string CHILD_INCOME = "income";
			public const string CHILD_QC_INCOME = "income_qc";
			public const string CHILD_NO_INCOME = "noIncome";
			public const string CHILD_ADOPT_FEE = "Adp";
			public const string CHILD_QC_ADOPT_FEE = "Adp_p";
			public const string CHILD_ARTS_AMOUNT = "Art";
			public const string CHILD_FITNESS_AMOUNT = "Fitn";
			public const string CHILD_MEDICAL_CLM = "MedClm";
			public const string CHILD_MEDICAL_EXP = "MedExp";
			public const string CHILD_QC_MEDICAL_EXP = "MedExp_p";
			public const string CHILD_MEDICAL_EXP_A = "MedExpA";
			public const string CHILD_MEDICAL_EXP_V = "MedExpV";
			public const string CHILD_MEDICAL_EXP_M = "MedExpM";
			public const string CHILD_MEDICAL_EXP_O = "MedExpO";
			public const string CHILD_TUIS_TRANSFER = "TuiTr";
			public const string CHILD_TUIS_TRANSFER_CLM = "TuiTrCl";
			public const string CHILD_QC_TUIS_TRANSFER = "TuiTr_p";
			public const string CHILD_QC_TUIS_TRANSFER_CLM = "TuiTr_pCl";
			public const string CHILD_QC_TUIS_TRANSFER_2 = "TuiTr_p2";
			public const string CHILD_DISABILITY_CLM = "DisClm";
			public const string CHILD_FED_DT_LINE2 = "FedDT2";
			public const string CHILD_FED_DT_LINE4 = "FedDT4";
			public const string CHILD_FED_DT_LINE6 = "FedDT6";
			public const string CHILD_FED_DT_OVR_LINE2 = "FedDTOvr2";
			public const string CHILD_FED_DT_OVR_LINE4 = "FedDTOvr4";
			public const string CHILD_PROV_DT_LINE2 = "ProvDT2";
			public const string CHILD_PROV_DT_LINE4 = "ProvDT4";
			public const string CHILD_PROV_DT_LINE6 = "ProvDT6";
			public const string CHILD_PROV_DT_OVR_LINE2 = "ProvDTOvr2";
			public const string CHILD_PROV_DT_OVR_LINE4 = "ProvDTOvr4";
			public const string CHILD_ELE_FNAME = "fname";
			public const string CHILD_ELE_LNAME = "lname";
			public const string CHILD_ELE_ORG = "org";
			public const string CHILD_ELE_EXP = "exp";
			public const string CHILD_ELE_QCEXP = "exp_qc";
			public const string CHILD_ELE_EXP_OTHER = "exp_qcT";
			public const string CHILD_ELE_BOARD_ROOM = "board";
			public const string FEDERAL_SCHEDULE_A_LINE_119 = "Line119";
			public const string FEDERAL_SCHEDULE_A_DISABILITY_SUPPLEMENT = "DisSupp";
			public const string PROVINCIAL_TAX_FORM_LINE_501 = "Line501";
			public const string PROVINCIAL_TAX_FORM_DISABILITY_SUPPLEMENT = "ProvDisSupp";
			public const string TOTAL_DISABILITY_AMOUNT_FEDERAL = "DisAmt";
			public const string TOTAL_QC_DISABILITY_AMOUNT = "DisAmt_qc";
			public const string TAXPAYER_MARITALSTATUS_CD = "MaritalStatus";
		}

		public static class FeedBackID
		{
			public const string NUM_OF_DEPENDANTS = "NumDep";
			public const string CLAIM_CHILDREN_CARE = "ClaimCC";
		}
	}
}
