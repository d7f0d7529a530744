/*
 * Four window modes; NONE is 0, which makes it the default value.
 */
namespace EVTELIN.UIs.Components
{
    public enum OrderWindowMode
    {
        NONE,
        ORDER,
        RECEIPT,
        CANCEL,
    }
}
