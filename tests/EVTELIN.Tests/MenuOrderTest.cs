using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Dto.Menu;
using Newtonsoft.Json;
using NUnit.Framework;

namespace EVTELIN.Test
{
    /// <summary>
    /// MenuOrder as the smart-order handlers read it, and its order type on the kitchen sheet.
    /// </summary>
    [TestFixture]
    public class MenuOrderTest
    {
        [Test]
        public void OrderLookupReplyAsApiCallerReadsIt()
        {
            // APICaller reads API_GET_MENUORDERINFO with default settings (PaymentDoneByCustomer).
            string body = "{\"resultCode\":\"0000000\",\"menuOrder\":{\"orderSeq\":\"S100\",\"orderType\":2,\"orderAcceptFlag\":1,"
                + "\"totalPrice\":12000,\"amount\":\"12000.00\",\"rider\":{\"address\":\"서울\",\"riderFee\":3000}},"
                + "\"paymentInfoList\":[{\"pamount\":12000.0,\"pfinName\":\"카드\"}]}";
            GetMenuOrder_Res res = JsonConvert.DeserializeObject<GetMenuOrder_Res>(body);

            Assert.That(res.isSuccess(), Is.True);
            MenuOrder order = res.menuOrder;
            Assert.That(order.OrderSeq, Is.EqualTo("S100"));
            Assert.That(order.IsDirectReceiption, Is.True);
            Assert.That(order.IsDelivery, Is.True);
            Assert.That(order.OrderTypeStr, Is.EqualTo("(배달)"));
            Assert.That(order.ToTalPrice, Is.EqualTo(12000));
            Assert.That(order.amount, Is.EqualTo("12000"));
            Assert.That(order.Rider.RiderFee, Is.EqualTo(3000));
            // No channel in the payload: the main (evdanor) channel.
            Assert.That(order.channelType, Is.EqualTo("001"));
            Assert.That(res.paymentInfoList[0].pamount, Is.EqualTo("12000"));

            // The handler fills the approval from the DLL's message before printing.
            order.Installment = "0";
            Assert.That(order.Installment, Is.EqualTo("일시불"));
            order.Installment = "3";
            Assert.That(order.Installment, Is.EqualTo("3개월"));
        }

        [Test]
        public void OrderTypeCaptionOnTheKitchenSheet()
        {
            Assert.That(new MenuOrder { OrderType = 1 }.OrderTypeStr, Is.EqualTo("(포장)"));
            // Store orders, and any type not known, read as dine-in.
            Assert.That(new MenuOrder { OrderType = 0 }.OrderTypeStr, Is.EqualTo("(매장)"));
            Assert.That(new MenuOrder { OrderType = 7 }.OrderTypeStr, Is.EqualTo("(매장)"));
        }
    }
}
