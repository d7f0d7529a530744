using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Paged membership customer list.
    /// </summary>
    public class MmbsCustList_Req : ComnVO
    {
        // 페이지 번호
        public string pageNo { set; get; }
    }
}
