namespace EVTELIN.Src.ApiObjects.Comn
{
    /// <summary>
    /// Base of every request. Each non-null property goes out as a form field of the same name
    /// (Extensions.ToNameValueCollection). APICaller stamps the three fields below on every call
    /// except the app-info request, so a bare instance is a request with no fields of its own.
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
