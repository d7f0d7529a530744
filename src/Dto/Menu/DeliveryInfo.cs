/*
 * Delivery details for an order: address, phone, note to the rider, rider fee and spoon flag.
 */
namespace EVTELIN.Src.Dto.Menu
{
    public class DeliveryInfo
    {
        public string Address { get; set; }
        public string Phone { get; set; }
        public string ToRider { get; set; }
        public int RiderFee { get; set; }
        public int SpoonFlag { get; set; }
    }
}
