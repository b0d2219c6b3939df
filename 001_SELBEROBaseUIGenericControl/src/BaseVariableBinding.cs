using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CWGenericSDKModule;
using SDKTYPELIBLib;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.Container;
using SELBERO.BaseUI.General;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// What a bound control shows of its variable; the Base controls implement it for their binding.
	/// </summary>
	internal interface IBaseBoundControl
	{
		/// <summary>
		/// A value reported for variablename: the bound variable or another one the control observes.
		/// </summary>
		void ShowValue(string variablename, object value);

		/// <summary>
		/// A text of the label module: the wording or the conversion table "value=text|value=text".
		/// </summary>
		void ShowLabel(enumLabelModuleObserverType type, string text);

		void ShowReadOnly(bool readOnly);
	}

	/// <summary>
	/// The binding of a Base control to its variable. It registers the observers with the component
	/// manager (and removes them on Dispose), keeps what they report (value, validity, handling,
	/// to-be-written state) and writes the value the user entered through the variable writer of the
	/// parent chain: when the input is finished, or only when the container writes its displays
	/// (Manual), or never (None). Updates from other threads are moved to the control's thread.
	/// </summary>
	internal class BaseVariableBinding : IDisposable
	{
		private Control m_Control;
		private IBaseBoundControl m_View;
		private IXPComponentManager m_ComponentManager = null;
		private IBaseDisplayManager m_DisplayManager = null;
		private ObserverCallbackHelper m_ObserverCallbackHelper;
		private ArrayList m_SdkIdList = new ArrayList();
		// Id of each value observer -> the variable it observes.
		private Hashtable m_ObservedVariables = new Hashtable();
		private Color m_DefForeColor;

		private object m_Value = null;
		private object m_NewValue = null;
		private bool m_Changed = false;
		private bool m_Updating = false;
		private bool m_Valid = true;
		// -1 until the first handling is reported, which is always applied.
		private int m_SDKHandling = -1;
		private enumHandling m_Handling = enumHandling.ReadWrite;

		public event DelegateOnChanged OnChanged;

		public BaseVariableBinding(Control control, IBaseBoundControl view)
		{
			m_Control = control;
			m_View = view;
			m_ObserverCallbackHelper = new ObserverCallbackHelper(new OnObserverUpdateDelegate(OnObserverUpdate), new OnLabelObserverUpdateDelegate(OnLabelObserverUpdate));
			VariableName = "";
			AccessType = enumSDKAccessType.ReadWrite;
			Scope = "GLOBAL";
			UseValidity = true;
			UseHandling = true;
			LabelUsage = enumSDKLabelUsage.Text;
			WriteValueMode = enumWriteValueMode.UseContainerSetting;
		}

		public void Dispose()
		{
			if (m_ComponentManager != null)
			{
				foreach (string id in m_SdkIdList)
					m_ComponentManager.RemoveComponent(id);
			}
			m_ObserverCallbackHelper.Dispose();
			m_ComponentManager = null;
			m_DisplayManager = null;
		}

		#region Properties
		public string VariableName { get; set; }
		public enumSDKAccessType AccessType { get; set; }
		public string Scope { get; set; }
		public bool UseValidity { get; set; }
		public bool UseHandling { get; set; }
		public bool ShowToBeWrittenState { get; set; }
		public enumSDKLabelUsage LabelUsage { get; set; }
		public enumWriteValueMode WriteValueMode { get; set; }

		public enumHandling Handling
		{
			get { return m_Handling; }
			set
			{
				m_Handling = value;
				m_View.ShowReadOnly(value == enumHandling.ReadOnly);
			}
		}

		/// <summary>
		/// The value the user entered and not yet written, else the last value reported by the SDK.
		/// </summary>
		public object CurrentValue
		{
			get { return m_Changed ? m_NewValue : m_Value; }
		}

		public bool Changed
		{
			get { return m_Changed; }
		}

		/// <summary>
		/// The name of the display the control is on, "" outside of one.
		/// </summary>
		public string DisplayName
		{
			get
			{
				Control parent = m_Control.Parent;
				while (parent != null && !(parent is BaseDisplayControl))
					parent = parent.Parent;
				return parent == null ? "" : ((BaseDisplayControl)parent).DisplayName;
			}
		}
		#endregion

		#region Observers
		/// <summary>
		/// Stores the managers at the first call and returns true; later calls are ignored, so no
		/// observer is registered twice.
		/// </summary>
		public bool Initialize(IXPComponentManager componentmanager, IBaseDisplayManager displaymanager)
		{
			if (m_ComponentManager != null || componentmanager == null)
				return false;
			m_ComponentManager = componentmanager;
			m_DisplayManager = displaymanager;
			m_DefForeColor = m_Control.ForeColor;
			return true;
		}

		/// <summary>
		/// Observes the value of a variable; for the bound variable also its validity, handling and
		/// to-be-written state.
		/// </summary>
		public void ObserveValue(string variablename)
		{
			if (variablename == "")
				return;
			int iObsId = SDKComponentObserverDesc.GetNextId();
			enumSDKStdAttributeObserver[] obs = (variablename != VariableName) ? new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.standard_Value }
				: new enumSDKStdAttributeObserver[] { enumSDKStdAttributeObserver.standard_Value, enumSDKStdAttributeObserver.standard_Validity,
					enumSDKStdAttributeObserver.sdkHandlingData, enumSDKStdAttributeObserver.standard_StatusToBeWritten };
			m_ObservedVariables[iObsId] = variablename;
			AddObserver(iObsId, new CWSingleObserver(AccessType, variablename, m_ObserverCallbackHelper, iObsId, obs));
		}

		public void ObserveLabel(enumLabelModuleObserverType type)
		{
			if (VariableName == "")
				return;
			int iObsId = SDKComponentObserverDesc.GetNextId();
			AddObserver(iObsId, new CWLabelModuleObserver(AccessType, Scope, VariableName, m_ObserverCallbackHelper, iObsId, type));
		}

		/// <summary>
		/// The text the control shows for its variable, as LabelUsage says: as its tooltip, not at all
		/// (None), or shown by the control.
		/// </summary>
		public void ObserveCaption(enumLabelModuleObserverType type)
		{
			if ((LabelUsage & enumSDKLabelUsage.Tooltip) != 0)
				ObserveLabel(enumLabelModuleObserverType.LMO_TOOLTIP);
			else if (LabelUsage != enumSDKLabelUsage.None)
				ObserveLabel(type);
		}

		private void AddObserver(int iObsId, IXPComponent comp)
		{
			m_SdkIdList.Add(iObsId.ToString());
			m_ComponentManager.AddComponent(iObsId.ToString(), comp);
		}

		private void OnObserverUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
		{
			if (!m_Control.IsDisposed)
			{
				if (m_Control.InvokeRequired)
					m_Control.BeginInvoke(new OnObserverUpdateDelegate(DoOnUpdate), iVariable, enObserver, newValue);
				else
					DoOnUpdate(iVariable, enObserver, newValue);
			}
		}

		private void DoOnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
		{
			string variablename = m_ObservedVariables[iVariable] as string;
			if (variablename == null)
				return;
			switch (enObserver)
			{
				case enumSDKStdAttributeObserver.standard_Value:
					if (variablename != VariableName)
					{
						m_View.ShowValue(variablename, newValue);
					}
					else
					{
						m_Value = newValue;
						// A value the user entered stays shown until it is written or discarded.
						if (!m_Changed)
							Show(newValue);
					}
					break;
				case enumSDKStdAttributeObserver.standard_Validity:
					// Visibility follows changes only, so a control that the display hides itself
					// stays hidden while the variable stays valid.
					if (m_Valid != Convert.ToBoolean(newValue))
					{
						m_Valid = !m_Valid;
						if (UseValidity)
							UpdateVisible();
					}
					break;
				case enumSDKStdAttributeObserver.sdkHandlingData:
					if (m_SDKHandling != Convert.ToInt32(newValue))
					{
						bool invisiblechanged = (m_SDKHandling == 2) != (Convert.ToInt32(newValue) == 2);
						m_SDKHandling = Convert.ToInt32(newValue);
						if (UseHandling)
						{
							Handling = (m_SDKHandling == 1) ? enumHandling.ReadOnly : enumHandling.ReadWrite;
							if (invisiblechanged)
								UpdateVisible();
						}
					}
					break;
				case enumSDKStdAttributeObserver.standard_StatusToBeWritten:
					if (ShowToBeWrittenState)
					{
						if ((enumSDKObserverStatusType)newValue == enumSDKObserverStatusType.SDKObserver_StatusToBeWritten_Colored)
							m_Control.ForeColor = CConsts.CCOLOR_TOBEWRITTEN;
						else
							m_Control.ForeColor = m_DefForeColor;
					}
					break;
			}
		}

		private void OnLabelObserverUpdate(int iVariable, enumLabelModuleObserverType enObserver, object newValue)
		{
			if (!m_Control.IsDisposed)
			{
				if (m_Control.InvokeRequired)
					m_Control.BeginInvoke(new OnLabelObserverUpdateDelegate(DoOnUpdateLabelModule), iVariable, enObserver, newValue);
				else
					DoOnUpdateLabelModule(iVariable, enObserver, newValue);
			}
		}

		private void DoOnUpdateLabelModule(int iVariable, enumLabelModuleObserverType enObserver, object newValue)
		{
			if (enObserver == enumLabelModuleObserverType.LMO_TOOLTIP)
			{
				if (m_DisplayManager != null)
					m_DisplayManager.SetTooltip(m_Control, (string)newValue);
			}
			else
			{
				m_View.ShowLabel(enObserver, (string)newValue);
			}
		}

		/// <summary>
		/// Hidden while the variable is invalid (UseValidity) or its handling is invisible (UseHandling).
		/// </summary>
		private void UpdateVisible()
		{
			m_Control.Visible = (!UseValidity || m_Valid) && !(UseHandling && m_SDKHandling == 2);
		}

		private void Show(object value)
		{
			m_Updating = true;
			try
			{
				m_View.ShowValue(VariableName, value);
			}
			finally
			{
				m_Updating = false;
			}
		}
		#endregion

		#region Writing
		/// <summary>
		/// The user entered newvalue. It is written at once when finished is true, unless the mode keeps
		/// it for the container (Manual); in mode None nothing is taken. Values the binding shows itself,
		/// any input before the control is initialized and the input of a control bound to no variable
		/// are not user input.
		/// </summary>
		public void UserInput(object newvalue, bool finished)
		{
			if (m_Updating || m_ComponentManager == null || VariableName == "" || Mode == enumWriteValueMode.None)
				return;
			m_NewValue = newvalue;
			if (!m_Changed)
			{
				m_Changed = true;
				RaiseOnChanged(true);
			}
			if (finished)
				Commit();
		}

		/// <summary>
		/// The user has finished the input: it is written unless the mode keeps it for the container.
		/// </summary>
		public void Commit()
		{
			if (m_Changed && Mode != enumWriteValueMode.Manual)
				WriteValue();
		}

		/// <summary>
		/// Writes the entered value; true when there is none or the writer took it. After the write the
		/// control shows the variable's value again.
		/// </summary>
		public bool WriteValue()
		{
			if (!m_Changed)
				return true;
			bool ret = WriteTo(VariableName, m_NewValue);
			if (ret)
			{
				m_Changed = false;
				m_NewValue = null;
				Show(m_Value);
				RaiseOnChanged(false);
			}
			return ret;
		}

		public bool WriteTo(string variablename, object value)
		{
			IBaseVariableWriter writer = CToolFunctions.GetVariableWriter(m_Control.Parent);
			return writer != null && writer.WriteVariable(AccessType, DisplayName, variablename, value);
		}

		/// <summary>
		/// Drops the entered value and shows the variable's value again; false when there was none.
		/// </summary>
		public bool DiscardUnsavedChanges()
		{
			if (!m_Changed)
				return false;
			m_Changed = false;
			m_NewValue = null;
			Show(m_Value);
			RaiseOnChanged(false);
			return true;
		}

		/// <summary>
		/// WriteValueMode, with UseContainerSetting resolved to the container's DefaultWriteValueMode.
		/// </summary>
		private enumWriteValueMode Mode
		{
			get
			{
				if (WriteValueMode != enumWriteValueMode.UseContainerSetting)
					return WriteValueMode;
				FDTBaseContainerControl container = CToolFunctions.GetVariableWriter(m_Control.Parent) as FDTBaseContainerControl;
				return (container != null) ? container.DefaultWriteValueMode : enumWriteValueMode.AutoWrite;
			}
		}

		private void RaiseOnChanged(bool changeflag)
		{
			DelegateOnChanged dlgt = OnChanged;
			if (dlgt != null)
				dlgt(m_Control, changeflag);
		}
		#endregion

		#region Lock
		public void Lock()
		{
			m_Control.Enabled = false;
		}

		/// <summary>
		/// Enables the control again as far as its handling allows.
		/// </summary>
		public void Unlock()
		{
			m_Control.Enabled = true;
			m_View.ShowReadOnly(m_Handling == enumHandling.ReadOnly);
		}
		#endregion
	}
}
