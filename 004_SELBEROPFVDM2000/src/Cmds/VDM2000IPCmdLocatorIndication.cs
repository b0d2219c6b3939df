/*
 * Reads and writes one on/off locator indication setting on the device. GetHTTPCmdData asks for it
 * with get_parameter, and SetHTTPCmdData stores the reply as an enum id. GetHTTPWriteCmdData turns
 * the stored id back into its name and sends it with set_parameter.
 */
using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;
using CWBaseDefinitions;
using CWGenericBase;
using CWIPSDKHTTP;
using System.Collections;
using SELBERO.DTM.General;
using System.Text;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.Cmds
{
	[ComVisible(false)]
	public class VDM2000IPCmdLocatorIndication: 
           SELBERO.PROTOCOL.VDM2000IP.Cmds.VDM2000IPBaseCmd
	{
		public const string CHASHKEY = "CmdLocatorIndication";

		private const int CVARLOCATORINDICATION = 0;

		#region Constructors

		public VDM2000IPCmdLocatorIndication(BaseBo bo,
			                                           int varlocatorindication
                                       ): base(bo, 
			"", 
			"CmdLocatorIndication",
			varlocatorindication, new int[]{})
		{
			CmdEnumTranslator enumtranslator;

			// "off" maps to 0 and "on" to 1, both for reading and writing.
			enumtranslator = this.AddEnumTranslator("locator_indication", 0, "off");
			enumtranslator.AddItem(1, "on");
		}
		#endregion
				
		protected override string GetHTTPCmdData()
		{
			string data = "cmd/get_parameter";
				
			data += "?list=" + "locator_indication";
		
			return data;
		}

		protected override bool SetHTTPCmdData(string response)
		{
			bool bOk = false;
			Hashtable responseparams = GetRepsonseHashList(response);

			if (responseparams != null)
			{
				CWGenericDataType gobject;
				gobject = GetObject(CVARLOCATORINDICATION);
				if (gobject != null)
				{
					// Returns true only when the data object exists; a parsed response alone is
					// not enough.
					gobject.Value = this.GetEnumId(responseparams, "locator_indication");
					bOk = true;
				}
			}

			return bOk;			
		}

		protected override string GetHTTPWriteCmdData()
		{
			StringBuilder sb = new StringBuilder();
			CWGenericDataType gobject;

			gobject = GetObject(CVARLOCATORINDICATION);
			if (gobject != null)
			{
				if (sb.Length != 0)
				{
					sb.Append("&");
				}
				sb.Append("locator_indication" + "=");
				// The stored int is turned back into its name, so a value of 1 is sent as "on".
				sb.Append(this.GetEnumValue("locator_indication", gobject.Int));
			}

			// Both inserts go to position 0, so the command must be inserted last to end up in
			// front, e.g. "cmd/set_parameter?locator_indication=on".
			sb.Insert(0, "?");
			sb.Insert(0, "cmd/set_parameter");
			return sb.ToString();
		}
	}
}
