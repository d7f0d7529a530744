namespace EVTELIN.Src.ApiObjects.Res
{
    /// <summary>
    /// Full text of a single notice.
    /// </summary>
    public class NoticeDetail_Res : Common_Res
    {
        // 공지사항 제목
        public string noticeTitle { set; get; }

        // 공지사항 내용
        public string noticeContent { set; get; }

        // 공지사항 등록일
        public string regDate { set; get; }
    }
}
