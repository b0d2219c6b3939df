/*
 * Shows device identity data (vendor, product name, part number, serial, MAC and IP address) in
 * read-only text boxes, and lets the user edit the tag and the user notes. Each label and text box
 * is tied to a device variable through VariableName in the constructor. The two editable boxes are
 * also hooked to OnVarChanged. As the user types in the notes, a label below them shows how many
 * characters are left, and OnResize keeps that label just under the notes box when the box grows
 * with its anchors.
 */
using System;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.VDM2000.Dtm;

using SELBERO.BaseUI;

using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;

namespace SELBERO.PF.VDM2000.UI.Display 
{
	/// <summary>
    /// Summary description for ctrlDisplayDeviceInfo.
    /// </summary>
	[ComVisible (false)]
	public class ctrlDisplayDeviceInfo : ctrlBaseDisplayControl 
	{
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private BaseLabel	lblCVendor;
        private BaseTextBox	txtVendor;
        private BaseTextBox	txtTag;
        private BaseLabel	lblCTag;
        private BaseTextBox	txtSerialNumber;
        private BaseLabel	lblCSerialNumber;
        private BaseTextBox	txtProductNumber;
        private BaseLabel	lblCProductNumber;
        private BaseTextBox	txtMACAddress;
        private BaseLabel	lblCMACAddress;
        private BaseTextBox	txtUserNotes;
        private BaseLabel	lblCUserNotes;
        private BaseTextBox	txtIPAddress;
        private BaseLabel	lblCIPAddress;
        private BaseTextBox txtDeviceName;
        private BaseLabel lblCDeviceName;
        private BaseLabel lblUserNotesCharsLeft;

		/// <summary>
		/// The "%s" placeholder is replaced with the remaining character count by
		/// txtUserNotes_TextChanged.
		/// </summary>
		string		m_CharsLeftStr = "%s characters left";

        /// <summary>
        /// Constructor methode
        /// </summary>
        public ctrlDisplayDeviceInfo() : base(VAR.MenuOverview.ToString(),false)
        {
            // Must run first, because the controls set up below are created here.
            InitializeComponent();
            lblCVendor.VariableName = VAR.VarDeviceManufacturer.ToString();
            txtVendor.VariableName = VAR.VarDeviceManufacturer.ToString();
            lblCDeviceName.VariableName = VAR.VarDeviceProductName.ToString();
            txtDeviceName.VariableName = VAR.VarDeviceProductName.ToString();
            lblCProductNumber.VariableName = VAR.VarDevicePartNumber.ToString();
            txtProductNumber.VariableName = VAR.VarDevicePartNumber.ToString();
            lblCSerialNumber.VariableName = VAR.VarDeviceSerial.ToString();
            txtSerialNumber.VariableName = VAR.VarDeviceSerial.ToString();
            lblCMACAddress.VariableName = VAR.VarDeviceMACAddress.ToString();
            txtMACAddress.VariableName = VAR.VarDeviceMACAddress.ToString();
            lblCIPAddress.VariableName = VAR.VarDeviceIPAddress.ToString();
            txtIPAddress.VariableName = VAR.VarDeviceIPAddress.ToString();
            lblCTag.VariableName = VAR.VarTag.ToString();
            txtTag.VariableName = VAR.VarTag.ToString();
            // Only the tag and notes boxes are editable, so only they report changes to
            // OnVarChanged.
            txtTag.OnChanged += new DelegateOnChanged(this.OnVarChanged);
            lblCUserNotes.VariableName = VAR.VarUserNotes.ToString();
            txtUserNotes.VariableName = VAR.VarUserNotes.ToString();
            txtUserNotes.OnChanged += new DelegateOnChanged(this.OnVarChanged);
			// Fills the counter label before any typing, for example "500 characters left" for an
			// empty box with MaxLength 500. AutoScrollMinSize is set after InitializeComponent, so
			// it takes the designed 576x409 size.
			txtUserNotes_TextChanged(null,null);
			// adjust the scroll min size of the control
			this.AutoScrollMinSize = this.Size;
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
			if( disposing && (this.components != null)) components.Dispose();
			
			base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.lblCVendor = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.txtVendor = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.txtDeviceName = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCDeviceName = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.txtProductNumber = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCProductNumber = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.txtMACAddress = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCMACAddress = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.txtTag = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCTag = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.txtUserNotes = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCUserNotes = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.txtIPAddress = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCIPAddress = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.txtSerialNumber = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCSerialNumber = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblUserNotesCharsLeft = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Size = new System.Drawing.Size(576, 36);
            // 
            // lblCVendor
            // 
            this.lblCVendor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCVendor.Location = new System.Drawing.Point(36, 44);
            this.lblCVendor.Name = "lblCVendor";
            this.lblCVendor.Size = new System.Drawing.Size(136, 20);
            this.lblCVendor.TabIndex = 1;
            this.lblCVendor.Text = "#Vendor#";
            this.lblCVendor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCVendor.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DoNotWriteValue;
            // 
            // txtVendor
            // 
            this.txtVendor.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
            this.txtVendor.Location = new System.Drawing.Point(176, 44);
            this.txtVendor.MaxLength = 32;
            this.txtVendor.Name = "txtVendor";
            this.txtVendor.ReadOnly = true;
            this.txtVendor.Size = new System.Drawing.Size(233, 20);
            this.txtVendor.TabIndex = 5;
            this.txtVendor.TabStop = false;
            // 
            // txtDeviceName
            // 
            this.txtDeviceName.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
            this.txtDeviceName.Location = new System.Drawing.Point(176, 68);
            this.txtDeviceName.MaxLength = 32;
            this.txtDeviceName.Name = "txtDeviceName";
            this.txtDeviceName.ReadOnly = true;
            this.txtDeviceName.Size = new System.Drawing.Size(233, 20);
            this.txtDeviceName.TabIndex = 9;
            this.txtDeviceName.TabStop = false;
            // 
            // lblCDeviceName
            // 
            this.lblCDeviceName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCDeviceName.Location = new System.Drawing.Point(36, 68);
            this.lblCDeviceName.Name = "lblCDeviceName";
            this.lblCDeviceName.Size = new System.Drawing.Size(136, 20);
            this.lblCDeviceName.TabIndex = 8;
            this.lblCDeviceName.Text = "#DeviceName#";
            this.lblCDeviceName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCDeviceName.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DoNotWriteValue;
            // 
            // txtProductNumber
            // 
            this.txtProductNumber.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
            this.txtProductNumber.Location = new System.Drawing.Point(176, 92);
            this.txtProductNumber.MaxLength = 32;
            this.txtProductNumber.Name = "txtProductNumber";
            this.txtProductNumber.ReadOnly = true;
            this.txtProductNumber.Size = new System.Drawing.Size(233, 20);
            this.txtProductNumber.TabIndex = 11;
            this.txtProductNumber.TabStop = false;
            // 
            // lblCProductNumber
            // 
            this.lblCProductNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCProductNumber.Location = new System.Drawing.Point(36, 92);
            this.lblCProductNumber.Name = "lblCProductNumber";
            this.lblCProductNumber.Size = new System.Drawing.Size(136, 20);
            this.lblCProductNumber.TabIndex = 10;
            this.lblCProductNumber.Text = "#ProductNumber#";
            this.lblCProductNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCProductNumber.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DoNotWriteValue;
            // 
            // txtMACAddress
            // 
            this.txtMACAddress.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
            this.txtMACAddress.Location = new System.Drawing.Point(176, 140);
            this.txtMACAddress.MaxLength = 32;
            this.txtMACAddress.Name = "txtMACAddress";
            this.txtMACAddress.ReadOnly = true;
            this.txtMACAddress.Size = new System.Drawing.Size(233, 20);
            this.txtMACAddress.TabIndex = 13;
            this.txtMACAddress.TabStop = false;
            // 
            // lblCMACAddress
            // 
            this.lblCMACAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCMACAddress.Location = new System.Drawing.Point(36, 140);
            this.lblCMACAddress.Name = "lblCMACAddress";
            this.lblCMACAddress.Size = new System.Drawing.Size(136, 20);
            this.lblCMACAddress.TabIndex = 12;
            this.lblCMACAddress.Text = "#MACAddress#";
            this.lblCMACAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCMACAddress.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DoNotWriteValue;
            // 
            // txtTag
            // 
            this.txtTag.Location = new System.Drawing.Point(176, 196);
            this.txtTag.MaxLength = 32;
            this.txtTag.Name = "txtTag";
            this.txtTag.Size = new System.Drawing.Size(368, 20);
            this.txtTag.TabIndex = 0;
            // 
            // lblCTag
            // 
            this.lblCTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCTag.Location = new System.Drawing.Point(36, 196);
            this.lblCTag.Name = "lblCTag";
            this.lblCTag.Size = new System.Drawing.Size(136, 20);
            this.lblCTag.TabIndex = 28;
            this.lblCTag.Text = "#Tag#";
            this.lblCTag.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCTag.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DoNotWriteValue;
            // 
            // txtUserNotes
            // 
            this.txtUserNotes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
            this.txtUserNotes.BackColor = System.Drawing.SystemColors.Window;
            this.txtUserNotes.Location = new System.Drawing.Point(176, 222);
            this.txtUserNotes.MaximumSize = new System.Drawing.Size(450, 160);
            this.txtUserNotes.MaxLength = 500;
            this.txtUserNotes.Multiline = true;
            this.txtUserNotes.Name = "txtUserNotes";
            this.txtUserNotes.Size = new System.Drawing.Size(368, 156);
            this.txtUserNotes.TabIndex = 1;
            this.txtUserNotes.TextChanged += new System.EventHandler(this.txtUserNotes_TextChanged);
            // 
            // lblCUserNotes
            // 
            this.lblCUserNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCUserNotes.Location = new System.Drawing.Point(36, 220);
            this.lblCUserNotes.Name = "lblCUserNotes";
            this.lblCUserNotes.Size = new System.Drawing.Size(136, 20);
            this.lblCUserNotes.TabIndex = 36;
            this.lblCUserNotes.Text = "#UserNotes#";
            this.lblCUserNotes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCUserNotes.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DoNotWriteValue;
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
            this.txtIPAddress.BackColor = System.Drawing.SystemColors.Window;
            this.txtIPAddress.Location = new System.Drawing.Point(176, 164);
            this.txtIPAddress.MaxLength = 10;
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(233, 20);
            this.txtIPAddress.TabIndex = 1;
            this.txtIPAddress.TabStop = false;
            // 
            // lblCIPAddress
            // 
            this.lblCIPAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCIPAddress.Location = new System.Drawing.Point(36, 164);
            this.lblCIPAddress.Name = "lblCIPAddress";
            this.lblCIPAddress.Size = new System.Drawing.Size(136, 20);
            this.lblCIPAddress.TabIndex = 34;
            this.lblCIPAddress.Text = "#IPAddress#";
            this.lblCIPAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCIPAddress.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DoNotWriteValue;
            // 
            // txtSerialNumber
            // 
            this.txtSerialNumber.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDK_READ;
            this.txtSerialNumber.Location = new System.Drawing.Point(176, 116);
            this.txtSerialNumber.MaxLength = 32;
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.ReadOnly = true;
            this.txtSerialNumber.Size = new System.Drawing.Size(233, 20);
            this.txtSerialNumber.TabIndex = 39;
            this.txtSerialNumber.TabStop = false;
            // 
            // lblCSerialNumber
            // 
            this.lblCSerialNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCSerialNumber.Location = new System.Drawing.Point(36, 116);
            this.lblCSerialNumber.Name = "lblCSerialNumber";
            this.lblCSerialNumber.Size = new System.Drawing.Size(136, 20);
            this.lblCSerialNumber.TabIndex = 38;
            this.lblCSerialNumber.Text = "#SerialNumber#";
            this.lblCSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCSerialNumber.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DoNotWriteValue;
            // 
            // lblUserNotesCharsLeft
            // 
            this.lblUserNotesCharsLeft.Location = new System.Drawing.Point(173, 385);
            this.lblUserNotesCharsLeft.Name = "lblUserNotesCharsLeft";
            this.lblUserNotesCharsLeft.Size = new System.Drawing.Size(100, 23);
            this.lblUserNotesCharsLeft.TabIndex = 86;
            this.lblUserNotesCharsLeft.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DoNotWriteValue;
            // 
            // ctrlDisplayDeviceInfo
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.lblUserNotesCharsLeft);
            this.Controls.Add(this.txtSerialNumber);
            this.Controls.Add(this.txtUserNotes);
            this.Controls.Add(this.txtIPAddress);
            this.Controls.Add(this.txtTag);
            this.Controls.Add(this.txtMACAddress);
            this.Controls.Add(this.txtProductNumber);
            this.Controls.Add(this.txtDeviceName);
            this.Controls.Add(this.txtVendor);
            this.Controls.Add(this.lblCSerialNumber);
            this.Controls.Add(this.lblCUserNotes);
            this.Controls.Add(this.lblCIPAddress);
            this.Controls.Add(this.lblCTag);
            this.Controls.Add(this.lblCMACAddress);
            this.Controls.Add(this.lblCProductNumber);
            this.Controls.Add(this.lblCDeviceName);
            this.Controls.Add(this.lblCVendor);
            this.Name = "ctrlDisplayDeviceInfo";
            this.Size = new System.Drawing.Size(576, 409);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.lblCVendor, 0);
            this.Controls.SetChildIndex(this.lblCDeviceName, 0);
            this.Controls.SetChildIndex(this.lblCProductNumber, 0);
            this.Controls.SetChildIndex(this.lblCMACAddress, 0);
            this.Controls.SetChildIndex(this.lblCTag, 0);
            this.Controls.SetChildIndex(this.lblCIPAddress, 0);
            this.Controls.SetChildIndex(this.lblCUserNotes, 0);
            this.Controls.SetChildIndex(this.lblCSerialNumber, 0);
            this.Controls.SetChildIndex(this.txtVendor, 0);
            this.Controls.SetChildIndex(this.txtDeviceName, 0);
            this.Controls.SetChildIndex(this.txtProductNumber, 0);
            this.Controls.SetChildIndex(this.txtMACAddress, 0);
            this.Controls.SetChildIndex(this.txtTag, 0);
            this.Controls.SetChildIndex(this.txtIPAddress, 0);
            this.Controls.SetChildIndex(this.txtUserNotes, 0);
            this.Controls.SetChildIndex(this.txtSerialNumber, 0);
            this.Controls.SetChildIndex(this.lblUserNotesCharsLeft, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// calculate the correct pos of our char left label
			if (lblUserNotesCharsLeft != null)
			{
				try
				{
					// The label is moved to sit just below the bottom edge of the notes box. Any
					// exception raised while doing this is discarded.
					lblUserNotesCharsLeft.Top = this.txtUserNotes.Top + this.txtUserNotes.Height;
				}
				catch
				{
				}
			}
		}

		private void txtUserNotes_TextChanged(object sender, System.EventArgs e)
		{
			// The count comes from the box's MaxLength. With 500 and 120 characters typed, the
			// label reads "380 characters left".
			int CharsLeft = this.txtUserNotes.MaxLength - this.txtUserNotes.Text.Length;
			lblUserNotesCharsLeft.Text = m_CharsLeftStr.Replace("%s",CharsLeft.ToString());
		}
	}
}
