/*
 * Carries one request and reply exchange for this protocol: the command text, the optional POST
 * body and content type, and the reply string. Transactions issued by a command also hold that
 * command's hashkey and whether it is a write.
 */
using System;

using SELBERO.DTM.General;
using CWGenericBase;

namespace SELBERO.PROTOCOL.VDM2000IP.Communication
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VDM2000IPTransactionInfo : BaseTransactionInfo
    {
        private String m_Cmd = "";
        private String m_ContentType = "";
        private byte[] m_PostData = null;
        private String m_Response = "";

        private String m_Hashkey = "";
        private bool m_WriteCmdFlag = false;

        /// <summary>
        /// Used for plain requests such as the validation reads: no body, an empty hashkey and the
        /// write flag off.
        /// </summary>
        public VDM2000IPTransactionInfo(CWChannel channel, string invokeId, string commref, String cmd)
            : base(channel, invokeId, "")
        {
            CommRef = commref;
            m_Cmd = cmd;
        }

        /// <summary>
        /// Used by the XML converter when it rebuilds a request from an incoming frame; it sets no
        /// hashkey and leaves the write flag off.
        /// </summary>
        public VDM2000IPTransactionInfo(CWChannel channel, string invokeId, string commref, String cmd, byte[] postdata, string contenttype)
            : base(channel, invokeId, "")
        {
            CommRef = commref;
            m_Cmd = cmd;
            m_PostData = postdata;
            m_ContentType = contenttype;
        }

        /// <summary>
        /// Used by VDM2000IPBaseCmd; writecmdflag tells SetCmdData to skip parsing the reply.
        /// </summary>
        public VDM2000IPTransactionInfo(CWChannel channel, string invokeId, string commref, String cmd, byte[] postdata, string contenttype, String hashkey, bool writecmdflag)
            : base(channel, invokeId, "")
        {
            CommRef = commref;
            m_Cmd = cmd;
            m_Hashkey = hashkey;
            m_WriteCmdFlag = writecmdflag;
            m_PostData = postdata;
            m_ContentType = contenttype;
        }

        public string ContentType
        {
            get { return m_ContentType; }
        }

        public byte[] PostData
        {
            get { return m_PostData; }
        }

        public bool WriteCmdFlag
        {
            get { return m_WriteCmdFlag; }
        }

        public String Hashkey
        {
            get { return m_Hashkey; }
        }

        public String Cmd
        {
            get { return m_Cmd; }
        }

        public String Response
        {
            get { return m_Response; }
            set { m_Response = value; }
        }

        /// <summary>
        /// Drops the reply and the references held by the base transaction. Afterwards Response and
        /// Hashkey are null, so they must be read before this is called.
        /// </summary>
        public void Release()
        {
            m_Response = null;
            m_Hashkey = null;
            Channel = null;
            FieldbusFrameRequest = null;
            FieldbusFrameResponse = null;
            ContextInfo = null;
            CommRef = null;
        }
    }
}
