using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWGenericSDKModule;
using SELBERO.BaseUI;
using SELBERO.DTM.General;
using SDKTYPELIBLib;

namespace SELBERO.PF.VDM2000.UI.Controls
{
	/// <summary>
	/// Button with lock symbol
	/// </summary>
	[ComVisible(false)]
	public class ctrlButtonLock : UserControl, IBaseVariableManager, IXPObserverCallback, IBaseVariable
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Both pictures sit at the same location. Whichever is brought to the front shows the lock
		/// state.
		/// </summary>
		private System.Windows.Forms.PictureBox picData0;
		private System.Windows.Forms.PictureBox picData1;
		/// <summary>
		/// Null means InitializeControl has not run yet. This guards against subscribing twice.
		/// </summary>
		private IXPComponentManager m_ComponentManager = null;
		private IBaseDisplayManager m_DisplayManager;
		private bool m_UseValidity = true;
		private int m_Value;
		private string m_SDKVariable = "";
		private int m_SDKVariableId;
		private SDKTYPELIBLib.enumSDKAccessType m_SDKAccessType = SDKTYPELIBLib.enumSDKAccessType.SDKACCESS_READ;
		private string m_Scope = "GLOBAL";

		/// <summary>
		/// Standard constructor
		/// </summary>
		public ctrlButtonLock()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Do the needed cleanup actions when component is disposed
		/// </summary>
		/// <param name="disposing">Indicator if disposing is needed</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// References are dropped even on the finalizer path.
			m_ComponentManager = null;
			m_DisplayManager = null;
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlButtonLock));
			this.picData0 = new System.Windows.Forms.PictureBox();
			this.picData1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.picData0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picData1)).BeginInit();
			this.SuspendLayout();
			// 
			// picData0
			// 
			this.picData0.Image = ((System.Drawing.Image)(resources.GetObject("picData0.Image")));
			this.picData0.Location = new System.Drawing.Point(0, 0);
			this.picData0.Name = "picData0";
			this.picData0.Size = new System.Drawing.Size(75, 42);
			this.picData0.TabIndex = 4;
			this.picData0.TabStop = false;
			// 
			// picData1
			// 
			this.picData1.Image = ((System.Drawing.Image)(resources.GetObject("picData1.Image")));
			this.picData1.Location = new System.Drawing.Point(0, 0);
			this.picData1.Name = "picData1";
			this.picData1.Size = new System.Drawing.Size(75, 42);
			this.picData1.TabIndex = 6;
			this.picData1.TabStop = false;
			// 
			// ctrlButtonLock
			// 
			this.Controls.Add(this.picData1);
			this.Controls.Add(this.picData0);
			this.Name = "ctrlButtonLock";
			this.Size = new System.Drawing.Size(77, 44);
			((System.ComponentModel.ISupportInitialize)(this.picData0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picData1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		#region StdVariable

		#region Unused implementation

		/// <summary>
		/// Connection has changed
		/// </summary>
		/// <param name="iStatus">New status</param>
		void IBaseVariableManager.OnConnectionStatusChange(SDKTYPELIBLib.enumSDKConnectionState iStatus)
		{
		}

		/// <summary>
		/// Locks this instance. No updates are done if locked.
		/// </summary>
		void IBaseVariableManager.Lock()
		{
		}

		/// <summary>
		/// Unlocks this instance. Updates are done if unlocked.
		/// </summary>
		void IBaseVariableManager.Unlock()
		{
		}

		/// <summary>
		/// Gets or sets the write value mode.
		/// </summary>
		/// <value>The write value mode.</value>
		[DefaultValue(SELBERO.BaseUI.enumWriteValueMode.WriteValueTaskListIndex)]
		public SELBERO.BaseUI.enumWriteValueMode WriteValueMode
		{
			get
			{
				return enumWriteValueMode.WriteValueTaskListIndex;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the default to be written flag.
		/// </summary>
		/// <value><c>true</c> if the value should be written as default value; otherwise, <c>false</c>.</value>
		[DefaultValue(false)]
		public bool ShowToBeWrittenState
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		/// <summary>
		/// Initializes the control with the ComponentManager.
		/// </summary>
		/// <param name="componentmanager">SDK component manager</param>
		/// <param name="displaymanager">Display manager</param>
		void IBaseVariableManager.InitializeControl(IXPComponentManager componentmanager, IBaseDisplayManager displaymanager)
		{
			// Only the first call takes effect. Later calls are ignored, so the observer is never
			// registered twice.
			if (m_ComponentManager == null)
			{
				m_ComponentManager = componentmanager;
				m_DisplayManager = displaymanager;
				// An empty variable name means no observer is registered and Value never follows
				// the device.
				if (m_SDKVariable != "")
				{
					// A fresh id identifies this subscription in callbacks and serves as the
					// component key.
					m_SDKVariableId = SELBERO.BaseUI.GenericControl.SDKComponentObserverDesc.GetNextId();
					m_ComponentManager.AddComponent(m_SDKVariableId.ToString(), new CWSingleObserver(m_SDKAccessType, m_SDKVariable, this, m_SDKVariableId, enumSDKStdAttributeObserver.SDKOBSERVE_VALUE));
				}
			}
		}

		/// <summary>
		/// Updates the content of the update.
		/// </summary>
		private delegate void DoOnUpdateDelegate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue);

		/// <summary>
		/// Updates the content of the specified observed variable.
		/// </summary>
		/// <param name="iVariable">Variable id</param>
		/// <param name="enObserver">Observer type</param>
		/// <param name="newValue">New value</param>
		private void DoOnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			switch (enObserver)
			{
				case enumSDKStdAttributeObserver.SDKOBSERVE_VALUE:
					{
						// Callbacks for other ids are ignored.
						if (iVariable == m_SDKVariableId)
						{
							// Routed through the Value setter, which changes the picture order and
							// so must run on the UI thread.
							Value = ToolFunctions.ToInt(newValue);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Update the content of the specified observed variable.
		/// </summary>
		/// <param name="iVariable">Variable id</param>
		/// <param name="enObserver">Observer type</param>
		/// <param name="newValue">New value</param>
		void IXPObserverCallback.OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			// A disposed control must not be touched.
			if (!this.IsDisposed)
			{
				// Off the UI thread, the update is queued with BeginInvoke without blocking the
				// caller.
				if (this.InvokeRequired)
				{
					this.BeginInvoke(new DoOnUpdateDelegate(DoOnUpdate), new object[] { iVariable, enObserver, newValue });
				}
				else
				{
					DoOnUpdate(iVariable, enObserver, newValue);
				}
			}
		}

		/// <summary>Notify that the inner value has changed</summary>
		event SELBERO.BaseUI.DelegateOnChanged IBaseVariable.OnChanged
		{
			// Handlers are discarded, so this control never notifies the container of changes.
			add
			{
			}
			remove
			{
			}
		}

		/// <summary>Use validation for this variable. A valid value is needed for executing the container function "WriteShownValues".</summary>
		[DefaultValue(true)]
		public bool UseHandling
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		/// <summary>Use handling for this variable. A function can be written for specified command values.</summary>
		[DefaultValue(SELBERO.BaseUI.enumHandling.Disabled)]
		public SELBERO.BaseUI.enumHandling Handling
		{
			get
			{
				return enumHandling.Disabled;
			}
			set
			{
			}
		}

		/// <summary>Validate variable.</summary>
		public bool ValidateVariable()
		{
			//Nothing to do
			return false;
		}

		#endregion

		/// <summary>
		/// Gets/sets the variable name.
		/// </summary>
		/// <value>The name of the variable.</value>
		[DefaultValue("")]
		public string VariableName
		{
			get
			{
				return m_SDKVariable;
			}
			set
			{
				m_SDKVariable = value;
			}
		}

		/// <summary>
		/// Gets/sets the type of the access.
		/// </summary>
		/// <value>The type of the access.</value>
		[DefaultValue(SDKTYPELIBLib.enumSDKAccessType.SDKACCESS_READ)]
		public SDKTYPELIBLib.enumSDKAccessType AccessType
		{
			get
			{
				return m_SDKAccessType;
			}
			set
			{
				m_SDKAccessType = value;
			}
		}

		/// <summary>
		/// Gets/sets the display mode.
		/// </summary>
		/// <value>The display mode.</value>
		[DefaultValue(false)]
		public bool ShowStatus
		{
			get
			{
				return false;
			}
			set
			{
				//Nothing to do
			}
		}

		/// <summary>
		/// Gets/sets the label usage.
		/// </summary>
		/// <value>The label usage.</value>
		[DefaultValue(SELBERO.BaseUI.enumSDKLabelUsage.SDKLABEL_USAGE_NOTHING)]
		public SELBERO.BaseUI.enumSDKLabelUsage LabelUsage
		{
			get
			{
				return SELBERO.BaseUI.enumSDKLabelUsage.SDKLABEL_USAGE_NOTHING;
			}
			set
			{
				//Nothing to do
			}
		}

		/// <summary>
		/// Gets/sets auto write.
		/// </summary>
		/// <value>The auto write flag.</value>
		[DefaultValue(true)]
		public bool AutoWrite
		{
			get
			{
				return true;
			}
			set
			{
				//Nothing to do
			}
		}

		/// <summary>
		/// Writes the value into the SDK variable
		/// </summary>
		public bool WriteValue()
		{
			//Nothing to do
			return true;
		}

		#endregion


		#region IBaseVariable Members

		/// <summary>
		/// Gets or sets a value indicating whether [use validity].
		/// </summary>
		/// <value><c>true</c> if [use validity]; otherwise, <c>false</c>.</value>
		[DefaultValue(true)]
		public bool UseValidity
		{
			get
			{
				return m_UseValidity;
			}
			set
			{
				m_UseValidity = value;
			}
		}

		/// <summary>Discard the changes made to this variable (invalid or condition failed (not implemented))</summary>
		/// <returns>Return true if the value could be discarded</returns>
		public bool DiscardUnsavedChanges()
		{
			//Nothing to do
			return false;
		}

		/// <summary>
		/// Returns the gui value of the variable, used in the automatic write function
		/// </summary>
		/// <param name="value"></param>
		/// <returns>Value has been set</returns>
		public bool GetValue(ref object value)
		{
			//Nothing to do
			return false;
		}

		/// <summary>
		/// Sets the value to the variable, not used in the automatic read function
		/// </summary>
		/// <param name="value"></param>	
		/// <returns>Value has been set</returns>
		public bool SetValue(object value)
		{
			//Nothing to do
			return false;
		}

		/// <summary>
		/// Gets or sets the scope.
		/// </summary>
		/// <value>The scope.</value>
		[DefaultValue("GLOBAL")]
		public string Scope
		{
			get
			{
				return m_Scope;
			}
			set
			{
				m_Scope = value;
			}
		}

		/// <summary>
		/// Gets the current value.
		/// </summary>
		/// <value>The value.</value>
		[DefaultValue(0)]
		public int Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
				int Index = m_Value;
				// 1 shows picData1. Every other value, including 0 and negatives, shows picData0.
				switch (Index)
				{
					case 1:
						{
							picData1.BringToFront();
						}
						break;
					default:
						{
							picData0.BringToFront();
						}
						break;
				}
			}
		}

		#endregion

	}
}
