/*
 * Reads the measured scan frequency from the device and stores it as whole-number text, or "-/-"
 * when the device gives no value.
 */
using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;
using CWBaseDefinitions;
using CWGenericBase;
using CWIPSDKHTTP;
using System.Collections;
using SELBERO.DTM.General;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.Cmds
{
	[ComVisible(false)]
	public class VDM2000IPCmdSensorScanFrequency: 
           SELBERO.PROTOCOL.VDM2000IP.Cmds.VDM2000IPBaseCmd
	{
		public const string CHASHKEY = "CmdSensorScanFrequency";

		private const int CVARSCANFREQUENCYMEASURED = 0;

		#region Constructors

		public VDM2000IPCmdSensorScanFrequency(BaseBo bo,
			                                           int varscanfrequencymeasured
                                       ): base(bo, 
			"", 
			"CmdSensorScanFrequency",
			varscanfrequencymeasured, new int[]{})
		{
		}
		#endregion
				
		protected override bool SetHTTPCmdData(string response)
		{
			bool bOk = false;
			Hashtable responseparams = GetRepsonseHashList(response);

			if (responseparams != null)
			{
				CWGenericDataType gobject;
				gobject = GetObject(CVARSCANFREQUENCYMEASURED);
				if (gobject != null)
				{
					string sdata = GetCmdItem(responseparams, "scan_frequency_measured", "");
					// An empty or missing value shows as "-/-" instead of a number.
					if (sdata == "")
					{
						gobject.Value = "-/-";
					}
					else
					{
						// The text is parsed to a double and formatted with no decimals, so "49.6"
						// is stored as "50".
						double nfreq = ToolFunctions.ToUltraDouble(sdata);
						gobject.Value = nfreq.ToString("0");
					}
					// Success only depends on the object existing; a missing value still counts as
					// success.
					bOk = true;
				}
			}

			return bOk;			
		}

		protected override string GetHTTPCmdData()
		{
			string data = "cmd/get_parameter";
				
			data += "?list=" + "scan_frequency_measured";
		
			return data;
		}
	}
}
