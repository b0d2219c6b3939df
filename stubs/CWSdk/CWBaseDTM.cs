// Stand-in for the third-party DTM SDK (compile surface taken from the project's call sites;
// bodies are filled in with real behaviour as the jobs need it).
using System; using System.Collections; using System.Xml;
using CWBaseDefinitions; using CodeWrights.JobManager;


namespace CWGenericBase {
  public class CWBaseDTM {                                   // base of CWDeviceDTM / CWCommDTM (inferred)
    public CWTracer Tracer { get { return null; } }
    public CWBaseBusinessObject BOModule { get { return null; } }
    public CWBaseComm CommModule { get { return null; } }
    public PacDelegates Delegates { get { return null; } }
    public PacActiveX /*NN*/ ActiveX { get { return null; } }
    public PacEvents /*NN*/ Events { get { return null; } }
    public PacResource Resource { get { return null; } }
    public PacDialog /*NN*/ Dialog { get { return null; } }
    public PacParameter /*NN*/ Parameter { get { return null; } }
    public string DtmDeviceName { get { return null; } }
    public string DtmDataPath { get { return null; } }
    public int LanguageId { get { return 0; } }
    public clsJobManager /*NN*/ JobManager { get { return null; } }
    public void OnParameterChanged(bool changed) {}
    // used only from subclasses (this./base.):
    protected PacConfiguration /*NN*/ Configuration { get { return null; } }
    protected ComponentManager Components { get { return null; } }
    protected bool InitializeComponents(CWBaseComm comm, CWBaseBusinessObject bo) { return false; }
    protected bool RecalculateFunctions(bool b) { return false; }
    // overridden by the project (base.X() is called for those marked *):
    protected virtual bool HandleIDtm_PrepareToRelease() { return false; }                                  // *
    public virtual string GetLangStringFromLangId(int langId) { return ""; }                                // *
    protected virtual bool CalculateParameters(ref ParameterInfo ParameterInfo) { return false; }
    protected virtual bool CalculateFunctions(ref FunctionInfo FuncInfo) { return false; }
    protected virtual void Handle_LoadPersistentData(Hashtable xmlres) {}                                   // *
    protected virtual bool CheckLicense(string DtmDeviceName) { return true; }
    protected virtual void UncheckLicense() {}
    protected virtual bool HandleIDtm_GetFunctions(string operationState, ref string FktInfo) { return false; } // *
    protected virtual bool HandleIDtm_InvokeFunctionRequest(string invokeId, long functionId, string functionCall) { return false; }
    protected virtual void HandleIDtmInformation_GetInformation(ref InformationInfo DtmInfo) {}
    protected virtual bool HandleIDtmDocumentation_GetDocumentation(string strXMLFDTFunctionCall, int functionId, ref string strXMLFDTDocumentation) { return false; }
    protected virtual bool HandleIDtmParameter_SetParameters(string parameterPath, string FdtXmlDocument) { return false; } // *
  }
  public class CWDeviceDTM : CWBaseDTM { public CWDeviceDTM() {} }
  public class CWCommDTM : CWBaseDTM {
    public CWCommDTM() {}
    protected virtual bool InitializeChannels(string deviceName) { return false; }
    protected void AddChannel(CWChannel channel) {}
    protected bool SetLanguage(int languageId) { return false; }
    protected bool Environment2(string systemTag, Jigfdt.Fdt100.IFdtContainer container, string frameInfo) { return false; }
    protected bool SetSystemGuiLabel(string systemGuiLabel) { return false; }
    protected string GetDeviceIdentificationInformation(string request, string protocolId) { return ""; }
  }
  public class PacDelegates { public event DelegateStateChanged DelegateStateChanged; }
  public class PacActiveX { public void AddDelegate(DelegateActiveXChange d) {} public void RemoveDelegate(DelegateActiveXChange d) {} }
  public class PacEvents {
    public void OnErrorMessage(string message) {}
    public void OnInvokedFunctionFinished(string invokeId, bool result) {}
    public void OnUploadFinished(string invokeId, bool result) {}
    public void OnDownloadFinished(string invokeId, bool result) {}
  }
  public class PacDialog { public MSGBOXBTN FdtMessageBox(string text, MSGBOXTYPE type, MSGBOXBTNGROUP buttons, MSGBOXBTN defaultButton) { return defaultButton; } }
  public class PacParameter { public string Tag { set {} } public void SetAddress(string address) {} }
  public class PacConfiguration { public EXPORT ExportMode { set {} } public bool DirectConnect { set {} } }
  public class clsJobManager { public bool QueueJob(clsAsyncJob job) { return false; } }
  public class ParameterInfo {
    public void Initialize(string name, string vendor, DTMACCESS access, string version, DateTime date) {}
    public string Description { set {} }
    public string Tag { set {} }
    public void AddLanguage(LANGUAGE_ID languageId) {}
    public void AddBusCategory(string guid, string name, COMMTYPE commType) {}
  }
  public class InformationInfo {
    public void Initialize(string name, string vendor, DTMACCESS access, string version, DateTime date) {}
    public void AddDeviceType(DeviceTypeInfo info) {}
    public void AddSchemaPath(string guid, string path) {}
  }
  public delegate void DelegateStateChanged(FDT_STATE oldState, FDT_STATE newState);
  public delegate void DelegateActiveXChange(bool bOpened, int functionId, string instanceId, int nInstances);
  public class CWChannel { public void AbortAllCommLinks() {} }
}
namespace CWBaseDefinitions {
  public class FunctionInfo {
    public void AddStandardFunction(APPLIDS applicationId, string s1, string s2, int functionId, STATUS status, FEATURE feature, string s3, string s4, DATASET dataset, string progId) {}
    public void AddUserFunction(string name, string s1, string s2, int functionId, STATUS status, FEATURE feature, string s3, string s4, DATASET dataset) {}
    public void AddUserFunction(string name, string s1, string s2, int functionId, STATUS status, FEATURE feature, string s3, string s4, DATASET dataset, string progId) {}
  }
  public static class BaseFunctions { public static string XmlEscapeString(string s) { return s; } }
  public class DeviceTypeInfo {
    public DeviceTypeInfo(string name, string vendor, string s3, string s4, string s5, DTMACCESS access, string version, DateTime date) {}
    public void AddBusCategory(string guid, string name, COMMTYPE commType) {}
    public void AddLanguage(LANGUAGE_ID languageId) {}
    public void SetIcon(string iconPath) {}
  }
}
