/*
 * Millisecond stopwatch built on the Windows high-resolution performance counter. The constructor
 * stores the counter frequency as ticks per millisecond, and every property divides raw tick
 * differences by it. SetStart fixes the reference point for both elapsed readings. Before SetStart
 * is called, both start ticks are zero, so elapsed values measure from the counter's origin.
 */
using System;
using System.Runtime.InteropServices;

namespace SELBERO.DTM.General
{
    /// <summary>
    /// PerformanceTime, but not a .Net component
    /// </summary>
    [ComVisible(false)]
    public class PerformanceTime
    {
        private double _frequency;
        private long _startTick;
        private long _startTickInc;

        public PerformanceTime()
        {
            Int64 frequency = 1;
            QueryPerformanceFrequency(ref frequency);
            // Ticks per millisecond: a frequency of 10,000,000 ticks per second gives 10,000, so
            // 25,000 ticks read as 2.5 ms.
            _frequency = frequency / 1000.0;
        }
        public static long CurrentTimeTick
        {
            get
            {
                Int64 timeTick = 0;
                QueryPerformanceCounter(ref timeTick);
                return timeTick;
            }
        }

        public double CurrentTimeMS
        {
            get
            {
                Int64 timeTick = 0;
                QueryPerformanceCounter(ref timeTick);
                return timeTick / _frequency;
            }
        }

        public double TimeElapstMS
        {
            get
            {
                Int64 timeTick = 0;
                QueryPerformanceCounter(ref timeTick);
                return (timeTick - _startTick) / _frequency;
            }
        }

        /// <summary>
        /// Returns the time since the previous read of this property or since SetStart, then moves
        /// that marker to now, so successive reads give lap times.
        /// </summary>
        public double TimeElapstIncMS
        {
            get
            {
                double resultTime;
                Int64 timeTick = 0;
                QueryPerformanceCounter(ref timeTick);
                resultTime = (timeTick - _startTickInc) / _frequency;
                _startTickInc = timeTick;
                return resultTime;
            }
        }

        public void SetStart()
        {
            Int64 timeTick = 0;
            QueryPerformanceCounter(ref timeTick);
            _startTick = timeTick;
            _startTickInc = timeTick;
        }

        public long MS2Ticks(double ms)
        {
            // Convert.ToInt64 rounds to the nearest integer, with halves going to the even value.
            return Convert.ToInt64(ms * _frequency);
        }

        public double Ticks2MS(long ticks)
        {
            return ticks / _frequency;
        }

        [DllImport("kernel32.dll")]
        private static extern int QueryPerformanceCounter(ref Int64 lpPerformanceCount);
        [DllImport("kernel32.dll")]
        private static extern int QueryPerformanceFrequency(ref Int64 lpFrequency);
    }
}
