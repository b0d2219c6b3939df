using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SELBERO.GraphicEditor
{
    /// <summary>
    /// The rubber band dragged with the mouse, in control pixels.
    /// </summary>
    internal class SelectionRectangle
    {
        private Point m_Start;
        private Point m_End;

        public SelectionRectangle(Point mousedownpoint)
        {
            m_Start = mousedownpoint;
            m_End = mousedownpoint;
        }

        public void SetMousePoint(Point mousepoint)
        {
            m_End = mousepoint;
        }

        /// <summary>
        /// The dragged rectangle, or Rectangle.Empty while the mouse has moved less than the
        /// system drag size from the press (a click).
        /// </summary>
        public Rectangle ScreenRect()
        {
            Size drag = SystemInformation.DragSize;
            if (Math.Abs(m_End.X - m_Start.X) < drag.Width && Math.Abs(m_End.Y - m_Start.Y) < drag.Height)
            {
                return Rectangle.Empty;
            }
            return Rectangle.FromLTRB(Math.Min(m_Start.X, m_End.X), Math.Min(m_Start.Y, m_End.Y), Math.Max(m_Start.X, m_End.X), Math.Max(m_Start.Y, m_End.Y));
        }

        /// <summary>
        /// Dragged from right to left: an object is hit when any part of it is inside. From left to
        /// right it must lie wholly inside.
        /// </summary>
        public bool AnyPoint()
        {
            return m_End.X < m_Start.X;
        }

        /// <summary>
        /// Draws the band, dashed when AnyPoint applies.
        /// </summary>
        public void DrawSelection(Graphics graphics)
        {
            Rectangle rect = ScreenRect();
            if (rect != Rectangle.Empty)
            {
                using (Pen pen = new Pen(AnyPoint() ? Color.Green : Color.Blue))
                {
                    if (AnyPoint())
                    {
                        pen.DashStyle = DashStyle.Dash;
                    }
                    graphics.DrawRectangle(pen, rect);
                }
            }
        }
    }
}
