using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// BaseComboBox whose enumeration is taken from a scope of the label module other than "GLOBAL".
	/// </summary>
	[ComVisible(false)]
	public class BaseComboBoxEnhanced : BaseComboBox
	{
		public BaseComboBoxEnhanced()
		{
		}

		[DefaultValue("GLOBAL")]
		public string Scope
		{
			get { return m_Binding.Scope; }
			set { m_Binding.Scope = value; }
		}
	}
}
