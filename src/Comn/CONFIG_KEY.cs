namespace EVTELIN.Src.Comn
{
    /// <summary>
    /// Names of stored settings. The member name is used as the key, so renaming one loses the
    /// saved value.
    /// </summary>
    internal enum CONFIG_KEY
    {
        oskAvailable, // 화상 자판 사용여부  // Y , N
        printerPort, // 프린터 포트 값       // COM1...LPT1... 
        baudRate, // 통신속도
        printerList, // 프린터 리스트
        locale, // 지역(국가) 코드 tw, th, kr
        fixedCode, // 단말 고유번호
        /// <summary>
        /// Tells whether fixedCode has already been registered with the server.
        /// </summary>
        isRegistered, // 서버에 fixerCode 등록 여부
        appKeyID, // 키 품서버에서 발급받은 키
        NvShowNoticeSeq, // 마지막으로 본 공지사항 seq
        SerialForceClosable, // 시리얼 포트를 강제 종료 가능하게 하는 값
        deviceID, // 장치ID
        isAutoLogin,
        loginPW,
        repeatType,
        playCount,
        playSecond,
        showDate,
    }
}
