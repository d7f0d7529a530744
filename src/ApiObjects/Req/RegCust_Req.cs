using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Registers a customer; name and phone are sent AES-encrypted.
    /// </summary>
    public class RegCust_Req : ComnVO
    {
        // 고객명 (암호화)
        public string custName { set; get; }

        // 전화번호 (암호화)
        public string custTelNo { set; get; }

        // 앱 사용자 번호
        public string appUserSeq { set; get; }
    }
}
