using System.Drawing;

namespace SELBERO.GraphicEditor {
    /// <summary>
    /// A point the mouse position is caught at. It is drawn in model units, under the view
    /// transform.
    /// </summary>
    public abstract class SnapPointBase {
        private SELBERO.GraphicEditor.Utils.UnitPoint m_SnapPoint;

        protected SnapPointBase(GraphicEditor canvas, DrawTools.DrawObjectBase owner, SELBERO.GraphicEditor.Utils.UnitPoint snappoint) {
            m_SnapPoint = snappoint;
        }

        /// <summary>
        /// The position the mouse is caught at.
        /// </summary>
        public SELBERO.GraphicEditor.Utils.UnitPoint SnapPoint {
            get { return m_SnapPoint; }
        }

        public abstract void Draw(GraphicEditor canvas, Graphics graphics);

        /// <summary>
        /// Draws a square marker of 9 pixels at the snap point, whatever the zoom.
        /// </summary>
        protected void DrawPoint(GraphicEditor canvas, Graphics graphics, Pen pen, Brush brush) {
            float size = (float)canvas.ToUnit(4f);
            RectangleF r = new RectangleF(m_SnapPoint.Point.X, m_SnapPoint.Point.Y, 0, 0);
            r.Inflate(size, size);
            graphics.FillRectangle(brush, r);
            graphics.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
        }
    }

    /// <summary>
    /// A crossing of the snap grid.
    /// </summary>
    public class GridSnapPoint : SnapPointBase {
        public GridSnapPoint(GraphicEditor canvas, SELBERO.GraphicEditor.Utils.UnitPoint snappoint) : base(canvas, null, snappoint) { }
        public override void Draw(GraphicEditor canvas, Graphics graphics) {
            DrawPoint(canvas, graphics, Pens.Gray, Brushes.White);
        }
    }

    /// <summary>
    /// Represents a snap point.
    /// </summary>
    internal class CenterSnapPoint : SnapPointBase {
        public CenterSnapPoint(GraphicEditor canvas, DrawTools.DrawObjectBase owner, SELBERO.GraphicEditor.Utils.UnitPoint snappoint) : base(canvas, owner, snappoint) { }
        public override void Draw(GraphicEditor canvas, Graphics graphics) {
            // Pens.White and Brushes.YellowGreen are shared stock objects, so they must not be
            // disposed here.
            DrawPoint(canvas, graphics, Pens.White, Brushes.YellowGreen);
        }
    }

    /// <summary>
    /// Drawn exactly like the centre and tangent kinds, so only the class type tells these snap
    /// points apart.
    /// </summary>
    internal class PerpendicularSnapPoint : SnapPointBase {
        public PerpendicularSnapPoint(GraphicEditor canvas, DrawTools.DrawObjectBase owner, SELBERO.GraphicEditor.Utils.UnitPoint snappoint) : base(canvas, owner, snappoint) { }
        public override void Draw(GraphicEditor canvas, Graphics graphics) {
            DrawPoint(canvas, graphics, Pens.White, Brushes.YellowGreen);
        }
    }
    internal class TangentSnapPoint : SnapPointBase { 
        public TangentSnapPoint(GraphicEditor canvas, DrawTools.DrawObjectBase owner, SELBERO.GraphicEditor.Utils.UnitPoint snappoint) : base(canvas, owner, snappoint) { }
        public override void Draw(GraphicEditor canvas, Graphics graphics) {
            DrawPoint(canvas, graphics, Pens.White, Brushes.YellowGreen);
        }
    }


}
