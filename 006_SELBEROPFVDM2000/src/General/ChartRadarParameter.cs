/*
 * Holds the settings and the latest scan for the radar chart elements, and turns raw scan frames
 * into ScanPoint lists. InterpretRawData parses frames made of blocks (header, then 4-byte
 * distance/amplitude words) into a reusable list. It may then average groups of points, and it
 * publishes the result as PointList before raising Changed. Amplitude limits exist in separate RT
 * and IR sets; the IRMode setter and InitializeDefaultValues copy the active set into the working
 * fields, and UpdateAmplitudeValues derives the colour-scale centre from them. A lock object
 * coordinates averaging buffer-size changes between the property setters and frame parsing.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Drawing;

using SELBERO.DTM.General;
using SELBERO.PF.VDM2000.General;

namespace SELBERO.PF.VDM2000.General
{
    [ComVisible(false)]
    public class ChartRadarParameter : BaseClass
    {
        /// <summary>
        /// Per-mode reflector thresholds; the IRMode setter copies one of them into the working
        /// threshold.
        /// </summary>
        private int m_EchoReflectorAmplitudeRT = 500; //default
        private int m_EchoReflectorAmplitudeIR = 500; //default

        /// <summary>
        /// Working reflector threshold read by EchoReflectorAmplitude; it is replaced whenever
        /// IRMode is assigned.
        /// </summary>
        private int m_EchoReflectorAmplitude = 500; //default should always be the same as ...IR or ..RT
        private int m_ColoredAmplitudeMinRT = 60; //default
        private int m_ColoredAmplitudeMinIR = 60; //default
        private int m_ColoredAmplitudeMin = 60; //default should always be the same as ...IR or ..RT
        private int m_ColoredAmplitudeMaxRT = 400; //default
        private int m_ColoredAmplitudeMaxIR = 400; //default

        private int m_ColoredAmplitudeMax = 400; //default should always be the same as ...IR or ..RT

        //Distance Color
        //VDM2000: 000000 
        private Color m_DistanceColor = Color.Black;
        //Reflector Color
        //VDM2000: ff00ff (Magenta)
        private Color m_ReflectorColor = Color.Magenta;
        //Invalid Color
        //VDM2000: D8D8D8 (Gray)
        private Color m_InvalidDistanceColor = Color.FromArgb(216, 216, 216);

        /// <summary>
        /// Selects whether the IR or the RT amplitude set is copied into the working values.
        /// </summary>
        private bool m_IRMode = false;

        /// <summary>
        /// List handed to the drawing elements; when decimation is off it is the same list object
        /// as the undecimated one below.
        /// </summary>
        private List<ScanPoint> m_PointList = null;
        /// <summary>
        /// Undecimated list, kept between frames so its ScanPoint objects are reused and updated in
        /// place by the next frame.
        /// </summary>
        private List<ScanPoint> m_PointListOrg = null;
        /// <summary>
        /// Timestamp of the last parsed frame; a frame carrying the same timestamp is ignored.
        /// </summary>
        private ulong m_TimeStamp;

        private enumPointDrawMode m_PointDrawMode;
        private bool m_ShowEchoReflector;
        private bool m_ShowEchoScale = false;

        //Colored amplitude Samples
        //vdm2000   min: 60  max:400;
        private float m_ColoredAmplitudeIntervalHalf;
        /// <summary>
        /// Midpoint of the colour-scale amplitude range; GetAmplitudeColor switches formula at this
        /// value.
        /// </summary>
        private float m_ColoredAmplitudeCenter;

        //Show invalid samples
        private bool m_ShowInvalidScanPoints = false;
        /// <summary>
        /// Distance assigned to samples whose raw distance field marks them invalid.
        /// </summary>
        private int m_InvalidDistance = 3000;
        /// <summary>
        /// Largest distance difference that still joins two neighbouring points in the
        /// suppress-long-lines drawing mode.
        /// </summary>
        private int m_SuppressDistanceDifference = 100;

        /// <summary>
        /// Dot diameter in chart units; it is set only by UpdateZoomValues and is 0 until that is
        /// called.
        /// </summary>
        private float m_DrawPointWidth;

        private bool m_ShowIQState = true;
        private bool m_ShowFields = false;
        /// <summary>
        /// Four per-index slots that are accessed only through bounds-checked getters and setters;
        /// out-of-range indexes are ignored or return a default.
        /// </summary>
        private string[] m_FieldData = new string[] { "", "", "", "" };
        private int[] m_ChannelIOMode = new int[4];
        /// <summary>
        /// Per-index states decoded from the extended block header: -1, 0 or 1 for IQ, and 0 or 1
        /// for fields.
        /// </summary>
        private int[] m_IQState = new int[4];
        private int[] m_FieldState = new int[4];
        private bool m_ScanAveraging = false;
        private int m_ScanAveragingMode = 2;
        private bool m_ScanAveragingBufferSizeChanged = false;
        private int m_ScanAveragingBufferSize = 0;
        /// <summary>
        /// Guards the averaging buffer size and its changed flag, which the property setters write
        /// and InterpretRawData reads.
        /// </summary>
        private object m_ScanLockObject = new object();

        private bool m_ScanPointDecimation = false;
        private int m_ScanPointDecimationMode = 2;
        public event EventHandler Changed;

        public ChartRadarParameter()
            : base(null)
        {
            // Derives the colour-scale centre from the built-in defaults, so GetAmplitudeColor
            // works before any ini file is loaded.
            UpdateAmplitudeValues();
        }

        /// <summary>
        /// Clears only the published point list; the undecimated list and the settings are kept.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            m_PointList = null;
            return true;
        }

        private void UpdateAmplitudeValues()
        {
            // Example with min 60 and max 400: half = 170 and centre = 230.
            m_ColoredAmplitudeIntervalHalf = (m_ColoredAmplitudeMax - m_ColoredAmplitudeMin) / 2f;
            m_ColoredAmplitudeCenter = m_ColoredAmplitudeMin + m_ColoredAmplitudeIntervalHalf;
        }

        /// <summary>
        /// Raises Changed synchronously on the calling thread, which for InterpretRawData is
        /// whichever thread delivers the frame.
        /// </summary>
        protected void OnChanged()
        {
            if (Changed != null)
            {
                var e = new EventArgs();
                Changed(this, e);
            }
        }

        public bool IRMode
        {
            get { return m_IRMode; }
            // Switching mode overwrites the working threshold and colour limits, including any
            // value set earlier through EchoReflectorAmplitudeRaw or ColoredAmplitudeMin/Max. This
            // setter does not raise Changed.
            set
            {
                m_IRMode = value;
                if (m_IRMode)
                {
                    m_EchoReflectorAmplitude = m_EchoReflectorAmplitudeIR;
                    m_ColoredAmplitudeMin = m_ColoredAmplitudeMinIR;
                    m_ColoredAmplitudeMax = m_ColoredAmplitudeMaxIR;
                }
                else
                {
                    m_EchoReflectorAmplitude = m_EchoReflectorAmplitudeRT;
                    m_ColoredAmplitudeMin = m_ColoredAmplitudeMinRT;
                    m_ColoredAmplitudeMax = m_ColoredAmplitudeMaxRT;
                }
                UpdateAmplitudeValues();
            }
        }

        public bool ScanAveraging
        {
            get { return m_ScanAveraging; }
            set
            {
                if (m_ScanAveraging != value)
                {
                    m_ScanAveraging = value;
                    // The buffer size follows ScanAveragingMode while averaging is on and is 0
                    // while it is off. The changed flag makes the next InterpretRawData start a
                    // fresh list, so new ScanPoints are built with the new size.
                    lock (m_ScanLockObject)
                    {
                        if (m_ScanAveraging)
                        {
                            m_ScanAveragingBufferSize = m_ScanAveragingMode;
                        }
                        else
                        {
                            m_ScanAveragingBufferSize = 0;
                        }
                        m_ScanAveragingBufferSizeChanged = true;
                    }
                    OnChanged();
                }
            }
        }

        public int ScanAveragingMode
        {
            get { return m_ScanAveragingMode; }
            set
            {
                if (m_ScanAveragingMode != value)
                {
                    m_ScanAveragingMode = value;
                    lock (m_ScanLockObject)
                    {
                        if (m_ScanAveraging)
                        {
                            m_ScanAveragingBufferSize = m_ScanAveragingMode;
                        }
                        else
                        {
                            m_ScanAveragingBufferSize = 0;
                        }
                        m_ScanAveragingBufferSizeChanged = true;
                    }
                    OnChanged();
                }
            }
        }

        public bool ScanPointDecimation
        {
            get { return m_ScanPointDecimation; }
            set
            {
                if (m_ScanPointDecimation != value)
                {
                    m_ScanPointDecimation = value;
                    OnChanged();
                }
            }
        }

        public int ScanPointDecimationMode
        {
            get { return m_ScanPointDecimationMode; }
            set
            {
                if (m_ScanPointDecimationMode != value)
                {
                    m_ScanPointDecimationMode = value;
                    OnChanged();
                }
            }
        }

        public bool ShowIQState
        {
            get { return m_ShowIQState; }
            set
            {
                m_ShowIQState = value;
                OnChanged();
            }
        }

        public bool ShowFields
        {
            get { return m_ShowFields; }
            set
            {
                m_ShowFields = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Read-only; it is replaced as a whole by InterpretRawData and may be an empty list after
        /// a frame whose angles no longer matched the stored points.
        /// </summary>
        public List<ScanPoint> PointList
        {
            get { return m_PointList; }
        }

        public enumPointDrawMode PointDrawMode
        {
            get { return m_PointDrawMode; }
            set
            {
                if (m_PointDrawMode != value)
                {
                    m_PointDrawMode = value;
                    OnChanged();
                }
            }
        }

        public bool ShowEchoReflector
        {
            get { return m_ShowEchoReflector; }
            set
            {
                if (value != m_ShowEchoReflector)
                {
                    m_ShowEchoReflector = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Returns 0 while reflector display is off; the drawing elements treat 0 as "no reflector
        /// colouring".
        /// </summary>
        public int EchoReflectorAmplitude
        {
            get
            {
                int i = 0;
                if (m_ShowEchoReflector)
                {
                    i = m_EchoReflectorAmplitude;
                }
                return i;
            }
        }

        /// <summary>
        /// Unfiltered working threshold; writing it changes only the working value, not the RT or
        /// IR value.
        /// </summary>
        public int EchoReflectorAmplitudeRaw
        {
            get { return m_EchoReflectorAmplitude; }
            set
            {
                if (m_EchoReflectorAmplitude != value)
                {
                    m_EchoReflectorAmplitude = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Reports false when the colour range is empty or inverted. This keeps the drawing
        /// elements from calling GetAmplitudeColor, which would otherwise divide by a zero
        /// half-interval.
        /// </summary>
        public bool ShowEchoScale
        {
            get
            {
                bool f = m_ShowEchoScale;
                if (f)
                {
                    if (m_ColoredAmplitudeMax - m_ColoredAmplitudeMin <= 0)
                    {
                        f = false;
                    }
                }
                return f;
            }
            set
            {
                if (m_ShowEchoScale != value)
                {
                    m_ShowEchoScale = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Changing either limit recomputes the scale centre before Changed is raised.
        /// </summary>
        public int ColoredAmplitudeMin
        {
            get { return m_ColoredAmplitudeMin; }
            set
            {
                if (m_ColoredAmplitudeMin != value)
                {
                    m_ColoredAmplitudeMin = value;
                    UpdateAmplitudeValues();
                    OnChanged();
                }
            }
        }

        public int ColoredAmplitudeMax
        {
            get { return m_ColoredAmplitudeMax; }
            set
            {
                if (m_ColoredAmplitudeMax != value)
                {
                    m_ColoredAmplitudeMax = value;
                    UpdateAmplitudeValues();
                    OnChanged();
                }
            }
        }

        public Color DistanceColor
        {
            get { return m_DistanceColor; }
            set
            {
                if (m_DistanceColor != value)
                {
                    m_DistanceColor = value;
                    OnChanged();
                }
            }
        }

        public Color InvalidDistanceColor
        {
            get { return m_InvalidDistanceColor; }
            set
            {
                if (m_InvalidDistanceColor != value)
                {
                    m_InvalidDistanceColor = value;
                    OnChanged();
                }
            }
        }

        public Color ReflectorColor
        {
            get { return m_ReflectorColor; }
        }

        /// <summary>
        /// Kept in chart units, so its visible size depends on the zoom passed to UpdateZoomValues.
        /// </summary>
        public float DrawPointWidth
        {
            get { return m_DrawPointWidth; }
        }

        public bool ShowInvalidScanPoints
        {
            get { return m_ShowInvalidScanPoints; }
            set
            {
                if (m_ShowInvalidScanPoints != value)
                {
                    m_ShowInvalidScanPoints = value;
                    OnChanged();
                }
            }
        }

        public int SuppressDistanceDifference
        {
            get { return m_SuppressDistanceDifference; }
            set
            {
                if (m_SuppressDistanceDifference != value)
                {
                    m_SuppressDistanceDifference = value;
                    OnChanged();
                }
            }
        }

        public int InvalidDistance
        {
            get { return m_InvalidDistance; }
            set
            {
                if (m_InvalidDistance != value)
                {
                    m_InvalidDistance = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Zeroes the decoded IQ and field states and notifies listeners; the field texts and
        /// channel modes are left unchanged.
        /// </summary>
        public void ResetOnlineData()
        {
            for (int i = 0; i < m_IQState.Length; i++)
            {
                m_IQState[i] = 0;
            }
            for (int i = 0; i < m_FieldState.Length; i++)
            {
                m_FieldState[i] = 0;
            }
            OnChanged();
        }

        /// <summary>
        /// Changed is raised only for a valid index whose text actually differs.
        /// </summary>
        public void SetFieldData(int index, string value)
        {
            if (index >= 0 && index < m_FieldData.Length)
            {
                if (m_FieldData[index] != value)
                {
                    m_FieldData[index] = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Returns an empty string for an out-of-range index.
        /// </summary>
        public string GetFieldData(int index)
        {
            string s = "";
            if (index >= 0 && index < m_FieldData.Length)
            {
                s = m_FieldData[index];
            }
            return s;
        }

        public void SetChannelIOMode(int index, int value)
        {
            if (index >= 0 && index < m_ChannelIOMode.Length)
            {
                if (m_ChannelIOMode[index] != value)
                {
                    m_ChannelIOMode[index] = value;
                    OnChanged();
                }
            }
        }

        public int GetChannelIOMode(int index)
        {
            int i = 0;
            if (index >= 0 && index < m_ChannelIOMode.Length)
            {
                i = m_ChannelIOMode[index];
            }
            return i;
        }

        public int GetFieldState(int index)
        {
            int i = 0;
            if (index >= 0 && index < m_FieldState.Length)
            {
                i = m_FieldState[index];
            }
            return i;
        }

        public int GetIQState(int index)
        {
            int i = 0;
            if (index >= 0 && index < m_IQState.Length)
            {
                i = m_IQState[index];
            }
            return i;
        }

        /// <summary>
        /// Loads the ScanDataView settings. Each numeric read has its own try block, so a value
        /// that fails to parse leaves only that field at its previous value. Colours are given as
        /// hex digits without a leading '#'.
        /// </summary>
        public void InitializeDefaultValues(IniFile ini)
        {
            string s = "";
            Color c = Color.Empty;
            try
            {
                // The fallback text here is used only when the key is missing; the field default
                // applies only if parsing throws.
                m_InvalidDistance = ToolFunctions.ToInt(ini.IniReadValue("ScanDataView", "InvalidDistance", "65000"));
            }
            catch { }
            try
            {
                m_SuppressDistanceDifference = ToolFunctions.ToInt(ini.IniReadValue("ScanDataView", "SuppressDistanceDifference", "100"));
            }
            catch { }

            try
            {
                m_ColoredAmplitudeMinRT = ToolFunctions.ToInt(ini.IniReadValue("ScanDataView", "EchoAmplitudeMinRT", "32"));
            }
            catch { }

            try
            {
                m_ColoredAmplitudeMaxRT = ToolFunctions.ToInt(ini.IniReadValue("ScanDataView", "EchoAmplitudeMaxRT", "150"));
            }
            catch { }

            try
            {
                m_EchoReflectorAmplitudeRT = ToolFunctions.ToInt(ini.IniReadValue("ScanDataView", "EchoAmplitudeReflectorRT", "300"));
            }
            catch { }

            try
            {
                m_ColoredAmplitudeMinIR = ToolFunctions.ToInt(ini.IniReadValue("ScanDataView", "EchoAmplitudeMinIR", "32"));
            }
            catch { }

            try
            {
                m_ColoredAmplitudeMaxIR = ToolFunctions.ToInt(ini.IniReadValue("ScanDataView", "EchoAmplitudeMaxIR", "350"));
            }
            catch { }

            try
            {
                m_EchoReflectorAmplitudeIR = ToolFunctions.ToInt(ini.IniReadValue("ScanDataView", "EchoAmplitudeReflectorIR", "400"));
            }
            catch { }

            // Re-assigning the current mode copies the freshly loaded RT or IR values into the
            // working threshold and colour limits.
            IRMode = m_IRMode;

            // An empty or unparsable DistanceColor keeps the current colour, because a failed
            // parse clears s before the test below.
            s = ini.IniReadValue("ScanDataView", "DistanceColor", "");
            if (s != "")
            {
                try
                {
                    c = System.Drawing.ColorTranslator.FromHtml("#" + s);
                }
                catch
                {
                    s = "";
                }
            }
            if (s != "")
            {
                m_DistanceColor = c;
            }

            s = ini.IniReadValue("ScanDataView", "InvalidDistanceColor", "D8D8D8");
            if (s != "")
            {
                try
                {
                    c = System.Drawing.ColorTranslator.FromHtml("#" + s);
                }
                catch
                {
                    s = "";
                }
            }
            if (s != "")
            {
                m_InvalidDistanceColor = c;
            }

            // Recomputes the scale centre from the working limits; IRMode already did this once,
            // so this repeat has no further effect.
            UpdateAmplitudeValues();
        }

        /// <summary>
        /// Parses one frame. The 8-byte timestamp sits at offset 14, and a repeated timestamp
        /// returns early. The frame is then read block by block from the start: each block has a
        /// header of headersize bytes followed by 4-byte sample words, and the angle advances by
        /// anglestep per sample. Samples are written into the reused list in order. The optional
        /// decimation pass then yields PointList, and Changed is raised only when a new frame was
        /// parsed.
        /// </summary>
        public void InterpretRawData(byte[] data)
        {
            // Frames of 100 bytes or fewer are ignored entirely, timestamp included.
            if (data.Length > 100)
            {
                ulong ts = BitConverter.ToUInt64(data, 14);
                if (m_TimeStamp != ts)
                {
                    int s = 0; //Position of the next Scan point datablock
                    int t = 0; //Position of current scanpoint in target list

                    //Read header
                    List<ScanPoint> tmplist = m_PointListOrg;


                    int headersize, datacount;
                    double startangle, anglestep;
                    int nextheaderoffset;
                    bool valid;
                    double currangle;
                    ScanPoint p;

                    // A pending buffer-size change starts a new list, so every point is created
                    // again with the current averaging buffer size rather than updated in place.
                    lock (m_ScanLockObject)
                    {
                        if (m_ScanAveragingBufferSizeChanged)
                        {
                            tmplist = new List<ScanPoint>();
                            m_ScanAveragingBufferSizeChanged = false;
                        }
                    }

                    if (tmplist == null)
                    {
                        tmplist = new List<ScanPoint>();
                    }

                    m_TimeStamp = ts;
                    while (s < data.Length)
                    {
                        // A remainder shorter than 52 bytes cannot hold the fixed header fields
                        // read below, so parsing stops.
                        if (data.Length - s < 52)
                        {
                            break;
                        }
                        // A header size of 0 would leave s unchanged and loop forever, so it ends
                        // parsing.
                        headersize = BitConverter.ToUInt16(data, s + 8); //Value at offset 8 
                        if (headersize == 0)
                        {
                            break;
                        }
                        datacount = BitConverter.ToUInt16(data, s + 40); //New datacount
                        // Angles are stored as degrees times 10000 and converted to radians; for
                        // example 450000 becomes 45 degrees, which is about 0.785 rad.
                        startangle = BitConverter.ToInt32(data, s + 44) / 10000.0 * Math.PI / 180;
                        anglestep = BitConverter.ToInt32(data, s + 48) / 10000.0 * Math.PI / 180;
                        nextheaderoffset = BitConverter.ToUInt16(data, s + 4);

                        valid = false;
                        currangle = startangle;
                        p = null;

                        // The sample count actually used is the span from header end to the
                        // next-header offset divided by 4; for example, an offset of 1268 with a
                        // 68-byte header gives 300 samples.
                        datacount = (nextheaderoffset - headersize) / 4;
                        // The extended header is decoded only when both the declared header and
                        // the remaining data reach 68 bytes.
                        if (headersize >= 68 && data.Length - s >= 68)
                        {
                            //extended header with IQ and field states

                            uint val;
                            uint errorval;
                            uint bitcnt;
                            int i;

                            // Bit n of these masks belongs to IQ index n. An error bit takes
                            // precedence and gives -1; otherwise a state bit gives 1, and no bit
                            // gives 0.
                            val = BitConverter.ToUInt32(data, s + 52);
                            errorval = BitConverter.ToUInt32(data, s + 56);
                            bitcnt = 1;
                            for (i = 0; i < m_IQState.Length; i++)
                            {
                                if ((bitcnt & errorval) != 0)
                                {
                                    m_IQState[i] = -1;
                                }
                                else if ((bitcnt & val) != 0)
                                {
                                    m_IQState[i] = 1;
                                }
                                else
                                {
                                    m_IQState[i] = 0;
                                }
                                bitcnt <<= 1;
                            }

                            bitcnt = 1;
                            // Field states use the word at offset 64, bit n giving index n.
                            val = BitConverter.ToUInt32(data, s + 64);
                            for (i = 0; i < m_FieldState.Length; i++)
                            {
                                if ((bitcnt & val) != 0)
                                {
                                    m_FieldState[i] = 1;
                                }
                                else
                                {
                                    m_FieldState[i] = 0;
                                }
                                bitcnt <<= 1;
                            }
                        }

                        s += headersize;
                        // Clamps the count to the whole 4-byte words left, so a count larger than
                        // the data cannot read past the end.
                        int maxcount = (data.Length - s) / 4;
                        if (datacount > maxcount)
                        {
                            datacount = maxcount;
                        }
                        bool cancel = false;
                        cancel = false;
                        for (int j = 0; j < datacount; j++) //Read scan datapoints
                        {
                            uint dataitem = BitConverter.ToUInt32(data, s);
                            // The low 20 bits hold the distance and the upper 12 bits, after the
                            // shift, the amplitude (0 to 4095).
                            uint dist = (uint)(dataitem & 0xFFFFF);
                            s += 4;
                            dataitem >>= 20;
                            // A distance of all ones (0xFFFFF) marks an invalid sample, which is
                            // stored with the configured invalid distance.
                            if (dist == 1048575)
                            {
                                valid = false;
                                dist = (uint)m_InvalidDistance;
                            }
                            else
                            {
                                valid = true;
                            }

                            // Points beyond the current list length are appended; existing ones
                            // are reused so that their state carries across frames.
                            if (t >= tmplist.Count)
                            {
                                p = new ScanPoint(currangle, m_ScanAveragingBufferSize);
                                tmplist.Add(p);
                                t++;
                            }
                            else
                            {
                                p = tmplist[t];
                                t++;
                                // An angle that differs from the stored point's angle means the
                                // scan layout changed. The list is replaced by an empty one and
                                // parsing stops, so this frame publishes no points, and the next
                                // frame rebuilds the list from scratch.
                                if (p.Angle != currangle)
                                {
                                    //There were changes in mesurement configuration.
                                    //=> We have to clear target list for safety reasons
                                    tmplist = new List<ScanPoint>();
                                    cancel = true;
                                    break;
                                }
                            }

                            p.SetValue(currangle, valid, (int)dist, (UInt16)dataitem);
                            currangle += anglestep;
                        }
                        if (cancel)
                            break;
                    }
                    // Trims stale points left over when this frame has fewer samples than the
                    // previous one.
                    if (t < tmplist.Count)
                    {
                        tmplist.RemoveRange(t, tmplist.Count - t);
                    }
                    m_PointListOrg = tmplist;

                    // Decimation collapses each full group of ScanPointDecimationMode points into
                    // one. A trailing partial group is dropped: with mode 2 and 5 points, the
                    // output has 2 points.
                    if (m_ScanPointDecimation)
                    {
                        long ampqsum = 0;
                        long distqsum = 0;
                        int validcnt = 0;
                        tmplist = new List<ScanPoint>();
                        for (int j = 0; j < m_PointListOrg.Count; j++)
                        {
                            ScanPoint point = m_PointListOrg[j];
                            if (point.Valid)
                            {
                                validcnt++;
                                ampqsum += point.Amplitude;
                                distqsum += point.Distance;
                            }
                            if ((j + 1) % m_ScanPointDecimationMode == 0)
                            {
                                // The new angle is the midpoint of the first and last angle in the
                                // group; for example 0.10 and 0.12 give 0.11.
                                double angle = (m_PointListOrg[j - m_ScanPointDecimationMode + 1].Angle + m_PointListOrg[j].Angle) / 2;
                                point = new ScanPoint(angle, 0);
                                // Distance and amplitude are the integer means over the valid
                                // members only. For example, valid distances 2000 and 2010 with
                                // one invalid member give 2005.
                                if (validcnt > 0)
                                {
                                    point.SetValue(angle, true, (int)(distqsum / validcnt), (UInt16)(ampqsum / validcnt));
                                }
                                else
                                {
                                    // A group with no valid member becomes one invalid point
                                    // carrying the last member's raw values.
                                    point.SetValue(angle, false, m_PointListOrg[j].Distance, m_PointListOrg[j].Amplitude);
                                }
                                tmplist.Add(point);
                                ampqsum = 0;
                                distqsum = 0;
                                validcnt = 0;
                            }
                        }
                    }
                    // Without decimation this is the same object as the undecimated list.
                    m_PointList = tmplist;

                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Sets the dot diameter from the visible width in millimetres, divided by zoom; when this
        /// zoom matches the area's zoom, the scale transform cancels it and the on-screen size
        /// depends only on the width.
        /// </summary>
        public void UpdateZoomValues(int zoomwidthinmm, float zoom)
        {
            float f = 1.0f / zoom;
            if (zoomwidthinmm > 500)
            {
                m_DrawPointWidth = f;
            }
            else if (zoomwidthinmm < 5)
            {
                m_DrawPointWidth = f * 5f;
            }
            else if (zoomwidthinmm < 100) //y = -0.0211x + 5.1053
            {
                // Example: a 50 mm width gives -1.055 + 5.1053, about 4.05; at zoom 2 the diameter
                // is about 2.03 units. The bands join near 5 units at 5 mm, about 3 at 100 mm and
                // 1 at 500 mm.
                m_DrawPointWidth = f * (float)(-0.0211 * zoomwidthinmm + 5.1053);
            }
            else //y = -0.0050x + 3.5000
            {
                m_DrawPointWidth = f * (float)(-0.005 * zoomwidthinmm + 3.5);
            }
        }

        /// <summary>
        /// Maps an amplitude, clamped to the working min/max, onto a scale from blue through cyan
        /// to green. Below the centre the green channel rises from 0 to 255 with blue held at 255;
        /// above it blue falls to 0 while green stays at 255. Red is always 0.
        /// </summary>
        public Color GetAmplitudeColor(int amplitude)
        {
            Color c = Color.Empty;
            int col = 0;
            if (amplitude < m_ColoredAmplitudeMin)
            {
                amplitude = m_ColoredAmplitudeMin;
            }
            else if (amplitude > m_ColoredAmplitudeMax)
            {
                amplitude = m_ColoredAmplitudeMax;
            }

            // With min 60 and max 400 (half 170, centre 230): amplitude 60 gives 0x0000FF (blue),
            // and 230 gives 0x0000FF + (255 << 8) = 0x00FFFF (cyan).
            if(amplitude <= m_ColoredAmplitudeCenter)
            {
                col = 0x0000FF + ((int)(255f * ((float)amplitude - (float)m_ColoredAmplitudeMin) / m_ColoredAmplitudeIntervalHalf) << 8);
            }
            else
            {
                // Continuing the example, 400 gives 0x00FFFF - 255 = 0x00FF00 (green), and 315
                // gives roughly 0x00FF80.
                col = 0x00FFFF - (int)(255f * ((float)amplitude - (float)m_ColoredAmplitudeMin - m_ColoredAmplitudeIntervalHalf) / m_ColoredAmplitudeIntervalHalf);
            }
            // Splits the packed 0xRRGGBB value into channels for an opaque colour.
            c = Color.FromArgb((col >> 16) & 0xFF, (col >> 8) & 0xFF, col & 0xFF);
            return c;
        }

    }
}
