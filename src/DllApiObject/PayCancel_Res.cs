/*
 * Response to a payment cancel, carrying its fields as plain strings.
 */
namespace EVTELIN.Src.DllApiObject
{
    public class PayCancel_Res
    {
        public string isRetryCancel { get; set; }
        public string affInfo { get; set; }
        public string tranDate { get; set; }
        public string stuffList { get; set; }
    }
}
