// Stand-in for the third-party DTM SDK (compile surface taken from the project's call sites;
// bodies are filled in with real behaviour as the jobs need it).

namespace XPComponent.CustomSDK1Manager { public class XPCustomManager { public XPCustomManager() {} } }
