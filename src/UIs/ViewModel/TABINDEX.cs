/*
 * Six tab identifiers numbered 0 to 5 in declared order.
 */
namespace EVTELIN.UIs.ViewModel
{
    public enum TABINDEX
    {
        MAIN_TAB,
        CALC_TAB,
        ORDER_TAB,
        POSMNT_TAB,
        NOTICE_TAB,
        PRTCNF_TAB,
    }
}
