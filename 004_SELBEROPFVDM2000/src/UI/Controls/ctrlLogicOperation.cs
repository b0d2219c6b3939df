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
  /// One logic operation of a channel output: joins two input results with the operator chosen
  /// in its combo box (VarInputLogOp*) and shows the result on its output line.
  /// </summary>
  [ComVisible(false)]
  public class ctrlLogicOperation : SELBERO.BaseUI.GenericControl.BaseControl
  {
    /// <summary>
    /// Operator values of VarInputLogOp*, in the order of their enum items.
    /// </summary>
    private const int COPERATION_AND = 0;
    private const int COPERATION_OR = 1;
    private const int COPERATION_XOR = 2;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    private SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced cmbOperation;
    private SELBERO.BaseUI.GenericControl.BaseLine baseLine;
    private bool m_Enabled = true;
    private bool m_Input1;
    private bool m_Input2;
    private bool m_Output;

    public ctrlLogicOperation()
    {
      InitializeComponent();

      cmbOperation.ValueChanged += new EventHandler(cmbOperation_ValueChanged);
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
      this.cmbOperation = new SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced();
      this.baseLine = new SELBERO.BaseUI.GenericControl.BaseLine();
      this.SuspendLayout();
      // 
      // cmbOperation
      // 
      this.cmbOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbOperation.ItemVariable = "";
      this.cmbOperation.Location = new System.Drawing.Point(0, 1);
      this.cmbOperation.Name = "cmbOperation";
      this.cmbOperation.ReadOnlyBackColor = System.Drawing.Color.Empty;
      this.cmbOperation.Scope = "GLOBAL";
      this.cmbOperation.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Enabled|SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Visible;
      this.cmbOperation.Size = new System.Drawing.Size(96, 21);
      this.cmbOperation.TabIndex = 0;
      // 
      // baseLine
      // 
      this.baseLine.DrawHorizontalCenterLine = true;
      this.baseLine.LineWidth = 4F;
      this.baseLine.Location = new System.Drawing.Point(96, 0);
      this.baseLine.Name = "baseLine";
      this.baseLine.Size = new System.Drawing.Size(45, 23);
      this.baseLine.TabIndex = 1;
      this.baseLine.Text = "baseLine";
      // 
      // ctrlLogicOperation
      // 
      this.Controls.Add(this.baseLine);
      this.Controls.Add(this.cmbOperation);
      this.Name = "ctrlLogicOperation";
      this.Size = new System.Drawing.Size(141, 23);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Computes the output from both inputs and the selected operator and shows it on the line.
    /// For example, AND of true and false gives false. While disabled the line is greyed, Output
    /// keeps its last value and no event is raised.
    /// </summary>
    private void UpdateOutput()
    {
      if (m_Enabled)
      {
        object value = "0";
        cmbOperation.GetValue(ref value);
        int operation = (value != null) ? ToolFunctions.ToInt(value.ToString()) : COPERATION_AND;
        switch (operation)
        {
          case COPERATION_OR:
            m_Output = m_Input1 || m_Input2;
            break;
          case COPERATION_XOR:
            m_Output = m_Input1 ^ m_Input2;
            break;
          default:
            m_Output = m_Input1 && m_Input2;
            break;
        }
        baseLine.LineColor = m_Output ? DtmConsts.CCOLOR_TRUE : DtmConsts.CCOLOR_FALSE;
        if (OutputChanged != null)
        {
          OutputChanged(this, new EventArgs());
        }
      }
      else
      {
        baseLine.LineColor = DtmConsts.CCOLOR_DISABLED;
      }
    }

    public event System.EventHandler OutputChanged;

    #region public methods

    public void SetInput(bool input1, bool input2)
    {
      m_Input1 = input1;
      m_Input2 = input2;
      UpdateOutput();
    }

    #endregion

    #region properties

    /// <summary>
    /// The operator variable, VarInputLogOp12_c, VarInputLogOp34_c or VarInputLogOp1234_c.
    /// </summary>
    public string VariableName
    {
      get { return cmbOperation.VariableName; }
      set { cmbOperation.VariableName = value; }
    }

    public bool DrawRightTopVerticalCenterLine
    {
      get { return baseLine.DrawRightTopVerticalCenterLine; }
      set { baseLine.DrawRightTopVerticalCenterLine = value; }
    }

    public bool DrawRightBottomVerticalCenterLine
    {
      get { return baseLine.DrawRightBottomVerticalCenterLine; }
      set { baseLine.DrawRightBottomVerticalCenterLine = value; }
    }

    /// <summary>
    /// Only the combo box and the line follow this flag.
    /// </summary>
    public new bool Enabled
    {
      get { return m_Enabled; }
      set { m_Enabled = value;
            cmbOperation.Enabled = m_Enabled;
            UpdateOutput();
          }
    }

    /// <summary>
    /// False until UpdateOutput first runs while enabled.
    /// </summary>
    public bool Output
    {
      get { return m_Output; }
    }

    #endregion

    private void cmbOperation_ValueChanged(object sender, System.EventArgs e)
    {
      UpdateOutput();
    }

  }
}
