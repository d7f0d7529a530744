/*
 * Code-behind for the store's smart-order and delivery on/off toggles; the smart-order panel is
 * shown only to smart-order merchants. A click on either toggle disables it and starts its own
 * 2-second timer, whose first tick enables it again. The click also sends the new status to the
 * server, 1 for checked and 0 otherwise. The response callback moves to the UI thread through
 * Dispatcher.Invoke before it touches the view model.
 */
using EVTELIN.Src;
using EVTELIN.Src.ApiObjects.Req;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Comn;
using EVTELIN.UIs.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// Main_NM_view.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Main_None_Membership_view : UserControl
    {
        DispatcherTimer SmartOrderStatetimer;
        DispatcherTimer DeliveryStatetimer;

        public Main_None_Membership_view()
        {
            InitializeComponent();

            DataContext = new Main_NM_viewViewModel();

            if (Util.PosInfo.IsSmartOrderMerchant)
            {
                viewPanel_OrderState.Visibility = Visibility.Visible;
            }

            // The timers act once: each Tick handler enables its button and stops its timer, and a
            // DispatcherTimer ticks on the UI thread, so the controls can be touched directly.
            SmartOrderStatetimer = new DispatcherTimer();
            SmartOrderStatetimer.Interval = TimeSpan.FromSeconds(2.0);
            SmartOrderStatetimer.Tick += SmartOrderStatetimer_Tick;

            DeliveryStatetimer = new DispatcherTimer();
            DeliveryStatetimer.Interval = TimeSpan.FromSeconds(2.0);
            DeliveryStatetimer.Tick += DeliveryStatetimer_Tick;
        }

        private void SmartOrderStatetimer_Tick(object sender, EventArgs e)
        {
            tbtnSmartOrder.IsEnabled = true;
            SmartOrderStatetimer.Stop();
        }

        private void DeliveryStatetimer_Tick(object sender, EventArgs e)
        {
            tbtnDelivery.IsEnabled = true;
            DeliveryStatetimer.Stop();
        }

        private void SmartOrderToggleButton_Click(object sender, RoutedEventArgs e)
        {
            // While the button is disabled, further clicks cannot reach this handler, so the
            // status can change at most once every 2 seconds.
            tbtnSmartOrder.IsEnabled = false;
            SmartOrderStatetimer.Start();

            // By Click time the toggle has already flipped, so IsChecked is the requested state; a
            // null IsChecked is sent as 0.
            ChangeSmartOrderStatus_Req req = new ChangeSmartOrderStatus_Req()
            {
                fixedCode = Util.PosInfo.FixedCode,
                statusFlag = this.tbtnSmartOrder.IsChecked == true? 1: 0,
            };

            // A change the server rejects puts the toggle back to the state the server kept.
            APICaller.SendCallAsync<Common_Res>(
                APIName.API_CHANGE_SMARTORDER_STATUS, req,
                res => { if (!res.isSuccess()) Dispatcher.Invoke(() => { ((Main_NM_viewViewModel)DataContext).SmartOrderState = req.statusFlag != 1; }); }
                ,""
            );
        }

        private void DeliveryToggleButton_Click(object sender, RoutedEventArgs e)
        {

            tbtnDelivery.IsEnabled = false;
            DeliveryStatetimer.Start();

            ChangeDeliveryStatus_Req req = new ChangeDeliveryStatus_Req()
            {
                fixedCode = Util.PosInfo.FixedCode,
                statusFlag = this.tbtnDelivery.IsChecked == true ? 1 : 0,
            };

            // Same flow as smart order: a rejected request sets DeliveryState to the opposite of
            // the flag sent, for example false after sending 1.
            APICaller.SendCallAsync<Common_Res>(
                APIName.API_CHANGE_DELIVERY_STATUS, req,
                res => { if (!res.isSuccess()) Dispatcher.Invoke(() => { ((Main_NM_viewViewModel)DataContext).DeliveryState = req.statusFlag != 1; }); }
                ,""
            );
        }
    }
}
