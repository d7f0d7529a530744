/*
 * Shows a popup bound to an existing registration page view model, so its bindings read that
 * page's data; the given action goes to the PopupControl base constructor.
 */
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.ViewModel.Register;
using System;
using System.Windows;
using static EVTELIN.UIs.strings.PopupString;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_ConfirmMerchantInfo.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_ConfirmMerchantInfo : CustomControls.PopupControl
    {
        public Popup_ConfirmMerchantInfo(Action action, RegisterPage_ViewModel vm) : base(action)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
