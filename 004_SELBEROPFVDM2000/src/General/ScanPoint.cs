  /*
   * Holds the reading for one fixed measurement direction and turns each reported distance into a
   * plotted point. A ScanPoint computes the cosine and sine of its angle once, at construction.
   * SetValue then stores a reading and sets X to distance times cosine and Y to minus distance
   * times sine. With an averaging depth above zero, readings go into a ring of RawScanPoint slots,
   * and the published values are the means over the valid slots.
   */
  using System;
using System.Collections.Generic;
using System.Drawing;

namespace SELBERO.PF.VDM2000.General
{
    internal class RawScanPoint
    {
        private bool m_Valid;
        private int m_Distance;
        private ushort m_Amplitude;
        public RawScanPoint()
        {
        }
        public void SetValue(bool valid, int distance, ushort amplitude)
        {
            m_Valid = valid;
            m_Distance = distance;
            m_Amplitude = amplitude;
        }
        public bool Valid { get { return m_Valid; } }
        public int Distance { get { return m_Distance; } }
        public ushort Amplitude { get { return m_Amplitude; } }
    }
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ScanPoint
    {
        System.Drawing.PointF m_Point = System.Drawing.PointF.Empty;
        private bool m_Valid;
        private int m_Distance;
        private ushort m_Amplitude;
        private double m_Angle;
        private double m_CosAngle;
        private double m_SinAngle;
        /// <summary>
        /// Number of readings averaged; 0 or less turns averaging off, and SetValue stores each
        /// reading directly.
        /// </summary>
        private int m_Averagemode;
        private int m_AveragePos;
        private System.Collections.Generic.List<RawScanPoint> m_AverageList;
        public ScanPoint(double angle,int averagemode)
        {
            m_Angle = angle;
            m_CosAngle = Math.Cos(angle);
            m_SinAngle = Math.Sin(angle);
            m_Averagemode = averagemode;
            if (m_Averagemode>0)
            {
                m_AverageList = new System.Collections.Generic.List<RawScanPoint>();
                for (int i = 0; i < m_Averagemode;i++ )
                {
                    m_AverageList.Add(new RawScanPoint());
                }
            }
        }
        public void SetValue(double angle, bool valid, int distance, ushort amplitude)
        {
            if (m_AverageList != null)
            {
                m_AverageList[m_AveragePos].SetValue(valid, distance, amplitude);
                // Advances the ring index and wraps to 0 after the last slot, so the newest
                // reading overwrites the oldest.
                m_AveragePos = ((m_AveragePos + 1) % m_Averagemode);
                int cnt = 0;
                long agg_dist = 0;
                long agg_amp = 0;
                for (int i = 0; i < m_AverageList.Count; i++)
                {
                    if (m_AverageList[i].Valid)
                    {
                        agg_amp += m_AverageList[i].Amplitude;
                        agg_dist += m_AverageList[i].Distance;
                        cnt++;
                    }
                }
                // With depth 3, valid distances 100 and 103 and one invalid slot, the result is
                // valid with distance 101, because integer division truncates 203/2.
                if (cnt>0)
                {
                    m_Valid = true;
                    m_Amplitude = (ushort)(agg_amp / cnt);
                    m_Distance = (int)(agg_dist / cnt);

                }
                else
                {
                    // With no valid slot the point is invalid and reports the raw values of slot
                    // 0, which need not be the newest reading.
                    m_Valid = false;
                    m_Distance = m_AverageList[0].Distance;
                    m_Amplitude = m_AverageList[0].Amplitude;
                }
                m_Point = new System.Drawing.PointF((float)(m_Distance * m_CosAngle), (float)(-(double)m_Distance * m_SinAngle));
            }
            else
            {
                m_Point = new System.Drawing.PointF((float)(distance * m_CosAngle), (float)(-(double)distance * m_SinAngle));
                m_Valid = valid;
                m_Distance = distance;
                m_Amplitude = amplitude;
            }
        }
        public bool Valid { get { return m_Valid; } }
        public System.Drawing.PointF Point { get { return m_Point; } }
        public int Distance { get { return m_Distance; } }
        public ushort Amplitude { get { return m_Amplitude; } }
        public double Angle { get { return  m_Angle; } }

    }

}
