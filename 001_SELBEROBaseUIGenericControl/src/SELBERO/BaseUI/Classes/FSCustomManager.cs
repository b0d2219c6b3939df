using System.Runtime.InteropServices;

namespace SELBERO.BaseUI.Classes
{
	/// <summary>
	/// The "SDKManager" component a DTM registers in its component manager: the SDK's component
	/// manager (observers of the business object's variables, the label module, the user interface's
	/// writes) under the project's name.
	/// </summary>
	[ComVisible(false)]
	public class FSCustomManager : XPComponent.CustomSDK1Manager.XPCustomManager
	{
	}
}
