/*
 * Holds one unaveraged distance reading with its amplitude and validity flag. SetValue overwrites
 * all three together, and the read-only properties expose them.
 */
using System;

namespace SELBERO.PF.VDM2000.General
{
	/// <summary>
	/// Raw data of scan points
	/// </summary>
	class RawScanPoint
	{
		private bool m_Valid;
		private int m_Distance;
		private UInt16 m_Amplitude;

		public RawScanPoint()
		{
		}

		public void SetValue(bool valid, int distance, UInt16 amplitude)
		{
			m_Valid = valid;
			m_Distance = distance;
			m_Amplitude = amplitude;
		}


		public bool Valid
		{
			get
			{
				return m_Valid;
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
	}
}
