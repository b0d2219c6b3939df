using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SDKTYPELIBLib;
using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using BaseUiControls = SELBERO.PF.BaseUi.UI.Controls;
using PF_VDM2000 = SELBERO.PF.VDM2000.UI.Controls;
namespace SELBERO.PF.VDM2000.UI.Display
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ctrlDisplayDisplayHMI : SELBERO.PF.BaseUi.UI.Display.ctrlBaseDisplayControl
	{
		public ctrlDisplayDisplayHMI() : base(Dtm.VAR.MenuDisplayHMI.ToString(), false)
		{
			this.InitializeComponent();
			((ScrollableControl)this).AutoScrollMinSize = this.Size;
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameDisplayMode).VariableName = Dtm.VAR.VarDisplayMode.ToString();
			this.cmbDisplayMode.VariableName = Dtm.VAR.VarDisplayMode.ToString();
			this.cmbDisplayMode.ItemVariable = Dtm.VAR.VarComboListDisplayMode.ToString();
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameDisplayLanguage).VariableName = Dtm.VAR.VarDisplayLanguage.ToString();
			this.cmbDisplayLanguage.VariableName = Dtm.VAR.VarDisplayLanguage.ToString();
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameButtonLock).VariableName = Dtm.VAR.VarLocalControl.ToString();
			this.rdButtonLock0.VariableName = Dtm.VAR.VarLocalControl.ToString();
			this.rdButtonLock1.VariableName = Dtm.VAR.VarLocalControl.ToString();
			this.ctrlButtonLock.VariableName = Dtm.VAR.VarLocalControl.ToString();
			this.ctrlParameterLockNotSupported.VariableName = Dtm.VAR.VarParameterLockFeatureNotSupported.ToString();
			this.lblParameterLockNotSupported.VariableName = Dtm.VAR.VarParameterLockFeatureNotSupported.ToString();
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameParameterLock).VariableName = Dtm.VAR.VarParameterLock.ToString();
			this.rdParameterLock1.VariableName = Dtm.VAR.VarParameterLock.ToString();
			this.rdParameterLock0.VariableName = Dtm.VAR.VarParameterLock.ToString();
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameCustomStaticText).VariableName = Dtm.VAR.LabelCustumStaticText.ToString();
			this.lblCLine1.VariableName = Dtm.VAR.VarStaticText1.ToString();
			this.txtLine1.VariableName = Dtm.VAR.VarStaticText1.ToString();
			this.lblCLine2.VariableName = Dtm.VAR.VarStaticText2.ToString();
			this.txtLine2.VariableName = Dtm.VAR.VarStaticText2.ToString();
			this.ctrlStaticTextNotSupported.VariableName = Dtm.VAR.VarDisplayModeFeatureNotSupported.ToString();
			this.lblStaticTextNotSupported.VariableName = Dtm.VAR.VarDisplayModeFeatureNotSupported.ToString();
			this.lblCMonochrome.VariableName = Dtm.VAR.LabelMonochromeBitmap.ToString();
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameCustomStaticLogo).VariableName = Dtm.VAR.LabelCustomLogo.ToString();
			this.ctrlDeviceLogo.VariableName = Dtm.VAR.VarStaticLogo.ToString();
			this.btLoadBitmap.VariableName = Dtm.VAR.ButtonLoadBitmap.ToString();
			this.ctrlStaticLogoNotSupported.VariableName = Dtm.VAR.VarDisplayModeFeatureNotSupported.ToString();
			this.lblStaticLogoNotSupported.VariableName = Dtm.VAR.VarDisplayModeFeatureNotSupported.ToString();
			this.ctrlLEDDisplay.BackColor = System.Drawing.Color.Transparent;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.frameDisplayMode = new BaseUiControls.PFBaseGroupBox();
			this.cmbDisplayMode = new BaseComboBoxEnhanced();
			this.frameDisplayLanguage = new BaseUiControls.PFBaseGroupBox();
			this.cmbDisplayLanguage = new BaseComboBox();
			this.frameButtonLock = new BaseUiControls.PFBaseGroupBox();
			this.ctrlButtonLock = new PF_VDM2000.ctrlButtonLock();
			this.rdButtonLock1 = new BaseRadioButton();
			this.rdButtonLock0 = new BaseRadioButton();
			this.frameParameterLock = new BaseUiControls.PFBaseGroupBox();
			this.lblParameterLockNotSupported = new BaseLabel();
			this.ctrlParameterLockNotSupported = new PF_VDM2000.ctrlNotSupported();
			this.ctrlParameterLock = new PF_VDM2000.ctrlLocalControl();
			this.rdParameterLock1 = new BaseRadioButton();
			this.rdParameterLock0 = new BaseRadioButton();
			this.frameCustomStaticText = new BaseUiControls.PFBaseGroupBox();
			this.lblStaticLogoNotSupported = new BaseLabel();
			this.ctrlStaticLogoNotSupported = new PF_VDM2000.ctrlNotSupported();
			this.txtLine2 = new BaseTextBox();
			this.lblCLine2 = new BaseLabel();
			this.txtLine1 = new BaseTextBox();
			this.lblCLine1 = new BaseLabel();
			this.frameCustomStaticLogo = new BaseUiControls.PFBaseGroupBox();
			this.lblStaticTextNotSupported = new BaseLabel();
			this.ctrlStaticTextNotSupported = new PF_VDM2000.ctrlNotSupported();
			this.btLoadBitmap = new BaseButton();
			this.ctrlDeviceLogo = new PF_VDM2000.ctrlDeviceLogo();
			this.lblCMonochrome = new BaseLabel();
			this.ctrlLEDDisplay = new PF_VDM2000.ctrlLEDDisplay();
			this.frameDisplayMode.SuspendLayout();
			this.frameDisplayLanguage.SuspendLayout();
			this.frameButtonLock.SuspendLayout();
			this.frameParameterLock.SuspendLayout();
			this.frameCustomStaticText.SuspendLayout();
			this.frameCustomStaticLogo.SuspendLayout();
			((Control)this).SuspendLayout();
			this.panelTop.Size = new System.Drawing.Size(621, 36);
			this.frameDisplayMode.Controls.Add(this.cmbDisplayMode);
			this.frameDisplayMode.FlatStyle = FlatStyle.System;
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameDisplayMode).LabelType = EnumBaseLabelType.None;
			((Control)this.frameDisplayMode).Location = new System.Drawing.Point(16, 40);
			((Control)this.frameDisplayMode).Name = "frameDisplayMode";
			((Control)this.frameDisplayMode).Size = new System.Drawing.Size(299, 56);
			((Control)this.frameDisplayMode).TabIndex = 87;
			this.frameDisplayMode.TabStop = false;
			((Control)this.frameDisplayMode).Text = "#DisplayMode#";
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameDisplayMode).WriteValueMode = enumWriteValueMode.ValueChanged;
			this.cmbDisplayMode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbDisplayMode.ItemVariable = "";
			((Control)this.cmbDisplayMode).Location = new System.Drawing.Point(12, 20);
			((Control)this.cmbDisplayMode).Name = "cmbDisplayMode";
			this.cmbDisplayMode.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.cmbDisplayMode.Scope = "GLOBAL";
			this.cmbDisplayMode.ShowEnumItems = enumSDKShowEnumItems.CanBeWrittenAndSorted;
			((Control)this.cmbDisplayMode).Size = new System.Drawing.Size(275, 21);
			((Control)this.cmbDisplayMode).TabIndex = 0;
			this.cmbDisplayMode.ValueChanged += this.cmbDisplayMode_ValueChanged;
			
			this.frameDisplayLanguage.Controls.Add(this.cmbDisplayLanguage);
			this.frameDisplayLanguage.FlatStyle = FlatStyle.System;
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameDisplayLanguage).LabelType = EnumBaseLabelType.None;
			((Control)this.frameDisplayLanguage).Location = new System.Drawing.Point(16, 100);
			((Control)this.frameDisplayLanguage).Name = "frameDisplayLanguage";
			((Control)this.frameDisplayLanguage).Size = new System.Drawing.Size(299, 56);
			((Control)this.frameDisplayLanguage).TabIndex = 89;
			this.frameDisplayLanguage.TabStop = false;
			((Control)this.frameDisplayLanguage).Text = "#DisplayLanguage#";
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameDisplayLanguage).WriteValueMode = enumWriteValueMode.ValueChanged;
			this.cmbDisplayLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			((Control)this.cmbDisplayLanguage).Location = new System.Drawing.Point(12, 20);
			((Control)this.cmbDisplayLanguage).Name = "cmbDisplayLanguage";
			this.cmbDisplayLanguage.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.cmbDisplayLanguage.ShowEnumItems = enumSDKShowEnumItems.CanBeWritten;
			((Control)this.cmbDisplayLanguage).Size = new System.Drawing.Size(275, 21);
			((Control)this.cmbDisplayLanguage).TabIndex = 1;
			this.frameButtonLock.Controls.Add(this.ctrlButtonLock);
			this.frameButtonLock.Controls.Add(this.rdButtonLock1);
			this.frameButtonLock.Controls.Add(this.rdButtonLock0);
			this.frameButtonLock.FlatStyle = FlatStyle.System;
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameButtonLock).LabelType = EnumBaseLabelType.None;
			((Control)this.frameButtonLock).Location = new System.Drawing.Point(16, 160);
			((Control)this.frameButtonLock).Name = "frameButtonLock";
			((Control)this.frameButtonLock).Size = new System.Drawing.Size(299, 80);
			((Control)this.frameButtonLock).TabIndex = 90;
			this.frameButtonLock.TabStop = false;
			((Control)this.frameButtonLock).Text = "#ButtonLockl#";
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameButtonLock).WriteValueMode = enumWriteValueMode.ValueChanged;
			this.ctrlButtonLock.Location = new System.Drawing.Point(210, 24);
			((Control)this.ctrlButtonLock).Name = "ctrlButtonLock";
			((Control)this.ctrlButtonLock).Size = new System.Drawing.Size(77, 44);
			((Control)this.ctrlButtonLock).TabIndex = 4;
			this.rdButtonLock1.CheckValue = 1;
			this.rdButtonLock1.LabelType = EnumBaseLabelType.NoBackColor;
			((Control)this.rdButtonLock1).Location = new System.Drawing.Point(16, 22);
			((Control)this.rdButtonLock1).Name = "rdButtonLock1";
			((Control)this.rdButtonLock1).Size = new System.Drawing.Size(188, 20);
			((Control)this.rdButtonLock1).TabIndex = 2;
			((Control)this.rdButtonLock1).Text = "#HMI button locked#";
			this.rdButtonLock0.LabelType = EnumBaseLabelType.NoBackColor;
			((Control)this.rdButtonLock0).Location = new System.Drawing.Point(16, 48);
			((Control)this.rdButtonLock0).Name = "rdButtonLock0";
			((Control)this.rdButtonLock0).Size = new System.Drawing.Size(188, 20);
			((Control)this.rdButtonLock0).TabIndex = 3;
			((Control)this.rdButtonLock0).Text = "#HMI buttons unlocked#";
			this.frameParameterLock.Controls.Add(this.lblParameterLockNotSupported);
			this.frameParameterLock.Controls.Add(this.ctrlParameterLockNotSupported);
			this.frameParameterLock.Controls.Add(this.ctrlParameterLock);
			this.frameParameterLock.Controls.Add(this.rdParameterLock1);
			this.frameParameterLock.Controls.Add(this.rdParameterLock0);
			this.frameParameterLock.FlatStyle = FlatStyle.System;
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameParameterLock).LabelType = EnumBaseLabelType.None;
			((Control)this.frameParameterLock).Location = new System.Drawing.Point(16, 246);
			((Control)this.frameParameterLock).Name = "frameParameterLock";
			((Control)this.frameParameterLock).Size = new System.Drawing.Size(299, 91);
			((Control)this.frameParameterLock).TabIndex = 91;
			this.frameParameterLock.TabStop = false;
			((Control)this.frameParameterLock).Text = "#HMI Parameter Lockl#";
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameParameterLock).WriteValueMode = enumWriteValueMode.ValueChanged;
			this.lblParameterLockNotSupported.AccessType = enumSDKAccessType.ReadWrite;
			this.lblParameterLockNotSupported.LabelType = EnumBaseLabelType.NoBackColor;
			((Control)this.lblParameterLockNotSupported).Location = new System.Drawing.Point(37, 68);
			((Control)this.lblParameterLockNotSupported).Name = "lblParameterLockNotSupported";
			((Control)this.lblParameterLockNotSupported).Size = new System.Drawing.Size(250, 20);
			((Control)this.lblParameterLockNotSupported).TabIndex = 31;
			((Control)this.lblParameterLockNotSupported).Text = "#Feature not supported by connected device.#";
			this.lblParameterLockNotSupported.TextAlign = ContentAlignment.MiddleLeft;
			this.lblParameterLockNotSupported.WriteValueMode = enumWriteValueMode.ValueChanged;
			this.ctrlParameterLockNotSupported.AccessType = enumSDKAccessType.ReadWrite;
			((Control)this.ctrlParameterLockNotSupported).Location = new System.Drawing.Point(15, 70);
			((Control)this.ctrlParameterLockNotSupported).Name = "ctrlParameterLockNotSupported";
			((Control)this.ctrlParameterLockNotSupported).Size = new System.Drawing.Size(19, 18);
			((Control)this.ctrlParameterLockNotSupported).TabIndex = 7;
			this.ctrlParameterLockNotSupported.Value = 1;
			this.ctrlParameterLock.Location = new System.Drawing.Point(263, 19);
			((Control)this.ctrlParameterLock).Name = "ctrlParameterLock";
			((Control)this.ctrlParameterLock).Size = new System.Drawing.Size(24, 40);
			((Control)this.ctrlParameterLock).TabIndex = 6;
			this.ctrlParameterLock.TabStop = false;
			this.rdParameterLock1.CheckValue = 1;
			this.rdParameterLock1.LabelType = EnumBaseLabelType.NoBackColor;
			((Control)this.rdParameterLock1).Location = new System.Drawing.Point(16, 22);
			((Control)this.rdParameterLock1).Name = "rdParameterLock1";
			((Control)this.rdParameterLock1).Size = new System.Drawing.Size(241, 20);
			((Control)this.rdParameterLock1).TabIndex = 4;
			((Control)this.rdParameterLock1).Text = "#Parameters in HMI menu read-only#";
			((RadioButton)this.rdParameterLock1).CheckedChanged += this.rdParameterLock_CheckedChanged;
			this.rdParameterLock0.LabelType = EnumBaseLabelType.NoBackColor;
			((Control)this.rdParameterLock0).Location = new System.Drawing.Point(16, 48);
			((Control)this.rdParameterLock0).Name = "rdParameterLock0";
			((Control)this.rdParameterLock0).Size = new System.Drawing.Size(241, 20);
			((Control)this.rdParameterLock0).TabIndex = 5;
			((Control)this.rdParameterLock0).Text = "#Parameters in HMI menu  changeable#";
			((RadioButton)this.rdParameterLock0).CheckedChanged += this.rdParameterLock_CheckedChanged;
			this.frameCustomStaticText.Controls.Add(this.lblStaticLogoNotSupported);
			this.frameCustomStaticText.Controls.Add(this.ctrlStaticLogoNotSupported);
			this.frameCustomStaticText.Controls.Add(this.txtLine2);
			this.frameCustomStaticText.Controls.Add(this.lblCLine2);
			this.frameCustomStaticText.Controls.Add(this.txtLine1);
			this.frameCustomStaticText.Controls.Add(this.lblCLine1);
			this.frameCustomStaticText.FlatStyle = FlatStyle.System;
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameCustomStaticText).LabelType = EnumBaseLabelType.None;
			((Control)this.frameCustomStaticText).Location = new System.Drawing.Point(16, 490);
			((Control)this.frameCustomStaticText).Name = "frameCustomStaticText";
			((Control)this.frameCustomStaticText).Size = new System.Drawing.Size(299, 94);
			((Control)this.frameCustomStaticText).TabIndex = 92;
			this.frameCustomStaticText.TabStop = false;
			((Control)this.frameCustomStaticText).Text = "#Custom static textl#";
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameCustomStaticText).WriteValueMode = enumWriteValueMode.ValueChanged;
			this.lblStaticLogoNotSupported.AccessType = enumSDKAccessType.ReadWrite;
			this.lblStaticLogoNotSupported.LabelType = EnumBaseLabelType.NoBackColor;
			((Control)this.lblStaticLogoNotSupported).Location = new System.Drawing.Point(37, 71);
			((Control)this.lblStaticLogoNotSupported).Name = "lblStaticLogoNotSupported";
			((Control)this.lblStaticLogoNotSupported).Size = new System.Drawing.Size(250, 20);
			((Control)this.lblStaticLogoNotSupported).TabIndex = 36;
			((Control)this.lblStaticLogoNotSupported).Text = "#Feature not supported by connected device.#";
			this.lblStaticLogoNotSupported.TextAlign = ContentAlignment.MiddleLeft;
			this.lblStaticLogoNotSupported.WriteValueMode = enumWriteValueMode.ValueChanged;
			this.ctrlStaticLogoNotSupported.AccessType = enumSDKAccessType.ReadWrite;
			((Control)this.ctrlStaticLogoNotSupported).Location = new System.Drawing.Point(15, 73);
			((Control)this.ctrlStaticLogoNotSupported).Name = "ctrlStaticLogoNotSupported";
			((Control)this.ctrlStaticLogoNotSupported).Size = new System.Drawing.Size(19, 18);
			((Control)this.ctrlStaticLogoNotSupported).TabIndex = 35;
			this.ctrlStaticLogoNotSupported.Value = 1;
			((Control)this.txtLine2).Location = new System.Drawing.Point(66, 49);
			((TextBoxBase)this.txtLine2).MaxLength = 30;
			((Control)this.txtLine2).Name = "txtLine2";
			((Control)this.txtLine2).Size = new System.Drawing.Size(221, 20);
			((Control)this.txtLine2).TabIndex = 7;
			((Control)this.lblCLine2).Location = new System.Drawing.Point(12, 49);
			((Control)this.lblCLine2).Name = "lblCLine2";
			((Control)this.lblCLine2).Size = new System.Drawing.Size(65, 20);
			((Control)this.lblCLine2).TabIndex = 32;
			((Control)this.lblCLine2).Text = "#Line 1:#";
			this.lblCLine2.TextAlign = ContentAlignment.MiddleLeft;
			this.lblCLine2.WriteValueMode = enumWriteValueMode.ValueChanged;
			((Control)this.txtLine1).Location = new System.Drawing.Point(66, 23);
			((TextBoxBase)this.txtLine1).MaxLength = 30;
			((Control)this.txtLine1).Name = "txtLine1";
			((Control)this.txtLine1).Size = new System.Drawing.Size(221, 20);
			((Control)this.txtLine1).TabIndex = 6;
			((Control)this.lblCLine1).Location = new System.Drawing.Point(12, 23);
			((Control)this.lblCLine1).Name = "lblCLine1";
			((Control)this.lblCLine1).Size = new System.Drawing.Size(65, 20);
			((Control)this.lblCLine1).TabIndex = 30;
			((Control)this.lblCLine1).Text = "#Line 1:#";
			this.lblCLine1.TextAlign = ContentAlignment.MiddleLeft;
			this.lblCLine1.WriteValueMode = enumWriteValueMode.ValueChanged;
			this.frameCustomStaticLogo.Controls.Add(this.lblStaticTextNotSupported);
			this.frameCustomStaticLogo.Controls.Add(this.ctrlStaticTextNotSupported);
			this.frameCustomStaticLogo.Controls.Add(this.btLoadBitmap);
			this.frameCustomStaticLogo.Controls.Add(this.ctrlDeviceLogo);
			this.frameCustomStaticLogo.Controls.Add(this.lblCMonochrome);
			this.frameCustomStaticLogo.FlatStyle = FlatStyle.System;
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameCustomStaticLogo).LabelType = EnumBaseLabelType.None;
			((Control)this.frameCustomStaticLogo).Location = new System.Drawing.Point(16, 340);
			((Control)this.frameCustomStaticLogo).Name = "frameCustomStaticLogo";
			((Control)this.frameCustomStaticLogo).Size = new System.Drawing.Size(299, 144);
			((Control)this.frameCustomStaticLogo).TabIndex = 93;
			this.frameCustomStaticLogo.TabStop = false;
			((Control)this.frameCustomStaticLogo).Text = "#Custom static logol#";
			((SELBERO.BaseUI.GenericControl.BaseGroupBox)this.frameCustomStaticLogo).WriteValueMode = enumWriteValueMode.ValueChanged;
			this.lblStaticTextNotSupported.AccessType = enumSDKAccessType.ReadWrite;
			this.lblStaticTextNotSupported.LabelType = EnumBaseLabelType.NoBackColor;
			((Control)this.lblStaticTextNotSupported).Location = new System.Drawing.Point(37, 121);
			((Control)this.lblStaticTextNotSupported).Name = "lblStaticTextNotSupported";
			((Control)this.lblStaticTextNotSupported).Size = new System.Drawing.Size(250, 20);
			((Control)this.lblStaticTextNotSupported).TabIndex = 34;
			((Control)this.lblStaticTextNotSupported).Text = "#Feature not supported by connected device.#";
			this.lblStaticTextNotSupported.TextAlign = ContentAlignment.MiddleLeft;
			this.lblStaticTextNotSupported.WriteValueMode = enumWriteValueMode.ValueChanged;
			this.ctrlStaticTextNotSupported.AccessType = enumSDKAccessType.ReadWrite;
			((Control)this.ctrlStaticTextNotSupported).Location = new System.Drawing.Point(15, 123);
			((Control)this.ctrlStaticTextNotSupported).Name = "ctrlStaticTextNotSupported";
			((Control)this.ctrlStaticTextNotSupported).Size = new System.Drawing.Size(19, 18);
			((Control)this.ctrlStaticTextNotSupported).TabIndex = 33;
			this.ctrlStaticTextNotSupported.Value = 1;
			((Control)this.btLoadBitmap).Location = new System.Drawing.Point(25, 94);
			((Control)this.btLoadBitmap).Name = "btLoadBitmap";
			this.btLoadBitmap.ReadOnlyColor = System.Drawing.Color.Empty;
			((Control)this.btLoadBitmap).Size = new System.Drawing.Size(105, 24);
			((Control)this.btLoadBitmap).TabIndex = 32;
			((Control)this.btLoadBitmap).Text = "#LoadBitmap#";
			this.btLoadBitmap.ValueColor = System.Drawing.Color.Empty;
			((Control)this.btLoadBitmap).Click += this.btLoadBitmap_Click;
			this.ctrlDeviceLogo.BackColor = SystemColors.Control;
			this.ctrlDeviceLogo.BackgroundImageLayout = ImageLayout.Stretch;
			this.ctrlDeviceLogo.BorderStyle = BorderStyle.FixedSingle;
			this.ctrlDeviceLogo.Location = new System.Drawing.Point(25, 19);
			((Control)this.ctrlDeviceLogo).Name = "ctrlDeviceLogo";
			((Control)this.ctrlDeviceLogo).Size = new System.Drawing.Size(252, 72);
			((Control)this.ctrlDeviceLogo).TabIndex = 31;
			((Control)this.lblCMonochrome).Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			((Control)this.lblCMonochrome).Location = new System.Drawing.Point(121, 94);
			((Control)this.lblCMonochrome).Name = "lblCMonochrome";
			((Control)this.lblCMonochrome).Size = new System.Drawing.Size(156, 24);
			((Control)this.lblCMonochrome).TabIndex = 30;
			((Control)this.lblCMonochrome).Text = "#Monochrome 252x24 px#";
			this.lblCMonochrome.TextAlign = ContentAlignment.MiddleRight;
			this.lblCMonochrome.WriteValueMode = enumWriteValueMode.ValueChanged;
			this.ctrlLEDDisplay.BackColor = System.Drawing.Color.Transparent;
			this.ctrlLEDDisplay.Location = new System.Drawing.Point(321, 39);
			this.ctrlLEDDisplay.LocatorIndication = false;
			((Control)this.ctrlLEDDisplay).Name = "ctrlLEDDisplay";
			((Control)this.ctrlLEDDisplay).Size = new System.Drawing.Size(300, 300);
			((Control)this.ctrlLEDDisplay).TabIndex = 88;
			this.ctrlLEDDisplay.TabStop = false;
			((ScrollableControl)this).AutoScroll = true;
			((Control)this).Controls.Add(this.frameCustomStaticLogo);
			((Control)this).Controls.Add(this.frameCustomStaticText);
			((Control)this).Controls.Add(this.frameParameterLock);
			((Control)this).Controls.Add(this.frameButtonLock);
			((Control)this).Controls.Add(this.frameDisplayLanguage);
			((Control)this).Controls.Add(this.ctrlLEDDisplay);
			((Control)this).Controls.Add(this.frameDisplayMode);
			((Control)this).Name = "ctrlDisplayDisplayHMI";
			((Control)this).Size = new System.Drawing.Size(603, 571);
			((Control)this).Controls.SetChildIndex(this.panelTop, 0);
			((Control)this).Controls.SetChildIndex(this.frameDisplayMode, 0);
			((Control)this).Controls.SetChildIndex(this.ctrlLEDDisplay, 0);
			((Control)this).Controls.SetChildIndex(this.frameDisplayLanguage, 0);
			((Control)this).Controls.SetChildIndex(this.frameButtonLock, 0);
			((Control)this).Controls.SetChildIndex(this.frameParameterLock, 0);
			((Control)this).Controls.SetChildIndex(this.frameCustomStaticText, 0);
			((Control)this).Controls.SetChildIndex(this.frameCustomStaticLogo, 0);
			this.frameDisplayMode.ResumeLayout(false);
			this.frameDisplayLanguage.ResumeLayout(false);
			this.frameButtonLock.ResumeLayout(false);
			this.frameParameterLock.ResumeLayout(false);
			this.frameCustomStaticText.ResumeLayout(false);
			this.frameCustomStaticText.PerformLayout();
			this.frameCustomStaticLogo.ResumeLayout(false);
			((Control)this).ResumeLayout(false);
		}
		private void cmbDisplayMode_ValueChanged(object sender, EventArgs e)
		{
			string text = "0";
			object obj = text;
			this.cmbDisplayMode.GetValue(ref obj);
			bool flag = obj != null;
			if (flag)
			{
				this.ctrlLEDDisplay.Value = DTM.General.ToolFunctions.ToInt(obj);
			}
		}
		private void rdParameterLock_CheckedChanged(object sender, EventArgs e)
		{
			bool flag = sender == this.rdParameterLock1;
			if (flag)
			{
				this.ctrlParameterLock.Value = 2;
			}
			else
			{
				this.ctrlParameterLock.Value = 1;
			}
		}
		private void btLoadBitmap_Click(object sender, EventArgs e)
		{
			string text = "";
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.CheckFileExists = true;
				openFileDialog.Multiselect = false;
				openFileDialog.Filter = "All Bitmap files|*.bmp;*.png;*.tif";
				bool flag = openFileDialog.ShowDialog(this) == DialogResult.OK;
				if (flag)
				{
					text = openFileDialog.FileName;
				}
			}
			bool flag2 = text != "";
			if (flag2)
			{
				base.WriteVariable(enumSDKAccessType.Write, base.DisplayName, Dtm.VAR.ButtonLoadBitmap.ToString(), text);
			}
		}

		private IContainer components;

		private BaseUiControls.PFBaseGroupBox frameDisplayMode;

		private BaseComboBoxEnhanced cmbDisplayMode;

		private BaseUiControls.PFBaseGroupBox frameDisplayLanguage;

		private BaseComboBox cmbDisplayLanguage;

		private BaseUiControls.PFBaseGroupBox frameButtonLock;

		private BaseRadioButton rdButtonLock1;

		private BaseRadioButton rdButtonLock0;

		private BaseUiControls.PFBaseGroupBox frameParameterLock;

		private PF_VDM2000.ctrlLocalControl ctrlParameterLock;

		private BaseRadioButton rdParameterLock1;

		private BaseRadioButton rdParameterLock0;

		private PF_VDM2000.ctrlButtonLock ctrlButtonLock;

		private BaseUiControls.PFBaseGroupBox frameCustomStaticText;

		private BaseTextBox txtLine2;

		private BaseLabel lblCLine2;

		private BaseTextBox txtLine1;

		private BaseLabel lblCLine1;

		private BaseUiControls.PFBaseGroupBox frameCustomStaticLogo;

		private BaseLabel lblCMonochrome;

		private PF_VDM2000.ctrlDeviceLogo ctrlDeviceLogo;

		private BaseButton btLoadBitmap;

		private BaseLabel lblParameterLockNotSupported;

		private PF_VDM2000.ctrlNotSupported ctrlParameterLockNotSupported;

		private BaseLabel lblStaticLogoNotSupported;

		private PF_VDM2000.ctrlNotSupported ctrlStaticLogoNotSupported;

		private BaseLabel lblStaticTextNotSupported;

		private PF_VDM2000.ctrlNotSupported ctrlStaticTextNotSupported;

		private PF_VDM2000.ctrlLEDDisplay ctrlLEDDisplay;
	}
}
