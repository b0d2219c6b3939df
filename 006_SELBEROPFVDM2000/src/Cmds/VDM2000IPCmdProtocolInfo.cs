/*
 * Fetches the device protocol version and stores it twice: as display text major.minor and as a
 * single number. SetHTTPCmdData fills both items, but only when the text item exists.
 * GetHTTPCmdData issues the plain get_protocol_info request.
 */
namespace SELBERO.PF.VDM2000.Cmds
{
    using SELBERO.DTM.BusinessObject;
    using SELBERO.DTM.General;
    using SELBERO.PROTOCOL.VDM2000IP.Cmds;
    using CWGenericBase;
    using System.Collections;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class VDM2000IPCmdProtocolInfo : VDM2000IPBaseCmd
    {
        public const string CHASHKEY = "CmdProtocolInfo";
        private const int CVARPROTVERSION = 0;
        private const int CVARPROTVERSIONNUM = 1;

        public VDM2000IPCmdProtocolInfo(BaseBo bo, int varprotversion, int varprotversionnum) : base(bo, "", "CmdProtocolInfo", varprotversion, varprotversionnum)
        {
        }

        protected override bool SetHTTPCmdData(string response)
        {
            bool flag = false;
            Hashtable repsonseHashList = VDM2000IPBaseCmd.GetRepsonseHashList(response);
            if (repsonseHashList != null)
            {
                CWGenericBase.CWGenericDataType versionItem = null;
                versionItem = base.GetObject(0);
                if (versionItem != null)
                {
                    CWGenericBase.CWGenericDataType versionNumberItem = base.GetObject(1);
                    float minorValue = 0f;
                    string minor = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "version_minor", "");
                    // An empty minor part shows as - in the text and adds nothing to the number.
                    if (minor.Length == 0)
                    {
                        minor = "-";
                    }
                    else
                    {
                        // A single digit is padded so it reads as hundredths, since the divisor is
                        // 10 to the power of the digit count. Minor 5 becomes 05 and adds 0.05, 12
                        // adds 0.12, and 123 adds 0.123.
                        if (minor.Length == 1)
                        {
                            minor = "0" + minor;
                        }
                        minorValue = ToolFunctions.ToInt(minor) / (float)System.Math.Pow(10, minor.Length);
                    }
                    versionItem.Value = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "version_major", "-") + "." + minor;
                    // Major 2 with minor 5 gives the text 2.05 and the number 2.05. A missing
                    // major gives - in the text and 0 in the number.
                    versionNumberItem.Value = ToolFunctions.ToInt(VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "version_major", "0")) + minorValue;
                    flag = true;
                }
            }
            return flag;
        }

        protected override string GetHTTPCmdData()
        {
            string cmd = "cmd/get_protocol_info";
            return cmd;
        }
    }
}
