/*
 * Reads and writes a VDM2000 IP device's network settings over its HTTP parameter interface:
 * address, mode, subnet mask and gateway. Each dotted address is held as four separate byte
 * variables. Reads split the reply text octet by octet, and writes join the octets back with dots.
 * GetHTTPCmdData builds the query whose reply SetHTTPCmdData parses, and GetHTTPWriteCmdData
 * builds the set request. All three rely on the base class for the response table, the variable
 * objects and the ip_mode translation registered in the constructor. A separate download variable
 * decides, through DownloadSupported, whether writing is offered.
 */
using System.Text;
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
    public class VDM2000IPCmdEthernetSetup : VDM2000IPBaseCmd
    {
        #region Constants
        /// <summary>
        /// Passed to the base constructor as this command's key.
        /// </summary>
        public const string CHASHKEY = "CmdEthernetSetup";
        /// <summary>
        /// Each index is the position of a variable id in the base constructor call. The download
        /// id is the leading id at 0, and the thirteen array ids follow from 1, so reordering
        /// either the constants or the array needs the other to match.
        /// </summary>
        const int CVARDOWNLOAD = 0;
        const int CVARIPADDRESS1 = 1;
        const int CVARIPADDRESS2 = 2;
        const int CVARIPADDRESS3 = 3;
        const int CVARIPADDRESS4 = 4;
        const int CVARIPMODE = 5;
        const int CVARIPSUBNETMASK1 = 6;
        const int CVARIPSUBNETMASK2 = 7;
        const int CVARIPSUBNETMASK3 = 8;
        const int CVARIPSUBNETMASK4 = 9;
        const int CVARIPGATEWAY1 = 10;
        const int CVARIPGATEWAY2 = 11;
        const int CVARIPGATEWAY3 = 12;
        const int CVARIPGATEWAY4 = 13;
        #endregion

        #region Constructor
        /// <summary>
        /// The download id goes to the base class as its leading id, and the other thirteen go in
        /// the array in the order the index constants expect.
        /// </summary>
        public VDM2000IPCmdEthernetSetup(BaseBo bo, int vardownload, int varipaddress1, int varipaddress2, int varipaddress3, int varipaddress4, int varipmode, int varipsubnetmask1, int varipsubnetmask2, int varipsubnetmask3, int varipsubnetmask4, int varipgateway1, int varipgateway2, int varipgateway3, int varipgateway4)
            : base(bo, "", VDM2000IPCmdEthernetSetup.CHASHKEY, vardownload, new int[] { varipaddress1, varipaddress2, varipaddress3, varipaddress4, varipmode, varipsubnetmask1, varipsubnetmask2, varipsubnetmask3, varipsubnetmask4, varipgateway1, varipgateway2, varipgateway3, varipgateway4 })
        {
            CmdEnumTranslator ent;
            // Registers the ip_mode names for both directions: id 0 is static, 1 dhcp and 2
            // autoip. A reply of dhcp is stored as 1, and a stored 2 is written as autoip.
            ent = this.AddEnumTranslator("ip_mode", 0, "static");
            ent.AddItem(1, "dhcp");
            ent.AddItem(2, "autoip");
        }
        #endregion

        #region Properties
        public override bool DownloadSupported
        {
            get
            {
                // The base answer stays in force when the download variable is missing.
                bool retval = base.DownloadSupported;

                CWGenericBase.CWGenericDataType o = null;
                o = GetObject(0);
                if (o != null)
                {
                    // Any non-zero value enables download and overrides the base answer: 1 yields
                    // true and 0 yields false.
                    retval = (o.Int != 0);
                }

                return retval;
            }
        }
        #endregion

        #region VirtualMethods
        protected override bool SetHTTPCmdData(string response)
        {
            bool retval = false;
            Hashtable hashList;
            // The reply is turned into a name-to-text table. A null table makes the method return
            // false without touching any variable.
            hashList = GetRepsonseHashList(response);
            if (hashList != null)
            {
                CWGenericBase.CWGenericDataType o = null;
                string data;

                data = GetCmdItem(hashList, "ip_address", "");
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
                    // Turns the device's mode name into its id through the translator registered
                    // in the constructor.
                    o.Value = GetEnumId(hashList, "ip_mode");
                }
                data = GetCmdItem(hashList, "subnet_mask", "");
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
                // The gateway is split in the same way as the address and mask.
                data = GetCmdItem(hashList, "gateway", "");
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

                // Success only reflects that the reply gave a table; absent items do not make the
                // method fail.
                retval = true;
            }
            return retval;
        }

        protected override string GetHTTPWriteCmdData()
        {
            // The query parameters are built first, and the command path is put in front at the
            // end.
            StringBuilder sb = new StringBuilder();
            CWGenericBase.CWGenericDataType o = null;

            // Each block separates itself from earlier ones with &, so the first block starts
            // without one.
            if (sb.Length != 0)
            {
                sb.Append("&");
            }

            // The mode is sent by name, e.g. a stored 1 becomes ip_mode=dhcp.
            sb.Append("ip_mode=");
            o = GetObject(CVARIPMODE);
            if (o != null)
            {
                sb.Append(GetEnumValue("ip_mode", o.Int));
            }

            if (sb.Length != 0)
            {
                sb.Append("&");
            }

            // A dot follows each of the first three octets, giving ip_address=192.168.1.20. A
            // missing octet variable leaves its part out.
            sb.Append("ip_address=");
            o = GetObject(CVARIPADDRESS1);
            if (o != null)
            {
                sb.Append(o.Value.ToString());
                sb.Append(".");
            }
            o = GetObject(CVARIPADDRESS2);
            if (o != null)
            {
                sb.Append(o.Value.ToString());
                sb.Append(".");
            }
            o = GetObject(CVARIPADDRESS3);
            if (o != null)
            {
                sb.Append(o.Value.ToString());
                sb.Append(".");
            }
            o = GetObject(CVARIPADDRESS4);
            if (o != null)
            {
                sb.Append(o.Value.ToString());
            }

            if (sb.Length != 0)
            {
                sb.Append("&");
            }

            // The mask and gateway below follow the same pattern as the address.
            sb.Append("subnet_mask=");
            o = GetObject(CVARIPSUBNETMASK1);
            if (o != null)
            {
                sb.Append(o.Value.ToString());
                sb.Append(".");
            }
            o = GetObject(CVARIPSUBNETMASK2);
            if (o != null)
            {
                sb.Append(o.Value.ToString());
                sb.Append(".");
            }
            o = GetObject(CVARIPSUBNETMASK3);
            if (o != null)
            {
                sb.Append(o.Value.ToString());
                sb.Append(".");
            }
            o = GetObject(CVARIPSUBNETMASK4);
            if (o != null)
            {
                sb.Append(o.Value.ToString());
            }

            if (sb.Length != 0)
            {
                sb.Append("&");
            }

            sb.Append("gateway=");
            o = GetObject(CVARIPGATEWAY1);
            if (o != null)
            {
                sb.Append(o.Value.ToString());
                sb.Append(".");
            }
            o = GetObject(CVARIPGATEWAY2);
            if (o != null)
            {
                sb.Append(o.Value.ToString());
                sb.Append(".");
            }
            o = GetObject(CVARIPGATEWAY3);
            if (o != null)
            {
                sb.Append(o.Value.ToString());
                sb.Append(".");
            }
            o = GetObject(CVARIPGATEWAY4);
            if (o != null)
            {
                sb.Append(o.Value.ToString());
            }

            // Inserting ? and then the path at position 0 yields
            // cmd/set_parameter?ip_mode=...&ip_address=...&subnet_mask=...&gateway=..., so the two
            // inserts keep this order.
            sb.Insert(0, "?");
            sb.Insert(0, "cmd/set_parameter");

            return sb.ToString();
        }

        protected override string GetHTTPCmdData()
        {
            // The read request names the four items SetHTTPCmdData looks up. A name added here
            // needs a matching lookup there.
            string retval = "cmd/get_parameter";

            retval += "?list=ip_address;ip_mode;subnet_mask;gateway";

            return retval;
        }
        #endregion
    }
}
