using EVTELIN.Src.Items;
using System.Collections.Generic;

namespace EVTELIN.Src.ApiObjects.Res
{
    /// <summary>
    /// Reply for a customer's order list, read one page at a time; isNextPage says whether the
    /// server holds more pages.
    /// </summary>
    class CustOrderList_Res : Common_Res
    {
        // 다음 페이지 유무
        public string isNextPage { set; get; }
        // 고객 주문 리스트 개수
        public string orderListCnt { set; get; }

        /// <summary>
        /// Each entry is one order of the customer; the count arrives separately as text in
        /// orderListCnt.
        /// </summary>
        public List<CustOrderListItem> orderList { set; get; }
    }
}
