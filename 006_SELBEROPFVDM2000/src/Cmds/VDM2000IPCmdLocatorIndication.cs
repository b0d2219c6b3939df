/*
 * Reads and writes a VDM2000 IP device's on/off locator indication through one enum variable,
 * translated by the locator_indication names 0 off and 1 on. GetHTTPCmdData requests the item,
 * SetHTTPCmdData stores its id, and GetHTTPWriteCmdData sends it back by name.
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
    public class VDM2000IPCmdLocatorIndication : VDM2000IPBaseCmd
    {
        #region Constants
        public const string CHASHKEY = "CmdLocatorIndication";
        /// <summary>
        /// The single variable id is the leading id in the base constructor call, so it is index 0,
        /// and the array is empty.
        /// </summary>
        const int CVARLOCATORINDICATION = 0;
        #endregion

        #region Constructor
        public VDM2000IPCmdLocatorIndication(BaseBo bo, int varlocatorindication)
            : base(bo, "", VDM2000IPCmdLocatorIndication.CHASHKEY, varlocatorindication,new int[0])
        {
            CmdEnumTranslator ent;
            ent = this.AddEnumTranslator("locator_indication", 0, "off");
            ent.AddItem(1, "on");
        }
        #endregion

        #region VirtualMethods
        protected override string GetHTTPCmdData()
        {
            string retval = "cmd/get_parameter";

            retval += "?list=locator_indication";

            return retval;
        }

        protected override bool SetHTTPCmdData(string response)
        {
            bool retval = false;
            Hashtable hashList;
            hashList = GetRepsonseHashList(response);
            if (hashList != null)
            {
                CWGenericBase.CWGenericDataType o = null;
                o = GetObject(CVARLOCATORINDICATION);
                if (o != null)
                {
                    o.Value = GetEnumId(hashList, "locator_indication");
                    // Success also requires the variable to exist: a missing variable returns
                    // false even for a valid reply.
                    retval = true;

                }
            }
            return retval;
        }

        protected override string GetHTTPWriteCmdData()
        {
            StringBuilder sb = new StringBuilder();
            CWGenericBase.CWGenericDataType o = null;

            o = GetObject(CVARLOCATORINDICATION);
            if (o != null)
            {
                if (sb.Length != 0)
                {
                    sb.Append("&");
                }

                sb.Append("locator_indication=");
                sb.Append(GetEnumValue("locator_indication", o.Int));
            }

            // A stored 1 produces cmd/set_parameter?locator_indication=on. Without the variable,
            // only cmd/set_parameter? is returned.
            sb.Insert(0, "?");
            sb.Insert(0, "cmd/set_parameter");

            return sb.ToString();
        }
        #endregion
    }
}
