/*
 * Four printer connection kinds, numbered 0 to 3 by declaration order.
 */
namespace EVTELIN.Src.Printing.Printer
{
    public enum ConnectorType
    {
        COM,
        LPT,
        USB,
        DRIVER,
    }
}
