// Stands in for namespace CWGenericBase of the third-party DTM SDK: business object and data items,
// tracer, XmlSeeker (only the members the project calls). The communication and transaction classes are in CWBaseComm.cs.
using System; using System.Collections; using System.Collections.Generic; using System.Globalization; using System.Xml;
using CWBaseDefinitions;

namespace CWGenericBase {

  public class CWBaseBusinessObject {
    internal CWBaseDataSet m_Online;                          // null when the object has no online data set
    internal CWBaseDataSet m_Offline = new CWBaseDataSet();
    internal CWBaseDTM m_DTMModule;
    internal CWBaseComm m_CommModule;

    // DATASET_ONLINE reads the online data set, every other name the offline one; null if absent.
    public CWGenericDataType GetObject(DATASET dataset, int objectId) {
      CWBaseDataSet set = dataset == DATASET.DATASET_ONLINE ? m_Online : m_Offline;
      return set == null ? null : set.Get(objectId);
    }
    // -1 when no item has this name.
    public int GetIdByName(DATASET dataset, string name) {
      CWBaseDataSet set = dataset == DATASET.DATASET_ONLINE ? m_Online : m_Offline;
      return set == null ? -1 : set.IdOf(name);
    }
    public virtual void OnTransactionResponse(BaseTransactionInfo TInfo) {}
    // The data sets are given by SetDataSet and filled by the derived class; nothing to build here.
    public virtual void InitializeDataSet(string DeviceName) {}                                 // *
    // The derived class takes what it knows from the FDT parameter document; nothing more to import here.
    public virtual bool ImportVariables(XmlSeeker xmlSeeker, EXPORT exportMode) { return true; } // *
    protected virtual void OnInitialized() {}                                                   // *
    protected virtual void OnRelease() {}                                                       // *

    // Called by the DTM (CWBaseDTM): InitializeComponents, instance initialized, PrepareToRelease.
    internal void AttachModules(CWBaseDTM dtm, CWBaseComm comm) { m_DTMModule = dtm; m_CommModule = comm; }
    internal void InitializedModule() { OnInitialized(); }
    internal void ReleaseModule() { OnRelease(); }
    // The offline items marked PERSISTENT, by id.
    internal List<CWGenericDataType> PersistentObjects() {
      List<CWGenericDataType> list = new List<CWGenericDataType>();
      foreach (CWGenericDataType obj in m_Offline.Items()) if (obj.MakePersistent == PERSISTENT.PERSISTENT) list.Add(obj);
      return list;
    }
  }
  public class CWCustomBusinessObject : CWBaseBusinessObject {
    private CWTracer m_Tracer = new CWTracer();
    public CWCustomBusinessObject() {}
    public CWTracer Tracer { get { return m_Tracer; } }
    public CWBaseDTM DTMModule { get { return m_DTMModule; } }
    public CWBaseComm CommModule { get { return m_CommModule; } }
    protected void SetDataSet(CWBaseDataSet online, CWBaseDataSet offline) { m_Online = online; m_Offline = offline; }
    // Adds the item to the offline data set (and a copy of it to the online one, if there is one);
    // the callback is called whenever the offline item's value changes.
    protected void AddObject(int objectId, CWGenericDataType obj, ObjectChanged changedCallback) {
      obj.m_ID = objectId;
      obj.m_DataSet = DATASET.DATASET_OFFLINE;
      if (changedCallback != null) obj.AddDelegate(changedCallback);
      m_Offline.Add(obj);
      if (m_Online != null) {
        CWGenericDataType online = obj.CopyFor(DATASET.DATASET_ONLINE);
        m_Online.Add(online);
      }
    }
    protected void WriteValue(DATASET dataset, int objectId, object value) {
      CWGenericDataType obj = GetObject(dataset, objectId);
      if (obj != null) obj.Value = value;
    }
    // The GUI's write: the value goes into the item (its change delegates fire); false if there is no such item.
    public virtual bool WriteGUIValue(DATASET enDataSet, int ObjectId, object Value) {           // *
      CWGenericDataType obj = GetObject(enDataSet, ObjectId);
      if (obj == null) return false;
      obj.Value = Value;
      return true;
    }
  }
  // Items by id, and the first id given to each name.
  public class CWBaseDataSet {
    private Hashtable m_Items = new Hashtable();
    private Hashtable m_Names = new Hashtable();
    public CWBaseDataSet() {}
    internal void Add(CWGenericDataType obj) {
      lock (m_Items) {
        m_Items[obj.ID] = obj;
        if (!string.IsNullOrEmpty(obj.Name) && !m_Names.ContainsKey(obj.Name)) m_Names.Add(obj.Name, obj.ID);
      }
    }
    internal CWGenericDataType Get(int id) { lock (m_Items) { return m_Items[id] as CWGenericDataType; } }
    internal int IdOf(string name) { lock (m_Items) { return name != null && m_Names.ContainsKey(name) ? (int)m_Names[name] : -1; } }
    internal List<CWGenericDataType> Items() {
      List<CWGenericDataType> list = new List<CWGenericDataType>();
      lock (m_Items) { foreach (CWGenericDataType obj in m_Items.Values) list.Add(obj); }
      list.Sort(delegate (CWGenericDataType a, CWGenericDataType b) { return a.ID.CompareTo(b.ID); });
      return list;
    }
  }
  // One data item. Value changes call the delegates given to AddDelegate (ObjectChanged). Changes of
  // Handling, Validity and Status raise the internal event AttributeChanged (same delegate type), which
  // the SDK's own observers use; the project's ObjectChanged callbacks see value changes only.
  public class CWGenericDataType {
    private readonly object m_Lock = new object();
    private string m_Name;
    private string m_Unit;
    private object m_Value;
    private object m_InitValue;
    private PERSISTENT m_Persistent;
    private HANDLING m_Handling = HANDLING.HANDLING_READWRITE;
    private bool m_Validity = true;
    private OBJECT_STATUS m_Status = OBJECT_STATUS.OBJECT_STATUS_VALUE_CHANGED_IN_DTM;
    private ObjectChanged m_Changed;
    internal int m_ID;
    internal DATASET m_DataSet;
    internal event ObjectChanged AttributeChanged;

    public CWGenericDataType(string name, object defaultValue, string unit, PERSISTENT persistent) {
      m_Name = name; m_Value = defaultValue; m_InitValue = defaultValue; m_Unit = unit; m_Persistent = persistent;
    }
    internal CWGenericDataType CopyFor(DATASET dataset) {
      CWGenericDataType copy = new CWGenericDataType(m_Name, m_Value, m_Unit, m_Persistent);
      copy.m_InitValue = m_InitValue; copy.m_Handling = m_Handling; copy.m_Validity = m_Validity;
      copy.m_ID = m_ID; copy.m_DataSet = dataset;
      return copy;
    }
    public object Value {
      get { lock (m_Lock) { return m_Value; } }
      set {
        ObjectChanged changed = null;
        lock (m_Lock) {
          if (!object.Equals(m_Value, value)) { m_Value = value; changed = m_Changed; }
        }
        if (changed != null) changed(this);
      }
    }
    public int Int {
      get { object v = Value; if (v is string) { int i; return int.TryParse((string)v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0; } return v == null ? 0 : Convert.ToInt32(v, CultureInfo.InvariantCulture); }
      set { Value = value; }
    }
    public float Float {
      get { object v = Value; if (v is string) { float f; return float.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0; } return v == null ? 0 : Convert.ToSingle(v, CultureInfo.InvariantCulture); }
    }
    public string String { get { object v = Value; return v == null ? "" : Convert.ToString(v, CultureInfo.InvariantCulture); } }
    public byte Byte { get { return unchecked((byte)Int); } }
    public string Name { get { return m_Name; } }
    public int ID { get { return m_ID; } }
    public DATASET DataSet { get { return m_DataSet; } }
    // From the type of the initial value: integer types are CW_PARAM_INT.
    public DATATYPES DataType {
      get {
        object v = m_InitValue;
        return (v is int || v is short || v is long || v is byte || v is sbyte || v is ushort || v is uint) ? DATATYPES.CW_PARAM_INT : (DATATYPES)0;
      }
    }
    public HANDLING Handling {
      get { return m_Handling; }
      set { bool changed; lock (m_Lock) { changed = m_Handling != value; m_Handling = value; } if (changed) RaiseAttributeChanged(); }
    }
    public OBJECT_STATUS Status {
      get { return m_Status; }
      set { bool changed; lock (m_Lock) { changed = m_Status != value; m_Status = value; } if (changed) RaiseAttributeChanged(); }
    }
    public bool Validity {
      get { return m_Validity; }
      set { bool changed; lock (m_Lock) { changed = m_Validity != value; m_Validity = value; } if (changed) RaiseAttributeChanged(); }
    }
    // The initial (default) value; it also becomes the current value.
    public object InitValue { set { lock (m_Lock) { m_InitValue = value; } Value = value; } }
    public PERSISTENT MakePersistent { get { return m_Persistent; } }
    internal string Unit { get { return m_Unit; } }                 // for the SDK's unit observer
    public void AddDelegate(ObjectChanged changedCallback) { lock (m_Lock) { m_Changed += changedCallback; } }
    private void RaiseAttributeChanged() { ObjectChanged handler = AttributeChanged; if (handler != null) handler(this); }
  }
  // Traces go to System.Diagnostics.Trace (nowhere unless a listener is configured); it never throws.
  public class CWTracer {
    public void TraceIn() {} public void TraceOut() {}
    public void Exception(TRACE_MODULE module, Exception e) { Write(module + ": " + e); }
    public void Trace(TRACE_MODULE module, TRACE_LEVEL level, string text) { Write(module + " " + level + ": " + text); }
    private static void Write(string text) { try { System.Diagnostics.Trace.WriteLine(text); } catch (System.Exception) {} }
  }
  // Parses the string once (XmlDocument.LoadXml keeps line breaks inside attribute values); XPaths may
  // use x for the document's default namespace and fdt for the FDT data-types namespace.
  public class XmlSeeker {
    private XmlDocument m_Doc = new XmlDocument();
    private XmlNamespaceManager m_Ns;
    public XmlSeeker(string xml) {
      m_Doc.XmlResolver = null;
      m_Doc.LoadXml(xml);
      m_Ns = new XmlNamespaceManager(m_Doc.NameTable);
      XmlElement root = m_Doc.DocumentElement;
      if (root.NamespaceURI != "") m_Ns.AddNamespace("x", root.NamespaceURI);
      string fdt = root.GetNamespaceOfPrefix("fdt");
      m_Ns.AddNamespace("fdt", fdt != "" ? fdt : "x-schema:FDTDataTypesSchema.xml");
    }
    public XmlNode SelectSingleNode(string xpath) { return m_Doc.SelectSingleNode(xpath, m_Ns); }
  }
  public enum TRACE_MODULE { BO, COMPONENTS, TM_BASE, TM_COMMUNICATION, TM_GENERAL, TM_OTHER, TM_TRANSACTIONS, TM_USER3, TRC_USER, USER_APPLICATION }
  public enum TRACE_LEVEL { TL_INFORMATIONAL }
  public delegate void ObjectChanged(CWGenericDataType Changed);
}
