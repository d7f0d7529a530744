/*
 * Handler type receiving one MqMessage and returning void to its invoker.
 */
using EVTELIN.Src.DllApiObject.Mq;

namespace EVTELIN.Src
{
    public delegate void SmartOrderStateChangedHandler(MqMessage mq);
}
