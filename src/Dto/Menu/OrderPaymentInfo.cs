/*
 * One payment applied to an order: id, approval code, date, name and integer amount.
 */
namespace EVTELIN.Src.Dto.Menu
{
    public class OrderPaymentInfo
    {
        public int orderPaymentId { get; set; }
        public string approvalCode { get; set; }
        public string approvalDate { get; set; }
        public string approvalName { get; set; }
        public int amount { get; set; }
    }
}
