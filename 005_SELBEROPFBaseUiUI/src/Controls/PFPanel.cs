/*
 * A Panel subclass whose constructor and Dispose only defer to Panel; it also keeps a transparent
 * color field.
 */
namespace SELBERO.PF.BaseUi.UI.Controls
{
    using System.Drawing;
    using System.Windows.Forms;

    public class PFPanel : Panel
    {
        private Color m_BackColor = Color.Transparent;

        public PFPanel()
        {
            
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

      
    }
}
