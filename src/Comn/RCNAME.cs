/*
 * Result code names, implicitly numbered 0, 1 and 2 in declaration order.
 */
namespace EVTELIN.Src.Comn
{
    public enum RCNAME
    {
        SUCCESS,
        LOGIN_REQUIRED,
        LOGIND_DUPLICATED,
    }
}
