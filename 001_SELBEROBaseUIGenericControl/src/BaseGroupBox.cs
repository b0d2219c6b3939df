using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWGenericSDKModule;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Group box whose caption is the wording of its variable. The displays reach only their direct
	/// children, so it passes writing, discarding, validating and locking on to the controls it holds.
	/// </summary>
	[ComVisible(false)]
	public class BaseGroupBox : System.Windows.Forms.GroupBox, IBaseVariableManager, IBaseVariable, IBaseBoundControl
	{
		private System.ComponentModel.Container components = null;
		private BaseVariableBinding m_Binding;
		private EnumBaseLabelType m_LabelType = EnumBaseLabelType.Label;

		public BaseGroupBox()
		{
			m_Binding = new BaseVariableBinding(this, this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_Binding.Dispose();
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		[DefaultValue(EnumBaseLabelType.Label)]
		public EnumBaseLabelType LabelType
		{
			get { return m_LabelType; }
			set { m_LabelType = value; }
		}

		#region IBaseBoundControl Members
		void IBaseBoundControl.ShowValue(string variablename, object value)
		{
		}

		void IBaseBoundControl.ShowLabel(enumLabelModuleObserverType type, string text)
		{
			Text = text;
		}

		void IBaseBoundControl.ShowReadOnly(bool readOnly)
		{
			Enabled = !readOnly;
		}
		#endregion

		#region IBaseVariableManager Members
		void IBaseVariableManager.OnConnectionStatusChange(SDKTYPELIBLib.enumSDKConnectionState iStatus)
		{
		}

		void IBaseVariableManager.InitializeControl(IXPComponentManager componentmanager, IBaseDisplayManager displaymanager)
		{
			if (m_Binding.Initialize(componentmanager, displaymanager))
			{
				m_Binding.ObserveCaption(enumLabelModuleObserverType.Observer_Wording);
			}
		}

		void IBaseVariableManager.Lock()
		{
			foreach (Control ctrl in Controls)
			{
				if (ctrl is IBaseVariableManager)
					((IBaseVariableManager)ctrl).Lock();
			}
		}

		void IBaseVariableManager.Unlock()
		{
			foreach (Control ctrl in Controls)
			{
				if (ctrl is IBaseVariableManager)
					((IBaseVariableManager)ctrl).Unlock();
			}
		}
		#endregion

		#region IBaseVariable Members
		[DefaultValue(true)]
		public bool UseHandling { get { return m_Binding.UseHandling; } set { m_Binding.UseHandling = value; } }

		[DefaultValue(enumHandling.ReadWrite)]
		public enumHandling Handling { get { return m_Binding.Handling; } set { m_Binding.Handling = value; } }

		public event DelegateOnChanged OnChanged { add { m_Binding.OnChanged += value; } remove { m_Binding.OnChanged -= value; } }

		/// <summary>
		/// Asks the controls in the box to check their values; true when one of them had something to check.
		/// </summary>
		public bool ValidateVariable()
		{
			bool ret = false;
			foreach (Control ctrl in Controls)
			{
				if (ctrl is IBaseVariable && ((IBaseVariable)ctrl).ValidateVariable()) ret = true;
			}
			return ret;
		}

		[DefaultValue("")]
		public string VariableName { get { return m_Binding.VariableName; } set { m_Binding.VariableName = value; } }

		public SDKTYPELIBLib.enumSDKAccessType AccessType { get { return m_Binding.AccessType; } set { m_Binding.AccessType = value; } }

		[DefaultValue(false)]
		public bool ShowToBeWrittenState { get { return m_Binding.ShowToBeWrittenState; } set { m_Binding.ShowToBeWrittenState = value; } }

		[DefaultValue(enumSDKLabelUsage.Text)]
		public enumSDKLabelUsage LabelUsage { get { return m_Binding.LabelUsage; } set { m_Binding.LabelUsage = value; } }

		[DefaultValue(enumWriteValueMode.UseContainerSetting)]
		public enumWriteValueMode WriteValueMode { get { return m_Binding.WriteValueMode; } set { m_Binding.WriteValueMode = value; } }

		/// <summary>
		/// Writes the values of the controls in the box; true when all of them succeeded.
		/// </summary>
		public bool WriteValue()
		{
			bool ret = true;
			foreach (Control ctrl in Controls)
			{
				if (ctrl is IBaseVariable && !((IBaseVariable)ctrl).WriteValue()) ret = false;
			}
			return ret;
		}

		[DefaultValue(true)]
		public bool UseValidity { get { return m_Binding.UseValidity; } set { m_Binding.UseValidity = value; } }

		/// <summary>
		/// Discards the entered values of the controls in the box; true when one of them had one.
		/// </summary>
		public bool DiscardUnsavedChanges()
		{
			bool ret = false;
			foreach (Control ctrl in Controls)
			{
				if (ctrl is IBaseVariable && ((IBaseVariable)ctrl).DiscardUnsavedChanges()) ret = true;
			}
			return ret;
		}

		public bool GetValue(ref object value)
		{
			return false;
		}

		public bool SetValue(object value)
		{
			return false;
		}
		#endregion
	}
}
