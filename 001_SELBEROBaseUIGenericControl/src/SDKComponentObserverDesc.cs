using System.Runtime.InteropServices;
using System.Threading;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// A label observer of BaseControl: the variable, its delegate and the observer id. GetNextId hands
	/// out the ids of all observers, which also serve as component keys, unique in the process.
	/// </summary>
	[ComVisible(false)]
	public class SDKComponentObserverDesc
	{
		private static int s_LastId = 0;

		private int m_Id;
		private string m_VariableName;
		private BaseControl.OnLabelUpdateDelegate m_LabelObserverDlgt;

		public static int GetNextId()
		{
			return Interlocked.Increment(ref s_LastId);
		}

		public SDKComponentObserverDesc(string varname, BaseControl.OnLabelUpdateDelegate dlgt)
		{
			m_Id = GetNextId();
			m_VariableName = varname;
			m_LabelObserverDlgt = dlgt;
		}

		public int Id
		{
			get { return m_Id; }
		}

		public string VariableName
		{
			get { return m_VariableName; }
		}

		public BaseControl.OnLabelUpdateDelegate LabelObserverDlgt
		{
			get { return m_LabelObserverDlgt; }
		}
	}
}
