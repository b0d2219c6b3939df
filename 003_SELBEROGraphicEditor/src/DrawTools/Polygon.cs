/*
 * Models an editable polygon of up to 32 vertices, drawn point by point with a temporary cursor
 * vertex that follows the mouse. OnMouseMove and InitializeFromModel place that temporary vertex
 * at m_InsertPos + 1; OnMouseDown commits it, and OnMouseLeave and Finish remove it. CheckConvex
 * runs after each change to the vertices: it decides validity, keeps a snapshot of the last valid
 * outline, and sets the centre and size of the layer-number label. Persistence saves that snapshot
 * when the current outline is invalid, and Finish falls back to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;

using SELBERO.GraphicEditor.Layers;
using SELBERO.GraphicEditor.Utils;

namespace SELBERO.GraphicEditor.DrawTools
{
    internal class Polygon : DrawObjectBase, ISerialize
    {
        /// <summary>
        /// Upper limit on the vertex count, counting the temporary vertex; OnMouseMove stops adding
        /// a cursor vertex once the list holds this many.
        /// </summary>
        public const int CMAXPOINTS = 32;

        /// <summary>
        /// Vertex hit radius used by ThresholdWidth, scaled by editor.ToUnit(1).
        /// </summary>
        private const Single CTHRESHOLDWIDTH = 6;

        /// <summary>
        /// Vertices in drawing order; while m_InsertPos &gt;= 0 the entry at m_InsertPos + 1 is the
        /// temporary cursor vertex, not a committed one.
        /// </summary>
        private List<UnitPoint> m_PointList;
        /// <summary>
        /// Copy of m_PointList taken whenever CheckConvex finds the outline valid;
        /// GetPersistentData and Finish use it when the current outline is invalid.
        /// </summary>
        private List<UnitPoint> m_ValidPointList;
        /// <summary>
        /// Indices into m_PointList of the selected vertices; cleared when Selected or Highlighted
        /// is set to false.
        /// </summary>
        private List<int> m_SelectedPointList;

        /// <summary>
        /// Result of HitUtil.IsPolarMonotonPolygon, which IsValid returns and which turns the
        /// outline red when false.
        /// </summary>
        private Boolean m_IsConvex;
        /// <summary>
        /// Set by StartAddPoints so the cursor vertex is inserted into an edge instead of appended
        /// at the end.
        /// </summary>
        private Boolean m_FindPointMode;
        /// <summary>
        /// Index after which the temporary vertex sits; -1 means no temporary vertex is present.
        /// </summary>
        private Int32 m_InsertPos = -1;

        private StringFormat m_StringFormat;
        /// <summary>
        /// Label height in units, before zoom, computed by CheckConvex; m_CenterPoint is where that
        /// label is drawn.
        /// </summary>
        private Double m_FontHeight;
        private PointF m_CenterPoint = PointF.Empty;

        /// <summary>
        /// Stays true until the first commit of three or more vertices records an EditCommandAdd,
        /// so later commits record EditCommandPolygonChange; constructors that load existing data
        /// clear it.
        /// </summary>
        private Boolean m_NewFlag = true;

        /// <summary>
        /// Vertex hit radius in units: editor.ToUnit(1) times 6, as used by NodePoint.
        /// </summary>
        public static Single ThresholdWidth(GraphicEditor editor)
        {
            Single width = (Single)editor.ToUnit(1) * CTHRESHOLDWIDTH;
            return width;
        }

        public Polygon()
        {
            m_PointList = new List<UnitPoint>();
            m_ValidPointList = new List<UnitPoint>();
            m_SelectedPointList = new List<int>();
            m_StringFormat = new StringFormat();
            m_StringFormat.Alignment = StringAlignment.Center;
            m_StringFormat.LineAlignment = StringAlignment.Center;
        }

        /// <summary>
        /// Builds a polygon from persistent text: the fields are split on '|' and field 0 is
        /// skipped, since GetPersistentData writes the base-class data ahead of the first '|'. The
        /// points copied from source come first and each parsed point is appended after them.
        /// </summary>
        private Polygon(Polygon source, String persistentdata)
            : this()
        {
            String[] data = persistentdata.Split('|');

            Copy(source);

            for (int i = 1; i < data.Length; i++)
            {
                m_PointList.Add(new UnitPoint(data[i]));
            }

            CheckConvex();
            m_NewFlag = false;
        }

        /// <summary>
        /// Copies the caller's list. Unlike the PointList setter, this does not call CheckConvex,
        /// so m_ValidPointList, the centre and the label height keep their defaults until a later
        /// CheckConvex.
        /// </summary>
        public Polygon(List<UnitPoint> pointlist, Single width, Color color)
            : this()
        {
            m_PointList = new List<UnitPoint>(pointlist);
            m_IsConvex = HitUtil.IsPolarMonotonPolygon(m_PointList);
            Width = width;
            Color = color;
            Selected = false;

            m_NewFlag = false;
        }

        /// <summary>
        /// Validity is only snapshotted when it holds, so m_ValidPointList keeps the last valid
        /// outline across invalid edits.
        /// </summary>
        protected Boolean CheckConvex()
        {
            m_IsConvex = HitUtil.IsPolarMonotonPolygon(m_PointList);
            if (m_IsConvex)
            {
                m_ValidPointList = new List<UnitPoint>(m_PointList);
            }
            m_CenterPoint = HitUtil.PolygonCenterPoint(m_PointList).Point;
            var rectangle = new RectangleF(m_CenterPoint.X, m_CenterPoint.Y, 0, 0);
            // Grows a square around the centre by 20 per pass until it no longer fits inside the
            // polygon. For example, if 20×20 fits but 40×40 does not, the height is 40 and
            // m_FontHeight becomes 20.
            do
            {
                rectangle.Inflate(10f, 10f);
            } while (HitUtil.RectangleInPolygon(rectangle, m_PointList));
            m_FontHeight = rectangle.Height / 2d;

            return m_IsConvex;
        }

        internal List<int> SelectedPointList
        {
            get { return m_SelectedPointList; }
        }

        internal List<UnitPoint> PointList
        {
            get { return m_PointList; }
            set
            {
                m_PointList = value;
                CheckConvex();
                OnDataChanged();
            }
        }

        /// <summary>
        /// A negative index clears the vertex selection.
        /// </summary>
        internal void SetSelectedPoint(int index)
        {
            m_SelectedPointList.Clear();
            if (index >= 0)
            {
                m_SelectedPointList.Add(index);
            }
        }

        /// <summary>
        /// A null or empty list also clears the selection.
        /// </summary>
        internal void SetSelectedPoints(List<int> list)
        {
            m_SelectedPointList.Clear();
            if (list != null && list.Count > 0)
                m_SelectedPointList.AddRange(list);
        }

        /// <summary>
        /// Moves the temporary vertex to point by removing the old one and inserting a fresh one.
        /// For example, with [A,B,T] and m_InsertPos 1, T is removed, m_InsertPos stays 1 and P is
        /// added, giving [A,B,P].
        /// </summary>
        public override void OnMouseMove(GraphicEditor editor, UnitPoint point)
        {
            Boolean needCheckConvex = false;
            if (m_InsertPos >= 0)
            {
                PointList.RemoveAt(m_InsertPos + 1);
                m_InsertPos = -1;
                needCheckConvex = true;
            }

            // The removal happens first, so 31 committed vertices still get a cursor vertex,
            // giving 32. Once 32 are committed, no temporary vertex is added and m_InsertPos stays
            // -1.
            if (PointList.Count < CMAXPOINTS)
            {
                if (!m_FindPointMode)
                {
                    m_InsertPos = PointList.Count - 1;
                    PointList.Add(point);
                }
                else
                {
                    // In insert mode the vertex goes after the index HitUtil returns; a negative
                    // result falls back to inserting after vertex 0.
                    Int32 pos = HitUtil.PolygonNewVertexInsertIndex(point, PointList);
                    if (pos >= 0)
                    {
                        m_InsertPos = pos;
                    }
                    else
                    {
                        m_InsertPos = 0;
                    }
                    PointList.Insert(m_InsertPos + 1, point);
                }
                needCheckConvex = true;
            }

            if (needCheckConvex)
            {
                CheckConvex();
            }
        }

        /// <summary>
        /// Moves the temporary vertex to the click point first. A left click then commits it, or
        /// ends drawing with Done when no temporary vertex could be placed, for example at the
        /// vertex limit. Other buttons leave it uncommitted and return Continue.
        /// </summary>
        public override enumDrawObjectMouseDown OnMouseDown(GraphicEditor editor, MouseEventArgs e, UnitPoint point, SnapPointBase snappoint)
        {
            var flag = enumDrawObjectMouseDown.Continue;

            OnMouseMove(editor, point);

            if (e.Button == MouseButtons.Left)
            {
                if (m_InsertPos >= 0)
                {
                    EditCommandBase command = null;
                    // With fewer than three vertices, a commit is accepted without a validity
                    // check. Otherwise the vertex is kept only if the outline stays valid.
                    if (m_PointList.Count < 3 || CheckConvex())
                    {
                        if (m_PointList.Count >= 3)
                        {
                            var backupPoints = new List<UnitPoint>(m_PointList);
                            // The undo "before" state is the current list without the vertex being
                            // committed.
                            backupPoints.RemoveAt(m_InsertPos + 1);

                            if (m_NewFlag)
                            {
                                command = new EditCommandAdd(Layer, this);
                                m_NewFlag = false;
                            }
                            else
                            {
                                command = new EditCommandPolygonChange(this, backupPoints, new List<UnitPoint>(m_PointList));
                            }
                        }
                    }
                    else
                    {
                        // Rejects the vertex that would make the outline invalid; the earlier
                        // vertices stay.
                        m_PointList.RemoveAt(m_InsertPos + 1);
                    }

                    // Resetting this turns the temporary vertex into a committed one.
                    m_InsertPos = -1;
                    if (command != null)
                    {
                        editor.Model.AddUndoCommand(command);
                    }
                }
                else
                {
                    flag = enumDrawObjectMouseDown.Done;
                }
            }

            return flag;
        }

        /// <summary>
        /// Drops the temporary vertex when the mouse leaves, and recomputes validity and the label
        /// for the committed vertices.
        /// </summary>
        public override void OnMouseLeave(GraphicEditor editor)
        {
            base.OnMouseLeave(editor);
            if (m_InsertPos >= 0)
            {
                PointList.RemoveAt(m_InsertPos + 1);
                CheckConvex();
                m_InsertPos = -1;
            }
        }

        /// <summary>
        /// Switches OnMouseMove to edge-insertion mode and selects the polygon so its vertices are
        /// drawn.
        /// </summary>
        public override bool StartAddPoints(UnitPoint point)
        {
            m_FindPointMode = true;
            Selected = true;
            return base.StartAddPoints(point);
        }

        /// <summary>
        /// Adds the start point twice: index Count - 2 is committed and the copy after it becomes
        /// the temporary vertex. From an empty list this gives m_InsertPos 0 with the cursor vertex
        /// at index 1.
        /// </summary>
        public override void InitializeFromModel(UnitPoint point, DrawingLayer layer, SnapPointBase snap)
        {
            base.InitializeFromModel(point, layer, snap);

            PointList.Add(point);
            PointList.Add(point);
            m_InsertPos = PointList.Count - 2;

            CheckConvex();
        }

        /// <summary>
        /// Saves the current vertices when they are valid, otherwise the last valid snapshot, which
        /// is empty if the outline was never valid.
        /// </summary>
        public override string GetPersistentData()
        {
            var data = base.GetPersistentData();

            List<UnitPoint> list;
            if (m_IsConvex)
            {
                list = m_PointList;
            }
            else
            {
                list = m_ValidPointList;
            }

            foreach (UnitPoint pntPoint in list)
            {
                data += "|" + pntPoint.GetPersistentData();
            }

            return data;
        }

        /// <summary>
        /// Saves the current vertices whatever their validity, including any temporary vertex.
        /// </summary>
        public override string GetPersistentDataIgnoreValidity()
        {
            var data = base.GetPersistentData();

            List<UnitPoint> list = m_PointList;

            foreach (UnitPoint pntPoint in list)
            {
                data += "|" + pntPoint.GetPersistentData();
            }

            return data;
        }

        /// <summary>
        /// Needs at least two vertices to draw a closed outline, and fills it with 32-alpha colour.
        /// It then draws the layer number (SortId + 1) at the centre, and outlines and vertex nodes
        /// when selected or highlighted.
        /// </summary>
        protected override void Draw(GraphicEditor editor, Graphics graphics, RectangleF unitrect)
        {
            if (m_PointList.Count > 0)
            {
                Color color = Color;

                // An invalid outline is drawn red only while its layer is enabled.
                if (!m_IsConvex && Layer.Enabled)
                {
                    color = Color.Red;
                }

                PointF[] list = null;

                if (m_PointList.Count > 1)
                {
                    list = new PointF[m_PointList.Count];
                    for (int num = 0; num < m_PointList.Count; num++)
                    {
                        list[num] = m_PointList[num].Point;
                    }
                }
                if (list != null)
                {
                    Pen pen = editor.CreatePen(color, Width);
                    // The cast truncates, so a small label at low zoom becomes 0 and the label is
                    // skipped. For example, 20 × 0.04 = 0.8 gives 0.
                    Int32 fontheight = (Int32)(m_FontHeight * editor.Model.Zoom);
                    pen.EndCap = LineCap.Round;
                    pen.StartCap = LineCap.Round;

                    graphics.DrawPolygon(pen, list);
                    using (Brush brush = new SolidBrush(Color.FromArgb(32, color)))
                    {
                        graphics.FillPolygon(brush, list);
                    }

                    if (fontheight > 0)
                    {
                        // The centre is mapped to page coordinates and the transform cleared, so
                        // the text size depends only on fontheight. The saved transform is
                        // restored afterwards.
                        Matrix oldTransform = graphics.Transform;

                        var paground = new PointF[] { m_CenterPoint };
                        graphics.TransformPoints(CoordinateSpace.Page, CoordinateSpace.World, paground);
                        graphics.ResetTransform();

                        using (Font font = new Font(editor.Font.FontFamily, fontheight))
                        {
                            using (Brush brush = new SolidBrush(Color.FromArgb(100, color)))
                            {
                                graphics.DrawString((Layer.SortId + 1).ToString(), font, brush, paground[0], m_StringFormat);
                            }
                        }

                        graphics.Transform = oldTransform;
                    }
                }

                if (Selected)
                {
                    if (list != null && editor.SelectedPen != null)
                    {
                        graphics.DrawPolygon(editor.SelectedPen, list);
                    }

                    // Every vertex node is drawn, with the indices in m_SelectedPointList
                    // highlighted.
                    for (Int32 i = 0; i < m_PointList.Count; i++)
                        DrawNode(editor, graphics, i, m_SelectedPointList.Contains(i), false);
                }
                else
                {
                    if (list != null && Highlighted && editor.HighlightedPen != null) graphics.DrawPolygon(editor.HighlightedPen, list);
                }
            }
        }

        public override String Id
        {
            get { return CDRAWOBJECT_POLYGON; }
        }

        /// <summary>
        /// Deselecting also drops any vertex selection.
        /// </summary>
        public override Boolean Selected
        {
            get
            {
                return (base.Selected);
            }

            set
            {
                base.Selected = value;
                if (!value)
                {
                    m_SelectedPointList.Clear();
                }
            }
        }


        public override Boolean Highlighted
        {
            get
            {
                return base.Highlighted;
            }
            set
            {
                base.Highlighted = value;
                if (!value)
                {
                    m_SelectedPointList.Clear();
                }
            }
        }

        public override DrawObjectBase Clone()
        {
            Polygon poly = new Polygon();
            poly.Copy(this);
            return (poly);
        }

        /// <summary>
        /// Casts to Polygon, so a different DrawObjectBase throws InvalidCastException. The points
        /// go through the PointList setter, which reruns CheckConvex and OnDataChanged. m_InsertPos
        /// and m_NewFlag are not copied.
        /// </summary>
        protected override void Copy(DrawObjectBase acopy)
        {
            Polygon polygon = (Polygon)acopy;
            base.Copy(acopy);
            m_SelectedPointList = new List<int>(polygon.m_SelectedPointList);
            PointList = new List<UnitPoint>(polygon.m_PointList);
        }

        public override DrawObjectBase Clone(String persistentdata)
        {
            return new Polygon(this, persistentdata);
        }

        /// <summary>
        /// Returns RectangleF.Empty for fewer than three vertices; otherwise returns the
        /// axis-aligned box of all vertices.
        /// </summary>
        public override RectangleF GetBoundingRect(GraphicEditor editor)
        {
            var rectangle = RectangleF.Empty;
            if (m_PointList.Count > 2)
            {
                Single minX = Single.MaxValue;
                Single minY = Single.MaxValue;
                Single maxX = Single.MinValue;
                Single maxY = Single.MinValue;

                foreach (UnitPoint point in m_PointList)
                {
                    if (point.X < minX)
                        minX = (Single)point.X;
                    if (point.X > maxX)
                        maxX = (Single)point.X;

                    if (point.Y < minY)
                        minY = (Single)point.Y;
                    if (point.Y > maxY)
                        maxY = (Single)point.Y;
                }

                rectangle = new RectangleF(new PointF(minX, minY), new SizeF(maxX - minX, maxY - minY));
            }

            return rectangle;
        }

        public override Boolean PointInObject(GraphicEditor editor, UnitPoint point)
        {
            Boolean flag = false;
            if (m_PointList.Count > 2)
            {
                flag = HitUtil.PointInPolygon(point, m_PointList) > 0;
            }
            return flag;
        }

        /// <summary>
        /// With anyPoint, it is true if any edge, including the closing edge from the last vertex
        /// back to vertex 0, crosses rect. Otherwise the whole bounding box must lie inside rect.
        /// </summary>
        public override Boolean ObjectInRectangle(GraphicEditor editor, UnitRectangle rect, Boolean anyPoint)
        {
            Boolean flag = false;
            if (m_PointList.Count > 2)
            {
                if (anyPoint)
                {
                    UnitPoint p = m_PointList[0];
                    for (int i = 1; i < m_PointList.Count; i++)
                    {
                        flag = HitUtil.LineIntersectWithRect(p, m_PointList[i], rect);
                        if (flag)
                        {
                            break;
                        }
                        p = m_PointList[i];
                    }
                    if (!flag)
                    {
                        flag = HitUtil.LineIntersectWithRect(p, m_PointList[0], rect);
                    }
                }
                else
                {
                    RectangleF boundingRect = GetBoundingRect(editor);
                    flag = rect.Rect.Contains(boundingRect);
                }
            }
            return flag;
        }

        /// <summary>
        /// Indexes the last vertex, so an empty list throws ArgumentOutOfRangeException.
        /// </summary>
        public override UnitPoint RepeatStartingPoint
        {
            get { return m_PointList[m_PointList.Count - 1]; }
        }

        /// <summary>
        /// Works only for 3 to 32 vertices. A rectangle selects every vertex inside it; failing
        /// that, the first vertex within ThresholdWidth of point is taken alone.
        /// </summary>
        public override NodePointBase NodePoint(GraphicEditor editor, UnitPoint point, UnitRectangle rect)
        {
            NodePointBase nodePoint = null;
            if (m_PointList.Count > 2 && m_PointList.Count <= CMAXPOINTS)
            {
                if (rect != null)
                {
                    var list = new List<int>();
                    for (int i = 0; i < m_PointList.Count; i++)
                    {
                        UnitPoint p = m_PointList[i];
                        if (rect.Contains(p))
                        {
                            list.Add(i);
                        }
                    }
                    if (list.Count > 0)
                    {
                        nodePoint = new PolygonNodeList(this, list);
                    }
                }
                if (nodePoint == null)
                {
                    Single threadhold = ThresholdWidth(editor);
                    for (int i = 0; i < m_PointList.Count; i++)
                    {
                        UnitPoint p = m_PointList[i];
                        if (HitUtil.CircleHitPoint(p, threadhold, point))
                        {
                            var list = new List<int>();
                            list.Add(i);
                            nodePoint = new PolygonNodeList(this, list);
                            break;
                        }
                    }
                }
            }
            return nodePoint;
        }

        public override NodePointBase NodePointAll(GraphicEditor editor)
        {
            NodePointBase nodePoint = null;
            if (m_PointList.Count > 2)
            {
                var list = new List<int>();
                for (int i = 0; i < m_PointList.Count; i++)
                {
                    list.Add(i);
                }
                nodePoint = new PolygonNodeList(this, list);
            }
            return nodePoint;
        }

        /// <summary>
        /// Returns null when every vertex is already selected.
        /// </summary>
        public override NodePointBase NodePointUnselected(GraphicEditor editor)
        {
            NodePointBase nodePoint = null;
            if (m_PointList.Count > 2)
            {
                var list = new List<int>();
                for (int i = 0; i < m_PointList.Count; i++)
                {
                    if (!m_SelectedPointList.Contains(i))
                    {
                        list.Add(i);
                    }
                }
                if (list.Count > 0)
                {
                    nodePoint = new PolygonNodeList(this, list);
                }
            }
            return nodePoint;
        }

        /// <summary>
        /// Each vertex is read, shifted and stored back, which a value-type element requires.
        /// </summary>
        public override void Move(UnitPoint offset)
        {
            for (int i = 0; i < m_PointList.Count; i++)
            {
                UnitPoint point = m_PointList[i];
                point.X += offset.X;
                point.Y += offset.Y;
                m_PointList[i] = point;
            }
        }

        /// <summary>
        /// Fewer than three vertices counts as deleted; this includes the empty list that Finish
        /// leaves for short polygons.
        /// </summary>
        public override Boolean IsDeleted()
        {
            return (m_PointList.Count < 3);
        }

        public override Boolean IsValid
        {
            get { return (m_IsConvex); }
        }

        #region ISerialize 成员

        /// <summary>
        /// The element is named "line"; XmlUtil.WriteProperties writes the properties inside it.
        /// </summary>
        public void GetObjectData(XmlWriter wr)
        {
            wr.WriteStartElement("line");

            XmlUtil.WriteProperties(this, wr);

            wr.WriteEndElement();
        }

        public void AfterSerializedIn()
        {
        }

        #endregion

        /// <summary>
        /// The newnode argument is ignored; it is recomputed as true only for the temporary vertex
        /// at m_InsertPos + 1.
        /// </summary>
        protected virtual void DrawNode(GraphicEditor editor, Graphics graphics, Int32 position, Boolean highlight, Boolean newnode)
        {
            newnode = (m_InsertPos >= 0 && m_InsertPos + 1 == position);
            DrawObjectBase.DrawNode(editor, graphics, m_PointList[position], highlight, newnode);
        }

        /// <summary>
        /// True while another vertex can still be added under the 32 limit.
        /// </summary>
        public override Boolean IsEnhanceable
        {
            get { return (m_PointList.Count < CMAXPOINTS); }
        }

        /// <summary>
        /// 结束多边形的绘制
        /// </summary>
        /// <returns>返回多边形是否为有效的凸多边形. 点数小于三的无效多边形会被忽略,剩余的无效多边型会重置为上一次绘制的最后一个有效凸多边形.</returns>
        public override Boolean Finish()
        {
            Boolean result = false;
            if (m_InsertPos >= 0)
            {
                // Removes the temporary vertex before judging the result, so only committed
                // vertices count.
                PointList.RemoveAt(m_InsertPos + 1);
            }
            m_InsertPos = -1;
            if (m_PointList.Count >= 3)
            {
                CheckConvex();
                result = m_IsConvex;

                if (!m_IsConvex)
                {
                    // Goes through the setter, so validity, the label and OnDataChanged are all
                    // recomputed for the restored outline.
                    PointList = m_ValidPointList;
                }
            }
            else
            {
                // Fewer than three vertices clears the polygon and reports success, leaving
                // IsDeleted true.
                m_PointList.Clear();
                result = true;
            }

            return result;
        }
    }
}
