/*
 * Draws a single text string in a fixed colour and font inside a rectangle whose position comes
 * from the x and y passed to Draw and whose size is set at construction. Horizontal and vertical
 * alignment apply only when the second constructor supplies them.
 */
using System.Runtime.InteropServices;
using System.Drawing;

using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Xml.Serialization;

using SELBERO.DTM.General;
using SELBERO.GraphicEditor.Interfaces;

namespace SELBERO.PF.VDM2000.General
{
    [ComVisible(false)]
    public class ChartText : ChartBaseElement
    {
        private string m_Text = "";
        private Color m_Color = Color.Empty;
        private Font m_Font;
        /// <summary>
        /// Null unless the alignment constructor was used; Draw then falls back to the default
        /// DrawString layout.
        /// </summary>
        private StringFormat m_StringFormat;

        public ChartText(int x, int y, int width, int height, string text, Color color, Font font, enumChartElementAlignment chartelementalignment)
            : base(x, y)
        {
            m_Text = text;
            m_Color = color;
            m_Width = width;
            m_Height = height;
            m_Font = font;
            ChartElementAlignment = chartelementalignment;
        }

        public ChartText(int x, int y, int width, int height, string text, Color color, Font font, enumChartElementAlignment chartelementalignment,
            StringAlignment horizontolalign, StringAlignment verticalalignment)
            : this(x, y, width, height, text, color, font, chartelementalignment)
        {
            m_StringFormat = new StringFormat();
            m_StringFormat.Alignment = horizontolalign;
            m_StringFormat.LineAlignment = verticalalignment;
        }

        /// <summary>
        /// Drops the reference to the Font without disposing it; the Font came from the
        /// constructor's caller.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            m_Font = null;
            return true;
        }

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public Color Color
        {
            get { return m_Color; }
        }
        public Font Font
        {
            get { return m_Font; }
        }

        protected override void Draw(IModelDisplayArea area, Graphics gr, int x, int y)
        {
            // Null or empty text draws nothing, so no brush is created.
            if (!string.IsNullOrEmpty(m_Text))
            {
                using (Brush b = new SolidBrush(m_Color))
                {
                    if (m_StringFormat == null)
                    {
                        // Text that does not fit the rectangle is clipped to it.
                        gr.DrawString(m_Text, m_Font, b,
                            new RectangleF(x, y, m_Width, m_Height));
                    }
                    else
                    {
                        gr.DrawString(m_Text, m_Font, b,
                            new RectangleF(x, y, m_Width, m_Height),
                            m_StringFormat);
                    }
                }
            }
        }
    }
}
