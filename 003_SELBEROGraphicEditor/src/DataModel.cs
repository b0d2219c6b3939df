using System;
using System.Collections.Generic;
using System.Drawing;
using SELBERO.GraphicEditor.DrawTools;
using SELBERO.GraphicEditor.Interfaces;
using SELBERO.GraphicEditor.Layers;
using SELBERO.GraphicEditor.Utils;

namespace SELBERO.GraphicEditor
{
    /// <summary>
    /// The model behind a GraphicEditor: background, grid and foreground layer, the drawing
    /// layers with their objects, the selection, the undo buffer and the view (zoom, centre
    /// offset, rotation). The view works as in the polar chart: Zoom = RasterWidth pixels per
    /// RasterWidthMM; the model origin is drawn at AreaCenterPosition + CenterOffset, turned by
    /// RotationAngle degrees (clockwise on screen), Y up. Every change of a view value raises its
    /// Changed event.
    /// </summary>
    public class DataModel : IModelDisplayArea
    {
        private BaseLayer m_BackgroundLayer;
        private BaseLayer m_ForegroundLayer;
        private BaseLayer m_GridLayer;
        private List<DrawingLayer> m_Layers = new List<DrawingLayer>();
        private DrawingLayer m_ActiveLayer;
        private List<DrawObjectBase> m_SelectedObjects = new List<DrawObjectBase>();
        private Stack<EditCommandBase[]> m_UndoBuffer = new Stack<EditCommandBase[]>();
        private Stack<EditCommandBase[]> m_RedoBuffer = new Stack<EditCommandBase[]>();

        private Size m_AreaSize = Size.Empty;
        private int m_CenterOffsetXMM = 0;
        private int m_CenterOffsetYMM = 0;
        private int m_RotationAngle = 0;
        private int m_InitialRotationAngle = 0;
        private bool m_RotateCoordinateSystem = false;
        private int m_RasterWidth = 50;
        private int m_RasterWidthMM = 1000;
        private int m_DefaultRasterWidthMM = 1000;
        private int m_MinRasterWidthMM = 1;
        private int m_MaxRasterWidthMM = 50000;
        private float m_Zoom = 0.05f;
        private Point? m_MousePosition = null;

        #region Events
        public event EventHandler Invalidate;
        public event EventHandler BeforeActiveLayerChanged;
        public event EventHandler ActiveLayerChanged;
        public event EventHandler UndoBufferChanged;
        public event EventHandler ZoomChanged;
        public event EventHandler CenterOffsetXMMChanged;
        public event EventHandler CenterOffsetYMMChanged;
        public event EventHandler RotationAngleChanged;
        public event EventHandler RotateCoordinateSystemChanged;
        public event EventHandler MousePositionChanged;
        #endregion

        public DataModel(BaseLayer backgroundlayer, BaseLayer foregroundlayer, BaseLayer gridlayer)
        {
            m_BackgroundLayer = backgroundlayer;
            m_ForegroundLayer = foregroundlayer;
            m_GridLayer = gridlayer;
        }

        #region Layers
        public BaseLayer BackgroundLayer
        {
            get { return m_BackgroundLayer; }
        }

        public BaseLayer ForegroundLayer
        {
            get { return m_ForegroundLayer; }
        }

        /// <summary>
        /// Drawn below the drawing layers; the editor also takes its snap points from it.
        /// </summary>
        public BaseLayer GridLayer
        {
            get { return m_GridLayer; }
        }

        public IEnumerable<DrawingLayer> Layers
        {
            get { return m_Layers; }
        }

        /// <summary>
        /// The layer that is edited. Setting another layer raises BeforeActiveLayerChanged (the
        /// editor ends its command), then ActiveLayerChanged.
        /// </summary>
        public DrawingLayer ActiveLayer
        {
            get { return m_ActiveLayer; }
            set
            {
                if (m_ActiveLayer != value)
                {
                    RaiseEvent(BeforeActiveLayerChanged);
                    m_ActiveLayer = value;
                    RaiseEvent(ActiveLayerChanged);
                    RaiseEvent(Invalidate);
                }
            }
        }

        /// <summary>
        /// The first layer added becomes the active layer, without events.
        /// </summary>
        public void AddLayer(DrawingLayer layer)
        {
            m_Layers.Add(layer);
            if (m_ActiveLayer == null)
            {
                m_ActiveLayer = layer;
            }
        }

        public DrawingLayer GetLayer(string id)
        {
            return m_Layers.Find(l => l.Id == id);
        }
        #endregion

        #region Objects
        /// <summary>
        /// A new object of the kind id (DrawObjectBase.CDRAWOBJECT_POLYGON), started at point on
        /// the active layer; null for an unknown kind.
        /// </summary>
        public DrawObjectBase CreateObject(string id, UnitPoint point, SnapPointBase snappoint)
        {
            DrawObjectBase drawobject = NewObject(id);
            if (drawobject != null)
            {
                drawobject.InitializeFromModel(point, m_ActiveLayer, snappoint);
            }
            return drawobject;
        }

        /// <summary>
        /// Adds without an undo entry; the object records its own once it is valid.
        /// </summary>
        public void AddObject(DrawingLayer layer, DrawObjectBase drawobject)
        {
            layer.AddObject(drawobject);
        }

        /// <summary>
        /// Removes the objects from their layers and the selection. With undoable an undo entry
        /// is recorded for those that had content (an object that counts as deleted leaves
        /// nothing to restore).
        /// </summary>
        public void DeleteObjects(IEnumerable<DrawObjectBase> objects, bool undoable)
        {
            EditCommandRemove command = null;
            Dictionary<DrawingLayer, List<DrawObjectBase>> bylayer = new Dictionary<DrawingLayer, List<DrawObjectBase>>();
            foreach (DrawObjectBase item in new List<DrawObjectBase>(objects))
            {
                RemoveSelectedObject(item);
                if (item.Layer != null)
                {
                    if (!bylayer.ContainsKey(item.Layer))
                    {
                        bylayer[item.Layer] = new List<DrawObjectBase>();
                    }
                    bylayer[item.Layer].Add(item);
                }
            }
            foreach (var pair in bylayer)
            {
                List<DrawObjectBase> removed = pair.Key.DeleteObjects(pair.Value);
                if (undoable && removed != null)
                {
                    removed.RemoveAll(o => o.IsDeleted());
                    if (removed.Count > 0)
                    {
                        if (command == null)
                        {
                            command = new EditCommandRemove();
                        }
                        command.AddLayerObjects(pair.Key, removed);
                    }
                }
            }
            if (command != null)
            {
                AddUndoCommand(command);
            }
            RaiseEvent(Invalidate);
        }

        /// <summary>
        /// Replaces the objects of the layer by the one the persistent data describes ("" leaves
        /// the layer empty). No undo entry.
        /// </summary>
        public void LoadObject(DrawingLayer layer, string persistentdata)
        {
            foreach (DrawObjectBase item in layer.Objects)
            {
                RemoveSelectedObject(item);
            }
            layer.ClearObjects();
            if (!string.IsNullOrEmpty(persistentdata))
            {
                // Clone(string) fills the new object from the data; the prototype only supplies
                // the kind.
                DrawObjectBase prototype = NewObject(persistentdata.Split('|')[0]);
                if (prototype != null)
                {
                    layer.AddObject(prototype.Clone(persistentdata));
                }
            }
            RaiseEvent(Invalidate);
        }

        /// <summary>
        /// Objects of the active layer inside the rectangle (anypoint: touching it is enough).
        /// </summary>
        public List<DrawObjectBase> GetHitObjects(GraphicEditor editor, UnitRectangle selection, bool anypoint)
        {
            List<DrawObjectBase> result = new List<DrawObjectBase>();
            if (m_ActiveLayer != null)
            {
                foreach (DrawObjectBase item in m_ActiveLayer.Objects)
                {
                    if (item.ObjectInRectangle(editor, selection, anypoint))
                    {
                        result.Add(item);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Objects under the point: on the active layer, or with alllayers on every visible
        /// layer (the editor then offers their layer for activation by double-click).
        /// </summary>
        public List<DrawObjectBase> GetHitObjects(GraphicEditor editor, UnitPoint point, bool alllayers)
        {
            List<DrawObjectBase> result = new List<DrawObjectBase>();
            foreach (DrawingLayer layer in m_Layers)
            {
                if (layer == m_ActiveLayer || (alllayers && layer.Visible))
                {
                    foreach (DrawObjectBase item in layer.Objects)
                    {
                        if (item.PointInObject(editor, point))
                        {
                            result.Add(item);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// No edit tools are defined in this assembly, so there is none for any id.
        /// </summary>
        internal IEditTool GetEditTool(string id)
        {
            return null;
        }

        private DrawObjectBase NewObject(string id)
        {
            switch (id)
            {
                case DrawObjectBase.CDRAWOBJECT_POLYGON:
                    return new Polygon();
            }
            return null;
        }
        #endregion

        #region Selection
        public IEnumerable<DrawObjectBase> SelectedObjects
        {
            get { return new List<DrawObjectBase>(m_SelectedObjects); }
        }

        public int SelectedCount
        {
            get { return m_SelectedObjects.Count; }
        }

        public bool IsSelected(DrawObjectBase drawobject)
        {
            return m_SelectedObjects.Contains(drawobject);
        }

        public void AddSelectedObject(DrawObjectBase drawobject)
        {
            if (!m_SelectedObjects.Contains(drawobject))
            {
                m_SelectedObjects.Add(drawobject);
            }
            drawobject.Selected = true;
        }

        public void RemoveSelectedObject(DrawObjectBase drawobject)
        {
            if (m_SelectedObjects.Remove(drawobject))
            {
                drawobject.Selected = false;
            }
        }

        public void ClearSelectedObjects()
        {
            foreach (DrawObjectBase item in m_SelectedObjects)
            {
                item.Selected = false;
            }
            m_SelectedObjects.Clear();
        }
        #endregion

        #region Undo / Redo
        /// <summary>
        /// Records changes already made as one undo step; the redo buffer is dropped.
        /// </summary>
        public void AddUndoCommand(params EditCommandBase[] commands)
        {
            m_UndoBuffer.Push(commands);
            m_RedoBuffer.Clear();
            RaiseEvent(UndoBufferChanged);
        }

        /// <summary>
        /// Takes back the latest step (its commands in reverse order). False when there is none.
        /// </summary>
        public bool DoUndo()
        {
            if (m_UndoBuffer.Count == 0)
            {
                return false;
            }
            EditCommandBase[] commands = m_UndoBuffer.Pop();
            for (int i = commands.Length - 1; i >= 0; i--)
            {
                commands[i].Undo(this);
            }
            m_RedoBuffer.Push(commands);
            RaiseEvent(UndoBufferChanged);
            return true;
        }

        /// <summary>
        /// Makes the latest undone step again. False when there is none.
        /// </summary>
        public bool DoRedo()
        {
            if (m_RedoBuffer.Count == 0)
            {
                return false;
            }
            EditCommandBase[] commands = m_RedoBuffer.Pop();
            foreach (EditCommandBase command in commands)
            {
                command.Redo(this);
            }
            m_UndoBuffer.Push(commands);
            RaiseEvent(UndoBufferChanged);
            return true;
        }

        public int UndoBufferCount
        {
            get { return m_UndoBuffer.Count; }
        }

        public int RedoBufferCount
        {
            get { return m_RedoBuffer.Count; }
        }
        #endregion

        #region View
        /// <summary>
        /// Size of the editor's client area in pixels.
        /// </summary>
        public Size AreaSize
        {
            get { return m_AreaSize; }
            set { m_AreaSize = value; }
        }

        public Point AreaCenterPosition
        {
            get { return new Point(m_AreaSize.Width / 2, m_AreaSize.Height / 2); }
        }

        /// <summary>
        /// Pixels per mm.
        /// </summary>
        public float Zoom
        {
            get { return m_Zoom; }
        }

        /// <summary>
        /// The centre offset in pixels at the current zoom.
        /// </summary>
        public Point CenterOffset
        {
            get { return new Point((int)(m_Zoom * m_CenterOffsetXMM), (int)(m_Zoom * m_CenterOffsetYMM)); }
        }

        public Point CenterOffsetMM
        {
            get { return new Point(m_CenterOffsetXMM, m_CenterOffsetYMM); }
        }

        /// <summary>
        /// Horizontal centre offset in mm (positive: the origin moves right).
        /// </summary>
        public int CenterOffsetXMM
        {
            get { return m_CenterOffsetXMM; }
            set
            {
                if (m_CenterOffsetXMM != value)
                {
                    m_CenterOffsetXMM = value;
                    OnViewChanged(CenterOffsetXMMChanged);
                }
            }
        }

        /// <summary>
        /// Vertical centre offset in mm, in screen direction (positive: the origin moves down).
        /// </summary>
        public int CenterOffsetYMM
        {
            get { return m_CenterOffsetYMM; }
            set
            {
                if (m_CenterOffsetYMM != value)
                {
                    m_CenterOffsetYMM = value;
                    OnViewChanged(CenterOffsetYMMChanged);
                }
            }
        }

        /// <summary>
        /// View rotation in degrees, wrapped into 0..360 (e.g. -15 becomes 345, 375 becomes 15).
        /// </summary>
        public int RotationAngle
        {
            get { return m_RotationAngle; }
            set
            {
                int angle = value;
                while (angle > 360)
                {
                    angle -= 360;
                }
                while (angle < 0)
                {
                    angle += 360;
                }
                if (m_RotationAngle != angle)
                {
                    m_RotationAngle = angle;
                    OnViewChanged(RotationAngleChanged);
                }
            }
        }

        /// <summary>
        /// The angle SetDefaultPosition returns to; setting it also turns the view there.
        /// </summary>
        public int InitialRotationAngle
        {
            get { return m_InitialRotationAngle; }
            set
            {
                m_InitialRotationAngle = value;
                RotationAngle = value;
            }
        }

        /// <summary>
        /// Whether the grid and the mouse read-out turn with the view (otherwise they stay
        /// screen-aligned).
        /// </summary>
        public bool RotateCoordinateSystem
        {
            get { return m_RotateCoordinateSystem; }
            set
            {
                if (m_RotateCoordinateSystem != value)
                {
                    m_RotateCoordinateSystem = value;
                    OnViewChanged(RotateCoordinateSystemChanged);
                }
            }
        }

        /// <summary>
        /// Pixels of one raster cell.
        /// </summary>
        public int RasterWidth
        {
            get { return m_RasterWidth; }
            set
            {
                m_RasterWidth = value;
                UpdateZoom();
            }
        }

        /// <summary>
        /// Millimetres of one raster cell, kept within MinZoomWidthMM..MaxZommWidthMM.
        /// </summary>
        public int RasterWidthMM
        {
            get { return m_RasterWidthMM; }
            set
            {
                int width = Math.Max(m_MinRasterWidthMM, Math.Min(m_MaxRasterWidthMM, value));
                if (m_RasterWidthMM != width)
                {
                    m_RasterWidthMM = width;
                    UpdateZoom();
                }
            }
        }

        /// <summary>
        /// The raster width SetDefaultPosition returns to; setting it also applies it and reports
        /// the zoom even when it stays, so a view starting at its default learns its zoom too.
        /// </summary>
        public int DefaultRasterWidthMM
        {
            get { return m_DefaultRasterWidthMM; }
            set
            {
                float zoom = m_Zoom;
                m_DefaultRasterWidthMM = value;
                RasterWidthMM = value;
                if (m_Zoom == zoom)
                {
                    OnViewChanged(ZoomChanged);
                }
            }
        }

        public int MinZoomWidthMM
        {
            get { return m_MinRasterWidthMM; }
            set { m_MinRasterWidthMM = value; }
        }

        public int MaxZommWidthMM
        {
            get { return m_MaxRasterWidthMM; }
            set { m_MaxRasterWidthMM = value; }
        }

        /// <summary>
        /// Zooms out (steps &gt; 0) or in (steps &lt; 0) by whole steps of the raster width, each step
        /// sized by the current width (e.g. 1000 mm zooms in to 900 and out to 1200), within the
        /// limits. True when the zoom changed.
        /// </summary>
        public bool ToggleZoomFactor(int steps)
        {
            int width = m_RasterWidthMM;
            for (int i = 0; i < Math.Abs(steps); i++)
            {
                int value;
                if (steps < 0)
                {
                    if (width <= 10) { value = 1; }
                    else if (width <= 100) { value = 10; }
                    else if (width <= 200) { value = 20; }
                    else if (width <= 1000) { value = 100; }
                    else if (width <= 2000) { value = 200; }
                    else if (width <= 10000) { value = 1000; }
                    else if (width <= 20000) { value = 2000; }
                    else { value = 10000; }
                    width = Math.Max(m_MinRasterWidthMM, width - value);
                }
                else
                {
                    if (width >= 20000) { value = 10000; }
                    else if (width >= 10000) { value = 2000; }
                    else if (width >= 2000) { value = 1000; }
                    else if (width >= 1000) { value = 200; }
                    else if (width >= 200) { value = 100; }
                    else if (width >= 100) { value = 20; }
                    else if (width >= 20) { value = 10; }
                    else if (width >= 10) { value = 2; }
                    else { value = 1; }
                    width = Math.Min(m_MaxRasterWidthMM, width + value);
                }
            }
            if (width == m_RasterWidthMM)
            {
                return false;
            }
            m_RasterWidthMM = width;
            UpdateZoom();
            return true;
        }

        /// <summary>
        /// Pans by steps of a fifth of the raster width (at least 1 mm).
        /// </summary>
        public void IncrementCenterOffsetX(int steps)
        {
            CenterOffsetXMM += steps * MoveOffset;
        }

        /// <summary>
        /// Pans by steps of a fifth of the raster width (at least 1 mm), in screen direction.
        /// </summary>
        public void IncrementCenterOffsetY(int steps)
        {
            CenterOffsetYMM += steps * MoveOffset;
        }

        /// <summary>
        /// Back to no offset, the initial rotation and the default raster width.
        /// </summary>
        public void SetDefaultPosition()
        {
            CenterOffsetXMM = 0;
            CenterOffsetYMM = 0;
            RotationAngle = m_InitialRotationAngle;
            RasterWidthMM = m_DefaultRasterWidthMM;
        }

        private int MoveOffset
        {
            get { return Math.Max(1, m_RasterWidthMM / 5); }
        }

        private void UpdateZoom()
        {
            float zoom = (float)m_RasterWidth / (float)m_RasterWidthMM;
            if (m_Zoom != zoom)
            {
                m_Zoom = zoom;
                OnViewChanged(ZoomChanged);
            }
        }

        private void OnViewChanged(EventHandler handler)
        {
            RaiseEvent(handler);
            // The mm point under the mouse moves with the view.
            if (m_MousePosition != null)
            {
                RaiseEvent(MousePositionChanged);
            }
        }
        #endregion

        #region Mouse position and transformation
        /// <summary>
        /// The mouse position in pixels, null when the mouse is outside.
        /// </summary>
        public Point? MousePosition
        {
            get { return m_MousePosition; }
        }

        public void SetMousePosition(Point? position)
        {
            m_MousePosition = position;
            RaiseEvent(MousePositionChanged);
        }

        /// <summary>
        /// The mouse position in mm, turned with the view when RotateCoordinateSystem is set;
        /// PointF.Empty without a mouse.
        /// </summary>
        public PointF MousePositionMM
        {
            get
            {
                if (m_MousePosition == null)
                {
                    return PointF.Empty;
                }
                return TransformToMM(m_MousePosition.Value, m_RotateCoordinateSystem);
            }
        }

        /// <summary>
        /// The mouse position as X = distance from the origin in mm, Y = angle in degrees;
        /// Point.Empty without a mouse.
        /// </summary>
        public Point MousePositionPolar
        {
            get
            {
                if (m_MousePosition == null)
                {
                    return Point.Empty;
                }
                PointF mm = MousePositionMM;
                int distance = (int)Math.Sqrt((double)mm.X * mm.X + (double)mm.Y * mm.Y);
                return new Point(distance, (int)ScreenUtils.CalculateRotationAngle(mm));
            }
        }

        /// <summary>
        /// Pixel position to model mm, the inverse of the editor's paint transform.
        /// </summary>
        public PointF TransformToMM(Point screenpoint)
        {
            return TransformToMM(screenpoint, true);
        }

        /// <summary>
        /// Pixel position to mm; without rotate the result stays screen-aligned (the view
        /// rotation is not taken back).
        /// </summary>
        public PointF TransformToMM(Point screenpoint, bool rotate)
        {
            Point center = AreaCenterPosition;
            Point offset = CenterOffset;
            double x = screenpoint.X - (center.X + offset.X);
            double y = screenpoint.Y - (center.Y + offset.Y);
            if (rotate)
            {
                double angle = m_RotationAngle * Math.PI / 180.0;
                double cos = Math.Cos(angle), sin = Math.Sin(angle);
                double xr = x * cos + y * sin;
                double yr = -x * sin + y * cos;
                x = xr;
                y = yr;
            }
            return new PointF((float)(x / m_Zoom), (float)(-y / m_Zoom));
        }

        /// <summary>
        /// Model mm to pixel position, as the editor paints it.
        /// </summary>
        public PointF TransformToScreen(PointF unitpoint)
        {
            Point center = AreaCenterPosition;
            Point offset = CenterOffset;
            double x = unitpoint.X * m_Zoom;
            double y = -unitpoint.Y * m_Zoom;
            double angle = m_RotationAngle * Math.PI / 180.0;
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            return new PointF((float)(x * cos - y * sin + center.X + offset.X), (float)(x * sin + y * cos + center.Y + offset.Y));
        }
        #endregion

        private void RaiseEvent(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
