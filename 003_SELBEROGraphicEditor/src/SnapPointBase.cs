using System.Drawing;

namespace SELBERO.GraphicEditor {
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
