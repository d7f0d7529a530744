using EVTELIN.Src.Items;

namespace EVTELIN.Src.ApiObjects.Res
{
    /// <summary>
    /// App info reply, asked for before login. It tells whether an update is needed, whether a
    /// notice or system message must show, and whether a re-login is needed.
    /// </summary>
    class ReqAppInfo_Res : Common_Res
    {
        // 앱 Key ID
        public string appKeyID { set; get; }

        // 최신버전 여부
        public string isUpdate { set; get; }

        // 강제 업데이트 여부
        public string isMandatory { set; get; }

        // 공지사항 여부
        public string isNotice { set; get; }

        // 시스템 메세지 여부
        public string isSystem { set; get; }

        // 재로그인 여부
        public bool needReopen { set; get; }

        // 인증키
        public string sessionID { set; get; }
        // 공지사항 키
        public long noticeSeq { set; get; }

        // 시스템 메세지 키
        public long systemSeq { set; get; }

        // 공지사항 내용
        public string popContent { set; get; }

        // 작업시작일시
        public string workStDate { set; get; }

        // 작업종료일시
        public string workEdDate { set; get; }

    }
}
