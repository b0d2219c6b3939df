/*
 * Implements a COM-visible device type manager that a frame application creates through COM and
 * then drives via the overridden handlers. The constructor first builds the communication and
 * business-object modules, and the base class then calls these overrides to describe parameters,
 * channels, functions, device information and printable documentation. Function IDs tie several
 * handlers together: 100 is the configuration function that documentation maps to a print menu,
 * 300 is About, and invocation handles 190 and 200. The device tag lives in APPLI object 16, read
 * when parameters are calculated and written when parameters are set. Most handlers trace entry
 * and exit, log any exception and report failure as false.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml;
using Jigfdt.Fdt100;

using CWGenericBase;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Dtm;
using SELBERO.DTM.Printing;

namespace SELBERO.PF.VDM2000IP.Dtm
{
    [Guid("6276888D-E49C-4717-8987-834FCC353FB8"),
    ProgId("PFVDM2000Dtm.DtmMain")]
    [ComVisible(true)]
    public class DtmMain : CommDTM, IDtm2, IDtmInformation2, IDtm
    {

        /// <summary>
        /// Runs during COM registration; the first ID passed to the helper equals the class Guid
        /// attribute, so changing one requires changing the other and the matching unregister call.
        /// </summary>
        [ComRegisterFunction]
        public static void RegisterClass(string key)
        {
            DTMStaticHelpers.RegisterAll("6276888D-E49C-4717-8987-834FCC353FB8", "{15E5ED7E-7D14-4E1C-9F83-C5C07730153F}");
        }

        /// <summary>
        /// Mirrors RegisterClass with the same two IDs, so registration and unregistration stay
        /// symmetric.
        /// </summary>
        [ComUnregisterFunction]
        static void UnregisterClass(string key)
        {
            DTMStaticHelpers.UnregisterAll("6276888D-E49C-4717-8987-834FCC353FB8", "{15E5ED7E-7D14-4E1C-9F83-C5C07730153F}");
        }

        /// <summary>
        /// Failure to initialize only shows a message box, and exceptions are logged rather than
        /// rethrown, so construction always returns an object even when the environment is
        /// incomplete.
        /// </summary>
        public DtmMain() : base()
        {
            try
            {
                Tracer.TraceIn();

                // Set before the modules below are created and initialized.
                Configuration.ExportMode = CWBaseDefinitions.EXPORT.XML_ONLY;

                // The communication module shares the base tracer, and the business object is
                // rooted at the base data path.
                if (!InitializeComponents(new DtmComm(Tracer), new DtmBo(DtmDataPath)))
                {
                    MessageBox.Show("Environment could not be initialized!");
                }

                // Added after InitializeComponents whatever its result, followed by loading the
                // label module into the same component set.
                Components.AddComponent("SDKManager", new SELBERO.BaseUI.Classes.FSCustomManager());
                DTMStaticHelpers.LoadLabelModule(Components);

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.COMPONENTS, ex);
            }
        }

        /// <summary>
        /// Fills identity, version, date, localized description, every supported language, one
        /// Ethernet bus category and the current tag; returns true only when every step completes
        /// without an exception.
        /// </summary>
        protected override bool CalculateParameters(ref CWGenericBase.ParameterInfo ParameterInfo)
        {
            bool ret = false;

            try
            {
                Tracer.TraceIn();

                // The language list comes from the localization module of the business object, so
                // it is available only after the constructor has initialized components.
                CWBaseDefinitions.LANGUAGE_ID[] supportedLanguages = ((BaseBo)this.BOModule).DianavLoc.GetSupportedLanguages();

                ParameterInfo.Initialize(DtmDeviceName,
                    "Dordevel+Quadalio",
                    CWBaseDefinitions.DTMACCESS.CONTEXT,
                    "1.4.0.1",
                    DtmConsts.CDEV_DATE);
                // An empty default is used when the description label is missing.
                ParameterInfo.Description = ((BaseBo)BOModule).GetLangString(VAR.LabelDeviceDescription.ToString(), "");

                //add supported languages
                foreach (CWBaseDefinitions.LANGUAGE_ID actLID in supportedLanguages)
                {
                    ParameterInfo.AddLanguage(actLID);
                }

                // The same category ID names the XSD schema folder in
                // HandleIDtmInformation_GetInformation, so both must change together.
                ParameterInfo.AddBusCategory("2E87769A-CA08-40BD-B40A-3E61D4DF46E3", "PFSDP", CWBaseDefinitions.COMMTYPE.ETHERNET);

                //get tag
                ParameterInfo.Tag = BOModule.GetObject(CWBaseDefinitions.DATASET.APPLI, 16).String;

                ret = true;
                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.COMPONENTS, ex);
            }

            return ret;
        }

        /// <summary>
        /// Exactly one channel is created, sharing this DTM's communication and business-object
        /// modules.
        /// </summary>
        protected override bool InitializeChannels(string deviceName)
        {
            bool ret = false;

            try
            {
                Tracer.TraceIn();
                AddChannel(new DtmChannel("IPCHANNEL", this, CommModule, BOModule));
                ret = true;

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.COMPONENTS, ex);
            }

            return ret;
        }

        /// <summary>
        /// Function IDs declared here must match the switches in the documentation handler (100)
        /// and stay distinct from the invocation IDs 190 and 200.
        /// </summary>
        protected override bool CalculateFunctions(ref CWBaseDefinitions.FunctionInfo FuncInfo)
        {
            bool ret = false;

            try
            {
                // ID 100 opens the interactive configuration control in every status, and ID 300
                // opens the view-only About control with a localized label.
                Tracer.TraceIn();

                //Device
                FuncInfo.AddStandardFunction(CWBaseDefinitions.APPLIDS.DEVICE,
                                             "",
                                             "",
                                             100,
                                             CWBaseDefinitions.STATUS.ALL,
                                             CWBaseDefinitions.FEATURE.INTERACTIVE,
                                             "",
                                             "",
                                             CWBaseDefinitions.DATASET.APPLI,
                                             "PFVDM2000Dtm.ConfigurationControl");
                // About
                FuncInfo.AddUserFunction(((BaseBo)BOModule).GetLangString(VAR.LabelAbout.ToString(), "#About#"),
                                         "",
                                         "",
                                         300,
                                         CWBaseDefinitions.STATUS.ALL,
                                         CWBaseDefinitions.FEATURE.VIEW,
                                         "",
                                         "",
                                         CWBaseDefinitions.DATASET.APPLI,
                                         "PFVDM2000Dtm.AboutControl");

                ret = true;

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.COMPONENTS, ex);
            }

            return ret;
        }

        /// <summary>
        /// Only adds tracing around the base loading of persisted data.
        /// </summary>
        protected override void Handle_LoadPersistentData(Hashtable xmlres)
        {
            try
            {
                Tracer.TraceIn();

                base.Handle_LoadPersistentData(xmlres);

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.COMPONENTS, ex);
            }
        }

        protected override bool CheckLicense(string DtmDeviceName)
        {
            return true;
        }

        protected override void UncheckLicense()
        {
        }

        #region IDtm Members
        /// <summary>
        /// If the requested language ID is rejected, 1033 (the Windows locale ID for US English) is
        /// tried, so true means either language was set.
        /// </summary>
        bool IDtm.SetLanguage(int languageId)
        {
            bool result = base.SetLanguage(languageId);
            if (!result)
                result = base.SetLanguage(1033);

            return result;
        }
        #endregion

        #region CommDTM Members
        /// <summary>
        /// The function list is rebuilt first; if that fails, FktInfo stays unchanged and false is
        /// returned without asking the base class.
        /// </summary>
        protected override bool HandleIDtm_GetFunctions(string operationState, ref string FktInfo)
        {
            bool ret = false;

            try
            {
                Tracer.TraceIn();

                ret = RecalculateFunctions(false);
                if (ret)
                {
                    ret = base.HandleIDtm_GetFunctions(operationState, ref FktInfo);
                }

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.COMPONENTS, ex);
            }

            return ret;
        }

        /// <summary>
        /// Only IDs 190 and 200 are handled; any other ID returns false and raises no finished
        /// event. For example, ID 200 with a successful export raises the event with true and
        /// returns true, while 190 raises it with false.
        /// </summary>
        protected override bool HandleIDtm_InvokeFunctionRequest(string invokeId, long functionId, string functionCall)
        {
            bool ret = false;

            try
            {
                Tracer.TraceIn();
                //check if we need the invoked function finished event
                bool needEvent = false;

                // only do something with the functions we know here...
                switch (functionId)
                {
                    case 190:
                        // for functions that have HTML input, do nothing
                        needEvent = true;
                        break;

                    case 200:
                        ret = (new ExportImportDeviceData(Tracer, (BaseBo)BOModule)).ExportToFile();
                        needEvent = true;
                        break;
                }

                // The finished event carries the same result that the method returns.
                if ( needEvent)
                    Events.OnInvokedFunctionFinished(invokeId, ret);

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.COMPONENTS, ex);
            }

            return ret;
        }
        #endregion

        #region IDtmInformation Members

        /// <summary>
        /// The information name and version here are written as literals, separate from the
        /// parameter info values, so a version change must update both places.
        /// </summary>
        protected override void HandleIDtmInformation_GetInformation(ref InformationInfo DtmInfo)
        {
            try
            {
                Tracer.TraceIn();
                string[] deviceNames = null;

                CWBaseDefinitions.LANGUAGE_ID[] supportedLanguages = ((BaseBo)this.BOModule).DianavLoc.GetSupportedLanguages();

                DtmInfo.Initialize("R2000 IP Comm",
                    "Dordevel+Quadalio",
                    CWBaseDefinitions.DTMACCESS.CONTEXT,
                    "1.4.0.1",
                    DtmConsts.CDEV_DATE);

                deviceNames = ((BaseBo)BOModule).DeviceDescriptorList.GetDeviceNameList();
                // A null name list leaves the information without device types instead of failing.
                if (deviceNames != null)
                {
                    for (int pos = 0; pos < deviceNames.Length; pos++)
                    {
                        // Each device name is paired with its descriptor description, the data
                        // path and the full language list.
                        DtmInfo.AddDeviceType(DtmConsts.GetDTMInfo(deviceNames[pos], ((BaseBo)BOModule).DeviceDescriptorList.GetDescriptionByName(deviceNames[pos]),
                                                                   DtmDataPath, supportedLanguages));
                    }
                }

                // --- Add XSD Schema Path
                string xsdSchemaPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetAssembly(GetType()).Location) + "\\FDTXMLSchemas\\2E87769A-CA08-40BD-B40A-3E61D4DF46E3";
                // The schema path is published only when the folder exists next to the assembly;
                // otherwise it is silently omitted.
                if (System.IO.Directory.Exists(xsdSchemaPath))
                {
                    DtmInfo.AddSchemaPath("2E87769A-CA08-40BD-B40A-3E61D4DF46E3", xsdSchemaPath);
                }

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.COMPONENTS, ex);
            }
        }
        #endregion

        #region IDtmDocumentation Members
        /// <summary>
        /// Only function 100 maps to a print menu; other IDs leave the documentation string
        /// untouched and return false.
        /// </summary>
        protected override bool HandleIDtmDocumentation_GetDocumentation(string strXMLFDTFunctionCall, int functionId, ref string strXMLFDTDocumentation)
        {
            bool ret = false;
            try
            {
                Tracer.TraceIn();

                string menuId = "";
                switch (functionId)
                {
                    case 100:
                        menuId = VAR.MenuConfiguration.ToString();
                        break;
                }

                if (menuId != "")
                {
                    PrintRootMenu printRootMenu;
                    printRootMenu = ((BaseBo)this.BOModule).GetPrintMenu(menuId);

                    if (printRootMenu != null)
                    {
                        strXMLFDTDocumentation = printRootMenu.GetPrintXml(this);

                        // An empty print XML counts as failure, even though it has already been
                        // assigned to the output parameter.
                        ret = (strXMLFDTDocumentation != "");
                    }
                }
                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.COMPONENTS, ex);
            }
            return ret;
        }
        #endregion

        #region IDtmParameter Members
        /// <summary>
        /// The tag is applied before the base stores the remaining parameters, so it is updated
        /// even when the base call fails; without a tag attribute, object 16 is left untouched.
        /// </summary>
        protected override bool HandleIDtmParameter_SetParameters(string parameterPath, string FdtXmlDocument)
        {
            bool ret = false;

            try
            {
                Tracer.TraceIn();
                //First set the tag value
                XmlSeeker xs = new XmlSeeker(FdtXmlDocument);
                XmlNode n = null;
                n = xs.SelectSingleNode("//x:FDT/x:DtmDevice/@fdt:tag");
                if (n != null)
                {
                    CWGenericDataType tag = ((DtmBo)BOModule).GetObject(CWBaseDefinitions.DATASET.APPLI, 16);
                    tag.Value = n.InnerText;
                    // Marking the status records that this value came through SetParameters rather
                    // than from the user interface.
                    tag.Status = CWBaseDefinitions.OBJECT_STATUS.SET_BY_DTM;
                }

                //Now store all other parameters
                ret = base.HandleIDtmParameter_SetParameters(parameterPath, FdtXmlDocument);

                Tracer.TraceOut();
            }
            catch (Exception ex)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.COMPONENTS, ex);
            }

            return ret;
        }
        #endregion

        #region IDtm2 Members Implementation
        /// <summary>
        /// These explicit interface members only forward to the base, so the COM interface maps can
        /// reach the inherited behaviour.
        /// </summary>
        bool IDtm2.Environment2(string systemTag, IFdtContainer container, string frameInfo)
        {
            return base.Environment2(systemTag, container, frameInfo);
        }

        bool IDtm2.SetSystemGuiLabel(string systemGuiLabel)
        {
            return base.SetSystemGuiLabel(systemGuiLabel);
        }

        #endregion
        #region IDtmInformation2 Members Implementation
        string IDtmInformation2.GetDeviceIdentificationInformation(string request, string protocolId)
        {
            return base.GetDeviceIdentificationInformation(request, protocolId);
        }
        #endregion

    }
}
