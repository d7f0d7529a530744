using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Menu-board order lookup by order number.
    /// </summary>
    public class GetMenuOrder_Req : ComnVO
    {
        // 단말기 번호
        public string fixedCode { set; get; }

        // 주문 번호
        public string orderSeq { set; get; }
    }
}
