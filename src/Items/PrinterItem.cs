/*
 * Presents one stored printer setting as an editable row. The constructor copies every field from
 * a PrinterSetting and keeps a reference to it, and EditPrinterCommand runs the EditPrinter
 * callback. Toggling PrinterUsed is the only path that writes anything back.
 */
using EVTELIN.Src.Printing.Printer;
using EVTELIN.UIs.Comn;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN.Src.Items
{
  class PrinterItem
  {
    public Action<object> EditPrinter;
    private ICommand _EditPrinterCommand = null;

    public int PrinterIndex { get; set; }
    public string PrinterName { get; set; }
    public string PrinterPort { get; set; }
    public int? BaudRate { get; set; }
    public bool PrintReceipt { get; set; }
    public bool PrintOrderReceipt { get; set; }
    public bool PrintOrderSheet { get; set; }
    public string PrinterDriver { get; set; }
    public string PrinterCommand { get; set; }
    public int PrintReceiptQuantity { get; set; } = 1;
    public int PrintOrderReceiptQuantity { get; set; } = 1;
    public int PrintOrderSheetQuantity { get; set; } = 1;
    public string RadioGroupName { get; set; }

    
    /// <summary>
    /// This is the same object passed to the constructor. Only PrinterUsed is mirrored onto it;
    /// other property edits stay on this row.
    /// </summary>
    private PrinterSetting _Printer = null;
    private bool _PrinterUsed = true;
    public bool PrinterUsed
    {
      get
      {
        return _PrinterUsed;
      }
      set
      {
        _PrinterUsed = value;
        // Keeps the setting object this row was built from in step with the toggle, before the
        // snapshot is sent.
        if (_Printer != null) _Printer.PrinterUsed = value;
        EditPrinterUsed();
        OnPropertyChanged("PrinterUsed");
      }
    }

    /// <summary>
    /// Declared here directly because this class has no ViewModelBase base, so it raises its own
    /// notifications.
    /// </summary>
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    public void OnPropertyChanged(string name)
    {
      PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
    }

    public ICommand EditPrinterCommand
    {
      get
      {
        // The command captures EditPrinter's value at its first read, which is normally the
        // callback the constructor assigned.
        return _EditPrinterCommand ?? (_EditPrinterCommand = new RelayCommand(EditPrinter));
      }
    }

    /// <summary>
    /// printer must be non-null, because its fields are read immediately.
    /// </summary>
    public PrinterItem(
      int printerIndex, 
      PrinterSetting printer, 
      Action<object> editPrinter, 
      string radioGroupName
      )
    {
      PrinterIndex = printerIndex;
      PrinterName = printer.PrinterName;
      PrinterPort = printer.PrinterPort;
      PrinterDriver = printer.PrinterDriver;
      PrinterCommand = printer.PrinterCommand;
      BaudRate = printer.BaudRate;
      PrintReceipt = printer.PrintReceipt;
      PrintOrderReceipt = printer.PrintOrderReceipt;
      PrintOrderSheet = printer.PrintOrderSheet;
      PrintReceiptQuantity = printer.PrintReceiptQuantity;
      PrintOrderReceiptQuantity = printer.PrintOrderReceiptQuantity;
      PrintOrderSheetQuantity = printer.PrintOrderSheetQuantity;
      EditPrinter = editPrinter;
      // Set through the field, so building the row saves nothing and leaves the printer running.
      _PrinterUsed = printer.PrinterUsed;
      RadioGroupName = radioGroupName;
      _Printer = printer;
    }


    private void EditPrinterUsed()
    {
      // Sends a new PrinterSetting built from the row's current properties, not _Printer, together
      // with PrinterIndex. Values edited on the row after construction are therefore what get
      // sent.
      Util.PosInfo.EditPrinter(new PrinterSetting
      {
        PrinterName = PrinterName,
        PrinterPort = PrinterPort,
        BaudRate = BaudRate,
        PrintReceipt = PrintReceipt,
        PrintOrderSheet = PrintOrderSheet,
        PrintOrderReceipt = PrintOrderReceipt,
        PrintReceiptQuantity = PrintReceiptQuantity,
        PrintOrderSheetQuantity = PrintOrderSheetQuantity,
        PrintOrderReceiptQuantity = PrintOrderReceiptQuantity,
        PrinterDriver = PrinterDriver,
        PrinterCommand = PrinterCommand,
        PrinterUsed = PrinterUsed
      },
      PrinterIndex);
    }
  }
}
