namespace ZenleRex.Graphics
{
	/// <summary>
	/// Tables and columns of the return header (the engine's UserInfo) shared by the main window, and the marital status
	/// values it compares.
	/// </summary>
	public static class TaxFormCommon
	{
		public const string HeaderTable = "UserInfo";
		public const string HeaderFirstName = "FirstName";
		public const string HeaderLastName = "LastName";
		public const string HeaderSIN = "SIN";
		public const string HeaderLinkedReturnId = "depSel";
		public const string HeaderTaxClientProvince = "ProvTerr";
		public const string HeaderTaxClientPostalCode = "PostalCode";
		public const string HeaderMaritalStatus = "MaritalStatus";
		public const string HeaderPrimaryContributorName = "PrimaryContributor";
		public const string HeaderSpouseSIN = "SpouseSIN";
		public const string HeaderSpouseName = "SpouseFirstName";
		public const string HeaderSpouseIncome = "SpouceNetIncome";
		public const string HeaderSpouseRRSP = "SpouseRRSP";
		public const string HeaderSpouseDeductions = "SpouseDeductions";
		public const string FormHeaderTable = "UserInfo";
		public const string IncomeDependantBox = "SpouseIncomeBox";
		public const string SpouseSin = "SpouseSIN";
		public const string PostalCode = "PostalCode";
		public const string SpouseTable = "UserInfo";
		public const string SpouseNetIncome = "SpouceNetIncome";
		public const string BankTable = "Bank";
		public const string MarryMarried = "1";
		public const string MarryDepartment = "2";
		public const string MarryWidowed = "3";
	}
}
