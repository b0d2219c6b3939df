using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace SELBERO.BaseUI.Container
{
	/// <summary>
	/// COM registration of a DTM's user interface control, called from its [ComRegisterFunction] and
	/// [ComUnregisterFunction] methods.
	/// </summary>
	[ComVisible(false)]
	public class FDTGuiContainerControl
	{
		/// <summary>
		/// Marks the registered class as a control: Control, MiscStatus, TypeLib and Version under its
		/// CLSID key, which must exist already.
		/// </summary>
		public static void ComRegisterGui(Type t)
		{
			string keyName = @"CLSID\" + t.GUID.ToString("B");
			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName, true))
			{
				key.CreateSubKey("Control").Close();
				using (RegistryKey subkey = key.CreateSubKey("MiscStatus"))
				{
					subkey.SetValue("", "131457");
				}
				using (RegistryKey subkey = key.CreateSubKey("TypeLib"))
				{
					subkey.SetValue("", Marshal.GetTypeLibGuidForAssembly(t.Assembly).ToString("B"));
				}
				using (RegistryKey subkey = key.CreateSubKey("Version"))
				{
					Version version = t.Assembly.GetName().Version;
					string fmtVersion = String.Format("{0}.{1}", version.Major, version.Minor);
					// An unset assembly version (0.0) is registered as 1.0.
					if (fmtVersion == "0.0") fmtVersion = "1.0";
					subkey.SetValue("", fmtVersion);
				}
			}
		}

		/// <summary>
		/// Removes the whole CLSID entry of the class.
		/// </summary>
		public static void ComUnregisterGui(Type t)
		{
			Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\" + t.GUID.ToString("B"));
		}
	}
}
