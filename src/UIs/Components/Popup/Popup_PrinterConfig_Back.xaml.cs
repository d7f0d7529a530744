/*
 * Printer settings popup that binds a Popup_PrinterConfigViewModel, built with or without an
 * index, and keeps its connector type in step with the selected tab. On load, it selects tab 3
 * when the view model already holds ConnectorType.DRIVER, and only then attaches the tab handler
 * here. On unload, it detaches that handler.
 */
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
    /// Popup_PrinterConfig_Back.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_PrinterConfig_Back : PopupControl
    {
        public Popup_PrinterConfig_Back(Action refreshAction)
        {
            InitializeComponent();
            DataContext = new Popup_PrinterConfigViewModel(refreshAction);
        }

        public Popup_PrinterConfig_Back(int index, Action refreshAction)
		{
            InitializeComponent();
            DataContext = new Popup_PrinterConfigViewModel(index, refreshAction);
        }

        /// <summary>
        /// Switches on the selected item's TabIndex property, not its position in the control.
        /// Index 0 clears the driver and sets COM, and index 3 clears the port and sets DRIVER. Any
        /// other index, such as 1, leaves the view model unchanged.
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
                        vm.PrinterDriver = "";
                        vm._connectorType = ConnectorType.COM;
                        break;

                    case 3:
                        vm.PrinterPort = "";
                        vm._connectorType = ConnectorType.DRIVER;
                        break;
                }
            }
        }

        private void root_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var vm = DataContext as Popup_PrinterConfigViewModel;

            // Setting SelectedIndex before the handler is attached below keeps this handler's
            // attachment from clearing the stored port.
            if (vm._connectorType == ConnectorType.DRIVER)
                tabPrinterType.SelectedIndex = 3;

            // Removing before adding keeps a single subscription if Loaded fires more than once,
            // such as when the popup re-enters the visual tree.
            tabPrinterType.SelectionChanged -= tabPrinterType_SelectionChanged;
            tabPrinterType.SelectionChanged += tabPrinterType_SelectionChanged;
        }

        private void root_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            tabPrinterType.SelectionChanged -= tabPrinterType_SelectionChanged;
        }
    }
}
