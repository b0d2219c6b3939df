/*
 * Shows the scan direction as one of two 52x52 pictures placed on top of each other at the same
 * spot. The Value setter chooses the picture by bringing it to the front, and the constructor does
 * the same for the default value. The background is set to transparent so that only the picture
 * content is drawn over the parent.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.UI.Controls
{
	/// <summary>
	/// Summary description for ctrlScanDirection.
	/// </summary>
	[ComVisible(false)]

    public class ctrlScanDirection : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Both picture boxes cover the whole control. Only z-order decides which one is visible.
        /// </summary>
        private System.Windows.Forms.PictureBox picData1;
        private System.Windows.Forms.PictureBox picData0;

        private int m_Value;

        // Allow Transparent
        /// <summary>
        /// Constructor Methode
        /// </summary>
        public ctrlScanDirection()
        {
            // Erforderlich für die Windows.Forms-Klassenstruktur
            InitializeComponent();
            // The style must be enabled before BackColor is set to Transparent, because WinForms
            // rejects a transparent back colour without it.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
            // Show the picture that matches the default Value (0 = Forward).
            picData0.BringToFront();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlScanDirection));
            this.picData1 = new System.Windows.Forms.PictureBox();
            this.picData0 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // picData1
            // 
            this.picData1.BackColor = System.Drawing.Color.Transparent;
            this.picData1.Image = ((System.Drawing.Image)(resources.GetObject("picData1.Image")));
            this.picData1.Location = new System.Drawing.Point(0, 0);
            this.picData1.Name = "picData1";
            this.picData1.Size = new System.Drawing.Size(52, 52);
            this.picData1.TabIndex = 1;
            this.picData1.TabStop = false;
            // 
            // picData0
            // 
            this.picData0.BackColor = System.Drawing.Color.Transparent;
            this.picData0.Image = ((System.Drawing.Image)(resources.GetObject("picData0.Image")));
            this.picData0.Location = new System.Drawing.Point(0, 0);
            this.picData0.Name = "picData0";
            this.picData0.Size = new System.Drawing.Size(52, 52);
            this.picData0.TabIndex = 3;
            this.picData0.TabStop = false;
            // 
            // ctrlScanDirection
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.picData1);
            this.Controls.Add(this.picData0);
            this.Name = "ctrlScanDirection";
            this.Size = new System.Drawing.Size(52, 52);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Value - 0 = Forward, 1=Backward - Default 0
        /// </summary>
        [DefaultValue(0)]
        public int Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                // The raw value is stored as given. Any value other than 1, for example 2 or -1,
                // shows the forward picture, but the getter still returns that value.
                m_Value = value;
                switch(m_Value)
                {
                    case 1:
                        picData1.BringToFront();
						break;
					default:
						picData0.BringToFront();
						break;
				}
			}
		}
	}
}
