/*
 * Serial baud rates whose numeric values equal the bit rate, so casting to int gives the speed
 * directly.
 */
namespace EVTELIN.Src.Printing
{
    internal enum BaudRate
    {
        _2_4K = 2400,
        _4_8K = 4800,
        _9_6K = 9600,
        _19_2K = 19200,
        _38_4K = 38400,
        _57_6K = 57600,
        _115_2K = 115200,
    }
}
