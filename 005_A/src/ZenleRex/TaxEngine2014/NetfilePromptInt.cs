/*
 * Delegate types and a prompt interface whose implementers expose a checked event, a go-to-form
 * event and a continue decision.
 */
namespace ZenleRex.TaxEngine2014
{
    public delegate void ProcessCheckedEventHandler(object sender);
    /// <summary>
    /// The string parameter names the form the handler should go to.
    /// </summary>
    public delegate void ProcessGotoFormHandler(object sender, string form);

    /// <summary>
    /// Generic class for Dialog prompts
    /// </summary>
    public interface NetfilePromptInt
    {
        event ProcessCheckedEventHandler ProcessChecked;
        event ProcessGotoFormHandler ProcessGoToForm;

        bool CanContinue();
    }
}
