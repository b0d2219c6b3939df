using System.Collections.Generic;
using SELBERO.GraphicEditor.DrawTools;
using SELBERO.GraphicEditor.Layers;
using SELBERO.GraphicEditor.Utils;

namespace SELBERO.GraphicEditor
{
    /// <summary>
    /// One recorded change in the undo buffer of the DataModel. A command is recorded after its
    /// change has been made; Undo takes it back, Redo makes it again.
    /// </summary>
    public abstract class EditCommandBase
    {
        internal abstract void Undo(DataModel model);
        internal abstract void Redo(DataModel model);
    }

    /// <summary>
    /// A drawing object was added to a layer.
    /// </summary>
    internal class EditCommandAdd : EditCommandBase
    {
        private DrawingLayer m_Layer;
        private DrawObjectBase m_Object;

        public EditCommandAdd(DrawingLayer layer, DrawObjectBase drawobject)
        {
            m_Layer = layer;
            m_Object = drawobject;
        }

        internal override void Undo(DataModel model)
        {
            model.RemoveSelectedObject(m_Object);
            m_Layer.DeleteObjects(new List<DrawObjectBase> { m_Object });
        }

        internal override void Redo(DataModel model)
        {
            m_Layer.AddObject(m_Object);
        }
    }

    /// <summary>
    /// Drawing objects were removed from their layers.
    /// </summary>
    internal class EditCommandRemove : EditCommandBase
    {
        private List<KeyValuePair<DrawingLayer, List<DrawObjectBase>>> m_Items = new List<KeyValuePair<DrawingLayer, List<DrawObjectBase>>>();

        public void AddLayerObjects(DrawingLayer layer, List<DrawObjectBase> objects)
        {
            m_Items.Add(new KeyValuePair<DrawingLayer, List<DrawObjectBase>>(layer, new List<DrawObjectBase>(objects)));
        }

        internal override void Undo(DataModel model)
        {
            foreach (var item in m_Items)
            {
                foreach (DrawObjectBase drawobject in item.Value)
                    item.Key.AddObject(drawobject);
            }
        }

        internal override void Redo(DataModel model)
        {
            foreach (var item in m_Items)
            {
                foreach (DrawObjectBase drawobject in item.Value)
                    model.RemoveSelectedObject(drawobject);
                item.Key.DeleteObjects(item.Value);
            }
        }
    }

    /// <summary>
    /// The corners of a polygon changed. Both lists are copied, so later edits of the polygon's
    /// list don't reach them.
    /// </summary>
    internal class EditCommandPolygonChange : EditCommandBase
    {
        private Polygon m_Polygon;
        private List<UnitPoint> m_OldPoints;
        private List<UnitPoint> m_NewPoints;

        public EditCommandPolygonChange(Polygon polygon, List<UnitPoint> oldpoints, List<UnitPoint> newpoints)
        {
            m_Polygon = polygon;
            m_OldPoints = new List<UnitPoint>(oldpoints);
            m_NewPoints = new List<UnitPoint>(newpoints);
        }

        internal override void Undo(DataModel model)
        {
            SetPoints(m_OldPoints);
        }

        internal override void Redo(DataModel model)
        {
            SetPoints(m_NewPoints);
        }

        private void SetPoints(List<UnitPoint> points)
        {
            // A polygon still being drawn holds a rubber-band point that follows the mouse; the
            // leave handling drops it, so the next mouse move doesn't remove a real corner.
            m_Polygon.OnMouseLeave(null);
            m_Polygon.PointList = new List<UnitPoint>(points);
        }
    }
}
