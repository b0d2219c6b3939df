/*
 * Shows a device logo as the control's stretched background image, loaded from the text of an
 * observed SDK variable, and switches to a recolored disabled copy while the control is locked or
 * the device reports read-only handling. InitializeControl registers one observer for both value
 * and handling data of the variable named by VariableName. OnUpdate moves each notification to the
 * UI thread, where DoOnUpdate rebuilds the two bitmaps or updates the read-only flag. Lock, Unlock
 * and handling updates all end in UpdateLockStatus, which picks one of the stored bitmaps. Most
 * IBaseVariable members return fixed values and ignore writes.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;


using SELBERO.BaseUI;
using SELBERO.PF.VDM2000.Cmds;
using SELBERO.DTM.General;
using SDKTYPELIBLib;
using CWGenericSDKModule;


namespace SELBERO.PF.VDM2000.UI.Controls
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ctrlDeviceLogo : System.Windows.Forms.UserControl, IBaseVariableManager, IXPObserverCallback, IBaseVariable
	{
		private System.ComponentModel.Container components = null;
		private IXPComponentManager	m_ComponentManager	= null;
		private IBaseDisplayManager	m_DisplayManager	= null;


		/// <summary>
		/// Name of the SDK variable to observe; while it is empty InitializeControl registers
		/// nothing, so it must be set before that call.
		/// </summary>
		private string						m_SDKVariable		= "";
		private enumSDKAccessType			m_SDKAccessType		= enumSDKAccessType.sdkCommandSet;
		/// <summary>
		/// Id assigned at registration; DoOnUpdate drops value data whose id differs from it.
		/// </summary>
		private int							m_SDKVariableId		= 0;

		/// <summary>
		/// m_bReadonly comes from handling data and m_bLocked from Lock/Unlock; either one being
		/// set shows the disabled image.
		/// </summary>
		private			bool	m_bReadonly					= false;
		private			bool	m_bLocked					= false;
		private			bool	m_UseValidity				= true;

		private			bool	m_UseHandling				= true;

		/// <summary>
		/// Both stay null until the first value update arrives, so until then the control has no
		/// background image.
		/// </summary>
		private			Bitmap	m_BackgroundBitmap			= null;
		private			Bitmap	m_BackgroundBitmapDisabled	= null;

		public ctrlDeviceLogo()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			this.SuspendLayout();

			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImageLayout = ImageLayout.Stretch;
			this.Name = "ctrlDeviceLogo";
			this.Size = new System.Drawing.Size(406, 56);

			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Chooses the background from the two flags; before any logo is loaded both bitmaps are
		/// null, so this just clears the image.
		/// </summary>
		private void UpdateLockStatus()
		{
			if (m_bReadonly == true || m_bLocked == true)
			{
				this.BackgroundImage = m_BackgroundBitmapDisabled;
			}
			else
			{
				this.BackgroundImage = m_BackgroundBitmap;
			}

		}


		#region IBaseVariableManager implementation

		void IBaseVariableManager.OnConnectionStatusChange(enumSDKConnectionState iStatus)
		{
		}


		void IBaseVariableManager.InitializeControl(IXPComponentManager componentmanager, IBaseDisplayManager displaymanager)
		{
			// Only the first call made while no manager is stored takes effect, so the observer is
			// registered at most once.
			if (m_ComponentManager == null)
			{
				m_ComponentManager	= componentmanager;
				m_DisplayManager	= displaymanager;

				// Register
				if (m_SDKVariable != "")
				{
					enumSDKStdAttributeObserver[]	Observers = new enumSDKStdAttributeObserver[]
					{
						enumSDKStdAttributeObserver.sdkValueData,
						enumSDKStdAttributeObserver.sdkHandlingData
					};

					// The same id is the component key and the number passed back to OnUpdate,
					// which is how DoOnUpdate recognises its own variable.
					m_SDKVariableId = SELBERO.BaseUI.GenericControl.SDKComponentObserverDesc.GetNextId();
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


		void IBaseVariableManager.Lock()
		{
			m_bLocked = true;
			UpdateLockStatus();
		}


		void IBaseVariableManager.Unlock()
		{
			m_bLocked = false;
			UpdateLockStatus();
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
						// The logo built from the value's text becomes the disabled image; the
						// enabled copy is taken before the palette is edited, so it keeps the
						// original colors.
						m_BackgroundBitmapDisabled = VDM2000IPCmdHMIDisplaySetup.GetBitmap(newValue.ToString());
						m_BackgroundBitmap = new Bitmap(m_BackgroundBitmapDisabled);

						// Palette hands back a copy, so the edited entries take effect only when
						// it is assigned back below; entries 0 and 1 become a dark and a light
						// gray.
						ColorPalette	Palette = m_BackgroundBitmapDisabled.Palette;

						Palette.Entries[0] = Color.FromArgb(92, 92, 92);
						Palette.Entries[1] = Color.FromArgb(192, 192, 192);

						m_BackgroundBitmapDisabled.Palette = Palette;

						UpdateLockStatus();
					}

					break;
				}
				case	enumSDKStdAttributeObserver.sdkHandlingData:
				{
					// With UseHandling false, handling data is ignored and m_bReadonly keeps its
					// last value.
					if (m_UseHandling == true)
					{
						object	Value = (object)newValue;
	
						// The boxed value must be an int or this unboxing cast throws; 1 sets
						// read-only and any other number, such as 0 or 2, clears it.
						if ((int)Value == 1)
						{
							m_bReadonly = true;
							UpdateLockStatus();
						}
						else
						{
							m_bReadonly = false;
							UpdateLockStatus();
						}
					}

					break;
				}
			}

		}


		void IXPObserverCallback.OnUpdate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue)
		{
			if (!IsDisposed)
			{
				// Notifications may come from another thread; BeginInvoke queues DoOnUpdate on the
				// control's thread without waiting, and the IsDisposed check avoids posting to a
				// disposed control.
				if (InvokeRequired)
				{
					DoOnUpdateDelegate DoOnUpdateDelegate = new DoOnUpdateDelegate(DoOnUpdate);
					object[] args = new object[3] {iVariable, enObserver, newValue};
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

		event DelegateOnChanged IBaseVariable.OnChanged
		{
			add
			{
			}
			remove
			{
			}
		}


		/// <summary>
		/// Read by DoOnUpdate on every handling update, so changing it takes effect from the next
		/// notification without re-registering.
		/// </summary>
		[DefaultValue(true)]
		public bool UseHandling
		{
			get
			{
				return m_UseHandling;
			}
			set
			{
				m_UseHandling = value;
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

		#endregion

		public bool GetValue(ref object value)
		{
			return false;
		}

		public bool SetValue(object value)
		{
			return false;
		}
	}
}
