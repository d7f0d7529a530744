/*
 * Plain data carrier for one printed receipt. It holds the payment amount and its tax split, the
 * installment text, approval and card details, merchant details, point and stamp counts, and order
 * identifiers. PrintManager fills one from a mobile approval message and passes it to
 * PrintsFactory.Receipt for each saved printer.
 */
namespace EVTELIN.Src.Printing
{
    public class PrintItem
    {
        /// <summary>
        /// Defaults to true, so the flag stays on unless a caller clears it; the mobile-approval
        /// path in PrintManager sets it to false.
        /// </summary>
        private bool _showHoldAmt = true;

        public bool showHoldAmt
        {
            get
            {
                return _showHoldAmt;
            }
            set
            {
                _showHoldAmt = value;

            }
        }

        public int amount { get; set; }
        public string installment { get; set; }
        /// <summary>
        /// PrintManager fills this as amount / 11 with integer division, so an amount of 11000
        /// gives 1000.
        /// </summary>
        public int tax { get; set; }
        /// <summary>
        /// PrintManager fills this as amount minus tax; for an amount of 11000 that is 10000.
        /// </summary>
        public int totalTax { get; set; }
        public string otc { get; set; }
        public string fixedCode { get; set; }
        public string aff_name { get; set; }
        public string aff_tel { get; set; }
        public string aff_own_name { get; set; }
        public string BizNo { get; set; }
        public string aff_addr { get; set; }
        public string payDate { get; set; }
        public string cardsaName { get; set; }
        public string cardsaNo { get; set; }
        public int posNo { get; set; }
        public int savePoint { get; set; }
        public int usePoint { get; set; }
        public int ownPoint { get; set; }
        public int ownStamp { get; set; }
        public int saveStamp { get; set; }
        /// <summary>
        /// PrintManager sets this to 1 when PosInfo.MmbsType is "P", 2 when it is "S", and 0
        /// otherwise.
        /// </summary>
        public int prtType { get; set; }
        public string tranSerial { get; set; }
        public string orderSeq { get; set; }
        public string regDate { get; set; }
        public int actuaPaymentAmount { get; set; }
        public string companyName { get; set; }
        public string businessNumber { get; set; }
        public string ceoName { get; set; }
        public string phone { get; set; }
        public string address { get; set; }
    }
}
