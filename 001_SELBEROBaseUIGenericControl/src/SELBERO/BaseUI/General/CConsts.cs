using System.Drawing;
using System.Runtime.InteropServices;

namespace SELBERO.BaseUI.General
{
	[ComVisible(false)]
	public class CConsts
	{
		/// <summary>
		/// Colour of a value the user changed that is not yet written to the device.
		/// </summary>
		public static readonly Color CCOLOR_TOBEWRITTEN = Color.Blue;
	}
}
