using System.Collections.Generic;
using System.Drawing;
using SELBERO.GraphicEditor.DrawTools;
using SELBERO.GraphicEditor.Utils;

namespace SELBERO.GraphicEditor
{
    /// <summary>
    /// Moves the selected objects in the move command: the first press picks the base point, a
    /// preview of copies follows the mouse, the second press moves the objects by the distance
    /// from the base point.
    /// </summary>
    internal class MoveHelper
    {
        private GraphicEditor m_Editor;
        /// <summary>
        /// Moved copies shown while a move is in progress; null when none is.
        /// </summary>
        private List<DrawObjectBase> m_Copies;
        private UnitPoint m_BasePoint;
        private UnitPoint m_LastPoint;

        public MoveHelper(GraphicEditor editor)
        {
            m_Editor = editor;
        }

        public bool IsEmpty
        {
            get { return m_Copies == null; }
        }

        public void HandleMouseDownForMove(UnitPoint point, SnapPointBase snappoint)
        {
            if (snappoint != null)
            {
                point = snappoint.SnapPoint;
            }
            if (m_Copies == null)
            {
                if (m_Editor.Model.SelectedCount > 0)
                {
                    m_Copies = new List<DrawObjectBase>();
                    foreach (DrawObjectBase item in m_Editor.Model.SelectedObjects)
                    {
                        m_Copies.Add(item.Clone());
                    }
                    m_BasePoint = point;
                    m_LastPoint = point;
                }
            }
            else
            {
                UnitPoint offset = new UnitPoint(point.X - m_BasePoint.X, point.Y - m_BasePoint.Y);
                foreach (DrawObjectBase item in m_Editor.Model.SelectedObjects)
                {
                    item.Move(offset);
                }
                m_Copies = null;
                m_Editor.DoInvalidate();
            }
        }

        /// <summary>
        /// Moves the preview to the mouse. False when no move is in progress.
        /// </summary>
        public bool HandleMouseMoveForMove(UnitPoint point)
        {
            if (m_Copies == null)
            {
                return false;
            }
            UnitPoint offset = new UnitPoint(point.X - m_LastPoint.X, point.Y - m_LastPoint.Y);
            foreach (DrawObjectBase item in m_Copies)
            {
                item.Move(offset);
            }
            m_LastPoint = point;
            return true;
        }

        public void HandleCancelMove()
        {
            m_Copies = null;
        }

        public void DrawObjects(GraphicEditor canvas, Graphics graphics, RectangleF unitrect)
        {
            if (m_Copies != null)
            {
                foreach (DrawObjectBase item in m_Copies)
                {
                    item.DrawObject(canvas, graphics, unitrect);
                }
            }
        }
    }
}
