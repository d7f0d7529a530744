using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Register.Req
{
    /// <summary>
    /// Merchant lookup by merchant number before registration.
    /// </summary>
    public class OpenMerchant_Req : ComnVO
    {
        // 가맹점 번호
        public string merchantNo { set; get; }
    }
}
