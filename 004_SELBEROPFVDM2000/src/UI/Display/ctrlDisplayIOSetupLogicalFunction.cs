/*
 * Shows the logical-function settings of one of four I/O channels at a time, picked through a
 * combo box. Four channel panels share one location and size, and the combo box's ValueChanged
 * handler makes only the panel matching the selected index visible. Ctrl+1 to Ctrl+4, on the
 * number row or the keypad, set the combo box value. The hidden edit button raises SetTabDisplay
 * to ask the owner to switch to the electrical-function display.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SELBERO.BaseUI.GenericControl;

using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.PF.VDM2000.UI;
using SELBERO.PF.VDM2000.UI.Controls;

using VDM = SELBERO.PF.VDM2000.Dtm;
using VDMUI = SELBERO.PF.VDM2000.UI;

namespace SELBERO.PF.VDM2000.UI.Display
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ctrlDisplayIOSetupLogicalFunction : SELBERO.PF.BaseUi.UI.Display.ctrlBaseDisplayControl
	{
		#region Events

		/// <summary>
		/// Raised only by the edit button, always carrying VAR.MenuIOSetupElectricalFunction; the
		/// subscriber decides what to show for it.
		/// </summary>
		internal event EventHandler<DTM.General.BaseEventArgs<VAR>> SetTabDisplay;

		#endregion

		#region Variables

		private System.ComponentModel.Container components = null;

		private BaseButton btEditElectricalFunction;
		private PFBaseGroupBox frameSelectChannel;
		/// <summary>
		/// The four panels overlap exactly, so channel switching depends on toggling Visible rather
		/// than on layout.
		/// </summary>
		private VDMUI.Controls.ctrlChannelLogicalFunction ctrlChannelLogicalFunction0 = null;
		private VDMUI.Controls.ctrlChannelLogicalFunction ctrlChannelLogicalFunction1 = null;
		private VDMUI.Controls.ctrlChannelLogicalFunction ctrlChannelLogicalFunction2 = null;
		private VDMUI.Controls.ctrlChannelLogicalFunction ctrlChannelLogicalFunction3 = null;
		private SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced cmbSelectChannel;

		#endregion

		#region Constructor

		public ctrlDisplayIOSetupLogicalFunction()
			: base(VAR.MenuIOSetupLogicalFunction.ToString(), false, false)
		{
			InitializeComponent();

			this.frameSelectChannel.VariableName = VAR.LabelSelectChannel.ToString();
			this.cmbSelectChannel.VariableName = VAR.VarSelectedChannel.ToString();
			this.cmbSelectChannel.ItemVariable = VAR.VarSelectedChannelValues.ToString();

			this.btEditElectricalFunction.VariableName = VAR.LabelEditElectricalFunction.ToString();

			// Each panel's field index equals the combo SelectedIndex that reveals it in
			// cmbSelectField_ValueChanged, so the two numberings must stay in step.
			this.ctrlChannelLogicalFunction0.SetFieldIndex(0);
			this.ctrlChannelLogicalFunction1.SetFieldIndex(1);
			this.ctrlChannelLogicalFunction2.SetFieldIndex(2);
			this.ctrlChannelLogicalFunction3.SetFieldIndex(3);

			// Starts out showing channel 0, matching the state the handler produces for index 0.
			this.ctrlChannelLogicalFunction1.Visible = false;
			this.ctrlChannelLogicalFunction2.Visible = false;
			this.ctrlChannelLogicalFunction3.Visible = false;
			this.ctrlChannelLogicalFunction0.BringToFront();
		}
		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		///<summary>
		///Required method for Designer support - do not modify
		///the contents of this method with the code editor.
		///</summary>
		private void InitializeComponent()
		{
			this.cmbSelectChannel = new SELBERO.BaseUI.GenericControl.BaseComboBoxEnhanced();
			this.btEditElectricalFunction = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.frameSelectChannel = new SELBERO.PF.BaseUi.UI.Controls.PFBaseGroupBox();
			this.ctrlChannelLogicalFunction0 = new SELBERO.PF.VDM2000.UI.Controls.ctrlChannelLogicalFunction();
			this.ctrlChannelLogicalFunction1 = new SELBERO.PF.VDM2000.UI.Controls.ctrlChannelLogicalFunction();
			this.ctrlChannelLogicalFunction2 = new SELBERO.PF.VDM2000.UI.Controls.ctrlChannelLogicalFunction();
			this.ctrlChannelLogicalFunction3 = new SELBERO.PF.VDM2000.UI.Controls.ctrlChannelLogicalFunction();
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
			this.cmbSelectChannel.Location = new System.Drawing.Point(15, 19);
			this.cmbSelectChannel.Name = "cmbSelectChannel";
			this.cmbSelectChannel.ReadOnlyBackColor = System.Drawing.Color.Empty;
			this.cmbSelectChannel.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.BothValueAndText;
			this.cmbSelectChannel.ShowToBeWrittenState = false;
			this.cmbSelectChannel.Size = new System.Drawing.Size(282, 21);
			this.cmbSelectChannel.TabIndex = 10;
			this.cmbSelectChannel.ValueChanged += new System.EventHandler(this.cmbSelectField_ValueChanged);
			// 
			// btEditElectricalFunction
			// 
			this.btEditElectricalFunction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btEditElectricalFunction.Location = new System.Drawing.Point(6, 400);
			this.btEditElectricalFunction.Name = "btEditElectricalFunction";
			this.btEditElectricalFunction.Size = new System.Drawing.Size(138, 24);
			this.btEditElectricalFunction.TabIndex = 90;
			this.btEditElectricalFunction.Text = "#Edit Electrical Function#";
			this.btEditElectricalFunction.ValueColor = System.Drawing.Color.Empty;
			this.btEditElectricalFunction.Visible = false;
			this.btEditElectricalFunction.Click += new System.EventHandler(this.btEditElectricalFunction_Click);
			// 
			// frameSelectChannel
			// 
			this.frameSelectChannel.Controls.Add(this.cmbSelectChannel);
			this.frameSelectChannel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.frameSelectChannel.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.VariableLabel;
			this.frameSelectChannel.Location = new System.Drawing.Point(6, 3);
			this.frameSelectChannel.Name = "frameSelectChannel";
			this.frameSelectChannel.Size = new System.Drawing.Size(314, 54);
			this.frameSelectChannel.TabIndex = 95;
			this.frameSelectChannel.TabStop = false;
			this.frameSelectChannel.Text = "#Select I/O Channel#";
			this.frameSelectChannel.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.ReadWrite;
			// 
			// ctrlChannelLogicalFunction0
			// 
			this.ctrlChannelLogicalFunction0.Location = new System.Drawing.Point(1, 63);
			this.ctrlChannelLogicalFunction0.Name = "ctrlChannelLogicalFunction0";
			this.ctrlChannelLogicalFunction0.ShowBorder = false;
			this.ctrlChannelLogicalFunction0.Size = new System.Drawing.Size(667, 363);
			this.ctrlChannelLogicalFunction0.TabIndex = 96;
			// 
			// ctrlChannelLogicalFunction1
			// 
			this.ctrlChannelLogicalFunction1.Location = new System.Drawing.Point(1, 63);
			this.ctrlChannelLogicalFunction1.Name = "ctrlChannelLogicalFunction1";
			this.ctrlChannelLogicalFunction1.ShowBorder = false;
			this.ctrlChannelLogicalFunction1.Size = new System.Drawing.Size(667, 363);
			this.ctrlChannelLogicalFunction1.TabIndex = 97;
			// 
			// ctrlChannelLogicalFunction2
			// 
			this.ctrlChannelLogicalFunction2.Location = new System.Drawing.Point(1, 63);
			this.ctrlChannelLogicalFunction2.Name = "ctrlChannelLogicalFunction2";
			this.ctrlChannelLogicalFunction2.ShowBorder = false;
			this.ctrlChannelLogicalFunction2.Size = new System.Drawing.Size(667, 363);
			this.ctrlChannelLogicalFunction2.TabIndex = 98;
			// 
			// ctrlChannelLogicalFunction3
			// 
			this.ctrlChannelLogicalFunction3.Location = new System.Drawing.Point(1, 63);
			this.ctrlChannelLogicalFunction3.Name = "ctrlChannelLogicalFunction3";
			this.ctrlChannelLogicalFunction3.ShowBorder = false;
			this.ctrlChannelLogicalFunction3.Size = new System.Drawing.Size(667, 363);
			this.ctrlChannelLogicalFunction3.TabIndex = 99;
			// 
			// ctrlDisplayIOSetupLogicalFunction
			// 
			this.Controls.Add(this.ctrlChannelLogicalFunction3);
			this.Controls.Add(this.ctrlChannelLogicalFunction2);
			this.Controls.Add(this.ctrlChannelLogicalFunction1);
			this.Controls.Add(this.ctrlChannelLogicalFunction0);
			this.Controls.Add(this.frameSelectChannel);
			this.Controls.Add(this.btEditElectricalFunction);
			this.Name = "ctrlDisplayIOSetupLogicalFunction";
			this.ShowBorder = false;
			this.ShowHeadline = false;
			this.ShowLogo = false;
			this.Size = new System.Drawing.Size(669, 427);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.Controls.SetChildIndex(this.btEditElectricalFunction, 0);
			this.Controls.SetChildIndex(this.frameSelectChannel, 0);
			this.Controls.SetChildIndex(this.ctrlChannelLogicalFunction0, 0);
			this.Controls.SetChildIndex(this.ctrlChannelLogicalFunction1, 0);
			this.Controls.SetChildIndex(this.ctrlChannelLogicalFunction2, 0);
			this.Controls.SetChildIndex(this.ctrlChannelLogicalFunction3, 0);
			this.frameSelectChannel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Overrides

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			bool result = false;
			// Each shortcut passes the channel value as a string, one less than the pressed digit,
			// so Ctrl+3 sends "2".
			switch (keyData)
			{
				case System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.NumPad1:
				case System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D1:
					this.cmbSelectChannel.SetValue("0");
					result = true;
					break;
				case System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.NumPad2:
				case System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D2:
					this.cmbSelectChannel.SetValue("1");
					result = true;
					break;
				// LButton and RButton are 1 and 2, bits already set in NumPad3 (0x63), so this
				// case is the same key combination as Control plus NumPad3.
				case System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.NumPad3:
				case System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D3:
					this.cmbSelectChannel.SetValue("2");
					result = true;
					break;
				case System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.NumPad4:
				case System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D4:
					this.cmbSelectChannel.SetValue("3");
					result = true;
					break;
				// Any other key, including Ctrl+5, goes to the base class, which decides whether
				// it is handled.
				default:
					result = base.ProcessCmdKey(ref msg, keyData);
					break;
			}
			return result;
		}

		#endregion

		#region EventHandler

		private void btEditElectricalFunction_Click(object sender, EventArgs e)
		{
			// The null check skips the raise when no handler is attached.
			if (this.SetTabDisplay != null)
			{
				this.SetTabDisplay(this, new DTM.General.BaseEventArgs<VAR>(VAR.MenuIOSetupElectricalFunction));
			}
		}

		private void cmbSelectField_ValueChanged(object sender, EventArgs e)
		{
			// An index of -1 or 4 or more matches no case, so the panel shown before stays
			// visible.
			switch (this.cmbSelectChannel.SelectedIndex)
			{
				case 0:
					this.ctrlChannelLogicalFunction0.Visible = true;
					this.ctrlChannelLogicalFunction1.Visible = false;
					this.ctrlChannelLogicalFunction2.Visible = false;
					this.ctrlChannelLogicalFunction3.Visible = false;
					// BringToFront puts the visible panel at the top of the z-order over its
					// overlapping siblings.
					this.ctrlChannelLogicalFunction0.BringToFront();
					break;
				case 1:
					this.ctrlChannelLogicalFunction0.Visible = false;
					this.ctrlChannelLogicalFunction1.Visible = true;
					this.ctrlChannelLogicalFunction2.Visible = false;
					this.ctrlChannelLogicalFunction3.Visible = false;
					this.ctrlChannelLogicalFunction1.BringToFront();
					break;
				case 2:
					this.ctrlChannelLogicalFunction0.Visible = false;
					this.ctrlChannelLogicalFunction1.Visible = false;
					this.ctrlChannelLogicalFunction2.Visible = true;
					this.ctrlChannelLogicalFunction3.Visible = false;
					this.ctrlChannelLogicalFunction2.BringToFront();
					break;
				case 3:
					this.ctrlChannelLogicalFunction0.Visible = false;
					this.ctrlChannelLogicalFunction1.Visible = false;
					this.ctrlChannelLogicalFunction2.Visible = false;
					this.ctrlChannelLogicalFunction3.Visible = true;
					this.ctrlChannelLogicalFunction3.BringToFront();
					break;
			}
		}
		#endregion
	}
}
