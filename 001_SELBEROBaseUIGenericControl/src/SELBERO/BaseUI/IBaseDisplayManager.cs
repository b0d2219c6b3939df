using System.Windows.Forms;

namespace SELBERO.BaseUI
{
	/// <summary>
	/// The container that shows the displays (pages) and the tooltips of their controls.
	/// </summary>
	public interface IBaseDisplayManager
	{
		bool ShowDisplay(string displayname);

		void SetTooltip(Control control, string text);
	}
}
