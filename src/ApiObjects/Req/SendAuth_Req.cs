using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Asks for an auth number for the customer.
    /// </summary>
    public class SendAuth_Req : ComnVO
    {
        // 고객 번호
        public string custSeq { set; get; }
    }
}
