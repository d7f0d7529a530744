using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NUnit.Framework;
using EVTELIN.Src;
using EVTELIN.Src.Dto.Menu;


namespace EVTELIN.Test
{
    /// <summary>
    /// Deserializes a sample smart-order list response and checks that it binds to MenuOrder
    /// through camel-case property names.
    /// </summary>
    [TestFixture]
    public class JsonSerializeTest
    {
        [Test]
        public void json_TEST()
        {
            // The sample holds two orders, each with two menus, and each menu has two options. The
            // key "deatails" is spelled as it appears in the payload.
            string temp = "{\"cmd\": \"op.menu.order.list.res.json\",\"resultCode\": 0,\"resultMsg\": \"\",\"orderSeq\": \"evdanor order sequence\",\"orderTime\": \"2020/10/19 14:02:30\",\"tableNo\": 12,\"orderPrice\": 10000,\"usePoint\" : 1000, \"riderFee\" : 1000, \"totalPrice\": 12000,\"desc\": \"blablabla\",\"orders\": [{\"placeCode\": \"매장 코드\",\"placeName\": \"매장 네임\",\"pickNo\": 123,\"menus\": [{\"amount\": 5000,\"name\": \"menu name\",\"price\": 1000,\"count\": 2,\"desc\": \"blablabla\",\"options\": [{\"name\": \"menu option name\",\"price\": 500,\"deatails\": {\"name\": \"menu detail option name\",\"price\": 500}},{\"name\": \"menu option name\",\"price\": 500,\"deatails\": {\"name\": \"menu detail option name\",\"price\": 500}}]}, {\"amount\": 5000,\"name\": \"menu name\",\"price\": 1000,\"count\": 2,\"desc\": \"blablabla\",\"options\": [{\"name\": \"menu option name\",\"price\": 500,\"deatails\": {\"name\": \"menu detail option name\",\"price\": 500}},{\"name\": \"menu option name\",\"price\": 500,\"deatails\": {\"name\": \"menu detail option name\",\"price\": 500}}]}]}, {\"placeCode\": \"매장 코드\",\"placeName\": \"매장 네임\",\"pickNo\": 123,\"menus\": [{\"amount\": 5000,\"name\": \"menu name\",\"price\": 1000,\"count\": 2,\"desc\": \"blablabla\",\"options\": [{\"name\": \"menu option name\",\"price\": 500,\"deatails\": {\"name\": \"menu detail option name\",\"price\": 500}},{\"name\": \"menu option name\",\"price\": 500,\"deatails\": {\"name\": \"menu detail option name\",\"price\": 500}}]}, {\"amount\": 5000,\"name\": \"menu name\",\"price\": 1000,\"count\": 2,\"desc\": \"blablabla\",\"options\": [{\"name\": \"menu option name\",\"price\": 500,\"deatails\": {\"name\": \"menu detail option name\",\"price\": 500}},{\"name\": \"menu option name\",\"price\": 500,\"deatails\": {\"name\": \"menu detail option name\",\"price\": 500}}]}]}]}";

            // The camel-case resolver maps "orderSeq" onto OrderSeq. DateFormatString only applies
            // when a string is read as a date.
            MenuOrder orders = JsonConvert.DeserializeObject<MenuOrder>(temp, new JsonSerializerSettings
            {
                DateFormatString = "`yyyy/mm/dd hh:mm:ss",
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
            });

            // Only the order sequence is asserted, so a change in how the nested menus or the
            // prices bind would not fail this test.
            Assert.That(orders.OrderSeq, Is.EqualTo("evdanor order sequence"));
        }
    }
}
