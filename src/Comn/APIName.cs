namespace EVTELIN.Src.Comn
{
    /// <summary>
    /// API 목록
    /// </summary>
    public enum APIName
    {
        /// <summary>
        /// Identifies each server call. Members have no explicit values, so inserting one shifts
        /// the numbers of all later members, which matters anywhere the numeric value is stored or
        /// compared.
        /// </summary>
        API_ACCESS_AGREE,               // API 이용약관 수락
        API_GET_AUTHNUM,                // 매장 인증번호 확인
        API_GET_CUST,                   // 매장 정보 조회
        API_GET_CUSTORDERLIST,          // 매장 받은 주문 목록 조회
        API_GET_FIXEDCODELIST,          // 기본 코드 리스트 조회
        API_GET_MMBSLIST,               // 정산 리스트 조회
        API_GET_NOTICE,                 // 공지 내용 조회
        API_GET_NOTICELIST,             // 공지 리스트 조회
        API_GET_POLICYLIST,             // 정책 리스트 조회
        API_GET_ORDERLIST,              // 주문 목록
        API_GET_SALESLIST,              // 매장 매출 내역 조회
        API_GET_MMBSCUSTLIST,           // 매장 정산 내역 조회
        API_GET_MENUORDERINFO,          // 메뉴 판 주문 정보 조회
        API_REQ_SAVEUSEMMBS,            // 메뉴 판 주문 정보 요청

        API_LOGIN,                      // 로그인
        API_LOGOUT,                     // 로그아웃
        API_REG_CUST,                   // 계정 등록
        API_REQ_APPINFO,                // 앱 정보 요청
        API_SEND_RECEIPT,               // 영수증 발송
        API_UPD_CUSTTELNO,              // 거래처 전화번호 변경

        API_QR_CANCELLIST,              // QR - 취소가능거래목록
        API_GET_DETAILORDERINFO,        // POS을 통해 들어온 주문의 상세정보 조회
        API_REQ_POLICYAGREE,            // 정책 동의 요청
        /// <summary>
        /// Terms list lookup; kept in sequence with the other entries, so do not reorder it.
        /// </summary>
        API_GET_TERMSLIST,
        API_QR_CHECK,                   // QR - 체크
        API_QR_OPENMERCHANT,            // QR - 정액제가맹점
        API_QR_OPEN,                    // QR - QR-POS 신규가입
        API_QR_REOPEN,                  // QR - QR-POS 재가입
        API_QR_MERCHANTFORGET,          // QR - ID / PW 찾기
        API_QR_MERCHANTSMS,             // QR - ID / PW 찾기 SMS
        /// <summary>
        /// The four password entries cover sending, SMS authentication, reset and change, in that
        /// order.
        /// </summary>
        API_PASSWORD_SEND,              // 비밀번호
        API_SMS_PASSWORDAUTH,           // 비밀번호
        API_PASSWORD_RESET,             // 비밀번호
        API_PASSWORD_CHANGE,            // 비밀번호

        API_CHANGE_SMARTORDER_STATUS,   // 스마트오더 주문 상태 변경하기
        API_CHANGE_DELIVERY_STATUS,     // 배달대행 주문 상태 변경하기
        API_GET_SMARTORDER_STATUS,      // 스마트 주문 상태 조회
        API_GET_DELIVERY_STATUS,        // 배달대행 상태 조회
        API_GET_TERMCODESLIST,          // QR - 단말리스트 조회
    }
}
