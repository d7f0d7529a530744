/*
 * Backs the printer setup popup in two modes. The one-argument constructor prepares a blank form
 * for registering a printer, and the index constructor loads a saved printer from
 * PosInfo.SavedPrinterList for editing. Both build the selectable ports and drivers from
 * PrinterUtil and drop those already taken by saved printers, keeping the edited printer's own.
 * Save and edit check for blank fields by connector type, build a PrinterSetting from the bound
 * properties, hand it to PosInfo and then run the refresh callback. Delete asks for confirmation
 * first, and test prints with the current form values without saving them.
 */
using EVTELIN.Globalization;
using EVTELIN.Src.Comn;
using EVTELIN.Src.Printing;
using EVTELIN.Src.Printing.Printer;
using static EVTELIN.Src.Util;
using EVTELIN.UIs.Comn;
using EVTELIN.UIs.Components.Popup;
using System;
using System.Collections.Generic;

namespace EVTELIN.UIs.ViewModel
{
    class Popup_PrinterConfigViewModel : ViewModelBase
    {

        #region Variable
        /// <summary>
        /// Picks which blank-field check runs: DRIVER for a driver printer, COM for any port
        /// printer (COM, LPT, USB). The edit constructor and the popup's tabs set it; in register
        /// mode it starts at its default value.
        /// </summary>
        public EVTELIN.Src.Printing.Printer.ConnectorType _connectorType;
        /// <summary>
        /// Position in PosInfo.SavedPrinterList of the printer being edited. Only the edit
        /// constructor sets it, and both delete and edit use it.
        /// </summary>
        private int printerIndex;
        /// <summary>
        /// Runs after each successful add or edit and after a confirmed delete.
        /// </summary>
        private Action refreshAction;
        #endregion

        #region Bounded Properties
        private bool _IsRegisterMode;
        /// <summary>
        /// Selectable ports, drivers, command names and baud rates. Both constructors load each
        /// from PrinterUtil, and then filter the ports and drivers.
        /// </summary>
        private List<string> _PrinterPorts;
        private List<string> _PrinterDrivers;
        private List<string> _PrinterCommands;
        private List<int> _BaudRates;
        /// <summary>
        /// A new printer starts with all three print kinds on and one copy of each; the edit
        /// constructor replaces these with the saved values.
        /// </summary>
        private bool _ReceiptPrint = true;
        private bool _OrderReceiptPrint = true;
        private bool _OrderSheetPrint = true;
        private int _ReceiptPrintQuantity = 1;
        private int _OrderReceiptPrintQuantity = 1;
        private int _OrderSheetPrintQuantity = 1;
        private string _ConfigMode;
        private string _PrinterName;
        private string _PrinterPort;
        private string _PrinterDriver;
        private string _PrinterCommand;
        /// <summary>
        /// Loaded from the saved printer in edit mode; only EditPrinter stores it, and SavePrinter
        /// writes true instead.
        /// </summary>
        private bool _PrinterUsed = true;

        /// <summary>
        /// Null when the selected port is not a COM port.
        /// </summary>
        private int? _BaudRate;
        private bool _BaudRateAvailable;
        /// <summary>
        /// True for the one-argument constructor and false for the edit constructor.
        /// </summary>
        public bool IsRegisterMode
        {
            get { return _IsRegisterMode; }
            set
            {
                _IsRegisterMode = value;
                this.OnPropertyChanged("IsRegisterMode");
            }
        }
        public List<string> PrinterPorts
        {
            get { return _PrinterPorts; }
            set
            {
                _PrinterPorts = value;
                this.OnPropertyChanged("PrinterPorts");
            }
        }
        public List<string> PrinterDrivers
        {
            get { return _PrinterDrivers; }
            set
            {
                _PrinterDrivers = value;
                this.OnPropertyChanged("PrinterDrivers");
            }
        }
        public List<string> PrinterCommands
        {
            get { return _PrinterCommands; }
            set
            {
                _PrinterCommands = value;
                this.OnPropertyChanged("PrinterCommands");
            }
        }

        public List<int> BaudRates
        {
            get { return _BaudRates; }
            set
            {
                _BaudRates = value;
                this.OnPropertyChanged("BaudRates");
            }
        }
        /// <summary>
        /// Popup caption: the set-printer text when registering, the edit-printer text when
        /// editing.
        /// </summary>
        public string ConfigMode
        {
            get { return _ConfigMode; }
            set
            {
                _ConfigMode = value;
                this.OnPropertyChanged("ConfigMode");
            }
        }
        public string PrinterName
        {
            get { return _PrinterName; }
            set
            {
                _PrinterName = value;
                this.OnPropertyChanged("PrinterName");
            }
        }
        public string PrinterPort
        {
            get { return _PrinterPort; }
            set
            {
                _PrinterPort = value;
                // Any port name containing COM counts as serial. The baud rate becomes editable
                // and defaults to 9600 only when it is unset, so switching between COM ports keeps
                // the chosen rate. Other ports clear the rate to null. Example: COM3 after LPT1
                // gives 9600; COM4 after COM3 at 19200 keeps 19200.
                if (value.Contains("COM"))
                {
                    BaudRateAvailable = true;
                    if (!BaudRate.HasValue)
                        BaudRate = 9600;

                }
                else
                {
                    BaudRateAvailable = false;
                    BaudRate = null;
                }

                this.OnPropertyChanged("PrinterPort");
            }
        }
        public string PrinterDriver
        {
            get { return _PrinterDriver; }
            set
            {
                _PrinterDriver = value;
                this.OnPropertyChanged("PrinterDriver");
            }
        }
        public string PrinterCommand
        {
            get { return _PrinterCommand; }
            set
            {
                _PrinterCommand = value;
                this.OnPropertyChanged("PrinterCommand");
            }
        }

        public int? BaudRate
        {
            get { return _BaudRate; }
            set
            {
                _BaudRate = value;
                this.OnPropertyChanged("BaudRate");
            }
        }

        /// <summary>
        /// True exactly while the selected port name contains COM.
        /// </summary>
        public bool BaudRateAvailable
        {
            get { return _BaudRateAvailable; }
            set
            {
                _BaudRateAvailable = value;
                this.OnPropertyChanged("BaudRateAvailable");
            }
        }

        public bool ReceiptPrint
        {
            get { return _ReceiptPrint; }
            set
            {
                _ReceiptPrint = value;
                this.OnPropertyChanged("ReceiptPrint");
            }
        }

        public bool OrderReceiptPrint
        {
            get { return _OrderReceiptPrint; }
            set
            {
                _OrderReceiptPrint = value;
                this.OnPropertyChanged("OrderReceiptPrint");
            }
        }

        public bool OrderSheetPrint
        {
            get { return _OrderSheetPrint; }
            set
            {
                _OrderSheetPrint = value;
                this.OnPropertyChanged("OrderSheetPrint");
            }
        }

        public int ReceiptPrintQuantity
        {
            get { return _ReceiptPrintQuantity; }
            set
            {
                _ReceiptPrintQuantity = value;
                this.OnPropertyChanged("ReceiptPrintQuantity");
            }
        }

        public int OrderReceiptPrintQuantity
        {
            get { return _OrderReceiptPrintQuantity; }
            set
            {
                _OrderReceiptPrintQuantity = value;
                this.OnPropertyChanged("OrderReceiptPrintQuantity");
            }
        }

        public int OrderSheetPrintQuantity
        {
            get { return _OrderSheetPrintQuantity; }
            set
            {
                _OrderSheetPrintQuantity = value;
                this.OnPropertyChanged("OrderSheetPrintQuantity");
            }
        }

        public bool PrinterUsed
        {
            get { return _PrinterUsed; }
            set
            {
                _PrinterUsed = value;
                this.OnPropertyChanged("PrinterUsed");
            }
        }

        #endregion

        public Popup_PrinterConfigViewModel(Action refreshAction)
        {
            IsRegisterMode = true;
            ConfigMode = Message.CAPTION_SETPRINTER;
            BaudRates = PrinterUtil.getBaudRates();
            PrinterPorts = PrinterUtil.getPorts();
            // Drops every port used by any saved printer. Example: ports COM1, COM2 and LPT1, with
            // a saved printer on COM1, leave COM2 and LPT1.
            PrinterPorts.RemoveAll((x) => PosInfo.SavedPrinterList.Exists((y) => y.Setting.PrinterPort == x));

            PrinterDrivers = PrinterUtil.getPrintList();
            // Drivers are filtered the same way, by each saved printer's PrinterDriver.
            PrinterDrivers.RemoveAll((x) => PosInfo.SavedPrinterList.Exists((y) => y.Setting.PrinterDriver == x));

            PrinterCommands = PrinterUtil.getPrinterCommands();
            // Defaults the command to the name of the first PrinterCommand enum value.
            PrinterCommand = ((EVTELIN.Src.Printing.PrinterCommand[])Enum.GetValues(typeof(EVTELIN.Src.Printing.PrinterCommand)))[0].ToString();
          
            // The callback is stored last, and nothing in the constructor calls it.
            this.refreshAction = refreshAction;
        }

        public Popup_PrinterConfigViewModel(int index, Action refreshAction)
        {
            IsRegisterMode = false;
            ConfigMode = Message.CAPTION_EDITPRINTER;

            BaudRates = PrinterUtil.getBaudRates();


            PrinterPorts = PrinterUtil.getPorts();

            PrinterDrivers = PrinterUtil.getPrintList();

            printerIndex = index;
            // An index outside the saved list throws here, before the printer's fields are loaded.
            PrinterSetting printer = PosInfo.SavedPrinterList[index].Setting;
            // Removes ports used by saved printers, except this printer's own. Example: with saved
            // printers on COM1 and COM3, editing the COM3 one leaves COM3 selectable and removes
            // COM1.
            PrinterPorts.RemoveAll((x) => PosInfo.SavedPrinterList.Exists((y) => y.Setting.PrinterPort == x && printer.PrinterPort != x));
            // The same rule for drivers: other printers' drivers are removed, and this printer's
            // driver stays.
            PrinterDrivers.RemoveAll((x) => PosInfo.SavedPrinterList.Exists((y) => y.Setting.PrinterDriver == x && printer.PrinterDriver != x));

           

            PrinterCommands = PrinterUtil.getPrinterCommands();
            // The name, in-use flag and command load for every connector type.
            PrinterName = printer.PrinterName;
            PrinterUsed = printer.PrinterUsed;
            PrinterCommand = printer.PrinterCommand;
            // Print flags and quantities are loaded for every printer; the port for every printer
            // that is not a driver printer.
            ReceiptPrint = printer.PrintReceipt;
            OrderReceiptPrint = printer.PrintOrderReceipt;
            OrderSheetPrint = printer.PrintOrderSheet;
            ReceiptPrintQuantity = printer.PrintReceiptQuantity;
            OrderReceiptPrintQuantity = printer.PrintOrderReceiptQuantity;
            OrderSheetPrintQuantity = printer.PrintOrderSheetQuantity;
            if (printer.connectorType != ConnectorType.DRIVER)
            {
                // PrinterPort is set before BaudRate because its setter may default the rate to
                // 9600 or clear it; the saved rate assigned next overwrites that.
                PrinterPort = printer.PrinterPort;
                BaudRate = printer.BaudRate;
                _connectorType = ConnectorType.COM;
            }
            // The two conditions are complementary, so exactly one branch sets _connectorType, and
            // either the port or the driver is left unloaded.
            if(printer.connectorType == ConnectorType.DRIVER)
            {
                PrinterDriver = printer.PrinterDriver;
                _connectorType = ConnectorType.DRIVER;
            }

            this.refreshAction = refreshAction;
        }



        private System.Windows.Input.ICommand _SavePrinterCommand;
        public System.Windows.Input.ICommand SavePrinterCommand
        {
            get
            {
                if (_SavePrinterCommand == null)
                {
                    _SavePrinterCommand = new RelayCommand2(SavePrinter);
                }
                return _SavePrinterCommand;
            }
        }

        private void SavePrinter()
        {
            // Besides the name, only the field that matches the connector type is required; a
            // _connectorType that is neither COM nor DRIVER skips both checks and saves.
            if (_connectorType == ConnectorType.COM && (String.IsNullOrEmpty(PrinterName) || String.IsNullOrEmpty(PrinterPort)))
                UiUtill.showMsgPopup("프린터 이름이나 포트 번호는 공백일 수 없습니다.");
            else if(_connectorType == ConnectorType.DRIVER && (String.IsNullOrEmpty(PrinterName) || String.IsNullOrEmpty(PrinterDriver)))
                UiUtill.showMsgPopup("프린터 이름이나 프린터 장치는 공백일 수 없습니다.");
            else
            {
                // Port and driver are both copied as they stand, whatever the connector type.
                PrinterSetting setting = new PrinterSetting
                {
                PrinterName = PrinterName,
                PrinterPort = PrinterPort,
                BaudRate = BaudRate,
                PrintReceipt = ReceiptPrint,
                PrintOrderSheet = OrderSheetPrint,
                PrintOrderReceipt = OrderReceiptPrint,
                PrintReceiptQuantity = ReceiptPrintQuantity,
                PrintOrderSheetQuantity = OrderSheetPrintQuantity,
                PrintOrderReceiptQuantity = OrderReceiptPrintQuantity,
                PrinterDriver = PrinterDriver,
                PrinterCommand = PrinterCommand,
                PrinterUsed = true
                };

                PosInfo.AddPrinter(setting);
                
                // Runs only after a setting has passed the checks and been added.
                refreshAction.Invoke();
            }
           
        }

        private System.Windows.Input.ICommand _TestPrinterCommand;
        public System.Windows.Input.ICommand TestPrinterCommand
        {
            get
            {
                if (_TestPrinterCommand == null)
                {
                    _TestPrinterCommand = new RelayCommand2(TestPrinter);
                }
                return _TestPrinterCommand;
            }
        }

        private void TestPrinter()
        {
            // Passes the form's current, unsaved port, rate, driver and command.
            printManager.PrintDataTest(PrinterPort, BaudRate, PrinterDriver, PrinterCommand);
        }

        private System.Windows.Input.ICommand _DeletePrinterCommand;
        public System.Windows.Input.ICommand DeletePrinterCommand
        {
            get
            {
                if (_DeletePrinterCommand == null)
                {
                    _DeletePrinterCommand = new RelayCommand2(DeletePrinter);
                }
                return _DeletePrinterCommand;
            }
        }

        private void DeletePrinter()
        {
            // Deletion happens only in the confirmation popup's callback, which removes the entry
            // at printerIndex and then refreshes.
            UiUtill.showCustomPopup(new Popup_DeletePrinter(PrinterName, () =>
            {
                PosInfo.DeletePrinter(printerIndex);
                refreshAction.Invoke();
            }));
        }

        private System.Windows.Input.ICommand _EditPrinterCommand;
        public System.Windows.Input.ICommand EditPrinterCommand
        {
            get
            {
                if (_EditPrinterCommand == null)
                {
                    _EditPrinterCommand = new RelayCommand2(EditPrinter);
                }
                return _EditPrinterCommand;
            }
        }

        private void EditPrinter()
        {
            // Same checks as SavePrinter; the resulting setting replaces the entry at printerIndex
            // instead of being added.
            if (_connectorType == ConnectorType.COM && (String.IsNullOrEmpty(PrinterName) || String.IsNullOrEmpty(PrinterPort)))
                UiUtill.showMsgPopup("프린터 이름이나 포트 번호는 공백일 수 없습니다.");
            else if (_connectorType == ConnectorType.DRIVER && (String.IsNullOrEmpty(PrinterName) || String.IsNullOrEmpty(PrinterDriver)))
                UiUtill.showMsgPopup("프린터 이름이나 프린터 장치는 공백일 수 없습니다.");
            else
            {
                PrinterSetting setting = new PrinterSetting
                {
                PrinterName = PrinterName,
                PrinterPort = PrinterPort,
                BaudRate = BaudRate,
                PrintReceipt = ReceiptPrint,
                PrintOrderSheet = OrderSheetPrint,
                PrintOrderReceipt = OrderReceiptPrint,
                PrintReceiptQuantity = ReceiptPrintQuantity,
                PrintOrderSheetQuantity = OrderSheetPrintQuantity,
                PrintOrderReceiptQuantity = OrderReceiptPrintQuantity,
                PrinterDriver = PrinterDriver,
                PrinterCommand = PrinterCommand,
                PrinterUsed = PrinterUsed
                };

                // Passes the new setting along with the index the edit constructor received.
                PosInfo.EditPrinter(setting, printerIndex);

                refreshAction.Invoke();
            }
        }



    }
}
