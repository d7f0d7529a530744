/*
 * Single-parameter void delegate whose argument is the received MqMessage object.
 */
using EVTELIN.Src.DllApiObject.Mq;

namespace EVTELIN.Src
{
    public delegate void RequestReqOrderInfoHandler(MqMessage mq);
}
