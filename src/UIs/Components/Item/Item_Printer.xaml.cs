/*
 * Exposes the settings of one printer entry as dependency properties, so the control's XAML and
 * its host can bind to them. These cover the printer's identity and connection, a radio group
 * name, three print flags held as strings, and three quantities. Beyond loading its XAML, the
 * class has no logic of its own. Every value goes in and out through bindings or the CLR wrappers,
 * and each wrapper just forwards to GetValue or SetValue.
 */
namespace EVTELIN.UIs.Components.Item
{
    using EVTELIN.UIs.CustomControls;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Item_Printer.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Item_Printer : UserControl
    {
        public Item_Printer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The default is null rather than 0, so an entry that was never given an index can be told
        /// apart from the entry at index 0.
        /// </summary>
        public static readonly DependencyProperty PrinterIndexProperty = DependencyProperty.Register("PrinterIndex", typeof(int?), typeof(Item_Printer), new FrameworkPropertyMetadata(null));
        public int? PrinterIndex
        {
            // The wrappers only call GetValue and SetValue. XAML bindings, styles and animations
            // set the dependency property directly and skip these accessors, so any check added
            // here would not run for them; such logic belongs in metadata callbacks.
            get { return (int?)GetValue(PrinterIndexProperty); }
            set { SetValue(PrinterIndexProperty, value); }
        }

        /// <summary>
        /// The text properties default to string.Empty in their metadata. Reading one on a new
        /// control gives an empty string, not null, unless null is set explicitly.
        /// </summary>
        public static readonly DependencyProperty PrinterNameProperty = DependencyProperty.Register("PrinterName", typeof(string), typeof(Item_Printer), new FrameworkPropertyMetadata(string.Empty));
        public string PrinterName
        {
            get { return (string)GetValue(PrinterNameProperty); }
            set { SetValue(PrinterNameProperty, value); }
        }

        public static readonly DependencyProperty PrinterPortProperty = DependencyProperty.Register("PrinterPort", typeof(string), typeof(Item_Printer), new FrameworkPropertyMetadata(string.Empty));
        public string PrinterPort
        {
            get { return (string)GetValue(PrinterPortProperty); }
            set { SetValue(PrinterPortProperty, value); }
        }

        public static readonly DependencyProperty PrinterDriverProperty = DependencyProperty.Register("PrinterDriver", typeof(string), typeof(Item_Printer), new FrameworkPropertyMetadata(string.Empty));
        public string PrinterDriver
        {
            get { return (string)GetValue(PrinterDriverProperty); }
            set { SetValue(PrinterDriverProperty, value); }
        }

        public static readonly DependencyProperty RadioGroupNameProperty = DependencyProperty.Register("RadioGroupName", typeof(string), typeof(Item_Printer), new FrameworkPropertyMetadata(string.Empty));
        public string RadioGroupName
        {
            get { return (string)GetValue(RadioGroupNameProperty); }
            set { SetValue(RadioGroupNameProperty, value); }
        }

        /// <summary>
        /// The baud rate is stored as text, not as a number, so this control does no parsing and no
        /// range check on it.
        /// </summary>
        public static readonly DependencyProperty BaudRateProperty = DependencyProperty.Register("BaudRate", typeof(string), typeof(Item_Printer), new FrameworkPropertyMetadata(string.Empty));
        public string BaudRate
        {
            get { return (string)GetValue(BaudRateProperty); }
            set { SetValue(BaudRateProperty, value); }
        }

        /// <summary>
        /// The registered name is PrintReceipt, which matches the CLR property, not the
        /// ReceiptPrintProperty field. Bindings resolve by the registered name, so renaming the
        /// property means changing this string too. The same pattern holds for the order receipt
        /// and order sheet properties below.
        /// </summary>
        public static readonly DependencyProperty ReceiptPrintProperty = DependencyProperty.Register("PrintReceipt", typeof(string), typeof(Item_Printer), new FrameworkPropertyMetadata(string.Empty));
        public string PrintReceipt
        {
            get { return (string)GetValue(ReceiptPrintProperty); }
            set { SetValue(ReceiptPrintProperty, value); }
        }

        public static readonly DependencyProperty OrderReceiptPrintProperty = DependencyProperty.Register("PrintOrderReceipt", typeof(string), typeof(Item_Printer), new FrameworkPropertyMetadata(string.Empty));
        public string PrintOrderReceipt
        {
            get { return (string)GetValue(OrderReceiptPrintProperty); }
            set { SetValue(OrderReceiptPrintProperty, value); }
        }

        public static readonly DependencyProperty OrderSheetPrintProperty = DependencyProperty.Register("PrintOrderSheet", typeof(string), typeof(Item_Printer), new FrameworkPropertyMetadata(string.Empty));
        public string PrintOrderSheet
        {
            get { return (string)GetValue(OrderSheetPrintProperty); }
            set { SetValue(OrderSheetPrintProperty, value); }
        }

        /// <summary>
        /// The three quantities default to 1, and their metadata has no coerce or validate
        /// callback. A binding that sets 0 or a negative number stores it unchanged.
        /// </summary>
        public static readonly DependencyProperty ReceiptPrintQuantityProperty = DependencyProperty.Register("PrintReceiptQuantity", typeof(int), typeof(Item_Printer), new FrameworkPropertyMetadata(1));
        public int PrintReceiptQuantity
        {
            get { return (int)GetValue(ReceiptPrintQuantityProperty); }
            set { SetValue(ReceiptPrintQuantityProperty, value); }
        }

        /// <summary>
        /// Registered as PrintOrderReceiptQuantity to match the CLR wrapper, even though the field
        /// is named OrderReceiptPrintQuantityProperty.
        /// </summary>
        public static readonly DependencyProperty OrderReceiptPrintQuantityProperty = DependencyProperty.Register("PrintOrderReceiptQuantity", typeof(int), typeof(Item_Printer), new FrameworkPropertyMetadata(1));
        public int PrintOrderReceiptQuantity
        {
            get { return (int)GetValue(OrderReceiptPrintQuantityProperty); }
            set { SetValue(OrderReceiptPrintQuantityProperty, value); }
        }

        public static readonly DependencyProperty OrderSheetPrintQuantityProperty = DependencyProperty.Register("PrintOrderSheetQuantity", typeof(int), typeof(Item_Printer), new FrameworkPropertyMetadata(1));
        public int PrintOrderSheetQuantity
        {
            get { return (int)GetValue(OrderSheetPrintQuantityProperty); }
            set { SetValue(OrderSheetPrintQuantityProperty, value); }
        }
    }
}
