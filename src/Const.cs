namespace EVTELIN.Src
{
    /// <summary>
    /// Codes that the smart-order messages and the order lookups carry as numbers.
    /// </summary>
    public static class Const
    {
        /// <summary>
        /// How a smart order is accepted (orderAcceptFlag). A directly received order is printed
        /// and announced at once; the other value waits for the store to accept it.
        /// </summary>
        public enum OrderAcceptFlag
        {
            DirectReceiption = 1,
        }

        /// <summary>
        /// The order's type, numbered like MqDeliveryPurchaseMethod (0 store, 1 take-out, 2 delivery).
        /// </summary>
        public enum OrderType
        {
            PARKING = 1, // 포장 주문
            DELIVERY = 2, // 배달 주문
        }
    }
}
