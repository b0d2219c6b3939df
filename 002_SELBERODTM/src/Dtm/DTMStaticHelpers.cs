/*
 * Registers and unregisters a COM class under an FDT component category in HKEY_CLASSES_ROOT, and
 * loads an external label module into the SDK manager component. RegisterAll adds the category
 * under the class's Implemented Categories key, then writes a fixed set of named category keys
 * through CreateFDTKey. UnregisterAll removes only the class's own category entry. LoadLabelModule
 * resolves an assembly next to the calling assembly, starts a type from it and reports failures in
 * a message box.
 */
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.General;
using Microsoft.Win32;
using System;
using System.Windows.Forms;
using System.Reflection;


namespace SELBERO.DTM.Dtm
{
    public static class DTMStaticHelpers
    {
        /// <summary>
        /// Category identifiers used as registry subkey names; CCATID_FDT_DTM is also one of the
        /// keys RegisterAll writes under Component Categories.
        /// </summary>
        public const String CCATID_FDT_DTM_DOTNET2 = "{15E5ED7E-7D14-4E1C-9F83-C5C07730153F}";
        public const String CCATID_FDT_DTM = "{036D1490-387B-11D4-86E1-00E0987270B9}";

        /// <summary>
        /// Creates or reuses the subkey and writes the description text twice: as the key's default
        /// value and under the value name "409".
        /// </summary>
        private static void CreateFDTKey(RegistryKey mainKey, string strSubKey, string strValue)
        {
            mainKey.CreateSubKey(strSubKey);
            RegistryKey FDTKey = mainKey.OpenSubKey(strSubKey, true);
            FDTKey.SetValue("", strValue);
            FDTKey.SetValue("409", strValue);
            FDTKey.Close();
        }

        public static void RegisterAll(String ClassId, String category)
        {
            // ClassId is expected without braces, because they are added here. The Implemented
            // Categories key must already exist; otherwise OpenSubKey returns null and the next
            // call throws.
            RegistryKey key = Registry.ClassesRoot.OpenSubKey("CLSID\\{" + ClassId + "}\\Implemented Categories", true);
            key.CreateSubKey(category);
            key.Close();
            // These entries are rewritten on every call, whatever category was passed, so repeated
            // registration only overwrites the same values.
            key = Registry.ClassesRoot.OpenSubKey("Component Categories", true);
            CreateFDTKey(key, CCATID_FDT_DTM, "FDT DTM");
            CreateFDTKey(key, "{036D1493-387B-11D4-86E1-00E0987270B9}", "FDT DTM Channel");
            CreateFDTKey(key, "{036D1494-387B-11D4-86E1-00E0987270B9}", "FDT DTM Communication");
            CreateFDTKey(key, "{036D1491-387B-11D4-86E1-00E0987270B9}", "FDT DTM Device");
            CreateFDTKey(key, "{036D1496-387B-11D4-86E1-00E0987270B9}", "FDT DTM Included Presentation");
            CreateFDTKey(key, "{036D1492-387B-11D4-86E1-00E0987270B9}", "FDT DTM Module");
            CreateFDTKey(key, "{036D1495-387B-11D4-86E1-00E0987270B9}", "FDT DTM Presentation ActiveXControl");
            CreateFDTKey(key, "{036D1498-387B-11D4-86E1-00E0987270B9}", "FDT FIELDBUS Hart");
            CreateFDTKey(key, "{036D1497-387B-11D4-86E1-00E0987270B9}", "FDT FIELDBUS Profibus DPV0");
            CreateFDTKey(key, "{036D1499-387B-11D4-86E1-00E0987270B9}", "FDT FIELDBUS Profibus DPV1");
        }

        public static void UnregisterAll(String ClassId, String category)
        {
            RegistryKey key = Registry.ClassesRoot.OpenSubKey("CLSID\\{" + ClassId + "}\\Implemented Categories", true);
            // DeleteSubKey throws if the category key does not exist. The shared Component
            // Categories entries stay in place.
            key.DeleteSubKey(category);
            key.Close();
        }

        public static bool LoadLabelModule(ComponentManager componentmanager)
        {
            bool loaded = false;
            string error = "";
            // The label module DLL is expected in the same folder as the assembly that called this
            // method.
            String dllPath = System.IO.Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);

            try
            {
                CWGenericBase.IComponent component = componentmanager.GetComponent("SDKManager");
                if (component is ICompModuleProvider2)
                {
                    ICompModuleProvider2 compmoduleprovider2 = (component as ICompModuleProvider2);
                    Assembly LabelModul = Assembly.LoadFrom(System.IO.Path.Combine(dllPath, "GenericSDKLabelModule.dll"));
                    Type module = LabelModul.GetType("CodeWrights.SDKModule.LabelModule.LabelModuleBase");
                    if (module != null)
                    {
                        // If StartModule returns false without throwing, error stays empty and no
                        // message box is shown; the caller only sees the false result.
                        loaded = compmoduleprovider2.StartModule("LabelModule", module, "", 0L);
                    }
                    else
                    {
                        error = "Type LabelModuleBase not found";
                    }
                }
                else
                {
                    error = "ICompModuleProvider not available";
                }
             
            }
            catch (System.Exception ex)
            {
                error = ex.Message;
            }

            if (!loaded && error != "")
            {
                MessageBox.Show("Error loading LabelModule. Error: " + error);
            }

            return loaded;
        }
    }
}
