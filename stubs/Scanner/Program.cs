// Stand-in for the VDM2000 Ethernet laser scanner (the device itself), which cannot be had here.
// A plain console program that answers in the scanner's place on this machine's loopback only:
// - HTTP/1.0 (default 127.0.0.1:80): /ssdp.xml and the cmd/... commands the communication DTM
//   and the device DTM send, replies in the line layout VDM2000IPBaseCmd.GetRepsonseHashList reads;
// - the TCP scan stream on the port request_handle_tcp returns (ScanStream.cs);
// - SSDP (default 127.0.0.1:1900): answers an M-SEARCH datagram with a datagram to its sender.
// State (parameters, application data, scan handles) is kept in memory; scans are computed.
//
// mono Scanner.exe [--http ADDRESS:PORT] [--ssdp ADDRESS:PORT] [--product NAME] [--family CODE] [--version MAJOR.MINOR]

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Scanner
{
    class Program
    {
        static int Main(string[] args)
        {
            IPEndPoint http = new IPEndPoint(IPAddress.Loopback, 80);
            IPEndPoint ssdp = new IPEndPoint(IPAddress.Loopback, 1900);
            string product = "R2000";
            string family = "1";
            string version = "1.2";
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string value = i + 1 < args.Length ? args[i + 1] : null;
                    switch (args[i])
                    {
                        case "--http": http = ParseEndPoint(value); i++; break;
                        case "--ssdp": ssdp = ParseEndPoint(value); i++; break;
                        case "--product": product = value ?? throw new ArgumentException("--product needs a name"); i++; break;
                        case "--family": family = value ?? throw new ArgumentException("--family needs a code"); i++; break;
                        case "--version":
                            if (value == null || !Regex.IsMatch(value, @"^\d+\.\d+$")) throw new ArgumentException("--version needs MAJOR.MINOR");
                            version = value;
                            i++;
                            break;
                        default: throw new ArgumentException("unknown option " + args[i]);
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("usage: Scanner.exe [--http ADDRESS:PORT] [--ssdp ADDRESS:PORT] [--product NAME] [--family CODE] [--version MAJOR.MINOR]");
                return 2;
            }

            Device device = new Device(http, product, family, version);
            TcpListener listener = new TcpListener(http);
            UdpClient udp;
            try
            {
                listener.Start();
                udp = new UdpClient(ssdp);
            }
            catch (SocketException e)
            {
                Console.Error.WriteLine("cannot listen: " + e.Message);
                return 1;
            }
            new Thread(() => SsdpLoop(udp, device)) { IsBackground = true, Name = "ssdp" }.Start();
            Console.WriteLine("scanner stand-in: http " + http + ", ssdp " + ssdp + ", product " + product + ", family " + family + ", protocol " + version);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(_ => HttpConnection(client, device));
            }
        }

        /// <summary>
        /// ADDRESS:PORT; only loopback addresses are taken.
        /// </summary>
        private static IPEndPoint ParseEndPoint(string text)
        {
            int colon = text == null ? -1 : text.LastIndexOf(':');
            IPAddress address;
            int port;
            if (colon <= 0 || !IPAddress.TryParse(text.Substring(0, colon), out address) || !int.TryParse(text.Substring(colon + 1), out port) || port < 0 || port > 65535)
            {
                throw new ArgumentException("expected ADDRESS:PORT, got " + text);
            }
            if (!IPAddress.IsLoopback(address))
            {
                throw new ArgumentException(address + " is not a loopback address");
            }
            return new IPEndPoint(address, port);
        }

        #region HTTP
        /// <summary>
        /// One request per connection (HTTP/1.0), then close.
        /// </summary>
        private static void HttpConnection(TcpClient client, Device device)
        {
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 5000;
                    string method, target;
                    byte[] body;
                    if (!ReadRequest(stream, out method, out target, out body)) return;

                    string path = target;
                    string query = "";
                    int q = target.IndexOf('?');
                    if (q >= 0)
                    {
                        path = target.Substring(0, q);
                        query = target.Substring(q + 1);
                    }
                    // "//cmd/get_protocol_info" (008 HTTPCommunication asks with a leading slash) is the same command.
                    path = path.TrimStart('/');
                    if (body.Length > 0)
                    {
                        string form = Encoding.UTF8.GetString(body);
                        query = query.Length == 0 ? form : query + "&" + form;
                    }

                    int status = 200;
                    string type = "application/json";
                    string reply;
                    if (path == "ssdp.xml" && method == "GET")
                    {
                        type = "text/xml";
                        reply = device.SsdpXml();
                    }
                    else if (path.StartsWith("cmd/"))
                    {
                        reply = device.Command(path.Substring(4), query);
                    }
                    else
                    {
                        status = 404;
                        type = "text/plain";
                        reply = "not found\r\n";
                    }
                    Console.WriteLine("http: " + method + " " + target + " -> " + status);

                    byte[] data = Encoding.UTF8.GetBytes(reply);
                    string head = "HTTP/1.0 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n" +
                                  "Content-Type: " + type + "\r\n" +
                                  "Content-Length: " + data.Length + "\r\n" +
                                  "Connection: close\r\n\r\n";
                    byte[] headdata = Encoding.ASCII.GetBytes(head);
                    stream.Write(headdata, 0, headdata.Length);
                    stream.Write(data, 0, data.Length);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("http: " + e.GetType().Name + ": " + e.Message);
            }
        }

        private static bool ReadRequest(Stream stream, out string method, out string target, out byte[] body)
        {
            method = target = null;
            body = new byte[0];
            MemoryStream head = new MemoryStream();
            int matched = 0;
            while (matched < 4)
            {
                int b = stream.ReadByte();
                if (b < 0 || head.Length > 65536) return false;
                head.WriteByte((byte)b);
                matched = (b == (matched % 2 == 0 ? '\r' : '\n')) ? matched + 1 : (b == '\r' ? 1 : 0);
            }
            string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None);
            string[] request = lines[0].Split(' ');
            if (request.Length < 2) return false;
            method = request[0];
            target = request[1];
            int length = 0;
            foreach (string line in lines)
            {
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                {
                    int.TryParse(line.Substring(15).Trim(), out length);
                }
            }
            if (length > 0)
            {
                body = new byte[length];
                int read = 0;
                while (read < length)
                {
                    int n = stream.Read(body, read, length - read);
                    if (n <= 0) return false;
                    read += n;
                }
            }
            return true;
        }
        #endregion

        #region SSDP
        private const string CDEVICETYPE = "urn:dordevel-quadalio-com:device:R2000:1";

        /// <summary>
        /// Answers an M-SEARCH for this device type (or ssdp:all / upnp:rootdevice) with a
        /// datagram to the sender; 008 UPnp records the sender address of any answer.
        /// </summary>
        private static void SsdpLoop(UdpClient udp, Device device)
        {
            while (true)
            {
                try
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    string text = Encoding.ASCII.GetString(udp.Receive(ref from));
                    if (!text.StartsWith("M-SEARCH ")) continue;
                    Match st = Regex.Match(text, @"^ST:[ \t]*(.*?)\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    string target = st.Success ? st.Groups[1].Value.Trim() : "";
                    if (target != "ssdp:all" && target != "upnp:rootdevice" && target != CDEVICETYPE && target != device.Udn)
                    {
                        Console.WriteLine("ssdp: search for " + target + " from " + from + " ignored");
                        continue;
                    }
                    string answer = "HTTP/1.1 200 OK\r\n" +
                                    "CACHE-CONTROL: max-age=1800\r\n" +
                                    "EXT:\r\n" +
                                    "LOCATION: http://" + device.HttpEndPoint + "/ssdp.xml\r\n" +
                                    "SERVER: scanner-stand-in UPnP/1.0\r\n" +
                                    "ST: " + target + "\r\n" +
                                    "USN: " + device.Udn + (target == device.Udn ? "" : "::" + target) + "\r\n\r\n";
                    byte[] data = Encoding.ASCII.GetBytes(answer);
                    udp.Send(data, data.Length, from);
                    Console.WriteLine("ssdp: answered " + from);
                }
                catch (SocketException e)
                {
                    Console.WriteLine("ssdp: " + e.Message);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// The scanner's state and its commands.
    /// </summary>
    class Device
    {
        private const int CERR_UNKNOWN_COMMAND = 100;
        private const int CERR_UNKNOWN_PARAMETER = 110;
        private const int CERR_INVALID_VALUE = 120;
        private const int CERR_READ_ONLY = 130;
        private const int CERR_INVALID_HANDLE = 140;

        private readonly object m_Lock = new object();
        private readonly IPEndPoint m_HttpEndPoint;
        private readonly string m_VersionMajor;
        private readonly string m_VersionMinor;
        private readonly List<Parameter> m_Params;
        private readonly List<Parameter> m_Iq;
        private readonly Dictionary<string, string> m_AppData = new Dictionary<string, string>();
        private readonly ScanEngine m_Engine;

        public Device(IPEndPoint http, string product, string family, string version)
        {
            m_HttpEndPoint = http;
            m_VersionMajor = version.Split('.')[0];
            m_VersionMinor = version.Split('.')[1];
            m_Params = ParameterTable.CreateParams(product, family, http.Address.ToString());
            m_Iq = ParameterTable.CreateIq();
            m_Engine = new ScanEngine(this);
        }

        public IPEndPoint HttpEndPoint
        {
            get { return m_HttpEndPoint; }
        }

        public string Udn
        {
            get { return "uuid:00000000-0000-1000-8000-" + GetString("mac_address").ToLowerInvariant(); }
        }

        public string GetString(string name)
        {
            lock (m_Lock) return Find(m_Params, name).Value;
        }

        public int GetInt(string name)
        {
            return int.Parse(GetString(name), CultureInfo.InvariantCulture);
        }

        private static Parameter Find(List<Parameter> list, string name)
        {
            return list.Find(p => p.Name == name);
        }

        /// <summary>
        /// The device description; the DTM reads serialNumber and the protocol version from it.
        /// </summary>
        public string SsdpXml()
        {
            lock (m_Lock)
            {
                return "<?xml version=\"1.0\"?>\r\n" +
                       "<root xmlns=\"urn:schemas-upnp-org:device-1-0\">\r\n" +
                       "<specVersion><major>1</major><minor>0</minor></specVersion>\r\n" +
                       "<device>\r\n" +
                       "<deviceType>urn:dordevel-quadalio-com:device:R2000:1</deviceType>\r\n" +
                       "<friendlyName>" + Xml((Find(m_Params, "product").Value + " " + Find(m_Params, "user_tag").Value).Trim()) + "</friendlyName>\r\n" +
                       "<manufacturer>" + Xml(Find(m_Params, "vendor").Value) + "</manufacturer>\r\n" +
                       "<modelName>" + Xml(Find(m_Params, "product").Value) + "</modelName>\r\n" +
                       "<serialNumber>" + Xml(Find(m_Params, "serial").Value) + "</serialNumber>\r\n" +
                       "<UDN>" + Udn + "</UDN>\r\n" +
                       "<X_pfsdpVersionMajor>" + m_VersionMajor + "</X_pfsdpVersionMajor>\r\n" +
                       "<X_pfsdpVersionMinor>" + m_VersionMinor + "</X_pfsdpVersionMinor>\r\n" +
                       "</device>\r\n" +
                       "</root>\r\n";
            }
        }

        private static string Xml(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// Runs cmd/NAME?QUERY and gives the reply body. Unknown commands and parameters answer
        /// a non-zero error_code (HTTP stays 200).
        /// </summary>
        public string Command(string name, string query)
        {
            Reply reply = new Reply();
            lock (m_Lock)
            {
                Find(m_Params, "scan_frequency_measured").Value = m_Engine.MeasuredFrequency.ToString("0.###", CultureInfo.InvariantCulture);
                List<KeyValuePair<string, string>> args = ParseQuery(query);
                switch (name)
                {
                    case "get_protocol_info":
                        reply.Add("protocol_name", "pfsdp", true);
                        reply.Add("version_major", m_VersionMajor, false);
                        reply.Add("version_minor", m_VersionMinor, false);
                        break;
                    case "list_parameters":
                        reply.AddList("parameters", m_Params.ConvertAll(p => p.Name));
                        break;
                    case "get_parameter":
                        GetParameters(m_Params, args, reply);
                        break;
                    case "get_iq_parameter":
                        GetParameters(m_Iq, args, reply);
                        break;
                    case "set_parameter":
                        SetParameters(args, reply);
                        break;
                    case "factory_reset":
                    // Both commands reset every writable parameter and ignore any list argument
                    // here, whereas the scanner's reset_parameter resets only the parameters named
                    // in its list.
                    case "reset_parameter":
                        foreach (Parameter p in m_Params) if (p.Writable) p.Value = p.Default;
                        m_AppData.Clear();
                        break;
                    case "reboot_device":
                        m_Engine.ReleaseAll();
                        break;
                    case "get_app_data":
                        GetAppData(args, reply);
                        break;
                    case "set_app_data":
                        SetAppData(args, reply);
                        break;
                    case "request_handle_tcp":
                        string packettype = Arg(args, "packet_type") ?? "C";
                        ScanHandle created = m_Engine.CreateHandle(packettype, m_HttpEndPoint.Address);
                        reply.Add("port", created.Port.ToString(CultureInfo.InvariantCulture), false);
                        reply.Add("handle", created.Id, true);
                        break;
                    case "start_scanoutput":
                    case "stop_scanoutput":
                    // No watchdog timeout is kept, so feed_watchdog only checks the handle. On the
                    // scanner, a handle whose watchdog is not fed stops its scan output and is
                    // released.
                    case "feed_watchdog":
                        ScanHandle h = m_Engine.GetHandle(Arg(args, "handle"));
                        if (h == null)
                        {
                            reply.Error(CERR_INVALID_HANDLE, "invalid handle");
                        }
                        else if (name != "feed_watchdog")
                        {
                            h.Streaming = name == "start_scanoutput";
                        }
                        break;
                    case "release_handle":
                        if (!m_Engine.ReleaseHandle(Arg(args, "handle")))
                        {
                            reply.Error(CERR_INVALID_HANDLE, "invalid handle");
                        }
                        break;
                    default:
                        reply.Error(CERR_UNKNOWN_COMMAND, "unknown command: " + name);
                        break;
                }
            }
            return reply.ToString();
        }

        /// <summary>
        /// list=a;b;c (a trailing ';' is allowed); without a list every parameter of the group.
        /// </summary>
        private static void GetParameters(List<Parameter> group, List<KeyValuePair<string, string>> args, Reply reply)
        {
            string list = Arg(args, "list");
            List<string> names = list == null ? group.ConvertAll(p => p.Name) : new List<string>(list.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            List<string> unknown = new List<string>();
            foreach (string n in names)
            {
                Parameter p = Find(group, n);
                if (p == null)
                {
                    unknown.Add(n);
                }
                else
                {
                    reply.Add(p.Name, p.Value, p.Kind != ParameterKind.Int && p.Kind != ParameterKind.Double);
                }
            }
            if (unknown.Count > 0)
            {
                reply.Error(CERR_UNKNOWN_PARAMETER, "unknown parameter: " + string.Join(";", unknown.ToArray()));
            }
        }

        /// <summary>
        /// name=value&amp;...; all values are checked first, then all are applied, so a refused
        /// write changes nothing.
        /// </summary>
        private void SetParameters(List<KeyValuePair<string, string>> args, Reply reply)
        {
            List<KeyValuePair<Parameter, string>> changes = new List<KeyValuePair<Parameter, string>>();
            foreach (KeyValuePair<string, string> a in args)
            {
                Parameter p = Find(m_Params, a.Key);
                if (p == null)
                {
                    reply.Error(CERR_UNKNOWN_PARAMETER, "unknown parameter: " + a.Key);
                    return;
                }
                if (!p.Writable)
                {
                    reply.Error(CERR_READ_ONLY, "parameter is read-only: " + a.Key);
                    return;
                }
                string value = p.Normalize(a.Value ?? "");
                if (value == null)
                {
                    reply.Error(CERR_INVALID_VALUE, "invalid value for " + a.Key + ": " + a.Value);
                    return;
                }
                changes.Add(new KeyValuePair<Parameter, string>(p, value));
            }
            foreach (KeyValuePair<Parameter, string> c in changes) c.Key.Value = c.Value;
        }

        /// <summary>
        /// Application data (fields, IO logic): a store of named text values the DTM writes and
        /// reads back; a name never written reads as "".
        /// </summary>
        private void GetAppData(List<KeyValuePair<string, string>> args, Reply reply)
        {
            string list = Arg(args, "list");
            IEnumerable<string> names = list == null ? (IEnumerable<string>)new List<string>(m_AppData.Keys) : list.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string n in names)
            {
                string value;
                reply.Add(n, m_AppData.TryGetValue(n, out value) ? value : "", true);
            }
        }

        private void SetAppData(List<KeyValuePair<string, string>> args, Reply reply)
        {
            foreach (KeyValuePair<string, string> a in args)
            {
                if (!Regex.IsMatch(a.Key, "^[A-Za-z0-9_]+$") || a.Value == null)
                {
                    reply.Error(CERR_INVALID_VALUE, "invalid application data item: " + a.Key);
                    return;
                }
            }
            foreach (KeyValuePair<string, string> a in args) m_AppData[a.Key] = a.Value;
        }

        private static string Arg(List<KeyValuePair<string, string>> args, string name)
        {
            KeyValuePair<string, string> a = args.Find(x => x.Key == name);
            return a.Key == null ? null : a.Value;
        }

        /// <summary>
        /// a=b&amp;c=d, percent-decoded (values come from Uri.EscapeDataString); a name without '='
        /// has a null value.
        /// </summary>
        private static List<KeyValuePair<string, string>> ParseQuery(string query)
        {
            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
            foreach (string part in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = part.IndexOf('=');
                string key = Uri.UnescapeDataString(eq < 0 ? part : part.Substring(0, eq));
                string value = eq < 0 ? null : Uri.UnescapeDataString(part.Substring(eq + 1));
                result.Add(new KeyValuePair<string, string>(key, value));
            }
            return result;
        }
    }

    /// <summary>
    /// A reply body: "{", one "key":value per CRLF line, arrays closed by "]" in column 0, then
    /// error_code and error_text, "}". Text is quoted, and '"', '\', control and non-ASCII
    /// characters are written as \uXXXX (VDM2000IPBaseCmd.DecodeString reads them back).
    /// </summary>
    class Reply
    {
        private readonly StringBuilder m_Lines = new StringBuilder();
        private int m_ErrorCode;
        private string m_ErrorText = "success";

        public void Add(string key, string value, bool quoted)
        {
            m_Lines.Append(Quote(key)).Append(':').Append(quoted ? Quote(value) : value).Append(",\r\n");
        }

        public void AddList(string key, List<string> items)
        {
            m_Lines.Append(Quote(key)).Append(":[\r\n");
            for (int i = 0; i < items.Count; i++)
            {
                m_Lines.Append(Quote(items[i])).Append(i + 1 < items.Count ? ",\r\n" : "\r\n");
            }
            m_Lines.Append("],\r\n");
        }

        public void Error(int code, string text)
        {
            m_ErrorCode = code;
            m_ErrorText = text;
        }

        private static string Quote(string text)
        {
            StringBuilder sb = new StringBuilder("\"");
            foreach (char ch in text)
            {
                if (ch == '"' || ch == '\\' || ch < 0x20 || ch > 0x7E)
                {
                    sb.Append("\\u").Append(((int)ch).ToString("x4"));
                }
                else
                {
                    sb.Append(ch);
                }
            }
            return sb.Append('"').ToString();
        }

        public override string ToString()
        {
            return "{\r\n" + m_Lines +
                   "\"error_code\":" + m_ErrorCode.ToString(CultureInfo.InvariantCulture) + ",\r\n" +
                   "\"error_text\":" + Quote(m_ErrorText) + "\r\n" +
                   "}";
        }
    }
}
