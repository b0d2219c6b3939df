/*
 * Binds a device-configuration panel to named device variables and keeps its controls' enabled and
 * read-only states consistent. The panel holds a tag box, a four-box IP address, a
 * detected-address list with a search button, and a locator checkbox. The constructor assigns each
 * control its variable, and OnInitialised then registers an observer on the UPnP state variable.
 * Observer callbacks are moved onto the UI thread into DoOnUpdate, which stores the search flag
 * and reruns rdAddressMode_CheckedChanged. That method also runs when either address-mode radio
 * toggles and when rdAddressMode0's Enabled changes, which sets m_Online. Dispose removes the
 * observer under the same id it was added with.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SELBERO.BaseUI;
using CWGenericSDKModule;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.VDM2000IP.Dtm;
using SELBERO.BaseUI.GenericControl;
using SDKTYPELIBLib;

namespace SELBERO.PF.VDM2000IP.UI.Display
{
	/// <summary>
	/// Device configuration display control of the PFVDM2000IPDTM menu.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ctrlDisplayDeviceInfo : PF.BaseUi.UI.Display.ctrlBaseDisplayControl, IXPObserverCallback
	{
		#region Private Members

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The headline label.
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseLabel lblHeadline;

		/// <summary>
		/// The 1. connection point label.
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCPoint1;

		/// <summary>
		/// The first quarter of the IP address. 
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtIPAddress1;

		/// <summary>
		/// The 2. quarter of the IP address.
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtIPAddress2;

		/// <summary>
		/// The 2. connection point label.
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCPoint2;

		/// <summary>
		/// The 3. quarter of the IP address.
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtIPAddress3;

		/// <summary>
		/// The 3. connection point label.
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCPoint3;

		/// <summary>
		/// The 4. quarter of the IP address.
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtIPAddress4;

		/// <summary>
		/// The group box of the tag.
		/// </summary>
		private PFBaseGroupBox frameTag;

		/// <summary>
		/// The group box of the device selection.
		/// </summary>
		private PFBaseGroupBox frameDeviceSelection;

		/// <summary>
		/// The textbox of the tag.
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtTag;

		/// <summary>
		/// The automatic detection of a device.
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseRadioButton rdAddressMode1;

		/// <summary>
		/// The manual setting of the IP address.
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseRadioButton rdAddressMode0;

		/// <summary>
		/// The combobox with the results of the device search.
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced cmbDetectedAddress;

		/// <summary>
		/// The label indicating the device search in progress.
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseLabel lblUpnpUpdate;

		/// <summary>
		/// The button triggering the IP address transmission.
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseButton btAutoIp;

		/// <summary>
		/// The button triggering the device search.
		/// </summary>
		private BaseButton btSearch;

		/// <summary>
		/// The checkbox for changing the location indication status of the device.
		/// </summary>
		private SELBERO.BaseUI.GenericControl.BaseCheckBox chkShowLocatorIndication;

		/// <summary>
		/// The local copy of the CW component manager.
		/// </summary>
		private IXPComponentManager m_ComponentManager;

		/// <summary>
		/// The cached observer ID of the UPnP state variable.
		/// </summary>
		private int m_SDKVariableUPnpStateId;

		/// <summary>
		/// Indication if the device search is active or not.
		/// </summary>
		private bool m_UPnpSearchActive;

		/// <summary>
		/// Flag indicating if the device is online or offline.
		/// </summary>
		private bool m_Online;

		#endregion
		
		#region Construction / Destruction

		/// <summary>
		/// Initializes a new instance of the ctrlDisplayDeviceInfo class.
		/// </summary>
		public ctrlDisplayDeviceInfo() : base( VAR.MenuConfiguration.ToString(), false )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// 
			// lblHeadline
			// 
			this.lblHeadline.VariableName = VAR.MenuConfiguration.ToString();

			//
			// frameTag
			//
			this.frameTag.VariableName = VAR.VarTag.ToString();

			//
			// txtTag
			//
			this.txtTag.VariableName = VAR.VarTag.ToString();
			// The tag box, the four IP boxes and the address combo all report edits through the
			// one OnVarChanged handler.
			this.txtTag.OnChanged += new SELBERO.BaseUI.DelegateOnChanged( this.OnVarChanged );

			//
			// frameDeviceSelection
			//
			this.frameDeviceSelection.VariableName = VAR.LabelDeviceSelection.ToString();
			
			//
			// rdAddressMode0
			//
			this.rdAddressMode0.VariableName = VAR.VarAddressMode.ToString();
			// Both radio buttons share VarAddressMode and are told apart only by CheckValue, 0
			// here and 1 below.
			this.rdAddressMode0.CheckValue = 0;

			//
			// rdAddressMode1
			//
			this.rdAddressMode1.VariableName = VAR.VarAddressMode.ToString();
			this.rdAddressMode1.CheckValue = 1;

			//
			// txtIPAddress1
			//
			this.txtIPAddress1.VariableName = VAR.VarIPAddress1.ToString();
			// Handling is turned off here, and rdAddressMode_CheckedChanged later sets each IP
			// box's Handling and Enabled directly.
			this.txtIPAddress1.UseHandling = false;
			this.txtIPAddress1.ValidationVariableName = VAR.VarValidateVariable.ToString();
			this.txtIPAddress1.OnChanged += new SELBERO.BaseUI.DelegateOnChanged( this.OnVarChanged );

			//
			// txtIPAddress2
			//
			this.txtIPAddress2.VariableName = VAR.VarIPAddress2.ToString();
			this.txtIPAddress2.UseHandling = false;
			this.txtIPAddress2.ValidationVariableName = VAR.VarValidateVariable.ToString();
			this.txtIPAddress2.OnChanged += new SELBERO.BaseUI.DelegateOnChanged( this.OnVarChanged );

			//
			// txtIPAddress3
			//
			this.txtIPAddress3.VariableName = VAR.VarIPAddress3.ToString();
			this.txtIPAddress3.UseHandling = false;
			this.txtIPAddress3.ValidationVariableName = VAR.VarValidateVariable.ToString();
			this.txtIPAddress3.OnChanged += new SELBERO.BaseUI.DelegateOnChanged( this.OnVarChanged );

			//
			// txtIPAddress4
			//
			this.txtIPAddress4.VariableName = VAR.VarIPAddress4.ToString();
			this.txtIPAddress4.UseHandling = false;
			this.txtIPAddress4.ValidationVariableName = VAR.VarValidateVariable.ToString();
			this.txtIPAddress4.OnChanged += new SELBERO.BaseUI.DelegateOnChanged( this.OnVarChanged );
			
			//
			// cmbDetectedAddress
			//
			this.cmbDetectedAddress.VariableName =  VAR.VarDetectedAddress.ToString();
			// This runs after InitializeComponent, so it replaces the empty ItemVariable the
			// designer code assigns.
			this.cmbDetectedAddress.ItemVariable = VAR.VarDetectedAddressList.ToString();
			this.cmbDetectedAddress.OnChanged += new SELBERO.BaseUI.DelegateOnChanged( this.OnVarChanged );
			
			//
			// lblUpnpUpdate
			//
			this.lblUpnpUpdate.VariableName = VAR.VarUPnpState.ToString();
			
			//
			// btSearch
			//
			this.btSearch.VariableName = VAR.ButtonIPAddressSearch.ToString();
			
			//
			// btAutoIp
			//
			this.btAutoIp.VariableName = VAR.ButtonWriteAutoIPRoute.ToString();

			//
			// chkShowLocatorIndication
			//
			this.chkShowLocatorIndication.VariableName = VAR.VarLocatorIndication.ToString();
		}

		/// <summary>
		/// The destructor of the control.
		/// </summary>
		protected override void  Dispose( bool disposing )
		{
			// The observer and designer components are released only on an explicit dispose, not
			// from a finalizer.
			if( disposing )
			{
				// Non-null only once OnInitialised has run, so a control that was never
				// initialised skips the removal.
				if (m_ComponentManager != null)
				{
					// The key must be the same id string used in AddComponent.
					m_ComponentManager.RemoveComponent(m_SDKVariableUPnpStateId.ToString());
				}

				if(components != null)
				{
					components.Dispose();
				}
			}
			// Cleared on both paths so no reference to the manager outlives the control.
			m_ComponentManager = null;

			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblHeadline = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblCPoint1 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.txtIPAddress1 = new SELBERO.BaseUI.GenericControl.BaseTextBox();
			this.txtIPAddress2 = new SELBERO.BaseUI.GenericControl.BaseTextBox();
			this.lblCPoint2 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.txtIPAddress3 = new SELBERO.BaseUI.GenericControl.BaseTextBox();
			this.lblCPoint3 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.txtIPAddress4 = new SELBERO.BaseUI.GenericControl.BaseTextBox();
			this.cmbDetectedAddress = new SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced();
			this.btSearch = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.frameTag = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
			this.txtTag = new SELBERO.BaseUI.GenericControl.BaseTextBox();
			this.frameDeviceSelection = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
			this.chkShowLocatorIndication = new SELBERO.BaseUI.GenericControl.BaseCheckBox();
			this.btAutoIp = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.rdAddressMode1 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
			this.rdAddressMode0 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
			this.lblUpnpUpdate = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.frameTag.SuspendLayout();
			this.frameDeviceSelection.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.Size = new System.Drawing.Size(351, 36);
			// 
			// lblHeadline
			// 
			this.lblHeadline.Location = new System.Drawing.Point(0, 0);
			this.lblHeadline.Name = "lblHeadline";
			this.lblHeadline.Size = new System.Drawing.Size(100, 23);
			this.lblHeadline.TabIndex = 89;
			this.lblHeadline.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
			// 
			// lblCPoint1
			// 
			this.lblCPoint1.Location = new System.Drawing.Point(56, 40);
			this.lblCPoint1.Name = "lblCPoint1";
			this.lblCPoint1.Size = new System.Drawing.Size(8, 20);
			this.lblCPoint1.TabIndex = 36;
			this.lblCPoint1.Text = ".";
			this.lblCPoint1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCPoint1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
			// 
			// txtIPAddress1
			// 
			this.txtIPAddress1.BackColor = System.Drawing.SystemColors.Window;
			this.txtIPAddress1.Location = new System.Drawing.Point(28, 40);
			this.txtIPAddress1.MaxLength = 3;
			this.txtIPAddress1.Name = "txtIPAddress1";
			this.txtIPAddress1.ShowToBeWrittenState = false;
			this.txtIPAddress1.Size = new System.Drawing.Size(32, 20);
			this.txtIPAddress1.TabIndex = 2;
			this.txtIPAddress1.UseHandling = false;
			this.txtIPAddress1.ValidCharacters = "0123456789";
			this.txtIPAddress1.GotFocus += new System.EventHandler(this.txtIPAddress_GotFocus);
			// 
			// txtIPAddress2
			// 
			this.txtIPAddress2.BackColor = System.Drawing.SystemColors.Window;
			this.txtIPAddress2.Location = new System.Drawing.Point(68, 40);
			this.txtIPAddress2.MaxLength = 3;
			this.txtIPAddress2.Name = "txtIPAddress2";
			this.txtIPAddress2.ShowToBeWrittenState = false;
			this.txtIPAddress2.Size = new System.Drawing.Size(32, 20);
			this.txtIPAddress2.TabIndex = 3;
			this.txtIPAddress2.UseHandling = false;
			this.txtIPAddress2.ValidCharacters = "0123456789";
			this.txtIPAddress2.GotFocus += new System.EventHandler(this.txtIPAddress_GotFocus);
			// 
			// lblCPoint2
			// 
			this.lblCPoint2.Location = new System.Drawing.Point(96, 40);
			this.lblCPoint2.Name = "lblCPoint2";
			this.lblCPoint2.Size = new System.Drawing.Size(8, 20);
			this.lblCPoint2.TabIndex = 38;
			this.lblCPoint2.Text = ".";
			this.lblCPoint2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCPoint2.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
			// 
			// txtIPAddress3
			// 
			this.txtIPAddress3.BackColor = System.Drawing.SystemColors.Window;
			this.txtIPAddress3.Location = new System.Drawing.Point(108, 40);
			this.txtIPAddress3.MaxLength = 3;
			this.txtIPAddress3.Name = "txtIPAddress3";
			this.txtIPAddress3.ShowToBeWrittenState = false;
			this.txtIPAddress3.Size = new System.Drawing.Size(32, 20);
			this.txtIPAddress3.TabIndex = 4;
			this.txtIPAddress3.UseHandling = false;
			this.txtIPAddress3.ValidCharacters = "0123456789";
			this.txtIPAddress3.GotFocus += new System.EventHandler(this.txtIPAddress_GotFocus);
			// 
			// lblCPoint3
			// 
			this.lblCPoint3.Location = new System.Drawing.Point(136, 40);
			this.lblCPoint3.Name = "lblCPoint3";
			this.lblCPoint3.Size = new System.Drawing.Size(8, 20);
			this.lblCPoint3.TabIndex = 40;
			this.lblCPoint3.Text = ".";
			this.lblCPoint3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCPoint3.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
			// 
			// txtIPAddress4
			// 
			this.txtIPAddress4.BackColor = System.Drawing.SystemColors.Window;
			this.txtIPAddress4.Location = new System.Drawing.Point(148, 40);
			this.txtIPAddress4.MaxLength = 3;
			this.txtIPAddress4.Name = "txtIPAddress4";
			this.txtIPAddress4.ShowToBeWrittenState = false;
			this.txtIPAddress4.Size = new System.Drawing.Size(32, 20);
			this.txtIPAddress4.TabIndex = 5;
			this.txtIPAddress4.UseHandling = false;
			this.txtIPAddress4.ValidCharacters = "0123456789";
			this.txtIPAddress4.GotFocus += new System.EventHandler(this.txtIPAddress_GotFocus);
			// 
			// cmbDetectedAddress
			// 
			this.cmbDetectedAddress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDetectedAddress.ItemVariable = "";
			this.cmbDetectedAddress.Location = new System.Drawing.Point(28, 92);
			this.cmbDetectedAddress.MaxLength = 32;
			this.cmbDetectedAddress.Name = "cmbDetectedAddress";
			this.cmbDetectedAddress.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.cmbDetectedAddress.Scope = "GLOBAL";
			this.cmbDetectedAddress.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Attribute;
			this.cmbDetectedAddress.ShowToBeWrittenState = false;
			this.cmbDetectedAddress.Size = new System.Drawing.Size(192, 21);
			this.cmbDetectedAddress.TabIndex = 7;
			// 
			// btSearch
			// 
			this.btSearch.Location = new System.Drawing.Point(228, 91);
			this.btSearch.Name = "btSearch";
			this.btSearch.ReadOnlyColor = System.Drawing.Color.Empty;
			this.btSearch.Size = new System.Drawing.Size(99, 24);
			this.btSearch.TabIndex = 8;
			this.btSearch.Text = "#Update#";
			this.btSearch.UseHandling = false;
			this.btSearch.ValueColor = System.Drawing.Color.Empty;
			// 
			// frameTag
			// 
			this.frameTag.Controls.Add(this.txtTag);
			this.frameTag.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.frameTag.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Text;
			this.frameTag.Location = new System.Drawing.Point(12, 48);
			this.frameTag.Name = "frameTag";
			this.frameTag.Size = new System.Drawing.Size(336, 52);
			this.frameTag.TabIndex = 87;
			this.frameTag.TabStop = false;
			this.frameTag.Text = "#Tag#";
			this.frameTag.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
			// 
			// txtTag
			// 
			this.txtTag.Location = new System.Drawing.Point(8, 24);
			this.txtTag.MaxLength = 32;
			this.txtTag.Name = "txtTag";
			this.txtTag.ShowToBeWrittenState = false;
			this.txtTag.Size = new System.Drawing.Size(319, 20);
			this.txtTag.TabIndex = 0;
			this.txtTag.TabStop = false;
			// 
			// frameDeviceSelection
			// 
			this.frameDeviceSelection.Controls.Add(this.chkShowLocatorIndication);
			this.frameDeviceSelection.Controls.Add(this.btAutoIp);
			this.frameDeviceSelection.Controls.Add(this.rdAddressMode1);
			this.frameDeviceSelection.Controls.Add(this.rdAddressMode0);
			this.frameDeviceSelection.Controls.Add(this.txtIPAddress1);
			this.frameDeviceSelection.Controls.Add(this.txtIPAddress3);
			this.frameDeviceSelection.Controls.Add(this.lblCPoint1);
			this.frameDeviceSelection.Controls.Add(this.lblCPoint3);
			this.frameDeviceSelection.Controls.Add(this.txtIPAddress2);
			this.frameDeviceSelection.Controls.Add(this.lblCPoint2);
			this.frameDeviceSelection.Controls.Add(this.txtIPAddress4);
			this.frameDeviceSelection.Controls.Add(this.cmbDetectedAddress);
			this.frameDeviceSelection.Controls.Add(this.btSearch);
			this.frameDeviceSelection.Controls.Add(this.lblUpnpUpdate);
			this.frameDeviceSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.frameDeviceSelection.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Text;
			this.frameDeviceSelection.Location = new System.Drawing.Point(12, 108);
			this.frameDeviceSelection.Name = "frameDeviceSelection";
			this.frameDeviceSelection.Size = new System.Drawing.Size(336, 160);
			this.frameDeviceSelection.TabIndex = 88;
			this.frameDeviceSelection.TabStop = false;
			this.frameDeviceSelection.Text = "#DeviceSelection#";
			this.frameDeviceSelection.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
			// 
			// chkShowLocatorIndication
			// 
			this.chkShowLocatorIndication.Location = new System.Drawing.Point(12, 134);
			this.chkShowLocatorIndication.Name = "chkShowLocatorIndication";
			this.chkShowLocatorIndication.Size = new System.Drawing.Size(300, 20);
			this.chkShowLocatorIndication.TabIndex = 47;
			this.chkShowLocatorIndication.Text = "#ShowLocatorIndication#";
			// 
			// btAutoIp
			// 
			this.btAutoIp.Location = new System.Drawing.Point(164, 160);
			this.btAutoIp.Name = "btAutoIp";
			this.btAutoIp.ReadOnlyColor = System.Drawing.Color.Empty;
			this.btAutoIp.Size = new System.Drawing.Size(148, 20);
			this.btAutoIp.TabIndex = 46;
			this.btAutoIp.Text = "#Write Auto IPRoute#";
			this.btAutoIp.UseValidity = false;
			this.btAutoIp.ValueColor = System.Drawing.Color.Empty;
			this.btAutoIp.Visible = false;
			// 
			// rdAddressMode1
			// 
			this.rdAddressMode1.CheckValue = 1;
			this.rdAddressMode1.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Absolute;
			this.rdAddressMode1.Location = new System.Drawing.Point(12, 68);
			this.rdAddressMode1.Name = "rdAddressMode1";
			this.rdAddressMode1.ShowToBeWrittenState = false;
			this.rdAddressMode1.Size = new System.Drawing.Size(300, 20);
			this.rdAddressMode1.TabIndex = 6;
			this.rdAddressMode1.Text = "#AutomaticDeviceDetection#";
			this.rdAddressMode1.CheckedChanged += new System.EventHandler(this.rdAddressMode_CheckedChanged);
			// 
			// rdAddressMode0
			// 
			this.rdAddressMode0.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Absolute;
			this.rdAddressMode0.Location = new System.Drawing.Point(12, 20);
			this.rdAddressMode0.Name = "rdAddressMode0";
			this.rdAddressMode0.ShowToBeWrittenState = false;
			this.rdAddressMode0.Size = new System.Drawing.Size(300, 20);
			this.rdAddressMode0.TabIndex = 1;
			this.rdAddressMode0.Text = "#ManualIPAddress#";
			this.rdAddressMode0.CheckedChanged += new System.EventHandler(this.rdAddressMode_CheckedChanged);
			this.rdAddressMode0.EnabledChanged += new System.EventHandler(this.rdAddressMode0_EnabledChanged);
			// 
			// lblUpnpUpdate
			// 
			this.lblUpnpUpdate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblUpnpUpdate.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Absolute;
			this.lblUpnpUpdate.Location = new System.Drawing.Point(28, 92);
			this.lblUpnpUpdate.Name = "lblUpnpUpdate";
			this.lblUpnpUpdate.Size = new System.Drawing.Size(192, 20);
			this.lblUpnpUpdate.TabIndex = 45;
			this.lblUpnpUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblUpnpUpdate.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
			// 
			// ctrlDisplayDeviceInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScroll = true;
			this.Controls.Add(this.frameDeviceSelection);
			this.Controls.Add(this.frameTag);
			this.Controls.Add(this.lblHeadline);
			this.Name = "ctrlDisplayDeviceInfo";
			this.Size = new System.Drawing.Size(351, 271);
			this.Controls.SetChildIndex(this.lblHeadline, 0);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.Controls.SetChildIndex(this.frameTag, 0);
			this.Controls.SetChildIndex(this.frameDeviceSelection, 0);
			this.frameTag.ResumeLayout(false);
			this.frameTag.PerformLayout();
			this.frameDeviceSelection.ResumeLayout(false);
			this.frameDeviceSelection.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region Base Overrides

		/// <summary>
		/// Caches the manager for Dispose and subscribes this control to value changes of
		/// VarUPnpState.
		/// </summary>
		protected override void OnInitialised()
		{
			m_ComponentManager = this.ComponentManager;
			// One id serves both as the component key (as a string) and as the iVariable value
			// passed back to OnUpdate.
			m_SDKVariableUPnpStateId = SDKComponentObserverDesc.GetNextId();

			this.ComponentManager.AddComponent( m_SDKVariableUPnpStateId.ToString(), 
												new CWSingleObserver(enumSDKAccessType.SDKLocalAccess,
																	VAR.VarUPnpState.ToString(),
																	this,
																	m_SDKVariableUPnpStateId,
																	new enumSDKStdAttributeObserver[] {
																		enumSDKStdAttributeObserver.SDKValue
																	} ) );


			// The base initialisation runs only after the observer is registered.
			base.OnInitialised();
		}

		#endregion

		#region CW Callback

		/// <summary>
		/// Matches DoOnUpdate's signature so BeginInvoke can queue it with the three boxed
		/// arguments.
		/// </summary>
		private delegate void DoOnUpdateDelegate( int iVariable,  SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue );
		private void DoOnUpdate( int iVariable, enumSDKStdAttributeObserver enObserver, object newValue )
		{
			// Other attributes, and callbacks carrying another id, are ignored.
			if(( enObserver == enumSDKStdAttributeObserver.SDKValue ) && ( iVariable == m_SDKVariableUPnpStateId ))
			{
				// Any nonzero value counts as stopped; for example, newValue 1 gives searchActive
				// false.
				bool searchActive = Convert.ToInt32( newValue ) == 0;	// 0 = running, 1 = stopped.

				// Only a real change of the search state reruns the enable logic, so repeated
				// identical values do nothing.
				if( m_UPnpSearchActive != searchActive )
				{
					m_UPnpSearchActive = searchActive;
					rdAddressMode_CheckedChanged( null, null );
				}
			}
		}

		void IXPObserverCallback.OnUpdate( int iVariable, enumSDKStdAttributeObserver enObserver, object newValue )
		{
			// Callbacks that arrive after disposal are dropped.
			if(!IsDisposed)
			{
				if (InvokeRequired)
				{
					// Queues DoOnUpdate on the UI thread and returns at once; the update is
					// applied later, not before this call returns.
					BeginInvoke(new DoOnUpdateDelegate( this.DoOnUpdate ), new object[] {iVariable,enObserver,newValue });
					return;
				}
				DoOnUpdate( iVariable, enObserver, newValue );
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Selecting all text when an IP box gains focus makes typing replace the whole octet.
		/// </summary>
		private void txtIPAddress_GotFocus(object sender, System.EventArgs e)
		{
			BaseTextBox textBox = sender as BaseTextBox;
			if( textBox != null )
			{
				textBox.SelectAll();
			}
		}

		/// <summary>
		/// Recomputes every control's state from three inputs: rdAddressMode0.Checked, m_Online and
		/// m_UPnpSearchActive. The sender and arguments are unused, so callers pass null. Offline
		/// with manual mode: the IP boxes are enabled and Normal, while the combo and the search
		/// button are disabled. Offline with automatic mode: the reverse holds. Online: the IP
		/// boxes, the combo, the search button and the locator box are all disabled.
		/// </summary>
		private void rdAddressMode_CheckedChanged( object sender, System.EventArgs e)
		{
			// Manual editing needs the manual radio checked and the device offline.
			bool bManualAddressMode = this.rdAddressMode0.Checked && !m_Online;

			enumHandling handling = enumHandling.ReadOnly;
			if( bManualAddressMode )
			{
				handling = enumHandling.Normal;
			}

			// While online, a checked locator box is cleared before it is disabled below.
			if (m_Online && this.chkShowLocatorIndication.Checked)
			{
				this.chkShowLocatorIndication.Checked = false;
			}

			this.txtIPAddress1.Enabled = bManualAddressMode;
			this.txtIPAddress1.Handling = handling;

			this.txtIPAddress2.Enabled = bManualAddressMode;
			this.txtIPAddress2.Handling = handling;

			this.txtIPAddress3.Enabled = bManualAddressMode;
			this.txtIPAddress3.Handling = handling;

			this.txtIPAddress4.Enabled = bManualAddressMode;
			this.txtIPAddress4.Handling = handling;

			// Offline, the combo and the search button take the opposite of the IP boxes, so
			// exactly one address source is editable.
			if( !m_Online )
			{
				bManualAddressMode = !bManualAddressMode;
				if( bManualAddressMode )
				{
					handling = enumHandling.Normal;
				}
				else
				{
					handling = enumHandling.ReadOnly;
				}
			}

			this.cmbDetectedAddress.Enabled = bManualAddressMode;
			this.cmbDetectedAddress.Handling = handling;

			// Online, bManualAddressMode is already false here, and the search flag is combined
			// into it.
			if( m_Online )
			{
				bManualAddressMode = bManualAddressMode && !m_UPnpSearchActive;
			}
			this.btSearch.Enabled = bManualAddressMode;

			// The locator checkbox is editable only while offline.
			if( !m_Online )
			{
				handling = enumHandling.Normal;
			}
			else
			{
				handling = enumHandling.ReadOnly;
			}
			this.chkShowLocatorIndication.Enabled = !m_Online;
			this.chkShowLocatorIndication.Handling = handling;
		}

		private void rdAddressMode0_EnabledChanged(object sender, System.EventArgs e)
		{
			// Online state is taken from the manual radio's Enabled flag: when that radio is
			// disabled, the device counts as online.
			m_Online = !rdAddressMode0.Enabled;
			rdAddressMode_CheckedChanged( null, null );
		}

		#endregion
	}
}
