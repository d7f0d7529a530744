/*
 * Runs the login screen's logic: start-up checks, password and auto login, and the terms-agreement
 * step before the main screen. The constructor loads the registration flag, the auto-login flag
 * and the saved password from config. It then asks the server for app info, and the answer can
 * show a system notice, an update or reopen popup, or start an automatic login. login turns a
 * typed password (or the stored one) into an encrypted string, saves it, and sends the login
 * request. On success it copies the reply into the shared Util.PosInfo and navigates to the main
 * tab page. If agreements remain, it first runs CheckPolicyRemain, the popup flow and
 * SendAgreedPolicies in that order.
 */
#region using
using EVTELIN.Globalization;
using EVTELIN.Src;
using EVTELIN.Src.ApiObjects.Req;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Comn;
using EVTELIN.Src.Items;
using EVTELIN.UIs.Comn;
using EVTELIN.UIs.Components.Popup;
using EVTELIN.UIs.CustomControls;
using EVTELIN.UIs.Pages;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
#endregion

namespace EVTELIN.UIs.ViewModel
{
    /// <summary>
    /// Popups are attached to the modal parent passed to the base constructor, stored there as
    /// _modalParent.
    /// </summary>
    public class LoginViewModel : PageViewModelBase
    {
        /// <summary>
        /// Plain-text password read from the page's SecureString; login encrypts it before anything
        /// is sent or saved.
        /// </summary>
        private string _PasswordInVM;
        /// <summary>
        /// Read from config once, in the constructor. Every login request sends it, and a
        /// successful login copies it into PosInfo.FixedCode.
        /// </summary>
        private string fixedCode;

        private string _AffCaption;
        private string _LeftBottomBtnCaption = Message.CAPTION_REGFIXEDCODE;
        private string _PasswordText;

        /// <summary>
        /// Filled by CheckPolicyRemain and null until then, which is why CheckAll, ObserveCheckAll
        /// and ShowPolicyDetail check for null.
        /// </summary>
        private List<TermItem> _TermsList;
        /// <summary>
        /// The open terms popup, kept so a detail popup can return to it on confirm or cancel.
        /// </summary>
        private PopupControl _currentPopup;
        /// <summary>
        /// CheckAll applies this field's current value to every term, so IsCheckAll must already
        /// hold the new value when that command runs.
        /// </summary>
        private bool checkAll = false;

        #region 생성자
        public LoginViewModel(UIElement modalParent) : base(modalParent)
        {
            /*==========================================
            * 처리내용 : 전역변수 초기화
            //========================================*/
            Util.init();

            // Flags are stored as "Y"; any other value, including a missing one, reads as false.
            // LoginPW holds the password exactly as login saved it, already encrypted.
            Util.PosInfo.IsRegistered = ConfigUtil.LoadConfig(CONFIG_KEY.isRegistered) == "Y" ? true : false;
            Util.PosInfo.IsAutoLogin = ConfigUtil.LoadConfig(CONFIG_KEY.isAutoLogin) == "Y";
            Util.PosInfo.LoginPW = ConfigUtil.LoadConfig(CONFIG_KEY.loginPW);

            Util.consoleLog("deviceID : " + EncUtill.getRSAEncStringByChilkat(Util.PosInfo.DeviceID));

            // 트레이아이콘 로드
            ((PosMain)System.Windows.Application.Current.MainWindow).loadSystemTray();

            // 저장된 appkeyid 조회
            string appKeyId = "";
            try
            {
                NameValueCollection appSettings = System.Configuration.ConfigurationManager.AppSettings;

                // A missing key becomes the empty string, which later decides whether the
                // server-issued key is written to config.
                appKeyId = appSettings["appKeyId"] ?? "";
                Init_Req req = new Init_Req(appKeyId);

                fixedCode = ConfigUtil.LoadConfig(CONFIG_KEY.fixedCode);

                // The callback acts only on a success result code; a failed result leaves the
                // screen waiting for a manual login.
                APICaller.SendCallAsync<ReqAppInfo_Res>(APIName.API_REQ_APPINFO, req
                    , (res) =>
                    {
                        if (APICaller.isSuccess(res.resultCode))
                        {
                            APICaller.APPKEYID = res.appKeyID;

                            // The server key always becomes APICaller.APPKEYID for this session,
                            // but it is saved to config only when app settings had none.
                            if (string.IsNullOrEmpty(appKeyId))
                            {
                                ConfigUtil.SaveConfig(CONFIG_KEY.appKeyID, res.appKeyID);
                            }

                            Util.PosInfo.SessionID = res.sessionID;

                            // A system notice shows its work period and content. It replaces every
                            // update, reopen and auto-login check below.
                            if ("Y".Equals(res.isSystem))
                            {
                                // The callback may not be on the UI thread, so each popup is
                                // created through Dispatcher.Invoke.
                                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                                {
                                    Popup_Common popup = new Popup_Common(Util.ConvertToDateString(res.workStDate), Util.ConvertToDateString(res.workEdDate), res.popContent);
                                    popup.SetParent(_modalParent);
                                    this.PopupContentView = popup;
                                    this.PopupVisible = true;
                                }));
                            }
                            else
                            {

                                // A mandatory update wins over an optional one, so at most one of
                                // these two popups appears.
                                if ("Y".Equals(res.isMandatory))
                                {
                                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                                    {
                                        this.showPopup(new Popup_NeedUpdate());
                                    }));
                                }
                                else if ("Y".Equals(res.isUpdate))
                                {
                                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                                    {
                                        ((PosMain)System.Windows.Application.Current.MainWindow).showCustomPopup(new Popup_CheckUpdate(this));
                                    }));
                                }

                                // Checked separately from the update flags, so a reopen popup can
                                // appear on top of an update popup.
                                if (res.needReopen == true)
                                {
                                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                                    {
                                        this.showPopup(new Popup_RequireReopen());
                                    }));
                                }

                                // Auto login needs the flag on, a non-empty stored password, and
                                // no pending update of either kind. Util.isRestarted blocks it as
                                // well. The stored string is passed as is, so login takes its
                                // String branch and does not encrypt it again.
                                if (this.IsAutoLogin && Util.PosInfo.LoginPW != "" && !"Y".Equals(res.isMandatory) && !"Y".Equals(res.isUpdate))
                                {
                                    if (!Util.isRestarted)
                                        login(Util.PosInfo.LoginPW);
                                }
                            }
                        }
                    }, "");
            }
            catch (Exception ex)
            {
                // Covers failures raised while reading settings or starting the request; the user
                // is told to check the network.
                Util.consoleLog(ex);
                App.fnExceptionSendSentry(ex);
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    MessageBox.Show(Message.ERROR_CONNECTNETWORK);
                }));
            }
        }
        #endregion

        #region Bindable Properties
        public string PasswordInVM
        {
            get
            {
                return _PasswordInVM;
            }
            set
            {
                _PasswordInVM = value;
                this.OnPropertyChanged("PasswordInVM");
            }
        }

        public string AffCaption
        {
            get
            {
                return _AffCaption;
            }
            set
            {
                _AffCaption = value;
                this.OnPropertyChanged("AffCaption");
            }
        }

        public string LeftBottomBtnCaption
        {
            get
            {
                return _LeftBottomBtnCaption;
            }
            set
            {
                _LeftBottomBtnCaption = value;
                this.OnPropertyChanged("LeftBottomBtnCaption");
            }
        }

        public string PasswordText
        {
            get
            {
                return _PasswordText;
            }
            set
            {
                _PasswordText = value;
                this.OnPropertyChanged("PasswordText");
            }
        }

        /// <summary>
        /// Always returns the current Message caption; the private setter does nothing.
        /// </summary>
        public string RightBottomBtnCaption
        {
            get
            {
                return Message.CAPTION_TARGETLOCALE;
            }
            private set { }
        }

        /// <summary>
        /// Read-only; reflects the flag loaded from config in the constructor.
        /// </summary>
        public bool IsRegistered
        {
            get
            {
                return Util.PosInfo.IsRegistered;
            }
        }

        public bool IsAutoLogin
        {
            get
            {
                return Util.PosInfo.IsAutoLogin;
            }
            // Saved at once as "Y" or "N", so the constructor reads the same choice on the next
            // start.
            set
            {
                Util.PosInfo.IsAutoLogin = value;
                ConfigUtil.SaveConfig(CONFIG_KEY.isAutoLogin, (value == true) ? "Y" : "N");
                OnPropertyChanged("IsAutoLogin");
            }
        }

        public bool IsCheckAll
        {
            get
            {
                return checkAll;
            }
            set
            {
                checkAll = value;
                this.OnPropertyChanged("IsCheckAll");
            }
        }

        public List<TermItem> TermsList
        {
            get
            {
                return _TermsList;
            }
            set
            {
                _TermsList = value;
                this.OnPropertyChanged("TermsList");
            }
        }
        #endregion
        #region Command, Action

        #region 로그인 클릭
        private ICommand loginCommand;

        public ICommand LoginCommand
        {
            get
            {
                // Created lazily on first access and reused after that; the same pattern is used
                // for every command below.
                return loginCommand ??
                    (loginCommand = new RelayCommand(login));
            }
        }
        #endregion
        #region 전체체크 클릭
        private ICommand _CheckAllCommand;

        public ICommand CheckAllCommand
        {
            get
            {
                return _CheckAllCommand ??
                    (_CheckAllCommand = new RelayCommand2(CheckAll));
            }
        }
        #endregion
        #region 로그인 버튼 클릭
        /// <summary>
        /// The parameter is either the LoginPage, whose IHavePassword supplies a SecureString, or a
        /// String holding the stored encrypted password. The choice is made by runtime type name.
        /// Any other type leaves password empty, and that empty value is still saved and sent.
        /// </summary>
        public void login(Object parameter)
        {
            string password = string.Empty;

            // An unregistered device sends no request; the popup's action goes to RegisterPage.
            if (!IsRegistered)
            {
                showPopup(new Popup_CommonTitle(Message.ERROR_NOTBEOPENED, new Action(SendRegister)));
            }
            else
            {

                if (parameter.GetType().Name == "LoginPage")
                {
                    IHavePassword passwordContainer = parameter as IHavePassword;
                    if (passwordContainer != null)
                    {
                        SecureString secure = passwordContainer.Password;
                        // If the page gives no container, PasswordInVM keeps its earlier value,
                        // and that value is encrypted below.
                        PasswordInVM = EncUtill.ConvertToUnsecureString(secure);
                    }
                    else
                    {
                        Util.consoleLog("passwordContainer IS NULL");
                    }

                    password = EncUtill.getRSAEncStringByChilkat(PasswordInVM);
                }
                else if (parameter.GetType().Name == "String")
                {
                    // 자동로그인
                    password = parameter.ToString();
                }


                // Saved before the request, whatever its result, so this exact encrypted value is
                // what auto login sends on the next start.
                ConfigUtil.SaveConfig(CONFIG_KEY.loginPW, password);

                Login_Req req = new Login_Req
                {
                    password = password,
                    fixedCode = fixedCode,
                    loginType = "L",
                    deviceOS = "3"
                };

                APICaller.SendCallAsync<Login_Res>(APIName.API_LOGIN, req, (res) =>
                    {
                        // Nothing happens on a failed result code; the user stays on the login
                        // page.
                        if (APICaller.isSuccess(res.resultCode))
                        {
                            if (Util.PosInfo != null)
                            {
                                // The key is replaced and saved only when the server returns a
                                // different, non-null key.
                                if (APICaller.APPKEYID != res.appKeyID && res.appKeyID != null)
                                {
                                    APICaller.APPKEYID = res.appKeyID;
                                    ConfigUtil.SaveConfig(CONFIG_KEY.appKeyID, res.appKeyID);
                                }

                                Util.PosInfo.FixedCode = fixedCode;
                                Util.PosInfo.MmbsType = res.mmbsType;
                                Util.PosInfo.TotalPosCnt = res.totalPosCnt;
                                Util.PosInfo.TotalAppPosCnt = res.totalAppPosCnt;
                                Util.PosInfo.SessionID = res.sessionID;
                                Util.PosInfo.EncKey = res.encKey;
                                Util.PosInfo.LatestVersion = res.latestAppVersion;

                                Util.PosInfo.affName = res.affName;
                                Util.PosInfo.affAddr = res.affAddr;
                                Util.PosInfo.Bizno = res.affNum;
                                Util.PosInfo.AffNo = res.affNo;
                                Util.PosInfo.affTelNo = res.affTelNo;
                                Util.PosInfo.affOwName = res.affOwName;
                                Util.PosInfo.affSeq = res.affSeq;
                                Util.PosInfo.isNotice = res.isNotice;
                                Util.PosInfo.noticeSeq = res.noticeSeq;
                                Util.PosInfo.popContent = res.popContent;
                                Util.PosInfo.qrString = res.qrString;
                                Util.PosInfo.payType = res.payType;
                                Util.PosInfo.IsSmartOrderMerchant = "Y" == res.isSmartOrderMerchant;
                                Util.PosInfo.IsOnSmartOrderMerchant = "Y" == res.isOnSmartOrderMerchant;

                                // Store details are copied only when the reply includes them;
                                // otherwise the Com* fields keep their earlier values.
                                if (res.sellebexInfo != null)
                                {
                                    Util.PosInfo.ComName = res.sellebexInfo.storeName;
                                    Util.PosInfo.ComBizNo = res.sellebexInfo.bizNum;
                                    Util.PosInfo.ComOwName = res.sellebexInfo.ownerName;
                                    Util.PosInfo.ComTelNo = res.sellebexInfo.telNo;
                                    Util.PosInfo.ComAddr = res.sellebexInfo.addr;
                                }

                                // "P" fills the point settings and "S" the stamp settings; other
                                // types fill neither. TryParse leaves 0 on bad input, so "abc"
                                // gives 0 while "2.5" gives a rate of 2.5.
                                if ("P".Equals(res.mmbsType))
                                {
                                    double pointSaveRate;
                                    double.TryParse(res.pointSaveRate, out pointSaveRate);
                                    Util.PosInfo.PointSaveRate = pointSaveRate;

                                    int minUsePoint;
                                    int.TryParse(res.minUsePoint, out minUsePoint);
                                    Util.PosInfo.MinUsePoint = minUsePoint;

                                    int pointExpDay;
                                    int.TryParse(res.pointExpDay, out pointExpDay);
                                    Util.PosInfo.PointExpDay = pointExpDay;
                                }
                                else if ("S".Equals(res.mmbsType))
                                {
                                    Util.PosInfo.StampSaveType = res.stampSaveType;
                                    Util.PosInfo.StampIssueType = res.couponIssueType;
                                     
                                    int stampSaveConValue;
                                    int.TryParse(res.stampSaveConValue, out stampSaveConValue);
                                    Util.PosInfo.StampSaveConValue = stampSaveConValue;

                                    int stampCompCnt;
                                    int.TryParse(res.stampCompCnt, out stampCompCnt);
                                    Util.PosInfo.StampCompCnt = stampCompCnt;
                                }
                            }
                            else
                            {
                                // When PosInfo is null an error popup is shown, yet navigation
                                // below still runs.
                                Popup_CommonTitle popup = new Popup_CommonTitle(Message.CAPTION_ERROR_COMMON);
                                popup.SetParent(_modalParent);
                                this.PopupContentView = popup;
                                this.PopupVisible = true;
                            }

                            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                            {
                                // Deferred so the terms flow can run it only after the agreements
                                // are sent.
                                Action moveMain = () =>
                                {
                                    App.Navigation.Navigate("MainTabPage");
                                    ((PosMain)System.Windows.Application.Current.MainWindow).Browser.menuOrderUrl = MenuOrderUtil.GetMenuOrderUiUrl();
                                };

                                // If agreements remain, CheckPolicyRemain opens the terms popup
                                // and moveMain waits until SendAgreedPolicies succeeds; otherwise
                                // navigation happens at once.
                                if (res.agreementRemains)
                                    CheckPolicyRemain(moveMain);
                                else
                                    moveMain();
                            }));
                        }
                    }, "");

            }
        }
        #endregion
        #region 언어변환 클릭
        private ICommand _ChangeLocaleCommand;

        public ICommand ChangeLocaleCommand
        {
            get
            {
                return _ChangeLocaleCommand ??
                    (_ChangeLocaleCommand = new RelayCommand2(ChangeLocale));
            }
        }

        private void ChangeLocale()
        {
            UiUtill.ChangeLocale();
        }
        #endregion
        #region 가입문의 클릭
        private ICommand _RegisterCommand;

        public ICommand RegisterCommand
        {
            get
            {
                return _RegisterCommand ??
                    (_RegisterCommand = new RelayCommand2(SendRegister));
            }
        }

        /// <summary>
        /// Goes to RegisterPage by name; also the action of the not-registered popup in login.
        /// </summary>
        private void SendRegister()
        {
            App.Navigation.Navigate("RegisterPage");
        }
        #endregion
        #region 비밀번호 찾기 클릭
        private ICommand _FindPasswordCommand;

        public ICommand FindPasswordCommand
        {
            get
            {
                return _FindPasswordCommand ??
                    (_FindPasswordCommand = new RelayCommand2(PasswordReset));
            }
        }

        /// <summary>
        /// Builds a RegisterPage with true and navigates to that instance, unlike SendRegister,
        /// which navigates by page name.
        /// </summary>
        private void PasswordReset()
        {
            App.Navigation.Navigate(new RegisterPage(true));
        }
        #endregion

        /// <summary>
        /// Closing the login page ends the whole program through the main window's KillProgram.
        /// </summary>
        internal override void Close()
        {
            ((PosMain)System.Windows.Application.Current.MainWindow).KillProgram("");
        }

        #region 약관 가져오기
        /// <summary>
        /// Asks the server for this merchant's policies. Each term's checkbox starts from its
        /// agreed flag and gets the detail and check-change callbacks. Then the terms popup opens,
        /// and its confirm action sends the agreements.
        /// </summary>
        private void CheckPolicyRemain(Action moveMain)
        {
            APICaller.SendCallAsync<PolicyList_Res>(APIName.API_GET_POLICYLIST
                , new PolicyList_req { merchantNo = Util.PosInfo.AffNo }
                , (res) =>
                {
                    if (res.isSuccess())
                    {
                        TermsList = res.policyList;

                        foreach (var term in TermsList)
                        {
                            term.IsChecked = term.agreed;
                            term.ShowMore = ShowPolicyDetail;
                            term.OnChecked = ObserveCheckAll;
                        }

                        // The list is set in the API callback, while the popup is built on the UI
                        // thread.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            _currentPopup = new Popup_RegisterTerms(this, () => SendAgreedPolicies(moveMain), null);

                            showPopup(_currentPopup);
                        });
                    }
                }, "");
        }
        #endregion

        /// <summary>
        /// Sends the seq of every checked term. For example, terms 1, 2 and 3 with only 1 and 3
        /// checked send [1, 3]. moveMain is called on the UI thread only when the server reports
        /// success.
        /// </summary>
        private void SendAgreedPolicies(Action moveMain)
        {
            var seqs = TermsList.Where(term => term.IsChecked).Select(term => term.seq).ToArray();

            APICaller.SendCallAsync<Common_Res>(APIName.API_REQ_POLICYAGREE
                , new PolicyAgree_Req
                {
                    fixedCode = Util.PosInfo.FixedCode,
                    merchantNo = Util.PosInfo.AffNo,
                    policies = seqs
                }
                , (res) =>
                {
                    if (res.isSuccess())
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            moveMain?.Invoke();
                        });
                    }
                }, "");
        }

        /// <summary>
        /// Builds the term's view URL from its seq, so seq 7 adds "/policyView?seq=7" to the term
        /// base URI. Confirming checks every term with that seq and returns to the terms popup.
        /// Cancel returns without changing anything.
        /// </summary>
        private void ShowPolicyDetail(Object seq)
        {
            int seqValue = Convert.ToInt32(seq);
            string termUri = APICaller.GetTermTargetUri() + "/policyView?seq=" + seqValue;
            Util.consoleLog(termUri);
            Popup_TermsDetail newPopup = new Popup_TermsDetail(termUri, () =>
            {
                if (TermsList != null)
                {
                    foreach (var term in TermsList)
                    {
                        if (seqValue == term.seq)
                            term.IsChecked = true;
                    }
                }

                showPopup(_currentPopup);
            });

            newPopup.cancelAction = () =>
            {
                showPopup(_currentPopup);
            };

            showPopup(newPopup);
        }

        /// <summary>
        /// Sets IsCheckAll to false at the first unchecked term and to true only when none are
        /// unchecked. An empty list therefore gives true.
        /// </summary>
        private void ObserveCheckAll()
        {
            if (TermsList == null) return;

            foreach (var item in TermsList)
            {
                if (item.IsChecked == false)
                {
                    this.IsCheckAll = false;
                    return;
                }
            }

            this.IsCheckAll = true;
        }

        /// <summary>
        /// Forces each term to the current checkAll value, turning all on or all off together.
        /// </summary>
        private void CheckAll()
        {
            if (TermsList == null) return;

            foreach (var item in TermsList)
            {
                item.ForceChecked(checkAll);
            }
        }

        #endregion
    }
}
