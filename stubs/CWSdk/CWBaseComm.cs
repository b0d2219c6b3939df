// Stands in for the communication part of namespace CWGenericBase of the third-party DTM SDK: the device
// DTM's communication engine (CWBaseComm, CWBaseDeviceComm), the XML converter base and the transaction
// classes (only the members the project calls).
// - Connect (the frame's connect command): a connect request, written by the XML converter, goes to the
//   channel the frame joined the DTM to (SetCommunication). With the connect response the DTM goes from
//   FDT_STATE_COMMUNICATION to FDT_STATE_COMMUNICATION_RUNNING (the project sets its converter and validator
//   then), the validation block (GetValidationTransactions) runs before any other, and the DTM counts as
//   connected (IDtmEvents.OnOnlineStateChanged) when the validator has not disconnected at the block's end.
// - Transactions: blocks run one after the other, their transactions one at a time: ConvertTransactionRequest,
//   the channel's TransactionRequest, its OnTransactionResponse, ConvertIFdtCommunicationEvent_OnTransactionResponse,
//   the callback. A block tells its callback BEGIN and RUNNING when it starts and FINISHED at its end, also
//   when transactions failed (their CommError tells it), or ABORTED when the connection ends. A single
//   request runs as a block of its own, without state changes.
// - CommError speaks the COMMUNICATION_ERROR vocabulary of CWBaseDefinitions, whose names of one meaning
//   share one value: a request the channel refuses ends with COMMUNICATION_ERROR_NOCONNECTION.
// - Disconnect ends the link, aborts the blocks and goes back to FDT_STATE_COMMUNICATION.
// - The frame's upload/download requests run the project's upload/download queue as one block and end with
//   Events.OnUploadFinished / OnDownloadFinished (true when no transaction failed).
// Responses and block work run on the DTM's job thread, one after the other.
using System; using System.Collections.Generic;
using CWBaseDefinitions; using CodeWrights.JobManager; using Jigfdt.Fdt100;

namespace CWGenericBase {
  public class CWBaseComm {
    private static readonly CWBaseXMLConverter s_BaseConverter = new CWBaseXMLConverter();
    internal CWBaseDTM m_DTMModule;
    internal CWBaseBusinessObject m_BOModule;
    internal CWBaseXMLConverter m_Converter;
    private readonly object m_Lock = new object();
    private readonly ChannelEvents m_Events;
    private readonly LinkedList<TransactionBlock> m_Blocks = new LinkedList<TransactionBlock>();
    private IFdtCommunication m_Channel;
    private string m_CommRef = "";               // "" while not connected
    private bool m_Connecting;
    private bool m_Connected;                    // validated and told to the frame
    private TransactionBlock m_Active;
    private TransactionBlock m_Validation;
    private BaseTransactionInfo m_Sent;          // the transaction waiting for its response
    private string m_SentInvokeId;
    private int m_NextInvokeId = 0;

    public CWBaseComm() { m_Events = new ChannelEvents(this); }

    // Called by the DTM (CWBaseDTM): InitializeComponents, instance initialized, PrepareToRelease.
    internal void AttachModules(CWBaseDTM dtm, CWBaseBusinessObject bo) { m_DTMModule = dtm; m_BOModule = bo; }
    internal virtual void InitializedModule() {}
    internal virtual void ReleaseModule() { Disconnect(true); }
    internal virtual bool UploadRequest(string invokeId, string parameterPath) { return false; }
    internal virtual bool DownloadRequest(string invokeId, string parameterPath) { return false; }
    internal virtual TransactionBlock GetValidationBlock() { return null; }
    internal virtual void OnBlockNotStarted(TransactionBlock block) {}

    public string CommunicationReference { get { lock (m_Lock) return m_CommRef; } }
    /// <summary>A slave address; an Ethernet connection has none to use.</summary>
    public byte BusAddress { set {} }

    /// <summary>Queues a block; false when not connected.</summary>
    public bool TransactionRequest(TransactionBlock block) { return Queue(block, false); }
    /// <summary>Queues one transaction; its response goes to the callback. False when not connected.</summary>
    public bool TransactionRequest(BaseTransactionInfo info, ITransactionCallback callback) {
      if (info == null) return false;
      TransactionQueue queue = new TransactionQueue();
      queue.Enqueue(info);
      return Queue(new TransactionBlock(queue, callback, TRANSACTION_TYPE.TT_STANDARD, TRANSACTION_PRIORITY.TP_NORMAL, TBLOCK_ATTRIBUTES.TBA_NONE, "", "") { Single = true }, false);
    }
    /// <summary>Queues one transaction; its response goes to the business object.</summary>
    public bool TransactionRequest(BaseTransactionInfo info) { return TransactionRequest(info, m_BOModule as ITransactionCallback); }
    /// <summary>Ends the connection (and the validation or connect still running).</summary>
    public void DisconnectRequest() { Disconnect(true); }

    #region connect / disconnect
    /// <summary>Sends the connect request to the DTM's channel; false without a channel or when (being) connected.</summary>
    internal bool Connect(string invokeId) {
      IFdtCommunication channel = m_DTMModule == null ? null : m_DTMModule.Communication;
      lock (m_Lock) {
        if (channel == null || m_Connecting || m_CommRef != "") return false;
        m_Connecting = true;
        m_Channel = channel;
      }
      CWBaseXMLConverter converter = m_Converter ?? s_BaseConverter;
      bool ok = false;
      try { ok = channel.ConnectRequest(m_Events, invokeId, converter.ProtocolId(), converter.ConnectRequest()); }
      catch (Exception e) { Trace(e); }
      if (!ok) lock (m_Lock) m_Connecting = false;
      return ok;
    }

    private void ConnectResponse(string response) {
      string commRef = "";
      bool ok = false;
      try { ok = (m_Converter ?? s_BaseConverter).ConvertIFdtCommunicationEvent_OnConnectResponse(response, ref commRef) && !string.IsNullOrEmpty(commRef); }
      catch (Exception e) { Trace(e); }
      bool stale;
      IFdtCommunication channel;
      lock (m_Lock) {
        stale = !m_Connecting;
        channel = m_Channel;
        if (!stale) {
          m_Connecting = false;
          if (ok) m_CommRef = commRef;
        }
      }
      if (stale && ok) channel.DisconnectRequest(commRef, NextInvokeId());   // disconnected while connecting
      if (stale || !ok) return;
      m_DTMModule.SetState(FDT_STATE.FDT_STATE_COMMUNICATION_RUNNING);
      TransactionBlock validation = GetValidationBlock();
      if (validation != null) {
        lock (m_Lock) m_Validation = validation;
        Queue(validation, true);
      }
      else {
        Validated();
      }
      Pump();
    }

    /// <summary>Connected once validated; the frame is told.</summary>
    private void Validated() {
      bool tell;
      lock (m_Lock) {
        tell = m_CommRef != "" && !m_Connected;
        m_Connected |= tell;
      }
      if (tell) m_DTMModule.Events.OnOnlineStateChanged(true);
    }

    /// <summary>Drops the connection: tells the channel (unless it dropped it), aborts the blocks, back to FDT_STATE_COMMUNICATION.</summary>
    private void Disconnect(bool tellChannel) {
      string commRef;
      IFdtCommunication channel;
      bool connected;
      List<TransactionBlock> blocks = new List<TransactionBlock>();
      lock (m_Lock) {
        if (m_CommRef == "" && !m_Connecting) return;
        commRef = m_CommRef;
        channel = m_Channel;
        connected = m_Connected;
        m_CommRef = "";
        m_Connecting = false;
        m_Connected = false;
        if (m_Active != null) blocks.Add(m_Active);
        blocks.AddRange(m_Blocks);
        m_Blocks.Clear();
        m_Active = null;
        m_Validation = null;
        m_Sent = null;
        m_SentInvokeId = null;
      }
      if (commRef == "") return;
      if (tellChannel) {
        try { channel.DisconnectRequest(commRef, NextInvokeId()); }
        catch (Exception e) { Trace(e); }
      }
      m_DTMModule.SetState(FDT_STATE.FDT_STATE_COMMUNICATION);
      foreach (TransactionBlock block in blocks) {
        if (block.Started) Tell(block, TBLOCK_STATE.TBLOCK_STATE_ABORTED);
        else OnBlockNotStarted(block);
        Finished(block, false);
      }
      if (connected) m_DTMModule.Events.OnOnlineStateChanged(false);
    }
    #endregion

    #region transactions
    private bool Queue(TransactionBlock block, bool first) {
      if (block == null) return false;
      lock (m_Lock) {
        if (m_CommRef == "") return false;
        if (first) m_Blocks.AddFirst(block);
        else m_Blocks.AddLast(block);
      }
      Schedule("Transactions", Pump);
      return true;
    }

    /// <summary>Starts the next block and sends its next transaction, until one waits for its response.</summary>
    private void Pump() {
      while (true) {
        TransactionBlock block;
        bool begin = false;
        string commRef;
        IFdtCommunication channel;
        lock (m_Lock) {
          if (m_CommRef == "" || m_Sent != null) return;
          if (m_Active == null) {
            if (m_Blocks.Count == 0) return;
            m_Active = m_Blocks.First.Value;
            m_Blocks.RemoveFirst();
            begin = true;
          }
          block = m_Active;
          commRef = m_CommRef;
          channel = m_Channel;
        }
        if (begin) {
          block.Started = true;
          Tell(block, TBLOCK_STATE.TBLOCK_STATE_BEGIN);
          Tell(block, TBLOCK_STATE.TBLOCK_RUNNING);
        }
        BaseTransactionInfo info = block.Next();
        if (info == null) {
          EndBlock(block);
          continue;
        }
        string invokeId = NextInvokeId();
        lock (m_Lock) {
          if (m_Active != block) continue;                   // a callback disconnected
          m_Sent = info;
          m_SentInvokeId = invokeId;
        }
        bool sent = false;
        try { sent = m_Converter != null && m_Converter.ConvertTransactionRequest(info) && channel.TransactionRequest(commRef, invokeId, info.FieldbusFrameRequest); }
        catch (Exception e) { Trace(e); }
        if (sent) return;
        lock (m_Lock) {
          if (m_SentInvokeId != invokeId) continue;
          m_Sent = null;
          m_SentInvokeId = null;
        }
        info.CommError = COMMUNICATION_ERROR.COMMUNICATION_ERROR_NOCONNECTION;
        Deliver(block, info);
      }
    }

    private void TransactionResponse(string invokeId, string response) {
      BaseTransactionInfo info;
      TransactionBlock block;
      lock (m_Lock) {
        if (m_Sent == null || m_SentInvokeId != invokeId) return;   // answered after a disconnect
        info = m_Sent;
        block = m_Active;
        m_Sent = null;
        m_SentInvokeId = null;
      }
      info.FieldbusFrameResponse = response ?? "";
      try { m_Converter.ConvertIFdtCommunicationEvent_OnTransactionResponse(info); }
      catch (Exception e) {
        Trace(e);
        info.CommError = COMMUNICATION_ERROR.COMMUNICATION_ERROR_UNKNOWNERROR;
      }
      Deliver(block, info);
      Pump();
    }

    private void Deliver(TransactionBlock block, BaseTransactionInfo info) {
      if (info.CommError != COMMUNICATION_ERROR.COMMUNICATION_ERROR_UNDEFINED) block.Failed = true;
      if (block.Callback == null) return;
      try { block.Callback.OnTransactionResponse(info); }
      catch (Exception e) { Trace(e); }
    }

    private void EndBlock(TransactionBlock block) {
      bool validation;
      lock (m_Lock) {
        if (m_Active != block) return;
        m_Active = null;
        validation = block == m_Validation;
        if (validation) m_Validation = null;
      }
      Tell(block, TBLOCK_STATE.TBLOCK_STATE_DONE);
      Finished(block, !block.Failed);
      if (validation) Validated();
    }

    private void Tell(TransactionBlock block, TBLOCK_STATE state) {
      if (block.Single || block.Callback == null) return;
      try { block.Callback.OnTransactionBlockStateChange(block, state); }
      catch (Exception e) { Trace(e); }
    }

    /// <summary>The end of a frame's upload/download request.</summary>
    private void Finished(TransactionBlock block, bool result) {
      if (block.Request == TRANSACTION_TYPE.TT_UPLOAD) m_DTMModule.Events.OnUploadFinished(block.InvokeId, result);
      if (block.Request == TRANSACTION_TYPE.TT_DOWNLOAD) m_DTMModule.Events.OnDownloadFinished(block.InvokeId, result);
    }
    #endregion

    private string NextInvokeId() { lock (m_Lock) return "CW" + (++m_NextInvokeId).ToString(); }
    private void Schedule(string name, Action action) {
      m_DTMModule.JobManager.QueueJob(new clsAsyncJob(0, name, delegate(clsAsyncJob job, bool bSynchronous) { action(); return true; }));
    }
    private void Trace(Exception e) { if (m_DTMModule != null) m_DTMModule.Tracer.Exception(TRACE_MODULE.TM_COMMUNICATION, e); }

    /// <summary>The channel's answers; each is handled on the DTM's job thread.</summary>
    private class ChannelEvents : IFdtCommunicationEvents {
      private readonly CWBaseComm m_Comm;
      public ChannelEvents(CWBaseComm comm) { m_Comm = comm; }
      public void OnConnectResponse(string invokeId, string response) { m_Comm.Schedule("ConnectResponse", delegate { m_Comm.ConnectResponse(response); }); }
      public void OnDisconnectResponse(string invokeId, string response) {}
      public void OnTransactionResponse(string invokeId, string response) { m_Comm.Schedule("TransactionResponse", delegate { m_Comm.TransactionResponse(invokeId, response); }); }
      public void OnAbort(string communicationReference) {
        m_Comm.Schedule("Abort", delegate { if (m_Comm.CommunicationReference == communicationReference) m_Comm.Disconnect(false); });
      }
    }
  }

  /// <summary>Communication module of a device DTM: the project supplies converter, validation and upload/download queues.</summary>
  public class CWBaseDeviceComm : CWBaseComm {
    private readonly CWTracer m_Tracer = new CWTracer();
    private readonly PacConfiguration m_Configuration = new PacConfiguration();
    public CWBaseDeviceComm(bool b) {}
    public CWTracer Tracer { get { return m_Tracer; } }
    public CWBaseBusinessObject BOModule { get { return m_BOModule; } }   // public: 008 HTTPCommunication reads comm.BOModule / comm.DTMModule
    public CWBaseDTM DTMModule { get { return m_DTMModule; } }
    internal override void InitializedModule() { OnInitialized(); }
    internal override void ReleaseModule() { base.ReleaseModule(); OnRelease(); }
    /// <summary>The communication's own configuration (DirectConnect).</summary>
    protected PacConfiguration Configuration { get { return m_Configuration; } }
    /// <summary>The converter of the protocol; it gets this module as its CommModule.</summary>
    protected CWBaseXMLConverter SetXMLConverter {
      set {
        if (value != null) value.m_CommModule = this;
        m_Converter = value;
      }
    }
    protected virtual void OnRelease() {}                                                                        // *
    protected virtual void OnInitialized() {}                                                                    // *
    protected virtual bool GetValidationTransactions(ref TransactionQueue TValidation, ref ITransactionCallback TCallback) { return false; }
    protected virtual void GetUploadTransactions(ref TransactionQueue TUpload, ref ITransactionCallback TCallback) {}
    protected virtual void GetDownloadTransactions(ref TransactionQueue TDownload, ref ITransactionCallback TCallback) {} // * (006 DtmComm)
    /// <summary>Runs the upload queue as one block; false when not connected.</summary>
    protected virtual bool HandleIDtmOnlineParameter_UploadRequest(string invokeId, string parameterPath) {   // *
      if (CommunicationReference == "") return false;
      TransactionQueue queue = null;
      ITransactionCallback callback = null;
      GetUploadTransactions(ref queue, ref callback);
      return TransactionRequest(new TransactionBlock(queue, callback, TRANSACTION_TYPE.TT_UPLOAD, TRANSACTION_PRIORITY.TP_NORMAL, TBLOCK_ATTRIBUTES.TBA_NONE, invokeId, "Upload") { Request = TRANSACTION_TYPE.TT_UPLOAD, ParameterPath = parameterPath });
    }
    /// <summary>Called when an accepted upload request could not start (the connection ended before it).</summary>
    protected virtual void HandleIDtmOnlineParameter_UploadRequestFailed(string invokeId, string parameterPath) {}
    /// <summary>Runs the download queue as one block; false when not connected.</summary>
    protected virtual bool HandleIDtmOnlineParameter_DownloadRequest(string invokeId, string parameterPath) { // *
      if (CommunicationReference == "") return false;
      TransactionQueue queue = null;
      ITransactionCallback callback = null;
      GetDownloadTransactions(ref queue, ref callback);
      return TransactionRequest(new TransactionBlock(queue, callback, TRANSACTION_TYPE.TT_DOWNLOAD, TRANSACTION_PRIORITY.TP_NORMAL, TBLOCK_ATTRIBUTES.TBA_NONE, invokeId, "Download") { Request = TRANSACTION_TYPE.TT_DOWNLOAD, ParameterPath = parameterPath });
    }
    protected virtual void HandleIDtmOnlineParameter_DownloadRequestFailed(string invokeId, string parameterPath) {}

    internal override bool UploadRequest(string invokeId, string parameterPath) { return HandleIDtmOnlineParameter_UploadRequest(invokeId, parameterPath); }
    internal override bool DownloadRequest(string invokeId, string parameterPath) { return HandleIDtmOnlineParameter_DownloadRequest(invokeId, parameterPath); }
    internal override TransactionBlock GetValidationBlock() {
      TransactionQueue queue = null;
      ITransactionCallback callback = null;
      if (!GetValidationTransactions(ref queue, ref callback) || queue == null) return null;
      return new TransactionBlock(queue, callback, TRANSACTION_TYPE.TT_STANDARD, TRANSACTION_PRIORITY.TP_NORMAL, TBLOCK_ATTRIBUTES.TBA_NONE, Guid.NewGuid().ToString(), "Connect validation");
    }
    internal override void OnBlockNotStarted(TransactionBlock block) {
      if (block.Request == TRANSACTION_TYPE.TT_UPLOAD) HandleIDtmOnlineParameter_UploadRequestFailed(block.InvokeId, block.ParameterPath);
      if (block.Request == TRANSACTION_TYPE.TT_DOWNLOAD) HandleIDtmOnlineParameter_DownloadRequestFailed(block.InvokeId, block.ParameterPath);
    }
  }

  /// <summary>
  /// Converts between transactions and the protocol's FDT XML frames; the protocol overrides it. The base
  /// writes a plain connect request and reads the communication reference of a connect response.
  /// </summary>
  public class CWBaseXMLConverter {
    internal CWBaseComm m_CommModule;
    public CWBaseXMLConverter() {}
    protected CWBaseComm CommModule { get { return m_CommModule; } }
    public virtual bool ConvertFailedTransactionResponse(BaseTransactionInfo TInfo, COMMUNICATION_ERROR error) { return false; }
    public virtual bool ConvertTransactionResponse(BaseTransactionInfo TInfo) { return false; }
    public virtual bool ConvertIFdtCommunicationEvent_OnTransactionResponse(BaseTransactionInfo TInfo) { return false; }
    public virtual bool ConvertTransactionRequest(BaseTransactionInfo TInfo) { return false; }
    public virtual BaseTransactionInfo ConvertTransactionRequest(CWChannel channel, string invokeId, string strXMLDoc) { return null; }
    public virtual string DisconnectRequest() { return ""; }
    public virtual string ConvertDisconnectResponse(bool bResult, BaseConnectInfo CInfo) { return ""; }
    public virtual BaseConnectInfo ConvertConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame) { return null; }
    public virtual string ConvertConnectResponse(bool bResult, BaseConnectInfo CInfo) { return ""; }
    public virtual string ConnectRequest() { return "<FDT xmlns=\"x-schema:FDTCommunicationSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\"><ConnectRequest/></FDT>"; }
    /// <summary>The communicationReference of the response's ConnectResponse; false when it has none.</summary>
    public virtual bool ConvertIFdtCommunicationEvent_OnConnectResponse(string response, ref string CommRef) { // *
      System.Xml.XmlNode node = string.IsNullOrEmpty(response) ? null : new XmlSeeker(response).SelectSingleNode("//*[local-name()='ConnectResponse']/@communicationReference");
      if (node == null || node.Value == "") return false;
      CommRef = node.Value;
      return true;
    }
    public virtual string ProtocolId() { return ""; }
    public virtual string GetCommRefInTransaction(string strXMLTransactionDoc) { return ""; }
  }

  public class BaseTransactionInfo {
    public BaseTransactionInfo(CWChannel channel, string invokeId, string s) { Channel = channel; }
    public COMMUNICATION_ERROR CommError { get; set; }
    public string CommRef { get; set; }
    public CWChannel Channel { get; set; }
    public object ContextInfo { get; set; }
    public string FieldbusFrameRequest { get; set; } = "";
    public string FieldbusFrameResponse { get; set; } = "";
    /// <summary>The block the transaction runs in (a single request has a block of its own).</summary>
    public TransactionBlock TBlock { get; internal set; }
    public TRANSACTION_TYPE Type { get; set; }
    public static class TRANSACTION_RESULT { public const COMMUNICATION_ERROR TR_OK = COMMUNICATION_ERROR.COMMUNICATION_ERROR_UNDEFINED; }
  }
  public class BaseConnectInfo {
    public BaseConnectInfo(IFdtCommunicationEvents callBack, string invokeId, string fieldbusFrame) {}
    /// <summary>Set by the channel when it registers the connection.</summary>
    public string CommRef { get; internal set; }
  }
  /// <summary>Transactions that run together, with the callback told their responses and the block's states.</summary>
  public class TransactionBlock {
    private readonly TransactionQueue m_Queue;
    private readonly ITransactionCallback m_Callback;
    private readonly TRANSACTION_TYPE m_Type;
    private readonly string m_InvokeId;
    internal bool Single, Started, Failed;
    internal TRANSACTION_TYPE Request = TRANSACTION_TYPE.TT_STANDARD;   // TT_UPLOAD/TT_DOWNLOAD for a frame's request
    internal string ParameterPath = "";
    public TransactionBlock(TransactionQueue queue, ITransactionCallback callback, TRANSACTION_TYPE type, TRANSACTION_PRIORITY priority, TBLOCK_ATTRIBUTES attributes, string invokeId, string name) {
      m_Queue = queue ?? new TransactionQueue(); m_Callback = callback; m_Type = type; m_InvokeId = invokeId ?? "";
      m_Queue.SetBlock(this);
    }
    public string InvokeId { get { return m_InvokeId; } }
    public TRANSACTION_TYPE Type { get { return m_Type; } }
    internal ITransactionCallback Callback { get { return m_Callback; } }
    internal BaseTransactionInfo Next() { return m_Queue.Dequeue(); }
  }
  public class TransactionQueue {
    private readonly Queue<BaseTransactionInfo> m_Items = new Queue<BaseTransactionInfo>();
    public TransactionQueue() {}
    public void Enqueue(BaseTransactionInfo info) { if (info != null) lock (m_Items) m_Items.Enqueue(info); }
    internal BaseTransactionInfo Dequeue() { lock (m_Items) return m_Items.Count > 0 ? m_Items.Dequeue() : null; }
    internal void SetBlock(TransactionBlock block) { lock (m_Items) foreach (BaseTransactionInfo info in m_Items) info.TBlock = block; }
  }
  public interface ITransactionCallback {
    void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState);
    void OnTransactionResponse(BaseTransactionInfo TInfo);
  }
}
