using System.Runtime.InteropServices;
using System.Text;

namespace SELBERO.DTM.General
{
	/// <summary>
	/// Handles read and write of ini/inf files depends on selected filename.
	/// </summary>
	public class IniFile
	{
        /// <summary>
        /// functions used to access local string files, defined in KERNEL32.DLL
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// This is passed to the Win32 profile functions. A bare file name is resolved by Windows
        /// rather than against the working directory.
        /// </summary>
        private string m_Path = "";
        public string Path { get { return m_Path; } }

        /// <summary>
        /// constructor, needs filename
        /// </summary>
        public IniFile(string path)
		{
            m_Path = path;
		}

        /// <summary>
        /// writes a value to a section with a specified key in the instances assigned file
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            // A null Key removes the whole section and a null Value removes the key. The Win32
            // result is ignored, so a failed write goes unreported.
            WritePrivateProfileString(Section, Key, Value, m_Path);
        }

        /// <summary>
        /// reads a value from a section with a specified Key in the instance asigned file
        /// </summary>
        public string IniReadValue(string Section, string Key, string devvalue)
        {
            // The size of 2047 leaves room for the terminator, so at most 2046 characters come
            // back. A missing key returns devvalue.
            StringBuilder temp = new StringBuilder(2048);
            int i = GetPrivateProfileString(Section, Key, devvalue, temp, 2047, m_Path);
            return temp.ToString();
        }
	}
}
