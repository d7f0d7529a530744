/*
 * Picks the printer class from PrinterSetting.connectorType: COM and DRIVER use SerialPrinter, LPT
 * uses LptPrinter, and USB uses UsbPrinter. The two public methods differ only in the
 * usePrintWorker flag they pass on, which is true for normal printers and false for test printers.
 */
using Microsoft.Win32.SafeHandles;

namespace EVTELIN.Src.Printing.Printer
{
    public class PrinterFactory
    {
        private static PrinterBase _CreatePrinter(PrinterSetting setting, bool usePrintWorker)
        {
            PrinterBase printer = null;

            // A connector value not listed here leaves printer null. UsbPrinter takes no worker
            // flag, so the flag has no effect for USB.
            switch (setting.connectorType)
            {
                case ConnectorType.COM:
                case ConnectorType.DRIVER:
                    printer = new SerialPrinter(setting, usePrintWorker);
                    break;

                case ConnectorType.LPT:
                    printer = new LptPrinter(setting, usePrintWorker);
                    break;

                case ConnectorType.USB:
                    printer = new UsbPrinter(setting);
                    break;
            }

            return printer;
        }
        /// <summary>
        /// 프린터 객체생성
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public static PrinterBase CreatePrinter(PrinterSetting setting)
        {
            return _CreatePrinter(setting, true);
        }
        /// <summary>
        /// 프린터 테스트용 객체생성 (프린터워커, 프린터큐 사용안함)
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public static PrinterBase CreateTestPrinter(PrinterSetting setting)
        {
            return _CreatePrinter(setting, false);
        }


    }
}
