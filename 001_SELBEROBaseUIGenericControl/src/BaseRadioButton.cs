using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWGenericSDKModule;
using SELBERO.BaseUI.General;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Radio button bound to one SDK variable: checked while the variable has the value CheckValue, and
	/// checking it writes CheckValue. Its text is the entry for CheckValue in the variable's enumeration.
	/// </summary>
	[ComVisible(false)]
	public class BaseRadioButton : System.Windows.Forms.RadioButton, IBaseVariableManager, IBaseVariable, IBaseBoundControl
	{
		private System.ComponentModel.Container components = null;
		private BaseVariableBinding m_Binding;
		private int m_CheckValue = 0;
		private EnumBaseLabelType m_LabelType = EnumBaseLabelType.Label;

		public BaseRadioButton()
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

		/// <summary>
		/// The value of the variable this button stands for.
		/// </summary>
		[DefaultValue(0)]
		public int CheckValue
		{
			get { return m_CheckValue; }
			set { m_CheckValue = value; }
		}

		[DefaultValue(EnumBaseLabelType.Label)]
		public EnumBaseLabelType LabelType
		{
			get { return m_LabelType; }
			set { m_LabelType = value; }
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			// Only checking writes. The button unchecked by another in its group writes nothing,
			// so the group writes just the chosen CheckValue.
			if (Checked)
				m_Binding.UserInput(m_CheckValue, true);
		}

		#region IBaseBoundControl Members
		void IBaseBoundControl.ShowValue(string variablename, object value)
		{
			// Compared as text: 2, "2" and 2L match CheckValue 2, but "2.0" does not. Checking
			// here raises OnCheckedChanged, so the shown value also reaches UserInput.
			Checked = Convert.ToString(value) == m_CheckValue.ToString();
		}

		void IBaseBoundControl.ShowLabel(enumLabelModuleObserverType type, string text)
		{
			// With "0=Off|1=On" and CheckValue 1 the text becomes "On". The last matching entry
			// wins; with no match, Text stays as it was.
			while (text != "")
			{
				string item = CToolFunctions.NextString(ref text, "|");
				if (CToolFunctions.NextString(ref item, "=") == m_CheckValue.ToString())
					Text = item;
			}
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
				m_Binding.ObserveValue(VariableName);
				m_Binding.ObserveCaption(enumLabelModuleObserverType.Observer_ConversionTable);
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
			// When unchecked, value is left untouched and false is returned.
			if (Checked)
				value = m_CheckValue;
			return Checked;
		}

		/// <summary>
		/// Checks the button, as if the user had, when value is CheckValue.
		/// </summary>
		public bool SetValue(object value)
		{
			// Any other value never unchecks the button; the return value is whether it is checked
			// now.
			if (Convert.ToString(value) == m_CheckValue.ToString())
				Checked = true;
			return Checked;
		}
		#endregion
	}
}
