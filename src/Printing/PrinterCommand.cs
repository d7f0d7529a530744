/*
 * Two printer command sets; EPSON is 0 and so the default value.
 */
namespace EVTELIN.Src.Printing
{
    public enum PrinterCommand
    {
        EPSON,
        SAM4S,
    }
}
