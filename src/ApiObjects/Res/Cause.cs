namespace EVTELIN.Src.ApiObjects.Res
{
    /// <summary>
    /// Cause of a failure, as the server's replies and the DLL's cause JSON carry it.
    /// </summary>
    public class Cause
    {
        // 원인 코드
        public string code { set; get; }

        // 원인 메세지
        public string message { set; get; }
    }
}
