using EVTELIN.Resources;
using EVTELIN.Src.ApiObjects.Req;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Comn;
using Newtonsoft.Json;
using NUnit.Framework;

namespace EVTELIN.Test
{
    /// <summary>
    /// A request as APICaller sends it (form fields) and a reply as it reads it (result code).
    /// </summary>
    [TestFixture]
    public class ApiRequestTest
    {
        [Test]
        public void FormFieldsLeaveOutNullsAndSendNumbersAsJson()
        {
            // LoginViewModel's agreement request, stamped as APICaller stamps it (appKeyID, deviceID).
            var req = new PolicyAgree_Req { fixedCode = "FX01", policies = new[] { 3, 7 }, appKeyID = "KEY", deviceID = "dummy" };

            var form = req.ToNameValueCollection();

            Assert.That(form.AllKeys, Is.EquivalentTo(new[] { "fixedCode", "policies", "appKeyID", "deviceID" }));
            Assert.That(form["fixedCode"], Is.EqualTo("FX01"));
            Assert.That(form["policies"], Is.EqualTo("[3,7]"));
            // An int is never null, so the smart-order toggle always sends its flag, 0 as "0".
            Assert.That(new ChangeSmartOrderStatus_Req { fixedCode = "FX01" }.ToNameValueCollection()["statusFlag"], Is.EqualTo("0"));
        }

        [Test]
        public void OnlyTheSuccessCodeIsSuccess()
        {
            string success = Api_ResultCode.ResourceManager.GetString("SUCCESS");
            Assert.That(success, Is.EqualTo("0000000"));
            Assert.That(APICaller.isSuccess(success), Is.True);
            Assert.That(APICaller.isSuccess(RCNAME.LOGIN_REQUIRED.GetCode()), Is.False);
            Assert.That(APICaller.isSuccess(null), Is.False);

            // A reply read as APICaller reads it.
            Assert.That(JsonConvert.DeserializeObject<Common_Res>("{\"resultCode\":\"0000000\",\"resultMsg\":\"\"}").isSuccess(), Is.True);
            Assert.That(JsonConvert.DeserializeObject<Common_Res>("{\"resultCode\":\"0102093\"}").isSuccess(), Is.False);
        }
    }
}
