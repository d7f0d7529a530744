using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Acceptance of the service terms for the given affiliate.
    /// </summary>
    public class AccessAgree_Req : ComnVO
    {
        // 가맹점 순번
        public string affSeq { set; get; }
    }
}
