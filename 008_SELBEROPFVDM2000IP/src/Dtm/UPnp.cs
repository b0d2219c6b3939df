/*
 * Discovers devices on the network by sending an SSDP M-SEARCH over UDP from every local address
 * and collecting the IP addresses that answer. UPnpFinder runs one such search at a time on a
 * thread-pool timer and publishes the results into APPLI objects 22, 24, 25, 26 and 27 of the
 * business object. TriggerSearch resets those objects and fires the timer once, the callback fills
 * them in, and a flag guarded by a lock stops a second search from overlapping. Registry values
 * under the current user can override the target address and the base local port.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using SELBERO.DTM.General;
using SELBERO.DTM.BusinessObject;
using CWGenericBase;
using CWBaseDefinitions;
using SELBERO.DTM.Dtm;

namespace SELBERO.PF.VDM2000IP.Dtm
{
    /// <summary>
    /// Pairs a socket with its pending asynchronous receive; Result is replaced each time a receive
    /// is restarted.
    /// </summary>
    class SocketItem
    {
        private IAsyncResult m_Result;
        public readonly Socket Socket;
        public SocketItem(Socket socket, IAsyncResult result)
        {
            Socket = socket;
            m_Result = result;
        }
        public IAsyncResult Result
        {
            set { m_Result = value; }
            get { return m_Result; }
        }
    }

    /// <summary>
    /// Abstract class to support UPnP device search by protocol
    /// </summary>
    public abstract class UPnp
    {
        /// <summary>
        /// Sent as the MX header, the number of seconds a responder may wait before answering; the
        /// collection loop waits independently in milliseconds.
        /// </summary>
        private const int CUPNP_TIMEOUT = 1;

        /// <summary>
        /// Returns the distinct IP addresses of responders, or null when there are no local
        /// addresses, no usable sockets or no answers.
        /// </summary>
        public static string[] FindDevices(string type)
        {
            string[] result = null;
            // Get local host entry
            IPHostEntry hostIP;
            // With no local address, nothing is sent and null is returned.
            hostIP = Dns.GetHostEntry(Dns.GetHostName());
            if (hostIP.AddressList.Length == 0)
                return result;

            // Keyed by IP address, so repeated answers or answers on several interfaces count
            // once.
            Hashtable foundDevices = new Hashtable();
            Socket timedOut = null;

            // Set UPnP request
            byte[] req = System.Text.Encoding.ASCII.GetBytes("M-SEARCH * HTTP/1.1\r\n" +
                                                             "HOST: 239.255.255.250:1900\r\n" +
                                                             "ST: " + type + "\r\n" +
                                                             "MAN: \"ssdp:discover\"\r\n" +
                                                             "MX: " + CUPNP_TIMEOUT.ToString() + "\r\n" +
                                                             "\r\n");
            // Initialize UPnP message endpoint (the target address is a setting beside UPnpLocalPort)
            IPEndPoint multiEP = new IPEndPoint(IPAddress.Parse(ToolFunctions.GetRegValue(Microsoft.Win32.Registry.CurrentUser, "SOFTWARE\\DORDEVEL+QUADALIO\\DTMS\\PFVDM2000Dtm", "UPnpTargetAddress", "239.255.255.250")), 1900);
            // Initialize answer endpoint
            EndPoint receiveEP = new IPEndPoint(IPAddress.Any, 0);
            // new buffer for channel answer
            byte[] rec = new Byte[4096];
            // Membership is requested on any interface, using the configured target address.
            MulticastOption multOptions = new MulticastOption(multiEP.Address, IPAddress.Any);

            // wait for max 2 seconds
            PerformanceTime SendStamp = new PerformanceTime();
            // Collects one pending receive per local address that was set up successfully.
            List<SocketItem> Results = new List<SocketItem>();
            // get default local port
            int iLocalPort = ToolFunctions.ToInt(ToolFunctions.GetRegValue(Microsoft.Win32.Registry.CurrentUser, "SOFTWARE\\DORDEVEL+QUADALIO\\DTMS\\PFVDM2000Dtm", "UPnpLocalPort", "0"));
            // One socket per local address, each sending its own request out through that address.
            for (int index = 0; index < hostIP.AddressList.Length; index++)
            {
                IPAddress ipAddress = hostIP.AddressList[index];
                // --- create the socket for this address
                try
                {
                    // An exception anywhere from here to BeginReceiveFrom skips only this address;
                    // its socket is then not added to Results.
                    timedOut = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    // With UPnpLocalPort 5000 and three local addresses, the sockets bind 5000,
                    // 5001 and 5002; 0 or less lets the system pick each port.
                    if (iLocalPort > 0)
                        timedOut.Bind(new IPEndPoint(IPAddress.Any, iLocalPort + index));
                    else
                        timedOut.Bind(new IPEndPoint(IPAddress.Any, 0));
                    // Only a multicast target has a group to join (a unicast target is searched directly).
                    if (multiEP.Address.GetAddressBytes()[0] >= 224)
                        timedOut.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, multOptions);
                    // A time-to-live of 1 keeps the request on the local subnet.
                    timedOut.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 1);
                    timedOut.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 2000);
                    // Selects this loop's address as the outgoing multicast interface.
                    timedOut.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, ipAddress.GetAddressBytes());
                    // Send request
                    timedOut.SendTo(req, multiEP);
                    // Receive answer
                    IAsyncResult asyncResult = timedOut.BeginReceiveFrom(rec, 0, 4096, SocketFlags.None, ref receiveEP, null, null);
                    if (asyncResult != null) Results.Add(new SocketItem(timedOut, asyncResult));
                }
                catch { /* do nothing if error */ }
            }
            // Without any pending receive the wait is skipped entirely.
            if (Results.Count > 0)
            {
                // Wait for max timeout
                SendStamp.SetStart();
                // Polls every socket until 2000 ms pass with no completed receive; each completion
                // restarts the clock, so replies at 0.5 s and 1.8 s end the loop about 3.8 s after
                // the first SetStart.
                do
                {
                    for (int i = 0; i < Results.Count; i++)
                    {
                        if (Results[i].Result.IsCompleted)
                        {
                            // The receive is restarted immediately so that further answers on the
                            // same socket are still caught.
                            int iLen = Results[i].Socket.EndReceiveFrom(Results[i].Result, ref receiveEP);
                            // restart this socketitem
                            Results[i].Result = Results[i].Socket.BeginReceiveFrom(rec, 0, 4096, SocketFlags.None, ref receiveEP, null, null);
                            if (iLen > 0)
                            {
                                string[] devIP = receiveEP.ToString().Split(':');
                                string feedback = System.Text.Encoding.ASCII.GetString(rec);
                                if (!foundDevices.ContainsKey(devIP[0]))
                                    foundDevices.Add(devIP[0], devIP[0]);
                            }
                            SendStamp.SetStart();
                        }
                    }
                } while (SendStamp.TimeElapstMS < 2000);
                // All sockets are closed only after polling ends.
                for (int i = 0; i < Results.Count; i++)
                    Results[i].Socket.Close();
            }
            // No answers yields null rather than an empty array.
            if (foundDevices.Count > 0)
            {
                // store the devices in the string array
                result = new string[foundDevices.Count];
                foundDevices.Values.CopyTo(result, 0);
            }

            return result;
        }
    }

    /// <summary>
    /// Runs a device search in the background and writes its outcome into the business object; the
    /// timer is created stopped and fires once per trigger.
    /// </summary>
    public class UPnpFinder : BaseClass
    {
        const int CUPNP_TIMEOUT = 1;
        private BaseBo m_Bo;
        private System.Threading.Timer m_Timer;
        /// <summary>
        /// Guarded by lock(this) so that only one search runs at a time.
        /// </summary>
        private bool m_Active = false;

        public UPnpFinder(DtmBo bo)
            : base(bo.Tracer)
        {
            m_Bo = bo;
            m_Timer = new System.Threading.Timer(new System.Threading.TimerCallback(Timer_Callback), null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }

        /// <summary>
        /// The timer is disposed only for explicit disposal, but both references are cleared in
        /// either case.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            if (disposing)
                m_Timer.Dispose();

            m_Timer = null;
            m_Bo = null;
            return true;
        }

        /// <summary>
        /// A call made while a search is running does nothing. Otherwise it makes object 22
        /// read-only, invalidates 24, sets 27 to 0 as valid, clears 25 and starts the timer at
        /// once.
        /// </summary>
        public void TriggerSearch()
        {
            bool toStart = false;
            lock (this)
            {
                if (!m_Active)
                {
                    toStart = true;
                    m_Active = true;
                }
            }
            if (toStart)
            {
                m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 22).Handling = CWBaseDefinitions.HANDLING.RO;
                m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 24).Validity = false;
                m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 27).Value = 0;
                m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 27).Validity = true;
                m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 25).Value = "";
                m_Timer.Change(0, System.Threading.Timeout.Infinite);
            }
        }
        /// <summary>
        /// Read without the lock, so the value can change immediately after it is read.
        /// </summary>
        public bool SearchActive
        {
            get { return m_Active; }
        }

        /// <summary>
        /// Exceptions from the search count as no result, and an empty array is treated the same
        /// way. The finally block always clears the flag, so a failed run still allows the next
        /// trigger.
        /// </summary>
        private void Timer_Callback(object myObject)
        {
            try
            {
                string[] discovered = null;
                int iRecv = 0;
                try
                {
                    discovered = UPnp.FindDevices("urn:dordevel-quadalio-com:device:R2000:1");
                }
                catch { discovered = null; }

                if (discovered != null && discovered.Length == 0)
                    discovered = null;

                // Object 22, made read-only by TriggerSearch, is enabled again whatever the
                // outcome.
                m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 22).Handling = CWBaseDefinitions.HANDLING.ENABLED;
                // Fill all objects
                if (discovered != null)
                {
                    StringBuilder sbDscList = new StringBuilder();
                    bool bKeepActual = false;
                    // get the actual address from the object
                    String sActual = m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 24).String;
                    m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 27).Validity = false;
                    if (discovered.Length > 0)
                        m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 25).Value = discovered[0];
                    foreach (string dsc in discovered)
                    {
                        if (sActual == dsc)
                            bKeepActual = true;
                        // Builds value=text pairs, so two devices a and b give "a=a|b=b|".
                        sbDscList.Append(dsc);
                        sbDscList.Append("=");
                        sbDscList.Append(dsc);
                        sbDscList.Append("|");
                        iRecv++;
                    }
                    m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 26).Value = sbDscList.ToString();
                    if (!bKeepActual)
                        m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 24).Value = discovered[0];
                    // Status 10 marks a result with devices and status 1 marks an empty one; 0 was
                    // set while searching.
                    m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 27).Value = 10;
                    m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 24).Validity = true;
                }
                else
                {
                    m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 27).Value = 1;
                    m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 26).Value = "";
                }
                // Object 24 becomes editable only when at least one device was listed.
                m_Bo.GetObject(CWBaseDefinitions.DATASET.APPLI, 24).Handling = iRecv > 0 ? CWBaseDefinitions.HANDLING.ENABLED : CWBaseDefinitions.HANDLING.RO;

                ((DtmBo)m_Bo).UpdateLocatorIndication();
            }
            catch (System.Exception ex)
            {
                Tracer.Exception(CWGenericBase.TRACE_MODULE.COMPONENTS, ex);
            }
            finally
            {
                lock (this)
                {
                    m_Active = false;
                }
            }
        }

    }
}
