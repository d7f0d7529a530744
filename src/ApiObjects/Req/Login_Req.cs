using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Login. loginType is L (typed), A (password check) or U (keep-alive); deviceOS 3 is this
    /// client. APICaller replaces the device IDs with the encrypted real ones.
    /// </summary>
    public class Login_Req : ComnVO
    {
        // 비밀번호 (RSA 암호화)
        public string password { set; get; }

        // 단말기 번호
        public string fixedCode { set; get; }

        // 로그인 구분
        public string loginType { set; get; }

        // 단말 OS 구분
        public string deviceOS { set; get; }
    }
}
