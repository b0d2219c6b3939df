/*
 * Reads and writes three scan settings: samples per scan, scan frequency and scan direction. They
 * go out in one get_parameter request and come back as one set_parameter request. Reading stores
 * the raw numbers and the direction id. When the current scan resolution parameter is between 0
 * and 1.02, writing swaps three particular sample counts for smaller ones before they are sent.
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
	public class VDM2000IPCmdMeasurementSetup: 
           SELBERO.PROTOCOL.VDM2000IP.Cmds.VDM2000IPBaseCmd
	{
		public const string CHASHKEY = "CmdMeasurementSetup";

		private const int CVARSCANRESOLUTION = 0;
		private const int CVARSCANFREQUENCYSETVALUE = 1;
		private const int CVARSCANDIRECTION = 2;

		#region Constructors

		public VDM2000IPCmdMeasurementSetup(BaseBo bo,
			                        int varscanresolution, int varscanfrequencysetvalue, int varscandirection
                                       ): base(bo, 
			"",
			"CmdMeasurementSetup",
			varscanresolution, new int[]{varscanfrequencysetvalue, varscandirection})
		{
			CmdEnumTranslator enumtranslator;

			// "ccw" is id 1 and "cw" is id 0; GetEnumId and GetEnumValue convert through this
			// table in both directions.
			enumtranslator = this.AddEnumTranslator("scan_direction", 1, "ccw");
			enumtranslator.AddItem(0, "cw");
		}
		#endregion
				
		protected override bool SetHTTPCmdData(string response)
		{
			bool bOk = false;
			Hashtable responseparams = GetRepsonseHashList(response);

			if (responseparams != null)
			{
				CWGenericDataType gobject;


				gobject = GetObject(CVARSCANRESOLUTION);
				if (gobject != null)
				{
					// Missing "samples_per_scan" or "scan_frequency" keys default to 0.
					gobject.Value = GetCmdItem(responseparams, "samples_per_scan", 0);
				}


				gobject = GetObject(CVARSCANFREQUENCYSETVALUE);
				if (gobject != null)
				{
					gobject.Value = GetCmdItem(responseparams, "scan_frequency", 0);
				}

				gobject = GetObject(CVARSCANDIRECTION);
				if (gobject != null)
				{
					gobject.Value =  this.GetEnumId(responseparams, "scan_direction");
				}
				// Reported as success once the response parsed, whether or not any object was
				// present.
				bOk = true;
			}

			return bOk;			
		}

		protected override string GetHTTPCmdData()
		{
			string data = "cmd/get_parameter";
				
			data += "?list=" + "samples_per_scan" + ";scan_frequency;scan_direction";
		
			return data;
		}

		protected override string GetHTTPWriteCmdData()
		{
			StringBuilder sb = new StringBuilder();
			CWGenericDataType gobject;

			// Each field is added only if its object exists, and "&" goes in front only when
			// something is already in the builder, so the first field never gets a leading
			// separator.
			gobject = GetObject(CVARSCANRESOLUTION);
			if (gobject != null)
			{
				int nresolution = gobject.Int;
				if (sb.Length != 0)
				{
					sb.Append("&");
				}
				sb.Append("samples_per_scan" + "=");

				// Reads the current scan resolution from the business object's current dataset as
				// a float. This is separate from the sample count being written.
				float scanrevolution = ((CWBaseBusinessObject)Bo).GetObject(CWBaseDefinitions.DATASET.DATASET_CURRENT, (int)PARAMETER.PARAMETER_SCAN_RESOLUTION).Float;
				// Only values strictly between 0 and 1.02 trigger the remap. For example, a
				// resolution of 1.0 with 2100 samples sends 1800. Any sample count other than
				// 1680, 2100 or 2800 passes unchanged.
				if ((scanrevolution > 0.0f) && (scanrevolution < 1.02f))
				{
					//1sec
					switch (nresolution)
					{
						case 1680:
							nresolution = 1440;
							break;
						case 2100:
							nresolution = 1800;
							break;
						case 2800:
							nresolution = 2400;
							break;
					}
				}
				sb.Append(nresolution.ToString());
			}

			gobject = GetObject(CVARSCANFREQUENCYSETVALUE);
			if (gobject != null)
			{
				if (sb.Length != 0)
				{
					sb.Append("&");
				}
				sb.Append("scan_frequency" + "=");
				// The frequency is sent exactly as the object's value formats itself, with no
				// rounding or range check.
				sb.Append(gobject.Value.ToString());
			}

			gobject = GetObject(CVARSCANDIRECTION);
			if (gobject != null)
			{
				if (sb.Length != 0)
				{
					sb.Append("&");
				}
				sb.Append("scan_direction" + "=");
				sb.Append(this.GetEnumValue("scan_direction", gobject.Int));
			}
			// This gives text such as
			// "cmd/set_parameter?samples_per_scan=1800&scan_frequency=...&scan_direction=cw".
			sb.Insert(0, "?");
			sb.Insert(0, "cmd/set_parameter");
			return sb.ToString();
		}
	}
}
