/*
 * Response holding one menu order and its list of payment info records.
 */
using EVTELIN.Src.Dto.Menu;
using System.Collections.Generic;

namespace EVTELIN.Src.ApiObjects.Res
{
    class GetMenuOrder_Res : Common_Res
    {
        public MenuOrder menuOrder { set; get; }
        public List<PaymentInfo> paymentInfoList { set; get; }
    }
}
