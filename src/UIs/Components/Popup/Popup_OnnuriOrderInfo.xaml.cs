/*
 * Popup whose behaviour is supplied by Popup_OnnuriOrderInfoViewModel, built with the close
 * handler. The parameterless constructor sets no DataContext, so its bindings depend on one being
 * inherited or assigned later.
 */
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.CustomControls;
using EVTELIN.UIs.ViewModel;
using System.Windows;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_OnnuriOrderInfo.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_OnnuriOrderInfo : PopupControl
    {
        public Popup_OnnuriOrderInfo()
        {
            InitializeComponent();
        }

        public Popup_OnnuriOrderInfo(PopupCloseHandler PopupClose)
        {
            InitializeComponent();

            this.DataContext = new Popup_OnnuriOrderInfoViewModel(PopupClose);
        }

    }
}
