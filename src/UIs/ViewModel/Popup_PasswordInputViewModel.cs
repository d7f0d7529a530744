/*
 * Backs a password prompt that logs in to the server. The login command reads the secure password
 * from its parameter into PasswordInVM. If the password is empty, it closes with false and reports
 * that a password is required; otherwise it RSA-encrypts the password and posts a login request
 * with the terminal's fixed code. The reply closes the popup with true on success and with false
 * otherwise. Cancel closes with false, and the find command opens the password-recovery page in a
 * browser.
 */
using EVTELIN.Globalization;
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
    public class Popup_PasswordInputViewModel : ViewModelBase
    {
        public event EventHandlers.PopupCloseHandler PopupClose;
        public Popup_PasswordInputViewModel(EventHandlers.PopupCloseHandler popupClose)
        {
            PopupClose += popupClose;
        }

        /// <summary>
        /// Plain text of the last entered password; login sets it before the empty check.
        /// </summary>
        private string _PasswordInVM;
        public string PasswordInVM
        {
            get { return _PasswordInVM; }
            set { _PasswordInVM = value; this.OnPropertyChanged("PasswordInVM"); }
        }

        private System.Windows.Input.ICommand findPasswordCommand;

        public System.Windows.Input.ICommand FindPasswordCommand
        {
            get
            {
                if (findPasswordCommand == null)
                {
                    findPasswordCommand = new RelayCommand2(FindPassword);
                }
                return findPasswordCommand;
            }
        }

        public void FindPassword()
        {
            // Only opens the page; the popup stays open.
            EVTELIN.Src.Comn.UiUtill.openBrowser(URLName.URL_FIND_PASSWORD);
        }

        private System.Windows.Input.ICommand _CancelCommand;
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand2(Cancel);
                }
                return _CancelCommand;
            }
        }

        public void Cancel()
        {
            // Closes with false without calling the server.
            PopupClose(false);
        }

        private System.Windows.Input.ICommand loginCommand;

        public System.Windows.Input.ICommand LoginCommand
        {
            get
            {
                if (loginCommand == null)
                {
                    loginCommand = new RelayCommand(login);
                }
                return loginCommand;
            }
        }

        public void login(object parameter)
        {
            // If the parameter is not an IHavePassword, a generic error is shown and the method
            // returns without closing the popup or sending anything.
            IHavePassword passwordContainer = parameter as IHavePassword;
            if (passwordContainer != null)
            {
                System.Security.SecureString password = passwordContainer.Password;
                PasswordInVM = EVTELIN.Src.Comn.EncUtill.ConvertToUnsecureString(password);
            }
            else
            {
                EVTELIN.Src.Comn.UiUtill.showMsgPopup(Message.CAPTION_ERROR_COMMON);
                return;
            }

            if (string.IsNullOrEmpty(PasswordInVM))
            {
                // The popup is closed before the required-password message is shown.
                PopupClose(false);
                EVTELIN.Src.Comn.UiUtill.showMsgPopup(Message.CAPTION_PASSWORD_REQUIRED);
            }
            else
            {
                // 로그인 passwordstring 암호화
                string password = EncUtill.getRSAEncStringByChilkat(PasswordInVM);


                // loginType and deviceOS are fixed string codes sent with every login from this
                // popup.
                Login_Req loginReq = new Login_Req()
                {
                    password = password,
                    fixedCode = PosInfo.FixedCode,
                    loginType = "A",
                    deviceOS = "3"
                };

                APICaller.SendCallAsync<Common_Res>(APIName.API_LOGIN, loginReq, delegate (Common_Res res)
                {
                    // 성공시
                    if (APICaller.isSuccess(res.resultCode))
                    {
                        // The callback runs on a pool thread, so both results close the popup
                        // through the UI thread.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
        {
            PopupClose(true);

        }));

                    }
                    else
                    {
                        // Any result code that APICaller.isSuccess rejects closes the popup with
                        // false; no message is raised here.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => PopupClose(false)));
                    }
                }, "");
            }
        }
    }
}
