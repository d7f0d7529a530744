/*
 * Builds the coupon view model from the close callback, the coupon name and the maximum count. The
 * constructor takes maxCount before couponName, but the view model takes them in the opposite
 * order.
 */
namespace EVTELIN.UIs.Components.Popup
{
    using static EVTELIN.UIs.Comn.EventHandlers;
    using EVTELIN.UIs.CustomControls;
    using EVTELIN.UIs.ViewModel;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interop;

    /// <summary>
    /// Popup_Coupon.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_Coupon : PopupControl
    {
        public Popup_Coupon(PopupCloseHandler2 popupClose, int maxCount, string couponName)
        {
            InitializeComponent();
            this.DataContext = new Popup_CouponViewModel(popupClose, couponName, maxCount);
        }
    }
}
