/*
 * Callback signature that takes one MqMessage and returns nothing to the caller.
 */
using EVTELIN.Src.DllApiObject.Mq;

namespace EVTELIN.Src
{
    public delegate void DeliveryAgencyCancelHandler(MqMessage mq);
}
