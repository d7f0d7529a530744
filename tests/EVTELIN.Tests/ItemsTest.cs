using EVTELIN.Globalization;
using EVTELIN.Src;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Dto;
using EVTELIN.Src.Items;
using Newtonsoft.Json;
using NUnit.Framework;

namespace EVTELIN.Test
{
    /// <summary>
    /// The list rows of settlement and membership management as the lists show them and the
    /// cancel and print jobs read them.
    /// </summary>
    [TestFixture]
    public class ItemsTest
    {
        /// <summary>
        /// Util.PosInfo is shared static state and these tests change its MmbsType, so each test
        /// gets a fresh PosInfo and the previous one is put back afterwards.
        /// </summary>
        private PosInfo saved;

        [SetUp]
        public void SetUp() { saved = Util.PosInfo; Util.PosInfo = new PosInfo(); }

        [TearDown]
        public void TearDown() { Util.PosInfo = saved; }

        [Test]
        public void OrderDetailReplyBindsThroughTheRowConstructor()
        {
            // APICaller reads API_GET_DETAILORDERINFO as a CancelListItem, which has only a
            // parameterised constructor.
            string body = "{\"resultCode\":\"0000000\",\"orderDateTime\":\"20240305140700\",\"finName\":\"카드\","
                + "\"amount\":\"15000.00\",\"isUse\":\"Y\",\"isCanceled\":false,\"saveAmt\":\"300.00\",\"installment\":\"03\",\"finCd\":\"01\"}";
            // Members missing from the body, here useAmt and payReqAmt, must come out as "" rather
            // than null.
            CancelListItem item = JsonConvert.DeserializeObject<CancelListItem>(body);

            Assert.That(item.isSuccess(), Is.True);
            Assert.That(item.orderDateTime, Is.EqualTo("20240305140700"));
            Assert.That(item.finName, Is.EqualTo("카드"));
            // Amounts drop their fraction: "15000.00" reads as "15000".
            Assert.That(item.amount, Is.EqualTo("15000"));
            Assert.That(item.saveAmt, Is.EqualTo("300"));
            Assert.That(item.useAmt, Is.EqualTo(""));
            Assert.That(item.payReqAmt, Is.EqualTo(""));
            Assert.That(item.installment, Is.EqualTo("03"));
            Assert.That(item.finCd, Is.EqualTo("01"));
        }

        [Test]
        public void SettlementOrderRowWithoutUseOrSaveAmount()
        {
            // The order list reads both amounts of every row; a row the server sends without one
            // reads it as "".
            OrderListItem item = JsonConvert.DeserializeObject<OrderListItem>("{\"orderSeq\":\"A0001\",\"amount\":\"15000.00\",\"isCancel\":\"Y\",\"saveAmt\":\"300.00\"}");

            Assert.That(item.saveAmt, Is.EqualTo("300"));
            Assert.That(item.useAmt, Is.EqualTo(""));
            // Setting only one amount leaves the other as "", not null.
            Assert.That(new OrderListItem { useAmt = "500.00" }.saveAmt, Is.EqualTo(""));
        }

        [Test]
        public void MembershipColumnFollowsTheStoresType()
        {
            // The same row gives a different column for each store membership type, so the tests
            // set MmbsType before each read.
            CustOrderListItem row = new CustOrderListItem { saveAmt = "1000.00", useAmt = "500.00", couponUseCnt = "2" };

            Util.PosInfo.MmbsType = "P";
            // Points: both amounts with thousands separators, saved as "+" and used as "-", joined
            // by "/".
            Assert.That(row.UseOrStackAmount, Is.EqualTo("+1,000/-500"));
            // A zero saved amount drops the "+" part and the separator.
            Assert.That(new CustOrderListItem { saveAmt = "0", useAmt = "500" }.UseOrStackAmount, Is.EqualTo("-500"));

            Util.PosInfo.MmbsType = "S";
            // Stamps: the used part shows the coupon count between the coupon and stamp captions.
            Assert.That(row.UseOrStackAmount, Is.EqualTo("+1,000/-" + Message.CAPTION_COUPON + "2" + Message.CAPTION_STAMPSTRING));

            Util.PosInfo.MmbsType = "N";
            // Any other type shows nothing.
            Assert.That(row.UseOrStackAmount, Is.EqualTo(""));
        }

        [Test]
        public void MembershipOrderStateAndPrint()
        {
            CustOrderListItem cancelable = new CustOrderListItem { isCancelable = "Y", isCancel = "N", saveAmt = "" };
            CustOrderListItem cancelled = new CustOrderListItem { isCancelable = "N", isCancel = "Y", saveAmt = "100" };
            CustOrderListItem done = new CustOrderListItem { isCancelable = "N", isCancel = "N", saveAmt = "", couponUseCnt = "1" };

            // CC when cancelable, CD when already cancelled, NC when neither.
            Assert.That(cancelable.CancelStatus, Is.EqualTo("CC"));
            Assert.That(cancelled.CancelStatus, Is.EqualTo("CD"));
            Assert.That(done.CancelStatus, Is.EqualTo("NC"));
            // A row still cancelable is not printed.
            Assert.That(cancelable.CanPrint, Is.False);
            Assert.That(cancelled.CanPrint, Is.True);
            // Used: something saved or a coupon used.
            Assert.That(cancelable.IsUsed, Is.False);
            Assert.That(cancelled.IsUsed, Is.True);
            Assert.That(done.IsUsed, Is.True);
        }
    }
}
