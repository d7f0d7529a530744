/*
 * One payment's details as read from JSON, with the amount kept as a number and exposed again as
 * truncated text.
 */
using Newtonsoft.Json;

namespace EVTELIN.Src.Dto.Menu
{
    public class PaymentInfo
    {
        public string papprovalDate { get; set; }

        /// <summary>
        /// The JSON field "pamount" is read into this double, so a decimal amount such as 1500.7 is
        /// accepted.
        /// </summary>
        [JsonProperty("pamount")]
        public double PAmountValue { get; set; }

        [JsonIgnore]
        public string pamount { get { return ((int)this.PAmountValue).ToString(); } }
        public string papprovalNo { get; set; }
        public string pfinName { get; set; }
        public string pinstallment { get; set; }
        public string InstallmentText
        {
            // "0" shows as "일시불" (paid in full); any other value gets "개월" (months) appended.
            // Setting this property writes `pinstallment` directly.
            get { return pinstallment == "0" ? "일시불" : pinstallment + "개월"; }
            set { pinstallment = value; }
        }
        public string pmaskedCardNo { get; set; }
        public string pfinCode { get; set; }
    }
}
