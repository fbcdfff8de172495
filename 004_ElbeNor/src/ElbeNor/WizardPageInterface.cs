using ZenleRex.TaxEngine2014;

namespace ElbeNor
{
	public delegate void ProcessEnableNext(object sender, bool enable);
	public delegate void ProcessEnableFinish(object sender, bool enable);
	public delegate void ProcessRequireRefresh(object sender);
	public delegate void ProcessReportError(object sender, TaxEngineSeverity severity, MSGID id);
	public delegate void ProcessReportError1(object sender, string msgE, string msgF, TaxEngineSeverity severity);

	/// <summary>
	/// A page of the return wizard (an NSViewController): it loads the return on PageEnter and
	/// writes it on PageLeave, and tells the wizard which buttons apply.
	/// </summary>
	public interface WizardPageInterface
	{
		event ProcessEnableNext EnableNext;
		event ProcessEnableFinish EnableFinish;
		event ProcessRequireRefresh RequireRefresh;
		event ProcessReportError ReportError;
		event ProcessReportError1 ReportError1;

		bool IsNewReturn { set; }
		bool ProcessingSpouseReturn { set; }
		string SubTitle { get; }
		void Initialize();
		void PageEnter();
		void PageLeave();
	}
}
