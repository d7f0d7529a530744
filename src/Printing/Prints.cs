namespace EVTELIN.Src.Printing
{
    /// <summary>
    /// One finished print job as PrintsFactory builds it: the layout it is, which decides the
    /// printer's per-format switch and copy count, and the printer bytes that go out unchanged.
    /// </summary>
    public class Prints
    {
        public PrintFormat format { get; set; }
        public byte[] data { get; set; }
    }
}
