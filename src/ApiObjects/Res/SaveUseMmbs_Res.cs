/*
 * Response reporting the customer's remaining usable point amount as text.
 */
namespace EVTELIN.Src.ApiObjects.Res
{
    class SaveUseMmbs_Res : Common_Res
    {
        // 사용가능포인트 usbPoint
        public string usableAmt { set; get; }
    }
}
