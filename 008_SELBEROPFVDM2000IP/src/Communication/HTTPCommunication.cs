using System;
using System.Collections;
using System.Windows.Forms;
using CWGenericBase;
using SELBERO.DTM.General;
using SELBERO.PF.VDM2000IP.Dtm;
using CWBaseDefinitions;
using SELBERO.PROTOCOL.VDM2000IP.Communication;
using SELBERO.PROTOCOL.VDM2000IP.Cmds;
using System.Net;
using System.IO;
using System.Threading;
using System.Xml;
using SDKTYPELIBLib;
using Microsoft.Win32;

namespace SELBERO.PF.VDM2000IP.Communication
{
  [System.Runtime.InteropServices.ComVisible(false)]
  internal class HTTPCommunication : BaseClass
  {
    private enum enumCommState { Offline, Connected, Validating, NoConnection, Online, GoingOffline }
    private string m_HttpAddress = "";
    private ArrayList m_TransactionCol;
    private DtmComm m_Comm;
    private VDM2000IPCommunicationMode m_CommMode;
    private string m_AutoSerial = "";
    private string m_AutoCmd = "";
    private Thread m_CommThread;
    private enumCommState m_CommState;
    private TCPCommunication m_TcpComm;
    private bool m_TcpFeedSupported = false;
    private System.Threading.Timer m_TcpTimer;
    private AutoResetEvent m_CommEvent;
    private static string m_LoginName = "";
    private static string m_LoginPassword = "";

    /// <summary>
    /// Read once per process from the current user's registry, and shared by all instances.
    /// </summary>
    static HTTPCommunication()
    {
      m_LoginName = ToolFunctions.GetRegValue(Registry.CurrentUser, "SOFTWARE\\DORDEVEL+QUADALIO\\DTMS\\PFVDM2000Dtm", "HttpLoginName", "");
      m_LoginPassword = ToolFunctions.GetRegValue(Registry.CurrentUser, "SOFTWARE\\DORDEVEL+QUADALIO\\DTMS\\PFVDM2000Dtm", "HttpLoginPassword", "");
    }

    public HTTPCommunication(DtmComm comm)
        : base(comm.Tracer)
    {
      try
      {
        Tracer.TraceIn();
        m_TransactionCol = new ArrayList();
        m_Comm = comm;
        m_CommThread = new Thread(CommunicationThreadExecuter);
        m_CommEvent = new AutoResetEvent(false);
        m_CommThread.Start();
        Tracer.TraceOut();
      }
      catch (Exception exc)
      {
        Tracer.Exception(TRACE_MODULE.TM_OTHER, exc);
      }
    }

    protected override bool Dispose(bool disposing)
    {
      bool ret = false;
      try
      {
        Tracer.TraceIn();
        if (disposing)
        {
          // The thread is aborted before the event it waits on is closed.
          if (m_CommThread != null) m_CommThread.Abort();

          if (m_TcpComm != null) m_TcpComm.Dispose();

          if (m_TransactionCol != null)
            lock (m_TransactionCol.SyncRoot) m_TransactionCol.Clear();
          if (m_CommEvent != null)
            m_CommEvent.Close();
        }
        m_TcpComm = null;
        m_TransactionCol = null;
        m_Comm = null;
        m_CommThread = null;
        m_CommEvent = null;
        ret = true;
        Tracer.TraceOut();
      }
      catch (Exception exc)
      {
        Tracer.Exception(TRACE_MODULE.TM_OTHER, exc);
      }
      return ret;
    }

    public string HTTPAddress
    {
      get { return m_HttpAddress; }
      set { m_HttpAddress = value; }
    }

    public static bool GetConnectionInfo(string httpaddress, out string serial, out string cmd, out string versionmajor, out string versionminor)
    {
      bool ret = false;
      string strResponse = "";

      serial = "";
      cmd = "";
      versionmajor = "";
      versionminor = "";

      strResponse = HttpRead(httpaddress, "ssdp.xml", null, "", null, null, "", "");
      // True whenever the device answered, even if the XML cannot be read.
      if (strResponse != "")
      {
        ret = true;
        try
        {
          XmlDocument xdoc = new XmlDocument();
          XmlNamespaceManager xnm = null;
          XmlElement el = null;

          xdoc.LoadXml(strResponse);
          xnm = new XmlNamespaceManager(xdoc.NameTable);
          // The default namespace is mapped to prefix "x" so the XPath can match. Without an xmlns
          // the prefix is undefined, selection throws, and the outputs stay "".
          for (int i = 0; i < xdoc.DocumentElement.Attributes.Count; i++)
          {
            XmlAttribute xatt = xdoc.DocumentElement.Attributes[i];
            if (xatt.Name == "xmlns")
            {
              xnm.AddNamespace("x", xatt.Value);
              break;
            }
          }
          el = xdoc.SelectSingleNode("/x:root/x:device/x:serialNumber", xnm) as XmlElement;
          if(el != null)serial = el.InnerText;
          el = xdoc.SelectSingleNode("/x:root/x:device/x:X_dtmAccessPath", xnm) as XmlElement;
          if (el != null)
          {
            cmd = el.InnerText;
            // Surrounding slashes are stripped so the path joins with the "/..." that HttpRead
            // keeps. "/api/" becomes "api".
            if (cmd.StartsWith("/")) cmd = cmd.Substring(1);
            if (cmd.EndsWith("/")) cmd = cmd.Substring(0, cmd.Length - 1);
          }
          el = xdoc.SelectSingleNode("/x:root/x:device/x:X_pfsdpVersionMajor", xnm) as XmlElement;
          if (el != null) versionmajor = el.InnerText;
          el = xdoc.SelectSingleNode("/x:root/x:device/x:X_pfsdpVersionMinor", xnm) as XmlElement;
          if (el != null) versionminor = el.InnerText;
        }
        catch (Exception)
        {
        }
      }
      return ret;
    }

    private void CommunicationThreadExecuter()
    {
      if (IsDisposing == false)
      {
        try
        {
          TransactionItem item = null;
          string str = "";

          while (true)
          {
            // Sets are combined by the AutoResetEvent, so one wake may cover several requests. The
            // inner loop therefore drains the whole queue.
            m_CommEvent.WaitOne();
            if (m_CommState == enumCommState.Validating)
            {
              string vmajor = "";
              string vminor = "";
              Hashtable hash;
              string protname;
              string err = "";

              // The out fields are written directly, so the serial and access path of this device
              // are kept for every later HttpRead until the next validation overwrites them.
              if (GetConnectionInfo(m_HttpAddress, out m_AutoSerial, out m_AutoCmd, out vmajor, out vminor) == false)
              {
                err = "Communication timeout";
              }
              else
              {
                if (m_AutoCmd != "")
                {
                  m_CommMode = new VDM2000IPCommunicationMode("auto", "1");
                }
                else
                {
                  m_CommMode = null;
                }
                if (vmajor == "" && vminor == "")
                {
                  str = HttpRead(m_HttpAddress, "cmd/get_protocol_info", null, "", null, m_CommMode, m_AutoSerial, m_AutoCmd);
                  if (str == "")
                  {
                    err = "Communication timeout";
                  }
                  else
                  {
                    hash = VDM2000IPBaseCmd.GetRepsonseHashList(str);
                    protname = VDM2000IPBaseCmd.GetCmdItem(hash, "protocol_name", "");
                    if (protname != "pfsdp")
                    {
                      err = ((DtmBo)m_Comm.BOModule).GetLangStringMsg("MsgProtocolNotSupported", protname);
                    }
                    else
                    {
                      vmajor = VDM2000IPBaseCmd.GetCmdItem(hash, "version_major", "");
                      vminor = VDM2000IPBaseCmd.GetCmdItem(hash, "version_minor", "");
                    }
                  }
                }
                if (err == "")
                {
                  float version = 0;
                  // Major and minor are joined as "major.minor" and compared as one number, so the
                  // minor is read as decimal digits: "1" and "02" give 1.02, "1" and "2" give 1.2.
                  version = ToolFunctions.ToUltraFloat(vmajor + "." + vminor);
                  if (version < (float)1.0)
                  {
                    err = ((DtmBo)m_Comm.BOModule).GetLangStringMsg("MsgInvalidProtocolVersion", vmajor + "." + vminor);
                  }
                  // From 1.02 on, the watchdog is fed over the TCP socket; below that,
                  // TimerCallback queues an HTTP feed_watchdog request.
                  m_TcpFeedSupported = (version >= (float)1.02);
                }
              }
              lock (m_TransactionCol.SyncRoot)
              {
                // Checked again under the lock because StopCommunication may have moved the state
                // to GoingOffline meanwhile, and that must not be overwritten by Online or
                // NoConnection.
                if (m_CommState == enumCommState.Validating)
                {
                  if (err == "")
                  {
                    m_CommState = enumCommState.Online;
                  }
                  else
                  {
                    m_CommState = enumCommState.NoConnection;
                  }
                }
              }
              if (err != "")
              {
                string message = ((DtmBo)m_Comm.BOModule).GetLangStringMsg("MsgConnectError", err);
                m_Comm.DTMModule.Events.OnErrorMessage(message);
              }
            }

            while (true)
            {
              lock (m_TransactionCol.SyncRoot)
              {
                // A connect that comes while the last items of the previous one are handled is
                // validated first: its requests wait in the queue.
                if (m_TransactionCol.Count > 0 && m_CommState != enumCommState.Validating)
                {
                  item = (TransactionItem)m_TransactionCol[0];
                  m_TransactionCol.Remove(item);
                }
                else
                {
                  item = null;
                }
              }

              if (item == null) break;
              VDM2000IPTransactionInfo info = item.Info;
              // Requests with a callback fail with CE_NoLink unless the link is Online or
              // GoingOffline. Internal items without a callback, such as the watchdog and the scan
              // stop, are still sent.
              if (m_CommState != enumCommState.Online &&
                m_CommState != enumCommState.GoingOffline &&
                item.ResponsDelegate != null)
              {
                info.CommError = COMMUNICATION_ERROR.CE_NoLink;
              }
              else
              {
                // StartsWith because the request may carry parameters after "?", which
                // FillTCPDataResponse passes on.
                if (info.Cmd.StartsWith("tcprequest_scandata"))
                {
                  FillTCPDataResponse(info);
                }
                else if (info.Cmd == "tcpstop_scandata")
                {
                  if (m_TcpComm != null)
                  {
                    str = HttpRead("cmd/stop_scanoutput?handle=" + m_TcpComm.TcpHandle, null, "", m_CommMode);
                    if (str != "")
                    {
                      // The handle is released only after the stop succeeded. The TCP connection
                      // below is dropped either way.
                      str = HttpRead("cmd/release_handle?handle=" + m_TcpComm.TcpHandle, null, "", m_CommMode);
                    }
                    if (str == "")
                    {
                      info.CommError = COMMUNICATION_ERROR.CE_CommunicationTimeout;
                    }
                    else
                    {
                      info.Response = str;
                    }
                    m_TcpComm.Dispose();
                    m_TcpComm = null;
                  }
                  else
                  {
                    info.CommError = COMMUNICATION_ERROR.CE_CommunicationTimeout;
                  }

                }
                else
                {
                  VDM2000IPCommunicationMode commmode = m_CommMode;
                  VDM2000IPConnectInfo coinfo = info.ContextInfo as VDM2000IPConnectInfo;

                  // A connect info in the context overrides the mode found at validation, so the
                  // request can use other credentials and paths.
                  if (coinfo != null) commmode = coinfo.CommMode;
                  str = HttpRead(info.Cmd, info.PostData, info.ContentType, commmode);
                  if (str == "")
                  {
                    info.CommError = COMMUNICATION_ERROR.CE_CommunicationTimeout;
                  }
                  else
                  {
                    info.Response = str;
                  }
                }
              }
              // The callback runs as a job, and this thread spins until it ends, so responses are
              // delivered one at a time in queue order.
              if (item.ResponsDelegate != null)
              {
                try
                {
                  JobTransactionCallback job = new JobTransactionCallback(item, new CodeWrights.JobManager.delAsyncJobExecute(JobTransactionCallback.StartJob));
                  if (m_Comm.DTMModule.JobManager.QueueJob(job))
                  {
                    while (job.IsFinished() == false)
                      Thread.Sleep(0);
                  }
                }
                catch (Exception)
                {
                }
              }
              item = null;
            }
          }

        }
        catch (Exception)
        {
        }
      }
    }

    private void FillTCPDataResponse(VDM2000IPTransactionInfo info)
    {
      if (m_TcpComm == null)
      {
        Hashtable hash = null;
        string cmd = info.Cmd;

        // Only the query after "?" is passed on to request_handle_tcp. Without one, packet_type=C
        // is asked for.
        ToolFunctions.NextString(ref cmd, "?");
        if (cmd == "") cmd = "packet_type=C";
        hash = VDM2000IPBaseCmd.GetRepsonseHashList(HttpRead("cmd/request_handle_tcp?" + cmd, null, "", m_CommMode));

        if (hash != null)
        {
          string handle = VDM2000IPBaseCmd.GetCmdItem(hash, "handle", "");
          int tcpport = VDM2000IPBaseCmd.GetCmdItem(hash, "port", 0);
          // A handle without a port, or a port of 0, is treated as no handle.
          if (handle == "" || tcpport == 0)
          {
            handle = "";
          }
          if (handle != "")
          {
            m_TcpComm = new TCPCommunication(Tracer, handle, m_HttpAddress, tcpport);
            if (m_TcpComm.OpenConnection() == false)
            {
              m_TcpComm.Dispose();
              m_TcpComm = null;
            }
          }
          else
          {
            string message = ((DtmBo)m_Comm.BOModule).GetLangStringMsg("MsgScanDataNotAvailable", VDM2000IPBaseCmd.GetCmdItem(hash, "error_text", ""));
            m_Comm.DTMModule.Events.OnErrorMessage(message);
            // Without scan data, all channel links are aborted after the error is shown.
            info.Channel.AbortAllCommLinks();
          }
        }
        if (m_TcpComm != null)
        {
          HttpRead("cmd/start_scanoutput?handle=" + m_TcpComm.TcpHandle, null, "", m_CommMode);
        }
        // The watchdog is fed every 30 seconds, first after 30 seconds.
        m_TcpTimer = new System.Threading.Timer(TimerCallback, null, 30000, 30000);
      }
      // Response is set only when a complete scan is ready. Otherwise it is left unchanged.
      if (m_TcpComm != null)
      {
        byte[] bret = m_TcpComm.ScanData;
        if (bret != null)
        {
          info.Response = ToolFunctions.ConvertByteArrayToString(bret);
        }
      }
      else
      {
        info.CommError = COMMUNICATION_ERROR.CE_RequiredSystemResourcesNotAvailable;
      }
    }

    public static string HttpRead(string address, string sendstr, byte[] postdata, string contenttype, CWTracer tracer, VDM2000IPCommunicationMode commmode, string serial, string cmdpath)
    {
      string responsevalue = "";
      HttpWebRequest wr;
      string httpcommand = "";
      bool passwordprotected = false;
      string userid = "dtm";
      string pwd = "";

      if (commmode != null)
      {
        passwordprotected = (commmode.CommPasswordMode == "1");
        if (passwordprotected)
        {
          pwd = "<DEVICE_PASSWORD_PREFIX>" + serial;
        }

        // Only "cmd/" paths are rewritten. Substring(3) keeps the slash: with access path "api",
        // "cmd/get_protocol_info" becomes "api/get_protocol_info".
        if(commmode.CommMode != "" && commmode.CommMode != "cmd" && sendstr.StartsWith("cmd/"))
        {
          if (commmode.CommMode == "auto")
          {
            sendstr = cmdpath + sendstr.Substring(3);
          }
          else
          {
            sendstr = commmode.CommMode + sendstr.Substring(3);
            if(passwordprotected)
            {
              // The login from the registry replaces the defaults only for explicit modes, not for
              // "auto".
              if(m_LoginName != "")userid = m_LoginName;
              if(m_LoginPassword != "")pwd = m_LoginPassword;
            }
          }
        }
      }
      httpcommand = "http://" + address + "/" + sendstr;
      try
      {

        wr = (HttpWebRequest)HttpWebRequest.Create(httpcommand);
        // Allows 1 second to get the response and 5 seconds for each stream read or write.
        wr.Timeout = 1000;
        wr.ReadWriteTimeout = 5000;
        // HTTP 1.0 without keep-alive or proxy: each request opens its own direct connection.
        wr.ProtocolVersion = HttpVersion.Version10;
        wr.ContentType = "text/plain";
        wr.KeepAlive = false;
        wr.Proxy = null;
        if (passwordprotected)
        {
          wr.Credentials = new NetworkCredential(userid, pwd);
        }
        if (postdata != null)
        {
          wr.Method = "POST";
          wr.ContentType = contenttype;
          Stream stream = wr.GetRequestStream();
          stream.Write(postdata, 0, postdata.Length);
          stream.Close();
        }
        // Any failure leaves the result "", which callers treat as a communication timeout.
        try
        {
          using (HttpWebResponse ws = (HttpWebResponse)wr.GetResponse())
          {
            if (ws != null)
            {
              using(Stream streamr = ws.GetResponseStream())
              {
                using(StreamReader sr = new StreamReader(streamr))
                {
                  responsevalue = sr.ReadToEnd();
                }
                ws.Close();
              }
            }
          }
        }
        catch (Exception)
        {
        }

      }
      catch (Exception)
      {
      }

      if (tracer != null)
      {
        tracer.Trace(TRACE_MODULE.TM_TRANSACTIONS, TRACE_LEVEL.TL_INFORMATIONAL, "HTTPRequest: " + httpcommand);
        tracer.Trace(TRACE_MODULE.TM_TRANSACTIONS, TRACE_LEVEL.TL_INFORMATIONAL, "HTTPResponse: " + responsevalue);
      }
      return responsevalue;
    }

    private string HttpRead(string sendstr, byte[] postdata, string contenttype, VDM2000IPCommunicationMode commmode)
    {
      return HttpRead(m_HttpAddress, sendstr, postdata, contenttype, Tracer, commmode, m_AutoSerial, m_AutoCmd);
    }

    public bool TransactionRequest(VDM2000IPTransactionInfo transinfo, OnTransactionResponseDelegate responsedelegate)
    {
      bool ret = false;

      lock (m_TransactionCol.SyncRoot)
      {
        // Requests are also accepted while Validating or NoConnection. They wait in the queue
        // until validation ends.
        if (m_CommState != enumCommState.Offline &&
           m_CommState != enumCommState.GoingOffline)
        {
          m_TransactionCol.Add(new TransactionItem(transinfo, responsedelegate));
          ret = true;
        }
      }
      if (ret) m_CommEvent.Set();
      return ret;
    }

    public bool StartCommunication()
    {
      bool retval = false;

      lock (m_TransactionCol.SyncRoot)
      {
        // Only an Offline link can be started. Validation runs on the worker thread.
        if (m_CommState == enumCommState.Offline)
        {
          m_CommState = enumCommState.Validating;
          retval = true;
        }
      }
      if (retval) m_CommEvent.Set();
      return retval;
    }
    public bool StopCommunication()
    {
      bool retval = false;

      lock (m_TransactionCol.SyncRoot)
      {
        if ((m_CommState != enumCommState.Offline) &&
           (m_CommState != enumCommState.GoingOffline))
        {
          m_CommState = enumCommState.GoingOffline;
          retval = true;
        }
      }
      // Pending requests are dropped, a scan stop is queued if a TCP feed runs, and the worker
      // gets up to 10 seconds to empty the queue before the state becomes Offline.
      if (retval)
      {
        lock (m_TransactionCol.SyncRoot) m_TransactionCol.Clear();
        PerformanceTime pfm = new PerformanceTime();
        if (m_TcpComm != null)
        {
          lock (m_TransactionCol.SyncRoot)
          {
            m_TransactionCol.Insert(0, new TransactionItem(new VDM2000IPTransactionInfo(null, "", "", "tcpstop_scandata"), null));
          }
          m_CommEvent.Set();
        }
        pfm.SetStart();
        while (m_TransactionCol.Count > 0)
        {
          System.Threading.Thread.Sleep(0);
          if (pfm.TimeElapstMS >= 10000) break;
        }
        if (m_TcpTimer != null)
        {
          m_TcpTimer.Dispose();
          m_TcpTimer = null;
        }
        lock (m_TransactionCol.SyncRoot)
        {
          m_CommState = enumCommState.Offline;
          m_TcpFeedSupported = false;
        }
      }
      return retval;
    }
    private void TimerCallback(object state)
    {
      if (IsDisposed == false)
      {
        try
        {
          if (m_TcpComm != null)
          {
            if (m_TcpFeedSupported == false)
            {
              lock (m_TransactionCol.SyncRoot)
              {
                VDM2000IPTransactionInfo info = new VDM2000IPTransactionInfo(null, "", "", "cmd/feed_watchdog?handle=" + m_TcpComm.TcpHandle);
                // Inserted at the front so it goes ahead of pending requests.
                m_TransactionCol.Insert(0, new TransactionItem(info, null));
              }
              m_CommEvent.Set();
            }
            else
            {
              m_TcpComm.FeedWatchdog();
            }
          }
        }
        catch (Exception)
        {
        }
      }
    }
  }

  [System.Runtime.InteropServices.ComVisible(false)]
  class TCPCommunication : BaseClass
  {
    private const int CBUFSIZE = 1024;
    /// <summary>
    /// The header fields read go up to the two bytes at offset 40, so a packet must hold at least
    /// 42 bytes.
    /// </summary>
    private const uint CMINPACKETSIZE = 42;
    private byte[] m_Buffer = new byte[CBUFSIZE];
    private string m_TcpAddress = "";
    private int m_TcpPort = 0;
    private string m_TcpHandle = "";
    private System.Net.Sockets.Socket m_TcpSocket = null;
    private byte[] m_ScanPacketBuf = null;
    private byte[] m_ScanReadBuf = null;
    private uint m_ScanReadPacketSize = 0;
    private ushort m_ScanPointsScan = 0;
    private ushort m_ScanPointsCurrent = 0;
    private byte[] m_ScanRead = null;

    public TCPCommunication(CWTracer tracer, string tcphandle, string tcpaddress, int tcpport)
      : base(tracer)
    {
      m_TcpAddress = tcpaddress;
      m_TcpPort = tcpport;
      m_TcpHandle = tcphandle;
    }

    protected override bool Dispose(bool disposing)
    {

      if (disposing && m_TcpSocket != null) m_TcpSocket.Close();

      m_TcpSocket = null;
      return true;
    }
    public bool OpenConnection()
    {
      bool ret = false;
      System.Net.IPEndPoint remoteEP = null;

      try
      {
        // Only the first address the name resolves to is tried.
        remoteEP = new System.Net.IPEndPoint(System.Net.Dns.GetHostAddresses(m_TcpAddress)[0], m_TcpPort);
      }
      catch
      {
      }
      if (remoteEP != null)
      {
        System.Net.Sockets.Socket con = new System.Net.Sockets.Socket(remoteEP.AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
        try
        {
          con.Connect(remoteEP);
        }
        catch (System.Net.Sockets.SocketException)
        {
          con = null;
        }
        // The socket is kept only if the connect succeeded.
        if (con != null && con.Connected == true) m_TcpSocket = con;

        if (m_TcpSocket != null)
        {
          ret = true;
          m_TcpSocket.BeginReceive(m_Buffer, 0, CBUFSIZE, System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(ReceiveCallback), this);
        }
      }
      return ret;
    }

    public void FeedWatchdog()
    {
      if (m_TcpSocket != null)
      {
        byte[] pack = new byte[]{0x66, 0x65, 0x65, 0x64, 0x77, 0x64, 0x67, 0x4};                  //feedwdg

        m_TcpSocket.BeginSend(pack, 0, pack.Length, System.Net.Sockets.SocketFlags.None, null, null);
      }
    }
    /// <summary>
    /// Read-and-clear: each completed scan is returned once, and null is returned until the next
    /// scan completes.
    /// </summary>
    public byte[] ScanData
    {
      get
      {
        byte[] ret = m_ScanRead;
        m_ScanRead = null;
        return ret;
      }
    }
    public string TcpHandle
    {
      get { return m_TcpHandle; }
    }

    // size of the packet at the start of m_ScanPacketBuf once its header is there; a size out of range drops the data
    private void ReadScanPacketSize()
    {
      // Zero means no header has been read yet. Eight bytes are needed to read the size at offset
      // 4.
      if (m_ScanReadPacketSize == 0 && m_ScanPacketBuf != null && m_ScanPacketBuf.Length >= 8)
      {
        m_ScanReadPacketSize = BitConverter.ToUInt32(m_ScanPacketBuf, 4);
        // The upper bound keeps the later casts of the size to int from going negative.
        if (m_ScanReadPacketSize < CMINPACKETSIZE || m_ScanReadPacketSize > int.MaxValue)
        {
          m_ScanReadPacketSize = 0;
          m_ScanPacketBuf = null;
        }
      }
    }

    private void ReceiveCallback(System.IAsyncResult ar)
    {
      try
      {
        if ((IsDisposed == false) && (IsDisposing == false))
        {
          int bytesRead = 0;
          bytesRead = m_TcpSocket.EndReceive(ar);
          if (bytesRead > 0)
          {
            byte[] oldpacket = null;
            int len = bytesRead;
            int offset = 0;

            // The new chunk is appended to the bytes left over from earlier chunks, because a
            // packet can span several receives.
            if (m_ScanPacketBuf != null)
            {
              len += m_ScanPacketBuf.Length;
              oldpacket = m_ScanPacketBuf;
            }
            m_ScanPacketBuf = new byte[len];
            if (oldpacket != null)
            {
              offset = oldpacket.Length;
              Array.Copy(oldpacket, 0, m_ScanPacketBuf, 0, oldpacket.Length);
            }
            else offset = 0;
            // m_Buffer is copied out before the next receive is armed, since that receive writes
            // into the same buffer.
            Array.Copy(m_Buffer, 0, m_ScanPacketBuf, offset, bytesRead);

            ReadScanPacketSize();

            // Each pass moves one whole packet from the front of m_ScanPacketBuf to the end of
            // m_ScanReadBuf and keeps the remaining bytes for the next packet.
            while (m_ScanReadPacketSize != 0 && m_ScanPacketBuf.Length >= m_ScanReadPacketSize)
            {
              ushort bytesInPacket = BitConverter.ToUInt16(m_ScanPacketBuf, 40);
              ushort offw = BitConverter.ToUInt16(m_ScanPacketBuf, 4);
              ushort offp = BitConverter.ToUInt16(m_ScanPacketBuf, 8);
              // Points in this packet come from the two header offsets, four bytes per point.
              // Offsets 1000 and 200 give (1000 - 200) / 4 = 200 points.
              bytesInPacket = (ushort)((offw - offp) / 4);

              if (m_ScanPacketBuf[1] != 0xa2 || m_ScanPacketBuf[0] != 0x5c)
              {
                uint temp;
                temp = m_ScanReadPacketSize;
                m_ScanReadPacketSize = 0;
                m_ScanReadPacketSize = temp;
              }
              // The point count of a scan is taken from the first packet after a reset only.
              if (m_ScanPointsScan == 0)
              {
                m_ScanPointsScan = BitConverter.ToUInt16(m_ScanPacketBuf, 38);
              }
              m_ScanPointsCurrent += bytesInPacket;
              len = (int)m_ScanReadPacketSize;
              if (m_ScanReadBuf != null)
              {
                len += m_ScanReadBuf.Length;
                oldpacket = m_ScanReadBuf;
              }
              else
              {
                oldpacket = null;
              }
              m_ScanReadBuf = new byte[len];
              if (oldpacket != null)
              {
                offset = oldpacket.Length;
                Array.Copy(oldpacket, 0, m_ScanReadBuf, 0, oldpacket.Length);
              }
              else offset = 0;
              Array.Copy(m_ScanPacketBuf, 0, m_ScanReadBuf, offset, m_ScanReadPacketSize);
              if (m_ScanPacketBuf.Length > m_ScanReadPacketSize)
              {
                oldpacket = m_ScanPacketBuf;
                len = (int)(m_ScanPacketBuf.Length - m_ScanReadPacketSize);
                m_ScanPacketBuf = new byte[len];
                Array.Copy(oldpacket, m_ScanReadPacketSize, m_ScanPacketBuf, 0, len);
              }
              else
              {
                m_ScanPacketBuf = null;
              }
              m_ScanReadPacketSize = 0;
              // A scan counts as complete once the summed points reach its point count minus one.
              // With 3600 points it completes at 3599 or more. The subtraction is done in int, so
              // a count of 0 from the header completes a scan on every packet.
              if (m_ScanPointsCurrent >= (m_ScanPointsScan - 1))
              {
                m_ScanRead = m_ScanReadBuf;
                m_ScanPointsScan = 0;
                m_ScanPointsCurrent = 0;
                m_ScanReadBuf = null;
              }
              // the rest of the chunk may already hold the next packet
              ReadScanPacketSize();
            }
          }
          // The next receive is armed only after this chunk is handled, so callbacks never
          // overlap. Any exception above ends receiving, because the catch does not arm it again.
          m_TcpSocket.BeginReceive(m_Buffer, 0, CBUFSIZE, System.Net.Sockets.SocketFlags.None, new System.AsyncCallback(ReceiveCallback), this);
        }
      }
      catch
      {
      }
    }

  }

  /// <summary>
  /// Pairs a request with the delegate that gets its response. A null delegate marks an internal
  /// request.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  class TransactionItem : BaseClass
  {
    private VDM2000IPTransactionInfo m_Info;
    private OnTransactionResponseDelegate m_ResponsDelegate;

    public TransactionItem(VDM2000IPTransactionInfo info, OnTransactionResponseDelegate responsedelegate) :
        base(null)
    {
      m_Info = info;
      m_ResponsDelegate = responsedelegate;
    }


    protected override bool Dispose(bool disposing)
    {
      m_ResponsDelegate = null;
      m_Info = null;
      return true;
    }


    public VDM2000IPTransactionInfo Info
    {
      get { return m_Info; }
    }

    public OnTransactionResponseDelegate ResponsDelegate
    {
      get { return m_ResponsDelegate; }
    }
  }


  [System.Runtime.InteropServices.ComVisible(false)]
  class JobTransactionCallback : CodeWrights.JobManager.clsAsyncJob, ISDKAsyncStatus
  {
    private TransactionItem m_TransactionItem = null;

    /// <summary>
    /// Returns true for any JobTransactionCallback, even if the callback throws.
    /// </summary>
    public static bool StartJob(CodeWrights.JobManager.clsAsyncJob job, bool bSynchronous)
    {
      bool retVal = false;

      try
      {
        if (job is JobTransactionCallback)
        {
          retVal = true;
          JobTransactionCallback oWorker = job as JobTransactionCallback;
          oWorker.TransactionItem.ResponsDelegate(oWorker.TransactionItem.Info);
        }
      }
      catch
      {
      }
      return retVal;
    }

    public JobTransactionCallback(TransactionItem transactionitem, CodeWrights.JobManager.delAsyncJobExecute delExecutor)
      : base(0, "JobTransactionCallback", delExecutor)
    {
      m_TransactionItem = transactionitem;
    }

    public TransactionItem TransactionItem
    {
      get { return m_TransactionItem; }
    }

    private object m_WorkerData = null;
    object ISDKAsyncStatus.WorkerData
    {
      get { return m_WorkerData; }
      set { m_WorkerData = value; }
    }

    private object m_Result = null;
    object ISDKAsyncStatus.Result
    {
      get { return m_Result; }
      set { m_Result = value; }
    }

    private object m_OwnerData = null;
    object ISDKAsyncStatus.OwnerData
    {
      get { return m_OwnerData; }
      set { m_OwnerData = value; }
    }

    private string m_ErrorInformation = "";
    string ISDKAsyncStatus.ErrorInformation
    {
      get { return m_ErrorInformation; }
      set { m_ErrorInformation = value; }
    }

    private enumSDKAsyncStatus m_Status = enumSDKAsyncStatus.ACTIVE;
    enumSDKAsyncStatus ISDKAsyncStatus.Status
    {
      get { return m_Status; }
      set { m_Status = value; }
    }
  }
}
