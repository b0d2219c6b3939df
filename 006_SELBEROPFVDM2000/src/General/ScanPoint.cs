/*
 * Turns a distance reading at a fixed angle into a 2D point, optionally averaging the latest
 * readings kept in a ring buffer of RawScanPoint slots. The constructor caches the cosine and sine
 * of the angle. Each SetValue call either stores the reading directly, or writes it into the next
 * slot and takes the mean over the valid slots.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.General
{
	/// <summary>
	/// Scan point
	/// </summary>
	[ComVisible(false)]
    public class ScanPoint
	{
		private bool m_Valid;
		private PointF m_Point = PointF.Empty;
		private int m_Distance;
		private UInt16 m_Amplitude;

		private double m_Angle;
		private double m_CosAngle;
		private double m_SinAngle;
		private int m_Averagemode;
		private int m_AveragePos;
		private List<RawScanPoint> m_AverageList;

		public ScanPoint(double angle, int averagemode)
		{
			m_Angle = angle;
			m_CosAngle = Math.Cos(angle);
			m_SinAngle = Math.Sin(angle);
			m_Averagemode = averagemode;

			// With an averagemode of 0 or less no buffer is created, so SetValue takes the direct
			// branch.
			if (m_Averagemode > 0)
			{
				m_AverageList = new List<RawScanPoint>();
				for (int i = 0; i < m_Averagemode; i++)
				{
					m_AverageList.Add(new RawScanPoint());
				}
			}
		}

		public void SetValue(double angle, bool valid, int distance, UInt16 amplitude)
		{
			if (m_AverageList != null)
			{
				m_AverageList[m_AveragePos].SetValue(valid, distance, amplitude);
				// The index wraps around: with averagemode 3 the slots are written in the order 0,
				// 1, 2, 0, 1, …
				m_AveragePos = (m_AveragePos + 1) % m_Averagemode;
				int valcount = 0;
				Int64 distsum = 0;
				Int64 ampesum = 0;						

				foreach (RawScanPoint i in m_AverageList)
				{
					if (i.Valid)
					{ 
						ampesum += i.Amplitude;
						distsum += i.Distance;
						valcount++;
					}
				}				

				if (valcount > 0)
				{
					m_Valid = true;
					// Integer division truncates: valid distances 100 and 103 average to 101.
					m_Amplitude = (UInt16)(ampesum / valcount);
					m_Distance = (int)(distsum / valcount);
				}
				else
				{
					// With no valid slot, the point takes slot 0's raw values but is marked
					// invalid.
					m_Valid = false;
					m_Distance = m_AverageList[0].Distance;
					m_Amplitude = m_AverageList[0].Amplitude;
				}
				// Math.Cos and Math.Sin take radians and Y is negated, so distance 10 at angle
				// pi/2 gives (0, -10).
				m_Point = new PointF((float)(m_Distance * m_CosAngle), -(float)(m_Distance * m_SinAngle));
			}
			else
			{
				m_Point = new PointF((float)(distance * m_CosAngle), -(float)(distance * m_SinAngle));
				m_Valid = valid;
				m_Distance = distance;
				m_Amplitude = amplitude;
			}
 		}

		public bool Valid
		{
			get
			{
				return m_Valid;
			}
		}

		public PointF Point
		{
			get
			{
				return m_Point;
			}
		}

		public int Distance
		{
			get
			{
				return m_Distance;
			}
		}

		public UInt16 Amplitude
		{
			get
			{
				return m_Amplitude;
			}
		}

		public double Angle
		{
			get
			{
				return m_Angle;
			}
		}
	}
}
