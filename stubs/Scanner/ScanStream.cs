// Stand-in for the VDM2000 scanner: the TCP scan stream. Scans are computed from a small scene
// (a room with a doorway and one object moving through it) at the set scan frequency and samples
// per scan, and sent in the packet layout 008 TCPCommunication and 006 ChartRadarParameter read.

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Scanner
{
    /// <summary>
    /// One TCP connection of a scan handle: whole scans are queued and sent by its own thread;
    /// whatever the client sends (the "feedwdg" keep-alive) is read and dropped.
    /// </summary>
    class StreamClient
    {
        private readonly Socket m_Socket;
        private readonly BlockingCollection<byte[]> m_Queue = new BlockingCollection<byte[]>();
        private readonly byte[] m_ReadBuffer = new byte[256];
        private volatile bool m_Closed;

        public StreamClient(Socket socket)
        {
            m_Socket = socket;
            m_Socket.NoDelay = true;
            new Thread(SendLoop) { IsBackground = true, Name = "scan send" }.Start();
            BeginRead();
        }

        public bool Closed
        {
            get { return m_Closed; }
        }

        /// <summary>
        /// A client that falls more than two scans behind loses the newest scan, not the framing.
        /// </summary>
        public void Offer(byte[] scan)
        {
            if (!m_Closed && m_Queue.Count < 2)
            {
                try { m_Queue.Add(scan); } catch (InvalidOperationException) { }
            }
        }

        public void Close()
        {
            if (m_Closed) return;
            m_Closed = true;
            m_Queue.CompleteAdding();
            try { m_Socket.Shutdown(SocketShutdown.Both); } catch { }
            m_Socket.Close();
        }

        private void SendLoop()
        {
            try
            {
                foreach (byte[] scan in m_Queue.GetConsumingEnumerable())
                {
                    m_Socket.Send(scan);
                }
            }
            catch (Exception)
            {
                Close();
            }
        }

        private void BeginRead()
        {
            try
            {
                m_Socket.BeginReceive(m_ReadBuffer, 0, m_ReadBuffer.Length, SocketFlags.None, ReadCallback, null);
            }
            catch (Exception)
            {
                Close();
            }
        }

        private void ReadCallback(IAsyncResult ar)
        {
            try
            {
                if (m_Socket.EndReceive(ar) > 0)
                {
                    BeginRead();
                    return;
                }
            }
            catch (Exception)
            {
            }
            Close();
        }
    }

    /// <summary>
    /// A handle from request_handle_tcp: its own listening port on the device address, the
    /// connection made to it, and whether start_scanoutput was given.
    /// </summary>
    class ScanHandle
    {
        public readonly string Id;
        public readonly string PacketType;
        public readonly TcpListener Listener;
        public volatile bool Streaming;
        public volatile StreamClient Client;

        public ScanHandle(string id, string packettype, IPAddress address)
        {
            Id = id;
            PacketType = packettype;
            Listener = new TcpListener(address, 0);
            Listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "scan accept " + id }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)Listener.LocalEndpoint).Port; }
        }

        public void Release()
        {
            Streaming = false;
            Listener.Stop();
            StreamClient c = Client;
            if (c != null) c.Close();
        }

        /// <summary>
        /// A new connection replaces the previous one.
        /// </summary>
        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    Socket s = Listener.AcceptSocket();
                    StreamClient old = Client;
                    Client = new StreamClient(s);
                    if (old != null) old.Close();
                    Console.WriteLine("tcp: handle " + Id + " connected from " + s.RemoteEndPoint);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// The measuring head: turns at the set frequency, computes a scan each turn while a handle
    /// streams, and measures its own turn rate for scan_frequency_measured.
    /// </summary>
    class ScanEngine
    {
        /// <summary>
        /// Header size that carries the IQ and field bits (ChartRadarParameter reads them when the
        /// header is at least 68 bytes).
        /// </summary>
        private const int CHEADERSIZE = 68;
        /// <summary>
        /// Points in one packet at most (the example in ChartRadarParameter: 1500-byte block, 68-byte header).
        /// </summary>
        private const int CMAXPOINTSPERPACKET = 358;
        private const uint CINVALIDDISTANCE = 0xFFFFF;

        private readonly Device m_Device;
        private readonly Dictionary<string, ScanHandle> m_Handles = new Dictionary<string, ScanHandle>();
        private readonly Random m_Random = new Random();
        private readonly Stopwatch m_Clock = Stopwatch.StartNew();
        private double m_MeasuredFrequency;
        private ulong m_LastTimestamp;

        public ScanEngine(Device device)
        {
            m_Device = device;
            new Thread(Run) { IsBackground = true, Name = "scan engine" }.Start();
        }

        public double MeasuredFrequency
        {
            get { lock (m_Handles) return m_MeasuredFrequency; }
        }

        public ScanHandle CreateHandle(string packettype, IPAddress address)
        {
            lock (m_Handles)
            {
                string id;
                do
                {
                    lock (m_Random) id = "s" + m_Random.Next(0x1000000).ToString("X6");
                } while (m_Handles.ContainsKey(id));
                ScanHandle h = new ScanHandle(id, packettype, address);
                m_Handles.Add(id, h);
                return h;
            }
        }

        public ScanHandle GetHandle(string id)
        {
            lock (m_Handles)
            {
                ScanHandle h;
                return id != null && m_Handles.TryGetValue(id, out h) ? h : null;
            }
        }

        public bool ReleaseHandle(string id)
        {
            ScanHandle h;
            lock (m_Handles)
            {
                if (id == null || !m_Handles.TryGetValue(id, out h)) return false;
                m_Handles.Remove(id);
            }
            h.Release();
            return true;
        }

        public void ReleaseAll()
        {
            List<string> ids;
            lock (m_Handles) ids = new List<string>(m_Handles.Keys);
            foreach (string id in ids) ReleaseHandle(id);
        }

        private void Run()
        {
            double next = m_Clock.Elapsed.TotalMilliseconds;
            double last = next;
            while (true)
            {
                int frequency = m_Device.GetInt("scan_frequency");
                double period = 1000.0 / frequency;
                next += period;
                double now = m_Clock.Elapsed.TotalMilliseconds;
                if (next > now)
                {
                    Thread.Sleep((int)(next - now));
                    now = m_Clock.Elapsed.TotalMilliseconds;
                }
                else if (now - next > period)
                {
                    next = now;
                }
                List<StreamClient> targets = new List<StreamClient>();
                lock (m_Handles)
                {
                    double measured = 1000.0 / Math.Max(now - last, 0.001);
                    m_MeasuredFrequency = m_MeasuredFrequency == 0 ? frequency : m_MeasuredFrequency * 0.9 + measured * 0.1;
                    foreach (ScanHandle h in m_Handles.Values)
                    {
                        StreamClient c = h.Client;
                        if (h.Streaming && c != null && !c.Closed) targets.Add(c);
                    }
                }
                last = now;
                if (targets.Count > 0)
                {
                    byte[] scan = BuildScan(m_Device.GetInt("samples_per_scan"), m_Device.GetString("scan_direction") == "ccw", now / 1000.0);
                    foreach (StreamClient c in targets) c.Offer(scan);
                }
            }
        }

        /// <summary>
        /// One scan as consecutive packets. Per packet (little endian): 0-1 magic 5C A2, 4 UInt32
        /// packet size, 8 UInt16 header size, 14 UInt64 timestamp (new every scan), 38 UInt16
        /// points in the whole scan, 40 UInt16 points in this packet, 44 Int32 angle of the
        /// packet's first point and 48 Int32 angle step (both 1/10000 degree), 52/56 UInt32 IQ
        /// active/error bits, 64 UInt32 field bits; then per point a UInt32 with the distance in mm
        /// in bits 0-19 (0xFFFFF = no echo) and the amplitude in bits 20-31.
        /// </summary>
        private byte[] BuildScan(int samples, bool ccw, double time)
        {
            ulong timestamp = (ulong)(time * 1000000.0);
            if (timestamp <= m_LastTimestamp) timestamp = m_LastTimestamp + 1;
            m_LastTimestamp = timestamp;

            int sign = ccw ? 1 : -1;
            int step = sign * (int)Math.Round(3600000.0 / samples);
            double first = sign * -1800000.0;
            int packets = (samples + CMAXPOINTSPERPACKET - 1) / CMAXPOINTSPERPACKET;
            int[] counts = new int[packets];
            int total = 0;
            for (int p = 0; p < packets; p++)
            {
                counts[p] = samples / packets + (p < samples % packets ? 1 : 0);
                total += CHEADERSIZE + counts[p] * 4;
            }

            byte[] buf = new byte[total];
            int pos = 0;
            int index = 0;
            for (int p = 0; p < packets; p++)
            {
                int size = CHEADERSIZE + counts[p] * 4;
                int start = (int)Math.Round(first + index * sign * 3600000.0 / samples);
                buf[pos] = 0x5C;
                buf[pos + 1] = 0xA2;
                Put(buf, pos + 4, BitConverter.GetBytes((uint)size));
                Put(buf, pos + 8, BitConverter.GetBytes((ushort)CHEADERSIZE));
                Put(buf, pos + 14, BitConverter.GetBytes(timestamp));
                Put(buf, pos + 38, BitConverter.GetBytes((ushort)samples));
                Put(buf, pos + 40, BitConverter.GetBytes((ushort)counts[p]));
                Put(buf, pos + 44, BitConverter.GetBytes(start));
                Put(buf, pos + 48, BitConverter.GetBytes(step));
                int q = pos + CHEADERSIZE;
                for (int j = 0; j < counts[p]; j++)
                {
                    double angle = (start + (double)j * step) / 10000.0 * Math.PI / 180.0;
                    Put(buf, q, BitConverter.GetBytes(Measure(angle, time)));
                    q += 4;
                }
                pos += size;
                index += counts[p];
            }
            return buf;
        }

        private static void Put(byte[] buf, int offset, byte[] value)
        {
            Array.Copy(value, 0, buf, offset, value.Length);
        }

        #region Scene
        // Scanner at the origin, millimetres. Room walls at x = -2500 / 4500 and y = -2000 / 3000,
        // a doorway in the wall y = 3000 for x in 500..1500 (no echo through it), and a round object
        // (radius 200) moving to and fro along y = 1200.
        private const double CWALLLEFT = -2500, CWALLRIGHT = 4500, CWALLBOTTOM = -2000, CWALLTOP = 3000;
        private const double CDOORFROM = 500, CDOORTO = 1500;
        private const double CObjectRadius = 200, CObjectY = 1200;

        /// <summary>
        /// The echo along one ray: distance and amplitude packed as in the point word.
        /// </summary>
        private uint Measure(double angle, double time)
        {
            double dx = Math.Cos(angle);
            double dy = Math.Sin(angle);

            // nearest wall
            double tx = dx > 1e-12 ? CWALLRIGHT / dx : dx < -1e-12 ? CWALLLEFT / dx : double.MaxValue;
            double ty = dy > 1e-12 ? CWALLTOP / dy : dy < -1e-12 ? CWALLBOTTOM / dy : double.MaxValue;
            double dist = Math.Min(tx, ty);
            double incidence = tx < ty ? Math.Abs(dx) : Math.Abs(dy);
            bool echo = true;
            if (ty <= tx && dy > 0)
            {
                double x = dx * ty;
                if (x > CDOORFROM && x < CDOORTO) echo = false;
            }
            int amplitude = (int)(80 + 300 * incidence * 3000.0 / (3000.0 + dist));

            // the moving object, 8 s one way
            double cx = 1000 + 2500 * Math.Sin(2 * Math.PI * time / 16.0);
            double b = dx * cx + dy * CObjectY;
            double c = cx * cx + CObjectY * CObjectY - CObjectRadius * CObjectRadius;
            double disc = b * b - c;
            if (disc >= 0)
            {
                double t = b - Math.Sqrt(disc);
                if (t > 0 && (t < dist || !echo))
                {
                    dist = t;
                    echo = true;
                    amplitude = 900;
                }
            }

            if (!echo) return CINVALIDDISTANCE;
            double noise;
            lock (m_Random) noise = (m_Random.NextDouble() - 0.5) * (6 + dist * 0.002);
            uint d = (uint)Math.Max(0, Math.Min(CINVALIDDISTANCE - 1, Math.Round(dist + noise)));
            return d | ((uint)Math.Min(amplitude, 4095) << 20);
        }
        #endregion
    }
}
