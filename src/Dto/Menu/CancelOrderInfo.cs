/*
 * Order cancellation details: the order, its approval, amount, installment and payment list, plus
 * a sound flag.
 */
using System.Collections.Generic;

namespace EVTELIN.Src.Dto.Menu
{
    public class CancelOrderInfo
    {
        public string OrderSeq { get; set; }
        /// <summary>
        /// Without an explicit value the order type is 0 and the channel type is "001".
        /// </summary>
        public int OrderType { get; set; } = 0;
        public string channelType { get; set; } = "001";

        public string ApprovalDate { get; set; }
        public string ApprovalName { get; set; }
        public int Installment { get; set; }
        public int Amount { get; set; }

        public string IsSoundNeed { get; set; }
        public string OrderCode { get; set; }
        public List<PaymentInfo> paymentInfoList { get; set; }
    }
}
