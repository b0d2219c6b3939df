/*
 * A COM-visible container control that shows a header docked above an about display, which fills
 * the remaining area. The constructor builds the child controls first, then binds them to device
 * variables by handing each one the string name of a VAR enum member. ComRegister and
 * ComUnregister pass registration to the base GUI container. OnLoad makes both children visible
 * after the base load has run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.BaseUI;
using CWGenericSDKModule;
using SDKTYPELIBLib;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.DTM.General;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.UI.Container
{
	/// <summary>
	/// About control
	/// </summary>
	[Guid("150C7DA9-4ED5-47D3-AC17-A4EA4E560B8F"), ComVisible(true), ProgId("PFVDM2000IPDtm.AboutControl")]
	public class ctrlAbout : SELBERO.BaseUI.Container.FDTBaseContainerControl
	{
		/// <summary>
		/// Header
		/// </summary>
		private SELBERO.PF.BaseUi.UI.Controls.ctrlHeaderControl ctrlHeaderControl;

		/// <summary>
		/// ctrlDisplayAbout
		/// </summary>
		private SELBERO.PF.BaseUi.UI.Display.ctrlDisplayAbout ctrlDisplayAbout;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Do not remove! Needed for register-/unregister-methods!
		/// </summary>
		/// <param name="t"></param>
		[ComRegisterFunction]
		private static void ComRegister(Type t)
		{
			// Invoked by the .NET COM registration services because of the ComRegisterFunction
			// attribute, with t being this control's type.
			SELBERO.BaseUI.Container.FDTGuiContainerControl.ComRegisterGui(t);
		}

		/// <summary>
		/// Do not remove! Needed for register-/unregister-methods!
		/// </summary>
		/// <param name="t"></param>		
		[ComUnregisterFunction]
		private static void ComUnregister(Type t)
		{
            // The matching unregistration hook, run through the ComUnregisterFunction attribute.
            SELBERO.BaseUI.Container.FDTGuiContainerControl.ComUnregisterGui(t);
		}

		/// <summary>
		/// Standard constructor
		/// </summary>
		public ctrlAbout()
			: base(false)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			//Tooltips are not created automatically sometimes --> set color in constructor
			this.BackColor = SELBERO.PF.VDM2000.Dtm.DtmConsts.CCOLOR_DEFBACKCOLOR;


			// ToString on an enum yields the member name, so VAR.VarDeviceName becomes
			// "VarDeviceName". The header receives variable names here, not values.
			ctrlHeaderControl.VariableDeviceDescription = (VAR.LabelDeviceDescription).ToString();
			ctrlHeaderControl.VariableDeviceName = (VAR.VarDeviceName).ToString();
			ctrlHeaderControl.VariableDeviceLogo = (VAR.VarDevicePicture).ToString();

			// This uses the same name-based binding for the about display. It must come after
			// InitializeComponent, which creates ctrlDisplayAbout.
			ctrlDisplayAbout.SetDisplayName((VAR.MenuAbout).ToString());
			ctrlDisplayAbout.VariableDevice = (VAR.VarDeviceName).ToString();
			ctrlDisplayAbout.VariableVersion = (VAR.VarDtmVersion).ToString();
			ctrlDisplayAbout.VariableBuildDate = (VAR.VarDtmBuildDate).ToString();
			ctrlDisplayAbout.VariableLabelDevice = (VAR.LabelDtmInfoName).ToString();
			
		}

		protected override void Dispose(bool disposing)
		{
			// The null check covers the case where no container of designer components was
			// created.
			if (disposing && components != null)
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
            this.ctrlHeaderControl = new SELBERO.PF.BaseUi.UI.Controls.ctrlHeaderControl();
            this.ctrlDisplayAbout = new SELBERO.PF.BaseUi.UI.Display.ctrlDisplayAbout();
            this.SuspendLayout();
            // 
            // ctrlHeaderControl
            // 
            this.ctrlHeaderControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlHeaderControl.Location = new System.Drawing.Point(0, 0);
            this.ctrlHeaderControl.Name = "ctrlHeaderControl";
            this.ctrlHeaderControl.Size = new System.Drawing.Size(456, 100);
            this.ctrlHeaderControl.TabIndex = 0;
            this.ctrlHeaderControl.TabStop = false;
            this.ctrlHeaderControl.VariableDeviceDescription = "";
            this.ctrlHeaderControl.VariableDeviceName = "";
            // 
            // ctrlDisplayAbout
            // 
            this.ctrlDisplayAbout.ClipRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ctrlDisplayAbout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlDisplayAbout.Location = new System.Drawing.Point(0, 100);
            this.ctrlDisplayAbout.Name = "ctrlDisplayAbout";
            this.ctrlDisplayAbout.Size = new System.Drawing.Size(456, 268);
            this.ctrlDisplayAbout.TabIndex = 3;
            this.ctrlDisplayAbout.TabStop = false;
            // 
            // ctrlAbout
            // 
            this.Controls.Add(this.ctrlDisplayAbout);
            this.Controls.Add(this.ctrlHeaderControl);
            this.Name = "ctrlAbout";
            this.Size = new System.Drawing.Size(456, 372);
            this.Controls.SetChildIndex(this.ctrlHeaderControl, 0);
            this.Controls.SetChildIndex(this.ctrlDisplayAbout, 0);
            this.ResumeLayout(false);

		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			// The base load runs first, and both child controls are then made visible explicitly.
			base.OnLoad(e);
			ctrlHeaderControl.Visible = true;
			ctrlDisplayAbout.Visible = true;
		}


	}
}
