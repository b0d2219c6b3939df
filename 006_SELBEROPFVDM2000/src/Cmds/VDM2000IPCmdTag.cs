/*
 * Reads and writes two free-text fields of the device, user_tag and user_notes. Reading parses a
 * get_parameter reply and passes each value through DecodeString. Writing passes each item's text
 * through EncodeString and joins the present fields into one set_parameter query. Text therefore
 * goes through the matching codec in both directions.
 */
namespace SELBERO.PF.VDM2000.Cmds
{
    using SELBERO.DTM.BusinessObject;
    using SELBERO.PROTOCOL.VDM2000IP.Cmds;
    using CWGenericBase;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Text;

    [ComVisible(false)]
    public class VDM2000IPCmdTag : VDM2000IPBaseCmd
    {
        public const string CHASHKEY = "CmdTag";
        private const int CVARTAG = 0;
        private const int CVARUSERNOTES = 1;

        public VDM2000IPCmdTag(BaseBo bo, int vartag, int varusernotes) : base(bo, "", "CmdTag", vartag, varusernotes)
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
                // Each item is optional, and the result is true if at least one was filled. When a
                // key is missing, an empty string is what DecodeString receives.
                if (dataItem != null)
                {
                    dataItem.Value = VDM2000IPBaseCmd.DecodeString(VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "user_tag", ""));
                    flag = true;
                }
                dataItem = base.GetObject(1);
                if (dataItem != null)
                {
                    dataItem.Value = VDM2000IPBaseCmd.DecodeString(VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "user_notes", ""));
                    flag = true;
                }
            }
            return flag;
        }

        protected override string GetHTTPCmdData()
        {
            string cmd = "cmd/get_parameter";
            cmd = cmd + "?list=user_tag;user_notes";
            return cmd;
        }

        protected override string GetHTTPWriteCmdData()
        {
            StringBuilder builder = new StringBuilder();
            CWGenericBase.CWGenericDataType dataItem = null;
            dataItem = base.GetObject(0);
            if (dataItem != null)
            {
                if (builder.Length != 0)
                {
                    builder.Append("&");
                }
                builder.Append("user_tag=");
                // The value is converted with ToString and encoded before being appended; the
                // field names and & separators stay outside the encoding.
                builder.Append(VDM2000IPBaseCmd.EncodeString(dataItem.Value.ToString()));
            }
            dataItem = base.GetObject(1);
            if (dataItem != null)
            {
                // The & is added only when user_tag came first, so a lone user_notes starts right
                // after the ?.
                if (builder.Length != 0)
                {
                    builder.Append("&");
                }
                builder.Append("user_notes=");
                builder.Append(VDM2000IPBaseCmd.EncodeString(dataItem.Value.ToString()));
            }
            // Inserting ? first and the path in front of it yields
            // cmd/set_parameter?user_tag=...&user_notes=... With neither item present, only
            // cmd/set_parameter? remains.
            builder.Insert(0, "?");
            builder.Insert(0, "cmd/set_parameter");
            return builder.ToString();
        }
    }
}
