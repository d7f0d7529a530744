/*
 * Hosts the printer configuration tab, whose PrinterConfig_ViewModel receives the tab refresh
 * handler by ref and the popup opener.
 */
using EVTELIN.Src.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.ViewModel;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// PrinterConfigView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PrinterConfigView : UserControl
    {
        public PrinterConfigView(ref TabRefreshHandler trh, PopupOpenHandler openPopup)
        {
            this.InitializeComponent();
            DataContext = new PrinterConfig_ViewModel(ref trh, openPopup);
        }

        /// <summary>
        /// Wheel scrolling over the printer list moves the outer scrollBase instead: subtracting
        /// Delta makes wheel-up scroll up, and Handled keeps the list from scrolling too.
        /// </summary>
        private void printerList_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            scrollBase.ScrollToVerticalOffset(scrollBase.VerticalOffset - e.Delta);
            e.Handled = true;
        }
    }
}
