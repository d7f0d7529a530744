using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Sends the receipt of an order by mail; the address is AES-encrypted.
    /// </summary>
    public class SendReceipt_Req : ComnVO
    {
        // 메일 주소 (암호화)
        public string email { set; get; }

        // 주문 번호
        public string orderSeq { set; get; }
    }
}
