/*
 * Keeps one layer's list of draw objects, draws them in list order, and answers snapping with the
 * first object that produces a snap point. It raises DataChanged when objects are added or
 * removed, and when any added object raises its own DataChanged, because AddObject hooks each
 * object to DrawObject_DataChanged. DeleteObjects and ClearObjects unhook objects again.
 * DeleteObject can skip the notification, so a caller can batch removals and notify once. Objects
 * hands out a copy, so callers cannot change the internal list. Dispose sets the list to null.
 */
#region Using derictives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.GraphicEditor.DrawTools;
using SELBERO.GraphicEditor.Utils;

#endregion

namespace SELBERO.GraphicEditor.Layers
{
    /// <summary>
    /// Drawing layer
    /// </summary>
    public class DrawingLayer : BaseLayer
    {
        /// <summary>
        /// Set once in the constructor and never changed afterwards.
        /// </summary>
        public readonly int SortId;
        float m_Width;
        List<DrawObjectBase> m_Objects;

        /// <summary>
        /// Color and Width are assigned through their properties, so an empty list, a color and a
        /// width are in place before any call that uses them.
        /// </summary>
        public DrawingLayer(int sortid, string id, string name, Color color, float width)
            : base(id, name)
        {
            SortId = sortid;

            // create objects
            m_Objects = new List<DrawObjectBase>();

            // set initial values
            this.Color = color;
            this.Width = width;
        }

        #region Events
        /// <summary>
        /// Notify layer data changed
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Raises the event with empty arguments only when at least one handler is attached; with
        /// no subscribers nothing happens.
        /// </summary>
        protected void OnDataChanged()
        {
            if (DataChanged != null)
                DataChanged(this, new EventArgs());
        }

        #endregion

        #region Drawing
        /// <summary>
        /// Draw the layer objects
        /// </summary>
        /// <param name="canvas">owner editor</param>
        /// <param name="graphics">graphics</param>
        /// <param name="unitrect">draw rectangle</param>
        protected override void Draw(
            GraphicEditor canvas,
            Graphics graphics,
            RectangleF unitrect)
        {
            // Paired with EndTrack below under the same trace key, so the painting of the whole
            // layer is measured as one span.
            CommonTools.Tracing.StartTrack(Consts.TracePaint);

            int painted = 0;
            // Objects are painted in list order, so an object added later is drawn over earlier
            // ones where they overlap.
            foreach(DrawObjectBase obj in m_Objects)
            {
                // we already check if is the rectangle is visible. so don't to it again, 
                // paint always
                obj.DrawObject(canvas, graphics, unitrect, true);
                painted++;
                if (painted > 1)
                    painted = 1;
            }

            // Logs the layer id and the object count once per paint.
            CommonTools.Tracing.EndTrack(Consts.TracePaint, "Draw Layer {0}, ObjCount {1}, Painted ObjCount {2}", 
                this.Id, m_Objects.Count, painted);
        }

        #endregion

        #region Manipulate Objects
        /// <summary>
        /// Add an object to layer
        /// </summary>
        /// <param name="drawobject">draw obj</param>
        /// <returns>true on success</returns>
        public bool AddObject(DrawObjectBase drawobject)
        {
            bool result = false;
            // Contains compares with Equals, so adding an object that is already present returns
            // false and changes nothing, and the handler is not attached twice.
            if (!m_Objects.Contains(drawobject))
            {
                // Subscribing here makes later edits to the object raise the layer's own
                // DataChanged through DrawObject_DataChanged.
                drawobject.DataChanged += new System.EventHandler(DrawObject_DataChanged);
                // The object records this layer as its owner before it joins the list.
                drawobject.Layer = this;
                m_Objects.Add(drawobject);
                OnDataChanged();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Delete an object from layer's objects list
        /// </summary>
        /// <param name="drawobject">object to delete</param>
        /// <param name="suppresschange">suppress change notification</param>
        /// <returns>true on success</returns>
        public bool DeleteObject(DrawObjectBase drawobject, bool suppresschange)
        {
            bool result = false;
            // An object that is not in the list leaves the layer unchanged and returns false, with
            // no notification.
            if (m_Objects.Contains(drawobject))
            {
                m_Objects.Remove(drawobject);

                // With suppresschange true the object is removed silently, and the caller is
                // expected to raise the change itself.
                if (!suppresschange)
                    OnDataChanged();

                result = true;
            }
            return result;
        }

        /// <summary>
        /// Forwards any change in a contained object as a change of the whole layer.
        /// </summary>
        private void DrawObject_DataChanged(object sender, System.EventArgs e)
        {
            OnDataChanged();
        }

        /// <summary>
        /// Delete objects
        /// </summary>
        /// <param name="objects">objects to delete</param>
        /// <returns>objects deleted. On failed return null</returns>
        public List<DrawObjectBase> DeleteObjects(IEnumerable<DrawObjectBase> objects)
        {
            // delete objects
            List<DrawObjectBase> objectnotexist = new List<DrawObjectBase>();
            // Objects that are not in this layer are skipped without error; only the ones actually
            // removed are collected in objectnotexist and unhooked.
            foreach (DrawObjectBase obj in objects)
            {
                if (m_Objects.Contains(obj))
                {
                    objectnotexist.Add(obj);
                    m_Objects.Remove(obj);
                    obj.DataChanged -= new System.EventHandler(DrawObject_DataChanged);
                }
            }

            // One notification covers the whole batch. Example: deleting a, b and x, where x is
            // not in the layer, returns [a, b] and raises DataChanged once; deleting only x
            // returns null and raises nothing.
            if (objectnotexist.Count > 0)
                OnDataChanged();
            else
                objectnotexist = null;

            return objectnotexist;
        }

        /// <summary>
        /// Clear all objects in layer
        /// </summary>
        public void ClearObjects()
        {
            // Clearing an empty layer raises no notification.
            if (m_Objects.Count > 0)
            {
                foreach (DrawObjectBase obj in m_Objects)
                {
                    obj.DataChanged -= new System.EventHandler(DrawObject_DataChanged);
                }

                // A new list replaces the old one rather than emptying it.
                m_Objects = new List<DrawObjectBase>();
                OnDataChanged();
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Number of Objects
        /// </summary>
        public int Count
        {
            // Reflects the live list, so it changes right after any add or delete.
            get
            {
                return m_Objects.Count;
            }
        }

        /// <summary>
        /// Width is stored exactly as given; no range or sign is enforced.
        /// </summary>
        [
        XmlSerializable
        ]
        public float Width
        {
            get
            {
                return m_Width;
            }
            set
            {
                m_Width = value;
            }
        }

        public ReadOnlyCollection<DrawObjectBase> Objects
        {
            get
            {
                // Copying the list first means the returned snapshot does not follow later adds or
                // deletes, and it cannot be used to change the layer.
                return new List<DrawObjectBase>(m_Objects).AsReadOnly();
            }
        }
        #endregion

        #region Snapping

        /// <summary>
        /// Stops at the first object, in list order, that returns a snap point, so later objects
        /// are never asked. An empty layer, or one where no object snaps, returns null.
        /// </summary>
        public override SnapPointBase SnapPoint(GraphicEditor canvas, UnitPoint point, List<DrawObjectBase> otherobj)
        {
            SnapPointBase snappoint = null;
            // test all objects for snapping
            foreach (DrawObjectBase obj in m_Objects)
            {
                snappoint = obj.SnapPoint(canvas, point, otherobj, null, null);
                if (snappoint != null)
                    break;
            }
            return snappoint;
        }
        #endregion
        #region Dispose

        /// <summary>
        /// Returning true lets BaseClass.Dispose suppress finalization.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            // release all objects
            m_Objects = null;

            return true;
        }
        #endregion
    }
}
