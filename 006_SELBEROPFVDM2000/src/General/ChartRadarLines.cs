/*
 * Renders the current scan held by ChartRadarParameter as a connected outline. The canvas is first
 * moved so its origin sits at the display area's centre plus its offset, then rotated and scaled.
 * Each point is joined to the one before it with a solid or gradient line. A jump in distance, or
 * an invalid point that is not shown, breaks the line, and in suppress mode an isolated point is
 * drawn as a dot instead. All the parameter object's state (points, colours, thresholds, widths)
 * is read fresh on every Draw call, so this element keeps no scan data of its own.
 */
using System;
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
    public class ChartRadarLines : ChartBaseElement
    {
        /// <summary>
        /// Shared parameter and data object that supplies the points and all drawing settings; it
        /// is set to null on Dispose, after which Draw draws nothing.
        /// </summary>
        private ChartRadarParameter m_Parameter;

        public ChartRadarLines(ChartRadarParameter parameter)
            : base(0, 0)
        {
            m_Parameter = parameter;
        }

        /// <summary>
        /// Drops the reference to the shared parameter object without disposing it, and always
        /// reports success.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            m_Parameter = null;
            return true;
        }

        /// <summary>
        /// Draws only when a non-empty point list exists. The x and y arguments are not used,
        /// because point positions come from ScanPoint.Point in the transformed coordinate system.
        /// GDI pens and brushes are created per call and disposed at the end.
        /// </summary>
        protected override void Draw(IModelDisplayArea area, Graphics gr, int x, int y)
        {
            if (m_Parameter != null && m_Parameter.PointList != null && m_Parameter.PointList.Count > 0)
            {
                Size areaSize = area.AreaSize;
                bool connectPoint = false;
                Pen pp = null;
                Pen normalp = null;
                Pen colorp = null;
                Pen invalidPen = null;
                Pen reflectP = null;
                ScanPoint lastp = null;
                ScanPoint currp = null;
                ScanPoint lastvalidpoint = null;

                Color lastpColor = Color.Empty;
                Color currpColor = Color.Empty;

                Brush normalBrush = new SolidBrush(m_Parameter.DistanceColor);
                Brush reflectBrush = new SolidBrush(m_Parameter.ReflectorColor);
                // Dots are filled with diameter DrawPointWidth and offset by half of it, so each
                // dot is centred on its point; for example, a width of 4 gives an offset of 2.
                float half = m_Parameter.DrawPointWidth / 2;
                int i;
                ScanPoint p;

                // The order translate, rotate, scale means points are scaled first, then rotated,
                // then moved to the centre of the area, so zoom and rotation both pivot around the
                // display centre.
                gr.TranslateTransform(areaSize.Width / 2.0f + area.CenterOffset.X,
                                      areaSize.Height / 2.0f + area.CenterOffset.Y);
                gr.RotateTransform((float)area.RotationAngle);
                gr.ScaleTransform(area.Zoom, area.Zoom);

                bool showinvalid = m_Parameter.ShowInvalidScanPoints;
                int reflectorthreshold = m_Parameter.EchoReflectorAmplitude;
                bool echoscale = m_Parameter.ShowEchoScale;
                // Distance-jump suppression is active only in the ConnectPointsSuppressLongLines
                // mode; a value of 0 turns the jump test off further down.
                int deltadist = m_Parameter.PointDrawMode == enumPointDrawMode.ConnectPointsSuppressLongLines ? m_Parameter.SuppressDistanceDifference : 0;

                //Create Pens
                normalp = new Pen(m_Parameter.DistanceColor, m_Parameter.DrawPointWidth / 2);
                invalidPen = new Pen(m_Parameter.InvalidDistanceColor, m_Parameter.DrawPointWidth / 2);
                reflectP = new Pen(m_Parameter.ReflectorColor, m_Parameter.DrawPointWidth / 2);

                //Search last valid point and get its color
                for (i = m_Parameter.PointList.Count - 1; i > 0; i--)
                {
                    // The seed for the "previous point" is the last valid point in the list (or
                    // the last invalid one when invalid points are shown). The first point
                    // therefore connects back to it, which closes the outline from the end of the
                    // scan to its start.
                    p = m_Parameter.PointList[i];
                    if (p.Valid)
                    {
                        lastp = p;
                        if (echoscale)
                        {
                            lastpColor = m_Parameter.GetAmplitudeColor(p.Amplitude);
                        }
                        else
                        {
                            lastpColor = m_Parameter.DistanceColor;
                        }
                        break;
                    }
                    else if (showinvalid)
                    {
                        lastp = p;
                        lastpColor = m_Parameter.InvalidDistanceColor;
                        break;
                    }
                }
                // Despite its name, this holds the point just before the current one, whether or
                // not it is valid. It starts as the final list element so that the first point's
                // jump test compares against the end of the scan.
                lastvalidpoint = m_Parameter.PointList[m_Parameter.PointList.Count - 1];
                for (i = 0; i < m_Parameter.PointList.Count; i++)
                {
                    p = m_Parameter.PointList[i];
                    bool drawellipse = false;
                    if (p.Valid)
                    {
                        if (lastvalidpoint.Valid && deltadist > 0)
                        {
                            // Example with a suppress difference of 100: a previous distance of
                            // 2000 and a current one of 2080 connect, but 2150 (difference 150)
                            // does not, and that point becomes a stand-alone dot.
                            connectPoint = (Math.Abs((int)p.Distance - (int)lastvalidpoint.Distance) < deltadist);
                            drawellipse = !connectPoint;
                        }
                        else
                        {
                            connectPoint = true;
                        }
                        if (connectPoint)
                        {
                            currp = p;

                            if (reflectorthreshold > 0 && p.Amplitude >= reflectorthreshold)
                            {
                                currpColor = m_Parameter.ReflectorColor;
                            }
                            else if (echoscale)
                            {
                                currpColor = m_Parameter.GetAmplitudeColor(p.Amplitude);
                            }
                            else
                            {
                                currpColor = m_Parameter.DistanceColor;
                            }

                            // A segment coming from an invalid point, or starting a new run, is
                            // drawn with the invalid pen. That pen also forces a plain line below,
                            // even when the end colours differ.
                            if (showinvalid && (lastp == null || !lastp.Valid))
                            {
                                pp = invalidPen;
                            }
                            else if (reflectorthreshold > 0 && p.Amplitude >= reflectorthreshold)
                            {
                                pp = reflectP;
                            }
                            else if (echoscale)
                            {
                                Color c = m_Parameter.GetAmplitudeColor(p.Amplitude);
                                // In echo-scale mode one pen is kept and replaced only when the
                                // amplitude colour changes, so runs of equal colour reuse the same
                                // pen.
                                if (colorp != null && c != colorp.Color)
                                {
                                    colorp.Dispose();
                                    colorp = null;
                                }
                                if (colorp == null)
                                {
                                    colorp = new Pen(c, m_Parameter.DrawPointWidth / 2);
                                }
                                pp = colorp;
                            }
                            else
                            {
                                pp = normalp;
                            }
                        }
                    }
                    else if (showinvalid)
                    {
                        currp = p;
                        currpColor = m_Parameter.InvalidDistanceColor;
                        pp = invalidPen;
                    }
                    if (currp != null)
                    {
                        if (lastp != null)
                        {
                            // Equal end colours give a plain line; otherwise a gradient from the
                            // previous point's colour to this point's colour is built, used and
                            // disposed for this single segment.
                            if (lastpColor == currpColor || pp == invalidPen)
                            {
                                gr.DrawLine(pp, lastp.Point, currp.Point);
                            }
                            else
                            {
                                var gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
                                    lastp.Point, currp.Point, lastpColor, currpColor);
                                Pen gradientPen = new Pen(gradientBrush, m_Parameter.DrawPointWidth / 2);
                                gr.DrawLine(gradientPen, lastp.Point, currp.Point);
                                gradientPen.Dispose();
                                gradientBrush.Dispose();
                            }
                        }
                        lastp = currp;
                        lastpColor = currpColor;
                        currp = null;
                    }
                    else
                    {
                        // Clearing the previous point breaks the chain, so the next connected
                        // point starts a new run without a line back across the gap.
                        lastp = null;
                        if (drawellipse)
                        {
                            Brush pe = null;
                            Brush tmpbrush = null;
                            if (reflectorthreshold == 0 || p.Amplitude < reflectorthreshold)
                            {
                                if (echoscale)
                                {
                                    tmpbrush = new SolidBrush(m_Parameter.GetAmplitudeColor(p.Amplitude));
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
                            gr.FillEllipse(pe, p.Point.X - half, p.Point.Y - half,
                                m_Parameter.DrawPointWidth, m_Parameter.DrawPointWidth);
                            if (tmpbrush != null)
                            {
                                tmpbrush.Dispose();
                            }
                        }
                    }
                    // Every point, valid or not, becomes the comparison point for the next jump
                    // test.
                    lastvalidpoint = p;
                }
                if (colorp != null)
                {
                    colorp.Dispose();
                    colorp = null;
                }
                normalp.Dispose();
                invalidPen.Dispose();
                reflectP.Dispose();
                reflectBrush.Dispose();
                normalBrush.Dispose();
                // The transform is reset to identity rather than restored, so later drawing on
                // this Graphics starts from untransformed coordinates.
                gr.ResetTransform();
            }
        }
    }
}
