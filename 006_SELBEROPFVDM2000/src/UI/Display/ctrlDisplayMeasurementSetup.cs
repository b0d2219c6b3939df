/*
 * Builds a measurement-setup panel whose controls are bound by variable name to device variables
 * for scan resolution, scan frequency and scan direction. After initialisation it observes the
 * device-family variable, and its first change replaces that observer with a label-module observer
 * reading either the HD or the UHD max-frequency table. Each table update is parsed into
 * m_FequenceMaxValue and then applied as the upper limit of the frequency set-value combo box, as
 * is every later resolution change. Observer callbacks can arrive off the UI thread, so they are
 * marshalled with BeginInvoke before any control is touched.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI.GenericControl;
using SELBERO.DTM.General;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VDM2000.UI.Controls;

namespace SELBERO.PF.VDM2000.UI.Display
{
	/// <summary>
	/// Summary description for ctrlDisplayMeasurementSetup.
	/// </summary>
	[ComVisible(false)]
	public class ctrlDisplayMeasurementSetup : ctrlBaseDisplayControl, CWGenericSDKModule.IXPLabelModuleObserverCallback, CWGenericSDKModule.IXPObserverCallback
	{
		private System.ComponentModel.Container components = null;
		private PFBaseGroupBox frameScanResolution;
		private PFBaseGroupBox frameScanFrequency;
		private PFBaseGroupBox frameScanDirection;

		private BaseComboBox cmbScanResolution;
		private BaseLabel lblCMeasuredValue;

		private BaseLabel lblCSetValue;
		private R2000BaseComboBox cmbSetValue;
		private BaseLabel lblSetValueUnit;
		private BaseLabel lblMeasuredValueUnit;

		private SELBERO.BaseUI.GenericControl.BaseRadioButton rdScanDirection2;
		private SELBERO.BaseUI.GenericControl.BaseRadioButton rdScanDirection1;
		private BaseTextBox txtMeasuredValue;
		private ctrlScanDirection ctrlScanDirection;

		/// <summary>
		/// Component key and observer id of the label-module observer for the max-frequency table;
		/// assigned only in DoOnUpdate.
		/// </summary>
		private int m_SdkScanVarId;
		/// <summary>
		/// Component key and observer id of the device-family observer registered in OnInitialised;
		/// reset to 0 once that observer is removed.
		/// </summary>
		private int m_SdkDeviceFamilyVarId;

		private delegate void DoOnUpdateDelegate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue);

		private BaseLabel lblScanResolutionNotSupported;
		private ctrlNotSupported ctrlScanResolutionNotSupported;
		
		public ctrlDisplayMeasurementSetup() : base(
			PF.VDM2000.Dtm.VAR.MenuMeasurementSetup.ToString(), false)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Uses the designed size (284 x 272) as the minimum scroll area, so scroll bars appear
			// when the host makes the control smaller than that.
			this.AutoScrollMinSize = this.Size;

			// Scan Resolution
			this.frameScanResolution.VariableName						= SELBERO.PF.VDM2000.Dtm.VAR.LabelScanResolution.ToString();
			this.cmbScanResolution.VariableName							= SELBERO.PF.VDM2000.Dtm.VAR.VarScanResolution.ToString();
			this.cmbScanResolution.ItemVariable							= SELBERO.PF.VDM2000.Dtm.VAR.VarComboListScanResolution.ToString();
			this.ctrlScanResolutionNotSupported.VariableName			= SELBERO.PF.VDM2000.Dtm.VAR.VarScanResolutionFeatureNotSupported.ToString();
			this.lblScanResolutionNotSupported.VariableName				= SELBERO.PF.VDM2000.Dtm.VAR.VarScanResolutionFeatureNotSupported.ToString();

			// Frequency
			this.frameScanFrequency.VariableName						= SELBERO.PF.VDM2000.Dtm.VAR.LabelScanFrequency.ToString();
			// Caption, combo box and unit label of the set value all bind to one variable, as do
			// the three measured-value controls below.
			this.lblCSetValue.VariableName								= SELBERO.PF.VDM2000.Dtm.VAR.VarScanFrequencySetValue.ToString();
			this.cmbSetValue.VariableName								= SELBERO.PF.VDM2000.Dtm.VAR.VarScanFrequencySetValue.ToString();
			this.lblSetValueUnit.VariableName							= SELBERO.PF.VDM2000.Dtm.VAR.VarScanFrequencySetValue.ToString();
			this.lblCMeasuredValue.VariableName							= SELBERO.PF.VDM2000.Dtm.VAR.VarScanFrequencyMeasuredValue.ToString();
			this.txtMeasuredValue.VariableName							= SELBERO.PF.VDM2000.Dtm.VAR.VarScanFrequencyMeasuredValue.ToString();
			this.lblMeasuredValueUnit.VariableName						= SELBERO.PF.VDM2000.Dtm.VAR.VarScanFrequencyMeasuredValue.ToString();
			
			// Scan direction
			this.frameScanDirection.VariableName						= SELBERO.PF.VDM2000.Dtm.VAR.VarScanDirection.ToString();
			this.rdScanDirection1.VariableName							= SELBERO.PF.VDM2000.Dtm.VAR.VarScanDirection.ToString();
			this.rdScanDirection2.VariableName							= SELBERO.PF.VDM2000.Dtm.VAR.VarScanDirection.ToString();

			// Set after InitializeComponent, which assigns SystemColors.Control, so that the
			// transparent colour is the one that stays.
			this.ctrlScanDirection.BackColor							= Color.Transparent;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed resources are released only on explicit disposal, and components only if a
			// container was created.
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
			this.frameScanResolution = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
			this.cmbScanResolution = new SELBERO.BaseUI.GenericControl.BaseComboBox();
			this.frameScanFrequency = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
			this.lblMeasuredValueUnit = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblSetValueUnit = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblCSetValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.txtMeasuredValue = new SELBERO.BaseUI.GenericControl.BaseTextBox();
			this.lblCMeasuredValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.frameScanDirection = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
			this.rdScanDirection2 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
			this.rdScanDirection1 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
			this.lblScanResolutionNotSupported = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.ctrlScanDirection = new SELBERO.PF.VDM2000.UI.Controls.ctrlScanDirection();
			this.cmbSetValue = new SELBERO.PF.VDM2000.UI.Controls.R2000BaseComboBox();
			this.ctrlScanResolutionNotSupported = new SELBERO.PF.VDM2000.UI.Controls.ctrlNotSupported();
			this.frameScanResolution.SuspendLayout();
			this.frameScanFrequency.SuspendLayout();
			this.frameScanDirection.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.Size = new System.Drawing.Size(284, 36);
			// 
			// frameScanResolution
			// 
			this.frameScanResolution.Controls.Add(this.lblScanResolutionNotSupported);
			this.frameScanResolution.Controls.Add(this.ctrlScanResolutionNotSupported);
			this.frameScanResolution.Controls.Add(this.cmbScanResolution);
			this.frameScanResolution.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.frameScanResolution.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Text;
			this.frameScanResolution.Location = new System.Drawing.Point(16, 40);
			this.frameScanResolution.Name = "frameScanResolution";
			this.frameScanResolution.Size = new System.Drawing.Size(267, 68);
			this.frameScanResolution.TabIndex = 86;
			this.frameScanResolution.TabStop = false;
			this.frameScanResolution.Text = "#ScanResolution#";
			this.frameScanResolution.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
			// 
			// cmbScanResolution
			// 
			this.cmbScanResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbScanResolution.Location = new System.Drawing.Point(12, 20);
			this.cmbScanResolution.Name = "cmbScanResolution";
			this.cmbScanResolution.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.cmbScanResolution.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ShowFrontClassEnumItemsOnly;
			this.cmbScanResolution.Size = new System.Drawing.Size(180, 21);
			this.cmbScanResolution.TabIndex = 0;
			this.cmbScanResolution.ValueChanged += new System.EventHandler(this.cmbScanResolution_ValueChanged);
			// 
			// frameScanFrequency
			// 
			this.frameScanFrequency.Controls.Add(this.lblMeasuredValueUnit);
			this.frameScanFrequency.Controls.Add(this.lblSetValueUnit);
			this.frameScanFrequency.Controls.Add(this.lblCSetValue);
			this.frameScanFrequency.Controls.Add(this.cmbSetValue);
			this.frameScanFrequency.Controls.Add(this.txtMeasuredValue);
			this.frameScanFrequency.Controls.Add(this.lblCMeasuredValue);
			this.frameScanFrequency.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.frameScanFrequency.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Text;
			this.frameScanFrequency.Location = new System.Drawing.Point(16, 114);
			this.frameScanFrequency.Name = "frameScanFrequency";
			this.frameScanFrequency.Size = new System.Drawing.Size(267, 76);
			this.frameScanFrequency.TabIndex = 87;
			this.frameScanFrequency.TabStop = false;
			this.frameScanFrequency.Text = "#ScanFrequency#";
			this.frameScanFrequency.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
			// 
			// lblMeasuredValueUnit
			// 
			this.lblMeasuredValueUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMeasuredValueUnit.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Label;
			this.lblMeasuredValueUnit.Location = new System.Drawing.Point(168, 48);
			this.lblMeasuredValueUnit.Name = "lblMeasuredValueUnit";
			this.lblMeasuredValueUnit.Size = new System.Drawing.Size(36, 20);
			this.lblMeasuredValueUnit.TabIndex = 11;
			this.lblMeasuredValueUnit.Text = "#Hz#";
			this.lblMeasuredValueUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblMeasuredValueUnit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
			// 
			// lblSetValueUnit
			// 
			this.lblSetValueUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSetValueUnit.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Label;
			this.lblSetValueUnit.Location = new System.Drawing.Point(168, 24);
			this.lblSetValueUnit.Name = "lblSetValueUnit";
			this.lblSetValueUnit.Size = new System.Drawing.Size(36, 20);
			this.lblSetValueUnit.TabIndex = 10;
			this.lblSetValueUnit.Text = "#Hz#";
			this.lblSetValueUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSetValueUnit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
			// 
			// lblCSetValue
			// 
			this.lblCSetValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCSetValue.Location = new System.Drawing.Point(8, 24);
			this.lblCSetValue.Name = "lblCSetValue";
			this.lblCSetValue.Size = new System.Drawing.Size(108, 20);
			this.lblCSetValue.TabIndex = 9;
			this.lblCSetValue.Text = "#MeasuredValue#";
			this.lblCSetValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCSetValue.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
			// 
			// txtMeasuredValue
			// 
			this.txtMeasuredValue.AccessType = SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessTypeNone;
			this.txtMeasuredValue.Location = new System.Drawing.Point(120, 48);
			this.txtMeasuredValue.MaxLength = 32;
			this.txtMeasuredValue.Name = "txtMeasuredValue";
			this.txtMeasuredValue.ReadOnly = true;
			this.txtMeasuredValue.Size = new System.Drawing.Size(44, 20);
			this.txtMeasuredValue.TabIndex = 7;
			this.txtMeasuredValue.TabStop = false;
			// 
			// lblCMeasuredValue
			// 
			this.lblCMeasuredValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCMeasuredValue.Location = new System.Drawing.Point(8, 48);
			this.lblCMeasuredValue.Name = "lblCMeasuredValue";
			this.lblCMeasuredValue.Size = new System.Drawing.Size(108, 20);
			this.lblCMeasuredValue.TabIndex = 6;
			this.lblCMeasuredValue.Text = "#MeasuredValue#";
			this.lblCMeasuredValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCMeasuredValue.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
			// 
			// frameScanDirection
			// 
			this.frameScanDirection.Controls.Add(this.ctrlScanDirection);
			this.frameScanDirection.Controls.Add(this.rdScanDirection2);
			this.frameScanDirection.Controls.Add(this.rdScanDirection1);
			this.frameScanDirection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.frameScanDirection.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Text;
			this.frameScanDirection.Location = new System.Drawing.Point(16, 196);
			this.frameScanDirection.Name = "frameScanDirection";
			this.frameScanDirection.Size = new System.Drawing.Size(267, 75);
			this.frameScanDirection.TabIndex = 88;
			this.frameScanDirection.TabStop = false;
			this.frameScanDirection.Text = "#ScanDirection#";
			this.frameScanDirection.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
			// 
			// rdScanDirection2
			// 
			this.rdScanDirection2.CheckValue = 1;
			this.rdScanDirection2.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Object;
			this.rdScanDirection2.Location = new System.Drawing.Point(12, 44);
			this.rdScanDirection2.Name = "rdScanDirection2";
			this.rdScanDirection2.Size = new System.Drawing.Size(136, 20);
			this.rdScanDirection2.TabIndex = 3;
			this.rdScanDirection2.Text = "#Clockwise#";
			this.rdScanDirection2.CheckedChanged += new System.EventHandler(this.rdScanDirection_CheckedChanged);
			// 
			// rdScanDirection1
			// 
			this.rdScanDirection1.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Object;
			this.rdScanDirection1.Location = new System.Drawing.Point(12, 20);
			this.rdScanDirection1.Name = "rdScanDirection1";
			this.rdScanDirection1.Size = new System.Drawing.Size(136, 20);
			this.rdScanDirection1.TabIndex = 2;
			this.rdScanDirection1.Text = "#CounterClockwise#";
			this.rdScanDirection1.CheckedChanged += new System.EventHandler(this.rdScanDirection_CheckedChanged);
			// 
			// lblScanResolutionNotSupported
			// 
			this.lblScanResolutionNotSupported.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Object;
			this.lblScanResolutionNotSupported.Location = new System.Drawing.Point(35, 46);
			this.lblScanResolutionNotSupported.Name = "lblScanResolutionNotSupported";
			this.lblScanResolutionNotSupported.Size = new System.Drawing.Size(226, 20);
			this.lblScanResolutionNotSupported.TabIndex = 33;
			this.lblScanResolutionNotSupported.Text = "#Feature not supported by connected device.#";
			this.lblScanResolutionNotSupported.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblScanResolutionNotSupported.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
			// 
			// ctrlScanDirection
			// 
			this.ctrlScanDirection.BackColor = System.Drawing.SystemColors.Control;
			this.ctrlScanDirection.Location = new System.Drawing.Point(168, 16);
			this.ctrlScanDirection.Name = "ctrlScanDirection";
			this.ctrlScanDirection.Size = new System.Drawing.Size(52, 52);
			this.ctrlScanDirection.TabIndex = 4;
			// 
			// cmbSetValue
			// 
			this.cmbSetValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSetValue.ItemVariable = "";
			this.cmbSetValue.Location = new System.Drawing.Point(120, 24);
			this.cmbSetValue.Name = "cmbSetValue";
			this.cmbSetValue.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.cmbSetValue.Scope = "GLOBAL";
			this.cmbSetValue.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ShowCurrentlyGenerateableEnumItemsOnly;
			this.cmbSetValue.Size = new System.Drawing.Size(44, 21);
			this.cmbSetValue.TabIndex = 8;
			// 
			// ctrlScanResolutionNotSupported
			// 
			this.ctrlScanResolutionNotSupported.Location = new System.Drawing.Point(13, 46);
			this.ctrlScanResolutionNotSupported.Name = "ctrlScanResolutionNotSupported";
			this.ctrlScanResolutionNotSupported.Value = 1;
			this.ctrlScanResolutionNotSupported.Size = new System.Drawing.Size(19, 18);
			this.ctrlScanResolutionNotSupported.TabIndex = 32;
			// 
			// ctrlDisplayMeasurementSetup
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.frameScanDirection);
			this.Controls.Add(this.frameScanFrequency);
			this.Controls.Add(this.frameScanResolution);
			this.Name = "ctrlDisplayMeasurementSetup";
			this.Size = new System.Drawing.Size(284, 272);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.Controls.SetChildIndex(this.frameScanResolution, 0);
			this.Controls.SetChildIndex(this.frameScanFrequency, 0);
			this.Controls.SetChildIndex(this.frameScanDirection, 0);
			this.frameScanResolution.ResumeLayout(false);
			this.frameScanFrequency.ResumeLayout(false);
			this.frameScanFrequency.PerformLayout();
			this.frameScanDirection.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Runs on the UI thread. The table is rebuilt from scratch on each update, so no entries
		/// from an earlier table remain. Each pair is cut off at '|' and then split at '=';
		/// NextString's result becomes the key and the rest of the pair the value. An empty string
		/// leaves the table empty. Once parsing is done, the current combo selection is applied.
		/// </summary>
		private void DoOnUpdateLabelModule(int iVariable, CWGenericSDKModule.enumLabelModuleObserverType enObserver, object newValue)
		{
			// Initialize hash table with variable for which maximum frequency must be displayed.
			m_FequenceMaxValue = new Hashtable();
						
			// Format: <ResolutionLabel1>=<FreqencyMaxVar1>|<ResolutionLabel2>=<FreqencyMaxVar2>|...
			string source = newValue.ToString();
			while(source != "")
			{
				string resolutionLabel		= ToolFunctions.NextString(ref source, "|");
				string frequenceMaxVariable = ToolFunctions.NextString(ref resolutionLabel, "=");

				// Hashtable.Add throws ArgumentException if two pairs yield the same key.
				this.m_FequenceMaxValue.Add(frequenceMaxVariable, resolutionLabel);
			}

			// Display maximum frequence, selected by device type and scan resolution
			cmbScanResolution_ValueChanged(null, null);
		}

		/// <summary>
		/// Label-module callback, which may be raised on another thread. BeginInvoke queues
		/// DoOnUpdateLabelModule on the UI thread without waiting. Notifications that arrive after
		/// disposal are dropped.
		/// </summary>
		public void OnUpdate(int iVariable, CWGenericSDKModule.enumLabelModuleObserverType enObserver, object newValue)
		{
			if (!IsDisposed)
			{
				if (InvokeRequired)
				{
					DoOnUpdateLabelModuleDelegate theDelegate = new DoOnUpdateLabelModuleDelegate(this.DoOnUpdateLabelModule);
					BeginInvoke(theDelegate, new object[] { iVariable, enObserver, newValue });
				}
				else
				{
					DoOnUpdateLabelModule(iVariable, enObserver, newValue);
				}
			}
		}
		private delegate void DoOnUpdateLabelModuleDelegate(int iVariable, CWGenericSDKModule.enumLabelModuleObserverType enObserver, object newValue);
		/// <summary>
		/// Maps a resolution key to its max-frequency item value. It is null until the first
		/// label-module update, so cmbScanResolution_ValueChanged does nothing before then.
		/// </summary>
		private	Hashtable m_FequenceMaxValue;

		/// <summary>
		/// Only Value_Modified notifications carrying the device-family id are handled; anything
		/// else is ignored.
		/// </summary>
		private void DoOnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			switch (enObserver)
			{
				case SDKTYPELIBLib.enumSDKStdAttributeObserver.enumSDKObserver_Value_Modified:
				{
					if (iVariable == this.m_SdkDeviceFamilyVarId)
					{
						// The device family is needed once: its observer is unregistered and its
						// id cleared before the max-frequency table observer is registered.
						base.ComponentManager.RemoveComponent(this.m_SdkDeviceFamilyVarId.ToString());
						this.m_SdkDeviceFamilyVarId = 0;

						this.m_SdkScanVarId = SDKComponentObserverDesc.GetNextId();
						string unsortedTabElements = "";
						// newValue must be a boxed int. The value 1 selects the HD table, and any
						// other value, for example 0, selects the UHD table.
						if ((int)newValue == 1)
						{ 
							// HD
							unsortedTabElements = SELBERO.PF.VDM2000.Dtm.VAR.VarScanResolutionMaxFrequencyHD.ToString();
						}
						else
						{
							// UHD
							unsortedTabElements = SELBERO.PF.VDM2000.Dtm.VAR.VarScanResolutionMaxFrequencyUHD.ToString();
						}

						// Reads the chosen variable in the Global scope; its values come back
						// through the label-module OnUpdate with m_SdkScanVarId as iVariable.
						base.ComponentManager.AddComponent(this.m_SdkScanVarId.ToString() , 
							new CWGenericSDKModule.CWLabelModuleObserver(
							SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessTypeRead, 
							"Global",
							unsortedTabElements,
							this, 
							m_SdkScanVarId, 
							CWGenericSDKModule.enumLabelModuleObserverType.CW_LABEL_OBSERVER_VAR_NAME));
					}
					break;
				}
			}
		}
		/// <summary>
		/// Explicit implementation for the standard observer interface. It uses the same dispose
		/// check and UI-thread marshalling as the label-module OnUpdate, but routes to DoOnUpdate.
		/// </summary>
		void CWGenericSDKModule.IXPObserverCallback.OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
		{
			if (!IsDisposed)
			{
				if (InvokeRequired)
				{
					DoOnUpdateDelegate theDelegate = new DoOnUpdateDelegate(this.DoOnUpdate);
					BeginInvoke(theDelegate, new object[] { iVariable, enObserver, newValue });
				}
				else
				{
					DoOnUpdate(iVariable, enObserver, newValue);
				}
			}
		}

		/// <summary>
		/// Shared by both radio buttons. The direction graphic takes the sender's CheckValue (1 for
		/// rdScanDirection2), and the sender's Checked state is not tested.
		/// </summary>
		private void rdScanDirection_CheckedChanged(object sender, EventArgs e)
		{
			SELBERO.BaseUI.GenericControl.BaseRadioButton rb = sender as SELBERO.BaseUI.GenericControl.BaseRadioButton;
			if (rb != null)
			{
				this.ctrlScanDirection.Value = rb.CheckValue;
			}
		}

		/// <summary>
		/// Also called directly with null arguments after a table update. Example: selected value 2
		/// looks up key "2"; if that key is present, its stored value becomes the maximum item of
		/// cmbSetValue, otherwise the current limit stays unchanged.
		/// </summary>
		private void cmbScanResolution_ValueChanged(object sender, EventArgs e)
		{
			// Get selected item value of the combo box cmbScanResolution.
			if (m_FequenceMaxValue != null)
			{
				long scanResolutionValue = 0;
				object itemData = scanResolutionValue;				
				cmbScanResolution.GetValue(ref itemData);
				// GetValue must hand back a boxed long, or this cast throws InvalidCastException.
				scanResolutionValue = (long)itemData;
									
				// Get the variable name of the maximum frequency by hash table with selected item value of the combo box cmbScanResolution is key:
				// Format: <ResolutionLabel>=<FreqencyMaxVar>|... 
				// If the variable name exit, get the maximum frequence of the scan resolution and set it in the combo box cmbSetValue.
				if (m_FequenceMaxValue.ContainsKey(scanResolutionValue.ToString()))
				{
					this.cmbSetValue.SetMaxItemValue(m_FequenceMaxValue[scanResolutionValue.ToString()].ToString());
				}
			}
		}

		/// <summary>
		/// Forwards only to cmbSetValue; no other control is reset here.
		/// </summary>
		public void DiscardUnsavedChanges()
		{
			this.cmbSetValue.DiscardUnsavedChanges();
		}

		/// <summary>
		/// Registers the device-family observer before base initialisation runs. Its first
		/// Value_Modified notification starts the chain in DoOnUpdate.
		/// </summary>
		protected override void OnInitialised()
		{
			this.m_SdkDeviceFamilyVarId = SDKComponentObserverDesc.GetNextId();

			base.ComponentManager.AddComponent(this.m_SdkDeviceFamilyVarId.ToString() , 
				new CWGenericSDKModule.CWSingleObserver(
				SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessTypeRead, 
				PF.VDM2000.Dtm.VAR.VarDeviceHD.ToString(),
				this, 
				this.m_SdkDeviceFamilyVarId, 
				SDKTYPELIBLib.enumSDKStdAttributeObserver.enumSDKObserver_Value_Modified));

			base.OnInitialised();
		}
	}
}
