namespace App.Fields
{
	/// <summary>
	/// Filing status of the return; a label block also carries it to say which of the two columns
	/// (Single: the first, MarriedFilingJointly: the second) it belongs to.
	/// </summary>
	public enum FilingStatus
	{
		Single,
		MarriedFilingJointly
	}
}
