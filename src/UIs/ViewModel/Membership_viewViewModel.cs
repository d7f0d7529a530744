/*
 * Drives a WPF membership screen with two tabs: a customer list with a detail view, and a store
 * statistics tab that opens only after a password popup. Requests go out through
 * APICaller.SendCallAsync, and the callbacks decrypt names and phone numbers and assign bindable
 * properties, each of which raises PropertyChanged. The detail view shows one customer's totals
 * and a paged order history; from a selected order the user can cancel it or print a receipt.
 * Shared fields tie these steps together: currentCustSeq, the page counters, OdListRowindex and
 * the cached statistics request. So detail actions need a customer loaded first, and statistics
 * paging needs a fresh search first. Every popup is opened by raising PopupOpen, and many
 * callbacks do this through the application dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using EVTELIN.Globalization;
using EVTELIN.Src;
using EVTELIN.Src.ApiObjects.Req;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Comn;
using EVTELIN.Src.Items;
using EVTELIN.Src.Printing;
using static EVTELIN.Src.Util;
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.Components.Popup;

namespace EVTELIN.UIs.ViewModel
{
    /// <summary>
    /// Holds the state for both tabs; every setter stores its value and then calls the base
    /// OnPropertyChanged with its own property name, so bound controls refresh on each assignment,
    /// even when the value has not changed.
    /// </summary>
    public class Membership_viewViewModel : ViewModelBase
    {
        /// <summary>
        /// Retry flag for the device cancel. doCancel sets it to "N" before the first attempt, and
        /// orderCancel sets it to "Y" before a repeat; doCancelAsync passes it to
        /// SendPayCancelData.
        /// </summary>
        private string isRetryCancel;
        //  관리/고객목록 or 상세보기
        //  index 0 : 등록된 고객
        //  index 1 : 회원 매장 통계
        private int _SelectedIndex = 0;
        /// <summary>
        /// Last customer-list page loaded. loadCustomerList requests this page, and
        /// showMoreCustomer requests the one after it. Choosing tab 0 resets it to 1.
        /// </summary>
        int custListPageNo = 1;
        /// <summary>
        /// Sequence of the customer in the detail view, set only by showCustomerDtView. The order
        /// list, phone change, cancel and detail refresh requests all send it, and getCustOdList
        /// treats null as an error.
        /// </summary>
        string currentCustSeq = null;
        //  고객 리스트의 가시화 여부
        private bool _MmbsListVisible = true;
        //  고객 상세보기의 가시화 여부
        private bool _MmbsDtViewVisible = false;
        /// <summary>
        /// Bound to the list's "more" control; true only when the last list response had isNextPage
        /// exactly "Y".
        /// </summary>
        private bool _HasMoreCustomer = false;
        /// <summary>
        /// Total customer count as the server sends it, shown without formatting.
        /// </summary>
        private string _CustomerCount = null;
        private string _UseableCaption = "";
        /// <summary>
        /// Search input; searchCustomer accepts it only when it is exactly four characters long.
        /// </summary>
        private string _TelInputVal = null;
        /// <summary>
        /// Statistics period mode: 0 and 1 use the date pickers, 2 uses the year combo boxes, and
        /// the value also indexes DateTypeList.
        /// </summary>
        private int _SelectedDateTypeIdx = 0;

        private List<CustomerItem> _CustomerList;
        private ICommand _AddCustomerCommand;
        private ICommand _TelnumSearchCommand;
        private ICommand _ShowMoreCusCommand;

        //  고객 주문 리스트
        int currentPage = 1;
        /// <summary>
        /// Index of the selected row in custOrderList, with -1 meaning no row. Cancel and print
        /// read custOrderList at this index, so a row must be selected before they run.
        /// </summary>
        private int _OdListRowindex = -1;
        private string _CustName;
        private string _CustTelNo;

        /// <summary>
        /// Captions for the detail figures; showCustomerDtView picks them according to
        /// PosInfo.MmbsType.
        /// </summary>
        private string _PosessionAmountCaption;
        private string _HoldingCountCaption;
        private string _UsedCountCaption;

        /// <summary>
        /// Detail figures copied from the customer response. HoldingCount and UsedCount hold
        /// point-use values or coupon counts depending on the membership type.
        /// </summary>
        private long _TotalAmount;
        private long _PosessionAmount;
        private long _StackCount;
        private long _HoldingCount;
        private long _UsedCount;
        /// <summary>
        /// True when the last order-list response had isNextPage "Y"; bound to the order list's
        /// "show more" control.
        /// </summary>
        private bool _HasNextPage;

        /// <summary>
        /// Order-history range; both ends start at the moment the view model is created, and
        /// getCustOdList sends them as yyyyMMdd.
        /// </summary>
        private DateTime _odHtStartDt = DateTime.Now;
        private DateTime _odHtEndDt = DateTime.Now;

        private List<CustOrderListItem> _custOrderList;

        /// <summary>
        /// Day mode is the default, so the date pickers start visible and the year combo boxes
        /// start collapsed; the SelectedDateTypeIdx handler switches the pair.
        /// </summary>
        private Visibility _StDtPickerVisible = Visibility.Visible;
        private Visibility _StComBoxVisible = Visibility.Collapsed;

        /// <summary>
        /// Indexes into YearList for the first and last year of a yearly statistics search;
        /// setYearSelectBox sets both to its last item.
        /// </summary>
        private int _SelectedStStartIndex;
        private int _SelectedStEndIndex;

        /// <summary>
        /// Years offered for yearly statistics, newest first, built once by setYearSelectBox.
        /// </summary>
        private List<DateItem> _YearList;
        
        private ICommand _ShowMoreCommand;
        private ICommand _CustOdListCommand;

        private ICommand _ChangeNumberCommand;
        private ICommand _CancelAlertCommand;

        /// <summary>
        /// Sent as isRetry on the server-side cancel. cancelAlert resets it to "N", and a 0102092
        /// result sets it to "Y" before the repeat is offered.
        /// </summary>
        private string reTry = "";

        private ICommand _PrintCommand;

        //  통계
        int statisticPage = 1;

        /// <summary>
        /// Statistics figures stored as display strings, with commas and unit captions already
        /// added by searchStatistic.
        /// </summary>
        string _NewJoinCnt;
        string _totalSaveAmt;
        string _totalSaveCnt;
        string _totalUseAmt;
        string _totalUseCnt;
        string _totalUseCp;
        /// <summary>
        /// True when the last statistics response had isNextPage "Y".
        /// </summary>
        bool _HasMoreStatistics;

        /// <summary>
        /// Statistics rows; a fresh search replaces them and "show more" appends the next page.
        /// </summary>
        List<Src.Items.MmbsStatItem> _mmbsStatList;

        /// <summary>
        /// Shows the statistics panel for the "P" membership type; its setter also sets the detail
        /// view's visibility to the opposite value.
        /// </summary>
        private bool _MmsStsViewVisible = false;

        /// <summary>
        /// Shows the statistics panel for the "S" membership type.
        /// </summary>
        private bool _MmsStsStViewVisible = false;

        /// <summary>
        /// Default statistics range starts thirty days before today and ends at creation time.
        /// </summary>
        private DateTime _StStartDate = (DateTime.Today.AddDays(-30));
        private DateTime _StEndDate = (DateTime.Now);

        /// <summary>
        /// The last fresh statistics request that passed date validation. "Show more" reuses this
        /// object and changes its pageNo in place, so it keeps the original period and date type.
        /// </summary>
        MmbsList_Req mmbsReqTempForShowMore = null;

        private ICommand _ShowMoreStsCommand;
        private ICommand _SearchStatisticCommand;


        /// <summary>
        /// Every popup in this class is shown by raising this event; the two-argument constructor
        /// subscribes the handler it is given.
        /// </summary>
        public event PopupOpenHandler PopupOpen;
        //  관리/고객목록 or 상세보기
        //  index 0 : 등록된 고객
        //  index 1 : 회원 매장 통계
        public int SelectedIndex
        {
            get 
            { 
                return _SelectedIndex; 
            }
            set
            {
                _SelectedIndex = value;
                // Raised on every assignment, so MemberShipViewModel_PropertyChanged reacts even
                // when the same tab index is set again, as refresh does.
                OnPropertyChanged("SelectedIndex");
            }
        }

        /// <summary>
        /// Does no loading and subscribes nothing, so the fields keep their initial values.
        /// </summary>
        public Membership_viewViewModel():base()
        {
            
        }

        /// <summary>
        /// Wires the view model to its host, then loads data. It registers for tab refreshes, sets
        /// the caption and statistics panel for the membership type, loads the first customer page
        /// and builds the year list. Only after that does it subscribe the popup handler and its
        /// own change handler.
        /// </summary>
        public Membership_viewViewModel(ref TabRefreshHandler tbrh, PopupOpenHandler popupOpen)
        {
            // The handler delegate is passed by ref because += creates a new delegate instance;
            // without ref the caller's variable would never hold refreshTab.
            tbrh += refreshTab;

            if ("P".Equals(PosInfo.MmbsType))
            {
                UseableCaption = Message.CAPTION_TOTAL;
                // The setter also sets MmbsDtViewVisible to false.
                MmsStsViewVisible = true;                
            }
            else if ("S".Equals(PosInfo.MmbsType))
            {
                UseableCaption = Message.CAPTION_STAMPTOTAL;
                MmsStsStViewVisible = true;
            }
            
            // The list callback opens no popups, so calling this before PopupOpen is subscribed is
            // enough for the first page.
            loadCustomerList();
            setYearSelectBox();
            PopupOpen += popupOpen;

            // Subscribed after the caption and panel assignments, so those do not reach the
            // handler. The SelectedDateTypeIdx assignment that follows does, and it applies the
            // day-mode visibility.
            PropertyChanged += MemberShipViewModel_PropertyChanged;
            SelectedDateTypeIdx = 0;
        }

        /// <summary>
        /// Reacts to two properties. Choosing tab 0 clears the search input, resets paging, reloads
        /// page 1 and shows the list. Choosing tab 1 resets the period mode and asks for a
        /// password; loginPopupClosed then either searches statistics or returns to tab 0. A
        /// period-mode change sets the picker and combo visibilities.
        /// </summary>
        private void MemberShipViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "SelectedIndex")
            {
                if (SelectedIndex == 0)
                {
                    TelInputVal = String.Empty;
                    custListPageNo = 1;
                    loadCustomerList();
                    MmbsListVisible = true;
                }
                else if (SelectedIndex == 1)
                {
                    // This assignment raises the handler again, re-entering it for the
                    // SelectedDateTypeIdx branch before the password popup opens.
                    SelectedDateTypeIdx = 0;
                    //  비밀번호 팝업
                    PopupOpen(new Popup_PasswordInput(loginPopupClosed));
                }
            }
            
            // Modes 0 and 1 both use the date pickers and only mode 2 uses the year combo boxes;
            // any other value leaves the visibilities unchanged.
            if(e.PropertyName == "SelectedDateTypeIdx")
            {
                if (SelectedDateTypeIdx == 0)
                {
                    //  일자
                    StComBoxVisible = Visibility.Collapsed;
                    StDtPickerVisible = Visibility.Visible;
                }
                else if(SelectedDateTypeIdx == 1)
                {
                    //  월자
                    StComBoxVisible = Visibility.Collapsed;
                    StDtPickerVisible = Visibility.Visible;
                }
                else if(SelectedDateTypeIdx == 2)
                {
                    //  연간
                    StComBoxVisible = Visibility.Visible;
                    StDtPickerVisible = Visibility.Collapsed;
                }
            }
            
        }

        /// <summary>
        /// The tab index is ignored; every tab refresh resets this view to the customer list.
        /// </summary>
        private void refreshTab(int tabIndex)
        {
            refresh();
        }
        /// <summary>
        /// Close callback for the registration popup: a confirmed close reloads the list, and a
        /// cancel changes nothing.
        /// </summary>
        private void refreshForClosePopup(bool isConfirm , object dummy)
        {
            if (!isConfirm)
                return;
            else
                refresh();
        }

        /// <summary>
        /// Going to tab 0 goes through the property-changed handler, which clears the search,
        /// reloads page 1 and shows the list; the order history is then cleared.
        /// </summary>
        private void refresh()
        {
            SelectedIndex = 0;
            custOrderList = null;
        }

        //  고객 관리
        ///  관리/고객목록 or 상세보기
        ///  index 0 : 등록된 고객
        ///  index 1 : 회원 매장 통계
        public bool MmbsListVisible
        {
            get
            {
                return _MmbsListVisible;
            }

            // The list and the detail view are kept mutually exclusive by setting the detail flag
            // to the opposite value.
            set
            {
                _MmbsListVisible = value;
                MmbsDtViewVisible = !value;
                OnPropertyChanged("MmbsListVisible");
            }
        }

        public bool MmbsDtViewVisible
        {
            get
            {
                return _MmbsDtViewVisible;
            }

            set
            {
                _MmbsDtViewVisible = value;
                OnPropertyChanged("MmbsDtViewVisible");
            }
        }

        public bool HasMoreCustomer
        {
            get
            {
                return _HasMoreCustomer;
            }

            set
            {
                _HasMoreCustomer = value;
                OnPropertyChanged("HasMoreCustomer");
            }
        }

        public string CustomerCount
        {
            get
            {
                return _CustomerCount;
            }

            set
            {
                _CustomerCount = value;
                OnPropertyChanged("CustomerCount");
            }
        }

        public string UseableCaption
        {
            get
            {
                return _UseableCaption;
            }

            set
            {
                _UseableCaption = value;
                OnPropertyChanged("UseableCaption");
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
        
        public int SelectedDateTypeIdx
        {
            get
            {
                return _SelectedDateTypeIdx;
            }

            set
            {
                _SelectedDateTypeIdx = value;
                OnPropertyChanged("SelectedDateTypeIdx");
            }
        }

        /// <summary>
        /// Indexed by SelectedDateTypeIdx; searchStatistic reads DateType and DateTypeString from
        /// the entry at that index.
        /// </summary>
        public List<DateTypeItem> DateTypeList
        {
            get
            {
                return Util.DateTypeList;
            }
        }

        public List<CustomerItem> CustomerList
        {
            get
            {
                return _CustomerList;
            }

            set
            {
                _CustomerList = value;
                OnPropertyChanged("CustomerList");
            }
        }

        public ICommand AddCustomerCommand
        {
            get
            {
                // Each command is created on first access and cached, so bindings always receive
                // the same instance.
                return _AddCustomerCommand ?? (_AddCustomerCommand = new RelayCommand2(addCustomer));
            }
        }

        /// <summary>
        /// The registration popup gets refreshForClosePopup, so a confirmed registration reloads
        /// the list, and it gets PopupOpen so it can open popups of its own.
        /// </summary>
        private void addCustomer()
        {
            PopupOpen(new Popup_CustomerRegistration(refreshForClosePopup,PopupOpen));
        }

        public ICommand TelnumSearchCommand
        {
            get
            {
                return _TelnumSearchCommand ?? (_TelnumSearchCommand = new RelayCommand2(searchCustomer));
            }
        }

        /// <summary>
        /// Requests page custListPageNo and replaces the whole list with the result, so it is used
        /// for the first page and for reloads; appending is done by showMoreCustomer.
        /// </summary>
        private void loadCustomerList()
        {
            MmbsCustList_Req req = new MmbsCustList_Req();
            req.pageNo = custListPageNo.ToString();

            APICaller.SendCallAsync<MmbsCustList_Res>(APIName.API_GET_MMBSCUSTLIST, req, (res) =>
            {
                if (APICaller.isSuccess(res.resultCode))
                {
                    if (res != null)
                    {
                        // Any value other than exactly "Y" hides the "more" control.
                        HasMoreCustomer = "Y".Equals(res.isNextPage);
                        // 회원 명 확인
                        foreach (CustomerItem ci in res.mmbsCustList)
                        {
                            // Names arrive AES-encrypted and are decrypted in place before the
                            // list is bound; phone numbers in this list are left untouched.
                            ci.custName = EncUtill.getAESDecString(ci.custName);
                        }
                        CustomerList = res.mmbsCustList;
                        CustomerCount = res.mmbsCustListCnt;
                    }
                }
            }, "");
        }

        public ICommand ShowMoreCusCommand
        {
            get
            {
                return _ShowMoreCusCommand ?? (_ShowMoreCusCommand = new RelayCommand2(showMoreCustomer));
            }
        }

        /// <summary>
        /// Fetches the next page and appends it to the current list. The counter is advanced only
        /// once the page has arrived, so after a failed call the same page is asked for again.
        /// </summary>
        private void showMoreCustomer()
        {
            MmbsCustList_Req req = new MmbsCustList_Req();
            // For example, with custListPageNo at 2 the request asks for "3", and the counter
            // becomes 3 only in the success callback.
            req.pageNo = (custListPageNo + 1).ToString();

            APICaller.SendCallAsync<MmbsCustList_Res>(APIName.API_GET_MMBSCUSTLIST, req, (res) =>
            {
                if (APICaller.isSuccess(res.resultCode))
                {
                    if (res != null)
                    {
                        custListPageNo++;
                        HasMoreCustomer = "Y".Equals(res.isNextPage);
                        foreach (CustomerItem ci in res.mmbsCustList)
                        {
                            ci.custName = EncUtill.getAESDecString(ci.custName);
                        }

                        // A new list is built rather than adding to the bound one, so the setter
                        // hands the control a new reference holding the old rows followed by the
                        // new page.
                        List<CustomerItem> list = new List<CustomerItem>();
                        list.AddRange(CustomerList);
                        list.AddRange(res.mmbsCustList);
                        CustomerList = list;

                        CustomerCount = res.mmbsCustListCnt;
                    }
                }
            }, "");
        }
        
        public int OdListRowindex
        {
            get
            {
                return _OdListRowindex;
            }

            set
            {
                _OdListRowindex = value;
                OnPropertyChanged("OdListRowindex");
            }
        }

        public string CustName
        {
            get
            {
                return _CustName;
            }

            set
            {
                _CustName = value;
                OnPropertyChanged("CustName");
            }
        }

        public string CustTelNo
        {
            get
            {
                return _CustTelNo;
            }

            set
            {
                _CustTelNo = value;
                OnPropertyChanged("CustTelNo");
            }
        }

        public string PosessionAmountCaption
        {
            get
            {
                return _PosessionAmountCaption;
            }

            set
            {
                _PosessionAmountCaption = value;
                OnPropertyChanged("PosessionAmountCaption");
            }
        }

        public string HoldingCountCaption
        {
            get
            {
                return _HoldingCountCaption;
            }

            set
            {
                _HoldingCountCaption = value;
                OnPropertyChanged("HoldingCountCaption");
            }
        }

        public string UsedCountCaption
        {
            get
            {
                return _UsedCountCaption;
            }

            set
            {
                _UsedCountCaption = value;
                OnPropertyChanged("UsedCountCaption");
            }
        }

        public long TotalAmount
        {
            get
            {
                return _TotalAmount;
            }

            set
            {
                _TotalAmount = value;
                OnPropertyChanged("TotalAmount");
            }
        }

        public long PosessionAmount
        {
            get
            {
                return _PosessionAmount;
            }

            set
            {
                _PosessionAmount = value;
                OnPropertyChanged("PosessionAmount");
            }
        }

        public long StackCount
        {
            get
            {
                return _StackCount;
            }

            set
            {
                _StackCount = value;
                OnPropertyChanged("StackCount");
            }
        }

        public long HoldingCount
        {
            get
            {
                return _HoldingCount;
            }

            set
            {
                _HoldingCount = value;
                OnPropertyChanged("HoldingCount");
            }
        }

        public long UsedCount
        {
            get
            {
                return _UsedCount;
            }

            set
            {
                _UsedCount = value;
                OnPropertyChanged("UsedCount");
            }
        }

        public bool HasNextPage
        {
            get
            {
                return _HasNextPage;
            }

            set
            {
                _HasNextPage = value;
                OnPropertyChanged("HasNextPage");
            }
        }

        public DateTime odHtStartDt
        {
            get
            {
                return _odHtStartDt;
            }

            set
            {
                _odHtStartDt = value;
                OnPropertyChanged("odHtStartDt");
            }
        }

        public DateTime odHtEndDt
        {
            get
            {
                return _odHtEndDt;
            }

            set
            {
                _odHtEndDt = value;
                OnPropertyChanged("odHtEndDt");
            }
        }

        public List<CustOrderListItem> custOrderList
        {
            get
            {
                return _custOrderList;
            }

            set
            {
                _custOrderList = value;
                OnPropertyChanged("custOrderList");
            }
        }

        public Visibility StDtPickerVisible
        {
            get
            {
                return _StDtPickerVisible;
            }

            set
            {
                _StDtPickerVisible = value;
                OnPropertyChanged("StDtPickerVisible");
            }
        }

        public Visibility StComBoxVisible
        {
            get
            {
                return _StComBoxVisible;
            }

            set
            {
                _StComBoxVisible = value;
                OnPropertyChanged("StComBoxVisible");
            }
        }

        public int SelectedStStartIndex
        {
            get
            {
                return _SelectedStStartIndex;
            }

            set
            {
                _SelectedStStartIndex = value;
                OnPropertyChanged("SelectedStStartIndex");
            }
        }

        public int SelectedStEndIndex
        {
            get
            {
                return _SelectedStEndIndex;
            }

            set
            {
                _SelectedStEndIndex = value;
                OnPropertyChanged("SelectedStEndIndex");
            }
        }

        public List<DateItem> YearList
        {
            get
            {
                return _YearList;
            }

            set
            {
                _YearList = value;
                OnPropertyChanged("YearList");
            }
        }

        public ICommand ShowMoreCommand
        {
            get
            {
                return _ShowMoreCommand ?? (_ShowMoreCommand = new RelayCommand2(showeMore));
            }
        }

        /// <summary>
        /// Fetches the next page of the current customer's orders with the same date range.
        /// </summary>
        private void showeMore()
        {
            getCustOdList(false);
        }

        public ICommand CustOdListCommand
        {
            get
            {
                return _CustOdListCommand ?? (_CustOdListCommand = new RelayCommand2(getNewCustOdList));
            }
        }

        /// <summary>
        /// Starts a new order search from page 1.
        /// </summary>
        private void getNewCustOdList()
        {
            getCustOdList(true);
        }

        /// <summary>
        /// Checks that a customer is loaded and that the date range is valid, then fetches one page
        /// of orders. The shown list is cleared before the call, and a successful response replaces
        /// it, so "show more" shows the new page instead of appending it. An empty page shows a
        /// no-result popup.
        /// </summary>
        private void getCustOdList(bool refreshFlag)
        {
            // Without a loaded customer there is nothing to query, so an error is shown and the
            // view goes back to the list.
            if (currentCustSeq == null)
            {
                MessageBox.Show(Message.CAPTION_APIERROR);
                refresh();
                return;
            }

            // The page number is kept only once its page has arrived, so a rejected range or a
            // failed call on "show more" asks for the same page again.
            int pageNo = (refreshFlag) ? 1 : currentPage + 1;

            // For example, with currentPage at 3 a "show more" asks for page 4, and a fresh search
            // always asks for page 1.
            CustOrderList_Req req = new CustOrderList_Req();
            req.custSeq = currentCustSeq;
            req.pageNo = pageNo.ToString();
            req.searchStDate = odHtStartDt.ToString("yyyyMMdd");
            req.searchEdDate = odHtEndDt.ToString("yyyyMMdd");

            // Mode 0 is the mode this method passes. Result 1 shows the invalid-range message and
            // result 2 shows the over-30-days message, and both stop before any request; any other
            // result continues.
            int dateCheckResult = Src.Util.checkDateValidation(odHtStartDt, odHtEndDt, 0);
            if (dateCheckResult == 1)
            {
                PopupOpen(new Popup_CommonTitle(Message.MESSAGE_INVALIDDAYRANGE));
                return;
            }
            else if(dateCheckResult == 2)
            {
                PopupOpen(new Popup_CommonTitle(Message.MESSAGE_RANGEOVER30DAYS));
                return;
            }
            // Cleared before the request, so the grid is empty while waiting, and it stays empty
            // if the call fails or returns no rows.
            custOrderList = new List<CustOrderListItem>();
            APICaller.SendCallAsync<CustOrderList_Res>(APIName.API_GET_CUSTORDERLIST, req, (res)=> {
                if (APICaller.isSuccess(res.resultCode))
                {
                    // The page counter and the "more" flag are taken from every successful
                    // response, including an empty page.
                    currentPage = pageNo;
                    HasNextPage = "Y".Equals(res.isNextPage);
                    // An empty page keeps the cleared list and shows the no-result popup on the UI
                    // thread.
                    if (res.orderList.Count < 1)
                    {                        
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                            () => PopupOpen(new Popup_CommonTitle(Message.MESSAGE_NOSEARCHRESULT))));
                    }
                    else
                    {
                        custOrderList = res.orderList;
                    }
                }
            }, "");
        }


        public ICommand ChangeNumberCommand
        {
            get
            {
                return _ChangeNumberCommand ?? (_ChangeNumberCommand = new RelayCommand2(openChangeTelPopup));
            }
        }

        private void openChangeTelPopup()
        {
            PopupOpen(new Popup_ChangeTelno(changeNumber));
        }

        /// <summary>
        /// Close callback of the phone-change popup, which returns the entered number as msg. A
        /// cancel does nothing, and a non-string or anything under ten characters is rejected with
        /// a format message. Otherwise the number is encrypted and sent; on success a popup is
        /// shown whose close re-fetches the customer.
        /// </summary>
        private void changeNumber(bool isConfirm, object msg)
        {
            string telNumb = msg as string;
            if (!isConfirm)
            {
                return;
            }
            else if (telNumb == null || (telNumb != null && telNumb.Length < 10))
            {
                // "10~11" fills the length placeholder of the format message.
                PopupOpen(new Popup_CommonTitle(string.Format(Message.MESSAGE_NUMBERFORMATUNMATCHED, "10~11")));
                return;
            }

            UpdCustTelNum_Req req = new UpdCustTelNum_Req();
            req.custSeq = currentCustSeq;
            // The number is stored encrypted, in the same way showCustomerDtView decrypts it when
            // reading it back.
            req.custTelNo = EncUtill.getAESEncString(telNumb);
            APICaller.SendCallAsync<Common_Res>(APIName.API_UPD_CUSTTELNO, req, (res) => {
                if (APICaller.isSuccess(res.resultCode))
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                            () =>
                            {
                                // Closing the success popup runs showCustomerDtRefresh, so the
                                // detail view shows the new number.
                                PopupOpen(new Popup_CommonTitle(Message.CAPTION_APISUCCESS, showCustomerDtRefresh));
                            }));
                }
            }, "");
        }

        public ICommand CancelAlertCommand
        {
            get
            {
                return _CancelAlertCommand ?? (_CancelAlertCommand = new RelayCommand2(cancelAlert));
            }
        }

        /// <summary>
        /// Starts a cancel of the selected order: resets the server retry flag and asks for
        /// confirmation, and a confirm runs doCancel.
        /// </summary>
        private void cancelAlert()
        {
            reTry = "N";
            PopupOpen(new Popup_CommonDblBtn(Message.CAPTION_NOTICE, Message.MESSAGE_CANCEL_CONFIRM, doCancel));
        }

        /// <summary>
        /// Chooses the cancel path by the selected row's orderState. Rows with state "21" are
        /// cancelled through the API_REQ_SAVEUSEMMBS request with mmbsReqType "C". All other rows
        /// are cancelled through DllHandler on a thread-pool thread, behind a loading popup.
        /// </summary>
        private void doCancel()
        {
            if (!custOrderList[OdListRowindex].orderState.Equals("21")) 
            {
                isRetryCancel = "N";
                UiUtill.showLoadingPopup();
                // The device cancel runs on a thread-pool thread, so doCancelAsync reaches the UI
                // only through the dispatcher.
                ThreadPool.QueueUserWorkItem(doCancelAsync);
            } 
            else
            {
                saveUseMmbs_Req req = new saveUseMmbs_Req();
                req.fixedCode = PosInfo.FixedCode;
                req.mmbsType = PosInfo.MmbsType;
                req.custSeq = currentCustSeq;
                req.mmbsReqType = "C";
                req.isRetry = reTry;
                // The order is chosen by OdListRowindex, so the selected row must not change while
                // the popups are open.
                req.orderSeq = custOrderList[OdListRowindex].orderSeq;

                APICaller.SendCallAsync<Common_Res>(APIName.API_REQ_SAVEUSEMMBS, req, (res) =>
                {
                    if (APICaller.isSuccess(res.resultCode))
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                            () =>
                            {
                                // The cancelled popup's close callback is getCustOdList, so the
                                // bool it passes back becomes refreshFlag for the order reload.
                                PopupOpen(new Popup_CommonTitle(Message.MESSAGE_ORDER_CANCELED, getCustOdList));
                            }));
                    }
                    else if ("0102092".Equals(res.resultCode))
                    {
                        reTry = "Y";
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                            () => PopupOpen(new Popup_CommonDblBtn(Message.CAPTION_NOTICE, Message.MESSAGE_CANCEL_RETRY, doCancel))));
                    }
                }, "");
            }
        }

        /// <summary>
        /// Retry entry for the device cancel: marks the attempt as a retry and runs doCancelAsync
        /// again behind a loading popup.
        /// </summary>
        void orderCancel()
        {
            isRetryCancel = "Y";
            UiUtill.showLoadingPopup();
            ThreadPool.QueueUserWorkItem(doCancelAsync);
        }

        /// <summary>
        /// Runs on a thread-pool thread. It reads the selected order and passes it to
        /// SendPayCancelData with an empty order key. A zero result either offers a retry, when
        /// rIsNeedRetry is "Y", or reports the cancel and reloads the orders. A non-zero result
        /// shows resultMsg plus the parsed cause, and offers a retry only for code 0102092.
        /// </summary>
        void doCancelAsync(object args)
        {
            // Any exception is reported to Sentry, then the loading popup is closed and an error
            // is shown.
            try
            {                 
                int result = 0;
                string resultCode = "";
                string resultMsg;
                // custOrderList and OdListRowindex are read from the worker thread, so they are
                // taken once here, at the start of the work item.
                string orderSeq = custOrderList[OdListRowindex].orderSeq;
                string orderKey = string.Empty;
                string odDate = custOrderList[OdListRowindex].orderDate;
                string amt = custOrderList[OdListRowindex].amount.ToString();
                string pCustSeq = currentCustSeq;

                string rIsNeedRetry;
                string rAffiNo;
                string rOrderKey;
                string cause;
                // A zero result means the call itself succeeded; the out values then say whether
                // the cancel must be repeated.
                result = DllHandler.Instance.SendPayCancelData(orderSeq, orderKey, odDate, amt, isRetryCancel, pCustSeq, out rIsNeedRetry, out rAffiNo, out rOrderKey, out cause, out resultCode, out resultMsg);
                if(result == 0)
                {
                    if ("Y".Equals(rIsNeedRetry))
                    {
                        // A repeat runs orderCancel, which sends isRetryCancel "Y".
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                            () => PopupOpen(new Popup_CommonDblBtn(Message.CAPTION_NOTICE, Message.MESSAGE_CANCEL_RETRY, orderCancel))));
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                            () =>
                            {
                                PopupOpen(new Popup_CommonTitle(Message.MESSAGE_ORDER_CANCELED, getCustOdList));
                            }));
                    }
                }                
                else if (result != 0)
                {
                    // The popups are built inside a dispatcher call, because popups are UI objects
                    // and this code runs off the UI thread.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
                    {
                        if ("0102092".Equals(resultCode))
                        {                            
                            // The same code that leads to a server retry in doCancel offers a
                            // device retry here, with the DLL's message and cause as the text.
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                                () => PopupOpen(new Popup_CommonDblBtn(Message.CAPTION_NOTICE, resultMsg + Src.Util.parseCauseMsg(cause), orderCancel))));
                        }
                        else
                        {
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                                () => PopupOpen(new Popup_CommonTitle(resultMsg + Src.Util.parseCauseMsg(cause)))));
                        }
                    }));                     
                }
                
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
                UiUtill.closeLoadingPopup();
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                    () => PopupOpen(new Popup_CommonTitle(Message.CAPTION_ERROR_COMMON))));
            }
        }

        public ICommand PrintCommand
        {
            get
            {
                return _PrintCommand ?? (_PrintCommand = new RelayCommand2(printReceipt));
            }
        }

        /// <summary>
        /// Prints the selected order, then opens the mail-address popup for that order when finCd
        /// is neither empty nor "000".
        /// </summary>
        private void printReceipt()
        {
            // Print's isConfirm is true and its item is the row index, so the receipt always goes
            // to the printer here.
            Print(true, OdListRowindex);
            string orderSeq = custOrderList[OdListRowindex].orderSeq;
            string cardNo = custOrderList[OdListRowindex].finCd;
            if (!string.IsNullOrEmpty(cardNo) && !"000".Equals(cardNo))
            {
                PopupOpen(new Popup_MailAddress(PopupOpen,orderSeq,true));
            }
        }

        /// <summary>
        /// Builds a receipt for the row at index item and sends it to the print manager when
        /// isConfirm is set and item is not null. The point, amount and paid-amount strings have
        /// commas removed before parsing, and any value that fails to parse becomes 0. For example,
        /// "1,500" becomes 1500.
        /// </summary>
        private void Print(bool isConfirm, object item)
        {
            int i = Convert.ToInt32(item);
            EVTELIN.Src.Items.CustOrderListItem orderItem = custOrderList[i];

            int savePoint = 0;
            int.TryParse(EVTELIN.Src.Util.removeComma(orderItem.saveAmt), out savePoint);
            int usePoint = 0;
            int.TryParse(EVTELIN.Src.Util.removeComma(orderItem.useAmt), out usePoint);
            int amount = 0;
            int.TryParse(orderItem.amount.ToString(), out amount);
            int actuaPaymentAmount = 0;
            int.TryParse(EVTELIN.Src.Util.removeComma(orderItem.payReqAmt), out actuaPaymentAmount);

            // Tax is one eleventh of the amount, truncated toward zero. For example, an amount of
            // 11000 gives tax 1000 and totalTax 10000, and an amount of 100 gives tax 9 and
            // totalTax 91.
            int tax = (int)((double)amount / 11.0);
            string installment = EVTELIN.Globalization.Message.CAPTION_PAYINFULL;
            // "00" prints the pay-in-full caption. Any other value is parsed as a month count:
            // "03" prints 3 followed by the month caption, and an unparseable value prints 0.
            if (!"00".Equals(orderItem.installment))
            {
                int months = 0;
                int.TryParse(orderItem.installment, out months);
                installment = months.ToString() + EVTELIN.Globalization.Message.CAPTION_MONTHCOUNT;
            }

            // prtType maps "P" to MmbsType.POINT and "S" to MmbsType.STAMP, and any other type to
            // 0. The saved amount fills both savePoint and saveStamp, and both owned-balance
            // fields are 0.
            EVTELIN.Src.Printing.PrintItem pi = new EVTELIN.Src.Printing.PrintItem
            {
                totalTax = (amount - tax),
                tax = tax,
                amount = amount,
                installment = installment,
                otc = "",
                fixedCode = EVTELIN.Src.Util.PosInfo.FixedCode,
                aff_name = EVTELIN.Src.Util.PosInfo.affName,
                aff_tel = EVTELIN.Src.Util.PosInfo.affTelNo,
                aff_own_name = EVTELIN.Src.Util.PosInfo.affOwName,
                aff_addr = EVTELIN.Src.Util.PosInfo.affAddr,
                payDate = orderItem.orderDate,
                cardsaName = orderItem.finName,
                cardsaNo = orderItem.finCd,
                prtType = ("P".Equals(EVTELIN.Src.Util.PosInfo.MmbsType)) ? ((int)MmbsType.POINT) : ("S".Equals(EVTELIN.Src.Util.PosInfo.MmbsType)) ? ((int)MmbsType.STAMP) : 0,
                BizNo = EVTELIN.Src.Util.PosInfo.Bizno,
                savePoint = savePoint,
                saveStamp = savePoint,
                usePoint = usePoint,
                ownPoint = 0,
                ownStamp = 0,
                orderSeq = orderItem.orderSeq,
                showHoldAmt = false,
                actuaPaymentAmount = actuaPaymentAmount
            };
            // printReceipt always passes true and a boxed index here, so this test only matters
            // when Print is used as a popup callback.
            if (isConfirm && item != null)
            {
                EVTELIN.Src.Util.printManager.PrintData(pi);
            }
        }

        

        /// <summary>
        /// Looks customers up by the four characters in TelInputVal, sent as custTelNoBack. More
        /// than one match opens a selection popup whose choice goes to showCustomerDetails; exactly
        /// one match opens the detail view at once. Zero, a negative count or an unparseable count
        /// shows no result.
        /// </summary>
        private void searchCustomer()
        {
            if (TelInputVal == null || (TelInputVal != null && TelInputVal.Length != 4))
            {
                PopupOpen(new Popup_CommonTitle(string.Format(Message.MESSAGE_NUMBERFORMATUNMATCHED, "4")));
                return;
            }

            GetCust_Req req = new GetCust_Req();
            req.custTelNoBack = TelInputVal;
            APICaller.SendCallAsync<GetCust_Res>(APIName.API_GET_CUST, req, (res) =>
            {
                if (APICaller.isSuccess(res.resultCode))
                {
                    int count;

                    if (int.TryParse(res.custListCnt, out count))
                    {
                        // The count comes from custListCnt, not from the list length, so the
                        // server count decides which branch runs.
                        if (count > 1)
                        {
                            
                            for(int i = 0; i < res.custList.Count; i++)
                            {
                                SearchCustomerItem sci = res.custList[i];
                                // Each candidate's name and phone number are decrypted and the
                                // number is formatted, so the selection popup shows readable
                                // values.
                                string custName = EncUtill.getAESDecString(sci.custName);
                                string custTelNo = EncUtill.getAESDecString(sci.custTelNo);
                                res.custList[i].custName = custName;
                                res.custList[i].custTelNo = Util.GetTelNoFormattedString(custTelNo);
                            }
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                                () => PopupOpen(new Popup_TelSearchResult(showCustomerDetails, res.custList))));
                        }
                        else if(count == 1)
                        {
                            // For a single match the response itself carries that customer's
                            // fields, so no second lookup is needed.
                            showCustomerDtView(res);                            
                        }
                        else
                        {
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                                () => PopupOpen(new Popup_CommonTitle( Message.MESSAGE_NOSEARCHRESULT))));
                        }
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                                () => PopupOpen(new Popup_CommonTitle(Message.MESSAGE_NOSEARCHRESULT))));
                    }
                }
            }, "");
        }

        /// <summary>
        /// Re-fetches the current customer by currentCustSeq after a phone change. isConfirm is
        /// ignored, and any count other than one, or an unparseable count, shows a no-result
        /// message box.
        /// </summary>
        private void showCustomerDtRefresh(bool isConfirm)
        {
            //  고객 정보 수정 후 내용 refresh
            GetCust_Req req = new GetCust_Req();
            req.custSeq = currentCustSeq;
            APICaller.SendCallAsync<GetCust_Res>(APIName.API_GET_CUST, req, (res) =>
            {
                if (APICaller.isSuccess(res.resultCode))
                {
                    int count;

                    if (int.TryParse(res.custListCnt, out count))
                    {
                        if (count == 1)
                        {
                            showCustomerDtView(res);
                        }
                        else
                        {
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => MessageBox.Show(Message.MESSAGE_NOSEARCHRESULT)));
                        }
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => MessageBox.Show(Message.MESSAGE_NOSEARCHRESULT)));
                    }
                }
            }, "");
        }

        /// <summary>
        /// Entry point for a click on a customer row; it goes through the same lookup as a choice
        /// in the search-result popup.
        /// </summary>
        public void CustomerCellClicked(string custSeq)
        {
            showCustomerDetails(true, custSeq);
        }
        /// <summary>
        /// Fetches one customer by sequence and shows the detail view. response comes from the
        /// selection popup or CustomerCellClicked, and a value that is not a string sends a null
        /// custSeq.
        /// </summary>
        private void showCustomerDetails(bool isConfirm, object response)
        {
            string custSeq = response as string;
            GetCust_Req req = new GetCust_Req();
            req.custSeq = custSeq;
            APICaller.SendCallAsync<GetCust_Res>(APIName.API_GET_CUST, req, (res) =>
            {
                if (APICaller.isSuccess(res.resultCode))
                {
                    int count;
                    if (int.TryParse(res.custListCnt, out count))
                    {
                        if (count == 1)
                        {
                            showCustomerDtView(res);
                        }
                        else
                        {
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                                () => MessageBox.Show(Message.MESSAGE_NOSEARCHRESULT)));
                        }
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                                () => MessageBox.Show(Message.MESSAGE_NOSEARCHRESULT)));
                    }
                }
            }, "");
        }

        /// <summary>
        /// Loads one customer into the detail view. It records the sequence, clears the previous
        /// order history, decrypts and formats the phone number, decrypts the name and converts the
        /// totals. Captions and the two last figures are chosen by MmbsType. Switching to the
        /// detail view comes last, after every figure is in place.
        /// </summary>
        private void showCustomerDtView(GetCust_Res searchRes)
        {
            currentCustSeq = searchRes.custSeq;
            // The customer shown before keeps no orders on this customer's detail view.
            custOrderList = null;
            // The phone number is decrypted first and then formatted, so CustTelNo briefly holds
            // the unformatted value and raises two change notifications.
            CustTelNo = EncUtill.getAESDecString(searchRes.custTelNo);            
            CustTelNo = Util.GetTelNoFormattedString(CustTelNo);

            CustName = EncUtill.getAESDecString(searchRes.custName);
            TotalAmount = Convert.ToInt64(searchRes.totalOrderAmt);
            PosessionAmount = Convert.ToInt64(searchRes.usableAmt);
            StackCount = Convert.ToInt64(searchRes.saveCnt);

            if ("P".Equals(PosInfo.MmbsType))
            {
                PosessionAmountCaption = Message.CAPTION_HOLDINGPOINT;
                HoldingCountCaption = Message.CAPTION_REDEEMED;
                UsedCountCaption = Message.CAPTION_USEDCOUNT;
                // For "P" the two figures are point use amount and use count; for "S" they are
                // coupon counts. With any other type they keep their previous values.
                HoldingCount = Convert.ToInt64(searchRes.useAmt);
                UsedCount = Convert.ToInt64(searchRes.useCnt);
            }
            else if ("S".Equals(PosInfo.MmbsType))
            {
                PosessionAmountCaption = Message.CAPTION_HOLDINGSTAMP;
                HoldingCountCaption = Message.CAPTION_HOLDINGCOUPON;
                UsedCountCaption = Message.CAPTION_USEDCOUPONCOUNT;
                HoldingCount = Convert.ToInt64(searchRes.usableCouponCnt);
                UsedCount = Convert.ToInt64(searchRes.useCouponCnt);
            }

            // Setting this to false also sets MmbsDtViewVisible to true.
            MmbsListVisible = false;
        }

        //======================================================================================

        private void setYearSelectBox()
        {
            // Lists years from the current year down to 2018, newest first, so there are current
            // year minus 2017 items. Both selections start on the last item, 2018. If the current
            // year were 2017 or earlier, the list would be empty and both indexes would be -1.
            int year = DateTime.Now.Year;
            List<DateItem> list = new List<DateItem>();
            for (int i = year; i > 2017; i--)
            {
                DateItem date = new DateItem();
                date.DateString = i.ToString() + Message.CAPTION_YEAR;
                date.Value = i.ToString();
                list.Add(date);
            }
            YearList = list;
            SelectedStStartIndex = list.Count - 1;
            SelectedStEndIndex = list.Count - 1;
        }

        //  통계
        public string NewJoinCnt
        {
            get
            {
                return _NewJoinCnt;
            }

            set
            {
                _NewJoinCnt = value;
                OnPropertyChanged("NewJoinCnt");
            }
        }

        public string totalSaveAmt
        {
            get
            {
                return _totalSaveAmt;
            }

            set
            {
                _totalSaveAmt = value;
                OnPropertyChanged("totalSaveAmt");
            }
        }

        public string totalSaveCnt
        {
            get
            {
                return _totalSaveCnt;
            }

            set
            {
                _totalSaveCnt = value;
                OnPropertyChanged("totalSaveCnt");
            }
        }

        public string totalUseAmt
        {
            get
            {
                return _totalUseAmt;
            }

            set
            {
                _totalUseAmt = value;
                OnPropertyChanged("totalUseAmt");
            }
        }

        public string totalUseCnt
        {
            get
            {
                return _totalUseCnt;
            }

            set
            {
                _totalUseCnt = value;
                OnPropertyChanged("totalUseCnt");
            }
        }

        public string totalUseCp
        {
            get
            {
                return _totalUseCp;
            }

            set
            {
                _totalUseCp = value;
                OnPropertyChanged("totalUseCp");
            }
        }

        public bool HasMoreStatistics
        {
            get
            {
                return _HasMoreStatistics;
            }

            set
            {
                _HasMoreStatistics = value;
                OnPropertyChanged("HasMoreStatistics");
            }
        }

        public List<Src.Items.MmbsStatItem> mmbsStatList
        {
            get
            {
                return _mmbsStatList;
            }

            set
            {
                _mmbsStatList = value;
                OnPropertyChanged("mmbsStatList");
            }
        }

        //  통계 검색
        public bool MmsStsViewVisible
        {
            get
            {
                return _MmsStsViewVisible;
            }

            // Like MmbsListVisible, this setter forces the detail view's visibility to the
            // opposite value.
            set
            {
                _MmsStsViewVisible = value;
                MmbsDtViewVisible = !value;
                OnPropertyChanged("MmsStsViewVisible");
            }
        }

        public bool MmsStsStViewVisible
        {
            get
            {
                return _MmsStsStViewVisible;
            }

            set
            {
                _MmsStsStViewVisible = value;
                OnPropertyChanged("MmsStsStViewVisible");
            }
        }

        public DateTime StStartDate
        {
            get
            {
                return _StStartDate;
            }

            set
            {
                _StStartDate = value;
                OnPropertyChanged("StStartDate");
            }
        }

        public DateTime StEndDate
        {
            get
            {
                return _StEndDate;
            }

            set
            {
                _StEndDate = value;
                OnPropertyChanged("StEndDate");
            }
        }

        public ICommand ShowMoreStsCommand
        {
            get
            {
                return _ShowMoreStsCommand ?? (_ShowMoreStsCommand = new RelayCommand2(ShowMoreSts));
            }
        }

        private void ShowMoreSts()
        {
            // Requests the next page of the last validated statistics search.
            searchStatistic(true);
        }

        public ICommand SearchStatisticCommand
        {
            get
            {
                return _SearchStatisticCommand ?? (_SearchStatisticCommand = new RelayCommand2(ShowSearchStatistic));
            }
        }

        private void ShowSearchStatistic()
        {
            // Starts a new statistics search from page 1 with the current period settings.
            searchStatistic(false);
        }

        /// <summary>
        /// Builds or reuses a statistics request and fills the summary strings and the row list
        /// from the response. A fresh search validates the range, stores the request and replaces
        /// the rows. "Show more" sends the stored request for the next page, appends the rows and
        /// advances the counter after the response. For the "S" type the coupon-use total is
        /// recomputed over all shown rows.
        /// </summary>
        private void searchStatistic(bool isShowMore)
        {
            MmbsList_Req req = null;
            if (isShowMore)
            {
                // mmbsReqTempForShowMore is null until one fresh search has been built, so "show
                // more" before that throws. The page counter goes up only once the page has
                // arrived, so after a failed call the same page is asked for again.
                req = mmbsReqTempForShowMore;
                // Changes the stored request in place. For example, with statisticPage at 2 it now
                // asks for "3", and the counter follows only on success.
                mmbsReqTempForShowMore.pageNo = (statisticPage + 1).ToString();
            }
            else
            {
                statisticPage = 1;
                // Modes 0 and 1 format both dates with the pattern taken from DateTypeList; yearly
                // mode sends the chosen years' Value strings instead.
                if (SelectedDateTypeIdx != 2)
                {
                    req = new MmbsList_Req();
                    req.pageNo = statisticPage.ToString();
                    req.searchDateType = DateTypeList[SelectedDateTypeIdx].DateType;
                    req.searchStDate = StStartDate.ToString(DateTypeList[SelectedDateTypeIdx].DateTypeString);
                    req.searchEdDate = StEndDate.ToString(DateTypeList[SelectedDateTypeIdx].DateTypeString);
                }
                else
                {
                    req = new MmbsList_Req();
                    req.pageNo = statisticPage.ToString();
                    req.searchDateType = DateTypeList[SelectedDateTypeIdx].DateType;
                    req.searchStDate = YearList[SelectedStStartIndex].Value;                    
                    req.searchEdDate = YearList[SelectedStEndIndex].Value;
                }

                // Validation uses the date pickers and the mode index even in yearly mode, where
                // the request carries years from YearList instead.
                int dateCheckResult = Src.Util.checkDateValidation(StStartDate, StEndDate, SelectedDateTypeIdx);
                if (dateCheckResult == 1)
                {
                    PopupOpen(new Popup_CommonTitle(Message.MESSAGE_INVALIDDAYRANGE));
                    return;
                }
                else if (dateCheckResult == 2)
                {
                    PopupOpen(new Popup_CommonTitle(Message.MESSAGE_RANGEOVER30DAYS));
                    return;
                }

                // Stored only once its range is valid, so "show more" never pages a rejected
                // range.
                mmbsReqTempForShowMore = req;
            }


            APICaller.SendCallAsync<MmbsList_Res>(APIName.API_GET_MMBSLIST, req, (res) =>
            {
                if (APICaller.isSuccess(res.resultCode))
                {
                    // Counts get commas and a count caption. Amounts get commas here and a point
                    // or stamp unit below, according to MmbsType.
                    NewJoinCnt = Util.InsertComma(res.newJoinCnt) + Message.CAPTION_COUNT;
                    totalSaveAmt = Util.InsertComma(res.totalSaveAmt);
                    totalSaveCnt = Util.InsertComma(res.totalSaveCnt) + Message.CAPTION_COUNT;
                    totalUseCnt = Util.InsertComma(res.totalUseCnt) + Message.CAPTION_COUNT;
                    totalUseAmt = Util.InsertComma(res.totalUseAmt);
                    HasMoreStatistics = "Y".Equals(res.isNextPage);

                    if ("P".Equals(PosInfo.MmbsType))
                    {
                        totalSaveAmt += Message.CAPTION_POINTSTRING;
                        totalUseAmt += Message.CAPTION_POINTSTRING;
                    }
                    else if ("S".Equals(PosInfo.MmbsType))
                    {
                        // The coupon-use total is summed over every row shown, so after "show
                        // more" the earlier pages count as well as this response.
                        int tempCpUseCnt = 0;
                        // mmbsStatList still holds only the earlier pages at this point, because
                        // the new rows are appended below. For example, earlier rows with 2 and 3
                        // coupon uses and a new row with 4 give a total of 9.
                        foreach (MmbsStatItem item in isShowMore ? mmbsStatList.Concat(res.mmbsStatList) : res.mmbsStatList)
                        {
                            tempCpUseCnt += item.couponUseCnt;
                        }
                        totalUseCp = Util.InsertComma(tempCpUseCnt.ToString()) + Message.CAPTION_STAMPSTRING;
                        totalSaveAmt += Message.CAPTION_STAMPSTRING;
                        totalUseAmt += Message.CAPTION_STAMPSTRING;
                    }
                    if (isShowMore)
                    {
                        // Advanced only here, after a successful "show more", so statisticPage
                        // always matches the last page appended.
                        statisticPage++;
                        List<Src.Items.MmbsStatItem> list = new List<Src.Items.MmbsStatItem>();
                        list.AddRange(mmbsStatList);
                        list.AddRange(res.mmbsStatList);
                        mmbsStatList = list;
                    }
                    else
                    {
                        mmbsStatList = res.mmbsStatList;
                    }
                }
            }, "");
        }
        
        /// <summary>
        /// Password popup close: a confirm runs a fresh statistics search; a cancel goes back to
        /// the customer tab through refresh.
        /// </summary>
        private void loginPopupClosed(bool isConfirm)
        {
            if (isConfirm)
            {
                ShowSearchStatistic();
            }
            else
            {
                refresh();
            }
        }
    }
}
