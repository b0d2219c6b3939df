using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using CwGenCtrl = SELBERO.BaseUI.GenericControl;
using SELBERO.DTM.General;
using SELBERO.BaseUI;

namespace SELBERO.PF.VDM2000.UI.Controls
{
	/// <summary>
	/// Represents a symbol to show, that a value is not supported
	/// </summary>
	[ComVisible(false)]
	public class ctrlNotSupported : System.Windows.Forms.UserControl, SELBERO.BaseUI.IBaseVariableManager, CWGenericSDKModule.IXPObserverCallback, SELBERO.BaseUI.IBaseVariable
	{
		#region members
		
		private System.ComponentModel.Container components;
		private CWGenericSDKModule.IXPComponentManager m_ComponentManager = null;
		private IBaseDisplayManager m_DisplayManager = null;
		private int m_Value = 0;
		private System.Windows.Forms.PictureBox picData0;
		private System.Windows.Forms.PictureBox picData1;
		private string m_SDKVariable = "";
		private SDKTYPELIBLib.enumSDKAccessType m_SDKAccessType = SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessTypeSingleObserver;
		private string m_Scope = "GLOBAL";
		private bool m_UseValidity = true;
		private int m_SDKVariableId = 0;
		#endregion

		#region constructor/desctructor
		public ctrlNotSupported()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			m_ComponentManager = null;
			m_DisplayManager = null;
			base.Dispose( disposing );
		}
		#endregion
		#region IBaseVariableManager
		void SELBERO.BaseUI.IBaseVariableManager.OnConnectionStatusChange(SDKTYPELIBLib.enumSDKConnectionState iStatus)
		{
		}
		void SELBERO.BaseUI.IBaseVariableManager.InitializeControl(CWGenericSDKModule.IXPComponentManager componentmanager, SELBERO.BaseUI.IBaseDisplayManager displaymanager)
		{
			if(m_ComponentManager == null)
			{
				m_ComponentManager = componentmanager;
				m_DisplayManager = displaymanager;
				if(m_SDKVariable != "")
				{
					m_SDKVariableId = CwGenCtrl.SDKComponentObserverDesc.GetNextId();
					m_ComponentManager.AddComponent(m_SDKVariableId.ToString(),
						(CWGenericSDKModule.IXPComponent) new CWGenericSDKModule.CWSingleObserver(this.AccessType,
						m_SDKVariable,
						(CWGenericSDKModule.IXPObserverCallback) this, m_SDKVariableId,
						new SDKTYPELIBLib.enumSDKStdAttributeObserver[1] {SDKTYPELIBLib.enumSDKStdAttributeObserver.enumSDKStdAttributeObserverActual}));
				}
			}
		}

		private void DoOnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			switch (enObserver)
			{
				case SDKTYPELIBLib.enumSDKStdAttributeObserver.enumSDKStdAttributeObserverActual:
					if(iVariable == m_SDKVariableId)
					{
						this.Value = ToolFunctions.ToInt(newValue);
					}
					break;
			}
		}

		void CWGenericSDKModule.IXPObserverCallback.OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			if(this.IsDisposed == false)
			{
				if(this.InvokeRequired)
				{
					DoOnUpdateDelegate objWorkerDelegate = new DoOnUpdateDelegate(DoOnUpdate);
					this.BeginInvoke(objWorkerDelegate, new object[3] {iVariable, enObserver, newValue});
				}
				else
				{
					this.DoOnUpdate(iVariable, enObserver, newValue);
				}
			}
		}

		[DefaultValue(enumWriteValueMode.WriteValueModeAutoWrite)]
		public SELBERO.BaseUI.enumWriteValueMode WriteValueMode
		{
			get
			{
				return SELBERO.BaseUI.enumWriteValueMode.WriteValueModeAutoWrite;
			}
			set
			{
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
			}
		}

		event SELBERO.BaseUI.DelegateOnChanged SELBERO.BaseUI.IBaseVariable.OnChanged
		{
			add
			{
			}
			remove
			{
			}
		}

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

		[DefaultValue(SELBERO.BaseUI.enumHandling.HandlingNone)]
		public SELBERO.BaseUI.enumHandling Handling
		{
			get{return SELBERO.BaseUI.enumHandling.HandlingNone;}
			set{}
		}

		public bool ValidateVariable()
		{
			return false;
		}
		[DefaultValue("")]
		public string VariableName
		{
			get{return m_SDKVariable;}
			set{m_SDKVariable = value;}
		}
		[DefaultValue(SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessTypeSingleObserver)]
		public SDKTYPELIBLib.enumSDKAccessType AccessType
		{
			get{return m_SDKAccessType;}
			set{m_SDKAccessType = value;}
		}
		[DefaultValue(false)]
		public bool ShowStatus
		{
			get{return false;}
			set{}
		}
		[DefaultValue(SELBERO.BaseUI.enumSDKLabelUsage.SDKLabelUsageOff)]
		public SELBERO.BaseUI.enumSDKLabelUsage LabelUsage
		{
			get{return SELBERO.BaseUI.enumSDKLabelUsage.SDKLabelUsageOff;}
			set{}
		}
		[DefaultValue(true)]
		public bool AutoWrite
		{
			get{return true;}
			set{}
		}

		public bool WriteValue()
		{
			return true;
		}

		void SELBERO.BaseUI.IBaseVariableManager.Lock()
		{
		}

		void SELBERO.BaseUI.IBaseVariableManager.Unlock()
		{
		}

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

		public bool DiscardUnsavedChanges()
		{
			return false;
		}

		public bool GetValue(ref object value)
		{
			return false;
		}

		public bool SetValue(object value)
		{
			return false;
		}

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
		#endregion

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
				switch(m_Value)
				{
					case 1: 
						this.picData1.BringToFront();
						break;
					default:
						this.picData0.BringToFront();
						break;
				}
			}
		}

		#region delegates
		private delegate void DoOnUpdateDelegate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue);
		#endregion
		#region Designer_Code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlNotSupported));
			this.picData1 = new System.Windows.Forms.PictureBox();
			this.picData0 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.picData1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picData0)).BeginInit();
			this.SuspendLayout();
			// 
			// picData1
			// 
			this.picData1.Image = ((System.Drawing.Image)(resources.GetObject("picData1.Image")));
			this.picData1.Location = new System.Drawing.Point(0, 0);
			this.picData1.Name = "picData1";
			this.picData1.Size = new System.Drawing.Size(21, 20);
			this.picData1.TabIndex = 4;
			this.picData1.TabStop = false;
			// 
			// picData0
			// 
			this.picData0.Location = new System.Drawing.Point(0, 0);
			this.picData0.Name = "picData0";
			this.picData0.Size = new System.Drawing.Size(21, 20);
			this.picData0.TabIndex = 5;
			this.picData0.TabStop = false;
			// 
			// ctrlNotSupported
			// 
			this.Controls.Add(this.picData0);
			this.Controls.Add(this.picData1);
			this.Name = "ctrlNotSupported";
			this.Size = new System.Drawing.Size(21, 20);
			((System.ComponentModel.ISupportInitialize)(this.picData1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picData0)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
