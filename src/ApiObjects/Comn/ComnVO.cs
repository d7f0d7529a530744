namespace EVTELIN.Src.ApiObjects.Comn
{
    /// <summary>
    /// Base of every request. Each non-null property goes out as a form field of the same name
    /// (Extensions.ToNameValueCollection). APICaller stamps appKeyID and a placeholder deviceID on
    /// every call except the app-info request (Init_Req sets its own); login and QR open/reopen get
    /// the real deviceID and tempDeviceID. A bare instance is a request with no fields of its own.
    /// </summary>
    public class ComnVO
    {
        // 앱 Key ID
        public string appKeyID { set; get; }

        // 단말기 ID (RSA 암호화)
        public string deviceID { set; get; }

        // 이전 방식 단말기 ID (RSA 암호화)
        public string tempDeviceID { set; get; }
    }
}
