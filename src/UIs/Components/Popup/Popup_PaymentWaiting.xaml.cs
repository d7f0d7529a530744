/*
 * Payment-waiting popup that hands its click action to the PopupControl base and passes the parent
 * element to SetParent.
 */
using EVTELIN.UIs.CustomControls;
using System;
using System.Windows.Controls;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_PaymentWaiting.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_PaymentWaiting : PopupControl
    {
        public Popup_PaymentWaiting(System.Windows.UIElement parent, Action clickAction) : base(clickAction)
        {
            InitializeComponent();
            SetParent(parent);
        }
    }
}
