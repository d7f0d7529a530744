using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Register.Req
{
    /// <summary>
    /// Sends the merchant's details by SMS.
    /// </summary>
    public class MerchantSms_Req : ComnVO
    {
        // 가맹점 ID
        public long merchantId { set; get; }
    }
}
