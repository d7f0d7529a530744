/*
 * Holds one sales row; salesAmt reads back truncated at the first '.', so "12000.50" gives
 * "12000", while salesCnt is kept as given.
 */
using System.Linq;

namespace EVTELIN.Src.Items
{
    public class SalesListItem
    {
        /// <summary>
        /// 매출일자
        /// </summary>
        public string salesDate { get; set; }
        /// <summary>
        /// 매출금액
        /// </summary>
        private string _salesAmt;
        public string salesAmt
        {
            get
            {
                return _salesAmt.Split('.').First();
            }
            set
            {
                _salesAmt = value;
            }
        }
        /// <summary>
        /// 매출건수
        /// </summary>
        public string salesCnt { get; set; }
    }
}
