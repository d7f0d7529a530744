/*
 * Writes raw bytes to a printer whose port name starts with "LPT", as PrinterFactory chooses. The
 * configured port name is opened through Win32 CreateFile, and the handle is wrapped in a
 * FileStream and BinaryWriter. Data goes out in chunks no larger than the inherited
 * _maxBytesPerWrite. The inherited BytesWrittenSinceLastFlush counter forces a flush once 200
 * bytes have built up. Each call then blocks for 250 ms before the handle is released.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Timers;
using Microsoft.Win32.SafeHandles;
using EVTELIN.Src.Comn;

namespace EVTELIN.Src.Printing.Printer
{
    public class LptPrinter : PrinterBase
    {
        /// <summary>
        /// P/Invoke into kernel32 so that the port name is opened as a Win32 handle; the returned
        /// SafeFileHandle closes it when disposed.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern SafeFileHandle CreateFile(
            string lpFileName,
            FileAccess dwDesiredAccess,
            uint dwShareMode,
            IntPtr lpSecurityAttributes,
            FileMode dwCreationDisposition,
            uint dwFlagsAndAttributes,
            IntPtr hTemplateFile);

        public LptPrinter(PrinterSetting setting, bool usePrintWorker)
            : base(setting, usePrintWorker)
        {
        }

        protected override void OverridableDispose()
        {
        }

        protected override void Write(byte[] bytes)
        {
            // Share mode 0 asks for exclusive access. If the port cannot be opened, the handle is
            // invalid and the bytes are not written, with no exception raised here.
            using (var fileHandle = CreateFile(Setting.PrinterPort, FileAccess.Write, 0, IntPtr.Zero, FileMode.OpenOrCreate, 0, IntPtr.Zero))
            {
                if (!fileHandle.IsInvalid)
                {
                    using (var fs = new FileStream(fileHandle, FileAccess.ReadWrite))

                    using (var Writer = new BinaryWriter(fs))
                    using (var FlushTimer = new Timer(50))
                    {
                        // Resets the counter and stops the timer before flushing, so counting
                        // restarts from zero after each flush.
                        Flush Flush = (s, e) =>
                        {
                            BytesWrittenSinceLastFlush = 0;
                            FlushTimer.Stop();
                            Writer.Flush();
                        };

                        int index = 0;
                        var remainingByteCount = bytes.Length;
                        var wasFlushedInside = false;

                        while (remainingByteCount > 0)
                        {
                            // Splits the buffer into chunks; if _maxBytesPerWrite were 256, a
                            // 500-byte job would be written as 256 and then 244.
                            var count = Math.Min(_maxBytesPerWrite, remainingByteCount);
                            Writer.Write(bytes, index, count);

                            BytesWrittenSinceLastFlush += count;
                            // The counter carries across chunks, so once it reaches 200 or more
                            // the writer flushes mid-job instead of only at the end.
                            if (BytesWrittenSinceLastFlush >= 200)
                            {
                                wasFlushedInside = true;
                                Flush?.Invoke(null, null);
                            }

                            index += count;
                            remainingByteCount -= count;
                        }

                        if (wasFlushedInside == false)
                        {
                            FlushTimer?.Start();
                        }

                        // Waits 250 ms before the using blocks dispose the timer, writer, stream
                        // and handle, which ends this call.
                        TaskUtil.Delay(250).Wait();
                    }
                }
            }
        }

    }
}
