/*
 * Sends print jobs to the USB device whose enumerated value equals the setting's PrinterPort.
 * There is no worker thread, so each copy runs on the thread pool.
 */
using System.Collections.Specialized;

namespace EVTELIN.Src.Printing.Printer
{
  /// <summary>
  /// USB printer that writes through a USB printer connector
  /// </summary>
  public class UsbPrinter : PrinterBase
  {
    private UsbPrinterConnector usb;

    public UsbPrinter(PrinterSetting setting) : base(setting, false)
    {
      NameValueCollection devices = UsbPrinterConnector.EnumDevices();
      foreach (string key in devices.Keys)
      {
        foreach (string value in devices.GetValues(key))
        {
          if (setting.PrinterPort.Equals(value))
          {
            Util.consoleLog("key = " + key);

            usb = new UsbPrinterConnector(key);
            usb.IsConnected = true;
            break;
          }
        }
      }
    }

    protected override void Write(byte[] bytes)
    {
      // If no device matched, usb stays null and jobs are dropped.
      usb?.Send(bytes);
    }
  }
}
