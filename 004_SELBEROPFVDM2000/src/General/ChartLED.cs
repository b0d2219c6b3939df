  /*
   * Draws a lamp as a circle or rectangle filled with a radial gradient or a solid colour,
   * optionally bordered, plus a centred caption. Setting ColorValue turns a number into a pair of
   * colours, a bright centre and a darker edge, and records whether the lamp is in its grey state.
   * Draw only reads the stored colours and flags, so ColorValue must be set before drawing to show
   * anything other than the initial grey. The caption is drawn in the element's whole box, whether
   * or not the lamp body is painted.
   */
  using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SELBERO.PF.VDM2000.General
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ChartLED : ChartBaseElement
    {
        /// <summary>
        /// When non-zero, this value replaces any non-zero ColorValue in the colour choice, while
        /// the ColorValue getter still returns the raw value.
        /// </summary>
        private int m_FixColor;
        private int m_ColorValue;
        private string m_Text = "";
        private System.Drawing.Color m_TextColor = Color.Empty;
        private System.Drawing.Font m_Font;
        private System.Drawing.StringFormat m_StringFormat;
        /// <summary>
        /// Initial colours used until ColorValue is first assigned.
        /// </summary>
        private System.Drawing.Color m_Color = Color.FromArgb(200, 200, 200);
        private System.Drawing.Color m_CenterColor = Color.FromArgb(160, 160, 160);
        /// <summary>
        /// True for colour code 0; together with m_GrayTransparent it lets Draw leave out the lamp
        /// body.
        /// </summary>
        private bool m_ColorGray = true;
        private bool m_GrayTransparent;
        private bool m_Rectangular;
        private bool m_GradientFill = true;
        private bool m_DrawBorder;
        /// <summary>
        /// Width and height set the box used for both the lamp and the caption; the colour and font
        /// passed in apply to the caption only.
        /// </summary>
        public ChartLED(int x, int y, int width, int height,string text, System.Drawing.Color color, System.Drawing.Font font, enumChartElementAlignment chartelementalignment) : base(x, y)
        {
            m_Text = text;
            m_TextColor = color;
            m_Width = width;
            m_Height = height;
            m_Font = font;
            ChartElementAlignment = chartelementalignment;
            m_StringFormat = new System.Drawing.StringFormat();
            m_StringFormat.Alignment = System.Drawing.StringAlignment.Center;
            m_StringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
       }
        protected override bool Dispose(bool disposing)
        {
            m_Font = null;
            return true;
        }
        public int ColorValue
        {
            get { return m_ColorValue; }
            set
            {
                m_ColorValue = value;
                // A code of 0 stays 0 even when a fixed colour is set, so the lamp can still go
                // grey.
                if ((m_FixColor != 0) && (m_ColorValue != 0))
                    value = m_FixColor;
                else
                    value = m_ColorValue;
                m_ColorGray = false;
                // Only the low four bits choose the colours, so 17 behaves like 1 and 32 like 0;
                // codes 5 to 15 all fall through to the default pair.
                switch ((value & 15))
                {
                    case 0:
                        m_ColorGray = true;
                        // The grey set by code 0 (220) is lighter than the initial 200 used before
                        // any ColorValue was set.
                        m_Color = Color.FromArgb(220, 220, 220);
                        m_CenterColor = Color.FromArgb(160, 160, 160);
                        break;
                    case 1:
                        m_Color = Color.FromArgb(230, 230, 0);
                        m_CenterColor = Color.FromArgb(175, 175, 0);
                        break;
                    case 2:
                        m_Color = Color.FromArgb(0, 255, 0);
                        m_CenterColor = Color.FromArgb(0, 175, 0);
                        break;
                    case 3:
                        m_Color = Color.FromArgb(80, 80, 255);
                        m_CenterColor = Color.FromArgb(20, 20, 200);
                        break;
                    case 4:
                        m_Color = Color.FromArgb(255, 255, 255);
                        m_CenterColor = Color.FromArgb(200, 200, 200);
                        break;
                    default:
                        m_Color = Color.FromArgb(255, 0, 0);
                        m_CenterColor = Color.FromArgb(140, 0, 0);
                        break;
                }
            }
        }
        public string Text { get { return m_Text; } set { m_Text = value; } }
        public System.Drawing.Color TextColor { get { return m_TextColor; } }
        public System.Drawing.Font Font { get { return m_Font; } }
        protected override void Draw(SELBERO.GraphicEditor.Interfaces.IModelDisplayArea area, System.Drawing.Graphics gr, int x, int y)
        {
            // The body is skipped only when the lamp is grey and grey is to be transparent; the
            // caption below is drawn in every case.
            if ((m_ColorGray == false) || (m_GrayTransparent == false))
            {
                int outdiameter;
                int outheight;
                int circlediameter = 0;
                int padding = 0;
                if (m_Rectangular)
                {
                    outdiameter = m_Width;
                    outheight = m_Height;
                }
                else
                {
                    int diameter = 0;
                    outdiameter = m_Width;
                    outheight = m_Height;
                    if (outdiameter > outheight)
                        diameter = outheight;
                    else
                        diameter = outdiameter;
                    // A round lamp uses the shorter side. The circle is 94% of it, with 3% padding
                    // to centre it, and both values are truncated. A 40x30 box gives diameter 30,
                    // circle 28 and padding 0 (0.9 truncated).
                    circlediameter = (int)(0.94 * diameter);
                    padding = (int)(0.03 * diameter);
                }
                // Size is reduced by 1 because DrawRectangle and DrawEllipse cover width+1 pixels,
                // so a border stays inside the box.
                System.Drawing.Rectangle rect;
                if (m_Rectangular)
                    rect = new System.Drawing.Rectangle(x, y, outdiameter - 1, outheight - 1);
                else
                {
                    rect = new System.Drawing.Rectangle(x, y, circlediameter - 1, circlediameter - 1);
                    rect.Offset(padding, padding);
                }
                if (m_GradientFill)
                {
                    GraphicsPath path = new GraphicsPath();
                    PathGradientBrush brush = null;
                    if (m_Rectangular)
                        path.AddRectangle(rect);
                    else
                        path.AddEllipse(rect);
                    brush = new PathGradientBrush(path);
                    // m_CenterColor is used as the surrounding edge colour, and m_Color as the
                    // colour at the centre point.
                    brush.SurroundColors = new Color[] { m_CenterColor };
                    brush.CenterColor = m_Color;
                    if (m_Rectangular)
                        brush.CenterPoint = new PointF(x + (outdiameter / 2), y + (outheight / 2));
                    else
                        brush.CenterPoint = new PointF(x + padding + (circlediameter / 2), y + padding + (circlediameter / 2));
                    // Bell-curve blend with full centre colour at the middle, giving a soft fade
                    // toward the edge colour.
                    brush.SetSigmaBellShape(1, 1);
                    gr.FillPath(brush, path);
                    brush.Dispose();
                    brush = null;
                    path.Dispose();
                    path = null;
                }
                else
                {
                    System.Drawing.Brush brush = new System.Drawing.SolidBrush(m_Color);
                    if (m_Rectangular)
                        gr.FillRectangle(brush, rect);
                    else
                        gr.FillEllipse(brush, rect);
                    brush.Dispose();
                    brush = null;
                }
                if (m_DrawBorder)
                {
                    System.Drawing.Pen pen = new Pen(System.Drawing.Color.Black);
                    if (m_Rectangular)
                        gr.DrawRectangle(pen, rect);
                    else
                        gr.DrawEllipse(pen, rect);
                    pen.Dispose();
                    pen = null;
                }
            }
            if (!String.IsNullOrEmpty(m_Text))
            {
                using (System.Drawing.Brush b = new System.Drawing.SolidBrush(m_TextColor))
                {
                    // The caption is centred in the full element box, moved one pixel up and left,
                    // regardless of the lamp's shape or padding.
                    gr.DrawString(m_Text, m_Font, b, new System.Drawing.RectangleF(x - 1, y - 1, m_Width, m_Height), m_StringFormat);
                }
            }
        }
    }
}
