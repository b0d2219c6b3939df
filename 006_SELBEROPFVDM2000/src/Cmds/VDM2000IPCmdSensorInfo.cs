/*
 * Reads identification and network details of the sensor in one get_parameter request and spreads
 * the parsed reply over up to ten data items. GetHTTPCmdData builds the list of names, asking for
 * emitter_type only when the business object's parameter list mentions it. SetHTTPCmdData formats
 * each value: the IP address gets a suffix for its addressing mode, and a 12-character MAC becomes
 * hyphen-separated pairs. Any item that GetObject returns null for is skipped. The method reports
 * success if at least one item was filled.
 */
namespace SELBERO.PF.VDM2000.Cmds
{
    using SELBERO.DTM.BusinessObject;
    using SELBERO.PROTOCOL.VDM2000IP.Cmds;
    using CWGenericBase;
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class VDM2000IPCmdSensorInfo : VDM2000IPBaseCmd
    {
        public const string CHASHKEY = "CmdSensorInfo";
        private const int CVARSERIAL = 0;
        private const int CVARIPADDRESS = 1;
        private const int CVARMACADDRESS = 2;
        private const int CVARFIRMWAREVERSION = 3;
        private const int CVARHARDWAREVERSION = 4;
        private const int CVARVENDOR = 5;
        private const int CVARPRODUCT = 6;
        private const int CVARPARTNUMBER = 7;
        private const int CVARDETECTIONVERSION = 8;
        private const int CVAREMITTERTYPE = 9;

        public VDM2000IPCmdSensorInfo(BaseBo bo, int varserial, int varipaddress, int varmacaddress, int varfirmwareversion, int varhardwareversion, int varvendor, int varproduct, int varpartnumber, int vardetectionversion, int varemittertype) : base(bo, "", "CmdSensorInfo", varserial, varipaddress, varmacaddress, varfirmwareversion, varhardwareversion, varvendor, varproduct, varpartnumber, vardetectionversion, varemittertype)
        {
        }

        protected override bool SetHTTPCmdData(string response)
        {
            bool flag = false;
            Hashtable repsonseHashList = VDM2000IPBaseCmd.GetRepsonseHashList(response);
            if (repsonseHashList != null)
            {
                CWGenericBase.CWGenericDataType dataItem = null;
                string cmdItem = "";
                dataItem = base.GetObject(0);
                if (dataItem != null)
                {
                    // Missing text values show as -/- so the displayed field is not left empty.
                    dataItem.Value = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "serial", "-/-");
                    flag = true;
                }
                dataItem = base.GetObject(1);
                if (dataItem != null)
                {
                    string ipModeText = "";
                    // The mode may arrive as a word or as its digit, so both spellings map to the
                    // same suffix. Any other value, or no value, adds no suffix.
                    switch (VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "ip_mode_current", ""))
                    {
                        case "manual":
                        case "0":
                            ipModeText = " (fixed)";
                            break;

                        case "dhcp":
                        case "1":
                            ipModeText = " (DHCP)";
                            break;

                        case "autoip":
                        case "2":
                            ipModeText = " (AutoIp)";
                            break;
                    }
                    // The suffix follows the address text directly, so the stored value reads as
                    // the address followed by, for example, (DHCP).
                    dataItem.Value = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "ip_address_current", "-/-") + ipModeText;
                    flag = true;
                }
                dataItem = base.GetObject(2);
                if (dataItem != null)
                {
                    cmdItem = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "mac_address", "-/-");
                    // Only a 12-character value is reformatted: abcdefghijkl becomes
                    // AB-CD-EF-GH-IJ-KL. Any other length, including the -/- fallback, is stored
                    // as it came.
                    if (cmdItem.Length == 12)
                    {
                        cmdItem = cmdItem.ToUpper();
                        cmdItem = string.Concat(new object[] { cmdItem.Substring(0, 2), "-", cmdItem.Substring(2, 2), "-", cmdItem.Substring(4, 2), "-", cmdItem.Substring(6, 2), "-", cmdItem.Substring(8, 2), "-", cmdItem.Substring(10, 2) });
                    }
                    dataItem.Value = cmdItem;
                    flag = true;
                }
                dataItem = base.GetObject(3);
                if (dataItem != null)
                {
                    cmdItem = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "revision_fw", "-/-");
                    dataItem.Value = cmdItem;
                    flag = true;
                }
                dataItem = base.GetObject(4);
                if (dataItem != null)
                {
                    dataItem.Value = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "revision_hw", "-/-");
                    flag = true;
                }
                dataItem = base.GetObject(5);
                if (dataItem != null)
                {
                    dataItem.Value = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "vendor", "-/-");
                    flag = true;
                }
                dataItem = base.GetObject(6);
                if (dataItem != null)
                {
                    dataItem.Value = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "product", "-/-");
                    flag = true;
                }
                dataItem = base.GetObject(7);
                if (dataItem != null)
                {
                    dataItem.Value = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "part", "-/-");
                    flag = true;
                }
                dataItem = base.GetObject(9);
                if (dataItem != null)
                {
                    // Emitter type falls back to 0 rather than the -/- text the other fields use,
                    // which matters when the key was not requested.
                    dataItem.Value = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "emitter_type", 0);
                    flag = true;
                }
                dataItem = base.GetObject(8);
                if (dataItem != null)
                {
                    dataItem.Value = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "revision_deap", "-/-");
                    flag = true;
                }
            }
            return flag;
        }

        protected override string GetHTTPCmdData()
        {
            string cmd = "cmd/get_parameter";
            // The string at position (0, 12) of the business object is searched as plain text. If
            // it contains emitter_type anywhere, that name joins the request.
            string parameterList = ((CWGenericBase.CWBaseBusinessObject) (base.Bo)).GetObject(0, 12).String;
            cmd = cmd + "?list=serial;ip_address_current;ip_mode_current;mac_address;revision_fw;revision_hw;vendor;product;part";
            if (parameterList.Contains("emitter_type"))
            {
                cmd = cmd + ";emitter_type";
            }
            // revision_deap is requested in every case and always comes last, after the optional
            // emitter_type.
            cmd = cmd + ";revision_deap";
            return cmd;
        }
    }
}
