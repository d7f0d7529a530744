using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Paged membership statistics by day, month or year.
    /// </summary>
    public class MmbsList_Req : ComnVO
    {
        // 페이지 번호
        public string pageNo { set; get; }

        // 날짜 구분 (D:일, M:월, Y:년)
        public string searchDateType { set; get; }

        // 조회 시작일
        public string searchStDate { set; get; }

        // 조회 종료일
        public string searchEdDate { set; get; }
    }
}
