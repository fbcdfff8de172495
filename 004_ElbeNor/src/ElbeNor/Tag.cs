namespace ElbeNor
{
	/// <summary>Tables of the return the wizard pages read and write.</summary>
	public static class TagType
	{
		/// <summary>The spouse's section of the client information.</summary>
		public const string SpouseReturn = "UserInfo";
	}

	/// <summary>Fields of the spouse's section (TagType.SpouseReturn).</summary>
	public static class Tag
	{
		public const string Wages = "SpouceNetIncome";
		public const string NoWagesIncome = "SpouseNoIncome";
		public const string SelfEmployedIncome = "SpouseSelfEmployed";
		public const string UCCB = "SpouceUCCB";
		public const string UCCBR = "SpouceUCCR";
		public const string RDSP = "SpouceRDSPI";
		public const string RDSPR = "SpouceRDSPR";
		public const string EntryDate = "EntryDate";
	}

	/// <summary>Fields of the return header and of the assessment the NETFILE wizard uses.</summary>
	public static class TaxFormsLonnField
	{
		public const string FNAME = "FirstName";
		public const string SNAME = "LastName";
		public const string SIN = "SIN";
		public const string DOB = "DateOfBirth";
		public const string INCLUDE_IN_NETFILE_ELSEWHERE = "NetfileElsewhere";
		public const string YES = "yes";
		public const string CANT_INC_GST = "CantIncGST";
		/// <summary>Balance owing (line 485) and refund (line 484) of the assessment table.</summary>
		/// <summary>Balance owing (line 485) and refund (line 484) of the assessment table.</summary>
		public const string BALANCE1 = "Line485";
		public const string BALANCE2 = "Line484";
		public const string TAXFORMS_CRA_WEBSERVICE_RESPONSE_RETRY = "TAXFORMS_CRA_WEBSERVICE_RESPONSE_RETRY";
		public const string TAXFORMS_CRA_WEBSERVICE_RESPONSE_RETRY_FRENCH = "TAXFORMS_CRA_WEBSERVICE_RESPONSE_RETRY_FRENCH";
	}
}
