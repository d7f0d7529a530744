using EVTELIN.Src.Items;
using System.Collections.Generic;

namespace EVTELIN.Src.ApiObjects.Res
{
    /// <summary>
    /// Paged notice list.
    /// </summary>
    public class Notice_Res : Common_Res
    {
        // 다음 페이지 존재 여부
        public string isNextPage { set; get; }

        // 공지사항 개수
        public string noticeListCnt { set; get; }

        // 리스트 아이템
        public List<NoticeItem> noticeList { set; get; }
    }
}
