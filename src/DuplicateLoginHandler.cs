/*
 * Declares a void callback whose only parameter is an MqMessage instance.
 */
using EVTELIN.Src.DllApiObject.Mq;

namespace EVTELIN.Src
{
    public delegate void DuplicateLoginHandler(MqMessage mq);
}
