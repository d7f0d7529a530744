/*
 * Sends print jobs to every printer in PosInfo.SavedPrinterList. Each public method builds one
 * document per printer with a PrintsFactory method, passing that printer's own Setting, and hands
 * it to that printer's Print. Receipts, order sheets, smart-order receipts and their cancel
 * variants all follow this pattern for a MenuOrder. A mobile approval message is first turned into
 * a PrintItem, with the amount parsed and split into tax and remainder, and is then printed as a
 * receipt. The test path builds a one-off printer from raw port settings instead of using the
 * saved list.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Timers;
using log4net;
using EVTELIN.Src.Printing.Printer;
using static EVTELIN.Src.Util;

namespace EVTELIN.Src.Printing
{
    internal class PrintManager
    {
        private static string DecodeEncodedNonAsciiCharacters(string value)
        {
            return
                Regex.Replace(
                    value,
                    @"\\u(?<Value>[a-zA-Z0-9]{4})",
                    m =>
                    {
                        return ((char)int.Parse(m.Groups["Value"].Value, System.Globalization.NumberStyles.HexNumber)).ToString();
                    });
        }

        /// <summary>
        /// Prints the same PrintItem as a receipt on every saved printer, each formatted with that
        /// printer's setting; an empty list prints nothing.
        /// </summary>
        public void PrintData(PrintItem item)
        {
            PosInfo.SavedPrinterList.ForEach(x => x.Print(PrintsFactory.Receipt(item, x.Setting)));
        }

        /// <summary>
        /// 영수증인쇄
        /// </summary>
        /// <param name="menu"></param>
        public void PrintReceipt(Src.Dto.Menu.MenuOrder menu)
        {
            PosInfo.SavedPrinterList.ForEach(x => x.Print(PrintsFactory.Receipt(menu, x.Setting)));
        }

        /// <summary>
        /// 주문서 인쇄
        /// </summary>
        /// <param name="menu"></param>
        public void PrintOrderSheet(Src.Dto.Menu.MenuOrder menu)
        {
            PosInfo.SavedPrinterList.ForEach(x => x.Print(PrintsFactory.OrderSheet(menu, x.Setting)));
        }

        public void PrintSmartOrderReceipt(Src.Dto.Menu.MenuOrder menu)
        {
            PosInfo.SavedPrinterList.ForEach(x => x.Print(PrintsFactory.OrderReceipt(menu, x.Setting)));
        }

        public void PrintCancelOrderSheet(Src.Dto.Menu.MenuOrder menu)
        {
            PosInfo.SavedPrinterList.ForEach(x => x.Print(PrintsFactory.CancelOrderSheet(menu, x.Setting)));
        }

        public void PrintCancelOrderReceipt(Src.Dto.Menu.MenuOrder menu)
        {
            PosInfo.SavedPrinterList.ForEach(x => x.Print(PrintsFactory.CancelOrderReceipt(menu, x.Setting)));
        }

        public void PrintCancelReceipt(Src.Dto.Menu.MenuOrder menu)
        {
            PosInfo.SavedPrinterList.ForEach(x => x.Print(PrintsFactory.CancelReceipt(menu, x.Setting)));
        }

        /// <summary>
        /// Builds a printer from the given values instead of a saved entry; a null baudRate falls
        /// back to 9600.
        /// </summary>
        public void PrintDataTest(string port, int? baudRate, string printdriver, string printercommand)
        {
            var testPrinter =
                PrinterFactory.CreateTestPrinter(
                    new PrinterSetting()
                    {
                        PrinterPort = port,
                        BaudRate = baudRate.GetValueOrDefault(9600),
                        PrinterDriver = printdriver,
                        PrinterCommand = printercommand
                    });

            // The null-conditional call skips printing when the factory returns null, and the
            // connector type is re-derived from the same setting.
            testPrinter?.Print(PrintsFactory.TestPrint(testPrinter.Setting.connectorType, testPrinter.Setting));
        }

        /// <summary>
        /// 모바일 승인 받은 모바일 정보로 영수증 만들어서 출력하기
        /// </summary>
        /// <param name="od"></param>
        public void PrintData(Src.DllApiObject.Mq.MqMessage od)
        {
            // A non-numeric amount leaves amount at 0, so the receipt prints zeros instead of
            // throwing.
            int amount; int.TryParse(od.amount, out amount);
            // Integer division by 11: an amount of 11000 gives tax 1000 and totalTax 10000, and an
            // amount of 10000 gives 909 and 9091.
            int tax = amount / 11;

            string installment = Globalization.Message.CAPTION_PAYINFULL;
            // "00" and "0" keep the pay-in-full caption. Any other value is parsed to a count, so
            // "03" becomes 3 followed by the month-count caption, and non-numeric text becomes 0.
            if (!"00".Equals(od.installment) && !"0".Equals(od.installment))
            {
                int installmentCount; int.TryParse(od.installment, out installmentCount);
                installment = installmentCount.ToString() + Globalization.Message.CAPTION_MONTHCOUNT;
            }

            PrintItem printData = new PrintItem()
            {
                totalTax = amount - tax,
                tax = tax,
                amount = amount,
                installment = installment,
                otc = od.approvalNo,
                fixedCode = PosInfo.FixedCode,
                aff_name = PosInfo.affName,
                aff_tel = PosInfo.affTelNo,
                aff_own_name = PosInfo.affOwName,
                aff_addr = PosInfo.affAddr,
                payDate = Util.getDateStringForPrint(od.approvalDate),
                cardsaName = od.finName,
                cardsaNo = od.finCode,
                prtType = "P".Equals(PosInfo.MmbsType) ? 1 : "S".Equals(PosInfo.MmbsType) ? 2 : 0,
                BizNo = PosInfo.Bizno,
                ownPoint = 0,
                ownStamp = 0,
                orderSeq = od == null ? "" : od.orderSeq.ToString(),   //주문번호  
                showHoldAmt = false,
                actuaPaymentAmount = amount,
            };

            // Calls the PrintItem overload, which prints on every saved printer.
            PrintData(printData);
        }
    }
}
