/*
 * A settings page that ties two radio-button groups to device variables: scan frequency resolution
 * and scan direction. The designer builds the layout. The constructor then gives each group box
 * and its buttons the same variable name, so every group maps to one variable, and each button is
 * told apart only by its CheckValue. Both direction buttons share one CheckedChanged handler,
 * which copies the chosen value into a small direction indicator.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.BaseUi.Common.Protocol;
using SELBERO.PF.VDM2000.Common.Protocol;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.PF.BaseUi.Common.Action;
using SELBERO.PF.VDM2000.UI.Controls;
using SELBERO.BaseUI.GenericControl;

namespace SELBERO.PF.VDM2000.UI.Display
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ctrlDisplayMeasurementSetup : ctrlBaseDisplayControl
    {
        #region Custom Members

        delegate void DoOnUpdateLabelModuleDelegate(int iVariable, CWGenericSDKModule.enumLabelModuleObserverType enObserver, object newValue);
        #endregion

        #region Members
        private System.ComponentModel.Container components = null;

        private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameScanDirection;
        private SELBERO.BaseUI.GenericControl.BaseRadioButton rdScanDirection2;
        private SELBERO.BaseUI.GenericControl.BaseRadioButton rdScanDirection1;
        private ctrlScanDirection ctrlScanDirection;
        private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameScanFrequencyResolution;
        private SELBERO.BaseUI.GenericControl.BaseRadioButton rdScanFrequencyResolution2;
        private SELBERO.BaseUI.GenericControl.BaseRadioButton rdScanFrequencyResolution4;
        private SELBERO.BaseUI.GenericControl.BaseRadioButton rdScanFrequencyResolution3;
        #endregion

        #region Constructor / Destructor

        public ctrlDisplayMeasurementSetup() 
            :base(VAR.MenuMeasurementSetup.ToString(), false)
        {
            InitializeComponent();

            // InitializeComponent has already set the size to 255 by 223, so scrollbars appear
            // once the control is made smaller than that.
            this.AutoScrollMinSize = this.Size;

            // All four members share one variable name; the buttons differ only by the CheckValue
            // the designer gave them (1, 2 and 3).
            this.frameScanFrequencyResolution.VariableName = VAR.VarScanFrequencyResolution.ToString();
            rdScanFrequencyResolution2.VariableName = VAR.VarScanFrequencyResolution.ToString();
            rdScanFrequencyResolution3.VariableName = VAR.VarScanFrequencyResolution.ToString();
            rdScanFrequencyResolution4.VariableName = VAR.VarScanFrequencyResolution.ToString();

            // rdScanDirection1 gets no CheckValue in the designer, so it keeps the BaseRadioButton
            // default, while rdScanDirection2 uses 1.
            this.frameScanDirection.VariableName = VAR.VarScanDirection.ToString();
            rdScanDirection1.VariableName =VAR.VarScanDirection.ToString();
            rdScanDirection2.VariableName = VAR.VarScanDirection.ToString();

            // This runs after InitializeComponent, so it replaces the designer's
            // SystemColors.Control background.
            this.ctrlScanDirection.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        # region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.frameScanFrequencyResolution = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
            this.rdScanFrequencyResolution4 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.rdScanFrequencyResolution3 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.rdScanFrequencyResolution2 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.frameScanDirection = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
            this.ctrlScanDirection = new SELBERO.PF.VDM2000.UI.Controls.ctrlScanDirection();
            this.rdScanDirection2 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.rdScanDirection1 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.frameScanFrequencyResolution.SuspendLayout();
            this.frameScanDirection.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Size = new System.Drawing.Size(255, 36);
            // 
            // frameScanFrequencyResolution
            // 
            this.frameScanFrequencyResolution.Controls.Add(this.rdScanFrequencyResolution4);
            this.frameScanFrequencyResolution.Controls.Add(this.rdScanFrequencyResolution3);
            this.frameScanFrequencyResolution.Controls.Add(this.rdScanFrequencyResolution2);
            this.frameScanFrequencyResolution.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.frameScanFrequencyResolution.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.None;
            this.frameScanFrequencyResolution.Location = new System.Drawing.Point(16, 40);
            this.frameScanFrequencyResolution.Name = "frameScanFrequencyResolution";
            this.frameScanFrequencyResolution.Size = new System.Drawing.Size(236, 96);
            this.frameScanFrequencyResolution.TabIndex = 86;
            this.frameScanFrequencyResolution.TabStop = false;
            this.frameScanFrequencyResolution.Text = "#ScanFrequencyResolution#";
            this.frameScanFrequencyResolution.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.OnlyOneModeVariable;
            // 
            // rdScanFrequencyResolution4
            // 
            this.rdScanFrequencyResolution4.CheckValue = 3;
            this.rdScanFrequencyResolution4.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.All;
            this.rdScanFrequencyResolution4.Location = new System.Drawing.Point(12, 71);
            this.rdScanFrequencyResolution4.Name = "rdScanFrequencyResolution4";
            this.rdScanFrequencyResolution4.Size = new System.Drawing.Size(212, 20);
            this.rdScanFrequencyResolution4.TabIndex = 3;
            this.rdScanFrequencyResolution4.Text = "#ScanFrequencyResplution4#";
            // 
            // rdScanFrequencyResolution3
            // 
            this.rdScanFrequencyResolution3.CheckValue = 2;
            this.rdScanFrequencyResolution3.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.All;
            this.rdScanFrequencyResolution3.Location = new System.Drawing.Point(12, 45);
            this.rdScanFrequencyResolution3.Name = "rdScanFrequencyResolution3";
            this.rdScanFrequencyResolution3.Size = new System.Drawing.Size(212, 20);
            this.rdScanFrequencyResolution3.TabIndex = 2;
            this.rdScanFrequencyResolution3.Text = "#ScanFrequencyResplution3#";
            // 
            // rdScanFrequencyResolution2
            // 
            this.rdScanFrequencyResolution2.CheckValue = 1;
            this.rdScanFrequencyResolution2.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.All;
            this.rdScanFrequencyResolution2.Location = new System.Drawing.Point(12, 21);
            this.rdScanFrequencyResolution2.Name = "rdScanFrequencyResolution2";
            this.rdScanFrequencyResolution2.Size = new System.Drawing.Size(212, 20);
            this.rdScanFrequencyResolution2.TabIndex = 1;
            this.rdScanFrequencyResolution2.Text = "#ScanFrequencyResplution2#";
            // 
            // frameScanDirection
            // 
            this.frameScanDirection.Controls.Add(this.ctrlScanDirection);
            this.frameScanDirection.Controls.Add(this.rdScanDirection2);
            this.frameScanDirection.Controls.Add(this.rdScanDirection1);
            this.frameScanDirection.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.frameScanDirection.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.None;
            this.frameScanDirection.Location = new System.Drawing.Point(16, 142);
            this.frameScanDirection.Name = "frameScanDirection";
            this.frameScanDirection.Size = new System.Drawing.Size(236, 76);
            this.frameScanDirection.TabIndex = 88;
            this.frameScanDirection.TabStop = false;
            this.frameScanDirection.Text = "#ScanDirection#";
            this.frameScanDirection.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.OnlyOneModeVariable;
            // 
            // ctrlScanDirection
            // 
            this.ctrlScanDirection.BackColor = System.Drawing.SystemColors.Control;
            this.ctrlScanDirection.Location = new System.Drawing.Point(168, 16);
            this.ctrlScanDirection.Name = "ctrlScanDirection";
            this.ctrlScanDirection.Size = new System.Drawing.Size(52, 52);
            this.ctrlScanDirection.TabIndex = 4;
            // 
            // rdScanDirection2
            // 
            this.rdScanDirection2.CheckValue = 1;
            this.rdScanDirection2.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.All;
            this.rdScanDirection2.Location = new System.Drawing.Point(12, 44);
            this.rdScanDirection2.Name = "rdScanDirection2";
            this.rdScanDirection2.Size = new System.Drawing.Size(136, 20);
            this.rdScanDirection2.TabIndex = 5;
            this.rdScanDirection2.Text = "#Clockwise#";
            this.rdScanDirection2.CheckedChanged += new System.EventHandler(this.rdScanDirection_CheckedChanged);
            // 
            // rdScanDirection1
            // 
            this.rdScanDirection1.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.All;
            this.rdScanDirection1.Location = new System.Drawing.Point(12, 20);
            this.rdScanDirection1.Name = "rdScanDirection1";
            this.rdScanDirection1.Size = new System.Drawing.Size(136, 20);
            this.rdScanDirection1.TabIndex = 4;
            this.rdScanDirection1.Text = "#CounterClockwise#";
            this.rdScanDirection1.CheckedChanged += new System.EventHandler(this.rdScanDirection_CheckedChanged);
            // 
            // ctrlDisplayMeasurementSetup
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.frameScanDirection);
            this.Controls.Add(this.frameScanFrequencyResolution);
            this.Name = "ctrlDisplayMeasurementSetup";
            this.Size = new System.Drawing.Size(255, 223);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.frameScanFrequencyResolution, 0);
            this.Controls.SetChildIndex(this.frameScanDirection, 0);
            this.frameScanFrequencyResolution.ResumeLayout(false);
            this.frameScanDirection.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Event Handler
        #endregion

        #region Public Method
        public void DiscardUnsavedChanges()
        {
        }
        #endregion

        #region Util Member Function
        /// <summary>
        /// Handles both direction buttons and passes the sender's CheckValue to the indicator, so
        /// checking rdScanDirection2 sends 1.
        /// </summary>
        private void rdScanDirection_CheckedChanged(object sender, EventArgs e)
        {
            BaseRadioButton rd = sender as BaseRadioButton;
            // A sender that is not a BaseRadioButton leaves the indicator unchanged.
            if (rd != null)
            {
                this.ctrlScanDirection.Value = rd.CheckValue;
            }
        }
        #endregion
    }
}
