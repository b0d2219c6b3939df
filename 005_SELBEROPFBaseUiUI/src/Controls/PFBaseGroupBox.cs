/*
 * A group box that stays in the system flat style and removes the visual theme from its window
 * each time a handle is created. The style is set once in the constructor and then frozen, because
 * the public FlatStyle setter discards every value.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELBERO.PF.BaseUi.UI.Controls
{
	/// <summary>
	/// Summary description for PFBaseGroupBox.
	/// </summary>
	public class PFBaseGroupBox : SELBERO.BaseUI.GenericControl.BaseGroupBox
	{
		[System.Runtime.InteropServices.DllImport("uxtheme.dll", SetLastError=false)]
		private static extern int SetWindowTheme(IntPtr hwnd,
			[In()][MarshalAs(UnmanagedType.LPWStr)]string pszSubAppName,
			[In()][MarshalAs(UnmanagedType.LPWStr)]string pszSubIdList);

		public PFBaseGroupBox()
		{
			base.FlatStyle = FlatStyle.System; //←設定してないとテーマのシステムコールにより矩形でとられる			
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}



		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);
			//winxpテーマを適用しない。（ドロップダウンリストなどの背景色を変更するため）
			try
			{			
				// Runs after base.OnHandleCreated so Handle refers to the real window, and a
				// recreated handle gets the call again; any interop failure is swallowed and the
				// window keeps its default theme.
				SetWindowTheme(this.Handle, "", "");
			}
			catch{}
		}

		public new System.Windows.Forms.FlatStyle FlatStyle
		{
			get
			{
				return base.FlatStyle;
			}
			// Hides rather than overrides, so a caller that holds this control through a
			// base-typed reference still reaches the base setter.
			set
			{
				//使わせない
			}
		}
	}
}
