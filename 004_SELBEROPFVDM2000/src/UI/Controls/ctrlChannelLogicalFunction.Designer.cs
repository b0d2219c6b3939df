namespace SELBERO.PF.VDM2000.UI.Controls
{
    partial class ctrlChannelLogicalFunction
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.rdInputSignal1 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.rdInputSignal2 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.rdInputSignal4 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.frameNumOfInputChannels = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
            this.frameLogicalOperation = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
            this.panelOutput = new System.Windows.Forms.Panel();
            this.lblCOutputSignal = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.ctrlLEDOutput = new SELBERO.PF.BaseUi.UI.Controls.ctrlLED();
            this.ctrlLogicOperation1234 = new SELBERO.PF.VDM2000.UI.Controls.ctrlLogicOperation();
            this.ctrlLogicOperation34 = new SELBERO.PF.VDM2000.UI.Controls.ctrlLogicOperation();
            this.ctrlLogicOperation12 = new SELBERO.PF.VDM2000.UI.Controls.ctrlLogicOperation();
            this.ctrlLogicInputSignal3 = new SELBERO.PF.VDM2000.UI.Controls.ctrlLogicInputSignal();
            this.ctrlLogicInputSignal2 = new SELBERO.PF.VDM2000.UI.Controls.ctrlLogicInputSignal();
            this.ctrlLogicInputSignal1 = new SELBERO.PF.VDM2000.UI.Controls.ctrlLogicInputSignal();
            this.lblCInputSignal = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.ctrlLogicInputSignal0 = new SELBERO.PF.VDM2000.UI.Controls.ctrlLogicInputSignal();
            this.frameNumOfInputChannels.SuspendLayout();
            this.frameLogicalOperation.SuspendLayout();
            this.panelOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdInputSignal1
            // 
            this.rdInputSignal1.BackColor = System.Drawing.Color.Transparent;
            this.rdInputSignal1.CheckValue = 1;
            this.rdInputSignal1.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Invisible;
            this.rdInputSignal1.Location = new System.Drawing.Point(16, 31);
            this.rdInputSignal1.Name = "rdInputSignal1";
            this.rdInputSignal1.Size = new System.Drawing.Size(135, 20);
            this.rdInputSignal1.TabIndex = 0;
            this.rdInputSignal1.Text = "#1 input signall#";
            this.rdInputSignal1.UseVisualStyleBackColor = false;
            this.rdInputSignal1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Value;
            this.rdInputSignal1.CheckedChanged += new System.EventHandler(this.rdInputSignal_CheckedChanged);
            // 
            // rdInputSignal2
            // 
            this.rdInputSignal2.BackColor = System.Drawing.Color.Transparent;
            this.rdInputSignal2.CheckValue = 2;
            this.rdInputSignal2.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Invisible;
            this.rdInputSignal2.Location = new System.Drawing.Point(16, 57);
            this.rdInputSignal2.Name = "rdInputSignal2";
            this.rdInputSignal2.Size = new System.Drawing.Size(135, 16);
            this.rdInputSignal2.TabIndex = 1;
            this.rdInputSignal2.Text = "#2 input signall#";
            this.rdInputSignal2.UseVisualStyleBackColor = false;
            this.rdInputSignal2.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Value;
            this.rdInputSignal2.CheckedChanged += new System.EventHandler(this.rdInputSignal_CheckedChanged);
            // 
            // rdInputSignal4
            // 
            this.rdInputSignal4.BackColor = System.Drawing.Color.Transparent;
            this.rdInputSignal4.CheckValue = 4;
            this.rdInputSignal4.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Invisible;
            this.rdInputSignal4.Location = new System.Drawing.Point(16, 79);
            this.rdInputSignal4.Name = "rdInputSignal4";
            this.rdInputSignal4.Size = new System.Drawing.Size(135, 20);
            this.rdInputSignal4.TabIndex = 2;
            this.rdInputSignal4.Text = "#3 input signall#";
            this.rdInputSignal4.UseVisualStyleBackColor = false;
            this.rdInputSignal4.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Value;
            this.rdInputSignal4.CheckedChanged += new System.EventHandler(this.rdInputSignal_CheckedChanged);
            // 
            // frameNumOfInputChannels
            // 
            this.frameNumOfInputChannels.Controls.Add(this.rdInputSignal4);
            this.frameNumOfInputChannels.Controls.Add(this.rdInputSignal2);
            this.frameNumOfInputChannels.Controls.Add(this.rdInputSignal1);
            this.frameNumOfInputChannels.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.frameNumOfInputChannels.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Caption;
            this.frameNumOfInputChannels.Location = new System.Drawing.Point(5, 3);
            this.frameNumOfInputChannels.Name = "frameNumOfInputChannels";
            this.frameNumOfInputChannels.Size = new System.Drawing.Size(314, 113);
            this.frameNumOfInputChannels.TabIndex = 97;
            this.frameNumOfInputChannels.TabStop = false;
            this.frameNumOfInputChannels.Text = "#2. Define number of input signals#";
            this.frameNumOfInputChannels.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Value;
            // 
            // frameLogicalOperation
            // 
            this.frameLogicalOperation.Controls.Add(this.panelOutput);
            this.frameLogicalOperation.Controls.Add(this.ctrlLogicOperation1234);
            this.frameLogicalOperation.Controls.Add(this.ctrlLogicOperation34);
            this.frameLogicalOperation.Controls.Add(this.ctrlLogicOperation12);
            this.frameLogicalOperation.Controls.Add(this.ctrlLogicInputSignal3);
            this.frameLogicalOperation.Controls.Add(this.ctrlLogicInputSignal2);
            this.frameLogicalOperation.Controls.Add(this.ctrlLogicInputSignal1);
            this.frameLogicalOperation.Controls.Add(this.lblCInputSignal);
            this.frameLogicalOperation.Controls.Add(this.ctrlLogicInputSignal0);
            this.frameLogicalOperation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.frameLogicalOperation.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Caption;
            this.frameLogicalOperation.Location = new System.Drawing.Point(3, 122);
            this.frameLogicalOperation.Name = "frameLogicalOperation";
            this.frameLogicalOperation.Size = new System.Drawing.Size(659, 238);
            this.frameLogicalOperation.TabIndex = 98;
            this.frameLogicalOperation.TabStop = false;
            this.frameLogicalOperation.Text = "#3. Define logical operation#";
            this.frameLogicalOperation.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Value;
            // 
            // panelOutput
            // 
            this.panelOutput.Controls.Add(this.lblCOutputSignal);
            this.panelOutput.Controls.Add(this.ctrlLEDOutput);
            this.panelOutput.Location = new System.Drawing.Point(547, 115);
            this.panelOutput.Name = "panelOutput";
            this.panelOutput.Size = new System.Drawing.Size(106, 23);
            this.panelOutput.TabIndex = 104;
            // 
            // lblCOutputSignal
            // 
            this.lblCOutputSignal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCOutputSignal.Location = new System.Drawing.Point(25, 0);
            this.lblCOutputSignal.Name = "lblCOutputSignal";
            this.lblCOutputSignal.Size = new System.Drawing.Size(87, 22);
            this.lblCOutputSignal.TabIndex = 98;
            this.lblCOutputSignal.Text = "#OutputSignal#";
            this.lblCOutputSignal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCOutputSignal.UseValidity = false;
            this.lblCOutputSignal.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Value;
            // 
            // ctrlLEDOutput
            // 
            this.ctrlLEDOutput.AccessType = SDKTYPELIBLib.enumSDKAccessType.SDKATRead;
            this.ctrlLEDOutput.BackColor = System.Drawing.Color.Transparent;
            this.ctrlLEDOutput.DrawBorder = true;
            this.ctrlLEDOutput.FixColor = 0;
            this.ctrlLEDOutput.GradientFill = true;
            this.ctrlLEDOutput.GrayTransparent = false;
            this.ctrlLEDOutput.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.Client;
            this.ctrlLEDOutput.Location = new System.Drawing.Point(0, 0);
            this.ctrlLEDOutput.Name = "ctrlLEDOutput";
            this.ctrlLEDOutput.Rectangular = false;
            this.ctrlLEDOutput.Size = new System.Drawing.Size(24, 22);
            this.ctrlLEDOutput.TabIndex = 0;
            this.ctrlLEDOutput.UseValidity = true;
            this.ctrlLEDOutput.Value = 0;
            this.ctrlLEDOutput.VariableName = "";
            // 
            // ctrlLogicOperation1234
            // 
            this.ctrlLogicOperation1234.Location = new System.Drawing.Point(404, 114);
            this.ctrlLogicOperation1234.Name = "ctrlLogicOperation1234";
            this.ctrlLogicOperation1234.ShowBorder = false;
            this.ctrlLogicOperation1234.Size = new System.Drawing.Size(141, 23);
            this.ctrlLogicOperation1234.TabIndex = 6;
            this.ctrlLogicOperation1234.Visible = false;
            // 
            // ctrlLogicOperation34
            // 
            this.ctrlLogicOperation34.DrawRightTopVerticalCenterLine = true;
            this.ctrlLogicOperation34.Location = new System.Drawing.Point(303, 161);
            this.ctrlLogicOperation34.Name = "ctrlLogicOperation34";
            this.ctrlLogicOperation34.ShowBorder = false;
            this.ctrlLogicOperation34.Size = new System.Drawing.Size(141, 23);
            this.ctrlLogicOperation34.TabIndex = 8;
            this.ctrlLogicOperation34.Visible = false;
            // 
            // ctrlLogicOperation12
            // 
            this.ctrlLogicOperation12.DrawRightBottomVerticalCenterLine = true;
            this.ctrlLogicOperation12.Location = new System.Drawing.Point(303, 75);
            this.ctrlLogicOperation12.Name = "ctrlLogicOperation12";
            this.ctrlLogicOperation12.ShowBorder = false;
            this.ctrlLogicOperation12.Size = new System.Drawing.Size(141, 23);
            this.ctrlLogicOperation12.TabIndex = 4;
            this.ctrlLogicOperation12.Visible = false;
            // 
            // ctrlLogicInputSignal3
            // 
            this.ctrlLogicInputSignal3.Location = new System.Drawing.Point(2, 184);
            this.ctrlLogicInputSignal3.Name = "ctrlLogicInputSignal3";
            this.ctrlLogicInputSignal3.ShowBorder = false;
            this.ctrlLogicInputSignal3.Size = new System.Drawing.Size(332, 37);
            this.ctrlLogicInputSignal3.TabIndex = 9;
            this.ctrlLogicInputSignal3.Visible = false;
            // 
            // ctrlLogicInputSignal2
            // 
            this.ctrlLogicInputSignal2.Location = new System.Drawing.Point(2, 141);
            this.ctrlLogicInputSignal2.Name = "ctrlLogicInputSignal2";
            this.ctrlLogicInputSignal2.ShowBorder = false;
            this.ctrlLogicInputSignal2.Size = new System.Drawing.Size(332, 37);
            this.ctrlLogicInputSignal2.TabIndex = 7;
            this.ctrlLogicInputSignal2.Visible = false;
            // 
            // ctrlLogicInputSignal1
            // 
            this.ctrlLogicInputSignal1.Location = new System.Drawing.Point(2, 98);
            this.ctrlLogicInputSignal1.Name = "ctrlLogicInputSignal1";
            this.ctrlLogicInputSignal1.ShowBorder = false;
            this.ctrlLogicInputSignal1.Size = new System.Drawing.Size(332, 37);
            this.ctrlLogicInputSignal1.TabIndex = 5;
            this.ctrlLogicInputSignal1.Visible = false;
            // 
            // lblCInputSignal
            // 
            this.lblCInputSignal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCInputSignal.Location = new System.Drawing.Point(70, 28);
            this.lblCInputSignal.Name = "lblCInputSignal";
            this.lblCInputSignal.Size = new System.Drawing.Size(83, 24);
            this.lblCInputSignal.TabIndex = 97;
            this.lblCInputSignal.Text = "#InputSignal#";
            this.lblCInputSignal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCInputSignal.UseValidity = false;
            this.lblCInputSignal.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Value;
            //
            // ctrlLogicInputSignal0
            // 
            this.ctrlLogicInputSignal0.Location = new System.Drawing.Point(2, 55);
            this.ctrlLogicInputSignal0.Name = "ctrlLogicInputSignal0";
            this.ctrlLogicInputSignal0.ShowBorder = false;
            this.ctrlLogicInputSignal0.Size = new System.Drawing.Size(332, 37);
            this.ctrlLogicInputSignal0.TabIndex = 3;
            // 
            // ctrlChannelLogicalFunction
            // 
            this.Controls.Add(this.frameLogicalOperation);
            this.Controls.Add(this.frameNumOfInputChannels);
            this.Name = "ctrlChannelLogicalFunction";
            this.Size = new System.Drawing.Size(665, 363);
            this.frameNumOfInputChannels.ResumeLayout(false);
            this.frameLogicalOperation.ResumeLayout(false);
            this.panelOutput.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private SELBERO.BaseUI.GenericControl.BaseRadioButton rdInputSignal1;
        private SELBERO.BaseUI.GenericControl.BaseRadioButton rdInputSignal2;
        private SELBERO.BaseUI.GenericControl.BaseRadioButton rdInputSignal4;
        private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameNumOfInputChannels;
        private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameLogicalOperation;
        private ctrlLogicInputSignal ctrlLogicInputSignal0;
        private ctrlLogicInputSignal ctrlLogicInputSignal1;
        private ctrlLogicInputSignal ctrlLogicInputSignal3;
        private ctrlLogicInputSignal ctrlLogicInputSignal2;
        private ctrlLogicOperation ctrlLogicOperation1234;
        private ctrlLogicOperation ctrlLogicOperation34;
        private ctrlLogicOperation ctrlLogicOperation12;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCInputSignal;
        private System.Windows.Forms.Panel panelOutput;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCOutputSignal;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlLED ctrlLEDOutput;
    }
}
