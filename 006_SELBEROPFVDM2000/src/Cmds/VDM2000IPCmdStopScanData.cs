/*
 * Wraps the tcpstop_scandata command text, passing one variable index of 0. Any reply is accepted
 * as success without being read.
 */
namespace SELBERO.PF.VDM2000.Cmds
{
    using SELBERO.DTM.BusinessObject;
    using SELBERO.PROTOCOL.VDM2000IP.Cmds;
    using CWGenericBase;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class VDM2000IPCmdStopScanData : VDM2000IPBaseCmd
    {
        private const int CVARSCANDATA = 0;

        public VDM2000IPCmdStopScanData(BaseBo bo) : base(bo, "tcpstop_scandata", "CmdStopScanData", 0)
        {
        }

        protected override bool SetHTTPCmdData(string response)
        {
            bool flag = false;
            flag = true;
            return flag;
        }
    }
}
