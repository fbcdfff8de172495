namespace FormsManager
{
	// Cells of the forms the marital-status and dependant sheets read and write: MyTable is the
	// table, *_MyCol a column.

	/// <summary>Status change (form 801).</summary>
	public static class T_801
	{
		public const string MyTable = "T801";
		public const string W_MyCol = "Widowed";
		public const string D_MyCol = "Divorced";
		public const string S_MyCol = "Separated";
		public const string NlivingseprMySCol = "LivingSeparate";
		public const string CurrentMarriage_MyCol = "CurrentMarriage";
		public const string SurvivingSpouseWasBy6302009_MyCol = "SurvivingSpouse";
	}

	/// <summary>Date of death of the spouse (line 1759).</summary>
	public static class L_1759
	{
		public const string MyTable = "UserInfo";
		public const string DeceasedDate_MyCol = "SpouseDateOfDeath";
	}

	/// <summary>Child care expenses (T778).</summary>
	public static class T_778
	{
		public const string MyTable = "UserT778";
		public const string IsQSurvingSpouseParentWithDepen_MyCol = "SurvivingParent";
	}

	/// <summary>Names of the automatically updated variables.</summary>
	public static class AutoupdateVariableMyNames
	{
		public const string T_778MyName = "UserT778";
	}

	/// <summary>Values of the automatically updated variables.</summary>
	public static class AutoupdateVariablesMan
	{
		public const string EmptyNumber = "0.00";
	}
}
