using System;
using System.Runtime.InteropServices;
using CWGenericBase;
using CodeWrights.JobManager;
using Jigfdt.Fdt100;
using SELBERO.PROTOCOL.VDM2000IP.Communication;

namespace SELBERO.PF.VDM2000IP.Dtm
{
    /// <summary>
    /// The channel device DTMs connect through: their FDT requests are read with the protocol's XML
    /// converter and carried out by the communication module; the replies go back the same way.
    /// </summary>
    [ComVisible(false)]
    public class DtmChannel : CWChannel
    {
        private CWBaseDTM m_Dtm;
        private DtmComm m_Comm;
        private VDM2000IPXmlConverter m_Converter = new VDM2000IPXmlConverter();

        public DtmChannel(string channelpath, CWBaseDTM dtm, CWBaseComm comm, CWBaseBusinessObject bo)
            : base(channelpath)
        {
            m_Dtm = dtm;
            m_Comm = (DtmComm)comm;
        }

        /// <summary>
        /// The first connection starts the communication with the scanner; the answer comes as
        /// OnConnectResponse.
        /// </summary>
        public override bool ConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame)
        {
            BaseConnectInfo cinfo = m_Converter.ConvertConnectRequest(callBack, invokeId, protocolId, fieldbusFrame);
            bool ret = CommLinkCount > 0 || m_Comm.Connect();
            if (ret)
                AddCommLink(callBack, cinfo);
            string response = m_Converter.ConvertConnectResponse(ret, cinfo);
            Respond(delegate { callBack.OnConnectResponse(invokeId, response); });
            return true;
        }

        /// <summary>
        /// The last connection to go stops the communication with the scanner.
        /// </summary>
        public override bool DisconnectRequest(string communicationReference, string invokeId)
        {
            IFdtCommunicationEvents callBack = GetCallBack(communicationReference);
            BaseConnectInfo cinfo = GetConnectInfo(communicationReference);
            if (callBack == null)
                return false;
            RemoveCommLink(communicationReference);
            if (CommLinkCount == 0)
                m_Comm.Disconnect();
            string response = m_Converter.ConvertDisconnectResponse(true, cinfo);
            Respond(delegate { callBack.OnDisconnectResponse(invokeId, response); });
            return true;
        }

        /// <summary>
        /// Sends a data exchange request of a connection; its reply, or the error frame, comes as
        /// OnTransactionResponse.
        /// </summary>
        public override bool TransactionRequest(string communicationReference, string invokeId, string xmlDocument)
        {
            IFdtCommunicationEvents callBack = GetCallBack(communicationReference);
            if (callBack == null)
                return false;
            VDM2000IPTransactionInfo info = (VDM2000IPTransactionInfo)m_Converter.ConvertTransactionRequest(this, invokeId, xmlDocument);
            // The connection's access path and authentication (its connect request) reach the HTTP request.
            info.ContextInfo = GetConnectInfo(communicationReference);
            return m_Comm.TransactionRequest(info, delegate(VDM2000IPTransactionInfo reply)
            {
                m_Converter.ConvertTransactionResponse(reply);
                callBack.OnTransactionResponse(invokeId, reply.FieldbusFrameResponse);
            });
        }

        private void Respond(Action response)
        {
            m_Dtm.JobManager.QueueJob(new clsAsyncJob(0, "ChannelResponse", delegate(clsAsyncJob job, bool bSynchronous)
            {
                response();
                return true;
            }));
        }
    }
}
