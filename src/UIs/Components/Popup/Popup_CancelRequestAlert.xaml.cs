/*
 * Shows a cancel-request alert for one cancel list item. The item, approval text, retry flag and
 * the open and close callbacks go to a view model that drives the popup.
 */
using EVTELIN.Src.Items;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.CustomControls;
using EVTELIN.UIs.ViewModel;
using System;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_CancelRequestAlert.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_CancelRequestAlert : PopupControl
	{
        public Popup_CancelRequestAlert(CancelListItem item, string orderApprovalInfo, string isRetryCancel, PopupOpenHandler popupOpen, Action popupClose)
        {
            InitializeComponent();
            // The argument order differs from this constructor's own order: the retry flag goes
            // before the approval info.
            DataContext = new Popup_CancelRequestAlertViewModel(item, isRetryCancel, orderApprovalInfo, popupOpen, popupClose);
        }

        /// <summary>
        /// Only loads the XAML and sets no DataContext.
        /// </summary>
        public Popup_CancelRequestAlert()
        {
            InitializeComponent();
        }
    }
}
