// Stand-in for the third-party DTM SDK (compile surface taken from the project's call sites;
// bodies are filled in with real behaviour as the jobs need it).
using System; using System.Collections; using System.Xml;
using CWBaseDefinitions; using CodeWrights.JobManager;

namespace CWGenericBase {

  public class CWBaseBusinessObject {
    public CWGenericDataType GetObject(DATASET dataset, int objectId) { return null; }
    public int GetIdByName(DATASET dataset, string name) { return 0; }
    public virtual void OnTransactionResponse(BaseTransactionInfo TInfo) {}
  }
  public class CWCustomBusinessObject : CWBaseBusinessObject {
    public CWCustomBusinessObject() {}
    public CWTracer Tracer { get { return null; } }
    public CWBaseDTM DTMModule { get { return null; } }
    public CWBaseComm CommModule { get { return null; } }
    public string DtmDataPath { get { return ""; } }
    protected void SetDataSet(CWBaseDataSet online, CWBaseDataSet offline) {}
    protected void AddObject(int objectId, CWGenericDataType obj, ObjectChanged changedCallback) {}
    protected void WriteValue(DATASET dataset, int objectId, object value) {}
    protected virtual void OnInitialized() {}                                                   // *
    protected virtual void OnRelease() {}                                                       // *
    public virtual void InitializeDataSet(string DeviceName) {}                                 // *
    public virtual bool ImportVariables(XmlSeeker xmlSeeker, EXPORT exportMode) { return false; } // *
    public virtual bool WriteGUIValue(DATASET enDataSet, int ObjectId, object Value) { return false; } // *
  }
  public class CWBaseDataSet { public CWBaseDataSet() {} }
  public class CWGenericDataType {
    public CWGenericDataType(string name, object defaultValue, string unit, PERSISTENT persistent) {}
    public object Value { get; set; }
    public int Int { get; set; }
    public float Float { get { return 0; } }
    public string String { get { return ""; } }
    public byte Byte { get { return 0; } }
    public string Name { get { return ""; } }
    public int ID { get { return 0; } }
    public DATASET DataSet { get { return 0; } }
    public DATATYPES DataType { get { return 0; } }
    public HANDLING Handling { set {} }
    public OBJECT_STATUS Status { get; set; }
    public bool Validity { set {} }
    public object InitValue { set {} }
    public PERSISTENT MakePersistent { get { return 0; } }
    public void AddDelegate(ObjectChanged changedCallback) {}
  }
  public class CWTracer {
    public void TraceIn() {} public void TraceOut() {}
    public void Exception(TRACE_MODULE module, Exception e) {}
    public void Trace(TRACE_MODULE module, TRACE_LEVEL level, string text) {}
  }
  public class CWBaseComm {
    public string CommunicationReference { get { return ""; } }
    public byte BusAddress { set {} }
    public bool TransactionRequest(TransactionBlock block) { return false; }
    public bool TransactionRequest(BaseTransactionInfo info, ITransactionCallback callback) { return false; }
    public bool TransactionRequest(BaseTransactionInfo info) { return false; }
    public void DisconnectRequest() {}
  }
  public class CWBaseDeviceComm : CWBaseComm {
    public CWBaseDeviceComm(bool b) {}
    public CWTracer Tracer { get { return null; } }
    public CWBaseBusinessObject BOModule { get { return null; } }   // public: 008 HTTPCommunication reads comm.BOModule / comm.DTMModule (if 008 DtmComm derives from here)
    public CWBaseDTM DTMModule { get { return null; } }
    protected PacConfiguration /*NN*/ Configuration { get { return null; } }
    protected CWBaseXMLConverter SetXMLConverter { set {} }
    protected virtual void OnRelease() {}                                                                        // *
    protected virtual void OnInitialized() {}                                                                    // *
    protected virtual bool GetValidationTransactions(ref TransactionQueue TValidation, ref ITransactionCallback TCallback) { return false; }
    protected virtual void GetUploadTransactions(ref TransactionQueue TUpload, ref ITransactionCallback TCallback) {}
    protected virtual void GetDownloadTransactions(ref TransactionQueue TDownload, ref ITransactionCallback TCallback) {} // * (006 DtmComm)
    protected virtual bool HandleIDtmOnlineParameter_UploadRequest(string invokeId, string parameterPath) { return false; }   // *
    protected virtual void HandleIDtmOnlineParameter_UploadRequestFailed(string invokeId, string parameterPath) {}
    protected virtual bool HandleIDtmOnlineParameter_DownloadRequest(string invokeId, string parameterPath) { return false; } // *
    protected virtual void HandleIDtmOnlineParameter_DownloadRequestFailed(string invokeId, string parameterPath) {}
  }
  public class CWBaseXMLConverter {
    public CWBaseXMLConverter() {}
    protected CWBaseComm CommModule { get { return null; } }
    public virtual bool ConvertFailedTransactionResponse(BaseTransactionInfo TInfo, COMMUNICATION_ERROR error) { return false; }
    public virtual bool ConvertTransactionResponse(BaseTransactionInfo TInfo) { return false; }
    public virtual bool ConvertIFdtCommunicationEvent_OnTransactionResponse(BaseTransactionInfo TInfo) { return false; }
    public virtual bool ConvertTransactionRequest(BaseTransactionInfo TInfo) { return false; }
    public virtual BaseTransactionInfo ConvertTransactionRequest(CWChannel channel, string invokeId, string strXMLDoc) { return null; }
    public virtual string DisconnectRequest() { return ""; }
    public virtual string ConvertDisconnectResponse(bool bResult, BaseConnectInfo CInfo) { return ""; }
    public virtual BaseConnectInfo ConvertConnectRequest(Jigfdt.Fdt100.IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame) { return null; }
    public virtual string ConvertConnectResponse(bool bResult, BaseConnectInfo CInfo) { return ""; }
    public virtual string ConnectRequest() { return ""; }
    public virtual bool ConvertIFdtCommunicationEvent_OnConnectResponse(string response, ref string CommRef) { return false; } // *
    public virtual string ProtocolId() { return ""; }
    public virtual string GetCommRefInTransaction(string strXMLTransactionDoc) { return ""; }
  }
  public class BaseTransactionInfo {
    public BaseTransactionInfo(CWChannel channel, string invokeId, string s) {}
    public COMMUNICATION_ERROR CommError { get; set; }
    public string CommRef { get; set; }
    public CWChannel Channel { get; set; }
    public object ContextInfo { get; set; }
    public string FieldbusFrameRequest { get; set; }
    public string FieldbusFrameResponse { get; set; }
    public TransactionBlock TBlock { get { return null; } }
    public TRANSACTION_TYPE Type { get; set; }
    public static class TRANSACTION_RESULT { public const COMMUNICATION_ERROR TR_OK = COMMUNICATION_ERROR.COMMUNICATION_ERROR_UNDEFINED; }
  }
  public class BaseConnectInfo {
    public BaseConnectInfo(Jigfdt.Fdt100.IFdtCommunicationEvents callBack, string invokeId, string fieldbusFrame) {}
    public string CommRef { get { return ""; } }
  }
  public class TransactionBlock {
    public TransactionBlock(TransactionQueue queue, ITransactionCallback callback, TRANSACTION_TYPE type, TRANSACTION_PRIORITY priority, TBLOCK_ATTRIBUTES attributes, string invokeId, string name) {}
    public string InvokeId { get { return ""; } }
    public TRANSACTION_TYPE Type { get { return 0; } }
  }
  public class TransactionQueue { public TransactionQueue() {} public void Enqueue(BaseTransactionInfo info) {} }
  public interface ITransactionCallback {
    void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState);
    void OnTransactionResponse(BaseTransactionInfo TInfo);
  }
  public class XmlSeeker { public XmlSeeker(string xml) {} public XmlNode SelectSingleNode(string xpath) { return null; } }
  public enum TRACE_MODULE { BO, COMPONENTS, TM_BASE, TM_COMMUNICATION, TM_GENERAL, TM_OTHER, TM_TRANSACTIONS, TM_USER3, TRC_USER, USER_APPLICATION }
  public enum TRACE_LEVEL { TL_INFORMATIONAL }
  public delegate void ObjectChanged(CWGenericDataType Changed);
}
