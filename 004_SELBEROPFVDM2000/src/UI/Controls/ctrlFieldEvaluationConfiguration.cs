/*
 * A WinForms user control that edits the settings of one of four evaluation fields: algorithm,
 * field enable, object size, multiple evaluation and shadow threshold. Each input control is tied
 * to a named VAR variable through its VariableName, and SetFieldIndex chooses whether the inputs
 * and their labels use the variables ending in 1, 2, 3 or 4. Choosing an algorithm in the combo
 * box shows or hides the option, evaluation and shadow frames. The two checkboxes turn their
 * numeric input and its labels on or off.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.VDM2000.Dtm;

namespace SELBERO.PF.VDM2000.UI.Controls
{
	// ctrlFieldEvaluationConfiguration -----------------------------------------------

	/// <summary>
	/// Summary description for ctrlFieldEvaluationConfiguration.
	/// </summary>
	[ComVisible(false)]
	public class ctrlFieldEvaluationConfiguration : SELBERO.BaseUI.GenericControl.BaseControl
	{
		#region controls declaration

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private SELBERO.BaseUI.GenericControl.BaseCheckBox chkEnableEvaluation;
		private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameAlgorithm;
		private SELBERO.BaseUI.GenericControl.BaseComboBox cmbAlgorithm;
		private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameAdditionalOptions;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCObjectSize;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCGapSize;
		private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameEvaluation;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCEvaluationUnit;
		private SELBERO.BaseUI.GenericControl.BaseCheckBox chkEvaluationEnable;
		private SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox frameShadowDetect;
		private SELBERO.BaseUI.GenericControl.BaseCheckBox chkShadowDetectEnable;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCShadowDetectUnit;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCShadowDetect;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCObjectSizeUnit;
		private SELBERO.BaseUI.GenericControl.BaseNumericUpDown updownObjectSize;
		private SELBERO.BaseUI.GenericControl.BaseNumericUpDown updownEvaluation;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCEvaluation;
		private SELBERO.BaseUI.GenericControl.BaseNumericUpDown updownShadowDetect;

		#endregion

		#region init and destroy
		
		// --------------------------------------------------------------------------
		// constructor / destructor
		// --------------------------------------------------------------------------

		public ctrlFieldEvaluationConfiguration()
		{
			InitializeComponent();
			// The frame captions are bound to label variables that are the same for every field,
			// so SetFieldIndex never changes them.
			frameAlgorithm.VariableName = VAR.LabelSelectAlgorithm.ToString();
			frameAdditionalOptions.VariableName = VAR.LabelAlgorithmOptions.ToString();
			frameEvaluation.VariableName = VAR.LabelEvaluation.ToString();
			frameShadowDetect.VariableName = VAR.LabelShadowDetect.ToString();

			// Labels are bound to the field-1 variables here, and SetFieldIndex binds them to the
			// variables of its field.
			lblCObjectSize.VariableName = VAR.VarFieldObjectSize1.ToString();
			// lblCGapSize keeps this label binding for every field; SetFieldIndex rebinds
			// lblCObjectSize but not this one.
			lblCGapSize.VariableName = VAR.LabelGapSize.ToString();
			lblCEvaluation.VariableName = VAR.VarFieldEvaluation1.ToString();
			lblCEvaluationUnit.VariableName = VAR.VarFieldEvaluation1.ToString();
			lblCObjectSizeUnit.VariableName = VAR.VarFieldObjectSize1.ToString();
			lblCShadowDetect.VariableName = VAR.VarFieldShadowThreshold1.ToString();
			lblCShadowDetectUnit.VariableName = VAR.VarFieldShadowThreshold1.ToString();

		}


		// --------------------------------------------------------------------------
		// Objekt - Destructor
		// --------------------------------------------------------------------------

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only on an explicit Dispose call, so the designer components are
			// released only then and not from a finalizer.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region controls initialization

		/// <summary>
		/// lblCObjectSize and lblCGapSize sit at the same spot (12,19) in frameAdditionalOptions,
		/// so only the one brought to front is seen. The evaluation and shadow inputs accept 1 to
		/// 1000 and start disabled with their labels until a checkbox enables them; the object size
		/// input allows up to 10000 and starts at 100.
		/// </summary>
		private void InitializeComponent()
		{
			this.frameAlgorithm = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
			this.chkEnableEvaluation = new SELBERO.BaseUI.GenericControl.BaseCheckBox();
			this.cmbAlgorithm = new SELBERO.BaseUI.GenericControl.BaseComboBox();
			this.frameAdditionalOptions = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
			this.lblCObjectSizeUnit = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.updownObjectSize = new SELBERO.BaseUI.GenericControl.BaseNumericUpDown();
			this.lblCObjectSize = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblCGapSize = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.updownEvaluation = new SELBERO.BaseUI.GenericControl.BaseNumericUpDown();
			this.lblCEvaluation = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.frameEvaluation = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
			this.chkEvaluationEnable = new SELBERO.BaseUI.GenericControl.BaseCheckBox();
			this.lblCEvaluationUnit = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.frameShadowDetect = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
			this.chkShadowDetectEnable = new SELBERO.BaseUI.GenericControl.BaseCheckBox();
			this.lblCShadowDetectUnit = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblCShadowDetect = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.updownShadowDetect = new SELBERO.BaseUI.GenericControl.BaseNumericUpDown();
			this.frameAlgorithm.SuspendLayout();
			this.frameAdditionalOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.updownObjectSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updownEvaluation)).BeginInit();
			this.frameEvaluation.SuspendLayout();
			this.frameShadowDetect.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.updownShadowDetect)).BeginInit();
			this.SuspendLayout();
			// 
			// frameAlgorithm
			// 
			this.frameAlgorithm.Controls.Add(this.chkEnableEvaluation);
			this.frameAlgorithm.Controls.Add(this.cmbAlgorithm);
			this.frameAlgorithm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.frameAlgorithm.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.StaticLabelType;
			this.frameAlgorithm.Location = new System.Drawing.Point(3, 3);
			this.frameAlgorithm.Name = "frameAlgorithm";
			this.frameAlgorithm.Size = new System.Drawing.Size(282, 80);
			this.frameAlgorithm.TabIndex = 98;
			this.frameAlgorithm.TabStop = false;
			this.frameAlgorithm.Text = "#Select field#";
			this.frameAlgorithm.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Separate;
			// 
			// chkEnableEvaluation
			// 
			this.chkEnableEvaluation.Location = new System.Drawing.Point(15, 46);
			this.chkEnableEvaluation.Name = "chkEnableEvaluation";
			this.chkEnableEvaluation.Size = new System.Drawing.Size(185, 23);
			this.chkEnableEvaluation.TabIndex = 1;
			this.chkEnableEvaluation.Text = "#EvaluationEnable#";
			this.chkEnableEvaluation.UseValidity = false;
			this.chkEnableEvaluation.UseVisualStyleBackColor = false;
			// 
			// cmbAlgorithm
			// 
			this.cmbAlgorithm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAlgorithm.Location = new System.Drawing.Point(15, 19);
			this.cmbAlgorithm.Name = "cmbAlgorithm";
			this.cmbAlgorithm.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.cmbAlgorithm.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.EnumItemsNames;
			this.cmbAlgorithm.Size = new System.Drawing.Size(253, 21);
			this.cmbAlgorithm.TabIndex = 0;
			this.cmbAlgorithm.ValueChanged += new System.EventHandler(this.cmbAlgorithm_ValueChanged);
			// 
			// frameAdditionalOptions
			// 
			this.frameAdditionalOptions.Controls.Add(this.lblCObjectSizeUnit);
			this.frameAdditionalOptions.Controls.Add(this.updownObjectSize);
			this.frameAdditionalOptions.Controls.Add(this.lblCObjectSize);
			this.frameAdditionalOptions.Controls.Add(this.lblCGapSize);
			this.frameAdditionalOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.frameAdditionalOptions.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.StaticLabelType;
			this.frameAdditionalOptions.Location = new System.Drawing.Point(3, 89);
			this.frameAdditionalOptions.Name = "frameAdditionalOptions";
			this.frameAdditionalOptions.Size = new System.Drawing.Size(282, 55);
			this.frameAdditionalOptions.TabIndex = 97;
			this.frameAdditionalOptions.TabStop = false;
			this.frameAdditionalOptions.Text = "#LocatorIndication#";
			this.frameAdditionalOptions.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Separate;
			// 
			// lblCObjectSizeUnit
			// 
			this.lblCObjectSizeUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCObjectSizeUnit.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.LabelTypeNotDefined;
			this.lblCObjectSizeUnit.Location = new System.Drawing.Point(229, 19);
			this.lblCObjectSizeUnit.Name = "lblCObjectSizeUnit";
			this.lblCObjectSizeUnit.Size = new System.Drawing.Size(39, 20);
			this.lblCObjectSizeUnit.TabIndex = 103;
			this.lblCObjectSizeUnit.Text = "#mm#";
			this.lblCObjectSizeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblCObjectSizeUnit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Separate;
			// 
			// updownObjectSize
			// 
			this.updownObjectSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.updownObjectSize.Location = new System.Drawing.Point(173, 19);
			this.updownObjectSize.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.updownObjectSize.Name = "updownObjectSize";
			this.updownObjectSize.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.updownObjectSize.Size = new System.Drawing.Size(55, 20);
			this.updownObjectSize.TabIndex = 2;
			this.updownObjectSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownObjectSize.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
			// 
			// lblCObjectSize
			// 
			this.lblCObjectSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCObjectSize.Location = new System.Drawing.Point(12, 19);
			this.lblCObjectSize.Name = "lblCObjectSize";
			this.lblCObjectSize.Size = new System.Drawing.Size(155, 20);
			this.lblCObjectSize.TabIndex = 93;
			this.lblCObjectSize.Text = "#ObjectSize#";
			this.lblCObjectSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCObjectSize.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Separate;
			// 
			// lblCGapSize
			// 
			this.lblCGapSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCGapSize.Location = new System.Drawing.Point(12, 19);
			this.lblCGapSize.Name = "lblCGapSize";
			this.lblCGapSize.Size = new System.Drawing.Size(155, 20);
			this.lblCGapSize.TabIndex = 104;
			this.lblCGapSize.Text = "#ObjectSize#";
			this.lblCGapSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCGapSize.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Separate;
			// 
			// updownEvaluation
			// 
			this.updownEvaluation.Enabled = false;
			this.updownEvaluation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.updownEvaluation.Location = new System.Drawing.Point(173, 43);
			this.updownEvaluation.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.updownEvaluation.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.updownEvaluation.Name = "updownEvaluation";
			this.updownEvaluation.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.updownEvaluation.Size = new System.Drawing.Size(55, 20);
			this.updownEvaluation.TabIndex = 4;
			this.updownEvaluation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownEvaluation.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// lblCEvaluation
			// 
			this.lblCEvaluation.Enabled = false;
			this.lblCEvaluation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCEvaluation.Location = new System.Drawing.Point(15, 43);
			this.lblCEvaluation.Name = "lblCEvaluation";
			this.lblCEvaluation.Size = new System.Drawing.Size(152, 20);
			this.lblCEvaluation.TabIndex = 96;
			this.lblCEvaluation.Text = "#Multipel evaluation#";
			this.lblCEvaluation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCEvaluation.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Separate;
			// 
			// frameEvaluation
			// 
			this.frameEvaluation.Controls.Add(this.chkEvaluationEnable);
			this.frameEvaluation.Controls.Add(this.lblCEvaluationUnit);
			this.frameEvaluation.Controls.Add(this.lblCEvaluation);
			this.frameEvaluation.Controls.Add(this.updownEvaluation);
			this.frameEvaluation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.frameEvaluation.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.StaticLabelType;
			this.frameEvaluation.Location = new System.Drawing.Point(3, 150);
			this.frameEvaluation.Name = "frameEvaluation";
			this.frameEvaluation.Size = new System.Drawing.Size(282, 79);
			this.frameEvaluation.TabIndex = 99;
			this.frameEvaluation.TabStop = false;
			this.frameEvaluation.Text = "#MultipleEvluation#";
			this.frameEvaluation.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Separate;
			// 
			// chkEvaluationEnable
			// 
			this.chkEvaluationEnable.Location = new System.Drawing.Point(15, 19);
			this.chkEvaluationEnable.Name = "chkEvaluationEnable";
			this.chkEvaluationEnable.Size = new System.Drawing.Size(185, 23);
			this.chkEvaluationEnable.TabIndex = 3;
			this.chkEvaluationEnable.Text = "#EvaluationEnable#";
			this.chkEvaluationEnable.UseValidity = false;
			this.chkEvaluationEnable.UseVisualStyleBackColor = false;
			this.chkEvaluationEnable.CheckedChanged += new System.EventHandler(this.chkEvaluationEnable_CheckedChanged);
			// 
			// lblCEvaluationUnit
			// 
			this.lblCEvaluationUnit.Enabled = false;
			this.lblCEvaluationUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCEvaluationUnit.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.LabelTypeNotDefined;
			this.lblCEvaluationUnit.Location = new System.Drawing.Point(229, 43);
			this.lblCEvaluationUnit.Name = "lblCEvaluationUnit";
			this.lblCEvaluationUnit.Size = new System.Drawing.Size(49, 20);
			this.lblCEvaluationUnit.TabIndex = 103;
			this.lblCEvaluationUnit.Text = "#mm#";
			this.lblCEvaluationUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblCEvaluationUnit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Separate;
			// 
			// frameShadowDetect
			// 
			this.frameShadowDetect.Controls.Add(this.chkShadowDetectEnable);
			this.frameShadowDetect.Controls.Add(this.lblCShadowDetectUnit);
			this.frameShadowDetect.Controls.Add(this.lblCShadowDetect);
			this.frameShadowDetect.Controls.Add(this.updownShadowDetect);
			this.frameShadowDetect.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.frameShadowDetect.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.StaticLabelType;
			this.frameShadowDetect.Location = new System.Drawing.Point(3, 235);
			this.frameShadowDetect.Name = "frameShadowDetect";
			this.frameShadowDetect.Size = new System.Drawing.Size(282, 79);
			this.frameShadowDetect.TabIndex = 100;
			this.frameShadowDetect.TabStop = false;
			this.frameShadowDetect.Text = "#ShadowDetect#";
			this.frameShadowDetect.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Separate;
			// 
			// chkShadowDetectEnable
			// 
			this.chkShadowDetectEnable.Location = new System.Drawing.Point(15, 19);
			this.chkShadowDetectEnable.Name = "chkShadowDetectEnable";
			this.chkShadowDetectEnable.Size = new System.Drawing.Size(185, 23);
			this.chkShadowDetectEnable.TabIndex = 5;
			this.chkShadowDetectEnable.Text = "#EvaluationEnable#";
			this.chkShadowDetectEnable.UseValidity = false;
			this.chkShadowDetectEnable.UseVisualStyleBackColor = false;
			this.chkShadowDetectEnable.CheckedChanged += new System.EventHandler(this.chkShadowDetectEnable_CheckedChanged);
			// 
			// lblCShadowDetectUnit
			// 
			this.lblCShadowDetectUnit.Enabled = false;
			this.lblCShadowDetectUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCShadowDetectUnit.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.LabelTypeNotDefined;
			this.lblCShadowDetectUnit.Location = new System.Drawing.Point(229, 43);
			this.lblCShadowDetectUnit.Name = "lblCShadowDetectUnit";
			this.lblCShadowDetectUnit.Size = new System.Drawing.Size(49, 20);
			this.lblCShadowDetectUnit.TabIndex = 103;
			this.lblCShadowDetectUnit.Text = "#mm#";
			this.lblCShadowDetectUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblCShadowDetectUnit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Separate;
			// 
			// lblCShadowDetect
			// 
			this.lblCShadowDetect.Enabled = false;
			this.lblCShadowDetect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCShadowDetect.Location = new System.Drawing.Point(15, 43);
			this.lblCShadowDetect.Name = "lblCShadowDetect";
			this.lblCShadowDetect.Size = new System.Drawing.Size(152, 20);
			this.lblCShadowDetect.TabIndex = 96;
			this.lblCShadowDetect.Text = "#Multipel evaluation#";
			this.lblCShadowDetect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCShadowDetect.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Separate;
			// 
			// updownShadowDetect
			// 
			this.updownShadowDetect.Enabled = false;
			this.updownShadowDetect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.updownShadowDetect.Location = new System.Drawing.Point(173, 43);
			this.updownShadowDetect.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.updownShadowDetect.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.updownShadowDetect.Name = "updownShadowDetect";
			this.updownShadowDetect.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.updownShadowDetect.Size = new System.Drawing.Size(55, 20);
			this.updownShadowDetect.TabIndex = 6;
			this.updownShadowDetect.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updownShadowDetect.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// ctrlFieldEvaluationConfiguration
			// 
			this.Controls.Add(this.frameShadowDetect);
			this.Controls.Add(this.frameEvaluation);
			this.Controls.Add(this.frameAlgorithm);
			this.Controls.Add(this.frameAdditionalOptions);
			this.Name = "ctrlFieldEvaluationConfiguration";
			this.Size = new System.Drawing.Size(291, 317);
			this.frameAlgorithm.ResumeLayout(false);
			this.frameAdditionalOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.updownObjectSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updownEvaluation)).EndInit();
			this.frameEvaluation.ResumeLayout(false);
			this.frameShadowDetect.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.updownShadowDetect)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		/// <summary>
		/// index is zero-based and picks the variables with suffix index+1; for example, index 2
		/// binds every input to the ...3 variables. A value outside 0 to 3 matches no case and
		/// keeps the earlier input bindings, and the labels below are then rebound to those same
		/// variables.
		/// </summary>
		public void SetFieldIndex( int index )
		{
			switch( index )
			{
				case 0: 
					cmbAlgorithm.VariableName = VAR.VarFieldAlgorithm1.ToString();
					updownObjectSize.VariableName = VAR.VarFieldObjectSize1.ToString();
					chkEvaluationEnable.VariableName = VAR.VarFieldEvaluateEnable1.ToString();
					updownEvaluation.VariableName = VAR.VarFieldEvaluation1.ToString();
					chkShadowDetectEnable.VariableName = VAR.VarFieldShadowThresholdEnable1.ToString();
					updownShadowDetect.VariableName = VAR.VarFieldShadowThreshold1.ToString();
					chkEnableEvaluation.VariableName = VAR.VarFieldEnabled1.ToString();
					break;
				case 1:
					cmbAlgorithm.VariableName = VAR.VarFieldAlgorithm2.ToString();
					updownObjectSize.VariableName = VAR.VarFieldObjectSize2.ToString();
					chkEvaluationEnable.VariableName = VAR.VarFieldEvaluateEnable2.ToString();
					updownEvaluation.VariableName = VAR.VarFieldEvaluation2.ToString();
					chkShadowDetectEnable.VariableName = VAR.VarFieldShadowThresholdEnable2.ToString();
					updownShadowDetect.VariableName = VAR.VarFieldShadowThreshold2.ToString();
					chkEnableEvaluation.VariableName = VAR.VarFieldEnabled2.ToString();
					break;
				case 2:
					cmbAlgorithm.VariableName = VAR.VarFieldAlgorithm3.ToString();
					updownObjectSize.VariableName = VAR.VarFieldObjectSize3.ToString();
					chkEvaluationEnable.VariableName = VAR.VarFieldEvaluateEnable3.ToString();
					updownEvaluation.VariableName = VAR.VarFieldEvaluation3.ToString();
					chkShadowDetectEnable.VariableName = VAR.VarFieldShadowThresholdEnable3.ToString();
					updownShadowDetect.VariableName = VAR.VarFieldShadowThreshold3.ToString();
					chkEnableEvaluation.VariableName = VAR.VarFieldEnabled3.ToString();
					break;
				case 3:
					cmbAlgorithm.VariableName = VAR.VarFieldAlgorithm4.ToString();
					updownObjectSize.VariableName = VAR.VarFieldObjectSize4.ToString();
					chkEvaluationEnable.VariableName = VAR.VarFieldEvaluateEnable4.ToString();
					updownEvaluation.VariableName = VAR.VarFieldEvaluation4.ToString();
					chkShadowDetectEnable.VariableName = VAR.VarFieldShadowThresholdEnable4.ToString();
					updownShadowDetect.VariableName = VAR.VarFieldShadowThreshold4.ToString();
					chkEnableEvaluation.VariableName = VAR.VarFieldEnabled4.ToString();
					break;
			}
			// The labels show caption, unit and validity of the field's own values.
			lblCObjectSize.VariableName = updownObjectSize.VariableName;
			lblCObjectSizeUnit.VariableName = updownObjectSize.VariableName;
			lblCEvaluation.VariableName = updownEvaluation.VariableName;
			lblCEvaluationUnit.VariableName = updownEvaluation.VariableName;
			lblCShadowDetect.VariableName = updownShadowDetect.VariableName;
			lblCShadowDetectUnit.VariableName = updownShadowDetect.VariableName;
		}


		#endregion

		#region handler

		private void cmbAlgorithm_ValueChanged(object sender, System.EventArgs e)
		{
			// val starts as a boxed long because the cast below unboxes it as long, so GetValue
			// has to leave a boxed long in it.
			object val = 0L;
			bool bFieldEvaluateAndAdditional = false;
			bool shadowDetectVisible = false;
			cmbAlgorithm.GetValue(ref val);
			FieldAlgorithm enuFieldAlg = (FieldAlgorithm)Enum.ToObject( typeof( FieldAlgorithm ), (long)val );
			// Only LongDist and EdgeLength1 show the extra frames; any other algorithm hides all
			// three. The two cases differ only in which caption, object size or gap size, is
			// brought to front over the shared spot.
			switch( enuFieldAlg )
			{
				case FieldAlgorithm.LongDist:
					lblCObjectSize.BringToFront();
					shadowDetectVisible = true;
					bFieldEvaluateAndAdditional = true;
					break;
				case FieldAlgorithm.EdgeLength1:
					lblCGapSize.BringToFront();
					shadowDetectVisible = true;
					bFieldEvaluateAndAdditional = true;					
					break;
			}
			// The option frame and the evaluation frame always share one flag, while the shadow
			// frame has its own, so they can be split later without changing the switch.
			frameAdditionalOptions.Visible = bFieldEvaluateAndAdditional;
			frameEvaluation.Visible = bFieldEvaluateAndAdditional;
			frameShadowDetect.Visible = shadowDetectVisible;

		}

		#endregion

		/// <summary>
		/// Enables the multiple-evaluation count and its two labels only while the box is checked.
		/// Because this runs on CheckedChanged, the designer's disabled state stays until the
		/// Checked value first changes.
		/// </summary>
		private void chkEvaluationEnable_CheckedChanged(object sender, System.EventArgs e)
		{
			bool b = chkEvaluationEnable.Checked;
			lblCEvaluation.Enabled = b;
			updownEvaluation.Enabled = b;
			lblCEvaluationUnit.Enabled = b;
		}

		/// <summary>
		/// Does the same for the shadow threshold input and its caption and unit labels, which also
		/// start disabled in the designer.
		/// </summary>
		private void chkShadowDetectEnable_CheckedChanged(object sender, System.EventArgs e)
		{
			bool b = chkShadowDetectEnable.Checked;
			lblCShadowDetect.Enabled = b;
			updownShadowDetect.Enabled = b;
			lblCShadowDetectUnit.Enabled = b;
		}
	}
}
