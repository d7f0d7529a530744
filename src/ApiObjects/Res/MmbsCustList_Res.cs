using EVTELIN.Src.Items;
using System.Collections.Generic;

namespace EVTELIN.Src.ApiObjects.Res
{
    /// <summary>
    /// Paged list of membership customers.
    /// </summary>
    public class MmbsCustList_Res : Common_Res
    {
        // 다음 페이지 유무
        public string isNextPage { set; get; }

        // 고객 주문 리스트 개수
        public string mmbsCustListCnt { set; get; }

        /// <summary>
        /// One page of customers; mmbsCustListCnt gives the count as text.
        /// </summary>
        public List<CustomerItem> mmbsCustList { set; get; }
    }
}
