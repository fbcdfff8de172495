using System.Data;

namespace ZenleRex.Graphics
{
	// Field names of the forms that FormLinkHandler and the wizard pages read and write through the
	// engine manager: a table is ID (or *_TABLE, MyTable), a column its field name.

	/// <summary>Client information of the return header (the T1 identification).</summary>
	public static class T1Constants
	{
		public const string F1_cl_SIN = "SIN";
		public const string F1_cl_FirstName = "FirstName";
		public const string F1_cl_LastName = "LastName";
		public const string F1_cl_Initials = "NameInit";
		public const string F1_cl_Title = "title";
		public const string F1_cl_TitleOther = "titleOther";
		public const string F1_cl_DateOfBirth = "DateOfBirth";
		public const string F1_cl_Spouse_SIN = "SpouseSIN";
		public const string F1_cl_Spouse_FirstName = "SpouseFirstName";
		public const string F1_cl_Spouse_LastName = "SpouseLastName";
		public const string F1_cl_Spouse_DateOfBirth = "SpouseDOB";
	}

	/// <summary>Fields of the T1 credits page (T1C) and of the forms it links to.</summary>
	public static class T1C
	{
		public const string VALUE_Y = "Y";
		public const string VALUE_YES = "Yes";
		public const string Bankrupt = "Bankrupt";
		public const string MaritalStatus = "MaritalStatus";
		public const string L3007 = "L3007";
		public const string T1C_LN_42600_L12000 = "L42600";
		public const string T1C_Line126_T2202_12000 = "12000";
		public const string CPTRegion = "CPTRegion";
		public const string Part1_Address_Province = "Province";
		public const string Part1_Address_PostalCode = "PostalCode";
		public const string Amount_Claimed = "AmountClaimed";
		public const string F2201CBox = "CBox";
		public const string F2201PartB = "PartB";
		public const string F2201AoAS = "AoAS";
		public const string OptOutCharity = "OptOutCharity";

		public static class MaritalStatusValue
		{
			public const string COMMON_LAW_PARTNER_2 = "2";
		}
	}

	/// <summary>Fields of the T1 income page (T1A).</summary>
	public static class T1A
	{
		public const string T1A_TABLE = "T1A_TABLE";
		public const string BK = "BK";
		public const string BG = "BG";
		public const string CG0103 = "CG0103";
		public const string CG0301 = "CG0301";
	}

	/// <summary>The federal T1 table.</summary>
	public static class T1
	{
		public const string ID = "T1";
		public const string LINE244_RESULT = "Line244";
	}

	/// <summary>The Quebec TP-1.</summary>
	public static class TP1
	{
		public const string ID = "TP1";
	}

	/// <summary>Federal schedule 3 attachment.</summary>
	public static class FS3
	{
		public const string TABLE_NAME = "FS3";
	}

	/// <summary>Schedule 12 and its attachment rows.</summary>
	public static class FS12
	{
		public static class FS12AttRow
		{
			public static readonly DataColumn SEQColumn = new DataColumn("Seq", typeof(int));
		}
	}

	/// <summary>Columns of the T1013 authorization box kept from the current return.</summary>
	public static class ScBox
	{
		public static readonly DataColumn IDColumn = new DataColumn("ID");
		public static readonly DataColumn NameColumn = new DataColumn("Name");
		public static readonly DataColumn OriginalPartDateColumn = new DataColumn("OriginalPartDate");
		public static readonly DataColumn HighestFedID = new DataColumn("HighestFedID");
	}

	/// <summary>T4PS slip: ID is the title of its amount list.</summary>
	public static class T4PS
	{
		public const string ID = "T4PS";
		public static readonly DataColumn L29Column = new DataColumn("L29");
	}

	/// <summary>T2 farming application: ID is the title of its amount list.</summary>
	public static class T2FAPP
	{
		public const string ID = "T2FAPP";
		public static readonly DataColumn LN310 = new DataColumn("LN310");
	}
}
