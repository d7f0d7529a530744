using EVTELIN.Src.Items;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EVTELIN.Src.ApiObjects.Res
{
    /// <summary>
    /// Membership statistics reply: totals for the period plus a paged list of per-item stats.
    /// </summary>
    public class MmbsList_Res : Common_Res
    {
        // 멤버십 가맹점 타입
        public string mmbsType { set; get; }
        // 신규 가입 회원 수
        public string newJoinCnt { set; get; }

        /// <summary>
        /// Raw total saved amount; the getter returns only the whole part.
        /// </summary>
        String _totalSaveAmt;
        // 총 적립 금액
        public string totalSaveAmt { set { _totalSaveAmt = value; } get { return _totalSaveAmt.Split('.').First(); } }
        // 총 적립 건수
        public string totalSaveCnt { set; get; }

        /// <summary>
        /// Raw total used amount, trimmed on read in the same way.
        /// </summary>
        String _totalUseAmt;
        // 총 사용 금액
        public string totalUseAmt { set { _totalUseAmt = value; } get { return _totalUseAmt.Split('.').First(); } }

        // 총 사용 건수
        public string totalUseCnt { set; get; }

        // 다음 페이지 유무
        public string isNextPage { set; get; }

        // 리스트 개수
        public string mmbsStatListCnt { set; get; }

        // 리스트
        public List<MmbsStatItem> mmbsStatList { set; get; }
    }
}
