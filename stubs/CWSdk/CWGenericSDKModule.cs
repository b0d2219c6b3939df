// Stand-in for the third-party DTM SDK (compile surface taken from the project's call sites;
// bodies are filled in with real behaviour as the jobs need it).

namespace CWGenericSDKModule {
  using SDKTYPELIBLib;
  public interface IXPComponent {}
  public class CWSingleObserver : IXPComponent { public CWSingleObserver(enumSDKAccessType accessType, string variableName, IXPObserverCallback callback, int id, params enumSDKStdAttributeObserver[] attributes) {} }
  public class CWLabelModuleObserver : IXPComponent { public CWLabelModuleObserver(enumSDKAccessType accessType, string scope, string variableName, IXPLabelModuleObserverCallback callback, int id, params enumLabelModuleObserverType[] observers) {} }
  public class CWControlObserver : IXPComponent { public CWControlObserver(enumSDKAccessType accessType, string variableName, System.Windows.Forms.Control labelControl, bool b1, bool b2, System.Windows.Forms.Control valueControl, bool b3, bool b4) {} }
  public interface IXPComponentManager { void AddComponent(string id, IXPComponent component); void RemoveComponent(string id); }
  public interface IXPObserverCallback { void OnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue); }
  public interface IXPLabelModuleObserverCallback { void OnUpdate(int iVariable, enumLabelModuleObserverType enObserver, object newValue); }
  public enum enumLabelModuleObserverType { CW_LABEL_OBSERVER_VAR_NAME, LMO_TOOLTIP, Observer_ConversionTable, Observer_Wording, enSDKLabelModuleObserverTypeValue }
}
