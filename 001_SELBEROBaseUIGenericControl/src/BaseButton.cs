using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWGenericSDKModule;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Button bound to one SDK variable: its text is the wording of the variable, and a click writes 1 to
	/// the variable, which starts the command the business object attaches to it. UseHandling false keeps
	/// its enabled state to the display's code instead of the variable's handling.
	/// </summary>
	[ComVisible(false)]
	public class BaseButton : System.Windows.Forms.Button, IBaseVariableManager, IBaseVariable, IBaseBoundControl
	{
		private System.ComponentModel.Container components = null;
		private BaseVariableBinding m_Binding;
		private Color m_ReadOnlyColor = Color.Empty;
		private Color m_ValueColor = Color.Empty;

		public BaseButton()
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
		public Color ReadOnlyColor
		{
			get { return m_ReadOnlyColor; }
			set { m_ReadOnlyColor = value; }
		}

		/// <summary>
		/// Back colour while the variable can be written; Color.Empty keeps the colour.
		/// </summary>
		public Color ValueColor
		{
			get { return m_ValueColor; }
			set { m_ValueColor = value; }
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			// Without a variable name the click only raises Click and nothing is written. Every
			// click writes 1 again, even when the variable already holds 1.
			if (VariableName != "")
				m_Binding.WriteTo(VariableName, 1);
		}

		#region IBaseBoundControl Members
		/// <summary>
		/// The button shows no value; only its wording and read-only state follow the variable.
		/// </summary>
		void IBaseBoundControl.ShowValue(string variablename, object value)
		{
		}

		void IBaseBoundControl.ShowLabel(enumLabelModuleObserverType type, string text)
		{
			Text = text;
		}

		void IBaseBoundControl.ShowReadOnly(bool readOnly)
		{
			// An empty colour never changes BackColor. If only ReadOnlyColor is set, that colour
			// stays after the variable turns writable again, because there is no ValueColor to
			// switch back to.
			Color color = readOnly ? m_ReadOnlyColor : m_ValueColor;
			Enabled = !readOnly;
			if (!color.IsEmpty)
				BackColor = color;
		}
		#endregion

		#region IBaseVariableManager Members
		void IBaseVariableManager.OnConnectionStatusChange(SDKTYPELIBLib.enumSDKConnectionState iStatus)
		{
		}

		void IBaseVariableManager.InitializeControl(IXPComponentManager componentmanager, IBaseDisplayManager displaymanager)
		{
			// Nothing is observed unless Initialize returns true, so the text and enabled state
			// stay as designed.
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

		/// <summary>
		/// The button holds no value of its own, so validation, GetValue and SetValue all report
		/// false.
		/// </summary>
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
			return false;
		}

		public bool SetValue(object value)
		{
			return false;
		}
		#endregion
	}
}
