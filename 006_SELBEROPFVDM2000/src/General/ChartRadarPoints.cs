/*
 * Draws every point of the current scan as a filled dot centred on its position, using the same
 * centre, rotation and zoom transform as the line view. Dot colours follow the same rules as the
 * line view: reflector colour at or above the threshold, otherwise the amplitude colour or the
 * distance colour. Invalid points are drawn in the invalid colour only when they are to be shown.
 */
using System.Runtime.InteropServices;
using System.Drawing;

using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Xml.Serialization;

using SELBERO.DTM.General;
using SELBERO.GraphicEditor.Interfaces;

namespace SELBERO.PF.VDM2000.General
{
    [ComVisible(false)]
    public class ChartRadarPoints : ChartBaseElement
    {
        /// <summary>
        /// Shared settings and data object; it is set to null on Dispose, which makes Draw a no-op.
        /// </summary>
        private ChartRadarParameter m_Parameter;

        public ChartRadarPoints(ChartRadarParameter parameter)
            : base(0, 0)
        {
            m_Parameter = parameter;
        }

        protected override bool Dispose(bool disposing)
        {
            m_Parameter = null;
            return true;
        }

        /// <summary>
        /// Brushes for the fixed colours are created once per call; echo-scale dots get a temporary
        /// brush per point, which is disposed right after filling.
        /// </summary>
        protected override void Draw(IModelDisplayArea area, Graphics gr, int x, int y)
        {
            if (m_Parameter != null && m_Parameter.PointList != null && m_Parameter.PointList.Count > 0)
            {
                Size areaSize = area.AreaSize;
                int reflectorthreshold = m_Parameter.EchoReflectorAmplitude;
                bool echoscale = m_Parameter.ShowEchoScale;

                Brush normalBrush = new SolidBrush(m_Parameter.DistanceColor);
                Brush reflectBrush = new SolidBrush(m_Parameter.ReflectorColor);

                float half = m_Parameter.DrawPointWidth / 2;

                Brush invalidBrush = new SolidBrush(m_Parameter.InvalidDistanceColor);

                gr.TranslateTransform(areaSize.Width / 2.0f + area.CenterOffset.X,
                                      areaSize.Height / 2.0f + area.CenterOffset.Y);
                gr.RotateTransform((float)area.RotationAngle);
                gr.ScaleTransform(area.Zoom, area.Zoom);

                foreach (ScanPoint sp in m_Parameter.PointList)
                {
                    if (sp.Valid)
                    {
                        Brush pe = null;
                        Brush tmpbrush = null;
                        // A threshold of 0, meaning reflector display is off, sends every valid
                        // point to the amplitude or distance colour.
                        if (reflectorthreshold == 0 || sp.Amplitude < reflectorthreshold)
                        {
                            if (echoscale)
                            {
                                tmpbrush = new SolidBrush(m_Parameter.GetAmplitudeColor(sp.Amplitude));
                                pe = tmpbrush;
                            }
                            else
                            {
                                pe = normalBrush;
                            }
                        }
                        else
                        {
                            pe = reflectBrush;
                        }
                        gr.FillEllipse(pe, sp.Point.X - half, sp.Point.Y - half,
                            m_Parameter.DrawPointWidth, m_Parameter.DrawPointWidth);
                        if (tmpbrush != null)
                        {
                            tmpbrush.Dispose();
                        }
                    }
                    else if (m_Parameter.ShowInvalidScanPoints)
                    {
                        gr.FillEllipse(invalidBrush, sp.Point.X - half, sp.Point.Y - half,
                            m_Parameter.DrawPointWidth, m_Parameter.DrawPointWidth);
                    }
                }
                reflectBrush.Dispose();
                normalBrush.Dispose();
                invalidBrush.Dispose();
                // Leaves the Graphics at the identity transform instead of the caller's previous
                // one.
                gr.ResetTransform();
            }
        }
    }
}
