using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Register.Req
{
    /// <summary>
    /// Merchant lookup by business number and phone (RSA-encrypted) for a forgotten ID.
    /// </summary>
    public class MerchantForget_Req : ComnVO
    {
        // 사업자번호
        public string businessNumber { set; get; }

        // 전화번호 (암호화)
        public string telNo { set; get; }
    }
}
