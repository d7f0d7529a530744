/*
 * Holds one cancellable transaction row set through the constructor. AMOUNT reads back only the
 * text before the first '.', so "1500.00" and "1500.99" both give "1500", with no rounding.
 */
using System.Linq;

namespace EVTELIN.Src.Items
{
    class CancelItem
    {
        public CancelItem(string trdate, string crdtype, string amount, string isuse, bool iscanceled)
        {
            this.TRDATE = trdate;
            this.CRDTYPE = crdtype;
            this.AMOUNT = amount;
            this.ISUSE = isuse;
            this.ISCANCELED = iscanceled;
        }
        public string TRDATE { get; set; }
        public string CRDTYPE { get; set; }

        private string _AMOUNT;

        public string AMOUNT {
            get
            {
                return _AMOUNT.Split('.').First();
            }
            set
            {
                _AMOUNT = value;
            }
        }
        public string ISUSE { get; set; }
        public bool ISCANCELED { get; set; }
    }
}
