using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Items;
using System.Collections.Generic;

namespace EVTELIN.Src.ApiObjects.Register.Res
{
    /// <summary>
    /// Merchants found by business number and phone.
    /// </summary>
    class MerchantForget_Res : Common_Res
    {
        // 가맹점 리스트
        public List<MerchantItem> merchants { set; get; }
    }
}
