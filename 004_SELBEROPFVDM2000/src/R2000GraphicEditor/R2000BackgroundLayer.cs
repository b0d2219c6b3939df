using System.Drawing;
using SELBERO.GraphicEditor;
using SELBERO.GraphicEditor.Layers;
using SELBERO.GraphicEditor.Interfaces;

namespace SELBERO.PF.VDM2000.R2000GraphicEditor
{
    /// <summary> Gibt den hintergrund für die Visualisierung der Messwerte </summary>
    public class R2000BackgroundLayer : BaseLayer, ISerialize
    {
        /// <summary> ClassId </summary>
        private const string CID = "R2000BackgroundLayer";


        /// <summary>
        /// Owned by this layer and released in Dispose.
        /// </summary>
        private SolidBrush m_BackgroundBrush = null;

        /// <summary>
        /// contructor
        /// </summary>
        public R2000BackgroundLayer(Font font)
            : base("R2000BackgroundLayer", "R2000BackgroundLayer")
        {
            m_BackgroundBrush = new SolidBrush(Color.White);
        }

        /// <summary>
        /// destructor
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_BackgroundBrush != null) m_BackgroundBrush.Dispose();
            }

            m_BackgroundBrush = null;

            return true;
        }

        /// <summary>
        /// gibt den Layer aus.
        /// </summary>
        /// <param name="graphics">Referenz auf das Grafikobjekt</param>
        /// <param name="unitrect">Bezugsrechteck</param>
        protected override void Draw(GraphicEditor.GraphicEditor canvas, Graphics graphics, RectangleF unitrect)
        {
            // Fills the whole client rectangle rather than unitrect, so anything painted before
            // this layer is covered. Not valid after Dispose, because the brush is then null.
            graphics.FillRectangle(m_BackgroundBrush, canvas.ClientRectangle);
        }
    }
}
