using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.BaseUI.UI.Display;
using SELBERO.BaseUI;
using SDKTYPELIBLib;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.DTM.General;
using CWGenericSDKModule;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.UI.Container
{
	/// <summary>
	/// Class container of forked displays (like a tabcontrol)
	/// </summary>
	[Guid("51F7B3B5-24A7-4C73-8560-01600857F6ED"), ComVisible(true), ProgId("PFVDM2000IPDtm.ConfigurationControl")]
	public class ctrlConfiguration : SELBERO.PF.BaseUi.UI.Container.ctrlBaseContainerWithTree
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Has the tree been filled (each language must fill only once)?
		/// </summary>
		private bool m_TreeFilled = false;

		/// <summary>
		/// List of display controls that are already loaded
		/// </summary>
		private Hashtable m_ControlList;
		/// <summary>
		/// Typed references to pages the container must call later (discard, validate). They stay
		/// null until the page is first shown.
		/// </summary>
		private SELBERO.PF.VDM2000.UI.Display.ctrlDisplayMeasurementSetup m_DisplayMeasurementSetup;
		private SELBERO.PF.VDM2000.UI.Display.ctrlDisplayEthernetSetup m_DisplayEthernetSetup;
		private SELBERO.PF.VDM2000.UI.Display.ctrlDisplayScanDataView m_DisplayScanDataView;
		IniFile m_IniFile;


		[ComRegisterFunction]
		private static void ComRegister(Type t)
		{
			SELBERO.BaseUI.Container.FDTGuiContainerControl.ComRegisterGui(t);
		}

		[ComUnregisterFunction]
		private static void ComUnregister(Type t)
		{
			SELBERO.BaseUI.Container.FDTGuiContainerControl.ComUnregisterGui(t);
		}

		/// <summary>
		/// Standard constructor
		/// </summary>
		public ctrlConfiguration()
			: base(VAR.VarLastValidationFailVariable.ToString())
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			//Tooltips are not created automatically sometimes --> set color in constructor
			this.BackColor = DtmConsts.CCOLOR_DEFBACKCOLOR;

			//Accept any writes to device
			this.DefaultWriteValueMode = enumWriteValueMode.WriteValueAccept;

			//Set the number of the menu that shows the values written by the user
			this.SetWriteMenu(VAR.MenuOverview.ToString());

			//List of controls that are already loaded
			m_ControlList = new Hashtable();

			//Set variable names
			this.SetHeaderVariables(VAR.VarDeviceName.ToString(), VAR.LabelDeviceDescription.ToString(), VAR.VarDevicePicture.ToString());
			this.SetTreeButttonVariables(VAR.ButtonShowHeader.ToString(), VAR.ButtonUpload.ToString(), VAR.ButtonDownload.ToString(), VAR.ButtonDefault.ToString());
		}

		protected override void
			Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_ControlList != null)
				{
					//Remove from list
					m_ControlList.Clear();
				}
				if (components != null)
				{
					components.Dispose();
				}
			}

			//Remove from list
			m_ControlList = null;
			m_DisplayMeasurementSetup = null;
			m_DisplayEthernetSetup = null;
			m_DisplayScanDataView = null;
			base.Dispose(disposing);
		}

		protected override void OnInitialized()
		{
			// Needs SDKManager, so it is created here rather than in the constructor. It must
			// exist before ShowDisplay opens the Ethernet or scan data pages, which read defaults
			// from it.
			string cfgPath = System.IO.Path.Combine(this.SDKManager.DDInformation.DataPath, "R2000.CFG");
			m_IniFile = new IniFile(cfgPath);

			//Fill tree
			FillSelectionTree();

			base.OnInitialized();

		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(664, 332);
			// 
			// ctrlConfiguration
			// 
			this.Name = "ctrlConfiguration";
			this.Size = new System.Drawing.Size(832, 488);
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fill tree
		/// </summary>
		private void FillSelectionTree()
		{
			// The tree must be filled only once. A second OnInitialized would otherwise add every
			// menu again.
			if (m_TreeFilled)
			{
				return;
			}
			m_TreeFilled = true;

			this.AddTreeItem(VAR.MenuOverview.ToString(), 0);
			this.AddTreeItem(VAR.MenuEthernetSetup.ToString(), 0);
			this.AddTreeItem(VAR.MenuMeasurementSetup.ToString(), 0);
			this.AddTreeItem(VAR.MenuDisplayHMI.ToString(), 0);
			this.AddTreeItem(VAR.MenuScanDataView.ToString(), 0);
			this.AddTreeItem(VAR.MenuServiceDiagnosis.ToString(), 0);
			this.AddTreeItem(VAR.MenuAbout.ToString(), 0);
			// The overview is opened as the first page.
			this.ShowDisplay(VAR.MenuOverview.ToString());			
		}

		/// <summary>
		/// Show a display, only one show possible at a time
		/// </summary>
		/// <param name="displayname"></param>
		/// <returns>True if control could be shown</returns>
		public override bool ShowDisplay(string displayname)
		{
			// Pages are created on first show and cached by name. Later calls only switch to the
			// cached page.
			if (!m_ControlList.Contains(displayname))
			{
				SELBERO.PF.BaseUi.UI.Display.ctrlBaseDisplayControl ctrl = null;
				VAR val = VAR.Invalid;
				try
				{
					// Enum.Parse throws on an unknown name. The exception is swallowed, so val
					// stays Invalid and no page is created. base.ShowDisplay is still called.
					val = (VAR)Enum.Parse(typeof(VAR), displayname);
				}
				catch
				{
				}
				if (val != VAR.Invalid)
				{
					switch (val)
					{
						case VAR.MenuOverview:
							ctrl = new SELBERO.PF.VDM2000.UI.Display.ctrlDisplayDeviceInfo();
							break;
						case VAR.MenuEthernetSetup:
							ctrl = new SELBERO.PF.VDM2000.UI.Display.ctrlDisplayEthernetSetup();
							m_DisplayEthernetSetup = (SELBERO.PF.VDM2000.UI.Display.ctrlDisplayEthernetSetup)ctrl;
							m_DisplayEthernetSetup.LoadDefaultValues(m_IniFile);
							break;
						case VAR.MenuAbout:
							ctrl = new SELBERO.PF.BaseUi.UI.Display.ctrlDisplayAbout();
							((SELBERO.PF.BaseUi.UI.Display.ctrlDisplayAbout)ctrl).SetDisplayName(VAR.MenuAbout.ToString());
							((SELBERO.PF.BaseUi.UI.Display.ctrlDisplayAbout)ctrl).VariableDevice = VAR.VarDeviceName.ToString();
							((SELBERO.PF.BaseUi.UI.Display.ctrlDisplayAbout)ctrl).VariableVersion = VAR.VarDtmVersion.ToString();
							((SELBERO.PF.BaseUi.UI.Display.ctrlDisplayAbout)ctrl).VariableBuildDate = VAR.VarDtmBuildDate.ToString();
							((SELBERO.PF.BaseUi.UI.Display.ctrlDisplayAbout)ctrl).VariableLabelDevice = VAR.LabelDtmInfoName.ToString();
							break;
						case VAR.MenuMeasurementSetup:
							ctrl = new SELBERO.PF.VDM2000.UI.Display.ctrlDisplayMeasurementSetup();
							m_DisplayMeasurementSetup = (SELBERO.PF.VDM2000.UI.Display.ctrlDisplayMeasurementSetup)ctrl;							
							break;
						case VAR.MenuScanDataView:
							ctrl = new SELBERO.PF.VDM2000.UI.Display.ctrlDisplayScanDataView();
							m_DisplayScanDataView = (SELBERO.PF.VDM2000.UI.Display.ctrlDisplayScanDataView)ctrl;
							m_DisplayScanDataView.LoadDefaultValues(m_IniFile);
							break;
						case VAR.MenuDisplayHMI:
							ctrl = new SELBERO.PF.VDM2000.UI.Display.ctrlDisplayDisplayHMI();
							break;
						case VAR.MenuServiceDiagnosis:
							ctrl = new SELBERO.PF.VDM2000.UI.Display.ctrlDisplayServiceDiagnosis();
							break;
					}
				}

				if (ctrl != null)
				{
					IBaseVariableManager manager = ctrl;
					m_ControlList.Add(displayname, ctrl);
					ctrl.AutoScroll = true;
					// The minimum scroll size is taken from the designer size before Size is
					// overwritten, so a page larger than 664x332 scrolls instead of shrinking.
					ctrl.AutoScrollMinSize = ctrl.Size;
					ctrl.Dock = DockStyle.Fill;
					ctrl.Location = new System.Drawing.Point(0, 0);
					ctrl.Name = displayname;
					ctrl.Size = new System.Drawing.Size(664, 332);
					ctrl.TabIndex = 2;
					ctrl.OnChanged += new DelegateOnChanged(this.OnDisplayChanged);
					pnlMain.Controls.Add(ctrl);
					if (manager != null)
					{
						manager.InitializeControl(this.ComponentManager, this);
					}
				}
			}
			return base.ShowDisplay(displayname);
		}

		private delegate void DoOnUpdateDelegate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue);

		/// <summary>
		/// Discard unsaved changes of the displays
		/// </summary>
		/// <param name="success"></param>
		protected override void OnDiscardUnsavedChanges(bool success)
		{
			base.OnDiscardUnsavedChanges(success);
			// Only the measurement page has its own discard step, and only once it has been
			// opened.
			if (m_DisplayMeasurementSetup != null)
				m_DisplayMeasurementSetup.DiscardUnsavedChanges();
		}

		protected override void BeforeValidateValues()
		{
			// The Ethernet page is prepared before the base validates values. This is skipped if
			// that page was never opened.
			if (m_DisplayEthernetSetup != null)
				m_DisplayEthernetSetup.BeforeValidateValues();

			base.BeforeValidateValues();
		}
	}
}
