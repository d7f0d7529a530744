/*
 * Builds a popup whose content binds to a view model built from the open and close handlers and
 * the customer phone number.
 */
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.CustomControls;
using EVTELIN.UIs.ViewModel;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_AuthSendConfirm.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_AuthSendConfirm : PopupControl
    {
        public Popup_AuthSendConfirm(PopupOpenHandler popupOpen, PopupCloseHandler popupClose, string custTelNo)
        {
            InitializeComponent();

            // The view model receives the handlers unchanged, so it drives opening and closing
            // from there.
            DataContext = new Popup_AuthSendConfirmViewModel(popupOpen, popupClose, custTelNo);
        }
    }
}
