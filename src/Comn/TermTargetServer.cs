namespace EVTELIN.Src.Comn
{
    public enum TermTargetServer
    {
        /// <summary>
        /// Server choice for terminal calls, separate from TargetServer.
        /// </summary>
        Term_Target_Dev,  // 개발 API 호출
        Term_Target_Test, // 테스트 서버로 호출
        Term_Target_Run,  // 운영 API 호출
    }
}
