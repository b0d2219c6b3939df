/*
 * Draws a header strip holding a device picture, device name and description labels, a logo loaded
 * from an embedded PNG and an optional second logo, all over a vertical gradient background. The
 * Variable* properties pass variable names to the child controls, and the Set* methods push values
 * into them directly. UpdateLogoVisibleState hides the logo when the name label would reach it.
 * OnResize keeps both logos pinned to the right edge.
 */
namespace SELBERO.PF.BaseUi.UI.Controls
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ctrlHeaderControl : SELBERO.BaseUI.GenericControl.BaseControl
	{
		private System.ComponentModel.IContainer components;

		private SELBERO.BaseUI.GenericControl.BaseLabel lblDeviceName;
		private SELBERO.BaseUI.GenericControl.BasePictureBox picDevice;
		private SELBERO.BaseUI.GenericControl.BaseLabel lblDeviceDescription;
        private System.Windows.Forms.PictureBox picLogo;
        private SELBERO.BaseUI.GenericControl.BasePictureBox picSubLogo;
        private System.Drawing.Bitmap m_Logo;
        private readonly System.Drawing.Color CSTARTCOLOR = System.Drawing.Color.FromArgb(153, 154, 171);

		public ctrlHeaderControl()
		{
            // The bitmap is loaded before InitializeComponent because setting Size there can raise
            // OnResize, which reads m_Logo.Width through UpdateLogoVisibleState.
            m_Logo = new System.Drawing.Bitmap(System.Reflection.Assembly.GetAssembly(typeof(ctrlHeaderControl)).GetManifestResourceStream("SELBERO.PF.BaseUi.UI.Resources.headlogo.png"));
			InitializeComponent();
            picLogo.Image = m_Logo;

			// With UserPaint, AllPaintingInWmPaint and DoubleBuffer, OnPaintBackground paints the
			// gradient into an off-screen buffer, and ResizeRedraw repaints the whole gradient
			// after every size change.
			this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            this.UpdateLogoVisibleState();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode fr die Designeruntersttzung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor gendert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.lblDeviceName = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.picDevice = new SELBERO.BaseUI.GenericControl.BasePictureBox();
            this.lblDeviceDescription = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.picSubLogo = new SELBERO.BaseUI.GenericControl.BasePictureBox();
            this.SuspendLayout();
            // 
            // picLogo
            // 
            this.picLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picLogo.BackColor = System.Drawing.Color.Transparent;
            this.picLogo.Location = new System.Drawing.Point(404, 0);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(164, 28);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLogo.TabIndex = 2;
            this.picLogo.TabStop = false;
            // 
            // lblDeviceName
            // 
            this.lblDeviceName.AccessType = SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessTypeRead;
            this.lblDeviceName.AutoSize = true;
            this.lblDeviceName.BackColor = System.Drawing.Color.Transparent;
            this.lblDeviceName.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceName.ForeColor = System.Drawing.Color.Black;
            this.lblDeviceName.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Numeric;
            this.lblDeviceName.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.enumSDKLabelUsageName;
            this.lblDeviceName.Location = new System.Drawing.Point(176, 12);
            this.lblDeviceName.Name = "lblDeviceName";
            this.lblDeviceName.Size = new System.Drawing.Size(201, 31);
            this.lblDeviceName.Supplement = "";
            this.lblDeviceName.TabIndex = 1;
            this.lblDeviceName.Text = "#DEVICENAME#";
            this.lblDeviceName.UseMnemonic = false;
            this.lblDeviceName.UseValidity = true;
            this.lblDeviceName.VariableName = "";
            this.lblDeviceName.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.enumWriteValueModeWriteOnly;
            // 
            // picDevice
            // 
            this.picDevice.AccessType = SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessTypeRead;
            this.picDevice.BackColor = System.Drawing.Color.Transparent;
            this.picDevice.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.enumSDKLabelUsageName;
            this.picDevice.Location = new System.Drawing.Point(4, 4);
            this.picDevice.Name = "picDevice";
            this.picDevice.Size = new System.Drawing.Size(48, 84);
            this.picDevice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picDevice.TabIndex = 3;
            this.picDevice.TabStop = false;
            this.picDevice.UseValidity = true;
            this.picDevice.VariableName = "";
            // 
            // lblDeviceDescription
            // 
            this.lblDeviceDescription.AccessType = SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessTypeRead;
            this.lblDeviceDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDeviceDescription.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceDescription.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Text;
            this.lblDeviceDescription.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.enumSDKLabelUsageName;
            this.lblDeviceDescription.Location = new System.Drawing.Point(176, 64);
            this.lblDeviceDescription.Name = "lblDeviceDescription";
            this.lblDeviceDescription.Size = new System.Drawing.Size(292, 23);
            this.lblDeviceDescription.Supplement = "";
            this.lblDeviceDescription.TabIndex = 0;
            this.lblDeviceDescription.UseValidity = true;
            this.lblDeviceDescription.VariableName = "";
            this.lblDeviceDescription.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.enumWriteValueModeWriteOnly;
            // 
            // picSubLogo
            // 
            this.picSubLogo.AccessType = SDKTYPELIBLib.enumSDKAccessType.enumSDKAccessTypeRead;
            this.picSubLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.picSubLogo.BackColor = System.Drawing.Color.Transparent;
            this.picSubLogo.LabelUsage = SELBERO.BaseUI.enumSDKLabelUsage.enumSDKLabelUsageName;
            this.picSubLogo.Location = new System.Drawing.Point(416, 68);
            this.picSubLogo.Name = "picSubLogo";
            this.picSubLogo.Size = new System.Drawing.Size(164, 28);
            this.picSubLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSubLogo.TabIndex = 4;
            this.picSubLogo.TabStop = false;
            this.picSubLogo.UseValidity = true;
            this.picSubLogo.VariableName = "";
            this.picSubLogo.Visible = false;
            // 
            // ctrlHeaderControl
            // 
            this.Controls.Add(this.picSubLogo);
            this.Controls.Add(this.lblDeviceDescription);
            this.Controls.Add(this.picDevice);
            this.Controls.Add(this.lblDeviceName);
            this.Controls.Add(this.picLogo);
            this.Name = "ctrlHeaderControl";
            this.Size = new System.Drawing.Size(580, 100);
            this.ResumeLayout(false);

		}
		#endregion

        private void UpdateLogoVisibleState()
        {
            // The logo is shown only if the label's right edge plus the bitmap width stays below
            // the control width; a label at 176 with width 201 ends at 377, so a 164-pixel bitmap
            // gives 541, which fits at width 580 but not at 540.
            bool visible = (lblDeviceName.Left + lblDeviceName.Width + m_Logo.Width < this.Width);
            picLogo.Visible = visible;
            // The sub logo follows the main logo and stays hidden while no variable name is bound
            // to it.
            if (visible && picSubLogo.VariableName == "")
            {
                visible = false;
            }
            picSubLogo.Visible = visible;
        }

        public string VariableDeviceName
        {
            get { return lblDeviceName.VariableName; }
            set { lblDeviceName.VariableName = value; }
        }

        public string VariableDeviceDescription
        {
            get { return lblDeviceDescription.VariableName; }
            set { lblDeviceDescription.VariableName = value; }
        }

        public string VariableDeviceLogo
        {
            get { return picDevice.VariableName; }
            set { picDevice.VariableName = value; }
        }

        public string VariableSubManufacturerLogo
        {
            get { return picSubLogo.VariableName; }
            // Visibility is recomputed because it depends on whether this name is empty.
            set { picSubLogo.VariableName = value; this.UpdateLogoVisibleState(); }
        }

        public void SetDeviceLogo(string filename)
        {
            picDevice.SetValue(filename);
        }

        public void SetDeviceName(string devicename)
        {
            lblDeviceName.SetValue(devicename);
        }

        public void SetDeviceDescription(string description)
        {
            lblDeviceDescription.SetValue(description);
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            this.UpdateLogoVisibleState();
            // Both logos are placed against the right edge, and the sub logo also against the
            // bottom edge, using the current size.
            picLogo.Left = this.Width - picLogo.Width;
            picSubLogo.Left = this.Width - picSubLogo.Width;
            picSubLogo.Top = this.Height - picSubLogo.Height;
        }

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
        {
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);
            // Inflating by one pixel on each side makes the gradient rectangle overhang the
            // control, so the gradient reaches every edge pixel.
            rect.Inflate(1, 1);
            if (rect.Width > 0 && rect.Height > 0)
            {
                System.Drawing.Color colorStart = CSTARTCOLOR;
                System.Drawing.Color colorEnd = SELBERO.PF.BaseUi.General.UiConsts.CCOLOR_DEFBACKCOLOR;
                // An angle of 90 degrees runs the gradient from CSTARTCOLOR at the top to the
                // shared default back color at the bottom.
                float fAngle = 90;
                System.Drawing.Drawing2D.LinearGradientBrush gb = new System.Drawing.Drawing2D.LinearGradientBrush(rect, colorStart, colorEnd, fAngle);

                pevent.Graphics.FillRectangle(gb, rect);
            }

        }
    }
}
