using System.Collections.Generic;
using System.Linq;
using EVTELIN.Src.Printing.Printer;

namespace EVTELIN.Src.Printing
{
    /// <summary>
    /// Builds one ESC/POS print job: text in CP949, fonts, alignment and the drawer pulse. The job
    /// starts from a reset printer (ESC @) and, once anything is printed, ends with a feed and a
    /// partial cut.
    /// EPSON and SAM4S printers take the same bytes for every command emitted here (ESC @, ESC E,
    /// GS !, ESC a, ESC d, ESC p, GS V), so both command sets share them.
    /// </summary>
    public class PrintCommand
    {
        private const byte LF = 0x0A;
        private const byte ESC = 0x1B;
        private const byte GS = 0x1D;

        /// <summary>
        /// ESC d 3 (print and feed three lines), then GS V 66 0 (feed to the cutter and cut
        /// partially), the cut SerialPrinter.PartialCut sends.
        /// </summary>
        private static readonly byte[] JobEnd = { ESC, 0x64, 3, GS, 0x56, 0x42, 0 };

        private readonly ByteArrayBuilder buffer = new ByteArrayBuilder();
        private bool bold;
        private bool high;
        private bool printed;

        /// <summary>
        /// The setting's command set, "EPSON" or "SAM4S". A printer migrated from the old single
        /// setting has none and is printed as EPSON, which here is the same bytes.
        /// </summary>
        public PrintCommand(string printerCommand)
        {
            // ESC @ : 프린터 초기화 (보통 글꼴, 왼쪽 정렬)
            buffer.Append(new byte[] { ESC, 0x40 });
        }

        /// <summary>
        /// For a job with no printer setting (the drawer test). The connector does not tell the
        /// command set, so it is EPSON, whose bytes both sets share.
        /// </summary>
        public PrintCommand(ConnectorType connectorType) : this(PrinterCommand.EPSON.ToString())
        {
        }

        public void FontNormal()
        {
            SetFont(false, false);
        }

        public void FontBold()
        {
            SetFont(true, false);
        }

        /// <summary>
        /// Double height only, so a line still holds 42 columns.
        /// </summary>
        public void FontHigh()
        {
            SetFont(false, true);
        }

        public void FontHighBold()
        {
            SetFont(true, true);
        }

        /// <summary>
        /// ESC E n sets bold, GS ! n the size (0x01 double height), both for Hangul and ASCII alike.
        /// </summary>
        private void SetFont(bool bold, bool high)
        {
            this.bold = bold;
            this.high = high;
            buffer.Append(new byte[] { ESC, 0x45, (byte)(bold ? 1 : 0), GS, 0x21, (byte)(high ? 0x01 : 0x00) });
        }

        public void AlignLeft()
        {
            buffer.Append(new byte[] { ESC, 0x61, 0 });
        }

        public void AlignCenter()
        {
            buffer.Append(new byte[] { ESC, 0x61, 1 });
        }

        /// <summary>
        /// Prints the line in CP949 and feeds. Null feeds one empty line.
        /// </summary>
        public void PrintLine(string line)
        {
            if (line != null)
            {
                buffer.Append(StringHandler.PrintEncoding.GetBytes(line));
            }
            buffer.Append(LF);
            printed = true;
        }

        /// <summary>
        /// Prints the text over as many 42-column lines as it needs, breaking between words.
        /// </summary>
        public void PrintWrappedLine(string line)
        {
            PrintWrappedLineWithIndent(string.Empty, line);
        }

        /// <summary>
        /// Prints the title and the text after it. The text wraps in the columns the title leaves,
        /// and its further lines are indented under its first one.
        /// </summary>
        public void PrintWrappedLineWithIndent(string title, string text)
        {
            int indent = StringHandler.PrintWidth(title);
            List<string> lines = Wrap(text ?? string.Empty, StringHandler.LineWidth - indent);
            PrintLine(title + lines[0]);
            foreach (string line in lines.Skip(1))
            {
                PrintLine(new string(' ', indent) + line);
            }
        }

        /// <summary>
        /// As PrintWrappedLineWithIndent, in bold at the current size; the font before is restored.
        /// </summary>
        public void PrintBoldWrappedLineWithIndent(string title, string text)
        {
            bool wasBold = bold;
            SetFont(true, high);
            PrintWrappedLineWithIndent(title, text);
            SetFont(wasBold, high);
        }

        /// <summary>
        /// ESC p 0 25 120: a pulse on drawer pin 2, 50 ms on and 240 ms off.
        /// </summary>
        public void DrawerKick()
        {
            buffer.Append(new byte[] { ESC, 0x70, 0, 25, 120 });
        }

        /// <summary>
        /// The job's bytes. A job that printed something ends with the feed and the cut; a drawer
        /// kick alone moves no paper.
        /// </summary>
        public byte[] ToArray()
        {
            return printed ? buffer.ToArray().Concat(JobEnd).ToArray() : buffer.ToArray();
        }

        /// <summary>
        /// Splits the text into lines of at most width columns, at the last space that fits, or
        /// between characters when a word is wider than the line.
        /// </summary>
        private static List<string> Wrap(string text, int width)
        {
            List<string> lines = new List<string>();
            string rest = text;
            while (StringHandler.PrintWidth(rest) > width)
            {
                int cut = 0;
                int used = 0;
                while (used + StringHandler.PrintWidth(rest.Substring(cut, 1)) <= width)
                {
                    used += StringHandler.PrintWidth(rest.Substring(cut, 1));
                    cut++;
                }
                int space = rest.LastIndexOf(' ', cut);
                if (space > 0)
                {
                    cut = space;
                }
                lines.Add(rest.Substring(0, cut > 0 ? cut : 1).TrimEnd());
                rest = rest.Substring(cut > 0 ? cut : 1).TrimStart();
            }
            if (lines.Count == 0 || rest.Length > 0)
            {
                lines.Add(rest);
            }
            return lines;
        }
    }
}
