/*
 * Runs a multi-step POS registration wizard by swapping the bound RegisterView through one of
 * three view arrays: one for a fixed code the QR check reports as not opened, one for a code it
 * reports as opened, and one for the password-reset constructor. Commands bound from the views
 * call async APIs through APICaller, and each success callback stores response data in properties
 * and then calls SendNextView, so the step order is the array order plus a few explicit index
 * bumps. State collected early (TargetFixedCode, TargetMerchant, TermsList, TargetPosType, authId,
 * LegacyPassword) is read by the later requests in DoRegister and DoReOpen. The SMS step keeps a
 * five-minute countdown with a Stopwatch that a DispatcherTimer samples, and ReqSmsAuth refuses to
 * send once that Stopwatch has stopped. UI work started from callbacks is marshalled through
 * Application.Current.Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using EVTELIN.UIs.Comn;
using EVTELIN.Globalization;
using EVTELIN.UIs.Components.Popup;
using EVTELIN.Src.Comn;
using System.Security;
using System.Windows.Input;
using System.Windows.Controls;
using EVTELIN.UIs.Views;
using System.Windows;
using System.Windows.Threading;
using EVTELIN.UIs.Pages;
using EVTELIN.Src.Items;
using EVTELIN.Src.ApiObjects.Register.Res;
using EVTELIN.Src.ApiObjects.Register.Req;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.ApiObjects.Req;

namespace EVTELIN.UIs.ViewModel.Register
{
    public class RegisterPage_ViewModel : PageViewModelBase
    {
        /// <summary>
        /// Active step list that SendNextView and SendPreviousView index into; it is replaced by
        /// the constructors and by CheckFixedCode, and the current index is kept when the list is
        /// swapped.
        /// </summary>
        private UserControl[] viewList;

        /// <summary>
        /// Every instance of this view model builds its own views, so a new RegisterPage never
        /// gets a view that an earlier page still hosts.
        /// </summary>
        private readonly UserControl[] RegisterViewList = {
            new RegisterInfo_view(),
            new RegisterStep1_view(),
            new RegisterStep2_view(),
            new RegisterTerms_view(),
            new RegisterStep3_view(),
            new RegisterStep4_view(),
            new RegisterDone_view()
        };
        /// <summary>
        /// Used when the QR check reports the fixed code as opened: index 2 is RegisterAgain_view,
        /// 3 is RegisterAgainStep2_view and 4 is RegisterAgainDone_view.
        /// </summary>
        private readonly UserControl[] RegisterAgainViewList = {
            new RegisterInfo_view(),
            new RegisterStep1_view(),
            new RegisterAgain_view(),
            new RegisterAgainStep2_view(),
            new RegisterAgainDone_view()
        };
        /// <summary>
        /// Used by the password-reset constructor. Index 0 is an empty UserControl, so the first
        /// SendNextView, after SMS authentication in ReqSmsAuth, shows RegisterAgainStep2_view at
        /// index 1.
        /// </summary>
        private readonly UserControl[] PasswordResetViewList = {
            new UserControl(),
            new RegisterAgainStep2_view(),
            new RegisterAgainDone_view()
        };
        /// <summary>
        /// Set only by the second constructor; when true, IsRegisterMode is always false and Back
        /// always goes to the login page.
        /// </summary>
        private bool IsPaswordReset = false;


        private UserControl _RegisterView;
        private int _currentViewIndex = 0;
        /// <summary>
        /// The setter also raises IsRegisterMode because that getter is derived from this index.
        /// ReqPasswordAuth bumps the backing field directly, and the SendNextView call right after
        /// it raises the notification.
        /// </summary>
        private int currentViewIndex
        {
            get => _currentViewIndex;
            set
            {
                _currentViewIndex = value;
                this.OnPropertyChanged("IsRegisterMode");
            }
        }
        private bool checkAll = false;
        /// <summary>
        /// Two-way target for the "check all" box; CheckAll pushes this value to every term, and
        /// ObserveCheckAll recomputes it whenever a single term changes.
        /// </summary>
        public bool IsCheckAll
        {
            get => checkAll;
            set
            {
                checkAll = value;
                this.OnPropertyChanged("IsCheckAll");
            }
        }

        private ICommand _BackToPreviousCommand = null;
        private ICommand _CheckAllCommand = null;

        /// <summary>
        /// 등록화면 model
        /// </summary>
        private Merchant _TargetMerchant = null;
        /// <summary>
        /// POS Type
        /// </summary>
        private string TargetPosType = string.Empty;
        private ICommand _StartRegistrationCommand = null;
        private ICommand _BackToLoginCommand = null;
        private List<TermItem> _TermsList;
        private ICommand _RegisterToStep1Command = null;
        private ICommand _CancelRegisterCommand = null;
        private ICommand _SendStep2Command = null;
        private ICommand _SendStep3Command = null;
        private ICommand _CheckPolicyListCommand = null;
        private ICommand _RequestMerchantNoCommand = null;
        private List<MerchantItem> _MerchantList;
        private List<PayTypeItem> _PayTypeList;
        private ICommand _SendStep4Command = null;
        private string _PosName;
        private ICommand _SendDoneCommand = null;
        private ICommand _FindPasswordCommand = null;
        private string _AuthTimeCounter = null;
        private ICommand _SendAuthCommand = null;
        private ICommand _AuthenticationCommand = null;
        private ICommand _PasswordAuthCommand = null;
        private ICommand _SendReopenDoneCommand = null;

        /// <summary>
        /// Starts the flow at index 0 with RegisterViewList. The first view shown is a fresh
        /// RegisterInfo_view, not the instance held at index 0 of the array, so the first
        /// SendNextView replaces it with Step1.
        /// </summary>
        public RegisterPage_ViewModel(UIElement modalParent) : base(modalParent)
        {
            this.RegisterView = new RegisterInfo_view();
            // The IsRegisterMode setter ignores the value and only raises the change notification.
            IsRegisterMode = false;
            viewList = RegisterViewList;
        }

        /// <summary>
        /// Password-reset entry: the fixed code comes from the saved config, and viewList and
        /// TargetMerchant are assigned only inside the QR-check callback when the response succeeds
        /// and reports the code as opened. RegisterView is not set here.
        /// </summary>
        public RegisterPage_ViewModel(UIElement modalParent, bool isPaswordReset) : base(modalParent)
        {
            IsRegisterMode = false;
            IsPaswordReset = isPaswordReset;
            TargetFixedCode = EVTELIN.Src.Comn.ConfigUtil.LoadConfig(CONFIG_KEY.fixedCode);
            APICaller.SendCallAsync<QrCheck_Res>(APIName.API_QR_CHECK, new QrCheck_Req
            {
                fixedCode = TargetFixedCode,
            }, 
            delegate (QrCheck_Res res) 
            {
                if (res.isSuccess())
                {
                    if (res.opened)
                    {
                        viewList = PasswordResetViewList;
                        TargetMerchant = res.merchant;
                        // The owner-authentication popup is opened on the UI dispatcher;
                        // BackToLogin is passed in as its second argument.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
                        {
                            showPopup(new Popup_AuthOwner(null, BackToLogin));
                        }));
                    }
                }
            }, "");
        }

        /// <summary>
        /// Advances one step and always reassigns RegisterView, even when already on the last step.
        /// For example, in RegisterAgainViewList (length 5) at index 4 the index stays at 4 and the
        /// Done view is assigned again.
        /// </summary>
        void SendNextView()
        {
            // The bound is the active list's length, so on the last view of any list the index
            // stays there rather than passing its end.
            if(currentViewIndex + 1 < viewList.Length)
            {
                currentViewIndex += 1;
            }
            RegisterView = viewList[currentViewIndex];
        }

        /// <summary>
        /// In password-reset mode Back leaves the wizard entirely. Otherwise the index only
        /// decrements while the result stays above 0, so from index 2 it goes to 1, and from index
        /// 1 it stays at 1.
        /// </summary>
        void SendPreviousView()
        {
            if(IsPaswordReset)
            {
                BackToLogin();
                return;
            }

            if (currentViewIndex - 1 > 0)
            {
                currentViewIndex -= 1;
            }
            RegisterView = viewList[currentViewIndex];
        }
        /// <summary>
        /// With RegisterViewList, true for indexes 2, 3, 4 and 6 and false for 0, 1 and 5. For
        /// example, index 5 is RegisterStep4_view, so it is excluded.
        /// </summary>
        public bool IsRegisterMode
        {
            get
            {
                if (IsPaswordReset)
                {
                    return false; 
                }
                if (currentViewIndex > 1 && currentViewIndex != 5)
                    return true;
                else
                    return false;
            }
            set
            {
                this.OnPropertyChanged("IsRegisterMode");
            }
        }

        /// <summary>
        /// Closing asks for confirmation with a two-button popup, and only the confirm callback
        /// ends the program through PosMain.KillProgram.
        /// </summary>
        internal override void Close()
        {
            showPopup(new Popup_CommonDblBtn("", Message.MESSAGE_REGISTERNOTYET, () => ((PosMain)Application.Current.MainWindow).KillProgram("")));
        }

        #region Prop
        public UserControl RegisterView
        {
            get => _RegisterView;
            set
            {
                _RegisterView = value;
                this.OnPropertyChanged("RegisterView");
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Each command below is created lazily on first read and then cached, so a binding always
        /// gets the same instance.
        /// </summary>
        public ICommand BackToPreviousCommand
        {
            get
            {
                if(_BackToPreviousCommand == null)
                {
                    _BackToPreviousCommand = new RelayCommand2(SendPreviousView);
                }
                return _BackToPreviousCommand;
            }
        }

        public ICommand CheckAllCommand
        {
            get
            {
                if(_CheckAllCommand == null)
                {
                    _CheckAllCommand = new RelayCommand2(CheckAll);
                }
                return _CheckAllCommand;
            }
        }
        /// <summary>
        /// Sets every term to the current checkAll value rather than toggling it; nothing happens
        /// before TermsList is loaded.
        /// </summary>
        private void CheckAll()
        {
            if (TermsList == null) return;
            foreach(var item in TermsList)
            {
                item.ForceChecked(checkAll);
            }
        }

        public Merchant TargetMerchant
        {
            get => _TargetMerchant;
            set
            {
                _TargetMerchant = value;
                this.OnPropertyChanged("TargetMerchant");
            }
        }
        public ICommand StartRegistrationCommand
        {
            get
            {
                if(_StartRegistrationCommand == null)
                {
                    _StartRegistrationCommand = new RelayCommand2(SendNextView);
                }
                return _StartRegistrationCommand;
            }
        }
        public ICommand BackToLoginCommand
        {
            get
            {
                if(_BackToLoginCommand == null)
                {
                    _BackToLoginCommand = new RelayCommand2(BackToLogin);
                }
                return _BackToLoginCommand;
            }
        }
        private void BackToLogin()
        {
            App.Navigation.Navigate<LoginPage>();
        }
        /// <summary>
        /// Filled by CheckPolicyList and then read by SendToStep1, ObserveCheckAll, the detail
        /// popups and DoRegister; it stays null when no agreement remains.
        /// </summary>
        public List<TermItem> TermsList
        {
            get => _TermsList;
            set
            {
                _TermsList = value;
                OnPropertyChanged("TermsList");
            }
        }
        public ICommand RegisterToStep1Command
        {
            get
            {
                if (_RegisterToStep1Command == null)
                {
                    _RegisterToStep1Command = new RelayCommand2(SendToStep1);
                }
                return _RegisterToStep1Command;
            }
        }
        /// <summary>
        /// Blocks on the first essential term that is unchecked and shows a popup with that term's
        /// title; only when every essential term is checked does the wizard advance, so from index
        /// 3 it moves to Step3 at index 4.
        /// </summary>
        void SendToStep1()
        {
            if (TermsList == null) return;
            foreach (TermItem term in TermsList)
            {
                if(term.IsEssential && term.IsChecked == false)
                {
                    showPopup(new Popup_CommonTitle(string.Format(Message.MESSAGE_CHECKAGREE, term.title)));
                    return;
                }
            }

            SendNextView();
        }

        public ICommand CancelRegisterCommand
        {
            get
            {
                if(_CancelRegisterCommand == null)
                {
                    _CancelRegisterCommand = new RelayCommand2(CancelRegister);
                }
                return _CancelRegisterCommand;
            }
        }
        /// <summary>
        /// Leaving goes through a confirm popup; only its confirm callback navigates to the login
        /// page.
        /// </summary>
        private void CancelRegister()
        {
            showPopup(new Popup_CommonDblBtn("", Message.MESSAGE_CANCELREGISTER, ()=> BackToLogin()));
        }

        /// <summary>
        /// Installed as each term's OnChecked callback. IsCheckAll is true only when no term is
        /// unchecked, so an empty list yields true.
        /// </summary>
        void ObserveCheckAll()
        {
            if (TermsList == null) return;
            foreach (var item in TermsList)
            {
                if (item.IsChecked == false)
                {
                    IsCheckAll = false;
                    return;
                }
            }
            IsCheckAll = true;
        }

        /// <summary>
        /// Builds the policy view URI from the argument as a string and, when the detail popup
        /// reports back, checks every term whose type equals that string.
        /// </summary>
        void ShowTermsDetail(object type)
        {
            var current = type as string;
            var uri = APICaller.GetTermTargetUri() + "/policyView?seq=" + current;
            EVTELIN.Src.Util.consoleLog(uri);
            showPopup(new Popup_TermsDetail(uri, () => {
                if (TermsList == null) return;
                foreach (var term in TermsList)
                {
                    if (current == term.type)
                    {
                        term.IsChecked = true;
                    }
                }
            }));
        }
        /// <summary>
        /// Like ShowTermsDetail, but it matches terms by the integer seq and appends a fragment to
        /// the URI. It is installed as ShowMore on every term loaded by CheckPolicyList.
        /// </summary>
        void ShowPolicyDetail(object seq)
        {
            var current = Convert.ToInt32(seq);
            var uri = APICaller.GetTermTargetUri() + "/policyView?seq=" + current + "#toolbar=0";
            EVTELIN.Src.Util.consoleLog(uri);
            showPopup(new Popup_TermsDetail(uri, () => {
                if (TermsList == null) return;
                foreach (var term in TermsList)
                {
                    if (current == term.seq)
                        term.IsChecked = true;
                }
            }));
        }
        /// <summary>
        /// 핀코드
        /// </summary>
        private string _TargetFixedCode = string.Empty;
        /// <summary>
        /// The getter trims on every read while the setter stores the raw value, so all requests
        /// and saved config use the trimmed code, for example "  AB1 " is read back as "AB1".
        /// </summary>
        public string TargetFixedCode
        {
            get => _TargetFixedCode.Trim();
            set
            {
                _TargetFixedCode = value;
                OnPropertyChanged("TargetFixedCode");
            }
        }

        public ICommand SendStep2Command
        {
            get
            {
                if(_SendStep2Command == null)
                {
                    _SendStep2Command = new RelayCommand2(CheckFixedCode);
                }
                return _SendStep2Command;
            }
        }
        /// <summary>
        /// Validates the fixed code against the server and picks the step list from the answer: an
        /// opened code switches to RegisterAgainViewList and records the merchant and legacy flag,
        /// and any other successful answer uses RegisterViewList. Both then advance from index 1 to
        /// 2. A failed response leaves the wizard where it is.
        /// </summary>
        void CheckFixedCode()
        {
            APICaller.SendCallAsync<QrCheck_Res>(APIName.API_QR_CHECK, new QrCheck_Req
            {
                fixedCode = TargetFixedCode,
            },
            delegate (QrCheck_Res res)
            {
                if (res.isSuccess())
                {
                    if (res.opened)
                    {
                        viewList = RegisterAgainViewList;
                        TargetMerchant = res.merchant;
                        ReOpenFromLegacy = res.legacyPcpos;
                    }
                    else
                    {
                        viewList = RegisterViewList;
                    }
                    SendNextView();
                }
            }, "");
        }
        #region MERCHANT NO CHECK
        /// <summary>
        /// Raw merchant number as typed, which may contain hyphens; TargetMerchantNo holds the
        /// cleaned value that is sent.
        /// </summary>
        private string _TargetMerchantNoText = string.Empty;
        public string TargetMerchantNoText
        {
            get => _TargetMerchantNoText;
            set
            {
                _TargetMerchantNoText = value;
                OnPropertyChanged("TargetMerchantNoText");
            }
        }
        private string _TargetMerchantNo = string.Empty;
        public string TargetMerchantNo
        {
            get => _TargetMerchantNo;
            set
            {
                _TargetMerchantNo = value;
                OnPropertyChanged("TargetMerchantNo");
            }
        }
        private string _MerchantCount = string.Empty;
        public string MerchantCount
        {
            get => _MerchantCount;
            set
            {
                _MerchantCount = value;
                OnPropertyChanged("MerchantCount");
            }
        }

        public ICommand SendStep3Command
        {
            get
            {
                if(_SendStep3Command == null)
                {
                    _SendStep3Command = new RelayCommand2(CheckMerchantNo);
                }
                return _SendStep3Command;
            }
        }
        /// <summary>
        /// Requires exactly 10 characters after removing hyphens and trimming. For example
        /// "123-45-67890" becomes "1234567890" and passes. On success it loads the merchant and its
        /// pay types, then opens a confirm popup whose callback is CheckPolicyList.
        /// </summary>
        void CheckMerchantNo()
        {
            if (TargetMerchantNoText.Replace("-",string.Empty).Trim().Length != 10)
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
                {
                    ((PosMain)Application.Current.MainWindow).showErrorPopup("가맹점번호를 다시 확인 해 주세요", "");
                }));
                return;
            }
            
            TargetMerchantNo = TargetMerchantNoText.Replace("-", string.Empty).Trim();
            APICaller.SendCallAsync<Merchant>(APIName.API_QR_OPENMERCHANT, new OpenMerchant_Req
            {
                merchantNo = TargetMerchantNo,
            },
            delegate (Merchant res)
            {
                if (res.isSuccess())
                { 
                    TargetMerchant = res;
                    PayTypeList = res.availablePosTypes;
                    // Indexes the first pay type directly, so the response is expected to contain
                    // at least one entry.
                    PayTypeList[0].IsSelected = true; // always select the first one.
                                                      // Set up info popup
                    foreach (var item in PayTypeList)
                    {
                        item.ShowInfo = delegate (object obj)
                        {
                            showPopup(new Popup_PayTypeInfo((string)obj));
                        };
                    }
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
                    {
                        showPopup(new Popup_ConfirmMerchantInfo(CheckPolicyList, this));
                    }));
                }
            }, "");
        }

        public ICommand CheckPolicyListCommand
        {
            get
            {
                if (_CheckPolicyListCommand == null)
                {
                    _CheckPolicyListCommand = new RelayCommand2(CheckPolicyList);
                }
                return _CheckPolicyListCommand;
            }
        }

        /// <summary>
        /// Reads TargetMerchant, so it needs the merchant set by CheckMerchantNo or the QR check
        /// first. Example from index 2: when agreements remain and the list loads, SendNextView
        /// goes to 3 (terms). When no agreement remains or the list request fails, the extra
        /// increment makes it 3 and SendNextView lands on 4, skipping the terms view.
        /// </summary>
        void CheckPolicyList()
        {
            if (TargetMerchant.agreementRemains)
            {
                APICaller.SendCallAsync<PolicyList_Res>(APIName.API_GET_POLICYLIST, new PolicyList_req
                {
                    merchantNo = TargetMerchant.no,
                },
                delegate (PolicyList_Res termRes)
                {
                    if (termRes.isSuccess())
                    {
                        TermsList = termRes.policyList;
                        foreach (var term in TermsList)
                        {
                            // Terms the merchant already agreed to start checked, and each term
                            // gets the detail and check-all callbacks.
                            term.IsChecked = term.agreed;
                            term.ShowMore = ShowPolicyDetail;
                            term.OnChecked = ObserveCheckAll;
                        }
                       
                    }
                    else
                        currentViewIndex += 1;
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
                    {
                        SendNextView();
                    }));
                }, "");
            }
            else
            {
                currentViewIndex += 1;
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
                {
                    SendNextView();
                }));
            }
        }

        #endregion

        #region Merchant status res

        public ICommand RequestMerchantNoCommand
        {
            get
            {
                if (_RequestMerchantNoCommand == null)
                {
                    _RequestMerchantNoCommand = new RelayCommand2(RequestMerchantNo);
                }
                return _RequestMerchantNoCommand;
            }
        }
        
        void RequestMerchantNo()
        {
            showPopup(new Popup_RequestMms(ShowMerchantData));
        }

        /// <summary>
        /// Strips hyphens from the typed business and phone numbers before sending; only the phone
        /// number goes through the RSA helper. The merchant picker popup opens only when at least
        /// one merchant comes back.
        /// </summary>
        void ShowMerchantData()
        {
            Bizno = BiznoText.Replace("-", "").Trim();
            Telno = TelnoText.Replace("-", "").Trim();
            APICaller.SendCallAsync<MerchantForget_Res>(APIName.API_QR_MERCHANTFORGET, new MerchantForget_Req
            {
                businessNumber = Bizno,
                telNo = EncUtill.getRSAEncStringByChilkat(Telno),
            },
            delegate (MerchantForget_Res res)
            {
                if (res.isSuccess())
                {
                    MerchantList = res.merchants;
                    MerchantCount = MerchantList.Count.ToString() ?? "";
                    if (MerchantList.Count > 0)
                    {
                        // 리스트의 첫번째 가맹점을 선택한 것으로 미리 체크해줌
                        MerchantList[0].IsSelected = true;
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
                        {
                            showPopup(new Popup_SelectMerchant(SendMms));
                        }));
                    }
                }
            }, "");
        }

        /// <summary>
        /// Sends the id of the first selected merchant; if none is selected, -1 is sent.
        /// </summary>
        void SendMms()
        {
            var id = -1L;
            foreach (MerchantItem item in MerchantList)
            {
                if (item.IsSelected)
                {
                    id = item.id;
                    break;
                }
            }

            APICaller.SendCallAsync<Common_Res>(APIName.API_QR_MERCHANTSMS, new MerchantSms_Req
            {
                merchantId = id,
            },
            delegate (Common_Res res)
            {
                if (res.isSuccess())
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
                    {
                        showPopup(new Popup_CommonTitle(Message.MESSAGE_SENDMERCHANTMMS));
                    }));

                }
            }, "");
        }
        private string _BiznoText = string.Empty;
        public string BiznoText
        {
            get => _BiznoText;
            set
            {
                _BiznoText = value;
                OnPropertyChanged("BiznoText");
            }
        }
        private string _Bizno = string.Empty;
        public string Bizno
        {
            get => _Bizno;
            set
            {
                _Bizno = value;
                OnPropertyChanged("Bizno");
            }
        }

        private string _TelnoText = string.Empty;
        public string TelnoText
        {
            get => _TelnoText;
            set
            {
                _TelnoText = value;
                OnPropertyChanged("TelnoText");
            }
        }
        private string _Telno = string.Empty;
        public string Telno
        {
            get => _Telno;
            set
            {
                _Telno = value;
                OnPropertyChanged("Telno");
            }
        }
        public List<MerchantItem> MerchantList
        {
            get => _MerchantList;
            set
            {
                _MerchantList = value;
                OnPropertyChanged("MerchantList");
            }
        }
        #endregion
        #region PAYTYPE
        public List<PayTypeItem> PayTypeList
        {
            get => _PayTypeList;
            set
            {
                _PayTypeList = value;
                OnPropertyChanged("PayTypeList");
            }
        }

        public ICommand SendStep4Command
        {
            get
            {
                if(_SendStep4Command == null)
                {
                    _SendStep4Command = new RelayCommand2(ShowPaytypeConfirmPopup);
                }
                return _SendStep4Command;
            }
        }
        /// <summary>
        /// Confirms the first selected pay type with a popup; only the confirm callback stores its
        /// code in TargetPosType and advances. If nothing is selected, nothing happens.
        /// </summary>
        void ShowPaytypeConfirmPopup()
        {
            foreach (var item in PayTypeList)
            {
                if (item.IsSelected)
                {
                    showPopup(new Popup_CommonDblBtn(Message.CAPTION_PAYTYPE, item.name, item.description, () =>
                    {
                        TargetPosType = item.code;
                        SendNextView();
                    }));            
                    break;
                }
            }
        }
        #endregion
        public string PosName
        {
            get => _PosName;
            set
            {
                _PosName = value;
                OnPropertyChanged("PosName");
            }
        }
        public ICommand SendDoneCommand
        {
            get
            {
                if(_SendDoneCommand == null)
                {
                    _SendDoneCommand = new RelayCommand(DoRegister);
                }
                return _SendDoneCommand;
            }
        }
        /// <summary>
        /// Completes a first registration. The parameter must implement IHavePassword2; each
        /// SecureString is turned into a plain string and RSA-encrypted before sending. Policies
        /// are the seqs of the checked terms, or an empty array when no terms were loaded.
        /// </summary>
        void DoRegister(object parameter)
        {
            var p = parameter as IHavePassword2;
            string pw = string.Empty;
            string pw2 = string.Empty;
            int[] policySeqs = new int[0];
            if (p != null)
            {
                pw = EncUtill.getRSAEncStringByChilkat(EncUtill.ConvertToUnsecureString(p.Password));
                pw2 = EncUtill.getRSAEncStringByChilkat(EncUtill.ConvertToUnsecureString(p.Password2));
            }
            else
            {
                MessageBox.Show("Error");
                return;
            }
                
           
            
            if(TermsList != null)
                policySeqs = TermsList.Where(term => term.IsChecked).Select(term => term.seq).ToArray();

            APICaller.SendCallAsync<Common_Res>(APIName.API_QR_OPEN, new QrOpen_Req
            {
                fixedCode = TargetFixedCode,
                merchantNo = TargetMerchant.no,
                password = pw,
                passwordConfirm = pw2,
                posName = PosName,
                posType = TargetPosType,
                policies = policySeqs,
            },
            delegate (Common_Res res)
            {
                // Only after the server accepts does it persist the fixed code and the registered
                // flag and update PosInfo, then advance to the Done view.
                if (res.isSuccess())
                {
                    ConfigUtil.SaveConfig(CONFIG_KEY.fixedCode, TargetFixedCode);
                    ConfigUtil.SaveConfig(CONFIG_KEY.isRegistered, "Y");
                    EVTELIN.Src.Util.PosInfo.FixedCode = TargetFixedCode;
                    EVTELIN.Src.Util.PosInfo.IsRegistered = true;
                    SendNextView();
                }
            }, "");
        }
        #endregion

        #region FindPassword
        public ICommand FindPasswordCommand
        {
            get
            {
                if (_FindPasswordCommand == null)
                {
                    _FindPasswordCommand = new RelayCommand2(FindPassword);
                }
                return _FindPasswordCommand;
            }
        }

        /// <summary>
        /// Clears any earlier code so that a new SMS attempt starts with an empty input.
        /// </summary>
        void FindPassword()
        {
            EnteredAuthValue = string.Empty;
            showPopup(new Popup_AuthOwner());
        }
        private string _EnteredAuthValue = string.Empty;
        public string EnteredAuthValue
        {
            get => _EnteredAuthValue.Trim();
            set
            {
                _EnteredAuthValue = value;
                OnPropertyChanged("EnteredAuthValue");
            }
        }

        public string AuthTimeCounter
        {
            get => _AuthTimeCounter;
            set
            {
                _AuthTimeCounter = value;
                OnPropertyChanged("AuthTimeCounter");
            }
        }

        public ICommand SendAuthCommand
        {
            get
            {
                if(_SendAuthCommand == null)
                {
                    _SendAuthCommand = new RelayCommand2(SendReqAuth);
                }
                return _SendAuthCommand;
            }
        }
        /// <summary>
        /// Requests an SMS code for TargetMerchant and keeps the returned transaction id in authId
        /// for ReqSmsAuth and DoReOpen. The old timer is stopped before a new one starts, so
        /// repeated sends do not leave two timers ticking.
        /// </summary>
        void SendReqAuth()
        {
            APICaller.SendCallAsync<PasswordSmsSend_Res>(APIName.API_PASSWORD_SEND, new PasswordSmsSend_Req
            {
                merchantNo = TargetMerchant.no,
            },
            delegate (PasswordSmsSend_Res res)
            {
                if (res.isSuccess())
                {
                    authId = res.authTxId;
                    AuthTimeCounter = "5:00";
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
                    {
                        timer.Stop();
                        AuthTimerStart();
                    }));                    
                }
            }, "");
        }
        private string authId = string.Empty;
        private Stopwatch stopWatch = new Stopwatch();
        /// <summary>
        /// Initialized here so the first timer.Stop() in SendReqAuth has an instance to act on;
        /// AuthTimerStart replaces it each time.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer();
        TimeSpan TimerCount = TimeSpan.FromMinutes(5);
        /// <summary>
        /// Builds a new 100 ms DispatcherTimer and restarts the Stopwatch; the displayed time is
        /// always derived from the Stopwatch, not from counting ticks.
        /// </summary>
        void AuthTimerStart()
        {
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(100);
            timer.Tick += Auth_Tick;
            timer.IsEnabled = true;
            stopWatch.Restart();
            timer.Start();
        }
        /// <summary>
        /// Shows five minutes minus the elapsed time as m:ss. For example, an elapsed 1:05.3 leaves
        /// 3:54.7, shown as "3:54". At zero or below it shows "0:00", stops both clocks and shows
        /// the expiry message.
        /// </summary>
        private void Auth_Tick(object source, EventArgs e)
        {
            if (stopWatch.IsRunning)
            {
                var diff = TimerCount.Subtract(stopWatch.Elapsed);
                AuthTimeCounter = string.Format("{0:0}:{1:00}", diff.Minutes, diff.Seconds);


                if (diff.CompareTo(TimeSpan.Zero) <= 0)
                {
                    AuthTimeCounter = string.Format("{0:0}:{1:00}", TimeSpan.Zero.Minutes, TimeSpan.Zero.Seconds);
                    stopWatch.Stop();
                    timer.Stop();
                    if (!stopWatch.IsRunning)
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
                        {
                            ((PosMain)Application.Current.MainWindow).showMsgPopup(Message.MESSAGE_5MINUTE_OVER);
                        }));
                    }
                }
            }
        }



        public ICommand AuthenticationCommand
        {
            get
            {
                if(_AuthenticationCommand == null)
                {
                    _AuthenticationCommand = new RelayCommand2(ReqSmsAuth);
                }
                return _AuthenticationCommand;
            }
        }
        /// <summary>
        /// A stopped Stopwatch (expired, never started or already authenticated) blocks the request
        /// with the expiry message.
        /// </summary>
        void ReqSmsAuth()
        {
            if (!stopWatch.IsRunning)
            {
                ((PosMain)Application.Current.MainWindow).showMsgPopup(Message.MESSAGE_5MINUTE_OVER);
                return;
            }
            APICaller.SendCallAsync<Common_Res>(APIName.API_SMS_PASSWORDAUTH, new PasswordSmsAuth_Req
            {
                authTxId = authId,
                authValue = EnteredAuthValue,
            },
            delegate (Common_Res res)
            {
                // On success the countdown stops, which also makes a later ReqSmsAuth show the
                // expiry message. The popup then closes and the wizard advances, which in
                // password-reset mode goes from index 0 to RegisterAgainStep2_view.
                if (res.isSuccess())
                {
                    // 인증이 끝났으므로 5분 카운트다운을 멈춘다
                    stopWatch.Stop();
                    timer.Stop();
                    // closepopup
                    closePopup();
                    SendNextView();
                }
            }, "");
        }


        public ICommand PasswordAuthCommand
        {
            get
            {
                if(_PasswordAuthCommand == null)
                {
                    _PasswordAuthCommand = new RelayCommand(ReqPasswordAuth);
                }
                return _PasswordAuthCommand;
            }
        }

        /// <summary>
        /// Checks the current password on an opened code. If the parameter is not an IHavePassword,
        /// an empty string is sent. The legacy path logs in and moves to the password step; the
        /// other path reopens directly and jumps past that step.
        /// </summary>
        void ReqPasswordAuth(object parameter)
        {
            var p = parameter as IHavePassword;
            string password = string.Empty;
            if (p != null)
            {
                password = EncUtill.getRSAEncStringByChilkat(EncUtill.ConvertToUnsecureString(p.Password));
            }
            if(ReOpenFromLegacy)
            {
                APICaller.SendCallAsync<Common_Res>(APIName.API_LOGIN, new Login_Req
                {
                    fixedCode = TargetFixedCode,
                    loginType = "A",
                    password = password,
                    deviceOS = "3"
                },
                delegate (Common_Res res)
                {
                    if (res.isSuccess())
                    {
                        // Clears the SMS values and keeps the encrypted password, which DoReOpen
                        // sends as pcposLegacyPassword.
                        authId = string.Empty;
                        EnteredAuthValue = string.Empty;
                        LegacyPassword = password;
                        SendNextView();
                    }
                }, "");
            }
            else
            {
                APICaller.SendCallAsync<Common_Res>(APIName.API_QR_REOPEN, new QrReopen_Req
                {
                    fixedCode = TargetFixedCode,
                    merchantNo = TargetMerchant.no,
                    password = password
                },
                delegate (Common_Res res)
                {
                    if (res.isSuccess())
                    {
                        ConfigUtil.SaveConfig(CONFIG_KEY.fixedCode, TargetFixedCode);
                        ConfigUtil.SaveConfig(CONFIG_KEY.isRegistered, "Y");
                        // With RegisterAgainViewList at index 2, this makes 3 and SendNextView
                        // shows RegisterAgainDone_view at 4.
                        _currentViewIndex++; // skip Popup_EditPasswordOwner
                        SendNextView();
                    }
                }, "");
            }
        }
        /// <summary>
        /// Set only by CheckFixedCode from the QR response; it selects the branch in
        /// ReqPasswordAuth.
        /// </summary>
        private bool ReOpenFromLegacy = false;
        private string LegacyPassword = string.Empty;
 #endregion

        public ICommand SendReopenDoneCommand
        {
            get
            {
                if(_SendReopenDoneCommand == null)
                {
                    _SendReopenDoneCommand = new RelayCommand(DoReOpen);
                }
                return _SendReopenDoneCommand;
            }
        }
        /// <summary>
        /// Sets the new password for an opened code. It carries the legacy password and the SMS
        /// transaction id and code when earlier steps set them, and empty strings otherwise. On
        /// success it saves the config and advances to the Done view.
        /// </summary>
        void DoReOpen(object parameter)
        {
            var p = parameter as IHavePassword2;
            string pw = string.Empty;
            string pw2 = string.Empty;
            if (p != null)
            {
                pw = EncUtill.getRSAEncStringByChilkat(EncUtill.ConvertToUnsecureString(p.Password));
                pw2 = EncUtill.getRSAEncStringByChilkat(EncUtill.ConvertToUnsecureString(p.Password2));
            }
            else
            {
                MessageBox.Show("Error");
                return;
            }
            APICaller.SendCallAsync<Common_Res>(APIName.API_QR_REOPEN, new QrReopen_Req
            {
                fixedCode = TargetFixedCode,
                merchantNo = TargetMerchant.no,
                password = pw,
                passwordConfirm = pw2,
                pcposLegacyPassword = LegacyPassword,
                authTxId = authId,
                authValue = EnteredAuthValue,
            },
            delegate (Common_Res res)
            {
                if (res.isSuccess())
                {
                    ConfigUtil.SaveConfig(CONFIG_KEY.fixedCode, TargetFixedCode);
                    ConfigUtil.SaveConfig(CONFIG_KEY.isRegistered, "Y");
                    SendNextView();
                }
            }, "");
        }
    }
}
