/*
 * Backs a WPF billing page by holding the amount, installment choice and point or stamp figures
 * the view binds to, and by running the payment. The constructor builds the installment lists and
 * uses BillingMode to either wait for input or, for 금액우선거래, start paying at once with the
 * message's amount. Setting Amount or UseAmt recomputes PayReqAmt and SaveAmt, so these setters
 * chain into one another and read shared fields such as couponUseAmt, usedCouponCnt and
 * _SaveStampAmt. Payment runs on a thread-pool thread and returns to the UI through
 * Application.Current.Dispatcher. Customer data comes in through customerRegCallback and getCust,
 * which fill the membership fields before Amount is reapplied.
 */
using EVTELIN.Globalization;
using EVTELIN.Src;
using EVTELIN.Src.Comn;
using EVTELIN.Src.DllApiObject.Mq;
using EVTELIN.Src.Items;
using EVTELIN.Src.Printing;
using static EVTELIN.Src.Util;
using EVTELIN.UIs.Comn;
using EVTELIN.UIs.Components.Popup;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace EVTELIN.UIs.ViewModel
{
    /// <summary>
    /// Each bound property raises its change notification by a literal name, so renaming a property
    /// also means changing the string in its setter.
    /// </summary>
    class BillingPageViewModel : PageViewModelBase
    {
        /// <summary>
        /// Customer key sent with the GetCust and SendAuth requests. It is set by
        /// customerRegCallback and replaced by the server's value in getCust's stamp branch;
        /// paymentAsyncNm reads mq.custSeq instead.
        /// </summary>
        private string custSeq;
        /// <summary>
        /// Message passed to the constructor. It supplies amount and installment for 금액우선거래, the
        /// order number for both send paths, and custSeq for payment. sendPrice and Print check it
        /// for null, but the 금액우선거래 branch and paymentAsyncNm need it non-null.
        /// </summary>
        private MqMessage mq;

        /// <summary>
        /// Decides which path payment() takes: the two 금액등록 modes send the price only, and every
        /// other mode sends the full payment.
        /// </summary>
        private BillingMode mode;


        /*필요한 리스트*/
        List<InstallmentItem> ListPayInFull;
        /// <summary>
        /// ListPayInFull holds only the "00" lump-sum item; ListInstallment holds that same
        /// instance plus the codes "02" to "36".
        /// </summary>
        List<InstallmentItem> ListInstallment;

        #region property
        private bool _AutoStampVisible = true;
        /// <summary>
        /// The setter always sets ManualStampVisible to the opposite value, so exactly one stamp
        /// panel is shown.
        /// </summary>
        public bool AutoStampVisible
        {
            get {
                return _AutoStampVisible;
            }

            set {
                _AutoStampVisible = value;
                ManualStampVisible = !value;
                OnPropertyChanged("AutoStampVisible");
            }
        }

        private bool _ManualStampVisible = false;
        public bool ManualStampVisible
        {
            get {
                return _ManualStampVisible;
            }

            set {
                _ManualStampVisible = value;
                OnPropertyChanged("ManualStampVisible");
            }
        }

        /// <summary>
        /// Util.RestartForLogout runs only if the user confirms the popup.
        /// </summary>
        internal override void LogOut()
        {
            Util.consoleLog("BillingPageViewModel_LogOut");
            showPopup(new Popup_CommonDblBtn("", Message.MESSAGE_LOGOUTCONFIRM, Util.RestartForLogout));
        }

        private string _CustTelNo;
        private string _CustName;
        /// <summary>
        /// The point and stamp panels start hidden and are shown by initializeMemberShipComp after
        /// a customer lookup. The common panel starts visible and is hidden by the constructor when
        /// PosInfo.MmbsType is "N".
        /// </summary>
        private System.Windows.Visibility _MmbsPointVisible = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _MmbsStampVisible = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _MmbsCommonVisible = System.Windows.Visibility.Visible;
        private string _UsableCouponCnt;
        private string _HoldCaption;
        private string _SaveCaption;
        private string _UseCaption;
        private ICommand _PaymentCommand;
        private ICommand _CancelCommand;
        private ICommand _WebBrowserOpenCommand;
        private ICommand memAuthCommand;

        public System.Windows.Visibility MmbsPointVisible
        {
            get {
                return _MmbsPointVisible;
            }
            set {
                _MmbsPointVisible = value;
                OnPropertyChanged("MmbsPointVisible");
            }
        }

        public System.Windows.Visibility MmbsStampVisible
        {
            get {
                return _MmbsStampVisible;
            }
            set {
                _MmbsStampVisible = value;
                OnPropertyChanged("MmbsStampVisible");
            }
        }

        public System.Windows.Visibility MmbsCommonVisible
        {
            get {
                return _MmbsCommonVisible;
            }
            set {
                _MmbsCommonVisible = value;
                OnPropertyChanged("MmbsCommonVisible");
            }
        }

        public string CustTelNo
        {
            get {
                return _CustTelNo;
            }
            set {
                _CustTelNo = value;
                OnPropertyChanged("CustTelNo");
            }
        }

        public string CustName
        {
            get {
                return _CustName;
            }
            set {
                _CustName = value;
                OnPropertyChanged("CustName");
            }
        }

        /// <summary>
        /// The getter appends a caption to the count, so code that needs the number parses the raw
        /// _UsableCouponCnt field instead, as getCust and changeCpn do.
        /// </summary>
        public string UsableCouponCnt
        {
            get {
                return _UsableCouponCnt + Message.CAPTION_STAMPSTRING;
            }
            set {
                _UsableCouponCnt = value;
                OnPropertyChanged("UsableCouponCnt");
            }
        }

        public string HoldCaption
        {
            get {
                return _HoldCaption;
            }
            set {
                _HoldCaption = value;
                OnPropertyChanged("HoldCaption");
            }
        }

        public string SaveCaption
        {
            get {
                return _SaveCaption;
            }
            set {
                _SaveCaption = value;
                OnPropertyChanged("SaveCaption");
            }
        }

        public string UseCaption
        {
            get {
                return _UseCaption;
            }
            set {
                _UseCaption = value;
                OnPropertyChanged("UseCaption");
            }
        }
        #endregion

        public BillingPageViewModel(MqMessage mq, BillingMode mode, UIElement modalParent) : base(modalParent)
        {
            UiUtill.closeLoadingPopup();

            // This must run before the switch below, which reads InstallmentList[0]; at that point
            // the list is ListPayInFull, so index 0 is the "00" lump-sum item.
            loadInsComboboxItem();

            this.mq = mq;
            this.mode = mode;

            if("N".Equals(PosInfo.MmbsType))
            {
                MmbsCommonVisible = System.Windows.Visibility.Collapsed;
            }

            switch(mode)
            {
                case BillingMode.금액등록:
                case BillingMode.금액등록_QR:
                    SelectedInst = InstallmentList[0].Installment;
                    break;

                // Amount is set first because its setter may swap the list and, for amounts under
                // 50000, force SelectedInst to "00"; mq.installment then overwrites that choice.
                // paymentNm starts the payment at once, with no user action.
                case BillingMode.금액우선거래:
                    Amount = mq.amount;
                    SelectedInst = mq.installment;
                    paymentNm();
                    break;

                case BillingMode.선인증거래:
                    SelectedInst = InstallmentList[0].Installment;
                    break;
            }
        }

        /// <summary>
        /// Only "P" and "S" change anything; any other membership type leaves both panels hidden
        /// and the captions unset.
        /// </summary>
        private void initializeMemberShipComp ()
        {
            if("P".Equals(PosInfo.MmbsType))
            {
                MmbsPointVisible = System.Windows.Visibility.Visible;

                HoldCaption = Message.CAPTION_HOLDPOINT;
                SaveCaption = Message.CAPTION_EARNED;
                UseCaption = Message.CAPTION_REDEEMED;
            }
            else if ("S".Equals(PosInfo.MmbsType))
            {
                MmbsStampVisible = System.Windows.Visibility.Visible;

                HoldCaption = Message.CAPTION_HOLDSTAMP;
                SaveCaption = Message.CAPTION_STAMPEARNED;
                UseCaption = Message.CAPTION_USESTAMP;
            }
        }
        /// <summary>
        /// A non-string custSeq becomes null through the as-cast. After a successful lookup, the
        /// continuation shows the membership panel and then assigns Amount its own raw value so the
        /// setter reruns with the fetched coupon and stamp data. It must run in this order because
        /// the Amount setter checks MmbsPointVisible.
        /// </summary>
        internal void customerRegCallback(bool isConfrim, object custSeq)
        {
            if (isConfrim)
            {
                string custSeqs = custSeq as string;

                this.custSeq = custSeqs;
                getCust(() => {
                    initializeMemberShipComp();
                    Amount = _Amount;
                });
            }
        }
        /// <summary>
        /// Builds both lists once: the lump-sum item, then months 2 to 36, so there is no one-month
        /// option. For example, i = 3 gives Installment "03" with Value "3" plus the month caption.
        /// </summary>
        private void loadInsComboboxItem()
        {
            int maxInstallment = 36;



            ListPayInFull = new List<InstallmentItem>();
            ListInstallment = new List<InstallmentItem>();

            var insPayFull = new InstallmentItem { Installment = "00", Value = Message.CAPTION_PAYINFULL };
            ListPayInFull.Add(insPayFull);
            ListInstallment.Add(insPayFull);

            for (int i = 2; i < maxInstallment + 1; i++)
            {
                ListInstallment.Add(new InstallmentItem { Installment = i.ToString("D2"), Value = i.ToString() + Message.CAPTION_MONTHCOUNT });
            }


            // Starts with lump-sum only; the Amount setter switches to ListInstallment once the
            // amount reaches 50000.
            InstallmentList = ListPayInFull;            //일반 칩결제
        }

        #region 고객조회
        /// <summary>
        /// Asynchronous lookup. The callback acts only on a success result code, so on failure
        /// neither the fields nor the action passed in are touched. Name and phone arrive encrypted
        /// and are decrypted with EncUtill.getAESDecString.
        /// </summary>
        public void getCust(Action action)
        {
            // api 호출
            var req = new Src.ApiObjects.Req.GetCust_Req
            {
                custSeq = custSeq
            };
            APICaller.SendCallAsync<Src.ApiObjects.Res.GetCust_Res>(APIName.API_GET_CUST, req, (Src.ApiObjects.Res.GetCust_Res res) =>
            {
                if (APICaller.isSuccess(res.resultCode))
                {
                    CustName = EncUtill.getAESDecString(res.custName);
                    string telNo = EncUtill.getAESDecString(res.custTelNo);

                    CustTelNo = "(" + Util.GetTelNoFormattedString(telNo) + ")";


                    // Empty counts default to "0" so that the Convert.ToInt32 calls below and in
                    // procCouponAmt get numeric text.
                    stampCompCnt = string.IsNullOrEmpty(res.stampCompCnt) ? "0" : res.stampCompCnt;

                    // This has to be set before the stamp branch, because that branch reads
                    // _UsableCouponCnt.
                    UsableCouponCnt = string.IsNullOrEmpty(res.usableCouponCnt) ? "0" : res.usableCouponCnt;


                    if ("P".Equals(PosInfo.MmbsType))
                    {
                        UsableAmt = res.usableAmt;
                    }
                    else if ("S".Equals(PosInfo.MmbsType))
                    {
                        // Usable stamps are the held stamps minus the stamps tied up in coupons.
                        // Example: usableAmt 25, 2 coupons and stampCompCnt 10 give 25 − 20 = 5.
                        UsableAmt = System.Convert.ToString(System.Convert.ToInt32(res.usableAmt) - System.Convert.ToInt32(_UsableCouponCnt) * System.Convert.ToInt32(stampCompCnt));

                        couponUseAmt = res.couponUseAmt;
                        couponName = res.couponName;
                        
                        stampSaveType = res.stampSaveType;
                        stampIssueType = res.stampIssueType;

                        CouponUseAmt = "[" + res.couponUseAmt + "원]";

                        custSeq = res.custSeq;

                        // Issue type "D" switches the page from the automatic stamp panel to the
                        // manual one.
                        if ("D".Equals(stampIssueType))
                        {
                            autoOrManualStamp();
                        }


                        // Type "A" stores the money per stamp in _SaveStampAmt and reapplies
                        // Amount, whose setter calls procCouponAmt. Example: 10000 per stamp with
                        // an amount of 35000 and no coupon saves 3 stamps. Other types park the
                        // value in _SaveAmtTemp, which the setters copy into SaveAmt when
                        // PosInfo.StampSaveType is "C".
                        if ("A".Equals(stampSaveType))
                        {
                            SaveAmt = "0";
                            _SaveStampAmt = System.Convert.ToInt32(res.stampSaveConValue);
                            Amount = _Amount;
                        }
                        else
                        {
                            SaveAmt = "0";
                            _SaveAmtTemp = res.stampSaveConValue;
                        }



                    }

                    else
                    {
                        // Customers with neither point nor stamp membership show an empty usable
                        // amount.
                        UsableAmt = "";
                    }

                    action?.Invoke();
                }
            }, "");
        }
        #endregion
        #region 결제처리 필드
        /// <summary>
        /// Each command is created on first read and cached, so the view always binds to the same
        /// instance.
        /// </summary>
        public ICommand PaymentCommand
        {
            get {
                return _PaymentCommand
                    ?? (_PaymentCommand = new RelayCommand2(payment));
            }
        }

        /// <summary>
        /// Unparsable amounts count as 0. The check rejects a total under 10 and a positive request
        /// amount under 10, but lets a request amount of 0 through. Example: total 5 is rejected,
        /// and total 1000 with PayReqAmt 5 is rejected, while total 1000 with PayReqAmt 0 proceeds.
        /// </summary>
        public void payment()
        {
            int totalAmt;
            int.TryParse(_Amount, out totalAmt);

            int PayReqAmt;
            int.TryParse(this._PayReqAmt, out PayReqAmt);

            if (totalAmt < 10 || (PayReqAmt > 0 && PayReqAmt < 10))
            {
                showPopup(new Popup_CommonTitle(Message.MESSAGE_PRICEUNDER10));
            }
            else if (mode == BillingMode.금액등록)
            {
                // Both registration modes send the price on a pool thread behind a waiting popup;
                // every other mode stops the order refresh timer and pays through paymentNm.
                UiUtill.showPaymentWaiting();
                System.Threading.ThreadPool.QueueUserWorkItem(sendPrice);
            }
            else if (mode == BillingMode.금액등록_QR)
            {
                UiUtill.showPaymentWaiting();
                System.Threading.ThreadPool.QueueUserWorkItem(sendPrice);
            }
            else
            {
                ((PosMain)Application.Current.MainWindow).StopOrderRefreshTimer();
                paymentNm();
            }


        }

        /// <summary>
        /// Runs on a pool thread, and its argument is ignored. Success needs both the SUCCESS
        /// result code and ret == 0; only then are the amount and installment stored in Util's
        /// static fields and the page navigated, on the UI thread through the Dispatcher.
        /// </summary>
        private void sendPrice(object dummy)
        {
            try
            {

                string ResultMsg;
                string cause;

                string orderSeq = string.Empty;

                if (mq != null)
                {
                    orderSeq = mq.orderSeq;
                }

                int ret;
                string KssResult, KssReplyCode, resultCode;

                ret = DllHandler.Instance.SendOrderInfo(SelectedInst, _Amount, orderSeq, out KssResult, out KssReplyCode, out cause, out resultCode, out ResultMsg);

                if (Extensions.GetCode(RCNAME.SUCCESS).Equals(resultCode) && ret == 0)
                {
                    Util.TempPrice = _Amount;
                    Util.installmentTemp = SelectedInst;/////////////default 설정

                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        App.Navigation.Navigate("MainTabPage");
                    }));

                }
                else
                {
                    var parsedMsg = "(" + resultCode + " / " + ret.ToString() + ")";
                    // This particular result code makes the DLL run InitForExe again with
                    // PosInfo.FixedCode before the error is shown; its three outputs are
                    // discarded.
                    if ("0102090".Equals(resultCode))
                    {
                        string toss1, toss2, toss3;
                        DllHandler.Instance.InitForExe(PosInfo.FixedCode, out toss1, out toss2, out toss3);
                    }

                    UiUtill.closeLoadingPopup();
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        // The same text, tagged with the method name, is shown to the user and
                        // sent to Sentry.
                        showPopup(new Popup_CommonTitle(ResultMsg + Util.parseCauseMsg(cause)));
                        App.fnMessgeSendSentry(ResultMsg + Util.parseCauseMsg(cause) + "(BillingPageViewModel sendPrice)");
                    }));
                }
            }
            catch (Exception e)
            {
                // Exceptions on the pool thread are reported, then handled like a failed call: the
                // waiting popup is closed and an error is shown.
                App.fnExceptionSendSentry(e);
                UiUtill.closeLoadingPopup();
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    showPopup(new Popup_CommonTitle(Message.CAPTION_ERROR_COMMON));
                }));
            }
        }
        #endregion

        #region API 결제처리
        /// <summary>
        /// The loading popup opens on the calling thread before the work is queued, so it is
        /// visible while SendPayData runs.
        /// </summary>
        private void paymentNm()
        {
            UiUtill.showLoadingPopup();
            System.Threading.ThreadPool.QueueUserWorkItem(paymentAsyncNm);
        }

        [Obsolete("멤버십 임시 비활성화")]
        public void paymentAsyncPoint(object argument)
        {

        }

        [Obsolete("멤버십 임시 비활성화")]
        public void paymentAsyncStamp(object args)
        {

        }

        /// <summary>
        /// Sends the payment with membership type "N" and zero save, use and discount amounts,
        /// whatever PosInfo.MmbsType is. _PayReqAmt goes in both as the third argument and as the
        /// pay amount.
        /// </summary>
        public void paymentAsyncNm(object arg)
        {
            try
            {
                string cause;
                string resultMsg;

                Src.DllApiObject.PayOrder_Req req = new Src.DllApiObject.PayOrder_Req();
                req.orderSeq = mq.orderSeq;
                req.custSeq = mq.custSeq.ToString();
                req.stuffList = "";
                req.installment = SelectedInst;
                req.mmbsType = "N";
                req.isSaveOnly = "N";
                req.saveAmt = "0";
                req.useAmt = "0";
                req.disAmt = "0";

                string point = _PayReqAmt;

                var ret = 0;

                string tranSeq, tranTime, finCode, finName, orderApprovalInfo, orderType, resultCode;

                ret = DllHandler.Instance.SendPayData(
                    req.orderSeq,
                    req.stuffList,
                    point,
                    req.mmbsType,
                    req.isSaveOnly,
                    req.custSeq,
                    req.useAmt,
                    req.disAmt,
                    req.saveAmt,
                    _PayReqAmt,
                    req.installment,
                    out tranSeq, out tranTime, out finCode, out finName, out orderApprovalInfo, out orderType,
                    out cause, out resultCode, out resultMsg
                );

                // Only ret == 0 counts as success here, with no result-code check.
                // Dispatcher.Invoke is synchronous, so the result popup is queued on the UI thread
                // before Print runs on this pool thread.
                if (ret == 0)
                {
                    Src.DllApiObject.PayOrder_Res dllPayRes = new Src.DllApiObject.PayOrder_Res();
                    dllPayRes.tranSerial = tranSeq;
                    dllPayRes.tranDate = tranTime;
                    dllPayRes.finCd = finCode;
                    dllPayRes.orderApprovalInfo = orderApprovalInfo;
                    dllPayRes.orderType = orderType;

                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        showPopup(new Popup_PayResultNoMembership());
                    }));

                    // Print reads the current state fields, so the receipt reflects whatever
                    // Amount, UseAmt and SaveAmt hold at this moment.
                    Print(finCode, finName, tranTime, tranSeq);
                }
                else if (ret != 0)
                {
                    var parsedMsg = "(" + resultCode + " / " + ret.ToString() + ")";

                    // The login-required code makes the DLL run InitForExe again and then still
                    // falls through to the generic error popup. The other listed code shows a
                    // fixed message and returns before that popup.
                    if (Extensions.GetCode(RCNAME.LOGIN_REQUIRED).Equals(resultCode))
                    {
                        string toss1, toss2, toss3;
                        DllHandler.Instance.InitForExe(PosInfo.FixedCode, out toss1, out toss2, out toss3);
                    }
                    else if ("0102091" == resultCode)
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                        {
                            showPopup(new Popup_CommonTitle(Message.MESSAGE_UNAUTHORIZEDSTATUS));
                            App.fnMessgeSendSentry(Message.MESSAGE_UNAUTHORIZEDSTATUS + "(BillingPageViewModel paymentAsyncNm)");
                        }));

                        return;
                    }
                    
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        string tOrdSeq,  tResultMsg;
                        Util.parseCauseData(cause, out tOrdSeq, out tResultMsg);
                        showPopup(new Popup_CommonTitle(resultMsg + Util.parseCauseMsg(cause)));

                        App.fnMessgeSendSentry(resultMsg + Util.parseCauseMsg(cause) + "(BillingPageViewModel paymentAsyncNm)");

                    }));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported to Sentry, then handled like a failed payment: the
                // loading popup is closed and a common error is shown.
                App.fnExceptionSendSentry(ex);
                UiUtill.closeLoadingPopup();
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    showPopup(new Popup_CommonTitle(Message.CAPTION_ERROR_COMMON));
                }));
            }
        }

        #endregion

        #region 결제취소

        public ICommand CancelCommand
        {
            get {
                return _CancelCommand
                    ?? (_CancelCommand = new RelayCommand2(Cancel));
            }
        }

        /// <summary>
        /// ResetCurrentOrder runs only if the user confirms.
        /// </summary>
        public void Cancel()
        {
            /*확인*/
            showPopup(new Popup_CommonDblBtn(String.Empty, Message.MESSAGE_RESETNOTICE, ResetCurrentOrder));
        }
        #endregion

        #region 홈페이지 열기
        public ICommand WebBrowserOpenCommand
        {
            get {
                return _WebBrowserOpenCommand
                    ?? (_WebBrowserOpenCommand = new RelayCommand2(WebBrowserOpen));
            }
        }

        /// <summary>
        /// The Dispatcher call lets this be invoked from any thread; Invoke blocks until the main
        /// window has handled it.
        /// </summary>
        public void WebBrowserOpen()
        {
            //홈페이지 열기
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => { ((PosMain)Application.Current.MainWindow).webbrowserOpen(); }));
        }

        #endregion

        #region 결제 창 해제
        /// <summary>
        /// Resets every waiting order in the DLL. A nonzero return shows and reports the error, but
        /// navigation to MainTabPage happens in either case.
        /// </summary>
        private void ResetCurrentOrder()
        {
            ((PosMain)Application.Current.MainWindow).StopOrderRefreshTimer();
            string orderResult, outCause, ResultMsg;
            if (DllHandler.Instance.ResetAllWaitingOrders(out outCause, out orderResult, out ResultMsg) != 0)
            {
                showPopup(new Popup_CommonTitle(ResultMsg + Util.parseCauseMsg(outCause)));
                App.fnMessgeSendSentry(ResultMsg + Util.parseCauseMsg(outCause) + "(BillingPageViewModel ResetCurrentOrder)");
            }
            App.Navigation.Navigate("MainTabPage");
        }
        #endregion

        #region 회원인증호출

        public ICommand MemAuthCommand
        {
            get {
                return memAuthCommand
                    ?? (memAuthCommand = new RelayCommand2(memAuth));
            }
        }

        /// <summary>
        /// Passes showPopup so the confirm popup can open further popups, together with the phone
        /// number as displayed, in parentheses.
        /// </summary>
        public void memAuth()
        {
            showPopup(new Popup_AuthSendConfirm(showPopup, authSendConfirmClosed, CustTelNo));
        }
        #endregion

        #region 가맹점 아이디 표시

        public string affText
        {
            get
            {
                return string.Format(PosInfo.affName);
            }
        }

        /// <summary>
        /// Fills the caption's placeholder with PosInfo.FixedCode.
        /// </summary>
        public string statusLabelText
        {
            get
            {
                return string.Format(Message.CAPTION_FIXEDCODE_STATUS, PosInfo.FixedCode);
            }
        }

        #endregion

        #region 할부/선인증/취소 팝업창 오픈닫기
        private string _SelectedInst;
        private InstallmentItem _SelectedInsItem;

        /// <summary>
        /// Two-digit installment code: "00" for lump sum or "02" to "36". It is sent to the DLL and
        /// parsed back to a number by Print.
        /// </summary>
        public string SelectedInst
        {
            get
            {
                return _SelectedInst;
            }

            set
            {
                _SelectedInst = value;
                OnPropertyChanged("SelectedInst");
            }
        }

        public InstallmentItem SelectedInsItem
        {
            get
            {
                return _SelectedInsItem;
            }

            set
            {
                _SelectedInsItem = value;
                OnPropertyChanged("SelectedInsItem");
            }
        }


        #endregion

        #region 회원인증닫기
        /// <summary>
        /// If the user wants authentication, an auth number is requested and, on success only,
        /// Popup_AuthConf is shown on the UI thread. If the request fails nothing is shown and the
        /// button stays. Declining hides the button, which through its setter shows the input area.
        /// </summary>
        private void authSendConfirmClosed(bool needAuth)
        {
            if (needAuth)
            {
                // api 호출
                var req = new Src.ApiObjects.Req.SendAuth_Req
                {
                    custSeq = custSeq
                };
                APICaller.SendCallAsync<Src.ApiObjects.Res.SendAuth_Res>(APIName.API_GET_AUTHNUM, req, (Src.ApiObjects.Res.SendAuth_Res res) =>
                {
                    if (APICaller.isSuccess(res.resultCode))
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => {
                            showPopup(new Popup_AuthConf(res.authNum, authConfPopupClosed));
                        }));
                    }
                }, "");
            }
            else
            {
                AuthBtnVisible = false;
            }
        }

        /// <summary>
        /// Closing the confirmation popup hides the auth button whether or not it was confirmed.
        /// </summary>
        private void authConfPopupClosed(bool isConfirm)
        {
            AuthBtnVisible = false;
        }
        #endregion

        #region 쿠폰 목록 활성화

        private ICommand changeCouponCommand;
        public ICommand ChangeCouponCommand
        {
            get {
                return changeCouponCommand
                    ?? (changeCouponCommand = new RelayCommand2(changeCpn));
            }
        }

        /// <summary>
        /// The available count is parsed from the raw field without its caption suffix; unparsable
        /// text gives 0.
        /// </summary>
        public void changeCpn()
        {
            int AvailableCnt;
            int.TryParse(_UsableCouponCnt, out AvailableCnt);
            showPopup(new Popup_Coupon(changeControlForClosePopup, AvailableCnt, couponName));
        }

        /// <summary>
        /// A cancelled popup changes nothing. On confirm, the returned object's text is used as the
        /// coupon count.
        /// </summary>
        private void changeControlForClosePopup(bool isConfirm, object useCoupon)     //쿠폰창 닫기
        {
            if (!isConfirm)
                return;

            procCouponAmt(useCoupon.ToString());

            AuthBtnVisible = false;
        }

        /*쿠폰으로 가능한 금액 state값 연산 처리*/
        private void procCouponAmt(string couponCount)
        {
            // Example: couponUseAmt 3000 and count 2 give UseAmt 6000 and a label "name
            // 2개(-6,000)" built from the comma-formatted getter. The UseAmt setter also recomputes
            // PayReqAmt, which is overwritten below.
            usedCouponCnt = couponCount;           //적용할 스템프
            UseAmt = System.Convert.ToString(System.Convert.ToInt32(couponUseAmt) * System.Convert.ToInt32(usedCouponCnt));
            ViewSelectedCoupon = couponName + " " + usedCouponCnt + "개(-" + UseAmt + ")";



            // This reads the raw _UseAmt that the UseAmt setter just stored, so it has to come
            // after that assignment. Example: 20000 − 6000 = 14000, and a negative result becomes
            // "0".
            int reqAmt = _nAmount - System.Convert.ToInt32(_UseAmt);
            PayReqAmt = System.Convert.ToString(reqAmt > 0 ? reqAmt : 0);

            if (_SaveStampAmt > 0)
            {
                // Integer division gives whole stamps, for example 14000 / 5000 = 2. With
                // _SaveStampAmt at 0 the block is skipped, which avoids dividing by zero and
                // leaves SaveAmt unchanged.
                _SaveStampCount = reqAmt / _SaveStampAmt;
                SaveAmt = System.Convert.ToString(_SaveStampCount < 0? 0: _SaveStampCount);
            }

            // Example: 2 coupons with stampCompCnt 10 show 20 stamps used.
            UseStampCount = System.Convert.ToString(System.Convert.ToInt32(usedCouponCnt) * System.Convert.ToInt32(stampCompCnt));

        }


        #endregion

        #region 기본 필드
        private bool _AuthBtnVisible = true;
        private bool _AuthInputVisible = false;

        /// <summary>
        /// The setter always sets AuthInputVisible to the opposite value, so the button and the
        /// input area swap places.
        /// </summary>
        public bool AuthBtnVisible
        {
            get {
                return _AuthBtnVisible;
            }

            set {
                _AuthBtnVisible = value;
                AuthInputVisible = !value;
                OnPropertyChanged("AuthBtnVisible");
            }
        }

        public bool AuthInputVisible
        {
            get {
                return _AuthInputVisible;
            }

            set {
                _AuthInputVisible = value;
                OnPropertyChanged("AuthInputVisible");
            }
        }

        private int _nAmount = 0;
        private string _Amount = "";
        /// <summary>
        /// Central recalculation point: the getter adds commas for display, while the setter stores
        /// the raw digits and recomputes the installment list, PayReqAmt and SaveAmt.
        /// </summary>
        public string Amount
        {
            get {
                return Util.InsertComma(_Amount);
            }

            set {
                //숫자이외 문자 거름
                _Amount = Util.removeComma(value);
                // _nAmount becomes 0 when the text is not an integer; procCouponAmt reads it.
                int.TryParse(_Amount, out _nAmount);

                int amount, useAmount, payReqAmount;
                double saveAmount;

                // All three values must parse, or the else branch resets PayReqAmt and SaveAmt to
                // "0". An empty amount therefore zeroes both.
                if ((int.TryParse(_Amount, out amount) && int.TryParse(_UseAmt, out useAmount) && double.TryParse(_SaveAmt, out saveAmount)))
                {

                    // 5만원부터할부가능
                    if (amount >= 50000)
                        InstallmentList = ListInstallment;
                    else
                    {
                        // Below 50000 only the lump-sum list exists, so the selection is reset to
                        // "00". From 50000 up the full list is offered and the current selection
                        // is kept.
                        InstallmentList = ListPayInFull;
                        SelectedInst = InstallmentList[0].Installment;
                    }

                    if ("S".Equals(PosInfo.MmbsType))
                    {
                        int tCouponUseAmt = System.Convert.ToInt32(couponUseAmt);
                        int tUsedCouponCnt = System.Convert.ToInt32(usedCouponCnt);

                        // Example: 20000 − 2 × 3000 = 14000. A negative payable becomes "0" in the
                        // PayReqAmt setter.
                        int payable = amount - tUsedCouponCnt * tCouponUseAmt;
                        PayReqAmt = payable.ToString();

                        // For the proportional type "C", the stored save value applies only while
                        // something is left to pay.
                        if ("C".Equals(PosInfo.StampSaveType))     //금액비례
                        {
                            if (payable > 0)
                                SaveAmt = _SaveAmtTemp;
                            else
                                SaveAmt = "0";
                        }
                    }
                    else
                    {
                        // Point and other types subtract the use amount directly, for example
                        // 10000 − 1500 = 8500.
                        PayReqAmt = (amount - useAmount).ToString();
                    }

                    // Reads back the value after the PayReqAmt setter has clamped it, so
                    // payReqAmount is never negative here.
                    if (int.TryParse(this._PayReqAmt, out payReqAmount))
                    {
                        if (payReqAmount < 0 && "".Equals(this._PayReqAmt))
                            PayReqAmt = "0";
                    }

                    // Points are the request amount times PosInfo.PointSaveRate, truncated at the
                    // decimal point. Example: 8500 × 0.015 = 127.5 gives "127", and any result
                    // under 1 gives "0".
                    if (MmbsPointVisible == System.Windows.Visibility.Visible)
                    {
                        saveAmount = payReqAmount * PosInfo.PointSaveRate;
                        if (saveAmount < 1)
                            saveAmount = 0;
                        string[] sAmt = saveAmount.ToString().Split('.');
                        SaveAmt = sAmt[0];
                    }

                    // For type "A", procCouponAmt runs again so the stamp count follows the new
                    // amount.
                    if ("A".Equals(stampSaveType))
                    {
                        procCouponAmt(usedCouponCnt.ToString());
                    }


                }
                else
                {
                    PayReqAmt = "0";
                    SaveAmt = "0";
                }

                OnPropertyChanged("Amount");
            }
        }

        /// <summary>
        /// _SaveAmt holds raw digits for StampMinus, StampPlus and Print. _SaveAmtTemp holds the
        /// server value for type "C". _SaveStampAmt is the money per stamp for type "A", where 0
        /// disables the count.
        /// </summary>
        private string _SaveAmt = "0";
        private string _SaveAmtTemp = "0";
        private int _SaveStampCount = 0;
        private int _SaveStampAmt = 0;
        public string SaveAmt
        {
            get {
                return Util.InsertComma(_SaveAmt.ToString());
            }
            set {
                _SaveAmt = Util.removeComma(value);
                OnPropertyChanged("SaveAmt");
            }
        }

        private int _nUseStampCount = 0;
        private string _UseStampCount = "0";
        /// <summary>
        /// Keeps the text and its parsed number; text that does not parse leaves the number at 0.
        /// </summary>
        public string UseStampCount
        {
            get {
                return _UseStampCount;
            }
            set {
                //숫자이외 문자 거름
                int.TryParse(value, out _nUseStampCount);
                _UseStampCount = value;
                OnPropertyChanged("UseStampCount");
            }
        }

        private int _nUseAmt = 0;
        private string _UseAmt = "0";
        /// <summary>
        /// Mirrors the Amount recalculation without the list switch or the procCouponAmt call. Its
        /// point branch tests PosInfo.MmbsType rather than panel visibility and clamps only
        /// negative save amounts to 0.
        /// </summary>
        public string UseAmt
        {
            get {
                return Util.InsertComma(_UseAmt);
            }

            set {
                //숫자이외 문자 거름
                _UseAmt = Util.removeComma(value);
                int.TryParse(_UseAmt, out _nUseAmt);
                int amount, useAmount, payReqAmount;
                double saveAmount;
                if ((int.TryParse(_Amount, out amount) && int.TryParse(_UseAmt, out useAmount) && double.TryParse(_SaveAmt, out saveAmount)))
                {
                    if ("S".Equals(PosInfo.MmbsType))
                    {
                        int tCouponUseAmt = System.Convert.ToInt32(couponUseAmt);
                        int tUsedCouponCnt = System.Convert.ToInt32(usedCouponCnt);

                        int payable = amount - tUsedCouponCnt * tCouponUseAmt;

                        PayReqAmt = payable.ToString();

                        if ("C".Equals(PosInfo.StampSaveType))     //금액비례
                        {
                            if (payable > 0)
                                SaveAmt = _SaveAmtTemp;
                            else 
                                SaveAmt = "0";
                        }
                    }
                    else
                    {
                        PayReqAmt = (amount - useAmount).ToString();
                    }


                    if (int.TryParse(this._PayReqAmt, out payReqAmount))
                    {
                        //음수면 0으로 강제 치환
                        if (payReqAmount < 0 && "".Equals(this._PayReqAmt))
                            PayReqAmt = "0";
                    }
                    if ("P".Equals(PosInfo.MmbsType))
                    {
                        saveAmount = payReqAmount * PosInfo.PointSaveRate;
                        if (saveAmount < 0)
                            saveAmount = 0;
                        string[] sAmt = saveAmount.ToString().Split('.');
                        SaveAmt = sAmt[0];
                    }
                }
                OnPropertyChanged("UseAmt");
            }
        }

        private string _PayReqAmt = "0";
        /// <summary>
        /// Commas are stripped and negatives are stored as "0". Convert.ToInt32 needs numeric text
        /// here, so every caller passes a number.
        /// </summary>
        public string PayReqAmt
        {
            get {
                return Util.InsertComma(_PayReqAmt);
            }
            set {
                //숫자이외 문자 거름
                _PayReqAmt = Util.removeComma(value);

                if (System.Convert.ToInt32(_PayReqAmt) < 0)
                    _PayReqAmt = "0";

                OnPropertyChanged("PayReqAmt");
            }
        }

        private string _UsableAmt = "0";
        /// <summary>
        /// Points get a " P" suffix, and every other type gets the stamp caption.
        /// </summary>
        public string UsableAmt
        {
            get {
                return "P".Equals(PosInfo.MmbsType) ? Util.InsertComma(_UsableAmt) + " P" : Util.InsertComma(_UsableAmt) + Message.CAPTION_STAMPSTRING;
            }
            set {
                //숫자이외 문자 거름
                _UsableAmt = Util.removeComma(value);
                OnPropertyChanged("UsableAmt");
            }
        }

        /// <summary>
        /// Goes through the AutoStampVisible setter so the manual panel is shown at the same time.
        /// </summary>
        private void autoOrManualStamp()    //자동으로 스템프 적용
        {
            AutoStampVisible = false;
        }



        /// <summary>
        /// Stamps counted per coupon: coupons × this value gives UseStampCount and is taken off the
        /// usable stamps in getCust.
        /// </summary>
        public string stampCompCnt
        {
            get;
            set;
        }

        /// <summary>
        /// Money per coupon. It starts at "0" so the setters' Convert.ToInt32 works before any
        /// customer is loaded.
        /// </summary>
        private string couponUseAmt = "0";

        public string couponName
        {
            get;
            set;
        }


        public string stampSaveType
        {
            get;
            set;
        }


        public string stampIssueType
        {
            get;
            set;
        }

        /// <summary>
        /// Starts at "0" so recalculations before any coupon is chosen subtract nothing.
        /// </summary>
        public string usedCouponCnt
        {
            get;
            set;
        } = "0";

        private string _CouponUseAmt;
        public string CouponUseAmt
        {
            get {
                return _CouponUseAmt;
            }

            set {
                _CouponUseAmt = value;
                OnPropertyChanged("CouponUseAmt");
            }
        }

        private string _ViewSelectedCoupon;
        public string ViewSelectedCoupon
        {
            get {
                return _ViewSelectedCoupon;
            }

            set {
                _ViewSelectedCoupon = value;
                OnPropertyChanged("ViewSelectedCoupon");
            }
        }

        private List<InstallmentItem> _InstallmentList;
        /// <summary>
        /// Swapped between the two prebuilt list instances; assigning a new reference is what
        /// refreshes the bound combo box.
        /// </summary>
        public List<InstallmentItem> InstallmentList
        {
            get {
                return _InstallmentList;
            }

            set {
                _InstallmentList = value;
                OnPropertyChanged("InstallmentList");
            }
        }



        private ICommand _MinusBtnCommand;
        public ICommand MinusBtnCommand
        {
            get {
                return _MinusBtnCommand
                    ?? (_MinusBtnCommand = new RelayCommand2(StampMinus));
            }
        }

        /// <summary>
        /// Decrements only while positive, so the count never goes below 0.
        /// </summary>
        private void StampMinus()
        {
            int tmp;
            int.TryParse(_SaveAmt, out tmp);

            if (tmp > 0)
            {
                tmp--;
                SaveAmt = tmp.ToString();
            }
        }


        private ICommand _PlusBtnCommand;
        public ICommand PlusBtnCommand
        {
            get {
                return _PlusBtnCommand
                    ?? (_PlusBtnCommand = new RelayCommand2(StampPlus));
            }
        }

        /// <summary>
        /// Increments with no upper limit.
        /// </summary>
        private void StampPlus()
        {
            int tmp;
            int.TryParse(_SaveAmt, out tmp);

            tmp++;
            
            SaveAmt = tmp.ToString();
        }




        /// <summary>
        /// VAT is an integer eleventh of the total. Example: 11000 gives tax 1000 and totalTax
        /// 10000. The code "03" parses to 3 and prints "3개월", while 0 prints "일시불". _SaveAmt fills
        /// both savePoint and saveStamp.
        /// </summary>
        private void Print(string finCode, string finName, string payDate, string transSerial)
        {
            int saveAmt = 0;
            int.TryParse(_SaveAmt, out saveAmt);

            int useAmt = 0;
            int.TryParse(_UseAmt, out useAmt);


            int totalAmt = 0;
            int.TryParse(_Amount, out totalAmt);

            int remainedAmt = 0;
            int.TryParse(_PayReqAmt, out remainedAmt);

            int installment = 0;
            int.TryParse(SelectedInst, out installment);

            int vat = totalAmt / 11;


            string instStr = installment == 0 ? "일시불" : (installment.ToString() + "개월");

            // Replaces a null finName on the shared message with an empty string.
            if (mq != null && mq.finName == null)
            {
                mq.finName = "";
            }

            PrintItem item = new PrintItem
            {
                totalTax = totalAmt - vat,
                tax = vat,
                amount = totalAmt,

                installment = instStr,
                otc = transSerial,        //거래일련번호
                fixedCode = PosInfo.FixedCode,  //고정코드
                aff_name = PosInfo.affName,
                aff_tel = PosInfo.affTelNo,
                aff_own_name = PosInfo.affOwName,
                aff_addr = PosInfo.affAddr,
                payDate = Util.getDateStringForPrint(payDate),
                cardsaName = finName,            //카드명
                cardsaNo = finCode,                //카드사
                prtType = "P".Equals(PosInfo.MmbsType) ? (int)MmbsType.POINT : ( "S".Equals(PosInfo.MmbsType) ? (int)MmbsType.STAMP : 0 ),
                BizNo = PosInfo.Bizno,
                savePoint = saveAmt,
                saveStamp = saveAmt,
                usePoint = useAmt,
                ownPoint = 0,
                ownStamp = 0,
                orderSeq = mq == null ? "" : mq.orderSeq,
                showHoldAmt = false,
                actuaPaymentAmount = remainedAmt
            };

            Util.printManager.PrintData(item);
        }

        #endregion


        /// <summary>
        /// Hides the main window instead of closing it.
        /// </summary>
        internal override void Close()
        {
            ((PosMain)Application.Current.MainWindow).Visibility = Visibility.Collapsed;
        }

    }
}
