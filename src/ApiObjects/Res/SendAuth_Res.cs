/*
 * Response carrying the authentication number sent back by the server.
 */
namespace EVTELIN.Src.ApiObjects.Res
{
    class SendAuth_Res : Common_Res
    {
        // 인증번호
        public string authNum { set; get; }
    }
}
