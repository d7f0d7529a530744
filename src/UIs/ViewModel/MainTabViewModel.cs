/*
 * Runs the main tabbed page. The constructor sets the header texts, loads the main content and
 * chooses a startup popup: Onnuri order info or a notice. It also sets tab visibility and height,
 * and starts both DLL listening channels unless they already listen. Tab switches flow from
 * SelectedIndex through the PropertyChanged handler into tabChanged. That method builds each tab
 * view lazily on its first visit and otherwise raises ETabRefresh so built views can reload. Views
 * receive ETabRefresh by ref together with showPopup, so they subscribe to this model's event and
 * open popups through it.
 */
namespace EVTELIN.UIs.ViewModel {
    using System;
    using System.Windows.Controls;
    using EVTELIN.UIs.Views;
    using EVTELIN.UIs.Comn;
    using System.Windows.Input;
    using EVTELIN.Src;
    using static EVTELIN.Src.Util;

    using EVTELIN.Src.Comn;
    using static EVTELIN.UIs.Comn.EventHandlers;
    using System.Windows;
    using EVTELIN.UIs.Components.Popup;
    using EVTELIN.Globalization;
    using System.Globalization;
    using System.Windows.Threading;

    public class MainTabViewModel : PageViewModelBase {
        private UserControl _content;
        private UserControl _CancelContentView;
        private UserControl _CalcContentView;
        private UserControl _MmbsContentView;
        private UserControl _PosmntContentView;
        private UserControl _NoticeContentView;
        private UserControl _PrinterConfigView;
        /// <summary>
        /// Passed by ref into each created view so their handlers attach to this instance's event;
        /// TabRefresh raises it with the selected tab index.
        /// </summary>
        public event TabRefreshHandler ETabRefresh;
        private int _SelectedIndex;
        /// <param name="modalParent">Modal Parent Control</param>
        public MainTabViewModel( UIElement modalParent ) : base( modalParent ) {
            affText = string.Format( PosInfo.affName );
            statusLabelText = string.Format( Message.CAPTION_FIXEDCODE_STATUS, PosInfo.FixedCode );
            showMain();
            // Any MmbsType other than "N", including null, shows the membership tab.
            MmbsTabVisible = !"N".Equals( PosInfo.MmbsType );
            // Routes SelectedIndex changes, whether from the view or from showNoticeDt, into
            // tabChanged.
            PropertyChanged += MainTabViewModel_PropertyChanged;

            // Stores without IsOnSmartOrderMerchant get the Onnuri order info popup. Its callback
            // showNoticeNeed can then chain the notice popup.
            if( !PosInfo.IsOnSmartOrderMerchant ) {
                if( string.IsNullOrEmpty( PosInfo.ShowDate ) ) {
                    showPopup( new Popup_OnnuriOrderInfo( showNoticeNeed ) );
                } else {
                    // ShowDate must be exactly eight digits in yyyyMMdd; anything else throws
                    // FormatException, which is not caught in this constructor. The parsed value
                    // is midnight, so the popup is suppressed only before that day starts.
                    DateTime date = DateTime.ParseExact( PosInfo.ShowDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None );
                    if( DateTime.Now > date ) {
                        showPopup( new Popup_OnnuriOrderInfo( showNoticeNeed ) );
                    } else {
                        // Skips the info popup but still hides the popup area and runs the notice
                        // check.
                        showNoticeNeed( false );
                    }
                }
            } else {
                if( "Y".Equals( PosInfo.isNotice ) ) {
                    // The notice popup opens only when the saved seen sequence differs from the
                    // current noticeSeq.
                    if( !( ConfigUtil.LoadConfig( CONFIG_KEY.NvShowNoticeSeq ).Equals( PosInfo.noticeSeq ) ) ) {
                        showPopup( new Popup_Notice( showNoticeDt ) );
                    }
                }
            }

            // Smart-order stores get the lower tab height of 89.1; the others get 107.
            if( PosInfo.IsSmartOrderMerchant ) {
                SmartOrderTabVisible = true;
                TabHeight = 89.1;
            } else {
                TabHeight = 107;
                SmartOrderTabVisible = false;
            }

            // The static dllListening flag keeps a re-created view model from initialising the
            // channel a second time.
            if( DllHandler.dllListening == false ) {
                int state = -1;
                string rc = "";
                string err = "";
                string OSType = "";


                try {
                    //DLL 통신 시작
                    DllHandler.Instance.setMQCallback( DllHandler.Instance.handler );
                    DllHandler.Instance.InitForExe( PosInfo.FixedCode, out OSType, out rc, out err );
                    state = DllHandler.Instance.StartListeningDll();
                    // Success needs both rc "0000000" and state 0. In that case every waiting
                    // order is reset, and a failed reset is reported and shown with its reset id.
                    if( rc == "0000000" && state == 0 ) {
                        string resetRc;
                        string resetId;
                        string resetMsg;
                        if( DllHandler.Instance.ResetAllWaitingOrders( out resetRc, out resetId, out resetMsg ) != 0 ) {
                            App.fnMessgeSendSentry( Message.ERROR_FAILEDSENDRESET + resetId + "(MainTabViewModel)" );
                            MessageBox.Show( Message.ERROR_FAILEDSENDRESET + resetId );
                        }
                    } else {
                        App.fnMessgeSendSentry( Message.ERROR_FAILEDDLLSYNCRONIZING + "[" + err + "] // DLLRC :: " + state.ToString() + "(MainTabViewModel)" );
                        MessageBox.Show( Message.ERROR_FAILEDDLLSYNCRONIZING + "[" + err + "] // DLLRC :: " + state.ToString() );
                    }
                } catch( Exception ex ) {
                    // Exceptions are only reported, so construction continues and justLogon is
                    // still cleared.
                    App.fnExceptionSendSentry( ex );
                }
            }
            // The Onnuri smart-order channel is joined the same way for the stores that take its
            // orders; PosMain has attached its handlers.
            if( PosInfo.IsOnSmartOrderMerchant && ODllHandler.dllListening == false ) {
                // Unlike the main channel, a failure here is only reported: no message box and no
                // reset of waiting orders.
                try {
                    string rc, err;
                    ODllHandler.Instance.setMQCallback( ODllHandler.Instance.handler );
                    ODllHandler.Instance.InitForExe( PosInfo.FixedCode, out _, out rc, out err );
                    int state = ODllHandler.Instance.StartListeningDll();
                    if( rc != "0000000" || state != 0 ) {
                        App.fnMessgeSendSentry( Message.ERROR_FAILEDDLLSYNCRONIZING + "[" + err + "] // ODLLRC :: " + state.ToString() + "(MainTabViewModel)" );
                    }
                } catch( Exception ex ) {
                    App.fnExceptionSendSentry( ex );
                }
            }
            // Cleared at the end of construction, whatever the DLL setup outcome.
            EVTELIN.Src.Util.justLogon = false;
        }
        private void MainTabViewModel_PropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e ) {
            if( e.PropertyName == "SelectedIndex" ) {
                tabChanged();
            }
        }
        private bool _MmbsTabVisible = true;
        public bool MmbsTabVisible {
            get {
                return _MmbsTabVisible;
            }

            set {
                _MmbsTabVisible = value;
                OnPropertyChanged( "MmbsTabVisible" );
            }
        }

        private bool _SmartOrderTabVisible = true;
        public bool SmartOrderTabVisible {
            get {
                return _SmartOrderTabVisible;
            }

            set {
                _SmartOrderTabVisible = value;
                OnPropertyChanged( "SmartOrderTabVisible" );
            }
        }

        private bool _OnSmartOrderTabVisible = true;
        public bool OnSmartOrderTabVisible {
            get {
                return _OnSmartOrderTabVisible;
            }

            set {
                _OnSmartOrderTabVisible = value;
                OnPropertyChanged( "OnSmartOrderTabVisible" );
            }
        }

        /// <summary>
        /// Placeholder; the constructor always replaces it with 89.1 or 107.
        /// </summary>
        private double _TabHeight = 89;
        public double TabHeight {
            get {
                return _TabHeight;
            }

            set {
                _TabHeight = value;
                OnPropertyChanged( "TabHeight" );
            }
        }




        //win to ddl
        public UserControl MainContentView {
            get {
                return _content;
            }
            set {
                _content = value;
                OnPropertyChanged( "MainContentView" );
            }
        }

        public UserControl CancelContentView {
            get {
                return _CancelContentView;
            }
            set {
                _CancelContentView = value;
                OnPropertyChanged( "CancelContentView" );
            }
        }

        public UserControl CalcContentView {
            get {
                return _CalcContentView;
            }
            set {
                _CalcContentView = value;
                OnPropertyChanged( "CalcContentView" );
            }
        }

        public UserControl MmbsContentView {
            get {
                return _MmbsContentView;
            }
            set {
                _MmbsContentView = value;
                OnPropertyChanged( "MmbsContentView" );
            }
        }

        public UserControl PosmntContentView {
            get {
                return _PosmntContentView;
            }
            set {
                _PosmntContentView = value;
                OnPropertyChanged( "PosmntContentView" );
            }
        }

        public UserControl NoticeContentView {
            get {
                return _NoticeContentView;
            }
            set {
                _NoticeContentView = value;
                OnPropertyChanged( "NoticeContentView" );
            }
        }

        public UserControl PrinterConfigView {
            get {
                return _PrinterConfigView;
            }
            set {
                _PrinterConfigView = value;
                OnPropertyChanged( "PrinterConfigView" );
            }
        }

        public int SelectedIndex {
            get {
                return _SelectedIndex;
            }
            set {
                // The setter does not compare with the old value, so assigning the current index
                // still raises the notification.
                _SelectedIndex = value;
                OnPropertyChanged( "SelectedIndex" );
            }
        }

        public void showMain() {
            // MmbsType "N" gets the non-membership view; any other value builds Main_view, which
            // subscribes to ETabRefresh.
            if( "N".Equals( PosInfo.MmbsType ) ) {
                SetNewContent( new Main_None_Membership_view() );
            } else {
                SetNewContent( new Main_view( ref ETabRefresh, showPopup ) );
            }
        }

        // win to ddl
        internal void SetNewContent( UserControl _content ) {
            MainContentView = _content;
        }

        //win to ddl
        internal void SetCancelContent( UserControl _content ) {
            CancelContentView = _content;
        }

        // 제휴명
        private string _affText;
        public string affText {
            get {
                return _affText;
            }
            set {
                _affText = value;
                OnPropertyChanged( "affText" );
            }
        }

        // status
        private string _statusLabelText;
        public string statusLabelText {
            get {
                return _statusLabelText;
            }
            set {
                _statusLabelText = value;
                OnPropertyChanged( "statusLabelText" );
            }
        }

        #region Logout

        internal override void LogOut() {
            Util.consoleLog( "MainTabViewModel_LogOut" );
            // Logout is not immediate: Util.RestartForLogout is handed to the confirmation popup
            // as its action.
            showPopup( new Popup_CommonDblBtn( "", Message.MESSAGE_LOGOUTCONFIRM, Util.RestartForLogout ) );
        }

        /// <summary>
        /// Hides the main window instead of closing it.
        /// </summary>
        internal override void Close() {
            ((PosMain)Application.Current.MainWindow).Visibility = Visibility.Collapsed;
        }
        #endregion

        #region RefreshPageCommand
        ICommand _OrderRefreshCommand;

        public ICommand OrderRefreshCommand {
            get {
                return _OrderRefreshCommand?? (_OrderRefreshCommand = new RelayCommand2(() => this.OrderRefresh()));
            }
        }

        ICommand _WebBrowserOpenCommand;

        public ICommand WebBrowserOpenCommand
        {
            get
            {
                return _WebBrowserOpenCommand ?? (_WebBrowserOpenCommand = new RelayCommand2(() => this.WebBrowserOpen()));
            }
        }

        //Refresh Order 
        public void OrderRefresh() {
            // The actual reset runs only through ResetCurrentOrder, passed as the popup's action.
            this.showPopup( new Popup_CommonDblBtn( string.Empty, EVTELIN.Globalization.Message.MESSAGE_RESETNOTICE, ResetCurrentOrder ) );
        }
        public void WebBrowserOpen()
        {
            // Invoke runs synchronously on the UI dispatcher, so the caller waits until
            // webbrowserOpen returns.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                    (Action)(() =>
                    {
                        ((PosMain)System.Windows.Application.Current.MainWindow).webbrowserOpen();
                    }));
        }
        #endregion

        private void ResetCurrentOrder() {
            // An exception is only reported; no popup is shown to the user.
            try {
                string rc = "";
                string resetid = "";
                string msg = "";
                // On success the page navigates back to the cached MainTabPage, on its first tab.
                // On failure the message and its parsed cause code are shown and also sent
                // to Sentry.
                if( DllHandler.Instance.ResetAllWaitingOrders( out rc, out resetid, out msg ) == 0 ) {
                    App.Navigation.Navigate( "MainTabPage" );
                } else {
                    showPopup( new Popup_CommonTitle( msg + Util.parseCauseMsg( rc ) ) );
                    App.fnMessgeSendSentry( msg + Util.parseCauseMsg( rc ) + "(MainTabViewModel ResetCurrentOrder)" );
                }
            } catch( Exception ex ) {
                App.fnExceptionSendSentry( ex );
            }
        }

        private void tabChanged() {
            // Any open popup is closed before the new tab is handled.
            closePopup();
            Util.consoleLog( SelectedIndex.ToString() );
            // On a tab's first visit the view is built and the method returns without raising
            // ETabRefresh; later visits fall through to TabRefresh. MAIN_TAB always refreshes.
            switch( SelectedIndex ) {
                case (int)TABINDEX.MAIN_TAB:
                    break;

                case (int)TABINDEX.CALC_TAB:
                    if( _CalcContentView == null ) {
                        CalcContentView = new Calculate_view( ref ETabRefresh, showPopup );
                        return;
                    }

                    break;

                case (int)TABINDEX.ORDER_TAB:
                    // The order tab is never built here: while CancelContentView is unset, PosMain
                    // is asked to show its menu order view instead.
                    if( _CancelContentView == null ) {
                        ((PosMain)System.Windows.Application.Current.MainWindow).ShowMenuOrderView();
                        return;
                    }
                    break;

                case (int)TABINDEX.POSMNT_TAB:
                    if( _PosmntContentView == null ) {
                        PosmntContentView = new PosManagement_view( ref ETabRefresh, showPopup );
                        return;
                    }
                    break;

                case (int)TABINDEX.NOTICE_TAB:
                    if( _NoticeContentView == null ) {
                        NoticeContentView = new Notice_view( ref ETabRefresh, showPopup );
                        // openPopupDirectly is consumed only when the notice view is first built;
                        // on later visits the flag stays set.
                        if( openPopupDirectly ) {
                            // Relies on Notice_view's DataContext being a Notice_viewViewModel;
                            // another type gives null here.
                            var noticeViewModel = NoticeContentView.DataContext as Notice_viewViewModel;
                            noticeViewModel.showNoticeDt( PosInfo.noticeSeq );
                            openPopupDirectly = false;
                        }
                        return;
                    }
                    break;
                //[추가사항] PrinterConfig
                case (int)TABINDEX.PRTCNF_TAB:
                    if( _PrinterConfigView == null ) {
                        PrinterConfigView = new PrinterConfigView( ref ETabRefresh, showPopup );
                        return;
                    }
                    break;

                // Index 6 lazily builds Membership_view the same way as the other tabs.
                case 6:
                    if( _MmbsContentView == null ) {
                        MmbsContentView = new Membership_view( ref ETabRefresh, showPopup );
                        return;
                    }
                    break;
            }

            TabRefresh( SelectedIndex );
        }

        private bool openPopupDirectly = false;
        private void TabRefresh( int tabIndex ) {
            // With no subscribers the refresh is a no-op.
            if( ETabRefresh != null ) {
                ETabRefresh( tabIndex );
            }
        }

        /// <summary>
        /// isConfirm is ignored. The flag must be set before SelectedIndex changes, because that
        /// assignment runs tabChanged, which reads it.
        /// </summary>
        private void showNoticeDt( bool isConfirm ) {
            openPopupDirectly = true;
            // open notice view. force not to skip show popup.
            SelectedIndex = (int)TABINDEX.NOTICE_TAB;
        }

        /// <summary>
        /// Callback from Popup_OnnuriOrderInfo: the flag sets PopupVisible, then the same notice
        /// check as in the constructor runs.
        /// </summary>
        private void showNoticeNeed( bool isApiCallNeed ) {
            PopupVisible = isApiCallNeed;

            if( "Y".Equals( PosInfo.isNotice ) ) {
                if( !( ConfigUtil.LoadConfig( CONFIG_KEY.NvShowNoticeSeq ).Equals( PosInfo.noticeSeq ) ) ) {
                    showPopup( new Popup_Notice( showNoticeDt ) );
                }
            }
        }

    }
}
