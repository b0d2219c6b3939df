using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.PF.VDM2000.General;
using SELBERO.PF.VDM2000.R2000GraphicEditor;
using System.Windows.Forms;
using SELBERO.PF.BaseUi.UI.Display;
using System;
using System.Drawing;

using SELBERO.DTM.General;
using Microsoft.Win32;
using SELBERO;

namespace SELBERO.PF.VDM2000.UI.Display
{
    public partial class ctrlDisplayDetectionFieldOutlineEditor
    {

        #region Designer Made Code

        private SELBERO.BaseUI.GenericControl.BaseLabel lblCSelectField;
        private SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced cmbSelectField;
        private SELBERO.GraphicEditor.GraphicEditor graphicEditor;
        private System.Windows.Forms.Panel panelButtonBar;
        private System.Windows.Forms.Panel panelMainButtons;
        private SELBERO.PF.BaseUi.UI.Controls.PFCheckBox chkShowReflector;
        private SELBERO.PF.BaseUi.UI.Controls.PFCheckBox chkEchoAmplitude;
        private SELBERO.PF.BaseUi.UI.Controls.PFCheckBox chkShowInvalidScanPoints;
        private SELBERO.PF.BaseUi.UI.Controls.PFCheckBox chkRotateCoordinateSystem;
        private SELBERO.PF.BaseUi.UI.Controls.PFCheckBox chkPolarCoordinates;
        private SELBERO.PF.BaseUi.UI.Controls.PFCheckBox chkCartesianCoordinates;
        private SELBERO.PF.BaseUi.UI.Controls.PFRadioButton rdChartAdd;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Panel panelConnectPoints;
        private SELBERO.PF.BaseUi.UI.Controls.PFRadioButton rdPointsOnly;
        private SELBERO.PF.BaseUi.UI.Controls.PFRadioButton rdPointsConnectSuppressDistance;
        private SELBERO.PF.BaseUi.UI.Controls.PFRadioButton rdPointsConnect;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panelBottom;
        private SELBERO.BaseUI.GenericControl.BaseComboBox cmbSnapToGrid;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCSnapToGrid;
        private Panel panelScanData;
        private PFRadioButton rdPause;
        private PFRadioButton rdPlay;
        private BaseButton btRedo;
        private BaseButton btUndo;
        private CWGenericSDKModule.IXPComponentManager m_ComponentManager;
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
        private int m_SDKVariableButtonRayToCursorId;
        private int m_SDKVarDeviceNameId;
        private int m_SDKVarEmitterTypeId;
        private int m_SDKVarMaxZoomLevelId;
        private int m_SDKVarMinZoomLevelId;
        private int m_SDKVarZoomFactorId;
        private int m_SDKVarCenterOffsetXId;
        private int m_SDKVarCenterOffsetYId;
        private int m_SDKVarDefaultZoomLevelId;
        private int m_SDKVarRotationAngleId;
        private int m_SDKVarFieldData1Id;
        private int m_SDKVarFieldData2Id;
        private int m_SDKVarFieldData3Id;
        private int m_SDKVarFieldData4Id;

        private int m_SDKUndoId;
        private int m_SDKRedoId;

        private int m_EmitterType;
        private bool m_ChangeBlocked;
        private string m_DeviceName = "";
        private string m_UndoLable = "";
        private string m_RedoLable = "";
        private string[] m_LayerId = new string[] { "F1", "F2", "F3", "F4" };
        private string[] m_FieldData = new string[] { "", "", "", "" };

        internal event EventHandler<BaseEventArgs<VAR>> SetTabDisplay;

        private R2000ForegroundLayer m_ForegroundLayer;
        private R2000GridLayer m_GridLayer;
        private SELBERO.GraphicEditor.DataModel m_DataModel;
        private PFRadioButton rdChartSelect;
        private PFRadioButton rdChartEdit;
        private BaseButton btDelete;
        private PFCheckBox chkCursorRay;
        private Panel panelLeftBottom;
        private PFRadioButton rdSyncSettings0;
        private PFRadioButton rdSyncSettings1;
        private ChartRadarParameter m_ChartRadarParameter;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlDisplayDetectionFieldOutlineEditor));
            this.lblCSelectField = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.cmbSelectField = new SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced();
            this.panelButtonBar = new System.Windows.Forms.Panel();
            this.btDelete = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btRedo = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btUndo = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.panelScanData = new System.Windows.Forms.Panel();
            this.rdPause = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.rdPlay = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.rdChartAdd = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.panelMainButtons = new System.Windows.Forms.Panel();
            this.cmbSnapToGrid = new SELBERO.BaseUI.GenericControl.BaseComboBox();
            this.lblCSnapToGrid = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.rdChartEdit = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.rdChartSelect = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.chkShowReflector = new SELBERO.PF.BaseUi.UI.Controls.PFCheckBox();
            this.chkEchoAmplitude = new SELBERO.PF.BaseUi.UI.Controls.PFCheckBox();
            this.chkShowInvalidScanPoints = new SELBERO.PF.BaseUi.UI.Controls.PFCheckBox();
            this.chkRotateCoordinateSystem = new SELBERO.PF.BaseUi.UI.Controls.PFCheckBox();
            this.chkPolarCoordinates = new SELBERO.PF.BaseUi.UI.Controls.PFCheckBox();
            this.chkCartesianCoordinates = new SELBERO.PF.BaseUi.UI.Controls.PFCheckBox();
            this.graphicEditor = new SELBERO.GraphicEditor.GraphicEditor();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.chkCursorRay = new SELBERO.PF.BaseUi.UI.Controls.PFCheckBox();
            this.panelConnectPoints = new System.Windows.Forms.Panel();
            this.rdPointsOnly = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.rdPointsConnectSuppressDistance = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.rdPointsConnect = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelLeftBottom = new System.Windows.Forms.Panel();
            this.rdSyncSettings0 = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.rdSyncSettings1 = new SELBERO.PF.BaseUi.UI.Controls.PFRadioButton();
            this.panelButtonBar.SuspendLayout();
            this.panelScanData.SuspendLayout();
            this.panelMainButtons.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.panelConnectPoints.SuspendLayout();
            this.panelLeftBottom.SuspendLayout();
            this.SuspendLayout();

            this.panelTop.Size = new System.Drawing.Size(506, 36);

            this.lblCSelectField.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCSelectField.Location = new System.Drawing.Point(0, 10);
            this.lblCSelectField.Name = "lblCSelectField";
            this.lblCSelectField.Size = new System.Drawing.Size(84, 20);
            this.lblCSelectField.TabIndex = 9;
            this.lblCSelectField.Text = "#DeviceName#";
            this.lblCSelectField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCSelectField.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;

            this.cmbSelectField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSelectField.ItemVariable = "";
            this.cmbSelectField.Location = new System.Drawing.Point(90, 9);
            this.cmbSelectField.Name = "cmbSelectField";
            this.cmbSelectField.ReadOnlyBackColor = System.Drawing.Color.Empty;
            this.cmbSelectField.Scope = "GLOBAL";
            this.cmbSelectField.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ShowValueAndLabel;
            this.cmbSelectField.ShowToBeWrittenState = false;
            this.cmbSelectField.Size = new System.Drawing.Size(121, 21);
            this.cmbSelectField.TabIndex = 10;
            this.cmbSelectField.ValueChanged += new System.EventHandler(this.cmbSelectField_ValueChanged);

            this.panelButtonBar.Controls.Add(this.btDelete);
            this.panelButtonBar.Controls.Add(this.btRedo);
            this.panelButtonBar.Controls.Add(this.btUndo);
            this.panelButtonBar.Controls.Add(this.panelScanData);
            this.panelButtonBar.Controls.Add(this.rdChartAdd);
            this.panelButtonBar.Controls.Add(this.panelMainButtons);
            this.panelButtonBar.Controls.Add(this.rdChartEdit);
            this.panelButtonBar.Controls.Add(this.rdChartSelect);
            this.panelButtonBar.Controls.Add(this.cmbSelectField);
            this.panelButtonBar.Controls.Add(this.lblCSelectField);
            this.panelButtonBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelButtonBar.Location = new System.Drawing.Point(4, 0);
            this.panelButtonBar.Name = "panelButtonBar";
            this.panelButtonBar.Size = new System.Drawing.Size(716, 40);
            this.panelButtonBar.TabIndex = 99;

            this.btDelete.BackColor = System.Drawing.Color.White;
            this.btDelete.Enabled = false;
            this.btDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.btDelete.Image = ((System.Drawing.Image)(resources.GetObject("btDelete.Image")));
            this.btDelete.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.Tooltip;
            this.btDelete.Location = new System.Drawing.Point(321, 4);
            this.btDelete.Name = "btDelete";
            this.btDelete.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btDelete.Size = new System.Drawing.Size(32, 32);
            this.btDelete.TabIndex = 110;
            this.btDelete.UseHandling = false;
            this.btDelete.UseVisualStyleBackColor = false;
            this.btDelete.ValueColor = System.Drawing.Color.Empty;

            this.btRedo.BackColor = System.Drawing.Color.White;
            this.btRedo.Enabled = false;
            this.btRedo.Image = ((System.Drawing.Image)(resources.GetObject("btRedo.Image")));
            this.btRedo.Location = new System.Drawing.Point(401, 4);
            this.btRedo.Name = "btRedo";
            this.btRedo.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btRedo.Size = new System.Drawing.Size(32, 32);
            this.btRedo.TabIndex = 109;
            this.btRedo.UseVisualStyleBackColor = false;
            this.btRedo.ValueColor = System.Drawing.Color.Empty;

            this.btUndo.BackColor = System.Drawing.Color.White;
            this.btUndo.Enabled = false;
            this.btUndo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.btUndo.Image = ((System.Drawing.Image)(resources.GetObject("btUndo.Image")));
            this.btUndo.Location = new System.Drawing.Point(367, 4);
            this.btUndo.Name = "btUndo";
            this.btUndo.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btUndo.Size = new System.Drawing.Size(32, 32);
            this.btUndo.TabIndex = 108;
            this.btUndo.UseVisualStyleBackColor = false;
            this.btUndo.ValueColor = System.Drawing.Color.Empty;

            this.panelScanData.Controls.Add(this.rdPause);
            this.panelScanData.Controls.Add(this.rdPlay);
            this.panelScanData.Location = new System.Drawing.Point(447, 0);
            this.panelScanData.Name = "panelScanData";
            this.panelScanData.Size = new System.Drawing.Size(68, 40);
            this.panelScanData.TabIndex = 107;

            this.rdPause.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdPause.BackColor = System.Drawing.Color.White;
            this.rdPause.Image = ((System.Drawing.Image)(resources.GetObject("rdPause.Image")));
            this.rdPause.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.rdPause.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.EnumValue;
            this.rdPause.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.Tooltip;
            this.rdPause.Location = new System.Drawing.Point(34, 4);
            this.rdPause.Name = "rdPause";
            this.rdPause.PressedBackColor = System.Drawing.Color.Empty;
            this.rdPause.Size = new System.Drawing.Size(32, 32);
            this.rdPause.TabIndex = 103;
            this.rdPause.UseVisualStyleBackColor = false;

            this.rdPlay.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdPlay.BackColor = System.Drawing.Color.White;
            this.rdPlay.CheckValue = 1;
            this.rdPlay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.rdPlay.Image = ((System.Drawing.Image)(resources.GetObject("rdPlay.Image")));
            this.rdPlay.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.rdPlay.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.EnumValue;
            this.rdPlay.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.Tooltip;
            this.rdPlay.Location = new System.Drawing.Point(0, 4);
            this.rdPlay.Name = "rdPlay";
            this.rdPlay.PressedBackColor = System.Drawing.Color.Empty;
            this.rdPlay.Size = new System.Drawing.Size(32, 32);
            this.rdPlay.TabIndex = 102;
            this.rdPlay.UseVisualStyleBackColor = false;

            this.rdChartAdd.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdChartAdd.BackColor = System.Drawing.Color.White;
            this.rdChartAdd.Image = ((System.Drawing.Image)(resources.GetObject("rdChartAdd.Image")));
            this.rdChartAdd.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.Tooltip;
            this.rdChartAdd.Location = new System.Drawing.Point(253, 4);
            this.rdChartAdd.Name = "rdChartAdd";
            this.rdChartAdd.PressedBackColor = System.Drawing.Color.Empty;
            this.rdChartAdd.Size = new System.Drawing.Size(32, 32);
            this.rdChartAdd.TabIndex = 106;
            this.rdChartAdd.UseVisualStyleBackColor = false;
            this.rdChartAdd.CheckedChanged += new System.EventHandler(this.rdChart_CheckedChanged);

            this.panelMainButtons.Controls.Add(this.cmbSnapToGrid);
            this.panelMainButtons.Controls.Add(this.lblCSnapToGrid);
            this.panelMainButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelMainButtons.Location = new System.Drawing.Point(523, 0);
            this.panelMainButtons.Name = "panelMainButtons";
            this.panelMainButtons.Size = new System.Drawing.Size(193, 40);
            this.panelMainButtons.TabIndex = 99;

            this.cmbSnapToGrid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSnapToGrid.Location = new System.Drawing.Point(107, 10);
            this.cmbSnapToGrid.Name = "cmbSnapToGrid";
            this.cmbSnapToGrid.ReadOnlyBackColor = System.Drawing.Color.Empty;
            this.cmbSnapToGrid.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ShowLabel;
            this.cmbSnapToGrid.Size = new System.Drawing.Size(86, 21);
            this.cmbSnapToGrid.TabIndex = 100;
            this.cmbSnapToGrid.ValueChanged += new System.EventHandler(this.cmbSnapToGrid_ValueChanged);

            this.lblCSnapToGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCSnapToGrid.Location = new System.Drawing.Point(3, 10);
            this.lblCSnapToGrid.Name = "lblCSnapToGrid";
            this.lblCSnapToGrid.Size = new System.Drawing.Size(95, 20);
            this.lblCSnapToGrid.TabIndex = 99;
            this.lblCSnapToGrid.Text = "#Snap to grid#";
            this.lblCSnapToGrid.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCSnapToGrid.UseValidity = false;
            this.lblCSnapToGrid.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;

            this.rdChartEdit.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdChartEdit.BackColor = System.Drawing.Color.White;
            this.rdChartEdit.CheckValue = 2;
            this.rdChartEdit.Image = ((System.Drawing.Image)(resources.GetObject("rdChartEdit.Image")));
            this.rdChartEdit.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.Tooltip;
            this.rdChartEdit.Location = new System.Drawing.Point(287, 4);
            this.rdChartEdit.Name = "rdChartEdit";
            this.rdChartEdit.PressedBackColor = System.Drawing.Color.Empty;
            this.rdChartEdit.ShowToBeWrittenState = false;
            this.rdChartEdit.Size = new System.Drawing.Size(32, 32);
            this.rdChartEdit.TabIndex = 104;
            this.rdChartEdit.UseVisualStyleBackColor = false;
            this.rdChartEdit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            this.rdChartEdit.CheckedChanged += new System.EventHandler(this.rdChart_CheckedChanged);

            this.rdChartSelect.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdChartSelect.BackColor = System.Drawing.Color.White;
            this.rdChartSelect.Checked = true;
            this.rdChartSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.rdChartSelect.Image = ((System.Drawing.Image)(resources.GetObject("rdChartSelect.Image")));
            this.rdChartSelect.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.Tooltip;
            this.rdChartSelect.Location = new System.Drawing.Point(219, 4);
            this.rdChartSelect.Name = "rdChartSelect";
            this.rdChartSelect.PressedBackColor = System.Drawing.Color.Empty;
            this.rdChartSelect.ShowToBeWrittenState = false;
            this.rdChartSelect.Size = new System.Drawing.Size(32, 32);
            this.rdChartSelect.TabIndex = 105;
            this.rdChartSelect.TabStop = true;
            this.rdChartSelect.UseVisualStyleBackColor = false;
            this.rdChartSelect.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            this.rdChartSelect.CheckedChanged += new System.EventHandler(this.rdChart_CheckedChanged);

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
            this.chkShowReflector.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            this.chkShowReflector.CheckedChanged += new System.EventHandler(this.chkShowReflector_CheckedChanged);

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
            this.chkEchoAmplitude.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            this.chkEchoAmplitude.CheckedChanged += new System.EventHandler(this.chkEchoAmplitude_CheckedChanged);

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
            this.chkShowInvalidScanPoints.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            this.chkShowInvalidScanPoints.CheckedChanged += new System.EventHandler(this.chkShowInvalidScanPoints_CheckedChanged);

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
            this.chkRotateCoordinateSystem.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            this.chkRotateCoordinateSystem.CheckedChanged += new System.EventHandler(this.chkRotateCoordinateSystem_CheckedChanged);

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
            this.chkPolarCoordinates.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            this.chkPolarCoordinates.CheckedChanged += new System.EventHandler(this.chkPolarCoordinates_CheckedChanged);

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
            this.chkCartesianCoordinates.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            this.chkCartesianCoordinates.CheckedChanged += new System.EventHandler(this.chkCartesianCoordinates_CheckedChanged);

            this.graphicEditor.AllowCopyDrawObject = false;
            this.graphicEditor.BackColor = System.Drawing.SystemColors.Control;
            this.graphicEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.graphicEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphicEditor.HighlightedColor = System.Drawing.Color.Magenta;
            this.graphicEditor.HighlightedNodeColor = System.Drawing.Color.Orange;
            this.graphicEditor.Location = new System.Drawing.Point(4, 40);
            this.graphicEditor.Name = "graphicEditor";
            this.graphicEditor.NewNodeColor = System.Drawing.Color.FromArgb(255, 165, 0);
            this.graphicEditor.NodeColor = System.Drawing.Color.Green;
            this.graphicEditor.RayToCursor = false;
            this.graphicEditor.RunningSnaps = null;
            this.graphicEditor.RunningSnapsEnabled = true;
            this.graphicEditor.SelectedColor = System.Drawing.Color.Magenta;
            this.graphicEditor.Size = new System.Drawing.Size(716, 461);
            this.graphicEditor.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            this.graphicEditor.TabIndex = 92;

            this.panelLeft.Controls.Add(this.panelLeftBottom);
            this.panelLeft.Controls.Add(this.chkCursorRay);
            this.panelLeft.Controls.Add(this.panelConnectPoints);
            this.panelLeft.Controls.Add(this.chkShowReflector);
            this.panelLeft.Controls.Add(this.chkCartesianCoordinates);
            this.panelLeft.Controls.Add(this.chkEchoAmplitude);
            this.panelLeft.Controls.Add(this.chkPolarCoordinates);
            this.panelLeft.Controls.Add(this.chkShowInvalidScanPoints);
            this.panelLeft.Controls.Add(this.chkRotateCoordinateSystem);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelLeft.Location = new System.Drawing.Point(720, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(42, 504);
            this.panelLeft.TabIndex = 100;

            this.chkCursorRay.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkCursorRay.BackColor = System.Drawing.Color.White;
            this.chkCursorRay.Image = ((System.Drawing.Image)(resources.GetObject("chkCursorRay.Image")));
            this.chkCursorRay.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.chkCursorRay.Location = new System.Drawing.Point(5, 390);
            this.chkCursorRay.Name = "chkCursorRay";
            this.chkCursorRay.ShowToBeWrittenState = false;
            this.chkCursorRay.Size = new System.Drawing.Size(32, 32);
            this.chkCursorRay.TabIndex = 112;
            this.chkCursorRay.TabStop = false;
            this.chkCursorRay.UseVisualStyleBackColor = false;
            this.chkCursorRay.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            this.chkCursorRay.CheckedChanged += new System.EventHandler(this.chkCursorRay_CheckedChanged);

            this.panelConnectPoints.Controls.Add(this.rdPointsOnly);
            this.panelConnectPoints.Controls.Add(this.rdPointsConnectSuppressDistance);
            this.panelConnectPoints.Controls.Add(this.rdPointsConnect);
            this.panelConnectPoints.Location = new System.Drawing.Point(5, 158);
            this.panelConnectPoints.Name = "panelConnectPoints";
            this.panelConnectPoints.Size = new System.Drawing.Size(32, 104);
            this.panelConnectPoints.TabIndex = 105;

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
            this.rdPointsOnly.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            this.rdPointsOnly.CheckedChanged += new System.EventHandler(this.rdPoints_CheckedChanged);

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
            this.rdPointsConnectSuppressDistance.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            this.rdPointsConnectSuppressDistance.CheckedChanged += new System.EventHandler(this.rdPoints_CheckedChanged);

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
            this.rdPointsConnect.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            this.rdPointsConnect.CheckedChanged += new System.EventHandler(this.rdPoints_CheckedChanged);

            this.panelRight.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelRight.Location = new System.Drawing.Point(0, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(4, 504);
            this.panelRight.TabIndex = 101;

            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(4, 501);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(716, 3);
            this.panelBottom.TabIndex = 102;

            this.panelLeftBottom.Controls.Add(this.rdSyncSettings0);
            this.panelLeftBottom.Controls.Add(this.rdSyncSettings1);
            this.panelLeftBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelLeftBottom.Location = new System.Drawing.Point(0, 426);
            this.panelLeftBottom.Name = "panelLeftBottom";
            this.panelLeftBottom.Size = new System.Drawing.Size(42, 78);
            this.panelLeftBottom.TabIndex = 113;

            this.rdSyncSettings0.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdSyncSettings0.BackColor = System.Drawing.Color.White;
            this.rdSyncSettings0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.rdSyncSettings0.Image = ((System.Drawing.Image)(resources.GetObject("rdSyncSettings0.Image")));
            this.rdSyncSettings0.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.EnumValue;
            this.rdSyncSettings0.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.Tooltip;
            this.rdSyncSettings0.Location = new System.Drawing.Point(5, 5);
            this.rdSyncSettings0.Name = "rdSyncSettings0";
            this.rdSyncSettings0.PressedBackColor = System.Drawing.Color.Empty;
            this.rdSyncSettings0.ShowToBeWrittenState = false;
            this.rdSyncSettings0.Size = new System.Drawing.Size(32, 32);
            this.rdSyncSettings0.TabIndex = 105;
            this.rdSyncSettings0.UseVisualStyleBackColor = false;
            this.rdSyncSettings0.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;

            this.rdSyncSettings1.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdSyncSettings1.BackColor = System.Drawing.Color.White;
            this.rdSyncSettings1.CheckValue = 1;
            this.rdSyncSettings1.Image = ((System.Drawing.Image)(resources.GetObject("rdSyncSettings1.Image")));
            this.rdSyncSettings1.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.EnumValue;
            this.rdSyncSettings1.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.Tooltip;
            this.rdSyncSettings1.Location = new System.Drawing.Point(5, 41);
            this.rdSyncSettings1.Name = "rdSyncSettings1";
            this.rdSyncSettings1.PressedBackColor = System.Drawing.Color.Empty;
            this.rdSyncSettings1.ShowToBeWrittenState = false;
            this.rdSyncSettings1.Size = new System.Drawing.Size(32, 32);
            this.rdSyncSettings1.TabIndex = 104;
            this.rdSyncSettings1.UseVisualStyleBackColor = false;
            this.rdSyncSettings1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;

            this.Controls.Add(this.graphicEditor);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelButtonBar);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelRight);
            this.Name = "ctrlDisplayDetectionFieldOutlineEditor";
            this.ShowBorder = false;
            this.ShowHeadline = false;
            this.ShowLogo = false;
            this.Size = new System.Drawing.Size(762, 504);
            this.Controls.SetChildIndex(this.panelRight, 0);
            this.Controls.SetChildIndex(this.panelLeft, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.panelButtonBar, 0);
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.graphicEditor, 0);
            this.panelButtonBar.ResumeLayout(false);
            this.panelScanData.ResumeLayout(false);
            this.panelMainButtons.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.panelConnectPoints.ResumeLayout(false);
            this.panelLeftBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion


        private void UpdateEmitterType()
        {
            switch (m_EmitterType)
            {
                case 1:
                    m_ChartRadarParameter.IRMode = false;
                    break;
                case 2:
                    m_ChartRadarParameter.IRMode = true;
                    break;
                default:
                    m_ChartRadarParameter.IRMode = m_DeviceName.Contains("-1L");
                    break;
            }
        }

        private void UpdateUndoLabel()
        {
            string text = m_UndoLable;

            if (m_DataModel != null && m_DataModel.UndoBufferCount > 0)
            {
                text += " (" + m_DataModel.UndoBufferCount.ToString() + ")";
            }

            this.DisplayManager.SetTooltip(btUndo, text);
        }

        private void UpdateRedoLabel()
        {
            string text = m_RedoLable;

            if (m_DataModel != null && m_DataModel.RedoBufferCount > 0)
            {
                text += " (" + m_DataModel.RedoBufferCount.ToString() + ")";
            }

            this.DisplayManager.SetTooltip(btRedo, text);
        }


        private void UpdateButtons()
        {
            if (m_DataModel.ActiveLayer.Count == 0)
            {
                btDelete.Enabled = false;
                rdChartEdit.Enabled = false;

                if (rdChartEdit.Checked)
                {
                    rdChartSelect.Checked = true;
                }

                rdChartAdd.Enabled = true;
            }
            else
            {
                btDelete.Enabled = !m_DataModel.ActiveLayer.Objects[0].IsDeleted();
                rdChartAdd.Enabled = m_DataModel.ActiveLayer.Objects[0].IsEnhanceable;

                if (rdChartAdd.Checked && !rdChartAdd.Enabled)
                {
                    rdChartEdit.Checked = true;
                }

                rdChartEdit.Enabled = !m_DataModel.ActiveLayer.Objects[0].IsDeleted();

                if (rdChartEdit.Checked && !rdChartEdit.Enabled)
                {
                    rdChartSelect.Checked = true;
                }
            }

        }

        private void UpdateEditMode()
        {
            UpdateButtons();
            if (rdChartEdit.Checked)
            {
                this.graphicEditor.CommandEditSingleLayerObject("polygon");
            }
            else if (rdChartAdd.Checked)
            {
                this.graphicEditor.CommandAddSingleLayerObject("polygon");
            }
            else if (rdChartSelect.Checked)
            {
                this.graphicEditor.CommandViewMode();
            }
        }

        private void SetLayerObject(int layerindex, string data)
        {
            if (m_FieldData[layerindex] != data)
            {
                var layer = m_DataModel.GetLayer(m_LayerId[layerindex]);
                if (layer != null)
                {
                    m_FieldData[layerindex] = data;
                    m_DataModel.LoadObject(layer, data);
                    if (layer == m_DataModel.ActiveLayer)
                    {
                        UpdateEditMode();
                    }
                }
            }
        }


        public void LoadDefaultValues(SELBERO.DTM.General.IniFile ini)
        {
            string value = "";
            int rasterWidth = 0;

            m_ChartRadarParameter.InitializeDefaultValues(ini);




            this.chkShowReflector.Handling = m_ChartRadarParameter.EchoReflectorAmplitudeRaw > 0 ? enumHandling.Enabled : enumHandling.Disabled;


            value = ini.IniReadValue("ScanDataView", "RasterWidth", "");
            if (value != "")
            {
                rasterWidth = ToolFunctions.ToInt(value);
                if (rasterWidth < 0)
                    rasterWidth = 0;
            }
            else
                rasterWidth = 0;

            if (rasterWidth > 0)
                this.m_DataModel.RasterWidth = rasterWidth;

            try
            {
                this.m_DataModel.InitialRotationAngle = ToolFunctions.ToInt(ini.IniReadValue("ScanDataView", "DefaultRotationAngle", "90"));
            }
            catch { }
        }

        private void DataModel_UndoBufferChanged(object sender, EventArgs e)
        {
            if (m_DataModel.UndoBufferCount > 0)
                Layer_DataChanged(null, null); //Force layer data to After-State

            btUndo.Enabled = m_DataModel.UndoBufferCount > 0;
            btRedo.Enabled = m_DataModel.RedoBufferCount > 0;

            UpdateRedoLabel();
            UpdateUndoLabel();

            UpdateButtons();
        }

        private void DataModel_ActiveLayerChanged(object sender, EventArgs e)
        {
            int idx = 0;
            object fieldSelect = 0L;
            
            cmbSelectField.GetValue(ref fieldSelect);
            switch (m_DataModel.ActiveLayer.Id)
            {
                case "F1":
                    idx = 0;
                    break;
                case "F2":
                    idx = 1;
                    break;
                case "F3":
                    idx = 2;
                    break;
                case "F4":
                    idx = 3;
                    break;
            }
            if (idx != Convert.ToInt32(fieldSelect))
            {
                cmbSelectField.SetValue(idx);
            }
            UpdateEditMode();
        }

        private void DataModel_MousePositionChanged(object sender, EventArgs e)
        {
            if (this.m_ForegroundLayer != null)
                this.m_ForegroundLayer.SetMousePosition(this.m_DataModel.MousePositionMM, this.m_DataModel.MousePositionPolar);
        }

        private void DataModel_ZoomChanged(object sender, EventArgs e)
        {
            m_ChartRadarParameter.UpdateZoomValues(this.m_DataModel.RasterWidthMM, m_DataModel.Zoom);
            if (!m_ChangeBlocked)
            {
                this.WriteVariable(SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess, this.DisplayName, VAR.VarEditorZoomFactor.ToString(), this.m_DataModel.RasterWidthMM);
            }
        }

        private void DataModel_CenterOffsetXMMChanged(object sender, EventArgs e)
        {
            if (!m_ChangeBlocked)
            {
                this.WriteVariable(SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess, this.DisplayName, VAR.VarEditorCenterOffsetX.ToString(), this.m_DataModel.CenterOffsetXMM);
            }
        }

        private void DataModel_CenterOffsetYMMChanged(object sender, EventArgs e)
        {
            if (!m_ChangeBlocked)
            {
                this.WriteVariable(SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess, this.DisplayName, VAR.VarEditorCenterOffsetY.ToString(), this.m_DataModel.CenterOffsetYMM);
            }
        }

        private void DataModel_RotationAngleChanged(object sender, EventArgs e)
        {
            if (!m_ChangeBlocked)
            {
                this.WriteVariable(SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess, this.DisplayName, VAR.VarEditorRotationAngle.ToString(), this.m_DataModel.RotationAngle);
            }
        }

        private void Layer_DataChanged(object sender, EventArgs e)
        {
            if (m_DataModel != null && !m_ChangeBlocked)
            {
                var varName = "";
                var index = 0;
                switch (m_DataModel.ActiveLayer.Id)
                {
                    case "F1":
                        varName = VAR.VarFieldData1.ToString();
                        index = 0;
                        break;
                    case "F2":
                        varName = VAR.VarFieldData2.ToString();
                        index = 1;
                        break;
                    case "F3":
                        varName = VAR.VarFieldData3.ToString();
                        index = 2;
                        break;
                    case "F4":
                        varName = VAR.VarFieldData4.ToString();
                        index = 3;
                        break;
                }
                if (varName != "")
                {
                    var data = "";
                    if (m_DataModel.ActiveLayer.Count > 0 && !m_DataModel.ActiveLayer.Objects[0].IsDeleted())
                        data = m_DataModel.ActiveLayer.Objects[0].GetPersistentData();


                    if (data != m_FieldData[index])
                    {
                        m_FieldData[index] = data;
                        WriteVariable(SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess, DisplayName, varName, data);
                    }
                    UpdateButtons();
                }
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            bool retval = base.IsInputKey(keyData);
            if (!retval)
            {
                m_ForegroundLayer.IsInputKey(keyData);
            }
            return retval;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool retValue = false;

            switch (keyData)
            {
                case Keys.Control | Keys.NumPad1:
                case Keys.Control | Keys.Space | Keys.LButton | Keys.ShiftKey:
                    cmbSelectField.SetValue("0");
                    retValue = true;
                    break;
                case Keys.Control | Keys.NumPad2:
                case Keys.Control | Keys.Space | Keys.RButton | Keys.ShiftKey:
                    cmbSelectField.SetValue("1");
                    retValue = true;
                    break;
                case Keys.Control | Keys.NumPad3:
                case Keys.Control | Keys.Space | Keys.LButton | Keys.RButton | Keys.ShiftKey:
                    cmbSelectField.SetValue("2");
                    retValue = true;
                    break;
                case Keys.Control | Keys.NumPad4:
                case Keys.Control | Keys.Space | Keys.MButton | Keys.ShiftKey:
                    cmbSelectField.SetValue("3");
                    retValue = true;
                    break;
                default:
                    retValue = base.ProcessCmdKey(ref msg, keyData);
                    break;
            }
            return retValue;
        }

        private void graphicEditor_KeyUp(object sender, KeyEventArgs e)
        {
            if (!e.Handled)
            {
                m_ForegroundLayer.OnKeyUp(e);
            }
        }

        private void graphicEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled)
            {
                switch (e.KeyCode)
                {
                    case Keys.Space:
                        if (rdPlay.Checked)
                        {
                            rdPause.Checked = true;
                        }
                        else
                        {
                            rdPlay.Checked = true;
                        }
                        e.Handled = true;
                        break;
                    case Keys.Z:
                        if (Control.ModifierKeys == Keys.Control && btUndo.Enabled)
                        {
                            e.Handled = true;
                            btUndo_Click(null, null);
                            
                        }
                        break;
                    case Keys.Y:
                        if (Control.ModifierKeys == Keys.Control && btRedo.Enabled)
                        {
                            e.Handled = true;
                            btRedo_Click(null, null);
                           
                        }
                        break;
                    case Keys.Escape:
                    case Keys.Q:
                        if (rdChartSelect.Enabled)
                        {
                            e.Handled = true;
                            rdChartSelect.Checked = true;
                        }
                        break;
                    case Keys.W:
                        if (rdChartAdd.Enabled)
                        {
                            e.Handled = true;
                            rdChartAdd.Checked = true;
                        }
                        break;
                    case Keys.E:
                        if (rdChartEdit.Enabled)
                        {
                            e.Handled = true;
                            rdChartEdit.Checked = true;
                        }
                        break;
                    default:
                        m_ForegroundLayer.OnKeyDown(e);
                        break;
                }
            }
        }

        private void graphicEditor_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_ForegroundLayer.OnMouseUp(e))
            {
                this.graphicEditor.Invalidate();
            }
        }

        private void graphicEditor_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_ForegroundLayer.OnMouseDown(e))
            {
                this.graphicEditor.Invalidate();
            }
        }


        #region Button Event Handler

        private void btUp_Click(object source, ChartButtonEventArgs e)
        {
            if (m_DataModel != null)
            {
                m_DataModel.IncrementCenterOffsetY(e.LongClickEvent ? -2 : -1);
            }
        }

        private void btDown_Click(object source, ChartButtonEventArgs e)
        {
            if (m_DataModel != null)
            {
                m_DataModel.IncrementCenterOffsetY(e.LongClickEvent ? 2 : 1);
            }
        }

        private void btRight_Click(object source, ChartButtonEventArgs e)
        {
            if (m_DataModel != null)
            {
                m_DataModel.IncrementCenterOffsetX(e.LongClickEvent ? 2 : 1);
            }
        }

        private void btLeft_Click(object source, ChartButtonEventArgs e)
        {
            if (m_DataModel != null)
            {
                m_DataModel.IncrementCenterOffsetX(e.LongClickEvent ? -2 : -1);
            }
        }

        private void btCenter_Click(object source, ChartButtonEventArgs e)
        {
            if (m_DataModel != null)
            {
                m_DataModel.SetDefaultPosition();
            }
        }

        private void btZoomUp_Click(object source, ChartButtonEventArgs e)
        {
            if (m_DataModel != null)
            {
                m_DataModel.ToggleZoomFactor(-1);
            }
        }

        private void btZoomDown_Click(object source, ChartButtonEventArgs e)
        {
            if (m_DataModel != null)
            {
                m_DataModel.ToggleZoomFactor(1);
            }
        }

        private void btRotateLeft_Click(object source, ChartButtonEventArgs e)
        {
            if (m_DataModel != null)
            {
                m_DataModel.RotationAngle = (m_DataModel.RotationAngle - 15) / 15 * 15;
            }
        }

        private void btRotateRight_Click(object source, ChartButtonEventArgs e)
        {
            if (m_DataModel != null)
            {
                m_DataModel.RotationAngle = ((m_DataModel.RotationAngle + 15) / 15 * 15);
            }
        }

        #endregion


        #region IXPComponent-Events

        protected override void OnInitialised()
        {
            m_ComponentManager = this.ComponentManager;

            this.m_SDKVarDeviceNameId = SDKComponentObserverDesc.GetNextId();
            // Device:ProductName
            this.ComponentManager.AddComponent(this.m_SDKVarDeviceNameId.ToString(), new CWGenericSDKModule.CWSingleObserver
                 (
                     SDKTYPELIBLib.enumSDKAccessType.enSDKSystemValueAccess,
                     VAR.VarDeviceProductName.ToString(),
                     this, this.m_SDKVarDeviceNameId,
                     SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue));

            this.m_SDKVarEmitterTypeId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVarEmitterTypeId.ToString(), new CWGenericSDKModule.CWSingleObserver
            (
                SDKTYPELIBLib.enumSDKAccessType.enSDKSystemValueAccess,
                VAR.VarEmitterType.ToString(),
                this, this.m_SDKVarEmitterTypeId,
                SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue));

            this.m_SDKVarMaxZoomLevelId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVarMaxZoomLevelId.ToString(), new CWGenericSDKModule.CWSingleObserver
                (
                    SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                    VAR.VarMaxZoomLevel.ToString(),
                    this, this.m_SDKVarMaxZoomLevelId,
                    SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue));

            this.m_SDKVarMinZoomLevelId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVarMinZoomLevelId.ToString(), new CWGenericSDKModule.CWSingleObserver
                (
                    SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                    VAR.VarMinZoomLevel.ToString(),
                    this, this.m_SDKVarMinZoomLevelId,
                    SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue));

            this.m_SDKVarDefaultZoomLevelId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVarDefaultZoomLevelId.ToString(), new CWGenericSDKModule.CWSingleObserver
                (
                    SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                    VAR.VarDefaultZoomLevel.ToString(),
                    this, this.m_SDKVarDefaultZoomLevelId,
                    SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue));


            this.m_SDKVariableId = SDKComponentObserverDesc.GetNextId();

            this.ComponentManager.AddComponent(this.m_SDKVariableId.ToString(), new CWGenericSDKModule.CWSingleObserver
                (
                    SDKTYPELIBLib.enumSDKAccessType.enSDKSystemValueAccess,
                    VAR.VarRawScanData.ToString(),
                    this,
                    this.m_SDKVariableId,
                    SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue)
                );

            this.m_SDKVarZoomFactorId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVarZoomFactorId.ToString(), new CWGenericSDKModule.CWSingleObserver
                (
                    SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                    VAR.VarEditorZoomFactor.ToString(),
                    this,
                    this.m_SDKVarZoomFactorId,
                    SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue)
                );

            this.m_SDKVarCenterOffsetXId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVarCenterOffsetXId.ToString(), new CWGenericSDKModule.CWSingleObserver
                (
                    SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                    VAR.VarEditorCenterOffsetX.ToString(),
                    this,
                    this.m_SDKVarCenterOffsetXId,
                    SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue)
                );

            this.m_SDKVarCenterOffsetYId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVarCenterOffsetYId.ToString(), new CWGenericSDKModule.CWSingleObserver
                (
                    SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                    VAR.VarEditorCenterOffsetY.ToString(),
                    this,
                    this.m_SDKVarCenterOffsetYId,
                    SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue)
                );

            this.m_SDKVarRotationAngleId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVarRotationAngleId.ToString(), new CWGenericSDKModule.CWSingleObserver
                (
                    SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                    VAR.VarEditorRotationAngle.ToString(),
                    this,
                    this.m_SDKVarRotationAngleId,
                    SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue)
                );

            this.m_SDKVariableButtonPolarCoordinatesId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVariableButtonPolarCoordinatesId.ToString(), new CWGenericSDKModule.CWLabelModuleObserver(
                SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                "GLOBAL",
                VAR.TooltipPolarCoordinates.ToString(),
                this,
                this.m_SDKVariableButtonPolarCoordinatesId,
                CWGenericSDKModule.enumLabelModuleObserverType.enSDKLabelModuleObserverTypeValue
                ));

            this.m_SDKVariableButtonRotateCoordinateSystemId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVariableButtonRotateCoordinateSystemId.ToString(), new CWGenericSDKModule.CWLabelModuleObserver(
                SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                "GLOBAL",
                VAR.TooltipRotateCoordinateSystem.ToString(),
                this,
                this.m_SDKVariableButtonRotateCoordinateSystemId,
                CWGenericSDKModule.enumLabelModuleObserverType.enSDKLabelModuleObserverTypeValue
                ));

            this.m_SDKVariableButtonCartesianCoordinatesId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVariableButtonCartesianCoordinatesId.ToString(), new CWGenericSDKModule.CWLabelModuleObserver(
                SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                "GLOBAL",
                VAR.TooltipCartesianCoordinates.ToString(),
                this,
                this.m_SDKVariableButtonCartesianCoordinatesId,
                CWGenericSDKModule.enumLabelModuleObserverType.enSDKLabelModuleObserverTypeValue
                ));

            this.m_SDKVariableButtonOnlyPointsId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVariableButtonOnlyPointsId.ToString(), new CWGenericSDKModule.CWLabelModuleObserver(
                SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                "GLOBAL",
                VAR.TooltipOnlyPoints.ToString(),
                this,
                this.m_SDKVariableButtonOnlyPointsId,
                CWGenericSDKModule.enumLabelModuleObserverType.enSDKLabelModuleObserverTypeValue
                ));

            this.m_SDKVariableButtonConnectPointsId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVariableButtonConnectPointsId.ToString(), new CWGenericSDKModule.CWLabelModuleObserver(
                SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                "GLOBAL",
                VAR.TooltipConnectPoints.ToString(),
                this,
                this.m_SDKVariableButtonConnectPointsId,
                CWGenericSDKModule.enumLabelModuleObserverType.enSDKLabelModuleObserverTypeValue
                ));

            this.m_SDKUndoId = SDKComponentObserverDesc.GetNextId();
            this.m_ComponentManager.AddComponent(m_SDKUndoId.ToString(), new CWGenericSDKModule.CWLabelModuleObserver(
                SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess, "GLOBAL", VAR.TooltipUndo.ToString(), this, this.m_SDKUndoId, CWGenericSDKModule.enumLabelModuleObserverType.enSDKLabelModuleObserverTypeValue));

            this.m_SDKRedoId = SDKComponentObserverDesc.GetNextId();
            this.m_ComponentManager.AddComponent(m_SDKRedoId.ToString(), new CWGenericSDKModule.CWLabelModuleObserver(
                SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess, "GLOBAL", VAR.TooltipRedo.ToString(), this, this.m_SDKRedoId, CWGenericSDKModule.enumLabelModuleObserverType.enSDKLabelModuleObserverTypeValue));

            this.m_SDKVariableButtonRayToCursorId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVariableButtonRayToCursorId.ToString(), new CWGenericSDKModule.CWLabelModuleObserver(
                SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                "GLOBAL",
                VAR.TooltipRayToCursor.ToString(),
                this,
                this.m_SDKVariableButtonRayToCursorId,
                CWGenericSDKModule.enumLabelModuleObserverType.enSDKLabelModuleObserverTypeValue
                ));

            this.m_SDKVariableButtonShowEchoScaleId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVariableButtonShowEchoScaleId.ToString(), new CWGenericSDKModule.CWLabelModuleObserver(
                SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                "GLOBAL",
                VAR.TooltipShowEchoScale.ToString(),
                this,
                this.m_SDKVariableButtonShowEchoScaleId,
                CWGenericSDKModule.enumLabelModuleObserverType.enSDKLabelModuleObserverTypeValue
                ));

            this.m_SDKVariableButtonShowReflectorId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVariableButtonShowReflectorId.ToString(), new CWGenericSDKModule.CWLabelModuleObserver(
                SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                "GLOBAL",
                VAR.TooltipShowEchoReflector.ToString(),
                this,
                this.m_SDKVariableButtonShowReflectorId,
                CWGenericSDKModule.enumLabelModuleObserverType.enSDKLabelModuleObserverTypeValue
                ));


            this.m_SDKVariableButtonConnectPointsSupperessId = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVariableButtonConnectPointsSupperessId.ToString(), new CWGenericSDKModule.CWLabelModuleObserver(
                SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                "GLOBAL",
                VAR.TooltipConnectPointsSuppressLongDistanceChanges.ToString(),
                this,
                this.m_SDKVariableButtonConnectPointsSupperessId,
                CWGenericSDKModule.enumLabelModuleObserverType.enSDKLabelModuleObserverTypeValue
                ));

            this.m_SDKButtonShowInvalidScanPoints = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKButtonShowInvalidScanPoints.ToString(), new CWGenericSDKModule.CWLabelModuleObserver(
                SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                "GLOBAL",
                VAR.TooltipShowInvalidScanPoints.ToString(),
                this,
                this.m_SDKButtonShowInvalidScanPoints,
                CWGenericSDKModule.enumLabelModuleObserverType.enSDKLabelModuleObserverTypeValue
                ));

            this.m_SDKVarFieldData1Id = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVarFieldData1Id.ToString(), new CWGenericSDKModule.CWSingleObserver
                (
                    SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                    VAR.VarFieldData1.ToString(),
                    this,
                    this.m_SDKVarFieldData1Id,
                    SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue)
                );

            this.m_SDKVarFieldData2Id = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVarFieldData2Id.ToString(), new CWGenericSDKModule.CWSingleObserver
                (
                    SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                    VAR.VarFieldData2.ToString(),
                    this,
                    this.m_SDKVarFieldData2Id,
                    SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue)
                );

            this.m_SDKVarFieldData3Id = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVarFieldData3Id.ToString(), new CWGenericSDKModule.CWSingleObserver
                (
                    SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                    VAR.VarFieldData3.ToString(),
                    this,
                    this.m_SDKVarFieldData3Id,
                    SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue)
                );

            this.m_SDKVarFieldData4Id = SDKComponentObserverDesc.GetNextId();
            this.ComponentManager.AddComponent(this.m_SDKVarFieldData4Id.ToString(), new CWGenericSDKModule.CWSingleObserver
                (
                    SDKTYPELIBLib.enumSDKAccessType.enSDKValueAccess,
                    VAR.VarFieldData4.ToString(),
                    this,
                    this.m_SDKVarFieldData4Id,
                    SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue)
                );

            base.OnInitialised();
        }

        private delegate void DoOnUpdateDelegate(int iVariable,
            SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver,
            object newValue);

        private void DoOnUpdate(int iVariable,
            SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver,
            object newValue)
        {
            switch (enObserver)
            {
                case SDKTYPELIBLib.enumSDKStdAttributeObserver.enSDKStdAttrObserverValue:
                    if (m_DataModel != null)
                    {
                        if (iVariable == this.m_SDKVarDeviceNameId)
                        {
                            this.m_DeviceName = newValue.ToString();
                            UpdateEmitterType();
                        }
                        else if (iVariable == this.m_SDKVarEmitterTypeId)
                        {
                            this.m_EmitterType = ToolFunctions.ToInt(newValue);
                            UpdateEmitterType();
                        }
                        else if (iVariable == m_SDKVarMaxZoomLevelId)
                        {
                            if ((int)newValue > 0)
                                m_DataModel.MaxZommWidthMM = (int)newValue;
                        }
                        else if (iVariable == m_SDKVarZoomFactorId)
                        {
                            if ((int)newValue != -999)
                                m_DataModel.RasterWidthMM = (int)newValue;
                        }
                        else if (iVariable == m_SDKVarRotationAngleId)
                        {
                            if ((int)newValue != -999)
                                m_DataModel.RotationAngle = (int)newValue;
                        }
                        else if (iVariable == m_SDKVarCenterOffsetXId)
                            m_DataModel.CenterOffsetXMM = (int)newValue;
                        else if (iVariable == m_SDKVarCenterOffsetYId)
                            m_DataModel.CenterOffsetYMM = (int)newValue;
                        else if (iVariable == m_SDKVarMinZoomLevelId)
                            m_DataModel.MinZoomWidthMM = (int)newValue;
                        else if (iVariable == m_SDKVarDefaultZoomLevelId)
                            m_DataModel.DefaultRasterWidthMM = (int)newValue;
                        else if (iVariable == m_SDKVarFieldData1Id)
                        {
                            SetLayerObject(0, newValue.ToString());
                        }
                        else if (iVariable == m_SDKVarFieldData2Id)
                        {
                            SetLayerObject(1, newValue.ToString());
                        }
                        else if (iVariable == m_SDKVarFieldData3Id)
                        {
                            SetLayerObject(2, newValue.ToString());
                        }
                        else if (iVariable == m_SDKVarFieldData4Id)
                        {
                            SetLayerObject(3, newValue.ToString());
                        }
                        else
                        {
                            try
                            {
                                byte[] btRawScanData = null;
                                btRawScanData = ToolFunctions.ConvertStringToByteArray(newValue.ToString());
                                this.m_ChartRadarParameter.InterpretRawData(btRawScanData);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    break;
            }
        }

        void CWGenericSDKModule.IXPObserverCallback.OnUpdate(int iVariable,
                                                                      SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver,
                                                                      object newValue)
        {
            if (!this.IsDisposed)
            {
                if (this.InvokeRequired)
                {
                    DoOnUpdateDelegate del = new DoOnUpdateDelegate(this.DoOnUpdate);
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        this.m_ChangeBlocked = true;
                        del(iVariable, enObserver, newValue);
                        this.m_ChangeBlocked = false;
                    });
                }
                else
                {
                    this.m_ChangeBlocked = true;
                    DoOnUpdate(iVariable, enObserver, newValue);
                    this.m_ChangeBlocked = false;
                }
            }
        }

        private delegate void DoOnUpdateLabelModuleDelegate(int iVariable,
            CWGenericSDKModule.enumLabelModuleObserverType enObserver,
            object newValue);

        private void DoOnUpdateLabelModule(int iVariable,
            CWGenericSDKModule.enumLabelModuleObserverType enObserver,
            object newValue)
        {
            if (iVariable == m_SDKUndoId)
            {
                m_UndoLable = newValue.ToString();
                UpdateUndoLabel();
            }
            else if (iVariable == m_SDKRedoId)
            {
                m_RedoLable = newValue.ToString();
                UpdateRedoLabel();
            }
            else if (iVariable == this.m_SDKVariableButtonCartesianCoordinatesId)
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
            else if (iVariable == this.m_SDKVariableButtonRayToCursorId)
            {
                this.DisplayManager.SetTooltip(this.chkCursorRay, newValue.ToString());
            }
        }

        void CWGenericSDKModule.IXPLabelModuleObserverCallback.OnUpdate(int iVariable, CWGenericSDKModule.enumLabelModuleObserverType enObserver, object newValue)
        {
            if (!this.IsDisposed)
            {
                if (this.InvokeRequired)
                {
                    DoOnUpdateLabelModuleDelegate del = new DoOnUpdateLabelModuleDelegate(this.DoOnUpdateLabelModule);
                    this.BeginInvoke(del, new object[] { iVariable, enObserver, newValue });
                }
                else
                {
                    DoOnUpdateLabelModule(iVariable, enObserver, newValue);
                }
            }
        }

        #endregion

        #region Buttons Events

        private void rdChart_CheckedChanged(object sender, EventArgs e)
        {
            var rd = sender as RadioButton;
            if (rd != null)
            {
                if (rd.Checked)
                {
                    UpdateEditMode();
                }
            }
        }

        private void chkShowInvalidScanPoints_CheckedChanged(object sender, EventArgs e)
        {
            m_ChartRadarParameter.ShowInvalidScanPoints = chkShowInvalidScanPoints.Checked;
        }

        private void chkCartesianCoordinates_CheckedChanged(object sender, EventArgs e)
        {
            m_GridLayer.CartesianGrid = chkCartesianCoordinates.Checked;
            graphicEditor.Invalidate();
        }

        private void chkPolarCoordinates_CheckedChanged(object sender, EventArgs e)
        {
            m_GridLayer.PolarGrid = chkPolarCoordinates.Checked;
            graphicEditor.Invalidate();
        }

        private void chkRotateCoordinateSystem_CheckedChanged(object sender, EventArgs e)
        {
            this.m_DataModel.RotateCoordinateSystem = !this.chkRotateCoordinateSystem.Checked;
        }

        private void rdPoints_CheckedChanged(object sender, EventArgs e)
        {
            var rd = sender as PFRadioButton;
            if (rd != null)
            {
                m_ChartRadarParameter.PointDrawMode = (SELBERO.PF.VDM2000.General.enumPointDrawMode)rd.CheckValue;
            }
        }

        private void chkShowReflector_CheckedChanged(object sender, EventArgs e)
        {
            m_ChartRadarParameter.ShowEchoReflector = chkShowReflector.Checked;
        }

        private void chkEchoAmplitude_CheckedChanged(object sender, EventArgs e)
        {
            m_ChartRadarParameter.ShowEchoScale = chkEchoAmplitude.Checked;
        }

        private void chkCursorRay_CheckedChanged(object sender, EventArgs e)
        {
            this.graphicEditor.RayToCursor = chkCursorRay.Checked;
        }

        private void ChartRadarParameter_Changed(object sender, EventArgs e)
        {
            m_ForegroundLayer.SetVisibility(m_ChartRadarParameter.ShowEchoReflector && (m_ChartRadarParameter.EchoReflectorAmplitude > 0),
                m_ChartRadarParameter.ShowEchoScale);
            graphicEditor.Invalidate();
        }


        private void cmbSnapToGrid_ValueChanged(object sender, EventArgs e)
        {
            object value = 0L;
            cmbSnapToGrid.GetValue(ref value);
            m_GridLayer.SnapGridSpacingMM = Convert.ToInt32(value);
        }

        private void cmbSelectField_ValueChanged(object sender, EventArgs e)
        {
            var id = this.m_LayerId[cmbSelectField.SelectedIndex];
            foreach (SELBERO.GraphicEditor.Layers.DrawingLayer layer in m_DataModel.Layers)
            {
                layer.Enabled = layer.Id == id;
                layer.Color = layer.Enabled ? Color.Blue : Color.Gray;
                if (layer.Id == id)
                {
                    m_DataModel.ActiveLayer = layer;
                    this.graphicEditor.Invalidate();
                }
            }
        }

        private void btRedo_Click(object sender, EventArgs e)
        {
            graphicEditor.Redo();
        }

        private void btUndo_Click(object sender, EventArgs e)
        {
            graphicEditor.Undo();
        }

        #endregion

        #region Handler

        private void btDelete_Click(object sender, EventArgs e)
        {
            
            if (m_DataModel.ActiveLayer.Count > 0)
            {
                var objs=new System.Collections.Generic.List<SELBERO.GraphicEditor.DrawTools.DrawObjectBase>(m_DataModel.ActiveLayer.Objects);
                m_DataModel.DeleteObjects(objs, true);
                graphicEditor.DoInvalidate();
                UpdateEditMode();
            }
        }
        #endregion
    }
}
