// Stand-in for the third-party DTM SDK (compile surface taken from the project's call sites;
// bodies are filled in with real behaviour as the jobs need it).
using System; using System.Collections; using System.Xml;
using CWBaseDefinitions; using CodeWrights.JobManager;


namespace CWGenericBase {
  public class PacResource {
    public string GetResourceLabel(string entryname) { return ""; }
    public string GetResourceLabel(string scope, string entryname) { return ""; }
    public string GetResourceEnumItem(string variablename, int value) { return ""; }
  }
  public class ComponentManager { public void AddComponent(string name, object component) {} public IComponent GetComponent(string name) { return null; } }
  public interface IComponent {}
  public interface ICompModuleProvider2 { bool StartModule(string name, Type moduleType, string s, long l); }
}
