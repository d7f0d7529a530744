/*
 * Backs the Onnuri order info popup and then serves as the data context of the logout popup that
 * follows it. Closing, or choosing never-show, writes a date some days ahead in yyyyMMdd form to
 * both the config and PosInfo.ShowDate, then raises PopupClose with false. Enrolling posts an
 * access-agree request for the affiliate. On success it opens the logout popup on the UI thread;
 * that popup's cancel command raises PopupClose with true and its logout command calls
 * RestartForLogout.
 */
using EVTELIN.Src.ApiObjects.Req;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Comn;
using static EVTELIN.Src.Util;
using EVTELIN.UIs.Comn;
using System;
using System.Windows;
using System.Windows.Threading;

namespace EVTELIN.UIs.ViewModel
{
    public class Popup_OnnuriOrderInfoViewModel : ViewModelBase
    {

        public event EventHandlers.PopupCloseHandler PopupClose;

        /// <summary>
        /// Number of days added to today when the popup is closed; ShowNeed switches it between 90
        /// and 10000.
        /// </summary>
        int _Interval = 10000;

        bool _ShowNeed = false;
        public bool ShowNeed
        {
            get { return _ShowNeed; }
            set
            {
                _ShowNeed = value;

                // With ShowNeed true, a close moves the stored date 90 days ahead; otherwise it
                // moves it 10000 days ahead, about 27 years.
                if (_ShowNeed == true)
                {
                    _Interval = 90;
                }
                else { _Interval = 10000; }

                this.OnPropertyChanged("ShowNeed");
            }
        }


        public Popup_OnnuriOrderInfoViewModel(EventHandlers.PopupCloseHandler popupClose)
        {
            PopupClose += popupClose;
        }

        private System.Windows.Input.ICommand _NeverShowAgainCommand;
        public System.Windows.Input.ICommand NeverShowAgainCommand
        {
            get
            {
                if (_NeverShowAgainCommand == null)
                {
                    _NeverShowAgainCommand = new RelayCommand2(NeverShowAgain);
                }
                return _NeverShowAgainCommand;
            }
        }

        private void NeverShowAgain()
        {
            string showDate;

            DateTime showDt = System.DateTime.Now;



            // Always 10000 days, whatever ShowNeed holds.
            showDt = showDt.AddDays(10000);
            showDate = showDt.ToString("yyyyMMdd");
            ConfigUtil.SaveConfig(CONFIG_KEY.showDate, showDate);
            PosInfo.ShowDate = showDate;
            PopupClose(false);
        }

        private System.Windows.Input.ICommand _ClosePopupCommand;
        public System.Windows.Input.ICommand ClosePopupCommand
        {
            get
            {
                if (_ClosePopupCommand == null)
                {
                    _ClosePopupCommand = new RelayCommand2(ClosePopup);
                }
                return _ClosePopupCommand;
            }
        }




        private void ClosePopup()
        {
            string showDate;

            DateTime showDt = System.DateTime.Now;



            // Example: with ShowNeed true, _Interval is 90, so the saved date is today plus 90
            // days in yyyyMMdd form.
            showDt = showDt.AddDays(_Interval);
            showDate = showDt.ToString("yyyyMMdd");
            ConfigUtil.SaveConfig(CONFIG_KEY.showDate, showDate);
            PosInfo.ShowDate = showDate;
            PopupClose(false);
        }


        private System.Windows.Input.ICommand _OnnuriOrderEnrollCommand;
        public System.Windows.Input.ICommand OnnuriOrderEnrollCommand
        {
            get
            {
                if (_OnnuriOrderEnrollCommand == null)
                {
                    _OnnuriOrderEnrollCommand = new RelayCommand2(OnnuriEnroll);
                }
                return _OnnuriOrderEnrollCommand;
            }
        }




        private void OnnuriEnroll()
        {
            AccessAgree_Req AccessAgreeReq = new AccessAgree_Req()
            {

                affSeq = PosInfo.affSeq.ToString()

            };

            APICaller.SendCallAsync<Common_Res>(APIName.API_ACCESS_AGREE, AccessAgreeReq, delegate (Common_Res res)
            {
                // 성공시
                if (APICaller.isSuccess(res.resultCode))
                {

                    // The reply arrives in a callback, so the popup is built and shown through the
                    // dispatcher. A failed reply shows nothing and leaves this popup open.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                Components.Popup.Popup_Logout popup = new Components.Popup.Popup_Logout(this.PopupClose);
                // The logout popup binds to this same instance, so its bindings resolve here, for
                // example to CancelCommand and LogOutCommand, and it is also given this
                // PopupClose.
                popup.DataContext = this;
                PosMain PosMain = (PosMain)Application.Current.MainWindow;
                PosMain.showCustomPopup(popup);
            }));

                }


            }, "");



        }




        private System.Windows.Input.ICommand _CancelCommand;
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand2(CloseLogoutPopup);
                }
                return _CancelCommand;
            }
        }

        private void CloseLogoutPopup()
        {
            // Closes with true and, unlike the two date-writing closes, writes no date.
            PopupClose(true);
        }

        private System.Windows.Input.ICommand _LogOutCommand;
        public System.Windows.Input.ICommand LogOutCommand
        {
            get
            {
                if (_LogOutCommand == null)
                {
                    _LogOutCommand = new RelayCommand2(Logout);
                }
                return _LogOutCommand;
            }
        }

        private void Logout()
        {
            RestartForLogout();

        }




    }
}
