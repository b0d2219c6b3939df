/*
 * Records a connect request and pulls the requested communication mode and password mode from the
 * ConnectRequest element of its frame; these are the attributes that
 * VDM2000IPXmlConverter.ConnectRequest writes.
 */
using System;
using System.Xml;

using CWGenericBase;
using Jigfdt.Fdt100;
using SELBERO.DTM.General;

namespace SELBERO.PROTOCOL.VDM2000IP.Communication
{
    public class VDM2000IPConnectInfo : BaseConnectInfo
    {
        /// <summary>
        /// Null unless the frame has a ConnectRequest with at least one non-empty mode attribute;
        /// parse errors are swallowed and also leave it null.
        /// </summary>
        public readonly VDM2000IPCommunicationMode CommMode;

        public VDM2000IPConnectInfo(IFdtCommunicationEvents callBack, string invokeid, string fieldbusframe)
            : base(callBack, invokeid, fieldbusframe)
        {
            try
            {
                XmlSeeker XSeeker = new XmlSeeker(fieldbusframe);
                XmlElement XReqNode = XSeeker.SelectSingleNode("//x:FDT/x:ConnectRequest") as XmlElement;
                if (XReqNode != null)
                {
                    String commMode = ToolFunctions.GetXmlAttribute(XReqNode, "commMode", "");
                    String commPasswordMode = ToolFunctions.GetXmlAttribute(XReqNode, "commPasswordMode", "");
                    if ((commMode != "") || (commPasswordMode != ""))
                    {
                        CommMode = new VDM2000IPCommunicationMode(commMode, commPasswordMode);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
