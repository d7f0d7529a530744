using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Register.Req
{
    /// <summary>
    /// Sends an SMS auth code to the merchant's owner.
    /// </summary>
    public class PasswordSmsSend_Req : ComnVO
    {
        // 가맹점 번호
        public string merchantNo { set; get; }
    }
}
