using System;
using System.Text;
using EVTELIN.Src;
using EVTELIN.Src.Comn;
using EVTELIN.Src.Dto;
using EVTELIN.Resources;
using NUnit.Framework;

namespace EVTELIN.Test
{
    /// <summary>
    /// The order browsers' addresses and tokens for each channel, from Api_Resources and the
    /// store's PosInfo.
    /// </summary>
    [TestFixture]
    public class MenuOrderUtilTest
    {
        private PosInfo saved;

        [SetUp]
        public void SetUp()
        {
            saved = Util.PosInfo;
            Util.PosInfo = new PosInfo { affSeq = 1234, FixedCode = "FC01" };
        }

        [TearDown]
        public void TearDown()
        {
            Util.PosInfo = saved;
        }

        // The token as the page reads it: URL-safe base64 without padding, of UTF-8 JSON.
        private static string TokenOf(string url, out Uri uri)
        {
            uri = new Uri(url);
            Assert.That(uri.Query, Does.StartWith("?token="));
            string token = uri.Query.Substring("?token=".Length);
            Assert.That(token, Does.Not.Contain("=").And.Not.Contain("+").And.Not.Contain("/"));
            string b64 = token.Replace('-', '+').Replace('_', '/');
            b64 = b64.PadRight(b64.Length + (4 - b64.Length % 4) % 4, '=');
            return Encoding.UTF8.GetString(Convert.FromBase64String(b64));
        }

        // The scheme, host and path as Api_Resources names them for a channel's host and a page.
        private static void AssertAddress(Uri uri, string host, string page)
        {
            Assert.That(uri.GetLeftPart(UriPartial.Authority), Is.EqualTo(new Uri(Api_Resources.ResourceManager.GetString(host)).GetLeftPart(UriPartial.Authority)));
            Assert.That(uri.AbsolutePath, Is.EqualTo("/" + Api_Resources.ResourceManager.GetString(page)));
        }

        [Test]
        public void SheetAndCancelAddressesForEachChannel()
        {
            const string json = "{\"orderSeq\":\"S100\",\"storeCode\":1234,\"fixedCode\":\"FC01\",\"type\":0}";
            Uri uri;

            Assert.That(TokenOf(MenuOrderUtil.GetMenuOrderSheetUrl("S100"), out uri), Is.EqualTo(json));
            AssertAddress(uri, "Menu_Target_Run", "MENU_ORDER_SHEET");
            Assert.That(TokenOf(MenuOrderUtil.GetMenuOrderCanceltUrl("S100"), out uri), Is.EqualTo(json));
            AssertAddress(uri, "Menu_Target_Run", "MENU_ORDER_CANCEL");

            // The Onnuri channel: the same pages on its own host.
            Assert.That(TokenOf(MenuOrderUtil.GetOnMenuOrderSheetUrl("S100"), out uri), Is.EqualTo(json));
            AssertAddress(uri, "On_Menu_Target_Run", "MENU_ORDER_SHEET");
            Assert.That(TokenOf(MenuOrderUtil.GetOnMenuOrderCanceltUrl("S100"), out uri), Is.EqualTo(json));
            AssertAddress(uri, "On_Menu_Target_Run", "MENU_ORDER_CANCEL");
        }

        [Test]
        public void OrderManagementAndMenuAdminTokensCarryNoOrder()
        {
            Uri uri;
            Assert.That(TokenOf(MenuOrderUtil.GetMenuOrderUiUrl(), out uri),
                Is.EqualTo("{\"storeCode\":1234,\"fixedCode\":\"FC01\",\"type\":0}"));
            AssertAddress(uri, "Menu_Target_Run", "MENU_POS_UI");
            TokenOf(MenuOrderUtil.GetOnMenuOrderUiUrl(), out uri);
            AssertAddress(uri, "On_Menu_Target_Run", "MENU_POS_UI");

            // Menu administration in the system browser (posmain) takes the web token.
            Assert.That(TokenOf("https://x/?token=" + MenuOrderUtil.createMenuOrderWebToken(), out uri),
                Is.EqualTo("{\"storeCode\":1234,\"userCode\":\"FC01\",\"type\":3}"));
        }
    }
}
