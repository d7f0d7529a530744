/*
 * Backs the main tab's bindings: membership captions, a phone-number search, an info label and a
 * selected index. The constructor reads PosInfo once to choose whether membership is shown and to
 * fill the caption lines. It also keeps the caller's popup opener and hooks the shared tab-refresh
 * delegate. The search command checks the input, then calls the customer API asynchronously.
 * Depending on how many customers come back, it shows a selection popup, goes straight to
 * BillingPage or reports no result. When the main tab refreshes, SelectedIndex returns to 0.
 */
using EVTELIN.Globalization;
using EVTELIN.Src.ApiObjects.Req;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Comn;
using EVTELIN.Src.DllApiObject;
using EVTELIN.Src.Items;
using EVTELIN.Src;
using static EVTELIN.Src.Util;
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.Components.Popup;
using EVTELIN.UIs.Pages;
using System;
using System.Windows;
using System.Windows.Input;

namespace EVTELIN.UIs.ViewModel
{
    public class Main_ViewVIewModel : ViewModelBase
    {
        private UIElement _modalParent;

        /// <summary>
        /// Holds the popup opener passed to the constructor; every popup this view model shows goes
        /// through this delegate.
        /// </summary>
        PopupOpenHandler PopupOpen;

        private bool _useMembership;
        private bool _infoLabelVisible;
        private string _telNo;
        private string _resultText;

        private string _mmbsTypeText;
        private string _mmbsFstLine;
        private string _mbsInfoSndLine;
        private string _mbsInfoTrdLine;

        private String _TelInputVal;
        private int _SelectedIndex;

        /// <summary>
        /// tbrh is passed by ref, so the subscription below changes the caller's own delegate
        /// variable, and refreshTab then runs whenever the caller raises it.
        /// </summary>
        public Main_ViewVIewModel(UIElement modalParent, ref TabRefreshHandler tbrh, PopupOpenHandler popupOpen)
        {
            // Only the exact value "N" turns membership off; any other value, including null,
            // leaves it on.
            UseMembership = !"N".Equals(PosInfo.MmbsType);
            InfoLabelVisible = false;

            // Fills the four caption properties through their setters, so the bindings get change
            // notifications.
            setMmbsText();

            _modalParent = modalParent;

            PopupOpen += popupOpen;


            // The handler is shared with other tabs; refreshTab filters on the index it receives.
            tbrh += refreshTab;

        }

        public bool UseMembership
        {
            get { return _useMembership; }
            set
            {
                _useMembership = value;
                OnPropertyChanged("UseMembership");
            }
        }

        public bool InfoLabelVisible
        {
            get { return _infoLabelVisible; }
            set
            {
                _infoLabelVisible = value;
                OnPropertyChanged("InfoLabelVisible");
            }
        }

        public string TelNo
        {
            get { return _telNo; }
            set
            {
                _telNo = value;
                OnPropertyChanged("TelNo");
            }
        }

        public string ResultText
        {
            get { return _resultText; }
            set
            {
                _resultText = value;
                OnPropertyChanged("ResultText");
            }
        }

        public string MmbsTypeText
        {
            get { return _mmbsTypeText; }
            set
            {
                _mmbsTypeText = value;
                OnPropertyChanged("MmbsTypeText");
            }
        }

        public string MmbsFstLine
        {
            get { return _mmbsFstLine; }
            set
            {
                _mmbsFstLine = value;
                OnPropertyChanged("MmbsFstLine");
            }
        }

        public string MmbsSndLine
        {
            get { return _mbsInfoSndLine; }
            set
            {
                _mbsInfoSndLine = value;
                OnPropertyChanged("MmbsSndLine");
            }
        }

        /// <summary>
        /// Computed from PosInfo.payType on every read and true only for "01" or "08".
        /// </summary>
        public Boolean PreviewPriceVisible
        {
            get
            {
                if ("01".Equals(PosInfo.payType) || "08".Equals(PosInfo.payType))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // The assigned value is ignored; setting the property only raises a change
            // notification, so bindings re-read the getter.
            set
            {
                OnPropertyChanged("PreviewPriceVisible");
            }
        }

        public string MmbsTrdLine
        {
            get { return _mbsInfoTrdLine; }
            set
            {
                _mbsInfoTrdLine = value;
                OnPropertyChanged("MmbsTrdLine");
            }
        }

        public string TelInputVal
        {
            get
            {
                return _TelInputVal;
            }
            set
            {
                _TelInputVal = value;
                OnPropertyChanged("TelInputVal");
            }
        }

        public int SelectedIndex
        {
            get
            {
                return _SelectedIndex;
            }
            set
            {
                _SelectedIndex = value;
                OnPropertyChanged("SelectedIndex");
            }
        }

        //전화번호 검색
        #region
        private RelayCommand2 searchUserCommand;
        public ICommand SearchUserCommand
        {
            // The command is created on first access and cached, so repeated bindings share one
            // instance.
            get { return searchUserCommand ?? (searchUserCommand = new RelayCommand2(search)); }
        }

        public void search()
        {
            PayOrder_Req req = new PayOrder_Req();

            // Only the length is checked, not whether the characters are digits: "123" or "12345"
            // opens the format popup with "4" filled into the message. This branch runs on the
            // command's thread without the dispatcher hop used in the callback.
            if( TelInputVal == null || TelInputVal.Length != 4  )
            {
                PopupOpen.Invoke(new Popup_CommonTitle(string.Format(Message.MESSAGE_NUMBERFORMATUNMATCHED, "4")));
            }
            else
            {
                GetCust_Req refreshReqData = new GetCust_Req();
                // Only the four-character input is sent, as custTelNoBack.
                refreshReqData.custTelNoBack = TelInputVal;

                // UI work inside the callback goes through App.Current.Dispatcher.Invoke. If the
                // result code is not a success, nothing is shown at all.
                APICaller.SendCallAsync<GetCust_Res>(APIName.API_GET_CUST, refreshReqData, res =>
                    {
                        if (APICaller.isSuccess(res.resultCode))
                        {
                            int cntResult;

                            // The count comes from the custListCnt string, not from
                            // custList.Count; a value that does not parse, such as null or "abc",
                            // is reported as no result.
                            if (Int32.TryParse(res.custListCnt, out cntResult))
                            {
                                if (cntResult > 1)
                                {
                                    //이름 및 전화번호 가공처리

                                    for(int i = 0 ; i < res.custList.Count; i++)
                                    {
                                        // Entries are rewritten in place before the popup receives
                                        // the list. Name and number are AES-decrypted, and the
                                        // number is then formatted for display. This loop runs
                                        // before the dispatcher call.
                                        SearchCustomerItem cust = res.custList[i];
                                        String new_custName = EncUtill.getAESDecString(cust.custName)  ;
                                        String new_custTelNo = EncUtill.getAESDecString(cust.custTelNo)  ;
                                        res.custList[i].custName = new_custName;
                                        res.custList[i].custTelNo = Util.GetTelNoFormattedString(new_custTelNo);
                                    }


                                    App.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                                    {
                                        // The popup receives goToPayPage as its callback, so
                                        // choosing a customer leads to BillingPage.
                                        PopupOpen.Invoke(new Popup_TelSearchResult(goToPayPage, res.custList));
                                    }));

                                }
                                else if (cntResult == 1)
                                {
                                    App.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                                    {
                                        // With exactly one match the page opens directly with
                                        // res.custSeq; custList is not decrypted on this path.
                                        App.Navigation.Navigate(new BillingPage(res.custSeq));
                                    }));
                                }
                                else
                                {
                                    App.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                                    {
                                        // Reached for a count of zero or a negative count.
                                        PopupOpen.Invoke(new Popup_CommonTitle(Message.MESSAGE_NOSEARCHRESULT));
                                    }));
                                }
                            }
                            else
                            {
                                App.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                                {
                                    PopupOpen.Invoke(new Popup_CommonTitle(Message.MESSAGE_NOSEARCHRESULT));
                                }));
                            }
                        }
                    }, "");
            }    
        }

        /// <summary>
        /// The popup passes back the chosen customer's sequence. Because of as, any non-string
        /// value becomes null and is handed to BillingPage unchanged.
        /// </summary>
        private void goToPayPage(bool isConfirm, object response )
        {
            String custSeq = response as String;
            App.Navigation.Navigate(new BillingPage(custSeq));
        }

        #endregion

        //가격미리보기 
        #region
        private RelayCommand2 _PriceFirstCommand;
        public ICommand PriceFirstCommand
        {
            get { return _PriceFirstCommand ?? (_PriceFirstCommand = new RelayCommand2(PreviewPrice)); }
        }
        /// <summary>
        /// Opens BillingPage without a customer sequence, unlike the search paths.
        /// </summary>
        public void PreviewPrice()
        {
            App.Navigation.Navigate(new BillingPage());
        }
        #endregion

        private RelayCommand2 infoBtnCommand;
        public ICommand InfoBtnCommand
        {
            get { return infoBtnCommand ?? (infoBtnCommand = new RelayCommand2(info)); }
        }

        public void info()
        {
            // Shows the info label; infoClose below hides it again.
            InfoLabelVisible = true;
        }

        private RelayCommand2 infoCloseBtnCommand;
        public ICommand InfoCloseBtnCommand
        {
            get { return infoCloseBtnCommand ?? (infoCloseBtnCommand = new RelayCommand2(infoClose)); }
        }

        public void infoClose()
        {
            InfoLabelVisible = false;
        }

        /// <summary>
        /// Every tab index raised on the shared handler arrives here; only the main tab's index
        /// triggers refresh.
        /// </summary>
        private void refreshTab(int tabIndex)
        {
            if (tabIndex != (int)TABINDEX.MAIN_TAB)
            {
                return;
            }

            refresh();
        }

        private void refresh()
        {
            // Resets the bound selection to the first entry.
            SelectedIndex = 0;
        }

        /// <summary>
        /// "P" fills point captions and "S" fills stamp captions. Any other type leaves all four
        /// captions as they were, which is null when called from the constructor.
        /// </summary>
        private void setMmbsText()
        {
            String mmbsType = PosInfo.MmbsType;

            if ("P".Equals(mmbsType))
            {
                MmbsTypeText = Message.CAPTION_MMBS_POINTUSE;
                // The save rate is scaled by 100 before formatting, so a rate of 0.5 shows as 50.
                MmbsFstLine = string.Format(Message.CAPTION_MMBS_STACKRATE, (PosInfo.PointSaveRate * 100));
                MmbsSndLine = string.Format(Message.CAPTION_MMBS_MINUSEPOINT, PosInfo.MinUsePoint);
                MmbsTrdLine = string.Format(Message.CAPTION_MMBS_POINTEXPIRTAIONLIMIT, PosInfo.PointExpDay);
            }
            else if ("S".Equals(mmbsType))
            {
                MmbsTypeText = Message.CAPTION_MMBS_STAMPTUSE;

                // Only "O", "C" and "A" set the first line; any other stamp save type leaves
                // MmbsFstLine unchanged, while the second and third lines are still set.
                switch (PosInfo.StampSaveType)
                {
                    case "O": MmbsFstLine = Message.CAPTION_MMBS_STAMPSTACKTYPE1; break;
                    case "C": MmbsFstLine = Message.CAPTION_MMBS_STAMPSTACKTYPE2; break;
                    case "A": MmbsFstLine = Message.CAPTION_MMBS_STAMPSTACKTYPE3; break;
                }
                MmbsSndLine = string.Format(Message.CAPTION_MMBS_STAMPSAVECONVAL, PosInfo.StampSaveConValue);
                MmbsTrdLine = string.Format(Message.CAPTION_MMBS_STAMPCOMPCNT, PosInfo.StampCompCnt);
            }

            // Writes all four captions to the console log, including null ones, whichever branch
            // ran.
            Util.consoleLog("MmbsTypeText::" + MmbsTypeText +
                             "// MmbsFstLine::" + MmbsFstLine +
                             " // MmbsSndLine::" + MmbsSndLine +
                             " // MmbsTrdLine::" + MmbsTrdLine);
        }

    }
}
