/*
 * A WinForms user control for one logic input: a combo box picks the input signal, a test check
 * box supplies a boolean, and an invert check box can flip it. Two drawn lines are coloured to
 * show the value before and after inversion. Changes to either check box, and the Enabled setter,
 * all go through UpdateCheckState, which stores Output and raises OutputChanged. SetFieldIndex
 * must be called with a channel and an index (each 0 to 3) to assign the combo box and invert
 * check box one of sixteen variable names. Selecting no input (value 0) disables and clears the
 * test box.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using SELBERO.BaseUI;
using SELBERO.DTM.General;
using SELBERO.PF.VDM2000.Dtm;

namespace SELBERO.PF.VDM2000.UI.Controls
{
  /// <summary>
  /// ユーザーコントロール クラス: ctrlLogicInputSignal
  /// 　　出力論理入力信号選択コントロール
  /// </summary>
    [ComVisible(false)]
   public class ctrlLogicInputSignal : SELBERO.BaseUI.GenericControl.BaseControl
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    private SELBERO.BaseUI.GenericControl.BaseLabel lblCTest;
    private SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced cmbInputSignal;
    private SELBERO.BaseUI.GenericControl.BaseLine baseLine1;
    private SELBERO.BaseUI.GenericControl.BaseCheckBox chkInvert;
    private SELBERO.BaseUI.GenericControl.BaseLine baseLine2;
    /// <summary>
    /// Starts true and gates UpdateCheckState: while it is false, only the lines are recoloured,
    /// and m_Output and OutputChanged are left alone.
    /// </summary>
    private bool m_Enabled = true;
    /// <summary>
    /// Result of the last enabled UpdateCheckState, which is the test state XOR the invert state;
    /// it stays false until that first runs.
    /// </summary>
    private bool m_Output;
    private SELBERO.BaseUI.GenericControl.BaseLabel lblCInvert;
    private SELBERO.BaseUI.GenericControl.BaseCheckBox chkTest;

    public ctrlLogicInputSignal()
    {
      InitializeComponent();

      // Done after InitializeComponent so these names replace the designer values, such as the
      // empty ItemVariable the designer gives the combo box.
      lblCTest.VariableName = VAR.LabelTest.ToString();
      lblCInvert.VariableName = VAR.LabelInputInvert.ToString();

      cmbInputSignal.ItemVariable = VAR.VarComboListInputSignal.ToString();
      // Wired here rather than in the designer code; the handler keeps chkTest's enabled state in
      // step with the selected signal.
      cmbInputSignal.ValueChanged += new EventHandler(cmbInputSignal_ValueChanged);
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
      this.lblCTest = new SELBERO.BaseUI.GenericControl.BaseLabel();
      this.chkTest = new SELBERO.BaseUI.GenericControl.BaseCheckBox();
      this.cmbInputSignal = new SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced();
      this.baseLine1 = new SELBERO.BaseUI.GenericControl.BaseLine();
      this.chkInvert = new SELBERO.BaseUI.GenericControl.BaseCheckBox();
      this.baseLine2 = new SELBERO.BaseUI.GenericControl.BaseLine();
      this.lblCInvert = new SELBERO.BaseUI.GenericControl.BaseLabel();
      this.SuspendLayout();
      // 
      // lblCTest
      // 
      this.lblCTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCTest.Location = new System.Drawing.Point(0, 0);
      this.lblCTest.Name = "lblCTest";
      this.lblCTest.Size = new System.Drawing.Size(43, 21);
      this.lblCTest.TabIndex = 96;
      this.lblCTest.Text = "#Test#";
      this.lblCTest.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.lblCTest.UseValidity = false;
      this.lblCTest.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Unspecified;
      // 
      // chkTest
      // 
      this.chkTest.AutoSize = true;
      this.chkTest.Enabled = false;
      this.chkTest.Location = new System.Drawing.Point(44, 5);
      this.chkTest.Name = "chkTest";
      this.chkTest.Size = new System.Drawing.Size(15, 14);
      this.chkTest.TabIndex = 97;
      this.chkTest.UseValidity = false;
      this.chkTest.UseVisualStyleBackColor = false;
      this.chkTest.CheckedChanged += new System.EventHandler(this.chkTest_CheckedChanged);
      // 
      // cmbInputSignal
      // 
      this.cmbInputSignal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbInputSignal.ItemVariable = "";
      this.cmbInputSignal.Location = new System.Drawing.Point(65, 0);
      this.cmbInputSignal.Name = "cmbInputSignal";
      this.cmbInputSignal.ReadOnlyBackColor = System.Drawing.Color.Empty;
      this.cmbInputSignal.Scope = "GLOBAL";
      this.cmbInputSignal.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Enabled|SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Visible;
      this.cmbInputSignal.Size = new System.Drawing.Size(153, 21);
      this.cmbInputSignal.TabIndex = 98;
      // 
      // baseLine1
      // 
      this.baseLine1.LineWidth = 4F;
      this.baseLine1.Location = new System.Drawing.Point(224, 0);
      this.baseLine1.Name = "baseLine1";
      this.baseLine1.Size = new System.Drawing.Size(25, 20);
      this.baseLine1.TabIndex = 99;
      this.baseLine1.Text = "baseLine2";
      // 
      // chkInvert
      // 
      this.chkInvert.AutoSize = true;
      this.chkInvert.Enabled = false;
      this.chkInvert.LabelUsage = ((SELBERO.BaseUI.enumSDKLabelUsage)(((SELBERO.BaseUI.enumSDKLabelUsage.UseEnabledColor | SELBERO.BaseUI.enumSDKLabelUsage.UseVisibility) 
            | SELBERO.BaseUI.enumSDKLabelUsage.UseValue)));
      this.chkInvert.Location = new System.Drawing.Point(258, 5);
      this.chkInvert.Name = "chkInvert";
      this.chkInvert.Size = new System.Drawing.Size(15, 14);
      this.chkInvert.TabIndex = 100;
      this.chkInvert.UseValidity = false;
      this.chkInvert.UseVisualStyleBackColor = false;
      this.chkInvert.CheckedChanged += new System.EventHandler(this.chkInvert_CheckedChanged);
      // 
      // baseLine2
      // 
      this.baseLine2.LineWidth = 4F;
      this.baseLine2.Location = new System.Drawing.Point(279, 0);
      this.baseLine2.Name = "baseLine2";
      this.baseLine2.Size = new System.Drawing.Size(45, 20);
      this.baseLine2.TabIndex = 101;
      this.baseLine2.Text = "baseLine3";
      // 
      // lblCInvert
      // 
      this.lblCInvert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCInvert.Location = new System.Drawing.Point(236, 20);
      this.lblCInvert.Name = "lblCInvert";
      this.lblCInvert.Size = new System.Drawing.Size(62, 16);
      this.lblCInvert.TabIndex = 102;
      this.lblCInvert.Text = "#Invert#";
      this.lblCInvert.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblCInvert.UseValidity = false;
      this.lblCInvert.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Unspecified;
      // 
      // ctrlLogicInputSignal
      // 
      this.Controls.Add(this.lblCInvert);
      this.Controls.Add(this.baseLine2);
      this.Controls.Add(this.chkInvert);
      this.Controls.Add(this.baseLine1);
      this.Controls.Add(this.cmbInputSignal);
      this.Controls.Add(this.chkTest);
      this.Controls.Add(this.lblCTest);
      this.Name = "ctrlLogicInputSignal";
      this.Size = new System.Drawing.Size(332, 42);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// Example: test checked and invert checked gives lblCTest and baseLine1 the true colour, then
    /// test becomes false, so baseLine2 gets the false colour, Output becomes false and the event
    /// is raised.
    /// </summary>
    private void UpdateCheckState()
    {
      if (m_Enabled)
      {
        bool test = chkTest.Checked;
        if (test)
        {
            lblCTest.ForeColor = DtmConsts.CCOLOR_TRUE;
            baseLine1.LineColor = DtmConsts.CCOLOR_TRUE;
        }
        else
        {
            lblCTest.ForeColor = DtmConsts.CCOLOR_FALSE;
            baseLine1.LineColor = DtmConsts.CCOLOR_FALSE;
        }

        // Inversion affects only baseLine2 and Output; baseLine1 keeps showing the raw test state
        // coloured above.
        if (chkInvert.Checked)
        {
          test = !test;
        }
        if (test)
        {
          baseLine2.LineColor = DtmConsts.CCOLOR_TRUE;
        }
        else
        {
          baseLine2.LineColor = DtmConsts.CCOLOR_FALSE;
        }

        m_Output = test;
        // Raised on every enabled call, including when Output did not change, so listeners must
        // tolerate repeats.
        if ( OutputChanged != null)
        {
            OutputChanged(this, new EventArgs());
        }
      }
      else
      {
        // lblCTest.ForeColor is not reset here, so it keeps the colour from the last enabled
        // update.
        baseLine1.LineColor = DtmConsts.CCOLOR_DISABLED;
        baseLine2.LineColor = DtmConsts.CCOLOR_DISABLED;
      }
    }

    public event System.EventHandler OutputChanged;

    #region public methods

    /// <summary>
    /// Index picks the line side (0 and 2 draw bottom, 1 and 3 draw top) and the number after
    /// VarInputSignal/VarInputInvert; channel picks the suffix. Example: channel 2, index 1 assigns
    /// VarInputSignal2_3 and VarInputInvert2_3. Values outside 0 to 3 change nothing.
    /// </summary>
    public void SetFieldIndex(int channel, int index)
    {
      // set line draw side
      switch (index)
      {
          case 0:
              baseLine2.DrawRightBottomVerticalCenterLine = true;
              break;
          case 1:
              baseLine2.DrawRightTopVerticalCenterLine = true;
              break;
          case 2:
              baseLine2.DrawRightBottomVerticalCenterLine = true;
              break;
          case 3:
              baseLine2.DrawRightTopVerticalCenterLine = true;
              break;
      }

      // Only the combo box and invert check box get variable names; chkTest has none, so the test
      // state exists only inside this control.
      switch (channel)
      {
          case 0:
              switch (index)
              {
                  case 0:
                      cmbInputSignal.VariableName = VAR.VarInputSignal1_1.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert1_1.ToString();
                      break;
                  case 1:
                      cmbInputSignal.VariableName = VAR.VarInputSignal2_1.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert2_1.ToString();
                      break;
                  case 2:
                      cmbInputSignal.VariableName = VAR.VarInputSignal3_1.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert3_1.ToString();
                      break;
                  case 3:
                      cmbInputSignal.VariableName = VAR.VarInputSignal4_1.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert4_1.ToString();
                      break;
              }
              break;
          case 1:
              switch (index)
              {
                  case 0:
                      cmbInputSignal.VariableName = VAR.VarInputSignal1_2.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert1_2.ToString();
                      break;
                  case 1:
                      cmbInputSignal.VariableName = VAR.VarInputSignal2_2.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert2_2.ToString();
                      break;
                  case 2:
                      cmbInputSignal.VariableName = VAR.VarInputSignal3_2.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert3_2.ToString();
                      break;
                  case 3:
                      cmbInputSignal.VariableName = VAR.VarInputSignal4_2.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert4_2.ToString();
                      break;
              }
              break;
          case 2:
              switch (index)
              {
                  case 0:
                      cmbInputSignal.VariableName = VAR.VarInputSignal1_3.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert1_3.ToString();
                      break;
                  case 1:
                      cmbInputSignal.VariableName = VAR.VarInputSignal2_3.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert2_3.ToString();
                      break;
                  case 2:
                      cmbInputSignal.VariableName = VAR.VarInputSignal3_3.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert3_3.ToString();
                      break;
                  case 3:
                      cmbInputSignal.VariableName = VAR.VarInputSignal4_3.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert4_3.ToString();
                      break;
              }
              break;
          case 3:
              switch (index)
              {
                  case 0:
                      cmbInputSignal.VariableName = VAR.VarInputSignal1_4.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert1_4.ToString();
                      break;
                  case 1:
                      cmbInputSignal.VariableName = VAR.VarInputSignal2_4.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert2_4.ToString();
                      break;
                  case 2:
                      cmbInputSignal.VariableName = VAR.VarInputSignal3_4.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert3_4.ToString();
                      break;
                  case 3:
                      cmbInputSignal.VariableName = VAR.VarInputSignal4_4.ToString();
                      chkInvert.VariableName = VAR.VarInputInvert4_4.ToString();
                      break;
              }
              break;

      }

    }

    /// <summary>
    /// Touches only the bottom connector flag: true clears it and false sets it, whatever index was
    /// given. The top flag set for odd indices stays as it was.
    /// </summary>
    public void SetSingleMode(bool value)
    {
        baseLine2.DrawRightBottomVerticalCenterLine = !value;
    }
    #endregion

    #region properties

    /// <summary>
    /// The order matters. chkTest is enabled first, then, when enabling, the combo handler runs and
    /// may disable it again if no signal is selected. cmbInputSignal and chkInvert are not changed
    /// here.
    /// </summary>
    public bool Enabled
    {
      get { return m_Enabled; }
      set { m_Enabled = value;
            chkTest.Enabled = m_Enabled;
            if (m_Enabled)
            {
                // Null sender and args are passed because the handler reads only the combo box
                // itself.
                cmbInputSignal_ValueChanged(null, null);
            }
            lblCTest.Enabled = m_Enabled;
            lblCInvert.Enabled = m_Enabled;
            UpdateCheckState();
          }
    }

    /// <summary>
    /// Read-only; it reflects the last UpdateCheckState run while enabled.
    /// </summary>
    public bool Output
    {
      get { return m_Output; }
    }

    #endregion

    /// <summary>
    /// Both check boxes share the same recompute path, so test and invert changes update the lines
    /// and Output the same way.
    /// </summary>
    private void chkTest_CheckedChanged(object sender, System.EventArgs e)
    {
      UpdateCheckState();
    }

    private void chkInvert_CheckedChanged(object sender, System.EventArgs e)
    {
      UpdateCheckState();
    }

    private void cmbInputSignal_ValueChanged(object sender, System.EventArgs e)
    {
        // "0" is the default, so if GetValue leaves it untouched, this counts as no input
        // selected. A null result skips the whole update.
        object value = "0";
        cmbInputSignal.GetValue(ref value);
        if (value != null)
        {
            int enumValue = ToolFunctions.ToInt(value.ToString());
            // if no input selected - disable the test option
            chkTest.Enabled = (enumValue != 0);
            // When the box was checked, unchecking it raises chkTest_CheckedChanged, which reruns
            // UpdateCheckState and sends a false raw value to listeners.
            if (enumValue == 0)
            {
                // uncheck to send message when none selected
                chkTest.Checked = false;
            }
        }
    }

  }
}
