/*
 * Holds an order as it is printed or cancelled: identifiers, prices, approval data, its menus and
 * payments, and delivery details. It is read from JSON in `JSHandler`. Two members normalize their
 * values on read: `Installment` turns the stored count into display text, and `amount` drops the
 * decimal part. Read-only members derive the direct-receipt flag, the delivery flag and a
 * bracketed order-type label from the integer fields.
 */
using System;
using System.Collections.Generic;

namespace EVTELIN.Src.Dto.Menu
{
    public class MenuOrder
    {
        public string OrderSeq { get; set; }
        public string OrderNum { get; set; }
        public string OrderTime { get; set; }
        public int OrderType { get; set; }
        public int OrderPrice { get; set; }
        public int UsePoint { get; set; }
        public int OrderAcceptFlag { get; set; }

        public string ApprovalName { get; set; }
        public string ApprovalNo { get; set; }
        private string _Installment;
        public string Installment { 
            // "0" becomes "일시불" (paid in full). Any other value, including "00", gets "개월"
            // (months) appended, so "3" reads as "3개월". A null value yields just the suffix.
            get { return _Installment=="0"?"일시불":_Installment+"개월"; }
            set { _Installment = value; } 
        }
        public string ApprovalDate { get; set; }

        public String TableNo { get; set; }
        public int ToTalPrice { get; set; }
        public String ToOwner { get; set; }
        public DeliveryInfo Rider { get; set; }
        public List<Menu> Menus { get; set; }
        public List<PaymentInfo> paymentInfoList { get; set; }
        public List<OrderPaymentInfo> orderPayments { get; set; }
        public string OrderCode { get; set; }

        public string phone { get; set; }
        /// <summary>
        /// Without a value from the input these default to channel "001", a zero extra fee and an
        /// empty address.
        /// </summary>
        public string channelType { get; set; } = "001";
		public int storeExtraFee { get; set; } = 0;
		public string address { get; set; } = string.Empty;
		public string IsSoundNeed { get; set; }

        private string _amount;

        public string amount { 
            get
            {
            // Keeps only the text before the first '.', so "12000.0" reads as "12000". A null
            // value stays null.
            return  _amount != null ? _amount.Split('.')[0] : _amount;   
            } 
            set
            {
                _amount = value;

            }
        }
        public string finName { get; set; }
        public string maskedCardNo { get; set; }
        public string finCode { get; set; } //결제 카드 FIN코드

        public bool IsDirectReceiption {
            // True only when `OrderAcceptFlag` equals the direct-receipt value of
            // `Const.OrderAcceptFlag`.
            get { return OrderAcceptFlag == (int)Const.OrderAcceptFlag.DirectReceiption; }
        }
        public bool IsDelivery
        {
            get {  return OrderType == (int)Const.OrderType.DELIVERY; }
        }

        public string OrderTypeStr
        {
            get {
                // PARKING gives "(포장)" (takeout) and DELIVERY gives "(배달)" (delivery). Every other
                // value, including one outside the enum, gives "(매장)" (in store).
                switch ((Const.OrderType)OrderType)
                {
                    case Const.OrderType.PARKING:
                        return "(포장)";
                    case Const.OrderType.DELIVERY:
                        return "(배달)";
                    default:
                        return "(매장)";
                }
            }
        }
        public string pickNo { get; set; }
    }
}
