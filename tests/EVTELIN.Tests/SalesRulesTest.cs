using System;
using EVTELIN.Globalization;
using EVTELIN.Src;
using NUnit.Framework;

namespace EVTELIN.Test
{
    /// <summary>
    /// Util's checks the settlement, sales and membership jobs rest on.
    /// </summary>
    [TestFixture]
    public class SalesRulesTest
    {
        [Test]
        public void SearchRangeCheck()
        {
            DateTime start = new DateTime(2024, 3, 1);

            // The end before the start: an invalid range in every mode.
            Assert.That(Util.checkDateValidation(start, start.AddDays(-1), 0), Is.EqualTo(1));
            Assert.That(Util.checkDateValidation(start, start.AddDays(-1), 1), Is.EqualTo(1));
            // Day mode (index 0): at most 31 days.
            Assert.That(Util.checkDateValidation(start, start, 0), Is.EqualTo(0));
            Assert.That(Util.checkDateValidation(start, start.AddDays(31), 0), Is.EqualTo(0));
            Assert.That(Util.checkDateValidation(start, start.AddDays(32), 0), Is.EqualTo(2));
            // Month mode has no length limit.
            Assert.That(Util.checkDateValidation(start, start.AddMonths(11), 1), Is.EqualTo(0));
        }

        [Test]
        public void InstallmentCaptionOnTheCancelScreens()
        {
            Assert.That(Util.getInstallmentCaptionString("00"), Is.EqualTo(Message.CAPTION_PAYINFULL));
            Assert.That(Util.getInstallmentCaptionString("0"), Is.EqualTo(Message.CAPTION_PAYINFULL));
            Assert.That(Util.getInstallmentCaptionString("03"), Is.EqualTo("3" + Message.CAPTION_MONTHCOUNT));
            Assert.That(Util.getInstallmentCaptionString("12"), Is.EqualTo("12" + Message.CAPTION_MONTHCOUNT));
        }

        [Test]
        public void ReceiptMailAddressCheck()
        {
            Assert.That(Util.IsValidEmail("owner@shop.co.kr"), Is.True);
            // A display name, no domain, nothing at all: refused.
            Assert.That(Util.IsValidEmail("Owner <owner@shop.co.kr>"), Is.False);
            Assert.That(Util.IsValidEmail("owner"), Is.False);
            Assert.That(Util.IsValidEmail(""), Is.False);
            Assert.That(Util.IsValidEmail(null), Is.False);
        }
    }
}
