using EVTELIN.Src.ApiObjects.Comn;

namespace EVTELIN.Src.ApiObjects.Req
{
    /// <summary>
    /// Changes a customer's phone number; the number is AES-encrypted.
    /// </summary>
    public class UpdCustTelNum_Req : ComnVO
    {
        // 고객 번호
        public string custSeq { set; get; }

        // 전화번호 (암호화)
        public string custTelNo { set; get; }
    }
}
