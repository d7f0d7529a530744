using EVTELIN.Src.ApiObjects.Res;

namespace EVTELIN.Src.ApiObjects.Register.Res
{
    /// <summary>
    /// Whether the terminal is already opened, and if so for which merchant and whether it came
    /// from the legacy PC-POS.
    /// </summary>
    class QrCheck_Res : Common_Res
    {
        // 개통 여부
        public bool opened { set; get; }

        // 가맹점 정보
        public Merchant merchant { set; get; }

        // 이전 PC-POS 단말기 여부
        public bool legacyPcpos { set; get; }
    }
}
