using ZenleRex.TaxEngine2014;

namespace A
{
	/// <summary>
	/// The GST/HST credit question of the NETFILE wizard: whether the return applied for the credit,
	/// and for how many people (the filer and each dependant) it was received.
	/// </summary>
	public static class GstCredit
	{
		/// <summary>True when the GST/HST credit page must be shown.</summary>
		public static bool HasCredits(TaxEngineManager engine)
		{
			return CreditCount(engine) > 0;
		}

		/// <summary>Number of credits received: 0 without an application, else the filer and each dependant.</summary>
		public static int CreditCount(TaxEngineManager engine)
		{
			string applied = engine.GetString("UserInfo", "GSTCredit");
			if (applied != "1" && applied != "Y")
				return 0;
			return 1 + engine.RowCount("Dependant");
		}
	}
}
