/*
 * Business object for one device family. It registers the device variables, the print layout and
 * the commands in OnInitializeDataset. That method must run before OnInitializeFinished and
 * WriteGUIValue, because both use the lists and readers it creates. Afterwards the object reacts
 * to three things: changes in device-read values (protocol version, parameter list), which reshape
 * option lists and visibility; GUI writes, which persist display settings in the current user's
 * registry or start upload, download, reset and reboot requests; and transaction callbacks, which
 * gather upload/download errors, count scan-frequency timeouts and forward responses to the
 * matching command.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CWGenericBase;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.DeviceDescription;
using SELBERO.DTM.Extensions;
using SELBERO.DTM.General;
using SELBERO.DTM.Language;
using SELBERO.DTM.Printing;
using SELBERO.PF.VDM2000.Cmds;
using SELBERO.PF.VDM2000.DeviceDescription;
using SELBERO.PROTOCOL.VDM2000IP.Cmds;
using SELBERO.PROTOCOL.VDM2000IP.Communication;
using CWBaseDefinitions;
using Microsoft.Win32;
using static CWBaseDefinitions.DATASET;

#endregion

namespace SELBERO.PF.VDM2000.Dtm
{
    /// <summary>
    /// ComVisible(false) hides this type from COM clients. Device variables are addressed
    /// throughout by casting VAR enum members to int, and the same enum names serve as registry
    /// value names.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DtmBo : SELBERO.DTM.BusinessObject.BaseBo
    {
        #region Constructors

        /// <summary>
        /// Only forwards the data path to the base object. The variables, commands and helper lists
        /// are not created here but in OnInitializeDataset, so the fields stay null until then.
        /// </summary>
        public DtmBo(string datapath)
            : base(datapath, true)
        {
        }

        #endregion

        #region private Functions

        /// <summary>
        /// Rebuilds the scan resolution choice list shown to the user, as a pipe-separated
        /// "id=text" string. The candidate ids depend on the interaction capability flag. Ids 1680,
        /// 2100 and 2800 get a width marker when the device's protocol version is known and below
        /// 1.02. Called from ProtocolVersionNum_Changed whenever the device reports a protocol
        /// version.
        /// </summary>
        private void UpdateScanResolutionValues()
        {
            // The capability flag is set to 1 in OnInitializeDataset when the device descriptor
            // lists family "3". With the flag set, the shorter candidate list below is used.
            var isFieldOfInterestSupported = this.GetObject(DATASET.VARIABLE_DATASET, (int)VAR.deviceInteractionCapability).Int == 1;

            var widthError = string.Empty;
            var scanResolutionList = string.Empty;
            List<int> deviceRequiresScanResolutionFeatureList = null;
            // Read from the container dataset, which holds the value read from the device. Its
            // initial 0.0 means no version is known yet, and the check below then adds no marker.
            var version = this.GetObject(DATASET.CONTAINER_DATASET, (int)VAR.ProtocolVersionIdentifier).Float;
            // Example: version 1.01 sets the marker; 1.02 and 0.0 leave widthError empty.
            if (version > 0 && version < 1.02f)
            {
                widthError = "(N/A)";
            }

            if (isFieldOfInterestSupported)
            {
                // The reduced set lacks 25200, 16800, 12600 and 10080. A device with the
                // capability flag therefore never offers those resolutions.
                deviceRequiresScanResolutionFeatureList =
                    new List<int>(new[]
                                      {
                                          8400, 7200, 6300, 5600, 5040, 4200, 3600, 2800, 2400, 2100, 
                                          1800, 1680, 1440, 1200, 900, 800, 720, 600, 480, 450, 400, 
                                          360, 240, 180, 144, 120, 90, 72
                                      });
            }
            else
            {
                // The full set starts at 25200, which is also the default value registered for
                // VarScanResolution.
                deviceRequiresScanResolutionFeatureList =
                    new List<int>(new[]
                                      {
                                          25200, 16800, 12600, 10080, 8400, 7200, 6300, 5600, 5040, 4200,
                                          3600, 2800, 2400, 2100, 1800, 1680, 1440, 1200, 900, 800, 720,
                                          600, 480, 450, 400, 360, 240, 180, 144, 120, 90, 72
                                      });
            }

            // The localised enum items decide both the texts and the order of the result; the
            // integer lists above act only as a membership filter.
            var baseLocEnumItemList = this.DianavLoc.GetEnumItems(VAR.VarScanResolution.ToString(), "GLOBAL");
            foreach (var baseLocEnumItem in baseLocEnumItemList)
            {
                // Enum items whose id is not in the candidate list are dropped silently, so an id
                // missing from the localisation never appears even if listed above.
                if (deviceRequiresScanResolutionFeatureList.Contains(baseLocEnumItem.Id))
                {
                    // A separator is added only once the string already has content. Example:
                    // items 8400 and 7200 give "8400=<text>|7200=<text>".
                    scanResolutionList += (scanResolutionList == "" ? "" : "|") +
                                          baseLocEnumItem.Id + "=" + baseLocEnumItem.Text;

                    // widthError is non-empty only in the old-protocol case set above.
                    if (!string.IsNullOrEmpty(widthError))
                    {
                        // The marker goes after the item text, for example "1680=<text> (N/A)".
                        // These are the same three values that ScanResolution_Changed and
                        // PrepareDownload treat as unsupported.
                        if (baseLocEnumItem.Id == 1680 || baseLocEnumItem.Id == 2100 || baseLocEnumItem.Id == 2800)
                            scanResolutionList += " " + widthError;
                    }
                }
            }
            // The list is written to the variable dataset, where the GUI reads the selectable
            // values.
            this.GetObject(DATASET.VARIABLE_DATASET, (int)VAR.VarScanResolutionList).Value = scanResolutionList;

            // Recomputes the resolution warning, because the protocol version that decides it may
            // just have changed. Passing null is fine, since the handler ignores its argument.
            ScanResolution_Changed(null);
        }

        /// <summary>
        /// Rebuilds the display mode choice list. Unlike the scan resolution list, every localised
        /// item is kept. Ids 7, 8 and 9 get an "unsupported" note when the device's parameter list
        /// is known and lacks "hmi_static_text_1". Called after registry loading and on every
        /// parameter list change.
        /// </summary>
        private void UpdateDisplayModeValues()
        {
            String hmiStaticTextList = GetObject(CONTAINER_DATASET, (int)VAR.VarParameterList).String;
            String displayModeWarning = "";
            String displayModeList = "";

            // An empty parameter list means it has not been read from the device yet, so no
            // warning is shown until the real list arrives.
            if (!String.IsNullOrEmpty(hmiStaticTextList) && !hmiStaticTextList.Contains("hmi_static_text_1"))
            {
                // Localised text with an English fallback if the key is missing.
                displayModeWarning = GetLangString(VAR.LabelDisplayModeNotSupported.ToString(), "(Feature not supported by device)");
            }

            List<DianavLocEnumItem> baseLocEnumItemList = DianavLoc.GetEnumItems(VAR.VarDisplayMode.ToString(), "GLOBAL");
            foreach (DianavLocEnumItem baseLocEnumItem in baseLocEnumItemList)
            {
                // Same format as the scan resolution list: "id=text" entries joined by "|", with
                // no leading separator.
                displayModeList += (displayModeList == "" ? "" : "|") + baseLocEnumItem.Id + "=" + baseLocEnumItem.Text;
                if (!String.IsNullOrEmpty(displayModeWarning))
                {
                    // These three modes depend on the static text feature. PrepareDownload asks
                    // for confirmation for the same three values.
                    if (baseLocEnumItem.Id == 7 ||
                        baseLocEnumItem.Id == 8 ||
                        baseLocEnumItem.Id == 9)
                    {
                        displayModeList += " " + displayModeWarning;
                    }
                }
            }
            // The list is stored under VarDisplayModeLIst, the enum member registered for it in
            // OnInitializeDataset.
            GetObject(VARIABLE_DATASET, (int)VAR.VarDisplayModeLIst).Value = displayModeList;
        }

        /// <summary>
        /// Loads a bitmap file chosen in the GUI (through VarDeviceManufacturerBitmapFileName) into
        /// BitmapBuffer. The HMI display setup command was given BitmapBuffer when it was created.
        /// On any failure an error message is raised and BitmapBuffer keeps its previous value.
        /// </summary>
        private void LoadDeviceBitmap(string filename)
        {
            Bitmap bitmap = null;
            string msg;

            try
            {
                // Throws for a missing, unreadable or non-image file; the catch below turns that
                // into a user message.
                bitmap = new Bitmap(filename);
            }
            catch (Exception ex)
            {
                // The file name and the exception text are passed as message arguments separated
                // by "|".
                msg = GetLangStringMsg(VAR.MsgErrorOnLoadingBitmap.ToString(), filename + "|" + ex.Message);
                DTMModule.Events.OnErrorMessage(msg);
                return;
            }

            // Only a 1-bit indexed image of exactly 252 by 24 is accepted; for a Bitmap,
            // PhysicalDimension holds its pixel size. A 24-bit image, or a 1-bit image of 250 by
            // 24, is rejected with a format message.
            if (bitmap.PixelFormat != PixelFormat.Format1bppIndexed || bitmap.PhysicalDimension.Width != 252f || bitmap.PhysicalDimension.Height != 24f)
            {
                msg = GetLangStringMsg(VAR.MsgBitmapFormatNotSupported.ToString(), filename);
                DTMModule.Events.OnErrorMessage(msg);
                return;
            }

            // The image is converted by the display setup command's own GetBitmap, so the stored
            // value has the form that command sends.
            GetObject(VARIABLE_DATASET, (int)VAR.BitmapBuffer).Value = VDM2000IPCmdHMIDisplaySetup.GetBitmap(bitmap);
        }

        #endregion

        #region Variables

        /// <summary>
        /// Continuous scan data reader, built from the read and stop scan commands. WriteGUIValue
        /// pauses and resumes it, StartDownload and the end of a download block toggle it, and
        /// OnRelease disposes it.
        /// </summary>
        private DtmCyclicDataReader m_CyclicDataReader;
        /// <summary>
        /// Maximum number of scan-frequency timeouts before a forced disconnect. It defaults to 10
        /// and is overwritten from the ini file. A negative value turns the timeout check in
        /// OnTransactionResponse off.
        /// </summary>
        private int m_CommunicationTimeoutRetryMax = 10;
        /// <summary>
        /// Collects error and warning lines during an upload or download block. It is replaced with
        /// an empty builder at each block start and reported at block end. It stays null until the
        /// first block begins, and responses are not collected while it is null.
        /// </summary>
        private StringBuilder m_ErrorList;
        /// <summary>
        /// Periodic reader that repeatedly runs m_ScanFrequencyCmd. It is paused and resumed around
        /// downloads together with m_CyclicDataReader.
        /// </summary>
        private DtmCyclicCmdReader m_CyclicScanFrequencyReader;
        /// <summary>
        /// Kept so that OnTransactionResponse can recognise this command's timeouts by comparing
        /// Hashkeys.
        /// </summary>
        private VDM2000IPBaseCmd m_ScanFrequencyCmd;
        /// <summary>
        /// Number of scan-frequency timeouts since the last communication setup or forced
        /// disconnect. Successful responses do not reset it, so timeouts do not need to be
        /// consecutive.
        /// </summary>
        private int m_CommunicationTimeoutRetryCount;
        /// <summary>
        /// Its write transaction is sent whenever the GUI writes VarInit.
        /// </summary>
        private VDM2000IPCmdLocatorIndication m_CmdLocatorIndication;
        /// <summary>
        /// Ids of the live view display settings. A GUI write to any of them bypasses the action
        /// switch in WriteGUIValue; only those also in m_RegistryVariableList are stored.
        /// </summary>
        private List<int> m_LiveViewVariableList;
        /// <summary>
        /// Ids stored in the current user's registry. This is a subset of m_LiveViewVariableList:
        /// every entry except the four field-of-interest values. Values are loaded in
        /// OnInitializeFinished and saved on GUI writes and on reset.
        /// </summary>
        private List<int> m_RegistryVariableList;

        #endregion

        #region DTM BO Implementation

        /// <summary>
        /// Runs the base checks first, then up to two yes/no confirmations for settings the
        /// connected device cannot apply. The second check runs only if everything before it
        /// passed. Any answer other than yes makes the method return false, which stops the
        /// download.
        /// </summary>
        public override bool PrepareDownload()
        {
            var prepareDownload = base.PrepareDownload();
            if (prepareDownload)
            {
                // A null result means the display mode variable is not registered, and the display
                // mode check is skipped.
                var dataIntHmiDisplayMode = GetObject(VARIABLE_DATASET, (int)VAR.VarDisplayMode);
                if (dataIntHmiDisplayMode != null)
                {
                    var displayModeValue = dataIntHmiDisplayMode.Int;
                    if (displayModeValue == 7 ||
                        displayModeValue == 8 ||
                        displayModeValue == 9)
                    {
                        var hmiStaticTextList = GetObject(CONTAINER_DATASET, (int)VAR.VarParameterList).String;
                        // An empty parameter list also leads to the question here, because "" does
                        // not contain the text. UpdateDisplayModeValues shows no warning in that
                        // case.
                        if (!hmiStaticTextList.Contains("hmi_static_text_1"))
                        {
                            var text = GetLangString(VAR.MsgDisplayModeNotSupported.ToString(),
                                                     "The connected device does not support the selected HMI display mode '%s'. Do you want to continue (using a default value)?");
                            // "%s" is replaced by the localised name of the selected mode, not by
                            // its number.
                            text = text.Replace("%s",
                                        DTMModule.Resource.GetResourceEnumItem(VAR.VarDisplayMode.ToString(),
                                                                               displayModeValue));
                            // The result is true only if the dialog returns the yes value; the yes
                            // button is passed as the default.
                            prepareDownload = (DTMModule.Dialog.FdtMessageBox(text, (MSGBOXTYPE)MsgBoxType.qmsg, (MSGBOXBTNGROUP)MsgBoxGroup.ok | (MSGBOXBTNGROUP)MsgBoxGroup.cancel, (MSGBOXBTN)MsgBoxBtn.yes) == (MSGBOXBTN)MsgBoxBtn.yes);
                        }
                    }
                }
            }

            if (prepareDownload)
            {
                // Same protocol version window as ScanResolution_Changed: a known version below
                // 1.02.
                var commandProtocolVersion = GetObject(CONTAINER_DATASET, (int) VAR.ProtocolVersionIdentifier).Float;
                var reflectance = false;

                var scanResolutionValue = 0;
                // With version 0.0 (not read yet) or 1.02 and above, scanResolutionValue stays 0
                // and no question is asked.
                if (commandProtocolVersion > 0 && commandProtocolVersion < 1.02f)
                {
                    scanResolutionValue = GetObject(VARIABLE_DATASET, (int)VAR.VarScanResolution).Int;
                    // Example: version 1.01 with resolution 2100 sets reflectance and leads to the
                    // confirmation. Resolution 1800 passes without a question.
                    switch (scanResolutionValue)
                    {
                        case 1680:
                        case 2100:
                        case 2800:
                            reflectance = true;
                            break;
                    }
                }

                if (reflectance)
                {
                    string text = GetLangString(VAR.MsgScanResolutionNotSupported.ToString(),
                                                "The connected device does not support the selected Samples / Angular resolution '%s'. Do you want to continue (using the next smallest value)?");
                    // The placeholder shows the localised text of the rejected resolution.
                    text = text.Replace("%s", DTMModule.Resource.GetResourceEnumItem(VAR.VarScanResolution.ToString(), scanResolutionValue));
                    prepareDownload = (DTMModule.Dialog.FdtMessageBox(text, (MSGBOXTYPE)MsgBoxType.qmsg, (MSGBOXBTNGROUP)MsgBoxGroup.ok | (MSGBOXBTNGROUP)MsgBoxGroup.cancel, (MSGBOXBTN)MsgBoxBtn.yes) == (MSGBOXBTN)MsgBoxBtn.yes);
                }
            }
            return prepareDownload;
        }

        /// <summary>
        /// After the base reset, writes the new default values of the registry-backed settings and
        /// of the refresh rate back to the registry. Otherwise OnInitializeFinished would restore
        /// the old user values in the next session. Finally the zoom level is set back to 0.
        /// </summary>
        public override void OnResetAllVariablesToDefault()
        {
            base.OnResetAllVariablesToDefault();

            CWGenericDataType currentDataType = null;
            // Going through the live view list filtered by the registry list visits exactly the
            // registry-backed ids, because one list is a subset of the other.
            foreach (int varId in m_LiveViewVariableList)
            {
                if (m_RegistryVariableList.Contains(varId))
                {
                    currentDataType = GetObject(VARIABLE_DATASET, varId);
                    // The value is stored as an integer under the enum name. These are the same
                    // keys that OnInitializeFinished reads and WriteGUIValue writes.
                    ToolFunctions.SetRegValue(Registry.CurrentUser, "SOFTWARE\\DORDEVEL+QUADALIO\\DTMS\\PFVDM2000IPDtm", ((VAR)varId).ToString(), Convert.ToInt32(currentDataType.Value));
                }
            }

            //Update Refresh Rate
            currentDataType = GetObject(VARIABLE_DATASET, (int) VAR.VarRefreshRate);
            // The registry value name here comes from the data object's Name, not from the enum
            // name.
            ToolFunctions.SetRegValue(Registry.CurrentUser, "SOFTWARE\\DORDEVEL+QUADALIO\\DTMS\\PFVDM2000IPDtm", currentDataType.Name, Convert.ToInt32(currentDataType.Value));

            //Update Zoom
            currentDataType = GetObject(VARIABLE_DATASET, (int) VAR.VarViewZoomLevel);
            // The zoom passes through 1 before ending at 0, the value registered in
            // OnInitializeDataset, so each assignment really changes the value even when the zoom
            // was already 0.
            currentDataType.Value = 1;
            currentDataType.Value = 0;
        }

        /// <summary>
        /// A new communication link starts the timeout count at zero before the base handling runs,
        /// so timeouts from an earlier connection do not shorten the retry budget.
        /// </summary>
        protected override void OnCommunicationSet()
        {
            m_CommunicationTimeoutRetryCount = 0;
            base.OnCommunicationSet();
        }

        /// <summary>
        /// Builds everything the object needs: the retry limit from R2000.CFG, the capability flag
        /// from the descriptor, every variable, the registry and live view id lists, the print tree
        /// and the command set. Any exception is traced and not rethrown. Every step after the
        /// failing one, such as later commands or the cyclic readers, is then not created.
        /// </summary>
        protected override void OnInitializeDataset(DeviceDescriptor devdesc)
        {
            try
            {
                Tracer.TraceIn();
                // The descriptor is used through this cast for DeviceFamily and the zoom limits;
                // the base descriptor still supplies the name and picture.
                VDM2000DeviceDescriptor voDevDesc = devdesc as VDM2000DeviceDescriptor;
                // The configuration file is looked up in the DTM data directory.
                string configPath = Path.Combine(DTMModule.DtmDataPath, "R2000.CFG");
                IniFile iniFile = new IniFile(configPath);
                bool isDiag = false;
                bool dianaVasWork = false;

                //Timeout Setup
                try
                {
                    // A missing key yields "10". A failure while reading or converting is ignored
                    // and leaves the field at its previous value.
                    m_CommunicationTimeoutRetryMax = ToolFunctions.ToInt(iniFile.IniReadValue("EthernetSetup",
                                                                                          "ConnectTimeoutRetry",
                                                                                          "10"));
                }
                catch
                {
                }

                //Check Diaganostic is own by DTM
                if (voDevDesc.DeviceFamily != null)
                {
                    // The loop stops at the first "3", so entries after it are not examined.
                    foreach (string strVal in voDevDesc.DeviceFamily)
                    {
                        if (strVal == "3") //Diagnostic add on device family
                        {
                            dianaVasWork = true;
                            break;
                        }
                    }
                }

                // Each AddObjectInt call registers one variable with its id, default value, a unit
                // text (for example "Hz" for the frequencies), its persistence and an optional
                // change handler (null for none). The trailing flags and read-only handling differ
                // from call to call.
                AddObjectInt((int)VAR.TcpClientReceiveBuffer, "", "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.TcpClientCommandBuffer, "", "", PERSISTENT.VOLATILE, true, null, false);
                SetValidationVariables((int)VAR.TcpClientReceiveBuffer, (int)VAR.TcpClientCommandBuffer);

                AddObjectInt((int)VAR.deviceProductName, devdesc.DeviceName, "", PERSISTENT.VOLATILE, true, null,
                             enumReadOnlyHandling.NONE, false);
                AddObjectInt((int)VAR.devicePicture, devdesc.DevicePicture, "", PERSISTENT.VOLATILE, true, null, false);
                // Stored as 1 or 0; UpdateScanResolutionValues compares this value with 1 to pick
                // its candidate list.
                AddObjectInt((int)VAR.deviceInteractionCapability, dianaVasWork ? 1 : 0, "",
                             PERSISTENT.VOLATILE, true, null, false);
                // Zoom limits come from the device descriptor. The current zoom level starts at 0,
                // the same value OnResetAllVariablesToDefault sets.
                AddObjectInt((int)VAR.VarViewMaxZoomLevel, voDevDesc.MaxZoomLevel, "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.VarViewMinZoomLevel, voDevDesc.MinZoomLevel, "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.VarViewDefaultZoomLevel, voDevDesc.DefaultZoomLevel, "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.VarViewZoomLevel, 0, "", PERSISTENT.VOLATILE, true, null, false);
                // ParameterList_Changed reacts only to the container copy of this list, which
                // holds what the device reports.
                AddObjectInt((int)VAR.VarParameterList, "", "", PERSISTENT.VOLATILE, true,
                             ParameterList_Changed, enumReadOnlyHandling.READONLY, false, false, "");
                // Download, upload and DTM reset act as command triggers: WriteGUIValue starts the
                // action whenever one of them is written.
                AddObjectInt((int)VAR.VarDownload, 0, "", PERSISTENT.VOLATILE, true, null,
                             enumReadOnlyHandling.HANDLING_KEEP, true, false, null);
                AddObjectInt((int)VAR.VarUpload, 0, "", PERSISTENT.VOLATILE, true, null,
                             enumReadOnlyHandling.HANDLING_KEEP, true, false, null);
                AddObjectInt((int)VAR.VarResetDtmToDefaults, 0, "", PERSISTENT.VOLATILE, true, null,
                             enumReadOnlyHandling.READONLY, true, false, null);
                AddObjectInt((int)VAR.VarVirtualRouting, 1, "", PERSISTENT.PERSISTENT, true, null,
                             enumReadOnlyHandling.READONLY, true, false, null);

                // A fixed version text and the build date are shown as volatile information
                // values.
                AddObjectInt((int)VAR.VarBuilderVersionNumber, "1.2.2.1", "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.VarBuildDate, DtmConsts.CDEV_DATE.ToShortDateString(), "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.MgtUserFreeArea, "", "", PERSISTENT.VOLATILE, true, null, false);
                // Device information starts as "-/-" until the sensor info command fills in the
                // values read from the device.
                AddObjectInt((int)VAR.VarHardwareVersion, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE,
                             false, false, "-/-");
                AddObjectInt((int)VAR.VarDeviceIPAddress, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE,
                             false, false, "-/-");
                AddObjectInt((int)VAR.VarDeviceMACAddress, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE,
                             false, false, "-/-");
                AddObjectInt((int)VAR.VarDeviceManufacturer, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE,
                             false, false, "-/-");
                AddObjectInt((int)VAR.VarDevicePartNumber, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE,
                             false, false, "-/-");
                AddObjectInt((int)VAR.VarDeviceProductName, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE,
                             false, false, "-/-");
                // The tag defaults to the device name and, like the user notes, is handled by the
                // tag command during upload and download.
                AddObjectInt((int)VAR.VarTag, devdesc.DeviceName, "", PERSISTENT.PERSISTENT, true, null,
                             enumReadOnlyHandling.READONLY, true, true, null, enumExtensionVariable.vtrgEXT_LOCAL);
                AddObjectInt((int)VAR.VarUserNotes, "", "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.unitExtendEdd, "", "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.VarIPMode, 0, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.deviceEthernetIPOption, 0, "", PERSISTENT.PERSISTENT, true, null, true);
                // The combined IP address text is volatile; it is rebuilt from the four persistent
                // parts by IPAddress_Changed.
                AddObjectInt((int)VAR.VarIPAddress, "", "", PERSISTENT.VOLATILE, true, null, true);
                // Each of the four address parts calls IPAddress_Changed, so editing any part
                // rebuilds the dotted text.
                AddObjectInt((int)VAR.deviceEthernetIPAddress1, 0, "", PERSISTENT.PERSISTENT, true, IPAddress_Changed, true);
                AddObjectInt((int)VAR.deviceEthernetIPAddress2, 0, "", PERSISTENT.PERSISTENT, true, IPAddress_Changed, true);
                AddObjectInt((int)VAR.deviceEthernetIPAddress3, 0, "", PERSISTENT.PERSISTENT, true, IPAddress_Changed, true);
                AddObjectInt((int)VAR.deviceEthernetIPAddress4, 0, "", PERSISTENT.PERSISTENT, true, IPAddress_Changed, true);

                // The subnet mask follows the same pattern: a volatile combined text plus four
                // persistent parts with a shared handler.
                AddObjectInt((int)VAR.VarIPSubnetMask, "", "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.deviceEthernetIPSubnetMask1, 0, "", PERSISTENT.PERSISTENT, true, IPSubNetMask_Changed, true);
                AddObjectInt((int)VAR.deviceEthernetIPSubnetMask2, 0, "", PERSISTENT.PERSISTENT, true, IPSubNetMask_Changed, true);
                AddObjectInt((int)VAR.deviceEthernetIPSubnetMask3, 0, "", PERSISTENT.PERSISTENT, true, IPSubNetMask_Changed, true);
                AddObjectInt((int)VAR.deviceEthernetIPSubnetMask4, 0, "", PERSISTENT.PERSISTENT, true, IPSubNetMask_Changed, true);

                // The gateway follows the same pattern with IPGateway_Changed.
                AddObjectInt((int)VAR.VarIPGateway, "", "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.deviceEthernetIPGateway1, 0, "", PERSISTENT.PERSISTENT, true, IPGateway_Changed, true);
                AddObjectInt((int)VAR.deviceEthernetIPGateway2, 0, "", PERSISTENT.PERSISTENT, true, IPGateway_Changed, true);
                AddObjectInt((int)VAR.deviceEthernetIPGateway3, 0, "", PERSISTENT.PERSISTENT, true, IPGateway_Changed, true);
                AddObjectInt((int)VAR.deviceEthernetIPGateway4, 0, "", PERSISTENT.PERSISTENT, true, IPGateway_Changed, true);
                // The "Current" values show the device's active network settings, filled by the
                // current Ethernet setup command; "-/-" marks values not read yet.
                AddObjectInt((int)VAR.VarIPModeCurrent, 0, "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, 0);
                AddObjectInt((int)VAR.VarIPAddressCurrent, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarIPAddressCurrent1, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarIPAddressCurrent2, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarIPAddressCurrent3, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarIPAddressCurrent4, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarIPSubnetMaskCurrent, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarIPSubnetMaskCurrent1, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarIPSubnetMaskCurrent2, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarIPSubnetMaskCurrent3, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarIPSubnetMaskCurrent4, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarIPGatewayCurrent, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarIPGatewayCurrent1, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarIPGatewayCurrent2, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarIPGatewayCurrent3, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarIPGatewayCurrent4, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, true, false, "-/-");
                AddObjectInt((int)VAR.VarReboot, 0, "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.HANDLING_KEEP, false);
                AddObjectInt((int)VAR.VarDeviceList, "", "", PERSISTENT.VOLATILE, true, null, false);
                // The resolution choice list starts empty and is filled by
                // UpdateScanResolutionValues once a protocol version arrives.
                AddObjectInt((int)VAR.VarScanResolutionList, "", "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.VarScanResolutionWarning, 0, "", PERSISTENT.VOLATILE, true, null, false);
                // Default 25200 is the highest entry of the full candidate list. Every change
                // recomputes VarScanResolutionWarning.
                AddObjectInt((int)VAR.VarScanResolution, 25200, "", PERSISTENT.PERSISTENT, true, ScanResolution_Changed, true);
                AddObjectInt((int)VAR.VarLiveViewEnable, 0, "", PERSISTENT.VOLATILE, false, null, true);
                AddObjectInt((int)VAR.VarLiveViewKeepRatio, 0, "", PERSISTENT.VOLATILE, false, null, true);
                // The measured frequency is text so that "-/-" can stand for "not measured yet";
                // the cyclic scan frequency reader fills it in.
                AddObjectInt((int)VAR.VarScanFrequencyMeasuredValue, "-/-", "Hz",
                             PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, false, false, "-/-");
                AddObjectInt((int)VAR.VarScanFrequencySetValue, 50, "Hz",
                             PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarScanDirection, 0, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarServiceFunctionLabel, "", "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.VarScanData, "", "", PERSISTENT.VOLATILE, true, null, false);

                // The refresh rate default comes from the registry, with 50 if nothing is stored.
                // WriteGUIValue and the reset write it back.
                AddObjectInt((int)VAR.VarRefreshRate, ToolFunctions.GetRegValue(Registry.CurrentUser, "SOFTWARE\\DORDEVEL+QUADALIO\\DTMS\\PFVDM2000IPDtm", VAR.VarRefreshRate.ToString(), 50), "", PERSISTENT.PERSISTENT, true, null, false);
                // Live data starts enabled (1); writing 0 later pauses the cyclic data reader.
                AddObjectInt((int)VAR.VarLiveViewEnableLiveData, 1, "", PERSISTENT.VOLATILE, true, null,
                             enumReadOnlyHandling.READONLY, false);

                // The field-of-interest values start at -999 for left and width and 0 for start
                // and size. They belong to the live view list but not to the registry list, so
                // they are never stored in the registry.
                AddObjectInt((int)VAR.VarFoILeft, -999, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarFoIStart, 0, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarFoISize, 0, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarFoIWidth, -999, "", PERSISTENT.PERSISTENT, true, null, true);
                // Averaging and decimation each have a handler that hides their factor list while
                // the option is 0.
                AddObjectInt((int)VAR.VarScanAveraging, 0, "", PERSISTENT.PERSISTENT, true, ScanAveraging_Changed, true);
                AddObjectInt((int)VAR.VarAveragingFactorList, 2, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarScanPointDecimation, 0, "", PERSISTENT.PERSISTENT, true, ScanPointDecimation_Changed, true);
                AddObjectInt((int)VAR.VarDecimationFactorList, 2, "", PERSISTENT.PERSISTENT, true, null, true);
                // Created here, before it is filled below; it must exist before
                // OnInitializeFinished, WriteGUIValue or the reset use it.
                m_RegistryVariableList = new List<int>();
                AddObjectInt((int)VAR.VarPointSizeList, 0, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarLineWidthList, 1, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarBorderWidthList, 1, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarIncreaseDetection, 0, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarSymbolSize, 0, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarLabelSize, 0, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarMultiplyHeight, 0, "", PERSISTENT.PERSISTENT, true, null, true);

                // Seven display settings are mirrored in the registry; each one also appears in
                // the live view list below.
                m_RegistryVariableList.Add((int)(VAR.VarPointSizeList));
                m_RegistryVariableList.Add((int)(VAR.VarLineWidthList));
                m_RegistryVariableList.Add((int)(VAR.VarBorderWidthList));
                m_RegistryVariableList.Add((int)(VAR.VarIncreaseDetection));
                m_RegistryVariableList.Add((int)(VAR.VarSymbolSize));
                m_RegistryVariableList.Add((int)(VAR.VarMultiplyHeight));
                m_RegistryVariableList.Add((int)(VAR.VarLabelSize));

                // The live view list holds the seven registry-backed ids plus the four
                // field-of-interest ids, eleven in total.
                m_LiveViewVariableList = new List<int>();
                m_LiveViewVariableList.Add((int)(VAR.VarPointSizeList));
                m_LiveViewVariableList.Add((int)(VAR.VarLineWidthList));
                m_LiveViewVariableList.Add((int)(VAR.VarBorderWidthList));
                m_LiveViewVariableList.Add((int)(VAR.VarIncreaseDetection));
                m_LiveViewVariableList.Add((int)(VAR.VarSymbolSize));
                m_LiveViewVariableList.Add((int)(VAR.VarMultiplyHeight));
                m_LiveViewVariableList.Add((int)(VAR.VarLabelSize));
                m_LiveViewVariableList.Add((int)(VAR.VarFoILeft));
                m_LiveViewVariableList.Add((int)(VAR.VarFoIStart));
                m_LiveViewVariableList.Add((int)(VAR.VarFoISize));
                m_LiveViewVariableList.Add((int)(VAR.VarFoIWidth));

                AddObjectInt((int)VAR.VarDeviceOperationStatus, "", "", PERSISTENT.VOLATILE, true, null, false);
                // The two status values are written by ParameterList_Changed: 0 while the feature
                // is shown read-only, 1 while it is hidden.
                AddObjectInt((int)VAR.VarParameterLockStatus, 0, "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.READONLY, false, false, 0);
                AddObjectInt((int)VAR.VarStaticTextEnableStatus, 0, "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.READONLY, false, false, 0);
                AddObjectInt((int)VAR.VarDisplayMode, 0, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarDisplayModeLIst, "", "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.VarDisplayLanguage, 0, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarLocalControl, 0, "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarParameterLock, 0, "", PERSISTENT.PERSISTENT, true, null, true);
                // The static texts have fixed default texts and are sent by the HMI display setup
                // command along with BitmapBuffer.
                AddObjectInt((int)VAR.VarStaticText1, "Dordevel+Quadalio", "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarStaticText2, "R2000", "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarBitmapGraphic, "", "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.VarBitmapGraphicList, "", "", PERSISTENT.VOLATILE, true, null, false);
                // The default is a fixed persistent string of the kind LoadDeviceBitmap stores;
                // loading a valid file replaces it.
                AddObjectInt((int)VAR.BitmapBuffer, "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4IAz4IAz4IAz4IAz4IAz4IAz4IAz4P8z4P8z4P8z4PEg4PEg4PEgYPEgYPEgYPEgIPEgIPMyIPMzIPMzIPMzIPMzIPMzIPMzIPMzIPAzIPAzIPAzIPhzIPhzIPzzIP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4IAz4IAz4IAz4IAz4IAz4IAz4IAz4P8z4P8z4P8z4PEg4PEg4PEgYPEgYPEgYPEgIPEgIPMyIPMzIPMzIPMzIPMzIPMzIPMzIPMzIPAzIPAzIPAzIPhzIPhzIPzzIP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4IAz4IAz4IAz4IAz4IAz4IAz4IAz4P8z4P8z4P8z4PEg4PEg4PEgYPEgYPEgYPEgIPEgIPMyIPMzIPMzIPMzIPMzIPMzIPMzIPMzIPAzIPAzIPAzIPhzIPhzIPzzIP//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4P//4AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA", "", PERSISTENT.PERSISTENT, true, null, true);
                AddObjectInt((int)VAR.VarDeviceManufacturerBitmapFileName, "", "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.VarDeviceMenuIndex, "", "", PERSISTENT.VOLATILE, true, null, false);
                AddObjectInt((int)VAR.VarDeviceSerial, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, false, false, "-/-");
                AddObjectInt((int)VAR.VarFirmwareVersion, "-/-", "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.NONE, false, false, "-/-");
                // isDiag is true only while the protocol version is registered; the detection
                // version and device status get false.
                isDiag = true;
                AddObjectInt((int)VAR.VarProtocolVersion, "-/-", "", PERSISTENT.VOLATILE, isDiag, null, enumReadOnlyHandling.NONE, false, false, "-/-");
                isDiag = false;
                AddObjectInt((int)VAR.VarDetectionVersion, "-/-", "", PERSISTENT.VOLATILE, isDiag, null, enumReadOnlyHandling.NONE, false, false, "-/-");
                AddObjectInt((int)VAR.VarDeviceStatus, 0, "", PERSISTENT.VOLATILE, isDiag, null, enumReadOnlyHandling.NONE, false, false, 0);
                AddObjectInt((int)VAR.VarRestoreFactorySettings, 0, "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.HANDLING_KEEP, false);
                AddObjectInt((int)VAR.VarInit, 0, "", PERSISTENT.VOLATILE, true, null, enumReadOnlyHandling.HANDLING_KEEP, false, false, 0);
                // A float starting at 0.0, meaning unknown. Its handler rebuilds the scan
                // resolution list when the device's value arrives in the container dataset.
                AddObjectInt((int)VAR.ProtocolVersionIdentifier, 0.0f, "", PERSISTENT.VOLATILE, true, ProtocolVersionNum_Changed, enumReadOnlyHandling.READONLY, false, false, 0.0f);

                #region Print BO

                // The print tree is: Parameter root, then an Overview with sensor info, Ethernet,
                // measurement, display and service diagnosis sections. The Ethernet section holds
                // the current and the configured IP settings; service diagnosis holds the version
                // information.
                PrintRootMenu pmenuParameter = (new PrintRootMenu(Tracer, VAR.MenuParameter.ToString()));
                AddPrintMenu(pmenuParameter);

                //Overview
                PrintMenu pmenuSub1 = new PrintMenu(Tracer, VAR.MenuOverview.ToString());
                pmenuParameter.AddSubNode(pmenuSub1);
                //Sensor Info

                PrintMenu pSub2 = new PrintMenu(Tracer, VAR.LabelSensorInfo.ToString());
                // Entries that pass CONTAINER_DATASET print the value read from the device; the
                // others use the overload without a dataset argument.
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarDeviceManufacturer.ToString(), CONTAINER_DATASET, "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarDeviceProductName.ToString(), CONTAINER_DATASET, "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarDevicePartNumber.ToString(), CONTAINER_DATASET, "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarDeviceSerial.ToString(), CONTAINER_DATASET, "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarDeviceMACAddress.ToString(), CONTAINER_DATASET, "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarDeviceIPAddress.ToString(), CONTAINER_DATASET, "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarTag.ToString(), "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarUserNotes.ToString(), "", false, null));
                pmenuSub1.AddSubNode(pSub2);

                //Ethernet Setup
                PrintMenu pmenuSub2 = new PrintMenu(Tracer, VAR.MenuEthernetSetup.ToString());
                pmenuSub1.AddSubNode(pmenuSub2);

                // pSub2 is reused for several sections. Each section is attached to its parent
                // before the variable is pointed at a new menu, so none of them is lost.
                pSub2 = new PrintMenu(Tracer, VAR.LabelIPSettingsCurrent.ToString());
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarIPModeCurrent.ToString(), CONTAINER_DATASET, "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarIPAddressCurrent.ToString(), CONTAINER_DATASET, "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarIPSubnetMaskCurrent.ToString(), CONTAINER_DATASET, "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarIPGatewayCurrent.ToString(), CONTAINER_DATASET, "", false, null));
                pmenuSub2.AddSubNode(pSub2);
                pSub2 = new PrintMenu(Tracer, VAR.LabelIPSettings.ToString());

                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarIPMode.ToString(), "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarIPAddress.ToString(), "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarIPSubnetMask.ToString(), "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarIPGateway.ToString(), "", false, null));
                pmenuSub2.AddSubNode(pSub2);
                //Measurement Setup
                pSub2 = new PrintMenu(Tracer, VAR.MenuMeasurementSetup.ToString());
                // These entries pass a separate label key, so the printout uses a different
                // caption from the GUI variable name.
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarScanResolution.ToString(), VAR.LabelScanResolution.ToString(), false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarScanFrequencySetValue.ToString(), VAR.LabelPrintScanFrequencySetValue.ToString(), false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarScanFrequencyMeasuredValue.ToString(), DATASET.CONTAINER_DATASET, VAR.LabelPrintScanFrequencyMeasuredValue.ToString(), false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarScanDirection.ToString(), "", false, null));
                pmenuSub1.AddSubNode(pSub2);

                //Display Setup (HMI)
                pSub2 = new PrintMenu(Tracer, VAR.MenuDisplayHMI.ToString());
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarDisplayMode.ToString(), "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarDisplayLanguage.ToString(), "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarLocalControl.ToString(), "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarParameterLock.ToString(), "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarStaticText1.ToString(), VAR.LabelPrintStaticText1.ToString(), false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarStaticText2.ToString(), VAR.LabelPrintStaticText2.ToString(), false, null));
                pmenuSub1.AddSubNode(pSub2);

                //Service-Diangosis
                PrintMenu pSub = new PrintMenu(Tracer, VAR.MenuServiceDiagnosis.ToString());
                pmenuSub1.AddSubNode(pSub);

                //Version Information
                pSub2 = new PrintMenu(Tracer, VAR.LabelVersionInformation.ToString());
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarFirmwareVersion.ToString(), CONTAINER_DATASET, "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarHardwareVersion.ToString(), CONTAINER_DATASET, "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarProtocolVersion.ToString(), CONTAINER_DATASET, "", false, null));
                pSub2.AddSubNode(new PrintVariable(Tracer, VAR.VarDetectionVersion.ToString(), CONTAINER_DATASET, "", false, null));
                pSub.AddSubNode(pSub2);

                #endregion

                #region Cmds

                // The scan data read and stop commands are registered and also handed to the
                // cyclic reader, which drives the continuous live data.
                VDM2000IPBaseCmd cmdReadScanData = new VDM2000IPCmdScanData(this, (int)VAR.VarScanData);
                VDM2000IPBaseCmd cmdStopReadScan = new VDM2000IPCmdStopScanData(this);
                AddCmd(cmdReadScanData, false, false);
                AddCmd(cmdStopReadScan, false, false);
                m_CyclicDataReader = new DtmCyclicDataReader(DTMModule, cmdReadScanData, cmdStopReadScan);

                // One sensor info command fills the ten device information variables from a single
                // device answer.
                AddCmd(new VDM2000IPCmdSensorInfo(this, (int)VAR.VarDeviceManufacturer, (int)VAR.VarDeviceProductName, (int)VAR.VarDevicePartNumber,
                                                  (int)VAR.VarDeviceSerial, (int)VAR.VarFirmwareVersion, (int)VAR.VarHardwareVersion,
                                                  (int)VAR.VarDeviceMACAddress, (int)VAR.VarDeviceIPAddress, (int)VAR.VarDetectionVersion,
                                                  (int)VAR.VarDeviceStatus), false, false, true, false);

                AddCmd(new VDM2000IPCmdProtocolInfo(this, (int)VAR.VarProtocolVersion, (int)VAR.ProtocolVersionIdentifier), false, false, true, false);

                // The scan frequency command is kept in a field and polled by its own cyclic
                // reader, created with 100 and true; timeouts on it are counted in
                // OnTransactionResponse.
                m_ScanFrequencyCmd = new VDM2000IPCmdSensorScanFrequency(this, (int)VAR.VarScanFrequencyMeasuredValue);
                m_CyclicScanFrequencyReader = new DtmCyclicCmdReader(DTMModule, m_ScanFrequencyCmd, 100, true);
                AddCmd(m_ScanFrequencyCmd, false, false, true, false);
                // The setup commands for tag, measurement, HMI display and Ethernet carry the
                // persistent settings, each bound to the variables listed in its constructor.
                AddCmd(new VDM2000IPCmdTag(this, (int)VAR.VarTag, (int)VAR.VarUserNotes), true, true, false, false);
                AddCmd(new VDM2000IPCmdMeasurementSetup(this, (int)VAR.VarScanResolution, (int)VAR.VarScanFrequencySetValue, (int)VAR.VarScanDirection), true, true, false, false);
                AddCmd(new VDM2000IPCmdHMIDisplaySetup(this, (int)VAR.VarDisplayMode, (int)VAR.VarDisplayLanguage, (int)VAR.VarLocalControl, (int)VAR.VarParameterLock, (int)VAR.VarStaticText1, (int)VAR.VarStaticText2, (int)VAR.BitmapBuffer), true, true, false, false);
                AddCmd(new VDM2000IPCmdEthernetSetup(this, (int)VAR.VarIPMode, (int)VAR.deviceEthernetIPAddress1, (int)VAR.deviceEthernetIPAddress2, (int)VAR.deviceEthernetIPAddress3, (int)VAR.deviceEthernetIPAddress4, (int)VAR.deviceEthernetIPOption, (int)VAR.deviceEthernetIPSubnetMask1, (int)VAR.deviceEthernetIPSubnetMask2, (int)VAR.deviceEthernetIPSubnetMask3, (int)VAR.deviceEthernetIPSubnetMask4, (int)VAR.deviceEthernetIPGateway1, (int)VAR.deviceEthernetIPGateway2, (int)VAR.deviceEthernetIPGateway3, (int)VAR.deviceEthernetIPGateway4), true, true, false, false);
                // Reads the device's active network settings into the "Current" variables,
                // including the combined dotted texts.
                AddCmd(new VDM2000IPCmdEthernetSetupCurrent(this, (int)VAR.VarIPAddressCurrent1, (int)VAR.VarIPAddressCurrent2, (int)VAR.VarIPAddressCurrent3, (int)VAR.VarIPAddressCurrent4, (int)VAR.VarIPModeCurrent, (int)VAR.VarIPSubnetMaskCurrent1, (int)VAR.VarIPSubnetMaskCurrent2, (int)VAR.VarIPSubnetMaskCurrent3, (int)VAR.VarIPSubnetMaskCurrent4, (int)VAR.VarIPGatewayCurrent1, (int)VAR.VarIPGatewayCurrent2, (int)VAR.VarIPGatewayCurrent3, (int)VAR.VarIPGatewayCurrent4, (int)VAR.VarIPAddressCurrent, (int)VAR.VarIPSubnetMaskCurrent, (int)VAR.VarIPGatewayCurrent), true, false, true, false);
                // Kept in a field because WriteGUIValue sends its write transaction on demand
                // whenever VarInit is written.
                m_CmdLocatorIndication = new VDM2000IPCmdLocatorIndication(this, (int)VAR.VarInit);
                AddCmd(m_CmdLocatorIndication, true, false, true, false);

                #endregion

                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TRC_USER, e);
            }
        }

        /// <summary>
        /// Runs after the base has finished initializing. It overwrites each registry-backed
        /// variable with its stored value, then rebuilds the display mode list and the values
        /// derived from other variables. The lists created in OnInitializeDataset must exist by
        /// now.
        /// </summary>
        protected override void OnInitializeFinished()
        {
            base.OnInitializeFinished();

            CWGenericDataType cwGenericDataType;
            foreach (int varId in m_RegistryVariableList)
            {
                cwGenericDataType = GetObject(VARIABLE_DATASET, varId);
                // The current value is passed as the default, so a missing registry entry keeps
                // the value set at initialisation.
                cwGenericDataType.Value = ToolFunctions.GetRegValue(Registry.CurrentUser, "SOFTWARE\\DORDEVEL+QUADALIO\\DTMS\\PFVDM2000IPDtm", ((VAR)varId).ToString(), cwGenericDataType.Int);
            }
            UpdateDisplayModeValues();
            OnPersistentDataLoaded();
        }

        /// <summary>
        /// Supplies this device family's descriptor list, read from the data path given to the
        /// constructor.
        /// </summary>
        protected override DeviceDescriptorList GetDeviceDescriptorList()
        {
            return new VDM2000DeviceDescriptorList(Tracer, DataPath);
        }

        /// <summary>
        /// Names come straight from the VAR enum. Example: VarTag's id yields "VarTag", the same
        /// text used as print identifier and registry value name.
        /// </summary>
        protected override string GetVariableName(int var)
        {
            return ((VAR)var).ToString();
        }

        /// <summary>
        /// Base cleanup runs first, then both cyclic readers are disposed. Setting them to null
        /// makes a second call do nothing.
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
        /// Writes through the base first; the side effects below run only when the base accepts the
        /// value. Live view ids are only stored in the registry when they are registry-backed. All
        /// other ids go through the switch, where some trigger device actions and ids without a
        /// case need nothing more.
        /// </summary>
        public override bool WriteGUIValue(DATASET enDataSet, int ObjectId, object Value)
        {
            bool bRv = false;
            bRv = base.WriteGUIValue(enDataSet, ObjectId, Value);

            if (bRv)
            {
                // Live view settings skip the switch entirely: the four field-of-interest ids are
                // only written to the dataset.
                if (m_LiveViewVariableList.Contains(ObjectId))
                {
                    if (m_RegistryVariableList.Contains(ObjectId))
                    {
                        // Write 'ObjectID' (in this case) to Windows Registry.
                        ToolFunctions.SetRegValue(Registry.CurrentUser,
                                                  "SOFTWARE\\DORDEVEL+QUADALIO\\DTMS\\PFVDM2000IPDtm",
                                                  ((VAR)ObjectId).ToString(), Convert.ToInt32(Value));
                    }
                }
                else
                {
                    string msgBoxString;
                    switch ((VAR)ObjectId)
                    {
                        case VAR.VarDeviceManufacturerBitmapFileName:
                            // Errors in the chosen file are reported inside LoadDeviceBitmap; the
                            // written file name itself stays set.
                            LoadDeviceBitmap(Value.ToString());
                            break;
                        // The refresh rate needs no device transaction; it is only kept in the
                        // registry for the next session.
                        case VAR.VarRefreshRate: //Only Stored Data
                            ToolFunctions.SetRegValue(Registry.CurrentUser, "SOFTWARE\\DORDEVEL+QUADALIO\\DTMS\\PFVDM2000IPDtm", ((VAR)ObjectId).ToString(), Convert.ToInt32(Value));
                            break;
                        case VAR.VarResetDtmToDefaults: //Reset To Default
                            ResetAllValuesToDefault("MsgResetDtmToDefaults");
                            break;
                        case VAR.VarUpload: //Upload
                            // CommModule is cast to DtmComm for upload and download; the
                            // transaction block callbacks then report the outcome.
                            DtmComm comm = (DtmComm)CommModule;
                            comm.PerformUpload();
                            break;
                        case VAR.VarDownload: //Download
                            comm = (DtmComm)CommModule;
                            comm.PerformDownload();
                            break;
                        case VAR.VarLiveViewEnableLiveData:
                            // Written value 0 calls PauseScan(true); any other value calls
                            // PauseScan(false).
                            bool enable = Convert.ToInt32(Value) == 0;
                            m_CyclicDataReader.PauseScan(enable);
                            break;
                        case VAR.VarInit:
                            ((DtmComm)CommModule).TransactionRequest(
                                m_CmdLocatorIndication.GetWriteTransaction(CommModule.CommunicationReference));
                            break;
                        case VAR.VarRestoreFactorySettings:
                            // Both reset and reboot ask for confirmation first and go ahead only
                            // when the dialog returns the yes value.
                            msgBoxString = GetLangStringMsg("MsgRestoreFactorySettings", "");
                            if (DTMModule.Dialog.FdtMessageBox(msgBoxString, (MSGBOXTYPE)MsgBoxType.qmsg,
                                                               (MSGBOXBTNGROUP)MsgBoxGroup.ok | (MSGBOXBTNGROUP)MsgBoxGroup.cancel, (MSGBOXBTN)MsgBoxBtn.cancel) == (MSGBOXBTN)MsgBoxBtn.yes)
                            {
                                float protocolVersion = GetObject(CONTAINER_DATASET, (int)VAR.ProtocolVersionIdentifier).Float;
                                // Protocol 1.01 and above uses "cmd/factory_reset"; older or still
                                // unknown versions (0.0) use "cmd/reset_parameter".
                                // OnTransactionResponse handles the answer to either one.
                                if (protocolVersion >= 1.01f)
                                {
                                    ((DtmComm)CommModule).TransactionRequest(new VDM2000IPTransactionInfo(null, "", CommModule.CommunicationReference, "cmd/factory_reset"), this);
                                }
                                else
                                {
                                    ((DtmComm)CommModule).TransactionRequest(new VDM2000IPTransactionInfo(null, "", CommModule.CommunicationReference, "cmd/reset_parameter"), this);
                                }
                            }
                            break;

                        case VAR.VarReboot:
                            // The reboot request is also answered in OnTransactionResponse, which
                            // disconnects when error_code is "0".
                            msgBoxString = GetLangStringMsg("MsgRebootDevice", "");
                            if (DTMModule.Dialog.FdtMessageBox(msgBoxString, (MSGBOXTYPE)MsgBoxType.qmsg, (MSGBOXBTNGROUP)MsgBoxGroup.ok | (MSGBOXBTNGROUP)MsgBoxGroup.cancel, (MSGBOXBTN)MsgBoxBtn.cancel) == (MSGBOXBTN)MsgBoxBtn.yes)
                            {
                                ((DtmComm)CommModule).TransactionRequest(new VDM2000IPTransactionInfo(null, "", CommModule.CommunicationReference, "cmd/reboot_device"), this);
                            }
                            break;
                    }
                }
            }

            return bRv;
        }

        /// <summary>
        /// Only upload and download blocks are handled. Block begin starts a new error list, and
        /// any block end (done, aborted or error) reports the collected lines. When a download
        /// block ends, both cyclic readers are also released from the download mode set by
        /// StartDownload.
        /// </summary>
        public override void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
        {
            base.OnTransactionBlockStateChange(TBlock, blockState);
            if (TBlock.Type == TRANSACTION_TYPE.TRANSACTION_UPLOAD || TBlock.Type == TRANSACTION_TYPE.TRANSACTION_DOWNLOAD)
            {
                string strErrors;
                switch (blockState)
                {
                    case TBLOCK_STATE.TBLOCK_STATE_BEGIN:
                        m_ErrorList = new StringBuilder();
                        break;
                    case TBLOCK_STATE.TBLOCK_STATE_DONE:
                    case TBLOCK_STATE.TBLOCK_STATE_ABORTED:
                    case TBLOCK_STATE.TBLOCK_STATE_ERROR:
                        // Nothing is shown when the block produced no errors or warnings, or when
                        // no block has started yet.
                        if (m_ErrorList != null && m_ErrorList.Length > 0)
                        {
                            // The message key depends on the block type, and the collected lines
                            // become the message argument.
                            strErrors = GetLangStringMsg(TBlock.Type == TRANSACTION_TYPE.TRANSACTION_DOWNLOAD ? "MsgDownloadError" : "MsgUploadError", m_ErrorList.ToString());
                            DTMModule.Events.OnErrorMessage(strErrors);
                        }
                        break;
                }


                if (TBlock.Type == TRANSACTION_TYPE.TRANSACTION_DOWNLOAD)
                {
                    switch (blockState)
                    {
                        case TBLOCK_STATE.TBLOCK_STATE_DONE:
                        case TBLOCK_STATE.TBLOCK_STATE_ABORTED:
                        case TBLOCK_STATE.TBLOCK_STATE_ERROR:
                            // Any end state releases the readers, so an aborted or failed download
                            // does not leave them held.
                            m_CyclicDataReader.Download(false);
                            m_CyclicScanFrequencyReader.Download(false);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Handles only VDM2000IP transaction info; other types are ignored. Timeouts of the scan
        /// frequency command are counted first. Answers to reset and reboot requests are then
        /// handled here; every other answer goes to the command with the same Hashkey, and during
        /// upload or download its errors are collected.
        /// </summary>
        public override void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            VDM2000IPTransactionInfo vTInfo = TInfo as VDM2000IPTransactionInfo;
            if (vTInfo != null)
            {
                string strwarning;
                // A negative limit turns off forced disconnects. With limit 0 the first timeout
                // already disconnects.
                if (m_CommunicationTimeoutRetryMax >= 0)
                {
                    if (vTInfo.CommError == COMMUNICATION_ERROR.CONN_TIMEOUT)
                    {
                        if (m_ScanFrequencyCmd != null &&
                            vTInfo.Hashkey == m_ScanFrequencyCmd.Hashkey)
                        {
                            m_CommunicationTimeoutRetryCount++;
                            // Example with limit 10: the tenth counted timeout shows a message and
                            // disconnects; the count is reset before that, so the next connection
                            // starts at zero.
                            if (m_CommunicationTimeoutRetryCount >=
                                m_CommunicationTimeoutRetryMax)
                            {
                                strwarning = GetLangStringMsg("MsgCommunicationTimeout", DTMModule.DtmDeviceName);
                                m_CommunicationTimeoutRetryCount = 0;
                                DTMModule.Events.OnErrorMessage(strwarning);
                                CommModule.DisconnectRequest();
                            }
                        }
                    }
                }

                // Reset and reboot requests are not registered commands, so their answers are
                // parsed here. Error code "0" leads to a disconnect; any other code, including a
                // missing one (""), raises a message with the code and error text.
                if (vTInfo.Cmd == "cmd/reset_parameter" ||
                    vTInfo.Cmd == "cmd/factory_reset")
                {
                    Hashtable t = VDM2000IPBaseCmd.GetRepsonseHashList(vTInfo.Response);
                    string strErrorCode = VDM2000IPBaseCmd.GetCmdItem(t, "error_code", "");
                    if (strErrorCode == "0")
                    {
                        DTMModule.CommModule.DisconnectRequest();
                    }
                    else
                    {
                        string strDetail = VDM2000IPBaseCmd.GetCmdItem(t, "error_text", "Unknown error");
                        string strMsgText = GetLangStringMsg("MsgRestoreFactorySettingsFail", strErrorCode + " - " + strDetail);
                        DTMModule.Events.OnErrorMessage(strMsgText);
                    }
                }
                else if (vTInfo.Cmd == "cmd/reboot_device")
                {
                    Hashtable t = VDM2000IPBaseCmd.GetRepsonseHashList(vTInfo.Response);
                    string strErrorCode = VDM2000IPBaseCmd.GetCmdItem(t, "error_code", "");
                    if (strErrorCode == "0")
                    {
                        DTMModule.CommModule.DisconnectRequest();
                    }
                    else
                    {
                        string strDetail = VDM2000IPBaseCmd.GetCmdItem(t, "error_text", "Unknown error");
                        string strMsgText = GetLangStringMsg("MsgRebootDeviceFail", strErrorCode + " - " + strDetail);
                        DTMModule.Events.OnErrorMessage(strMsgText);
                    }
                }
                else
                {
                    // Answers whose Hashkey matches no registered command are dropped.
                    BaseCmd cmd = GetCmd(vTInfo.Hashkey);
                    if (cmd != null)
                    {
                        // Errors are collected only while an upload or download block is active
                        // and the list exists.
                        if (m_ErrorList != null)
                        {
                            if (vTInfo.TBlock.Type == TRANSACTION_TYPE.TRANSACTION_UPLOAD ||
                                vTInfo.TBlock.Type == TRANSACTION_TYPE.TRANSACTION_DOWNLOAD)
                            {
                                Hashtable t = VDM2000IPBaseCmd.GetRepsonseHashList(vTInfo.Response);
                                string strCode = VDM2000IPBaseCmd.GetCmdItem(t, "error_code", "");
                                // A missing error_code ("") also counts as an error. The entry
                                // reads "<hashkey> -> <error text>" on its own line, with "Unknown
                                // error" when no text is supplied.
                                if (strCode != "0")
                                {
                                    m_ErrorList.Append(cmd.Hashkey + " -> " + VDM2000IPBaseCmd.GetCmdItem(t, "error_text", "Unknown error") + "\n");
                                }
                                // The command's warning lines are added even when the error code
                                // is "0".
                                List<string> warnings = ((VDM2000IPBaseCmd)cmd).CmdWarningList;
                                if (warnings != null)
                                {
                                    foreach (string warning in warnings)
                                    {
                                        m_ErrorList.Append(warning + "\n");
                                    }
                                }
                            }

                        }

                        // Single reads go to the container dataset when online variables are
                        // supported; every other response uses the overload without a dataset
                        // argument.
                        if (SupportOnlineVariables && TInfo.Type == TRANSACTION_TYPE.TRANSACTION_SINGLE_READ)
                        {
                            cmd.OnReadTransactionResponse(DATASET.CONTAINER_DATASET, TInfo);
                        }
                        else
                        {
                            cmd.OnReadTransactionResponse(TInfo);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Puts both cyclic readers into download mode. OnTransactionBlockStateChange calls
        /// Download(false) on both when the download block ends.
        /// </summary>
        internal void StartDownload()
        {
            m_CyclicDataReader.Download(true);
            m_CyclicScanFrequencyReader.Download(true);
        }

        #endregion

        #region Common Functions

        /// <summary>
        /// Recomputes values derived from other variables: the three dotted network texts and the
        /// visibility of both factor lists. Each handler is called with null, which is fine because
        /// none of them reads its argument.
        /// </summary>
        internal void OnPersistentDataLoaded()
        {
            IPAddress_Changed(null);
            IPGateway_Changed(null);
            IPSubNetMask_Changed(null);
            ScanAveraging_Changed(null);
            ScanPointDecimation_Changed(null);
        }

        /// <summary>
        /// Averaging 0 hides the factor list; any other value shows it as read-only.
        /// </summary>
        private void ScanAveraging_Changed(CWGenericDataType Changed)
        {
            GetObject(VARIABLE_DATASET, (int)VAR.VarAveragingFactorList).Handling =
                GetObject(VARIABLE_DATASET, (int)VAR.VarScanAveraging).Int == 0
                    ? HANDLING.HANDLING_INVISIBLE
                    : HANDLING.HANDLING_READONLY;
        }

        /// <summary>
        /// Same rule for decimation: 0 hides the factor list, any other value shows it read-only.
        /// </summary>
        private void ScanPointDecimation_Changed(CWGenericDataType Changed)
        {
            GetObject(VARIABLE_DATASET, (int)VAR.VarDecimationFactorList).Handling =
                GetObject(VARIABLE_DATASET, (int)VAR.VarScanPointDecimation).Int == 0
                    ? HANDLING.HANDLING_INVISIBLE
                    : HANDLING.HANDLING_READONLY;
        }

        /// <summary>
        /// The four parts are joined with dots in order one to four, each as its String form, with
        /// no padding or range check.
        /// </summary>
        private void IPAddress_Changed(CWGenericDataType Changed)
        {
            GetObject(VARIABLE_DATASET, (int)VAR.VarIPAddress).Value = GetObject(VARIABLE_DATASET, (int)VAR.deviceEthernetIPAddress1).String + "." +
                                                                       GetObject(VARIABLE_DATASET, (int)VAR.deviceEthernetIPAddress2).String + "." +
                                                                       GetObject(VARIABLE_DATASET, (int)VAR.deviceEthernetIPAddress3).String + "." +
                                                                       GetObject(VARIABLE_DATASET, (int)VAR.deviceEthernetIPAddress4).String;
        }

        /// <summary>
        /// Built the same way from the four subnet mask parts.
        /// </summary>
        private void IPSubNetMask_Changed(CWGenericDataType Changed)
        {
            GetObject(VARIABLE_DATASET, (int)VAR.VarIPSubnetMask).Value = GetObject(VARIABLE_DATASET, (int)VAR.deviceEthernetIPSubnetMask1).String + "." +
                                                                           GetObject(VARIABLE_DATASET, (int)VAR.deviceEthernetIPSubnetMask2).String + "." +
                                                                           GetObject(VARIABLE_DATASET, (int)VAR.deviceEthernetIPSubnetMask3).String + "." +
                                                                           GetObject(VARIABLE_DATASET, (int)VAR.deviceEthernetIPSubnetMask4).String;
        }

        /// <summary>
        /// Built the same way from the four gateway parts.
        /// </summary>
        private void IPGateway_Changed(CWGenericDataType Changed)
        {
            GetObject(VARIABLE_DATASET, (int)VAR.VarIPGateway).Value = GetObject(VARIABLE_DATASET, (int)VAR.deviceEthernetIPGateway1).String + "." +
                                                                        GetObject(VARIABLE_DATASET, (int)VAR.deviceEthernetIPGateway2).String + "." +
                                                                        GetObject(VARIABLE_DATASET, (int)VAR.deviceEthernetIPGateway3).String + "." +
                                                                        GetObject(VARIABLE_DATASET, (int)VAR.deviceEthernetIPGateway4).String;
        }

        /// <summary>
        /// Sets the resolution warning to 1 only when the protocol version is known and below 1.02
        /// and the chosen resolution is 1680, 2100 or 2800; otherwise 0. Example: version 1.01 with
        /// 2800 gives 1, and version 1.02 with 2800 gives 0.
        /// </summary>
        private void ScanResolution_Changed(CWGenericDataType Changed)
        {
            var fVersionNo = GetObject(CONTAINER_DATASET, (int) VAR.ProtocolVersionIdentifier).Float;
            var value = 0;
            if (fVersionNo > 0 && fVersionNo < 1.02f)
            {
                var scanResolution = GetObject(VARIABLE_DATASET, (int) VAR.VarScanResolution).Int;
                switch (scanResolution)
                {
                    case 1680:
                    case 2100:
                    case 2800:
                        value = 1;
                        break;
                }
            }
            GetObject(VARIABLE_DATASET, (int)VAR.VarScanResolutionWarning).Value = value;
        }

        /// <summary>
        /// Only the device-read (container) value rebuilds the list; changes to the variable copy
        /// are ignored. Changed must not be null here.
        /// </summary>
        private void ProtocolVersionNum_Changed(CWGenericDataType Changed)
        {
            if (Changed.DataSet == DATASET.CONTAINER_DATASET)
            {
                UpdateScanResolutionValues();
            }
        }

        /// <summary>
        /// Shows or hides HMI settings according to the device's parameter list, reacting only to
        /// the container copy. An empty list leaves everything read-only, meaning visible. A
        /// non-empty list without "hmi_parameter_lock" or "hmi_static_text_1" hides the matching
        /// settings. The display mode list is refreshed afterwards.
        /// </summary>
        private void ParameterList_Changed(CWGenericDataType Changed)
        {
            if (Changed.DataSet == DATASET.CONTAINER_DATASET)
            {
                HANDLING hmiStaticTextListHandling = HANDLING.HANDLING_READONLY;
                HANDLING hmiParameterLockHandling = HANDLING.HANDLING_READONLY;
                string hmiStaticTextList = Changed.String;
                if (Changed.String != "")
                {
                    if (!hmiStaticTextList.Contains("hmi_parameter_lock"))
                    {
                        hmiParameterLockHandling = HANDLING.HANDLING_INVISIBLE;
                    }
                    if (!hmiStaticTextList.Contains("hmi_static_text_1"))
                    {
                        hmiStaticTextListHandling = HANDLING.HANDLING_INVISIBLE;
                    }
                }
                // If VarParameterLock is not registered yet, nothing below runs, including the
                // display mode refresh.
                CWGenericDataType shmiParameterLockHandling = GetObject(DATASET.VARIABLE_DATASET, (int)VAR.VarParameterLock);
                if (shmiParameterLockHandling != null)
                {
                    shmiParameterLockHandling.Handling = hmiParameterLockHandling;
                    // The status is 0 while the parameter lock is shown read-only and 1 while it
                    // is hidden.
                    GetObject(DATASET.CONTAINER_DATASET, (int)VAR.VarParameterLockStatus).Value = (hmiParameterLockHandling == HANDLING.HANDLING_READONLY ? 0 : 1);

                    // The static texts and every bitmap-related variable are shown or hidden
                    // together with the static text feature.
                    GetObject(VARIABLE_DATASET, (int)VAR.VarStaticText1).Handling = hmiStaticTextListHandling;
                    GetObject(VARIABLE_DATASET, (int)VAR.VarStaticText2).Handling = hmiStaticTextListHandling;
                    GetObject(VARIABLE_DATASET, (int)VAR.VarBitmapGraphic).Handling = hmiStaticTextListHandling;
                    GetObject(VARIABLE_DATASET, (int)VAR.BitmapBuffer).Handling = hmiStaticTextListHandling;
                    GetObject(VARIABLE_DATASET, (int)VAR.VarBitmapGraphicList).Handling = hmiStaticTextListHandling;
                    GetObject(VARIABLE_DATASET, (int)VAR.VarDeviceManufacturerBitmapFileName).Handling = hmiStaticTextListHandling;
                    // Like the lock status: 0 means shown, 1 means hidden.
                    GetObject(CONTAINER_DATASET, (int)VAR.VarStaticTextEnableStatus).Value = (hmiStaticTextListHandling == HANDLING.HANDLING_READONLY ? 0 : 1);
                    // Refreshed so the unsupported note on modes 7 to 9 matches the list just
                    // received.
                    UpdateDisplayModeValues();
                }
            }
        }

        #endregion
    }
}
