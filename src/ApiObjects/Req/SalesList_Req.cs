using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Paged sales list by day, month or year, optionally for all terminals and one channel.
    /// </summary>
    public class SalesList_Req : ComnVO
    {
        // 페이지 번호
        public string pageNo { set; get; }

        // 단말기 번호
        public string fixedCode { set; get; }

        // 전체조회 : Y, 아니면 : N
        public string checkEntire { set; get; }

        // 날짜 구분 (D:일, M:월, Y:년)
        public string searchDateType { set; get; }

        // 조회 시작일
        public string searchStDate { set; get; }

        // 조회 종료일
        public string searchEdDate { set; get; }

        // 결제채널구분
        public string channel { set; get; }
    }
}
