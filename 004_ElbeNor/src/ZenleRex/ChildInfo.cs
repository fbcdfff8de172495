using System.Collections.Generic;

namespace ZenleRex
{
	/// <summary>A dependant as the dependants page edits it before Commit writes it to the return.</summary>
	public class ChildInfo
	{
		/// <summary>Relationships offered in the list (the index is stored).</summary>
		public static readonly string[] Relation_en = { "Son", "Daughter", "Parent", "Grandparent", "Brother", "Sister", "Other" };

		public string firstName;
		public string lastName;
		public string address = string.Empty;
		public string dob = string.Empty;
		public string sin = string.Empty;
		public string relation = string.Empty;
		public string infirm = string.Empty;
		public string infirmDesc = string.Empty;
		public bool withTP;
		public bool incomeNil;
		public double netIncome;
		public double qcNetIncome;
		public double adoption;
		public double adoptionP;
		public double fitness;
		public double arts;
		public double tuitionTrsf;
		public bool tuitionTrsf_claim;
		public double tuitionTrsf_P;
		public bool tuitionTrsf_P_claim;
		public double tuitionTrsf_P2;
		public double medicalExp_F;
		public double medicalExp_P;
		public double medicalExpA;
		public double medicalExpV;
		public double medicalExpM;
		public double medicalExpO;
		public bool med_claim;
		public DependTrsfer transfer = new DependTrsfer();
		public ChildCareExpCollection Expenses = new ChildCareExpCollection();

		public ChildInfo(string firstName, string lastName)
		{
			this.firstName = firstName;
			this.lastName = lastName;
		}
	}

	public class ChildInfoCollection : List<ChildInfo>
	{
	}

	/// <summary>The disability amount a dependant transfers, federal and provincial lines.</summary>
	public class DependTrsfer
	{
		public bool canClaimIt;
		public double fedLine2;
		public bool fedLine2Over;
		public double fedLine4;
		public bool fedLine4Over;
		public double fedLine6;
		public double provLine2;
		public bool provLine2Over;
		public double provLine4;
		public bool provLine4Over;
		public double provLine6;
	}

	/// <summary>One child care expense of a dependant.</summary>
	public class ChildCareExp
	{
		public string Org;
		public int Board;
		public double Exp;
		public double ExpQC;
		public double ExpOther;

		public ChildCareExp(string org, int board, double exp, double expQC, double expOther)
		{
			Org = org;
			Board = board;
			Exp = exp;
			ExpQC = expQC;
			ExpOther = expOther;
		}
	}

	public class ChildCareExpCollection : List<ChildCareExp>
	{
	}
}
