  /*
   * Background layer of the radar editor. It owns the radar-line, radar-point and grid-line chart
   * elements, paints them in list order on every layer draw, and offers grid snapping. It listens
   * to the shared ChartRadarParameter's Changed event and, on each change, shows either the point
   * element or the line element depending on PointDrawMode. CartesianGrid and PolarGrid pass
   * straight through to the grid element. Dispose releases the elements and removes the event
   * handler.
   */
  using System;
using System.Collections.Generic;
using SELBERO.PF.VDM2000.General;
using SELBERO.GraphicEditor.Layers;
using System.Drawing;
using SELBERO.GraphicEditor;
using SELBERO.GraphicEditor.Utils;
using SELBERO.GraphicEditor.DrawTools;
using SELBERO.GraphicEditor.Interfaces;

namespace SELBERO.PF.VDM2000.R2000GraphicEditor
{
    public class R2000GridLayer : BaseLayer
    {
        private const string CID = "R2000GridLayer";
        
        /// <summary>
        /// Paint order is radar lines, radar points, then grid lines, so the grid is drawn last,
        /// over the radar data.
        /// </summary>
        private List<ChartBaseElement> m_ControlList;
        private ChartGridLines m_GridLines;
        private ChartBaseElement m_RadarPoints;
        private ChartBaseElement m_RadarLines;
        private ChartRadarParameter m_ChartRadarParameter;
        /// <summary>
        /// Snap step in model units; a value of 1 or less switches snapping off.
        /// </summary>
        private int m_SnapGridSpacingMM;
        public R2000GridLayer(ChartRadarParameter chartradarparameter) : base(CID, "R2000GridLayer")
        {
            Color color = Color.FromArgb(0, 153, 102);
            m_ControlList = new System.Collections.Generic.List<ChartBaseElement>();
            m_GridLines = new ChartGridLines(Color.FromArgb(128, 128, 128), Color.LightPink, color);
            m_ChartRadarParameter = chartradarparameter;
            // This subscription keeps the layer reachable from the parameter object until Dispose
            // removes it.
            m_ChartRadarParameter.Changed += new EventHandler(ChartRadarParameter_Changed);
            m_RadarLines = new ChartRadarLines(m_ChartRadarParameter);
            m_ControlList.Add(m_RadarLines);
            m_RadarPoints = new ChartRadarPoints(m_ChartRadarParameter);
            
            m_ControlList.Add(m_RadarPoints);
            m_ControlList.Add(m_GridLines);
        }
        protected override bool Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_ControlList!=null)
                {
                    foreach (ChartBaseElement cbe in m_ControlList)
                    {
                        cbe.Dispose();
                    }
                    m_ControlList.Clear();
                }
            }
            if (m_ChartRadarParameter != null)
            {
                // Removing with a new delegate instance works because delegate removal matches on
                // target and method.
                m_ChartRadarParameter.Changed -= new EventHandler(ChartRadarParameter_Changed);
            }
            m_ChartRadarParameter = null;
            m_GridLines = null;
            m_ControlList = null;
            return true;
        }
        public int SnapGridSpacingMM { get { return m_SnapGridSpacingMM; } set { m_SnapGridSpacingMM = value; } }
        public bool CartesianGrid
        {
            set
            {
                m_GridLines.CartesianGrid = value;
            }
            get
            {
                return m_GridLines.CartesianGrid;
            }
        }
        public bool PolarGrid
        {
            set
            {
                m_GridLines.PolarGrid = value;
            }
            get
            {
               return  m_GridLines.PolarGrid;
            }
        }
        private void ChartRadarParameter_Changed(object sender, EventArgs e)
        {
            enumPointDrawMode pointdrawmode = m_ChartRadarParameter.PointDrawMode;
            // Any mode other than OnlyPoints shows the lines instead, so after this handler runs
            // exactly one of the two elements is visible.
            if (pointdrawmode == enumPointDrawMode.OnlyPoints)
            {
                m_RadarPoints.Visible = true;
                m_RadarLines.Visible = false;
            }
            else
            {
                m_RadarPoints.Visible = false;
                m_RadarLines.Visible = true;
            }

        }

        public override SnapPointBase SnapPoint(SELBERO.GraphicEditor.GraphicEditor editor, UnitPoint point, List<DrawObjectBase> otherobj)
        {
            SnapPointBase snappoint = null;
            if (m_SnapGridSpacingMM>1)
            {
                UnitPoint snappingpoint = new UnitPoint();
                // Rounds each coordinate to the nearest multiple of the spacing. With spacing 5, X
                // 12.6 becomes 2.52, then 3, then 15. Math.Round sends midpoints to even, so 12.5
                // becomes 10.
                snappingpoint.X = (float)Math.Round(point.X / m_SnapGridSpacingMM) * m_SnapGridSpacingMM;
                snappingpoint.Y = (float)Math.Round(point.Y / m_SnapGridSpacingMM) * m_SnapGridSpacingMM;
                snappoint = new GridSnapPoint(editor, snappingpoint);
            }
            // Null when snapping is off.
            return snappoint;
        }

        protected override void Draw(SELBERO.GraphicEditor.GraphicEditor canvas, System.Drawing.Graphics graphics, System.Drawing.RectangleF unitrect)
        {
            foreach (ChartBaseElement cbe in m_ControlList)
            {
                // Each element is painted through the static ChartBaseElement.Draw at (0,0), with
                // the full client width and height.
                ChartBaseElement.Draw(canvas.Model, graphics, 0, 0, canvas.ClientRectangle.Width, canvas.ClientRectangle.Height, cbe);
            }
         }
    }
}
