/*
 * Response holding a single integer statusFlag for the smart-order status.
 */
namespace EVTELIN.Src.ApiObjects.Res
{
    public class SmartOrderStatus_Res : Common_Res
    {
        public int statusFlag { set; get; }
    }
}
