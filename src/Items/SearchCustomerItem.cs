namespace EVTELIN.Src.Items
{
    /// <summary>
    /// Customer search result; names in the comments are the field names on the wire.
    /// </summary>
    public class SearchCustomerItem
    {
        /// <summary>
        /// 전화번호 ( name:phone_number)
        /// </summary>
        public string custTelNo { get; set; }
        /// <summary>
        /// 이름( name:customer_name)
        /// </summary>
        public string custName { get; set; }
        /// <summary>
        /// 고객일련번호 ( name:customer_number)
        /// </summary>
        public string custSeq { get; set; }
    }
}
