using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWGenericSDKModule;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Numeric up-down bound to one SDK variable: shows its value within Minimum and Maximum and writes the
	/// value the user sets.
	/// </summary>
	[ComVisible(false)]
	public class BaseNumericUpDown : System.Windows.Forms.NumericUpDown, IBaseVariableManager, IBaseVariable, IBaseBoundControl
	{
		private System.ComponentModel.Container components = null;
		private BaseVariableBinding m_Binding;
		private Color m_ReadOnlyBackColor = Color.Empty;

		public BaseNumericUpDown()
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
		/// Back colour while the variable is read-only; Color.Empty keeps the colour.
		/// </summary>
		public Color ReadOnlyBackColor
		{
			get { return m_ReadOnlyBackColor; }
			set { m_ReadOnlyBackColor = value; }
		}

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			// Value is passed as a decimal. Values set by ShowValue or SetValue also raise
			// ValueChanged and reach UserInput.
			m_Binding.UserInput(Value, true);
		}

		#region IBaseBoundControl Members
		void IBaseBoundControl.ShowValue(string variablename, object value)
		{
			// Setting Value outside Minimum..Maximum throws, so the value is clamped first. With
			// 0..100, 150 shows 100 and -5 shows 0. Null becomes 0, and text that is not a number
			// throws a FormatException.
			Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToDecimal(value)));
		}

		void IBaseBoundControl.ShowLabel(enumLabelModuleObserverType type, string text)
		{
		}

		void IBaseBoundControl.ShowReadOnly(bool readOnly)
		{
			Enabled = !readOnly;
			if (!m_ReadOnlyBackColor.IsEmpty)
				BackColor = readOnly ? m_ReadOnlyBackColor : SystemColors.Window;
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
				// Only the value is observed; the control has no caption, so ShowLabel stays
				// empty.
				m_Binding.ObserveValue(VariableName);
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
			value = Value;
			return true;
		}

		public bool SetValue(object value)
		{
			// No clamping here. The value must lie within Minimum..Maximum, or setting Value
			// throws ArgumentOutOfRangeException.
			Value = Convert.ToDecimal(value);
			return true;
		}
		#endregion
	}
}
