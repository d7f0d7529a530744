using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// One notice by its key.
    /// </summary>
    public class NoticeDetail_Req : ComnVO
    {
        // 공지사항 키
        public string noticeSeq { set; get; }
    }
}
