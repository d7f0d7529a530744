/*
 * Holds one printer's configuration: its name, port, driver, command, baud rate and in-use flag,
 * plus which documents it prints and how many copies of each. The connector type is not stored but
 * derived from the port and driver, and PrinterFactory uses it to pick the printer class. Of the
 * properties shown, only PrinterUsed raises PropertyChanged when set.
 */
using System.ComponentModel;
using static EVTELIN.Src.Util;

namespace EVTELIN.Src.Printing.Printer
{
    public class PrinterSetting
    {
        
        private string _PrinterName;
        public string PrinterName
        {
            get
            {
                // A null or empty name reads back as a fixed placeholder label, so display code
                // never gets a blank name.
                return string.IsNullOrEmpty(_PrinterName) ? "이름없는 프린터" : _PrinterName;
            }
            set { _PrinterName = value; }
        }
        public string PrinterPort { get; set; }
        public string PrinterDriver { get; set; }
        public string PrinterCommand { get; set; }
        private bool _PrinterUsed = true;

        public bool PrinterUsed
        {
            get { return _PrinterUsed; }
            set
            {
                _PrinterUsed = value;
                OnPropertyChanged("PrinterUsed");
            }
        }
        public int? BaudRate { get; set; }

        public ConnectorType connectorType
        {
            get
            {
                // Order matters: a "COM" or "LPT" prefix wins even when a driver is set. Port
                // "COM3" with a driver gives COM, no port with a driver gives DRIVER, and neither
                // gives USB. The prefix check is case-sensitive.
                if (PrinterPort?.StartsWith("COM") == true)
                {
                    return ConnectorType.COM;
                }
                else if (PrinterPort?.StartsWith("LPT") == true)
                {
                    return ConnectorType.LPT;
                }
                else if (PrinterDriver != null && PrinterDriver != string.Empty)
                {
                    return ConnectorType.DRIVER;
                }
                else
                {
                    return ConnectorType.USB;
                }
            }
        }

        public bool PrintReceipt { get; set; }
        public bool PrintOrderSheet { get; set; }
        public bool PrintOrderReceipt { get; set; }

        public int PrintReceiptQuantity { get; set; }
        public int PrintOrderSheetQuantity { get; set; }
        public int PrintOrderReceiptQuantity { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name; nothing happens when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
