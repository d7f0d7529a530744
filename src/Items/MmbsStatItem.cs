namespace EVTELIN.Src.Items
{
    /// <summary>
    /// One day of membership statistics; counts and amounts are numeric here, unlike the list
    /// items.
    /// </summary>
    public class MmbsStatItem
    {
        /// <summary>
        /// 통계일자
        /// </summary>
        public string statDate { get; set; }
        /// <summary>
        /// 적립건수
        /// </summary>
        public long saveCnt { get; set; }
        /// <summary>
        /// 사용건수
        /// </summary>
        public long useCnt { get; set; }
        /// <summary>
        /// 적립금액
        /// </summary>
        public long saveAmt { get; set; }
        /// <summary>
        /// 사용금액
        /// </summary>
        public long useAmt { get; set; }
        /// <summary>
        /// 쿠폰사용수
        /// </summary>
        public int couponUseCnt { get; set; }
    }
}
