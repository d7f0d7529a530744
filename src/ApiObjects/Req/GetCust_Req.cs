using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Customer lookup, either by the back digits of the phone number or by customer number.
    /// </summary>
    public class GetCust_Req : ComnVO
    {
        // 전화번호 뒷자리
        public string custTelNoBack { set; get; }

        // 고객 번호
        public string custSeq { set; get; }
    }
}
