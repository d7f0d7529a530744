using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Agreement to the checked terms, sent as their seq values.
    /// </summary>
    public class PolicyAgree_Req : ComnVO
    {
        // 단말기 번호
        public string fixedCode { set; get; }

        // 가맹점 번호
        public string merchantNo { set; get; }

        // 동의한 약관 seq 목록
        public int[] policies { set; get; }
    }
}
