using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Switches smart orders on (1) or off (0) for the terminal. The status lookups reuse it without
    /// setting statusFlag, so they send statusFlag 0 as well.
    /// </summary>
    public class ChangeSmartOrderStatus_Req : ComnVO
    {
        // 단말기 번호
        public string fixedCode { set; get; }

        // 스마트오더 상태 (1:사용, 0:미사용)
        public int statusFlag { set; get; }
    }
}
