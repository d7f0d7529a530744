using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Saves or uses membership for an order (mmbsReqType C from the customer's order list).
    /// </summary>
    public class saveUseMmbs_Req : ComnVO
    {
        // 단말기 번호
        public string fixedCode { set; get; }

        // 멤버십 구분
        public string mmbsType { set; get; }

        // 고객 번호
        public string custSeq { set; get; }

        // 요청 구분
        public string mmbsReqType { set; get; }

        // 재시도 여부
        public string isRetry { set; get; }

        // 주문 번호
        public string orderSeq { set; get; }
    }
}
