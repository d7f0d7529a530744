namespace EVTELIN.Src.Items
{
    /// <summary>
    /// Notice list row; only sequence, title and registration date are kept.
    /// </summary>
    public class NoticeItem
    {
        /// <summary>
        /// 게시물고유번호
        /// </summary>
        public string noticeSeq { get; set; }
        /// <summary>
        /// 제목
        /// </summary>
        public string noticeTitle { get; set; }
        /// <summary>
        /// 등록일자
        /// </summary>
        public string regDate { get; set; }
    }
}
