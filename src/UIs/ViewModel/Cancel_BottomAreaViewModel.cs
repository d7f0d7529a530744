/*
 * Backs the bottom area of a cancel-detail screen. The constructor copies display values from a
 * CancelListItem and stores the back-to-list callback, the popup opener and the cancelable flag.
 * Bound commands then either run the back-to-list callback or open a cancel-request confirmation
 * popup. That popup gets the same item, the popup opener and the callback, so it can chain further
 * popups and return to the list. Popup visibility and content are kept as change-notifying
 * properties.
 */
namespace EVTELIN.UIs.ViewModel
{
    using EVTELIN.Src;
    using EVTELIN.Src.Items;
    using static EVTELIN.Src.Util;
    using System;
    using System.Windows.Controls;
    using System.Windows.Input;

    class Cancel_BottomAreaViewModel : Comn.ViewModelBase
    {
        /// <summary>
        /// Kept so orderCancelAlert can hand the whole item, not only the copied strings, to the
        /// confirmation popup.
        /// </summary>
        CancelListItem CurrentItem;
        /// <summary>
        /// Defaults to "N" and is passed unchanged to the popup; nothing in this class changes it,
        /// so callers set it before the command runs.
        /// </summary>
        public string isRetryCancel { get; set; } = "N";
        public event Comn.EventHandlers.PopupOpenHandler PopupOpen;
        public Cancel_BottomAreaViewModel(Comn.EventHandlers.PopupOpenHandler popupOpen, CancelListItem item, Action backTolistCallback, bool isCancelable, string useOrStackAmount) //impl popupOpen callback methoded
        {
            // popupOpen must be non-null, because orderCancelAlert invokes PopupOpen without a
            // null check.
            PopupOpen += popupOpen;

            orderNum = item.orderNum; //주문번호
            amount = item.amount;//주문금액
            payReqAmt = item.payReqAmt;//결제금액
            orderDate = item.orderDateTime;//일자
            finName = item.finName;//카드사
            tranSerial = item.payTransSerial;//승인번호
            // Only the installment value is converted here; the other fields keep the item's raw
            // strings.
            installment = Util.getInstallmentCaptionString(item.installment);//결제개월
            saveAmt = item.saveAmt;//포인트
            useAmt = item.useAmt;//온누리 사용
            custSeq = item.custSeq;

            backToList = backTolistCallback;

            CurrentItem = item;

            // Comes from the caller, not from the item.
            saveAndUse = useOrStackAmount;

            // Assigned through the property so the binding is notified of the initial value.
            this.isCancelable = isCancelable;
        }

        //프로퍼티 정의
        public string amount { get; set; }
        private string _payReqAmount;

        public string payReqAmt
        {
            // Each read returns Util.InsertComma of the stored raw string; the raw value is never
            // exposed through this property.
            get { return Util.InsertComma(_payReqAmount); }
            set { _payReqAmount = value; }

        }
        public string orderDate { get; set; }
        public string tranSerial { get; set; }
        public string finName { get; set; }
        public string installment { get; set; }
        public string saveAmt { get; set; }
        public string useAmt { get; set; }
        public string saveAndUse { get; set; }

        public string orderNum { get; set; }
        public string custSeq { get; set; }
        private bool _isCancelable;
        public bool isCancelable
        {
            get { return _isCancelable; }
            set { _isCancelable = value; OnPropertyChanged("isCancelable"); }
        }

        #region BackToListCommand
        ICommand _BackToMainCommand;

        /// <summary>
        /// Holds the constructor's callback; both BackToMain and the confirmation popup use it to
        /// return to the list.
        /// </summary>
        private event Action backToList;

        public ICommand BackToMainCommand
        {
            get
            {
                // Created lazily on first read and reused afterwards.
                return _BackToMainCommand ?? (_BackToMainCommand = new Comn.RelayCommand2(() => this.BackToMain()));
            }
        }
        public void BackToMain()
        {
            // Does nothing when no callback was supplied.
            backToList?.Invoke();
        }
        #endregion

        #region CancelAlertCommand
        ICommand cancelAlertCommand;
        //주문 취소 확인
        public ICommand CancelAlertCommand
        {
            get
            {
                return this.cancelAlertCommand ?? (this.cancelAlertCommand = new Comn.RelayCommand2(() => this.orderCancelAlert()));
            }
        }
        public void orderCancelAlert()
        {
            if (!isCancelable)
            {
                return;
            }

            // amount must be non-null, or Trim throws; " 0 " counts as zero, but "00" or "0.00"
            // does not and lets the popup open.
            if (amount.Trim() == "0")//결제 금액이 0일 경우에는 벡키스용도이므로, 실제 거래가 없으니 거래취소 진행을 할 수 없음
                return;

            // PopupOpen itself is passed in so the popup can open the next popup through the same
            // handler.
            PopupOpen( new Components.Popup.Popup_CancelRequestAlert( CurrentItem, "", isRetryCancel, PopupOpen, backToList));
        }
        #endregion

        #region PopupAreaSetting
        private bool _popupVisible;
        public bool PopupVisible
        {
            get
            {
                return _popupVisible;
            }
            set
            {
                _popupVisible = value;
                OnPropertyChanged("PopupVisible");
            }
        }
        #endregion PopupAreaSetting

        //popup open method
        internal void SetNewContent(UserControl _content)
        {
            // Goes through the property so the view is notified of the new content.
            PopupContentView = _content;
        }
        private UserControl _content;
        public UserControl PopupContentView
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
                OnPropertyChanged("PopupContentView");
            }
        }
    }
}
