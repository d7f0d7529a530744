/*
 * Backs a settlement screen with two tabs, order history and sales totals. It also shows an order
 * detail/cancel panel and prints receipts. Each search builds a request and sends it
 * asynchronously, then formats the result rows into bound properties. The first request of a
 * search is kept in orderReqTemp or salesListReqTemp so that "show more" can re-send it with the
 * next page number. The constructor and refresh load the terminal-code list first and chain an
 * order-history query once that list is set. Switching to the sales tab opens a password popup,
 * and its result decides whether sales are loaded or the screen is reset.
 */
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
using EVTELIN.Src;
using EVTELIN.Src.ApiObjects.Comn;
using EVTELIN.Src.ApiObjects.Req;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Comn;
using EVTELIN.Src.Items;
using EVTELIN.Src.Printing;
using EVTELIN.Globalization;
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.Components;
using EVTELIN.UIs.Components.Popup;

namespace EVTELIN.UIs.ViewModel
{
    /// <summary>
    /// Every setter reports changes through ViewModelBase.OnPropertyChanged. The constructor also
    /// subscribes this class to its own PropertyChanged, so setting SelectedIndex or
    /// SelectedDateTypeIdx runs ViewModel_PropertyChanged at once, inside the setter.
    /// </summary>
    public class Calculate_viewViewModel : ViewModelBase
    {
        #region Event

        /// <summary>
        /// Takes its handler from the constructor's openPopup argument. Error messages, password
        /// input, mail address and the cancel panel's popups are handed to it rather than shown by
        /// this class.
        /// </summary>
        public event PopupOpenHandler PopupOpen;
        #endregion

        #region None-Prperty
        /// <summary>
        /// Holds the last order-list request that passed validation. showMoreOdHist sends this same
        /// object with a higher pageNo, so paging keeps the original filters even after the user
        /// edits the search inputs.
        /// </summary>
        private GetOrderList_Req orderReqTemp = null;

        #region Order History List
        /// <summary>
        /// Selected tab: ViewModel_PropertyChanged treats 1 as the sales tab, and refresh and
        /// ShowSalesDt set 0 to return to order history.
        /// </summary>
        private int _SelectedIndex;
        private List<FixedCodeItem> _PosList;
        /// <summary>
        /// Holds either a terminal's fixed code or Message.CAPTION_ALL. Both searches turn
        /// CAPTION_ALL into the device's own fixed code plus checkEntire "Y".
        /// </summary>
        private string _SelectedFcd;
        private string _orderType;
        private string _totalPayAmt;
        private string _totalPayCnt;
        private string _orderListCnt;
        private string _CalcSearchingValue;
        private string _CalcSearchingOption;
        private string _CalcOptionTag;
        private int _CalcOptionValLength;
        private List<CalcSearchOptionItem> _CalcSearchOptionList;
        private string _TypeSearchingOption;
        private List<TypeSearchOptionItem> _TyepOptionList;
        private List<OrderListItem> _orderList;
        /// <summary>
        /// Last order-history page loaded. A new search resets it to 1, and it only grows after a
        /// "show more" page has arrived.
        /// </summary>
        private int odHistPageNo = 1;
        private bool _OnSmartOrderTabVisible;

        private ICommand _OrderHistCommand;
        /// <summary>
        /// Public and set from outside this class; printReceipt uses it as the index into
        /// orderList.
        /// </summary>
        public int orderHistRowIndex;
        private ICommand _ShowMoreOdHistCommand;
        private ICommand _ShowSalesDtCommand;
        private DateTime _OdListSelectedDate = DateTime.Now;
        private bool _OrderResultShow = true;
        private bool _HasMoreOdHist = false;
        /// <summary>
        /// Starts true, and its setter keeps _isOnnuriOrder as the opposite value.
        /// </summary>
        private bool _isEvdanorOrder = true;
        private bool _isOnnuriOrder = false;
        private Visibility _TabControlVisible = Visibility.Visible;

        private ICommand _DataClearCommand;

        private ICommand _PrintCommand;
        #endregion

        #region Sales List

        /// <summary>
        /// Public index into SalesList, set from outside this class and read by ShowSalesDt.
        /// </summary>
        public int salesRowIndex;

        /// <summary>
        /// Last sales page loaded; getSalesList handles it the same way as odHistPageNo.
        /// </summary>
        private int SalesListPage = 1;
        /// <summary>
        /// The last sales request whose date range passed validation; ShowMoreSaleList re-sends it
        /// with the next page number.
        /// </summary>
        private SalesList_Req salesListReqTemp;
        private DateTime _SalesListStDt = DateTime.Now;
        private DateTime _SalesListEdDt = DateTime.Now;
        private bool _HasMoreSalesList;
        /// <summary>
        /// Index into DateTypeList. Values 0 and 1 use the two date pickers, and 2 uses the year
        /// combo boxes backed by YearList.
        /// </summary>
        private int _SelectedDateTypeIdx;

        private Visibility _SalesDtColVisible = Visibility.Visible;
        private string _totalOrderAmt;
        private string _totalOrderCnt;
        private List<SalesListItem> _SalesList;
        private Visibility _SlDtPickerVisible = Visibility.Visible;
        private Visibility _SlDtPicker2Visible = Visibility.Visible;
        private Visibility _SlComBoxVisible = Visibility.Collapsed;
        /// <summary>
        /// Indices into YearList; because that list runs from the current year backwards, a higher
        /// index means an earlier year.
        /// </summary>
        private int _SelectedStDtIndex;
        private int _SelectedEdDtIndex;
        private List<DateItem> _YearList;

        private ICommand _ShowSaleListCommand;
        private ICommand _ShowMoreSaleListCommand;
        #endregion

        #region Cancel

        /// <summary>
        /// Holds the detail/cancel panel built by ShowCancelDetail; CancelDtVisible and
        /// TabControlVisible switch between it and the tabs.
        /// </summary>
        private UserControl _CancelDtContent;
        private Visibility _CancelDtVisible = Visibility.Collapsed;
        #endregion

        #endregion

        #region Constructer
        /// <summary>
        /// tbrh is passed by ref, so "+= refreshTab" changes the caller's own delegate variable;
        /// without ref only a local copy would gain the handler.
        /// </summary>
        public Calculate_viewViewModel(ref TabRefreshHandler tbrh, PopupOpenHandler openPopup)
        {
            tbrh += refreshTab;

            this.PopupOpen += openPopup;
            // Subscribed before the initial assignments below so that those assignments already
            // run the handler and set the date controls' visibility.
            this.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);

            //Basic Starts
            getPosFcdList(orderHist);
            // Runs ViewModel_PropertyChanged, which shows the first date picker and hides the
            // second picker and the year combo.
            SelectedDateTypeIdx = 0;
            // Fills YearList and resets both year indices, so the combo boxes have items before
            // the user first chooses the year mode.
            setYearSelectBox();


            // The CalcOption codes drive the CalcSearchingOption setter, and getOdHist uses them
            // to choose which request field gets the search value.
            CalcSearchOptionList = new List<CalcSearchOptionItem>() {
                new CalcSearchOptionItem(){Value = Message.CAPTION_ORDERSEQ, CalcOption = "O"}, new CalcSearchOptionItem(){Value = Message.CAPTION_TRANSERIAL, CalcOption = "A"}
            };
            // Goes through the setter, so the hint text, maximum length and cleared search value
            // are all set from the start.
            CalcSearchingOption = "O";


            // The type codes A, M, O and Q map to the channels "", evdanor, onnuri and qr in
            // getOdHist and getSalesList. "A" sends an empty channel.
            TypeOptionList = new List<TypeSearchOptionItem>(){
             new TypeSearchOptionItem(){Value = Message.CAPTION_ALL, TypeOption = "A"},new TypeSearchOptionItem(){Value = Message.CAPTION_MODNPAYORDERSTR, TypeOption = "M"}, new TypeSearchOptionItem(){Value = Message.CAPTION_ONNURIPAYORDERSTR, TypeOption = "O"}, new TypeSearchOptionItem(){Value = Message.CAPTION_QRSTR, TypeOption = "Q"}
            };
            // "A" leaves the channel empty, so the first searches are not filtered by payment
            // channel.
            TypeSearchingOption = "A";
            //Basic Starts

        }



        /// <summary>
        /// Reacts to this object's own property changes. For SelectedIndex 0 nothing happens here.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedIndex")
            {

                if (SelectedIndex == 0)
                {
                }
                else if (SelectedIndex == 1)
                {
                    // The event is raised synchronously, so this assignment re-enters this method
                    // for "SelectedDateTypeIdx" and sets the date controls before the lines below
                    // run.
                    SelectedDateTypeIdx = 0;
                    SalesListStDt = DateTime.Now;
                    SalesListEdDt = DateTime.Now;
                    SelectedEdDtIndex = 0;
                    SelectedStDtIndex = 0;

                    // The sales list is not requested here: loginPopupClosed loads it only when
                    // the password popup reports confirm, and otherwise returns to tab 0.
                    PopupOpen(new Popup_PasswordInput(loginPopupClosed));
                }

            }

            if (e.PropertyName == "SelectedDateTypeIdx")
            {
                // Each change of date type resets both dates to today, so a range picked in one
                // format is never sent in another.
                SalesListStDt = DateTime.Now;
                SalesListEdDt = DateTime.Now;

                if (SelectedDateTypeIdx == 0)
                {
                    SlComBoxVisible = Visibility.Collapsed;
                    SlDtPickerVisible = Visibility.Visible;
                    SlDtPicker2Visible = Visibility.Collapsed;
                }
                else if (SelectedDateTypeIdx == 1)
                {
                    SlComBoxVisible = Visibility.Collapsed;
                    SlDtPickerVisible = Visibility.Collapsed;
                    SlDtPicker2Visible = Visibility.Visible;
                }
                else if (SelectedDateTypeIdx == 2)
                {
                    SlComBoxVisible = Visibility.Visible;
                    SlDtPickerVisible = Visibility.Collapsed;
                    SlDtPicker2Visible = Visibility.Collapsed;

                    // Index 0 is the current year, since YearList starts with it.
                    SelectedEdDtIndex = 0;
                    SelectedStDtIndex = 0;
                }
            }
        }
        #endregion

        #region Property
        /// <summary>
        /// The setter raises the change even when the value is the same, so refresh's assignment of
        /// 0 always notifies the view.
        /// </summary>
        public int SelectedIndex
        {
            get => _SelectedIndex;
            set
            {
                _SelectedIndex = value;
                OnPropertyChanged("SelectedIndex");
            }
        }

        /// <summary>
        /// Called through the caller's TabRefreshHandler for any tab change. The cancel panel is
        /// always closed, but data is only reloaded when the index equals TABINDEX.CALC_TAB.
        /// </summary>
        private void refreshTab(int tabIndex)
        {
            CancelDtVisible = Visibility.Collapsed;
            TabControlVisible = Visibility.Visible;

            if (tabIndex == (int)TABINDEX.CALC_TAB)
            {
                refresh();
            }
        }

        /// <summary>
        /// Shared reset used by the data-clear command, the cancel panel's back callback and a
        /// cancelled password popup. It returns to the order-history tab, clears the search text,
        /// and reloads the terminal list, which then runs a fresh order search.
        /// </summary>
        private void refresh()
        {
            SelectedIndex = 0;
            CalcSearchingValue = string.Empty;
            CancelDtVisible = Visibility.Collapsed;
            TabControlVisible = Visibility.Visible;
            getPosFcdList(orderHist);
        }

        public DateTime OdListSelectedDate
        {
            get => _OdListSelectedDate;
            set
            {
                _OdListSelectedDate = value;
                OnPropertyChanged("OdListSelectedDate");
            }
        }


        public List<FixedCodeItem> PosList
        {
            get => _PosList;
            set
            {
                _PosList = value;
                OnPropertyChanged("PosList");
            }
        }

        public string SelectedFcd
        {
            get => _SelectedFcd;
            set
            {
                // Logs every assignment, including the automatic one made each time the terminal
                // list loads.
                Util.consoleLog("selecTedFcd : " + value);
                _SelectedFcd = value;
                OnPropertyChanged("SelectedFcd");
            }
        }


        public string orderType
        {
            get => _orderType;
            set
            {
                _orderType = value;
                OnPropertyChanged("orderType");
            }
        }
        public string totalPayAmt
        {
            get => _totalPayAmt;
            set
            {
                _totalPayAmt = value;
                OnPropertyChanged("totalPayAmt");
            }
        }
        public string totalPayCnt
        {
            get => _totalPayCnt;
            set
            {
                _totalPayCnt = value;
                OnPropertyChanged("totalPayCnt");
            }
        }

        public string orderListCnt
        {
            get => _orderListCnt;
            set
            {
                _orderListCnt = value;
                OnPropertyChanged("orderListCnt");
            }
        }

        public bool OrderResultShow
        {
            get => _OrderResultShow;
            set
            {
                _OrderResultShow = value;
                OnPropertyChanged("OrderResultShow");
            }
        }

        public bool HasMoreOdHist
        {
            get => _HasMoreOdHist;
            set
            {
                _HasMoreOdHist = value;
                OnPropertyChanged("HasMoreOdHist");
            }
        }

        public string CalcSearchingValue
        {
            get => _CalcSearchingValue;
            set
            {
                _CalcSearchingValue = value;
                OnPropertyChanged("CalcSearchingValue");
            }
        }

        public string CalcSearchingOption
        {
            get => _CalcSearchingOption;
            set
            {
                _CalcSearchingOption = value;
                OnPropertyChanged("CalcSearchingOption");

                // Both choices clear the entered value and end with a 25-character limit; only the
                // hint text in CalcOptionTag differs.
                if ("A".Equals(value))
                {
                    CalcOptionTag = Message.CAPTION_APPROVALINPUTTAG;
                    CalcOptionValLength = 25;
                    CalcSearchingValue = string.Empty;
                }
                else if ("O".Equals(value))
                {
                    CalcOptionTag = Message.CAPTION_ORDERSEQINPUTTAG;
                    CalcOptionValLength = 10;

                    CalcOptionValLength = 25;
                    CalcSearchingValue = string.Empty;
                }
            }
        }

        public string CalcOptionTag
        {
            get => _CalcOptionTag;
            set
            {
                _CalcOptionTag = value;
                OnPropertyChanged("CalcOptionTag");
            }
        }

        public int CalcOptionValLength
        {
            get => _CalcOptionValLength;
            set
            {
                _CalcOptionValLength = value;
                OnPropertyChanged("CalcOptionValLength");
            }
        }
        public List<CalcSearchOptionItem> CalcSearchOptionList
        {
            get => _CalcSearchOptionList;
            set
            {
                _CalcSearchOptionList = value;
                OnPropertyChanged("CalcSearchOptionList");
            }
        }

        public string TypeSearchingOption
        {
            get => _TypeSearchingOption;
            set
            {
                _TypeSearchingOption = value;
                OnPropertyChanged("TypeSearchingOption");
            }
        }

        public List<TypeSearchOptionItem> TypeOptionList
        {
            get => _TyepOptionList;
            set
            {
                _TyepOptionList = value;
                OnPropertyChanged("TypeOptionList");
            }
        }

        public List<OrderListItem> orderList
        {
            get => _orderList;
            set
            {
                _orderList = value;
                OnPropertyChanged("orderList");
            }
        }

        /// <summary>
        /// Flips IsOnnurOrder to the opposite value and calls ChangeData to reload before it raises
        /// its own change.
        /// </summary>
        public bool IsEvdanorOrder
        {
            get => _isEvdanorOrder;
            set
            {
                _isEvdanorOrder = value;
                IsOnnurOrder = !_isEvdanorOrder;

                ChangeData();

                OnPropertyChanged("IsEvdanorOrder");
            }
        }
        /// <summary>
        /// Only this flag changes here; IsEvdanorOrder is not updated from this side.
        /// </summary>
        public bool IsOnnurOrder
        {
            get => _isOnnuriOrder;
            set
            {
                _isOnnuriOrder = value;
                OnPropertyChanged("IsOnnurOrder");
            }
        }

        public bool OnSmartOrderTabVisible
        {
            get => _OnSmartOrderTabVisible;
            set
            {
                _OnSmartOrderTabVisible = value;
                OnPropertyChanged("OnSmartOrderTabVisible");
            }
        }

        public Visibility TabControlVisible
        {
            get => _TabControlVisible;
            set
            {
                _TabControlVisible = value;
                OnPropertyChanged("TabControlVisible");
            }
        }
        #endregion


        #region Command

        public ICommand OrderHistCommand
        {
            // Created lazily on first access, and the same command instance is returned
            // afterwards.
            get { return _OrderHistCommand ?? (_OrderHistCommand = new RelayCommand2(orderHist)); }
        }

        /// <summary>
        /// Always a fresh page-1 search. It is also the chained action that getPosFcdList runs
        /// after loading terminals.
        /// </summary>
        private void orderHist()
        {
            getOdHist(false);
        }


        /// <summary>
        /// 주문내역 상세 보기 조회
        /// </summary>
        /// <param name="rowIndex">Recycle View에 선택된 Index</param>
        public void ShowCancelDetail(int rowIndex)
        {
            // The row's values are copied into locals before the async call, so the callback uses
            // this row even if orderList is replaced while the request is pending. An index
            // outside orderList throws here.
            string currentOrderSeq = orderList[rowIndex].orderSeq;


            // Only an orderState of exactly "11" makes the panel cancelable; any other or null
            // state gives false.
            bool isCancelable = "11".Equals(orderList[rowIndex].orderState);

            string useOrStackAmount = orderList[rowIndex].UsedOrStackAmount;

            string finCd = orderList[rowIndex].finCd;
            string entryChannel = orderList[rowIndex].entryChannel;
            // By this point getOdHist has replaced the raw channel code with a display caption.
            string channel = orderList[rowIndex].channel; //결제수단 구분 (qr, evdanor, onnuri)


            Util.consoleLog("isCancelable :: " + isCancelable);

            GetDetailOrderInfo_Req req = new GetDetailOrderInfo_Req()
            {
                fixedCode = Util.PosInfo.FixedCode,
                orderSeq = currentOrderSeq,
                finCd = finCd
            };

            // Only a successful response opens the panel. The UI work is done through
            // Dispatcher.Invoke because it creates a UserControl on the UI thread.
            APICaller.SendCallAsync<CancelListItem>(APIName.API_GET_DETAILORDERINFO, req, delegate (CancelListItem res)
            {

                if (res.isSuccess())
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        // The response is overwritten with the row's orderSeq and entryChannel,
                        // and isEvdanorOrder is always set to true, before it is passed to the
                        // panel.
                        res.orderSeq = currentOrderSeq;
                        res.isEvdanorOrder = true;
                        res.entryChannel = entryChannel;
                        // BackToListCallback is handed to the panel so it can close itself and
                        // trigger a reload.
                        CancelDtContent = new Cancel_BottomArea(PopupOpen, res, BackToListCallback, isCancelable, useOrStackAmount);
                        CancelDtVisible = Visibility.Visible;
                        // Hidden rather than Collapsed, so the tab control keeps its layout space
                        // while the panel is shown.
                        TabControlVisible = Visibility.Hidden;
                    }));
                }
            },
             "");
        }

        /// <summary>
        /// Closes the panel and runs refresh, so the order list is queried again from page 1 with
        /// the search cleared.
        /// </summary>
        private void BackToListCallback()
        {
            CancelDtVisible = Visibility.Collapsed;
            TabControlVisible = Visibility.Visible;

            refresh();
        }



        public ICommand ShowMoreOdHistCommand
        {
            get { return _ShowMoreOdHistCommand ?? (_ShowMoreOdHistCommand = new RelayCommand2(showMoreOdHist)); }
        }

        /// <summary>
        /// Loads the next page using the request stored by the last fresh search.
        /// </summary>
        private void showMoreOdHist()
        {
            getOdHist(true);
        }

        /// <summary>
        /// 주문내역 조회
        /// </summary>
        private void getOdHist(bool isShowMore)
        {
            GetOrderList_Req req = null;

            //결제채널구분
            String channel = string.Empty;

            if (isShowMore)
            {
                // A page request is only possible after a first search has stored orderReqTemp.
                // The counter goes up only once the page has arrived, so after a failed call the
                // same page is asked for again.
                if (orderReqTemp == null)
                {
                    new Popup_CommonTitle(Message.CAPTION_APIERROR + "orderReqTemp Is Null");
                    return;
                }
                // The stored request object is changed in place. For example, with odHistPageNo at
                // 2 it asks for page "3", and the counter becomes 3 only if that page returns.
                orderReqTemp.pageNo = (odHistPageNo + 1).ToString();
                req = orderReqTemp;
            }
            else
            {
                // A fresh search always starts at page 1, so the counter from earlier paging is
                // discarded.
                odHistPageNo = 1;


                // The first PosList entry uses the caption itself as its fixedCode, which is why
                // the selection is compared with Message.CAPTION_ALL.
                if (Message.CAPTION_ALL.Equals(SelectedFcd))
                {
                    req = new GetOrderList_Req()
                    {
                        fixedCode = Util.PosInfo.FixedCode,  // 전체 일 경우는 내 FixedCode
                        checkEntire = "Y",                     // 전체조회
                        pageNo = odHistPageNo.ToString(),
                        searchDate = OdListSelectedDate.ToString("yyyyMMdd")
                    };
                }
                else
                {
                    req = new GetOrderList_Req()
                    {
                        fixedCode = SelectedFcd,
                        pageNo = odHistPageNo.ToString(),
                        searchDate = OdListSelectedDate.ToString("yyyyMMdd")
                    };
                }

                // The search value is optional. When it is given it must be at least 5 characters:
                // "1234" shows the CalcOptionTag hint and sends nothing, while "12345" is sent.
                if (!string.IsNullOrEmpty(CalcSearchingValue))
                {
                    if (CalcSearchingValue.Length < 5)
                    {
                        PopupOpen(new Popup_CommonTitle(CalcOptionTag));
                        return;
                    }
                    // 승인번호
                    if ("A".Equals(CalcSearchingOption))
                    {
                        req.creditTrans = CalcSearchingValue;
                    }
                    else
                    { // 거래번호 
                        req.debitTrans = CalcSearchingValue;
                    }
                }

                // Maps the type option to the request's channel; "A" or any other value leaves it
                // empty.
                if ("M".Equals(TypeSearchingOption))
                {
                    channel = "evdanor";
                }
                else if ("O".Equals(TypeSearchingOption))
                {
                    channel = "onnuri"; //온누리결제
                }
                else if ("Q".Equals(TypeSearchingOption))
                {
                    channel = "qr"; //QR결제
                }

                req.channel = channel;
                // Stored only after validation has passed, so a rejected short search leaves the
                // previous request in place for "show more".
                orderReqTemp = req;
            }


            // The callback updates properties without a dispatcher. A successful response with
            // zero orders only clears OrderResultShow and leaves the previous list, totals and
            // HasMoreOdHist as they were.
            APICaller.SendCallAsync<GetOrderList_Res>(APIName.API_GET_ORDERLIST, req, delegate (GetOrderList_Res res)
            {

                if (APICaller.isSuccess(res.resultCode))
                {
                    if (res != null)
                    {
                        if (res.orderListCnt == 0)
                        {
                            OrderResultShow = false;
                            return;
                        }
                        OrderResultShow = true;

                        // Only an isNextPage of exactly "Y" enables "show more".
                        HasMoreOdHist = "Y".Equals(res.isNextPage);

                        // Appending "" turns the numeric totals into strings before
                        // Util.InsertComma formats them and the currency and count captions are
                        // added.
                        totalPayAmt = Util.InsertComma(res.totalPayAmt + "") + Message.CAPTION_CURRENCYSTRING;
                        totalPayCnt = Util.InsertComma(res.totalPayCnt + "") + Message.CAPTION_COUNT;
                        orderListCnt = res.totalOrderCnt + "";

                        foreach (OrderListItem item in res.orderList)
                        {
                            string orderSeqTail = string.IsNullOrEmpty(item.orderSeq) ? string.Empty : item.orderSeq.Substring(item.orderSeq.Length - 5, 5);
                            // The display cell shows the converted order date, then on a new line
                            // the transaction serial in parentheses.
                            item.orderDate_Seq = Util.ConvertToDateString(item.orderDate) + Environment.NewLine + "(" + item.payTransSerial + ")";

                            // Used amounts get a "-" prefix and saved amounts a "+" prefix in
                            // front of the comma-formatted value. Empty or "0" values are left as
                            // they are.
                            if (!string.IsNullOrEmpty(item.useAmt) && !("0".Equals(item.useAmt)))
                            {
                                item.useAmt = "-" + Util.InsertComma(item.useAmt);
                            }

                            if (!string.IsNullOrEmpty(item.saveAmt) && !("0".Equals(item.saveAmt)))
                            {
                                item.saveAmt = "+" + Util.InsertComma(item.saveAmt);
                            }
                            // Combines the two: both present gives "save/use", such as
                            // "+300/-1,500". Only one present gives that one alone, and neither
                            // gives an empty string.
                            if (!string.IsNullOrEmpty(item.useAmt) && !("0".Equals(item.useAmt)) && !string.IsNullOrEmpty(item.saveAmt) && !("0".Equals(item.saveAmt)))
                            {
                                item.UsedOrStackAmount = item.saveAmt + "/" + item.useAmt;
                            }
                            else if (!string.IsNullOrEmpty(item.useAmt) && !("0".Equals(item.useAmt)) && (string.IsNullOrEmpty(item.saveAmt) || "0".Equals(item.saveAmt)))
                            {
                                item.UsedOrStackAmount = item.useAmt;
                            }
                            else if ((string.IsNullOrEmpty(item.useAmt) || "0".Equals(item.useAmt)) && (!string.IsNullOrEmpty(item.saveAmt) && !("0".Equals(item.saveAmt))))
                            {
                                item.UsedOrStackAmount = item.saveAmt;
                            }
                            else
                            {
                                item.UsedOrStackAmount = string.Empty;
                            }




                            // For a cancelled order the amount is negated and the used and saved
                            // signs are reversed, so the row shows the reversal of the original
                            // payment.
                            if ("Y".Equals(item.isCancel))
                            {
                                item.amount = "-" + Util.InsertComma(item.amount);
                                item.useAmt = item.useAmt.Replace("-", "+");
                                item.saveAmt = item.saveAmt.Replace("+", "-");
                                item.payReqAmt = "-" + item.payReqAmt;
                                
                                if (!string.IsNullOrEmpty(item.UsedOrStackAmount))
                                {
                                    // The two signs are swapped through the placeholders "@" and
                                    // "#". For example, "+300/-1,500" becomes "-300/+1,500". Two
                                    // direct Replace calls would leave both parts with the same
                                    // sign.
                                    item.UsedOrStackAmount = item.UsedOrStackAmount.Replace("-", "@");
                                    item.UsedOrStackAmount = item.UsedOrStackAmount.Replace("+", "#");
                                    item.UsedOrStackAmount = item.UsedOrStackAmount.Replace("#", "-");
                                    item.UsedOrStackAmount = item.UsedOrStackAmount.Replace("@", "+");
                                }

                            }
                            else
                            {
                                // Non-cancelled amounts are only comma-formatted, without a sign.
                                item.amount = Util.InsertComma(item.amount);
                            }


                            // Raw channel codes are replaced by display captions. Any later reader
                            // of item.channel, such as ShowCancelDetail, therefore sees the
                            // caption.
                            if (item.channel == "qr") item.channel = Message.CAPTION_QRSTR;
                            else if (item.channel == "evdanor") item.channel = Message.CAPTION_MODNPAYORDERSTR;
                            else if (item.channel == "onnuri") item.channel = Message.CAPTION_ONNURIPAYORDERSTR;

                            
                        }

                        // The counter is only advanced here, after a page has arrived. A new
                        // combined list is assigned so the property setter raises a change for the
                        // new reference.
                        if (isShowMore)
                        {
                            odHistPageNo++;
                            List<OrderListItem> temp = new List<OrderListItem>();
                            temp.AddRange(orderList);
                            temp.AddRange(res.orderList);

                            orderList = temp;
                        }
                        else
                        {
                            // A fresh search replaces the list with the returned rows.
                            orderList = res.orderList;
                        }



                    }


                }
            },
            "");

        }

        /// <summary>
        /// 단말기 번호 조회  
        /// </summary>
        private void getPosFcdList(Action chainAction)
        {

            // Cleared first so the terminal selector is empty while the new list loads.
            this.PosList = null;

            // Exceptions thrown while starting the call are logged with their stack trace and sent
            // to Sentry through App.fnExceptionSendSentry.
            try
            {
                APICaller.SendCallAsync<FixedCode_Res>(
     APIName.API_GET_FIXEDCODELIST,
     new ComnVO(),
     delegate (FixedCode_Res res)
     {
         // Failed result codes are ignored here without any popup.
         if (APICaller.isSuccess(res.resultCode))
         {
             if (res != null)
             {
                 Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                 {
                     int selectedIndex = 0;

                     List<FixedCodeItem> fcdList = new List<FixedCodeItem>();
                     // The "all terminals" entry comes first, with the caption as both its code
                     // and its text, which the searches check for.
                     fcdList.Add(new FixedCodeItem() { fixedCode = Message.CAPTION_ALL, Value = Message.CAPTION_ALL });

                     foreach (var value_index in res.fixedCodeList.Select((val, i) => new { i, val }))
                     {
                         FixedCodeItem item = new FixedCodeItem() { fixedCode = value_index.val };

                         // Only the displayed Value of the device's own terminal gets the
                         // CAPTION_NOWUSING suffix; fixedCode stays the raw code, so requests send
                         // the plain code.
                         if (Util.PosInfo.FixedCode.Equals(value_index.val))
                         {
                             item.Value = value_index.val + Message.CAPTION_NOWUSING;
                             selectedIndex = value_index.i;
                         }
                         else
                         {
                             item.Value = value_index.val;
                         }

                         fcdList.Add(item);
                     }

                     this.PosList = fcdList;
                     // Each reload selects the "all" entry, so refresh, ChangeData and the
                     // constructor always reset the terminal filter.
                     this.SelectedFcd = fcdList[0].fixedCode;
                     Util.consoleLog("SELEDTED_FCD SET :: " + this.SelectedFcd);
                 }));

                 // Runs after Dispatcher.Invoke has returned, which is synchronous. PosList and
                 // SelectedFcd are therefore already set when the chained orderHist builds its
                 // request.
                 if (chainAction != null)
                 {
                     chainAction();
                 }
             }
             else
             {
                 Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                 {
                     PopupOpen(new Popup_CommonTitle(res.resultMsg));
                 }));
             }
         }
     },
     "");
            }
            catch (Exception ex)
            {
                Util.consoleLog(ex.StackTrace);
                App.fnExceptionSendSentry(ex);
            }
        }
        #endregion


        #region Sales List

        public bool HasMoreSalesList
        {
            get => _HasMoreSalesList;
            set
            {
                _HasMoreSalesList = value;
                OnPropertyChanged("HasMoreSalesList");
            }
        }
        public DateTime SalesListStDt
        {
            get => _SalesListStDt;
            set
            {
                _SalesListStDt = value;
                OnPropertyChanged("SalesListStDt");
            }
        }
        public DateTime SalesListEdDt
        {
            get => _SalesListEdDt;
            set
            {
                _SalesListEdDt = value;
                OnPropertyChanged("SalesListEdDt");
            }
        }

        /// <summary>
        /// Read from Util on each access. Each entry supplies the DateType code sent to the server
        /// and the format string applied to the picked dates.
        /// </summary>
        public List<DateTypeItem> DateTypeList
        {
            get => Src.Util.DateTypeList;
        }

        public Visibility SalesDtColVisible
        {
            get => _SalesDtColVisible;
            set
            {
                _SalesDtColVisible = value;
                OnPropertyChanged("SalesDtColVisible");
            }
        }

        /// <summary>
        /// Setting this runs ViewModel_PropertyChanged, which resets both dates and switches which
        /// date controls are visible.
        /// </summary>
        public int SelectedDateTypeIdx
        {
            get => _SelectedDateTypeIdx;
            set
            {
                _SelectedDateTypeIdx = value;
                OnPropertyChanged("SelectedDateTypeIdx");
            }
        }

        public string totalOrderAmt
        {
            get => _totalOrderAmt;
            set
            {
                _totalOrderAmt = value;
                OnPropertyChanged("totalOrderAmt");
            }
        }
        public string totalOrderCnt
        {
            get => _totalOrderCnt;
            set
            {
                _totalOrderCnt = value;
                OnPropertyChanged("totalOrderCnt");
            }
        }
        public List<SalesListItem> SalesList
        {
            get => _SalesList;
            set
            {
                _SalesList = value;
                OnPropertyChanged("SalesList");
            }
        }
        public Visibility SlDtPickerVisible
        {
            get => _SlDtPickerVisible;
            set
            {
                _SlDtPickerVisible = value;
                OnPropertyChanged("SlDtPickerVisible");
            }
        }
        public Visibility SlDtPicker2Visible
        {
            get => _SlDtPicker2Visible;
            set
            {
                _SlDtPicker2Visible = value;
                OnPropertyChanged("SlDtPicker2Visible");
            }
        }
        public Visibility SlComBoxVisible
        {
            get => _SlComBoxVisible;
            set
            {
                _SlComBoxVisible = value;
                OnPropertyChanged("SlComBoxVisible");
            }
        }

        public int SelectedStDtIndex
        {
            get => _SelectedStDtIndex;
            set
            {
                _SelectedStDtIndex = value;
                OnPropertyChanged("SelectedStDtIndex");
            }
        }

        public int SelectedEdDtIndex
        {
            get => _SelectedEdDtIndex;
            set
            {
                _SelectedEdDtIndex = value;
                OnPropertyChanged("SelectedEdDtIndex");
            }
        }

        public List<DateItem> YearList
        {
            get => _YearList;
            set
            {
                _YearList = value;
                OnPropertyChanged("YearList");
            }
        }

        public ICommand ShowSaleListCommand
        {
            // Created lazily, like the other commands; it runs a fresh page-1 sales query.
            get { return _ShowSaleListCommand ?? (_ShowSaleListCommand = new RelayCommand2(ShowSaleList)); }
        }

        public ICommand ShowMoreSaleListCommand
        {
            get { return _ShowMoreSaleListCommand ?? (_ShowMoreSaleListCommand = new RelayCommand2(ShowMoreSaleList)); }
        }


        /// <summary>
        /// Result of the password popup opened when the sales tab is selected: confirm loads page 1
        /// of sales, and anything else goes back to the order-history tab through refresh.
        /// </summary>
        private void loginPopupClosed(bool isConfirm)
        {
            if (isConfirm)
            {
                getSalesList(false);

            }
            else
            {
                refresh();
            }

        }



        /// <summary>
        /// 매출조회
        /// </summary>
        private void getSalesList(bool isShowMore)
        {
            SalesList_Req req = null;
            string channel = string.Empty;

            if (isShowMore)
            {
                // The counter goes up only once the page has arrived, so after a failed call the
                // same page is asked for again.
                salesListReqTemp.pageNo = (SalesListPage + 1).ToString();
                // As with order history, the stored request object is re-sent with its pageNo
                // changed in place.
                req = salesListReqTemp;
            }
            else
            {
                SalesListPage = 1;

                // By default the selected terminal is queried alone with checkEntire "N". The
                // "all" entry switches to the device's own code with "Y".
                string fixedCode = this.SelectedFcd;
                string checkEntire = "N";
                int dateValidation = 0;


                if (Message.CAPTION_ALL.Equals(this.SelectedFcd))
                {
                    fixedCode = Util.PosInfo.FixedCode;
                    checkEntire = "Y";
                }

                // Types 0 and 1 format the picked dates with the type's format string. Type 2
                // sends the Value strings of the chosen YearList entries.
                if (SelectedDateTypeIdx != 2)
                {
                    req = new SalesList_Req()
                    {
                        pageNo = SalesListPage.ToString(),
                        fixedCode = fixedCode,                                               // 단말기 번호
                        checkEntire = checkEntire,                                           // 전체조회 : Y, 아니면 : N
                        searchDateType = DateTypeList[SelectedDateTypeIdx].DateType,         // 날짜 구분 (D:일, M:월, Y:년)
                        searchStDate = SalesListStDt.ToString(DateTypeList[SelectedDateTypeIdx].DateTypeString),   // 조회일자
                        searchEdDate = SalesListEdDt.ToString(DateTypeList[SelectedDateTypeIdx].DateTypeString)
                    };

                    // Util.checkDateValidation returns codes that are handled below: 1 and 2 each
                    // show a message and stop, and 0 lets the request go out.
                    dateValidation = Util.checkDateValidation(SalesListStDt, SalesListEdDt, SelectedDateTypeIdx);
                }
                else
                {
                    req = new SalesList_Req()
                    {
                        pageNo = SalesListPage.ToString(),
                        fixedCode = fixedCode,                                               // 단말기 번호
                        checkEntire = checkEntire,                                           // 전체조회 : Y, 아니면 : N
                        searchDateType = DateTypeList[SelectedDateTypeIdx].DateType,         // 날짜 구분 (D:일, M:월, Y:년)
                        searchStDate = YearList[SelectedStDtIndex].Value,
                        searchEdDate = YearList[SelectedEdDtIndex].Value
                    };

                    // YearList runs backwards, so a larger end index is an earlier year. For
                    // example, start index 0 (current year) with end index 1 (previous year) gives
                    // 1 and is rejected.
                    dateValidation = (SelectedEdDtIndex > SelectedStDtIndex) ? 1 : 0;
                }



                // Besides the channel, orderType receives the matching caption for display; "A" or
                // any other value clears it.
                if ("M".Equals(TypeSearchingOption))
                {
                    channel = "evdanor";
                    orderType = Message.CAPTION_MODNPAYORDERSTR;

                }
                else if ("O".Equals(TypeSearchingOption))
                {
                    channel = "onnuri"; //온누리결제
                    orderType = Message.CAPTION_ONNURIPAYORDERSTR;
                }
                else if ("Q".Equals(TypeSearchingOption))
                {
                    channel = "qr"; //QR결제
                    orderType = Message.CAPTION_QRSTR;
                }
                else
                    orderType = string.Empty;

                req.channel = channel;

                // Validation runs after the request is built but before it is stored or sent.
                if (dateValidation == 1)
                {
                    PopupOpen(new Popup_CommonTitle(Message.MESSAGE_INVALIDDAYRANGE));
                    return;
                }
                else if (dateValidation == 2)
                {
                    PopupOpen(new Popup_CommonTitle(Message.MESSAGE_RANGEOVER30DAYS));
                    return;
                }

                // The request is stored only once its range is valid, so "show more" never pages
                // a rejected range.
                salesListReqTemp = req;
            }


            // Only successful responses update the view. Unlike order history, there is no
            // separate branch for an empty result.
            APICaller.SendCallAsync<SalesList_Res>(APIName.API_GET_SALESLIST, req, delegate (SalesList_Res res) {
                if (APICaller.isSuccess(res.resultCode))
                {
                    if (res != null)
                    {
                        totalOrderAmt = Util.InsertComma(res.totalOrderAmt) + Message.CAPTION_CURRENCYSTRING;
                        totalOrderCnt = Util.InsertComma(res.totalOrderCnt) + Message.CAPTION_COUNT;

                        HasMoreSalesList = "Y".Equals(res.isNextPage);

                        foreach (SalesListItem item in res.salesList)
                        {
                            item.salesAmt = Util.InsertComma(item.salesAmt);
                            item.salesCnt = Util.InsertComma(item.salesCnt);

                            // Only day-type rows get their date reformatted to yyyy.MM.dd. The
                            // date column's visibility is set inside the loop, so with no rows it
                            // keeps its previous state.
                            if ("D".Equals(req.searchDateType))
                            {
                                item.salesDate = Util.ConvertToDateString(item.salesDate, "yyyy.MM.dd");
                                SalesDtColVisible = Visibility.Visible;
                            }
                            else if ("M".Equals(req.searchDateType))
                            {
                                SalesDtColVisible = Visibility.Collapsed;
                            }
                            else
                            {
                                SalesDtColVisible = Visibility.Collapsed;
                            }
                        }

                        // Pages are appended into a new list, and the counter only advances after
                        // the page has arrived.
                        if (isShowMore)
                        {
                            SalesListPage++;
                            List<SalesListItem> temp = new List<SalesListItem>();
                            temp.AddRange(SalesList);
                            temp.AddRange(res.salesList);

                            SalesList = temp;
                        }
                        else
                        {
                            SalesList = res.salesList;
                        }
                    }
                }
            }, "");



        }

        /// <summary>
        /// Repeats the constructor's start sequence: reload terminals and chain a fresh order
        /// search, reset the date type, and rebuild the year list.
        /// </summary>
        private void ChangeData()
        {
            getPosFcdList(orderHist);

            SelectedDateTypeIdx = 0;
            setYearSelectBox();
        }

        private void ShowMoreSaleList()
        {
            getSalesList(true);
        }


        private void ShowSaleList()
        {
            getSalesList(false);
        }
        #endregion


        #region SalesDt Command

        public ICommand ShowSalesDtCommand
        {
            get { return _ShowSalesDtCommand ?? (_ShowSalesDtCommand = new RelayCommand2(ShowSalesDt)); }
        }


        /// <summary>
        /// Jumps from a sales row to that day's order history. The row's salesDate must be in
        /// yyyy.MM.dd form, which only day-type results are given when they are formatted.
        /// </summary>
        private void ShowSalesDt()
        {
            SelectedIndex = 0;
            OdListSelectedDate = DateTime.ParseExact(SalesList[salesRowIndex].salesDate, "yyyy.MM.dd", null);
            orderHist();
        }

        /// <summary>
        /// Builds the year choices from the current year down to 2018 inclusive. For example, a
        /// current year of 2020 gives 2020, 2019 and 2018, each labelled with CAPTION_YEAR.
        /// </summary>
        private void setYearSelectBox()
        {
            int currentYear = DateTime.Now.Year;
            List<DateItem> yearList = new List<DateItem>();
            int i;
            for (i = currentYear; i > 2017; i--)
            {
                DateItem item = new DateItem();

                if (i == 0)
                {
                    item.DateString = "선택";
                    item.Value = i + "";
                }
                else
                {
                    item.DateString = i + Message.CAPTION_YEAR;
                    item.Value = i + "";

                    yearList.Add(item);
                }
            }

            YearList = yearList;

            // The backing fields are written directly, so no change notification is raised for the
            // two indices here.
            _SelectedStDtIndex = 0;
            _SelectedEdDtIndex = 0;
        }
        #endregion



        #region Cancel Area
        public UserControl CancelDtContent
        {
            get => _CancelDtContent;
            set
            {
                _CancelDtContent = value;
                OnPropertyChanged("CancelDtContent");
            }
        }

        public Visibility CancelDtVisible
        {
            get => _CancelDtVisible;
            set
            {
                _CancelDtVisible = value;
                OnPropertyChanged("CancelDtVisible");
            }
        }
        #endregion

        #region Data Clear
        public ICommand DataClearCommand
        {
            // Runs refresh, which clears the search and reloads from the terminal list.
            get { return _DataClearCommand ?? (_DataClearCommand = new RelayCommand2(refresh)); }
        }
        #endregion
        #region Printing
        public ICommand PrintCommand => _PrintCommand ?? (_PrintCommand = new RelayCommand2(printReceipt));

        /// <summary>
        /// Printing for the selected row is started first and may finish asynchronously. The
        /// mail-address popup for the same order is then opened with the current IsEvdanorOrder
        /// flag.
        /// </summary>
        private void printReceipt()
        {
            string orderSeq = orderList[orderHistRowIndex].orderSeq;
            CheckPrint(true, orderHistRowIndex);
            PopupOpen(new Popup_MailAddress(PopupOpen, orderSeq, IsEvdanorOrder));
        }

        /// <summary>
        /// item carries the row index as an object and is converted with Convert.ToInt32;
        /// printReceipt passes orderHistRowIndex.
        /// </summary>
        private void CheckPrint(bool isConfirm, Object item)
        {
            int index = Convert.ToInt32(item);
            OrderListItem orderItem = orderList[index];
            // Orders with an entry channel other than "000" or empty are printed from the server's
            // menu order: a paid order its receipt, a cancelled one (isCancel "Y") its cancel
            // receipt. Other orders print a card receipt built locally.
            if (!string.IsNullOrEmpty(orderItem.entryChannel) && !orderItem.entryChannel.Equals("000"))
            {
                // The server's menu order is fetched, its paymentInfoList is copied from the
                // response, and printing is queued on the thread pool so the callback itself does
                // not wait for the printer.
                APICaller.SendCallAsync<GetMenuOrder_Res>(
                    APIName.API_GET_MENUORDERINFO,
                    new GetMenuOrder_Req()
                    {
                        fixedCode = Util.PosInfo.FixedCode,
                        orderSeq = orderItem.orderSeq
                    },
                    delegate (GetMenuOrder_Res res)
                    {
                        // If the response has no menuOrder, nothing is printed and no message is
                        // shown.
                        if (res.menuOrder != null)
                        {
                            res.menuOrder.paymentInfoList = res.paymentInfoList;
                            ThreadPool.QueueUserWorkItem(
                                delegate (Object THREADCONTEXT)
                                {
                                    if ("Y".Equals(orderItem.isCancel))
                                        Util.printManager.PrintCancelReceipt(res.menuOrder);
                                    else
                                        Util.printManager.PrintReceipt(res.menuOrder);
                                }
                            );

                        }
                    }
                     , "");
            }
            else
            {
                Print(isConfirm, item);
            }

        }

        /// <summary>
        /// Builds a card receipt from the already formatted list row, so every amount has its
        /// commas removed again before parsing.
        /// </summary>
        private void Print(bool isConfirm, Object item)
        {

            int index = Convert.ToInt32(item);
            OrderListItem orderItem = orderList[index];

            if (orderItem.amount.StartsWith(Message.CAPTION_CANCEL))
            {
                // Changes the row held in orderList itself, removing a leading CAPTION_CANCEL from
                // its amount.
                orderItem.amount = orderItem.amount.Replace(Message.CAPTION_CANCEL, "");
            }

            int savePoint;
            // A failed TryParse leaves the value at 0. A cancelled row keeps its sign, so
            // "-11,000" parses to -11000.
            int.TryParse(Src.Util.removeComma(orderItem.saveAmt), out savePoint);

            int usePoint;
            int.TryParse(Src.Util.removeComma(orderItem.useAmt), out usePoint);

            int amount;
            int.TryParse(Src.Util.removeComma(orderItem.amount), out amount);

            int actuaPaymentAmount;
            int.TryParse(Src.Util.removeComma(orderItem.payReqAmt), out actuaPaymentAmount);

            // Integer division by 11. For example, 11000 gives a tax of 1000 and a totalTax of
            // 10000, while 10000 gives a tax of 909 and a totalTax of 9091.
            int tax = amount / 11;


            string installment = Message.CAPTION_PAYINFULL;
            // "00" prints the pay-in-full caption. Any other value is parsed and followed by the
            // month caption, so "03" becomes 3 and an unparsable value becomes 0.
            if (!"00".Equals(orderItem.installment))
            {
                int iInstallment;
                int.TryParse(orderItem.installment, out iInstallment);
                installment = iInstallment + Message.CAPTION_MONTHCOUNT;
            }

            // prtType is POINT for membership type "P", STAMP for "S" and 0 otherwise. The saved
            // amount fills both savePoint and saveStamp.
            var printItem = new PrintItem()
            {
                totalTax = amount - tax,
                tax = tax,
                amount = amount,
                installment = installment,
                otc = orderItem.payTransSerial,
                fixedCode = Util.PosInfo.FixedCode,
                aff_name = Util.PosInfo.affName,
                aff_tel = Util.PosInfo.affTelNo,
                aff_own_name = Util.PosInfo.affOwName,
                aff_addr = Util.PosInfo.affAddr,
                payDate = orderItem.orderDate,
                cardsaName = orderItem.finName,
                cardsaNo = orderItem.finCd,
                prtType = "P".Equals(Util.PosInfo.MmbsType) ? (int)MmbsType.POINT : "S".Equals(Util.PosInfo.MmbsType) ? (int)MmbsType.STAMP : 0,
                BizNo = Util.PosInfo.Bizno,
                savePoint = savePoint,
                saveStamp = savePoint,
                usePoint = usePoint,
                ownPoint = 0,
                ownStamp = 0,
                orderSeq = orderItem.orderSeq,
                showHoldAmt = false,
                actuaPaymentAmount = actuaPaymentAmount
            };

            // Nothing is printed unless isConfirm is true and an item was given; printReceipt
            // always passes true and a boxed index.
            if (isConfirm && item != null)
            {

                Util.printManager.PrintData(printItem);
            }
        }

        #endregion
    }
}
