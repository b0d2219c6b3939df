using System.Collections;
using SELBERO.PROTOCOL.VDM2000IP.Cmds;
using Xunit;

namespace SELBERO.DTM.Tests
{
    public class ReplyParsingTests
    {
        [Fact]
        public void EmptyReplyMeansNoConnection()
        {
            // Even an empty reply produces error items: the text "no connection" and the code -1.
            Hashtable resp = VDM2000IPBaseCmd.GetRepsonseHashList("");

            Assert.Equal("no connection", VDM2000IPBaseCmd.GetCmdItem(resp, "error_text", ""));
            Assert.Equal(-1, VDM2000IPBaseCmd.GetCmdItem(resp, "error_code", 0));
        }
    }
}
