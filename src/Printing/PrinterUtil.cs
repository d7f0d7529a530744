using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Linq;
using Microsoft.Win32;
using EVTELIN.Src.Printing.Printer;

namespace EVTELIN.Src.Printing
{
    /// <summary>
    /// The choices the printer setting popup offers. Each call builds a new list, so the popup can
    /// remove the entries saved printers already use.
    /// </summary>
    public static class PrinterUtil
    {
        /// <summary>
        /// 통신속도 목록 (BaudRate 값 그대로)
        /// </summary>
        public static List<int> getBaudRates()
        {
            return Enum.GetValues(typeof(BaudRate)).Cast<BaudRate>().Select(x => (int)x).ToList();
        }

        /// <summary>
        /// 포트 목록: serial ports, then the parallel ports Windows maps (LPT1...), then the USB
        /// printers by the names UsbPrinterConnector.EnumDevices gives them, which UsbPrinter
        /// looks up again by the saved port.
        /// </summary>
        public static List<string> getPorts()
        {
            List<string> ports = SerialPort.GetPortNames().Distinct().ToList();

            // Values such as "\Device\Parallel0" = "\DosDevices\LPT1".
            using (RegistryKey parallelPorts = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\PARALLEL PORTS"))
            {
                if (parallelPorts != null)
                {
                    foreach (string valueName in parallelPorts.GetValueNames())
                    {
                        string dosDevice = parallelPorts.GetValue(valueName) as string;
                        if (!string.IsNullOrEmpty(dosDevice))
                        {
                            ports.Add(dosDevice.Substring(dosDevice.LastIndexOf('\\') + 1));
                        }
                    }
                }
            }

            NameValueCollection usbDevices = UsbPrinterConnector.EnumDevices();
            ports.AddRange(usbDevices.AllKeys.SelectMany(x => usbDevices.GetValues(x)));
            return ports;
        }

        /// <summary>
        /// 설치된 윈도우 프린터(드라이버) 목록
        /// </summary>
        public static List<string> getPrintList()
        {
            return PrinterSettings.InstalledPrinters.Cast<string>().ToList();
        }

        /// <summary>
        /// 프린터 명령어 목록 (PrinterCommand 이름)
        /// </summary>
        public static List<string> getPrinterCommands()
        {
            return Enum.GetNames(typeof(PrinterCommand)).ToList();
        }
    }
}
