/*
 * Checks that Util.ConvertToDateString gives the same formatted text for a dashed timestamp and
 * for a compact digits-only one of the same moment.
 */
using NUnit.Framework;
using EVTELIN.Src;
using EVTELIN.Src.Dto.Menu;

namespace EVTELIN.Test.print
{
    [TestFixture]
    public class PrintFormatTest
    {
        [Test]
        public void DateType문자열_변환()
        {
            string dashed = "2020-12-18 12:12:12";
            string compact = "20201218121212";

            Assert.That(Util.ConvertToDateString(dashed, "yyyy-MM-dd HH:mm:ss"), Is.EqualTo("2020-12-18 12:12:12"));
            Assert.That(Util.ConvertToDateString(compact, "yyyy-MM-dd HH:mm:ss"), Is.EqualTo("2020-12-18 12:12:12"));
        }
    }
}
