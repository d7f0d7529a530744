using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Paged order history of one customer within a date range (yyyyMMdd).
    /// </summary>
    public class CustOrderList_Req : ComnVO
    {
        // 고객 번호
        public string custSeq { set; get; }

        // 페이지 번호
        public string pageNo { set; get; }

        // 조회 시작일
        public string searchStDate { set; get; }

        // 조회 종료일
        public string searchEdDate { set; get; }
    }
}
