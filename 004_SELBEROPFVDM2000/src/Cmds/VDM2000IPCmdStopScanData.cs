/*
 * Sends the "tcpstop_scandata" command and takes any reply as success. It uses variable id 0 and
 * no further objects, and it does not read the response.
 */
using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;
using CWBaseDefinitions;
using CWGenericBase;
using CWIPSDKHTTP;
using SELBERO.DTM.General;


using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.Cmds
{
	[ComVisible(false)]
	public class VDM2000IPCmdStopScanData: 
           SELBERO.PROTOCOL.VDM2000IP.Cmds.VDM2000IPBaseCmd
	{
		private const int CVARSCANDATA = 0;
		
		#region Constructors

		public VDM2000IPCmdStopScanData(BaseBo bo
             ): base(bo, "tcpstop_scandata",	"CmdStopScanData", 0, new int[]{})
		{
		}

		#endregion
		
		protected override bool SetHTTPCmdData(string response)
		{
			bool bOk = false;
			// The response is ignored, so this command cannot fail at this step.
			bOk = true;
			return bOk;			
		}
	}
}
