using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Register.Req
{
    /// <summary>
    /// Password change of the terminal owner.
    /// </summary>
    public class ChangePassword_Req : ComnVO
    {
        // 단말기 번호
        public string fixedCode { set; get; }

        // 현재 비밀번호 (RSA 암호화)
        public string password { set; get; }

        // 새 비밀번호 (RSA 암호화)
        public string newPassword { set; get; }

        // 새 비밀번호 확인 (RSA 암호화)
        public string newPasswordConfirm { set; get; }
    }
}
