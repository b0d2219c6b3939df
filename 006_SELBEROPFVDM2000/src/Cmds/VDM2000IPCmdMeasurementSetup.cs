/*
 * Reads and writes three scan settings of the device: samples per scan, scan frequency and scan
 * direction. The constructor registers a text translation for scan_direction. SetHTTPCmdData fills
 * up to three data items from a parsed get_parameter reply, and GetHTTPCmdData supplies that read
 * request. GetHTTPWriteCmdData turns the same items back into a set_parameter query string. Each
 * data item is optional: if GetObject returns null for one, it is neither read nor written.
 */
namespace SELBERO.PF.VDM2000.Cmds
{
    using SELBERO.DTM.BusinessObject;
    using SELBERO.DTM.Cmds;
    using SELBERO.PROTOCOL.VDM2000IP.Cmds;
    using CWGenericBase;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Text;

    [ComVisible(false)]
    public class VDM2000IPCmdMeasurementSetup : VDM2000IPBaseCmd
    {
        public const string CHASHKEY = "CmdMeasurementSetup";
        private const int CVARSCANRESOLUTION = 0;
        private const int CVARSCANFREQUENCYSETVALUE = 1;
        private const int CVARSCANDIRECTION = 2;

        public VDM2000IPCmdMeasurementSetup(BaseBo bo, int varscanresolution, int varscanfrequencysetvalue, int varscandirection) : base(bo, "", "CmdMeasurementSetup", varscanresolution, varscanfrequencysetvalue, varscandirection)
        {
            // Id 1 is paired with the text ccw and id 0 with cw. Reads map the reply text to an
            // id, and writes map the stored id back to text.
            CmdEnumTranslator translator = null;
            translator = base.AddEnumTranslator("scan_direction", 1, "ccw");
            translator.AddItem(0, "cw");
        }

        protected override bool SetHTTPCmdData(string response)
        {
            bool flag = false;
            // If the reply yields no hash list, no item changes and the method returns false.
            // Otherwise it returns true, even when every item is missing.
            Hashtable repsonseHashList = VDM2000IPBaseCmd.GetRepsonseHashList(response);
            if (repsonseHashList != null)
            {
                CWGenericBase.CWGenericDataType dataItem = null;
                dataItem = base.GetObject(0);
                if (dataItem != null)
                {
                    // The 0 passed here is the fallback for a missing key, used for both numeric
                    // settings.
                    dataItem.Value = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "samples_per_scan", 0);
                }
                dataItem = base.GetObject(1);
                if (dataItem != null)
                {
                    dataItem.Value = VDM2000IPBaseCmd.GetCmdItem(repsonseHashList, "scan_frequency", 0);
                }
                dataItem = base.GetObject(2);
                if (dataItem != null)
                {
                    dataItem.Value = base.GetEnumId(repsonseHashList, "scan_direction");
                }
                flag = true;
            }
            return flag;
        }

        protected override string GetHTTPCmdData()
        {
            string cmd = "cmd/get_parameter";
            // The three names share one semicolon-separated list parameter, and SetHTTPCmdData
            // reads the reply back under the same names.
            cmd = cmd + "?list=samples_per_scan;scan_frequency;scan_direction";
            return cmd;
        }

        protected override string GetHTTPWriteCmdData()
        {
            StringBuilder builder = new StringBuilder();
            CWGenericBase.CWGenericDataType dataItem = null;
            dataItem = base.GetObject(0);
            if (dataItem != null)
            {
                int samplesPerScan = dataItem.Int;
                // The builder is still empty for the first field, so no separator is added here.
                // Later fields add & only when something precedes them.
                if (builder.Length != 0)
                {
                    builder.Append("&");
                }
                builder.Append("samples_per_scan=");
                // The float at position (0, 13) of the business object decides whether the sample
                // count is rewritten before sending.
                float datasetValue = ((CWGenericBase.CWBaseBusinessObject) (base.Bo)).GetObject(0, 13).Float;
                // The count is replaced only when that value lies strictly between 0 and 1.02 and
                // the count is one of three set values: 1680 becomes 1440, 2100 becomes 1800 and
                // 2800 becomes 2400. Any other count, or a value of 0 or of 1.02 and above, is
                // sent as stored.
                if (((datasetValue > 0f) && (datasetValue < 1.02f)) && (((samplesPerScan == 0x690) || (samplesPerScan == 0x834)) || (samplesPerScan == 0xaf0)))
                {
                    if (samplesPerScan == 0x690)
                    {
                        samplesPerScan = 0x5a0;
                    }
                    else if (samplesPerScan == 0x834)
                    {
                        samplesPerScan = 0x708;
                    }
                    else
                    {
                        samplesPerScan = 0x960;
                    }
                }
                builder.Append(samplesPerScan.ToString());
            }
            dataItem = base.GetObject(1);
            if (dataItem != null)
            {
                if (builder.Length != 0)
                {
                    builder.Append("&");
                }
                builder.Append("scan_frequency=");
                // The frequency is sent as its Value text, with none of the enum or count handling
                // the other two fields get.
                builder.Append(dataItem.Value.ToString());
            }
            dataItem = base.GetObject(2);
            if (dataItem != null)
            {
                if (builder.Length != 0)
                {
                    builder.Append("&");
                }
                builder.Append("scan_direction=");
                builder.Append(base.GetEnumValue("scan_direction", dataItem.Int));
            }
            // The ? is inserted first and the path in front of it, giving
            // cmd/set_parameter?samples_per_scan=...&scan_frequency=...&scan_direction=... With no
            // items present, only cmd/set_parameter? remains.
            builder.Insert(0, "?");
            builder.Insert(0, "cmd/set_parameter");
            return builder.ToString();
        }
    }
}
