/*
 * Notice popup that builds a Popup_NoticeViewModel with the close handler when one is given; the
 * parameterless constructor leaves DataContext unset.
 */
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static EVTELIN.UIs.strings.PopupString;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_Notice.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_Notice : CustomControls.PopupControl
    {
        public Popup_Notice()
        {
            InitializeComponent();
        }
        public Popup_Notice(PopupCloseHandler PopupClose)
        {
            InitializeComponent();
            DataContext = new Popup_NoticeViewModel(PopupClose);
        }
        private void Text_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Scrolls scrollBase by the raw wheel delta, so a delta of 120 lowers the offset by
            // 120. Marking the event handled stops the inner element from also acting on it.
            scrollBase.ScrollToVerticalOffset(scrollBase.VerticalOffset - e.Delta);
            e.Handled = true;
        }

    }
}
