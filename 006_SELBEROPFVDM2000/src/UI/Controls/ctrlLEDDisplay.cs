/*
 * A WinForms control that shows one of ten same-size digit images stacked at (0,0), with two small
 * LED controls drawn on top. Setting Value brings the matching image to the front; any value
 * outside 1–9 shows picData0. InitializeControl registers one observer for the configured variable
 * with the component manager. Updates from that observer are moved to the UI thread and switch
 * both LEDs on for any nonzero value. Most IBaseVariable members return fixed values and ignore
 * what is assigned to them.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SELBERO.BaseUI;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.DTM.General;
using SDKTYPELIBLib;
using CWGenericSDKModule;
using System.Drawing.Imaging;

namespace SELBERO.PF.VDM2000.UI.Controls
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ctrlLEDDisplay : System.Windows.Forms.UserControl, IBaseVariableManager, IXPObserverCallback, IBaseVariable
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox picData0;
		private System.Windows.Forms.PictureBox picData2;
		private System.Windows.Forms.PictureBox picData1;
		private System.Windows.Forms.PictureBox picData3;
		private System.Windows.Forms.PictureBox picData4;
		private ctrlLED ctrlLEDPower;
		private ctrlLED ctrlLEDOutput;

		/// <summary>
		/// Set only by InitializeControl; once it is non-null, later InitializeControl calls do
		/// nothing.
		/// </summary>
		private IXPComponentManager	m_ComponentManager	= null;
		private IBaseDisplayManager	m_DisplayManager	= null;

		
		/// <summary>
		/// Keeps the raw assigned number, even when it falls outside 0–9 and picData0 is shown.
		/// </summary>
		private int m_Value = 0;
		private bool m_LocatorIndication = false;

		/// <summary>
		/// An empty name means InitializeControl registers no observer, so the LEDs never change.
		/// </summary>
		private string						m_SDKVariable		= "";
		private enumSDKAccessType			m_SDKAccessType		= enumSDKAccessType.sdkCommandSet;
		/// <summary>
		/// Assigned at registration; DoOnUpdate ignores updates that carry any other id.
		/// </summary>
		private int							m_SDKVariableId		= 0;
		private bool						m_UseValidity		= true;

        private PictureBox picData5;
        private PictureBox picData6;
        private PictureBox picData7;
        private PictureBox picData8;
        private PictureBox picData9;

		public ctrlLEDDisplay()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The style must be enabled before a transparent colour is assigned, or WinForms
			// throws. This runs after InitializeComponent, so it replaces the Control colour set
			// there.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlLEDDisplay));
            this.picData0 = new System.Windows.Forms.PictureBox();
            this.picData2 = new System.Windows.Forms.PictureBox();
            this.picData1 = new System.Windows.Forms.PictureBox();
            this.picData3 = new System.Windows.Forms.PictureBox();
            this.picData4 = new System.Windows.Forms.PictureBox();
            this.ctrlLEDPower = new ctrlLED();
            this.ctrlLEDOutput = new ctrlLED();
            this.picData5 = new System.Windows.Forms.PictureBox();
            this.picData6 = new System.Windows.Forms.PictureBox();
            this.picData7 = new System.Windows.Forms.PictureBox();
            this.picData8 = new System.Windows.Forms.PictureBox();
            this.picData9 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picData0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData9)).BeginInit();
            this.SuspendLayout();
            // 
            // picData0
            // 
            this.picData0.BackColor = System.Drawing.Color.Transparent;
            this.picData0.Image = ((System.Drawing.Image)(resources.GetObject("picData0.Image")));
            this.picData0.Location = new System.Drawing.Point(0, 0);
            this.picData0.Name = "picData0";
            this.picData0.Size = new System.Drawing.Size(300, 300);
            this.picData0.TabIndex = 1;
            this.picData0.TabStop = false;
            // 
            // picData2
            // 
            this.picData2.BackColor = System.Drawing.Color.Transparent;
            this.picData2.Image = ((System.Drawing.Image)(resources.GetObject("picData2.Image")));
            this.picData2.Location = new System.Drawing.Point(0, 0);
            this.picData2.Name = "picData2";
            this.picData2.Size = new System.Drawing.Size(300, 300);
            this.picData2.TabIndex = 3;
            this.picData2.TabStop = false;
            // 
            // picData1
            // 
            this.picData1.BackColor = System.Drawing.Color.Transparent;
            this.picData1.Image = ((System.Drawing.Image)(resources.GetObject("picData1.Image")));
            this.picData1.Location = new System.Drawing.Point(0, 0);
            this.picData1.Name = "picData1";
            this.picData1.Size = new System.Drawing.Size(300, 300);
            this.picData1.TabIndex = 4;
            this.picData1.TabStop = false;
            // 
            // picData3
            // 
            this.picData3.BackColor = System.Drawing.Color.Transparent;
            this.picData3.Image = ((System.Drawing.Image)(resources.GetObject("picData3.Image")));
            this.picData3.Location = new System.Drawing.Point(0, 0);
            this.picData3.Name = "picData3";
            this.picData3.Size = new System.Drawing.Size(300, 300);
            this.picData3.TabIndex = 5;
            this.picData3.TabStop = false;
            // 
            // picData4
            // 
            this.picData4.BackColor = System.Drawing.Color.Transparent;
            this.picData4.Image = ((System.Drawing.Image)(resources.GetObject("picData4.Image")));
            this.picData4.Location = new System.Drawing.Point(0, 0);
            this.picData4.Name = "picData4";
            this.picData4.Size = new System.Drawing.Size(300, 300);
            this.picData4.TabIndex = 6;
            this.picData4.TabStop = false;
            // 
            // ctrlLEDPower
            // 
            this.ctrlLEDPower.AccessType = SDKTYPELIBLib.enumSDKAccessType.sdkCommandSet;
            this.ctrlLEDPower.BackColor = System.Drawing.Color.Transparent;
            this.ctrlLEDPower.DrawBorder = false;
            this.ctrlLEDPower.FixColor = 0;
            this.ctrlLEDPower.GradientFill = true;
            this.ctrlLEDPower.GrayTransparent = true;
            this.ctrlLEDPower.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.lblCommandAsLabel;
            this.ctrlLEDPower.Location = new System.Drawing.Point(204, 152);
            this.ctrlLEDPower.Name = "ctrlLEDPower";
            this.ctrlLEDPower.Rectangular = true;
            this.ctrlLEDPower.Size = new System.Drawing.Size(28, 17);
            this.ctrlLEDPower.TabIndex = 7;
            this.ctrlLEDPower.UseValidity = true;
            this.ctrlLEDPower.Value = 0;
            this.ctrlLEDPower.VariableName = "";
            // 
            // ctrlLEDOutput
            // 
            this.ctrlLEDOutput.AccessType = SDKTYPELIBLib.enumSDKAccessType.sdkCommandSet;
            this.ctrlLEDOutput.BackColor = System.Drawing.Color.Transparent;
            this.ctrlLEDOutput.DrawBorder = false;
            this.ctrlLEDOutput.FixColor = 0;
            this.ctrlLEDOutput.GradientFill = true;
            this.ctrlLEDOutput.GrayTransparent = true;
            this.ctrlLEDOutput.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.lblCommandAsLabel;
            this.ctrlLEDOutput.Location = new System.Drawing.Point(68, 152);
            this.ctrlLEDOutput.Name = "ctrlLEDOutput";
            this.ctrlLEDOutput.Rectangular = true;
            this.ctrlLEDOutput.Size = new System.Drawing.Size(28, 17);
            this.ctrlLEDOutput.TabIndex = 8;
            this.ctrlLEDOutput.UseValidity = true;
            this.ctrlLEDOutput.Value = 0;
            this.ctrlLEDOutput.VariableName = "";
            // 
            // picData5
            // 
            this.picData5.BackColor = System.Drawing.Color.Transparent;
            this.picData5.Image = ((System.Drawing.Image)(resources.GetObject("picData5.Image")));
            this.picData5.Location = new System.Drawing.Point(0, 0);
            this.picData5.Name = "picData5";
            this.picData5.Size = new System.Drawing.Size(300, 300);
            this.picData5.TabIndex = 9;
            this.picData5.TabStop = false;
            // 
            // picData6
            // 
            this.picData6.BackColor = System.Drawing.Color.Transparent;
            this.picData6.Image = ((System.Drawing.Image)(resources.GetObject("picData6.Image")));
            this.picData6.Location = new System.Drawing.Point(0, 0);
            this.picData6.Name = "picData6";
            this.picData6.Size = new System.Drawing.Size(300, 300);
            this.picData6.TabIndex = 10;
            this.picData6.TabStop = false;
            // 
            // picData7
            // 
            this.picData7.BackColor = System.Drawing.Color.Transparent;
            this.picData7.Image = ((System.Drawing.Image)(resources.GetObject("picData7.Image")));
            this.picData7.Location = new System.Drawing.Point(0, 0);
            this.picData7.Name = "picData7";
            this.picData7.Size = new System.Drawing.Size(300, 300);
            this.picData7.TabIndex = 11;
            this.picData7.TabStop = false;
            // 
            // picData8
            // 
            this.picData8.BackColor = System.Drawing.Color.Transparent;
            this.picData8.Image = ((System.Drawing.Image)(resources.GetObject("picData8.Image")));
            this.picData8.Location = new System.Drawing.Point(0, 0);
            this.picData8.Name = "picData8";
            this.picData8.Size = new System.Drawing.Size(300, 300);
            this.picData8.TabIndex = 12;
            this.picData8.TabStop = false;
            // 
            // picData9
            // 
            this.picData9.BackColor = System.Drawing.Color.Transparent;
            this.picData9.Image = ((System.Drawing.Image)(resources.GetObject("picData9.Image")));
            this.picData9.Location = new System.Drawing.Point(0, 0);
            this.picData9.Name = "picData9";
            this.picData9.Size = new System.Drawing.Size(300, 300);
            this.picData9.TabIndex = 13;
            this.picData9.TabStop = false;
            // 
            // ctrlLEDDisplay
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.ctrlLEDOutput);
            this.Controls.Add(this.ctrlLEDPower);
            this.Controls.Add(this.picData2);
            this.Controls.Add(this.picData0);
            this.Controls.Add(this.picData3);
            this.Controls.Add(this.picData1);
            this.Controls.Add(this.picData4);
            this.Controls.Add(this.picData5);
            this.Controls.Add(this.picData6);
            this.Controls.Add(this.picData7);
            this.Controls.Add(this.picData8);
            this.Controls.Add(this.picData9);
            this.Name = "ctrlLEDDisplay";
            this.Size = new System.Drawing.Size(301, 298);
            ((System.ComponentModel.ISupportInitialize)(this.picData0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picData9)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region IBaseVariableManager implementation

		void IBaseVariableManager.OnConnectionStatusChange(enumSDKConnectionState iStatus)
		{
		}


		/// <summary>
		/// VariableName and AccessType must be set before this call, because they are read only
		/// here.
		/// </summary>
		void IBaseVariableManager.InitializeControl(IXPComponentManager componentmanager, IBaseDisplayManager displaymanager)
		{
			if (m_ComponentManager == null)
			{
				m_ComponentManager	= componentmanager;
				m_DisplayManager	= displaymanager;

				// Register
				if (m_SDKVariable != "")
				{
					// Only value changes are observed; other attributes never reach DoOnUpdate.
					enumSDKStdAttributeObserver[]	Observers = new enumSDKStdAttributeObserver[]
					{
						enumSDKStdAttributeObserver.sdkValueData
					};

					m_SDKVariableId = SELBERO.BaseUI.GenericControl.SDKComponentObserverDesc.GetNextId();
					// The same id is the component key (as text) and the number passed back to
					// OnUpdate.
					m_ComponentManager.AddComponent
					(
						m_SDKVariableId.ToString(),
						new CWSingleObserver
						(
							m_SDKAccessType,
							m_SDKVariable,
							this,
							m_SDKVariableId,
							Observers
						)
					);
				}
			}

		}

		#endregion

		#region IXPObserverCallback implementation

		private delegate void DoOnUpdateDelegate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue);

		private void DoOnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
		{
			switch (enObserver)
			{
				case enumSDKStdAttributeObserver.sdkValueData:
				{
					if (iVariable == m_SDKVariableId)
					{
						// The value is converted with ToolFunctions.ToInt and only its zero test
						// matters: 5 gives true and 0 gives false.
						LocatorIndication = (ToolFunctions.ToInt(newValue) != 0);
					}

					break;
				}
			}

		}


		void IXPObserverCallback.OnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
		{
			// Updates that arrive after disposal are dropped, since BeginInvoke on a disposed
			// control would throw.
			if (!IsDisposed)
			{
				if (InvokeRequired)
				{
					DoOnUpdateDelegate DoOnUpdateDelegate = new DoOnUpdateDelegate(DoOnUpdate);
					object[] args = new object[3] {iVariable, enObserver, newValue};
					// Queues the call on the UI thread without blocking the observer's thread; the
					// array order matches DoOnUpdate's parameters.
					BeginInvoke(DoOnUpdateDelegate, args);
				}
				else
				{
					DoOnUpdate(iVariable, enObserver, newValue);
				}
			}
		}

		#endregion

		#region IBaseVariable implementation


		/// <summary>
		/// Like the other fixed properties here, the getter returns a constant and the setter
		/// discards the value, so a designer setting has no effect.
		/// </summary>
		[DefaultValue(enumWriteValueMode.wvmManual)]
		public enumWriteValueMode WriteValueMode
		{
			get
			{
				return enumWriteValueMode.wvmManual;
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

		/// <summary>
		/// Handlers are discarded, so subscribers are never called.
		/// </summary>
		event DelegateOnChanged IBaseVariable.OnChanged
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

		[DefaultValue(enumHandling.hdlCommandOnly)]
		public enumHandling Handling
		{
			get
			{
				return enumHandling.hdlCommandOnly;
			}
			set
			{
			}
		}

		/// <summary>
		/// ValidateVariable and WriteValue only return constants and change no state.
		/// </summary>
		public bool ValidateVariable()
		{
			return false;
		}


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


		[DefaultValue(enumSDKAccessType.sdkCommandSet)]
		public enumSDKAccessType AccessType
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


		[DefaultValue(false)]
		public bool ShowStatus
		{
			get
			{
				return false;
			}
			set
			{
			}
		}


		[DefaultValue(enumSDKLabelUsage.lblCommandAsLabel)]
		public enumSDKLabelUsage LabelUsage
		{
			get
			{
				return enumSDKLabelUsage.lblCommandAsLabel;
			}
			set
			{
			}
		}


		[DefaultValue(true)]
		public bool AutoWrite
		{
			get
			{
				return true;
			}
			set
			{
			}
		}


		public bool WriteValue()
		{
			return true;
		}

		#endregion


		#region IBaseVariableManager implementation

		void IBaseVariableManager.Lock()
		{
		}


		void IBaseVariableManager.Unlock()
		{
		}


		#endregion

		#region IValidityVariable implementation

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

		/// <summary>
		/// Neither GetValue nor SetValue touches the display; the shown digit changes only through
		/// Value.
		/// </summary>
		public bool GetValue(ref object value)
		{
			return false;
		}


		public bool SetValue(object value)
		{
			return false;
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
				// For example, 4 raises picData4, while 12 or -1 falls to default and raises
				// picData0.
				switch (m_Value)
				{
					case	9:
						picData9.BringToFront();
						break;
					case	8:
						picData8.BringToFront();
						break;
					case	7:
						picData7.BringToFront();
						break;
					case	6:
						picData6.BringToFront();
						break;
					case	5:
						picData5.BringToFront();
						break;
					case	4:
						picData4.BringToFront();
						break;
					case	3:
						picData3.BringToFront();
						break;
					case	2:
						picData2.BringToFront();
						break;
					case	1:
						picData1.BringToFront();
						break;
					default :
						picData0.BringToFront();
						break;
				}

				// The LEDs are raised after the image so they stay above the full-size pictures,
				// which would otherwise cover them.
				ctrlLEDOutput.BringToFront();
				ctrlLEDPower.BringToFront();
			}
		}

		public bool LocatorIndication
		{
			get
			{
				return m_LocatorIndication;
			}
			set
			{
				m_LocatorIndication = value;
				// On turns off gray transparency for the power LED and gives both LEDs fixed
				// nonzero values. Off sets both back to 0 and restores gray transparency.
				if (m_LocatorIndication == true)
				{
					ctrlLEDPower.GrayTransparent = false;
					ctrlLEDPower.Value = 0xC2;
					ctrlLEDOutput.Value = 0xC1;
				}
				else
				{
					ctrlLEDPower.GrayTransparent = true;
					ctrlLEDPower.Value = 0x00;
					ctrlLEDOutput.Value = 0x00;
				}
			}
		}

	}
}
