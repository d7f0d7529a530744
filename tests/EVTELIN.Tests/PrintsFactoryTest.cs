using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EVTELIN.Globalization;
using EVTELIN.Src;
using EVTELIN.Src.Dto;
using EVTELIN.Src.Dto.Menu;
using EVTELIN.Src.Printing;
using EVTELIN.Src.Printing.Printer;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NUnit.Framework;

namespace EVTELIN.Test
{
    /// <summary>
    /// The receipts PrintsFactory builds, read back from their printer bytes: 42 columns of CP949.
    /// </summary>
    [TestFixture]
    public class PrintsFactoryTest
    {
        private static readonly Encoding Cp949 = Encoding.GetEncoding(949);
        private static readonly PrinterSetting Setting = new PrinterSetting { PrinterCommand = "EPSON" };
        private PosInfo savedPosInfo;

        [SetUp]
        public void SetStore()
        {
            savedPosInfo = Util.PosInfo;
            Util.PosInfo = new PosInfo
            {
                affName = "테스트 카페",
                Bizno = "1234567890",
                affOwName = "홍길동",
                affAddr = "서울특별시 강남구 테헤란로 123 에이빌딩 4층 401호 (역삼동)",
                affTelNo = "0212345678",
                AffNo = "0012345",
                ComName = "결제서비스",
                ComBizNo = "2208123456",
                ComOwName = "김대표",
                ComTelNo = "0298765432",
                ComAddr = "서울특별시 중구 세종대로 1",
            };
        }

        [TearDown]
        public void RestoreStore()
        {
            Util.PosInfo = savedPosInfo;
        }

        /// <summary>
        /// The printed lines: the ESC/POS commands PrintCommand sends are taken out, and the bytes
        /// between line feeds are one line each. Any other control byte fails the test.
        /// </summary>
        private static List<byte[]> Lines(byte[] data)
        {
            var lines = new List<byte[]>();
            var line = new List<byte>();
            for (int i = 0; i < data.Length; i++)
            {
                byte b = data[i];
                if (b == 0x0A) { lines.Add(line.ToArray()); line.Clear(); }
                else if (b == 0x1B) i += data[i + 1] == 0x40 ? 1 : data[i + 1] == 0x70 ? 4 : 2;   // ESC @, ESC p m t1 t2, ESC E/a/d n
                else if (b == 0x1D) i += data[i + 1] == 0x56 ? 3 : 2;                               // GS V m n, GS ! n
                else if (b < 0x20) Assert.Fail("control byte 0x{0:X2} at {1}", b, i);
                else line.Add(b);
            }
            Assert.That(line, Is.Empty, "text after the last line feed");
            return lines;
        }

        /// <summary>
        /// Each line at most 42 columns (CP949 bytes), decoded.
        /// </summary>
        private static List<string> Text(Prints prints)
        {
            List<byte[]> lines = Lines(prints.data);
            Assert.That(lines.Select(l => l.Length), Has.All.LessThanOrEqualTo(42), string.Join("\n", lines.Select(l => Cp949.GetString(l))));
            return lines.Select(l => Cp949.GetString(l)).ToList();
        }

        /// <summary>
        /// The one line that starts with the label, which must fill the 42 columns.
        /// </summary>
        private static string Row(List<string> text, string label)
        {
            string row = text.Single(l => l.StartsWith(label));
            Assert.That(Cp949.GetByteCount(row), Is.EqualTo(42), row);
            return row;
        }

        /// <summary>
        /// A menu order as JSHandler reads it from the order page.
        /// </summary>
        private static MenuOrder Order(string json)
        {
            return JsonConvert.DeserializeObject<MenuOrder>(json, new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            });
        }

        [Test]
        public void CardReceipt()
        {
            // The item as PrintManager builds it from the payment module's message.
            var item = new PrintItem
            {
                amount = 15000,
                tax = 15000 / 11,
                totalTax = 15000 - 15000 / 11,
                installment = Message.CAPTION_PAYINFULL,
                otc = "30012345",
                payDate = Util.getDateStringForPrint("20240305140700"),
                cardsaName = "신한카드",
                cardsaNo = "01",
            };

            Prints prints = PrintsFactory.Receipt(item, Setting);
            List<string> text = Text(prints);

            Assert.That(prints.format, Is.EqualTo(PrintFormat.RECEIPT));
            // Hangul goes out in CP949 (Text decodes it so), and the job ends with the partial cut.
            Assert.That(text, Has.Member("사업자번호 : 123-45-67890"));
            Assert.That(prints.data.Skip(prints.data.Length - 4), Is.EqualTo(new byte[] { 0x1D, 0x56, 0x42, 0 }));

            Assert.That(Row(text, "소       계"), Does.EndWith(" 15,000"));
            // VAT is one eleventh, truncated; the supply amount is the rest: 13,637 + 1,363 = 15,000.
            Assert.That(Row(text, "공급가액"), Does.EndWith(" 13,637"));
            Assert.That(Row(text, "부가세"), Does.EndWith(" 1,363"));
            Assert.That(Row(text, "신한카드"), Does.EndWith(" 15,000"));
            Assert.That(Row(text, "승 인 번 호:"), Does.EndWith(" 30012345 / 일시불"));
            Assert.That(Row(text, "승 인 일 시 :"), Does.EndWith(" 2024-03-05 14:07:00"));
            Assert.That(Row(text, "총 결제내역"), Does.EndWith(" 15,000"));
            // The long store address wraps under its title.
            Assert.That(text.Count(l => l.StartsWith("주소       : ") || l.StartsWith("             ")), Is.GreaterThan(1));
        }

        [Test]
        public void GiftCertificateReceiptHasNoInstallmentAndOneApprovalTime()
        {
            var item = new PrintItem
            {
                amount = 5000,
                installment = Message.CAPTION_PAYINFULL,
                otc = "222",
                payDate = Util.getDateStringForPrint("20240305140900"),
                cardsaName = "온누리 상품권",
            };

            List<string> text = Text(PrintsFactory.Receipt(item, Setting));

            Assert.That(Row(text, "온누리 상품권"), Does.EndWith(" 5,000"));
            Assert.That(Row(text, "승 인 번 호:"), Does.EndWith(" 222"));
            Assert.That(Row(text, "승 인 일 시 :"), Does.EndWith(" 2024-03-05 14:09:00"));
            Assert.That(text, Has.None.StartsWith("가맹점 번호"));
        }

        [Test]
        public void CancelReceiptNegatesEveryAmount()
        {
            // A split payment cancelled from the order page: card 10,000 and gift certificate 5,000.
            MenuOrder order = Order("{\"orderSeq\":\"S1\",\"orderNum\":\"A-17\",\"orderTime\":\"20240305140700\",\"orderType\":0,\"totalPrice\":15000," +
                "\"menus\":[{\"name\":\"아메리카노\",\"price\":4500,\"count\":2},{\"name\":\"라떼\",\"price\":6000,\"count\":1}]," +
                "\"paymentInfoList\":[{\"pfinName\":\"신한카드\",\"pamount\":10000.0,\"papprovalNo\":\"111\",\"pinstallment\":\"0\",\"papprovalDate\":\"20240305140900\"}," +
                "{\"pfinName\":\"온누리 상품권\",\"pamount\":5000.0,\"papprovalNo\":\"222\",\"papprovalDate\":\"20240305140900\"}]}");

            Prints prints = PrintsFactory.CancelReceipt(order, Setting);
            List<string> text = Text(prints);

            Assert.That(prints.format, Is.EqualTo(PrintFormat.RECEIPT));
            Assert.That(text, Has.Member("주문메뉴   : 아메리카노 외 2건"));
            Assert.That(Row(text, "소       계"), Does.EndWith(" -15,000"));
            // -15,000 / 11 truncates toward zero: -13,637 + -1,363 = -15,000.
            Assert.That(Row(text, "공급가액"), Does.EndWith(" -13,637"));
            Assert.That(Row(text, "부가세"), Does.EndWith(" -1,363"));
            Assert.That(Row(text, "신한카드"), Does.EndWith(" -10,000"));
            Assert.That(Row(text, "온누리 상품권"), Does.EndWith(" -5,000"));
            Assert.That(Row(text, "총 결제내역"), Does.EndWith(" -15,000"));
        }

        [Test]
        public void KitchenTicketWithoutMenusPrintsWhole()
        {
            MenuOrder order = Order("{\"orderSeq\":\"S3\",\"orderTime\":\"20240305140700\",\"orderType\":0,\"tableNo\":\"5\",\"pickNo\":\"12\",\"toOwner\":\"덜 맵게\"}");

            List<string> text = Text(PrintsFactory.TellezaOrderSheet(order, Setting));

            Assert.That(Row(text, "주문내역"), Does.EndWith(" 총 0개"));
            Assert.That(text.Last(), Is.EqualTo("사장님 요청사항    덜 맵게"));
        }

        [Test]
        public void DeliveryOrderReceipt()
        {
            MenuOrder order = Order("{\"orderSeq\":\"S2\",\"orderNum\":\"D-3\",\"orderTime\":\"20240305180000\",\"orderType\":2,\"totalPrice\":16500,\"storeExtraFee\":500," +
                "\"address\":\"서울특별시 강남구 테헤란로 123 에이빌딩 4층 401호 (역삼동)\"," +
                "\"rider\":{\"phone\":\"050712345678\",\"toRider\":\"문 앞에 놓아 주세요\",\"riderFee\":3000,\"spoonFlag\":1}," +
                "\"menus\":[{\"name\":\"아메리카노\",\"price\":4500,\"count\":2,\"options\":[{\"name\":\"샷 추가\",\"price\":500}]},{\"name\":\"라떼\",\"price\":2500,\"count\":1}]}");

            Prints prints = PrintsFactory.OrderReceipt(order, Setting);
            List<string> text = Text(prints);

            Assert.That(prints.format, Is.EqualTo(PrintFormat.ORDERECEIPT));
            // Name 28, count 6, amount 8: the price times the count, and an option charged per main.
            Assert.That(Row(text, "아메리카노"), Is.EqualTo("아메리카노" + new string(' ', 18) + "     2   9,000"));
            Assert.That(Row(text, "┗샷 추가"), Does.EndWith("     2   1,000"));
            Assert.That(Row(text, "라떼"), Does.EndWith("     1   2,500"));
            // The rider's fee and the store's extra fee, and the address wrapped in bold under its title.
            Assert.That(Row(text, "배달비"), Does.EndWith(" 3,500"));
            Assert.That(text, Has.Member("발신(안심)번호 : 050712345678"));
            Assert.That(text.Count(l => l.StartsWith("배달주소   : ") || l.StartsWith("             ")), Is.GreaterThan(1));
            Assert.That(Row(text, "일회용 수저, 포크"), Does.EndWith("필요해요"));
            Assert.That(Row(text, "소계"), Does.EndWith(" 16,500"));
        }
    }
}
