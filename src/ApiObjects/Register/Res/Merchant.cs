using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Items;
using System.Collections.Generic;

namespace EVTELIN.Src.ApiObjects.Register.Res
{
    /// <summary>
    /// A merchant as the registration calls return it: the reply of the merchant lookup, and the
    /// merchant inside QrCheck_Res.
    /// </summary>
    public class Merchant : Common_Res
    {
        // 가맹점 번호
        public string no { set; get; }

        // 가입 가능한 포스 구분 목록
        public List<PayTypeItem> availablePosTypes { set; get; }

        // 동의할 약관 존재 여부
        public bool agreementRemains { set; get; }
    }
}
