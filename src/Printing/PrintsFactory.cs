/*
 * Builds the printable payloads for the POS's payment receipts, order receipts, kitchen tickets
 * and printer tests. Every public method except TestDrawerKick creates a PrintCommand from the
 * setting's PrinterCommand, then appends font and alignment switches and text lines in the order
 * they should come out. It then wraps the result of ToArray in a Prints object tagged with a
 * PrintFormat. Store header data come from the shared Util.PosInfo, and order and payment details
 * come from the passed MenuOrder or PrintItem. Layouts assume a 42-column line, the width of the
 * dash separators. The code returns to FontNormal before each separator, so a font setting is
 * treated as lasting until the next font call.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

using EVTELIN.Globalization;
using EVTELIN.Src.Printing.Printer;

namespace EVTELIN.Src.Printing
{
    /// <summary>
    /// Holds no state of its own. Methods read their arguments, the shared Util.PosInfo store data
    /// and the Message captions, and two of them also stamp DateTime.Now. The cancel variants
    /// mirror their sale counterparts line for line but multiply counts or amounts by -1.
    /// </summary>
    public static class PrintsFactory
    {

        /// <summary>
        /// 결제 영수증
        /// </summary>
        public static Prints Receipt(PrintItem i, PrinterSetting setting)
        {

            // The buffer takes the printer command type from the setting, so the layout calls
            // below are encoded for that printer. Everything appended lands in this one buffer,
            // which is read out once by ToArray at the end.
            PrintCommand printCommad = new PrintCommand(setting.PrinterCommand);
            // Store name in high bold, left aligned, followed by an empty PrintLine as a spacer
            // before the normal-font details.
            printCommad.FontHighBold();
            printCommad.AlignLeft();
            printCommad.PrintLine(string.Format(Util.PosInfo.affName));
            printCommad.PrintLine(null);
            printCommad.FontNormal();
            // The anchored pattern only rewrites a value of exactly ten characters, splitting it
            // 3-2-5: "1234567890" becomes "123-45-67890". A value of any other length is printed
            // unchanged.
            printCommad.PrintLine("사업자번호 : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.Bizno, "^(.{3})(.{2})(.{5})$", "$1-$2-$3"));
            printCommad.PrintLine("대표자명   : " + Util.PosInfo.affOwName);

            // The label and address are passed separately to the indented wrapping call, unlike
            // the provider address at the end of this method, which is concatenated first.
            printCommad.PrintWrappedLineWithIndent("주소       : ", Util.PosInfo.affAddr);

            // Same ten-character rule, split 2-4-4: "0212345678" becomes "02-1234-5678". An
            // eleven-digit number does not match the anchored pattern and prints as stored.
            printCommad.PrintLine("전화번호   : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.affTelNo, "^(.{2})(.{4})(.{4})$", "$1-$2-$3"));
            // amount is treated as VAT-inclusive. Integer division by 11 takes the tax share and
            // drops the remainder, which stays in the supply price. 15000 gives tax 1363 and
            // supply 13637; 11000 gives exactly 1000 and 10000.
            int TotalPrice = i.amount;
            int TaxPrice = i.amount / 11;  //부가세 
            int SupplyPrice = i.amount - TaxPrice;  //공급가액


            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            // "#,###" inserts thousands separators but prints nothing at all for zero, so a zero
            // amount leaves the value side of this line blank. 15000 prints as "15,000".
            printCommad.PrintLine(StringHandler.CenterPadPrintString("소       계", string.Format("{0:#,###}", TotalPrice)));
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            // "n0" prints zero as "0", unlike "#,###". StringHandler.writeLine gives the value a
            // 34-wide field after the label.
            printCommad.PrintLine("공급가액" + StringHandler.writeLine(string.Format("{0:n0}", SupplyPrice), 34));
            printCommad.PrintLine("부가세  " + StringHandler.writeLine(string.Format("{0:n0}", TaxPrice), 34));
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            // The grand total repeats the subtotal, since this receipt has no discount or fee
            // lines between them.
            printCommad.PrintLine(StringHandler.CenterPadPrintString(Message.CAPTION_SUMMARY, string.Format("{0:#,###}", TotalPrice)));
            printCommad.FontNormal();
            printCommad.PrintLine("---------------- 결제내역 ----------------");
            // Payment details are printed only when the issuer name has text. Otherwise the
            // section header is followed directly by the closing separator.
            if (!string.IsNullOrEmpty(i.cardsaName))
            {

                // Spaces are stripped before comparing, so "온누리 상품권" also matches. This tender
                // prints only its approval number and time, without the installment and affiliate
                // number used for cards.
                if (i.cardsaName.Replace(" ", "") == "온누리상품권")
                {
                    printCommad.FontHighBold();
                    // The ?? "" guard hands PrintLine an empty string whenever the padding helper
                    // returns null.
                    printCommad.PrintLine(StringHandler.CenterPadPrintString(i.cardsaName, string.Format("{0:#,###}", TotalPrice)) ?? "");
                    printCommad.PrintLine(null);
                    printCommad.FontNormal();
                    printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호:", i.otc) ?? "");
                    printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(i.payDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                }
                else
                {
                    printCommad.FontHighBold();
                    printCommad.PrintLine(StringHandler.CenterPadPrintString(i.cardsaName, string.Format("{0:#,###}", TotalPrice)) ?? "");
                    printCommad.PrintLine(null);
                    printCommad.FontNormal();
                    // Approval number and installment share one line, joined by " / ".
                    printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호:", (i.otc + " / "+ i.installment)) ?? "");
                    // The affiliate number comes from the store settings in Util.PosInfo, not from
                    // the payment item.
                    printCommad.PrintLine(StringHandler.CenterPadPrintString("가맹점 번호 : ", Util.PosInfo.AffNo) ?? "");
                    printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(i.payDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                }
            }
            // The closing total is printed after two font calls in a row, followed by the tax
            // notice and the payment service provider block.
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            printCommad.FontHigh();
            printCommad.PrintLine(StringHandler.CenterPadPrintString("총 결제내역", string.Format("{0:#,###}", TotalPrice)));
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.PrintLine(Message.MESSAGE_PAYMENTWITHTAX);
            printCommad.PrintLine(null);
            // Provider block: the same labels as the store header, but read from the Com* fields
            // of Util.PosInfo. The same ten-character regex rules apply to its business and phone
            // numbers.
            printCommad.PrintLine("------------ 결제서비스 업체 -------------");
            printCommad.PrintLine("상호명     : " + Util.PosInfo.ComName);
            printCommad.PrintLine("사업자번호 : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.ComBizNo, "^(.{3})(.{2})(.{5})$", "$1-$2-$3"));
            printCommad.PrintLine("대표자명   : " + Util.PosInfo.ComOwName);
            printCommad.PrintLine("전화번호   : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.ComTelNo, "^(.{2})(.{4})(.{4})$", "$1-$2-$3"));
            // Label and address are joined into one string before wrapping here, unlike the
            // indented store address above.
            printCommad.PrintWrappedLine("주소       : " + Util.PosInfo.ComAddr);
            // Tagged RECEIPT; data is the finished command buffer as returned by ToArray.
            return new Prints
            {
                format = PrintFormat.RECEIPT,
                data = printCommad.ToArray(),
            };
        }

        /// <summary>
        /// 결제 영수증
        /// </summary>
        public static Prints Receipt(Dto.Menu.MenuOrder info, PrinterSetting setting)
        {

            // Same buffer setup as the PrintItem overload. This overload adds an order header, an
            // order summary, and a payment section that can list several payments.
            PrintCommand printCommad = new PrintCommand(setting.PrinterCommand);
            string orderStr = string.Empty;
            // OrderType is an int compared against cast Const.OrderType values. PARKING maps to
            // "포장" and DELIVERY to "배달"; any other value, including unknown ones, falls back to
            // "매장".
            switch (info.OrderType)
            {
                case (int)Const.OrderType.PARKING:
                    orderStr = "포장";
                    break;
                case (int)Const.OrderType.DELIVERY:
                    orderStr = "배달";
                    break;
                default:
                    orderStr = "매장";
                    break;
            }

            string orderChannelTypeStr = string.Empty;

            // Channel code "002" selects the second caption. "001", null and any other code fall
            // through to the default, which prints the same caption as "001".
            switch (info.channelType)
            {
                case "001":
                    orderChannelTypeStr = "모든오더";
                    break;
                case "002":
                    orderChannelTypeStr = "온누리오더";
                    break;
                default:
                    orderChannelTypeStr = "모든오더";
                    break;
            }

            printCommad.FontHighBold();
            printCommad.AlignCenter();
            // First header line joins the channel caption, a slash and the order type text,
            // centred in high bold together with the store name below it.
            printCommad.PrintLine(string.Format(orderChannelTypeStr + "/" + orderStr));
            printCommad.PrintLine(string.Format(Util.PosInfo.affName));
            printCommad.PrintLine(null);
            printCommad.FontNormal();
            // Alignment returns to left before the store details, so only the two header lines are
            // centred.
            printCommad.AlignLeft();
            printCommad.PrintLine("사업자번호 : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.Bizno, "^(.{3})(.{2})(.{5})$", "$1-$2-$3"));
            printCommad.PrintLine("대표자명   : " + Util.PosInfo.affOwName);

            printCommad.PrintWrappedLineWithIndent("주소       : ", Util.PosInfo.affAddr);

            printCommad.PrintLine("전화번호   : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.affTelNo, "^(.{2})(.{4})(.{4})$", "$1-$2-$3"));
            // The order number, order time and menu summary block appears only when Menus is
            // non-null.
            if (info.Menus != null)
            {
                printCommad.PrintLine("------------------------------------------");
                printCommad.FontHighBold();
                printCommad.PrintLine("주문번호   : " + info.OrderNum);
                // Order time is reformatted through Util.ConvertToDateString with a 24-hour
                // pattern, the same pattern used for every approval time on this slip.
                printCommad.PrintLine("주문일시   : " + Util.ConvertToDateString(info.OrderTime, "yyyy-MM-dd HH:mm:ss"));
                printCommad.FontNormal();

                printCommad.PrintLine("------------------------------------------");
                printCommad.FontHighBold();
                string StrMenus = string.Empty;
                // Total quantity across all lines minus one. Two of one item plus one of another
                // sums to 3, so extraCnt is 2 and the line shows the first name followed by " 외
                // 2건". A single item with count 1 gives 0 and just the name. Menus[0] is read
                // directly, so a non-null list is expected to hold at least one entry.
                int extraCnt = info.Menus.Sum(x => x.Count) - 1;
                StrMenus = info.Menus[0].Name;

                if (extraCnt > 0)
                {
                    StrMenus = info.Menus[0].Name + " 외 " + extraCnt + "건";
                }
                printCommad.PrintLine("주문메뉴   : " + StrMenus);

                
            }
            // The tax split is the same divide-by-11 rule as the PrintItem receipt, applied to
            // ToTalPrice. 22000 gives tax 2000 and supply 20000.
            int TotalPrice = info.ToTalPrice;
            int TaxPrice = info.ToTalPrice / 11;  //부가세 
            int SupplyPrice = info.ToTalPrice - TaxPrice;  //공급가액
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            printCommad.PrintLine(StringHandler.CenterPadPrintString("소       계", string.Format("{0:#,###}", TotalPrice)));
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            printCommad.PrintLine("공급가액" + StringHandler.writeLine(string.Format("{0:n0}", SupplyPrice), 34));
            printCommad.PrintLine("부가세  " + StringHandler.writeLine(string.Format("{0:n0}", TaxPrice), 34));
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            printCommad.PrintLine(StringHandler.CenterPadPrintString(Message.CAPTION_SUMMARY, string.Format("{0:#,###}", TotalPrice)));
            printCommad.FontNormal();
            printCommad.PrintLine("---------------- 결제내역 ----------------");

            // count only decides whether a separator goes before a payment. Separators therefore
            // fall between entries and never before the first one.
            int count = 0;
           
            // Payment sources are tried in order: paymentInfoList, then orderPayments, then the
            // single approval fields on the order itself. Only the first non-null source is
            // printed, even when a later one is also filled.
            if(info.paymentInfoList != null)
            {
                foreach(var pinfo in info.paymentInfoList)
                {
                    if (count > 0)
                    {
                        printCommad.PrintLine("------------------------------------------");
                    }
                    // Each entry shows its own amount, converted from pamount through
                    // Util.ConvertToInt, rather than the order total. A mixed payment of 10000 by
                    // card and 5000 by gift certificate prints two blocks with those amounts.
                    if (pinfo.pfinName.Replace(" ", "") == "온누리상품권")
                    {
                        printCommad.FontHighBold();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString(pinfo.pfinName, string.Format("{0:#,###}", Util.ConvertToInt(pinfo.pamount))) ?? "");
                        printCommad.PrintLine(null);
                        printCommad.FontNormal();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호:", pinfo.papprovalNo) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(pinfo.papprovalDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                    }
                    else
                    {
                        printCommad.FontHighBold();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString(pinfo.pfinName, string.Format("{0:#,###}", Util.ConvertToInt(pinfo.pamount))) ?? "");
                        printCommad.PrintLine(null);
                        printCommad.FontNormal();
                        
                        // Card entries join the approval number and InstallmentText with "/" and
                        // no spaces, unlike the " / " used by the single-approval fallback below.
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호:", (pinfo.papprovalNo + "/" + pinfo.InstallmentText)) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("가맹점 번호 : ", Util.PosInfo.AffNo) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(pinfo.papprovalDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                    }
                    count++;
                }
            }
            else if(info.orderPayments != null)
            {
                foreach (var pinfo in info.orderPayments)
                {
                    if (count > 0)
                    {
                        printCommad.PrintLine("------------------------------------------");
                    }
                    // orderPayments entries carry amount directly to the formatter. Their card
                    // lines print approvalCode alone, with no installment text.
                    if (pinfo.approvalName.Replace(" ", "") == "온누리상품권")
                    {
                        printCommad.FontHighBold();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString(pinfo.approvalName, string.Format("{0:#,###}", pinfo.amount)) ?? "");
                        printCommad.PrintLine(null);
                        printCommad.FontNormal();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호:", pinfo.approvalCode) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(pinfo.approvalDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                    }
                    else
                    {
                        printCommad.FontHighBold();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString(pinfo.approvalName, string.Format("{0:#,###}", pinfo.amount)) ?? "");
                        printCommad.PrintLine(null);
                        printCommad.FontNormal();
                        
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호:", pinfo.approvalCode) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("가맹점 번호 : ", Util.PosInfo.AffNo) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(pinfo.approvalDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                    }
                    count++;
                }
            }
            else
            {
                // The fallback prints nothing when ApprovalName is null or empty, leaving the
                // payment section empty. It uses the order total as the amount.
                if (!string.IsNullOrEmpty(info.ApprovalName))
                {
                    if (info.ApprovalName.Replace(" ", "") == "온누리상품권")
                    {
                        printCommad.FontHighBold();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString(info.ApprovalName, string.Format("{0:#,###}", TotalPrice)) ?? "");
                        printCommad.PrintLine(null);
                        printCommad.FontNormal();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호:", info.ApprovalNo) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(info.ApprovalDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                    }
                    else
                    {
                        printCommad.FontHighBold();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString(info.ApprovalName, string.Format("{0:#,###}", TotalPrice)) ?? "");
                        printCommad.PrintLine(null);
                        printCommad.FontNormal();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호 : ", info.ApprovalNo + " / " + info.Installment) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("가맹점 번호 : ", Util.PosInfo.AffNo) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(info.ApprovalDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                    }
                }
            }
                       
            // The closing block matches the PrintItem receipt: the total, the tax notice and the
            // provider details.
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            printCommad.FontHigh();
            printCommad.PrintLine(StringHandler.CenterPadPrintString("총 결제내역", string.Format("{0:#,###}", TotalPrice)));
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.PrintLine(Message.MESSAGE_PAYMENTWITHTAX);
            printCommad.PrintLine(null);
            printCommad.PrintLine("------------ 결제서비스 업체 -------------");
            printCommad.PrintLine("상호명     : " + Util.PosInfo.ComName);
            printCommad.PrintLine("사업자번호 : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.ComBizNo, "^(.{3})(.{2})(.{5})$", "$1-$2-$3"));
            printCommad.PrintLine("대표자명   : " + Util.PosInfo.ComOwName);
            printCommad.PrintLine("전화번호   : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.ComTelNo, "^(.{2})(.{4})(.{4})$", "$1-$2-$3"));
            // Unlike the PrintItem overload, the provider address here goes through the indented
            // wrapping call.
            printCommad.PrintWrappedLineWithIndent("주소       : ", Util.PosInfo.ComAddr);
            return new Prints
            {
                format = PrintFormat.RECEIPT,
                data = printCommad.ToArray(),
            };
        }

        /// <summary>
        /// 취소 영수증
        /// </summary>
        public static Prints CancelReceipt(Dto.Menu.MenuOrder info, PrinterSetting setting)
        {

            // Layout matches the MenuOrder receipt line for line. The difference is that the money
            // values are negated, so the slip shows the refunded amounts as negative.
            PrintCommand printCommad = new PrintCommand(setting.PrinterCommand);
            string orderStr = string.Empty;
            switch (info.OrderType)
            {
                case (int)Const.OrderType.PARKING:
                    orderStr = "포장";
                    break;
                case (int)Const.OrderType.DELIVERY:
                    orderStr = "배달";
                    break;
                default:
                    orderStr = "매장";
                    break;
            }

            string orderChannelTypeStr = string.Empty;

            switch (info.channelType)
            {
                case "001":
                    orderChannelTypeStr = "모든오더";
                    break;
                case "002":
                    orderChannelTypeStr = "온누리오더";
                    break;
                default:
                    orderChannelTypeStr = "모든오더";
                    break;
            }

            printCommad.FontHighBold();
            printCommad.AlignCenter();
            printCommad.PrintLine(string.Format(orderChannelTypeStr + "/" + orderStr));
            printCommad.PrintLine(string.Format(Util.PosInfo.affName));
            printCommad.PrintLine(null);
            printCommad.FontNormal();
            printCommad.AlignLeft();
            printCommad.PrintLine("사업자번호 : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.Bizno, "^(.{3})(.{2})(.{5})$", "$1-$2-$3"));
            printCommad.PrintLine("대표자명   : " + Util.PosInfo.affOwName);
            printCommad.PrintWrappedLineWithIndent("주소       : ", Util.PosInfo.affAddr);
            printCommad.PrintLine("전화번호   : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.affTelNo, "^(.{2})(.{4})(.{4})$", "$1-$2-$3"));
            if (info.Menus != null)
            {
                printCommad.PrintLine("------------------------------------------");
                printCommad.FontHighBold();
                printCommad.PrintLine("주문번호   : " + info.OrderNum);
                printCommad.PrintLine("주문일시   : " + Util.ConvertToDateString(info.OrderTime, "yyyy-MM-dd HH:mm:ss"));
                printCommad.FontNormal();
                printCommad.PrintLine("------------------------------------------");
                printCommad.FontHighBold();
                string StrMenus = string.Empty;
                // Quantities in the menu summary are not negated on this slip; only money values
                // change sign.
                int extraCnt = info.Menus.Sum(x => x.Count) - 1;
                StrMenus = info.Menus[0].Name;

                if (extraCnt > 0)
                {
                    StrMenus = info.Menus[0].Name + " 외 " + extraCnt + "건";
                }
                printCommad.PrintLine("주문메뉴   : " + StrMenus);
            }
            // ToTalPrice is flipped here: 15000 becomes -15000. The tax -15000 / 11 truncates
            // toward zero to -1363, and the supply -15000 - (-1363) is -13637, mirroring the sale
            // split with signs reversed. "#,###" keeps the sign and prints "-15,000".
            int TotalPrice = info.ToTalPrice * -1;
            int TaxPrice = (info.ToTalPrice * -1) / 11;  //부가세 
            int SupplyPrice = (info.ToTalPrice * -1) - TaxPrice;  //공급가액
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            printCommad.PrintLine(StringHandler.CenterPadPrintString("소       계", string.Format("{0:#,###}", TotalPrice)));
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            printCommad.PrintLine("공급가액" + StringHandler.writeLine(string.Format("{0:n0}", SupplyPrice), 34));
            printCommad.PrintLine("부가세  " + StringHandler.writeLine(string.Format("{0:n0}", TaxPrice), 34));
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            printCommad.PrintLine(StringHandler.CenterPadPrintString(Message.CAPTION_SUMMARY, string.Format("{0:#,###}", TotalPrice)));
            printCommad.FontNormal();
            printCommad.PrintLine("---------------- 결제내역 ----------------");
            int count = 0;
            // Same source order as the sale receipt: paymentInfoList, then orderPayments, then the
            // order's own approval fields.
            if (info.paymentInfoList != null)
            {
                foreach (var pinfo in info.paymentInfoList)
                {
                    if (count > 0)
                    {
                        printCommad.PrintLine("------------------------------------------");
                    }
                    if (pinfo.pfinName.Replace(" ", "") == "온누리상품권")
                    {
                        printCommad.FontHighBold();
                        // List amounts are converted and then negated one entry at a time, the
                        // same way as the order total above.
                        printCommad.PrintLine(StringHandler.CenterPadPrintString(pinfo.pfinName, string.Format("{0:#,###}", Util.ConvertToInt(pinfo.pamount) * -1)) ?? "");
                        printCommad.PrintLine(null);
                        printCommad.FontNormal();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호:", pinfo.papprovalNo) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(pinfo.papprovalDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                    }
                    else
                    {
                        printCommad.FontHighBold();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString(pinfo.pfinName, string.Format("{0:#,###}", Util.ConvertToInt(pinfo.pamount) * -1)) ?? "");
                        printCommad.PrintLine(null);
                        printCommad.FontNormal();
                        
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호:", (pinfo.papprovalNo + "/" + pinfo.InstallmentText)) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("가맹점 번호 : ", Util.PosInfo.AffNo) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(pinfo.papprovalDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                    }
                    count++;
                }
            }
            else if (info.orderPayments != null)
            {
                foreach (var pinfo in info.orderPayments)
                {
                    if (count > 0)
                    {
                        printCommad.PrintLine("------------------------------------------");
                    }
                    if (pinfo.approvalName.Replace(" ", "") == "온누리상품권")
                    {
                        printCommad.FontHighBold();
                        // orderPayments amounts are negated inline before formatting.
                        printCommad.PrintLine(StringHandler.CenterPadPrintString(pinfo.approvalName, string.Format("{0:#,###}", pinfo.amount * -1)) ?? "");
                        printCommad.PrintLine(null);
                        printCommad.FontNormal();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호:", pinfo.approvalCode) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(pinfo.approvalDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                    }
                    else
                    {
                        printCommad.FontHighBold();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString(pinfo.approvalName, string.Format("{0:#,###}", pinfo.amount * -1)) ?? "");
                        printCommad.PrintLine(null);
                        printCommad.FontNormal();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호:", pinfo.approvalCode) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("가맹점 번호 : ", Util.PosInfo.AffNo) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(pinfo.approvalDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                    }
                    count++;
                }
            }
            else
            {
                // The fallback reuses TotalPrice, which is already negative, so this branch needs
                // no further sign flip.
                if (!string.IsNullOrEmpty(info.ApprovalName))
                {
                    if (info.ApprovalName.Replace(" ", "") == "온누리상품권")
                    {
                        printCommad.FontHighBold();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString(info.ApprovalName, string.Format("{0:#,###}", TotalPrice)) ?? "");
                        printCommad.PrintLine(null);
                        printCommad.FontNormal();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호:", info.ApprovalNo) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(info.ApprovalDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                    }
                    else
                    {
                        printCommad.FontHighBold();
                        printCommad.PrintLine(StringHandler.CenterPadPrintString(info.ApprovalName, string.Format("{0:#,###}", TotalPrice)) ?? "");
                        printCommad.PrintLine(null);
                        printCommad.FontNormal();
                        
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호 : ", info.ApprovalNo + " / " + info.Installment) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("가맹점 번호 : ", Util.PosInfo.AffNo) ?? "");
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(info.ApprovalDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                    }
                }
            }
            
            // The closing block prints the negated total, then the unchanged tax notice and
            // provider details.
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            printCommad.FontHigh();
            printCommad.PrintLine(StringHandler.CenterPadPrintString("총 결제내역", string.Format("{0:#,###}", TotalPrice)));
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.PrintLine(Message.MESSAGE_PAYMENTWITHTAX);
            printCommad.PrintLine(null);
            printCommad.PrintLine("------------ 결제서비스 업체 -------------");
            printCommad.PrintLine("상호명     : " + Util.PosInfo.ComName);
            printCommad.PrintLine("사업자번호 : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.ComBizNo, "^(.{3})(.{2})(.{5})$", "$1-$2-$3"));
            printCommad.PrintLine("대표자명   : " + Util.PosInfo.ComOwName);
            printCommad.PrintLine("전화번호   : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.ComTelNo, "^(.{2})(.{4})(.{4})$", "$1-$2-$3"));
            printCommad.PrintWrappedLineWithIndent("주소       : ", Util.PosInfo.ComAddr);
            return new Prints
            {
                format = PrintFormat.RECEIPT,
                data = printCommad.ToArray(),
            };
        }

        /// <summary>
        /// 주문서 Ver2
        /// </summary>
        public static Prints OrderSheet(Dto.Menu.MenuOrder info, PrinterSetting setting)
        {
            // The kitchen ticket is built inside a try. If any step throws, the error is reported
            // and whatever was appended up to that point is still returned as the ticket.
            PrintCommand printCommad = new PrintCommand(setting.PrinterCommand);
            try
            {
                printCommad.AlignCenter();
                printCommad.FontHighBold();
                // Title is the order type text followed by the kitchen-ticket caption, centred in
                // high bold.
                printCommad.PrintLine("" + info.OrderTypeStr + " 주방 주문서");
                printCommad.PrintLine(null);
                printCommad.AlignLeft();
                printCommad.FontHighBold();
                // Pick number and table are shown for non-delivery orders only.
                if (!info.IsDelivery)
                {
                    string TableNm = "테이블" + info.TableNo != null && info.TableNo != "-1" ? info.TableNo : "";

                    // An order typed PARKING never shows a table number, whatever TableNo holds.
                    if(info.OrderType == (int)Const.OrderType.PARKING)
                    {
                        TableNm = "";
                    }

                    printCommad.PrintLine(StringHandler.CenterPadPrintString("알림번호   : " + info.pickNo, "테이블번호 "+ TableNm) ?? "");
                }
                // Order time is printed for every order type, including delivery.
                printCommad.PrintLine("주문일시   : " + Util.ConvertToDateString(info.OrderTime, "yyyy-MM-dd HH:mm:ss"));
                printCommad.FontNormal();
                printCommad.PrintLine(null);

                // The owner request block, with its own header and bold text, is printed only when
                // ToOwner has text.
                if (!string.IsNullOrEmpty(info.ToOwner))
                {
                    printCommad.PrintLine("------------ 사장님 요청사항 ------------");
                    printCommad.FontHighBold();
                    printCommad.PrintLine(info.ToOwner);
                    printCommad.FontNormal();
                    printCommad.PrintLine(null);
                }

                // The header shows the summed quantity of all menu lines, or 0 when Menus is null.
                // Option counts are not included, so items of count 2 and 1 print "총 3개".
                printCommad.PrintLine(StringHandler.CenterPadPrintString("주문내역", "총 " + (info.Menus?.Sum(x => x.Count) ?? 0).ToString() + "개"));
                printCommad.PrintLine("------------------------------------------");
                printCommad.FontHighBold();
                if (info.Menus != null)
                {
                    foreach (var m in info.Menus)
                    {
                        // A name padded to 37 and a count padded to 5 make up the 42 columns of
                        // the separator line.
                        printCommad.PrintLine(StringHandler.RightPadPrintString(m.Name, 37) + StringHandler.LeftPadPrintString(m.Count.ToString(), 5));

                        if (m.Options != null)
                        {
                            foreach (var opt in m.Options)
                            {
                                // The "┗" prefix is padded together with the option name to 36,
                                // one less than a menu line. The count keeps its 5-column field.
                                printCommad.PrintLine(StringHandler.RightPadPrintString("┗" + opt.Name, 36) + StringHandler.LeftPadPrintString(opt.Count.ToString(), 5));
                            }
                            if (!string.IsNullOrEmpty(m.Description))
                            {
                                printCommad.PrintLine("┗요청 : " + m.Description);
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // Exceptions are passed to App.fnExceptionSendSentry and not rethrown, so the
                // caller always receives a Prints, possibly holding a shortened ticket.
                App.fnExceptionSendSentry(e);
            }

            // Tagged ORDERSHEET, the same format as the cancel kitchen ticket.
            return new Prints
            {
                format = PrintFormat.ORDERSHEET,
                data = printCommad.ToArray(),
            };
        }

        /// <summary>
        /// Cancel kitchen ticket. It has the same structure as OrderSheet, adds "(취소)" to the
        /// title, and negates every printed menu and option count.
        /// </summary>
        public static Prints CancelOrderSheet(Dto.Menu.MenuOrder info, PrinterSetting setting)
        {
            PrintCommand printCommad = new PrintCommand(setting.PrinterCommand);
            try
            {
                printCommad.AlignCenter();
                printCommad.FontHighBold();
                printCommad.PrintLine("" + info.OrderTypeStr + "(취소) 주방 주문서");
                printCommad.PrintLine(null);
                printCommad.AlignLeft();
                printCommad.FontHighBold();
                if (!info.IsDelivery)
                {
                    string TableNm = "테이블" + info.TableNo != null && info.TableNo != "-1" ? info.TableNo : "";

                    if (info.OrderType == (int)Const.OrderType.PARKING)
                    {
                        TableNm = "";
                    }

                    printCommad.PrintLine(StringHandler.CenterPadPrintString("알림번호   : " + info.pickNo, "테이블번호 "+ TableNm) ?? "");
                }
                // As in OrderSheet, the order time prints for every order type.
                printCommad.PrintLine("주문일시   : " + Util.ConvertToDateString(info.OrderTime, "yyyy-MM-dd HH:mm:ss"));
                printCommad.FontNormal();
                printCommad.PrintLine(null);

                if (!string.IsNullOrEmpty(info.ToOwner))
                {
                    printCommad.PrintLine("------------ 사장님 요청사항 ------------");
                    printCommad.FontHighBold();
                    printCommad.PrintLine(info.ToOwner);
                    printCommad.FontNormal();
                    printCommad.PrintLine(null);
                }

                // The header total sums the raw counts without negation, so it stays positive
                // while the item rows below show negative counts.
                printCommad.PrintLine(StringHandler.CenterPadPrintString("주문내역", "총 " + (info.Menus?.Sum(x => x.Count) ?? 0).ToString() + "개"));
                printCommad.PrintLine("------------------------------------------");
                printCommad.FontHighBold();
                if (info.Menus != null)
                {
                    foreach (var m in info.Menus)
                    {
                        // A count of 2 prints as "-2", right aligned in the same 5-column field as
                        // on the sale ticket.
                        printCommad.PrintLine(StringHandler.RightPadPrintString(m.Name, 37) + StringHandler.LeftPadPrintString((m.Count * -1).ToString(), 5));
                        if (m.Options != null)
                        {
                            foreach (var opt in m.Options)
                            {
                                // Option counts are negated the same way, so an option ordered
                                // once prints "-1".
                                printCommad.PrintLine(StringHandler.RightPadPrintString("┗" + opt.Name, 36) + StringHandler.LeftPadPrintString((opt.Count * -1).ToString(), 5));
                            }

                            if (!string.IsNullOrEmpty(m.Description))
                            {
                                printCommad.PrintLine("┗요청 : " + m.Description);
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Same handling as OrderSheet: the error is reported, the exception is swallowed,
                // and the partial buffer is returned.
                App.fnExceptionSendSentry(e);
            }

            return new Prints
            {
                format = PrintFormat.ORDERSHEET,
                data = printCommad.ToArray(),
            };
        }

        /// <summary>
        /// 주문영수증 Ver2
        /// </summary>
        public static Prints OrderReceipt(Dto.Menu.MenuOrder info,PrinterSetting setting)
        {
            // Customer order receipt with the store header, the pick and table line, order and
            // contact details, requests, an itemized menu with prices, and totals. It carries no
            // approval data and ends with a fixed payment-info caption.
            PrintCommand printCommad = new PrintCommand(setting.PrinterCommand);
            string orderStr = string.Empty;
            switch (info.OrderType)
            {
                case (int)Const.OrderType.PARKING:
                    orderStr = "포장";
                    break;
                case (int)Const.OrderType.DELIVERY:
                    orderStr = "배달";
                    break;
                default:
                    orderStr = "매장";
                    break;
            }

            string orderChannelTypeStr = string.Empty;

            switch (info.channelType)
            {
                case "001":
                    orderChannelTypeStr = "모든오더";
                    break;
                case "002":
                    orderChannelTypeStr = "온누리오더";
                    break;
                default:
                    orderChannelTypeStr = "모든오더";
                    break;
            }

            // Header lines match the MenuOrder payment receipt: the channel/order-type line and
            // the store name centred, then the store details left aligned.
            printCommad.FontHighBold();
            printCommad.AlignCenter();
            printCommad.PrintLine(string.Format(orderChannelTypeStr + "/" + orderStr));
            printCommad.PrintLine(string.Format(Util.PosInfo.affName));
            printCommad.PrintLine(null);
            printCommad.FontNormal();
            printCommad.AlignLeft();
            printCommad.PrintLine("사업자번호 : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.Bizno, "^(.{3})(.{2})(.{5})$", "$1-$2-$3"));
            printCommad.PrintLine("대표자명   : " + Util.PosInfo.affOwName);

            printCommad.PrintWrappedLineWithIndent("주소       : ", Util.PosInfo.affAddr);

            printCommad.PrintLine("전화번호   : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.affTelNo, "^(.{2})(.{4})(.{4})$", "$1-$2-$3"));
            // The pick-number block, with its leading separator, is skipped for delivery orders.
            if (!info.IsDelivery)
            {
                printCommad.PrintLine("------------------------------------------");
                printCommad.FontHighBold();

                string TableNm = "테이블" + info.TableNo != null && info.TableNo != "-1" ? info.TableNo : "";

                if (info.OrderType == (int)Const.OrderType.PARKING)
                {
                    TableNm = "";
                }

                printCommad.PrintLine(StringHandler.CenterPadPrintString("알림번호   : " + info.pickNo, "테이블번호 " + TableNm) ?? "");
            }
            // Order number and time always print, in high bold after a normal-font separator.
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            printCommad.PrintLine("주문번호   : " + info.OrderNum);
            printCommad.PrintLine("주문일시   : " + Util.ConvertToDateString(info.OrderTime, "yyyy-MM-dd HH:mm:ss"));
            // info.phone takes precedence when present. Only when it is empty does a delivery
            // order with a Rider print the rider phone and the delivery address. A non-delivery
            // order with an empty phone prints no contact line.
            if (!string.IsNullOrEmpty(info.phone))
            {
                printCommad.PrintLine("발신(안심)번호 : " + info.phone);
            }
            else
            { 
                if (info.Rider != null)
                {
                    if (info.IsDelivery)
                    {
                        printCommad.PrintLine("발신(안심)번호 : " + info.Rider.Phone);

                        // The order's own address is preferred. Rider.Address is used only when
                        // info.address is null or empty.
                        if (!string.IsNullOrEmpty(info.address))
                        {
                            printCommad.PrintBoldWrappedLineWithIndent("배달주소   : ", info.address);
                        }
                        else
                        {
                            printCommad.PrintBoldWrappedLineWithIndent("배달주소   : ", info.Rider.Address);
                        }
                    }
                }
            }

            // The owner request block appears only when ToOwner has text. Its header is switched
            // to normal font and the request to high bold.
            if (!string.IsNullOrEmpty(info.ToOwner))
            {
                printCommad.FontNormal();
                printCommad.PrintLine("------------ 사장님 요청사항 ------------");
                printCommad.FontHighBold();
                printCommad.PrintLine(info.ToOwner);
            }

            // With a Rider present, the rider request block appears only if ToRider has text, but
            // the spoon and fork line always prints. SpoonFlag 1 prints "필요해요" and any other value
            // prints "괜찮아요".
            if (info.Rider != null)
            {
                if (!string.IsNullOrEmpty(info.Rider.ToRider))
                {
                    printCommad.FontNormal();
                    printCommad.PrintLine("------------ 배달원 요청사항 ------------");
                    printCommad.FontHighBold();
                    printCommad.PrintLine(info.Rider.ToRider);
                }
                printCommad.FontNormal();
                printCommad.PrintLine("------------------------------------------");
                printCommad.FontHighBold();
                printCommad.PrintLine(StringHandler.CenterPadPrintString("일회용 수저, 포크", info.Rider.SpoonFlag == 1 ? "필요해요" : "괜찮아요"));
            }
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            // Column header for the item rows below, whose widths of 28, 6 and 8 add up to the 42
            // columns of the separators.
            printCommad.PrintLine("메뉴                          수량    금액");
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            if (info.Menus != null)
            {
                foreach (var menu in info.Menus)
                {
                    string MenuNm = StringHandler.RightPadPrintString(menu.Name, 28);
                    string MenuCnt = StringHandler.LeftPadPrintString(menu.Count.ToString(), 6);
                    // The line amount is unit price times quantity, for example 4500 × 2 = 9000,
                    // formatted by StringHandler.ToPriceString.
                    string MenuAmt = StringHandler.LeftPadPrintString(StringHandler.ToPriceString(menu.Price * menu.Count), 8);
                    printCommad.PrintLine(MenuNm + MenuCnt + MenuAmt);
                    if (menu.Options != null)
                    {
                        foreach (var opt in menu.Options)
                        {
                            string MenuOptNm = StringHandler.RightPadPrintString(opt.Name, 26);
                            // Option rows show the parent menu's count rather than opt.Count, and
                            // price the option at opt.Price times that count. A 500 option on a
                            // menu ordered twice shows 2 and 1000. The name field is 26 wide after
                            // the "┗" prefix.
                            string MenuOptCnt = StringHandler.LeftPadPrintString(menu.Count.ToString(), 6);
                            string MenuOptAmt = StringHandler.LeftPadPrintString(StringHandler.ToPriceString(opt.Price * menu.Count), 8);
                            printCommad.PrintLine("┗" + MenuOptNm + MenuOptCnt + MenuOptAmt);
                        }
                    }
                }

                // The fee line sits inside the Menus check, so it is left out when Menus is null.
                // It also needs a delivery order and a non-null Rider.
                if (info.IsDelivery)
                {
                    if (info.Rider != null)
                    {
                        // The delivery fee adds the store's extra fee to the rider fee: 3000 and
                        // 500 print as "3,500". A zero sum is replaced by "0" because "#,###"
                        // would print nothing.
                        int riderFee = info.Rider.RiderFee + info.storeExtraFee; 
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("배달비", riderFee == 0 ? "0" : string.Format("{0:#,###}", riderFee)));
                    }
                }
            }
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            // Subtotal and total both print ToTalPrice as given; neither is recomputed from the
            // item rows above.
            printCommad.PrintLine(StringHandler.CenterPadPrintString("소계", string.Format("{0:#,###}", info.ToTalPrice)));
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            printCommad.PrintLine(StringHandler.CenterPadPrintString(Message.CAPTION_SUMMARY, string.Format("{0:#,###}", info.ToTalPrice)));
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            // Closing caption from Message, printed in normal font after the last separator.
            printCommad.PrintLine(Message.CAPTION_RECEIPTPAYINFO);
            // Tagged ORDERECEIPT, a format distinct from the RECEIPT used by the payment slips.
            return new Prints
            {
                format = PrintFormat.ORDERECEIPT,
                data = printCommad.ToArray(),
            };
        }

        /// <summary>
        /// Cancel version of OrderReceipt. The layout is the same, and menu and option counts, line
        /// amounts, the delivery fee, the subtotal and the total are all multiplied by -1.
        /// </summary>
        public static Prints CancelOrderReceipt(Dto.Menu.MenuOrder info, PrinterSetting setting)
        {
            PrintCommand printCommad = new PrintCommand(setting.PrinterCommand);
            string orderStr = string.Empty;
            switch (info.OrderType)
            {
                case (int)Const.OrderType.PARKING:
                    orderStr = "포장";
                    break;
                case (int)Const.OrderType.DELIVERY:
                    orderStr = "배달";
                    break;
                default:
                    orderStr = "매장";
                    break;
            }

            string orderChannelTypeStr = string.Empty;

            switch (info.channelType)
            {
                case "001":
                    orderChannelTypeStr = "모든오더";
                    break;
                case "002":
                    orderChannelTypeStr = "온누리오더";
                    break;
                default:
                    orderChannelTypeStr = "모든오더";
                    break;
            }

            printCommad.FontHighBold();
            printCommad.AlignCenter();
            printCommad.PrintLine(string.Format(orderChannelTypeStr + "/" + orderStr));
            printCommad.PrintLine(string.Format(Util.PosInfo.affName));
            printCommad.PrintLine(null);
            printCommad.FontNormal();
            printCommad.AlignLeft();
            printCommad.PrintLine("사업자번호 : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.Bizno, "^(.{3})(.{2})(.{5})$", "$1-$2-$3"));
            printCommad.PrintLine("대표자명   : " + Util.PosInfo.affOwName);

            printCommad.PrintWrappedLineWithIndent("주소       : ", Util.PosInfo.affAddr);

            printCommad.PrintLine("전화번호   : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.affTelNo, "^(.{2})(.{4})(.{4})$", "$1-$2-$3"));
            // Same pick and table block as OrderReceipt, skipped for delivery orders.
            if (!info.IsDelivery)
            {
                printCommad.PrintLine("------------------------------------------");
                printCommad.FontHighBold();
                string TableNm = "테이블" + info.TableNo != null && info.TableNo != "-1" ? info.TableNo : "";

                if (info.OrderType == (int)Const.OrderType.PARKING)
                {
                    TableNm = "";
                }

                printCommad.PrintLine(StringHandler.CenterPadPrintString("알림번호   : " + info.pickNo, "테이블번호 " + TableNm) ?? "");
            }
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            printCommad.PrintLine("주문번호   : " + info.OrderNum);
            printCommad.PrintLine("주문일시   : " + Util.ConvertToDateString(info.OrderTime, "yyyy-MM-dd HH:mm:ss"));
            // The contact and address rules are the same as OrderReceipt: info.phone first, then
            // the rider phone and address for deliveries.
            if (!string.IsNullOrEmpty(info.phone))
            {
                printCommad.PrintLine("발신(안심)번호 : " + info.phone);
            }
            else
            {
                if (info.Rider != null)
                {
                    if (info.IsDelivery)
                    {
                        printCommad.PrintLine("발신(안심)번호 : " + info.Rider.Phone);

                        if (!string.IsNullOrEmpty(info.address))
                        {
                            printCommad.PrintBoldWrappedLineWithIndent("배달주소   : ", info.address);
                        }
                        else
                        {
                            printCommad.PrintBoldWrappedLineWithIndent("배달주소   : ", info.Rider.Address);
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(info.ToOwner))
            {
                printCommad.FontNormal();
                printCommad.PrintLine("------------ 사장님 요청사항 ------------");
                printCommad.FontHighBold();
                printCommad.PrintLine(info.ToOwner);
            }
            // The Rider block matches OrderReceipt. Its spoon line prints whenever a Rider is set.
            if (info.Rider != null)
            {
                if (!string.IsNullOrEmpty(info.Rider.ToRider))
                {
                    printCommad.FontNormal();
                    printCommad.PrintLine("------------ 배달원 요청사항 ------------");
                    printCommad.FontHighBold();
                    printCommad.PrintLine(info.Rider.ToRider);
                }

                printCommad.FontNormal();
                printCommad.PrintLine("------------------------------------------");
                printCommad.FontHighBold();
                printCommad.PrintLine(StringHandler.CenterPadPrintString("일회용 수저, 포크", info.Rider.SpoonFlag == 1 ? "필요해요" : "괜찮아요"));
            }
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            printCommad.PrintLine("메뉴                          수량    금액");
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            if (info.Menus != null)
            {
                foreach (var menu in info.Menus)
                {
                    string MenuNm = StringHandler.RightPadPrintString(menu.Name, 28);
                    // For a 4500 menu ordered twice, the row shows -2 and passes -9000 to
                    // ToPriceString for the amount.
                    string MenuCnt = StringHandler.LeftPadPrintString((menu.Count * -1).ToString(), 6);
                    string MenuAmt = StringHandler.LeftPadPrintString(StringHandler.ToPriceString((menu.Price * menu.Count) * -1), 8);
                    printCommad.PrintLine(MenuNm + MenuCnt + MenuAmt);
                    if (menu.Options != null)
                    {
                        foreach (var opt in menu.Options)
                        {
                            string MenuOptNm = StringHandler.RightPadPrintString(opt.Name, 26);
                            // Option rows reuse the parent's negated count and negate option price
                            // times the positive count. A 500 option on two items gives -1000.
                            string MenuOptCnt = StringHandler.LeftPadPrintString((menu.Count * -1).ToString(), 6);
                            string MenuOptAmt = StringHandler.LeftPadPrintString(StringHandler.ToPriceString((opt.Price * menu.Count) * -1), 8);
                            printCommad.PrintLine("┗" + MenuOptNm + MenuOptCnt + MenuOptAmt);
                        }
                    }
                }
                if (info.IsDelivery)
                {
                    if (info.Rider != null)
                    {
                        // The sum is taken before negation, so 3000 + 500 becomes -3500. A zero
                        // sum stays 0 and prints as "0".
                        int riderFee = (info.Rider.RiderFee + info.storeExtraFee) * -1;
                        printCommad.PrintLine(StringHandler.CenterPadPrintString("배달비", riderFee == 0 ? "0" : string.Format("{0:#,###}", riderFee)));
                    }
                }
            }
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            // "#,###" keeps the minus sign, so 15000 prints as "-15,000". A zero total still
            // prints blank.
            printCommad.PrintLine(StringHandler.CenterPadPrintString("소계", string.Format("{0:#,###}", info.ToTalPrice * -1)));
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontHighBold();
            // The grand total repeats the negated subtotal in bold.
            printCommad.PrintLine(StringHandler.CenterPadPrintString(Message.CAPTION_SUMMARY, string.Format("{0:#,###}", info.ToTalPrice * -1)));
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");
            printCommad.PrintLine(Message.CAPTION_RECEIPTPAYINFO);
            return new Prints
            {
                format = PrintFormat.ORDERECEIPT,
                data = printCommad.ToArray(),
            };
        }

        /// <summary>
        /// Old Evdanor Order Receipt/
        /// 모든오더 결제영수증
        /// </summary>
        public static Prints EvdanorOrderReceipt(Dto.Menu.MenuOrder info, PrinterSetting setting,int type)
        {

            // type selects the copy label appended to the store name. 1 gives "(고객용)", 2 gives
            // "(매장용)", and any other value leaves the name bare.
            string orderReceiptType = string.Empty;

            if (type == 1)
            {
                orderReceiptType = "(고객용)";
            }
            else if (type == 2)
            {
                orderReceiptType = "(매장용)";
            }

            PrintCommand printCommad = new PrintCommand(setting.PrinterCommand);
            // This layout uses FontBold instead of FontHighBold and wraps the store address by
            // plain concatenation, with "=" rules around the pick block.
            printCommad.FontBold();
            printCommad.AlignCenter();
            printCommad.PrintLine(string.Format(Util.PosInfo.affName + orderReceiptType));
            printCommad.PrintLine(null);
            printCommad.FontNormal();
            printCommad.AlignLeft();
            // The same ten-character 3-2-5 and 2-4-4 regex rules as the other receipts apply to
            // the business and phone numbers.
            printCommad.PrintLine("사업자번호 : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.Bizno, "^(.{3})(.{2})(.{5})$", "$1-$2-$3"));
            printCommad.PrintLine("대표자명   : " + Util.PosInfo.affOwName);
            printCommad.PrintWrappedLine("주소       : " + Util.PosInfo.affAddr);
            printCommad.PrintLine("전화번호   : " + System.Text.RegularExpressions.Regex.Replace(Util.PosInfo.affTelNo, "^(.{2})(.{4})(.{4})$", "$1-$2-$3"));
            printCommad.PrintLine("==========================================");
            printCommad.FontBold();
            printCommad.PrintLine("알림번호 : " + info.pickNo);
            // Delivery orders print a 배달 marker, laid out by writeLine in a 20-wide field, instead
            // of a table line. Otherwise a null TableNo or "-1" prints "-".
            if (info.IsDelivery)
            {
                printCommad.PrintLine(StringHandler.writeLine("배달", 20));
            }
            else
            {
                printCommad.PrintLine("테이블   : " + (info.TableNo == null || info.TableNo == "-1" ? "-" : info.TableNo ?? ""));
            }
            printCommad.FontNormal();
            printCommad.PrintLine("==========================================");
            printCommad.PrintLine(null);
            printCommad.AlignLeft();
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontBold();
            // Column header for the four-field rows below: name 20, unit price 8, quantity 6 and
            // amount 8, totalling 42.
            printCommad.PrintLine("품명                    단가  수량    금액");
            printCommad.FontNormal();
            printCommad.PrintLine("------------------------------------------");

            if (info.Menus != null)
            {
                foreach (var menu in info.Menus)
                {
                    // The menu row shows the unit price and the quantity separately before the
                    // line amount, so 4500 × 2 shows 4500, 2 and 9000 through ToPriceString.
                    string MenuNm = StringHandler.RightPadPrintString(menu.Name, 20);
                    string MenuPrice = StringHandler.LeftPadPrintString(StringHandler.ToPriceString(menu.Price), 8);
                    string MenuCnt = StringHandler.LeftPadPrintString(menu.Count.ToString(), 6);
                    string MenuAmt = StringHandler.LeftPadPrintString(StringHandler.ToPriceString(menu.Price * menu.Count), 8);
                    printCommad.PrintLine(MenuNm + MenuPrice + MenuCnt + MenuAmt);

                    if (menu.Options != null)
                    {
                        foreach (var opt in menu.Options)
                        {
                            // Option rows have a "┗" prefix, an 18-wide name, the option's unit
                            // price, the parent menu's quantity, and option price times that
                            // quantity.
                            string MenuOptNm = StringHandler.RightPadPrintString(opt.Name, 18);
                            string MenuOptPrice = StringHandler.LeftPadPrintString(StringHandler.ToPriceString(opt.Price), 8);
                            string MenuOptCnt = StringHandler.LeftPadPrintString(menu.Count.ToString(), 6);
                            string MenuOptAmt = StringHandler.LeftPadPrintString(StringHandler.ToPriceString(opt.Price * menu.Count), 8);

                            printCommad.PrintLine("┗" + MenuOptNm + MenuOptPrice + MenuOptCnt + MenuOptAmt);
                        }
                    }
                }
            }
            printCommad.PrintLine("------------------------------------------");
            // The subtotal here is OrderPrice, while the tax and total lines use ToTalPrice.
            printCommad.PrintLine(StringHandler.CenterPadPrintString("소       계", string.Format("{0:#,###}", info.OrderPrice)));
            if (info.IsDelivery)
            {
                // This delivery fee line uses only Rider.RiderFee, without the store extra fee
                // that OrderReceipt adds. It reads Rider without a null check whenever IsDelivery
                // is set.
                printCommad.PrintLine(StringHandler.CenterPadPrintString("배   달  비", info.Rider.RiderFee == 0 ? "0" : string.Format("{0:#,###}", info.Rider.RiderFee)));
            }
            printCommad.PrintLine("------------------------------------------");
            // Supply and tax are computed inline with the divide-by-11 rule: 15000 prints 13,637
            // and 1,363. A total below 11 makes the tax 0, which "#,###" prints as blank.
            printCommad.PrintLine(StringHandler.CenterPadPrintString("공 급 가 액", string.Format("{0:#,###}", info.ToTalPrice - info.ToTalPrice / 11)));
            printCommad.PrintLine(StringHandler.CenterPadPrintString("부  가   세", string.Format("{0:#,###}", info.ToTalPrice / 11)));
            printCommad.PrintLine("------------------------------------------");
            printCommad.FontBold();
            printCommad.PrintLine(StringHandler.CenterPadPrintString("합       계", string.Format("{0:#,###}", info.ToTalPrice)));
            printCommad.FontNormal();
            printCommad.PrintLine("==========================================");
            printCommad.FontBold();
            // The 온누리상품권 branch prints the approval number and time through the padding helper.
            // The card branch writes label and value by plain concatenation and adds the
            // installment and affiliate number.
            if (info.ApprovalName.Replace(" ", "") == "온누리상품권")
            {

                printCommad.PrintLine(StringHandler.CenterPadPrintString(info.ApprovalName, string.Format("{0:#,###}", info.ToTalPrice)) ?? "");
                printCommad.PrintLine(null);
                printCommad.FontNormal();
                printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 번 호:", info.ApprovalNo) ?? "");
                printCommad.PrintLine(StringHandler.CenterPadPrintString("승 인 일 시 :", Util.ConvertToDateString(info.ApprovalDate, "yyyy-MM-dd HH:mm:ss")) ?? "");
                printCommad.PrintLine(null);
            }
            else
            {
                printCommad.PrintLine(StringHandler.CenterPadPrintString(info.ApprovalName, string.Format("{0:#,###}", info.ToTalPrice)) ?? "");
                printCommad.PrintLine(null);
                printCommad.FontNormal();
                printCommad.PrintLine("승 인 번 호 : " + info.ApprovalNo + " / " + info.Installment);
                printCommad.PrintLine("가맹점 번호 : " + Util.PosInfo.AffNo);
                printCommad.PrintLine("승 인 일 시 : " + Util.ConvertToDateString(info.ApprovalDate, "yyyy-MM-dd HH:mm:ss"));
                printCommad.PrintLine(null);
            }

            // Delivery orders get two extra centred sections: the destination address and phone,
            // then the requests.
            if (info.IsDelivery)
            {

                printCommad.FontBold();
                printCommad.AlignCenter();
                printCommad.PrintLine("<<배달지 정보>>");
                printCommad.AlignLeft();
                printCommad.PrintLine("==========================================");
                printCommad.PrintLine("받으실 주소");
                // The address printed here always comes from Rider.Address; info.address is not
                // consulted in this layout.
                printCommad.PrintWrappedLine(info.Rider.Address);
                printCommad.PrintLine("------------------------------------------");
                printCommad.AlignLeft();
                printCommad.PrintLine(StringHandler.CenterPadPrintString("휴대폰 번호(안심번호)", info.Rider.Phone));
                printCommad.FontNormal();
                // Fixed notice about the phone number's validity window, wrapped in normal font.
                printCommad.PrintWrappedLine("안심번호는 주문결제 후 최대 24시간 동안 유효합니다");
                printCommad.AlignLeft();
                printCommad.FontBold();
                printCommad.PrintLine("==========================================");
                printCommad.PrintLine(null);
                printCommad.AlignCenter();
                printCommad.PrintLine("<<요청사항 정보>>");
                printCommad.AlignLeft();
                printCommad.PrintLine("==========================================");
                printCommad.AlignLeft();
                // The owner request line and its separator print only when ToOwner has text, and
                // the spoon line always prints. Because this whole block is delivery-only, the
                // owner request never appears on a non-delivery receipt from this method.
                if (!string.IsNullOrEmpty(info.ToOwner))
                {
                    printCommad.PrintLine(StringHandler.CenterPadPrintString("사장님 요청사항", info.ToOwner));
                    printCommad.PrintLine("------------------------------------------");
                }
                printCommad.PrintLine(StringHandler.CenterPadPrintString("일회용 수저, 포크", info.Rider.SpoonFlag == 1 ? "필요해요" : "괜찮아요"));
                printCommad.PrintLine("------------------------------------------");
                // The rider request line and its separator print only when ToRider has text.
                if (!string.IsNullOrEmpty(info.Rider.ToRider))
                {
                    printCommad.PrintLine(StringHandler.CenterPadPrintString("배달원 요청사항", info.Rider.ToRider));
                    printCommad.PrintLine("------------------------------------------");
                }
            }
            return new Prints
            {
                format = PrintFormat.ORDERECEIPT,
                data = printCommad.ToArray(),
            };
        }

        /// <summary>
        /// Old Evdanor OrderSheet
        /// 모든오더 주문서
        /// </summary>
        public static Prints TellezaOrderSheet(Dto.Menu.MenuOrder info, PrinterSetting setting)
        {

            // Kitchen ticket in the bold layout: title, pick and table line, order time and print
            // time, a separator after each menu group, and the owner request at the bottom. Unlike
            // OrderSheet, the method has no try/catch.
            PrintCommand printCommad = new PrintCommand(setting.PrinterCommand);
            printCommad.FontBold();
            printCommad.AlignCenter();
            printCommad.PrintLine("주방 주문서" + info.OrderTypeStr);
            printCommad.PrintLine(null);
            printCommad.FontNormal();
            printCommad.AlignLeft();
            printCommad.PrintLine("==========================================");
            printCommad.FontBold();
            // The pick number prints for every order type here, including delivery.
            printCommad.PrintLine("알림번호 : " + info.pickNo);
            if (info.IsDelivery)
            {
                printCommad.PrintLine(StringHandler.writeLine("배달", 20));
            }
            else
            {
                // Same table rule as EvdanorOrderReceipt: a null TableNo or "-1" prints "-".
                printCommad.PrintLine("테이블   : " + (info.TableNo == null || info.TableNo == "-1" ? "-" : info.TableNo ?? ""));
            }
            printCommad.FontNormal();
            printCommad.PrintLine("==========================================");
            printCommad.PrintLine("주문일시: " + Util.ConvertToDateString(info.OrderTime, "yyyy-MM-dd HH:mm:ss"));
            // Print time is DateTime.Now at build time, so a reprint shows a later value than the
            // order time above it.
            printCommad.PrintLine("출력일시: " + string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
            printCommad.PrintLine("------------------------------------------");
            // The header quantity is the sum of menu counts, or 0 when Menus is null, with option
            // counts excluded.
            printCommad.PrintLine(StringHandler.CenterPadPrintString("주문내역", "총 " + (info.Menus?.Sum(x => x.Count) ?? 0).ToString() + "개"));
            printCommad.PrintLine("------------------------------------------");
            if (info.Menus != null)
            {
                foreach (var m in info.Menus)
                {
                    // Name padded to 37 and count to 5, filling the 42-column line.
                    printCommad.PrintLine(StringHandler.RightPadPrintString(m.Name, 37) + StringHandler.LeftPadPrintString(m.Count.ToString(), 5));
                    if (m.Options != null)
                    {
                        foreach (var opt in m.Options)
                        {
                            // Options are indented by two spaces inside the same 37-column name
                            // field, keeping every count aligned in one 5-wide column.
                            printCommad.PrintLine(StringHandler.RightPadPrintString("  " + opt.Name, 37) + StringHandler.LeftPadPrintString(opt.Count.ToString(), 5));
                        }
                        if (!string.IsNullOrEmpty(m.Description))
                        {
                            printCommad.PrintLine("*요청 : " + m.Description);
                        }
                    }
                    // A separator follows every menu group, including the last one.
                    printCommad.PrintLine("------------------------------------------");
                }
            }
            if (!string.IsNullOrEmpty(info.ToOwner))
            {
                // The label is padded to 19 columns and the request text is appended unpadded
                // after it.
                printCommad.PrintLine(StringHandler.RightPadPrintString("사장님 요청사항", 19) + info.ToOwner);
            }
            return new Prints
            {
                format = PrintFormat.ORDERSHEET,
                data = printCommad.ToArray(),
            };
        }

        public static Prints TelleZaReceipt(PrintItem i, PrinterSetting setting)
        {
            // Payment slip built from the PrintItem's own store fields (aff_name, aff_addr, BizNo,
            // aff_tel) rather than Util.PosInfo. It adds optional point or stamp details and the
            // card approval data.
            PrintCommand printCommad = new PrintCommand(setting.PrinterCommand);
            printCommad.FontBold();
            printCommad.AlignLeft();
            printCommad.PrintLine(i.aff_name);
            printCommad.PrintLine(null);
            printCommad.FontNormal();

            printCommad.PrintWrappedLine(i.aff_addr);

            // Only the business number gets the 3-2-5 regex; aff_tel is printed exactly as stored.
            printCommad.PrintLine("사업자번호: " + System.Text.RegularExpressions.Regex.Replace(i.BizNo, "^(.{3})(.{2})(.{5})$", "$1-$2-$3"));
            printCommad.PrintLine("대표자명  : " + i.aff_own_name);

            printCommad.PrintLine("전화번호  : " + i.aff_tel);
            // The header timestamp is DateTime.Now at build time, followed by the POS fixed code.
            printCommad.PrintLine(string.Format("{0:yyyy.MM.dd  HH:mm }", DateTime.Now) + "       POS:" + i.fixedCode);
            printCommad.PrintLine("========================================");
            printCommad.AlignCenter();
            printCommad.FontHigh();
            // Customer-copy caption from Message, centred in high font, between "=" rules.
            printCommad.PrintLine(Message.CAPTION_CUSTOMER);
            printCommad.FontNormal();
            printCommad.AlignLeft();
            printCommad.PrintLine("========================================");
            // Labels come from Message and the values sit in 32-wide fields. "n0" prints zero as
            // "0", so these lines never go blank.
            printCommad.PrintLine(Message.CAPTION_TOTAL_TAX + StringHandler.writeLine(string.Format("{0:n0}", i.totalTax), 32));
            printCommad.PrintLine(Message.CAPTION_TAX + StringHandler.writeLine(string.Format("{0:n0}", i.tax), 32));
            printCommad.PrintLine("ㅡㅡㅡㅡㅡㅡㅡㅡㅡㅡㅡㅡㅡㅡㅡㅡㅡㅡㅡㅡ");
            printCommad.FontHigh();
            printCommad.PrintLine(Message.PRINT_PAY_AMOUNT + StringHandler.writeLine(string.Format("{0:n0}", i.amount), 32));
            printCommad.FontNormal();
            // prtType 1 adds a points section and 2 adds a stamps section; any other value adds
            // neither.
            if (i.prtType == 1)
            {
                printCommad.PrintLine("-------------<<" + Message.CAPTION_POINTDETAILS + ">>-------------");
                // Zero is special-cased because "#,###" would render 0 as an empty string. 1200
                // prints as "1,200" followed by the point unit caption.
                if (i.usePoint == 0) {
                    printCommad.PrintLine(Message.PRINT_REDEEMED + StringHandler.writeLine("0" + Message.CAPTION_POINTSTRING, 30));
                }
                else {
                    printCommad.PrintLine(Message.PRINT_REDEEMED + StringHandler.writeLine(i.usePoint.ToString("#,###") + Message.CAPTION_POINTSTRING, 30));
                }

                // Earned points follow the same zero rule, in a 30-wide field.
                if (i.savePoint == 0) {
                    printCommad.PrintLine(Message.PRINT_EARNED + StringHandler.writeLine("0" + Message.CAPTION_POINTSTRING, 30));
                }
                else
                {
                    printCommad.PrintLine(Message.PRINT_EARNED + StringHandler.writeLine(i.savePoint.ToString("#,###") + Message.CAPTION_POINTSTRING, 30));
                }
                // The held balance line appears only when showHoldAmt is set, again with 0 written
                // out explicitly.
                if (i.showHoldAmt)
                {
                    if (i.ownPoint == 0)
                    {
                        printCommad.PrintLine(Message.CAPTION_TOTAL + StringHandler.writeLine("0" + Message.CAPTION_POINTSTRING, 30));
                    }
                    else
                    {
                        printCommad.PrintLine(Message.CAPTION_TOTAL + StringHandler.writeLine(i.ownPoint.ToString("#,###") + Message.CAPTION_POINTSTRING, 30));
                    }
                }
            }
            else if (i.prtType == 2)
            {
                // The ko-KR header has thirteen dashes on each side and other locales eleven, so
                // the header length depends on both the locale and the caption text.
                if ("ko-KR".Equals(Util.PosInfo.Locale))
                {
                    printCommad.PrintLine("-------------<<" + Message.CAPTION_STAMPDETAILS + ">>-------------");
                }
                else
                {
                    printCommad.PrintLine("-----------<<" + Message.CAPTION_STAMPDETAILS + ">>-----------");
                }
                // Stamp counts use the same explicit-zero rule as points.
                if (i.saveStamp == 0)
                {
                    printCommad.PrintLine(Message.PRINT_EARNED + StringHandler.writeLine("0" + Message.CAPTION_STAMPSTRING, 30));
                }
                else
                {
                    printCommad.PrintLine(Message.PRINT_EARNED + StringHandler.writeLine(i.saveStamp.ToString("#,###") + Message.CAPTION_STAMPSTRING, 30));
                }

                // The held stamp total is likewise gated on showHoldAmt.
                if (i.showHoldAmt)
                {
                    if (i.ownStamp == 0)
                    {
                        printCommad.PrintLine(Message.PRINT_STAMPTOTAL + StringHandler.writeLine("0" + Message.CAPTION_STAMPSTRING, 30));
                    }
                    else
                    {
                        printCommad.PrintLine(Message.PRINT_STAMPTOTAL + StringHandler.writeLine(i.ownStamp.ToString("#,###") + Message.CAPTION_STAMPSTRING, 30));
                    }
                }
            }
            // The separator string itself ends in a newline character.
            printCommad.PrintLine("----------------------------------------\n");
            if (i.cardsaNo == "")
            {
                // Transaction number, serial, installment, issuer and amount each follow a
                // bracketed Message label in a 30-wide field.
                printCommad.PrintLine("[" + Message.CAPTION_TRANSACTIONNUMBER + "]" + StringHandler.writeLine(i.orderSeq, 30));
                printCommad.PrintLine("[" + Message.CAPTION_TRANSERIAL + "]" + StringHandler.writeLine(i.otc, 30));
                printCommad.PrintLine("[" + Message.CAPTION_INSTALLMENT + "]" + StringHandler.writeLine(i.installment, 30));
                printCommad.PrintLine("[" + Message.CAPTION_ISSUER + "]" + StringHandler.writeLine(i.cardsaName, 30));
                // actuaPaymentAmount uses "#,###" and so prints blank when it is 0.
                printCommad.PrintLine("[" + Message.CAPTION_VAN_AMOUNT + "]" + StringHandler.writeLine(i.actuaPaymentAmount.ToString("#,###"), 30));
            }
            else
            {
                printCommad.PrintLine("[" + Message.CAPTION_TRANSACTIONNUMBER + "]" + StringHandler.writeLine(i.orderSeq, 30));
                printCommad.PrintLine("[" + Message.CAPTION_TRANSERIAL + "]" + StringHandler.writeLine(i.otc, 30));
                printCommad.PrintLine("[" + Message.CAPTION_INSTALLMENT + "]" + StringHandler.writeLine(i.installment, 30));
                printCommad.PrintLine("[" + Message.CAPTION_ISSUER + "]" + StringHandler.writeLine(i.cardsaName, 30));
                printCommad.PrintLine("[" + Message.CAPTION_VAN_AMOUNT + "]" + StringHandler.writeLine(i.actuaPaymentAmount.ToString("#,###"), 30));
            }
            // payDate is tried three ways: first DateTime.Parse with the current culture; if that
            // throws, an exact 14-digit yyyyMMddHHmmss parse with the invariant culture; if that
            // also throws, the raw payDate text. Each failure is reported, so a compact timestamp
            // produces one report and then prints correctly.
            try
            {
                // The parsed value is written as year.month.day hour:minute, without seconds.
                printCommad.PrintLine("[" + Message.CAPTION_DATE + "]" + StringHandler.writeLine(string.Format("{0:yyyy.MM.dd HH:mm}", DateTime.Parse(i.payDate)), 30));
            }
            catch (Exception e)
            {
                App.fnExceptionSendSentry(e);
                try {
                    printCommad.PrintLine("[" + Message.CAPTION_DATE + "]" + StringHandler.writeLine(string.Format("{0:yyyy.MM.dd HH:mm}",
                        DateTime.ParseExact(i.payDate.ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture)), 30));
                }
                catch(Exception ex)
                {
                    printCommad.PrintLine("[" + Message.CAPTION_DATE + "]" + StringHandler.writeLine(string.Format("{0}",
                        i.payDate), 30));
                    App.fnExceptionSendSentry(ex);
                }
            }
            // Closing separator, again ending in an embedded newline.
            printCommad.PrintLine("----------------------------------------\n");
            printCommad.AlignCenter();
            return new Prints
            {
                format = PrintFormat.RECEIPT,
                data = printCommad.ToArray(),
            };
        }

        /// <summary>
        /// 테스트 프린트
        /// </summary>
        public static Prints TestPrint(ConnectorType conType, PrinterSetting setting)
        {
            // Fixed test pattern between two "#" rules, followed by three empty PrintLine calls.
            PrintCommand printCommad = new PrintCommand(setting.PrinterCommand);
            printCommad.PrintLine("##########################################");
            printCommad.PrintLine("프린터 테스트 1 2 3 4 5 6");
            printCommad.PrintLine("##########################################");
            printCommad.PrintLine(null);
            printCommad.PrintLine(null);
            printCommad.PrintLine(null);
            // Tagged TEST, the same format as the drawer test below.
            return new Prints
            {
                format = PrintFormat.TEST,
                data = printCommad.ToArray(),
            };
        }

        /// <summary>
        /// 테스트 캐쉬드로어
        /// </summary>
        public static Prints TestDrawerKick(ConnectorType conType)
        {
            // This buffer is built from the connector type passed in rather than from a
            // PrinterSetting. It holds only the drawer-kick command, with no text lines.
            PrintCommand printCommad = new PrintCommand(conType);
            printCommad.DrawerKick();
            return new Prints
            {
                format = PrintFormat.TEST,
                data = printCommad.ToArray(),
            };
        }


    }
}
