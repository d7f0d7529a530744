/*
 * Callback shape for handlers given an MqMessage, with no return value.
 */
using EVTELIN.Src.DllApiObject.Mq;

namespace EVTELIN.Src
{
    public delegate void RequestPayHandler(MqMessage mq);
}
