/*
 * Builds the service diagnosis page as a display control registered under the MenuServiceDiagnosis
 * name. InitializeComponent creates and places the child controls with captions wrapped in #
 * marks: four read-only version text boxes with labels, a factory reset and a reboot button, two
 * locator indication radio buttons and a 300 by 300 LED display. The constructor calls it first
 * because it then binds each control by setting VariableName to a VAR member's name. A label and
 * its text box share one name, and the locator frame, both radio buttons and the LED display all
 * share VarLocatorIndication.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.PF.VDM2000.UI.Controls;
using SDKTYPELIBLib;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.BaseUi.UI;

namespace SELBERO.PF.VDM2000.UI.Display
{
    /// <summary>
    /// Keeps this public control hidden from COM clients even when the assembly as a whole is
    /// exposed to COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class ctrlDisplayServiceDiagnosis : ctrlBaseDisplayControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameVersionInformation;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCFirmwareVersion;
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtHardwareVersion;
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtFirmwareVersion;
		private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameDeviceReset;
		private SELBERO.BaseUI.GenericControl.BaseButton btDeviceReset;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCHardwareVersion;
		private SELBERO.BaseUI.GenericControl.BaseRadioButton rdLocatorIndication1;
		private SELBERO.BaseUI.GenericControl.BaseRadioButton rdLocatorIndication0;
		private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameLocatorIndication;
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtProtocolRevision;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCProtocolRevision;
		private SELBERO.BaseUI.GenericControl.BaseButton btDeviceReboot;
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtDetectionVersion;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCDetectionVersion;
		private SELBERO.PF.VDM2000.UI.Controls.ctrlLEDDisplay ctrlLEDDisplay;

		#region CONSTRUCTORS
		//------------------------------------------------------------------------------
		// PUBLIC : CONSTRUCTORS
		//------------------------------------------------------------------------------
		public ctrlDisplayServiceDiagnosis():base(VAR.MenuServiceDiagnosis.ToString(), false)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// group box with description of version
			this.frameVersionInformation.VariableName = VAR.LabelVersionInformation.ToString();
			
			// Each label and its text box get the same variable name, so a version row's caption
			// and value come from one variable; the text boxes are read-only with access type
			// READ.
			this.lblCFirmwareVersion.VariableName = VAR.VarFirmwareVersion.ToString();
			this.txtFirmwareVersion.VariableName = VAR.VarFirmwareVersion.ToString();

			this.lblCHardwareVersion.VariableName = VAR.VarHardwareVersion.ToString();
			this.txtHardwareVersion.VariableName = VAR.VarHardwareVersion.ToString();

			this.lblCProtocolRevision.VariableName = VAR.VarProtocolVersion.ToString();
			this.txtProtocolRevision.VariableName = VAR.VarProtocolVersion.ToString();

            this.lblCDetectionVersion.VariableName = VAR.VarDetectionVersion.ToString();
            this.txtDetectionVersion.VariableName = VAR.VarDetectionVersion.ToString();

			// group box with device reset button
			this.frameDeviceReset.VariableName = VAR.LabelServiceOperation.ToString();
			this.btDeviceReset.VariableName = VAR.ButtonRestoreFactorySettings.ToString();
			this.btDeviceReboot.VariableName = VAR.ButtonRebootDevice.ToString();

			// group box with locator indication buttons
			this.frameLocatorIndication.VariableName = VAR.VarLocatorIndication.ToString();
						
			// The radio button with CheckValue 0 carries the #enabled# caption and the one with
			// CheckValue 1 carries #disabled#. Both take LabelType EnumEntry here, unlike the
			// group boxes, which the designer set to Text.
			this.rdLocatorIndication0.VariableName = VAR.VarLocatorIndication.ToString();
			this.rdLocatorIndication0.CheckValue = 0;
			this.rdLocatorIndication0.LabelType = EnumBaseLabelType.EnumEntry;
			
			this.rdLocatorIndication1.VariableName = VAR.VarLocatorIndication.ToString();
			this.rdLocatorIndication1.CheckValue = 1;
			this.rdLocatorIndication1.LabelType = EnumBaseLabelType.EnumEntry;

			// LED display
			this.ctrlLEDDisplay.Value = (int) 60;
			this.ctrlLEDDisplay.BackColor = Color.Transparent;
			this.ctrlLEDDisplay.VariableName = VAR.VarLocatorIndication.ToString();

            // This is taken after InitializeComponent has set the size to 561 by 359, so a smaller
            // host area makes the page scroll, AutoScroll being on, instead of squeezing its
            // children.
            this.AutoScrollMinSize = this.Size;
		}//ctrlDisplayServiceDiagnosis


		//------------------------------------------------------------------------------
		// PUBLIC : DESTRUCTORS
		//------------------------------------------------------------------------------
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed children are released only on an explicit Dispose, while base.Dispose runs
			// in both cases so the inherited control still cleans up.
			if (disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}//Dispose

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.frameVersionInformation = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
            this.txtDetectionVersion = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCDetectionVersion = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.txtProtocolRevision = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCProtocolRevision = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.txtFirmwareVersion = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCFirmwareVersion = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.txtHardwareVersion = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCHardwareVersion = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.frameDeviceReset = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
            this.btDeviceReboot = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btDeviceReset = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.ctrlLEDDisplay = new SELBERO.PF.VDM2000.UI.Controls.ctrlLEDDisplay();
            this.rdLocatorIndication1 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.rdLocatorIndication0 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.frameLocatorIndication = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
            this.frameVersionInformation.SuspendLayout();
            this.frameDeviceReset.SuspendLayout();
            this.frameLocatorIndication.SuspendLayout();
            this.SuspendLayout();
            // panelTop
            // 
            this.panelTop.Size = new System.Drawing.Size(561, 36);
            // 
            // frameVersionInformation
            // 
            this.frameVersionInformation.Controls.Add(this.txtDetectionVersion);
            this.frameVersionInformation.Controls.Add(this.lblCDetectionVersion);
            this.frameVersionInformation.Controls.Add(this.txtProtocolRevision);
            this.frameVersionInformation.Controls.Add(this.lblCProtocolRevision);
            this.frameVersionInformation.Controls.Add(this.txtFirmwareVersion);
            this.frameVersionInformation.Controls.Add(this.lblCFirmwareVersion);
            this.frameVersionInformation.Controls.Add(this.txtHardwareVersion);
            this.frameVersionInformation.Controls.Add(this.lblCHardwareVersion);
            this.frameVersionInformation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.frameVersionInformation.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Text;
            this.frameVersionInformation.Location = new System.Drawing.Point(16, 40);
            this.frameVersionInformation.Name = "frameVersionInformation";
            this.frameVersionInformation.Size = new System.Drawing.Size(236, 100);
            this.frameVersionInformation.TabIndex = 88;
            this.frameVersionInformation.TabStop = false;
            this.frameVersionInformation.Text = "#VersionInformation#";
            this.frameVersionInformation.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Text;
            // 
            // txtDetectionVersion
            // 
            this.txtDetectionVersion.AccessType = SDKTYPELIBLib.enumSDKAccessType.READ;
            this.txtDetectionVersion.Location = new System.Drawing.Point(136, 72);
            this.txtDetectionVersion.MaxLength = 32;
            this.txtDetectionVersion.Name = "txtDetectionVersion";
            this.txtDetectionVersion.ReadOnly = true;
            this.txtDetectionVersion.Size = new System.Drawing.Size(92, 20);
            this.txtDetectionVersion.TabIndex = 14;
            this.txtDetectionVersion.TabStop = false;
            // 
            // lblCDetectionVersion
            // 
            this.lblCDetectionVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCDetectionVersion.Location = new System.Drawing.Point(8, 72);
            this.lblCDetectionVersion.Name = "lblCDetectionVersion";
            this.lblCDetectionVersion.Size = new System.Drawing.Size(124, 20);
            this.lblCDetectionVersion.TabIndex = 13;
            this.lblCDetectionVersion.Text = "#ProtocolRevision#";
            this.lblCDetectionVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCDetectionVersion.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Text;
            // 
            // txtProtocolRevision
            // 
            this.txtProtocolRevision.AccessType = SDKTYPELIBLib.enumSDKAccessType.READ;
            this.txtProtocolRevision.Location = new System.Drawing.Point(136, 72);
            this.txtProtocolRevision.MaxLength = 32;
            this.txtProtocolRevision.Name = "txtProtocolRevision";
            this.txtProtocolRevision.ReadOnly = true;
            this.txtProtocolRevision.Size = new System.Drawing.Size(92, 20);
            this.txtProtocolRevision.TabIndex = 12;
            this.txtProtocolRevision.TabStop = false;
            // 
            // lblCProtocolRevision
            // 
            this.lblCProtocolRevision.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCProtocolRevision.Location = new System.Drawing.Point(8, 72);
            this.lblCProtocolRevision.Name = "lblCProtocolRevision";
            this.lblCProtocolRevision.Size = new System.Drawing.Size(124, 20);
            this.lblCProtocolRevision.TabIndex = 11;
            this.lblCProtocolRevision.Text = "#ProtocolRevision#";
            this.lblCProtocolRevision.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCProtocolRevision.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Text;
            // 
            // txtFirmwareVersion
            // 
            this.txtFirmwareVersion.AccessType = SDKTYPELIBLib.enumSDKAccessType.READ;
            this.txtFirmwareVersion.Location = new System.Drawing.Point(136, 24);
            this.txtFirmwareVersion.MaxLength = 32;
            this.txtFirmwareVersion.Name = "txtFirmwareVersion";
            this.txtFirmwareVersion.ReadOnly = true;
            this.txtFirmwareVersion.Size = new System.Drawing.Size(92, 20);
            this.txtFirmwareVersion.TabIndex = 10;
            this.txtFirmwareVersion.TabStop = false;
            // 
            // lblCFirmwareVersion
            // 
            this.lblCFirmwareVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCFirmwareVersion.Location = new System.Drawing.Point(8, 24);
            this.lblCFirmwareVersion.Name = "lblCFirmwareVersion";
            this.lblCFirmwareVersion.Size = new System.Drawing.Size(124, 20);
            this.lblCFirmwareVersion.TabIndex = 9;
            this.lblCFirmwareVersion.Text = "#FirmwareRevision#";
            this.lblCFirmwareVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCFirmwareVersion.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Text;
            // 
            // txtHardwareVersion
            // 
            this.txtHardwareVersion.AccessType = SDKTYPELIBLib.enumSDKAccessType.READ;
            this.txtHardwareVersion.Location = new System.Drawing.Point(136, 48);
            this.txtHardwareVersion.MaxLength = 32;
            this.txtHardwareVersion.Name = "txtHardwareVersion";
            this.txtHardwareVersion.ReadOnly = true;
            this.txtHardwareVersion.Size = new System.Drawing.Size(92, 20);
            this.txtHardwareVersion.TabIndex = 7;
            this.txtHardwareVersion.TabStop = false;
            // 
            // lblCHardwareVersion
            // 
            this.lblCHardwareVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCHardwareVersion.Location = new System.Drawing.Point(8, 48);
            this.lblCHardwareVersion.Name = "lblCHardwareVersion";
            this.lblCHardwareVersion.Size = new System.Drawing.Size(124, 20);
            this.lblCHardwareVersion.TabIndex = 6;
            this.lblCHardwareVersion.Text = "#HardwareRevision#";
            this.lblCHardwareVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCHardwareVersion.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Text;
            // 
            // frameDeviceReset
            // 
            this.frameDeviceReset.Controls.Add(this.btDeviceReboot);
            this.frameDeviceReset.Controls.Add(this.btDeviceReset);
            this.frameDeviceReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.frameDeviceReset.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Text;
            this.frameDeviceReset.Location = new System.Drawing.Point(16, 220);
            this.frameDeviceReset.Name = "frameDeviceReset";
            this.frameDeviceReset.Size = new System.Drawing.Size(236, 88);
            this.frameDeviceReset.TabIndex = 89;
            this.frameDeviceReset.TabStop = false;
            this.frameDeviceReset.Text = "#DeviceReset#";
            this.frameDeviceReset.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Text;
            // 
            // btDeviceReboot
            // 
            this.btDeviceReboot.Location = new System.Drawing.Point(20, 52);
            this.btDeviceReboot.Name = "btDeviceReboot";
            this.btDeviceReboot.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btDeviceReboot.Size = new System.Drawing.Size(200, 24);
            this.btDeviceReboot.TabIndex = 16;
            this.btDeviceReboot.Text = "#RebootDevice#";
            this.btDeviceReboot.ValueColor = System.Drawing.Color.Empty;
            // 
            // btDeviceReset
            // 
            this.btDeviceReset.Location = new System.Drawing.Point(20, 24);
            this.btDeviceReset.Name = "btDeviceReset";
            this.btDeviceReset.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btDeviceReset.Size = new System.Drawing.Size(200, 24);
            this.btDeviceReset.TabIndex = 0;
            this.btDeviceReset.Text = "#RestoreFactorySettings#";
            this.btDeviceReset.ValueColor = System.Drawing.Color.Empty;
            // 
            // ctrlLEDDisplay
            // 
            this.ctrlLEDDisplay.BackColor = System.Drawing.Color.Transparent;
            this.ctrlLEDDisplay.Location = new System.Drawing.Point(256, 40);
            this.ctrlLEDDisplay.LocatorIndication = false;
            this.ctrlLEDDisplay.Name = "ctrlLEDDisplay";
            this.ctrlLEDDisplay.Size = new System.Drawing.Size(300, 300);
            this.ctrlLEDDisplay.TabIndex = 90;
            // 
            // rdLocatorIndication1
            // 
            this.rdLocatorIndication1.BackColor = System.Drawing.SystemColors.Control;
            this.rdLocatorIndication1.Location = new System.Drawing.Point(16, 44);
            this.rdLocatorIndication1.Name = "rdLocatorIndication1";
            this.rdLocatorIndication1.Size = new System.Drawing.Size(120, 16);
            this.rdLocatorIndication1.TabIndex = 92;
            this.rdLocatorIndication1.Text = "#disabled#";
            this.rdLocatorIndication1.UseVisualStyleBackColor = false;
            this.rdLocatorIndication1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Text;
            // 
            // rdLocatorIndication0
            // 
            this.rdLocatorIndication0.BackColor = System.Drawing.SystemColors.Control;
            this.rdLocatorIndication0.Location = new System.Drawing.Point(16, 20);
            this.rdLocatorIndication0.Name = "rdLocatorIndication0";
            this.rdLocatorIndication0.Size = new System.Drawing.Size(120, 16);
            this.rdLocatorIndication0.TabIndex = 91;
            this.rdLocatorIndication0.Text = "#enabled#";
            this.rdLocatorIndication0.UseVisualStyleBackColor = false;
            this.rdLocatorIndication0.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Text;
            // 
            // frameLocatorIndication
            // 
            this.frameLocatorIndication.Controls.Add(this.rdLocatorIndication0);
            this.frameLocatorIndication.Controls.Add(this.rdLocatorIndication1);
            this.frameLocatorIndication.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.frameLocatorIndication.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Text;
            this.frameLocatorIndication.Location = new System.Drawing.Point(16, 144);
            this.frameLocatorIndication.Name = "frameLocatorIndication";
            this.frameLocatorIndication.Size = new System.Drawing.Size(236, 68);
            this.frameLocatorIndication.TabIndex = 93;
            this.frameLocatorIndication.TabStop = false;
            this.frameLocatorIndication.Text = "#LocatorIndication#";
            this.frameLocatorIndication.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Text;
            // 
            // ctrlDisplayServiceDiagnosis
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.frameLocatorIndication);
            this.Controls.Add(this.ctrlLEDDisplay);
            this.Controls.Add(this.frameDeviceReset);
            this.Controls.Add(this.frameVersionInformation);
            this.Name = "ctrlDisplayServiceDiagnosis";
            this.Size = new System.Drawing.Size(561, 359);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.frameVersionInformation, 0);
            this.Controls.SetChildIndex(this.frameDeviceReset, 0);
            this.Controls.SetChildIndex(this.ctrlLEDDisplay, 0);
            this.Controls.SetChildIndex(this.frameLocatorIndication, 0);
            this.frameVersionInformation.ResumeLayout(false);
            this.frameVersionInformation.PerformLayout();
            this.frameDeviceReset.ResumeLayout(false);
            this.frameLocatorIndication.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion
	}//ctrlDisplayServiceDiagnosis
}
