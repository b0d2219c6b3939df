/*
 * Defines one flat enumeration of keys, grouped by comments into device data, buttons, top-level
 * tabs, Ethernet setup, measurement setup, scan data view, detection fields, I/O logic, HMI
 * display, service and a closing set of further variables, with name prefixes such as Var, Label,
 * Menu, Button, Tooltip and Msg. Only Invalid has an explicit value, so each member is one more
 * than the member before it. Settings that exist per numbered item are spelled out as consecutive
 * members, which fixes the distances between them as long as the declaration order is kept.
 */
namespace SELBERO.PF.VDM2000.Dtm
{
    /// <summary>
    /// Declared without an access modifier, so the enum is internal to its assembly; it carries no
    /// Flags attribute and its underlying type is int.
    /// </summary>
    enum VAR
    {
        /// <summary>
        /// Numbering starts at 1, so the value 0 held by default(VAR) or an unassigned VAR field
        /// matches no member; LabelPrintEmptyString is 2, and the count runs on to VarEmitterType
        /// at 14.
        /// </summary>
        Invalid = 1,
        LabelPrintEmptyString,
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

        // Common buttons
        ButtonDefault,
        /// <summary>
        /// With ButtonDefault at 15 this member is 16; inserting any member above it raises this
        /// value and every later one by one.
        /// </summary>
        ActionResetToDefault,
        ButtonShowHeader,
        ButtonDownload,
        ButtonUpload,
        
        // Top level tabs
        LabelParameter,
        MenuParameter,
        MenuAbout,
        LabelAbout,
        LabelDisplayInformation,
        VarDtmVersion,
        VarDtmBuildDate,
        LabelDtmInfoName,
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

        // Ethernet configuration page
        MenuEthernetSetup,
        LabelIPSettings,
        LabelIPSettingsCurrent,
        VarIPDownload,
        VarIPMode,
        VarIPAddress,
        /// <summary>
        /// Each address, mask and gateway is one member followed by four numbered members in a row,
        /// so VarIPAddress1 is VarIPAddress + 1 and VarIPAddress4 is VarIPAddress + 4.
        /// </summary>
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
        /// The Current members below repeat the sixteen members from VarIPMode to VarIPGateway4 in
        /// the same order, so each Current member is its counterpart + 16, for example
        /// VarIPAddressCurrent is VarIPAddress + 16.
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

        // Measurement Configuration configuration page
        MenuMeasurementSetup,
        VarScanFrequencyResolution,
        VarScanDirection,

        // Scan data view page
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
        VarShowFields,
        /// <summary>
        /// Tooltip members are mixed in among the Var members in this section, so neither kind
        /// forms one unbroken numeric range here.
        /// </summary>
        TooltipShowFields,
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
        TooltipRayToCursor,

        VarSyncSettings,
        TooltipChartMove,
        TooltipChartEdit,
        TooltipChartAdd,
        TooltipUndo,
        TooltipRedo,
        TooltipDelete,
        VarSnapValue,

        /// <summary>
        /// The Editor members reuse the names of the scan view members but sit at no fixed distance
        /// from them: VarEditorCartesianCoordinates is VarCartesianCoordinates + 35, while
        /// VarEditorZoomFactor is VarZoomFactor + 29, because the view list has extra members
        /// between.
        /// </summary>
        VarEditorCartesianCoordinates,
        VarEditorPolarCoordinates,
        VarEditorRotateCoordinateSystem,
        VarEditorPointDrawMode,
        VarEditorShowInvalidScanPoints,
        VarEditorShowReflector,
        VarEditorShowEchoScale,
        VarEditorZoomFactor,
        VarEditorCenterOffsetX,
        VarEditorCenterOffsetY,
        VarEditorRotationAngle,
        VarEditorRayToCursor,
        VarEditorSyncSettings,

        //////////////////////////////////////////////
        // Field Detection Setup page
        MenuDetectionFieldSetup,
        LabelDetectionFieldSetup,
        LabelField,
        /// <summary>
        /// LabelField1 to LabelField4 and LabelPrintField1 to LabelPrintField4 each run
        /// consecutively, so LabelPrintField1 is LabelField1 + 4.
        /// </summary>
        LabelField1,
        LabelField2,
        LabelField3,
        LabelField4,
        LabelPrintField1,
        LabelPrintField2,
        LabelPrintField3,
        LabelPrintField4,
        LabelFieldName,
        LabelFieldType,
        LabelFieldEnabled,
        LabelFieldAlgorithm,
        LabelEditOutline,
        LabelEditEvaluation,
        LabelSelectDetectionField,
        LabelSelectAlgorithm,
        LabelAlgorithmOptions,
        LabelEvaluation,
        LabelGapSize,
        LabelShadowDetect,

        /// <summary>
        /// Each per-field setting is four consecutive members numbered 1 to 4, and the settings
        /// follow one another directly, so VarFieldObjectSize1 is VarFieldShadowThreshold1 + 8 and
        /// VarFieldEvaluation4 is VarFieldShadowThreshold1 + 27.
        /// </summary>
        VarFieldShadowThreshold1,
        VarFieldShadowThreshold2,
        VarFieldShadowThreshold3,
        VarFieldShadowThreshold4,
        VarFieldShadowThresholdEnable1,
        VarFieldShadowThresholdEnable2,
        VarFieldShadowThresholdEnable3,
        VarFieldShadowThresholdEnable4,
        VarFieldObjectSize1,
        VarFieldObjectSize2,
        VarFieldObjectSize3,
        VarFieldObjectSize4,
        VarFieldObjectGapSize1,
        VarFieldObjectGapSize2,
        VarFieldObjectGapSize3,
        VarFieldObjectGapSize4,
        VarFieldObjectFieldSize1,
        VarFieldObjectFieldSize2,
        VarFieldObjectFieldSize3,
        VarFieldObjectFieldSize4,
        VarFieldEvaluateEnable1,
        VarFieldEvaluateEnable2,
        VarFieldEvaluateEnable3,
        VarFieldEvaluateEnable4,
        VarFieldEvaluation1,
        VarFieldEvaluation2,
        VarFieldEvaluation3,
        VarFieldEvaluation4,

        /// <summary>
        /// These two members break the run of four-member sets, so VarFieldName1 lies 6 after
        /// VarFieldEvaluation1 rather than 4.
        /// </summary>
        VarSelectedDetectionField,
        VarSelectedDetectionFieldValues,

        VarFieldName1,
        VarFieldName2,
        VarFieldName3,
        VarFieldName4,

        VarFieldType1,
        VarFieldType2,
        VarFieldType3,
        VarFieldType4,

        VarFieldEnabled1,
        VarFieldEnabled2,
        VarFieldEnabled3,
        VarFieldEnabled4,

        VarFieldAlgorithm1,
        VarFieldAlgorithm2,
        VarFieldAlgorithm3,
        VarFieldAlgorithm4,

        VarFieldData1,
        VarFieldData2,
        VarFieldData3,
        VarFieldData4,

        VarFieldDataNumPoints1,
        VarFieldDataNumPoints2,
        VarFieldDataNumPoints3,
        VarFieldDataNumPoints4, 

        VarFieldDataNumPointsDisplay1,
        VarFieldDataNumPointsDisplay2,
        VarFieldDataNumPointsDisplay3,
        VarFieldDataNumPointsDisplay4,

	    ////////////////////////////////////
	    // Field details overview page
	    MenuDetectionFieldOverview,

	    ////////////////////////////////////
	    // Edit outline page
	    MenuDetectionFieldOutlineEditor,

	    // Evaluation config page
	    MenuDetectionFieldEvaluationConfig,

	    ////////////////////////////////////
	    // Logic IO setup page
	    MenuIOSetup,
	    MenuIOSetupOverview,
	    MenuIOSetupElectricalFunction,
	    MenuIOSetupLogicalFunction,

	    LabelIOSetup,
	    LabelChannel,
	    LabelPrintChannel1,
	    LabelPrintChannel2,
	    LabelPrintChannel3,
	    LabelPrintChannel4,
	    LabelChannel1,
	    LabelChannel2,
	    LabelChannel3,
	    LabelChannel4,
	    LabelChannelUserTag,
	    LabelEditElectricalFunction,
	    LabelEditLogicalFunction,
	    LabelSelectChannel,
	    LabelOutputFunctionality,
	    LabelDefineNumOfInputChannels,
	    LabelDefineLogicalOperation,

	    VarSelectedChannel,
	    VarSelectedChannelValues,

	    VarChannelUserTag1,
	    VarChannelUserTag2,
	    VarChannelUserTag3,
	    VarChannelUserTag4,

	    LabelChannelIOMode,
	    /// <summary>
	    /// LabelChannelIOMode and LabelChannelNumOfSignals sit inside the channel run, so
	    /// VarChannelIOMode1 is VarChannelUserTag1 + 5, while VarChannelOutputPolarity1, with no
	    /// label before it, is VarChannelNumOfSignals1 + 4.
	    /// </summary>
	    VarChannelIOMode1,
	    VarChannelIOMode2,
	    VarChannelIOMode3,
	    VarChannelIOMode4,

	    LabelChannelNumOfSignals,
	    VarChannelNumOfSignals1,
	    VarChannelNumOfSignals2,
	    VarChannelNumOfSignals3,
	    VarChannelNumOfSignals4,

	    VarChannelOutputPolarity1,
	    VarChannelOutputPolarity2,
	    VarChannelOutputPolarity3,
	    VarChannelOutputPolarity4,

	    VarChannelPulseExtension1,
	    VarChannelPulseExtension2,
	    VarChannelPulseExtension3,
	    VarChannelPulseExtension4,

	    VarChannelOutputFunctionality1,
	    VarChannelOutputFunctionality2,
	    VarChannelOutputFunctionality3,
	    VarChannelOutputFunctionality4,

	    LabelTest,
	    LabelInputInvert,

	    LabelOutputSignal,
	    LabelComboListInputSignal,

	    VarComboListInputSignal,

	    LabelPrintLogOperation,

	    VarPrintLogOperation1,
	    VarPrintLogOperation2,
	    VarPrintLogOperation3,
	    VarPrintLogOperation4,

	    /// <summary>
	    /// Within each block the digit before the underscore runs 1 to 4 and the digit after it
	    /// stays fixed, and signal and invert blocks alternate, so VarInputSignal2_1 is
	    /// VarInputSignal1_1 + 1 and VarInputSignal1_2 is VarInputSignal1_1 + 8.
	    /// </summary>
	    VarInputSignal1_1,
	    VarInputSignal2_1,
	    VarInputSignal3_1,
	    VarInputSignal4_1,

	    VarInputInvert1_1,
	    VarInputInvert2_1,
	    VarInputInvert3_1,
	    VarInputInvert4_1,

	    VarInputSignal1_2,
	    VarInputSignal2_2,
	    VarInputSignal3_2,
	    VarInputSignal4_2,

	    VarInputInvert1_2,
	    VarInputInvert2_2,
	    VarInputInvert3_2,
	    VarInputInvert4_2,

	    VarInputSignal1_3,
	    VarInputSignal2_3,
	    VarInputSignal3_3,
	    VarInputSignal4_3,

	    VarInputInvert1_3,
	    VarInputInvert2_3,
	    VarInputInvert3_3,
	    VarInputInvert4_3,

	    VarInputSignal1_4,
	    VarInputSignal2_4,
	    VarInputSignal3_4,
	    VarInputSignal4_4,

	    VarInputInvert1_4,
	    VarInputInvert2_4,
	    VarInputInvert3_4,
	    VarInputInvert4_4,

	    /// <summary>
	    /// Three members per suffix in the order 12, 34, 1234, so VarInputLogOp12_2 is
	    /// VarInputLogOp12_1 + 3 and VarInputLogOp1234_4 is VarInputLogOp12_1 + 11.
	    /// </summary>
	    VarInputLogOp12_1,
	    VarInputLogOp34_1,
	    VarInputLogOp1234_1,

	    VarInputLogOp12_2,
	    VarInputLogOp34_2,
	    VarInputLogOp1234_2,

	    VarInputLogOp12_3,
	    VarInputLogOp34_3,
	    VarInputLogOp1234_3,

	    VarInputLogOp12_4,
	    VarInputLogOp34_4,
	    VarInputLogOp1234_4,

	    LabelIOConfiguration,

	    LabelFieldEvaluation,

	    //////////////////////////////////////////////
	    // HMI display setting
	    MenuDisplayHMI,
	    VarDisplayMode,
	    LabelDisplayModeNotSupported,
	    VarParameterLockFeatureNotSupported,
	    VarDisplayModeFeatureNotSupported,
        // display mode list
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

        // Custom logo
	    VarStaticLogo,
	    LabelStaticLogoNotSupported,
	    LabelMonochromeBitmap,
	    LabelCustomLogo,
	    ButtonLoadBitmap,
	    MsgErrorOnLoadingBitmap,
	    MsgBitmapFormatNotSupported,

        //////////////////////////////////////////////
        // Service and diagnosis
        MenuServiceDiagnosis,

        VarFirmwareVersion,
        VarHardwareVersion,
        VarProtocolVersion,
        VarDetectionVersion,

        LabelVersionInformation,
        ButtonRestoreFactorySettings,
        LabelServiceOperation,
        VarLocatorIndication,

        // Menu items for dialogs
        MenuHelp,
        MenuExport,

        MsgDeviceNotCompatible,
        MsgDeviceDataChanged,

        // Measurement setup: resolution and frequency (the members only the 006 copy of this enum had)
        VarScanResolution,
        /// <summary>
        /// Being declared after the service members, these take values above every member declared
        /// earlier and leave those values unchanged.
        /// </summary>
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

        // Variables DtmBo registers that no page binds under another name
        LabelTempInfoUnit,
        VarDeviceSensorTemperature,
        LabelDownLoadStartedVerification,
        VarOriginalIPAddress,
        VarFilterType,
        LabelFieldNameLabel,
        LabelFieldName2Label,
        LabelFieldName3Label,
        LabelFieldName4Label,
        VarNumberOfFields,
        VarFieldColor1,
        VarFieldColor2,
        VarFieldColor3,
        VarFieldColor4,
        /// <summary>
        /// These four lie far from VarChannelNumOfSignals1 to 4, so no fixed offset links a channel
        /// member to its Label counterpart.
        /// </summary>
        VarChannelNumOfSignals1Label,
        VarChannelNumOfSignals2Label,
        VarChannelNumOfSignals3Label,
        VarChannelNumOfSignals4Label,
        VarScanDataInfo,
        VarShowGrid,
        VarUserLevel,
        VarDisplayAdvancedMode,
        VarShowValues,
        VarFieldsMinDistance,
        VarFieldsMinDistanceMetricPrefix,
        VarFieldsMinDistanceMetricUnit,
        VarShowLegend,
        /// <summary>
        /// The LiveView members repeat VarShowGrid through VarShowLegend in the same order, so each
        /// is its counterpart + 8; VarShowLegendLiveView is VarShowLegend + 8.
        /// </summary>
        VarShowGridLiveView,
        VarUserLevelLiveView,
        VarDisplayAdvancedModeLiveView,
        VarShowValuesLiveView,
        VarFieldsMinDistanceLiveView,
        VarFieldsMinDistanceMetricPrefixLiveView,
        VarFieldsMinDistanceMetricUnitLiveView,
        VarShowLegendLiveView,
        VarHMIDisplayImages,
        LabelStaticText,
        LabelDisplayBitmap,
        /// <summary>
        /// Last member, with no trailing comma; adding new members after it is the one place where
        /// every existing value stays the same.
        /// </summary>
        MeasurementResults
    }
}
