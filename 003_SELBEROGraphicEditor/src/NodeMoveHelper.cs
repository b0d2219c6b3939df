using System.Collections.Generic;
using System.Windows.Forms;
using SELBERO.GraphicEditor.DrawTools;
using SELBERO.GraphicEditor.Utils;

namespace SELBERO.GraphicEditor
{
    /// <summary>
    /// Corner editing of the selected drawing objects. A press on a corner selects it (Shift adds
    /// the corner under the mouse, Ctrl toggles it) and a drag moves all selected corners; on
    /// release the change is committed to the undo buffer. A rubber band selects the corners
    /// inside it, Delete removes the selected corners and Escape during a drag cancels it. An
    /// object left without corners is removed from its layer.
    /// </summary>
    internal class NodeMoveHelper
    {
        private GraphicEditor m_Editor;
        /// <summary>
        /// Corner selection, one entry per object that has selected corners.
        /// </summary>
        private List<NodePointBase> m_Nodes = new List<NodePointBase>();
        private bool m_Dragging;
        /// <summary>
        /// The drag has moved the corners away from the press point, so there is a change to
        /// commit.
        /// </summary>
        private bool m_Moved;
        private UnitPoint m_MouseDownPoint = UnitPoint.Empty;

        public NodeMoveHelper(GraphicEditor editor)
        {
            m_Editor = editor;
        }

        /// <summary>
        /// True when the press changed the corner selection or started a drag.
        /// </summary>
        public bool OnMouseDown(MouseEventArgs e, UnitPoint point)
        {
            bool handled = false;
            if (e.Button == MouseButtons.Left && m_Editor.Model != null)
            {
                Keys modifiers = Control.ModifierKeys;
                if (modifiers == Keys.Shift || modifiers == Keys.Control)
                {
                    foreach (DrawObjectBase item in m_Editor.Model.SelectedObjects)
                    {
                        NodePointBase node = FindNode(item);
                        if (node == null)
                        {
                            node = item.NodePoint(m_Editor, point, null);
                            if (node != null)
                            {
                                m_Nodes.Add(node);
                                handled = true;
                            }
                        }
                        else if (modifiers == Keys.Control && node.IsSelectedPoint(m_Editor, point))
                        {
                            bool selectionempty;
                            if (node.RemoveFromSelection(m_Editor, point, out selectionempty))
                            {
                                handled = true;
                                if (selectionempty)
                                {
                                    m_Nodes.Remove(node);
                                }
                            }
                        }
                        else if (node.AddToSelection(m_Editor, point))
                        {
                            handled = true;
                        }
                    }
                }
                else
                {
                    // A press on a selected corner drags the whole selection; anywhere else the
                    // corner under the mouse, if any, replaces it.
                    if (!m_Nodes.Exists(n => n.IsSelectedPoint(m_Editor, point)))
                    {
                        handled = m_Nodes.Count > 0;
                        ClearNodes();
                        foreach (DrawObjectBase item in m_Editor.Model.SelectedObjects)
                        {
                            NodePointBase node = item.NodePoint(m_Editor, point, null);
                            if (node != null)
                            {
                                m_Nodes.Add(node);
                            }
                        }
                    }
                    if (m_Nodes.Count > 0)
                    {
                        foreach (NodePointBase node in m_Nodes)
                        {
                            node.OnMouseDown(e, point);
                        }
                        m_Dragging = true;
                        m_Moved = false;
                        m_MouseDownPoint = point;
                        handled = true;
                    }
                }
            }
            return handled;
        }

        /// <summary>
        /// True while the move drags corners.
        /// </summary>
        public bool OnMouseMove(MouseEventArgs e, UnitPoint point)
        {
            if (!m_Dragging || e.Button != MouseButtons.Left)
            {
                return false;
            }
            if (point != m_MouseDownPoint)
            {
                m_Moved = true;
            }
            foreach (NodePointBase node in m_Nodes)
            {
                node.OnMouseMove(e, point);
            }
            return true;
        }

        /// <summary>
        /// Ends a drag (committing a change), or selects the corners inside the rubber band.
        /// </summary>
        public bool OnMouseUp(MouseEventArgs e, UnitPoint point, UnitRectangle selection)
        {
            bool handled = false;
            if (m_Dragging)
            {
                CommitDrag(false);
                handled = true;
            }
            else if (selection != null && e.Button == MouseButtons.Left && m_Editor.Model != null)
            {
                ClearNodes();
                foreach (DrawObjectBase item in m_Editor.Model.SelectedObjects)
                {
                    NodePointBase node = item.NodePoint(m_Editor, point, selection);
                    if (node != null)
                    {
                        m_Nodes.Add(node);
                    }
                }
                handled = true;
            }
            return handled;
        }

        public void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    if (!m_Dragging)
                    {
                        List<NodePointBase> done = new List<NodePointBase>();
                        foreach (NodePointBase node in m_Nodes)
                        {
                            // A deletion that would leave an invalid outline changes nothing and
                            // keeps the corners selected.
                            if (node.DeleteSelectedNodes(m_Editor))
                            {
                                node.Finish(m_Editor, true);
                                done.Add(node);
                            }
                        }
                        if (done.Count > 0)
                        {
                            m_Nodes.RemoveAll(n => done.Contains(n));
                            RemoveDeletedObjects(done);
                            e.Handled = true;
                        }
                    }
                    break;
                case Keys.Escape:
                    if (m_Dragging)
                    {
                        CancelMove();
                        e.Handled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Commits a drag still in progress; with resetpoints the corner selection is dropped too.
        /// </summary>
        public void FinishMove(bool resetpoints)
        {
            if (m_Dragging)
            {
                CommitDrag(resetpoints);
            }
            if (resetpoints)
            {
                ClearNodes();
            }
        }

        /// <summary>
        /// Takes back a drag still in progress and drops the corner selection.
        /// </summary>
        public void CancelMove()
        {
            m_Dragging = false;
            m_Moved = false;
            ClearNodes();
        }

        private void CommitDrag(bool resetpoints)
        {
            if (m_Moved)
            {
                foreach (NodePointBase node in m_Nodes)
                {
                    node.Finish(m_Editor, resetpoints);
                }
                RemoveDeletedObjects(m_Nodes);
            }
            m_Dragging = false;
            m_Moved = false;
        }

        /// <summary>
        /// Cancel restores each object's points as of its last commit, i.e. it drops pending
        /// changes and the corner selection.
        /// </summary>
        private void ClearNodes()
        {
            foreach (NodePointBase node in m_Nodes)
            {
                node.Cancel();
            }
            m_Nodes.Clear();
        }

        private NodePointBase FindNode(DrawObjectBase drawobject)
        {
            return m_Nodes.Find(n => n.DrawObject == drawobject);
        }

        /// <summary>
        /// Objects left without corners are removed from their layers; their undo entry was
        /// recorded by the node's Finish.
        /// </summary>
        private void RemoveDeletedObjects(List<NodePointBase> nodes)
        {
            List<DrawObjectBase> deleted = new List<DrawObjectBase>();
            foreach (NodePointBase node in nodes)
            {
                if (node.DrawObject.IsDeleted())
                {
                    deleted.Add(node.DrawObject);
                }
            }
            if (deleted.Count > 0)
            {
                m_Editor.Model.DeleteObjects(deleted, false);
                m_Nodes.RemoveAll(n => deleted.Contains(n.DrawObject));
            }
        }
    }
}
