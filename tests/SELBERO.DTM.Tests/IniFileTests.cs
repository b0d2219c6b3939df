using System;
using System.IO;
using SELBERO.DTM.General;
using Xunit;

namespace SELBERO.DTM.Tests
{
    public class IniFileTests
    {
        [Fact]
        public void ReadsValueAndDefault()
        {
            string path = Path.Combine(Path.GetTempPath(), "dtmtest-" + Guid.NewGuid().ToString("N") + ".CFG");
            File.WriteAllText(path, "[EthernetSetup]\r\nConnectTimeoutRetry=5\r\n");
            IniFile ini = new IniFile(path);

            Assert.Equal("5", ini.IniReadValue("ethernetsetup", "connecttimeoutretry", "10"));
            Assert.Equal("90", ini.IniReadValue("ScanDataView", "DefaultRotationAngle", "90"));
        }
    }
}
