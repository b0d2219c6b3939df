/*
 * Hosts a DataModel in a WinForms control and turns mouse, wheel and key input into drawing,
 * selecting, moving, editing, panning, rotating and zooming on it. Each mouse move converts the
 * pointer to model units, snaps it through the grid layer, and feeds the result to whichever
 * object, tool or helper is active. Mouse down and up then dispatch on the current command type.
 * OnPaint draws the layers under a translate-rotate-scale transform with Y inverted, then returns
 * to pixel space for the foreground layer and the rubber band. InitializeModel must be called
 * before input has any effect. Command methods end the running command with FinishCommand before
 * they switch mode and cursor.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System;
using SELBERO.GraphicEditor.DrawTools;
using SELBERO.GraphicEditor.Interfaces;
using SELBERO.GraphicEditor.Layers;
using SELBERO.GraphicEditor.Utils;
using System.Collections.Generic;


namespace SELBERO.GraphicEditor
{
    /// <summary>
    /// Owns the pens and brushes built from its color properties and disposes them. Every input
    /// handler does nothing until a model has been attached, because each one first checks m_Model
    /// for null.
    /// </summary>
    public class GraphicEditor : UserControl
    {

        /// <summary>
        /// Designer container; it is disposed together with the control in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Maps a command type to its cursor. Command types with no entry, such as select and pan,
        /// fall back to the arrow cursor in UpdateCursor.
        /// </summary>
        private Dictionary<enumCommandType, Cursor> m_Cursors;
        private DataModel m_Model;
        private MoveHelper m_moveHelper;
        private NodeMoveHelper m_NodeMoveHelper;
        private Point m_MousePosition = Point.Empty;
        /// <summary>
        /// Screen point of the last mouse press. OnMouseUp resets it to Point.Empty, and the
        /// view-mode pan in OnMouseMove runs only while it is not empty.
        /// </summary>
        private Point m_MouseDownPosition = Point.Empty;
        /// <summary>
        /// Model CenterOffset captured at the press. While panning, the pointer's travel since the
        /// press is added to this value.
        /// </summary>
        private Point m_MouseDownCenterPosition = Point.Empty;
        /// <summary>
        /// Null unless a Shift+left drag is rotating the view in view mode. It holds the pointer
        /// angle from the previous move event, so rotation is applied in small steps rather than
        /// from the start of the drag.
        /// </summary>
        private int? m_MouseDownRotationAngle = null;
        /// <summary>
        /// Current mode, used to dispatch mouse events. SetCommandType always writes it together
        /// with m_PrevCommandType.
        /// </summary>
        private enumCommandType m_CommandType = enumCommandType.select;
        /// <summary>
        /// Committed mode whose cursor UpdateCursor() restores. Holding Alt only swaps the cursor
        /// for a moment, so this value brings the right cursor back afterwards.
        /// </summary>
        private enumCommandType m_PrevCommandType = enumCommandType.select;
        private bool m_runningSnaps;
        private Type[] m_runningSnapTypes;
        /// <summary>
        /// Object being drawn right now. It is created on the first click in a drawing mode and
        /// receives mouse and key events until it reports Done or a command finishes it.
        /// </summary>
        private DrawObjectBase m_NewObject;
        /// <summary>
        /// Id passed to the model's CreateObject when the first click of a drawing command creates
        /// an object.
        /// </summary>
        private string m_drawObjectId = string.Empty;
        /// <summary>
        /// Active edit tool. It is fetched again from the model by m_editToolId whenever it is null
        /// or has just reported Done.
        /// </summary>
        private IEditTool m_editTool;
        private string m_editToolId = string.Empty;
        /// <summary>
        /// Rubber-band rectangle that lives from a left press in select, view, single-layer-change
        /// or selection-capable edit mode until the next mouse up.
        /// </summary>
        private SelectionRectangle m_Selection;
        /// <summary>
        /// Snap result from the grid layer at the last mouse move. Down and up handlers use its
        /// point in place of the raw pointer position.
        /// </summary>
        private SnapPointBase m_SnapPoint;
        /// <summary>
        /// Layer with the lowest SortId among the objects hit at the last mouse up. A double click
        /// in view or single-layer-change mode makes it the active layer.
        /// </summary>
        private DrawingLayer m_SelectedLayer;
        /// <summary>
        /// Color fields start as Color.Empty, so the first assignment in the constructor always
        /// counts as a change and builds the matching pen or brush.
        /// </summary>
        private Color m_SelectedColor = Color.Empty;
        private Color m_HighlightedColor = Color.Empty;
        private Color m_HighlightedNodeColor = Color.Empty;
        private Color m_NodeColor = Color.Empty;
        private Color m_NewNodeColor = Color.Empty;
        /// <summary>
        /// These pens and brushes belong to the control. The color setters replace them, Dispose
        /// releases them, and each one stays null while its color is Color.Empty.
        /// </summary>
        private Pen m_SelectedPen;
        private Pen m_HighlightedPen;
        private Brush m_HighlightedNodeBrush;
        private Brush m_NodeBrush;
        private Brush m_NewNodeBrush;
        /// <summary>
        /// Applied to the Graphics at the start of every paint.
        /// </summary>
        private SmoothingMode m_smoothingMode = SmoothingMode.HighSpeed;
        private bool m_AllowCopyDrawObject;
        private bool m_RayToCursor;

        /// <summary>
        /// Pen cache keyed first by width and then by color. It is emptied at the start and at the
        /// end of every OnPaint, so a pen from it is meant to be used only during the current
        /// paint.
        /// </summary>
        private Dictionary<float, Dictionary<Color, Pen>> m_penCache = new Dictionary<float, Dictionary<Color, Pen>>();
        /// <summary>
        /// Key-to-snap-type table filled by AddQuickSnapType.
        /// </summary>
        private Dictionary<Keys, Type> m_QuickSnap = new Dictionary<Keys, Type>();


        /// <summary>
        /// 构造函数
        /// </summary>
        public GraphicEditor()
        {
            // Must run before SetStyle and the rest of setup, because it fixes the control's name,
            // size and autoscale settings.
            InitializeComponent();

            // User painting through one double-buffered WM_PAINT path, plus a full redraw on
            // resize, because OnPaint redraws the whole scene each time and partial repaints would
            // leave stale pixels.
            this.SetStyle(
                    ControlStyles.ResizeRedraw |
                    ControlStyles.AllPaintingInWmPaint |
                    ControlStyles.UserPaint |
                    ControlStyles.OptimizedDoubleBuffer
                    , true);

            // Cursors are registered per mode here. The view, add and edit cursors come from
            // CursorList, and the others are standard WinForms cursors.
            m_Cursors = new Dictionary<enumCommandType, Cursor>();
            m_Cursors.Add(enumCommandType.ViewMode, CursorList.GetCursor(enumCursor.View));
            m_Cursors.Add(enumCommandType.draw, Cursors.Cross);
            m_Cursors.Add(enumCommandType.move, Cursors.SizeAll);
            m_Cursors.Add(enumCommandType.edit, Cursors.Cross);
            m_Cursors.Add(enumCommandType.SinglelayerObjectDraw, CursorList.GetCursor(enumCursor.Add));
            m_Cursors.Add(enumCommandType.SingleLayerObjectChange, CursorList.GetCursor(enumCursor.Edit));
            // m_PrevCommandType starts as select, which has no entry, so the control starts with
            // the arrow cursor.
            UpdateCursor();
            // Both helpers get this control so they can convert coordinates and request repaints
            // through it.
            m_moveHelper = new MoveHelper(this);
            m_NodeMoveHelper = new NodeMoveHelper(this);

            // Assigned through the properties rather than the fields so that each setter builds
            // its pen or brush. Selected and highlighted objects share magenta, and node and
            // new-node colors use the given ARGB values.
            SelectedColor = Color.Magenta;
            HighlightedColor = Color.Magenta;
            NodeColor = Color.Green;
            HighlightedNodeColor = Color.FromArgb(255, 165, 0);
            NewNodeColor = Color.FromArgb(255, 165, 0);

        }

        /// <summary>
        /// Dispose使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only when disposing is true. A finalizer call skips
            // straight to the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_NewNodeBrush != null)
                {
                    m_NewNodeBrush.Dispose();
                    m_NewNodeBrush = null;
                }
                if (m_SelectedPen != null)
                {
                    m_SelectedPen.Dispose();
                    m_SelectedPen = null;
                }
                if (m_HighlightedPen != null)
                {
                    m_HighlightedPen.Dispose();
                    m_HighlightedPen = null;
                }
                if (m_NodeBrush != null)
                {
                    m_NodeBrush.Dispose();
                    m_NodeBrush = null;
                }
                if (m_HighlightedNodeBrush != null)
                {
                    m_HighlightedNodeBrush.Dispose();
                    m_HighlightedNodeBrush = null;
                }
                // Any node drag still in progress is committed with FinishMove(true) before the
                // helper reference is dropped, the same way FinishCommand commits it when a
                // command ends without cancelling.
                if (m_NodeMoveHelper != null)
                {
                    m_NodeMoveHelper.FinishMove(true);
                    m_NodeMoveHelper = null;
                }
            }
            base.Dispose(disposing);
        }


        #region 属性

        /// <summary>
        /// When true, OnPaint draws a guide line from the screen position of the model origin,
        /// through the pointer, to the edge of the painted area. The setter does not repaint, so
        /// the change shows on the next paint.
        /// </summary>
        public bool RayToCursor
        {
            get { return m_RayToCursor; }
            set
            {
                if (m_RayToCursor != value)
                {
                    m_RayToCursor = value;
                }
            }
        }

        /// <summary>
        /// 允许用Ctrl + C拷贝绘图内容, 复制到剪切板
        /// </summary>
        public bool AllowCopyDrawObject
        {
            get { return m_AllowCopyDrawObject; }
            set
            {
                m_AllowCopyDrawObject = value;
            }
        }

        /// <summary>
        /// 新增节点处于激活状态时的颜色
        /// </summary>
        public Color NewNodeColor
        {
            get
            {
                return m_NewNodeColor;
            }
            set
            {
                // Each color setter follows one pattern. It disposes the old brush, stores the
                // color, and builds a new SolidBrush unless the color is Color.Empty. Assigning
                // Color.Empty therefore leaves NewNodeBrush null, and its users must allow for
                // that.
                if (m_NewNodeColor != value)
                {
                    if (m_NewNodeBrush != null)
                    {
                        m_NewNodeBrush.Dispose();
                        m_NewNodeBrush = null;
                    }
                    m_NewNodeColor = value;
                    if (m_NewNodeColor != Color.Empty)
                    {
                        m_NewNodeBrush = new SolidBrush(m_NewNodeColor);
                    }
                }
            }
        }

        /// <summary>
        /// 选中图形对象的颜色
        /// </summary>
        public Color SelectedColor
        {
            get
            {
                return m_SelectedColor;
            }
            set
            {
                // Like the brush setters, but it builds a 1-wide dashed pen. The same color value
                // assigned again is ignored, so the existing pen is kept.
                if (m_SelectedColor != value)
                {
                    if (m_SelectedPen != null)
                    {
                        m_SelectedPen.Dispose();
                        m_SelectedPen = null;
                    }
                    m_SelectedColor = value;
                    if (m_SelectedColor != Color.Empty)
                    {
                        m_SelectedPen = new Pen(m_SelectedColor, 1);
                        m_SelectedPen.DashStyle = DashStyle.Dash;
                    }
                }
            }
        }

        /// <summary>
        /// 高亮-非激活状态-图形对象的颜色
        /// </summary>
        public Color HighlightedColor
        {
            get
            {
                return m_HighlightedColor;
            }
            set
            {
                // Builds the same 1-wide dashed style as SelectedColor, but into a separate pen,
                // so the two can be given different colors.
                if (m_HighlightedColor != value)
                {
                    if (m_HighlightedPen != null)
                    {
                        m_HighlightedPen.Dispose();
                        m_HighlightedPen = null;
                    }
                    m_HighlightedColor = value;
                    if (m_HighlightedColor != Color.Empty)
                    {
                        m_HighlightedPen = new Pen(m_HighlightedColor, 1);
                        m_HighlightedPen.DashStyle = DashStyle.Dash;
                    }
                }
            }
        }

        /// <summary>
        /// 图形对象上节点的颜色
        /// </summary>
        public Color NodeColor
        {
            get
            {
                return m_NodeColor;
            }
            set
            {
                // Brush for ordinary node markers, exposed to drawing code through the internal
                // NodeBrush property.
                if (m_NodeColor != value)
                {
                    if (m_NodeBrush != null)
                    {
                        m_NodeBrush.Dispose();
                        m_NodeBrush = null;
                    }
                    m_NodeColor = value;
                    if (m_NodeColor != Color.Empty)
                    {
                        m_NodeBrush = new SolidBrush(m_NodeColor);
                    }
                }
            }
        }

        /// <summary>
        /// 高亮-激活状态下的图形对象上节点的颜色
        /// 仅高亮, 仅激活, 均为节点颜色
        /// </summary>
        public Color HighlightedNodeColor
        {
            get
            {
                return m_HighlightedNodeColor;
            }
            set
            {
                // Brush for nodes that are both highlighted and active. Per the summary above,
                // nodes that are only one of these use the plain node color.
                if (m_HighlightedNodeColor != value)
                {
                    if (m_HighlightedNodeBrush != null)
                    {
                        m_HighlightedNodeBrush.Dispose();
                        m_HighlightedNodeBrush = null;
                    }
                    m_HighlightedNodeColor = value;
                    if (m_HighlightedNodeColor != Color.Empty)
                    {
                        m_HighlightedNodeBrush = new SolidBrush(m_HighlightedNodeColor);
                    }
                }
            }
        }

        /// <summary>
        /// 捕捉类型数组
        /// </summary>
        public Type[] RunningSnaps
        {
            get
            {
                return m_runningSnapTypes;
            }
            // Stores the array reference as given, without copying it.
            set
            {
                m_runningSnapTypes = value;
            }
        }

        /// <summary>
        /// 捕捉是否开启?
        /// </summary>
        public bool RunningSnapsEnabled
        {
            get
            {
                return m_runningSnaps;
            }
            set
            {
                m_runningSnaps = value;
            }
        }

        /// <summary>
        /// 光滑绘图模式
        /// </summary>
        public SmoothingMode SmoothingMode
        {
            get
            {
                return m_smoothingMode;
            }
            // Takes effect at the next OnPaint. The setter itself does not invalidate the control.
            set
            {
                m_smoothingMode = value;
            }
        }

        /// <summary>
        /// Null until InitializeModel accepts a model. No setter exists, so the model cannot be
        /// replaced afterwards.
        /// </summary>
        public DataModel Model
        {
            get
            {
                return m_Model;
            }
        }

        /// <summary>
        /// Internal accessors let drawing code reuse the control's pens and brushes. They return
        /// null while the matching color is Color.Empty.
        /// </summary>
        internal Pen HighlightedPen
        {
            get
            {
                return m_HighlightedPen;
            }
        }

        internal Pen SelectedPen
        {
            get
            {
                return m_SelectedPen;
            }
        }

        internal Brush NewNodeBrush
        {
            get
            {
                return m_NewNodeBrush;
            }
        }

        internal Brush NodeBrush
        {
            get
            {
                return m_NodeBrush;
            }
        }

        internal Brush HighlightedNodeBrush
        {
            get
            {
                return m_HighlightedNodeBrush;
            }
        }


        #endregion

        #region 方法

        /// <summary>
        /// 初始化Model
        /// </summary>
        /// <param name="model"></param>
        public bool InitializeModel(DataModel model)
        {
            // Accepts only the first non-null model and returns false on every later call. View
            // changes (offset, zoom, rotation, coordinate system) and the model's Invalidate event
            // trigger repaints. A coming active-layer change switches the control to view mode.
            // AreaSize is set immediately, so the model knows the drawing area's size before the
            // first paint.
            bool r = false;
            if (m_Model == null && model != null)
            {
                m_Model = model;
                m_Model.CenterOffsetXMMChanged += new EventHandler(Model_Changed);
                m_Model.CenterOffsetYMMChanged += new EventHandler(Model_Changed);
                m_Model.RotateCoordinateSystemChanged += new EventHandler(Model_Changed);
                m_Model.ZoomChanged += new EventHandler(Model_Changed);
                m_Model.RotationAngleChanged += new EventHandler(Model_Changed);
                m_Model.BeforeActiveLayerChanged += new EventHandler(Model_BeforeActiveLayerChanged);
                m_Model.Invalidate += new EventHandler(Model_Invalidate);
                m_Model.AreaSize = this.Size;
                r = true;
            }
            return r;
        }

        /// <summary>
        /// Sets the cursor for the given mode, falling back to the arrow for modes that have no
        /// registered cursor.
        /// </summary>
        private void UpdateCursor(enumCommandType commandtype)
        {
            if (m_Cursors.ContainsKey(commandtype))
            {
                this.Cursor = m_Cursors[commandtype];
            }
            else
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Restores the cursor of the last committed mode. Used after Alt temporarily showed the
        /// view cursor, and after a key or edit step.
        /// </summary>
        private void UpdateCursor()
        {
            UpdateCursor(m_PrevCommandType);
        }
        /// <summary>
        /// Every mode change goes through here. It keeps both mode fields equal, updates the cursor
        /// and repaints, so mode-dependent drawing such as the rubber band is refreshed.
        /// </summary>
        private void SetCommandType(enumCommandType commandtype)
        {
            m_CommandType = commandtype;
            m_PrevCommandType = commandtype;
            UpdateCursor();
            DoInvalidate();
        }

        /// <summary>
        /// Reads the global pointer position rather than an event argument, so it also works
        /// outside mouse events. CommandMove and CommandAddSingleLayerObject rely on that.
        /// </summary>
        public UnitPoint GetMousePoint()
        {
            Point p = this.PointToClient(System.Windows.Forms.Control.MousePosition);
            return ToUnit(p);
        }

        /// <summary>
        /// Model-unit point under the middle of the client area. It uses integer halves, so a
        /// 309-pixel width gives pixel column 154.
        /// </summary>
        public UnitPoint GetCenter()
        {
            return ToUnit(new Point(ClientRectangle.Width / 2, ClientRectangle.Height / 2));
        }



        #region ----------事件函数----------

        /// <summary>
        /// 做各种判定
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool IsInputKey(Keys keyData)
        {
            // Lets the foreground layer claim keys, such as arrow keys, that WinForms would
            // otherwise use for focus navigation before OnKeyDown sees them.
            bool b = base.IsInputKey(keyData);
            if (!b && m_Model != null && m_Model.ForegroundLayer != null)
            {
                b = m_Model.ForegroundLayer.IsInputKey(keyData);
            }
            return b;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Swallows every Alt combination, so the form does not activate menu mnemonics. Alt is
            // used in the mouse handlers as a temporary view-mode modifier.
            if ((keyData & Keys.Alt) == Keys.Alt)
            {
                return true; // No further processing
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Offers the key to handlers in a fixed order: node-move helper, edit tool, object being
        /// drawn, selected objects, then Ctrl+C copy. Each stage runs only if no earlier one set
        /// Handled. A handled key repaints and restores the mode cursor.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {

            if (!e.Handled)
            {
                m_NodeMoveHelper.OnKeyDown(e);
            }
            if (m_editTool != null && !e.Handled)
            {
                m_editTool.OnKeyDown(this, e);
            }
            if (m_NewObject != null && !e.Handled)
            {
                m_NewObject.OnKeyDown(this, e);
            }
            if (m_Model != null)
            {
                if (!e.Handled)
                {
                    // The first selected object that handles the key stops the loop, so later
                    // selected objects never see it.
                    foreach (var item in m_Model.SelectedObjects)
                    {
                        item.OnKeyDown(this, e);
                        if (e.Handled) break;
                    }
                }
                if (!e.Handled && m_AllowCopyDrawObject && (e.Modifiers & Keys.Control) == Keys.Control && e.KeyCode == Keys.C)
                {
                    if (m_Model.ActiveLayer != null && m_Model.ActiveLayer.Count > 0)
                    {
                        // Any exception from the clipboard is swallowed, so a busy or failing
                        // clipboard cannot break key handling.
                        try
                        {
                            Clipboard.SetText(m_Model.ActiveLayer.Objects[0].GetPersistentDataIgnoreValidity());
                        }
                        catch
                        { }
                    }
                }
            }
            if (e.Handled)
            {
                DoInvalidate();
                UpdateCursor();
            }

            base.OnKeyDown(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (m_Model != null)
            {
                // Model offset of the point under the pointer before zooming. Example: Width 400,
                // e.X 300, Zoom 1 and CenterOffsetXMM 0 give (200-300)/1+0 = -100.
                int placex = (int)((Width / 2 - e.X) / m_Model.Zoom) + m_Model.CenterOffsetXMM;
                int placey = (int)((Height / 2 - e.Y) / m_Model.Zoom) + m_Model.CenterOffsetYMM;
                int delta = e.Delta;
                // A partial notch, as some precision touchpads send, is rounded to one full notch
                // in its direction, so every wheel event zooms exactly one step or more.
                if (Math.Abs(delta) < SystemInformation.MouseWheelScrollDelta) // 滚动时没有达标准值
                {
                    if (delta > 0)
                    {
                        delta = SystemInformation.MouseWheelScrollDelta;
                    }
                    else
                    {
                        delta = -SystemInformation.MouseWheelScrollDelta;
                    }
                }
                // Passes the negated notch count, so a wheel-up of +120 becomes -1. The view
                // changes only when the model reports that the zoom actually changed.
                if (m_Model.ToggleZoomFactor(-(delta / SystemInformation.MouseWheelScrollDelta)))
                {
                    // Recomputes the offset so the same point stays under the pointer. In the
                    // example above, the zoom moving to 2 gives -((-100/2) - (-100)) = -50.
                    placex = -((int)((Width / 2 - e.X) / m_Model.Zoom) - placex); // 按照Y方向没有做轴心转换, 因为Y坐标系的变化转换需要单独处理
                    if (m_Model.CenterOffsetXMM != placex)
                    {
                        m_Model.CenterOffsetXMM = placex;
                    }
                    placey = -((int)((Height / 2 - e.Y) / m_Model.Zoom) - placey);
                    if (m_Model.CenterOffsetYMM != placey)
                    {
                        m_Model.CenterOffsetYMM = placey;
                    }
                    DoInvalidate();
                }
            }
        }







        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_Model != null)
            {
                Point p = new Point(e.X, e.Y);
                UnitPoint unitpoint = ToUnit(p);
                // Local copy, so holding Alt can force view mode for this event without changing
                // the committed mode.
                enumCommandType commandtype = m_CommandType;
                bool ALT = false;

                // Grid snapping, with a null object list, replaces the raw pointer position
                // whenever the grid layer returns a snap point.
                m_SnapPoint = m_Model.GridLayer.SnapPoint(this, unitpoint, (List<DrawObjectBase>)null);
                if (m_SnapPoint != null)
                {
                    unitpoint = m_SnapPoint.SnapPoint;
                }

                // The model keeps the pixel position of the pointer. OnPaint reads it back to draw
                // the ray to the cursor.
                m_Model.SetMousePosition(p);


                if (m_Selection != null)
                {
                    m_Selection.SetMousePoint(p);
                }

                // While Alt is held, the event is treated as view mode and the view cursor is
                // shown. The ALT flag later restores the committed cursor.
                if ((ModifierKeys & Keys.Alt) == Keys.Alt)
                {
                    commandtype = enumCommandType.ViewMode;
                    UpdateCursor(commandtype);
                    ALT = true;
                }

                switch (commandtype)
                {
                    case enumCommandType.ViewMode:
                        switch (e.Button)
                        {
                            case System.Windows.Forms.MouseButtons.Left:
                                // Shift+left drag rotates the view. Each event subtracts the
                                // pointer's angle change: with a previous angle of 30, a new angle
                                // of 35 and a rotation of 10, the rotation becomes 10-35+30 = 5.
                                // The first event only records the angle.
                                if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                                {
                                    int r = (int)ScreenUtils.CalculateRotationAngle(m_Model.TransformToMM(p, false));
                                    if (m_MouseDownRotationAngle != null)
                                    {
                                        m_Model.RotationAngle = m_Model.RotationAngle - r + m_MouseDownRotationAngle.Value;
                                        m_MouseDownRotationAngle = r;
                                    }
                                    else
                                    {
                                        m_MouseDownRotationAngle = r;
                                    }
                                    // Press position and center are reset on every rotation step,
                                    // so releasing Shift mid-drag continues as a pan from the
                                    // current point instead of jumping.
                                    m_MouseDownPosition = new Point(e.X, e.Y);
                                    m_MouseDownCenterPosition = m_Model.CenterOffset;
                                }
                                else
                                {
                                    // A plain left drag pans. Leaving Shift clears the stored
                                    // angle, so a later rotation starts fresh instead of jumping.
                                    m_MouseDownRotationAngle = null;
                                    if (m_MouseDownPosition != Point.Empty)
                                    {
                                        // 控制已经超出界限的问题
                                        try
                                        {
                                            // The new offset is (center at press - press point +
                                            // current point) / Zoom. Example: center 0, press X
                                            // 100, current X 150 and Zoom 1 give 50.
                                            m_Model.CenterOffsetXMM = (int)((m_MouseDownCenterPosition.X - m_MouseDownPosition.X + e.X) / m_Model.Zoom);
                                            m_Model.CenterOffsetYMM = (int)((m_MouseDownCenterPosition.Y - m_MouseDownPosition.Y + e.Y) / m_Model.Zoom);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                break;
                            // A move with no button or another button ends any rotation in
                            // progress.
                            default:
                                m_MouseDownRotationAngle = null;
                                break;
                        }
                        break;
                }

                // Objects, the move preview and node dragging are driven only without Alt, so an
                // Alt drag can pan or rotate without editing anything.
                if ((ModifierKeys & Keys.Alt) != Keys.Alt)
                {
                    if (m_NewObject != null)
                    {
                        m_NewObject.OnMouseMove(this, unitpoint);
                    }
                    // Refresh, rather than a deferred invalidate, repaints the move preview at
                    // once when the helper reports a change.
                    if (m_moveHelper.HandleMouseMoveForMove(unitpoint))
                    {
                        this.Refresh();
                    }
                    // When the node-move helper takes the move, any rubber band is restarted at
                    // the current point, so it collapses to zero size from here.
                    if (m_NodeMoveHelper.OnMouseMove(e, unitpoint))
                    {
                        if (m_Selection != null)
                        {
                            m_Selection = new SelectionRectangle(new Point(e.X, e.Y));
                        }
                    }
                }
                // Repaints on every move, because the snap marker, the ray and the rubber band
                // follow the pointer.
                DoInvalidate();
                if (ALT)
                {
                    UpdateCursor();
                }
            }
            base.OnMouseMove(e);
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (m_Model != null)
            {
                bool bInvalidate = false;

                // Recorded even when Alt is held, because an Alt drag in OnMouseMove pans from
                // this point and this center.
                m_MouseDownPosition = new Point(e.X, e.Y);
                m_MouseDownCenterPosition = m_Model.CenterOffset;

                UnitPoint unitpoint = ToUnit(m_MouseDownPosition);

                if (m_SnapPoint != null)
                {
                    unitpoint = m_SnapPoint.SnapPoint;
                }

                // With Alt, the press only arms panning and rotation. Nothing is dispatched to
                // helpers, tools or objects.
                if ((ModifierKeys & Keys.Alt) != Keys.Alt)
                {
                    // The node-move helper sees the press before the mode handler, and when it
                    // takes the press a repaint is requested.
                    if (m_NodeMoveHelper.OnMouseDown(e, unitpoint))
                    {
                        bInvalidate = true;
                    }
                    switch (m_CommandType)
                    {
                        // In single-layer change, view and select modes, a left press starts a
                        // rubber band. The same press may also have started a node drag above.
                        case enumCommandType.SingleLayerObjectChange:
                            if (e.Button == MouseButtons.Left)
                            {
                                m_Selection = new SelectionRectangle(m_MouseDownPosition);
                            }
                            break;

                        case enumCommandType.ViewMode:
                            if (e.Button == MouseButtons.Left)
                            {
                                m_Selection = new SelectionRectangle(m_MouseDownPosition);
                            }
                            break;
                        case enumCommandType.select:
                            if (e.Button == MouseButtons.Left)
                            {
                                m_Selection = new SelectionRectangle(m_MouseDownPosition);
                            }
                            break;
                        // Starts the move from the snapped point, and passes the snap so the
                        // helper can use it.
                        case enumCommandType.move:
                            m_moveHelper.HandleMouseDownForMove(unitpoint, m_SnapPoint);
                            break;
                        // Both drawing modes share one path. The first click creates the object
                        // and later clicks feed it.
                        case enumCommandType.SinglelayerObjectDraw:
                        case enumCommandType.draw:
                            HandleMouseDownWhenDrawing(e, unitpoint, null);
                            DoInvalidate();
                            break;
                        case enumCommandType.edit:
                            // The tool is fetched lazily, so entering edit mode still works if the
                            // tool could not be fetched when the command began.
                            if (m_editTool == null)
                            {
                                m_editTool = m_Model.GetEditTool(m_editToolId);
                            }
                            if (m_editTool != null)
                            {
                                if (e.Button == MouseButtons.Left && m_editTool.SupportSelection)
                                {
                                    m_Selection = new SelectionRectangle(m_MouseDownPosition);
                                }
                                enumDrawObjectMouseDown r = m_editTool.OnMouseDown(this, unitpoint, m_SnapPoint);
                                // On Done, the finished tool is closed and a fresh tool for the
                                // same id is fetched, so the next press starts a new edit
                                // operation. The rubber band is restarted for the new tool when it
                                // supports selection.
                                if (r == enumDrawObjectMouseDown.Done)
                                {
                                    m_editTool.Finished();
                                    m_editTool = m_Model.GetEditTool(m_editToolId);
                                    if (e.Button == MouseButtons.Left && m_editTool.SupportSelection)
                                    {
                                        m_Selection = new SelectionRectangle(m_MouseDownPosition);
                                    }
                                }
                            }
                            bInvalidate = true;
                            // Restores the mode cursor, because the edit tool's press handling ran
                            // in between.
                            UpdateCursor();
                            break;
                    }
                }

                if (bInvalidate)
                {
                    DoInvalidate();
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (m_Model != null)
            {
                UnitPoint curmousepoint = ToUnit(new Point(e.X, e.Y));
                UnitRectangle selection = null;
                Rectangle selectionscreen = Rectangle.Empty;
                List<DrawObjectBase> mouseselect = null;

                // Clearing the press position ends any pan. The selected layer is rebuilt from
                // this release's hits.
                m_MouseDownPosition = Point.Empty;
                m_SelectedLayer = null;
                if (m_Selection != null)
                {
                    selectionscreen = m_Selection.ScreenRect();
                    // A rubber band of zero size gives no unit rectangle, and the release is then
                    // hit-tested as a single point.
                    if (selectionscreen != Rectangle.Empty)
                    {
                        selection = new UnitRectangle(this, selectionscreen);
                    }
                    switch (m_CommandType)
                    {
                        case enumCommandType.SingleLayerObjectChange:
                        case enumCommandType.select:
                            // In select and single-layer-change modes, the node-move helper gets
                            // the release first. If it reports it handled the release, the snap
                            // marker is dropped.
                            if (m_NodeMoveHelper.OnMouseUp(e, curmousepoint, selection))
                            {
                                m_SnapPoint = null;
                            }
                            break;
                    }

                    if (selection != null)
                    {
                        // AnyPoint from the rubber band is passed as the rectangle hit-test flag.
                        mouseselect = m_Model.GetHitObjects(this, selection, m_Selection.AnyPoint());
                        DoInvalidate();
                    }
                    else
                    {
                        // Point hit-test. The flag is true only in view and single-layer-change
                        // modes.
                        mouseselect = m_Model.GetHitObjects(this, curmousepoint, m_CommandType == enumCommandType.ViewMode || m_CommandType == enumCommandType.SingleLayerObjectChange);
                    }
                    if (mouseselect != null)
                    {
                        foreach (var item in mouseselect)
                        {
                            // The hit with the lowest SortId decides the layer. On equal SortIds
                            // the first hit is kept.
                            if (m_SelectedLayer == null || m_SelectedLayer.SortId > item.Layer.SortId)
                                m_SelectedLayer = item.Layer;
                        }
                    }
                    // The rubber band ends with every release, whatever the mode.
                    m_Selection = null;
                }

                switch (m_CommandType)
                {
                    case enumCommandType.pan:
                    case enumCommandType.move:
                        break;
                    // Selection changes only when a rubber band existed, because otherwise the hit
                    // list stays null.
                    case enumCommandType.select:
                        if (mouseselect != null)
                        {
                            HandleSelection(mouseselect);
                        }
                        break;
                    case enumCommandType.edit:
                        if (m_editTool != null)
                        {
                            if (m_SnapPoint != null)
                            {
                                curmousepoint = m_SnapPoint.SnapPoint;
                            }
                            // The edit tool gets the hit objects only when the rubber band had a
                            // size. A click without dragging passes just the point.
                            if (selectionscreen != Rectangle.Empty)
                            {
                                m_editTool.SetHitObjects(curmousepoint, mouseselect);
                            }
                            m_editTool.OnMouseUp(this, curmousepoint, m_SnapPoint);
                        }
                        break;
                    case enumCommandType.SinglelayerObjectDraw:
                    case enumCommandType.draw:
                        // The object being drawn gets the release at the snapped point when one
                        // exists, matching the point that mouse down used.
                        if (m_NewObject != null)
                        {
                            if (m_SnapPoint != null)
                            {
                                curmousepoint = m_SnapPoint.SnapPoint;
                            }
                            m_NewObject.OnMouseUp(this, curmousepoint, m_SnapPoint);
                        }
                        break;
                }
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Taking focus on hover sends key events here without a click first.
            this.Focus();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (m_Model != null)
            {
                if (m_NewObject != null)
                {
                    m_NewObject.OnMouseLeave(this);
                }
                // Clearing the model's pointer position hides the ray and other pointer-following
                // drawing while the pointer is outside the control.
                m_Model.SetMousePosition(null);
                DoInvalidate();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (m_Model != null)
            {
                // Keeps the model's area size, and so its center position, in step with the
                // control.
                m_Model.AreaSize = this.Size;
            }
        }

        /// <summary>
        /// 定制对象的绘制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            CommonTools.Tracing.StartTrack(Consts.TracePaint);
            if (m_Model != null)
            {
                System.Drawing.Graphics graphics = e.Graphics;

                // Pens cached during an earlier paint are dropped before drawing starts.
                ClearPens();

                graphics.SmoothingMode = m_smoothingMode;

                Rectangle r1 = e.ClipRectangle;
                // The clip rectangle is converted to model units, and each layer receives this
                // area for its drawing.
                RectangleF r = ScreenUtils.ToUnitNormalized(this, r1);
                if (float.IsNaN(r.Width) || float.IsInfinity(r.Width))
                {
                    r = ScreenUtils.ToUnitNormalized(this, r1);
                }
                // Background and grid are drawn before any transform is set, so they work in plain
                // control pixels.
                m_Model.BackgroundLayer.DrawObjects(this, graphics, r);    // 背景图层由GE绘制

                if (m_Model.GridLayer != null && m_Model.GridLayer.Enabled)
                { //在所有元素的下面画栅格
                    m_Model.GridLayer.DrawObjects(this, graphics, r);
                }

                //以下用于Graphic Area的数学坐标
                graphics.TranslateTransform(m_Model.AreaCenterPosition.X + m_Model.CenterOffset.X, m_Model.AreaCenterPosition.Y + m_Model.CenterOffset.Y);// 转换画布坐标的中心位置
                // Order matters: move the origin to the area center plus the pan offset, rotate,
                // then scale with negative Y so model Y points up. Example: with no rotation, Zoom
                // 2 and a center of (150,93), model point (10,5) lands at pixel (170,83).
                graphics.RotateTransform(m_Model.RotationAngle);
                graphics.ScaleTransform(m_Model.Zoom, -m_Model.Zoom); // Y轴取反, 视口的变换

                // Visible layers are drawn in list order. The active layer is skipped here and
                // drawn last, on top, regardless of its Visible flag.
                foreach (var item in m_Model.Layers)
                {
                    if (item != m_Model.ActiveLayer && item.Visible) // 当前图层最后画
                    {
                        item.DrawObjects(this, graphics, r);
                    }
                }

                if (m_Model.ActiveLayer != null)
                {
                    m_Model.ActiveLayer.DrawObjects(this, graphics, r);
                }
                graphics.ResetTransform();// 重制转换参数到Graphic Width信息

                // 以下用于在Control层面上的处理, 即User Contorl的左上角是(0, 0)点
                if (m_Model.ForegroundLayer != null)
                {
                    // Foreground layer and rubber band are drawn in control pixels, after the
                    // transform has been reset.
                    m_Model.ForegroundLayer.DrawObjects(this, graphics, r);
                }
                if (m_Selection != null)
                {
                    switch (m_CommandType)
                    {
                        case enumCommandType.SingleLayerObjectChange:
                        case enumCommandType.select:
                            // The rubber band is hidden while Alt is held, because an Alt drag
                            // pans or rotates instead of selecting.
                            if ((ModifierKeys & Keys.Alt) != Keys.Alt)
                            {
                                m_Selection.DrawSelection(graphics);
                            }
                            break;
                    }
                }

                //切换回Graphic Area的数学坐标系统
                graphics.TranslateTransform(m_Model.AreaCenterPosition.X + m_Model.CenterOffset.X, m_Model.AreaCenterPosition.Y + m_Model.CenterOffset.Y);// 转换画布坐标的中心位置
                graphics.RotateTransform(m_Model.RotationAngle);
                graphics.ScaleTransform(m_Model.Zoom, -m_Model.Zoom); // Y轴取反, 视口的变换
                // The transform is applied again so the snap marker and the move preview line up
                // with the model drawing.
                if (m_SnapPoint != null)
                {
                    m_SnapPoint.Draw(this, graphics);
                }
                if (!m_moveHelper.IsEmpty)
                {
                    m_moveHelper.DrawObjects(this, graphics, r);
                }
                graphics.ResetTransform();
                
                // The ray runs from the screen position of the model origin through the pointer.
                // It is clipped against a rectangle at (0,0) with the clip rectangle's size, so it
                // stops at that rectangle's edge.
                if(m_RayToCursor)
                {
                    if(m_Model.MousePosition != null)
                    {
                        PointF _bottom = m_Model.MousePosition.Value;
                        UnitPoint interse = UnitPoint.Empty;
                        PointF topleft = new Point(0, 0);
                        PointF bottomright = new Point(e.ClipRectangle.Width, e.ClipRectangle.Height);
                        PointF zero = this.m_Model.TransformToScreen(new PointF(0.0f, 0.0f));
                        // A pointer at pixel (0,0) draws no ray, because the intersection stays
                        // empty.
                        if (_bottom.X != 0 || _bottom.Y != 0) 
                        {
                            float interse_side = 0;
                            if (topleft.X > bottomright.X) // X交换实现连线矩形统一左上角和右下角
                            {
                                interse_side = topleft.X;
                                topleft.X = bottomright.X;
                                bottomright.X = interse_side;
                            }
                            if (topleft.Y > bottomright.Y) // Y交换实现连线矩形统一左上角和右下角
                            {
                                interse_side = topleft.Y;
                                topleft.Y = bottomright.Y;
                                bottomright.Y = interse_side;
                            }

                            // The side edge is tried first: the right edge when the pointer is
                            // right of the origin, the left edge otherwise. If that edge gives no
                            // hit, the bottom edge is tried when the pointer is at or below the
                            // origin (screen Y grows downward), and the top edge otherwise.
                            if(_bottom.X >= zero.X)
                            {
                                interse = HitUtil.FindIntersectPoint(new UnitPoint(zero.X, zero.Y), new UnitPoint(_bottom), new UnitPoint(bottomright.X, topleft.Y), new UnitPoint(bottomright.X, bottomright.Y), true, false);
                                if(_bottom.Y >= zero.Y)
                                {
                                    if (interse.IsEmpty) interse = HitUtil.FindIntersectPoint(new UnitPoint(zero.X, zero.Y), new UnitPoint(_bottom), new UnitPoint(topleft.X, bottomright.Y), new UnitPoint(bottomright.X, bottomright.Y), true, false);
                                }
                                else
                                {
                                    if (interse.IsEmpty) interse = HitUtil.FindIntersectPoint(new UnitPoint(zero.X, zero.Y), new UnitPoint(_bottom), new UnitPoint(topleft.X, topleft.Y), new UnitPoint(bottomright.X, topleft.Y), true, false);
                                }
                            }
                            else
                            {
                                interse = HitUtil.FindIntersectPoint(new UnitPoint(zero.X, zero.Y), new UnitPoint(_bottom), new UnitPoint(topleft.X, topleft.Y), new UnitPoint(topleft.X, bottomright.Y), true, false);
                                if (_bottom.Y >= zero.Y)
                                {
                                    if (interse.IsEmpty) interse = HitUtil.FindIntersectPoint(new UnitPoint(zero.X, zero.Y), new UnitPoint(_bottom), new UnitPoint(topleft.X, bottomright.Y), new UnitPoint(bottomright.X, bottomright.Y), true, false);
                                }
                                else
                                {
                                    if (interse.IsEmpty) interse = HitUtil.FindIntersectPoint(new UnitPoint(zero.X, zero.Y), new UnitPoint(_bottom), new UnitPoint(topleft.X, topleft.Y), new UnitPoint(bottomright.X, topleft.Y), true, false);
                                }
                            }
                        }

                        // The line is drawn only when an edge intersection was found. Its pen is
                        // created for this paint and disposed at once.
                        if (interse != UnitPoint.Empty)
                        {
                            using (Pen p = new Pen(Color.FromArgb(248, 144, 0))) 
                            { 
                                graphics.DrawLine(p, zero, interse.Point); // 提示线
                            }
                            
                        }

                    }
                }
                

                // Pens cached during this paint are dropped again.
                ClearPens();
            }
            CommonTools.Tracing.EndTrack(Consts.TracePaint, "OnPaint complete");
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (m_Model != null)
            {
                switch (m_CommandType)
                {
                    case enumCommandType.SingleLayerObjectChange:
                    case enumCommandType.ViewMode:
                        // Activates the layer picked at the last mouse up, then clears it, so
                        // another double click without a new hit does nothing.
                        if (m_SelectedLayer != null)
                        {
                            m_Model.ActiveLayer = m_SelectedLayer;
                            m_SelectedLayer = null;
                        }
                        break;
                }
            }
        }

        #endregion ----------事件函数----------

        #region ----------内部函数----------

        public void DoInvalidate(bool dostatic, RectangleF rect)
        {
            // Repaints only the given area, converted by ScreenUtils.ConvertRect.
            this.Invalidate(ScreenUtils.ConvertRect(rect));
        }

        public void DoInvalidate()
        {
            // Invalidates the whole control. Most handlers use this form.
            this.Invalidate();
        }

        /// <summary>
        /// Object currently being drawn, or null between drawing steps.
        /// </summary>
        public DrawObjectBase NewObject
        {
            get
            {
                return m_NewObject;
            }
        }

        protected void HandleSelection(List<DrawObjectBase> selected)
        {
            if (m_Model != null)
            {
                // The modifiers are compared with ==, so Ctrl+Shift together matches neither flag
                // and behaves like no modifier: the selection is replaced.
                bool keyshift = ModifierKeys == Keys.Shift, keyctrl = ModifierKeys == Keys.Control;
                bool invalidate = false;
                bool hadselected = false;
                int selectedcount = 0;
                if (selected != null)
                {
                    selectedcount = selected.Count;
                }
                // Only detects whether anything is selected, without counting.
                foreach (var item in m_Model.SelectedObjects)
                {
                    hadselected = true;
                    break;
                }

                // Ctrl toggles each hit object. Example: with A selected, a Ctrl-click hitting A
                // and B leaves only B selected.
                if (keyctrl && selectedcount > 0)
                {
                    invalidate = true;
                    foreach (var item in selected)
                    {
                        if (m_Model.IsSelected(item))
                        {
                            m_Model.RemoveSelectedObject(item);
                        }
                        else
                        {
                            m_Model.AddSelectedObject(item);
                        }
                    }
                }
                // Shift adds the hits and never removes anything.
                if (keyshift && selectedcount > 0)
                {
                    invalidate = true;
                    foreach (var item in selected)
                    {
                        m_Model.AddSelectedObject(item);
                    }
                }
                // With no modifier, the hits replace the current selection.
                if (!keyshift && !keyctrl && selectedcount > 0)
                {
                    invalidate = true;
                    m_Model.ClearSelectedObjects();
                    foreach (var item in selected)
                    {
                        m_Model.AddSelectedObject(item);
                    }
                }
                // With no modifier and no hits, the selection is cleared, and a repaint is
                // requested only if something was selected.
                if (!keyshift && !keyctrl && selectedcount <= 0)
                {
                    if (hadselected)
                    {
                        invalidate = true;
                        m_Model.ClearSelectedObjects();
                    }
                }
                if (invalidate)
                {
                    DoInvalidate();
                }
            }
        }

        protected virtual void HandleMouseDownWhenDrawing(MouseEventArgs e, UnitPoint mouseunitpoint, SnapPointBase snappoint)
        {
            if (m_Model != null)
            {
                switch (m_CommandType)
                {
                    case enumCommandType.SinglelayerObjectDraw:
                    case enumCommandType.draw:
                        // The first click creates the object from m_drawObjectId at the snapped
                        // point, adds it to the active layer, and repaints only its bounding
                        // rectangle.
                        if (m_NewObject == null)
                        {
                            m_NewObject = m_Model.CreateObject(m_drawObjectId, mouseunitpoint, snappoint);
                            m_Model.AddObject(m_Model.ActiveLayer, m_NewObject);
                            this.DoInvalidate(false, m_NewObject.GetBoundingRect(this));
                        }
                        else
                        {
                            if (m_NewObject != null)
                            {
                                // Later clicks go to the object. Continue keeps collecting points.
                                // Done finishes the object and clears it, so the next click
                                // creates a new one.
                                enumDrawObjectMouseDown r = m_NewObject.OnMouseDown(this, e, mouseunitpoint, snappoint);
                                switch (r)
                                {
                                    case enumDrawObjectMouseDown.Continue:
                                        break;
                                    case enumDrawObjectMouseDown.Done:
                                        m_NewObject.Finish();
                                        m_NewObject = null;
                                        DoInvalidate();
                                        break;
                                    case enumDrawObjectMouseDown.DoneRepeat:
                                        m_NewObject.Finish();
                                        // The right side reads Id and RepeatStartingPoint from the
                                        // just-finished object before the field is replaced. The
                                        // new object starts where the old one ended.
                                        m_NewObject = m_Model.CreateObject(m_NewObject.Id, m_NewObject.RepeatStartingPoint, null);
                                        m_Model.AddObject(m_Model.ActiveLayer, m_NewObject);
                                        DoInvalidate();
                                        break;
                                }
                            }
                        }
                        break;
                }
            }
        }


        private System.Drawing.PointF Translate(UnitPoint point)
        {
            return point.Point;
        }

        /// <summary>
        /// These give only the two screen corners in model units. When the view is rotated they do
        /// not form the bounding box of the visible area.
        /// </summary>
        public UnitPoint ScreenTopLeftToUnitPoint()
        {
            return ToUnit(new System.Drawing.Point(0, 0));
        }

        public UnitPoint ScreenBottomRightToUnitPoint()
        {
            return ToUnit(new System.Drawing.Point(this.ClientRectangle.Width, this.ClientRectangle.Height));
        }



        #region ----------转换有关----------
        /// <summary>
        /// 单值转换
        /// </summary>
        /// <param name="screenvalue"></param>
        /// <returns></returns>
        public double ToUnit(float screenvalue)
        {
            // Converts a pixel length to model units by dividing by the zoom, so 20 pixels at zoom
            // 4 gives 5. Without a model the value is returned unchanged.
            double r = screenvalue;
            if (m_Model != null)
            {
                r = r / m_Model.Zoom;
            }
            return r;
        }

        /// <summary>
        /// Without a model the pixel coordinates are returned unchanged as units.
        /// </summary>
        public UnitPoint ToUnit(Point screenpoint)
        {
            PointF r = PointF.Empty;
            if (m_Model != null)
            {
                r = m_Model.TransformToMM(screenpoint);
            }
            else
            {
                r = new PointF(screenpoint.X, screenpoint.Y);
            }

            return new UnitPoint(r.X, r.Y);
        }
        #endregion






        /// <summary>
        /// Returns a shared cached pen, so callers must not dispose it. It is meant for the current
        /// paint, because OnPaint empties the cache.
        /// </summary>
        public Pen CreatePen(Color color, float unitWidth)
        {
            return GetPen(color, unitWidth);
        }

        public void DrawLine(System.Drawing.Graphics graphics, System.Drawing.Pen pen, UnitPoint p1, UnitPoint p2)
        {
            System.Drawing.PointF w1 = p1.Point;
            System.Drawing.PointF w2 = p2.Point;
            graphics.DrawLine(pen, w1, w2);
        }

        public void DrawArc(System.Drawing.Graphics graphics, System.Drawing.Pen pen, UnitPoint center, float radius, float startAngle, float sweepAngle)
        {
            System.Drawing.PointF c = center.Point;
            // The radius is rounded with Math.Round's default banker's rounding, so 0.4 and 0.5
            // both become 0 and the arc is then skipped. The rectangle is a square inflated around
            // the center.
            radius = ((float)System.Math.Round((double)radius));
            System.Drawing.RectangleF rect = new System.Drawing.RectangleF(c, new System.Drawing.SizeF());
            rect.Inflate(radius, radius);
            if (((radius > 0f) && (radius < 99999999f)))
            {
                // Drawn only for radii above 0 and below 99999999. Both angles are passed negated.
                graphics.DrawArc(pen, rect, -startAngle, -sweepAngle);
            }
        }


        /// <summary>
        /// 内部绘图元素都适用
        /// </summary>
        /// <param name="color"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        private System.Drawing.Pen GetPen(System.Drawing.Color color, float width)
        {
            // Creates at most one pen per width-and-color pair between cache clears. Later calls
            // return the same instance.
            if (!m_penCache.ContainsKey(width))
            {
                m_penCache[width] = new Dictionary<Color, Pen>();
            }
            if (!m_penCache[width].ContainsKey(color))
            {
                m_penCache[width][color] = new Pen(color, width);
            }
            return m_penCache[width][color];
        }
        /// <summary>
        /// 清除Cache的图形
        /// </summary>
        private void ClearPens()
        {
            // Drops every cached entry.
            m_penCache.Clear();
        }

        /// <summary>
        /// 新增快捷绘图命令
        /// </summary>
        /// <param name="key"></param>
        /// <param name="snaptype"></param>
        public void AddQuickSnapType(Keys key, Type snaptype)
        {
            // Dictionary.Add throws ArgumentException if the key is already registered.
            m_QuickSnap.Add(key, snaptype);
        }


        /// <summary>
        /// 回退
        /// </summary>
        /// <returns></returns>
        public bool Undo()
        {
            bool r = false;
            if (m_Model != null)
            {
                // Any node drag is cancelled first, so the restored model state is not mixed with
                // a half-finished drag. Returns the model's result, and false without a model.
                m_NodeMoveHelper.CancelMove();
                r = m_Model.DoUndo();
                this.DoInvalidate();
            }
            return r;
        }

        /// <summary>
        /// 重做
        /// </summary>
        /// <returns></returns>
        public bool Redo()
        {
            bool r = false;
            if (m_Model != null)
            {
                // Cancels a node drag the same way Undo does before redoing.
                m_NodeMoveHelper.CancelMove();
                r = m_Model.DoRedo();
                this.DoInvalidate();
            }
            return r;
        }






        #endregion ----------内部函数----------

        #endregion

        #region 命令
        /// <summary>
        /// 结束当前命令
        /// </summary>
        /// <param name="cancelaction"></param>
        private void FinishCommand(bool cancelaction = false)
        {
            // Ends whatever is running. The object being drawn is finished and deselected, and
            // removed from the model if it reports itself deleted. The edit tool is finished and
            // dropped, the snap and move preview are cleared, and a node drag is cancelled or
            // committed depending on cancelaction. The command type is left as it is for the
            // caller to change.
            if (m_NewObject != null)
            {
                m_NewObject.Finish();
                m_NewObject.Selected = false;
                if (m_NewObject.IsDeleted())
                {
                    m_Model.DeleteObjects(new List<DrawObjectBase> { m_NewObject }, true);
                }
                m_NewObject = null;
            }
            if (m_editTool != null)
            {
                m_editTool.Finished();
                m_editTool = null;
            }
            m_SnapPoint = null;
            m_moveHelper.HandleCancelMove();
            if (cancelaction)
            {
                m_NodeMoveHelper.CancelMove();
            }
            else
            {
                m_NodeMoveHelper.FinishMove(true);
            }
        }
        public void CommandEscape()
        {
            // Cancels rather than commits the node drag, then returns to select mode.
            this.FinishCommand(true);
            SetCommandType(enumCommandType.select);
        }

        public void CommandViewMode()
        {
            if (m_Model != null)
            {
                // View mode commits the running command and clears the selection before the
                // switch.
                FinishCommand();
                m_Model.ClearSelectedObjects();
                SetCommandType(enumCommandType.ViewMode);
            }
        }
        public void CommandMove(bool handleImmediately)
        {
            // The move starts at once, at the current pointer, only when objects are selected, the
            // control is already in move mode and handleImmediately is set. Otherwise the mode
            // only switches, and the move starts on the next press.
            if (m_Model != null && m_Model.SelectedCount > 0)
            {
                if (handleImmediately && m_CommandType == enumCommandType.move)
                {
                    m_moveHelper.HandleMouseDownForMove(GetMousePoint(), m_SnapPoint);
                }
            }
            // Runs even without a model and without calling FinishCommand.
            SetCommandType(enumCommandType.move);
        }

        public void CommandDeleteSelected()
        {
            if (m_Model != null)
            {
                // A pending node drag is committed before deleting, so the helper does not keep
                // deleted objects.
                m_NodeMoveHelper.FinishMove(true);
                m_Model.DeleteObjects(m_Model.SelectedObjects, true);
                m_Model.ClearSelectedObjects();
                // In single-layer change mode the mode is re-entered, which selects again the
                // objects left in the active layer. Other modes just refresh the cursor and
                // repaint.
                if (m_CommandType == enumCommandType.SingleLayerObjectChange)
                {
                    CommandEditSingleLayerObject(m_drawObjectId);
                }
                else
                {
                    UpdateCursor();
                    DoInvalidate();
                }
            }
        }

        /// <summary>
        /// 绘图编辑
        /// </summary>
        /// <param name="editid"></param>
        public void CommandEdit(string editid)
        {
            if (m_Model != null)
            {
                FinishCommand();
                m_editToolId = editid;
                // The tool is fetched immediately, and the mouse-down handler fetches it again if
                // this returned null.
                m_editTool = m_Model.GetEditTool(m_editToolId);
                SetCommandType(enumCommandType.edit);
            }
        }

        /// <summary>
        /// 绘图命令
        /// </summary>
        /// <param name="drawobjectid"></param>
        public void CommandDraw(string drawobjectid)
        {
            if (m_Model != null)
            {
                FinishCommand();
                // No object is created here. The first click in draw mode creates it.
                m_Model.ClearSelectedObjects();
                m_drawObjectId = drawobjectid;
                SetCommandType(enumCommandType.draw);
            }
        }

        public void CommandAddSingleLayerObject(string drawobjectid)
        {
            if (m_Model != null)
            {
                FinishCommand();
                m_Model.ClearSelectedObjects();
                m_drawObjectId = drawobjectid;
                // Reuses the first object of the active layer as the object being drawn and starts
                // adding points at the current pointer. An empty layer leaves it null, so the
                // first click creates one. ActiveLayer must not be null here.
                if (m_Model.ActiveLayer.Objects.Count > 0)
                {
                    m_NewObject = m_Model.ActiveLayer.Objects[0];
                    m_NewObject.StartAddPoints(GetMousePoint());
                }
                SetCommandType(enumCommandType.SinglelayerObjectDraw);
            }
        }

        public void CommandEditSingleLayerObject(string drawobjectid)
        {
            if (m_Model != null)
            {
                FinishCommand();
                m_Model.ClearSelectedObjects();
                // Selects every object of the active layer, so all of them can be edited in
                // single-layer change mode.
                foreach (var item in m_Model.ActiveLayer.Objects)
                {
                    m_Model.AddSelectedObject(item);
                }
                SetCommandType(enumCommandType.SingleLayerObjectChange);
            }
        }
        #endregion

        #region 事件

        private void Model_Invalidate(object sender, EventArgs e)
        {
            DoInvalidate();
        }

        private void Model_BeforeActiveLayerChanged(object sender, EventArgs e)
        {
            // A coming change of active layer ends the running command and clears the selection by
            // switching to view mode.
            CommandViewMode();
        }

        private void Model_Changed(object sender, EventArgs e)
        {
            // View-related model changes repaint the whole control.
            this.Invalidate();
        }


        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GraphicEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GraphicEditor";
            this.Size = new System.Drawing.Size(309, 186);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Private, so the mode changes only through this control's command methods. Modes without
        /// a registered cursor, such as select and pan, show the arrow.
        /// </summary>
        private enum enumCommandType
        {
            /// <summary>
            /// 在单层绘图模式下的图层绘图, 上下元素无显示信息
            /// </summary>
            SinglelayerObjectDraw,
            /// <summary>
            /// 在单层绘图模式下的图层编辑, 上下元素无显示信息
            /// </summary>
            SingleLayerObjectChange,
            ViewMode,
            select,
            pan,
            move,
            draw,
            edit
        }
    }
}
