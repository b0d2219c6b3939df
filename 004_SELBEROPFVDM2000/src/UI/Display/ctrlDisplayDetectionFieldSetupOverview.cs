/*
 * Presents a four-row table of detection fields, one row per field plus a headline row, whose
 * labels, name boxes and checkboxes are tied to device variables by name in the constructor.
 * Clicking a row's field-type or algorithm label, or the matching hidden edit button, writes that
 * row's zero-based index to the selected-field variable. It then raises SetTabDisplay so the
 * parent can switch to the outline editor or the evaluation configuration. Observer callbacks are
 * moved onto the UI thread before being handled. Every second row is drawn in a darker shade of
 * the control's background.
 */
using System;
using SELBERO.DTM.General;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VDM2000.Dtm;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using CWGenericSDKModule;
using SDKTYPELIBLib;

namespace SELBERO.PF.VDM2000.UI.Display
{
    /// <summary>
    /// Overview control of detection field setup display
    /// </summary>
    [ComVisible(false)]
    public class ctrlDisplayDetectionFieldSetupOverview : ctrlBaseDisplayControl, IXPObserverCallback
    {
        /// <summary>
        /// Declaration of delegate needed for cross thread checking in IXPObserverCallback.OnUpdate
        /// </summary>
        /// <param name="iVariable">Variable number</param>
        /// <param name="enObserver">Operation of variable</param>
        /// <param name="newValue">Variable value</param>
        private delegate void DoOnUpdateDelegate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, Object newValue);

        /// <summary>
        /// Event to send information to parent control
        /// </summary>
        internal event EventHandler<BaseEventArgs<VAR>> SetTabDisplay;

        /// <summary>
        /// Designer component container; it stays null unless components are added to it, which is
        /// why Dispose checks it before disposing.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Holds the headline panel and the four field panels, all docked to the top, so they stack
        /// in 33-pixel rows.
        /// </summary>
        private System.Windows.Forms.Panel panelOverview;
        private System.Windows.Forms.Panel panelHeadline;
        private System.Windows.Forms.Panel panelField4;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCField4;
        private System.Windows.Forms.Panel panelField3;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCField3;
        private System.Windows.Forms.Panel panelField2;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCField2;
        private System.Windows.Forms.Panel panelField1;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCField1;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCFieldName;
        private SELBERO.BaseUI.GenericControl.BaseTextBox txtFieldName4;
        private SELBERO.BaseUI.GenericControl.BaseTextBox txtFieldName3;
        private SELBERO.BaseUI.GenericControl.BaseTextBox txtFieldName2;
        private SELBERO.BaseUI.GenericControl.BaseTextBox txtFieldName1;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblFieldType4;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblFieldType3;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblFieldType2;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblFieldType1;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCFieldType;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCFieldEnabled;
        private SELBERO.BaseUI.GenericControl.BaseCheckBox chkFieldEnabled4;
        private SELBERO.BaseUI.GenericControl.BaseCheckBox chkFieldEnabled3;
        private SELBERO.BaseUI.GenericControl.BaseCheckBox chkFieldEnabled2;
        private SELBERO.BaseUI.GenericControl.BaseCheckBox chkFieldEnabled1;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCFieldAlgorithm;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblFieldAlgorithm4;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblFieldAlgorithm3;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblFieldAlgorithm2;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblFieldAlgorithm1;
        private SELBERO.BaseUI.GenericControl.BaseButton btEditEvaluation1;
        private SELBERO.BaseUI.GenericControl.BaseButton btEditOutline1;
        private SELBERO.BaseUI.GenericControl.BaseButton btEditEvaluation2;
        private SELBERO.BaseUI.GenericControl.BaseButton btEditOutline2;
        private SELBERO.BaseUI.GenericControl.BaseButton btEditEvaluation3;
        private SELBERO.BaseUI.GenericControl.BaseButton btEditOutline3;
        private SELBERO.BaseUI.GenericControl.BaseButton btEditEvaluation4;
        private SELBERO.BaseUI.GenericControl.BaseButton btEditOutline4;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCField;

        /// <summary>
        /// Constructor - Initializes a new instance of the 'ctrlDisplayDetectionFieldSetupOverview' class.
        /// </summary>
        public ctrlDisplayDetectionFieldSetupOverview() :
            base(VAR.MenuDetectionFieldSetup.ToString(), false, false)
        {
            // Must run first, because every control assigned below is still null until
            // InitializeComponent creates it.
            InitializeComponent();

            // set var ids of labels
            this.lblCField.VariableName = VAR.LabelField.ToString();
            // Each row's leading caption gets its own label variable (LabelField1 to LabelField4),
            // while the headline uses LabelField.
            this.lblCField1.VariableName = VAR.LabelField1.ToString();
            this.lblCField2.VariableName = VAR.LabelField2.ToString();
            this.lblCField3.VariableName = VAR.LabelField3.ToString();
            this.lblCField4.VariableName = VAR.LabelField4.ToString();
            this.lblCFieldName.VariableName = VAR.LabelFieldName.ToString();
            // set var ids of textboxes
            this.txtFieldName1.VariableName = VAR.VarFieldName1.ToString();
            this.txtFieldName2.VariableName = VAR.VarFieldName2.ToString();
            this.txtFieldName3.VariableName = VAR.VarFieldName3.ToString();
            this.txtFieldName4.VariableName = VAR.VarFieldName4.ToString();
            // set var ids of datatype
            this.lblCFieldType.VariableName = VAR.LabelFieldType.ToString();
            // Field-type labels display the per-field point-count variables; the designer styles
            // them as underlined, hand-cursor button labels so they read as links.
            this.lblFieldType1.VariableName = VAR.VarFieldDataNumPointsDisplay1.ToString();
            this.lblFieldType2.VariableName = VAR.VarFieldDataNumPointsDisplay2.ToString();
            this.lblFieldType3.VariableName = VAR.VarFieldDataNumPointsDisplay3.ToString();
            this.lblFieldType4.VariableName = VAR.VarFieldDataNumPointsDisplay4.ToString();
            // Field-type labels share the outline handler; this works because the designer gives
            // each of them a string Tag "0" to "3" that the handler converts to the field index.
            this.lblFieldType1.Click += new EventHandler(btEditOutline_Click);
            this.lblFieldType2.Click += new EventHandler(btEditOutline_Click);
            this.lblFieldType3.Click += new EventHandler(btEditOutline_Click);
            this.lblFieldType4.Click += new EventHandler(btEditOutline_Click);

            // set var ids of enabling
            this.lblCFieldEnabled.VariableName = VAR.LabelFieldEnabled.ToString();
            // Checkboxes are bound to the per-field enabled variables, one checkbox per row.
            this.chkFieldEnabled1.VariableName = VAR.VarFieldEnabled1.ToString();
            this.chkFieldEnabled2.VariableName = VAR.VarFieldEnabled2.ToString();
            this.chkFieldEnabled3.VariableName = VAR.VarFieldEnabled3.ToString();
            this.chkFieldEnabled4.VariableName = VAR.VarFieldEnabled4.ToString();

            // set var ids of evaluation
            this.lblCFieldAlgorithm.VariableName = VAR.LabelFieldAlgorithm.ToString();
            // Algorithm labels are bound to the per-field algorithm variables and, like the type
            // labels, act as clickable links.
            this.lblFieldAlgorithm1.VariableName = VAR.VarFieldAlgorithm1.ToString();
            this.lblFieldAlgorithm2.VariableName = VAR.VarFieldAlgorithm2.ToString();
            this.lblFieldAlgorithm3.VariableName = VAR.VarFieldAlgorithm3.ToString();
            this.lblFieldAlgorithm4.VariableName = VAR.VarFieldAlgorithm4.ToString();
            // Algorithm labels share the evaluation handler and rely on the same designer string
            // Tags "0" to "3" for the field index.
            this.lblFieldAlgorithm1.Click += new EventHandler(btEditEvaluation_Click);
            this.lblFieldAlgorithm2.Click += new EventHandler(btEditEvaluation_Click);
            this.lblFieldAlgorithm3.Click += new EventHandler(btEditEvaluation_Click);
            this.lblFieldAlgorithm4.Click += new EventHandler(btEditEvaluation_Click);

            // set var ids of buttons
            // editor for detection field outline
            this.btEditOutline1.VariableName = VAR.LabelEditOutline.ToString();
            // Integer Tags 0 to 3 give the same zero-based index as the string Tags on the row
            // labels, so a button and a label in one row select the same field.
            this.btEditOutline1.Tag = 0;
            this.btEditOutline2.VariableName = VAR.LabelEditOutline.ToString();
            this.btEditOutline2.Tag = 1;
            this.btEditOutline3.VariableName = VAR.LabelEditOutline.ToString();
            this.btEditOutline3.Tag = 2;
            this.btEditOutline4.VariableName = VAR.LabelEditOutline.ToString();
            this.btEditOutline4.Tag = 3;

            // editor for detection field evaluation
            this.btEditEvaluation1.VariableName = VAR.LabelEditEvaluation.ToString();
            // Evaluation buttons use the same 0 to 3 indexing as the outline buttons, matching row
            // 1 to row 4.
            this.btEditEvaluation1.Tag = 0;
            this.btEditEvaluation2.VariableName = VAR.LabelEditEvaluation.ToString();
            this.btEditEvaluation2.Tag = 1;
            this.btEditEvaluation3.VariableName = VAR.LabelEditEvaluation.ToString();
            this.btEditEvaluation3.Tag = 2;
            this.btEditEvaluation4.VariableName = VAR.LabelEditEvaluation.ToString();
            this.btEditEvaluation4.Tag = 3;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed cleanup on an explicit dispose; the components container may be null.
            if( disposing && components != null )
                components.Dispose();
            // Base disposal runs in both the disposing and finalizer paths.
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// By default the designer is unable to support this part of the code.
        /// With an adaptation of this area directly in the code-editor, it is also
        /// possible in the designer.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelOverview = new System.Windows.Forms.Panel();
            this.panelField4 = new System.Windows.Forms.Panel();
            this.lblFieldAlgorithm4 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.chkFieldEnabled4 = new SELBERO.BaseUI.GenericControl.BaseCheckBox();
            this.lblFieldType4 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.txtFieldName4 = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCField4 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panelField3 = new System.Windows.Forms.Panel();
            this.lblFieldAlgorithm3 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.chkFieldEnabled3 = new SELBERO.BaseUI.GenericControl.BaseCheckBox();
            this.lblFieldType3 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.txtFieldName3 = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCField3 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panelField2 = new System.Windows.Forms.Panel();
            this.lblFieldAlgorithm2 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.chkFieldEnabled2 = new SELBERO.BaseUI.GenericControl.BaseCheckBox();
            this.lblFieldType2 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.txtFieldName2 = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCField2 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panelField1 = new System.Windows.Forms.Panel();
            this.lblFieldAlgorithm1 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.chkFieldEnabled1 = new SELBERO.BaseUI.GenericControl.BaseCheckBox();
            this.lblFieldType1 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.txtFieldName1 = new SELBERO.BaseUI.GenericControl.BaseTextBox();
            this.lblCField1 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panelHeadline = new System.Windows.Forms.Panel();
            this.lblCFieldAlgorithm = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblCFieldEnabled = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblCFieldType = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblCFieldName = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblCField = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.btEditEvaluation1 = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btEditOutline1 = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btEditEvaluation2 = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btEditOutline2 = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btEditEvaluation3 = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btEditOutline3 = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btEditEvaluation4 = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btEditOutline4 = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.panelOverview.SuspendLayout();
            this.panelField4.SuspendLayout();
            this.panelField3.SuspendLayout();
            this.panelField2.SuspendLayout();
            this.panelField1.SuspendLayout();
            this.panelHeadline.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Size = new System.Drawing.Size(506, 36);
            // 
            // panelOverview
            // 
            this.panelOverview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelOverview.Controls.Add(this.panelField4);
            this.panelOverview.Controls.Add(this.panelField3);
            this.panelOverview.Controls.Add(this.panelField2);
            this.panelOverview.Controls.Add(this.panelField1);
            this.panelOverview.Controls.Add(this.panelHeadline);
            this.panelOverview.Location = new System.Drawing.Point(20, 20);
            this.panelOverview.Name = "panelOverview";
            this.panelOverview.Size = new System.Drawing.Size(513, 172);
            this.panelOverview.TabIndex = 86;
            // 
            // panelField4
            // 
            this.panelField4.Controls.Add(this.lblFieldAlgorithm4);
            this.panelField4.Controls.Add(this.chkFieldEnabled4);
            this.panelField4.Controls.Add(this.lblFieldType4);
            this.panelField4.Controls.Add(this.txtFieldName4);
            this.panelField4.Controls.Add(this.lblCField4);
            this.panelField4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelField4.Location = new System.Drawing.Point(0, 132);
            this.panelField4.Name = "panelField4";
            this.panelField4.Size = new System.Drawing.Size(511, 33);
            this.panelField4.TabIndex = 4;
            // 
            // lblFieldAlgorithm4
            // 
            this.lblFieldAlgorithm4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblFieldAlgorithm4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFieldAlgorithm4.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblFieldAlgorithm4.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Button;
            this.lblFieldAlgorithm4.Location = new System.Drawing.Point(284, -1);
            this.lblFieldAlgorithm4.Name = "lblFieldAlgorithm4";
            this.lblFieldAlgorithm4.Size = new System.Drawing.Size(158, 33);
            this.lblFieldAlgorithm4.TabIndex = 50;
            this.lblFieldAlgorithm4.Tag = "3";
            this.lblFieldAlgorithm4.Text = "#Algorithm#";
            this.lblFieldAlgorithm4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFieldAlgorithm4.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // chkFieldEnabled4
            // 
            this.chkFieldEnabled4.LabelUsage = ((SELBERO.BaseUI.enumSDKLabelUsage)(((((((SELBERO.BaseUI.enumSDKLabelUsage.SetEnabled | SELBERO.BaseUI.enumSDKLabelUsage.SetVisible) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetImages) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetTexts) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetNumericValue) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetTextValue) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetValueColor)));
            this.chkFieldEnabled4.Location = new System.Drawing.Point(465, 10);
            this.chkFieldEnabled4.Name = "chkFieldEnabled4";
            this.chkFieldEnabled4.Size = new System.Drawing.Size(24, 20);
            this.chkFieldEnabled4.TabIndex = 7;
            // 
            // lblFieldType4
            // 
            this.lblFieldType4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblFieldType4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFieldType4.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblFieldType4.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Button;
            this.lblFieldType4.Location = new System.Drawing.Point(188, 0);
            this.lblFieldType4.Name = "lblFieldType4";
            this.lblFieldType4.Size = new System.Drawing.Size(99, 33);
            this.lblFieldType4.TabIndex = 13;
            this.lblFieldType4.Tag = "3";
            this.lblFieldType4.Text = "#Field type#";
            this.lblFieldType4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblFieldType4.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // txtFieldName4
            // 
            this.txtFieldName4.BackColor = System.Drawing.SystemColors.Window;
            this.txtFieldName4.Location = new System.Drawing.Point(66, 6);
            this.txtFieldName4.MaxLength = 32;
            this.txtFieldName4.Name = "txtFieldName4";
            this.txtFieldName4.Size = new System.Drawing.Size(122, 20);
            this.txtFieldName4.TabIndex = 6;
            this.txtFieldName4.TabStop = false;
            // 
            // lblCField4
            // 
            this.lblCField4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCField4.Location = new System.Drawing.Point(3, -1);
            this.lblCField4.Name = "lblCField4";
            this.lblCField4.Size = new System.Drawing.Size(63, 33);
            this.lblCField4.TabIndex = 10;
            this.lblCField4.Text = "#Field#";
            this.lblCField4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCField4.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // panelField3
            // 
            this.panelField3.Controls.Add(this.lblFieldAlgorithm3);
            this.panelField3.Controls.Add(this.chkFieldEnabled3);
            this.panelField3.Controls.Add(this.lblFieldType3);
            this.panelField3.Controls.Add(this.txtFieldName3);
            this.panelField3.Controls.Add(this.lblCField3);
            this.panelField3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelField3.Location = new System.Drawing.Point(0, 99);
            this.panelField3.Name = "panelField3";
            this.panelField3.Size = new System.Drawing.Size(511, 33);
            this.panelField3.TabIndex = 3;
            // 
            // lblFieldAlgorithm3
            // 
            this.lblFieldAlgorithm3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblFieldAlgorithm3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFieldAlgorithm3.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblFieldAlgorithm3.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Button;
            this.lblFieldAlgorithm3.Location = new System.Drawing.Point(284, 0);
            this.lblFieldAlgorithm3.Name = "lblFieldAlgorithm3";
            this.lblFieldAlgorithm3.Size = new System.Drawing.Size(158, 33);
            this.lblFieldAlgorithm3.TabIndex = 50;
            this.lblFieldAlgorithm3.Tag = "2";
            this.lblFieldAlgorithm3.Text = "#Algorithm#";
            this.lblFieldAlgorithm3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFieldAlgorithm3.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // chkFieldEnabled3
            // 
            this.chkFieldEnabled3.LabelUsage = ((SELBERO.BaseUI.enumSDKLabelUsage)(((((((SELBERO.BaseUI.enumSDKLabelUsage.SetEnabled | SELBERO.BaseUI.enumSDKLabelUsage.SetVisible) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetImages) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetTexts) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetNumericValue) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetTextValue) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetValueColor)));
            this.chkFieldEnabled3.Location = new System.Drawing.Point(465, 8);
            this.chkFieldEnabled3.Name = "chkFieldEnabled3";
            this.chkFieldEnabled3.Size = new System.Drawing.Size(24, 20);
            this.chkFieldEnabled3.TabIndex = 5;
            // 
            // lblFieldType3
            // 
            this.lblFieldType3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblFieldType3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFieldType3.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblFieldType3.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Button;
            this.lblFieldType3.Location = new System.Drawing.Point(188, 0);
            this.lblFieldType3.Name = "lblFieldType3";
            this.lblFieldType3.Size = new System.Drawing.Size(99, 33);
            this.lblFieldType3.TabIndex = 13;
            this.lblFieldType3.Tag = "2";
            this.lblFieldType3.Text = "#Field type#";
            this.lblFieldType3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblFieldType3.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // txtFieldName3
            // 
            this.txtFieldName3.BackColor = System.Drawing.SystemColors.Window;
            this.txtFieldName3.Location = new System.Drawing.Point(66, 6);
            this.txtFieldName3.MaxLength = 32;
            this.txtFieldName3.Name = "txtFieldName3";
            this.txtFieldName3.Size = new System.Drawing.Size(122, 20);
            this.txtFieldName3.TabIndex = 4;
            this.txtFieldName3.TabStop = false;
            // 
            // lblCField3
            // 
            this.lblCField3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCField3.Location = new System.Drawing.Point(3, -1);
            this.lblCField3.Name = "lblCField3";
            this.lblCField3.Size = new System.Drawing.Size(63, 33);
            this.lblCField3.TabIndex = 10;
            this.lblCField3.Text = "#Field#";
            this.lblCField3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCField3.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // panelField2
            // 
            this.panelField2.Controls.Add(this.lblFieldAlgorithm2);
            this.panelField2.Controls.Add(this.chkFieldEnabled2);
            this.panelField2.Controls.Add(this.lblFieldType2);
            this.panelField2.Controls.Add(this.txtFieldName2);
            this.panelField2.Controls.Add(this.lblCField2);
            this.panelField2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelField2.Location = new System.Drawing.Point(0, 66);
            this.panelField2.Name = "panelField2";
            this.panelField2.Size = new System.Drawing.Size(511, 33);
            this.panelField2.TabIndex = 2;
            // 
            // lblFieldAlgorithm2
            // 
            this.lblFieldAlgorithm2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblFieldAlgorithm2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFieldAlgorithm2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblFieldAlgorithm2.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Button;
            this.lblFieldAlgorithm2.Location = new System.Drawing.Point(284, 0);
            this.lblFieldAlgorithm2.Name = "lblFieldAlgorithm2";
            this.lblFieldAlgorithm2.Size = new System.Drawing.Size(158, 33);
            this.lblFieldAlgorithm2.TabIndex = 50;
            this.lblFieldAlgorithm2.Tag = "1";
            this.lblFieldAlgorithm2.Text = "#Algorithm#";
            this.lblFieldAlgorithm2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFieldAlgorithm2.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // chkFieldEnabled2
            // 
            this.chkFieldEnabled2.LabelUsage = ((SELBERO.BaseUI.enumSDKLabelUsage)(((((((SELBERO.BaseUI.enumSDKLabelUsage.SetEnabled | SELBERO.BaseUI.enumSDKLabelUsage.SetVisible) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetImages) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetTexts) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetNumericValue) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetTextValue) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetValueColor)));
            this.chkFieldEnabled2.Location = new System.Drawing.Point(465, 8);
            this.chkFieldEnabled2.Name = "chkFieldEnabled2";
            this.chkFieldEnabled2.Size = new System.Drawing.Size(24, 20);
            this.chkFieldEnabled2.TabIndex = 3;
            // 
            // lblFieldType2
            // 
            this.lblFieldType2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblFieldType2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFieldType2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblFieldType2.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Button;
            this.lblFieldType2.Location = new System.Drawing.Point(188, 0);
            this.lblFieldType2.Name = "lblFieldType2";
            this.lblFieldType2.Size = new System.Drawing.Size(99, 33);
            this.lblFieldType2.TabIndex = 13;
            this.lblFieldType2.Tag = "1";
            this.lblFieldType2.Text = "#Field type#";
            this.lblFieldType2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblFieldType2.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // txtFieldName2
            // 
            this.txtFieldName2.BackColor = System.Drawing.SystemColors.Window;
            this.txtFieldName2.Location = new System.Drawing.Point(66, 6);
            this.txtFieldName2.MaxLength = 32;
            this.txtFieldName2.Name = "txtFieldName2";
            this.txtFieldName2.Size = new System.Drawing.Size(122, 20);
            this.txtFieldName2.TabIndex = 2;
            this.txtFieldName2.TabStop = false;
            // 
            // lblCField2
            // 
            this.lblCField2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCField2.Location = new System.Drawing.Point(3, -1);
            this.lblCField2.Name = "lblCField2";
            this.lblCField2.Size = new System.Drawing.Size(63, 33);
            this.lblCField2.TabIndex = 10;
            this.lblCField2.Text = "#Field#";
            this.lblCField2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCField2.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // panelField1
            // 
            this.panelField1.Controls.Add(this.lblFieldAlgorithm1);
            this.panelField1.Controls.Add(this.chkFieldEnabled1);
            this.panelField1.Controls.Add(this.lblFieldType1);
            this.panelField1.Controls.Add(this.txtFieldName1);
            this.panelField1.Controls.Add(this.lblCField1);
            this.panelField1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelField1.Location = new System.Drawing.Point(0, 33);
            this.panelField1.Name = "panelField1";
            this.panelField1.Size = new System.Drawing.Size(511, 33);
            this.panelField1.TabIndex = 1;
            // 
            // lblFieldAlgorithm1
            // 
            this.lblFieldAlgorithm1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblFieldAlgorithm1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFieldAlgorithm1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblFieldAlgorithm1.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Button;
            this.lblFieldAlgorithm1.Location = new System.Drawing.Point(284, 0);
            this.lblFieldAlgorithm1.Name = "lblFieldAlgorithm1";
            this.lblFieldAlgorithm1.Size = new System.Drawing.Size(158, 33);
            this.lblFieldAlgorithm1.TabIndex = 49;
            this.lblFieldAlgorithm1.Tag = "0";
            this.lblFieldAlgorithm1.Text = "#Algorithm#";
            this.lblFieldAlgorithm1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFieldAlgorithm1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // chkFieldEnabled1
            // 
            this.chkFieldEnabled1.LabelUsage = ((SELBERO.BaseUI.enumSDKLabelUsage)(((((((SELBERO.BaseUI.enumSDKLabelUsage.SetEnabled | SELBERO.BaseUI.enumSDKLabelUsage.SetVisible) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetImages) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetTexts) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetNumericValue) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetTextValue) 
            | SELBERO.BaseUI.enumSDKLabelUsage.SetValueColor)));
            this.chkFieldEnabled1.Location = new System.Drawing.Point(465, 7);
            this.chkFieldEnabled1.Name = "chkFieldEnabled1";
            this.chkFieldEnabled1.Size = new System.Drawing.Size(24, 20);
            this.chkFieldEnabled1.TabIndex = 1;
            // 
            // lblFieldType1
            // 
            this.lblFieldType1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblFieldType1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFieldType1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblFieldType1.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Button;
            this.lblFieldType1.Location = new System.Drawing.Point(188, 0);
            this.lblFieldType1.Name = "lblFieldType1";
            this.lblFieldType1.Size = new System.Drawing.Size(99, 33);
            this.lblFieldType1.TabIndex = 13;
            this.lblFieldType1.Tag = "0";
            this.lblFieldType1.Text = "#Field type#";
            this.lblFieldType1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblFieldType1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // txtFieldName1
            // 
            this.txtFieldName1.BackColor = System.Drawing.SystemColors.Window;
            this.txtFieldName1.Location = new System.Drawing.Point(66, 6);
            this.txtFieldName1.MaxLength = 32;
            this.txtFieldName1.Name = "txtFieldName1";
            this.txtFieldName1.Size = new System.Drawing.Size(122, 20);
            this.txtFieldName1.TabIndex = 0;
            this.txtFieldName1.TabStop = false;
            // 
            // lblCField1
            // 
            this.lblCField1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCField1.Location = new System.Drawing.Point(3, -1);
            this.lblCField1.Name = "lblCField1";
            this.lblCField1.Size = new System.Drawing.Size(63, 33);
            this.lblCField1.TabIndex = 10;
            this.lblCField1.Text = "#Field#";
            this.lblCField1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCField1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // panelHeadline
            // 
            this.panelHeadline.Controls.Add(this.lblCFieldAlgorithm);
            this.panelHeadline.Controls.Add(this.lblCFieldEnabled);
            this.panelHeadline.Controls.Add(this.lblCFieldType);
            this.panelHeadline.Controls.Add(this.lblCFieldName);
            this.panelHeadline.Controls.Add(this.lblCField);
            this.panelHeadline.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeadline.Location = new System.Drawing.Point(0, 0);
            this.panelHeadline.Name = "panelHeadline";
            this.panelHeadline.Size = new System.Drawing.Size(511, 33);
            this.panelHeadline.TabIndex = 0;
            // 
            // lblCFieldAlgorithm
            // 
            this.lblCFieldAlgorithm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCFieldAlgorithm.Location = new System.Drawing.Point(284, 0);
            this.lblCFieldAlgorithm.Name = "lblCFieldAlgorithm";
            this.lblCFieldAlgorithm.Size = new System.Drawing.Size(158, 33);
            this.lblCFieldAlgorithm.TabIndex = 14;
            this.lblCFieldAlgorithm.Text = "#Algorithm#";
            this.lblCFieldAlgorithm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCFieldAlgorithm.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // lblCFieldEnabled
            // 
            this.lblCFieldEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCFieldEnabled.Location = new System.Drawing.Point(438, 0);
            this.lblCFieldEnabled.Name = "lblCFieldEnabled";
            this.lblCFieldEnabled.Size = new System.Drawing.Size(73, 33);
            this.lblCFieldEnabled.TabIndex = 13;
            this.lblCFieldEnabled.Text = "#Enabled#";
            this.lblCFieldEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCFieldEnabled.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // lblCFieldType
            // 
            this.lblCFieldType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCFieldType.Location = new System.Drawing.Point(188, 0);
            this.lblCFieldType.Name = "lblCFieldType";
            this.lblCFieldType.Size = new System.Drawing.Size(99, 33);
            this.lblCFieldType.TabIndex = 12;
            this.lblCFieldType.Text = "#Field type#";
            this.lblCFieldType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCFieldType.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // lblCFieldName
            // 
            this.lblCFieldName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCFieldName.Location = new System.Drawing.Point(63, 0);
            this.lblCFieldName.Name = "lblCFieldName";
            this.lblCFieldName.Size = new System.Drawing.Size(125, 33);
            this.lblCFieldName.TabIndex = 11;
            this.lblCFieldName.Text = "#Field name#";
            this.lblCFieldName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCFieldName.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // lblCField
            // 
            this.lblCField.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCField.Location = new System.Drawing.Point(3, -1);
            this.lblCField.Name = "lblCField";
            this.lblCField.Size = new System.Drawing.Size(63, 33);
            this.lblCField.TabIndex = 10;
            this.lblCField.Text = "#Field#";
            this.lblCField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCField.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ValueEveryUpdate;
            // 
            // btEditEvaluation1
            // 
            this.btEditEvaluation1.Location = new System.Drawing.Point(653, 58);
            this.btEditEvaluation1.Name = "btEditEvaluation1";
            this.btEditEvaluation1.Size = new System.Drawing.Size(108, 24);
            this.btEditEvaluation1.TabIndex = 90;
            this.btEditEvaluation1.Text = "#Edit Evaluation#";
            this.btEditEvaluation1.ValueColor = System.Drawing.Color.Empty;
            this.btEditEvaluation1.Visible = false;
            this.btEditEvaluation1.Click += new System.EventHandler(btEditEvaluation_Click);
            // 
            // btEditOutline1
            // 
            this.btEditOutline1.Location = new System.Drawing.Point(539, 58);
            this.btEditOutline1.Name = "btEditOutline1";
            this.btEditOutline1.Size = new System.Drawing.Size(108, 24);
            this.btEditOutline1.TabIndex = 89;
            this.btEditOutline1.Text = "#Edit Outline#";
            this.btEditOutline1.ValueColor = System.Drawing.Color.Empty;
            this.btEditOutline1.Visible = false;
            this.btEditOutline1.Click += new System.EventHandler(btEditOutline_Click);
            // 
            // btEditEvaluation2
            // 
            this.btEditEvaluation2.Location = new System.Drawing.Point(653, 91);
            this.btEditEvaluation2.Name = "btEditEvaluation2";
            this.btEditEvaluation2.Size = new System.Drawing.Size(108, 24);
            this.btEditEvaluation2.TabIndex = 92;
            this.btEditEvaluation2.Text = "#Edit Evaluation#";
            this.btEditEvaluation2.ValueColor = System.Drawing.Color.Empty;
            this.btEditEvaluation2.Visible = false;
            this.btEditEvaluation2.Click += new System.EventHandler(btEditEvaluation_Click);
            // 
            // btEditOutline2
            // 
            this.btEditOutline2.Location = new System.Drawing.Point(539, 91);
            this.btEditOutline2.Name = "btEditOutline2";
            this.btEditOutline2.Size = new System.Drawing.Size(108, 24);
            this.btEditOutline2.TabIndex = 91;
            this.btEditOutline2.Text = "#Edit Outline#";
            this.btEditOutline2.ValueColor = System.Drawing.Color.Empty;
            this.btEditOutline2.Visible = false;
            this.btEditOutline2.Click += new System.EventHandler(btEditOutline_Click);
            // 
            // btEditEvaluation3
            // 
            this.btEditEvaluation3.Location = new System.Drawing.Point(653, 124);
            this.btEditEvaluation3.Name = "btEditEvaluation3";
            this.btEditEvaluation3.Size = new System.Drawing.Size(108, 24);
            this.btEditEvaluation3.TabIndex = 94;
            this.btEditEvaluation3.Text = "#Edit Evaluation#";
            this.btEditEvaluation3.ValueColor = System.Drawing.Color.Empty;
            this.btEditEvaluation3.Visible = false;
            this.btEditEvaluation3.Click += new System.EventHandler(btEditEvaluation_Click);
            // 
            // btEditOutline3
            // 
            this.btEditOutline3.Location = new System.Drawing.Point(539, 124);
            this.btEditOutline3.Name = "btEditOutline3";
            this.btEditOutline3.Size = new System.Drawing.Size(108, 24);
            this.btEditOutline3.TabIndex = 93;
            this.btEditOutline3.Text = "#Edit Outline#";
            this.btEditOutline3.ValueColor = System.Drawing.Color.Empty;
            this.btEditOutline3.Visible = false;
            this.btEditOutline3.Click += new System.EventHandler(btEditOutline_Click);
            // 
            // btEditEvaluation4
            // 
            this.btEditEvaluation4.Location = new System.Drawing.Point(653, 157);
            this.btEditEvaluation4.Name = "btEditEvaluation4";
            this.btEditEvaluation4.Size = new System.Drawing.Size(108, 24);
            this.btEditEvaluation4.TabIndex = 96;
            this.btEditEvaluation4.Text = "#Edit Evaluation#";
            this.btEditEvaluation4.ValueColor = System.Drawing.Color.Empty;
            this.btEditEvaluation4.Visible = false;
            this.btEditEvaluation4.Click += new System.EventHandler(btEditEvaluation_Click);
            // 
            // btEditOutline4
            // 
            this.btEditOutline4.Location = new System.Drawing.Point(539, 157);
            this.btEditOutline4.Name = "btEditOutline4";
            this.btEditOutline4.Size = new System.Drawing.Size(108, 24);
            this.btEditOutline4.TabIndex = 95;
            this.btEditOutline4.Text = "#Edit Outline#";
            this.btEditOutline4.ValueColor = System.Drawing.Color.Empty;
            this.btEditOutline4.Visible = false;
            this.btEditOutline4.Click += new System.EventHandler(btEditOutline_Click);
            // 
            // ctrlDisplayDetectionFieldSetupOverview
            // 
            this.Controls.Add(this.panelOverview);
            this.Controls.Add(this.btEditEvaluation4);
            this.Controls.Add(this.btEditOutline4);
            this.Controls.Add(this.btEditEvaluation3);
            this.Controls.Add(this.btEditOutline3);
            this.Controls.Add(this.btEditEvaluation2);
            this.Controls.Add(this.btEditOutline2);
            this.Controls.Add(this.btEditEvaluation1);
            this.Controls.Add(this.btEditOutline1);
            this.Name = "ctrlDisplayDetectionFieldSetupOverview";
            this.ShowBorder = false;
            this.ShowHeadline = false;
            this.ShowLogo = false;
            this.Size = new System.Drawing.Size(535, 204);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.btEditOutline1, 0);
            this.Controls.SetChildIndex(this.btEditEvaluation1, 0);
            this.Controls.SetChildIndex(this.btEditOutline2, 0);
            this.Controls.SetChildIndex(this.btEditEvaluation2, 0);
            this.Controls.SetChildIndex(this.btEditOutline3, 0);
            this.Controls.SetChildIndex(this.btEditEvaluation3, 0);
            this.Controls.SetChildIndex(this.btEditOutline4, 0);
            this.Controls.SetChildIndex(this.btEditEvaluation4, 0);
            this.Controls.SetChildIndex(this.panelOverview, 0);
            this.panelOverview.ResumeLayout(false);
            this.panelField4.ResumeLayout(false);
            this.panelField4.PerformLayout();
            this.panelField3.ResumeLayout(false);
            this.panelField3.PerformLayout();
            this.panelField2.ResumeLayout(false);
            this.panelField2.PerformLayout();
            this.panelField1.ResumeLayout(false);
            this.panelField1.PerformLayout();
            this.panelHeadline.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion



        /// <summary>
        /// Switch the background color of the panels also
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            // Calling the base first keeps the standard handling and event for the colour change
            // before the row panels are recoloured.
            base.OnBackColorChanged(e);

            // The headline, row 2 and row 4 panels get a colour darkened by 0.2 from the control's
            // own colour. Rows 1 and 3 set no BackColor, so they take the parent's colour, giving
            // alternating stripes of dark, light, dark, light, dark.
            Color darkerBackColor = ToolFunctions.DarkenColor(this.BackColor, 0.2f);
            this.panelHeadline.BackColor  = darkerBackColor;
            this.panelField2.BackColor = darkerBackColor;
            this.panelField4.BackColor = darkerBackColor;
        }

        #region IXPObserverCallback Members

        /// <summary>
        /// Updates corresponding to the observers/events
        /// </summary>
        /// <param name="iVariable">id of variable associated with 'enObserver'</param>
        /// <param name="enObserver">type of modification at the variable</param>
        /// <param name="newValue">new value of the variable</param>
        void IXPObserverCallback.OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
        {
            // Updates that arrive after disposal are dropped, because BeginInvoke on a disposed
            // control would throw.
            if (this.IsDisposed == false)
            {
                // Observer callbacks can arrive on a thread other than the UI thread. BeginInvoke
                // queues the work on the UI thread without blocking the caller, so the method
                // returns at once.
                if (this.InvokeRequired == true)
                {
                    this.BeginInvoke(new DoOnUpdateDelegate(DoOnUpdate), iVariable, enObserver, newValue);
                    return;
                }
                // Already on the UI thread, so the update is handled directly.
                DoOnUpdate(iVariable, enObserver, newValue);
            }
        }

        private void DoOnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, Object newValue)
        {
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Called when user clicks at edit button to optimize current detection field settings.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Empty arguments</param>
        private void btEditOutline_Click(object sender, EventArgs e)
        {
            // Works for both kinds of sender: a label Tag of "2" and a button Tag of 2 both
            // convert to fieldID 2, the third field.
            int fieldID = Convert.ToInt32(((Control)sender).Tag);

            // Writes the selected field index before raising the tab event, so the outline editor
            // opened next already sees which field to edit.
            base.WriteVariable(SDKTYPELIBLib.enumSDKAccessType.enumSDKWrite,
                               base.DisplayName,
                               VAR.VarSelectedDetectionField.ToString(),
                               fieldID);


            // With no subscriber, the selection is still written but no tab switch happens.
            if (this.SetTabDisplay != null)
                this.SetTabDisplay(this, new BaseEventArgs<VAR>(VAR.MenuDetectionFieldOutlineEditor));
        }

        /// <summary>
        /// Same flow as the outline handler, except the parent is asked to open the evaluation
        /// configuration tab instead of the outline editor.
        /// </summary>
        private void btEditEvaluation_Click(object sender, EventArgs e)
        {
            // For example, clicking lblFieldAlgorithm4 (Tag "3") or btEditEvaluation4 (Tag 3)
            // gives fieldID 3, the fourth field.
            int fieldID = Convert.ToInt32(((Control)sender).Tag);

            // The selection must be written before the tab event fires, so the evaluation
            // configuration opens on the field that was clicked.
            base.WriteVariable(SDKTYPELIBLib.enumSDKAccessType.enumSDKWrite,
                               base.DisplayName,
                               VAR.VarSelectedDetectionField.ToString(),
                               fieldID);

            // open field editor tab
            if (this.SetTabDisplay != null)
                this.SetTabDisplay(this, new BaseEventArgs<VAR>(VAR.MenuDetectionFieldEvaluationConfig));
        }

        #endregion
    }
}
