using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Detail of one order taken through the POS.
    /// </summary>
    public class GetDetailOrderInfo_Req : ComnVO
    {
        // 단말기 번호
        public string fixedCode { set; get; }

        // 주문 번호
        public string orderSeq { set; get; }

        // 카드사 코드
        public string finCd { set; get; }
    }
}
