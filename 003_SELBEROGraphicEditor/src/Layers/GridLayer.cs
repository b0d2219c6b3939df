/*
 * Holds grid settings (spacing, minimum size, and dots or lines style) and snaps points to the
 * grid. Its Draw override renders nothing. SnapPoint rounds a point to the nearest grid
 * intersection and returns it only when the layer is enabled and the intersection lies within a
 * tolerance that editor.ToUnit derives from 6.
 */
using System;
using System.Drawing;
using SELBERO.GraphicEditor.Utils;

namespace SELBERO.GraphicEditor.Layers
{
    /// <summary>
    /// Unit Grid
    /// </summary>
    public class GridLayer : BaseLayer
    {
        public enum eStyle
        {
            Dots = 0,
            Lines = 1,
        }

        /// <summary>
        /// This public field and the Spacing property share one value, which defaults to 1 by 1
        /// units.
        /// </summary>
        public System.Drawing.SizeF m_spacing = new System.Drawing.SizeF(1f, 1f);
        private int m_minSize = 15;
        private eStyle m_gridStyle = eStyle.Lines;

        public GridLayer():base("grid", "grid")
        {
            this.Color = Color.FromArgb(50, Color.Gray);
        }

        [
        XmlSerializable
        ]
        public System.Drawing.SizeF Spacing
        {
            get { return m_spacing; }
            set { m_spacing = value; }
        }

        [
        XmlSerializable
        ]
        public int MinSize
        {
            get { return m_minSize; }
            set { m_minSize = value; }
        }

        [
        XmlSerializable
        ]
        public eStyle GridStyle
        {
            get { return m_gridStyle; }
            set { m_gridStyle = value; }
        }

        protected override void Draw(GraphicEditor editor, Graphics graphics, RectangleF unitrect)
        {
        }

        #region Snapping

        /// <summary>
        /// Get the grid snap point
        /// </summary>
        /// <param name="editor">editor</param>
        /// <param name="point">point to snap</param>
        /// <param name="otherobj">other obj</param>
        /// <returns>result</returns>
        public override SnapPointBase SnapPoint(GraphicEditor editor, UnitPoint point, 
            System.Collections.Generic.List<DrawTools.DrawObjectBase> otherobj)
        {
            SnapPointBase snappoint = null;
            // A disabled grid never snaps and returns null.
            if (Enabled)
            {
                UnitPoint gridpoint = new UnitPoint();
                float xdist = Spacing.Width;
                float ydist = Spacing.Height;

                // Math.Round on a double rounds midpoints to even. With spacing 1, 2.3 gives 2,
                // 2.6 gives 3, 2.5 gives 2 and 3.5 gives 4. A zero spacing makes the result NaN,
                // the comparisons below then fail, and null is returned.
                gridpoint.X = (float)Math.Round(point.X / xdist) * xdist;
                gridpoint.Y = (float)Math.Round(point.Y / ydist) * ydist;

                double maxdiff = editor.ToUnit(6f);

                // Both axes must lie within maxdiff, inclusive, so the catch area is a square
                // around the point, not a circle. Example: with maxdiff 0.5 and spacing 1, point
                // (2.3, 4.8) rounds to (2, 5). The offsets 0.3 and 0.2 are both within 0.5, so it
                // snaps.
                if (gridpoint.X >= point.X - maxdiff && gridpoint.X <= point.X + maxdiff)
                {
                    if (gridpoint.Y >= point.Y - maxdiff && gridpoint.Y <= point.Y + maxdiff)
                    {
                        // The returned snap point carries the rounded grid position, not the
                        // original point.
                        snappoint = new GridSnapPoint(editor, gridpoint);
                    }
                }
            }
            return snappoint;
        }
        #endregion

        /// <summary>
        /// Returning true lets BaseClass.Dispose suppress finalization.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            return true;
        }
    }
}
