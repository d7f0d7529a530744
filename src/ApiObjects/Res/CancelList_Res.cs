using EVTELIN.Src.Items;
using System.Collections.Generic;

namespace EVTELIN.Src.ApiObjects.Res
{
    /// <summary>
    /// Paged list of cancelled orders.
    /// </summary>
    class CancelList_Res : Common_Res
    {
        // 다음 페이지 유무
        public string isNextPage { set; get; }

        // 주문강 건수 cancelList
        public string cancelListCnt { set; get; }

        // 리스트
        public List<CancelListItem> cancelList { set; get; }
    }
}
