namespace SELBERO.GraphicEditor.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// A screen rectangle (e.g. the rubber band) taken into model units. With a rotated view its
    /// corners form a rotated rectangle; Rect is their bounding box, Contains tests the exact area.
    /// </summary>
    public class UnitRectangle
    {
        private List<UnitPoint> m_Corners;
        private RectangleF m_Rect;

        public UnitRectangle(GraphicEditor editor, Rectangle screenrect)
        {
            m_Corners = new List<UnitPoint>();
            m_Corners.Add(editor.ToUnit(new Point(screenrect.Left, screenrect.Top)));
            m_Corners.Add(editor.ToUnit(new Point(screenrect.Right, screenrect.Top)));
            m_Corners.Add(editor.ToUnit(new Point(screenrect.Right, screenrect.Bottom)));
            m_Corners.Add(editor.ToUnit(new Point(screenrect.Left, screenrect.Bottom)));

            double minx = double.MaxValue, miny = double.MaxValue, maxx = double.MinValue, maxy = double.MinValue;
            foreach (UnitPoint p in m_Corners)
            {
                minx = Math.Min(minx, p.X);
                miny = Math.Min(miny, p.Y);
                maxx = Math.Max(maxx, p.X);
                maxy = Math.Max(maxy, p.Y);
            }
            m_Rect = RectangleF.FromLTRB((float)minx, (float)miny, (float)maxx, (float)maxy);
        }

        /// <summary>
        /// Bounding box in units.
        /// </summary>
        public RectangleF Rect
        {
            get { return m_Rect; }
        }

        /// <summary>
        /// The four corners in units, in order around the rectangle.
        /// </summary>
        internal List<UnitPoint> Corners
        {
            get { return m_Corners; }
        }

        public bool Contains(UnitPoint point)
        {
            return HitUtil.PointInPolygon(point, m_Corners) > 0;
        }
    }
}
