/*
 * A screen base that paints its own background and a logo in the bottom-right corner, with an
 * optional headline bar whose label is bound to the display name. The logo is drawn only when
 * UpdateLogoVisibleState finds that no child control and no set ClipRectangle overlaps its area.
 * That check runs again on construction, resize and ShowLogo changes. OnVarChanged keeps the set
 * of changed variable names and raises OnChanged when the set grows or shrinks.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SELBERO.BaseUI;

namespace SELBERO.PF.BaseUi.UI.Display
{
    //	<summary>
    //	Summary description for BaseDisplayControl.
    //	</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ctrlBaseDisplayControl : SELBERO.BaseUI.GenericControl.BaseDisplayControl
    {
        #region コントロールサイズ変更時のボーダー変更用の構造体
        [System.Runtime.InteropServices.ComVisible(false)]
        private struct WinAPI_NCCALCSIZE_PARAMS
        {
            public WinAPI_RECT rgrc0;
            public WinAPI_RECT rgrc1;
            public WinAPI_RECT rgrc2;
            public IntPtr lppos;
        }
        [System.Runtime.InteropServices.ComVisible(false)]
        private struct WinAPI_RECT
        {
            public Int32 Left;
            public Int32 Top;
            public Int32 Right;
            public Int32 Bottom;
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        private struct WinAPI_SWP
        {
            public const int SWP_NOSIZE = 0x0001;
            public const int SWP_NOMOVE = 0x0002;
            public const int SWP_NOZORDER = 0x0004;
            public const int SWP_NOREDRAW = 0x0008;
            public const int SWP_NOACTIVATE = 0x0010;
            public const int SWP_FRAMECHANGED = 0x0020;  /* The frame changed: send WM_NCCALCSIZE */
            public const int SWP_DRAWFRAME = 0x0020;  /* Obsolete - use SWP_FRAMECHANGED */
            public const int SWP_SHOWWINDOW = 0x0040;
            public const int SWP_HIDEWINDOW = 0x0080;
            public const int SWP_NOCOPYBITS = 0x0100;
            public const int SWP_NOOWNERZORDER = 0x0200;  /* Don't do owner Z ordering */
            public const int SWP_NOREPOSITION = 0x0200;
            public const int SWP_NOSENDCHANGING = 0x0400;  /* Don't send WM_WINDOWPOSCHANGING */
        }
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private const int CBORDERWIDTH = 1;

        private System.Windows.Forms.Panel panelTopLeft;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblHeadline;
        protected System.Windows.Forms.Panel panelTop;
        private Bitmap m_Logo;
        /// <summary>
        /// Result of the last overlap test. Painting also requires m_ShowLogo, so the two flags are
        /// kept apart and the caller's choice survives an overlap.
        /// </summary>
        private bool m_LogoVisible;
        private bool m_ShowLogo = true;
        /// <summary>
        /// Empty means there is no extra area to keep the logo out of.
        /// </summary>
        private Rectangle m_ClipRectangle = Rectangle.Empty;


        [DllImport("User32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hWnd);
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        [DllImport("user32.dll",
            CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        static extern bool SetWindowPos(
            IntPtr hWnd,           // window handle
            IntPtr hWndInsertAfter,// placement-order handle
            int X,                 // horizontal position
            int Y,                 // vertical position
            int cx,                // width
            int cy,                // height
            uint uFlags           // window positioning flags
         );



        /// <summary>
        /// Delegates to the full constructor with an empty name, the logo shown and the headline
        /// shown.
        /// </summary>
        private ctrlBaseDisplayControl() : this("", true)
        {
        }

        public ctrlBaseDisplayControl(string displayname, bool showlogo) : this(displayname, showlogo, true)
        {
        }

        /// <summary>
        /// Loads the logo as an embedded resource from ctrlHeaderControl's assembly, so
        /// construction throws if that type or resource can't be found. The logo must exist before
        /// UpdateLogoVisibleState runs, since that method reads its size.
        /// </summary>
        public ctrlBaseDisplayControl(string displayname, bool showlogo, bool showheadline) : base(displayname, true)
        {
            //ShowHeadline用[m_ChangedVars] 
            m_ChangedVars = new ArrayList();
            //ここでは、アセンブリの指定には、ctrlHeaderControlへのパスを使用。
            m_Logo = new Bitmap(System.Reflection.Assembly.GetAssembly(System.Type.GetType("SELBERO.PF.BaseUi.UI.Controls.ctrlHeaderControl")).GetManifestResourceStream("SELBERO.PF.BaseUi.UI.Resources.logo.gif"));
            m_Logo.MakeTransparent(Color.White);
            m_ShowLogo = showlogo;

            InitializeComponent();

            // Resizing repaints the whole control, and painting happens only in OnPaint, which
            // clears the background itself.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            //初期化
            UpdateLogoVisibleState();

            // Binds the headline label to the display name as its variable; SetDisplayName keeps
            // the two in step later.
            lblHeadline.VariableName = displayname;
            panelTop.Visible = showheadline;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer で生成されたコード 
        /// <summary>
        /// Designer サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで編集しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblHeadline = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panelTopLeft = new System.Windows.Forms.Panel();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.lblHeadline);
            this.panelTop.Controls.Add(this.panelTopLeft);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(508, 36);
            this.panelTop.TabIndex = 85;
            // 
            // lblHeadline
            // 
            this.lblHeadline.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeadline.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeadline.Location = new System.Drawing.Point(12, 0);
            this.lblHeadline.Name = "lblHeadline";
            this.lblHeadline.Size = new System.Drawing.Size(496, 36);
            this.lblHeadline.TabIndex = 85;
            this.lblHeadline.Text = "#HEADLINE#";
            this.lblHeadline.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblHeadline.UseValidity = false;
            this.lblHeadline.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Direct;
            // 
            // panelTopLeft
            // 
            this.panelTopLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTopLeft.Location = new System.Drawing.Point(0, 0);
            this.panelTopLeft.Name = "panelTopLeft";
            this.panelTopLeft.Size = new System.Drawing.Size(12, 36);
            this.panelTopLeft.TabIndex = 0;
            // 
            // ctrlBaseDisplayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelTop);
            this.Name = "ctrlBaseDisplayControl";
            this.Size = new System.Drawing.Size(508, 200);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        //*************ShowHeadline用**********************************
        #region ShowHeadline用
        public event DelegateOnChanged OnChanged;
        /// <summary>
        /// Distinct variable names currently flagged as changed; duplicates are filtered out before
        /// Add.
        /// </summary>
        private ArrayList m_ChangedVars;

        
        /// <summary>
        /// Compares the count before and after, so OnChanged fires only on a real change: flagging
        /// "A" twice fires once, and clearing an unflagged name fires nothing. The source must
        /// implement IBaseVariable, otherwise abasevar is null and reading VariableName throws.
        /// </summary>
        protected void OnVarChanged(Object source, bool changeflag)
        {
            SELBERO.BaseUI.IBaseVariable abasevar = source as SELBERO.BaseUI.IBaseVariable;
            int count = m_ChangedVars.Count;
            if (changeflag)
            {
                if (!m_ChangedVars.Contains(abasevar.VariableName))
                    m_ChangedVars.Add(abasevar.VariableName);
            }
            else
            {
                if (m_ChangedVars.Contains(abasevar.VariableName))
                    m_ChangedVars.Remove(abasevar.VariableName);
            }
            //ヘッドラインにボールドマークを表示させたいので、

            if (count != m_ChangedVars.Count)
                if (OnChanged != null)  //サブスクライバがいなければnullになる
                    OnChanged(this, changeflag);
        }
        #endregion

        [DefaultValue(true)]
        public bool ShowLogo
        {
            get { return m_ShowLogo; }
            set
            {
                m_ShowLogo = value;
                UpdateLogoVisibleState();
            }
        }

        public Rectangle ClipRectangle
        {
            get { return m_ClipRectangle; }
            // Only repaints and does not rerun the overlap test, so a new clip rectangle affects
            // the logo only after the next resize or ShowLogo change.
            set { m_ClipRectangle = value; this.Invalidate(); }
        }

        [DefaultValue(true)]
        public bool ShowHeadline
        {
            get { return panelTop.Visible; }
            set { panelTop.Visible = value; }
        }

        private void invalidateNC()
        {
            //ControlBoxのボーダーを再描画させるワークアラウンド
            //強制的に全部を再描画する以下の方法をとることにする。
            // Only a control that has its window is asked: reading Handle earlier would create the
            // window before the control has a parent.
            if (this.IsHandleCreated)
                SetWindowPos(
                this.Handle, IntPtr.Zero, 0, 0, 0, 0, 55
                );
        }
        protected override void OnResize(System.EventArgs e)
        {
            // The border repaint is requested before base.OnResize lays out the children, on every
            // size change.
            invalidateNC();

            base.OnResize(e);
            // Runs after the base handler so the overlap test sees the new Width and Height and
            // the children's new bounds.
            UpdateLogoVisibleState();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // The logo is drawn 4 pixels in from the bottom-right corner, inside the 2-pixel
            // margin the overlap test uses; on a 508x200 control a 100x40 logo lands at (404,156).
            Graphics g = e.Graphics;
            //背景塗りつぶし
            g.Clear(BackColor);

            //ロゴ描画
            if (this.Width > 1 && this.Height > 1)
                if (m_LogoVisible && m_ShowLogo)
                    g.DrawImage(m_Logo, Width - m_Logo.Width - 4, Height - m_Logo.Height - 4);

            base.OnPaint(e);
        }


        /// <summary>
        /// Tests a logo-sized rectangle placed 2 pixels in from the corner against each child's
        /// bounds, and the first overlap turns the logo off. Hidden children count too, because
        /// Visible isn't checked. On a control 36 pixels high, a 40-pixel logo spans -6 to 34 and
        /// meets the top panel, so it stays hidden.
        /// </summary>
        private void UpdateLogoVisibleState()
        {
            //範囲取得
            Rectangle logorect =
                new Rectangle(Width - m_Logo.Width - 2, Height - m_Logo.Height - 2, m_Logo.Width, m_Logo.Height);
            //フラグON;
            m_LogoVisible = true;
            //他のコンポートが重なっていたらロゴIMG表示オフ
            foreach (Control acon in this.Controls)
            {
                if (logorect.IntersectsWith(new Rectangle(acon.Location, acon.Size)))
                {
                    m_LogoVisible = false;
                    break;
                }
            }

            //クリップ矩形がセットされていて、重なっていたらロゴIMG表示オフ
            if (m_LogoVisible && !m_ClipRectangle.IsEmpty && logorect.IntersectsWith(m_ClipRectangle))
                m_LogoVisible = false;
        }

        //セット表示用
        public new void SetDisplayName(string name)
        {
            // Hides the base method, so a call through a base-typed reference skips the headline
            // update.
            base.SetDisplayName(name);
            lblHeadline.VariableName = name;
        }
    }
}
