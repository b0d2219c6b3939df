/*
 * Checks after connecting that the device on the other end matches what this DTM expects.
 * GetValidationTransactions queues three commands asking for the parameter list, the product and
 * device family, and the protocol info. Each reply passes through OnTransactionResponse, which
 * parses it with VDM2000IPBaseCmd.GetRepsonseHashList and stores the values it recognizes. When
 * the transaction block finalizes, OnTransactionBlockStateChange compares what was read with the
 * expected id, family and protocol name. On a mismatch or a communication error it disconnects and
 * reports, then signals the result through OnValidateFinished.
 */
using System;
using System.Collections;

using SELBERO.DTM.General;
using SELBERO.DTM.Communication;
using SELBERO.DTM.BusinessObject;
using CWGenericBase;
using SELBERO.PROTOCOL.VDM2000IP.Cmds;

namespace SELBERO.PROTOCOL.VDM2000IP.Communication
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VDM2000IPConnectValidator : ConnectValidator
    {
        /// <summary>
        /// Accepted family names; null turns the family check off.
        /// </summary>
        private String[] m_DeviceFamily = null;
        /// <summary>
        /// Expected product id; an empty string turns the id check off.
        /// </summary>
        private String m_DeviceId = "";
        private String m_ProtocolName = "";
        private String m_ReadDeviceId = "";
        private String m_ReadProtocolName = "";
        private String m_ReadDeviceFamily = "";
        /// <summary>
        /// Raw value of the "parameters" key from whichever reply contains it, kept in the
        /// CRLF-joined form that GetCmdItemList can split.
        /// </summary>
        private String m_ParameterList = "";
        /// <summary>
        /// Overwritten by every response, so at finalization it holds the error of the last
        /// response received.
        /// </summary>
        private CWBaseDefinitions.COMMUNICATION_ERROR m_CommError = CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_UNDEFINED;

        public VDM2000IPConnectValidator(CWBaseDTM dtm, String deviceid, String[] devicefamily, String protocolname)
            : base(dtm)
        {
            m_DeviceId = deviceid;
            m_DeviceFamily = devicefamily;
            m_ProtocolName = protocolname;
        }

        #region Connect Validator Members

        /// <summary>
        /// Clears the values read on an earlier run, so a missing key leaves an empty string to
        /// compare; returns null once disposed. These transactions use the four-argument
        /// constructor, so their Hashkey is empty and OnTransactionResponse does not forward them
        /// to the business-object module.
        /// </summary>
        public override TransactionQueue GetValidationTransactions()
        {
            TransactionQueue QValidate = null;
            m_ReadDeviceId = "";
            m_ReadProtocolName = "";
            m_ReadDeviceFamily = "";
            if (!IsDisposed)
            {
                String Commref = Dtm.CommModule.CommunicationReference;
                QValidate = new TransactionQueue();
                QValidate.Enqueue(new VDM2000IPTransactionInfo(null, "", Commref, "cmd/list_parameters"));
                QValidate.Enqueue(new VDM2000IPTransactionInfo(null, "", Commref, "cmd/get_parameter?list=product;device_family"));
                QValidate.Enqueue(new VDM2000IPTransactionInfo(null, "", Commref, "cmd/get_protocol_info"));
            }
            return QValidate;
        }

        public override void OnTransactionBlockStateChange(TransactionBlock TBlock, CWBaseDefinitions.TBLOCK_STATE blockState)
        {
            if (!IsDisposed)
            {
                if (blockState == CWBaseDefinitions.TBLOCK_STATE.TBLOCK_STATE_FINALIZED)
                {
                    String ValidateError = "";
                    // With a communication error the compatibility checks are skipped and only the
                    // error name is reported.
                    if (m_CommError != CWBaseDefinitions.COMMUNICATION_ERROR.COMMUNICATION_ERROR_UNDEFINED)
                    {
                        ValidateError = ToolFunctions.GetLabel(Dtm.Resource, "VDM2000IPCommunication", "MsgDeviceValidateError", "", Dtm.DtmDeviceName + "|" + m_CommError.ToString(), false);
                    }
                    else
                    {
                        String errorText = "";
                        // Each failed check appends one line. The protocol name is always
                        // compared, so an empty expected name requires an empty read name.
                        // Example: with family list {"A","B"} and read family "C", the text
                        // "Device Family(C) invalid" is added.
                        if ((m_DeviceId != "") && (m_DeviceId != m_ReadDeviceId))
                        {
                            errorText += "Device ID(" + m_ReadDeviceId + ") invalid\n";
                        }
                        if (m_DeviceFamily != null)
                        {
                            bool valid = false;
                            foreach (string item in m_DeviceFamily)
                            {
                                if (item == m_ReadDeviceFamily)
                                {
                                    valid = true;
                                    break;
                                }
                            }
                            if (!valid)
                            {
                                errorText += "Device Family(" + m_ReadDeviceFamily + ") invalid\n";
                            }
                        }
                        if (m_ProtocolName != m_ReadProtocolName)
                        {
                            errorText += "Protocol Name(" + m_ReadProtocolName + ") invalid\n";
                        }
                        if (errorText != "")
                        {
                            ValidateError = ToolFunctions.GetLabel(Dtm.Resource, "VDM2000IPCommunication", "MsgDeviceNotCompatible", "", Dtm.DtmDeviceName + "|" + errorText, false);
                        }
                    }
                    // Disconnects before reporting; OnValidateFinished then gets true only when no
                    // error text was built.
                    if (ValidateError != "")
                    {
                        Dtm.CommModule.DisconnectRequest();
                        Dtm.Events.OnErrorMessage(ValidateError);
                    }
                    OnValidateFinished(ValidateError == "");
                }
            }
        }

        public override void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            if (!IsDisposed)
            {
                m_CommError = TInfo.CommError;
                if (TInfo is VDM2000IPTransactionInfo)
                {
                    SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo vdmti = TInfo as SELBERO.PROTOCOL.VDM2000IP.Communication.VDM2000IPTransactionInfo;
                    if (vdmti.Response != "")
                    {
                        Hashtable resphash = VDM2000IPBaseCmd.GetRepsonseHashList(vdmti.Response);
                        if (resphash != null)
                        {
                            if (resphash.ContainsKey("product"))
                            {
                                m_ReadDeviceId = resphash["product"] as String;
                            }
                            if (resphash.ContainsKey("device_family"))
                            {
                                m_ReadDeviceFamily = resphash["device_family"] as String;
                            }
                            if (resphash.ContainsKey("protocol_name"))
                            {
                                m_ReadProtocolName = resphash["protocol_name"] as String;
                            }
                            if (resphash.ContainsKey("parameters"))
                            {
                                m_ParameterList = resphash["parameters"] as String;
                            }
                        }
                    }
                    // Transactions that carry a hashkey are passed on to the business-object
                    // module; the validation requests built above carry none.
                    if (!String.IsNullOrEmpty(vdmti.Hashkey))
                    {
                        Dtm.BOModule.OnTransactionResponse(TInfo);
                    }
                }
            }
        }
        
        #endregion

        public String ParameterList
        {
            get { return m_ParameterList; }
        }
    }
}
