using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWGenericSDKModule;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Picture box bound to one SDK variable whose value is the name of an image file; it shows that image.
	/// </summary>
	[ComVisible(false)]
	public class BasePictureBox : System.Windows.Forms.PictureBox, IBaseVariableManager, IBaseVariable, IBaseBoundControl
	{
		private System.ComponentModel.Container components = null;
		private BaseVariableBinding m_Binding;

		public BasePictureBox()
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

		private void ShowImage(string filename)
		{
			// The file is read into memory, so it is not kept open.
			Image = File.Exists(filename) ? Image.FromStream(new MemoryStream(File.ReadAllBytes(filename))) : null;
		}

		#region IBaseBoundControl Members
		void IBaseBoundControl.ShowValue(string variablename, object value)
		{
			// A null value becomes "" and clears the picture.
			ShowImage(Convert.ToString(value));
		}

		void IBaseBoundControl.ShowLabel(enumLabelModuleObserverType type, string text)
		{
		}

		/// <summary>
		/// A picture takes no input, so read-only changes nothing.
		/// </summary>
		void IBaseBoundControl.ShowReadOnly(bool readOnly)
		{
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
			// The file name is not kept, so there is no value to return.
			return false;
		}

		/// <summary>
		/// Shows the image file named by value.
		/// </summary>
		public bool SetValue(object value)
		{
			// Only changes the picture; nothing is passed to the binding or written.
			ShowImage(Convert.ToString(value));
			return true;
		}
		#endregion
	}
}
