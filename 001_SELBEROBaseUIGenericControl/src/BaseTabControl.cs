using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWGenericSDKModule;
using SELBERO.BaseUI.General;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Tab control whose page texts come from the enumeration of its (label) variable: the entry
	/// "index=text" names the page with that index. It passes locking on to the controls on its pages.
	/// </summary>
	[ComVisible(false)]
	public class BaseTabControl : System.Windows.Forms.TabControl, IBaseVariableManager, IBaseBoundControl
	{
		private System.ComponentModel.Container components = null;
		private BaseVariableBinding m_Binding;

		public BaseTabControl()
		{
			m_Binding = new BaseVariableBinding(this, this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_Binding.Dispose();
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		[DefaultValue("")]
		public string VariableName
		{
			get { return m_Binding.VariableName; }
			set { m_Binding.VariableName = value; }
		}

		#region IBaseBoundControl Members
		void IBaseBoundControl.ShowValue(string variablename, object value)
		{
		}

		void IBaseBoundControl.ShowLabel(enumLabelModuleObserverType type, string text)
		{
			int index;
			// Entries whose index is not a number or lies outside the pages are skipped. The table
			// "0=General|1=Setup|5=X" on three pages names pages 0 and 1 and ignores 5.
			while (text != "")
			{
				string item = CToolFunctions.NextString(ref text, "|");
				if (int.TryParse(CToolFunctions.NextString(ref item, "="), out index) && index >= 0 && index < TabPages.Count)
					TabPages[index].Text = item;
			}
		}

		void IBaseBoundControl.ShowReadOnly(bool readOnly)
		{
		}
		#endregion

		#region IBaseVariableManager Members
		void IBaseVariableManager.OnConnectionStatusChange(SDKTYPELIBLib.enumSDKConnectionState iStatus)
		{
		}

		void IBaseVariableManager.InitializeControl(IXPComponentManager componentmanager, IBaseDisplayManager displaymanager)
		{
			// Initialize returns false on every call after the first, so the label observer is
			// registered only once.
			if (m_Binding.Initialize(componentmanager, displaymanager))
				m_Binding.ObserveLabel(enumLabelModuleObserverType.Observer_ConversionTable);
		}

		void IBaseVariableManager.Lock()
		{
			// Only the direct children of each page are reached, so controls inside a plain panel
			// on a page are not locked.
			foreach (TabPage page in TabPages)
			{
				foreach (Control ctrl in page.Controls)
				{
					if (ctrl is IBaseVariableManager)
						((IBaseVariableManager)ctrl).Lock();
				}
			}
		}

		void IBaseVariableManager.Unlock()
		{
			foreach (TabPage page in TabPages)
			{
				foreach (Control ctrl in page.Controls)
				{
					if (ctrl is IBaseVariableManager)
						((IBaseVariableManager)ctrl).Unlock();
				}
			}
		}
		#endregion
	}
}
