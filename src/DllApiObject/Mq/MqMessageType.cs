namespace EVTELIN.Src.DllApiObject.Mq
{
    public enum MqMessageType
    {
        /// <summary>
        /// Value 2 is skipped on purpose, since REQUESTPRODINFO is set to 3; the members after it
        /// follow as 4, 5 and so on. Adding a member before the end changes wire values.
        /// </summary>
        NONE,
        QRSCAN,
        REQUESTPRODINFO = 3,
        REQUESTEXTVAN,
        REQUESTPAY,
        PAYMENTDONEBYCUST,
        REQUESTREQORDERINFO,
        DUPLICATELOGIN, // 중복 로그인으로 인한 종료
        SMARTORDERSTATECHANGED, // 스마트오더 상태가 변경됨
        RELOADORDER, // 주문 다시 가져오기
        DELIVERYSTATECHANGED, // 배달대행 상태가 변경됨
        DELIVERYAGENCYCANCEL, // 배달대행 취소됨
        WAITINGORDERCOUNT, // 웨이팅 인원 카운트
        MULTIPAYMENTDONEBYCUST,
    }
}
