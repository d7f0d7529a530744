namespace EVTELIN.Src.Comn
{
    public enum TargetServer
    {
        /// <summary>
        /// On_ entries repeat the dev, test and run choice for a second set of servers.
        /// </summary>
        Target_Dev, // 개발 API 서버로 호출
        Target_Test, // 테스트 서버로 호출
        Target_Run, // 운영 API 서버로 호출
        On_Target_Dev, // 개발 API 서버로 호출
        On_Target_Test, // 테스트 서버로 호출
        On_Target_Run, // 운영 API 서버로 호출
    }
}
