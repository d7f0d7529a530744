namespace EVTELIN.Src.ApiObjects.Res
{
    /// <summary>
    /// Login reply: session, encryption key, store details and membership settings the client keeps
    /// for later calls.
    /// </summary>
    class Login_Res : Common_Res
    {
        // 앱 Key ID
        public string appKeyID { set; get; }

        // 멤버십 사업자 여부
        public string mmbsType { set; get; }

        // 포스 기기 수
        public string totalPosCnt { set; get; }

        // 앱포스 기기 수
        public string totalAppPosCnt { set; get; }

        // 앱 버전
        public string latestAppVersion { set; get; }

        // 공지사항 여부
        public string isNotice { set; get; }

        // 사업자 상호
        public string affName { set; get; }

        // 사업자 주소
        public string affAddr { set; get; }

        // 사업자 전화번호
        public string affNum { set; get; }

        // 사업자 전화번호
        public string affTelNo { set; get; } = "-";

        // 대표자명
        public string affOwName { set; get; }

        // 사업자 등록번호
        public string affNo { set; get; }

        // 사업자 키
        public int affSeq { set; get; }

        // 결제 형태
        public string payType { set; get; }

        // 인증키
        public string sessionID { set; get; }

        // 암호화 키
        public string encKey { set; get; }

        // 포인트 적립율
        public string pointSaveRate { set; get; }

        // 최소 사용 포인트
        public string minUsePoint { set; get; }

        // 포인트 유효기간
        public string pointExpDay { set; get; }

        // 1: 주문횟수, 2: 금액 기준
        public string stampSaveType { set; get; }

        //발급형태
        public string couponIssueType { set; get; }

        // 스탬프 전환 단위
        // 종전 stampSaveCnt
        public string stampSaveConValue { set; get; }

        // 스탬프 완성 개수
        public string stampCompCnt { set; get; }

        // 공지사항 키
        public string noticeSeq { set; get; }

        // 공지사항 내용
        public string popContent { set; get; }

        // QR 원문
        public string qrString { set; get; }


        /// <summary>
        /// Store details grouped in their own JSON object, separate from the aff* fields above.
        /// </summary>
        public ServiceInfo sellebexInfo { set; get; }
        /// <summary>
        /// Shape of the nested store object; the property names must match the JSON keys for
        /// Newtonsoft to fill them.
        /// </summary>
        public class ServiceInfo
        {
            /// <summary>
            /// 사업자 상호
            /// </summary>
            public string storeName { set; get; }

            /// <summary>
            /// 사업자 등록번호
            /// </summary>
            public string bizNum { set; get; }

            /// <summary>
            /// 대표자명
            /// </summary>
            public string ownerName { set; get; }

            /// <summary>
            /// 사업자 전화번호
            /// </summary>
            public string telNo { set; get; }

            /// <summary>
            /// 주소
            /// </summary>
            public string addr { set; get; }
        }

        /// <summary>
        /// Sent as text rather than bool, so callers compare the string value.
        /// </summary>
        public string isSmartOrderMerchant { set; get; }

        /// <summary>
        /// Text flag, like the one above.
        /// </summary>
        public string isOnSmartOrderMerchant { set; get; }

        /// <summary>
        /// Deserialized as a bool, so the server must send true or false here.
        /// </summary>
        public bool agreementRemains { set; get; }

    }
}
