/*
 * Shows the messages of one SDK variable as a growing list, one entry per new message. Each value
 * carries a leading toggle character and then the message text. An entry is appended only when the
 * toggle character differs from the last one seen, and the very first update only records the
 * toggle. InitializeControl registers a single value observer, and Dispose removes it. Updates
 * from other threads are queued onto the UI thread with BeginInvoke. Lock and Unlock disable and
 * enable the list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SDKTYPELIBLib;
using CWGenericBase;
using CWGenericSDKModule;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.General;

namespace SELBERO.BaseUI.GenericControl
{
	[ComVisible(false)]
	public class BaseLogListBox : System.Windows.Forms.ListBox, IBaseVariableManager, IBaseVariable
	{
		private string m_SDKVariable = "";
		private System.ComponentModel.Container components;
		private CWGenericSDKModule.IXPComponentManager m_ComponentManager = null;
		private IBaseDisplayManager m_DisplayManager = null;
		/// <summary>
		/// Taken from the parent container in InitializeControl and cleared in Dispose.
		/// </summary>
		private IBaseVariableWriter m_VariableWriter = null;
		private SDKTYPELIBLib.enumSDKAccessType m_SDKAccessType = SDKTYPELIBLib.enumSDKAccessType.SDKAccess_Read;
		/// <summary>
		/// First character of the last value seen; a change in it signals a new message.
		/// </summary>
		private string m_ToggleString = "";
		private System.Collections.ArrayList m_SdkIdList;
		private SELBERO.BaseUI.Classes.ObserverCallbackHelper  m_ObserverCallbackHelper = null;
		/// <summary>
		/// True until the first value update, which gives the current toggle but adds no entry.
		/// </summary>
		private bool m_FirstCallFlag = true;
		private bool m_UseValidity = true;
		private bool m_UseHandling = true;

		public BaseLogListBox()
		{
			InitializeComponent();
			this.m_SdkIdList = new System.Collections.ArrayList();
			// Only the standard-attribute callback is given, since no label-module observers are
			// used here.
			this.m_ObserverCallbackHelper = new SELBERO.BaseUI.Classes.ObserverCallbackHelper(new OnObserverUpdateDelegate(this.OnObserverUpdate));
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(this.m_ComponentManager != null && this.m_SdkIdList != null)
				{
					for (int i = 0; i < m_SdkIdList.Count; i++)
					{
						this.m_ComponentManager.RemoveComponent((string)m_SdkIdList[i]);
					}
				}
				if(m_ObserverCallbackHelper != null)
				{
					m_ObserverCallbackHelper.Dispose();
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			this.m_SdkIdList = null;
			this.m_ObserverCallbackHelper = null;
			this.m_VariableWriter = null;
			this.m_ComponentManager = null;
			this.m_DisplayManager = null;
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region private methods
		void IBaseVariableManager.OnConnectionStatusChange(enumSDKConnectionState iStatus)
		{
		}

		void IBaseVariableManager.InitializeControl(CWGenericSDKModule.IXPComponentManager componentmanager, IBaseDisplayManager displaymanager)
		{
			int iObsId = 0;
			this.m_ComponentManager = componentmanager;
			this.m_DisplayManager = displaymanager;
			this.m_VariableWriter = CToolFunctions.GetVariableWriter(this.Parent);
			if(this.m_SDKVariable != "")
			{
				// Only the value attribute is observed; validity and to-be-written status are not
				// registered for this control.
				SDKTYPELIBLib.enumSDKStdAttributeObserver[] obs = new enumSDKStdAttributeObserver[]{SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_Value};
				AddObserver(iObsId = SDKComponentObserverDesc.GetNextId(), new CWGenericSDKModule.CWSingleObserver(this.m_SDKAccessType,
																												this.m_SDKVariable,
																												this.m_ObserverCallbackHelper,
																												iObsId,
																												obs));
			}
		}

		/// <summary>
		/// Disabling the list blocks user interaction while the container is locked.
		/// </summary>
		void IBaseVariableManager.Lock()
		{
			this.Enabled = false;
		}

		void IBaseVariableManager.Unlock()
		{
			this.Enabled = true;
		}

		private delegate void DoOnUpdateDelegate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue);
		/// <summary>
		/// Splits the value into toggle (first character) and message (the rest). Example: after
		/// "1Start", the update "0Stop" changes the toggle from "1" to "0" and adds "Stop".
		/// Receiving "0Stop" again adds nothing. "1" alone changes the toggle but adds no entry
		/// because the message is empty.
		/// </summary>
		private void DoOnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			string s1, s2;

			switch(enObserver)
			{
				case SDKTYPELIBLib.enumSDKStdAttributeObserver.standard_Value:
					s1 = "";
					s2 = newValue.ToString();
					if(s2.Length > 0)
					{
						s1 = s2.Substring(0,1);
						if(s2.Length > 1)
						{
							s2 = s2.Substring(1);
						}
						else
						{
							s2 = "";
						}
					}
					if(this.m_ToggleString != s1)
					{
						this.m_ToggleString = s1;
						if (!m_FirstCallFlag) 
						{
							if (s2 != "")
							{
								// Items.Add returns the new index; selecting it highlights the
								// newest entry. Carriage returns are shown as the text <CR>.
								this.SelectedIndex = this.Items.Add(s2.Replace("\r", "<CR>"));
							}
						}
					}
					// Cleared after every value update, so only the first one is treated as the
					// initial state.
					m_FirstCallFlag = false;
					break;
				}
		}

		/// <summary>
		/// Callbacks may come from another thread; BeginInvoke queues DoOnUpdate on the UI thread,
		/// and updates after disposal are dropped.
		/// </summary>
		private void OnObserverUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			if (!this.IsDisposed)
			{
				if (this.InvokeRequired)
				{
					object[] objArray = { iVariable, enObserver, newValue };
					this.BeginInvoke(new DoOnUpdateDelegate(this.DoOnUpdate), objArray);
				}
				else
				{
					this.DoOnUpdate(iVariable, enObserver, newValue);
				}
			}
		}

		/// <summary>
		/// The id is stored before AddComponent, so Dispose removes it too.
		/// </summary>
		private void AddObserver(int iObsId, CWGenericSDKModule.IXPComponent comp)
		{
			string iObsIdStr = iObsId.ToString();
			this.m_SdkIdList.Add(iObsIdStr);
			this.m_ComponentManager.AddComponent(iObsIdStr,comp);
		}
		#endregion

		#region IBaseVariable Members

		[DefaultValue(true)]
		bool IBaseVariable.UseHandling
		{
			get
			{
				// Stored and returned as set.
				return this.m_UseHandling;
			}
			set
			{
				this.m_UseHandling = value;
			}
		}

		[DefaultValue(enumHandling.ReadWrite)]
		enumHandling IBaseVariable.Handling
		{
			get
			{
				return enumHandling.ReadWrite;
			}
			set
			{
				return ;
			}
		}

		/// <summary>
		/// No validation is done; the result is always false.
		/// </summary>
		public bool ValidateVariable()
		{
			return false;
		}

		public string VariableName
		{
			get
			{
				return this.m_SDKVariable;
			}
			set
			{
				this.m_SDKVariable = value;
			}
		}

		public SDKTYPELIBLib.enumSDKAccessType AccessType
		{
			get
			{
				return this.m_SDKAccessType;
			}
			set
			{
				this.m_SDKAccessType = value;
			}
		}

		[DefaultValue(false)]
		public bool ShowToBeWrittenState
		{
			get
			{
				return false;
			}
			set
			{
				// nothing to do
			}
		}

		public enumSDKLabelUsage LabelUsage
		{
			get
			{
				return enumSDKLabelUsage.Text;
			}
			set
			{
				// nothing to do
			}
		}

		[DefaultValue(enumWriteValueMode.UseContainerSetting)]
		public enumWriteValueMode WriteValueMode
		{
			get
			{
				return enumWriteValueMode.AutoWrite;
			}
			set
			{
				// nothing to do
			}
		}

		public bool WriteValue()
		{
			return true;
		}

		public bool UseValidity
		{
			get
			{
				return this.m_UseValidity;
			}
			set
			{
				this.m_UseValidity = value;
			}
		}

		public bool DiscardUnsavedChanges()
		{
			return false;
		}

		/// <summary>
		/// The control holds no value to return; value is left unchanged and false is returned.
		/// </summary>
		public bool GetValue(ref object value)
		{
			return false;
		}

		/// <summary>
		/// Values cannot be pushed in directly; entries come only from observer updates.
		/// </summary>
		public bool SetValue(object value)
		{
			return false;
		}

		event DelegateOnChanged IBaseVariable.OnChanged
		{
			add
			{
				// nothing to implement
			}
			remove
			{
				// nothing to implement
			}
		}
		#endregion
	}
}
