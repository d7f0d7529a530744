using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Register.Req
{
    /// <summary>
    /// Checks the SMS auth code against the auth id the send step returned.
    /// </summary>
    public class PasswordSmsAuth_Req : ComnVO
    {
        // 인증 ID
        public string authTxId { set; get; }

        // 인증번호
        public string authValue { set; get; }
    }
}
