/*
 * Checks how MqMessage turns the text and flags the payment module sends into what the handlers
 * branch on: the message type, the amount and whether it must still be entered, and the acceptance
 * and channel checks. Each test sets fields by object initializer and reads a single derived
 * member back, so every expectation rests on MqMessage's own getters and setters.
 */
using EVTELIN.Src.DllApiObject.Mq;
using NUnit.Framework;

namespace EVTELIN.Test
{
    /// <summary>
    /// MqMessage as the payment-module handlers read it.
    /// </summary>
    [TestFixture]
    public class MqMessageTest
    {
        [Test]
        public void MessageTypeTextGivesTheType()
        {
            // The type is read from messageType as a number, so each of these numeric strings
            // names its own member.
            Assert.That(new MqMessage { messageType = "5" }.type, Is.EqualTo(MqMessageType.REQUESTPAY));
            Assert.That(new MqMessage { messageType = "6" }.type, Is.EqualTo(MqMessageType.PAYMENTDONEBYCUST));
            Assert.That(new MqMessage { messageType = "7" }.type, Is.EqualTo(MqMessageType.REQUESTREQORDERINFO));
            Assert.That(new MqMessage { messageType = "14" }.type, Is.EqualTo(MqMessageType.MULTIPAYMENTDONEBYCUST));
            // 2 is no member, and text that is not a number or no text at all is NONE.
            Assert.That(new MqMessage { messageType = "2" }.type, Is.EqualTo(MqMessageType.NONE));
            Assert.That(new MqMessage { messageType = "x" }.type, Is.EqualTo(MqMessageType.NONE));
            Assert.That(new MqMessage().type, Is.EqualTo(MqMessageType.NONE));
        }

        [Test]
        public void AmountDropsTheFractionAndZeroNeedsAnAmountEntered()
        {
            // The fraction is dropped on the way in or out, and a nonzero amount needs no entry.
            MqMessage mq = new MqMessage { amount = "5000.00" };
            Assert.That(mq.amount, Is.EqualTo("5000"));
            Assert.That(mq.needEnterAmountToPay(), Is.False);

            // Zero, or an amount never set, makes the handler ask for the amount before paying.
            Assert.That(new MqMessage { amount = "0.00" }.needEnterAmountToPay(), Is.True);
            Assert.That(new MqMessage().needEnterAmountToPay(), Is.True);
        }

        [Test]
        public void FlagsThePaymentHandlersBranchOn()
        {
            Assert.That(new MqMessage { orderAcceptFlag = 1 }.IsDirectReceiption, Is.True);
            Assert.That(new MqMessage { orderAcceptFlag = 0 }.IsDirectReceiption, Is.False);
            // The flag at 0 marks a TelleZa smart order, but a message whose flag was never set is
            // not one, so an explicit 0 and an unset flag read differently.
            Assert.That(new MqMessage { orderAcceptFlag = 0 }.isTelleZaSmartOrder(), Is.True);
            Assert.That(new MqMessage().isTelleZaSmartOrder(), Is.False);

            // Only channel 002 counts as Onnuri here; 001 does not.
            Assert.That(new MqMessage { channelType = "002" }.isOnnuriPayment, Is.True);
            Assert.That(new MqMessage { channelType = "001" }.isOnnuriPayment, Is.False);
        }
    }
}
