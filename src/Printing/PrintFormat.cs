/*
 * Names four print layouts, implicitly numbered 0 through 3 in order.
 */
namespace EVTELIN.Src.Printing
{
    public enum PrintFormat
    {
        RECEIPT,
        ORDERECEIPT,
        ORDERSHEET,
        TEST,
    }
}
