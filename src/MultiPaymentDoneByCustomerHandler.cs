/*
 * Handler signature that accepts one MqMessage argument and produces no result.
 */
using EVTELIN.Src.DllApiObject.Mq;

namespace EVTELIN.Src
{
    public delegate void MultiPaymentDoneByCustomerHandler(MqMessage mq);
}
