/*
 * Builds and keeps the parameter dataset of one scanning sensor: OnInitializeDataset registers the
 * variables, the print tree and the device commands, and OnInitializeFinished restores per-user
 * view settings from the registry and runs the change handlers once. User edits enter through
 * WriteGUIValue, which mirrors live-view and editor view settings while sync is on, stores
 * registry-backed values and turns button writes into device transactions. Responses return
 * through OnTransactionResponse, which gathers errors into m_ErrorList for the block that
 * OnTransactionBlockStateChange opens and reports, and counts scan frequency timeouts toward a
 * disconnect. StartDownload pauses the two cyclic readers, and the end of a write block resumes
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.DeviceDescription;
using SELBERO.PF.VDM2000;
using SELBERO.PF.VDM2000.Cmds;
using SELBERO.PF.VDM2000.DeviceDescription;
using SELBERO.DTM.General;
using SELBERO.DTM.Printing;
using SELBERO.PROTOCOL.VDM2000IP.Cmds;
using SELBERO.PROTOCOL.VDM2000IP.Communication;

namespace SELBERO.PF.VDM2000.Dtm
{
	/// <summary>
	/// Business object for the device, built on BaseBo through the On... overrides, GetObject and
	/// AddObjectInt. Variables are addressed by (int)VAR ids in one of two datasets: INPUT_OBJ
	/// holds the values edited in the tool, and DEVICE holds the values read from the sensor.
	/// Several checks here read the DEVICE copy, while the combo lists and handlers write the
	/// INPUT_OBJ copy.
	/// </summary>
	[ComVisible(false)]
	public class DtmBo : BaseBo
	{

		#region Attribute

		/// <summary>
		/// Registry key below HKEY_CURRENT_USER for the view settings kept outside the DTM data.
		/// Every DtmBo uses the same key, so these settings follow the Windows user rather than the
		/// device instance. The value names are the VAR member names as strings, so renaming a VAR
		/// member leaves its stored value behind.
		/// </summary>
		private const string REG_KEY_PATH = "SOFTWARE\\EXAMPLESENSORS\\DTMS\\SoldeNor";

		/// <summary>
		/// Polls the scan data command and sends the stop command. It is created in
		/// OnInitializeDataset, paused through Download(true) in StartDownload, resumed when a
		/// write block ends, and disposed in OnRelease.
		/// </summary>
		private DtmCyclicDataReader m_CyclicDataReader;
		/// <summary>
		/// Collects error texts and command warnings for the current read or write transaction
		/// block. OnTransactionBlockStateChange replaces it with an empty builder when a block
		/// starts and reports its text when the block ends. It stays null until the first block
		/// starts.
		/// </summary>
		private StringBuilder m_ErrorList;
		/// <summary>
		/// Polls m_ScanFrequencyCmd and is paused and resumed together with m_CyclicDataReader.
		/// </summary>
		private DtmCyclicCmdReader m_CyclicScanFrequencyReader;
		/// <summary>
		/// The scan frequency command. OnTransactionResponse compares response Hashkeys with its
		/// Hashkey to find the responses whose timeouts count toward a disconnect.
		/// </summary>
		private VDM2000IPBaseCmd m_ScanFrequencyCmd;
		/// <summary>
		/// Number of timed-out scan frequency responses since the last reset. OnCommunicationSet
		/// sets it back to 0, and so does reaching m_CommunicationTimeoutRetryMax. Responses
		/// without a timeout leave it unchanged, so it counts timeouts in total, not in a row.
		/// </summary>
		private int m_CommunicationTimeoutRetryCount;
		/// <summary>
		/// Kept so that a write of VarLocatorIndication can send this command's write transaction
		/// directly from WriteGUIValue.
		/// </summary>
		private VDM2000IPCmdLocatorIndication m_CmdLocatorIndication;
		/// <summary>
		/// Live-view view settings, in the same order as m_EditorVariableList. The two lists are
		/// paired by index into m_LiveViewMergeVariable.
		/// </summary>
		private List<int> m_LiveViewVariableList;
		/// <summary>
		/// Ids whose values live in the registry as well as in the dataset. They are loaded in
		/// OnInitializeFinished and written on each accepted GUI change and after a reset to
		/// defaults.
		/// </summary>
		private List<int> m_RegistryVariableList;
		/// <summary>
		/// Outline-editor view settings, paired by index with m_LiveViewVariableList, so both lists
		/// must keep the same length and order.
		/// </summary>
		private List<int> m_EditorVariableList;
		/// <summary>
		/// Maps each live-view id to its editor partner and each editor id back to its live-view
		/// partner. It is built in OnInitializeDataset from the two lists. Dictionary.Add throws on
		/// a repeated key, so an id may appear only once and in only one of the lists.
		/// </summary>
		private Dictionary<int, int> m_LiveViewMergeVariable;
		/// <summary>
		/// Number of scan frequency timeouts that leads to a disconnect. It is 10 unless the
		/// ConnectTimeoutRetry entry of the EthernetSetup section in the configuration file gives
		/// another value. A negative value turns the counting off, and 0 or 1 disconnects on the
		/// first timeout.
		/// </summary>
		private int m_CommunicationTimeoutRetryMax = 10;
		#endregion Attribute

		#region Constructor

		/// <summary>
		/// Passes the data path and true to BaseBo. All dataset setup happens later, in
		/// OnInitializeDataset, not here.
		/// </summary>
		public DtmBo(String datapath) : base(datapath, true)
		{
		}

		#endregion Constructor

		#region private methods
		/// <summary>
		/// Rebuilds the input signal combo list, the 'id=text|id=text' string in
		/// VarComboListInputSignal that LogOperation_PreparePrint also reads. The placeholders
		/// %Q1%..%Q4% take the channel user tags and %F1%..%F4% take the field names, so the list
		/// has to be rebuilt whenever one of those changes. Example: with VarChannelUserTag1 set to
		/// 'Door', the entry '16=I/Q1: %Q1%' becomes '16=I/Q1: Door'.
		/// </summary>
		private void UpdateInputSignalValues()
		{
			// The ids are the values stored in VarInputSignal*; their defaults of 16
			// to 19 select I/Q1 to I/Q4. A translated text must keep the same ids and
			// placeholders, or stored inputs show the wrong names.
			string enumitems = GetLangString(VAR.LabelComboListInputSignal.ToString(), "0=None|48=Field 1: %F1%|49=Field 2: %F2%|50=Field 3: %F3%|51=Field 4: %F4%|16=I/Q1: %Q1%|17=I/Q2: %Q2%|18=I/Q3: %Q3%|19=I/Q4: %Q4%|1=System Error Flag");
			// An empty tag or name leaves its entry ending right after the colon, for example
			// '17=I/Q2: '.
			enumitems = enumitems.Replace("%Q1%", GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelUserTag1).String);
			enumitems = enumitems.Replace("%Q2%", GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelUserTag2).String);
			enumitems = enumitems.Replace("%Q3%", GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelUserTag3).String);
			enumitems = enumitems.Replace("%Q4%", GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelUserTag4).String);
			enumitems = enumitems.Replace("%F1%", GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldName1).String);
			enumitems = enumitems.Replace("%F2%", GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldName2).String);
			enumitems = enumitems.Replace("%F3%", GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldName3).String);
			enumitems = enumitems.Replace("%F4%", GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldName4).String);
			// Only the INPUT_OBJ copy is written. The list is registered as non-persistent, so it
			// is rebuilt on each start rather than stored.
			GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarComboListInputSignal).Value = enumitems;
		}

		/// <summary>
		/// Rebuilds VarComboListDisplayMode from the localized VarDisplayMode items. When the
		/// device parameter list is known and lacks hmi_static_text_1, the localized 'not
		/// supported' suffix is appended to the off_standby, output_state and measurement_results
		/// entries. The ids, the order and all other entries stay as the language resource gives
		/// them.
		/// </summary>
		private void UpdateDisplayModeValues()
		{
			// Reads the DEVICE copy, which is the list reported by the sensor, not an edited
			// value.
			string hmi_items = GetObject(CWBaseDefinitions.DATASET.DEVICE, (int)VAR.VarParameterList).String;
			string except = "";
			string enumitems = "";
			// An empty or null list means the device has not been read yet, so nothing is marked.
			// Only a non-empty list that lacks the key marks modes.
			if (!string.IsNullOrEmpty(hmi_items) && !hmi_items.Contains("hmi_static_text_1"))
			{
				except = GetLangString(VAR.LabelDisplayModeNotSupported.ToString(), "(Feature not supported by device)");
			}
			List<SELBERO.DTM.Language.DianavLocEnumItem> items = DianavLoc.GetEnumItems(VAR.VarDisplayMode.ToString(), "GLOBAL");
			foreach (SELBERO.DTM.Language.DianavLocEnumItem item in items)
			{
				// Builds 'id=text' pairs joined by '|', with no separator before the first pair.
				// Two items give 'idA=textA|idB=textB'.
				enumitems += (enumitems == "" ? "" : "|") + item.Id + "=" + item.Text;
				if (except != "")
				{
					// These are the same three modes that PrepareDownload questions before a
					// download when hmi_static_text_1 is missing.
					if ((item.Id == (int)HMI_Display_Mode.off_standby) || (item.Id == (int)HMI_Display_Mode.output_state) || (item.Id == (int)HMI_Display_Mode.measurement_results))
					{
						enumitems += " " + except;
					}
				}
			}
			// Only the choice list changes here. A VarDisplayMode value already set to a marked
			// mode is kept, and PrepareDownload asks about it later.
			GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarComboListDisplayMode).Value = enumitems;
		}

		/// <summary>
		/// Builds the scan resolution list as "id=text|id=text" from the localized items, keeping
		/// only the ids the device family allows, in the order the language resource lists them.
		/// Devices with family "3" (VarDeviceHD) get the shorter list, which starts at 8400. A
		/// reported protocol version below 1.02 marks 1680, 2100 and 2800 with "(N/A)".
		/// </summary>
		private void UpdateScanResolutionValues()
		{
			bool isHD = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarDeviceHD).Int == 1;
			string widthError = "";
			string enumitems = "";
			List<int> allowed = null;
			// VarProtocolVersionNum is handed to VDM2000IPCmdProtocolInfo.
			// ProtocolVersionNum_Changed calls this method again when the DEVICE copy changes, so
			// the marks follow the version once it arrives.
			float version = GetObject(CWBaseDefinitions.DATASET.DEVICE, (int)VAR.VarProtocolVersionNum).Float;
			// A version of 0 is the value before the device has reported one, so nothing is marked.
			if (version > 0 && version < 1.02f)
			{
				widthError = "(N/A)";
			}
			if (isHD)
			{
				// The HD list is the non-HD list without its four largest values, 25200, 16800,
				// 12600 and 10080. The remaining values are the same and in the same order.
				allowed = new List<int>(new int[] { 8400, 7200, 6300, 5600, 5040, 4200, 3600, 2800, 2400, 2100, 1800, 1680, 1440, 1200, 900, 800, 720, 600, 480, 450, 400, 360, 240, 180, 144, 120, 90, 72 });
			}
			else
			{
				allowed = new List<int>(new int[] { 25200, 16800, 12600, 10080, 8400, 7200, 6300, 5600, 5040, 4200, 3600, 2800, 2400, 2100, 1800, 1680, 1440, 1200, 900, 800, 720, 600, 480, 450, 400, 360, 240, 180, 144, 120, 90, 72 });
			}
			List<SELBERO.DTM.Language.DianavLocEnumItem> items = DianavLoc.GetEnumItems(VAR.VarScanResolution.ToString(), "GLOBAL");
			foreach (SELBERO.DTM.Language.DianavLocEnumItem item in items)
			{
				// The result follows the order of the language resource, not the order of this
				// list. A resource item whose id is not allowed is dropped, and an allowed id
				// without a resource item never appears. Example: on a device reporting version
				// 1.01, the 2800 item becomes '2800=text (N/A)'.
				if (allowed.Contains(item.Id))
				{
					enumitems += (enumitems == "" ? "" : "|") + item.Id + "=" + item.Text;
					if ((widthError != "") && ((item.Id == 1680) || (item.Id == 2100) || (item.Id == 2800)))
					{
						enumitems += " " + widthError;
					}
				}
			}
			GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarComboListScanResolution).Value = enumitems;
			// Keeps the warning in step with a newly reported version.
			ScanResolution_Changed(null);
		}

		/// <summary>
		/// Loads a bitmap file for the device display logo and stores its converted form in
		/// VarStaticLogo. A load exception is reported through the error event with the file name
		/// and the exception text, and the method returns without touching the logo. The same
		/// happens for an image that is not 1 bit per pixel indexed or not exactly 252 by 24.
		/// </summary>
		private void LoadDeviceBitmap(string filename)
		{
			Bitmap bitmap = null;
			try
			{
				// The Bitmap constructor throws for a missing file and for data it cannot read as
				// an image, and the catch handles both cases in the same way.
				bitmap = new Bitmap(filename);
			}
			catch (Exception e)
			{
				// The file name and the exception message travel as one '|'-separated argument to
				// the localized message.
				string errmsg = GetLangStringMsg(VAR.MsgErrorOnLoadingBitmap.ToString(), filename + "|" + e.Message);
				DTMModule.Events.OnErrorMessage(errmsg);
				return;
			}
			// Format1bppIndexed is a two-entry palette image. The size must match exactly, so a
			// larger or smaller image is refused rather than scaled.
			if ((bitmap.PixelFormat != PixelFormat.Format1bppIndexed) || (!(bitmap.PhysicalDimension.Width == 252)) || (bitmap.PhysicalDimension.Height != 24))
			{
				string errmsg = GetLangStringMsg(VAR.MsgBitmapFormatNotSupported.ToString(), filename);
				DTMModule.Events.OnErrorMessage(errmsg);
				return;
			}
			// VDM2000IPCmdHMIDisplaySetup receives VarStaticLogo in OnInitializeDataset, and its
			// static GetBitmap produces the value stored here, so the stored value and the command
			// use the same encoding.
			GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarStaticLogo).Value = VDM2000IPCmdHMIDisplaySetup.GetBitmap(bitmap);
		}

		#endregion private methods

		#region Overridden methods

		/// <summary>
		/// Runs before a download and returns false to cancel it. After the base checks pass, the
		/// user is asked to confirm two settings the connected device may not support. The first is
		/// a display mode that needs hmi_static_text_1 in the device parameter list. The second is
		/// a scan resolution of 1680, 2100 or 2800 on a device reporting a protocol version above 0
		/// and below 1.02. Answering No to either question cancels.
		/// </summary>
		public override bool PrepareDownload()
		{
			// A false base result skips both questions and is returned unchanged.
			bool result = base.PrepareDownload();
			if (result)
			{
				// obj is null when VarDisplayMode is not in the dataset, and then the display mode
				// check is skipped.
				CWGenericBase.CWGenericDataType obj = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarDisplayMode);
				if (obj != null)
				{
					int displaymode = obj.Int;
					if ((displaymode == (int)HMI_Display_Mode.off_standby) || (displaymode == (int)HMI_Display_Mode.output_state) || (displaymode == (int)HMI_Display_Mode.measurement_results))
					{
						string hmi_items = GetObject(CWBaseDefinitions.DATASET.DEVICE, (int)VAR.VarParameterList).String;
						// Unlike UpdateDisplayModeValues, this check treats an empty parameter
						// list as lacking hmi_static_text_1. The question is therefore also asked
						// before the device list has been read.
						if (!hmi_items.Contains("hmi_static_text_1"))
						{
							string msg = GetLangString(VAR.MsgDisplayModeNotSupported.ToString(), "The connected device does not support the selected HMI display mode '%s'. Do you want to continue (using a default value)?");
							// %s becomes the localized text of the selected display mode.
							msg = msg.Replace("%s", DTMModule.Resource.GetResourceEnumItem(VAR.VarDisplayMode.ToString(), displaymode));
							// Yes is the preselected button, and result stays true only if the
							// user picks Yes.
							result = (DTMModule.Dialog.FdtMessageBox(msg, CWBaseDefinitions.MSGBOXTYPE.MSGBOXWARN, CWBaseDefinitions.MSGBOXBTNGROUP.MSGBOXYESNO, CWBaseDefinitions.MSGBOXBTN.MSGBOXYES) == CWBaseDefinitions.MSGBOXBTN.MSGBOXYES);
						}
					}
				}
			}
			if (result)
			{
				// This is reached only if the display mode question did not already cancel, so a
				// No there means no second question.
				float version = GetObject(CWBaseDefinitions.DATASET.DEVICE, (int)VAR.VarProtocolVersionNum).Float;
				int resolution = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarScanResolution).Int;
				// Same rule as ScanResolution_Changed, where version 0 means the version has not
				// been read yet and is not treated as old. Example: version 1.01 with resolution
				// 2100 asks; version 1.02, or version 0 with the same resolution, does not.
				if ((version > 0) && (version < 1.02f) && ((resolution == 1680) || (resolution == 2100) || (resolution == 2800)))
				{
					string msg = GetLangString(VAR.MsgScanResolutionNotSupported.ToString(), "The connected device does not support the selected Samples / Angular resolution '%s'. Do you want to continue (using the next smallest value)?");
					msg = msg.Replace("%s", DTMModule.Resource.GetResourceEnumItem(VAR.VarScanResolution.ToString(), resolution));
					result = (DTMModule.Dialog.FdtMessageBox(msg, CWBaseDefinitions.MSGBOXTYPE.MSGBOXWARN, CWBaseDefinitions.MSGBOXBTNGROUP.MSGBOXYESNO, CWBaseDefinitions.MSGBOXBTN.MSGBOXYES) == CWBaseDefinitions.MSGBOXBTN.MSGBOXYES);
				}
			}
			return result;

		}

		/// <summary>
		/// After the base resets the dataset, writes the reset values of the registry-backed
		/// settings to the registry. OnInitializeFinished loads those values over the dataset on
		/// the next start, so without this step the old values would come back.
		/// </summary>
		public override void OnResetAllVariablesToDefault()
		{
			base.OnResetAllVariablesToDefault();
			CWGenericBase.CWGenericDataType obj = null;
			// Only ids that are both in a view list and in m_RegistryVariableList are written. The
			// live-view offsets, zoom and rotation belong to the view list but have no registry
			// entry, so they are skipped.
			foreach (int id in m_LiveViewVariableList)
			{
				if (m_RegistryVariableList.Contains(id))
				{
					obj = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, id);
					// The registry stores ints, so the reset value is converted with
					// Convert.ToInt32.
					ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, ((VAR)id).ToString(), Convert.ToInt32(obj.Value));
				}
			}
			obj = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarRefreshRate);
			// VarRefreshRate, VarEditorSyncSettings and the two legend flags are kept in the
			// registry but are in neither view list, so they are written one by one, under the
			// object's Name.
			ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, obj.Name, Convert.ToInt32(obj.Value));
			foreach (int id in m_EditorVariableList)
			{
				if (m_RegistryVariableList.Contains(id))
				{
					obj = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, id);
					ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, ((VAR)id).ToString(), Convert.ToInt32(obj.Value));
				}
			}
			obj = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarEditorSyncSettings);
			ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, obj.Name, Convert.ToInt32(obj.Value));
			obj = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarShowLegendLiveView);
			ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, obj.Name, Convert.ToInt32(obj.Value));
			obj = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarShowLegend);
			ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, obj.Name, Convert.ToInt32(obj.Value));
			obj = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.ActionResetToDefault);
			// Writes 1 and then 0, so the value goes through a change to 1 and ends back at its
			// registered default of 0.
			obj.Value = 1;
			obj.Value = 0;
		}

		/// <summary>
		/// Starts each new communication with a zero timeout count, so timeouts from an earlier
		/// connection do not count toward the next disconnect.
		/// </summary>
		protected override void OnCommunicationSet()
		{
			m_CommunicationTimeoutRetryCount = 0;
			base.OnCommunicationSet();
		}

		#endregion Overridden methods

		#region SDK implementation

		/// <summary>
		/// Registers the whole dataset, the print menu tree and the device commands for one device
		/// description. An exception anywhere is caught at the end and only traced, which leaves
		/// every registration after the failing one undone. devdesc must be a
		/// VDM2000DeviceDescriptor: any other type makes the as-cast null, and the first member
		/// access throws into that catch.
		/// </summary>
		protected override void OnInitializeDataset(DeviceDescriptor devdesc)
		{
			try
			{
				Tracer.TraceIn();
				VDM2000DeviceDescriptor VDM2000DevDesc = devdesc as VDM2000DeviceDescriptor;
				// Configuration file in the DTM data path. Only the ConnectTimeoutRetry setting is
				// read from it here.
				string cfgfilename = Path.Combine(DTMModule.DtmDataPath, "R2000.CFG");
				IniFile cfg = new IniFile(cfgfilename);
				bool isDFSLS = false;
				bool isDFS = false;
				try
				{
					// A missing entry gives the default "10". If reading or converting throws, the
					// empty catch keeps the field's previous value, which is 10 on a new object.
					m_CommunicationTimeoutRetryMax = ToolFunctions.ToInt(cfg.IniReadValue("EthernetSetup", "ConnectTimeoutRetry", "10"));
				}
				catch
				{
				}
				// A device description without families leaves isDFS false. VarDeviceHD is then 0,
				// and the full resolution list is used.
				if (VDM2000DevDesc.DeviceFamily != null)
				{
					foreach (string devfam in VDM2000DevDesc.DeviceFamily)
					{
						if (devfam == "3")
						{
							isDFS = true;
							break;
						}
					}
				}
				AddObjectInt((int)VAR.VarValidateVariable, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarLastValidationFailVariable, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				SetValidationVariables((int)VAR.VarValidateVariable, (int)VAR.VarLastValidationFailVariable);
				// Device Info
				AddObjectInt((int)VAR.VarDeviceName, devdesc.DeviceName, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarDeviceProductName, devdesc.DeviceName, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, false);
				AddObjectInt((int)VAR.VarDevicePicture, devdesc.DevicePicture, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				// VarDeviceHD carries the family check to UpdateScanResolutionValues. It is
				// non-persistent, so it is derived again from the device description on every
				// initialization.
				AddObjectInt((int)VAR.VarDeviceHD, isDFS ? 1 : 0, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarMaxZoomLevel, VDM2000DevDesc.MaxZoomLevel, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarMinZoomLevel, VDM2000DevDesc.MinZoomLevel, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarDefaultZoomLevel, VDM2000DevDesc.DefaultZoomLevel, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.ActionResetToDefault, 0, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				// ParameterList_Changed adjusts the HMI controls once the device reports its
				// parameter list into the DEVICE copy.
				AddObjectInt((int)VAR.VarParameterList, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, ParameterList_Changed, enumReadOnlyHandling.NORMAL, false, false, "");
				AddObjectInt((int)VAR.ButtonDownload, 0, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.SUPERVISOR_ACCESS, true, false, null);
				AddObjectInt((int)VAR.ButtonUpload, 0, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.SUPERVISOR_ACCESS, true, false, null);
				AddObjectInt((int)VAR.ButtonDefault, 0, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.NORMAL, true, false, null);
				AddObjectInt((int)VAR.VarScanDirection, 1, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, enumReadOnlyHandling.NORMAL, true, false, null);
				AddObjectInt((int)VAR.VarDtmVersion, "1.2.2.1", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarDtmBuildDate, DtmConsts.CDEV_DATE.ToShortDateString(), "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.LabelTempInfoUnit, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				// Sensor objects
				AddObjectInt((int)VAR.VarDeviceManufacturer, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, false, false, "-/-");
				AddObjectInt((int)VAR.VarDevicePartNumber, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, false, false, "-/-");
				AddObjectInt((int)VAR.VarDeviceSerial, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, false, false, "-/-");
				AddObjectInt((int)VAR.VarDeviceMACAddress, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, false, false, "-/-");
				AddObjectInt((int)VAR.VarDeviceIPAddress, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, false, false, "-/-");
				AddObjectInt((int)VAR.VarDeviceSensorTemperature, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, false, false, "-/-");
				AddObjectInt((int)VAR.VarTag, devdesc.DeviceName, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, enumReadOnlyHandling.NORMAL, true, true, null, enumExtensionVariable.TAG);
				AddObjectInt((int)VAR.VarUserNotes, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.LabelDownLoadStartedVerification, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				// IP-Setting
				AddObjectInt((int)VAR.VarIPDownload, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarIPMode, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarIPAddress, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, true);
				// Each octet triggers IPAddress_Changed, which rebuilds the dotted VarIPAddress
				// string. That string is non-persistent and is rebuilt after loading by
				// OnPersistentDataLoaded. The subnet mask and gateway groups below work the same
				// way.
				AddObjectInt((int)VAR.VarIPAddress1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, IPAddress_Changed, true);
				AddObjectInt((int)VAR.VarIPAddress2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, IPAddress_Changed, true);
				AddObjectInt((int)VAR.VarIPAddress3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, IPAddress_Changed, true);
				AddObjectInt((int)VAR.VarIPAddress4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, IPAddress_Changed, true);
				AddObjectInt((int)VAR.VarIPSubnetMask, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarIPSubnetMask1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, IPSubNetMask_Changed, true);
				AddObjectInt((int)VAR.VarIPSubnetMask2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, IPSubNetMask_Changed, true);
				AddObjectInt((int)VAR.VarIPSubnetMask3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, IPSubNetMask_Changed, true);
				AddObjectInt((int)VAR.VarIPSubnetMask4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, IPSubNetMask_Changed, true);
				AddObjectInt((int)VAR.VarIPGateway, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarIPGateway1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, IPGateway_Changed, true);
				AddObjectInt((int)VAR.VarIPGateway2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, IPGateway_Changed, true);
				AddObjectInt((int)VAR.VarIPGateway3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, IPGateway_Changed, true);
				AddObjectInt((int)VAR.VarIPGateway4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, IPGateway_Changed, true);
				// The ...Current variables show the settings the device reports and read '-/-'
				// until then. Their ids go to VDM2000IPCmdEthernetSetupCurrent at the end of this
				// method.
				AddObjectInt((int)VAR.VarIPModeCurrent, 0, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, 0);
				AddObjectInt((int)VAR.VarIPAddressCurrent, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.VarIPAddressCurrent1, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.VarIPAddressCurrent2, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.VarIPAddressCurrent3, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.VarIPAddressCurrent4, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.VarIPSubnetMaskCurrent, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.VarIPSubnetMaskCurrent1, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.VarIPSubnetMaskCurrent2, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.VarIPSubnetMaskCurrent3, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.VarIPSubnetMaskCurrent4, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.VarIPGatewayCurrent, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.VarIPGatewayCurrent1, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.VarIPGatewayCurrent2, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.VarIPGatewayCurrent3, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.VarIPGatewayCurrent4, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, true, false, "-/-");
				AddObjectInt((int)VAR.ButtonRebootDevice, 0, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.SUPERVISOR_ACCESS, false);
				AddObjectInt((int)VAR.VarOriginalIPAddress, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				// Scan-Setting
				AddObjectInt((int)VAR.VarScanFrequencyResolution, 1, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFilterType, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarComboListScanResolution, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				// ScanResolution_Changed sets this variable, and FeatureNotSupported_Changed turns
				// its value into validity for the hint.
				AddObjectInt((int)VAR.VarScanResolutionFeatureNotSupported, 0, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, false, FeatureNotSupported_Changed, false);
				// Default 25200. ScanResolution_Changed evaluates the unsupported flag again
				// whenever another resolution is chosen.
				AddObjectInt((int)VAR.VarScanResolution, 25200, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, ScanResolution_Changed, true);
				AddObjectInt((int)VAR.VarScanFrequencyMeasuredValue, "-/-", "Hz", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, false, false, "-/-");
				AddObjectInt((int)VAR.VarScanFrequencySetValue, 50, "Hz", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				// Detection Field Setup
				AddObjectInt((int)VAR.LabelFieldNameLabel, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.LabelFieldName2Label, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.LabelFieldName3Label, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.LabelFieldName4Label, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarNumberOfFields, 1, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarSelectedDetectionField, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarSelectedDetectionFieldValues, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				// Field names feed the field selector list and the %F1%..%F4% placeholders of the
				// input signal list through SelectedDetectionFieldValues_Changed.
				AddObjectInt((int)VAR.VarFieldName1, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, SelectedDetectionFieldValues_Changed, true);
				AddObjectInt((int)VAR.VarFieldName2, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, SelectedDetectionFieldValues_Changed, true);
				AddObjectInt((int)VAR.VarFieldName3, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, SelectedDetectionFieldValues_Changed, true);
				AddObjectInt((int)VAR.VarFieldName4, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, SelectedDetectionFieldValues_Changed, true);
				// Field outlines. On each accepted GUI write, WriteGUIValue derives
				// VarFieldDataNumPoints* and VarFieldDataNumPointsDisplay* from them.
				AddObjectInt((int)VAR.VarFieldData1, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, enumReadOnlyHandling.NORMAL, true, true, "");
				AddObjectInt((int)VAR.VarFieldData2, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, enumReadOnlyHandling.NORMAL, true, true, "");
				AddObjectInt((int)VAR.VarFieldData3, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, enumReadOnlyHandling.NORMAL, true, true, "");
				AddObjectInt((int)VAR.VarFieldData4, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, enumReadOnlyHandling.NORMAL, true, true, "");
				AddObjectInt((int)VAR.VarFieldDataNumPoints1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldDataNumPoints2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldDataNumPoints3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldDataNumPoints4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				// 'empty' is the same text WriteGUIValue writes when a field has no points.
				AddObjectInt((int)VAR.VarFieldDataNumPointsDisplay1, "empty", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldDataNumPointsDisplay2, "empty", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldDataNumPointsDisplay3, "empty", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldDataNumPointsDisplay4, "empty", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldColor1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldColor2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldColor3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldColor4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldEnabled1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldEnabled2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldEnabled3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldEnabled4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				// FieldAlgorithm_Changed decides which size, shadow and evaluation settings of the
				// field are valid, and whether VarFieldEnabled* can be edited.
				AddObjectInt((int)VAR.VarFieldAlgorithm1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, FieldAlgorithm_Changed, true);
				AddObjectInt((int)VAR.VarFieldAlgorithm2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, FieldAlgorithm_Changed, true);
				AddObjectInt((int)VAR.VarFieldAlgorithm3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, FieldAlgorithm_Changed, true);
				AddObjectInt((int)VAR.VarFieldAlgorithm4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, FieldAlgorithm_Changed, true);
				// FieldObjectSize_Changed copies this value into VarFieldObjectFieldSize* and
				// VarFieldObjectGapSize*. Those two are non-persistent and always derived from it.
				AddObjectInt((int)VAR.VarFieldObjectSize1, 10, "cm", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, FieldObjectSize_Changed, true);
				AddObjectInt((int)VAR.VarFieldObjectSize2, 10, "cm", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, FieldObjectSize_Changed, true);
				AddObjectInt((int)VAR.VarFieldObjectSize3, 10, "cm", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, FieldObjectSize_Changed, true);
				AddObjectInt((int)VAR.VarFieldObjectSize4, 10, "cm", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, FieldObjectSize_Changed, true);
				AddObjectInt((int)VAR.VarFieldObjectFieldSize1, 10, "cm", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldObjectFieldSize2, 10, "cm", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldObjectFieldSize3, 10, "cm", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldObjectFieldSize4, 10, "cm", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldObjectGapSize1, 10, "cm", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldObjectGapSize2, 10, "cm", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldObjectGapSize3, 10, "cm", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldObjectGapSize4, 10, "cm", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldShadowThresholdEnable1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldShadowThresholdEnable2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldShadowThresholdEnable3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldShadowThresholdEnable4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldShadowThreshold1, 1, "scans", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldShadowThreshold2, 1, "scans", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldShadowThreshold3, 1, "scans", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldShadowThreshold4, 1, "scans", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldEvaluateEnable1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldEvaluateEnable2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldEvaluateEnable3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldEvaluateEnable4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldEvaluation1, 1, "scans", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldEvaluation2, 1, "scans", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldEvaluation3, 1, "scans", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldEvaluation4, 1, "scans", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				// Output-Setting
				AddObjectInt((int)VAR.VarChannelNumOfSignals1Label, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarChannelNumOfSignals2Label, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarChannelNumOfSignals3Label, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarChannelNumOfSignals4Label, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarSelectedChannel, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarSelectedChannelValues, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				// Channel user tags feed the channel selector list and the %Q1%..%Q4% placeholders
				// through SelectedChannelValues_Changed.
				AddObjectInt((int)VAR.VarChannelUserTag1, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, SelectedChannelValues_Changed, true);
				AddObjectInt((int)VAR.VarChannelUserTag2, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, SelectedChannelValues_Changed, true);
				AddObjectInt((int)VAR.VarChannelUserTag3, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, SelectedChannelValues_Changed, true);
				AddObjectInt((int)VAR.VarChannelUserTag4, "", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, SelectedChannelValues_Changed, true);
				// ChannelIOMode_Changed makes the channel's logic signal settings editable only in
				// LogicSignal mode.
				AddObjectInt((int)VAR.VarChannelIOMode1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, ChannelIOMode_Changed, enumReadOnlyHandling.NORMAL, true, true, 0);
				AddObjectInt((int)VAR.VarChannelIOMode2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, ChannelIOMode_Changed, enumReadOnlyHandling.NORMAL, true, true, 0);
				AddObjectInt((int)VAR.VarChannelIOMode3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, ChannelIOMode_Changed, enumReadOnlyHandling.NORMAL, true, true, 0);
				AddObjectInt((int)VAR.VarChannelIOMode4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, ChannelIOMode_Changed, enumReadOnlyHandling.NORMAL, true, true, 0);
				AddObjectInt((int)VAR.VarChannelNumOfSignals1, 1, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelNumOfSignals2, 1, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelNumOfSignals3, 1, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelNumOfSignals4, 1, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelOutputPolarity1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelOutputPolarity2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelOutputPolarity3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelOutputPolarity4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelPulseExtension1, 100, "ms", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelPulseExtension2, 100, "ms", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelPulseExtension3, 100, "ms", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelPulseExtension4, 100, "ms", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelOutputFunctionality1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelOutputFunctionality2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelOutputFunctionality3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarChannelOutputFunctionality4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarComboListInputSignal, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarPrintLogOperation1, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarPrintLogOperation2, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarPrintLogOperation3, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarPrintLogOperation4, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				// VarInputSignalA_B and VarInputInvertA_B belong to input A of channel B.
				// LogOperation_PreparePrint reaches inputs 2 to 4 by adding to the id of input 1,
				// so inputs 1 to 4 of each channel must keep consecutive VAR ids.
				AddObjectInt((int)VAR.VarInputSignal1_1, 16, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal2_1, 17, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal3_1, 18, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal4_1, 19, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert1_1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert2_1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert3_1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert4_1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal1_2, 16, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal2_2, 17, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal3_2, 18, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal4_2, 19, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert1_2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert2_2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert3_2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert4_2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal1_3, 16, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal2_3, 17, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal3_3, 18, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal4_3, 19, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert1_3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert2_3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert3_3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert4_3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal1_4, 16, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal2_4, 17, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal3_4, 18, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputSignal4_4, 19, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert1_4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert2_4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert3_4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputInvert4_4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				// Per channel, LogOperation_PreparePrint prints VarInputLogOp12 between inputs 1
				// and 2, VarInputLogOp34 between inputs 3 and 4, and VarInputLogOp1234 between the
				// two pairs. It steps to the next operation by adding 1, so the three ids must be
				// consecutive in VAR.
				AddObjectInt((int)VAR.VarInputLogOp12_1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputLogOp34_1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputLogOp1234_1, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputLogOp12_2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputLogOp34_2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputLogOp1234_2, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputLogOp12_3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputLogOp34_3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputLogOp1234_3, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputLogOp12_4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputLogOp34_4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarInputLogOp1234_4, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				// ScanSetting
				AddObjectInt((int)VAR.VarScanDataInfo, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarRawScanData, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				// The refresh rate comes from the registry, with 50 when no value is stored.
				// WriteGUIValue and the reset write it back there.
				AddObjectInt((int)VAR.VarRefreshRate, ToolFunctions.GetRegValue(Registry.CurrentUser, REG_KEY_PATH, VAR.VarRefreshRate.ToString(), 50), "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				// 1 means scan data is read cyclically. A GUI write of 0 pauses
				// m_CyclicDataReader, and as a non-persistent variable it starts at 1 again on
				// each initialization.
				AddObjectInt((int)VAR.VarCyclicReadScanData, 1, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.NORMAL, false);
				// Like the outline editor's below: the view keeps its default zoom for -999, so a new DTM
				// starts centred at the default zoom.
				AddObjectInt((int)VAR.VarCenterOffsetX, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarZoomFactor, -999, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarRotationAngle, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarCenterOffsetY, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				// ScanAveraging_Changed keeps the averaging mode read-only while averaging is 0,
				// and ScanPointDecimation_Changed does the same for the decimation mode.
				AddObjectInt((int)VAR.VarScanAveraging, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, ScanAveraging_Changed, true);
				AddObjectInt((int)VAR.VarScanAveragingMode, 2, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarScanPointDecimation, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, ScanPointDecimation_Changed, true);
				AddObjectInt((int)VAR.VarScanPointDecimationMode, 2, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				// Display settings of the scan data view and of the outline editor, each page with its
				// own set.
				AddObjectInt((int)VAR.VarCartesianCoordinates, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarPolarCoordinates, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarRotateCoordinateSystem, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarPointDrawMode, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarShowInvalidScanPoints, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarShowReflector, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarShowEchoScale, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarEditorCartesianCoordinates, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarEditorPolarCoordinates, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarEditorRotateCoordinateSystem, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarEditorPointDrawMode, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarEditorShowInvalidScanPoints, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarEditorShowReflector, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarEditorShowEchoScale, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarEditorRayToCursor, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarSnapValue, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				// Registry Value
				m_RegistryVariableList = new List<int>();
				// Not persistent, because OnInitializeFinished sets it from the registry.
				// VarSyncSettings is overwritten there from this value.
				AddObjectInt((int)VAR.VarEditorSyncSettings, 0, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				// WriteGUIValue keeps the two sync flags equal, whichever one the GUI writes.
				AddObjectInt((int)VAR.VarSyncSettings, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, false);
				// The outline editor keeps its default zoom for -999 and takes offsets as they are, so
				// a new DTM starts centred at the default zoom.
				AddObjectInt((int)VAR.VarEditorCenterOffsetX, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarEditorZoomFactor, -999, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarEditorRotationAngle, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarEditorCenterOffsetY, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarShowGrid, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarUserLevel, 1, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarDisplayAdvancedMode, 1, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarShowValues, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldsMinDistance, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldsMinDistanceMetricPrefix, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldsMinDistanceMetricUnit, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarShowLegend, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				// These nine ids are loaded from the registry in OnInitializeFinished, over
				// whatever the DTM data held for them.
				m_RegistryVariableList.Add((int)VAR.VarEditorSyncSettings);
				m_RegistryVariableList.Add((int)VAR.VarShowGrid);
				m_RegistryVariableList.Add((int)VAR.VarUserLevel);
				m_RegistryVariableList.Add((int)VAR.VarDisplayAdvancedMode);
				m_RegistryVariableList.Add((int)VAR.VarShowValues);
				m_RegistryVariableList.Add((int)VAR.VarFieldsMinDistance);
				m_RegistryVariableList.Add((int)VAR.VarFieldsMinDistanceMetricUnit);
				m_RegistryVariableList.Add((int)VAR.VarFieldsMinDistanceMetricPrefix);
				m_RegistryVariableList.Add((int)VAR.VarShowLegend);
				m_EditorVariableList = new List<int>();
				// Entry i of this list pairs with entry i of m_LiveViewVariableList below. For
				// example, VarShowGrid pairs with VarShowGridLiveView, and VarEditorZoomFactor
				// pairs with VarZoomFactor.
				m_EditorVariableList.Add((int)VAR.VarShowGrid);
				m_EditorVariableList.Add((int)VAR.VarUserLevel);
				m_EditorVariableList.Add((int)VAR.VarDisplayAdvancedMode);
				m_EditorVariableList.Add((int)VAR.VarShowValues);
				m_EditorVariableList.Add((int)VAR.VarFieldsMinDistance);
				m_EditorVariableList.Add((int)VAR.VarFieldsMinDistanceMetricUnit);
				m_EditorVariableList.Add((int)VAR.VarFieldsMinDistanceMetricPrefix);
				m_EditorVariableList.Add((int)VAR.VarEditorCenterOffsetX);
				m_EditorVariableList.Add((int)VAR.VarEditorZoomFactor);
				m_EditorVariableList.Add((int)VAR.VarEditorRotationAngle);
				m_EditorVariableList.Add((int)VAR.VarEditorCenterOffsetY);
				// LiveView settings
				AddObjectInt((int)VAR.VarShowGridLiveView, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarUserLevelLiveView, 1, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarDisplayAdvancedModeLiveView, 1, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarShowValuesLiveView, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldsMinDistanceLiveView, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldsMinDistanceMetricPrefixLiveView, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarFieldsMinDistanceMetricUnitLiveView, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				// These are the live-view counterparts that also have registry entries. The
				// live-view offsets, zoom and rotation do not, so they are kept only in the DTM
				// data.
				m_RegistryVariableList.Add((int)VAR.VarShowGridLiveView);
				m_RegistryVariableList.Add((int)VAR.VarUserLevelLiveView);
				m_RegistryVariableList.Add((int)VAR.VarDisplayAdvancedModeLiveView);
				m_RegistryVariableList.Add((int)VAR.VarShowValuesLiveView);
				m_RegistryVariableList.Add((int)VAR.VarFieldsMinDistanceLiveView);
				m_RegistryVariableList.Add((int)VAR.VarFieldsMinDistanceMetricUnitLiveView);
				m_RegistryVariableList.Add((int)VAR.VarFieldsMinDistanceMetricPrefixLiveView);
				// LiveView and Editor merge variables
				m_LiveViewVariableList = new List<int>();
				m_LiveViewVariableList.Add((int)VAR.VarShowGridLiveView);
				m_LiveViewVariableList.Add((int)VAR.VarUserLevelLiveView);
				m_LiveViewVariableList.Add((int)VAR.VarDisplayAdvancedModeLiveView);
				m_LiveViewVariableList.Add((int)VAR.VarShowValuesLiveView);
				m_LiveViewVariableList.Add((int)VAR.VarFieldsMinDistanceLiveView);
				m_LiveViewVariableList.Add((int)VAR.VarFieldsMinDistanceMetricUnitLiveView);
				m_LiveViewVariableList.Add((int)VAR.VarFieldsMinDistanceMetricPrefixLiveView);
				m_LiveViewVariableList.Add((int)VAR.VarCenterOffsetX);
				m_LiveViewVariableList.Add((int)VAR.VarZoomFactor);
				m_LiveViewVariableList.Add((int)VAR.VarRotationAngle);
				m_LiveViewVariableList.Add((int)VAR.VarCenterOffsetY);
				m_LiveViewMergeVariable = new Dictionary<int, int>();
				// Both directions are added, so m_LiveViewMergeVariable[x] gives the partner of x
				// whichever list x is in. The loop runs over the live-view count and indexes the
				// editor list with the same i, so a shorter editor list throws here and the catch
				// below ends initialization.
				for (int i = 0; i < m_LiveViewVariableList.Count; i++)
				{
					m_LiveViewMergeVariable.Add(m_LiveViewVariableList[i], m_EditorVariableList[i]);
					m_LiveViewMergeVariable.Add(m_EditorVariableList[i], m_LiveViewVariableList[i]);
				}
				// VarShowLegendLiveView has a registry entry but stays out of the paired lists, so
				// it is never mirrored to VarShowLegend.
				AddObjectInt((int)VAR.VarShowLegendLiveView, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				m_RegistryVariableList.Add((int)VAR.VarShowLegendLiveView);
				// HMI-Setting
				AddObjectInt((int)VAR.VarHMIDisplayImages, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				// The *FeatureNotSupported variables hold 0 or 1. ParameterList_Changed sets them
				// in the DEVICE dataset from the reported parameter list.
				AddObjectInt((int)VAR.VarParameterLockFeatureNotSupported, 0, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, false, FeatureNotSupported_Changed, enumReadOnlyHandling.NORMAL, false, false, 0);
				AddObjectInt((int)VAR.VarDisplayModeFeatureNotSupported, 0, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, false, FeatureNotSupported_Changed, enumReadOnlyHandling.NORMAL, false, false, 0);
				AddObjectInt((int)VAR.VarDisplayMode, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarComboListDisplayMode, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.VarDisplayLanguage, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarLocalControl, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarParameterLock, 0, "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarStaticText1, "Example Sensors", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.VarStaticText2, "R2000", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.LabelStaticText, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.LabelDisplayBitmap, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				// Default logo, in the same encoded form that LoadDeviceBitmap stores.
				AddObjectInt((int)VAR.VarStaticLogo, "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4IAz4IAz4IAz4IAz4IAz4IAz4IAz4P8z4P8z4P8z4PEg4PEg4PEgYPEgYPEgYPEgIPEgIPMyIPMzIPMzIPMzIPMzIPMzIPMzIPMzIPAzIPAzIPAzIPhzIPhzIPzzIP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4IAz4IAz4IAz4IAz4IAz4IAz4IAz4P8z4P8z4P8z4PEg4PEg4PEgYPEgYPEgYPEgIPEgIPMyIPMzIPMzIPMzIPMzIPMzIPMzIPMzIPAzIPAzIPAzIPhzIPhzIPzzIP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4IAz4IAz4IAz4IAz4IAz4IAz4IAz4P8z4P8z4P8z4PEg4PEg4PEgYPEgYPEgYPEgIPEgIPMyIPMzIPMzIPMzIPMzIPMzIPMzIPMzIPAzIPAzIPAzIPhzIPhzIPzzIP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA", "", CWBaseDefinitions.PERSISTENT.PERSISTENT, true, null, true);
				AddObjectInt((int)VAR.ButtonLoadBitmap, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				AddObjectInt((int)VAR.MeasurementResults, "", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, false);
				// Version
				AddObjectInt((int)VAR.VarFirmwareVersion, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, false, false, "-/-");
				AddObjectInt((int)VAR.VarHardwareVersion, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.READONLY, false, false, "-/-");
				// isDFSLS only supplies the fifth argument below: false for VarProtocolVersion,
				// and true for VarDetectionVersion and VarEmitterType. It does not depend on the
				// device description.
				isDFSLS = false;
				AddObjectInt((int)VAR.VarProtocolVersion, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, isDFSLS, null, enumReadOnlyHandling.READONLY, false, false, "-/-");
				isDFSLS = true;
				AddObjectInt((int)VAR.VarDetectionVersion, "-/-", "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, isDFSLS, null, enumReadOnlyHandling.READONLY, false, false, "-/-");
				AddObjectInt((int)VAR.VarEmitterType, 0, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, isDFSLS, null, enumReadOnlyHandling.READONLY, false, false, 0);
				AddObjectInt((int)VAR.ButtonRestoreFactorySettings, 0, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.SUPERVISOR_ACCESS, false);
				AddObjectInt((int)VAR.VarLocatorIndication, 0, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, null, enumReadOnlyHandling.SUPERVISOR_ACCESS, false, false, 0);
				// ProtocolVersionNum_Changed rebuilds the resolution list once the DEVICE copy
				// receives the version number. The value 0.0 means not yet read: the resolution
				// checks skip it, while the factory reset sends cmd/reset_parameter for it.
				AddObjectInt((int)VAR.VarProtocolVersionNum, 0.0f, "", CWBaseDefinitions.PERSISTENT.NON_PERSISTENT, true, ProtocolVersionNum_Changed, enumReadOnlyHandling.NORMAL, false, false, 0.0f);
				// Print menu
				PrintRootMenu rootMenu = new PrintRootMenu(Tracer, VAR.MenuParameter.ToString());
				PrintMenu overviewMenu = null;
				PrintMenu groupMenu = null;
				PrintMenu subMenu = null;
				AddPrintMenu(rootMenu);
				overviewMenu = new PrintMenu(Tracer, VAR.MenuOverview.ToString());
				rootMenu.AddSubNode(overviewMenu);
				subMenu = new PrintMenu(Tracer, VAR.LabelSensorInfo.ToString());
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarDeviceManufacturer.ToString(), CWBaseDefinitions.DATASET.DEVICE, "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarDeviceProductName.ToString(), CWBaseDefinitions.DATASET.DEVICE, "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarDevicePartNumber.ToString(), CWBaseDefinitions.DATASET.DEVICE, "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarDeviceSerial.ToString(), CWBaseDefinitions.DATASET.DEVICE, "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarDeviceMACAddress.ToString(), CWBaseDefinitions.DATASET.DEVICE, "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarDeviceIPAddress.ToString(), CWBaseDefinitions.DATASET.DEVICE, "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarTag.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarUserNotes.ToString(), "", false, null));
				overviewMenu.AddSubNode(subMenu);
				groupMenu = new PrintMenu(Tracer, VAR.MenuEthernetSetup.ToString());
				overviewMenu.AddSubNode(groupMenu);
				subMenu = new PrintMenu(Tracer, VAR.LabelIPSettingsCurrent.ToString());
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarIPModeCurrent.ToString(), CWBaseDefinitions.DATASET.DEVICE, "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarIPAddressCurrent.ToString(), CWBaseDefinitions.DATASET.DEVICE, "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarIPSubnetMaskCurrent.ToString(), CWBaseDefinitions.DATASET.DEVICE, "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarIPGatewayCurrent.ToString(), CWBaseDefinitions.DATASET.DEVICE, "", false, null));
				groupMenu.AddSubNode(subMenu);
				subMenu = new PrintMenu(Tracer, VAR.LabelIPSettings.ToString());
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarIPMode.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarIPAddress.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarIPSubnetMask.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarIPGateway.ToString(), "", false, null));
				groupMenu.AddSubNode(subMenu);
				subMenu = new PrintMenu(Tracer, VAR.MenuMeasurementSetup.ToString());
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarScanResolution.ToString(), VAR.LabelScanResolution.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarScanFrequencySetValue.ToString(), VAR.LabelPrintScanFrequencySetValue.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarScanFrequencyMeasuredValue.ToString(), CWBaseDefinitions.DATASET.DEVICE, VAR.LabelPrintScanFrequencyMeasuredValue.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarScanDirection.ToString(), "", false, null));
				overviewMenu.AddSubNode(subMenu);
				subMenu = new PrintMenu(Tracer, VAR.MenuDisplayHMI.ToString());
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarDisplayMode.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarDisplayLanguage.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarLocalControl.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarParameterLock.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarStaticText1.ToString(), VAR.LabelPrintStaticText1.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarStaticText2.ToString(), VAR.LabelPrintStaticText2.ToString(), false, null));
				overviewMenu.AddSubNode(subMenu);
				groupMenu = new PrintMenu(Tracer, VAR.MenuDetectionFieldSetup.ToString());
				overviewMenu.AddSubNode(groupMenu);
				subMenu = new PrintMenu(Tracer, VAR.LabelPrintField1.ToString());
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldName1.ToString(), VAR.LabelFieldName.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldData1.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldAlgorithm1.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldEnabled1.ToString(), VAR.LabelPrintEmptyString.ToString(), true, null));
				// The field size is printed under the VarFieldObjectSize label, so the printout
				// shows the value FieldObjectSize_Changed copied there.
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldObjectFieldSize1.ToString(), VAR.VarFieldObjectSize1.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldObjectGapSize1.ToString(), VAR.LabelGapSize.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldEvaluation1.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldEvaluateEnable1.ToString(), VAR.LabelPrintEmptyString.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldShadowThreshold1.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldShadowThresholdEnable1.ToString(), VAR.LabelPrintEmptyString.ToString(), false, null));
				groupMenu.AddSubNode(subMenu);
				subMenu = new PrintMenu(Tracer, VAR.LabelPrintField2.ToString());
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldName2.ToString(), VAR.LabelFieldName.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldData2.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldAlgorithm2.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldEnabled2.ToString(), VAR.LabelPrintEmptyString.ToString(), true, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldObjectFieldSize2.ToString(), VAR.VarFieldObjectSize2.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldObjectGapSize2.ToString(), VAR.LabelGapSize.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldEvaluation2.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldEvaluateEnable2.ToString(), VAR.LabelPrintEmptyString.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldShadowThreshold2.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldShadowThresholdEnable2.ToString(), VAR.LabelPrintEmptyString.ToString(), false, null));
				groupMenu.AddSubNode(subMenu);
				subMenu = new PrintMenu(Tracer, VAR.LabelPrintField3.ToString());
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldName3.ToString(), VAR.LabelFieldName.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldData3.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldAlgorithm3.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldEnabled3.ToString(), VAR.LabelPrintEmptyString.ToString(), true, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldObjectFieldSize3.ToString(), VAR.VarFieldObjectSize3.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldObjectGapSize3.ToString(), VAR.LabelGapSize.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldEvaluation3.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldEvaluateEnable3.ToString(), VAR.LabelPrintEmptyString.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldShadowThreshold3.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldShadowThresholdEnable3.ToString(), VAR.LabelPrintEmptyString.ToString(), false, null));
				groupMenu.AddSubNode(subMenu);
				subMenu = new PrintMenu(Tracer, VAR.LabelPrintField4.ToString());
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldName4.ToString(), VAR.LabelFieldName.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldData4.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldAlgorithm4.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldEnabled4.ToString(), VAR.LabelPrintEmptyString.ToString(), true, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldObjectFieldSize4.ToString(), VAR.VarFieldObjectSize4.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldObjectGapSize4.ToString(), VAR.LabelGapSize.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldEvaluation4.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldEvaluateEnable4.ToString(), VAR.LabelPrintEmptyString.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldShadowThreshold4.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFieldShadowThresholdEnable4.ToString(), VAR.LabelPrintEmptyString.ToString(), false, null));
				groupMenu.AddSubNode(subMenu);
				groupMenu = new PrintMenu(Tracer, VAR.MenuIOSetup.ToString());
				overviewMenu.AddSubNode(groupMenu);
				subMenu = new PrintMenu(Tracer, VAR.LabelPrintChannel1.ToString());
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelUserTag1.ToString(), VAR.LabelChannelUserTag.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelIOMode1.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelOutputPolarity1.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelOutputFunctionality1.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelPulseExtension1.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelNumOfSignals1.ToString(), "", true, null));
				// LogOperation_PreparePrint is passed as this entry's callback. It writes the
				// channel's logic expression into VarPrintLogOperation1, or clears its validity
				// outside LogicSignal mode.
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarPrintLogOperation1.ToString(), VAR.LabelPrintLogOperation.ToString(), false, LogOperation_PreparePrint));
				groupMenu.AddSubNode(subMenu);
				subMenu = new PrintMenu(Tracer, VAR.LabelPrintChannel2.ToString());
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelUserTag2.ToString(), VAR.LabelChannelUserTag.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelIOMode2.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelOutputPolarity2.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelOutputFunctionality2.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelPulseExtension2.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarPrintLogOperation2.ToString(), VAR.LabelPrintLogOperation.ToString(), false, LogOperation_PreparePrint));
				groupMenu.AddSubNode(subMenu);
				subMenu = new PrintMenu(Tracer, VAR.LabelPrintChannel3.ToString());
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelUserTag3.ToString(), VAR.LabelChannelUserTag.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelIOMode3.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelOutputPolarity3.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelOutputFunctionality3.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelPulseExtension3.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarPrintLogOperation3.ToString(), VAR.LabelPrintLogOperation.ToString(), false, LogOperation_PreparePrint));
				groupMenu.AddSubNode(subMenu);
				subMenu = new PrintMenu(Tracer, VAR.LabelPrintChannel4.ToString());
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelUserTag4.ToString(), VAR.LabelChannelUserTag.ToString(), false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelIOMode4.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelOutputPolarity4.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelOutputFunctionality4.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarChannelPulseExtension4.ToString(), "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarPrintLogOperation4.ToString(), VAR.LabelPrintLogOperation.ToString(), false, LogOperation_PreparePrint));
				groupMenu.AddSubNode(subMenu);
				groupMenu = new PrintMenu(Tracer, VAR.MenuServiceDiagnosis.ToString());
				overviewMenu.AddSubNode(groupMenu);
				subMenu = new PrintMenu(Tracer, VAR.LabelVersionInformation.ToString());
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarFirmwareVersion.ToString(), CWBaseDefinitions.DATASET.DEVICE, "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarHardwareVersion.ToString(), CWBaseDefinitions.DATASET.DEVICE, "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarProtocolVersion.ToString(), CWBaseDefinitions.DATASET.DEVICE, "", false, null));
				subMenu.AddSubNode(new PrintVariable(Tracer, VAR.VarDetectionVersion.ToString(), CWBaseDefinitions.DATASET.DEVICE, "", false, null));
				groupMenu.AddSubNode(subMenu);
				// Commands
				VDM2000IPBaseCmd scanDataCmd = new VDM2000IPCmdScanData(this, (int)VAR.VarRawScanData);
				VDM2000IPBaseCmd stopScanDataCmd = new VDM2000IPCmdStopScanData(this);
				AddCmd(scanDataCmd, false, false);
				AddCmd(stopScanDataCmd, false, false);
				// m_CyclicDataReader drives the scan data and stop commands. It is paused during
				// downloads and through VarCyclicReadScanData.
				m_CyclicDataReader = new DtmCyclicDataReader(DTMModule, scanDataCmd, stopScanDataCmd);
				// The sensor info and protocol info commands fill the read-only device information
				// variables listed in their arguments.
				AddCmd(new VDM2000IPCmdSensorInfo(this, (int)VAR.VarDeviceSerial, (int)VAR.VarDeviceIPAddress, (int)VAR.VarDeviceMACAddress, (int)VAR.VarFirmwareVersion, (int)VAR.VarHardwareVersion, (int)VAR.VarDeviceManufacturer, (int)VAR.VarDeviceProductName, (int)VAR.VarDevicePartNumber, (int)VAR.VarDetectionVersion, (int)VAR.VarEmitterType), false, false, true, false);
				AddCmd(new VDM2000IPCmdProtocolInfo(this, (int)VAR.VarProtocolVersion, (int)VAR.VarProtocolVersionNum), false, false, true, false);
				m_ScanFrequencyCmd = new VDM2000IPCmdSensorScanFrequency(this, (int)VAR.VarScanFrequencyMeasuredValue);
				// Polls the scan frequency command. Its timeouts are the ones
				// OnTransactionResponse counts toward a disconnect.
				m_CyclicScanFrequencyReader = new DtmCyclicCmdReader(DTMModule, m_ScanFrequencyCmd, 100, true);
				AddCmd(m_ScanFrequencyCmd, false, false, true, false);
				AddCmd(new VDM2000IPCmdIq(this, (int)VAR.VarChannelIOMode1, (int)VAR.VarChannelIOMode2, (int)VAR.VarChannelIOMode3, (int)VAR.VarChannelIOMode4), false, false, true, false);
				AddCmd(new VDM2000IPCmdAppData(this), true, true, true, false);
				AddCmd(new VDM2000IPCmdTag(this, (int)VAR.VarTag, (int)VAR.VarUserNotes), true, true, false, false);
				AddCmd(new VDM2000IPCmdMeasurementSetup(this, (int)VAR.VarScanResolution, (int)VAR.VarScanFrequencySetValue, (int)VAR.VarScanDirection), true, true, false, false);
				AddCmd(new VDM2000IPCmdHMIDisplaySetup(this, (int)VAR.VarDisplayMode, (int)VAR.VarDisplayLanguage, (int)VAR.VarLocalControl, (int)VAR.VarParameterLock, (int)VAR.VarStaticText1, (int)VAR.VarStaticText2, (int)VAR.VarStaticLogo), true, true, false, false);
				// Only the octet variables and VarIPDownload are passed; the dotted strings are
				// for display and printing.
				AddCmd(new VDM2000IPCmdEthernetSetup(this, (int)VAR.VarIPDownload,
					(int)VAR.VarIPAddress1, (int)VAR.VarIPAddress2, (int)VAR.VarIPAddress3, (int)VAR.VarIPAddress4,
					(int)VAR.VarIPMode,
					(int)VAR.VarIPSubnetMask1, (int)VAR.VarIPSubnetMask2, (int)VAR.VarIPSubnetMask3, (int)VAR.VarIPSubnetMask4,
					(int)VAR.VarIPGateway1, (int)VAR.VarIPGateway2, (int)VAR.VarIPGateway3, (int)VAR.VarIPGateway4), true, true, false, false);
				AddCmd(new VDM2000IPCmdEthernetSetupCurrent(this,
					(int)VAR.VarIPAddressCurrent1, (int)VAR.VarIPAddressCurrent2, (int)VAR.VarIPAddressCurrent3, (int)VAR.VarIPAddressCurrent4,
					(int)VAR.VarIPModeCurrent,
					(int)VAR.VarIPSubnetMaskCurrent1, (int)VAR.VarIPSubnetMaskCurrent2, (int)VAR.VarIPSubnetMaskCurrent3, (int)VAR.VarIPSubnetMaskCurrent4,
					(int)VAR.VarIPGatewayCurrent1, (int)VAR.VarIPGatewayCurrent2, (int)VAR.VarIPGatewayCurrent3, (int)VAR.VarIPGatewayCurrent4,
					(int)VAR.VarIPAddressCurrent, (int)VAR.VarIPSubnetMaskCurrent, (int)VAR.VarIPGatewayCurrent), true, false, true, false);
				// Kept in a field so WriteGUIValue can send its write transaction outside any
				// upload or download.
				m_CmdLocatorIndication = new VDM2000IPCmdLocatorIndication(this, (int)VAR.VarLocatorIndication);
				AddCmd(m_CmdLocatorIndication, true, false, true, false);
				Tracer.TraceOut();
			}
			catch (Exception e)
			{
				// Any exception from the registrations above ends up here and is only traced.
				Tracer.Exception(CWGenericBase.TRACE_MODULE.TM_COMMUNICATION, e);
			}
		}

		/// <summary>
		/// Called when base initialization finishes. It loads the registry-backed settings over the
		/// dataset, using each current value as the fallback for a missing registry value, and
		/// copies the editor sync flag into VarSyncSettings. It then rebuilds the display mode and
		/// resolution lists. Finally, OnPersistentDataLoaded brings the derived strings and
		/// read-only states in line with the current values.
		/// </summary>
		protected override void OnInitializeFinished()
		{
			base.OnInitializeFinished();
			CWGenericBase.CWGenericDataType obj;
			foreach (int id in m_RegistryVariableList)
			{
				obj = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, id);
				// obj.Int is the fallback, so a value missing from the registry keeps the loaded
				// or default value.
				obj.Value = ToolFunctions.GetRegValue(Registry.CurrentUser, REG_KEY_PATH, ((VAR)id).ToString(), obj.Int);
			}
			// VarSyncSettings is persistent but is overwritten here, so both sync flags start
			// equal to the registry-backed editor flag.
			GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarSyncSettings).Value
				= GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarEditorSyncSettings).Int;
			// The device parameter list is usually still empty here, so no mode is marked as
			// unsupported until the device has been read. The same holds for the resolution list.
			UpdateDisplayModeValues();
			UpdateScanResolutionValues();
			OnPersistentDataLoaded();
		}

		/// <summary>
		/// Device descriptions are built from DataPath.
		/// </summary>
		protected override DeviceDescriptorList GetDeviceDescriptorList()
		{
			return new VDM2000DeviceDescriptorList(Tracer, DataPath);
		}

		/// <summary>
		/// Variable names are the VAR member names. The registry value names use the same ToString,
		/// so the two stay in step.
		/// </summary>
		protected override string GetVariableName(int var)
		{
			return ((VAR)var).ToString();
		}

		/// <summary>
		/// Disposes both cyclic readers after the base release and sets them to null, so a second
		/// call does nothing more for them.
		/// </summary>
		protected override void OnRelease()
		{
			base.OnRelease();
			if (m_CyclicDataReader != null)
			{
				m_CyclicDataReader.Dispose();
				m_CyclicDataReader = null;
			}
			if (m_CyclicScanFrequencyReader != null)
			{
				m_CyclicScanFrequencyReader.Dispose();
				m_CyclicScanFrequencyReader = null;
			}
		}

		/// <summary>
		/// Entry point for every value the GUI writes. The base write runs first, and only if it
		/// succeeds does this method add side effects: registry storage and sync mirroring for view
		/// settings, point counts for field outlines, and device transactions or dialogs for the
		/// buttons. The base result is returned unchanged.
		/// </summary>
		public override bool WriteGUIValue(CWBaseDefinitions.DATASET enDataSet, int ObjectId, object Value)
		{
			bool result = false;
			result = base.WriteGUIValue(enDataSet, ObjectId, Value);
			if (result)
			{

				// A live-view setting is stored in the registry if it is listed there. While
				// VarEditorSyncSettings is nonzero, it is also copied to its editor partner, and
				// the partner is stored in the registry even if the partner is not in
				// m_RegistryVariableList.
				if (m_LiveViewVariableList.Contains(ObjectId))
				{
					if (m_RegistryVariableList.Contains(ObjectId))
					{
						ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, ((VAR)ObjectId).ToString(), Convert.ToInt32(Value));
					}
					if (GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarEditorSyncSettings).Int != 0)
					{
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, m_LiveViewMergeVariable[ObjectId]).Value = Value;
						ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, ((VAR)m_LiveViewMergeVariable[ObjectId]).ToString(), Convert.ToInt32(Value));
					}

				}
				else if (m_EditorVariableList.Contains(ObjectId))
				{
					// An editor setting is handled the same way and mirrored to its live-view
					// partner.
					if (m_RegistryVariableList.Contains(ObjectId))
					{
						ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, ((VAR)ObjectId).ToString(), Convert.ToInt32(Value));
					}
					if (GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarEditorSyncSettings).Int != 0)
					{
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, m_LiveViewMergeVariable[ObjectId]).Value = Value;
						ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, ((VAR)m_LiveViewMergeVariable[ObjectId]).ToString(), Convert.ToInt32(Value));
					}
				}
				else
				{
					switch (ObjectId)
					{
						case (int)VAR.VarRefreshRate:
						case (int)VAR.VarShowLegendLiveView:
						case (int)VAR.VarShowLegend:
							// These three have registry entries outside the view lists and are
							// never mirrored.
							ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, ((VAR)ObjectId).ToString(), Convert.ToInt32(Value));
							break;
						case (int)VAR.ButtonLoadBitmap:
							// Value is the file path. A file that cannot be loaded, or has the
							// wrong format, leaves VarStaticLogo unchanged.
							LoadDeviceBitmap(Value.ToString());
							break;
						// Writing VarLocatorIndication sends the locator command at once, with the
						// current communication reference, outside any transaction block.
						case (int)VAR.VarLocatorIndication:
							((DtmComm)CommModule).TransactionRequest(m_CmdLocatorIndication.GetWriteTransaction(CommModule.CommunicationReference));
							break;
						case (int)VAR.VarFieldData1:
						case (int)VAR.VarFieldData2:
						case (int)VAR.VarFieldData3:
						case (int)VAR.VarFieldData4:
							// Counts points as the number of '|' characters, since Split returns
							// one more piece than there are separators. Example: a value with
							// three '|' gives 4 pieces, a pointCount of 3 and the text '3 points'.
							// An empty value, or one without '|', gives 0 and 'empty'.
							string points = Value.ToString();
							int pointCount = 0;
							string pointInfo = "empty";
							if (points != "")
							{
								pointCount = points.Split('|').Length - 1;
								if (pointCount > 0)
								{
									pointInfo = pointCount.ToString() + " points";
								}
							}
							// Writes the count and its display text into the counters with the
							// same field number.
							switch (ObjectId)
							{
								case (int)VAR.VarFieldData1:
									GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldDataNumPoints1).Value = pointCount;
									GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldDataNumPointsDisplay1).Value = pointInfo;
									break;
								case (int)VAR.VarFieldData2:
									GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldDataNumPoints2).Value = pointCount;
									GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldDataNumPointsDisplay2).Value = pointInfo;
									break;
								case (int)VAR.VarFieldData3:
									GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldDataNumPoints3).Value = pointCount;
									GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldDataNumPointsDisplay3).Value = pointInfo;
									break;
								case (int)VAR.VarFieldData4:
									GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldDataNumPoints4).Value = pointCount;
									GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldDataNumPointsDisplay4).Value = pointInfo;
									break;
							}
							break;
						case (int)VAR.VarEditorSyncSettings:
							// Only the value 1 triggers the copy: each editor value is copied into
							// its live-view partner, and the registry-backed ones are stored.
							// Whatever the value, the flag is then copied to VarSyncSettings and
							// stored in the registry.
							if (System.Convert.ToInt32(Value) == 1)
							{
								foreach (int channelvalue in m_LiveViewVariableList)
								{
									int intValue = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, m_LiveViewMergeVariable[channelvalue]).Int;
									GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, channelvalue).Value = intValue;
									if (m_RegistryVariableList.Contains(channelvalue))
									{

										ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, ((VAR)channelvalue).ToString(), Convert.ToInt32(intValue));
									}
								}
							}
							GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarSyncSettings).Int = (int)Value;
							ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, ((VAR)ObjectId).ToString(), Convert.ToInt32(Value));
							break;
						case (int)VAR.VarSyncSettings:
							// The opposite direction: setting VarSyncSettings to 1 copies each
							// live-view value into its editor partner. So VarEditorSyncSettings
							// makes the editor values win, and VarSyncSettings makes the live-view
							// values win.
							if (System.Convert.ToInt32(Value) == 1)
							{
								foreach (int channelvalue in m_EditorVariableList)
								{
									int intValue = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, m_LiveViewMergeVariable[channelvalue]).Int;
									GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, channelvalue).Value = intValue;
									if (m_RegistryVariableList.Contains(channelvalue))
									{

										ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, ((VAR)channelvalue).ToString(), Convert.ToInt32(intValue));
									}
								}
							}
							GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarEditorSyncSettings).Int = (int)Value;
							// Both flags share one registry value stored under the VarEditorSyncSettings
							// name. VarSyncSettings has no registry entry of its own and
							// is rebuilt from it in OnInitializeFinished.
							ToolFunctions.SetRegValue(Registry.CurrentUser, REG_KEY_PATH, ((VAR)VAR.VarEditorSyncSettings).ToString(), Convert.ToInt32(Value));
							break;
						case (int)VAR.ButtonRebootDevice:
							// No is the preselected answer, and only Yes sends cmd/reboot_device.
							// OnTransactionResponse handles the reply and disconnects when the
							// error code is '0'.
							string msg = GetLangStringMsg("MsgRebootDevice", "");
							if (DTMModule.Dialog.FdtMessageBox(msg, CWBaseDefinitions.MSGBOXTYPE.MSGBOXWARN, CWBaseDefinitions.MSGBOXBTNGROUP.MSGBOXYESNO, CWBaseDefinitions.MSGBOXBTN.MSGBOXNO) ==
								CWBaseDefinitions.MSGBOXBTN.MSGBOXYES)
							{
								((DtmComm)CommModule).TransactionRequest(new VDM2000IPTransactionInfo(null, "", CommModule.CommunicationReference, "cmd/reboot_device"), this);
							}
							break;
						case (int)VAR.ButtonRestoreFactorySettings:
							// msg was declared in the reboot case. A switch block is one scope, so
							// the variable is reused here.
							msg = GetLangStringMsg("MsgRestoreFactorySettings", "");
							if (DTMModule.Dialog.FdtMessageBox(msg, CWBaseDefinitions.MSGBOXTYPE.MSGBOXWARN, CWBaseDefinitions.MSGBOXBTNGROUP.MSGBOXYESNO, CWBaseDefinitions.MSGBOXBTN.MSGBOXNO) ==
								CWBaseDefinitions.MSGBOXBTN.MSGBOXYES)
							{
								float fw = GetObject(CWBaseDefinitions.DATASET.DEVICE, (int)VAR.VarProtocolVersionNum).Float;
								// Devices reporting protocol version 1.01 or higher get
								// cmd/factory_reset. All others get cmd/reset_parameter, including
								// version 0 when the version has not been read yet.
								if (fw >= 1.01f)
								{
									((DtmComm)CommModule).TransactionRequest(new VDM2000IPTransactionInfo(null, "", CommModule.CommunicationReference, "cmd/factory_reset"), this);
								}
								else
								{
									((DtmComm)CommModule).TransactionRequest(new VDM2000IPTransactionInfo(null, "", CommModule.CommunicationReference, "cmd/reset_parameter"), this);
								}
							}
							break;
						// Upload and download are left to the communication module. Around a
						// download, StartDownload pauses the readers, and the end of the write
						// block resumes them.
						case (int)VAR.ButtonUpload:
							((DtmComm)CommModule).PerformUpload();
							break;
						case (int)VAR.ButtonDownload:
							((DtmComm)CommModule).PerformDownload();
							break;
						case (int)VAR.ButtonDefault:
							ResetAllValuesToDefault("MsgResetDtmToDefaults");
							break;
						case (int)VAR.VarCyclicReadScanData:
							// 0 pauses the scan data reader, and any other value resumes it.
							m_CyclicDataReader.PauseScan(System.Convert.ToInt32(Value) == 0);
							break;
						default:
							break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Tracks read and write blocks. A starting block gets a fresh m_ErrorList. A block that
		/// ends with a communication error, finishes or is canceled reports the collected text
		/// once: as a download error for write blocks and as an upload error for read blocks. A
		/// write block that ends also resumes both cyclic readers, undoing StartDownload even when
		/// the download failed.
		/// </summary>
		public override void OnTransactionBlockStateChange(CWGenericBase.TransactionBlock TBlock, CWBaseDefinitions.TBLOCK_STATE blockState)
		{
			base.OnTransactionBlockStateChange(TBlock, blockState);
			if ((TBlock.Type == CWBaseDefinitions.TRANSACTION_TYPE.TRANS_BLOCK_READ) || (TBlock.Type == CWBaseDefinitions.TRANSACTION_TYPE.TRANS_BLOCK_WRITE))
			{
				switch (blockState)
				{
					case CWBaseDefinitions.TBLOCK_STATE.TBLOCK_INITIALIZED:
						// Discards the previous block's errors, so each report covers one block
						// only.
						m_ErrorList = new StringBuilder();
						break;
					case CWBaseDefinitions.TBLOCK_STATE.TBLOCK_COMMUNICATION_ERR:
					case CWBaseDefinitions.TBLOCK_STATE.TBLOCK_FINISHED:
					case CWBaseDefinitions.TBLOCK_STATE.TBLOCK_CANCELED:
						// An empty list means no command failed or warned, and nothing is shown.
						if ((m_ErrorList != null) && (m_ErrorList.Length > 0))
						{
							string errmsg = GetLangStringMsg(TBlock.Type == CWBaseDefinitions.TRANSACTION_TYPE.TRANS_BLOCK_WRITE ? "MsgDownloadError" : "MsgUploadError", m_ErrorList.ToString());
							DTMModule.Events.OnErrorMessage(errmsg);
						}
						break;
				}
			}
			if (TBlock.Type == CWBaseDefinitions.TRANSACTION_TYPE.TRANS_BLOCK_WRITE)
			{
				switch (blockState)
				{
					case CWBaseDefinitions.TBLOCK_STATE.TBLOCK_COMMUNICATION_ERR:
					case CWBaseDefinitions.TBLOCK_STATE.TBLOCK_FINISHED:
					case CWBaseDefinitions.TBLOCK_STATE.TBLOCK_CANCELED:
						// The readers resume on every end state, so a failed or canceled download
						// does not leave polling stopped.
						m_CyclicDataReader.Download(false);
						m_CyclicScanFrequencyReader.Download(false);
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Handles each response of the protocol's transaction type; other types are ignored. It
		/// first counts scan frequency timeouts. Next, it handles the reset and reboot commands,
		/// which return before the command lookup. Finally, it passes every other response to its
		/// command by Hashkey, after adding any error or warnings to m_ErrorList.
		/// </summary>
		public override void OnTransactionResponse(CWGenericBase.BaseTransactionInfo TInfo)
		{
			VDM2000IPTransactionInfo VDM2000TInfo = TInfo as VDM2000IPTransactionInfo;
			if (VDM2000TInfo != null)
			{
				// A negative maximum skips the timeout counting entirely.
				if (m_CommunicationTimeoutRetryMax >= 0)
				{
					// Only timeouts of the scan frequency command count. Example with the default
					// maximum of 10: the tenth such timeout since the last reset of the counter
					// shows MsgCommunicationTimeout with the device name, resets the counter and
					// requests a disconnect.
					if (VDM2000TInfo.CommError == CWBaseDefinitions.COMMUNICATION_ERROR.COMM_ERR_TIMEOUT)
					{
						if ((m_ScanFrequencyCmd != null) && (VDM2000TInfo.Hashkey == m_ScanFrequencyCmd.Hashkey))
						{
							m_CommunicationTimeoutRetryCount++;
							if (m_CommunicationTimeoutRetryCount >= m_CommunicationTimeoutRetryMax)
							{
								string errmsg = GetLangStringMsg("MsgCommunicationTimeout", DTMModule.DtmDeviceName);
								m_CommunicationTimeoutRetryCount = 0;
								DTMModule.Events.OnErrorMessage(errmsg);
								CommModule.DisconnectRequest();
							}
						}
					}
				}
				// For a reset reply, error_code '0' means accepted, and the DTM disconnects. Any
				// other code, including a missing one read as '', shows the code and error_text,
				// with 'Unknown error' when the text is missing. Example: code 3 with the text
				// 'busy' gives '3 - busy' in the message.
				if ((VDM2000TInfo.Cmd == "cmd/reset_parameter") || (VDM2000TInfo.Cmd == "cmd/factory_reset"))
				{
					Hashtable result = VDM2000IPBaseCmd.GetRepsonseHashList(VDM2000TInfo.Response);
					string errorCode = VDM2000IPBaseCmd.GetCmdItem(result, "error_code", "");
					if (errorCode == "0")
					{
						DTMModule.CommModule.DisconnectRequest();
						return;
					}
					string errorText = VDM2000IPBaseCmd.GetCmdItem(result, "error_text", "Unknown error");
					string errmsg = GetLangStringMsg("MsgRestoreFactorySettingsFail", errorCode + " - " + errorText);
					DTMModule.Events.OnErrorMessage(errmsg);
					return;
				}
				// A reboot reply follows the same rule but uses the reboot failure message.
				if (VDM2000TInfo.Cmd == "cmd/reboot_device")
				{
					Hashtable result = VDM2000IPBaseCmd.GetRepsonseHashList(VDM2000TInfo.Response);
					string errorCode = VDM2000IPBaseCmd.GetCmdItem(result, "error_code", "");
					if (errorCode == "0")
					{
						DTMModule.CommModule.DisconnectRequest();
						return;
					}
					string errorText = VDM2000IPBaseCmd.GetCmdItem(result, "error_text", "Unknown error");
					string errmsg = GetLangStringMsg("MsgRebootDeviceFail", errorCode + " - " + errorText);
					DTMModule.Events.OnErrorMessage(errmsg);
					return;
				}
				// The Hashkey ties the response to the command that built the transaction, and
				// responses for which no command is found are dropped.
				BaseCmd cmd = GetCmd(VDM2000TInfo.Hashkey);
				if (cmd != null)
				{
					// Errors are collected for read blocks, and for write blocks once m_ErrorList
					// exists.
					if ((m_ErrorList != null && VDM2000TInfo.TBlock.Type == CWBaseDefinitions.TRANSACTION_TYPE.TRANS_BLOCK_WRITE) || (VDM2000TInfo.TBlock.Type == CWBaseDefinitions.TRANSACTION_TYPE.TRANS_BLOCK_READ))
					{
						Hashtable result = VDM2000IPBaseCmd.GetRepsonseHashList(VDM2000TInfo.Response);
						string errorCode = VDM2000IPBaseCmd.GetCmdItem(result, "error_code", "");
						// Each failure is added as 'Hashkey -> error text' on its own line. Any
						// error_code other than '0', including a missing one, counts as a failure.
						if (errorCode != "0")
						{
							m_ErrorList.Append(cmd.Hashkey + " -> " + VDM2000IPBaseCmd.GetCmdItem(result, "error_text", "Unknown error") + "\n");
						}
						// Warnings recorded by the command are appended even when error_code is
						// '0'.
						List<string> cmdwarnings = ((VDM2000IPBaseCmd)cmd).CmdWarningList;
						if (cmdwarnings != null)
						{
							foreach (string cmdwarning in cmdwarnings)
							{
								m_ErrorList.Append(cmdwarning + "\n");
							}
						}
					}
					// Online reads (TRANS_READ while SupportOnlineVariables is set) go to the
					// DEVICE dataset. Everything else goes through the overload without a dataset.
					if (SupportOnlineVariables && TInfo.Type == CWBaseDefinitions.TRANSACTION_TYPE.TRANS_READ)
					{
						cmd.OnReadTransactionResponse(CWBaseDefinitions.DATASET.DEVICE, TInfo);
					}
					else
					{
						cmd.OnReadTransactionResponse(TInfo);
					}
				}
			}
		}
		#endregion SDK implementation

		#region Internal implementation

		/// <summary>
		/// Pauses both cyclic readers before a download. OnTransactionBlockStateChange is the only
		/// place that resumes them, when the write block ends, so a call here must be followed by a
		/// write block or polling stays paused.
		/// </summary>
		internal void StartDownload()
		{
			m_CyclicDataReader.Download(true);
			m_CyclicScanFrequencyReader.Download(true);
		}

		/// <summary>
		/// Runs the change handlers once against the current values, so the dotted IP strings, the
		/// selector lists and the read-only and validity states match them. Handlers that ignore
		/// their argument get null, and the others get the object whose id and value they read.
		/// ParameterList_Changed and ProtocolVersionNum_Changed are not run here, because they act
		/// only on DEVICE values.
		/// </summary>
		internal void OnPersistentDataLoaded()
		{
			IPAddress_Changed(null);
			IPGateway_Changed(null);
			IPSubNetMask_Changed(null);
			ScanAveraging_Changed(null);
			ScanPointDecimation_Changed(null);
			// ChannelIOMode_Changed acts only on an INPUT_OBJ object, which GetObject supplies
			// here.
			ChannelIOMode_Changed(GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelIOMode1));
			ChannelIOMode_Changed(GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelIOMode2));
			ChannelIOMode_Changed(GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelIOMode3));
			ChannelIOMode_Changed(GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelIOMode4));
			FieldAlgorithm_Changed(GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldAlgorithm1));
			FieldAlgorithm_Changed(GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldAlgorithm2));
			FieldAlgorithm_Changed(GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldAlgorithm3));
			FieldAlgorithm_Changed(GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldAlgorithm4));
			FieldObjectSize_Changed(GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectSize1));
			FieldObjectSize_Changed(GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectSize2));
			FieldObjectSize_Changed(GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectSize3));
			FieldObjectSize_Changed(GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectSize4));
			SelectedChannelValues_Changed(null);
			SelectedDetectionFieldValues_Changed(null);
		}

		/// <summary>
		/// The averaging mode is editable only while VarScanAveraging is nonzero. The argument is
		/// ignored, so a null call is allowed.
		/// </summary>
		private void ScanAveraging_Changed(CWGenericBase.CWGenericDataType Changed)
		{
			GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarScanAveragingMode).Handling = (GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarScanAveraging).Int == 0) ? CWBaseDefinitions.HANDLING.READONLY : CWBaseDefinitions.HANDLING.NORMAL;
		}

		/// <summary>
		/// Same rule for the decimation mode, which is editable only while VarScanPointDecimation
		/// is nonzero.
		/// </summary>
		private void ScanPointDecimation_Changed(CWGenericBase.CWGenericDataType Changed)
		{
			GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarScanPointDecimationMode).Handling = (GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarScanPointDecimation).Int == 0) ? CWBaseDefinitions.HANDLING.READONLY : CWBaseDefinitions.HANDLING.NORMAL;
		}

		private void IPAddress_Changed(CWGenericBase.CWGenericDataType Changed)
		{
			GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPAddress).Value = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPAddress1).String + "." +
				GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPAddress2).String + "." +
				GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPAddress3).String + "." +
				GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPAddress4).String;
		}

		private void IPSubNetMask_Changed(CWGenericBase.CWGenericDataType Changed)
		{
			GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPSubnetMask).Value =

				GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPSubnetMask1).String + "." +
				GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPSubnetMask2).String + "." +
				GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPSubnetMask3).String + "." +
				GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPSubnetMask4).String;
		}


		/// <summary>
		/// Same joining for the gateway, from VarIPGateway1 to VarIPGateway4.
		/// </summary>
		private void IPGateway_Changed(CWGenericBase.CWGenericDataType Changed)
		{
			GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPGateway).Value =
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPGateway1).String + "." +
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPGateway2).String + "." +
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPGateway3).String + "." +
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarIPGateway4).String;

		}

		/// <summary>
		/// VarScanResolutionFeatureNotSupported is 1 only when the device version is known and
		/// below 1.02 and the resolution is 1680, 2100 or 2800.
		/// </summary>
		private void ScanResolution_Changed(CWGenericBase.CWGenericDataType Changed)
		{
			float version = GetObject(CWBaseDefinitions.DATASET.DEVICE, (int)VAR.VarProtocolVersionNum).Float;
			// The argument is not used, because UpdateScanResolutionValues calls this method with
			// null after each list rebuild.
			int value = 0;
			if ((version > 0) && (version < 1.02f))
			{
				switch (GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarScanResolution).Int)
				{
					case 1680:
					case 2100:
					case 2800:
						value = 1;
						break;
				}
			}
			GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarScanResolutionFeatureNotSupported).Value = value;
		}

		/// <summary>
		/// The "not supported" hints bound to the *FeatureNotSupported variables show only while the
		/// value is 1: the value sets the validity that the hint labels follow.
		/// </summary>
		private void FeatureNotSupported_Changed(CWGenericBase.CWGenericDataType Changed)
		{
			// Changed must not be null, unlike the handlers that OnPersistentDataLoaded calls with
			// null. Any nonzero value counts as 1.
			Changed.Validity = (Changed.Int != 0);
		}

		/// <summary>
		/// Only a version read from the device rebuilds the resolution list.
		/// </summary>
		private void ProtocolVersionNum_Changed(CWGenericBase.CWGenericDataType Changed)
		{
			// Edits to the INPUT_OBJ copy leave the resolution list as it is.
			if (Changed.DataSet == CWBaseDefinitions.DATASET.DEVICE)
			{
				UpdateScanResolutionValues();
			}
		}

		/// <summary>
		/// Only changes in the DEVICE dataset count, i.e. the list read from the sensor. An empty
		/// list keeps everything editable. A list without hmi_parameter_lock makes the parameter
		/// lock read-only and sets VarParameterLockFeatureNotSupported to 1. A list without
		/// hmi_static_text_1 does the same for the static text and bitmap controls and sets
		/// VarDisplayModeFeatureNotSupported.
		/// </summary>
		private void ParameterList_Changed(CWGenericBase.CWGenericDataType Changed)
		{
			if (Changed.DataSet == CWBaseDefinitions.DATASET.DEVICE)
			{
				CWBaseDefinitions.HANDLING HandlingLock = CWBaseDefinitions.HANDLING.NORMAL;
				CWBaseDefinitions.HANDLING HandlingMsg = CWBaseDefinitions.HANDLING.NORMAL;
				string ParameterList = Changed.String;
				if (Changed.String != "")
				{
					if (!ParameterList.Contains("hmi_parameter_lock"))
					{
						HandlingLock = CWBaseDefinitions.HANDLING.READONLY;
					}
					if (!ParameterList.Contains("hmi_static_text_1"))
					{
						HandlingMsg = CWBaseDefinitions.HANDLING.READONLY;
					}
				}

				// The whole update is skipped if VarParameterLock is missing from INPUT_OBJ.
				CWGenericBase.CWGenericDataType obj = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarParameterLock);
				if (obj != null)
				{
					obj.Handling = HandlingLock;
					// Written to the DEVICE copy, where FeatureNotSupported_Changed turns the
					// value into the hint's validity.
					GetObject(CWBaseDefinitions.DATASET.DEVICE, (int)VAR.VarParameterLockFeatureNotSupported).Value = (HandlingLock == CWBaseDefinitions.HANDLING.NORMAL) ? 0 : 1;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarStaticText1).Handling = HandlingMsg;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarStaticText2).Handling = HandlingMsg;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.LabelStaticText).Handling = HandlingMsg;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarStaticLogo).Handling = HandlingMsg;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.LabelDisplayBitmap).Handling = HandlingMsg;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.ButtonLoadBitmap).Handling = HandlingMsg;
					GetObject(CWBaseDefinitions.DATASET.DEVICE, (int)VAR.VarDisplayModeFeatureNotSupported).Value = (HandlingMsg == CWBaseDefinitions.HANDLING.NORMAL) ? 0 : 1;
					// Rebuilds the display mode list so that its 'not supported' suffixes follow
					// the new parameter list.
					UpdateDisplayModeValues();
				}
			}
		}

		/// <summary>
		/// Builds the channel selector list '0=1: tag|1=2: tag|2=3: tag|3=4: tag|' from the four
		/// user tags, trailing '|' included. It then rebuilds the input signal list, which uses the
		/// same tags. With all tags empty the result is '0=1: |1=2: |2=3: |3=4: |'. The argument is
		/// ignored.
		/// </summary>
		private void SelectedChannelValues_Changed(CWGenericBase.CWGenericDataType Changed)
		{
			string newItem = "";
			newItem += "0=1: " + GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelUserTag1).String + "|";
			newItem += "1=2: " + GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelUserTag2).String + "|";
			newItem += "2=3: " + GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelUserTag3).String + "|";
			newItem += "3=4: " + GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelUserTag4).String + "|";
			GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarSelectedChannelValues).Value = newItem;
			UpdateInputSignalValues();
		}
		/// <summary>
		/// Same as above for the detection field selector, built from the four field names. It also
		/// rebuilds the input signal list, whose %F1%..%F4% entries show those names.
		/// </summary>
		private void SelectedDetectionFieldValues_Changed(CWGenericBase.CWGenericDataType Changed)
		{
			string newItem = "";
			newItem += "0=1: " + GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldName1).String + "|";
			newItem += "1=2: " + GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldName2).String + "|";
			newItem += "2=3: " + GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldName3).String + "|";
			newItem += "3=4: " + GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldName4).String + "|";
			GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarSelectedDetectionFieldValues).Value = newItem;
			UpdateInputSignalValues();
		}
		/// <summary>
		/// Print callback that writes the logic expression of a channel's inputs into its
		/// VarPrintLogOperation object. obj.ID selects the channel's variables. The input, invert
		/// and operation ids after the first are reached by adding j or 1 to the first id, so they
		/// must be consecutive in VAR.
		/// </summary>
		private void LogOperation_PreparePrint(CWGenericBase.CWGenericDataType obj)
		{
			CWGenericBase.CWGenericDataType mode = null;
			int j = 0;
			int varInverted1 = 0;
			int varInput1 = 0;
			int varLogOperation = 0;
			int numb = 0;
			switch (obj.ID)
			{
				case (int)VAR.VarPrintLogOperation1:
					mode = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelIOMode1);
					numb = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelNumOfSignals1).Int;
					varInverted1 = (int)VAR.VarInputInvert1_1;
					varInput1 = (int)VAR.VarInputSignal1_1;
					varLogOperation = (int)VAR.VarInputLogOp12_1;
					break;
				case (int)VAR.VarPrintLogOperation2:
					mode = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelIOMode2);
					numb = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelNumOfSignals2).Int;
					varInverted1 = (int)VAR.VarInputInvert1_2;
					varInput1 = (int)VAR.VarInputSignal1_2;
					varLogOperation = (int)VAR.VarInputLogOp12_2;
					break;
				case (int)VAR.VarPrintLogOperation3:
					mode = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelIOMode3);
					numb = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelNumOfSignals3).Int;
					varInverted1 = (int)VAR.VarInputInvert1_3;
					varInput1 = (int)VAR.VarInputSignal1_3;
					varLogOperation = (int)VAR.VarInputLogOp12_3;
					break;
				case (int)VAR.VarPrintLogOperation4:
					mode = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelIOMode4);
					numb = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelNumOfSignals4).Int;
					varInverted1 = (int)VAR.VarInputInvert1_4;
					varInput1 = (int)VAR.VarInputSignal1_4;
					varLogOperation = (int)VAR.VarInputLogOp12_4;
					break;
			}
			// Outside LogicSignal mode the entry is only marked invalid, and its value is left as
			// it was.
			if (mode.Int == (int)ChannelIOMode.LogicSignal)
			{
				string txt = "";

				string enumitems = GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarComboListInputSignal).String;
				obj.Validity = true;
				// One signal gives '<A> '. Two signals give '<A> op12 <B> ', where op12 is the
				// localized text of this channel's VarInputLogOp12 value.
				txt += GetInputName(varInput1 + j, varInverted1 + j, enumitems);
				if (numb > 1)
				{
					j++;
					txt += DTMModule.Resource.GetResourceEnumItem(((VAR)varLogOperation).ToString(), GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, varLogOperation).Int) + " " +
								  GetInputName(varInput1 + j, varInverted1 + j, enumitems);
					// Three or more signals use all four inputs. Inputs 3 and 4, joined by
					// VarInputLogOp34, go into txtalt, and VarInputLogOp1234 joins the two halves
					// into '(<A> op12 <B>) op1234 (<C> op34 <D>)'. Trim removes the trailing
					// spaces inside the parentheses.
					if (numb > 2)
					{
						j++;
						// varLogOperation moves from VarInputLogOp12 to VarInputLogOp34 here, and
						// to VarInputLogOp1234 two lines further down.
						varLogOperation++;
						string txtalt = GetInputName(varInput1 + j, varInverted1 + j, enumitems);
						j++;
						txtalt += DTMModule.Resource.GetResourceEnumItem(((VAR)varLogOperation).ToString(), GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, varLogOperation).Int) + " " +
									  GetInputName(varInput1 + j, varInverted1 + j, enumitems);
						varLogOperation++;

						txt = "(" + txt.Trim() + ") " + DTMModule.Resource.GetResourceEnumItem(((VAR)varLogOperation).ToString(), GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, varLogOperation).Int) + " (" + txtalt.Trim() + ")";
					}
				}
				obj.Value = txt;
			}
			else
			{
				obj.Validity = false;
			}
		}

		/// <summary>
		/// Formats one input as '&lt;text&gt; ', with 'NOT ' in front when its invert variable is
		/// 1. The text is what ToolFunctions.GetEnhancedEnumItem returns for the stored signal id
		/// and the combo list built by UpdateInputSignalValues. Example: id 16 inverted, whose list
		/// entry reads 'I/Q1: Door', gives 'NOT &lt;I/Q1: Door&gt; ' if that entry is what is
		/// returned.
		/// </summary>
		private string GetInputName(int input, int inputinvert, string enumitems)
		{
			string name = "";
			if (GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, inputinvert).Int == 1)
			{
				name += "NOT ";
			}
			name += "<" + ToolFunctions.GetEnhancedEnumItem(GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, input).Int, enumitems) + "> ";
			return name;
		}

		/// <summary>
		/// Copies the field's object size into both its field size and its gap size; the field is
		/// chosen by the id of the changed object, and other ids are ignored.
		/// </summary>
		private void FieldObjectSize_Changed(CWGenericBase.CWGenericDataType Changed)
		{
			switch (Changed.ID)
			{
				case (int)VAR.VarFieldObjectSize1:
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectFieldSize1).Value = Changed.Value;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectGapSize1).Value = Changed.Value;
					break;
				case (int)VAR.VarFieldObjectSize2:
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectFieldSize2).Value = Changed.Value;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectGapSize2).Value = Changed.Value;
					break;
				case (int)VAR.VarFieldObjectSize3:
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectFieldSize3).Value = Changed.Value;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectGapSize3).Value = Changed.Value;
					break;
				case (int)VAR.VarFieldObjectSize4:
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectFieldSize4).Value = Changed.Value;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectGapSize4).Value = Changed.Value;
					break;
			}
		}

		/// <summary>
		/// Sets which settings of one field apply under its algorithm. PRESENCE: object size,
		/// shadow and evaluation settings and gap size are valid, field size is invalid, and
		/// VarFieldEnabled is editable. TRIGGER: the same, except that field size is valid and gap
		/// size is invalid. Any other value: all of them are invalid, and VarFieldEnabled is
		/// read-only.
		/// </summary>
		private void FieldAlgorithm_Changed(CWGenericBase.CWGenericDataType Changed)
		{
			bool istrigger = false;
			bool ismeasureobject = false;
			CWBaseDefinitions.HANDLING handling = CWBaseDefinitions.HANDLING.READONLY;
			switch ((Field_Algorithm)Changed.Int)
			{
				case Field_Algorithm.PRESENCE:
					istrigger = true;
					ismeasureobject = true;
					handling = CWBaseDefinitions.HANDLING.NORMAL;
					break;
				case Field_Algorithm.TRIGGER:
					istrigger = true;
					ismeasureobject = false;
					handling = CWBaseDefinitions.HANDLING.NORMAL;
					break;
				default:
					break;
			}
			switch (Changed.ID)
			{
				case (int)VAR.VarFieldAlgorithm1:
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectSize1).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldShadowThresholdEnable1).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldShadowThreshold1).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldEvaluateEnable1).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldEvaluation1).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldEnabled1).Handling = handling;
					// (istrigger) ? ismeasureobject : false equals istrigger && ismeasureobject,
					// which is true only for PRESENCE.
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectGapSize1).Validity = (istrigger) ? ismeasureobject : false;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectFieldSize1).Validity = istrigger && !ismeasureobject;
					break;
				case (int)VAR.VarFieldAlgorithm2:
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectSize2).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldShadowThresholdEnable2).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldShadowThreshold2).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldEvaluateEnable2).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldEvaluation2).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldEnabled2).Handling = handling;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectGapSize2).Validity = (istrigger) ? ismeasureobject : false;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectFieldSize2).Validity = istrigger && !ismeasureobject;
					break;
				case (int)VAR.VarFieldAlgorithm3:
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectSize3).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldShadowThresholdEnable3).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldShadowThreshold3).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldEvaluateEnable3).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldEvaluation3).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldEnabled3).Handling = handling;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectGapSize3).Validity = (istrigger) ? ismeasureobject : false;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectFieldSize3).Validity = istrigger && !ismeasureobject;
					break;
				case (int)VAR.VarFieldAlgorithm4:
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectSize4).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldShadowThresholdEnable4).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldShadowThreshold4).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldEvaluateEnable4).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldEvaluation4).Validity = istrigger;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldEnabled4).Handling = handling;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectGapSize4).Validity = (istrigger) ? ismeasureobject : false;
					GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarFieldObjectFieldSize4).Validity = istrigger && !ismeasureobject;
					break;
			}
		}
		/// <summary>
		/// Only INPUT_OBJ changes act, so device values leave the controls alone. In LogicSignal
		/// mode, the channel's signal count, operations, input signals and inverts are editable,
		/// and output functionality and pulse extension are valid. In any other mode the first
		/// group is read-only and the second invalid.
		/// </summary>
		private void ChannelIOMode_Changed(CWGenericBase.CWGenericDataType Changed)
		{
			if (Changed.DataSet == CWBaseDefinitions.DATASET.INPUT_OBJ)
			{
				CWBaseDefinitions.HANDLING handling = CWBaseDefinitions.HANDLING.NORMAL;
				bool isLogicalSignal = false;
				if (Changed.Int != (int)ChannelIOMode.LogicSignal)
				{
					handling = CWBaseDefinitions.HANDLING.READONLY;
				}
				else
				{
					isLogicalSignal = true;
				}
				switch (Changed.ID)
				{
					case (int)VAR.VarChannelIOMode1:
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelNumOfSignals1).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputLogOp12_1).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputLogOp34_1).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputLogOp1234_1).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal1_1).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert1_1).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal2_1).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert2_1).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal3_1).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert3_1).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal4_1).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert4_1).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelOutputFunctionality1).Validity = isLogicalSignal;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelPulseExtension1).Validity = isLogicalSignal;
						break;
					case (int)VAR.VarChannelIOMode2:
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelNumOfSignals2).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputLogOp12_2).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputLogOp34_2).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputLogOp1234_2).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal1_2).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert1_2).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal2_2).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert2_2).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal3_2).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert3_2).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal4_2).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert4_2).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelOutputFunctionality2).Validity = isLogicalSignal;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelPulseExtension2).Validity = isLogicalSignal;
						break;
					case (int)VAR.VarChannelIOMode3:
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelNumOfSignals3).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputLogOp12_3).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputLogOp34_3).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputLogOp1234_3).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal1_3).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert1_3).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal2_3).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert2_3).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal3_3).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert3_3).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal4_3).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert4_3).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelOutputFunctionality3).Validity = isLogicalSignal;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelPulseExtension3).Validity = isLogicalSignal;
						break;
					case (int)VAR.VarChannelIOMode4:
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelNumOfSignals4).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputLogOp12_4).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputLogOp34_4).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputLogOp1234_4).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal1_4).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert1_4).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal2_4).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert2_4).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal3_4).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert3_4).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputSignal4_4).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarInputInvert4_4).Handling = handling;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelOutputFunctionality4).Validity = isLogicalSignal;
						GetObject(CWBaseDefinitions.DATASET.INPUT_OBJ, (int)VAR.VarChannelPulseExtension4).Validity = isLogicalSignal;
						break;
				}
			}
		}

		#endregion Internal implementation
	}
}
