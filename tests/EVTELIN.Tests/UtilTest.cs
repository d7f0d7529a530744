using System;
using System.Globalization;
using EVTELIN.Globalization;
using EVTELIN.Src;
using NUnit.Framework;

namespace EVTELIN.Test
{
    /// <summary>
    /// Util's formatting and cause parsing, and the Message texts in both languages.
    /// </summary>
    [TestFixture]
    public class UtilTest
    {
        [Test]
        public void PaymentCompleteTextInKoreanAndEnglish()
        {
            // posmain's text after a payment: the amount with commas in the {0} of the resource.
            CultureInfo saved = Message.Culture;
            try
            {
                Message.Culture = new CultureInfo("ko-KR");
                Assert.That(string.Format(Message.MESSAGE_PAYMENTCOMPLETE, Util.InsertComma("15000")), Is.EqualTo("15,000원 결제가 완료되었습니다."));
                Message.Culture = new CultureInfo("en-US");
                Assert.That(string.Format(Message.MESSAGE_PAYMENTCOMPLETE, Util.InsertComma("15000")), Is.EqualTo("The payment of 15,000 KRW is complete."));
            }
            finally
            {
                Message.Culture = saved;
            }
        }

        [Test]
        public void DatesForListsAndReceipts()
        {
            // 12 digits (yyyyMMddHHmm) become the list's date; any other text stays as it is.
            Assert.That(Util.ConvertToDateString("202403051407"), Is.EqualTo("2024.03.05 14:07"));
            Assert.That(Util.ConvertToDateString("20240305"), Is.EqualTo("20240305"));
            Assert.That(Util.ConvertToDateString(null), Is.EqualTo(""));

            // The receipt keeps the approval date it is given; only with none does it take the time of printing.
            Assert.That(Util.getDateStringForPrint("20240305140700"), Is.EqualTo("20240305140700"));
            DateTime printed = DateTime.ParseExact(Util.getDateStringForPrint(""), "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
            Assert.That(printed, Is.EqualTo(DateTime.Now).Within(TimeSpan.FromMinutes(1)));
        }

        [Test]
        public void PhoneNumbersAndAmounts()
        {
            Assert.That(Util.GetTelNoFormattedString("01012345678"), Is.EqualTo("010-1234-5678"));
            Assert.That(Util.GetTelNoFormattedString("0212345678"), Is.EqualTo("021-234-5678"));
            Assert.That(Util.GetTelNoFormattedString("1234"), Is.EqualTo("1234"));
            Assert.That(Util.GetTelNoFormattedString(null), Is.EqualTo(""));

            Assert.That(Util.InsertComma("1234567"), Is.EqualTo("1,234,567"));
            Assert.That(Util.InsertComma("-9000"), Is.EqualTo("-9,000"));
            // Not a whole number: shown as given.
            Assert.That(Util.InsertComma("12.5"), Is.EqualTo("12.5"));
        }

        [Test]
        public void CauseFromThePaymentModule()
        {
            Assert.That(Util.parseCauseData("{\"code\":\"E01\",\"message\":\"잔액 부족\"}", out string code, out string msg), Is.True);
            Assert.That(code, Is.EqualTo("E01"));
            Assert.That(msg, Is.EqualTo("잔액 부족"));
            // The text the popups append to the result message.
            Assert.That(Util.parseCauseMsg("{\"code\":\"E01\",\"message\":\"잔액 부족\"}"), Is.EqualTo("\n잔액 부족(E01)"));

            // No cause: nothing is appended.
            Assert.That(Util.parseCauseData("", out code, out msg), Is.False);
            Assert.That(code + msg, Is.EqualTo(""));
            Assert.That(Util.parseCauseMsg("null"), Is.EqualTo(""));
        }
    }
}
