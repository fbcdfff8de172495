namespace ZenleRex
{
	public partial class FormLinkHandler
	{
		/// <summary>Separators of the messages joined into one help text.</summary>
		private const string LINEFEED = "\n";
		private const string LINE_APPEND = "\n";
	}
}
