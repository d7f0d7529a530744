namespace EVTELIN.Src
{
    /// <summary>
    /// The membership kind a receipt prints (prtType): 1 points, 2 stamps, 0 none.
    /// </summary>
    public enum MmbsType
    {
        POINT = 1,
        STAMP = 2,
    }
}
