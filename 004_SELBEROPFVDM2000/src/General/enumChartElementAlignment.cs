/*
 * Six alignment positions, valued 0 to 5 in declaration order; no BottomCenter.
 */
using System.Windows.Forms;
using SELBERO.PF.VDM2000.General;

namespace SELBERO.PF.VDM2000.General
{
    public enum enumChartElementAlignment
    {
        TopLeft,
        TopCenter,
        CenterLeft,
        BottomLeft,
        TopRight,
        BottomRight
    }
}
