/*
 * COM-registered WinForms container that hosts a device-info display and an About display under a
 * selection tree inherited from ctrlBaseContainerWithTree. Registration and unregistration pass
 * the type to FDTGuiContainerControl helpers. The constructor builds the child displays and binds
 * them, together with the header, the tree buttons and the write menu, to variables named by VAR
 * members converted to strings. Finally it fills the tree with Configuration and About entries and
 * shows Configuration.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Container;
using SELBERO.PF.VDM2000IP.Dtm;
using SELBERO.PF.BaseUi;
using SELBERO.PF.BaseUi.UI;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.PF.BaseUi.UI.Display;
using SDKTYPELIBLib;
using System.Windows.Forms;

namespace SELBERO.PF.VDM2000IP.UI.Container
{
	/// <summary>
	/// Summary description for ctrlConfiguration.
	/// </summary>
	[ProgId("PFVDM2000Dtm.ConfigurationControl")]
	[Guid("9B4A2B0A-E09F-4737-B619-1A55270C24B9")]
	[ComVisible(true)]
	public class ctrlConfiguration : ctrlBaseContainerWithTree
	{
    	private System.ComponentModel.Container components;
		private ctrlDisplayAbout ctrlDisplayAbout;
		private SELBERO.PF.VDM2000IP.UI.Display.ctrlDisplayDeviceInfo ctrlDisplayDeviceInfo;

		/// <summary>
		/// Guards FillSelectionTree so tree items are added only once.
		/// </summary>
		private bool m_TreeFilled = false;

		private delegate void DoOnUpdateDelegate(int iVariable, enumSDKStdAttributeObserver enObserver, object newValue);

		#region COM Registration Functions

		/// <summary>
		/// Register the GUI-DTM at COM category PFInterfaceRegistrationComponent
		/// </summary>
		/// <param name="t">type to register</param>
		[System.Runtime.InteropServices.ComRegisterFunction()]
		static void ComRegister(Type t)
		{
			// Runs when the assembly is registered for COM and passes the type on to the shared
			// GUI registration helper.
			FDTGuiContainerControl.ComRegisterGui(t);
		}

		/// <summary>
		/// UnRegister the GUI-DTM at COM category PFInterfaceRegistrationComponent
		/// </summary>
		/// <param name="t">type to unregister</param>
		[System.Runtime.InteropServices.ComUnregisterFunction()]
		static void ComUnregister(Type t)
		{
			FDTGuiContainerControl.ComUnregisterGui(t);
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Creats a instance of type ctrlConfiguration.
		/// </summary>
		/// <remarks>
		/// Required for COM-registration. Because we specify an explicit constructor with parameters, the default constructor must be specified as well.
		/// </remarks>
		public ctrlConfiguration() : base(VAR.VarLastValidationFailVariable.ToString())
		{
			// Must come first: it creates ctrlDisplayAbout and ctrlDisplayDeviceInfo, which the
			// following lines dereference.
			InitializeComponent();

			this.BackColor = DtmConsts.CCOLOR_DEFBACKCOLOR;
			base.SetWriteMenu(SELBERO.PF.VDM2000IP.Dtm.VAR.MenuConfiguration.ToString());
			ctrlDisplayAbout.SetDisplayName(SELBERO.PF.VDM2000IP.Dtm.VAR.MenuAbout.ToString());
			// Each display variable is identified by the name string of a VAR member, not by a
			// numeric value.
			ctrlDisplayAbout.VariableDevice = SELBERO.PF.VDM2000IP.Dtm.VAR.VarDeviceName.ToString();
			ctrlDisplayAbout.VariableVersion = SELBERO.PF.VDM2000IP.Dtm.VAR.VarDtmVersion.ToString();
			ctrlDisplayAbout.VariableBuildDate = SELBERO.PF.VDM2000IP.Dtm.VAR.VarDtmBuildDate.ToString();
			ctrlDisplayAbout.VariableLabelDevice = SELBERO.PF.VDM2000IP.Dtm.VAR.LabelDtmInfoName.ToString();
			base.SetHeaderVariables(VAR.VarDeviceName.ToString(), VAR.LabelDeviceDescription.ToString(), VAR.VarDevicePicture.ToString());
			base.SetTreeButttonVariables(VAR.ButtonShowHeader.ToString(), "", "", VAR.ButtonDefault.ToString());
			// Forwards change notifications from the device-info display to this container's
			// OnDisplayChanged.
			ctrlDisplayDeviceInfo.OnChanged += new DelegateOnChanged(OnDisplayChanged);

			// Runs after the displays are configured, because it also selects the initial display.
			FillSelectionTree();
		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit dispose; the base class is
			// disposed in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ctrlDisplayAbout = new SELBERO.PF.BaseUi.UI.Display.ctrlDisplayAbout();
			this.ctrlDisplayDeviceInfo = new SELBERO.PF.VDM2000IP.UI.Display.ctrlDisplayDeviceInfo();
			this.pnlMain.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.ctrlDisplayDeviceInfo);
			this.pnlMain.Controls.Add(this.ctrlDisplayAbout);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(664, 292);
			// 
			// ctrlDisplayAbout
			// 
			this.ctrlDisplayAbout.ClipRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.ctrlDisplayAbout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlDisplayAbout.Location = new System.Drawing.Point(0, 0);
			this.ctrlDisplayAbout.Name = "ctrlDisplayAbout";
			this.ctrlDisplayAbout.Size = new System.Drawing.Size(664, 292);
			this.ctrlDisplayAbout.TabIndex = 1;
			// 
			// ctrlDisplayDeviceInfo
			// 
			this.ctrlDisplayDeviceInfo.AutoScroll = true;
			this.ctrlDisplayDeviceInfo.ClipRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.ctrlDisplayDeviceInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlDisplayDeviceInfo.Location = new System.Drawing.Point(0, 0);
			this.ctrlDisplayDeviceInfo.Name = "ctrlDisplayDeviceInfo";
			this.ctrlDisplayDeviceInfo.Size = new System.Drawing.Size(664, 292);
			this.ctrlDisplayDeviceInfo.TabIndex = 2;
			// 
			// ctrlConfiguration
			// 
			this.Name = "ctrlConfiguration";
			this.Size = new System.Drawing.Size(832, 448);
			this.pnlMain.ResumeLayout(false);

		}
		#endregion

		#region Initialization,  Loading, Stop ...

		private void FillSelectionTree()
		{
			// A repeated call returns at once and so adds no duplicate tree entries.
			if (m_TreeFilled)
				return;
			m_TreeFilled = true;

			base.AddTreeItem(SELBERO.PF.VDM2000IP.Dtm.VAR.MenuConfiguration.ToString());
			// Uses the same string that the constructor passes to ctrlDisplayAbout.SetDisplayName.
			base.AddTreeItem(SELBERO.PF.VDM2000IP.Dtm.VAR.MenuAbout.ToString());
			// The Configuration entry is the display shown when the control opens.
			ShowDisplay(SELBERO.PF.VDM2000IP.Dtm.VAR.MenuConfiguration.ToString());
		}
		#endregion
	}
}
