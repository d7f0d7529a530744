namespace EVTELIN.Src.Comn
{
    public enum URLName
    {
        /// <summary>
        /// Web pages opened for password recovery and sign-up.
        /// </summary>
        URL_FIND_PASSWORD,  // 비밀번호 찾기
        URL_SIGN_UP,        // 회원 가입
    }
}
