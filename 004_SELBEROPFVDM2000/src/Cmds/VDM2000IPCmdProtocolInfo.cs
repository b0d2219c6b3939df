/*
 * Reads the device's protocol version with "cmd/get_protocol_info". It stores the version twice:
 * as display text in the first object and as a float in the second. The minor part is always read
 * as hundredths, so "1" and "5" become the text "1.05" and the number 1.05.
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
	public class VDM2000IPCmdProtocolInfo: 
           SELBERO.PROTOCOL.VDM2000IP.Cmds.VDM2000IPBaseCmd
	{
		public const string CHASHKEY = "CmdProtocolInfo";

		private const int CVARPROTVERSION = 0;
		private const int CVARPROTVERSIONNUM = 1;

		#region Constructors

		public VDM2000IPCmdProtocolInfo(BaseBo bo,
			                                           int varprotversion,
																						 int varprotversionnum
                                       ): base(bo, 
			"", 
			"CmdProtocolInfo",
			varprotversion, new int[]{varprotversionnum})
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


				gobject = GetObject(CVARPROTVERSION);
				if (gobject != null)
				{
					CWGenericDataType gobject2 = GetObject(CVARPROTVERSIONNUM);
					float nrevision = 0f;
					// An empty or missing minor version gives the text "-" and adds nothing to the
					// float.
					string srevision = GetCmdItem(responseparams, "version_minor", "");
					if (srevision.Length == 0)
					{
						srevision = "-";
					}
					else
					{
						// A one-digit minor is padded to two digits: "5" becomes "05", then 5 /
						// 10^2 gives 0.05. A two-digit "12" gives 12 / 100 = 0.12.
						if (srevision.Length == 1)
						{
							srevision = "0" + srevision;
						}
						nrevision = ToolFunctions.ToInt(srevision)/(float)System.Math.Pow(10, srevision.Length);
					}

					// Text form: major, a dot, then the padded minor, e.g. "1.05"; a missing major
					// shows as "-".
					gobject.Value = GetCmdItem(responseparams, "version_major", "-") + "." + srevision;
					// Numeric form: the integer major plus the fraction computed above, e.g. 1 +
					// 0.05 = 1.05; a missing major counts as 0.
					gobject2.Value = ToolFunctions.ToInt(GetCmdItem(responseparams, "version_major", "0")) + nrevision; 
					bOk = true;
				}
			}

			return bOk;			
		}

		protected override string GetHTTPCmdData()
		{
			// No query string; the device answers with its protocol fields and SetHTTPCmdData
			// picks out major and minor.
			string data = "cmd/get_protocol_info";
						
			return data;
		}
	}
}
