/*
 * Reads the *_current address, mode, mask and gateway items from a VDM2000 IP device and offers no
 * write request. SetHTTPCmdData parses the reply to GetHTTPCmdData's query. For each of address,
 * mask and gateway it fills a whole-string variable plus four byte variables, and it also stores
 * the mode id. The mode is translated by the ip_mode_current translator registered in the
 * constructor, with a numeric fallback when the translation gives 0.
 */
using SELBERO.PROTOCOL.VDM2000IP.Cmds;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.General;
using System.Collections;
using System.Runtime.InteropServices;
using SELBERO.PF.VDM2000.Dtm;

namespace SELBERO.PF.VDM2000.Cmds
{
    [ComVisible(false)]
    public class VDM2000IPCmdEthernetSetupCurrent : VDM2000IPBaseCmd
    {
        #region Constants
        /// <summary>
        /// Passed to the base constructor as this command's key.
        /// </summary>
        public const string CHASHKEY = "CmdEthernetSetupCurrent";
        /// <summary>
        /// Indices follow the base constructor call. The first address octet id is the leading id,
        /// so it is 0, and the fifteen array ids follow from 1. The three whole-string variables
        /// come last, at 13 to 15.
        /// </summary>
        const int CVARIPADDRESS1 = 0;
        const int CVARIPADDRESS2 = 1;
        const int CVARIPADDRESS3 = 2;
        const int CVARIPADDRESS4 = 3;
        const int CVARIPMODE = 4;
        const int CVARIPSUBNETMASK1 = 5;
        const int CVARIPSUBNETMASK2 = 6;
        const int CVARIPSUBNETMASK3 = 7;
        const int CVARIPSUBNETMASK4 = 8;
        const int CVARIPGATEWAY1 = 9;
        const int CVARIPGATEWAY2 = 10;
        const int CVARIPGATEWAY3 = 11;
        const int CVARIPGATEWAY4 = 12;
        const int CVARIPADDRESS = 13;
        const int CVARIPSUBNETMASK = 14;
        const int CVARIPGATEWAY = 15;
        #endregion

        #region Constructor
        public VDM2000IPCmdEthernetSetupCurrent(BaseBo bo, int varipaddress1, int varipaddress2, int varipaddress3, int varipaddress4, int varipmode, int varipsubnetmask1, int varipsubnetmask2, int varipsubnetmask3, int varipsubnetmask4, int varipgateway1, int varipgateway2, int varipgateway3, int varipgateway4, int varipaddress, int varipsubnetmask, int varipgateway)
            : base(bo, "", VDM2000IPCmdEthernetSetupCurrent.CHASHKEY, varipaddress1, new int[] { varipaddress2, varipaddress3, varipaddress4, varipmode, varipsubnetmask1, varipsubnetmask2, varipsubnetmask3, varipsubnetmask4, varipgateway1, varipgateway2, varipgateway3, varipgateway4, varipaddress, varipsubnetmask, varipgateway })
        {
            CmdEnumTranslator ent;
            // Same name-to-id mapping as for the configured mode (0 static, 1 dhcp, 2 autoip),
            // under the ip_mode_current item name.
            ent = this.AddEnumTranslator("ip_mode_current", 0, "static");
            ent.AddItem(1, "dhcp");
            ent.AddItem(2, "autoip");
        }
        #endregion

        #region VirtualMethods
        protected override bool SetHTTPCmdData(string response)
        {
            bool retval = false;
            Hashtable hashList;
            hashList = GetRepsonseHashList(response);
            if (hashList != null)
            {
                CWGenericBase.CWGenericDataType o = null;
                string data;
                int value;

                // The whole text is stored before splitting, because NextString consumes data
                // through ref and leaves it shortened once the octets have been read.
                data = GetCmdItem(hashList, "ip_address_current", "");
                o = GetObject(CVARIPADDRESS);
                if (o != null)
                {
                    o.Value = data;
                }

                o = GetObject(CVARIPADDRESS1);
                if (o != null)
                {
                    o.Value = ToolFunctions.ToByte(ToolFunctions.NextString(ref data, "."));
                }
                o = GetObject(CVARIPADDRESS2);
                if (o != null)
                {
                    o.Value = ToolFunctions.ToByte(ToolFunctions.NextString(ref data, "."));
                }
                o = GetObject(CVARIPADDRESS3);
                if (o != null)
                {
                    o.Value = ToolFunctions.ToByte(ToolFunctions.NextString(ref data, "."));
                }
                o = GetObject(CVARIPADDRESS4);
                if (o != null)
                {
                    o.Value = ToolFunctions.ToByte(ToolFunctions.NextString(ref data, "."));
                }
                o = GetObject(CVARIPMODE);
                if (o != null)
                {
                    value = GetEnumId(hashList, "ip_mode_current");
                    // When the translation yields 0, the raw item is also accepted as a digit. A
                    // reply of 2 stores 2, and any text matching neither a name nor a digit stores
                    // 0.
                    if (value == 0)
                    {
                        switch (GetCmdItem(hashList, "ip_mode_current", ""))
                        {
                            case "0": value = 0; break;
                            case "1": value = 1; break;
                            case "2": value = 2; break;
                        }
                    }
                    o.Value = value;
                }

                // Mask and gateway repeat the address pattern: the whole string is stored first,
                // then the four octets.
                data = GetCmdItem(hashList, "subnet_mask_current", "");
                o = GetObject(CVARIPSUBNETMASK);
                if (o != null)
                {
                    o.Value = data;
                }

                o = GetObject(CVARIPSUBNETMASK1);
                if (o != null)
                {
                    o.Value = ToolFunctions.ToByte(ToolFunctions.NextString(ref data, "."));
                }
                o = GetObject(CVARIPSUBNETMASK2);
                if (o != null)
                {
                    o.Value = ToolFunctions.ToByte(ToolFunctions.NextString(ref data, "."));
                }
                o = GetObject(CVARIPSUBNETMASK3);
                if (o != null)
                {
                    o.Value = ToolFunctions.ToByte(ToolFunctions.NextString(ref data, "."));
                }
                o = GetObject(CVARIPSUBNETMASK4);
                if (o != null)
                {
                    o.Value = ToolFunctions.ToByte(ToolFunctions.NextString(ref data, "."));
                }

                data = GetCmdItem(hashList, "gateway_current", "");
                o = GetObject(CVARIPGATEWAY);
                if (o != null)
                {
                    o.Value = data;
                }

                o = GetObject(CVARIPGATEWAY1);
                if (o != null)
                {
                    o.Value = ToolFunctions.ToByte(ToolFunctions.NextString(ref data, "."));
                }
                o = GetObject(CVARIPGATEWAY2);
                if (o != null)
                {
                    o.Value = ToolFunctions.ToByte(ToolFunctions.NextString(ref data, "."));
                }
                o = GetObject(CVARIPGATEWAY3);
                if (o != null)
                {
                    o.Value = ToolFunctions.ToByte(ToolFunctions.NextString(ref data, "."));
                }
                o = GetObject(CVARIPGATEWAY4);
                if (o != null)
                {
                    o.Value = ToolFunctions.ToByte(ToolFunctions.NextString(ref data, "."));
                }

                // True whenever the reply gave a table, even if some items were absent.
                retval = true;
            }
            return retval;
        }

        protected override string GetHTTPCmdData()
        {
            // Lists exactly the four items that SetHTTPCmdData reads.
            string retval = "cmd/get_parameter";

            retval += "?list=ip_address_current;ip_mode_current;subnet_mask_current;gateway_current";

            return retval;
        }
        #endregion
    }
}
