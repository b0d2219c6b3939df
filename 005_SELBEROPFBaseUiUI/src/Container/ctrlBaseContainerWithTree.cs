/*
 * A WinForms container control, registered for COM, that lays out an optional header at the top,
 * an optional left tree with tool buttons, a main panel, and a bottom row of Close, Apply, Discard
 * and Default buttons. Each of these parts starts hidden and appears only when host code passes
 * non-empty variable names to AddTreeItem, SetHeaderVariables, SetButttonVariables or
 * SetTreeButttonVariables. Apply and Close go through ValidateValues and only write values on
 * success, and Close then also closes the UI.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using SELBERO.BaseUI.Container;
using SELBERO.BaseUI.GenericControl;
using SELBERO.BaseUI;
using SELBERO.PF.BaseUi.UI.Controls;

namespace SELBERO.PF.BaseUi.UI.Container {
	[ComVisible(true)]
	public class ctrlBaseContainerWithTree: FDTBaseContainerControl {
		private System.ComponentModel.Container components;
		private ctrlHeaderControl ctrlHeaderControl;
		private ctrlTreeControl ctrlTreeControl;
		private Splitter splitVertical;
		private Panel pnlButtons;
		private BaseButton btClose;
		private BaseButton btDiscard;
		private BaseButton btApply;
		private BaseButton btDefault;
		private Panel panelLeft;
		private Panel panelLeftSplit;
		private Panel panelTreeButtons;
		private BaseCheckBox chkShowHeader;
		protected Panel pnlMain;
		private BaseButton btUpload;
		private BaseButton btDownload;
		private BaseButton btDefaultValues;
		private bool m_TreeVisible = false;

		// This function will be called when the class is loaded into the registry.
		[ComRegisterFunction]
		static void ComRegister(Type t) {
			// The key is HKCR\CLSID\{guid}, with the GUID in braced form, under which the calls
			// below add Control, MiscStatus, TypeLib and Version subkeys.
			string keyName = @"CLSID\" + t.GUID.ToString("B");
			using(RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName, true)) {
				// For Windows Forms controls, make sure the Control value
				// is present.
				key.CreateSubKey("Control").Close();

				using(RegistryKey subkey = key.CreateSubKey("MiscStatus")) {
					subkey.SetValue("", "131457");
				}
				using(RegistryKey subkey = key.CreateSubKey("TypeLib")) {
					Guid libid = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
					subkey.SetValue("", libid.ToString("B"));
				}

				using(RegistryKey subkey = key.CreateSubKey("Version")) {
					Version version = t.Assembly.GetName().Version;
					string fmtVersion = String.Format("{0}.{1}", version.Major, version.Minor);
					if(fmtVersion == "0.0") fmtVersion = "1.0";
					subkey.SetValue("", fmtVersion);
				}

			}
		}

		// This function will be called when the class is unloaded from the registry.
		[ComUnregisterFunction]
		static void ComUnregister(Type t) {
			string keyName = @"CLSID\" + t.GUID.ToString("B");
			// Removes the whole CLSID tree, including every subkey ComRegister created.
			Registry.ClassesRoot.DeleteSubKeyTree(keyName);
		}

		/// <summary>
		/// Empty means ValidateValues succeeds without asking the base class.
		/// </summary>
		private string m_LastValidateFailVariable = "";

		#pragma warning disable 169 // ReSharper disable InconsistentNaming
		/// <summary>
		/// Builds only the layout, leaving the fail variable empty and the buttons' UseValidity
		/// unchanged.
		/// </summary>
		private ctrlBaseContainerWithTree() {
			// ReSharper restore InconsistentNaming
			InitializeComponent();
		}
		#pragma warning restore 169

		public ctrlBaseContainerWithTree(string lastvalidatefailvariable, bool handledisplays):base(handledisplays) {
			InitializeComponent();
			m_LastValidateFailVariable = lastvalidatefailvariable;

			//this container alway have buttons that not need validation of tab pages
			btClose.UseValidity = false;
			// These assignments must follow InitializeComponent, which creates the buttons.
			btApply.UseValidity = false;
			btDefault.UseValidity = false;
			btDiscard.UseValidity = false;

		}

		/// <summary>
		/// Defaults handledisplays to true.
		/// </summary>
		public ctrlBaseContainerWithTree(string lastvalidatefailvariable):this(lastvalidatefailvariable, true) {
		}

		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (ctrlBaseContainerWithTree));
			this.ctrlHeaderControl = new SELBERO.PF.BaseUi.UI.Controls.ctrlHeaderControl();
			this.ctrlTreeControl = new SELBERO.PF.BaseUi.UI.Controls.ctrlTreeControl();
			this.splitVertical = new System.Windows.Forms.Splitter();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btDefault = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btApply = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btDiscard = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btClose = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.panelLeft = new System.Windows.Forms.Panel();
			this.panelLeftSplit = new System.Windows.Forms.Panel();
			this.panelTreeButtons = new System.Windows.Forms.Panel();
			this.btDefaultValues = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btDownload = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btUpload = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.chkShowHeader = new SELBERO.BaseUI.GenericControl.BaseCheckBox();
			this.pnlButtons.SuspendLayout();
			this.panelLeft.SuspendLayout();
			this.panelTreeButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// ctrlHeaderControl
			// 
			this.ctrlHeaderControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.ctrlHeaderControl.Location = new System.Drawing.Point(0, 0);
			this.ctrlHeaderControl.Name = "ctrlHeaderControl";
			this.ctrlHeaderControl.ShowBorder = false;
			this.ctrlHeaderControl.Size = new System.Drawing.Size(976, 100);
			this.ctrlHeaderControl.TabIndex = 0;
			this.ctrlHeaderControl.TabStop = false;
			this.ctrlHeaderControl.VariableDeviceDescription = "";
			this.ctrlHeaderControl.VariableDeviceLogo = "";
			this.ctrlHeaderControl.VariableDeviceName = "";
			this.ctrlHeaderControl.VariableSubManufacturerLogo = "";
			this.ctrlHeaderControl.Visible = false;
			// 
			// ctrlTreeControl
			// 
			this.ctrlTreeControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlTreeControl.Location = new System.Drawing.Point(0, 35);
			this.ctrlTreeControl.Name = "ctrlTreeControl";
			this.ctrlTreeControl.ShowBorder = false;
			this.ctrlTreeControl.Size = new System.Drawing.Size(176, 333);
			this.ctrlTreeControl.TabIndex = 0;
			this.ctrlTreeControl.Visible = false;

			this.splitVertical.Location = new System.Drawing.Point(176, 100);
			this.splitVertical.Name = "splitVertical";
			this.splitVertical.Size = new System.Drawing.Size(4, 368);
			this.splitVertical.TabIndex = 1;
			this.splitVertical.TabStop = false;
			this.splitVertical.Visible = false;
			// 
			// pnlMain
			// 
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(180, 100);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(796, 368);
			this.pnlMain.TabIndex = 2;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btDefault);
			this.pnlButtons.Controls.Add(this.btApply);
			this.pnlButtons.Controls.Add(this.btDiscard);
			this.pnlButtons.Controls.Add(this.btClose);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 468);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(976, 36);
			this.pnlButtons.TabIndex = 40;
			this.pnlButtons.Visible = false;
			// 
			// btDefault
			// 
			this.btDefault.Enabled = false;
			this.btDefault.Location = new System.Drawing.Point(6, 8);
			this.btDefault.Name = "btDefault";
			this.btDefault.ReadOnlyColor = System.Drawing.Color.Empty;
			this.btDefault.Size = new System.Drawing.Size(86, 22);
			this.btDefault.TabIndex = 41;
			this.btDefault.Text = "#Default#";
			this.btDefault.ValueColor = System.Drawing.SystemColors.Control;
			this.btDefault.VariableName = "ButtonDefault";
			// 
			// btApply
			// 
			this.btApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btApply.Enabled = false;
			this.btApply.Location = new System.Drawing.Point(704, 8);
			this.btApply.Name = "btApply";
			this.btApply.ReadOnlyColor = System.Drawing.Color.Empty;
			this.btApply.Size = new System.Drawing.Size(86, 22);
			this.btApply.TabIndex = 42;
			this.btApply.Text = "#Apply#";
			this.btApply.ValueColor = System.Drawing.SystemColors.Control;
			this.btApply.VariableName = "ButtonApply";
			this.btApply.Click += new System.EventHandler(this.btApply_Click);
			// 
			// btDiscard
			// 
			this.btDiscard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btDiscard.Enabled = false;
			this.btDiscard.Location = new System.Drawing.Point(794, 8);
			this.btDiscard.Name = "btDiscard";
			this.btDiscard.ReadOnlyColor = System.Drawing.Color.Empty;
			this.btDiscard.Size = new System.Drawing.Size(86, 22);
			this.btDiscard.TabIndex = 43;
			this.btDiscard.Text = "#Discard#";
			this.btDiscard.ValueColor = System.Drawing.SystemColors.Control;
			this.btDiscard.VariableName = "ButtonDiscard";
			this.btDiscard.Click += new System.EventHandler(this.btDiscard_Click);
			// 
			// btClose
			// 
			this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btClose.Enabled = false;
			this.btClose.Location = new System.Drawing.Point(886, 8);
			this.btClose.Name = "btClose";
			this.btClose.ReadOnlyColor = System.Drawing.Color.Empty;
			this.btClose.Size = new System.Drawing.Size(86, 22);
			this.btClose.TabIndex = 44;
			this.btClose.Text = "#Close#";
			this.btClose.ValueColor = System.Drawing.SystemColors.Control;
			this.btClose.VariableName = "ButtonClose";
			this.btClose.Click += new System.EventHandler(this.btClose_Click);
			// 
			// panelLeft
			// 
			this.panelLeft.Controls.Add(this.ctrlTreeControl);
			this.panelLeft.Controls.Add(this.panelLeftSplit);
			this.panelLeft.Controls.Add(this.panelTreeButtons);
			this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeft.Location = new System.Drawing.Point(0, 100);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(176, 368);
			this.panelLeft.TabIndex = 0;
			this.panelLeft.Visible = false;
			// 
			// panelLeftSplit
			// 
			this.panelLeftSplit.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelLeftSplit.Location = new System.Drawing.Point(0, 32);
			this.panelLeftSplit.Name = "panelLeftSplit";
			this.panelLeftSplit.Size = new System.Drawing.Size(176, 3);
			this.panelLeftSplit.TabIndex = 2;
			this.panelLeftSplit.Visible = false;
			// 
			// panelTreeButtons
			// 
			this.panelTreeButtons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelTreeButtons.Controls.Add(this.btDefaultValues);
			this.panelTreeButtons.Controls.Add(this.btDownload);
			this.panelTreeButtons.Controls.Add(this.btUpload);
			this.panelTreeButtons.Controls.Add(this.chkShowHeader);
			this.panelTreeButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTreeButtons.Location = new System.Drawing.Point(0, 0);
			this.panelTreeButtons.Name = "panelTreeButtons";
			this.panelTreeButtons.Size = new System.Drawing.Size(176, 32);
			this.panelTreeButtons.TabIndex = 1;
			this.panelTreeButtons.Visible = false;
			// 
			// btDefaultValues
			// 
			this.btDefaultValues.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btDefaultValues.Enabled = false;
			this.btDefaultValues.Image = SELBERO.PF.BaseUi.Properties.Resources.DefaultValues;
			this.btDefaultValues.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.None;
			this.btDefaultValues.Location = new System.Drawing.Point(30, 1);
			this.btDefaultValues.Name = "btDefaultValues";
			this.btDefaultValues.ReadOnlyColor = System.Drawing.Color.Empty;
			this.btDefaultValues.Size = new System.Drawing.Size(28, 28);
			this.btDefaultValues.TabIndex = 46;
			this.btDefaultValues.TabStop = false;
			this.btDefaultValues.ValueColor = System.Drawing.SystemColors.Control;
			this.btDefaultValues.Visible = false;
			// 
			// btDownload
			// 
			this.btDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btDownload.Enabled = false;
			this.btDownload.Image = ((System.Drawing.Image)(resources.GetObject("btDownload.Image")));
			this.btDownload.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.None;
			this.btDownload.Location = new System.Drawing.Point(92, 1);
			this.btDownload.Name = "btDownload";
			this.btDownload.ReadOnlyColor = System.Drawing.Color.Empty;
			this.btDownload.Size = new System.Drawing.Size(28, 28);
			this.btDownload.TabIndex = 45;
			this.btDownload.TabStop = false;
			this.btDownload.ValueColor = System.Drawing.SystemColors.Control;
			this.btDownload.Visible = false;
			// 
			// btUpload
			// 
			this.btUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btUpload.Enabled = false;
			this.btUpload.Image = ((System.Drawing.Image)(resources.GetObject("btUpload.Image")));
			this.btUpload.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.None;
			this.btUpload.Location = new System.Drawing.Point(63, 1);
			this.btUpload.Name = "btUpload";
			this.btUpload.ReadOnlyColor = System.Drawing.Color.Empty;
			this.btUpload.Size = new System.Drawing.Size(28, 28);
			this.btUpload.TabIndex = 44;
			this.btUpload.TabStop = false;
			this.btUpload.ValueColor = System.Drawing.SystemColors.Control;
			this.btUpload.Visible = false;
			// 
			// chkShowHeader
			// 
			this.chkShowHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkShowHeader.Appearance = System.Windows.Forms.Appearance.Button;
			this.chkShowHeader.Checked = true;
			this.chkShowHeader.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowHeader.Image = SELBERO.PF.BaseUi.Properties.Resources.ShowHeader;
			this.chkShowHeader.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.None;
			this.chkShowHeader.Location = new System.Drawing.Point(1, 1);
			this.chkShowHeader.Name = "chkShowHeader";
			this.chkShowHeader.Size = new System.Drawing.Size(28, 28);
			this.chkShowHeader.TabIndex = 43;
			this.chkShowHeader.TabStop = false;
			this.chkShowHeader.UseHandling = false;
			this.chkShowHeader.CheckedChanged += new System.EventHandler(this.chkShowHeader_CheckedChanged);
			// 
			// ctrlBaseContainerWithTree
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.splitVertical);
			this.Controls.Add(this.panelLeft);
			this.Controls.Add(this.pnlButtons);
			this.Controls.Add(this.ctrlHeaderControl);
			this.Name = "ctrlBaseContainerWithTree";
			this.Size = new System.Drawing.Size(976, 524);
			this.Controls.SetChildIndex(this.ctrlHeaderControl, 0);
			this.Controls.SetChildIndex(this.pnlButtons, 0);
			this.Controls.SetChildIndex(this.panelLeft, 0);
			this.Controls.SetChildIndex(this.splitVertical, 0);
			this.Controls.SetChildIndex(this.pnlMain, 0);
			this.pnlButtons.ResumeLayout(false);
			this.panelLeft.ResumeLayout(false);
			this.panelTreeButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// With an empty fail variable the result is true at once; otherwise the hook runs and the
		/// base class validates against that variable.
		/// </summary>
		protected override bool ValidateValues() {
			bool result = false;
			if(m_LastValidateFailVariable == "") {
				result = true;
			}
			else {
				BeforeValidateValues();
				result = base.ValidateValues(m_LastValidateFailVariable);
			}

			return result;
		}

		#region OnEvents
		/// <summary>
		/// A failed validation leaves values unwritten.
		/// </summary>
		private void btApply_Click(object sender, EventArgs e) {
			bool result = ValidateValues();
			if(result) {
				base.WriteValues();
			}
		}

		private void btClose_Click(object sender, EventArgs e) {
			bool result = ValidateValues();
			if(result) {
				base.WriteValues();
				base.CloseUI();
			}
		}

		private void btDiscard_Click(object sender, EventArgs e) {
			// Discard skips validation entirely.
			base.DiscardUnsavedChanges();
		}

		/// <summary>
		/// Uses the rightmost edge of every tree button that has a variable name as the scroll
		/// width, e.g. btDownload gives 92 + 28 = 120, so a narrow left panel can scroll
		/// horizontally to reach it.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);

			bool hasvarenabled = false;
			int maxwidth = 0;
			int w = 0;

			if(chkShowHeader.VariableName != "") {
				hasvarenabled = true;
				w = chkShowHeader.Left + chkShowHeader.Width;
				if(maxwidth < w) maxwidth = w;
			}
			if(btUpload.VariableName != "") {
				hasvarenabled = true;
				w = btUpload.Left + btUpload.Width;
				if(maxwidth < w) maxwidth = w;
			}
			if(btDownload.VariableName != "") {
				hasvarenabled = true;
				w = btDownload.Left + btDownload.Width;
				if(maxwidth < w) maxwidth = w;
			}
			if(btDefaultValues.VariableName != "") {
				hasvarenabled = true;
				w = btDefaultValues.Left + btDefaultValues.Width;
				if(maxwidth < w) maxwidth = w;
			}
			//scrolling
			panelLeft.AutoScroll = hasvarenabled;
			panelLeft.AutoScrollMinSize = new Size(maxwidth, 0);
		}

		#endregion

		#region resize
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			// Guards against resize events raised before InitializeComponent has created the
			// buttons.
			if(btClose != null) {
				// Right-aligns the buttons with 4px gaps: at Width 976, Close sits at 886, Discard
				// at 796 and Apply at 706; at 94 or less, Close is pinned at 4.
				if(Width > btClose.Width + 8) {
					btClose.Left = Width - btClose.Width - 4;
				}
				else {
					btClose.Left = 4;
				}

				btDiscard.Left = btClose.Left - btDiscard.Width - 4;
				btApply.Left = btDiscard.Left - btApply.Width - 4;
			}
		}
		#endregion

		#region public methods
		public override bool ShowDisplay(string displayname) {
			// The tree selection is updated before the base class switches the display.
			ctrlTreeControl.SetSelectedDisplay(displayname);
			return base.ShowDisplay(displayname);
		}

		/// <summary>
		/// No-op hook that runs only when a fail variable is set, just before base validation.
		/// </summary>
		protected virtual void BeforeValidateValues() {
		}

		/// <summary>
		/// No-op hook for derived classes.
		/// </summary>
		protected virtual void ResetToDefaults() {

		}

		public void SetDisplayChangeSign(string displayname, bool changeflag) {
			ctrlTreeControl.SetChangeSign(displayname, changeflag);
		}

		public void AddTreeItem(string variablename) {
			// Adds a top-level node whose display name is the variable name.
			AddTreeItem(variablename, 0);
		}

		public void AddTreeItem(string variablename, int nodelevel) {
			AddTreeItem(variablename, nodelevel, variablename);
		}

		public void AddTreeItem(string variablename, int nodelevel, string displayname) {
			// On the first item, the left panel, tree and splitter are revealed; bringing pnlMain
			// to the front last makes it dock last, so its Fill takes the space left after the
			// left panel and splitter.
			if(!m_TreeVisible) {
				m_TreeVisible = true;
				panelLeft.Visible = true;
				ctrlTreeControl.Visible = true;
				ctrlTreeControl.BringToFront();
				splitVertical.Visible = true;
				splitVertical.BringToFront();
				pnlMain.BringToFront();
			}
			ctrlTreeControl.Add(variablename, nodelevel, displayname);
		}

		public void SetHeaderVariables(string varname, string vardescription, string varlogo) {
			ctrlHeaderControl.VariableDeviceDescription = vardescription;
			ctrlHeaderControl.VariableDeviceName = varname;
			ctrlHeaderControl.VariableDeviceLogo = varlogo;
			// The header appears only when all three names are non-empty; SendToBack makes it dock
			// first, so it spans the full width above the tree.
			ctrlHeaderControl.Visible = (varname != "" && vardescription != "" && varlogo != "");
			ctrlHeaderControl.SendToBack();
		}

		public void SetHeaderVariables(string varname, string vardescription, string varlogo, string varsubmanufacturerlogo) {
			SetHeaderVariables(varname, vardescription, varlogo);
			// The sub-manufacturer logo does not affect the header's visibility.
			ctrlHeaderControl.VariableSubManufacturerLogo = varsubmanufacturerlogo;
		}

		/// <summary>
		/// An empty name hides its button but keeps any earlier VariableName; the bottom panel is
		/// shown if at least one name is set.
		/// </summary>
		public void SetButttonVariables(string varclose, string varapply, string vardiscard, string vardefault) {
			bool show = false;

			if(varclose != "") {
				show = true;
				btClose.VariableName = varclose;
				btClose.Visible = true;
			}
			else {
				btClose.Visible = false;
			}
			if(varapply != "") {
				show = true;
				btApply.VariableName = varapply;
				btApply.Visible = true;
			}
			else {
				btApply.Visible = false;
			}
			if(vardiscard != "") {
				show = true;
				btDiscard.VariableName = vardiscard;
				btDiscard.Visible = true;
			}
			else {
				btDiscard.Visible = false;
			}
			if(vardefault != "") {
				show = true;
				btDefault.VariableName = vardefault;
				btDefault.Visible = true;
			}
			else {
				btDefault.Visible = false;
			}

			pnlButtons.Visible = show;
		}

		/// <summary>
		/// Works like SetButttonVariables and also sums up the rightmost visible edge for
		/// horizontal scrolling of the left panel.
		/// </summary>
		public void SetTreeButttonVariables(string varshowheader, string varupload, string vardownload, string vardefault = "") {
			bool show = false;
			int maxwidth = 0;
			int w = 0;

			if(varshowheader != "") {
				show = true;
				chkShowHeader.VariableName = varshowheader;
				chkShowHeader.Visible = true;
				w = chkShowHeader.Left + chkShowHeader.Width;
				if(maxwidth < w) maxwidth = w;
			}
			else {
				chkShowHeader.Visible = false;
			}
			if(varupload != "") {
				show = true;
				btUpload.VariableName = varupload;
				btUpload.Visible = true;
				w = btUpload.Left + btUpload.Width;
				if(maxwidth < w) maxwidth = w;
			}
			else {
				btUpload.Visible = false;
			}
			if(vardownload != "") {
				show = true;
				btDownload.VariableName = vardownload;
				btDownload.Visible = true;
				w = btDownload.Left + btDownload.Width;
				if(maxwidth < w) maxwidth = w;
			}
			else {
				btDownload.Visible = false;
			}
			if(vardefault != "") {
				show = true;
				btDefaultValues.VariableName = vardefault;
				btDefaultValues.Visible = true;
				// With no upload button, the default-values button moves into its slot at 63,
				// leaving no gap and giving a width of 63 + 28 = 91.
				if(varupload == "") {
					btDefaultValues.Left = btUpload.Left;
				}
				w = btDefaultValues.Left + btDefaultValues.Width;
				if(maxwidth < w) maxwidth = w;
			}
			else {
				btDefaultValues.Visible = false;
			}

			panelTreeButtons.Visible = show;
			// The 3px spacer under the button strip follows the strip's visibility.
			panelLeftSplit.Visible = show;
			//scrolling
			panelLeft.AutoScroll = show;
			panelLeft.AutoScrollMinSize = new Size(maxwidth, 0);
		}

		#endregion

		#region Events
		protected void OnDisplayChanged(object source, bool changeflag) {
			// The source must be a BaseDisplayControl, or the cast throws.
			SetDisplayChangeSign(((BaseDisplayControl)source).DisplayName, changeflag);
		}
		#endregion

		private void chkShowHeader_CheckedChanged(object sender, EventArgs e) {
			// Hides or shows the header directly, even if SetHeaderVariables had left it hidden.
			ctrlHeaderControl.Visible = chkShowHeader.Checked;
		}
	}
}
