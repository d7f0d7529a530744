using EVTELIN.Src.Items;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EVTELIN.Src.ApiObjects.Res
{
    /// <summary>
    /// Customer lookup reply, holding either one customer's membership totals or, through custList,
    /// several matching customers.
    /// </summary>
    public class GetCust_Res : Common_Res
    {
        // 고객번호 리스트 개수
        public string custListCnt { set; get; }

        // GPID
        public string custSeq { set; get; }

        // 고객명
        public string custName { set; get; }

        // 일반전화
        public string custTelNo { set; get; }

        /// <summary>
        /// Stores the amount as the server sent it; the getter below drops any decimal part.
        /// </summary>
        private string _totalOrderAmt;
        // 누적적립액
        public string totalOrderAmt { set { _totalOrderAmt = value; } get { return _totalOrderAmt.Split('.').First(); } }

        /// <summary>
        /// Raw usable points; trimmed to the whole part when read.
        /// </summary>
        private string _usableAmt;
        // 사용가능포인트
        public string usableAmt { set { _usableAmt = value; } get { return _usableAmt.Split('.').First(); } }

        /// <summary>
        /// Raw total used amount, trimmed the same way on read.
        /// </summary>
        private string _useAmt;
        // 누적사용액
        public string useAmt { set { _useAmt = value; } get { return _useAmt.Split('.').First(); } }

        // 누적적립건수
        public string saveCnt { set; get; }

        // 누적사용건수
        public string useCnt { set; get; }

        // 포인트 적립율
        public string pointSaveRate { set; get; }

        // 최소 사용 포인트
        public string minUsePoint { set; get; }

        // 포인트 유효기간
        public string pointExpDay { set; get; }

        // 1: 주문횟수, 2: 금액 기준
        public string stampSaveType { set; get; }

        // 발급대기 스탬프 개수
        public string stampIssueType { set; get; }
        // 스탬프 전환 단위
        // 종전 stampSaveCnt
        public string stampSaveConValue { set; get; }
        // 스탬프 완성 개수
        public string stampCompCnt { set; get; }

        // 사용가능쿠폰개수
        public string usableCouponCnt { set; get; }

        // 누적 사용 쿠폰 갯수
        public string useCouponCnt { set; get; }

        // 쿠폰명
        public string couponName { set; get; }

        /// <summary>
        /// Raw coupon amount, trimmed to its whole part on read; it throws if read while unset.
        /// </summary>
        private string _couponUseAmt;
        // 쿠폰 사용 금액
        public string couponUseAmt { set { _couponUseAmt = value; } get { return _couponUseAmt.Split('.').First(); } }

        // 멤버십 가맹점 타입
        public string mmbsType { set; get; }

        // 고객 리스트
        public List<SearchCustomerItem> custList { set; get; }
    }
}
