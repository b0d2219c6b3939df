using System;
using System.Windows.Forms;
using System.Drawing;
using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using SELBERO.DTM.General;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.PF.BaseUi.UI.Controls;

namespace SELBERO.PF.VDM2000.UI.Display
{
	/// <summary>
	/// Ethernet setup page: the IP settings the device gets on download (mode, address, subnet
	/// mask and gateway, each as four octet boxes) and, read-only, the settings it uses now.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class ctrlDisplayEthernetSetup : ctrlBaseDisplayControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameIPSettings;
		private SELBERO.BaseUI.GenericControl.BaseCheckBox chkIPDownload;
		private SELBERO.BaseUI.GenericControl.BaseRadioButton rdIPMode0;
		private SELBERO.BaseUI.GenericControl.BaseRadioButton rdIPMode1;
		private SELBERO.BaseUI.GenericControl.BaseRadioButton rdIPMode2;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCIPAddress;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCSubnetMask;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCGateway;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblEthernetChangeHint;
		private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameIPSettingsCurrent;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCIPModeCurrent;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblIPModeCurrent;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCIPAddressCurrent;
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtIPAddressCurrent;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCSubnetMaskCurrent;
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtSubnetMaskCurrent;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCGatewayCurrent;
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtGatewayCurrent;
		private SELBERO.BaseUI.GenericControl.BaseButton btRebootDevice;

		/// <summary>
		/// Octet boxes of address, subnet mask and gateway, one row of four per setting.
		/// </summary>
		private BaseTextBox[][] m_Octets;

		/// <summary>
		/// Per row, the dotted default from R2000.CFG [EthernetSetup] that BeforeValidateValues
		/// puts into a static row left at 0.0.0.0. Empty means no default.
		/// </summary>
		private string[] m_DefaultValues = new string[] { "", "", "" };

		#region CONSTRUCTORS
		public ctrlDisplayEthernetSetup():base(VAR.MenuEthernetSetup.ToString(), false)
		{
			InitializeComponent();

			this.frameIPSettings.VariableName = VAR.LabelIPSettings.ToString();
			this.chkIPDownload.VariableName = VAR.VarIPDownload.ToString();

			// The three radio buttons share VarIPMode; CheckValue is the mode each stands for (0
			// static, 1 DHCP, 2 AutoIP, as VDM2000IPCmdEthernetSetup translates them).
			this.rdIPMode0.VariableName = VAR.VarIPMode.ToString();
			this.rdIPMode0.CheckValue = 0;
			this.rdIPMode0.LabelType = EnumBaseLabelType.EnumEntry;
			this.rdIPMode1.VariableName = VAR.VarIPMode.ToString();
			this.rdIPMode1.CheckValue = 1;
			this.rdIPMode1.LabelType = EnumBaseLabelType.EnumEntry;
			this.rdIPMode2.VariableName = VAR.VarIPMode.ToString();
			this.rdIPMode2.CheckValue = 2;
			this.rdIPMode2.LabelType = EnumBaseLabelType.EnumEntry;

			this.lblCIPAddress.VariableName = VAR.VarIPAddress.ToString();
			this.lblCSubnetMask.VariableName = VAR.VarIPSubnetMask.ToString();
			this.lblCGateway.VariableName = VAR.VarIPGateway.ToString();
			// The four octets follow their whole-value member directly in VAR, so the octet of
			// row r and position i is the row's first member plus 1 + i.
			VAR[] rows = new VAR[] { VAR.VarIPAddress, VAR.VarIPSubnetMask, VAR.VarIPGateway };
			for (int r = 0; r < rows.Length; r++)
			{
				for (int i = 0; i < 4; i++)
				{
					// m_Octets is built in InitializeComponent, so this loop must run after it.
					BaseTextBox octet = m_Octets[r][i];
					// For example, row 1 (VarIPSubnetMask) and i = 2 bind VarIPSubnetMask + 3, the
					// third octet of the mask.
					octet.VariableName = ((VAR)((int)rows[r] + 1 + i)).ToString();
					// Enabled follows the IP mode (rdIPMode_CheckedChanged), so the variable
					// handling does not switch it.
					octet.UseHandling = false;
					octet.ValidationVariableName = VAR.VarValidateVariable.ToString();
					octet.OnChanged += new DelegateOnChanged(this.OnVarChanged);
				}
			}
			this.lblEthernetChangeHint.VariableName = VAR.LabelEthenetChangeHint.ToString();

			this.frameIPSettingsCurrent.VariableName = VAR.LabelIPSettingsCurrent.ToString();
			this.lblCIPModeCurrent.VariableName = VAR.VarIPModeCurrent.ToString();
			this.lblIPModeCurrent.VariableName = VAR.VarIPModeCurrent.ToString();
			this.lblCIPAddressCurrent.VariableName = VAR.VarIPAddressCurrent.ToString();
			this.txtIPAddressCurrent.VariableName = VAR.VarIPAddressCurrent.ToString();
			this.lblCSubnetMaskCurrent.VariableName = VAR.VarIPSubnetMaskCurrent.ToString();
			this.txtSubnetMaskCurrent.VariableName = VAR.VarIPSubnetMaskCurrent.ToString();
			this.lblCGatewayCurrent.VariableName = VAR.VarIPGatewayCurrent.ToString();
			this.txtGatewayCurrent.VariableName = VAR.VarIPGatewayCurrent.ToString();

			// Changed settings take effect after a restart, which the same button on the service
			// page also starts.
			this.btRebootDevice.VariableName = VAR.ButtonRebootDevice.ToString();

			// This is set after InitializeComponent has set Size, so it takes the designed 561 x
			// 390.
			this.AutoScrollMinSize = this.Size;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.frameIPSettings = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
			this.chkIPDownload = new SELBERO.BaseUI.GenericControl.BaseCheckBox();
			this.rdIPMode0 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
			this.rdIPMode1 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
			this.rdIPMode2 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
			this.lblCIPAddress = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblCSubnetMask = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblCGateway = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblEthernetChangeHint = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.frameIPSettingsCurrent = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
			this.lblCIPModeCurrent = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblIPModeCurrent = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblCIPAddressCurrent = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.txtIPAddressCurrent = new SELBERO.BaseUI.GenericControl.BaseTextBox();
			this.lblCSubnetMaskCurrent = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.txtSubnetMaskCurrent = new SELBERO.BaseUI.GenericControl.BaseTextBox();
			this.lblCGatewayCurrent = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.txtGatewayCurrent = new SELBERO.BaseUI.GenericControl.BaseTextBox();
			this.btRebootDevice = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.frameIPSettings.SuspendLayout();
			this.frameIPSettingsCurrent.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.Size = new System.Drawing.Size(561, 36);
			// 
			// chkIPDownload
			// 
			this.chkIPDownload.Location = new System.Drawing.Point(12, 20);
			this.chkIPDownload.Name = "chkIPDownload";
			this.chkIPDownload.Size = new System.Drawing.Size(300, 20);
			this.chkIPDownload.TabIndex = 0;
			this.chkIPDownload.Text = "#IPDownload#";
			// 
			// rdIPMode0, rdIPMode1, rdIPMode2
			// 
			this.rdIPMode0.Location = new System.Drawing.Point(12, 44);
			this.rdIPMode0.Name = "rdIPMode0";
			this.rdIPMode0.Size = new System.Drawing.Size(96, 20);
			this.rdIPMode0.TabIndex = 1;
			this.rdIPMode0.Text = "#Static#";
			this.rdIPMode0.CheckedChanged += new System.EventHandler(this.rdIPMode_CheckedChanged);
			this.rdIPMode1.Location = new System.Drawing.Point(112, 44);
			this.rdIPMode1.Name = "rdIPMode1";
			this.rdIPMode1.Size = new System.Drawing.Size(96, 20);
			this.rdIPMode1.TabIndex = 2;
			this.rdIPMode1.Text = "#DHCP#";
			this.rdIPMode1.CheckedChanged += new System.EventHandler(this.rdIPMode_CheckedChanged);
			this.rdIPMode2.Location = new System.Drawing.Point(212, 44);
			this.rdIPMode2.Name = "rdIPMode2";
			this.rdIPMode2.Size = new System.Drawing.Size(96, 20);
			this.rdIPMode2.TabIndex = 3;
			this.rdIPMode2.Text = "#AutoIP#";
			this.rdIPMode2.CheckedChanged += new System.EventHandler(this.rdIPMode_CheckedChanged);
			// 
			// lblCIPAddress, lblCSubnetMask, lblCGateway and their octet boxes
			// 
			BaseLabel[] captions = new BaseLabel[] { this.lblCIPAddress, this.lblCSubnetMask, this.lblCGateway };
			string[] captiontexts = new string[] { "#IPAddress#", "#SubnetMask#", "#Gateway#" };
			m_Octets = new BaseTextBox[3][];
			for (int r = 0; r < 3; r++)
			{
				int top = 74 + r * 28;
				captions[r].Location = new System.Drawing.Point(12, top);
				captions[r].Name = "lblC" + r;
				captions[r].Size = new System.Drawing.Size(120, 20);
				captions[r].Text = captiontexts[r];
				captions[r].TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				captions[r].WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
				this.frameIPSettings.Controls.Add(captions[r]);
				m_Octets[r] = new BaseTextBox[4];
				for (int i = 0; i < 4; i++)
				{
					BaseTextBox octet = new SELBERO.BaseUI.GenericControl.BaseTextBox();
					octet.BackColor = System.Drawing.SystemColors.Window;
					octet.Location = new System.Drawing.Point(136 + i * 40, top);
					octet.MaxLength = 3;
					octet.Name = "txtOctet" + r + i;
					octet.ShowToBeWrittenState = false;
					octet.Size = new System.Drawing.Size(32, 20);
					octet.TabIndex = 4 + r * 4 + i;
					octet.ValidCharacters = "0123456789";
					octet.GotFocus += new System.EventHandler(this.txtOctet_GotFocus);
					m_Octets[r][i] = octet;
					this.frameIPSettings.Controls.Add(octet);
					if (i < 3)
					{
						BaseLabel point = new SELBERO.BaseUI.GenericControl.BaseLabel();
						point.Location = new System.Drawing.Point(164 + i * 40, top);
						point.Name = "lblCPoint" + r + i;
						point.Size = new System.Drawing.Size(8, 20);
						point.Text = ".";
						point.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
						point.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
						this.frameIPSettings.Controls.Add(point);
					}
				}
			}
			// 
			// lblEthernetChangeHint
			// 
			this.lblEthernetChangeHint.Location = new System.Drawing.Point(12, 158);
			this.lblEthernetChangeHint.Name = "lblEthernetChangeHint";
			this.lblEthernetChangeHint.Size = new System.Drawing.Size(320, 32);
			this.lblEthernetChangeHint.Text = "#EthernetChangeHint#";
			this.lblEthernetChangeHint.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
			// 
			// frameIPSettings
			// 
			this.frameIPSettings.Controls.Add(this.chkIPDownload);
			this.frameIPSettings.Controls.Add(this.rdIPMode0);
			this.frameIPSettings.Controls.Add(this.rdIPMode1);
			this.frameIPSettings.Controls.Add(this.rdIPMode2);
			this.frameIPSettings.Controls.Add(this.lblEthernetChangeHint);
			this.frameIPSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.frameIPSettings.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Text;
			this.frameIPSettings.Location = new System.Drawing.Point(8, 44);
			this.frameIPSettings.Name = "frameIPSettings";
			this.frameIPSettings.Size = new System.Drawing.Size(344, 198);
			this.frameIPSettings.TabIndex = 1;
			this.frameIPSettings.TabStop = false;
			this.frameIPSettings.Text = "#IPSettings#";
			this.frameIPSettings.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
			// 
			// frameIPSettingsCurrent: read-only captions and values of the settings in use
			// 
			BaseLabel[] currentcaptions = new BaseLabel[] { this.lblCIPModeCurrent, this.lblCIPAddressCurrent, this.lblCSubnetMaskCurrent, this.lblCGatewayCurrent };
			for (int r = 0; r < currentcaptions.Length; r++)
			{
				currentcaptions[r].Location = new System.Drawing.Point(12, 20 + r * 28);
				currentcaptions[r].Name = "lblCCurrent" + r;
				currentcaptions[r].Size = new System.Drawing.Size(120, 20);
				currentcaptions[r].TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				currentcaptions[r].WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
				this.frameIPSettingsCurrent.Controls.Add(currentcaptions[r]);
			}
			this.lblCIPModeCurrent.Text = "#IPMode#";
			this.lblCIPAddressCurrent.Text = "#IPAddress#";
			this.lblCSubnetMaskCurrent.Text = "#SubnetMask#";
			this.lblCGatewayCurrent.Text = "#Gateway#";
			this.lblIPModeCurrent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblIPModeCurrent.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.ValueEnum;
			this.lblIPModeCurrent.Location = new System.Drawing.Point(136, 20);
			this.lblIPModeCurrent.Name = "lblIPModeCurrent";
			this.lblIPModeCurrent.Size = new System.Drawing.Size(152, 20);
			this.lblIPModeCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblIPModeCurrent.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
			this.frameIPSettingsCurrent.Controls.Add(this.lblIPModeCurrent);
			BaseTextBox[] currentvalues = new BaseTextBox[] { this.txtIPAddressCurrent, this.txtSubnetMaskCurrent, this.txtGatewayCurrent };
			for (int r = 0; r < currentvalues.Length; r++)
			{
				currentvalues[r].AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
				currentvalues[r].Location = new System.Drawing.Point(136, 48 + r * 28);
				currentvalues[r].Name = "txtCurrent" + r;
				currentvalues[r].ReadOnly = true;
				currentvalues[r].Size = new System.Drawing.Size(152, 20);
				currentvalues[r].TabStop = false;
				this.frameIPSettingsCurrent.Controls.Add(currentvalues[r]);
			}
			this.frameIPSettingsCurrent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.frameIPSettingsCurrent.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Text;
			this.frameIPSettingsCurrent.Location = new System.Drawing.Point(8, 250);
			this.frameIPSettingsCurrent.Name = "frameIPSettingsCurrent";
			this.frameIPSettingsCurrent.Size = new System.Drawing.Size(344, 132);
			this.frameIPSettingsCurrent.TabIndex = 2;
			this.frameIPSettingsCurrent.TabStop = false;
			this.frameIPSettingsCurrent.Text = "#IPSettingsCurrent#";
			this.frameIPSettingsCurrent.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
			// 
			// btRebootDevice
			// 
			this.btRebootDevice.Location = new System.Drawing.Point(364, 358);
			this.btRebootDevice.Name = "btRebootDevice";
			this.btRebootDevice.ReadOnlyColor = System.Drawing.Color.Empty;
			this.btRebootDevice.Size = new System.Drawing.Size(140, 24);
			this.btRebootDevice.TabIndex = 3;
			this.btRebootDevice.Text = "#RebootDevice#";
			this.btRebootDevice.ValueColor = System.Drawing.Color.Empty;
			// 
			// ctrlDisplayEthernetSetup
			// 
			this.Controls.Add(this.frameIPSettings);
			this.Controls.Add(this.frameIPSettingsCurrent);
			this.Controls.Add(this.btRebootDevice);
			this.Name = "ctrlDisplayEthernetSetup";
			this.Size = new System.Drawing.Size(561, 390);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.frameIPSettings.ResumeLayout(false);
			this.frameIPSettingsCurrent.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region public methods
		/// <summary>
		/// Reads the dotted defaults of the static settings from R2000.CFG, section EthernetSetup,
		/// keys DefaultIPAddress, DefaultSubnetMask and DefaultGateway. A missing key means no
		/// default for that row.
		/// </summary>
		public void LoadDefaultValues(IniFile ini)
		{
			// The key order must match the row order of m_Octets: address, subnet mask, gateway.
			string[] keys = new string[] { "DefaultIPAddress", "DefaultSubnetMask", "DefaultGateway" };
			for (int r = 0; r < keys.Length; r++)
			{
				// A missing key yields "", and Trim makes a blank value count as no default too.
				m_DefaultValues[r] = ini.IniReadValue("EthernetSetup", keys[r], "").Trim();
			}
		}

		/// <summary>
		/// Runs before the container validates the shown values. With DHCP or AutoIP selected
		/// the device ignores the static rows, so their unsaved edits are dropped and neither
		/// checked nor written. With static selected, a row left at 0.0.0.0 gets its default from
		/// R2000.CFG, if one is given.
		/// </summary>
		public void BeforeValidateValues()
		{
			// m_DefaultValues has one entry per row, so both arrays must keep three rows.
			for (int r = 0; r < m_Octets.Length; r++)
			{
				// Not static also covers the case where no radio button is checked, and then the
				// rows are dropped as well.
				if (!rdIPMode0.Checked)
				{
					foreach (BaseTextBox octet in m_Octets[r])
					{
						octet.DiscardUnsavedChanges();
					}
				}
				else if (m_DefaultValues[r] != "")
				{
					bool empty = true;
					foreach (BaseTextBox octet in m_Octets[r])
					{
						empty = empty && (ToolFunctions.ToInt(octet.Text) == 0);
					}
					if (empty)
					{
						string value = m_DefaultValues[r];
						foreach (BaseTextBox octet in m_Octets[r])
						{
							octet.Text = ToolFunctions.ToByte(ToolFunctions.NextString(ref value, ".")).ToString();
						}
					}
				}
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Selecting the whole octet on focus makes typing replace it.
		/// </summary>
		private void txtOctet_GotFocus(object sender, System.EventArgs e)
		{
			BaseTextBox textBox = sender as BaseTextBox;
			// This handler is meant for the octet boxes. Any other sender is ignored.
			if( textBox != null )
			{
				textBox.SelectAll();
			}
		}

		/// <summary>
		/// The octet boxes are editable only with the static mode selected.
		/// </summary>
		private void rdIPMode_CheckedChanged(object sender, System.EventArgs e)
		{
			// This handler fires for each radio button, including the one being unchecked. Reading
			// rdIPMode0 instead of the sender gives the same result every time.
			bool isStatic = this.rdIPMode0.Checked;
			foreach (BaseTextBox[] row in m_Octets)
			{
				foreach (BaseTextBox octet in row)
				{
					octet.Enabled = isStatic;
					octet.Handling = isStatic ? enumHandling.Normal : enumHandling.ReadOnly;
				}
			}
		}
		#endregion
	}
}
