// Stands in for namespace CWGenericSDKModule of the third-party DTM SDK: the observer components a
// user interface registers with the component manager (XPComponent.CustomSDK1Manager.XPCustomManager),
// the two callback interfaces, and the label module interface. An observer, once added with
// AddComponent, gets the current state of its variable at once and then every change of it.
using System;
using System.Globalization;
using System.Windows.Forms;
using CWBaseDefinitions;
using CWGenericBase;

namespace CWGenericSDKModule {
  using SDKTYPELIBLib;

  public interface IXPComponent {}

  /// <summary>Reports the asked attributes of one variable to the callback, with the id given here.</summary>
  public class CWSingleObserver : IXPComponent {
    internal readonly string VariableName;
    private readonly IXPObserverCallback m_Callback;
    private readonly int m_Id;
    private readonly enumSDKStdAttributeObserver[] m_Attributes;

    public CWSingleObserver(enumSDKAccessType accessType, string variableName, IXPObserverCallback callback, int id, params enumSDKStdAttributeObserver[] attributes) {
      VariableName = variableName; m_Callback = callback; m_Id = id; m_Attributes = attributes;
    }

    internal void Update(XPComponent.CustomSDK1Manager.XPCustomManager manager, CWGenericDataType item) {
      foreach (enumSDKStdAttributeObserver attribute in m_Attributes) {
        object value = null;
        switch (attribute) {
          case enumSDKStdAttributeObserver.standard_Value: value = item.Value; break;
          case enumSDKStdAttributeObserver.standard_Validity: value = item.Validity; break;
          case enumSDKStdAttributeObserver.sdkHandlingData: value = (int)item.Handling; break;
          case enumSDKStdAttributeObserver.standard_ModuleUnit: value = item.Unit; break;
          case enumSDKStdAttributeObserver.standard_StatusToBeWritten:
            value = item.Status == OBJECT_STATUS.OBJECT_STATUS_VALUE_CHANGED_BY_USER ? enumSDKObserverStatusType.SDKObserver_StatusToBeWritten_Colored : enumSDKObserverStatusType.SDKObserver_StatusNone;
            break;
          case enumSDKStdAttributeObserver.standard_Wording: value = manager.GetText("GLOBAL", VariableName, enumLabelModuleObserverType.Observer_Wording); break;
        }
        if (value != null) m_Callback.OnUpdate(m_Id, attribute, value);
      }
    }
  }

  /// <summary>Reports the label module's texts of one variable (wording, tooltip or conversion table) once.</summary>
  public class CWLabelModuleObserver : IXPComponent {
    internal readonly string VariableName;
    private readonly string m_Scope;
    private readonly IXPLabelModuleObserverCallback m_Callback;
    private readonly int m_Id;
    private readonly enumLabelModuleObserverType[] m_Observers;

    public CWLabelModuleObserver(enumSDKAccessType accessType, string scope, string variableName, IXPLabelModuleObserverCallback callback, int id, params enumLabelModuleObserverType[] observers) {
      m_Scope = scope; VariableName = variableName; m_Callback = callback; m_Id = id; m_Observers = observers;
    }

    internal void Start(XPComponent.CustomSDK1Manager.XPCustomManager manager) {
      foreach (enumLabelModuleObserverType type in m_Observers) {
        string text = manager.GetText(m_Scope, VariableName, type);
        // Without a text the control keeps its design-time "#...#" placeholder.
        if (text != "") m_Callback.OnUpdate(m_Id, type, text);
      }
    }
  }

  /// <summary>Shows the wording of a variable in a label control and its value in a value control.</summary>
  public class CWControlObserver : IXPComponent {
    internal readonly string VariableName;
    private readonly Control m_LabelControl;
    private readonly Control m_ValueControl;

    public CWControlObserver(enumSDKAccessType accessType, string variableName, Control labelControl, bool b1, bool b2, Control valueControl, bool b3, bool b4) {
      VariableName = variableName; m_LabelControl = labelControl; m_ValueControl = valueControl;
    }

    internal void Start(XPComponent.CustomSDK1Manager.XPCustomManager manager) {
      string text = manager.GetText("GLOBAL", VariableName, enumLabelModuleObserverType.Observer_Wording);
      if (m_LabelControl != null && text != "") SetText(m_LabelControl, text);
    }

    internal void Update(CWGenericDataType item) {
      if (m_ValueControl != null) SetText(m_ValueControl, Convert.ToString(item.Value, CultureInfo.CurrentCulture));
    }

    private static void SetText(Control control, string text) {
      if (control.IsDisposed) return;
      if (control.InvokeRequired) control.BeginInvoke(new Action(() => control.Text = text));
      else control.Text = text;
    }
  }

  public interface IXPComponentManager { void AddComponent(string id, IXPComponent component); void RemoveComponent(string id); }
  public interface IXPObserverCallback { void OnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue); }
  public interface IXPLabelModuleObserverCallback { void OnUpdate(int iVariable, enumLabelModuleObserverType enObserver, object newValue); }
  // Wording: the text of the variable; tooltip: the text a Tooltip* variable gives a control's tooltip;
  // conversion table: "value=text|value=text" of an enumerated variable.
  public enum enumLabelModuleObserverType {
    Observer_Wording = 0, CW_LABEL_OBSERVER_VAR_NAME = 0,
    Observer_ConversionTable = 1,
    LMO_TOOLTIP = 2, enSDKLabelModuleObserverTypeValue = 2
  }

  /// <summary>
  /// The label module (GenericSDKLabelModule.dll) the component manager starts with StartModule: it
  /// gives the text of a variable for a label module observer, "" when it has none.
  /// </summary>
  public interface IXPLabelModule { string GetText(CWBaseDTM dtm, string scope, string variableName, enumLabelModuleObserverType type); }
}
