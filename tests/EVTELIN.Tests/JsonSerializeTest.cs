using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using NUnit.Framework;
using EVTELIN.Src;
using EVTELIN.Src.Dto.Menu;


namespace EVTELIN.Test
{
    /// <summary>
    /// Deserializes a sample smart-order list response and checks that it binds to MenuOrder
    /// through camel-case property names and that the date format reads its dates.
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

            // The settings JSHandler's print handlers use. The camel-case resolver maps "orderSeq"
            // onto OrderSeq. DateFormatString only applies when a string is read as a date.
            var settings = new JsonSerializerSettings
            {
                DateFormatString = "yyyy/MM/dd HH:mm:ss",
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
            };
            MenuOrder orders = JsonConvert.DeserializeObject<MenuOrder>(temp, settings);

            // How the nested menus or the prices bind is not asserted.
            Assert.That(orders.OrderSeq, Is.EqualTo("evdanor order sequence"));
            // Read untyped, the order time is taken as a date: 19 October 2020, 2:02:30 pm.
            Assert.That(((JValue)JsonConvert.DeserializeObject<JObject>(temp, settings)["orderTime"]).Value,
                Is.EqualTo(new DateTime(2020, 10, 19, 14, 2, 30)));
        }
    }
}
