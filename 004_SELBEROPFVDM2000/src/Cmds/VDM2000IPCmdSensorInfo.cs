/*
 * Collects identity and network details of the sensor into up to ten data objects from one
 * get_parameter request. Most fields are copied as text with "-/-" when missing. The IP address
 * gets a suffix for its addressing mode, and a twelve-character MAC address is split into
 * dash-separated pairs. The request asks for emitter_type only when the product parameter's text
 * contains that name.
 */
using System;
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
	public class VDM2000IPCmdSensorInfo: 
           SELBERO.PROTOCOL.VDM2000IP.Cmds.VDM2000IPBaseCmd
	{
		public const string CHASHKEY = "CmdSensorInfo";

		/// <summary>
		/// Indexes for GetObject: 0 is the serial variable, and 1 to 9 follow the order of the int
		/// array in the constructor.
		/// </summary>
		private const int CVARSERIAL = 0;
		private const int CVARIPADDRESS = 1;
		private const int CVARMACADDRESS = 2;
		private const int CVARFIRMWAREVERSION = 3;
		private const int CVARHARDWAREVERSION = 4;
		private const int CVARVENDOR = 5;
		private const int CVARPRODUCT = 6;
		private const int CVARPARTNUMBER = 7;
		private const int CVARDETECTIONVERSION = 8;
		private const int CVAREMITTERTYPE = 9;

		#region Constructors

		public VDM2000IPCmdSensorInfo(BaseBo bo,
			                                           int varserial, int varipaddress, int varmacaddress, int varfirmwareversion, int varhardwareversion, int varvendor, int varproduct, int varpartnumber, int vardetectionversion, int varemittertype
                                       ): base(bo, 
			"", 
			"CmdSensorInfo",
			varserial, new int[]{varipaddress, varmacaddress, varfirmwareversion, varhardwareversion, varvendor, varproduct, varpartnumber, vardetectionversion, varemittertype})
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

				string sdata;
				gobject = GetObject(CVARSERIAL);
				if (gobject != null)
				{
					gobject.Value = GetCmdItem(responseparams, "serial", "-/-");
					// Each filled object sets success, so the method returns true if at least one
					// object exists. With no objects it returns false even for a good response.
					bOk = true;
				}
				gobject = GetObject(CVARIPADDRESS);
				if (gobject != null)
				{
					sdata = "";
					string sparam_ip_mode;
					sparam_ip_mode = GetCmdItem(responseparams, "ip_mode_current", "");
					// Both the word and the digit form of each mode are accepted. Any other value,
					// including a missing key, adds no suffix and leaves only the address.
					switch (sparam_ip_mode)
					{
						case "manual":
						case "0":	/*fixed*/
							sdata = " (fixed)";
							break;
						case "dhcp":
						case "1":   /* DHCP */
							sdata = " (DHCP)";
							break;
						case "autoip":
						case "2":	/* AutoIp */
							sdata = " (AutoIp)";
							break;
						default:
							break;
					}
					gobject.Value = GetCmdItem(responseparams, "ip_address_current", "-/-") + sdata;
					bOk = true;
				}
				gobject = GetObject(CVARMACADDRESS);
				if (gobject != null)
				{
					//MAC address format: 0A1B2C3D4E5F -> 0A-1B-2C-3D-4E-5F
					sdata = GetCmdItem(responseparams, "mac_address", "-/-");
					// Only exactly twelve characters are reformatted, after upper-casing; the
					// "-/-" default or any other length is stored unchanged.
					if (sdata.Length == 12)
					{
						sdata = sdata.ToUpper();
						sdata = sdata.Substring(0, 2) + "-" +
							sdata.Substring(2, 2) + "-" + 
							sdata.Substring(4, 2) + "-" +
							sdata.Substring(6, 2) + "-" +
							sdata.Substring(8, 2) + "-" +
							sdata.Substring(10, 2);
					}
					gobject.Value = sdata;
					bOk = true;
				}
				gobject = GetObject(CVARFIRMWAREVERSION);
				if (gobject != null)
				{
					sdata = GetCmdItem(responseparams, "revision_fw", "-/-");
					gobject.Value = sdata; 
					bOk = true;
				}
				gobject = GetObject(CVARHARDWAREVERSION);
				if (gobject != null)
				{
					gobject.Value = GetCmdItem(responseparams, "revision_hw", "-/-");
					bOk = true;
				}
				gobject = GetObject(CVARVENDOR);
				if (gobject != null)
				{
					gobject.Value = GetCmdItem(responseparams, "vendor", "-/-");
					bOk = true;
				}
				gobject = GetObject(CVARPRODUCT);
				if (gobject != null)
				{
					gobject.Value = GetCmdItem(responseparams, "product", "-/-");
					bOk = true;
				}
				gobject = GetObject(CVARPARTNUMBER);
				if (gobject != null)
				{
					gobject.Value = GetCmdItem(responseparams, "part", "-/-");
					bOk = true;
				}


				gobject = GetObject(CVAREMITTERTYPE);
				if (gobject != null)
				{
					// Unlike the other fields, a missing emitter type defaults to the number 0
					// rather than "-/-". This also happens when it was not requested.
					gobject.Value = GetCmdItem(responseparams, "emitter_type", 0);
					bOk = true;
				}

				gobject = GetObject(CVARDETECTIONVERSION);
				if (gobject != null)
				{
					gobject.Value = GetCmdItem(responseparams, "revision_deap", "-/-");
					bOk = true;
				}

			}

			return bOk;			
		}

		protected override string GetHTTPCmdData()
		{
			string data = "cmd/get_parameter";
			// The product parameter from the current dataset is used as a text list of supported
			// names; only a substring check is made on it.
			string supportedparams = ((CWBaseBusinessObject)Bo).GetObject(CWBaseDefinitions.DATASET.DATASET_CURRENT, (int)PARAMETER.PARAMETER_PRODUCT).String;

			data +="?list=" + "serial";
			data += ";ip_address_current";
			data += ";ip_mode_current";
			data += ";mac_address";
			data += ";revision_fw";
			data += ";revision_hw";
			data += ";vendor";
			data += ";product";
			data += ";part";
			// "emitter_type" is added to the list only when that substring is present, so older
			// devices are not asked for it.
			if (supportedparams.Contains("emitter_type"))
				data += ";emitter_type";
			data += ";revision_deap";
			return data;
		}
	}
}
