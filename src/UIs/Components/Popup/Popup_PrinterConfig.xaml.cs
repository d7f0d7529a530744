using EVTELIN.Src.Printing;
using EVTELIN.Src.Printing.Printer;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.CustomControls;
using EVTELIN.UIs.ViewModel;
using System;
using System.Windows.Controls;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_PrinterConfig.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_PrinterConfig : PopupControl
    {
        public Popup_PrinterConfig(Action refreshAction)
        {
            InitializeComponent();
            DataContext = new Popup_PrinterConfigViewModel(refreshAction);
        }

        public Popup_PrinterConfig(int index, Action refreshAction)
		{
            InitializeComponent();
            DataContext = new Popup_PrinterConfigViewModel(index, refreshAction);
        }

        /// <summary>
        /// The port tabs (COM, LPT, USB: TabIndex 0 to 2) drop the driver and take the port check;
        /// the driver tab (3) drops the port and takes the driver check.
        /// </summary>
        private void tabPrinterType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabItem item = (sender as TabControl).SelectedItem as TabItem;

            if (item != null)
            {
                var index = item.TabIndex;
                Popup_PrinterConfigViewModel vm = DataContext as Popup_PrinterConfigViewModel;

                switch (index)
                {
                    case 0:
                    case 1:
                    case 2:
                        // A port tab drops the driver name so the saved setting holds a single
                        // target.
                        vm.PrinterDriver = "";
                        vm._connectorType = ConnectorType.COM;
                        break;

                    case 3:
                        // The driver tab drops the port for the same reason.
                        vm.PrinterPort = "";
                        vm._connectorType = ConnectorType.DRIVER;
                        break;
                }
            }
        }

        private void root_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var vm = DataContext as Popup_PrinterConfigViewModel;

            // The tab is switched before the handler is attached, so restoring a saved driver
            // config does not blank its name.
            if (vm._connectorType == ConnectorType.DRIVER)
                tabPrinterType.SelectedIndex = 3;

            // Remove-then-add keeps one subscription even if Loaded fires more than once.
            tabPrinterType.SelectionChanged -= tabPrinterType_SelectionChanged;
            tabPrinterType.SelectionChanged += tabPrinterType_SelectionChanged;
        }

        private void root_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            tabPrinterType.SelectionChanged -= tabPrinterType_SelectionChanged;
        }
    }
}
