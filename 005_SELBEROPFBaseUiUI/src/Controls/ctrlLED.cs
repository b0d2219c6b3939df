/*
 * Draws a round or rectangular LED whose color and blink pattern are decoded from one integer
 * status value. InitializeControl registers an observer for the configured variable with the
 * component manager. Value and validity updates arrive through OnUpdate, are moved to the UI
 * thread and feed UpdateState, which the Value setter also calls. UpdateState picks the colors,
 * stores them in m_CurrentColor and m_CurrentCenterColor, and starts or stops a timer whose ticks
 * swap between those colors and grey. OnPaint draws through DrawLED, and most IBaseVariable
 * members return fixed values.
 */
using CWGenericSDKModule;
using SELBERO.BaseUI;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SDKTYPELIBLib;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    public class ctrlLED : UserControl, IBaseVariableManager, CWGenericSDKModule.IXPObserverCallback, IBaseVariable
    {
        System.ComponentModel.Container components;
        /// <summary>
        /// m_Color and m_CenterColor are what DrawLED paints, and blink-off ticks overwrite them
        /// with grey; the m_Current pair keeps the decoded colors so the timer can restore them.
        /// </summary>
        Color m_Color = Color.FromArgb(200, 200, 200);
        Color m_CenterColor = Color.FromArgb(160, 160, 160);
        Color m_CurrentColor = Color.FromArgb(200, 200, 200);
        Color m_CurrentCenterColor = Color.FromArgb(160, 160, 160);
        /// <summary>
        /// True while the LED shows its grey off state; together with m_GrayTransparent it makes
        /// OnPaint draw nothing.
        /// </summary>
        bool m_ColorGray = true;
        bool m_GradientFill = true;
        System.Windows.Forms.Timer m_Timer = null;
        bool m_FlashFlag = false;
        /// <summary>
        /// 0 selects plain on/off blinking, 1 the eight-step pattern in m_Timer_Tick.
        /// </summary>
        int m_FlashMode = 0;
        /// <summary>
        /// Step counter for blinking, reset to 0 by every UpdateState.
        /// </summary>
        int m_FlashCount = 0;
        CWGenericSDKModule.IXPComponentManager m_ComponentManager = null;
        IBaseDisplayManager m_DisplayManager = null;
        int m_Value = 0;
        int m_SDKVariableId = 0;
        string m_SDKVariable = "";
        enumSDKAccessType m_SDKAccessType = enumSDKAccessType.enumSDKAccessTypeRead;
        bool m_GrayTransparent = false;
        int m_FixColor = 0;
        bool m_Rectangular = false;
        /// <summary>
        /// Set from the validity attribute of the observed variable; while false the LED is forced
        /// grey and OnPaint draws nothing.
        /// </summary>
        bool m_Valid = true;
        bool m_DrawBorder = true;
        bool m_UseValidity = true;

        public ctrlLED()
        {
            this.InitializeComponent();
            // SupportsTransparentBackColor has to be on before BackColor becomes Transparent,
            // because WinForms rejects a transparent back color otherwise; Opaque stops the
            // control from painting its own background.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.BackColor = System.Drawing.Color.Transparent;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_Timer != null)
                {
                    m_Timer.Dispose();
                    m_Timer = null;
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            // 
            // CtrlLED1
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "CtrlLED1";
        }

        #region Interface IBaseVariableManager
        void IBaseVariableManager.OnConnectionStatusChange(SDKTYPELIBLib.enumSDKConnectionState iStatus)
        {
        }

        void IBaseVariableManager.InitializeControl(CWGenericSDKModule.IXPComponentManager componentmanager, SELBERO.BaseUI.IBaseDisplayManager displaymanager)
        {
            // Only the first call takes effect, so a later call keeps the original managers and
            // registers no second observer.
            if (m_ComponentManager == null)
            {
                m_ComponentManager = componentmanager;
                m_DisplayManager = displaymanager;
                // VariableName must be set before this call; with an empty name no observer is
                // created and the LED changes only through Value.
                if (m_SDKVariable != "")
                {
                    // The new id is both the component key and the iVariable reported back to
                    // OnUpdate, which does not look at it.
                    m_SDKVariableId = SELBERO.BaseUI.GenericControl.SDKComponentObserverDesc.GetNextId();
                    // Both the value and its validity are observed, the two attributes DoOnUpdate
                    // handles.
                    componentmanager.AddComponent(m_SDKVariableId.ToString(), new CWSingleObserver(m_SDKAccessType, m_SDKVariable, this, m_SDKVariableId,
                        enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValue,
                        enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueValid));
                }
            }
        }

        void IBaseVariableManager.Lock()
        {
        }

        void IBaseVariableManager.Unlock()
        {
        }
        #endregion

        #region Interface IBaseVariable
        /// <summary>
        /// These IBaseVariable members are fixed: setters are ignored and getters always return the
        /// shown constants, so the LED never writes or validates anything.
        /// </summary>
        [DefaultValue(true)]
        bool IBaseVariable.UseHandling
        {
            get { return true; }
            set { }
        }

        [DefaultValue(enumHandling.enumHandlingWriteValue)]
        enumHandling IBaseVariable.Handling
        {
            get { return enumHandling.enumHandlingWriteValue; }
            set { }
        }

        /// <summary>
        /// Handlers added to OnChanged are discarded and never raised.
        /// </summary>
        event DelegateOnChanged IBaseVariable.OnChanged
        {
            add { }
            remove { }
        }

        public bool ValidateVariable()
        {
            return false;
        }

        public string VariableName
        {
            get
            {
                return m_SDKVariable;
            }
            set
            {
                m_SDKVariable = value;
            }
        }

        public enumSDKAccessType AccessType
        {
            get
            {
                return m_SDKAccessType;
            }
            set
            {
                m_SDKAccessType = value;
            }
        }

        [DefaultValue(false)]
        public bool ShowToBeWrittenState
        {
            get { return false; }
            set { }
        }

        public enumSDKLabelUsage LabelUsage
        {
            get
            {
                return enumSDKLabelUsage.enumSDKLabelUsageName;
            }
            set { }
        }

        [DefaultValue(enumWriteValueMode.enumWriteValueModeUndefined)]
        public enumWriteValueMode WriteValueMode
        {
            get { return enumWriteValueMode.enumWriteValueModeUndefined; }
            set { }
        }

        public bool WriteValue()
        {
            return true;
        }

        public bool UseValidity
        {
            get { return m_UseValidity; }
            set { m_UseValidity = value; }
        }

        public bool DiscardUnsavedChanges()
        {
            return false;
        }
        #endregion

        #region Interface IBaseValue
        /// <summary>
        /// Neither method touches the value; both report failure.
        /// </summary>
        public bool GetValue(ref object value)
        {
            return false;
        }

        public bool SetValue(object value)
        {
            return false;
        }
        #endregion

        #region Additional properties
        public int FixColor
        {
            get { return m_FixColor; }
            set { m_FixColor = value; }
        }

        public bool GrayTransparent
        {
            get { return m_GrayTransparent; }
            set { m_GrayTransparent = value; }
        }

        public bool Rectangular
        {
            get { return m_Rectangular; }
            set { m_Rectangular = value; }
        }

        public bool DrawBorder
        {
            get { return m_DrawBorder; }
            set { m_DrawBorder = value; }
        }

        public bool GradientFill
        {
            get { return m_GradientFill; }
            set { m_GradientFill = value; }
        }

        public int Value
        {
            get { return m_Value; }
            set
            {
                // Only an actual change triggers UpdateState; assigning the same number leaves the
                // colors and blinking as they are.
                if (m_Value != value)
                {
                    m_Value = value;
                    this.UpdateState();
                }
            }
        }
        #endregion

        private void m_Timer_Tick(object sender, System.EventArgs e)
        {
            bool bOn = false;
            bool bParentInvalidate = false;

            // In mode 0 the counter alternates 1, 0, so the first tick after UpdateState turns the
            // LED off and the next turns it on; at 400 ms per tick that is 400 ms off, 400 ms on.
            if (m_FlashMode == 0)
            {
                m_FlashCount = (m_FlashCount + 1) % 2;
                bOn = (m_FlashCount == 0);
                bParentInvalidate = true;
            }
            else
            {
                // In mode 1 the counter runs 1 to 7 and back to 0 at 200 ms per tick: off at 1 and
                // 3, on at 2, 4 and 0, and steps 5 to 7 change nothing, giving 200 ms off, 200 ms
                // on, 200 ms off and 800 ms on per cycle.
                m_FlashCount = (m_FlashCount + 1) % 8;
                switch (m_FlashCount)
                {
                    case 0:
                    case 2:
                    case 4:
                        bOn = true;
                        bParentInvalidate = true;
                        break;
                    case 1:
                    case 3:
                        bOn = false;
                        bParentInvalidate = true;
                        break;
                }
            }
            if (bParentInvalidate)
            {
                if (!bOn)
                {
                    m_Color = Color.FromArgb(200, 200, 200);
                    m_CenterColor = Color.FromArgb(160, 160, 160);

                    m_ColorGray = true;
                }
                else
                {
                    m_Color = m_CurrentColor;
                    m_CenterColor = m_CurrentCenterColor;

                    m_ColorGray = false;
                }
                // A grey LED drawn transparently paints nothing, so the parent has to repaint this
                // area to erase the previous colored frame.
                if (m_ColorGray && m_GrayTransparent && this.Parent != null)
                {
                    this.Parent.Invalidate(this.Bounds, true);
                }
                this.Invalidate();
            }
        }

        private void UpdateState()
        {
            if (m_Valid)
            {
                // Status bits: 0x80 enables blinking, 0x40 selects the pattern and the low four
                // bits choose the color; 0xC2 gives green in the 200 ms pattern, and 0x03 a steady
                // blue.
                m_FlashMode = ((m_Value & 0x40) == 0) ? 0 : 1;
                m_FlashFlag = ((m_Value & 0x80) != 0 ? true : false);
                m_ColorGray = false;
                switch ((m_Value & 0x0f))
                {
                    // Zero means off: light grey, with blinking forced off even if 0x80 is set.
                    case 0:
                        m_ColorGray = true;
                        m_Color = Color.FromArgb(220, 220, 220);
                        m_CenterColor = Color.FromArgb(160, 160, 160);
                        m_FlashFlag = false;
                        break;
                    case 1: // Yellow
                        m_Color = Color.FromArgb(230, 230, 0);
                        m_CenterColor = Color.FromArgb(175, 175, 0);
                        break;
                    case 2: // Green
                        m_Color = Color.FromArgb(0, 255, 0);
                        m_CenterColor = Color.FromArgb(0, 175, 0);
                        break;
                    case 3: // Blue
                        m_Color = Color.FromArgb(80, 80, 255);
                        m_CenterColor = Color.FromArgb(20, 20, 200);
                        break;
                    case 4: // White
                        m_Color = Color.FromArgb(255, 255, 255);
                        m_CenterColor = Color.FromArgb(200, 200, 200);
                        break;
                    // Every color code from 5 to 15 shows red.
                    default:
                        m_Color = Color.FromArgb(255, 0, 0);
                        m_CenterColor = Color.FromArgb(140, 0, 0);
                        break;
                }
            }
            else
            {
                m_ColorGray = true;
                m_FlashFlag = false;
                m_Color = Color.FromArgb(200, 200, 200);
                m_CenterColor = Color.FromArgb(160, 160, 160);
            }
            // Restarting at step 0 shows the new colors first; the first tick then turns them off.
            m_FlashCount = 0;
            if (m_FlashFlag)
            {
                if (m_Timer == null)
                {
                    m_Timer = new System.Windows.Forms.Timer();
                    m_Timer.Tick += new System.EventHandler(this.m_Timer_Tick);
                }
                if (m_FlashMode == 0)
                {
                    m_Timer.Interval = 400;
                }
                else
                {
                    m_Timer.Interval = 200;
                }
                m_Timer.Enabled = true;
            }
            else if (m_Timer != null)
            {
                m_Timer.Enabled = false;
            }
            // && binds tighter than ||, so this covers the transparent grey state and any invalid
            // state, the two cases where OnPaint draws nothing and the parent's background must be
            // repainted.
            if (m_ColorGray && m_GrayTransparent || !m_Valid)
            {
                if (this.Parent != null)
                {
                    this.Parent.Invalidate(this.Bounds, true);
                }
            }
            // The decoded colors are stored so the blink timer can bring them back after grey
            // ticks.
            m_CurrentColor = m_Color;
            m_CurrentCenterColor = m_CenterColor;
            this.Invalidate();
        }

        private void DrawLED(Graphics graphic)
        {
            int iWidth = this.Width;
            int iHeight = this.Height;
            int iRadius = 0;
            int iOffset = 0;
            Rectangle rectangle;
            int iTempValue = 0;

            if (m_Rectangular)
            {
                // Width and height are reduced by one so the outline drawn with DrawRectangle
                // stays inside the client area.
                rectangle = new Rectangle(0, 0, iWidth - 1, iHeight - 1);
            }
            else
            {
                // A round LED uses the shorter side; iRadius, used as the ellipse's width and
                // height, is 94 percent of it and the offset 3 percent, so a 20 by 30 control gets
                // iRadius 18, offset 0 and a 17 by 17 ellipse.
                if (iWidth > iHeight)
                {
                    iTempValue = iHeight;
                }
                else
                {
                    iTempValue = iWidth;
                }
                iRadius = (int)(0.94 * iTempValue);
                iOffset = (int)(0.03 * iTempValue);

                rectangle = new Rectangle(0, 0, iRadius - 1, iRadius - 1);
                rectangle.Offset(iOffset, iOffset);
            }

            if (this.Enabled)
            {
                if (m_GradientFill)
                {
                    System.Drawing.Drawing2D.GraphicsPath gPath = new System.Drawing.Drawing2D.GraphicsPath();
                    System.Drawing.Drawing2D.PathGradientBrush pgBrush = null;

                    if (m_Rectangular)
                    {
                        gPath.AddRectangle(rectangle);
                    }
                    else
                    {
                        gPath.AddEllipse(rectangle);
                    }
                    pgBrush = new System.Drawing.Drawing2D.PathGradientBrush(gPath);
                    // m_Color fills the center and m_CenterColor the outer edge;
                    // SetSigmaBellShape(1, 1) gives a bell-shaped falloff that peaks at full
                    // strength at the center point.
                    pgBrush.SurroundColors = new Color[] { m_CenterColor };
                    pgBrush.CenterColor = m_Color;
                    if (m_Rectangular)
                    {
                        // Integer division, so for odd sizes the center is rounded down.
                        pgBrush.CenterPoint = new PointF((float)(iWidth / 2), (float)(iHeight / 2));
                    }
                    else
                    {
                        pgBrush.CenterPoint = new PointF(iOffset + iRadius / 2, iOffset + iRadius / 2);
                    }
                    pgBrush.SetSigmaBellShape(1, 1);
                    graphic.FillPath(pgBrush, gPath);
                    pgBrush.Dispose();
                    pgBrush = null;
                    gPath.Dispose();
                    gPath = null;
                }
                else
                {
                    System.Drawing.Brush brush = new SolidBrush(m_Color);
                    if (m_Rectangular)
                    {
                        graphic.FillRectangle(brush, rectangle);
                    }
                    else
                    {
                        graphic.FillEllipse(brush, rectangle);
                    }
                    brush.Dispose();
                    brush = null;
                }
            }
            else
            {
                // A disabled LED is filled with the back color instead of a status color, keeping
                // only the outline when DrawBorder is on.
                System.Drawing.Brush brush = new SolidBrush(this.BackColor);
                if (m_Rectangular)
                {
                    graphic.FillRectangle(brush, rectangle);
                }
                else
                {
                    graphic.FillEllipse(brush, rectangle);
                }
                brush.Dispose();
                brush = null;
            }
            if (m_DrawBorder)
            {
                Pen pen = new Pen(Color.Black);
                if (m_Rectangular)
                {
                    graphic.DrawRectangle(pen, rectangle);
                }
                else
                {
                    graphic.DrawEllipse(pen, rectangle);
                }
                pen.Dispose();
                pen = null;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x20 is the Win32 WS_EX_TRANSPARENT extended style, which paints this window
                // after the siblings beneath it so they show through wherever it draws nothing.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphic = e.Graphics;
            if (m_Valid)
            {
                // Drawing is skipped while invalid or while grey with GrayTransparent, leaving the
                // parent's pixels visible.
                if (!m_ColorGray || !m_GrayTransparent)
                {
                    this.DrawLED(graphic);
                }
            }
            base.OnPaint(e);
        }

        #region Interface IXPObserverCallback
        void CWGenericSDKModule.IXPObserverCallback.OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
        {
            // Updates arriving off the UI thread are queued onto it with BeginInvoke without
            // waiting for them; a disposed control ignores updates.
            if (!this.IsDisposed)
            {
                if (this.InvokeRequired)
                {
                    DoOnUpdateDelegate theDelegate = new DoOnUpdateDelegate(DoOnUpdate);
                    this.BeginInvoke(theDelegate, new object[] { iVariable, enObserver, newValue });
                }
                else
                {
                    DoOnUpdate(iVariable, enObserver, newValue);
                }
            }
        }
        #endregion

        private delegate void DoOnUpdateDelegate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue);
        private void DoOnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
        {
            bool bChanged = false;

            switch (enObserver)
            {
                case enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValue:
                    // An unchanged value triggers no redraw.
                    if (m_Value != System.Convert.ToInt32(newValue))
                    {
                        m_Value = System.Convert.ToInt32(newValue);
                        bChanged = true;
                    }
                    break;
                case enumSDKStdAttributeObserver.enumSDKStdAttributeObserverValueValid:
                    // A validity update always rebuilds the state, even if the flag did not
                    // change.
                    m_Valid = (bool)newValue;
                    bChanged = true;
                    break;
            }
            if (bChanged)
            {
                this.UpdateState();
            }
        }
    }
}
