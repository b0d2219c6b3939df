/*
 * Shows an evaluation configuration panel for one of four detection fields, chosen with a combo
 * box. The four panels are created once and stacked at the same position. Each panel is given its
 * field index 0–3 in the constructor. When the combo box value changes, the selected panel is
 * shown and brought to front and the others are hidden. Ctrl+1 to Ctrl+4 set the combo box value
 * to "0" to "3". The outline button raises SetTabDisplay to ask the host to show the outline
 * editor display.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.PF.VDM2000.UI.Controls;
using SELBERO.DTM.General;

namespace SELBERO.PF.VDM2000.UI.Display
{
    /// <summary>
    /// Summary description for ctrlDisplayDetectionFieldEvaluationConfig.
    /// </summary>
    [ComVisible(false)]
    public class ctrlDisplayDetectionFieldEvaluationConfig : ctrlBaseDisplayControl
    {
        /// <summary>
        /// Bound to selection variables by name in the constructor; its SelectedIndex decides which
        /// configuration panel is visible.
        /// </summary>
        private SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced cmbSelectField;
        private SELBERO.BaseUI.GenericControl.BaseButton btEditOutline;
        private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameSelectField;
        /// <summary>
        /// The four panels share location (3, 63) and overlap, so at most one should be visible at
        /// a time.
        /// </summary>
        private ctrlFieldEvaluationConfiguration ctrlFieldEvaluationConfiguration0;
        private ctrlFieldEvaluationConfiguration ctrlFieldEvaluationConfiguration1;
        private ctrlFieldEvaluationConfiguration ctrlFieldEvaluationConfiguration2;
        private ctrlFieldEvaluationConfiguration ctrlFieldEvaluationConfiguration3;
        private System.ComponentModel.Container components = null;

        #region private members
        /// <summary>occurs when another tab display should be shown</summary>
        private EventHandler<BaseEventArgs<VAR>> SetTabDisplayHandler;
        #endregion

        #region constructor / Dispose

        /// <summary>
        /// constructor
        /// </summary>
        public ctrlDisplayDetectionFieldEvaluationConfig()
            : base(VAR.MenuDetectionFieldEvaluationConfig.ToString(), false, false)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Each control is bound to its variable through the VAR enum member's name, so
            // renaming an enum member changes the binding.
            this.frameSelectField.VariableName = VAR.LabelSelectDetectionField.ToString();
            this.cmbSelectField.VariableName = VAR.VarSelectedDetectionField.ToString();
            this.cmbSelectField.ItemVariable = VAR.VarSelectedDetectionFieldValues.ToString();
            this.btEditOutline.VariableName = VAR.LabelEditOutline.ToString();
            // Panel n is told it edits field n before it is ever shown, so the combo box index and
            // the panel index stay aligned.
            this.ctrlFieldEvaluationConfiguration0.SetFieldIndex(0);
            this.ctrlFieldEvaluationConfiguration1.SetFieldIndex(1);
            this.ctrlFieldEvaluationConfiguration2.SetFieldIndex(2);
            this.ctrlFieldEvaluationConfiguration3.SetFieldIndex(3);
            // Initial state shows only panel 0, so the first field's configuration is visible
            // before any selection is made.
            this.ctrlFieldEvaluationConfiguration1.Visible = false;
            this.ctrlFieldEvaluationConfiguration2.Visible = false;
            this.ctrlFieldEvaluationConfiguration3.Visible = false;
            // Moves panel 0 to the top of the z-order above its overlapping siblings.
            this.ctrlFieldEvaluationConfiguration0.BringToFront();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when called from Dispose(), not from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbSelectField = new SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced();
            this.btEditOutline = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.frameSelectField = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
            this.ctrlFieldEvaluationConfiguration0 = new SELBERO.PF.VDM2000.UI.Controls.ctrlFieldEvaluationConfiguration();
            this.ctrlFieldEvaluationConfiguration1 = new SELBERO.PF.VDM2000.UI.Controls.ctrlFieldEvaluationConfiguration();
            this.ctrlFieldEvaluationConfiguration2 = new SELBERO.PF.VDM2000.UI.Controls.ctrlFieldEvaluationConfiguration();
            this.ctrlFieldEvaluationConfiguration3 = new SELBERO.PF.VDM2000.UI.Controls.ctrlFieldEvaluationConfiguration();
            this.frameSelectField.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Size = new System.Drawing.Size(506, 36);
            // 
            // cmbSelectField
            // 
            this.cmbSelectField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSelectField.ItemVariable = "";
            this.cmbSelectField.Location = new System.Drawing.Point(15, 19);
            this.cmbSelectField.Name = "cmbSelectField";
            this.cmbSelectField.ReadOnlyBackColor = System.Drawing.Color.Empty;
            this.cmbSelectField.Scope = "GLOBAL";
            this.cmbSelectField.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.true_false_value;
            this.cmbSelectField.ShowToBeWrittenState = false;
            this.cmbSelectField.Size = new System.Drawing.Size(253, 21);
            this.cmbSelectField.TabIndex = 0;
            this.cmbSelectField.ValueChanged += new System.EventHandler(this.cmbSelectField_ValueChanged);
            // 
            // btEditOutline
            // 
            this.btEditOutline.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btEditOutline.Location = new System.Drawing.Point(6, 365);
            this.btEditOutline.Name = "btEditOutline";
            this.btEditOutline.Size = new System.Drawing.Size(108, 24);
            this.btEditOutline.TabIndex = 90;
            this.btEditOutline.Text = "#Edit Outline#";
            this.btEditOutline.ValueColor = System.Drawing.Color.Empty;
            this.btEditOutline.Visible = false;
            this.btEditOutline.Click += new System.EventHandler(this.btEditOutline_Click);
            // 
            // frameSelectField
            // 
            this.frameSelectField.Controls.Add(this.cmbSelectField);
            this.frameSelectField.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.frameSelectField.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.LabelVariable;
            this.frameSelectField.Location = new System.Drawing.Point(6, 3);
            this.frameSelectField.Name = "frameSelectField";
            this.frameSelectField.Size = new System.Drawing.Size(282, 54);
            this.frameSelectField.TabIndex = 95;
            this.frameSelectField.TabStop = false;
            this.frameSelectField.Text = "#Select field#";
            this.frameSelectField.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediately;
            // 
            // ctrlFieldEvaluationConfiguration0
            // 
            this.ctrlFieldEvaluationConfiguration0.Location = new System.Drawing.Point(3, 63);
            this.ctrlFieldEvaluationConfiguration0.Name = "ctrlFieldEvaluationConfiguration0";
            this.ctrlFieldEvaluationConfiguration0.ShowBorder = false;
            this.ctrlFieldEvaluationConfiguration0.Size = new System.Drawing.Size(294, 326);
            this.ctrlFieldEvaluationConfiguration0.TabIndex = 1;
            // 
            // ctrlFieldEvaluationConfiguration1
            // 
            this.ctrlFieldEvaluationConfiguration1.Location = new System.Drawing.Point(3, 63);
            this.ctrlFieldEvaluationConfiguration1.Name = "ctrlFieldEvaluationConfiguration1";
            this.ctrlFieldEvaluationConfiguration1.ShowBorder = false;
            this.ctrlFieldEvaluationConfiguration1.Size = new System.Drawing.Size(294, 326);
            this.ctrlFieldEvaluationConfiguration1.TabIndex = 2;
            // 
            // ctrlFieldEvaluationConfiguration2
            // 
            this.ctrlFieldEvaluationConfiguration2.Location = new System.Drawing.Point(3, 63);
            this.ctrlFieldEvaluationConfiguration2.Name = "ctrlFieldEvaluationConfiguration2";
            this.ctrlFieldEvaluationConfiguration2.ShowBorder = false;
            this.ctrlFieldEvaluationConfiguration2.Size = new System.Drawing.Size(294, 326);
            this.ctrlFieldEvaluationConfiguration2.TabIndex = 3;
            // 
            // ctrlFieldEvaluationConfiguration3
            // 
            this.ctrlFieldEvaluationConfiguration3.Location = new System.Drawing.Point(3, 63);
            this.ctrlFieldEvaluationConfiguration3.Name = "ctrlFieldEvaluationConfiguration3";
            this.ctrlFieldEvaluationConfiguration3.ShowBorder = false;
            this.ctrlFieldEvaluationConfiguration3.Size = new System.Drawing.Size(294, 329);
            this.ctrlFieldEvaluationConfiguration3.TabIndex = 4;
            // 
            // ctrlDisplayDetectionFieldEvaluationConfig
            // 
            this.Controls.Add(this.ctrlFieldEvaluationConfiguration0);
            this.Controls.Add(this.ctrlFieldEvaluationConfiguration3);
            this.Controls.Add(this.ctrlFieldEvaluationConfiguration2);
            this.Controls.Add(this.ctrlFieldEvaluationConfiguration1);
            this.Controls.Add(this.frameSelectField);
            this.Controls.Add(this.btEditOutline);
            this.Name = "ctrlDisplayDetectionFieldEvaluationConfig";
            this.ShowBorder = false;
            this.ShowHeadline = false;
            this.ShowLogo = false;
            this.Size = new System.Drawing.Size(296, 392);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.btEditOutline, 0);
            this.Controls.SetChildIndex(this.frameSelectField, 0);
            this.Controls.SetChildIndex(this.ctrlFieldEvaluationConfiguration1, 0);
            this.Controls.SetChildIndex(this.ctrlFieldEvaluationConfiguration2, 0);
            this.Controls.SetChildIndex(this.ctrlFieldEvaluationConfiguration3, 0);
            this.Controls.SetChildIndex(this.ctrlFieldEvaluationConfiguration0, 0);
            this.frameSelectField.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region events

        #region ProcessCmdKey
        /// <summary>
        /// Catches the shortcuts before the focused child control sees them. The top-row digit and
        /// the numpad digit map to the same value, 0-based: Ctrl+NumPad3 sets "2", which selects
        /// the third field. Returning true marks the key as handled; every other key goes to the
        /// base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool result = false;

            switch (keyData)
            {
                case Keys.Control | Keys.D1:
                case Keys.Control | Keys.NumPad1:
                    this.cmbSelectField.SetValue("0"); ;
                    result = true;
                    break;
                case Keys.Control | Keys.D2:
                case Keys.Control | Keys.NumPad2:
                    this.cmbSelectField.SetValue("1");
                    result = true;
                    break;
                case Keys.Control | Keys.D3:
                case Keys.Control | Keys.NumPad3:
                    this.cmbSelectField.SetValue("2");
                    result = true;
                    break;
                case Keys.Control | Keys.D4:
                case Keys.Control | Keys.NumPad4:
                    this.cmbSelectField.SetValue("3");
                    result = true;
                    break;
                default:
                    result = base.ProcessCmdKey(ref msg, keyData);
                    break;
            }

            return result;
        }
        #endregion

        /// <summary>occurs when another tab display should be shown</summary>
        internal event EventHandler<BaseEventArgs<VAR>> SetTabDisplay
        {
            // Subscribers are stored in the private delegate, so the class can test it for null
            // and invoke it directly.
            add { this.SetTabDisplayHandler += value; }
            remove { this.SetTabDisplayHandler -= value; }
        }

        /// <summary>Edit field outline</summary>
        private void btEditOutline_Click(object sender, System.EventArgs e)
        {
            // With no subscriber attached, clicking the button does nothing.
            if (this.SetTabDisplayHandler != null)
            {
                // The event value names the display to switch to, here the outline editor.
                this.SetTabDisplayHandler(this, new BaseEventArgs<VAR>(VAR.MenuDetectionFieldOutlineEditor));
            }
        }

        /// <summary>Handles value change on ComboBox (select field number)</summary>
        private void cmbSelectField_ValueChanged(object sender, System.EventArgs e)
        {
            // Indices 0–3 each map to one panel; any other index, such as -1 when nothing is
            // selected, leaves the current visibility as it is.
            switch (this.cmbSelectField.SelectedIndex)
            {
                case 0:
                    this.ctrlFieldEvaluationConfiguration0.Visible = true;
                    this.ctrlFieldEvaluationConfiguration1.Visible = false;
                    this.ctrlFieldEvaluationConfiguration2.Visible = false;
                    this.ctrlFieldEvaluationConfiguration3.Visible = false;
                    // BringToFront is needed as well as Visible because the panels overlap at the
                    // same location.
                    this.ctrlFieldEvaluationConfiguration0.BringToFront();
                    break;

                case 1:
                    this.ctrlFieldEvaluationConfiguration0.Visible = false;
                    this.ctrlFieldEvaluationConfiguration1.Visible = true;
                    this.ctrlFieldEvaluationConfiguration2.Visible = false;
                    this.ctrlFieldEvaluationConfiguration3.Visible = false;
                    this.ctrlFieldEvaluationConfiguration1.BringToFront();
                    break;
                case 2:
                    this.ctrlFieldEvaluationConfiguration0.Visible = false;
                    this.ctrlFieldEvaluationConfiguration1.Visible = false;
                    this.ctrlFieldEvaluationConfiguration2.Visible = true;
                    this.ctrlFieldEvaluationConfiguration3.Visible = false;
                    this.ctrlFieldEvaluationConfiguration2.BringToFront();
                    break;
                case 3:
                    this.ctrlFieldEvaluationConfiguration0.Visible = false;
                    this.ctrlFieldEvaluationConfiguration1.Visible = false;
                    this.ctrlFieldEvaluationConfiguration2.Visible = false;
                    this.ctrlFieldEvaluationConfiguration3.Visible = true;
                    this.ctrlFieldEvaluationConfiguration3.BringToFront();
                    break;
                default:
                    break;

            }
        }
        #endregion
    }
}
