using System;
using System.Drawing;
using System.Xml;
using SELBERO.GraphicEditor.Utils;

namespace SELBERO.GraphicEditor.Layers
{
    /// <summary>
    /// Abstract base layer. All layers must derive from this base
    /// </summary>
    public abstract class BaseLayer : BaseClass, ISerialize
    {
        /// <summary>
        /// Fixed at construction and saved as the layer element's Id attribute. Name can be changed
        /// freely.
        /// </summary>
        public readonly string Id;
        public string Name;
        private bool m_Visible = true;
        private bool m_Enabled = true;
        /// <summary>
        /// Stays Color.Empty until a derived constructor or a caller assigns a colour.
        /// </summary>
        private Color m_Color = Color.Empty;

        /// <summary>
        /// C'tor
        /// </summary>
        /// <param name="id">Layer id</param>
        /// <param name="name">Layer name</param>
        public BaseLayer(string id, string name)
        {
            this.Id = id;
            this.Name = name;
        }


        /// <summary>
        /// Draw all objects
        /// </summary>
        /// <param name="canvas">owner editor</param>
        /// <param name="graphics">graphics</param>
        /// <param name="unitrect">unit draw rectangle</param>
        public void DrawObjects(
            GraphicEditor canvas,
            Graphics graphics,
            RectangleF unitrect)
        {
            // A hidden layer never reaches Draw, so derived classes need no visibility check of
            // their own.
            if (m_Visible)
                Draw(canvas, graphics, unitrect);
        }

        /// <summary>
        /// Marked for XML saving, as Enabled and Visible are.
        /// </summary>
        [
        XmlSerializable
        ]
        public Color Color
        {
            get
            {
                return m_Color;
            }
            set
            {
                m_Color = value;
            }
        }

        #region Functionality

        /// <summary>
        /// Test whether key can serve as input for current tool
        /// </summary>
        /// <param name="keyData">key</param>
        /// <returns>true is key is input</returns>
        public virtual bool IsInputKey(System.Windows.Forms.Keys keyData)
        {
            return false;
        }

        /// <summary>
        /// Returns the nearest snap point
        /// </summary>
        /// <param name="unitmousepoint">snap near point</param>
        /// <returns>snap point on success</returns>
        public virtual PointF SnapPoint(PointF unitmousepoint)
        {
            // Base layers offer no snapping and return PointF.Empty.
            return PointF.Empty;
        }

        /// <summary>
        /// Snap point. If success, return snap point instance
        /// </summary>
        /// <param name="canvas">current editor canvas</param>
        /// <param name="point">current snap point</param>
        /// <returns>snap point instance</returns>
        public virtual SnapPointBase SnapPoint(GraphicEditor canvas, UnitPoint point, System.Collections.Generic.List<DrawTools.DrawObjectBase> otherobj)
        {
            // Null means no snap point. Layers that snap override this.
            return null;
        }

        [XmlSerializable]
        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        [XmlSerializable]
        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; }
        }


        #endregion

        /// <summary>
        /// Draw layer objects
        /// </summary>
        /// <param name="canvas">owner editor</param>
        /// <param name="graphics">graphics</param>
        /// <param name="unitrect">unit draw rectangle</param>
        protected abstract void Draw(GraphicEditor canvas, Graphics graphics, RectangleF unitrect);

        #region Serializable
        void ISerialize.GetObjectData(XmlWriter wr)
        {
            // Writes one layer element. Id is a readonly field, not a property, so it is written
            // here explicitly before the marked properties.
            wr.WriteStartElement("layer");

            wr.WriteAttributeString("Id", this.Id);
            XmlUtil.WriteProperties(this, wr);

            wr.WriteEndElement();
        }

        /// <summary>
        /// Nothing to restore after loading.
        /// </summary>
        void ISerialize.AfterSerializedIn()
        {
        }
        #endregion
    }
}
