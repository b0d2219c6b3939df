using System;
using System.Runtime.InteropServices;
using CWGenericSDKModule;

namespace SELBERO.BaseUI.Classes
{
	public delegate void OnObserverUpdateDelegate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue);

	public delegate void OnLabelObserverUpdateDelegate(int iVariable, CWGenericSDKModule.enumLabelModuleObserverType enObserver, object newValue);

	/// <summary>
	/// Observer callback handed to the SDK observers on behalf of a control: forwards each update to the
	/// control's delegate. After Dispose late updates reach nobody.
	/// </summary>
	[ComVisible(false)]
	public class ObserverCallbackHelper : IXPObserverCallback, IXPLabelModuleObserverCallback, IDisposable
	{
		private OnObserverUpdateDelegate m_ObserverUpdate;
		private OnLabelObserverUpdateDelegate m_LabelObserverUpdate;

		/// <summary>
		/// Without a label delegate, label module updates are dropped.
		/// </summary>
		public ObserverCallbackHelper(OnObserverUpdateDelegate observerupdate)
			: this(observerupdate, null)
		{
		}

		public ObserverCallbackHelper(OnObserverUpdateDelegate observerupdate, OnLabelObserverUpdateDelegate labelobserverupdate)
		{
			m_ObserverUpdate = observerupdate;
			m_LabelObserverUpdate = labelobserverupdate;
		}

		public void Dispose()
		{
			// Only the delegates are dropped. Observers that still hold the helper keep calling it
			// and reach nothing.
			m_ObserverUpdate = null;
			m_LabelObserverUpdate = null;
		}

		void IXPObserverCallback.OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			// The local copy keeps a Dispose on another thread between the check and the call from
			// causing a null call.
			OnObserverUpdateDelegate dlgt = m_ObserverUpdate;
			if (dlgt != null)
				dlgt(iVariable, enObserver, newValue);
		}

		void IXPLabelModuleObserverCallback.OnUpdate(int iVariable, CWGenericSDKModule.enumLabelModuleObserverType enObserver, object newValue)
		{
			OnLabelObserverUpdateDelegate dlgt = m_LabelObserverUpdate;
			if (dlgt != null)
				dlgt(iVariable, enObserver, newValue);
		}
	}
}
