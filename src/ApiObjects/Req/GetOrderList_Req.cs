using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Paged order list of one day (yyyyMMdd), optionally for all terminals and filtered by
    /// approval or transaction number and channel.
    /// </summary>
    public class GetOrderList_Req : ComnVO
    {
        // 단말기 번호
        public string fixedCode { set; get; }

        // 전체조회 여부 (Y)
        public string checkEntire { set; get; }

        // 페이지 번호
        public string pageNo { set; get; }

        // 조회일자
        public string searchDate { set; get; }

        // 승인번호
        public string creditTrans { set; get; }

        // 거래번호
        public string debitTrans { set; get; }

        // 결제채널구분
        public string channel { set; get; }
    }
}
