/*
 * Converts between transaction objects and this protocol's FDT XML frames, and builds the connect,
 * disconnect and error frames. An outgoing request becomes a DataExchangeRequest holding the
 * command and optional PostData. An incoming reply is read back from a DataExchangeResponse's
 * response attribute or from a CommunicationError element. Command and reply text is HTML-encoded
 * into attributes on one side and decoded on the other, so both directions must use the matching
 * pair. Every frame is the XML declaration, the FDT opening tag from CXMLCOMMUNICATIONSCHEMA and a
 * closing </FDT>.
 */
using System;
using System.Xml;
using System.Web;

using CWGenericBase;
using SELBERO.DTM.General;
using Jigfdt.Fdt100;

namespace SELBERO.PROTOCOL.VDM2000IP.Communication
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VDM2000IPXmlConverter : CWBaseXMLConverter
    {
        /// <summary>
        /// Raised from ConvertIFdtCommunicationEvent_OnConnectResponse when the base conversion
        /// reports failure; its text is the communicationError value or an exception message.
        /// </summary>
        public delegate void DelegateConnectRequestFailed(object source, String errortext);//申明委托
        public event DelegateConnectRequestFailed ConnectRequestFailed;//申明事件

        /// <summary>
        /// Opening FDT element that binds the default namespace to this protocol's communication
        /// schema and the fdt prefix to the shared data types; the XPath queries below address
        /// elements through the x: and fdt: prefixes.
        /// </summary>
        private const String CXMLCOMMUNICATIONSCHEMA = "<FDT xmlns=\"x-schema:FDTVDM2000IPCommunicationSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">";

        /// <summary>
        /// Written into ConnectRequest as attributes when non-empty; the parameterless constructor
        /// leaves both empty.
        /// </summary>
        private String m_CommMode = "";
        private String m_CommPasswordMode = "";

        public VDM2000IPXmlConverter(String commmode, String commpasswordmode)
        {
            m_CommMode = commmode;
            m_CommPasswordMode = commpasswordmode;
        }

        public VDM2000IPXmlConverter()
            : base()
        {
        }

        /// <summary>
        /// HtmlEncode escapes quotes, '&lt;', '&gt;' and '&amp;', so a reply containing them stays
        /// inside the attribute value; ConvertIFdtCommunicationEvent_OnTransactionResponse decodes
        /// it again.
        /// </summary>
        private string BuildTransactionResponseFrame(VDM2000IPTransactionInfo info, String commref)
        {
            String XStrTrans = "<?xml version=\"1.0\"?>" + CXMLCOMMUNICATIONSCHEMA;
            XStrTrans += " <DataExchangeResponse response=\"" + HttpUtility.HtmlEncode(info.Response) + "\">\n";
            XStrTrans += " </DataExchangeResponse>\n";
            XStrTrans += "</FDT>";
            return XStrTrans;
        }

        /// <summary>
        /// The command is HTML-encoded into the cmd attribute. Any body goes into a PostData
        /// element as text from ToolFunctions.ConvertByteArrayToString, with a contenttype
        /// attribute only when one is set. The ConvertTransactionRequest overload that takes
        /// strXMLDoc reads this layout back.
        /// </summary>
        private string BuildTransactionFrame(VDM2000IPTransactionInfo info, String commref)
        {
            String XStrTrans = "<?xml version=\"1.0\"?>" + CXMLCOMMUNICATIONSCHEMA;
            XStrTrans += " <DataExchangeRequest cmd=\"" + HttpUtility.HtmlEncode(info.Cmd) + "\" communicationReference=\"" + commref + "\">\n";
            if (info.PostData != null)
            {
                if (info.ContentType != "")
                {
                    XStrTrans += "<PostData contenttype=\"" + info.ContentType + "\">";
                }
                else
                {
                    XStrTrans += "<PostData>";
                }
                XStrTrans += ToolFunctions.ConvertByteArrayToString(info.PostData) + "</PostData>\n";
            }
            XStrTrans += " </DataExchangeRequest>\n";
            XStrTrans += "</FDT>";
            return XStrTrans;
        }

        public string BuildErrorFrame(CWBaseDefinitions.COMMUNICATION_ERROR error)
        {
            String XStrError = "<?xml version=\"1.0\"?>" + CXMLCOMMUNICATIONSCHEMA;
            XStrError += BuildCommunicationError(error);
            XStrError += "</FDT>";
            return XStrError;
        }

        /// <summary>
        /// Maps each error to its schema name; COMMUNICATION_ERROR_UNKNOWNERROR and any unlisted
        /// value, such as UNDEFINED, become "unknownError".
        /// ConvertIFdtCommunicationEvent_OnTransactionResponse maps the same names back.
        /// </summary>
        private string BuildCommunicationError(CWBaseDefinitions.COMMUNICATION_ERROR error)
        {
            String XStrError = "";
            XStrError += "<fdt:CommunicationError communicationError=\"";
            switch (error)
            {
                case CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_ABORT:
                    XStrError += "abort";
                    break;
                case CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_BUSY:
                    XStrError += "busy";
                    break;
                case CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_DTMSP:
                    XStrError += "dtmSpecific";
                    break;
                case CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_INVALIDCOMMREF:
                    XStrError += "invalidCommunicationReference";
                    break;
                case CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_NOCONNECTION:
                    XStrError += "noConnection";
                    break;
                case CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_NOPARALLELSERVICES:
                    XStrError += "noParallelServices";
                    break;
                case CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_NOPENDINGREQUEST:
                    XStrError += "noPendingRequest";
                    break;
                case CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_TIMEOUT:
                    XStrError += "timeout";
                    break;
                case CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_UNKNOWNERROR:
                default:
                    XStrError += "unknownError";
                    break;
            }
            XStrError += "\"/>";
            return XStrError;
        }

        /// <summary>
        /// Overwrites any response frame already on the transaction with an error frame and always
        /// reports success.
        /// </summary>
        public override bool ConvertFailedTransactionResponse(BaseTransactionInfo TInfo, CWBaseDefinitions.COMMUNICATION_ERROR error)
        {
            bool bResult = true;
            TInfo.FieldbusFrameResponse = BuildErrorFrame(error);
            return bResult;
        }

        /// <summary>
        /// Fills only an empty response frame, so a frame already set, for example by
        /// ConvertFailedTransactionResponse, is kept. Without a transaction error it embeds the
        /// reply text; otherwise it builds the error frame. A transaction that is not a
        /// VDM2000IPTransactionInfo returns false.
        /// </summary>
        public override bool ConvertTransactionResponse(BaseTransactionInfo TInfo)
        {
            bool bResult = false;
            SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo vdmti = TInfo as SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo;
            if ((vdmti != null) && (vdmti.FieldbusFrameResponse.Length == 0))
            {
                if (TInfo.CommError == CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_UNDEFINED)
                {
                    if (vdmti.CommRef == "")
                    {
                        vdmti.FieldbusFrameResponse = BuildTransactionResponseFrame(vdmti, CommModule.CommunicationReference);
                    }
                    else
                    {
                        vdmti.FieldbusFrameResponse = BuildTransactionResponseFrame(vdmti, vdmti.CommRef);
                    }
                    bResult = true;
                }
                else
                {
                    bResult = ConvertFailedTransactionResponse(TInfo, TInfo.CommError);
                }
            }
            return bResult;
        }

        /// <summary>
        /// Reads the reply back out of a response frame, HTML-decoding the response attribute into
        /// Response. CommError is first reset to UNDEFINED, so it only shows an error present in
        /// this frame; unrecognized error names map to UNKNOWNERROR.
        /// </summary>
        public override bool ConvertIFdtCommunicationEvent_OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            bool bResult = false;
            SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo vdmti = TInfo as SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo;
            if (vdmti != null)
            {
                XmlSeeker XSeeker = new XmlSeeker(vdmti.FieldbusFrameResponse);
                XmlNode node;
                node = XSeeker.SelectSingleNode("//x:FDT/x:DataExchangeResponse/@response");
                if (node != null)
                {
                    vdmti.Response = HttpUtility.HtmlDecode(node.Value);
                }
                vdmti.CommError = CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_UNDEFINED;
                node = XSeeker.SelectSingleNode("//x:FDT/fdt:CommunicationError/@communicationError");
                if (node != null)
                {
                    switch (node.InnerText)
                    {
                        case "abort":
                            vdmti.CommError = CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_ABORT;
                            break;
                        case "busy":
                            vdmti.CommError = CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_BUSY;
                            break;
                        case "invalidCommunicationReference":
                            vdmti.CommError = CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_INVALIDCOMMREF;
                            break;
                        case "noConnection":
                            vdmti.CommError = CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_NOCONNECTION;
                            break;
                        case "noParallelServices":
                            vdmti.CommError = CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_NOPARALLELSERVICES;
                            break;
                        case "noPendingRequest":
                            vdmti.CommError = CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_NOPENDINGREQUEST;
                            break;
                        case "timeout":
                            vdmti.CommError = CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_TIMEOUT;
                            break;
                        case "dtmSpecific":
                            vdmti.CommError = CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_DTMSP;
                            break;
                        default:
                            vdmti.CommError = CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_UNKNOWNERROR;
                            break;
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Builds the request frame only when none exists, so a request parsed from XML keeps its
        /// original text; an empty CommRef falls back to the module's current communication
        /// reference. Returns true for any VDM2000IP transaction.
        /// </summary>
        public override bool ConvertTransactionRequest(BaseTransactionInfo TInfo)
        {
            bool bResult = false;
            SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo vdmti = TInfo as SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo;
            if (vdmti != null)
            {
                if (vdmti.FieldbusFrameRequest.Length == 0)
                {
                    if (vdmti.CommRef == "")
                    {
                        vdmti.FieldbusFrameRequest = BuildTransactionFrame(vdmti, CommModule.CommunicationReference);
                    }
                    else
                    {
                        vdmti.FieldbusFrameRequest = BuildTransactionFrame(vdmti, vdmti.CommRef);
                    }
                }
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// Parses a DataExchangeRequest frame into a transaction: communicationReference, the
        /// HTML-decoded cmd, and PostData text turned back into bytes with its optional
        /// contenttype. Missing attributes leave empty strings and a missing PostData leaves null.
        /// The source XML is stored as FieldbusFrameRequest, so the other ConvertTransactionRequest
        /// overload does not rebuild it.
        /// </summary>
        public override BaseTransactionInfo ConvertTransactionRequest(CWChannel channel, string invokeId, string strXMLDoc)
        {
            VDM2000IPTransactionInfo vdmti = null;
            XmlSeeker XSeeker = new XmlSeeker(strXMLDoc);
            string cmd = "";
            string commref = "";
            byte[] postdata = null;
            string contenttype = "";

            XmlNode node;
            node = XSeeker.SelectSingleNode("//x:FDT/x:DataExchangeRequest/@communicationReference");
            if (node != null)
            {
                commref = node.Value;
            }
            node = XSeeker.SelectSingleNode("//x:FDT/x:DataExchangeRequest/@cmd");
            if (node != null)
            {
                cmd = HttpUtility.HtmlDecode(node.Value);
            }


            node = XSeeker.SelectSingleNode("//x:FDT/x:DataExchangeRequest/x:PostData");
            if (node != null)
            {
                postdata = ToolFunctions.ConvertStringToByteArray(node.InnerText);
                node = XSeeker.SelectSingleNode("//x:FDT/x:DataExchangeRequest/x:PostData/@contenttype");
                if (node != null)
                {
                    contenttype = node.Value;
                }
            }

            vdmti = new VDM2000IPTransactionInfo(channel, invokeId, commref, cmd, postdata, contenttype);
            vdmti.FieldbusFrameRequest = strXMLDoc;
            return vdmti;
        }

        /// <summary>
        /// Uses the module's current communication reference, whereas ConvertDisconnectResponse
        /// echoes the reference of the connection being closed.
        /// </summary>
        public override string DisconnectRequest()
        {
            string request = "";

            request = "<?xml version=\"1.0\"?>" + CXMLCOMMUNICATIONSCHEMA;
            request += "<DisconnectRequest communicationReference=\"" + CommModule.CommunicationReference + "\"></DisconnectRequest>";
            request += "</FDT>";
            return request;
        }

        /// <summary>
        /// A failed disconnect is reported as a noConnection error frame.
        /// </summary>
        public override string ConvertDisconnectResponse(bool bResult, BaseConnectInfo CInfo)
        {
            string response = "";
            if (bResult)
            {
                response = "<?xml version=\"1.0\"?>" + CXMLCOMMUNICATIONSCHEMA;
                response += "<DisconnectResponse communicationReference=\"" + CInfo.CommRef + "\"></DisconnectResponse>";
                response += "</FDT>";
            }
            else
            {
                response = BuildErrorFrame(CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_NOCONNECTION);
            }
            return response;
        }

        /// <summary>
        /// The connect frame is parsed by VDM2000IPConnectInfo, which picks up any commMode and
        /// commPasswordMode attributes that ConnectRequest wrote.
        /// </summary>
        public override BaseConnectInfo ConvertConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame)
        {
            return new VDM2000IPConnectInfo(callBack, invokeId, fieldbusFrame);
        }

        /// <summary>
        /// On failure the frame carries a noConnection error with an empty tag instead of a
        /// ConnectResponse.
        /// </summary>
        public override string ConvertConnectResponse(bool bResult, BaseConnectInfo CInfo)
        {
            string response;
            response = "<?xml version=\"1.0\"?>" + CXMLCOMMUNICATIONSCHEMA;

            if (bResult)
            {
                response += "<ConnectResponse communicationReference=\"" + CInfo.CommRef + "\"></ConnectResponse>";
            }
            else
            {
                response += "<fdt:CommunicationError communicationError=\"noConnection\" tag=\"\"/>";
            }
            response += "</FDT>";
            return response;
        }

        /// <summary>
        /// Each mode attribute is written only when set, so with both modes empty the element is a
        /// bare ConnectRequest.
        /// </summary>
        public override string ConnectRequest()
        {
            string request;

            request = "<?xml version=\"1.0\"?>" + CXMLCOMMUNICATIONSCHEMA;
            request += "<ConnectRequest";
            if (m_CommMode != "")
            {
                request += " commMode=\"" + m_CommMode + "\"";
            }
            if (m_CommPasswordMode != "")
            {
                request += " commPasswordMode=\"" + m_CommPasswordMode + "\"";
            }
            request += "/>\n";
            request += "</FDT>";
            return (request);
        }

        /// <summary>
        /// The base class decides success and may set CommRef. The failure text is worked out only
        /// when a handler is attached to ConnectRequestFailed. It is the communicationError
        /// attribute, the message of an exception thrown while parsing the frame, or "Unknown
        /// error" when the frame has no error element.
        /// </summary>
        public override bool ConvertIFdtCommunicationEvent_OnConnectResponse(string response, ref string CommRef)
        {
            bool result = false;

            result = base.ConvertIFdtCommunicationEvent_OnConnectResponse(response, ref CommRef);

            if (!result && ConnectRequestFailed != null)
            {
                String errortext = "Unknown error";
                try
                {
                    XmlSeeker XSeeker = new XmlSeeker(response);
                    XmlNode node = XSeeker.SelectSingleNode("//x:FDT/fdt:CommunicationError/@communicationError");
                    if (node != null)
                    {
                        errortext = node.Value;
                    }
                }
                catch (Exception e)
                {
                    errortext = e.Message;
                }
                ConnectRequestFailed(this, errortext);
            }
            return (result);
        }

        /// <summary>
        /// Fixed identifier of this protocol, returned as a string without braces.
        /// </summary>
        public override String ProtocolId()
        {
            return ("2E87769A-CA08-40BD-B40A-3E61D4DF46E3");
        }

        /// <summary>
        /// Returns the communicationReference attribute of a DataExchangeRequest, or an empty
        /// string when the frame has none.
        /// </summary>
        public override string GetCommRefInTransaction(string strXMLTransactionDoc)
        {
            string result = "";
            XmlSeeker xmlSeeker = new XmlSeeker(strXMLTransactionDoc);
            XmlNode node;
            node = xmlSeeker.SelectSingleNode("//x:FDT/x:DataExchangeRequest/@communicationReference");
            if (node != null)
            {
                result = node.InnerXml;
            }
            return result;
        }
    }
}
