using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using SELBERO.BaseUI;
using SELBERO.PF.VDM2000.Dtm;

namespace SELBERO.PF.VDM2000.UI.Controls
{
  /// <summary>
  /// Electrical settings of one I/O channel: IO mode, output polarity, pulse extension and
  /// output functionality. SetFieldIndex picks the channel.
  /// </summary>
  [ComVisible(false)]
  public class ctrlChannelElectricalFunction : SELBERO.BaseUI.GenericControl.BaseControl
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameIOMode;
    private SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced cmbIOMode;
    private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameOutputFunctionality;
    private SELBERO.BaseUI.GenericControl.BaseLabel lblCOutputPolarity;
    private SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced cmbOutputPolarity;
    private SELBERO.BaseUI.GenericControl.BaseLabel lblCPulseExtension;
    private SELBERO.BaseUI.GenericControl.BaseTextBox txtPulseExtension;
    private SELBERO.BaseUI.GenericControl.BaseLabel lblPulseExtensionUnit;
    private SELBERO.BaseUI.GenericControl.BaseLabel lblCOutputFunctionality;
    private SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced cmbOutputFunctionality;

    public ctrlChannelElectricalFunction()
    {
      InitializeComponent();

      // The frame captions use fixed label variables, so they stay the same for every channel and
      // SetFieldIndex never rebinds them.
      frameIOMode.VariableName = VAR.LabelChannelIOMode.ToString();
      frameOutputFunctionality.VariableName = VAR.LabelOutputFunctionality.ToString();
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.frameIOMode = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
      this.cmbIOMode = new SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced();
      this.frameOutputFunctionality = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
      this.lblCOutputPolarity = new SELBERO.BaseUI.GenericControl.BaseLabel();
      this.cmbOutputPolarity = new SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced();
      this.lblCPulseExtension = new SELBERO.BaseUI.GenericControl.BaseLabel();
      this.txtPulseExtension = new SELBERO.BaseUI.GenericControl.BaseTextBox();
      this.lblPulseExtensionUnit = new SELBERO.BaseUI.GenericControl.BaseLabel();
      this.lblCOutputFunctionality = new SELBERO.BaseUI.GenericControl.BaseLabel();
      this.cmbOutputFunctionality = new SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced();
      this.frameIOMode.SuspendLayout();
      this.frameOutputFunctionality.SuspendLayout();
      this.SuspendLayout();
      // 
      // cmbIOMode
      // 
      this.cmbIOMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbIOMode.ItemVariable = "";
      this.cmbIOMode.Location = new System.Drawing.Point(15, 19);
      this.cmbIOMode.Name = "cmbIOMode";
      this.cmbIOMode.ReadOnlyBackColor = System.Drawing.Color.Empty;
      this.cmbIOMode.Scope = "GLOBAL";
      this.cmbIOMode.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Normal;
      this.cmbIOMode.Size = new System.Drawing.Size(282, 21);
      this.cmbIOMode.TabIndex = 0;
      // 
      // frameIOMode
      // 
      this.frameIOMode.Controls.Add(this.cmbIOMode);
      this.frameIOMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.frameIOMode.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Normal;
      this.frameIOMode.Location = new System.Drawing.Point(3, 0);
      this.frameIOMode.Name = "frameIOMode";
      this.frameIOMode.Size = new System.Drawing.Size(314, 54);
      this.frameIOMode.TabIndex = 0;
      this.frameIOMode.TabStop = false;
      this.frameIOMode.Text = "#IO Mode#";
      this.frameIOMode.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Direct;
      // 
      // lblCOutputPolarity
      // 
      this.lblCOutputPolarity.Location = new System.Drawing.Point(12, 24);
      this.lblCOutputPolarity.Name = "lblCOutputPolarity";
      this.lblCOutputPolarity.Size = new System.Drawing.Size(130, 20);
      this.lblCOutputPolarity.TabIndex = 0;
      this.lblCOutputPolarity.Text = "#Output polarity#";
      this.lblCOutputPolarity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.lblCOutputPolarity.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
      // 
      // cmbOutputPolarity
      // 
      this.cmbOutputPolarity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbOutputPolarity.ItemVariable = "";
      this.cmbOutputPolarity.Location = new System.Drawing.Point(148, 24);
      this.cmbOutputPolarity.Name = "cmbOutputPolarity";
      this.cmbOutputPolarity.ReadOnlyBackColor = System.Drawing.Color.Empty;
      this.cmbOutputPolarity.Scope = "GLOBAL";
      this.cmbOutputPolarity.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Normal;
      this.cmbOutputPolarity.Size = new System.Drawing.Size(149, 21);
      this.cmbOutputPolarity.TabIndex = 1;
      // 
      // lblCPulseExtension
      // 
      this.lblCPulseExtension.Location = new System.Drawing.Point(12, 56);
      this.lblCPulseExtension.Name = "lblCPulseExtension";
      this.lblCPulseExtension.Size = new System.Drawing.Size(130, 20);
      this.lblCPulseExtension.TabIndex = 2;
      this.lblCPulseExtension.Text = "#Pulse extension#";
      this.lblCPulseExtension.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.lblCPulseExtension.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
      // 
      // txtPulseExtension
      // 
      this.txtPulseExtension.Location = new System.Drawing.Point(148, 56);
      this.txtPulseExtension.MaxLength = 5;
      this.txtPulseExtension.Name = "txtPulseExtension";
      this.txtPulseExtension.Size = new System.Drawing.Size(80, 20);
      this.txtPulseExtension.TabIndex = 3;
      this.txtPulseExtension.ValidCharacters = "0123456789";
      // 
      // lblPulseExtensionUnit
      // 
      this.lblPulseExtensionUnit.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Unit;
      this.lblPulseExtensionUnit.Location = new System.Drawing.Point(232, 56);
      this.lblPulseExtensionUnit.Name = "lblPulseExtensionUnit";
      this.lblPulseExtensionUnit.Size = new System.Drawing.Size(60, 20);
      this.lblPulseExtensionUnit.TabIndex = 4;
      this.lblPulseExtensionUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblPulseExtensionUnit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
      // 
      // lblCOutputFunctionality
      // 
      this.lblCOutputFunctionality.Location = new System.Drawing.Point(12, 88);
      this.lblCOutputFunctionality.Name = "lblCOutputFunctionality";
      this.lblCOutputFunctionality.Size = new System.Drawing.Size(130, 20);
      this.lblCOutputFunctionality.TabIndex = 5;
      this.lblCOutputFunctionality.Text = "#Output functionality#";
      this.lblCOutputFunctionality.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.lblCOutputFunctionality.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
      // 
      // cmbOutputFunctionality
      // 
      this.cmbOutputFunctionality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbOutputFunctionality.ItemVariable = "";
      this.cmbOutputFunctionality.Location = new System.Drawing.Point(148, 88);
      this.cmbOutputFunctionality.Name = "cmbOutputFunctionality";
      this.cmbOutputFunctionality.ReadOnlyBackColor = System.Drawing.Color.Empty;
      this.cmbOutputFunctionality.Scope = "GLOBAL";
      this.cmbOutputFunctionality.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Normal;
      this.cmbOutputFunctionality.Size = new System.Drawing.Size(149, 21);
      this.cmbOutputFunctionality.TabIndex = 6;
      // 
      // frameOutputFunctionality
      // 
      this.frameOutputFunctionality.Controls.Add(this.lblCOutputPolarity);
      this.frameOutputFunctionality.Controls.Add(this.cmbOutputPolarity);
      this.frameOutputFunctionality.Controls.Add(this.lblCPulseExtension);
      this.frameOutputFunctionality.Controls.Add(this.txtPulseExtension);
      this.frameOutputFunctionality.Controls.Add(this.lblPulseExtensionUnit);
      this.frameOutputFunctionality.Controls.Add(this.lblCOutputFunctionality);
      this.frameOutputFunctionality.Controls.Add(this.cmbOutputFunctionality);
      this.frameOutputFunctionality.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.frameOutputFunctionality.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Normal;
      this.frameOutputFunctionality.Location = new System.Drawing.Point(3, 60);
      this.frameOutputFunctionality.Name = "frameOutputFunctionality";
      this.frameOutputFunctionality.Size = new System.Drawing.Size(314, 122);
      this.frameOutputFunctionality.TabIndex = 1;
      this.frameOutputFunctionality.TabStop = false;
      this.frameOutputFunctionality.Text = "#Output functionality#";
      this.frameOutputFunctionality.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Direct;
      // 
      // ctrlChannelElectricalFunction
      // 
      this.Controls.Add(this.frameOutputFunctionality);
      this.Controls.Add(this.frameIOMode);
      this.Name = "ctrlChannelElectricalFunction";
      this.Size = new System.Drawing.Size(322, 230);
      this.frameIOMode.ResumeLayout(false);
      this.frameOutputFunctionality.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    #region public methods

    /// <summary>
    /// Binds the controls to one channel: index 0 to 3 maps to channels 1 to 4. The per-channel
    /// groups of VAR keep the 1-to-4 order, so channel index + 1 is the first member plus index.
    /// Any other index leaves the previous bindings in place.
    /// </summary>
    public void SetFieldIndex(int index)
    {
      if ((index >= 0) && (index < 4))
      {
        // For example, index 2 binds VarChannelIOMode1 + 2, the member of channel 3.
        cmbIOMode.VariableName = ((VAR)((int)VAR.VarChannelIOMode1 + index)).ToString();
        lblCOutputPolarity.VariableName = ((VAR)((int)VAR.VarChannelOutputPolarity1 + index)).ToString();
        // The caption label and the combo box share one variable, so both switch to the new
        // channel together.
        cmbOutputPolarity.VariableName = ((VAR)((int)VAR.VarChannelOutputPolarity1 + index)).ToString();
        lblCPulseExtension.VariableName = ((VAR)((int)VAR.VarChannelPulseExtension1 + index)).ToString();
        txtPulseExtension.VariableName = ((VAR)((int)VAR.VarChannelPulseExtension1 + index)).ToString();
        // The unit label is bound to the pulse extension variable too, so its unit follows the
        // selected channel.
        lblPulseExtensionUnit.VariableName = ((VAR)((int)VAR.VarChannelPulseExtension1 + index)).ToString();
        lblCOutputFunctionality.VariableName = ((VAR)((int)VAR.VarChannelOutputFunctionality1 + index)).ToString();
        cmbOutputFunctionality.VariableName = ((VAR)((int)VAR.VarChannelOutputFunctionality1 + index)).ToString();
      }
    }

    #endregion

  }
}
