using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Register.Req
{
    /// <summary>
    /// Asks whether the terminal is already opened.
    /// </summary>
    public class QrCheck_Req : ComnVO
    {
        // 단말기 번호
        public string fixedCode { set; get; }
    }
}
