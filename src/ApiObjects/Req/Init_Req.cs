using EVTELIN.Src.ApiObjects.Comn;
using EVTELIN.Src.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// App-info request, the first call after start. APICaller stamps nothing on API_REQ_APPINFO,
    /// so the request carries the saved key (empty on a first start) and the device IDs itself,
    /// encrypted as APICaller encrypts them for a login.
    /// </summary>
    public class Init_Req : ComnVO
    {
        public Init_Req(string appKeyId)
        {
            appKeyID = appKeyId;
            deviceID = EncUtill.getRSAEncStringByChilkat(Util.PosInfo.DeviceID);
            tempDeviceID = EncUtill.getRSAEncStringByChilkat(Util.PosInfo.TempDeviceID);
        }
    }
}
