/*
 * Shows scan data on a polar chart and keeps the chart's view settings in step with SDK variables.
 * OnInitialised registers value observers with the component manager for device name, emitter
 * type, zoom limits, zoom factor, centre offsets, rotation, reset action and raw scan data, plus
 * tooltip observers. Each observer is registered under an id from GetNextId. SDK callbacks arrive
 * through the two OnUpdate methods, are marshalled to the UI thread, and are dispatched by
 * comparing that id with the stored fields; value ids that match no field are decoded as raw scan
 * data. In the other direction, the toolbar buttons set chart options directly, and the chart's
 * zoom, offset and rotation events are written back as SDK variables. Dispose unregisters through
 * the manager cached in OnInitialised and skips that step if OnInitialised never ran.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using CWGenericSDKModule;
using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.PF.VDM2000.General;
using SELBERO.PF.VDM2000.UI.Controls;
using SDKTYPELIBLib;
using SELBERO.DTM.General;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.UI.Display
{
    /// <summary>
    /// Hidden from COM. It implements the SDK observer callback interfaces so that the component
    /// manager can call back into it with value and tooltip updates.
    /// </summary>
    [ComVisible(false)]
    public class ctrlDisplayScanDataView : ctrlBaseDisplayControl, IBaseVariableManager, IXPObserverCallback, IXPLabelModuleObserverCallback
    {
        private System.ComponentModel.Container components;

        /// <summary>
        /// SDK observer ids, each set from SDKComponentObserverDesc.GetNextId in OnInitialised. As
        /// a string, an id is the component key used by AddComponent and RemoveComponent. As an
        /// int, it is the iVariable value that the callbacks compare against.
        /// </summary>
        private int m_SDKVariableIdActionReset;
        /// <summary>
        /// Id of the raw scan data observer. DoOnUpdate never compares against it directly; its
        /// values reach the final else branch because they match no other id.
        /// </summary>
        private int m_SDKVariableId;
        private int m_SDKVariableButtonOnlyPointsId;
        private int m_SDKVariableButtonConnectPointsId;
        private int m_SDKVariableButtonConnectPointsSupperessId;
        private int m_SDKVariableButtonPolarCoordinatesId;
        private int m_SDKVariableButtonRotateCoordinateSystemId;
        private int m_SDKVariableButtonCartesianCoordinatesId;
        private int m_SDKButtonShowInvalidScanPoints;

        private int m_SDKVariableButtonShowReflectorId;
        private int m_SDKVariableButtonShowEchoScaleId;

        /// <summary>
        /// Id for the read-only device name value, which feeds m_DeviceName and then
        /// UpdateEmitterType.
        /// </summary>
        private int m_SDKVarDeviceNameId;
        private int m_SDKVarEmitterTypeId;
        private int m_SDKVarMaxZoomLevelId;
        private int m_SDKVarMinZoomLevelId;
        private int m_SDKVarZoomFactorId;
        private int m_SDKVarCenterOffsetXId;
        private int m_SDKVarCenterOffsetYId;
        private int m_SDKVarDefaultZoomLevelId;
        private int m_SDKVarRotationAngleId;
        /// <summary>
        /// Target of every setting handled here: toolbar options, SDK zoom and offset values, and
        /// decoded scan frames all end up in this chart.
        /// </summary>
        private SELBERO.PF.VDM2000.UI.Controls.ctrlPolarChart ctrlPolarChart;
        /// <summary>
        /// Kept alongside m_EmitterType so that UpdateEmitterType can recompute IR mode whenever
        /// either value changes.
        /// </summary>
        private string m_DeviceName = "";
        /// <summary>
        /// In UpdateEmitterType, 1 and 2 force a mode; any other value falls back to checking the
        /// device name.
        /// </summary>
        private int m_EmitterType = 0; //0... automatic
        private Panel panelButtons;
        private Panel panelCombo;
        private BaseComboBox cmbRefreshRate;
        private BaseLabel lblCRefreshRate;
        private PFCheckBox chkShowInvalidScanPoints;
        private PFCheckBox chkRotateCoordinateSystem;
        private PFCheckBox chkPolarCoordinates;
        private PFCheckBox chkCartesianCoordinates;
        private PFCheckBox chkEchoAmplitude;
        private PFCheckBox chkShowReflector;
        private Panel panelRight;
        private PFCheckBox chkShowFields;
        private Panel panelConnectPoints;
        private PFRadioButton rdPointsOnly;
        private PFRadioButton rdPointsConnectSuppressDistance;
        private PFRadioButton rdPointsConnect;
        private PFRadioButton rdPause;
        private PFRadioButton rdPlay;
        private Panel panelLeftBottom;
        private BaseCheckBox chkScanAveraging;
        private BaseComboBox cmbScanAveraging;
        private BaseComboBox cmbScanPointDecimation;
        private BaseCheckBox chkScanPointDecimaition;
        private BasePanel panelScanPoint;
        private BasePanel basePanel1;
        private PFRadioButton rdSyncSettings0;
        private PFRadioButton rdSyncSettings1;
        /// <summary>
        /// Cached in OnInitialised so Dispose can remove the registrations even though it runs
        /// outside the initialisation path.
        /// </summary>
        private IXPComponentManager m_ComponentManager;

        /// <summary>
        /// Passes the scan data view menu variable name to the base display control.
        /// </summary>
        public ctrlDisplayScanDataView()
            : base(VAR.MenuScanDataView.ToString(), false)
        {
            // Must run first, because the controls whose VariableName is set below are created
            // inside InitializeComponent.
            InitializeComponent();

            lblCRefreshRate.VariableName = VAR.VarRefreshRate.ToString();
            cmbRefreshRate.VariableName = VAR.VarRefreshRate.ToString();

            this.chkCartesianCoordinates.VariableName = VAR.VarCartesianCoordinates.ToString();                        
            this.chkPolarCoordinates.VariableName = VAR.VarPolarCoordinates.ToString();
            this.chkRotateCoordinateSystem.VariableName = VAR.VarRotateCoordinateSystem.ToString();

            // All three draw-mode buttons bind the same variable. InitializeComponent gives
            // rdPointsConnect CheckValue 1 and rdPointsConnectSuppressDistance CheckValue 2, and
            // that CheckValue is the value each button stands for.
            this.rdPointsOnly.VariableName = VAR.VarPointDrawMode.ToString();
            this.rdPointsConnect.VariableName = VAR.VarPointDrawMode.ToString();
            this.rdPointsConnectSuppressDistance.VariableName = VAR.VarPointDrawMode.ToString();

            this.chkShowReflector.VariableName = VAR.VarShowReflector.ToString();
            this.chkEchoAmplitude.VariableName = VAR.VarShowEchoScale.ToString();

            // The sync settings buttons and the show-fields button are hidden from the start, and
            // none of them gets a VariableName here.
            this.panelLeftBottom.Visible = false;
            this.chkShowFields.Visible = false;

            // Play and pause share the cyclic read variable. rdPlay carries CheckValue 1, and
            // rdPause keeps the default from its control class.
            this.rdPause.VariableName = VAR.VarCyclicReadScanData.ToString();
            this.rdPlay.VariableName = VAR.VarCyclicReadScanData.ToString();
            this.chkShowInvalidScanPoints.VariableName = VAR.VarShowInvalidScanPoints.ToString();
            this.chkScanAveraging.VariableName = VAR.VarScanAveraging.ToString();
            this.cmbScanAveraging.VariableName = VAR.VarScanAveragingMode.ToString();
            // Hooked here rather than in InitializeComponent. The combo value goes straight into
            // the chart's averaging mode.
            this.cmbScanAveraging.ValueChanged += new EventHandler(cmbScanAveraging_ValueChanged);

            this.chkScanPointDecimaition.VariableName = VAR.VarScanPointDecimation.ToString();
            this.cmbScanPointDecimation.VariableName = VAR.VarScanPointDecimationMode.ToString();
            this.cmbScanPointDecimation.ValueChanged += new EventHandler(cmbScanPointDecimation_ValueChanged);

            // These chart events drive the WriteVariable handlers at the end of the class, so
            // zoom, pan and rotation made in the chart are pushed back to the SDK.
            this.ctrlPolarChart.ZoomChanged += new EventHandler(ctrlPolarChart_ZoomChanged);
            this.ctrlPolarChart.CenterOffsetXMMChanged += new EventHandler(ctrlPolarChart_CenterOffsetXChanged);
            this.ctrlPolarChart.CenterOffsetYMMChanged += new EventHandler(ctrlPolarChart_CenterOffsetYChanged);
            this.ctrlPolarChart.RotationAngleChanged += new EventHandler(ctrlPolarChart_RotationAngleChanged);

            // InitializeComponent has just set Size to 983x509. With AutoScroll on, scrollbars
            // appear once the control is shown smaller than that.
            this.AutoScrollMinSize = this.Size;
        }


        /// <summary>
        /// Unregistering needs the ids assigned in OnInitialised. When disposing is false, only the
        /// manager reference is dropped.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                //unregister   
                if (m_ComponentManager != null)
                {
                    // Removal uses the same string keys that AddComponent received in
                    // OnInitialised.
                    m_ComponentManager.RemoveComponent(m_SDKVariableId.ToString());
                    m_ComponentManager.RemoveComponent(m_SDKVarMaxZoomLevelId.ToString());
                    m_ComponentManager.RemoveComponent(m_SDKVarMinZoomLevelId.ToString());
                    m_ComponentManager.RemoveComponent(m_SDKVarDefaultZoomLevelId.ToString());                    
                    m_ComponentManager.RemoveComponent(m_SDKVarZoomFactorId.ToString());
                    m_ComponentManager.RemoveComponent(m_SDKVarRotationAngleId.ToString());
                    m_ComponentManager.RemoveComponent(m_SDKVarCenterOffsetXId.ToString());
                    m_ComponentManager.RemoveComponent(m_SDKVarCenterOffsetYId.ToString());
                    m_ComponentManager.RemoveComponent(m_SDKVariableButtonPolarCoordinatesId.ToString());
                    m_ComponentManager.RemoveComponent(m_SDKVariableButtonRotateCoordinateSystemId.ToString());
                    m_ComponentManager.RemoveComponent(m_SDKVariableButtonCartesianCoordinatesId.ToString());
                    m_ComponentManager.RemoveComponent(m_SDKVariableButtonConnectPointsId.ToString());
                    m_ComponentManager.RemoveComponent(m_SDKVariableButtonConnectPointsSupperessId.ToString());
                    m_ComponentManager.RemoveComponent(m_SDKButtonShowInvalidScanPoints.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVariableButtonShowReflectorId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVariableButtonShowEchoScaleId.ToString());
                }

                if( components != null )
                {
                    components.Dispose();
                }
            }

            // Cleared on both the disposing and the finaliser path, so the manager is no longer
            // referenced from this control after disposal.
            m_ComponentManager = null;

            // Base disposal runs last, after the SDK registrations tied to this control's ids have
            // been removed.
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer-generated layout. panelTop is not created here; it comes from the base display
        /// control and receives the scan-point panel, the play/pause buttons and the refresh-rate
        /// panel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlDisplayScanDataView));
            this.panelButtons = new System.Windows.Forms.Panel();
            this.panelCombo = new System.Windows.Forms.Panel();
            this.basePanel1 = new SELBERO.BaseUI.GenericControl.BasePanel();
            this.lblCRefreshRate = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.cmbRefreshRate = new SELBERO.BaseUI.GenericControl.BaseComboBox();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelLeftBottom = new System.Windows.Forms.Panel();
            this.rdSyncSettings0 = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.rdSyncSettings1 = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.chkShowFields = new SELBERO.PF.BaseUi.UI.Controls.PFCheckBox();
            this.chkShowReflector = new SELBERO.PF.BaseUi.UI.Controls.PFCheckBox();
            this.panelConnectPoints = new System.Windows.Forms.Panel();
            this.rdPointsOnly = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.rdPointsConnectSuppressDistance = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.rdPointsConnect = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.chkEchoAmplitude = new SELBERO.PF.BaseUi.UI.Controls.PFCheckBox();
            this.chkCartesianCoordinates = new SELBERO.PF.BaseUi.UI.Controls.PFCheckBox();
            this.chkShowInvalidScanPoints = new SELBERO.PF.BaseUi.UI.Controls.PFCheckBox();
            this.chkPolarCoordinates = new SELBERO.PF.BaseUi.UI.Controls.PFCheckBox();
            this.chkRotateCoordinateSystem = new SELBERO.PF.BaseUi.UI.Controls.PFCheckBox();
            this.rdPause = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.rdPlay = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.chkScanAveraging = new SELBERO.BaseUI.GenericControl.BaseCheckBox();
            this.cmbScanAveraging = new SELBERO.BaseUI.GenericControl.BaseComboBox();
            this.cmbScanPointDecimation = new SELBERO.BaseUI.GenericControl.BaseComboBox();
            this.chkScanPointDecimaition = new SELBERO.BaseUI.GenericControl.BaseCheckBox();
            this.panelScanPoint = new SELBERO.BaseUI.GenericControl.BasePanel();
            this.ctrlPolarChart = new SELBERO.PF.VDM2000.UI.Controls.ctrlPolarChart();
            this.panelTop.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelCombo.SuspendLayout();
            this.basePanel1.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelLeftBottom.SuspendLayout();
            this.panelConnectPoints.SuspendLayout();
            this.panelScanPoint.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.panelScanPoint);
            this.panelTop.Controls.Add(this.rdPause);
            this.panelTop.Controls.Add(this.rdPlay);
            this.panelTop.Controls.Add(this.panelButtons);
            this.panelTop.Size = new System.Drawing.Size(941, 38);
            this.panelTop.Controls.SetChildIndex(this.panelButtons, 0);
            this.panelTop.Controls.SetChildIndex(this.rdPlay, 0);
            this.panelTop.Controls.SetChildIndex(this.rdPause, 0);
            this.panelTop.Controls.SetChildIndex(this.panelScanPoint, 0);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.panelCombo);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelButtons.Location = new System.Drawing.Point(735, 0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(206, 38);
            this.panelButtons.TabIndex = 90;
            // 
            // panelCombo
            // 
            this.panelCombo.Controls.Add(this.basePanel1);
            this.panelCombo.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelCombo.Location = new System.Drawing.Point(0, 0);
            this.panelCombo.Name = "panelCombo";
            this.panelCombo.Size = new System.Drawing.Size(206, 38);
            this.panelCombo.TabIndex = 95;
            // 
            // basePanel1
            // 
            this.basePanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(112)))), ((int)(((byte)(112)))));
            this.basePanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.basePanel1.Controls.Add(this.lblCRefreshRate);
            this.basePanel1.Controls.Add(this.cmbRefreshRate);
            this.basePanel1.Location = new System.Drawing.Point(3, 3);
            this.basePanel1.Name = "basePanel1";
            this.basePanel1.Size = new System.Drawing.Size(203, 32);
            this.basePanel1.TabIndex = 107;
            // 
            // lblCRefreshRate
            // 
            this.lblCRefreshRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCRefreshRate.Location = new System.Drawing.Point(3, 6);
            this.lblCRefreshRate.Name = "lblCRefreshRate";
            this.lblCRefreshRate.Size = new System.Drawing.Size(100, 20);
            this.lblCRefreshRate.TabIndex = 94;
            this.lblCRefreshRate.Text = "#RefreshRate#";
            this.lblCRefreshRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCRefreshRate.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            // 
            // cmbRefreshRate
            // 
            this.cmbRefreshRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRefreshRate.Location = new System.Drawing.Point(109, 5);
            this.cmbRefreshRate.Name = "cmbRefreshRate";
            this.cmbRefreshRate.ReadOnlyBackColor = System.Drawing.Color.Empty;
            this.cmbRefreshRate.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.NumberAndEnumText;
            this.cmbRefreshRate.ShowToBeWrittenState = false;
            this.cmbRefreshRate.Size = new System.Drawing.Size(88, 21);
            this.cmbRefreshRate.TabIndex = 93;
            this.cmbRefreshRate.TabStop = false;
            this.cmbRefreshRate.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.panelLeftBottom);
            this.panelRight.Controls.Add(this.chkShowFields);
            this.panelRight.Controls.Add(this.chkShowReflector);
            this.panelRight.Controls.Add(this.panelConnectPoints);
            this.panelRight.Controls.Add(this.chkEchoAmplitude);
            this.panelRight.Controls.Add(this.chkCartesianCoordinates);
            this.panelRight.Controls.Add(this.chkShowInvalidScanPoints);
            this.panelRight.Controls.Add(this.chkPolarCoordinates);
            this.panelRight.Controls.Add(this.chkRotateCoordinateSystem);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(941, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(42, 509);
            this.panelRight.TabIndex = 87;
            // 
            // panelLeftBottom
            // 
            this.panelLeftBottom.Controls.Add(this.rdSyncSettings0);
            this.panelLeftBottom.Controls.Add(this.rdSyncSettings1);
            this.panelLeftBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelLeftBottom.Location = new System.Drawing.Point(0, 431);
            this.panelLeftBottom.Name = "panelLeftBottom";
            this.panelLeftBottom.Size = new System.Drawing.Size(42, 78);
            this.panelLeftBottom.TabIndex = 112;
            // 
            // rdSyncSettings0
            // 
            this.rdSyncSettings0.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdSyncSettings0.BackColor = System.Drawing.Color.White;
            this.rdSyncSettings0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.rdSyncSettings0.Image = ((System.Drawing.Image)(resources.GetObject("rdSyncSettings0.Image")));
            this.rdSyncSettings0.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Svg;
            this.rdSyncSettings0.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.Enum;
            this.rdSyncSettings0.Location = new System.Drawing.Point(5, 5);
            this.rdSyncSettings0.Name = "rdSyncSettings0";
            this.rdSyncSettings0.PressedBackColor = System.Drawing.Color.Empty;
            this.rdSyncSettings0.ShowToBeWrittenState = false;
            this.rdSyncSettings0.Size = new System.Drawing.Size(32, 32);
            this.rdSyncSettings0.TabIndex = 105;
            this.rdSyncSettings0.UseVisualStyleBackColor = false;
            this.rdSyncSettings0.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            // 
            // rdSyncSettings1
            // 
            this.rdSyncSettings1.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdSyncSettings1.BackColor = System.Drawing.Color.White;
            this.rdSyncSettings1.CheckValue = 1;
            this.rdSyncSettings1.Image = ((System.Drawing.Image)(resources.GetObject("rdSyncSettings1.Image")));
            this.rdSyncSettings1.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Svg;
            this.rdSyncSettings1.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.Enum;
            this.rdSyncSettings1.Location = new System.Drawing.Point(5, 41);
            this.rdSyncSettings1.Name = "rdSyncSettings1";
            this.rdSyncSettings1.PressedBackColor = System.Drawing.Color.Empty;
            this.rdSyncSettings1.ShowToBeWrittenState = false;
            this.rdSyncSettings1.Size = new System.Drawing.Size(32, 32);
            this.rdSyncSettings1.TabIndex = 104;
            this.rdSyncSettings1.UseVisualStyleBackColor = false;
            this.rdSyncSettings1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            // 
            // chkShowFields
            // 
            this.chkShowFields.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkShowFields.BackColor = System.Drawing.Color.White;
            this.chkShowFields.Image = ((System.Drawing.Image)(resources.GetObject("chkShowFields.Image")));
            this.chkShowFields.Location = new System.Drawing.Point(5, 390);
            this.chkShowFields.Name = "chkShowFields";
            this.chkShowFields.ShowToBeWrittenState = false;
            this.chkShowFields.Size = new System.Drawing.Size(32, 32);
            this.chkShowFields.TabIndex = 103;
            this.chkShowFields.UseHandling = false;
            this.chkShowFields.UseValidity = false;
            this.chkShowFields.UseVisualStyleBackColor = false;
            this.chkShowFields.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            this.chkShowFields.CheckedChanged += new System.EventHandler(this.chkShowFields_CheckedChanged);
            // 
            // chkShowReflector
            // 
            this.chkShowReflector.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkShowReflector.BackColor = System.Drawing.Color.White;
            this.chkShowReflector.Image = ((System.Drawing.Image)(resources.GetObject("chkShowReflector.Image")));
            this.chkShowReflector.Location = new System.Drawing.Point(5, 345);
            this.chkShowReflector.Name = "chkShowReflector";
            this.chkShowReflector.ShowToBeWrittenState = false;
            this.chkShowReflector.Size = new System.Drawing.Size(32, 32);
            this.chkShowReflector.TabIndex = 106;
            this.chkShowReflector.TabStop = false;
            this.chkShowReflector.UseHandling = false;
            this.chkShowReflector.UseVisualStyleBackColor = false;
            this.chkShowReflector.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            this.chkShowReflector.CheckedChanged += new System.EventHandler(this.chkShowReflector_CheckedChanged);
            // 
            // panelConnectPoints
            // 
            this.panelConnectPoints.Controls.Add(this.rdPointsOnly);
            this.panelConnectPoints.Controls.Add(this.rdPointsConnectSuppressDistance);
            this.panelConnectPoints.Controls.Add(this.rdPointsConnect);
            this.panelConnectPoints.Location = new System.Drawing.Point(5, 158);
            this.panelConnectPoints.Name = "panelConnectPoints";
            this.panelConnectPoints.Size = new System.Drawing.Size(37, 104);
            this.panelConnectPoints.TabIndex = 105;
            // 
            // rdPointsOnly
            // 
            this.rdPointsOnly.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdPointsOnly.BackColor = System.Drawing.Color.White;
            this.rdPointsOnly.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.rdPointsOnly.Image = ((System.Drawing.Image)(resources.GetObject("rdPointsOnly.Image")));
            this.rdPointsOnly.Location = new System.Drawing.Point(0, 0);
            this.rdPointsOnly.Name = "rdPointsOnly";
            this.rdPointsOnly.PressedBackColor = System.Drawing.Color.Empty;
            this.rdPointsOnly.ShowToBeWrittenState = false;
            this.rdPointsOnly.Size = new System.Drawing.Size(32, 32);
            this.rdPointsOnly.TabIndex = 103;
            this.rdPointsOnly.UseVisualStyleBackColor = false;
            this.rdPointsOnly.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            this.rdPointsOnly.CheckedChanged += new System.EventHandler(this.rdPoints_CheckedChanged);
            // 
            // rdPointsConnectSuppressDistance
            // 
            this.rdPointsConnectSuppressDistance.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdPointsConnectSuppressDistance.BackColor = System.Drawing.Color.White;
            this.rdPointsConnectSuppressDistance.CheckValue = 2;
            this.rdPointsConnectSuppressDistance.Image = ((System.Drawing.Image)(resources.GetObject("rdPointsConnectSuppressDistance.Image")));
            this.rdPointsConnectSuppressDistance.Location = new System.Drawing.Point(0, 36);
            this.rdPointsConnectSuppressDistance.Name = "rdPointsConnectSuppressDistance";
            this.rdPointsConnectSuppressDistance.PressedBackColor = System.Drawing.Color.Empty;
            this.rdPointsConnectSuppressDistance.ShowToBeWrittenState = false;
            this.rdPointsConnectSuppressDistance.Size = new System.Drawing.Size(32, 32);
            this.rdPointsConnectSuppressDistance.TabIndex = 102;
            this.rdPointsConnectSuppressDistance.UseVisualStyleBackColor = false;
            this.rdPointsConnectSuppressDistance.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            this.rdPointsConnectSuppressDistance.CheckedChanged += new System.EventHandler(this.rdPoints_CheckedChanged);
            // 
            // rdPointsConnect
            // 
            this.rdPointsConnect.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdPointsConnect.BackColor = System.Drawing.Color.White;
            this.rdPointsConnect.CheckValue = 1;
            this.rdPointsConnect.Image = ((System.Drawing.Image)(resources.GetObject("rdPointsConnect.Image")));
            this.rdPointsConnect.Location = new System.Drawing.Point(0, 72);
            this.rdPointsConnect.Name = "rdPointsConnect";
            this.rdPointsConnect.PressedBackColor = System.Drawing.Color.Empty;
            this.rdPointsConnect.ShowToBeWrittenState = false;
            this.rdPointsConnect.Size = new System.Drawing.Size(32, 32);
            this.rdPointsConnect.TabIndex = 97;
            this.rdPointsConnect.UseVisualStyleBackColor = false;
            this.rdPointsConnect.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            this.rdPointsConnect.CheckedChanged += new System.EventHandler(this.rdPoints_CheckedChanged);
            // 
            // chkEchoAmplitude
            // 
            this.chkEchoAmplitude.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkEchoAmplitude.BackColor = System.Drawing.Color.White;
            this.chkEchoAmplitude.Image = ((System.Drawing.Image)(resources.GetObject("chkEchoAmplitude.Image")));
            this.chkEchoAmplitude.Location = new System.Drawing.Point(5, 310);
            this.chkEchoAmplitude.Name = "chkEchoAmplitude";
            this.chkEchoAmplitude.ShowToBeWrittenState = false;
            this.chkEchoAmplitude.Size = new System.Drawing.Size(32, 32);
            this.chkEchoAmplitude.TabIndex = 105;
            this.chkEchoAmplitude.TabStop = false;
            this.chkEchoAmplitude.UseVisualStyleBackColor = false;
            this.chkEchoAmplitude.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            this.chkEchoAmplitude.CheckedChanged += new System.EventHandler(this.chkEchoAmplitude_CheckedChanged);
            // 
            // chkCartesianCoordinates
            // 
            this.chkCartesianCoordinates.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkCartesianCoordinates.BackColor = System.Drawing.Color.White;
            this.chkCartesianCoordinates.Image = ((System.Drawing.Image)(resources.GetObject("chkCartesianCoordinates.Image")));
            this.chkCartesianCoordinates.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.chkCartesianCoordinates.Location = new System.Drawing.Point(5, 40);
            this.chkCartesianCoordinates.Name = "chkCartesianCoordinates";
            this.chkCartesianCoordinates.ShowToBeWrittenState = false;
            this.chkCartesianCoordinates.Size = new System.Drawing.Size(32, 32);
            this.chkCartesianCoordinates.TabIndex = 96;
            this.chkCartesianCoordinates.TabStop = false;
            this.chkCartesianCoordinates.UseVisualStyleBackColor = false;
            this.chkCartesianCoordinates.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            this.chkCartesianCoordinates.CheckedChanged += new System.EventHandler(this.chkCartesianCoordinates_CheckedChanged);
            // 
            // chkShowInvalidScanPoints
            // 
            this.chkShowInvalidScanPoints.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkShowInvalidScanPoints.BackColor = System.Drawing.Color.White;
            this.chkShowInvalidScanPoints.Image = ((System.Drawing.Image)(resources.GetObject("chkShowInvalidScanPoints.Image")));
            this.chkShowInvalidScanPoints.Location = new System.Drawing.Point(5, 275);
            this.chkShowInvalidScanPoints.Name = "chkShowInvalidScanPoints";
            this.chkShowInvalidScanPoints.ShowToBeWrittenState = false;
            this.chkShowInvalidScanPoints.Size = new System.Drawing.Size(32, 32);
            this.chkShowInvalidScanPoints.TabIndex = 101;
            this.chkShowInvalidScanPoints.TabStop = false;
            this.chkShowInvalidScanPoints.UseVisualStyleBackColor = false;
            this.chkShowInvalidScanPoints.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            this.chkShowInvalidScanPoints.CheckedChanged += new System.EventHandler(this.chkShowInvalidScanPoints_CheckedChanged);
            // 
            // chkPolarCoordinates
            // 
            this.chkPolarCoordinates.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkPolarCoordinates.BackColor = System.Drawing.Color.White;
            this.chkPolarCoordinates.Image = ((System.Drawing.Image)(resources.GetObject("chkPolarCoordinates.Image")));
            this.chkPolarCoordinates.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.chkPolarCoordinates.Location = new System.Drawing.Point(5, 76);
            this.chkPolarCoordinates.Name = "chkPolarCoordinates";
            this.chkPolarCoordinates.ShowToBeWrittenState = false;
            this.chkPolarCoordinates.Size = new System.Drawing.Size(32, 32);
            this.chkPolarCoordinates.TabIndex = 95;
            this.chkPolarCoordinates.TabStop = false;
            this.chkPolarCoordinates.UseVisualStyleBackColor = false;
            this.chkPolarCoordinates.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            this.chkPolarCoordinates.CheckedChanged += new System.EventHandler(this.chkPolarCoordinates_CheckedChanged);
            // 
            // chkRotateCoordinateSystem
            // 
            this.chkRotateCoordinateSystem.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkRotateCoordinateSystem.BackColor = System.Drawing.Color.White;
            this.chkRotateCoordinateSystem.Image = ((System.Drawing.Image)(resources.GetObject("chkRotateCoordinateSystem.Image")));
            this.chkRotateCoordinateSystem.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.chkRotateCoordinateSystem.Location = new System.Drawing.Point(5, 112);
            this.chkRotateCoordinateSystem.Name = "chkRotateCoordinateSystem";
            this.chkRotateCoordinateSystem.ShowToBeWrittenState = false;
            this.chkRotateCoordinateSystem.Size = new System.Drawing.Size(32, 32);
            this.chkRotateCoordinateSystem.TabIndex = 100;
            this.chkRotateCoordinateSystem.TabStop = false;
            this.chkRotateCoordinateSystem.UseVisualStyleBackColor = false;
            this.chkRotateCoordinateSystem.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            this.chkRotateCoordinateSystem.CheckedChanged += new System.EventHandler(this.chkRotateCoordinateSystem_CheckedChanged);
            // 
            // rdPause
            // 
            this.rdPause.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdPause.BackColor = System.Drawing.Color.White;
            this.rdPause.Image = ((System.Drawing.Image)(resources.GetObject("rdPause.Image")));
            this.rdPause.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.rdPause.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Svg;
            this.rdPause.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.Enum;
            this.rdPause.Location = new System.Drawing.Point(202, 3);
            this.rdPause.Name = "rdPause";
            this.rdPause.PressedBackColor = System.Drawing.Color.Empty;
            this.rdPause.Size = new System.Drawing.Size(32, 32);
            this.rdPause.TabIndex = 101;
            this.rdPause.UseVisualStyleBackColor = false;
            this.rdPause.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            // 
            // rdPlay
            // 
            this.rdPlay.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdPlay.BackColor = System.Drawing.Color.White;
            this.rdPlay.CheckValue = 1;
            this.rdPlay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.rdPlay.Image = ((System.Drawing.Image)(resources.GetObject("rdPlay.Image")));
            this.rdPlay.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rdPlay.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Svg;
            this.rdPlay.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.Enum;
            this.rdPlay.Location = new System.Drawing.Point(168, 3);
            this.rdPlay.Name = "rdPlay";
            this.rdPlay.PressedBackColor = System.Drawing.Color.Empty;
            this.rdPlay.Size = new System.Drawing.Size(32, 32);
            this.rdPlay.TabIndex = 100;
            this.rdPlay.UseVisualStyleBackColor = false;
            this.rdPlay.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            // 
            // chkScanAveraging
            // 
            this.chkScanAveraging.Location = new System.Drawing.Point(8, 6);
            this.chkScanAveraging.Name = "chkScanAveraging";
            this.chkScanAveraging.ShowToBeWrittenState = false;
            this.chkScanAveraging.Size = new System.Drawing.Size(160, 21);
            this.chkScanAveraging.TabIndex = 102;
            this.chkScanAveraging.Text = "#Scan Averaging#";
            this.chkScanAveraging.UseVisualStyleBackColor = true;
            this.chkScanAveraging.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            this.chkScanAveraging.CheckedChanged += new System.EventHandler(this.chkScanAveraging_CheckedChanged);
            // 
            // cmbScanAveraging
            // 
            this.cmbScanAveraging.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScanAveraging.Location = new System.Drawing.Point(164, 5);
            this.cmbScanAveraging.Name = "cmbScanAveraging";
            this.cmbScanAveraging.ReadOnlyBackColor = System.Drawing.Color.Empty;
            this.cmbScanAveraging.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.NumberAndEnumText;
            this.cmbScanAveraging.ShowToBeWrittenState = false;
            this.cmbScanAveraging.Size = new System.Drawing.Size(92, 21);
            this.cmbScanAveraging.TabIndex = 103;
            this.cmbScanAveraging.TabStop = false;
            this.cmbScanAveraging.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            // 
            // cmbScanPointDecimation
            // 
            this.cmbScanPointDecimation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScanPointDecimation.Location = new System.Drawing.Point(444, 5);
            this.cmbScanPointDecimation.Name = "cmbScanPointDecimation";
            this.cmbScanPointDecimation.ReadOnlyBackColor = System.Drawing.Color.Empty;
            this.cmbScanPointDecimation.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.NumberAndEnumText;
            this.cmbScanPointDecimation.ShowToBeWrittenState = false;
            this.cmbScanPointDecimation.Size = new System.Drawing.Size(45, 21);
            this.cmbScanPointDecimation.TabIndex = 105;
            this.cmbScanPointDecimation.TabStop = false;
            this.cmbScanPointDecimation.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            // 
            // chkScanPointDecimaition
            // 
            this.chkScanPointDecimaition.Location = new System.Drawing.Point(262, 6);
            this.chkScanPointDecimaition.Name = "chkScanPointDecimaition";
            this.chkScanPointDecimaition.ShowToBeWrittenState = false;
            this.chkScanPointDecimaition.Size = new System.Drawing.Size(188, 21);
            this.chkScanPointDecimaition.TabIndex = 104;
            this.chkScanPointDecimaition.Text = "#Scanpoint decimation#";
            this.chkScanPointDecimaition.UseVisualStyleBackColor = true;
            this.chkScanPointDecimaition.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ByChange;
            this.chkScanPointDecimaition.CheckedChanged += new System.EventHandler(this.chkScanPointDecimaition_CheckedChanged);
            // 
            // panelScanPoint
            // 
            this.panelScanPoint.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(112)))), ((int)(((byte)(112)))));
            this.panelScanPoint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelScanPoint.Controls.Add(this.cmbScanAveraging);
            this.panelScanPoint.Controls.Add(this.cmbScanPointDecimation);
            this.panelScanPoint.Controls.Add(this.chkScanAveraging);
            this.panelScanPoint.Controls.Add(this.chkScanPointDecimaition);
            this.panelScanPoint.Location = new System.Drawing.Point(254, 3);
            this.panelScanPoint.Name = "panelScanPoint";
            this.panelScanPoint.Size = new System.Drawing.Size(497, 32);
            this.panelScanPoint.TabIndex = 106;
            // 
            // ctrlPolarChart
            // 
            this.ctrlPolarChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlPolarChart.BackColor = System.Drawing.Color.White;
            this.ctrlPolarChart.DefaultRasterWidthMM = 1000;
            this.ctrlPolarChart.Location = new System.Drawing.Point(4, 40);
            this.ctrlPolarChart.MaxZommWidthMM = 50000;
            this.ctrlPolarChart.MinZoomWidthMM = 1;
            this.ctrlPolarChart.Name = "ctrlPolarChart";
            this.ctrlPolarChart.PolarCoordinates = false;
            this.ctrlPolarChart.RasterWidth = 50;
            this.ctrlPolarChart.RotateCoordinateSystem = true;
            this.ctrlPolarChart.Size = new System.Drawing.Size(937, 466);
            this.ctrlPolarChart.TabIndex = 86;
            this.ctrlPolarChart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ctrlPolarChart_KeyDown);
            // 
            // ctrlDisplayScanDataView
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.ctrlPolarChart);
            this.Controls.Add(this.panelRight);
            this.Name = "ctrlDisplayScanDataView";
            this.Size = new System.Drawing.Size(983, 509);
            this.Controls.SetChildIndex(this.panelRight, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.ctrlPolarChart, 0);
            this.panelTop.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panelCombo.ResumeLayout(false);
            this.basePanel1.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.panelLeftBottom.ResumeLayout(false);
            this.panelConnectPoints.ResumeLayout(false);
            this.panelScanPoint.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Only the transition to connected is acted on; every other connection state leaves the
        /// chart's data as it is.
        /// </summary>
        protected override void OnConnectionStatusChange(SDKTYPELIBLib.enumSDKConnectionState iStatus)
        {
            if (iStatus == SDKTYPELIBLib.enumSDKConnectionState.SKC_CONNECTED)
            {
                // Clears the chart's online data when a connection is established.
                this.ctrlPolarChart.ChartRadarParameter.ResetOnlineData();
            }
        }

        #region Scanpoint Decimation Handling
        /// <summary>
        /// Switches decimation on the chart directly from the checkbox state.
        /// </summary>
        private void chkScanPointDecimaition_CheckedChanged(object sender, EventArgs e)
        {
            this.ctrlPolarChart.ChartRadarParameter.ScanPointDecimation = this.chkScanPointDecimaition.Checked;
        }
        private void cmbScanPointDecimation_ValueChanged(object sender, EventArgs e)
        {
            // Seeded with a boxed long 2. That value is what reaches Convert.ToInt32 whenever
            // GetValue leaves the reference untouched. Convert.ToInt32 accepts the boxed long or
            // any other convertible numeric the combo returns.
            object oVal = (long)2;
            cmbScanPointDecimation.GetValue(ref oVal);
            this.ctrlPolarChart.ChartRadarParameter.ScanPointDecimationMode = Convert.ToInt32(oVal);
        }
        #endregion

        #region Scan Averaging Handling
        /// <summary>
        /// Switches averaging on the chart directly from the checkbox state.
        /// </summary>
        private void chkScanAveraging_CheckedChanged(object sender, EventArgs e)
        {
            this.ctrlPolarChart.ChartRadarParameter.ScanAveraging = this.chkScanAveraging.Checked;
        }

        private void cmbScanAveraging_ValueChanged(object sender, EventArgs e)
        {
            // Same seeding as the decimation combo: 2 is the mode used when GetValue does not
            // replace the object.
            object oVal = (long)2;
            cmbScanAveraging.GetValue(ref oVal);
            this.ctrlPolarChart.ChartRadarParameter.ScanAveragingMode = Convert.ToInt32(oVal);
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Still wired even though the constructor hides this button, so setting Checked in code
        /// still updates the chart.
        /// </summary>
        private void chkShowFields_CheckedChanged(object sender, System.EventArgs e)
        {
            this.ctrlPolarChart.ChartRadarParameter.ShowFields = this.chkShowFields.Checked;
        }

        private void chkShowInvalidScanPoints_CheckedChanged(object sender, System.EventArgs e)
        {
            this.ctrlPolarChart.ChartRadarParameter.ShowInvalidScanPoints = this.chkShowInvalidScanPoints.Checked;
        }

        /// <summary>
        /// Polar and Cartesian grids are separate chart flags, so both buttons can be on at the
        /// same time.
        /// </summary>
        private void chkPolarCoordinates_CheckedChanged(object sender, System.EventArgs e)
        {
            this.ctrlPolarChart.PolarCoordinates = this.chkPolarCoordinates.Checked;
        }

        private void chkCartesianCoordinates_CheckedChanged(object sender, System.EventArgs e)
        {
            this.ctrlPolarChart.CartesianCoordinates = this.chkCartesianCoordinates.Checked;
        }

        /// <summary>
        /// Inverted on purpose: checked means the chart does not rotate. The designer sets the
        /// chart's RotateCoordinateSystem to true, which matches the button starting unchecked.
        /// </summary>
        private void chkRotateCoordinateSystem_CheckedChanged(object sender, System.EventArgs e)
        {
             this.ctrlPolarChart.RotateCoordinateSystem = !this.chkRotateCoordinateSystem.Checked;
        }
        
        /// <summary>
        /// Shared by all three draw-mode buttons. The sender's CheckValue is cast to
        /// enumPointDrawMode, giving 0 as the default for points only, 1 for connect and 2 for
        /// connect with suppression.
        /// </summary>
        private void rdPoints_CheckedChanged(object sender, EventArgs e)
        {
            PFRadioButton rb = sender as PFRadioButton;

            // rb.Checked is not tested, so the handler also runs for the button being unchecked.
            // Which mode remains depends on which of the two events is raised last.
            if (rb != null)
            {
                this.ctrlPolarChart.ChartRadarParameter.PointDrawMode = (enumPointDrawMode)rb.CheckValue;
            }
        }

        /// <summary>
        /// The button's Handling is set in LoadDefaultValues from the reflector amplitude; this
        /// handler only forwards the checked state.
        /// </summary>
        private void chkShowReflector_CheckedChanged(object sender, EventArgs e)
        {
            this.ctrlPolarChart.ChartRadarParameter.ShowEchoReflector = this.chkShowReflector.Checked;
        }

        private void chkEchoAmplitude_CheckedChanged(object sender, EventArgs e)
        {
            this.ctrlPolarChart.ChartRadarParameter.ShowEchoScale = this.chkEchoAmplitude.Checked;
        }

        #endregion

        #region IXPObserverCallback Members
        /// <summary>
        /// Registers every observer before calling base.OnInitialised. Each id is stored in its
        /// field before AddComponent, so callbacks can already be matched.
        /// </summary>
        protected override void OnInitialised()
        {
            #region SDK Registration Handling

            // Cached for Dispose, which uses it to remove components by the same keys.
            m_ComponentManager = this.ComponentManager;

            // Device name and emitter type are observed read-only. Their updates combine in
            // UpdateEmitterType.
            m_SDKVarDeviceNameId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVarDeviceNameId.ToString(),
                new CWSingleObserver(
                enumSDKAccessType.SKAT_READ_ONLY, VAR.VarDeviceProductName.ToString(),
                this, m_SDKVarDeviceNameId, new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.SAO_VALUE }));

            m_SDKVarEmitterTypeId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVarEmitterTypeId.ToString(),
                new CWSingleObserver(
                enumSDKAccessType.SKAT_READ_ONLY, VAR.VarEmitterType.ToString(),
                this, m_SDKVarEmitterTypeId, new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.SAO_VALUE }));

            // Zoom, offset and rotation are read/write. The chart event handlers at the end of the
            // class write to these same variable names.
            m_SDKVarMaxZoomLevelId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVarMaxZoomLevelId.ToString(),
                new CWSingleObserver(
                enumSDKAccessType.SKAT_READ_WRITE, VAR.VarMaxZoomLevel.ToString(),
                this, m_SDKVarMaxZoomLevelId, new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.SAO_VALUE }));

            m_SDKVarMinZoomLevelId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVarMinZoomLevelId.ToString(),
                new CWSingleObserver(
                enumSDKAccessType.SKAT_READ_WRITE, VAR.VarMinZoomLevel.ToString(),
                this, m_SDKVarMinZoomLevelId, new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.SAO_VALUE }));

            m_SDKVarDefaultZoomLevelId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVarDefaultZoomLevelId.ToString(),
                new CWSingleObserver(
                enumSDKAccessType.SKAT_READ_WRITE, VAR.VarDefaultZoomLevel.ToString(),
                this, m_SDKVarDefaultZoomLevelId, new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.SAO_VALUE }));

            // Raw scan data observer. A value observer added later without its own branch in
            // DoOnUpdate would have its values passed to InterpretRawData as scan bytes.
            m_SDKVariableId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVariableId.ToString(),
                new CWSingleObserver(
                enumSDKAccessType.SKAT_READ_ONLY, VAR.VarRawScanData.ToString(),
                this, m_SDKVariableId, new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.SAO_VALUE }));

            m_SDKVarZoomFactorId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVarZoomFactorId.ToString(),
                new CWSingleObserver(
                enumSDKAccessType.SKAT_READ_WRITE, VAR.VarZoomFactor.ToString(),
                this, m_SDKVarZoomFactorId, new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.SAO_VALUE }));

            m_SDKVarCenterOffsetXId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVarCenterOffsetXId.ToString(),
                new CWSingleObserver(
                enumSDKAccessType.SKAT_READ_WRITE, VAR.VarCenterOffsetX.ToString(),
                this, m_SDKVarCenterOffsetXId, new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.SAO_VALUE }));

            m_SDKVarCenterOffsetYId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVarCenterOffsetYId.ToString(),
                new CWSingleObserver(
                enumSDKAccessType.SKAT_READ_WRITE, VAR.VarCenterOffsetY.ToString(),
                this, m_SDKVarCenterOffsetYId, new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.SAO_VALUE }));

            m_SDKVarRotationAngleId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVarRotationAngleId.ToString(),
                new CWSingleObserver(
                enumSDKAccessType.SKAT_READ_WRITE, VAR.VarRotationAngle.ToString(),
                this, m_SDKVarRotationAngleId, new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.SAO_VALUE }));

            // Reset action: DoOnUpdate resets the chart only when this value arrives as 1.
            m_SDKVariableIdActionReset = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVariableIdActionReset.ToString(),
                new CWSingleObserver(
                enumSDKAccessType.SKAT_READ_WRITE, VAR.ActionResetToDefault.ToString(),
                this, m_SDKVariableIdActionReset, new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.SAO_VALUE }));

            // Tooltip observers in the GLOBAL label scope. Their texts arrive through
            // IXPLabelModuleObserverCallback.OnUpdate and are matched to buttons in
            // DoOnUpdateLabelModule.
            m_SDKVariableButtonPolarCoordinatesId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVariableButtonPolarCoordinatesId.ToString(),
                                               new CWLabelModuleObserver(enumSDKAccessType.SKAT_READ_WRITE, "GLOBAL",
                                                                        VAR.TooltipPolarCoordinates.ToString(),
                                                                        this, m_SDKVariableButtonPolarCoordinatesId,
                                                                        new enumLabelModuleObserverType[] { enumLabelModuleObserverType.LMO_TOOLTIP }));

            m_SDKVariableButtonRotateCoordinateSystemId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVariableButtonRotateCoordinateSystemId.ToString(),
                                               new CWLabelModuleObserver(enumSDKAccessType.SKAT_READ_WRITE, "GLOBAL",
                                                                        VAR.TooltipRotateCoordinateSystem.ToString(),
                                                                        this, m_SDKVariableButtonRotateCoordinateSystemId,
                                                                        new enumLabelModuleObserverType[] { enumLabelModuleObserverType.LMO_TOOLTIP }));

            m_SDKVariableButtonCartesianCoordinatesId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVariableButtonCartesianCoordinatesId.ToString(),
                                               new CWLabelModuleObserver(enumSDKAccessType.SKAT_READ_WRITE, "GLOBAL",
                                                                        VAR.TooltipCartesianCoordinates.ToString(),
                                                                        this, m_SDKVariableButtonCartesianCoordinatesId,
                                                                        new enumLabelModuleObserverType[] { enumLabelModuleObserverType.LMO_TOOLTIP }));

            m_SDKVariableButtonOnlyPointsId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVariableButtonOnlyPointsId.ToString(),
                                               new CWLabelModuleObserver(enumSDKAccessType.SKAT_READ_WRITE, "GLOBAL",
                                                                        VAR.TooltipOnlyPoints.ToString(),
                                                                        this, m_SDKVariableButtonOnlyPointsId,
                                                                        new enumLabelModuleObserverType[] { enumLabelModuleObserverType.LMO_TOOLTIP }));

            m_SDKVariableButtonConnectPointsId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVariableButtonConnectPointsId.ToString(),
                                               new CWLabelModuleObserver(enumSDKAccessType.SKAT_READ_WRITE, "GLOBAL",
                                                                        VAR.TooltipConnectPoints.ToString(),
                                                                        this, m_SDKVariableButtonConnectPointsId,
                                                                        new enumLabelModuleObserverType[] { enumLabelModuleObserverType.LMO_TOOLTIP }));

            m_SDKVariableButtonShowEchoScaleId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVariableButtonShowEchoScaleId.ToString(),
                                               new CWLabelModuleObserver(enumSDKAccessType.SKAT_READ_WRITE, "GLOBAL",
                                                                        VAR.TooltipShowEchoScale.ToString(),
                                                                        this, m_SDKVariableButtonShowEchoScaleId,
                                                                        new enumLabelModuleObserverType[] { enumLabelModuleObserverType.LMO_TOOLTIP }));

            m_SDKVariableButtonShowReflectorId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVariableButtonShowReflectorId.ToString(),
                                               new CWLabelModuleObserver(enumSDKAccessType.SKAT_READ_WRITE, "GLOBAL",
                                                                        VAR.TooltipShowEchoReflector.ToString(),
                                                                        this, m_SDKVariableButtonShowReflectorId,
                                                                        new enumLabelModuleObserverType[] { enumLabelModuleObserverType.LMO_TOOLTIP }));

            m_SDKVariableButtonConnectPointsSupperessId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKVariableButtonConnectPointsSupperessId.ToString(),
                                               new CWLabelModuleObserver(enumSDKAccessType.SKAT_READ_WRITE, "GLOBAL",
                                                                        VAR.TooltipConnectPointsSuppressLongDistanceChanges.ToString(),
                                                                        this, m_SDKVariableButtonConnectPointsSupperessId,
                                                                        new enumLabelModuleObserverType[] { enumLabelModuleObserverType.LMO_TOOLTIP }));

            m_SDKButtonShowInvalidScanPoints = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(m_SDKButtonShowInvalidScanPoints.ToString(),
                                               new CWLabelModuleObserver(enumSDKAccessType.SKAT_READ_WRITE, "GLOBAL",
                                                                        VAR.TooltipShowInvalidScanPoints.ToString(),
                                                                        this, m_SDKButtonShowInvalidScanPoints,
                                                                        new enumLabelModuleObserverType[] { enumLabelModuleObserverType.LMO_TOOLTIP }));

            #endregion

            // Called after all registrations so that base initialisation runs with this control's
            // observers already in place.
            base.OnInitialised();
        }

        /// <summary>
        /// Runs on the UI thread. It dispatches on the observer id, and only SAO_VALUE
        /// notifications are handled.
        /// </summary>
        private void DoOnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
        {
            if (enObserver == SDKTYPELIBLib.enumSDKStdAttributeObserver.SAO_VALUE)
            {
                // Either identity update triggers UpdateEmitterType, so IR mode always reflects
                // the latest name and type, whichever arrives last.
                if (iVariable == this.m_SDKVarDeviceNameId)
                {
                    this.m_DeviceName = newValue.ToString();
                    this.UpdateEmitterType();
                }
                else if (iVariable == this.m_SDKVarEmitterTypeId)
                {
                    this.m_EmitterType = ToolFunctions.ToInt(newValue);
                    this.UpdateEmitterType();
                }
                else if (iVariable == this.m_SDKVariableIdActionReset)
                {
                    // Unboxing cast: the value must arrive as a boxed int, otherwise it throws.
                    // Only 1 triggers the reset.
                    if ((int)newValue == 1)
                    {
                        this.ctrlPolarChart.ResetToDefaults();
                    }
                }
                else if (iVariable == this.m_SDKVarMaxZoomLevelId)
                {
                    // Values of zero or below are ignored, so the chart keeps its current maximum
                    // zoom width.
                    if ((int)newValue > 0)
                    {
                        this.ctrlPolarChart.MaxZommWidthMM = (int)newValue;
                    }
                }
                else if (iVariable == this.m_SDKVarZoomFactorId)
                {
                    // -999 is skipped, and every other value becomes the raster width in
                    // millimetres. For example, 2000 sets RasterWidthMM to 2000.
                    if ((int)newValue != -999)
                    {
                        this.ctrlPolarChart.RasterWidthMM = (int)newValue;
                    }
                }
                else if (iVariable == this.m_SDKVarRotationAngleId)
                {
                    // Same -999 skip as the zoom factor. Any other value becomes the chart's
                    // rotation angle.
                    if ((int)newValue != -999)
                    {
                        this.ctrlPolarChart.RotationAngle = (int)newValue;
                    }
                }
                else if (iVariable == this.m_SDKVarCenterOffsetXId)
                {
                    // Offsets, the minimum zoom and the default zoom are applied without any range
                    // check.
                    this.ctrlPolarChart.CenterOffsetXMM = (int)newValue;
                }
                else if (iVariable == this.m_SDKVarCenterOffsetYId)
                {
                    this.ctrlPolarChart.CenterOffsetYMM = (int)newValue;
                }
                else if (iVariable == this.m_SDKVarMinZoomLevelId)
                {
                    this.ctrlPolarChart.MinZoomWidthMM = (int)newValue;
                }
                else if (iVariable == this.m_SDKVarDefaultZoomLevelId)
                {
                    this.ctrlPolarChart.DefaultRasterWidthMM = (int)newValue;
                }
                else
                {
                    #region ScanData related

                    // Reached by every value id that matched no branch above. The raw data arrives
                    // as a string, is converted to bytes and is decoded by the chart.
                    try
                    {
                        byte[] bAVal = null;
                        bAVal = ToolFunctions.ConvertStringToByteArray(newValue.ToString());
                        // Any exception from the conversion or the decoding is caught and
                        // discarded, so it never propagates out of the callback.
                        this.ctrlPolarChart.ChartRadarParameter.InterpretRawData(bAVal);
                    }
                    catch (Exception)
                    {
                    }

                    #endregion
                }
            }
        }

        /// <summary>
        /// Matches the DoOnUpdate signature so that BeginInvoke can queue that method with the
        /// three callback arguments.
        /// </summary>
        private delegate void DoOnUpdateDelegate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue);

        /// <summary>
        /// SDK entry point, possibly called from a non-UI thread. IsDisposed is checked only when
        /// the call arrives, not when the queued call later runs.
        /// </summary>
        void IXPObserverCallback.OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
        {
            if (!this.IsDisposed)
            {
                if (this.InvokeRequired)
                {
                    // BeginInvoke queues DoOnUpdate on the UI thread and returns immediately, so
                    // the SDK thread does not wait for the chart update.
                    this.BeginInvoke(new DoOnUpdateDelegate(this.DoOnUpdate), new object[] { iVariable, enObserver, newValue });
                }
                else
                {
                    DoOnUpdate(iVariable, enObserver, newValue);
                }
            }
        }
        #endregion

        /// <summary>
        /// Resolves IR mode from the two stored values. For example, type 2 gives IR mode whatever
        /// the name is, and type 0 with a name containing "-1L" also gives IR mode.
        /// </summary>
        private void UpdateEmitterType()
        {
            switch (this.m_EmitterType)
            {
                case 1:  //force radar mode
                    this.ctrlPolarChart.ChartRadarParameter.IRMode = false;
                    break;
                case 2:  //force ir mode
                    this.ctrlPolarChart.ChartRadarParameter.IRMode = true;
                    break;
                default:
                    // string.Contains is an ordinal, case-sensitive match, so a lowercase "-1l" in
                    // the name does not select IR mode.
                    this.ctrlPolarChart.ChartRadarParameter.IRMode = this.m_DeviceName.Contains("-1L"); //vdm2000-2l or vdm2000-1l
                    break;
            }
        }

        /// <summary>
        /// Applies the ini settings to the chart. The chart's radar parameters are initialised from
        /// the file before the reflector amplitude is read below.
        /// </summary>
        public void LoadDefaultValues(IniFile ini)
        {
            String awValue = "";
            Int32 rasterWidthValue = 0;

            this.ctrlPolarChart.ChartRadarParameter.InitializeDefaultValues(ini);
            // The reflector button is left to automatic handling only when the raw reflector
            // amplitude is positive; otherwise it is disabled.
            this.chkShowReflector.Handling = (this.ctrlPolarChart.ChartRadarParameter.EchoReflectorAmplitudeRaw > 0 ? enumHandling.Automatic : enumHandling.Disabled);

            // A missing key gives "", which leaves rasterWidthValue at 0. A negative value is
            // clamped to 0.
            awValue = ini.IniReadValue("ScanDataView", "RasterWidth", "");
            if (awValue != "")
            {
                rasterWidthValue = ToolFunctions.ToInt(awValue); 
                if (rasterWidthValue < 0) rasterWidthValue = 0;
            }
            else
            {
                rasterWidthValue = 0;
            }
            // Only a positive value overrides the chart's RasterWidth. For example, "-5" becomes 0
            // and the current width stays.
            if (rasterWidthValue > 0)
            {
                this.ctrlPolarChart.RasterWidth = rasterWidthValue;
            }

            try
            {
                // Falls back to "90" when the key is missing. Any exception while reading,
                // converting or assigning is discarded.
                this.ctrlPolarChart.InitialRotationAngle = ToolFunctions.ToInt(ini.IniReadValue("ScanDataView", "DefaultRotationAngle", "90"));
            }
            catch
            {
            }
        }

        #region IXPLabelModuleObserverCallback Members
        /// <summary>
        /// Matches DoOnUpdateLabelModule so that BeginInvoke can queue it on the UI thread.
        /// </summary>
        private delegate void DoOnUpdateLabelModuleDelegate(int iVariable, enumLabelModuleObserverType enObserver, object newValue);
        /// <summary>
        /// Maps each tooltip observer id to its button and applies the text through the
        /// DisplayManager. The observer type is not inspected, and ids that match nothing are
        /// ignored.
        /// </summary>
        private void DoOnUpdateLabelModule(int iVariable, enumLabelModuleObserverType enObserver, object newValue)
        {
            if (iVariable == this.m_SDKVariableButtonCartesianCoordinatesId)
            {
                this.DisplayManager.SetTooltip(this.chkCartesianCoordinates, newValue.ToString());
            }
            else if (iVariable == this.m_SDKVariableButtonPolarCoordinatesId)
            {
                this.DisplayManager.SetTooltip(this.chkPolarCoordinates, newValue.ToString());
            }
            else if (iVariable == this.m_SDKVariableButtonRotateCoordinateSystemId)
            {
                this.DisplayManager.SetTooltip(this.chkRotateCoordinateSystem, newValue.ToString());
            }
            else if (iVariable == this.m_SDKButtonShowInvalidScanPoints)
            {
                this.DisplayManager.SetTooltip(this.chkShowInvalidScanPoints, newValue.ToString());
            }
            else if (iVariable == this.m_SDKVariableButtonConnectPointsId)
            {
                this.DisplayManager.SetTooltip(this.rdPointsConnect, newValue.ToString());
            }
            else if (iVariable == this.m_SDKVariableButtonConnectPointsSupperessId)
            {
                this.DisplayManager.SetTooltip(this.rdPointsConnectSuppressDistance, newValue.ToString());
            }
            else if (iVariable == this.m_SDKVariableButtonOnlyPointsId)
            {
                this.DisplayManager.SetTooltip(this.rdPointsOnly, newValue.ToString());
            }
            else if (iVariable == this.m_SDKVariableButtonShowReflectorId)
            {
                this.DisplayManager.SetTooltip(this.chkShowReflector, newValue.ToString());
            }
            else if (iVariable == this.m_SDKVariableButtonShowEchoScaleId)
            {
                this.DisplayManager.SetTooltip(this.chkEchoAmplitude, newValue.ToString());
            }
        }

        /// <summary>
        /// Tooltip entry point. Like the value callback, it skips work once disposed and hops to
        /// the UI thread with BeginInvoke when needed.
        /// </summary>
        void IXPLabelModuleObserverCallback.OnUpdate(int iVariable, enumLabelModuleObserverType enObserver, object newValue)
        {
            if (!this.IsDisposed)
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new DoOnUpdateLabelModuleDelegate(this.DoOnUpdateLabelModule), new object[] { iVariable, enObserver, newValue });
                }
                else
                {
                    this.DoOnUpdateLabelModule(iVariable, enObserver, newValue);
                }
            }
        }
        #endregion

        /// <summary>
        /// Pushes the chart's current raster width to the zoom factor variable under this display's
        /// name. That variable is also observed, so SDK values and chart edits meet in the same
        /// chart property.
        /// </summary>
        private void ctrlPolarChart_ZoomChanged(object sender, EventArgs e)
        {
            this.WriteVariable(enumSDKAccessType.SKAT_READ_WRITE, this.DisplayName, VAR.VarZoomFactor.ToString(), this.ctrlPolarChart.RasterWidthMM);
        }

        /// <summary>
        /// Writes the chart's X offset in millimetres back to the observed read/write variable.
        /// </summary>
        private void ctrlPolarChart_CenterOffsetXChanged(object sender, EventArgs e)
        {
            this.WriteVariable(enumSDKAccessType.SKAT_READ_WRITE, this.DisplayName, VAR.VarCenterOffsetX.ToString(), this.ctrlPolarChart.CenterOffsetXMM);
        }

        /// <summary>
        /// Writes the chart's Y offset in millimetres back to the observed read/write variable.
        /// </summary>
        private void ctrlPolarChart_CenterOffsetYChanged(object sender, EventArgs e)
        {
            this.WriteVariable(enumSDKAccessType.SKAT_READ_WRITE, this.DisplayName, VAR.VarCenterOffsetY.ToString(), this.ctrlPolarChart.CenterOffsetYMM);
        }

        /// <summary>
        /// Writes the chart's rotation angle back to the variable that DoOnUpdate reads.
        /// </summary>
        private void ctrlPolarChart_RotationAngleChanged(object sender, EventArgs e)
        {
            this.WriteVariable(enumSDKAccessType.SKAT_READ_WRITE, this.DisplayName, VAR.VarRotationAngle.ToString(), this.ctrlPolarChart.RotationAngle);
        }

        /// <summary>
        /// Space toggles between play and pause while the chart has focus. Other keys pass through
        /// untouched.
        /// </summary>
        private void ctrlPolarChart_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Space:
                    // Both buttons sit in panelTop, so checking one unchecks the other, and the
                    // toggle switches their shared cyclic read variable.
                    if (this.rdPlay.Checked)
                    {
                        this.rdPause.Checked = true;
                    }
                    else
                    {
                        this.rdPlay.Checked = true;
                    }
                    // Marks the key as handled, so later handlers can see that Space has already
                    // been processed.
                    e.Handled = true;
                    break;
            }
        }
    }
}
