/*
 * Shows a four-row table, one row per I/O channel, with a user tag box, an I/O mode link and a
 * signal-count link, each bound to a named variable through VariableName. Clicking a mode link, a
 * signal-count link or one of the edit buttons writes that row's zero-based channel index to
 * VarSelectedChannel. It then raises SetTabDisplay so the host switches to the electrical or
 * logical function page for that channel. The header row and rows 2 and 4 take a darker shade of
 * the background, which gives alternating stripes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using SELBERO.PF.VDM2000.Dtm;
using SELBERO.BaseUI.GenericControl;
using SDKTYPELIBLib;
using SELBERO.DTM.General;

namespace SELBERO.PF.VDM2000.UI.Display
{
	/// <summary>
	/// ctrlDisplayIOSetupOverview.
	/// </summary>
	[ComVisible(false)]
	public class ctrlDisplayIOSetupOverview : SELBERO.PF.BaseUi.UI.Display.ctrlBaseDisplayControl
	{
		#region Members.
		private System.ComponentModel.Container components = null;
		#endregion

		#region VB designer variables
		private System.Windows.Forms.Panel panelOverview;
		private System.Windows.Forms.Panel panelHeadline;
		private System.Windows.Forms.Panel panelField4;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCChannel4;
		private System.Windows.Forms.Panel panelField3;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCChannel3;
		private System.Windows.Forms.Panel panelField2;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCChannel2;
		private System.Windows.Forms.Panel panelField1;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCChannel1;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCUserTag;
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtUserTag4;
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtUserTag3;
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtUserTag2;
		private SELBERO.BaseUI.GenericControl.BaseTextBox txtUserTag1;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblIOMode4;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblIOMode3;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblIOMode2;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblIOMode1;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCIOMode;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblCNumOfSignals;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblChannelNumOfSignals4;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblChannelNumOfSignals3;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblChannelNumOfSignals2;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblChannelNumOfSignals1;
		private BaseButton btEditLogicalFunction1;
		private BaseButton btEditElectricalFunction1;
		private BaseButton btEditLogicalFunction2;
		private BaseButton btEditElectricalFunction2;
		private BaseButton btEditLogicalFunction3;
		private BaseButton btEditElectricalFunction3;
		private BaseButton btEditLogicalFunction4;
		private BaseButton btEditElectricalFunction4;
		private BaseLabel lblCChannel;
		#endregion

		#region Events.
		/// <summary>
		/// Carries the VAR of the menu page the host should show; both click handlers raise it only
		/// after the selected channel index has been written.
		/// </summary>
		internal event EventHandler<BaseEventArgs<VAR>> SetTabDisplay;
		#endregion

		#region Constructors.
		/// <summary>
		/// Constructor.
		/// </summary>
		public ctrlDisplayIOSetupOverview()
			: base(VAR.MenuIOSetup.ToString(), false, false)
		{
			// Must run before the lines below, because the label, text box and button fields stay
			// null until InitializeComponent creates them.
			InitializeComponent();

			this.lblCChannel.VariableName = VAR.LabelChannel.ToString();

			this.lblCChannel1.VariableName = VAR.LabelChannel1.ToString();
			this.lblCChannel2.VariableName = VAR.LabelChannel2.ToString();
			this.lblCChannel3.VariableName = VAR.LabelChannel3.ToString();
			this.lblCChannel4.VariableName = VAR.LabelChannel4.ToString();

			this.lblCUserTag.VariableName = VAR.LabelChannelUserTag.ToString();
			this.txtUserTag1.VariableName = VAR.VarChannelUserTag1.ToString();
			this.txtUserTag2.VariableName = VAR.VarChannelUserTag2.ToString();
			this.txtUserTag3.VariableName = VAR.VarChannelUserTag3.ToString();
			this.txtUserTag4.VariableName = VAR.VarChannelUserTag4.ToString();

			this.lblCIOMode.VariableName = VAR.LabelChannelIOMode.ToString();
			this.lblIOMode1.VariableName = VAR.VarChannelIOMode1.ToString();
			this.lblIOMode2.VariableName = VAR.VarChannelIOMode2.ToString();
			this.lblIOMode3.VariableName = VAR.VarChannelIOMode3.ToString();
			this.lblIOMode4.VariableName = VAR.VarChannelIOMode4.ToString();
			// Mode labels share the electrical handler with the buttons; the designer gives each
			// label a string Tag from "0" to "3", which the handler parses the same way as the
			// buttons' int Tags.
			this.lblIOMode1.Click += new EventHandler(this.btEditElectricalFunction_Click);
			this.lblIOMode2.Click += new EventHandler(this.btEditElectricalFunction_Click);
			this.lblIOMode3.Click += new EventHandler(this.btEditElectricalFunction_Click);
			this.lblIOMode4.Click += new EventHandler(this.btEditElectricalFunction_Click);

			this.lblCNumOfSignals.VariableName = VAR.LabelChannelNumOfSignals.ToString();
			this.lblChannelNumOfSignals1.VariableName = VAR.VarChannelNumOfSignals1.ToString();
			this.lblChannelNumOfSignals2.VariableName = VAR.VarChannelNumOfSignals2.ToString();
			this.lblChannelNumOfSignals3.VariableName = VAR.VarChannelNumOfSignals3.ToString();
			this.lblChannelNumOfSignals4.VariableName = VAR.VarChannelNumOfSignals4.ToString();
			// Signal-count labels route to the logical handler, using the same zero-based Tag
			// scheme as the mode labels.
			this.lblChannelNumOfSignals1.Click += new EventHandler(this.btEditLogicalFunction_Click);
			this.lblChannelNumOfSignals2.Click += new EventHandler(this.btEditLogicalFunction_Click);
			this.lblChannelNumOfSignals3.Click += new EventHandler(this.btEditLogicalFunction_Click);
			this.lblChannelNumOfSignals4.Click += new EventHandler(this.btEditLogicalFunction_Click);

			// Tag holds the row's zero-based channel index as an int, so button 1 selects channel
			// 0. All eight buttons start hidden (Visible is false in the designer).
			this.btEditElectricalFunction1.VariableName = VAR.LabelEditElectricalFunction.ToString();
			this.btEditElectricalFunction1.Tag = 0;
			this.btEditElectricalFunction2.VariableName = VAR.LabelEditElectricalFunction.ToString();
			this.btEditElectricalFunction2.Tag = 1;
			this.btEditElectricalFunction3.VariableName = VAR.LabelEditElectricalFunction.ToString();
			this.btEditElectricalFunction3.Tag = 2;
			this.btEditElectricalFunction4.VariableName = VAR.LabelEditElectricalFunction.ToString();
			this.btEditElectricalFunction4.Tag = 3;

			this.btEditLogicalFunction1.VariableName = VAR.LabelEditLogicalFunction.ToString();
			this.btEditLogicalFunction1.Tag = 0;
			this.btEditLogicalFunction2.VariableName = VAR.LabelEditLogicalFunction.ToString();
			this.btEditLogicalFunction2.Tag = 1;
			this.btEditLogicalFunction3.VariableName = VAR.LabelEditLogicalFunction.ToString();
			this.btEditLogicalFunction3.Tag = 2;
			this.btEditLogicalFunction4.VariableName = VAR.LabelEditLogicalFunction.ToString();
			this.btEditLogicalFunction4.Tag = 3;
		}
		#endregion

		#region Methods.
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only disposes the component container on an explicit Dispose, not from a finalizer.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The row panels dock to the top, so they stack in reverse of their Controls.Add order:
		/// panelHeadline, added last, sits at y 0 and panelField4 at y 132, each 33 pixels high.
		/// The edit buttons lie at x 414 and beyond, outside the 431-pixel-wide control.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelOverview = new System.Windows.Forms.Panel();
			this.panelField4 = new System.Windows.Forms.Panel();
			this.lblChannelNumOfSignals4 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblIOMode4 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.txtUserTag4 = new SELBERO.BaseUI.GenericControl.BaseTextBox();
			this.lblCChannel4 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.panelField3 = new System.Windows.Forms.Panel();
			this.lblChannelNumOfSignals3 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblIOMode3 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.txtUserTag3 = new SELBERO.BaseUI.GenericControl.BaseTextBox();
			this.lblCChannel3 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.panelField2 = new System.Windows.Forms.Panel();
			this.lblChannelNumOfSignals2 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblIOMode2 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.txtUserTag2 = new SELBERO.BaseUI.GenericControl.BaseTextBox();
			this.lblCChannel2 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.panelField1 = new System.Windows.Forms.Panel();
			this.lblChannelNumOfSignals1 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblIOMode1 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.txtUserTag1 = new SELBERO.BaseUI.GenericControl.BaseTextBox();
			this.lblCChannel1 = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.panelHeadline = new System.Windows.Forms.Panel();
			this.lblCNumOfSignals = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblCIOMode = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblCUserTag = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblCChannel = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.btEditLogicalFunction1 = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btEditElectricalFunction1 = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btEditLogicalFunction2 = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btEditElectricalFunction2 = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btEditLogicalFunction3 = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btEditElectricalFunction3 = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btEditLogicalFunction4 = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btEditElectricalFunction4 = new SELBERO.BaseUI.GenericControl.BaseButton();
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
			this.panelOverview.Size = new System.Drawing.Size(408, 172);
			this.panelOverview.TabIndex = 86;
			// 
			// panelField4
			// 
			this.panelField4.Controls.Add(this.lblChannelNumOfSignals4);
			this.panelField4.Controls.Add(this.lblIOMode4);
			this.panelField4.Controls.Add(this.txtUserTag4);
			this.panelField4.Controls.Add(this.lblCChannel4);
			this.panelField4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelField4.Location = new System.Drawing.Point(0, 132);
			this.panelField4.Name = "panelField4";
			this.panelField4.Size = new System.Drawing.Size(406, 33);
			this.panelField4.TabIndex = 4;
			// 
			// lblChannelNumOfSignals4
			// 
			this.lblChannelNumOfSignals4.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblChannelNumOfSignals4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblChannelNumOfSignals4.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblChannelNumOfSignals4.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.valueEnum;
			this.lblChannelNumOfSignals4.Location = new System.Drawing.Point(318, 0);
			this.lblChannelNumOfSignals4.Name = "lblChannelNumOfSignals4";
			this.lblChannelNumOfSignals4.Size = new System.Drawing.Size(89, 33);
			this.lblChannelNumOfSignals4.TabIndex = 50;
			this.lblChannelNumOfSignals4.Tag = "3";
			this.lblChannelNumOfSignals4.Text = "#Algorithm#";
			this.lblChannelNumOfSignals4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblChannelNumOfSignals4.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// lblIOMode4
			// 
			this.lblIOMode4.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblIOMode4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblIOMode4.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblIOMode4.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.valueEnum;
			this.lblIOMode4.Location = new System.Drawing.Point(213, 0);
			this.lblIOMode4.Name = "lblIOMode4";
			this.lblIOMode4.Size = new System.Drawing.Size(102, 33);
			this.lblIOMode4.TabIndex = 13;
			this.lblIOMode4.Tag = "3";
			this.lblIOMode4.Text = "#Field type#";
			this.lblIOMode4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblIOMode4.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// txtUserTag4
			// 
			this.txtUserTag4.BackColor = System.Drawing.SystemColors.Window;
			this.txtUserTag4.Location = new System.Drawing.Point(88, 6);
			this.txtUserTag4.MaxLength = 32;
			this.txtUserTag4.Name = "txtUserTag4";
			this.txtUserTag4.Size = new System.Drawing.Size(122, 20);
			this.txtUserTag4.TabIndex = 12;
			this.txtUserTag4.TabStop = false;
			// 
			// lblCChannel4
			// 
			this.lblCChannel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCChannel4.Location = new System.Drawing.Point(3, -1);
			this.lblCChannel4.Name = "lblCChannel4";
			this.lblCChannel4.Size = new System.Drawing.Size(63, 33);
			this.lblCChannel4.TabIndex = 10;
			this.lblCChannel4.Text = "#Field#";
			this.lblCChannel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCChannel4.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// panelField3
			// 
			this.panelField3.Controls.Add(this.lblChannelNumOfSignals3);
			this.panelField3.Controls.Add(this.lblIOMode3);
			this.panelField3.Controls.Add(this.txtUserTag3);
			this.panelField3.Controls.Add(this.lblCChannel3);
			this.panelField3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelField3.Location = new System.Drawing.Point(0, 99);
			this.panelField3.Name = "panelField3";
			this.panelField3.Size = new System.Drawing.Size(406, 33);
			this.panelField3.TabIndex = 3;
			// 
			// lblChannelNumOfSignals3
			// 
			this.lblChannelNumOfSignals3.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblChannelNumOfSignals3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblChannelNumOfSignals3.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblChannelNumOfSignals3.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.valueEnum;
			this.lblChannelNumOfSignals3.Location = new System.Drawing.Point(318, 0);
			this.lblChannelNumOfSignals3.Name = "lblChannelNumOfSignals3";
			this.lblChannelNumOfSignals3.Size = new System.Drawing.Size(89, 33);
			this.lblChannelNumOfSignals3.TabIndex = 50;
			this.lblChannelNumOfSignals3.Tag = "2";
			this.lblChannelNumOfSignals3.Text = "#Algorithm#";
			this.lblChannelNumOfSignals3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblChannelNumOfSignals3.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// lblIOMode3
			// 
			this.lblIOMode3.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblIOMode3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblIOMode3.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblIOMode3.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.valueEnum;
			this.lblIOMode3.Location = new System.Drawing.Point(213, 0);
			this.lblIOMode3.Name = "lblIOMode3";
			this.lblIOMode3.Size = new System.Drawing.Size(102, 33);
			this.lblIOMode3.TabIndex = 13;
			this.lblIOMode3.Tag = "2";
			this.lblIOMode3.Text = "#Field type#";
			this.lblIOMode3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblIOMode3.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// txtUserTag3
			// 
			this.txtUserTag3.BackColor = System.Drawing.SystemColors.Window;
			this.txtUserTag3.Location = new System.Drawing.Point(88, 6);
			this.txtUserTag3.MaxLength = 32;
			this.txtUserTag3.Name = "txtUserTag3";
			this.txtUserTag3.Size = new System.Drawing.Size(122, 20);
			this.txtUserTag3.TabIndex = 12;
			this.txtUserTag3.TabStop = false;
			// 
			// lblCChannel3
			// 
			this.lblCChannel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCChannel3.Location = new System.Drawing.Point(3, -1);
			this.lblCChannel3.Name = "lblCChannel3";
			this.lblCChannel3.Size = new System.Drawing.Size(63, 33);
			this.lblCChannel3.TabIndex = 10;
			this.lblCChannel3.Text = "#Field#";
			this.lblCChannel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCChannel3.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// panelField2
			// 
			this.panelField2.Controls.Add(this.lblChannelNumOfSignals2);
			this.panelField2.Controls.Add(this.lblIOMode2);
			this.panelField2.Controls.Add(this.txtUserTag2);
			this.panelField2.Controls.Add(this.lblCChannel2);
			this.panelField2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelField2.Location = new System.Drawing.Point(0, 66);
			this.panelField2.Name = "panelField2";
			this.panelField2.Size = new System.Drawing.Size(406, 33);
			this.panelField2.TabIndex = 2;
			// 
			// lblChannelNumOfSignals2
			// 
			this.lblChannelNumOfSignals2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblChannelNumOfSignals2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblChannelNumOfSignals2.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblChannelNumOfSignals2.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.valueEnum;
			this.lblChannelNumOfSignals2.Location = new System.Drawing.Point(318, 0);
			this.lblChannelNumOfSignals2.Name = "lblChannelNumOfSignals2";
			this.lblChannelNumOfSignals2.Size = new System.Drawing.Size(89, 33);
			this.lblChannelNumOfSignals2.TabIndex = 50;
			this.lblChannelNumOfSignals2.Tag = "1";
			this.lblChannelNumOfSignals2.Text = "#Algorithm#";
			this.lblChannelNumOfSignals2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblChannelNumOfSignals2.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// lblIOMode2
			// 
			this.lblIOMode2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblIOMode2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblIOMode2.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblIOMode2.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.valueEnum;
			this.lblIOMode2.Location = new System.Drawing.Point(213, 0);
			this.lblIOMode2.Name = "lblIOMode2";
			this.lblIOMode2.Size = new System.Drawing.Size(102, 33);
			this.lblIOMode2.TabIndex = 13;
			this.lblIOMode2.Tag = "1";
			this.lblIOMode2.Text = "#Field type#";
			this.lblIOMode2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblIOMode2.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// txtUserTag2
			// 
			this.txtUserTag2.BackColor = System.Drawing.SystemColors.Window;
			this.txtUserTag2.Location = new System.Drawing.Point(88, 6);
			this.txtUserTag2.MaxLength = 32;
			this.txtUserTag2.Name = "txtUserTag2";
			this.txtUserTag2.Size = new System.Drawing.Size(122, 20);
			this.txtUserTag2.TabIndex = 12;
			this.txtUserTag2.TabStop = false;
			// 
			// lblCChannel2
			// 
			this.lblCChannel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCChannel2.Location = new System.Drawing.Point(3, -1);
			this.lblCChannel2.Name = "lblCChannel2";
			this.lblCChannel2.Size = new System.Drawing.Size(63, 33);
			this.lblCChannel2.TabIndex = 10;
			this.lblCChannel2.Text = "#Field#";
			this.lblCChannel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCChannel2.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// panelField1
			// 
			this.panelField1.Controls.Add(this.lblChannelNumOfSignals1);
			this.panelField1.Controls.Add(this.lblIOMode1);
			this.panelField1.Controls.Add(this.txtUserTag1);
			this.panelField1.Controls.Add(this.lblCChannel1);
			this.panelField1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelField1.Location = new System.Drawing.Point(0, 33);
			this.panelField1.Name = "panelField1";
			this.panelField1.Size = new System.Drawing.Size(406, 33);
			this.panelField1.TabIndex = 1;
			// 
			// lblChannelNumOfSignals1
			// 
			this.lblChannelNumOfSignals1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblChannelNumOfSignals1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblChannelNumOfSignals1.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblChannelNumOfSignals1.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.valueEnum;
			this.lblChannelNumOfSignals1.Location = new System.Drawing.Point(318, 0);
			this.lblChannelNumOfSignals1.Name = "lblChannelNumOfSignals1";
			this.lblChannelNumOfSignals1.Size = new System.Drawing.Size(89, 33);
			this.lblChannelNumOfSignals1.TabIndex = 49;
			this.lblChannelNumOfSignals1.Tag = "0";
			this.lblChannelNumOfSignals1.Text = "#Algorithm#";
			this.lblChannelNumOfSignals1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblChannelNumOfSignals1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// lblIOMode1
			// 
			this.lblIOMode1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblIOMode1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblIOMode1.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblIOMode1.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.valueEnum;
			this.lblIOMode1.Location = new System.Drawing.Point(213, 0);
			this.lblIOMode1.Name = "lblIOMode1";
			this.lblIOMode1.Size = new System.Drawing.Size(102, 33);
			this.lblIOMode1.TabIndex = 13;
			this.lblIOMode1.Tag = "0";
			this.lblIOMode1.Text = "#Field type#";
			this.lblIOMode1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblIOMode1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// txtUserTag1
			// 
			this.txtUserTag1.BackColor = System.Drawing.SystemColors.Window;
			this.txtUserTag1.Location = new System.Drawing.Point(88, 6);
			this.txtUserTag1.MaxLength = 32;
			this.txtUserTag1.Name = "txtUserTag1";
			this.txtUserTag1.Size = new System.Drawing.Size(122, 20);
			this.txtUserTag1.TabIndex = 11;
			this.txtUserTag1.TabStop = false;
			// 
			// lblCChannel1
			// 
			this.lblCChannel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCChannel1.Location = new System.Drawing.Point(3, -1);
			this.lblCChannel1.Name = "lblCChannel1";
			this.lblCChannel1.Size = new System.Drawing.Size(63, 33);
			this.lblCChannel1.TabIndex = 10;
			this.lblCChannel1.Text = "#Field#";
			this.lblCChannel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCChannel1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// panelHeadline
			// 
			this.panelHeadline.Controls.Add(this.lblCNumOfSignals);
			this.panelHeadline.Controls.Add(this.lblCIOMode);
			this.panelHeadline.Controls.Add(this.lblCUserTag);
			this.panelHeadline.Controls.Add(this.lblCChannel);
			this.panelHeadline.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelHeadline.Location = new System.Drawing.Point(0, 0);
			this.panelHeadline.Name = "panelHeadline";
			this.panelHeadline.Size = new System.Drawing.Size(406, 33);
			this.panelHeadline.TabIndex = 0;
			// 
			// lblCNumOfSignals
			// 
			this.lblCNumOfSignals.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCNumOfSignals.Location = new System.Drawing.Point(318, 0);
			this.lblCNumOfSignals.Name = "lblCNumOfSignals";
			this.lblCNumOfSignals.Size = new System.Drawing.Size(89, 33);
			this.lblCNumOfSignals.TabIndex = 14;
			this.lblCNumOfSignals.Text = "## of signals#";
			this.lblCNumOfSignals.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblCNumOfSignals.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// lblCIOMode
			// 
			this.lblCIOMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCIOMode.Location = new System.Drawing.Point(213, 0);
			this.lblCIOMode.Name = "lblCIOMode";
			this.lblCIOMode.Size = new System.Drawing.Size(102, 33);
			this.lblCIOMode.TabIndex = 12;
			this.lblCIOMode.Text = "#I/O Mode#";
			this.lblCIOMode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCIOMode.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// lblCUserTag
			// 
			this.lblCUserTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCUserTag.Location = new System.Drawing.Point(88, 0);
			this.lblCUserTag.Name = "lblCUserTag";
			this.lblCUserTag.Size = new System.Drawing.Size(125, 33);
			this.lblCUserTag.TabIndex = 11;
			this.lblCUserTag.Text = "#User tag#";
			this.lblCUserTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblCUserTag.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// lblCChannel
			// 
			this.lblCChannel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCChannel.Location = new System.Drawing.Point(3, -1);
			this.lblCChannel.Name = "lblCChannel";
			this.lblCChannel.Size = new System.Drawing.Size(63, 33);
			this.lblCChannel.TabIndex = 10;
			this.lblCChannel.Text = "#I/O Channel#";
			this.lblCChannel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCChannel.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.all;
			// 
			// btEditLogicalFunction1
			// 
			this.btEditLogicalFunction1.Location = new System.Drawing.Point(567, 60);
			this.btEditLogicalFunction1.Name = "btEditLogicalFunction1";
			this.btEditLogicalFunction1.Size = new System.Drawing.Size(147, 24);
			this.btEditLogicalFunction1.TabIndex = 90;
			this.btEditLogicalFunction1.Text = "#Edit Logical Function#";
			this.btEditLogicalFunction1.ValueColor = System.Drawing.Color.Empty;
			this.btEditLogicalFunction1.Visible = false;
			this.btEditLogicalFunction1.Click += new System.EventHandler(this.btEditLogicalFunction_Click);
			// 
			// btEditElectricalFunction1
			// 
			this.btEditElectricalFunction1.Location = new System.Drawing.Point(414, 60);
			this.btEditElectricalFunction1.Name = "btEditElectricalFunction1";
			this.btEditElectricalFunction1.Size = new System.Drawing.Size(147, 24);
			this.btEditElectricalFunction1.TabIndex = 89;
			this.btEditElectricalFunction1.Text = "#Edit Electrical function#";
			this.btEditElectricalFunction1.ValueColor = System.Drawing.Color.Empty;
			this.btEditElectricalFunction1.Visible = false;
			this.btEditElectricalFunction1.Click += new System.EventHandler(this.btEditElectricalFunction_Click);
			// 
			// btEditLogicalFunction2
			// 
			this.btEditLogicalFunction2.Location = new System.Drawing.Point(567, 93);
			this.btEditLogicalFunction2.Name = "btEditLogicalFunction2";
			this.btEditLogicalFunction2.Size = new System.Drawing.Size(147, 24);
			this.btEditLogicalFunction2.TabIndex = 92;
			this.btEditLogicalFunction2.Text = "#Edit Logical Function#";
			this.btEditLogicalFunction2.ValueColor = System.Drawing.Color.Empty;
			this.btEditLogicalFunction2.Visible = false;
			this.btEditLogicalFunction2.Click += new System.EventHandler(this.btEditLogicalFunction_Click);
			// 
			// btEditElectricalFunction2
			// 
			this.btEditElectricalFunction2.Location = new System.Drawing.Point(414, 93);
			this.btEditElectricalFunction2.Name = "btEditElectricalFunction2";
			this.btEditElectricalFunction2.Size = new System.Drawing.Size(147, 24);
			this.btEditElectricalFunction2.TabIndex = 91;
			this.btEditElectricalFunction2.Text = "#Edit Electrical function#";
			this.btEditElectricalFunction2.ValueColor = System.Drawing.Color.Empty;
			this.btEditElectricalFunction2.Visible = false;
			this.btEditElectricalFunction2.Click += new System.EventHandler(this.btEditElectricalFunction_Click);
			// 
			// btEditLogicalFunction3
			// 
			this.btEditLogicalFunction3.Location = new System.Drawing.Point(567, 126);
			this.btEditLogicalFunction3.Name = "btEditLogicalFunction3";
			this.btEditLogicalFunction3.Size = new System.Drawing.Size(147, 24);
			this.btEditLogicalFunction3.TabIndex = 94;
			this.btEditLogicalFunction3.Text = "#Edit Logical Function#";
			this.btEditLogicalFunction3.ValueColor = System.Drawing.Color.Empty;
			this.btEditLogicalFunction3.Visible = false;
			this.btEditLogicalFunction3.Click += new System.EventHandler(this.btEditLogicalFunction_Click);
			// 
			// btEditElectricalFunction3
			// 
			this.btEditElectricalFunction3.Location = new System.Drawing.Point(414, 126);
			this.btEditElectricalFunction3.Name = "btEditElectricalFunction3";
			this.btEditElectricalFunction3.Size = new System.Drawing.Size(147, 24);
			this.btEditElectricalFunction3.TabIndex = 93;
			this.btEditElectricalFunction3.Text = "#Edit Electrical function#";
			this.btEditElectricalFunction3.ValueColor = System.Drawing.Color.Empty;
			this.btEditElectricalFunction3.Visible = false;
			this.btEditElectricalFunction3.Click += new System.EventHandler(this.btEditElectricalFunction_Click);
			// 
			// btEditLogicalFunction4
			// 
			this.btEditLogicalFunction4.Location = new System.Drawing.Point(567, 159);
			this.btEditLogicalFunction4.Name = "btEditLogicalFunction4";
			this.btEditLogicalFunction4.Size = new System.Drawing.Size(147, 24);
			this.btEditLogicalFunction4.TabIndex = 96;
			this.btEditLogicalFunction4.Text = "#Edit Logical Function#";
			this.btEditLogicalFunction4.ValueColor = System.Drawing.Color.Empty;
			this.btEditLogicalFunction4.Visible = false;
			this.btEditLogicalFunction4.Click += new System.EventHandler(this.btEditLogicalFunction_Click);
			// 
			// btEditElectricalFunction4
			// 
			this.btEditElectricalFunction4.Location = new System.Drawing.Point(414, 159);
			this.btEditElectricalFunction4.Name = "btEditElectricalFunction4";
			this.btEditElectricalFunction4.Size = new System.Drawing.Size(147, 24);
			this.btEditElectricalFunction4.TabIndex = 95;
			this.btEditElectricalFunction4.Text = "#Edit Electrical function#";
			this.btEditElectricalFunction4.ValueColor = System.Drawing.Color.Empty;
			this.btEditElectricalFunction4.Visible = false;
			this.btEditElectricalFunction4.Click += new System.EventHandler(this.btEditElectricalFunction_Click);
			// 
			// ctrlDisplayIOSetupOverview
			// 
			this.Controls.Add(this.btEditLogicalFunction4);
			this.Controls.Add(this.btEditElectricalFunction4);
			this.Controls.Add(this.btEditLogicalFunction3);
			this.Controls.Add(this.btEditElectricalFunction3);
			this.Controls.Add(this.btEditLogicalFunction2);
			this.Controls.Add(this.btEditElectricalFunction2);
			this.Controls.Add(this.btEditLogicalFunction1);
			this.Controls.Add(this.btEditElectricalFunction1);
			this.Controls.Add(this.panelOverview);
			this.Name = "ctrlDisplayIOSetupOverview";
			this.ShowBorder = false;
			this.ShowHeadline = false;
			this.ShowLogo = false;
			this.Size = new System.Drawing.Size(431, 201);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.Controls.SetChildIndex(this.panelOverview, 0);
			this.Controls.SetChildIndex(this.btEditElectricalFunction1, 0);
			this.Controls.SetChildIndex(this.btEditLogicalFunction1, 0);
			this.Controls.SetChildIndex(this.btEditElectricalFunction2, 0);
			this.Controls.SetChildIndex(this.btEditLogicalFunction2, 0);
			this.Controls.SetChildIndex(this.btEditElectricalFunction3, 0);
			this.Controls.SetChildIndex(this.btEditLogicalFunction3, 0);
			this.Controls.SetChildIndex(this.btEditElectricalFunction4, 0);
			this.Controls.SetChildIndex(this.btEditLogicalFunction4, 0);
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
		#endregion

		#region Events.
		/// <summary>
		/// OnBackColorChanged.
		/// </summary>
		protected override void OnBackColorChanged(EventArgs e)
		{
			// The base handler runs first, then the derived stripe colour is applied.
			base.OnBackColorChanged(e);

			// The header and rows 2 and 4 get the darkened tone, while rows 1 and 3 keep this
			// control's own colour. Because of this, the stripes follow every BackColor change.
			Color tmp = ToolFunctions.DarkenColor(this.BackColor, 0.2F);
			this.panelHeadline.BackColor = tmp;
			this.panelField2.BackColor = tmp;
			this.panelField4.BackColor = tmp;
		}

		/// <summary>
		/// btEditElectricalFunction_Click.
		/// </summary>
		private void btEditElectricalFunction_Click(object sender, EventArgs e)
		{
			// Tag is an int on the buttons and a string on the labels, and Convert.ToInt32 accepts
			// both; for example, lblIOMode3 has Tag "2", which gives index 2, the third channel.
			int i = Convert.ToInt32(((Control)sender).Tag);

			// Stores the chosen channel under this display's name before any page switch, so the
			// page that opens next can find which channel it should edit.
			this.WriteVariable(enumSDKAccessType.enumSDKWriteRequest, this.DisplayName, VAR.VarSelectedChannel.ToString(), i);
			// With no subscriber, the click still writes the selected channel but does not change
			// the page.
			if (this.SetTabDisplay != null)
			{
				this.SetTabDisplay(this, new BaseEventArgs<VAR>(VAR.MenuIOSetupElectricalFunction));
			}
		}

		/// <summary>
		/// btEditLogicalFunction_Click.
		/// </summary>
		private void btEditLogicalFunction_Click(object sender, EventArgs e)
		{
			// Same steps as the electrical handler; only the requested page differs.
			int i = Convert.ToInt32(((Control)sender).Tag);

			this.WriteVariable(enumSDKAccessType.enumSDKWriteRequest, this.DisplayName, VAR.VarSelectedChannel.ToString(), i);
			if (this.SetTabDisplay != null)
			{
				this.SetTabDisplay(this, new BaseEventArgs<VAR>(VAR.MenuIOSetupLogicalFunction));
			}
		}
		#endregion
	}
}
