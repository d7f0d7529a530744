/*
 * Main POS window that reacts to payment and order messages from two DLL handlers (DllHandler for
 * evdanor and ODllHandler for onuri). It switches between the WPF frame and three embedded
 * browsers, and it also runs the popups, the tray icon and the order notification sounds. The
 * handlers run on the DLL's thread, so they pass UI work to the dispatcher. The receipt and cancel
 * views show one order at a time, and later sequences wait in MenuOrderList and
 * MenuOrderCancelList. Each pending order's sound key is kept in MenuOrderSoundDic. A looping
 * player, a one-shot player and the soundtempStop flag decide what plays: a one-shot pauses the
 * loop, and when it ends PlayNextSound restarts the newest pending cancel, or else the newest
 * pending order. Three DispatcherTimers run the session keep-alive, the DLL re-initialisation and
 * a one-shot reset of waiting orders three minutes after a pay request.
 */
using CefSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.IO;
using NAudio.Wave;
using EVTELIN.Src;
using EVTELIN.Globalization;
using EVTELIN.UIs.Pages;
using EVTELIN.UIs.Components.Popup;
using static EVTELIN.Src.Util;
using EVTELIN.UIs.Components;
using EVTELIN.Src.DllApiObject.Mq;
using EVTELIN.Src.Comn;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Properties;
using EVTELIN.Src.ApiObjects.Req;
using EVTELIN.UIs.CustomControls;
using EVTELIN.UIs.ViewModel;
using ZXing.Presentation;
using ZXing.QrCode;
using System.Windows.Interop;
using System.Runtime.InteropServices;

namespace EVTELIN
{
    public partial class PosMain : Window
    {
        /// <summary>
        /// Sound keys for the evdanor channel. AddSoundDic stores one per order in
        /// MenuOrderSoundDic, ChangeNotificationSound uses it as the identity of the looping sound,
        /// and ChangeNotificationSoundByOrderSeq maps it back to its resource, so these three
        /// places must agree. ChangeNotificationSound also tests the loaded key for the substring
        /// "cancle", so every cancel key must contain it.
        /// </summary>
        private const string EVDANOR_ORDER_STORE_CANCEL = "N1_evdanor_order_store_cancle";
        private const string EVDANOR_ORDER_PICKUP_CANCEL = "N3_evdanor_order_pickup_cancle";
        private const string EVDANOR_ORDER_DELIVERY_CANCEL = "N2_evdanor_order_delivery_cancle";
        private const string EVDANOR_ORDER_STORE_RECEIPT = "N4_evdanor_order_store_receipt";
        private const string EVDANOR_ORDER_PICKUP_RECEIPT = "N6_evdanor_order_pickup_receipt";
        private const string EVDANOR_ORDER_DELIVERY_RECEIPT = "N5_evdanor_order_delivery_receipt";

        /// <summary>
        /// Onuri counterparts of the keys above. They differ from the evdanor keys only in the
        /// channel part, so an onuri sound and an evdanor sound for the same order type count as
        /// different sounds when ChangeNotificationSound compares keys.
        /// </summary>
        private const string ONURI_ORDER_STORE_CANCEL = "N1_onuri_order_store_cancle";
        private const string ONURI_ORDER_PICKUP_CANCEL = "N3_onuri_order_pickup_cancle";
        private const string ONURI_ORDER_DELIVERY_CANCEL = "N2_onuri_order_delivery_cancle";
        private const string ONURI_ORDER_STORE_RECEIPT = "N4_onuri_order_store_receipt";
        private const string ONURI_ORDER_PICKUP_RECEIPT = "N6_onuri_order_pickup_receipt";
        private const string ONURI_ORDER_DELIVERY_RECEIPT = "N5_onuri_order_delivery_receipt";

        /// <summary>
        /// Minutes after a pay or order-info request before timer_Tick resets all waiting orders. A
        /// completion message for a plain, non-smart-order payment stops the timer before that
        /// happens.
        /// </summary>
        public static readonly double ORDER_REFRESH_TICKMINUTE = 3;
        /// <summary>
        /// Interval in minutes of the keep-alive login sent by OnTimedEvent.
        /// </summary>
        public static readonly double SESSION_EXTENSION_TICKMINUTE = 59;

        /// <summary>
        /// Interval in minutes between the DLL re-initialisations run by dllOnTimedEvent.
        /// </summary>
        public static readonly double DLL_SESSION_EXTENSION_TICKMINUTE = 59;

        /// <summary>
        /// Timer behind startAlive and stopAlive. DllSessionRefreshTimer follows the same start and
        /// stop pattern for DllExtTimerStart and DllExtTimerStop.
        /// </summary>
        private DispatcherTimer SessionRefreshTimer = new DispatcherTimer();
        private DispatcherTimer DllSessionRefreshTimer = new DispatcherTimer();

        /// <summary>
        /// Pending receipt orders in arrival order. The receipt view shows index 0, so the oldest
        /// order waits first, while sound selection uses the last, newest entry.
        /// MenuOrderCancelList plays the same role for cancels, and a pending cancel always wins
        /// over an order when the next sound is chosen.
        /// </summary>
        private List<string> MenuOrderList = new List<string>();
        private List<string> MenuOrderCancelList = new List<string>();

        /// <summary>
        /// Per-channel copies of the order sequences. They are used only to decide which URL form a
        /// pending sequence needs when it is shown next.
        /// </summary>
        private List<string> MenuEvdanorOrderList = new List<string>();
        private List<string> MenuOnnuriOrderList = new List<string>();

        /// <summary>
        /// Per-channel cancel lists with the same role. Only OnDeliveryAgencyCancel adds to one of
        /// them, so an evdanor cancel is in neither list and keeps the evdanor URL form that
        /// CloseOrderCancelView sets first.
        /// </summary>
        private List<string> MenuEvdanorOrderCancelList = new List<string>();
        private List<string> MenuOnnuriOrderCancelList = new List<string>();

        /// <summary>
        /// Maps an order sequence to its sound key. The first key recorded for a sequence stays.
        /// The entry is removed when the receipt or cancel view for that sequence is closed.
        /// </summary>
        private Dictionary<string, string> MenuOrderSoundDic = new Dictionary<string, string>();

        public static int replaytype = 0;
        /// <summary>
        /// Number of times the current looping sound has played. ChangeNotificationSound sets it to
        /// 1 on each new play, and NotificationSound_PlaybackStopped compares it with
        /// PosInfo.playCount.
        /// </summary>
        public static int playcount = 0;


        //SuspendPlayback
        public string strNotificationSound { get; set; } = null;
        /// <summary>
        /// Key of the sound the looping player holds. Null or empty means no player can be reused.
        /// StopNotificationSound empties it when it disposes audioFile, so the reuse branch in
        /// ChangeNotificationSound never rewinds a disposed reader.
        /// </summary>
        public string strPreNotificationSound { get; set; } = null;
        /// <summary>
        /// True while a one-shot sound plays. While it is set, ChangeNotificationSound drops new
        /// requests and NotificationSound_PlaybackStopped does not replay, so the loop stays
        /// silent. NotificationSoundOnce_PlaybackStopped clears it.
        /// </summary>
        private static bool soundtempStop = false;

        /// <summary>
        /// One-shot timer for resetting waiting orders; StartOrderRefreshTimer arms it and
        /// timer_Tick disarms it.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// Looping alert player and its reader, which ChangeNotificationSound replaces together.
        /// The one-shot pair below is separate, so a one-shot can play without discarding the
        /// loop's current reader.
        /// </summary>
        private IWavePlayer notificationSound;
        private WaveFileReader audioFile;
        private IWavePlayer notificationSoundOnce;
        private WaveFileReader onceAudioFile;
        private FloatingWindow _floatingWindow;

        /// <summary>
        /// DateTime ticks at which the current looping sound was started. Replay type 2 measures
        /// PosInfo.playSecond from this value.
        /// </summary>
        public static long timetick;

        public MainTabPage MainTabPage;


        public PosMain()
        {
            // Each popup's content is created once and parented to ModalDialogParent, so the show
            // and close methods below only toggle visibility and data context. The payment-waiting
            // popup's close action stops the refresh timer and runs the same reset as timer_Tick
            // at once, discarding its return value and outputs.
            this.InitializeComponent();

            Util.consoleLog(":::::PosMain call::::::");
            popupControl.Content = new Popup_Loading(ModalDialogParent);
            paymentWaitingControl.Content = new Popup_PaymentWaiting(ModalDialogParent, () =>
            {
                ((PosMain)System.Windows.Application.Current.MainWindow).StopOrderRefreshTimer();

                _ = DllHandler.Instance.ResetAllWaitingOrders(out _, out _, out _);
            });
            msgPopupControl.Content = new Popup_CommonTitle(ModalDialogParent);
            errorPopupControl.Content = new Popup_Error(ModalDialogParent);
            // Evdanor channel events. Every handler below that touches the UI wraps that work in
            // Dispatcher.Invoke, and the handlers stay subscribed for the window's lifetime.
            DllHandler.Instance.PaymentDoneByCust += PaymentDoneByCustomer;
            DllHandler.Instance.RequestPay += RequestPay;
            DllHandler.Instance.RequestReqOrderInfo += RequestReqOrderInfo;
            DllHandler.Instance.DuplicateLogin += DuplicateLogin;
            DllHandler.Instance.SmartOrderStateChanged += SmartOrderStateChanged;
            DllHandler.Instance.DeliveryStateChanged += DeliveryStateChaned;
            DllHandler.Instance.DeliveryAgencyCancel += DeliveryAgencyCancel;
            DllHandler.Instance.ReloadOrder += ReloadOrder;
            DllHandler.Instance.MultiPaymentDoneByCust += MultiPaymentDoneByCust;
            // The Onnuri smart-order channel is joined the same way; MainTabViewModel starts it
            // for the stores that take its orders.
            ODllHandler.Instance.RequestPay += OnRequestPay;
            ODllHandler.Instance.RequestReqOrderInfo += OnRequestReqOrderInfo;
            ODllHandler.Instance.PaymentDoneByCust += OnPaymentDoneByCustomer;
            ODllHandler.Instance.SmartOrderStateChanged += OnSmartOrderStateChanged;
            ODllHandler.Instance.DeliveryStateChanged += OnDeliveryStateChaned;
            ODllHandler.Instance.DeliveryAgencyCancel += OnDeliveryAgencyCancel;
            ODllHandler.Instance.ReloadOrder += OnReloadOrder;
            // Runs when the receipt view (Browser2) closes. The sequence is read before it is
            // cleared. If the order browser is still open underneath, it reloads that order;
            // otherwise the WPF frame is restored at normal size. In both cases the looping sound
            // stops. Dispatcher.Invoke lets this run from any thread and blocks until the UI work
            // is done.
            Browser2.closeAction = () =>
            {
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    string orderSeq = Browser2.currentOrderSeq;
                    Browser2.Visibility = Visibility.Collapsed;
                    Browser2.currentOrderSeq = string.Empty;

                    if (Browser.Visibility == Visibility.Collapsed)
                    {
                        MainWindowFrame.Visibility = Visibility.Visible;
                        WindowState = WindowState.Normal;
                    }
                    else
                    {
                        Browser.ReloadOrder(orderSeq);
                    }
                    StopNotificationSound();
                }));
            };
            // Runs when the cancel view (Browser3) closes. If the receipt view is still open,
            // nothing else changes and the loop keeps sounding for the receipt waiting there. If
            // the receipt view is closed too, the sound stops, and the frame comes back only if
            // the order browser is collapsed as well.
            Browser3.closeAction = () =>
            {
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    Browser3.Visibility = Visibility.Collapsed;
                    Browser3.currentOrderSeq = string.Empty;
                    if (Browser2.Visibility == Visibility.Collapsed)
                    {
                        if (Browser.Visibility == Visibility.Collapsed)
                        {
                            MainWindowFrame.Visibility = Visibility.Visible;
                            WindowState = WindowState.Normal;
                        }
                        StopNotificationSound();
                    }
                    else
                    {
                    }
                }));
            };


            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            // Sets EulaAccepted to 1 under the current-user registry key named here. If
            // Registry.SetValue throws, the exception is reported and the value is written again
            // through CreateSubKey and SetValue.
            try
            {
                Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Sysinternals\\Handle", "EulaAccepted", 1);
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
                key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("HKEY_CURRENT_USER\\SOFTWARE\\Sysinternals\\Handle");
                key.SetValue("EulaAccepted", 1);
                key.Close();
            }
            // The order browser is preloaded while hidden; MainW_Loaded collapses it. The three
            // browsers get the modes ORDER, RECEIPT and CANCEL, which match how the handlers below
            // use them.
            Browser._preLoadMode = true;
            Browser._winMode = OrderWindowMode.ORDER;
            Browser2._winMode = OrderWindowMode.RECEIPT;
            Browser3._winMode = OrderWindowMode.CANCEL;
            // The floating window is created once here. From then on MainW_IsVisibleChanged sets
            // its visibility to the opposite of the main window's.
            _floatingWindow = new FloatingWindow(this);




        }
        /// <summary>
        /// 프로그램을 종료합니다.
        /// </summary>
        public void KillProgram(string strMode = "")
        {
            // Only the default empty strMode sends the logout; any other value exits without it.
            // The tray icon is hidden first so it does not linger in the notification area. CEF is
            // shut down before Environment.Exit ends the process.
            if (strMode == "")
                App.fnSendLogOut();
            if (noti != null)
                noti.Visible = false;
            Cef.Shutdown();
            System.Environment.Exit(0);
            Process.GetCurrentProcess().Kill();
            Close();
        }

        #region SystemTray
        public void loadSystemTray()
        {
            // The first call localises the context menu and creates the tray icon. Later calls
            // only make the existing icon visible again, so the headers and event handlers are
            // never set twice.
            if(noti == null)
            {
                LoadContextMenuHeader();
                InitiateTrayIcon();
            }
            else
            {
                noti.Visible = true;
            }
        }

        private void LoadContextMenuHeader()
        {
            // The resource menu must hold at least four MenuItem entries in this order: open,
            // keep-on-top, serial-port force-close, exit. Any other order would put the wrong
            // headers on the items.
            ContextMenu contextMenu = FindResource("NotifierContextMenu") as ContextMenu;

            MenuItem t_menu_Open = contextMenu.Items[0] as MenuItem;
            MenuItem t_menu_Foreground = contextMenu.Items[1] as MenuItem;
            MenuItem t_menu_SerialClose = contextMenu.Items[2] as MenuItem;
            MenuItem t_menu_Close = contextMenu.Items[3] as MenuItem;

            t_menu_Open.Header = Message.CAPTION_CONTEXTMENUOPEN;
            t_menu_Foreground.Header = Message.CAPTION_CONTEXTMENUTOPMOST;
            t_menu_SerialClose.Header = Message.CAPTION_CONTEXTMENUSERIALCLOSE;
            t_menu_Close.Header = Message.CAPTION_CONTEXTMENUEXIT;

            // The serial-close check mirrors the current PosInfo setting, and keep-on-top starts
            // checked.
            t_menu_SerialClose.IsChecked = PosInfo.IsSerialPortForceClosable;
            t_menu_Foreground.IsChecked = true;
        }

        public void T_Menu_Open(object sender, RoutedEventArgs e)
        {
            // Restores the window whether it was minimized or collapsed. MainW_Closing only
            // collapses the window, so it must be made visible again after the user closes it.
            this.WindowState = System.Windows.WindowState.Normal;

            Activate();

            this.Visibility = Visibility.Visible;
        }

        private void T_Menu_Foreground_Checked(object sender, RoutedEventArgs e)
        {
            // Keep-on-top also restores and activates the window. Unchecking only clears Topmost
            // and leaves the window state alone.
            this.WindowState = System.Windows.WindowState.Normal;

            Activate();
            Topmost = true;
        }
        private void T_Menu_Foreground_UnChecked(object sender, RoutedEventArgs e)
        {
            Topmost = false;
        }

        private void T_Menu_Close(object sender, RoutedEventArgs e)
        {
            // Exit from the tray ends the process through KillProgram with the default mode, which
            // sends the logout. Closing the window itself only hides it.
            KillProgram();
        }

        /// <summary>
        /// WinForms tray icon used from this WPF window. It is null until loadSystemTray first
        /// runs, which KillProgram checks.
        /// </summary>
        public System.Windows.Forms.NotifyIcon noti;
        private void InitiateTrayIcon()
        {
            noti = new System.Windows.Forms.NotifyIcon()
            {
                Icon = EVTELIN.Properties.Resources.telleza_icon1,
                Text = EVTELIN.Globalization.Message.CAPTION_NOTIFYICON,
                Visible = true,
            };

            noti.DoubleClick += Notify_DoubleClick;
            noti.MouseDown += Notify_MouseDown;
        }

        private void Notify_DoubleClick(object sender, EventArgs e)
        {
            //메인윈도우 보이게하기
            this.WindowState = System.Windows.WindowState.Normal;

            Activate();

            this.Visibility = Visibility.Visible;
        }

        private void Notify_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The WinForms icon has no WPF menu of its own, so a right-button press opens the WPF
            // context menu from the window's resources directly.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ContextMenu menu = (ContextMenu)FindResource("NotifierContextMenu");
                menu.IsOpen = true;
            }
        }


        private void T_Menu_SerialClose_Click(object sender, RoutedEventArgs e)
        {
            // The item's IsChecked is applied to PosInfo at once and saved through ConfigUtil as
            // the text of the bool, "True" or "False".
            MenuItem item = sender as MenuItem;

            PosInfo.IsSerialPortForceClosable = item.IsChecked;
            Src.Comn.ConfigUtil.SaveConfig(Src.Comn.CONFIG_KEY.SerialForceClosable, item.IsChecked.ToString());
        }
        #endregion
        public void KeyPadVisible(bool isVisible)
        {
            // KeyPadVisible adds the keypad to the layout or removes it, while KeyPadOpen only
            // sets the keypad's own IsShow state. The two settings are independent.
            keypad.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;

        }
        public void KeyPadOpen(bool isOpen)
        {
            keypad.IsShow = isOpen;
        }

        public void showPopup()
        {
            // Only the loading host is shown; its content keeps whatever state it already has.
            popupControl.Visibility = Visibility.Visible;

        }
        public void showPaymentWaiting()
        {
            // Renders PosInfo.qrString as a 200 by 200 QR code with margin 2 and error correction
            // level M. The code is shown with PosInfo.FixedCode in the payment-waiting popup. Both
            // the popup content and its host are made visible, because closePopup hides only the
            // host.
            BarcodeWriter writer = new BarcodeWriter
            {
                Format = ZXing.BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions
                {
                    Height = 200,
                    Width = 200,
                    Margin = 2,
                    ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.M
                }
            };
            System.Windows.Media.Imaging.WriteableBitmap Img = writer.Write(PosInfo.qrString);

            ((Popup_PaymentWaiting)paymentWaitingControl.Content).QrImg.Source = Img;
            ((Popup_PaymentWaiting)paymentWaitingControl.Content).FixedCode.Content = PosInfo.FixedCode;

            ((Popup_PaymentWaiting)paymentWaitingControl.Content).Visibility = Visibility.Visible;
            paymentWaitingControl.Visibility = Visibility.Visible;
        }
        public void closePopup()
        {
            // Hides only the loading and payment-waiting hosts. Message, error and custom popups
            // have their own close methods.
            try
            {
                popupControl.Visibility = Visibility.Collapsed;
                paymentWaitingControl.Visibility = Visibility.Collapsed;
            }
            catch(Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        public void showMsgPopup(string msg)
        {
            // The loading and payment-waiting hosts are hidden first so they do not stay up beside
            // the message. A new view model is built on each call, so an earlier message is
            // replaced, not stacked.
            try
            {
                popupControl.Visibility = Visibility.Collapsed;
                paymentWaitingControl.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }

            Popup_CommonViewModel model = new Popup_CommonViewModel(msg);

            ((Popup_CommonTitle)msgPopupControl.Content).DataContext = model;

            msgPopupControl.Visibility = Visibility.Visible;
            ((Popup_CommonTitle)msgPopupControl.Content).Visibility = Visibility.Visible;
        }
        public void showCustomPopup(PopupControl control)
        {
            try
            {
                popupControl.Visibility = Visibility.Collapsed;
                paymentWaitingControl.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }

            // The control is parented to ModalDialogParent before it becomes the host's content.
            // Each call replaces any custom popup already shown.
            control.SetParent(ModalDialogParent);

            customPopupControl.Content = control;
            customPopupControl.Visibility = Visibility.Visible;
            ((PopupControl)customPopupControl.Content).Visibility = Visibility.Visible;
        }
        public void closeMsgPopup()
        {
            // Also hides the loading and payment-waiting hosts. Only the message host is
            // collapsed; its content keeps its own visible state for the next showMsgPopup.
            try
            {
                popupControl.Visibility = Visibility.Collapsed;
                paymentWaitingControl.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
            msgPopupControl.Visibility = Visibility.Collapsed;
        }

        public void showErrorPopup(string msg, string code)
        {
            // Shows an error with its code. If building or showing it fails, the failure is only
            // reported, and the caller carries on without a popup.
            try
            {

                Popup_ErrorViewModel errorModel = new Popup_ErrorViewModel(msg, code);
                ((Popup_Error)errorPopupControl.Content).DataContext = errorModel;
                errorPopupControl.Visibility = Visibility.Visible;
                ((Popup_Error)errorPopupControl.Content).Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        public void showErrorPopup(string msg, string code, UIs.Comn.EventHandlers.PopupCloseHandler popupClose)
        {
            // Same as the two-argument form, except that popupClose is passed to the view model
            // for the popup's close action.
            try
            {
                Popup_ErrorViewModel errorModel = new Popup_ErrorViewModel(msg, code, popupClose);
                ((Popup_Error)errorPopupControl.Content).DataContext = errorModel;
                errorPopupControl.Visibility = Visibility.Visible;
                ((Popup_Error)errorPopupControl.Content).Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        public void closeErrorPopup()
        {
            try
            {
                errorPopupControl.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        public void webbrowserOpen()
        {
            // Opens the menu-management page in the default browser. The host and path are fixed,
            // and the query carries a token from MenuOrderUtil.createMenuOrderWebToken. UriBuilder
            // adds the '?' before the query itself. UseShellExecute hands the URL to the
            // registered handler rather than running it as a program.
            string modntalkhost = "";
            string URL = "";

            modntalkhost = "https://pos-web.example/";
            URL = "menu/evdanor/pos/ui/manageMenu";

            UriBuilder uriBuilder = new UriBuilder(new Uri(modntalkhost));
            uriBuilder.Path = URL;
            uriBuilder.Query = "token=" + MenuOrderUtil.createMenuOrderWebToken();

            Util.consoleLog("webbrowserOpen :: "+uriBuilder.ToString());
            System.Diagnostics.Process.Start(new ProcessStartInfo
            {
                FileName = uriBuilder.ToString(),
                UseShellExecute = true
            });
        }
        public void DllExtTimerStart()
        {
            // When the timer is already running, only the interval is set again. This way
            // dllOnTimedEvent is never subscribed twice, and repeated calls are harmless.
            if (DllSessionRefreshTimer == null)
            {
                DllSessionRefreshTimer = new DispatcherTimer();
            }

            if (DllSessionRefreshTimer.IsEnabled)
            {
                DllSessionRefreshTimer.Interval = TimeSpan.FromMinutes(DLL_SESSION_EXTENSION_TICKMINUTE);
            }
            else
            {
                DllSessionRefreshTimer.Interval = TimeSpan.FromMinutes(DLL_SESSION_EXTENSION_TICKMINUTE);//59
                DllSessionRefreshTimer.Tick += dllOnTimedEvent;
                DllSessionRefreshTimer.IsEnabled = true;
                DllSessionRefreshTimer.Start();
            }
        }
        static private void dllOnTimedEvent(Object source, EventArgs e)
        {
            // Re-initialises the evdanor DLL with the store's fixed code on every tick. The return
            // code and outputs are discarded. Only exceptions are reported, and the timer keeps
            // running either way.
            try
            {
                _ = DllHandler.Instance.InitForExe(PosInfo.FixedCode, out _, out _, out _);
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }
        public void DllExtTimerStop()
        {
            // Removing the handler here is what lets DllExtTimerStart add it again without
            // doubling it. Removing a handler that was never added does nothing.
            DllSessionRefreshTimer.Stop();
            DllSessionRefreshTimer.IsEnabled = false;
            DllSessionRefreshTimer.Tick -= dllOnTimedEvent;
        }
        /// <summary>
        /// 세션 종료 시
        /// </summary>
        public void onCloseSession()
        {
            // Ending a session stops only the keep-alive timer. The DLL re-init timer is stopped
            // separately by DllExtTimerStop.
            stopAlive();
        }
        /// <summary>
        /// 세션 유지 (59분마다)
        /// </summary>
        public void startAlive()
        {
            // Same pattern as DllExtTimerStart: an enabled timer only gets its interval set again,
            // so OnTimedEvent is subscribed at most once.
            if (SessionRefreshTimer == null)
            {
                SessionRefreshTimer = new DispatcherTimer();
            }

            if (SessionRefreshTimer.IsEnabled)
            {
                SessionRefreshTimer.Interval = TimeSpan.FromMinutes(SESSION_EXTENSION_TICKMINUTE);
            }
            else
            {
                SessionRefreshTimer.Interval = TimeSpan.FromMinutes(SESSION_EXTENSION_TICKMINUTE);//59
                SessionRefreshTimer.Tick += OnTimedEvent;
                SessionRefreshTimer.IsEnabled = true;
                SessionRefreshTimer.Start();
            }
        }
        static private void OnTimedEvent(Object source, EventArgs e)
        {
            // Keep-alive tick. It resends a login request for the current fixed code with the
            // fixed field values shown. With no fixed code, the tick does nothing and the timer
            // keeps running.
            try
            {
                if(string.IsNullOrEmpty(Src.Util.PosInfo.FixedCode))
                {
                    return;
                }

                Login_Req req = new Login_Req
                {
                    password = "0",
                    fixedCode = PosInfo.FixedCode,
                    loginType = "U",
                    deviceOS = "3",
                };

                // The call is not awaited and has a null callback, so the tick ends without
                // waiting for or reading the server's reply.
                Src.Comn.APICaller.SendCallAsync<Common_Res>(Src.Comn.APIName.API_LOGIN, req, null);       
               
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }
        public void stopAlive()
        {
            // Stops the keep-alive and removes OnTimedEvent, so the next startAlive subscribes it
            // exactly once again.
            SessionRefreshTimer.Stop();
            SessionRefreshTimer.IsEnabled = false;
            SessionRefreshTimer.Tick -= OnTimedEvent;
        }


        /// <summary>
        /// However often it is called, timer_Tick stays subscribed once, so the reset runs once
        /// and StopOrderRefreshTimer removes it.
        /// </summary>
        private void StartOrderRefreshTimer()
        {
            if (timer == null)
            {
                timer = new DispatcherTimer();
            }

            // Example: a pay request at minute 0 that sees no completion leads to the reset at
            // about minute 3.
            timer.Interval = TimeSpan.FromMinutes(ORDER_REFRESH_TICKMINUTE);
            timer.Tick -= timer_Tick;
            timer.Tick += timer_Tick;
            timer.IsEnabled = true;
            timer.Start();
        }

        public void StopOrderRefreshTimer()
        {
            // Cancels the pending reset. The timer field starts initialised and is only ever
            // replaced by a new timer, so it is never null here.
            timer.Stop();
            timer.IsEnabled = false;
            timer.Tick -= timer_Tick;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (timer == null)
            {
                timer = new DispatcherTimer();
            }

            // The timer acts as a one-shot: it stops and unsubscribes itself before the reset, so
            // each StartOrderRefreshTimer leads to at most one reset.
            timer.Stop();
            timer.IsEnabled = false;
            timer.Tick -= timer_Tick;

            // A non-zero return from ResetAllWaitingOrders is shown in a modal message box with
            // the DLL's error text and also reported. On zero, the app navigates back to the main
            // tab page by name.
            int retVal = DllHandler.Instance.ResetAllWaitingOrders(out _, out _, out string errorMsg);
            if (retVal != 0)
            {
                System.Windows.MessageBox.Show(Message.ERROR_FAILEDSENDRESET + errorMsg);
                App.fnMessgeSendSentry(Message.ERROR_FAILEDSENDRESET+errorMsg + "(PosMain timer_Tick)");
            }
            else
            {
                App.Navigation.Navigate("MainTabPage");
            }
        }
        #region Dll 이벤트 전달받는 델리게이트 함수
        private void RequestPay(MqMessage mq)
        {
            // A pay request starts the three-minute reset countdown before any UI work. If the
            // message says an amount must be entered, the billing page opens in 선인증거래 mode.
            // Otherwise the loading popup closes first and the page opens in 금액우선거래 mode.
            StartOrderRefreshTimer();

            if (mq.needEnterAmountToPay())
            {
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    App.Navigation.Navigate(new BillingPage(mq, BillingMode.선인증거래));
                }));

            }
            else
            {
                UiUtill.closeLoadingPopup();
               
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    App.Navigation.Navigate(new BillingPage(mq, BillingMode.금액우선거래));

                }));
            }         
        }

        private void RequestReqOrderInfo(MqMessage mq)
        {
            // An order-info request also starts the reset countdown, and it opens the billing page
            // in 금액등록 mode.
            StartOrderRefreshTimer();

            System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                App.Navigation.Navigate(new BillingPage(mq, BillingMode.금액등록));
            }));
        }

        private void PaymentDoneByCustomer(MqMessage mq)
        {
            // Payment completion on the evdanor channel. Smart orders (by isTelleZaSmartOrder)
            // split on IsDirectReceiption: direct ones get a one-shot sound and print at once, and
            // the rest get a looping sound and wait in the receipt view. Anything else is a plain
            // payment. Every exception is caught and reported.
            try
            {
                if (mq.isTelleZaSmartOrder())
                {
                    if (mq.IsDirectReceiption)
                    {
                        // The sound choice needs deliveryPurchaseMethod. When it is null, no sound
                        // plays and no key is recorded, but printing or queuing still goes ahead.
                        // isOnnuriPayment picks the onuri sounds and projecttype 2 even on this
                        // channel. A value other than "0", "1" or "2" plays nothing.
                        if (mq.deliveryPurchaseMethod != null)
                        {
                            if (!mq.isOnnuriPayment)
                            {
                                AddSoundDic(1, mq.orderSeq, mq.deliveryPurchaseMethod, 0);

                                switch (mq.deliveryPurchaseMethod)
                                {
                                    case ("0"):
                                        ChangeNotificationSoundOnce(Properties.Resources.N4_evdanor_order_store_receipt);
                                        break;
                                    case ("1"):
                                        ChangeNotificationSoundOnce(Properties.Resources.N6_evdanor_order_pickup_receipt);
                                        break;
                                    case ("2"):
                                        ChangeNotificationSoundOnce(Properties.Resources.N5_evdanor_order_delivery_receipt);
                                        break;
                                }
                            }
                            else
                            {
                                AddSoundDic(2, mq.orderSeq, mq.deliveryPurchaseMethod, 0);

                                switch (mq.deliveryPurchaseMethod)
                                {
                                    case ("0"):
                                        ChangeNotificationSoundOnce(Properties.Resources.N4_onuri_order_store_receipt);
                                        break;
                                    case ("1"):
                                        ChangeNotificationSoundOnce(Properties.Resources.N6_onuri_order_pickup_receipt);
                                        break;
                                    case ("2"):
                                        ChangeNotificationSoundOnce(Properties.Resources.N5_onuri_order_delivery_receipt);
                                        break;
                                }
                            }
                        }
                        // Waits half a second on the calling thread before asking for the order
                        // details. The callback copies the approval date, name, number and
                        // installment from the message onto the order. It then prints the order
                        // sheet, the smart-order receipt and the receipt, in that order, on a
                        // thread-pool thread so the callback does not wait for the printer.
                        Thread.Sleep(500);
                        Action<GetMenuOrder_Res> onCallback = (GetMenuOrder_Res res) =>
                        {
                            // A reply without menuOrder prints nothing.
                            if (res.menuOrder != null)
                            {
                                res.menuOrder.ApprovalDate = mq.approvalDate;
                                res.menuOrder.ApprovalName = mq.finName;
                                res.menuOrder.ApprovalNo = mq.approvalNo;
                                res.menuOrder.Installment = mq.installment;

                                ThreadPool.QueueUserWorkItem(new WaitCallback((object e) => {
                                    printManager.PrintOrderSheet(res.menuOrder);
                                    printManager.PrintSmartOrderReceipt(res.menuOrder);
                                    printManager.PrintReceipt(res.menuOrder);
                                }));
                            }
                        };
                        APICaller.SendCallAsync(APIName.API_GET_MENUORDERINFO, new GetMenuOrder_Req
                        {
                            fixedCode = PosInfo.FixedCode,
                            orderSeq = mq.orderSeq
                        }, onCallback);
                    }
                    else
                    {
                        // Non-direct smart orders get the looping sound, keyed by the same
                        // constant AddSoundDic just stored. A later
                        // ChangeNotificationSoundByOrderSeq for this order therefore finds the
                        // same key and rewinds rather than reloading.
                        if (mq.deliveryPurchaseMethod != null)
                        {
                            if (!mq.isOnnuriPayment)
                            {
                                AddSoundDic(1, mq.orderSeq, mq.deliveryPurchaseMethod, 0);

                                switch (mq.deliveryPurchaseMethod)
                                {
                                    case ("0"):
                                        ChangeNotificationSound(Properties.Resources.N4_evdanor_order_store_receipt, EVDANOR_ORDER_STORE_RECEIPT);
                                        break;
                                    case ("1"):
                                        ChangeNotificationSound(Properties.Resources.N6_evdanor_order_pickup_receipt, EVDANOR_ORDER_PICKUP_RECEIPT);
                                        break;
                                    case ("2"):
                                        ChangeNotificationSound(Properties.Resources.N5_evdanor_order_delivery_receipt, EVDANOR_ORDER_DELIVERY_RECEIPT);
                                        break;
                                }
                            }
                            else
                            {
                                AddSoundDic(2, mq.orderSeq, mq.deliveryPurchaseMethod, 0);

                                switch (mq.deliveryPurchaseMethod)
                                {
                                    case ("0"):
                                        ChangeNotificationSound(Properties.Resources.N4_onuri_order_store_receipt, ONURI_ORDER_STORE_RECEIPT);
                                        break;
                                    case ("1"):
                                        ChangeNotificationSound(Properties.Resources.N6_onuri_order_pickup_receipt, ONURI_ORDER_PICKUP_RECEIPT);
                                        break;
                                    case ("2"):
                                        ChangeNotificationSound(Properties.Resources.N5_onuri_order_delivery_receipt, ONURI_ORDER_DELIVERY_RECEIPT);
                                        break;
                                }
                            }
                        }

                        // The order is then queued for the receipt view, which opens it at once
                        // only when no receipt is showing.
                        OrderSheetReceived(mq);
                    }
                }
                else
                {
                    // A plain payment closes the loading popup, prints the result and stops the
                    // reset timer that RequestPay or RequestReqOrderInfo started. A completion
                    // message with the comma-formatted amount appears only when resultCode is "0".
                    UiUtill.closeLoadingPopup();

                    printManager.PrintData(mq);

                    StopOrderRefreshTimer();
                    if ("0" == mq.resultCode)
                    {
                        UiUtill.showMsgPopup(string.Format(Message.MESSAGE_PAYMENTCOMPLETE, Util.InsertComma(mq.amount)));
                    }

                } // EVDANOR SmartOrder or ETC.
            }
            catch (Exception e)
            {
                App.fnExceptionSendSentry(e);
            }
        }

        private void DuplicateLogin(MqMessage mq)
        {
            // Util.RestartForLogout runs on the calling thread before the notice is shown. The
            // notice's close action does nothing.
            Util.consoleLog("DuplicateLogin");
            Util.RestartForLogout();
            System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                ((PosMain)System.Windows.Application.Current.MainWindow).showCustomPopup(new Popup_CommonTitle(Message.MESSAGE_DUPLICATELOGIN, () =>
                {

                }));
            }));
        }

        private void SmartOrderStateChanged(MqMessage mq)
        {
            // State 1 raises a pause notice, but only while the order browser is not visible. Any
            // other value sets PosInfo.IsSmartOrderState to false without a popup. Example: state
            // 1 while the order list is open only sets the flag to true.
            if(mq.smartOrderState == 1)
            {
                // The DLL's thread reads the browser's visibility through the dispatcher.
                if (Browser.Dispatcher.Invoke(() => Browser.Visibility) != Visibility.Visible)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        ((PosMain)System.Windows.Application.Current.MainWindow).showCustomPopup(new Popup_CommonTitle(Message.MESSAGE_SMARTORDERPAUSED));
                    }));
                }
            }
            PosInfo.IsSmartOrderState = (mq.smartOrderState == 1) ? true : false;
        }

        private void DeliveryStateChaned(MqMessage mq)
        {
            // Same rule for delivery: state 1 sets PosInfo.IsDeliveryState and warns only when the
            // order browser is hidden, and any other value sets the flag to false.
            if (mq.deliveryState == 1)
            {
                if(Browser.Dispatcher.Invoke(() => Browser.Visibility) != Visibility.Visible)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        ((PosMain)System.Windows.Application.Current.MainWindow).showCustomPopup(new Popup_CommonTitle(Message.MESSAGE_DELIVERYPAUSED));
                    }));
                }
            }
            PosInfo.IsDeliveryState = (mq.deliveryState == 1) ? true : false;
        }

        public void DeliveryAgencyCancel(MqMessage mq)
        {
            // Delivery-agency cancel on the evdanor channel. The sequence joins the shared cancel
            // list but no per-channel cancel list, so the cancel view later uses the evdanor URL
            // form for it. The looping sound is the delivery-cancel sound of the payment's
            // channel.
            MenuOrderCancelList.Add(mq.orderSeq);

            if (!mq.isOnnuriPayment)
            {
                AddSoundDic(1, mq.orderSeq, mq.orderType, 1);
                ChangeNotificationSound(Properties.Resources.N2_evdanor_order_delivery_cancle, EVDANOR_ORDER_DELIVERY_CANCEL);
            }
            else
            {
                AddSoundDic(2, mq.orderSeq, mq.orderType, 1);
                ChangeNotificationSound(Properties.Resources.N2_onuri_order_delivery_cancle, ONURI_ORDER_DELIVERY_CANCEL);
            }

            // The cancel view shows one cancel at a time and opens maximised only when it is
            // empty. Otherwise the sequence waits in MenuOrderCancelList until
            // CloseOrderCancelView moves on.
            if (String.IsNullOrEmpty(Browser3.currentOrderSeq))
            {
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    WindowState = WindowState.Maximized;
                    Browser3.Visibility = Visibility.Visible;
                    Browser3.menuOrderUrl = MenuOrderUtil.GetMenuOrderCanceltUrl(mq.orderSeq);
                    Browser3.currentOrderSeq = mq.orderSeq;
                }));
            }

        }

        private void ReloadOrder(MqMessage mq)
        {
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    try
                    {
                        // Delivery states 4 and 5 play the evdanor pickup-complete and
                        // delivery-complete one-shots, which pause the loop until they end. When
                        // the order browser is open, its URL is set to the evdanor order UI only
                        // if it differs, and the order is reloaded.
                        if(mq.deliveryState == 4) ChangeNotificationSoundOnce(Properties.Resources.N7_evdanor_order_pickup_complete);
                        if(mq.deliveryState == 5) ChangeNotificationSoundOnce(Properties.Resources.N8_evdanor_order_delivery_complete);

                        if (Browser.Visibility == Visibility.Visible)
                        {
                            if (Browser.menuOrderUrl != MenuOrderUtil.GetMenuOrderUiUrl()) Browser.menuOrderUrl = MenuOrderUtil.GetMenuOrderUiUrl();
                            Browser.currentOrderSeq = string.Empty;
                            Browser.ReloadOrder(mq.orderSeq);
                        }
                    }
                    catch (Exception ex)
                    {
                        App.fnExceptionSendSentry(ex);
                    }
                }));
        }

        private void MultiPaymentDoneByCust(MqMessage mq)
        {
            // Same flow as PaymentDoneByCustomer, for a payment over several methods. The only
            // difference is that the direct-receipt callback copies res.paymentInfoList onto the
            // order instead of the single approval fields.
            try
            {
                if (mq.isTelleZaSmartOrder())
                {
                    if (mq.IsDirectReceiption)
                    {
                        if (mq.deliveryPurchaseMethod != null)
                        {
                            if (!mq.isOnnuriPayment)
                            {
                                AddSoundDic(1, mq.orderSeq, mq.deliveryPurchaseMethod, 0);

                                switch (mq.deliveryPurchaseMethod)
                                {
                                    case ("0"):
                                        ChangeNotificationSoundOnce(Properties.Resources.N4_evdanor_order_store_receipt);
                                        break;
                                    case ("1"):
                                        ChangeNotificationSoundOnce(Properties.Resources.N6_evdanor_order_pickup_receipt);
                                        break;
                                    case ("2"):
                                        ChangeNotificationSoundOnce(Properties.Resources.N5_evdanor_order_delivery_receipt);
                                        break;
                                }
                            }
                            else
                            {
                                AddSoundDic(2, mq.orderSeq, mq.deliveryPurchaseMethod, 0);

                                switch (mq.deliveryPurchaseMethod)
                                {
                                    case ("0"):
                                        ChangeNotificationSoundOnce(Properties.Resources.N4_onuri_order_store_receipt);
                                        break;
                                    case ("1"):
                                        ChangeNotificationSoundOnce(Properties.Resources.N6_onuri_order_pickup_receipt);
                                        break;
                                    case ("2"):
                                        ChangeNotificationSoundOnce(Properties.Resources.N5_onuri_order_delivery_receipt);
                                        break;
                                }
                            }
                        }
                        Thread.Sleep(500);
                        Action<GetMenuOrder_Res> onCallback = (GetMenuOrder_Res res) =>
                        {
                            if (res.menuOrder != null)
                            {
                                res.menuOrder.paymentInfoList = res.paymentInfoList;

                                ThreadPool.QueueUserWorkItem(new WaitCallback((object e) => {
                                    printManager.PrintOrderSheet(res.menuOrder);
                                    printManager.PrintSmartOrderReceipt(res.menuOrder);
                                    printManager.PrintReceipt(res.menuOrder);
                                }));
                            }
                        };
                        APICaller.SendCallAsync(APIName.API_GET_MENUORDERINFO, new GetMenuOrder_Req
                        {
                            fixedCode = PosInfo.FixedCode,
                            orderSeq = mq.orderSeq
                        }, onCallback);
                    }
                    else
                    {
                        if (mq.deliveryPurchaseMethod != null)
                        {
                            if (!mq.isOnnuriPayment)
                            {
                                AddSoundDic(1, mq.orderSeq, mq.deliveryPurchaseMethod, 0);

                                switch (mq.deliveryPurchaseMethod)
                                {
                                    case ("0"):
                                        ChangeNotificationSound(Properties.Resources.N4_evdanor_order_store_receipt, EVDANOR_ORDER_STORE_RECEIPT);
                                        break;
                                    case ("1"):
                                        ChangeNotificationSound(Properties.Resources.N6_evdanor_order_pickup_receipt, EVDANOR_ORDER_PICKUP_RECEIPT);
                                        break;
                                    case ("2"):
                                        ChangeNotificationSound(Properties.Resources.N5_evdanor_order_delivery_receipt, EVDANOR_ORDER_DELIVERY_RECEIPT);
                                        break;
                                }
                            }
                            else
                            {
                                AddSoundDic(2, mq.orderSeq, mq.deliveryPurchaseMethod, 0);

                                switch (mq.deliveryPurchaseMethod)
                                {
                                    case ("0"):
                                        ChangeNotificationSound(Properties.Resources.N4_onuri_order_store_receipt, ONURI_ORDER_STORE_RECEIPT);
                                        break;
                                    case ("1"):
                                        ChangeNotificationSound(Properties.Resources.N6_onuri_order_pickup_receipt, ONURI_ORDER_PICKUP_RECEIPT);
                                        break;
                                    case ("2"):
                                        ChangeNotificationSound(Properties.Resources.N5_onuri_order_delivery_receipt, ONURI_ORDER_DELIVERY_RECEIPT);
                                        break;
                                }
                            }
                        }

                        OrderSheetReceived(mq);
                    }
                }
                else
                {
                    UiUtill.closeLoadingPopup();

                    printManager.PrintData(mq);

                    StopOrderRefreshTimer();
                    if ("0" == mq.resultCode)
                    {
                        UiUtill.showMsgPopup(string.Format(Message.MESSAGE_PAYMENTCOMPLETE, Util.InsertComma(mq.amount)));
                    }
                } // EVDANOR SmartOrder or ETC.
            }
            catch (Exception e)
            {
                App.fnExceptionSendSentry(e);
            }
        }
        #endregion

        #region Dll 이벤트 전달받는 델리게이트 함수(Ons)
        /// <summary>
        /// The onuri pay and order-info requests are subscribed but take no action, so they neither
        /// start the reset timer nor open the billing page.
        /// </summary>
        private void OnRequestPay(MqMessage mq)
        {
        }

        private void OnRequestReqOrderInfo(MqMessage mq)
        {
        }

        private void OnPaymentDoneByCustomer(MqMessage mq)
        {
            // Onuri payment completion. Unlike the evdanor handler, it always uses projecttype 2
            // and the onuri sounds, has no half-second wait and fetches the order with
            // SendOnCallAsync. Non-direct orders go to OnOrderSheetReceived, so the receipt view
            // uses the onuri URL form.
            try
            {               

                if (mq.isTelleZaSmartOrder())
                {
                    if (mq.IsDirectReceiption)
                    {
                        if (mq.deliveryPurchaseMethod != null)
                        {
                            AddSoundDic(2, mq.orderSeq, mq.deliveryPurchaseMethod, 0);
                            switch (mq.deliveryPurchaseMethod)
                            {
                                case ("0"):
                                    ChangeNotificationSoundOnce(Properties.Resources.N4_onuri_order_store_receipt);
                                    break;
                                case ("1"):
                                    ChangeNotificationSoundOnce(Properties.Resources.N6_onuri_order_pickup_receipt);
                                    break;
                                case ("2"):
                                    ChangeNotificationSoundOnce(Properties.Resources.N5_onuri_order_delivery_receipt);
                                    break;
                            }
                        }
                        // For direct onuri receipts, the approval fields are copied as on the
                        // other channel. Only the smart-order receipt and then the order sheet are
                        // printed, on a thread-pool thread.
                        Action<GetMenuOrder_Res> onCallback = (GetMenuOrder_Res res) =>
                        {
                            res.menuOrder.ApprovalDate = mq.approvalDate;
                            res.menuOrder.ApprovalName = mq.finName;
                            res.menuOrder.ApprovalNo = mq.approvalNo;
                            res.menuOrder.Installment = mq.installment;

                            ThreadPool.QueueUserWorkItem(new WaitCallback((object e) => {
                                printManager.PrintSmartOrderReceipt(res.menuOrder);
                                printManager.PrintOrderSheet(res.menuOrder);
                            }));
                        };
                        APICaller.SendOnCallAsync(APIName.API_GET_MENUORDERINFO, new GetMenuOrder_Req
                        {
                            fixedCode = PosInfo.FixedCode,
                            orderSeq = mq.orderSeq
                        }, onCallback);
                    }
                    else
                    {
                        if (mq.deliveryPurchaseMethod != null)
                        {
                            AddSoundDic(2, mq.orderSeq, mq.deliveryPurchaseMethod, 0);
                            switch (mq.deliveryPurchaseMethod)
                            {
                                case ("0"):
                                    ChangeNotificationSound(Properties.Resources.N4_onuri_order_store_receipt, ONURI_ORDER_STORE_RECEIPT);
                                    break;
                                case ("1"):
                                    ChangeNotificationSound(Properties.Resources.N6_onuri_order_pickup_receipt, ONURI_ORDER_PICKUP_RECEIPT);
                                    break;
                                case ("2"):
                                    ChangeNotificationSound(Properties.Resources.N5_onuri_order_delivery_receipt, ONURI_ORDER_DELIVERY_RECEIPT);
                                    break;
                            }
                        }
                        OnOrderSheetReceived(mq);
                    }
                }
                else
                {
                    // The plain-payment branch is the same as on the evdanor channel, including
                    // stopping the reset timer.
                    UiUtill.closeLoadingPopup();

                    printManager.PrintData(mq);

                    StopOrderRefreshTimer();
                    if ("0" == mq.resultCode)
                    {
                        UiUtill.showMsgPopup(string.Format(Message.MESSAGE_PAYMENTCOMPLETE, Util.InsertComma(mq.amount)));
                    }
                } // EVDANOR SmartOrder or ETC. 
            }
            catch (Exception e)
            {
                App.fnExceptionSendSentry(e);
            }
        }

        private void OnDuplicateLogin(MqMessage mq)
        {
            // Duplicate-login notice for the onuri channel. Closing the popup stops the onuri DLL
            // from listening when its instance exists. Unlike DuplicateLogin, it does not call
            // Util.RestartForLogout.
            Util.consoleLog("DuplicateLogin");
            System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                ((PosMain)System.Windows.Application.Current.MainWindow).showCustomPopup(new Popup_CommonTitle(Message.MESSAGE_DUPLICATELOGIN, () =>
                {
                    if (ODllHandler.Instance != null)
                    {
                        Util.consoleLog("ODllHandler.Instance Not NULL");
                        ODllHandler.Instance.StopListeningDll();
                        Util.consoleLog("ODllHandler.Instance.StopListeningDll()");
                    }

                }));
            }));
        }

        /// <summary>
        /// The onuri state-change events are subscribed but ignored, so PosInfo.IsSmartOrderState
        /// and IsDeliveryState follow only the evdanor channel.
        /// </summary>
        private void OnSmartOrderStateChanged(MqMessage mq)
        {
        }

        private void OnDeliveryStateChaned(MqMessage mq)
        {
        }

        public void OnDeliveryAgencyCancel(MqMessage mq)
        {
            // Unlike DeliveryAgencyCancel, this also adds the sequence to
            // MenuOnnuriOrderCancelList. That makes CloseOrderCancelView choose the onuri cancel
            // URL when it reaches this order. The key is always recorded with projecttype 2.
            MenuOrderCancelList.Add(mq.orderSeq);
            MenuOnnuriOrderCancelList.Add(mq.orderSeq);
            AddSoundDic(2, mq.orderSeq, mq.orderType, 1);
            ChangeNotificationSound(Properties.Resources.N2_onuri_order_delivery_cancle, ONURI_ORDER_DELIVERY_CANCEL);

            if (String.IsNullOrEmpty(Browser3.currentOrderSeq))
            {
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    WindowState = WindowState.Maximized;
                    Browser3.Visibility = Visibility.Visible;
                    Browser3.menuOrderUrl = MenuOrderUtil.GetOnMenuOrderCanceltUrl(mq.orderSeq);
                    Browser3.currentOrderSeq = mq.orderSeq;
                }));
            }
        }

        private void OnReloadOrder(MqMessage mq)
        {
                // Onuri variant of ReloadOrder, with the onuri completion sounds and the onuri
                // order UI URL.
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    try
                    {
                        if (mq.deliveryState == 4) ChangeNotificationSoundOnce(Properties.Resources.N7_onuri_order_pickup_complete);
                        if (mq.deliveryState == 5) ChangeNotificationSoundOnce(Properties.Resources.N8_onuri_order_delivery_complete);

                        if (Browser.Visibility == Visibility.Visible)
                        {
                            if (Browser.menuOrderUrl != MenuOrderUtil.GetOnMenuOrderUiUrl()) Browser.menuOrderUrl = MenuOrderUtil.GetOnMenuOrderUiUrl();
                            Browser.currentOrderSeq = string.Empty;
                            Browser.ReloadOrder(mq.orderSeq);
                        }
                    }
                    catch (Exception ex)
                    {
                        App.fnExceptionSendSentry(ex);
                    }
                }));
        }
        #endregion

        #region App 에서 호출되는 함수
        /// <summary>
        /// 접수화면(o1)에 notify를 호출함.
        /// </summary>
        public void OrderSheetReceived(MqMessage mq)
        {
            // The sequence is added to both the shared list and the evdanor list.
            // CloseReceiptView uses the per-channel list to choose the sheet URL for the next
            // order.
            MenuOrderList.Add(mq.orderSeq);

            MenuEvdanorOrderList.Add(mq.orderSeq);
            // Only the first pending order opens the receipt view at once; while Browser2 holds a
            // sequence, new ones wait in the lists. The frame is set to Hidden, not Collapsed, so
            // it keeps its layout space under the overlay.
            if (String.IsNullOrEmpty(Browser2.currentOrderSeq))
            {
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    WindowState = WindowState.Maximized;
                    Browser2.Visibility = Visibility.Visible;
                    MainWindowFrame.Visibility = Visibility.Hidden;
                    Browser2.menuOrderUrl = MenuOrderUtil.GetMenuOrderSheetUrl(mq.orderSeq);
                    Browser2.currentOrderSeq = mq.orderSeq;
                }));
            }
        }

        /// <summary>
        /// 접수화면(o2)에 notify를 호출함.
        /// </summary>
        public void OnOrderSheetReceived(MqMessage mq)
        {
             // Onuri form of OrderSheetReceived: the sequence goes to the shared and onuri lists,
             // and the sheet URL uses the onuri form.
             MenuOrderList.Add(mq.orderSeq);

            MenuOnnuriOrderList.Add(mq.orderSeq);
            if (String.IsNullOrEmpty(Browser2.currentOrderSeq))
            {
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    WindowState = WindowState.Maximized;
                    Browser2.Visibility = Visibility.Visible;
                    MainWindowFrame.Visibility = Visibility.Hidden;
                    Browser2.menuOrderUrl = MenuOrderUtil.GetOnMenuOrderSheetUrl(mq.orderSeq);
                    Browser2.currentOrderSeq = mq.orderSeq;
                }));
            }
        }
        /// <summary>
        /// 에이전시 선택 팝업(o1)을 출력함.
        /// </summary>
        public void ShowMenuOrderView() 
        {
            // Opens the order browser maximised over the hidden frame with the evdanor order UI
            // URL and no current order, then calls Browser.OrderMainClick.
            Browser.menuOrderUrl = MenuOrderUtil.GetMenuOrderUiUrl();

            WindowState = WindowState.Maximized;
            Browser.Visibility = Visibility.Visible;
            MainWindowFrame.Visibility = Visibility.Hidden;
            Browser.currentOrderSeq = string.Empty;
            Browser.OrderMainClick();
        }
        /// <summary>
        /// 에이전시 선택 팝업(o2)을 출력함.
        /// </summary>
        public void ShowOnMenuOrderView()
        {
            // Same as ShowMenuOrderView but with the onuri order UI URL. Both use the single
            // Browser control, so whichever ran last decides its URL.
            Browser.menuOrderUrl = MenuOrderUtil.GetOnMenuOrderUiUrl();

            WindowState = WindowState.Maximized;
            Browser.Visibility = Visibility.Visible;
            MainWindowFrame.Visibility = Visibility.Hidden;
            Browser.currentOrderSeq = string.Empty;
            Browser.OrderMainClick();
        }
        /// <summary>
        /// 에이전시 선택팝업(o1)의 close버튼 클릭시 호출됨
        /// </summary>
        public void CloseSOManagementView()
        {
            // Restores the normal window and frame and clears the browser's current order. It
            // calls OrderMainClick while the browser is collapsed, then navigates back to the main
            // tab page.
            WindowState = WindowState.Normal;
            Browser.Visibility = Visibility.Collapsed;
            MainWindowFrame.Visibility = Visibility.Visible;
            Browser.currentOrderSeq = string.Empty;
            Browser.OrderMainClick();

            App.Navigation.Navigate("MainTabPage");
        }
        /// <summary>
        /// 접수 화면(o1,o2)의 close버튼 클릭시 호출됨.
        /// </summary>
        public void CloseReceiptView()
        {
            // Moves the receipt view on to the next order without hiding Browser2; its close
            // action does that. The closed sequence leaves the shared list, the sound dictionary
            // and whichever channel list holds it. Example: pending A, B, C with A shown and B in
            // the onuri list; closing A shows B with the onuri sheet URL.
            try
            {
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    if (!String.IsNullOrEmpty(Browser2.currentOrderSeq))
                    {
                        MenuOrderList.Remove(Browser2.currentOrderSeq);
                        if (MenuOrderSoundDic.ContainsKey(Browser2.currentOrderSeq))
                        {
                            MenuOrderSoundDic.Remove(Browser2.currentOrderSeq);
                        }

                        if (MenuEvdanorOrderList.Contains(Browser2.currentOrderSeq))
                        {
                            MenuEvdanorOrderList.Remove(Browser2.currentOrderSeq);
                        }
                        else if (MenuOnnuriOrderList.Contains(Browser2.currentOrderSeq))
                        {
                            MenuOnnuriOrderList.Remove(Browser2.currentOrderSeq);
                        }
                    }

                    // The oldest pending order is shown next, while the sound follows the newest.
                    // The URL is set to the evdanor form first and then replaced if the sequence
                    // is in the onuri list.
                    if (MenuOrderList.Count > 0)
                    {
                        Browser2.menuOrderUrl = MenuOrderUtil.GetMenuOrderSheetUrl(MenuOrderList[0]);
                        Browser2.currentOrderSeq = MenuOrderList[0];

                        if (MenuEvdanorOrderList.Contains(MenuOrderList[0]))
                        {
                            Browser2.menuOrderUrl = MenuOrderUtil.GetMenuOrderSheetUrl(MenuOrderList[0]);
                        }
                        else if (MenuOnnuriOrderList.Contains(MenuOrderList[0]))
                        {
                            Browser2.menuOrderUrl = MenuOrderUtil.GetOnMenuOrderSheetUrl(MenuOrderList[0]);
                        }
                    }
                    else
                    {
                        // With no order left, the view loads about:blank and currentOrderSeq is
                        // not changed here.
                        Browser2.menuOrderUrl = "about:blank";
                    }
                }));
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        public void CloseOrderCancelView()
        {
            // Cancel-view counterpart of CloseReceiptView, working on MenuOrderCancelList and the
            // per-channel cancel lists. Example: cancels X and Y pending with X shown; closing X
            // drops it and its sound key, and Y becomes the current sequence.
            try
            {
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    if (!String.IsNullOrEmpty(Browser3.currentOrderSeq))
                    {
                        MenuOrderCancelList.Remove(Browser3.currentOrderSeq);
                        if (MenuOrderSoundDic.ContainsKey(Browser3.currentOrderSeq))
                        {
                            MenuOrderSoundDic.Remove(Browser3.currentOrderSeq);
                        }
                        if (MenuEvdanorOrderCancelList.Contains(Browser3.currentOrderSeq))
                        {
                            MenuEvdanorOrderCancelList.Remove(Browser3.currentOrderSeq);
                        }
                        else if (MenuOnnuriOrderCancelList.Contains(Browser3.currentOrderSeq))
                        {
                            MenuOnnuriOrderCancelList.Remove(Browser3.currentOrderSeq);
                        }
                    }

                    if (MenuOrderCancelList.Count > 0)
                    {
                        Browser3.menuOrderUrl = MenuOrderUtil.GetMenuOrderCanceltUrl(MenuOrderCancelList[0]);
                        Browser3.currentOrderSeq = MenuOrderCancelList[0];
                        // The cancel lists say which channel each cancel came from.
                        if (MenuEvdanorOrderCancelList.Contains(MenuOrderCancelList[0]))
                        {
                            Browser3.menuOrderUrl = MenuOrderUtil.GetMenuOrderCanceltUrl(MenuOrderCancelList[0]);
                        }
                        else if (MenuOnnuriOrderCancelList.Contains(MenuOrderCancelList[0]))
                        {
                            Browser3.menuOrderUrl = MenuOrderUtil.GetOnMenuOrderCanceltUrl(MenuOrderCancelList[0]);
                        }
                    }
                    else
                    {
                        Browser3.menuOrderUrl = "about:blank";
                    }
                }));
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }
        #endregion

        private void MainW_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        { 
                // Closing the window is always cancelled and the main window is collapsed instead.
                // That shows the floating window through MainW_IsVisibleChanged; KillProgram is
                // what ends the process.
                e.Cancel = true;
                System.Windows.Application.Current.MainWindow.Visibility = Visibility.Collapsed;
        }

        private void MainW_Loaded(object sender, RoutedEventArgs e)
        {
            // The order browser is collapsed once the window has loaded; the constructor put it in
            // preload mode.
            Browser.Visibility = Visibility.Collapsed;
        }

        private void MainW_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Keeps one of the two windows on screen: the floating window appears whenever the
            // main window is hidden or collapsed, and disappears when the main window is shown.
            if (this.Visibility == Visibility.Visible)
            {
                _floatingWindow.Visibility = Visibility.Collapsed;
            }
            else
            {
                _floatingWindow.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// projecttype 1 selects the evdanor sounds and 2 selects the onuri sounds. iscancel 0
        /// selects receipt sounds and 1 selects cancel sounds. ordertype is "0", "1" or "2". Any
        /// other value stores an empty key.
        /// </summary>
        public void AddSoundDic(int projecttype, string orderseq, string ordertype, int iscancel)
        {
            string resourcestring = string.Empty;
            // Null or empty ordertype or orderseq stores nothing. Example: (1, "A7", "2", 0)
            // stores EVDANOR_ORDER_DELIVERY_RECEIPT for A7. A later call for A7 with any arguments
            // leaves that key in place until CloseReceiptView or CloseOrderCancelView removes the
            // entry.
            if (String.IsNullOrEmpty(ordertype) || String.IsNullOrEmpty(orderseq))
            {
                return;
            }
            if (projecttype == 1)
            {
                if (iscancel == 0)
                {
                    switch (ordertype)
                    {
                        case ("0"):
                            resourcestring = EVDANOR_ORDER_STORE_RECEIPT;
                            break;
                        case ("1"):
                            resourcestring = EVDANOR_ORDER_PICKUP_RECEIPT;
                            break;
                        case ("2"):
                            resourcestring = EVDANOR_ORDER_DELIVERY_RECEIPT;
                            break;
                    }
                }
                else if (iscancel == 1)
                {
                    switch (ordertype)
                    {
                        case ("0"):
                            resourcestring = EVDANOR_ORDER_STORE_CANCEL;
                            break;
                        case ("1"):
                            resourcestring = EVDANOR_ORDER_PICKUP_CANCEL;
                            break;
                        case ("2"):
                            resourcestring = EVDANOR_ORDER_DELIVERY_CANCEL;
                            break;
                    }
                }
            }
            else if (projecttype == 2)
            {
                if (iscancel == 0)
                {
                    switch (ordertype)
                    {
                        case ("0"):
                            resourcestring = ONURI_ORDER_STORE_RECEIPT;
                            break;
                        case ("1"):
                            resourcestring = ONURI_ORDER_PICKUP_RECEIPT;
                            break;
                        case ("2"):
                            resourcestring = ONURI_ORDER_DELIVERY_RECEIPT;
                            break;
                    }
                }
                else if (iscancel == 1)
                {
                    switch (ordertype)
                    {
                        case ("0"):
                            resourcestring = ONURI_ORDER_STORE_CANCEL;
                            break;
                        case ("1"):
                            resourcestring = ONURI_ORDER_PICKUP_CANCEL;
                            break;
                        case ("2"):
                            resourcestring = ONURI_ORDER_DELIVERY_CANCEL;
                            break;
                    }
                }
            }
            if (!MenuOrderSoundDic.ContainsKey(orderseq))
            {
                MenuOrderSoundDic.Add(orderseq, resourcestring);
            }
        }

        private void NotificationSound_PlaybackStopped(object sender, StoppedEventArgs e)
        {
            // Runs whenever the looping player stops, including at the natural end of a pass, and
            // decides whether to play again. Type 0 repeats without end, 1 repeats until playcount
            // reaches PosInfo.playCount, and 2 repeats while less than PosInfo.playSecond has
            // passed since timetick. Any other type plays once. If StopNotificationSound has
            // already nulled the reader, the audioFile check prevents a replay.
            Util.consoleLog("NotificationSound_PlaybackStopped Called!!");

            if (soundtempStop) //OnetimeSound재생시 일반사운드 재생 중지 상태유지
            {
                return;
            }

            try
            {
                if (audioFile != null)
                {
                    switch (PosInfo.replayType)
                    {
                        case (0):
                            audioFile.Position = 0;
                            notificationSound.Play();
                            break;
                        case (1): //반복횟수지정
                            // Example with PosInfo.playCount 3: the first play sets playcount to
                            // 1, and the stops after plays 1 and 2 replay and raise it to 2 and 3.
                            // The stop after play 3 ends the alert, for three plays in all.
                            if (playcount < PosInfo.playCount)
                            {
                                playcount++;
                                audioFile.Position = 0;
                                notificationSound.Play();
                            }
                            else
                            {
                                StopNotificationSound();
                                return;
                            }
                            break;
                        case (2): //반복시간지정
                            // Example with PosInfo.playSecond 30: a pass ending 20 seconds after
                            // timetick is repeated, and one ending at 31 seconds is not. A pass
                            // started before the limit always runs to its end, so the alert can
                            // outlast playSecond.
                            if (timetick + TimeSpan.FromSeconds(PosInfo.playSecond).Ticks > DateTime.Now.Ticks)
                            {
                                audioFile.Position = 0;
                                notificationSound.Play();
                            }
                            else
                            {
                                StopNotificationSound();
                                return;
                            }
                            break;
                    }
                }
            }
            catch(Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }

        }

        private void NotificationSoundOnce_PlaybackStopped(object sender, StoppedEventArgs e)
        {
            // When a one-shot ends, the loop is released and PlayNextSound starts the sound of the
            // newest pending cancel, else the newest pending order. With nothing pending, the loop
            // is stopped.
            soundtempStop = false;
            Console.WriteLine("재생 1회 완료");
            PlayNextSound();
        }

        public void StopNotificationSound()
        {
            try
            {
                // Stops the loop and drops its reader and key, so the next ChangeNotificationSound
                // builds a fresh reader instead of rewinding a disposed one. The player object
                // itself is kept until the next change disposes it.
                notificationSound?.Stop();
                audioFile?.Dispose();
                audioFile = null;
                strPreNotificationSound = string.Empty;
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        public void ChangeNotificationSound(UnmanagedMemoryStream soundResource, string strSoundResource)
        {
            Util.consoleLog("ChangeNotificationSound Called!!");

            // While a one-shot plays, the request is dropped, not queued. PlayNextSound picks a
            // sound again when the one-shot ends.
            if (soundtempStop) //OnetimeSound재생시 일반사운드 재생 중지 상태유지
            {               
                return;
            };

            try
            {
                if (!string.IsNullOrEmpty(strPreNotificationSound))
                {
                    // If the same resource key is requested again, the existing reader and player
                    // are reused. The count and the start time are reset, and the sound is rewound
                    // to the beginning; this play counts as the first, as below.
                    if (strPreNotificationSound == strSoundResource)
                    {
                        //중지된 사운드인경우
                        playcount = 0;
                        timetick = DateTime.Now.Ticks;
                        audioFile.Position = 0;
                        notificationSound.Play();
                        playcount++;
                        return;
                    } else
                    {
                        // The test is on the loaded key, not the requested one. A cancel request
                        // can therefore replace a receipt sound but not the reverse. Example: with
                        // N2_evdanor_order_delivery_cancle loaded, a request for
                        // N4_evdanor_order_store_receipt returns until StopNotificationSound
                        // clears the key.
                        if (strPreNotificationSound.Contains("cancle"))
                        {
                            return;
                        }
                    }
                }
                strPreNotificationSound = strSoundResource;

                playcount = 0;
                timetick = DateTime.Now.Ticks;
                // For a new key, the old player is stopped, unsubscribed and disposed, and the old
                // reader disposed, before the new pair is built. The new player's only handler is
                // the replay handler.
                if (notificationSound != null)
                {
                    if (notificationSound.PlaybackState == PlaybackState.Playing) notificationSound.Stop();   //중지버그 제거
                    notificationSound.PlaybackStopped -= NotificationSound_PlaybackStopped;
                    notificationSound.Dispose();
                    notificationSound = null;
                }

                if (audioFile != null)
                {
                    audioFile.Dispose();
                    audioFile = null;
                }

                audioFile = new WaveFileReader(soundResource);

                notificationSound = new WaveOutEvent();                
                notificationSound.PlaybackStopped += NotificationSound_PlaybackStopped;                
                notificationSound.Init(audioFile);
                notificationSound.Play();
                playcount++;
            }
            catch(Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }


        public void ChangeNotificationSoundOnce(UnmanagedMemoryStream soundResource)
        {
            Util.consoleLog("ChangeNotificationSoundOnce Called!!");
            // The flag is set before anything else. Even when this request is dropped because
            // another one-shot is still playing, the loop stays paused until that one ends.
            soundtempStop = true;

            try
            {
                if (notificationSoundOnce != null)
                {
                    if (notificationSoundOnce.PlaybackState == PlaybackState.Playing)
                    {
                        return;
                    }
                    // The previous one-shot player is unsubscribed and disposed, and its reader
                    // disposed, before a new pair is built over the given resource.
                    notificationSoundOnce.PlaybackStopped -= NotificationSoundOnce_PlaybackStopped;
                    notificationSoundOnce.Dispose();
                    notificationSoundOnce = null;
                }

                onceAudioFile?.Dispose();
                onceAudioFile = new WaveFileReader(soundResource);

                notificationSoundOnce = new WaveOutEvent();
                notificationSoundOnce.PlaybackStopped += NotificationSoundOnce_PlaybackStopped;
                notificationSoundOnce.Init(onceAudioFile);
                notificationSoundOnce.Play();
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        public void ChangeNotificationSoundByOrderSeq(string orderseq)
        {
            Util.consoleLog("ChangeNotificationSoundByOrderSeq Called!!");
            try
            {
                UnmanagedMemoryStream resource = null;
                // Restarts the looping alert with the key recorded for orderseq; an unknown
                // sequence leaves the sound as it is. If the key matches the one loaded,
                // ChangeNotificationSound only rewinds it.
                if (MenuOrderSoundDic.ContainsKey(orderseq))
                {
                    string resourcestring = MenuOrderSoundDic[orderseq];
                    switch (resourcestring)
                    {
                        case (EVDANOR_ORDER_STORE_CANCEL):
                            resource = Properties.Resources.N1_evdanor_order_store_cancle;
                            break;
                        case (EVDANOR_ORDER_PICKUP_CANCEL):
                            resource = Properties.Resources.N3_evdanor_order_pickup_cancle;
                            break;
                        case (EVDANOR_ORDER_DELIVERY_CANCEL):
                            resource = Properties.Resources.N2_evdanor_order_delivery_cancle;
                            break;
                        case (EVDANOR_ORDER_STORE_RECEIPT):
                            resource = Properties.Resources.N4_evdanor_order_store_receipt;
                            break;
                        case (EVDANOR_ORDER_PICKUP_RECEIPT):
                            resource = Properties.Resources.N6_evdanor_order_pickup_receipt;
                            break;
                        case (EVDANOR_ORDER_DELIVERY_RECEIPT):
                            resource = Properties.Resources.N5_evdanor_order_delivery_receipt;
                            break;

                        case (ONURI_ORDER_STORE_CANCEL):
                            resource = Properties.Resources.N1_onuri_order_store_cancle;
                            break;
                        case (ONURI_ORDER_PICKUP_CANCEL):
                            resource = Properties.Resources.N3_onuri_order_pickup_cancle;
                            break;
                        case (ONURI_ORDER_DELIVERY_CANCEL):
                            resource = Properties.Resources.N2_onuri_order_delivery_cancle;
                            break;
                        case (ONURI_ORDER_STORE_RECEIPT):
                            resource = Properties.Resources.N4_onuri_order_store_receipt;
                            break;
                        case (ONURI_ORDER_PICKUP_RECEIPT):
                            resource = Properties.Resources.N6_onuri_order_pickup_receipt;
                            break;
                        case (ONURI_ORDER_DELIVERY_RECEIPT):
                            resource = Properties.Resources.N5_onuri_order_delivery_receipt;
                            break;
                    }
                    ChangeNotificationSound(resource, resourcestring);
                }
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        public void PlayCancelNotificationSoundOnce(string channeltype, int ordertype, string orderseq)
        {
            // Plays a cancel sound once for a channel and order type, and drops the order from the
            // pending receipt lists. The cancel lists and the sound dictionary are not changed, so
            // PlayNextSound can still choose a pending cancel entry for the same sequence.
            Util.consoleLog("PlayCancelNotificationSoundOnce Called!!");
            try
            {
                // The looping alert stays paused until the one-shot ends. A cancel sound asked for
                // while another one-shot plays is dropped by ChangeNotificationSoundOnce, but the
                // order is still removed from the lists below.
                soundtempStop = true;
                // Stopping the loop here ends its current pass at once. Because soundtempStop is
                // already set, the loop's stopped handler does not replay it.
                if (notificationSound != null && notificationSound.PlaybackState == PlaybackState.Playing) //evdanor off!!
                    notificationSound.Stop();


                // "001" selects evdanor sounds and "002" selects onuri sounds. Any other channel
                // plays nothing, but the order is still removed from the lists below.
                if (channeltype == "001")
                {
                    switch (ordertype)
                    {
                        case 0: //매장주문
                            ChangeNotificationSoundOnce(Properties.Resources.N1_evdanor_order_store_cancle);
                            break;
                        case 1: //포장주문
                            ChangeNotificationSoundOnce(Properties.Resources.N3_evdanor_order_pickup_cancle);
                            break;
                        case 2: //배달주문
                            ChangeNotificationSoundOnce(Properties.Resources.N2_evdanor_order_delivery_cancle);
                            break;
                    }
                }
                else if (channeltype == "002")
                {
                    switch (ordertype)
                    {
                        case 0: //매장주문
                            ChangeNotificationSoundOnce(Properties.Resources.N1_onuri_order_store_cancle);
                            break;
                        case 1: //포장주문
                            ChangeNotificationSoundOnce(Properties.Resources.N3_onuri_order_pickup_cancle);
                            break;
                        case 2: //배달주문
                            ChangeNotificationSoundOnce(Properties.Resources.N2_onuri_order_delivery_cancle);
                            break;
                    }
                }
                // Each list is checked separately, so the sequence leaves every list it is in,
                // though only its first occurrence in each.
                if (MenuOrderList.Contains(orderseq))
                {
                    MenuOrderList.Remove(orderseq);
                }
                if (MenuEvdanorOrderList.Contains(orderseq))
                {
                    MenuEvdanorOrderList.Remove(orderseq);
                }
                if (MenuOnnuriOrderList.Contains(orderseq))
                {
                    MenuOnnuriOrderList.Remove(orderseq);
                }
            }
            catch(Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        public void CheckSoundStop(string orderseq)
        {
            // Removes orderseq from the cancel list if it is there, else from the order list, then
            // picks the next looping sound with cancels first. Rebuilding the list drops every
            // copy of orderseq, not just the first. Example: cancels [X, Y] and orders [A];
            // CheckSoundStop("X") leaves [Y] and plays Y's recorded sound, and a later
            // CheckSoundStop("Y") falls back to A's. A sequence in neither list changes nothing.
            List<string> templist = new List<string>();
            if (MenuOrderCancelList.Contains(orderseq))
            {
                foreach (string item in MenuOrderCancelList)
                {
                    if (item != orderseq)
                    {
                        templist.Add(item);
                    }
                }
                MenuOrderCancelList = templist;
                if (MenuOrderCancelList.Count == 0)
                {
                    if (MenuOrderList.Count == 0)
                    {
                        StopNotificationSound();
                    }
                    else
                    {
                        string newestorderseq = MenuOrderList.Last<string>();
                        ChangeNotificationSoundByOrderSeq(newestorderseq);
                    }
                }
                else
                {
                    string newestordercancelseq = MenuOrderCancelList.Last<string>();
                    ChangeNotificationSoundByOrderSeq(newestordercancelseq);
                }
            }
            else if (MenuOrderList.Contains(orderseq))
            {
                foreach (string item in MenuOrderList)
                {
                    if (item != orderseq)
                    {
                        templist.Add(item);
                    }

                }
                MenuOrderList = templist;
                if (MenuOrderList.Count == 0)
                {
                    StopNotificationSound();
                }
                else
                {
                    string newestorderseq = MenuOrderList.Last<string>();
                    ChangeNotificationSoundByOrderSeq(newestorderseq);
                }
            }
        }

        public void PlayNextSound()
        {
            // Chooses what the loop plays after a one-shot: the newest pending cancel first,
            // otherwise the newest pending order, otherwise silence. The choice goes through
            // ChangeNotificationSoundByOrderSeq, so a sequence with no recorded key starts nothing
            // new.
            if (MenuOrderCancelList.Count == 0)
            {
                if (MenuOrderList.Count == 0)
                {
                    StopNotificationSound();

                }
                else
                {
                    string newestorderseq = MenuOrderList.Last<string>();
                    ChangeNotificationSoundByOrderSeq(newestorderseq);
                }
            } else
            {
                string newestordercancelseq = MenuOrderCancelList.Last<string>();
                ChangeNotificationSoundByOrderSeq(newestordercancelseq);
            }
        }
    }
}
