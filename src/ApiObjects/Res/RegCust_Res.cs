/*
 * Response returning the registered customer's custSeq and the isPsblMmbs flag.
 */
namespace EVTELIN.Src.ApiObjects.Res
{
    public class RegCust_Res : Common_Res
    {
        // 고객회원번호
        public string custSeq { set; get; }

        // 당일보유여부
        public string isPsblMmbs { set; get; }
    }
}
