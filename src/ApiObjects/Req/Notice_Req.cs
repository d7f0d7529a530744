using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Paged notice list.
    /// </summary>
    public class Notice_Req : ComnVO
    {
        // 페이지 번호
        public string pageNo { set; get; }
    }
}
