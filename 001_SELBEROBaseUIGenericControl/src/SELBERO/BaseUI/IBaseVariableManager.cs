namespace SELBERO.BaseUI
{
	/// <summary>
	/// A control that observes variables through the SDK component manager once it is initialized.
	/// </summary>
	public interface IBaseVariableManager
	{
		void OnConnectionStatusChange(SDKTYPELIBLib.enumSDKConnectionState iStatus);

		void InitializeControl(CWGenericSDKModule.IXPComponentManager componentmanager, IBaseDisplayManager displaymanager);

		void Lock();

		void Unlock();
	}
}
