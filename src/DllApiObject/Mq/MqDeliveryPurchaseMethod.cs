namespace EVTELIN.Src.DllApiObject.Mq
{
    public enum MqDeliveryPurchaseMethod
    {
        /// <summary>
        /// Values are fixed explicitly because they come from queue messages.
        /// </summary>
        STORE = 0, // 매장 식사
        PICKUP = 1, // 포장 주문
        DELIVERY = 2, // 배달 주문
    }
}
