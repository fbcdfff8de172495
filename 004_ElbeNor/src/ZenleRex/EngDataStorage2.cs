namespace ZenleRex
{
	/// <summary>Columns of the return header (BothReturns) kept by the engine.</summary>
	public static class EngDataStorage2
	{
		/// <summary>Form set of the return, such as "ON2006" or "QC2006": picks its tax processor.</summary>
		public const string DefaultRes = "DefaultRes";
	}
}
