// Stands in for the component registry and the language resource of the third-party DTM SDK
// (namespace CWGenericBase): ComponentManager keeps a DTM's named components (the "SDKManager"), and
// PacResource gives the DTM's texts from its own language data, DIANAVLOC.XML in the DTM's data folder:
//   <dn:DIANAVLOC xmlns:dn="http://www.codewrights.biz/2003/dianavloc">
//     <LANG ID="en"><SCOPE ID="GLOBAL"><ID NAME="VarX"><LABEL>text</LABEL><ENUM ID="0">text</ENUM>...</ID></SCOPE></LANG>
// (LANGUAGE_SUPPORT and ENUM are the parts the project's DianavLoc reads as well). A text missing in
// the DTM's language is taken from "en"; scopes match without regard to case.
using System; using System.Collections; using System.Collections.Generic; using System.IO; using System.Xml;
using XPComponent.CustomSDK1Manager;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("GenericSDKLabelModule")]

namespace CWGenericBase {
  public class PacResource {
    private const string CNAMESPACE = "http://www.codewrights.biz/2003/dianavloc";
    private readonly CWBaseDTM m_Dtm;
    // "lang|SCOPE|name" -> label text, and -> list of (value, text) of its ENUM elements
    private Dictionary<string, string> m_Labels;
    private Dictionary<string, List<KeyValuePair<int, string>>> m_Enums;

    public PacResource(CWBaseDTM dtm) { m_Dtm = dtm; }

    public string GetResourceLabel(string entryname) { return GetResourceLabel("GLOBAL", entryname); }

    public string GetResourceLabel(string scope, string entryname) {
      string text;
      return Lookup(Labels, scope, entryname, out text) ? text : "";
    }

    public string GetResourceEnumItem(string variablename, int value) {
      foreach (KeyValuePair<int, string> item in GetEnumItems("GLOBAL", variablename)) {
        if (item.Key == value) return item.Value;
      }
      return "";
    }

    /// <summary>The enumeration of a variable as "value=text|value=text", "" when it has none.</summary>
    internal string GetConversionTable(string scope, string variablename) {
      string table = "";
      foreach (KeyValuePair<int, string> item in GetEnumItems(scope, variablename)) {
        table += (table == "" ? "" : "|") + item.Key + "=" + item.Value;
      }
      return table;
    }

    private List<KeyValuePair<int, string>> GetEnumItems(string scope, string variablename) {
      List<KeyValuePair<int, string>> items;
      return Lookup(Enums, scope, variablename, out items) ? items : new List<KeyValuePair<int, string>>();
    }

    private bool Lookup<T>(Dictionary<string, T> table, string scope, string name, out T result) {
      string lang = m_Dtm.GetLangStringFromLangId(m_Dtm.LanguageId);
      string key = "|" + (scope ?? "").ToUpperInvariant() + "|" + name;
      return table.TryGetValue((lang == "" ? "en" : lang) + key, out result) || table.TryGetValue("en" + key, out result);
    }

    // The file is read at the first lookup; without a readable file every text is "".
    private Dictionary<string, string> Labels { get { if (m_Labels == null) Load(); return m_Labels; } }
    private Dictionary<string, List<KeyValuePair<int, string>>> Enums { get { if (m_Labels == null) Load(); return m_Enums; } }

    private void Load() {
      Dictionary<string, string> labels = new Dictionary<string, string>();
      Dictionary<string, List<KeyValuePair<int, string>>> enums = new Dictionary<string, List<KeyValuePair<int, string>>>();
      try {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(Path.Combine(m_Dtm.DtmDataPath, "DIANAVLOC.XML"));
        XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
        ns.AddNamespace("dn", CNAMESPACE);
        foreach (XmlElement id in doc.SelectNodes("/dn:DIANAVLOC/LANG/SCOPE/ID", ns)) {
          string key = ((XmlElement)id.ParentNode.ParentNode).GetAttribute("ID") + "|" + ((XmlElement)id.ParentNode).GetAttribute("ID").ToUpperInvariant() + "|" + id.GetAttribute("NAME");
          XmlNode label = id.SelectSingleNode("LABEL");
          if (label != null) labels[key] = label.InnerText;
          XmlNodeList items = id.SelectNodes("ENUM");
          if (items.Count > 0) {
            List<KeyValuePair<int, string>> list = new List<KeyValuePair<int, string>>();
            foreach (XmlElement item in items) {
              int value;
              if (int.TryParse(item.GetAttribute("ID"), out value)) list.Add(new KeyValuePair<int, string>(value, item.InnerXml));
            }
            enums[key] = list;
          }
        }
      }
      catch (Exception) {
      }
      m_Enums = enums;
      m_Labels = labels;
    }
  }

  /// <summary>
  /// The named components of one DTM. A component manager ("SDKManager") added here is joined to the
  /// DTM, so that its observers reach the DTM's business object.
  /// </summary>
  public class ComponentManager {
    private readonly CWBaseDTM m_Dtm;
    private readonly Hashtable m_Components = new Hashtable();

    public ComponentManager(CWBaseDTM dtm) { m_Dtm = dtm; }

    public void AddComponent(string name, object component) {
      XPCustomManager manager = component as XPCustomManager;
      if (manager != null) manager.Dtm = m_Dtm;
      lock (m_Components) m_Components[name] = component;
    }

    public IComponent GetComponent(string name) { lock (m_Components) return m_Components[name] as IComponent; }
  }
  public interface IComponent {}
  public interface ICompModuleProvider2 { bool StartModule(string name, Type moduleType, string s, long l); }
}
