using System;
using System.Runtime.InteropServices;
using CWGenericBase;
using SELBERO.PF.VDM2000IP.Communication;
using SELBERO.PROTOCOL.VDM2000IP.Communication;

namespace SELBERO.PF.VDM2000IP.Dtm
{
    /// <summary>
    /// Communication module of the communication DTM: owns the HTTP communication to the scanner,
    /// started on connect at the address the GUI chose and stopped on disconnect.
    /// </summary>
    [ComVisible(false)]
    public class DtmComm : CWBaseDeviceComm
    {
        private CWTracer m_Tracer;
        private HTTPCommunication m_Http;

        public DtmComm(CWTracer tracer)
            : base(false)
        {
            m_Tracer = tracer;
            m_Http = new HTTPCommunication(this);
        }

        public new CWTracer Tracer
        {
            get { return m_Tracer; }
        }

        protected override void OnRelease()
        {
            m_Http.StopCommunication();
            m_Http.Dispose();
            base.OnRelease();
        }

        /// <summary>
        /// Starts the communication with the scanner at the selected address; false when it already runs.
        /// </summary>
        public bool Connect()
        {
            m_Http.HTTPAddress = ((DtmBo)BOModule).SelectedAddress;
            return m_Http.StartCommunication();
        }

        public bool Disconnect()
        {
            return m_Http.StopCommunication();
        }

        /// <summary>
        /// Queues a transaction; the reply (or its error) is handed to the delegate. False while offline.
        /// </summary>
        public bool TransactionRequest(VDM2000IPTransactionInfo info, OnTransactionResponseDelegate responsedelegate)
        {
            return m_Http.TransactionRequest(info, responsedelegate);
        }
    }
}
