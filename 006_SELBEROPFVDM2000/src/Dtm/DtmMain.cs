/*
 * Implements a COM-registered FDT device DTM that wires a communication module, a business-object
 * module (`DtmBo`) and extra components together, then answers frame-application requests through
 * overrides of `DeviceDTM`. Parameter and information requests are built from the business
 * object's languages, strings and device descriptor list. Object 37 of the XML dataset carries the
 * device tag: `CalculateParameters` reads it, and `HandleIDtmParameter_SetParameters` writes the
 * incoming `fdt:tag` into it. Function ids 100, 200 and 300 are declared in `CalculateFunctions`
 * and then dispatched by the invoke and documentation handlers. Every override traces entry and
 * exit and only traces exceptions, so a failure shows up as a false or unchanged result.
 */
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using CWBaseDefinitions;
using CWGenericBase;
using MyDTMManager = XPComponent.CustomSDK1Manager.XPCustomManager;

using SELBERO.DTM.General;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Dtm;
using SELBERO.DTM.Printing;
using SELBERO.PF.VDM2000.General;

#pragma warning disable 169

namespace SELBERO.PF.VDM2000.Dtm
{
	//! <summary>
	//! Descriptive Definition of VDM2000 DTM.
	//! </summary>
	[ProgId("PFVDM2000IPDtm.DtmMain")]
	[Guid("BD965221-8771-49CD-9897-F969D9AEB508")]
	[ComVisible(true)]
	public class DtmMain : DeviceDTM
	{

		#region DTM Registration / UNREGISTRATION
		//! <summary>
		//! Register needed keys.
		//! </summary>
		//! <param name="key"></param>
		[ComRegisterFunction()]
		public static void RegisterClass(string key)
		{
			// Registration is handed to the shared helper with this class's GUID and a second
			// fixed GUID. UnregisterClass passes the same pair, so both sets of registry entries
			// are removed together.
			DTMStaticHelpers.RegisterAll("BD965221-8771-49CD-9897-F969D9AEB508", "{15E5ED7E-7D14-4E1C-9F83-C5C07730153F}");
		}

		[ComUnregisterFunction()]
		static void UnregisterClass(string key)
		{
			DTMStaticHelpers.UnregisterAll("BD965221-8771-49CD-9897-F969D9AEB508", "{15E5ED7E-7D14-4E1C-9F83-C5C07730153F}");
		}
		#endregion


		//! <summary>
		//! Default ctor.
		//! </summary>
		public DtmMain()
		{
			// Exceptions are only traced here, so the COM object can still be created in a partly
			// initialized state.
			try
			{
				base.Tracer.TraceIn();
				//Variables

				base.Configuration.ExportMode = EXPORT.Compact;

				//Initialize
				if (!this.InitializeComponents(new DtmComm(), new DtmBo(
					base.DtmDataPath
					)))
					MessageBox.Show("Environment could not be initialized!");

				// Add Custom Component
				MyDTMManager mgr = new MyDTMManager();
				// This line runs even if InitializeComponents failed, because that failure only
				// shows a message box. The manager is registered under the name "SDKManager".
				this.Components.AddComponent("SDKManager", mgr);

				//Load Label Components
				DTMStaticHelpers.LoadLabelModule(this.Components);

				base.Tracer.TraceOut();
			}
			catch (Exception ex)
			{
				base.Tracer.Exception(TRACE_MODULE.TM_USER3, ex);
			}
		}

		protected override bool CalculateParameters(ref CWGenericBase.ParameterInfo ParameterInfo)
		{
			// res stays false if any step below throws.
			bool res = false;
			try
			{
				base.Tracer.TraceIn();
				// The cast requires BOModule to be the DtmBo handed to InitializeComponents in the
				// constructor.
				LANGUAGE_ID[] supportedlanguages = ((DtmBo)this.BOModule).DianavLoc.GetSupportedLanguages();

				ParameterInfo.Initialize(base.DtmDeviceName,
					"Example Devices",
					DTMACCESS.Both,
					"1.2.2.1",
					DtmConsts.CDEV_DATE);
				// The text is looked up by the enum member's name; an empty string is the fallback
				// when it is missing.
				ParameterInfo.Description = ((DtmBo)this.BOModule).GetLangString(VAR.LabelDeviceDescription.ToString(), "");
				foreach (LANGUAGE_ID lid in supportedlanguages)
				{
					ParameterInfo.AddLanguage(lid);
				}

				//External parameters: Supported busses
				//									   GUID					, Name  , COMMTYPE
				ParameterInfo.AddBusCategory("2E87769A-CA08-40BD-B40A-3E61D4DF46E3", "R2000IP", COMMTYPE.NonCyclic);

				// The tag comes from object 37 of the XML dataset, the same object that
				// HandleIDtmParameter_SetParameters writes the incoming fdt:tag into.
				ParameterInfo.Tag = ((DtmBo)this.BOModule).GetObject(DATASET.XML, 37).String;

				res = true;

				base.Tracer.TraceOut();
			}
			catch (Exception ex)
			{
				base.Tracer.Exception(TRACE_MODULE.TM_USER3, ex);
			}
			return res;
		}

		protected override bool CalculateFunctions(ref FunctionInfo FuncInfo)
		{
			bool res = false;
			try
			{
				base.Tracer.TraceIn();
				// Id 100 is the case that HandleIDtmDocumentation_GetDocumentation maps to the
				// parameter menu.
				FuncInfo.AddStandardFunction(APPLIDS.ID_NEW_PARAMETER, "", "",
					100,
					STATUS.Ready, FEATURE.Enable, "", "", DATASET.XML,
					"PFVDM2000IPDtm.ConfigurationControl");



				//Export
				string sExportFunction = ToolFunctions.GetRegValue(Microsoft.Win32.Registry.CurrentUser, "SOFTWARE\\EXAMPLE DEVICES\\DTMS\\PFVDM2000IPDtm", "ExportFunction", "");
				// The comparison is case-insensitive, so "yes" or "Yes" adds the export entry. A
				// missing value yields "", which hides it. Id 200 is the case handled in
				// HandleIDtm_InvokeFunctionRequest.
				if (sExportFunction.ToUpper() == "YES")
				{
					FuncInfo.AddUserFunction(((DtmBo)this.BOModule).GetLangString(VAR.MenuExport.ToString(), "#Export#"), "", "",
						200, STATUS.Ready, FEATURE.Disable, "", "", DATASET.XML);
				}

				// Id 300 is declared with FEATURE.Invisible. The invoke handler has no case for
				// it.
				FuncInfo.AddUserFunction(((DtmBo)this.BOModule).GetLangString(VAR.LabelAbout.ToString(), "#About#"), "", "",
					300, STATUS.Ready, FEATURE.Invisible, "", "", DATASET.XML,
					"PFVDM2000IPDtm.AboutControl");

				res = true;

				base.Tracer.TraceOut();
			}
			catch (Exception ex)
			{
				base.Tracer.Exception(TRACE_MODULE.TM_USER3, ex);
			}
			return res;
		}

		protected override void Handle_LoadPersistentData(Hashtable xmlres)
		{
			try
			{
				base.Tracer.TraceIn();

				base.Handle_LoadPersistentData(xmlres);
				((DtmBo)this.BOModule).OnPersistentDataLoaded();

				base.Tracer.TraceOut();
			}
			catch (Exception ex)
			{
				base.Tracer.Exception(TRACE_MODULE.TM_USER3, ex);
			}
		}

		/// <summary>
		/// This always returns true, and UncheckLicense below does nothing.
		/// </summary>
		protected override bool CheckLicense(string DtmDeviceName)
		{
			//Device DTM License is not needed, return true
			return true;
		}

		protected override void UncheckLicense()
		{
		}




		protected override bool HandleIDtm_GetFunctions(string operationState, ref string FktInfo)
		{
			bool res = false;
			try
			{
				base.Tracer.TraceIn();

				//Recalculate the result string
				res = base.RecalculateFunctions(false);

				//Handle result string
				if (res)
				{
					// Functions are recalculated first, so the base builds FktInfo from the
					// current registry-dependent list. If recalculation fails, the base is skipped
					// and false is returned.
					res = base.HandleIDtm_GetFunctions(operationState, ref FktInfo);
				}
				base.Tracer.TraceOut();
			}
			catch (Exception ex)
			{
				base.Tracer.Exception(TRACE_MODULE.TM_USER3, ex);
			}
			return res;
		}

		protected override bool HandleIDtm_InvokeFunctionRequest(string invokeId, long functionId, string functionCall)
		{
			bool res = false;
			try
			{
				base.Tracer.TraceIn();
				bool done = false;
				ExportImportDeviceData MExportImportDeviceData;
				// Only ids 190 and 200 set done. For any other id, no finished event is raised and
				// false is returned. For 190, res stays false, yet the finished event is still
				// raised with false.
				switch (functionId)
				{

					case 190:
						//Done by client directly
						done = true;
						break;

					case 200:
						//---Create new Object
						MExportImportDeviceData = new ExportImportDeviceData(this.Tracer, (BaseBo)this.BOModule);

						//Export XML Data to disk
						res = MExportImportDeviceData.ExportToFile();

						//---Release of object
						MExportImportDeviceData = null;

						done = true;
						break;

				}

				if (done)
				{
					// The finished event reports the export result, or false for 190.
					base.Events.OnInvokedFunctionFinished(invokeId, res);
				}

				base.Tracer.TraceOut();
			}
			catch (Exception ex)
			{
				base.Tracer.Exception(TRACE_MODULE.TM_USER3, ex);
			}
			return res;
		}

		protected override void HandleIDtmInformation_GetInformation(ref InformationInfo DtmInfo)
		{
			try
			{
				base.Tracer.TraceIn();
				string[] DeviceList = null;

				LANGUAGE_ID[] supportedlanguages = ((BaseBo)this.BOModule).DianavLoc.GetSupportedLanguages();

				// The name "R2000" is fixed here, whereas CalculateParameters uses
				// base.DtmDeviceName.
				DtmInfo.Initialize("R2000",
					"Example Devices", DTMACCESS.Both,
					"1.2.2.1", DtmConsts.CDEV_DATE);

				//external parameter
				DeviceList = ((BaseBo)this.BOModule).DeviceDescriptorList.GetDeviceNameList();
				// A null list adds no device types. Otherwise, each name adds one entry, built
				// from its description, the data path and the supported languages.
				if (DeviceList != null)
				{
					for (int i = 0; i < DeviceList.Length; i++)
					{
						//documents
						DtmInfo.AddDeviceType(DtmConsts.GetDTMInfo(DeviceList[i],
							((BaseBo)this.BOModule).DeviceDescriptorList.GetDescriptionByName(DeviceList[i]),
							base.DtmDataPath, supportedlanguages));
					}
				}
				base.Tracer.TraceOut();
			}
			catch (Exception ex)
			{
				base.Tracer.Exception(TRACE_MODULE.TM_USER3, ex);
			}
		}

		protected override bool HandleIDtmDocumentation_GetDocumentation(string strXMLFDTFunctionCall, int functionId, ref string strXMLFDTDocumentation)
		{
			bool res = false;
			try
			{
				base.Tracer.TraceIn();
				string ParentMenu = "";
                // Only function 100 maps to a menu. Any other id leaves ParentMenu empty, so the
                // method returns false.
                switch (functionId)
                {
                    case 100:
                        ParentMenu = VAR.MenuParameter.ToString();
                        break;
                }

				if (ParentMenu != "")
				{
					PrintRootMenu PrintMenu = ((BaseBo)this.BOModule).GetPrintMenu(ParentMenu);
					if (PrintMenu != null)
					{
						strXMLFDTDocumentation = PrintMenu.GetPrintXml(this);
						// An empty XML result counts as failure.
						res = (strXMLFDTDocumentation != "");
					}
				}
				base.Tracer.TraceOut();
			}
			catch (Exception ex)
			{
				base.Tracer.Exception(TRACE_MODULE.TM_USER3, ex);
			}
			return res;
		}

		protected override bool HandleIDtmParameter_SetParameters(string parameterPath, string FdtXmlDocument)
		{
			bool res = false;
			try
			{
				base.Tracer.TraceIn();
				XmlSeeker xs = new XmlSeeker(FdtXmlDocument);
				XmlNode node = null;

				//Write the tag name into the BOM
				node = xs.SelectSingleNode("//x:FDT/x:DtmDevice/@fdt:tag");
				// Without an fdt:tag attribute, object 37 is left untouched, but the base import
				// below still runs. Marking the object Modified records that its value changed.
				if (node != null)
				{
					CWGenericDataType dt = ((DtmBo)this.BOModule).GetObject(DATASET.XML, 37);
					dt.Value = node.InnerText;
					dt.Status = OBJECT_STATUS.Modified;
				}

				//Import the rest of the XML
				res = base.HandleIDtmParameter_SetParameters(parameterPath, FdtXmlDocument);

				base.Tracer.TraceOut();
			}
			catch (Exception ex)
			{
				base.Tracer.Exception(TRACE_MODULE.TM_USER3, ex);
			}
			return res;
		}

	}
}
