/*
 * Holds one message about an order and its payment, with its fields kept mostly as strings. A few
 * members derive values from the raw fields. `amount` drops everything after the first '.', and
 * `type` maps the numeric `messageType` text onto the matching `MqMessageType` member. The flag
 * members test fixed `finCode` and `channelType` codes and the nullable order-accept flag.
 * `OrderDetailInfo` and `PurchaseInfo` hold the nested purchase lines.
 */
using EVTELIN.Src.Dto.Menu;
using System;
using System.Collections.Generic;

namespace EVTELIN.Src.DllApiObject.Mq
{
    public class MqMessage
    {
        public string messageType { get; set; }
        public string orderSeq { get; set; }
        public string orderType { get; set; }
        public string deliveryPurchaseMethod { get; set; }
        public string approvalDate { get; set; } //(optional)
        private string _amount;
        public string amount { 
            get
            {
               // Keeps only the text before the first '.', so "1500.00" reads back as "1500" and
               // "0.00" as "0". A null value stays null and an empty string stays empty.
               return _amount != null ? _amount.Split('.')[0] : _amount;
            }
            set
            {
                _amount = value;
            }
        }
        public string approvalNo { get; set; }
        public string isAppCustMap { get; set; }//(optional)
        public int custSeq { get; set; }
        public string appUserSeq { get; set; } //(optional)
        public string finName { get; set; } //(optional)
        public string affSeq { get; set; } //(optional)
        public string installment { get; set; }
        public string resultCode { get; set; }

        public string maskedCardNo { get; set; }

        public string finCode { get; set; }

        public OrderDetailInfo orderDetailInfo { get; set; }
        public int? orderAcceptFlag { get; set; }

        public int? smartOrderState { get; set; }
        public int? deliveryState { get; set; }
        public string channelType { get; set; }

        public List<PaymentInfo> paymentInfoList { get; set; }

        public string issuerCode { get; set; }
        public string issuerName { get; set; }
        public string acquirerCode { get; set; }
        public string acquirerName { get; set; }
        public string paymentMethod { get; set; }
        public string sendDate { get; set; }
        public string tokenTime { get; set; }

        public MqMessageType type
        {
            get
            {
                // Compares each member's integer value, written as decimal text, with
                // `messageType`. For example, "3" matches the member whose value is 3. Text such
                // as "03", a null value or an unknown number matches nothing and falls through to
                // NONE.
                foreach (MqMessageType t in Enum.GetValues(typeof(MqMessageType)))
                {
                    if (((int)t).ToString().Equals(this.messageType))
                    {
                        return t;
                    }
                }

                return MqMessageType.NONE;
            }
        }

        public bool isOuyiPayment
        {
            get { return "901" == this.finCode || "902" == this.finCode || "903" == this.finCode; }
        }

        public bool isOnnuriPayment
        {
            get { return "002" == this.channelType; }
        }

        public bool needEnterAmountToPay()
        {
            // Uses the truncated `amount`, so null, "", "0" and "0.00" all return true.
            return String.IsNullOrEmpty(this.amount) || "0" == this.amount;
        }

        public bool isTelleZaSmartOrder()
        {
            // Any value at all, including 0, counts; only a missing (null) flag returns false.
            return this.orderAcceptFlag != null;
        }

        public bool IsDirectReceiption
        {
            // A null `orderAcceptFlag` compares unequal, so it returns false.
            get { return this.orderAcceptFlag == (int)Const.OrderAcceptFlag.DirectReceiption; }
        }
    }

    public class OrderDetailInfo
    {
        public string mcnt_no { get; set; }
        public List<PurchaseInfo> purchase_info { get; set; }
    }

    public class PurchaseInfo
    {
        public string goods_cd { get; set; }
        public string store_cd { get; set; }
        public long purchase_qnt { get; set; }
        public long sale_prc { get; set; }
        public long purchase_amt { get; set; }
        public long purchase_vmt { get; set; }
        public long actual_sales { get; set; }
    }
}
