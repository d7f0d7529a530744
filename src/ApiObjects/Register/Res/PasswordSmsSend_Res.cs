using EVTELIN.Src.ApiObjects.Res;

namespace EVTELIN.Src.ApiObjects.Register.Res
{
    /// <summary>
    /// Reply to an SMS auth send, carrying the auth id the check step sends back.
    /// </summary>
    class PasswordSmsSend_Res : Common_Res
    {
        // 인증 ID
        public string authTxId { set; get; }
    }
}
