// Stands in for XPComponent.CustomSDK1Manager.XPCustomManager of the third-party DTM SDK: the
// "SDKManager" component of a DTM. It starts the label module, keeps the observers a user
// interface registers (IXPComponentManager) and reports to them the value, validity, handling, unit and
// to-be-written state of their variables in the DTM's business object, and carries the user
// interface's writes to the business object's WriteGUIValue. It reaches the DTM through the
// ComponentManager it is added to; observer callbacks come on the thread that changed the variable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using CWBaseDefinitions;
using CWGenericBase;
using CWGenericSDKModule;

namespace XPComponent.CustomSDK1Manager {
  public class XPCustomManager : IComponent, ICompModuleProvider2, IXPComponentManager {
    private readonly List<KeyValuePair<string, IXPComponent>> m_Components = new List<KeyValuePair<string, IXPComponent>>();
    private IXPLabelModule m_LabelModule;
    // data items whose changes are reported to the observers
    private readonly Hashtable m_Watched = new Hashtable();

    public XPCustomManager() {}

    internal CWBaseDTM Dtm { get; set; }

    /// <summary>Device data information of the DTM (its data folder).</summary>
    public PacDDInformation DDInformation { get { return Dtm == null ? null : Dtm.DDInformation; } }

    /// <summary>Starts the label module; false for a type that is none.</summary>
    public bool StartModule(string name, Type moduleType, string s, long l) {
      m_LabelModule = Activator.CreateInstance(moduleType) as IXPLabelModule;
      return m_LabelModule != null;
    }

    public void AddComponent(string id, IXPComponent component) {
      lock (m_Components) m_Components.Add(new KeyValuePair<string, IXPComponent>(id, component));
      CWLabelModuleObserver labelobserver = component as CWLabelModuleObserver;
      CWControlObserver controlobserver = component as CWControlObserver;
      if (labelobserver != null) labelobserver.Start(this);
      if (controlobserver != null) controlobserver.Start(this);
      CWGenericDataType item = Find(VariableOf(component));
      if (item != null) {
        Watch(item);
        Update(component, item);
      }
    }

    /// <summary>Stops every component added under this id.</summary>
    public void RemoveComponent(string id) {
      lock (m_Components) m_Components.RemoveAll(entry => entry.Key == id);
    }

    /// <summary>
    /// Writes a value the user entered through the business object's WriteGUIValue, converted first to
    /// the type of the variable's current value (text to number, decimal to int, ...); false when the
    /// variable is unknown, the value does not convert, or the business object refuses it.
    /// </summary>
    public bool WriteGUIValue(string variableName, object value) {
      CWGenericDataType item = Find(variableName);
      if (item == null) return false;
      object current = item.Value;
      if (value != null && current != null && value.GetType() != current.GetType()) {
        try {
          value = Convert.ChangeType(value, current.GetType(), CultureInfo.CurrentCulture);
        }
        catch (Exception) {
          return false;
        }
      }
      return ((CWCustomBusinessObject)Dtm.BOModule).WriteGUIValue(DATASET.DATASET_OFFLINE, item.ID, value);
    }

    /// <summary>The text the started label module gives, "" without one.</summary>
    internal string GetText(string scope, string variableName, enumLabelModuleObserverType type) {
      IXPLabelModule module = m_LabelModule;
      return module == null || Dtm == null ? "" : module.GetText(Dtm, scope, variableName, type);
    }

    private CWGenericDataType Find(string variableName) {
      CWBaseBusinessObject bo = Dtm == null ? null : Dtm.BOModule;
      if (bo == null || variableName == null) return null;
      int id = bo.GetIdByName(DATASET.DATASET_OFFLINE, variableName);
      return id > 0 ? bo.GetObject(DATASET.DATASET_OFFLINE, id) : null;
    }

    private void Watch(CWGenericDataType item) {
      lock (m_Watched) {
        if (m_Watched.ContainsKey(item)) return;
        m_Watched.Add(item, item);
      }
      item.AddDelegate(OnItemChanged);
      item.AttributeChanged += OnItemChanged;
    }

    private void OnItemChanged(CWGenericDataType item) {
      List<IXPComponent> components = new List<IXPComponent>();
      lock (m_Components) {
        foreach (KeyValuePair<string, IXPComponent> entry in m_Components) {
          if (VariableOf(entry.Value) == item.Name) components.Add(entry.Value);
        }
      }
      foreach (IXPComponent component in components) Update(component, item);
    }

    private void Update(IXPComponent component, CWGenericDataType item) {
      CWSingleObserver observer = component as CWSingleObserver;
      CWControlObserver controlobserver = component as CWControlObserver;
      if (observer != null) observer.Update(this, item);
      if (controlobserver != null) controlobserver.Update(item);
    }

    private static string VariableOf(IXPComponent component) {
      if (component is CWSingleObserver) return ((CWSingleObserver)component).VariableName;
      if (component is CWControlObserver) return ((CWControlObserver)component).VariableName;
      return null;
    }
  }
}
