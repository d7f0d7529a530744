/*
 * Void delegate type with a single MqMessage parameter for subscribed handlers.
 */
using EVTELIN.Src.DllApiObject.Mq;

namespace EVTELIN.Src
{
    public delegate void PaymentDoneByCustomerHandler(MqMessage mq);
}
