using System.Runtime.InteropServices;

namespace SELBERO.BaseUI.Classes
{
	/// <summary>
	/// One entry of a BaseComboBox: the value written to the variable and the text shown.
	/// </summary>
	[ComVisible(false)]
	public class ComboItem
	{
		private string m_ItemValue;
		private string m_ItemText;

		public ComboItem(string itemvalue, string itemtext)
		{
			m_ItemValue = itemvalue;
			m_ItemText = itemtext;
		}

		public string ItemValue
		{
			get { return m_ItemValue; }
		}

		public override string ToString()
		{
			return m_ItemText;
		}
	}
}
