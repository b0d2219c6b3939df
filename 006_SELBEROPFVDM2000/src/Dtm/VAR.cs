#region File Information
//	VAR.cs
//
//  substitution of main menu variables and help menu variables
//	

#endregion

namespace SELBERO.PF.VDM2000.Dtm
{
    /// <summary>
    /// Each member's name is what the screens use: in the service diagnosis control a member is
    /// turned into a string with ToString() and assigned to a control's VariableName, so renaming a
    /// member changes the string that control gets. No member has the value 0, because the first
    /// block starts at 2 and Invalid is set to 1, so default(VAR) and an unassigned field of this
    /// type match no name.
    /// </summary>
    internal enum VAR
    {
        // main menu:
        LabelPrintEmptyString = 2,
        /// <summary>
        /// From here each member takes the previous value plus one, so this block runs from 3 up to
        /// MenuParameter at 21. Adding a member anywhere between here and MenuParameter gives some
        /// member the value 22, which MenuAbout already holds. Two members sharing a value means
        /// ToString on that number may return either name.
        /// </summary>
        VarValidateVariable,
        VarLastValidationFailVariable,
        VarDeviceName,
        VarDevicePicture,
        LabelDeviceDescription,
        VarMaxZoomLevel,
        VarMinZoomLevel,
        VarDefaultZoomLevel,
        VarDeviceHD,
        VarParameterList,
        VarProtocolVersionNum,
        VarEmitterType,
        ButtonDefault,
        ActionResetToDefault,
        ButtonShowHeader,
        ButtonDownload,
        ButtonUpload,
        LabelParameter,
        MenuParameter,

        // Help
        Invalid = 1,
        /// <summary>
        /// MenuAbout restarts the count at 22, right after MenuParameter's 21. Every later member
        /// up to MsgDeviceDataChanged is numbered implicitly from it: LabelAbout is 23 and
        /// MenuOverview is 28. Inserting or removing a member below this line shifts the value of
        /// every member after it.
        /// </summary>
        MenuAbout = 22,
        LabelAbout,
        LabelDisplayInformation,
        VarDtmVersion,
        VarDtmBuildDate,
        LabelDtmInfoName,

        // Overview
        MenuOverview,
        LabelSensorInfo,
        LabelUserSpecificInfo,
        VarDeviceProductName,
        VarDeviceManufacturer,
        VarDevicePartNumber,
        VarDeviceSerial,
        VarDeviceMACAddress,
        VarDeviceIPAddress,
        VarTag,
        VarUserNotes,

        // Ethernet Setup
        MenuEthernetSetup,

        LabelIPSettings,
        LabelIPSettingsCurrent,

        VarIPDownload,

        VarIPMode,
        VarIPAddress,
        VarIPAddress1,
        VarIPAddress2,
        VarIPAddress3,
        VarIPAddress4,
        VarIPSubnetMask,
        VarIPSubnetMask1,
        VarIPSubnetMask2,
        VarIPSubnetMask3,
        VarIPSubnetMask4,
        VarIPGateway,
        VarIPGateway1,
        VarIPGateway2,
        VarIPGateway3,
        VarIPGateway4,

        /// <summary>
        /// The Current members mirror the group above one for one: Mode, then Address, SubnetMask
        /// and Gateway, each followed by parts 1 to 4. That makes 16 members in each group, in the
        /// same order.
        /// </summary>
        VarIPModeCurrent,
        VarIPAddressCurrent,
        VarIPAddressCurrent1,
        VarIPAddressCurrent2,
        VarIPAddressCurrent3,
        VarIPAddressCurrent4,
        VarIPSubnetMaskCurrent,
        VarIPSubnetMaskCurrent1,
        VarIPSubnetMaskCurrent2,
        VarIPSubnetMaskCurrent3,
        VarIPSubnetMaskCurrent4,
        VarIPGatewayCurrent,
        VarIPGatewayCurrent1,
        VarIPGatewayCurrent2,
        VarIPGatewayCurrent3,
        VarIPGatewayCurrent4,

        LabelEthenetChangeHint,

        ButtonRebootDevice,



        // Measurement Setup
        MenuMeasurementSetup,
        VarScanResolution,
        VarComboListScanResolution,
        VarScanResolutionFeatureNotSupported,
        MsgScanResolutionNotSupported,
        VarScanFrequencySetValue,
        VarScanFrequencyMeasuredValue,
        LabelPrintScanFrequencySetValue,
        LabelPrintScanFrequencyMeasuredValue,
        LabelScanResolution,
        LabelScanFrequency,
        VarScanResolutionMaxFrequencyUHD,
        VarScanResolutionMaxFrequencyHD,
        VarScanDirection,

        // Scan Data View
        MenuScanDataView,
        VarRawScanData,

        VarRefreshRate,
        VarCyclicReadScanData,
        VarCartesianCoordinates,
        VarPolarCoordinates,
        VarRotateCoordinateSystem,
        VarPointDrawMode,
        VarShowInvalidScanPoints,
        VarShowReflector,
        VarShowEchoScale,

        VarScanAveraging,
        VarScanAveragingMode,
        VarScanPointDecimation,
        VarScanPointDecimationMode,

        VarZoomFactor,
        VarCenterOffsetX,
        VarCenterOffsetY,
        VarRotationAngle,

        TooltipCartesianCoordinates,
        TooltipPolarCoordinates,
        TooltipRotateCoordinateSystem,
        TooltipOnlyPoints,
        TooltipConnectPoints,
        TooltipConnectPointsSuppressLongDistanceChanges,
        TooltipShowInvalidScanPoints,
        TooltipShowEchoReflector,
        TooltipShowEchoScale,

        // IO Configuration
        LabelIOConfiguration,
        LabelFieldEvaluation,

        // Display HMI
        MenuDisplayHMI,
        VarDisplayMode,
        LabelDisplayModeNotSupported,
        VarParameterLockFeatureNotSupported,
        VarDisplayModeFeatureNotSupported,
        VarComboListDisplayMode,
        MsgDisplayModeNotSupported,
        VarDisplayLanguage,
        VarLocalControl,
        VarParameterLock,
        LabelParameterLockNotSupported,
        LabelCustumStaticText,
        VarStaticText1,
        VarStaticText2,
        LabelStaticTextNotSupported,
        LabelPrintStaticText1,
        LabelPrintStaticText2,
        VarStaticLogo,
        LabelStaticLogoNotSupported,
        LabelMonochromeBitmap,
        LabelCustomLogo,
        ButtonLoadBitmap,
        MsgErrorOnLoadingBitmap,
        MsgBitmapFormatNotSupported,

        // ServiceDiagnosis
        MenuServiceDiagnosis,
        VarFirmwareVersion,
        VarHardwareVersion,
        VarProtocolVersion,
        VarDetectionVersion,
        LabelVersionInformation,
        ButtonRestoreFactorySettings,
        LabelServiceOperation,
        /// <summary>
        /// This one name is shared by the locator frame, both radio buttons and the LED display in
        /// the service diagnosis control, so all four bind to the same variable.
        /// </summary>
        VarLocatorIndication,

        MenuHelp,
        MenuExport,
        MsgDeviceNotCompatible,
        MsgDeviceDataChanged,
    };
}
