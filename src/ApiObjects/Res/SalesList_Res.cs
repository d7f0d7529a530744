using EVTELIN.Src.Items;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EVTELIN.Src.ApiObjects.Res
{
    /// <summary>
    /// Sales list reply with the period totals and one page of sales.
    /// </summary>
    public class SalesList_Res : Common_Res
    {
        /// <summary>
        /// Raw total order amount; only the part before the first dot is returned.
        /// </summary>
        String _totalOrderAmt;
        // 총 주문 금액
        public string totalOrderAmt { set { _totalOrderAmt = value; } get { return _totalOrderAmt.Split('.').First(); } }

        // 총 주문 건수
        public string totalOrderCnt { set; get; }

        // 다음 페이지 유무
        public string isNextPage { set; get; }

        // 주문강 건수 opCount
        public string salesListCnt { set; get; }

        // 매출 리스트 salesList
        public List<SalesListItem> salesList { set; get; }
    }
}
