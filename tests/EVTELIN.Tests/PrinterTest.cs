using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EVTELIN.Src;
using EVTELIN.Src.Comn;
using EVTELIN.Src.Dto;
using EVTELIN.Src.Items;
using EVTELIN.Src.Printing;
using EVTELIN.Src.Printing.Printer;
using NUnit.Framework;

namespace EVTELIN.Test
{
    /// <summary>
    /// How a saved printer's setting decides its connector, and which jobs it prints how many times.
    /// </summary>
    [TestFixture]
    public class PrinterTest
    {
        /// <summary>
        /// A printer with the print worker, as PrinterFactory.CreatePrinter makes them, that writes
        /// nowhere. The worker's loop names App, so under Mono it never starts and the jobs stay in the
        /// queue; where it runs, they reach Write. Either way each job sent is counted once.
        /// </summary>
        private class RecordingPrinter : PrinterBase
        {
            private readonly List<byte[]> written = new List<byte[]>();

            public RecordingPrinter(PrinterSetting setting) : base(setting, true) { }

            protected override void Write(byte[] bytes)
            {
                lock (written) written.Add(bytes);
            }

            public int Sent
            {
                get
                {
                    var queue = (SizeQueue<byte[]>)typeof(PrinterBase).GetField("printQueue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
                    lock (written) return written.Count + queue.Count;
                }
            }
        }

        private static int Copies(PrinterSetting setting, PrintFormat format)
        {
            var printer = new RecordingPrinter(setting);
            printer.Print(new Prints { format = format, data = new byte[] { 0x1B, 0x40 } });
            return printer.Sent;
        }

        [Test]
        public void ConnectorFromPortAndDriver()
        {
            // A COM or LPT port wins over a driver; a driver without one of those ports is DRIVER; the rest is USB.
            Assert.That(new PrinterSetting { PrinterPort = "COM3", PrinterDriver = "EPSON TM-T82" }.connectorType, Is.EqualTo(ConnectorType.COM));
            Assert.That(new PrinterSetting { PrinterPort = "LPT1" }.connectorType, Is.EqualTo(ConnectorType.LPT));
            Assert.That(new PrinterSetting { PrinterPort = "", PrinterDriver = "EPSON TM-T82" }.connectorType, Is.EqualTo(ConnectorType.DRIVER));
            Assert.That(new PrinterSetting { PrinterPort = "USB001", PrinterDriver = "" }.connectorType, Is.EqualTo(ConnectorType.USB));
            Assert.That(new PrinterSetting().connectorType, Is.EqualTo(ConnectorType.USB));
        }

        [Test]
        public void StartUpReloadRestoresPortAndDriverPrintersOnce()
        {
            // The saved list as ConfigUtil hands it on at start. (A USB printer asks Windows' SetupAPI
            // for its device, which Mono has not.)
            var info = new PosInfo();
            info.SyncPrinterWithConfig(new PrinterSetting { PrinterPort = "COM3", BaudRate = 9600 });
            info.SyncPrinterWithConfig(new PrinterSetting { PrinterPort = "LPT1" });
            info.SyncPrinterWithConfig(new PrinterSetting { PrinterPort = "LPT1" });
            info.SyncPrinterWithConfig(new PrinterSetting { PrinterPort = "", PrinterDriver = "EPSON TM-T82" });
            info.SyncPrinterWithConfig(new PrinterSetting { PrinterPort = "" });

            Assert.That(info.SavedPrinterList.Select(p => p.Setting.connectorType),
                Is.EqualTo(new[] { ConnectorType.COM, ConnectorType.LPT, ConnectorType.DRIVER }));
        }

        [Test]
        public void ListingSavedPrintersLeavesThemAsTheyAre()
        {
            // The printer settings view builds one row per saved printer.
            PosInfo saved = Util.PosInfo;
            Util.PosInfo = new PosInfo();
            try
            {
                Util.PosInfo.SyncPrinterWithConfig(new PrinterSetting { PrinterPort = "LPT1", PrinterUsed = false });
                PrinterBase printer = Util.PosInfo.SavedPrinterList[0];

                Assert.That(new PrinterItem(0, printer.Setting, null, "PRINTLIST").PrinterUsed, Is.False);
                Assert.That(Util.PosInfo.SavedPrinterList[0], Is.SameAs(printer));
            }
            finally
            {
                Util.PosInfo = saved;
            }
        }

        [Test]
        public void EachFormatPrintsItsQuantityWhenItsFlagIsOn()
        {
            var setting = new PrinterSetting
            {
                PrintReceipt = true, PrintReceiptQuantity = 2,
                PrintOrderReceipt = true, PrintOrderReceiptQuantity = 1,
                PrintOrderSheet = false, PrintOrderSheetQuantity = 3,
            };

            Assert.That(Copies(setting, PrintFormat.RECEIPT), Is.EqualTo(2));
            Assert.That(Copies(setting, PrintFormat.ORDERECEIPT), Is.EqualTo(1));
            Assert.That(Copies(setting, PrintFormat.ORDERSHEET), Is.EqualTo(0));
        }

        [Test]
        public void TestPrintsOnceAndADisabledPrinterNothing()
        {
            // The test page ignores the format flags and quantities.
            var setting = new PrinterSetting { PrintReceipt = false, PrintReceiptQuantity = 0 };
            Assert.That(Copies(setting, PrintFormat.TEST), Is.EqualTo(1));

            var disabled = new PrinterSetting { PrinterUsed = false, PrintReceipt = true, PrintReceiptQuantity = 2 };
            Assert.That(Copies(disabled, PrintFormat.RECEIPT), Is.EqualTo(0));
            Assert.That(Copies(disabled, PrintFormat.TEST), Is.EqualTo(0));
        }
    }
}
