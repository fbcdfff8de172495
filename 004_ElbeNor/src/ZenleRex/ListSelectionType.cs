namespace ZenleRex
{
	/// <summary>Code lists a form field is filled from.</summary>
	public enum ListSelectionType { TPS, NAICS }
}
