/*
 * Asks the device for a block of scan data and stores the whole response string in one data
 * object. The request is the base class's Cmd text, "tcprequest_scandata" as passed to the
 * constructor, with a packet_type query added.
 */
using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.General;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.Cmds
{
	[ComVisible(false)]
	public class VDM2000IPCmdScanData: 
           SELBERO.PROTOCOL.VDM2000IP.Cmds.VDM2000IPBaseCmd
	{
		private const int CVARSCANDATA = 0;
		
		#region Constructors

		public VDM2000IPCmdScanData(BaseBo bo,
			                                           int varscandata
             ): base(bo, "tcprequest_scandata",	"CmdScanData",varscandata, new int[]{})
		{
		}
		#endregion
				
		protected override bool SetHTTPCmdData(string response)
		{
			bool bOk = false;
			CWGenericDataType gobject;
			gobject = GetObject(CVARSCANDATA);
			if (gobject != null)
			{
				// The response is stored as is, with no parsing, so readers of this object get the
				// raw reply.
				gobject.Value = response;
				bOk = true;
			}
			return bOk;			
		}

		protected override string GetHTTPCmdData()
		{
			string data = Cmd; 
			// The packet type value is added to the request unchanged.
			data += "?packet_type=0xd043";		
			return data;
		}
		
	}
}
