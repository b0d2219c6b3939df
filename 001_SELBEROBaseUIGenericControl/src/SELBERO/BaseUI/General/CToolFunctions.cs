using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELBERO.BaseUI.General
{
	/// <summary>
	/// Helpers of the bound controls.
	/// </summary>
	[ComVisible(false)]
	public class CToolFunctions
	{
		/// <summary>
		/// The first control from parent up the parent chain that writes variables; null if there is none.
		/// </summary>
		public static IBaseVariableWriter GetVariableWriter(Control parent)
		{
			while (parent != null && !(parent is IBaseVariableWriter))
				parent = parent.Parent;
			return parent as IBaseVariableWriter;
		}

		/// <summary>
		/// The access type of the first bound control from parent up the parent chain that has one of its
		/// own (not -1); read access if there is none.
		/// </summary>
		public static SDKTYPELIBLib.enumSDKAccessType GetContainerAccessType(Control parent)
		{
			for (; parent != null; parent = parent.Parent)
			{
				if (parent is IBaseVariable && ((IBaseVariable)parent).AccessType != (SDKTYPELIBLib.enumSDKAccessType)(-1))
					return ((IBaseVariable)parent).AccessType;
			}
			return SDKTYPELIBLib.enumSDKAccessType.SDKAccess_Read;
		}

		/// <summary>
		/// help function used by translation data
		/// </summary>
		public static string NextString(ref string txt, string sign)
		{
			// Returns the trimmed text before the first sign and leaves the trimmed rest in txt.
			// For example, "1=On|0=Off" with "|" returns "1=On" and leaves "0=Off". Without a
			// sign, the whole text is returned and txt becomes "".
			int i;
			string result = "";
			i = txt.IndexOf(sign);
			if (i >= 0)
			{
				result = txt.Substring(0, i);
				txt = txt.Substring(i + sign.Length);
			}
			else
			{
				result = txt;
				txt = "";
			}
			txt = txt.Trim();
			return result.Trim();
		}
	}
}
