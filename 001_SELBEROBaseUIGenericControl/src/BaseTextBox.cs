using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWGenericSDKModule;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Text box bound to one SDK variable: shows its value and writes the text the user entered when he
	/// leaves the box or presses Enter. With ValidationVariableName the business object checks the text
	/// first and may send a corrected value back.
	/// </summary>
	[ComVisible(false)]
	public class BaseTextBox : System.Windows.Forms.TextBox, IBaseVariableManager, IBaseVariable, IBaseBoundControl
	{
		private System.ComponentModel.Container components = null;
		private BaseVariableBinding m_Binding;
		private string m_ValidCharacters = "";
		private string m_ValidationVariableName = "";

		public BaseTextBox()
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
		/// The characters the user may type; "" allows all.
		/// </summary>
		[DefaultValue("")]
		public string ValidCharacters
		{
			get { return m_ValidCharacters; }
			set { m_ValidCharacters = value; }
		}

		/// <summary>
		/// The variable through which the business object checks the entered text:
		/// "display:variable=text" is written to it, "UPDATE:variable=value" comes back as a correction.
		/// </summary>
		[DefaultValue("")]
		public string ValidationVariableName
		{
			get { return m_ValidationVariableName; }
			set { m_ValidationVariableName = value; }
		}

		#region User input
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (m_ValidCharacters != "" && !char.IsControl(e.KeyChar) && m_ValidCharacters.IndexOf(e.KeyChar) < 0)
				e.Handled = true;
			else if (e.KeyChar == '\r' && !Multiline)
			{
				CommitText();
				e.Handled = true;
			}
			base.OnKeyPress(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			m_Binding.UserInput(Text, false);
		}

		protected override void OnValidated(EventArgs e)
		{
			base.OnValidated(e);
			CommitText();
		}

		private void CommitText()
		{
			ValidateVariable();
			m_Binding.Commit();
		}
		#endregion

		#region IBaseBoundControl Members
		void IBaseBoundControl.ShowValue(string variablename, object value)
		{
			string text = Convert.ToString(value);
			if (variablename == VariableName)
			{
				Text = text;
			}
			else if (m_Binding.Changed && text.StartsWith("UPDATE:" + VariableName + "="))
			{
				// The business object corrected the text being validated; the correction is written.
				Text = text.Substring(("UPDATE:" + VariableName + "=").Length);
				m_Binding.Commit();
			}
		}

		void IBaseBoundControl.ShowLabel(enumLabelModuleObserverType type, string text)
		{
		}

		void IBaseBoundControl.ShowReadOnly(bool readOnly)
		{
			ReadOnly = readOnly;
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
				m_Binding.ObserveValue(m_ValidationVariableName);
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

		/// <summary>
		/// Sends an entered text to the validation variable; false when there is nothing to check.
		/// </summary>
		public bool ValidateVariable()
		{
			if (m_ValidationVariableName == "" || !m_Binding.Changed)
				return false;
			return m_Binding.WriteTo(m_ValidationVariableName, m_Binding.DisplayName + ":" + VariableName + "=" + Text);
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

		public bool WriteValue() { return m_Binding.WriteValue(); }

		[DefaultValue(true)]
		public bool UseValidity { get { return m_Binding.UseValidity; } set { m_Binding.UseValidity = value; } }

		public bool DiscardUnsavedChanges() { return m_Binding.DiscardUnsavedChanges(); }

		public bool GetValue(ref object value)
		{
			value = Text;
			return true;
		}

		/// <summary>
		/// Enters the value as if the user had typed it.
		/// </summary>
		public bool SetValue(object value)
		{
			Text = Convert.ToString(value);
			CommitText();
			return true;
		}
		#endregion
	}
}
