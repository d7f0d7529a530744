/*
 * Response to a payment request, carrying the transaction serial and date, approval info and the
 * FIN code as strings.
 */
namespace EVTELIN.Src.DllApiObject
{
    public class PayOrder_Res
    {
        public string tranSerial { get; set; }
        public string tranDate { get; set; }
        public string affInfo { get; set; }
        public string orderApprovalInfo { get; set; }
        public string finCd { get; set; }
        public string orderType { get; set; }
    }
}
