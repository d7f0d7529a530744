using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Switches delivery-agency orders on (1) or off (0) for the terminal.
    /// </summary>
    public class ChangeDeliveryStatus_Req : ComnVO
    {
        // 단말기 번호
        public string fixedCode { set; get; }

        // 배달대행 상태 (1:사용, 0:미사용)
        public int statusFlag { set; get; }
    }
}
