using System.Linq;
using EVTELIN.Src.Comn;

namespace EVTELIN.Src.Items
{
    /// <summary>
    /// Order row for the sales list; string amounts are cut at the decimal point when read.
    /// </summary>
    public class OrderListItem
    {
        /// <summary>
        /// 주문일시일련번호
        /// </summary>
        public string orderDate_Seq { get; set; }
        /// <summary>
        /// 주문일련번호
        /// </summary>
        public string orderSeq { get; set; }
        /// <summary>
        /// 주문일시
        /// </summary>
        public string orderDate { get; set; }
        /// <summary>
        /// 결제서비스사코드
        /// </summary>
        public string finCd { get; set; }
        /// <summary>
        /// 결제서비스사명
        /// </summary>
        public string finName { get; set; }

        /// <summary>
        /// 결제서비스사명
        /// </summary>
        public string cardsaName {
            // Alias of finName, so bindings can use either name.
            get
            {
                return finName;
            }
        }
        /// <summary>
        /// 주문상태
        /// </summary>
        public string orderState { get; set; }

        /// <summary>
        /// 승인금액
        /// </summary>
        public string amount
        {
            get
            {
                // "12000.00" reads as "12000"; reading before a set throws on null.
                return _amount.Split('.').First();
            }
            set
            {
                _amount = value;
            }
        }
        /// <summary>
        /// 취소여부
        /// </summary>
        public string isCancel { get; set; }

        /// <summary>
        /// 멤버십 종류
        /// </summary>
        public string mmbsType { get; set; }

        /// <summary>
        /// 취소가능여부
        /// </summary>
        public string isCancelable { get; set; }

        /// <summary>
        /// 적립금액
        /// </summary>
        public string saveAmt {
            get
            {
                // Truncated at '.'; an unset value reads as "".
                return string.IsNullOrEmpty(_saveAmt) ? string.Empty : _saveAmt.Split('.').First();
            }
            set
            {
                _saveAmt = value;
            }
        }

        /// <summary>
        /// 사용금액
        /// </summary>
        public string useAmt
        {
            get
            {
                return string.IsNullOrEmpty(_useAmt) ? string.Empty : _useAmt.Split('.').First();
            }
            set
            {
                _useAmt = value;
            }
        }
        /// <summary>
        /// 쿠폰수
        /// </summary>
        public string couponUseCnt { get; set; }

        /// <summary>
        /// Plain stored text, unlike CustOrderListItem where the same idea is computed.
        /// </summary>
        public string UsedOrStackAmount { get; set; }
        /// <summary>
        /// 할부개월수
        /// </summary>
        public string installment { get; set; }

        private string _amount;
        private string _useAmt;
        private string _saveAmt;
        private string _payReqAmt;

        /// <summary>
        /// 결제요청금액
        /// </summary>
        public string payReqAmt
        {
            get
            {
                // Only amount here that also gets thousands separators: "25000.0" becomes
                // "25,000".
                return Util.InsertComma(_payReqAmt.Split('.').First());
            }
            set
            {
                _payReqAmt = value;
            }
        }

        /// <summary>
        /// 결제일련번호
        /// </summary>
        public string payTransSerial { get; set; }

        /// <summary>
        /// 채널
        /// </summary>
        public string channel { get; set; }

        /// <summary>
        /// 주문채널
        /// </summary>
        public string entryChannel { get; set; }

    }
}
