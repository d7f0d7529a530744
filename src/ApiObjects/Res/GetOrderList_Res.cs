using EVTELIN.Src.Items;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EVTELIN.Src.ApiObjects.Res
{
    /// <summary>
    /// Order list reply with the period totals above the paged list.
    /// </summary>
    public class GetOrderList_Res : Common_Res
    {
        // 총 결제 금액
        String _totalPayAmt;
        /// <summary>
        /// Keeps the text before the first dot, so "48000.00" reads as "48000". Read while unset,
        /// it throws.
        /// </summary>
        public string totalPayAmt { set { _totalPayAmt = value; } get { return _totalPayAmt.Split('.').First(); } }
        // 총 결제 건수
        public int totalPayCnt { set; get; }

        // 총 주문 건수
        public int totalOrderCnt { set; get; }

        // 다음 페이지 존재 여부
        public string isNextPage { set; get; }

        // 주문 받은 횟수
        public int orderListCnt { set; get; }

        // 리스트 아이템
        public List<OrderListItem> orderList { set; get; }
    }
}
