/*
 * Defines the layer with id and name "background", which starts out black and keeps a solid brush
 * built from that color. Its Draw override is empty, so drawing it through BaseLayer.DrawObjects
 * renders nothing even when the layer is visible.
 */
using System.Drawing;
using System.Windows.Forms;
using SELBERO.GraphicEditor.Utils; 
namespace SELBERO.GraphicEditor.Layers
{
    
    /// <summary>
    /// Backgroundlayer
    /// </summary>
    public class BackgroundLayer : BaseLayer, ISerialize
    {
        private SolidBrush m_backgroundBrush;
        private Font m_font = new Font("Arial Black", 25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        private SolidBrush m_brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(50, 200, 200, 200));

        public BackgroundLayer()
            : base("background", "background")
        {
            // background color
            Color = Color.Black;
            // The brush takes the color's value at this moment, so assigning Color later does not
            // change what the brush holds.
            m_backgroundBrush = new SolidBrush(Color);
        }

        #region Drawing
        /// <summary>
        /// Draw
        /// </summary>
        /// <param name="canvas">owner editor</param>
        /// <param name="graphics">graphics</param>
        /// <param name="unitrect">draw rectangle</param>
        protected override void Draw(GraphicEditor canvas, Graphics graphics, RectangleF unitrect)
        {
        }
        #endregion

        protected override bool Dispose(bool disposing)
        {
            // Returning true lets BaseClass.Dispose suppress finalization for this layer.
            return true;
        }
    }
}
