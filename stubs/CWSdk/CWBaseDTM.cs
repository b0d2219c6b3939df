// Stand-in for the third-party DTM SDK: the DTM base classes (CWBaseDTM, CWDeviceDTM, CWCommDTM) that answer
// the frame's FDT calls from the project's Calculate*/Handle* overrides, their helper objects (events,
// dialogs, parameters, configuration, state and UI delegates), the function/parameter/information
// builders that write the FDT XML answers, and the channel base of a communication DTM. States: a new or
// loaded instance goes OPENED_IDLE, CREATED (the cyclic readers then follow the GUI delegates), OFFLINE;
// joined to a channel it is FDT_STATE_COMMUNICATION, connected FDT_STATE_COMMUNICATION_RUNNING (CWBaseComm.cs).
using System; using System.Collections; using System.Collections.Generic; using System.IO; using System.Text;
using System.Windows.Forms; using System.Xml;
using CWBaseDefinitions; using Jigfdt.Fdt100;


namespace CWGenericBase {
  /// <summary>
  /// The DTM object the frame talks to through the FDT interfaces. The project's DtmMain sets up its
  /// business object and communication module with InitializeComponents; the FDT calls are routed to the
  /// protected Calculate*/Handle* members the project overrides.
  /// </summary>
  public class CWBaseDTM : IDtm, IDtm2, IDtmInformation, IDtmInformation2, IDtmParameter, IDtmDocumentation, IPersistXML, IDtmActiveXInformation, IDtmOnlineParameter, IDtmOnlineConnection {
    private readonly CWTracer m_Tracer = new CWTracer();
    private readonly clsJobManager m_JobManager = new clsJobManager();
    private readonly PacDelegates m_Delegates = new PacDelegates();
    private readonly PacActiveX m_ActiveX = new PacActiveX();
    private readonly PacEvents m_Events;
    private readonly PacDialog m_Dialog = new PacDialog();
    private readonly PacParameter m_Parameter = new PacParameter();
    private readonly PacConfiguration m_Configuration = new PacConfiguration();
    private readonly PacResource m_Resource;
    private readonly ComponentManager m_Components;
    private readonly PacDDInformation m_DDInformation;
    private CWBaseBusinessObject m_BOModule;
    private CWBaseComm m_CommModule;
    private FunctionInfo m_Functions;
    private IFdtContainer m_Container;
    private IFdtCommunication m_Communication;
    private FDT_STATE m_State = FDT_STATE.CREATED;
    private string m_SystemTag = "";
    private string m_SystemGuiLabel = "";
    private string m_DtmDeviceName = "";
    private int m_LanguageId = (int)LANGUAGE_ID.English;

    public CWBaseDTM() {
      m_Events = new PacEvents(this);
      m_DDInformation = new PacDDInformation(DtmDataPath);
      m_Resource = new PacResource(this);
      m_Components = new ComponentManager(this);
    }

    public CWTracer Tracer { get { return m_Tracer; } }
    public CWBaseBusinessObject BOModule { get { return m_BOModule; } }
    public CWBaseComm CommModule { get { return m_CommModule; } }
    public PacDelegates Delegates { get { return m_Delegates; } }
    public PacActiveX ActiveX { get { return m_ActiveX; } }
    public PacEvents Events { get { return m_Events; } }
    public PacResource Resource { get { return m_Resource; } }
    public PacDialog Dialog { get { return m_Dialog; } }
    public PacParameter Parameter { get { return m_Parameter; } }
    public clsJobManager JobManager { get { return m_JobManager; } }
    /// <summary>The components of this DTM; a user interface control gets the "SDKManager" component from here.</summary>
    public ComponentManager Components { get { return m_Components; } }
    /// <summary>Device data information of the "SDKManager" component: DataPath is this DTM's data folder.</summary>
    public PacDDInformation DDInformation { get { return m_DDInformation; } }
    /// <summary>Device type the instance was created for (InitNew, or the saved project).</summary>
    public string DtmDeviceName { get { return m_DtmDeviceName; } }
    /// <summary>The DTM's data folder: beside its assembly, named after it (e.g. bin/SELBERO.PF.VDM2000IP).</summary>
    public string DtmDataPath {
      get {
        System.Reflection.Assembly asm = GetType().Assembly;
        return Path.Combine(Path.GetDirectoryName(asm.Location), asm.GetName().Name);
      }
    }
    public int LanguageId { get { return m_LanguageId; } }
    public string SystemTag { get { return m_SystemTag; } }
    public FDT_STATE State { get { return m_State; } }
    /// <summary>The parent channel the frame joined this DTM to (IDtm.SetCommunication); null when none.</summary>
    public IFdtCommunication Communication { get { return m_Communication; } }
    internal IFdtContainer Container { get { return m_Container; } }

    /// <summary>Tells the frame that the DTM's parameters (tag, address) changed.</summary>
    public void OnParameterChanged(bool changed) {
      IDtmEvents ev = m_Container as IDtmEvents;
      if (changed && ev != null) ev.OnParameterChanged(m_SystemTag, GetParameters(""));
    }

    /// <summary>Moves the DTM to a new state and tells the state delegates (old state, new state).</summary>
    public void SetState(FDT_STATE newState) {
      FDT_STATE oldState = m_State;
      m_State = newState;
      m_Delegates.Raise(oldState, newState);
    }

    protected PacConfiguration Configuration { get { return m_Configuration; } }

    /// <summary>Takes the project's communication module and business object; they get this DTM as their DTMModule.</summary>
    protected bool InitializeComponents(CWBaseComm comm, CWBaseBusinessObject bo) {
      if (comm == null || bo == null) return false;
      m_CommModule = comm;
      m_BOModule = bo;
      bo.AttachModules(this, comm);
      comm.AttachModules(this, bo);
      return true;
    }

    /// <summary>Builds the function list anew from CalculateFunctions.</summary>
    protected bool RecalculateFunctions(bool b) {
      FunctionInfo functions = new FunctionInfo();
      bool ret = CalculateFunctions(ref functions);
      if (ret) m_Functions = functions;
      return ret;
    }

    #region overridden by the project
    /// <summary>Releases the modules.</summary>
    protected virtual bool HandleIDtm_PrepareToRelease() {
      if (m_BOModule != null) m_BOModule.ReleaseModule();
      if (m_CommModule != null) m_CommModule.ReleaseModule();
      return true;
    }
    /// <summary>The RFC 1766 code of a language id, "" when not supported.</summary>
    public virtual string GetLangStringFromLangId(int langId) { return langId == (int)LANGUAGE_ID.English ? "en" : ""; }
    protected virtual bool CalculateParameters(ref ParameterInfo ParameterInfo) { return false; }
    protected virtual bool CalculateFunctions(ref FunctionInfo FuncInfo) { return false; }
    /// <summary>Writes saved values (variable name → text) into the business object's variables, each as the type of its value.</summary>
    protected virtual void Handle_LoadPersistentData(Hashtable xmlres) {
      foreach (DictionaryEntry entry in xmlres) {
        int id = m_BOModule.GetIdByName(DATASET.DATASET_OFFLINE, (string)entry.Key);
        CWGenericDataType obj = id > 0 ? m_BOModule.GetObject(DATASET.DATASET_OFFLINE, id) : null;
        if (obj == null) continue;
        object current = obj.Value;
        obj.Value = current == null || current is string ? entry.Value : Convert.ChangeType(entry.Value, current.GetType(), System.Globalization.CultureInfo.InvariantCulture);
      }
    }
    protected virtual bool CheckLicense(string DtmDeviceName) { return true; }
    protected virtual void UncheckLicense() {}
    /// <summary>Writes the FDT functions document of the current function list.</summary>
    protected virtual bool HandleIDtm_GetFunctions(string operationState, ref string FktInfo) {
      if (m_Functions == null && !RecalculateFunctions(false)) return false;
      FktInfo = m_Functions.ToXml();
      return true;
    }
    protected virtual bool HandleIDtm_InvokeFunctionRequest(string invokeId, long functionId, string functionCall) { return false; }
    protected virtual void HandleIDtmInformation_GetInformation(ref InformationInfo DtmInfo) {}
    protected virtual bool HandleIDtmDocumentation_GetDocumentation(string strXMLFDTFunctionCall, int functionId, ref string strXMLFDTDocumentation) { return false; }
    /// <summary>Imports the FDT parameter document into the business object.</summary>
    protected virtual bool HandleIDtmParameter_SetParameters(string parameterPath, string FdtXmlDocument) {
      return m_BOModule.ImportVariables(new XmlSeeker(FdtXmlDocument), m_Configuration.ExportModeValue);
    }
    #endregion

    #region FDT interfaces (called by the frame)
    public bool Environment(string systemTag, IFdtContainer container) {
      m_SystemTag = systemTag;
      m_Container = container;
      return true;
    }
    public bool Environment2(string systemTag, IFdtContainer container, string frameInfo) { return Environment(systemTag, container); }
    public bool SetSystemGuiLabel(string systemGuiLabel) { m_SystemGuiLabel = systemGuiLabel; return true; }
    /// <summary>Takes the language when the DTM supports it.</summary>
    public bool SetLanguage(int languageId) {
      if (GetLangStringFromLangId(languageId) == "") return false;
      m_LanguageId = languageId;
      return true;
    }
    /// <summary>A new instance for a device type (one of GetInformation's; "" takes the first the business object knows).</summary>
    public bool InitNew(string deviceType) {
      if (m_BOModule == null || !CheckLicense(deviceType)) return false;
      InitializeInstance(deviceType);
      return true;
    }
    public string GetFunctions(string operationState) {
      string fktInfo = "";
      return HandleIDtm_GetFunctions(operationState, ref fktInfo) ? fktInfo : "";
    }
    public bool InvokeFunctionRequest(string invokeId, string functionCall) {
      return HandleIDtm_InvokeFunctionRequest(invokeId, FunctionId(functionCall), functionCall);
    }
    /// <summary>Joins the DTM to a channel (FDT_STATE_COMMUNICATION) or, with null, parts it from its channel (offline).</summary>
    public bool SetCommunication(IFdtCommunication communication) {
      if (communication == null && m_CommModule != null) m_CommModule.DisconnectRequest();
      m_Communication = communication;
      if (communication != null && m_State == FDT_STATE.FDT_STATE_OFFLINE) SetState(FDT_STATE.FDT_STATE_COMMUNICATION);
      if (communication == null && m_State == FDT_STATE.FDT_STATE_COMMUNICATION) SetState(FDT_STATE.FDT_STATE_OFFLINE);
      return true;
    }
    /// <summary>Connects through the channel; the result comes as IDtmEvents.OnOnlineStateChanged.</summary>
    public bool ConnectRequest(string invokeId) { return m_CommModule != null && m_CommModule.Connect(invokeId); }
    public bool DisconnectRequest(string invokeId) {
      if (m_CommModule == null || m_CommModule.CommunicationReference == "") return false;
      m_CommModule.DisconnectRequest();
      return true;
    }
    public bool UploadRequest(string invokeId, string parameterPath) { return m_CommModule != null && m_CommModule.UploadRequest(invokeId, parameterPath); }
    public bool DownloadRequest(string invokeId, string parameterPath) { return m_CommModule != null && m_CommModule.DownloadRequest(invokeId, parameterPath); }
    public bool PrepareToRelease() {
      UncheckLicense();
      return HandleIDtm_PrepareToRelease();
    }
    public string GetInformation(string request) {
      InformationInfo info = new InformationInfo();
      HandleIDtmInformation_GetInformation(ref info);
      return info.ToXml();
    }
    public virtual string GetDeviceIdentificationInformation(string request, string protocolId) { return ""; }
    public string GetParameters(string parameterPath) {
      ParameterInfo info = new ParameterInfo();
      info.Tag = m_Parameter.TagValue;
      info.Address = m_Parameter.Address;
      return CalculateParameters(ref info) ? info.ToXml() : "";
    }
    public bool SetParameters(string parameterPath, string xmlDocument) {
      return HandleIDtmParameter_SetParameters(parameterPath, xmlDocument);
    }
    public string GetDocumentation(string functionCall) {
      string doc = "";
      return HandleIDtmDocumentation_GetDocumentation(functionCall, (int)FunctionId(functionCall), ref doc) ? doc : "";
    }
    public string GetActiveXProgId(string functionCall) {
      if (m_Functions == null) RecalculateFunctions(false);
      return m_Functions == null ? "" : m_Functions.GetProgId((int)FunctionId(functionCall));
    }
    /// <summary>Loads a saved instance: device type and the saved variable values (from Save).</summary>
    public bool Load(string xmlDocument) {
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(xmlDocument);
      XmlElement data = doc.SelectSingleNode("//DtmPersistentData") as XmlElement;
      if (data == null || m_BOModule == null || !CheckLicense(data.GetAttribute("deviceType"))) return false;
      InitializeInstance(data.GetAttribute("deviceType"));
      Hashtable values = new Hashtable();
      foreach (XmlElement v in data.SelectNodes("Variable")) values[v.GetAttribute("name")] = v.GetAttribute("value");
      Handle_LoadPersistentData(values);
      return true;
    }
    /// <summary>Saves the device type and the values of the persistent variables.</summary>
    public string Save() {
      StringBuilder sb = new StringBuilder();
      XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true });
      w.WriteStartElement("FDT");
      w.WriteStartElement("DtmPersistentData");
      w.WriteAttributeString("deviceType", m_DtmDeviceName);
      foreach (CWGenericDataType obj in m_BOModule.PersistentObjects()) {
        w.WriteStartElement("Variable");
        w.WriteAttributeString("name", obj.Name);
        w.WriteAttributeString("value", Convert.ToString(obj.Value, System.Globalization.CultureInfo.InvariantCulture));
        w.WriteEndElement();
      }
      w.WriteEndElement();
      w.WriteEndElement();
      w.Flush();
      return sb.ToString();
    }
    #endregion

    /// <summary>Builds the data set of the device type, tells the modules, opens the channels and goes offline.</summary>
    private void InitializeInstance(string deviceType) {
      m_DtmDeviceName = deviceType;
      m_BOModule.InitializeDataSet(deviceType);
      m_BOModule.InitializedModule();
      m_CommModule.InitializedModule();
      OnInstanceInitialized(deviceType);
      SetState(FDT_STATE.OPENED_IDLE);
      SetState(FDT_STATE.CREATED);
      SetState(FDT_STATE.FDT_STATE_OFFLINE);
      if (m_Communication != null) SetState(FDT_STATE.FDT_STATE_COMMUNICATION);
    }
    internal virtual void OnInstanceInitialized(string deviceType) {}

    /// <summary>The functionId attribute of an FDT function call document, 0 when none.</summary>
    internal static long FunctionId(string functionCall) {
      if (string.IsNullOrEmpty(functionCall)) return 0;
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(functionCall);
      XmlElement call = doc.SelectSingleNode("//*[local-name()='FunctionCall']") as XmlElement;
      return call == null ? 0 : Convert.ToInt64(call.GetAttribute("functionId"));
    }
  }

  public class CWDeviceDTM : CWBaseDTM { public CWDeviceDTM() {} }

  /// <summary>A communication DTM: opens its channels (InitializeChannels) once the instance exists and lists them to the frame.</summary>
  public class CWCommDTM : CWBaseDTM, IDtmChannel {
    private readonly List<CWChannel> m_Channels = new List<CWChannel>();
    public CWCommDTM() {}
    protected virtual bool InitializeChannels(string deviceName) { return false; }
    protected void AddChannel(CWChannel channel) { m_Channels.Add(channel); }
    public IFdtChannel[] GetChannels() { return m_Channels.ToArray(); }
    internal override void OnInstanceInitialized(string deviceType) {
      m_Channels.Clear();
      InitializeChannels(deviceType);
    }
  }

  /// <summary>
  /// Channel of a communication DTM: the FDT requests of the device DTMs joined to it. It keeps one link
  /// per connection (communication reference → callback and the connection's information); a derived
  /// channel answers the requests.
  /// </summary>
  public class CWChannel : IFdtChannel, IFdtCommunication {
    private readonly string m_ChannelPath;
    private readonly Dictionary<string, CommLink> m_Links = new Dictionary<string, CommLink>();
    private int m_NextReference = 0;

    private class CommLink { public IFdtCommunicationEvents CallBack; public BaseConnectInfo ConnectInfo; }

    public CWChannel(string channelPath) { m_ChannelPath = channelPath; }
    public string GetChannelPath() { return m_ChannelPath; }

    public virtual bool ConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame) { return false; }
    public virtual bool DisconnectRequest(string communicationReference, string invokeId) { return false; }
    public virtual bool TransactionRequest(string communicationReference, string invokeId, string xmlDocument) { return false; }

    /// <summary>Registers a connection; its communication reference is written into the connect information.</summary>
    protected string AddCommLink(IFdtCommunicationEvents callBack, BaseConnectInfo connectInfo) {
      lock (m_Links) {
        string reference = m_ChannelPath + "." + (++m_NextReference).ToString();
        connectInfo.CommRef = reference;
        m_Links.Add(reference, new CommLink { CallBack = callBack, ConnectInfo = connectInfo });
        return reference;
      }
    }
    protected bool RemoveCommLink(string communicationReference) { lock (m_Links) return m_Links.Remove(communicationReference); }
    protected int CommLinkCount { get { lock (m_Links) return m_Links.Count; } }
    /// <summary>Callback of a connection, null for an unknown reference.</summary>
    protected IFdtCommunicationEvents GetCallBack(string communicationReference) {
      CommLink link;
      lock (m_Links) return m_Links.TryGetValue(communicationReference ?? "", out link) ? link.CallBack : null;
    }
    protected BaseConnectInfo GetConnectInfo(string communicationReference) {
      CommLink link;
      lock (m_Links) return m_Links.TryGetValue(communicationReference ?? "", out link) ? link.ConnectInfo : null;
    }

    /// <summary>Drops every connection; each connected DTM gets OnAbort.</summary>
    public void AbortAllCommLinks() {
      List<KeyValuePair<string, CommLink>> links;
      lock (m_Links) { links = new List<KeyValuePair<string, CommLink>>(m_Links); m_Links.Clear(); }
      foreach (KeyValuePair<string, CommLink> link in links) link.Value.CallBack.OnAbort(link.Key);
    }
  }

  /// <summary>State delegates: told on every state change (old, new).</summary>
  public class PacDelegates {
    public event DelegateStateChanged DelegateStateChanged;
    internal void Raise(FDT_STATE oldState, FDT_STATE newState) {
      DelegateStateChanged handler = DelegateStateChanged;
      if (handler != null) handler(oldState, newState);
    }
  }

  /// <summary>User interface delegates: told when a control of a function opens or closes, with the number of open instances.</summary>
  public class PacActiveX {
    private readonly List<DelegateActiveXChange> m_Delegates = new List<DelegateActiveXChange>();
    private int m_Instances = 0;
    public void AddDelegate(DelegateActiveXChange d) { lock (m_Delegates) m_Delegates.Add(d); }
    public void RemoveDelegate(DelegateActiveXChange d) { lock (m_Delegates) m_Delegates.Remove(d); }
    /// <summary>Called by a control of this DTM when it is initialised (opened) or released.</summary>
    public void OnActiveXChanged(bool opened, int functionId, string instanceId) {
      DelegateActiveXChange[] delegates;
      lock (m_Delegates) { m_Instances += opened ? 1 : -1; delegates = m_Delegates.ToArray(); }
      foreach (DelegateActiveXChange d in delegates) d(opened, functionId, instanceId, m_Instances);
    }
  }

  /// <summary>Events towards the frame, through the IDtmEvents of the container given in Environment.</summary>
  public class PacEvents {
    private readonly CWBaseDTM m_Dtm;
    internal PacEvents(CWBaseDTM dtm) { m_Dtm = dtm; }
    private IDtmEvents Frame { get { return m_Dtm.Container as IDtmEvents; } }
    public void OnErrorMessage(string message) {
      System.Diagnostics.Trace.WriteLine(m_Dtm.SystemTag + ": " + message);
      if (Frame != null) Frame.OnErrorMessage(m_Dtm.SystemTag, message);
    }
    public void OnInvokedFunctionFinished(string invokeId, bool result) { if (Frame != null) Frame.OnInvokedFunctionFinished(m_Dtm.SystemTag, invokeId, result); }
    public void OnUploadFinished(string invokeId, bool result) { if (Frame != null) Frame.OnUploadFinished(m_Dtm.SystemTag, invokeId, result); }
    public void OnDownloadFinished(string invokeId, bool result) { if (Frame != null) Frame.OnDownloadFinished(m_Dtm.SystemTag, invokeId, result); }
    internal void OnOnlineStateChanged(bool online) { if (Frame != null) Frame.OnOnlineStateChanged(m_Dtm.SystemTag, online); }
  }

  /// <summary>
  /// Modal message box of the DTM. A caller that cannot click (a test) answers the next box beforehand
  /// with Answer; that box is then not shown, its text is kept in LastText.
  /// </summary>
  public class PacDialog {
    private static readonly Queue<MSGBOXBTN> s_Answers = new Queue<MSGBOXBTN>();
    public static string LastText { get; private set; }
    public static void Answer(MSGBOXBTN button) { lock (s_Answers) s_Answers.Enqueue(button); }

    public MSGBOXBTN FdtMessageBox(string text, MSGBOXTYPE type, MSGBOXBTNGROUP buttons, MSGBOXBTN defaultButton) {
      LastText = text;
      lock (s_Answers) if (s_Answers.Count > 0) return s_Answers.Dequeue();
      MessageBoxButtons group = buttons == MSGBOXBTNGROUP.MSGBOXYESNO ? MessageBoxButtons.YesNo : MessageBoxButtons.OKCancel;
      MessageBoxIcon icon = type == MSGBOXTYPE.MSGBOXWARN ? MessageBoxIcon.Warning : MessageBoxIcon.Question;
      MessageBoxDefaultButton first = (defaultButton == MSGBOXBTN.MSGBOXBTN_OK || defaultButton == MSGBOXBTN.MSGBOXYES) ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2;
      DialogResult result = MessageBox.Show(text, Application.ProductName, group, icon, first);
      if (result == DialogResult.Yes) return MSGBOXBTN.MSGBOXYES;
      if (result == DialogResult.No) return MSGBOXBTN.MSGBOXNO;
      return result == DialogResult.OK ? MSGBOXBTN.MSGBOXBTN_OK : MSGBOXBTN.MSGBOXBTN_CANCEL;
    }
  }

  /// <summary>The DTM's FDT parameters the business object pushes: tag and bus address.</summary>
  public class PacParameter {
    internal string TagValue = "";
    internal string Address = "";
    public string Tag { set { TagValue = value ?? ""; } }
    public void SetAddress(string address) { Address = address ?? ""; }
  }
  public class PacConfiguration {
    internal EXPORT ExportModeValue;
    public EXPORT ExportMode { set { ExportModeValue = value; } }
    /// <summary>The communication connects without a gateway; nothing here depends on it.</summary>
    public bool DirectConnect { set {} }
  }
  /// <summary>Device data information: where the DTM's data files are.</summary>
  public class PacDDInformation {
    internal PacDDInformation(string dataPath) { DataPath = dataPath; }
    public string DataPath { get; private set; }
  }

  /// <summary>Builder of the FDT parameter document (GetParameters).</summary>
  public class ParameterInfo {
    private string m_Name = "", m_Vendor = "", m_Version = "", m_Description = "";
    private DTMACCESS m_Access; private DateTime m_Date;
    private readonly List<LANGUAGE_ID> m_Languages = new List<LANGUAGE_ID>();
    private readonly List<BusCategory> m_BusCategories = new List<BusCategory>();
    internal string Address = "";
    public void Initialize(string name, string vendor, DTMACCESS access, string version, DateTime date) {
      m_Name = name; m_Vendor = vendor; m_Access = access; m_Version = version; m_Date = date;
    }
    public string Description { set { m_Description = value ?? ""; } }
    public string Tag { set; internal get; }
    public void AddLanguage(LANGUAGE_ID languageId) { m_Languages.Add(languageId); }
    public void AddBusCategory(string guid, string name, COMMTYPE commType) { m_BusCategories.Add(new BusCategory(guid, name, commType)); }
    internal string ToXml() {
      return FdtXml.Write("DTMParameterSchema.xml", w => {
        w.WriteStartElement("DtmDevice");
        w.WriteAttributeString("fdt", "tag", FdtXml.FdtNs, Tag ?? "");
        FdtXml.WriteInfo(w, m_Name, m_Vendor, m_Access, m_Version, m_Date, m_Description);
        FdtXml.WriteLanguages(w, m_Languages);
        FdtXml.WriteBusCategories(w, m_BusCategories);
        if (Address != "") {
          w.WriteStartElement("BusInformation"); w.WriteStartElement("SlaveAddress");
          w.WriteAttributeString("slaveAddress", Address);
          w.WriteEndElement(); w.WriteEndElement();
        }
        w.WriteEndElement();
      });
    }
  }

  /// <summary>Builder of the FDT information document (GetInformation): the DTM and its device types.</summary>
  public class InformationInfo {
    private string m_Name = "", m_Vendor = "", m_Version = "";
    private DTMACCESS m_Access; private DateTime m_Date;
    private readonly List<DeviceTypeInfo> m_DeviceTypes = new List<DeviceTypeInfo>();
    private readonly List<KeyValuePair<string, string>> m_SchemaPaths = new List<KeyValuePair<string, string>>();
    public void Initialize(string name, string vendor, DTMACCESS access, string version, DateTime date) {
      m_Name = name; m_Vendor = vendor; m_Access = access; m_Version = version; m_Date = date;
    }
    public void AddDeviceType(DeviceTypeInfo info) { m_DeviceTypes.Add(info); }
    public void AddSchemaPath(string guid, string path) { m_SchemaPaths.Add(new KeyValuePair<string, string>(guid, path)); }
    internal string ToXml() {
      return FdtXml.Write("DTMInformationSchema.xml", w => {
        w.WriteStartElement("DtmInfo");
        FdtXml.WriteInfo(w, m_Name, m_Vendor, m_Access, m_Version, m_Date, "");
        w.WriteEndElement();
        w.WriteStartElement("DtmDeviceTypes");
        foreach (DeviceTypeInfo t in m_DeviceTypes) t.Write(w);
        w.WriteEndElement();
        w.WriteStartElement("SchemaPaths");
        foreach (KeyValuePair<string, string> p in m_SchemaPaths) {
          w.WriteStartElement("SchemaPath"); w.WriteAttributeString("busCategory", p.Key); w.WriteAttributeString("path", p.Value); w.WriteEndElement();
        }
        w.WriteEndElement();
      });
    }
  }

  internal class BusCategory {
    public readonly string Guid, Name; public readonly COMMTYPE CommType;
    public BusCategory(string guid, string name, COMMTYPE commType) { Guid = guid; Name = name; CommType = commType; }
  }

  /// <summary>Writing of the FDT XML answers: root element with the schema and the FDT data types namespace.</summary>
  internal static class FdtXml {
    public const string FdtNs = "x-schema:FDTDataTypesSchema.xml";
    public static string Write(string schema, Action<XmlWriter> body) {
      StringBuilder sb = new StringBuilder();
      using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true })) {
        w.WriteStartElement("FDT", "x-schema:" + schema);
        w.WriteAttributeString("xmlns", "fdt", null, FdtNs);
        body(w);
        w.WriteEndElement();
      }
      return sb.ToString();
    }
    public static void WriteInfo(XmlWriter w, string name, string vendor, DTMACCESS access, string version, DateTime date, string description) {
      w.WriteStartElement("VersionInformation");
      w.WriteAttributeString("name", name ?? ""); w.WriteAttributeString("vendor", vendor ?? "");
      w.WriteAttributeString("version", version ?? ""); w.WriteAttributeString("date", date.ToString("yyyy-MM-dd"));
      w.WriteAttributeString("access", access.ToString());
      if (description != "") w.WriteAttributeString("description", description);
      w.WriteEndElement();
    }
    public static void WriteLanguages(XmlWriter w, List<LANGUAGE_ID> languages) {
      w.WriteStartElement("Languages");
      foreach (LANGUAGE_ID l in languages) { w.WriteStartElement("Language"); w.WriteAttributeString("languageId", ((int)l).ToString()); w.WriteEndElement(); }
      w.WriteEndElement();
    }
    public static void WriteBusCategories(XmlWriter w, List<BusCategory> categories) {
      w.WriteStartElement("BusCategories");
      foreach (BusCategory c in categories) {
        w.WriteStartElement("BusCategory");
        w.WriteAttributeString("busCategory", c.Guid); w.WriteAttributeString("name", c.Name); w.WriteAttributeString("commType", c.CommType.ToString());
        w.WriteEndElement();
      }
      w.WriteEndElement();
    }
  }

  public delegate void DelegateStateChanged(FDT_STATE oldState, FDT_STATE newState);
  public delegate void DelegateActiveXChange(bool bOpened, int functionId, string instanceId, int nInstances);
}
namespace CWBaseDefinitions {
  using System.Collections.Generic; using System.Xml; using CWGenericBase;

  /// <summary>Builder of the FDT functions document (GetFunctions); keeps which control each function opens.</summary>
  public class FunctionInfo {
    private class Function { public string Name; public string ApplicationId; public int Id; public STATUS Status; public FEATURE Feature; public DATASET DataSet; public string ProgId; }
    private readonly List<Function> m_Functions = new List<Function>();
    public void AddStandardFunction(APPLIDS applicationId, string s1, string s2, int functionId, STATUS status, FEATURE feature, string s3, string s4, DATASET dataset, string progId) {
      m_Functions.Add(new Function { Name = s1 != "" ? s1 : applicationId.ToString(), ApplicationId = applicationId.ToString(), Id = functionId, Status = status, Feature = feature, DataSet = dataset, ProgId = progId ?? "" });
    }
    public void AddUserFunction(string name, string s1, string s2, int functionId, STATUS status, FEATURE feature, string s3, string s4, DATASET dataset) {
      AddUserFunction(name, s1, s2, functionId, status, feature, s3, s4, dataset, "");
    }
    public void AddUserFunction(string name, string s1, string s2, int functionId, STATUS status, FEATURE feature, string s3, string s4, DATASET dataset, string progId) {
      m_Functions.Add(new Function { Name = name, Id = functionId, Status = status, Feature = feature, DataSet = dataset, ProgId = progId ?? "" });
    }
    internal string GetProgId(int functionId) {
      foreach (Function f in m_Functions) if (f.Id == functionId) return f.ProgId;
      return "";
    }
    internal string ToXml() {
      return FdtXml.Write("DTMFunctionsSchema.xml", w => {
        w.WriteStartElement("DtmFunctions");
        foreach (Function f in m_Functions) {
          w.WriteStartElement(f.ApplicationId != null ? "StandardFunction" : "Function");
          if (f.ApplicationId != null) w.WriteAttributeString("applicationId", f.ApplicationId);
          w.WriteAttributeString("fdt", "name", FdtXml.FdtNs, f.Name);
          w.WriteAttributeString("status", f.Status.ToString());
          w.WriteAttributeString("feature", f.Feature.ToString());
          if (f.ProgId != "") w.WriteAttributeString("progId", f.ProgId);
          w.WriteStartElement("FunctionCall"); w.WriteAttributeString("functionId", f.Id.ToString()); w.WriteEndElement();
          w.WriteEndElement();
        }
        w.WriteEndElement();
      });
    }
  }
  public static class BaseFunctions {
    /// <summary>Escapes a text for an XML attribute or element.</summary>
    public static string XmlEscapeString(string s) { return System.Security.SecurityElement.Escape(s ?? ""); }
  }
  /// <summary>One device type of a DTM for the information document.</summary>
  public class DeviceTypeInfo {
    private readonly string m_Name, m_Vendor, m_Version; private readonly DTMACCESS m_Access; private readonly DateTime m_Date;
    private readonly List<BusCategory> m_BusCategories = new List<BusCategory>();
    private readonly List<LANGUAGE_ID> m_Languages = new List<LANGUAGE_ID>();
    private string m_Icon = "";
    public DeviceTypeInfo(string name, string vendor, string s3, string s4, string s5, DTMACCESS access, string version, DateTime date) {
      m_Name = name; m_Vendor = vendor; m_Access = access; m_Version = version; m_Date = date;
    }
    public void AddBusCategory(string guid, string name, COMMTYPE commType) { m_BusCategories.Add(new BusCategory(guid, name, commType)); }
    public void AddLanguage(LANGUAGE_ID languageId) { m_Languages.Add(languageId); }
    public void SetIcon(string iconPath) { m_Icon = iconPath ?? ""; }
    internal void Write(XmlWriter w) {
      w.WriteStartElement("DtmDeviceType");
      w.WriteAttributeString("fdt", "name", FdtXml.FdtNs, m_Name);
      if (m_Icon != "") w.WriteAttributeString("icon", m_Icon);
      FdtXml.WriteInfo(w, m_Name, m_Vendor, m_Access, m_Version, m_Date, "");
      FdtXml.WriteLanguages(w, m_Languages);
      FdtXml.WriteBusCategories(w, m_BusCategories);
      w.WriteEndElement();
    }
  }
}
