using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Logout of the terminal.
    /// </summary>
    public class Logout_Req : ComnVO
    {
        // 단말기 번호
        public string fixedCode { set; get; }
    }
}
