/*
 * Lets the user pick one of four I/O channels and shows the electrical-function panel for that
 * channel. The four panels sit on top of each other, and only the panel whose index matches the
 * combo box's selected index is shown. The constructor binds the combo box, frame and button to
 * their VAR variables and gives each panel its index. Ctrl+1 to Ctrl+4 set the combo box value
 * from the keyboard. The button raises SetTabDisplay so a listener can switch to the
 * logical-function menu.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using SELBERO.DTM.General;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.PF.VDM2000.UI.Controls;
using SELBERO.PF.BaseUi.UI.Controls;


namespace SELBERO.PF.VDM2000.UI.Display {
  [System.Runtime.InteropServices.ComVisible(false)]
  public class ctrlDisplayIOSetupElectricalFunction : ctrlBaseDisplayControl {

    #region " Designer"

    private System.ComponentModel.Container components = null;
    private BaseButton btEditLogicalFunction;
    private PFBaseGroupBox frameSelectChannel;
    private ctrlChannelElectricalFunction ctrlChannelElectricalFunction1;
    private ctrlChannelElectricalFunction ctrlChannelElectricalFunction2;
    private ctrlChannelElectricalFunction ctrlChannelElectricalFunction3;
    /// <summary>
    /// All four panels share location (3, 63) and size 322x230, so they overlap exactly and
    /// visibility decides which one the user sees.
    /// </summary>
    private ctrlChannelElectricalFunction ctrlChannelElectricalFunction0;
    private BaseComboBoxEnhanced cmbSelectChannel;


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (!(components == null)) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    // Required by the Windows Form Designer

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
            this.cmbSelectChannel = new SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced();
            this.btEditLogicalFunction = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.frameSelectChannel = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
            this.ctrlChannelElectricalFunction1 = new SELBERO.PF.VDM2000.UI.Controls.ctrlChannelElectricalFunction();
            this.ctrlChannelElectricalFunction2 = new SELBERO.PF.VDM2000.UI.Controls.ctrlChannelElectricalFunction();
            this.ctrlChannelElectricalFunction3 = new SELBERO.PF.VDM2000.UI.Controls.ctrlChannelElectricalFunction();
            this.ctrlChannelElectricalFunction0 = new SELBERO.PF.VDM2000.UI.Controls.ctrlChannelElectricalFunction();
            this.frameSelectChannel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Size = new System.Drawing.Size(506, 36);
            // 
            // cmbSelectChannel
            // 
            this.cmbSelectChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSelectChannel.ItemVariable = "";
            this.cmbSelectChannel.Location = new System.Drawing.Point(15, 19);
            this.cmbSelectChannel.Name = "cmbSelectChannel";
            this.cmbSelectChannel.ReadOnlyBackColor = System.Drawing.Color.Empty;
            this.cmbSelectChannel.Scope = "GLOBAL";
            this.cmbSelectChannel.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Normal;
            this.cmbSelectChannel.ShowToBeWrittenState = false;
            this.cmbSelectChannel.Size = new System.Drawing.Size(282, 21);
            this.cmbSelectChannel.TabIndex = 10;
            this.cmbSelectChannel.ValueChanged += new System.EventHandler(this.cmbSelectField_ValueChanged);
            // 
            // btEditLogicalFunction
            // 
            this.btEditLogicalFunction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btEditLogicalFunction.Location = new System.Drawing.Point(183, 269);
            this.btEditLogicalFunction.Name = "btEditLogicalFunction";
            this.btEditLogicalFunction.Size = new System.Drawing.Size(138, 24);
            this.btEditLogicalFunction.TabIndex = 90;
            this.btEditLogicalFunction.Text = "#Edit Logical Function#";
            this.btEditLogicalFunction.ValueColor = System.Drawing.Color.Empty;
            this.btEditLogicalFunction.Visible = false;
            this.btEditLogicalFunction.Click += new System.EventHandler(this.btEditLogicalFunction_Click);
            // 
            // frameSelectChannel
            // 
            this.frameSelectChannel.Controls.Add(this.cmbSelectChannel);
            this.frameSelectChannel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.frameSelectChannel.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Normal;
            this.frameSelectChannel.Location = new System.Drawing.Point(6, 3);
            this.frameSelectChannel.Name = "frameSelectChannel";
            this.frameSelectChannel.Size = new System.Drawing.Size(314, 54);
            this.frameSelectChannel.TabIndex = 95;
            this.frameSelectChannel.TabStop = false;
            this.frameSelectChannel.Text = "#Select I/O Channel#";
            this.frameSelectChannel.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Direct;
            // 
            // ctrlChannelElectricalFunction1
            // 
            this.ctrlChannelElectricalFunction1.Location = new System.Drawing.Point(3, 63);
            this.ctrlChannelElectricalFunction1.Name = "ctrlChannelElectricalFunction1";
            this.ctrlChannelElectricalFunction1.ShowBorder = false;
            this.ctrlChannelElectricalFunction1.Size = new System.Drawing.Size(322, 230);
            this.ctrlChannelElectricalFunction1.TabIndex = 96;
            // 
            // ctrlChannelElectricalFunction2
            // 
            this.ctrlChannelElectricalFunction2.Location = new System.Drawing.Point(3, 63);
            this.ctrlChannelElectricalFunction2.Name = "ctrlChannelElectricalFunction2";
            this.ctrlChannelElectricalFunction2.ShowBorder = false;
            this.ctrlChannelElectricalFunction2.Size = new System.Drawing.Size(322, 230);
            this.ctrlChannelElectricalFunction2.TabIndex = 97;
            // 
            // ctrlChannelElectricalFunction3
            // 
            this.ctrlChannelElectricalFunction3.Location = new System.Drawing.Point(3, 63);
            this.ctrlChannelElectricalFunction3.Name = "ctrlChannelElectricalFunction3";
            this.ctrlChannelElectricalFunction3.ShowBorder = false;
            this.ctrlChannelElectricalFunction3.Size = new System.Drawing.Size(322, 230);
            this.ctrlChannelElectricalFunction3.TabIndex = 98;
            // 
            // ctrlChannelElectricalFunction0
            // 
            this.ctrlChannelElectricalFunction0.Location = new System.Drawing.Point(3, 63);
            this.ctrlChannelElectricalFunction0.Name = "ctrlChannelElectricalFunction0";
            this.ctrlChannelElectricalFunction0.ShowBorder = false;
            this.ctrlChannelElectricalFunction0.Size = new System.Drawing.Size(322, 230);
            this.ctrlChannelElectricalFunction0.TabIndex = 99;
            // 
            // ctrlDisplayIOSetupElectricalFunction
            // 
            this.Controls.Add(this.frameSelectChannel);
            this.Controls.Add(this.btEditLogicalFunction);
            this.Controls.Add(this.ctrlChannelElectricalFunction0);
            this.Controls.Add(this.ctrlChannelElectricalFunction3);
            this.Controls.Add(this.ctrlChannelElectricalFunction2);
            this.Controls.Add(this.ctrlChannelElectricalFunction1);
            this.Name = "ctrlDisplayIOSetupElectricalFunction";
            this.ShowBorder = false;
            this.ShowHeadline = false;
            this.ShowLogo = false;
            this.Size = new System.Drawing.Size(328, 296);
            this.Controls.SetChildIndex(this.ctrlChannelElectricalFunction1, 0);
            this.Controls.SetChildIndex(this.ctrlChannelElectricalFunction2, 0);
            this.Controls.SetChildIndex(this.ctrlChannelElectricalFunction3, 0);
            this.Controls.SetChildIndex(this.ctrlChannelElectricalFunction0, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.btEditLogicalFunction, 0);
            this.Controls.SetChildIndex(this.frameSelectChannel, 0);
            this.frameSelectChannel.ResumeLayout(false);
            this.ResumeLayout(false);

    }

    #endregion

    #region "Constructor"

    /// <summary>
    /// The variable bindings below must follow InitializeComponent, because the controls they set
    /// are created there.
    /// </summary>
    public ctrlDisplayIOSetupElectricalFunction() : base(VAR.MenuIOSetupElectricalFunction.ToString(), false, false) {

      // Required by the Windows Form Designer
      InitializeComponent();
      frameSelectChannel.VariableName = VAR.LabelSelectChannel.ToString();
      cmbSelectChannel.VariableName = VAR.VarSelectedChannel.ToString();
      cmbSelectChannel.ItemVariable = VAR.VarSelectedChannelValues.ToString();
      btEditLogicalFunction.VariableName = VAR.LabelEditLogicalFunction.ToString();
      // Panel N gets field index N, matching the combo box index that shows it in
      // cmbSelectField_ValueChanged.
      ctrlChannelElectricalFunction0.SetFieldIndex(0);
      ctrlChannelElectricalFunction1.SetFieldIndex(1);
      ctrlChannelElectricalFunction2.SetFieldIndex(2);
      ctrlChannelElectricalFunction3.SetFieldIndex(3);

      // Panel 0 starts as the only visible panel, the same state that case 0 of the selection
      // handler produces.
      ctrlChannelElectricalFunction1.Visible = false;
      ctrlChannelElectricalFunction2.Visible = false;
      ctrlChannelElectricalFunction3.Visible = false;
      ctrlChannelElectricalFunction0.BringToFront();

    }

    #endregion

    #region "Overrides"

    /// <summary>
    /// Ctrl+1 to Ctrl+4 set the combo box values "0" to "3". Returning true marks the key as
    /// handled. Any other key goes to the base implementation.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
      bool reusult = false;
      switch(keyData) {
        case Keys.D1 | Keys.Control:
          cmbSelectChannel.SetValue("0");
          reusult = true;
          break;
        case Keys.D2 | Keys.Control:
          cmbSelectChannel.SetValue("1");
          reusult = true;
          break;
        case Keys.D3 | Keys.Control:
          cmbSelectChannel.SetValue("2");
          reusult = true;
          break;
        case Keys.D4 | Keys.Control:
          cmbSelectChannel.SetValue("3");
          reusult = true;
          break;
        default:
          reusult = base.ProcessCmdKey(ref msg, keyData);
          break;
      }
      return reusult;
    }

    #endregion

    #region "Events"

    /// <summary>
    /// Listeners receive the VAR of the menu to switch to, here always MenuIOSetupLogicalFunction.
    /// </summary>
    internal event EventHandler<BaseEventArgs<VAR>> SetTabDisplay;

    private void btEditLogicalFunction_Click(object sender, System.EventArgs e) {
      // The null check stops a NullReferenceException when nothing has subscribed to the event.
      if(SetTabDisplay != null) {
        SetTabDisplay(this, new BaseEventArgs<VAR>(VAR.MenuIOSetupLogicalFunction));
      }
    }

    /// <summary>
    /// Shows only the panel whose index equals SelectedIndex and brings it to the front of the
    /// overlapping stack. For example, index 2 hides panels 0, 1 and 3 and raises panel 2. Any
    /// index outside 0 to 3, such as -1 with no selection, matches no case and leaves the current
    /// panel shown.
    /// </summary>
    private void cmbSelectField_ValueChanged(object sender, System.EventArgs e) {
      switch(cmbSelectChannel.SelectedIndex) {
        case 0:
          ctrlChannelElectricalFunction0.Visible = true;
          ctrlChannelElectricalFunction1.Visible = false;
          ctrlChannelElectricalFunction2.Visible = false;
          ctrlChannelElectricalFunction3.Visible = false;
          ctrlChannelElectricalFunction0.BringToFront();
          break;
        case 1:
          ctrlChannelElectricalFunction0.Visible = false;
          ctrlChannelElectricalFunction1.Visible = true;
          ctrlChannelElectricalFunction2.Visible = false;
          ctrlChannelElectricalFunction3.Visible = false;
          ctrlChannelElectricalFunction1.BringToFront();
          break;
        case 2:
          ctrlChannelElectricalFunction0.Visible = false;
          ctrlChannelElectricalFunction1.Visible = false;
          ctrlChannelElectricalFunction2.Visible = true;
          ctrlChannelElectricalFunction3.Visible = false;
          ctrlChannelElectricalFunction2.BringToFront();
          break;
        case 3:
          ctrlChannelElectricalFunction0.Visible = false;
          ctrlChannelElectricalFunction1.Visible = false;
          ctrlChannelElectricalFunction2.Visible = false;
          ctrlChannelElectricalFunction3.Visible = true;
          ctrlChannelElectricalFunction3.BringToFront();
          break;
      }
    }

    #endregion

  }

  // Class

} // Namespace
