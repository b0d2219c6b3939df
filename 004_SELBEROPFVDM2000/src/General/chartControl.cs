using System.Windows.Forms;
using System.Drawing;
using SELBERO.PF.VDM2000.General;

namespace SELBERO.PF.VDM2000.General
{
    /// <summary>
    /// This delegate is used for handling button up events of chart buttons
    /// </summary>
    /// <param name="sender">Button that has been clicked out</param>
    /// <param name="e">Event arguments, including infos about the button</param>
    public delegate void ChartButtonClickHandler(object sender, ChartButtonEventArgs e);

    /// <summary>
    /// Point draw mode
    /// </summary>
    public enum enumPointDrawMode
    {
        /// <summary>
        /// Draw only the points. No connections between neighbouring points.
        /// </summary>
        OnlyPoints = 0,

        /// <summary>
        /// Connect neighbouring points together. 
        /// </summary>
        ConnectPoints = 1,

        /// <summary>
        /// Connect neighbouring points together, but skip connection lines with very long distance
        /// </summary>
        ConnectPointsSuppressLongLines = 2
    }
}
