using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWGenericSDKModule;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Check box bound to one SDK variable: checked while the variable is not 0, and the user's check
	/// writes 1 or 0. Its text is the wording of the variable.
	/// </summary>
	[ComVisible(false)]
	public class BaseCheckBox : System.Windows.Forms.CheckBox, IBaseVariableManager, IBaseVariable, IBaseBoundControl
	{
		private System.ComponentModel.Container components = null;
		private BaseVariableBinding m_Binding;

		public BaseCheckBox()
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

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			// Setting Checked from ShowValue or SetValue also lands here, so a value shown from
			// the variable is passed to UserInput too, as the int 1 or 0.
			m_Binding.UserInput(Checked ? 1 : 0, true);
		}

		#region IBaseBoundControl Members
		void IBaseBoundControl.ShowValue(string variablename, object value)
		{
			Checked = IsSet(value);
		}

		void IBaseBoundControl.ShowLabel(enumLabelModuleObserverType type, string text)
		{
			Text = text;
		}

		void IBaseBoundControl.ShowReadOnly(bool readOnly)
		{
			Enabled = !readOnly;
		}

		/// <summary>
		/// A bool is taken as it is. Anything else is read as a whole number: "1" or "-3" is set,
		/// while "0", "1.5", "True" as text, "" and null are not set.
		/// </summary>
		private static bool IsSet(object value)
		{
			long number;
			if (value is bool)
				return (bool)value;
			return long.TryParse(Convert.ToString(value), out number) && number != 0;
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
				m_Binding.ObserveValue(VariableName);
				m_Binding.ObserveCaption(enumLabelModuleObserverType.Observer_Wording);
			}
		}

		void IBaseVariableManager.Lock() { m_Binding.Lock(); }
		void IBaseVariableManager.Unlock() { m_Binding.Unlock(); }
		#endregion

		#region IBaseVariable Members
		[DefaultValue(true)]
		public bool UseHandling { get { return m_Binding.UseHandling; } set { m_Binding.UseHandling = value; } }

		[DefaultValue(enumHandling.ReadWrite)]
		public enumHandling Handling { get { return m_Binding.Handling; } set { m_Binding.Handling = value; } }

		public event DelegateOnChanged OnChanged { add { m_Binding.OnChanged += value; } remove { m_Binding.OnChanged -= value; } }

		public bool ValidateVariable() { return false; }

		[DefaultValue("")]
		public string VariableName { get { return m_Binding.VariableName; } set { m_Binding.VariableName = value; } }

		public SDKTYPELIBLib.enumSDKAccessType AccessType { get { return m_Binding.AccessType; } set { m_Binding.AccessType = value; } }

		[DefaultValue(false)]
		public bool ShowToBeWrittenState { get { return m_Binding.ShowToBeWrittenState; } set { m_Binding.ShowToBeWrittenState = value; } }

		[DefaultValue(enumSDKLabelUsage.Text)]
		public enumSDKLabelUsage LabelUsage { get { return m_Binding.LabelUsage; } set { m_Binding.LabelUsage = value; } }

		[DefaultValue(enumWriteValueMode.UseContainerSetting)]
		public enumWriteValueMode WriteValueMode { get { return m_Binding.WriteValueMode; } set { m_Binding.WriteValueMode = value; } }

		public bool WriteValue() { return m_Binding.WriteValue(); }

		[DefaultValue(true)]
		public bool UseValidity { get { return m_Binding.UseValidity; } set { m_Binding.UseValidity = value; } }

		public bool DiscardUnsavedChanges() { return m_Binding.DiscardUnsavedChanges(); }

		public bool GetValue(ref object value)
		{
			// Uses the same int 1 or 0 that a user's check passes to UserInput.
			value = Checked ? 1 : 0;
			return true;
		}

		public bool SetValue(object value)
		{
			Checked = IsSet(value);
			return true;
		}
		#endregion
	}
}
