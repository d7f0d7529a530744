/*
 * Request with the fields for paying an order: order and customer sequence numbers, item list,
 * amounts for use, discount and saving, installment, message type and the fixed code. Every field
 * is a string.
 */
namespace EVTELIN.Src.DllApiObject
{
    public class PayOrder_Req
    {
        public string orderSeq { get; set; }
        public string custSeq { get; set; }
        public string stuffList { get; set; }
        public string amount { get; set; }
        public string mmbsType { get; set; }
        public string isSaveOnly { get; set; }
        /// <summary>
        /// Starts as "0" rather than null, so a request whose `useAmt` is never set still carries a
        /// zero use amount.
        /// </summary>
        public string useAmt { get; set; } = "0";
        public string disAmt { get; set; }
        public string saveAmt { get; set; }
        public string payReqAmt { get; set; }
        public string installment { get; set; }
        public string noDll { get; set; }
        public string messageType { get; set; }
        public string sendDate { get; set; }
        public string isAppCustMap { get; set; }
        public string appUserSeq { get; set; }
        public string orderType { get; set; }
        public string resultCode { get; set; }
        public string finName { get; set; }
        public string fixedCode { get; set; }
        public string orderDate { get; set; } //(optional)
        public string usableCouponCnt { get; set; }
    }
}
