/*
 * Requests scan data using the command text given to the base constructor, and stores the whole
 * reply, unparsed, in its single data item.
 */
namespace SELBERO.PF.VDM2000.Cmds
{
    using SELBERO.DTM.BusinessObject;
    using SELBERO.PROTOCOL.VDM2000IP.Cmds;
    using CWGenericBase;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class VDM2000IPCmdScanData : VDM2000IPBaseCmd
    {
        private const int CVARSCANDATA = 0;

        public VDM2000IPCmdScanData(BaseBo bo, int varscandata) : base(bo, "tcprequest_scandata", "CmdScanData", varscandata)
        {
        }

        protected override bool SetHTTPCmdData(string response)
        {
            bool flag = false;
            CWGenericBase.CWGenericDataType dataItem = null;
            dataItem = base.GetObject(0);
            if (dataItem != null)
            {
                // The raw reply is kept as it arrived; the result is true whenever item 0 exists.
                dataItem.Value = response;
                flag = true;
            }
            return flag;
        }

        protected override string GetHTTPCmdData()
        {
            // No path or parameter list is built here; base.Cmd is returned unchanged.
            string cmd = base.Cmd;
            return cmd;
        }
    }
}
