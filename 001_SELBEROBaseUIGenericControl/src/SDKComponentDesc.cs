using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// A variable whose wording is shown in a label control and whose value in a value control
	/// (BaseControl.AddSDKComponent); either control may be null.
	/// </summary>
	[ComVisible(false)]
	public class SDKComponentDesc
	{
		private string m_VariableName;
		private Control m_ValueControl;
		private Control m_LabelControl;

		public SDKComponentDesc(string varname, Control valuectrl, Control labelctrl)
		{
			m_VariableName = varname;
			m_ValueControl = valuectrl;
			m_LabelControl = labelctrl;
		}

		public string VariableName
		{
			get { return m_VariableName; }
		}

		public Control ValueControl
		{
			get { return m_ValueControl; }
			set { m_ValueControl = value; }
		}

		public Control LabelControl
		{
			get { return m_LabelControl; }
			set { m_LabelControl = value; }
		}
	}
}
