using System.Collections;
using SELBERO.PROTOCOL.VDM2000IP.Cmds;
using Xunit;

namespace SELBERO.DTM.Tests
{
    public class ReplyParsingTests
    {
        [Fact]
        public void ReplyGivesScalarsArraysAndErrorCode()
        {
            string reply = "{\r\n\"product\":\"R2000\",\r\n\"parameters\":[\r\n\"serial\",\r\n\"mac_address\"\r\n],\r\n\"error_code\":0,\r\n\"error_text\":\"success\"\r\n}";
            Hashtable resp = VDM2000IPBaseCmd.GetRepsonseHashList(reply);

            Assert.Equal("R2000", VDM2000IPBaseCmd.GetCmdItem(resp, "product", ""));
            Assert.Equal(new[] { "serial", "mac_address" }, VDM2000IPBaseCmd.GetCmdItemList(resp, "parameters"));
            Assert.Equal(0, VDM2000IPBaseCmd.GetCmdItem(resp, "error_code", -1));
        }

        [Fact]
        public void EmptyReplyMeansNoConnection()
        {
            Hashtable resp = VDM2000IPBaseCmd.GetRepsonseHashList("");

            Assert.Equal("no connection", VDM2000IPBaseCmd.GetCmdItem(resp, "error_text", ""));
            Assert.Equal(-1, VDM2000IPBaseCmd.GetCmdItem(resp, "error_code", 0));
        }
    }
}
