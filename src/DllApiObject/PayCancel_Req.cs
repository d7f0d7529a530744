/*
 * Request with the fields for cancelling a paid order: order and customer sequence numbers,
 * approval info, amount, card, installment and retry flag. Every field is a string except
 * `orderList`, which is a list of strings.
 */
using System.Collections.Generic;

namespace EVTELIN.Src.DllApiObject
{
    public class PayCancel_Req
    {
        public string orderSeq { get; set; }
        public string custSeq { get; set; }
        public string orderApprovalInfo { get; set; }
        public string amount { get; set; }
        public string cardName { get; set; }
        public string installment { get; set; }
        public string saveAndUse { get; set; }
        public string isRetryCancel { get; set; }
        public string payDate { get; set; }
        public string orderCnt { get; set; }
        public string orderViewCnt { get; set; }
        public List<string> orderList { get; set; }
    }
}
