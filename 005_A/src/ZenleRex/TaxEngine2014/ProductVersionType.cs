/*
 * Enums naming the filing product variant and a return's processing status.
 */
namespace ZenleRex.TaxEngine2014
{
    public enum ProductVersionType
    {
        NETFILE,
        EFILE,
        EFILE_PLUS,
        BACK_UP
    }

    public enum ReturnStatus
    {
        OK,
        Error,
        Prompt,
        Warning
    }
}
