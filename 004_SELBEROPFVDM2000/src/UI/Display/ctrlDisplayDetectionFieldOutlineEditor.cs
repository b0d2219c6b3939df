/*
 * Builds a display control for editing four detection field outlines, F1 to F4, as polygon layers
 * drawn over live scan data. The constructor binds the designer controls to SDK variable names. It
 * creates one ChartRadarParameter that is shared by the grid layer and drives repaints, then
 * builds the DataModel with background, foreground and grid layers plus four drawing layers. Model
 * events go to handlers in the class's other part. Those handlers write zoom, offset, rotation and
 * field data back to SDK variables, except while m_ChangeBlocked is set during an incoming
 * observer update. Dispose removes the observers registered in OnInitialised and unhooks model and
 * editor events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

 using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.DTM.General;
using SELBERO.PF.VDM2000.R2000GraphicEditor;
using SELBERO.PF.VDM2000.General;

namespace SELBERO.PF.VDM2000.UI.Display
{
    using SELBERO.PF.VDM2000.Dtm;
    using R2000GraphicEditor = R2000GraphicEditor;

    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ctrlDisplayDetectionFieldOutlineEditor : ctrlBaseDisplayControl, SELBERO.BaseUI.IBaseVariableManager, CWGenericSDKModule.IXPObserverCallback, CWGenericSDKModule.IXPLabelModuleObserverCallback
    {
        public ctrlDisplayDetectionFieldOutlineEditor()
            : base(VAR.MenuDetectionFieldOutlineEditor.ToString(), false, false)
        {
            #region General-Parameters

            // Must run before anything below, because it creates every control that the following
            // lines assign to.
            InitializeComponent();

            this.lblCSelectField.VariableName = VAR.VarSelectedDetectionField.ToString();
            this.cmbSelectField.VariableName = VAR.VarSelectedDetectionField.ToString();
            // cmbSelectField_ValueChanged maps SelectedIndex through m_LayerId. Item 0 of this
            // list therefore selects F1, item 1 selects F2, and so on.
            this.cmbSelectField.ItemVariable = VAR.VarSelectedDetectionFieldValues.ToString();

            this.chkCartesianCoordinates.VariableName = VAR.VarEditorCartesianCoordinates.ToString();
            this.chkPolarCoordinates.VariableName = VAR.VarEditorPolarCoordinates.ToString();
            this.chkRotateCoordinateSystem.VariableName = VAR.VarEditorRotateCoordinateSystem.ToString();
            // Both buttons bind one variable and differ only in CheckValue, which the designer
            // sets to 1 on rdPlay. Space in graphicEditor_KeyDown toggles between them.
            rdPause.VariableName = VAR.VarCyclicReadScanData.ToString();
            rdPlay.VariableName = VAR.VarCyclicReadScanData.ToString();
            // These buttons take tooltip variables, since their LabelUsage is Tooltip. Mode
            // switching itself happens locally in rdChart_CheckedChanged and UpdateEditMode.
            rdChartAdd.VariableName = VAR.TooltipChartAdd.ToString();
            rdChartEdit.VariableName = VAR.TooltipChartEdit.ToString();
            rdChartSelect.VariableName = VAR.TooltipChartMove.ToString();
            chkCursorRay.VariableName = VAR.VarEditorRayToCursor.ToString();
            btDelete.VariableName = VAR.TooltipDelete.ToString();
            btDelete.Click += btDelete_Click;

            rdSyncSettings0.VariableName = VAR.VarEditorSyncSettings.ToString();
            rdSyncSettings1.VariableName = VAR.VarEditorSyncSettings.ToString();

            // The three buttons share one variable. rdPoints_CheckedChanged casts the sender's
            // CheckValue to enumPointDrawMode; for example, rdPointsConnectSuppressDistance gives
            // 2.
            this.rdPointsOnly.VariableName = VAR.VarEditorPointDrawMode.ToString();
            this.rdPointsConnect.VariableName = VAR.VarEditorPointDrawMode.ToString();
            this.rdPointsConnectSuppressDistance.VariableName = VAR.VarEditorPointDrawMode.ToString();
            this.chkShowReflector.VariableName = VAR.VarEditorShowReflector.ToString();
            this.chkEchoAmplitude.VariableName = VAR.VarEditorShowEchoScale.ToString();
            this.chkShowInvalidScanPoints.VariableName = VAR.VarEditorShowInvalidScanPoints.ToString();



            this.lblCSnapToGrid.VariableName = VAR.VarSnapValue.ToString();
            this.cmbSnapToGrid.VariableName = VAR.VarSnapValue.ToString();

            // Created before the grid layer, which receives it. Its Changed event recomputes the
            // foreground's reflector and echo-scale visibility and repaints the editor.
            m_ChartRadarParameter = new ChartRadarParameter();
            m_ChartRadarParameter.Changed += ChartRadarParameter_Changed;
            m_GridLayer = new R2000GridLayer(m_ChartRadarParameter);

            // Passes the nine navigation callbacks. Each one adjusts m_DataModel; for example, a
            // long click on up moves CenterOffsetY by -2 instead of -1, and each rotate click
            // moves the angle by 15 degrees.
            m_ForegroundLayer = new R2000ForegroundLayer(this.Font, btUp_Click, btDown_Click, btLeft_Click, btRight_Click,
                        btCenter_Click, btZoomUp_Click, btZoomDown_Click, btRotateLeft_Click, btRotateRight_Click);


            m_DataModel = new SELBERO.GraphicEditor.DataModel(new R2000BackgroundLayer(this.Font), m_ForegroundLayer, m_GridLayer);
                      
            m_DataModel.MousePositionChanged += DataModel_MousePositionChanged;
            m_DataModel.ZoomChanged += DataModel_ZoomChanged;
            m_DataModel.CenterOffsetXMMChanged += DataModel_CenterOffsetXMMChanged;
            m_DataModel.CenterOffsetYMMChanged += DataModel_CenterOffsetYMMChanged;
            m_DataModel.RotationAngleChanged += DataModel_RotationAngleChanged;
            m_DataModel.ActiveLayerChanged += DataModel_ActiveLayerChanged;

            // Layer ids must match m_LayerId and the F1..F4 switches in Layer_DataChanged and
            // DataModel_ActiveLayerChanged. Only F1 starts enabled and blue.
            // cmbSelectField_ValueChanged later enables and colours whichever layer is selected.
            var layer = new SELBERO.GraphicEditor.Layers.DrawingLayer(0, "F1", "F1", Color.Blue, 0);
            layer.Enabled = true;
            // Layer_DataChanged serialises the active layer's first object and writes it to the
            // matching VarFieldData variable only when it differs from the cached m_FieldData
            // entry. This keeps an incoming value loaded by SetLayerObject from being echoed back.
            layer.DataChanged += Layer_DataChanged;
            m_DataModel.AddLayer(layer);

            layer = new SELBERO.GraphicEditor.Layers.DrawingLayer(1, "F2", "F2", Color.Gray, 0);
            layer.Enabled = false;
            layer.DataChanged += Layer_DataChanged;
            m_DataModel.AddLayer(layer);

            layer = new SELBERO.GraphicEditor.Layers.DrawingLayer(2, "F3", "F3", Color.Gray, 0);
            layer.Enabled = false;
            layer.DataChanged += Layer_DataChanged;
            m_DataModel.AddLayer(layer);

            layer = new SELBERO.GraphicEditor.Layers.DrawingLayer(3, "F4", "F4", Color.Gray, 0);
            layer.Enabled = false;
            layer.DataChanged += Layer_DataChanged;
            m_DataModel.AddLayer(layer);

            // Called after all four layers are added, so the editor sees the complete model.
            graphicEditor.InitializeModel(m_DataModel);
            graphicEditor.MouseDown += graphicEditor_MouseDown;
            graphicEditor.MouseUp += graphicEditor_MouseUp;
            graphicEditor.KeyDown += graphicEditor_KeyDown;
            graphicEditor.KeyUp += graphicEditor_KeyUp;
            // Replaces the colours set in InitializeComponent, making highlighted and selected
            // outlines use no distinct colour.
            graphicEditor.HighlightedColor = Color.Empty;
            graphicEditor.SelectedColor = Color.Empty;
            graphicEditor.NodeColor = Color.Gray;
            graphicEditor.HighlightedNodeColor = Color.FromArgb(0, 200, 0);
            // Matches rdChartSelect being checked by default in the designer.
            graphicEditor.CommandViewMode();

            btUndo.Click += btUndo_Click;
            btRedo.Click += btRedo_Click;

            //Enable Copy and Move in Parrallel!
            if (ToolFunctions.GetRegValue(Registry.CurrentUser, "SOFTWARE\\DORDEVEL+QUADALIO\\DTMS\\PFR2000DetectIPDtm", "AllowCopyDrawObject", "").ToUpper() == "YES")
            {
                // The value is compared after ToUpper, so "yes" in any case enables copying. A
                // missing value reads as an empty string and leaves the designer default of false.
                graphicEditor.AllowCopyDrawObject = true;
            }
            // The handler enables btUndo and btRedo from the buffer counts and appends the count
            // to their tooltips; with three undo steps the tooltip reads "Undo (3)".
            m_DataModel.UndoBufferChanged += DataModel_UndoBufferChanged;
            #endregion
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // m_ComponentManager is assigned only in OnInitialised, so a control that was
                // never initialised skips observer removal.
                if (m_ComponentManager != null)
                {
                    // Observers are removed by the same string id under which OnInitialised
                    // registered them.
                    m_ComponentManager.RemoveComponent(this.m_SDKVariableId.ToString());

                    m_ComponentManager.RemoveComponent(this.m_SDKVarMaxZoomLevelId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVarMinZoomLevelId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVarDefaultZoomLevelId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVarZoomFactorId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVarRotationAngleId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVarCenterOffsetXId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVarCenterOffsetYId.ToString());

                    m_ComponentManager.RemoveComponent(this.m_SDKVariableButtonPolarCoordinatesId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVariableButtonRotateCoordinateSystemId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVariableButtonCartesianCoordinatesId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVariableButtonConnectPointsId.ToString());

                    m_ComponentManager.RemoveComponent(this.m_SDKVariableButtonConnectPointsSupperessId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKButtonShowInvalidScanPoints.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVariableButtonShowReflectorId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVariableButtonShowEchoScaleId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVariableButtonRayToCursorId.ToString());

                    m_ComponentManager.RemoveComponent(this.m_SDKUndoId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKRedoId.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVarFieldData1Id.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVarFieldData2Id.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVarFieldData3Id.ToString());
                    m_ComponentManager.RemoveComponent(this.m_SDKVarFieldData4Id.ToString());
                }
                if (m_DataModel != null)
                {
                    // Unhooked so the model, which referenced these handlers, no longer calls into
                    // the disposed control.
                    m_DataModel.MousePositionChanged -= DataModel_MousePositionChanged;
                    m_DataModel.ZoomChanged -= DataModel_ZoomChanged;
                    m_DataModel.CenterOffsetXMMChanged -= DataModel_CenterOffsetXMMChanged;
                    m_DataModel.CenterOffsetYMMChanged -= DataModel_CenterOffsetYMMChanged;
                    m_DataModel.RotationAngleChanged -= DataModel_RotationAngleChanged;
                    m_DataModel.ActiveLayerChanged -= DataModel_ActiveLayerChanged;
                    m_DataModel.UndoBufferChanged -= DataModel_UndoBufferChanged;

                }
                if (graphicEditor != null)
                {
                    graphicEditor.MouseDown -= graphicEditor_MouseDown;
                    graphicEditor.MouseUp -= graphicEditor_MouseUp;
                    graphicEditor.KeyDown -= graphicEditor_KeyDown;
                    graphicEditor.KeyUp -= graphicEditor_KeyUp;
                }
            }
           
            // Cleared even when disposing is false. The handlers that check m_DataModel for null,
            // such as Layer_DataChanged, DoOnUpdate and the navigation callbacks, then do nothing
            // if they are reached late.
            m_DataModel = null;
            base.Dispose(disposing);
        }
    }
}
