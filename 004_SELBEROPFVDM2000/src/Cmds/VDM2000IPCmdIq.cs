/*
 * Reads the four IQ pin modes from the device with one HTTP get command and stores each in its own
 * data object. The constructor registers the names the device can report, and SetHTTPCmdData turns
 * each reported name back into its id through that table. It then stores only three values: 0 for
 * disabled, 1 for input high z, and 2 for every other mode.
 */
using SELBERO.DTM.Cmds;
using SELBERO.DTM.BusinessObject;
using CWBaseDefinitions;
using CWGenericBase;
using System.Collections;
using SELBERO.DTM.General;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.Cmds
{
	[ComVisible(false)]
	public class VDM2000IPCmdIq: 
           SELBERO.PROTOCOL.VDM2000IP.Cmds.VDM2000IPBaseCmd
	{
		public const string CHASHKEY = "CmdIq";

		/// <summary>
		/// Indexes for GetObject: index 0 is the first variable id passed to the base constructor,
		/// and 1 to 3 follow the order of the int array.
		/// </summary>
		private const int CVARIQ1MODE = 0;
		private const int CVARIQ2MODE = 1;
		private const int CVARIQ3MODE = 2;
		private const int CVARIQ4MODE = 3;

		#region Constructors

		public VDM2000IPCmdIq(BaseBo bo,
			                                           int variq1mode, int variq2mode, int variq3mode, int variq4mode
                                       ): base(bo, 
			"", 
			"CmdIq",
			variq1mode, new int[]{variq2mode, variq3mode, variq4mode})
		{
			CmdEnumTranslator enumtranslator;

			// Name/id pairs for "iq_mode"; GetEnumId uses this table to turn the device's text
			// into these numbers.
			enumtranslator = this.AddEnumTranslator("iq_mode", 0, "disabled");
			enumtranslator.AddItem(1, "input_high_z");
			enumtranslator.AddItem(2, "output_push_pull");
			enumtranslator.AddItem(3, "output_p_switching");
			enumtranslator.AddItem(4, "output_n_switching");
		}
		#endregion
				
		protected override bool SetHTTPCmdData(string response)
		{
			bool bOk = false;
			Hashtable responseparams = GetRepsonseHashList(response);

			// When the response can't be parsed into a table, no object is touched and the method
			// returns false.
			if (responseparams != null)
			{
				CWGenericDataType gobject;

				gobject = GetObject(CVARIQ1MODE);
				if (gobject != null)
				{
					// A missing "iq1_mode" key falls back to "disabled", so the stored value is 0.
					int nIQ1_MODE = this.GetEnumId("iq_mode", GetCmdItem(responseparams, "iq1_mode", "disabled"));
					switch (nIQ1_MODE)
					{
						case 0:		//disabled
							gobject.Value = (int)0;
							break;

						case 1:     //input high z
							gobject.Value = (int)1;
							break;

						// Ids 2, 3 and 4 all end here, so an output reported as
						// "output_n_switching" (id 4) is stored as 2, the same as push-pull.
						default:	//output_push_pull
							gobject.Value = (int) 2;
							break;
					}
				}

				gobject = GetObject(CVARIQ2MODE);
				if (gobject != null)
				{
					int nIQ2_MODE = this.GetEnumId("iq_mode", GetCmdItem(responseparams, "iq2_mode", "disabled"));
					switch (nIQ2_MODE)
					{
						case 0:		//disabled
							gobject.Value = (int)0;
							break;

						case 1:     //input high z
							gobject.Value = (int)1;
							break;

						default:	//output_push_pull
							gobject.Value = (int) 2;
							break;
					}
				}

				gobject = GetObject(CVARIQ3MODE);
				if (gobject != null)
				{
					int nIQ3_MODE = this.GetEnumId("iq_mode", GetCmdItem(responseparams, "iq3_mode", "disabled"));
					switch (nIQ3_MODE)
					{
						case 0:		//disabled
							gobject.Value = (int)0;
							break;

						case 1:     //input high z
							gobject.Value = (int)1;
							break;

						default:	//output_push_pull
							gobject.Value = (int) 2;
							break;
					}
				}

				gobject = GetObject(CVARIQ4MODE);
				if (gobject != null)
				{
					int nIQ4_MODE = this.GetEnumId("iq_mode", GetCmdItem(responseparams, "iq4_mode", "disabled"));
					switch (nIQ4_MODE)
					{
						case 0:		//disabled
							gobject.Value = (int)0;
							break;

						case 1:     //input high z
							gobject.Value = (int)1;
							break;

						default:	//output_push_pull
							gobject.Value = (int) 2;
							break;
					}
				}

				// True whenever the response parsed, even if none of the four objects exists.
				bOk = true;
			}

			return bOk;			
		}

		protected override string GetHTTPCmdData()
		{
			string data = "cmd/get_iq_parameter";
			

			// The list has a trailing semicolon, giving "cmd/get_parameter"-style text
			// "cmd/get_iq_parameter?list=iq1_mode;iq2_mode;iq3_mode;iq4_mode;".
			data += "?list=" + "iq1_mode" + ";" + "iq2_mode" + ";" + "iq3_mode" + ";" + "iq4_mode" + ";" ;
		
			return data;
		}
	}
}
