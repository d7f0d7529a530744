/*
 * Merchant selection popup that only builds its XAML and passes the given action to the
 * PopupControl base constructor, setting no view model here.
 */
using EVTELIN.Src.Comn;
using System;
using System.Windows;
using System.Windows.Controls;
using static EVTELIN.UIs.strings.PopupString;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_SelectMerchant.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_SelectMerchant : CustomControls.PopupControl
    {
        public Popup_SelectMerchant(Action action) : base(action)
        {
            this.InitializeComponent();
        }
    }
}
