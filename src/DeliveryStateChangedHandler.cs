/*
 * Delegate type for handlers that receive a single MqMessage and return void.
 */
using EVTELIN.Src.DllApiObject.Mq;

namespace EVTELIN.Src
{
    public delegate void DeliveryStateChangedHandler(MqMessage mq);
}
