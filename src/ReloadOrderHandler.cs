/*
 * Delegate type taking one MqMessage; handlers attached to it return nothing.
 */
using EVTELIN.Src.DllApiObject.Mq;

namespace EVTELIN.Src
{
    public delegate void ReloadOrderHandler(MqMessage mq);
}
