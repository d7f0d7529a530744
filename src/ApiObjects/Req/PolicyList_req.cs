using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Terms list of a merchant with its agreement state.
    /// </summary>
    public class PolicyList_req : ComnVO
    {
        // 가맹점 번호
        public string merchantNo { set; get; }
    }
}
