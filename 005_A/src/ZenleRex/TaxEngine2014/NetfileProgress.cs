/*
 * Callback interface that Netfile XML generation invokes to signal ongoing progress.
 */
namespace ZenleRex.TaxEngine2014
{
    public interface NetfileProgress
    {
        void NewStep();
    }
}
