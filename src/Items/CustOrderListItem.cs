/*
 * Holds one customer order row and derives display values from it. The amount strings saveAmt,
 * useAmt and payReqAmt read back truncated at the first '.'. UseOrStackAmount builds the
 * saved/used summary from the shared Util.PosInfo.MmbsType rather than the row's own mmbsType.
 * CancelStatus and CanPrint map the Y/N flags to a status code and a print permission.
 */
using System.Linq;
using EVTELIN.Globalization;
using EVTELIN.Src.Comn;

namespace EVTELIN.Src.Items
{
    public class CustOrderListItem
    {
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
        /// 결제금액
        /// </summary>
        public long amount { get; set; }
        /// <summary>
        /// 취소여부
        /// </summary>
        public string isCancel { get; set; }
        /// <summary>
        /// 취소가능여부
        /// </summary>
        public string isCancelable { get; set; }
        /// <summary>
        /// 멤버십 종류
        /// </summary>
        public string mmbsType { get; set; }
        /// <summary>
        /// Truncates at the first '.', so "1200.0" reads as "1200"; useAmt and payReqAmt behave the
        /// same way.
        /// </summary>
        public string saveAmt
        {
            get
            {
                return _saveAmt.Split('.').First();
            }
            set
            {
                 _saveAmt = value;
            }
        }


        public string useAmt
        {
            get
            {
                return _useAmt.Split('.').First();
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
        /// 할부개월수
        /// </summary>
        public string installment { get; set; }
        /// <summary>
        /// 주문상태
        /// </summary>
        public string orderState { get; set; }

        private string _saveAmt;
        private string _useAmt;

        /// <summary>
        /// The setter is empty, so assignments are ignored and the text is rebuilt on each read.
        /// For "P" the result is "+" and the comma-formatted saveAmt, then "/" only when both parts
        /// exist, then "-" and the formatted useAmt. A "0" or empty amount drops its part, so
        /// saveAmt "0" with useAmt "500" gives only the minus part. Any type other than P or S
        /// gives "".
        /// </summary>
        public string UseOrStackAmount {
            get {
                string result = "";
                if("P".Equals(Util.PosInfo.MmbsType))
                {
                        if (!"0".Equals(saveAmt) && !string.IsNullOrEmpty(saveAmt))
                        {
                            result = "+" + Util.InsertComma(saveAmt);
                        }
                        if (!"0".Equals(useAmt) && !string.IsNullOrEmpty(useAmt))
                        {
                            if (!string.IsNullOrEmpty(result))
                            {
                                result += "/";
                            }
                            result += "-" + Util.InsertComma(useAmt);
                        }

                } else if ("S".Equals(Util.PosInfo.MmbsType))
                {
                    if (!"0".Equals(saveAmt) && !string.IsNullOrEmpty(saveAmt))
                    {
                        result = "+" + Util.InsertComma(saveAmt);
                    }
                    if (!"0".Equals(couponUseCnt) && !string.IsNullOrEmpty(couponUseCnt))
                    {
                        if (!string.IsNullOrEmpty(result))
                        {
                            result += "/";
                        }
                        // For S the second part is the coupon count wrapped in CAPTION_COUPON and
                        // CAPTION_STAMPSTRING instead of a used amount.
                        result += "-" + Message.CAPTION_COUPON + Util.InsertComma(couponUseCnt)+Message.CAPTION_STAMPSTRING;
                    }
                }

                return result;
            }
            private set { }
        }

        public bool IsUsed
        {
            get {
                // False only when both saveAmt and couponUseCnt are empty; useAmt is not
                // consulted.
                return !(string.IsNullOrEmpty(saveAmt) && string.IsNullOrEmpty(couponUseCnt));
            }
        }

        public string CancelStatus
        {
            get
            {
                // isCancelable wins: "Y" gives CC even when isCancel is also "Y"; CD needs
                // isCancel "Y" with isCancelable not "Y"; anything else, including null or
                // lowercase "y", gives NC.
                if ("Y".Equals(isCancelable)) return "CC";
                else if ("Y".Equals(isCancel)) return "CD";
                else return "NC";
            }
            private set {                 
             }
        }

        public bool CanPrint {
            get {
                // False exactly when CancelStatus is CC.
                return !"Y".Equals(isCancelable);
            }
            private set { }
        }

        private string _payReqAmt;

        /// <summary>
        /// 결제요청금액
        /// </summary>
        public string payReqAmt
        {
            get
            {
                return _payReqAmt.Split('.').First();
            }
            set
            {
                _payReqAmt = value;
            }
        }
    }
}
