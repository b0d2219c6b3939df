  /*
   * Draws one numbered detection field of the radar chart as an outlined, lightly filled polygon,
   * with its 1-based index written near the centre. Each call to Draw fetches the field string
   * from the shared ChartRadarParameter. The string is parsed into vertices, a centre point and a
   * label size only when it differs from the last one seen. The polygon is drawn in model
   * coordinates through translate, rotate and scale transforms on the Graphics. The label position
   * is then mapped to device space and the transform is reset, so the text is drawn upright and
   * unscaled.
   */
  using System;

namespace SELBERO.PF.VDM2000.General
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ChartDetectionField : ChartBaseElement
    {
        private int m_FieldIndex;
        /// <summary>
        /// Cached copy of the last string returned by GetFieldData; Draw compares against it so an
        /// unchanged field is not parsed again.
        /// </summary>
        private string m_FieldData = "";
        private ChartRadarParameter m_ChartParameter;
        /// <summary>
        /// Polygon vertices in model units, or null when the current field string is empty or has
        /// no vertex part; null suppresses all drawing for this field.
        /// </summary>
        private System.Drawing.PointF[] m_Points;
        private System.Drawing.PointF m_CenterPoint = System.Drawing.PointF.Empty;
        private System.Drawing.Font m_Font;
        private System.Drawing.StringFormat m_StringFormat;
        /// <summary>
        /// Label height in model units, half the side of the first centred square that no longer
        /// fits inside the polygon; it is multiplied by the zoom at draw time.
        /// </summary>
        private double m_FontHeight;
        private int m_ColorValue;
        /// <summary>
        /// Only the font's family is used; a new font with a zoom-dependent size is built on each
        /// Draw. Both alignments are centred, so the middle of the label sits on the polygon
        /// centre.
        /// </summary>
        public ChartDetectionField(int fieldindex, ChartRadarParameter chartparameter, System.Drawing.Font font) : base(0, 0)
        {
            m_FieldIndex = fieldindex;
            m_ChartParameter = chartparameter;
            m_Font = font;
            m_StringFormat = new System.Drawing.StringFormat();
            m_StringFormat.Alignment = System.Drawing.StringAlignment.Center;
            m_StringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
        }
        /// <summary>
        /// Drops the references to the shared parameter object and the passed-in font without
        /// disposing either of them.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            m_ChartParameter = null;
            m_Font = null;
            return true;
        }
        public int ColorValue
        {
            get { return m_ColorValue; }
            set { m_ColorValue = value; }
        }
        protected override void Draw(SELBERO.GraphicEditor.Interfaces.IModelDisplayArea area, System.Drawing.Graphics gr, int x, int y)
        {
            if ((m_ChartParameter != null) && (m_ChartParameter.ShowFields))
            {
                string fieldata = m_ChartParameter.GetFieldData(m_FieldIndex);
                if (m_FieldData != fieldata)
                {
                    // Reset first, so that an empty or vertex-less new string leaves the field
                    // undrawn instead of keeping the previous polygon.
                    m_Points = null;
                    m_FieldData = fieldata;
                    if (fieldata != "")
                    {
                        // Parts are separated by '|'. The first part is skipped, and each
                        // following part is parsed by UnitPoint's string constructor as one
                        // vertex; a string with four parts yields three vertices.
                        string[] Pointstring = fieldata.Split('|');
                        // At least one vertex is needed; a string without '|' leaves m_Points
                        // null.
                        if (Pointstring.Length>1)
                        {
                            System.Collections.Generic.List<SELBERO.GraphicEditor.Utils.UnitPoint> polygon=new System.Collections.Generic.List<SELBERO.GraphicEditor.Utils.UnitPoint>();
                            m_Points = new System.Drawing.PointF[Pointstring.Length - 1];
                            for (int i = 0; i < Pointstring.Length-1; i++)
                            {
                                SELBERO.GraphicEditor.Utils.UnitPoint p = new SELBERO.GraphicEditor.Utils.UnitPoint(Pointstring[i + 1]);
                                polygon.Add(p);
                                m_Points[i] = p.Point;
                            }
                            m_CenterPoint = SELBERO.GraphicEditor.Utils.HitUtil.PolygonCenterPoint(polygon).Point;
                            System.Drawing.RectangleF rect = new System.Drawing.RectangleF(m_CenterPoint.X, m_CenterPoint.Y, 0, 0);
                            // Grows a square around the centre by 10 units per side on each pass
                            // (20, 40, 60 wide …) until it no longer lies inside the polygon. The
                            // body runs at least once, so the label height is at least 10. For
                            // example, if 40 fits but 60 does not, the height is 60 and
                            // m_FontHeight is 30.
                            do
                            {
                                rect.Inflate(10, 10);
                            } while (SELBERO.GraphicEditor.Utils.HitUtil.RectangleInPolygon(rect, polygon));
                            m_FontHeight = rect.Height / 2;
                        }
                    }
                }
                if (m_Points!=null)
                {
                    System.Drawing.Color fieldcolor = System.Drawing.Color.Empty;
                    System.Drawing.Size areasize = area.AreaSize;
                    // Codes 1, 2, 3 and 5 use the same RGB values that ChartLED uses for those
                    // codes; any other value draws gray.
                    switch (m_ColorValue) 
                    {
                        case 1:
                            fieldcolor = System.Drawing.Color.FromArgb(230, 230, 0);
                            break;
                        case 2:
                            fieldcolor = System.Drawing.Color.FromArgb(0, 255, 0);
                            break;
                        case 3:
                            fieldcolor = System.Drawing.Color.FromArgb(80, 80, 255);
                            break;
                        case 5:
                            fieldcolor = System.Drawing.Color.FromArgb(255, 0, 0);
                            break;
                        default:
                            fieldcolor = System.Drawing.Color.Gray;
                            break;
                    }
                    // Transformationskoordinaten um den gleichen Wert verschieben wie im Graphic bzw. Model
                    gr.TranslateTransform(areasize.Width / 2f + area.CenterOffset.X, areasize.Height / 2f + area.CenterOffset.Y);
                    // TransformationCoordinaten in die Richtung ausrichten wie im Graphic bzw. Model
                    gr.RotateTransform((float)area.RotationAngle);
                    // TransformationCoordinaten um den Zoomfaktor ziehen
                    gr.ScaleTransform(area.Zoom, -area.Zoom); // Koordinatensystem wird invertiert
                    //Farbe zeichnen
                    using (System.Drawing.Pen p = new System.Drawing.Pen(fieldcolor, 1 / area.Zoom))
                    {
                        // The pen width of 1/Zoom keeps the outline about one device pixel wide
                        // after the scale transform.
                        p.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                        p.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                        gr.DrawPolygon(p, m_Points);
                    }
                    // Alpha 32 out of 255 gives a mostly transparent fill in the outline colour.
                    using (System.Drawing.Brush b = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(32, fieldcolor))) 
                    {
                        gr.FillPolygon(b, m_Points);
                    }
                    System.Drawing.PointF[] centerscreenpoint = new System.Drawing.PointF[1] { m_CenterPoint };
                    // Converts the model-space centre through the current world transform before
                    // it is reset, so the label lands on the polygon but is drawn without
                    // rotation, zoom or the Y flip.
                    gr.TransformPoints(System.Drawing.Drawing2D.CoordinateSpace.Page, System.Drawing.Drawing2D.CoordinateSpace.World, centerscreenpoint);
                    gr.ResetTransform();
                    // The label scales with zoom: a height of 30 at zoom 0.5 gives 15. The cast
                    // truncates, and a result of 0 skips the label, since Font rejects a size of
                    // zero.
                    int fontheight = (int)(m_FontHeight * area.Zoom);
                    if (fontheight>0)
                    {
                        using (System.Drawing.Font f = new System.Drawing.Font(m_Font.FontFamily, fontheight))
                        {
                            using (System.Drawing.Brush tb = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(100, fieldcolor))) 
                            {
                                // The shown number is m_FieldIndex + 1, so index 0 is labelled
                                // "1".
                                gr.DrawString((m_FieldIndex + 1).ToString(), f, tb, centerscreenpoint[0], m_StringFormat);
                            }
                        }
                    }
                }
            }
        }
    }

}
