/*
 * Shows a fixed About panel with three caption/value label pairs (device, version and build date),
 * a fixed text line and a clickable link. The labels get their content through their variable
 * names, and the public properties pass those names straight to the labels. The constructor first
 * builds the labels, then switches the three value labels to a value style.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SELBERO.PF.BaseUi.UI.Display
{
    [ComVisible(false)]
    public class ctrlDisplayAbout : SELBERO.PF.BaseUi.UI.Display.ctrlBaseDisplayControl
    {
        private SELBERO.BaseUI.GenericControl.BaseLabel baseLabel1;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCDevice;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblDevice;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCDtmVersion;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblDtmVersion;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCBuildDate;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblBuildDate;
        private LinkLabel lblLinkPF;

        System.ComponentModel.Container components = null;

        public ctrlDisplayAbout()
            : this(String.Empty)
        {
        }
        public ctrlDisplayAbout(string displayname)
            : base(displayname, false)
        {
            // This must run first because it creates the labels; the LabelType assignments below
            // would hit null fields otherwise.
            InitializeComponent();
            lblDevice.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.FlexGridValue;
            lblDtmVersion.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.FlexGridValue;
            lblBuildDate.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.FlexGridValue;
        }

        protected override void Dispose(bool disposing)
        {
            // The container is released only on explicit disposal, while the base class is called
            // in both cases.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.baseLabel1 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblCDevice = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblDevice = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblCDtmVersion = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblDtmVersion = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblCBuildDate = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblBuildDate = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblLinkPF = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Size = new System.Drawing.Size(486, 36);
            // 
            // baseLabel1
            // 
            this.baseLabel1.Location = new System.Drawing.Point(156, 160);
            this.baseLabel1.Name = "baseLabel1";
            this.baseLabel1.Size = new System.Drawing.Size(268, 20);
            this.baseLabel1.TabIndex = 12;
            this.baseLabel1.Text = "© 2015-2022 Example Vendor Ltd";
            this.baseLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.baseLabel1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // lblCDevice
            // 
            this.lblCDevice.BackColor = System.Drawing.Color.Transparent;
            this.lblCDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCDevice.Location = new System.Drawing.Point(28, 40);
            this.lblCDevice.Name = "lblCDevice";
            this.lblCDevice.Size = new System.Drawing.Size(120, 20);
            this.lblCDevice.TabIndex = 85;
            this.lblCDevice.Text = "#Device#";
            this.lblCDevice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCDevice.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // lblDevice
            // 
            this.lblDevice.BackColor = System.Drawing.Color.Transparent;
            this.lblDevice.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDevice.Location = new System.Drawing.Point(156, 40);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Size = new System.Drawing.Size(192, 20);
            this.lblDevice.TabIndex = 84;
            this.lblDevice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDevice.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // lblCDtmVersion
            // 
            this.lblCDtmVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblCDtmVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCDtmVersion.Location = new System.Drawing.Point(28, 68);
            this.lblCDtmVersion.Name = "lblCDtmVersion";
            this.lblCDtmVersion.Size = new System.Drawing.Size(120, 20);
            this.lblCDtmVersion.TabIndex = 87;
            this.lblCDtmVersion.Text = "#DtmVersion#";
            this.lblCDtmVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCDtmVersion.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // lblDtmVersion
            // 
            this.lblDtmVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblDtmVersion.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDtmVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDtmVersion.Location = new System.Drawing.Point(156, 68);
            this.lblDtmVersion.Name = "lblDtmVersion";
            this.lblDtmVersion.Size = new System.Drawing.Size(192, 20);
            this.lblDtmVersion.TabIndex = 86;
            this.lblDtmVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDtmVersion.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // lblCBuildDate
            // 
            this.lblCBuildDate.BackColor = System.Drawing.Color.Transparent;
            this.lblCBuildDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCBuildDate.Location = new System.Drawing.Point(28, 96);
            this.lblCBuildDate.Name = "lblCBuildDate";
            this.lblCBuildDate.Size = new System.Drawing.Size(120, 20);
            this.lblCBuildDate.TabIndex = 89;
            this.lblCBuildDate.Text = "#BuildDate#";
            this.lblCBuildDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblCBuildDate.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // lblBuildDate
            // 
            this.lblBuildDate.BackColor = System.Drawing.Color.Transparent;
            this.lblBuildDate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBuildDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBuildDate.Location = new System.Drawing.Point(156, 96);
            this.lblBuildDate.Name = "lblBuildDate";
            this.lblBuildDate.Size = new System.Drawing.Size(192, 20);
            this.lblBuildDate.TabIndex = 88;
            this.lblBuildDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBuildDate.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // lblLinkPF
            // 
            this.lblLinkPF.BackColor = System.Drawing.Color.Transparent;
            this.lblLinkPF.Location = new System.Drawing.Point(156, 184);
            this.lblLinkPF.Name = "lblLinkPF";
            this.lblLinkPF.Size = new System.Drawing.Size(268, 23);
            this.lblLinkPF.TabIndex = 90;
            this.lblLinkPF.TabStop = true;
            this.lblLinkPF.Text = "http://www.vendor.example";
            this.lblLinkPF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLinkPF.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLinkPF_LinkClicked);
            // 
            // ctrlDisplayAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.lblLinkPF);
            this.Controls.Add(this.lblCBuildDate);
            this.Controls.Add(this.lblBuildDate);
            this.Controls.Add(this.lblCDtmVersion);
            this.Controls.Add(this.lblDtmVersion);
            this.Controls.Add(this.lblCDevice);
            this.Controls.Add(this.lblDevice);
            this.Controls.Add(this.baseLabel1);
            this.Name = "ctrlDisplayAbout";
            this.Size = new System.Drawing.Size(486, 248);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.baseLabel1, 0);
            this.Controls.SetChildIndex(this.lblDevice, 0);
            this.Controls.SetChildIndex(this.lblCDevice, 0);
            this.Controls.SetChildIndex(this.lblDtmVersion, 0);
            this.Controls.SetChildIndex(this.lblCDtmVersion, 0);
            this.Controls.SetChildIndex(this.lblBuildDate, 0);
            this.Controls.SetChildIndex(this.lblCBuildDate, 0);
            this.Controls.SetChildIndex(this.lblLinkPF, 0);
            this.ResumeLayout(false);

        }

        private void lblLinkPF_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The link label's own text is used as the target to open; any exception is caught
                // and ignored, so a failed open leaves the click with no effect.
                System.Diagnostics.Process.Start(this.lblLinkPF.Text);
            }
            catch
            {
            }
        }

        #region Properties

        [DefaultValue(typeof(string), "")]
        public string VariableDevice
        {
            get
            {
                // The device caption and value labels each keep their own variable name, unlike
                // the version and build-date properties below.
                return this.lblDevice.VariableName;
            }
            set
            {
                this.lblDevice.VariableName = value;
            }
        }

        [DefaultValue(typeof(string), "")]
        public string VariableLabelDevice
        {
            get
            {
                return this.lblCDevice.VariableName;
            }
            set
            {
                this.lblCDevice.VariableName = value;
            }
        }

        [DefaultValue(typeof(string), "")]
        public string VariableVersion
        {
            get
            {
                return this.lblCDtmVersion.VariableName;
            }
            set
            {
                // One name feeds both the caption and the value label, and the getter reads it
                // back from the caption label.
                this.lblCDtmVersion.VariableName = value;
                this.lblDtmVersion.VariableName = value;
            }
        }

        [DefaultValue(typeof(string), "")]
        public string VariableBuildDate
        {
            get
            {
                return this.lblCBuildDate.VariableName;
            }
            set
            {
                // This uses the same pairing as the version property, so both labels share one
                // variable name.
                this.lblCBuildDate.VariableName = value;
                this.lblBuildDate.VariableName = value;
            }
        }

        #endregion
    }
}
