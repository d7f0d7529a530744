/*
 * Mail address popup whose two main constructors each build a Popup_MailAddressViewModel as
 * DataContext, while the parameterless constructor leaves DataContext unset.
 */
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.ViewModel;
using System.Windows;

namespace EVTELIN.UIs.Components.Popup
{
    public partial class Popup_MailAddress : CustomControls.PopupControl
    {
        public Popup_MailAddress()
        {
            InitializeComponent();
        }
        public Popup_MailAddress(PopupCloseHandler2 popupClose, PopupOpenHandler popupOpen, string orderSeq, int index, bool ismodnorder = true)
        {
            InitializeComponent();
            // ismodnorder is true when callers omit it, and only this overload passes an index and
            // a close handler to the view model.
            DataContext = new EVTELIN.UIs.ViewModel.Popup_MailAddressViewModel(popupClose, popupOpen, orderSeq, index, ismodnorder);
        }
        public Popup_MailAddress(PopupOpenHandler popupOpen, string orderSeq, bool ismodnorder = true)
        {
            InitializeComponent();
            DataContext = new EVTELIN.UIs.ViewModel.Popup_MailAddressViewModel(popupOpen, orderSeq, ismodnorder);
        }
    }
}
