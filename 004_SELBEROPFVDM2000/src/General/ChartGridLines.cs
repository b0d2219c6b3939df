  /*
   * Paints the chart background: two axes through the display centre, an optional polar grid of
   * radial lines and circles, an optional square grid, and a filled arrow marker at the origin.
   * Draw translates the Graphics to the area centre plus CenterOffset. When RotateCoordinateSystem
   * is set, it rotates before drawing axes and grid, so they turn with the view. Otherwise it
   * rotates only before the marker, so the grid stays aligned with the screen. No scale is
   * applied, so the 50-unit grid spacing is in device pixels. The transform is reset at the end.
   */
  using System;
using System.Collections.Generic;

namespace SELBERO.PF.VDM2000.General
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ChartGridLines : ChartBaseElement
    {
        private bool m_CartesianGrid;
        private bool m_PolarGrid;
        /// <summary>
        /// Unit direction vectors, each drawn as a full line through the origin, so one vector also
        /// covers the opposite direction.
        /// </summary>
        private System.Collections.Generic.List<System.Drawing.PointF> m_AnglePoints;
        private System.Drawing.Color m_GridColor = System.Drawing.Color.Empty;
        private System.Drawing.Color m_AxisColor = System.Drawing.Color.Empty;
        private System.Drawing.Color m_DeviceColor = System.Drawing.Color.Empty;
        public ChartGridLines(System.Drawing.Color axiscolor, System.Drawing.Color gridcolor, System.Drawing.Color devicecolor) : base(0, 0)
        {
            m_AxisColor = axiscolor;
            m_GridColor = gridcolor;
            m_DeviceColor = devicecolor;
            m_AnglePoints = new List<System.Drawing.PointF>();
            // Angles 0 and 90 are skipped because those directions coincide with the axes; the
            // loop bound excludes 180, which leaves 16 vectors (10 to 170 without 90).
            for (int i = 0; i < 180; i += 10)
            {
                if (i == 0)
                    continue;
                if (i == 90)
                    continue;
                float angle = (float)Math.PI * i / 180;
                m_AnglePoints.Add(new System.Drawing.PointF((float)Math.Cos(angle), (float)Math.Sin(angle)));
            }
        }
        /// <summary>
        /// Holds no disposable resources; the pens and brush are created and released inside Draw.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            return true;
        }

        public bool CartesianGrid
        {
            get { return m_CartesianGrid; }
            set { m_CartesianGrid = value; }
        }
        public bool PolarGrid
        {
            get { return m_PolarGrid; }
            set { m_PolarGrid = value; }
        }
        public System.Drawing.Color AxisColor { get { return m_AxisColor; } }
        protected override void Draw(SELBERO.GraphicEditor.Interfaces.IModelDisplayArea area, System.Drawing.Graphics gr, int x, int y)
        {
            System.Drawing.Pen pen = null;
            System.Drawing.Brush brush = null;
            System.Drawing.Size areasize = area.AreaSize;
            float spacing;
            float radi;
            float xradi = 0;
            float yradi = 0;
            float xmaxradi = areasize.Width / 2;
            float ymaxradi = areasize.Height / 2;
            float neg_xradi = 0;
            float neg_yradi = 0;
            float neg_xmaxradi = 0;
            float neg_ymaxradi = 0;
            System.Drawing.Color color = System.Drawing.Color.FromArgb(0, 153, 102);
            float gridspace = 50;
            // Das Koordinatensystem ins den Mittelpunkt des Bildes verschieben
            gr.TranslateTransform(areasize.Width / 2f + area.CenterOffset.X, areasize.Height / 2f + area.CenterOffset.Y);
            if (area.RotateCoordinateSystem)
            {
                // When the grid rotates, the axes must reach the screen corners at any angle, so
                // every extent becomes the half-diagonal plus the larger absolute offset. For an
                // 800x600 area the half-diagonal is 500; with offset (30,-50) the extent is 550.
                float diameter = (float)Math.Sqrt(Math.Pow(xmaxradi, 2) + Math.Pow(ymaxradi, 2));
                xradi = diameter +Math.Max(Math.Abs(area.CenterOffset.X), Math.Abs(area.CenterOffset.Y));
                yradi = xradi;
                neg_xradi = -xradi;
                neg_yradi = -yradi;
                xmaxradi = xradi;
                ymaxradi = yradi;
                gr.RotateTransform((float)area.RotationAngle);
            }
            else
            {
                // Without rotation, the axis ends are the distances from the shifted origin to the
                // area edges. For width 800 and offset X 30, xradi is 400-30=370 and neg_xradi is
                // 370-800+0=-430, matching an origin 430 pixels from the left edge.
                xradi = xmaxradi - area.CenterOffset.X;
                yradi = ymaxradi - area.CenterOffset.Y;
                neg_xradi = xradi - areasize.Width + ((areasize.Width - (2 * xmaxradi)));
                neg_yradi = yradi - areasize.Height + ((areasize.Height - (2 * ymaxradi)));
                // These larger bounds size the grids only; for width 800 and offset X 30 the
                // result is 830.
                xmaxradi = (area.CenterOffset.X <= 0) ? areasize.Width - (area.CenterOffset.X) : areasize.Width + area.CenterOffset.X;
                ymaxradi = (area.CenterOffset.Y <= 0) ? areasize.Height - (area.CenterOffset.Y) : areasize.Height + area.CenterOffset.Y;
            }
            pen = new System.Drawing.Pen(m_AxisColor);
            gr.DrawLine(pen, 0, neg_yradi, 0, yradi);
            gr.DrawLine(pen, neg_xradi, 0, xradi, 0);
            pen.Dispose();
            pen = new System.Drawing.Pen(m_GridColor);
            // Winkel-Linien
            if (m_PolarGrid)
            {
                // Radial lines and circles extend to the diagonal of the x/y bounds plus one grid
                // step. The circles start at radius 50 and grow by 50 while they are below that
                // bound; at least one circle is always drawn.
                float max_radi = (float)Math.Sqrt(Math.Pow(xmaxradi, 2) + Math.Pow(ymaxradi, 2)) + gridspace;
                spacing = gridspace;
                radi = spacing;
                foreach (System.Drawing.PointF p in m_AnglePoints)
                {
                    float x2 = p.X * max_radi;
                    float y2 = p.Y * max_radi;
                    gr.DrawLine(pen, -x2, -y2, x2, y2);
                }
                // Kreise
                do
                {
                    gr.DrawEllipse(pen, -radi, -radi, 2 * radi, 2 * radi);
                    radi += spacing;
                } while (radi < max_radi);
            }
            if (m_CartesianGrid)
            {
                // Lines are drawn in mirrored pairs at ±50, ±100 …, never at 0, so the axes drawn
                // earlier are not overdrawn in the grid colour.
                float max_radi = (float)Math.Sqrt(Math.Pow(xmaxradi, 2) + Math.Pow(ymaxradi, 2)) + gridspace;
                // Vertikale Linien
                spacing = gridspace;
                radi = spacing;
                do
                {
                    gr.DrawLine(pen, -radi, -max_radi, -radi, max_radi);
                    gr.DrawLine(pen, radi, -max_radi, radi, max_radi);
                    radi += spacing;
                } while (radi < max_radi);
                // Querlinien
                radi = spacing;
                do
                {
                    gr.DrawLine(pen, -max_radi, -radi, max_radi, -radi);
                    gr.DrawLine(pen, -max_radi, radi, max_radi, radi);
                    radi += spacing;
                } while (radi < max_radi);
            }
            pen.Dispose();
            // TransformationCoordinaten in die Richtung ausrichten wie im Graphic bzw. Model
            if (!area.RotateCoordinateSystem)
            {
                gr.RotateTransform((float)area.RotationAngle);
            }
            brush = new System.Drawing.SolidBrush(m_DeviceColor);
            {
                // Arrow pointing along +X, 54 units long and 32 wide, drawn at the origin in
                // device pixels; the first vertex is repeated to close the outline.
                System.Drawing.PointF[] polygon = new System.Drawing.PointF[]
                {
                    new System.Drawing.PointF(30, 0),
                    new System.Drawing.PointF(-24, 16),
                    new System.Drawing.PointF(-12, 0),
                    new System.Drawing.PointF(-24, -16),
                    new System.Drawing.PointF(30, 0),
                };
                gr.FillPolygon(brush, polygon);
                brush.Dispose();
            }
            gr.ResetTransform();
        }
    }

}
