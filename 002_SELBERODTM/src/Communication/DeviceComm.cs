/*
 * Drives upload, download and connect-time reads for a device by turning the BaseBo's command
 * lists into transaction queues and passing them to the base class's TransactionRequest. On the
 * first FS_RUNNING state change a subclass supplies an XML converter and a ConnectValidator. When
 * validation succeeds, the connect commands are read as one block. With the constructor flag set,
 * online upload and download requests that arrive before that block ends are parked under
 * m_LockObject and replayed once it reaches a final state. FS_COMMUNICATIONSET clears parked
 * requests and the finished flag, and subclasses see the validation outcome through
 * OnConnectValidateFinished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.General;

namespace SELBERO.DTM.Communication
{
    [ComVisible(false)]
    public abstract class DeviceComm : CWBaseDeviceComm, ITransactionCallback
    {
        /// <summary>
        /// Created on the first FS_RUNNING by GetCommunicationHelpers and may be null; subscribed
        /// to ValidateFinished there, then unsubscribed and disposed in OnRelease.
        /// </summary>
        private ConnectValidator m_ConnectValidator;
        /// <summary>
        /// Makes the FS_RUNNING branch run once, so a later return to running neither fetches a
        /// second validator nor subscribes the handler again.
        /// </summary>
        private bool m_RunningStateReached;
        /// <summary>
        /// When true, online upload and download requests are held back until the connect-variable
        /// block has ended; set only in the constructor.
        /// </summary>
        private bool m_RequireConnectVariablesInPrepareDownload;
        /// <summary>
        /// Guarded by m_LockObject. While it is false and parking is on, requests are parked. It is
        /// reset on FS_COMMUNICATIONSET and set true when the connect block ends, or right after
        /// validation when parking is off.
        /// </summary>
        private bool m_OnlineValidateFinished;
        /// <summary>
        /// Guards m_OnlineValidateFinished and the parked invoke ids and parameter paths, which are
        /// touched from state changes, request handlers and transaction callbacks.
        /// </summary>
        private object m_LockObject = new object();
        /// <summary>
        /// Invoke id of the latest connect-variable block; both ITransactionCallback members
        /// compare against it so other blocks are ignored.
        /// </summary>
        private string m_ConnectVariableBlockInvokeId = "";
        /// <summary>
        /// Parked upload request; "" means none is parked. There is a single slot, so a later
        /// parked request replaces the stored id and path.
        /// </summary>
        private string m_UploadInvokeId = "";
        private string m_UploadParameterPath = "";
        /// <summary>
        /// Parked download request, with the same "" convention and single slot as the upload
        /// fields.
        /// </summary>
        private string m_DownloadInvokeId = "";
        private string m_DownloadParameterPath = "";

        /// <summary>
        /// Called once, on the first FS_RUNNING. The converter is handed to the base class, and the
        /// validator, which may be null, drives the connect-variable read.
        /// </summary>
        protected abstract void GetCommunicationHelpers(out CWBaseXMLConverter xmlconverter, out ConnectValidator connectvalidator);

        /// <summary>
        /// Parking of early upload and download requests is off with this constructor.
        /// </summary>
        public DeviceComm() : this(false)
        {
        }

        public DeviceComm(bool requireconnectvariablesinpreparedownload) : base(false)
        {
            m_RequireConnectVariablesInPrepareDownload = requireconnectvariablesinpreparedownload;
        }

        /// <summary>
        /// Detaches the handler before disposal so the validator's event no longer calls into this
        /// object, then lets the base class release. Exceptions are traced and not rethrown, so if
        /// disposal throws, base.OnRelease is skipped.
        /// </summary>
        protected override void OnRelease()
        {
            try
            {
                Tracer.TraceIn();
                if (m_ConnectValidator != null)
                {
                    m_ConnectValidator.ValidateFinished -= new DelegateValidateFinished(ConnectValidator_ValidateFinished);
                    m_ConnectValidator.Dispose();
                    m_ConnectValidator = null;
                }
                base.OnRelease();
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TM_BASE, e);
            }
        }

        /// <summary>
        /// Write-only bridge to the base SetXMLConverter, so OnStateChange can assign the converter
        /// obtained from GetCommunicationHelpers.
        /// </summary>
        private CWBaseXMLConverter SetXMLConverter
        {
            set
            {
                base.SetXMLConverter = value;
            }
        }

        /// <summary>
        /// With no validator it returns false and leaves both refs untouched. Otherwise the
        /// validator supplies the queue and also receives that queue's transaction callbacks.
        /// </summary>
        protected override bool GetValidationTransactions(ref TransactionQueue TValidation, ref ITransactionCallback TCallback)
        {
            bool retVal = false;
            try
            {
                Tracer.TraceIn();
                if (m_ConnectValidator != null)
                {
                    TValidation = m_ConnectValidator.GetValidationTransactions();
                    TCallback = m_ConnectValidator;
                    retVal = true;
                }
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TM_BASE, e);
            }
            return retVal;
        }

        /// <summary>
        /// Uses the same queue builder as PerformUpload, with the BaseBo as callback for the
        /// results.
        /// </summary>
        protected override void GetUploadTransactions(ref TransactionQueue TUpload, ref ITransactionCallback TCallback)
        {
            TUpload = GetUploadTransactions();
            TCallback = BOModule as BaseBo;
        }

        protected override void GetDownloadTransactions(ref TransactionQueue TDownload, ref ITransactionCallback TCallback)
        {
            TDownload = GetDownloadTransactions();
            TCallback = BOModule as BaseBo;
        }

        /// <summary>
        /// Subscribes to DTM state changes only after base initialization; the validator is created
        /// later, on the first FS_RUNNING, not here.
        /// </summary>
        protected override void OnInitialized()
        {
            try
            {
                Tracer.TraceIn();
                base.OnInitialized();
                PacDelegates delegates = DTMModule.Delegates;
                delegates.DelegateStateChanged += new DelegateStateChanged(OnStateChange);
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TM_BASE, e);
            }
        }

        private void OnStateChange(FDT_STATE oldState, FDT_STATE newState)
        {
            try
            {
                Tracer.TraceIn();
                switch (newState)
                {
                    case FDT_STATE.FS_RUNNING:
                        if (!m_RunningStateReached)
                        {
                            m_RunningStateReached = true;
                            CWBaseXMLConverter converter = null;
                            GetCommunicationHelpers(out converter, out m_ConnectValidator);
                            SetXMLConverter = converter;
                            if (m_ConnectValidator != null)
                            {
                                m_ConnectValidator.ValidateFinished += new DelegateValidateFinished(ConnectValidator_ValidateFinished);
                            }
                        }
                        break;
                    case FDT_STATE.FS_COMMUNICATIONSET:
                        // Clearing the ids drops any parked request. Resetting the flag means
                        // that, while parking is enabled, requests arriving after this point are
                        // parked again.
                        lock (m_LockObject)
                        {
                            m_UploadInvokeId = "";
                            m_DownloadInvokeId = "";
                            m_OnlineValidateFinished = false;
                        }
                        break;
                }
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TM_BASE, e);
            }
        }

        /// <summary>
        /// Returns true both when the request is parked and when the base handler accepts it. A
        /// parked request is finished later, either from the connect-block callback or from the
        /// failed-validation path.
        /// </summary>
        protected override bool HandleIDtmOnlineParameter_UploadRequest(string invokeId, string parameterPath)
        {
            bool retVal = false;
            try
            {
                Tracer.TraceIn();
                lock (m_LockObject)
                {
                    // The check and the store share one lock with the slot release in
                    // OnTransactionBlockStateChange, so a request cannot be parked after that
                    // release has already emptied the slot.
                    if (m_RequireConnectVariablesInPrepareDownload && !m_OnlineValidateFinished)
                    {
                        m_UploadInvokeId = invokeId;
                        m_UploadParameterPath = parameterPath;
                        retVal = true;
                    }
                }
                // The direct request runs after the lock is released.
                if (!retVal)
                {
                    retVal = DoUploadRequest(invokeId, parameterPath);
                }
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TM_BASE, e);
            }
            return retVal;
        }

        /// <summary>
        /// Shared by the live path and by the replay in OnTransactionBlockStateChange. On a false
        /// base result it raises a read-error message, and the replay then also reports the upload
        /// as failed.
        /// </summary>
        private bool DoUploadRequest(string invokeId, string parameterPath)
        {
            bool retVal = false;
            try
            {
                Tracer.TraceIn();
                retVal = base.HandleIDtmOnlineParameter_UploadRequest(invokeId, parameterPath);
                if (!retVal)
                {
                    string msg = ToolFunctions.GetLabel(DTMModule.Resource, Consts.CLANG_SCOPE, Consts.CMSG_READERROR, "", "NO CONNECTION", true);
                    DTMModule.Events.OnErrorMessage(msg);
                }
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TM_BASE, e);
            }
            return retVal;
        }

        /// <summary>
        /// Uses the same read-error label as DoUploadRequest, but with "START FAILED" instead of
        /// "NO CONNECTION".
        /// </summary>
        protected override void HandleIDtmOnlineParameter_UploadRequestFailed(string invokeId, string parameterPath)
        {
            try
            {
                Tracer.TraceIn();
                string msg = ToolFunctions.GetLabel(DTMModule.Resource, Consts.CLANG_SCOPE, Consts.CMSG_READERROR, "", "START FAILED", true);
                DTMModule.Events.OnErrorMessage(msg);
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TM_BASE, e);
            }
        }

        /// <summary>
        /// Mirrors the upload handler, parking into the download slot under the same lock and flag.
        /// </summary>
        protected override bool HandleIDtmOnlineParameter_DownloadRequest(string invokeId, string parameterPath)
        {
            bool retVal = false;
            try
            {
                Tracer.TraceIn();
                lock (m_LockObject)
                {
                    if (m_RequireConnectVariablesInPrepareDownload && !m_OnlineValidateFinished)
                    {
                        m_DownloadInvokeId = invokeId;
                        m_DownloadParameterPath = parameterPath;
                        retVal = true;
                    }
                }
                if (!retVal)
                {
                    retVal = DoDownloadRequest(invokeId, parameterPath);
                }
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TM_BASE, e);
            }
            return retVal;
        }

        /// <summary>
        /// PrepareDownload on the BaseBo must succeed before the base handler is asked. If
        /// PrepareDownload returns false, false is returned and no error message is raised here.
        /// </summary>
        private bool DoDownloadRequest(string invokeId, string parameterPath)
        {
            bool retVal = false;
            try
            {
                Tracer.TraceIn();
                retVal = ((BaseBo)BOModule).PrepareDownload();
                if (retVal)
                {
                    retVal = base.HandleIDtmOnlineParameter_DownloadRequest(invokeId, parameterPath);
                    if (!retVal)
                    {
                        string msg = ToolFunctions.GetLabel(DTMModule.Resource, Consts.CLANG_SCOPE, Consts.CMSG_WRITEERROR, "", "NO CONNECTION", true);
                        DTMModule.Events.OnErrorMessage(msg);
                    }
                }
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TM_BASE, e);
            }
            return retVal;
        }

        protected override void HandleIDtmOnlineParameter_DownloadRequestFailed(string invokeId, string parameterPath)
        {
            try
            {
                Tracer.TraceIn();
                string msg = ToolFunctions.GetLabel(DTMModule.Resource, Consts.CLANG_SCOPE, Consts.CMSG_WRITEERROR, "", "START FAILED", true);
                DTMModule.Events.OnErrorMessage(msg);
                Tracer.TraceOut();
            }
            catch (Exception e)
            {
                Tracer.Exception(TRACE_MODULE.TM_BASE, e);
            }
        }

        /// <summary>
        /// Hook run last in ConnectValidator_ValidateFinished with the validation result, after the
        /// connect block is requested or the parked requests are failed.
        /// </summary>
        protected virtual void OnConnectValidateFinished(bool success)
        {
        }

        /// <summary>
        /// Builds the queue in a fixed order: supported priority commands are read first, then
        /// supported upload commands are read and tagged TT_UPLOAD, then supported connect commands
        /// are read after them. BOModule must be a BaseBo, or bo is null and the list access
        /// throws. Example: 1 supported priority command, 4 upload commands with 3 supported, and 2
        /// supported connect commands give 6 transactions.
        /// </summary>
        public TransactionQueue GetUploadTransactions()
        {
            TransactionQueue queue = new TransactionQueue();
            string commRef = CommunicationReference;
            BaseBo bo = BOModule as BaseBo;
            ArrayList uploadCmds = bo.UploadCmdList;
            ArrayList connectCmds = bo.ConnectCmdList;
            List<BaseCmd> priorityCmds = bo.PriorityCmdList;
            for (int i = 0; i < priorityCmds.Count; i++)
            {
                if (priorityCmds[i].CmdSupported)
                {
                    BaseTransactionInfo info = priorityCmds[i].GetReadTransaction(commRef);
                    queue.Enqueue(info);
                }
            }
            for (int i = 0; i < uploadCmds.Count; i++)
            {
                BaseCmd cmd = (BaseCmd)uploadCmds[i];
                if (cmd.CmdSupported)
                {
                    BaseTransactionInfo info = cmd.GetReadTransaction(commRef);
                    // Only upload reads are retagged; priority and connect reads keep the type
                    // GetReadTransaction gave them.
                    info.Type = TRANSACTION_TYPE.TT_UPLOAD;
                    queue.Enqueue(info);
                }
            }
            for (int i = 0; i < connectCmds.Count; i++)
            {
                BaseCmd cmd = (BaseCmd)connectCmds[i];
                if (cmd.CmdSupported)
                {
                    BaseTransactionInfo info = cmd.GetReadTransaction(commRef);
                    queue.Enqueue(info);
                }
            }
            return queue;
        }

        /// <summary>
        /// Same order as GetUploadTransactions, but the middle part writes, and a download command
        /// counts only if both CmdSupported and DownloadSupported hold. Connect commands are still
        /// read after the writes. Example: 2 supported priority commands, 5 download commands of
        /// which 3 qualify, and 1 connect command give 2 reads, 3 writes and 1 read.
        /// </summary>
        public TransactionQueue GetDownloadTransactions()
        {
            TransactionQueue queue = new TransactionQueue();
            string commRef = CommunicationReference;
            BaseBo bo = BOModule as BaseBo;
            ArrayList downloadCmds = bo.DownloadCmdList;
            ArrayList connectCmds = bo.ConnectCmdList;
            List<BaseCmd> priorityCmds = bo.PriorityCmdList;
            for (int i = 0; i < priorityCmds.Count; i++)
            {
                if (priorityCmds[i].CmdSupported)
                {
                    BaseTransactionInfo info = priorityCmds[i].GetReadTransaction(commRef);
                    queue.Enqueue(info);
                }
            }
            for (int i = 0; i < downloadCmds.Count; i++)
            {
                BaseCmd cmd = (BaseCmd)downloadCmds[i];
                if (cmd.CmdSupported && cmd.DownloadSupported)
                {
                    BaseTransactionInfo info = cmd.GetWriteTransaction(commRef);
                    info.Type = TRANSACTION_TYPE.TT_DOWNLOAD;
                    queue.Enqueue(info);
                }
            }
            for (int i = 0; i < connectCmds.Count; i++)
            {
                BaseCmd cmd = (BaseCmd)connectCmds[i];
                if (cmd.CmdSupported)
                {
                    BaseTransactionInfo info = cmd.GetReadTransaction(commRef);
                    queue.Enqueue(info);
                }
            }
            return queue;
        }

        /// <summary>
        /// Returns false without requesting anything when there is no communication reference. Each
        /// call gets a fresh GUID invoke id, and the BaseBo is the block's callback.
        /// </summary>
        public bool PerformUpload()
        {
            bool retVal = false;
            if (CommunicationReference != "")
            {
                TransactionQueue queue = GetUploadTransactions();
                BaseBo bo = BOModule as BaseBo;
                if (queue != null)
                {
                    retVal = TransactionRequest(new TransactionBlock(queue, bo, TRANSACTION_TYPE.TT_UPLOAD, TRANSACTION_PRIORITY.TP_NORMAL, TBLOCK_ATTRIBUTES.TBA_NONE, Guid.NewGuid().ToString(), "Upload"));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Like PerformUpload, but the block is requested only if PrepareDownload returns true;
        /// otherwise false is returned with nothing requested.
        /// </summary>
        public bool PerformDownload()
        {
            bool retVal = false;
            if (CommunicationReference != "")
            {
                TransactionQueue queue = GetDownloadTransactions();
                BaseBo bo = BOModule as BaseBo;
                if (bo.PrepareDownload() && queue != null)
                {
                    retVal = TransactionRequest(new TransactionBlock(queue, bo, TRANSACTION_TYPE.TT_DOWNLOAD, TRANSACTION_PRIORITY.TP_NORMAL, TBLOCK_ATTRIBUTES.TBA_NONE, Guid.NewGuid().ToString(), "Download"));
                }
            }
            return retVal;
        }

        public ConnectValidator ConnectValidator
        {
            get
            {
                return m_ConnectValidator;
            }
        }

        /// <summary>
        /// On success, every command in ConnectCmdList is read as one TT_STANDARD block, without
        /// the CmdSupported filter used by the queue builders. With parking on, this object is the
        /// callback so the block's end can release parked requests; otherwise the BaseBo receives
        /// the responses directly. On failure with parking on, the parked requests are taken and
        /// reported finished with false.
        /// </summary>
        private void ConnectValidator_ValidateFinished(object source, bool success)
        {
            if (success)
            {
                BaseBo bo = BOModule as BaseBo;
                TransactionQueue queue = new TransactionQueue();
                ITransactionCallback callback;
                if (m_RequireConnectVariablesInPrepareDownload)
                {
                    callback = this;
                }
                else
                {
                    callback = bo;
                }
                foreach (BaseCmd cmd in bo.ConnectCmdList)
                {
                    queue.Enqueue(cmd.GetReadTransaction(CommunicationReference));
                }
                // Stored before the request, so callbacks for this block can already be matched by
                // id.
                m_ConnectVariableBlockInvokeId = Guid.NewGuid().ToString();
                TransactionRequest(new TransactionBlock(queue, callback, TRANSACTION_TYPE.TT_STANDARD, TRANSACTION_PRIORITY.TP_NORMAL, TBLOCK_ATTRIBUTES.TBA_NONE, m_ConnectVariableBlockInvokeId, "Read connect variables"));
            }
            else if (m_RequireConnectVariablesInPrepareDownload)
            {
                string uploadInvokeId = "";
                string downloadInvokeId = "";
                // Ids are copied and cleared under the lock, and the finished events are raised
                // only after it is released.
                lock (m_LockObject)
                {
                    uploadInvokeId = m_UploadInvokeId;
                    m_UploadInvokeId = "";
                    downloadInvokeId = m_DownloadInvokeId;
                    m_DownloadInvokeId = "";
                }
                if (uploadInvokeId != "")
                {
                    DTMModule.Events.OnUploadFinished(uploadInvokeId, false);
                }
                if (downloadInvokeId != "")
                {
                    DTMModule.Events.OnDownloadFinished(downloadInvokeId, false);
                }
            }
            // Without parking, the flag is set on success and failure alike. With parking, it is
            // set only when the connect block ends.
            if (!m_RequireConnectVariablesInPrepareDownload)
            {
                lock (m_LockObject)
                {
                    m_OnlineValidateFinished = true;
                }
            }
            OnConnectValidateFinished(success);
        }

        /// <summary>
        /// Ignores other blocks and non-final states. Aborted, error and finished are treated
        /// alike, so a failed connect read still releases the parked requests.
        /// </summary>
        void ITransactionCallback.OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
        {
            if (TBlock.InvokeId == m_ConnectVariableBlockInvokeId)
            {
                if (blockState != TBLOCK_STATE.TBS_ABORTED && blockState != TBLOCK_STATE.TBS_ERROR && blockState != TBLOCK_STATE.TBS_FINISHED)
                {
                    return;
                }
                string uploadInvokeId = "";
                string uploadParameterPath = "";
                string downloadInvokeId = "";
                string downloadParameterPath = "";
                // Setting the flag and emptying both slots under the same lock as the parking
                // check means each parked request is replayed at most once, and later requests
                // take the direct path.
                lock (m_LockObject)
                {
                    m_OnlineValidateFinished = true;
                    uploadInvokeId = m_UploadInvokeId;
                    uploadParameterPath = m_UploadParameterPath;
                    m_UploadInvokeId = "";
                    downloadInvokeId = m_DownloadInvokeId;
                    downloadParameterPath = m_DownloadParameterPath;
                    m_DownloadInvokeId = "";
                }
                // A replay that is not accepted is reported as a failed upload, because the
                // original request already returned true.
                if (uploadInvokeId != "" && !DoUploadRequest(uploadInvokeId, uploadParameterPath))
                {
                    DTMModule.Events.OnUploadFinished(uploadInvokeId, false);
                }
                if (downloadInvokeId != "" && !DoDownloadRequest(downloadInvokeId, downloadParameterPath))
                {
                    DTMModule.Events.OnDownloadFinished(downloadInvokeId, false);
                }
            }
        }

        /// <summary>
        /// Passes responses of the connect block on to the BaseBo, which otherwise would not see
        /// them while this object is the callback.
        /// </summary>
        void ITransactionCallback.OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            if (TInfo.TBlock != null && TInfo.TBlock.InvokeId == m_ConnectVariableBlockInvokeId)
            {
                ((BaseBo)BOModule).OnTransactionResponse(TInfo);
            }
        }
    }
}
