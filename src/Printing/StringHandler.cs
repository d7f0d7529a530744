using System.Globalization;
using System.Text;

namespace EVTELIN.Src.Printing
{
    /// <summary>
    /// Column padding for the receipt layouts. A receipt line is 42 columns, and a column is one
    /// byte of the line in CP949, the code page the printer is sent: ASCII takes one column, and
    /// Hangul, Hanja, full-width signs and box marks such as "┗" take two, as they print. A
    /// character CP949 lacks goes out as "?" and counts as what goes out.
    /// </summary>
    public static class StringHandler
    {
        /// <summary>
        /// 영수증 한 줄의 칸 수
        /// </summary>
        internal const int LineWidth = 42;

        /// <summary>
        /// Code page 949 (Korean). Encoding.Default is not used: it is the system's ANSI page on
        /// Windows and UTF-8 on Mono.
        /// </summary>
        internal static readonly Encoding PrintEncoding = Encoding.GetEncoding(949);

        /// <summary>
        /// Columns the text takes on paper. Null takes none.
        /// </summary>
        internal static int PrintWidth(string text)
        {
            return text == null ? 0 : PrintEncoding.GetByteCount(text);
        }

        /// <summary>
        /// Left text, then right text flush with the end of the 42-column line. When the two do
        /// not fit on one line they are kept one space apart and the printer wraps the rest.
        /// </summary>
        public static string CenterPadPrintString(string left, string right)
        {
            int gap = LineWidth - PrintWidth(left) - PrintWidth(right);
            return left + new string(' ', gap > 0 ? gap : 1) + right;
        }

        /// <summary>
        /// Right-aligns the text in a field of the given columns by padding on its left, as the
        /// counts and amounts are. Text wider than the field is returned whole.
        /// </summary>
        public static string LeftPadPrintString(string text, int width)
        {
            int pad = width - PrintWidth(text);
            return (pad > 0 ? new string(' ', pad) : string.Empty) + text;
        }

        /// <summary>
        /// Left-aligns the text in a field of the given columns by padding on its right, as the
        /// menu names are. Text wider than the field is returned whole.
        /// </summary>
        public static string RightPadPrintString(string text, int width)
        {
            int pad = width - PrintWidth(text);
            return text + (pad > 0 ? new string(' ', pad) : string.Empty);
        }

        /// <summary>
        /// The value written after a fixed label, right-aligned in the columns left on the line.
        /// </summary>
        public static string writeLine(string text, int width)
        {
            return LeftPadPrintString(text, width);
        }

        /// <summary>
        /// 금액 표시 (12345 → "12,345", 0 → "0", -9000 → "-9,000")
        /// </summary>
        public static string ToPriceString(int price)
        {
            return price.ToString("#,##0", CultureInfo.InvariantCulture);
        }
    }
}
