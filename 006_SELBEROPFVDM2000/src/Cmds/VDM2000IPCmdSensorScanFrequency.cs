/*
 * Reads the scan frequency the sensor reports as measured and stores it as whole-number text, or
 * as -/- when the reply has none. GetHTTPCmdData asks for the single parameter, and SetHTTPCmdData
 * formats the answer.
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
    public class VDM2000IPCmdSensorScanFrequency : VDM2000IPBaseCmd
    {
        public const string CHASHKEY = "CmdSensorScanFrequency";
        private const int CVARSCANFREQUENCYMEASURED = 0;

        public VDM2000IPCmdSensorScanFrequency(BaseBo bo, int varscanfrequencymeasured) : base(bo, "", "CmdSensorScanFrequency", varscanfrequencymeasured)
        {
        }

        protected override bool SetHTTPCmdData(string response)
        {
            bool flag = false;
            Hashtable repsonseHashList = VDM2000IPBaseCmd.GetRepsonseHashList(response);
            if (repsonseHashList != null)
            {
                CWGenericBase.CWGenericDataType dataItem = null;
                dataItem = base.GetObject(0);
                if (dataItem != null)
                {
                    string cmdItem = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "scan_frequency_measured", "");
                    // An empty string is also the fallback for a missing key, so an absent value
                    // and an empty one both show as -/-.
                    if (cmdItem == "")
                    {
                        dataItem.Value = "-/-";
                    }
                    else
                    {
                        double measuredFrequency = ToolFunctions.ToUltraDouble(cmdItem);
                        // The 0 format rounds to an integer with no decimal separator, so a parsed
                        // 49.7 is shown as 50.
                        dataItem.Value = measuredFrequency.ToString("0");
                    }
                    // Success depends only on a hash list being returned and the item existing,
                    // not on a value being present.
                    flag = true;
                }
            }
            return flag;
        }

        protected override string GetHTTPCmdData()
        {
            string cmd = "cmd/get_parameter";
            cmd = cmd + "?list=scan_frequency_measured";
            return cmd;
        }
    }
}
