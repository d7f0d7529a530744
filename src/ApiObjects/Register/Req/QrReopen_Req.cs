using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Register.Req
{
    /// <summary>
    /// Re-registration of an opened terminal, proven by the legacy PC-POS password or by an SMS
    /// auth. APICaller adds the encrypted device IDs.
    /// </summary>
    public class QrReopen_Req : ComnVO
    {
        // 단말기 번호
        public string fixedCode { set; get; }

        // 가맹점 번호
        public string merchantNo { set; get; }

        // 비밀번호 (RSA 암호화)
        public string password { set; get; }

        // 비밀번호 확인 (RSA 암호화)
        public string passwordConfirm { set; get; }

        // 이전 PC-POS 비밀번호 (RSA 암호화)
        public string pcposLegacyPassword { set; get; }

        // 인증 ID
        public string authTxId { set; get; }

        // 인증번호
        public string authValue { set; get; }
    }
}
