using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Register.Req
{
    /// <summary>
    /// New registration of the terminal. APICaller adds the encrypted device IDs.
    /// </summary>
    public class QrOpen_Req : ComnVO
    {
        // 단말기 번호
        public string fixedCode { set; get; }

        // 가맹점 번호
        public string merchantNo { set; get; }

        // 비밀번호 (RSA 암호화)
        public string password { set; get; }

        // 비밀번호 확인 (RSA 암호화)
        public string passwordConfirm { set; get; }

        // 포스명
        public string posName { set; get; }

        // 포스 구분
        public string posType { set; get; }

        // 동의한 약관 seq 목록
        public int[] policies { set; get; }
    }
}
