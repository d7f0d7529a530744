namespace EVTELIN.Src
{
    /// <summary>
    /// 프로그램 종료 Handler
    /// </summary>
    public delegate void killProgHandler();
}
