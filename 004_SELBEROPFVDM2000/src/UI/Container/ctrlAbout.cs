/*
 * Shows the device's About page as a COM-visible FDT container control: a header control docked at
 * the top and an about display filling the rest. The constructor binds both child controls to the
 * DTM's variables by passing the string form of Dtm.VAR members. The COM registration hooks hand
 * the type to FDTGuiContainerControl.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using SELBERO.BaseUI.Container;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VDM2000.Dtm;

namespace SELBERO.PF.VDM2000.UI.Container
{
    /// <summary>
    /// Summary description for ctrlAbout.
    /// </summary>
    [ComVisible(true), ProgId("PFR2000DetectIPDtm.AboutControl"), Guid("3AEA7402-4F75-41AF-B521-16CD363155C6")]
    public class ctrlAbout : FDTBaseContainerControl
    {
        /// <summary>
        /// Created in InitializeComponent and then bound to DTM variable names in the constructor.
        /// </summary>
        private ctrlHeaderControl ctrlHeaderControl;
        private global::SELBERO.PF.BaseUi.UI.Display.ctrlDisplayAbout ctrlDisplayAbout;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ctrlAbout()
            : base(false)
        {

            // Must run first, because it creates the two child controls that the following lines
            // configure.
            InitializeComponent();
            BackColor = DtmConsts.CCOLOR_DEFBACKCOLOR;


            // Replaces the empty variable names that InitializeComponent assigns with the DTM's
            // own variable names.
            this.ctrlHeaderControl.VariableDeviceDescription = Dtm.VAR.LabelDeviceDescription.ToString();
            this.ctrlHeaderControl.VariableDeviceName = Dtm.VAR.VarDeviceName.ToString();
            this.ctrlHeaderControl.VariableDeviceLogo = Dtm.VAR.VarDevicePicture.ToString();

            this.ctrlDisplayAbout.SetDisplayName(Dtm.VAR.MenuAbout.ToString());
            this.ctrlDisplayAbout.VariableDevice = Dtm.VAR.VarDeviceName.ToString();
            this.ctrlDisplayAbout.VariableVersion = Dtm.VAR.VarDtmVersion.ToString();
            this.ctrlDisplayAbout.VariableBuildDate = Dtm.VAR.VarDtmBuildDate.ToString();
            this.ctrlDisplayAbout.VariableLabelDevice = Dtm.VAR.LabelDtmInfoName.ToString();
        }

        #region COM Registration Functions
        /// <summary>
        /// Runs when the assembly is registered for COM and passes this type to the shared GUI
        /// registration.
        /// </summary>
        [ComRegisterFunction]
        private static void ComRegister(Type t)
        {
            global::SELBERO.BaseUI.Container.FDTGuiContainerControl.ComRegisterGui(t);
        }

        /// <summary>
        /// The counterpart to ComRegister, run when the assembly is unregistered from COM.
        /// </summary>
        [ComUnregisterFunction()]
        private static void ComUnregister(Type t)
        {
            global::SELBERO.BaseUI.Container.FDTGuiContainerControl.ComUnregisterGui(t);
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer components are disposed only on an explicit Dispose; the base class is
            // called in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.ctrlHeaderControl = new global::SELBERO.PF.BaseUi.UI.Controls.ctrlHeaderControl();
            this.ctrlDisplayAbout = new global::SELBERO.PF.BaseUi.UI.Display.ctrlDisplayAbout();
            this.SuspendLayout();
            // 
            // ctrlHeaderControl
            // 
            this.ctrlHeaderControl.Dock = DockStyle.Top;
            this.ctrlHeaderControl.Location = new Point(0, 0);
            this.ctrlHeaderControl.Name = "ctrlHeaderControl";
            this.ctrlHeaderControl.Size = new Size(456, 100);
            this.ctrlHeaderControl.TabIndex = 0;
            this.ctrlHeaderControl.TabStop = false;
            this.ctrlHeaderControl.VariableDeviceDescription = "";
            this.ctrlHeaderControl.VariableDeviceName = "";
            // 
            // ctrlDisplayAbout
            // 
            this.ctrlDisplayAbout.ClipRectangle = new Rectangle(0, 0, 0, 0);
            this.ctrlDisplayAbout.Dock = DockStyle.Fill;
            this.ctrlDisplayAbout.Location = new Point(0, 100);
            this.ctrlDisplayAbout.Name = "ctrlDisplayAbout";
            this.ctrlDisplayAbout.Size = new Size(456, 268);
            this.ctrlDisplayAbout.TabIndex = 3;
            this.ctrlDisplayAbout.TabStop = false;
            // 
            // ctrlAboutContainerControl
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

        #region Events

        /// <summary>
        /// OnLoad
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Both child controls are set visible only after the base load has run.
            base.OnLoad(e);
            this.ctrlHeaderControl.Visible = true;
            this.ctrlDisplayAbout.Visible = true;
        }
        #endregion
    }
}
